/*
 * Holds one "FixedDataAttributes" node of a pattern instance. It keeps four settings, each with a
 * flag that says whether it still has its default value. It also keeps a separate documentation
 * element and a single ordered list of mixed child elements: rows, attributes, variables, labels,
 * columns, rectangles, actions and their references. Every child goes into that list through its
 * ItemAdded handler, which sets the child's Parent to this object and throws for any type it does
 * not list. The typed collections are filtered snapshots of the list. LoadFrom rebuilds the whole
 * state from a PatternInstanceElement, and SaveTo writes back only the settings that are not
 * defaults, plus every child in list order. GetElement walks a parsed path down to a nested child,
 * and Clone deep-copies the children.
 */
using System;
using System.Collections.Generic;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Collections;
using Artech.Common.Properties;
using Artech.Architecture.UI.Framework.Services;
using Artech.Genexus.Common.Objects;
using Artech.Architecture.Common.Objects;
using Attribute = Artech.Genexus.Common.Objects.Attribute;

namespace SyriVia.Patterns.PXWorkWith
{
    /// <summary>
    /// element 'fdattributes'
    /// </summary>
    public class FixedDataAttributesElement : IEnumerable<IPXWorkWithInstanceElement>, IPXWorkWithInstanceElement
    {
        ///<summary>
        /// The name of the element
        ///</summary>
        protected string m_ElementName;

        /// <summary>
        /// Starts as "&lt;default&gt;", the same text as RowColumnsDependantValue.Default. The
        /// setter and LoadFrom can replace it with any string.
        /// </summary>
        private string m_RowColumnsDependant;
        /// <summary>
        /// Paired with m_RowColumnsDependant. While this is true, SaveAttribute writes nothing for
        /// "rowColumnsDependant", so the saved node keeps no value for it.
        /// </summary>
        private bool m_IsRowColumnsDependantDefault;
        ///<summary><para>Empty value = default,value = True|False</para></summary>
        public string RowColumnsDependant
        {
            get { return m_RowColumnsDependant; }
            set
            {
                // The setter always clears the default flag, even when the new value equals the
                // default. For example, assigning "<default>" explicitly makes SaveTo write the
                // attribute with the text "<default>".
                m_RowColumnsDependant = value;
                m_IsRowColumnsDependantDefault = false;
            }
        }
        /// <summary>
        /// Constant texts for RowColumnsDependant. Default matches the literal that Initialize
        /// assigns, so a fresh element reads back as RowColumnsDependantValue.Default.
        /// </summary>
        public static class RowColumnsDependantValue
        {
            public const string Default = "<default>";
            public const string True = "True";
            public const string False = "False";
        }


        /// <summary>
        /// A bool cannot be null. So once m_IsMaximizedDefault is false, SaveAttribute always
        /// writes "maximized", whether the value is true or false.
        /// </summary>
        private bool m_Maximized;
        /// <summary>
        /// True after Initialize, where Maximized starts as true. Assigning true through the setter
        /// still makes the value count as explicit.
        /// </summary>
        private bool m_IsMaximizedDefault;
        public bool Maximized
        {
            get { return m_Maximized; }
            set
            {
                // Clearing the flag here is what makes SaveTo emit the value. Without it, a
                // changed Maximized would be dropped on save.
                m_Maximized = value;
                m_IsMaximizedDefault = false;
            }
        }

        /// <summary>
        /// Starts as an empty string with its default flag set. Because an empty string is not
        /// null, SaveTo writes it once the setter has been used.
        /// </summary>
        private string m_ColumnsStyle;
        private bool m_IsColumnsStyleDefault;
        ///<summary><para>- Empty value - </para></summary>
        public string ColumnsStyle
        {
            get { return m_ColumnsStyle; }
            set
            {
                m_ColumnsStyle = value;
                m_IsColumnsStyleDefault = false;
            }
        }

        /// <summary>
        /// Same rules as ColumnsStyle: starts empty, counts as default until set, and is written on
        /// save only after an explicit assignment or a non-default load.
        /// </summary>
        private string m_RowsStyle;
        private bool m_IsRowsStyleDefault;
        ///<summary><para>- Empty value - </para></summary>
        public string RowsStyle
        {
            get { return m_RowsStyle; }
            set
            {
                m_RowsStyle = value;
                m_IsRowsStyleDefault = false;
            }
        }

