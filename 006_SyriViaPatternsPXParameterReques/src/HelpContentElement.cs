/*
 * Represents one help-content entry of a parameter-request pattern instance: a text value, a
 * language and a list of documentation contents. Each attribute is paired with a flag that records
 * whether it still holds its default. LoadFrom fills the object from a PatternInstanceElement of
 * type "HelpContent". SaveTo writes it back, emitting only attributes whose flag is false.
 * GetElement resolves a list of path segments to this object, to its documentation list or to one
 * content inside it. Parent must be set before Instance is read, because Instance is taken from
 * the parent.
 */
using System;
using System.Collections.Generic;
using Artech.Common.Collections;
using Artech.Common.Diagnostics;
using Artech.Common.Properties;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXParameterRequest
{
	public class HelpContentElement : IPXParameterRequestInstanceElement
	{
        /// <summary>
        /// Named string values for Language; Initialize assigns the same text as English as the
        /// default.
        /// </summary>
        public static class LanguageValue
        {
            public const string English = "English";
            public const string Italian = "Italian";
            public const string Portuguese = "Portuguese";
            public const string SimplifiedChinese = "SimplifiedChinese";
            public const string Spanish = "Spanish";
            public const string TraditionalChinese = "TraditionalChinese";
        }

       /// <summary>
       /// Name of the pattern element this object was loaded from; it stays "&lt;Unknown&gt;" until
       /// LoadFrom runs.
       /// </summary>
       protected string  m_ElementName;
        private string  m_Value;
        /// <summary>
        /// Each Is...Default flag is true while its value has not been assigned through a setter,
        /// or was default in the loaded element; SaveTo skips attributes whose flag is true.
        /// </summary>
        private bool m_IsValueDefault;
        private string  m_Language;
        private bool m_IsLanguageDefault;
        private DocumentationElement  m_Documentation;

        private HelpParagraphElement  m_Parent;

        private string m_InternalPath;

        public HelpContentElement()
        {
            Initialize();
        }

        /// <summary>
        /// Resets values and flags and creates a fresh documentation list whose parent is this
        /// object. m_Parent and m_InternalPath are left untouched.
        /// </summary>
        public void  Initialize()
        {
            m_ElementName = "<Unknown>";

            m_Value = "";
            m_IsValueDefault = true;
            m_Language = "English";
            m_IsLanguageDefault = true;
            m_Documentation = new DocumentationElement();
            m_Documentation.Parent = this;
            m_Documentation.ElementName = "documentation";
        }

        public PXParameterRequestInstance  Instance
        {
            // Reads through Parent, so reading it while Parent is null throws
            // NullReferenceException.
            get { return Parent.Instance; }
        }

        public HelpParagraphElement  Parent
        {
            get { return m_Parent; }
            internal set { m_Parent = value; }
        }
        IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Parent
        {
            get { return Parent; }
        }

        internal string  ElementName
        {
            get { return m_ElementName; }
        }

        public string Value
        {
            get { return m_Value; }
            // Any assignment, even of the current value, clears the default flag, so SaveTo will
            // write the attribute.
            set
            {
                m_Value = value;
                m_IsValueDefault = false;
            }
        }

        public string Language
        {
            get { return m_Language; }
            set
            {
                m_Language = value;
                m_IsLanguageDefault = false;
            }
        }

        public DocumentationElement  Documentation
        {
            get { return m_Documentation; }
        }

        /// <summary>
        /// Appends a new empty documentation content and returns it for the caller to fill.
        /// </summary>
        public DocumentationContentElement  AddDocumentationContent()
        {
            DocumentationContentElement  result = new DocumentationContentElement();
            m_Documentation.Add(result);
            return result;
        }

        public string InternalPath
        {
            get { return m_InternalPath; }
            internal set { m_InternalPath = value; }
        }

        /// <summary>
        /// Reads the "value" and "language" attributes together with whether each is default. It
        /// then rebuilds documentation from each child of a "documentation" child; children with
        /// other names are ignored. Throws PatternInstanceException when the element type is not
        /// "HelpContent".
        /// </summary>
        internal void  LoadFrom(PatternInstanceElement element)
        {
            InternalPath = element.InternalPath;
            if (element == null) { throw new System.ArgumentNullException("element"); }
            if (element.Type != "HelpContent")
            {
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "HelpContent"));
            }
            // Runs before reading so loaded contents go into an empty documentation list instead
            // of being appended to earlier ones.
            Initialize();
            m_ElementName = element.Name;
            m_Value = element.Attributes.GetPropertyValue<string>("value");
            m_IsValueDefault = element.Attributes.IsPropertyDefault("value");
            m_Language = element.Attributes.GetPropertyValue<string>("language");
            m_IsLanguageDefault = element.Attributes.IsPropertyDefault("language");

            foreach (PatternInstanceElement childElement in element.Children)
            {
                switch (childElement.Name)
                {
                    case "documentation":
                        foreach (PatternInstanceElement childContentElement in childElement.Children)
                        {
                            DocumentationContentElement  childContent = new DocumentationContentElement();
                            childContent.LoadFrom(childContentElement);
                            Documentation.Add(childContent);
                        }
                        break;
                }
            }
        }

        internal void  SaveTo(PatternInstanceElement element)
        {
            if (element == null) { throw new System.ArgumentNullException("element"); }
            if (element.Type != "HelpContent")
            {
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "HelpContent"));
            }
            // Clears the target so attributes and children from an earlier save do not survive.
            element.Initialize();
            // The serializing marker is set silently before the writes and reset silently at the
            // end of the method.
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
            SaveAttribute(element, "value", m_Value, m_IsValueDefault);
            SaveAttribute(element, "language", m_Language, m_IsLanguageDefault);

            if (m_Documentation != null)
            {
                // The "documentation" node is created only when there is content. With an empty
                // list the loop below runs zero times and never looks up the missing child.
                if (m_Documentation.Count > 0)
                {
                    element.Children.AddNewElement("documentation");
                };
                foreach (DocumentationContentElement  documentationContent in Documentation)
                {
                    // Contents are saved as documentation/content in list order, which is the
                    // order GetElement indexes.
                    PatternInstanceElement  childElement = element.Children["documentation"].Children.AddNewElement("content");
                    documentationContent.SaveTo(childElement);
                }
            }
            // Taken from the target after writing so the path matches the element just saved.
            InternalPath = element.InternalPath;
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        /// <summary>
        /// Writes an attribute only when it was explicitly set and is not null; otherwise the
        /// freshly initialized target keeps its own default.
        /// </summary>
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if ((!isAttDefault) && (attValue != null))
            {
                element.Attributes[attName] = attValue;
            }
        }

        /// <summary>
        /// Values are copied through the setters, so on the clone every attribute is marked
        /// non-default, even one that was default here. Documentation contents are cloned one by
        /// one. ElementName, Parent and InternalPath are not copied.
        /// </summary>
        public HelpContentElement  Clone()
        {
            HelpContentElement  result = new HelpContentElement();
            result.Value = Value;
            result.Language = Language;

            foreach (DocumentationContentElement  childContent in Documentation)
            {
                result.Documentation.Add(childContent.Clone());
            }
            return result;
        }

        IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Removes segments from the front of the list, so the caller's list is changed. An empty
        /// path returns this. A first segment that parses to "documentation" followed by one that
        /// parses to "content" with index 2 returns Documentation[2].GetElement with the remaining
        /// segments.
        /// </summary>
        internal object GetElement(List<string> path)
        {
            if (path.Count == 0) { return this; }
            string childName = null;
            int childIndex;
            PXParameterRequestInstance.ParseChildPath(path[0], out childName, out childIndex);
            path.RemoveAt(0);
            switch (childName)
            {
                case "documentation":
                    // A path that ends at "documentation" returns the whole list.
                    if (path.Count == 0)
                    {
                        return Documentation;
                    }
                    string childName_0 = null;
                    int childIndex_0;
                    PXParameterRequestInstance.ParseChildPath(path[0], out childName_0, out childIndex_0);
                    if (childName_0 != "content")
                    {
                        throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName + "/" + childName_0, GetType()));
                    }
                    path.RemoveAt(0);
                    // An index outside 0 to Count-1 gives null rather than an exception.
                    if ((Documentation != null) && (childIndex_0 >= 0) && (childIndex_0 < Documentation.Count))
                    {
                        return Documentation[childIndex_0].GetElement(path);
                    }
                    return null;
            }
            // Any first segment other than "documentation" is rejected.
            throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, GetType()));
        }

        public override string ToString()
        {
            return "HelpContent";
        }
	}   
}
