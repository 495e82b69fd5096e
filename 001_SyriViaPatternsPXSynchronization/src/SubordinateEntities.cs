/*
 * Two collections of EntityElement, each owned by a PXSynchronizationInstance. Each wires its
 * ItemAdded handler in Initialize, so every added entity gets the owning instance as its Parent.
 * The two differ only in their error text and in the display name ToString returns.
 */
using System;
using Artech.Common.Collections;
using Artech.Packages.Patterns;

namespace SyriVia.Patterns.PXSynchronization
{
	public class SubordinateEntitiesElement : BaseCollection<EntityElement>
	{
		protected string m_ElementName;

		private PXSynchronizationInstance m_Parent;
		internal SubordinateEntitiesElement()
		{
			this.Initialize();
		}

		private void Initialize()
		{
			this.m_ElementName = "<Unknown>";
			this.ItemAdded += new EventHandler<CollectionItemEventArgs<EntityElement>>(this.Collection_ItemAdded);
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

		public PXSynchronizationInstance Parent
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

		private void Collection_ItemAdded(object sender, CollectionItemEventArgs<EntityElement> e)
		{
			// Parent must be assigned before the first Add; otherwise the handler throws.
			if (Parent == null) { throw new PatternInstanceException("Parent of SubordinateEntitiesElement must be set before adding elements."); }
			// The entity's owner becomes the instance itself, not this collection.
			e.Data.Parent = Parent;
		}

		public override string ToString()
		{
			return "Subordinate Entities";
		}

	}

	public class ForeignEntitiesElement : BaseCollection<EntityElement>
	{
		protected string m_ElementName;

		private PXSynchronizationInstance m_Parent;
		internal ForeignEntitiesElement()
		{
			this.Initialize();
		}

		private void Initialize()
		{
			this.m_ElementName = "<Unknown>";
			this.ItemAdded += new EventHandler<CollectionItemEventArgs<EntityElement>>(this.Collection_ItemAdded);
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

		public PXSynchronizationInstance Parent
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

		private void Collection_ItemAdded(object sender, CollectionItemEventArgs<EntityElement> e)
		{
			// Same rule as for subordinate entities: set Parent before adding.
			if (Parent == null) { throw new PatternInstanceException("Parent of ForeignEntitiesElement must be set before adding elements."); }
			e.Data.Parent = Parent;
		}

		public override string ToString()
		{
			return "Foreign Entities";
		}

	}
}
