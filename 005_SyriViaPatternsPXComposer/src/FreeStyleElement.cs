/*
 * Models a FreeStyle pattern element: string settings, each with a default flag, plus an ordered
 * list of child elements (columns, component, embedded, rectangle, regions) and a separate
 * documentation collection. Adding a child to Items fires Items_ItemAdded, which makes this
 * element the child's parent or rejects any other type. LoadFrom rebuilds everything from a
 * PatternInstanceElement of type "FreeStyle" and calls each child's own LoadFrom. SaveTo writes
 * non-default settings, then one "documentation" node with its "content" entries, then the mapped
 * children in list order. GetElement resolves a path of segments one at a time, removing each
 * segment from the list as it descends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Artech.Common.Collections;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

using Artech.Common;

namespace SyriVia.Patterns.PXComposer
{
    public class FreeStyleElement:IEnumerable<IPXComposerInstanceElement>, IPXComposerInstanceElement
    {
        //Constants.
        public static class GridScrollValue
        {
            /// <summary>
            /// Default value for GridScroll set by Initialize.
            /// </summary>
            public const string Enabled = "Enabled";
            public const string Disabled = "Disabled";
        }

        public static class PageValue
        {
            /// <summary>
            /// Default value for Page set by Initialize.
            /// </summary>
            public const string Unlimited = "<unlimited>";
        }

        //Fields.
        protected string m_ElementName;
        /// <summary>
        /// The same value and default-flag pairing as in DocumentationContentElement. A flag is
        /// cleared by any setter and reset by Initialize.
        /// </summary>
        private string m_Name;
        private bool m_IsNameDefault;
        private string m_LoadCode;
        private bool m_IsLoadCodeDefault;
        private string m_Title;
        private bool m_IsTitleDefault;
        private string m_Height;
        private bool m_IsHeightDefault;
        private string m_FsColumns;
        private bool m_IsFsColumnsDefault;
        private string m_GridScroll;
        private bool m_IsGridScrollDefault;
        private string m_Page;
        private bool m_IsPageDefault;
        /// <summary>
        /// Kept apart from m_Items: documentation is saved as one grouping node, while items are
        /// saved as direct children.
        /// </summary>
        private DocumentationElement m_Documentation;
        /// <summary>
        /// Holds every mapped child in insertion order. The typed properties such as Columns and
        /// Regions are filtered views of this list.
        /// </summary>
        private BaseCollection<IPXComposerInstanceElement> m_Items;
        private IPXComposerInstanceElement m_Parent;
        private string m_InternalPath;

        //Constructors. Empty Constructor.
        public FreeStyleElement()
        {
            Initialize();
        }

        //Constructor. [Name] property.
        public FreeStyleElement(string name)
        {
            Initialize();
            // Goes through the property setter, so Name is marked non-default and will be saved.
            Name = name;
        }

        //Initialization method.
        public void Initialize()
        {
            // Calling this again (LoadFrom does) replaces both collections with new empty ones, so
            // children held before are dropped from this element.
            m_ElementName = "<Unknown>";
            m_Name = "";
            m_IsNameDefault = true;
            m_LoadCode = "";
            m_IsLoadCodeDefault = true;
            m_Title = "";
            m_IsTitleDefault = true;
            m_Height = "";
            m_IsHeightDefault = true;
            m_FsColumns = "";
            m_IsFsColumnsDefault = true;
            // GridScroll and Page start with non-empty defaults, but their flags are still true,
            // so SaveTo leaves them out until they are assigned.
            m_GridScroll = GridScrollValue.Enabled;
            m_IsGridScrollDefault = true;
            m_Page = PageValue.Unlimited;
            m_IsPageDefault = true;
            m_Documentation = new DocumentationElement();
            // Parent must be set before any entry is added, because DocumentationElement's handler
            // throws when Parent is null.
            m_Documentation.Parent = this;
            m_Documentation.ElementName = "documentation";
            m_Items = new BaseCollection<IPXComposerInstanceElement>();
            // Every add to m_Items goes through Items_ItemAdded, including adds from Add, the AddX
            // helpers, LoadFrom and Clone.
            m_Items.ItemAdded += Items_ItemAdded;
        }

        //Propperties.
        public PXComposerInstance Instance
        {
            // Needs Parent to be set, since it asks the parent for the instance.
            get { return Parent.Instance; }
        }

        public IPXComposerInstanceElement Parent
        {
            get { return m_Parent; }
            internal set { m_Parent = value; }
        }
        IPXComposerInstanceElement IPXComposerInstanceElement.Parent
        {
            get { return Parent; }
        }

        internal string ElementName
        {
            get { return m_ElementName; }
        }

        /// <summary>
        /// Setting a property such as Name to "" still marks it non-default, so it is then written
        /// as an explicit attribute.
        /// </summary>
        public string Name
        {
            get { return m_Name; }
            set
            {
                m_Name = value;
                m_IsNameDefault = false;
            }
        }

        public string LoadCode
        {
            get { return m_LoadCode; }
            set
            {
                m_LoadCode = value;
                m_IsLoadCodeDefault = false;
            }
        }

        public string Title
        {
            get { return m_Title; }
            set
            {
                m_Title = value;
                m_IsTitleDefault = false;
            }
        }

        public string Height
        {
            get { return m_Height; }
            set
            {
                m_Height = value;
                m_IsHeightDefault = false;
            }
        }

        public string FsColumns
        {
            get { return m_FsColumns; }
            set
            {
                m_FsColumns = value;
                m_IsFsColumnsDefault = false;
            }
        }

        public string GridScroll
        {
            get { return m_GridScroll; }
            set
            {
                m_GridScroll = value;
                m_IsGridScrollDefault = false;
            }
        }

        public string Page
        {
            get { return m_Page; }
            set
            {
                m_Page = value;
                m_IsPageDefault = false;
            }
        }

        public IBaseCollection<ColumnsElement> Columns
        {
            get
            {
                // Each read builds a new read-only list by filtering m_Items with an is-check.
                // Adding to the result does not affect this element, and repeated reads repeat the
                // scan. Example: items [columns, rectangle, columns] give a Columns list of two
                // entries, with indexes 0 and 1.
                IBaseCollection<ColumnsElement> lReturn = new BaseCollection<ColumnsElement>();
                foreach (IPXComposerInstanceElement item in m_Items)
                {
                    if (item is ColumnsElement)
                    {
                        lReturn.Add((ColumnsElement) item);
                    }
                }
                return lReturn.AsReadOnly();
            }
        }

        public IBaseCollection<ComponentElement> Components
        {
            get
            {
                IBaseCollection<ComponentElement> lReturn = new BaseCollection<ComponentElement>();
                foreach (IPXComposerInstanceElement item in m_Items)
                {
                    if (item is ComponentElement)
                    {
                        lReturn.Add((ComponentElement) item);
                    }
                }
                return lReturn.AsReadOnly();
            }
        }

        public IBaseCollection<EmbeddedElement> Embeddeds
        {
            get
            {
                IBaseCollection<EmbeddedElement> lReturn = new BaseCollection<EmbeddedElement>();
                foreach (IPXComposerInstanceElement item in m_Items)
                {
                    if (item is EmbeddedElement)
                    {
                        lReturn.Add((EmbeddedElement) item);
                    }
                }
                return lReturn.AsReadOnly();
            }
        }

        public IBaseCollection<RectangleElement> Rectangles
        {
            get
            {
                IBaseCollection<RectangleElement> lReturn = new BaseCollection<RectangleElement>();
                foreach (IPXComposerInstanceElement item in m_Items)
                {
                    if (item is RectangleElement)
                    {
                        lReturn.Add((RectangleElement) item);
                    }
                }
                return lReturn.AsReadOnly();
            }
        }

        public IBaseCollection<RegionsElement> Regions
        {
            get
            {
                IBaseCollection<RegionsElement> lReturn = new BaseCollection<RegionsElement>();
                foreach (IPXComposerInstanceElement item in m_Items)
                {
                    if (item is RegionsElement)
                    {
                        lReturn.Add((RegionsElement) item);
                    }
                }
                return lReturn.AsReadOnly();
            }
        }

        public DocumentationElement Documentation
        {
            get { return m_Documentation; }
        }

        /// <summary>
        /// Unlike the typed views, this is the live collection, so adding to it sets parents and
        /// checks types through Items_ItemAdded.
        /// </summary>
        public IBaseCollection<IPXComposerInstanceElement> Items
        {
            get { return m_Items; }
        }

        //Enumerator.
        public IEnumerator<IPXComposerInstanceElement> GetEnumerator()
        {
            return m_Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_Items.GetEnumerator();
        }

        //Collection methods.
        public void Add(IPXComposerInstanceElement item)
        {
            // Accepts any IPXComposerInstanceElement, but Items_ItemAdded throws for types other
            // than the five mapped ones.
            m_Items.Add(item);
        }
        public ColumnsElement AddColumns()
        {
            // Each AddX helper creates a new child, appends it to the end of m_Items (which sets
            // its Parent), and returns it so the caller can fill it in.
            ColumnsElement lReturn = new ColumnsElement();
            m_Items.Add(lReturn);
            return lReturn;
        }
        void Columns_ItemAdded(object sender, CollectionItemEventArgs<ColumnsElement> e)
        {
            e.Data.Parent = this;
        }

        public ComponentElement AddComponent()
        {
            ComponentElement lReturn = new ComponentElement();
            m_Items.Add(lReturn);
            return lReturn;
        }
        void Components_ItemAdded(object sender, CollectionItemEventArgs<ComponentElement> e)
        {
            e.Data.Parent = this;
        }

        public EmbeddedElement AddEmbedded()
        {
            EmbeddedElement lReturn = new EmbeddedElement();
            m_Items.Add(lReturn);
            return lReturn;
        }
        void Embeddeds_ItemAdded(object sender, CollectionItemEventArgs<EmbeddedElement> e)
        {
            e.Data.Parent = this;
        }

        public RectangleElement AddRectangle()
        {
            RectangleElement lReturn = new RectangleElement();
            m_Items.Add(lReturn);
            return lReturn;
        }
        void Rectangles_ItemAdded(object sender, CollectionItemEventArgs<RectangleElement> e)
        {
            e.Data.Parent = this;
        }

        public RegionsElement AddRegions()
        {
            RegionsElement lReturn = new RegionsElement();
            m_Items.Add(lReturn);
            return lReturn;
        }
        public RegionsElement AddRegions(string name)
        {
            RegionsElement lReturn = new RegionsElement(name);
            m_Items.Add(lReturn);
            return lReturn;
        }
        public RegionsElement FindRegions(string name)
        {
            // Scans the filtered Regions view and matches Name with ordinal string equality.
            return this.Regions.Find((regionsElement) => {
                    return regionsElement.Name == name;
            });
        }
        void Regions_ItemAdded(object sender, CollectionItemEventArgs<RegionsElement> e)
        {
            e.Data.Parent = this;
        }

        public DocumentationContentElement AddDocumentationContent()
        {
            // Goes into the documentation collection rather than m_Items, so the entry's Parent is
            // this element through DocumentationElement's handler.
            DocumentationContentElement lReturn = new DocumentationContentElement();
            m_Documentation.Add(lReturn);
            return lReturn;
        }

        void Items_ItemAdded(object sender, CollectionItemEventArgs<IPXComposerInstanceElement> e)
        {
            // The cast in each branch is needed because Parent's setter is declared on the
            // concrete types and not on the interface.
            if(e.Data is ColumnsElement) {
                ((ColumnsElement) e.Data).Parent = this;
            }
            else if (e.Data is ComponentElement) {
                ((ComponentElement) e.Data).Parent = this;
            }
            else if (e.Data is EmbeddedElement) {
                ((EmbeddedElement) e.Data).Parent = this;
            }
            else if (e.Data is RectangleElement) {
                ((RectangleElement) e.Data).Parent = this;
            }
            else if (e.Data is RegionsElement) {
                ((RegionsElement) e.Data).Parent = this;
            }
            else throw new PatternInstanceException(String.Format("An object of an unexpected type {0} was added as child of {1}.", e.Data.GetType(), GetType()));
        }

        public string InternalPath
        {
            get { return m_InternalPath; }
            internal set { m_InternalPath = value; }
        }

        //Load\Save methods.
        internal void LoadFrom(PatternInstanceElement element)
        {
            InternalPath = element.InternalPath;

            if(element == null) {
                throw new ArgumentNullException("element");
            }
            if(element.Type != "FreeStyle") {
                throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "FreeStyle"));
            }

            // Resets the fields and collections before reading, so the loaded state matches the
            // element alone.
            Initialize();

            m_ElementName = element.Name;
            m_Name = element.Attributes.GetPropertyValue<string>("name");
                m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
            m_LoadCode = element.Attributes.GetPropertyValue<string>("loadCode");
                m_IsLoadCodeDefault = element.Attributes.IsPropertyDefault("loadCode");
            m_Title = element.Attributes.GetPropertyValue<string>("title");
                m_IsTitleDefault = element.Attributes.IsPropertyDefault("title");
            m_Height = element.Attributes.GetPropertyValue<string>("height");
                m_IsHeightDefault = element.Attributes.IsPropertyDefault("height");
            m_FsColumns = element.Attributes.GetPropertyValue<string>("fsColumns");
                m_IsFsColumnsDefault = element.Attributes.IsPropertyDefault("fsColumns");
            m_GridScroll = element.Attributes.GetPropertyValue<string>("gridScroll");
                m_IsGridScrollDefault = element.Attributes.IsPropertyDefault("gridScroll");
            m_Page = element.Attributes.GetPropertyValue<string>("page");
                m_IsPageDefault = element.Attributes.IsPropertyDefault("page");

            // Children are matched by Name and added in the element's order. A child whose name is
            // not in the switch is ignored.
            foreach(PatternInstanceElement elem in element.Children) {
                switch(elem.Name) {
                    case "columns":
                        ColumnsElement lColumnsElement = new ColumnsElement();
                        // Each child is loaded before it is added, and the add through this.Add
                        // then sets its Parent to this element.
                        lColumnsElement.LoadFrom(elem);
                        this.Add(lColumnsElement);
                        break;

                    case "component":
                        ComponentElement lComponentElement = new ComponentElement();
                        lComponentElement.LoadFrom(elem);
                        this.Add(lComponentElement);
                        break;

                    case "embedded":
                        EmbeddedElement lEmbeddedElement = new EmbeddedElement();
                        lEmbeddedElement.LoadFrom(elem);
                        this.Add(lEmbeddedElement);
                        break;

                    case "rectangle":
                        RectangleElement lRectangleElement = new RectangleElement();
                        lRectangleElement.LoadFrom(elem);
                        this.Add(lRectangleElement);
                        break;

                    case "regions":
                        RegionsElement lRegionsElement = new RegionsElement();
                        lRegionsElement.LoadFrom(elem);
                        this.Add(lRegionsElement);
                        break;

                    case "documentation":
                        // Every child of the documentation node is loaded as a
                        // DocumentationContentElement, whose LoadFrom throws if that child's Type
                        // is not "DocumentationContent".
                        foreach (PatternInstanceElement contentElement in elem.Children) {
                            DocumentationContentElement lDocumentationContentElement = new DocumentationContentElement();
                            lDocumentationContentElement.LoadFrom(contentElement);
                            this.Documentation.Add(lDocumentationContentElement);
                        }
                        break;
                }
            }
        }
        internal void SaveTo(PatternInstanceElement element)
        {
            if(element == null) {
                throw new ArgumentNullException("element");
            }
            if(element.Type != "FreeStyle") {
                throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "FreeStyle"));
            }

            element.Initialize();

            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

            // Settings are written only when their flags are cleared, so a loaded element keeps
            // the attributes it had as defaults unwritten.
            SaveAttribute(element, ("name"), Name, m_IsNameDefault);
            SaveAttribute(element, "loadCode", LoadCode, m_IsLoadCodeDefault);
            SaveAttribute(element, "title", Title, m_IsTitleDefault);
            SaveAttribute(element, "height", Height, m_IsHeightDefault);
            SaveAttribute(element, "fsColumns", FsColumns, m_IsFsColumnsDefault);
            SaveAttribute(element, "gridScroll", GridScroll, m_IsGridScrollDefault);
            SaveAttribute(element, "page", Page, m_IsPageDefault);

            // Documentation Container.
            if (this.Documentation != null) {
                // The grouping node is created only when there is at least one entry, so an empty
                // documentation list writes no "documentation" child.
                if (this.Documentation.Count > 0) {
                        element.Children.AddNewElement("documentation");
                }
                foreach (DocumentationContentElement item in this.Documentation) {
                    // Entries go under the single "documentation" node as "content" children, in
                    // collection order. This matches what LoadFrom reads back.
                    PatternInstanceElement lChild = element.Children["documentation"].Children.AddNewElement("content");
                    item.SaveTo(lChild);
                }
            }

            // Mapped elements.
            foreach (IPXComposerInstanceElement item in m_Items) {
                    // Mapped children are written directly under this element in m_Items order,
                    // each with the node name that LoadFrom's switch expects.
                    if (item is ColumnsElement) {
                            PatternInstanceElement lChild = element.Children.AddNewElement("columns");
                            ((ColumnsElement) item).SaveTo(lChild);
                    } else if (item is ComponentElement) {
                            PatternInstanceElement lChild = element.Children.AddNewElement("component");
                            ((ComponentElement) item).SaveTo(lChild);
                    } else if (item is EmbeddedElement) {
                            PatternInstanceElement lChild = element.Children.AddNewElement("embedded");
                            ((EmbeddedElement) item).SaveTo(lChild);
                    } else if (item is RectangleElement) {
                            PatternInstanceElement lChild = element.Children.AddNewElement("rectangle");
                            ((RectangleElement) item).SaveTo(lChild);
                    } else if (item is RegionsElement) {
                            PatternInstanceElement lChild = element.Children.AddNewElement("regions");
                            ((RegionsElement) item).SaveTo(lChild);
                    }
            }

            // Records the saved element's path and then clears the serializing marker set earlier.
            this.InternalPath = element.InternalPath;
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }
        void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if(!isAttDefault && attValue != null) {
                element.Attributes[attName] = attValue;
            }
        }

        //Clone.
        public FreeStyleElement Clone()
        {
            // Each setting is copied through its setter, and children are copied through their own
            // Clone methods. Adding them to the copy sets the copy as their Parent, while the copy
            // itself gets no Parent.
            FreeStyleElement lClone = new FreeStyleElement();
            lClone.Name = this.Name;
            lClone.LoadCode = this.LoadCode;
            lClone.Title = this.Title;
            lClone.Height = this.Height;
            lClone.FsColumns = this.FsColumns;
            lClone.GridScroll = this.GridScroll;
            lClone.Page = this.Page;
            foreach (DocumentationContentElement item in this.Documentation) {
                lClone.Documentation.Add(item.Clone());
            }
            // Enumerating this goes over m_Items, so children keep their order and mixed types.
            foreach (IPXComposerInstanceElement element in this) {
                lClone.Add(element.Clone());
            }
            return lClone;
        }

        IPXComposerInstanceElement IPXComposerInstanceElement.Clone()
        {
            return this.Clone();
        }

        internal object GetElement(List<string> path)
        {
            // An empty path resolves to this element. Otherwise path[0] is parsed into a name and
            // an index, then removed, and the rest of the list is passed to the matching child.
            // The caller's list is shortened along the way.
            if(path.Count == 0) {
                return this;
            }

            string fixedName;
            int index;

            PXComposerInstance.ParseChildPath(path[0], out fixedName, out index);

            path.RemoveAt(0);
            switch(fixedName) {
                case "columns":
                    // The index counts only children of the named type. Example: with items
                    // [columns, rectangle, columns], index 1 under "columns" picks the third item
                    // in m_Items. An index out of range returns null instead of throwing.
                    if((this.Columns != null) && (index >= 0) && (index < this.Columns.Count)) {
                        return this.Columns[index].GetElement(path);
                    }
                    return null;

                case "component":
                    if((this.Components != null) && (index >= 0) && (index < this.Components.Count)) {
                        return this.Components[index].GetElement(path);
                    }
                    return null;

                case "embedded":
                    if((this.Embeddeds != null) && (index >= 0) && (index < this.Embeddeds.Count)) {
                        return this.Embeddeds[index].GetElement(path);
                    }
                    return null;

                case "rectangle":
                    if((this.Rectangles != null) && (index >= 0) && (index < this.Rectangles.Count)) {
                        return this.Rectangles[index].GetElement(path);
                    }
                    return null;

                case "regions":
                    if((this.Regions != null) && (index >= 0) && (index < this.Regions.Count)) {
                        return this.Regions[index].GetElement(path);
                    }
                    return null;

                case "documentation":
                    // If "documentation" is the last segment, the whole collection is returned.
                    // Otherwise the next segment must parse to "content", or the lookup throws.
                    if(path.Count == 0) {
                        return this.Documentation;
                    }
                    else {
                        string fixedMappedName;
                        int mapIndex;
                        PXComposerInstance.ParseChildPath(path[0], out fixedMappedName, out mapIndex);
                        if (fixedMappedName != "content") throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", fixedName + "/" + fixedMappedName, GetType()));
                        path.RemoveAt(0);
                        // The content index counts documentation entries only. An index out of
                        // range gives null, and a valid one passes the remaining path to that
                        // entry.
                        if((this.Documentation != null) && (mapIndex >= 0) && (mapIndex < this.Documentation.Count)) {
                            return this.Documentation[mapIndex].GetElement(path);
                        }
                    }
                    return null;
            }
            // Reached only for a segment name that matches none of the cases above.
            throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", fixedName, GetType()));
        }

        // ToString
        public override string ToString()
        {
            return "FreeStyle";
        }
    }
}
