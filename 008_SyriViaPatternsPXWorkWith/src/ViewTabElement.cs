/*
 * Holds one view tab of a pattern instance as an editable object tree. The tree has four scalar
 * settings, each with an "is default" flag, ten typed child collections and one documentation
 * element, and every child is re-parented to this tab as it is added. LoadFrom rebuilds the whole
 * tree from a PatternInstanceElement of type ViewTab, handing each child node to the matching
 * element type by its name. SaveTo writes the tree back, emitting only non-default attributes and
 * grouping children by kind. Clone builds a deep copy through the public setters and the
 * children's own Clone methods, and GetElement resolves a nested element by consuming a list of
 * path steps one level at a time.
 */
using System;
using System.Collections.Generic;
using Artech.Architecture.Common.Objects;
using Artech.Common.Collections;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXWorkWith
{
	/// <summary>
	/// Implements the instance-element interface so this tab can sit in the parent chain used for
	/// Instance lookup, path resolution and cloning.
	/// </summary>
	public class ViewTabElement : IPXWorkWithInstanceElement
	{
		#region Fields
		/// <summary>
		/// Node name the tab was loaded from; it holds "&lt;Unknown&gt;" until LoadFrom replaces it
		/// with the source element's name.
		/// </summary>
		protected string m_ElementName;

		private string m_Name;
		/// <summary>
		/// This flag and the other m_Is...Default flags each pair with the field above them: true
		/// means the value was never set, or was loaded as default, and SaveTo then leaves that
		/// attribute out.
		/// </summary>
		private bool m_IsNameDefault;
		/// <summary>
		/// Cached KB object; only m_ImageReference is loaded and saved, and the Image getter fills
		/// this cache from the reference on first read.
		/// </summary>
		private Image m_Image;
		private KBObjectReference m_ImageReference;
		private bool m_IsImageDefault;
		private string m_ColumnsStyle;
		private bool m_IsColumnsStyleDefault;
		private string m_RowsStyle;
		private bool m_IsRowsStyleDefault;
		private BaseCollection<RowElement> m_Rows;
		private BaseCollection<AttributeElement> m_Attributes;
		private BaseCollection<VariableElement> m_Variables;
		private BaseCollection<VariableReferenceElement> m_VariableReferences;
		private BaseCollection<ViewTabColumnsElement> m_Columns;
		private BaseCollection<LabelElement> m_Labels;
		private BaseCollection<ActionElement> m_Actions;
		private BaseCollection<ActionReferenceElement> m_ActionReferences;
		private BaseCollection<ViewTabRectangleElement> m_Rectangles;
		private BaseCollection<SectionReferenceElement> m_SectionReferences;
		private DocumentationElement m_Documentation;

		/// <summary>
		/// Set only from inside the assembly; Instance depends on it being non-null.
		/// </summary>
		private ViewTabsElement m_Parent;

		/// <summary>
		/// Copied from the PatternInstanceElement on both load and save; Initialize does not reset
		/// it.
		/// </summary>
		private string m_InternalPath;
		#endregion

		#region Constructors
		/// <summary>
		/// Starts with empty, default-flagged settings and empty collections.
		/// </summary>
		public ViewTabElement() : base() { Initialize(); }

		public ViewTabElement(string name)
			: base()
		{
			Initialize();
			// Assigned through the setter, so the name counts as explicitly set and SaveTo will
			// write it even if it is empty.
			Name = name;
		}
		#endregion

		#region Methods
		public void Initialize()
		{
			// Resets every scalar and replaces every collection with a new instance, so
			// collections handed out earlier are no longer part of this tab; m_Parent and
			// m_InternalPath keep their values.
			m_ElementName = "<Unknown>";
			m_Name = "";
			m_IsNameDefault = true;
			m_Image = null;
			m_ImageReference = null;
			m_IsImageDefault = true;
			m_ColumnsStyle = "";
			m_IsColumnsStyleDefault = true;
			m_RowsStyle = "";
			m_IsRowsStyleDefault = true;
			m_Rows = new BaseCollection<RowElement>();
			// Each collection gets an ItemAdded handler that sets the added item's Parent to this
			// tab, so children added through the Add methods, LoadFrom or Clone are linked without
			// the caller setting Parent.
			m_Rows.ItemAdded += new EventHandler<CollectionItemEventArgs<RowElement>>(Rows_ItemAdded);
			m_Attributes = new BaseCollection<AttributeElement>();
			m_Attributes.ItemAdded += new EventHandler<CollectionItemEventArgs<AttributeElement>>(Attributes_ItemAdded);
			m_Variables = new BaseCollection<VariableElement>();
			m_Variables.ItemAdded += new EventHandler<CollectionItemEventArgs<VariableElement>>(Variables_ItemAdded);
			m_VariableReferences = new BaseCollection<VariableReferenceElement>();
			m_VariableReferences.ItemAdded += new EventHandler<CollectionItemEventArgs<VariableReferenceElement>>(VariableReferences_ItemAdded);
			m_Columns = new BaseCollection<ViewTabColumnsElement>();
			m_Columns.ItemAdded += new EventHandler<CollectionItemEventArgs<ViewTabColumnsElement>>(Columns_ItemAdded);
			m_Labels = new BaseCollection<LabelElement>();
			m_Labels.ItemAdded += new EventHandler<CollectionItemEventArgs<LabelElement>>(Labels_ItemAdded);
			m_Actions = new BaseCollection<ActionElement>();
			m_Actions.ItemAdded += new EventHandler<CollectionItemEventArgs<ActionElement>>(Actions_ItemAdded);
			m_ActionReferences = new BaseCollection<ActionReferenceElement>();
			m_ActionReferences.ItemAdded += new EventHandler<CollectionItemEventArgs<ActionReferenceElement>>(ActionReferences_ItemAdded);
			m_Rectangles = new BaseCollection<ViewTabRectangleElement>();
			m_Rectangles.ItemAdded += new EventHandler<CollectionItemEventArgs<ViewTabRectangleElement>>(Rectangles_ItemAdded);
			m_SectionReferences = new BaseCollection<SectionReferenceElement>();
			m_SectionReferences.ItemAdded += new EventHandler<CollectionItemEventArgs<SectionReferenceElement>>(SectionReferences_ItemAdded);
			m_Documentation = new DocumentationElement();
			// The documentation element is owned directly rather than through a collection
			// handler, so its parent and node name are fixed here.
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}
		#endregion

		#region IPXWorkWithInstanceElement Members
		public PXWorkWithInstance Instance
		{
			// Walks up through Parent; on a detached tab Parent is null and this throws, as does
			// any read of Image that still has to resolve a reference.
			get { return ((IPXWorkWithInstanceElement)Parent).Instance; }
		}

		public ViewTabsElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
		{
			// The explicit interface member returns the same typed parent.
			get { return Parent; }
		}

		// Descriptive name of the tag in the XML (can be <UNKNOWN>)
		internal string ElementName
		{
			get { return m_ElementName; }
		}
		#endregion

		#region Properties
		public string Name
		{
			get { return m_Name; }
			set
			{
				m_Name = value;
				// Any assignment, including null or an empty string, clears the default flag.
				m_IsNameDefault = false;
			}
		}

		public Image Image
		{
			get
			{
				// The reference is resolved against the instance's model only when nothing is
				// cached; after LoadFrom m_Image is null, so the first read does the lookup.
				if (m_Image == null && m_ImageReference != null)
				{
					// The resolved object is cast to Image, so the reference is expected to point
					// at an image object.
					m_Image = (Image)m_ImageReference.GetKBObject(Instance.Model);
				}
				return m_Image;
			}
			set
			{
				m_Image = value;
				// Assigning null drops both the cache and the reference; the flag still turns
				// false, but SaveAttribute skips null values, so nothing is written for it.
				m_ImageReference = (value != null) ? new KBObjectReference(value) : null;
				m_IsImageDefault = false;
			}
		}

		public string ImageName
		{
			// Goes through the Image getter, so reading the name may trigger the model lookup; it
			// returns null when there is no image.
			get { return (Image != null) ? Image.Name : null; }
		}

		public string ColumnsStyle
		{
			get { return m_ColumnsStyle; }
			set
			{
				m_ColumnsStyle = value;
				m_IsColumnsStyleDefault = false;
			}
		}

		public string RowsStyle
		{
			get { return m_RowsStyle; }
			set
			{
				m_RowsStyle = value;
				m_IsRowsStyleDefault = false;
			}
		}

		public IBaseCollection<RowElement> Rows
		{
			// The collections are exposed directly; items added through them are parented by the
			// ItemAdded handlers just like those created by the Add methods.
			get { return m_Rows; }
		}

		public IBaseCollection<AttributeElement> Attributes
		{
			get { return m_Attributes; }
		}

		public IBaseCollection<VariableElement> Variables
		{
			get { return m_Variables; }
		}

		public IBaseCollection<VariableReferenceElement> VariableReferences
		{
			get { return m_VariableReferences; }
		}

		public IBaseCollection<ViewTabColumnsElement> Columns
		{
			get { return m_Columns; }
		}

		public IBaseCollection<LabelElement> Labels
		{
			get { return m_Labels; }
		}

		public IBaseCollection<ActionElement> Actions
		{
			get { return m_Actions; }
		}

		public IBaseCollection<ActionReferenceElement> ActionReferences
		{
			get { return m_ActionReferences; }
		}

		public IBaseCollection<ViewTabRectangleElement> Rectangles
		{
			get { return m_Rectangles; }
		}

		public IBaseCollection<SectionReferenceElement> SectionReferences
		{
			get { return m_SectionReferences; }
		}

		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
		}
		#endregion

		#region Methods
		public RowElement AddRow()
		{
			RowElement element = new RowElement();
			// The new row gets its Parent from Rows_ItemAdded during this Add, before it is
			// returned to the caller.
			m_Rows.Add(element);
			return element;
		}

		void Rows_ItemAdded(object sender, CollectionItemEventArgs<RowElement> e)
		{
			// e.Data is the item just added; every ItemAdded handler below follows this same
			// shape.
			e.Data.Parent = this;
		}
		#endregion

		#region Methods
		public AttributeElement AddAttribute()
		{
			AttributeElement element = new AttributeElement();
			m_Attributes.Add(element);
			return element;
		}

		public AttributeElement AddAttribute(Artech.Genexus.Common.Objects.Attribute name)
		{
			// No check is made for an attribute that is already present, so the same attribute can
			// be added more than once.
			AttributeElement element = new AttributeElement(name);
			m_Attributes.Add(element);
			return element;
		}

		public AttributeElement FindAttribute(Artech.Genexus.Common.Objects.Attribute name)
		{
			return Attributes.Find(delegate(AttributeElement attributeElement)
			{
				// Compares each element's Name with the given attribute object.
				return attributeElement.Name == name;
			});
		}

		void Attributes_ItemAdded(object sender, CollectionItemEventArgs<AttributeElement> e)
		{
			e.Data.Parent = this;
		}
		#endregion

		#region Methods
		public VariableElement AddVariable()
		{
			VariableElement element = new VariableElement();
			m_Variables.Add(element);
			return element;
		}

		public VariableElement AddVariable(string name)
		{
			VariableElement element = new VariableElement(name);
			m_Variables.Add(element);
			return element;
		}

		public VariableElement FindVariable(string name)
		{
			return Variables.Find(delegate(VariableElement variableElement)
			{
				// String == is an ordinal, case-sensitive comparison, so "Customer" does not match
				// "customer".
				return variableElement.Name == name;
			});
		}

		void Variables_ItemAdded(object sender, CollectionItemEventArgs<VariableElement> e)
		{
			e.Data.Parent = this;
		}
		#endregion

		#region Methods
		public VariableReferenceElement AddVariableReference()
		{
			VariableReferenceElement element = new VariableReferenceElement();
			m_VariableReferences.Add(element);
			return element;
		}

		void VariableReferences_ItemAdded(object sender, CollectionItemEventArgs<VariableReferenceElement> e)
		{
			e.Data.Parent = this;
		}
		#endregion

		#region Methods
		public ViewTabColumnsElement AddViewTabColumns()
		{
			ViewTabColumnsElement element = new ViewTabColumnsElement();
			m_Columns.Add(element);
			return element;
		}

		void Columns_ItemAdded(object sender, CollectionItemEventArgs<ViewTabColumnsElement> e)
		{
			e.Data.Parent = this;
		}
		#endregion

		#region Methods
		public LabelElement AddLabel()
		{
			LabelElement element = new LabelElement();
			m_Labels.Add(element);
			return element;
		}

		void Labels_ItemAdded(object sender, CollectionItemEventArgs<LabelElement> e)
		{
			e.Data.Parent = this;
		}
		#endregion

		#region Methods
		public ActionElement AddAction()
		{
			ActionElement element = new ActionElement();
			m_Actions.Add(element);
			return element;
		}

		public ActionElement AddAction(string name)
		{
			ActionElement element = new ActionElement(name);
			// As with attributes, an existing action with the same name is not checked for.
			m_Actions.Add(element);
			return element;
		}

		public ActionElement FindAction(string name)
		{
			return Actions.Find(delegate(ActionElement actionElement)
			{
				return actionElement.Name == name;
			});
		}

		void Actions_ItemAdded(object sender, CollectionItemEventArgs<ActionElement> e)
		{
			e.Data.Parent = this;
		}
		#endregion

		#region Methods
		public ActionReferenceElement AddActionReference()
		{
			ActionReferenceElement element = new ActionReferenceElement();
			m_ActionReferences.Add(element);
			return element;
		}

		public ActionReferenceElement AddActionReference(string name)
		{
			ActionReferenceElement element = new ActionReferenceElement(name);
			m_ActionReferences.Add(element);
			return element;
		}

		public ActionReferenceElement FindActionReference(string name)
		{
			return ActionReferences.Find(delegate(ActionReferenceElement actionReferenceElement)
			{
				return actionReferenceElement.Name == name;
			});
		}

		void ActionReferences_ItemAdded(object sender, CollectionItemEventArgs<ActionReferenceElement> e)
		{
			e.Data.Parent = this;
		}
		#endregion

		#region Methods
		public ViewTabRectangleElement AddViewTabRectangle()
		{
			ViewTabRectangleElement element = new ViewTabRectangleElement();
			m_Rectangles.Add(element);
			return element;
		}

		void Rectangles_ItemAdded(object sender, CollectionItemEventArgs<ViewTabRectangleElement> e)
		{
			e.Data.Parent = this;
		}
		#endregion

		#region Methods
		public SectionReferenceElement AddSectionReference()
		{
			SectionReferenceElement element = new SectionReferenceElement();
			m_SectionReferences.Add(element);
			return element;
		}

		void SectionReferences_ItemAdded(object sender, CollectionItemEventArgs<SectionReferenceElement> e)
		{
			e.Data.Parent = this;
		}
		#endregion

		#region Methods
		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement element = new DocumentationContentElement();
			// Documentation contents go straight into the documentation element, whose parent was
			// fixed in Initialize.
			m_Documentation.Add(element);
			return element;
		}
		#endregion

		#region InternalPathInterface
		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}
		#endregion

		#region Copy&Deserialization Methods
		internal void LoadFrom(PatternInstanceElement element)
		{
			if (element == null)
			{
				// A null source is rejected before any state changes.
				throw new ArgumentNullException("element");
			}
			// InternalPath is copied before the type check, so it is updated even when the check
			// then throws.
			InternalPath = element.InternalPath;
			if (element.Type != "ViewTab")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "ViewTab"));
			}
			// Initialize runs only after validation, discarding everything this tab held before it
			// is repopulated; Parent and InternalPath are kept.
			Initialize();
			m_ElementName = element.Name;
			// Fields are assigned directly instead of through the setters, so each default flag
			// comes from the source and is not forced to false.
			m_Name = element.Attributes.GetPropertyValue<string>("name");
			m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
			// Only the reference is loaded; m_Image stays null until Image is read.
			m_ImageReference = element.Attributes.GetPropertyValue<KBObjectReference>("imageReference");
			m_IsImageDefault = element.Attributes.IsPropertyDefault("imageReference");
			m_ColumnsStyle = element.Attributes.GetPropertyValue<string>("columnsStyle");
			m_IsColumnsStyleDefault = element.Attributes.IsPropertyDefault("columnsStyle");
			m_RowsStyle = element.Attributes.GetPropertyValue<string>("rowsStyle");
			m_IsRowsStyleDefault = element.Attributes.IsPropertyDefault("rowsStyle");
			// Children are handled in document order and appended to their collections in that
			// order; any node name not listed in the switch is skipped.
			foreach (PatternInstanceElement child in element.Children)
			{
				switch (child.Name)
				{
					case "row":
						{
							RowElement row = new RowElement();
							row.LoadFrom(child);
							// Adding through the public collection lets the ItemAdded handler set
							// the row's Parent.
							Rows.Add(row);
							break;
						}
					case "attribute":
						{
							AttributeElement attribute = new AttributeElement();
							attribute.LoadFrom(child);
							Attributes.Add(attribute);
							break;
						}
					case "variable":
						{
							VariableElement variable = new VariableElement();
							variable.LoadFrom(child);
							Variables.Add(variable);
							break;
						}
					case "variableReference":
						{
							VariableReferenceElement variableReference = new VariableReferenceElement();
							variableReference.LoadFrom(child);
							VariableReferences.Add(variableReference);
							break;
						}
					case "columns":
						{
							ViewTabColumnsElement columns = new ViewTabColumnsElement();
							columns.LoadFrom(child);
							Columns.Add(columns);
							break;
						}
					case "label":
						{
							LabelElement label = new LabelElement();
							label.LoadFrom(child);
							Labels.Add(label);
							break;
						}
					case "action":
						{
							ActionElement action = new ActionElement();
							action.LoadFrom(child);
							Actions.Add(action);
							break;
						}
					case "actionReference":
						{
							ActionReferenceElement actionReference = new ActionReferenceElement();
							actionReference.LoadFrom(child);
							ActionReferences.Add(actionReference);
							break;
						}
					case "rectangle":
						{
							ViewTabRectangleElement rectangle = new ViewTabRectangleElement();
							rectangle.LoadFrom(child);
							Rectangles.Add(rectangle);
							break;
						}
					case "sectionReference":
						{
							SectionReferenceElement sectionReference = new SectionReferenceElement();
							sectionReference.LoadFrom(child);
							SectionReferences.Add(sectionReference);
							break;
						}
					case "documentation":
						// Every child of the documentation node is loaded as content, whatever its
						// name.
						foreach (PatternInstanceElement content in child.Children)
						{
							DocumentationContentElement documentationContent = new DocumentationContentElement();
							documentationContent.LoadFrom(content);
							Documentation.Add(documentationContent);
						}
						break;
				}
			}
		}

		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "ViewTab")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "ViewTab"));
			}
			// The target is initialized first and then rebuilt from this tab's state.
			element.Initialize();
			// The serializing marker is set silently for the duration of the save and reset at the
			// end, after InternalPath is read back.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			// Example: a tab built with new ViewTabElement("Main") and nothing else set writes
			// name="Main", while imageReference, columnsStyle and rowsStyle are still default and
			// are left out.
			SaveAttribute(element, "name", m_Name, m_IsNameDefault);
			SaveAttribute(element, "imageReference", m_ImageReference, m_IsImageDefault);
			SaveAttribute(element, "columnsStyle", m_ColumnsStyle, m_IsColumnsStyleDefault);
			SaveAttribute(element, "rowsStyle", m_RowsStyle, m_IsRowsStyleDefault);
			// Children are written grouped by kind in this fixed order, not in load order, so a
			// load and save cycle regroups nodes that were interleaved in the source.
			if (m_Rows != null)
			{
				foreach (RowElement row in Rows)
				{
					PatternInstanceElement childElement = element.Children.AddNewElement("row");
					row.SaveTo(childElement);
				}
			}
			if (m_Attributes != null)
			{
				foreach (AttributeElement attribute in Attributes)
				{
					PatternInstanceElement childElement = element.Children.AddNewElement("attribute");
					attribute.SaveTo(childElement);
				}
			}
			if (m_Variables != null)
			{
				foreach (VariableElement variable in Variables)
				{
					PatternInstanceElement childElement = element.Children.AddNewElement("variable");
					variable.SaveTo(childElement);
				}
			}
			if (m_VariableReferences != null)
			{
				foreach (VariableReferenceElement variableReference in VariableReferences)
				{
					PatternInstanceElement childElement = element.Children.AddNewElement("variableReference");
					variableReference.SaveTo(childElement);
				}
			}
			if (m_Columns != null)
			{
				foreach (ViewTabColumnsElement columns in Columns)
				{
					PatternInstanceElement childElement = element.Children.AddNewElement("columns");
					columns.SaveTo(childElement);
				}
			}
			if (m_Labels != null)
			{
				foreach (LabelElement label in Labels)
				{
					PatternInstanceElement childElement = element.Children.AddNewElement("label");
					label.SaveTo(childElement);
				}
			}
			if (m_Actions != null)
			{
				foreach (ActionElement action in Actions)
				{
					PatternInstanceElement childElement = element.Children.AddNewElement("action");
					action.SaveTo(childElement);
				}
			}
			if (m_ActionReferences != null)
			{
				foreach (ActionReferenceElement actionReference in ActionReferences)
				{
					PatternInstanceElement childElement = element.Children.AddNewElement("actionReference");
					actionReference.SaveTo(childElement);
				}
			}
			if (m_Rectangles != null)
			{
				foreach (ViewTabRectangleElement rectangle in Rectangles)
				{
					PatternInstanceElement childElement = element.Children.AddNewElement("rectangle");
					rectangle.SaveTo(childElement);
				}
			}
			if (m_SectionReferences != null)
			{
				foreach (SectionReferenceElement sectionReference in SectionReferences)
				{
					PatternInstanceElement childElement = element.Children.AddNewElement("sectionReference");
					sectionReference.SaveTo(childElement);
				}
			}
			if (m_Documentation != null)
			{
				// The documentation node is created only when there is content; with zero items
				// the loop body never runs, so the "documentation" lookup on element.Children
				// never happens.
				if(m_Documentation.Count > 0)
					element.Children.AddNewElement("documentation");
				foreach(DocumentationContentElement documentationContent in Documentation)
				{
					// Each content item is written under a new "content" child, the name
					// GetElement requires when it resolves documentation paths.
					PatternInstanceElement childElement = element.Children["documentation"].Children.AddNewElement("content");
					documentationContent.SaveTo(childElement);
				}
			}
			// InternalPath is read from the target after it has been filled.
			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			// Writes only values that were explicitly set, or loaded as non-default, and are not
			// null; an explicitly set empty string is still written.
			if (!isAttDefault && (attValue != null))
			{
				element.Attributes[attName] = attValue;
			}
		}
		#endregion

		#region Copy Methods
		// Faz uma deep-copy de um elemento
		public ViewTabElement Clone()
		{
			// The copy is built through the public setters, so Name, Image and both styles are
			// marked explicitly set in the copy even when they were default here. Reading Image
			// resolves any pending reference, which needs this tab attached to an instance. The
			// copy starts with no Parent and no InternalPath, and each cloned child is parented to
			// it by the ItemAdded handlers.
			ViewTabElement element = new ViewTabElement();
			element.Name = Name;
			element.Image = Image;
			element.ColumnsStyle = ColumnsStyle;
			element.RowsStyle = RowsStyle;
			foreach (RowElement row in Rows)
			{
				element.Rows.Add(row.Clone());
			}
			foreach (AttributeElement attribute in Attributes)
			{
				element.Attributes.Add(attribute.Clone());
			}
			foreach (VariableElement variable in Variables)
			{
				element.Variables.Add(variable.Clone());
			}
			foreach (VariableReferenceElement variableReference in VariableReferences)
			{
				element.VariableReferences.Add(variableReference.Clone());
			}
			foreach (ViewTabColumnsElement columns in Columns)
			{
				element.Columns.Add(columns.Clone());
			}
			foreach (LabelElement label in Labels)
			{
				element.Labels.Add(label.Clone());
			}
			foreach (ActionElement action in Actions)
			{
				element.Actions.Add(action.Clone());
			}
			foreach (ActionReferenceElement actionReference in ActionReferences)
			{
				element.ActionReferences.Add(actionReference.Clone());
			}
			foreach (ViewTabRectangleElement rectangle in Rectangles)
			{
				element.Rectangles.Add(rectangle.Clone());
			}
			foreach (SectionReferenceElement sectionReference in SectionReferences)
			{
				element.SectionReferences.Add(sectionReference.Clone());
			}
			foreach (DocumentationContentElement documentationContent in Documentation)
			{
				element.Documentation.Add(documentationContent.Clone());
			}
			return element;
		}

		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			// The interface version returns the same typed deep copy.
			return this.Clone();
		}
		#endregion

		#region ElementPathInterface
		// Este método resolve o seletor do tipo "row[1]/action[0]" e returna ActionElement
		// Este método recebe toda a tag e deleta de "path" cada tag necessária
		// para resolver o elemento desejado
		internal object GetElement(List<string> path)
		{
			// An empty list means the path ends at this tab.
			if (path.Count == 0)
			{
				return this;
			}
			string element;
			int index;
			// The first step is split into a child kind and an index.
			PXWorkWithInstance.ParseChildPath(path[0], out element, out index);
			// The consumed step is removed from the caller's list, so the list is shorter after
			// the call and cannot be reused for another lookup.
			path.RemoveAt(0);
			switch (element)
			{
				case "row":
					// Example: for ["row[1]","action[0]"] the first step gives kind "row" and
					// index 1. With at least two rows, Rows[1] continues with ["action[0]"]; with
					// only one row the branch falls through and null is returned.
					if (Rows != null && index >= 0 && index < Rows.Count)
					{
						return Rows[index].GetElement(path);
					}
					break;
				case "attribute":
					if (Attributes != null && index >= 0 && index < Attributes.Count)
					{
						return Attributes[index].GetElement(path);
					}
					break;
				case "variable":
					if (Variables != null && index >= 0 && index < Variables.Count)
					{
						return Variables[index].GetElement(path);
					}
					break;
				case "variableReference":
					if (VariableReferences != null && index >= 0 && index < VariableReferences.Count)
					{
						return VariableReferences[index].GetElement(path);
					}
					break;
				case "columns":
					if (Columns != null && index >= 0 && index < Columns.Count)
					{
						return Columns[index].GetElement(path);
					}
					break;
				case "label":
					if (Labels != null && index >= 0 && index < Labels.Count)
					{
						return Labels[index].GetElement(path);
					}
					break;
				case "action":
					if (Actions != null && index >= 0 && index < Actions.Count)
					{
						return Actions[index].GetElement(path);
					}
					break;
				case "actionReference":
					if (ActionReferences != null && index >= 0 && index < ActionReferences.Count)
					{
						return ActionReferences[index].GetElement(path);
					}
					break;
				case "rectangle":
					if (Rectangles != null && index >= 0 && index < Rectangles.Count)
					{
						return Rectangles[index].GetElement(path);
					}
					break;
				case "sectionReference":
					if (SectionReferences != null && index >= 0 && index < SectionReferences.Count)
					{
						return SectionReferences[index].GetElement(path);
					}
					break;
				case "documentation":
					// "documentation" as the last step returns the documentation element itself;
					// otherwise the next step must be a content entry.
					if (path.Count == 0)
					{
						return Documentation;
					}
					else
					{
						string contentElement;
						int contentIndex;
						PXWorkWithInstance.ParseChildPath(path[0], out contentElement, out contentIndex);
						if (contentElement != "content")
						{
							throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", element + "/" + contentElement, GetType()));
						}
						// The content step is consumed only after its name has been validated.
						path.RemoveAt(0);
						if (Documentation != null && contentIndex >= 0 && contentIndex < Documentation.Count)
						{
							return Documentation[contentIndex].GetElement(path);
						}
					}
					break;
				default:
					// An unknown child kind throws, unlike an out-of-range index, which yields
					// null.
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", element, GetType()));
			}

			// Reached only for a known kind whose index is out of range.
			return null;
		}
		#endregion

		#region ToString
		public override string ToString()
		{
			// A null Name formats as an empty string.
			return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}", Name);
		}
		#endregion
	}
}
