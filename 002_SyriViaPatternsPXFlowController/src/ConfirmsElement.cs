/*
 * Holds the confirm items under a lines block, gives each added item this collection's Parent, and
 * finds an item by exact name. Parent must be assigned before any item is added, because the
 * ItemAdded handler wired in Initialize rejects items otherwise.
 */
using System;
using Artech.Common.Collections;
using Artech.Packages.Patterns;

namespace SyriVia.Patterns.PXFlowController
{
	public class ConfirmsElement : BaseCollection<ConfirmElement>
	{
		protected string m_ElementName;
		private LinesBlockElement m_Parent;

		internal ConfirmsElement()
		{
			Initialize();
		}

		private void Initialize()
		{
			m_ElementName = "<Unknown>";
			this.ItemAdded += new EventHandler<CollectionItemEventArgs<ConfirmElement>>(Collection_ItemAdded);
		}

		internal string ElementName
		{
			get
			{
				return m_ElementName;
			}
			set
			{
				m_ElementName = value;
			}
		}

		public LinesBlockElement Parent
		{
			get
			{
				return m_Parent;
			}
			internal set
			{
				m_Parent = value;
			}
		}

		/// <summary>
		/// Runs on every add through the ItemAdded event, so each confirm item gets the same Parent
		/// as this collection.
		/// </summary>
		private void Collection_ItemAdded(object sender, CollectionItemEventArgs<ConfirmElement> e)
		{
			// Throwing here means an item never silently receives a null Parent.
			if (Parent == null)
				throw new PatternInstanceException("Parent of ConfirmsElement must be set before adding elements.");
			e.Data.Parent = Parent;
		}

		public ConfirmElement FindConfirm(string name)
		{
			// Uses string ==, so the match is ordinal and case-sensitive.
			return Find(delegate(ConfirmElement confirmItem)
			{
				return (confirmItem.Name == name);
			});
		}

		public override string ToString()
		{
			return "Confirms";
		}
	}
}
