/*
 * Two leaf nodes of a pattern settings tree, each holding help content: one pairs a language with
 * a text value, the other pairs a language with a web panel. Each class reads its data from, and
 * writes it back to, a PatternInstanceElement whose Type must match. KB objects are kept as
 * KBObjectReference values and turned into objects only when first read, through the Settings
 * model reached via Parent, so Parent must be set before those getters run. Default flags record
 * whether a property was explicitly given a value, and SaveTo writes an attribute only when its
 * flag is false and its value is non-null.
 */
using System;
using System.Collections.Generic;

using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Objects;
using Artech.Architecture.UI.Framework.Services;
using Artech.Packages.Patterns; using Artech.Packages.Patterns.Objects;
using Artech.Udm.Framework;
using Artech.Patterns.WorkWithDevices.Objects;

namespace SyriVia.Patterns.PXWorkWith
{
    /// <summary>
    /// Help content entry holding a language and a plain string value, bound to pattern elements of
    /// type "HelpContent".
    /// </summary>
    public class SettingsHelpContentElement : IPXWorkWithSettingsElement
    {
        #region [Class-wide Stuff]

        #region Initializing

        #region Constructors
        /// <summary>
        /// Calls Initialize so a new instance starts with default flags true and an empty Value.
        /// </summary>
        public SettingsHelpContentElement()
        {
            Initialize();
        }
        #endregion

        #region Initialize
        /// <summary>
        /// Resets every stored field to its default, including the cached Language object and name.
        /// LoadFrom calls it too, so data from an earlier load cannot linger.
        /// </summary>
        public void Initialize()
        {
            m_ElementName = "<Unknown>";
            m_Language = null;
            m_LanguageReference = null;
            m_LanguageName = null;
            m_IsLanguageDefault = true;
            m_Value = "";
            m_IsValueDefault = true;
        }
        #endregion

        #endregion

        #region Models

        #region Settings
        /// <summary>
        /// Delegates to Parent, so it throws a NullReferenceException while Parent is null. The
        /// lazy Language and LanguageName getters depend on it.
        /// </summary>
        public PXWorkWithSettings Settings
        {
            get
            {
                return Parent.Settings;
            }
        }
        #endregion

        #region Parent
        private IPXWorkWithSettingsElement m_Parent;
        /// <summary>
        /// Settable only inside the assembly, so the owning element wires it up. The explicit
        /// interface member below returns the same object.
        /// </summary>
        public IPXWorkWithSettingsElement Parent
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
        IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Parent
        {
            get
            {
                return Parent;
            }
        }
        #endregion

        #endregion

        #region Data Store

        #region ElementName
        protected string m_ElementName;
        internal string ElementName
        {
            get
            {
                return m_ElementName;
            }
        }
        #endregion

        #region Language
        private Language m_Language;
        private KBObjectReference m_LanguageReference;
        /// <summary>
        /// The getter resolves the stored reference against Settings.Model on first access and
        /// caches the object. Later calls return the cache until Initialize or the setter replaces
        /// it.
        /// </summary>
        public Language Language
        {
            get
            {
                if (m_Language == null && m_LanguageReference != null)
                {
                    m_Language = (Language)(m_LanguageReference.GetKBObject(Settings.Model));
                }

                return m_Language;
            }
            // Keeps the object, its reference and its name in step, and marks the language as
            // explicitly set even when null is assigned.
            set
            {
                m_Language = value;
                // The reference is what SaveTo writes, so assigning an object must also rebuild
                // it.
                m_LanguageReference = value != null ? new KBObjectReference(value) : null;
                m_LanguageName = value != null ? value.Name : null;
                m_IsLanguageDefault = false;
            }
        }
        #endregion

        #region LanguageName
        private string m_LanguageName;
        /// <summary>
        /// Resolves only the name from the reference, without loading the Language object, and
        /// caches it.
        /// </summary>
        public string LanguageName
        {
            get
            {
                if (m_LanguageName == null && m_LanguageReference != null)
                {
                    m_LanguageName = m_LanguageReference.GetName(Settings.Model);
                }

                return m_LanguageName;
            }
        }
        #endregion

