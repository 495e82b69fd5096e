/*
 * Represents one row of a transaction form in a pattern instance. It holds description, name and
 * columnsDependant values, each paired with a flag telling whether it was set, plus a
 * documentation list and one ordered list of mixed items: transaction attributes, variables,
 * variable references, labels, actions and action references. Every item enters through m_Items,
 * whose ItemAdded handler sets the item's Parent to this row and rejects any other type. Typed
 * properties such as Attributes or Actions are filtered read-only snapshots of that list. LoadFrom
 * and SaveTo map the row to and from a TransactionFormRow element, keeping item order, and
 * GetElement resolves paths whose indexes count within one item kind.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Artech.Common.Collections;
using Artech.Common.Properties;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Genexus.Common.Objects;
using Artech.Architecture.Common.Objects;

namespace SyriVia.Patterns.PXWorkWith
{
    /// <summary>
    /// Enumerating a row yields its items of all kinds in insertion order.
    /// </summary>
    public class TransactionFormRowElement : IEnumerable<IPXWorkWithInstanceElement>, IPXWorkWithInstanceElement
    {
        /// <summary>
        /// Name of the source element, copied in LoadFrom; it stays "&lt;Unknown&gt;" for rows
        /// built in code or produced by Clone.
        /// </summary>
        protected string m_ElementName;

        // <description default="">
        private string m_Description;
        /// <summary>
        /// True until Description is assigned; while true, SaveTo writes no description attribute.
        /// </summary>
        private bool m_IsDescriptionDefault;

        // <name default="<default>">
        private string m_Name;
        /// <summary>
        /// True until Name is assigned. SaveTo writes name only when this is false, so a row whose
        /// name was never set saves no name attribute even though m_Name holds "&lt;default&gt;".
        /// </summary>
        private bool m_IsNameDefault;

        // <columnsDependant default='<default>' dependants="<default>">
        private string m_ColumnsDependant;
        /// <summary>
        /// Starts as "&lt;default&gt;", the same text as ColumnsDependantValue.Default, and is
        /// saved only once it has been assigned.
        /// </summary>
        private bool m_IsColumnsDependantDefault;

        // <documentation>
        // <content>
        private DocumentationElement m_Documentation;

        // <attribute>
        // <variable>
        // <label>
        // <action>
        // <actionReference>
        private BaseCollection<IPXWorkWithInstanceElement> m_Items;

        // Parent
        private IPXWorkWithInstanceElement m_Parent;

        // Properties
        private string m_InternalPath;

        public TransactionFormRowElement()
        {
            Initialize();
        }

        /// <summary>
        /// Resets the values and flags and creates a fresh item list with the parent-setting
        /// handler attached. Because LoadFrom calls it, a reload drops all earlier items and
        /// documentation; Parent and InternalPath are left alone.
        /// </summary>
        public void Initialize()
        {
            m_ElementName = "<Unknown>";
            m_Description = "";
            m_IsDescriptionDefault = true;
            m_Name = "<default>";
            m_IsNameDefault = true;
            m_ColumnsDependant = "<default>";
            m_IsColumnsDependantDefault = true;

            m_Documentation = new DocumentationElement();
            m_Documentation.Parent = this;
            m_Documentation.ElementName = "documentation";

            m_Items = new BaseCollection<IPXWorkWithInstanceElement>();
            // This subscription gives every added item its Parent and enforces the allowed item
            // types. Without it, items added via Add or the Add helpers would stay detached and
            // unchecked.
            m_Items.ItemAdded += new EventHandler<CollectionItemEventArgs<IPXWorkWithInstanceElement>>(Items_ItemAdded);
        }

        // **********************************************************
        // Public members 
        // **********************************************************
                        
        public PXWorkWithInstance Instance { get { return Parent.Instance; } }
        /// <summary>
        /// The setter is internal, so only this assembly attaches a row to a parent. Instance is
        /// read through Parent, so calling Instance with no parent throws NullReferenceException.
        /// </summary>
        public IPXWorkWithInstanceElement Parent { get { return m_Parent; } internal set { m_Parent = value; } }
        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent { get { return Parent; } }
                
        internal string ElementName { get { return m_ElementName; } }

        public string Description
        {
            get { return m_Description; }
            // Any assignment, even of an empty string, marks description as set so SaveTo will
            // write it.
            set
            {
                m_Description = value;
                m_IsDescriptionDefault = false;
            }
        }
                
        public string Name
        {
            get { return m_Name; }
            // Any assignment marks name as set, including assigning "<default>" itself, which
            // would then be written out.
            set
            {
                m_Name = value;
                m_IsNameDefault = false;
            }
        }

        public string ColumnsDependant
        {
            get { return m_ColumnsDependant; }
            // Any assignment marks columnsDependant as set so SaveTo will write it.
            set
            {
                m_ColumnsDependant = value;
                m_IsColumnsDependantDefault = false;
            }
        }

        /// <summary>
        /// Builds a new read-only collection on every access by filtering m_Items, keeping
        /// insertion order. It reflects current items but cannot be used to add them. Each call
        /// walks the whole item list, so code that reads this property repeatedly rebuilds it each
        /// time.
        /// </summary>
        public IBaseCollection<TransactionAttributeElement> Attributes 
        { 
            get 
            {
                IBaseCollection<TransactionAttributeElement> items = new BaseCollection<TransactionAttributeElement>();

                foreach (IPXWorkWithInstanceElement item in m_Items)
                    if (item is TransactionAttributeElement)
                        items.Add((TransactionAttributeElement)item);

                return items.AsReadOnly();
            } 
        }

        /// <summary>
        /// Same filter-and-snapshot approach as Attributes, here keeping VariableElement items.
        /// </summary>
        public IBaseCollection<VariableElement> Variables
        {
            get
            {
                IBaseCollection<VariableElement> items = new BaseCollection<VariableElement>();

                foreach (IPXWorkWithInstanceElement item in m_Items)
                    if (item is VariableElement)
                        items.Add((VariableElement)item);

                return items.AsReadOnly();
            }
        }

        /// <summary>
        /// Same filter-and-snapshot approach, keeping VariableReferenceElement items.
        /// </summary>
        public IBaseCollection<VariableReferenceElement> VariableReferences
        {
            get
            {
                IBaseCollection<VariableReferenceElement> items = new BaseCollection<VariableReferenceElement>();

                foreach (IPXWorkWithInstanceElement item in m_Items)
                    if (item is VariableReferenceElement)
                        items.Add((VariableReferenceElement)item);

                return items.AsReadOnly();
            }
        }

        /// <summary>
        /// Same filter-and-snapshot approach, keeping LabelElement items.
        /// </summary>
        public IBaseCollection<LabelElement> Labels
        {
            get
            {
                IBaseCollection<LabelElement> items = new BaseCollection<LabelElement>();

                foreach (IPXWorkWithInstanceElement item in m_Items)
                    if (item is LabelElement)
                        items.Add((LabelElement)item);

                return items.AsReadOnly();
            }
        }

        /// <summary>
        /// Same filter-and-snapshot approach, keeping ActionElement items.
        /// </summary>
        public IBaseCollection<ActionElement> Actions
        {
            get
            {
                IBaseCollection<ActionElement> items = new BaseCollection<ActionElement>();

                foreach (IPXWorkWithInstanceElement item in m_Items)
                    if (item is ActionElement)
                        items.Add((ActionElement)item);

                return items.AsReadOnly();
            }
        }

        /// <summary>
        /// Same filter-and-snapshot approach, keeping ActionReferenceElement items.
        /// </summary>
        public IBaseCollection<ActionReferenceElement> ActionReferences
        {
            get
            {
                IBaseCollection<ActionReferenceElement> items = new BaseCollection<ActionReferenceElement>();

                foreach (IPXWorkWithInstanceElement item in m_Items)
                    if (item is ActionReferenceElement)
                        items.Add((ActionReferenceElement)item);

                return items.AsReadOnly();
            }
        }

        public DocumentationElement Documentation { get { return m_Documentation; } }

        /// <summary>
        /// Exposes the live item list. Adding through it uses the same collection as Add, so the
        /// ItemAdded handler still sets Parent and checks the type.
        /// </summary>
        public IBaseCollection<IPXWorkWithInstanceElement> Items { get { return m_Items; } }
                
        public IEnumerator<IPXWorkWithInstanceElement> GetEnumerator()
        {
            return m_Items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return ((System.Collections.IEnumerable)m_Items).GetEnumerator();
        }

        /// <summary>
        /// Appends any item; the ItemAdded handler then sets its Parent or throws
        /// PatternInstanceException for a type outside the six supported kinds.
        /// </summary>
        public void Add(IPXWorkWithInstanceElement item)
        {
            m_Items.Add(item);
        }

        /// <summary>
        /// Creates an empty attribute item, appends it after existing items of every kind and
        /// returns it for the caller to fill.
        /// </summary>
        public TransactionAttributeElement AddTransactionAttribute()
        {
            TransactionAttributeElement attributeElement = new TransactionAttributeElement();
            m_Items.Add(attributeElement);
            return attributeElement;
        }

        /// <summary>
        /// Same as the overload above, but builds the item from the given GeneXus attribute.
        /// </summary>
        public TransactionAttributeElement AddTransactionAttribute(Artech.Genexus.Common.Objects.Attribute name)
        {
            TransactionAttributeElement attributeElement = new TransactionAttributeElement(name);
            m_Items.Add(attributeElement);
            return attributeElement;
        }

        public TransactionAttributeElement FindTransactionAttribute(Artech.Genexus.Common.Objects.Attribute name)
        {
            // Searches a fresh Attributes snapshot. Both sides are cast to KBObject, so the ==
            // used is the one resolved for KBObject operands rather than for Attribute.
            return Attributes.Find(transactionAttributeElement => (KBObject)transactionAttributeElement.Name == (KBObject)name);
        }

        private void Attributes_ItemAdded(object sender, CollectionItemEventArgs<TransactionAttributeElement> e)
        {
            e.Data.Parent = this;
        }

        /// <summary>
        /// Creates an empty variable item at the end of the list and returns it.
        /// </summary>
        public VariableElement AddVariable()
        {
            VariableElement variableElement = new VariableElement();
            m_Items.Add(variableElement);
            return variableElement;
        }

        public VariableElement AddVariable(string name)
        {
            VariableElement variableElement = new VariableElement(name);
            m_Items.Add(variableElement);
            return variableElement;
        }

        /// <summary>
        /// Searches a fresh Variables snapshot; string == makes the match ordinal and
        /// case-sensitive.
        /// </summary>
        public VariableElement FindVariable(string name)
        {
            return Variables.Find(variableElement => variableElement.Name == name);
        }

        private void Variables_ItemAdded(object sender, CollectionItemEventArgs<VariableElement> e)
        {
            e.Data.Parent = this;
        }

        /// <summary>
        /// Creates an empty variable reference at the end of the list and returns it.
        /// </summary>
        public VariableReferenceElement AddVariableReference()
        {
            VariableReferenceElement variableReferenceElement = new VariableReferenceElement();
            m_Items.Add(variableReferenceElement);
            return variableReferenceElement;
        }

        private void VariableReferences_ItemAdded(object sender, CollectionItemEventArgs<VariableReferenceElement> e)
        {
            e.Data.Parent = this;
        }

        /// <summary>
        /// Creates an empty label at the end of the list and returns it.
        /// </summary>
        public LabelElement AddLabel()
        {
            LabelElement labelElement = new LabelElement();
            m_Items.Add(labelElement);
            return labelElement;
        }

        private void Labels_ItemAdded(object sender, CollectionItemEventArgs<LabelElement> e)
        {
            e.Data.Parent = this;
        }

        public ActionElement AddAction()
        {
            ActionElement actionElement = new ActionElement();
            m_Items.Add(actionElement);
            return actionElement;
        }

        /// <summary>
        /// Creates an action with the given name at the end of the list and returns it.
        /// </summary>
        public ActionElement AddAction(string name)
        {
            ActionElement actionElement = new ActionElement(name);
            m_Items.Add(actionElement);
            return actionElement;
        }

        /// <summary>
        /// Searches a fresh Actions snapshot with an ordinal, case-sensitive name comparison.
        /// </summary>
        public ActionElement FindAction(string name)
        {
            return Actions.Find(actionElement => actionElement.Name == name);
        }

        private void Actions_ItemAdded(object sender, CollectionItemEventArgs<ActionElement> e)
        {
            e.Data.Parent = this;
        }

        public ActionReferenceElement AddActionReference()
        {
            ActionReferenceElement actionReferenceElement = new ActionReferenceElement();
            m_Items.Add(actionReferenceElement);
            return actionReferenceElement;
        }

        /// <summary>
        /// Creates an action reference with the given name at the end of the list and returns it.
        /// </summary>
        public ActionReferenceElement AddActionReference(string name)
        {
            ActionReferenceElement actionReferenceElement = new ActionReferenceElement(name);
            m_Items.Add(actionReferenceElement);
            return actionReferenceElement;
        }

        /// <summary>
        /// Searches a fresh ActionReferences snapshot with an ordinal, case-sensitive name
        /// comparison.
        /// </summary>
        public ActionReferenceElement FindActionReference(string name)
        {
            return ActionReferences.Find(actionReferenceElement => actionReferenceElement.Name == name);
        }

        private void ActionReferences_ItemAdded(object sender, CollectionItemEventArgs<ActionReferenceElement> e)
        {
            e.Data.Parent = this;
        }

        /// <summary>
        /// Creates an empty content entry, appends it to the documentation list and returns it.
        /// </summary>
        public DocumentationContentElement AddDocumentationContent()
        {
            DocumentationContentElement element = new DocumentationContentElement();
            m_Documentation.Add(element);
            return element;
        }

        /// <summary>
        /// Constant strings for columnsDependant; Default equals the value Initialize puts in
        /// m_ColumnsDependant.
        /// </summary>
        public static class ColumnsDependantValue
        {
            public const string Default = "<default>";
            public const string True = "True";
            public const string False = "False";
        }

        /// <summary>
        /// Runs for each item added to m_Items. Parent is set through the concrete type because the
        /// interface exposes Parent read-only. Any type outside the six kinds throws
        /// PatternInstanceException, which is why Add accepts only those kinds.
        /// </summary>
        private void Items_ItemAdded(object sender, CollectionItemEventArgs<IPXWorkWithInstanceElement> e)
        {
            if (e.Data is TransactionAttributeElement)
                ((TransactionAttributeElement)e.Data).Parent = this;
            else if (e.Data is VariableElement)
                ((VariableElement)e.Data).Parent = this;
            else if (e.Data is VariableReferenceElement)
                ((VariableReferenceElement)e.Data).Parent = this;
            else if (e.Data is LabelElement)
                ((LabelElement)e.Data).Parent = this;
            else if (e.Data is ActionElement)
                ((ActionElement)e.Data).Parent = this;
            else if (e.Data is ActionReferenceElement)
                ((ActionReferenceElement)e.Data).Parent = this;
            else
                throw new PatternInstanceException(String.Format("An object of an unexpected type {0} was added as child of {1}.", e.Data.GetType(), this.GetType()));
        }

        #region Internal Members

        /// <summary>
        /// Path of the element this row was last loaded from or saved to; both LoadFrom and SaveTo
        /// refresh it.
        /// </summary>
        public string InternalPath { get { return m_InternalPath; } internal set { m_InternalPath = value; } }

        /// <summary>
        /// Rebuilds the row from a TransactionFormRow element: the three attributes first, then
        /// items and documentation in their stored order.
        /// </summary>
        internal void LoadFrom(PatternInstanceElement element)
        {
            InternalPath = element.InternalPath;

            // <transaction_form_row
            //     description
            //     name
            //     columnsDependant
            // >
            //      <attribute />
            //      <variable />
            //      <variableReference />
            //      <label />
            //      <action />
            //      <actionReference />
            //      <documentation>
            //          <content />
            //      </documentation>
            // </transaction_form_row>

            if (element == null)
                throw new ArgumentNullException("element");

            // Any other element type throws PatternInstanceException before Initialize runs, so
            // the row's items are kept.
            if (element.Type != "TransactionFormRow")
                throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "TransactionFormRow"));

            Initialize();

            m_ElementName = element.Name;
            // Each value is read together with its default flag from the source, so a value unset
            // in the source stays unset after a load-save round trip.
            m_Description = element.Attributes.GetPropertyValue<string>("description");
            m_IsDescriptionDefault = element.Attributes.IsPropertyDefault("description");
            m_Name = element.Attributes.GetPropertyValue<string>("name");
            m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
            m_ColumnsDependant = element.Attributes.GetPropertyValue<string>("columnsDependant");
            m_IsColumnsDependantDefault = element.Attributes.IsPropertyDefault("columnsDependant");


            // Children are added in stored order, so the mixed order of attributes, variables,
            // labels and actions survives a load. Children with unrecognised names are skipped
            // without error.
            foreach (PatternInstanceElement childElement in element.Children)
            {
                string elementType = childElement.Name;
                switch (elementType)
                {
                    case "attribute":
                        TransactionAttributeElement transactionAttributeElement = new TransactionAttributeElement();
                        transactionAttributeElement.LoadFrom(childElement);
                        // Add goes through m_Items, so the ItemAdded handler attaches the loaded
                        // item to this row.
                        Add(transactionAttributeElement);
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
                    case "documentation":
                        // Every child under documentation is loaded as a content entry, whatever
                        // its name.
                        foreach (PatternInstanceElement documentationChildElement in childElement.Children)
                        {
                            DocumentationContentElement documentationContentElement = new DocumentationContentElement();
                            documentationContentElement.LoadFrom(documentationChildElement);
                            Documentation.Add(documentationContentElement);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Clears the target with Initialize and then writes attributes, documentation and items
        /// into it, so the element holds only what this row contains.
        /// </summary>
        internal void SaveTo(PatternInstanceElement element)
        {
            // <transaction_form_row
            //     description
            //     name
            //     columnsDependant
            // >
            //      <attribute />
            //      <variable />
            //      <variableReference />
            //      <label />
            //      <action />
            //      <actionReference />
            //      <documentation>
            //          <content />
            //      </documentation>
            // </transaction_form_row>

            if (element == null)
                throw new ArgumentNullException("element");

            if (element.Type != "TransactionFormRow")
                throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "TransactionFormRow"));

            element.Initialize();

            // Ponemos este flag, para que los PropertiesObject tengan en cuenta ¡¡SOLO!! los siguientes SilentSetPropertyValue
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

            // Atributos:
            // description
            SaveAttribute(element, "description", m_Description, m_IsDescriptionDefault);
            // name
            SaveAttribute(element, "name", m_Name, m_IsNameDefault);
            // columnsDependant
            SaveAttribute(element, "columnsDependant", m_ColumnsDependant, m_IsColumnsDependantDefault);


            // Hijos:
            // Documentation
            if (m_Documentation != null)
            {
                // The documentation node is added only when there is content. The loop below
                // fetches it by name and runs only for a non-empty list, so an empty list writes
                // no documentation node.
                if (m_Documentation.Count > 0)
                    element.Children.AddNewElement("documentation");

                foreach (DocumentationContentElement documentationElement in this.Documentation)
                {
                    PatternInstanceElement documentationContentElement = element.Children["documentation"].Children.AddNewElement("content");
                    documentationElement.SaveTo(documentationContentElement);
                }
            }


            // Items are written after documentation, in list order, each under its kind's tag. For
            // example, items [attribute, label, attribute] become children attribute, label,
            // attribute, which LoadFrom reads back in the same order.
            foreach (IPXWorkWithInstanceElement item in m_Items)
            {
                if (item is TransactionAttributeElement)
                {
                    PatternInstanceElement transactionAttributeInstanceElement = element.Children.AddNewElement("attribute");
                    ((TransactionAttributeElement)item).SaveTo(transactionAttributeInstanceElement);
                }
                else if (item is VariableElement)
                {
                    PatternInstanceElement variableInstanceElement = element.Children.AddNewElement("variable");
                    ((VariableElement)item).SaveTo(variableInstanceElement);
                }
                else if (item is VariableReferenceElement)
                {
                    PatternInstanceElement variableReferenceInstanceElement = element.Children.AddNewElement("variableReference");
                    ((VariableReferenceElement)item).SaveTo(variableReferenceInstanceElement);
                }
                else if (item is LabelElement)
                {
                    PatternInstanceElement labelInstanceElement = element.Children.AddNewElement("label");
                    ((LabelElement)item).SaveTo(labelInstanceElement);
                }
                else if (item is ActionElement)
                {
                    PatternInstanceElement actionInstanceElement = element.Children.AddNewElement("action");
                    ((ActionElement)item).SaveTo(actionInstanceElement);
                }
                else if (item is ActionReferenceElement)
                {
                    PatternInstanceElement actionReferenceInstanceElement = element.Children.AddNewElement("actionReference");
                    ((ActionReferenceElement)item).SaveTo(actionReferenceInstanceElement);
                }
            }

            // Recorded after the write so InternalPath matches the element just saved.
            InternalPath = element.InternalPath;

            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        /// <summary>
        /// Writes an attribute only when it was explicitly set and is non-null. For example, a new
        /// row has name "&lt;default&gt;" with its flag true, so no name attribute is written.
        /// </summary>
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if (!isAttDefault && attValue != null)
                element.Attributes[attName] = attValue;
        }

        #endregion

        #region Rest Members

        /// <summary>
        /// Copies the three values through their setters, then clones the documentation and every
        /// item. Cloned items join the new row via Add, so its ItemAdded handler sets their Parent.
        /// ElementName, Parent and InternalPath are not copied.
        /// </summary>
        public TransactionFormRowElement Clone()
        {
            TransactionFormRowElement newTransactionFormRowElement = new TransactionFormRowElement();

            newTransactionFormRowElement.Description = this.Description;
            newTransactionFormRowElement.Name = this.Name;
            newTransactionFormRowElement.ColumnsDependant = this.ColumnsDependant;

            foreach (DocumentationContentElement documentationContentElement in this.Documentation)
                newTransactionFormRowElement.Documentation.Add(documentationContentElement.Clone());

            foreach (IPXWorkWithInstanceElement item in this)
                newTransactionFormRowElement.Add(item.Clone());

            return newTransactionFormRowElement;
        }

        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Resolves path segments relative to this row and removes each one it consumes, so the
        /// caller's list is modified. An index counts within one item kind only: with items
        /// [attribute, variable, attribute], a segment parsed as attribute with index 1 reaches the
        /// third item. An empty path returns the row, an unknown name throws, and an out-of-range
        /// index returns null.
        /// </summary>
        internal object GetElement(List<string> path)
        {
            // No more children.
            if (path.Count == 0)
                return this;

            string nextElement;
            int nextElementIndex;
            PXWorkWithInstance.ParseChildPath(path[0], out nextElement, out nextElementIndex);
            path.RemoveAt(0);

            switch (nextElement)
            {
                case "attribute":
                    // Each use of Attributes here builds a new snapshot, so this check and the
                    // lookup filter the item list three times.
                    if (this.Attributes != null && nextElementIndex >= 0 && nextElementIndex < this.Attributes.Count)
                        return Attributes[nextElementIndex].GetElement( path );
                    break;
                case "variable":
                    if (this.Variables != null && nextElementIndex >= 0 && nextElementIndex < this.Variables.Count)
                        return Variables[nextElementIndex].GetElement( path );
                    break;
                case "variableReference":
                    if (this.VariableReferences != null && nextElementIndex >= 0 && nextElementIndex < this.VariableReferences.Count)
                        return VariableReferences[nextElementIndex].GetElement( path );
                    break;
                case "label":
                    if (this.Labels != null && nextElementIndex >= 0 && nextElementIndex < this.Labels.Count)
                        return Labels[nextElementIndex].GetElement( path );
                    break;
                case "action":
                    if (this.Actions != null && nextElementIndex >= 0 && nextElementIndex < this.Actions.Count)
                        return Actions[nextElementIndex].GetElement( path );
                    break;
                case "actionReference":
                    if (this.ActionReferences != null && nextElementIndex >= 0 && nextElementIndex < this.ActionReferences.Count)
                        return ActionReferences[nextElementIndex].GetElement( path );
                    break;
                // A bare documentation segment returns the whole list. Otherwise the next segment
                // must name content, and its index selects the entry that resolves the rest of the
                // path.
                case "documentation":
                    // No more children.
                    if (path.Count == 0)
                        return Documentation;
                    
                    string nextDocumentationElement;
                    int nextDocumentationElementIndex;
                    PXWorkWithInstance.ParseChildPath(path[0], out nextDocumentationElement, out nextDocumentationElementIndex);
                    if (nextDocumentationElement != "content")
                        throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", nextElement + "/" + nextDocumentationElement, GetType()));
                    path.RemoveAt(0);

                    if (this.Documentation != null && nextDocumentationElementIndex >= 0 && nextDocumentationElementIndex < this.Documentation.Count)
                        return Documentation[nextDocumentationElementIndex].GetElement( path );

                    break;
                default:
                    throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", nextElement, GetType()));
            }

            return null;
        }

        /// <summary>
        /// Short display label for the row.
        /// </summary>
        public override string ToString()
        {
            return "Row";
        }

        #endregion
    }
}
