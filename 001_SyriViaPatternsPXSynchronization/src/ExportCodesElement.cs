/*
 * Collection of export-code elements for one iteration procedure. Its ItemAdded handler copies the
 * collection's Parent onto each added item. Parent must therefore be set before the first add, or
 * the handler throws. Items then reach their Instance through that copied parent.
 */
using System;

using Artech.Common.Collections;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXSynchronization
{
	public class ExportCodesElement : BaseCollection<ExportCodeElement>
	{
		#region Internal vars

		protected string m_ElementName;

		private IterationProcedureElement m_Parent;

		#endregion

		#region Constructors - Destructors

		internal ExportCodesElement()
		{
			this.Initialize();
		} // ExportCodesElement

		private void Initialize()
		{
			m_ElementName = "<Unknown>";

			// Subscribed once per instance, because Initialize is private and is called only from
			// the constructor.
			this.ItemAdded += new EventHandler<CollectionItemEventArgs<ExportCodeElement>>(this.Collection_ItemAdded);
		} // Initialize

		#endregion Constructors - Destructors

		#region Properties

		internal string ElementName
		{
			get { return m_ElementName; }
			set { m_ElementName = value; }
		}

		public IterationProcedureElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		} // Parent

		#endregion Properties

		#region Event Metods

		private void Collection_ItemAdded(object sender, CollectionItemEventArgs<ExportCodeElement> e)
		{
			if (this.Parent == null)
			{
				throw new PatternInstanceException("Parent of ExportCodesElement must be set before adding elements.");
			} // if

			// Items receive the procedure as their parent, not this collection.
			e.Data.Parent = this.Parent;
		} // Collection_ItemAdded

		#endregion Event Methods

		#region Methods

		public override string ToString()
		{
			return("Export Codes");
		} // ToString

		#endregion Methods

	} // Class ExportCodesElement
} // Namespace
