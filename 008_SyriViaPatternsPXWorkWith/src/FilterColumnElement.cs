/*
 * Represents one filter column in a pattern instance tree. It holds four layout settings, each
 * paired with a flag saying whether it is still at its default. It also keeps a documentation
 * element apart from an ordered, mixed list of child elements (rows, attributes, variables,
 * variable references, labels, commander forms, rectangles). Every child put into that list passes
 * through the ItemAdded handler subscribed in Initialize, which sets the child's Parent to this
 * column or throws for an unsupported type. LoadFrom and SaveTo map the column to and from a
 * "FilterColumn" PatternInstanceElement. Clone copies it, and GetElement resolves a path of child
 * segments down to a nested element.
 */
using System;
using System.Collections.Generic;
using Artech.Architecture.Common.Objects;

using Artech.Common.Collections;
using Artech.Common.Diagnostics;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns;
using Artech.Common.Properties;
using Artech.Genexus.Common.Objects;
using Attribute = Artech.Genexus.Common.Objects.Attribute;

namespace SyriVia.Patterns.PXWorkWith
{
	/// <summary>
	/// Summary description for FilterColumnElement.
	/// </summary>
	public class FilterColumnElement : IEnumerable<IPXWorkWithInstanceElement>, IPXWorkWithInstanceElement
	{
		#region Variables
		// persisted
		protected string       m_ElementName;
		/// <summary>
		/// Each value has an Is...Default twin that stays true until a property setter or LoadFrom
		/// changes it. SaveTo writes a value only while its twin is false.
		/// </summary>
		private   string		m_Width;
		private   bool			m_IsWidthDefault;
		private   bool			m_Maximized;
		private   bool			m_IsMaximizedDefault;
		private   string		m_ColumnsStyle;
		private   bool			m_IsColumnsStyleDefault;
		private   string		m_RowsStyle;
		private   bool			m_IsRowsStyleDefault;

		/// <summary>
		/// Documentation content lives here, not in m_Items. Items_ItemAdded has no branch for
		/// DocumentationContentElement, so adding one to m_Items would throw.
		/// </summary>
		private DocumentationElement m_Documentation;

		/// <summary>
		/// Holds children of every kind in insertion order. SaveTo writes them in this order, so
		/// the interleaving of kinds survives a save and reload.
		/// </summary>
		private BaseCollection<IPXWorkWithInstanceElement> m_Items;

		// non-persisted
		private FilterColumnsElement m_Parent;
		/// <summary>
		/// Taken from the PatternInstanceElement during LoadFrom and SaveTo. It is not written out
		/// as an attribute.
		/// </summary>
		private string m_InternalPath;
		#endregion

		#region Constructors
		public FilterColumnElement()
		{
			Initialize();
		}

