/*
 * Maps a filter-layout node of a pattern instance tree to a typed object and back. LoadFrom
 * accepts only nodes of type "FilterLayout", resets state through Initialize, then rebuilds the
 * attributes, tabs and documentation children from the node's children by name. SaveTo clears a
 * target node and writes those children back in that order. Every child gets its Parent set to
 * this element, and Instance is resolved by walking up through the owning LayoutElement.
 * GetElement consumes a list of path segments to reach a nested element, and Clone builds a
 * detached deep copy.
 */
using System;
using System.Collections.Generic;
using Artech.Core;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Services;
using Artech.Architecture.Common.Descriptors;
using Artech.Architecture.UI.Framework.Services;
using Artech.Architecture.UI.Framework.Packages;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Parts;
namespace SyriVia.Patterns.PXWorkWith
{
    /// <summary>
    /// Filter part of a layout: an attributes child and a documentation list that exist from
    /// construction on, plus an optional tabs child.
    /// </summary>
    public class FilterLayoutElement : IPXWorkWithInstanceElement
    {
        /// <summary>
        /// Holds "&lt;Unknown&gt;" until LoadFrom copies the source node's name.
        /// </summary>
        protected string m_ElementName;
        private FilterAttributesElement m_Attributes;
        /// <summary>
        /// Null until a "tabs" child is loaded or assigned; SaveTo, Clone and GetElement skip it
        /// while it is null.
        /// </summary>
        private FilterTabsElement m_Tabs;
        private DocumentationElement m_Documentation;
        /// <summary>
        /// Assigned by the owning LayoutElement through the internal setter; Instance walks up
        /// through it.
        /// </summary>
        private LayoutElement m_Parent;
        /// <summary>
        /// Path of the node this element was last loaded from or saved to.
        /// </summary>
        private string m_InternalPath;
        #region Constructor
        public FilterLayoutElement()
        {
            Initialize();
        }
        /// <summary>
        /// Initializes the element to its default values.
        /// </summary>
        public void Initialize()
        {
            // LoadFrom calls this before reading, so a reload starts from empty children and does
            // not add to documentation entries from an earlier load.
            m_ElementName = "<Unknown>";
            // attributes
            m_Attributes = new FilterAttributesElement();
            // The back-reference lets the child reach Instance through this element.
            m_Attributes.Parent = this;
            // tabs
            m_Tabs = null;
            // Documentation
            m_Documentation = new DocumentationElement();
            m_Documentation.Parent = this;
            m_Documentation.ElementName = "documentation";
        }
        #endregion Constructor
        #region Properties
        public PXWorkWithInstance Instance
        {
            // Needs Parent to be set first, because the owning instance is reached only through
            // the parent chain.
            get { return ((IPXWorkWithInstanceElement)Parent).Instance; }
        }
        public LayoutElement Parent
        {
            get { return m_Parent; }
            internal set { m_Parent = value; }
        }
        /// <summary>
        /// Explicit implementation that exposes the typed parent to code walking the tree through
        /// the interface.
        /// </summary>
        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
        {
            get { return Parent; }
        }
        internal string ElementName
        {
            get { return m_ElementName; }
        }
        #endregion Properties
        #region Layout filter properties
        public FilterAttributesElement Attributes
        {
            get { return m_Attributes; }
            set
            {
                // Null is rejected because Clone calls Attributes.Clone() without checking it.
                if (value == null)
                    throw new ArgumentNullException("value");
                m_Attributes = value;
                m_Attributes.Parent = this;
            }
        }

        public FilterTabsElement Tabs
        {
            get { return m_Tabs; }
            set
            {
                m_Tabs = value;
                m_Tabs.Parent = this;
            }
        }

        public DocumentationElement Documentation
        {
            get { return m_Documentation; }
        }

