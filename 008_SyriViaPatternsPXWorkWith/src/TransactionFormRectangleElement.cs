/*
 * Holds one rectangle node of a WorkWith pattern instance tree: a set of string and bool settings,
 * a documentation element, and an ordered list of child elements of nine kinds. Each setting is
 * paired with a flag that records whether it still holds its default; the public setters clear
 * that flag, LoadFrom copies it from the source element, and SaveTo writes a setting only when the
 * flag is clear and the value is not null. All children live in one list whose ItemAdded handler
 * sets each child's Parent and throws for any other type, while typed properties such as Rows and
 * Grids are filtered read-only snapshots of that list. LoadFrom and SaveTo map child kinds to and
 * from names such as "row" and "grid", and GetElement walks a path of those names with per-kind
 * indexes to reach a descendant.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Artech.Architecture.Common.Objects;
using Artech.Common.Collections;
using Artech.Common.Diagnostics;
using Artech.Common.Helpers;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXWorkWith
{
    /// <summary>
    /// Implements IPXWorkWithInstanceElement and is enumerable over its children, so a foreach over
    /// an instance visits m_Items in insertion order, with all child kinds mixed together.
    /// </summary>
    public class TransactionFormRectangleElement : IEnumerable<IPXWorkWithInstanceElement>, IPXWorkWithInstanceElement
    {
        #region Declaration Section

        /// <summary>
        /// Name of the element this object was loaded from. It is "&lt;Unknown&gt;" after
        /// Initialize and is replaced only by LoadFrom; ElementName exposes it for reading inside
        /// the assembly.
        /// </summary>
        protected string m_ElementName;

        #region Attributes

        /// <summary>
        /// Each setting below has a matching m_Is...Default flag. The flag is true after
        /// Initialize, becomes false as soon as the matching public setter runs, and is overwritten
        /// from the source by LoadFrom; SaveTo consults it to decide whether to write the value.
        /// </summary>
        private string m_Name;
        private bool m_IsNameDefault = true;
        private string m_ControlType;
        private bool m_IsControlTypeDefault = true;
        private string m_Description;
        private bool m_IsDescriptionDefault = true;
        private string m_Width;
        private bool m_IsWidthDefault = true;
        private string m_Height;
        private bool m_IsHeightDefault = true;
        private string m_ThemeClass;
        private bool m_IsThemeClassDefault = true;
        private string m_AttributeThemeClass;
        private bool m_IsAttributeThemeClassDefault = true;
        private string m_AttributeCellThemeClass;
        private bool m_IsAttributeCellThemeClassDefault = true;
        private string m_LabelThemeClass;
        private bool m_IsLabelThemeClassDefault = true;
        private string m_LabelCellThemeClass;
        private bool m_IsLabelCellThemeClassDefault = true;
        /// <summary>
        /// Initialized to the RowColumnsDependantValue.Default string, but typed as a plain string,
        /// so any text can be stored here.
        /// </summary>
        private string m_RowColumnsDependant;
        private bool m_IsRowColumnsDependantDefault = true;
        /// <summary>
        /// Bool settings need their own default flag, because a bool can never be null and
        /// SaveAttribute's null check alone would always write them.
        /// </summary>
        private bool m_Maximized;
        private bool m_IsMaximizedDefault = true;
        /// <summary>
        /// Starts as true in Initialize, unlike Maximized, which starts as false.
        /// </summary>
        private bool m_Collapsible;
        private bool m_IsCollapsibleDefault = true;

        #endregion Attributes

        #region Properties

        /// <summary>
        /// Created by Initialize. Every call to Initialize, including the one at the start of
        /// LoadFrom, replaces it with a new empty element, so its previous entries are lost.
        /// </summary>
        private DocumentationElement m_Documentation;

        #endregion Properties

        /// <summary>
        /// Single ordered store for every child kind. The typed collections are rebuilt from it on
        /// each read, GetElement indexes through those collections, and SaveTo writes children in
        /// this order.
        /// </summary>
        private BaseCollection<IPXWorkWithInstanceElement> m_Items;
        /// <summary>
        /// Set through the internal Parent setter, normally by a parent's ItemAdded handler when
        /// this element is added to that parent.
        /// </summary>
        private IPXWorkWithInstanceElement m_Parent;

        /// <summary>
        /// Copied from the PatternInstanceElement in LoadFrom and, after the children have been
        /// written, in SaveTo.
        /// </summary>
        private string m_InternalPath;

        #endregion Declaration Section

        #region Constructor

        /// <summary>
        /// Runs Initialize, so a new element starts with all defaults, an empty documentation
        /// element, and an empty child list that is already wired to Items_ItemAdded.
        /// </summary>
        public TransactionFormRectangleElement()
        {
            Initialize();
        }

        /// <summary>
        /// Resets every field to its initial value and replaces both the documentation element and
        /// the child list with new, empty ones. Because the list object is replaced, children added
        /// before the call are dropped. The new list must also have its handler subscribed again,
        /// which the last step does.
        /// </summary>
        public void Initialize()
        {
            m_ElementName = "<Unknown>";

            #region Attributes Members

            m_Name = "";
            m_IsNameDefault = true;

            // The "<default>" marker is the initial value for ControlType as well as for
            // RowColumnsDependant.
            m_ControlType = "<default>";
            m_IsControlTypeDefault = true;

            m_Description = "";
            m_IsDescriptionDefault = true;

            m_Width = "";
            m_IsWidthDefault = true;

            m_Height = "";
            m_IsHeightDefault = true;

            // The theme classes start as null rather than as empty strings. SaveAttribute skips
            // null values, so these are written only after a non-null value has been assigned.
            m_ThemeClass = null;
            m_IsThemeClassDefault = true;

            m_AttributeThemeClass = null;
            m_IsAttributeThemeClassDefault = true;

            m_AttributeCellThemeClass = null;
            m_IsAttributeCellThemeClassDefault = true;

            m_LabelThemeClass = null;
            m_IsLabelThemeClassDefault = true;

            m_LabelCellThemeClass = null;
            m_IsLabelCellThemeClassDefault = true;

            m_RowColumnsDependant = "<default>";
            m_IsRowColumnsDependantDefault = true;

            m_Maximized = false;
            m_IsMaximizedDefault = true;

            m_Collapsible = true;
            m_IsCollapsibleDefault = true;

            #endregion Attributes Members

            #region Properties Members

            // The documentation element is a separate object whose Parent is this element and
            // whose element name is fixed as "documentation", the same name LoadFrom, SaveTo and
            // GetElement use for it.
            m_Documentation = new DocumentationElement();
            m_Documentation.Parent = this;
            m_Documentation.ElementName = "documentation";

            #endregion Properties Members

            #region Children Members

            m_Items = new BaseCollection<IPXWorkWithInstanceElement>();
            // This subscription is what makes every later m_Items.Add, whether from Add, the
            // Add... helpers, LoadFrom or Clone, set the child's Parent to this element.
            m_Items.ItemAdded += new System.EventHandler<CollectionItemEventArgs<IPXWorkWithInstanceElement>>(Items_ItemAdded);

            #endregion Children Members
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        ///		<para> Gets the WorkWith instance to which the current element belongs. </para>
        /// </summary>
        public PXWorkWithInstance Instance
        {
            // Delegates to the parent, so it works only after Parent has been set. On a detached
            // element Parent is null, and reading this property throws a NullReferenceException.
            get { return Parent.Instance; }
        }

        /// <summary>
        ///		<para> Gets the parent object of the current WorkWith instance element. </para>
        /// </summary>
        public IPXWorkWithInstanceElement Parent
        {
            get { return m_Parent; }
            // The setter is internal, so only code in this assembly, such as a parent's ItemAdded
            // handler, can attach the element.
            internal set { m_Parent = value; }
        }

        /// <summary>
        /// Explicit interface implementation with only a getter. The interface therefore declares
        /// Parent as read-only, and callers holding the interface type cannot set it.
        /// </summary>
        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
        {
            get { return Parent; }
        }

        internal string ElementName
        {
            get { return m_ElementName; }
        }

        #region Attributes

        /// <summary>
        ///		<para>Gets or sets the .Name of the current  element.</para>
        /// </summary>
        public string Name
        {
            get { return m_Name; }
            set
            {
                // Any assignment clears the default flag, even one that stores the value already
                // held, so SaveTo will write the value. Every setter below follows the same
                // pattern.
                m_Name = value;
                m_IsNameDefault = false;
            }
        }

        /// <summary>
        ///		<para>Gets or sets the .ControlType of the current  element.</para>
        /// </summary>
        public string ControlType
        {
            get { return m_ControlType; }
            set
            {
                m_ControlType = value;
                m_IsControlTypeDefault = false;
            }
        }

        /// <summary>
        ///		<para>Gets or sets the .Description of the current  element.</para>
        /// </summary>
        public string Description
        {
            get { return m_Description; }
            set
            {
                m_Description = value;
                m_IsDescriptionDefault = false;
            }
        }

        /// <summary>
        ///		<para>Gets or sets the .Width of the current  element.</para>
        /// </summary>
        public string Width
        {
            get { return m_Width; }
            set
            {
                m_Width = value;
                m_IsWidthDefault = false;
            }
        }

        /// <summary>
        ///		<para>Gets or sets the .Height of the current  element.</para>
        /// </summary>
        public string Height
        {
            get { return m_Height; }
            set
            {
                m_Height = value;
                m_IsHeightDefault = false;
            }
        }

        /// <summary>
        ///		<para>Gets or sets the .ThemeClass of the current element.</para>
        /// </summary>
        public string ThemeClass
        {
            get { return m_ThemeClass; }
            set
            {
                m_ThemeClass = value;
                m_IsThemeClassDefault = false;
            }
        }

        /// <summary>
        ///		<para>Gets or sets the .AttributeThemeClass of the current element.</para>
        /// </summary>
        public string AttributeThemeClass
        {
            get { return m_AttributeThemeClass; }
            set
            {
                m_AttributeThemeClass = value;
                m_IsAttributeThemeClassDefault = false;
            }
        }

        /// <summary>
        ///		<para>Gets or sets the .AttributeCellThemeClass of the current element.</para>
        /// </summary>
        public string AttributeCellThemeClass
        {
            get { return m_AttributeCellThemeClass; }
            set
            {
                m_AttributeCellThemeClass = value;
                m_IsAttributeCellThemeClassDefault = false;
            }
        }

        /// <summary>
        ///		<para>Gets or sets the .LabelThemeClass of the current element.</para>
        /// </summary>
        public string LabelThemeClass
        {
            get { return m_LabelThemeClass; }
            set
            {
                m_LabelThemeClass = value;
                m_IsLabelThemeClassDefault = false;
            }
        }

        /// <summary>
        ///		<para>Gets or sets the .LabelCellThemeClass of the current element.</para>
        /// </summary>
        public string LabelCellThemeClass
        {
            get { return m_LabelCellThemeClass; }
            set
            {
                m_LabelCellThemeClass = value;
                m_IsLabelCellThemeClassDefault = false;
            }
        }

        /// <summary>
        ///		<para>Gets or sets the .RowColumnsDependant of the current  element.</para>
        /// </summary>
        public string RowColumnsDependant
        {
            get { return m_RowColumnsDependant; }
            set
            {
                m_RowColumnsDependant = value;
                m_IsRowColumnsDependantDefault = false;
            }
        }

        /// <summary>
        ///		<para>Gets or sets the .Maximized of the current  element.</para>
        /// </summary>
        public bool Maximized
        {
            // Assigning false explicitly still marks Maximized as non-default, so SaveTo writes
            // maximized=false even though false is also the initial value.
            get { return m_Maximized; }
            set
            {
                m_Maximized = value;
                m_IsMaximizedDefault = false;
            }
        }

        /// <summary>
        ///		<para>Gets or sets the .Collapsible of the current element.</para>
        /// </summary>
        public bool Collapsible
        {
            get { return m_Collapsible; }
            set
            {
                // Assigning true, which is the initial value, still makes SaveTo write
                // collapsible.
                m_Collapsible = value;
                m_IsCollapsibleDefault = false;
            }
        }

        #endregion Attributes

        #region Properties

        /// <summary>
        ///		<para> A collection of TransactionFormRowElement contained in the current TransactionFormRectangle. </para>
        /// </summary>
        public IBaseCollection<TransactionFormRowElement> Rows
        {
            get
            {
                // Each read builds a new collection by scanning m_Items in order and keeping only
                // the TransactionFormRowElement items. Indexes into the result count rows only:
                // with children [row, attribute, row], Rows[1] is the third child. GetElement
                // depends on this numbering.
                IBaseCollection<TransactionFormRowElement> tempCollection = new BaseCollection<TransactionFormRowElement>();
                foreach (IPXWorkWithInstanceElement item in m_Items)
                {
                    if (item is TransactionFormRowElement)
                    {
                        tempCollection.Add((TransactionFormRowElement)item);
                    }
                }

                // The returned snapshot is read-only and does not follow later changes to m_Items.
                // New rows must be added through Add or AddTransactionFormRow.
                return tempCollection.AsReadOnly();
            }
        }

        /// <summary>
        ///		<para> A collection of TransactionAttributeElement contained in the current TransactionFormRectangle. </para>
        /// </summary>
        public IBaseCollection<TransactionAttributeElement> Attributes
        {
            get
            {
                // Same filtering as Rows, for attribute children. FindTransactionAttribute and
                // GetElement both rescan m_Items through this property.
                IBaseCollection<TransactionAttributeElement> tempCollection = new BaseCollection<TransactionAttributeElement>();
                foreach (IPXWorkWithInstanceElement item in m_Items)
                {
                    if (item is TransactionAttributeElement)
                    {
                        tempCollection.Add((TransactionAttributeElement)item);
                    }
                }

                return tempCollection.AsReadOnly();
            }
        }

        /// <summary>
        ///		<para> A collection of VariableElement contained in the current TransactionFormRectangle. </para>
        /// </summary>
        public IBaseCollection<VariableElement> Variables
        {
            get
            {
                // Snapshot of the VariableElement children in m_Items order. FindVariable searches
                // it, and GetElement indexes it for "variable" segments.
                IBaseCollection<VariableElement> tempCollection = new BaseCollection<VariableElement>();
                foreach (IPXWorkWithInstanceElement item in m_Items)
                {
                    if (item is VariableElement)
                    {
                        tempCollection.Add((VariableElement)item);
                    }
                }

                return tempCollection.AsReadOnly();
            }
        }

        /// <summary>
        ///		<para> A collection of VariableReferenceElement contained in the current TransactionFormRectangle. </para>
        /// </summary>
        public IBaseCollection<VariableReferenceElement> VariableReferences
        {
            get
            {
                // Snapshot of the VariableReferenceElement children, rebuilt on each read, which
                // GetElement indexes for "variableReference" segments.
                IBaseCollection<VariableReferenceElement> tempCollection = new BaseCollection<VariableReferenceElement>();
                foreach (IPXWorkWithInstanceElement item in m_Items)
                {
                    if (item is VariableReferenceElement)
                    {
                        tempCollection.Add((VariableReferenceElement)item);
                    }
                }

                return tempCollection.AsReadOnly();
            }
        }

        /// <summary>
        ///		<para> A collection of TransactionFormColumnsElement contained in the current TransactionFormRectangle. </para>
        /// </summary>
        public IBaseCollection<TransactionFormColumnsElement> Columns
        {
            get
            {
                // Snapshot of the TransactionFormColumnsElement children. Its index matches the
                // position among "columns" nodes that SaveTo writes.
                IBaseCollection<TransactionFormColumnsElement> tempCollection = new BaseCollection<TransactionFormColumnsElement>();
                foreach (IPXWorkWithInstanceElement item in m_Items)
                {
                    if (item is TransactionFormColumnsElement)
                    {
                        tempCollection.Add((TransactionFormColumnsElement)item);
                    }
                }

                return tempCollection.AsReadOnly();
            }
        }

        /// <summary>
        ///		<para> A collection of LabelElement contained in the current TransactionFormRectangle. </para>
        /// </summary>
        public IBaseCollection<LabelElement> Labels
        {
            get
            {
                // Snapshot of the LabelElement children, in the order they were added.
                IBaseCollection<LabelElement> tempCollection = new BaseCollection<LabelElement>();
                foreach (IPXWorkWithInstanceElement item in m_Items)
                {
                    if (item is LabelElement)
                    {
                        tempCollection.Add((LabelElement)item);
                    }
                }

                return tempCollection.AsReadOnly();
            }
        }

        /// <summary>
        ///		<para> A collection of ActionElement contained in the current TransactionFormRectangle. </para>
        /// </summary>
        public IBaseCollection<ActionElement> Actions
        {
            get
            {
                // Snapshot of the ActionElement children, searched by FindAction.
                IBaseCollection<ActionElement> tempCollection = new BaseCollection<ActionElement>();
                foreach (IPXWorkWithInstanceElement item in m_Items)
                {
                    if (item is ActionElement)
                    {
                        tempCollection.Add((ActionElement)item);
                    }
                }

                return tempCollection.AsReadOnly();
            }
        }

        /// <summary>
        ///		<para> A collection of ActionReferenceElement contained in the current TransactionFormRectangle. </para>
        /// </summary>
        public IBaseCollection<ActionReferenceElement> ActionReferences
        {
            get
            {
                // Snapshot of the ActionReferenceElement children, searched by
                // FindActionReference.
                IBaseCollection<ActionReferenceElement> tempCollection = new BaseCollection<ActionReferenceElement>();
                foreach (IPXWorkWithInstanceElement item in m_Items)
                {
                    if (item is ActionReferenceElement)
                    {
                        tempCollection.Add((ActionReferenceElement)item);
                    }
                }

                return tempCollection.AsReadOnly();
            }
        }

        /// <summary>
        ///		<para> A collection of TransactionFormGridElement contained in the current TransactionFormRectangle. </para>
        /// </summary>
        public IBaseCollection<TransactionFormGridElement> Grids
        {
            get
            {
                // Snapshot of the TransactionFormGridElement children, which GetElement indexes
                // for "grid" segments.
                IBaseCollection<TransactionFormGridElement> tempCollection = new BaseCollection<TransactionFormGridElement>();
                foreach (IPXWorkWithInstanceElement item in m_Items)
                {
                    if (item is TransactionFormGridElement)
                    {
                        tempCollection.Add((TransactionFormGridElement)item);
                    }
                }

                return tempCollection.AsReadOnly();
            }
        }

        /// <summary>
        ///		<para> An element with local documentation. </para>
        /// </summary>
        public DocumentationElement Documentation
        {
            // The documentation element is not part of m_Items. It is therefore not enumerated
            // with the children and is saved as its own "documentation" node.
            get { return m_Documentation; }
        }

        #endregion Properties

        #region Children

        /// <summary>
        ///		<para> A collection containing all the element's children. </para>
        /// </summary>
        public IBaseCollection<IPXWorkWithInstanceElement> Items
        {
            // Returns the live child list, unlike the typed snapshots. Adding to it runs
            // Items_ItemAdded, just as Add does.
            get { return m_Items; }
        }

        #endregion Children

        #endregion Properties

        #region IEnumerable<IPXWorkWithInstanceElement> Members

        /// <summary>
        ///		<para> Returns an enumerator that iterates through the child elements. </para>
        /// </summary>
        /// <returns> A System.Collections.Generic.IEnumerator<IPXWorkWithInstanceElement> for the current element. </returns>
        public IEnumerator<IPXWorkWithInstanceElement> GetEnumerator()
        {
            // Enumerates the live child list, which is how Clone reaches every child kind in
            // insertion order.
            return m_Items.GetEnumerator();
        }

        #endregion IEnumerable<IPXWorkWithInstanceElement> Members

        #region IEnumerable Members

        /// <summary>
        ///		<para> Returns an enumerator that iterates through the child elements. </para>
        /// </summary>
        /// <returns> A System.Collections.IEnumerator for the current element. </returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            // Non-generic form required by IEnumerable; it draws on the same child list as the
            // generic version.
            return m_Items.GetEnumerator();
        }

        #endregion IEnumerable Members

        #region Methods

        #region Add Item

        /// <summary>
        ///     <para> Adds a new IPXWorkWithInstanceElement element. </para>
        /// </summary>
        public void Add(IPXWorkWithInstanceElement item)
        {
            // Accepts any IPXWorkWithInstanceElement at compile time. At run time, Items_ItemAdded
            // throws PatternInstanceException for any type that is not one of the nine child
            // kinds.
            m_Items.Add(item);
        }

        /// <summary>
        ///     <para> Adds a new PXWorkWithInstanceElement element. </para>
        /// </summary>
        public TransactionFormRowElement AddTransactionFormRow()
        {
            // The new row is attached to this element by Items_ItemAdded during the Add call, so
            // the row that is returned already has its Parent set.
            TransactionFormRowElement newItem = new TransactionFormRowElement();
            m_Items.Add(newItem);
            
            return newItem;
        }

        /// <summary>
        ///     <para> Handles the Rows.ItemAdded event. </para>
        /// </summary>
        private void Rows_ItemAdded(object sender, CollectionItemEventArgs<TransactionFormRowElement> e)
        {
            e.Data.Parent = this;
        }

        /// <summary>
        ///     <para> Adds a new PXWorkWithInstanceElement element. </para>
        /// </summary>
        public TransactionAttributeElement AddTransactionAttribute()
        {
            TransactionAttributeElement newItem = new TransactionAttributeElement();
            m_Items.Add(newItem);
            
            return newItem;
        }
        /// <summary>
        ///     <para> Adds a new element and sets its name to the specified name. </para>
        /// </summary>
        public TransactionAttributeElement AddTransactionAttribute(Artech.Genexus.Common.Objects.Attribute name)
        {
            // The given attribute is passed to the TransactionAttributeElement constructor.
            // FindTransactionAttribute later matches against the element's Name.
            TransactionAttributeElement newItem = new TransactionAttributeElement(name);
            m_Items.Add(newItem);
            
            return newItem;
        }

        /// <summary>
        ///     <para> Retrieves the first element with the specified name. </para>
        /// </summary>
        public TransactionAttributeElement FindTransactionAttribute(Artech.Genexus.Common.Objects.Attribute name)
        {
            // Searches the Attributes snapshot, so the result is the first matching attribute
            // child in m_Items order.
            return Attributes.Find(delegate(TransactionAttributeElement transactionAttributeElement)
            {
                // Both sides are cast to KBObject, so the comparison uses the equality operator
                // resolved for KBObject rather than any operator declared on Attribute.
                return (KBObject)transactionAttributeElement.Name == (KBObject)name;
            });
        }

        /// <summary>
        ///     <para> Handles the Attributes.ItemAdded event. </para>
        /// </summary>
        private void Attributes_ItemAdded(object sender, CollectionItemEventArgs<TransactionAttributeElement> e)
        {
            e.Data.Parent = this;
        }

        /// <summary>
        ///     <para> Adds a new PXWorkWithInstanceElement element. </para>
        /// </summary>
        public VariableElement AddVariable()
        {
            VariableElement newItem = new VariableElement();
            m_Items.Add(newItem);
            
            return newItem;
        }
        /// <summary>
        ///     <para> Adds a new element and sets its name to the specified name. </para>
        /// </summary>
        public VariableElement AddVariable(string name)
        {
            // The name is passed to the VariableElement constructor. FindVariable matches against
            // the resulting element's Name.
            VariableElement newItem = new VariableElement(name);
            m_Items.Add(newItem);
            
            return newItem;
        }

        /// <summary>
        ///     <para> Retrieves the first element with the specified name. </para>
        /// </summary>
        public VariableElement FindVariable(string name)
        {
            return Variables.Find(delegate(VariableElement variableElement)
            {
                // C# string == is an ordinal, case-sensitive comparison, so searching for "Amount"
                // does not find a variable named "amount".
                return variableElement.Name == name;
            });
        }

        /// <summary>
        ///     <para> Handles the Variables.ItemAdded event. </para>
        /// </summary>
        private void Variables_ItemAdded(object sender, CollectionItemEventArgs<VariableElement> e)
        {
            e.Data.Parent = this;
        }

        /// <summary>
        ///     <para> Adds a new PXWorkWithInstanceElement element. </para>
        /// </summary>
        public VariableReferenceElement AddVariableReference()
        {
            VariableReferenceElement newItem = new VariableReferenceElement();
            m_Items.Add(newItem);
            
            return newItem;
        }

        /// <summary>
        ///     <para> Handles the VariableReferences.ItemAdded event. </para>
        /// </summary>
        private void VariableReferences_ItemAdded(object sender, CollectionItemEventArgs<VariableReferenceElement> e)
        {
            e.Data.Parent = this;
        }

        /// <summary>
        ///     <para> Adds a new PXWorkWithInstanceElement element. </para>
        /// </summary>
        public TransactionFormColumnsElement AddTransactionFormColumns()
        {
            TransactionFormColumnsElement newItem = new TransactionFormColumnsElement();
            m_Items.Add(newItem);
            
            return newItem;
        }

        /// <summary>
        ///     <para> Handles the Columns.ItemAdded event. </para>
        /// </summary>
        private void Columns_ItemAdded(object sender, CollectionItemEventArgs<TransactionFormColumnsElement> e)
        {
            e.Data.Parent = this;
        }

        /// <summary>
        ///     <para> Adds a new PXWorkWithInstanceElement element. </para>
        /// </summary>
        public LabelElement AddLabel()
        {
            LabelElement newItem = new LabelElement();
            m_Items.Add(newItem);
            
            return newItem;
        }

        /// <summary>
        ///     <para> Handles the Labels.ItemAdded event. </para>
        /// </summary>
        private void Labels_ItemAdded(object sender, CollectionItemEventArgs<LabelElement> e)
        {
            e.Data.Parent = this;
        }

        /// <summary>
        ///     <para> Adds a new PXWorkWithInstanceElement element. </para>
        /// </summary>
        public ActionElement AddAction()
        {
            ActionElement newItem = new ActionElement();
            m_Items.Add(newItem);
            
            return newItem;
        }
        /// <summary>
        ///     <para> Adds a new element and sets its name to the specified name. </para>
        /// </summary>
        public ActionElement AddAction(string name)
        {
            // The name is passed to the ActionElement constructor. FindAction matches against it
            // with the same case-sensitive comparison.
            ActionElement newItem = new ActionElement(name);
            m_Items.Add(newItem);
            
            return newItem;
        }

        /// <summary>
        ///     <para> Retrieves the first element with the specified name. </para>
        /// </summary>
        public ActionElement FindAction(string name)
        {
            return Actions.Find(delegate(ActionElement actionElement)
            {
                // Searches the Actions snapshot and returns the first action child, in m_Items
                // order, whose Name equals name exactly.
                return actionElement.Name == name;
            });
        }

        /// <summary>
        ///     <para> Handles the Actions.ItemAdded event. </para>
        /// </summary>
        private void Actions_ItemAdded(object sender, CollectionItemEventArgs<ActionElement> e)
        {
            e.Data.Parent = this;
        }

        /// <summary>
        ///     <para> Adds a new PXWorkWithInstanceElement element. </para>
        /// </summary>
        public ActionReferenceElement AddActionReference()
        {
            ActionReferenceElement newItem = new ActionReferenceElement();
            m_Items.Add(newItem);
            
            return newItem;
        }
        /// <summary>
        ///     <para> Adds a new element and sets its name to the specified name. </para>
        /// </summary>
        public ActionReferenceElement AddActionReference(string name)
        {
            ActionReferenceElement newItem = new ActionReferenceElement(name);
            m_Items.Add(newItem);
            
            return newItem;
        }

        /// <summary>
        ///     <para> Retrieves the first element with the specified name. </para>
        /// </summary>
        public ActionReferenceElement FindActionReference(string name)
        {
            return ActionReferences.Find(delegate(ActionReferenceElement actionReferenceElement)
            {
                // Same exact, case-sensitive match as FindAction, over the ActionReferences
                // snapshot.
                return actionReferenceElement.Name == name;
            });
        }

        /// <summary>
        ///     <para> Handles the ActionReferences.ItemAdded event. </para>
        /// </summary>
        private void ActionReferences_ItemAdded(object sender, CollectionItemEventArgs<ActionReferenceElement> e)
        {
            e.Data.Parent = this;
        }

        /// <summary>
        ///     <para> Adds a new PXWorkWithInstanceElement element. </para>
        /// </summary>
        public TransactionFormGridElement AddTransactionFormGrid()
        {
            TransactionFormGridElement newItem = new TransactionFormGridElement();
            m_Items.Add(newItem);
            
            return newItem;
        }

        /// <summary>
        ///     <para> Handles the Grids.ItemAdded event. </para>
        /// </summary>
        private void Grids_ItemAdded(object sender, CollectionItemEventArgs<TransactionFormGridElement> e)
        {
            e.Data.Parent = this;
        }

        /// <summary>
        /// Adds to the documentation element rather than to m_Items. Items_ItemAdded therefore does
        /// not run, and the entry is saved under the "documentation" node instead of as a child.
        /// </summary>
        public DocumentationContentElement AddDocumentationContent()
        {
            DocumentationContentElement newItem = new DocumentationContentElement();
            m_Documentation.Add(newItem);
            return newItem;
        }

        /// <summary>
        ///     <para> Handles the Items.ItemAdded event. </para>
        /// </summary>
        private void Items_ItemAdded(object sender, CollectionItemEventArgs<IPXWorkWithInstanceElement> e)
        {
            // Runs on every m_Items.Add. The first matching type test wins, and each branch casts
            // to the concrete type because the interface exposes Parent only for reading. An item
            // that matches none of the nine types reaches the throw.
            if (e.Data is TransactionFormRowElement) {
                 ((TransactionFormRowElement)e.Data).Parent = this;
            } else if (e.Data is TransactionAttributeElement) {
                 ((TransactionAttributeElement)e.Data).Parent = this;
            } else if (e.Data is VariableElement) {
                 ((VariableElement)e.Data).Parent = this;
            } else if (e.Data is VariableReferenceElement) {
                 ((VariableReferenceElement)e.Data).Parent = this;
            } else if (e.Data is TransactionFormColumnsElement) {
                 ((TransactionFormColumnsElement)e.Data).Parent = this;
            } else if (e.Data is LabelElement) {
                 ((LabelElement)e.Data).Parent = this;
            } else if (e.Data is ActionElement) {
                 ((ActionElement)e.Data).Parent = this;
            } else if (e.Data is ActionReferenceElement) {
                 ((ActionReferenceElement)e.Data).Parent = this;
            } else if (e.Data is TransactionFormGridElement) {
                 ((TransactionFormGridElement)e.Data).Parent = this;
            } else {
                // The message names the runtime type of the rejected item and the type of this
                // element.
                throw new PatternInstanceException(string.Format("An object of an unexpected type {0} was added as child of {1}.", e.Data.GetType(), GetType()));
            }
        }

        #endregion Add Item

        #endregion Methods

        #region IPatternInstanceElement Members

        /// <summary>
        ///		<para> Gets or sets the internal path of the current WorkWith instance element. </para>
        /// </summary>
        /// <internal_api/>
        public string InternalPath
        {
            // The setter is internal. Inside this class the value is assigned only by LoadFrom and
            // SaveTo, each time from the PatternInstanceElement they are given.
            get { return m_InternalPath; }
            internal set { m_InternalPath = value; }
        }

        /// <summary>
        /// <para> Loads the current WorkWith element instance information from its XML representation. </para>
        /// </summary>
        internal void LoadFrom(PatternInstanceElement element)
        {
            #region Validation

            // LoadFrom replaces the whole state of this element with the contents of element. The
            // element must be non-null and of type "TransactionFormRectangle".
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            InternalPath = element.InternalPath;

            if (element.Type != "TransactionFormRectangle")
            {
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "TransactionFormRectangle"));
            }

            #endregion Validation

            // Initialize discards the existing settings, documentation and children before
            // loading, so calling LoadFrom twice does not accumulate children.
            this.Initialize();

            // Records the source element's name; without a load it stays "<Unknown>".
            this.m_ElementName = element.Name;

            #region Attributes

            // Each setting is read together with whether the source still holds it at its default.
            // A later SaveTo therefore writes back only the settings that were explicitly set in
            // the source.
            this.m_Name = element.Attributes.GetPropertyValue<string>("name");
            this.m_IsNameDefault = element.Attributes.IsPropertyDefault("name");

            this.m_ControlType = element.Attributes.GetPropertyValue<string>("controlType");
            this.m_IsControlTypeDefault = element.Attributes.IsPropertyDefault("controlType");

            this.m_Description = element.Attributes.GetPropertyValue<string>("description");
            this.m_IsDescriptionDefault = element.Attributes.IsPropertyDefault("description");

            this.m_Width = element.Attributes.GetPropertyValue<string>("width");
            this.m_IsWidthDefault = element.Attributes.IsPropertyDefault("width");

            this.m_Height = element.Attributes.GetPropertyValue<string>("height");
            this.m_IsHeightDefault = element.Attributes.IsPropertyDefault("height");

            this.m_ThemeClass = element.Attributes.GetPropertyValue<string>("themeClass");
            this.m_IsThemeClassDefault = element.Attributes.IsPropertyDefault("themeClass");

            this.m_AttributeThemeClass = element.Attributes.GetPropertyValue<string>("attributeThemeClass");
            this.m_IsAttributeThemeClassDefault = element.Attributes.IsPropertyDefault("attributeThemeClass");

            this.m_AttributeCellThemeClass = element.Attributes.GetPropertyValue<string>("attributeCellThemeClass");
            this.m_IsAttributeCellThemeClassDefault = element.Attributes.IsPropertyDefault("attributeCellThemeClass");

            this.m_LabelThemeClass = element.Attributes.GetPropertyValue<string>("labelThemeClass");
            this.m_IsLabelThemeClassDefault = element.Attributes.IsPropertyDefault("labelThemeClass");

            this.m_LabelCellThemeClass = element.Attributes.GetPropertyValue<string>("labelCellThemeClass");
            this.m_IsLabelCellThemeClassDefault = element.Attributes.IsPropertyDefault("labelCellThemeClass");

            this.m_RowColumnsDependant = element.Attributes.GetPropertyValue<string>("rowColumnsDependant");
            this.m_IsRowColumnsDependantDefault = element.Attributes.IsPropertyDefault("rowColumnsDependant");

            // Bool settings are read with GetPropertyValue<bool>, and their default flag is taken
            // separately because the value itself cannot signal that it is absent.
            this.m_Maximized = element.Attributes.GetPropertyValue<bool>("maximized");
            this.m_IsMaximizedDefault = element.Attributes.IsPropertyDefault("maximized");

            this.m_Collapsible = element.Attributes.GetPropertyValue<bool>("collapsible");
            this.m_IsCollapsibleDefault = element.Attributes.IsPropertyDefault("collapsible");

            #endregion Attributes

            #region Children

            // Children are rebuilt in source order, so each child's position within its kind (row
            // 0, row 1, and so on) matches the order in which SaveTo wrote them.
            foreach (PatternInstanceElement child in element.Children)
            {
                // There is no default case, so a child whose name is not listed here is skipped
                // without error.
                switch (child.Name)
                {
                    case "row":
                        {
                            TransactionFormRowElement transactionFormRowElement = new TransactionFormRowElement();
                            // Each child is loaded before it is added, so its Parent is still
                            // unset during its own LoadFrom and it cannot reach Instance at that
                            // point.
                            transactionFormRowElement.LoadFrom(child);
                            // Add fires Items_ItemAdded, which makes this rectangle the child's
                            // parent.
                            this.Add(transactionFormRowElement);
                            break;
                        }

                    case "attribute":
                        {
                            TransactionAttributeElement transactionAttributeElement = new TransactionAttributeElement();
                            transactionAttributeElement.LoadFrom(child);
                            this.Add(transactionAttributeElement);
                            break;
                        }

                    case "variable":
                        {
                            VariableElement variableElement = new VariableElement();
                            variableElement.LoadFrom(child);
                            this.Add(variableElement);
                            break;
                        }

                    case "variableReference":
                        {
                            VariableReferenceElement variableReferenceElement = new VariableReferenceElement();
                            variableReferenceElement.LoadFrom(child);
                            this.Add(variableReferenceElement);
                            break;
                        }

                    case "columns":
                        {
                            TransactionFormColumnsElement transactionFormColumnsElement = new TransactionFormColumnsElement();
                            transactionFormColumnsElement.LoadFrom(child);
                            this.Add(transactionFormColumnsElement);
                            break;
                        }

                    case "label":
                        {
                            LabelElement labelElement = new LabelElement();
                            labelElement.LoadFrom(child);
                            this.Add(labelElement);
                            break;
                        }

                    case "action":
                        {
                            ActionElement actionElement = new ActionElement();
                            actionElement.LoadFrom(child);
                            this.Add(actionElement);
                            break;
                        }

                    case "actionReference":
                        {
                            ActionReferenceElement actionReferenceElement = new ActionReferenceElement();
                            actionReferenceElement.LoadFrom(child);
                            this.Add(actionReferenceElement);
                            break;
                        }

                    case "grid":
                        {
                            TransactionFormGridElement transactionFormGridElement = new TransactionFormGridElement();
                            transactionFormGridElement.LoadFrom(child);
                            this.Add(transactionFormGridElement);
                            break;
                        }

                    case "documentation":
                        {
                            // Every node under "documentation" becomes one content entry, whatever
                            // that node is named.
                            foreach (PatternInstanceElement content in child.Children)
                            {
                                DocumentationContentElement documentationContentElement = new DocumentationContentElement();
                                documentationContentElement.LoadFrom(content);
                                // Documentation entries go into the documentation element, not
                                // into m_Items.
                                this.Documentation.Add(documentationContentElement);
                            }
                            break;
                        }

                }
            }

            #endregion Children
        }

        /// <summary>
        /// <para> Saves the current WorkWith element instance information to its XML representation. </para>
        /// </summary>
        internal void SaveTo(PatternInstanceElement element)
        {
            #region Validation

            // SaveTo writes the state of this element into element, which must be non-null and of
            // type "TransactionFormRectangle".
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            if (element.Type != "TransactionFormRectangle")
            {
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "TransactionFormRectangle"));
            }

            #endregion Validation

            // The target is cleared first, so anything it held before is replaced rather than
            // merged with the new content.
            element.Initialize();

            #region Indicates serialization started

            // Sets the "PatternInstanceElementIsSerializing" property on the target while the save
            // runs. SilentResetProperty at the end of the method removes it again.
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
            #endregion Indicates serialization started

            #region Attributes

            // Each SaveAttribute call writes its value only when the setting is non-default and
            // non-null. For example, a Width that was never set is left out of the target, while a
            // Width set to "" is written as an empty string.
            this.SaveAttribute(element, "name", this.m_Name, this.m_IsNameDefault);

            this.SaveAttribute(element, "controlType", this.m_ControlType, this.m_IsControlTypeDefault);

            this.SaveAttribute(element, "description", this.m_Description, this.m_IsDescriptionDefault);

            this.SaveAttribute(element, "width", this.m_Width, this.m_IsWidthDefault);

            this.SaveAttribute(element, "height", this.m_Height, this.m_IsHeightDefault);

            this.SaveAttribute(element, "themeClass", this.m_ThemeClass, this.m_IsThemeClassDefault);

            this.SaveAttribute(element, "attributeThemeClass", this.m_AttributeThemeClass, this.m_IsAttributeThemeClassDefault);

            this.SaveAttribute(element, "attributeCellThemeClass", this.m_AttributeCellThemeClass, this.m_IsAttributeCellThemeClassDefault);

            this.SaveAttribute(element, "labelThemeClass", this.m_LabelThemeClass, this.m_IsLabelThemeClassDefault);

            this.SaveAttribute(element, "labelCellThemeClass", this.m_LabelCellThemeClass, this.m_IsLabelCellThemeClassDefault);

            this.SaveAttribute(element, "rowColumnsDependant", this.m_RowColumnsDependant, this.m_IsRowColumnsDependantDefault);

            // The bools are boxed to object, which is never null, so maximized and collapsible are
            // written exactly when their default flags are false.
            this.SaveAttribute(element, "maximized", this.m_Maximized, this.m_IsMaximizedDefault);

            this.SaveAttribute(element, "collapsible", this.m_Collapsible, this.m_IsCollapsibleDefault);

            #endregion Attributes

            #region Properties

            if (this.m_Documentation != null)
            {
                // The documentation node is created only when there is at least one entry. With no
                // entries the loop below does not run, so the lookup of the "documentation" child
                // is never reached.
                if (this.m_Documentation.Count > 0)
                {
                    element.Children.AddNewElement("documentation");
                }
                foreach (DocumentationContentElement item in this.Documentation)
                {
                    // Each entry gets its own "content" node under the single documentation node,
                    // matching the documentation-then-content path that GetElement follows.
                    PatternInstanceElement content = element.Children["documentation"].Children.AddNewElement("content");
                    item.SaveTo(content);
                }
            }

            #endregion Properties

            #region Children

            // Children are written in m_Items order, using the same names that LoadFrom switches
            // on. A save followed by a load therefore returns the same children in the same order.
            foreach (IPXWorkWithInstanceElement item in this.m_Items)
            {
                // The type tests run in the same order as in Items_ItemAdded. An item that matches
                // none of them is not written.
                if (item is TransactionFormRowElement) {
                    PatternInstanceElement transformrow = element.Children.AddNewElement("row");
                    ((TransactionFormRowElement)item).SaveTo(transformrow);
                } else if (item is TransactionAttributeElement) {
                    PatternInstanceElement transattribute = element.Children.AddNewElement("attribute");
                    ((TransactionAttributeElement)item).SaveTo(transattribute);
                } else if (item is VariableElement) {
                    PatternInstanceElement variable = element.Children.AddNewElement("variable");
                    ((VariableElement)item).SaveTo(variable);
                } else if (item is VariableReferenceElement) {
                    PatternInstanceElement variablereference = element.Children.AddNewElement("variableReference");
                    ((VariableReferenceElement)item).SaveTo(variablereference);
                } else if (item is TransactionFormColumnsElement) {
                    PatternInstanceElement columns = element.Children.AddNewElement("columns");
                    ((TransactionFormColumnsElement)item).SaveTo(columns);
                } else if (item is LabelElement) {
                    PatternInstanceElement label = element.Children.AddNewElement("label");
                    ((LabelElement)item).SaveTo(label);
                } else if (item is ActionElement) {
                    PatternInstanceElement action = element.Children.AddNewElement("action");
                    ((ActionElement)item).SaveTo(action);
                } else if (item is ActionReferenceElement) {
                    PatternInstanceElement actionreference = element.Children.AddNewElement("actionReference");
                    ((ActionReferenceElement)item).SaveTo(actionreference);
                } else if (item is TransactionFormGridElement) {
                    PatternInstanceElement transformgrid = element.Children.AddNewElement("grid");
                    ((TransactionFormGridElement)item).SaveTo(transformgrid);
                }
            }
            #endregion Children

            // The path is read back from the target only after the target has been filled.
            this.InternalPath = element.InternalPath;

            #region Indicates serialization ended
            
            // Removes the serialization property set at the start of SaveTo.
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
            #endregion Indicates serialization ended
        }

        /// <summary>
        /// <para> Saves an attribute to an element. </para>
        /// </summary>
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            // Both conditions must hold. A setting at its default is left out so the target keeps
            // its own default, and a null value is left out even when it was assigned explicitly,
            // for example ThemeClass = null.
            if (!isAttDefault && attValue != null)
            {
                element.Attributes[attName] = attValue;
            }
        }

        /// <summary>
        ///		<para> Returns a deep clone of the current element. </para>
        /// </summary>
        public TransactionFormRectangleElement Clone()
        {
            // The new element starts with fresh defaults, and each setting is then copied through
            // its public setter.
            TransactionFormRectangleElement newElement = new TransactionFormRectangleElement();
            // Copying through the setters clears every default flag on the clone. SaveTo on the
            // clone then writes each non-null setting, including those still at their default in
            // the source. ElementName and InternalPath are not copied and keep their initial
            // values.
            newElement.Name = this.Name;
            newElement.ControlType = this.ControlType;
            newElement.Description = this.Description;
            newElement.Width = this.Width;
            newElement.Height = this.Height;
            newElement.ThemeClass = this.ThemeClass;
            newElement.AttributeThemeClass = this.AttributeThemeClass;
            newElement.AttributeCellThemeClass = this.AttributeCellThemeClass;
            newElement.LabelThemeClass = this.LabelThemeClass;
            newElement.LabelCellThemeClass = this.LabelCellThemeClass;
            newElement.RowColumnsDependant = this.RowColumnsDependant;
            newElement.Maximized = this.Maximized;
            newElement.Collapsible = this.Collapsible;
            // Each documentation entry is cloned and added to the new element's own documentation
            // element.
            foreach (DocumentationContentElement documentationElement in this.Documentation)
            {
                newElement.Documentation.Add(documentationElement.Clone());
            }
            
            // Iterates this element's children through GetEnumerator. Each clone is added with
            // Add, so Items_ItemAdded makes the new element its parent.
            foreach (IPXWorkWithInstanceElement item in this)
            {
                newElement.Add(item.Clone());
            }

            return newElement;
        }

        /// <summary>
        /// Interface form of Clone; it returns the same deep copy, typed as the interface.
        /// </summary>
        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
        {
            return Clone();
        }

        /// <summary>
        ///	<para> Gets an element by its path or returns null if no element was found. </para>
        /// </summary>
        /// <param name="path"> List containing the path to the desired element. </param>
        /// <returns> The element to which the path points. </returns>
        // Handles not only the children of the current element, but also the collections (if any).
        internal object GetElement(List<string> path)
        {
            // Checks for the end of the path.
            if (path.Count == 0)
            {
                // An empty path means this element itself is the target.
                return this;
            }

            // Separates the element path.
            string elementName;
            int elementIndex;

            // Gets the next path element.
            PXWorkWithInstance.ParseChildPath(path[0], out elementName, out elementIndex);

            // Moves the cursor forward.
            path.RemoveAt(0);

            // The path is consumed from the front and the caller's list is changed in place, so a
            // caller that still needs the path afterwards must pass a copy. elementIndex counts
            // only children of the named kind: for "attribute" with index 1 the second attribute
            // child is used, however many rows lie between.
            switch (elementName)
            {
                case "row":
                    // Each read of Rows rebuilds the snapshot, so this check and the lookup scan
                    // m_Items several times. An index outside 0 to Count-1 falls through to break,
                    // and the method then returns null.
                    if (this.Rows != null && elementIndex >= 0 && elementIndex < this.Rows.Count)
                    {
                        return this.Rows[elementIndex].GetElement(path);
                    }
                    break;
                case "attribute":
                    if (this.Attributes != null && elementIndex >= 0 && elementIndex < this.Attributes.Count)
                    {
                        return this.Attributes[elementIndex].GetElement(path);
                    }
                    break;
                case "variable":
                    if (this.Variables != null && elementIndex >= 0 && elementIndex < this.Variables.Count)
                    {
                        return this.Variables[elementIndex].GetElement(path);
                    }
                    break;
                case "variableReference":
                    if (this.VariableReferences != null && elementIndex >= 0 && elementIndex < this.VariableReferences.Count)
                    {
                        return this.VariableReferences[elementIndex].GetElement(path);
                    }
                    break;
                case "columns":
                    if (this.Columns != null && elementIndex >= 0 && elementIndex < this.Columns.Count)
                    {
                        return this.Columns[elementIndex].GetElement(path);
                    }
                    break;
                case "label":
                    if (this.Labels != null && elementIndex >= 0 && elementIndex < this.Labels.Count)
                    {
                        return this.Labels[elementIndex].GetElement(path);
                    }
                    break;
                case "action":
                    if (this.Actions != null && elementIndex >= 0 && elementIndex < this.Actions.Count)
                    {
                        return this.Actions[elementIndex].GetElement(path);
                    }
                    break;
                case "actionReference":
                    if (this.ActionReferences != null && elementIndex >= 0 && elementIndex < this.ActionReferences.Count)
                    {
                        return this.ActionReferences[elementIndex].GetElement(path);
                    }
                    break;
                case "grid":
                    if (this.Grids != null && elementIndex >= 0 && elementIndex < this.Grids.Count)
                    {
                        return this.Grids[elementIndex].GetElement(path);
                    }
                    break;
                // "documentation" may end the path, in which case the documentation element itself
                // is returned, or it may be followed by a "content" segment that selects one
                // entry. Any other next segment throws.
                case "documentation":
                    if (path.Count > 0)
                    {
                        string subElementName;
                        int subElementIndex;
                        PXWorkWithInstance.ParseChildPath(path[0], out subElementName, out subElementIndex);
                        if (subElementName == "content")
                        {
                            // The content segment is removed from the path only after its name has
                            // been checked.
                            path.RemoveAt(0);
                            if (this.Documentation != null && subElementIndex >= 0 && subElementIndex < this.Documentation.Count)
                            {
                                return this.Documentation[subElementIndex].GetElement(path);
                            }
                            // A content index outside the entries returns null rather than
                            // throwing, as the child kinds above do.
                            return null;
                        }
                        else
                        {
                            throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName + "/" + subElementName, GetType()));
                        }
                    }
                    return this.Documentation;
                default:
                    // An unknown child name throws, whereas a known name with an out-of-range
                    // index returns null.
                    throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName, GetType()));
            }

            // Reached only when a known child name came with an out-of-range index.
            return null;
        }

        #endregion IPatternInstanceElement Members

        public override string ToString()
        {
            // Returns the fixed text "Rectangle", whatever the values of Name or the other
            // settings.
            return "Rectangle";
        }

        #region Declaration Section

        /// <summary>
        /// String values intended for RowColumnsDependant. Default equals the "&lt;default&gt;"
        /// string that Initialize assigns; the property itself is a plain string and does not check
        /// values against these constants.
        /// </summary>
        public static class RowColumnsDependantValue
        {
            public const string Default = "<default>";
            public const string True = "True";
            public const string False = "False";
        }

        #endregion Declaration Section
    }
}
