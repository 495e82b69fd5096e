/*
 * Holds the actions of one lines block. When an action is added, the ItemAdded handler copies this
 * collection's parent block onto the action, and it throws if that parent has not been assigned
 * yet. FindAction returns the first action whose Name equals the given name.
 */
using System;
using Artech.Common.Collections;
using Artech.Packages.Patterns;

namespace SyriVia.Patterns.PXFlowController
{
	public class ActionsElement : BaseCollection<ActionElement>
	{
		protected string m_ElementName;

		private LinesBlockElement m_Parent;

		internal ActionsElement()
		{
			Initialize();
		}

		private void Initialize()
		{
			m_ElementName = "<Unknown>";

			this.ItemAdded += new EventHandler<CollectionItemEventArgs<ActionElement>>(Collection_ItemAdded);
		}

		internal string ElementName
		{
			get { return m_ElementName; }
			set { m_ElementName = value; }
		}

		public LinesBlockElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		private void Collection_ItemAdded(object sender, CollectionItemEventArgs<ActionElement> e)
		{
			// LinesBlockElement.Initialize assigns Parent right after creating this collection,
			// before any action can be added.
			if (Parent == null)
				throw new PatternInstanceException("Parent of ActionsElement must be set before adding elements.");
			e.Data.Parent = Parent;
		}

		public ActionElement FindAction(string name)
		{
			return this.Find(delegate(ActionElement actionItem) { return actionItem.Name == name; });
		}

		public override string ToString()
		{
			return "Actions";
		}
	}
}
