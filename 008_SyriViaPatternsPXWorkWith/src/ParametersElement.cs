using System;
using System.Collections.Generic;
using System.Text;
using Artech.Common.Collections;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Genexus.Common.Helpers;

namespace SyriVia.Patterns.PXWorkWith
{
    /// <summary>
    /// Holds the parameter list and its documentation, and is loaded from and saved to a pattern
    /// instance element of type "Parameters".
    /// </summary>
    public class ParametersElement : IPXWorkWithInstanceElement
    {
        #region Properties

        private BaseCollection<ParameterElement> m_Parameters;
        private DocumentationElement m_Documentation;
        private IPXWorkWithInstanceElement m_Parent;
        private string m_InternalPath;

        public ParametersElement()
        {
            Initialize();
        }

        public void Initialize()
        {
            m_Parameters = new BaseCollection<ParameterElement>();
            // Every parameter added through this collection gets this object as its Parent,
            // whether it comes from LoadFrom, Clone or a direct Parameters.Add.
            m_Parameters.ItemAdded += new EventHandler<CollectionItemEventArgs<ParameterElement>>(Parameters_ItemAdded);
            m_Documentation = new DocumentationElement();
            m_Documentation.Parent = this;
            m_Documentation.ElementName = "documentation";
        }

        /// <summary>
        /// Reads through Parent, so Parent must be set before this is used.
        /// </summary>
        public PXWorkWithInstance Instance
        {
            get
            {
                return Parent.Instance;
            }
        }

        public IPXWorkWithInstanceElement Parent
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

        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
        {
            get
            {
                return Parent;
            }
        }

        public IBaseCollection<ParameterElement> Parameters
        {
            get
            {
                return m_Parameters;
            }
        }

        public DocumentationElement Documentation
        {
            get
            {
                return m_Documentation;
            }
        }
        #endregion // Properties

        private void Parameters_ItemAdded(object sender, CollectionItemEventArgs<ParameterElement> e)
        {
            e.Data.Parent = this;
        }
        #region LoadSave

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

        internal void LoadFrom(PatternInstanceElement element)
        {
            InternalPath = element.InternalPath;

            if (element == null) throw new ArgumentNullException("element");
            if (element.Type != "Parameters") throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Parameters"));
            // Replaces the collections, so loading discards existing parameters and documentation
            // rather than appending to them.
            Initialize();
            // Children with any name other than "parameter" or "documentation" are ignored.
            foreach (PatternInstanceElement childElement in element.Children)
            {
                switch (childElement.Name)
                {
                    case "parameter":
                        ParameterElement pParameter = new ParameterElement();
                        pParameter.LoadFrom(childElement);
                        Parameters.Add(pParameter);
                        break;
                    case "documentation":
                        // Every child of the documentation node is loaded as a content item,
                        // whatever its name.
                        foreach (PatternInstanceElement childContentElement in childElement.Children)
                        {
                            DocumentationContentElement pContent = new DocumentationContentElement();
                            pContent.LoadFrom(childContentElement);
                            Documentation.Add(pContent);
                        }
                        break;
                }
            }
        }

        internal void SaveTo(PatternInstanceElement element)
        {

            if (element == null) throw new ArgumentNullException("element");
            if (element.Type != "Parameters") throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Parameters"));
            // Clears the target first, so saving twice does not duplicate children.
            element.Initialize();
            if (m_Parameters != null)
            {
                foreach (ParameterElement cParameters in this.Parameters)
                {
                    PatternInstanceElement element2 = element.Children.AddNewElement("parameter");
                    cParameters.SaveTo(element2);
                }
            }
            if (m_Documentation != null)
            {
                // The documentation node is written only when there is content. The loop below
                // looks it up by name and runs only when Count > 0, so the lookup always finds it.
                if (m_Documentation.Count > 0)
                {
                    element.Children.AddNewElement("documentation");
                }
                foreach (DocumentationContentElement cDocumentation in this.Documentation)
                {
                    PatternInstanceElement element2 = element.Children["documentation"].Children.AddNewElement("content");
                    cDocumentation.SaveTo(element2);
                }
            }
            InternalPath = element.InternalPath;
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }
        #endregion // LoadSave
        #region Clone
        /// <summary>
        /// Copies only the parameters and documentation content. The new instance has no Parent of its
        /// own.
        /// </summary>
        public ParametersElement Clone()
        {
            ParametersElement child = new ParametersElement();
            foreach (ParameterElement itemParameters in this.Parameters)
            {
                child.Parameters.Add(itemParameters.Clone());
            }
            foreach (DocumentationContentElement itemDocumentation in Documentation)
            {
                child.Documentation.Add(itemDocumentation.Clone());
            }
            return child;
        }

        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
        {
            return Clone();
        }

        #endregion // Clone

        /// <summary>
        /// Walks the path from the front and removes the segments it uses, so the caller's list is
        /// changed. An empty path returns this object. An index out of range returns null. An
        /// unknown child name throws.
        /// </summary>
        internal object GetElement(List<string> path)
        {
            if (path.Count == 0)
            {
                return this;
            }
            string childName;
            int childIndex;
            PXWorkWithInstance.ParseChildPath(path[0], out childName, out childIndex);
            path.RemoveAt(0);
            switch (childName)
            {
                case "parameter":
                    if (Parameters != null && childIndex >= 0 && childIndex < Parameters.Count)
                    {
                        return Parameters[childIndex].GetElement(path);
                    }
                    return null;
                case "documentation":
                    // A bare "documentation" segment returns the whole collection, and the next
                    // segment must be "content".
                    if (path.Count == 0)
                    {
                        return ((object)Documentation);
                    }
                    string grandChildName;
                    int grandChildIndex;
                    PXWorkWithInstance.ParseChildPath(path[0], out grandChildName, out grandChildIndex);
                    if (grandChildName != "content")
                    {
                        throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName + "/" + grandChildName, GetType()));
                    }
                    path.RemoveAt(0);
                    if (Documentation != null && grandChildIndex >= 0 && grandChildIndex < Documentation.Count)
                    {
                        return Documentation[grandChildIndex].GetElement(path);
                    }
                    return null;
            }
            throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, GetType()));
        }
        
        #region ToString
        public override string ToString()
        {
            string toString = "Parameters";
            return toString;
        }
        #endregion ToString
        #region "Concatenating"

        public string List()
        {
            return Concatenate(string.Empty, false);
        }

        /// <summary>
        /// True for an empty parameter list.
        /// </summary>
        internal bool IsOnlyAttributes
        {
            get
            {
                foreach (ParameterElement item in this.Parameters)
                {
                    if (!item.IsAttribute)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// The prefix goes before every item, and ", " goes only between items. With prefix "in:"
        /// and names A and B this gives "in:A, in:B". No parameters give an empty string.
        /// </summary>
        public string Concatenate(string itemPrefix, bool useVariables)
        {
            StringBuilder ret = new StringBuilder(100);
            for (int i = 0; i < this.Parameters.Count; i++)
            {
                ret.Append(itemPrefix);
                ret.Append(useVariables ? Variables.VariableName(Parameters[i].Name) : Parameters[i].Name);
                if (i < this.Parameters.Count - 1)
                {
                    ret.Append(", ");
                }
            }
            return ret.ToString();
        }

        #endregion  // Concatenating
    }
}
