/*
 * Models one tab of a filter layout: a description, column and row style strings, documentation
 * content, and one ordered list of mixed child elements (rows, attributes, variables, variable
 * references, labels, column groups, commander forms and rectangles). That mixed list is the only
 * storage for children. The typed properties such as Rows or Labels build new read-only lists by
 * filtering it by type, so an index in one of them counts only items of that kind. An ItemAdded
 * handler on the list makes this tab each child's Parent and throws for any other type. LoadFrom
 * and SaveTo map each kind to a child name in a PatternInstanceElement and keep the list order.
 * SaveTo writes only settings that were explicitly set, and GetElement resolves paths through the
 * typed views.
 */
namespace SyriVia.Patterns.PXWorkWith
{
using System;
using System.Collections.Generic;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Collections;
using Artech.Packages.Patterns;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common;
using Artech.Architecture.Common.Objects;
using Artech.Common.Properties;

    /// <summary>
    /// Enumerating a tab yields its mixed items in insertion order; Clone relies on this to copy
    /// them.
    /// </summary>
    public class FilterTabElement: IEnumerable<IPXWorkWithInstanceElement>, IPXWorkWithInstanceElement
    {
        /// <summary>
        /// Name of this element, for internal use only.
        /// </summary>
        protected string m_ElementName;

        private string m_Description;
        /// <summary>
        /// Each string setting has a flag like this one. It stays true until the setter is used or
        /// LoadFrom finds a non-default stored attribute, and SaveTo writes the setting only when
        /// the flag is false.
        /// </summary>
        private bool m_IsDescriptionDefault;

        private string m_ColumnsStyle;
        private bool m_IsColumnsStyleDefault;

        private string m_RowsStyle;
        private bool m_IsRowsStyleDefault;

        private DocumentationElement m_Documentation;

        /// <summary>
        /// All child kinds share one list so that their relative order survives a save and a
        /// reload; the typed properties filter it.
        /// </summary>
        private BaseCollection<IPXWorkWithInstanceElement> m_Items;

        /// <summary>
        /// Typed as FilterTabsElement; Instance reads Parent.Instance, so the tab must be attached
        /// to a parent first.
        /// </summary>
        private FilterTabsElement m_Parent;
        private string m_InternalPath;


        /// <summary>
        /// Initializes an instance of the <see cref="FilterTabElement"/> class.
        /// </summary>
        public FilterTabElement()
        {
            // Runs here so the item list and documentation exist before any member is used.
            Initialize();
        }

        /// <summary>
        /// Initializes the instance.
        /// </summary>
        public void Initialize()
        {
            m_ElementName = "<Unknown>";

            // Empty strings are the in-memory defaults; while their flags stay true, SaveTo omits
            // them.
            m_Description = "";
            m_IsDescriptionDefault = true;

            m_ColumnsStyle = "";
            m_IsColumnsStyleDefault = true;

            m_RowsStyle = "";
            m_IsRowsStyleDefault = true;

            m_Documentation = new DocumentationElement();
            m_Documentation.Parent = this;
            // Uses the same child name that LoadFrom, SaveTo and GetElement look for.
            m_Documentation.ElementName = "documentation";

            m_Items = new BaseCollection<IPXWorkWithInstanceElement>();
            // Every addition passes through Items_ItemAdded, whether it comes from Add, an Add
            // method, LoadFrom, Clone or Items.Add.
            m_Items.ItemAdded += delegate(object sender, CollectionItemEventArgs<IPXWorkWithInstanceElement> e) { this.Items_ItemAdded(sender, e); };
        }



        /// <summary>
        /// Gets the PX WorkWith instance.
        /// </summary>
        /// <value>The instance.</value>
        public PXWorkWithInstance Instance
        {
            get 
            { 
                // Resolves only after Parent has been set; a null Parent makes this throw
                // NullReferenceException.
                return Parent.Instance; 
            }
        }

        public FilterTabsElement Parent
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

        /// <summary>
        /// Explicit implementation that exposes the typed Parent through the interface as
        /// read-only.
        /// </summary>
        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
        {
            get
            {
                return this.Parent;
            }
        }

        internal string ElementName
        {
            get 
            { 
                return m_ElementName; 
            }
        }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get 
            { 
                return m_Description; 
            }

