/*
 * Models one "Attributes" node of a pattern instance as an ordered, mixed list of child elements
 * of ten kinds, plus a separate documentation block, and converts it to and from a
 * PatternInstanceElement. LoadFrom resets the object, reads three optional string values with
 * their is-default flags, and rebuilds the child list in document order. SaveTo writes the same
 * data back in stored order, so a load followed by a save keeps the interleaving of children. Each
 * child added to the list gets this object as its Parent through the list's ItemAdded handler.
 * Typed views such as Rows or Actions are filtered copies rebuilt on every read, and GetElement
 * walks a path of child segments through them to reach a nested element.
 */
using System;
using System.Collections.Generic;
using Artech.Genexus;
using Artech.Genexus.Common.Objects;
using Artech.Architecture.Common;
using Artech.Architecture.Common.Objects;
using Artech.Common.Collections;
using Artech.Common.Diagnostics;
using Artech.Common.Properties;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Udm.Framework;

namespace SyriVia.Patterns.PXParameterRequest
{
	public class AttributesElement : IEnumerable<IPXParameterRequestInstanceElement>, IPXParameterRequestInstanceElement
	{
		/// <summary>
		/// Name the node had in the pattern instance XML; it stays "&lt;Unknown&gt;" for objects
		/// built in code, since only LoadFrom assigns it.
		/// </summary>
		protected string m_ElementName;

		/// <summary>
		/// Each style value is paired with a flag that tells whether it still holds the default. A
		/// setter clears the flag, LoadFrom copies the flag from the source, and SaveAttribute
		/// writes the value only when the flag is false.
		/// </summary>
		private string m_Height;
		private bool m_IsHeightDefault;

		private string m_ColumnsStyle;
		private bool m_IsColumnsStyleDefault;

		private string m_RowsStyle;
		private bool m_IsRowsStyleDefault;
		private DocumentationElement m_Documentation;

		/// <summary>
		/// Single ordered store for every child kind; the typed properties below are filtered from
		/// it, and its ItemAdded event is wired to Items_ItemAdded in Initialize.
		/// </summary>
		private BaseCollection<IPXParameterRequestInstanceElement> m_Items;

		/// <summary>
		/// Assigned from outside this class through the internal setter; Instance depends on it
		/// being non-null.
		/// </summary>
		private LayoutElement m_Parent;

		/// <summary>
		/// Location reported by the PatternInstanceElement this node was last loaded from or saved
		/// to; null on a fresh object until one of those runs.
		/// </summary>
		private string m_InternalPath;

		/// <summary>
		/// Starts in the same state LoadFrom begins from: no children, empty documentation and all
		/// three style values at their defaults.
		/// </summary>
		public AttributesElement()
		{
			Initialize();
		}

		/// <summary>
		/// Resets every field except Parent and InternalPath and builds a new child collection, so
		/// earlier children and documentation are dropped. The handler is attached to each new
		/// collection, because the old subscription stays on the discarded one.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";

			m_Height = "";
			m_IsHeightDefault = true;

			m_ColumnsStyle = "";
			m_IsColumnsStyleDefault = true;

			m_RowsStyle = "";
			m_IsRowsStyleDefault = true;

			// The documentation block is kept apart from m_Items, so it never appears in
			// enumeration, in the typed views or in the ten-kind type checks.
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";

			m_Items = new BaseCollection<IPXParameterRequestInstanceElement>();
			m_Items.ItemAdded += new EventHandler<CollectionItemEventArgs<IPXParameterRequestInstanceElement>>(Items_ItemAdded);
		}

		/// <summary>
		/// Resolved through the parent chain; reading it before Parent is assigned throws a
		/// NullReferenceException.
		/// </summary>
		public PXParameterRequestInstance Instance
		{
			get { return Parent.Instance; }
		}

		public LayoutElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		/// <summary>
		/// Exposes the LayoutElement parent through the interface, so generic code can walk upward
		/// without knowing the concrete type.
		/// </summary>
		IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Parent
		{
			get { return Parent; }
		}

		/// <summary>
		/// Gets the name of this element, as defined in the pattern instance XML.
		/// </summary>
		internal string ElementName
		{
			get { return m_ElementName; }
		}