        #region Child Collections
        /// <summary>
        /// Each read scans m_Items and builds a new read-only list of the rows, in their order in
        /// m_Items. Changes made after the read do not show up in a list already returned. Indexes
        /// into this list count rows only. With m_Items = [attribute, row, row], Rows[1] is
        /// m_Items[2].
        /// </summary>
        public IBaseCollection<RowElement> Rows
        {
            get
            {
                IBaseCollection<RowElement> res = new BaseCollection<RowElement>();
                foreach (IPXWorkWithInstanceElement child in m_Items)
                {
                    // The "is" test also matches instances of types derived from RowElement, so
                    // such objects are counted here.
                    if (child is RowElement)
                        res.Add((RowElement)child);
                }
                return res.AsReadOnly();
            }
        }

        /// <summary>
        /// Filters m_Items like Rows. FindAttribute and GetElement index and search this fresh
        /// snapshot, not m_Items itself.
        /// </summary>
        public IBaseCollection<AttributeElement> Attributes
        {
            get
            {
                IBaseCollection<AttributeElement> res = new BaseCollection<AttributeElement>();
                foreach (IPXWorkWithInstanceElement child in m_Items)
                {
                    if (child is AttributeElement)
                        res.Add((AttributeElement)child);
                }
                return res.AsReadOnly();
            }
        }

        /// <summary>
        /// A new snapshot of the VariableElement children on every access. FindVariable searches it
        /// by name.
        /// </summary>
        public IBaseCollection<VariableElement> Variables
        {
            get
            {
                IBaseCollection<VariableElement> res = new BaseCollection<VariableElement>();
                foreach (IPXWorkWithInstanceElement child in m_Items)
                {
                    if (child is VariableElement)
                        res.Add((VariableElement)child);
                }
                return res.AsReadOnly();
            }
        }

        /// <summary>
        /// Builds the list of VariableReferenceElement children in list order. GetElement's
        /// "variableReference" segments index into it.
        /// </summary>
        public IBaseCollection<VariableReferenceElement> VariableReferences
        {
            get
            {
                IBaseCollection<VariableReferenceElement> res = new BaseCollection<VariableReferenceElement>();
                foreach (IPXWorkWithInstanceElement child in m_Items)
                {
                    if (child is VariableReferenceElement)
                        res.Add((VariableReferenceElement)child);
                }
                return res.AsReadOnly();
            }
        }

        /// <summary>
        /// LabelElement children only, copied into a new read-only list on each call.
        /// </summary>
        public IBaseCollection<LabelElement> Labels
        {
            get
            {
                IBaseCollection<LabelElement> res = new BaseCollection<LabelElement>();
                foreach (IPXWorkWithInstanceElement child in m_Items)
                {
                    if (child is LabelElement)
                        res.Add((LabelElement)child);
                }
                return res.AsReadOnly();
            }
        }

        /// <summary>
        /// ColumnsElement children, filtered from the shared list. Each "columns" node saved by
        /// SaveTo comes from one entry here.
        /// </summary>
        public IBaseCollection<ColumnsElement> Columns
        {
            get
            {
                IBaseCollection<ColumnsElement> res = new BaseCollection<ColumnsElement>();
                foreach (IPXWorkWithInstanceElement child in m_Items)
                {
                    if (child is ColumnsElement)
                        res.Add((ColumnsElement)child);
                }
                return res.AsReadOnly();
            }
        }

        /// <summary>
        /// RectangleElement children in list order. A "rectangle" path index counts only these
        /// entries.
        /// </summary>
        public IBaseCollection<RectangleElement> Rectangles
        {
            get
            {
                IBaseCollection<RectangleElement> res = new BaseCollection<RectangleElement>();
                foreach (IPXWorkWithInstanceElement child in m_Items)
                {
                    if (child is RectangleElement)
                        res.Add((RectangleElement)child);
                }
                return res.AsReadOnly();
            }
        }

        /// <summary>
        /// ActionElement children, which FindAction searches by Name. Each read costs one pass over
        /// m_Items.
        /// </summary>
        public IBaseCollection<ActionElement> Actions
        {
            get
            {
                IBaseCollection<ActionElement> res = new BaseCollection<ActionElement>();
                foreach (IPXWorkWithInstanceElement child in m_Items)
                {
                    if (child is ActionElement)
                        res.Add((ActionElement)child);
                }
                return res.AsReadOnly();
            }
        }

        /// <summary>
        /// ActionReferenceElement children, filtered on each access like the other typed views.
        /// </summary>
        public IBaseCollection<ActionReferenceElement> ActionReferences
        {
            get
            {
                IBaseCollection<ActionReferenceElement> res = new BaseCollection<ActionReferenceElement>();
                foreach (IPXWorkWithInstanceElement child in m_Items)
                {
                    if (child is ActionReferenceElement)
                        res.Add((ActionReferenceElement)child);
                }
                return res.AsReadOnly();
            }
        }

