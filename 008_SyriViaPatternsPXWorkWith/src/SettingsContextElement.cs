using System;
using Artech.Packages.Patterns;
using Artech.Common.Collections;

namespace SyriVia.Patterns.PXWorkWith
{
    /// <summary>
    /// Collection of context variables. Each item added takes this element's Parent, the settings
    /// root, as its own Parent, not this collection.
    /// </summary>
    public class SettingsContextElement : BaseCollection<SettingsContextVariableElement>
    {
        #region Protected fields...
        protected string m_ElementName;
        #endregion

        #region Private fields...
        private PXWorkWithSettings m_Parent;
        #endregion

        #region Constructors...
        internal SettingsContextElement()
        {
            Initialize();
        }
        #endregion

        #region Initialization
        private void Initialize()
        {
            // Placeholder name until ElementName is assigned.
            m_ElementName = "<Unknown>";
            this.ItemAdded += new EventHandler<CollectionItemEventArgs<SettingsContextVariableElement>>(Collection_ItemAdded);
        }
        #endregion

        #region Properties
        internal string ElementName
        {
            get { return m_ElementName; }
            set { m_ElementName = value; }
        }

        public PXWorkWithSettings Parent
        {
            get { return m_Parent; }
            internal set { m_Parent = value; }
        }
        #endregion

        #region Events handling
        private void Collection_ItemAdded(object sender, CollectionItemEventArgs<SettingsContextVariableElement> e)
        {
            // Parent has to be set before the first Add, otherwise adding throws.
            if (this.Parent == null)
            {
                throw new PatternInstanceException("Parent of SettingsContextElement must be set before adding elements.");
            }
            e.Data.Parent = this.Parent;
        }
        #endregion

        #region Overriden methods
        public override string ToString()
        {
            return "Context";
        }
        #endregion
    }
}
