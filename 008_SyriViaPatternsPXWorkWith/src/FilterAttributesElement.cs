/*
 * Models a pattern-instance node of type "FilterAttributes" that keeps filter rows, filter
 * attributes, variables, variable references, labels, column groups, commander forms and
 * rectangles in one ordered mixed list, with documentation held apart. Children enter through Add
 * or the typed Add methods, and the ItemAdded handler registered in Initialize points each child's
 * Parent back to this node. LoadFrom rebuilds the whole state from a PatternInstanceElement, and
 * SaveTo writes it back, storing a configuration value only when it was set explicitly. GetElement
 * walks a path of child segments down the tree, and the typed collection properties are filtered,
 * read-only views of the mixed list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using Artech.Common.Collections;
using Artech.Common.Controls;
using Artech.Common.Framework;
using Artech.Common.Framework.Commands;
using Artech.Common.Helpers;
using Artech.Common.Helpers.Strings;
using Artech.Common.Properties;
using Artech.Architecture.BL.Framework;
using Artech.Architecture.Common;
using Artech.Architecture.Common.Descriptors;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.UI.Framework;
using Artech.Architecture.UI.Framework.Packages;
using Artech.Architecture.UI.Framework.Services;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Parts;
using SyriVia.Patterns.PXTools;
using System.Collections;

namespace SyriVia.Patterns.PXWorkWith
{
	#region FilterAttributesElement class

	/// <summary>
	/// Acts as both an element and an enumerable container, so enumerating it yields the mixed
	/// child list in insertion order, documentation excluded.
	/// </summary>
	public class FilterAttributesElement :
        System.Collections.Generic.IEnumerable<IPXWorkWithInstanceElement>,
		IEnumerable, IPXWorkWithInstanceElement
	{
		#region Static declarations

		/// <summary>
		/// Holds the string values accepted by RowColumnsDependant; Default equals the literal that
		/// Initialize assigns.
		/// </summary>
		public static class RowColumnsDependantValue
		{
			public const string Default = "<default>";
			public const string True = "True";
			public const string False = "False";
		}

		#endregion

		#region Member variables

		/// <summary>
		/// Stays "&lt;Unknown&gt;" until LoadFrom copies the source element's name; SaveTo never
		/// writes it back.
		/// </summary>
		protected string m_ElementName;
		private string m_RowColumnsDependant;
		/// <summary>
		/// Each value field is paired with an "is default" flag; SaveTo consults the flag rather
		/// than the value, so a value explicitly set to its default is still written.
		/// </summary>
		private bool m_IsRowColumnsDependantDefault;
		private bool m_Maximized;
		private bool m_IsMaximizedDefault;
		private DocumentationElement m_Documentation;
		/// <summary>
		/// Single ordered store for every child type; the typed properties below are all derived
		/// from it on each call.
		/// </summary>
		private Artech.Common.Collections.BaseCollection<IPXWorkWithInstanceElement> m_Items;
		private FilterLayoutElement m_Parent;
		private string m_InternalPath;

        #endregion

		#region Constructor and initialization

		public FilterAttributesElement()
		{
			Initialize();
		}

		/// <summary>
		/// Resets every field to its default and replaces the child list and documentation with new
		/// empty ones, which is why LoadFrom calls it before reading so that earlier children are
		/// dropped.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_RowColumnsDependant = "<default>";
			m_IsRowColumnsDependantDefault = true;
			// Matches the DefaultValue "true" declared in the Maximized metadata, so a fresh
			// element and a loaded element without the attribute agree.
			m_Maximized = true;
			m_IsMaximizedDefault = true;
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			#region Nombre Xml de los objetos - Documentation Element
			// This name matches the "documentation" key that LoadFrom reads and SaveTo writes.
			m_Documentation.ElementName = "documentation";
			#endregion
			m_Items = new Artech.Common.Collections.BaseCollection<IPXWorkWithInstanceElement>();
			// Register events
			m_Items.ItemAdded += new EventHandler<Artech.Common.Collections.CollectionItemEventArgs<IPXWorkWithInstanceElement>>(Items_ItemAdded);
		}

		#endregion

		public PXWorkWithInstance Instance
		{
			// Resolves through the parent chain, so Parent must be set before this is read; on a
			// detached element it throws NullReferenceException.
			get { return Parent.Instance; }
		}

		#region Navigational properties

		public FilterLayoutElement Parent 
		{
			get { return m_Parent; }
			// Only assembly code sets the parent, normally the owning FilterLayoutElement when
			// this node is added to it.
			internal set { m_Parent = value; }
		}

		[System.ComponentModel.Browsable(false)]
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
		{
			get { return Parent; }
		}

		[System.ComponentModel.Browsable(false)]
		internal string ElementName
		{
			get { return m_ElementName; }
		}

		#endregion

		#region Attribute properties

		[System.ComponentModel.Category("(Appearance)")]
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Description("rowColumnsDependant")]
		[System.ComponentModel.DisplayName("Rows-Columns Dependent")]
		[Attributes.XmlElementMetadata(Name="RowColumnsDependant", Description="", Usage=PXWorkWith.Attributes.XmlElementMetadataUsage.Optional, Type=PXWorkWith.Attributes.XmlElementMetadataType.Config, DefaultValue="<default>")]
		public string RowColumnsDependant
		{
			get { return m_RowColumnsDependant; }
			// Any assignment, even of "<default>", clears the default flag, so SaveTo will then
			// write the attribute.
			set 
			{ 
				m_RowColumnsDependant = value; 
				m_IsRowColumnsDependantDefault = false;
			}
		}

		[System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.Repaint)]
		[System.ComponentModel.Category("Behavior")]
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Description("maximized")]
		[System.ComponentModel.DisplayName("Maximized")]
		[Attributes.XmlElementMetadata(Name="Maximized", Description="Maximized", Usage=PXWorkWith.Attributes.XmlElementMetadataUsage.Optional, Type=PXWorkWith.Attributes.XmlElementMetadataType.Config, DefaultValue="true")]
		public bool Maximized
		{
			get { return m_Maximized; }
			// Setting the property marks it as explicitly chosen, so it is saved even when the
			// value is true.
			set 
			{ 
				m_Maximized = value; 
				m_IsMaximizedDefault = false;
			}
		}

		#endregion

		#region One-Many Element collections

		[System.ComponentModel.Browsable(false)]
		public Artech.Common.Collections.IBaseCollection<FilterRowElement> Rows
		{
			// Builds a new filtered, read-only snapshot on every call, keeping m_Items order;
			// items added later do not appear in an earlier snapshot, and new rows must be added
			// through Add or AddFilterRow.
			get 
			{
				Artech.Common.Collections.IBaseCollection<FilterRowElement> retVal = new Artech.Common.Collections.BaseCollection<FilterRowElement>();
				foreach (IPXWorkWithInstanceElement childElement in m_Items)
				{
					if (childElement is FilterRowElement)
						retVal.Add((FilterRowElement)childElement);
				}
				return retVal.AsReadOnly(); 
			}
		}

		[System.ComponentModel.Browsable(false)]
		public Artech.Common.Collections.IBaseCollection<FilterAttributeElement> Attributes
		{
			// Same filtering as Rows; each access scans all of m_Items, so callers that use it
			// repeatedly in a loop should keep one snapshot.
			get 
			{
				Artech.Common.Collections.IBaseCollection<FilterAttributeElement> retVal = new Artech.Common.Collections.BaseCollection<FilterAttributeElement>();
				foreach (IPXWorkWithInstanceElement childElement in m_Items)
				{
					if (childElement is FilterAttributeElement)
						retVal.Add((FilterAttributeElement)childElement);
				}
				return retVal.AsReadOnly(); 
			}
		}

		[System.ComponentModel.Browsable(false)]
		public Artech.Common.Collections.IBaseCollection<VariableElement> Variables
		{
			get 
			{
				Artech.Common.Collections.IBaseCollection<VariableElement> retVal = new Artech.Common.Collections.BaseCollection<VariableElement>();
				foreach (IPXWorkWithInstanceElement childElement in m_Items)
				{
					if (childElement is VariableElement)
						retVal.Add((VariableElement)childElement);
				}
				return retVal.AsReadOnly(); 
			}
		}

		[System.ComponentModel.Browsable(false)]
		public Artech.Common.Collections.IBaseCollection<VariableReferenceElement> VariableReferences
		{
			get 
			{
				Artech.Common.Collections.IBaseCollection<VariableReferenceElement> retVal = new Artech.Common.Collections.BaseCollection<VariableReferenceElement>();
				foreach (IPXWorkWithInstanceElement childElement in m_Items)
				{
					if (childElement is VariableReferenceElement)
						retVal.Add((VariableReferenceElement)childElement);
				}
				return retVal.AsReadOnly(); 
			}
		}

		[System.ComponentModel.Browsable(false)]
		public Artech.Common.Collections.IBaseCollection<LabelElement> Labels
		{
			get 
			{
				Artech.Common.Collections.IBaseCollection<LabelElement> retVal = new Artech.Common.Collections.BaseCollection<LabelElement>();
				foreach (IPXWorkWithInstanceElement childElement in m_Items)
				{
					if (childElement is LabelElement)
						retVal.Add((LabelElement)childElement);
				}
				return retVal.AsReadOnly(); 
			}
		}

		[System.ComponentModel.Browsable(false)]
		public Artech.Common.Collections.IBaseCollection<FilterColumnsElement> Columns
		{
			get 
			{
				Artech.Common.Collections.IBaseCollection<FilterColumnsElement> retVal = new Artech.Common.Collections.BaseCollection<FilterColumnsElement>();
				foreach (IPXWorkWithInstanceElement childElement in m_Items)
				{
					if (childElement is FilterColumnsElement)
						retVal.Add((FilterColumnsElement)childElement);
				}
				return retVal.AsReadOnly(); 
			}
		}

		[System.ComponentModel.Browsable(false)]
		public Artech.Common.Collections.IBaseCollection<CommanderFormsElement> CommanderForms
		{
			get 
			{
				Artech.Common.Collections.IBaseCollection<CommanderFormsElement> retVal = new Artech.Common.Collections.BaseCollection<CommanderFormsElement>();
				foreach (IPXWorkWithInstanceElement childElement in m_Items)
				{
					if (childElement is CommanderFormsElement)
						retVal.Add((CommanderFormsElement)childElement);
				}
				return retVal.AsReadOnly(); 
			}
		}

		[System.ComponentModel.Browsable(false)]
		public Artech.Common.Collections.IBaseCollection<RectangleElement> Rectangles
		{
			get 
			{
				Artech.Common.Collections.IBaseCollection<RectangleElement> retVal = new Artech.Common.Collections.BaseCollection<RectangleElement>();
				foreach (IPXWorkWithInstanceElement childElement in m_Items)
				{
					if (childElement is RectangleElement)
						retVal.Add((RectangleElement)childElement);
				}
				return retVal.AsReadOnly(); 
			}
		}

		[System.ComponentModel.Browsable(false)]
		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
		}
		#endregion

		[System.ComponentModel.Browsable(false)]
		public Artech.Common.Collections.IBaseCollection<IPXWorkWithInstanceElement> Items
		{
			get { return m_Items; }
		}

		#region IEnumerable implementation

		public System.Collections.Generic.IEnumerator<IPXWorkWithInstanceElement> GetEnumerator()
		{
			return m_Items.GetEnumerator();
		}
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return m_Items.GetEnumerator();
		}
		#endregion

 		#region Child Collection Methods

		/// <summary>
		/// Accepts any element type at compile time; at run time Items_ItemAdded sets the parent or
		/// throws for a type outside the eight supported ones.
		/// </summary>
		public void Add(IPXWorkWithInstanceElement item)
		{
			m_Items.Add(item);
		}

		/// <summary>
		/// Each typed Add method creates an empty child, appends it to m_Items, and returns it for
		/// the caller to fill in, with parenting done by Items_ItemAdded.
		/// </summary>
		public FilterRowElement AddFilterRow()
		{
			FilterRowElement newFilterRow = new FilterRowElement();
			m_Items.Add(newFilterRow);
			return newFilterRow;
		}

		private void Rows_ItemAdded(object sender, Artech.Common.Collections.CollectionItemEventArgs<FilterRowElement> e)
		{
			e.Data.Parent = this;
		}

		public FilterAttributeElement AddFilterAttribute()
		{
			FilterAttributeElement newFilterAttribute = new FilterAttributeElement();
			m_Items.Add(newFilterAttribute);
			return newFilterAttribute;
		}
		/// <summary>
		/// Wraps the given attribute object in a new filter attribute element at the end of the
		/// list.
		/// </summary>
		public FilterAttributeElement AddFilterAttribute(Artech.Genexus.Common.Objects.Attribute name)
		{
			FilterAttributeElement newFilterAttribute = new FilterAttributeElement(name);
			m_Items.Add(newFilterAttribute);
			return newFilterAttribute;
		}
		
		/// <summary>
		/// Scans a fresh Attributes snapshot and returns the first element whose Name equals the
		/// given attribute under the == operator.
		/// </summary>
		public FilterAttributeElement FindFilterAttribute(Artech.Genexus.Common.Objects.Attribute name)
		{
			return Attributes.Find(delegate(FilterAttributeElement filterAttributeElement)
			{
				return (filterAttributeElement.Name == name);
			});
		}

		private void Attributes_ItemAdded(object sender, Artech.Common.Collections.CollectionItemEventArgs<FilterAttributeElement> e)
		{
			e.Data.Parent = this;
		}

		public VariableElement AddVariable()
		{
			VariableElement newVariable = new VariableElement();
			m_Items.Add(newVariable);
			return newVariable;
		}

		public VariableElement AddVariable(string name)
		{
			VariableElement newVariable = new VariableElement(name);
			m_Items.Add(newVariable);
			return newVariable;
		}
		
		/// <summary>
		/// Compares names with string ==, so the match is exact and case-sensitive; the first match
		/// in list order wins.
		/// </summary>
		public VariableElement FindVariable(string name)
		{
			return Variables.Find(delegate(VariableElement variableElement)
			{
				return (variableElement.Name == name);
			});
		}

		private void Variables_ItemAdded(object sender, Artech.Common.Collections.CollectionItemEventArgs<VariableElement> e)
		{
			e.Data.Parent = this;
		}

		public VariableReferenceElement AddVariableReference()
		{
			VariableReferenceElement newVariableReference = new VariableReferenceElement();
			m_Items.Add(newVariableReference);
			return newVariableReference;
		}

		private void VariableReferences_ItemAdded(object sender, Artech.Common.Collections.CollectionItemEventArgs<VariableReferenceElement> e)
		{
			e.Data.Parent = this;
		}

		public LabelElement AddLabel()
		{
			LabelElement newLabel = new LabelElement();
			m_Items.Add(newLabel);
			return newLabel;
		}

		private void Labels_ItemAdded(object sender, Artech.Common.Collections.CollectionItemEventArgs<LabelElement> e)
		{
			e.Data.Parent = this;
		}

		public FilterColumnsElement AddFilterColumns()
		{
			FilterColumnsElement newFilterColumns = new FilterColumnsElement();
			m_Items.Add(newFilterColumns);
			return newFilterColumns;
		}

		private void Columns_ItemAdded(object sender, Artech.Common.Collections.CollectionItemEventArgs<FilterColumnsElement> e)
		{
			e.Data.Parent = this;
		}

		public CommanderFormsElement AddCommanderForms()
		{
			CommanderFormsElement newCommanderForms = new CommanderFormsElement();
			m_Items.Add(newCommanderForms);
			return newCommanderForms;
		}

		private void CommanderForms_ItemAdded(object sender, Artech.Common.Collections.CollectionItemEventArgs<CommanderFormsElement> e)
		{
			e.Data.Parent = this;
		}

		public RectangleElement AddRectangle()
		{
			RectangleElement newRectangle = new RectangleElement();
			m_Items.Add(newRectangle);
			return newRectangle;
		}

		private void Rectangles_ItemAdded(object sender, Artech.Common.Collections.CollectionItemEventArgs<RectangleElement> e)
		{
			e.Data.Parent = this;
		}

		/// <summary>
		/// Adds to the documentation container, not to m_Items, so the content is not enumerated
		/// with the other children and Items_ItemAdded never sees it.
		/// </summary>
		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement newDocumentationContent = new DocumentationContentElement();
			m_Documentation.Add(newDocumentationContent);
			return newDocumentationContent;
		}

 		#endregion

		/// <summary>
		/// Runs for each addition to m_Items; the type checks go in order and each ends with a
		/// return, so only the last line is reached for an unsupported type.
		/// </summary>
		private void Items_ItemAdded(object sender, Artech.Common.Collections.CollectionItemEventArgs<IPXWorkWithInstanceElement> e)
		{
			if (e.Data is FilterRowElement)
			{
				((FilterRowElement)e.Data).Parent = this;
				return;
			}
			if (e.Data is FilterAttributeElement)
			{
				((FilterAttributeElement)e.Data).Parent = this;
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
			if (e.Data is FilterColumnsElement)
			{
				((FilterColumnsElement)e.Data).Parent = this;
				return;
			}
			if (e.Data is CommanderFormsElement)
			{
				((CommanderFormsElement)e.Data).Parent = this;
				return;
			}
			if (e.Data is RectangleElement)
			{
				((RectangleElement)e.Data).Parent = this;
				return;
			}
			// Rejects unsupported child types with a message naming the added type and this type.
			throw new Artech.Packages.Patterns.PatternInstanceException(string.Format("An object of an unexpected type {0} was added as child of {1}.", e.Data.GetType(), this.GetType()));
		}

		#region Internal loading and saving

		[System.ComponentModel.Browsable(false)]
		public string InternalPath
		{
			// Set from the source element on load and from the target element after save, so it
			// tracks the last element this object was bound to.
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}

		/// <summary>
		/// Reads configuration attributes and then child elements, creating one typed child per
		/// recognised child name and adding it so that Items_ItemAdded parents it.
		/// </summary>
		internal void LoadFrom(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
            if (element == null)
                throw new ArgumentNullException("element");
            // Only elements whose Type is exactly "FilterAttributes" are accepted; any other type
            // throws before any state changes.
            if (element.Type != "FilterAttributes")
                throw new Artech.Packages.Patterns.PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "FilterAttributes"));
            // Must come before the reads below, since it replaces m_Items and m_Documentation;
            // after this the element is rebuilt only from the source.
            Initialize();
			m_ElementName = element.Name;
			#region Atributos Xml de los datos del objeto - Attributes Data
			m_RowColumnsDependant = element.Attributes.GetPropertyValue<string>("rowColumnsDependant");
			// Records whether the source left the attribute at its default, so an untouched value
			// is again omitted on the next save.
			m_IsRowColumnsDependantDefault = element.Attributes.IsPropertyDefault("rowColumnsDependant");
			m_Maximized = element.Attributes.GetPropertyValue<bool>("maximized");
			m_IsMaximizedDefault = element.Attributes.IsPropertyDefault("maximized");
			#endregion
			#region Elementos hijos Xml del objeto - Children Elements
			// Children are loaded in document order, which becomes m_Items order; names that match
			// no case are skipped without error.
			foreach (Artech.Packages.Patterns.Objects.PatternInstanceElement childElement in element.Children)
			{
				switch (childElement.Name)
				{
				case "row":
					FilterRowElement newFilterRow = new FilterRowElement();
					newFilterRow.LoadFrom(childElement);
					Add(newFilterRow);
					break;
				case "attribute":
					FilterAttributeElement newFilterAttribute = new FilterAttributeElement();
					newFilterAttribute.LoadFrom(childElement);
					Add(newFilterAttribute);
					break;
				case "variable":
					VariableElement newVariable = new VariableElement();
					newVariable.LoadFrom(childElement);
					Add(newVariable);
					break;
				case "variableReference":
					VariableReferenceElement newVariableReference = new VariableReferenceElement();
					newVariableReference.LoadFrom(childElement);
					Add(newVariableReference);
					break;
				case "label":
					LabelElement newLabel = new LabelElement();
					newLabel.LoadFrom(childElement);
					Add(newLabel);
					break;
				case "columns":
					FilterColumnsElement newFilterColumns = new FilterColumnsElement();
					newFilterColumns.LoadFrom(childElement);
					Add(newFilterColumns);
					break;
				case "commanderForms":
					CommanderFormsElement newCommanderForms = new CommanderFormsElement();
					newCommanderForms.LoadFrom(childElement);
					Add(newCommanderForms);
					break;
				case "rectangle":
					RectangleElement newRectangle = new RectangleElement();
					newRectangle.LoadFrom(childElement);
					Add(newRectangle);
					break;
				case "documentation":
					// Every child of the documentation node is loaded as a content element,
					// whatever its own name.
					foreach (Artech.Packages.Patterns.Objects.PatternInstanceElement documentationContentChildElement in childElement.Children)
					{
						DocumentationContentElement newDocumentationContent = new DocumentationContentElement();
						newDocumentationContent.LoadFrom(documentationContentChildElement);
						Documentation.Add(newDocumentationContent);
					}
					break;
				}
			}
			#endregion
		}

		/// <summary>
		/// Writes the node's attributes and children into the given element, which must have Type
		/// "FilterAttributes"; the serializing flag is set silently at the start and reset silently
		/// at the end.
		/// </summary>
		internal void SaveTo(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
		{
            if (element == null)
                throw new ArgumentNullException("element");
            if (element.Type != "FilterAttributes")
                throw new Artech.Packages.Patterns.PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "FilterAttributes"));
            element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			#region Atributos Xml de los datos del objeto - Attributes Data
			// Example: after Initialize with no setter call, both flags are true, so neither
			// "rowColumnsDependant" nor "maximized" is written.
			SaveAttribute(element, "rowColumnsDependant", m_RowColumnsDependant, m_IsRowColumnsDependantDefault);
			SaveAttribute(element, "maximized", m_Maximized, m_IsMaximizedDefault);
			#endregion
			#region Elementos hijos Xml del objeto - Children Elements
			Artech.Packages.Patterns.Objects.PatternInstanceElement childElement;
			if (m_Documentation != null)
			{
				// The "documentation" child is created only when there is content; with zero items
				// the loop below does not run, so the lookup by name is never made.
				if (m_Documentation.Count > 0)
					element.Children.AddNewElement("documentation");
				foreach (DocumentationContentElement documentationContent in Documentation)
				{
					// Each content item is appended under the single documentation node created
					// above.
					Artech.Packages.Patterns.Objects.PatternInstanceElement documentationContentChildElement = element.Children["documentation"].Children.AddNewElement("content");
					documentationContent.SaveTo(documentationContentChildElement);
				}
			}
			// Documentation is written first, then the children in m_Items order; each typed child
			// gets the same element name that LoadFrom switches on, so a saved node loads back
			// with the same order.
			foreach (IPXWorkWithInstanceElement child in m_Items)
			{
				if (child is FilterRowElement)
				{
					childElement = element.Children.AddNewElement("row");
					((FilterRowElement)child).SaveTo(childElement);
				}
				else if (child is FilterAttributeElement)
				{
					childElement = element.Children.AddNewElement("attribute");
					((FilterAttributeElement)child).SaveTo(childElement);
				}
				else if (child is VariableElement)
				{
					childElement = element.Children.AddNewElement("variable");
					((VariableElement)child).SaveTo(childElement);
				}
				else if (child is VariableReferenceElement)
				{
					childElement = element.Children.AddNewElement("variableReference");
					((VariableReferenceElement)child).SaveTo(childElement);
				}
				else if (child is LabelElement)
				{
					childElement = element.Children.AddNewElement("label");
					((LabelElement)child).SaveTo(childElement);
				}
				else if (child is FilterColumnsElement)
				{
					childElement = element.Children.AddNewElement("columns");
					((FilterColumnsElement)child).SaveTo(childElement);
				}
				else if (child is CommanderFormsElement)
				{
					childElement = element.Children.AddNewElement("commanderForms");
					((CommanderFormsElement)child).SaveTo(childElement);
				}
				else if (child is RectangleElement)
				{
					childElement = element.Children.AddNewElement("rectangle");
					((RectangleElement)child).SaveTo(childElement);
				}
			}
			#endregion
			InternalPath = element.InternalPath; 
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Writes the attribute only when it was set explicitly and the value is not null;
		/// otherwise the element keeps whatever state Initialize left for that attribute.
		/// </summary>
		private void SaveAttribute(Artech.Packages.Patterns.Objects.PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
				element.Attributes[attName] = attValue;
		}

		#endregion

		#region Clone methods
		/// <summary>
		/// Copies both configuration values through their setters, then deep-clones each
		/// documentation item and each child; adding the child clones through Add makes
		/// Items_ItemAdded point their Parent at the clone rather than at this node.
		/// </summary>
		public FilterAttributesElement Clone()
		{
			FilterAttributesElement clonedElement = new FilterAttributesElement();
			clonedElement.RowColumnsDependant = this.RowColumnsDependant;
			clonedElement.Maximized = this.Maximized;
			foreach (DocumentationContentElement documentationContent in this.Documentation)
			{
				clonedElement.Documentation.Add(documentationContent.Clone());
			}
			foreach (IPXWorkWithInstanceElement workWithInstanceElement in this)
			{
				clonedElement.Add(workWithInstanceElement.Clone());
			}
			return clonedElement;
		}

		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			return Clone();
		}
		
		#endregion

		#region GetElement methods

		/// <summary>
		/// Consumes the caller's path list by removing segments, so it must be a list the caller
		/// can give up; an empty path returns this node.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
				return this;
			string childName;
			int childIndex;
			// The first segment is split into a child name and an index, and that index counts
			// only children of the named type.
			PXWorkWithInstance.ParseChildPath(path[0], out childName, out childIndex);
			path.RemoveAt(0);

			switch (childName)
			{
			// Example: with m_Items holding row, attribute, row, the Rows snapshot has two
			// entries, so index 1 selects the third item of m_Items; an index outside 0 to Count-1
			// falls through to return null.
			case "row":
				if (Rows != null && 
					childIndex >= 0 && childIndex < ((System.Collections.Generic.ICollection<FilterRowElement>)Rows).Count)
					return Rows[childIndex].GetElement(path);
				break;
			case "attribute":
				if (Attributes != null && 
					childIndex >= 0 && childIndex < ((System.Collections.Generic.ICollection<FilterAttributeElement>)Attributes).Count)
					return Attributes[childIndex].GetElement(path);
				break;
			case "variable":
				if (Variables != null && 
					childIndex >= 0 && childIndex < ((System.Collections.Generic.ICollection<VariableElement>)Variables).Count)
					return Variables[childIndex].GetElement(path);
				break;
			case "variableReference":
				if (VariableReferences != null && 
					childIndex >= 0 && childIndex < ((System.Collections.Generic.ICollection<VariableReferenceElement>)VariableReferences).Count)
					return VariableReferences[childIndex].GetElement(path);
				break;
			case "label":
				if (Labels != null && 
					childIndex >= 0 && childIndex < ((System.Collections.Generic.ICollection<LabelElement>)Labels).Count)
					return Labels[childIndex].GetElement(path);
				break;
			case "columns":
				if (Columns != null && 
					childIndex >= 0 && childIndex < ((System.Collections.Generic.ICollection<FilterColumnsElement>)Columns).Count)
					return Columns[childIndex].GetElement(path);
				break;
			case "commanderForms":
				if (CommanderForms != null && 
					childIndex >= 0 && childIndex < ((System.Collections.Generic.ICollection<CommanderFormsElement>)CommanderForms).Count)
					return CommanderForms[childIndex].GetElement(path);
				break;
			case "rectangle":
				if (Rectangles != null && 
					childIndex >= 0 && childIndex < ((System.Collections.Generic.ICollection<RectangleElement>)Rectangles).Count)
					return Rectangles[childIndex].GetElement(path);
				break;
			// With no further segment the documentation container itself is returned; otherwise
			// the next segment must name "content", or a PatternInstanceException is thrown.
			case "documentation":
				if (path.Count > 0)
				{
					string descChildName;
					int descChildIndex;
					PXWorkWithInstance.ParseChildPath(path[0], out descChildName, out descChildIndex);
					if (descChildName == "content")
					{
						path.RemoveAt(0);
						// An out-of-range content index returns null rather than throwing, the
						// same as for the typed children.
						if (Documentation != null && 
							descChildIndex >= 0 && descChildIndex < Documentation.Count)
							return Documentation[descChildIndex].GetElement(path);
						return null;
					}
					throw new Artech.Packages.Patterns.PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName + "/" + descChildName, this.GetType()));
				}
				return Documentation;
			default:
				// An unknown child name throws, whereas a known name with a bad index yields null.
				throw new Artech.Packages.Patterns.PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, this.GetType()));
			}
			// Reached only when a typed case's index check fails.
			return null;
		}
		
		#endregion

		#region Console methods

		/// <summary>
		/// Returns a fixed label, the same for every instance whatever its children or element
		/// name.
		/// </summary>
		public override string ToString()
		{
			return "Attributes";
		}

		#endregion
	}
	#endregion
}
