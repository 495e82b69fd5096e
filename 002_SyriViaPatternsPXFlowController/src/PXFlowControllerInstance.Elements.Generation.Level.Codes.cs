/*
 * Holds the code elements of a level. The constructor subscribes the collection to its own
 * ItemAdded event, and the handler gives each reported item the same parent level as the
 * collection. The owner has to set Parent before any code is added.
 */
using System;
using Artech.Common.Collections;
using Artech.Common.Properties;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXFlowController
{
	public class CodesElement : BaseCollection<CodeElement>
	{
		#region Fields

		protected string m_ElementName;
		private LevelElement m_Parent;
		#endregion
		#region Constructors and Initialization

		/// <summary>Default Constructor.</summary>
		internal CodesElement()
		{
			Initialize();
		}
		
		/// <summary>Resets the default value of the element properties and sub-elements.</summary>
		private void Initialize()
		{
			m_ElementName = "<Unknown>"; // Call it with an invalid value to fail faster
			this.ItemAdded += new EventHandler<CollectionItemEventArgs<CodeElement>>(Collection_ItemAdded);
		}
		#endregion

		internal string ElementName { get { return m_ElementName; } set { m_ElementName = value; } }

		/// <summary>Returns the parent element.</summary>
		public LevelElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		private void Collection_ItemAdded(object sender, CollectionItemEventArgs<CodeElement> e)
		{
			// If the parent is missing, the handler throws a PatternInstanceException instead of
			// leaving an orphaned code with a null parent.
			if(Parent == null)
				throw new PatternInstanceException("Parent of CodesElement must be set before adding elements.");
			// CodeElement.Instance reads its parent, so without this parent link it would fail.
			e.Data.Parent = Parent;
		}
		#region Base Class Overrides

		public override string ToString()
		{
			return "Codes";
		}
		#endregion
	}
}
