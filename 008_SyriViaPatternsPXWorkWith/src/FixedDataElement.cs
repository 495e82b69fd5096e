/*
 * Holds an ordered set of FixedDataAttributesElement items that belong to a ViewLayoutElement
 * parent. Each added item is given that same parent as its own, so Parent must be assigned before
 * the first item is added.
 */
using System;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Collections;

namespace SyriVia.Patterns.PXWorkWith
{
    public class FixedDataElement : BaseCollection<FixedDataAttributesElement>
    {
        protected string m_ElementName;
        
        //Element hirarchy
        private ViewLayoutElement m_Parent;

        #region Constructors

        /// <summary>
        /// FixedDataElement constructor.
        /// </summary>
        internal FixedDataElement()
        {
            Initialize();
        }
	
        #endregion

        #region Private Methods

        // Construct the object.
        private void Initialize()
        {
            m_ElementName = "<Unknown>";

            // Subscribing here sends every Add through Collection_ItemAdded, which is where
            // children are linked to their parent.
            this.ItemAdded += new EventHandler<CollectionItemEventArgs<FixedDataAttributesElement>>(Collection_ItemAdded);
        }

        #endregion

        #region Public Properties

        internal string ElementName
        {
            get { return m_ElementName; }
            set { m_ElementName = value; }
        }

        public ViewLayoutElement Parent
        {
            get { return m_Parent; }
            internal set { m_Parent = value; }
        }

        #endregion

        #region Event Handlers

        private void Collection_ItemAdded(object sender, CollectionItemEventArgs<FixedDataAttributesElement> e)
        {
            // Without a parent the added item could not be linked into the hierarchy, so the add
            // is refused with an exception.
            if (Parent == null)
            { throw new PatternInstanceException("Parent of FixedDataElement must be set before adding elements."); }

            // The item's parent becomes the ViewLayoutElement rather than this collection, so
            // walking up from a child skips this level.
            e.Data.Parent = Parent;
        }

		#endregion

        #region Overrides and Object Overloads
        public override string ToString()
        {
            return "Fixed Data";
        }
        #endregion

    }
}
