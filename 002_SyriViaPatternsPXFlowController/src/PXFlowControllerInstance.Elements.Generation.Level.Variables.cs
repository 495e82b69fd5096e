using System;
using Artech.Common.Collections;
using Artech.Common.Properties;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXFlowController
{
	/// <summary>
	/// Collection of variables that passes its level down as the parent of every item added.
	/// </summary>
	public class VariablesElement : BaseCollection<VariableElement>
	{
		#region Fields

		protected string m_ElementName;
		private LevelElement m_Parent;
		#endregion
		#region Constructors and Initialization

		/// <summary>Default Constructor.</summary>
		internal VariablesElement()
		{
			Initialize();
		}
		
		/// <summary>Resets the default value of the element properties and sub-elements.</summary>
		private void Initialize()
		{
			m_ElementName = "<Unknown>"; // Call it with an invalid value to fail faster
			this.ItemAdded += new EventHandler<CollectionItemEventArgs<VariableElement>>(Collection_ItemAdded);
		}
		#endregion

		internal string ElementName { get { return m_ElementName; } set { m_ElementName = value; } }

		/// <summary>Returns the parent element.</summary>
		public LevelElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		private void Collection_ItemAdded(object sender, CollectionItemEventArgs<VariableElement> e)
		{
			// Parent must be set before the first Add, otherwise every add throws.
			if(Parent == null)
				throw new PatternInstanceException("Parent of VariablesElement must be set before adding elements.");
			// The variable's parent becomes the level, not this collection.
			e.Data.Parent = Parent;
		}
		
		/// <summary>Returns the item with the given name at the collection.</summary>
		public VariableElement FindVariable(string name)
		{
			// Exact, case-sensitive comparison; returns the first match, so only the first of
			// duplicate names can be found.
			return Find(delegate(VariableElement variableItem){ return variableItem.Name == name; });
		}
		#region Base Class Overrides

		public override string ToString()
		{
			return "Variables";
		}
		#endregion
	}
}
