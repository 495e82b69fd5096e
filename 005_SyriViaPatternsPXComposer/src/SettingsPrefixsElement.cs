/*
 * Holds four string settings for the "Prefixs" element (NamingConvention, WebPanel, Component and
 * Popup), each paired with a flag that records whether it still has its built-in default.
 * Initialize installs the defaults with every flag true, and each public setter turns its flag
 * false. LoadFrom copies values and flags out of a PatternInstanceElement of type "Prefixs".
 * SaveTo writes back only settings whose flag is false, so untouched settings are not written to
 * the element. Settings is reached through the owning PXComposerSettings, which code in this
 * assembly assigns through the internal Parent setter.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Artech.Architecture.Common;
using Artech.Common;
using Artech.Common.Properties;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Udm.Framework;

namespace SyriVia.Patterns.PXComposer
{
    public class SettingsPrefixsElement: IPXComposerSettingsElement {          

        #region Constructors

        public SettingsPrefixsElement() {
            Initialize();
        }

        #endregion

        #region IPXComposerSettingsElement Members

        /// <summary>
        /// Runs from the constructor and again at the start of LoadFrom, so ElementName and every
        /// flag start from these values before being overwritten.
        /// </summary>
        public void Initialize() {
            m_ElementName = "<Unknown>";
            //NamingConvention
            m_NamingConvention = "Prefix";
            m_IsNamingConventionDefault = true;
            //WebPanel
            m_WebPanel = "Wb<Object>";
            m_IsWebPanelDefault = true;
            //Component
            m_Component = "Cm<Object>";
            m_IsComponentDefault = true;
            //Popup
            m_Popup = "Pu<Object>";
            m_IsPopupDefault = true;
        }        

        /// <summary>
        /// Casts Parent to the interface and reads its Settings. With no Parent assigned, this
        /// dereferences null and throws NullReferenceException.
        /// </summary>
        public PXComposerSettings Settings {
            get { return ((IPXComposerSettingsElement)Parent).Settings; }
        }

        /// <summary>
        /// Only code in this assembly can set it, so a new instance or a Clone result has no parent
        /// until its owner assigns one.
        /// </summary>
        public PXComposerSettings Parent {
            get { return m_Parent; }
            internal set { m_Parent = value; }
        }

        IPXComposerSettingsElement IPXComposerSettingsElement.Parent {
            get { return Parent; }
        }

        #endregion

        #region Attributes

        protected string m_ElementName;
        
        private string m_NamingConvention;
        private bool m_IsNamingConventionDefault;
        private string m_WebPanel;
        private bool m_IsWebPanelDefault;
        private string m_Component;
        private bool m_IsComponentDefault;
        private string m_Popup;
        private bool m_IsPopupDefault;
        private PXComposerSettings m_Parent;
        
        #endregion
        #region Properties

        /// <summary>
        /// Gets the Element Name.
        /// </summary>
        /// <value>The name of the element.</value>
        internal string ElementName {
            get { return m_ElementName; }
        }

        /// <summary>
        /// Any assignment through a public setter marks the value as explicit, even one equal to
        /// the default. Setting NamingConvention to "Prefix" therefore still makes SaveTo write it.
        /// </summary>
        public string NamingConvention { 
            get { 
				return m_NamingConvention; 
			}
			set {
				m_NamingConvention = value;
				m_IsNamingConventionDefault = false;
			}
        }

        public string WebPanel { 
            get { 
				return m_WebPanel; 
			}
			set {
				m_WebPanel = value;
				m_IsWebPanelDefault = false;
			}
        }

        public string Component { 
            get { 
				return m_Component; 
			}
			set {
				m_Component = value;
				m_IsComponentDefault = false;
			}
        }

        public string Popup { 
            get { 
				return m_Popup; 
			}
			set {
				m_Popup = value;
				m_IsPopupDefault = false;
			}
        }
        #endregion

        #region BusinessLogic

        private string m_InternalPath;

        public string InternalPath {
            get { return m_InternalPath; }
            internal set { m_InternalPath = value; }
        }
        internal void LoadFrom(PatternInstanceElement element) {
            if (element == null) 
                throw new ArgumentNullException("element");
            // InternalPath is copied before the type check, so it changes even when the call then
            // throws for a wrong element type.
            InternalPath = element.InternalPath;            
            if (element.Type != "Prefixs")
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'",
                    GetType().FullName, "Prefixs"));

            Initialize();

            m_ElementName = element.Name;
            //NamingConvention
            m_NamingConvention = element.Attributes.GetPropertyValue<string>("NamingConvention");
            // Value and default flag are read separately from the element, and the flag alone
            // decides whether a later SaveTo writes the value back.
            m_IsNamingConventionDefault = element.Attributes.IsPropertyDefault("NamingConvention");
            //WebPanel
            m_WebPanel = element.Attributes.GetPropertyValue<string>("WebPanel");
            m_IsWebPanelDefault = element.Attributes.IsPropertyDefault("WebPanel");
            //Component
            m_Component = element.Attributes.GetPropertyValue<string>("Component");
            m_IsComponentDefault = element.Attributes.IsPropertyDefault("Component");
            //Popup
            m_Popup = element.Attributes.GetPropertyValue<string>("Popup");
            m_IsPopupDefault = element.Attributes.IsPropertyDefault("Popup");            
        }

        internal void SaveTo(PatternInstanceElement element) {
            if (element == null) 
                throw new ArgumentNullException("element");
            if (element.Type != "Prefixs")
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'",
                    GetType().FullName, "Prefixs"));

            element.Initialize();
            // Every attribute write below happens between silently setting this serializing marker
            // and silently resetting it at the end.
            element.Attributes.SilentSetPropertyValue(PatternInstanceElement.PatternInstanceElementIsSerializing, true);
            //NamingConvention
            SaveAttribute(element, "NamingConvention", m_NamingConvention, m_IsNamingConventionDefault);
            //WebPanel
            SaveAttribute(element, "WebPanel", m_WebPanel, m_IsWebPanelDefault);
            //Component
            SaveAttribute(element, "Component", m_Component, m_IsComponentDefault);
            //Popup
            SaveAttribute(element, "Popup", m_Popup, m_IsPopupDefault);
            InternalPath = element.InternalPath;
            element.Attributes.SilentResetProperty(PatternInstanceElement.PatternInstanceElementIsSerializing);
        }

        /// <summary>
        /// Writes only values that are both non-default and non-null. For example, a Popup set to
        /// null through its setter has a false flag but is still skipped.
        /// </summary>
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault) {
            if(!isAttDefault && attValue != null)
                element.Attributes[attName] = attValue;
        }
        /// <summary>
        /// The object initializer goes through the public setters, so every flag on the copy is
        /// false and a SaveTo of the copy writes all non-null values. ElementName, InternalPath and
        /// Parent are not copied and stay "&lt;Unknown&gt;", null and null.
        /// </summary>
        public SettingsPrefixsElement Clone() {
            return new SettingsPrefixsElement { 
                NamingConvention = this.NamingConvention, 
                WebPanel = this.WebPanel, 
                Component = this.Component, 
                Popup = this.Popup, 
            };
        }
        IPXComposerSettingsElement IPXComposerSettingsElement.Clone() {
            return Clone();
        }

        /// <summary>
        /// This element has no children. An empty path returns this object, and any other path
        /// throws naming its first entry, so ["X"] fails with "Child 'X' not found".
        /// </summary>
        internal object GetElement(List<string> path) {
            if (path.Count == 0)
                return this;
            else {
                string name = path[0];                

                throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", name, GetType()));
            }
        }
        /// <summary>
        /// Matches the Type string that LoadFrom and SaveTo require of the element.
        /// </summary>
        public override string ToString() {
            return "Prefixs";
        }
        #endregion
        #region Value lists

        /// <summary>
        /// Spellings for NamingConvention. The "Prefix" default in Initialize equals Prefix here,
        /// but the setter does not check values against this list.
        /// </summary>
        public static class NamingConventionValue {
            public const string Prefix = "Prefix";
            public const string Suffix = "Suffix";
            public const string FormatString = "FormatString";
        }

        #endregion        
    }
}
