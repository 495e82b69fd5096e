using Artech.Common.Collections;
using Artech.Common.Helpers;
using Artech.Common.Properties;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyriVia.Patterns.PXWorkWith
{
	/// <summary>
	/// Class that represents the FilterRow element of the PXWorkWith pattern.
	/// </summary>
	public class FilterRowElement : IEnumerable<IPXWorkWithInstanceElement>, IPXWorkWithInstanceElement
	{
		#region Private constants

		protected string m_ElementName;

		#endregion

		#region Private properties

		// attributes
		private string m_Description;
		private bool m_IsDescriptionDefault;
		private string m_Name;
		private bool m_IsNameDefault;
		private string m_ColumnsDependant;
		private bool m_IsColumnsDependantDefault;

		// Elements
		private DocumentationElement m_Documentation;

		// Sub elements
		private BaseCollection<IPXWorkWithInstanceElement> m_Items;

		private IPXWorkWithInstanceElement m_Parent;
		private string m_InternalPath;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <strong>FilterRowElement</strong> class.
		/// </summary>
		public FilterRowElement()
		{
			this.Initialize();
		}

		/// <summary>
		/// Initializes a new instance of the <strong>FilterRowElement</strong> class.
		/// </summary>
		public void Initialize()
		{
			// This placeholder stays until LoadFrom reads the real element name.
			m_ElementName = "<Unknown>";

			// Set the attributes
			m_Description = "";
			m_IsDescriptionDefault = true;
			// The "<default>" text matches ColumnsDependantValue.Default. Description instead
			// starts as an empty string.
			m_Name = "<default>";
			m_IsNameDefault = true;
			m_ColumnsDependant = "<default>";
			m_IsColumnsDependantDefault = true;

			// Set the documentation element
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";

			// Set the sub elements collections
			m_Items = new BaseCollection<IPXWorkWithInstanceElement>();
			// The subscription is made on each Initialize because a new collection replaces the
			// old one.
			m_Items.ItemAdded += new EventHandler<CollectionItemEventArgs<IPXWorkWithInstanceElement>>(Items_ItemAdded);
		}

		#endregion

		#region Public methods for objects that AREN'T children of the root

		/// <summary>
		/// Gets the PXWorkWithInstance object that this element is child of.
		/// </summary>
		public PXWorkWithInstance Instance
		{
			// This requires Parent to be set. The call walks up the parent chain to the root
			// instance.
			get { return Parent.Instance; }
		}

		/// <summary>
		/// Gets the parent element in the hierarchy.
		/// </summary>
		public IPXWorkWithInstanceElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		/// <summary>
		/// Gets the parent element in the hierarchy.
		/// </summary>
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
		{
			get { return Parent; }
		}

		/// <summary>
		/// Gets the name of this element.
		/// </summary>
		internal string ElementName
		{
			get { return m_ElementName; }
		}

		#endregion

		#region Attributes

		/// <summary>
		/// Gets or sets the value of the <strong>Description</strong> attribute.
		/// </summary>
		public string Description
		{
			get { return m_Description; }
			// Any assignment clears the default flag, even one that passes the default text.
			// Assigning "<default>" therefore makes SaveTo write "<default>" explicitly.
			set
			{
				m_Description = value;
				m_IsDescriptionDefault = false;
			}
		}

		/// <summary>
		/// Gets or sets the value of the <strong>Name</strong> attribute.
		/// </summary>
		public string Name
		{
			get { return m_Name; }
			set
			{
				m_Name = value;
				m_IsNameDefault = false;
			}
		}

		/// <summary>
		/// Gets or sets the value of the <strong>ColumnsDependant</strong> attribute.
		/// </summary>
		public string ColumnsDependant
		{
			get { return m_ColumnsDependant; }
			set
			{
				m_ColumnsDependant = value;
				m_IsColumnsDependantDefault = false;
			}
		}

		/// <summary>
		/// Gets or sets the constant values of the <strong>ColumnsDependant</strong> attribute.
		/// </summary>
		public static class ColumnsDependantValue
		{
			public const string Default="<default>";
			public const string True="True";
			public const string False="False";
		}

		#endregion

		#region Child Elements

		#region attribute

		/// <summary>
		/// Gets the collection of child elements with name 'attribute'.
		/// </summary>
		public IBaseCollection<FilterAttributeElement> Attributes
		{
			get
			{
				// Each read builds a new read-only snapshot filtered from m_Items. Add children
				// through the Add methods, not through this list. Children added later do not
				// appear in a snapshot taken earlier.
				IBaseCollection<FilterAttributeElement> list = new BaseCollection<FilterAttributeElement>();
				foreach (IPXWorkWithInstanceElement item in m_Items)
				{
					if (item is FilterAttributeElement)
						list.Add((FilterAttributeElement)item);
				}
				return list.AsReadOnly();
			}
		}

		/// <summary>
		/// Adds a new child element 'attribute'.
		/// </summary>
		public FilterAttributeElement AddFilterAttribute()
		{
			FilterAttributeElement child = new FilterAttributeElement();
			m_Items.Add(child);
			return child;
		}

		/// <summary>
		/// Adds a new child element 'attribute'.
		/// </summary>
		public FilterAttributeElement AddFilterAttribute(Artech.Genexus.Common.Objects.Attribute name)
		{
			FilterAttributeElement child = new FilterAttributeElement(name);
			m_Items.Add(child);
			return child;
		}

		/// <summary>
		/// Finds a child element 'attribute' with the given value for the <strong>Name</strong> attribute.
		/// </summary>
		public FilterAttributeElement FindFilterAttribute(Artech.Genexus.Common.Objects.Attribute name)
		{
			// Matching is by equality of the Attribute with the Name of each element. The first
			// match in Items order is returned.
			return Attributes.Find(delegate(FilterAttributeElement filterAttributeElement)
			{
				return filterAttributeElement.Name == name;
			});
		}

		private void Attributes_ItemAdded(object sender, CollectionItemEventArgs<FilterAttributeElement> e)
		{
			e.Data.Parent = this;
		}

		#endregion

		#region variable

		/// <summary>
		/// Gets the collection of child elements with name 'variable'.
		/// </summary>
		public IBaseCollection<VariableElement> Variables
		{
			get
			{
				IBaseCollection<VariableElement> list = new BaseCollection<VariableElement>();
				foreach (IPXWorkWithInstanceElement item in m_Items)
				{
					if (item is VariableElement)
						list.Add((VariableElement)item);
				}
				return list.AsReadOnly();
			}
		}

		/// <summary>
		/// Adds a new child element 'variable'.
		/// </summary>
		public VariableElement AddVariable()
		{
			VariableElement child = new VariableElement();
			m_Items.Add(child);
			return child;
		}

		/// <summary>
		/// Adds a new child element 'variable'.
		/// </summary>
		public VariableElement AddVariable(string name)
		{
			VariableElement child = new VariableElement(name);
			m_Items.Add(child);
			return child;
		}

		/// <summary>
		/// Finds a child element 'variable' with the given value for the <strong>Name</strong> attribute.
		/// </summary>
		public VariableElement FindVariable(string name)
		{
			return Variables.Find(delegate(VariableElement variableElement)
			{
				return variableElement.Name == name;
			});
		}

		private void Variables_ItemAdded(object sender, CollectionItemEventArgs<VariableElement> e)
		{
			e.Data.Parent = this;
		}

		#endregion

		#region variableReference

		/// <summary>
		/// Gets the collection of child elements with name 'variableReference'.
		/// </summary>
		public IBaseCollection<VariableReferenceElement> VariableReferences
		{
			get
			{
				IBaseCollection<VariableReferenceElement> list = new BaseCollection<VariableReferenceElement>();
				foreach (IPXWorkWithInstanceElement item in m_Items)
				{
					if (item is VariableReferenceElement)
						list.Add((VariableReferenceElement)item);
				}
				return list.AsReadOnly();
			}
		}

		/// <summary>
		/// Adds a new child element 'variableReference'.
		/// </summary>
		public VariableReferenceElement AddVariableReference()
		{
			VariableReferenceElement child = new VariableReferenceElement();
			m_Items.Add(child);
			return child;
		}

		private void VariableReferences_ItemAdded(object sender, CollectionItemEventArgs<VariableReferenceElement> e)
		{
			e.Data.Parent = this;
		}

		#endregion

		#region commanderForms

		/// <summary>
		/// Gets the collection of child elements with name 'commanderForms'.
		/// </summary>
		public IBaseCollection<CommanderFormsElement> CommanderForms
		{
			get
			{
				IBaseCollection<CommanderFormsElement> list = new BaseCollection<CommanderFormsElement>();
				foreach (IPXWorkWithInstanceElement item in m_Items)
				{
					if (item is CommanderFormsElement)
						list.Add((CommanderFormsElement)item);
				}
				return list.AsReadOnly();
			}
		}

		/// <summary>
		/// Adds a new child element 'commanderForms'.
		/// </summary>
		public CommanderFormsElement AddCommanderForms()
		{
			CommanderFormsElement child = new CommanderFormsElement();
			m_Items.Add(child);
			return child;
		}

		private void CommanderForms_ItemAdded(object sender, CollectionItemEventArgs<CommanderFormsElement> e)
		{
			e.Data.Parent = this;
		}

		#endregion

		#region documentation

		/// <summary>
		/// Gets the 'documentation' child element.
		/// </summary>
		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
		}

		#endregion

		#endregion

		#region Collections

		/// <summary>
		/// Gets the collection of items that are added for rendering in the order.
		/// </summary>
		public IBaseCollection<IPXWorkWithInstanceElement> Items
		{
			get { return m_Items; }
		}

		/// <summary>
		/// Adds a new documentation content child.
		/// </summary>
		/// <returns>The newly created element.</returns>
		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement content = new DocumentationContentElement();
			m_Documentation.Add(content);
			return content;
		}

		#endregion

		#region IEnumerable<IPXWorkWithInstanceElement> Members

		/// <summary>
		/// Enumeration covers only m_Items. Documentation contents are reached through
		/// Documentation.
		/// </summary>
		public IEnumerator<IPXWorkWithInstanceElement> GetEnumerator()
		{
			return m_Items.GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return m_Items.GetEnumerator();
		}

		#endregion

		#region Inherited methods from IPXWorkWithInstanceElement

		/// <summary>
		/// Adds a new child element.
		/// </summary>
		/// <param name="item">The child element to add.</param>
		public void Add(IPXWorkWithInstanceElement item)
		{
			m_Items.Add(item);
		}

		/// <summary>
		/// This is the only handler attached to m_Items, so it is the one place where children get
		/// their Parent. Any type other than the four row children is refused with an exception.
		/// This also applies to items added through Items or Add.
		/// </summary>
		private void Items_ItemAdded(object sender, CollectionItemEventArgs<IPXWorkWithInstanceElement> e)
		{
			if (e.Data is FilterAttributeElement)
				(e.Data as FilterAttributeElement).Parent = this;
			else if (e.Data is VariableElement)
				(e.Data as VariableElement).Parent = this;
			else if (e.Data is VariableReferenceElement)
				(e.Data as VariableReferenceElement).Parent = this;
			else if (e.Data is CommanderFormsElement)
				(e.Data as CommanderFormsElement).Parent = this;
			else
				throw new PatternInstanceException(string.Format("An object of an unexpected type {0} was added as child of {1}.", e.Data.GetType(), GetType()));
		}

		/// <summary>
		/// Gets the path of this element within the XML file of the WorkWith Instance.
		/// </summary>
		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}

		#endregion

		#region Load and Save

		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "FilterRow")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "FilterRow"));
			// Initialize rebuilds the attribute fields, the documentation element and the item
			// collection, so loading replaces any earlier content instead of appending to it. It
			// also resets m_ElementName, which is why the element name is read after this call.
			this.Initialize();

			// Load the element's data
			m_ElementName = element.Name;

			// Load attributes
			m_Description = element.Attributes.GetPropertyValue<string>("description");
			m_IsDescriptionDefault = element.Attributes.IsPropertyDefault("description");
			m_Name = element.Attributes.GetPropertyValue<string>("name");
			m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
			m_ColumnsDependant = element.Attributes.GetPropertyValue<string>("columnsDependant");
			m_IsColumnsDependantDefault = element.Attributes.IsPropertyDefault("columnsDependant");

			// Load child elements
			foreach (PatternInstanceElement child in element.Children)
			{
				switch (child.Name)
				{
				case "attribute":
					FilterAttributeElement filterAttributeElement = new FilterAttributeElement();
					filterAttributeElement.LoadFrom(child);
					// Adding through Add goes into m_Items, so Items_ItemAdded sets the child's
					// Parent. Child names not listed in this switch are skipped without error.
					this.Add(filterAttributeElement);
					break;
				case "variable":
					VariableElement variableElement = new VariableElement();
					variableElement.LoadFrom(child);
					this.Add(variableElement);
					break;
				case "variableReference":
					VariableReferenceElement variableReferenceElement = new VariableReferenceElement();
					variableReferenceElement.LoadFrom(child);
					this.Add(variableReferenceElement);
					break;
				case "commanderForms":
					CommanderFormsElement commanderFormsElement = new CommanderFormsElement();
					commanderFormsElement.LoadFrom(child);
					this.Add(commanderFormsElement);
					break;
				// Documentation contents go into m_Documentation, not m_Items. Items_ItemAdded
				// would reject a DocumentationContentElement.
				case "documentation":
					foreach (PatternInstanceElement documentationContentRe in child.Children)
					{
						DocumentationContentElement documentationContentElement = new DocumentationContentElement();
						documentationContentElement.LoadFrom(documentationContentRe);
						this.Documentation.Add(documentationContentElement);
					}
					break;
				}
			}
		}

		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "FilterRow")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "FilterRow"));
			// The target element is reinitialized first, so saving twice into the same element
			// does not duplicate children.
			element.Initialize();

			// Save the attributes
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			SaveAttribute(element, "description", m_Description, m_IsDescriptionDefault);
			SaveAttribute(element, "name", m_Name, m_IsNameDefault);
			SaveAttribute(element, "columnsDependant", m_ColumnsDependant, m_IsColumnsDependantDefault);

			// Save the child documentation element (if there is at least one content element).
			if (m_Documentation != null)
			{
				// The "documentation" node is created only when there is content. The loop below
				// then runs only in that case, so the indexer lookup of "documentation" always
				// finds the node.
				if (m_Documentation.Count > 0)
					element.Children.AddNewElement("documentation");
				foreach (DocumentationContentElement documentationContentElement in m_Documentation)
				{
					PatternInstanceElement documentationContentPIElement = element.Children["documentation"].Children.AddNewElement("content");
					documentationContentElement.SaveTo(documentationContentPIElement);
				}
			}

			// Save the child elements
			foreach (IPXWorkWithInstanceElement item in m_Items)
			{
				if (item is FilterAttributeElement)
				{
					var filterAttributeElement = element.Children.AddNewElement("attribute");
					(item as FilterAttributeElement).SaveTo(filterAttributeElement);
				}
				else if (item is VariableElement)
				{
					var variableElement = element.Children.AddNewElement("variable");
					(item as VariableElement).SaveTo(variableElement);
				}
				else if (item is VariableReferenceElement)
				{
					var variableReferenceElement = element.Children.AddNewElement("variableReference");
					(item as VariableReferenceElement).SaveTo(variableReferenceElement);
				}
				else if (item is CommanderFormsElement)
				{
					var commanderFormsElement = element.Children.AddNewElement("commanderForms");
					(item as CommanderFormsElement).SaveTo(commanderFormsElement);
				}
			}

			// The path is taken after the element is filled, so InternalPath matches the element
			// this row was saved to.
			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			// Only values set explicitly and not null are stored. Defaults are left out so the
			// stored definition keeps its default marker. For example, an unset Name is saved with
			// no "name" attribute at all.
			if (isAttDefault == false && attValue != null)
				element.Attributes[attName] = attValue;
		}

		#endregion

		#region Cloning

		/// <summary>
		/// Gets a deep copy of this element.
		/// </summary>
		/// <returns>The cloned element.</returns>
		public FilterRowElement Clone()
		{
			FilterRowElement clone = new FilterRowElement();

			// Set the attributes equal to this value
			clone.Description = this.Description;
			clone.Name = this.Name;
			clone.ColumnsDependant = this.ColumnsDependant;

			// Clone documentation element
			foreach (DocumentationContentElement documentationContentElement in this.Documentation)
			{
				// Documentation contents are copied one by one, so the clone does not share them
				// with this element.
				clone.Documentation.Add(documentationContentElement.Clone());
			}

			// Add a clone for each child element in this instance.
			foreach (IPXWorkWithInstanceElement item in this)
			{
				// Each child is cloned and added through Add, so the clone becomes the parent of
				// the copies.
				clone.Add(item.Clone());
			}
			return clone;
		}

		/// <summary>
		/// Gets a deep copy of this element.
		/// </summary>
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			return this.Clone();
		}

		#endregion

		#region Internal methods

		/// <summary>
		/// The path list is consumed in place: each level removes its first segment before passing
		/// the rest down. Callers should pass a list they do not need afterwards.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
				return this;

			string elementName;
			int index;
			PXWorkWithInstance.ParseChildPath(path[0], out elementName, out index);
			path.RemoveAt(0);

			// The index counts only children of the named kind, in Items order. For example,
			// "attribute" with index 1 is the second attribute, even if variables sit between the
			// two. An index out of range returns null, while an unknown name throws.
			switch (elementName)
			{
			case "attribute":
				if (Attributes != null && index >= 0 && index < Attributes.Count)
					return Attributes[index].GetElement(path);
				return null;
			case "variable":
				if (Variables != null && index >= 0 && index < Variables.Count)
					return Variables[index].GetElement(path);
				return null;
			case "variableReference":
				if (VariableReferences != null && index >= 0 && index < VariableReferences.Count)
					return VariableReferences[index].GetElement(path);
				return null;
			case "commanderForms":
				if (CommanderForms != null && index >= 0 && index < CommanderForms.Count)
					return CommanderForms[index].GetElement(path);
				return null;
			// A bare "documentation" segment returns the documentation element itself. Below it
			// only "content" children are accepted, and any other name throws.
			case "documentation":
				if (path.Count == 0)
					return Documentation;
				string childName;
				int childIndex;
				PXWorkWithInstance.ParseChildPath(path[0], out childName, out childIndex);
				if (childName != "content")
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName + "/" + childName, GetType()));
				path.RemoveAt(0);
				if (Documentation != null && childIndex >= 0 && childIndex < Documentation.Count)
					return Documentation[childIndex].GetElement(path);
				return null;
			}
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName, GetType()));
		}

		#endregion

		#region Override Object methods

		public override string ToString()
		{
			// This is a fixed display label and does not depend on Name or Description.
			return "Row";
		}

		#endregion

	}
}
