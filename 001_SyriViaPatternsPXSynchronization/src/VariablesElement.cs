/*
 * Collection of variable elements under any synchronization element. Its ItemAdded handler gives
 * each added variable the collection's Parent. Parent must therefore be set before the first add,
 * or the handler throws. Each variable's Instance, Domain and BasedOn then resolve through that
 * parent.
 */
using System;

using Artech.Common.Collections;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXSynchronization
{
	public class VariablesElement : BaseCollection<VariableElement>
	{
		#region Internal vars

		protected string m_ElementName;

		private IPXSynchronizationInstanceElement m_Parent;

		#endregion

		#region Constructors - Destructors

		internal VariablesElement()
		{
			this.Initialize();
		} // VariablesElement

		private void Initialize()
		{
			m_ElementName = "<Unknown>";

			// Subscribed once per instance, because Initialize is private and is called only from
			// the constructor.
			this.ItemAdded += new EventHandler<CollectionItemEventArgs<VariableElement>>(this.Collection_ItemAdded);
		} // Initialize

		#endregion Constructors - Destructors

		#region Properties

		internal string ElementName
		{
			get { return m_ElementName; }
			set { m_ElementName = value; }
		}

		public IPXSynchronizationInstanceElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		} // Parent

		#endregion Properties

		#region Metodos

		private void Collection_ItemAdded(object sender, CollectionItemEventArgs<VariableElement> e)
		{
			if (this.Parent == null)
			{
				throw new PatternInstanceException("Parent of VariablesElement must be set before adding elements.");
			} // if

			// The variable gets the owning element as its parent, not this collection.
			e.Data.Parent = this.Parent;
		} // Collection_ItemAdded

		public VariableElement FindVariable(string name)
		{
			// Names are compared with ==, which is ordinal and case-sensitive, so "Amount" does
			// not match a variable named "amount".
			return this.Find(delegate(VariableElement variableItem) { return variableItem.Name == name; });
		} // FindVariable

		#endregion Metodos

		public override string ToString()
		{
			return("Variables");
		}

	} // Class VariablesElement
} // Namespace