        /// <summary>
        /// True until the setter runs or LoadFrom reads a non-default "Language" property; while
        /// true, SaveTo skips the language.
        /// </summary>
        private bool m_IsLanguageDefault;

        #region Value
        private string m_Value;
        /// <summary>
        /// Any assignment clears the default flag, even an empty string, so that value is saved
        /// unless it is null.
        /// </summary>
        public string Value
        {
            get
            {
                return m_Value;
            }
            set
            {
                m_Value = value;
                m_IsValueDefault = false;
            }
        }
        #endregion

        private bool m_IsValueDefault;

        #endregion

        #region Internal Structure

        #region InternalPath
        private string m_InternalPath;
        /// <summary>
        /// Mirrors the path of the pattern element this object was last loaded from or saved to.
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
        #endregion

        #endregion

        #region Load and Save Settings

        #region LoadFrom
        /// <summary>
        /// Checks the element type, resets the object, then copies the name, the language
        /// reference, the text value and both default flags. The Language object itself is not
        /// loaded here; the getter resolves it on first use.
        /// </summary>
        internal void LoadFrom(PatternInstanceElement element)
        {
            InternalPath = element.InternalPath;

            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            else
            {
                if (element.Type != "HelpContent")
                {
                    throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "HelpContent"));
                }

                // Clearing first drops any cached Language and LanguageName from a previous load,
                // so they are derived again from the new reference.
                Initialize();

                m_ElementName = element.Name;
                // Only the reference is read; m_Language stays null until the Language getter
                // resolves it.
                m_LanguageReference = element.Attributes.GetPropertyValue<KBObjectReference>("LanguageReference");
                m_IsLanguageDefault = element.Attributes.IsPropertyDefault("Language");
                