        /// <summary>
        /// Unlike the typed views, this returns the stored element itself. Its contents are kept
        /// apart from m_Items: they are not enumerated, not checked by Items_ItemAdded, and saved
        /// under their own "documentation" node.
        /// </summary>
        public DocumentationElement Documentation
        {
            get { return m_Documentation; }
        }

        #endregion

        private DocumentationElement m_Documentation;
        /// <summary>
        /// The one store for all child kinds, in insertion order. SaveTo writes children in this
        /// order, and LoadFrom rebuilds it in the order of the source nodes.
        /// </summary>
        private BaseCollection<IPXWorkWithInstanceElement> m_Items;
        /// <summary>
        /// Set only through the internal Parent setter. Instance reads through it, so it must be
        /// set before Instance is used.
        /// </summary>
        private IPXWorkWithInstanceElement m_Parent;

        /// <summary>
        /// Running Initialize here gives a new element its defaults, an empty child list and an
        /// empty documentation element. Parent stays null until the owner assigns it.
        /// </summary>
        public FixedDataAttributesElement()
        {
            Initialize();
        }

        /// <summary>
        /// Initialize all the variable of the object.
        /// </summary>
        public void Initialize()
        {
            // Stays "<Unknown>" until LoadFrom copies the source node's Name. The constructor,
            // Initialize and Clone leave it at this value.
            m_ElementName = "<Unknown>";
            m_RowColumnsDependant = "<default>";
            m_IsRowColumnsDependantDefault = true;
            m_Maximized = true;
            m_IsMaximizedDefault = true;
            m_ColumnsStyle = "";
            m_IsColumnsStyleDefault = true;
            m_RowsStyle = "";
            m_IsRowsStyleDefault = true;


            // Each Initialize call replaces the documentation element. Any content added earlier
            // is dropped, and the new element's Parent points back here.
            m_Documentation = new DocumentationElement();
            m_Documentation.Parent = this;
            m_Documentation.ElementName = "documentation";

            // A new list replaces the old one, and the handler is attached to that new list.
            // Because LoadFrom calls Initialize, loading twice does not accumulate children.
            m_Items = new BaseCollection<IPXWorkWithInstanceElement>();
            // This subscription is what sets Parent on children and rejects unlisted types. Every
            // add path in this class depends on it.
            m_Items.ItemAdded += new EventHandler<CollectionItemEventArgs<IPXWorkWithInstanceElement>>(Items_ItemAdded);
        }
        ///<summary>
        /// The PXWorkWithInstance
        ///</summary>
        public PXWorkWithInstance Instance
        {
            // Passes the request to the parent. If Parent is still null, this throws
            // NullReferenceException.
            get { return this.Parent.Instance; }
        }
        ///<summary>
        /// The Parent
        ///</summary>
        public IPXWorkWithInstanceElement Parent
        {
            get { return m_Parent; }
            internal set { m_Parent = value; }
        }
        /// <summary>
        /// The interface exposes only the getter. Setting Parent stays internal to the assembly.
        /// </summary>
        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
        {
            get { return this.Parent; }
        }

        /// <summary>
        /// The Name property
        /// </summary>
        internal string ElementName
        {
            // Gives the name read by LoadFrom, or "<Unknown>" for an element that was never
            // loaded.
            get { return m_ElementName; }
        }

        #region IEnumerable members
        /// <summary>
        /// Gets an enumerator that allows iteration through the FixedDataAttributesElement
        /// </summary>
        /// <returns>The enumerator</returns>
        public IEnumerator<IPXWorkWithInstanceElement> GetEnumerator()
        {
            // Enumerates m_Items, so foreach yields every child in insertion order. Documentation
            // contents are not included.
            return m_Items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return m_Items.GetEnumerator();
        }
        #endregion

        /// <summary>
        /// Add element IPXWorkWithInstanceElement to Items collection.
        /// </summary>
        /// <param name="item">item to add</param>
        public void Add(IPXWorkWithInstanceElement item)
        {
            // m_Items.Add raises ItemAdded. Items_ItemAdded then sets the child's Parent, or
            // throws PatternInstanceException if the type is not one it handles.
            m_Items.Add(item);
        }

        #region Rows owned collection

        /// <summary>
        /// Add a element RowElement to Items collection.
        /// </summary>
        public RowElement AddRow()
        {
            // The new row is added through m_Items, so by the time it is returned its Parent is
            // already this element.
            RowElement res = new RowElement();
            m_Items.Add(res);
            return res;
        }

        /// <summary>
        /// Called when a RowElement is added to the Items collection.
        /// </summary>
        private void Rows_ItemAdded(
            object sender, CollectionItemEventArgs<RowElement> e)
        {
            e.Data.Parent = this;
        }
        #endregion

        #region Attributes owned collection

