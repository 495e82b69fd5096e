using System;
using Artech.Common.Collections;
using Artech.Packages.Patterns;

namespace SyriVia.Patterns.PXComposer
{
	/// <summary>
	/// The context variables of the settings.
	/// </summary>
	public class SettingsContextElement : BaseCollection<SettingsContextVariableElement>
	{
		protected string m_ElementName;

		private PXComposerSettings m_Parent;

		internal SettingsContextElement()
		{
			Initialize();
		}

		private void Initialize()
		{
			m_ElementName = "<Unknown>";
			ItemAdded += new EventHandler<CollectionItemEventArgs<SettingsContextVariableElement>>(Collection_ItemAdded);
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
		private void Collection_ItemAdded(object sender, CollectionItemEventArgs<SettingsContextVariableElement> e)
		{
			if (Parent == null)
				throw new PatternInstanceException("Parent of SettingsContextElement must be set before adding elements.");
			e.Data.Parent = Parent;
		}

		public override string ToString()
		{
			return "Context";
		}
	}
}