                m_Value = element.Attributes.GetPropertyValue<string>("Value");
                m_IsValueDefault = element.Attributes.IsPropertyDefault("Value");
                
            }
        }
        #endregion

        #region SaveTo
        /// <summary>
        /// Checks the type and reinitializes the element. It then writes the language reference and
        /// value inside a "PatternInstanceElementIsSerializing" marker set with
        /// SilentSetPropertyValue and cleared with SilentResetProperty, and finally records the
        /// element's path.
        /// </summary>
        internal void SaveTo
        (
            PatternInstanceElement element
        )
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            else
            {
                if (element.Type != "HelpContent")
                {
                    throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "HelpContent"));
                }

                element.Initialize();

                element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

                SaveAttribute(element, "LanguageReference", m_LanguageReference, m_IsLanguageDefault);

                SaveAttribute(element, "Value", m_Value, m_IsValueDefault);

                // Update element path.
                InternalPath = element.InternalPath;

                element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
            }
        }

        /// <summary>
        /// Writes an attribute only if it was explicitly set and is non-null. For example, after a
        /// load with a default Value the text is skipped, but after Value = "Hi" the flag is false
        /// and "Hi" is written.
        /// </summary>
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if (!isAttDefault && attValue != null)
            {
                element.Attributes[attName] = attValue;
            }
        }
        #endregion

        #endregion

        #region Other Behaviors

        #region Clone
        /// <summary>
        /// Copies Language and Value through their setters, so both default flags on the copy are
        /// false. Parent, ElementName and InternalPath are not copied. Reading Language here may
        /// resolve the reference through this object's Settings.
        /// </summary>
        public SettingsHelpContentElement Clone()
        {
            SettingsHelpContentElement newCodeElement = new SettingsHelpContentElement();
            newCodeElement.Language = Language;
            newCodeElement.Value = Value;
            return newCodeElement;
        }

        IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Clone()
        {
            return Clone();
        }
        #endregion

        #region GetElement

        /// <summary>
        /// Resolves a relative path within the settings tree. An empty list addresses this element.
        /// Because the element has no children, any remaining segment throws. For example, ["Foo"]
        /// gives "Child 'Foo' not found".
        /// </summary>
        internal object GetElement(List<string> path)
        {
            if (path.Count == 0)
            {
                return this;
            }
            else
            {
                string childName = path[0];

                throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName, this.GetType()));
            }
        }

        #endregion

        #region ToString
        /// <summary>
        /// Returns a fixed label rather than any stored data.
        /// </summary>
        public override string ToString()
        {
            return "HelpContent";
        }
        #endregion

        #endregion

        #endregion
    }

    /// <summary>
    /// Help template entry that pairs a language with a WebPanel KB object, bound to elements of
    /// type "HelpTemplateContent". Both values are stored as references and resolved lazily through
    /// the model.
    /// </summary>
    public class SettingsHelpTemplateContentElement : IPXWorkWithSettingsElement
    {
        #region [Class-wide Stuff]

        #region Initializing

        #region Constructors
        public SettingsHelpTemplateContentElement()
        {
            Initialize();
        }
        #endregion

        #region Initialize
        /// <summary>
        /// Same reset as the text variant, and also clears the WebPanel object, its reference and
        /// its cached name.
        /// </summary>
        public void Initialize()
        {
            m_ElementName = "<Unknown>";
            m_Language = null;
            m_LanguageReference = null;
            m_LanguageName = null;
            m_IsLanguageDefault = true;
            m_Value = null;
            m_ValueReference = null;
            m_ValueName = null;
            m_IsValueDefault = true;
        }
        #endregion

        #endregion

        #region Models

        #region Settings
        /// <summary>
        /// Reaches Settings through the interface view of the typed SettingsHelpElement parent. It
        /// throws a NullReferenceException while Parent is null.
        /// </summary>
        public PXWorkWithSettings Settings
        {
            get
            {
                return ((IPXWorkWithSettingsElement) Parent).Settings;
            }
        }
        #endregion

        #region Parent
        private SettingsHelpElement m_Parent;
        /// <summary>
        /// Typed parent, assigned by code inside the assembly; the explicit interface member below
        /// exposes it as IPXWorkWithSettingsElement.
        /// </summary>
        public SettingsHelpElement Parent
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
        IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Parent
        {
            get
            {
                return Parent;
            }
        }
        #endregion

        #endregion

        #region Data Store

        #region ElementName
        protected string m_ElementName;
        internal string ElementName
        {
            get
            {
                return m_ElementName;
            }
        }
        #endregion

        #region Language
        private Language m_Language;
        private KBObjectReference m_LanguageReference;
        /// <summary>
        /// Resolved from m_LanguageReference against Settings.Model on first read and cached; the
        /// setter rebuilds the reference and name and clears the default flag.
        /// </summary>
        public Language Language
        {
            get
            {
                if (m_Language == null && m_LanguageReference != null)
                {
                    m_Language = (Language)(m_LanguageReference.GetKBObject(Settings.Model));
                }

                return m_Language;
            }
            set
            {
                m_Language = value;
                m_LanguageReference = value != null ? new KBObjectReference(value) : null;
                m_LanguageName = value != null ? value.Name : null;
                m_IsLanguageDefault = false;
            }
        }
        #endregion

        #region LanguageName
        private string m_LanguageName;
        public string LanguageName
        {
            get
            {
                if (m_LanguageName == null && m_LanguageReference != null)
                {
                    m_LanguageName = m_LanguageReference.GetName(Settings.Model);
                }

                return m_LanguageName;
            }
        }
        #endregion

        private bool m_IsLanguageDefault;

        #region Value
        private WebPanel m_Value;
        private KBObjectReference m_ValueReference;
        /// <summary>
        /// The getter resolves the reference on first access and casts the result to WebPanel. The
        /// setter rebuilds the reference and name from the assigned panel and marks the value as
        /// explicitly set, even when null is assigned.
        /// </summary>
        public WebPanel Value
        {
            get
            {
                if (m_Value == null && m_ValueReference != null)
                {
                    m_Value = (WebPanel) (m_ValueReference.GetKBObject(Settings.Model));
                }

                return m_Value;
            }
            set
            {
                m_Value = value;
                m_ValueReference = value != null ? new KBObjectReference(value) : null;
                m_ValueName = value != null ? value.Name : null;
                m_IsValueDefault = false;
            }
        }
        #endregion

        #region ValueName
        private string m_ValueName;
        /// <summary>
        /// Returns the panel name from the reference without loading the WebPanel, caching it after
        /// the first lookup.
        /// </summary>
        public string ValueName
        {
            get
            {
                if (m_ValueName == null && m_ValueReference != null)
                {
                    m_ValueName = m_ValueReference.GetName(Settings.Model);
                }

                return m_ValueName;
            }
        }
        #endregion

        /// <summary>
        /// While true, SaveTo leaves "ValueReference" unwritten.
        /// </summary>
        private bool m_IsValueDefault;

        #endregion

        #region Internal Structure

        #region InternalPath
        private string m_InternalPath;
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
        #endregion

        #endregion

        #region Load and Save Settings

        #region LoadFrom
        /// <summary>
        /// Same flow as the text variant, but the value is read as a "ValueReference" KB reference
        /// rather than a string. Both objects are resolved only when their getters are first used.
        /// </summary>
        internal void LoadFrom(PatternInstanceElement element)
        {
            InternalPath = element.InternalPath;

            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            else
            {
                if (element.Type != "HelpTemplateContent")
                {
                    throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "HelpTemplateContent"));
                }

                Initialize();

                m_ElementName = element.Name;
                m_LanguageReference = element.Attributes.GetPropertyValue<KBObjectReference>("LanguageReference");
                m_IsLanguageDefault = element.Attributes.IsPropertyDefault("Language");

                m_ValueReference = element.Attributes.GetPropertyValue<KBObjectReference>("ValueReference");
                m_IsValueDefault = element.Attributes.IsPropertyDefault("Value");
                
            }
        }
        #endregion

        #region SaveTo
        /// <summary>
        /// Writes only the two references, never the resolved objects, following the same skip rule
        /// in SaveAttribute and the same serializing marker and path update as the text variant.
        /// </summary>
        internal void SaveTo
        (
            PatternInstanceElement element
        )
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            else
            {
                if (element.Type != "HelpTemplateContent")
                {
                    throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "HelpTemplateContent"));
                }

                element.Initialize();

                element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

                SaveAttribute(element, "LanguageReference", m_LanguageReference, m_IsLanguageDefault);

                SaveAttribute(element, "ValueReference", m_ValueReference, m_IsValueDefault);


                // Update element path.
                InternalPath = element.InternalPath;

                element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
            }
        }

        /// <summary>
        /// Same rule as the text variant: it writes only when the value was explicitly set and the
        /// reference is non-null.
        /// </summary>
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if (!isAttDefault && attValue != null)
            {
                element.Attributes[attName] = attValue;
            }
        }
        #endregion

        #endregion

        #region Other Behaviors

        #region Clone
        /// <summary>
        /// Reading Value resolves the WebPanel, which may go through Settings, and the setter on
        /// the copy builds a fresh reference from it. Both flags end up false, and Parent,
        /// ElementName and InternalPath are not copied.
        /// </summary>
        public SettingsHelpTemplateContentElement Clone()
        {
            SettingsHelpTemplateContentElement newCodeElement = new SettingsHelpTemplateContentElement();
            newCodeElement.Language = Language;
            newCodeElement.Value = Value;
            return newCodeElement;
        }

        IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Clone()
        {
            return Clone();
        }
        #endregion

        #region GetElement

        /// <summary>
        /// A leaf in path navigation: an empty path returns this element, and any segment left over
        /// throws a PatternInstanceException naming it.
        /// </summary>
        internal object GetElement(List<string> path)
        {
            if (path.Count == 0)
            {
                return this;
            }
            else
            {
                string childName = path[0];

                throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName, this.GetType()));
            }
        }

        #endregion

        #region ToString
        /// <summary>
        /// The label differs from the "HelpTemplateContent" type string that LoadFrom and SaveTo
        /// check.
        /// </summary>
        public override string ToString()
        {
            return "TemplateContent";
        }
        #endregion

        #endregion

        #endregion
    }
}
