using System;
using Artech.Common.Collections;
using Artech.Common.Properties;
using Artech.Packages.Patterns;

namespace SyriVia.Patterns.PXSynchronization
{
	/// <summary>
	/// Represents the data of the "deletedRecordsConditions" collection element of the pattern XML definition.
	/// </summary>
	public class DeletedRecordsConditionsElement : BaseCollection<ConditionElement> // This class does not implement IPXSynchronizationInstanceElement
	{
		#region Fields.

		/// <summary>
		/// Element name of the wrapper. The owner sets it to "deletedRecordsConditions".
		/// </summary>
		protected string m_ElementName; // The element name in the underlying XML document.
		
		private ExportConditionsElement m_Parent; // The Export Conditions element that is parent of this element.

		#endregion
		
		#region Constructors.

		/// <summary>
		/// Default constructor.
		/// </summary>
		internal DeletedRecordsConditionsElement()
		{
			// Subscribes to ItemAdded once. The handler reparents every added condition.
			Initialize();
		}
		
		/// <summary>
		/// Initializes the object to its default content.
		/// </summary>
		private void Initialize()
		{
			// Reset the element name.
			m_ElementName = "<Unknown>";
			
			// Complete initialization of children before including them in this collection.
			this.ItemAdded += new EventHandler<CollectionItemEventArgs<ConditionElement>>(Collection_ItemAdded);
		}

		#endregion
		
		#region Properties.

		/// <summary>
		/// For internal use.
		/// Gets or sets the element name in the underlying XML document.
		/// </summary>
		internal string ElementName
		{
			get { return m_ElementName; }
			set { m_ElementName = value; }
		}

		/// <summary>
		/// Gets or sets the parent of this element.
		/// </summary>
		public ExportConditionsElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent= value; }
		}

		#endregion

		#region Methods.
		
		#region Collection and child methods.
		
		/// <summary>
		/// Complete the children's initialization when an item is added to the collection.
		/// </summary>
		private void Collection_ItemAdded(Object sender, CollectionItemEventArgs<ConditionElement> e)
		{
			// Ensure the parent has been set.
			if (Parent == null)
			{
				throw new PatternInstanceException("Parent of DeletedRecordsConditionsElement must be set before adding elements.");
			}
			
			// Conditions point at the ExportConditionsElement, not at this list, because
			// ConditionElement.Parent holds the conditions element.
			e.Data.Parent = Parent;
		}

		/// <summary>
		/// Searches for a condition with the given value. Returns null if not found.
		/// </summary>
		public ConditionElement FindCondition(string value) 
		{ 
			// Searches this list only, with an ordinal match on Value. The first match is
			// returned, or null when nothing matches.
			return Find(delegate(ConditionElement conditionItem) { return conditionItem.Value == value; });
		}
		
		#endregion

		#region Interface overrides.
		
		/// <summary>
		/// Returns a string representation of this object.
		/// </summary>
		public override string ToString()
		{
			return "Deleted Records Conditions";
		}
		
		#endregion

		#endregion
	}
}
