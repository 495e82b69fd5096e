/*
 * Holds one "Rectangle" node of a PX parameter request pattern instance. It carries a set of
 * layout and theme string and bool properties, a documentation block, and one ordered list of
 * child elements of eight kinds. Each property has a paired default flag: the setters clear it,
 * LoadFrom reads it from the pattern element, and SaveTo writes only values not marked default.
 * Children all go into the shared m_Items collection, whose ItemAdded handler points each child's
 * Parent at this rectangle, while typed views such as Rows filter that collection on every access.
 * LoadFrom and SaveTo map to and from a PatternInstanceElement of type "Rectangle", GetElement
 * walks a path of child segments, and Clone builds a deep copy through the same Add path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Artech.Architecture.Common.Objects;
using Artech.Common.Collections;
using Artech.Common.Helpers;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXParameterRequest
{
	/// <summary>
	/// Enumerating a rectangle yields m_Items in insertion order, which is the same order SaveTo
	/// writes and the typed views filter from; documentation content is kept apart and is not
	/// enumerated.
	/// </summary>
	public class RectangleElement : IEnumerable<IPXParameterRequestInstanceElement>, IPXParameterRequestInstanceElement
	{
		#region Properties

				/// <summary>
				/// Reads through Parent, so a parent must be set first; on a rectangle that was
				/// never linked to a parent, Parent is null and this getter throws
				/// NullReferenceException.
				/// </summary>
				public PXParameterRequestInstance Instance
		{
			get { return Parent.Instance; }
		}

		public IPXParameterRequestInstanceElement Parent
		{
			get { return this.m_Parent; }
			internal set { this.m_Parent = value; }
		}

		/// <summary>
		/// Explicit interface implementation exposes the parent read-only to code that holds the
		/// element only as IPXParameterRequestInstanceElement.
		/// </summary>
		IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Parent
		{
			get { return this.Parent; }
		}

		
		/// <summary>
		/// Name of the pattern element this was loaded from; it is "&lt;Unknown&gt;" after
		/// Initialize and after Clone, and only LoadFrom replaces it.
		/// </summary>
		protected string m_ElementName;
		
		
		internal string ElementName
		{
			get { return this.m_ElementName; }
		}


		/// <summary>
		/// Every property below follows the same pair: a value field plus an m_Is...Default flag.
		/// The flag starts true in Initialize, is cleared by the public setter, and is read back
		/// from the source element in LoadFrom; SaveAttribute uses it to decide whether the value
		/// is written.
		/// </summary>
		private string m_Name;

		private bool m_IsNameDefault;


		public string Name
		{
			get { return  this.m_Name; }
			// Assigning clears the default flag even when the value equals the default, so Name =
			// "" makes SaveTo write an empty name attribute.
			set 
			{ 
				this.m_Name = value;
				this.m_IsNameDefault = false;
			}

		}




		private string m_RowColumnsDependant;

		private bool m_IsRowColumnsDependantDefault;


		/// <example>
		///	<list type="table">
		/// <item>
		///	<term>default</term>
		/// <description>(True for the outermost Rectangles and False elsewhere).</description>
		/// </item>
		///	<item>
		///	<term>True</term>
		/// <description>Have a local row number/column number</description>
		/// </item>
		///	<item>
		///	<term>False</term>
		/// <description>Does not have local row/column numbers</description>
		/// </item>
		/// </list>
		/// </example>
		public string RowColumnsDependant
		{
			get { return  this.m_RowColumnsDependant; }
			set 
			{ 
				this.m_RowColumnsDependant = value;
				this.m_IsRowColumnsDependantDefault = false;
			}

		}


		/// <summary>
		/// String constants for RowColumnsDependant; Initialize stores the same "&lt;default&gt;"
		/// literal, so comparing against Default detects a value that was never set or was loaded
		/// as "&lt;default&gt;".
		/// </summary>
		public static class RowColumnsDependantValue
		{
			public const string Default = "<default>";
			public const string True = "True";
			public const string False = "False";
		}




		/// <summary>
		/// Starts as the literal "&lt;default&gt;", like RowColumnsDependant, but only
		/// RowColumnsDependant has named constants for its values.
		/// </summary>
		private string m_ControlType;

		private bool m_IsControlTypeDefault;


		public string ControlType
		{
			get { return  this.m_ControlType; }
			set 
			{ 
				this.m_ControlType = value;
				this.m_IsControlTypeDefault = false;
			}

		}




		private string m_Description;

		private bool m_IsDescriptionDefault;


		public string Description
		{
			get { return  this.m_Description; }
			set 
			{ 
				this.m_Description = value;
				this.m_IsDescriptionDefault = false;
			}

		}




		private string m_ColumnsStyle;

		private bool m_IsColumnsStyleDefault;


		public string ColumnsStyle
		{
			get { return  this.m_ColumnsStyle; }
			set 
			{ 
				this.m_ColumnsStyle = value;
				this.m_IsColumnsStyleDefault = false;
			}

		}




		private string m_RowsStyle;

		private bool m_IsRowsStyleDefault;


		public string RowsStyle
		{
			get { return  this.m_RowsStyle; }
			set 
			{ 
				this.m_RowsStyle = value;
				this.m_IsRowsStyleDefault = false;
			}

		}




		private string m_Width;

		private bool m_IsWidthDefault;


		public string Width
		{
			get { return  this.m_Width; }
			set 
			{ 
				this.m_Width = value;
				this.m_IsWidthDefault = false;
			}

		}




		private string m_Height;

		private bool m_IsHeightDefault;


		public string Height
		{
			get { return  this.m_Height; }
			set 
			{ 
				this.m_Height = value;
				this.m_IsHeightDefault = false;
			}

		}




		/// <summary>
		/// ThemeClass is the one string that starts as null rather than ""; SaveAttribute skips
		/// null values, so it is written only once a non-null value has been assigned or loaded.
		/// </summary>
		private string m_ThemeClass;

		private bool m_IsThemeClassDefault;


		public string ThemeClass
		{
			get { return  this.m_ThemeClass; }
			set 
			{ 
				this.m_ThemeClass = value;
				this.m_IsThemeClassDefault = false;
			}

		}




		private string m_AttributeThemeClass;

		private bool m_IsAttributeThemeClassDefault;


		public string AttributeThemeClass
		{
			get { return  this.m_AttributeThemeClass; }
			set 
			{ 
				this.m_AttributeThemeClass = value;
				this.m_IsAttributeThemeClassDefault = false;
			}

		}




		private string m_AttributeCellThemeClass;

		private bool m_IsAttributeCellThemeClassDefault;


		public string AttributeCellThemeClass
		{
			get { return  this.m_AttributeCellThemeClass; }
			set 
			{ 
				this.m_AttributeCellThemeClass = value;
				this.m_IsAttributeCellThemeClassDefault = false;
			}

		}




		private string m_LabelThemeClass;

		private bool m_IsLabelThemeClassDefault;


		public string LabelThemeClass
		{
			get { return  this.m_LabelThemeClass; }
			set 
			{ 
				this.m_LabelThemeClass = value;
				this.m_IsLabelThemeClassDefault = false;
			}

		}




		private string m_LabelCellThemeClass;

		private bool m_IsLabelCellThemeClassDefault;


		public string LabelCellThemeClass
		{
			get { return  this.m_LabelCellThemeClass; }
			set 
			{ 
				this.m_LabelCellThemeClass = value;
				this.m_IsLabelCellThemeClassDefault = false;
			}

		}




		/// <summary>
		/// Maximized starts false and Collapsible starts true; being bools they are never null, so
		/// once their flags are cleared SaveAttribute always writes them.
		/// </summary>
		private bool m_Maximized;

		private bool m_IsMaximizedDefault;


		public bool Maximized
		{
			get { return  this.m_Maximized; }
			set 
			{ 
				this.m_Maximized = value;
				this.m_IsMaximizedDefault = false;
			}

		}




		private bool m_Collapsible;

		private bool m_IsCollapsibleDefault;


		public bool Collapsible
		{
			get { return  this.m_Collapsible; }
			set 
			{ 
				this.m_Collapsible = value;
				this.m_IsCollapsibleDefault = false;
			}

		}




		/// <summary>
		/// Each typed view builds a new collection on every access by scanning m_Items with an is
		/// test and returns it read-only, so adding to it does not reach the rectangle and each
		/// access rescans. Positions count only items of that type: with m_Items holding row,
		/// label, row, Rows[1] is m_Items[2].
		/// </summary>
		public IBaseCollection<RowElement> Rows
		{
			get 
			{ 
				ICollection<RowElement> toReturn = new BaseCollection<RowElement>();
				foreach (IPXParameterRequestInstanceElement item in this.m_Items)
				{
					if (item is RowElement)
						toReturn.Add((RowElement)item);
				}
				return ((BaseCollection<RowElement>)toReturn).AsReadOnly();
			}
		}


		public IBaseCollection<AttributeElement> Attributes
		{
			get 
			{ 
				ICollection<AttributeElement> toReturn = new BaseCollection<AttributeElement>();
				foreach (IPXParameterRequestInstanceElement item in this.m_Items)
				{
					if (item is AttributeElement)
						toReturn.Add((AttributeElement)item);
				}
				return ((BaseCollection<AttributeElement>)toReturn).AsReadOnly();
			}
		}


		public IBaseCollection<VariableElement> Variables
		{
			get 
			{ 
				ICollection<VariableElement> toReturn = new BaseCollection<VariableElement>();
				foreach (IPXParameterRequestInstanceElement item in this.m_Items)
				{
					if (item is VariableElement)
						toReturn.Add((VariableElement)item);
				}
				return ((BaseCollection<VariableElement>)toReturn).AsReadOnly();
			}
		}


		public IBaseCollection<VariableReferenceElement> VariableReferences
		{
			get 
			{ 
				ICollection<VariableReferenceElement> toReturn = new BaseCollection<VariableReferenceElement>();
				foreach (IPXParameterRequestInstanceElement item in this.m_Items)
				{
					if (item is VariableReferenceElement)
						toReturn.Add((VariableReferenceElement)item);
				}
				return ((BaseCollection<VariableReferenceElement>)toReturn).AsReadOnly();
			}
		}


		public IBaseCollection<ColumnsElement> Columns
		{
			get 
			{ 
				ICollection<ColumnsElement> toReturn = new BaseCollection<ColumnsElement>();
				foreach (IPXParameterRequestInstanceElement item in this.m_Items)
				{
					if (item is ColumnsElement)
						toReturn.Add((ColumnsElement)item);
				}
				return ((BaseCollection<ColumnsElement>)toReturn).AsReadOnly();
			}
		}


		public IBaseCollection<LabelElement> Labels
		{
			get 
			{ 
				ICollection<LabelElement> toReturn = new BaseCollection<LabelElement>();
				foreach (IPXParameterRequestInstanceElement item in this.m_Items)
				{
					if (item is LabelElement)
						toReturn.Add((LabelElement)item);
				}
				return ((BaseCollection<LabelElement>)toReturn).AsReadOnly();
			}
		}


		public IBaseCollection<ActionElement> Actions
		{
			get 
			{ 
				ICollection<ActionElement> toReturn = new BaseCollection<ActionElement>();
				foreach (IPXParameterRequestInstanceElement item in this.m_Items)
				{
					if (item is ActionElement)
						toReturn.Add((ActionElement)item);
				}
				return ((BaseCollection<ActionElement>)toReturn).AsReadOnly();
			}
		}


		public IBaseCollection<ActionReferenceElement> ActionReferences
		{
			get 
			{ 
				ICollection<ActionReferenceElement> toReturn = new BaseCollection<ActionReferenceElement>();
				foreach (IPXParameterRequestInstanceElement item in this.m_Items)
				{
					if (item is ActionReferenceElement)
						toReturn.Add((ActionReferenceElement)item);
				}
				return ((BaseCollection<ActionReferenceElement>)toReturn).AsReadOnly();
			}
		}


		/// <summary>
		/// Documentation content lives here, apart from m_Items, so it is neither enumerated nor
		/// returned by Items; it is saved as a single documentation child and reached through the
		/// documentation path segment.
		/// </summary>
		private DocumentationElement m_Documentation;

		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
		}


		
		private IPXParameterRequestInstanceElement m_Parent;
		        
		/// <summary>
		/// Single ordered store for all eight child kinds; LoadFrom appends children in source
		/// order and SaveTo writes them in this order, so mixed kinds keep their positions across a
		/// round trip.
		/// </summary>
		private BaseCollection<IPXParameterRequestInstanceElement> m_Items;
		
		/// <summary>
		/// Exposes the live collection, so an addition made through Items also fires
		/// Items_ItemAdded and sets the parent.
		/// </summary>
		public IBaseCollection<IPXParameterRequestInstanceElement> Items
		{
			get { return this.m_Items; }
		}
		

		#endregion


		#region Constructors

		public RectangleElement()
		{
			Initialize();
		}
	
		/// <summary>
		/// Replaces every field, including m_Items and m_Documentation with new empty objects, so
		/// calling it on a populated rectangle drops its children and documentation; LoadFrom
		/// relies on this to start clean.
		/// </summary>
		public void Initialize()
		{
				
			this.m_ElementName = "<Unknown>";
			
				this.m_Name = "";
				this.m_IsNameDefault = true;
				this.m_RowColumnsDependant = "<default>";
				this.m_IsRowColumnsDependantDefault = true;
				this.m_ControlType = "<default>";
				this.m_IsControlTypeDefault = true;
				this.m_Description = "";
				this.m_IsDescriptionDefault = true;
				this.m_ColumnsStyle = "";
				this.m_IsColumnsStyleDefault = true;
				this.m_RowsStyle = "";
				this.m_IsRowsStyleDefault = true;
				this.m_Width = "";
				this.m_IsWidthDefault = true;
				this.m_Height = "";
				this.m_IsHeightDefault = true;
				this.m_ThemeClass = null;
				this.m_IsThemeClassDefault = true;
				this.m_AttributeThemeClass = "";
				this.m_IsAttributeThemeClassDefault = true;
				this.m_AttributeCellThemeClass = "";
				this.m_IsAttributeCellThemeClassDefault = true;
				this.m_LabelThemeClass = "";
				this.m_IsLabelThemeClassDefault = true;
				this.m_LabelCellThemeClass = "";
				this.m_IsLabelCellThemeClassDefault = true;
				this.m_Maximized = false;
				this.m_IsMaximizedDefault = true;
				this.m_Collapsible = true;
				this.m_IsCollapsibleDefault = true;
				this.m_Documentation = new DocumentationElement();
				// The documentation block points back to this rectangle as its parent and is named
				// "documentation", the name SaveTo and GetElement also use.
				this.m_Documentation.Parent = (IPXParameterRequestInstanceElement)this;
				this.m_Documentation.ElementName = "documentation";
			
			this.m_Items = new BaseCollection<IPXParameterRequestInstanceElement>();
			// The handler is attached to each new collection, which is how parent linking keeps
			// working after Initialize replaces m_Items.
			this.m_Items.ItemAdded += new EventHandler<CollectionItemEventArgs<IPXParameterRequestInstanceElement>>(this.Items_ItemAdded);							
		}

		#endregion


		#region IEnumerable<IPXParameterRequestInstanceElement> Members

		public IEnumerator<IPXParameterRequestInstanceElement> GetEnumerator()
		{
			return this.m_Items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return ((IEnumerable)this.m_Items).GetEnumerator();
		}

		#endregion



		#region Add Methods

		/// <summary>
		/// Accepts any element, but Items_ItemAdded throws PatternInstanceException for a type
		/// outside the eight child kinds, so a DocumentationContentElement has to go through
		/// AddDocumentationContent instead.
		/// </summary>
		public void Add(IPXParameterRequestInstanceElement item)
		{
			this.m_Items.Add(item);
		}

		/// <summary>
		/// Each Add helper creates an empty child, appends it to m_Items, where the ItemAdded
		/// handler sets its Parent, and returns it so the caller can fill in its properties.
		/// </summary>
		public RowElement AddRow()
		{ 
			RowElement toReturn = new RowElement();
			this.m_Items.Add(toReturn);			
			return toReturn;
		}

		private void Rows_ItemAdded(object sender, CollectionItemEventArgs<RowElement> e)
		{
			e.Data.Parent = this;
		}


		public AttributeElement AddAttribute()
		{ 
			AttributeElement toReturn = new AttributeElement();
			this.m_Items.Add(toReturn);			
			return toReturn;
		}

		/// <summary>
		/// Overload that passes the model attribute to the AttributeElement constructor; the
		/// element is appended and parented in the same way.
		/// </summary>
		public AttributeElement AddAttribute(Artech.Genexus.Common.Objects.Attribute name)
		{ 
			AttributeElement toReturn = new AttributeElement(name);
			this.m_Items.Add(toReturn);			
			return toReturn;
		}

		/// <summary>
		/// Searches the filtered Attributes view, matching elements whose Name equals the given
		/// model attribute under the == operator.
		/// </summary>
		public AttributeElement FindAttribute(Artech.Genexus.Common.Objects.Attribute name)
		{ 
				return Attributes.Find
					(
						delegate (AttributeElement attributeElement) 
						{ 
							return attributeElement.Name == name;
						}
					);
		}

		private void Attributes_ItemAdded(object sender, CollectionItemEventArgs<AttributeElement> e)
		{
			e.Data.Parent = this;
		}


		public VariableElement AddVariable()
		{ 
			VariableElement toReturn = new VariableElement();
			this.m_Items.Add(toReturn);			
			return toReturn;
		}

		public VariableElement AddVariable(string name)
		{ 
			VariableElement toReturn = new VariableElement(name);
			this.m_Items.Add(toReturn);			
			return toReturn;
		}

		/// <summary>
		/// String names compare with ==, which is ordinal and case-sensitive, so "Code" and "code"
		/// do not match.
		/// </summary>
		public VariableElement FindVariable(string name)
		{ 
				return Variables.Find
					(
						delegate (VariableElement variableElement) 
						{ 
							return variableElement.Name == name;
						}
					);
		}

		private void Variables_ItemAdded(object sender, CollectionItemEventArgs<VariableElement> e)
		{
			e.Data.Parent = this;
		}


		public VariableReferenceElement AddVariableReference()
		{ 
			VariableReferenceElement toReturn = new VariableReferenceElement();
			this.m_Items.Add(toReturn);			
			return toReturn;
		}

		public VariableReferenceElement AddVariableReference(string name)
		{ 
			VariableReferenceElement toReturn = new VariableReferenceElement(name);
			this.m_Items.Add(toReturn);			
			return toReturn;
		}

		public VariableReferenceElement FindVariableReference(string name)
		{ 
				return VariableReferences.Find
					(
						delegate (VariableReferenceElement variableReferenceElement) 
						{ 
							return variableReferenceElement.Name == name;
						}
					);
		}

		private void VariableReferences_ItemAdded(object sender, CollectionItemEventArgs<VariableReferenceElement> e)
		{
			e.Data.Parent = this;
		}


		public ColumnsElement AddColumns()
		{ 
			ColumnsElement toReturn = new ColumnsElement();
			this.m_Items.Add(toReturn);			
			return toReturn;
		}

		private void Columns_ItemAdded(object sender, CollectionItemEventArgs<ColumnsElement> e)
		{
			e.Data.Parent = this;
		}


		public LabelElement AddLabel()
		{ 
			LabelElement toReturn = new LabelElement();
			this.m_Items.Add(toReturn);			
			return toReturn;
		}

		private void Labels_ItemAdded(object sender, CollectionItemEventArgs<LabelElement> e)
		{
			e.Data.Parent = this;
		}


		public ActionElement AddAction()
		{ 
			ActionElement toReturn = new ActionElement();
			this.m_Items.Add(toReturn);			
			return toReturn;
		}

		public ActionElement AddAction(string name)
		{ 
			ActionElement toReturn = new ActionElement(name);
			this.m_Items.Add(toReturn);			
			return toReturn;
		}

		public ActionElement FindAction(string name)
		{ 
				return Actions.Find
					(
						delegate (ActionElement actionElement) 
						{ 
							return actionElement.Name == name;
						}
					);
		}

		private void Actions_ItemAdded(object sender, CollectionItemEventArgs<ActionElement> e)
		{
			e.Data.Parent = this;
		}


		public ActionReferenceElement AddActionReference()
		{ 
			ActionReferenceElement toReturn = new ActionReferenceElement();
			this.m_Items.Add(toReturn);			
			return toReturn;
		}

		public ActionReferenceElement AddActionReference(string name)
		{ 
			ActionReferenceElement toReturn = new ActionReferenceElement(name);
			this.m_Items.Add(toReturn);			
			return toReturn;
		}

		public ActionReferenceElement FindActionReference(string name)
		{ 
				return ActionReferences.Find
					(
						delegate (ActionReferenceElement actionReferenceElement) 
						{ 
							return actionReferenceElement.Name == name;
						}
					);
		}

		private void ActionReferences_ItemAdded(object sender, CollectionItemEventArgs<ActionReferenceElement> e)
		{
			e.Data.Parent = this;
		}



		/// <summary>
		/// Goes into m_Documentation rather than m_Items, so it is saved under the documentation
		/// child and not by the item loop in SaveTo.
		/// </summary>
		public DocumentationContentElement AddDocumentationContent()
		{ 
			DocumentationContentElement toReturn = new DocumentationContentElement();
			this.m_Documentation.Add(toReturn);
			return toReturn;
		}




		/// <summary>
		/// Runs after every addition to m_Items and is where children get their Parent set to this
		/// rectangle. The tests run in order and stop at the first match; any other type,
		/// DocumentationElement included, makes it throw PatternInstanceException naming the
		/// child's type and this type.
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

			if (e.Data is ColumnsElement)
			{
				((ColumnsElement)e.Data).Parent = this;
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

			throw new PatternInstanceException(string.Format("An object of an unexpected type {0} was added as child of {1}.", e.Data.GetType(), this.GetType()));
		}

		#endregion


		/// <summary>
		/// Copied from the pattern element at the start of LoadFrom and at the end of SaveTo;
		/// Initialize does not set it and Clone does not copy it, so a fresh clone has null here.
		/// </summary>
		string m_InternalPath;

		public string InternalPath
		{
			get { return this.m_InternalPath; }
			internal set { this.m_InternalPath = value; }
		}

		#region Load Methods

		/// <summary>
		/// Rebuilds this rectangle from a pattern element of type "Rectangle": Initialize clears
		/// all state, each property and its default flag are read from the element's attributes,
		/// and then children are recreated in source order.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
		
		this.InternalPath = element.InternalPath;
		
			if (element == null)
				throw new ArgumentNullException("element");
		
			if (element.Type != "Rectangle")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Rectangle"));
			
			// Comes after the type check and before the reads, since it resets every value and
			// discards children that an earlier load added.
			Initialize();
			
			this.m_ElementName = element.Name;
			
			
				
				// The value and its default flag are both taken from the element, so SaveTo later
				// writes back only the properties that IsPropertyDefault reported as non-default
				// here.
				this.m_Name = element.Attributes.GetPropertyValue<string>("name");
				this.m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
				
				this.m_RowColumnsDependant = element.Attributes.GetPropertyValue<string>("rowColumnsDependant");
				this.m_IsRowColumnsDependantDefault = element.Attributes.IsPropertyDefault("rowColumnsDependant");
				
				this.m_ControlType = element.Attributes.GetPropertyValue<string>("controlType");
				this.m_IsControlTypeDefault = element.Attributes.IsPropertyDefault("controlType");
				
				this.m_Description = element.Attributes.GetPropertyValue<string>("description");
				this.m_IsDescriptionDefault = element.Attributes.IsPropertyDefault("description");
				
				this.m_ColumnsStyle = element.Attributes.GetPropertyValue<string>("columnsStyle");
				this.m_IsColumnsStyleDefault = element.Attributes.IsPropertyDefault("columnsStyle");
				
				this.m_RowsStyle = element.Attributes.GetPropertyValue<string>("rowsStyle");
				this.m_IsRowsStyleDefault = element.Attributes.IsPropertyDefault("rowsStyle");
				
				this.m_Width = element.Attributes.GetPropertyValue<string>("width");
				this.m_IsWidthDefault = element.Attributes.IsPropertyDefault("width");
				
				this.m_Height = element.Attributes.GetPropertyValue<string>("height");
				this.m_IsHeightDefault = element.Attributes.IsPropertyDefault("height");
				
				this.m_ThemeClass = element.Attributes.GetPropertyValue<string>("themeClass");
				this.m_IsThemeClassDefault = element.Attributes.IsPropertyDefault("themeClass");
				
				this.m_AttributeThemeClass = element.Attributes.GetPropertyValue<string>("attributeThemeClass");
				this.m_IsAttributeThemeClassDefault = element.Attributes.IsPropertyDefault("attributeThemeClass");
				
				this.m_AttributeCellThemeClass = element.Attributes.GetPropertyValue<string>("attributeCellThemeClass");
				this.m_IsAttributeCellThemeClassDefault = element.Attributes.IsPropertyDefault("attributeCellThemeClass");
				
				this.m_LabelThemeClass = element.Attributes.GetPropertyValue<string>("labelThemeClass");
				this.m_IsLabelThemeClassDefault = element.Attributes.IsPropertyDefault("labelThemeClass");
				
				this.m_LabelCellThemeClass = element.Attributes.GetPropertyValue<string>("labelCellThemeClass");
				this.m_IsLabelCellThemeClassDefault = element.Attributes.IsPropertyDefault("labelCellThemeClass");
				
				this.m_Maximized = element.Attributes.GetPropertyValue<bool>("maximized");
				this.m_IsMaximizedDefault = element.Attributes.IsPropertyDefault("maximized");
				
				this.m_Collapsible = element.Attributes.GetPropertyValue<bool>("collapsible");
				this.m_IsCollapsibleDefault = element.Attributes.IsPropertyDefault("collapsible");
				
			
			// Children are dispatched by name and a name not listed is ignored without error; each
			// child loads itself and then goes through Add, so Items_ItemAdded sets its Parent.
			foreach (PatternInstanceElement childElement in element.Children)
			{
				switch(childElement.Name)
				{
					case "row":
						RowElement rowElementItem = new RowElement();
						rowElementItem.LoadFrom(childElement);
						this.Add(rowElementItem);
						break;

					case "attribute":
						AttributeElement attributeElementItem = new AttributeElement();
						attributeElementItem.LoadFrom(childElement);
						this.Add(attributeElementItem);
						break;

					case "variable":
						VariableElement variableElementItem = new VariableElement();
						variableElementItem.LoadFrom(childElement);
						this.Add(variableElementItem);
						break;

					case "variableReference":
						VariableReferenceElement variableReferenceElementItem = new VariableReferenceElement();
						variableReferenceElementItem.LoadFrom(childElement);
						this.Add(variableReferenceElementItem);
						break;

					case "columns":
						ColumnsElement columnsElementItem = new ColumnsElement();
						columnsElementItem.LoadFrom(childElement);
						this.Add(columnsElementItem);
						break;

					case "label":
						LabelElement labelElementItem = new LabelElement();
						labelElementItem.LoadFrom(childElement);
						this.Add(labelElementItem);
						break;

					case "action":
						ActionElement actionElementItem = new ActionElement();
						actionElementItem.LoadFrom(childElement);
						this.Add(actionElementItem);
						break;

					case "actionReference":
						ActionReferenceElement actionReferenceElementItem = new ActionReferenceElement();
						actionReferenceElementItem.LoadFrom(childElement);
						this.Add(actionReferenceElementItem);
						break;

								// Documentation is not added as an item: each of its children is
								// loaded as a DocumentationContentElement into the Documentation
								// block that Initialize recreated above.
								case "documentation":
					foreach (PatternInstanceElement childContentElement in childElement.Children)
					{
					
					DocumentationContentElement child = new DocumentationContentElement();
					
					child.LoadFrom(childContentElement);
					
					this.Documentation.Add(child);
					
					}
					break;

				}
			}
		}

		#endregion

		#region Save Methods

		/// <summary>
		/// Writes this rectangle into a pattern element of type "Rectangle" after calling
		/// Initialize on that element. Properties go out through SaveAttribute, then the
		/// documentation block, then one child element per item in m_Items order.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");
		
			if (element.Type != "Rectangle")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Rectangle"));

			element.Initialize();

			// The PatternInstanceElementIsSerializing flag is set silently before the writes and
			// reset silently as the method's last step.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			SaveAttribute(element, @"name", m_Name, m_IsNameDefault);
			SaveAttribute(element, @"rowColumnsDependant", m_RowColumnsDependant, m_IsRowColumnsDependantDefault);
			SaveAttribute(element, @"controlType", m_ControlType, m_IsControlTypeDefault);
			SaveAttribute(element, @"description", m_Description, m_IsDescriptionDefault);
			SaveAttribute(element, @"columnsStyle", m_ColumnsStyle, m_IsColumnsStyleDefault);
			SaveAttribute(element, @"rowsStyle", m_RowsStyle, m_IsRowsStyleDefault);
			SaveAttribute(element, @"width", m_Width, m_IsWidthDefault);
			SaveAttribute(element, @"height", m_Height, m_IsHeightDefault);
			SaveAttribute(element, @"themeClass", m_ThemeClass, m_IsThemeClassDefault);
			SaveAttribute(element, @"attributeThemeClass", m_AttributeThemeClass, m_IsAttributeThemeClassDefault);
			SaveAttribute(element, @"attributeCellThemeClass", m_AttributeCellThemeClass, m_IsAttributeCellThemeClassDefault);
			SaveAttribute(element, @"labelThemeClass", m_LabelThemeClass, m_IsLabelThemeClassDefault);
			SaveAttribute(element, @"labelCellThemeClass", m_LabelCellThemeClass, m_IsLabelCellThemeClassDefault);
			SaveAttribute(element, @"maximized", m_Maximized, m_IsMaximizedDefault);
			SaveAttribute(element, @"collapsible", m_Collapsible, m_IsCollapsibleDefault);

						// A documentation child is created only when there is content; the loop
						// then looks it up by name for each entry, so with three contents one
						// documentation element gets three content children.
						if (this.m_Documentation != null)
			{
				if (m_Documentation.Count > 0)
					element.Children.AddNewElement("documentation");

				foreach (DocumentationContentElement childContent in this.m_Documentation)
				{
					PatternInstanceElement childContentElement = element.Children["documentation"].Children.AddNewElement("content"); 
					childContent.SaveTo(childContentElement);
				}
			}

			// The if/else chain uses the same child names LoadFrom switches on, so each saved
			// child is recognized on reload.
			foreach (IPXParameterRequestInstanceElement item in this.m_Items)
			{
				if (item is RowElement)
				{
					PatternInstanceElement newRowElement = element.Children.AddNewElement("row");
					((RowElement)item).SaveTo(newRowElement);
				}
				else
				if (item is AttributeElement)
				{
					PatternInstanceElement newAttributeElement = element.Children.AddNewElement("attribute");
					((AttributeElement)item).SaveTo(newAttributeElement);
				}
				else
				if (item is VariableElement)
				{
					PatternInstanceElement newVariableElement = element.Children.AddNewElement("variable");
					((VariableElement)item).SaveTo(newVariableElement);
				}
				else
				if (item is VariableReferenceElement)
				{
					PatternInstanceElement newVariableReferenceElement = element.Children.AddNewElement("variableReference");
					((VariableReferenceElement)item).SaveTo(newVariableReferenceElement);
				}
				else
				if (item is ColumnsElement)
				{
					PatternInstanceElement newColumnsElement = element.Children.AddNewElement("columns");
					((ColumnsElement)item).SaveTo(newColumnsElement);
				}
				else
				if (item is LabelElement)
				{
					PatternInstanceElement newLabelElement = element.Children.AddNewElement("label");
					((LabelElement)item).SaveTo(newLabelElement);
				}
				else
				if (item is ActionElement)
				{
					PatternInstanceElement newActionElement = element.Children.AddNewElement("action");
					((ActionElement)item).SaveTo(newActionElement);
				}
				else
				if (item is ActionReferenceElement)
				{
					PatternInstanceElement newActionReferenceElement = element.Children.AddNewElement("actionReference");
					((ActionReferenceElement)item).SaveTo(newActionReferenceElement);
				}
			}
			
			// Taken after all writes, so the rectangle records the path of the element it was
			// saved into.
			this.InternalPath = element.InternalPath;
			


			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");

		}

		/// <summary>
		/// Writes only when the value was changed from its default and is not null. For example,
		/// after Width = "100" the width attribute is set, while an untouched Height or a
		/// ThemeClass still null produces nothing.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
				element.Attributes[attName] = attValue;
		}


		#endregion


		#region Clone Methods

		/// <summary>
		/// Builds a deep copy: properties go through the public setters, documentation contents are
		/// cloned into the new block, and each child is cloned and added, so Items_ItemAdded
		/// parents the copies to the new rectangle. Because the setters clear the default flags,
		/// every property of the copy counts as changed for SaveTo; ElementName and InternalPath
		/// are not copied.
		/// </summary>
		public RectangleElement Clone()
		{
			RectangleElement newRectangleElement = new RectangleElement();

			newRectangleElement.Name = this.Name;
			newRectangleElement.RowColumnsDependant = this.RowColumnsDependant;
			newRectangleElement.ControlType = this.ControlType;
			newRectangleElement.Description = this.Description;
			newRectangleElement.ColumnsStyle = this.ColumnsStyle;
			newRectangleElement.RowsStyle = this.RowsStyle;
			newRectangleElement.Width = this.Width;
			newRectangleElement.Height = this.Height;
			newRectangleElement.ThemeClass = this.ThemeClass;
			newRectangleElement.AttributeThemeClass = this.AttributeThemeClass;
			newRectangleElement.AttributeCellThemeClass = this.AttributeCellThemeClass;
			newRectangleElement.LabelThemeClass = this.LabelThemeClass;
			newRectangleElement.LabelCellThemeClass = this.LabelCellThemeClass;
			newRectangleElement.Maximized = this.Maximized;
			newRectangleElement.Collapsible = this.Collapsible;

			foreach (DocumentationContentElement child in this.Documentation)
			{
				newRectangleElement.Documentation.Add(child.Clone());
			}

			foreach (IPXParameterRequestInstanceElement item in this)
				newRectangleElement.Add(item.Clone());

			return newRectangleElement;
		}


		/// <summary>
		/// Lets code holding only the interface clone a rectangle and get the same deep copy.
		/// </summary>
		IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Clone()
		{
			return this.Clone();
		}

		#endregion

				




		#region GetElement Methods
		
		/// <summary>
		/// Resolves a path of child segments relative to this rectangle. It consumes the list,
		/// removing the first segment before recursing, so the caller's list is changed; an empty
		/// path returns this rectangle.
		/// </summary>
		internal object GetElement(List<string> path)
		{
		
			if (path.Count == 0)
				return this;
			
			string currentElement;
			int currentIndex;
			
			// ParseChildPath splits the first segment into an element name and an index, and the
			// index then selects within the matching typed view, not within m_Items.
			PXParameterRequestInstance.ParseChildPath(path[0], out currentElement, out currentIndex);
			
			path.RemoveAt(0);
			
			switch (currentElement)
			{
			
					case "row":
						
						// An index outside the typed view returns null instead of throwing; only
						// an unrecognized segment name throws.
						if ((Rows != null) && (currentIndex >= 0 && currentIndex < Rows.Count))
							return Rows[currentIndex].GetElement(path);

						return null;

					
					case "attribute":
						
						if ((Attributes != null) && (currentIndex >= 0 && currentIndex < Attributes.Count))
							return Attributes[currentIndex].GetElement(path);

						return null;

					
					case "variable":
						
						if ((Variables != null) && (currentIndex >= 0 && currentIndex < Variables.Count))
							return Variables[currentIndex].GetElement(path);

						return null;

					
					case "variableReference":
						
						if ((VariableReferences != null) && (currentIndex >= 0 && currentIndex < VariableReferences.Count))
							return VariableReferences[currentIndex].GetElement(path);

						return null;

					
					case "columns":
						
						if ((Columns != null) && (currentIndex >= 0 && currentIndex < Columns.Count))
							return Columns[currentIndex].GetElement(path);

						return null;

					
					case "label":
						
						if ((Labels != null) && (currentIndex >= 0 && currentIndex < Labels.Count))
							return Labels[currentIndex].GetElement(path);

						return null;

					
					case "action":
						
						if ((Actions != null) && (currentIndex >= 0 && currentIndex < Actions.Count))
							return Actions[currentIndex].GetElement(path);

						return null;

					
					case "actionReference":
						
						if ((ActionReferences != null) && (currentIndex >= 0 && currentIndex < ActionReferences.Count))
							return ActionReferences[currentIndex].GetElement(path);

						return null;

			
					// A lone documentation segment returns the documentation block; a further
					// segment must be named content, and its index picks a
					// DocumentationContentElement that resolves the rest of the path.
					case "documentation":
					; // If we get here we have documentation
					if (path.Count == 0)
					return this.m_Documentation;

					// Otherwise get the collection object
					string collectionName;
					int contentIndex;
					
					PXParameterRequestInstance.ParseChildPath(path[0], out collectionName, out contentIndex);
					
					// Any other name after documentation throws, with both names joined by a slash
					// in the message.
					if (collectionName != "content") // Collection name is content
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", currentElement +'/'+ collectionName, GetType()));

					path.RemoveAt(0);

					// The index is checked against m_Documentation.Count, so with two contents
					// index 2 yields null.
					return (((this.m_Documentation != null) && (contentIndex >= 0 && contentIndex < m_Documentation.Count)) ? m_Documentation[contentIndex].GetElement(path) : null);

				
				default:
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", currentElement, GetType()));
			}
			
			
		}
		
		#endregion
			


		/// <summary>
		/// Returns the fixed type name, the same "Rectangle" string that LoadFrom and SaveTo
		/// require of the pattern element.
		/// </summary>
		public override string ToString()
		{
			return "Rectangle";
		}
		
						
	}
}
