/*
 * Collects the IterationProcedureElement items of an ExportElement. On each item-added
 * notification, the collection sets the added item's Parent to that ExportElement.
 */
using Artech.Common.Collections;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns;

namespace SyriVia.Patterns.PXSynchronization
{
	public class IterationProceduresElement : BaseCollection<IterationProcedureElement>
	{
		internal IterationProceduresElement()
		{
			Initialize();
		}
	
		private void Initialize()
		{
			m_ElementName = "<Unknown>";
			
			// Subscribes once, at construction, so every later addition is re-parented.
			this.ItemAdded += new System.EventHandler<CollectionItemEventArgs<IterationProcedureElement>>(Collection_ItemAdded);
		}
		
		protected string m_ElementName;
		internal string ElementName
		{
			get { return m_ElementName; }
			// Settable here, unlike in the element classes; ExportElement assigns
			// "iterationProcedures".
			set { m_ElementName = value; }
		}
	
		ExportElement m_Parent;
		/// <summary>
		/// Gets the parent pattern instance element.
		/// </summary>
		public ExportElement Parent
		{
			get { return this.m_Parent; }
			internal set { this.m_Parent = value; }
		}
	
		private void Collection_ItemAdded(object sender, CollectionItemEventArgs<IterationProcedureElement> e)
		{
			// Parent must be assigned before the first addition; otherwise the addition throws
			// PatternInstanceException and the item is not re-parented.
			if (Parent == null)
				throw new PatternInstanceException("Parent of IterationProceduresElement must be set before adding elements.");
			e.Data.Parent = Parent;
		}
	
		public override string ToString()
		{
			return "Iteration Procedures";
		}
	
	}
	
}
