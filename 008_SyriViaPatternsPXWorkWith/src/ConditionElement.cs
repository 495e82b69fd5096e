/*
 * Models one condition in a pattern instance tree: a string value plus a list of documentation
 * entries, converted to and from a PatternInstanceElement of type "Condition". LoadFrom rebuilds
 * the object from the element's "value" attribute and its "documentation" children. SaveTo writes
 * them back, and writes the value only when it was set explicitly. The owning ConditionsElement
 * sets Parent when the condition enters its collection, and Instance relies on that link to climb
 * to the root. GetElement resolves a path of child segments below this node and consumes the path
 * list as it goes.
 */
using System;
using System.Collections.Generic;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using System.Xml.XPath;
using Artech.Common.Properties;
using Artech.Common.Collections;

namespace SyriVia.Patterns.PXWorkWith
{
    public class ConditionElement : IPXWorkWithInstanceElement
    {
        /// <summary>
        /// Stays "&lt;Unknown&gt;" until LoadFrom copies the source element's name. SaveTo does not
        /// write it back.
        /// </summary>
        protected string m_ElementName;

        private string m_Value;
        /// <summary>
        /// True until the value is assigned through Value or loaded as non-default. While it is
        /// true, SaveTo leaves the "value" attribute out.
        /// </summary>
        private bool m_IsValueDefault;
        private DocumentationElement m_Documentation;		// Contains elements of type DocumentationContent

        /// <summary>
        /// Set by the owning ConditionsElement when this condition is added to its collection. It
        /// stays null for a standalone or cloned condition until then.
        /// </summary>
        private ConditionsElement m_Parent;
        /// <summary>
        /// Copied from whichever element was last passed to LoadFrom or SaveTo.
        /// </summary>
        private string m_InternalPath;

        public ConditionElement()
        {
            Initialize();
        }
        /// <summary>
        /// Assigns through the Value setter, so the value counts as explicitly set. SaveTo will
        /// write it even when it is an empty string.
        /// </summary>
        public ConditionElement(string value)
        {
            Initialize();
            Value = value;
        }

        /// <summary>
        /// Resets the value, the default flag, the element name and the documentation list. Parent
        /// and InternalPath keep their values. LoadFrom calls this so a reload starts from an empty
        /// state.
        /// </summary>
        public void Initialize()
        {
            m_ElementName = "<Unknown>";
            m_Value = "";
            m_IsValueDefault = true;
            m_Documentation = new DocumentationElement();
            // Links the documentation node back to this condition as its parent.
            m_Documentation.Parent = this;
            m_Documentation.ElementName = "documentation";
        }

        public PXWorkWithInstance Instance
        {
            // Delegates up the chain through the parent list's Instance. It needs Parent to be
            // set, otherwise the cast result is null and reading Instance fails.
            get { return ((IPXWorkWithInstanceElement)this.Parent).Instance; }
        }

        public ConditionsElement Parent
        {
            get { return m_Parent; }
            internal set { m_Parent = value; }
        }

        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
        {
            get { return this.Parent; }
        }

        internal string ElementName
        {
            get { return this.m_ElementName; }
        }

        public string Value
        {
            get { return this.m_Value; }
            // Any assignment clears the default flag, even of an unchanged or empty string.
            set { this.m_Value = value; this.m_IsValueDefault = false; }
        }

        public DocumentationElement Documentation
        {
            get { return this.m_Documentation; }
        }

        /// <summary>
        /// The new entry is added to the documentation list before it is returned, so callers fill
        /// it in place.
        /// </summary>
        public DocumentationContentElement AddDocumentationContent()
        {
            DocumentationContentElement documentationContentElement = new DocumentationContentElement();
            this.m_Documentation.Add(documentationContentElement);
            return documentationContentElement;
        }
        public string InternalPath
        {
            get { return m_InternalPath; }
            internal set { m_InternalPath = value; }
        }

        /// <summary>
        /// Checks the element type, resets this object, then reads the name, the "value" attribute
        /// and its default state. Each child of a "documentation" child becomes one content entry;
        /// children with other names are skipped.
        /// </summary>
        internal void LoadFrom(PatternInstanceElement element)
        {
            this.InternalPath = element.InternalPath;
            if (element == null)
                throw new ArgumentNullException("element");

            if (element.Type != "Condition")
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "Condition"));

