using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using Artech.Common.Properties;
using Artech.Patterns.WorkWithDevices;
using Artech.Common.Collections;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Architecture.Common.Objects;
using SyriVia.Patterns.PXTools;

namespace SyriVia.Patterns.PXWorkWith
{
	/// <summary>
    /// Defines the Ob-Att-Val (OAV) functionality.
    /// </summary>
    public class SettingsOAVElement : IPXWorkWithSettingsElement
    {
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="SettingsOAVElement"/> class.
        /// </summary>
		public SettingsOAVElement()
		{
            // All fifteen names get their defaults here. The same defaults are reapplied at the
            // start of every LoadFrom.
            Initialize();
		}

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public void Initialize()
        {
            // Placeholder until LoadFrom copies the stored name. ToString ignores it and always
            // returns "OAV".
            m_ElementName = "<Unknown>";

            // Each name starts with a literal value and a true default flag. While the flag stays
            // true, SaveTo writes nothing for that property, so these literals are what a new,
            // never-loaded instance reports. After LoadFrom the values come from the stored
            // element instead, whether default there or not.
            m_DefinitionTransaction = "OAVAttributes";
            m_IsDefinitionTransactionDefault = true;

            // Per the property's own note, changing this prefix needs a matching manual change
            // elsewhere. Nothing in this class checks that the two agree.
            m_DefinitionAttributes = "OAVA";
            m_IsDefinitionAttributesDefault = true;

            m_DefinitionId = "Id";
            m_IsDefinitionIdDefault = true;

            m_DefinitionParentId = "ParentId";
            m_IsDefinitionParentIdDefault = true;

            m_DefinitionParentValue = "ParentValue";
            m_IsDefinitionParentValueDefault = true;

            m_DefinitionCategory = "Category";
            m_IsDefinitionCategoryDefault = true;

            m_DefinitionRequired = "Required";
            m_IsDefinitionRequiredDefault = true;

            m_DefinitionReadOnly = "ReadOnly";
            m_IsDefinitionReadOnlyDefault = true;

            // The default column name differs from the property name. It is the only default here
            // that does not repeat the last word of its property.
            m_DefinitionDynamicReadOnlyId = "DReadId";
            m_IsDefinitionDynamicReadOnlyIdDefault = true;

            m_DefinitionOrder = "Order";
            m_IsDefinitionOrderDefault = true;

            m_DefinitionClass = "Class";
            m_IsDefinitionClassDefault = true;

            m_DefinitionValidationId = "ValidationId";
            m_IsDefinitionValidationIdDefault = true;

            m_DefinitionFormula = "Formula";
            m_IsDefinitionFormulaDefault = true;

            m_DefinitionDefaultId = "DefaultId";
            m_IsDefinitionDefaultIdDefault = true;

            // Last of the fifteen pairs. A new name added here also needs lines in LoadFrom,
            // SaveTo and Clone, or it is silently lost on save or copy.
            m_DefinitionAttributesDescription = "AttributesDescription";
            m_IsDefinitionAttributesDescriptionDefault = true;
        }
        #endregion

        #region Parents
        /// <summary>
        /// Gets the Settings object.
        /// </summary>
        public PXWorkWithSettings Settings
        {
            // Requires Parent to be set. With a null Parent the interface cast yields null and
            // reading Settings throws NullReferenceException.
            [DebuggerStepThrough]
            get { return ((IPXWorkWithSettingsElement)this.Parent).Settings; }
        }

        private PXWorkWithSettings m_Parent;

        /// <summary>
        /// Gets or sets the Parent element.
        /// </summary>
        public PXWorkWithSettings Parent
        {
            [DebuggerStepThrough]
            get { return this.m_Parent; }

            // Only code in this assembly attaches this element to its owning settings object.
            [DebuggerStepThrough]
            internal set { this.m_Parent = value; }
        }