        /// <summary>
        /// Add a element AttributeElement to Items collection.
        /// </summary>
        public AttributeElement AddAttribute()
        {
            AttributeElement res = new AttributeElement();
            m_Items.Add(res);
            return res;
        }

        /// <summary>
        /// Add a element AttributeElement to Items collection.
        /// </summary>
        public AttributeElement AddAttribute(Attribute name)
        {
            // The new element is built around the given Attribute. Nothing here checks whether an
            // element for that Attribute already exists, so a second call adds a duplicate.
            AttributeElement res = new AttributeElement(name);
            m_Items.Add(res);
            return res;
        }
        /// <summary>
        /// Finds an element AttributeElement.
        /// </summary>
        public AttributeElement FindAttribute(Attribute name)
        {
            // The match uses == on Attribute, which compares references unless that type overloads
            // the operator. The search runs over a new Attributes snapshot.
            return Attributes.Find(delegate(AttributeElement attributeElement) { return attributeElement.Name == name; });
        }

        /// <summary>
        /// Called when a AttributeElement is added to the Items collection.
        /// </summary>
        private void Attributes_ItemAdded(
            object sender, CollectionItemEventArgs<AttributeElement> e)
        {
            e.Data.Parent = this;
        }
        #endregion

        #region Variables owned collection

        /// <summary>
        /// Add a element VariableElement to Items collection.
        /// </summary>
        public VariableElement AddVariable()
        {
            VariableElement res = new VariableElement();
            m_Items.Add(res);
            return res;
        }

        /// <summary>
        /// Add a element VariableElement to Items collection.
        /// </summary>
        public VariableElement AddVariable(string name)
        {
            // Like AddAttribute(Attribute), this adds a new element without checking for an
            // existing variable of the same name.
            VariableElement res = new VariableElement(name);
            m_Items.Add(res);
            return res;
        }
        /// <summary>
        /// Finds an element VariableElement.
        /// </summary>
        public VariableElement FindVariable(string name)
        {
            // String == is an ordinal, case-sensitive comparison, so "Amount" does not find
            // "amount". A null name matches only an element whose Name is null.
            return Variables.Find(delegate(VariableElement variableElement) { return variableElement.Name == name; });
        }

        /// <summary>
        /// Called when a VariableElement is added to the Items collection.
        /// </summary>
        private void Variables_ItemAdded(
            object sender, CollectionItemEventArgs<VariableElement> e)
        {
            e.Data.Parent = this;
        }
        #endregion

        #region VariableReferences owned collection

        /// <summary>
        /// Add a element VariableReferenceElement to Items collection.
        /// </summary>
        public VariableReferenceElement AddVariableReference()
        {
            // Adds a VariableReferenceElement with default state. Its Parent is set by
            // Items_ItemAdded during the add.
            VariableReferenceElement res = new VariableReferenceElement();
            m_Items.Add(res);
            return res;
        }

        /// <summary>
        /// Called when a VariableReferenceElement is added to the Items collection.
        /// </summary>
        private void VariableReferences_ItemAdded(
            object sender, CollectionItemEventArgs<VariableReferenceElement> e)
        {
            e.Data.Parent = this;
        }
        #endregion

        #region Labels owned collection

        /// <summary>
        /// Add a element LabelElement to Items collection.
        /// </summary>
        public LabelElement AddLabel()
        {
            // New LabelElement appended at the end of m_Items. It is saved after all existing
            // children.
            LabelElement res = new LabelElement();
            m_Items.Add(res);
            return res;
        }

        /// <summary>
        /// Called when a LabelElement is added to the Items collection.
        /// </summary>
        private void Labels_ItemAdded(
            object sender, CollectionItemEventArgs<LabelElement> e)
        {
            e.Data.Parent = this;
        }
        #endregion

        #region Columns owned collection

        /// <summary>
        /// Add a element ColumnsElement to Items collection.
        /// </summary>
        public ColumnsElement AddColumns()
        {
            // New ColumnsElement attached through the shared list. Its position among the other
            // ColumnsElement entries fixes its "columns" path index.
            ColumnsElement res = new ColumnsElement();
            m_Items.Add(res);
            return res;
        }

        /// <summary>
        /// Called when a ColumnsElement is added to the Items collection.
        /// </summary>
        private void Columns_ItemAdded(
            object sender, CollectionItemEventArgs<ColumnsElement> e)
        {
            e.Data.Parent = this;
        }
        #endregion

        #region Rectangles owned collection

        /// <summary>
        /// Add a element RectangleElement to Items collection.
        /// </summary>
        public RectangleElement AddRectangle()
        {
            // New RectangleElement, appended and attached like the other Add methods.
            RectangleElement res = new RectangleElement();
            m_Items.Add(res);
            return res;
        }

