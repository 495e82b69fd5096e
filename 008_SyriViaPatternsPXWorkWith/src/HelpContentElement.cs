/*
 * Holds one help content entry belonging to a HelpParagraphElement: a string value and a language,
 * each with a flag telling whether it still holds its default. The language is kept as a KB object
 * reference and is turned into a Language object only when Language is first read, which needs the
 * parent chain to reach a PXWorkWithInstance and its model. LoadFrom and SaveTo move both values
 * to and from a HelpContent PatternInstanceElement, writing only explicitly set values, and
 * storing the reference rather than the object.
 */
using System;
using System.Collections.Generic;

using Artech.Architecture.Common.Objects;
using Artech.Common.Properties;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXWorkWith
{
    public class HelpContentElement : IPXWorkWithInstanceElement
	{
		protected string m_ElementName;
	    
		// Attributes value holders.
		private string m_Value;
		private bool m_IsValueDefault;
		private Language m_Language;
		/// <summary>
		/// Persisted form of the language; m_Language is a cache filled from it on demand.
		/// </summary>
		private KBObjectReference m_LanguageReference;
		private bool m_IsLanguageDefault;

		public HelpContentElement()
		{
			Initialize();
		}

		public void Initialize()
		{
	        m_ElementName = "<Unknown>";
            m_Value = "";
            m_IsValueDefault = true;
            m_Language = null;
            m_LanguageReference = null;
            m_IsLanguageDefault = true;
		}

        /// <summary>
        /// Casts the typed parent to the interface to reach its Instance, so Parent must be set
        /// first.
        /// </summary>
        public PXWorkWithInstance Instance
        {
            get { return ((IPXWorkWithInstanceElement)Parent).Instance; }
        }

		// Parent object.
		private HelpParagraphElement m_Parent;
        public HelpParagraphElement Parent
        {
            get { return m_Parent; }
            internal set { m_Parent = value; }
        }

        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
        {
            get { return Parent; }
        }

		internal string ElementName
		{
			get { return m_ElementName; }
		}

		public string Value
		{
            get { return m_Value; }
			set
			{
                m_Value = value;
				m_IsValueDefault = false;
			}
		}

		public Language Language
		{
			get
			{
                // Resolves the stored reference against the instance model on first read and
                // caches the result; if the lookup gives null, the next read tries again.
                if (m_Language == null && m_LanguageReference != null)
                {
                    m_Language = (Language)m_LanguageReference.GetKBObject(this.Instance.Model);
                }

                return m_Language;
			}
			set
			{
				m_Language = value;
                // Keeps the reference in step with the object, because SaveTo writes only the
                // reference; assigning null clears both.
                m_LanguageReference = (value != null) ? new KBObjectReference(value) : null;
				m_IsLanguageDefault = false;
			}
		}

		public string LanguageName
		{
			get
			{
				// Null when no language is set or the reference does not resolve.
				return (this.Language != null) ? this.Language.Name : null;
			}
		}

        // Internal path to create context menus for elements.
        private string m_InternalPath;
        public string InternalPath
        {
            get { return m_InternalPath; }
            internal set { m_InternalPath = value; }
        }

		internal void LoadFrom(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

            // Assigned before the type check, so a rejected element still sets this path.
            this.InternalPath = element.InternalPath;

            if (element.Type != "HelpContent")
			{
                throw new PatternInstanceException(String.Format(
                    "Objects of class '{0}' can only be loaded from elements of type '{1}'", 
                    this.GetType().FullName, "HelpContent"));
			}

            // Start from scratch and load values from the specified element.
            this.Initialize(); 

            m_ElementName = element.Name;

            m_Value = element.Attributes.GetPropertyValue<string>("value");
            m_IsValueDefault = element.Attributes.IsPropertyDefault("value");
            // Defer the loading of Language until we are sure the model is available.
            m_LanguageReference = element.Attributes.
                GetPropertyValue<KBObjectReference>("languageReference");
            m_IsLanguageDefault = element.Attributes.IsPropertyDefault("languageReference");
		}

        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            if (element.Type != "HelpContent")
            {
                throw new PatternInstanceException(String.Format(
                    "Objects of class '{0}' can only be saved to elements of type '{1}'", 
                    this.GetType().FullName, "HelpContent"));
            }
            // Start from scratch, so any value not to be serialized gets removed.
            element.Initialize(); 

            // This is to prevent save events fired by silenced changes.
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

  			SaveAttribute(element, "value", m_Value, m_IsValueDefault);
			// The language is saved as its reference; a language never set, or set to null, writes
			// nothing.
			SaveAttribute(element, "languageReference", m_LanguageReference, m_IsLanguageDefault);

            this.InternalPath = element.InternalPath;
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if (!isAttDefault && attValue != null)
            {
                element.Attributes[attName] = attValue;
            }
        }

		/// <summary>
		/// Reading this.Language resolves a pending reference, so cloning an element that was
		/// loaded but not yet read needs its Parent chain in place. The setters mark both values as
		/// explicitly set in the clone.
		/// </summary>
		public HelpContentElement Clone()
		{
			HelpContentElement clone = new HelpContentElement();
			
			clone.Value = this.Value;
			clone.Language = this.Language;
            
            return clone;
		}

        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
        {
            return this.Clone();
        }

        /// <summary>
        /// Content entries have no children, so any non-empty path throws, naming its first
        /// segment.
        /// </summary>
        internal object GetElement(List<string> path)
        {
            if (path.Count == 0)
            {
                return this;
            }

            string childName = path[0];
            throw new PatternInstanceException(String.Format(
                "Child '{0}' not found in '{1}'.", childName, this.GetType()));
        }

        public override string ToString()
        {
            return "HelpContent";
        }
	}
}
