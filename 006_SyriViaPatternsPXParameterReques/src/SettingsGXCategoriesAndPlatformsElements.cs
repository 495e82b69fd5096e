/*
 * Two collections hold a settings object's category entries and platform entries, and each can
 * look up an entry by key. Each collection handles its own ItemAdded event and gives every added
 * entry the same owning PXParameterRequestSettings that the collection holds. Parent must
 * therefore be assigned before any entry is added, or the handler throws a
 * PatternInstanceException. Category lookup compares KBCategory values, while platform lookup
 * compares plain names. ToString gives fixed labels for display.
 */
using System;
using Artech.Packages.Patterns;
using SyriVia.Patterns.PXTools;
using Artech.Architecture.Common.Services;
using System.Windows.Forms;
using Artech.Udm.Framework;
using Artech.Architecture.Common.Descriptors;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common;
using Artech.Common.Properties;
using Artech.Common.Helpers;
using Artech.Common.Helpers.Structure;
using Artech.Common.Collections;
using Artech.Genexus.Common.Objects;
using Artech.Udm.Framework.References;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Parts;
using Artech.Architecture.UI.Framework.Packages;

namespace SyriVia.Patterns.PXParameterRequest
{
    /// <summary>
    /// Collection of category entries; its Parent setter is internal, so only code in this assembly
    /// can attach it to a settings object.
    /// </summary>
    public class SettingsGXCategoriesElement : BaseCollection<SettingsGXCategoryElement>
    {
        #region Protected fields...
        protected string m_ElementName;
        #endregion

        #region Private fields...
        private PXParameterRequestSettings m_Parent;
        #endregion

        #region Constructors...
        internal SettingsGXCategoriesElement()
        {
            Initialize();
        }
        #endregion

        #region Initialization
        private void Initialize()
        {
            // A placeholder name stays in effect until the internal ElementName setter replaces
            // it.
            m_ElementName = "<Unknown>";
            // The handler is wired once, in the constructor path, so every later addition goes
            // through the parent check below.
            this.ItemAdded += new EventHandler<CollectionItemEventArgs<SettingsGXCategoryElement>>(Collection_ItemAdded);
        }
        #endregion

        #region Properties
        internal string ElementName
        {
            get { return m_ElementName; }
            set { m_ElementName = value; }
        }

        public PXParameterRequestSettings Parent
        {
            get { return m_Parent; }
            internal set { m_Parent = value; }
        }
        #endregion

        #region Events handling
        /// <summary>
        /// Entries added while Parent is null fail with an exception instead of being left without
        /// an owner.
        /// </summary>
        private void Collection_ItemAdded(object sender, CollectionItemEventArgs<SettingsGXCategoryElement> e)
        {
            if (this.Parent == null)
            {
                throw new PatternInstanceException("Parent of SettingsGXCategoriesElement must be set before adding elements.");
            }
            // Every added entry takes the collection's owner, so entries and their collection
            // point to one settings object.
            e.Data.Parent = this.Parent;
        }
        #endregion

        #region Public methods
        public SettingsGXCategoryElement FindGXCategory(KBCategory name)
        {
            // Both sides are cast to KBObject, so the equality operator chosen is the one for
            // KBObject rather than one on KBCategory.
            return base.Find(delegate(SettingsGXCategoryElement categoryItem) { return (KBObject)categoryItem.Name == (KBObject)name; });
        }
        #endregion

        #region Overriden methods
        public override string ToString()
        {
            return "Categories";
        }
        #endregion
    }
    /// <summary>
    /// Collection of platform entries that follows the same ownership rule as the category
    /// collection above.
    /// </summary>
    public class SettingsPlatformsElement : BaseCollection<SettingsPlatformElement>
    {
        #region Protected fields...
        protected string m_ElementName;
        #endregion

        #region Private fields...
        private PXParameterRequestSettings m_Parent;
        #endregion

        #region Constructors...
        internal SettingsPlatformsElement()
        {
            Initialize();
        }
        #endregion

        #region Initialization
        private void Initialize()
        {
            m_ElementName = "<Unknown>";
            this.ItemAdded += new EventHandler<CollectionItemEventArgs<SettingsPlatformElement>>(Collection_ItemAdded);
        }
        #endregion

        #region Properties
        internal string ElementName
        {
            get { return m_ElementName; }
            set { m_ElementName = value; }
        }

        public PXParameterRequestSettings Parent
        {
            get { return m_Parent; }
            internal set { m_Parent = value; }
        }
        #endregion
        #region Events handling
        /// <summary>
        /// Adding a platform before Parent is assigned throws, as it does for categories.
        /// </summary>
        private void Collection_ItemAdded(object sender, CollectionItemEventArgs<SettingsPlatformElement> e)
        {
            if (this.Parent == null)
            {
                throw new PatternInstanceException("Parent of SettingsPlatformsElement must be set before adding elements.");
            }
            e.Data.Parent = this.Parent;
        }
        #endregion

        #region Public methods
        public SettingsPlatformElement FindPlatform(string name)
        {
            // C# string == is an ordinal, case-sensitive match, so "Web" and "web" are different
            // names, and a null name matches only an entry whose Name is null.
            return base.Find(delegate(SettingsPlatformElement platformItem) { return platformItem.Name == name; });
        }
        #endregion

        #region Overriden methods
        public override string ToString()
        {
            return "Platforms";
        }
        #endregion
    }

}
