using System;
using System.Collections.Generic;

using Artech.Common.Collections;

using Artech.Udm.Framework;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Services;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXWorkWith
{
	/// <summary>
	/// 	Class that represents an instance of a Commander form group element.
	/// </summary>
	public class CommanderFormElement : IEnumerable<IPXWorkWithInstanceElement>, IPXWorkWithInstanceElement
	{
		/// <summary>
		/// Every child, whatever its kind, sits in one ordered list, m_Items. The typed views below
		/// are filtered copies of it, and this list order is what SaveTo writes and LoadFrom
		/// restores.
		/// </summary>
		protected string m_ElementName;
		private string m_Value;
		private bool m_IsValueDefault;
		private DocumentationElement m_Documentation;
		private BaseCollection<IPXWorkWithInstanceElement> m_Items;
		private CommanderFormsElement m_Parent;
		private string m_InternalPath;

		public CommanderFormElement()
		{
			Initialize();
		}


		/// <summary>
		/// Resets the element to its unloaded state. LoadFrom calls it, so loading into an existing
		/// form replaces its children and documentation instead of appending to them.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_Value = "";
			m_IsValueDefault = true;
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			// This name matches the child name that SaveTo writes and GetElement looks up.
			m_Documentation.ElementName = "documentation";
			m_Items = new BaseCollection<IPXWorkWithInstanceElement>();
			// Every child added through Items, Add or the Add* helpers gets its Parent here, so
			// children never need wiring by hand.
			m_Items.ItemAdded += new EventHandler<CollectionItemEventArgs<IPXWorkWithInstanceElement>>(Items_ItemAdded);
		}


		/// <summary>
		/// 	Gets the WorkWithDevices instance in which the form is included.
		/// </summary>
		public PXWorkWithInstance Instance
		{
			get
			{
				return Parent.Instance;
			}
		}


		/// <summary>
		/// 	Gets the parent element in the WorkWithDevices instance.
		/// </summary>
		public CommanderFormsElement Parent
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
		/// 	Gets the parent element in the WorkWithDevices instance.
		/// </summary>
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
		{
			get
			{
				return Parent;
			}
		}


		/// <summary>
		/// 	Gets the name of the WorkWithDevices instance element.
		/// </summary>
		internal string ElementName
		{
			get
			{
				return m_ElementName;
			}
		}


		/// <summary>
		/// 	Gets or sets the value of the form.
		/// </summary>
		public string Value
		{
			get
			{
				return m_Value;
			}
			set
			{
				m_Value = value;
				// Any assignment, even of an empty string, marks the value as explicit, so SaveTo
				// will write it.
				m_IsValueDefault = false;
			}
		}


		/// <summary>
		/// 	Gets the collection of row sub-elements included in the form.
		/// </summary>
		/// <value>
		/// 	The collection of row sub-elements included in the form.
		/// </value>
		public IBaseCollection<RowElement> Rows
		{
			get
			{
				// Built fresh on every read and returned read-only, so new children go through Add
				// or the Add* methods. The index counts rows only: with items [row, variable,
				// row], Rows[1] is the third item. GetElement uses the same per-kind index.
				IBaseCollection<RowElement> rows = new BaseCollection<RowElement>();
				foreach (IPXWorkWithInstanceElement item in m_Items)
				{
					if (item is RowElement)
						rows.Add((RowElement)item);
				}
				return rows.AsReadOnly();
			}
		}


		/// <summary>
		/// 	Gets the collection of variable sub-elements included in the form.
		/// </summary>
		/// <value>
		/// 	The collection of variable sub-elements included in the form.
		/// </value>
		public IBaseCollection<VariableElement> Variables
		{
			get
			{
				IBaseCollection<VariableElement> variables = new BaseCollection<VariableElement>();
				foreach (IPXWorkWithInstanceElement item in m_Items)
				{
					if (item is VariableElement)
						variables.Add((VariableElement)item);
				}
				return variables.AsReadOnly();
			}
		}


		/// <summary>
		/// 	Gets the collection of label sub-elements included in the form.
		/// </summary>
		/// <value>
		/// 	The collection of label sub-elements included in the form.
		/// </value>
		public IBaseCollection<LabelElement> Labels
		{
			get
			{
				IBaseCollection<LabelElement> labels = new BaseCollection<LabelElement>();
				foreach (IPXWorkWithInstanceElement item in m_Items)
				{
					if (item is LabelElement)
						labels.Add((LabelElement)item);
				}
				return labels.AsReadOnly();
			}
		}


		/// <summary>
		/// 	Gets the collection of attribute sub-elements included in the form.
		/// </summary>
		/// <value>
		/// 	The collection of attribute sub-elements included in the form.
		/// </value>
		public IBaseCollection<AttributeElement> Attributes
		{
			get
			{
				IBaseCollection<AttributeElement> attributes = new BaseCollection<AttributeElement>();
				foreach (IPXWorkWithInstanceElement item in m_Items)
				{
					if (item is AttributeElement)
						attributes.Add((AttributeElement)item);
				}
				return attributes.AsReadOnly();
			}
		}


		/// <summary>
		/// 	Gets the collection of rectangle sub-elements included in the form.
		/// </summary>
		/// <value>
		/// 	The collection of rectangle sub-elements included in the form.
		/// </value>
		public IBaseCollection<RectangleElement> Rectangles
		{
			get
			{
				IBaseCollection<RectangleElement> rectangles = new BaseCollection<RectangleElement>();
				foreach (IPXWorkWithInstanceElement item in m_Items)
				{
					if (item is RectangleElement)
						rectangles.Add((RectangleElement)item);
				}
				return rectangles.AsReadOnly();
			}
		}


		/// <summary>
		/// 	Gets the 'documentation' sub-element containing the documentation
		/// 	of the current form.
		/// </summary>
		public DocumentationElement Documentation
		{
			get
			{
				return m_Documentation;
			}
		}


		/// <summary>
		/// 	Gets the collection of sub-elements included in the form.
		/// </summary>
		/// <value>
		/// 	The collection of sub-elements included in the form.
		/// </value>
		public IBaseCollection<IPXWorkWithInstanceElement> Items
		{
			get
			{
				return m_Items;
			}
		}


		public IEnumerator<IPXWorkWithInstanceElement> GetEnumerator()
		{
			return m_Items.GetEnumerator();
		}


		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return m_Items.GetEnumerator();
		}


		public void Add(IPXWorkWithInstanceElement item)
		{
			m_Items.Add(item);
		}


		/// <summary>
		/// 	Adds a new row to the form.
		/// </summary>
		/// <returns>The new row.</returns>
		public RowElement AddRow()
		{
			RowElement row = new RowElement();
			m_Items.Add(row);
			return row;
		}


		private void Rows_ItemAdded(object sender, CollectionItemEventArgs<RowElement> e)
		{
			e.Data.Parent = this;
		}


		/// <summary>
		/// 	Adds a new variable to the form.
		/// </summary>
		/// <returns>The new variable.</returns>
		public VariableElement AddVariable()
		{
			VariableElement variable = new VariableElement();
			m_Items.Add(variable);
			return variable;
		}


		/// <summary>
		/// 	Adds a new variable to the form.
		/// </summary>
		/// <param name="name">The name of the new variable.</param>
		/// <returns>The new variable.</returns>
		public VariableElement AddVariable(string name)
		{
			VariableElement variable = new VariableElement(name);
			m_Items.Add(variable);
			return variable;
		}


		/// <summary>
		/// 	Finds the variable sub-element with the specified name.
		/// </summary>
		/// <param name="name">The name of the variable.</param>
		/// <returns>The found element or null if it was not found.</returns>
		public VariableElement FindVariable(string name)
		{
			// Exact, case-sensitive string match. Returns the first match in item order, or null.
			return Variables.Find(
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


		/// <summary>
		/// 	Adds a new label to the form.
		/// </summary>
		/// <returns>The new label.</returns>
		public LabelElement AddLabel()
		{
			LabelElement label = new LabelElement();
			m_Items.Add(label);
			return label;
		}


		private void Labels_ItemAdded(object sender, CollectionItemEventArgs<LabelElement> e)
		{
			e.Data.Parent = this;
		}


		/// <summary>
		/// 	Adds a new attribute to the form.
		/// </summary>
		/// <returns>The new attribute.</returns>
		public AttributeElement AddAttribute()
		{
			AttributeElement attribute = new AttributeElement();
			m_Items.Add(attribute);
			return attribute;
		}


		/// <summary>
		/// 	Adds a new attribute to the form.
		/// </summary>
		/// <param name="name">The name of the new attribute.</param>
		/// <returns>The new attribute.</returns>
		public AttributeElement AddAttribute(Artech.Genexus.Common.Objects.Attribute name)
		{
			AttributeElement attribute = new AttributeElement(name);
			m_Items.Add(attribute);
			return attribute;
		}


		/// <summary>
		/// 	Finds the attribute sub-element with the specified name.
		/// </summary>
		/// <param name="name">The name of the attribute.</param>
		/// <returns>The found element or null if it was not found.</returns>
		public AttributeElement FindAttribute(Artech.Genexus.Common.Objects.Attribute name)
		{
			return Attributes.Find(
				delegate(AttributeElement attributeElement)
				{
					return attributeElement.Name == name;
				}
			);
		}


		private void Attributes_ItemAdded(object sender, CollectionItemEventArgs<AttributeElement> e)
		{
			e.Data.Parent = this;
		}


		/// <summary>
		/// 	Adds a new rectangle to the form.
		/// </summary>
		/// <returns>The new rectangle.</returns>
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


		/// <summary>
		/// 	Adds a new documentation content to the current element.
		/// </summary>
		/// <returns>The new documentation content.</returns>
		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement docContentElem = new DocumentationContentElement();
			m_Documentation.Add(docContentElem);
			return docContentElem;
		}


		/// <summary>
		/// Only the five form child kinds are accepted, and each gets this form as its Parent;
		/// anything else throws. Clone depends on this, since each cloned child is re-added through
		/// Add.
		/// </summary>
		private void Items_ItemAdded(object sender, CollectionItemEventArgs<IPXWorkWithInstanceElement> e)
		{
			if (e.Data is RowElement)
				((RowElement)e.Data).Parent = this;
			else if (e.Data is VariableElement)
				((VariableElement)e.Data).Parent = this;
			else if (e.Data is LabelElement)
				((LabelElement)e.Data).Parent = this;
			else if (e.Data is AttributeElement)
				((AttributeElement)e.Data).Parent = this;
			else if (e.Data is RectangleElement)
				((RectangleElement)e.Data).Parent = this;
			else
				throw new PatternInstanceException(string.Format("An object of an unexpected type {0} was added as child of {1}.", e.Data.GetType(), GetType()));
		}


		/// <summary>
		/// 	Gets the internal path of the root pattern instance element
		/// 	corresponding to the current WorkWithDevices instance element.
		/// </summary>
		/// <value>The internal path of the element corresponding to the current WorkWidhDevices instance element.</value>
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
		/// Rebuilds the form from an element of type "CommanderForm". Children are re-added in
		/// stored order. Child names other than the five kinds and "documentation" are skipped
		/// without error.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "CommanderForm")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "CommanderForm"));
			// Runs after the type checks, so a rejected element leaves the current children and
			// documentation untouched.
			Initialize();
			m_ElementName = element.Name;
			m_Value = element.Attributes.GetPropertyValue<string>("value");
			// The default flag is read from the stored element, so a value that was never set
			// stays default and is not written on the next save.
			m_IsValueDefault = element.Attributes.IsPropertyDefault("value");
			foreach (PatternInstanceElement childElement in element.Children)
			{
				switch (childElement.Name)
				{
					case "row" :
					{
						RowElement tableElement = new RowElement();
						tableElement.LoadFrom(childElement);
						Add(tableElement);
						break;
					}
					case "variable" :
					{
						VariableElement variableElement = new VariableElement();
						variableElement.LoadFrom(childElement);
						Add(variableElement);
						break;
					}
					case "label" :
					{
						LabelElement labelElement = new LabelElement();
						labelElement.LoadFrom(childElement);
						Add(labelElement);
						break;
					}
					case "attribute" :
					{
						AttributeElement attributeElement = new AttributeElement();
						attributeElement.LoadFrom(childElement);
						Add(attributeElement);
						break;
					}
					case "rectangle" :
					{
						RectangleElement rectangleElement = new RectangleElement();
						rectangleElement.LoadFrom(childElement);
						Add(rectangleElement);
						break;
					}
					case "documentation" :
					{
						// Every child of "documentation" is read as a content entry, whatever its
						// name.
						foreach (PatternInstanceElement contentElement in childElement.Children)
						{
							DocumentationContentElement c = new DocumentationContentElement();
							c.LoadFrom(contentElement);
							Documentation.Add(c);
						}
						break;
					}
				}
			}
		}


		/// <summary>
		/// Writes the form into an element of type "CommanderForm". element.Initialize() clears it
		/// first, so saving twice does not duplicate children.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "CommanderForm")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "CommanderForm"));
			element.Initialize();
			//	Mark the information that we are serializing
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			// Only explicitly set, non-null values are written. A default value leaves the
			// attribute absent, so it reads back as default.
			SaveAttribute(element, "value", m_Value, m_IsValueDefault);
			if (m_Documentation != null)
			{
				// The "documentation" node is created only when there is content. The loop below
				// looks it up by name, and with zero entries the loop body never runs, so the
				// lookup always finds it.
				if (m_Documentation.Count > 0)
					element.Children.AddNewElement("documentation");
				foreach (DocumentationContentElement docContent in Documentation)
				{
					PatternInstanceElement docContentElement = element.Children["documentation"].Children.AddNewElement("content");
					docContent.SaveTo(docContentElement);
				}
			}
			// One node per item, in list order, so mixed kinds keep their relative order on
			// reload.
			foreach (IPXWorkWithInstanceElement item in m_Items)
			{
				if (item is RowElement)
				{
					PatternInstanceElement tableElement = element.Children.AddNewElement("row");
					((RowElement)item).SaveTo(tableElement);
				}
				else if (item is VariableElement)
				{
					PatternInstanceElement variableElement = element.Children.AddNewElement("variable");
					((VariableElement)item).SaveTo(variableElement);
				}
				else if (item is LabelElement)
				{
					PatternInstanceElement labelElement = element.Children.AddNewElement("label");
					((LabelElement)item).SaveTo(labelElement);
				}
				else if (item is AttributeElement)
				{
					PatternInstanceElement attributeElement = element.Children.AddNewElement("attribute");
					((AttributeElement)item).SaveTo(attributeElement);
				}
				else if (item is RectangleElement)
				{
					PatternInstanceElement rectangleElement = element.Children.AddNewElement("rectangle");
					((RectangleElement)item).SaveTo(rectangleElement);
				}
			}
			// Copied after writing, so it names the node just saved.
			InternalPath = element.InternalPath;
			//	Unmark the information that we are serializing
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}


		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}


		/// <summary>
		/// Deep copy of value, documentation and children. Each cloned child is re-added through
		/// Add, so its Parent becomes the copy. ElementName stays "&lt;Unknown&gt;" and
		/// InternalPath stays unset until the copy is loaded or saved.
		/// </summary>
		public CommanderFormElement Clone()
		{
			CommanderFormElement copiedElement = new CommanderFormElement();
			copiedElement.Value = Value;
			foreach (DocumentationContentElement doc in Documentation)
			{
				copiedElement.Documentation.Add(doc.Clone());
			}
			foreach (IPXWorkWithInstanceElement child in (IEnumerable<IPXWorkWithInstanceElement>)this)
			{
				copiedElement.Add(child.Clone());
			}
			return copiedElement;
		}


		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			return Clone();
		}


		/// <summary>
		/// Resolves a child path, one segment per list entry. The list is consumed: each level
		/// removes the segment it handled, so a caller that needs the path afterwards must pass a
		/// copy. An empty list returns this form.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
				return this;
			//	Read the first element, then remove it because we have already processed it.
			string element, elementName;
			int elementIndex;
			PXWorkWithInstance.ParseChildPath(path[0], out element, out elementIndex);
			path.RemoveAt(0);
			// An index outside the collection yields null; an unknown segment name throws.
			switch (element)
			{
				case "row" :
				{
					RowElement rowElement;
					if (Rows != null && elementIndex >= 0 && elementIndex < Rows.Count)
					{
						rowElement = Rows[elementIndex];
						return rowElement.GetElement(path);
					}
					else
					{
						return null;
					}
				}
				case "variable" :
				{
					VariableElement variableElement;
					if (Variables != null && elementIndex >= 0 && elementIndex < Variables.Count)
					{
						variableElement = Variables[elementIndex];
						return variableElement.GetElement(path);
					}
					else
					{
						return null;
					}
				}
				case "label" :
				{
					LabelElement labelElement;
					if (Labels != null && elementIndex >= 0 && elementIndex < Labels.Count)
					{
						labelElement = Labels[elementIndex];
						return labelElement.GetElement(path);
					}
					else
					{
						return null;
					}
				}
				case "attribute" :
				{
					AttributeElement attributeElement;
					if (Attributes != null && elementIndex >= 0 && elementIndex < Attributes.Count)
					{
						attributeElement = Attributes[elementIndex];
						return attributeElement.GetElement(path);
					}
					else
					{
						return null;
					}
				}
				case "rectangle" :
				{
					RectangleElement rectangleElement;
					if (Rectangles != null && elementIndex >= 0 && elementIndex < Rectangles.Count)
					{
						rectangleElement = Rectangles[elementIndex];
						return rectangleElement.GetElement(path);
					}
					else
					{
						return null;
					}
				}
				case "documentation" :
				{
					// A bare "documentation" segment returns the documentation element itself. A
					// further segment must be "content" with an index.
					if (path.Count == 0)
						return Documentation;
					PXWorkWithInstance.ParseChildPath(path[0], out elementName, out elementIndex);
					if (elementName != "content")
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", element + "/" + elementName, GetType()));
					path.RemoveAt(0);
					if (Documentation != null && elementIndex >= 0 && elementIndex < Documentation.Count)
						return Documentation[elementIndex].GetElement(path);
					else
						return null;
				}
				default :
				{
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", element, GetType()));
				}
			}
		}


		/// <summary>
		/// 	Returns the name of the object (used by the PatternElement control).
		/// </summary>
		/// <returns>The name of the object.</returns>
		public override string ToString()
		{
			return "Form";
		}
	}
}
