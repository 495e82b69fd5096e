/*
 * Keeps an ordered list of VariableElement objects plus documentation entries, converted to and
 * from a PatternInstanceElement of type "InsertVariables". Adding a variable to the list fires
 * ItemAdded, whose handler makes this object the variable's Parent, so every contained variable
 * can reach its owner. LoadFrom rebuilds the list from "variable" children and documentation
 * content. SaveTo writes them back in list order, delegating each variable to VariableElement's
 * own LoadFrom and SaveTo. GetElement follows a name-and-index path down to a variable or a
 * documentation entry.
 */
using System;
using System.Collections.Generic;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Collections;

namespace SyriVia.Patterns.PXWorkWith
{
    public class InsertVariablesElement : IPXWorkWithInstanceElement
    {
        /// <summary>
        /// Name of the element last loaded. It stays "&lt;Unknown&gt;" for objects built in code.
        /// </summary>
        protected string m_ElementName;

        private BaseCollection<VariableElement> m_Variables;		// contains elements of type VariableElement
        private DocumentationElement m_Documentation;
        
        /// <summary>
        /// Set by whichever tree element owns this list. Instance depends on it.
        /// </summary>
        private IPXWorkWithInstanceElement m_Parent;
        private string m_InternalPath;

        public InsertVariablesElement()
        {
            Initialize();
        }

        /// <summary>
        /// Builds fresh, empty variable and documentation lists and subscribes the parent-setting
        /// handler on the new variable list. Calling it again discards the current variables from
        /// this object but leaves Parent untouched.
        /// </summary>
        public void Initialize()
        {
            m_ElementName = "<Unknown>";

            m_Variables = new BaseCollection<VariableElement>();
            // Each new collection needs its own subscription. Otherwise variables added later
            // would be left without a Parent.
            m_Variables.ItemAdded += new EventHandler<CollectionItemEventArgs<VariableElement>>(Variables_ItemAdded);
            m_Documentation = new DocumentationElement();
            m_Documentation.Parent = this;
            m_Documentation.ElementName = "documentation";
        }

        public PXWorkWithInstance Instance
        {
            // Forwards to the owner's Instance, so it fails while Parent is null.
            get { return this.Parent.Instance; }
        }

        public IPXWorkWithInstanceElement Parent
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

        /// <summary>
        /// Returns the live collection, so additions made through it still pass through
        /// Variables_ItemAdded.
        /// </summary>
        public IBaseCollection<VariableElement> Variables
        {
            get { return this.m_Variables; }
        }

        public DocumentationElement Documentation
        {
            get { return this.m_Documentation; }
        }

        public VariableElement AddVariable()
        {
            VariableElement variableElement = new VariableElement();
            this.m_Variables.Add(variableElement);
            return variableElement;
        }
        /// <summary>
        /// Hands the name to VariableElement's constructor before adding the variable, so the
        /// parent link is set after construction.
        /// </summary>
        public VariableElement AddVariable(string name)
        {
            VariableElement variableElement = new VariableElement(name);
            this.m_Variables.Add(variableElement);
            return variableElement;
        }

        /// <summary>
        /// Matches on Name with ordinal, case-sensitive string ==. A null name matches a variable
        /// whose Name is null. With duplicate names, the collection's Find decides which variable
        /// is returned.
        /// </summary>
        public VariableElement FindVariable(string name)
        {
            return Variables.Find(delegate(VariableElement variableElement) { return variableElement.Name == name; });

        }

        /// <summary>
        /// Fires for every add, including those inside LoadFrom and Clone, so each variable's
        /// Parent always refers to the list that holds it.
        /// </summary>
        private void Variables_ItemAdded(object sender, CollectionItemEventArgs<VariableElement> e)
        {
            e.Data.Parent = this;
        }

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
        /// Validates the element type, then re-initializes so earlier variables and documentation
        /// are replaced rather than merged. Children are processed in order. A "variable" child is
        /// loaded into a new VariableElement and appended. A "documentation" child contributes one
        /// content entry per child of its own. Unrecognized child names are skipped.
        /// </summary>
        internal void LoadFrom(PatternInstanceElement element)
        {
            this.InternalPath = element.InternalPath;

            if (element == null)
                throw new ArgumentNullException("element");

            if (element.Type != "InsertVariables")
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "InsertVariables"));

            this.Initialize();

            this.m_ElementName = element.Name;

            foreach (PatternInstanceElement child in element.Children)
            {
                switch (child.Name)
                {
                    case "variable":
                        VariableElement variableElement = new VariableElement();
                        // Loading happens before Add, so the ItemAdded handler sees an already
                        // populated variable.
                        variableElement.LoadFrom(child);
                        this.Variables.Add(variableElement);
                        break;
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
        /// Re-initializes the target and writes every variable into its own new "variable" child
        /// before writing documentation. LoadFrom reads them back in the same order.
        /// </summary>
        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null)
                throw new ArgumentNullException("element");

            if (element.Type != "InsertVariables")
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "InsertVariables"));

            element.Initialize();

            if (this.m_Variables != null)
            {
                foreach (VariableElement variableElement in this.Variables)
                {
                    PatternInstanceElement child = element.Children.AddNewElement("variable");
                    variableElement.SaveTo(child);
                }
            }

            if (this.m_Documentation != null)
            {
                // The "documentation" child exists only when there is content. The loop below
                // finds it by name and has entries only in that case.
                if (this.m_Documentation.Count > 0)
                    element.Children.AddNewElement("documentation");

                foreach (DocumentationContentElement documentationContentElement in this.Documentation)
                {
                    PatternInstanceElement child = element.Children["documentation"].Children.AddNewElement("content");
                    documentationContentElement.SaveTo(child);
                }
            }

            // Records the path of the element just written, as LoadFrom does for the element read.
            this.InternalPath = element.InternalPath;

            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if (!isAttDefault && attValue != null)
                element.Attributes[attName] = attValue;
        }

        /// <summary>
        /// Clones each variable and documentation entry into a new object. Adding through the
        /// clone's collection re-parents each cloned variable to the clone. The clone itself has no
        /// parent, no internal path and the "&lt;Unknown&gt;" name.
        /// </summary>
        public InsertVariablesElement Clone()
        {
            InsertVariablesElement clone = new InsertVariablesElement();

            foreach (VariableElement variableElement in this.Variables)
            {
                clone.Variables.Add(variableElement.Clone());
            }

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
        /// Removes the segment it handles from the shared list before descending, so the callee
        /// sees only the remainder. "variable" with index i delegates to the i-th variable. With
        /// four variables, index 3 continues and index 4 returns null. "documentation" alone
        /// returns the documentation list. "documentation" then "content" with index i delegates to
        /// that entry. Any other name throws.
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
                case "variable":
                    if (this.Variables != null && nodeIndex >= 0 && nodeIndex < this.Variables.Count)
                        return this.Variables[nodeIndex].GetElement(path);
                    return null;
                case "documentation":
                    if (path.Count == 0)
                        return this.Documentation;

                    string nodeName2;
                    int nodeIndex2;
                    PXWorkWithInstance.ParseChildPath(path[0], out nodeName2, out nodeIndex2);

                    // A second segment other than "content" is an error, reported with both
                    // segment names joined by "/".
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

        public override string ToString()
        {
            return "InsertVariables";
        }
    }
}
