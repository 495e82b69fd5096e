/*
 * Holds the documentation content items of one element. Parent has the interface type, so both
 * CodeElement and ParameterElement can own this collection, and each of them sets itself as Parent
 * in its Initialize. The ItemAdded handler passes that owner on to each added content item.
 */
using System;
using Artech.Common.Collections;
using Artech.Common.Properties;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXFlowController
{
	public class DocumentationElement : BaseCollection<DocumentationContentElement>
	{
		#region Fields

		protected string m_ElementName;
		private IPXFlowControllerInstanceElement m_Parent;
		#endregion
		#region Constructors and Initialization

		/// <summary>Default Constructor.</summary>
		internal DocumentationElement()
		{
			Initialize();
		}
		
		/// <summary>Resets the default value of the element properties and sub-elements.</summary>
		private void Initialize()
		{
			m_ElementName = "<Unknown>"; // Call it with an invalid value to fail faster
			this.ItemAdded += new EventHandler<CollectionItemEventArgs<DocumentationContentElement>>(Collection_ItemAdded);
		}
		#endregion

		internal string ElementName { get { return m_ElementName; } set { m_ElementName = value; } }

		/// <summary>Returns the parent element.</summary>
		public IPXFlowControllerInstanceElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		/// <summary>
		/// The handler throws PatternInstanceException when Parent is unset, so an Add before the
		/// owner is assigned fails at once.
		/// </summary>
		private void Collection_ItemAdded(object sender, CollectionItemEventArgs<DocumentationContentElement> e)
		{
			if(Parent == null)
				throw new PatternInstanceException("Parent of DocumentationElement must be set before adding elements.");
			e.Data.Parent = Parent;
		}
		#region Base Class Overrides

		public override string ToString()
		{
			return "Documentation";
		}
		#endregion
	}
}
