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
    /// Defines the audit functionality.
    /// </summary>
    public class SettingsAuditElement : IPXWorkWithSettingsElement
    {
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="SettingsAuditElement"/> class.
        /// </summary>
		public SettingsAuditElement()
		{
            // Create the collections
            Initialize();
		}

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public void Initialize()
        {
            // Placeholder until LoadFrom copies the stored name. ToString ignores it and always
            // returns "Audit".
            m_ElementName = "<Unknown>";

            // AuditData starts false and marked default, so it is not written until someone
            // assigns it.
            m_AuditData = false;
            m_IsAuditDataDefault = true;

            // Create the collections
            m_AuditAttributes = new SettingsAuditAttributesElement();
            // The attribute list is a child element with its own parent link. It is named
            // "AuditAttributes" to match the container used by SaveTo and GetElement. Initialize
            // replaces it, so a reload discards earlier entries.
            m_AuditAttributes.Parent = this;
            m_AuditAttributes.ElementName = "AuditAttributes";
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

        private bool m_AuditData;
        private bool m_IsAuditDataDefault;

        /// <summary>
        /// Gets or sets whether you want to include data in the Audit file.
        /// </summary>
        public bool AuditData
        {
            [DebuggerStepThrough]
            get { return m_AuditData; }

            [DebuggerStepThrough]
            set
            {
                m_AuditData = value;
                // Any assignment, even false, marks the value as user-set, so SaveTo writes it
                // explicitly.
                m_IsAuditDataDefault = false;
            }
        }

        private SettingsAuditAttributesElement m_AuditAttributes;

        /// <summary>
        /// Gets the attributes that you want to include in the Audit file.
        /// </summary>
        public SettingsAuditAttributesElement AuditAttributes
        {
            [DebuggerStepThrough]
            get { return m_AuditAttributes; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adds a new Audit attribute.
        /// </summary>
        public SettingsAuditAttributeElement AddAuditAttribute()
        {
            SettingsAuditAttributeElement newAuditAttribute = new SettingsAuditAttributeElement();
            // Appended at the end, so its index in GetElement paths equals the previous Count.
            m_AuditAttributes.Add(newAuditAttribute);
            return newAuditAttribute;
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
            // Only the exact "Audit" type is accepted. A mismatch throws before Initialize,
            // leaving current values in place.
            if (element.Type != "Audit")
            {
                throw new PatternInstanceException(
                    string.Format(CultureInfo.CurrentCulture,
                        "Objects of class '{0}' can only be loaded from elements of type '{1}'",
                            this.GetType().FullName,
                            "Audit"));
            }

            // Initialize all the attributes and collections
            Initialize();

            // Name
            m_ElementName = element.Name;
            
            // Attributes
            m_AuditData = element.Attributes.GetPropertyValue<bool>("AuditData");
            // The default flag comes from storage, so a value that was default there is not
            // written back on the next save.
            m_IsAuditDataDefault = element.Attributes.IsPropertyDefault("AuditData");
            
            // Load the content
            foreach (PatternInstanceElement child in element.Children)
            {
                switch (child.Name)
                {
                    // Attributes sit one level down under an "AuditAttributes" container. Every
                    // grandchild is loaded as an attribute, whatever its name.
                    case "AuditAttributes":
                        foreach (PatternInstanceElement grandchild in child.Children)
                        {
                            SettingsAuditAttributeElement newAuditAttribute = new SettingsAuditAttributeElement();
                            newAuditAttribute.LoadFrom(grandchild);
                            AuditAttributes.Add(newAuditAttribute);
                        }
                        break;
                }
            }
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
            if (element.Type != "Audit")
            {
                throw new PatternInstanceException(
                    string.Format(CultureInfo.CurrentCulture,
                        "Objects of class '{0}' can only be saved to elements of type '{1}'",
                            this.GetType().FullName,
                            "Audit"));
            }

            // Initialize the element
            element.Initialize();

            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

            // Skipped while still default, so the cleared target reports the stored default for
            // AuditData.
            SaveAttribute(element, "AuditData", m_AuditData, m_IsAuditDataDefault);

            // Create child elements for the attributes
            if (m_AuditAttributes != null)
            {
                // The container is created only when there is at least one attribute, so an empty
                // list leaves no "AuditAttributes" child. The loop below then runs zero times and
                // never looks the container up.
                if (m_AuditAttributes.Count > 0) { element.Children.AddNewElement("AuditAttributes"); }
                foreach (SettingsAuditAttributeElement child in this.AuditAttributes)
                {
                    // Each attribute is written as an "AuditAttribute" under the single container,
                    // in list order, which keeps path indices stable across save and load.
                    PatternInstanceElement childElement = element.Children["AuditAttributes"].Children.AddNewElement("AuditAttribute");
                    child.SaveTo(childElement);
                }
            }
            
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
            // Null values are skipped as well as defaults, so nothing is stored for them and a
            // reload gives the stored default.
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
        public SettingsAuditElement Clone()
        {
            // The copy has no Parent and keeps the placeholder name.
            SettingsAuditElement c = new SettingsAuditElement();

            // Assigning through the property marks AuditData as set on the clone even if it was
            // default on the source.
            c.AuditData = AuditData;
            
            // Inner elements
            foreach (SettingsAuditAttributeElement p in AuditAttributes)
            {
                // Each attribute is cloned in list order, so indices match the source.
                c.AuditAttributes.Add(p.Clone());
            }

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
            if (path.Count == 0)
            {
                return this;
            }

            string childName;
            int index;

            // Get the first parameter of the list and parse it
            PXWorkWithSettings.ParseChildPath(path[0], out childName, out index);

            // Remove the first element from the list
            path.RemoveAt(0);

            // Switch the case of the children element name
            switch (childName)
            {
                case "AuditAttributes":
                    // A path that ends at the container returns the whole attribute list, not a
                    // single entry.
                    if (path.Count == 0)
                    {
                        // Return the whole list
                        return AuditAttributes;
                    }
                    // The next segment must name "AuditAttribute"; its index picks the entry. Any
                    // other name throws, with the combined path in the message.
                    PXWorkWithSettings.ParseChildPath(path[0], out childName, out index);
                    if (childName != "AuditAttribute")
                    {
                        throw new PatternInstanceException(string.Format(CultureInfo.CurrentCulture, "Child '{0}' not found in '{1}'.", "AuditAttributes/" + childName, GetType()));
                    }
                    path.RemoveAt(0);

                    // An index outside the list yields null rather than an exception.
                    if (AuditAttributes != null && index >= 0 && index < AuditAttributes.Count)
                    {
                        return AuditAttributes[index].GetElement(path);
                    }
                    else
                    {
                        return null;
                    }
                default:
                    // Only "AuditAttributes" is a valid child here; any other first segment
                    // throws.
                    throw new PatternInstanceException(string.Format(CultureInfo.CurrentCulture, "Child '{0}' not found in '{1}'.", childName, GetType()));
            }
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
            return "Audit";
        }
        #endregion
    }
}
