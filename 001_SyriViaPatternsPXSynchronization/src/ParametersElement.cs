using System;
using Artech.Common.Collections;
using Artech.Common.Properties;
using Artech.Packages.Patterns;

namespace SyriVia.Patterns.PXSynchronization
{
	/// <summary>
	/// Represents the data of the "parameters" collection element of the pattern XML definition.
	/// </summary>
	public class ParametersElement : BaseCollection<ParameterElement> // This class does not implement IPXSynchronizationInstanceElement
	{
		#region Fields.

		/// <summary>
		/// Element name used for the wrapper node. The owning procedure sets it to "parameters".
		/// </summary>
		protected string m_ElementName; // The element name in the underlying XML document.
		
		private IterationProcedureElement m_Parent; // The Iteration Procedure element that is parent of this element.

		#endregion
		
		#region Constructors.

		/// <summary>
		/// Default constructor.
		/// </summary>
		internal ParametersElement()
		{
			// The ItemAdded subscription is made here, once for the lifetime of the collection.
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
			this.ItemAdded += new EventHandler<CollectionItemEventArgs<ParameterElement>>(Collection_ItemAdded);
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
		public IterationProcedureElement Parent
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
		private void Collection_ItemAdded(Object sender, CollectionItemEventArgs<ParameterElement> e)
		{
			// Ensure the parent has been set.
			if (Parent == null)
			{
				throw new PatternInstanceException("Parent of ParametersElement must be set before adding elements.");
			}
			
			// Items point straight at the procedure, not at this collection, because
			// ParameterElement.Parent is typed as IterationProcedureElement.
			e.Data.Parent = Parent;
		}
		
		#endregion

		#region Interface overrides.
		
		/// <summary>
		/// Returns a string representation of this object.
		/// </summary>
		public override string ToString()
		{
			return "Parameters";
		}
		
		#endregion

		#endregion
	}
}