		/// <summary>
		/// Resets every setting to empty or false with its default flag true. It also replaces
		/// m_Items and m_Documentation with new empty objects, so any earlier children are dropped.
		/// LoadFrom calls it for exactly this reason.
		/// </summary>
		public void Initialize()
		{
			m_ElementName           = "<Unknown>";
			m_Width					= "";
			m_IsWidthDefault		= true;
			m_Maximized				= false;
			m_IsMaximizedDefault	= true;
			m_ColumnsStyle			= "";
			m_IsColumnsStyleDefault = true;
			m_RowsStyle				= "";
			m_IsRowsStyleDefault	= true;
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
			m_Items = new BaseCollection<IPXWorkWithInstanceElement>();
			// This subscription is what links every later child to this column as its parent. It
			// is made on the new collection each time Initialize runs.
			m_Items.ItemAdded += new EventHandler<CollectionItemEventArgs<IPXWorkWithInstanceElement>>(Items_ItemAdded);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Delegates up the tree through Parent, so it only works after the column has been
		/// attached to a FilterColumnsElement. With a null Parent the member access fails.
		/// </summary>
		public PXWorkWithInstance Instance
		{
			get
			{
				return ((IPXWorkWithInstanceElement)Parent).Instance;
			}
		}

		public FilterColumnsElement Parent
		{
			get
			{
				return m_Parent;
			}

			// The setter is internal, so only code in this assembly, such as the owning
			// FilterColumnsElement, attaches the column.
			internal set
			{
				m_Parent = value;
			}
		}

		/// <summary>
		/// Exposes the parent through the interface type, so generic tree walks can move upward
		/// without knowing the concrete parent class.
		/// </summary>
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
		{
			get
			{
				return Parent;
			}
		}

		internal string ElementName
		{
			get
			{
				return m_ElementName;
			}
		}

		/// <summary>
		/// Setting any value clears its default flag, even if the value is unchanged. For example,
		/// assigning "" makes SaveTo write width="", because "" is not null.
		/// </summary>
		public String Width 
		{ 
			get
			{
				return m_Width;
			}

			set
			{
				m_Width = value;
				m_IsWidthDefault = false;
			}
		} 

		/// <summary>
		/// Assigning false explicitly still marks the value non-default, so SaveTo then writes
		/// maximized=false.
		/// </summary>
		public Boolean Maximized
		{ 
			get
			{
				return m_Maximized;
			}

			set
			{
				m_Maximized = value;
				m_IsMaximizedDefault = false;
			}
		} 

		public String ColumnsStyle 
		{ 
			get
			{
				return m_ColumnsStyle;
			}

			set
			{
				m_ColumnsStyle = value;
				m_IsColumnsStyleDefault = false;
			}
		} 

		public String RowsStyle 
		{ 
			get
			{
				return m_RowsStyle;
			}

			set
			{
				m_RowsStyle = value;
				m_IsRowsStyleDefault = false;
			}
		} 
		#endregion

		#region Collection properties
		/// <summary>
		/// Builds a new read-only list on every call by filtering m_Items by type, so it is a
		/// snapshot and never reflects later additions. For example, with items [row, attribute,
		/// row], Rows has two entries and Rows[1] is the third item.
		/// </summary>
		public IBaseCollection<FilterRowElement> Rows
		{
			get
			{
				IBaseCollection<FilterRowElement> l_filterRowElements = new BaseCollection<FilterRowElement>();
				foreach (IPXWorkWithInstanceElement n_element in m_Items)
					if (n_element is FilterRowElement)
						l_filterRowElements.Add((FilterRowElement)n_element);
				return l_filterRowElements.AsReadOnly();
			}
		}

		public IBaseCollection<FilterAttributeElement> Attributes
		{
			get
			{
				IBaseCollection<FilterAttributeElement> l_filterAttributeElements = new BaseCollection<FilterAttributeElement>();
				foreach (IPXWorkWithInstanceElement n_element in m_Items)
					if (n_element is FilterAttributeElement)
						l_filterAttributeElements.Add((FilterAttributeElement)n_element);
				return l_filterAttributeElements.AsReadOnly();
			}
		}

		public IBaseCollection<VariableElement> Variables
		{
			get
			{
				IBaseCollection<VariableElement> l_variableElements = new BaseCollection<VariableElement>();
				foreach (IPXWorkWithInstanceElement n_element in m_Items)
					if (n_element is VariableElement)
						l_variableElements.Add((VariableElement)n_element);
				return l_variableElements.AsReadOnly();
			}
		}

		public IBaseCollection<VariableReferenceElement> VariableReferences
		{
			get
			{
				IBaseCollection<VariableReferenceElement> l_variableReferenceElements = new BaseCollection<VariableReferenceElement>();
				foreach (IPXWorkWithInstanceElement n_element in m_Items)
					if (n_element is VariableReferenceElement)
						l_variableReferenceElements.Add((VariableReferenceElement)n_element);
				return l_variableReferenceElements.AsReadOnly();
			}
		}

		public IBaseCollection<LabelElement> Labels
		{
			get
			{
				IBaseCollection<LabelElement> l_labelElements = new BaseCollection<LabelElement>();
				foreach (IPXWorkWithInstanceElement n_element in m_Items)
					if (n_element is LabelElement)
						l_labelElements.Add((LabelElement)n_element);
				return l_labelElements.AsReadOnly();
			}
		}

		public IBaseCollection<CommanderFormsElement> CommanderForms
		{
			get
			{
				IBaseCollection<CommanderFormsElement> l_commanderFormsElements = new BaseCollection<CommanderFormsElement>();
				foreach (IPXWorkWithInstanceElement n_element in m_Items)
					if (n_element is CommanderFormsElement)
						l_commanderFormsElements.Add((CommanderFormsElement)n_element);
				return l_commanderFormsElements.AsReadOnly();
			}
		}

		public IBaseCollection<RectangleElement> Rectangles
		{
			get
			{
				IBaseCollection<RectangleElement> l_rectangleElements = new BaseCollection<RectangleElement>();
				foreach (IPXWorkWithInstanceElement n_element in m_Items)
					if (n_element is RectangleElement)
						l_rectangleElements.Add((RectangleElement)n_element);
				return l_rectangleElements.AsReadOnly();
			}
		}

		public DocumentationElement Documentation
		{
			get
			{
				return m_Documentation;
			}
		}

		/// <summary>
		/// Unlike the typed views above, this returns the live collection. Adding through it still
		/// runs Items_ItemAdded, so the parent is set or the type is rejected.
		/// </summary>
		public IBaseCollection<IPXWorkWithInstanceElement> Items
		{
			get
			{
				return m_Items;
			}
		}
		#endregion

		#region IEnumerable
		/// <summary>
		/// Enumerates m_Items in insertion order. Documentation content is not included.
		/// </summary>
		public IEnumerator<IPXWorkWithInstanceElement> GetEnumerator()
		{
			return m_Items.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return (m_Items as System.Collections.IEnumerable).GetEnumerator();
		}
		#endregion

		#region Management for the Elements Menu
		/// <summary>
		/// Any item whose type is not handled in Items_ItemAdded makes that handler throw a
		/// PatternInstanceException.
		/// </summary>
		public void Add(IPXWorkWithInstanceElement item)
		{ 
			m_Items.Add(item);
		}

		/// <summary>
		/// Creates a row with its own default values. Its Parent is set by the ItemAdded handler
		/// during the Add, not here.
		/// </summary>
		public FilterRowElement AddFilterRow()
		{ 

			FilterRowElement filterRowElement = new FilterRowElement();
			m_Items.Add(filterRowElement);
			return filterRowElement;
		}

		private void Rows_ItemAdded(object sender, CollectionItemEventArgs<FilterRowElement> e)
		{ 
			e.Data.Parent = this;
		}

		public FilterAttributeElement AddFilterAttribute()
		{ 
			FilterAttributeElement filterAttributeElement = new FilterAttributeElement();
			m_Items.Add(filterAttributeElement);
			return filterAttributeElement;
		}

		public FilterAttributeElement AddFilterAttribute(Attribute name)
		{
			FilterAttributeElement filterAttributeElement = new FilterAttributeElement(name);
			m_Items.Add(filterAttributeElement);
			return filterAttributeElement;
		}

		/// <summary>
		/// Searches the Attributes snapshot in item order and returns the first element whose Name
		/// compares equal with ==.
		/// </summary>
		public FilterAttributeElement FindFilterAttribute(Attribute name)
		{
			return Attributes.Find(delegate(FilterAttributeElement filterAttributeElement) 
			{ 
				return filterAttributeElement.Name == name;
			});
		}

		private void Attributes_ItemAdded(object sender, CollectionItemEventArgs<FilterAttributeElement> e)
		{ 
			e.Data.Parent = this;
		}

		public VariableElement AddVariable()
		{ 
			VariableElement variableElement = new VariableElement();
			m_Items.Add(variableElement);
			return variableElement;
		}

		public VariableElement AddVariable(string name)
		{ 
			VariableElement variableElement = new VariableElement(name);
			m_Items.Add(variableElement);
			return variableElement;
		}

		/// <summary>
		/// Matches names with string ==, an ordinal, case-sensitive comparison. "Name" does not
		/// match "name".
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

		public CommanderFormsElement AddCommanderForms()
		{
			CommanderFormsElement commanderFormsElement = new CommanderFormsElement();
			m_Items.Add(commanderFormsElement);
			return commanderFormsElement;
		}

		private void CommanderForms_ItemAdded(object sender, CollectionItemEventArgs<CommanderFormsElement> e)
		{
			e.Data.Parent = this;
		}

		public RectangleElement AddRectangle()
		{ 
			RectangleElement rectangleElement = new RectangleElement();
			m_Items.Add(rectangleElement);
			return rectangleElement;
		}

		private void Rectangles_ItemAdded(object sender, CollectionItemEventArgs<RectangleElement> e)
		{ 
			e.Data.Parent = this;
		}

		/// <summary>
		/// Adds to the documentation element rather than m_Items, which bypasses the child-type
		/// check in Items_ItemAdded.
		/// </summary>
		public DocumentationContentElement AddDocumentationContent()
		{ 
			DocumentationContentElement documentationContentElement = new DocumentationContentElement();
			Documentation.Add(documentationContentElement);
			return documentationContentElement;
		}

		/// <summary>
		/// Each branch casts to the concrete type because Parent is declared separately on each
		/// child class. Any other type, including a DocumentationContentElement, ends in a
		/// PatternInstanceException naming both types.
		/// </summary>
		private void Items_ItemAdded(object sender, CollectionItemEventArgs<IPXWorkWithInstanceElement> e)
		{
			if (e.Data is FilterRowElement)
				((FilterRowElement)e.Data).Parent = this;
			else if (e.Data is FilterAttributeElement)
				((FilterAttributeElement)e.Data).Parent = this;
			else if (e.Data is VariableElement)
				((VariableElement)e.Data).Parent = this;
			else if (e.Data is VariableReferenceElement)
				((VariableReferenceElement)e.Data).Parent = this;
			else if (e.Data is LabelElement)
				((LabelElement)e.Data).Parent = this;
			else if (e.Data is CommanderFormsElement)
				((CommanderFormsElement)e.Data).Parent = this;
			else if (e.Data is RectangleElement)
				((RectangleElement)e.Data).Parent = this;
			else 
				throw new PatternInstanceException(string.Format("An object of an unexpected type {0} was added as child of {1}.", e.Data.GetType(), GetType()));
		}
		#endregion

		#region Load and Save Patterns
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
		/// InternalPath is copied before the type check, so an element with the wrong type still
		/// leaves its path here before the exception. Initialize then runs, so a reload replaces
		/// rather than merges existing children and settings.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			if (element == null)
			{ 
				throw new ArgumentNullException("element");
			}

			InternalPath = element.InternalPath;

			if (element.Type != "FilterColumn")
			{ 
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "FilterColumn"));
			}

