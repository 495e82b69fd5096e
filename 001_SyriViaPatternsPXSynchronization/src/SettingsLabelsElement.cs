using System;
using System.Collections.Generic;

using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;


namespace SyriVia.Patterns.PXSynchronization
{
    /// <summary>
    /// Defines a generator settings element of type 'Labels': the texts of the synchronization log
    /// messages.
    /// </summary>
    public class SettingsLabelsElement : IPXSynchronizationSettingsElement
    {
        #region Class member

        private string m_RecordSuccessfullyCreated;
        private bool m_IsRecordSuccessfullyCreatedDefault;

        private string m_RecordSuccessfullyUpdated;
        private bool m_IsRecordSuccessfullyUpdatedDefault;

        private string m_RecordSuccessfullyDeleted;
        private bool m_IsRecordSuccessfullyDeletedDefault;

        private string m_RecordLocalToUpdateIsNewer;
        private bool m_IsRecordLocalToUpdateIsNewerDefault;

        private string m_RecordLocalToDeleteIsNewer;
        private bool m_IsRecordLocalToDeleteIsNewerDefault;

        private string m_RecordSubLevelImportedSuccessfully;
        private bool m_IsRecordSubLevelImportedSuccessfullyDefault;

        private string m_RecordSubLevelImportedWithErrors;
        private bool m_IsRecordSubLevelImportedWithErrorsDefault;

        private string m_RecordSubLevelImportedWithWarnings;
        private bool m_IsRecordSubLevelImportedWithWarningsDefault;

        private PXSynchronizationSettings m_Parent;
        private string m_InternalPath;
        #endregion

        #region Constructors & Initializers.
        public SettingsLabelsElement()
        {
            Initialize();
        }

        /// <summary>
        /// Every text is reset to its built-in wording and flagged as default. LoadFrom calls this
        /// first, so nothing from an earlier load survives.
        /// </summary>
        public void Initialize()
        {
            m_RecordSuccessfullyCreated = "Record successfully created";
            m_IsRecordSuccessfullyCreatedDefault = true;

            m_RecordSuccessfullyUpdated = "Record successfully updated";
            m_IsRecordSuccessfullyUpdatedDefault = true;

            m_RecordSuccessfullyDeleted = "Record successfully deleted";
            m_IsRecordSuccessfullyDeletedDefault = true;

            m_RecordLocalToUpdateIsNewer = "The local record to update is newer";
            m_IsRecordLocalToUpdateIsNewerDefault = true;

            m_RecordLocalToDeleteIsNewer = "The local record to delete is newer";
            m_IsRecordLocalToDeleteIsNewerDefault = true;

            m_RecordSubLevelImportedSuccessfully = "Sub level records imported successfully";
            m_IsRecordSubLevelImportedSuccessfullyDefault = true;

            m_RecordSubLevelImportedWithErrors = "Sub level records imported with errors";
            m_IsRecordSubLevelImportedWithErrorsDefault = true;

            m_RecordSubLevelImportedWithWarnings = "Sub level records imported with warnings";
            m_IsRecordSubLevelImportedWithWarningsDefault = true;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// This goes through the parent's interface implementation, so reading it before Parent is
        /// set throws a NullReferenceException.
        /// </summary>
        public PXSynchronizationSettings Settings { get { return ((IPXSynchronizationSettingsElement)Parent).Settings; } }

        public PXSynchronizationSettings Parent
        {
            get {return m_Parent;}
            internal set {m_Parent=value;}
        }

        IPXSynchronizationSettingsElement IPXSynchronizationSettingsElement.Parent { get { return Parent; } }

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
            if (element == null)
                throw new ArgumentNullException("element");
            // The path is taken before the type check, so an element of the wrong type still
            // leaves its path here before the exception.
            this.InternalPath = element.InternalPath;

            if (element.Type != "Labels")
                throw new PatternInstanceException(string.Format(
                    "Objects of class '{0}' can only be loaded from elements of type '{1}'",
                    this.GetType().FullName, "Labels"));

            Initialize();

            // Each text is read together with its default flag. SaveTo uses the flag to leave out
            // every text the instance never set.
            m_RecordSuccessfullyCreated = element.Attributes.GetPropertyValue<string>("RecordSuccessfullyCreated");
            m_IsRecordSuccessfullyCreatedDefault = element.Attributes.IsPropertyDefault("RecordSuccessfullyCreated");
            m_RecordSuccessfullyUpdated = element.Attributes.GetPropertyValue<string>("RecordSuccessfullyUpdated");
            m_IsRecordSuccessfullyUpdatedDefault = element.Attributes.IsPropertyDefault("RecordSuccessfullyUpdated");
            m_RecordSuccessfullyDeleted = element.Attributes.GetPropertyValue<string>("RecordSuccessfullyDeleted");
            m_IsRecordSuccessfullyDeletedDefault = element.Attributes.IsPropertyDefault("RecordSuccessfullyDeleted");
            m_RecordLocalToUpdateIsNewer = element.Attributes.GetPropertyValue<string>("RecordLocalToUpdateIsNewer");
            m_IsRecordLocalToUpdateIsNewerDefault = element.Attributes.IsPropertyDefault("RecordLocalToUpdateIsNewer");
            m_RecordLocalToDeleteIsNewer = element.Attributes.GetPropertyValue<string>("RecordLocalToDeleteIsNewer");
            m_IsRecordLocalToDeleteIsNewerDefault = element.Attributes.IsPropertyDefault("RecordLocalToDeleteIsNewer");
            m_RecordSubLevelImportedSuccessfully = element.Attributes.GetPropertyValue<string>("RecordSubLevelImportedSuccessfully");
            m_IsRecordSubLevelImportedSuccessfullyDefault = element.Attributes.IsPropertyDefault("RecordSubLevelImportedSuccessfully");
            m_RecordSubLevelImportedWithErrors = element.Attributes.GetPropertyValue<string>("RecordSubLevelImportedWithErrors");
            m_IsRecordSubLevelImportedWithErrorsDefault = element.Attributes.IsPropertyDefault("RecordSubLevelImportedWithErrors");
            m_RecordSubLevelImportedWithWarnings = element.Attributes.GetPropertyValue<string>("RecordSubLevelImportedWithWarnings");
            m_IsRecordSubLevelImportedWithWarningsDefault = element.Attributes.IsPropertyDefault("RecordSubLevelImportedWithWarnings");
        }

        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null)
                throw new ArgumentNullException("element");