        /// <summary>
        /// Called when a RectangleElement is added to the Items collection.
        /// </summary>
        private void Rectangles_ItemAdded(
            object sender, CollectionItemEventArgs<RectangleElement> e)
        {
            e.Data.Parent = this;
        }
        #endregion

        #region Actions owned collection

        /// <summary>
        /// Add a element ActionElement to Items collection.
        /// </summary>
        public ActionElement AddAction()
        {
            ActionElement res = new ActionElement();
            m_Items.Add(res);
            return res;
        }

        /// <summary>
        /// Add a element ActionElement to Items collection.
        /// </summary>
        public ActionElement AddAction(string name)
        {
            // Builds the action with the given name. Duplicate names are not checked here.
            ActionElement res = new ActionElement(name);
            m_Items.Add(res);
            return res;
        }
        /// <summary>
        /// Finds an element ActionElement.
        /// </summary>
        public ActionElement FindAction(string name)
        {
            // Case-sensitive ordinal name match over a new Actions snapshot.
            return Actions.Find(delegate(ActionElement actionElement) { return actionElement.Name == name; });
        }

        /// <summary>
        /// Called when a ActionElement is added to the Items collection.
        /// </summary>
        private void Actions_ItemAdded(
            object sender, CollectionItemEventArgs<ActionElement> e)
        {
            e.Data.Parent = this;
        }
        #endregion

        #region ActionReferences owned collection

        /// <summary>
        /// Add a element ActionReferenceElement to Items collection.
        /// </summary>
        public ActionReferenceElement AddActionReference()
        {
            ActionReferenceElement res = new ActionReferenceElement();
            m_Items.Add(res);
            return res;
        }

        /// <summary>
        /// Add a element ActionReferenceElement to Items collection.
        /// </summary>
        public ActionReferenceElement AddActionReference(string name)
        {
            // Adds an ActionReferenceElement built from a name. Parent is set through the
            // ItemAdded handler.
            ActionReferenceElement res = new ActionReferenceElement(name);
            m_Items.Add(res);
            return res;
        }
        /// <summary>
        /// Finds an element ActionReferenceElement.
        /// </summary>
        public ActionReferenceElement FindActionReference(string name)
        {
            // Uses the same string == matching as FindAction, but only over ActionReferenceElement
            // children.
            return ActionReferences.Find(delegate(ActionReferenceElement actionReferenceElement) { return actionReferenceElement.Name == name; });
        }

        /// <summary>
        /// Called when a ActionReferenceElement is added to the Items collection.
        /// </summary>
        private void ActionReferences_ItemAdded(
            object sender, CollectionItemEventArgs<ActionReferenceElement> e)
        {
            e.Data.Parent = this;
        }
        #endregion

        #region Documentation owned collection

        /// <summary>
        /// Add a element DocumentationContentElement to the Documentation collection.
        /// </summary>
        public DocumentationContentElement AddDocumentationContent()
        {
            // Goes to Documentation, not to m_Items. So Items_ItemAdded does not run, and the
            // content is neither enumerated nor counted by any typed view.
            DocumentationContentElement res = new DocumentationContentElement();
            Documentation.Add(res);
            return res;
        }
        #endregion

        /// <summary>
        /// The Items Collection property
        /// </summary>
        public IBaseCollection<IPXWorkWithInstanceElement> Items
        {
            // Returns the live list, not a read-only copy. Anything added through it still passes
            // through Items_ItemAdded.
            get { return m_Items; }
        }

        #region Collection: Event handling
        /// <summary>
        /// Tests the added object against each known type in turn, and the first match wins. The
        /// Parent setter is called on the concrete type because the interface exposes only a
        /// getter. Each branch returns right away, so only an object that matches none of the types
        /// reaches the throw.
        /// </summary>
        private void Items_ItemAdded(
            object sender, CollectionItemEventArgs<IPXWorkWithInstanceElement> e)
        {
            if (e.Data is RowElement)
            {
                ((RowElement)e.Data).Parent = this;
                return;
            }
            if (e.Data is AttributeElement)
            {
                ((AttributeElement)e.Data).Parent = this;
                return;
            }
            if (e.Data is VariableElement)
            {
                ((VariableElement)e.Data).Parent = this;
                return;
            }
            if (e.Data is VariableReferenceElement)
            {
                ((VariableReferenceElement)e.Data).Parent = this;
                return;
            }
            if (e.Data is LabelElement)
            {
                ((LabelElement)e.Data).Parent = this;
                return;
            }
            if (e.Data is ColumnsElement)
            {
                ((ColumnsElement)e.Data).Parent = this;
                return;
            }
            if (e.Data is RectangleElement)
            {
                ((RectangleElement)e.Data).Parent = this;
                return;
            }
            if (e.Data is ActionElement)
            {
                ((ActionElement)e.Data).Parent = this;
                return;
            }
            if (e.Data is ActionReferenceElement)
            {
                ((ActionReferenceElement)e.Data).Parent = this;
                return;
            }

