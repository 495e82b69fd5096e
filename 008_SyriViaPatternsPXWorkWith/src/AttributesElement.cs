/*
 * Holds one "attributes" layout element of a work-with pattern instance: a group of style settings
 * plus an ordered list of child items (attributes, variables, variable references, rows, labels,
 * actions, action references, columns and rectangles) and a documentation block. Every setting is
 * stored with a flag that records whether it still holds its default. SaveTo uses those flags to
 * write only settings that were set explicitly; LoadFrom fills them back in. Children are kept in
 * one mixed list, so document order is preserved across types. The list's add event sets each
 * child's Parent. Typed views such as Attributes and Rows are rebuilt from that list on every
 * access. GetElement walks a path of child segments down through these views.
 */
using System.Collections.Generic;
using Artech.Architecture.Common.Objects;
using Artech.Common.Collections;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXWorkWith
{
    /// <summary>
    /// Enumerating this element yields the mixed child list in insertion order, which is the same
    /// order SaveTo writes and LoadFrom reads.
    /// </summary>
    public class AttributesElement : IEnumerable<IPXWorkWithInstanceElement>, IPXWorkWithInstanceElement
    {
        /// <summary>
        /// A new element starts in the same state Initialize produces: every flag says "default",
        /// and the item and documentation collections are empty.
        /// </summary>
        public AttributesElement ()
        {
            Initialize ();
        }

        /// <summary>
        /// Resets every setting to its default and creates fresh child and documentation
        /// collections. LoadFrom calls this before reading, so any children added earlier are
        /// dropped instead of merged. The setters turn a default flag off, and only this method and
        /// LoadFrom turn them back on.
        /// </summary>
        public void Initialize ()
        {
            // Placeholder name kept until LoadFrom copies the stored element's name.
            m_ElementName = "<Unknown>";
            m_RowColumnsDependant = RowColumnsDependantValue.Default;
            m_IsRowColumnsDependantDefault = true;
            m_ColumnsStyle = string.Empty;
            m_IsColumnsStyleDefault = true;
            m_RowsStyle = string.Empty;
            m_IsRowsStyleDefault = true;
            // ChildsAs starts as Columns, not as an empty string. Its flag is still true, so
            // SaveTo leaves this starting value unwritten.
            m_ChildsAs = ChildsAsValue.Columns;
            m_IsChildsAsDefault = true;
            m_ColumnsDescriptionsPosition = ColumnsDescriptionsPositionValue.Default;
            m_IsColumnsDescriptionsPositionDefault = true;
            m_ShowHorizontalRules = true;
            m_IsShowHorizontalRulesDefault = true;
            m_Width = string.Empty;
            m_IsWidthDefault = true;
            m_Height = string.Empty;
            m_IsHeightDefault = true;
            // Class and Background start as null rather than empty. SaveAttribute skips null
            // values, so these two are never written unless they get a non-null value.
            m_Class = null;
            m_IsClassDefault = true;

            // The image and its reference are reset together. While both are null, the Background
            // getter has nothing to resolve.
            m_Background = null;
            m_BackgroundReference = null;
            m_IsBackgroundDefault = true;

            // The documentation block is parented here directly. Its entries go through
            // m_Documentation.Add and never reach Items_ItemAdded.
            m_Documentation = new DocumentationElement();
            m_Documentation.Parent = this;
            m_Documentation.ElementName = "documentation";

            // Each Initialize call builds a new collection and subscribes the handler again. A
            // collection held from an earlier call no longer receives this element's children.
            m_Items = new BaseCollection<IPXWorkWithInstanceElement> ();
            // Items_ItemAdded runs for every insertion, including those made by Add, the typed Add
            // methods, LoadFrom and Clone. That is how children get their Parent.
            m_Items.ItemAdded += new System.EventHandler<CollectionItemEventArgs<IPXWorkWithInstanceElement>> (Items_ItemAdded);
        }

        /// <summary>
        /// Resolves the owning instance by asking the parent layout element. With no Parent set,
        /// the cast yields null and the property access throws NullReferenceException. Anything
        /// that depends on Instance, such as loading the background image, therefore needs a parent
        /// first.
        /// </summary>
        public PXWorkWithInstance Instance
        {
            get { return ((IPXWorkWithInstanceElement)Parent).Instance; }
        }

        /// <summary>
        /// Only code in this assembly can assign the parent, so the link is set by the containing
        /// layout element rather than by callers.
        /// </summary>
        public LayoutElement Parent
        {
            get { return m_Parent; }
            internal set { m_Parent = value; }
        }

        /// <summary>
        /// Explicit implementation that exposes the same LayoutElement through the shared element
        /// interface. Generic tree walkers can use it to climb without knowing the concrete parent
        /// type.
        /// </summary>
        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
        {
            get { return this.Parent; }
        }

        /// <summary>
        /// The stored element's name as read by LoadFrom. Until then it holds "&lt;Unknown&gt;",
        /// and Clone does not copy it.
        /// </summary>
        internal string ElementName
        {
            get { return m_ElementName; }
        }

        /// <summary>
        /// Like each setter below, assigning marks the value as explicitly set. This happens even
        /// when the new value equals the default, so it will be written on the next SaveTo.
        /// </summary>
        public string RowColumnsDependant
        {
            get { return m_RowColumnsDependant; }
            set { m_RowColumnsDependant = value; m_IsRowColumnsDependantDefault = false; }
        }

        public string ColumnsStyle
        {
            get { return m_ColumnsStyle; }
            set { m_ColumnsStyle = value; m_IsColumnsStyleDefault = false; }
        }

        public string RowsStyle
        {
            get { return m_RowsStyle; }
            set { m_RowsStyle = value; m_IsRowsStyleDefault = false; }
        }

        public string ChildsAs
        {
            get { return m_ChildsAs; }
            set { m_ChildsAs = value; m_IsChildsAsDefault = false; }
        }

        public string ColumnsDescriptionsPosition
        {
            get { return m_ColumnsDescriptionsPosition; }
            set { m_ColumnsDescriptionsPosition = value; m_IsColumnsDescriptionsPositionDefault = false; }
        }

        /// <summary>
        /// Setting this to true still clears the default flag, so SaveTo then writes true even
        /// though true is also the starting value.
        /// </summary>
        public bool ShowHorizontalRules
        {
            get { return m_ShowHorizontalRules; }
            set { m_ShowHorizontalRules = value; m_IsShowHorizontalRulesDefault = false; }
        }

        public string Width
        {
            get { return m_Width; }
            set { m_Width = value; m_IsWidthDefault = false; }
        }

        public string Height
        {
            get { return m_Height; }
            set { m_Height = value; m_IsHeightDefault = false; }
        }

        /// <summary>
        /// Assigning null clears the default flag, but SaveAttribute still skips a null value. An
        /// explicit null is therefore saved the same way as an untouched default.
        /// </summary>
        public string Class
        {
            get { return m_Class; }
            set { m_Class = value; m_IsClassDefault = false; }
        }

        /// <summary>
        /// The image is held in two forms: a resolved Image, which is cached, and a
        /// KBObjectReference, which is persisted. LoadFrom fills only the reference, so the image
        /// is looked up lazily.
        /// </summary>
        public Image Background
        {
            get
            {
                // Resolves only when nothing is cached yet and a reference exists. Later reads
                // return the cached object without a lookup.
                if (m_Background == null && m_BackgroundReference != null)
                {
                    // The lookup goes through Instance.Model, so it only works once the element is
                    // attached under an instance.
                    m_Background = (Image)m_BackgroundReference.GetKBObject(Instance.Model);
                }
                return m_Background;
            }
            // The setter keeps both forms consistent. A non-null image also gets a fresh reference
            // for saving, and null clears both, so the getter cannot re-resolve an old reference.
            set
            {
                m_Background = value;
                // The reference, not the image, is what SaveTo writes under BackgroundReference.
                m_BackgroundReference = (m_Background != null) ? new KBObjectReference(m_Background) : null;
                m_IsBackgroundDefault = false;
            }
        }

        /// <summary>
        /// Goes through the Background getter, so reading the name can trigger the lazy lookup. It
        /// returns null when no image is set or none resolves.
        /// </summary>
        public string BackgroundName
        {
            get
            {
                if (Background != null)
                    return Background.Name;

                return null;
            }
        }

        /// <summary>
        /// Builds a new read-only snapshot of the AttributeElement children in list order on every
        /// access. The cost is a scan of all items, and items added later do not show up in a
        /// snapshot already taken. The other typed views below follow the same pattern.
        /// </summary>
        public IBaseCollection<AttributeElement> Attributes
        {
            get
            {
                // A temporary, writable collection that is filled and then wrapped as read-only.
                // Callers cannot add through the view; they must use Add or AddAttribute.
                IBaseCollection<AttributeElement> attributes = new BaseCollection<AttributeElement>();
                foreach (IPXWorkWithInstanceElement item in m_Items)
                {
                    AttributeElement attribute = item as AttributeElement;
                    if (attribute != null)
                        attributes.Add(attribute);
                }

                // Indexes in this view count only attribute children. For example, with items
                // [Row, Attribute, Label, Attribute], Attributes[1] is the fourth item overall.
                // GetElement relies on this per-type numbering.
                return attributes.AsReadOnly();
            }
        }

        public IBaseCollection<VariableElement> Variables
        {
            get
            {
                IBaseCollection<VariableElement> variables = new BaseCollection<VariableElement>();
                foreach (IPXWorkWithInstanceElement item in m_Items)
                {
                    VariableElement variable = item as VariableElement;
                    if (variable != null)
                        variables.Add(variable);
                }

                return variables.AsReadOnly();
            }
        }

        /// <summary>
        /// A type test with "as" matches exact types and any subclasses. If a child type derives
        /// from another listed type, it would appear in both views.
        /// </summary>
        public IBaseCollection<VariableReferenceElement> VariableReferences
        {
            get
            {
                IBaseCollection<VariableReferenceElement> variableReferences = new BaseCollection<VariableReferenceElement>();
                foreach (IPXWorkWithInstanceElement item in m_Items)
                {
                    VariableReferenceElement variableReference = item as VariableReferenceElement;
                    if (variableReference != null)
                        variableReferences.Add(variableReference);
                }
                return variableReferences.AsReadOnly();
            }
        }

        /// <summary>
        /// Each access scans the whole list, so code that calls Rows in a loop rescans each time.
        /// Holding the result in a local avoids that.
        /// </summary>
        public IBaseCollection<RowElement> Rows
        {
            get
            {
                IBaseCollection<RowElement> rows = new BaseCollection<RowElement>();
                foreach (IPXWorkWithInstanceElement item in m_Items)
                {
                    RowElement row = item as RowElement;
                    if (row != null)
                        rows.Add(row);
                }

                return rows.AsReadOnly();
            }
        }

        public IBaseCollection<LabelElement> Labels
        {
            get
            {
                IBaseCollection<LabelElement> labels = new BaseCollection<LabelElement>();
                foreach (IPXWorkWithInstanceElement item in m_Items)
                {
                    LabelElement label = item as LabelElement;
                    if (label != null)
                        labels.Add(label);
                }

                return labels.AsReadOnly();
            }
        }

        public IBaseCollection<ActionElement> Actions
        {
            get
            {
                IBaseCollection<ActionElement> actions = new BaseCollection<ActionElement>();
                foreach (IPXWorkWithInstanceElement item in m_Items)
                {
                    ActionElement action = item as ActionElement;
                    if (action != null)
                        actions.Add(action);
                }

                return actions.AsReadOnly();
            }
        }

        public IBaseCollection<ActionReferenceElement> ActionReferences
        {
            get
            {
                IBaseCollection<ActionReferenceElement> actionReferences = new BaseCollection<ActionReferenceElement>();
                foreach (IPXWorkWithInstanceElement item in m_Items)
                {
                    ActionReferenceElement actionReference = item as ActionReferenceElement;
                    if (actionReference != null)
                        actionReferences.Add(actionReference);
                }

                return actionReferences.AsReadOnly();
            }
        }

        public IBaseCollection<ColumnsElement> Columns
        {
            get
            {
                IBaseCollection<ColumnsElement> columns = new BaseCollection<ColumnsElement>();
                foreach (IPXWorkWithInstanceElement item in m_Items)
                {
                    ColumnsElement column = item as ColumnsElement;
                    if (column != null)
                        columns.Add(column);
                }

                return columns.AsReadOnly();
            }
        }

        public IBaseCollection<RectangleElement> Rectangles
        {
            get
            {
                IBaseCollection<RectangleElement> rectangles = new BaseCollection<RectangleElement>();
                foreach (IPXWorkWithInstanceElement item in m_Items)
                {
                    RectangleElement rectangle = item as RectangleElement;
                    if (rectangle != null)
                        rectangles.Add(rectangle);
                }
                return rectangles.AsReadOnly();
            }
        }

        /// <summary>
        /// The same DocumentationElement lives for as long as the current collections. Initialize
        /// and LoadFrom replace it with a new one.
        /// </summary>
        public DocumentationElement Documentation
        {
            get { return m_Documentation; }
        }

        /// <summary>
        /// Exposes the live collection, not a snapshot. Adding through it still raises ItemAdded,
        /// so children get their Parent and unsupported types are rejected.
        /// </summary>
        public IBaseCollection<IPXWorkWithInstanceElement> Items
        {
            get { return m_Items; }
        }

        /// <summary>
        /// The typed enumerator comes straight from the live collection. Modifying Items while
        /// enumerating is subject to whatever rules that collection enforces.
        /// </summary>
        public IEnumerator<IPXWorkWithInstanceElement> GetEnumerator()
        {
            return m_Items.GetEnumerator ();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator ()
        {
            return ((System.Collections.IEnumerable)m_Items).GetEnumerator();
        }

        /// <summary>
        /// General entry point used by LoadFrom and Clone. The item's type is checked by
        /// Items_ItemAdded, which throws PatternInstanceException for any type outside the nine
        /// supported child kinds.
        /// </summary>
        public void Add (IPXWorkWithInstanceElement item)
        {
            m_Items.Add (item);
        }

        /// <summary>
        /// Like the other parameterless Add methods, this creates an empty child, appends it at the
        /// end of the list and returns it for the caller to fill in. The parent link is set through
        /// the add event.
        /// </summary>
        public AttributeElement AddAttribute ()
        {
            AttributeElement item = new AttributeElement ();
            m_Items.Add (item);
            return item;
        }

        /// <summary>
        /// Builds the child from the given Attribute object and appends it. No check is made for an
        /// existing child with the same attribute, so duplicates are possible.
        /// </summary>
        public AttributeElement AddAttribute (Attribute name)
        {
            AttributeElement item = new AttributeElement(name);
            m_Items.Add(item);
            return item;
        }

        /// <summary>
        /// Searches the freshly built Attributes snapshot with a predicate comparing each child's
        /// Name to the argument. Only attribute children are considered.
        /// </summary>
        public AttributeElement FindAttribute(Attribute name)
        {
            return Attributes.Find(delegate(AttributeElement attributeElement) { return attributeElement.Name == name; });
        }

        /// <summary>
        /// Sets the parent of an attribute added to an attribute-typed collection. The typed
        /// handlers below do the same for their own child types.
        /// </summary>
        private void Attributes_ItemAdded (object sender, CollectionItemEventArgs<AttributeElement> e)
        {
            e.Data.Parent = this;
        }

        /// <summary>
        /// Appends an empty variable child. A name can be set afterwards or supplied through the
        /// overload.
        /// </summary>
        public VariableElement AddVariable ()
        {
            VariableElement item = new VariableElement ();
            m_Items.Add (item);
            return item;
        }

        public VariableElement AddVariable(string name)
        {
            VariableElement item = new VariableElement(name);
            m_Items.Add(item);
            return item;
        }

        /// <summary>
        /// The name comparison uses string equality, so it is case-sensitive and ordinal, and it
        /// only looks among variable children.
        /// </summary>
        public VariableElement FindVariable(string name)
        {
            return Variables.Find(delegate(VariableElement variableElement) { return variableElement.Name == name; });
        }

        private void Variables_ItemAdded (object sender, CollectionItemEventArgs<VariableElement> e)
        {
            e.Data.Parent = this;
        }

        /// <summary>
        /// Variable references have only the parameterless form here, with no name overload and no
        /// Find method.
        /// </summary>
        public VariableReferenceElement AddVariableReference ()
        {
            VariableReferenceElement item = new VariableReferenceElement ();
            m_Items.Add (item);
            return item;
        }

        private void VariableReferences_ItemAdded (object sender, CollectionItemEventArgs<VariableReferenceElement> e)
        {
            e.Data.Parent = this;
        }

        public RowElement AddRow ()
        {
            RowElement item = new RowElement ();
            m_Items.Add (item);
            return item;
        }

        private void Rows_ItemAdded (object sender, CollectionItemEventArgs<RowElement> e)
        {
            e.Data.Parent = this;
        }

        /// <summary>
        /// Labels are appended in list order like every other child, so their position relative to
        /// attributes and rows is kept when saved.
        /// </summary>
        public LabelElement AddLabel ()
        {
            LabelElement item = new LabelElement ();
            m_Items.Add (item);
            return item;
        }

        private void Labels_ItemAdded (object sender, CollectionItemEventArgs<LabelElement> e)
        {
            e.Data.Parent = this;
        }

        /// <summary>
        /// Appends an empty action child.
        /// </summary>
        public ActionElement AddAction ()
        {
            ActionElement item = new ActionElement ();
            m_Items.Add (item);
            return item;
        }

        public ActionElement AddAction(string name)
        {
            ActionElement item = new ActionElement(name);
            m_Items.Add(item);
            return item;
        }

        /// <summary>
        /// Looks among ActionElement children only. Action references with the same name are not
        /// considered.
        /// </summary>
        public ActionElement FindAction(string name)
        {
            return Actions.Find(delegate(ActionElement actionElement) { return actionElement.Name == name; });
        }

        private void Actions_ItemAdded (object sender, CollectionItemEventArgs<ActionElement> e)
        {
            e.Data.Parent = this;
        }

        /// <summary>
        /// Appends an empty action reference.
        /// </summary>
        public ActionReferenceElement AddActionReference ()
        {
            ActionReferenceElement item = new ActionReferenceElement ();
            m_Items.Add (item);
            return item;
        }

        public ActionReferenceElement AddActionReference(string name)
        {
            ActionReferenceElement item = new ActionReferenceElement(name);
            m_Items.Add(item);
            return item;
        }

        /// <summary>
        /// Searches only the ActionReferences snapshot, comparing names with string equality.
        /// </summary>
        public ActionReferenceElement FindActionReference(string name)
        {
            return ActionReferences.Find(delegate(ActionReferenceElement actionReferenceElement) { return actionReferenceElement.Name == name; });
        }

        private void ActionReferences_ItemAdded (object sender, CollectionItemEventArgs<ActionReferenceElement> e)
        {
            e.Data.Parent = this;
        }

        public ColumnsElement AddColumns ()
        {
            ColumnsElement item = new ColumnsElement ();
            m_Items.Add (item);
            return item;
        }

        private void Columns_ItemAdded (object sender, CollectionItemEventArgs<ColumnsElement> e)
        {
            e.Data.Parent = this;
        }

        /// <summary>
        /// Appends an empty rectangle child.
        /// </summary>
        public RectangleElement AddRectangle ()
        {
            RectangleElement item = new RectangleElement ();
            m_Items.Add (item);
            return item;
        }

        private void Rectangles_ItemAdded (object sender, CollectionItemEventArgs<RectangleElement> e)
        {
            e.Data.Parent = this;
        }

        /// <summary>
        /// Documentation entries go into the separate documentation block, not into Items. They do
        /// not count toward enumeration and are saved under their own Documentation node.
        /// </summary>
        public DocumentationContentElement AddDocumentationContent ()
        {
            DocumentationContentElement item = new DocumentationContentElement ();
            m_Documentation.Add (item);
            return item;
        }

        /// <summary>
        /// Central parent wiring for the mixed list. Each of the nine supported types gets this
        /// element as its Parent, and any other type causes an exception that names both the added
        /// type and this class.
        /// </summary>
        private void Items_ItemAdded (object sender, CollectionItemEventArgs<IPXWorkWithInstanceElement> e)
        {
            // The checks run in a fixed order, and the first type that matches wins.
            if (e.Data is AttributeElement)
                ((AttributeElement)e.Data).Parent = this;
            else if (e.Data is VariableElement)
                ((VariableElement)e.Data).Parent = this;
            else if (e.Data is VariableReferenceElement)
                ((VariableReferenceElement)e.Data).Parent = this;
            else if (e.Data is RowElement)
                ((RowElement)e.Data).Parent = this;
            else if (e.Data is LabelElement)
                ((LabelElement)e.Data).Parent = this;
            else if (e.Data is ActionElement)
                ((ActionElement)e.Data).Parent = this;
            else if (e.Data is ActionReferenceElement)
                ((ActionReferenceElement)e.Data).Parent = this;
            else if (e.Data is ColumnsElement)
                ((ColumnsElement)e.Data).Parent = this;
            else if (e.Data is RectangleElement)
                ((RectangleElement)e.Data).Parent = this;
            else
                throw new PatternInstanceException(string.Format("An object of an unexpected type {0} was added as child of {1}.", e.Data.GetType(), this.GetType ()));
        }

        /// <summary>
        /// Path of this element inside the stored instance. It is copied from the element during
        /// both LoadFrom and SaveTo, so it reflects the last load or save.
        /// </summary>
        public string InternalPath
        {
            get { return m_InternalPath; }
            internal set { m_InternalPath = value; }
        }

        /// <summary>
        /// Rebuilds this object from a stored instance element. First it checks that the element
        /// has the Attributes type. Then it resets all state, copies each setting together with its
        /// default flag, and recreates children in stored order through Add, so parents are wired
        /// and list order matches the stored order.
        /// </summary>
        internal void LoadFrom(PatternInstanceElement element)
        {
            // Copies the internal path before the element is type-checked.
            InternalPath = element.InternalPath;

            if (element == null)
                throw new System.ArgumentNullException("element");
            // A mismatched element type stops the load before any state is reset, so the current
            // settings and children stay as they were.
            if (element.Type != InstanceElements.Attributes)
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, InstanceElements.Attributes));

            // The reset runs before reading, so children already present are discarded rather than
            // merged with the loaded ones.
            Initialize();

            // The name comes from the stored element. This replaces the "<Unknown>" placeholder.
            m_ElementName = element.Name;
            // Each value is read together with its own default flag. A setting the stored element
            // leaves at its default comes back with its flag set, so the next SaveTo leaves it out
            // again.
            m_RowColumnsDependant = element.Attributes.GetPropertyValue<string>(InstanceAttributes.Attributes.RowColumnsDependant);
            m_IsRowColumnsDependantDefault = element.Attributes.IsPropertyDefault(InstanceAttributes.Attributes.RowColumnsDependant);
            m_ColumnsStyle = element.Attributes.GetPropertyValue<string>(InstanceAttributes.Attributes.ColumnsStyle);
            m_IsColumnsStyleDefault = element.Attributes.IsPropertyDefault(InstanceAttributes.Attributes.ColumnsStyle);
            m_RowsStyle = element.Attributes.GetPropertyValue<string>(InstanceAttributes.Attributes.RowsStyle);
            m_IsRowsStyleDefault = element.Attributes.IsPropertyDefault(InstanceAttributes.Attributes.RowsStyle);
            m_ChildsAs = element.Attributes.GetPropertyValue<string>(InstanceAttributes.Attributes.ChildsAs);
            m_IsChildsAsDefault = element.Attributes.IsPropertyDefault(InstanceAttributes.Attributes.ChildsAs);
            m_ColumnsDescriptionsPosition = element.Attributes.GetPropertyValue<string>(InstanceAttributes.Attributes.ColumnsDescriptionsPosition);
            m_IsColumnsDescriptionsPositionDefault = element.Attributes.IsPropertyDefault(InstanceAttributes.Attributes.ColumnsDescriptionsPosition);
            m_ShowHorizontalRules = element.Attributes.GetPropertyValue<bool>(InstanceAttributes.Attributes.ShowHorizontalRules);
            m_IsShowHorizontalRulesDefault = element.Attributes.IsPropertyDefault(InstanceAttributes.Attributes.ShowHorizontalRules);
            m_Width = element.Attributes.GetPropertyValue<string>(InstanceAttributes.Attributes.Width);
            m_IsWidthDefault = element.Attributes.IsPropertyDefault(InstanceAttributes.Attributes.Width);
            m_Height = element.Attributes.GetPropertyValue<string>(InstanceAttributes.Attributes.Height);
            m_IsHeightDefault = element.Attributes.IsPropertyDefault(InstanceAttributes.Attributes.Height);
            m_Class = element.Attributes.GetPropertyValue<string>(InstanceAttributes.Attributes.Class);
            m_IsClassDefault = element.Attributes.IsPropertyDefault(InstanceAttributes.Attributes.Class);

            // Only the reference is restored. m_Background stays null until the Background getter
            // resolves it through the instance model.
            m_BackgroundReference = element.Attributes.GetPropertyValue<KBObjectReference>(InstanceAttributes.Attributes.BackgroundReference);
            m_IsBackgroundDefault = element.Attributes.IsPropertyDefault(InstanceAttributes.Attributes.BackgroundReference);

            // Children are processed in stored order. Names that match no case are skipped
            // silently, because the switch has no default branch.
            foreach (PatternInstanceElement childElement in element.Children)
            {
                // The child's node name selects which element class is created. Each child loads
                // its own state before it is added, so it is fully populated when the add event
                // gives it a Parent.
                switch (childElement.Name)
                {
                    case InstanceChildren.Attributes.Attribute:
                        AttributeElement attributeElement = new AttributeElement();
                        attributeElement.LoadFrom(childElement);
                        // Goes through Add, so Items_ItemAdded sets the parent of the loaded
                        // child.
                        this.Add(attributeElement);
                        break;
                    case InstanceChildren.Attributes.Variable:
                        VariableElement variableElement = new VariableElement();
                        variableElement.LoadFrom(childElement);
                        this.Add(variableElement);
                        break;
                    case InstanceChildren.Attributes.VariableReference:
                        VariableReferenceElement variableReferenceElement = new VariableReferenceElement();
                        variableReferenceElement.LoadFrom(childElement);
                        this.Add(variableReferenceElement);
                        break;
                    case InstanceChildren.Attributes.Row:
                        RowElement rowElement = new RowElement();
                        rowElement.LoadFrom(childElement);
                        this.Add(rowElement);
                        break;
                    case InstanceChildren.Attributes.Label:
                        LabelElement label = new LabelElement();
                        label.LoadFrom(childElement);
                        this.Add(label);
                        break;
                    case InstanceChildren.Attributes.Action:
                        ActionElement actionElement = new ActionElement();
                        actionElement.LoadFrom(childElement);
                        this.Add(actionElement);
                        break;
                    case InstanceChildren.Attributes.ActionReference:
                        ActionReferenceElement actionReferenceElement = new ActionReferenceElement();
                        actionReferenceElement.LoadFrom(childElement);
                        this.Add(actionReferenceElement);
                        break;
                    case InstanceChildren.Attributes.Columns:
                        ColumnsElement columnsElement = new ColumnsElement();
                        columnsElement.LoadFrom(childElement);
                        this.Add(columnsElement);
                        break;
                    case InstanceChildren.Attributes.Rectangle:
                        RectangleElement rectangle = new RectangleElement();
                        rectangle.LoadFrom(childElement);
                        this.Add(rectangle);
                        break;
                    // The Documentation node is a container. Its own children become documentation
                    // entries rather than items.
                    case InstanceChildren.Attributes.Documentation:
                        // Every child under Documentation is loaded as a content entry whatever
                        // its name, and entries keep their stored order.
                        foreach (PatternInstanceElement item in childElement.Children)
                        {
                            DocumentationContentElement documentationItem = new DocumentationContentElement();
                            documentationItem.LoadFrom(item);
                            this.Documentation.Add(documentationItem);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Writes this object into a stored instance element. It clears the target, marks it as
        /// being serialized, writes only non-default settings, then the documentation node, then
        /// one child node per item in list order, and finally records the internal path and clears
        /// the serializing mark.
        /// </summary>
        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null)
                throw new System.ArgumentNullException("element");
            // The type check comes before any write, so a mismatched target is left untouched.
            if (element.Type != InstanceElements.Attributes)
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, InstanceElements.Attributes));

            // Clears the target first, so settings and children left over from an earlier save do
            // not survive next to the new ones.
            element.Initialize();
            // The serializing mark is set silently for the duration of the writes. It is removed
            // with a silent reset at the end of this method.
            element.Attributes.SilentSetPropertyValue(PatternInstanceElement.PATTERN_INSTANCE_ELEMENT_IS_SERIALIZING, true);

            // Each call writes a setting only when its flag says it was set explicitly and the
            // value is not null. For example, Width set to "" is written as "", while an untouched
            // Width is left absent.
            SaveAttribute(element, InstanceAttributes.Attributes.RowColumnsDependant, m_RowColumnsDependant, m_IsRowColumnsDependantDefault);
            SaveAttribute(element, InstanceAttributes.Attributes.ColumnsStyle, m_ColumnsStyle, m_IsColumnsStyleDefault);
            SaveAttribute(element, InstanceAttributes.Attributes.RowsStyle, m_RowsStyle, m_IsRowsStyleDefault);
            SaveAttribute(element, InstanceAttributes.Attributes.ChildsAs, m_ChildsAs, m_IsChildsAsDefault);
            SaveAttribute(element, InstanceAttributes.Attributes.ColumnsDescriptionsPosition, m_ColumnsDescriptionsPosition, m_IsColumnsDescriptionsPositionDefault);
            SaveAttribute(element, InstanceAttributes.Attributes.ShowHorizontalRules, m_ShowHorizontalRules, m_IsShowHorizontalRulesDefault);
            SaveAttribute(element, InstanceAttributes.Attributes.Width, m_Width, m_IsWidthDefault);
            SaveAttribute(element, InstanceAttributes.Attributes.Height, m_Height, m_IsHeightDefault);
            SaveAttribute(element, InstanceAttributes.Attributes.Class, m_Class, m_IsClassDefault);
            SaveAttribute(element, InstanceAttributes.Attributes.BackgroundReference, m_BackgroundReference, m_IsBackgroundDefault);

            // The documentation node is created only when there is at least one entry, so an empty
            // block leaves no node behind.
            if (m_Documentation != null)
            {
                // The loop below indexes element.Children by the Documentation name. That is safe
                // because the loop body runs only when Count is above zero, which is exactly when
                // this node was just created.
                if (m_Documentation.Count > 0)
                    element.Children.AddNewElement(InstanceChildren.Attributes.Documentation);
                // Each entry gets its own Content node under the Documentation node, in entry
                // order.
                foreach (DocumentationContentElement item in this.Documentation)
                {
                    // The node is looked up by name on each pass. Every entry lands under the
                    // single Documentation node created above.
                    PatternInstanceElement documentationElement = element.Children[InstanceChildren.Attributes.Documentation].Children.AddNewElement(InstanceChildren.Documentation.Content);
                    item.SaveTo(documentationElement);
                }
            }

            // Items are written in list order, with a node name chosen by type. The Documentation
            // node, if any, comes before all item nodes.
            foreach (IPXWorkWithInstanceElement item in m_Items)
            {
                if (item is AttributeElement)
                {
                    PatternInstanceElement attributeElement = element.Children.AddNewElement(InstanceChildren.Attributes.Attribute);
                    ((AttributeElement)item).SaveTo(attributeElement);
                }
                else if (item is VariableElement)
                {
                    PatternInstanceElement variableElement = element.Children.AddNewElement(InstanceChildren.Attributes.Variable);
                    ((VariableElement)item).SaveTo(variableElement);
                }
                else if (item is VariableReferenceElement)
                {
                    PatternInstanceElement variableReferenceElement = element.Children.AddNewElement(InstanceChildren.Attributes.VariableReference);
                    ((VariableReferenceElement)item).SaveTo(variableReferenceElement);
                }
                else if (item is RowElement)
                {
                    PatternInstanceElement rowElement = element.Children.AddNewElement(InstanceChildren.Attributes.Row);
                    ((RowElement)item).SaveTo(rowElement);
                }
                else if (item is LabelElement)
                {
                    PatternInstanceElement labelElement = element.Children.AddNewElement(InstanceChildren.Attributes.Label);
                    ((LabelElement)item).SaveTo(labelElement);
                }
                else if (item is ActionElement)
                {
                    PatternInstanceElement actionElement = element.Children.AddNewElement(InstanceChildren.Attributes.Action);
                    ((ActionElement)item).SaveTo(actionElement);
                }
                else if (item is ActionReferenceElement)
                {
                    PatternInstanceElement actionReferenceElement = element.Children.AddNewElement(InstanceChildren.Attributes.ActionReference);
                    ((ActionReferenceElement)item).SaveTo(actionReferenceElement);
                }
                else if (item is ColumnsElement)
                {
                    PatternInstanceElement columnsElement = element.Children.AddNewElement(InstanceChildren.Attributes.Columns);
                    ((ColumnsElement)item).SaveTo(columnsElement);
                }
                else if (item is RectangleElement)
                {
                    PatternInstanceElement rectangle = element.Children.AddNewElement(InstanceChildren.Attributes.Rectangle);
                    ((RectangleElement)item).SaveTo(rectangle);
                }
            }
            // After the save, the internal path is taken from the element that was just written.
            InternalPath = element.InternalPath;
            // Removes the serializing mark set at the start, leaving the target in its normal
            // state.
            element.Attributes.SilentResetProperty(PatternInstanceElement.PATTERN_INSTANCE_ELEMENT_IS_SERIALIZING);
        }

        /// <summary>
        /// Shared writer for all settings. A value is stored only when it is both non-default and
        /// non-null, and otherwise the attribute stays absent from the cleared element.
        /// </summary>
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            // Skipping defaults is what lets LoadFrom report IsPropertyDefault for those settings
            // on the next read.
            if (!isAttDefault && attValue != null)
                element.Attributes[attName] = attValue;
        }

        /// <summary>
        /// Builds a new element with copies of the settings, cloned documentation entries and
        /// cloned children. The copy has no Parent, InternalPath or loaded ElementName of its own.
        /// </summary>
        public AttributesElement Clone ()
        {
            AttributesElement clone = new AttributesElement ();
            // Copying through the setters clears every default flag on the clone. A later SaveTo
            // of the clone writes every non-null value, including ones that were defaults in the
            // source.
            clone.RowColumnsDependant = this.RowColumnsDependant;
            clone.ColumnsStyle = this.ColumnsStyle;
            clone.RowsStyle = this.RowsStyle;
            clone.ChildsAs = this.ChildsAs;
            clone.ColumnsDescriptionsPosition = this.ColumnsDescriptionsPosition;
            clone.ShowHorizontalRules = this.ShowHorizontalRules;
            clone.Width = this.Width;
            clone.Height = this.Height;
            clone.Class = this.Class;
            // Reading this.Background may resolve the image through this element's instance before
            // it is assigned to the clone.
            clone.Background = this.Background;
            // Documentation entries are cloned one by one, so the two documentation blocks share
            // no entry objects.
            foreach (DocumentationContentElement item in this.Documentation)
            {
                clone.Documentation.Add(item.Clone());
            }
            // Children are cloned in list order and added through Add, so the clone becomes their
            // parent and keeps the same interleaving of types.
            foreach (IPXWorkWithInstanceElement item in this)
            {
                clone.Add (item.Clone ());
            }

            return clone;
        }

        /// <summary>
        /// Interface form of Clone, which returns the same deep copy typed as the shared element
        /// interface.
        /// </summary>
        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone ()
        {
            return this.Clone ();
        }

        /// <summary>
        /// Resolves a path of child segments to an object below this element. It consumes the first
        /// segment, picks a child by name and per-type index, and recurses into that child with the
        /// rest of the path. The caller's list is modified in place.
        /// </summary>
        internal object GetElement (List<string> path)
        {
            // An empty path means this element itself is the target, and every recursion ends here
            // or in a child's equivalent check.
            if (path.Count == 0)
                return this;
            else
            {
                string elementName;
                int elementIndex;
                // Splits the segment into a child name and an index. The index is then used
                // against the typed view for that name, not against the full item list.
                PXWorkWithInstance.ParseChildPath (path [0], out elementName, out elementIndex);
                
                // The segment is removed before dispatch, so each child receives only the part of
                // the path below it.
                path.RemoveAt(0);

                // Known names with an out-of-range index fall through to return null, while an
                // unknown name throws. A missing child and a wrong name are reported differently.
                switch (elementName)
                {
                    case InstanceChildren.Attributes.Attribute:
                        // Example: with items [Row, Attribute, Attribute], an Attribute segment
                        // with index 1 selects the third item, because the typed view numbers only
                        // attribute children.
                        if ((this.Attributes != null) && ((elementIndex >= 0) && (elementIndex < this.Attributes.Count)))
                            return this.Attributes [elementIndex].GetElement(path);
                        break;
                    case InstanceChildren.Attributes.Variable:
                        if ((this.Variables != null) && ((elementIndex >= 0) && (elementIndex < this.Variables.Count)))
                            return this.Variables [elementIndex].GetElement(path);
                        break;
                    case InstanceChildren.Attributes.VariableReference:
                        if ((this.VariableReferences != null) && ((elementIndex >= 0) && (elementIndex < this.VariableReferences.Count)))
                            return this.VariableReferences [elementIndex].GetElement(path);
                        break;
                    case InstanceChildren.Attributes.Row:
                        if ((this.Rows != null) && ((elementIndex >= 0) && (elementIndex < this.Rows.Count)))
                            return this.Rows [elementIndex].GetElement(path);
                        break;
                    case InstanceChildren.Attributes.Label:
                        if ((this.Labels != null) && ((elementIndex >= 0) && (elementIndex < this.Labels.Count)))
                            return this.Labels [elementIndex].GetElement(path);
                        break;
                    case InstanceChildren.Attributes.Action:
                        if ((this.Actions != null) && ((elementIndex >= 0) && (elementIndex < this.Actions.Count)))
                            return this.Actions [elementIndex].GetElement(path);
                        break;
                    case InstanceChildren.Attributes.ActionReference :
                        if ((this.ActionReferences != null) && ((elementIndex >= 0) && (elementIndex < this.ActionReferences.Count)))
                            return this.ActionReferences[elementIndex].GetElement(path);
                        break;
                    case InstanceChildren.Attributes.Columns:
                        if ((this.Columns != null) && ((elementIndex >= 0) && (elementIndex < this.Columns.Count)))
                            return this.Columns[elementIndex].GetElement(path);
                        break;
                    case InstanceChildren.Attributes.Rectangle :
                        if ((this.Rectangles != null) && (elementIndex >= 0) && (elementIndex < this.Rectangles.Count))
                            return this.Rectangles[elementIndex].GetElement(path);
                        break;
                    // Documentation is not stored in Items, so it has its own branch. The path
                    // either stops at the block or continues into one content entry.
                    case InstanceChildren.Attributes.Documentation:
                        // With nothing after the Documentation segment, the whole block is
                        // returned.
                        if (path.Count == 0)
                            return this.Documentation;
                        else
                        {
                            string internalElementName;
                            int contentElementIndex;
                            PXWorkWithInstance.ParseChildPath(path[0], out internalElementName, out contentElementIndex);
                            // The only child name accepted under Documentation is the content
                            // name, and anything else throws with the combined path in the
                            // message.
                            if (internalElementName != InstanceChildren.Documentation.Content)
                                throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName + "/" + internalElementName, this.GetType()));
                            // The content segment is consumed here before the entry resolves
                            // whatever remains of the path.
                            path.RemoveAt(0);
                            // An out-of-range content index breaks out of the switch and ends in
                            // the null return below.
                            if ((this.Documentation != null) && ((contentElementIndex >= 0) && (contentElementIndex < this.Documentation.Count)))
                                return this.Documentation[contentElementIndex].GetElement(path);
                        }
                        break;
                    // An unrecognised child name is reported as an error rather than as a missing
                    // child.
                    default:
                        throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName, this.GetType()));
                }
                // Reached for a valid child name whose index matched nothing.
                return null;
            }
        }

        /// <summary>
        /// Always returns the fixed text "Attributes", no matter which settings or children the
        /// element holds.
        /// </summary>
        public override string ToString ()
        {
            return "Attributes";
        }

        /// <summary>
        /// Allowed values for ChildsAs. Initialize uses Columns as the starting value.
        /// </summary>
        public static class ChildsAsValue
        {
            public const string Rows = "Rows";
            public const string Columns = "Columns";
        }

        /// <summary>
        /// Allowed values for ColumnsDescriptionsPosition. Initialize starts with Default, and that
        /// value is still saved if it is set explicitly.
        /// </summary>
        public static class ColumnsDescriptionsPositionValue
        {
            public const string Default = "<default>";
            public const string AsGridTitles = "As Grid Titles";
            public const string NextToEachControl = "Next to each Control";
        }

        /// <summary>
        /// Values for RowColumnsDependant, stored as strings rather than as a bool so that Default
        /// can be represented as a third state.
        /// </summary>
        public static class RowColumnsDependantValue
        {
            public const string Default = "<default>";
            public const string True = "True";
            public const string False = "False";
        }

        /// <summary>
        /// Set only by Initialize and LoadFrom. It is protected, so it stays visible to any
        /// subclass.
        /// </summary>
        protected string m_ElementName;

        /// <summary>
        /// Each setting below is paired with an Is...Default flag. The flag, not the value, decides
        /// whether SaveTo writes the setting and what LoadFrom reports back.
        /// </summary>
        private string m_RowColumnsDependant;
        private bool m_IsRowColumnsDependantDefault;
        private string m_ColumnsStyle;
        private bool m_IsColumnsStyleDefault;
        private string m_RowsStyle;
        private bool m_IsRowsStyleDefault;
        private string m_ChildsAs;
        private bool m_IsChildsAsDefault;
        private string m_ColumnsDescriptionsPosition;
        private bool m_IsColumnsDescriptionsPositionDefault;
        private bool m_ShowHorizontalRules;
        private bool m_IsShowHorizontalRulesDefault;
        private string m_Width;
        private bool m_IsWidthDefault;
        private string m_Height;
        private bool m_IsHeightDefault;
        private string m_Class;
        private bool m_IsClassDefault;
        /// <summary>
        /// Cached result of resolving m_BackgroundReference. It may be null while the reference is
        /// set, until the getter runs.
        /// </summary>
        private Image m_Background;
        /// <summary>
        /// The persisted form of the background, and the only form that LoadFrom and SaveTo touch.
        /// </summary>
        private KBObjectReference m_BackgroundReference;
        private bool m_IsBackgroundDefault;

        /// <summary>
        /// Holds documentation entries apart from m_Items, so they are excluded from enumeration
        /// and the typed views.
        /// </summary>
        private DocumentationElement m_Documentation;
        /// <summary>
        /// Single ordered list of all child kinds. The typed properties filter it, and its add
        /// event sets each child's parent.
        /// </summary>
        private BaseCollection<IPXWorkWithInstanceElement> m_Items;
        /// <summary>
        /// Assigned from within the assembly. Instance and the background lookup depend on it being
        /// set.
        /// </summary>
        private LayoutElement m_Parent;
        /// <summary>
        /// Updated by LoadFrom and SaveTo from the stored element's own path.
        /// </summary>
        private string m_InternalPath;
    }
}