        /// <summary>
        /// Gets the parent in the hierarchy.
        /// </summary>
        /// <value>The parent in the hierarchy.</value>
        IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Parent
        {
            get { return this.Parent; }
        }
        #endregion

        #region Children

        protected string m_ElementName;

        /// <summary>
        /// Gets the name of the element.
        /// </summary>
        internal string ElementName
        {
            [DebuggerStepThrough]
            get { return m_ElementName; }
        }

        private string m_DefinitionTransaction;
        private bool m_IsDefinitionTransactionDefault;

        /// <summary>
        /// Gets or sets prefix that will be used in data providers when creating a dynamic version of the
        /// Ob-Att-Val transaction for BC.
        /// eg Optional Attributes is the prefix for the transaction optionalattributes and data provider OSpOptionalattributes
        /// </summary>
        public string DefinitionTransaction
        {
            [DebuggerStepThrough]
            get { return m_DefinitionTransaction; }

            [DebuggerStepThrough]
            set
            {
                m_DefinitionTransaction = value;
                // Any assignment marks the name as user-set, including the same default string. A
                // null assigned here is still not written by SaveAttribute, so it reloads as the
                // stored default.
                m_IsDefinitionTransactionDefault = false;
            }
        }

        private string m_DefinitionAttributes;
        private bool m_IsDefinitionAttributesDefault;

        /// <summary>
        /// Gets or sets Prefix of the three columns generated for each Attributes. 
        /// Attention: Changing this requires manual modification of the PX_OAV_Top_blob subform
        /// </summary>
        public string DefinitionAttributes
        {
            [DebuggerStepThrough]
            get { return m_DefinitionAttributes; }

            [DebuggerStepThrough]
            set
            {
                m_DefinitionAttributes = value;
                // Setting this prefix clears its default flag, so SaveTo writes it from then on.
                m_IsDefinitionAttributesDefault = false;
            }
        }

        private string m_DefinitionId;
        private bool m_IsDefinitionIdDefault;

        /// <summary>
        /// Gets or sets the ID attribute of the Ob-Att-Val transaction
        /// </summary>
        public string DefinitionId
        {
            [DebuggerStepThrough]
            get { return m_DefinitionId; }

            [DebuggerStepThrough]
            set
            {
                m_DefinitionId = value;
                // As with every name here, the value is not checked; an empty or mistyped
                // attribute name is stored as given.
                m_IsDefinitionIdDefault = false;
            }
        }

        private string m_DefinitionParentId;
        private bool m_IsDefinitionParentIdDefault;

        /// <summary>
        /// Gets or sets the attribute indicating the parent Id in the Ob-Att-Val transaction
        /// </summary>
        public string DefinitionParentId
        {
            [DebuggerStepThrough]
            get { return m_DefinitionParentId; }

            [DebuggerStepThrough]
            set
            {
                m_DefinitionParentId = value;
                m_IsDefinitionParentIdDefault = false;
            }
        }

        private string m_DefinitionParentValue;
        private bool m_IsDefinitionParentValueDefault;

        /// <summary>
        /// Gets or sets the attribute indicating the value corresponding to the object id in the Ob-Att-Val transaction
        /// </summary>
        public string DefinitionParentValue
        {
            [DebuggerStepThrough]
            get { return m_DefinitionParentValue; }

            [DebuggerStepThrough]
            set
            {
                m_DefinitionParentValue = value;
                m_IsDefinitionParentValueDefault = false;
            }
        }

        private string m_DefinitionCategory;
        private bool m_IsDefinitionCategoryDefault;

        /// <summary>
        /// Gets or sets the attribute indicating the category (grouping field) in the Ob-Att-Val transaction
        /// </summary>
        public string DefinitionCategory
        {
            [DebuggerStepThrough]
            get { return m_DefinitionCategory; }

            [DebuggerStepThrough]
            set
            {
                m_DefinitionCategory = value;
                m_IsDefinitionCategoryDefault = false;
            }
        }

