/*
 * Holds one rectangle node of a pattern instance tree: its own display attributes, an ordered list
 * of typed child elements, and a separate documentation element. Every own attribute has a value
 * field and an "is default" flag; public setters clear the flag, and SaveTo writes only attributes
 * whose flag is cleared and whose value is not null. LoadFrom rebuilds the whole state from a
 * PatternInstanceElement and SaveTo writes it back, with children kept in the order of Items.
 * Children added to Items get this element as Parent through the ItemAdded handler, which rejects
 * unexpected types. GetElement follows a path of child segments down the tree, using per-type
 * filtered lists built on each access.
 */
using System.Collections;
using System.Collections.Generic;
using Artech.Genexus.Common.Objects;
using Artech.Common.Collections;
using Artech.Common.Properties;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXWorkWith
{
	/// <summary>
	/// Implements enumeration over Items so callers and Clone can walk children with foreach in
	/// insertion order.
	/// </summary>
	public class ViewTabRectangleElement : IEnumerable<IPXWorkWithInstanceElement>, IPXWorkWithInstanceElement
	{
		#region Element Status properties

		/// <summary>
		/// Set from the source element's name in LoadFrom; stays "&lt;Unknown&gt;" for elements
		/// built in code or by Clone.
		/// </summary>
		protected string m_ElementName;	// Don't add any property that represents a child of this element. Use only for the the own attributes of this element.

		// Name
		private string m_Name;		// _SAVE__Name_
		/// <summary>
		/// Each value field has a matching flag that is true until a setter or LoadFrom changes it;
		/// SaveAttribute checks the flag so untouched attributes are left out of the saved element.
		/// </summary>
		private bool m_IsNameDefault;
		// RowColumnsDependant
		private string m_RowColumnsDependant;		// _SAVE__RowColumnsDependant_
		private bool m_IsRowColumnsDependantDefault;
		// ControlType
		private string m_ControlType;		// _SAVE__ControlType_
		private bool m_IsControlTypeDefault;
		// Description
		private string m_Description;		// _SAVE__Description_
		private bool m_IsDescriptionDefault;
		// ColumnsStyle
		private string m_ColumnsStyle;		// _SAVE__ColumnsStyle_
		private bool m_IsColumnsStyleDefault;
		// RowsStyle
		private string m_RowsStyle;		// _SAVE__RowsStyle_
		private bool m_IsRowsStyleDefault;
		// Width
		private string m_Width;		// _SAVE__Width_
		private bool m_IsWidthDefault;
		// Height
		private string m_Height;		// _SAVE__Height_
		private bool m_IsHeightDefault;
		// ThemeClass
		private string m_ThemeClass;		// _SAVE__ThemeClass_
		private bool m_IsThemeClassDefault;
		// AttributeThemeClass
		private string m_AttributeThemeClass;		// _SAVE__AttributeThemeClass_
		private bool m_IsAttributeThemeClassDefault;
		// Maximized
		private bool m_Maximized;		// _SAVE__Maximized_
		private bool m_IsMaximizedDefault;

		// Documentation
		private DocumentationElement m_Documentation;

		// Items of this element
		private BaseCollection<IPXWorkWithInstanceElement> m_Items;

		#endregion

		#region Initialization

		/// <summary>
		/// Every new element starts from the same reset state, with empty child lists and all flags
		/// at their default.
		/// </summary>
		public ViewTabRectangleElement()
		{
			Initialize();
		}

		/// <summary>
		/// Replaces the documentation element and the Items collection with new instances, so any
		/// children held before are dropped and a later load does not add to them.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_Name = "";
			m_IsNameDefault = true;
			m_RowColumnsDependant = ViewTabRectangleElement.RowColumnsDependantValue.Default;
			m_IsRowColumnsDependantDefault = true;
			m_ControlType = ViewTabRectangleElement.RowColumnsDependantValue.Default;
			m_IsControlTypeDefault = true;
			m_Description = "";
			m_IsDescriptionDefault = true;
			m_ColumnsStyle = "";
			m_IsColumnsStyleDefault = true;
			m_RowsStyle = "";
			m_IsRowsStyleDefault = true;
			m_Width = "";
			m_IsWidthDefault = true;
			m_Height = "";
			m_IsHeightDefault = true;
			m_ThemeClass = null;
			m_IsThemeClassDefault = true;
			m_AttributeThemeClass = null;
			m_IsAttributeThemeClassDefault = true;
			m_Maximized = false;
			m_IsMaximizedDefault = true;

			// The documentation element is owned here and gets this element as its parent, so
			// paths through it lead back to this node.
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";

			m_Items = new BaseCollection<IPXWorkWithInstanceElement>();
			// This subscription is what sets Parent on each added child; without it children of a
			// newly built or loaded element would have no parent and Instance on them would fail.
			m_Items.ItemAdded += Items_ItemAdded;
		}

		#endregion

		#region Common Properties

		/// <summary>
		/// Resolves the owning instance by walking up through Parent, so it needs a parent; on a
		/// detached element Parent is null and this access throws NullReferenceException.
		/// </summary>
		public PXWorkWithInstance Instance
		{
			get
			{
				return this.Parent.Instance;
			}
		}

		// Parent
		private IPXWorkWithInstanceElement m_Parent;

		/// <summary>
		/// The setter is internal so only code in this assembly, such as the ItemAdded handler of a
		/// containing element, attaches the node to a parent.
		/// </summary>
		public IPXWorkWithInstanceElement Parent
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
		/// The interface view of Parent exposes only a getter, which is why parents cast a child to
		/// its concrete type to set it.
		/// </summary>
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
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
				return m_ElementName;
			}
		}

		#endregion

		#region Own Properties

		/// <summary>
		/// Assigning any value, even the same one or an empty string, clears the default flag, so
		/// the value is written on the next SaveTo unless it is null.
		/// </summary>
		public string Name
		{
			set
			{
				m_Name = value;
				m_IsNameDefault = false;
			}
			get
			{
				return m_Name;
			}
		}

		public string RowColumnsDependant
		{
			set
			{
				m_RowColumnsDependant = value;
				m_IsRowColumnsDependantDefault = false;
			}
			get
			{
				return m_RowColumnsDependant;
			}
		}

		/// <summary>
		/// String markers for RowColumnsDependant; "&lt;default&gt;" is the initial value and is
		/// paired with the default flag set in Initialize.
		/// </summary>
		public static class RowColumnsDependantValue
		{
			public const string Default = "<default>";

			public const string True = "True";

			public const string False = "False";
		}

		public string ControlType
		{
			set
			{
				m_ControlType = value;
				m_IsControlTypeDefault = false;
			}
			get
			{
				return m_ControlType;
			}
		}

		public string Description
		{
			set
			{
				m_Description = value;
				m_IsDescriptionDefault = false;
			}
			get
			{
				return m_Description;
			}
		}

		public string ColumnsStyle
		{
			set
			{
				m_ColumnsStyle = value;
				m_IsColumnsStyleDefault = false;
			}
			get
			{
				return m_ColumnsStyle;
			}
		}

		public string RowsStyle
		{
			set
			{
				m_RowsStyle = value;
				m_IsRowsStyleDefault = false;
			}
			get
			{
				return m_RowsStyle;
			}
		}

		public string Width
		{
			set
			{
				m_Width = value;
				m_IsWidthDefault = false;
			}
			get
			{
				return m_Width;
			}
		}

		public string Height
		{
			set
			{
				m_Height = value;
				m_IsHeightDefault = false;
			}
			get
			{
				return m_Height;
			}
		}

		public string ThemeClass
		{
			set
			{
				m_ThemeClass = value;
				m_IsThemeClassDefault = false;
			}
			get
			{
				return m_ThemeClass;
			}
		}

		public string AttributeThemeClass
		{
			set
			{
				m_AttributeThemeClass = value;
				m_IsAttributeThemeClassDefault = false;
			}
			get
			{
				return m_AttributeThemeClass;
			}
		}

		/// <summary>
		/// Being a bool it can never be null, so once set it is always saved, whether true or
		/// false.
		/// </summary>
		public bool Maximized
		{
			set
			{
				m_Maximized = value;
				m_IsMaximizedDefault = false;
			}
			get
			{
				return m_Maximized;
			}
		}

		// Returns the rows collection of the current element
		public IBaseCollection<RowElement> Rows
		{
			// Builds a new filtered list on every access, keeping Items order; index 0 here is the
			// first RowElement in Items, not Items[0]. Adding to the returned list does not change
			// Items. The other typed properties below follow the same scheme.
			get
			{
				IBaseCollection<RowElement> ret = new BaseCollection<RowElement>();
				foreach (IPXWorkWithInstanceElement item in m_Items)
				{
					if (item is RowElement)
						ret.Add((RowElement)item);
				}
				return ret.AsReadOnly();
			}
		}

		// Returns the attributes collection of the current element
		public IBaseCollection<AttributeElement> Attributes
		{
			get
			{
				IBaseCollection<AttributeElement> ret = new BaseCollection<AttributeElement>();
				foreach (IPXWorkWithInstanceElement item in m_Items)
				{
					if (item is AttributeElement)
						ret.Add((AttributeElement)item);
				}
				return ret.AsReadOnly();
			}
		}

		// Returns the variables collection of the current element
		public IBaseCollection<VariableElement> Variables
		{
			get
			{
				IBaseCollection<VariableElement> ret = new BaseCollection<VariableElement>();
				foreach (IPXWorkWithInstanceElement item in m_Items)
				{
					if (item is VariableElement)
						ret.Add((VariableElement)item);
				}
				return ret.AsReadOnly();
			}
		}

		// Returns the variable references collection of the current element
		public IBaseCollection<VariableReferenceElement> VariableReferences
		{
			get
			{
				IBaseCollection<VariableReferenceElement> ret = new BaseCollection<VariableReferenceElement>();
				foreach (IPXWorkWithInstanceElement item in m_Items)
				{
					if (item is VariableReferenceElement)
						ret.Add((VariableReferenceElement)item);
				}
				return ret.AsReadOnly();
			}
		}

		// Returns the view tab columns collection of the current element
		public IBaseCollection<ViewTabColumnsElement> Columns
		{
			get
			{
				IBaseCollection<ViewTabColumnsElement> ret = new BaseCollection<ViewTabColumnsElement>();
				foreach (IPXWorkWithInstanceElement item in m_Items)
				{
					if (item is ViewTabColumnsElement)
						ret.Add((ViewTabColumnsElement)item);
				}
				return ret.AsReadOnly();
			}
		}

		// Returns the labels collection of the current element
		public IBaseCollection<LabelElement> Labels
		{
			get
			{
				IBaseCollection<LabelElement> ret = new BaseCollection<LabelElement>();
				foreach (IPXWorkWithInstanceElement item in m_Items)
				{
					if (item is LabelElement)
						ret.Add((LabelElement)item);
				}
				return ret.AsReadOnly();
			}
		}

		// Returns the actions collection of the current element
		public IBaseCollection<ActionElement> Actions
		{
			get
			{
				IBaseCollection<ActionElement> ret = new BaseCollection<ActionElement>();
				foreach (IPXWorkWithInstanceElement item in m_Items)
				{
					if (item is ActionElement)
						ret.Add((ActionElement)item);
				}
				return ret.AsReadOnly();
			}
		}

		// Returns the action references collection of the current element
		public IBaseCollection<ActionReferenceElement> ActionReferences
		{
			get
			{
				IBaseCollection<ActionReferenceElement> ret = new BaseCollection<ActionReferenceElement>();
				foreach (IPXWorkWithInstanceElement item in m_Items)
				{
					if (item is ActionReferenceElement)
						ret.Add((ActionReferenceElement)item);
				}
				return ret.AsReadOnly();
			}
		}

		// Returns the documentation element of the current element
		public DocumentationElement Documentation
		{
			get
			{
				return m_Documentation;
			}
		}

		#endregion

		#region Collection Properties

		/// <summary>
		/// Returns the live collection, so adding through it raises ItemAdded and sets the child's
		/// Parent just like the Add methods do.
		/// </summary>
		public IBaseCollection<IPXWorkWithInstanceElement> Items
		{
			get
			{
				return m_Items;
			}
		}

		#endregion

		#region IEnumerable<IPXWorkWithInstanceElement> and IEnumerable Members

		/// <summary>
		/// Enumerates Items directly, so documentation content is not included; callers reach it
		/// through Documentation.
		/// </summary>
		public IEnumerator<IPXWorkWithInstanceElement> GetEnumerator()
		{
			return m_Items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return ((IEnumerable)m_Items).GetEnumerator();
		}

		#endregion

		#region Custom Methods

		// Adds a new element to Items
		public void Add(IPXWorkWithInstanceElement item)
		{
			// Goes through the Items collection so the ItemAdded handler sets Parent, or throws
			// PatternInstanceException for a type it does not accept.
			m_Items.Add(item);
		}

		// Adds a new row
		public RowElement AddRow()
		{
			// The new row is appended after all existing children and returned so the caller can
			// fill it in; it already has this element as Parent.
			RowElement item = new RowElement();
			m_Items.Add(item);
			return item;
		}

		void Rows_ItemAdded(object sender, CollectionItemEventArgs<RowElement> e)
		{
			e.Data.Parent = this;
		}

		// Adds a new attribute
		public AttributeElement AddAttribute()
		{
			AttributeElement item = new AttributeElement();
			m_Items.Add(item);
			return item;
		}

		// Adds a new attribute
		public AttributeElement AddAttribute(Attribute name)
		{
			AttributeElement item = new AttributeElement(name);
			m_Items.Add(item);
			return item;
		}

		// Finds the first attribute for which the predicate returns true.
		// Returns null if it doesn't find it.
		public AttributeElement FindAttribute(Attribute name)
		{
			// Searches a fresh AttributeElement-only snapshot in Items order and compares with ==,
			// so when two attributes match, the earlier one is returned.
			return Attributes.Find
				(delegate(AttributeElement attributeElement)
				{
					return attributeElement.Name == name;
				}
				);
		}

		void Attributes_ItemAdded(object sender, CollectionItemEventArgs<AttributeElement> e)
		{
			e.Data.Parent = this;
		}

		// Adds a new variable
		public VariableElement AddVariable()
		{
			VariableElement item = new VariableElement();
			m_Items.Add(item);
			return item;
		}

		// Adds a new variable
		public VariableElement AddVariable(string name)
		{
			VariableElement item = new VariableElement(name);
			m_Items.Add(item);
			return item;
		}

		// Finds the first variable for which the predicate returns true.
		// Returns null if it doesn't find it.
		public VariableElement FindVariable(string name)
		{
			return Variables.Find
				(delegate(VariableElement variableElement)
				{
					return variableElement.Name == name;
				}
				);
		}

		void Variables_ItemAdded(object sender, CollectionItemEventArgs<VariableElement> e)
		{
			e.Data.Parent = this;
		}

		// Adds a new variable reference
		public VariableReferenceElement AddVariableReference()
		{
			VariableReferenceElement item = new VariableReferenceElement();
			m_Items.Add(item);
			return item;
		}

		void VariableReferences_ItemAdded(object sender, CollectionItemEventArgs<VariableReferenceElement> e)
		{
			e.Data.Parent = this;
		}

		// Adds a new view tab columns
		public ViewTabColumnsElement AddViewTabColumns()
		{
			ViewTabColumnsElement item = new ViewTabColumnsElement();
			m_Items.Add(item);
			return item;
		}

		void Columns_ItemAdded(object sender, CollectionItemEventArgs<ViewTabColumnsElement> e)
		{
			e.Data.Parent = this;
		}

		// Adds a new label
		public LabelElement AddLabel()
		{
			LabelElement item = new LabelElement();
			m_Items.Add(item);
			return item;
		}

		void Labels_ItemAdded(object sender, CollectionItemEventArgs<LabelElement> e)
		{
			e.Data.Parent = this;
		}

		// Adds a new action
		public ActionElement AddAction()
		{
			ActionElement item = new ActionElement();
			m_Items.Add(item);
			return item;
		}

		// Adds a new action
		public ActionElement AddAction(string name)
		{
			ActionElement item = new ActionElement(name);
			m_Items.Add(item);
			return item;
		}

		// Finds the first action for which the predicate returns true.
		// Returns null if it doesn't find it.
		public ActionElement FindAction(string name)
		{
			return Actions.Find
				(delegate(ActionElement actionElement)
				{
					return actionElement.Name == name;
				}
				);
		}

		void Actions_ItemAdded(object sender, CollectionItemEventArgs<ActionElement> e)
		{
			e.Data.Parent = this;
		}

		// Adds a new action reference
		public ActionReferenceElement AddActionReference()
		{
			ActionReferenceElement item = new ActionReferenceElement();
			m_Items.Add(item);
			return item;
		}

		// Adds a new action reference
		public ActionReferenceElement AddActionReference(string name)
		{
			ActionReferenceElement item = new ActionReferenceElement(name);
			m_Items.Add(item);
			return item;
		}

		// Finds the first actionReference for which the predicate returns true.
		// Returns null if it doesn't find it.
		public ActionReferenceElement FindActionReference(string name)
		{
			return ActionReferences.Find
				(delegate(ActionReferenceElement actionReferenceElement)
				{
					return actionReferenceElement.Name == name;
				}
				);
		}

		void ActionReferences_ItemAdded(object sender, CollectionItemEventArgs<ActionReferenceElement> e)
		{
			e.Data.Parent = this;
		}

		// Adds a new documentationContent
		public DocumentationContentElement AddDocumentationContent()
		{
			// Content goes into the documentation element, not Items, so it is not part of
			// enumeration or the typed lists.
			DocumentationContentElement item = new DocumentationContentElement();
			m_Documentation.Add(item);
			return item;
		}

		/// <summary>
		/// Runs for every addition to Items; the if chain casts to each concrete type because only
		/// those expose a Parent setter. The accepted types are the same eight that LoadFrom,
		/// SaveTo and GetElement handle, so any other child type fails here rather than being
		/// silently dropped on save.
		/// </summary>
		void Items_ItemAdded(object sender, CollectionItemEventArgs<IPXWorkWithInstanceElement> e)
		{
			if (e.Data is RowElement)
				((RowElement)e.Data).Parent = this;
			else if (e.Data is AttributeElement)
				((AttributeElement)e.Data).Parent = this;
			else if (e.Data is VariableElement)
				((VariableElement)e.Data).Parent = this;
			else if (e.Data is VariableReferenceElement)
				((VariableReferenceElement)e.Data).Parent = this;
			else if (e.Data is ViewTabColumnsElement)
				((ViewTabColumnsElement)e.Data).Parent = this;
			else if (e.Data is LabelElement)
				((LabelElement)e.Data).Parent = this;
			else if (e.Data is ActionElement)
				((ActionElement)e.Data).Parent = this;
			else if (e.Data is ActionReferenceElement)
				((ActionReferenceElement)e.Data).Parent = this;
			else
				throw new PatternInstanceException(
					string.Format("An object of an unexpected type {0} was added as child of {1}.",
					e.Data.GetType(), this.GetType()));
		}

		#endregion

		#region Serialized Ids
		/// <summary>
		/// Copied from the source element in LoadFrom and from the target element at the end of
		/// SaveTo, so it reflects the element this object was last read from or written to.
		/// </summary>
		string m_InternalPath;
		public string InternalPath { get { return m_InternalPath; } internal set { m_InternalPath = value; } }
		#endregion

		#region Serialization Methods

		/// <summary>
		/// Reads own attributes and then children from a PatternInstanceElement whose Type must be
		/// "ViewTabRectangle", otherwise PatternInstanceException is thrown.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			if (element == null)
				throw new System.ArgumentNullException("element");
			if (element.Type != "ViewTabRectangle")
			{
				throw new PatternInstanceException(
					string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'",
					this.GetType().FullName, "ViewTabRectangle"));
			}

			// Reset happens after the type check, so a rejected element leaves the current state
			// unchanged, and a valid one replaces all children instead of appending to them.
			Initialize();

			// For each attribute both the value and whether the source marks it as default are
			// copied, so a later SaveTo writes back the same set of attributes that were present.
			m_ElementName = element.Name;

			// Name
			m_Name = element.Attributes.GetPropertyValue<string>("name");
			m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
			// RowColumnsDependant
			m_RowColumnsDependant = element.Attributes.GetPropertyValue<string>("rowColumnsDependant");
			m_IsRowColumnsDependantDefault = element.Attributes.IsPropertyDefault("rowColumnsDependant");
			// ControlType
			m_ControlType = element.Attributes.GetPropertyValue<string>("controlType");
			m_IsControlTypeDefault = element.Attributes.IsPropertyDefault("controlType");
			// Description
			m_Description = element.Attributes.GetPropertyValue<string>("description");
			m_IsDescriptionDefault = element.Attributes.IsPropertyDefault("description");
			// ColumnsStyle
			m_ColumnsStyle = element.Attributes.GetPropertyValue<string>("columnsStyle");
			m_IsColumnsStyleDefault = element.Attributes.IsPropertyDefault("columnsStyle");
			// RowsStyle
			m_RowsStyle = element.Attributes.GetPropertyValue<string>("rowsStyle");
			m_IsRowsStyleDefault = element.Attributes.IsPropertyDefault("rowsStyle");
			// Width
			m_Width = element.Attributes.GetPropertyValue<string>("width");
			m_IsWidthDefault = element.Attributes.IsPropertyDefault("width");
			// Height
			m_Height = element.Attributes.GetPropertyValue<string>("height");
			m_IsHeightDefault = element.Attributes.IsPropertyDefault("height");
			// ThemeClass
			m_ThemeClass = element.Attributes.GetPropertyValue<string>("themeClass");
			m_IsThemeClassDefault = element.Attributes.IsPropertyDefault("themeClass");
			// AttributeThemeClass
			m_AttributeThemeClass = element.Attributes.GetPropertyValue<string>("attributeThemeClass");
			m_IsAttributeThemeClassDefault = element.Attributes.IsPropertyDefault("attributeThemeClass");
			// Maximized
			m_Maximized = element.Attributes.GetPropertyValue<bool>("maximized");
			m_IsMaximizedDefault = element.Attributes.IsPropertyDefault("maximized");

			// Children are loaded by their element name and added through Add, so each gets its
			// Parent set and keeps the source order within Items.
			foreach (PatternInstanceElement subElement in element.Children)
			{
				switch (subElement.Name)
				{
					case "row":
						RowElement subRowElement = new RowElement();
						subRowElement.LoadFrom(subElement);
						this.Add(subRowElement);
						break;
					case "attribute":
						AttributeElement subAttributeElement = new AttributeElement();
						subAttributeElement.LoadFrom(subElement);
						this.Add(subAttributeElement);
						break;
					case "variable":
						VariableElement subVariableElement = new VariableElement();
						subVariableElement.LoadFrom(subElement);
						this.Add(subVariableElement);
						break;
					case "variableReference":
						VariableReferenceElement subVariableReferenceElement = new VariableReferenceElement();
						subVariableReferenceElement.LoadFrom(subElement);
						this.Add(subVariableReferenceElement);
						break;
					case "columns":
						ViewTabColumnsElement subColumnsElement = new ViewTabColumnsElement();
						subColumnsElement.LoadFrom(subElement);
						this.Add(subColumnsElement);
						break;
					case "label":
						LabelElement subLabelElement = new LabelElement();
						subLabelElement.LoadFrom(subElement);
						this.Add(subLabelElement);
						break;
					case "action":
						ActionElement subActionElement = new ActionElement();
						subActionElement.LoadFrom(subElement);
						this.Add(subActionElement);
						break;
					case "actionReference":
						ActionReferenceElement subActionReferenceElement = new ActionReferenceElement();
						subActionReferenceElement.LoadFrom(subElement);
						this.Add(subActionReferenceElement);
						break;
					case "documentation":
						// Every child of the documentation node is loaded as a content element,
						// whatever its name, and added to the documentation element rather than to
						// Items.
						foreach (PatternInstanceElement docSubElement in subElement.Children)
						{
							DocumentationContentElement subSubElement = new DocumentationContentElement();
							subSubElement.LoadFrom(docSubElement);
							this.Documentation.Add(subSubElement);
						}
						break;
					default:
						// Elements that were not catched here will be considered as elements originated by other
						// external patterns. They will be ignored and not serialized later. 
						break;
				}
			}
		}

		/// <summary>
		/// Rebuilds the target element from scratch: clears it, writes the non-default attributes,
		/// then the documentation node, then one child per item in Items order.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new System.ArgumentNullException("element");
			if (element.Type != "ViewTabRectangle")
			{
				throw new PatternInstanceException(
					string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'",
					this.GetType().FullName, "ViewTabRectangle"));
			}

			// Clear out all the contents so we start from a "fresh" element
			element.Initialize();

			// Set a special property that allows certain controls to internally serialize at design time
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			// Name _SAVE__Name_
			SaveAttribute(element, "name", m_Name, m_IsNameDefault);
			// RowColumnsDependant _SAVE__RowColumnsDependant_
			SaveAttribute(element, "rowColumnsDependant", m_RowColumnsDependant, m_IsRowColumnsDependantDefault);
			// ControlType _SAVE__ControlType_
			SaveAttribute(element, "controlType", m_ControlType, m_IsControlTypeDefault);
			// Description _SAVE__Description_
			SaveAttribute(element, "description", m_Description, m_IsDescriptionDefault);
			// ColumnsStyle _SAVE__ColumnsStyle_
			SaveAttribute(element, "columnsStyle", m_ColumnsStyle, m_IsColumnsStyleDefault);
			// RowsStyle _SAVE__RowsStyle_
			SaveAttribute(element, "rowsStyle", m_RowsStyle, m_IsRowsStyleDefault);
			// Width _SAVE__Width_
			SaveAttribute(element, "width", m_Width, m_IsWidthDefault);
			// Height _SAVE__Height_
			SaveAttribute(element, "height", m_Height, m_IsHeightDefault);
			// ThemeClass _SAVE__ThemeClass_
			SaveAttribute(element, "themeClass", m_ThemeClass, m_IsThemeClassDefault);
			// AttributeThemeClass _SAVE__AttributeThemeClass_
			SaveAttribute(element, "attributeThemeClass", m_AttributeThemeClass, m_IsAttributeThemeClassDefault);
			// Maximized _SAVE__Maximized_
			SaveAttribute(element, "maximized", m_Maximized, m_IsMaximizedDefault);

			// Reused for every child node created below; each one is filled by the child's own
			// SaveTo.
			PatternInstanceElement subElement;
			if (m_Documentation != null)
			{
				// The documentation node is created only when there is content; with zero items
				// the loop below does not run, so the indexer never looks up a missing node.
				if (m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}
				foreach (DocumentationContentElement item in m_Documentation)
				{
					// Each content item gets its own "content" child under the single
					// documentation node, in the order held by Documentation.
					subElement = element.Children["documentation"].Children.AddNewElement("content");
					item.SaveTo(subElement);
				}
			}

			// Child node names match the switch cases in LoadFrom and GetElement, which lets a
			// saved element be loaded again and addressed by path.
			foreach (IPXWorkWithInstanceElement item in m_Items)
			{
				if (item is RowElement)
				{
					subElement = element.Children.AddNewElement("row");
					((RowElement)item).SaveTo(subElement);
				}
				else if (item is AttributeElement)
				{
					subElement = element.Children.AddNewElement("attribute");
					((AttributeElement)item).SaveTo(subElement);
				}
				else if (item is VariableElement)
				{
					subElement = element.Children.AddNewElement("variable");
					((VariableElement)item).SaveTo(subElement);
				}
				else if (item is VariableReferenceElement)
				{
					subElement = element.Children.AddNewElement("variableReference");
					((VariableReferenceElement)item).SaveTo(subElement);
				}
				else if (item is ViewTabColumnsElement)
				{
					subElement = element.Children.AddNewElement("columns");
					((ViewTabColumnsElement)item).SaveTo(subElement);
				}
				else if (item is LabelElement)
				{
					subElement = element.Children.AddNewElement("label");
					((LabelElement)item).SaveTo(subElement);
				}
				else if (item is ActionElement)
				{
					subElement = element.Children.AddNewElement("action");
					((ActionElement)item).SaveTo(subElement);
				}
				else if (item is ActionReferenceElement)
				{
					subElement = element.Children.AddNewElement("actionReference");
					((ActionReferenceElement)item).SaveTo(subElement);
				}
			}

			// Taken after the target has been written so InternalPath matches the element this
			// object was just saved to.
			InternalPath = element.InternalPath;

			// Restore the special property that allows certain controls to internally serialize at design time
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		// _MODI__SaveAttribute_
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			// Skips an attribute when its flag is still default or its value is null; for example
			// Width set to "100" is written as "width", while ThemeClass left at its initial null,
			// or set to null, is not written at all.
			if (!isAttDefault && attValue != null)
				element.Attributes[attName] = attValue;
		}

		#endregion

		#region Clone

		/// <summary>
		/// Builds a detached copy; ElementName and InternalPath are not carried over, and the copy
		/// has no parent until it is added somewhere.
		/// </summary>
		public ViewTabRectangleElement Clone()
		{
			ViewTabRectangleElement ret = new ViewTabRectangleElement();

			// Copying through the setters clears every default flag on the copy, so for example an
			// untouched Width of "" on the original becomes an explicit "width" attribute when the
			// copy is saved, while null values such as an unset ThemeClass are still skipped.
			ret.Name = this.Name;
			ret.RowColumnsDependant = this.RowColumnsDependant;
			ret.ControlType = this.ControlType;
			ret.Description = this.Description;
			ret.ColumnsStyle = this.ColumnsStyle;
			ret.RowsStyle = this.RowsStyle;
			ret.Width = this.Width;
			ret.Height = this.Height;
			ret.ThemeClass = this.ThemeClass;
			ret.AttributeThemeClass = this.AttributeThemeClass;
			ret.Maximized = this.Maximized;
			// Documentation content is cloned item by item into the copy's own documentation
			// element.
			foreach (DocumentationContentElement documentationContent in this.Documentation)
			{
				ret.Documentation.Add(documentationContent.Clone());
			}

			// Children are cloned through the interface and added with Add, so each cloned child
			// gets the copy as Parent.
			foreach (IPXWorkWithInstanceElement item in this)
			{
				ret.Add(item.Clone());
			}

			return ret;
		}

		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			return this.Clone();
		}

		#endregion

		#region Advanced Get Element

		/// <summary>
		/// Consumes the path list as it descends, removing the segment it handles before passing
		/// the rest to the child, so the caller's list is changed. An empty path means this element
		/// itself is the target.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
				return this;
			string name;
			int index;
			// The first segment is split into a child name and an index, then removed before the
			// switch.
			PXWorkWithInstance.ParseChildPath(path[0], out name, out index);
			path.RemoveAt(0);
			switch (name)
			{
				case "row":
					// The index counts only children of that name; "row" with index 1 is the
					// second RowElement in Items even if other child types come before it. An
					// index out of range ends the search and null is returned.
					if (Rows != null && index >= 0 && index < Rows.Count)
						return Rows[index].GetElement(path);
					break;
				case "attribute":
					if (Attributes != null && index >= 0 && index < Attributes.Count)
						return Attributes[index].GetElement(path);
					break;
				case "variable":
					if (Variables != null && index >= 0 && index < Variables.Count)
						return Variables[index].GetElement(path);
					break;
				case "variableReference":
					if (VariableReferences != null && index >= 0 && index < VariableReferences.Count)
						return VariableReferences[index].GetElement(path);
					break;
				case "columns":
					if (Columns != null && index >= 0 && index < Columns.Count)
						return Columns[index].GetElement(path);
					break;
				case "label":
					if (Labels != null && index >= 0 && index < Labels.Count)
						return Labels[index].GetElement(path);
					break;
				case "action":
					if (Actions != null && index >= 0 && index < Actions.Count)
						return Actions[index].GetElement(path);
					break;
				case "actionReference":
					if (ActionReferences != null && index >= 0 && index < ActionReferences.Count)
						return ActionReferences[index].GetElement(path);
					break;
				// Documentation can be the target itself when no segments remain, or be followed
				// by a "content" segment that selects one content item by index.
				case "documentation":
					if (path.Count == 0)
						return this.Documentation;
					else
					{
						string subName;
						int subIndex;
						PXWorkWithInstance.ParseChildPath(path[0], out subName, out subIndex);
						// Any name other than "content" under documentation throws, while an
						// unknown name at this level throws in the default case below.
						if (subName != "content")
							throw new PatternInstanceException(
								string.Format("Child '{0}' not found in '{1}'.", name + "/" + subName, this.GetType()));
						path.RemoveAt(0);
						if (this.Documentation != null && subIndex >= 0 && subIndex < this.Documentation.Count)
							return this.Documentation[subIndex].GetElement(path);
					}
					break;
				default:
					throw new PatternInstanceException(
						string.Format("Child '{0}' not found in '{1}'.", name, this.GetType()));
			}
			// Reached when a known child name has an index outside its typed list, so a bad index
			// gives null while a bad name throws.
			return null;
		}

		#endregion

		/// <summary>
		/// Returns the same fixed text for every instance, whatever its Name.
		/// </summary>
		public override string ToString()
		{
			return "Rectangle";
		}
	}
}
