/*
 * Holds the help paragraphs of an element as a collection that passes its own Parent on to each
 * paragraph added. Paragraphs therefore point at the owning instance element rather than at this
 * collection, and Parent must be set before the first paragraph is added.
 */
using System;

using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Packages;
using Artech.Common.Collections;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Parts;
using Artech.Genexus.Common.Types;

namespace SyriVia.Patterns.PXWorkWith
{
	public class HelpElement : BaseCollection<HelpParagraphElement>
	{
		#region Constructor

		internal HelpElement()
		{
			Initialize();
		}

		#endregion

		#region Private members

		private void Initialize()
		{
			m_ElementName = "<Unknown>";

			this.ItemAdded += new EventHandler<CollectionItemEventArgs<HelpParagraphElement>>(Collection_ItemAdded);
		}

		#endregion

		#region Properties

		internal string ElementName
		{
			get { return m_ElementName; }
			set { m_ElementName = value; }
		}

		public IPXWorkWithInstanceElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		#endregion

		#region Add

		private void Collection_ItemAdded(object sender, CollectionItemEventArgs<HelpParagraphElement> e)
		{
			// Checked on every add, because a paragraph left without a parent would have no way to
			// reach Instance.
			if (this.Parent == null)
			{
				throw new PatternInstanceException("Parent of HelpElement must be set before adding elements.");
			}
			e.Data.Parent = this.Parent;
		}

		#endregion

		public override string ToString()
		{
			return "Help";
		}

		#region Private attributes

		protected string m_ElementName;
		private IPXWorkWithInstanceElement m_Parent;

		#endregion
	}
}