            set 
            { 
                m_Description = value;
                // Any assignment clears the flag; setting Description to "" on a new tab still
                // makes SaveTo write description="", because only null values are skipped.
                m_IsDescriptionDefault = false;
            }
        }




        /// <summary>
        /// Gets or sets the style for columns.
        /// </summary>
        /// <value>The columns style.</value>
        public string ColumnsStyle
        {
            get 
            { 
                return m_ColumnsStyle; 
            }

            set 
            { 
                m_ColumnsStyle = value;
                // As with Description, any assignment marks the style as explicitly set.
                m_IsColumnsStyleDefault = false;
            }
        }

        /// <summary>
        /// Gets or sets the style for rows.
        /// </summary>
        /// <value>The rows style.</value>
        public string RowsStyle
        {
            get 
            { 
                return m_RowsStyle; 
            }

            set 
            { 
                m_RowsStyle = value;
                // As with Description, any assignment marks the style as explicitly set.
                m_IsRowsStyleDefault = false;
            }
        }

        /// <summary>
        /// Gets the rows.
        /// </summary>
        /// <value>The rows.</value>
        public IBaseCollection<FilterRowElement> Rows
        {
            get 
            {
                // Builds a new list on each call by scanning every item. For example, items
                // [label, row A, attribute, row B] give [row A, row B], so Rows[1] is row B. The
                // list does not follow later additions.
                IBaseCollection<FilterRowElement> list = new BaseCollection<FilterRowElement>();
                foreach (IPXWorkWithInstanceElement element in m_Items)
                {
                    if (element is FilterRowElement)
                        list.Add((FilterRowElement)element);
                }
                // It is read-only, so rows are added through AddFilterRow or Add and not through
                // this view.
                return list.AsReadOnly();
            }
        }

        /// <summary>
        /// Gets the filter attributes.
        /// </summary>
        /// <value>The filter attributes.</value>
        public IBaseCollection<FilterAttributeElement> Attributes
        {
            get 
            {
                // Filters the items the same way as Rows, keeping only filter attributes.
                IBaseCollection<FilterAttributeElement> list = new BaseCollection<FilterAttributeElement>();
                foreach (IPXWorkWithInstanceElement element in m_Items)
                {
                    if (element is FilterAttributeElement)
                        list.Add((FilterAttributeElement)element);
                }
                return list.AsReadOnly();
            }
        }

        /// <summary>
        /// Gets the filter variables.
        /// </summary>
        /// <value>The filter variables.</value>
        public IBaseCollection<VariableElement> Variables
        {
            get 
            {
                // Filters the items the same way, keeping only variables.
                IBaseCollection<VariableElement> list = new BaseCollection<VariableElement>();
                foreach (IPXWorkWithInstanceElement element in m_Items)
                {
                    if (element is VariableElement)
                        list.Add((VariableElement)element);
                }
                return list.AsReadOnly();
            }
        }

        /// <summary>
        /// Gets the filter variable references.
        /// </summary>
        /// <value>The filter variable references.</value>
        public IBaseCollection<VariableReferenceElement> VariableReferences
        {
            get
            {
                // Filters the items the same way, keeping only variable references.
                IBaseCollection<VariableReferenceElement> list = new BaseCollection<VariableReferenceElement>();
                foreach (IPXWorkWithInstanceElement element in m_Items)
                {
                    if (element is VariableReferenceElement)
                        list.Add((VariableReferenceElement)element);
                }
                return list.AsReadOnly();
            }
        }
 
       /// <summary>
        /// Gets the filter labels.
        /// </summary>
        /// <value>The filter labels.</value>
        public IBaseCollection<LabelElement> Labels
        {
            get 
            {
                // Filters the items the same way, keeping only labels.
                IBaseCollection<LabelElement> list = new BaseCollection<LabelElement>();
                foreach (IPXWorkWithInstanceElement element in m_Items)
                {
                    if (element is LabelElement)
                        list.Add((LabelElement)element);
                }
                return list.AsReadOnly();
            }
        }

        /// <summary>
        /// Gets the filter columns.
        /// </summary>
        /// <value>The filter columns.</value>
        public IBaseCollection<FilterColumnsElement> Columns
        {
            get 
            {
                // Filters the items the same way, keeping only column groups; a tab can hold
                // several.
                IBaseCollection<FilterColumnsElement> list = new BaseCollection<FilterColumnsElement>();
                foreach (IPXWorkWithInstanceElement element in m_Items)
                {
                    if (element is FilterColumnsElement)
                        list.Add((FilterColumnsElement)element);
                }
                return list.AsReadOnly();
            }
        }

