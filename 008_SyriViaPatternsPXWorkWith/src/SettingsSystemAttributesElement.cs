/*
 * Holds seventeen naming settings that a PXWorkWith pattern instance stores under an element of
 * type "SystemAttributes", most of them prefixes or column names. Each setting is a value field
 * paired with a default flag. Initialize puts built-in names in the values and sets every flag to
 * true, and each public setter clears its flag. LoadFrom reads values and flags from a
 * PatternInstanceElement, while SaveTo writes back only settings whose flag is false and whose
 * value is not null. Clone copies values through the setters, and GetElement ends a path lookup at
 * this element.
 */
using System;
using System.Collections.Generic;
using Artech.Common.Properties;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXWorkWith
{
    /// <summary>
    /// Class to store Attribute settings
    /// </summary>
    public class SettingsSystemAttributesElement : IPXWorkWithSettingsElement
    {
        #region Member Variables
        /// <summary>
        /// The name of the settings element
        /// </summary>
        protected string m_ElementName;

        // Setting OAVAttributePrefix
        private string m_OAVAttributePrefix;
        /// <summary>
        /// Each m_Is...Default flag is true while its value is the built-in one from Initialize or
        /// the loaded element reported the property as default. It becomes false as soon as the
        /// public setter runs. SaveAttribute reads the flag to decide whether the value is written
        /// at all.
        /// </summary>
        private bool m_IsOAVAttributePrefixDefault;
        // Setting OAVAttributeSubtypePrefix
        private string m_OAVAttributeSubtypePrefix;
        private bool m_IsOAVAttributeSubtypePrefixDefault;
        // Setting OAVAttributeId
        private string m_OAVAttributeId;
        private bool m_IsOAVAttributeIdDefault;
        // Setting OAVAttributeCode
        private string m_OAVAttributeCode;
        private bool m_IsOAVAttributeCodeDefault;
        // Setting OAVAttributeDescription
        private string m_OAVAttributeDescription;
        private bool m_IsOAVAttributeDescriptionDefault;
        // Setting OAVAttributeDataType
        private string m_OAVAttributeDataType;
        private bool m_IsOAVAttributeDataTypeDefault;
        // Setting OAVAttributeValuePrefix
        private string m_OAVAttributeValuePrefix;
        private bool m_IsOAVAttributeValuePrefixDefault;
        // Setting OAVAttributeValueCode
        private string m_OAVAttributeValueCode;
        private bool m_IsOAVAttributeValueCodeDefault;
        // Setting OAVAttributeValueDescription
        private string m_OAVAttributeValueDescription;
        private bool m_IsOAVAttributeValueDescriptionDefault;
        // Setting SystemObjectPrefix
        private string m_SystemObjectPrefix;
        private bool m_IsSystemObjectPrefixDefault;
        // Setting SystemObjectName
        private string m_SystemObjectName;
        private bool m_IsSystemObjectNameDefault;
        // Setting SystemObjectOAVClassPrefix
        private string m_SystemObjectOAVClassPrefix;
        private bool m_IsSystemObjectOAVClassPrefixDefault;
        // Setting SystemObjectOAVClassCode
        private string m_SystemObjectOAVClassCode;
        private bool m_IsSystemObjectOAVClassCodeDefault;
        // Setting SystemObjectOAVClassDescription
        private string m_SystemObjectOAVClassDescription;
        private bool m_IsSystemObjectOAVClassDescriptionDefault;
        // Setting DynamicCallReferencePrefix
        private string m_DynamicCallReferencePrefix;
        private bool m_IsDynamicCallReferencePrefixDefault;
        // Setting DynamicCallReferenceId
        private string m_DynamicCallReferenceId;
        private bool m_IsDynamicCallReferenceIdDefault;
        // Setting DynamicCallReferenceDescription
        private string m_DynamicCallReferenceDescription;
        private bool m_IsDynamicCallReferenceDescriptionDefault;

        /// <summary>
        /// Owning settings object, assigned only through the internal Parent setter; Clone does not
        /// copy it.
        /// </summary>
        private PXWorkWithSettings m_Parent;
        /// <summary>
        /// Refreshed from the element's InternalPath by both LoadFrom and SaveTo, so it reflects
        /// the last element this object was read from or written to.
        /// </summary>
        private string m_InternalPath;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public SettingsSystemAttributesElement()
        {
            // Calling Initialize here gives a new instance all built-in names with every flag
            // true, so SaveTo on an untouched instance writes no setting attributes.
            Initialize();
        }

        /// <summary>
        /// Initializes the internal properties of the element to their default values.
        /// </summary>
        public void Initialize()
        {
            // Placeholder that LoadFrom replaces with element.Name; no other member of this class
            // changes it.
            m_ElementName = "<Unknown>";
			
            // Built-in names. "Code", "Description" and "Id" recur across groups, but each group
            // keeps its own field and flag, so changing OAVAttributeCode leaves
            // SystemObjectOAVClassCode at "Code".
            m_OAVAttributePrefix = "OAVAttribute";
            m_IsOAVAttributePrefixDefault = true;
            m_OAVAttributeSubtypePrefix = "OAVA";
            m_IsOAVAttributeSubtypePrefixDefault = true;
            m_OAVAttributeId = "Id";
            m_IsOAVAttributeIdDefault = true;
            m_OAVAttributeCode = "Code";
            m_IsOAVAttributeCodeDefault = true;
            m_OAVAttributeDescription = "Description";
            m_IsOAVAttributeDescriptionDefault = true;
            m_OAVAttributeDataType = "DataType";
            m_IsOAVAttributeDataTypeDefault = true;
            m_OAVAttributeValuePrefix = "OAVAttributeValue";
            m_IsOAVAttributeValuePrefixDefault = true;
            m_OAVAttributeValueCode = "Code";
            m_IsOAVAttributeValueCodeDefault = true;
            m_OAVAttributeValueDescription = "Description";
            m_IsOAVAttributeValueDescriptionDefault = true;
            m_SystemObjectPrefix = "SystemObject";
            m_IsSystemObjectPrefixDefault = true;
            m_SystemObjectName = "Name";
            m_IsSystemObjectNameDefault = true;
            m_SystemObjectOAVClassPrefix = "SystemObjectOAVClass";
            m_IsSystemObjectOAVClassPrefixDefault = true;
            m_SystemObjectOAVClassCode = "Code";
            m_IsSystemObjectOAVClassCodeDefault = true;
            m_SystemObjectOAVClassDescription = "Description";
            m_IsSystemObjectOAVClassDescriptionDefault = true;
            m_DynamicCallReferencePrefix = "DynamicCallReference";
            m_IsDynamicCallReferencePrefixDefault = true;
            m_DynamicCallReferenceId = "Id";
            m_IsDynamicCallReferenceIdDefault = true;
            m_DynamicCallReferenceDescription = "Description";
            m_IsDynamicCallReferenceDescriptionDefault = true;
		}

        #endregion

        #region Common properties

        /// <summary>
        /// Parent settings object containing this element.
        /// </summary>
        public PXWorkWithSettings Settings
        {
            // Reaches the settings root by asking Parent, through the interface, for its Settings.
            // When Parent is still null, as on a fresh or cloned instance, this throws
            // NullReferenceException.
            get { return ((IPXWorkWithSettingsElement)Parent).Settings; }
        }

        /// <summary>
        /// Settings element where the current settings object is 
        /// stored. 
        /// </summary>
        public PXWorkWithSettings Parent
        {
            get { return m_Parent; }
            // Internal so only code in this assembly attaches the element to its owner; the setter
            // does no validation and accepts null.
            internal set { m_Parent = value; }
        }
        /// <summary>
        /// Explicit interface implementation that returns the same Parent object, typed as the
        /// interface, so code that walks parents can treat every settings element alike.
        /// </summary>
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
            // Read-only here; its value comes only from Initialize or LoadFrom.
            get { return m_ElementName; }
        }
        #endregion

        #region Settings

        /// <summary>
        /// PXSetting OAVAttributePrefix
        /// </summary>
        public string OAVAttributePrefix
        {
            get { return m_OAVAttributePrefix; }
            // Like every setter in this region, clears the default flag even when the new value
            // equals the built-in one. For example, assigning "OAVAttribute" here makes SaveTo
            // write OAVAttributePrefix explicitly. Null also clears the flag, but SaveAttribute
            // then skips the value.
            set 
			{ 
				m_OAVAttributePrefix = value;
				m_IsOAVAttributePrefixDefault = false;
			}
        }

        /// <summary>
        /// PXSetting OAVAttributeSubtypePrefix
        /// </summary>
        public string OAVAttributeSubtypePrefix
        {
            get { return m_OAVAttributeSubtypePrefix; }
            set 
			{ 
				m_OAVAttributeSubtypePrefix = value;
				m_IsOAVAttributeSubtypePrefixDefault = false;
			}
        }

        /// <summary>
        /// PXSetting OAVAttributeId
        /// </summary>
        public string OAVAttributeId
        {
            get { return m_OAVAttributeId; }
            set 
			{ 
				m_OAVAttributeId = value;
				m_IsOAVAttributeIdDefault = false;
			}
        }

        /// <summary>
        /// PXSetting OAVAttributeCode
        /// </summary>
        public string OAVAttributeCode
        {
            get { return m_OAVAttributeCode; }
            set 
			{ 
				m_OAVAttributeCode = value;
				// A value set here persists only for the OAV attribute group;
				// OAVAttributeValueCode and SystemObjectOAVClassCode keep their own values.
				m_IsOAVAttributeCodeDefault = false;
			}
        }

        /// <summary>
        /// PXSetting OAVAttributeDescription
        /// </summary>
        public string OAVAttributeDescription
        {
            get { return m_OAVAttributeDescription; }
            set 
			{ 
				m_OAVAttributeDescription = value;
				m_IsOAVAttributeDescriptionDefault = false;
			}
        }

        /// <summary>
        /// PXSetting OAVAttributeDataType
        /// </summary>
        public string OAVAttributeDataType
        {
            get { return m_OAVAttributeDataType; }
            set 
			{ 
				m_OAVAttributeDataType = value;
				m_IsOAVAttributeDataTypeDefault = false;
			}
        }

        /// <summary>
        /// PXSetting OAVAttributeValuePrefix
        /// </summary>
        public string OAVAttributeValuePrefix
        {
            get { return m_OAVAttributeValuePrefix; }
            set 
			{ 
				m_OAVAttributeValuePrefix = value;
				m_IsOAVAttributeValuePrefixDefault = false;
			}
        }

        /// <summary>
        /// PXSetting OAVAttributeValueCode
        /// </summary>
        public string OAVAttributeValueCode
        {
            get { return m_OAVAttributeValueCode; }
            set 
			{ 
				m_OAVAttributeValueCode = value;
				m_IsOAVAttributeValueCodeDefault = false;
			}
        }

        /// <summary>
        /// PXSetting OAVAttributeValueDescription
        /// </summary>
        public string OAVAttributeValueDescription
        {
            get { return m_OAVAttributeValueDescription; }
            set 
			{ 
				m_OAVAttributeValueDescription = value;
				m_IsOAVAttributeValueDescriptionDefault = false;
			}
        }

        /// <summary>
        /// PXSetting SystemObjectPrefix
        /// </summary>
        public string SystemObjectPrefix
        {
            get { return m_SystemObjectPrefix; }
            set 
			{ 
				m_SystemObjectPrefix = value;
				m_IsSystemObjectPrefixDefault = false;
			}
        }

        /// <summary>
        /// PXSetting SystemObjectName
        /// </summary>
        public string SystemObjectName
        {
            get { return m_SystemObjectName; }
            set 
			{ 
				// Setting this to its built-in "Name" still marks it as explicit, so it is saved.
				m_SystemObjectName = value;
				m_IsSystemObjectNameDefault = false;
			}
        }

        /// <summary>
        /// PXSetting SystemObjectOAVClassPrefix
        /// </summary>
        public string SystemObjectOAVClassPrefix
        {
            get { return m_SystemObjectOAVClassPrefix; }
            set 
			{ 
				m_SystemObjectOAVClassPrefix = value;
				m_IsSystemObjectOAVClassPrefixDefault = false;
			}
        }

        /// <summary>
        /// PXSetting SystemObjectOAVClassCode
        /// </summary>
        public string SystemObjectOAVClassCode
        {
            get { return m_SystemObjectOAVClassCode; }
            set 
			{ 
				m_SystemObjectOAVClassCode = value;
				m_IsSystemObjectOAVClassCodeDefault = false;
			}
        }

        /// <summary>
        /// PXSetting SystemObjectOAVClassDescription
        /// </summary>
        public string SystemObjectOAVClassDescription
        {
            get { return m_SystemObjectOAVClassDescription; }
            set 
			{ 
				m_SystemObjectOAVClassDescription = value;
				m_IsSystemObjectOAVClassDescriptionDefault = false;
			}
        }

        /// <summary>
        /// PXSetting DynamicCallReferencePrefix
        /// </summary>
        public string DynamicCallReferencePrefix
        {
            get { return m_DynamicCallReferencePrefix; }
            set 
			{ 
				m_DynamicCallReferencePrefix = value;
				// Same pattern as the other setters: value stored, flag cleared, nothing else
				// updated.
				m_IsDynamicCallReferencePrefixDefault = false;
			}
        }

        /// <summary>
        /// PXSetting DynamicCallReferenceId
        /// </summary>
        public string DynamicCallReferenceId
        {
            get { return m_DynamicCallReferenceId; }
            set 
			{ 
				m_DynamicCallReferenceId = value;
				m_IsDynamicCallReferenceIdDefault = false;
			}
        }

        /// <summary>
        /// PXSetting DynamicCallReferenceDescription
        /// </summary>
        public string DynamicCallReferenceDescription
        {
            get { return m_DynamicCallReferenceDescription; }
            set 
			{ 
				m_DynamicCallReferenceDescription = value;
				m_IsDynamicCallReferenceDescriptionDefault = false;
			}
        }

        /// <summary>
        /// Internal path of the element in the XML file
        /// </summary>
        public string InternalPath
        {
            get { return m_InternalPath; }
            // Set by LoadFrom and SaveTo; callers outside the assembly can only read it.
            internal set { m_InternalPath = value; }
        }
        #endregion

        #region Methods for loading/saving

        /// <summary>
        /// Loads the attribute settings from the specified element
        /// </summary>
        /// <param name="element">Element to load from</param>
        internal void LoadFrom(PatternInstanceElement element)
        {
            // Check params
            if (element == null)
            {
                // A null element is rejected before any state changes.
                throw new ArgumentNullException("element");
            }
            // InternalPath is taken before the type check, so it is updated even when the check
            // below then throws.
            InternalPath = element.InternalPath;
            // The element must be of type "SystemAttributes"; any other type stops the load with a
            // PatternInstanceException, leaving the settings values untouched.
            if (element.Type != "SystemAttributes")
            {
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "SystemAttributes"));
            }

            // Initialize
            this.Initialize();

            // Load values from element into object
            m_ElementName = element.Name;
            // Every value is read from the element's property set, and its default flag from
            // IsPropertyDefault on the same name. The property names match the ones SaveTo writes,
            // so a save followed by a load yields the same explicit values.
            m_OAVAttributePrefix = element.Attributes.GetPropertyValue<string>("OAVAttributePrefix");
            // Taking the flag from the element keeps default tracking consistent across a load. A
            // property the element reports as default stays unsaved on the next SaveTo.
            m_IsOAVAttributePrefixDefault = element.Attributes.IsPropertyDefault("OAVAttributePrefix");
            m_OAVAttributeSubtypePrefix = element.Attributes.GetPropertyValue<string>("OAVAttributeSubtypePrefix");
            m_IsOAVAttributeSubtypePrefixDefault = element.Attributes.IsPropertyDefault("OAVAttributeSubtypePrefix");
            m_OAVAttributeId = element.Attributes.GetPropertyValue<string>("OAVAttributeId");
            m_IsOAVAttributeIdDefault = element.Attributes.IsPropertyDefault("OAVAttributeId");
            m_OAVAttributeCode = element.Attributes.GetPropertyValue<string>("OAVAttributeCode");
            m_IsOAVAttributeCodeDefault = element.Attributes.IsPropertyDefault("OAVAttributeCode");
            m_OAVAttributeDescription = element.Attributes.GetPropertyValue<string>("OAVAttributeDescription");
            m_IsOAVAttributeDescriptionDefault = element.Attributes.IsPropertyDefault("OAVAttributeDescription");
            m_OAVAttributeDataType = element.Attributes.GetPropertyValue<string>("OAVAttributeDataType");
            m_IsOAVAttributeDataTypeDefault = element.Attributes.IsPropertyDefault("OAVAttributeDataType");
            m_OAVAttributeValuePrefix = element.Attributes.GetPropertyValue<string>("OAVAttributeValuePrefix");
            m_IsOAVAttributeValuePrefixDefault = element.Attributes.IsPropertyDefault("OAVAttributeValuePrefix");
            m_OAVAttributeValueCode = element.Attributes.GetPropertyValue<string>("OAVAttributeValueCode");
            m_IsOAVAttributeValueCodeDefault = element.Attributes.IsPropertyDefault("OAVAttributeValueCode");
            m_OAVAttributeValueDescription = element.Attributes.GetPropertyValue<string>("OAVAttributeValueDescription");
            m_IsOAVAttributeValueDescriptionDefault = element.Attributes.IsPropertyDefault("OAVAttributeValueDescription");
            m_SystemObjectPrefix = element.Attributes.GetPropertyValue<string>("SystemObjectPrefix");
            m_IsSystemObjectPrefixDefault = element.Attributes.IsPropertyDefault("SystemObjectPrefix");
            m_SystemObjectName = element.Attributes.GetPropertyValue<string>("SystemObjectName");
            m_IsSystemObjectNameDefault = element.Attributes.IsPropertyDefault("SystemObjectName");
            m_SystemObjectOAVClassPrefix = element.Attributes.GetPropertyValue<string>("SystemObjectOAVClassPrefix");
            m_IsSystemObjectOAVClassPrefixDefault = element.Attributes.IsPropertyDefault("SystemObjectOAVClassPrefix");
            m_SystemObjectOAVClassCode = element.Attributes.GetPropertyValue<string>("SystemObjectOAVClassCode");
            m_IsSystemObjectOAVClassCodeDefault = element.Attributes.IsPropertyDefault("SystemObjectOAVClassCode");
            m_SystemObjectOAVClassDescription = element.Attributes.GetPropertyValue<string>("SystemObjectOAVClassDescription");
            m_IsSystemObjectOAVClassDescriptionDefault = element.Attributes.IsPropertyDefault("SystemObjectOAVClassDescription");
            m_DynamicCallReferencePrefix = element.Attributes.GetPropertyValue<string>("DynamicCallReferencePrefix");
            m_IsDynamicCallReferencePrefixDefault = element.Attributes.IsPropertyDefault("DynamicCallReferencePrefix");
            m_DynamicCallReferenceId = element.Attributes.GetPropertyValue<string>("DynamicCallReferenceId");
            m_IsDynamicCallReferenceIdDefault = element.Attributes.IsPropertyDefault("DynamicCallReferenceId");
            m_DynamicCallReferenceDescription = element.Attributes.GetPropertyValue<string>("DynamicCallReferenceDescription");
            // Last of the seventeen pairs; a setting added to the class needs a matching pair
            // here, in Initialize, in SaveTo and in Clone.
            m_IsDynamicCallReferenceDescriptionDefault = element.Attributes.IsPropertyDefault("DynamicCallReferenceDescription");

		}

        /// <summary>
        /// Saves the settings to the specified element
        /// </summary>
        /// <param name="element">Element to save to</param>
        internal void SaveTo(PatternInstanceElement element)
        {
            // Check params
            if (element == null)
            {
                // Null element is rejected before the element is reset or the serializing flag is
                // set.
                throw new ArgumentNullException("element");
            }
            // Saving into an element of any type other than "SystemAttributes" throws before the
            // element is modified.
            if (element.Type != "SystemAttributes")
            {
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "SystemAttributes"));
            }

            // Initialize element tag
            element.Initialize();

            // Set flag before adding tags
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

            // Save values from objects into element
            SaveAttribute(element, "OAVAttributePrefix", m_OAVAttributePrefix, m_IsOAVAttributePrefixDefault);
            // Each call writes the attribute only when its flag is false and its value non-null.
            // Any setting left at default stays absent from the freshly initialized element.
            SaveAttribute(element, "OAVAttributeSubtypePrefix", m_OAVAttributeSubtypePrefix, m_IsOAVAttributeSubtypePrefixDefault);
            SaveAttribute(element, "OAVAttributeId", m_OAVAttributeId, m_IsOAVAttributeIdDefault);
            SaveAttribute(element, "OAVAttributeCode", m_OAVAttributeCode, m_IsOAVAttributeCodeDefault);
            SaveAttribute(element, "OAVAttributeDescription", m_OAVAttributeDescription, m_IsOAVAttributeDescriptionDefault);
            SaveAttribute(element, "OAVAttributeDataType", m_OAVAttributeDataType, m_IsOAVAttributeDataTypeDefault);
            SaveAttribute(element, "OAVAttributeValuePrefix", m_OAVAttributeValuePrefix, m_IsOAVAttributeValuePrefixDefault);
            SaveAttribute(element, "OAVAttributeValueCode", m_OAVAttributeValueCode, m_IsOAVAttributeValueCodeDefault);
            SaveAttribute(element, "OAVAttributeValueDescription", m_OAVAttributeValueDescription, m_IsOAVAttributeValueDescriptionDefault);
            SaveAttribute(element, "SystemObjectPrefix", m_SystemObjectPrefix, m_IsSystemObjectPrefixDefault);
            SaveAttribute(element, "SystemObjectName", m_SystemObjectName, m_IsSystemObjectNameDefault);
            SaveAttribute(element, "SystemObjectOAVClassPrefix", m_SystemObjectOAVClassPrefix, m_IsSystemObjectOAVClassPrefixDefault);
            SaveAttribute(element, "SystemObjectOAVClassCode", m_SystemObjectOAVClassCode, m_IsSystemObjectOAVClassCodeDefault);
            SaveAttribute(element, "SystemObjectOAVClassDescription", m_SystemObjectOAVClassDescription, m_IsSystemObjectOAVClassDescriptionDefault);
            SaveAttribute(element, "DynamicCallReferencePrefix", m_DynamicCallReferencePrefix, m_IsDynamicCallReferencePrefixDefault);
            SaveAttribute(element, "DynamicCallReferenceId", m_DynamicCallReferenceId, m_IsDynamicCallReferenceIdDefault);
            // Order of these calls does not matter for the result, since each writes a distinct
            // attribute name.
            SaveAttribute(element, "DynamicCallReferenceDescription", m_DynamicCallReferenceDescription, m_IsDynamicCallReferenceDescriptionDefault);

            // Captured after writing, so the object's path matches the element it was just saved
            // to.
            InternalPath = element.InternalPath;
            // Clears the serializing flag set before the writes; if any SaveAttribute call throws,
            // this line is not reached and the flag stays set.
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
            // Both conditions must hold. For a value of "OAVA" with its flag true nothing is
            // written, and for a null value with its flag false nothing is written either.
            if (!isAttDefault && attValue != null)
            {
                // Indexer assignment on the element's attribute collection, keyed by the same name
                // LoadFrom reads.
                element.Attributes[attName] = attValue;
            }
        }

        #endregion

        #region Clone

        /// <summary>
        /// Clones the current object
        /// </summary>
        /// <returns>New object which is a copy of the current one.</returns>
        public SettingsSystemAttributesElement Clone()
        {
            // The new instance starts from Initialize defaults; its ElementName stays "<Unknown>",
            // and its Parent and InternalPath stay null.
            SettingsSystemAttributesElement clone = new SettingsSystemAttributesElement();
            // Copying through public setters clears every default flag on the clone, even for
            // values the source still had at default. A clone of an untouched instance therefore
            // writes all seventeen names when saved.
            clone.OAVAttributePrefix = this.OAVAttributePrefix;
            clone.OAVAttributeSubtypePrefix = this.OAVAttributeSubtypePrefix;
            clone.OAVAttributeId = this.OAVAttributeId;
            clone.OAVAttributeCode = this.OAVAttributeCode;
            clone.OAVAttributeDescription = this.OAVAttributeDescription;
            clone.OAVAttributeDataType = this.OAVAttributeDataType;
            clone.OAVAttributeValuePrefix = this.OAVAttributeValuePrefix;
            clone.OAVAttributeValueCode = this.OAVAttributeValueCode;
            clone.OAVAttributeValueDescription = this.OAVAttributeValueDescription;
            clone.SystemObjectPrefix = this.SystemObjectPrefix;
            clone.SystemObjectName = this.SystemObjectName;
            clone.SystemObjectOAVClassPrefix = this.SystemObjectOAVClassPrefix;
            clone.SystemObjectOAVClassCode = this.SystemObjectOAVClassCode;
            clone.SystemObjectOAVClassDescription = this.SystemObjectOAVClassDescription;
            clone.DynamicCallReferencePrefix = this.DynamicCallReferencePrefix;
            clone.DynamicCallReferenceId = this.DynamicCallReferenceId;
            // Clone copies the seventeen values only; state outside them is not carried over.
            clone.DynamicCallReferenceDescription = this.DynamicCallReferenceDescription;

            // Returned detached from any parent; Settings throws on it until the internal Parent
            // setter attaches it.
            return clone;
        }

        /// <summary>
        /// Explicit interface version delegating to the typed Clone, so both entry points give the
        /// same copy.
        /// </summary>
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
            // An empty remaining path means the lookup has reached this element. A null path
            // throws NullReferenceException on Count.
            if (path.Count == 0)
            {
                return this;
            }
            // The element has no children, so any remaining segment is an error, reported with the
            // first segment and this type's name.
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
            // Display label for the element; it differs from the "SystemAttributes" element type
            // checked in LoadFrom and SaveTo.
            return "System Attribute Names";
        }

        #endregion
    }


}
