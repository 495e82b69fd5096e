/*
 * Holds the three string settings of an "Attributes" pattern settings element, each paired with a
 * flag telling whether it still has its default value. Public setters clear that flag, and
 * LoadFrom reads both value and flag from a PatternInstanceElement. SaveTo writes back only values
 * whose flag is false, so defaults stay implicit in the stored element. InternalPath records the
 * path of the element last loaded from or saved to.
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
    /// Defines a generator settings element of type 'Attributes'.
    /// </summary>
    public class SettingsAttributesElement : IPXSynchronizationSettingsElement
    {
        #region Class member
        /// <summary>
        /// Stays "&lt;Unknown&gt;" until LoadFrom copies the element's name. Clone does not carry
        /// it over.
        /// </summary>
        protected string m_ElementName;

        /// <summary>
        /// Each setting has a matching Is...Default flag, and the flag, not the value, decides
        /// whether SaveTo writes the setting.
        /// </summary>
        private string m_UpdatedDateTimeSuffix;
        private bool m_IsUpdatedDateTimeSuffixDefault;

        private string m_UpdatedNodeSuffix;
        private bool m_IsUpdatedNodeSuffixDefault;

        private string m_UpdatedNodeFunction;
        private bool m_IsUpdatedNodeFunctionDefault;
        

        /// <summary>
        /// Gets the parent settings of the object.
        /// </summary>
        private PXSynchronizationSettings m_Parent;
        #endregion

        #region Constructors & Initializers.
        public SettingsAttributesElement()
        {
            Initialize();
        }

        /// <summary>
        /// Resets all three settings to empty strings marked as default. LoadFrom calls this so
        /// that nothing from an earlier load survives.
        /// </summary>
        public void Initialize()
        {
            m_ElementName = "<Unknown>";

            m_UpdatedDateTimeSuffix = "";
            m_IsUpdatedDateTimeSuffixDefault = true;

            m_UpdatedNodeSuffix = "";
            m_IsUpdatedNodeSuffixDefault = true;
            
            m_UpdatedNodeFunction = "";
            m_IsUpdatedNodeFunctionDefault = true;
             
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Reaches the owning settings through Parent, so Parent must be set. Clones start with no
        /// Parent.
        /// </summary>
        public PXSynchronizationSettings Settings { get { return ((IPXSynchronizationSettingsElement)Parent).Settings; } }

        public PXSynchronizationSettings Parent
        {
            get {return m_Parent;}
            internal set {m_Parent=value;}
        }

        IPXSynchronizationSettingsElement IPXSynchronizationSettingsElement.Parent { get { return Parent; } }
 
        internal string ElementName { get { return m_ElementName; } }
        
        public string UpdatedDateTimeSuffix 
        {
            get { return m_UpdatedDateTimeSuffix; }
            // Any assignment marks the value non-default, even an empty string equal to the
            // default, so SaveTo will then write it.
            set
            {
                m_UpdatedDateTimeSuffix= value;
                m_IsUpdatedDateTimeSuffixDefault=false;
            }
        }

        public string UpdatedNodeSuffix 
        {
            get { return m_UpdatedNodeSuffix; }
            set
            {
                m_UpdatedNodeSuffix= value;
                m_IsUpdatedNodeSuffixDefault=false;
            }
        }

        public string UpdatedNodeFunction 
        {
            get { return m_UpdatedNodeFunction; }
            set
            {
                m_UpdatedNodeFunction= value;
                m_IsUpdatedNodeFunctionDefault=false;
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

            // Only elements of type "Attributes" are accepted; any other type throws
            // PatternInstanceException.
            if (element.Type != "Attributes")
                throw new PatternInstanceException(string.Format(
                    "Objects of class '{0}' can only be loaded from elements of type '{1}'",
                    this.GetType().FullName, "Attributes"));

            Initialize();

            m_ElementName = element.Name;

            // Both the value and its default state are taken from the element's attributes, which
            // keeps the flag consistent with what was stored.
            m_UpdatedDateTimeSuffix = element.Attributes.GetPropertyValue<string>("UpdatedDateTimeSuffix");
            m_IsUpdatedDateTimeSuffixDefault = element.Attributes.IsPropertyDefault("UpdatedDateTimeSuffix");

            m_UpdatedNodeSuffix = element.Attributes.GetPropertyValue<string>("UpdatedNodeSuffix");
            m_IsUpdatedNodeSuffixDefault = element.Attributes.IsPropertyDefault("UpdatedNodeSuffix");

            m_UpdatedNodeFunction = element.Attributes.GetPropertyValue<string>("UpdatedNodeFunction");
            m_IsUpdatedNodeFunctionDefault = element.Attributes.IsPropertyDefault("UpdatedNodeFunction");
        }

        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null)
                throw new ArgumentNullException("element");

            if (element.Type != "Attributes")
                throw new PatternInstanceException(string.Format(
                    "Objects of class '{0}' can only be saved to elements of type '{1}'",
                    this.GetType().FullName, "Attributes"));

            element.Initialize();

            // The serializing property is set silently before the writes and reset after them. If
            // a write throws, the reset is not reached.
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

            SaveAttribute(element, "UpdatedDateTimeSuffix", m_UpdatedDateTimeSuffix, m_IsUpdatedDateTimeSuffixDefault);
            SaveAttribute(element, "UpdatedNodeSuffix", m_UpdatedNodeSuffix, m_IsUpdatedNodeSuffixDefault);
            SaveAttribute(element, "UpdatedNodeFunction", m_UpdatedNodeFunction, m_IsUpdatedNodeFunctionDefault);

            this.InternalPath = element.InternalPath;

            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            // Example: a UpdatedNodeSuffix that was never assigned keeps its flag true and is not
            // written, so the element keeps its own default for it.
            if (!isAttDefault && attValue!=null)
            {
                element.Attributes[attName] = attValue;
            }
        }
        #endregion


        #region Clone Methods
        public SettingsAttributesElement Clone()
        {
            // Values are copied through the setters, so every flag in the clone is false. All
            // three values are therefore written on its next save, even ones that were defaults in
            // the source.
            SettingsAttributesElement clone = new SettingsAttributesElement();
            clone.UpdatedDateTimeSuffix = this.UpdatedDateTimeSuffix;
            clone.UpdatedNodeSuffix = this.UpdatedNodeSuffix;
            clone.UpdatedNodeFunction = this.UpdatedNodeFunction;


            return clone;
        }

        IPXSynchronizationSettingsElement IPXSynchronizationSettingsElement.Clone()
        {
            return this.Clone();
        }
        #endregion

        internal object GetElement(List<string> path)
        {
            // An empty path addresses this element. The element has no children, so any other path
            // throws; for example, path ["X"] reports that child 'X' was not found.
            if (path.Count == 0)
                return this;

            string name = path[0];

            throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", name, this.GetType()));
        }

        public override string ToString()
        {
            return "Attributes Sufixes.";
        }
    }
}
