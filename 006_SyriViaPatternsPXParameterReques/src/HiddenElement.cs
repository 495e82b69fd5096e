/*
 * Holds the hidden parameters of a level as a collection of ParameterElement; its Parent must be
 * set before anything is added.
 */
using System;
using Artech.Common.Diagnostics;
using Artech.Common.Collections;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns;

namespace SyriVia.Patterns.PXParameterRequest
{
	public class HiddenElement : BaseCollection<ParameterElement>
	{
		protected string m_ElementName;

		private LevelElement m_Parent;

		internal HiddenElement()
		{
			Initialize();
		}

		private void Initialize()
		{
			m_ElementName = "<Unknown>";

			this.ItemAdded += new EventHandler<CollectionItemEventArgs<ParameterElement>>(Collection_ItemAdded);
		}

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

		/// <summary>
		/// Parameters added here get the owning LevelElement as Parent, not this collection; adding
		/// before Parent is set throws.
		/// </summary>
		private void Collection_ItemAdded(object sender, CollectionItemEventArgs<ParameterElement> e)
		{
			if (this.Parent == null)
			{
				throw new PatternInstanceException("Parent of HiddenElement must be set before adding elements.");
			}

			e.Data.Parent = this.Parent;
		}

		public override string ToString()
		{
			return "Hidden";
		}
	}
}
