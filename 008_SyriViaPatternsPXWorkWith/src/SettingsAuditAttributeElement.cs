using System;
using System.Collections.Generic;
using Artech.Common.Properties;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;

namespace SyriVia.Patterns.PXWorkWith
{
    /// <summary>
    /// Class to store Audit settings
    /// </summary>
    public class SettingsAuditAttributeElement : IPXWorkWithSettingsElement
    {
        #region Member Variables
        /// <summary>
        /// The name of the settings element
        /// </summary>
        protected string m_ElementName;
        
		// Setting AttributeSuffix
        private string m_AttributeSuffix;
        /// <summary>
        /// As for every setting here, the flag rather than the value decides whether SaveTo writes
        /// it.
        /// </summary>
        private bool m_IsAttributeSuffixDefault;
        // Setting Title
        private string m_Title;
        private bool m_IsTitleDefault;
        // Setting Domain
		private Domain m_Domain;
        /// <summary>
        /// Domain is held in three fields: the object, the reference that is loaded and saved, and
        /// a cached name. Only the reference is persisted. The object and the name are filled in on
        /// first read.
        /// </summary>
        private KBObjectReference m_DomainReference;
		private string m_DomainName;
        private bool m_IsDomainDefault;
        // Setting RuleValue
        private string m_RuleValue;
        private bool m_IsRuleValueDefault;
        // Setting RuleCondition
        private string m_RuleCondition;
        private bool m_IsRuleConditionDefault;
        // Setting RuleEvent
        private string m_RuleEvent;
        public static class RuleEventValue
        {
            public const string None = "<none>";
            public const string AfterInsert = "AfterInsert";
            public const string AfterUpdate = "AfterUpdate";
            public const string AfterDelete = "AfterDelete";
            public const string AfterValidate = "AfterValidate";
            public const string AfterComplete = "AfterComplete";
            public const string AfterLevel = "AfterLevel";
            public const string BeforeValidate = "BeforeValidate";
            public const string BeforeInsert = "BeforeInsert";
            public const string BeforeUpdate = "BeforeUpdate";
            public const string BeforeDelete = "BeforeDelete";
            public const string BeforeComplete = "BeforeComplete";
        }
        private bool m_IsRuleEventDefault;
        // Setting Environment
        private string m_Environment;
        /// <summary>
        /// Accepted Environment texts, with Business as the default. The Environment setter does
        /// not check values against this list.
        /// </summary>
        public static class EnvironmentValue
        {
            public const string Web = "Web";
            public const string Business = "Business";
        }
        private bool m_IsEnvironmentDefault;

        /// <summary>
        /// The parent is the audit settings element, not the top settings object. Settings is
        /// reached through it.
        /// </summary>
        private SettingsAuditElement m_Parent;
        private string m_InternalPath;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public SettingsAuditAttributeElement()
        {
            Initialize();
        }

        /// <summary>
        /// Initializes the internal properties of the element to their default values.
        /// </summary>
        public void Initialize()
        {
            m_ElementName = "<Unknown>";
			
			m_AttributeSuffix = "";
            m_IsAttributeSuffixDefault = true;
            m_Title = "";
            m_IsTitleDefault = true;
            // Clears the cached object and name as well as the reference, so a reload cannot keep
            // values resolved from an earlier reference.
            m_Domain = null;
            m_DomainReference = null;
            m_DomainName = null;
            m_IsDomainDefault = true;
            m_RuleValue = "";
            m_IsRuleValueDefault = true;
            m_RuleCondition = "";
            m_IsRuleConditionDefault = true;
            m_RuleEvent = RuleEventValue.None;
            m_IsRuleEventDefault = true;
            m_Environment = EnvironmentValue.Business;
            m_IsEnvironmentDefault = true;
        }

        #endregion

		#region Common properties

        /// <summary>
        /// Parent settings object containing this element.
        /// </summary>
        public PXWorkWithSettings Settings
        {
            get { return ((IPXWorkWithSettingsElement)Parent).Settings; }
        }

        /// <summary>
        /// Settings element where the current settings object is 
        /// stored. 
        /// </summary>
        public SettingsAuditElement Parent
        {
            get { return m_Parent; }
            internal set 
			{ 
				m_Parent = value;
			}
        }
        IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Parent
        {
            get
            {
                return Parent;
            }
        }