            this.Initialize();

            this.m_ElementName = element.Name;

            // The fields are written directly rather than through Value. This way the default flag
            // mirrors the stored attribute instead of being forced to false.
            this.m_Value = element.Attributes.GetPropertyValue<string>("value");
            this.m_IsValueDefault = element.Attributes.IsPropertyDefault("value");

			foreach (PatternInstanceElement child in element.Children)
            {
                switch (child.Name)
                {
                    case "documentation":
                        foreach (PatternInstanceElement documentation in child.Children)
                        {
                            DocumentationContentElement documentationContentElement = new DocumentationContentElement();
                            documentationContentElement.LoadFrom(documentation);
                            this.Documentation.Add(documentationContentElement);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Re-initializes the target and marks it as serializing. It writes the value attribute if
        /// explicitly set, then a "documentation" child holding one "content" child per entry, and
        /// clears the mark at the end.
        /// </summary>
        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null)
                throw new ArgumentNullException("element");

            if (element.Type != "Condition")
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "Condition"));

            element.Initialize();
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

            this.SaveAttribute(element, "value", m_Value ,this.m_IsValueDefault);

			if (this.m_Documentation != null)
            {
                // The "documentation" child is created only when there is content. The lookup by
                // name inside the loop runs only when the list has entries, so the child exists
                // whenever it is looked up.
                if (this.m_Documentation.Count > 0)
                    element.Children.AddNewElement("documentation");

                foreach (DocumentationContentElement documentationContentElement in this.Documentation)
                {
                    PatternInstanceElement child = element.Children["documentation"].Children.AddNewElement("content");
                    documentationContentElement.SaveTo(child);
                }
            }

            this.InternalPath = element.InternalPath;

            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            // A default or null value leaves the attribute unwritten on the freshly initialized
            // element.
            if (!isAttDefault && attValue != null)
                element.Attributes[attName] = attValue;
        }

        /// <summary>
        /// Copies the value and clones each documentation entry. The clone keeps the
        /// "&lt;Unknown&gt;" name and has no parent or internal path. Because Value is assigned,
        /// the clone's value counts as explicitly set.
        /// </summary>
        public ConditionElement Clone()
        {
            ConditionElement clone = new ConditionElement();
            clone.Value = this.Value;

            foreach (DocumentationContentElement documentationContentElement in this.Documentation)
            {
                clone.Documentation.Add(documentationContentElement.Clone());
            }

            return clone;
        }
        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Walks the segments below this condition and removes each one it consumes from the
        /// caller's list. An empty path returns this. "documentation" alone returns the
        /// documentation list. "documentation" followed by "content" with index i continues into
        /// the i-th entry's GetElement with the rest of the path. With three entries, index 1
        /// reaches the second entry, while index 3 or -1 returns null. Any other first name, or a
        /// second name other than "content", throws.
        /// </summary>
        internal object GetElement(List<string> path)
        {
            if (path.Count == 0)
                return this;

            string nodeName;
            int nodeIndex;
            PXWorkWithInstance.ParseChildPath(path[0], out nodeName, out nodeIndex);
            path.RemoveAt(0);

            switch (nodeName)
            {
                case "documentation":
                    if (path.Count == 0)
                        return this.Documentation;

                    string nodeName2;
                    int nodeIndex2;
                    PXWorkWithInstance.ParseChildPath(path[0], out nodeName2, out nodeIndex2);

                    if (nodeName2 != "content")
                        throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", nodeName + "/" + nodeName2, this.GetType()));

                    path.RemoveAt(0);

                    if (this.Documentation != null &&  nodeIndex2 >= 0 && nodeIndex2 < this.Documentation.Count)
                        return this.Documentation[nodeIndex2].GetElement(path);
                    else
                        return null;
            }

            throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", nodeName, this.GetType()));
        }

        /// <summary>
        /// Shows the condition by its value alone.
        /// </summary>
        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, @"{0}", this.Value);
        }

    }
}