            // The message names both the runtime type of the rejected child and this class, so the
            // error shows what was added and where.
            throw new PatternInstanceException(string.Format("An object of an unexpected type {0} was added as child of {1}.", e.Data.GetType(), GetType()));
        }
        #endregion


        /// <summary>
        /// Copied from the pattern element at the end of SaveTo and at the start of LoadFrom. It
        /// records where this node sits in the pattern instance.
        /// </summary>
        private string m_InternalPath;
        ///<summary>
        /// The element internal path
        ///</summary>
        public string InternalPath
        {
            get { return m_InternalPath; }
            internal set { m_InternalPath = value; }
        }

        #region Serialization methods
        internal void LoadFrom(PatternInstanceElement element)
        {
            InternalPath = element.InternalPath;
            if (element == null)
                throw new ArgumentNullException("element");
            // The type check is an exact, case-sensitive string comparison against
            // "FixedDataAttributes". Any other node type is rejected before any state changes.
            if (element.Type != "FixedDataAttributes")
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "FixedDataAttributes"));

            // Must come before the fields are filled, because it overwrites them and replaces both
            // m_Items and Documentation.
            Initialize();
            m_ElementName = element.Name;
            // Each value is read even when it is a default. The IsPropertyDefault call that
            // follows records that fact, so SaveTo can leave the attribute out again.
            m_RowColumnsDependant = element.Attributes.GetPropertyValue<string>("rowColumnsDependant");
            m_IsRowColumnsDependantDefault = element.Attributes.IsPropertyDefault("rowColumnsDependant");
            m_Maximized = element.Attributes.GetPropertyValue<bool>("maximized");
            m_IsMaximizedDefault = element.Attributes.IsPropertyDefault("maximized");
            m_ColumnsStyle = element.Attributes.GetPropertyValue<string>("columnsStyle");
            m_IsColumnsStyleDefault = element.Attributes.IsPropertyDefault("columnsStyle");
            m_RowsStyle = element.Attributes.GetPropertyValue<string>("rowsStyle");
            m_IsRowsStyleDefault = element.Attributes.IsPropertyDefault("rowsStyle");






            // Dispatch uses child.Name, not child.Type. A child whose name is not listed matches
            // no case and is skipped without error.
            foreach (PatternInstanceElement child in element.Children)
            {
                switch (child.Name)
                {
                    case "row":
                        RowElement rowElement = new RowElement();
                        rowElement.LoadFrom(child);
                        // Each child is fully loaded before Add attaches it. So its Parent is
                        // still null while its own LoadFrom runs.
                        Add(rowElement);
                        break;
                    case "attribute":
                        AttributeElement attributeElement = new AttributeElement();
                        attributeElement.LoadFrom(child);
                        Add(attributeElement);
                        break;
                    case "variable":
                        VariableElement variableElement = new VariableElement();
                        variableElement.LoadFrom(child);
                        Add(variableElement);
                        break;
                    case "variableReference":
                        VariableReferenceElement variableReferenceElement = new VariableReferenceElement();
                        variableReferenceElement.LoadFrom(child);
                        Add(variableReferenceElement);
                        break;
                    case "label":
                        LabelElement labelElement = new LabelElement();
                        labelElement.LoadFrom(child);
                        Add(labelElement);
                        break;
                    case "columns":
                        ColumnsElement columnsElement = new ColumnsElement();
                        columnsElement.LoadFrom(child);
                        Add(columnsElement);
                        break;
                    case "rectangle":
                        RectangleElement rectangleElement = new RectangleElement();
                        rectangleElement.LoadFrom(child);
                        Add(rectangleElement);
                        break;
                    case "action":
                        ActionElement actionElement = new ActionElement();
                        actionElement.LoadFrom(child);
                        Add(actionElement);
                        break;
                    case "actionReference":
                        ActionReferenceElement actionReferenceElement = new ActionReferenceElement();
                        actionReferenceElement.LoadFrom(child);
                        Add(actionReferenceElement);
                        break;
                    // Every child of the documentation node becomes a content element, whatever
                    // its name. These go to Documentation rather than m_Items.
                    case "documentation":
                        foreach (PatternInstanceElement documentationContent in child.Children)
                        {
                            DocumentationContentElement doc = new DocumentationContentElement();
                            doc.LoadFrom(documentationContent);
                            Documentation.Add(doc);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Rebuilds the target node from scratch. Its previous contents are cleared, then the
        /// settings, documentation and children are written while a serializing flag is set.
        /// </summary>
        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null)
                throw new ArgumentNullException("element");
            if (element.Type != "FixedDataAttributes")
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "FixedDataAttributes"));

