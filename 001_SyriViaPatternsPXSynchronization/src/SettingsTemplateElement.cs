/*
 * Holds the "Template" pattern settings: a GenerateStructure choice and two boolean switches, each
 * paired with an Is...Default flag. Setters clear the flag, and LoadFrom refills values and flags
 * from a PatternInstanceElement. SaveTo writes only the settings whose flag is false.
 * GenerateStructureValue lists the two GenerateStructure strings, with Always as the starting
 * value.
 */
using System;
using System.Collections.Generic;

using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Engine;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Diagnostics;

using Artech.Packages.Patterns.Custom;


namespace SyriVia.Patterns.PXSynchronization
{
    /// <summary>
    /// Defines a generator settings element of type 'Template'.
    /// </summary>
    public class SettingsTemplateElement : IPXSynchronizationSettingsElement
    {
        #region Class member
        /// <summary>
        /// Set from the element name by LoadFrom. It is "&lt;Unknown&gt;" until then and in clones.
        /// </summary>
        protected string m_ElementName;

        private string m_GenerateStructure;
        private bool m_IsGenerateStructureDefault;

        /// <summary>
        /// Both switches start false and default. A true value is only saved once a setter or
        /// LoadFrom has marked it non-default.
        /// </summary>
        private bool m_SupportUpdatedDateTime;
        private bool m_IsSupportUpdatedDateTimeDefault;

        private bool m_SupportUpdatedNodeId;
        private bool m_IsSupportUpdatedNodeIdDefault;

        /// <summary>
        /// Gets the parent settings of the object.
        /// </summary>
        private PXSynchronizationSettings m_Parent;
        #endregion

        #region Constructors & Initializers.
        public SettingsTemplateElement()
        {
            Initialize();
        }

        /// <summary>
        /// Puts the element back to GenerateStructure Always with both switches off and every
        /// setting flagged as default.
        /// </summary>
        public void Initialize()
        {
            m_ElementName = "<Unknown>";

            m_GenerateStructure = GenerateStructureValue.Always;
            m_IsGenerateStructureDefault = true;

            m_SupportUpdatedDateTime = false;
            m_IsSupportUpdatedDateTimeDefault = true;

            m_SupportUpdatedNodeId = false;
            m_IsSupportUpdatedNodeIdDefault = true;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Needs Parent to be set, and Clone does not copy Parent.
        /// </summary>
        public PXSynchronizationSettings Settings { get { return ((IPXSynchronizationSettingsElement)Parent).Settings; } }

        public PXSynchronizationSettings Parent
        {
            get {return m_Parent;}
            internal set {m_Parent=value;}
        }

        IPXSynchronizationSettingsElement IPXSynchronizationSettingsElement.Parent { get { return Parent; } }
 
        internal string ElementName { get { return m_ElementName; } }

        public string GenerateStructure 
        {
            get { return m_GenerateStructure; }
            set
            {
                m_GenerateStructure= value;
                m_IsGenerateStructureDefault=false;
            }
        }

        public bool SupportUpdatedDateTime 
        {
            get { return m_SupportUpdatedDateTime; }
            // Setting false explicitly still clears the flag, so false is then written on save.
            set
            {
                m_SupportUpdatedDateTime= value;
                m_IsSupportUpdatedDateTimeDefault=false;
            }
        }

        public bool SupportUpdatedNodeId 
        {
            get { return m_SupportUpdatedNodeId; }
            set
            {
                m_SupportUpdatedNodeId= value;
                m_IsSupportUpdatedNodeIdDefault=false;
            }
        }

        private string m_InternalPath;
        /// <summary>
        /// Internal path of the element.
        /// </summary>
        public string InternalPath
        {
            get { return m_InternalPath; }
            internal set { m_InternalPath = value; }
        }
        #endregion

        #region Load/Save From Methods
        internal void LoadFrom(PatternInstanceElement element)
        {
            this.InternalPath = element.InternalPath;
            if (element == null)
                throw new ArgumentNullException("element");

            // Only "Template" elements are accepted; any other type throws
            // PatternInstanceException.
            if (element.Type != "Template")
                throw new PatternInstanceException(string.Format(
                    "Objects of class '{0}' can only be loaded from elements of type '{1}'",
                    this.GetType().FullName, "Template"));

            Initialize();

            m_ElementName = element.Name;
            // GenerateStructure is read as a string and the switches as bool. Each comes with its
            // own default state from the element.
            m_GenerateStructure = element.Attributes.GetPropertyValue<string>("GenerateStructure");
            m_IsGenerateStructureDefault = element.Attributes.IsPropertyDefault("GenerateStructure");
            m_SupportUpdatedDateTime = element.Attributes.GetPropertyValue<bool>("SupportUpdatedDateTime");
            m_IsSupportUpdatedDateTimeDefault = element.Attributes.IsPropertyDefault("SupportUpdatedDateTime");
            m_SupportUpdatedNodeId = element.Attributes.GetPropertyValue<bool>("SupportUpdatedNodeId");
            m_IsSupportUpdatedNodeIdDefault = element.Attributes.IsPropertyDefault("SupportUpdatedNodeId");
        }

        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null)
                throw new ArgumentNullException("element");

            if (element.Type != "Template")
                throw new PatternInstanceException(string.Format(
                    "Objects of class '{0}' can only be saved to elements of type '{1}'",
                    this.GetType().FullName, "Template"));

            element.Initialize();

            // The writes happen between setting and resetting the serializing property. An
            // exception in a write leaves the property set.
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

            SaveAttribute(element, "GenerateStructure", m_GenerateStructure, m_IsGenerateStructureDefault);
            // The bool is boxed to object, so the null test in SaveAttribute never stops it and
            // only the flag decides.
            SaveAttribute(element, "SupportUpdatedDateTime", m_SupportUpdatedDateTime, m_IsSupportUpdatedDateTimeDefault);
            SaveAttribute(element, "SupportUpdatedNodeId", m_SupportUpdatedNodeId, m_IsSupportUpdatedNodeIdDefault);

            this.InternalPath = element.InternalPath;

            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            // Example: a SupportUpdatedNodeId left untouched stays default and is not written. A
            // GenerateStructure set to OnlyOnError is written as "Only on error".
            if (!isAttDefault && attValue!=null)
            {
                element.Attributes[attName] = attValue;
            }
        }
        #endregion

        #region Clone Methods
        public SettingsTemplateElement Clone()
        {
            // Clone assigns through the setters, so all three flags are false in the copy and
            // every value is saved with it. ElementName, Parent and InternalPath are left unset.
            SettingsTemplateElement clone = new SettingsTemplateElement();
            clone.GenerateStructure = this.GenerateStructure;
            clone.SupportUpdatedDateTime = this.SupportUpdatedDateTime;
            clone.SupportUpdatedNodeId = this.SupportUpdatedNodeId;
            return clone;
        }

        IPXSynchronizationSettingsElement IPXSynchronizationSettingsElement.Clone()
        {
            return this.Clone();
        }
        #endregion

        internal object GetElement(List<string> path)
        {
            // This is a leaf element: an empty path returns this, and any other path throws
            // PatternInstanceException.
            if (path.Count == 0)
                return this;

            string name = path[0];

            throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", name, this.GetType()));
        }

        public override string ToString()
        {
            return "Template";
        }

        /// <summary>
        /// Valid GenerateStructure strings. The stored text of OnlyOnError is "Only on error", with
        /// spaces, not its field name.
        /// </summary>
        public static class GenerateStructureValue
        {
            public const string Always = "Always";
            public const string OnlyOnError = "Only on error";
        }
    }
}
