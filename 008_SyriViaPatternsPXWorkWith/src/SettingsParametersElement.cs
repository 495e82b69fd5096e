using System;
using Artech.Packages.Patterns;
using Artech.Common.Collections;

namespace SyriVia.Patterns.PXWorkWith
{
    /// <summary>
    /// Each item added here gets the security element as its Parent, not this collection.
    /// </summary>
    public class SettingsParametersElement : BaseCollection<SettingsParameterElement>
    {
        #region Protected fields...
        protected string m_ElementName;
        #endregion

        #region Private fields...
        private SettingsSecurityElement m_Parent;
        #endregion

        #region Constructors...
        internal SettingsParametersElement()
        {
            Initialize();
        }
        #endregion

        #region Initialization
        private void Initialize()
        {
            m_ElementName = "<Unknown>";
            // Initialize runs once, from the constructor, so the handler is attached only once.
            this.ItemAdded += new EventHandler<CollectionItemEventArgs<SettingsParameterElement>>(Collection_ItemAdded);
        }
        #endregion

        #region Properties
        internal string ElementName
        {
            get { return m_ElementName; }
            set { m_ElementName = value; }
        }

        public SettingsSecurityElement Parent
        {
            get { return m_Parent; }
            internal set { m_Parent = value; }
        }
        #endregion

        #region Events handling
        private void Collection_ItemAdded(object sender, CollectionItemEventArgs<SettingsParameterElement> e)
        {
            // Adding an item while Parent is null throws here, so Parent must be set before any
            // item is added.
            if (this.Parent == null)
            {
                throw new PatternInstanceException("Parent of SettingsParametersElement must be set before adding elements.");
            }
            e.Data.Parent = this.Parent;
        }
        #endregion

        #region Overriden methods
        public override string ToString()
        {
            return "Parameters";
        }
        #endregion
    }
}
