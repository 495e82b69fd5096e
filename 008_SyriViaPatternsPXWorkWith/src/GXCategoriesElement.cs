namespace SyriVia.Patterns.PXWorkWith
{
    /// <summary>
    /// Holds a list of category entries plus documentation content. Every category added to
    /// Categories gets this element as its parent through the ItemAdded handler.
    /// </summary>
    public class GXCategoriesElement : IPXWorkWithInstanceElement
    {
        Artech.Common.Collections.BaseCollection<GXCategoryElement> m_Categories;
        DocumentationElement m_Documentation;
        IPXWorkWithInstanceElement m_Parent;
        string m_InternalPath;

        public GXCategoriesElement()
        {
            Initialize();
        }

        /// <summary>
        /// Resets to an empty state. It builds a new collection and subscribes ItemAdded again, so
        /// the parent link still works after LoadFrom calls this to replace the current contents.
        /// </summary>
        public void Initialize()
        {
            m_Categories = new Artech.Common.Collections.BaseCollection<GXCategoryElement>();
            m_Categories.ItemAdded += new System.EventHandler<Artech.Common.Collections.CollectionItemEventArgs<GXCategoryElement>>(Categories_ItemAdded);

            m_Documentation = new DocumentationElement();
            m_Documentation.Parent = this;
            m_Documentation.ElementName = "documentation";
        }

        public PXWorkWithInstance Instance
        {
            // Resolved through the parent chain, so it throws while Parent is unset.
            get { return Parent.Instance; }
        }

        public IPXWorkWithInstanceElement Parent
        {
            get { return m_Parent; }
            internal set { m_Parent = value; }
        }

        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
        {
            get { return Parent; }
        }

        public Artech.Common.Collections.IBaseCollection<GXCategoryElement> Categories
        {
            get { return m_Categories; }
        }

        public DocumentationElement Documentation
        {
            get { return m_Documentation; }
        }

        public GXCategoryElement AddGXCategory(Artech.Architecture.Common.Objects.KBCategory name)
        {
            GXCategoryElement element = new GXCategoryElement(name);

            m_Categories.Add(element);
            return element;
        }

        /// <summary>
        /// The parent is set here, so every path that adds to
        /// Categories attaches the child, including LoadFrom and Clone.
        /// </summary>
        private void Categories_ItemAdded(object sender, Artech.Common.Collections.CollectionItemEventArgs<GXCategoryElement> e)
        {
            e.Data.Parent = this;
        }

        public string InternalPath
        {
            get { return m_InternalPath; }
            internal set { m_InternalPath = value; }
        }

        internal void LoadFrom(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
        {
            InternalPath = element.InternalPath;
            if (element == null)
                throw new System.ArgumentNullException("element");

            if (element.Type != "GXCategories")
                throw new Artech.Packages.Patterns.PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "GXCategories"));

            // Discards existing categories and documentation before reading. Children with names
            // other than "category" or "documentation" are ignored.
            Initialize();

            // Stored child order becomes the order of Categories, which GetElement indexes into.
            foreach (Artech.Packages.Patterns.Objects.PatternInstanceElement child in element.Children)
            {
                switch (child.Name)
                {
                    case "category":
                        GXCategoryElement cView = new GXCategoryElement();
                        cView.LoadFrom(child);
                        Categories.Add(cView);

                        break;

                    case "documentation":
                        foreach (Artech.Packages.Patterns.Objects.PatternInstanceElement documentationContentElem in child.Children)
                        {
                            DocumentationContentElement documentationContentEl = new DocumentationContentElement();
                            documentationContentEl.LoadFrom(documentationContentElem);
                            Documentation.Add(documentationContentEl);
                        }
                        break;
                }
            }
        }

        internal void SaveTo(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
        {
            if (element == null)
                throw new System.ArgumentNullException("element");

            if (element.Type != "GXCategories")
                throw new Artech.Packages.Patterns.PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "GXCategories"));

            // Clears the target so the saved tree holds only the current contents.
            element.Initialize();

            Artech.Packages.Patterns.Objects.PatternInstanceElement eChild;
            if (m_Categories != null)
            {
                foreach (GXCategoryElement categoryView in Categories)
                {
                    eChild = element.Children.AddNewElement("category");
                    categoryView.SaveTo(eChild);
                }
            }

            Artech.Packages.Patterns.Objects.PatternInstanceElement ceChild;
            if (m_Documentation != null)
            {
                // The "documentation" node is created only when there is content. The loop below
                // looks it up by that name and does not run when the collection is empty.
                if (m_Documentation.Count > 0)
                    element.Children.AddNewElement("documentation");

                foreach (DocumentationContentElement documentationContentView in Documentation)
                {
                    ceChild = element.Children["documentation"].Children.AddNewElement("content");
                    documentationContentView.SaveTo(ceChild);
                }
            }
            // Records the path of the node just written so later lookups match the stored tree.
            InternalPath = element.InternalPath;
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        /// <summary>
        /// Returns a deep copy of this element
        /// </summary>
        public GXCategoriesElement Clone()
        {
            // Parent and internal path are not copied. Copied categories get the
            // clone as parent through ItemAdded.
            GXCategoriesElement clonedElement = new GXCategoriesElement();

            foreach (GXCategoryElement currentCategoryView in this.Categories)
            {
                clonedElement.Categories.Add(currentCategoryView.Clone());
            }

            foreach (DocumentationContentElement currentDocumentationContent in this.Documentation)
            {
                clonedElement.Documentation.Add(currentDocumentationContent.Clone());
            }
            return clonedElement;
        }

        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Consumes the caller's list from the front, removing each segment it handles.
        /// ParseChildPath splits a segment into a name and an index. An index out of range yields
        /// null, and an unknown name throws.
        /// </summary>
        internal object GetElement(System.Collections.Generic.List<string> path)
        {
            if (path.Count == 0)
                return this;

            string childName;
            int childIndex;
            PXWorkWithInstance.ParseChildPath(path[0], out childName, out childIndex);
            path.RemoveAt(0);

            switch (childName)
            {
                case "category":
                    if ((this.m_Categories != null) && (childIndex >= 0) && (childIndex < this.m_Categories.Count))
                        return this.Categories[childIndex].GetElement(path);
                    else
                        return null;

                case "documentation":
                    // "documentation" alone returns the whole collection. A following segment must
                    // be named "content".
                    if (path.Count == 0)
                        return Documentation;

                    string childName1;
                    int childIndex1;
                    PXWorkWithInstance.ParseChildPath(path[0], out childName1, out childIndex1);
                    if (childName1 != "content")
                        throw new Artech.Packages.Patterns.PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName + "/" + childName1, GetType()));
                    // Both segments are removed before descending, so the content element sees
                    // only what remains.
                    path.RemoveAt(0);
                    if ((this.Documentation != null) && (childIndex1 >= 0) && (childIndex1 < this.Documentation.Count))
                        return this.Documentation[childIndex1].GetElement(path);
                    else
                        return null;

                default:
                    throw new Artech.Packages.Patterns.PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, GetType()));

            }
        }

        public override string ToString()
        {
            return "Categories";
        }
    }
}