        /// <summary>
        /// Gets the commander forms.
        /// </summary>
        /// <value>The commander forms.</value>
        public IBaseCollection<CommanderFormsElement> CommanderForms
        {
            get 
            {
                // Filters the items the same way, keeping only commander forms.
                IBaseCollection<CommanderFormsElement> list = new BaseCollection<CommanderFormsElement>();
                foreach (IPXWorkWithInstanceElement element in m_Items)
                {
                    if (element is CommanderFormsElement)
                        list.Add((CommanderFormsElement)element);
                }
                return list.AsReadOnly();
            }
        }

        /// <summary>
        /// Gets the rectangles.
        /// </summary>
        /// <value>The rectangles.</value>
        public IBaseCollection<RectangleElement> Rectangles
        {
            get 
            {
                // Filters the items the same way, keeping only rectangles.
                IBaseCollection<RectangleElement> list = new BaseCollection<RectangleElement>();
                foreach (IPXWorkWithInstanceElement element in m_Items)
                {
                    if (element is RectangleElement)
                        list.Add((RectangleElement)element);
                }
                return list.AsReadOnly();
            }
        }


        /// <summary>
        /// Gets the documentation.
        /// </summary>
        /// <value>The documentation.</value>
        public DocumentationElement Documentation
        {
            get 
            { 
                return m_Documentation; 
            }
        }

 
        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <value>The items.</value>
        public IBaseCollection<IPXWorkWithInstanceElement> Items
        {
            get 
            {
                // Unlike the filtered views, this is the live list; adding to it also runs the
                // type check and sets the parent.
                return m_Items;
            }
        }




        public IEnumerator<IPXWorkWithInstanceElement> GetEnumerator()
        {
            // Enumerates the live list, all kinds mixed, in insertion order.
            return m_Items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return m_Items.GetEnumerator();
        }



        /// <summary>
        /// Adds the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        public void Add(IPXWorkWithInstanceElement item)
        {
            // Items_ItemAdded sets the item's Parent, or throws if its type is not one of the
            // eight supported kinds.
            m_Items.Add(item);    
        }

        /// <summary>
        /// Adds the filter row.
        /// </summary>
        /// <returns></returns>
        public FilterRowElement AddFilterRow()
        {
            FilterRowElement item = new FilterRowElement();
            // Parent is set by Items_ItemAdded during Add, so the returned row is already
            // attached.
            m_Items.Add(item);
            return item;
        }

        void Rows_ItemAdded(object sender, CollectionItemEventArgs<FilterRowElement> e)
        {
            e.Data.Parent = this;
        }

        /// <summary>
        /// Adds the filter attribute.
        /// </summary>
        /// <returns></returns>
        public FilterAttributeElement AddFilterAttribute()
        {
            FilterAttributeElement element = new FilterAttributeElement();
            m_Items.Add(element);
            return element;
        }


        /// <summary>
        /// Adds the filter attribute.
        /// </summary>
        /// <returns></returns>
        public FilterAttributeElement AddFilterAttribute(Artech.Genexus.Common.Objects.Attribute name)
        {
            // The given attribute goes to the element's constructor before the element is added
            // and parented.
            FilterAttributeElement element = new FilterAttributeElement(name);
            m_Items.Add(element);
            return element;
        }

        /// <summary>
        /// Finds the filter attribute.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public FilterAttributeElement FindFilterAttribute(Artech.Genexus.Common.Objects.Attribute name)
        {
            // Searches a new Attributes list, so only attribute items are compared, using ==
            // between their Name and the argument.
            return this.Attributes.Find(delegate(FilterAttributeElement filterAttributeElement) { return filterAttributeElement.Name == name; });
        }

        void Attributes_ItemAdded(object sender, CollectionItemEventArgs<FilterAttributeElement> e)
        {
            e.Data.Parent = this;
        }

        /// <summary>
        /// Adds the filter variable.
        /// </summary>
        /// <returns></returns>
        public VariableElement AddVariable()
        {
            VariableElement element = new VariableElement();
            m_Items.Add(element);
            return element;
        }