            // Clearing first means nothing left over from an earlier save survives. Settings that
            // are still defaults end up absent from the node.
            element.Initialize();
            // Set silently before any writes and reset at the end. It marks the node as being
            // serialized while its attributes and children change.
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
            // For example, on a fresh element Maximized is true and its flag is set, so
            // "maximized" is not written. After Maximized = true, the flag is false and
            // "maximized" = true is stored.
            SaveAttribute(element, "rowColumnsDependant", m_RowColumnsDependant, m_IsRowColumnsDependantDefault);
            SaveAttribute(element, "maximized", m_Maximized, m_IsMaximizedDefault);
            SaveAttribute(element, "columnsStyle", m_ColumnsStyle, m_IsColumnsStyleDefault);
            SaveAttribute(element, "rowsStyle", m_RowsStyle, m_IsRowsStyleDefault);


            if (m_Documentation != null)
            {
                // The "documentation" node is created only when there is content. The loop below
                // looks it up by name, and it runs only when Count is above zero, so the node
                // exists whenever it is used.
                if (m_Documentation.Count > 0)
                    element.Children.AddNewElement("documentation");
                foreach (DocumentationContentElement item in Documentation)
                {
                    // Each content item gets its own "content" node under "documentation", and
                    // GetElement expects that name when it resolves documentation paths.
                    PatternInstanceElement documentationContents = element.Children["documentation"].Children.AddNewElement("content");
                    item.SaveTo(documentationContents);
                }
            }
            // Children are written in m_Items order. Each node name comes from the first type test
            // that matches, and these names are the same as LoadFrom's case labels, so a save
            // followed by a load keeps both the order and the type of every child.
            foreach (IPXWorkWithInstanceElement obj in m_Items)
            {
                if (obj is RowElement)
                {
                    PatternInstanceElement child = element.Children.AddNewElement("row");
                    ((RowElement)obj).SaveTo(child);
                }
                else
                    if (obj is AttributeElement)
                    {
                        PatternInstanceElement child = element.Children.AddNewElement("attribute");
                        ((AttributeElement)obj).SaveTo(child);
                    }
                    else
                        if (obj is VariableElement)
                        {
                            PatternInstanceElement child = element.Children.AddNewElement("variable");
                            ((VariableElement)obj).SaveTo(child);
                        }
                        else
                            if (obj is VariableReferenceElement)
                            {
                                PatternInstanceElement child = element.Children.AddNewElement("variableReference");
                                ((VariableReferenceElement)obj).SaveTo(child);
                            }
                            else
                                if (obj is LabelElement)
                                {
                                    PatternInstanceElement child = element.Children.AddNewElement("label");
                                    ((LabelElement)obj).SaveTo(child);
                                }
                                else
                                    if (obj is ColumnsElement)
                                    {
                                        PatternInstanceElement child = element.Children.AddNewElement("columns");
                                        ((ColumnsElement)obj).SaveTo(child);
                                    }
                                    else
                                        if (obj is RectangleElement)
                                        {
                                            PatternInstanceElement child = element.Children.AddNewElement("rectangle");
                                            ((RectangleElement)obj).SaveTo(child);
                                        }
                                        else
                                            if (obj is ActionElement)
                                            {
                                                PatternInstanceElement child = element.Children.AddNewElement("action");
                                                ((ActionElement)obj).SaveTo(child);
                                            }
                                            else
                                                if (obj is ActionReferenceElement)
                                                {
                                                    PatternInstanceElement child = element.Children.AddNewElement("actionReference");
                                                    ((ActionReferenceElement)obj).SaveTo(child);
                                                }
            }
            // Taken after all children are written, from the node that now holds this element's
            // data.
            InternalPath = element.InternalPath;
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            // A value is written only when it is neither a default nor null. Otherwise the
            // attribute stays absent on the node that SaveTo has just initialized.
            if ((!isAttDefault)&&(attValue!= null))
                element.Attributes[attName] = attValue;
        }
        #endregion
        #region Clone

        /// <summary>
        /// Creates a clone for the current object.
        /// </summary>
        /// <returns>A clone of the current object.</returns>
        public FixedDataAttributesElement Clone()
        {
            // Built through the constructor, so the clone's ElementName is "<Unknown>" and its
            // Parent is null. The copies below go through the public setters, which clear every
            // default flag, so the clone's SaveTo writes all four settings, including ones that
            // were defaults here.
            FixedDataAttributesElement res = new FixedDataAttributesElement();
            res.RowColumnsDependant = this.RowColumnsDependant;
            res.Maximized = this.Maximized;
            res.ColumnsStyle = this.ColumnsStyle;
            res.RowsStyle = this.RowsStyle;
            // Each content item is cloned on its own, so editing the clone's documentation does
            // not affect this element.
            foreach (DocumentationContentElement content in Documentation)
                res.Documentation.Add(content.Clone());

            // Each child is cloned through the interface and added with res.Add. The handler
            // therefore sets the copy's Parent to the clone, not to this element.
            foreach (IPXWorkWithInstanceElement item in this)
                res.Add(item.Clone());

            return res;
        }
        /// <summary>
        /// The interface version returns the typed Clone result, so both entry points produce the
        /// same deep copy.
        /// </summary>
        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
        {
            return this.Clone();
        }
        #endregion

        #region Get locations

        /// <summary>
        /// Consumes the path from the front and changes the caller's list. An empty path resolves
        /// to this element. The first segment is parsed into a name and an index, and the index
        /// counts only children of that kind. With m_Items = [row, attribute, row], the name "row"
        /// with index 1 resolves to m_Items[2]. An index out of range gives null, and an unknown
        /// name throws.
        /// </summary>
        internal object GetElement(List<string> path)
        {
            if (path.Count == 0)
                return this;

            string subElementName;
            int subElementIndex;
            PXWorkWithInstance.ParseChildPath(path[0], out subElementName, out subElementIndex);
            // The segment is removed before recursing, so the child sees only the rest of the
            // path.
            path.RemoveAt(0);


            switch (subElementName)
            {
                case "row":
                    // Rows builds a new snapshot on each read, so this line scans m_Items up to
                    // three times. The index check keeps a negative or too-large index from
                    // reaching the indexer.
                    if (Rows != null && subElementIndex >= 0 && subElementIndex < Rows.Count)
                        return Rows[subElementIndex].GetElement(path);
                    break;
                case "attribute":
                    if (Attributes != null && subElementIndex >= 0 && subElementIndex < Attributes.Count)
                        return Attributes[subElementIndex].GetElement(path);
                    break;
                case "variable":
                    if (Variables != null && subElementIndex >= 0 && subElementIndex < Variables.Count)
                        return Variables[subElementIndex].GetElement(path);
                    break;
                case "variableReference":
                    if (VariableReferences != null && subElementIndex >= 0 && subElementIndex < VariableReferences.Count)
                        return VariableReferences[subElementIndex].GetElement(path);
                    break;
                case "label":
                    if (Labels != null && subElementIndex >= 0 && subElementIndex < Labels.Count)
                        return Labels[subElementIndex].GetElement(path);
                    break;
                case "columns":
                    if (Columns != null && subElementIndex >= 0 && subElementIndex < Columns.Count)
                        return Columns[subElementIndex].GetElement(path);
                    break;
                case "rectangle":
                    if (Rectangles != null && subElementIndex >= 0 && subElementIndex < Rectangles.Count)
                        return Rectangles[subElementIndex].GetElement(path);
                    break;
                case "action":
                    if (Actions != null && subElementIndex >= 0 && subElementIndex < Actions.Count)
                        return Actions[subElementIndex].GetElement(path);
                    break;
                case "actionReference":
                    if (ActionReferences != null && subElementIndex >= 0 && subElementIndex < ActionReferences.Count)
                        return ActionReferences[subElementIndex].GetElement(path);
                    break;
                // Uses one extra segment here. A path ending at "documentation" returns the whole
                // documentation element. Otherwise the next segment must be named "content", and
                // its index selects one content item.
                case "documentation":
                    if (path.Count == 0)
                        return Documentation;
                    String childName;
                    int childIndex;
                    PXWorkWithInstance.ParseChildPath(path[0], out childName, out childIndex);
                    // Any name other than "content" under "documentation" throws. The message
                    // shows both segment names joined with "/".
                    if (childName != "content")
                        throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", subElementName + "/" + childName, this.GetType()));
                    path.RemoveAt(0);

                    if (Documentation != null && childIndex >= 0 && childIndex < Documentation.Count)
                        return Documentation[childIndex].GetElement(path);
                    break;
                default:
                    // Reached for any segment name without a case above. The error names the
                    // missing segment and this class.
                    throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", subElementName, this.GetType()));
            }
            // Reached only after a known name with an index out of range, or when there is no
            // documentation item at the requested index.
            return null;
        }
        #endregion
        public override string ToString()
        {
            // Returns the same fixed label whatever the settings or children are.
            return "Attributes";
        }
    }
}
