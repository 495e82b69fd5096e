/*
 * Keeps an ordered list of ConditionElement objects together with documentation entries, converted
 * to and from a PatternInstanceElement of type "Conditions". The list's ItemAdded event sets each
 * added condition's Parent to this object. That is how conditions created by AddCondition,
 * LoadFrom or Clone reach the instance through their Instance property. LoadFrom builds one
 * condition per "condition" child and SaveTo writes one "condition" child per entry in list order,
 * handing the contents to ConditionElement's own LoadFrom and SaveTo. GetElement routes a path to
 * a condition or a documentation entry by name and index.
 */
using System;
using System.Collections.Generic;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Collections;

namespace SyriVia.Patterns.PXWorkWith
{
    public class ConditionsElement : IPXWorkWithInstanceElement
    {
        /// <summary>
        /// Holds the name of the element last loaded, or "&lt;Unknown&gt;" before any load.
        /// </summary>
        protected string m_ElementName;

        private BaseCollection<ConditionElement> m_Conditions;		// contains elements of type ConditionElement
        private DocumentationElement m_Documentation;
        
        /// <summary>
        /// Any element of the tree may own this list. Instance is resolved through it.
        /// </summary>
        private IPXWorkWithInstanceElement m_Parent;
        private string m_InternalPath;

        public ConditionsElement()
        {
            Initialize();
        }

        /// <summary>
        /// Replaces both lists with new empty ones and hooks the ItemAdded handler on the new
        /// condition list. Conditions held before are dropped from this object, while Parent and
        /// InternalPath are kept.
        /// </summary>
        public void Initialize()
        {
            m_ElementName = "<Unknown>";

            m_Conditions = new BaseCollection<ConditionElement>();
            // Without this subscription, added conditions would have no Parent and their Instance
            // lookup would fail.
            m_Conditions.ItemAdded += new EventHandler<CollectionItemEventArgs<ConditionElement>>(Conditions_ItemAdded);
            m_Documentation = new DocumentationElement();
            m_Documentation.Parent = this;
            m_Documentation.ElementName = "documentation";
        }

        public PXWorkWithInstance Instance
        {
            // Requires Parent to be set. A list that has not been attached to a tree cannot reach
            // an instance.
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
        /// Exposes the collection itself, so conditions added directly through it also get their
        /// Parent set by the handler.
        /// </summary>
        public IBaseCollection<ConditionElement> Conditions
        {
            get { return this.m_Conditions; }
        }

        public DocumentationElement Documentation
        {
            get { return this.m_Documentation; }
        }

        public ConditionElement AddCondition()
        {
            ConditionElement conditionElement = new ConditionElement();
            this.m_Conditions.Add(conditionElement);
            return conditionElement;
        }
        /// <summary>
        /// The value goes through ConditionElement's constructor, so it counts as explicitly set
        /// and will be saved.
        /// </summary>
        public ConditionElement AddCondition(string value)
        {
            ConditionElement conditionElement = new ConditionElement(value);
            this.m_Conditions.Add(conditionElement);
            return conditionElement;
        }

        /// <summary>
        /// Compares values with string ==, which is ordinal and case-sensitive. A null argument
        /// matches a condition whose value is null. When several conditions share a value, the
        /// collection's Find decides which one is returned.
        /// </summary>
        public ConditionElement FindCondition(string value)
        {
            return Conditions.Find(delegate(ConditionElement conditionElement) { return conditionElement.Value == value; });

        }

        /// <summary>
        /// Runs for every add, including those made by LoadFrom and Clone. Each contained condition
        /// therefore points back to the list that holds it.
        /// </summary>
        private void Conditions_ItemAdded(object sender, CollectionItemEventArgs<ConditionElement> e)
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
        /// Validates the type, then calls Initialize so the previous lists are replaced. Children
        /// are read in document order. Each "condition" child is loaded into a new
        /// ConditionElement, which is then added. Each child of a "documentation" child becomes one
        /// content entry. Other child names are ignored.
        /// </summary>
        internal void LoadFrom(PatternInstanceElement element)
        {
            this.InternalPath = element.InternalPath;

            if (element == null)
                throw new ArgumentNullException("element");

            if (element.Type != "Conditions")
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "Conditions"));

            this.Initialize();

            this.m_ElementName = element.Name;

            foreach (PatternInstanceElement child in element.Children)
            {
                switch (child.Name)
                {
                    case "condition":
                        ConditionElement conditionElement = new ConditionElement();
                        // The condition is filled before Add, so its parent link is set after its
                        // data is in place.
                        conditionElement.LoadFrom(child);
                        this.Conditions.Add(conditionElement);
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
        /// Re-initializes the target, then writes all conditions before the documentation. Each
        /// condition goes into its own new "condition" child, so saved order equals list order and
        /// LoadFrom restores that order.
        /// </summary>
        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null)
                throw new ArgumentNullException("element");

            if (element.Type != "Conditions")
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "Conditions"));

            element.Initialize();

            if (this.m_Conditions != null)
            {
                foreach (ConditionElement conditionElement in this.Conditions)
                {
                    PatternInstanceElement child = element.Children.AddNewElement("condition");
                    conditionElement.SaveTo(child);
                }
            }

            if (this.m_Documentation != null)
            {
                // The "documentation" child is added only when there is content. The name lookup
                // in the loop depends on it and runs only when at least one entry exists.
                if (this.m_Documentation.Count > 0)
                    element.Children.AddNewElement("documentation");

                foreach (DocumentationContentElement documentationContentElement in this.Documentation)
                {
                    PatternInstanceElement child = element.Children["documentation"].Children.AddNewElement("content");
                    documentationContentElement.SaveTo(child);
                }
            }

            // InternalPath now reflects the element just written, matching what LoadFrom would
            // set.
            this.InternalPath = element.InternalPath;

            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if (!isAttDefault && attValue != null)
                element.Attributes[attName] = attValue;
        }

        /// <summary>
        /// Deep-copies by cloning each condition and each documentation entry. Adding them through
        /// the clone's collection sets each cloned condition's Parent to the clone. The clone
        /// itself has no parent and keeps the "&lt;Unknown&gt;" name.
        /// </summary>
        public ConditionsElement Clone()
        {
            ConditionsElement clone = new ConditionsElement();

            foreach (ConditionElement conditionElement in this.Conditions)
            {
                clone.Conditions.Add(conditionElement.Clone());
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
        /// Consumes the leading segment from the caller's list. "condition" with index i passes the
        /// rest of the path to the i-th condition. With two conditions, index 0 or 1 continues, and
        /// index 2 or a negative index returns null. "documentation" resolves the list, or a
        /// "content" entry by index, the same way as in ConditionElement. Any other name throws.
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
                case "condition":
                    if (this.Conditions != null && nodeIndex >= 0 && nodeIndex < this.Conditions.Count)
                        return this.Conditions[nodeIndex].GetElement(path);
                    return null;
                case "documentation":
                    if (path.Count == 0)
                        return this.Documentation;

                    string nodeName2;
                    int nodeIndex2;
                    PXWorkWithInstance.ParseChildPath(path[0], out nodeName2, out nodeIndex2);

                    // Only "content" is accepted under "documentation"; the exception names both
                    // segments, for example "documentation/x".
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
            return "Conditions";
        }
    }
}
