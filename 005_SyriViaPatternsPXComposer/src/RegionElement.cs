/*
 * Holds one region of a PX composer pattern instance: a set of layout settings plus ordered child
 * collections of columns, components, embedded items, free styles, rectangles, nested regions and
 * documentation content. Each setting keeps a value and a flag saying whether it still holds its
 * default. Setters clear the flag, LoadFrom copies value and flag from a pattern instance element,
 * and SaveTo writes back only settings whose flag is cleared. Children get this region as Parent
 * through ItemAdded handlers wired in Initialize. GetElement walks a path of child segments down
 * the tree, and Clone builds a deep copy.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns;
using Artech.Common.Collections;
using Artech.Common.Properties;
using Artech.Architecture.Common.Objects;

namespace SyriVia.Patterns.PXComposer
{
	public class RegionElement : IPXComposerInstanceElement
	{
		#region Constructors
		/// <summary>
		/// Starts with every setting at its default, so a region made this way saves no attributes
		/// until a property is assigned.
		/// </summary>
		public RegionElement()
		{
			Initialize() ;
		}

		/// <summary>
		/// Goes through the Name setter after Initialize, so the name counts as explicitly set and
		/// SaveTo writes it even when it is "North".
		/// </summary>
		public RegionElement(string name)
		{
			Initialize() ;
			Name = name ;
		}
		
		/// <summary>
		/// Resets every setting to its default value and marks it as default. It then replaces all
		/// child collections with new empty ones and rewires their ItemAdded handlers, so any
		/// children held before the call are dropped from this object. LoadFrom calls it before
		/// reading, which is why loading replaces rather than merges.
		/// </summary>
		public void Initialize()
		{
			// Stays "<Unknown>" until LoadFrom copies the source element's name.
			m_ElementName = "<Unknown>" ;
			m_Name = "North" ;
			m_IsNameDefault = true ;
			m_Split = true ;
			m_IsSplitDefault = true ;
			m_AutoScroll = true ;
			m_IsAutoScrollDefault = true ;
			m_Margins = "0,0,0,0" ;
			m_IsMarginsDefault = true ;
			m_Border = true ;
			m_IsBorderDefault = true ;
			m_Layout = "Fit" ;
			m_IsLayoutDefault = true ;
			m_DragDropMode = "Disabled" ;
			m_IsDragDropModeDefault = true ;
			m_TitleBar = false ;
			m_IsTitleBarDefault = true ;
			m_Title = "" ;
			m_IsTitleDefault = true ;
			// Default sizes put 200 inside the default range of 50 to 400. The setters below do
			// not check that Size stays within MinSize and MaxSize.
			m_Size = 200 ;
			m_IsSizeDefault = true ;
			m_MinSize = 50 ;
			m_IsMinSizeDefault = true ;
			m_MaxSize = 400 ;
			m_IsMaxSizeDefault = true ;
			m_Collapsible = true ;
			m_IsCollapsibleDefault = true ;
			m_Collapsed = false ;
			m_IsCollapsedDefault = true ;
			m_Floatable = true ;
			m_IsFloatableDefault = true ;
			m_Animate = true ;
			m_IsAnimateDefault = true ;
			m_Duration = 300 ;
			m_IsDurationDefault = true ;
			
			// Each handler wired here sets the added child's Parent to this region, so the Add
			// methods and LoadFrom only need to add the child.
			m_Columns = new BaseCollection<ColumnsElement>() ;
			m_Columns.ItemAdded += Columns_ItemAdded ;

			m_Components = new BaseCollection<ComponentElement>() ;
			m_Components.ItemAdded += Components_ItemAdded ;

			m_Embeddeds = new BaseCollection<EmbeddedElement>() ;
			m_Embeddeds.ItemAdded += Embeddeds_ItemAdded ;

			m_FreeStyles = new BaseCollection<FreeStyleElement>() ;
			m_FreeStyles.ItemAdded += FreeStyles_ItemAdded ;

			m_Rectangles = new BaseCollection<RectangleElement>() ;
			m_Rectangles.ItemAdded += Rectangles_ItemAdded ;

			m_Regions = new BaseCollection<RegionsElement>() ;
			m_Regions.ItemAdded += Regions_ItemAdded ;

			// The documentation container has no ItemAdded handler wired, so its parent and
			// element name are set here directly.
			m_Documentation = new DocumentationElement() ;
			m_Documentation.Parent = this ;
			m_Documentation.ElementName = "documentation" ;
		}
		#endregion

		#region Constants
		/// <summary>
		/// Accepted values of Name. The Name setter stores any string without checking it against
		/// these.
		/// </summary>
		public static class NameValue
		{
			public const string North = "North" ;
			public const string West = "West" ;
			public const string Center = "Center" ;
			public const string East = "East" ;
			public const string South = "South" ;
		}

		/// <summary>
		/// Accepted values of Layout, stored as plain strings like the other constant sets.
		/// </summary>
		public static class LayoutValue
		{
			public const string Fit = "Fit" ;
			public const string Default = "Default" ;
		}

		/// <summary>
		/// Accepted values of DragDropMode, which the setter also stores unchecked.
		/// </summary>
		public static class DragDropModeValue
		{
			public const string Disabled = "Disabled" ;
			public const string Portal = "Portal" ;
			public const string Floating = "Floating" ;
		}
		#endregion

		#region Parent
		/// <summary>
		/// Reaches the owning instance by delegating up the parent chain. On a region with no
		/// Parent set, such as a fresh Clone, the cast of null yields null and the member access
		/// throws NullReferenceException.
		/// </summary>
		public PXComposerInstance Instance
		{
			get { return ((IPXComposerInstanceElement)Parent).Instance ; }
		}

		/// <summary>
		/// Assigned only by code in this assembly, through the internal setter.
		/// </summary>
		private RegionsElement m_Parent ;
		public RegionsElement Parent
		{
			get { return m_Parent ; }
			internal set { m_Parent = value ; }
		}

		/// <summary>
		/// Exposes the same parent through the interface so shared code can walk up the tree
		/// without knowing the concrete type.
		/// </summary>
		IPXComposerInstanceElement IPXComposerInstanceElement.Parent
		{
			get { return Parent ; }
		}
		#endregion

		#region Properties

		/// <summary>
		/// Name of the pattern instance element this region was loaded from, distinct from the Name
		/// setting.
		/// </summary>
		protected string m_ElementName ;
		internal string ElementName
		{
			get { return m_ElementName ; }
		}
		
		/// <summary>
		/// Each setting below is paired with an Is...Default flag. Assigning through the setter
		/// always clears the flag, even when the new value equals the default, so that value will
		/// then be saved.
		/// </summary>
		private string m_Name ;
		private bool m_IsNameDefault ;
		public string Name
		{
			get { return m_Name ; }
			set { m_Name = value ; m_IsNameDefault = false ; }
		}

		private bool m_Split ;
		private bool m_IsSplitDefault ;
		public bool Split
		{
			get { return m_Split ; }
			set { m_Split = value ; m_IsSplitDefault = false ; }
		}

		private bool m_AutoScroll ;
		private bool m_IsAutoScrollDefault ;
		public bool AutoScroll
		{
			get { return m_AutoScroll ; }
			set { m_AutoScroll = value ; m_IsAutoScrollDefault = false ; }
		}

		private string m_Margins ;
		private bool m_IsMarginsDefault ;
		public string Margins
		{
			get { return m_Margins ; }
			set { m_Margins = value ; m_IsMarginsDefault = false ; }
		}

		private bool m_Border ;
		private bool m_IsBorderDefault ;
		public bool Border
		{
			get { return m_Border ; }
			set { m_Border = value ; m_IsBorderDefault = false ; }
		}

		private string m_Layout ;
		private bool m_IsLayoutDefault ;
		public string Layout
		{
			get { return m_Layout ; }
			set { m_Layout = value ; m_IsLayoutDefault = false ; }
		}

		private string m_DragDropMode ;
		private bool m_IsDragDropModeDefault ;
		public string DragDropMode
		{
			get { return m_DragDropMode ; }
			set { m_DragDropMode = value ; m_IsDragDropModeDefault = false ; }
		}

		private bool m_TitleBar ;
		private bool m_IsTitleBarDefault ;
		public bool TitleBar
		{
			get { return m_TitleBar ; }
			set { m_TitleBar = value ; m_IsTitleBarDefault = false ; }
		}

		private string m_Title ;
		private bool m_IsTitleDefault ;
		public string Title
		{
			get { return m_Title ; }
			set { m_Title = value ; m_IsTitleDefault = false ; }
		}

		/// <summary>
		/// Sizes are plain ints with no range check in the setters.
		/// </summary>
		private int m_Size ;
		private bool m_IsSizeDefault ;
		public int Size
		{
			get { return m_Size ; }
			set { m_Size = value ; m_IsSizeDefault = false ; }
		}

		private int m_MinSize ;
		private bool m_IsMinSizeDefault ;
		public int MinSize
		{
			get { return m_MinSize ; }
			set { m_MinSize = value ; m_IsMinSizeDefault = false ; }
		}

		private int m_MaxSize ;
		private bool m_IsMaxSizeDefault ;
		public int MaxSize
		{
			get { return m_MaxSize ; }
			set { m_MaxSize = value ; m_IsMaxSizeDefault = false ; }
		}

		private bool m_Collapsible ;
		private bool m_IsCollapsibleDefault ;
		public bool Collapsible
		{
			get { return m_Collapsible ; }
			set { m_Collapsible = value ; m_IsCollapsibleDefault = false ; }
		}

		private bool m_Collapsed ;
		private bool m_IsCollapsedDefault ;
		public bool Collapsed
		{
			get { return m_Collapsed ; }
			set { m_Collapsed = value ; m_IsCollapsedDefault = false ; }
		}

		private bool m_Floatable ;
		private bool m_IsFloatableDefault ;
		public bool Floatable
		{
			get { return m_Floatable ; }
			set { m_Floatable = value ; m_IsFloatableDefault = false ; }
		}

		private bool m_Animate ;
		private bool m_IsAnimateDefault ;
		public bool Animate
		{
			get { return m_Animate ; }
			set { m_Animate = value ; m_IsAnimateDefault = false ; }
		}

		private int m_Duration ;
		private bool m_IsDurationDefault ;
		public int Duration
		{
			get { return m_Duration ; }
			set { m_Duration = value ; m_IsDurationDefault = false ; }
		}

		/// <summary>
		/// Exposed only through IBaseCollection, so callers add and enumerate but cannot replace
		/// the collection. The backing field changes only in Initialize.
		/// </summary>
		private BaseCollection<ColumnsElement> m_Columns ;
		public IBaseCollection<ColumnsElement> Columns
		{
			get { return m_Columns ; }
		}

		private BaseCollection<ComponentElement> m_Components ;
		public IBaseCollection<ComponentElement> Components
		{
			get { return m_Components ; }
		}

		private BaseCollection<EmbeddedElement> m_Embeddeds ;
		public IBaseCollection<EmbeddedElement> Embeddeds
		{
			get { return m_Embeddeds ; }
		}

		private BaseCollection<FreeStyleElement> m_FreeStyles ;
		public IBaseCollection<FreeStyleElement> FreeStyles
		{
			get { return m_FreeStyles ; }
		}

		private BaseCollection<RectangleElement> m_Rectangles ;
		public IBaseCollection<RectangleElement> Rectangles
		{
			get { return m_Rectangles ; }
		}

		private BaseCollection<RegionsElement> m_Regions ;
		public IBaseCollection<RegionsElement> Regions
		{
			get { return m_Regions ; }
		}

		private DocumentationElement m_Documentation ;
		public DocumentationElement Documentation
		{
			get { return m_Documentation ; }
		}

		/// <summary>
		/// Creates an empty columns element and adds it. Columns_ItemAdded sets Parent during the
		/// Add, so the returned element is already attached.
		/// </summary>
		public ColumnsElement AddColumns()
		{
			ColumnsElement columnsElement = new ColumnsElement() ;
			m_Columns.Add(columnsElement) ;
			return columnsElement ;
		}

		private void Columns_ItemAdded(object sender, CollectionItemEventArgs<ColumnsElement> e)
		{
			e.Data.Parent = this ;
		}

		public ComponentElement AddComponent()
		{
			ComponentElement componentElement = new ComponentElement() ;
			m_Components.Add(componentElement) ;
			return componentElement ;
		}

		private void Components_ItemAdded(object sender, CollectionItemEventArgs<ComponentElement> e)
		{
			e.Data.Parent = this ;
		}

		public EmbeddedElement AddEmbedded()
		{
			EmbeddedElement embeddedElement = new EmbeddedElement() ;
			m_Embeddeds.Add(embeddedElement) ;
			return embeddedElement ;
		}

		private void Embeddeds_ItemAdded(object sender, CollectionItemEventArgs<EmbeddedElement> e)
		{
			e.Data.Parent = this ;
		}

		public FreeStyleElement AddFreeStyle()
		{
			FreeStyleElement freeStyleElement = new FreeStyleElement() ;
			m_FreeStyles.Add(freeStyleElement) ;
			return freeStyleElement ;
		}

		/// <summary>
		/// Same as AddFreeStyle() but passes the name to the new element's constructor.
		/// </summary>
		public FreeStyleElement AddFreeStyle(string name)
		{
			FreeStyleElement freeStyleElement = new FreeStyleElement(name) ;
			m_FreeStyles.Add(freeStyleElement) ;
			return freeStyleElement ;
		}

		/// <summary>
		/// Matches on Name with the string == operator, which is ordinal and case-sensitive, so
		/// "Main" and "main" are different free styles.
		/// </summary>
		public FreeStyleElement FindFreeStyle(string name)
		{
			return FreeStyles.Find(
				delegate(FreeStyleElement freeStyleElement)
				{
					return freeStyleElement.Name == name ;
				}
			) ;
		}

		private void FreeStyles_ItemAdded(object sender, CollectionItemEventArgs<FreeStyleElement> e)
		{
			e.Data.Parent = this ;
		}

		public RectangleElement AddRectangle()
		{
			RectangleElement rectangleElement = new RectangleElement() ;
			m_Rectangles.Add(rectangleElement) ;
			return rectangleElement ;
		}

		private void Rectangles_ItemAdded(object sender, CollectionItemEventArgs<RectangleElement> e)
		{
			e.Data.Parent = this ;
		}

		public RegionsElement AddRegions()
		{
			RegionsElement regionsElement = new RegionsElement() ;
			m_Regions.Add(regionsElement) ;
			return regionsElement ;
		}

		public RegionsElement AddRegions(string name)
		{
			RegionsElement regionsElement = new RegionsElement(name) ;
			m_Regions.Add(regionsElement) ;
			return regionsElement ;
		}

		/// <summary>
		/// Uses the same ordinal, case-sensitive Name match as FindFreeStyle, applied to the nested
		/// regions collection.
		/// </summary>
		public RegionsElement FindRegions(string name)
		{
			return Regions.Find(
				delegate(RegionsElement regionsElement)
				{
					return regionsElement.Name == name ;
				}
			) ;
		}

		private void Regions_ItemAdded(object sender, CollectionItemEventArgs<RegionsElement> e)
		{
			e.Data.Parent = this ;
		}

		/// <summary>
		/// Appends a new, empty documentation content item to the documentation container and
		/// returns it.
		/// </summary>
		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement documentationContentElement = new DocumentationContentElement() ;
			m_Documentation.Add(documentationContentElement) ;
			return documentationContentElement ;
		}
		#endregion

		#region Load From / Save To

		/// <summary>
		/// Path of the pattern instance element last loaded from or saved to, set by LoadFrom and
		/// SaveTo.
		/// </summary>
		private string m_InternalPath ;
		public string InternalPath
		{
			get { return m_InternalPath ; }
			internal set { m_InternalPath = value ; }
		}

		/// <summary>
		/// Rebuilds this region from a pattern instance element of type "Region". It checks the
		/// type, resets through Initialize, copies each attribute value with its default flag, then
		/// loads children by element name. The source element is only read.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
         if( element == null )
         {
				throw new ArgumentNullException("element");
			}

			InternalPath = element.InternalPath ;

			//Validar el tipo del elemento.
			if (element.Type != "Region")
			{
				string msg = string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName,"Region");
				throw new PatternInstanceException(msg) ;
			}

			// Must run before the attributes and children are read. It clears any earlier
			// children, so a second load does not duplicate them.
			Initialize() ;
			m_ElementName = element.Name ;
			
			
			// Both the value and the default flag come from the element, so a region loaded and
			// then saved again still leaves its default attributes unwritten.
			m_Name = element.Attributes.GetPropertyValue<string>("name") ;
			m_IsNameDefault = element.Attributes.IsPropertyDefault("name") ;

			m_Split = element.Attributes.GetPropertyValue<bool>("split") ;
			m_IsSplitDefault = element.Attributes.IsPropertyDefault("split") ;

			m_AutoScroll = element.Attributes.GetPropertyValue<bool>("autoScroll") ;
			m_IsAutoScrollDefault = element.Attributes.IsPropertyDefault("autoScroll") ;

			m_Margins = element.Attributes.GetPropertyValue<string>("margins") ;
			m_IsMarginsDefault = element.Attributes.IsPropertyDefault("margins") ;

			m_Border = element.Attributes.GetPropertyValue<bool>("border") ;
			m_IsBorderDefault = element.Attributes.IsPropertyDefault("border") ;

			m_Layout = element.Attributes.GetPropertyValue<string>("layout") ;
			m_IsLayoutDefault = element.Attributes.IsPropertyDefault("layout") ;

			m_DragDropMode = element.Attributes.GetPropertyValue<string>("dragDropMode") ;
			m_IsDragDropModeDefault = element.Attributes.IsPropertyDefault("dragDropMode") ;

			m_TitleBar = element.Attributes.GetPropertyValue<bool>("titleBar") ;
			m_IsTitleBarDefault = element.Attributes.IsPropertyDefault("titleBar") ;

			m_Title = element.Attributes.GetPropertyValue<string>("title") ;
			m_IsTitleDefault = element.Attributes.IsPropertyDefault("title") ;

			m_Size = element.Attributes.GetPropertyValue<int>("size") ;
			m_IsSizeDefault = element.Attributes.IsPropertyDefault("size") ;

			m_MinSize = element.Attributes.GetPropertyValue<int>("minSize") ;
			m_IsMinSizeDefault = element.Attributes.IsPropertyDefault("minSize") ;

			m_MaxSize = element.Attributes.GetPropertyValue<int>("maxSize") ;
			m_IsMaxSizeDefault = element.Attributes.IsPropertyDefault("maxSize") ;

			m_Collapsible = element.Attributes.GetPropertyValue<bool>("collapsible") ;
			m_IsCollapsibleDefault = element.Attributes.IsPropertyDefault("collapsible") ;

			m_Collapsed = element.Attributes.GetPropertyValue<bool>("collapsed") ;
			m_IsCollapsedDefault = element.Attributes.IsPropertyDefault("collapsed") ;

			m_Floatable = element.Attributes.GetPropertyValue<bool>("floatable") ;
			m_IsFloatableDefault = element.Attributes.IsPropertyDefault("floatable") ;

			m_Animate = element.Attributes.GetPropertyValue<bool>("animate") ;
			m_IsAnimateDefault = element.Attributes.IsPropertyDefault("animate") ;

			m_Duration = element.Attributes.GetPropertyValue<int>("duration") ;
			m_IsDurationDefault = element.Attributes.IsPropertyDefault("duration") ;

			
			// Child elements are dispatched by name, and a name not listed is skipped without
			// error. Each child loads itself before being added, so its Parent is set only after
			// its own LoadFrom finishes.
			foreach (PatternInstanceElement childElement in element.Children)
			{
				switch (childElement.Name)
				{
					case "columns" :
						ColumnsElement columnsElement = new ColumnsElement() ;
						columnsElement.LoadFrom(childElement) ;
						Columns.Add(columnsElement);
						break;
					case "component" :
						ComponentElement componentElement = new ComponentElement() ;
						componentElement.LoadFrom(childElement) ;
						Components.Add(componentElement);
						break;
					case "embedded" :
						EmbeddedElement embeddedElement = new EmbeddedElement() ;
						embeddedElement.LoadFrom(childElement) ;
						Embeddeds.Add(embeddedElement);
						break;
					case "freeStyle" :
						FreeStyleElement freeStyleElement = new FreeStyleElement() ;
						freeStyleElement.LoadFrom(childElement) ;
						FreeStyles.Add(freeStyleElement);
						break;
					case "rectangle" :
						RectangleElement rectangleElement = new RectangleElement() ;
						rectangleElement.LoadFrom(childElement) ;
						Rectangles.Add(rectangleElement);
						break;
					case "regions" :
						RegionsElement regionsElement = new RegionsElement() ;
						regionsElement.LoadFrom(childElement) ;
						Regions.Add(regionsElement);
						break;
					// The documentation node is a container: each of its children becomes one
					// content item, whatever that child is named.
					case "documentation" :
						foreach (PatternInstanceElement contentElement in childElement.Children)
						{
							DocumentationContentElement documentationContentElement = new DocumentationContentElement() ;
							documentationContentElement.LoadFrom(contentElement) ;
							Documentation.Add(documentationContentElement) ;
						}
						break;
				}
			}
		}

		/// <summary>
		/// Writes this region into a pattern instance element of type "Region". It clears the
		/// element, writes non-default attributes, then adds one child element per collection item
		/// in a fixed order: columns, component, embedded, freeStyle, rectangle, regions,
		/// documentation.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			//Validar el tipo del elemento.
			if (element.Type != "Region")
			{
				string msg = string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName,"Region");
				throw new PatternInstanceException(msg) ;
			}
			
			element.Initialize() ;
			// The serializing marker is set silently before the writes and reset silently at the
			// end of the method.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing",true) ;
			
			// A region built with new RegionElement("West") whose only other change is Size = 250
			// ends up with just the name and size attributes. Every other setting still has its
			// default flag set and is skipped.
			SaveAttribute(element, "name", m_Name, m_IsNameDefault);
			
			SaveAttribute(element, "split", m_Split, m_IsSplitDefault);
			
			SaveAttribute(element, "autoScroll", m_AutoScroll, m_IsAutoScrollDefault);
			
			SaveAttribute(element, "margins", m_Margins, m_IsMarginsDefault);
			
			SaveAttribute(element, "border", m_Border, m_IsBorderDefault);
			
			SaveAttribute(element, "layout", m_Layout, m_IsLayoutDefault);
			
			SaveAttribute(element, "dragDropMode", m_DragDropMode, m_IsDragDropModeDefault);
			
			SaveAttribute(element, "titleBar", m_TitleBar, m_IsTitleBarDefault);
			
			SaveAttribute(element, "title", m_Title, m_IsTitleDefault);
			
			SaveAttribute(element, "size", m_Size, m_IsSizeDefault);
			
			SaveAttribute(element, "minSize", m_MinSize, m_IsMinSizeDefault);
			
			SaveAttribute(element, "maxSize", m_MaxSize, m_IsMaxSizeDefault);
			
			SaveAttribute(element, "collapsible", m_Collapsible, m_IsCollapsibleDefault);
			
			SaveAttribute(element, "collapsed", m_Collapsed, m_IsCollapsedDefault);
			
			SaveAttribute(element, "floatable", m_Floatable, m_IsFloatableDefault);
			
			SaveAttribute(element, "animate", m_Animate, m_IsAnimateDefault);
			
			SaveAttribute(element, "duration", m_Duration, m_IsDurationDefault);

			
			if (m_Columns != null)
			{
				foreach (ColumnsElement columnsElement in Columns)
				{
					PatternInstanceElement columnsPatternInstanceElement = element.Children.AddNewElement("columns");
					columnsElement.SaveTo(columnsPatternInstanceElement);
				}
			}
			if (m_Components != null)
			{
				foreach (ComponentElement componentElement in Components)
				{
					PatternInstanceElement componentPatternInstanceElement = element.Children.AddNewElement("component");
					componentElement.SaveTo(componentPatternInstanceElement);
				}
			}
			if (m_Embeddeds != null)
			{
				foreach (EmbeddedElement embeddedElement in Embeddeds)
				{
					PatternInstanceElement embeddedPatternInstanceElement = element.Children.AddNewElement("embedded");
					embeddedElement.SaveTo(embeddedPatternInstanceElement);
				}
			}
			if (m_FreeStyles != null)
			{
				foreach (FreeStyleElement freeStyleElement in FreeStyles)
				{
					PatternInstanceElement freeStylePatternInstanceElement = element.Children.AddNewElement("freeStyle");
					freeStyleElement.SaveTo(freeStylePatternInstanceElement);
				}
			}
			if (m_Rectangles != null)
			{
				foreach (RectangleElement rectangleElement in Rectangles)
				{
					PatternInstanceElement rectanglePatternInstanceElement = element.Children.AddNewElement("rectangle");
					rectangleElement.SaveTo(rectanglePatternInstanceElement);
				}
			}
			if (m_Regions != null)
			{
				foreach (RegionsElement regionsElement in Regions)
				{
					PatternInstanceElement regionsPatternInstanceElement = element.Children.AddNewElement("regions");
					regionsElement.SaveTo(regionsPatternInstanceElement);
				}
			}
			if (m_Documentation != null)
			{
				// The documentation node is created only when there is content, and it must exist
				// before the loop below looks it up by name. With no content the loop does not run
				// and no node is written.
				if (m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}
				foreach (DocumentationContentElement documentationContentElement in Documentation)
				{
					PatternInstanceElement contentElement = element.Children["documentation"].Children.AddNewElement("content");
					documentationContentElement.SaveTo(contentElement);
				}
			}
			// Taken after the writes so it reflects the element just filled.
			InternalPath = element.InternalPath ;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing") ;
			
		}

		/// <summary>
		/// Writes one attribute only when its flag says it was set explicitly and the value is not
		/// null; otherwise the attribute stays as element.Initialize left it. Values arrive boxed
		/// as object, so the same helper serves string, bool and int settings.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue ;
			}
		}
		#endregion

		#region Clone
		/// <summary>
		/// Deep copy: settings are copied through the setters, and each child is copied with its
		/// own Clone.
		/// </summary>
		public RegionElement Clone()
		{
			RegionElement element = new RegionElement();
			// Because every setting goes through its setter, all default flags in the copy are
			// cleared. Saving the copy therefore writes every non-null setting, including the ones
			// the source left at default.
			element.Name = Name ;
			element.Split = Split ;
			element.AutoScroll = AutoScroll ;
			element.Margins = Margins ;
			element.Border = Border ;
			element.Layout = Layout ;
			element.DragDropMode = DragDropMode ;
			element.TitleBar = TitleBar ;
			element.Title = Title ;
			element.Size = Size ;
			element.MinSize = MinSize ;
			element.MaxSize = MaxSize ;
			element.Collapsible = Collapsible ;
			element.Collapsed = Collapsed ;
			element.Floatable = Floatable ;
			element.Animate = Animate ;
			element.Duration = Duration ;

			// The copies are added through the public collections, so the ItemAdded handlers
			// reparent them to the new region. ElementName, InternalPath and Parent are not
			// copied, so the copy keeps "<Unknown>", null and null.
			foreach (ColumnsElement columnsElement in Columns)
			{
				element.Columns.Add(columnsElement.Clone()) ;
			}
			foreach (ComponentElement componentElement in Components)
			{
				element.Components.Add(componentElement.Clone()) ;
			}
			foreach (EmbeddedElement embeddedElement in Embeddeds)
			{
				element.Embeddeds.Add(embeddedElement.Clone()) ;
			}
			foreach (FreeStyleElement freeStyleElement in FreeStyles)
			{
				element.FreeStyles.Add(freeStyleElement.Clone()) ;
			}
			foreach (RectangleElement rectangleElement in Rectangles)
			{
				element.Rectangles.Add(rectangleElement.Clone()) ;
			}
			foreach (RegionsElement regionsElement in Regions)
			{
				element.Regions.Add(regionsElement.Clone()) ;
			}
			foreach (DocumentationContentElement documentationContentElement in Documentation)
			{
				element.Documentation.Add(documentationContentElement.Clone()) ;
			}

			return element;
		}

		/// <summary>
		/// Lets callers holding the interface clone without knowing the concrete type.
		/// </summary>
		IPXComposerInstanceElement IPXComposerInstanceElement.Clone()
		{
			return this.Clone() ;
		}
		#endregion

		#region GetElement
		/// <summary>
		/// Resolves a path of child segments relative to this region, and an empty path means this
		/// region. The list is consumed: each step removes the segment it used, so the caller's
		/// list is shorter afterwards.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}

			string elementName;
			int elementIndex;
			// ParseChildPath splits the segment into a child element name and an index into the
			// matching collection.
			PXComposerInstance.ParseChildPath(path[0], out elementName, out elementIndex);
			path.RemoveAt(0);

			switch (elementName)
			{
				case "columns":
					// An index outside the collection gives null rather than an exception. For
					// example, "columns" with index 2 when only two columns exist falls out of the
					// switch and returns null.
					if (m_Columns != null && elementIndex >= 0 && elementIndex < m_Columns.Count)
					{
						return m_Columns[elementIndex].GetElement(path);
					}
					break;
				case "component":
					if (m_Components != null && elementIndex >= 0 && elementIndex < m_Components.Count)
					{
						return m_Components[elementIndex].GetElement(path);
					}
					break;
				case "embedded":
					if (m_Embeddeds != null && elementIndex >= 0 && elementIndex < m_Embeddeds.Count)
					{
						return m_Embeddeds[elementIndex].GetElement(path);
					}
					break;
				case "freeStyle":
					if (m_FreeStyles != null && elementIndex >= 0 && elementIndex < m_FreeStyles.Count)
					{
						return m_FreeStyles[elementIndex].GetElement(path);
					}
					break;
				case "rectangle":
					if (m_Rectangles != null && elementIndex >= 0 && elementIndex < m_Rectangles.Count)
					{
						return m_Rectangles[elementIndex].GetElement(path);
					}
					break;
				case "regions":
					if (m_Regions != null && elementIndex >= 0 && elementIndex < m_Regions.Count)
					{
						return m_Regions[elementIndex].GetElement(path);
					}
					break;
			    // Documentation takes two segments. The first names the container, and its own
			    // index is ignored. The second must be "content" and gives the item index. With
			    // nothing after the first segment, the container itself is returned.
			    case "documentation":
					if (path.Count == 0)
					{
						return m_Documentation;
					} 
					string documentationElementName;
					int documentationElementIndex;
					PXComposerInstance.ParseChildPath(path[0], out documentationElementName, out documentationElementIndex);
					if (documentationElementName != "content" )
					{
						// A second segment other than "content" throws, naming both segments in
						// the message.
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName + "/" + documentationElementName, GetType()));
					}
					path.RemoveAt(0);
					if (m_Documentation != null && documentationElementIndex >= 0 && documentationElementIndex < m_Documentation.Count)
					{
						return m_Documentation[documentationElementIndex].GetElement(path);
					}
					break;
				// An unknown child name throws, unlike an out-of-range index, which returns null.
				default:
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName, GetType()));
			}
			return null;
		}
		#endregion

		#region ToString
		/// <summary>
		/// Formats with the current culture and the Name setting, so a freshly constructed region
		/// gives "Region North".
		/// </summary>
		public override string ToString()
		{
			return string.Format(CultureInfo.CurrentCulture, "Region {0}", Name);
		}
		#endregion
	}

}