            if (element.Type != "Labels")
                throw new PatternInstanceException(string.Format(
                    "Objects of class '{0}' can only be saved to elements of type '{1}'",
                    this.GetType().FullName, "Labels"));

            // The target is reinitialized before writing, and afterwards only non-default texts
            // are written to it.
            element.Initialize();

            // The serializing flag is set and reset silently around the writes. If a write throws,
            // the reset below is not reached and the flag stays set.
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

            SaveAttribute(element, "RecordSuccessfullyCreated", m_RecordSuccessfullyCreated, m_IsRecordSuccessfullyCreatedDefault);
            SaveAttribute(element, "RecordSuccessfullyUpdated", m_RecordSuccessfullyUpdated, m_IsRecordSuccessfullyUpdatedDefault);
            SaveAttribute(element, "RecordSuccessfullyDeleted", m_RecordSuccessfullyDeleted, m_IsRecordSuccessfullyDeletedDefault);
            SaveAttribute(element, "RecordLocalToUpdateIsNewer", m_RecordLocalToUpdateIsNewer, m_IsRecordLocalToUpdateIsNewerDefault);
            SaveAttribute(element, "RecordLocalToDeleteIsNewer", m_RecordLocalToDeleteIsNewer, m_IsRecordLocalToDeleteIsNewerDefault);
            SaveAttribute(element, "RecordSubLevelImportedSuccessfully", m_RecordSubLevelImportedSuccessfully, m_IsRecordSubLevelImportedSuccessfullyDefault);
            SaveAttribute(element, "RecordSubLevelImportedWithErrors", m_RecordSubLevelImportedWithErrors, m_IsRecordSubLevelImportedWithErrorsDefault);
            SaveAttribute(element, "RecordSubLevelImportedWithWarnings", m_RecordSubLevelImportedWithWarnings, m_IsRecordSubLevelImportedWithWarningsDefault);

            // The path is refreshed from the target element after writing.
            this.InternalPath = element.InternalPath;

            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        /// <summary>
        /// An attribute is written only when its value is not default and not null. For example,
        /// right after Initialize all eight flags are true, so SaveTo writes none of the eight
        /// texts.
        /// </summary>
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if (!isAttDefault && attValue!=null)
            {
                element.Attributes[attName] = attValue;
            }
        }
        #endregion

        #region Clone Methods
        public SettingsLabelsElement Clone()
        {
            // The copy keeps the values and their default flags; its new owner sets its Parent.
            return (SettingsLabelsElement)this.MemberwiseClone();
        }

        IPXSynchronizationSettingsElement IPXSynchronizationSettingsElement.Clone()
        {
            return this.Clone();
        }
        #endregion

        /// <summary>
        /// Labels has no children. An empty path returns this element, and any other path throws,
        /// naming its first segment.
        /// </summary>
        internal object GetElement(List<string> path)
        {
            if (path.Count == 0)
                return this;

            string name = path[0];

            throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", name, this.GetType()));
        }

        public override string ToString()
        {
            return "Labels";
        }
    }
}
