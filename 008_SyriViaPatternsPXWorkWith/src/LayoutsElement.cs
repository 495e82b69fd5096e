/*
 * Keeps an ordered list of LayoutElement objects with documentation entries, converted to and from
 * a PatternInstanceElement of type "Layouts". The list's ItemAdded handler assigns this object as
 * each new layout's Parent, covering layouts from AddLayout, LoadFrom and Clone. LoadFrom turns
 * each "layout" child into a LayoutElement. SaveTo writes one "layout" child per entry in list
 * order, leaving the contents to LayoutElement's own LoadFrom and SaveTo. GetElement resolves
 * name-and-index paths to a layout or a documentation entry.
 */
using System;
using System.Collections.Generic;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Collections;

namespace SyriVia.Patterns.PXWorkWith
{
    public class LayoutsElement : IPXWorkWithInstanceElement
    {
        /// <summary>
        /// Filled from the source element's name by LoadFrom; otherwise "&lt;Unknown&gt;".
        /// </summary>
        protected string m_ElementName;

        private BaseCollection<LayoutElement> m_Layouts;		// contains elements of type LayoutElement
        private DocumentationElement m_Documentation;
        
        /// <summary>
        /// Owner in the tree, assigned by whoever adds this list. Instance is read through it.
        /// </summary>
        private IPXWorkWithInstanceElement m_Parent;
        private string m_InternalPath;

        public LayoutsElement()
        {
            Initialize();
        }

        /// <summary>
        /// Creates new empty layout and documentation lists and attaches the parent-setting handler
        /// to the new layout list. Any layouts held before are no longer reachable from this
        /// object, while Parent and InternalPath are unchanged.
        /// </summary>
        public void Initialize()
        {
            m_ElementName = "<Unknown>";

            m_Layouts = new BaseCollection<LayoutElement>();
            // Without this handler, layouts added to the new list would keep a null Parent.
            m_Layouts.ItemAdded += new EventHandler<CollectionItemEventArgs<LayoutElement>>(Layouts_ItemAdded);
            m_Documentation = new DocumentationElement();
            m_Documentation.Parent = this;
            m_Documentation.ElementName = "documentation";
        }

        public PXWorkWithInstance Instance
        {
            // Reads the owner's Instance, so this throws when no parent has been set.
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
        /// The collection is returned directly, and its ItemAdded event still sets Parent for
        /// anything added through it.
        /// </summary>
        public IBaseCollection<LayoutElement> Layouts
        {
            get { return this.m_Layouts; }
        }

        public DocumentationElement Documentation
        {
            get { return this.m_Documentation; }
        }

        /// <summary>
        /// Creates an empty layout and adds it, which sets its Parent before it is returned.
        /// </summary>
        public LayoutElement AddLayout()
        {
            LayoutElement layoutElement = new LayoutElement();
            this.m_Layouts.Add(layoutElement);
            return layoutElement;
        }

        /// <summary>
        /// Triggered by every add, including those in LoadFrom and Clone, so each layout refers
        /// back to this list.
        /// </summary>
        private void Layouts_ItemAdded(object sender, CollectionItemEventArgs<LayoutElement> e)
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
        /// Checks the element type, then re-initializes, so loading replaces previous content
        /// rather than appending. Each "layout" child is loaded into a new LayoutElement and added
        /// in document order. Each child of a "documentation" child becomes one content entry.
        /// Children with other names are passed over.
        /// </summary>
        internal void LoadFrom(PatternInstanceElement element)
        {
            this.InternalPath = element.InternalPath;

            if (element == null)
                throw new ArgumentNullException("element");

            if (element.Type != "Layouts")
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "Layouts"));

            this.Initialize();

            this.m_ElementName = element.Name;

            foreach (PatternInstanceElement child in element.Children)
            {
                switch (child.Name)
                {
                    case "layout":
                        LayoutElement layoutElement = new LayoutElement();
                        layoutElement.LoadFrom(child);
                        this.Layouts.Add(layoutElement);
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
        /// Re-initializes the target and writes each layout into its own new "layout" child ahead
        /// of the documentation. The list order is what LoadFrom later restores.
        /// </summary>
        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null)
                throw new ArgumentNullException("element");

            if (element.Type != "Layouts")
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "Layouts"));

            element.Initialize();

            if (this.m_Layouts != null)
            {
                foreach (LayoutElement layoutElement in this.Layouts)
                {
                    PatternInstanceElement child = element.Children.AddNewElement("layout");
                    layoutElement.SaveTo(child);
                }
            }

            if (this.m_Documentation != null)
            {
                // The "documentation" child is written only for a non-empty list. The lookup by
                // name inside the loop runs only then, so the child is present when it is looked
                // up.
                if (this.m_Documentation.Count > 0)
                    element.Children.AddNewElement("documentation");

                foreach (DocumentationContentElement documentationContentElement in this.Documentation)
                {
                    PatternInstanceElement child = element.Children["documentation"].Children.AddNewElement("content");
                    documentationContentElement.SaveTo(child);
                }
            }

            // After saving, InternalPath points at the element just written.
            this.InternalPath = element.InternalPath;

            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if (!isAttDefault && attValue != null)
                element.Attributes[attName] = attValue;
        }

        /// <summary>
        /// Produces a deep copy by cloning every layout and documentation entry. The cloned layouts
        /// receive the clone as Parent through its collection, while the clone has no parent of its
        /// own.
        /// </summary>
        public LayoutsElement Clone()
        {
            LayoutsElement clone = new LayoutsElement();

            foreach (LayoutElement layoutElement in this.Layouts)
            {
                clone.Layouts.Add(layoutElement.Clone());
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
        /// Takes the first segment off the caller's list and dispatches on its name. "layout" with
        /// index i delegates the remainder to the i-th layout. With one layout, only index 0
        /// continues and any other index returns null. "documentation" returns the documentation
        /// list, or with a following "content" segment delegates to that entry. Unknown names
        /// throw.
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
                case "layout":
                    if (this.Layouts != null && nodeIndex >= 0 && nodeIndex < this.Layouts.Count)
                        return this.Layouts[nodeIndex].GetElement(path);
                    return null;
                case "documentation":
                    if (path.Count == 0)
                        return this.Documentation;

                    string nodeName2;
                    int nodeIndex2;
                    PXWorkWithInstance.ParseChildPath(path[0], out nodeName2, out nodeIndex2);

                    // Anything below "documentation" other than "content" throws, naming both
                    // segments.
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
            return "Layouts";
        }
    }
}
