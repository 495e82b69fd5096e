using System;
using Artech.Common.Collections;
using Artech.Packages.Patterns;

namespace SyriVia.Patterns.PXComposer
{
	/// <summary>
	/// The default categories of the settings.
	/// </summary>
	public class SettingsGXCategoriesElement : BaseCollection<SettingsGXCategoryElement>
	{
		protected string m_ElementName;

		private PXComposerSettings m_Parent;

		internal SettingsGXCategoriesElement()
		{
			Initialize();
		}

		private void Initialize()
		{
			m_ElementName = "<Unknown>";
			ItemAdded += new EventHandler<CollectionItemEventArgs<SettingsGXCategoryElement>>(Collection_ItemAdded);
		}

		internal string ElementName
		{
			get { return m_ElementName; }
			set { m_ElementName = value; }
		}

		public PXComposerSettings Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		/// <summary>
		/// Parent must be set before the first item is added; each item gets the settings themselves as its parent.
		/// </summary>
		private void Collection_ItemAdded(object sender, CollectionItemEventArgs<SettingsGXCategoryElement> e)
		{
			if (Parent == null)
				throw new PatternInstanceException("Parent of SettingsGXCategoriesElement must be set before adding elements.");
			e.Data.Parent = Parent;
		}

		public override string ToString()
		{
			return "Categories";
		}
	}
}