        /// <summary>
        /// Element name. This is the name of the element in the settings object.
        /// </summary>
        internal string ElementName
        {
            get { return m_ElementName; }
        }
        #endregion

        #region Settings

        /// <summary>
        /// PXSetting AttributeSuffix
        /// </summary>
        public string AttributeSuffix
        {
            get { return m_AttributeSuffix; }
            set 
			{ 
				m_AttributeSuffix = value;
				m_IsAttributeSuffixDefault = false;
			}
        }

        /// <summary>
        /// PXSetting Title
        /// </summary>
        public string Title
        {
            get { return m_Title; }
            set 
			{ 
				m_Title = value;
				m_IsTitleDefault = false;
			}
        }

        /// <summary>
        /// PXSetting Domain
        /// </summary>
        public Domain Domain
        {
            get
            {
                if (m_Domain == null && m_DomainReference != null)
                {
                    // Resolved lazily from the reference through Settings.Model and then cached.
                    // When only a reference is held, this needs Parent to be set. Once cached, the
                    // object is returned without consulting the reference again.
                    m_Domain = (Domain)m_DomainReference.GetKBObject(Settings.Model);
                }
                return m_Domain;
            }
            set 
			{ 
				m_Domain = value;
				// Keeps object, reference and name in step. Assigning null clears all three.
				m_DomainReference = ((value != null) ? new KBObjectReference(value) : null);
				m_DomainName = ((value != null) ? value.Name : null);
				m_IsDomainDefault = false;
			}
        }

        /// <summary>
        /// PXSetting Domain Name
        /// </summary>
        public string DomainName
        {
			get
			{
                if (m_DomainName == null && m_DomainReference != null)
                {
                    // The name is taken from the reference without resolving the Domain object,
                    // and is cached in the same way.
                    m_DomainName = m_DomainReference.GetName(Settings.Model);
                }
				return m_DomainName;
			}
        }

        /// <summary>
        /// PXSetting RuleValue
        /// </summary>
        public string RuleValue
        {
            get { return m_RuleValue; }
            set 
			{ 
				m_RuleValue = value;
				m_IsRuleValueDefault = false;
			}
        }

        /// <summary>
        /// PXSetting RuleCondition
        /// </summary>
        public string RuleCondition
        {
            get { return m_RuleCondition; }
            set 
			{ 
				m_RuleCondition = value;
				m_IsRuleConditionDefault = false;
			}
        }

        /// <summary>
        /// PXSetting RuleEvent
        /// </summary>
        public string RuleEvent
        {
            get { return m_RuleEvent; }
            set 
			{ 
				m_RuleEvent = value;
				m_IsRuleEventDefault = false;
			}
        }

        /// <summary>
        /// PXSetting Environment
        /// </summary>
        public string Environment
        {
            get { return m_Environment; }
            set 
			{ 
				m_Environment = value;
				m_IsEnvironmentDefault = false;
			}
        }

        /// <summary>
        /// Internal path of the element in the XML file
        /// </summary>
        public string InternalPath
        {
            get { return m_InternalPath; }
            internal set { m_InternalPath = value; }
        }
        #endregion

        #region Methods for loading/saving

        /// <summary>
        /// Loads the component information from the specified element
        /// </summary>
        /// <param name="element">Element to load from</param>
        internal void LoadFrom(PatternInstanceElement element)
        {
            // Check params
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            // Recorded before the type check, as in the other settings elements.
            InternalPath = element.InternalPath;
            if (element.Type != "AuditAttribute")
            {
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "AuditAttribute"));
            }

            // Initialize
            this.Initialize();

