/*
 * Holds the variables of one work-with instance, passing that instance on as parent of each added
 * variable and finding variables by name. Parent must be set before any item is added, or the add
 * handler throws.
 */
using System;
using Artech.Common.Framework;

using Artech.Common.Framework.Commands;
using Artech.Packages.Patterns;
using Artech.Common.Collections;

namespace SyriVia.Patterns.PXWorkWith
{
    /// <summary>
    /// PXWorkWith Variables element
    /// </summary>
    public class VariablesElement : BaseCollection<VariableElement>
    {
        protected string m_ElementName;
        private IPXWorkWithInstanceElement m_Parent;
        
        internal VariablesElement()
        {
            Initialize();
        }

        private void Initialize()
        {
            m_ElementName = "<Unknown>";
            // Hooking ItemAdded here means every addition runs through Collection_ItemAdded.
            this.ItemAdded += new EventHandler<CollectionItemEventArgs<VariableElement>>(Collection_ItemAdded);
        }

        internal string ElementName
        {
            get { return m_ElementName; }
            set { m_ElementName = value; }
        }

        public IPXWorkWithInstanceElement Parent
        {
            get {return m_Parent;}
            internal set {m_Parent = value;}
        }

        private void Collection_ItemAdded(object sender, CollectionItemEventArgs<VariableElement> e)
        {
            if (this.Parent == null)
            {
                throw new PatternInstanceException("Parent of VariablesElement must be set before adding elements.");
            }

            // Each variable gets the collection's own Parent, so it points at the instance element
            // rather than at this collection.
            e.Data.Parent = this.Parent;
        }

        public VariableElement FindVariable(string name)
        {
            // Names are matched with string ==, which is exact and case-sensitive: "Id" won't
            // match "ID".
            return this.Find(delegate(VariableElement variableItem)
                             {
                                 return variableItem.Name==name;
                             });
        }
        public override string ToString()
        {
            return "Variables";
        }
    }
}