		/// <summary>
		/// Assigning any value, even "", marks the height as explicitly set, so SaveTo writes it.
		/// Assigning null also clears the flag, but SaveAttribute then skips the null value.
		/// </summary>
		public string Height
		{
			get { return m_Height; }
			set { m_Height = value; m_IsHeightDefault = false; }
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

		/// <summary>
		/// Builds a fresh list on every read by scanning all of m_Items for RowElement entries,
		/// keeping their relative order. The result is read-only and does not follow later adds.
		/// The typed properties below work the same way for their own kind.
		/// </summary>
		public IBaseCollection<RowElement> Rows
		{
			get
			{
				BaseCollection<RowElement> result = new BaseCollection<RowElement>();

				foreach (IPXParameterRequestInstanceElement item in m_Items)
					if (item is RowElement) result.Add((RowElement)item);

				return result.AsReadOnly();
			}
		}

		public IBaseCollection<AttributeElement> Attributes
		{
			get
			{
				BaseCollection<AttributeElement> result = new BaseCollection<AttributeElement>();

				foreach (IPXParameterRequestInstanceElement item in m_Items)
					if (item is AttributeElement) result.Add((AttributeElement)item);

				return result.AsReadOnly();
			}
		}

		public IBaseCollection<VariableElement> Variables
		{
			get
			{
				BaseCollection<VariableElement> result = new BaseCollection<VariableElement>();

				foreach (IPXParameterRequestInstanceElement item in m_Items)
					if (item is VariableElement) result.Add((VariableElement)item);

				return result.AsReadOnly();
			}
		}

		public IBaseCollection<VariableReferenceElement> VariableReferences
		{
			get
			{
				BaseCollection<VariableReferenceElement> result = new BaseCollection<VariableReferenceElement>();

				foreach (IPXParameterRequestInstanceElement item in m_Items)
					if (item is VariableReferenceElement) result.Add((VariableReferenceElement)item);

				return result.AsReadOnly();
			}
		}

		public IBaseCollection<ColumnsElement> Columns
		{
			get
			{
				BaseCollection<ColumnsElement> result = new BaseCollection<ColumnsElement>();

				foreach (IPXParameterRequestInstanceElement item in m_Items)
					if (item is ColumnsElement) result.Add((ColumnsElement)item);

				return result.AsReadOnly();
			}
		}

		public IBaseCollection<LabelElement> Labels
		{
			get
			{
				BaseCollection<LabelElement> result = new BaseCollection<LabelElement>();

				foreach (IPXParameterRequestInstanceElement item in m_Items)
					if (item is LabelElement) result.Add((LabelElement)item);

				return result.AsReadOnly();
			}
		}

		public IBaseCollection<ActionElement> Actions
		{
			get
			{
				BaseCollection<ActionElement> result = new BaseCollection<ActionElement>();

				foreach (IPXParameterRequestInstanceElement item in m_Items)
					if (item is ActionElement) result.Add((ActionElement)item);

				return result.AsReadOnly();
			}
		}

		public IBaseCollection<ActionReferenceElement> ActionReferences
		{
			get
			{
				BaseCollection<ActionReferenceElement> result = new BaseCollection<ActionReferenceElement>();

				foreach (IPXParameterRequestInstanceElement item in m_Items)
					if (item is ActionReferenceElement) result.Add((ActionReferenceElement)item);

				return result.AsReadOnly();
			}
		}

		public IBaseCollection<RectangleElement> Rectangles
		{
			get
			{
				BaseCollection<RectangleElement> result = new BaseCollection<RectangleElement>();

				foreach (IPXParameterRequestInstanceElement item in m_Items)
					if (item is RectangleElement) result.Add((RectangleElement)item);

				return result.AsReadOnly();
			}
		}

		public IBaseCollection<UserControlElement> UserControls
		{
			get
			{
				BaseCollection<UserControlElement> result = new BaseCollection<UserControlElement>();

				foreach (IPXParameterRequestInstanceElement item in m_Items)
					if (item is UserControlElement) result.Add((UserControlElement)item);

				return result.AsReadOnly();
			}
		}

		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
		}

		/// <summary>
		/// Unfiltered live collection in insertion order; adding through it passes through the same
		/// ItemAdded handler as Add.
		/// </summary>
		public IBaseCollection<IPXParameterRequestInstanceElement> Items
		{
			get { return m_Items; }
		}

