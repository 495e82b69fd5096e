using SyriVia.Patterns.PXTools;
using System;
using Artech.Common.Collections;
using Artech.Packages.Patterns;

namespace SyriVia.Patterns.PXWorkWith
{
    /// <summary>
    /// Collection of confirmation prompts for a screen element; each added prompt takes this
    /// collection's parent.
    /// </summary>
    public class ConfirmsElement : BaseCollection<ConfirmElement>
    {
        protected string m_ElementName;
        private IPXWorkWithInstanceElement m_Parent;
        
        internal ConfirmsElement()
        {
            Initialize();
        }

        /// <summary>
        /// Method for initializing the components
        /// </summary>
        private void Initialize()
        {
            m_ElementName = "<Unknown>";
            // Hooking ItemAdded here means every prompt added through the base collection gets its
            // parent assigned.
            base.ItemAdded += new EventHandler<CollectionItemEventArgs<ConfirmElement>>(Collection_ItemAdded);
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

        private void Collection_ItemAdded(object sender, CollectionItemEventArgs<ConfirmElement> e)
        {
            // Prompts cannot be added before Parent is set; a later Parent change does not update
            // prompts already added.
            if (Parent == null)
                throw new PatternInstanceException("Parent of ConfirmsElement must be set before adding elements.");

            e.Data.Parent = Parent;
        }

        /// <summary>
        /// Find a Confirm with given name
        /// </summary>
        /// <param name="name">The name that we are looking for</param>
        /// <returns>Null if there is no Confirm called as that</returns>
        public ConfirmElement FindConfirm(string name)
        {
            // Name comparison is exact and case-sensitive; with duplicate names, the match the
            // base Find returns is used.
            return Find(confirmItem => confirmItem.Name == name);
        }

        public override string ToString()
        {
            return "Confirms";
        }
    }
}
