/*
 * Maps one parameter of a work-with pattern instance between the pattern framework's generic
 * instance element tree and typed properties. LoadFrom reads the name, null and instanced
 * attributes, each with a flag saying whether it was left at its default, and then the nested
 * documentation contents. SaveTo writes the attributes back only when they are not default,
 * followed by the documentation children. GetElement resolves a path that is consumed one step at
 * a time. Instance is reached through the parent collection, so Parent must be assigned before
 * Instance is read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Helpers;

namespace SyriVia.Patterns.PXWorkWith
{
    public class ParameterElement : IPXWorkWithInstanceElement
    {
        #region Static members

        /// <summary>
        /// String values stored in the Instanced property. The property itself is a free string, so
        /// other values are not rejected.
        /// </summary>
        public static class InstancedValue
        {
            public const string True = "true";
            public const string False = "false";
        }

        #endregion //Static members

        #region Instance members

        /// <summary>
        /// Name of the element this object was loaded from. It stays "&lt;Unknown&gt;" until
        /// LoadFrom runs.
        /// </summary>
        protected string m_ElementName;
        private string m_Name;
        /// <summary>
        /// Each Is...Default flag pairs with the field above it. The flag is true until that value
        /// is set through its property or loaded as non-default, and SaveAttribute skips the value
        /// while the flag is true.
        /// </summary>
        private bool m_IsNameDefault;
        private bool m_Null;
        private bool m_IsNullDefault;
        private string m_Instanced;
        private bool m_IsInstancedDefault;
        private DocumentationElement m_Documentation;
        private ParametersElement m_Parent;
        private string m_InternalPath;

        /// <summary>
        /// True when the Variables helper does not recognise Name as a variable name.
        /// ParameterCondition depends on this result.
        /// </summary>
        public bool IsAttribute
        {
            get
            {
                return (!Variables.IsVariableName(this.Name));
            }
        }
        public string ParameterVariable
        {
            get
            {
                return Variables.VariableName(this.Name);
            }
        }

        /// <summary>
        /// Builds a filter that compares the attribute with the variable of the same name. For
        /// example, Name "CustomerId" yields "CustomerId = &amp;CustomerId". A variable-style Name
        /// throws instead.
        /// </summary>
        public string ParameterCondition
        {
            get
            {
                if (!this.IsAttribute)
                {
                    throw new PatternApplicationException(SyriVia.Patterns.PXWorkWith.Resources.Messages.FormatParameterConditionNeedsAttribute(Name));
                }

                return string.Format(CultureInfo.InvariantCulture, "{0} = &{0}", Name);
            }
        }

        public ParameterElement()
        {
            Initialize();
        }
        /// <summary>
        /// Resets every value to its default and replaces the documentation collection with a new
        /// empty one. LoadFrom calls this first, so content from a previous load is discarded.
        /// </summary>
        public void Initialize()
        {
            this.m_ElementName = "<Unknown>";
            this.m_Name = "";
            this.m_IsNameDefault = true;
            this.m_Null = true;
            this.m_IsNullDefault = true;
            this.m_Instanced = ParameterElement.InstancedValue.True;
            this.m_IsInstancedDefault = true;
            this.m_Documentation = new DocumentationElement();
            this.m_Documentation.Parent = this;
            this.m_Documentation.ElementName = "documentation";
        }

        #region IPXWorkWithInstanceElement Members

        /// <summary>
        /// Delegates to the parent collection. It fails if Parent has not been assigned.
        /// </summary>
        public PXWorkWithInstance Instance
        {
            get
            {
                return ((IPXWorkWithInstanceElement)this.Parent).Instance;
            }
        }
        public ParametersElement Parent
        {
            get
            {
                return this.m_Parent;
            }
            internal set
            {
                this.m_Parent = value;
            }
        }
        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
        {
            get
            {
                return this.Parent;
            }
        }

        #endregion //IPXWorkWithInstanceElement Members

        internal string ElementName
        {
            get
            {
                return this.m_ElementName;
            }
        }

        /// <summary>
        /// Setting any of these properties marks the value as explicit, even when it equals the
        /// default. That makes SaveTo write it.
        /// </summary>
        public string Name
        {
            get
            {
                return this.m_Name;
            }
            set
            {
                this.m_Name = value;
                this.m_IsNameDefault = false;
            }
        }
        public bool Null
        {
            get
            {
                return this.m_Null;
            }
            set
            {
                this.m_Null = value;
                this.m_IsNullDefault = false;
            }
        }
        public string Instanced
        {
            get
            {
                return this.m_Instanced;
            }
            set
            {
                this.m_Instanced = value;
                this.m_IsInstancedDefault = false;
            }
        }

        public DocumentationElement Documentation
        {
            get
            {
                return this.m_Documentation;
            }
        }
        /// <summary>
        /// Creates an empty content entry, appends it to the documentation and returns it so the
        /// caller can fill it in.
        /// </summary>
        public DocumentationContentElement AddDocumentationContent()
        {
            DocumentationContentElement documentationContent = new DocumentationContentElement();
            this.m_Documentation.Add(documentationContent);
            return documentationContent;
        }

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
        /// InternalPath is copied from element before the null check runs. After the type check,
        /// Initialize wipes the current state, and then each attribute is read together with its
        /// default flag.
        /// </summary>
        internal void LoadFrom(PatternInstanceElement element)
        {
            this.InternalPath = element.InternalPath;

            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            if (element.Type != "Parameter")
            {
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "Parameter"));
            }

            this.Initialize();

            this.m_ElementName = element.Name;

            this.m_Name = element.Attributes.GetPropertyValue<string>("name");
            this.m_IsNameDefault = element.Attributes.IsPropertyDefault("name");

            this.m_Null = element.Attributes.GetPropertyValue<bool>("null");
            this.m_IsNullDefault = element.Attributes.IsPropertyDefault("null");

            this.m_Instanced = element.Attributes.GetPropertyValue<string>("instanced");
            this.m_IsInstancedDefault = element.Attributes.IsPropertyDefault("instanced");

            // Only "documentation" children are recognised; any other child name is ignored. Each
            // grandchild becomes one DocumentationContentElement, kept in source order.
            foreach (PatternInstanceElement childElement in element.Children)
            {
                switch (childElement.Name)
                {
                    case "documentation":
                        foreach (PatternInstanceElement documentationElement in childElement.Children)
                        {
                            DocumentationContentElement documentationContent = new DocumentationContentElement();
                            documentationContent.LoadFrom(documentationElement);
                            this.Documentation.Add(documentationContent);
                        }
                        break;
                }
            }
        }

        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            if (element.Type != "Parameter")
            {
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "Parameter"));
            }
            // The target element is reinitialised, so anything it held before is replaced. The
            // serializing marker is set here and reset at the end, so the writes in between happen
            // while it is set.
            element.Initialize();
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

            this.SaveAttribute(element, "name", this.m_Name, this.m_IsNameDefault);
            this.SaveAttribute(element, "null", this.m_Null, this.m_IsNullDefault);
            this.SaveAttribute(element, "instanced", this.m_Instanced, this.m_IsInstancedDefault);

            // The "documentation" child is created only when there is at least one content entry.
            // The loop body runs only in that case, so the indexer lookup of "documentation"
            // always finds the child.
            if (this.m_Documentation != null)
            {
                if (this.m_Documentation.Count > 0)
                {
                    element.Children.AddNewElement("documentation");
                }
                foreach (DocumentationContentElement documentationContent in this.Documentation)
                {
                    PatternInstanceElement documentationElement = element.Children["documentation"].Children.AddNewElement("content");
                    documentationContent.SaveTo(documentationElement);
                }
            }
            // The path is refreshed from the element just written, so it matches where this
            // parameter now lives.
            this.InternalPath = element.InternalPath;
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        /// <summary>
        /// Writes nothing for values still at their default, so an untouched property stays default
        /// in the instance element. A boxed bool is never null, so for "null" only the flag
        /// decides.
        /// </summary>
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if ((!isAttDefault) && (attValue != null))
            {
                element.Attributes[attName] = attValue;
            }
        }

        /// <summary>
        /// Copies the values through the public setters, which marks all three as non-default in
        /// the copy. Documentation entries are cloned one by one. ElementName, Parent and
        /// InternalPath are not carried over.
        /// </summary>
        public ParameterElement Clone()
        {
            ParameterElement newInstance = new ParameterElement();

            newInstance.Name = this.Name;
            newInstance.Null = this.Null;
            newInstance.Instanced = this.Instanced;

            foreach (DocumentationContentElement documentationContent in this.Documentation)
            {
                newInstance.Documentation.Add(documentationContent.Clone());
            }
            return newInstance;
        }
        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
        {
            return this.Clone();
        }

        /// <summary>
        /// Consumes the list from the front, so the caller's list is emptied as the path is
        /// resolved. An empty path returns this parameter.
        /// </summary>
        internal object GetElement(List<string> path)
        {
            if (path.Count == 0)
            {
                return this;
            }

            string elementName;
            int index;
            PXWorkWithInstance.ParseChildPath(path[0], out elementName, out index);
            path.RemoveAt(0);

            // Only "documentation" is a valid first step; any other name falls through to the
            // exception below. The index parsed from this first step is not used.
            switch (elementName)
            {
                case "documentation":
                    // A path that ends at "documentation" returns the whole collection. Otherwise
                    // the next step must name "content", and its index selects one entry, to which
                    // the rest of the path is handed.
                    if (path.Count == 0)
                    {
                        return this.Documentation;
                    }

                    string childName;
                    int childIndex;
                    PXWorkWithInstance.ParseChildPath(path[0], out childName, out childIndex);
                    if (childName != "content")
                    {
                        throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName + "/" + childName, this.GetType()));
                    }
                    path.RemoveAt(0);

                    // An index outside 0..Count-1 returns null rather than throwing. For example,
                    // content index 3 with two entries gives null.
                    if ((this.Documentation != null) && (childIndex >= 0) && (childIndex < this.Documentation.Count))
                    {
                        return this.Documentation[childIndex].GetElement(path);
                    }
                    else
                    {
                        return null;
                    }
            }

            throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName, this.GetType()));
        }

        /// <summary>
        /// Uses the parameter name alone as its display text, so an unnamed parameter shows as an
        /// empty string.
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0}", Name);
        }
        #endregion
    }
}
