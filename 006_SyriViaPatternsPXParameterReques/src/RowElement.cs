/*
 * Holds one Row node of a pattern instance tree in memory. The row has three optional string
 * attributes, each paired with a flag that says whether it still holds its default, plus a
 * Documentation container and one ordered Items collection of attribute, variable,
 * variableReference, label, action and actionReference children. Items raises ItemAdded on
 * additions, and the handler makes this row the child's parent and rejects any other type.
 * LoadFrom rebuilds the row from a PatternInstanceElement of type "Row", SaveTo writes it back in
 * the same shape, Clone copies it, and GetElement follows path segments down to a nested child.
 * The typed views such as Attributes are filtered copies of Items, made on each read.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Parts;
using Artech.Genexus.Common.Helpers;
using Artech.Genexus.Common.Objects;
using Artech.Architecture.Common.Objects;
using Artech.Common.Collections;
using Artech.Udm.Framework;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Properties;
using Artech.Common.Helpers;
using System.Xml;
using System.IO;

namespace SyriVia.Patterns.PXParameterRequest
{
    /// <summary>
    /// Implements both the element interface and enumeration over its children, so a row can be
    /// used directly in foreach to visit the contents of Items.
    /// </summary>
    public class RowElement : 
        IEnumerable<IPXParameterRequestInstanceElement>, IPXParameterRequestInstanceElement
    {
        #region Variables

        #region Element name ('Row')

        /// <summary>
        /// Initialize sets this to a placeholder and LoadFrom replaces it with the source element's
        /// Name. It is read through the internal ElementName property and is not written by SaveTo.
        /// </summary>
        protected string m_ElementName;

        #endregion

        #region Description ("description") attribute - (optional) - default=""
        //The Description for the parameter.

        private string m_Description;
        /// <summary>
        /// True while Description holds the value set by Initialize, or a value the loaded element
        /// reported as default. The setter clears it, and SaveAttribute skips the value while it is
        /// true.
        /// </summary>
        private bool m_IsDescriptionDefault;

        #endregion

        
        #region ColumnsDependant ("columnsDependant") attribute - (optional) - default="<default>"

        private string m_ColumnsDependant;
        /// <summary>
        /// Same role as the Description flag, for columnsDependant.
        /// </summary>
        private bool m_IsColumnsDependantDefault;

        #endregion

        #region Name ("name") attribute - (optional) - default="<default>"
        //The name of the Information Request parameter.

        private string m_Name;
        /// <summary>
        /// Same role as the Description flag, for name.
        /// </summary>
        private bool m_IsNameDefault;

        #endregion

        #region Documentation Element

        /// <summary>
        /// Created by every Initialize call and never null after construction. It holds content
        /// items separately from Items, so they are not seen by Items_ItemAdded or the typed views.
        /// </summary>
        private DocumentationElement	m_Documentation;

        #endregion

        #region Items (RowContentElement)

        /// <summary>
        /// The single ordered store for children of every supported kind. The typed views and Find
        /// methods filter it, and SaveTo writes children in this order.
        /// </summary>
        private BaseCollection<IPXParameterRequestInstanceElement> m_Items;

        #endregion

        #region Parent variable

        /// <summary>
        /// Owner of this row in the tree. It stays null until code in this assembly assigns it
        /// through the internal setter, and Instance reads through it.
        /// </summary>
        private IPXParameterRequestInstanceElement m_Parent;
        /// <summary>
        /// Path of the backing element, captured by LoadFrom and SaveTo. Initialize does not reset
        /// it.
        /// </summary>
        private string m_InternalPath;

        #endregion
        #endregion

        #region Constructors

        /// <summary>
        /// Starts from Initialize's defaults. Parent and InternalPath stay null until they are
        /// assigned.
        /// </summary>
        public RowElement()
        {
            Initialize();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Public and safe to call again. Each call replaces Documentation and Items with new empty
        /// containers, dropping existing children, and resets the three attributes and their
        /// default flags. Parent and InternalPath are left unchanged. LoadFrom relies on this to
        /// start from a blank row.
        /// </summary>
        public void Initialize()
        {
            //Our pattern will be to initialize the variables to default values, when such values are defined by the Xml schema

            #region Element name ('Row')

            m_ElementName = "<Unknown>";

            #endregion

            #region Description ("description") attribute
            m_Description = 			"";
            m_IsDescriptionDefault = 	true;
            #endregion

            #region ColumnsDependant ("columnsDependant") attribute
            // Same text as ColumnsDependantValue.Default, so a new row reports the default value
            // for columnsDependant.
            m_ColumnsDependant = 		"<default>";
            m_IsColumnsDependantDefault = true;
            #endregion

            #region Name ("name") attribute
            m_Name = 					"<default>";
            m_IsNameDefault = 			true;
            #endregion

            #region Documentation element

            // The name "documentation" matches the child element name that LoadFrom reads and
            // SaveTo writes.
            m_Documentation = 	new DocumentationElement();
            m_Documentation.Parent = this;
            m_Documentation.ElementName = "documentation";

            #endregion

            #region Child element - Items (RowContentElement)

            // A fresh collection on every Initialize, so the handler below is attached to the
            // collection that is actually in use.
            m_Items = 			new BaseCollection<IPXParameterRequestInstanceElement>();
            // This subscription ties children to the row. Add, every Add helper, LoadFrom, Clone
            // and callers of the Items property all add through m_Items, so each added item passes
            // through Items_ItemAdded.
            m_Items.ItemAdded += new EventHandler<CollectionItemEventArgs<IPXParameterRequestInstanceElement>>( Items_ItemAdded );
            #endregion
        }

        #region Internal constraints validation methods

        public PXParameterRequestInstance Instance
        {
            get
            {
                // Forwards to the parent, so reading this on a detached row whose Parent is still
                // null throws a NullReferenceException.
                return Parent.Instance;
            }
        }

        #endregion

        #region Properties

        public IPXParameterRequestInstanceElement Parent
        {
            get
            {
                return m_Parent;
            }
            // Internal, so only this assembly can attach a row to an owner. Items_ItemAdded does
            // the same for this row's own children.
            internal set
            {
                m_Parent = value;
            }
        }

        /// <summary>
        /// Explicit implementation with a getter only, which shows the interface exposes Parent as
        /// read-only. Assigning a parent therefore needs the concrete type.
        /// </summary>
        IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Parent
        {
            get
            {
                return Parent;
            }
        }

        internal string ElementName
        {
            get
            {
                return m_ElementName;
            }
        }

        #region Description

        public string Description
        {
            get
            {
                return m_Description;
            }
            set
            {
                m_Description = value;
                // Any assignment, even of text equal to the default, marks the value as explicit,
                // so SaveTo will write it when it is non-null.
                m_IsDescriptionDefault = false;
            }
        }

        #endregion

        #region ColumnsDependant

        public string ColumnsDependant
        {
            get
            {
                return m_ColumnsDependant;
            }
            set
            {
                m_ColumnsDependant = value;
                // Same rule as Description: assigning "<default>" here still counts as an explicit
                // value.
                m_IsColumnsDependantDefault = false;
            }
        }

        /// <summary>
        /// Known text values for ColumnsDependant. The setter does not check against them, so any
        /// string is stored and saved.
        /// </summary>
        public static class ColumnsDependantValue
        {
            public const string Default = "<default>";
            public const string True = "True";
            public const string False = "False";
        }

        #endregion

        #region Name

        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
                // Same rule as Description: any assignment makes the value explicit for SaveTo.
                m_IsNameDefault = false;
            }
        }

        #endregion

        #region Attribute Collection

        /// <summary>
        /// Filters Items by runtime type and keeps their relative order. For example, if Items
        /// holds attribute A, label L and attribute B, this returns A and B at indexes 0 and 1.
        /// </summary>
        public IBaseCollection<AttributeElement> Attributes
        {
            get
            {
                IBaseCollection<AttributeElement> result = new BaseCollection<AttributeElement>();

                //NOTE: The collection is rebuilt. Therefore, changing items on this collection (e.g. adding a new element) will have no effect

                foreach (IPXParameterRequestInstanceElement childElement in m_Items)
                {
                    if (childElement is AttributeElement)
                    {
                        result.Add((AttributeElement) childElement);
                    }
                }

                return result.AsReadOnly();
            }
        }

        #endregion

        #region Variable Collection

        /// <summary>
        /// Same filtering as Attributes, for VariableElement children.
        /// </summary>
        public IBaseCollection<VariableElement> Variables
        {
            get
            {
                IBaseCollection<VariableElement> result = new BaseCollection<VariableElement>();

                //NOTE: The collection is rebuilt. Therefore, changing items on this collection (e.g. adding a new element) will have no effect

                foreach (IPXParameterRequestInstanceElement childElement in m_Items)
                {
                    if (childElement is VariableElement)
                    {
                        result.Add((VariableElement) childElement);
                    }
                }

                return result.AsReadOnly();
            }
        }

        #endregion

        #region VariableReference Collection

        /// <summary>
        /// Same filtering as Attributes, for VariableReferenceElement children.
        /// </summary>
        public IBaseCollection<VariableReferenceElement> VariableReferences
        {
            get
            {
                IBaseCollection<VariableReferenceElement> result = new BaseCollection<VariableReferenceElement>();

                //NOTE: The collection is rebuilt. Therefore, changing items on this collection (e.g. adding a new element) will have no effect

                foreach (IPXParameterRequestInstanceElement childElement in m_Items)
                {
                    if (childElement is VariableReferenceElement)
                    {
                        result.Add((VariableReferenceElement) childElement);
                    }
                }

                return result.AsReadOnly();
            }
        }

        #endregion

        #region Label Collection

        /// <summary>
        /// Same filtering as Attributes, for LabelElement children.
        /// </summary>
        public IBaseCollection<LabelElement> Labels
        {
            get
            {
                IBaseCollection<LabelElement> result = new BaseCollection<LabelElement>();

                //NOTE: The collection is rebuilt. Therefore, changing items on this collection (e.g. adding a new element) will have no effect

                foreach (IPXParameterRequestInstanceElement childElement in m_Items)
                {
                    if (childElement is LabelElement)
                    {
                        result.Add((LabelElement) childElement);
                    }
                }

                return result.AsReadOnly();
            }
        }

        #endregion

        #region Action Collection

        /// <summary>
        /// Same filtering as Attributes, for ActionElement children.
        /// </summary>
        public IBaseCollection<ActionElement> Actions
        {
            get
            {
                IBaseCollection<ActionElement> result = new BaseCollection<ActionElement>();

                //NOTE: The collection is rebuilt. Therefore, changing items on this collection (e.g. adding a new element) will have no effect

                foreach (IPXParameterRequestInstanceElement childElement in m_Items)
                {
                    if (childElement is ActionElement)
                    {
                        result.Add((ActionElement) childElement);
                    }
                }

                return result.AsReadOnly();
            }
        }

        #endregion

        #region ActionReference Collection

        /// <summary>
        /// Same filtering as Attributes, for ActionReferenceElement children.
        /// </summary>
        public IBaseCollection<ActionReferenceElement> ActionReferences
        {
            get
            {
                IBaseCollection<ActionReferenceElement> result = new BaseCollection<ActionReferenceElement>();

                //NOTE: The collection is rebuilt. Therefore, changing items on this collection (e.g. adding a new element) will have no effect

                foreach (IPXParameterRequestInstanceElement childElement in m_Items)
                {
                    if (childElement is ActionReferenceElement)
                    {
                        result.Add((ActionReferenceElement) childElement);
                    }
                }

                return result.AsReadOnly();
            }
        }

        #endregion

        #region Documentation element

        public DocumentationElement Documentation
        {
            get
            {
                return m_Documentation;
            }
        }

        #endregion

        #region Items collection

        /// <summary>
        /// Returns the live collection, unlike the typed views. Adding through it goes through
        /// Items_ItemAdded, which sets the parent or throws for an unsupported type.
        /// </summary>
        public IBaseCollection<IPXParameterRequestInstanceElement> Items
        {
            get
            {
                return m_Items;
            }
        }

        #endregion

        #endregion

        #region Public collection methods

        /// <summary>
        /// Enumerates the live Items, so foreach over the row and the Items property see the same
        /// children. Documentation content is not included.
        /// </summary>
        public IEnumerator<IPXParameterRequestInstanceElement> GetEnumerator()
        {            
            return m_Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_Items.GetEnumerator();
        }

        /// <summary>
        /// Accepts any element type at compile time. Items_ItemAdded checks the type at run time
        /// and throws PatternInstanceException for anything outside the six supported kinds.
        /// </summary>
        public void Add(IPXParameterRequestInstanceElement item)
        {
            m_Items.Add(item);
        }

        #region Attribute items

        /// <summary>
        /// Creates an empty child, appends it at the end of Items and returns it for the caller to
        /// fill in. Its Parent is set by Items_ItemAdded during the add.
        /// </summary>
        public AttributeElement AddAttribute()
        {
            AttributeElement item = new AttributeElement();
            this.m_Items.Add(item);
            return item;
        }

        /// <summary>
        /// Passes the attribute object to the child's constructor, then appends the child like the
        /// overload without arguments.
        /// </summary>
        public AttributeElement AddAttribute(Artech.Genexus.Common.Objects.Attribute name)
        {
            AttributeElement item = new AttributeElement(name);
            this.m_Items.Add(item);
            return item;
        }

        /// <summary>
        /// Searches a freshly rebuilt Attributes view with a predicate comparing each child's Name
        /// to the given attribute using ==, so children of other kinds are never considered.
        /// </summary>
        public AttributeElement FindAttribute(Artech.Genexus.Common.Objects.Attribute name)
        {
            return this.Attributes.Find(delegate(AttributeElement attributeElement)
                { return attributeElement.Name == name; }
            );
        }

        /// <summary>
        /// Used to set parent
        /// </summary>
        private void Attributes_ItemAdded(object sender, CollectionItemEventArgs<AttributeElement> e)
        {
            e.Data.Parent = this;
        }

        #endregion

        #region Variable items

        /// <summary>
        /// Same pattern as AddAttribute: create, append to the end of Items, return.
        /// </summary>
        public VariableElement AddVariable()
        {
            VariableElement item = new VariableElement();
            this.m_Items.Add(item);
            return item;
        }

        public VariableElement AddVariable(string name)
        {
            VariableElement item = new VariableElement(name);
            this.m_Items.Add(item);
            return item;
        }

        /// <summary>
        /// Looks only at the Variables view, so a variableReference or action with the same name is
        /// not a match.
        /// </summary>
        public VariableElement FindVariable(string name)
        {
            return this.Variables.Find(delegate(VariableElement variableElement)
                { return variableElement.Name == name; }
            );
        }

        /// <summary>
        /// Used to set parent
        /// </summary>
        private void Variables_ItemAdded(object sender, CollectionItemEventArgs<VariableElement> e)
        {
            e.Data.Parent = this;
        }

        #endregion

        #region VariableReference items

        /// <summary>
        /// Same pattern as AddAttribute, for variable references.
        /// </summary>
        public VariableReferenceElement AddVariableReference()
        {
            VariableReferenceElement item = new VariableReferenceElement();
            this.m_Items.Add(item);
            return item;
        }

        public VariableReferenceElement AddVariableReference(string name)
        {
            VariableReferenceElement item = new VariableReferenceElement(name);
            this.m_Items.Add(item);
            return item;
        }

        /// <summary>
        /// Looks only at the VariableReferences view, using the same name comparison as
        /// FindVariable.
        /// </summary>
        public VariableReferenceElement FindVariableReference(string name)
        {
            return this.VariableReferences.Find(delegate(VariableReferenceElement variableReferenceElement)
                { return variableReferenceElement.Name == name; }
            );
        }

        /// <summary>
        /// Used to set parent
        /// </summary>
        private void VariableReferences_ItemAdded(object sender, CollectionItemEventArgs<VariableReferenceElement> e)
        {
            e.Data.Parent = this;
        }

        #endregion

        #region Label items

        /// <summary>
        /// Only a no-argument creator exists for labels. There is no name-based overload or Find
        /// method.
        /// </summary>
        public LabelElement AddLabel()
        {
            LabelElement item = new LabelElement();
            this.m_Items.Add(item);
            return item;
        }

        /// <summary>
        /// Used to set parent
        /// </summary>
        private void Labels_ItemAdded(object sender, CollectionItemEventArgs<LabelElement> e)
        {
            e.Data.Parent = this;
        }

        #endregion

        #region Action items

        /// <summary>
        /// Same pattern as AddAttribute, for actions.
        /// </summary>
        public ActionElement AddAction()
        {
            ActionElement item = new ActionElement();
            this.m_Items.Add(item);
            return item;
        }

        public ActionElement AddAction(string name)
        {
            ActionElement item = new ActionElement(name);
            this.m_Items.Add(item);
            return item;
        }

        /// <summary>
        /// Looks only at the Actions view. An actionReference with the same name is not a match.
        /// </summary>
        public ActionElement FindAction(string name)
        {
            return this.Actions.Find(delegate(ActionElement actionElement)
                { return actionElement.Name == name; }
            );
        }

        /// <summary>
        /// Used to set parent
        /// </summary>
        private void Actions_ItemAdded(object sender, CollectionItemEventArgs<ActionElement> e)
        {
            e.Data.Parent = this;
        }

        #endregion

        #region ActionReference items

        /// <summary>
        /// Same pattern as AddAttribute, for action references.
        /// </summary>
        public ActionReferenceElement AddActionReference()
        {
            ActionReferenceElement item = new ActionReferenceElement();
            this.m_Items.Add(item);
            return item;
        }

        public ActionReferenceElement AddActionReference(string name)
        {
            ActionReferenceElement item = new ActionReferenceElement(name);
            this.m_Items.Add(item);
            return item;
        }

        /// <summary>
        /// Looks only at the ActionReferences view, using the same name comparison as FindAction.
        /// </summary>
        public ActionReferenceElement FindActionReference(string name)
        {
            return this.ActionReferences.Find(delegate(ActionReferenceElement actionReferenceElement)
                { return actionReferenceElement.Name == name; }
            );
        }

        /// <summary>
        /// Used to set parent
        /// </summary>
        private void ActionReferences_ItemAdded(object sender, CollectionItemEventArgs<ActionReferenceElement> e)
        {
            e.Data.Parent = this;
        }

        #endregion

        #region Documentation items

        /// <summary>
        /// Adds the content to the Documentation container, not to Items.
        /// </summary>
        public DocumentationContentElement AddDocumentationContent()
        {
            // Goes through the Documentation container's own Add, so Items_ItemAdded does not see
            // this item and its type check does not apply.
            DocumentationContentElement item = new DocumentationContentElement();
            this.m_Documentation.Add(item);
            return item;
        }

        #endregion

        /// <summary>
        /// Single gate for every item added to Items. It tests the runtime type in a fixed order,
        /// assigns this row as Parent through the matching concrete type, and returns at the first
        /// match. Each type is cast separately because the interface's Parent is read-only.
        /// </summary>
        private void Items_ItemAdded(object sender, CollectionItemEventArgs<IPXParameterRequestInstanceElement> e)
        {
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

            // Reached only when none of the six supported types matched. The message names both
            // the rejected type and this class.
            throw new PatternInstanceException(String.Format(
                "An object of an unexpected type {0} was added as child of {1}.", e.Data.GetType(), this.GetType()));
        }

        #endregion

        #region Serialization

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
        /// Rebuilds this row from a stored element. It records the element's InternalPath, requires
        /// Type "Row", resets through Initialize, copies the three attributes with their default
        /// status, and then converts each child by its Name. Children are added in source order, so
        /// Items keeps the stored order of mixed kinds.
        /// </summary>
        internal void LoadFrom(PatternInstanceElement element)
        {
            InternalPath = element.InternalPath;
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            // Checks Type, not Name. The element's Name is kept separately in m_ElementName.
            if (element.Type != "Row")
            {
                throw new PatternInstanceException(String.Format(
                    "Objects of class '{0}' can only be loaded from elements of type '{1}'",
                    this.GetType().FullName, "Row"));
            }

            // Runs after the type check, so a rejected element leaves existing children untouched,
            // while an accepted one replaces them all.
            Initialize();
            
            m_ElementName = element.Name;
            m_Description = 	element.Attributes.GetPropertyValue<string>("description");
            // Copying the element's own default status keeps a round trip stable. A value the
            // element reports as default stays flagged here, and SaveAttribute will not write it
            // back.
            m_IsDescriptionDefault = 	element.Attributes.IsPropertyDefault("description");
            m_ColumnsDependant = 	element.Attributes.GetPropertyValue<string>("columnsDependant");
            m_IsColumnsDependantDefault = 	element.Attributes.IsPropertyDefault("columnsDependant");
            m_Name = 	element.Attributes.GetPropertyValue<string>("name");
            m_IsNameDefault = 	element.Attributes.IsPropertyDefault("name");

            //Go over children, and create child elements appropriately.

            foreach (PatternInstanceElement childElement in element.Children)
            {
                // Matches on the child's Name. The switch has no default branch, so names not
                // listed are skipped without error.
                switch (childElement.Name)
                {
                    // Each child loads itself first and is then appended with Add, which routes
                    // through Items_ItemAdded to set its Parent.
                    case "attribute":

                        AttributeElement attributeElement = new AttributeElement();
                        attributeElement.LoadFrom(childElement);
                        Add(attributeElement);

                        break;
                    case "variable":

                        VariableElement variableElement = new VariableElement();
                        variableElement.LoadFrom(childElement);
                        Add(variableElement);

                        break;
                    case "variableReference":

                        VariableReferenceElement variableReferenceElement = new VariableReferenceElement();
                        variableReferenceElement.LoadFrom(childElement);
                        Add(variableReferenceElement);

                        break;
                    case "label":

                        LabelElement labelElement = new LabelElement();
                        labelElement.LoadFrom(childElement);
                        Add(labelElement);

                        break;
                    case "action":

                        ActionElement actionElement = new ActionElement();
                        actionElement.LoadFrom(childElement);
                        Add(actionElement);

                        break;
                    case "actionReference":

                        ActionReferenceElement actionReferenceElement = new ActionReferenceElement();
                        actionReferenceElement.LoadFrom(childElement);
                        Add(actionReferenceElement);

                        break;
                    
                    #region Documentation child container

                    // Documentation is a container, not an item. Each of its children is loaded as
                    // a DocumentationContentElement whatever its name, and appended to the
                    // container Initialize just created.
                    case "documentation":
                        
                        foreach (PatternInstanceElement docContentElement in childElement.Children)
                        {
                            DocumentationContentElement docContent = new DocumentationContentElement();
                            docContent.LoadFrom(docContentElement);
                            Documentation.Add(docContent);
                        }

                        break;

                    #endregion

                }
            }
        }

        /// <summary>
        /// Writes this row into an element that must have Type "Row". It writes the attributes
        /// first, then the documentation container, then one child per item in Items order, each
        /// named after the item's type. Those names are the same ones LoadFrom switches on, so a
        /// saved row loads back with the same kinds in the same order.
        /// </summary>
        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            if (element.Type != "Row")
            {
                throw new PatternInstanceException(String.Format(
                    "Objects of class '{0}' can only be saved to elements of type '{1}'",
                    this.GetType().FullName, "Row"));
            }

            #region Internal operations

            // Runs before anything is written to the element, whose own Initialize prepares it to
            // receive the row.
            element.Initialize();

            // Set with SilentSetPropertyValue before any attribute or child is written, and
            // cleared with SilentResetProperty as the last step, so the flag is present for the
            // whole write.
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

            #endregion

            #region Save Properties

            // Each call writes a value only when it is explicit and non-null, so a freshly
            // constructed row saves none of the three attributes.
            SaveAttribute(element, "description",	m_Description, m_IsDescriptionDefault);
            SaveAttribute(element, "columnsDependant",	m_ColumnsDependant, m_IsColumnsDependantDefault);
            SaveAttribute(element, "name",	m_Name, m_IsNameDefault);
            #endregion
          
            #region Save Child Elements

            #region Documentation child container

            PatternInstanceElement docContentElementParent;
            if (m_Documentation != null)
            {
                if (m_Documentation.Count > 0)
                {
                    // Created only when there is content, so an empty container leaves no
                    // documentation child. The loop below finds it by name and runs only in this
                    // same non-empty case.
                    element.Children.AddNewElement("documentation");
                }

                // Each content item becomes its own "content" child, in container order. This
                // matches the sub-path GetElement accepts under documentation.
                foreach (DocumentationContentElement docContent in this.Documentation)
                {
                    docContentElementParent = element.Children["documentation"].Children.AddNewElement("content");
                    docContent.SaveTo(docContentElementParent);
                }
            }
           
           #endregion

            
           #region Save child items
            PatternInstanceElement attributeElement, variableElement, variableReferenceElement, labelElement, actionElement, actionReferenceElement;

            // One child per item, named by the first type test that matches. Items_ItemAdded
            // rejects every type not tested here when the item is added.
            foreach (IPXParameterRequestInstanceElement item in this.m_Items)
            {
                if (item is AttributeElement)
                {
                    attributeElement = element.Children.AddNewElement("attribute");
                    ((AttributeElement)item).SaveTo(attributeElement);
                    continue;
                }
                if (item is VariableElement)
                {
                    variableElement = element.Children.AddNewElement("variable");
                    ((VariableElement)item).SaveTo(variableElement);
                    continue;
                }
                if (item is VariableReferenceElement)
                {
                    variableReferenceElement = element.Children.AddNewElement("variableReference");
                    ((VariableReferenceElement)item).SaveTo(variableReferenceElement);
                    continue;
                }
                if (item is LabelElement)
                {
                    labelElement = element.Children.AddNewElement("label");
                    ((LabelElement)item).SaveTo(labelElement);
                    continue;
                }
                if (item is ActionElement)
                {
                    actionElement = element.Children.AddNewElement("action");
                    ((ActionElement)item).SaveTo(actionElement);
                    continue;
                }
                if (item is ActionReferenceElement)
                {
                    actionReferenceElement = element.Children.AddNewElement("actionReference");
                    ((ActionReferenceElement)item).SaveTo(actionReferenceElement);
                    continue;
                }
                
            }
                
            #endregion
            #endregion

            // Taken from the element after it has been written, so InternalPath refers to where
            // the row was last saved.
            InternalPath = element.InternalPath;

            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        /// <summary>
        /// Helper for SaveTo. It assigns through the element's attribute indexer only when
        /// isAttDefault is false and the value is non-null; otherwise the element's attribute is
        /// left untouched.
        /// </summary>
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if (!isAttDefault && attValue != null)
            {
                element.Attributes[attName] = attValue;
            }
        }

        #endregion

        #region Clone

        /// <summary>
        /// Builds a detached copy. The attributes go through the public setters, and each
        /// documentation item and each child is cloned and added in order. The copy's children get
        /// the copy as Parent, while the copy itself has a null Parent and InternalPath until
        /// attached or saved.
        /// </summary>
        public RowElement Clone()
        {
            RowElement result = new RowElement();

            result.Description = 	this.Description;
            result.ColumnsDependant = 	this.ColumnsDependant;
            result.Name = 	this.Name;

            foreach (DocumentationContentElement docContent in this.Documentation)
            {
                result.Documentation.Add(docContent.Clone());
            }
          
            // Iterating this row walks Items. The interface Clone lets each child copy itself, and
            // Add then makes result the copy's parent through Items_ItemAdded.
            foreach (IPXParameterRequestInstanceElement child in this)
            {
                result.Add(child.Clone());
            }

            return result;
        }

        /// <summary>
        /// Satisfies the interface by returning the same copy as the public Clone.
        /// </summary>
        IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Clone()
        {
            return Clone();
        }

        #endregion
        
        #region Path

        /// <summary>
        /// Resolves a relative path one segment at a time and removes segments from the list as it
        /// goes, so the caller's list is consumed. An empty list means this row itself. A known
        /// name with an index outside its view returns null, while an unknown name throws.
        /// </summary>
        internal object GetElement(List<string> path)
        {
            // Stops the recursion: a child whose path has been fully consumed returns itself the
            // same way.
            if (path.Count == 0) return this;

            string currentPath;
            int currentIndex;
            // ParseChildPath splits the first segment into a child name and an index into that
            // kind's own list.
            PXParameterRequestInstance.ParseChildPath(path[0], out currentPath, out currentIndex);

            // Removed before recursing, so the chosen child receives only the remaining segments.
            path.RemoveAt(0);

            switch (currentPath)
            {
                case "attribute":

                    // The index counts only children of this kind. For example, if Items holds
                    // attribute, variable, attribute, index 1 selects the second attribute, which
                    // is Items[2]. The Attributes view is rebuilt on each access in this test.
                    if (Attributes != null && currentIndex >= 0 && currentIndex < Attributes.Count)
                    {
                        return Attributes[currentIndex].GetElement(path);
                    }
                    break;

                case "variable":

                    if (Variables != null && currentIndex >= 0 && currentIndex < Variables.Count)
                    {
                        return Variables[currentIndex].GetElement(path);
                    }
                    break;

                case "variableReference":

                    if (VariableReferences != null && currentIndex >= 0 && currentIndex < VariableReferences.Count)
                    {
                        return VariableReferences[currentIndex].GetElement(path);
                    }
                    break;

                case "label":

                    if (Labels != null && currentIndex >= 0 && currentIndex < Labels.Count)
                    {
                        return Labels[currentIndex].GetElement(path);
                    }
                    break;

                case "action":

                    if (Actions != null && currentIndex >= 0 && currentIndex < Actions.Count)
                    {
                        return Actions[currentIndex].GetElement(path);
                    }
                    break;

                case "actionReference":

                    if (ActionReferences != null && currentIndex >= 0 && currentIndex < ActionReferences.Count)
                    {
                        return ActionReferences[currentIndex].GetElement(path);
                    }
                    break;

                // Documentation has no index of its own. When nothing follows this segment, the
                // container itself is returned.
                case "documentation":
                    //Only one child allowed here
                    if (path.Count == 0)
                    {
                        return Documentation;
                    }

                    //Only one Documentation child allowed, therefore go from here.
                    {
                        string currentSubPath;
                        int currentSubIndex;
                        // The next segment must name content, and its index selects an entry of
                        // the Documentation container.
                        PXParameterRequestInstance.ParseChildPath(path[0], out currentSubPath, out currentSubIndex);

                        //Support only path="content"
                        if (currentSubPath != "content")
                        {
                            throw new PatternInstanceException(String.Format(
                                "Child '{0}' not found in '{1}'.",
                                currentPath + "/" + currentSubPath, this.GetType()));

                        }

                        // Consumed before recursing, so the content element sees only what follows
                        // it.
                        path.RemoveAt(0);

                        if (Documentation != null && currentSubIndex >= 0 && currentSubIndex < Documentation.Count)
                        {
                            return Documentation[currentSubIndex].GetElement(path);
                        }

                        // An out-of-range content index gives null, the same as an out-of-range
                        // typed child.
                        return null;
                    }

                // Names outside the supported set throw instead of returning null.
                default:
                    throw new PatternInstanceException(String.Format(
                        "Child '{0}' not found in '{1}'.", currentPath, this.GetType()));
            }

            // Reached when a known name's index fell outside its typed view.
            return null;
        }
        #endregion

        #endregion

        #region ToString
        /// <summary>
        /// Returns the same text as the Type that LoadFrom and SaveTo require.
        /// </summary>
        public override string ToString()
        {
            return "Row";
        }

        #endregion
    }
}
