/*
 * Holds the naming settings of a "Prefixs" pattern settings element: a NamingConvention choice and
 * seven name templates, one per generated object kind, whose defaults contain the literal token
 * "<Object>". Every setting is paired with an Is...Default flag that the public setters clear.
 * LoadFrom refills values and flags from a PatternInstanceElement, and SaveTo writes back only
 * non-default, non-null values. Clone copies values through the setters, and NamingConventionValue
 * lists the three convention strings.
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
    /// Defines a generator settings element of type 'Prefixs'.
    /// </summary>
    public class SettingsPrefixsElement : IPXSynchronizationSettingsElement
    {
        #region Class member
        /// <summary>
        /// Set to the element name by LoadFrom and otherwise "&lt;Unknown&gt;". It is not copied by
        /// Clone.
        /// </summary>
        protected string m_ElementName;

        /// <summary>
        /// Starts as NamingConventionValue.FormatString, but a setter or LoadFrom can store any
        /// string.
        /// </summary>
        private string m_NamingConvention;
        private bool m_IsNamingConventionDefault;

        /// <summary>
        /// Each template below has its own flag, and a flag of true keeps that template out of the
        /// saved element.
        /// </summary>
        private string m_ExportIteration;
        private bool m_IsExportIterationDefault;

        private string m_ExportRecord;
        private bool m_IsExportRecordDefault;

        private string m_ImportRecords;
        private bool m_IsImportRecordsDefault;

        private string m_EntitySDT;
        private bool m_IsEntitySDTDefault;

        private string m_DeleteRecord;
        private bool m_IsDeleteRecordDefault;

        private string m_AddDeletedRecord;
        private bool m_IsAddDeletedRecordDefault;

        /// <summary>
        /// Flags change together with their values: Initialize sets every flag to true, a setter
        /// sets its flag to false, and LoadFrom copies the element's own default state.
        /// </summary>
        private string m_ReturnPositionAttribute;
        private bool m_IsReturnPositionAttributeDefault;
        

        /// <summary>
        /// Gets the parent settings of the object.
        /// </summary>
        private PXSynchronizationSettings m_Parent;
        #endregion

        #region Constructors & Initializers.
        public SettingsPrefixsElement()
        {
            Initialize();
        }

        /// <summary>
        /// Restores the built-in templates and marks all eight settings as default. LoadFrom runs
        /// this before reading.
        /// </summary>
        public void Initialize()
        {
            m_ElementName = "<Unknown>";
            m_NamingConvention = NamingConventionValue.FormatString;
            m_IsNamingConventionDefault = true;

            // The defaults share one shape: a short word, then "<Object>", then the object kind.
            // Examples are "Del<Object>Record" for DeleteRecord and "Synchronization<Object>SDT"
            // for EntitySDT.
            m_ExportIteration = "Exp<Object>Iteration";
            m_IsExportIterationDefault = true;

            m_ExportRecord = "Exp<Object>Record";
            m_IsExportRecordDefault = true;

            m_ImportRecords = "Imp<Object>Records";
            m_IsImportRecordsDefault = true;

            m_EntitySDT = "Synchronization<Object>SDT";
            m_IsEntitySDTDefault = true;

            m_DeleteRecord = "Del<Object>Record";
            m_IsDeleteRecordDefault = true;

            m_AddDeletedRecord = "Add<Object>DeletedRecord";
            m_IsAddDeletedRecordDefault = true;

            m_ReturnPositionAttribute = "Return<Object>PositionAttribute";
            m_IsReturnPositionAttributeDefault = true;
             
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Resolved through Parent, which must be set. A clone has no Parent until one is assigned.
        /// </summary>
        public PXSynchronizationSettings Settings { get { return ((IPXSynchronizationSettingsElement)Parent).Settings; } }

        public PXSynchronizationSettings Parent
        {
            get {return m_Parent;}
            internal set {m_Parent=value;}
        }

        IPXSynchronizationSettingsElement IPXSynchronizationSettingsElement.Parent { get { return Parent; } }
 
        internal string ElementName { get { return m_ElementName; } }
        
        /// <summary>
        /// Like every setter in this class, this marks the setting non-default whatever the value,
        /// so it is written on the next SaveTo.
        /// </summary>
        public string NamingConvention 
        {
            get { return m_NamingConvention; }
            set
            {
                m_NamingConvention= value;
                m_IsNamingConventionDefault=false;
            }
        }

        public string ExportIteration 
        {
            get { return m_ExportIteration; }
            set
            {
                m_ExportIteration= value;
                m_IsExportIterationDefault=false;
            }
        }

        public string ExportRecord 
        {
            get { return m_ExportRecord; }
            set
            {
                m_ExportRecord= value;
                m_IsExportRecordDefault=false;
            }
        }

        public string ImportRecords 
        {
            get { return m_ImportRecords; }
            set
            {
                m_ImportRecords= value;
                m_IsImportRecordsDefault=false;
            }
        }

        public string EntitySDT 
        {
            get { return m_EntitySDT; }
            set
            {
                m_EntitySDT= value;
                m_IsEntitySDTDefault=false;
            }
        }

        public string DeleteRecord 
        {
            get { return m_DeleteRecord; }
            set
            {
                m_DeleteRecord= value;
                m_IsDeleteRecordDefault=false;
            }
        }

        public string AddDeletedRecord 
        {
            get { return m_AddDeletedRecord; }
            set
            {
                m_AddDeletedRecord= value;
                m_IsAddDeletedRecordDefault=false;
            }
        }

        public string ReturnPositionAttribute 
        {
            get { return m_ReturnPositionAttribute; }
            set
            {
                m_ReturnPositionAttribute= value;
                m_IsReturnPositionAttributeDefault=false;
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
        /// <summary>
        /// Overwrites every setting and flag from element, which must be a non-null element of type
        /// "Prefixs".
        /// </summary>
        internal void LoadFrom(PatternInstanceElement element)
        {
            this.InternalPath = element.InternalPath;
            if (element == null)
                throw new ArgumentNullException("element");

            // Only "Prefixs" elements are accepted; any other type throws
            // PatternInstanceException.
            if (element.Type != "Prefixs")
                throw new PatternInstanceException(string.Format(
                    "Objects of class '{0}' can only be loaded from elements of type '{1}'",
                    this.GetType().FullName, "Prefixs"));

            // Initialize runs before the reads so that the element name and every flag start from
            // a known state.
            Initialize();

            m_ElementName = element.Name;
            // Each value is read together with its default state from the element's attributes. A
            // setting the element never changed therefore stays flagged as default, and SaveTo
            // will not write it back.
            m_NamingConvention = element.Attributes.GetPropertyValue<string>("NamingConvention");
            m_IsNamingConventionDefault = element.Attributes.IsPropertyDefault("NamingConvention");
            m_ExportIteration = element.Attributes.GetPropertyValue<string>("ExportIteration");
            m_IsExportIterationDefault = element.Attributes.IsPropertyDefault("ExportIteration");
            m_ExportRecord = element.Attributes.GetPropertyValue<string>("ExportRecord");
            m_IsExportRecordDefault = element.Attributes.IsPropertyDefault("ExportRecord");
            m_ImportRecords = element.Attributes.GetPropertyValue<string>("ImportRecords");
            m_IsImportRecordsDefault = element.Attributes.IsPropertyDefault("ImportRecords");
            m_EntitySDT = element.Attributes.GetPropertyValue<string>("EntitySDT");
            m_IsEntitySDTDefault = element.Attributes.IsPropertyDefault("EntitySDT");
            m_DeleteRecord = element.Attributes.GetPropertyValue<string>("DeleteRecord");
            m_IsDeleteRecordDefault = element.Attributes.IsPropertyDefault("DeleteRecord");
            m_AddDeletedRecord = element.Attributes.GetPropertyValue<string>("AddDeletedRecord");
            m_IsAddDeletedRecordDefault = element.Attributes.IsPropertyDefault("AddDeletedRecord");
            m_ReturnPositionAttribute = element.Attributes.GetPropertyValue<string>("ReturnPositionAttribute");
            m_IsReturnPositionAttributeDefault = element.Attributes.IsPropertyDefault("ReturnPositionAttribute");
        }

        /// <summary>
        /// Writes the settings into element after initializing it. Settings that are still default
        /// are left out.
        /// </summary>
        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null)
                throw new ArgumentNullException("element");

            if (element.Type != "Prefixs")
                throw new PatternInstanceException(string.Format(
                    "Objects of class '{0}' can only be saved to elements of type '{1}'",
                    this.GetType().FullName, "Prefixs"));

            element.Initialize();

            // The writes are bracketed by the silent serializing property, which is not reset if a
            // write throws.
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

            // The calls follow the field order. Each call writes only when its flag is false and
            // its value is not null.
            SaveAttribute(element, "NamingConvention", m_NamingConvention, m_IsNamingConventionDefault);
            SaveAttribute(element, "ExportIteration", m_ExportIteration, m_IsExportIterationDefault);
            SaveAttribute(element, "ExportRecord", m_ExportRecord, m_IsExportRecordDefault);
            SaveAttribute(element, "ImportRecords", m_ImportRecords, m_IsImportRecordsDefault);
            SaveAttribute(element, "EntitySDT", m_EntitySDT, m_IsEntitySDTDefault);
            SaveAttribute(element, "DeleteRecord", m_DeleteRecord, m_IsDeleteRecordDefault);
            SaveAttribute(element, "AddDeletedRecord", m_AddDeletedRecord, m_IsAddDeletedRecordDefault);
            SaveAttribute(element, "ReturnPositionAttribute", m_ReturnPositionAttribute, m_IsReturnPositionAttributeDefault);

            // InternalPath is taken after writing, so it matches the element just saved.
            this.InternalPath = element.InternalPath;

            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            // Example: after ExportRecord = "E<Object>" its flag is false, so ExportRecord is
            // written. An untouched DeleteRecord keeps its flag and is skipped.
            if (!isAttDefault && attValue!=null)
            {
                element.Attributes[attName] = attValue;
            }
        }
        #endregion

        #region Clone Methods
        public SettingsPrefixsElement Clone()
        {
            // Copying through the setters leaves all eight flags false in the clone, so the clone
            // saves every value, including ones the source held as defaults. ElementName, Parent
            // and InternalPath are not copied.
            SettingsPrefixsElement clone = new SettingsPrefixsElement();
            clone.NamingConvention = this.NamingConvention;
            clone.ExportIteration = this.ExportIteration;
            clone.ExportRecord = this.ExportRecord;
            clone.ImportRecords = this.ImportRecords;
            clone.EntitySDT = this.EntitySDT;
            clone.DeleteRecord = this.DeleteRecord;
            clone.AddDeletedRecord = this.AddDeletedRecord;
            clone.ReturnPositionAttribute = this.ReturnPositionAttribute;


            return clone;
        }

        IPXSynchronizationSettingsElement IPXSynchronizationSettingsElement.Clone()
        {
            return this.Clone();
        }
        #endregion

        internal object GetElement(List<string> path)
        {
            // There are no child elements, so only an empty path resolves and any name in the path
            // throws.
            if (path.Count == 0)
                return this;

            string name = path[0];

            throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", name, this.GetType()));
        }

        public override string ToString()
        {
            // Display text only; it does not depend on any setting.
            return "Prefixs and Sufixes";
        }

        /// <summary>
        /// Constant strings for NamingConvention. FormatString is the one that Initialize sets.
        /// </summary>
        public static class NamingConventionValue
        {
            public const string Prefix = "Prefix";
            public const string Suffix = "Suffix";
            public const string FormatString = "FormatString";
        }
    }
}