        /// <summary>
        /// Adds the filter variable.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public VariableElement AddVariable(string name)
        {
            VariableElement element = new VariableElement(name);
            m_Items.Add(element);
            return element;
        }

        /// <summary>
        /// Finds the filter variable.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public VariableElement FindVariable(string name)
        {
            // Compares names with string ==, which is ordinal and case-sensitive, and looks only
            // at variable items.
            return this.Variables.Find(delegate(VariableElement variableElement) { return variableElement.Name == name; });
        }

        void Variables_ItemAdded(object sender, CollectionItemEventArgs<VariableElement> e)
        {
            e.Data.Parent = this;
        }

        /// <summary>
        /// Adds the variable reference.
        /// </summary>
        /// <returns></returns>
        public VariableReferenceElement AddVariableReference()
        {
            VariableReferenceElement element = new VariableReferenceElement();
            m_Items.Add(element);
            return element;
        }

        void VariableReferences_ItemAdded(object sender, CollectionItemEventArgs<VariableReferenceElement> e)
        {
            e.Data.Parent = this;
        }

        /// <summary>
        /// Adds the label.
        /// </summary>
        /// <returns></returns>
        public LabelElement AddLabel()
        {
            LabelElement item = new LabelElement();
            m_Items.Add(item);
            return item;
        }

        void Labels_ItemAdded(object sender, CollectionItemEventArgs<LabelElement> e)
        {
            e.Data.Parent = this;
        }

        /// <summary>
        /// Adds the filter columns.
        /// </summary>
        /// <returns></returns>
        public FilterColumnsElement AddFilterColumns()
        {
            FilterColumnsElement element = new FilterColumnsElement();
            // Each call adds a separate column group to the item list.
            m_Items.Add(element);
            return element;
        }

        void Columns_ItemAdded(object sender, CollectionItemEventArgs<FilterColumnsElement> e)
        {
            e.Data.Parent = this;
        }

        /// <summary>
        /// Adds the commander forms.
        /// </summary>
        /// <returns></returns>
        public CommanderFormsElement AddCommanderForms()
        {
            CommanderFormsElement element = new CommanderFormsElement();
            m_Items.Add(element);
            return element;
        }

        void CommanderForms_ItemAdded(object sender, CollectionItemEventArgs<CommanderFormsElement> e)
        {
            e.Data.Parent = this;
        }

        /// <summary>
        /// Adds the rectangle.
        /// </summary>
        /// <returns></returns>
        public RectangleElement AddRectangle()
        {
            RectangleElement item = new RectangleElement();
            m_Items.Add(item);
            return item;
        }

        void Rectangles_ItemAdded(object sender, CollectionItemEventArgs<RectangleElement> e)
        {
            e.Data.Parent = this;
        }


        /// <summary>
        /// Adds the documentation content.
        /// </summary>
        /// <returns></returns>
        public DocumentationContentElement AddDocumentationContent()
        {
            DocumentationContentElement item = new DocumentationContentElement();
            // Documentation content lives outside Items, so it does not appear in enumeration or
            // in the typed views.
            m_Documentation.Add(item);
            return item;
        }




        void Items_ItemAdded(object sender, CollectionItemEventArgs<IPXWorkWithInstanceElement> e)
        {
            // Types are tested in this order. A type matching none of the eight kinds raises
            // PatternInstanceException naming both types, so only these kinds ever receive this
            // tab as Parent.
            if (e.Data is FilterRowElement) 
                ((FilterRowElement)e.Data).Parent = this;
            else if (e.Data is FilterAttributeElement) 
                ((FilterAttributeElement)e.Data).Parent = this;
            else if (e.Data is VariableElement) 
                ((VariableElement)e.Data).Parent = this;
            else if (e.Data is VariableReferenceElement) 
                ((VariableReferenceElement)e.Data).Parent = this;
            else if (e.Data is LabelElement) 
                ((LabelElement)e.Data).Parent = this;
            else if (e.Data is FilterColumnsElement) 
                ((FilterColumnsElement)e.Data).Parent = this;
            else if (e.Data is CommanderFormsElement) 
                ((CommanderFormsElement)e.Data).Parent = this;
            else if (e.Data is RectangleElement) 
                ((RectangleElement)e.Data).Parent = this;
            else 
                throw new PatternInstanceException(string.Format("An object of an unexpected type {0} was added as child of {1}.", e.Data.GetType(), this.GetType()));
        }

