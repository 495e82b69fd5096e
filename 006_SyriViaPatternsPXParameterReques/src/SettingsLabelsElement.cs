/*
 * Holds the label texts of a parameter request pattern (prompt, previous and next tab captions and
 * the combo selection text) and moves them to and from a pattern instance element of type Labels.
 * Every text has a flag recording whether it is still default. The setters clear that flag,
 * LoadFrom copies both the text and the flag from the element, and SaveTo writes only the texts
 * whose flag is cleared and whose value is not null. The parent settings object supplies Settings,
 * and the element has no children for path lookups.
 */
using System;
using System.Collections.Generic;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Udm.Framework;
using Artech.Common.Helpers;
using SyriVia.Patterns.PXTools;
using Artech.Architecture.UI.Framework.Packages;
using Artech.Common;

namespace SyriVia.Patterns.PXParameterRequest
{
    public class SettingsLabelsElement : IPXParameterRequestSettingsElement
    {
        #region Attributes And Properties

        /// <summary>
        /// Starts as "&lt;Unknown&gt;" and is taken from the element's Name during LoadFrom.
        /// </summary>
        protected string m_ElementName;

        /// <summary>
        /// Each text is paired with a default flag. Only a cleared flag lets SaveTo write the text.
        /// </summary>
        private string m_Prompt;
        private bool m_IsPromptDefault;

        private string m_PreviousTab;
        private bool m_IsPreviousTabDefault;

        private string m_NextTab;
        private bool m_IsNextTabDefault;

        private string m_SelectComboAction;
        private bool m_IsSelectComboActionDefault;

        private PXParameterRequestSettings m_Parent;

        private string m_InternalPath;

        public SettingsLabelsElement()
        {
            this.Initialize();
        }

        /// <summary>
        /// Sets the initial captions and marks all four as default. For example, a fresh object
        /// keeps NextTab = "Next Tab" with its flag true, so SaveTo writes no NextTab attribute.
        /// </summary>
        public void Initialize()
        {
            m_ElementName = "<Unknown>";

            m_Prompt = "";
            m_IsPromptDefault = true;

            m_PreviousTab = "Previous Tab";
            m_IsPreviousTabDefault = true;

            m_NextTab = "Next Tab";
            m_IsNextTabDefault = true;

            m_SelectComboAction = "Select...";
            m_IsSelectComboActionDefault = true;
        }

        /// <summary>
        /// Delegates to the parent through the interface. If Parent is null, reading this property
        /// throws NullReferenceException.
        /// </summary>
        public PXParameterRequestSettings Settings
        {
            get { return ((IPXParameterRequestSettingsElement)this.Parent).Settings; }
        }

        public PXParameterRequestSettings Parent
        {
            get { return m_Parent; }
            internal set { m_Parent = value; }
        }

        /// <summary>
        /// Explicit interface implementation that exposes the same parent to code working only with
        /// IPXParameterRequestSettingsElement.
        /// </summary>
        IPXParameterRequestSettingsElement IPXParameterRequestSettingsElement.Parent
        {
            get { return this.Parent; }
        }

        internal string ElementName
        {
            get { return m_ElementName; }
        }

        public string Prompt
        {
            get { return m_Prompt; }
            // Clears the default flag on any assignment. For example, Prompt = "" is then written
            // by SaveTo, because an empty string is not null.
            set
            {
                m_Prompt = value;
                m_IsPromptDefault = false;
            }
        }

        public string PreviousTab
        {
            get { return m_PreviousTab; }
            set
            {
                m_PreviousTab = value;
                m_IsPreviousTabDefault = false;
            }
        }

        public string NextTab
        {
            get { return m_NextTab; }
            set
            {
                m_NextTab = value;
                m_IsNextTabDefault = false;
            }
        }

        public string SelectComboAction
        {
            get { return m_SelectComboAction; }
            set
            {
                m_SelectComboAction = value;
                m_IsSelectComboActionDefault = false;
            }
        }

        public string InternalPath
        {
            get { return m_InternalPath; }
            internal set { m_InternalPath = value; }
        }

        /// <summary>
        /// Only elements typed "Labels" are accepted; any other type raises
        /// PatternInstanceException. Each of the four texts is read together with its default
        /// state, so the object mirrors which captions the element has explicitly set.
        /// </summary>
        internal void LoadFrom(PatternInstanceElement element)
        {
            InternalPath = element.InternalPath;

            if (element == null) throw new ArgumentNullException("element");
            if (element.Type != "Labels") throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "Labels"));

            Initialize();
            m_ElementName = element.Name;
            m_Prompt = element.Attributes.GetPropertyValue<string>("Prompt");
            m_IsPromptDefault = element.Attributes.IsPropertyDefault("Prompt");
            m_PreviousTab = element.Attributes.GetPropertyValue<string>("PreviousTab");
            m_IsPreviousTabDefault = element.Attributes.IsPropertyDefault("PreviousTab");
            m_NextTab = element.Attributes.GetPropertyValue<string>("NextTab");
            m_IsNextTabDefault = element.Attributes.IsPropertyDefault("NextTab");
            m_SelectComboAction = element.Attributes.GetPropertyValue<string>("SelectComboAction");
            m_IsSelectComboActionDefault = element.Attributes.IsPropertyDefault("SelectComboAction");
        }

        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null) throw new ArgumentNullException("element");
            if (element.Type != "Labels") throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "Labels"));

            // The element is initialized before writing, and the serializing property is set for
            // the duration of the attribute writes. It is silently reset at the end, after
            // InternalPath has been copied back.
            element.Initialize();
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
            SaveAttribute(element, "Prompt", m_Prompt, m_IsPromptDefault);
            SaveAttribute(element, "PreviousTab", m_PreviousTab, m_IsPreviousTabDefault);
            SaveAttribute(element, "NextTab", m_NextTab, m_IsNextTabDefault);
            SaveAttribute(element, "SelectComboAction", m_SelectComboAction, m_IsSelectComboActionDefault);

            // Records the element's path after saving, so this object reports where it was last
            // written.
            this.InternalPath = element.InternalPath;

            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        /// <summary>
        /// Skips default values and null values; only an explicitly assigned, non-null text reaches
        /// the element's attributes.
        /// </summary>
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if (!isAttDefault)
            {
                if (attValue != null) element.Attributes[attName] = attValue;
            }
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Copies the four texts through the setters, which leaves every default flag on the copy
        /// cleared. A SaveTo from the copy therefore writes all four captions, including ones that
        /// equal the initial text. Parent, ElementName and InternalPath are not carried over.
        /// </summary>
        public SettingsLabelsElement Clone()
        {
            return new SettingsLabelsElement()
            {
                Prompt = this.Prompt,
                PreviousTab = this.PreviousTab,
                NextTab = this.NextTab,
                SelectComboAction = this.SelectComboAction
            };
        }

        IPXParameterRequestSettingsElement IPXParameterRequestSettingsElement.Clone()
        {
            return this.Clone();
        }

        #endregion

        #region Get/Set Element Path

        /// <summary>
        /// With an empty path this object is the target. It has no child elements, so any other
        /// path throws PatternInstanceException that names the first segment.
        /// </summary>
        internal object GetElement(List<string> path)
        {
            if (path.Count == 0) return this;
            string childName = path[0];

            throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, this.GetType()));
        }

        #endregion

        /// <summary>
        /// Constant display text for this element.
        /// </summary>
        public override string ToString()
        {
            return "Labels";
        }
    }
}