			Initialize();
			m_ElementName			= element.Name;
			// Default flags come from the stored element itself. A loaded value stays marked
			// default unless the source element had it explicitly set.
			m_Width					= element.Attributes.GetPropertyValue<String>("width");
			m_IsWidthDefault		= element.Attributes.IsPropertyDefault("width");
			m_Maximized				= element.Attributes.GetPropertyValue<Boolean>("maximized");
			m_IsMaximizedDefault	= element.Attributes.IsPropertyDefault("maximized");
			m_ColumnsStyle			= element.Attributes.GetPropertyValue<String>("columnsStyle");
			m_IsColumnsStyleDefault = element.Attributes.IsPropertyDefault("columnsStyle");
			m_RowsStyle				= element.Attributes.GetPropertyValue<String>("rowsStyle");
			m_IsRowsStyleDefault	= element.Attributes.IsPropertyDefault("rowsStyle");

			// Children are dispatched by Name, and names not listed in the switch are skipped
			// silently. Each child runs its own LoadFrom before Add, so its Parent is still unset
			// while it loads.
			foreach (PatternInstanceElement childElement in element.Children) 
			{

				switch (childElement.Name)
				{ 
					case "row":
					{ 
						FilterRowElement filterRowElement = new FilterRowElement();
						filterRowElement.LoadFrom(childElement);
						Add(filterRowElement);
						break;
					}
				
					case "attribute":
					{ 
						FilterAttributeElement filterAttributeElement = new FilterAttributeElement();
						filterAttributeElement.LoadFrom(childElement);
						Add(filterAttributeElement);
						break;
					}
				
					case "variable":
					{ 
						VariableElement variableElement = new VariableElement();
						variableElement.LoadFrom(childElement);
						Add(variableElement);
						break;
					}
				
					case "variableReference":
					{
						VariableReferenceElement variableReferenceElement = new VariableReferenceElement();
						variableReferenceElement.LoadFrom(childElement);
						Add(variableReferenceElement);
						break;
					}
				
					case "label":
					{ 
						LabelElement labelElement = new LabelElement();
						labelElement.LoadFrom(childElement);
						Add(labelElement);
						break;
					}
					case "commanderForms":
					{
						CommanderFormsElement commanderFormsElement = new CommanderFormsElement();
						commanderFormsElement.LoadFrom(childElement);
						Add(commanderFormsElement);
						break;
					}

					case "rectangle":
					{ 
						RectangleElement rectangleElement = new RectangleElement();
						rectangleElement.LoadFrom(childElement);
						Add(rectangleElement);
						break;
					}

					// Every child of the documentation node becomes a content element, whatever
					// that child's name is.
					case "documentation":
					{ 
						foreach (PatternInstanceElement contentElement in childElement.Children)
						{
							DocumentationContentElement documentationContentElement = new DocumentationContentElement();
							documentationContentElement.LoadFrom(contentElement);
							Documentation.Add(documentationContentElement);
						}
						break;
					}		
				}
			}
		}

		/// <summary>
		/// element.Initialize clears the target before writing. The serializing marker is set
		/// silently around the writes and reset at the end.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{ 
			if (element == null)
			{ 
				throw new ArgumentNullException("element");
			}

			if (element.Type != "FilterColumn")
			{ 
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "FilterColumn"));
			}

			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			// Only values the user or the source changed are written. Defaults are left out, so
			// the target falls back to its own defaults when read back.
			SaveAttribute(element, "width", m_Width, m_IsWidthDefault);
			SaveAttribute(element, "maximized", m_Maximized, m_IsMaximizedDefault);
			SaveAttribute(element, "columnsStyle", m_ColumnsStyle, m_IsColumnsStyleDefault);
			SaveAttribute(element, "rowsStyle", m_RowsStyle, m_IsRowsStyleDefault);

			PatternInstanceElement patternInstanceElement;
			// The documentation node is created only when there is content. The loop below looks
			// it up by the name "documentation", which is safe only because the loop body never
			// runs when Count is 0.
			if (m_Documentation != null) 
			{
				if (m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}
				foreach (DocumentationContentElement documentationContent in Documentation)
				{
					patternInstanceElement = element.Children["documentation"].Children.AddNewElement("content");
					documentationContent.SaveTo(patternInstanceElement);
				}
			}

			// Each kind is written under the same tag name that LoadFrom switches on ("row",
			// "attribute", and so on). This keeps a save followed by a load symmetric.
			foreach (IPXWorkWithInstanceElement n_element in m_Items)
			{

				if (n_element is FilterRowElement)
				{
					patternInstanceElement = element.Children.AddNewElement("row");
					((FilterRowElement)n_element).SaveTo(patternInstanceElement);
				}
				else if (n_element is FilterAttributeElement)
				{
					patternInstanceElement = element.Children.AddNewElement("attribute");
					((FilterAttributeElement)n_element).SaveTo(patternInstanceElement);
				}
				else if (n_element is VariableElement)
				{
					patternInstanceElement = element.Children.AddNewElement("variable");
					((VariableElement)n_element).SaveTo(patternInstanceElement);
				}
				else if (n_element is VariableReferenceElement)
				{
					patternInstanceElement = element.Children.AddNewElement("variableReference");
					((VariableReferenceElement)n_element).SaveTo(patternInstanceElement);
				}
				else if (n_element is LabelElement)
				{
					patternInstanceElement = element.Children.AddNewElement("label");
					((LabelElement)n_element).SaveTo(patternInstanceElement);
				}
				else if (n_element is CommanderFormsElement)
				{
					patternInstanceElement = element.Children.AddNewElement("commanderForms");
					((CommanderFormsElement)n_element).SaveTo(patternInstanceElement);
				}
				else if (n_element is RectangleElement)
				{
					patternInstanceElement = element.Children.AddNewElement("rectangle");
					((RectangleElement)n_element).SaveTo(patternInstanceElement);
				}
			}

			// Records the path of the element just written, so later path lookups refer to the
			// saved location.
			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{ 
			if (!isAttDefault && attValue != null)
			{ 
				element.Attributes[attName] = attValue;
			}
		}
		#endregion

		#region Additional functions
		/// <summary>
		/// Values are copied through the setters, so all four default flags become false in the
		/// copy and its SaveTo writes all four attributes. ElementName stays "&lt;Unknown&gt;", and
		/// Parent and InternalPath are left unset.
		/// </summary>
		public FilterColumnElement Clone()
		{ 
			FilterColumnElement newFilterColumnElement = new FilterColumnElement();
			newFilterColumnElement.Width = this.Width;
			newFilterColumnElement.Maximized = this.Maximized;
			newFilterColumnElement.ColumnsStyle = this.ColumnsStyle;
			newFilterColumnElement.RowsStyle = this.RowsStyle;

			foreach (DocumentationContentElement documentationContent in Documentation)
			{
				newFilterColumnElement.Documentation.Add(documentationContent.Clone());
			}

			// Each child is copied through its interface Clone. Add on the new column then sets
			// the copy's Parent to the new column.
			foreach (IPXWorkWithInstanceElement n_element in this)
			{
				newFilterColumnElement.Add(n_element.Clone());
			}
			return newFilterColumnElement;
		}

		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// Consumes segments from the front of the caller's list, so path is shorter after the
		/// call. An empty path returns this column. For example, ["attribute[1]", ...] selects the
		/// second FilterAttributeElement and passes the rest of the list down.
		/// </summary>
		internal object GetElement(List<string> path)
		{
         if (path.Count == 0)
         {
            return this;
         }
         else
         {
            string name;
            int index;
            // Splits a segment such as "row[2]" into the name "row" and index 2.
            PXWorkWithInstance.ParseChildPath(path[0], out name, out index);
			   path.RemoveAt(0);

			   switch (name)
			   {
				   case "row":
					   // An index outside 0..Count-1 breaks out of the switch and ends in the null
					   // return at the bottom, rather than throwing.
					   if (this.Rows != null && index >= 0 && index < Rows.Count)
						   return Rows[index].GetElement(path);
					   break;

				   case "attribute":
					   if (this.Attributes != null && index >= 0 && index < Attributes.Count)
						   return Attributes[index].GetElement(path);
					   break;

				   case "variable":
					   if (this.Variables != null && index >= 0 && index < Variables.Count)
						   return Variables[index].GetElement(path);
					   break;
				
				   case "variableReference":
					   if (this.VariableReferences != null && index >= 0 && index < VariableReferences.Count)
						   return VariableReferences[index].GetElement(path);
					   break;

				   case "label":
					   if (this.Labels != null && index >= 0 && index < Labels.Count)
						   return Labels[index].GetElement(path);
					   break;

				case "commanderForms":
					if (this.CommanderForms != null && index >= 0 && index < CommanderForms.Count)
						return CommanderForms[index].GetElement(path);
					break;

				   case "rectangle":
					   if (this.Rectangles != null && index >= 0 && index < Rectangles.Count)
						   return Rectangles[index].GetElement(path);
					   break;

				   // With no further segment, the documentation element itself is returned.
				   // Otherwise the next segment must be "content", and any other name throws.
				   case "documentation":
					   if (path.Count == 0)
						   return this.Documentation;
					   else
					   {
						   // content, which one? The only possible path is
						   //  content[<i>] or content[@name=<x>]
						   string l_name;
						   int l_index;
						   PXWorkWithInstance.ParseChildPath(path[0], out l_name, out l_index);

						   if (l_name != "content")
							   throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", name + "/" + l_name, GetType()));
						
						   path.RemoveAt(0);
						   if (this.Documentation != null && l_index >= 0 && l_index < Documentation.Count)
							   return this.Documentation[l_index].GetElement(path);
						   return null;
					   }

				   // An unknown segment name throws, unlike a bad index, which yields null.
				   default:
					   throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", name, GetType()));
			   }
         }
		
		return null;
		}
		#endregion

		#region ToString override
		/// <summary>
		/// Returns the fixed label "Column", whatever the settings or children are.
		/// </summary>
		public override string ToString()
		{ 
			return "Column";
		}
		#endregion
	}
}
