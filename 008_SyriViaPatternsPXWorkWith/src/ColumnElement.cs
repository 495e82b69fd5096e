/*
 * Models one column of a work-with pattern instance: four layout settings, a documentation block
 * and an ordered, mixed list of child elements (rows, attributes, variables, variable references,
 * labels, actions, action references and rectangles). Every child goes into the single m_Items
 * collection, whose ItemAdded handler sets the child's Parent to this column, so the typed Add
 * methods, LoadFrom and Clone all depend on that hook. The typed views such as Rows or Attributes
 * are filtered read-only copies of m_Items, and GetElement uses their per-type positions to walk a
 * path down the tree. LoadFrom and SaveTo map the column to and from a PatternInstanceElement of
 * type "Column", with a flag per setting so that settings left at their default are not written
 * back.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Packages;
using Artech.Common.Collections;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Parts;
using Artech.Genexus.Common.Types;

namespace SyriVia.Patterns.PXWorkWith
{
	/// <summary>
	/// Enumerating a column yields its children in the order they were added or loaded;
	/// documentation content is not included.
	/// </summary>
	public class ColumnElement : IEnumerable<IPXWorkWithInstanceElement>, IPXWorkWithInstanceElement
    {
		#region Constructor

		public ColumnElement()
		{
			Initialize();
		}

		#endregion

		#region IPXWorkWithInstanceElement implementation

		/// <summary>
		/// Resets the column to defaults: each setting is empty or false with its default flag
		/// true, a new documentation element is parented to this column, and a new empty item list
		/// is wired to Items_ItemAdded. LoadFrom calls this too, so anything held before a load is
		/// discarded rather than merged.
		/// </summary>
		public void Initialize()
		{
			m_ElementName     = "<Unknown>" ;
			m_Width = "";
			m_IsWidthDefault = true;
			m_Maximized = false;
			m_IsMaximizedDefault = true;
			m_ColumnsStyle = "";
			m_IsColumnsStyleDefault = true;
			m_RowsStyle = "";
			m_IsRowsStyleDefault = true;
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";

			m_Items = new BaseCollection<IPXWorkWithInstanceElement>();
			// This subscription is what sets each child's Parent, so it must be attached before
			// any item is added, including the items that LoadFrom and Clone add.
			m_Items.ItemAdded += new EventHandler<CollectionItemEventArgs<IPXWorkWithInstanceElement>>(Items_ItemAdded);
		}

		/// <summary>
		/// Resolved through the parent ColumnsElement, so Parent must be set first; on a column
		/// that has not been attached, reading this throws NullReferenceException.
		/// </summary>
		public PXWorkWithInstance Instance
		{
			get{return ((IPXWorkWithInstanceElement)Parent).Instance;}
		}

		/// <summary>
		/// Only code in this assembly can assign the owner; public callers can only read it.
		/// </summary>
		public ColumnsElement Parent
		{
			get{return m_Parent;}
			internal set
			{
				m_Parent = value;
			}
		}

		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent 
		{
			get{return Parent;}
		}

		internal string ElementName
		{
			get {return m_ElementName;}
		}
		
		/// <summary>
		/// Any assignment, even of the current value or an empty string, clears the default flag,
		/// so SaveTo writes the value unless it is null.
		/// </summary>
		public string Width
		{
			get{return m_Width;}
			set
			{
				m_Width = value;
				m_IsWidthDefault = false;
			}
		}
		/// <summary>
		/// Same pattern as Width; because a bool is never null, setting it means SaveTo will always
		/// write it, whether true or false.
		/// </summary>
		public bool Maximized
		{
			get{return m_Maximized;}
			set
			{
				m_Maximized = value;
				m_IsMaximizedDefault = false;
			}
		}
		public string ColumnsStyle
		{
			get{return m_ColumnsStyle;}
			set
			{
				m_ColumnsStyle = value;
				m_IsColumnsStyleDefault = false;
			}
		}
		public string RowsStyle
		{
			get{return m_RowsStyle;}
			set
			{
				m_RowsStyle = value;
				m_IsRowsStyleDefault = false;
			}
		}

		/// <summary>
		/// Builds a new read-only list on every call by filtering m_Items in insertion order, so a
		/// list obtained earlier does not show items added later. The other typed views below work
		/// the same way, and their positions are the indices GetElement uses.
		/// </summary>
		public IBaseCollection<RowElement> Rows
		{
			get 
			{
				IBaseCollection<RowElement> rows = new BaseCollection<RowElement>();
				foreach (IPXWorkWithInstanceElement element in m_Items)
				{
					if (element is RowElement)
					{
						rows.Add((RowElement)element);
					}
				}
				return rows.AsReadOnly();
			}
		}

		public IBaseCollection<AttributeElement> Attributes
		{
			get 
			{
				IBaseCollection<AttributeElement> atts = new BaseCollection<AttributeElement>();
				foreach (IPXWorkWithInstanceElement element in m_Items)
				{
					if (element is AttributeElement)
					{
						atts.Add((AttributeElement)element);
					}
				}
				return atts.AsReadOnly();
			}
		}

		public IBaseCollection<VariableElement> Variables
		{
			get 
			{
				IBaseCollection<VariableElement> vars = new BaseCollection<VariableElement>();
				foreach (IPXWorkWithInstanceElement element in m_Items)
				{
					if (element is VariableElement)
					{
						vars.Add((VariableElement)element);
					}
				}
				return vars.AsReadOnly();
			}
		}
		public IBaseCollection<VariableReferenceElement> VariableReferences
		{
			get 
			{
				IBaseCollection<VariableReferenceElement> varRefs = new BaseCollection<VariableReferenceElement>();
				foreach (IPXWorkWithInstanceElement element in m_Items)
				{
					if (element is VariableReferenceElement)
					{
						varRefs.Add((VariableReferenceElement)element);
					}
				}
				return varRefs.AsReadOnly();
			}
		}
		public IBaseCollection<LabelElement> Labels
		{
			get 
			{
				IBaseCollection<LabelElement> lbls = new BaseCollection<LabelElement>();
				foreach (IPXWorkWithInstanceElement element in m_Items)
				{
					if (element is LabelElement)
					{
						lbls.Add((LabelElement)element);
					}
				}
				return lbls.AsReadOnly();
			}
		}
		public IBaseCollection<ActionElement> Actions
		{
			get 
			{
				IBaseCollection<ActionElement> acts = new BaseCollection<ActionElement>();
				foreach (IPXWorkWithInstanceElement element in m_Items)
				{
					if (element is ActionElement)
					{
						acts.Add((ActionElement)element);
					}
				}
				return acts.AsReadOnly();
			}
		}
		public IBaseCollection<ActionReferenceElement> ActionReferences
		{
			get 
			{
				IBaseCollection<ActionReferenceElement> actRefs = new BaseCollection<ActionReferenceElement>();
				foreach (IPXWorkWithInstanceElement element in m_Items)
				{
					if (element is ActionReferenceElement)
					{
						actRefs.Add((ActionReferenceElement)element);
					}
				}
				return actRefs.AsReadOnly();
			}
		}
		public IBaseCollection<RectangleElement> Rectangles
		{
			get 
			{
				IBaseCollection<RectangleElement> rectangles = new BaseCollection<RectangleElement>();
				foreach (IPXWorkWithInstanceElement element in m_Items)
				{
					if (element is RectangleElement)
					{
						rectangles.Add((RectangleElement)element);
					}
				}
				return rectangles.AsReadOnly();
			}
		}
		/// <summary>
		/// Documentation content is kept apart from m_Items, so it is neither enumerated with the
		/// children nor reached by the typed views; it has its own add, load, save and path
		/// branches.
		/// </summary>
		public DocumentationElement Documentation 
		{
			get{ return m_Documentation;}
		}

		/// <summary>
		/// Exposes the live collection; items added through it still fire Items_ItemAdded, so they
		/// get this column as Parent or, if their type is unsupported, raise
		/// PatternInstanceException.
		/// </summary>
		public IBaseCollection<IPXWorkWithInstanceElement> Items
		{
			get {return m_Items;}
		}

		#endregion

		#region IEnumerable implementation
		public IEnumerator<IPXWorkWithInstanceElement> GetEnumerator()
		{
			return m_Items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return ((IEnumerable)m_Items).GetEnumerator();
		}
		#endregion
		
		#region Add elements

		/// <summary>
		/// The parameter accepts any element type, but Items_ItemAdded handles only the eight child
		/// kinds and throws PatternInstanceException for any other, such as a HelpParagraphElement.
		/// </summary>
		public void Add(IPXWorkWithInstanceElement item)
		{
			m_Items.Add(item);
		}

		#region Rows

		/// <summary>
		/// Adds a new element describing a row (i.e. between lines) to the work with pattern instance
		/// </summary>
		/// <returns>The new element. You will probably want to fill its properties and add <see cref="AttributeElement">attributes</see>, <see cref="VariableElement">variables</see>, <see cref="VariableReferenceElement">variable references</see>, <see cref="LabelElement">labels</see>, <see cref="ActionElement">actions</see>, <see cref="ActionReferenceElement">action references</see> and <see cref="RectangleElement">rectangles</see>, 
		/// or even other <see cref="RowElement">rows</see>, to it.</returns>
		public RowElement AddRow()
		{
			// The row gets this column as Parent during m_Items.Add, so it is already attached
			// when it is returned.
			RowElement row = new RowElement();
			m_Items.Add(row);
			return row;
		}

		private void Rows_ItemAdded(object sender, CollectionItemEventArgs<RowElement> e)
		{
			e.Data.Parent = this;
		}

		#endregion

		#region Attributes

		/// <summary>
		/// Adds a new element describing an attribute to the work with pattern instance
		/// </summary>
		/// <returns>The new element. You will probably want to fill its <see cref="AttributeElement.Name">name</see>.</returns>
		public AttributeElement AddAttribute()
		{
			AttributeElement att = new AttributeElement();
			m_Items.Add(att);
			return att;
		}

		/// <summary>
		/// Adds a new element describing an attribute to the work with pattern instance
		/// </summary>
		/// <param name="name">the name of the attribute</param>
		/// <returns>The new element.</returns>
		public AttributeElement AddAttribute(Artech.Genexus.Common.Objects.Attribute name)
		{
			AttributeElement att = new AttributeElement(name);
			m_Items.Add(att);
			return att;
		}
		
		/// <summary>
		/// Finds an AttributeElement with the provided name
		/// </summary>
		/// <param name="name">The attribute name</param>
		/// <returns></returns>
		public AttributeElement FindAttribute(Artech.Genexus.Common.Objects.Attribute name)
		{
			// Searches only the direct AttributeElement children, not nested rows, so an attribute
			// placed inside a child row is not found here.
			return this.Attributes.Find(delegate(AttributeElement attributeElement)
			{
				return attributeElement.Name == name;
			});
		}

		private void Attributes_ItemAdded(object sender, CollectionItemEventArgs<AttributeElement> e)
		{
			e.Data.Parent = this;
		}

		#endregion

		#region Variables

		/// <summary>
		/// Adds a new element describing a variable to the work with pattern instance
		/// </summary>
		/// <returns>The new element. You will probably want to fill its <see cref="VariableElement.Name">name</see>.</returns>
		public VariableElement AddVariable()
		{
			VariableElement var = new VariableElement();
			m_Items.Add(var);
			return var;
		}
		/// <summary>
		/// Adds a new element describing a variable to the work with pattern instance
		/// </summary>
		/// <returns>The new element.</returns>
		public VariableElement AddVariable(string name)
		{
			VariableElement var = new VariableElement(name);
			m_Items.Add(var);
			return var;
		}

		/// <summary>
		/// Finds a VariableElement with the provided name
		/// </summary>
		/// <param name="name">The variable name</param>
		/// <returns></returns>
		public VariableElement FindVariable(string name)
		{
			// As with FindAttribute, only direct children are searched; names are compared with
			// string equality, so the match is case-sensitive.
			return this.Variables.Find(delegate(VariableElement variableElement)
			{
				return variableElement.Name == name;
			});
		}

		private void Variables_ItemAdded(object sender, CollectionItemEventArgs<VariableElement> e)
		{
			e.Data.Parent = this;
		}

		#endregion

		#region Variable references

		/// <summary>
		/// Adds a new element describing a variable reference to the work with pattern instance
		/// </summary>
		/// <returns>The new element. You will probably want to fill its <see cref="VariableReferenceElement.Name">name</see>.</returns>
		public VariableReferenceElement AddVariableReference()
		{
			VariableReferenceElement varRef = new VariableReferenceElement();
			m_Items.Add(varRef);
			return varRef;
		}

		private void VariableReferences_ItemAdded(object sender, CollectionItemEventArgs<VariableReferenceElement> e)
		{
			e.Data.Parent = this;
		}

		#endregion

		#region Labels

		/// <summary>
		/// Adds a new element describing a label control to the work with pattern instance
		/// </summary>
		/// <returns>The new element. You will probably want to fill its <see cref="LabelElement.Name">name</see>.</returns>
		public LabelElement AddLabel()
		{
			LabelElement lbl = new LabelElement();
			m_Items.Add(lbl);
			return lbl;
		}

		private void Labels_ItemAdded(object sender, CollectionItemEventArgs<LabelElement> e)
		{
			e.Data.Parent = this;
		}

		#endregion

		#region Actions

		/// <summary>
		/// Adds a new element describing an action to the work with pattern instance
		/// </summary>
		/// <returns>The new element. You will probably want to fill its <see cref="ActionElement.Name">name</see>.</returns>
		public ActionElement AddAction()
		{
			ActionElement act = new ActionElement();
			m_Items.Add(act);
			return act;
		}
		/// <summary>
		/// Adds a new element describing an action to the work with pattern instance
		/// </summary>
		/// <returns>The new element.</returns>
		public ActionElement AddAction(string name)
		{
			ActionElement var = new ActionElement(name);
			m_Items.Add(var);
			return var;
		}

		/// <summary>
		/// Finds an ActionElement with the provided name
		/// </summary>
		/// <param name="name">The action name</param>
		/// <returns></returns>
		public ActionElement FindAction(string name)
		{
			return this.Actions.Find(delegate(ActionElement actionElement)
			{
				return actionElement.Name == name;
			});
		}

		private void Actions_ItemAdded(object sender, CollectionItemEventArgs<ActionElement> e)
		{
			e.Data.Parent = this;
		}

		#endregion

		#region Action references

		/// <summary>
		/// Adds a new element describing an action reference to the work with pattern instance
		/// </summary>
		/// <returns>The new element. You will probably want to fill its <see cref="ActionReferenceElement.Name">name</see>.</returns>
		public ActionReferenceElement AddActionReference()
		{
			ActionReferenceElement actRef = new ActionReferenceElement();
			m_Items.Add(actRef);
			return actRef;
		}
		/// <summary>
		/// Adds a new element describing an action reference to the work with pattern instance
		/// </summary>
		/// <returns>The new element.</returns>
		public ActionReferenceElement AddActionReference(string name)
		{
			ActionReferenceElement actRef = new ActionReferenceElement(name);
			m_Items.Add(actRef);
			return actRef;
		}

		/// <summary>
		/// Finds an ActionReferenceElement with the provided name
		/// </summary>
		/// <param name="name">The action reference name</param>
		/// <returns></returns>
		public ActionReferenceElement FindActionReference(string name)
		{
			return this.ActionReferences.Find(delegate(ActionReferenceElement actionReferenceElement)
			{
				return actionReferenceElement.Name == name;
			});
		}

		private void ActionReferences_ItemAdded(object sender, CollectionItemEventArgs<ActionReferenceElement> e)
		{
			e.Data.Parent = this;
		}

		#endregion

		#region Rectangles

		/// <summary>
		/// Adds a new element describing a rectangle to the work with pattern instance
		/// </summary>
		/// <returns>The new element.</returns>
		public RectangleElement AddRectangle()
		{
			RectangleElement rectangle = new RectangleElement();
			m_Items.Add(rectangle);
			return rectangle;
		}

		private void Rectangles_ItemAdded(object sender, CollectionItemEventArgs<RectangleElement> e)
		{
			e.Data.Parent = this;
		}

		#endregion

		#region Documentation

		/// <summary>
		/// Adds a new element describing a documentation content item to the work with pattern instance
		/// </summary>
		/// <returns>The new element.</returns>
		public DocumentationContentElement AddDocumentationContent()
		{
			// The content goes to the documentation element rather than to m_Items, so
			// Items_ItemAdded never sees it and its type check does not apply.
			DocumentationContentElement cont = new DocumentationContentElement();
			m_Documentation.Add(cont);
			return cont;
		}

		#endregion

		/// <summary>
		/// Each supported kind is cast to its concrete type because Parent is set through a setter
		/// on each type. A new child kind has to be added here, in LoadFrom, in SaveTo and in
		/// GetElement; otherwise adding it throws PatternInstanceException.
		/// </summary>
		private void Items_ItemAdded(object sender, CollectionItemEventArgs<IPXWorkWithInstanceElement> e)
		{
			if (e.Data is RowElement)
			{
				((RowElement)e.Data).Parent = this;
			}
			else if (e.Data is AttributeElement)
			{
				((AttributeElement)e.Data).Parent = this;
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
			else if (e.Data is RectangleElement)
			{
				((RectangleElement)e.Data).Parent = this;
			}
			else
			{
				throw new PatternInstanceException(string.Format("An object of an unexpected type {0} was added as child of {1}.", e.Data.GetType(), this.GetType()));
			}
		}

		#endregion
	
		#region Read and write

		/// <summary>
		/// Holds the path of the PatternInstanceElement this column was last loaded from or saved
		/// to.
		/// </summary>
		public string         InternalPath
		{
			get {return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}

		/// <summary>
		/// Rebuilds this column from a stored element of type "Column". After the type check it
		/// resets everything through Initialize, reads the four settings with their default flags,
		/// then loads the children in stored order. Children are dispatched by element Name, not
		/// Type, and any name not listed below is skipped without error.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			this.InternalPath = element.InternalPath;
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "Column")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "Column"));
			}

			// Initialize replaces m_Items and m_Documentation, so a column loaded twice holds only
			// the content of the second element.
			this.Initialize();
			m_ElementName = element.Name;
			m_Width = element.Attributes.GetPropertyValue<string>("width");
			// The default flag comes from the store, so a value that was never set explicitly
			// stays unwritten on the next SaveTo.
			m_IsWidthDefault = element.Attributes.IsPropertyDefault("width");
			m_Maximized = element.Attributes.GetPropertyValue<bool>("maximized");
			m_IsMaximizedDefault = element.Attributes.IsPropertyDefault("maximized");
			m_ColumnsStyle = element.Attributes.GetPropertyValue<string>("columnsStyle");
			m_IsColumnsStyleDefault = element.Attributes.IsPropertyDefault("columnsStyle");
			m_RowsStyle = element.Attributes.GetPropertyValue<string>("rowsStyle");
			m_IsRowsStyleDefault = element.Attributes.IsPropertyDefault("rowsStyle");

			foreach (PatternInstanceElement child in element.Children)
			{
				switch (child.Name)
				{
					case "row":
						RowElement row = new RowElement();
						row.LoadFrom(child);
						// Adding through Add sets the row's Parent to this column via
						// Items_ItemAdded; the row has already loaded its own subtree by then.
						Add(row);
						break;
					case "attribute":
						AttributeElement att = new AttributeElement();
						att.LoadFrom(child);
						Add(att);
						break;
					case "variable":
						VariableElement var = new VariableElement();
						var.LoadFrom(child);
						Add(var);
						break;
					case "variableReference":
						VariableReferenceElement varRef = new VariableReferenceElement();
						varRef.LoadFrom(child);
						Add(varRef);
						break;
					case "label":
						LabelElement lbl = new LabelElement();
						lbl.LoadFrom(child);
						Add(lbl);
						break;
					case "action":
						ActionElement act = new ActionElement();
						act.LoadFrom(child);
						Add(act);
						break;
					case "actionReference":
						ActionReferenceElement actRef = new ActionReferenceElement();
						actRef.LoadFrom(child);
						Add(actRef);
						break;
					case "rectangle":
						RectangleElement rec = new RectangleElement();
						rec.LoadFrom(child);
						Add(rec);
						break;
					// Each nested child of the documentation element becomes one
					// DocumentationContentElement, whatever that child is named.
					case "documentation":
						foreach (PatternInstanceElement content in child.Children)
						{
							DocumentationContentElement cont = new DocumentationContentElement();
							cont.LoadFrom(content);
							Documentation.Add(cont);
						}
						break;
				}
			}
		}

		/// <summary>
		/// Writes this column into an element that must already have type "Column". Settings still
		/// at their default are omitted, documentation becomes one documentation child with one
		/// content child per entry, and items follow in m_Items order under the same tag names that
		/// LoadFrom reads, so a save followed by a load keeps the child order.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "Column")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "Column"));
			}

			element.Initialize();
			// The serializing property is set silently before anything is written and reset
			// silently at the end, so it brackets every attribute and child write.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			SaveAttribute(element, "width", m_Width, m_IsWidthDefault);
			// m_Maximized is boxed as a bool and is never null, so once its flag is cleared it is
			// always written.
			SaveAttribute(element, "maximized", m_Maximized, m_IsMaximizedDefault);
			SaveAttribute(element, "columnsStyle", m_ColumnsStyle, m_IsColumnsStyleDefault);
			SaveAttribute(element, "rowsStyle", m_RowsStyle, m_IsRowsStyleDefault);

			if (this.m_Documentation != null)
			{
				// The documentation child is created only when there is content; with a count of
				// zero the loop below does not run, so the lookup by name on element.Children only
				// runs once that child exists.
				if (this.m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}
				foreach (DocumentationContentElement cont in this.Documentation)
				{
					PatternInstanceElement contentChild = element.Children["documentation"].Children.AddNewElement("content");
					cont.SaveTo(contentChild);
				}
			}

			// Items of a kind not listed below produce no child element.
			foreach (IPXWorkWithInstanceElement item in this.m_Items)
			{
				if (item is RowElement)
				{
					PatternInstanceElement child = element.Children.AddNewElement("row");
					((RowElement)item).SaveTo(child);
				}
				else if (item is AttributeElement)
				{
					PatternInstanceElement child = element.Children.AddNewElement("attribute");
					((AttributeElement)item).SaveTo(child);
				}
				else if (item is VariableElement)
				{
					PatternInstanceElement child = element.Children.AddNewElement("variable");
					((VariableElement)item).SaveTo(child);
				}
				else if (item is VariableReferenceElement)
				{
					PatternInstanceElement child = element.Children.AddNewElement("variableReference");
					((VariableReferenceElement)item).SaveTo(child);
				}
				else if (item is LabelElement)
				{
					PatternInstanceElement child = element.Children.AddNewElement("label");
					((LabelElement)item).SaveTo(child);
				}
				else if (item is ActionElement)
				{
					PatternInstanceElement child = element.Children.AddNewElement("action");
					((ActionElement)item).SaveTo(child);
				}
				else if (item is ActionReferenceElement)
				{
					PatternInstanceElement child = element.Children.AddNewElement("actionReference");
					((ActionReferenceElement)item).SaveTo(child);
				}
				else if (item is RectangleElement)
				{
					PatternInstanceElement child = element.Children.AddNewElement("rectangle");
					((RectangleElement)item).SaveTo(child);
				}
			}
			// The path is taken after the children are written, from the element this column was
			// just saved into.
			this.InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Writes a setting only if it was explicitly set and is not null. For example, a Width set
		/// to "" is written as an empty value, while a Width that was never set, or was set to
		/// null, leaves the attribute absent.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if ((!isAttDefault) && (attValue != null))
			{
				element.Attributes[attName] = attValue;
			}
		}
		#endregion

		#region Clone and GetElements
		
		/// <summary>
		/// Clone this element
		/// </summary>
		/// <returns></returns>
		public ColumnElement Clone()
		{
			// Builds an unattached copy whose Parent stays null until a ColumnsElement takes it.
			// The settings pass through the public setters, which marks every one as explicitly
			// set on the copy even if it was default here, so the copy's SaveTo writes all
			// non-null settings. Each child is cloned, and adding the clones through Add makes the
			// copy their Parent.
			ColumnElement element = new ColumnElement();
			element.Width = this.Width;
			element.Maximized = this.Maximized;
			element.ColumnsStyle = this.ColumnsStyle;
			element.RowsStyle = this.RowsStyle;

			foreach (DocumentationContentElement doc in this.Documentation)
			{
				element.Documentation.Add(doc.Clone());
			}

			foreach (IPXWorkWithInstanceElement item in this)
			{
				element.Add(item.Clone());
			}
			
			return element;
		}

		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// Resolves a path relative to this column and removes the segments it uses from the
		/// caller's list. An empty path means the column itself; otherwise
		/// PXWorkWithInstance.ParseChildPath splits the first segment into a child type and an
		/// index counted within that type only, and the rest of the path goes to that child. With
		/// items [attribute, row, attribute], type "attribute" with index 1 selects the third item
		/// of m_Items. An out-of-range index returns null, and an unknown type throws
		/// PatternInstanceException.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			//ajusta el path
			if(path.Count == 0)
			{
				return this;
			}

			string nodeType;
			int nodeIndex;
			PXWorkWithInstance.ParseChildPath(path[0], out nodeType, out nodeIndex);
			// Removing the segment before recursing is what makes each child see only the rest of
			// the path.
			path.RemoveAt(0);

			switch (nodeType)
			{
				case "row":
					if (this.Rows != null && nodeIndex >= 0 && nodeIndex < this.Rows.Count)
					{
						 return this.Rows[nodeIndex].GetElement(path);
					}
					break;
				case "attribute":
					if (this.Attributes != null && nodeIndex >= 0 && nodeIndex < this.Attributes.Count)
					{
						return this.Attributes[nodeIndex].GetElement(path);
					}
					break;
				case "variable":
					if (this.Variables != null && nodeIndex >= 0 && nodeIndex < this.Variables.Count)
					{
						return this.Variables[nodeIndex].GetElement(path);
					}
					break;
				case "variableReference":
					if (this.VariableReferences != null && nodeIndex >= 0 && nodeIndex < this.VariableReferences.Count)
					{
						return this.VariableReferences[nodeIndex].GetElement(path);
					}
					break;
				case "label":
					if (this.Labels != null && nodeIndex >= 0 && nodeIndex < this.Labels.Count)
					{
						return this.Labels[nodeIndex].GetElement(path);
					}
					break;
				case "action":
					if (this.Actions != null && nodeIndex >= 0 && nodeIndex < this.Actions.Count)
					{
						return this.Actions[nodeIndex].GetElement(path);
					}
					break;
				case "actionReference":
					if (this.ActionReferences != null && nodeIndex >= 0 && nodeIndex < this.ActionReferences.Count)
					{
						return this.ActionReferences[nodeIndex].GetElement(path);
					}
					break;
				case "rectangle":
					if (this.Rectangles != null && nodeIndex >= 0 && nodeIndex < this.Rectangles.Count)
					{
						return this.Rectangles[nodeIndex].GetElement(path);
					}
					break;
				// A documentation segment can end the path at the DocumentationElement itself, or
				// be followed by a content segment whose index selects an entry; any segments
				// after that go to that entry's GetElement.
				case "documentation":
					if (path.Count == 0)
					{
						return this.Documentation;
					}
					else
					{
						string childType;
						int childIndex;
						PXWorkWithInstance.ParseChildPath(path[0], out childType, out childIndex);
						if (childType != "content")
						{
							// Any second segment other than content is rejected here, before its
							// index is checked.
							throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", nodeType + "/" + childType, this.GetType()));
						}
						else
						{
							path.RemoveAt(0);
							if ((this.Documentation != null) && (childIndex >= 0) && (childIndex < this.Documentation.Count))
							{
								return this.Documentation[childIndex].GetElement(path);
							}
						}
					}
					break;
				default:
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", nodeType, this.GetType()));
			}
			// Reached only after a break, that is, when the index fell outside the typed view or
			// the documentation.
			return null;
		}

		#endregion
		
		/// <summary>
		/// Returns a fixed kind name, not the loaded element name.
		/// </summary>
		public override string ToString()
		{
			return "Column";
		}
  
		#region Private attributes

		/// <summary>
		/// Name of the stored element this column was loaded from, "&lt;Unknown&gt;" until LoadFrom
		/// runs.
		/// </summary>
		protected string      m_ElementName;
		
		#region Properties
		private string m_Width;
		/// <summary>
		/// Each Is...Default flag stays true while its setting has neither been assigned nor loaded
		/// as non-default; SaveTo skips a setting whose flag is true.
		/// </summary>
		private bool m_IsWidthDefault;
		private bool m_Maximized;
		private bool m_IsMaximizedDefault;
		private string m_ColumnsStyle;
		private bool m_IsColumnsStyleDefault;
		private string m_RowsStyle;
		private bool m_IsRowsStyleDefault;
		#endregion 
	
		#region Child elements
		private DocumentationElement m_Documentation;
		/// <summary>
		/// Single ordered store for all child kinds; the typed views are filtered from it.
		/// </summary>
		private BaseCollection<IPXWorkWithInstanceElement> m_Items;
		#endregion

		/// <summary>
		/// Owning columns container, through which Instance is resolved.
		/// </summary>
		private ColumnsElement m_Parent;
		private string        m_InternalPath;

		#endregion
	}
}
