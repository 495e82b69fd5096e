using System;
using Artech.Common.Collections;
using Artech.Packages.Patterns;

namespace SyriVia.Patterns.PXSynchronization
{
	/// <summary>
	/// The global tables of the settings; items get the settings as their parent.
	/// </summary>
	public class SettingsGlobalTablesElement : BaseCollection<SettingsTableElement>
	{
		protected string m_ElementName;

		private PXSynchronizationSettings m_Parent;
		internal SettingsGlobalTablesElement()
		{
			this.Initialize();
		}

		private void Initialize()
		{
			// This is a placeholder until the owner assigns ElementName.
			this.m_ElementName = "<Unknown>";
			this.ItemAdded += new EventHandler<CollectionItemEventArgs<SettingsTableElement>>(this.Collection_ItemAdded);
		}

		internal string ElementName
		{
			get
			{
				return this.m_ElementName;
			}
			set
			{
				this.m_ElementName = value;
			}
		}

		public PXSynchronizationSettings Parent
		{
			get
			{
				return this.m_Parent;
			}
			internal set
			{
				this.m_Parent = value;
			}
		}

		private void Collection_ItemAdded(object sender, CollectionItemEventArgs<SettingsTableElement> e)
		{
			// Adding an item throws until the owner has assigned Parent. Each added table then
			// gets the same settings object as its parent, so its Settings and Name lookups work.
			if (Parent == null) { throw new PatternInstanceException("Parent of SettingsGlobalTablesElement must be set before adding elements."); }
			e.Data.Parent = Parent;
		}

		public override string ToString()
		{
			return "GlobalTables";
		}
	}
}
