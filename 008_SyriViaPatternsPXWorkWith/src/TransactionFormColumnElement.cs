/*
 * Models one column of a Transaction Form grid as an ordered list of mixed child elements (rows,
 * attributes, variables, variable references, labels, actions, action references, rectangles,
 * grids), plus a width and a documentation block. Every child put into Items raises
 * Items_ItemAdded, which points the child's Parent back at this column. LoadFrom rebuilds the
 * column from a PatternInstanceElement of type "TransactionFormColumn", and SaveTo writes it back
 * in the same shape. The typed properties such as Rows or Grids filter Items again on each call.
 * GetElement uses those filtered lists to resolve a path to a nested element.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Collections;
using Artech.Common.Properties;
using Artech.Patterns.WorkWithDevices;

namespace SyriVia.Patterns.PXWorkWith
{
	/// <summary>
	/// Describes the layout of columns on a grid of the Transaction Form pattern
	/// </summary>
	public class TransactionFormColumnElement : IEnumerable<IPXWorkWithInstanceElement>, IEnumerable, IPXWorkWithInstanceElement
	{
		#region Constructors

		/// <summary>
		/// Creates an instance of TransactionFormColumnElement with default values.
		/// </summary>
		public TransactionFormColumnElement()
		{
			// Every new column starts from the same defaults that LoadFrom later resets to.
			Initialize();
		}

		/// <summary>
		/// Resets the column to an empty state. The name becomes "&lt;Unknown&gt;", the width is
		/// empty and marked as default, and the documentation and item collections are new objects.
		/// Because LoadFrom calls this, loading replaces any earlier children and documentation
		/// rather than merging with them. Any references held elsewhere keep pointing at the old
		/// objects.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_Width = "";
			m_IsWidthDefault = true;
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
			m_Items = new BaseCollection<IPXWorkWithInstanceElement>();
			// This subscription sets the parent link for every child added later. Adding to Items
			// or calling Add, the Add* factories or LoadFrom all pass through the handler.
			m_Items.ItemAdded += new EventHandler<CollectionItemEventArgs<IPXWorkWithInstanceElement>>(Items_ItemAdded);
		}

		#endregion
		#region Properties

		/// <summary>
		/// Gets the PXWorkWithInstance that contains this element.
		/// </summary>
		public PXWorkWithInstance Instance
		{
			// Resolves the instance through the owning columns element. A column whose Parent is
			// still null cannot reach its instance.
			get { return ((IPXWorkWithInstanceElement)Parent).Instance; }
		}

		/// <summary>
		/// The setter is internal, so only code in this assembly attaches the column to its owning
		/// columns element.
		/// </summary>
		public TransactionFormColumnsElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		/// <summary>
		/// Explicit interface member that exposes the same parent under the common element
		/// interface.
		/// </summary>
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
		{
			get { return Parent; }
		}

		/// <summary>
		/// Holds the name of the pattern element this column was loaded from. It stays
		/// "&lt;Unknown&gt;" until LoadFrom runs.
		/// </summary>
		internal string ElementName
		{
			get { return m_ElementName; }
		}

		/// <summary>
		/// Width value for the column. If this property is unset, the default width will be calculated by the pattern at run-time.
		/// </summary>
		public string Width
		{
			get { return m_Width; }
			// Any assignment marks the width as explicitly set, even an empty string. For example,
			// after Width = "" the flag is false and SaveTo writes width="". Only a value that was
			// never set is left for the pattern to compute.
			set { m_Width = value; m_IsWidthDefault = false; }
		}

		/// <summary>
		/// Gets the list of rows assigned to the column.
		/// </summary>
		public IBaseCollection<TransactionFormRowElement> Rows
		{
			get
			{
				// Builds a fresh list on every call and keeps Items order, so indexes count only
				// elements of this type. For Items [row, attribute, row], Rows[1] is Items[2].
				// Adding to the returned list does not change the column; use the Add methods
				// instead. The same pattern is used by the other typed properties below.
				IBaseCollection<TransactionFormRowElement> list = new BaseCollection<TransactionFormRowElement>();
				foreach (IPXWorkWithInstanceElement element in Items)
					if (element is TransactionFormRowElement)
						list.Add((TransactionFormRowElement)element);

				return list.AsReadOnly();
			}
		}

		/// <summary>
		/// Gets the list of attributes assigned to the column.
		/// </summary>
		public IBaseCollection<TransactionAttributeElement> Attributes
		{
			get
			{
				// The "is" test also matches types derived from the filtered type.
				IBaseCollection<TransactionAttributeElement> list = new BaseCollection<TransactionAttributeElement>();
				foreach (IPXWorkWithInstanceElement element in Items)
					if (element is TransactionAttributeElement)
						list.Add((TransactionAttributeElement)element);

				return list.AsReadOnly();
			}
		}

		/// <summary>
		/// Gets the list of variables assigned to the column.
		/// </summary>
		public IBaseCollection<VariableElement> Variables
		{
			get
			{
				IBaseCollection<VariableElement> list = new BaseCollection<VariableElement>();
				foreach (IPXWorkWithInstanceElement element in Items)
					if (element is VariableElement)
						list.Add((VariableElement)element);

				return list.AsReadOnly();
			}
		}

		/// <summary>
		/// Gets the list of variable references assigned to the column.
		/// </summary>
		public IBaseCollection<VariableReferenceElement> VariableReferences
		{
			get
			{
				IBaseCollection<VariableReferenceElement> list = new BaseCollection<VariableReferenceElement>();
				foreach (IPXWorkWithInstanceElement element in Items)
					if (element is VariableReferenceElement)
						list.Add((VariableReferenceElement)element);

				return list.AsReadOnly();
			}
		}

		/// <summary>
		/// Gets the list of labels assigned to the column.
		/// </summary>
		public IBaseCollection<LabelElement> Labels
		{
			get
			{
				IBaseCollection<LabelElement> list = new BaseCollection<LabelElement>();
				foreach (IPXWorkWithInstanceElement element in Items)
					if (element is LabelElement)
						list.Add((LabelElement)element);

				return list.AsReadOnly();
			}
		}

		/// <summary>
		/// Gets the list of actions assigned to the column.
		/// </summary>
		public IBaseCollection<ActionElement> Actions
		{
			get
			{
				IBaseCollection<ActionElement> list = new BaseCollection<ActionElement>();
				foreach (IPXWorkWithInstanceElement element in Items)
					if (element is ActionElement)
						list.Add((ActionElement)element);

				return list.AsReadOnly();
			}
		}

		/// <summary>
		/// Gets the list of action references assigned to the column.
		/// </summary>
		public IBaseCollection<ActionReferenceElement> ActionReferences
		{
			get
			{
				IBaseCollection<ActionReferenceElement> list = new BaseCollection<ActionReferenceElement>();
				foreach (IPXWorkWithInstanceElement element in Items)
					if (element is ActionReferenceElement)
						list.Add((ActionReferenceElement)element);

				return list.AsReadOnly();
			}
		}

		/// <summary>
		/// Gets the list of rectangles assigned to the column.
		/// </summary>
		public IBaseCollection<TransactionFormRectangleElement> Rectangles
		{
			get
			{
				IBaseCollection<TransactionFormRectangleElement> list = new BaseCollection<TransactionFormRectangleElement>();
				foreach (IPXWorkWithInstanceElement element in Items)
					if (element is TransactionFormRectangleElement)
						list.Add((TransactionFormRectangleElement)element);

				return list.AsReadOnly();
			}
		}

		/// <summary>
		/// Gets the list of grids assigned to the column.
		/// </summary>
		public IBaseCollection<TransactionFormGridElement> Grids
		{
			get
			{
				IBaseCollection<TransactionFormGridElement> list = new BaseCollection<TransactionFormGridElement>();
				foreach (IPXWorkWithInstanceElement element in Items)
					if (element is TransactionFormGridElement)
						list.Add((TransactionFormGridElement)element);

				return list.AsReadOnly();
			}
		}

		/// <summary>
		/// Gets the documentation for the column.
		/// </summary>
		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
		}

		/// <summary>
		/// Gets the list of child elements assigned to the column.
		/// </summary>
		public IBaseCollection<IPXWorkWithInstanceElement> Items
		{
			// This is the live collection, unlike the filtered snapshots above. Adding here fires
			// the same parent-setting handler as Add.
			get { return m_Items; }
		}

		/// <summary>
		/// Copied from the pattern element during LoadFrom and again at the end of SaveTo.
		/// </summary>
		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}

		#endregion
		#region Methods

		/// <summary>
		/// Returns an enumerator that iterates through all the assigned object.
		/// </summary>
		public IEnumerator<IPXWorkWithInstanceElement> GetEnumerator()
		{
			// Enumerates the children in insertion order. Clone relies on this to copy them in the
			// same order.
			return m_Items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return ((IEnumerable)m_Items).GetEnumerator();
		}

		/// <summary>
		/// Adds an item to the column.
		/// </summary>
		/// <param name="item">Instance of an object or derived class.</param>
		public void Add(IPXWorkWithInstanceElement item)
		{
			// The ItemAdded handler sets the item's Parent, or throws PatternInstanceException for
			// an unsupported type.
			m_Items.Add(item);
		}

		/// <summary>
		/// Creates and adds a new instance of <see cref="TransactionFormRowElement"/> to the column.
		/// </summary>
		public TransactionFormRowElement AddTransactionFormRow()
		{
			// Each factory creates the element with its default or named constructor, adds it, and
			// returns it for further setup. The parent link comes from the ItemAdded handler.
			TransactionFormRowElement transactionFormRowElement = new TransactionFormRowElement();
			m_Items.Add(transactionFormRowElement);
			return transactionFormRowElement;
		}

		private void Rows_ItemAdded(object sender, CollectionItemEventArgs<TransactionFormRowElement> e)
		{
			e.Data.Parent = this;
		}

		/// <summary>
		/// Creates and adds a new instance of <see cref="TransactionAttributeElement"/> to the column.
		/// </summary>
		public TransactionAttributeElement AddTransactionAttribute()
		{
			TransactionAttributeElement transactionAttributeElement = new TransactionAttributeElement();
			m_Items.Add(transactionAttributeElement);
			return transactionAttributeElement;
		}

		/// <summary>
		/// Creates and adds a new instance of <see cref="TransactionAttributeElement"/> with the specified name to the column.
		/// </summary>
		public TransactionAttributeElement AddTransactionAttribute(Artech.Genexus.Common.Objects.Attribute name)
		{
			// The argument is an attribute object, not a string, and it is passed straight to the
			// element's constructor.
			TransactionAttributeElement transactionAttributeElement = new TransactionAttributeElement(name);
			m_Items.Add(transactionAttributeElement);
			return transactionAttributeElement;
		}

		/// <summary>
		/// Finds a <see cref="TransactionAttributeElement"/> with the specified name.
		/// </summary>
		public TransactionAttributeElement FindTransactionAttribute(Artech.Genexus.Common.Objects.Attribute name)
		{
			// Searches a freshly filtered list, so each call walks all of Items. Names are
			// compared with ==.
			return Attributes.Find(transactionAttributeElement => transactionAttributeElement.Name == name);
		}

		private void Attributes_ItemAdded(object sender, CollectionItemEventArgs<TransactionAttributeElement> e)
		{
			e.Data.Parent = this;
		}

		/// <summary>
		/// Creates and adds a new instance of <see cref="VariableElement"/> to the column.
		/// </summary>
		public VariableElement AddVariable()
		{
			VariableElement variableElement = new VariableElement();
			m_Items.Add(variableElement);
			return variableElement;
		}

		/// <summary>
		/// Creates and adds a new instance of <see cref="VariableElement"/> with the specified name to the column.
		/// </summary>
		public VariableElement AddVariable(string name)
		{
			VariableElement variableElement = new VariableElement(name);
			m_Items.Add(variableElement);
			return variableElement;
		}

		/// <summary>
		/// Finds a <see cref="VariableElement"/> with the specified name.
		/// </summary>
		public VariableElement FindVariable(string name)
		{
			// Compares names with string ==, which is ordinal and case-sensitive.
			return Variables.Find(variableElement => variableElement.Name == name);
		}

		private void Variables_ItemAdded(object sender, CollectionItemEventArgs<VariableElement> e)
		{
			e.Data.Parent = this;
		}

		/// <summary>
		/// Creates and adds a new instance of <see cref="VariableReferenceElement"/> to the column.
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
		/// Creates and adds a new instance of <see cref="LabelElement"/> to the column.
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

		/// <summary>
		/// Creates and adds a new instance of <see cref="ActionElement"/> to the column.
		/// </summary>
		public ActionElement AddAction()
		{
			ActionElement actionElement = new ActionElement();
			m_Items.Add(actionElement);
			return actionElement;
		}

		/// <summary>
		/// Creates and adds a new instance of <see cref="ActionElement"/> with the specified name to the column.
		/// </summary>
		public ActionElement AddAction(string name)
		{
			ActionElement actionElement = new ActionElement(name);
			m_Items.Add(actionElement);
			return actionElement;
		}

		/// <summary>
		/// Finds a <see cref="ActionElement"/> with the specified name.
		/// </summary>
		public ActionElement FindAction(string name)
		{
			return Actions.Find(actionElement => actionElement.Name == name);
		}

		private void Actions_ItemAdded(object sender, CollectionItemEventArgs<ActionElement> e)
		{
			e.Data.Parent = this;
		}

		/// <summary>
		/// Creates and adds a new instance of <see cref="ActionReferenceElement"/> to the column.
		/// </summary>
		public ActionReferenceElement AddActionReference()
		{
			ActionReferenceElement actionReferenceElement = new ActionReferenceElement();
			m_Items.Add(actionReferenceElement);
			return actionReferenceElement;
		}

		/// <summary>
		/// Creates and adds a new instance of <see cref="ActionReferenceElement"/> with the specified name to the column.
		/// </summary>
		public ActionReferenceElement AddActionReference(string name)
		{
			ActionReferenceElement actionReferenceElement = new ActionReferenceElement(name);
			m_Items.Add(actionReferenceElement);
			return actionReferenceElement;
		}

		/// <summary>
		/// Finds a <see cref="ActionReferenceElement"/> with the specified name.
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
		/// Creates and adds a new instance of <see cref="TransactionFormRectangleElement"/> to the column.
		/// </summary>
		public TransactionFormRectangleElement AddTransactionFormRectangle()
		{
			TransactionFormRectangleElement transactionFormRectangleElement = new TransactionFormRectangleElement();
			m_Items.Add(transactionFormRectangleElement);
			return transactionFormRectangleElement;
		}

		private void Rectangles_ItemAdded(object sender, CollectionItemEventArgs<TransactionFormRectangleElement> e)
		{
			e.Data.Parent = this;
		}

		/// <summary>
		/// Creates and adds a new instance of <see cref="TransactionFormGridElement"/> to the column.
		/// </summary>
		public TransactionFormGridElement AddTransactionFormGrid()
		{
			TransactionFormGridElement transactionFormGridElement = new TransactionFormGridElement();
			m_Items.Add(transactionFormGridElement);
			return transactionFormGridElement;
		}

		private void Grids_ItemAdded(object sender, CollectionItemEventArgs<TransactionFormGridElement> e)
		{
			e.Data.Parent = this;
		}

		/// <summary>
		/// Content goes into the documentation block, not into Items. It therefore does not appear
		/// in enumeration, the typed lists or the Items handler.
		/// </summary>
		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement documentationElement = new DocumentationContentElement();
			m_Documentation.Add(documentationElement);
			return documentationElement;
		}

		/// <summary>
		/// Sets the parent on the first matching type in this chain, so for related types the order
		/// of the checks decides which branch runs. Any type outside the nine supported ones throws
		/// PatternInstanceException.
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
				// The message names both the runtime type of the added object and the concrete
				// column type.
				throw new PatternInstanceException(string.Format("An object of an unexpected type {0} was added as child of {1}.", e.Data.GetType(), this.GetType()));
			}
		}

		/// <summary>
		/// The element must not be null. InternalPath is copied before the type check, so a wrongly
		/// typed element still updates it before the exception is thrown.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			if (element == null) throw new ArgumentNullException("element");
			InternalPath = element.InternalPath;
			if (element.Type != "TransactionFormColumn") 
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "TransactionFormColumn"));

			// Called only after the type check passes, so a rejected element leaves the existing
			// children and documentation untouched.
			Initialize();

			m_ElementName = element.Name;
			// Writes the fields directly instead of using the Width setter, which would always
			// clear the default flag. The saved default state is kept as loaded.
			m_Width = element.Attributes.GetPropertyValue<string>("width");
			m_IsWidthDefault = element.Attributes.IsPropertyDefault("width");

			// Children are rebuilt in document order. Each one is loaded first and then added, so
			// its Parent is set by the handler. Names not listed below are skipped without error.
			foreach (PatternInstanceElement child in element.Children)
			{
				switch (child.Name)
				{
					case "row":
						TransactionFormRowElement row = new TransactionFormRowElement();
						row.LoadFrom(child);
						this.Add(row);
						break;
					case "attribute":
						TransactionAttributeElement attribute = new TransactionAttributeElement();
						attribute.LoadFrom(child);
						this.Add(attribute);
						break;
					case "variable":
						VariableElement variable = new VariableElement();
						variable.LoadFrom(child);
						this.Add(variable);
						break;
					case "variableReference":
						VariableReferenceElement variableReference = new VariableReferenceElement();
						variableReference.LoadFrom(child);
						this.Add(variableReference);
						break;
					case "label":
						LabelElement label = new LabelElement();
						label.LoadFrom(child);
						this.Add(label);
						break;
					case "action":
						ActionElement action = new ActionElement();
						action.LoadFrom(child);
						this.Add(action);
						break;
					case "actionReference":
						ActionReferenceElement actionReference = new ActionReferenceElement();
						actionReference.LoadFrom(child);
						this.Add(actionReference);
						break;
					case "rectangle":
						TransactionFormRectangleElement rectangle = new TransactionFormRectangleElement();
						rectangle.LoadFrom(child);
						this.Add(rectangle);
						break;
					case "grid":
						TransactionFormGridElement grid = new TransactionFormGridElement();
						grid.LoadFrom(child);
						this.Add(grid);
						break;
					// Every sub-child becomes a content entry, whatever its name. Several
					// documentation nodes would all append to the same block.
					case "documentation":
						foreach (PatternInstanceElement subChild in child.Children)
						{
							DocumentationContentElement documentationElement = new DocumentationContentElement();
							documentationElement.LoadFrom(subChild);
							this.Documentation.Add(documentationElement);
						}
						break;
					default:
						break;
				}
			}
		}

		/// <summary>
		/// The target must be non-null and of type "TransactionFormColumn". It is initialized, then
		/// the serializing flag is set without notification for the duration of the write. The
		/// reset at the end runs only if every step before it completes.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null) throw new ArgumentNullException("element");
			if (element.Type != "TransactionFormColumn")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "TransactionFormColumn"));

			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			// The width is written only when it was explicitly set and is not null. A default
			// width leaves the attribute absent, so the pattern computes it at run time.
			SaveAttribute(element, "width", m_Width, m_IsWidthDefault);
			if (m_Documentation != null)
			{
				// The "documentation" node is created only when there is content. With zero
				// entries the loop below never runs, so the indexer lookup on
				// Children["documentation"] is never reached.
				if (m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}
				foreach (DocumentationContentElement x in m_Documentation)
				{
					// Each content entry is written as a "content" node, in order, under the
					// single documentation node.
					PatternInstanceElement patternInstanceElement = element.Children["documentation"].Children.AddNewElement("content");
					x.SaveTo(patternInstanceElement);
				}
			}
			// Children are written in Items order, with the same node names LoadFrom dispatches
			// on, so a save followed by a load keeps both order and types.
			foreach (IPXWorkWithInstanceElement elementItem in Items)
			{
				if (elementItem is TransactionFormRowElement)
				{
					PatternInstanceElement patternInstanceElement = element.Children.AddNewElement("row");
					((TransactionFormRowElement)elementItem).SaveTo(patternInstanceElement);
				}
				else if (elementItem is TransactionAttributeElement)
				{
					PatternInstanceElement patternInstanceElement = element.Children.AddNewElement("attribute");
					((TransactionAttributeElement)elementItem).SaveTo(patternInstanceElement);
				}
				else if (elementItem is VariableElement)
				{
					PatternInstanceElement patternInstanceElement = element.Children.AddNewElement("variable");
					((VariableElement)elementItem).SaveTo(patternInstanceElement);
				}
				else if (elementItem is VariableReferenceElement)
				{
					PatternInstanceElement patternInstanceElement = element.Children.AddNewElement("variableReference");
					((VariableReferenceElement)elementItem).SaveTo(patternInstanceElement);
				}
				else if (elementItem is LabelElement)
				{
					PatternInstanceElement patternInstanceElement = element.Children.AddNewElement("label");
					((LabelElement)elementItem).SaveTo(patternInstanceElement);
				}
				else if (elementItem is ActionElement)
				{
					PatternInstanceElement patternInstanceElement = element.Children.AddNewElement("action");
					((ActionElement)elementItem).SaveTo(patternInstanceElement);
				}
				else if (elementItem is ActionReferenceElement)
				{
					PatternInstanceElement patternInstanceElement = element.Children.AddNewElement("actionReference");
					((ActionReferenceElement)elementItem).SaveTo(patternInstanceElement);
				}
				else if (elementItem is TransactionFormRectangleElement)
				{
					PatternInstanceElement patternInstanceElement = element.Children.AddNewElement("rectangle");
					((TransactionFormRectangleElement)elementItem).SaveTo(patternInstanceElement);
				}
				else if (elementItem is TransactionFormGridElement)
				{
					PatternInstanceElement patternInstanceElement = element.Children.AddNewElement("grid");
					((TransactionFormGridElement)elementItem).SaveTo(patternInstanceElement);
				}
			}

			// Refreshes InternalPath from the element that was just written.
			this.InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Skips the attribute when the value is still default or null. Otherwise it assigns
		/// through the attribute indexer.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}

		/// <summary>
		/// Creates a deep copy of the current instance.
		/// </summary>
		public TransactionFormColumnElement Clone()
		{
			// The clone gets its width through the setter, so it is always marked non-default. A
			// column whose width was never set produces a clone that saves width="". The name,
			// InternalPath and Parent are not copied: the clone starts as "<Unknown>" with no
			// parent.
			TransactionFormColumnElement clone = new TransactionFormColumnElement();
			clone.Width = Width;

			// Documentation entries are cloned one by one into the clone's own documentation
			// block.
			foreach (DocumentationContentElement documentation in Documentation)
			{
				clone.Documentation.Add(documentation.Clone());
			}

			// Each child is cloned through the interface and added to the clone. The ItemAdded
			// handler then makes the clone the child's parent.
			foreach (IPXWorkWithInstanceElement element in this)
			{
				clone.Add(element.Clone());
			}

			return clone;
		}

		/// <summary>
		/// Explicit interface member that returns the same deep copy typed as the common element
		/// interface.
		/// </summary>
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			return this.Clone();
		}

		/// <summary>
		/// Resolves a path relative to this column and consumes the caller's list, removing one
		/// segment per level. An empty path returns the column itself. Otherwise the first segment
		/// is parsed into a child name and an index within that type's filtered list. For Items
		/// [label, grid, label, grid], a "grid" segment with index 1 selects Grids[1], which is the
		/// fourth item, and passes it the rest of the path.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
				return this;

			string name;
			int recordIndex;
			PXWorkWithInstance.ParseChildPath(path[0], out name, out recordIndex);
			path.RemoveAt(0);

			switch (name)
			{
				case "row":
					// An index outside the filtered list breaks out of the switch, which makes the
					// method return null instead of throwing.
					if (this.Rows != null && recordIndex >= 0 && recordIndex < this.Rows.Count)
					{
						return this.Rows[recordIndex].GetElement(path);
					}
					else
					{
						break;
					}
				case "attribute":
					if (this.Attributes != null && recordIndex >= 0 && recordIndex < this.Attributes.Count)
					{
						return this.Attributes[recordIndex].GetElement(path);
					}
					else
					{
						break;
					}
				case "variable":
					if (this.Variables != null && recordIndex >= 0 && recordIndex < this.Variables.Count)
					{
						return this.Variables[recordIndex].GetElement(path);
					}
					else
					{
						break;
					}
				case "variableReference":
					if (this.VariableReferences != null && recordIndex >= 0 && recordIndex < this.VariableReferences.Count)
					{
						return this.VariableReferences[recordIndex].GetElement(path);
					}
					else
					{
						break;
					}
				case "label":
					if (this.Labels != null && recordIndex >= 0 && recordIndex < this.Labels.Count)
					{
						return this.Labels[recordIndex].GetElement(path);
					}
					else
					{
						break;
					}
				case "action":
					if (this.Actions != null && recordIndex >= 0 && recordIndex < this.Actions.Count)
					{
						return this.Actions[recordIndex].GetElement(path);
					}
					else
					{
						break;
					}
				case "actionReference":
					if (this.ActionReferences != null && recordIndex >= 0 && recordIndex < this.ActionReferences.Count)
					{
						return this.ActionReferences[recordIndex].GetElement(path);
					}
					else
					{
						break;
					}
				case "rectangle":
					if (this.Rectangles != null && recordIndex >= 0 && recordIndex < this.Rectangles.Count)
					{
						return this.Rectangles[recordIndex].GetElement(path);
					}
					else
					{
						break;
					}
				case "grid":
					if (this.Grids != null && recordIndex >= 0 && recordIndex < this.Grids.Count)
					{
						return this.Grids[recordIndex].GetElement(path);
					}
					else
					{
						break;
					}
				// A path that ends at "documentation" returns the documentation block itself.
				// Otherwise the next segment must be "content", and its own index selects the
				// entry. Any other name throws, with both segment names joined by "/". The index
				// parsed from the "documentation" segment is not used.
				case "documentation":
					if (path.Count == 0)
					{
						return this.Documentation;
					}
					else
					{
						string name1;
						int recordIndex1;
						PXWorkWithInstance.ParseChildPath(path[0], out name1, out recordIndex1);
						if (name1 == "content")
						{
							path.RemoveAt(0);
							if (this.Documentation != null && recordIndex1 >= 0 && recordIndex1 < this.Documentation.Count)
							{
								return this.Documentation[recordIndex1].GetElement(path);
							}
							else
							{
								// A content index outside the documentation entries gives null,
								// matching the out-of-range behavior of the typed cases.
								return null;
							}
						}
						else
						{
							throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", name + "/" + name1, GetType()));
						}
					}
				default:
					// An unrecognized child name throws, unlike an out-of-range index, which only
					// yields null.
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", name, GetType()));
			}

			// Reached only through a break, that is, when a known child name has an index outside
			// its filtered list.
			return null;
		}

		public override string ToString()
		{
			// Returns the same fixed text for every column, whatever its contents.
			return "Column";
		}

		#endregion
		#region Fields
		/// <summary>
		/// Protected, unlike the other fields, so derived classes can reach the loaded element
		/// name.
		/// </summary>
		protected string m_ElementName;
		private string m_Width;
		/// <summary>
		/// True while the width has never been explicitly set or was loaded as default. SaveTo uses
		/// it to decide whether to write the width.
		/// </summary>
		private bool m_IsWidthDefault;
		private DocumentationElement m_Documentation;
		/// <summary>
		/// The single store for every child type. Its order is what the typed lists, saving,
		/// cloning and path indexes all follow.
		/// </summary>
		private BaseCollection<IPXWorkWithInstanceElement> m_Items;
		private TransactionFormColumnsElement m_Parent;
		private string m_InternalPath;
		#endregion
	}
}
