/*
 * Holds one tab of a parameter-request pattern instance as an in-memory tree node, and converts it
 * to and from a PatternInstanceElement. All child elements of the mixed kinds (rows, attributes,
 * variables, labels, actions and so on) live in one ordered collection, whose ItemAdded hook sets
 * each child's Parent back to this tab. The typed properties such as Rows or Actions are filtered
 * snapshots of that collection. LoadFrom rebuilds the whole state from a stored element, SaveTo
 * writes it back in the same item order, and GetElement walks a name/index path down the tree.
 * Each scalar property carries a flag recording whether it still holds its default, so that
 * defaults are not written out on save.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Artech.Common.Collections;
using Artech.Common.Properties;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Services;
using Artech.Genexus.Common.Objects;
using Artech.Udm.Framework;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXParameterRequest
{
	/// <summary>
	/// Tab node that enumerates its mixed child elements in insertion order and also acts as a
	/// child element of a TabsElement.
	/// </summary>
	public class TabElement: IEnumerable<IPXParameterRequestInstanceElement>, IPXParameterRequestInstanceElement
	{
		/// <summary>
		/// Set to a placeholder by Initialize and replaced only by LoadFrom with the stored
		/// element's name; no public setter changes it.
		/// </summary>
		protected string m_ElementName;
		private string m_Description;
		/// <summary>
		/// True until Description is assigned or LoadFrom reads a non-default value; SaveTo skips
		/// the description attribute while this is true.
		/// </summary>
		private bool m_IsDescriptionDefault;
		/// <summary>
		/// Lazily resolved cache of the image; after LoadFrom it stays null until the Image getter
		/// first resolves m_ImageReference.
		/// </summary>
		private Image m_Image;
		/// <summary>
		/// Persisted form of the image; this reference, not m_Image, is what SaveTo writes and what
		/// LoadFrom restores.
		/// </summary>
		private KBObjectReference m_ImageReference;
		private bool m_IsImageDefault;
		private string m_ColumnsStyle;
		private bool m_IsColumnsStyleDefault;
		private string m_RowsStyle;
		private bool m_IsRowsStyleDefault;
		/// <summary>
		/// Documentation lives outside m_Items, so it is loaded, saved, cloned and addressed by
		/// path separately from the other children.
		/// </summary>
		private DocumentationElement m_Documentation;
		/// <summary>
		/// Single ordered store for every child kind; the typed views and SaveTo both read from it,
		/// so the relative order of rows, attributes and the rest is kept across save and load.
		/// </summary>
		private BaseCollection<IPXParameterRequestInstanceElement> m_Items;
		/// <summary>
		/// Back-link set by the owning TabsElement; Instance and the lazy Image lookup both go
		/// through it and therefore need it to be set.
		/// </summary>
		private TabsElement m_Parent;
		private string m_InternalPath;
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public TabElement() {
			// Sets every field to its default, so a new tab starts empty with all properties
			// flagged as default.
			Initialize();
		}
		
		/// <summary>
		/// Initialize object.
		/// </summary>
		public void Initialize() {
			// Resets the whole state, including a fresh item collection; LoadFrom calls this so
			// that reloading replaces the old children instead of appending to them.
			m_ElementName = "<Unknown>";
m_Description = "";
m_IsDescriptionDefault = true;
m_Image = null;
m_ImageReference = null;
m_IsImageDefault = true;
m_ColumnsStyle = "";
m_IsColumnsStyleDefault = true;
m_RowsStyle = "";
m_IsRowsStyleDefault = true;
// A new documentation node is created on every reset and linked back to this tab under the fixed
// name "documentation".
m_Documentation = new DocumentationElement();
	m_Documentation.Parent = this;
	m_Documentation.ElementName = "documentation"; 
// The ItemAdded handler must be attached to each new collection, or children added later would
// keep a null Parent and their Instance lookups would fail.
m_Items = new BaseCollection<IPXParameterRequestInstanceElement>();
		// Setup events hooks
m_Items.ItemAdded += new EventHandler<CollectionItemEventArgs<IPXParameterRequestInstanceElement>>(Items_ItemAdded); }
		
		/// <summary>
		/// Get parent instance.
		/// </summary>
		public PXParameterRequestInstance Instance
		{
			get
			{
				// Delegates up through the TabsElement parent; when Parent is null this
				// dereference throws rather than returning null.
				return ((IPXParameterRequestInstanceElement) Parent).Instance;
			}
		}
		
		/// <summary>
		/// Gets or sets instance element's parent.
		/// </summary>
		public TabsElement Parent
		{
			get
			{
				return m_Parent;
			}
			// Internal so that only code in this assembly, such as the owning tabs collection, can
			// re-parent a tab.
			internal set
			{
				m_Parent = value;
			}
		}
		
		/// <summary>
		/// Gets Parent.
		/// </summary>
		IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Parent
		{
			get
			{
				return Parent;
			}
		}
		
		/// <summary>
		/// Gets element name.
		/// </summary>
		internal string ElementName
		{
			get
			{
				return m_ElementName;
			}
		}
		
		/// <summary>
		/// Gets or sets description.
		/// </summary>
		public string Description
		{
			get
			{
				return m_Description;
			}
			set
			{
				// Any assignment, even of the same or an empty string, clears the default flag, so
				// the value will be written by SaveTo.
				m_Description = value;
				m_IsDescriptionDefault = false;
			}
		}
		
		/// <summary>
		/// Gets or sets image.
		/// </summary>
		public Image Image
		{
			get
			{
				// Resolves the stored reference against the model only on first read and caches
				// the result; this needs Parent to be set, because Instance is reached through it.
				if (m_Image == null && m_ImageReference != null) {
					m_Image = (Image) m_ImageReference.GetKBObject(Instance.Model);
				}
				return m_Image;
			}
			set
			{
				m_Image = value;
				// Keeps the reference in step with the object so SaveTo persists the new choice;
				// assigning null clears both but still marks the property as non-default.
				m_ImageReference = value != null ? new KBObjectReference(value) : null;
				m_IsImageDefault = false;
			}
		}
		
		/// <summary>
		/// Gets image name.
		/// </summary>
		public string ImageName
		{
			get
			{
				// Reads through the Image getter, so asking for the name can trigger the lazy
				// model lookup.
				return Image != null ? Image.Name : null;
			}
		}
		
		/// <summary>
		/// Gets or sets columnsStyle.
		/// </summary>
		public string ColumnsStyle
		{
			get
			{
				return m_ColumnsStyle;
			}
			set
			{
				// Same default-flag rule as Description: every set marks the value for saving.
				m_ColumnsStyle = value;
				m_IsColumnsStyleDefault = false;
			}
		}
		
		/// <summary>
		/// Gets or sets rowsStyle.
		/// </summary>
		public string RowsStyle
		{
			get
			{
				return m_RowsStyle;
			}
			set
			{
				// Same default-flag rule as Description: every set marks the value for saving.
				m_RowsStyle = value;
				m_IsRowsStyleDefault = false;
			}
		}
		
		/// <summary>
		/// Gets rows.
		/// </summary>
		public IBaseCollection<RowElement> Rows
		{
			get
			{
				// Builds a new list on each access by scanning m_Items, so the cost is linear in
				// the item count and later changes to the tab do not show up in an earlier result.
				BaseCollection<RowElement> result = new BaseCollection<RowElement>();
				// Keeps only the items whose runtime type passes the RowElement test, in their
				// original order; with items [row, attribute, row] this returns the first and
				// third items.
				foreach (IPXParameterRequestInstanceElement item in m_Items) {
					if (item is RowElement) {
						result.Add((RowElement) item);
					}
				}
				// Returned read-only because it is a derived view; new rows must go through AddRow
				// or Add so they land in m_Items.
				return result.AsReadOnly();
			}
		}
		
		/// <summary>
		/// Gets attributes.
		/// </summary>
		public IBaseCollection<AttributeElement> Attributes
		{
			get
			{
				// Same per-call filtering as Rows, here for AttributeElement items.
				BaseCollection<AttributeElement> result = new BaseCollection<AttributeElement>();
				foreach (IPXParameterRequestInstanceElement item in m_Items) {
					if (item is AttributeElement) {
						result.Add((AttributeElement) item);
					}
				}
				return result.AsReadOnly();
			}
		}
		
		/// <summary>
		/// Gets variables.
		/// </summary>
		public IBaseCollection<VariableElement> Variables
		{
			get
			{
				// Same per-call filtering as Rows, here for VariableElement items.
				BaseCollection<VariableElement> result = new BaseCollection<VariableElement>();
				foreach (IPXParameterRequestInstanceElement item in m_Items) {
					if (item is VariableElement) {
						result.Add((VariableElement) item);
					}
				}
				return result.AsReadOnly();
			}
		}
		
		/// <summary>
		/// Gets variableReferences.
		/// </summary>
		public IBaseCollection<VariableReferenceElement> VariableReferences
		{
			get
			{
				// Same per-call filtering as Rows, here for VariableReferenceElement items.
				BaseCollection<VariableReferenceElement> result = new BaseCollection<VariableReferenceElement>();
				foreach (IPXParameterRequestInstanceElement item in m_Items) {
					if (item is VariableReferenceElement) {
						result.Add((VariableReferenceElement) item);
					}
				}
				return result.AsReadOnly();
			}
		}
		
		/// <summary>
		/// Gets columns.
		/// </summary>
		public IBaseCollection<ColumnsElement> Columns
		{
			get
			{
				// Same per-call filtering as Rows, here for ColumnsElement items.
				BaseCollection<ColumnsElement> result = new BaseCollection<ColumnsElement>();
				foreach (IPXParameterRequestInstanceElement item in m_Items) {
					if (item is ColumnsElement) {
						result.Add((ColumnsElement) item);
					}
				}
				return result.AsReadOnly();
			}
		}
		
		/// <summary>
		/// Gets labels.
		/// </summary>
		public IBaseCollection<LabelElement> Labels
		{
			get
			{
				// Same per-call filtering as Rows, here for LabelElement items.
				BaseCollection<LabelElement> result = new BaseCollection<LabelElement>();
				foreach (IPXParameterRequestInstanceElement item in m_Items) {
					if (item is LabelElement) {
						result.Add((LabelElement) item);
					}
				}
				return result.AsReadOnly();
			}
		}
		
		/// <summary>
		/// Gets actions.
		/// </summary>
		public IBaseCollection<ActionElement> Actions
		{
			get
			{
				// Same per-call filtering as Rows, here for ActionElement items.
				BaseCollection<ActionElement> result = new BaseCollection<ActionElement>();
				foreach (IPXParameterRequestInstanceElement item in m_Items) {
					if (item is ActionElement) {
						result.Add((ActionElement) item);
					}
				}
				return result.AsReadOnly();
			}
		}
		
		/// <summary>
		/// Gets actionReferences.
		/// </summary>
		public IBaseCollection<ActionReferenceElement> ActionReferences
		{
			get
			{
				// Same per-call filtering as Rows, here for ActionReferenceElement items.
				BaseCollection<ActionReferenceElement> result = new BaseCollection<ActionReferenceElement>();
				foreach (IPXParameterRequestInstanceElement item in m_Items) {
					if (item is ActionReferenceElement) {
						result.Add((ActionReferenceElement) item);
					}
				}
				return result.AsReadOnly();
			}
		}
		
		/// <summary>
		/// Gets rectangles.
		/// </summary>
		public IBaseCollection<RectangleElement> Rectangles
		{
			get
			{
				// Same per-call filtering as Rows, here for RectangleElement items.
				BaseCollection<RectangleElement> result = new BaseCollection<RectangleElement>();
				foreach (IPXParameterRequestInstanceElement item in m_Items) {
					if (item is RectangleElement) {
						result.Add((RectangleElement) item);
					}
				}
				return result.AsReadOnly();
			}
		}
		
		/// <summary>
		/// Gets documentation.
		/// </summary>
		public DocumentationElement Documentation
		{
			get
			{
				return m_Documentation;
			}
		}

		/// <summary>
		/// Gets items.
		/// </summary>
		public IBaseCollection<IPXParameterRequestInstanceElement> Items
		{
			get
			{
				// Returns the live collection, not a copy, so items added through it still pass
				// through Items_ItemAdded and get their Parent set.
				return m_Items;
			}
		}
		
		/// <summary>
		/// Returns an enumerator that iterates through a collection.
		/// </summary>
		public IEnumerator<IPXParameterRequestInstanceElement> GetEnumerator() {
			// Enumerates every child kind in insertion order; documentation content is not part of
			// this sequence.
			return m_Items.GetEnumerator();
		}
		
		/// <summary>
		/// Returns an enumerator that iterates through a collection.
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator() {
			return ((IEnumerable) m_Items).GetEnumerator();
		}
		
		public void Add(IPXParameterRequestInstanceElement item) {
			// All Add* helpers and LoadFrom end here; the ItemAdded hook then assigns the parent,
			// or throws for a type it does not know.
			m_Items.Add(item);
		}
		
		/// <summary>
		/// Insert a new row.
		/// </summary>
		public RowElement AddRow() {
			// The new row gets its Parent from the ItemAdded hook during the Add, so the returned
			// row is already attached.
			RowElement result = new RowElement();
			m_Items.Add(result);
			return result;
		}
		
		/// <summary>
		/// Rows_ItemAdded.
		/// </summary>
		private void Rows_ItemAdded(object sender, CollectionItemEventArgs<RowElement> e) {
			e.Data.Parent = this;
		}
		
		public AttributeElement AddAttribute() {
			AttributeElement result = new AttributeElement();
			m_Items.Add(result);
			return result;
		}

		/// <summary>
		/// Insert a new attribute.
		/// </summary>
		public AttributeElement AddAttribute(Artech.Genexus.Common.Objects.Attribute name) {
			// Same pattern as AddRow: the element is built around the given attribute and attached
			// through m_Items.
			AttributeElement result = new AttributeElement(name);
			m_Items.Add(result);
			return result;
		}
		
		/// <summary>
		/// Find an element with a specific attribute value.
		/// </summary>
		public AttributeElement FindAttribute(Artech.Genexus.Common.Objects.Attribute name) { 
			// Searches the freshly filtered attribute view, so only AttributeElement items are
			// compared, using == on the Name value.
			return Attributes.Find(delegate(AttributeElement attributeElement) { 
				return attributeElement.Name == name; 
			});
		}
		
		/// <summary>
		/// Attributes_ItemAdded.
		/// </summary>
		private void Attributes_ItemAdded(object sender, CollectionItemEventArgs<AttributeElement> e) {
			e.Data.Parent = this;
		}
		
		public VariableElement AddVariable() {
			VariableElement result = new VariableElement();
			m_Items.Add(result);
			return result;
		}

		/// <summary>
		/// Insert a new variable.
		/// </summary>
		public VariableElement AddVariable(string name) {
			// Same pattern as AddRow, building the variable element from the given name.
			VariableElement result = new VariableElement(name);
			m_Items.Add(result);
			return result;
		}
		
		/// <summary>
		/// Find an element with a specific attribute value.
		/// </summary>
		public VariableElement FindVariable(string name) { 
			// Compares names with string ==, which is ordinal and case-sensitive, and only among
			// VariableElement items.
			return Variables.Find(delegate(VariableElement variableElement) { 
				return variableElement.Name == name; 
			});
		}
		
		/// <summary>
		/// Variables_ItemAdded.
		/// </summary>
		private void Variables_ItemAdded(object sender, CollectionItemEventArgs<VariableElement> e) {
			e.Data.Parent = this;
		}
		
		public VariableReferenceElement AddVariableReference() {
			VariableReferenceElement result = new VariableReferenceElement();
			m_Items.Add(result);
			return result;
		}

		/// <summary>
		/// Insert a new variableReference.
		/// </summary>
		public VariableReferenceElement AddVariableReference(string name) {
			// Same pattern as AddRow, building the reference element from the given name.
			VariableReferenceElement result = new VariableReferenceElement(name);
			m_Items.Add(result);
			return result;
		}
		
		/// <summary>
		/// Find an element with a specific attribute value.
		/// </summary>
		public VariableReferenceElement FindVariableReference(string name) { 
			// Ordinal, case-sensitive name comparison among VariableReferenceElement items only.
			return VariableReferences.Find(delegate(VariableReferenceElement variableReferenceElement) { 
				return variableReferenceElement.Name == name; 
			});
		}
		
		/// <summary>
		/// VariableReferences_ItemAdded.
		/// </summary>
		private void VariableReferences_ItemAdded(object sender, CollectionItemEventArgs<VariableReferenceElement> e) {
			e.Data.Parent = this;
		}
		
		public ColumnsElement AddColumns() {
			// Same pattern as AddRow for a columns element.
			ColumnsElement result = new ColumnsElement();
			m_Items.Add(result);
			return result;
		}

		/// <summary>
		/// Columns_ItemAdded.
		/// </summary>
		private void Columns_ItemAdded(object sender, CollectionItemEventArgs<ColumnsElement> e) {
			e.Data.Parent = this;
		}
		
		/// <summary>
		/// Insert a new label.
		/// </summary>
		public LabelElement AddLabel() {
			// Same pattern as AddRow for a label element.
			LabelElement result = new LabelElement();
			m_Items.Add(result);
			return result;
		}
		
		/// <summary>
		/// Labels_ItemAdded.
		/// </summary>
		private void Labels_ItemAdded(object sender, CollectionItemEventArgs<LabelElement> e) {
			e.Data.Parent = this;
		}
		
		/// <summary>
		/// Insert a new action.
		/// </summary>
		public ActionElement AddAction() {
			ActionElement result = new ActionElement();
			m_Items.Add(result);
			return result;
		}
		
		/// <summary>
		/// Insert a new action.
		/// </summary>
		public ActionElement AddAction(string name) {
			// Same pattern as AddRow, building the action element from the given name.
			ActionElement result = new ActionElement(name);
			m_Items.Add(result);
			return result;
		}
		
		/// <summary>
		/// Find an element with a specific attribute value.
		/// </summary>
		public ActionElement FindAction(string name) { 
			// Ordinal, case-sensitive name comparison among ActionElement items only.
			return Actions.Find(delegate(ActionElement actionElement) { 
				return actionElement.Name == name; 
			});
		}
		
		/// <summary>
		/// Actions_ItemAdded.
		/// </summary>
		private void Actions_ItemAdded(object sender, CollectionItemEventArgs<ActionElement> e) {
			e.Data.Parent = this;
		}
		
		/// <summary>
		/// Insert a new action.
		/// </summary>
		public ActionReferenceElement AddActionReference() {
			ActionReferenceElement result = new ActionReferenceElement();
			m_Items.Add(result);
			return result;
		}
		
		/// <summary>
		/// Insert a new action.
		/// </summary>
		public ActionReferenceElement AddActionReference(string name) {
			// Same pattern as AddRow, building the action reference element from the given name.
			ActionReferenceElement result = new ActionReferenceElement(name);
			m_Items.Add(result);
			return result;
		}
		
		/// <summary>
		/// Find an element with a specific attribute value.
		/// </summary>
		public ActionReferenceElement FindActionReference(string name) { 
			// Ordinal, case-sensitive name comparison among ActionReferenceElement items only.
			return ActionReferences.Find(delegate(ActionReferenceElement actionReferenceElement) { 
				return actionReferenceElement.Name == name; 
			});
		}
		
		/// <summary>
		/// ActionReferences_ItemAdded.
		/// </summary>
		private void ActionReferences_ItemAdded(object sender, CollectionItemEventArgs<ActionReferenceElement> e) {
			e.Data.Parent = this;
		}
		
		/// <summary>
		/// Insert a new rectangle.
		/// </summary>
		public RectangleElement AddRectangle() {
			// Same pattern as AddRow for a rectangle element.
			RectangleElement result = new RectangleElement();
			m_Items.Add(result);
			return result;
		}
		
		/// <summary>
		/// Rectangles_ItemAdded.
		/// </summary>
		private void Rectangles_ItemAdded(object sender, CollectionItemEventArgs<RectangleElement> e) {
			e.Data.Parent = this;
		}
		
		public DocumentationContentElement AddDocumentationContent() {
			DocumentationContentElement result = new DocumentationContentElement();
			// Goes into the documentation node, not m_Items, so it appears in Documentation but
			// not in the tab's enumeration or typed views.
			m_Documentation.Add(result);
			return result;
		}
		
		private void Items_ItemAdded(object sender, CollectionItemEventArgs<IPXParameterRequestInstanceElement> e) {
			// Tests the runtime type in a fixed order and sets the typed Parent of the first
			// match; each kind needs its own cast because Parent is declared per element class.
			if (e.Data is RowElement) {
				((RowElement) e.Data).Parent = this;
			} else if (e.Data is AttributeElement) {
				((AttributeElement) e.Data).Parent = this;
			} else if (e.Data is VariableElement) {
				((VariableElement) e.Data).Parent = this;
			} else if (e.Data is VariableReferenceElement) {
				((VariableReferenceElement) e.Data).Parent = this;
			} else if (e.Data is ColumnsElement) {
				((ColumnsElement) e.Data).Parent = this;
			} else if (e.Data is LabelElement) {
				((LabelElement) e.Data).Parent = this;
			} else if (e.Data is ActionElement) {
				((ActionElement) e.Data).Parent = this;
			} else if (e.Data is ActionReferenceElement) {
				((ActionReferenceElement) e.Data).Parent = this;
			} else if (e.Data is RectangleElement) {
				((RectangleElement) e.Data).Parent = this;
			} else {
				// Any kind outside the nine listed ones is rejected here, during the Add call, so
				// m_Items only accepts those kinds of children.
				throw new PatternInstanceException(string.Format(CultureInfo.CurrentCulture, "An object of an unexpected type {0} was added as child of {1}.", e.Data.GetType(), GetType()));
			}
		}

		/// <summary>
		/// Internal element path.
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
		/// Load instance element from a pattern instance element.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			// Order matters below: the path is copied before the type check, and Initialize runs
			// only after validation, so a rejected element leaves the existing children untouched.
			if( element == null ) {
				throw new ArgumentNullException("element");
			}
			InternalPath = element.InternalPath;
			if (element.Type != "Tab") {
				throw new PatternInstanceException(string.Format(CultureInfo.CurrentCulture, "Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Tab"));
			}
			// Clears any previous children and properties before they are refilled from the stored
			// element.
			Initialize();
			m_ElementName = element.Name;
// Each value is paired with its default flag, so a later SaveTo writes back only what was
// explicitly set in storage.
m_Description = element.Attributes.GetPropertyValue<string>("description");
m_IsDescriptionDefault = element.Attributes.IsPropertyDefault("description");
// Only the reference is loaded; the Image object itself is resolved lazily on first read of the
// Image property.
m_ImageReference = element.Attributes.GetPropertyValue<KBObjectReference>("imageReference");
m_IsImageDefault = element.Attributes.IsPropertyDefault("image");
m_ColumnsStyle = element.Attributes.GetPropertyValue<string>("columnsStyle");
m_IsColumnsStyleDefault = element.Attributes.IsPropertyDefault("columnsStyle");
m_RowsStyle = element.Attributes.GetPropertyValue<string>("rowsStyle");
m_IsRowsStyleDefault = element.Attributes.IsPropertyDefault("rowsStyle");
			// Children are rebuilt in stored order, which keeps the interleaving of kinds; a child
			// with an unrecognized name matches no case and is skipped without error.
			foreach (PatternInstanceElement childElement in element.Children) {
				string name = childElement.Name;
				switch (name) {
					case "row":
						RowElement rowElement = new RowElement();
						// Each child loads its own subtree before being added, and the Add then
						// links it to this tab through the ItemAdded hook.
						rowElement.LoadFrom(childElement);
						Add(rowElement);
						break;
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
					case "columns":
						ColumnsElement columnsElement = new ColumnsElement();
						columnsElement.LoadFrom(childElement);
						Add(columnsElement);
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
						RectangleElement rectangleElement = new RectangleElement();
						rectangleElement.LoadFrom(childElement);
						Add(rectangleElement);
						break;
					case "documentation":
						// The documentation child is only a container; each of its children
						// becomes one content entry, whatever its stored name.
						foreach (PatternInstanceElement contentsChildElement in childElement.Children) {
							DocumentationContentElement documentationContentElement = new DocumentationContentElement();
							documentationContentElement.LoadFrom(contentsChildElement);
							Documentation.Add(documentationContentElement);
						}
						break;
				}
			}
		}
		
		/// <summary>
		/// Save instance element to a pattern instance element.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if( element == null ) {
				throw new ArgumentNullException("element");
			}
			if (element.Type != "Tab") {
				throw new PatternInstanceException(string.Format(CultureInfo.CurrentCulture, "Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Tab"));
			}
			// Clears the target before writing, so saving replaces the element's previous contents
			// instead of merging into them.
			element.Initialize();
			// Sets a marker property while serializing and clears it at the end; the Silent
			// variants are used for both steps.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
// Values still flagged as default are not written, so they are absent from the saved element.
SaveAttribute(element, "description", m_Description, m_IsDescriptionDefault);
SaveAttribute(element, "imageReference", m_ImageReference, m_IsImageDefault);
SaveAttribute(element, "columnsStyle", m_ColumnsStyle, m_IsColumnsStyleDefault);
SaveAttribute(element, "rowsStyle", m_RowsStyle, m_IsRowsStyleDefault);
			if (m_Documentation != null) {
				// The container is created only when there is content, and the loop below runs
				// only in that case, so the indexer lookup always finds it.
				if (m_Documentation.Count > 0) {
					element.Children.AddNewElement("documentation");
				}
				foreach (DocumentationContentElement item in Documentation) {
					PatternInstanceElement childElement = element.Children["documentation"].Children.AddNewElement("content");
					item.SaveTo(childElement);
				}
			}
			// Items are written one by one in collection order, using the same child names that
			// LoadFrom switches on, so a save and reload gives back the same sequence.
			foreach (IPXParameterRequestInstanceElement item in m_Items) {
				if (item is RowElement) {
					PatternInstanceElement child = element.Children.AddNewElement("row");
					((RowElement) item).SaveTo(child);
				} else if (item is AttributeElement) {
					PatternInstanceElement child = element.Children.AddNewElement("attribute");
					((AttributeElement) item).SaveTo(child);
				} else if (item is VariableElement) {
					PatternInstanceElement child = element.Children.AddNewElement("variable");
					((VariableElement) item).SaveTo(child);
				} else if (item is VariableReferenceElement) {
					PatternInstanceElement child = element.Children.AddNewElement("variableReference");
					((VariableReferenceElement) item).SaveTo(child);
				} else if (item is ColumnsElement) {
					PatternInstanceElement child = element.Children.AddNewElement("columns");
					((ColumnsElement) item).SaveTo(child);
				} else if (item is LabelElement) {
					PatternInstanceElement child = element.Children.AddNewElement("label");
					((LabelElement) item).SaveTo(child);
				} else if (item is ActionElement) {
					PatternInstanceElement child = element.Children.AddNewElement("action");
					((ActionElement) item).SaveTo(child);
				} else if (item is ActionReferenceElement) {
					PatternInstanceElement child = element.Children.AddNewElement("actionReference");
					((ActionReferenceElement) item).SaveTo(child);
				} else if (item is RectangleElement) {
					PatternInstanceElement child = element.Children.AddNewElement("rectangle");
					((RectangleElement) item).SaveTo(child);
				} 
			}
			// Copied after the children are written, so the tab's path reflects the element it was
			// just saved into.
			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault) {
			// Both conditions must hold: a default value, or a null one such as a missing image
			// reference, is never written.
			if (!isAttDefault && attValue != null) {
				element.Attributes[attName] = attValue;
			}
		}
		
		/// <summary>
		/// Returns a copy of the element with all children levels.
		/// </summary>
		public TabElement Clone() {
			// The copy starts with no Parent, and its element name keeps the Initialize
			// placeholder rather than this tab's name.
			TabElement element = new TabElement();
			element.Description = Description;
// Reading Image here may resolve the reference through Instance, so this tab needs a Parent when
// its image is still unresolved; setting it on the copy clears the copy's default flag.
element.Image = Image;
// Copying through the setters marks these properties as non-default in the clone, even when they
// were default in the source.
element.ColumnsStyle = ColumnsStyle;
element.RowsStyle = RowsStyle;
			// Documentation content is copied entry by entry, with each entry cloning its own
			// subtree.
			foreach (DocumentationContentElement item in Documentation) {
				element.Documentation.Add(item.Clone());
			}
			// Deep-copies every child in order; adding to the clone re-parents each copy to the
			// new tab.
			foreach( IPXParameterRequestInstanceElement item in this ) {
				element.Add(item.Clone());
			}
			return element;
		}
		
		/// <summary>
		/// Returns a copy of the element with all children levels.
		/// </summary>
		IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Clone() {
			return Clone();
		}
		
		/// <summary>
		/// Find an element given an enumerator that returns the path (child element names) to it.
		/// Returns null when no element was found.
		/// </summary>
		internal object GetElement(List<string> path) {
			// An empty path means this tab itself is the target.
			if (path.Count == 0) {
				return this;
			}
			string currentName;
			int currentIndex;
			// Splits the first path segment into a child kind name and an index; the segment is
			// then removed, so the caller's list is consumed as the walk goes down.
			PXParameterRequestInstance.ParseChildPath(path[0], out currentName, out currentIndex);
			path.RemoveAt(0);
			switch (currentName) {
				case "row":
					// The index counts only within the named kind: with items [row, attribute,
					// row], "row" with index 1 selects the third item, and an out-of-range index
					// falls through to return null.
					if (Rows != null && currentIndex >= 0 && currentIndex < Rows.Count) {
						return Rows[currentIndex].GetElement(path);
					}
					break;
				case "attribute":
					if (Attributes != null && currentIndex >= 0 && currentIndex < Attributes.Count) {
						return Attributes[currentIndex].GetElement(path);
					}
					break;
				case "variable":
					if (Variables != null && currentIndex >= 0 && currentIndex < Variables.Count) {
						return Variables[currentIndex].GetElement(path);
					}
					break;
				case "variableReference":
					if (VariableReferences != null && currentIndex >= 0 && currentIndex < VariableReferences.Count) {
						return VariableReferences[currentIndex].GetElement(path);
					}
					break;
				case "columns":
					if (Columns != null && currentIndex >= 0 && currentIndex < Columns.Count) {
						return Columns[currentIndex].GetElement(path);
					}
					break;
				case "label":
					if (Labels != null && currentIndex >= 0 && currentIndex < Labels.Count) {
						return Labels[currentIndex].GetElement(path);
					}
					break;
				case "action":
					if (Actions != null && currentIndex >= 0 && currentIndex < Actions.Count) {
						return Actions[currentIndex].GetElement(path);
					}
					break;
				case "actionReference":
					if (ActionReferences != null && currentIndex >= 0 && currentIndex < ActionReferences.Count) {
						return ActionReferences[currentIndex].GetElement(path);
					}
					break;
				case "rectangle":
					if (Rectangles != null && currentIndex >= 0 && currentIndex < Rectangles.Count) {
						return Rectangles[currentIndex].GetElement(path);
					}
					break;
				case "documentation":
					// A bare "documentation" segment returns the documentation node itself;
					// otherwise the next segment must name a content entry.
					if (path.Count == 0) {
						return Documentation;
					}
					string currentDocumentationName;
					int currentDocumentationIndex;
					PXParameterRequestInstance.ParseChildPath(path[0], out currentDocumentationName, out currentDocumentationIndex);
					// Only content entries may sit under documentation; any other name is an
					// error, not a null result.
					if (currentDocumentationName != "content") {
						throw new PatternInstanceException(string.Format(CultureInfo.CurrentCulture, "Child '{0}' not found in '{1}'.", currentName + "/" + currentDocumentationName, GetType()));
					}
					// The content segment is consumed only after its name is checked, so the
					// remaining path passed down starts below the content entry.
					path.RemoveAt(0);
					if (Documentation != null && currentDocumentationIndex >= 0 && currentDocumentationIndex < Documentation.Count) {
						return Documentation[currentDocumentationIndex].GetElement(path);
					}
					break;
				default:
					// Unknown kind names throw, unlike a bad index, which only yields null.
					throw new PatternInstanceException(string.Format(CultureInfo.CurrentCulture, "Child '{0}' not found in '{1}'.", currentName, GetType()));
			}
			return null;
		}
		
		/// <summary>
		/// String representation of the object.
		/// </summary>
		public override string ToString() {
			// Uses the description, which may be empty when it was never set.
			return string.Format(CultureInfo.CurrentCulture, "Tab ({0})", Description);
		}
	}
}