        /// <summary>
        /// Appends a new empty content entry at the end of the documentation list and returns it so
        /// the caller can fill it in.
        /// </summary>
        public DocumentationContentElement AddDocumentationContent()
        {
            DocumentationContentElement element = new DocumentationContentElement();
            m_Documentation.Add(element);
            return (element);
        }
        #endregion Layout filter properties
        #region Serialization
        public string InternalPath
        {
            get { return m_InternalPath; }
            internal set { m_InternalPath = value; }
        }
        internal void LoadFrom(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
        {
            InternalPath = element.InternalPath;
            if (element == null)
                throw new ArgumentNullException("element");
            if (element.Type != "FilterLayout")
                throw new Artech.Packages.Patterns.PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "FilterLayout"));
            // Children missing from the node keep these defaults: a fresh empty attributes
            // element, no tabs, and an empty documentation list.
            Initialize();
            m_ElementName = element.Name;
            foreach (Artech.Packages.Patterns.Objects.PatternInstanceElement childElement in element.Children)
            {
                // Children are dispatched by name, and unrecognised names fall through to the
                // default case and are ignored.
                switch (childElement.Name)
                {
                    case "attributes":
                        {
                            FilterAttributesElement child = new FilterAttributesElement();
                            child.LoadFrom(childElement);
                            // Assigning through the property also sets the loaded child's Parent
                            // to this element.
                            Attributes = child;
                            break;
                        }
                    case "tabs":
                        {
                            FilterTabsElement child = new FilterTabsElement();
                            child.LoadFrom(childElement);
                            Tabs = child;
                            break;
                        }
                    case "documentation":
                        {
                            // Each sub-node becomes one content entry appended in node order, so
                            // position i in Documentation matches the i-th sub-node.
                            foreach (Artech.Packages.Patterns.Objects.PatternInstanceElement subChild in childElement.Children)
                            {
                                DocumentationContentElement child = new DocumentationContentElement();
                                child.LoadFrom(subChild);
                                Documentation.Add(child);
                            }
                            break;
                        }
                    default:
                        break;
                } //switch
            }
        }
        internal void SaveTo(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
        {
            if (element == null)
                throw new ArgumentNullException("element");
            if (element.Type != "FilterLayout")
                throw new Artech.Packages.Patterns.PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "FilterLayout"));
            // Clears the target node before anything is written into it.
            element.Initialize();
            if (m_Attributes != null)
            {
                // The attributes node is obtained through the children indexer, while tabs below
                // gets a new node through AddNewElement.
                Artech.Packages.Patterns.Objects.PatternInstanceElement childElement = element.Children["attributes"];
                m_Attributes.SaveTo(childElement);
            }
            if (m_Tabs != null)
            {
                Artech.Packages.Patterns.Objects.PatternInstanceElement childElement = element.Children.AddNewElement("tabs");
                m_Tabs.SaveTo(childElement);
            }
            if (m_Documentation != null)
            {
                // The documentation node is created only when there is at least one entry; with
                // zero entries no node is written and the loop below does not run.
                if (m_Documentation.Count > 0)
                    element.Children.AddNewElement("documentation");
                foreach (DocumentationContentElement child in Documentation)
                {
                    // Each entry looks up the shared "documentation" node by name, so two entries
                    // produce one node with two "content" children in list order.
                    Artech.Packages.Patterns.Objects.PatternInstanceElement childElement = element.Children["documentation"].Children.AddNewElement("content");
                    child.SaveTo(childElement);
                }
            }
            // Records the path of the node just written.
            InternalPath = element.InternalPath;
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }
        /// <summary>
        /// Writes a value only when it was set explicitly and is not null, so default values stay
        /// out of the node.
        /// </summary>
        private void SaveAttribute(Artech.Packages.Patterns.Objects.PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if (!isAttDefault && (attValue != null))
                element.Attributes[attName] = attValue;
        }
        #endregion Serialization
        #region Operations
        /// <summary>
        /// The copy gets cloned attributes, cloned tabs when present and a clone of each
        /// documentation entry in order; it has no Parent and keeps the "&lt;Unknown&gt;" name.
        /// </summary>
        public FilterLayoutElement Clone()
        {
            FilterLayoutElement element = new FilterLayoutElement();
            element.Attributes = Attributes.Clone();
            if (Tabs != null)
                element.Tabs = Tabs.Clone();
            foreach (DocumentationContentElement child in Documentation)
                element.Documentation.Add(child.Clone());
            return (element);
        }
        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
        {
            return (Clone());
        }
        #endregion Operations
        #region Navigation
        /// <summary>
        /// An empty path returns this element. Otherwise each level parses and removes the first
        /// segment, so the caller's list is consumed in place as the lookup descends.
        /// </summary>
        internal object GetElement(List<string> path)
        {
            if (path.Count == 0)
                return (this);
            string elementName;
            int elementPosition;
            // Splits the segment into a child name and a position; the position is used only under
            // "documentation".
            PXWorkWithInstance.ParseChildPath(path[0], out elementName, out elementPosition);
            path.RemoveAt(0);
            switch (elementName)
            {
                case "attributes":
                    // A missing optional child gives null rather than an exception.
                    if (Attributes != null)
                        return (Attributes.GetElement(path));
                    return (null);
                case "tabs":
                    if (Tabs != null)
                        return (Tabs.GetElement(path));
                    return (null);
                case "documentation":
                    // A path ending at "documentation" returns the whole list.
                    if (path.Count == 0)
                        return (Documentation);
                    string childElementName;
                    int childElementPosition;
                    PXWorkWithInstance.ParseChildPath(path[0], out childElementName, out childElementPosition);
                    // Only "content" children are accepted under documentation; any other name
                    // throws.
                    if (childElementName != "content")
                        throw new Artech.Packages.Patterns.PatternInstanceException(
                                string.Format("Child '{0}' not found in '{1}'.", elementName + "/" + childElementName, GetType()));
                    path.RemoveAt(0);
                    // With two entries, position 1 descends into the second entry, while 2 or -1
                    // return null.
                    if ((Documentation != null) && (childElementPosition >= 0) && (childElementPosition < Documentation.Count))
                        return (Documentation[childElementPosition].GetElement(path));
                    return (null);
                default:
                    break;
            }
            // A first segment naming no known child throws.
            throw new Artech.Packages.Patterns.PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName, GetType()));
        }
        public override string ToString()
        {
            // A fixed label, independent of the element's contents.
            return "Filter";
        }
        #endregion Navigation
    }
}