        private string m_DefinitionRequired;
        private bool m_IsDefinitionRequiredDefault;

        /// <summary>
        /// Gets or sets the attribute indicating whether the attributes in the category is required (A or R)
        /// </summary>
        public string DefinitionRequired
        {
            [DebuggerStepThrough]
            get { return m_DefinitionRequired; }

            [DebuggerStepThrough]
            set
            {
                m_DefinitionRequired = value;
                // All setters follow the same rule: the default flag is cleared on any assignment.
                m_IsDefinitionRequiredDefault = false;
            }
        }

        private string m_DefinitionReadOnly;
        private bool m_IsDefinitionReadOnlyDefault;

        /// <summary>
        /// Gets or sets the attribute indicating whether the attributes in the category is read-only (R is read-only, other values are not)
        /// </summary>
        public string DefinitionReadOnly
        {
            [DebuggerStepThrough]
            get { return m_DefinitionReadOnly; }

            [DebuggerStepThrough]
            set
            {
                m_DefinitionReadOnly = value;
                m_IsDefinitionReadOnlyDefault = false;
            }
        }

        private string m_DefinitionDynamicReadOnlyId;
        private bool m_IsDefinitionDynamicReadOnlyIdDefault;

        /// <summary>
        /// Gets or sets the attribute indicating whether the attributes in the category is read-only, set to Y can use an attribute transaction to store the read-only as well
        /// </summary>
        public string DefinitionDynamicReadOnlyId
        {
            [DebuggerStepThrough]
            get { return m_DefinitionDynamicReadOnlyId; }

            [DebuggerStepThrough]
            set
            {
                m_DefinitionDynamicReadOnlyId = value;
                m_IsDefinitionDynamicReadOnlyIdDefault = false;
            }
        }

        private string m_DefinitionOrder;
        private bool m_IsDefinitionOrderDefault;

        /// <summary>
        /// Gets or sets the attribute indicating the display order of the attributes in the category (integer field sorted before category display)
        /// </summary>
        public string DefinitionOrder
        {
            [DebuggerStepThrough]
            get { return m_DefinitionOrder; }

            [DebuggerStepThrough]
            set
            {
                m_DefinitionOrder = value;
                m_IsDefinitionOrderDefault = false;
            }
        }

        private string m_DefinitionClass;
        private bool m_IsDefinitionClassDefault;

        /// <summary>
        /// Gets or sets the attribute indicating a free field for the category used only for better grouping (used for colapsing categries on Web GXFlow)
        /// </summary>
        public string DefinitionClass
        {
            [DebuggerStepThrough]
            get { return m_DefinitionClass; }

            [DebuggerStepThrough]
            set
            {
                m_DefinitionClass = value;
                m_IsDefinitionClassDefault = false;
            }
        }

        private string m_DefinitionValidationId;
        private bool m_IsDefinitionValidationIdDefault;

        /// <summary>
        /// Gets or sets the attribute indicating whether the attributes in the category have client side validation (Y do validation) 
        /// </summary>
        public string DefinitionValidationId
        {
            [DebuggerStepThrough]
            get { return m_DefinitionValidationId; }

            [DebuggerStepThrough]
            set
            {
                m_DefinitionValidationId = value;
                m_IsDefinitionValidationIdDefault = false;
            }
        }

        private string m_DefinitionFormula;
        private bool m_IsDefinitionFormulaDefault;

        /// <summary>
        /// Gets or sets the attribute indicating the client-side validation expression to check for the attributes in this category
        /// </summary>
        public string DefinitionFormula
        {
            [DebuggerStepThrough]
            get { return m_DefinitionFormula; }

            [DebuggerStepThrough]
            set
            {
                m_DefinitionFormula = value;
                m_IsDefinitionFormulaDefault = false;
            }
        }

        private string m_DefinitionDefaultId;
        private bool m_IsDefinitionDefaultIdDefault;

