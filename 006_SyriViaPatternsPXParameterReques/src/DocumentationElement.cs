/*
 * Holds the DocumentationContentElement entries of a pattern instance element and gives each added
 * entry the same Parent as the collection. Because the constructor registers Collection_ItemAdded
 * on ItemAdded, Parent must be set through the internal setter before the first add.
 */
using System;
using Artech.Common.Collections;
using Artech.Common.Diagnostics;
using Artech.Packages.Patterns;

namespace SyriVia.Patterns.PXParameterRequest
{
	public class DocumentationElement : BaseCollection<DocumentationContentElement>
	{
		#region Private Members

		protected string m_ElementName;

		private IPXParameterRequestInstanceElement m_Parent;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the documentation element.
		/// </summary>
		internal DocumentationElement()
		{
			Initialize();
		}

		/// <summary>
		/// Performs object initialization.
		/// </summary>
		private void Initialize()
		{
			this.m_ElementName = "<Unknown>";

			this.ItemAdded += new System.EventHandler<CollectionItemEventArgs<DocumentationContentElement>>(Collection_ItemAdded);
		}

		#endregion

		#region Properties

		internal string ElementName
		{
			get { return m_ElementName; }
			set { m_ElementName = value; }
		}

		public IPXParameterRequestInstanceElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		#endregion

		#region Event Handlers

		private void Collection_ItemAdded(Object sender, CollectionItemEventArgs<DocumentationContentElement> e)
		{
			if (this.Parent == null)
			{
				// Without a Parent the handler throws PatternInstanceException, so an add made too
				// early fails rather than leaving an entry with no parent.
				throw new PatternInstanceException("Parent of DocumentationElement must be set before adding elements.");
			}

			// The entry receives the owning instance element, typed as
			// IPXParameterRequestInstanceElement, not this collection.
			e.Data.Parent = this.Parent;
		}

		#endregion

		#region Overriden Methods

		public override string ToString()
		{
			return "Documentation";
		}

		#endregion
	}
}
