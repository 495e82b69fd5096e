/*
 * A collection of SecurityTabSubTableElement that gives each added item the SecurityTabElement set
 * as its own Parent, using an ItemAdded handler subscribed in the constructor. Parent has to be
 * assigned before any item is added, or the add throws PatternInstanceException.
 */
using System;
using Artech.Common.Collections;

namespace SyriVia.Patterns.PXWorkWith
{
    public class SecurityTabSubTablesElement : BaseCollection<SecurityTabSubTableElement>
    {
        protected string m_ElementName;
        private SecurityTabElement m_Parent;

        internal SecurityTabSubTablesElement()
            : base()
        {
            Initialize();
        }

        private void Initialize()
        {
            // A placeholder name that stays until ElementName is set internally.
            m_ElementName = "<Unknown>";
            this.ItemAdded += new EventHandler<CollectionItemEventArgs<SecurityTabSubTableElement>>(Collection_ItemAdded);
        }

        internal string ElementName
        {
            get 
            {
                return m_ElementName;
            }
            set
            {
                m_ElementName = value;
            }
        }
        public SecurityTabElement Parent
        {
            get 
            { 
                return m_Parent; 
            }
            // Items added earlier keep the parent they were given when added, so a later change
            // does not reach them.
            internal set 
            { 
                m_Parent = value; 
            }
        }
        void Collection_ItemAdded(object sender, CollectionItemEventArgs<SecurityTabSubTableElement> e)
        {
            if (Parent == null)
                throw new Artech.Packages.Patterns.PatternInstanceException("Parent of SecurityTabSubTablesElement must be set before adding elements.");
            // The item's parent becomes the SecurityTabElement, skipping this collection.
            e.Data.Parent = Parent;
        }
        public override string ToString()
        {
            return "Security Tab SubTables";
        }
    }
}
