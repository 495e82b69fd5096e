/*
 * Holds SettingsHelpContentElement items and, whenever the base collection raises ItemAdded, gives
 * the new item this collection's own Parent. Parent must therefore be set before any item is
 * added, or the handler throws PatternInstanceException.
 */
using System;

using Artech.Packages.Patterns;
using Artech.Common.Collections;

namespace SyriVia.Patterns.PXParameterRequest
{
    public class SettingsHelpMasterPageElement : BaseCollection<SettingsHelpContentElement>
    {
        protected string m_ElementName;
		
		private SettingsHelpElement m_Parent;

		internal SettingsHelpMasterPageElement()
		{
			this.Initialize();
		}

		private void Initialize()
		{
			// ElementName reads "<Unknown>" until a caller assigns it.
			m_ElementName = "<Unknown>";

			base.ItemAdded += new EventHandler<CollectionItemEventArgs<SettingsHelpContentElement>>(Collection_ItemAdded);
		}

		internal string ElementName
		{
			get { return m_ElementName; }
			set { m_ElementName = value; }
		}

		public SettingsHelpElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		private void Collection_ItemAdded(object sender, CollectionItemEventArgs<SettingsHelpContentElement> e)
		{
			if (Parent == null)
			{
				throw new PatternInstanceException("Parent of SettingsHelpMasterPageElement must be set before adding elements.");
			}

			// The added item points at this collection's parent, not at the collection itself.
			e.Data.Parent = Parent;
		}

		public override string ToString()
		{
			return "MasterPage";
		}
    }
}
