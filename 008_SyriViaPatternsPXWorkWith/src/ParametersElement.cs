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

        protected string m_ElementName;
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
            m_ElementName = "<Unknown>";
            m_Parameters = new BaseCollection<ParameterElement>();
            // Every parameter added through this collection gets this object as its Parent,
            // whether it comes from AddParameter, LoadFrom, Clone or a direct Parameters.Add.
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

        internal string ElementName
        {
            get
            {
                return m_ElementName;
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

        public ParameterElement AddParameter()
        {
            ParameterElement newParameter = new ParameterElement();
            m_Parameters.Add(newParameter);
            return newParameter;
        }

        private void Parameters_ItemAdded(object sender, CollectionItemEventArgs<ParameterElement> e)
        {
            e.Data.Parent = this;
        }

        public DocumentationContentElement AddDocumentationContent()
        {
            DocumentationContentElement newContent = new DocumentationContentElement();
            m_Documentation.Add(newContent);
            return newContent;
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
            m_ElementName = element.Name;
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

        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if (!isAttDefault && attValue != null)
            {
                element.Attributes[attName] = attValue;
            }
        }
        #endregion // LoadSave
        #region Clone
        /// <summary>
        /// Copies only the parameters and documentation content. The new instance keeps the default
        /// element name and has no Parent of its own.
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
        /// <summary>
        /// Let us to generate code. 
        /// </summary>  
        public string Rule()
        {
            return Rule("parm", "in", false);
        }

        public string RuleWithVariables()
        {
            return Rule("parm", "in", true);
        }

        /// <summary>
        /// "in:&amp;TabCode" is always appended last, so the rule is never empty. With parameter
        /// names X and Y this gives "parm(in:" + VariableName("X") + ", in:" + VariableName("Y") +
        /// ", in:&amp;TabCode);".
        /// </summary>
        public string RuleForView()
        {
            string inVars = Concatenate("in:", true);
            if (inVars != string.Empty)
            {
                inVars += ", ";
            }
            inVars += "in:&TabCode";

            return string.Format("parm({0});", inVars);
        }

        /// <summary>
        /// Uses only the attribute parameters and joins them with " and ". If there are none, the
        /// result is an empty string.
        /// </summary>
        public string WhereCondition()
        {
            List<string> lstCondition = new List<string>();
            foreach (ParameterElement p in this.Parameters)
            {
                if (p.IsAttribute)
                {
                    lstCondition.Add(p.ParameterCondition);
                }
            }

            return string.Join(" and ", lstCondition.ToArray());
        }

        public string List()
        {
            return Concatenate(string.Empty, false);
        }

        public string ListWithVariables()
        {
            return Concatenate(string.Empty, true);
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
        /// Returns an empty string instead of "parm();" when there are no parameters. With names X
        /// and Y and no variables this gives "parm(in:X, in:Y);".
        /// </summary>
        private string Rule(string rule, string mode, bool useVariables)
        {
            string parms = Concatenate(mode != string.Empty ? mode + ":" : string.Empty, useVariables);
            if (parms != string.Empty)
            {
                return string.Format("{0}({1});", rule, parms);
            }
            return string.Empty;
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
