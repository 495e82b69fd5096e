/*
 * Models one tab of a transaction form inside a work-with pattern instance. The tab holds
 * description, condition and previous-code text, plus an ordered mix of child elements such as
 * rows, attributes, variables, labels, actions, rectangles and grids. All children live in one
 * list; the typed collection properties filter that list on every read, and an ItemAdded handler
 * makes the tab the parent of each child as it enters. LoadFrom rebuilds the tab from a stored
 * pattern element of type "TransactionFormTab" and SaveTo writes it back, both dispatching
 * children by element name. GetElement resolves a path of child segments to a nested element, and
 * Clone produces a deep copy.
 */
namespace SyriVia.Patterns.PXWorkWith
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
	using Artech.Common.Collections;
	using Artech.Common.Properties;
	using Artech.Packages.Patterns;
	using Artech.Packages.Patterns.Objects;
	using Artech.Architecture.Common.Objects;
	using Artech.Genexus.Common.Objects;

    /// <summary>
    /// Enumerating a tab yields the children of the single item list in insertion order.
    /// Documentation content is kept apart and is not enumerated.
    /// </summary>
    public class TransactionFormTabElement : IEnumerable<IPXWorkWithInstanceElement>, IPXWorkWithInstanceElement
    {
        /// <summary>
        /// Name of the stored element this tab was loaded from. It stays "&lt;Unknown&gt;" until
        /// LoadFrom runs.
        /// </summary>
        protected string m_ElementName;
        private string m_Description;
        /// <summary>
        /// Each Is...Default flag pairs with the value above it and decides whether SaveAttribute
        /// writes that value back.
        /// </summary>
        private bool m_IsDescriptionDefault;
        private string m_Condition;
        private bool m_IsConditionDefault;
        private string m_PreviousCode;
        private bool m_IsPreviousCodeDefault;
        private DocumentationElement m_Documentation;
        /// <summary>
        /// Holds every child regardless of kind in one list, so their relative order, such as a
        /// label between two rows, survives a load followed by a save.
        /// </summary>
        private BaseCollection<IPXWorkWithInstanceElement> m_Items;
		private TransactionFormTabsElement m_Parent;
        private string m_InternalPath;

        /// <summary>
        /// A new tab starts with no children and with all three text values empty and marked as
        /// defaults.
        /// </summary>
        public TransactionFormTabElement()
        {
            Initialize();
        }

        /// <summary>
        /// Resets the tab to an empty state. LoadFrom calls it before reading, so any children
        /// added earlier are dropped. Because the item list is a fresh object each time, its
        /// handler is wired again here.
        /// </summary>
        public void Initialize()
        {
            m_ElementName = "<Unknown>";
			
			m_Description = "";
			m_IsDescriptionDefault = true;
			m_Condition = "";
			m_IsConditionDefault = true;
			m_PreviousCode = "";
			m_IsPreviousCodeDefault = true;

			// Documentation is recreated on every reset, so its parent and fixed element name must
			// be assigned again each time.
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;

			m_Documentation.ElementName = "documentation";

			m_Items = new BaseCollection<IPXWorkWithInstanceElement>();

			// This subscription is what sets each added child's Parent to this tab and rejects
			// child kinds the tab does not accept.
			m_Items.ItemAdded += new EventHandler<CollectionItemEventArgs<IPXWorkWithInstanceElement>>(Items_ItemAdded);
        }
		
		/// <summary>
		/// Walks up through the tabs container to the owning instance. Parent must be set first,
		/// because a null parent makes this getter throw a NullReferenceException.
		/// </summary>
		public PXWorkWithInstance Instance
		{
			get
			{
				return ((IPXWorkWithInstanceElement)Parent).Instance;
			}
		}

        /// <summary>
        /// Assigned only from within the assembly; nothing in this class sets it.
        /// </summary>
        public TransactionFormTabsElement Parent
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
        /// Interface view of the same parent, so generic code can walk up the tree without knowing
        /// the container type.
        /// </summary>
        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
        {
            get
            {
				return Parent;
            }
        }

        /// <summary>
        /// Readable only inside the assembly; it reflects the name taken from the stored element in
        /// LoadFrom.
        /// </summary>
        internal string ElementName
        {
            get
            {
                return m_ElementName;
            }
        }

		/// <summary>
		/// Assigning any value, even an empty string, clears the default flag, so SaveTo will then
		/// write it.
		/// </summary>
		public string Description
        {
            get
            {
				return m_Description;
            }
			set
			{
				m_Description = value;
				m_IsDescriptionDefault = false;
			}
		}

		/// <summary>
		/// Follows the same explicit-set rule as Description: any assignment marks the value for
		/// saving.
		/// </summary>
		public string Condition
        {
            get
            {
				return m_Condition;
            }
			set
			{
				m_Condition = value;
				m_IsConditionDefault = false;
			}
		}

		/// <summary>
		/// Follows the same explicit-set rule as Description and Condition.
		/// </summary>
		public string PreviousCode
        {
            get
            {
				return m_PreviousCode;
            }
			set
			{
				m_PreviousCode = value;
				m_IsPreviousCodeDefault = false;
			}
		}

		/// <summary>
		/// Rebuilt on every read by filtering the item list, so the result is a read-only snapshot
		/// and each read costs a full pass. New rows must be added through AddTransactionFormRow or
		/// Add. A row's index here counts only rows, not the other kinds between them.
		/// </summary>
		public IBaseCollection<TransactionFormRowElement> Rows
		{
			get
			{
				IBaseCollection<TransactionFormRowElement> result = new BaseCollection<TransactionFormRowElement>();
				foreach (IPXWorkWithInstanceElement item in m_Items)
				{
					if (item is TransactionFormRowElement)
					{
						result.Add((TransactionFormRowElement)item);
					}
				}
				return result.AsReadOnly();
			}
		}

		public IBaseCollection<TransactionAttributeElement> Attributes
		{
			get
			{
				IBaseCollection<TransactionAttributeElement> result = new BaseCollection<TransactionAttributeElement>();
				foreach (IPXWorkWithInstanceElement item in m_Items)
				{
					if (item is TransactionAttributeElement)
					{
						result.Add((TransactionAttributeElement)item);
					}
				}
				return result.AsReadOnly();
			}
		}

		public IBaseCollection<VariableElement> Variables
		{
			get
			{
				IBaseCollection<VariableElement> result = new BaseCollection<VariableElement>();
				foreach (IPXWorkWithInstanceElement item in m_Items)
				{
					if (item is VariableElement)
					{
						result.Add((VariableElement)item);
					}
				}
				return result.AsReadOnly();
			}
		}

		public IBaseCollection<VariableReferenceElement> VariableReferences
		{
			get
			{
				IBaseCollection<VariableReferenceElement> result = new BaseCollection<VariableReferenceElement>();
				foreach (IPXWorkWithInstanceElement item in m_Items)
				{
					if (item is VariableReferenceElement)
					{
						result.Add((VariableReferenceElement)item);
					}
				}
				return result.AsReadOnly();
			}
		}

		public IBaseCollection<TransactionFormColumnsElement> Columns
		{
			get
			{
				IBaseCollection<TransactionFormColumnsElement> result = new BaseCollection<TransactionFormColumnsElement>();
				foreach (IPXWorkWithInstanceElement item in m_Items)
				{
					if (item is TransactionFormColumnsElement)
					{
						result.Add((TransactionFormColumnsElement)item);
					}
				}
				return result.AsReadOnly();
			}
		}

		public IBaseCollection<LabelElement> Labels
		{
			get
			{
				IBaseCollection<LabelElement> result = new BaseCollection<LabelElement>();
				foreach (IPXWorkWithInstanceElement item in m_Items)
				{
					if (item is LabelElement)
					{
						result.Add((LabelElement)item);
					}
				}
				return result.AsReadOnly();
			}
		}

		public IBaseCollection<ActionElement> Actions
		{
			get
			{
				IBaseCollection<ActionElement> result = new BaseCollection<ActionElement>();
				foreach (IPXWorkWithInstanceElement item in m_Items)
				{
					if (item is ActionElement)
					{
						result.Add((ActionElement)item);
					}
				}
				return result.AsReadOnly();
			}
		}

		public IBaseCollection<ActionReferenceElement> ActionReferences
		{
			get
			{
				IBaseCollection<ActionReferenceElement> result = new BaseCollection<ActionReferenceElement>();
				foreach (IPXWorkWithInstanceElement item in m_Items)
				{
					if (item is ActionReferenceElement)
					{
						result.Add((ActionReferenceElement)item);
					}
				}
				return result.AsReadOnly();
			}
		}

		public IBaseCollection<TransactionFormRectangleElement> Rectangles
		{
			get
			{
				IBaseCollection<TransactionFormRectangleElement> result = new BaseCollection<TransactionFormRectangleElement>();
				foreach (IPXWorkWithInstanceElement item in m_Items)
				{
					if (item is TransactionFormRectangleElement)
					{
						result.Add((TransactionFormRectangleElement)item);
					}
				}
				return result.AsReadOnly();
			}
		}

		public IBaseCollection<TransactionFormGridElement> Grids
		{
			get
			{
				IBaseCollection<TransactionFormGridElement> result = new BaseCollection<TransactionFormGridElement>();
				foreach (IPXWorkWithInstanceElement item in m_Items)
				{
					if (item is TransactionFormGridElement)
					{
						result.Add((TransactionFormGridElement)item);
					}
				}
				return result.AsReadOnly();
			}
		}

        public DocumentationElement Documentation
        {
            get
            {
                return m_Documentation;
            }
        }

        /// <summary>
        /// Exposes the live list. Adding through it still runs Items_ItemAdded, so the child's
        /// parent is still set.
        /// </summary>
        public IBaseCollection<IPXWorkWithInstanceElement> Items
        {
            get
            {
                return m_Items;
            }
        }

		/// <summary>
		/// Iteration runs directly over the shared item list, so it sees children of every kind in
		/// the order they were added.
		/// </summary>
		public IEnumerator<IPXWorkWithInstanceElement> GetEnumerator()
		{
			return m_Items.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return ((System.Collections.IEnumerable)m_Items).GetEnumerator();
		}

		/// <summary>
		/// The child passes through Items_ItemAdded, which either sets its parent or throws
		/// PatternInstanceException for a kind the tab does not accept.
		/// </summary>
		public void Add(IPXWorkWithInstanceElement item)
		{
			m_Items.Add(item);
		}

		/// <summary>
		/// Each Add factory method creates a child with default settings, appends it to the end of
		/// the item list, where the handler parents it, and returns it for further setup.
		/// </summary>
		public TransactionFormRowElement AddTransactionFormRow()
        {
			TransactionFormRowElement result = new TransactionFormRowElement();
            m_Items.Add(result);
            return result;
        }

        private void Rows_ItemAdded(object sender, CollectionItemEventArgs<TransactionFormRowElement> e)
        {
            e.Data.Parent = this;
        }

		public TransactionAttributeElement AddTransactionAttribute()
        {
			TransactionAttributeElement result = new TransactionAttributeElement();
            m_Items.Add(result);
            return result;
        }

		/// <summary>
		/// Same as the parameterless overload, but the new attribute element is built around the
		/// given attribute.
		/// </summary>
		public TransactionAttributeElement AddTransactionAttribute(Artech.Genexus.Common.Objects.Attribute name)
		{
			TransactionAttributeElement result = new TransactionAttributeElement(name);
			m_Items.Add(result);
			return result;
		}

		/// <summary>
		/// Searches a fresh snapshot of the attribute children and compares each one's Name with
		/// the given attribute after casting both to KBObject. The first match is returned.
		/// </summary>
		public TransactionAttributeElement FindTransactionAttribute(Artech.Genexus.Common.Objects.Attribute name)
		{
			return Attributes.Find
			(
				delegate(TransactionAttributeElement transactionAttributeElement)
				{
					return (KBObject)transactionAttributeElement.Name == (KBObject)name;
				}
			);
		}

        private void Attributes_ItemAdded(object sender, CollectionItemEventArgs<TransactionAttributeElement> e)
        {
            e.Data.Parent = this;
        }

		public VariableElement AddVariable()
        {
			VariableElement result = new VariableElement();
            m_Items.Add(result);
            return result;
        }

		/// <summary>
		/// Creates the variable with its name already set, then appends it like the parameterless
		/// overload.
		/// </summary>
		public VariableElement AddVariable(string name)
		{
			VariableElement result = new VariableElement(name);
			m_Items.Add(result);
			return result;
		}

		/// <summary>
		/// Looks only at variable children and returns the first whose Name equals the given name.
		/// With duplicate names, the earliest one added wins.
		/// </summary>
		public VariableElement FindVariable(string name)
		{
			return Variables.Find
			(
				delegate(VariableElement variableElement)
				{
					return variableElement.Name == name;
				}
			);
		}

        private void Variables_ItemAdded(object sender, CollectionItemEventArgs<VariableElement> e)
        {
            e.Data.Parent = this;
        }

		public VariableReferenceElement AddVariableReference()
        {
			VariableReferenceElement result = new VariableReferenceElement();
            m_Items.Add(result);
            return result;
        }

        private void VariableReferences_ItemAdded(object sender, CollectionItemEventArgs<VariableReferenceElement> e)
        {
            e.Data.Parent = this;
        }

		public TransactionFormColumnsElement AddTransactionFormColumns()
        {
			TransactionFormColumnsElement result = new TransactionFormColumnsElement();
            m_Items.Add(result);
            return result;
        }

        private void Columns_ItemAdded(object sender, CollectionItemEventArgs<TransactionFormColumnsElement> e)
        {
            e.Data.Parent = this;
        }

		public LabelElement AddLabel()
        {
			LabelElement result = new LabelElement();
            m_Items.Add(result);
            return result;
        }

        private void Labels_ItemAdded(object sender, CollectionItemEventArgs<LabelElement> e)
        {
            e.Data.Parent = this;
        }

		public ActionElement AddAction()
        {
			ActionElement result = new ActionElement();
            m_Items.Add(result);
            return result;
        }

		public ActionElement AddAction(string name)
		{
			ActionElement result = new ActionElement(name);
			m_Items.Add(result);
			return result;
		}

		/// <summary>
		/// Same first-match search as FindVariable, but over action children only.
		/// </summary>
		public ActionElement FindAction(string name)
		{
			return Actions.Find
			(
				delegate(ActionElement actionElement)
				{
					return actionElement.Name == name;
				}
			);
		}

        private void Actions_ItemAdded(object sender, CollectionItemEventArgs<ActionElement> e)
        {
            e.Data.Parent = this;
        }

		public ActionReferenceElement AddActionReference()
        {
			ActionReferenceElement result = new ActionReferenceElement();
            m_Items.Add(result);
            return result;
        }

		public ActionReferenceElement AddActionReference(string name)
		{
			ActionReferenceElement result = new ActionReferenceElement(name);
			m_Items.Add(result);
			return result;
		}

		/// <summary>
		/// Same first-match search, over action reference children only.
		/// </summary>
		public ActionReferenceElement FindActionReference(string name)
		{
			return ActionReferences.Find
			(
				delegate(ActionReferenceElement actionReferenceElement)
				{
					return actionReferenceElement.Name == name;
				}
			);
		}

        private void ActionReferences_ItemAdded(object sender, CollectionItemEventArgs<ActionReferenceElement> e)
        {
            e.Data.Parent = this;
        }

		public TransactionFormRectangleElement AddTransactionFormRectangle()
        {
			TransactionFormRectangleElement result = new TransactionFormRectangleElement();
            m_Items.Add(result);
            return result;
        }

        private void Rectangles_ItemAdded(object sender, CollectionItemEventArgs<TransactionFormRectangleElement> e)
        {
            e.Data.Parent = this;
        }

		public TransactionFormGridElement AddTransactionFormGrid()
        {
			TransactionFormGridElement result = new TransactionFormGridElement();
            m_Items.Add(result);
            return result;
        }

        private void Grids_ItemAdded(object sender, CollectionItemEventArgs<TransactionFormGridElement> e)
        {
            e.Data.Parent = this;
        }

		/// <summary>
		/// Content goes into the documentation element, not the item list. It is therefore neither
		/// enumerated nor visible through Items, and GetElement reaches it only under
		/// "documentation".
		/// </summary>
		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement result = new DocumentationContentElement();
			m_Documentation.Add(result);
			return result;
		}

        /// <summary>
        /// Runs for every addition to the item list and sets the child's typed Parent to this tab.
        /// An element of any class outside the ten listed is rejected with a
        /// PatternInstanceException that names both the child's type and this tab's type.
        /// </summary>
        private void Items_ItemAdded(object sender, CollectionItemEventArgs<IPXWorkWithInstanceElement> e)
        {
			if (e.Data is TransactionFormRowElement)
			{
				((TransactionFormRowElement)e.Data).Parent = this;
			}
			else if (e.Data is TransactionAttributeElement)
			{
				((TransactionAttributeElement)e.Data).Parent = this;
			}
			else if (e.Data is VariableElement)
			{
				((VariableElement)e.Data).Parent = this;
			}
			else if (e.Data is VariableReferenceElement)
			{
				((VariableReferenceElement)e.Data).Parent = this;
			}
			else if (e.Data is TransactionFormColumnsElement)
			{
				((TransactionFormColumnsElement)e.Data).Parent = this;
			}
			else if (e.Data is LabelElement)
			{
				((LabelElement)e.Data).Parent = this;
			}
			else if (e.Data is ActionElement)
			{
				((ActionElement)e.Data).Parent = this;
			}
			else if (e.Data is ActionReferenceElement)
			{
				((ActionReferenceElement)e.Data).Parent = this;
			}
			else if (e.Data is TransactionFormRectangleElement)
			{
				((TransactionFormRectangleElement)e.Data).Parent = this;
			}
			else if (e.Data is TransactionFormGridElement)
			{
				((TransactionFormGridElement)e.Data).Parent = this;
			}
			else
			{
                throw new PatternInstanceException(String.Format("An object of an unexpected type {0} was added as child of {1}.", e.Data.GetType(), this.GetType()));
			}
        }

        /// <summary>
        /// Path of the stored element this tab was last loaded from or saved to.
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
        /// Replaces the whole state of the tab from a stored element. It validates the element,
        /// resets the tab, copies the three attribute values with their default flags, and then
        /// loads each child in stored order.
        /// </summary>
        internal void LoadFrom(PatternInstanceElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            // InternalPath is copied before the type check, so it changes even when the element is
            // then rejected.
            this.InternalPath = element.InternalPath;
            if (element.Type != "TransactionFormTab")
            {
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "TransactionFormTab"));
            }
            // The reset happens only after validation, so a rejected element leaves the existing
            // children and values intact.
            Initialize();
            m_ElementName = element.Name;
			
			// Each value is read together with its default flag. A value never set in the stored
			// element therefore stays marked as default, and SaveTo does not write it back.
			m_Description = element.Attributes.GetPropertyValue<string>("description");
			m_IsDescriptionDefault = element.Attributes.IsPropertyDefault("description");
			m_Condition = element.Attributes.GetPropertyValue<string>("condition");
			m_IsConditionDefault = element.Attributes.IsPropertyDefault("condition");
			m_PreviousCode = element.Attributes.GetPropertyValue<string>("previousCode");
			m_IsPreviousCodeDefault = element.Attributes.IsPropertyDefault("previousCode");
			
			foreach (PatternInstanceElement childElement in element.Children)
			{
                // Children are matched by element name. A name not listed here is skipped without
                // error.
                switch (childElement.Name)
                {
					case "row":
					    TransactionFormRowElement transactionFormRowElement = new TransactionFormRowElement();
						// Each child is fully loaded before Add, and Add then sets its parent
						// through the handler.
						transactionFormRowElement.LoadFrom(childElement);
					    Add(transactionFormRowElement);
						break;
					case "attribute":
					    TransactionAttributeElement transactionAttributeElement = new TransactionAttributeElement();
						transactionAttributeElement.LoadFrom(childElement);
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
					case "columns":
					    TransactionFormColumnsElement transactionFormColumnsElement = new TransactionFormColumnsElement();
						transactionFormColumnsElement.LoadFrom(childElement);
					    Add(transactionFormColumnsElement);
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
					case "rectangle":
					    TransactionFormRectangleElement transactionFormRectangleElement = new TransactionFormRectangleElement();
						transactionFormRectangleElement.LoadFrom(childElement);
					    Add(transactionFormRectangleElement);
						break;
					case "grid":
					    TransactionFormGridElement transactionFormGridElement = new TransactionFormGridElement();
						transactionFormGridElement.LoadFrom(childElement);
					    Add(transactionFormGridElement);
						break;
					case "documentation":
						// Every child of the documentation element is read as content, whatever
						// its own name is.
						foreach (PatternInstanceElement childElement2 in childElement.Children)
						{
						    DocumentationContentElement documentationContentElement = new DocumentationContentElement();
							documentationContentElement.LoadFrom(childElement2);
							Documentation.Add(documentationContentElement);
						}
						break;
                }
			}
        }

        /// <summary>
        /// Writes this tab into a stored element of type "TransactionFormTab". It clears that
        /// element first, then writes the attributes, the documentation and the children in
        /// item-list order.
        /// </summary>
        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            if (element.Type != "TransactionFormTab")
            {
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "TransactionFormTab"));
            }

            element.Initialize();

			// A serializing flag is set silently on the element for the duration of the write and
			// reset at the end.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			// Only explicitly set values are written. For example, a tab whose Description was
			// assigned "" but whose Condition was never touched gets a description attribute and
			// no condition attribute.
			SaveAttribute(element, "description", m_Description, m_IsDescriptionDefault);
			SaveAttribute(element, "condition", m_Condition, m_IsConditionDefault);
			SaveAttribute(element, "previousCode", m_PreviousCode, m_IsPreviousCodeDefault);

			if (m_Documentation != null)
			{
				// The documentation child is created only when there is content. With zero items,
				// the loop below never looks it up.
				if (m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}
				foreach(DocumentationContentElement  documentationContentElement in Documentation)
				{
					// Each content item becomes its own "content" child under the single
					// documentation element, in documentation order.
					PatternInstanceElement childElement = element.Children["documentation"].Children.AddNewElement("content");
					documentationContentElement.SaveTo(childElement);
				}
			}

            // Children are written in the item list's order, each under the same element name that
            // LoadFrom switches on. A save followed by a load therefore rebuilds the same kinds in
            // the same order.
            foreach (IPXWorkWithInstanceElement childObject in m_Items)
            {
                if (childObject is TransactionFormRowElement)
                {
                    PatternInstanceElement childElement = element.Children.AddNewElement("row");
					((TransactionFormRowElement)childObject).SaveTo(childElement);
                }
                else if (childObject is TransactionAttributeElement)
                {
                    PatternInstanceElement childElement = element.Children.AddNewElement("attribute");
					((TransactionAttributeElement)childObject).SaveTo(childElement);
                }
                else if (childObject is VariableElement)
                {
                    PatternInstanceElement childElement = element.Children.AddNewElement("variable");
					((VariableElement)childObject).SaveTo(childElement);
                }
                else if (childObject is VariableReferenceElement)
                {
                    PatternInstanceElement childElement = element.Children.AddNewElement("variableReference");
					((VariableReferenceElement)childObject).SaveTo(childElement);
                }
                else if (childObject is TransactionFormColumnsElement)
                {
                    PatternInstanceElement childElement = element.Children.AddNewElement("columns");
					((TransactionFormColumnsElement)childObject).SaveTo(childElement);
                }
                else if (childObject is LabelElement)
                {
                    PatternInstanceElement childElement = element.Children.AddNewElement("label");
					((LabelElement)childObject).SaveTo(childElement);
                }
                else if (childObject is ActionElement)
                {
                    PatternInstanceElement childElement = element.Children.AddNewElement("action");
					((ActionElement)childObject).SaveTo(childElement);
                }
                else if (childObject is ActionReferenceElement)
                {
                    PatternInstanceElement childElement = element.Children.AddNewElement("actionReference");
					((ActionReferenceElement)childObject).SaveTo(childElement);
                }
                else if (childObject is TransactionFormRectangleElement)
                {
                    PatternInstanceElement childElement = element.Children.AddNewElement("rectangle");
					((TransactionFormRectangleElement)childObject).SaveTo(childElement);
                }
                else if (childObject is TransactionFormGridElement)
                {
                    PatternInstanceElement childElement = element.Children.AddNewElement("grid");
					((TransactionFormGridElement)childObject).SaveTo(childElement);
                }
			}

			// The tab adopts the path the element has after being written.
			this.InternalPath = element.InternalPath;

			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        /// <summary>
        /// Writes one attribute only when it was explicitly set and is not null; otherwise nothing
        /// is written for it.
        /// </summary>
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if (!isAttDefault && attValue != null)
            {
                element.Attributes[attName] = attValue;
            }
        }

        /// <summary>
        /// Builds a deep copy through the public setters and Add. Every documentation item and
        /// child is cloned and re-added, so the copies are parented to the new tab. The setters
        /// mark all three values as set on the clone, so its SaveTo writes them even where this tab
        /// kept defaults. The element name, internal path and Parent are not copied.
        /// </summary>
        public TransactionFormTabElement Clone()
        {
            TransactionFormTabElement clone = new TransactionFormTabElement();
            clone.Description = this.Description;
            clone.Condition = this.Condition;
            clone.PreviousCode = this.PreviousCode;
            foreach (DocumentationContentElement documentationContentElement in this.Documentation)
            {
                clone.Documentation.Add(documentationContentElement.Clone());
            }
			
            foreach(IPXWorkWithInstanceElement obj in this)
            {
                clone.Add(obj.Clone());
            }
            return clone;
		}

		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			return this.Clone();
		}

        /// <summary>
        /// Resolves a path whose segments each name a child kind and an index. It removes consumed
        /// segments from the caller's list while descending, so the list is changed by the call. An
        /// empty path returns this tab.
        /// </summary>
        internal object GetElement(List<string> path)
        {
            if (path.Count == 0)
            {
                return this;
            }
            string elementName;
            int index;
            // The first segment splits into an element name and an index. For example, index 2
            // under "grid" picks the third grid child, counting grids alone even if rows or labels
            // sit between them; the rest of the path is passed to that child.
            PXWorkWithInstance.ParseChildPath(path[0], out elementName, out index);
            path.RemoveAt(0);
			string subchild;
			int subchildIndex;
			switch (elementName)
			{
				case "row":
					// Rows is rebuilt on each of these reads. An index outside 0 to Count-1 breaks
					// out to return null rather than throwing.
					if (this.Rows != null && index >= 0 && index < this.Rows.Count)
					{
						return this.Rows[index].GetElement(path);
					}
					break;
					case "attribute":
						if (this.Attributes != null && index >= 0 && index < this.Attributes.Count)
					{
						return this.Attributes[index].GetElement(path);
					}
					break;
					case "variable":
						if (this.Variables != null && index >= 0 && index < this.Variables.Count)
					{
						return this.Variables[index].GetElement(path);
					}
					break;
					case "variableReference":
						if (this.VariableReferences != null && index >= 0 && index < this.VariableReferences.Count)
					{
						return this.VariableReferences[index].GetElement(path);
					}
					break;
					case "columns":
						if (this.Columns != null && index >= 0 && index < this.Columns.Count)
					{
						return this.Columns[index].GetElement(path);
					}
					break;
					case "label":
						if (this.Labels != null && index >= 0 && index < this.Labels.Count)
					{
						return this.Labels[index].GetElement(path);
					}
					break;
					case "action":
						if (this.Actions != null && index >= 0 && index < this.Actions.Count)
					{
						return this.Actions[index].GetElement(path);
					}
					break;
					case "actionReference":
						if (this.ActionReferences != null && index >= 0 && index < this.ActionReferences.Count)
					{
						return this.ActionReferences[index].GetElement(path);
					}
					break;
					case "rectangle":
						if (this.Rectangles != null && index >= 0 && index < this.Rectangles.Count)
					{
						return this.Rectangles[index].GetElement(path);
					}
					break;
					case "grid":
						if (this.Grids != null && index >= 0 && index < this.Grids.Count)
					{
						return this.Grids[index].GetElement(path);
					}
					break;
				// A bare "documentation" segment returns the documentation element itself. Any
				// deeper segment must be "content" with an index into its content items.
				case "documentation":
					if (path.Count == 0)
					{
						return this.Documentation;
					}
					PXWorkWithInstance.ParseChildPath(path[0], out subchild, out subchildIndex);
					if (subchild != "content")
					{
						// The message names the combined path, such as documentation followed by
						// the rejected subchild name.
						throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", elementName + "/" + subchild, this.GetType()));
					}
					path.RemoveAt(0);
					if (this.Documentation != null && subchildIndex >= 0 && subchildIndex < this.Documentation.Count)
					{
						return this.Documentation[subchildIndex].GetElement(path);
					}
					break;
				// Names not handled above throw instead of returning null, so an unknown kind is
				// reported, while a bad index only yields null.
				default:
                    throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", elementName, this.GetType()));
			}
            // Reached when the index is out of range for the named kind or for the documentation
            // content.
            return null;
        }

        /// <summary>
        /// Labels the tab by its description, so a tab whose description is "Customer" shows as
        /// "Tab (Customer)".
        /// </summary>
        public override string ToString()
        {
					return String.Format(CultureInfo.CurrentCulture, "Tab ({0})", Description);
		}
	}
}
