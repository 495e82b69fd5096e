/*
 * Models one fixed-data section of a pattern instance: a set of typed properties, an ordered mixed
 * list of child elements (rows, attributes, variables, labels, columns, rectangles, actions and
 * their references) and a documentation block. Every child goes into m_Items, whose ItemAdded
 * handler sets the child's Parent to this section. The typed properties such as Rows or Attributes
 * are filtered read-only copies, rebuilt from that list on every read. LoadFrom reads a
 * PatternInstanceElement of type FixedDataSection into this object and SaveTo writes it back; each
 * property is stored only when it was explicitly set. GetElement walks a path of child tags and
 * per-type indexes down to a nested element.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Properties;
using Artech.Common.Collections;
using Artech.Genexus.Common.Objects;

namespace SyriVia.Patterns.PXWorkWith
{
    public class FixedDataSectionElement : IEnumerable<IPXWorkWithInstanceElement>, IPXWorkWithInstanceElement
    {
        /// <summary>
        /// The values Type is meant to hold; Initialize starts it at Parameters, and LoadFrom
        /// replaces it with whatever string the stored type attribute holds.
        /// </summary>
        public static class TypeValue
        {
            public const string Parameters = "Parameters";
            public const string TopGrid = "Top Grid";
            public const string BottomGrid = "Bottom Grid";
            public const string UserDefined = "User Defined";
        }

        /// <summary>
        /// Values for RowColumnsDependant; Default is the starting value set by Initialize.
        /// </summary>
        public static class RowColumnsDependantValue
        {
            public const string Default = "<default>";
            public const string True = "True";
            public const string False = "False";
        }

        /// <summary>
        /// Name of the PatternInstanceElement this section was loaded from; it is &lt;Unknown&gt;
        /// until LoadFrom runs and is only read through the internal ElementName property.
        /// </summary>
        protected string m_ElementName;

        // Properties
        private string m_Type;
        /// <summary>
        /// Each m_Is...Default flag pairs with the value field above it. True means the value was
        /// never set, and SaveAttribute then leaves that attribute out of the saved element. Every
        /// public setter clears its flag, even when it assigns the value the field already had.
        /// </summary>
        private bool m_IsTypeDefault;
        
        private string m_Name;
        private bool m_IsNameDefault;

        private string m_RowColumnsDependant;
        private bool m_IsRowColumnsDependantDefault;

        private bool m_Maximized;
        private bool m_IsMaximizedDefault;

        /// <summary>
        /// ColumnsStyle and RowsStyle start as empty strings; while their flags are still true,
        /// SaveTo omits them.
        /// </summary>
        private string m_ColumnsStyle;
        private bool m_IsColumnsStyleDefault;

        private string m_RowsStyle;
        private bool m_IsRowsStyleDefault;

        /// <summary>
        /// Holds DocumentationContentElement entries; it is created by Initialize and replaced with
        /// a new empty one whenever Initialize runs again.
        /// </summary>
        private DocumentationElement m_Documentation;

        /// <summary>
        /// Single ordered store for child elements of every kind. The typed collection properties
        /// and the GetElement indexes are computed from it, so the relative order here is the order
        /// seen when saving, cloning and looking up paths.
        /// </summary>
        private BaseCollection<IPXWorkWithInstanceElement> m_Items;

        //Parent element hierarchy
        private SelectionFixedDataElement m_Parent;

        //Internal Path
        private string m_InternalPath;

        #region Construccion
        /// <summary>
        /// Calls Initialize, so a new section has Type Parameters, an empty Name and empty styles,
        /// Maximized true, RowColumnsDependant &lt;default&gt;, every default flag true and no
        /// children.
        /// </summary>
        public FixedDataSectionElement()
        {
            Initialize();
        }

        /// <summary>
        /// Public, and also called by LoadFrom. Running it again replaces the documentation and
        /// item collections with new empty ones and resets every property and default flag, so
        /// anything added earlier is dropped from this object.
        /// </summary>
        public void Initialize()
        {
            m_ElementName = "<Unknown>";

            m_Type = TypeValue.Parameters;
            m_IsTypeDefault = true;

            m_Name = "";
            m_IsNameDefault = true;

            m_RowColumnsDependant = RowColumnsDependantValue.Default;
            m_IsRowColumnsDependantDefault = true;

            m_Maximized = true;
            m_IsMaximizedDefault = true;

            m_ColumnsStyle = "";
            m_IsColumnsStyleDefault = true;

            m_RowsStyle = "";
            m_IsRowsStyleDefault = true;

            // The documentation block's parent is this section, and its element name documentation
            // matches the child tag that LoadFrom and SaveTo use for it.
            m_Documentation = new DocumentationElement();
            m_Documentation.Parent = this;
            m_Documentation.ElementName = "documentation"; 

            m_Items = new BaseCollection<IPXWorkWithInstanceElement>();
            // Hooking the handler on the new collection is what links each added child to this
            // section; because Initialize rebuilds m_Items, the subscription is recreated each
            // time.
            m_Items.ItemAdded += new EventHandler<CollectionItemEventArgs<IPXWorkWithInstanceElement>>(Items_ItemAdded);
        }

        #endregion

        #region Propiedades publicas
        /// <summary>
        /// Resolved through the parent chain, so Parent must be set first; with a null Parent,
        /// reading this throws a NullReferenceException.
        /// </summary>
        public PXWorkWithInstance Instance
        {
            get { return ((IPXWorkWithInstanceElement)Parent).Instance; }
        }

        // The parent element on the hierarchy
        public SelectionFixedDataElement Parent
        {
            get { return m_Parent; }
            internal set { m_Parent = value; }
        }

        /// <summary>
        /// Explicit interface implementation that exposes the same SelectionFixedDataElement parent
        /// as the general element type.
        /// </summary>
        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
        {
            get { return this.Parent; }
        }

        internal string ElementName
        {
            get { return m_ElementName; }
        }

        /// <summary>
        /// Like the other setters below, assigning any value, including the current one, marks the
        /// property as explicitly set so that SaveTo will write it.
        /// </summary>
        public string Type                                // parameters | topGrid | bottomGrid | userDefined
        {
            get { return m_Type; }
            set
            {
                m_Type = value;
                m_IsTypeDefault = false;
            }
        }

        public string Name
        {
            get { return m_Name; }
            set
            {
                m_Name = value;
                m_IsNameDefault = false;
            }
        }

        /// <summary>
        /// The string is stored exactly as given; RowColumnsDependantValue lists the expected
        /// values.
        /// </summary>
        public string RowColumnsDependant  //"<default> | True | False"
        {
            get { return m_RowColumnsDependant; }
            set
            {
                m_RowColumnsDependant = value;
                m_IsRowColumnsDependantDefault = false;
            }
        }

        /// <summary>
        /// Starts true. Because it is a bool, SaveAttribute's null check never drops it; only the
        /// default flag decides whether it is written.
        /// </summary>
        public bool Maximized
        {
            get { return m_Maximized; }
            set
            {
                m_Maximized = value;
                m_IsMaximizedDefault = false;
            }
        }

        public string ColumnsStyle
        {
            get { return m_ColumnsStyle; }
            set
            {
                m_ColumnsStyle = value;
                m_IsColumnsStyleDefault = false;
            }
        }

        public string RowsStyle
        {
            get { return m_RowsStyle; }
            set
            {
                m_RowsStyle = value;
                m_IsRowsStyleDefault = false;
            }
        }

        /// <summary>
        /// Builds a new collection on every read by scanning m_Items for RowElement instances in
        /// their stored order, then returns it read-only. The result does not reflect later
        /// additions, and each access repeats the scan.
        /// </summary>
        public IBaseCollection<RowElement> Rows
        {
            get
            {
                IBaseCollection<RowElement> elementsFound = new BaseCollection<RowElement>();

                foreach (IPXWorkWithInstanceElement element in m_Items)
                {
                    if (element is RowElement)
                    { elementsFound.Add((RowElement)element); }
                }

                return elementsFound.AsReadOnly();
            }
        }

        /// <summary>
        /// Same filtered copy as Rows, but for AttributeElement items; FindAttribute and the
        /// attribute case of GetElement read it.
        /// </summary>
        public IBaseCollection<AttributeElement> Attributes
        {
            get
            {
                IBaseCollection<AttributeElement> elementsFound = new BaseCollection<AttributeElement>();

                foreach (IPXWorkWithInstanceElement element in m_Items)
                {
                    if (element is AttributeElement)
                    { elementsFound.Add((AttributeElement)element); }
                }

                return elementsFound.AsReadOnly();
            }
        }

        public IBaseCollection<VariableElement> Variables
        {
            get
            {
                IBaseCollection<VariableElement> elementsFound = new BaseCollection<VariableElement>();

                foreach (IPXWorkWithInstanceElement element in m_Items)
                {
                    if (element is VariableElement)
                    { elementsFound.Add((VariableElement)element); }
                }

                return elementsFound.AsReadOnly();
            }
        }

        /// <summary>
        /// Filtered copy of the VariableReferenceElement items, used by the variableReference case
        /// of GetElement.
        /// </summary>
        public IBaseCollection<VariableReferenceElement> VariableReferences
        {
            get
            {
                IBaseCollection<VariableReferenceElement> elementsFound = new BaseCollection<VariableReferenceElement>();

                foreach (IPXWorkWithInstanceElement element in m_Items)
                {
                    if (element is VariableReferenceElement)
                    { elementsFound.Add((VariableReferenceElement)element); }
                }

                return elementsFound.AsReadOnly();
            }
        }

        public IBaseCollection<LabelElement> Labels
        {
            get
            {
                IBaseCollection<LabelElement> elementsFound = new BaseCollection<LabelElement>();

                foreach (IPXWorkWithInstanceElement element in m_Items)
                {
                    if (element is LabelElement)
                    { elementsFound.Add((LabelElement)element); }
                }

                return elementsFound.AsReadOnly();
            }
        }

        public IBaseCollection<ColumnsElement> Columns
        {
            get
            {
                IBaseCollection<ColumnsElement> elementsFound = new BaseCollection<ColumnsElement>();

                foreach (IPXWorkWithInstanceElement element in m_Items)
                {
                    if (element is ColumnsElement)
                    { elementsFound.Add((ColumnsElement)element); }
                }

                return elementsFound.AsReadOnly();
            }
        }

        public IBaseCollection<RectangleElement> Rectangles
        {
            get
            {
                IBaseCollection<RectangleElement> elementsFound = new BaseCollection<RectangleElement>();

                foreach (IPXWorkWithInstanceElement element in m_Items)
                {
                    if (element is RectangleElement)
                    { elementsFound.Add((RectangleElement)element); }
                }

                return elementsFound.AsReadOnly();
            }
        }

        /// <summary>
        /// Filtered copy used by FindAction and by the action case of GetElement.
        /// </summary>
        public IBaseCollection<ActionElement> Actions   
        {
            get
            {
                IBaseCollection<ActionElement> elementsFound = new BaseCollection<ActionElement>();

                foreach (IPXWorkWithInstanceElement element in m_Items)
                {
                    if (element is ActionElement)
                    { elementsFound.Add((ActionElement)element); }
                }

                return elementsFound.AsReadOnly();
            }
        }

        public IBaseCollection<ActionReferenceElement> ActionReferences
        {
            get
            {
                IBaseCollection<ActionReferenceElement> elementsFound = new BaseCollection<ActionReferenceElement>();

                foreach (IPXWorkWithInstanceElement element in m_Items)
                {
                    if (element is ActionReferenceElement)
                    { elementsFound.Add((ActionReferenceElement)element); }
                }

                return elementsFound.AsReadOnly();
            }
        }

        

        /// <summary>
        /// Exposes the live documentation collection, so entries added through it are saved and
        /// cloned with the section.
        /// </summary>
        public DocumentationElement Documentation
        {
            get { return m_Documentation; }
        }

        /// <summary>
        /// Live, unfiltered list; adding through it passes through Items_ItemAdded exactly as Add
        /// does.
        /// </summary>
        public IBaseCollection<IPXWorkWithInstanceElement> Items
        {
            get { return m_Items; }
        }

        #endregion

        #region Metodos IBaseCollection<FixedDataAttributeItemElement>

        /// <summary>
        /// Enumerating the section walks m_Items directly in insertion order; Clone relies on this
        /// to copy the children.
        /// </summary>
        public System.Collections.Generic.IEnumerator<IPXWorkWithInstanceElement> GetEnumerator()
        {
            return m_Items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return ((IEnumerable)m_Items).GetEnumerator();
        }

        /// <summary>
        /// Every Add helper ends in m_Items.Add, so the parent assignment and type check in
        /// Items_ItemAdded apply to all of them; an unsupported type raises
        /// PatternInstanceException.
        /// </summary>
        public void Add(IPXWorkWithInstanceElement item)
        {
            m_Items.Add(item);
        }

        public RowElement AddRow()
        {
            RowElement row = new RowElement();
            m_Items.Add(row);
            return row;
        }

        private void Rows_ItemAdded(object sender, CollectionItemEventArgs<RowElement> e)
        {
            e.Data.Parent = this;
        }

        public AttributeElement AddAttribute()
        {
            AttributeElement attribute = new AttributeElement();
            m_Items.Add(attribute);
            return attribute;
        }

        /// <summary>
        /// Wraps a model Attribute in a new AttributeElement and appends it; repeated calls with
        /// the same Attribute add separate elements.
        /// </summary>
        public AttributeElement AddAttribute(Artech.Genexus.Common.Objects.Attribute name)
        {
            AttributeElement attribute = new AttributeElement(name);
            m_Items.Add(attribute);
            return attribute;
        }

        /// <summary>
        /// Searches the filtered copy from Attributes with ==, so the first matching
        /// AttributeElement in item order is returned.
        /// </summary>
        public AttributeElement FindAttribute(Artech.Genexus.Common.Objects.Attribute name)
        {
            return Attributes.Find(delegate(AttributeElement attributeElement) { return attributeElement.Name == name; });
        }

        private void Attributes_ItemAdded(object sender, CollectionItemEventArgs<AttributeElement> e)
        {
            e.Data.Parent = this;
        }

        /// <summary>
        /// The parameterless Add helpers create an empty element of their kind, append it after the
        /// existing items and return it for the caller to fill in, already parented to this
        /// section.
        /// </summary>
        public VariableElement AddVariable()
        {
            VariableElement variable = new VariableElement();
            m_Items.Add(variable);
            return variable;
        }

        public VariableElement AddVariable(string name)
        {
            VariableElement variable = new VariableElement(name);
            m_Items.Add(variable);
            return variable;
        }

        /// <summary>
        /// Searches the filtered copy from Variables, so the first VariableElement in item order
        /// whose Name equals name by == is returned.
        /// </summary>
        public VariableElement FindVariable(string name)
        {
            return Variables.Find(delegate(VariableElement variableElement) { return variableElement.Name == name; });
        }

        private void Variables_ItemAdded(object sender, CollectionItemEventArgs<VariableElement> e)
        {
            e.Data.Parent = this;
        }

        public VariableReferenceElement AddVariableReference()
        {
            VariableReferenceElement variableReference = new VariableReferenceElement();
            m_Items.Add(variableReference);
            return variableReference;
        }

        private void VariableReferences_ItemAdded(object sender, CollectionItemEventArgs<VariableReferenceElement> e)
        {
            e.Data.Parent = this;
        }

        public LabelElement AddLabel()
        {
            LabelElement label = new LabelElement();
            m_Items.Add(label);
            return label;
        }

        private void Labels_ItemAdded(object sender, CollectionItemEventArgs<LabelElement> e)
        {
            e.Data.Parent = this;
        }

        public ColumnsElement AddColumns()
        {
            ColumnsElement column = new ColumnsElement();
            m_Items.Add(column);
            return column;
        }

        private void Columns_ItemAdded(object sender, CollectionItemEventArgs<ColumnsElement> e)
        {
            e.Data.Parent = this;
        }

        public RectangleElement AddRectangle()
        {
            RectangleElement rectangle = new RectangleElement();
            m_Items.Add(rectangle);
            return rectangle;
        }

        private void Rectangles_ItemAdded(object sender, CollectionItemEventArgs<RectangleElement> e)
        {
            e.Data.Parent = this;
        }

        public ActionElement AddAction()
        {
            ActionElement action = new ActionElement();
            m_Items.Add(action);
            return action;
        }

        /// <summary>
        /// The named overload passes the name to ActionElement's constructor, so FindAction can
        /// later locate the element by that name.
        /// </summary>
        public ActionElement AddAction(string name)
        {
            ActionElement action = new ActionElement(name);
            m_Items.Add(action);
            return action;
        }

        public ActionElement FindAction(string name)
        {
            return Actions.Find(delegate(ActionElement actionElement) { return actionElement.Name == name; });
        }

        private void Actions_ItemAdded(object sender, CollectionItemEventArgs<ActionElement> e)
        {
            e.Data.Parent = this;
        }

        public ActionReferenceElement AddActionReference()
        {
            ActionReferenceElement actionReference = new ActionReferenceElement();
            m_Items.Add(actionReference);
            return actionReference;
        }

        /// <summary>
        /// Stores the given name so that FindActionReference can locate this element later.
        /// </summary>
        public ActionReferenceElement AddActionReference(string name)
        {
            ActionReferenceElement actionReference = new ActionReferenceElement(name);
            m_Items.Add(actionReference);
            return actionReference;
        }

        public ActionReferenceElement FindActionReference(string name)
        {
            return ActionReferences.Find(delegate(ActionReferenceElement actionReferenceElement) { return actionReferenceElement.Name == name; });
        }

        private void ActionReferences_ItemAdded(object sender, CollectionItemEventArgs<ActionReferenceElement> e)
        {
            e.Data.Parent = this;
        }

        /// <summary>
        /// Adds to the documentation block rather than to m_Items, so the entry does not pass
        /// through Items_ItemAdded and is saved under the documentation child.
        /// </summary>
        public DocumentationContentElement AddDocumentationContent()
        {
            DocumentationContentElement newElement = new DocumentationContentElement();
            m_Documentation.Add(newElement);
            return newElement;
        }

        /// <summary>
        /// Runs for every item added to m_Items, including those added by LoadFrom and Clone. Each
        /// supported kind gets this section as Parent, cast to its own type to reach its Parent
        /// setter. Types are tested in a fixed order and the first match wins; any other type makes
        /// the add fail with a PatternInstanceException naming both types.
        /// </summary>
        private void Items_ItemAdded(object sender, CollectionItemEventArgs<IPXWorkWithInstanceElement> e)
        {
            if (e.Data is RowElement)
            { ((RowElement)e.Data).Parent = this; }
            else if (e.Data is AttributeElement)
            { ((AttributeElement)e.Data).Parent = this; }
            else if (e.Data is VariableElement)
            { ((VariableElement)e.Data).Parent = this; }
            else if (e.Data is VariableReferenceElement)
            { ((VariableReferenceElement)e.Data).Parent = this; }
            else if (e.Data is LabelElement)
            { ((LabelElement)e.Data).Parent = this; }
            else if (e.Data is ColumnsElement)
            { ((ColumnsElement)e.Data).Parent = this; }
            else if (e.Data is RectangleElement)
            { ((RectangleElement)e.Data).Parent = this; }
            else if (e.Data is ActionElement)
            { ((ActionElement)e.Data).Parent = this; }
            else if (e.Data is ActionReferenceElement)
            { ((ActionReferenceElement)e.Data).Parent = this; }
            else { throw new PatternInstanceException(String.Format("An object of an unexpected type {0} was added as child of {1}.", e.Data.GetType(), this.GetType())); }
        }	
        #endregion

        #region Path interno

        /// <summary>
        /// Copied from the PatternInstanceElement during LoadFrom and again at the end of SaveTo.
        /// </summary>
        public string InternalPath
        {
            get { return m_InternalPath; }
            internal set { m_InternalPath = value; }
        }

        #endregion

        #region Serializacion y persistencia

        /// <summary>
        /// Accepts only an element of type FixedDataSection and reads it into this object after
        /// Initialize has cleared any earlier state.
        /// </summary>
        internal void LoadFrom(PatternInstanceElement element)
        {
            this.InternalPath = element.InternalPath;

            if (element == null)
            { throw new ArgumentNullException("element"); }

            if (element.Type != "FixedDataSection")
            { throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "FixedDataSection")); }

            // Initialize runs only after both checks pass, so a rejected element leaves the
            // properties and children as they were.
            Initialize();
            m_ElementName = element.Name;

            // Each value goes through its public setter, which clears the default flag, and the
            // next line then restores the flag from the stored element. The pair must stay in this
            // order, or every property would be saved as explicitly set.
            this.Type = element.Attributes.GetPropertyValue<string>("type");
            this.m_IsTypeDefault = element.Attributes.IsPropertyDefault("type");
            this.Name = element.Attributes.GetPropertyValue<string>("name");
            this.m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
            this.RowColumnsDependant = element.Attributes.GetPropertyValue<string>("rowColumnsDependant");
            this.m_IsRowColumnsDependantDefault = element.Attributes.IsPropertyDefault("rowColumnsDependant");
            this.Maximized = element.Attributes.GetPropertyValue<bool>("maximized");
            this.m_IsMaximizedDefault = element.Attributes.IsPropertyDefault("maximized");
            this.ColumnsStyle = element.Attributes.GetPropertyValue<string>("columnsStyle");
            this.m_IsColumnsStyleDefault = element.Attributes.IsPropertyDefault("columnsStyle");
            this.RowsStyle = element.Attributes.GetPropertyValue<string>("rowsStyle");
            this.m_IsRowsStyleDefault = element.Attributes.IsPropertyDefault("rowsStyle");

            // Children are dispatched on their Name, not their Type. Each one is loaded into a new
            // element and appended with Add, so load order becomes item order and Items_ItemAdded
            // sets the parents. A child whose name matches no case is skipped without error.
            foreach (PatternInstanceElement child in element.Children)
            {
                string childType = child.Name;
                switch (childType)
                {
                    case "row":
                        {
                            RowElement m_row = new RowElement();
                            m_row.LoadFrom(child);
                            this.Add(m_row);
                            break;
                        }
                    case "attribute":
                        {
                            AttributeElement m_attribute = new AttributeElement();
                            m_attribute.LoadFrom(child);
                            this.Add(m_attribute);
                            break;
                        }
                    case "variable":
                        {
                            VariableElement m_variable = new VariableElement();
                            m_variable.LoadFrom(child);
                            this.Add(m_variable);
                            break;
                        }
                    case "variableReference":
                        {
                            VariableReferenceElement m_variableReference = new VariableReferenceElement();
                            m_variableReference.LoadFrom(child);
                            this.Add(m_variableReference);
                            break;
                        }
                    case "label":
                        {
                            LabelElement m_label = new LabelElement();
                            m_label.LoadFrom(child);
                            this.Add(m_label);
                            break;
                        }
                    case "columns":
                        {
                            ColumnsElement m_columns = new ColumnsElement();
                            m_columns.LoadFrom(child);
                            this.Add(m_columns);
                            break;
                        }
                    case "rectangle":
                        {
                            RectangleElement m_rectangle = new RectangleElement();
                            m_rectangle.LoadFrom(child);
                            this.Add(m_rectangle);
                            break;
                        }
                    case "action":
                        {
                            ActionElement m_action = new ActionElement();
                            m_action.LoadFrom(child);
                            this.Add(m_action);
                            break;
                        }
                    case "actionReference":
                        {
                            ActionReferenceElement m_actionReference = new ActionReferenceElement();
                            m_actionReference.LoadFrom(child);
                            this.Add(m_actionReference);
                            break;
                        }
                    // The documentation child is a container: each of its own children becomes a
                    // DocumentationContentElement, whatever that child's name is.
                    case "documentation":
                        {
                            foreach (PatternInstanceElement documentationElement in child.Children)
                            {
                                DocumentationContentElement newdocumentationContent = new DocumentationContentElement();
                                newdocumentationContent.LoadFrom(documentationElement);
                                this.Documentation.Add(newdocumentationContent);
                            }
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Writes this section into an element of type FixedDataSection, calling element.Initialize
        /// on the target before any attribute or child is written.
        /// </summary>
        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null)
            { throw new ArgumentNullException("element"); }

            if (element.Type != "FixedDataSection")
            { throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "FixedDataSection")); }

            element.Initialize();

            // The PatternInstanceElementIsSerializing attribute is set silently before any writes
            // and reset silently after the last one, bracketing the whole save.
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

            // Only properties whose default flag is false are written. For example, a section that
            // only had Name set gets a single name attribute, and type is left out even though
            // m_Type holds Parameters.
            SaveAttribute(element, "type", m_Type, m_IsTypeDefault);
            SaveAttribute(element, "name", m_Name, m_IsNameDefault);
            SaveAttribute(element, "rowColumnsDependant", m_RowColumnsDependant, m_IsRowColumnsDependantDefault);
            SaveAttribute(element, "maximized", m_Maximized, m_IsMaximizedDefault);
            SaveAttribute(element, "columnsStyle", m_ColumnsStyle, m_IsColumnsStyleDefault);
            SaveAttribute(element, "rowsStyle", m_RowsStyle, m_IsRowsStyleDefault);

            // The documentation child is created only when there is at least one entry, and each
            // entry becomes a content child under it. The loop looks that child up by name, which
            // works because the loop only has entries to visit when Count is above zero.
            if (this.m_Documentation != null)
            {
                if (this.m_Documentation.Count > 0)
                {
                    element.Children.AddNewElement("documentation");
                }
                foreach (DocumentationContentElement documentationElement in this.Documentation)
                {
                    PatternInstanceElement newDocumentationElement = element.Children["documentation"].Children.AddNewElement("content");
                    documentationElement.SaveTo(newDocumentationElement);
                }
            }

            // Children are written in m_Items order, each under a tag chosen by its first matching
            // type. These are the same tags LoadFrom switches on, so a save followed by a load
            // gives the same items in the same order. Items of any other type are not written.
            foreach(IPXWorkWithInstanceElement child in this.m_Items)
            {
                if (child is RowElement)
                {
                    PatternInstanceElement newRowElement = element.Children.AddNewElement("row");
                    ((RowElement)child).SaveTo(newRowElement);
                }
                else if (child is AttributeElement)
                {
                    PatternInstanceElement newAttributeElement = element.Children.AddNewElement("attribute");
                    ((AttributeElement)child).SaveTo(newAttributeElement);
                }
                else if (child is VariableElement)
                {
                    PatternInstanceElement newVariableElement = element.Children.AddNewElement("variable");
                    ((VariableElement)child).SaveTo(newVariableElement);
                }
                else if (child is VariableReferenceElement)
                {
                    PatternInstanceElement newAttributeElement = element.Children.AddNewElement("variableReference");
                    ((VariableReferenceElement)child).SaveTo(newAttributeElement);
                }
                else if (child is LabelElement)
                {
                    PatternInstanceElement newLabelElement = element.Children.AddNewElement("label");
                    ((LabelElement)child).SaveTo(newLabelElement);
                }
                else if (child is ColumnsElement)
                {
                    PatternInstanceElement newColumnsElement = element.Children.AddNewElement("columns");
                    ((ColumnsElement)child).SaveTo(newColumnsElement);
                }
                else if (child is RectangleElement)
                {
                    PatternInstanceElement newRectangleElement = element.Children.AddNewElement("rectangle");
                    ((RectangleElement)child).SaveTo(newRectangleElement);
                }
                else if (child is ActionElement)
                {
                    PatternInstanceElement newActionElement = element.Children.AddNewElement("action");
                    ((ActionElement)child).SaveTo(newActionElement);
                }
                else if (child is ActionReferenceElement)
                {
                    PatternInstanceElement newActionReferenceElement = element.Children.AddNewElement("actionReference");
                    ((ActionReferenceElement)child).SaveTo(newActionReferenceElement);
                }
            }

            // InternalPath is refreshed from the element after its children have been written.
            this.InternalPath = element.InternalPath;

            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        /// <summary>
        /// Skips the write when the flag says the value was never set or when the value is null;
        /// otherwise the indexer stores the value under attName.
        /// </summary>
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if ((isAttDefault == false) && (attValue != null))
            {
                element.Attributes[attName] = attValue;
            }
        }

        #endregion

        #region Clonacion

        /// <summary>
        /// Builds a new section and copies the six properties through their setters, so every
        /// default flag in the copy is false and SaveTo on the clone writes all six, even those
        /// that were defaults here. Documentation entries and items are each copied through their
        /// own Clone, and the copied items get the clone as Parent through Add. Parent and
        /// InternalPath are not copied.
        /// </summary>
        public FixedDataSectionElement Clone()
        {
            FixedDataSectionElement cloned = new FixedDataSectionElement();

            cloned.Type = this.Type;
            cloned.Name = this.Name;
            cloned.RowColumnsDependant = this.RowColumnsDependant;
            cloned.Maximized = this.Maximized;
            cloned.ColumnsStyle = this.ColumnsStyle;
            cloned.RowsStyle = this.RowsStyle;

            // Clone all elements in the documentation section
            foreach (DocumentationContentElement documentationElement in this.Documentation)
            { cloned.Documentation.Add(documentationElement.Clone()); }

            // Clone all elements in the attributes section
            foreach (IPXWorkWithInstanceElement childElement in this)
            { cloned.Add(childElement.Clone()); }

            return cloned;
        }

        /// <summary>
        /// Lets callers that only know the interface clone the section; returns the same result as
        /// the public Clone.
        /// </summary>
        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
        {
            return Clone();
        }

        #endregion

        #region Metodos de acceso
        /// <summary>
        /// Resolves a path of child segments to an object. An empty list returns this section;
        /// otherwise the first segment is parsed by ParseChildPath into a tag and an index, removed
        /// from the list, and the rest is handed to the selected child. The caller's list is
        /// consumed in place. The index counts only items of that tag's type: with items row,
        /// attribute, row, a row segment with index 1 reaches the second RowElement, which is the
        /// third item overall. An index out of range gives null, and an unknown tag throws.
        /// </summary>
        internal object GetElement(List<string> path)
        {
            if (path.Count == 0)
            {
                return this;
            }
            else
            {
                string currChildTag;
                int currChildIndex;

                PXWorkWithInstance.ParseChildPath(path[0], out currChildTag, out currChildIndex);
                path.RemoveAt(0);
                switch (currChildTag)
                {
                    case "row":
                        if (Rows != null && currChildIndex >= 0 && currChildIndex < Rows.Count)
                        { return Rows[currChildIndex].GetElement(path); }
                        else
                        { return null; }
                    case "attribute":
                        if (Attributes != null && currChildIndex >= 0 && currChildIndex < Attributes.Count)
                        { return Attributes[currChildIndex].GetElement(path); }
                        else
                        { return null; }
                    case "variable":
                        if (Variables != null && currChildIndex >= 0 && currChildIndex < Variables.Count)
                        { return Variables[currChildIndex].GetElement(path); }
                        else
                        { return null; }
                    case "variableReference":
                        if (VariableReferences != null && currChildIndex >= 0 && currChildIndex < VariableReferences.Count)
                        { return VariableReferences[currChildIndex].GetElement(path); }
                        else
                        { return null; }
                    case "label":
                        if (Labels != null && currChildIndex >= 0 && currChildIndex < Labels.Count)
                        { return Labels[currChildIndex].GetElement(path); }
                        else
                        { return null; }
                    case "columns":
                        if (Columns != null && currChildIndex >= 0 && currChildIndex < Columns.Count)
                        { return Columns[currChildIndex].GetElement(path); }
                        else
                        { return null; }
                    case "rectangle":
                        if (Rectangles != null && currChildIndex >= 0 && currChildIndex < Rectangles.Count)
                        { return Rectangles[currChildIndex].GetElement(path); }
                        else
                        { return null; }
                    case "action":
                        if (Actions != null && currChildIndex >= 0 && currChildIndex < Actions.Count)
                        { return Actions[currChildIndex].GetElement(path); }
                        else
                        { return null; }
                    case "actionReference":
                        if (ActionReferences != null && currChildIndex >= 0 && currChildIndex < ActionReferences.Count)
                        { return ActionReferences[currChildIndex].GetElement(path); }
                        else
                        { return null; }
                    // Documentation sits one level deeper. With nothing left after documentation,
                    // the DocumentationElement itself is returned; otherwise the next segment must
                    // have the tag content, and its index picks the entry.
                    case "documentation":
                        {
                            if (path.Count == 0)
                            {
                                return Documentation;
                            }
                            else
                            {
                                string docsChildTag;
                                int docsChildIndex;
                                PXWorkWithInstance.ParseChildPath(path[0], out docsChildTag, out docsChildIndex);
                                // Only content is accepted below documentation; any other tag
                                // throws with a message that names both segments joined by a
                                // slash.
                                if (docsChildTag != "content")
                                { throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", currChildTag + "/" + docsChildTag, this.GetType())); }
                                path.RemoveAt(0);
                                if (Documentation != null && docsChildIndex >= 0 && docsChildIndex < Documentation.Count)
                                { return Documentation[docsChildIndex].GetElement(path); }
                                else
                                { return null; }

                            }
                        }
                    default:
                         // Any tag not listed above stops the lookup with an exception rather than
                         // returning null.
                         throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", currChildTag, this.GetType()));
                }
            }
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Shows the current Type, for example Section (Parameters) for a new section.
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "Section ({0})", this.Type);
        }
        #endregion

    }
}