        /// <summary>
        /// The full path of the element, including parents.
        /// </summary>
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
        /// Loads from.
        /// </summary>
        /// <param name="element">The element.</param>
        internal void LoadFrom(PatternInstanceElement element)
        {
            InternalPath = element.InternalPath;

            if (element == null)
                throw new ArgumentNullException("element");

            // Rejects elements of any other type, so the attribute and child names read below
            // apply.
            if (element.Type != "FilterTab")
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "FilterTab"));

            // Replaces the item list and the documentation, so loading discards existing children
            // and does not append to them.
            Initialize();

            m_ElementName = element.Name;


            // Each string setting copies both its value and its default state, so a round trip
            // writes back exactly the attributes that were explicitly set in the source.
            m_Description = element.Attributes.GetPropertyValue<string>("description");
            m_IsDescriptionDefault = element.Attributes.IsPropertyDefault("description");


            m_ColumnsStyle = element.Attributes.GetPropertyValue<string>("columnsStyle");
            m_IsColumnsStyleDefault = element.Attributes.IsPropertyDefault("columnsStyle");


            m_RowsStyle = element.Attributes.GetPropertyValue<string>("rowsStyle");
            m_IsRowsStyleDefault = element.Attributes.IsPropertyDefault("rowsStyle");


            
            //Load children
            FilterRowElement filterRowElement;
            FilterAttributeElement filterAttributeElement;
            VariableElement filterVariableElement;
            VariableReferenceElement filterVariableReferenceElement;
            LabelElement filterLabelElement;
            FilterColumnsElement filterColumnsElement;
            CommanderFormsElement commanderFormsElement;
            RectangleElement rectangleElement;

            DocumentationContentElement documentationContentElement;

            // Children are read in stored order and added through Add, so the item list mirrors
            // that order and each child gets its Parent. Names not listed here are skipped.
            foreach (PatternInstanceElement childElement in element.Children)
            {
                switch (childElement.Name)
                {
                    case "row":
                        filterRowElement = new FilterRowElement();
                        filterRowElement.LoadFrom(childElement);
                        this.Add(filterRowElement);
                        break;

                    case "attribute":
                        filterAttributeElement = new FilterAttributeElement();
                        filterAttributeElement.LoadFrom(childElement);
                        this.Add(filterAttributeElement);
                        break;

                    case "variable":
                        filterVariableElement = new VariableElement();
                        filterVariableElement.LoadFrom(childElement);
                        this.Add(filterVariableElement);
                        break;

                    case "variableReference":
                        filterVariableReferenceElement = new VariableReferenceElement();
                        filterVariableReferenceElement.LoadFrom(childElement);
                        this.Add(filterVariableReferenceElement);
                        break;

                    case "label":
                        filterLabelElement = new LabelElement();
                        filterLabelElement.LoadFrom(childElement);
                        this.Add(filterLabelElement);
                        break;

                    // Stored "columns" children are loaded as FilterColumnsElement, whose own
                    // LoadFrom requires the element type "FilterColumns".
                    case "columns":
                        filterColumnsElement = new FilterColumnsElement();
                        filterColumnsElement.LoadFrom(childElement);
                        this.Add(filterColumnsElement);
                        break;

                    case "commanderForms":
                        commanderFormsElement = new CommanderFormsElement();
                        commanderFormsElement.LoadFrom(childElement);
                        this.Add(commanderFormsElement);
                        break;

                    case "rectangle":
                        rectangleElement = new RectangleElement();
                        rectangleElement.LoadFrom(childElement);
                        this.Add(rectangleElement);
                        break;

                    case "documentation":
                        // Each grandchild of the documentation node is loaded as content, whatever
                        // its name.
                        foreach (PatternInstanceElement childChildElement in childElement.Children)
                        {
                            documentationContentElement = new DocumentationContentElement();
                            documentationContentElement.LoadFrom(childChildElement);
                            Documentation.Add(documentationContentElement);
                        }
                        break;
                }
            }
        }
        
        /// <summary>
        /// Saves to.
        /// </summary>
        /// <param name="element">The element.</param>
        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null)
                throw new ArgumentNullException("element");

            if (element.Type != "FilterTab")
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "FilterTab"));

            // Cleared first so the target holds only what this method writes.
            element.Initialize();

            // Marks the target as serializing until the matching reset at the end of the method.
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
            
            PatternInstanceElement x;

            // Skipped while at its default; a new tab writes none of its three string attributes.
            SaveAttribute(element, "description", m_Description, m_IsDescriptionDefault);



            SaveAttribute(element, "columnsStyle", m_ColumnsStyle, m_IsColumnsStyleDefault);



            SaveAttribute(element, "rowsStyle", m_RowsStyle, m_IsRowsStyleDefault);




            // Documentation is written before the items, so the saved "documentation" child comes
            // first; LoadFrom accepts it in any position.
            if (m_Documentation != null)
            {
                // The node is created only when there is content; with none, the loop does not run
                // and the "documentation" lookup is never made.
                if (m_Documentation.Count > 0)
                    element.Children.AddNewElement("documentation");

                foreach (DocumentationContentElement documentationContentElement in this.Documentation)
                {
                    x = element.Children["documentation"].Children.AddNewElement("content");
                    documentationContentElement.SaveTo(x);
                }
            }
            
            //Create children
            PatternInstanceElement filterRowElement;
            PatternInstanceElement filterAttributeElement;
            PatternInstanceElement filterVariableElement;
            PatternInstanceElement filterVariableReferenceElement;
            PatternInstanceElement filterLabelElement;
            PatternInstanceElement filterColumnsElement;
            PatternInstanceElement commanderFormsElement;
            PatternInstanceElement rectangleElement;
            // Items are written in list order, each under the name that LoadFrom maps back to the
            // same type. Items_ItemAdded admits only these eight types, so each item matches one
            // branch.
            foreach (IPXWorkWithInstanceElement childElement in m_Items)
            {
                if (childElement is FilterRowElement)
                {
                    filterRowElement = element.Children.AddNewElement("row");
                    ((FilterRowElement)childElement).SaveTo(filterRowElement);
                } 
                else if (childElement is FilterAttributeElement)
                {
                    filterAttributeElement = element.Children.AddNewElement("attribute");
                    ((FilterAttributeElement)childElement).SaveTo(filterAttributeElement);
                } 
                else if (childElement is VariableElement)
                {
                    filterVariableElement = element.Children.AddNewElement("variable");
                    ((VariableElement)childElement).SaveTo(filterVariableElement);
                } 
                else if (childElement is VariableReferenceElement)
                {
                    filterVariableReferenceElement = element.Children.AddNewElement("variableReference");
                    ((VariableReferenceElement)childElement).SaveTo(filterVariableReferenceElement);
                } 
                else if (childElement is LabelElement)
                {
                    filterLabelElement = element.Children.AddNewElement("label");
                    ((LabelElement)childElement).SaveTo(filterLabelElement);
                } 
                else if (childElement is FilterColumnsElement)
                {
                    // The name "columns" matches the LoadFrom and GetElement cases for column
                    // groups.
                    filterColumnsElement = element.Children.AddNewElement("columns");
                    ((FilterColumnsElement)childElement).SaveTo(filterColumnsElement);
                } 
                else if (childElement is CommanderFormsElement)
                {
                    commanderFormsElement = element.Children.AddNewElement("commanderForms");
                    ((CommanderFormsElement)childElement).SaveTo(commanderFormsElement);
                } 
                else if (childElement is RectangleElement)
                {
                    rectangleElement = element.Children.AddNewElement("rectangle");
                    ((RectangleElement)childElement).SaveTo(rectangleElement);
                } 
            }

            // Records the path of the element just written, as LoadFrom does for the element it
            // reads.
            this.InternalPath = element.InternalPath;

            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            // Null values and values still at their default are skipped, leaving the attribute as
            // the target has it after Initialize.
            if (!isAttDefault && attValue != null)
                element.Attributes[attName] = attValue;
        }

        /// <summary>
        /// Clones that instance.
        /// </summary>
        /// <returns></returns>
        public FilterTabElement Clone()
        {
            FilterTabElement clone = new FilterTabElement();

            // The setters mark all three settings on the clone as explicitly set, so its SaveTo
            // writes them even when the source left them at their defaults.
            clone.Description = Description;
            clone.ColumnsStyle = ColumnsStyle;
            clone.RowsStyle = RowsStyle;

            foreach (DocumentationContentElement documentationContentElement in this.Documentation)
                clone.Documentation.Add(documentationContentElement.Clone());

            // Enumerates this tab's items and adds a clone of each through Add, which reparents it
            // to the new tab and keeps the original order.
            foreach (IPXWorkWithInstanceElement childElement in this)
                clone.Add(childElement.Clone());

            return clone;
        }

        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
        {
            return Clone();
        }

        internal object GetElement(List<string> path)
        {
            // An empty path ends at this tab. Each level removes the segment it handles, so the
            // caller's list is shortened.
            if (path.Count == 0)
                return this;

            string elementName;
            int elementIndex;
            // Splits the first segment into a child name and an index, then drops it so the
            // recursive call sees only the rest.
            PXWorkWithInstance.ParseChildPath(path[0], out elementName, out elementIndex);
            path.RemoveAt(0);

            switch (elementName)
            {
                case "row":
                    // The index counts within the typed view, not in Items. With items [label, row
                    // A, row B], row index 1 resolves to row B. An index out of range returns
                    // null, and each property access builds a new filtered list.
                    if (this.Rows != null && elementIndex >= 0 && elementIndex < this.Rows.Count) 
                        return this.Rows[elementIndex].GetElement(path);
                    else
                        return null;

                case "attribute":
                    // Indexed within the attribute view; out of range returns null.
                    if (this.Attributes != null && elementIndex >= 0 && elementIndex < this.Attributes.Count) 
                        return this.Attributes[elementIndex].GetElement(path);
                    else
                        return null;

                case "variable":
                    // Indexed within the variable view; out of range returns null.
                    if (this.Variables != null && elementIndex >= 0 && elementIndex < this.Variables.Count) 
                        return this.Variables[elementIndex].GetElement(path);
                    else
                        return null;

                case "variableReference":
                    // Indexed within the variable reference view; out of range returns null.
                    if (this.VariableReferences != null && elementIndex >= 0 && elementIndex < this.VariableReferences.Count) 
                        return this.VariableReferences[elementIndex].GetElement(path);
                    else
                        return null;

                case "label":
                    // Indexed within the label view; out of range returns null.
                    if (this.Labels != null && elementIndex >= 0 && elementIndex < this.Labels.Count) 
                        return this.Labels[elementIndex].GetElement(path);
                    else
                        return null;

                case "columns":
                    // Indexed among column groups only; with two groups, index 1 is the second
                    // group wherever it sits in Items.
                    if (this.Columns != null && elementIndex >= 0 && elementIndex < this.Columns.Count) 
                        return this.Columns[elementIndex].GetElement(path);
                    else
                        return null;

                case "commanderForms":
                    // Indexed within the commander forms view; out of range returns null.
                    if (this.CommanderForms != null && elementIndex >= 0 && elementIndex < this.CommanderForms.Count) 
                        return this.CommanderForms[elementIndex].GetElement(path);
                    else
                        return null;

                case "rectangle":
                    // Indexed within the rectangle view; out of range returns null.
                    if (this.Rectangles != null && elementIndex >= 0 && elementIndex < this.Rectangles.Count) 
                        return this.Rectangles[elementIndex].GetElement(path);
                    else
                        return null;

                case "documentation":
                    // A path that stops at "documentation" returns the documentation node;
                    // otherwise the next segment must be a "content" item.
                    if (path.Count == 0)
                        return this.Documentation;

                    string contentName;
                    int contentIndex;
                    PXWorkWithInstance.ParseChildPath(path[0], out contentName, out contentIndex);
                    // Any other name is reported in combined form, such as "documentation/x".
                    if (contentName != "content")
                        throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName + "/" + contentName, this.GetType()));
                    path.RemoveAt(0);

                    if (this.Documentation != null && contentIndex >= 0 && contentIndex < Documentation.Count) 
                        return this.Documentation[contentIndex].GetElement(path);
                    else
                        return null;
            }

            // Reached for any child name not handled above.
            throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName, this.GetType()));
        }

        public override string ToString()
        {
            // Formats with the current culture; a Description of "Search" gives "Tab (Search)",
            // and an unset tab shows "Tab ()".
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "Tab ({0})", Description);
        }
    }
}
