using System;
using Artech.Common.Collections;
using Artech.Packages.Patterns;

namespace SyriVia.Patterns.PXComposer
{
	/// <summary>
	/// The parameters of the security settings.
	/// </summary>
	public class SettingsParametersElement : BaseCollection<SettingsParameterElement>
	{
		protected string m_ElementName;

		private SettingsSecurityElement m_Parent;

		internal SettingsParametersElement()
		{
			Initialize();
		}

		private void Initialize()
		{
			m_ElementName = "<Unknown>";
			ItemAdded += new EventHandler<CollectionItemEventArgs<SettingsParameterElement>>(Collection_ItemAdded);
		}

		internal string ElementName
		{
			get { return m_ElementName; }
			set { m_ElementName = value; }
		}

		public SettingsSecurityElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		/// <summary>
		/// Parent must be set before the first item is added; each item gets the security element as its parent.
		/// </summary>
		private void Collection_ItemAdded(object sender, CollectionItemEventArgs<SettingsParameterElement> e)
		{
			if (Parent == null)
				throw new PatternInstanceException("Parent of SettingsParametersElement must be set before adding elements.");
			e.Data.Parent = Parent;
		}

		public override string ToString()
		{
			return "Parameters";
		}
	}
}