		#region Generic collection members

		/// <summary>
		/// Enumerates children of every kind in stored order, which lets foreach and Clone treat
		/// this object as its own child list.
		/// </summary>
		public IEnumerator<IPXParameterRequestInstanceElement> GetEnumerator()
		{
			return m_Items.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return ((System.Collections.IEnumerable)m_Items).GetEnumerator();
		}
		#endregion

		/// <summary>
		/// Accepts any element, but Items_ItemAdded rejects a type outside the ten supported kinds
		/// with a PatternInstanceException.
		/// </summary>
		public void Add(IPXParameterRequestInstanceElement item)
		{
			m_Items.Add(item);
		}

		/// <summary>
		/// The Add* factory methods create an element, append it at the end of m_Items and return
		/// it for the caller to fill in. The parent link comes from the ItemAdded handler, not from
		/// these methods.
		/// </summary>
		public RowElement AddRow()
		{
			RowElement item = new RowElement();
			m_Items.Add(item);

			return item;
		}

		private void Rows_ItemAdded(object sender, CollectionItemEventArgs<RowElement> e)
		{
			e.Data.Parent = this;
		}

		public AttributeElement AddAttribute()
		{
			AttributeElement item = new AttributeElement();
			m_Items.Add(item);

			return item;
		}

		public AttributeElement AddAttribute(Artech.Genexus.Common.Objects.Attribute name)
		{
			AttributeElement item = new AttributeElement(name);
			m_Items.Add(item);

			return item;
		}

		/// <summary>
		/// Searches only the Attributes view, comparing each element's Name with the given
		/// attribute using ==. The other Find* methods do the same for their kind with string
		/// names, where == is an ordinal, case-sensitive comparison.
		/// </summary>
		public AttributeElement FindAttribute(Artech.Genexus.Common.Objects.Attribute name)
		{
			return Attributes.Find(
				delegate(AttributeElement attributeElement)
				{ return attributeElement.Name == name; });
		}

		private void Attributes_ItemAdded(object sender, CollectionItemEventArgs<AttributeElement> e)
		{
			e.Data.Parent = this;
		}

		public VariableElement AddVariable()
		{
			VariableElement item = new VariableElement();
			m_Items.Add(item);

			return item;
		}

		public VariableElement AddVariable(string name)
		{
			VariableElement item = new VariableElement(name);
			m_Items.Add(item);

			return item;
		}

		public VariableElement FindVariable(string name)
		{
			return Variables.Find(
				delegate(VariableElement variableElement)
				{ return variableElement.Name == name; });
		}

		private void Variables_ItemAdded(object sender, CollectionItemEventArgs<VariableElement> e)
		{
			e.Data.Parent = this;
		}

		public VariableReferenceElement AddVariableReference()
		{
			VariableReferenceElement item = new VariableReferenceElement();
			m_Items.Add(item);

			return item;
		}

		public VariableReferenceElement AddVariableReference(string name)
		{
			VariableReferenceElement item = new VariableReferenceElement(name);
			m_Items.Add(item);

			return item;
		}

		public VariableReferenceElement FindVariableReference(string name)
		{
			return VariableReferences.Find(
				delegate(VariableReferenceElement variableReferenceElement)
				{ return variableReferenceElement.Name == name; });
		}

		private void VariableReferences_ItemAdded(object sender, CollectionItemEventArgs<VariableReferenceElement> e)
		{
			e.Data.Parent = this;
		}

		public ColumnsElement AddColumns()
		{
			ColumnsElement item = new ColumnsElement();
			m_Items.Add(item);

			return item;
		}

		private void Columns_ItemAdded(object sender, CollectionItemEventArgs<ColumnsElement> e)
		{
			e.Data.Parent = this;
		}

		public LabelElement AddLabel()
		{
			LabelElement item = new LabelElement();
			m_Items.Add(item);

			return item;
		}

		private void Labels_ItemAdded(object sender, CollectionItemEventArgs<LabelElement> e)
		{
			e.Data.Parent = this;
		}

		public ActionElement AddAction()
		{
			ActionElement item = new ActionElement();
			m_Items.Add(item);

			return item;
		}

		public ActionElement AddAction(string name)
		{
			ActionElement item = new ActionElement(name);
			m_Items.Add(item);

			return item;
		}