        /// <summary>
        /// Gets or sets the attribute indicating the attribute used in the OAV transaction to store the default values
        /// </summary>
        public string DefinitionDefaultId
        {
            [DebuggerStepThrough]
            get { return m_DefinitionDefaultId; }

            [DebuggerStepThrough]
            set
            {
                m_DefinitionDefaultId = value;
                m_IsDefinitionDefaultIdDefault = false;
            }
        }

        private string m_DefinitionAttributesDescription;
        private bool m_IsDefinitionAttributesDescriptionDefault;

        /// <summary>
        /// Gets or sets the attribute in the Attributes table in which the description of the attribute is stored (only single column display is supported yet)
        /// </summary>
        public string DefinitionAttributesDescription
        {
            [DebuggerStepThrough]
            get { return m_DefinitionAttributesDescription; }

            [DebuggerStepThrough]
            set
            {
                m_DefinitionAttributesDescription = value;
                m_IsDefinitionAttributesDescriptionDefault = false;
            }
        }
        #endregion

        #region InternalPath
        private string m_InternalPath;

        /// <summary>
        /// Gets the InternalPath of the element.
        /// </summary>
        public string InternalPath
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.m_InternalPath; }

            [System.Diagnostics.DebuggerStepThrough]
            internal set { this.m_InternalPath = value; }
        }
        #endregion

        #region Serialization

        /// <summary>
        /// Loads the object from a <see cref="PatternInstanceElement"/>.
        /// </summary>
        /// <param name="element">The pattern instance element.</param>
        internal void LoadFrom(PatternInstanceElement element)
        {
            InternalPath = element.InternalPath;
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            // Only the exact "OAV" type is accepted. A mismatch throws before Initialize, leaving
            // the current names in place.
            if (element.Type != "OAV")
            {
                throw new PatternInstanceException(
                    string.Format(CultureInfo.CurrentCulture,
                        "Objects of class '{0}' can only be loaded from elements of type '{1}'",
                            this.GetType().FullName,
                            "OAV"));
            }

            // Initialize all the attributes and collections
            Initialize();

            // Name
            m_ElementName = element.Name;
            
            // Attributes
            m_DefinitionTransaction = element.Attributes.GetPropertyValue<string>("DefinitionTransaction");
            // Each value is read together with its default flag. A name that was default in
            // storage is treated as untouched and is not written back on save.
            m_IsDefinitionTransactionDefault = element.Attributes.IsPropertyDefault("DefinitionTransaction");
            
            m_DefinitionAttributes = element.Attributes.GetPropertyValue<string>("DefinitionAttributes");
            m_IsDefinitionAttributesDefault = element.Attributes.IsPropertyDefault("DefinitionAttributes");
            
            m_DefinitionId = element.Attributes.GetPropertyValue<string>("DefinitionId");
            m_IsDefinitionIdDefault = element.Attributes.IsPropertyDefault("DefinitionId");
            
            m_DefinitionParentId = element.Attributes.GetPropertyValue<string>("DefinitionParentId");
            m_IsDefinitionParentIdDefault = element.Attributes.IsPropertyDefault("DefinitionParentId");
            
            m_DefinitionParentValue = element.Attributes.GetPropertyValue<string>("DefinitionParentValue");
            m_IsDefinitionParentValueDefault = element.Attributes.IsPropertyDefault("DefinitionParentValue");
            
            m_DefinitionCategory = element.Attributes.GetPropertyValue<string>("DefinitionCategory");
            m_IsDefinitionCategoryDefault = element.Attributes.IsPropertyDefault("DefinitionCategory");
            
            m_DefinitionRequired = element.Attributes.GetPropertyValue<string>("DefinitionRequired");
            m_IsDefinitionRequiredDefault = element.Attributes.IsPropertyDefault("DefinitionRequired");
            
            m_DefinitionReadOnly = element.Attributes.GetPropertyValue<string>("DefinitionReadOnly");
            m_IsDefinitionReadOnlyDefault = element.Attributes.IsPropertyDefault("DefinitionReadOnly");
            
            m_DefinitionDynamicReadOnlyId = element.Attributes.GetPropertyValue<string>("DefinitionDynamicReadOnlyId");
            m_IsDefinitionDynamicReadOnlyIdDefault = element.Attributes.IsPropertyDefault("DefinitionDynamicReadOnlyId");
            
            m_DefinitionOrder = element.Attributes.GetPropertyValue<string>("DefinitionOrder");
            m_IsDefinitionOrderDefault = element.Attributes.IsPropertyDefault("DefinitionOrder");
            
            m_DefinitionClass = element.Attributes.GetPropertyValue<string>("DefinitionClass");
            m_IsDefinitionClassDefault = element.Attributes.IsPropertyDefault("DefinitionClass");
            
            m_DefinitionValidationId = element.Attributes.GetPropertyValue<string>("DefinitionValidationId");
            m_IsDefinitionValidationIdDefault = element.Attributes.IsPropertyDefault("DefinitionValidationId");
            
            m_DefinitionFormula = element.Attributes.GetPropertyValue<string>("DefinitionFormula");
            m_IsDefinitionFormulaDefault = element.Attributes.IsPropertyDefault("DefinitionFormula");
            
            m_DefinitionDefaultId = element.Attributes.GetPropertyValue<string>("DefinitionDefaultId");
            m_IsDefinitionDefaultIdDefault = element.Attributes.IsPropertyDefault("DefinitionDefaultId");
            
            m_DefinitionAttributesDescription = element.Attributes.GetPropertyValue<string>("DefinitionAttributesDescription");
            // No children are read; this element holds attributes only, matching GetElement, which
            // accepts no child path.
            m_IsDefinitionAttributesDescriptionDefault = element.Attributes.IsPropertyDefault("DefinitionAttributesDescription");
        }

        /// <summary>
        /// Saves the configuration to the <see cref="PatternInstanceElement"/> object.
        /// </summary>
        /// <param name="element">The <see cref="PatternInstanceElement"/> object to which to save the configuration.</param>
        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            if (element.Type != "OAV")
            {
                throw new PatternInstanceException(
                    string.Format(CultureInfo.CurrentCulture,
                        "Objects of class '{0}' can only be saved to elements of type '{1}'",
                            this.GetType().FullName,
                            "OAV"));
            }

            // Initialize the element
            element.Initialize();

            // This flag is raised on the element while the names below are written, and reset once
            // they are done.
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

            // Only names that are non-default and non-null are written. element.Initialize cleared
            // the target first, so every skipped name reads back as the stored default.
            SaveAttribute(element, "DefinitionTransaction", m_DefinitionTransaction, m_IsDefinitionTransactionDefault);

            SaveAttribute(element, "DefinitionAttributes", m_DefinitionAttributes, m_IsDefinitionAttributesDefault);

            SaveAttribute(element, "DefinitionId", m_DefinitionId, m_IsDefinitionIdDefault);

            SaveAttribute(element, "DefinitionParentId", m_DefinitionParentId, m_IsDefinitionParentIdDefault);

            SaveAttribute(element, "DefinitionParentValue", m_DefinitionParentValue, m_IsDefinitionParentValueDefault);

            SaveAttribute(element, "DefinitionCategory", m_DefinitionCategory, m_IsDefinitionCategoryDefault);

            SaveAttribute(element, "DefinitionRequired", m_DefinitionRequired, m_IsDefinitionRequiredDefault);

            SaveAttribute(element, "DefinitionReadOnly", m_DefinitionReadOnly, m_IsDefinitionReadOnlyDefault);

            SaveAttribute(element, "DefinitionDynamicReadOnlyId", m_DefinitionDynamicReadOnlyId, m_IsDefinitionDynamicReadOnlyIdDefault);

            SaveAttribute(element, "DefinitionOrder", m_DefinitionOrder, m_IsDefinitionOrderDefault);

            SaveAttribute(element, "DefinitionClass", m_DefinitionClass, m_IsDefinitionClassDefault);
            
            SaveAttribute(element, "DefinitionValidationId", m_DefinitionValidationId, m_IsDefinitionValidationIdDefault);
            
            SaveAttribute(element, "DefinitionFormula", m_DefinitionFormula, m_IsDefinitionFormulaDefault);
            
            SaveAttribute(element, "DefinitionDefaultId", m_DefinitionDefaultId, m_IsDefinitionDefaultIdDefault);
            
            SaveAttribute(element, "DefinitionAttributesDescription", m_DefinitionAttributesDescription, m_IsDefinitionAttributesDescriptionDefault);
            
            // The path is taken from the element just written.
            InternalPath = element.InternalPath;

            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        /// <summary>
        /// Saves the attribute to the given element.
        /// </summary>
        /// <param name="element">The element where to store the attribute.</param>
        /// <param name="attName">Name of the attribute.</param>
        /// <param name="attValue">The attribute value.</param>
        /// <param name="isAttDefault">Indicates whether the value of the parameter contains the default value..</param>
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            // Null values are skipped as well as defaults, so nothing is stored for them.
            if (!isAttDefault && attValue != null)
            {
                element.Attributes[attName] = attValue;
            }
        }
        #endregion

        #region Clone
        /// <summary>
        /// Clones the element handled by this object.
        /// </summary>
        public SettingsOAVElement Clone()
        {
            // The copy has no Parent and keeps the placeholder name.
            SettingsOAVElement c = new SettingsOAVElement();

			// Assigning through the properties marks all fifteen names as set, so the clone writes
			// every name on save, even those the source still held as defaults.
			c.DefinitionTransaction = this.DefinitionTransaction;
			
			c.DefinitionAttributes = this.DefinitionAttributes;
			
			c.DefinitionId = this.DefinitionId;
			
			c.DefinitionParentId = this.DefinitionParentId;
			
			c.DefinitionParentValue = this.DefinitionParentValue;
			
			c.DefinitionCategory = this.DefinitionCategory;
			
			c.DefinitionRequired = this.DefinitionRequired;
			
			c.DefinitionReadOnly = this.DefinitionReadOnly;
			
			c.DefinitionDynamicReadOnlyId = this.DefinitionDynamicReadOnlyId;
			
			c.DefinitionOrder = this.DefinitionOrder;
			
			c.DefinitionClass = this.DefinitionClass;
			
			c.DefinitionValidationId = this.DefinitionValidationId;
			
			c.DefinitionFormula = this.DefinitionFormula;
			
			c.DefinitionDefaultId = this.DefinitionDefaultId;
			
			c.DefinitionAttributesDescription = this.DefinitionAttributesDescription;
			
            return c;
        }

        /// <summary>
        /// Clones the element handled by this object.
        /// </summary>
        /// <returns></returns>
        IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Clone()
        {
            return Clone();
        }
        #endregion

        #region GetElement
        /// <summary>
        /// Gets the element referred to by the path.
        /// </summary>
        /// <param name="path">The internal path to the element.</param>
        internal object GetElement(List<string> path)
        {
            // An empty path means the path ends at this element.
            if (path.Count == 0)
            {
                return this;
            }

            // This element has no children
            string childName = path[0];
            // This element is a leaf. Any further segment throws, and the message shows the raw
            // segment, unparsed.
            throw new PatternInstanceException(string.Format(CultureInfo.CurrentCulture, "Child '{0}' not found in '{1}'.", childName, GetType()));
        }
        #endregion

        #region ToString
        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            // Fixed text, independent of ElementName.
            return "OAV";
        }
        #endregion
    }
}
