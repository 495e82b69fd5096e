/*
 * Holds the free-text search settings of a filter (caption, operator, case sensitivity, visibility
 * and a per-field option), plus a list of searchable attributes and documentation, and converts
 * them to and from a FilterSearch node. Items is the single store for children: its ItemAdded
 * handler attaches each added FilterSearchAttributeElement to this element and throws for any
 * other type. The Attributes view is filtered from Items on each read. LoadFrom and SaveTo reset
 * the node or object first, then read or write each setting with its default flag, then handle the
 * children. GetElement resolves attribute and documentation paths by index.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Artech.Common.Collections;
using Artech.Common.Properties;
using Artech.Common;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns;
using Artech.Genexus.Common.Objects;
using Artech.Architecture.Common.Objects;
using Attribute = Artech.Genexus.Common.Objects.Attribute;

namespace SyriVia.Patterns.PXWorkWith
{
    public class FilterSearchElement : IEnumerable<IPXWorkWithInstanceElement>, IPXWorkWithInstanceElement
    {
        /// <summary>
        /// Known values for FilterOperator; Contains is also the value Initialize sets.
        /// </summary>
        public static class FilterOperatorValue
        {
            public const string Contains = "Contains";
            public const string BeginsWith = "Begins with";
        }

        #region Private fields

        protected string m_ElementName = "<Unknown>";

        /// <summary>
        /// Every setting below is a value plus an Is...Default flag. The property setter clears the
        /// flag, LoadFrom copies it from the node, and SaveTo writes only settings whose flag is
        /// false.
        /// </summary>
        string m_Caption = "";
        bool m_IsCaptionDefault = true;

        bool m_OptionForIndividualFields = false;
        bool m_IsOptionForIndividualFieldsDefault = true;

        bool m_AlwaysVisible = false;
        bool m_IsAlwaysVisibleDefault = true;

        string m_FilterOperator = "Contains";
        bool m_IsFilterOperatorDefault = true;

        bool m_CaseSensitive = false;
        bool m_IsCaseSensitiveDefault = true;

        DocumentationElement m_Documentation = null;

        /// <summary>
        /// Holds all child elements; Initialize recreates it together with its event subscription.
        /// </summary>
        BaseCollection<IPXWorkWithInstanceElement> m_Items = null;

        /// <summary>
        /// Typed as FilterElement, so a search can only be attached under a filter; Instance is
        /// reached through it.
        /// </summary>
        FilterElement m_Parent = null;

        string m_InternalPath;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="FilterSearchElement"/> class.
        /// </summary>
        public FilterSearchElement()
        {
            Initialize();
        }

        /// <summary>
        /// Initializes the element.
        /// </summary>
        public void Initialize()
        {
            m_ElementName = "<Unknown>";

            m_Caption = "";
            m_IsCaptionDefault = true;

            m_OptionForIndividualFields = false;
            m_IsOptionForIndividualFieldsDefault = true;

            m_AlwaysVisible = false;
            m_IsAlwaysVisibleDefault = true;

            m_FilterOperator = "Contains";
            m_IsFilterOperatorDefault = true;

            m_CaseSensitive = false;
            m_IsCaseSensitiveDefault = true;

            // Documentation is recreated so that a reload does not keep entries from an earlier
            // load.
            m_Documentation = new DocumentationElement();
            m_Documentation.Parent = this;
            m_Documentation.ElementName = "documentation";

            m_Items = new BaseCollection<IPXWorkWithInstanceElement>();
            // The handler is subscribed on the freshly created collection, so repeated Initialize
            // calls never stack handlers on one collection.
            m_Items.ItemAdded += Items_ItemAdded;
        }

        #region Public properties

        /// <summary>
        /// Requires Parent to be set; otherwise this throws NullReferenceException.
        /// </summary>
        public PXWorkWithInstance Instance { get { return this.Parent.Instance; } }

        public FilterElement Parent 
        { 
            get { return this.m_Parent; }
            internal set { this.m_Parent = value; }
        }
        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent { get { return this.Parent; } }

        internal string ElementName { get { return this.m_ElementName; } }

        public string Caption
        {
            get { return this.m_Caption; }
            // Setting any value, including an empty caption, marks the caption as explicitly set.
            set
            {
                this.m_Caption = value;
                this.m_IsCaptionDefault = false;
            }
        }

        public bool OptionForIndividualFields
        {
            get { return this.m_OptionForIndividualFields; }
            set
            {
                this.m_OptionForIndividualFields = value;
                this.m_IsOptionForIndividualFieldsDefault = false;
            }
        }

        public bool AlwaysVisible
        {
            get { return this.m_AlwaysVisible; }
            set
            {
                this.m_AlwaysVisible = value;
                this.m_IsAlwaysVisibleDefault = false;
            }
        }

        public string FilterOperator
        {
            get { return this.m_FilterOperator; }
            set
            {
                this.m_FilterOperator = value;
                this.m_IsFilterOperatorDefault = false;
            }
        }

        public bool CaseSensitive
        {
            get { return this.m_CaseSensitive; }
            set
            {
                this.m_CaseSensitive = value;
                this.m_IsCaseSensitiveDefault = false;
            }
        }

        /// <summary>
        /// Builds a new list on every read by filtering Items for FilterSearchAttributeElement,
        /// then returns it read-only. A list obtained earlier does not reflect later changes to
        /// Items, and new attributes must be added through Items or the Add methods.
        /// </summary>
        public IBaseCollection<FilterSearchAttributeElement> Attributes
        {
            get
            {
                IBaseCollection<FilterSearchAttributeElement> result = new BaseCollection<FilterSearchAttributeElement>();
                foreach (IPXWorkWithInstanceElement item in this.m_Items)
                {
                    if (item is FilterSearchAttributeElement)
                    {
                        result.Add((FilterSearchAttributeElement)item);
                    }
                }

                return result.AsReadOnly();
            }
        }

        public DocumentationElement Documentation { get { return this.m_Documentation; } }

        /// <summary>
        /// Exposes the live collection; anything added through it passes the ItemAdded check.
        /// </summary>
        public IBaseCollection<IPXWorkWithInstanceElement> Items { get { return this.m_Items; } }

        public IEnumerator<IPXWorkWithInstanceElement> GetEnumerator() { return m_Items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return m_Items.GetEnumerator(); }

        /// <summary>
        /// Goes through the collection's ItemAdded event, so the item gets this element as Parent;
        /// if it is not a FilterSearchAttributeElement, a PatternInstanceException is thrown.
        /// </summary>
        public void Add(IPXWorkWithInstanceElement item)
        {
            m_Items.Add(item);
        }

        public FilterSearchAttributeElement AddFilterSearchAttribute()
        {
            FilterSearchAttributeElement result = new FilterSearchAttributeElement();
            m_Items.Add(result);
            return result;
        }
        /// <summary>
        /// Creates the child already bound to the given attribute before adding it.
        /// </summary>
        public FilterSearchAttributeElement AddFilterSearchAttribute(Attribute name)
        {
            FilterSearchAttributeElement result = new FilterSearchAttributeElement(name);
            m_Items.Add(result);
            return result;
        }
        /// <summary>
        /// Finds a element of type <see cref="FilterSearchAttributeElement"/> whose value of <see cref="FilterSearchAttributeElement.Name"/> is equalto the specified value.
        /// </summary>
        /// <param name="name">The value to look for.</param>
        /// <returns>The first element of type <see cref="FilterSearchAttributeElement"/> whose value of <see cref="FilterSearchAttributeElement.Name"/> is equalto the
        /// specified value, or <c>null</c> if none is found.</returns>
        public FilterSearchAttributeElement FindFilterSearchAttribute(Attribute name)
        {
            // Searches the filtered Attributes view and compares with ==, so a null argument
            // matches children whose Name is null.
            return Attributes.Find(delegate(FilterSearchAttributeElement filterSearchAttributeElement) { return filterSearchAttributeElement.Name == name; });
        }

        public DocumentationContentElement AddDocumentationContent()
        {
            DocumentationContentElement result = new DocumentationContentElement();
            m_Documentation.Add(result);
            return result;
        }

        /// <summary>
        /// Runs for every item added to Items and is the only place where attribute children
        /// receive their Parent.
        /// </summary>
        private void Items_ItemAdded(object sender, CollectionItemEventArgs<IPXWorkWithInstanceElement> e)
        {
            if (e.Data is FilterSearchAttributeElement)
            {
                ((FilterSearchAttributeElement)e.Data).Parent = this;
            }
            else
            {
                throw new PatternInstanceException(String.Format("An object of an unexpected type {0} was added as child of {1}.", e.Data.GetType(), this.GetType()));
            }
        }
        #endregion

        #region Load and save

        public string InternalPath
        {
            get { return this.m_InternalPath; }
            internal set { this.m_InternalPath = value; }
        }

        /// <summary>
        /// Rebuilds this object from a node of type FilterSearch. Any other type throws
        /// PatternInstanceException before the reset, leaving the current settings as they were.
        /// </summary>
        internal void LoadFrom(PatternInstanceElement element)
        {
            InternalPath = element.InternalPath;

            if (element == null) { throw new ArgumentNullException("element"); }

            if (element.Type != "FilterSearch")
            {
                throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "FilterSearch"));
            }

            Initialize();

            this.m_ElementName = element.Name;

            // Each setting is read with its default state, so settings absent from the node stay
            // unwritten when the object is saved again.
            this.m_Caption = element.Attributes.GetPropertyValue<string>("caption");
            this.m_IsCaptionDefault = element.Attributes.IsPropertyDefault("caption");

            this.m_OptionForIndividualFields = element.Attributes.GetPropertyValue<bool>("optionForIndividualFields");
            this.m_IsOptionForIndividualFieldsDefault = element.Attributes.IsPropertyDefault("optionForIndividualFields");

            this.m_AlwaysVisible = element.Attributes.GetPropertyValue<bool>("alwaysVisible");
            this.m_IsAlwaysVisibleDefault = element.Attributes.IsPropertyDefault("alwaysVisible");

            this.m_FilterOperator = element.Attributes.GetPropertyValue<string>("filterOperator");
            this.m_IsFilterOperatorDefault = element.Attributes.IsPropertyDefault("filterOperator");

            this.m_CaseSensitive = element.Attributes.GetPropertyValue<bool>("caseSensitive");
            this.m_IsCaseSensitiveDefault = element.Attributes.IsPropertyDefault("caseSensitive");

            // Children are dispatched by name, in node order, and unknown names are skipped. Add
            // routes each loaded attribute through ItemAdded, which sets its Parent.
            foreach (PatternInstanceElement child in element.Children)
            {
                switch (child.Name)
                {
                    case "attribute":
                        FilterSearchAttributeElement attribute = new FilterSearchAttributeElement();
                        attribute.LoadFrom(child);
                        Add(attribute);
                        break;
                    case "documentation":
                        foreach (PatternInstanceElement grandchild in child.Children)
                        {
                            DocumentationContentElement theContent = new DocumentationContentElement();
                            theContent.LoadFrom(grandchild);
                            Documentation.Add(theContent);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Replaces the content of a FilterSearch node with this object's settings, documentation
        /// and attribute children.
        /// </summary>
        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null) { throw new ArgumentNullException("element"); }

            if (element.Type != "FilterSearch")
            {
                throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "FilterSearch"));
            }

            element.Initialize();
            // The marker is set silently while writing and reset at the end.
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

            SaveAttribute(element, "caption", this.m_Caption, this.m_IsCaptionDefault);
            // The booleans are boxed, so the null test in SaveAttribute never skips them; only
            // their default flag decides.
            SaveAttribute(element, "optionForIndividualFields", this.m_OptionForIndividualFields, this.m_IsOptionForIndividualFieldsDefault);
            SaveAttribute(element, "alwaysVisible", this.m_AlwaysVisible, this.m_IsAlwaysVisibleDefault);
            SaveAttribute(element, "filterOperator", this.m_FilterOperator, this.m_IsFilterOperatorDefault);
            SaveAttribute(element, "caseSensitive", this.m_CaseSensitive, this.m_IsCaseSensitiveDefault);

            if (m_Documentation != null)
            {
                // The documentation node is added only when there is content. The loop runs only
                // in that case, so the indexer below always finds the node.
                if (m_Documentation.Count > 0)
                {
                    element.Children.AddNewElement("documentation");
                }
                foreach (DocumentationContentElement item in Documentation)
                {
                    PatternInstanceElement e = element.Children["documentation"].Children.AddNewElement("content");
                    item.SaveTo(e);
                }
            }

            // Attribute children are written after the documentation, one attribute node per item
            // in collection order. The type test passes over anything else, though ItemAdded
            // admits nothing else.
            foreach (IPXWorkWithInstanceElement item in m_Items)
            {
                if (item is FilterSearchAttributeElement)
                {
                    PatternInstanceElement e = element.Children.AddNewElement("attribute");
                    ((FilterSearchAttributeElement)item).SaveTo(e);
                }
            }

            // Taken after writing, so it reflects the node just saved.
            InternalPath = element.InternalPath;

            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        /// <summary>
        /// Writes only explicitly set, non-null values and leaves default settings out of the node.
        /// </summary>
        private void SaveAttribute(PatternInstanceElement element, String attName, Object attValue, bool isAttDefault)
        {
            if (!isAttDefault && attValue != null) { element.Attributes[attName] = attValue; }
        }
        #endregion

        /// <summary>
        /// Creates a detached deep copy: the settings are copied through the setters, and every
        /// documentation entry and item is cloned. Adding the cloned items through Add makes this
        /// copy their Parent.
        /// </summary>
        public FilterSearchElement Clone()
        {
            FilterSearchElement result = new FilterSearchElement();

            result.Caption = this.Caption;
            result.OptionForIndividualFields = this.OptionForIndividualFields;
            result.AlwaysVisible = this.AlwaysVisible;
            result.FilterOperator = this.FilterOperator;
            result.CaseSensitive = this.CaseSensitive;

            foreach (DocumentationContentElement item in this.Documentation)
            {
                result.Documentation.Add(item.Clone());
            }

            foreach (IPXWorkWithInstanceElement item in this)
            {
                result.Add(item.Clone());
            }
            return result;
        }
        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone() { return Clone(); }

        /// <summary>
        /// Gets the child element specified by the specified path.
        /// </summary>
        /// <param name="path">The path for the child element.</param>
        /// <returns>An instance of <see cref="PatternInstanceElement"/> for the child specified by <paramref name="path"/>.</returns>
        internal object GetElement(List<string> path)
        {
            // Consumes the caller's path list: the first segment is removed here and the rest is
            // passed down. An empty path returns this element.
            if (path.Count == 0) { return this; }

            string child;
            int index;
            PXWorkWithInstance.ParseChildPath(path[0], out child, out index);
            path.RemoveAt(0);

            switch (child)
            {
                case "attribute":
                    // Indexes into the filtered Attributes view, which is rebuilt on each access.
                    // For example, with two attribute children an index of 1 resolves from the
                    // second one, and an index of 2 falls through to the final return null.
                    if (this.Attributes != null && index >= 0 && index < this.Attributes.Count)
                    {
                        return this.Attributes[index].GetElement(path);
                    }
                    break;
                case "documentation":
                    // A path that ends at documentation returns the whole list; otherwise the next
                    // segment must name content.
                    if (path.Count == 0) { return this.Documentation; }
                    string grandchild;
                    int grandchildIndex;
                    PXWorkWithInstance.ParseChildPath(path[0], out grandchild, out grandchildIndex);
                    if (grandchild != "content")
                    {
                        throw new PatternInstanceException(String.Format("Child '{0}/{1}' not found in '{2}'.", child, grandchild, this.GetType()));
                    }
                    path.RemoveAt(0);
                    if (this.Documentation != null && grandchildIndex >= 0 && grandchildIndex < this.Documentation.Count)
                    {
                        return this.Documentation[grandchildIndex].GetElement(path);
                    }
                    else
                    {
                        return null;
                    }

                // Any other child name raises an error instead of returning null.
                default:
                    throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", child, this.GetType()));
            }
            return null;
        }

        #region System.Object overrides

        /// <summary>
        /// Returns a fixed label whatever the settings are.
        /// </summary>
        public override string ToString()
        {
            return "Search";
        }
        #endregion
    }
}