            // Load values from element into object
            m_ElementName = element.Name;
            m_AttributeSuffix = element.Attributes.GetPropertyValue<string>("AttributeSuffix");
            m_IsAttributeSuffixDefault = element.Attributes.IsPropertyDefault("AttributeSuffix");
            m_Title = element.Attributes.GetPropertyValue<string>("Title");
            m_IsTitleDefault = element.Attributes.IsPropertyDefault("Title");
            // Only the reference is read. Domain and DomainName resolve from it on demand.
            m_DomainReference = element.Attributes.GetPropertyValue<KBObjectReference>("DomainReference");
            m_IsDomainDefault = element.Attributes.IsPropertyDefault("DomainReference");
            m_RuleValue = element.Attributes.GetPropertyValue<string>("RuleValue");
            m_IsRuleValueDefault = element.Attributes.IsPropertyDefault("RuleValue");
            m_RuleCondition = element.Attributes.GetPropertyValue<string>("RuleCondition");
            m_IsRuleConditionDefault = element.Attributes.IsPropertyDefault("RuleCondition");
            m_RuleEvent = element.Attributes.GetPropertyValue<string>("RuleEvent");
            m_IsRuleEventDefault = element.Attributes.IsPropertyDefault("RuleEvent");
            m_Environment = element.Attributes.GetPropertyValue<string>("Environment");
            m_IsEnvironmentDefault = element.Attributes.IsPropertyDefault("Environment");
		}

        /// <summary>
        /// Saves the component info to the specified element
        /// </summary>
        /// <param name="element">Element to save to</param>
        internal void SaveTo(PatternInstanceElement element)
        {
            // Check params
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            if (element.Type != "AuditAttribute")
            {
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "AuditAttribute"));
            }

            // Initialize element tag
            element.Initialize();

            // Set flag before adding tags
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

            // Save values from objects into element
            SaveAttribute(element, "AttributeSuffix", m_AttributeSuffix, m_IsAttributeSuffixDefault);
            SaveAttribute(element, "Title", m_Title, m_IsTitleDefault);
            // The domain is persisted as its reference only, never as the object or the name.
            SaveAttribute(element, "DomainReference", m_DomainReference, m_IsDomainDefault);
            SaveAttribute(element, "RuleValue", m_RuleValue, m_IsRuleValueDefault);
            SaveAttribute(element, "RuleCondition", m_RuleCondition, m_IsRuleConditionDefault);
            SaveAttribute(element, "RuleEvent", m_RuleEvent, m_IsRuleEventDefault);
            SaveAttribute(element, "Environment", m_Environment, m_IsEnvironmentDefault);

            InternalPath = element.InternalPath;
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        /// <summary>
        /// Saves a single individual attribute
        /// </summary>
        /// <param name="element">Element contained in the element to save to</param>
        /// <param name="attName">Attribute to save</param>
        /// <param name="attValue">Attribute value to save</param>
        /// <param name="isAttDefault">true - Attribute is default; false - Attribute is not default</param>
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if (!isAttDefault && attValue != null)
            {
                element.Attributes[attName] = attValue;
            }
        }

        #endregion

        #region Clone

        /// <summary>
        /// Clones the current object
        /// </summary>
        /// <returns>New object which is a copy of the current one.</returns>
        public SettingsAuditAttributeElement Clone()
        {
			SettingsAuditAttributeElement clone = new SettingsAuditAttributeElement();
            clone.AttributeSuffix = this.AttributeSuffix;
            clone.Title = this.Title;
            // Reads through the Domain getter, so the source resolves its domain first (and needs
            // its Parent) if it holds only a reference. The clone then gets object, reference and
            // name together. As with the other copies, every copied setting is flagged
            // non-default. ElementName, Parent and InternalPath are not copied.
            clone.Domain = this.Domain;
            clone.RuleValue = this.RuleValue;
            clone.RuleCondition = this.RuleCondition;
            clone.RuleEvent = this.RuleEvent;
            clone.Environment = this.Environment;

            return clone;
        }

        IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Clone()
        {
            return this.Clone();
        }

        #endregion

        #region Get Element

        /// <summary>
        /// Returns the settings element stored under the specified path element
        /// </summary>
        /// <param name="path">Pending path to the settings element to retrieve.</param>
        /// <returns>The required element object</returns>
        internal object GetElement(List<string> path)
        {
            // Leaf element: an empty path returns this element, and any remaining segment throws.
            if (path.Count == 0)
            {
                return this;
            }
            string path0 = path[0];
            throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", path0, this.GetType()));
        }

        #endregion

        #region Common overrides

        /// <summary>
        /// Returns a string reperesentation of the settings element.
        /// </summary>
        /// <returns>String representation</returns>
        public override string ToString()
        {
            // Fixed label, independent of ElementName.
            return "AuditAttribute";
        }

        #endregion
    }


}
