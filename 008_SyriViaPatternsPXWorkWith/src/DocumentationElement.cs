/*
 * Holds the documentation content items of a pattern instance element and links each added item to
 * the same parent. The constructor wires an ItemAdded handler that copies this collection's Parent
 * onto every new item, so Parent must be set before any item is added.
 */
using SyriVia.Patterns.PXTools;
using System;
using Artech.Common.Collections;
using Artech.Packages.Patterns;

namespace SyriVia.Patterns.PXWorkWith
{
    public class DocumentationElement : BaseCollection<DocumentationContentElement>
    {
        protected string m_ElementName;
        private IPXWorkWithInstanceElement m_Parent;

        internal DocumentationElement()
        {
            Initialize();
        }

        /// <summary>
        /// Method for initializing the components
        /// </summary>
        private void Initialize()
        {
            // Placeholder name kept until the internal ElementName setter assigns one.
            m_ElementName = "<Unknown>";
            base.ItemAdded += new EventHandler<CollectionItemEventArgs<DocumentationContentElement>>(Collection_ItemAdded);
        }

        /// <summary>
        /// Internal set for ElementName
        /// </summary>
        internal string ElementName
        {
            get { return m_ElementName; }
            set { m_ElementName = value; }
        }

        /// <summary>
        /// Get the parent IPXWorkWithInstanceElement to wich this belongs
        /// </summary>
        public IPXWorkWithInstanceElement Parent
        {
            get { return m_Parent; }
            internal set { m_Parent = value; }
        }

        private void Collection_ItemAdded(object sender, CollectionItemEventArgs<DocumentationContentElement> e)
        {
            // When Parent is still null, adding an item throws PatternInstanceException instead of
            // leaving that item with no parent.
            if (Parent == null)
                throw new PatternInstanceException("Parent of DocumentationElement must be set before adding elements.");

            e.Data.Parent = Parent;
        }

        /// <summary>
        /// Returns a fixed label rather than ElementName.
        /// </summary>
        public override string ToString()
        {
            return "Documentation";
        }
    }
}
