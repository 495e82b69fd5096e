/*
 * Keeps the ConfirmElement children of a LevelElement and makes each added item point at that same
 * LevelElement. The constructor hooks Collection_ItemAdded to ItemAdded, so Parent has to be
 * assigned through its internal setter before any item is added. FindConfirm looks items up by
 * name.
 */
using System;
using Artech.Common.Collections;
using Artech.Common.Diagnostics;
using Artech.Common.Properties;
using Artech.Packages.Patterns;

namespace SyriVia.Patterns.PXParameterRequest
{
	public class ConfirmsElement : BaseCollection<ConfirmElement>
	{
		#region Private Members

		protected string m_ElementName;

		private LevelElement m_Parent;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the confirms element.
		/// </summary>
		internal ConfirmsElement()
		{
			Initialize();
		}

		/// <summary>
		/// Performs object initialization.
		/// </summary>
		private void Initialize()
		{
			// Placeholder name until internal code assigns ElementName; ToString ignores it and
			// always returns Confirms.
			this.m_ElementName = "<Unknown>";

			this.ItemAdded += new System.EventHandler<CollectionItemEventArgs<ConfirmElement>>(Collection_ItemAdded);
		}

		#endregion

		#region Properties

		internal string ElementName
		{
			get { return m_ElementName; }
			set { m_ElementName = value; }
		}

		public LevelElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}
		#endregion

		#region Event Handlers

		private void Collection_ItemAdded(Object sender, CollectionItemEventArgs<ConfirmElement> e)
		{
			// Adding before Parent is set throws PatternInstanceException instead of leaving the
			// new item with a null parent.
			if (this.Parent == null)
			{
				throw new PatternInstanceException("Parent of ConfirmsElement must be set before adding elements.");
			}

			e.Data.Parent = this.Parent;
		}

		#endregion

		#region Public methods
		public ConfirmElement FindConfirm(string name)
		{
			// Matches Name by ordinal, case-sensitive string equality, so names differing only in
			// case do not match.
			return this.Find(delegate(ConfirmElement confirmItem) { return confirmItem.Name == name; });
		}

		#endregion

		#region Overriden Methods

		public override string ToString()
		{
			return "Confirms";
		}

		#endregion
	}
}
