/*
 * Models a rectangle node of a PXComposer pattern instance: string and bool attributes, a
 * documentation container, and one ordered list of mixed child elements (columns, component,
 * embedded, freeStyle, rectangle, regions). Every attribute has a companion flag that stays true
 * until a setter or LoadFrom clears it, and SaveTo writes only attributes whose flag is false and
 * whose value is non-null. Each add to the child list goes through Items_ItemAdded, which makes
 * this rectangle the child's Parent. LoadFrom and SaveTo use the same child names, and GetElement
 * walks a parsed path down those names, indexing within one child kind at a time.
 */
using System;
using System.Collections.Generic;
using Artech.Common.Collections;
using Artech.Common.Properties;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXComposer
{
	/// <summary>
	/// Enumerating a rectangle yields its mixed child list in insertion order, which is also the
	/// order SaveTo writes the children.
	/// </summary>
	public class RectangleElement : IEnumerable<IPXComposerInstanceElement>, IPXComposerInstanceElement
	{
        #region Instance Variables

        /// <summary>
        /// Name of the pattern element this rectangle was loaded from; only LoadFrom overwrites it,
        /// so rectangles built in code or by Clone keep "&lt;Unknown&gt;".
        /// </summary>
        protected string m_ElementName;

        private string m_Name;
		/// <summary>
		/// Each m_IsXxxDefault flag pairs with the field above it: true means the value was never
		/// set explicitly, so SaveAttribute leaves that attribute out of the saved element.
		/// </summary>
		private bool m_IsNameDefault;

		private string m_ControlType;
		private bool m_IsControlTypeDefault;

		private string m_Description;
		private bool m_IsDescriptionDefault;

		private string m_Width;
		private bool m_IsWidthDefault;

		private string m_Height;
		private bool m_IsHeightDefault;

		private string m_ThemeClass;
		private bool m_IsThemeClassDefault;

		private string m_AttributeThemeClass;
		private bool m_IsAttributeThemeClassDefault;

		private string m_AttributeCellThemeClass;
		private bool m_IsAttributeCellThemeClassDefault;

		private string m_LabelThemeClass;
		private bool m_IsLabelThemeClassDefault;

		private string m_LabelCellThemeClass;
		private bool m_IsLabelCellThemeClassDefault;

		private string m_CategoryColumnsDependant;
		private bool m_IsCategoryColumnsDependantDefault;

		private bool m_Maximized;
		private bool m_IsMaximizedDefault;

		private bool m_Collapsible;
		private bool m_IsCollapsibleDefault;


		private DocumentationElement m_Documentation;
        /// <summary>
        /// Single list holding every child kind in the order added; typed properties such as
        /// Columns are filtered views built from it.
        /// </summary>
        private BaseCollection<IPXComposerInstanceElement> m_Items;

        /// <summary>
        /// Owning element; null until this rectangle is added to a parent's collection, which
        /// assigns it through the internal setter.
        /// </summary>
        private IPXComposerInstanceElement m_Parent;
        /// <summary>
        /// Path reported by the pattern element at the last LoadFrom or SaveTo; Initialize does not
        /// reset it.
        /// </summary>
        private string m_InternalPath;
		
		#endregion

		#region Structural members

		public RectangleElement()
		{
            Initialize();
		}

		/// <summary>
		/// Resets every attribute to its default with its flag set, and replaces the documentation
		/// and child collections with new empty ones, so calling it on a populated rectangle
		/// discards its children. Items_ItemAdded is re-attached to the new list; without that,
		/// added children would get no Parent and no type check.
		/// </summary>
		public void Initialize()
		{
            m_ElementName = "<Unknown>";

            m_Name = "";
			m_IsNameDefault = true;

			// "<default>" is stored as an ordinary string value but stays flagged as default, so
			// SaveTo omits it.
			m_ControlType = "<default>";
			m_IsControlTypeDefault = true;

			m_Description = "";
			m_IsDescriptionDefault = true;

			m_Width = "";
			m_IsWidthDefault = true;

			m_Height = "";
			m_IsHeightDefault = true;

			// Theme classes start null, and SaveAttribute skips null values, so they are not
			// written while null even if assigned null explicitly.
			m_ThemeClass = null;
			m_IsThemeClassDefault = true;

			m_AttributeThemeClass = null;
			m_IsAttributeThemeClassDefault = true;

			m_AttributeCellThemeClass = null;
			m_IsAttributeCellThemeClassDefault = true;

			m_LabelThemeClass = null;
			m_IsLabelThemeClassDefault = true;

			m_LabelCellThemeClass = null;
			m_IsLabelCellThemeClassDefault = true;

			m_CategoryColumnsDependant = "<default>";
			m_IsCategoryColumnsDependantDefault = true;

			m_Maximized = false;
			m_IsMaximizedDefault = true;

			// Collapsible starts true and Maximized false; both are flagged default, so neither is
			// saved until assigned.
			m_Collapsible = true;
			m_IsCollapsibleDefault = true;


			// The documentation container gets this rectangle as its parent and the fixed name
			// "documentation", the same name SaveTo and GetElement use.
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";            

            m_Items = new BaseCollection<IPXComposerInstanceElement>();
            m_Items.ItemAdded += Items_ItemAdded;
		}

		#endregion

		#region Public properties & methods

        /// <summary>
        /// Resolves through the parent chain; on a rectangle with no Parent this dereferences null
        /// and throws.
        /// </summary>
        public PXComposerInstance Instance
        {
            get { return Parent.Instance; }
        }

        public IPXComposerInstanceElement Parent
        {
            get { return m_Parent; }
            internal set { m_Parent = value; }
        }
        /// <summary>
        /// Explicit interface view of the same parent, with no setter for interface callers.
        /// </summary>
        IPXComposerInstanceElement IPXComposerInstanceElement.Parent
        {
            get { return Parent; }
        }

        internal string ElementName
        {
            get { return m_ElementName; }
        }

        /// <summary>
        /// Each setter below clears its default flag even when the new value equals the default, so
        /// assigning "" to Name makes SaveTo write an empty name.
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

		public string ControlType
		{
			get { return m_ControlType; }
			set 
			{
				m_ControlType = value;
				m_IsControlTypeDefault = false;
			}
		}

		public string Description
		{
			get { return m_Description; }
			set 
			{
				m_Description = value;
				m_IsDescriptionDefault = false;
			}
		}

		public string Width
		{
			get { return m_Width; }
			set 
			{
				m_Width = value;
				m_IsWidthDefault = false;
			}
		}

		public string Height
		{
			get { return m_Height; }
			set 
			{
				m_Height = value;
				m_IsHeightDefault = false;
			}
		}

		public string ThemeClass
		{
			get { return m_ThemeClass; }
			set 
			{
				m_ThemeClass = value;
				m_IsThemeClassDefault = false;
			}
		}

		public string AttributeThemeClass
		{
			get { return m_AttributeThemeClass; }
			set 
			{
				m_AttributeThemeClass = value;
				m_IsAttributeThemeClassDefault = false;
			}
		}

		public string AttributeCellThemeClass
		{
			get { return m_AttributeCellThemeClass; }
			set 
			{
				m_AttributeCellThemeClass = value;
				m_IsAttributeCellThemeClassDefault = false;
			}
		}

		public string LabelThemeClass
		{
			get { return m_LabelThemeClass; }
			set 
			{
				m_LabelThemeClass = value;
				m_IsLabelThemeClassDefault = false;
			}
		}

		public string LabelCellThemeClass
		{
			get { return m_LabelCellThemeClass; }
			set 
			{
				m_LabelCellThemeClass = value;
				m_IsLabelCellThemeClassDefault = false;
			}
		}

		public string CategoryColumnsDependant
		{
			get { return m_CategoryColumnsDependant; }
			set 
			{
				m_CategoryColumnsDependant = value;
				m_IsCategoryColumnsDependantDefault = false;
			}
		}

		public bool Maximized
		{
			get { return m_Maximized; }
			set 
			{
				m_Maximized = value;
				m_IsMaximizedDefault = false;
			}
		}

		public bool Collapsible
		{
			get { return m_Collapsible; }
			set 
			{
				m_Collapsible = value;
				m_IsCollapsibleDefault = false;
			}
		}

        /// <summary>
        /// Builds a new filtered read-only snapshot on every access, so children added later do not
        /// appear in a snapshot already taken. Indexes count only columns: for children [columns,
        /// component, columns], Columns[1] is the third child.
        /// </summary>
        public IBaseCollection<ColumnsElement> Columns
        {
            get
            {
                IBaseCollection<ColumnsElement> col = new BaseCollection<ColumnsElement>();
                foreach (IPXComposerInstanceElement el in m_Items)
                    if (el is ColumnsElement)
                        col.Add((ColumnsElement)el);
                return col.AsReadOnly();
            }
        }

        /// <summary>
        /// Components, Embeddeds, FreeStyles, Rectangles and Regions filter the same list in the
        /// same way as Columns, each returning a fresh snapshot.
        /// </summary>
        public IBaseCollection<ComponentElement> Components
        {
            get
            {
                IBaseCollection<ComponentElement> col = new BaseCollection<ComponentElement>();
                foreach (IPXComposerInstanceElement el in m_Items)
                    if (el is ComponentElement)
                        col.Add((ComponentElement)el);
                return col.AsReadOnly();
            }
        }

        public IBaseCollection<EmbeddedElement> Embeddeds
        {
            get
            {
                IBaseCollection<EmbeddedElement> col = new BaseCollection<EmbeddedElement>();
                foreach (IPXComposerInstanceElement el in m_Items)
                    if (el is EmbeddedElement)
                        col.Add((EmbeddedElement)el);
                return col.AsReadOnly();
            }
        }

        public IBaseCollection<FreeStyleElement> FreeStyles
        {
            get
            {
                IBaseCollection<FreeStyleElement> col = new BaseCollection<FreeStyleElement>();
                foreach (IPXComposerInstanceElement el in m_Items)
                    if (el is FreeStyleElement)
                        col.Add((FreeStyleElement)el);
                return col.AsReadOnly();
            }
        }

        public IBaseCollection<RectangleElement> Rectangles
        {
            get
            {
                IBaseCollection<RectangleElement> col = new BaseCollection<RectangleElement>();
                foreach (IPXComposerInstanceElement el in m_Items)
                    if (el is RectangleElement)
                        col.Add((RectangleElement)el);
                return col.AsReadOnly();
            }
        }

        public IBaseCollection<RegionsElement> Regions
        {
            get
            {
                IBaseCollection<RegionsElement> col = new BaseCollection<RegionsElement>();
                foreach (IPXComposerInstanceElement el in m_Items)
                    if (el is RegionsElement)
                        col.Add((RegionsElement)el);
                return col.AsReadOnly();
            }
        }

		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
		}

        /// <summary>
        /// Live, mutable child list; adding through it triggers the same Parent assignment and type
        /// check as Add.
        /// </summary>
        public IBaseCollection<IPXComposerInstanceElement> Items
        {
            get { return m_Items; }
        }

        #region IEnumerable Members

        public IEnumerator<IPXComposerInstanceElement> GetEnumerator()
        {
            return m_Items.GetEnumerator();
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return ((System.Collections.IEnumerable)m_Items).GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Delegates to the child list, whose ItemAdded handler sets the Parent or throws
        /// PatternInstanceException for a type outside the six known kinds.
        /// </summary>
        public void Add(IPXComposerInstanceElement item)
        {
            m_Items.Add(item);
        }

        /// <summary>
        /// Creates the child and adds it, which sets its Parent to this rectangle, then returns it
        /// so the caller can configure it.
        /// </summary>
        public ColumnsElement AddColumns()
        {
            ColumnsElement el = new ColumnsElement();
            m_Items.Add(el);
            return el;
        }

		private void Columns_ItemAdded(object sender, CollectionItemEventArgs<ColumnsElement> e)
		{
            e.Data.Parent = this;
		}

		public ComponentElement AddComponent()
		{
            ComponentElement el = new ComponentElement();
            m_Items.Add(el);
            return el;
		}

		private void Components_ItemAdded(object sender, CollectionItemEventArgs<ComponentElement> e)
		{
            e.Data.Parent = this;
		}

		public EmbeddedElement AddEmbedded()
		{
            EmbeddedElement el = new EmbeddedElement();
            m_Items.Add(el);
            return el;
		}

		private void Embeddeds_ItemAdded(object sender, CollectionItemEventArgs<EmbeddedElement> e)
		{
            e.Data.Parent = this;
		}

		public FreeStyleElement AddFreeStyle()
		{
            FreeStyleElement el = new FreeStyleElement();
            m_Items.Add(el);
            return el;
		}
        /// <summary>
        /// Adds a freeStyle built with the given name; nothing here checks for an existing
        /// freeStyle with that name.
        /// </summary>
        public FreeStyleElement AddFreeStyle(string name)
        {
            FreeStyleElement el = new FreeStyleElement(name);
            m_Items.Add(el);
            return el;
        }
        /// <summary>
        /// Searches only the freeStyle children, comparing Name with ordinal, case-sensitive string
        /// equality.
        /// </summary>
        public FreeStyleElement FindFreeStyle(string name)
        {
            return FreeStyles.Find(freeStyleElement => freeStyleElement.Name == name);
        }

        private void FreeStyles_ItemAdded(object sender, CollectionItemEventArgs<FreeStyleElement> e)
		{
            e.Data.Parent = this;
		}

		public RectangleElement AddRectangle()
		{
            RectangleElement el = new RectangleElement();
            m_Items.Add(el);
            return el;
		}

		private void Rectangles_ItemAdded(object sender, CollectionItemEventArgs<RectangleElement> e)
		{
            e.Data.Parent = this;
		}

		public RegionsElement AddRegions()
		{
            RegionsElement el = new RegionsElement();
            m_Items.Add(el);
            return el;
		}
        public RegionsElement AddRegions(string name)
        {
            RegionsElement el = new RegionsElement(name);
            m_Items.Add(el);
            return el;
        }
        /// <summary>
        /// Same search as FindFreeStyle, limited to regions children.
        /// </summary>
        public RegionsElement FindRegions(string name)
        {
            return Regions.Find(regionsElement => regionsElement.Name == name);
        }

        private void Regions_ItemAdded(object sender, CollectionItemEventArgs<RegionsElement> e)
		{
            e.Data.Parent = this;
		}

		/// <summary>
		/// Content goes into the documentation container, not the mixed child list, so it is not
		/// enumerated with the other children.
		/// </summary>
		public DocumentationContentElement AddDocumentationContent()
		{
            DocumentationContentElement el = new DocumentationContentElement();
            m_Documentation.Add(el);
            return el;
		}


        /// <summary>
        /// Runs on every add to m_Items and sets Parent through each type's internal setter. The
        /// checks use the runtime type, so an object deriving from one of the six kinds takes that
        /// kind's branch; any other type throws.
        /// </summary>
        private void Items_ItemAdded(object sender, CollectionItemEventArgs<IPXComposerInstanceElement> e)
        {
            if (e.Data is ColumnsElement)
                ((ColumnsElement)e.Data).Parent = this;
            else if (e.Data is ComponentElement)
                ((ComponentElement)e.Data).Parent = this;
            else if (e.Data is EmbeddedElement)
                ((EmbeddedElement)e.Data).Parent = this;
            else if (e.Data is FreeStyleElement)
                ((FreeStyleElement)e.Data).Parent = this;
            else if (e.Data is RectangleElement)
                ((RectangleElement)e.Data).Parent = this;
            else if (e.Data is RegionsElement)
                ((RegionsElement)e.Data).Parent = this;
            else
                throw new PatternInstanceException(string.Format("An object of an unexpected type {0} was added as child of {1}.", e.Data.GetType(), GetType()));
        }

        #endregion

        #region Derived properties and methods
        /// <summary>
        /// Set by LoadFrom and SaveTo from the pattern element; Clone does not copy it.
        /// </summary>
        public string InternalPath
        {
            get { return m_InternalPath; }
            internal set { m_InternalPath = value; }
        }
        #endregion

        #region Serialization support

        /// <summary>
        /// Rebuilds this rectangle from a pattern element of type "Rectangle" and throws
        /// PatternInstanceException for any other type. Initialize runs first, so previous
        /// attributes and children are replaced rather than merged.
        /// </summary>
        internal void LoadFrom(PatternInstanceElement element)
		{
            InternalPath = element.InternalPath;
            if (element == null)
                throw new ArgumentNullException("element");
            if (element.Type != "Rectangle")
                throw new PatternInstanceException(
                    string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", 
                                    this.GetType().FullName, "Rectangle"));

            Initialize();
			m_ElementName = element.Name;
			
			// For each attribute, both the value and whether the element still holds its default
			// are read, so a later SaveTo writes back only attributes the element held explicitly.
			m_Name = element.Attributes.GetPropertyValue<string>("name");
			m_IsNameDefault = element.Attributes.IsPropertyDefault("name");

			m_ControlType = element.Attributes.GetPropertyValue<string>("controlType");
			m_IsControlTypeDefault = element.Attributes.IsPropertyDefault("controlType");

			m_Description = element.Attributes.GetPropertyValue<string>("description");
			m_IsDescriptionDefault = element.Attributes.IsPropertyDefault("description");

			m_Width = element.Attributes.GetPropertyValue<string>("width");
			m_IsWidthDefault = element.Attributes.IsPropertyDefault("width");

			m_Height = element.Attributes.GetPropertyValue<string>("height");
			m_IsHeightDefault = element.Attributes.IsPropertyDefault("height");

			m_ThemeClass = element.Attributes.GetPropertyValue<string>("themeClass");
			m_IsThemeClassDefault = element.Attributes.IsPropertyDefault("themeClass");

			m_AttributeThemeClass = element.Attributes.GetPropertyValue<string>("attributeThemeClass");
			m_IsAttributeThemeClassDefault = element.Attributes.IsPropertyDefault("attributeThemeClass");

			m_AttributeCellThemeClass = element.Attributes.GetPropertyValue<string>("attributeCellThemeClass");
			m_IsAttributeCellThemeClassDefault = element.Attributes.IsPropertyDefault("attributeCellThemeClass");

			m_LabelThemeClass = element.Attributes.GetPropertyValue<string>("labelThemeClass");
			m_IsLabelThemeClassDefault = element.Attributes.IsPropertyDefault("labelThemeClass");

			m_LabelCellThemeClass = element.Attributes.GetPropertyValue<string>("labelCellThemeClass");
			m_IsLabelCellThemeClassDefault = element.Attributes.IsPropertyDefault("labelCellThemeClass");

			m_CategoryColumnsDependant = element.Attributes.GetPropertyValue<string>("categoryColumnsDependant");
			m_IsCategoryColumnsDependantDefault = element.Attributes.IsPropertyDefault("categoryColumnsDependant");

			m_Maximized = element.Attributes.GetPropertyValue<bool>("maximized");
			m_IsMaximizedDefault = element.Attributes.IsPropertyDefault("maximized");

			m_Collapsible = element.Attributes.GetPropertyValue<bool>("collapsible");
			m_IsCollapsibleDefault = element.Attributes.IsPropertyDefault("collapsible");


            // Children are dispatched by element name, and any name not listed below is skipped
            // without error. Each child is loaded before it is added, so its Parent is assigned
            // only after its own LoadFrom finishes.
            foreach (PatternInstanceElement el in element.Children)
            {
                string n = el.Name;
                switch (n)
                {
                    case "columns":
                        {
                            ColumnsElement child = new ColumnsElement();
                            child.LoadFrom(el);
                            Add(child);
                            break;
                        }
                    case "component":
                        {
                            ComponentElement child = new ComponentElement();
                            child.LoadFrom(el);
                            Add(child);
                            break;
                        }
                    case "embedded":
                        {
                            EmbeddedElement child = new EmbeddedElement();
                            child.LoadFrom(el);
                            Add(child);
                            break;
                        }
                    case "freeStyle":
                        {
                            FreeStyleElement child = new FreeStyleElement();
                            child.LoadFrom(el);
                            Add(child);
                            break;
                        }
                    case "rectangle":
                        {
                            RectangleElement child = new RectangleElement();
                            child.LoadFrom(el);
                            Add(child);
                            break;
                        }
                    case "regions":
                        {
                            RegionsElement child = new RegionsElement();
                            child.LoadFrom(el);
                            Add(child);
                            break;
                        }
                    // Documentation is loaded one level down: each child of the documentation
                    // element becomes a DocumentationContentElement in the container.
                    case "documentation":
                        {
                            foreach (PatternInstanceElement e in el.Children)
                            {
                                DocumentationContentElement child = new DocumentationContentElement();
                                child.LoadFrom(e);
                                Documentation.Add(child);
                            }
                            break;
                        }
                }
            }
		}


        /// <summary>
        /// Writes this rectangle into a "Rectangle" pattern element and throws for any other type;
        /// Initialize is called on the element before anything is written.
        /// </summary>
        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null)
                throw new ArgumentNullException("element");
            if (element.Type != "Rectangle")
                throw new PatternInstanceException(
                    string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'",
                                    this.GetType().FullName, "Rectangle"));

            element.Initialize();
			// PatternInstanceElementIsSerializing is set silently here and reset silently at the
			// end, bracketing all attribute and child writes.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			// Attribute names match those read in LoadFrom, so a saved element can be loaded back
			// into the same values.
			SaveAttribute(element, "name", m_Name, m_IsNameDefault);
			SaveAttribute(element, "controlType", m_ControlType, m_IsControlTypeDefault);
			SaveAttribute(element, "description", m_Description, m_IsDescriptionDefault);
			SaveAttribute(element, "width", m_Width, m_IsWidthDefault);
			SaveAttribute(element, "height", m_Height, m_IsHeightDefault);
			SaveAttribute(element, "themeClass", m_ThemeClass, m_IsThemeClassDefault);
			SaveAttribute(element, "attributeThemeClass", m_AttributeThemeClass, m_IsAttributeThemeClassDefault);
			SaveAttribute(element, "attributeCellThemeClass", m_AttributeCellThemeClass, m_IsAttributeCellThemeClassDefault);
			SaveAttribute(element, "labelThemeClass", m_LabelThemeClass, m_IsLabelThemeClassDefault);
			SaveAttribute(element, "labelCellThemeClass", m_LabelCellThemeClass, m_IsLabelCellThemeClassDefault);
			SaveAttribute(element, "categoryColumnsDependant", m_CategoryColumnsDependant, m_IsCategoryColumnsDependantDefault);
			// Bools are boxed into object and are never null, so they are written whenever their
			// flag is false.
			SaveAttribute(element, "maximized", m_Maximized, m_IsMaximizedDefault);
			SaveAttribute(element, "collapsible", m_Collapsible, m_IsCollapsibleDefault);


			if (m_Documentation != null)
			{

				// The documentation element is created only when there is content, and each entry
				// is saved as a "content" child under it. With zero entries the loop below does
				// not run, so the missing container is never looked up.
				if (m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}
				foreach (DocumentationContentElement child in m_Documentation)
				{
					PatternInstanceElement childElement = element.Children["documentation"].Children.AddNewElement("content");
					child.SaveTo(childElement);
				}
			}

            // Children are written in list order under the same names LoadFrom dispatches on, so
            // the mix and order of kinds survives a save-and-load round trip.
            foreach (IPXComposerInstanceElement el in m_Items)
            {
                if (el is ColumnsElement)
                {
                    PatternInstanceElement childElement = element.Children.AddNewElement("columns");
                    ((ColumnsElement)el).SaveTo(childElement);
                }
                else if (el is ComponentElement)
                {
                    PatternInstanceElement childElement = element.Children.AddNewElement("component");
                    ((ComponentElement)el).SaveTo(childElement);
                }
                else if (el is EmbeddedElement)
                {
                    PatternInstanceElement childElement = element.Children.AddNewElement("embedded");
                    ((EmbeddedElement)el).SaveTo(childElement);
                }
                else if (el is FreeStyleElement)
                {
                    PatternInstanceElement childElement = element.Children.AddNewElement("freeStyle");
                    ((FreeStyleElement)el).SaveTo(childElement);
                }
                else if (el is RectangleElement)
                {
                    PatternInstanceElement childElement = element.Children.AddNewElement("rectangle");
                    ((RectangleElement)el).SaveTo(childElement);
                }
                else if (el is RegionsElement)
                {
                    PatternInstanceElement childElement = element.Children.AddNewElement("regions");
                    ((RegionsElement)el).SaveTo(childElement);
                }
            }
            // InternalPath is read from the element only after all children have been written.
            InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }
        
        /// <summary>
        /// Writes an attribute only when it was set explicitly and its value is non-null; otherwise
        /// nothing is written for that name.
        /// </summary>
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
				element.Attributes[attName] = attValue;
		}
		
		#endregion

        #region ICloneable Members

        /// <summary>
        /// Copies through the public setters, which clears every default flag in the copy, so the
        /// copy's SaveTo writes each non-null attribute even where the original kept the default.
        /// For example, an untouched rectangle saves no width, but its clone saves width as "".
        /// Parent, ElementName and InternalPath are not copied; the copy gets a Parent only when
        /// added somewhere.
        /// </summary>
        public RectangleElement Clone()
        {
            RectangleElement newObj = new RectangleElement();
            newObj.Name = this.Name;
            newObj.ControlType = this.ControlType;
            newObj.Description = this.Description;
            newObj.Width = this.Width;
            newObj.Height = this.Height;
            newObj.ThemeClass = this.ThemeClass;
            newObj.AttributeThemeClass = this.AttributeThemeClass;
            newObj.AttributeCellThemeClass = this.AttributeCellThemeClass;
            newObj.LabelThemeClass = this.LabelThemeClass;
            newObj.LabelCellThemeClass = this.LabelCellThemeClass;
            newObj.CategoryColumnsDependant = this.CategoryColumnsDependant;
            newObj.Maximized = this.Maximized;
            newObj.Collapsible = this.Collapsible;

            // Documentation entries and children are cloned one by one, and adding each cloned
            // child makes the copy its Parent.
            foreach (DocumentationContentElement el in this.Documentation)
                newObj.Documentation.Add(el.Clone());

            foreach (IPXComposerInstanceElement el in this)
                newObj.Add((IPXComposerInstanceElement)el.Clone());

            return newObj;
        }
        IPXComposerInstanceElement IPXComposerInstanceElement.Clone()
        {
            return Clone();
        }

        #endregion

        /// <summary>
        /// Resolves a path of segments below this rectangle and consumes the caller's list as it
        /// goes; an empty list returns this rectangle itself. ParseChildPath splits the head
        /// segment into a child name and an index.
        /// </summary>
        internal object GetElement(List<string> path)
        {
            if (path.Count == 0)
                return this;

            string name;
            int index;
            PXComposerInstance.ParseChildPath(path[0], out name, out index);
            path.RemoveAt(0);

            switch (name)
            {
                // The index counts only children of this kind: index 0 under "rectangle" is the
                // first nested rectangle even if columns come before it. An out-of-range index
                // falls through to the null return.
                case "columns":
                    if (Columns != null)
                        if (index >= 0 && index < Columns.Count)
                            return Columns[index].GetElement(path);
                    break;
                case "component":
                    if (Components != null)
                        if (index >= 0 && index < Components.Count)
                            return Components[index].GetElement(path);
                    break;
                case "embedded":
                    if (Embeddeds != null)
                        if (index >= 0 && index < Embeddeds.Count)
                            return Embeddeds[index].GetElement(path);
                    break;
                case "freeStyle":
                    if (FreeStyles != null)
                        if (index >= 0 && index < FreeStyles.Count)
                            return FreeStyles[index].GetElement(path);
                    break;
                case "rectangle":
                    if (Rectangles != null)
                        if (index >= 0 && index < Rectangles.Count)
                            return Rectangles[index].GetElement(path);
                    break;
                case "regions":
                    if (Regions != null)
                        if (index >= 0 && index < Regions.Count)
                            return Regions[index].GetElement(path);
                    break;
                // "documentation" with nothing after it returns the container. Otherwise the next
                // segment must be "content", and its index selects a documentation entry.
                case "documentation":
                    if (path.Count == 0)
                        return Documentation;
                    string childName;
                    int childIndex;
                    PXComposerInstance.ParseChildPath(path[0], out childName, out childIndex);
                    if (childName != "content")
                        throw new PatternInstanceException(
                            string.Format("Child '{0}' not found in '{1}'.", name + "/" + childName, GetType()));
                    path.RemoveAt(0);
                    if (Documentation != null)
                        if (childIndex >= 0 && childIndex < Documentation.Count)
                            return Documentation[childIndex].GetElement(path);
                    break;
                // An unknown name throws, unlike an out-of-range index, which yields null.
                default:
                    throw new PatternInstanceException(
                        string.Format("Child '{0}' not found in '{1}'.", name, GetType()));
            }
            return null;
        }

		public override string ToString()
		{
			return "Rectangle";
		}

		/// <summary>
		/// Values accepted for CategoryColumnsDependant; Default equals the value Initialize
		/// assigns.
		/// </summary>
		public static class CategoryColumnsDependantValue
		{
			public const string Default = "<default>";
			public const string True = "True";
			public const string False = "False";
		}
	}
}