		public ActionElement FindAction(string name)
		{
			return Actions.Find(
				delegate(ActionElement actionElement)
				{ return actionElement.Name == name; });
		}

		private void Actions_ItemAdded(object sender, CollectionItemEventArgs<ActionElement> e)
		{
			e.Data.Parent = this;
		}

		public ActionReferenceElement AddActionReference()
		{
			ActionReferenceElement item = new ActionReferenceElement();
			m_Items.Add(item);

			return item;
		}

		public ActionReferenceElement AddActionReference(string name)
		{
			ActionReferenceElement item = new ActionReferenceElement(name);
			m_Items.Add(item);

			return item;
		}

		public ActionReferenceElement FindActionReference(string name)
		{
			return ActionReferences.Find(
				delegate(ActionReferenceElement actionReferenceElement)
				{ return actionReferenceElement.Name == name; });
		}

		private void ActionReferences_ItemAdded(object sender, CollectionItemEventArgs<ActionReferenceElement> e)
		{
			e.Data.Parent = this;
		}

		public RectangleElement AddRectangle()
		{
			RectangleElement item = new RectangleElement();
			m_Items.Add(item);

			return item;
		}

		private void Rectangles_ItemAdded(object sender, CollectionItemEventArgs<RectangleElement> e)
		{
			e.Data.Parent = this;
		}

		public UserControlElement AddUserControl()
		{
			UserControlElement item = new UserControlElement();
			m_Items.Add(item);

			return item;
		}

		private void UserControls_ItemAdded(object sender, CollectionItemEventArgs<UserControlElement> e)
		{
			e.Data.Parent = this;
		}

		/// <summary>
		/// Goes into the separate documentation block, not m_Items, so it does not show up in Items
		/// or in the typed views.
		/// </summary>
		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement item = new DocumentationContentElement();
			m_Documentation.Add(item);

