/*
 * Three settings classes each hold named string values and keep, beside every value, a flag saying
 * whether it still has its default. Initialize fills in built-in defaults and sets every flag to
 * true. Each public setter stores the value and clears its flag. LoadFrom copies values and flags
 * out of a PatternInstanceElement of one expected Type, and SaveTo writes back only values whose
 * flag is false and which are not null, between setting and resetting the
 * PatternInstanceElementIsSerializing marker. Clone copies values through the setters, and
 * GetElement resolves a path that can only end at the element itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Artech.Architecture.Common.Descriptors;
using Artech.Architecture.Common.Objects;
using Artech.Common.Properties;

namespace SyriVia.Patterns.PXSynchronization
{
    /// <summary>
    /// Holds the column names used for the deleted-record attributes: a prefix, a table id, ten id
    /// slots, a description, a date-time and a node id. Each string field is paired with a bool
    /// flag, and SaveTo reads that flag to decide whether the value is written to the pattern
    /// instance element.
    /// </summary>
    public class SettingsSystemAttributesElement :
        SyriVia.Patterns.PXSynchronization.IPXSynchronizationSettingsElement
    {
        /// <summary>
        /// Set to "&lt;Unknown&gt;" by Initialize and replaced by the element's Name in LoadFrom.
        /// It is protected while the other fields are private, so derived classes can read or
        /// change it.
        /// </summary>
        protected string m_ElementName;
        /// <summary>
        /// Each value field below is followed by its Is...Default flag. The flag is true after
        /// Initialize, false after any call to the matching public setter, and copied from the
        /// element by LoadFrom. SaveAttribute skips any value whose flag is still true.
        /// </summary>
        private string m_SynchronizationDeletedRecordPrefix;
        private bool m_IsSynchronizationDeletedRecordPrefixDefault;
        private string m_SynchronizationDeletedRecordTableId;
        private bool m_IsSynchronizationDeletedRecordTableIdDefault;
        private string m_SynchronizationDeletedRecordId1;
        private bool m_IsSynchronizationDeletedRecordId1Default;
        private string m_SynchronizationDeletedRecordId2;
        private bool m_IsSynchronizationDeletedRecordId2Default;
        private string m_SynchronizationDeletedRecordId3;
        private bool m_IsSynchronizationDeletedRecordId3Default;
        private string m_SynchronizationDeletedRecordId4;
        private bool m_IsSynchronizationDeletedRecordId4Default;
        private string m_SynchronizationDeletedRecordId5;
        private bool m_IsSynchronizationDeletedRecordId5Default;
        private string m_SynchronizationDeletedRecordId6;
        private bool m_IsSynchronizationDeletedRecordId6Default;
        private string m_SynchronizationDeletedRecordId7;
        private bool m_IsSynchronizationDeletedRecordId7Default;
        private string m_SynchronizationDeletedRecordId8;
        private bool m_IsSynchronizationDeletedRecordId8Default;
        private string m_SynchronizationDeletedRecordId9;
        private bool m_IsSynchronizationDeletedRecordId9Default;
        private string m_SynchronizationDeletedRecordId10;
        private bool m_IsSynchronizationDeletedRecordId10Default;
        private string m_SynchronizationDeletedRecordDescription;
        private bool m_IsSynchronizationDeletedRecordDescriptionDefault;
        private string m_SynchronizationDeletedRecordDateTime;
        private bool m_IsSynchronizationDeletedRecordDateTimeDefault;
        private string m_SynchronizationDeletedRecordNodeId;
        private bool m_IsSynchronizationDeletedRecordNodeIdDefault;
        /// <summary>
        /// Owning settings object. It is assigned only through the internal setter of Parent and is
        /// read by Settings.
        /// </summary>
        private PXSynchronizationSettings m_Parent;
        /// <summary>
        /// Path of the element this object was last loaded from or saved to. LoadFrom and SaveTo
        /// both copy it from the element.
        /// </summary>
        private string m_InternalPath;

        /// <summary>
        /// Runs Initialize, so a new instance starts with every default value in place and every
        /// flag set to true.
        /// </summary>
        public SettingsSystemAttributesElement()
        {
            Initialize();
        }

        /// <summary>
        /// Resets every value to its default and every flag to true. Parent and InternalPath are
        /// left as they are. LoadFrom calls this before reading, so a value the element does not
        /// set cannot keep a value from an earlier load.
        /// </summary>
        public void Initialize()
        {
            // Placeholder name shown until LoadFrom stores the element's real Name.
            m_ElementName = "<Unknown>";
            // The defaults are fixed strings: "SynchroDeletedRecord" for the prefix, then
            // "TableId", "Id1" to "Id10", "Description", "DateTime" and "NodeId". The flags set
            // beside them mark these values as not user-chosen, so SaveTo leaves them out.
            m_SynchronizationDeletedRecordPrefix = "SynchroDeletedRecord";
            m_IsSynchronizationDeletedRecordPrefixDefault = true;
            m_SynchronizationDeletedRecordTableId = "TableId";
            m_IsSynchronizationDeletedRecordTableIdDefault = true;
            m_SynchronizationDeletedRecordId1 = "Id1";
            m_IsSynchronizationDeletedRecordId1Default = true;
            m_SynchronizationDeletedRecordId2 = "Id2";
            m_IsSynchronizationDeletedRecordId2Default = true;
            m_SynchronizationDeletedRecordId3 = "Id3";
            m_IsSynchronizationDeletedRecordId3Default = true;
            m_SynchronizationDeletedRecordId4 = "Id4";
            m_IsSynchronizationDeletedRecordId4Default = true;
            m_SynchronizationDeletedRecordId5 = "Id5";
            m_IsSynchronizationDeletedRecordId5Default = true;
            m_SynchronizationDeletedRecordId6 = "Id6";
            m_IsSynchronizationDeletedRecordId6Default = true;
            m_SynchronizationDeletedRecordId7 = "Id7";
            m_IsSynchronizationDeletedRecordId7Default = true;
            m_SynchronizationDeletedRecordId8 = "Id8";
            m_IsSynchronizationDeletedRecordId8Default = true;
            m_SynchronizationDeletedRecordId9 = "Id9";
            m_IsSynchronizationDeletedRecordId9Default = true;
            m_SynchronizationDeletedRecordId10 = "Id10";
            m_IsSynchronizationDeletedRecordId10Default = true;
            m_SynchronizationDeletedRecordDescription = "Description";
            m_IsSynchronizationDeletedRecordDescriptionDefault = true;
            m_SynchronizationDeletedRecordDateTime = "DateTime";
            m_IsSynchronizationDeletedRecordDateTimeDefault = true;
            m_SynchronizationDeletedRecordNodeId = "NodeId";
            m_IsSynchronizationDeletedRecordNodeIdDefault = true;
        }


        /// <summary>
        /// Reaches the root settings through Parent. Parent must be assigned first, because a null
        /// Parent makes this cast and member access throw NullReferenceException.
        /// </summary>
        public PXSynchronizationSettings Settings
        {
            get
            {
                // The cast selects the interface view of the parent, so the Settings the parent
                // exposes through IPXSynchronizationSettingsElement is the one returned.
                return ((IPXSynchronizationSettingsElement)Parent).Settings;
            }
        }

        /// <summary>
        /// Parent can be set only from inside this assembly, so outside code can read the owner but
        /// cannot re-attach the element.
        /// </summary>
        public PXSynchronizationSettings Parent
        {
            get
            {
                return m_Parent;
            }
            internal set
            {
                m_Parent = value;
            }
        }


        /// <summary>
        /// Explicit interface member that returns the same object as Parent, typed as the
        /// interface, for code that only knows IPXSynchronizationSettingsElement.
        /// </summary>
        IPXSynchronizationSettingsElement IPXSynchronizationSettingsElement.Parent
        {
            get
            {
                return Parent;
            }
        }


        /// <summary>
        /// Exposes the name recorded by LoadFrom, or "&lt;Unknown&gt;" if nothing has been loaded.
        /// </summary>
        internal string ElementName
        {
            get
            {
                return m_ElementName;
            }
        }


        /// <summary>
        /// Every setter below follows the same rule: assigning any value, even one equal to the
        /// default text, sets the flag to false. For example, setting the prefix to
        /// "SynchroDeletedRecord" still makes SaveTo write it.
        /// </summary>
        public string SynchronizationDeletedRecordPrefix
        {
            get
            {
                return m_SynchronizationDeletedRecordPrefix;
            }
            set
            {
                // The value is stored as given, without a null check. A null stored here is later
                // skipped by SaveAttribute even though its flag is false.
                m_SynchronizationDeletedRecordPrefix = value;
                m_IsSynchronizationDeletedRecordPrefixDefault = false;
            }
        }


        /// <summary>
        /// Table id column name; its default is "TableId".
        /// </summary>
        public string SynchronizationDeletedRecordTableId
        {
            get
            {
                return m_SynchronizationDeletedRecordTableId;
            }
            set
            {
                m_SynchronizationDeletedRecordTableId = value;
                m_IsSynchronizationDeletedRecordTableIdDefault = false;
            }
        }


        /// <summary>
        /// Id1 to Id10 are ten parallel key-column name slots with defaults "Id1" to "Id10". Each
        /// has its own flag, so changing one slot makes only that slot non-default.
        /// </summary>
        public string SynchronizationDeletedRecordId1
        {
            get
            {
                return m_SynchronizationDeletedRecordId1;
            }
            set
            {
                m_SynchronizationDeletedRecordId1 = value;
                m_IsSynchronizationDeletedRecordId1Default = false;
            }
        }


        public string SynchronizationDeletedRecordId2
        {
            get
            {
                return m_SynchronizationDeletedRecordId2;
            }
            set
            {
                m_SynchronizationDeletedRecordId2 = value;
                m_IsSynchronizationDeletedRecordId2Default = false;
            }
        }


        public string SynchronizationDeletedRecordId3
        {
            get
            {
                return m_SynchronizationDeletedRecordId3;
            }
            set
            {
                m_SynchronizationDeletedRecordId3 = value;
                m_IsSynchronizationDeletedRecordId3Default = false;
            }
        }


        public string SynchronizationDeletedRecordId4
        {
            get
            {
                return m_SynchronizationDeletedRecordId4;
            }
            set
            {
                m_SynchronizationDeletedRecordId4 = value;
                m_IsSynchronizationDeletedRecordId4Default = false;
            }
        }


        public string SynchronizationDeletedRecordId5
        {
            get
            {
                return m_SynchronizationDeletedRecordId5;
            }
            set
            {
                m_SynchronizationDeletedRecordId5 = value;
                m_IsSynchronizationDeletedRecordId5Default = false;
            }
        }


        public string SynchronizationDeletedRecordId6
        {
            get
            {
                return m_SynchronizationDeletedRecordId6;
            }
            set
            {
                m_SynchronizationDeletedRecordId6 = value;
                m_IsSynchronizationDeletedRecordId6Default = false;
            }
        }


        public string SynchronizationDeletedRecordId7
        {
            get
            {
                return m_SynchronizationDeletedRecordId7;
            }
            set
            {
                m_SynchronizationDeletedRecordId7 = value;
                m_IsSynchronizationDeletedRecordId7Default = false;
            }
        }


        public string SynchronizationDeletedRecordId8
        {
            get
            {
                return m_SynchronizationDeletedRecordId8;
            }
            set
            {
                m_SynchronizationDeletedRecordId8 = value;
                m_IsSynchronizationDeletedRecordId8Default = false;
            }
        }


        public string SynchronizationDeletedRecordId9
        {
            get
            {
                return m_SynchronizationDeletedRecordId9;
            }
            set
            {
                m_SynchronizationDeletedRecordId9 = value;
                m_IsSynchronizationDeletedRecordId9Default = false;
            }
        }


        public string SynchronizationDeletedRecordId10
        {
            get
            {
                return m_SynchronizationDeletedRecordId10;
            }
            set
            {
                m_SynchronizationDeletedRecordId10 = value;
                m_IsSynchronizationDeletedRecordId10Default = false;
            }
        }


        /// <summary>
        /// Description column name; its default is "Description".
        /// </summary>
        public string SynchronizationDeletedRecordDescription
        {
            get
            {
                return m_SynchronizationDeletedRecordDescription;
            }
            set
            {
                m_SynchronizationDeletedRecordDescription = value;
                m_IsSynchronizationDeletedRecordDescriptionDefault = false;
            }
        }


        /// <summary>
        /// Date-time column name. The value is a name string, not a DateTime, and its default is
        /// "DateTime".
        /// </summary>
        public string SynchronizationDeletedRecordDateTime
        {
            get
            {
                return m_SynchronizationDeletedRecordDateTime;
            }
            set
            {
                m_SynchronizationDeletedRecordDateTime = value;
                m_IsSynchronizationDeletedRecordDateTimeDefault = false;
            }
        }


        /// <summary>
        /// Node id column name; its default is "NodeId".
        /// </summary>
        public string SynchronizationDeletedRecordNodeId
        {
            get
            {
                return m_SynchronizationDeletedRecordNodeId;
            }
            set
            {
                m_SynchronizationDeletedRecordNodeId = value;
                m_IsSynchronizationDeletedRecordNodeIdDefault = false;
            }
        }


        /// <summary>
        /// Written by LoadFrom and SaveTo from the element's InternalPath. It is not reset by
        /// Initialize and is not copied by Clone.
        /// </summary>
        public string InternalPath
        {
            get
            {
                return m_InternalPath;
            }
            internal set
            {
                m_InternalPath = value;
            }
        }

        /// <summary>
        /// Fills this object from a pattern instance element whose Type is "SystemAttributes". A
        /// null element throws ArgumentNullException, and any other Type throws
        /// PatternInstanceException.
        /// </summary>
        internal void LoadFrom(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            // This assignment runs before the type check, so a mismatched element still replaces
            // InternalPath before the exception is thrown.
            InternalPath = element.InternalPath;

            // The type name is compared with an exact, case-sensitive string comparison.
            if (element.Type != "SystemAttributes")
            {
                throw new Artech.Packages.Patterns.PatternInstanceException(
                    String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'",
                        this.GetType().FullName, "SystemAttributes"));
            }

            // Defaults are restored first, then every field is overwritten below, so values from
            // any earlier load do not remain.
            Initialize();

            // Replaces the "<Unknown>" placeholder set by Initialize a line earlier.
            m_ElementName = element.Name;

            // Each value is read as a string, and its flag is taken from the element's own default
            // state rather than from this class's defaults. An attribute the element marks as
            // explicitly set stays non-default here, so a later SaveTo writes it back.
            m_SynchronizationDeletedRecordPrefix = element.Attributes.GetPropertyValue<string>("SynchronizationDeletedRecordPrefix");
            m_IsSynchronizationDeletedRecordPrefixDefault = element.Attributes.IsPropertyDefault("SynchronizationDeletedRecordPrefix");
            m_SynchronizationDeletedRecordTableId = element.Attributes.GetPropertyValue<string>("SynchronizationDeletedRecordTableId");
            m_IsSynchronizationDeletedRecordTableIdDefault = element.Attributes.IsPropertyDefault("SynchronizationDeletedRecordTableId");
            m_SynchronizationDeletedRecordId1 = element.Attributes.GetPropertyValue<string>("SynchronizationDeletedRecordId1");
            m_IsSynchronizationDeletedRecordId1Default = element.Attributes.IsPropertyDefault("SynchronizationDeletedRecordId1");
            m_SynchronizationDeletedRecordId2 = element.Attributes.GetPropertyValue<string>("SynchronizationDeletedRecordId2");
            m_IsSynchronizationDeletedRecordId2Default = element.Attributes.IsPropertyDefault("SynchronizationDeletedRecordId2");
            m_SynchronizationDeletedRecordId3 = element.Attributes.GetPropertyValue<string>("SynchronizationDeletedRecordId3");
            m_IsSynchronizationDeletedRecordId3Default = element.Attributes.IsPropertyDefault("SynchronizationDeletedRecordId3");
            m_SynchronizationDeletedRecordId4 = element.Attributes.GetPropertyValue<string>("SynchronizationDeletedRecordId4");
            m_IsSynchronizationDeletedRecordId4Default = element.Attributes.IsPropertyDefault("SynchronizationDeletedRecordId4");
            m_SynchronizationDeletedRecordId5 = element.Attributes.GetPropertyValue<string>("SynchronizationDeletedRecordId5");
            m_IsSynchronizationDeletedRecordId5Default = element.Attributes.IsPropertyDefault("SynchronizationDeletedRecordId5");
            m_SynchronizationDeletedRecordId6 = element.Attributes.GetPropertyValue<string>("SynchronizationDeletedRecordId6");
            m_IsSynchronizationDeletedRecordId6Default = element.Attributes.IsPropertyDefault("SynchronizationDeletedRecordId6");
            m_SynchronizationDeletedRecordId7 = element.Attributes.GetPropertyValue<string>("SynchronizationDeletedRecordId7");
            m_IsSynchronizationDeletedRecordId7Default = element.Attributes.IsPropertyDefault("SynchronizationDeletedRecordId7");
            m_SynchronizationDeletedRecordId8 = element.Attributes.GetPropertyValue<string>("SynchronizationDeletedRecordId8");
            m_IsSynchronizationDeletedRecordId8Default = element.Attributes.IsPropertyDefault("SynchronizationDeletedRecordId8");
            m_SynchronizationDeletedRecordId9 = element.Attributes.GetPropertyValue<string>("SynchronizationDeletedRecordId9");
            m_IsSynchronizationDeletedRecordId9Default = element.Attributes.IsPropertyDefault("SynchronizationDeletedRecordId9");
            m_SynchronizationDeletedRecordId10 = element.Attributes.GetPropertyValue<string>("SynchronizationDeletedRecordId10");
            m_IsSynchronizationDeletedRecordId10Default = element.Attributes.IsPropertyDefault("SynchronizationDeletedRecordId10");
            m_SynchronizationDeletedRecordDescription = element.Attributes.GetPropertyValue<string>("SynchronizationDeletedRecordDescription");
            m_IsSynchronizationDeletedRecordDescriptionDefault = element.Attributes.IsPropertyDefault("SynchronizationDeletedRecordDescription");
            m_SynchronizationDeletedRecordDateTime = element.Attributes.GetPropertyValue<string>("SynchronizationDeletedRecordDateTime");
            m_IsSynchronizationDeletedRecordDateTimeDefault = element.Attributes.IsPropertyDefault("SynchronizationDeletedRecordDateTime");
            m_SynchronizationDeletedRecordNodeId = element.Attributes.GetPropertyValue<string>("SynchronizationDeletedRecordNodeId");
            m_IsSynchronizationDeletedRecordNodeIdDefault = element.Attributes.IsPropertyDefault("SynchronizationDeletedRecordNodeId");
        }

        /// <summary>
        /// Writes this object into a pattern instance element whose Type is "SystemAttributes",
        /// with the same null and type checks as LoadFrom. Only user-changed, non-null values reach
        /// the element.
        /// </summary>
        internal void SaveTo(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            // Here the type is checked before anything else is touched, unlike LoadFrom, so a
            // wrong Type leaves both the element and InternalPath unchanged.
            if (element.Type != "SystemAttributes")
            {
                throw new Artech.Packages.Patterns.PatternInstanceException(
                    String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'",
                        this.GetType().FullName, "SystemAttributes"));
            }

            // The element is initialized before any attribute is written. Attributes that
            // SaveAttribute skips are left in whatever state this call leaves them.
            element.Initialize();

            // PatternInstanceElementIsSerializing is set to true for the span of the writes below
            // and reset at the end of the method. It is set through the silent setter rather than
            // the indexer that SaveAttribute uses.
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

            // Worked case: after Initialize, then setting SynchronizationDeletedRecordId3 =
            // "LineId", only Id3 has a false flag. These fifteen calls then write the single
            // attribute SynchronizationDeletedRecordId3 = "LineId", and the other fourteen are
            // skipped.
            SaveAttribute(element, "SynchronizationDeletedRecordPrefix", m_SynchronizationDeletedRecordPrefix, m_IsSynchronizationDeletedRecordPrefixDefault);
            SaveAttribute(element, "SynchronizationDeletedRecordTableId", m_SynchronizationDeletedRecordTableId, m_IsSynchronizationDeletedRecordTableIdDefault);
            SaveAttribute(element, "SynchronizationDeletedRecordId1", m_SynchronizationDeletedRecordId1, m_IsSynchronizationDeletedRecordId1Default);
            SaveAttribute(element, "SynchronizationDeletedRecordId2", m_SynchronizationDeletedRecordId2, m_IsSynchronizationDeletedRecordId2Default);
            SaveAttribute(element, "SynchronizationDeletedRecordId3", m_SynchronizationDeletedRecordId3, m_IsSynchronizationDeletedRecordId3Default);
            SaveAttribute(element, "SynchronizationDeletedRecordId4", m_SynchronizationDeletedRecordId4, m_IsSynchronizationDeletedRecordId4Default);
            SaveAttribute(element, "SynchronizationDeletedRecordId5", m_SynchronizationDeletedRecordId5, m_IsSynchronizationDeletedRecordId5Default);
            SaveAttribute(element, "SynchronizationDeletedRecordId6", m_SynchronizationDeletedRecordId6, m_IsSynchronizationDeletedRecordId6Default);
            SaveAttribute(element, "SynchronizationDeletedRecordId7", m_SynchronizationDeletedRecordId7, m_IsSynchronizationDeletedRecordId7Default);
            SaveAttribute(element, "SynchronizationDeletedRecordId8", m_SynchronizationDeletedRecordId8, m_IsSynchronizationDeletedRecordId8Default);
            SaveAttribute(element, "SynchronizationDeletedRecordId9", m_SynchronizationDeletedRecordId9, m_IsSynchronizationDeletedRecordId9Default);
            SaveAttribute(element, "SynchronizationDeletedRecordId10", m_SynchronizationDeletedRecordId10, m_IsSynchronizationDeletedRecordId10Default);
            SaveAttribute(element, "SynchronizationDeletedRecordDescription", m_SynchronizationDeletedRecordDescription, m_IsSynchronizationDeletedRecordDescriptionDefault);
            SaveAttribute(element, "SynchronizationDeletedRecordDateTime", m_SynchronizationDeletedRecordDateTime, m_IsSynchronizationDeletedRecordDateTimeDefault);
            SaveAttribute(element, "SynchronizationDeletedRecordNodeId", m_SynchronizationDeletedRecordNodeId, m_IsSynchronizationDeletedRecordNodeIdDefault);

            // Taken from the element after the writes, so this object records the path of the
            // element it was last saved to.
            InternalPath = element.InternalPath;

            // Clears the marker set at the start of the method, once all writes have been made.
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        /// <summary>
        /// Writes one attribute through the element's indexer, but only when the value is
        /// non-default and not null. Both conditions must hold: a default value is skipped whatever
        /// its content, and a null is skipped even when its flag is false.
        /// </summary>
        private void SaveAttribute(Artech.Packages.Patterns.Objects.PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if ((isAttDefault == false) && (attValue != null))
            {
                element.Attributes[attName] = attValue;
            }
        }


        /// <summary>
        /// Returns a new instance with the fifteen values copied through the public setters.
        /// Because each setter clears its flag, every copied value counts as non-default in the
        /// clone, and a SaveTo from the clone writes every non-null value. Parent, InternalPath and
        /// the element name are not copied, so the name stays "&lt;Unknown&gt;".
        /// </summary>
        public SettingsSystemAttributesElement Clone()
        {
            return new SettingsSystemAttributesElement()
            {
                SynchronizationDeletedRecordPrefix = this.SynchronizationDeletedRecordPrefix,
                SynchronizationDeletedRecordTableId = this.SynchronizationDeletedRecordTableId,
                SynchronizationDeletedRecordId1 = this.SynchronizationDeletedRecordId1,
                SynchronizationDeletedRecordId2 = this.SynchronizationDeletedRecordId2,
                SynchronizationDeletedRecordId3 = this.SynchronizationDeletedRecordId3,
                SynchronizationDeletedRecordId4 = this.SynchronizationDeletedRecordId4,
                SynchronizationDeletedRecordId5 = this.SynchronizationDeletedRecordId5,
                SynchronizationDeletedRecordId6 = this.SynchronizationDeletedRecordId6,
                SynchronizationDeletedRecordId7 = this.SynchronizationDeletedRecordId7,
                SynchronizationDeletedRecordId8 = this.SynchronizationDeletedRecordId8,
                SynchronizationDeletedRecordId9 = this.SynchronizationDeletedRecordId9,
                SynchronizationDeletedRecordId10 = this.SynchronizationDeletedRecordId10,
                SynchronizationDeletedRecordDescription = this.SynchronizationDeletedRecordDescription,
                SynchronizationDeletedRecordDateTime = this.SynchronizationDeletedRecordDateTime,
                SynchronizationDeletedRecordNodeId = this.SynchronizationDeletedRecordNodeId,
            };
        }

        /// <summary>
        /// Explicit interface form of Clone, returning the same new instance typed as the
        /// interface.
        /// </summary>
        IPXSynchronizationSettingsElement IPXSynchronizationSettingsElement.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Resolves a child path below this element. This class has no children, so only an empty
        /// path succeeds and returns this object. A null list throws NullReferenceException at the
        /// Count check.
        /// </summary>
        internal object GetElement(List<string> path)
        {
            if (path.Count == 0)
            {
                return this;
            }

            // The first path entry is kept only so it can be named in the error message.
            string nextChildName = path[0];

            // Any non-empty path fails here. For example, ["Foo"] gives "Child 'Foo' not found in
            // 'SyriVia.Patterns.PXSynchronization.SettingsSystemAttributesElement'."
            throw new Artech.Packages.Patterns.PatternInstanceException(
                String.Format("Child '{0}' not found in '{1}'.", nextChildName, this.GetType()));
        }

        /// <summary>
        /// Fixed display label, independent of the element's name or values.
        /// </summary>
        public override string ToString()
        {
            return "System Attribute Names";
        }
    }


    /// <summary>
    /// Holds four domain names (node id, tables, message type and log) with the same value-and-flag
    /// scheme, load and save rules and cloning behaviour as the attribute-names class, checked
    /// against the element Type "SystemDomains".
    /// </summary>
    public class SettingsSystemDomainsElement :
        SyriVia.Patterns.PXSynchronization.IPXSynchronizationSettingsElement
    {
        /// <summary>
        /// Set to "&lt;Unknown&gt;" by Initialize and replaced by the element's Name in LoadFrom.
        /// </summary>
        protected string m_ElementName;
        /// <summary>
        /// Each value is paired with an Is...Default flag. The flag is true after Initialize, false
        /// once the public setter runs, and taken from the element by LoadFrom. SaveAttribute
        /// writes only values whose flag is false.
        /// </summary>
        private string m_SynchronizationNodeId;
        private bool m_IsSynchronizationNodeIdDefault;
        private string m_SynchronizationTables;
        private bool m_IsSynchronizationTablesDefault;
        private string m_SynchronizationMessageType;
        private bool m_IsSynchronizationMessageTypeDefault;
        private string m_SynchronizationLog;
        private bool m_IsSynchronizationLogDefault;
        /// <summary>
        /// Owning settings object, assigned through the internal setter of Parent and used by
        /// Settings.
        /// </summary>
        private PXSynchronizationSettings m_Parent;
        /// <summary>
        /// Path of the element last loaded from or saved to.
        /// </summary>
        private string m_InternalPath;

        /// <summary>
        /// Starts with all four defaults in place and every flag set to true.
        /// </summary>
        public SettingsSystemDomainsElement()
        {
            Initialize();
        }

        /// <summary>
        /// Each default equals its own property name, for example "SynchronizationTables". Every
        /// flag is set to true, while Parent and InternalPath are left unchanged.
        /// </summary>
        public void Initialize()
        {
            m_ElementName = "<Unknown>";
            m_SynchronizationNodeId = "SynchronizationNodeId";
            m_IsSynchronizationNodeIdDefault = true;
            m_SynchronizationTables = "SynchronizationTables";
            m_IsSynchronizationTablesDefault = true;
            m_SynchronizationMessageType = "SynchronizationMessageType";
            m_IsSynchronizationMessageTypeDefault = true;
            m_SynchronizationLog = "SynchronizationLog";
            m_IsSynchronizationLogDefault = true;
        }


        /// <summary>
        /// Requires Parent to be set, because a null Parent makes this throw
        /// NullReferenceException.
        /// </summary>
        public PXSynchronizationSettings Settings
        {
            get
            {
                return ((IPXSynchronizationSettingsElement)Parent).Settings;
            }
        }

        /// <summary>
        /// Settable only inside the assembly.
        /// </summary>
        public PXSynchronizationSettings Parent
        {
            get
            {
                return m_Parent;
            }
            internal set
            {
                m_Parent = value;
            }
        }


        /// <summary>
        /// Interface view of Parent for callers typed as IPXSynchronizationSettingsElement.
        /// </summary>
        IPXSynchronizationSettingsElement IPXSynchronizationSettingsElement.Parent
        {
            get
            {
                return Parent;
            }
        }


        /// <summary>
        /// Name taken from the element by LoadFrom, or "&lt;Unknown&gt;".
        /// </summary>
        internal string ElementName
        {
            get
            {
                return m_ElementName;
            }
        }


        /// <summary>
        /// Each of the four setters marks its value as non-default, even when the new text matches
        /// the default, so SaveTo will write it.
        /// </summary>
        public string SynchronizationNodeId
        {
            get
            {
                return m_SynchronizationNodeId;
            }
            set
            {
                m_SynchronizationNodeId = value;
                m_IsSynchronizationNodeIdDefault = false;
            }
        }


        /// <summary>
        /// Tables domain name; its default is "SynchronizationTables".
        /// </summary>
        public string SynchronizationTables
        {
            get
            {
                return m_SynchronizationTables;
            }
            set
            {
                m_SynchronizationTables = value;
                m_IsSynchronizationTablesDefault = false;
            }
        }


        /// <summary>
        /// Message type domain name; its default is "SynchronizationMessageType".
        /// </summary>
        public string SynchronizationMessageType
        {
            get
            {
                return m_SynchronizationMessageType;
            }
            set
            {
                m_SynchronizationMessageType = value;
                m_IsSynchronizationMessageTypeDefault = false;
            }
        }


        /// <summary>
        /// Log domain name; its default is "SynchronizationLog".
        /// </summary>
        public string SynchronizationLog
        {
            get
            {
                return m_SynchronizationLog;
            }
            set
            {
                m_SynchronizationLog = value;
                m_IsSynchronizationLogDefault = false;
            }
        }


        /// <summary>
        /// Copied from the element by LoadFrom and SaveTo, and not carried over by Clone.
        /// </summary>
        public string InternalPath
        {
            get
            {
                return m_InternalPath;
            }
            internal set
            {
                m_InternalPath = value;
            }
        }

        /// <summary>
        /// Loads from an element of Type "SystemDomains". A null element throws
        /// ArgumentNullException, and any other Type throws PatternInstanceException after
        /// InternalPath has already been updated.
        /// </summary>
        internal void LoadFrom(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            InternalPath = element.InternalPath;

            if (element.Type != "SystemDomains")
            {
                throw new Artech.Packages.Patterns.PatternInstanceException(
                    String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'",
                        this.GetType().FullName, "SystemDomains"));
            }

            // Resets to defaults before reading. Every field is then overwritten from the element.
            Initialize();

            m_ElementName = element.Name;

            // Flags mirror the element's own default state, so an attribute explicitly set there
            // is written back by a later SaveTo.
            m_SynchronizationNodeId = element.Attributes.GetPropertyValue<string>("SynchronizationNodeId");
            m_IsSynchronizationNodeIdDefault = element.Attributes.IsPropertyDefault("SynchronizationNodeId");
            m_SynchronizationTables = element.Attributes.GetPropertyValue<string>("SynchronizationTables");
            m_IsSynchronizationTablesDefault = element.Attributes.IsPropertyDefault("SynchronizationTables");
            m_SynchronizationMessageType = element.Attributes.GetPropertyValue<string>("SynchronizationMessageType");
            m_IsSynchronizationMessageTypeDefault = element.Attributes.IsPropertyDefault("SynchronizationMessageType");
            m_SynchronizationLog = element.Attributes.GetPropertyValue<string>("SynchronizationLog");
            m_IsSynchronizationLogDefault = element.Attributes.IsPropertyDefault("SynchronizationLog");
        }

        /// <summary>
        /// Saves to an element of Type "SystemDomains". The type is checked before the element or
        /// InternalPath is changed.
        /// </summary>
        internal void SaveTo(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            if (element.Type != "SystemDomains")
            {
                throw new Artech.Packages.Patterns.PatternInstanceException(
                    String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'",
                        this.GetType().FullName, "SystemDomains"));
            }

            // Runs before the writes, so skipped attributes are left as this call leaves them.
            element.Initialize();

            // Marker set for the duration of the writes and silently reset at the end.
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

            // Worked case: if only SynchronizationLog was set, to "SyncLog", just that attribute
            // is written and the other three are skipped.
            SaveAttribute(element, "SynchronizationNodeId", m_SynchronizationNodeId, m_IsSynchronizationNodeIdDefault);
            SaveAttribute(element, "SynchronizationTables", m_SynchronizationTables, m_IsSynchronizationTablesDefault);
            SaveAttribute(element, "SynchronizationMessageType", m_SynchronizationMessageType, m_IsSynchronizationMessageTypeDefault);
            SaveAttribute(element, "SynchronizationLog", m_SynchronizationLog, m_IsSynchronizationLogDefault);

            InternalPath = element.InternalPath;

            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        /// <summary>
        /// Writes one attribute only when its flag is false and its value is non-null.
        /// </summary>
        private void SaveAttribute(Artech.Packages.Patterns.Objects.PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if ((isAttDefault == false) && (attValue != null))
            {
                element.Attributes[attName] = attValue;
            }
        }


        /// <summary>
        /// Copies the four values through the setters, so each non-null value is non-default in the
        /// copy. Parent, InternalPath and the element name are not copied.
        /// </summary>
        public SettingsSystemDomainsElement Clone()
        {
            return new SettingsSystemDomainsElement()
            {
                SynchronizationNodeId = this.SynchronizationNodeId,
                SynchronizationTables = this.SynchronizationTables,
                SynchronizationMessageType = this.SynchronizationMessageType,
                SynchronizationLog = this.SynchronizationLog,
            };
        }

        /// <summary>
        /// Interface form of Clone.
        /// </summary>
        IPXSynchronizationSettingsElement IPXSynchronizationSettingsElement.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// This element has no children, so only an empty path resolves, returning this object.
        /// </summary>
        internal object GetElement(List<string> path)
        {
            if (path.Count == 0)
            {
                return this;
            }

            string nextChildName = path[0];

            // Any non-empty path ends here, and the message names its first entry.
            throw new Artech.Packages.Patterns.PatternInstanceException(
                String.Format("Child '{0}' not found in '{1}'.", nextChildName, this.GetType()));
        }

        /// <summary>
        /// Fixed display label.
        /// </summary>
        public override string ToString()
        {
            return "System Domain Names";
        }
    }


    /// <summary>
    /// Holds one structured data type name, the entity log, with the same value-and-flag scheme,
    /// load and save rules and cloning as the other two classes, checked against the element Type
    /// "SystemSDTs".
    /// </summary>
    public class SettingsSystemSDTsElement :
        SyriVia.Patterns.PXSynchronization.IPXSynchronizationSettingsElement
    {
        /// <summary>
        /// Set to "&lt;Unknown&gt;" by Initialize and replaced by the element's Name in LoadFrom.
        /// </summary>
        protected string m_ElementName;
        /// <summary>
        /// Single value with its default flag. The flag is true after Initialize, false after the
        /// setter runs, and copied from the element on load.
        /// </summary>
        private string m_SynchronizationEntityLog;
        private bool m_IsSynchronizationEntityLogDefault;
        /// <summary>
        /// Owning settings object, used by Settings.
        /// </summary>
        private PXSynchronizationSettings m_Parent;
        private string m_InternalPath;

        /// <summary>
        /// Starts with the default "SynchronizationEntityLog" and its flag set to true.
        /// </summary>
        public SettingsSystemSDTsElement()
        {
            Initialize();
        }

        /// <summary>
        /// Restores the entity log default and its flag, leaving Parent and InternalPath as they
        /// are.
        /// </summary>
        public void Initialize()
        {
            m_ElementName = "<Unknown>";
            m_SynchronizationEntityLog = "SynchronizationEntityLog";
            m_IsSynchronizationEntityLogDefault = true;
        }


        /// <summary>
        /// Requires Parent to be set, because a null Parent makes this throw
        /// NullReferenceException.
        /// </summary>
        public PXSynchronizationSettings Settings
        {
            get
            {
                return ((IPXSynchronizationSettingsElement)Parent).Settings;
            }
        }

        public PXSynchronizationSettings Parent
        {
            get
            {
                return m_Parent;
            }
            internal set
            {
                m_Parent = value;
            }
        }


        /// <summary>
        /// Interface view of Parent.
        /// </summary>
        IPXSynchronizationSettingsElement IPXSynchronizationSettingsElement.Parent
        {
            get
            {
                return Parent;
            }
        }


        internal string ElementName
        {
            get
            {
                return m_ElementName;
            }
        }


        /// <summary>
        /// Setting any value, including the default text, makes SaveTo write it. A null value is
        /// still skipped.
        /// </summary>
        public string SynchronizationEntityLog
        {
            get
            {
                return m_SynchronizationEntityLog;
            }
            set
            {
                m_SynchronizationEntityLog = value;
                m_IsSynchronizationEntityLogDefault = false;
            }
        }


        /// <summary>
        /// Copied from the element by LoadFrom and SaveTo, and not copied by Clone.
        /// </summary>
        public string InternalPath
        {
            get
            {
                return m_InternalPath;
            }
            internal set
            {
                m_InternalPath = value;
            }
        }

        /// <summary>
        /// Loads from an element of Type "SystemSDTs". InternalPath is updated before the type
        /// check, as in the other classes.
        /// </summary>
        internal void LoadFrom(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            InternalPath = element.InternalPath;

            if (element.Type != "SystemSDTs")
            {
                throw new Artech.Packages.Patterns.PatternInstanceException(
                    String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'",
                        this.GetType().FullName, "SystemSDTs"));
            }

            Initialize();

            m_ElementName = element.Name;

            // The flag comes from the element's default state, not from a comparison with the
            // built-in default text.
            m_SynchronizationEntityLog = element.Attributes.GetPropertyValue<string>("SynchronizationEntityLog");
            m_IsSynchronizationEntityLogDefault = element.Attributes.IsPropertyDefault("SynchronizationEntityLog");
        }

        /// <summary>
        /// Saves to an element of Type "SystemSDTs". The type is checked before anything is
        /// changed.
        /// </summary>
        internal void SaveTo(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            if (element.Type != "SystemSDTs")
            {
                throw new Artech.Packages.Patterns.PatternInstanceException(
                    String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'",
                        this.GetType().FullName, "SystemSDTs"));
            }

            element.Initialize();

            // Marker set around the single write and silently reset afterwards.
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

            // Written only if the entity log was changed or loaded as non-default and is not null.
            // Otherwise the element carries no value for it.
            SaveAttribute(element, "SynchronizationEntityLog", m_SynchronizationEntityLog, m_IsSynchronizationEntityLogDefault);

            InternalPath = element.InternalPath;

            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        /// <summary>
        /// Same write rule as in the other classes: non-default and non-null values only.
        /// </summary>
        private void SaveAttribute(Artech.Packages.Patterns.Objects.PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if ((isAttDefault == false) && (attValue != null))
            {
                element.Attributes[attName] = attValue;
            }
        }


        /// <summary>
        /// The copied value goes through the setter, so the clone treats it as non-default. Parent,
        /// InternalPath and the element name are not copied.
        /// </summary>
        public SettingsSystemSDTsElement Clone()
        {
            return new SettingsSystemSDTsElement()
            {
                SynchronizationEntityLog = this.SynchronizationEntityLog,
            };
        }

        IPXSynchronizationSettingsElement IPXSynchronizationSettingsElement.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// No children: an empty path returns this object, and any other path throws a
        /// PatternInstanceException naming its first entry.
        /// </summary>
        internal object GetElement(List<string> path)
        {
            if (path.Count == 0)
            {
                return this;
            }

            string nextChildName = path[0];

            throw new Artech.Packages.Patterns.PatternInstanceException(
                String.Format("Child '{0}' not found in '{1}'.", nextChildName, this.GetType()));
        }

        /// <summary>
        /// Fixed display label.
        /// </summary>
        public override string ToString()
        {
            return "System SDT Names";
        }
    }
}
