/*
 * Holds the naming patterns for nine object kinds (web panel, component, list, process, report,
 * popup, prompt, smart device, plus the naming convention itself), and records for each whether it
 * still holds its default. Assigning a property through its setter clears that flag. LoadFrom
 * first resets everything through Initialize, then reads each value and its default state from a
 * pattern instance element of type "Prefixs". SaveTo writes back only the values that are flagged
 * non-default and are non-null. The owning settings object reaches this class only through Parent,
 * which code in the same assembly assigns.
 */
using System;
using System.Collections.Generic;
using Artech.Common.Properties;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXParameterRequest
{
    /// <summary>
    /// Each string property pairs with a private flag that drives whether SaveTo persists it; the
    /// flag is true after construction or Initialize, and false after any setter call.
    /// </summary>
    public class SettingsPrefixsElement : IPXParameterRequestSettingsElement
    {
        #region NamingConventionValue
        /// <summary>
        /// Named values for the naming convention; Initialize and the field initializer use the
        /// same "Prefix" text, but nothing in this class checks NamingConvention against these
        /// constants.
        /// </summary>
        public static class NamingConventionValue
        {
            /// <summary>Naming convention with prefix</summary>
            public const string Prefix = "Prefix";

            /// <summary>Naming convention with suffix</summary>
            public const string Suffix = "Suffix";

            /// <summary>Naming convention with format string</summary>
            public const string FormatString = "FormatString";

        }
        #endregion

        public SettingsPrefixsElement()
        {
            // Field initializers already hold the same defaults, so this call leaves a new
            // instance in the same state that Initialize produces.
            Initialize();
        }

        #region Initialize private variables
        /// <summary>
        /// Restores the element name, all nine patterns and all nine default flags, but leaves
        /// Parent and InternalPath untouched; LoadFrom relies on it to clear any earlier state
        /// before reading.
        /// </summary>
        public void Initialize()
        {
            //Name
            m_ElementName = "<Unknown>";

            //NamingConvention
            m_NamingConvention = "Prefix";
            // A true flag means SaveTo skips this value, so a freshly initialized element writes
            // no attributes at all.
            m_IsNamingConventionDefault = true;

            //WebPanel
            m_WebPanel = "Wb<Object>";
            m_IsWebPanelDefault = true;

            //Component
            m_Component = "Cm<Object>";
            m_IsComponentDefault = true;

            //List
            m_List = "Ls<Object>";
            m_IsListDefault = true;

            //Process
            m_Process = "Pc<Object>";
            m_IsProcessDefault = true;

            //Report
            m_Report = "Rp<Object>";
            m_IsReportDefault = true;

            //Popup
            m_Popup = "Pu<Object>";
            m_IsPopupDefault = true;

            //Prompt
            m_Prompt = "Pr<Object>";
            m_IsPromptDefault = true;

            //PXPRSmartDevice
            m_PXPRSmartDevice = "SDPanel<Object>";
            m_IsPXPRSmartDeviceDefault = true;

        }
        #endregion

        #region Public and Internal properties
        protected string m_ElementName = "<Unknown>";

        /// <summary>
        /// Delegates to the parent through the interface; while Parent has never been assigned it
        /// is null and reading this property throws NullReferenceException.
        /// </summary>
        public PXParameterRequestSettings Settings
        {
            get
            {
                return (Parent as IPXParameterRequestSettingsElement).Settings;
            }
        }

        /// <summary>Gets the PXParameterRequestSettings which contains this Prefixs</summary>
        public PXParameterRequestSettings Parent
        {
            get
            {
                return m_Parent;
            }
            // Only code in the same assembly attaches a parent, and Clone does not copy it, so a
            // clone has no Parent until one is assigned.
            internal set
            {
                m_Parent = value;
            }
        }
        /// <summary>
        /// Explicit interface member exposing the same parent typed as the interface, so generic
        /// settings code can walk upward without knowing this class.
        /// </summary>
        IPXParameterRequestSettingsElement IPXParameterRequestSettingsElement.Parent
        {
            get
            {
                return Parent;
            }
        }

        /// <summary>
        /// Set only by Initialize, to "&lt;Unknown&gt;", and by LoadFrom, to the loaded element's
        /// name; there is no setter.
        /// </summary>
        internal string ElementName
        {
            get
            {
                return m_ElementName;
            }
        }

        //NamingConvention
        private string m_NamingConvention = NamingConventionValue.Prefix;
        private bool m_IsNamingConventionDefault = true;
        public string NamingConvention
        {
            get { return m_NamingConvention; }
            // The flag is cleared even when the new value equals the default, so assigning
            // WebPanel = "Wb<Object>" still makes SaveTo write that attribute.
            set { m_NamingConvention = value; m_IsNamingConventionDefault = false; }
        }

        //WebPanel
        private string m_WebPanel = "Wb<Object>";
        private bool m_IsWebPanelDefault = true;
        public string WebPanel
        {
            get { return m_WebPanel; }
            set { m_WebPanel = value; m_IsWebPanelDefault = false; }
        }

        //Component
        private string m_Component = "Cm<Object>";
        private bool m_IsComponentDefault = true;
        public string Component
        {
            get { return m_Component; }
            set { m_Component = value; m_IsComponentDefault = false; }
        }

        //List
        private string m_List = "Ls<Object>";
        private bool m_IsListDefault = true;
        public string List
        {
            get { return m_List; }
            set { m_List = value; m_IsListDefault = false; }
        }

        //Process
        private string m_Process = "Pc<Object>";
        private bool m_IsProcessDefault = true;
        public string Process
        {
            get { return m_Process; }
            set { m_Process = value; m_IsProcessDefault = false; }
        }

        //Report
        private string m_Report = "Rp<Object>";
        private bool m_IsReportDefault = true;
        public string Report
        {
            get { return m_Report; }
            set { m_Report = value; m_IsReportDefault = false; }
        }

        //Popup
        private string m_Popup = "Pu<Object>";
        private bool m_IsPopupDefault = true;
        public string Popup
        {
            get { return m_Popup; }
            set { m_Popup = value; m_IsPopupDefault = false; }
        }

        //Prompt
        private string m_Prompt = "Pr<Object>";
        private bool m_IsPromptDefault = true;
        public string Prompt
        {
            get { return m_Prompt; }
            set { m_Prompt = value; m_IsPromptDefault = false; }
        }

        //PXPRSmartDevice
        private string m_PXPRSmartDevice = "SDPanel<Object>";
        private bool m_IsPXPRSmartDeviceDefault = true;
        public string PXPRSmartDevice
        {
            get { return m_PXPRSmartDevice; }
            set { m_PXPRSmartDevice = value; m_IsPXPRSmartDeviceDefault = false; }
        }
        #endregion

        #region Fields
        private PXParameterRequestSettings m_Parent;
        private string m_InternalPath;

        /// <summary>
        /// Copied from the element on both load and save, tying this object to the element it last
        /// touched.
        /// </summary>
        public string InternalPath
        {
            get { return m_InternalPath; }
            internal set { m_InternalPath = value; }
        }
        #endregion

        #region Save and Load
        internal void LoadFrom(PatternInstanceElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            // InternalPath is taken before the type check, so an element of the wrong type still
            // updates it before the exception is thrown.
            InternalPath = element.InternalPath;
            // "Prefixs" is the only accepted element type; SaveTo applies the same check and
            // ToString returns the same text.
            if (element.Type != "Prefixs")
            {
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Prefixs"));
            }

            // Resets all fields first, so the element name and flags reflect only this load.
            Initialize();
            m_ElementName = element.Name;

            //NamingConvention
            m_NamingConvention = element.Attributes.GetPropertyValue<string>("NamingConvention");
            // Each default flag mirrors the attribute store's own default state, so a value not
            // explicitly set on the element is skipped by the next SaveTo.
            m_IsNamingConventionDefault = element.Attributes.IsPropertyDefault("NamingConvention");
            //WebPanel
            m_WebPanel = element.Attributes.GetPropertyValue<string>("WebPanel");
            m_IsWebPanelDefault = element.Attributes.IsPropertyDefault("WebPanel");
            //Component
            m_Component = element.Attributes.GetPropertyValue<string>("Component");
            m_IsComponentDefault = element.Attributes.IsPropertyDefault("Component");
            //List
            m_List = element.Attributes.GetPropertyValue<string>("List");
            m_IsListDefault = element.Attributes.IsPropertyDefault("List");
            //Process
            m_Process = element.Attributes.GetPropertyValue<string>("Process");
            m_IsProcessDefault = element.Attributes.IsPropertyDefault("Process");
            //Report
            m_Report = element.Attributes.GetPropertyValue<string>("Report");
            m_IsReportDefault = element.Attributes.IsPropertyDefault("Report");
            //Popup
            m_Popup = element.Attributes.GetPropertyValue<string>("Popup");
            m_IsPopupDefault = element.Attributes.IsPropertyDefault("Popup");
            //Prompt
            m_Prompt = element.Attributes.GetPropertyValue<string>("Prompt");
            m_IsPromptDefault = element.Attributes.IsPropertyDefault("Prompt");
            //PXPRSmartDevice
            m_PXPRSmartDevice = element.Attributes.GetPropertyValue<string>("PXPRSmartDevice");
            m_IsPXPRSmartDeviceDefault = element.Attributes.IsPropertyDefault("PXPRSmartDevice");
        }

        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            else if (element.Type != "Prefixs")
            {
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Prefixs"));
            }

            element.Initialize();
            // The serializing marker is set before any attribute is written and reset at the end
            // of this method, bracketing all nine writes.
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
            //NamingConvention
            SaveAttribute(element, "NamingConvention", m_NamingConvention, m_IsNamingConventionDefault);
            //WebPanel
            SaveAttribute(element, "WebPanel", m_WebPanel, m_IsWebPanelDefault);
            //Component
            SaveAttribute(element, "Component", m_Component, m_IsComponentDefault);
            //List
            SaveAttribute(element, "List", m_List, m_IsListDefault);
            //Process
            SaveAttribute(element, "Process", m_Process, m_IsProcessDefault);
            //Report
            SaveAttribute(element, "Report", m_Report, m_IsReportDefault);
            //Popup
            SaveAttribute(element, "Popup", m_Popup, m_IsPopupDefault);
            //Prompt
            SaveAttribute(element, "Prompt", m_Prompt, m_IsPromptDefault);
            //PXPRSmartDevice
            SaveAttribute(element, "PXPRSmartDevice", m_PXPRSmartDevice, m_IsPXPRSmartDeviceDefault);
            // The path is read after all attributes are written, once the element has been
            // initialized and filled.
            InternalPath = element.InternalPath;
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        /// <summary>
        /// Writes one attribute only when it is both non-default and non-null; for example, a
        /// Report set to null through its setter clears the flag but is still not written.
        /// </summary>
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if (!isAttDefault && (attValue != null))
            {
                element.Attributes[attName] = attValue;
            }
        }

        /// <summary>
        /// Copies the values through the public setters, so every default flag in the copy is
        /// false, and SaveTo on the clone writes all nine attributes, even unchanged defaults.
        /// ElementName stays "&lt;Unknown&gt;" and InternalPath null in the copy.
        /// </summary>
        public SettingsPrefixsElement Clone()
        {
            return new SettingsPrefixsElement()
            {
                NamingConvention = this.NamingConvention,
                WebPanel = this.WebPanel,
                Component = this.Component,
                List = this.List,
                Process = this.Process,
                Report = this.Report,
                Popup = this.Popup,
                Prompt = this.Prompt,
                PXPRSmartDevice = this.PXPRSmartDevice
            };
        }

        /// <summary>
        /// Interface form of Clone returning the same fresh copy.
        /// </summary>
        IPXParameterRequestSettingsElement IPXParameterRequestSettingsElement.Clone()
        {
            return Clone();
        }
        #endregion

        /// <summary>
        /// Resolves a path of child names below this element; since it has no children, only an
        /// empty list resolves, to this object itself.
        /// </summary>
        internal object GetElement(List<string> path)
        {
            if (path.Count == 0)
            {
                return this;
            }
            else
            {
                string pathId = path[0];
                // Any non-empty path fails on its first segment; for example, a path ["Popup"]
                // throws "Child 'Popup' not found in" followed by this type's name.
                throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", pathId, GetType()));
            }
        }
        #region Object members
        public override string ToString()
        {
            // Returns the element type name checked by LoadFrom and SaveTo, not any of the stored
            // values.
            return "Prefixs";
        }
        #endregion
    }
}
