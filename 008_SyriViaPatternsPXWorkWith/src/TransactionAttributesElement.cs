/*
 * Holds the in-memory model of a pattern instance element of type TransactionAttributes: three
 * string settings, each with a flag saying whether it is still at its default, a fixed
 * documentation child, and one ordered list of mixed child elements such as rows, attributes,
 * variables, labels, actions and grids. LoadFrom resets the object through Initialize, then
 * rebuilds it from a PatternInstanceElement, appending each recognized child in source order.
 * SaveTo writes the settings and children back in that same mixed order. Every child enters
 * through m_Items, whose ItemAdded handler sets the child's Parent to this object and rejects
 * unsupported types. Typed views such as Rows filter that shared list on each read, and GetElement
 * walks a relative path down through those views.
 */
using System;
using System.Collections.Generic;
using Artech.Common.Collections;
using Artech.Common.Properties;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXWorkWith
{
	/// <summary>
	/// Acts both as a node of the instance tree and as an enumerable over its own direct children,
	/// so a foreach over it visits the mixed child list in stored order.
	/// </summary>
	public class TransactionAttributesElement: IEnumerable<IPXWorkWithInstanceElement>, IPXWorkWithInstanceElement
	{
		// Element internal state, directly manipulated, not accessible to code updates
		protected string m_ElementName;
		/// <summary>
		/// Height, ColumnsStyle and RowsStyle each pair a value with an Is...Default flag. The
		/// flag, not the value, decides whether SaveTo writes the setting, so an empty string
		/// assigned through a property is still saved.
		/// </summary>
		private string m_Height;
		private bool m_IsHeightDefault;
		private string m_ColumnsStyle;
		private bool m_IsColumnsStyleDefault;
		private string m_RowsStyle;
		private bool m_IsRowsStyleDefault;
		/// <summary>
		/// Created once per Initialize and held directly rather than in m_Items, so documentation
		/// never appears in enumeration or in the typed views and is saved and navigated on its own
		/// path.
		/// </summary>
		private DocumentationElement m_Documentation;
		/// <summary>
		/// Replaced, together with its ItemAdded subscription, each time Initialize runs; a
		/// reference taken earlier through Items still points at the old collection.
		/// </summary>
		private Artech.Common.Collections.BaseCollection<IPXWorkWithInstanceElement> m_Items; // All sub-elements, in the order they are expected in the tree structure
		/// <summary>
		/// Assigned by the owning layout element; Instance only works once this is set.
		/// </summary>
		private TransactionLayoutElement m_Parent;
		/// <summary>
		/// Copied from the source element by LoadFrom and from the target element at the end of
		/// SaveTo.
		/// </summary>
		private System.String m_InternalPath;

		#region	Design-time properties, should reflect internal state with no other variables involved
		/// <summary>
		/// The pattern instance element from which this instance was initialized. Do not modify.
		/// </summary>
		/// <remarks>
		/// DO NOT USE INSIDE SETTERS
		/// </remarks>
		public string InternalPath
		{
			get{ return this.m_InternalPath; }
			internal set{ this.m_InternalPath = value; }
		}
		#endregion	//Design-time properties, should reflect internal state with no other variables involved

		/// <summary>
		/// Starts with the same state Initialize sets: an empty child list, three empty settings
		/// all marked default, and an empty documentation child.
		/// </summary>
		public TransactionAttributesElement()
		{
			// Initialize element defaults for attributes and sub-elements
			this.Initialize();

		}

		/// <summary>
		/// Initialize element defaults for attributes and sub-elements
		/// </summary>
		public void Initialize()
		{
			// Initialize element defaults for attributes
			m_ElementName = "<Unknown>";
			// Empty strings paired with true default flags mean SaveAttribute writes none of the
			// three settings until a setter or LoadFrom clears a flag.
			m_Height = "";
			m_IsHeightDefault = true;
			m_ColumnsStyle = "";
			m_IsColumnsStyleDefault = true;
			m_RowsStyle = "";
			m_IsRowsStyleDefault = true;

			// Initialize fixed-child collections
			m_Documentation = new DocumentationElement();
			// Parented here directly because documentation is not added through m_Items, so
			// Items_ItemAdded never sees it.
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
			// Initialize collections for all sub-elements, in the order they are expected in the tree structure
			m_Items = new Artech.Common.Collections.BaseCollection<IPXWorkWithInstanceElement>();

			// Register item added event handlers
			m_Items.ItemAdded += new EventHandler<CollectionItemEventArgs<IPXWorkWithInstanceElement>>(this.Items_ItemAdded);
		}

		/// <summary>
		/// Pattern instance to which this element belongs
		/// </summary>
		public PXWorkWithInstance Instance
		{
			// Forwards the request to the parent. A detached object, such as a fresh result of
			// Clone, has no Parent to ask, so this needs Parent to be set first.
			get
			{
				return ((IPXWorkWithInstanceElement)this.Parent).Instance;
			}
		}

		/// <summary>
		/// Parent of this pattern element
		/// </summary>
		public TransactionLayoutElement Parent
		{
			get
			{
				return m_Parent;
			}
			// Internal, so only code in this assembly can attach this object to a layout element.
			internal set
			{
				m_Parent = value;
			}
		}
		/// <summary>
		/// Exposes the typed parent through the shared interface, which offers only a getter, so
		/// generic tree code can walk upward without knowing the concrete type.
		/// </summary>
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
		{
			get
			{
				return this.Parent;
			}
		}

		/// <summary>
		/// element name
		/// </summary>
		internal string ElementName
		{
			// No setter is offered here. The value is either the name copied from the source
			// element by LoadFrom or the placeholder set by Initialize.
			get
			{
				return m_ElementName;
			}
		}

		/// <summary>
		/// Height
		/// </summary>
		public string Height
		{
			get
			{
				return m_Height;
			}
			// Any assignment clears the default flag, even of the current or an empty value. For
			// example, setting Height to "" on a new object makes SaveTo store an empty height
			// attribute.
			set
			{
				m_Height = value;
				m_IsHeightDefault = false;
			}
		}

		/// <summary>
		/// ColumnsStyle
		/// </summary>
		public string ColumnsStyle
		{
			get
			{
				return m_ColumnsStyle;
			}
			// Same rule as Height. Assigning null also clears the flag, but SaveAttribute then
			// skips the null value, so nothing is written.
			set
			{
				m_ColumnsStyle = value;
				m_IsColumnsStyleDefault = false;
			}
		}

		/// <summary>
		/// RowsStyle
		/// </summary>
		public string RowsStyle
		{
			get
			{
				return m_RowsStyle;
			}
			// Same rule for rowsStyle; the value is stored as given, with no check of its content.
			set
			{
				m_RowsStyle = value;
				m_IsRowsStyleDefault = false;
			}
		}

		/// <summary>
		/// Sub-elements of type row
		/// </summary>
		public Artech.Common.Collections.IBaseCollection<TransactionFormRowElement> Rows
		{
			// Builds a new read-only collection on every read by scanning all of m_Items, so the
			// cost grows with the total child count and the result does not track later additions.
			// Positions count only rows: with children [row A, attribute B, row C], Rows is [A,
			// C].
			get
			{
				Artech.Common.Collections.IBaseCollection<TransactionFormRowElement> result = new Artech.Common.Collections.BaseCollection<TransactionFormRowElement>();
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

		/// <summary>
		/// Sub-elements of type attribute
		/// </summary>
		public Artech.Common.Collections.IBaseCollection<TransactionAttributeElement> Attributes
		{
			// Same filtering scan as Rows. FindTransactionAttribute and GetElement both read this,
			// so each of those calls rescans the whole child list.
			get
			{
				Artech.Common.Collections.IBaseCollection<TransactionAttributeElement> result = new Artech.Common.Collections.BaseCollection<TransactionAttributeElement>();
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

		/// <summary>
		/// Sub-elements of type variable
		/// </summary>
		public Artech.Common.Collections.IBaseCollection<VariableElement> Variables
		{
			// Filtered view read by FindVariable and by the variable branch of GetElement.
			get
			{
				Artech.Common.Collections.IBaseCollection<VariableElement> result = new Artech.Common.Collections.BaseCollection<VariableElement>();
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

		/// <summary>
		/// Sub-elements of type variableReference
		/// </summary>
		public Artech.Common.Collections.IBaseCollection<VariableReferenceElement> VariableReferences
		{
			// Filtered view of variable references, in their relative order within m_Items.
			get
			{
				Artech.Common.Collections.IBaseCollection<VariableReferenceElement> result = new Artech.Common.Collections.BaseCollection<VariableReferenceElement>();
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

		/// <summary>
		/// Sub-elements of type columns
		/// </summary>
		public Artech.Common.Collections.IBaseCollection<TransactionFormColumnsElement> Columns
		{
			// Filtered view of columns children, used by GetElement's columns branch.
			get
			{
				Artech.Common.Collections.IBaseCollection<TransactionFormColumnsElement> result = new Artech.Common.Collections.BaseCollection<TransactionFormColumnsElement>();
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

		/// <summary>
		/// Sub-elements of type label
		/// </summary>
		public Artech.Common.Collections.IBaseCollection<LabelElement> Labels
		{
			// Filtered view of labels; positions count only labels.
			get
			{
				Artech.Common.Collections.IBaseCollection<LabelElement> result = new Artech.Common.Collections.BaseCollection<LabelElement>();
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

		/// <summary>
		/// Sub-elements of type action
		/// </summary>
		public Artech.Common.Collections.IBaseCollection<ActionElement> Actions
		{
			// Filtered view read by FindAction and GetElement.
			get
			{
				Artech.Common.Collections.IBaseCollection<ActionElement> result = new Artech.Common.Collections.BaseCollection<ActionElement>();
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

		/// <summary>
		/// Sub-elements of type actionReference
		/// </summary>
		public Artech.Common.Collections.IBaseCollection<ActionReferenceElement> ActionReferences
		{
			// Filtered view read by FindActionReference and GetElement.
			get
			{
				Artech.Common.Collections.IBaseCollection<ActionReferenceElement> result = new Artech.Common.Collections.BaseCollection<ActionReferenceElement>();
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

		/// <summary>
		/// Sub-elements of type rectangle
		/// </summary>
		public Artech.Common.Collections.IBaseCollection<TransactionFormRectangleElement> Rectangles
		{
			// Filtered view of rectangles, used by GetElement's rectangle branch.
			get
			{
				Artech.Common.Collections.IBaseCollection<TransactionFormRectangleElement> result = new Artech.Common.Collections.BaseCollection<TransactionFormRectangleElement>();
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

		/// <summary>
		/// Sub-elements of type grid
		/// </summary>
		public Artech.Common.Collections.IBaseCollection<TransactionFormGridElement> Grids
		{
			// Last typed view. A new child kind round-trips only if it gets its own view, an Add
			// method, a branch in Items_ItemAdded and cases in LoadFrom, SaveTo and GetElement.
			get
			{
				Artech.Common.Collections.IBaseCollection<TransactionFormGridElement> result = new Artech.Common.Collections.BaseCollection<TransactionFormGridElement>();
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

		/// <summary>
		/// Fixed-child element documentation
		/// </summary>
		public DocumentationElement Documentation
		{
			// Always the object the latest Initialize created. LoadFrom and
			// AddDocumentationContent fill it, and SaveTo writes it before the mixed children.
			get
			{
				return m_Documentation;
			}
		}

		/// <summary>
		/// Ordered collection of all child elements
		/// </summary>
		public Artech.Common.Collections.IBaseCollection<IPXWorkWithInstanceElement> Items
		{
			// Returns the live collection rather than a copy. Items added through it run
			// Items_ItemAdded, get this object as parent, and an unsupported type raises
			// PatternInstanceException.
			get
			{
				return m_Items;
			}
		}

		#region IEnumerable<IPXWorkWithInstanceElement> Members

		/// <summary>
		/// Implementation detail - used to call the object iterator (foreach) over m_Items
		/// </summary>
		public IEnumerator<IPXWorkWithInstanceElement> GetEnumerator()
		{
			// Yields the mixed child list in stored order; documentation content is not included.
			return m_Items.GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		/// <summary>
		/// Implementation detail
		/// </summary>
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			// Forwards to the same collection, so non-generic callers see the same order.
			return ((System.Collections.IEnumerable)m_Items).GetEnumerator();
		}

		#endregion

		/// <summary>
		/// Adds an item of type IPXWorkWithInstanceElement 
		/// </summary>
		public void Add(IPXWorkWithInstanceElement item)
		{
			// Appends at the end of the mixed list; the ItemAdded handler then sets the parent or
			// throws for an unsupported type. LoadFrom relies on this to keep source order.
			m_Items.Add(item);
		}

		/// <summary>
		/// Add a new sub-element of type row
		/// </summary>
		public TransactionFormRowElement AddTransactionFormRow()
		{
			// Each Add... method creates a default child, appends it through m_Items so the
			// handler sets its parent, and returns it for the caller to fill in.
			TransactionFormRowElement child = new TransactionFormRowElement();
			
			this.m_Items.Add(child);
			return child;
		}

		private void Rows_ItemAdded(object sender, CollectionItemEventArgs<TransactionFormRowElement> e)
		{
			e.Data.Parent = this;
		}

		/// <summary>
		/// Add a new sub-element of type attribute
		/// </summary>
		public TransactionAttributeElement AddTransactionAttribute()
		{
			// A new attribute child carries no attribute until the caller sets one.
			TransactionAttributeElement child = new TransactionAttributeElement();
			
			this.m_Items.Add(child);
			return child;
		}

		/// <summary>
		/// Add a new sub-element of type attribute
		/// </summary>
		public TransactionAttributeElement AddTransactionAttribute(Artech.Genexus.Common.Objects.Attribute name)
		{
			// Passes the attribute to the child's constructor; FindTransactionAttribute later
			// compares it against the child's Name.
			TransactionAttributeElement child = new TransactionAttributeElement(name);
			
			this.m_Items.Add(child);
			return child;
		}

		/// <summary>
		/// Find an existing sub-element of type attribute by attribute name
		/// </summary>
		public TransactionAttributeElement FindTransactionAttribute(Artech.Genexus.Common.Objects.Attribute name)
		{
			// Searches the Attributes view, comparing each child's Name with the given attribute
			// through the == operator of its type.
			return this.Attributes.Find(
				delegate(TransactionAttributeElement transactionAttributeElement)
				{
					return transactionAttributeElement.Name == name;
				});
		}

		private void Attributes_ItemAdded(object sender, CollectionItemEventArgs<TransactionAttributeElement> e)
		{
			e.Data.Parent = this;
		}

		/// <summary>
		/// Add a new sub-element of type variable
		/// </summary>
		public VariableElement AddVariable()
		{
			// Appended after all existing children, whatever their kind.
			VariableElement child = new VariableElement();
			
			this.m_Items.Add(child);
			return child;
		}

		/// <summary>
		/// Add a new sub-element of type variable
		/// </summary>
		public VariableElement AddVariable(System.String name)
		{
			// The name is not checked against existing variables here, so the same name can be
			// added more than once.
			VariableElement child = new VariableElement(name);
			
			this.m_Items.Add(child);
			return child;
		}

		/// <summary>
		/// Find an existing sub-element of type variable by name
		/// </summary>
		public VariableElement FindVariable(string name)
		{
			// Searches the Variables view using == between each child's Name and the given string.
			return this.Variables.Find(
				delegate(VariableElement variableElement)
				{
					return variableElement.Name == name;
				});
		}

		private void Variables_ItemAdded(object sender, CollectionItemEventArgs<VariableElement> e)
		{
			e.Data.Parent = this;
		}

		/// <summary>
		/// Add a new sub-element of type variableReference
		/// </summary>
		public VariableReferenceElement AddVariableReference()
		{
			// Creates an empty reference; the caller fills in its target.
			VariableReferenceElement child = new VariableReferenceElement();
			
			this.m_Items.Add(child);
			return child;
		}

		private void VariableReferences_ItemAdded(object sender, CollectionItemEventArgs<VariableReferenceElement> e)
		{
			e.Data.Parent = this;
		}

		/// <summary>
		/// Add a new sub-element of type columns
		/// </summary>
		public TransactionFormColumnsElement AddTransactionFormColumns()
		{
			// Appended at the end of the mixed list, so it follows every child already present.
			TransactionFormColumnsElement child = new TransactionFormColumnsElement();
			
			this.m_Items.Add(child);
			return child;
		}

		private void Columns_ItemAdded(object sender, CollectionItemEventArgs<TransactionFormColumnsElement> e)
		{
			e.Data.Parent = this;
		}

		/// <summary>
		/// Add a new sub-element of type label
		/// </summary>
		public LabelElement AddLabel()
		{
			// Same create-append-return pattern; the returned label already has this object as
			// parent.
			LabelElement child = new LabelElement();
			
			this.m_Items.Add(child);
			return child;
		}

		private void Labels_ItemAdded(object sender, CollectionItemEventArgs<LabelElement> e)
		{
			e.Data.Parent = this;
		}

		/// <summary>
		/// Add a new sub-element of type action
		/// </summary>
		public ActionElement AddAction()
		{
			// Same pattern, with an unnamed action.
			ActionElement child = new ActionElement();
			
			this.m_Items.Add(child);
			return child;
		}

		/// <summary>
		/// Add a new sub-element of type action
		/// </summary>
		public ActionElement AddAction(System.String name)
		{
			// Names the action at construction; FindAction matches on that name.
			ActionElement child = new ActionElement(name);
			
			this.m_Items.Add(child);
			return child;
		}

		/// <summary>
		/// Find an existing sub-element of type action by name
		/// </summary>
		public ActionElement FindAction(string name)
		{
			// Searches the Actions view, comparing each child's Name to the given string with ==.
			return this.Actions.Find(
				delegate(ActionElement actionElement)
				{
					return actionElement.Name == name;
				});
		}

		private void Actions_ItemAdded(object sender, CollectionItemEventArgs<ActionElement> e)
		{
			e.Data.Parent = this;
		}

		/// <summary>
		/// Add a new sub-element of type actionReference
		/// </summary>
		public ActionReferenceElement AddActionReference()
		{
			// Same pattern, with an unnamed action reference.
			ActionReferenceElement child = new ActionReferenceElement();
			
			this.m_Items.Add(child);
			return child;
		}

		/// <summary>
		/// Add a new sub-element of type actionReference
		/// </summary>
		public ActionReferenceElement AddActionReference(System.String name)
		{
			// Names the reference at construction; FindActionReference matches on that name.
			ActionReferenceElement child = new ActionReferenceElement(name);
			
			this.m_Items.Add(child);
			return child;
		}

		/// <summary>
		/// Find an existing sub-element of type actionReference by name
		/// </summary>
		public ActionReferenceElement FindActionReference(string name)
		{
			// Searches the ActionReferences view by Name.
			return this.ActionReferences.Find(
				delegate(ActionReferenceElement actionReferenceElement)
				{
					return actionReferenceElement.Name == name;
				});
		}

		private void ActionReferences_ItemAdded(object sender, CollectionItemEventArgs<ActionReferenceElement> e)
		{
			e.Data.Parent = this;
		}

		/// <summary>
		/// Add a new sub-element of type rectangle
		/// </summary>
		public TransactionFormRectangleElement AddTransactionFormRectangle()
		{
			TransactionFormRectangleElement child = new TransactionFormRectangleElement();
			
			this.m_Items.Add(child);
			return child;
		}

		private void Rectangles_ItemAdded(object sender, CollectionItemEventArgs<TransactionFormRectangleElement> e)
		{
			e.Data.Parent = this;
		}

		/// <summary>
		/// Add a new sub-element of type grid
		/// </summary>
		public TransactionFormGridElement AddTransactionFormGrid()
		{
			TransactionFormGridElement child = new TransactionFormGridElement();
			
			this.m_Items.Add(child);
			return child;
		}

		private void Grids_ItemAdded(object sender, CollectionItemEventArgs<TransactionFormGridElement> e)
		{
			e.Data.Parent = this;
		}

		/// <summary>
		/// Add a new sub-element of type content
		/// </summary>
		public DocumentationContentElement AddDocumentationContent()
		{
			// Adds to the documentation child rather than m_Items, so the content bypasses
			// Items_ItemAdded and appears only under documentation when saved or navigated.
			DocumentationContentElement child = new DocumentationContentElement();
			
			this.m_Documentation.Add(child);
			return child;
		}

		/// <summary>
		/// Runs for every addition to m_Items. The casts are needed because the shared interface
		/// exposes Parent only as a getter, so the setter must be reached on each concrete class.
		/// Anything else, including DocumentationContentElement, falls to the final branch.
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
				// This is the only check on child types, so a new child kind needs a branch here
				// or every Add of it throws.
				throw new Artech.Packages.Patterns.PatternInstanceException(string.Format("An object of an unexpected type {0} was added as child of {1}.", e.Data.GetType(), this.GetType()));
			}
		}

		#region	Serialization and design-time support
		/// <summary>
		/// Load object from pattern instance element
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			 this.InternalPath = element.InternalPath;
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			// Rejects a wrong element type before Initialize runs, so the existing children and
			// settings are kept in that case.
			if (element.Type != "TransactionAttributes")
			{
				throw new Artech.Packages.Patterns.PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "TransactionAttributes"));
			}

			// Initialize element defaults for attributes and sub-elements
			this.Initialize();

			// Initialize has just dropped all earlier children and documentation, so loading
			// replaces content rather than merging. Each setting is read together with whether the
			// element still holds it at its default.
			m_ElementName = element.Name;
			m_Height = element.Attributes.GetPropertyValue<System.String>("height");
			m_IsHeightDefault = element.Attributes.IsPropertyDefault("height");
			m_ColumnsStyle = element.Attributes.GetPropertyValue<System.String>("columnsStyle");
			m_IsColumnsStyleDefault = element.Attributes.IsPropertyDefault("columnsStyle");
			m_RowsStyle = element.Attributes.GetPropertyValue<System.String>("rowsStyle");
			m_IsRowsStyleDefault = element.Attributes.IsPropertyDefault("rowsStyle");

			//load sub-items in order and create collections, the order will be preserved in the tree structure
			foreach (PatternInstanceElement item in element.Children)
			{
				// Dispatches on the child element's name. Each recognized child loads itself, then
				// Add appends it, which sets the parent link and keeps source order. Names not
				// listed are skipped without error and so are absent on the next SaveTo.
				switch (item.Name)
				{
					case "row":
						{
							TransactionFormRowElement child = new TransactionFormRowElement();
							child.LoadFrom(item);
							this.Add(child);
						}
						break;
					case "attribute":
						{
							TransactionAttributeElement child = new TransactionAttributeElement();
							child.LoadFrom(item);
							this.Add(child);
						}
						break;
					case "variable":
						{
							VariableElement child = new VariableElement();
							child.LoadFrom(item);
							this.Add(child);
						}
						break;
					case "variableReference":
						{
							VariableReferenceElement child = new VariableReferenceElement();
							child.LoadFrom(item);
							this.Add(child);
						}
						break;
					case "columns":
						{
							TransactionFormColumnsElement child = new TransactionFormColumnsElement();
							child.LoadFrom(item);
							this.Add(child);
						}
						break;
					case "label":
						{
							LabelElement child = new LabelElement();
							child.LoadFrom(item);
							this.Add(child);
						}
						break;
					case "action":
						{
							ActionElement child = new ActionElement();
							child.LoadFrom(item);
							this.Add(child);
						}
						break;
					case "actionReference":
						{
							ActionReferenceElement child = new ActionReferenceElement();
							child.LoadFrom(item);
							this.Add(child);
						}
						break;
					case "rectangle":
						{
							TransactionFormRectangleElement child = new TransactionFormRectangleElement();
							child.LoadFrom(item);
							this.Add(child);
						}
						break;
					case "grid":
						{
							TransactionFormGridElement child = new TransactionFormGridElement();
							child.LoadFrom(item);
							this.Add(child);
						}
						break;
					case "documentation":
						// The documentation element is a wrapper. Each of its children is loaded
						// as a content item into the existing documentation child, whatever that
						// child's own name.
						foreach (PatternInstanceElement docItem in item.Children)
						{
							DocumentationContentElement child = new DocumentationContentElement();
							child.LoadFrom(docItem);
							this.Documentation.Add(child);
						}
						break;
					default:
						// pattern element not recognized. Silently ignored.
						break;
				}
			}

		}

		/// <summary>
		/// Save this object to a pattern instance element
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			// Both checks run before element.Initialize, so a null or wrong-typed element is left
			// untouched.
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "TransactionAttributes")
			{
				throw new Artech.Packages.Patterns.PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "TransactionAttributes"));
			}

			// Initialize element's attributes and children
			element.Initialize();
			// Disable notifications while serializing so properties are not marked as non-default
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			// Only settings whose flag is false and whose value is non-null are written; the rest
			// stay absent and so remain default in the saved element.
			SaveAttribute(element, "height", this.m_Height, this.m_IsHeightDefault);
			SaveAttribute(element, "columnsStyle", this.m_ColumnsStyle, this.m_IsColumnsStyleDefault);
			SaveAttribute(element, "rowsStyle", this.m_RowsStyle, this.m_IsRowsStyleDefault);

			// Save fixed child element documentation (can have many, unlike none or one children, but use fixed internal reference)
			if (this.m_Documentation != null)
			{
				// The wrapper is created only when there is content, so an empty documentation
				// leaves nothing behind. The loop then looks the wrapper up by name for each
				// content item.
				if (m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}
				foreach (DocumentationContentElement child in this.Documentation)
				{
					PatternInstanceElement childElement = element.Children["documentation"].Children.AddNewElement("content");
					child.SaveTo(childElement);
				}
			}

			// Save sub-elements
			foreach (IPXWorkWithInstanceElement item in m_Items)
			{
				// Writes children in stored order, choosing the element name by concrete type.
				// These names match the cases LoadFrom reads, so a save followed by a load keeps
				// each child's order and kind. Documentation was written first, so it precedes the
				// mixed children.
				if (item is TransactionFormRowElement)
				{
					PatternInstanceElement childElement = element.Children.AddNewElement("row");
					((TransactionFormRowElement)item).SaveTo(childElement);
				}
				else if (item is TransactionAttributeElement)
				{
					PatternInstanceElement childElement = element.Children.AddNewElement("attribute");
					((TransactionAttributeElement)item).SaveTo(childElement);
				}
				else if (item is VariableElement)
				{
					PatternInstanceElement childElement = element.Children.AddNewElement("variable");
					((VariableElement)item).SaveTo(childElement);
				}
				else if (item is VariableReferenceElement)
				{
					PatternInstanceElement childElement = element.Children.AddNewElement("variableReference");
					((VariableReferenceElement)item).SaveTo(childElement);
				}
				else if (item is TransactionFormColumnsElement)
				{
					PatternInstanceElement childElement = element.Children.AddNewElement("columns");
					((TransactionFormColumnsElement)item).SaveTo(childElement);
				}
				else if (item is LabelElement)
				{
					PatternInstanceElement childElement = element.Children.AddNewElement("label");
					((LabelElement)item).SaveTo(childElement);
				}
				else if (item is ActionElement)
				{
					PatternInstanceElement childElement = element.Children.AddNewElement("action");
					((ActionElement)item).SaveTo(childElement);
				}
				else if (item is ActionReferenceElement)
				{
					PatternInstanceElement childElement = element.Children.AddNewElement("actionReference");
					((ActionReferenceElement)item).SaveTo(childElement);
				}
				else if (item is TransactionFormRectangleElement)
				{
					PatternInstanceElement childElement = element.Children.AddNewElement("rectangle");
					((TransactionFormRectangleElement)item).SaveTo(childElement);
				}
				else if (item is TransactionFormGridElement)
				{
					PatternInstanceElement childElement = element.Children.AddNewElement("grid");
					((TransactionFormGridElement)item).SaveTo(childElement);
				}
			}

			// Takes the target's path, so this object now refers to the element it was saved to.
			this.InternalPath = element.InternalPath;

			// Enable notifications
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Leaves the attribute unset when it is at its default or null. For example, Height "10"
		/// with its flag false stores height as "10", while a fresh object stores nothing.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}
		#endregion	//Serialization and design-time support

		/// <summary>
		/// Clone as new instance
		/// </summary>
		public TransactionAttributesElement Clone()
		{
			// The new object starts unattached, with no Parent or InternalPath. The setters copy
			// the three settings, then documentation content and each child are cloned and added;
			// children go through Add, so their Parent becomes the clone.
			TransactionAttributesElement result = new TransactionAttributesElement();
			result.Height = Height;
			result.ColumnsStyle = ColumnsStyle;
			result.RowsStyle = RowsStyle;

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

		/// <summary>
		/// Lets generic tree code clone through the interface without knowing the concrete type.
		/// </summary>
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			return this.Clone();
		}

		#region	Methods for in-memory content management
		/// <summary>
		/// Navigate element tree built in memory. Paths are relative, only downward.
		/// </summary>
		internal object GetElement(System.Collections.Generic.List<string> path)
		{
			// An empty path means the walk has arrived, so this object is returned. Otherwise the
			// first segment is parsed into a collection name and index and then removed, which
			// changes the caller's list; pass a copy if it is needed afterwards.
			if (path.Count == 0)
			{
				return this;
			}

			string collection;
			int index;
			PXWorkWithInstance.ParseChildPath(path[0], out collection, out index);
			path.RemoveAt(0);

			// The index counts within the typed view, not within m_Items: with children [row A,
			// attribute B, row C], a segment parsed as ("row", 1) resolves to C. An out-of-range
			// index falls through to return null, while an unknown collection name throws.
			switch (collection)
			{
				case "row":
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
				case "documentation":
					// A path ending at documentation returns the documentation element itself.
					// Otherwise the next segment must name a content item, resolved by its index
					// in the documentation child.
					if (path.Count == 0) return this.Documentation;
					string docContent;
					int docIndex;
					PXWorkWithInstance.ParseChildPath(path[0], out docContent, out docIndex);
					if (docContent != "content")
					{
						// Any segment under documentation other than content is treated as a
						// missing child, like an unknown collection name.
						throw new Artech.Packages.Patterns.PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", collection + "/" + docContent, this.GetType()));
					}
					path.RemoveAt(0);

					if (this.Documentation != null && docIndex >= 0 && docIndex < this.Documentation.Count)
					{
						return this.Documentation[docIndex].GetElement(path);
					}
					break;
				default:
					// Unknown collection names throw rather than return null, so callers can tell
					// a bad name from an index past the end.
					throw new Artech.Packages.Patterns.PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", collection, this.GetType()));
			}

			// Reached only when a known collection was named but its index was out of range.
			return null;	//did not find element
		}
		#endregion	//Methods for in-memory content management

		/// <summary>
		/// Type description for metadata browser
		/// </summary>
		public override string ToString()
		{
			// Returns a fixed label regardless of content, so every instance shows the same text
			// in the browser.
			return "Attributes";
		}
	}
}