			return item;
		}

		/// <summary>
		/// Sets Parent on each newly added child, casting to the concrete kind because the
		/// interface's Parent has no setter. Any type outside the ten kinds causes a
		/// PatternInstanceException that names both the child's type and this type.
		/// </summary>
		private void Items_ItemAdded(object sender, CollectionItemEventArgs<IPXParameterRequestInstanceElement> e)
		{
			if (e.Data is RowElement)
				((RowElement)e.Data).Parent = this;
			else if (e.Data is AttributeElement)
				((AttributeElement)e.Data).Parent = this;
			else if (e.Data is VariableElement)
				((VariableElement)e.Data).Parent = this;
			else if (e.Data is VariableReferenceElement)
				((VariableReferenceElement)e.Data).Parent = this;
			else if (e.Data is ColumnsElement)
				((ColumnsElement)e.Data).Parent = this;
			else if (e.Data is LabelElement)
				((LabelElement)e.Data).Parent = this;
			else if (e.Data is ActionElement)
				((ActionElement)e.Data).Parent = this;
			else if (e.Data is ActionReferenceElement)
				((ActionReferenceElement)e.Data).Parent = this;
			else if (e.Data is RectangleElement)
				((RectangleElement)e.Data).Parent = this;
			else if (e.Data is UserControlElement)
				((UserControlElement)e.Data).Parent = this;
			else
				throw new PatternInstanceException(string.Format("An object of an unexpected type {0} was added as child of {1}.", e.Data.GetType(), GetType()));
		}

		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }

		}

		/// <summary>
		/// Loads this instance from a pattern instance element.
		/// </summary>
		/// <param name="element">Pattern instance element of type 'Attributes' you want to load from.</param>
		internal void LoadFrom(PatternInstanceElement element)
		{
			// The null check comes first; the type check follows after InternalPath is copied from
			// the source.
			if (element == null)
				throw new ArgumentNullException("element");

			InternalPath = element.InternalPath;

			if (element.Type != "Attributes")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'",
					GetType().FullName, "Attributes"));

			// Runs only after both checks pass, so a rejected element leaves existing children and
			// values in place; from here on, previous content is discarded.
			Initialize();

			// The only place ElementName is set from a source.
			m_ElementName = element.Name;

			// begin_attributes
			m_Height = element.Attributes.GetPropertyValue<string>("height");
			// The is-default flags come from the source, so a value the source left at its default
			// stays default and is not written back by SaveTo.
			m_IsHeightDefault = element.Attributes.IsPropertyDefault("height");
			m_ColumnsStyle = element.Attributes.GetPropertyValue<string>("columnsStyle");
			m_IsColumnsStyleDefault = element.Attributes.IsPropertyDefault("columnsStyle");
			m_RowsStyle = element.Attributes.GetPropertyValue<string>("rowsStyle");
			m_IsRowsStyleDefault = element.Attributes.IsPropertyDefault("rowsStyle");
			// end_attributes

			foreach (PatternInstanceElement child in element.Children)
			{
				// Children are matched by element name and appended in document order; names not
				// listed below are skipped without error. Each child is loaded before Add, so its
				// contents are already in place when ItemAdded sets its parent.
				switch (child.Name)
				{
					case "row":
						// begin_kbrowstatement
						RowElement rowChild = new RowElement();
						rowChild.LoadFrom(child);
						Add(rowChild);
						break;
						// end_kbrowstatement
					case "attribute":
						// begin_kbattributestatement
						AttributeElement attributeChild = new AttributeElement();
						attributeChild.LoadFrom(child);
						Add(attributeChild);
						break;
						// end_kbattributestatement
					case "variable":
						// begin_kbvariablestatement
						VariableElement variableChild = new VariableElement();
						variableChild.LoadFrom(child);
						Add(variableChild);
						break;
						// end_kbvariablestatement
					case "variableReference":
						// begin_kbvariablereferencestatement
						VariableReferenceElement variableReferenceChild = new VariableReferenceElement();
						variableReferenceChild.LoadFrom(child);
						Add(variableReferenceChild);
						break;
						// end_kbvariablereferencestatement
					case "columns":
						// begin_kbcolumnsstatement
						ColumnsElement columnsChild = new ColumnsElement();
						columnsChild.LoadFrom(child);
						Add(columnsChild);
						break;
						// end_kbcolumnsstatement
					case "label":
						// begin_kblabelstatement
						LabelElement labelChild = new LabelElement();
						labelChild.LoadFrom(child);
						Add(labelChild);
						break;
						// end_kblabelstatement
					case "action":
						// begin_kbactionstatement
						ActionElement actionChild = new ActionElement();
						actionChild.LoadFrom(child);
						Add(actionChild);
						break;
						// end_kbactionstatement
					case "actionReference":
						// begin_kbactionreferencestatement
						ActionReferenceElement actionReferenceChild = new ActionReferenceElement();
						actionReferenceChild.LoadFrom(child);
						Add(actionReferenceChild);
						break;
						// end_kbactionreferencestatement
					case "rectangle":
						// begin_kbrectanglestatement
						RectangleElement rectangleChild = new RectangleElement();
						rectangleChild.LoadFrom(child);
						Add(rectangleChild);
						break;
						// end_kbrectanglestatement
					case "userControl":
						// begin_kbusercontrolstatement
						UserControlElement userControlChild = new UserControlElement();
						userControlChild.LoadFrom(child);
						Add(userControlChild);
						break;
						// end_kbusercontrolstatement
					case "documentation":
						// Every child of the documentation node is loaded as content, whatever its
						// name, and appended to the Documentation block that Initialize created.
						foreach (PatternInstanceElement dCE in child.Children)
						{
							DocumentationContentElement aux = new DocumentationContentElement();
							aux.LoadFrom(dCE);
							Documentation.Add(aux);
						}
						break;
				}
			}
		}

		/// <summary>
		/// Saves this instance to a pattern instance element.
		/// </summary>
		/// <param name="element">Element of type 'Attributes' you want to save to.</param>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "Attributes")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'",
					GetType().FullName, "Attributes"));

			element.Initialize();
			// The PatternInstanceElementIsSerializing flag is set silently here and reset silently
			// at the end, bracketing all writes to the target.
			element.Attributes.SilentSetPropertyValue(
				"PatternInstanceElementIsSerializing", true);

			// begin_attributes
			SaveAttribute(element, "height", m_Height, m_IsHeightDefault);
			SaveAttribute(element, "columnsStyle", m_ColumnsStyle, m_IsColumnsStyleDefault);
			SaveAttribute(element, "rowsStyle", m_RowsStyle, m_IsRowsStyleDefault);
			// end_attributes
			
			if (m_Documentation != null)
			{
				// The documentation node is created only when there is content. The loop below
				// looks it up by name and runs only when Count is above zero, so the lookup finds
				// the node just added.
				if (m_Documentation.Count > 0)
					element.Children.AddNewElement("documentation");
				foreach (DocumentationContentElement item in Documentation)
				{
					PatternInstanceElement child = element.Children["documentation"].Children.AddNewElement("content");
					item.SaveTo(child);
				}
			}

			// Children are written in m_Items order, each under the element name that LoadFrom
			// maps back to the same type, so saving then loading rebuilds the same sequence. An
			// item of none of the ten kinds is skipped.
			foreach (IPXParameterRequestInstanceElement item in m_Items)
				// begin_kbrowstatement
				if (item is RowElement)
				{
					PatternInstanceElement rowChild = element.Children.AddNewElement("row");
					((RowElement)item).SaveTo(rowChild);
				}
			// end_kbrowstatement
			// begin_kbattributestatement
				else if (item is AttributeElement)
				{
					PatternInstanceElement attributeChild = element.Children.AddNewElement("attribute");
					((AttributeElement)item).SaveTo(attributeChild);
				}
			// end_kbattributestatement
			// begin_kbvariablestatement
				else if (item is VariableElement)
				{
					PatternInstanceElement variableChild = element.Children.AddNewElement("variable");
					((VariableElement)item).SaveTo(variableChild);
				}
			// end_kbvariablestatement
			// begin_kbvariablereferencestatement
				else if (item is VariableReferenceElement)
				{
					PatternInstanceElement variableReferenceChild = element.Children.AddNewElement("variableReference");
					((VariableReferenceElement)item).SaveTo(variableReferenceChild);
				}
			// end_kbvariablereferencestatement
			// begin_kbcolumnsstatement
				else if (item is ColumnsElement)
				{
					PatternInstanceElement columnsChild = element.Children.AddNewElement("columns");
					((ColumnsElement)item).SaveTo(columnsChild);
				}
			// end_kbcolumnsstatement
			// begin_kblabelstatement
				else if (item is LabelElement)
				{
					PatternInstanceElement labelChild = element.Children.AddNewElement("label");
					((LabelElement)item).SaveTo(labelChild);
				}
			// end_kblabelstatement
			// begin_kbactionstatement
				else if (item is ActionElement)
				{
					PatternInstanceElement actionChild = element.Children.AddNewElement("action");
					((ActionElement)item).SaveTo(actionChild);
				}
			// end_kbactionstatement
			// begin_kbactionreferencestatement
				else if (item is ActionReferenceElement)
				{
					PatternInstanceElement actionReferenceChild = element.Children.AddNewElement("actionReference");
					((ActionReferenceElement)item).SaveTo(actionReferenceChild);
				}
			// end_kbactionreferencestatement
			// begin_kbrectanglestatement
				else if (item is RectangleElement)
				{
					PatternInstanceElement rectangleChild = element.Children.AddNewElement("rectangle");
					((RectangleElement)item).SaveTo(rectangleChild);
				}
			// end_kbrectanglestatement
			// begin_kbusercontrolstatement
				else if (item is UserControlElement)
				{
					PatternInstanceElement userControlChild = element.Children.AddNewElement("userControl");
					((UserControlElement)item).SaveTo(userControlChild);
				}
			// end_kbusercontrolstatement

			InternalPath = element.InternalPath;
			// Ends the serializing window opened at the start; InternalPath was refreshed just
			// above from the element that now holds this node.
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Example: Height set to "" gives isAttDefault false and a non-null value, so height="" is
		/// written. A Height loaded as default keeps the flag true, so nothing is written even when
		/// its value is non-empty.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
				element.Attributes[attName] = attValue;
		}

		/// <summary>
		/// Copies the three style values, clones each documentation entry and each child, and
		/// re-adds the child clones through Add so the ItemAdded handler points their Parent at the
		/// new object. Parent, ElementName and InternalPath are not carried over.
		/// </summary>
		public AttributesElement Clone()
		{
			AttributesElement clone = new AttributesElement();

			// Because these go through the setters, the clone's three is-default flags are all
			// false, whatever the source's flags were.
			clone.Height = this.Height;
			clone.ColumnsStyle = this.ColumnsStyle;
			clone.RowsStyle = this.RowsStyle;

			foreach(DocumentationContentElement item in this.Documentation)
				clone.Documentation.Add(item.Clone());

			foreach (IPXParameterRequestInstanceElement item in this)
				clone.Add(item.Clone());

			return clone;
		}

		/// <summary>
		/// Explicit interface version returns the typed clone, so callers holding only the
		/// interface still get a full copy.
		/// </summary>
		IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Clone()
		{
			return this.Clone();
		}

		/// <summary>
		/// Resolves a path of child segments relative to this node, consuming the list from the
		/// front, so the caller's list is shortened as far as the walk gets. An empty list returns
		/// this object.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
				return this;

			string child;
			int childIndex;
			// ParseChildPath splits the first segment into a child name and an index through its
			// out parameters.
			PXParameterRequestInstance.ParseChildPath(path[0], out child, out childIndex);
			path.RemoveAt(0);

			switch(child)
			{
				// begin_kbelementsearch
				case "row": // child 3: collection element
					// The index counts only children of that kind. With items [row, attribute,
					// label, attribute], segment attribute with index 1 picks the second
					// attribute, the fourth item overall. The rest of the path is delegated to the
					// chosen child.
					if (Rows != null && childIndex >= 0 && childIndex < Rows.Count)
						return Rows[childIndex].GetElement(path);
					break;
				case "attribute": // child 3: collection element
					if (Attributes != null && childIndex >= 0 && childIndex < Attributes.Count)
						return Attributes[childIndex].GetElement(path);
					break;
				case "variable": // child 3: collection element
					if (Variables != null && childIndex >= 0 && childIndex < Variables.Count)
						return Variables[childIndex].GetElement(path);
					break;
				case "variableReference": // child 3: collection element
					if (VariableReferences != null && childIndex >= 0 && childIndex < VariableReferences.Count)
						return VariableReferences[childIndex].GetElement(path);
					break;
				case "columns": // child 3: collection element
					if (Columns != null && childIndex >= 0 && childIndex < Columns.Count)
						return Columns[childIndex].GetElement(path);
					break;
				case "label": // child 3: collection element
					if (Labels != null && childIndex >= 0 && childIndex < Labels.Count)
						return Labels[childIndex].GetElement(path);
					break;
				case "action": // child 3: collection element
					if (Actions != null && childIndex >= 0 && childIndex < Actions.Count)
						return Actions[childIndex].GetElement(path);
					break;
				case "actionReference": // child 3: collection element
					if (ActionReferences != null && childIndex >= 0 && childIndex < ActionReferences.Count)
						return ActionReferences[childIndex].GetElement(path);
					break;
				case "rectangle": // child 3: collection element
					if (Rectangles != null && childIndex >= 0 && childIndex < Rectangles.Count)
						return Rectangles[childIndex].GetElement(path);
					break;
				case "userControl": // child 3: collection element
					if (UserControls != null && childIndex >= 0 && childIndex < UserControls.Count)
						return UserControls[childIndex].GetElement(path);
					break;
				// Documentation is addressed by up to two segments. "documentation" alone returns
				// the whole block. A following segment must name content, with an index into its
				// entries; any other name there throws.
				case "documentation":
					if (path.Count == 0)
						return Documentation;
					else
					{
						string aux;
						int auxIndex;

						PXParameterRequestInstance.ParseChildPath(path[0], out aux, out auxIndex);
						if (aux != "content")
							throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", child + "/" + aux, GetType()));
						path.RemoveAt(0);
						if (Documentation != null && auxIndex >= 0 && auxIndex < Documentation.Count)
							return Documentation[auxIndex].GetElement(path);
					}
					break;
				// end_kbelementsearch
				default:
					// Unknown child names throw, unlike out-of-range indexes, which fall through
					// to return null.
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", child, GetType()));
			}
			// Reached when a known kind or a documentation content index is out of range, which
			// ends the walk without an exception.
			return null;
		}

		/// <summary>
		/// Fixed label that does not depend on ElementName or contents.
		/// </summary>
		public override string ToString()
		{
			return "Attributes";
		}
	}
}
