/*
 * Models one column of a parameter-request layout as a node in a tree of pattern-instance
 * elements. Rows, attributes, variables, labels, actions, nested column sets and rectangles all
 * live in one ordered item list, and the typed collection properties filter that list on every
 * read. Adding through that list fires a handler that makes this column the child's parent and
 * rejects any other type. LoadFrom and SaveTo map the node to and from a "Column"
 * PatternInstanceElement, and GetElement resolves a path of child segments down the tree. Each
 * setter marks its value as explicitly set, and only explicitly set values are written back on
 * save.
 */
using System.Collections;
using System.Collections.Generic;
using Artech.Genexus.Common.Objects;
using XmlPropertiesCore = Artech.Common.Properties;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using System;
using Artech.Common.Collections;
namespace SyriVia.Patterns.PXParameterRequest
{
	public class ColumnElement : IEnumerable<IPXParameterRequestInstanceElement>, IPXParameterRequestInstanceElement
	{
		#region "Members"

		/// <summary>
		/// Holds the name of the source element after LoadFrom; it stays "&lt;Unknown&gt;" on a
		/// column built in code.
		/// </summary>
		protected string m_ElementName;
		private string m_Width;
		/// <summary>
		/// Each Is...Default flag pairs with the value field above it. It is true until a setter
		/// runs or LoadFrom finds an explicit value, and SaveAttribute writes the value only when
		/// its flag is false.
		/// </summary>
		private Boolean m_IsWidthDefault;
		private Boolean m_Maximized;
		private Boolean m_IsMaximizedDefault;
		private string m_ColumnsStyle;
		private Boolean m_IsColumnsStyleDefault;
		private string m_RowsStyle;
		private Boolean m_IsRowsStyleDefault;
		private DocumentationElement m_Documentation;
		/// <summary>
		/// The single ordered store for every child kind. Keeping all kinds in one list preserves
		/// their interleaving, which SaveTo reproduces.
		/// </summary>
		private BaseCollection<IPXParameterRequestInstanceElement> m_Items;
		private ColumnsElement m_Parent;
		/// <summary>
		/// Records the path of the PatternInstanceElement this column was last loaded from or saved
		/// to.
		/// </summary>
		private string m_InternalPath;


		#endregion
		#region "Instantiation"
		public ColumnElement()
		{
			this.Initialize();
		}

		/// <summary>
		/// Resets every value to its default and replaces the child list and documentation with
		/// empty ones. It leaves Parent and InternalPath untouched, so LoadFrom can set the path
		/// first and still call this afterwards.
		/// </summary>
		public void Initialize()
		{
			this.m_ElementName = "<Unknown>";

			this.m_Width = "";
			this.m_IsWidthDefault = true;
			this.m_Maximized = false;
			this.m_IsMaximizedDefault = true;
			this.m_ColumnsStyle = "";
			this.m_IsColumnsStyleDefault = true;
			this.m_RowsStyle = "";
			this.m_IsRowsStyleDefault = true;
			this.m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
			// A new collection needs its ItemAdded handler subscribed again, otherwise added
			// children would get no parent and no type check.
			this.m_Items = new BaseCollection<IPXParameterRequestInstanceElement>();
			this.m_Items.ItemAdded += Items_ItemAdded;
		}

		#endregion
		#region "General Interface"
		/// <summary>
		/// Found by walking up the parent chain, so Parent must be assigned before this is read.
		/// </summary>
		public PXParameterRequestInstance Instance
		{
			get
			{
				return ((IPXParameterRequestInstanceElement)this.Parent).Instance;
			}

		}

		public ColumnsElement Parent
		{
			get
			{
				return this.m_Parent;
			}

			internal set
			{
				this.m_Parent = value;
			}

		}

		IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Parent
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
				return this.m_ElementName;
			}

		}

		/// <summary>
		/// Assigning any value, even an empty string, clears the default flag, so the value is then
		/// written on save.
		/// </summary>
		public string Width
		{
			get
			{
				return this.m_Width;
			}

			set
			{
				this.m_Width = value;
				this.m_IsWidthDefault = false;
			}
		}

		public Boolean Maximized
		{
			get
			{
				return this.m_Maximized;
			}

			set
			{
				this.m_Maximized = value;
				this.m_IsMaximizedDefault = false;
			}
		}

		public string ColumnsStyle
		{
			get
			{
				return this.m_ColumnsStyle;
			}

			set
			{
				this.m_ColumnsStyle = value;
				this.m_IsColumnsStyleDefault = false;
			}
		}

		public string RowsStyle
		{
			get
			{
				return this.m_RowsStyle;
			}

			set
			{
				this.m_RowsStyle = value;
				this.m_IsRowsStyleDefault = false;
			}
		}
		#endregion
		#region "Section"
		#region "Section Properties"
		/// <summary>
		/// Builds a fresh read-only collection on every read by filtering Items, so the result is a
		/// snapshot and adding to the column does not change it. The same holds for the other typed
		/// properties below.
		/// </summary>
		public IBaseCollection<RowElement> Rows
		{
			get
			{
				IBaseCollection<RowElement> elements = new BaseCollection<RowElement>();
				foreach (IPXParameterRequestInstanceElement element in m_Items)
				{
					if (element is RowElement)
					{
						elements.Add((RowElement)element);
					}
				}
				return elements.AsReadOnly();
			}

		}
		public IBaseCollection<AttributeElement> Attributes
		{
			get
			{
				IBaseCollection<AttributeElement> elements = new BaseCollection<AttributeElement>();
				foreach (IPXParameterRequestInstanceElement element in m_Items)
				{
					if (element is AttributeElement)
					{
						elements.Add((AttributeElement)element);
					}
				}
				return elements.AsReadOnly();
			}

		}
		public IBaseCollection<VariableElement> Variables
		{
			get
			{
				IBaseCollection<VariableElement> elements = new BaseCollection<VariableElement>();
				foreach (IPXParameterRequestInstanceElement element in m_Items)
				{
					if (element is VariableElement)
					{
						elements.Add((VariableElement)element);
					}
				}
				return elements.AsReadOnly();
			}

		}
		public IBaseCollection<VariableReferenceElement> VariableReferences
		{
			get
			{
				IBaseCollection<VariableReferenceElement> elements = new BaseCollection<VariableReferenceElement>();
				foreach (IPXParameterRequestInstanceElement element in m_Items)
				{
					if (element is VariableReferenceElement)
					{
						elements.Add((VariableReferenceElement)element);
					}
				}
				return elements.AsReadOnly();
			}

		}
		public IBaseCollection<LabelElement> Labels
		{
			get
			{
				IBaseCollection<LabelElement> elements = new BaseCollection<LabelElement>();
				foreach (IPXParameterRequestInstanceElement element in m_Items)
				{
					if (element is LabelElement)
					{
						elements.Add((LabelElement)element);
					}
				}
				return elements.AsReadOnly();
			}

		}
		public IBaseCollection<ActionElement> Actions
		{
			get
			{
				IBaseCollection<ActionElement> elements = new BaseCollection<ActionElement>();
				foreach (IPXParameterRequestInstanceElement element in m_Items)
				{
					if (element is ActionElement)
					{
						elements.Add((ActionElement)element);
					}
				}
				return elements.AsReadOnly();
			}

		}
		public IBaseCollection<ActionReferenceElement> ActionReferences
		{
			get
			{
				IBaseCollection<ActionReferenceElement> elements = new BaseCollection<ActionReferenceElement>();
				foreach (IPXParameterRequestInstanceElement element in m_Items)
				{
					if (element is ActionReferenceElement)
					{
						elements.Add((ActionReferenceElement)element);
					}
				}
				return elements.AsReadOnly();
			}

		}
		public IBaseCollection<ColumnsElement> Columns
		{
			get
			{
				IBaseCollection<ColumnsElement> elements = new BaseCollection<ColumnsElement>();
				foreach (IPXParameterRequestInstanceElement element in m_Items)
				{
					if (element is ColumnsElement)
					{
						elements.Add((ColumnsElement)element);
					}
				}
				return elements.AsReadOnly();
			}

		}
		public IBaseCollection<RectangleElement> Rectangles
		{
			get
			{
				IBaseCollection<RectangleElement> elements = new BaseCollection<RectangleElement>();
				foreach (IPXParameterRequestInstanceElement element in m_Items)
				{
					if (element is RectangleElement)
					{
						elements.Add((RectangleElement)element);
					}
				}
				return elements.AsReadOnly();
			}

		}
		public DocumentationElement Documentation
		{
			get
			{
				return this.m_Documentation;
			}

		}

		/// <summary>
		/// Returns the live collection, not a copy; Add calls on it still go through
		/// Items_ItemAdded.
		/// </summary>
		public IBaseCollection<IPXParameterRequestInstanceElement> Items
		{
			get
			{
				return this.m_Items;
			}

		}
		#endregion
		#region "Section Methods"
		public IEnumerator<IPXParameterRequestInstanceElement> GetEnumerator()
		{
			return m_Items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return m_Items.GetEnumerator();
		}

		/// <summary>
		/// Accepts any element type; Items_ItemAdded sets the parent or throws for a type this
		/// column does not hold.
		/// </summary>
		public void Add(IPXParameterRequestInstanceElement item)
		{
			this.m_Items.Add(item);
		}

		/// <summary>
		/// The typed Add methods create the child and add it to Items, which makes this column the
		/// child's parent through Items_ItemAdded.
		/// </summary>
		public RowElement AddRow()
		{
			RowElement element = new RowElement();
			this.m_Items.Add(element);
			return element;
		}
		private void Rows_ItemAdded(object sender, CollectionItemEventArgs<RowElement> e)
		{
			e.Data.Parent = this;
		}

		public AttributeElement AddAttribute()
		{
			AttributeElement element = new AttributeElement();
			this.m_Items.Add(element);
			return element;
		}

		public AttributeElement AddAttribute(Artech.Genexus.Common.Objects.Attribute name)
		{
			AttributeElement element = new AttributeElement(name);
			this.m_Items.Add(element);
			return element;
		}

		/// <summary>
		/// Returns the first attribute element whose Name matches. The casts make == resolve on the
		/// KBObject type for both operands.
		/// </summary>
		public AttributeElement FindAttribute(Artech.Genexus.Common.Objects.Attribute name)
		{
			return Attributes.Find((attributeElement) => ((Artech.Architecture.Common.Objects.KBObject)attributeElement.Name == (Artech.Architecture.Common.Objects.KBObject)name));
		}

		private void Attributes_ItemAdded(object sender, CollectionItemEventArgs<AttributeElement> e)
		{
			e.Data.Parent = this;
		}

		public VariableElement AddVariable()
		{
			VariableElement element = new VariableElement();
			this.m_Items.Add(element);
			return element;
		}

		public VariableElement AddVariable(string name)
		{
			VariableElement element = new VariableElement(name);
			this.m_Items.Add(element);
			return element;
		}

		/// <summary>
		/// Name comparison uses string ==, so it is case-sensitive and ordinal.
		/// </summary>
		public VariableElement FindVariable(string name)
		{
			return Variables.Find((variableElement) => (variableElement.Name == name));
		}

		private void Variables_ItemAdded(object sender, CollectionItemEventArgs<VariableElement> e)
		{
			e.Data.Parent = this;
		}

		public VariableReferenceElement AddVariableReference()
		{
			VariableReferenceElement element = new VariableReferenceElement();
			this.m_Items.Add(element);
			return element;
		}

		public VariableReferenceElement AddVariableReference(string name)
		{
			VariableReferenceElement element = new VariableReferenceElement(name);
			this.m_Items.Add(element);
			return element;
		}

		public VariableReferenceElement FindVariableReference(string name)
		{
			return VariableReferences.Find((variableReferenceElement) => (variableReferenceElement.Name == name));
		}

		private void VariableReferences_ItemAdded(object sender, CollectionItemEventArgs<VariableReferenceElement> e)
		{
			e.Data.Parent = this;
		}

		public LabelElement AddLabel()
		{
			LabelElement element = new LabelElement();
			this.m_Items.Add(element);
			return element;
		}
		private void Labels_ItemAdded(object sender, CollectionItemEventArgs<LabelElement> e)
		{
			e.Data.Parent = this;
		}

		public ActionElement AddAction()
		{
			ActionElement element = new ActionElement();
			this.m_Items.Add(element);
			return element;
		}

		public ActionElement AddAction(string name)
		{
			ActionElement element = new ActionElement(name);
			this.m_Items.Add(element);
			return element;
		}

		public ActionElement FindAction(string name)
		{
			return Actions.Find((actionElement) => (actionElement.Name == name));
		}

		private void Actions_ItemAdded(object sender, CollectionItemEventArgs<ActionElement> e)
		{
			e.Data.Parent = this;
		}

		public ActionReferenceElement AddActionReference()
		{
			ActionReferenceElement element = new ActionReferenceElement();
			this.m_Items.Add(element);
			return element;
		}

		public ActionReferenceElement AddActionReference(string name)
		{
			ActionReferenceElement element = new ActionReferenceElement(name);
			this.m_Items.Add(element);
			return element;
		}

		public ActionReferenceElement FindActionReference(string name)
		{
			return ActionReferences.Find((actionReferenceElement) => (actionReferenceElement.Name == name));
		}

		private void ActionReferences_ItemAdded(object sender, CollectionItemEventArgs<ActionReferenceElement> e)
		{
			e.Data.Parent = this;
		}

		public ColumnsElement AddColumns()
		{
			ColumnsElement element = new ColumnsElement();
			this.m_Items.Add(element);
			return element;
		}
		private void Columns_ItemAdded(object sender, CollectionItemEventArgs<ColumnsElement> e)
		{
			e.Data.Parent = this;
		}

		public RectangleElement AddRectangle()
		{
			RectangleElement element = new RectangleElement();
			this.m_Items.Add(element);
			return element;
		}
		private void Rectangles_ItemAdded(object sender, CollectionItemEventArgs<RectangleElement> e)
		{
			e.Data.Parent = this;
		}

		/// <summary>
		/// Goes to the documentation element rather than Items, so Items_ItemAdded does not run and
		/// the content receives no parent here.
		/// </summary>
		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement element = new DocumentationContentElement();
			this.Documentation.Add(element);
			return element;
		}
		/// <summary>
		/// Runs for each element added to Items and sets its Parent to this column, trying the
		/// types in the order listed and stopping at the first match. Any other type, such as a
		/// DocumentationContentElement passed to Add, raises a PatternInstanceException.
		/// </summary>
		private void Items_ItemAdded(object sender, CollectionItemEventArgs<IPXParameterRequestInstanceElement> e)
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
			throw new PatternInstanceException(String.Format("An object of an unexpected type {0} was added as child of {1}.", e.Data.GetType(), this.GetType()));
		}

		#endregion
		#endregion

		public string InternalPath
		{
			get
			{
				return this.m_InternalPath;
			}
			internal set
			{
				this.m_InternalPath = value;
			}

		}
		#region "Load & Save"
		/// <summary>
		/// Rebuilds this column from a pattern element of type "Column" and throws for null or for
		/// any other type. The path is recorded before the type check, so it is already updated
		/// when that check throws.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}
			this.InternalPath = element.InternalPath;
			if (element.Type != "Column")
			{
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Column"));
			}

			// Clears previous values and children so that loading twice does not duplicate items.
			this.Initialize();

			this.m_ElementName = element.Name;
			// Each value is read together with its default state. A property the stored element
			// left at default keeps that state, so a later save does not write it out.
			this.m_Width = ((XmlPropertiesCore.PropertiesObject)element.Attributes).GetPropertyValue<string>("width");
			this.m_IsWidthDefault = ((XmlPropertiesCore.PropertiesObject)element.Attributes).IsPropertyDefault("width");
			this.m_Maximized = ((XmlPropertiesCore.PropertiesObject)element.Attributes).GetPropertyValue<Boolean>("maximized");
			this.m_IsMaximizedDefault = ((XmlPropertiesCore.PropertiesObject)element.Attributes).IsPropertyDefault("maximized");
			this.m_ColumnsStyle = ((XmlPropertiesCore.PropertiesObject)element.Attributes).GetPropertyValue<string>("columnsStyle");
			this.m_IsColumnsStyleDefault = ((XmlPropertiesCore.PropertiesObject)element.Attributes).IsPropertyDefault("columnsStyle");
			this.m_RowsStyle = ((XmlPropertiesCore.PropertiesObject)element.Attributes).GetPropertyValue<string>("rowsStyle");
			this.m_IsRowsStyleDefault = ((XmlPropertiesCore.PropertiesObject)element.Attributes).IsPropertyDefault("rowsStyle");
			// Children are created in document order and added through Add, which sets their
			// parent. Child names not listed here are skipped without error.
			foreach (PatternInstanceElement childElement in element.Children)
			{
				string elementName = childElement.Name;
				switch (elementName)
				{
					case "row":
						RowElement newRow = new RowElement();
						newRow.LoadFrom(childElement);
						this.Add(newRow);
						break;
					case "attribute":
						AttributeElement newAttribute = new AttributeElement();
						newAttribute.LoadFrom(childElement);
						this.Add(newAttribute);
						break;
					case "variable":
						VariableElement newVariable = new VariableElement();
						newVariable.LoadFrom(childElement);
						this.Add(newVariable);
						break;
					case "variableReference":
						VariableReferenceElement newVariableReference = new VariableReferenceElement();
						newVariableReference.LoadFrom(childElement);
						this.Add(newVariableReference);
						break;
					case "label":
						LabelElement newLabel = new LabelElement();
						newLabel.LoadFrom(childElement);
						this.Add(newLabel);
						break;
					case "action":
						ActionElement newAction = new ActionElement();
						newAction.LoadFrom(childElement);
						this.Add(newAction);
						break;
					case "actionReference":
						ActionReferenceElement newActionReference = new ActionReferenceElement();
						newActionReference.LoadFrom(childElement);
						this.Add(newActionReference);
						break;
					case "columns":
						ColumnsElement newColumns = new ColumnsElement();
						newColumns.LoadFrom(childElement);
						this.Add(newColumns);
						break;
					case "rectangle":
						RectangleElement newRectangle = new RectangleElement();
						newRectangle.LoadFrom(childElement);
						this.Add(newRectangle);
						break;
					// Every child of the documentation node is loaded as documentation content,
					// whatever its name.
					case "documentation":
						foreach (PatternInstanceElement el in childElement.Children)
						{
							DocumentationContentElement docContent = new DocumentationContentElement();
							docContent.LoadFrom(el);
							this.Documentation.Add(docContent);
						}
						break;
				}
			}
		}

		/// <summary>
		/// Writes this column into an element of type "Column", clearing the target first, so the
		/// element afterwards holds only what is written here. The flag set next stays on the
		/// attributes while children are written and is reset at the end.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}
			if (element.Type != "Column")
			{
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Column"));
			}

			element.Initialize();
			((XmlPropertiesCore.PropertiesObject)element.Attributes).SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			this.SaveAttribute(element, "width", this.m_Width, this.m_IsWidthDefault);
			this.SaveAttribute(element, "maximized", this.m_Maximized, this.m_IsMaximizedDefault);
			this.SaveAttribute(element, "columnsStyle", this.m_ColumnsStyle, this.m_IsColumnsStyleDefault);
			this.SaveAttribute(element, "rowsStyle", this.m_RowsStyle, this.m_IsRowsStyleDefault);
			// The "documentation" node is created only when there is content. The loop then looks
			// it up by name for each entry, so with zero entries no lookup happens.
			if (this.m_Documentation != null)
			{
				if (this.m_Documentation.Count > 0)
				{
					PatternInstanceElement gridElement = element.Children.AddNewElement("documentation");
				}
				foreach (DocumentationContentElement el in Documentation)
				{
					PatternInstanceElement childElement = element.Children["documentation"].Children.AddNewElement("content");
					el.SaveTo(childElement);
				}
			}
			PatternInstanceElement newRow, newAttribute, newVariable, newVariableReference, newLabel, newAction, newActionReference, newColumns, newRectangle;
			// Children are written in Items order under the node names LoadFrom expects, so a save
			// followed by a load keeps both the kinds and their interleaving.
			foreach (IPXParameterRequestInstanceElement childElement in this.m_Items)
			{
				if (childElement is RowElement)
				{
					newRow = element.Children.AddNewElement("row");
					((RowElement)childElement).SaveTo(newRow);
				}
				else if (childElement is AttributeElement)
				{
					newAttribute = element.Children.AddNewElement("attribute");
					((AttributeElement)childElement).SaveTo(newAttribute);
				}
				else if (childElement is VariableElement)
				{
					newVariable = element.Children.AddNewElement("variable");
					((VariableElement)childElement).SaveTo(newVariable);
				}
				else if (childElement is VariableReferenceElement)
				{
					newVariableReference = element.Children.AddNewElement("variableReference");
					((VariableReferenceElement)childElement).SaveTo(newVariableReference);
				}
				else if (childElement is LabelElement)
				{
					newLabel = element.Children.AddNewElement("label");
					((LabelElement)childElement).SaveTo(newLabel);
				}
				else if (childElement is ActionElement)
				{
					newAction = element.Children.AddNewElement("action");
					((ActionElement)childElement).SaveTo(newAction);
				}
				else if (childElement is ActionReferenceElement)
				{
					newActionReference = element.Children.AddNewElement("actionReference");
					((ActionReferenceElement)childElement).SaveTo(newActionReference);
				}
				else if (childElement is ColumnsElement)
				{
					newColumns = element.Children.AddNewElement("columns");
					((ColumnsElement)childElement).SaveTo(newColumns);
				}
				else if (childElement is RectangleElement)
				{
					newRectangle = element.Children.AddNewElement("rectangle");
					((RectangleElement)childElement).SaveTo(newRectangle);
				}
			}
			// The path is taken after all children are written, so it reflects the element that
			// was just filled.
			this.InternalPath = element.InternalPath;
			((XmlPropertiesCore.PropertiesObject)element.Attributes).SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Writes a value only when it was explicitly set and is not null. Omitted values come back
		/// as default on load.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, Boolean isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				((XmlPropertiesCore.PropertiesObject)element.Attributes)[attName] = attValue;
			}
		}

		#endregion
		#region "Comparison"
		/// <summary>
		/// Copies the four values and deep-copies documentation and children; Add makes each cloned
		/// child a child of the clone. Assigning through the setters marks all four values as
		/// non-default on the clone, so SaveTo writes them even where the source left them default.
		/// ElementName, Parent and InternalPath are not copied.
		/// </summary>
		public ColumnElement Clone()
		{
			ColumnElement clone = new ColumnElement();
			clone.Width = this.Width;
			clone.Maximized = this.Maximized;
			clone.ColumnsStyle = this.ColumnsStyle;
			clone.RowsStyle = this.RowsStyle;
			foreach (DocumentationContentElement child in this.Documentation)
				clone.Documentation.Add(child.Clone());
			foreach (IPXParameterRequestInstanceElement child in this)
				clone.Add(child.Clone());
			return clone;
		}

		IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Clone()
		{
			return this.Clone();
		}

		#endregion

		#region "Pattern Parts Retrieval"
		/// <summary>
		/// Resolves a path one segment at a time and consumes the caller's list as it goes. With no
		/// segments left, the answer is this column.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}
			var element = default(string);
			var index = default(int);
			// Splits the first segment into a child kind and an index, which counts only children
			// of that kind. For example, with items [attribute, row, row], kind "row" with index 1
			// selects the third item in Items.
			PXParameterRequestInstance.ParseChildPath(path[0], out element, out index);
			path.RemoveAt(0);
			switch (element)
			{
				case "row":
					// An index outside the filtered collection falls through to the final return
					// null, so a bad index yields null rather than an exception.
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
				case "columns":
					if (this.Columns != null && index >= 0 && index < this.Columns.Count)
					{
						return this.Columns[index].GetElement(path);
					}
					break;
				case "rectangle":
					if (this.Rectangles != null && index >= 0 && index < this.Rectangles.Count)
					{
						return this.Rectangles[index].GetElement(path);
					}
					break;
				// A documentation segment alone returns the documentation element. A further
				// segment must name "content" and indexes into the documentation entries; any
				// other name throws.
				case "documentation":
					if (path.Count == 0)
						return this.Documentation;
					else
					{
						var docElement = default(string);
						PXParameterRequestInstance.ParseChildPath(path[0], out docElement, out index);
						if (docElement != "content")
							throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", (element + "/" + docElement), this.GetType()));
						path.RemoveAt(0);
						if (this.Documentation != null && index >= 0 && index < this.Documentation.Count)
						{
							return this.Documentation[index].GetElement(path);
						}
					}
					break;
				// An unknown child kind throws, unlike an out-of-range index, which returns null.
				default:
					throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", element, this.GetType()));
			}
			return null;
		}


		#endregion
		/// <summary>
		/// Returns the fixed label "Column", whatever the column's values or children.
		/// </summary>
		public override string ToString()
		{
			return "Column";
		}
	}
}
