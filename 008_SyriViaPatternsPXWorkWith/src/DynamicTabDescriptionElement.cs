/*
 * A collection of DynamicTabDescriptionItemElement that copies its own Parent onto each item as it
 * is added, through an ItemAdded handler subscribed at construction. Parent must be set before the
 * first item is added, or adding throws PatternInstanceException.
 */
using System;
using Artech.Common.Collections;

namespace SyriVia.Patterns.PXWorkWith
{
    public class DynamicTabDescriptionElement: BaseCollection<DynamicTabDescriptionItemElement>
    {
        protected string m_ElementName;
        private DynamicTabsElement m_Parent;

        internal DynamicTabDescriptionElement()
            : base()
        {
            Initialize();
        }

        private void Initialize()
        {
            // A placeholder name until the internal ElementName setter assigns a real one.
            m_ElementName = "<Unknown>";
            this.ItemAdded += new EventHandler<CollectionItemEventArgs<DynamicTabDescriptionItemElement>>(Collection_ItemAdded);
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
        public DynamicTabsElement Parent
        {
            get 
            { 
                return m_Parent; 
            }
            // Setting this later does not update items that were already added; they keep the
            // parent copied at their own add.
            internal set 
            { 
                m_Parent = value; 
            }
        }
        void Collection_ItemAdded(object sender, CollectionItemEventArgs<DynamicTabDescriptionItemElement> e)
        {
            if (Parent == null)
                throw new Artech.Packages.Patterns.PatternInstanceException("Parent of DynamicTabDescriptionElement must be set before adding elements.");
            // Each item points to the owning DynamicTabsElement, not to this collection.
            e.Data.Parent = Parent;
        }
        public override string ToString()
        {
            // A fixed display text that ignores ElementName.
            return "Dynamic Tab Caption";
        }
    }
}
