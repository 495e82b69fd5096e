/*
 * Holds the width, height, tab list and documentation of a filter-tabs node, and converts it to
 * and from a PatternInstanceElement of type "FilterTabs". LoadFrom resets the object through
 * Initialize, reads the attributes and builds the child tab and documentation-content objects.
 * SaveTo writes only the attributes that were set explicitly, then one child per tab and per
 * content. Width and height each pair with a default flag that their setters clear. GetElement
 * walks a list of path segments down to a nested tab or content node.
 */
using System;
using Artech.Common.Collections;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using System.Collections.Generic;
using Artech.Common.Properties;

namespace SyriVia.Patterns.PXWorkWith
{
	public class FilterTabsElement : IPXWorkWithInstanceElement
	{
		#region Members
		
		protected string m_ElementName;
		private string m_Width;
		/// <summary>
		/// Stays true until Width is assigned or LoadFrom reads a non-default "width"; while true,
		/// SaveAttribute leaves the attribute out.
		/// </summary>
		private bool m_IsWidthDefault;
		private string m_Height;
		private bool m_IsHeightDefault;
		private BaseCollection<FilterTabElement> m_Tabs;
		private DocumentationElement m_Documentation;
		private FilterLayoutElement m_Parent;
		private string m_InternalPath;
		
		#endregion
		
		#region Constructors
		
		public FilterTabsElement()
		{
			this.Initialize();
		}
		
		#endregion
		
		#region Methods

		/// <summary>
		/// Initialize this instance
		/// </summary>
		[BusinessPublicAPIDescription("WINDOWSTUDIO_FW_DESCRIPTIONINITIALIZE", Scope=BusinessPublicAPIScope.File | BusinessPublicAPIScope.PublicApi)]
		public void Initialize()
		{
			// Placeholder name, kept until LoadFrom copies element.Name.
			this.m_ElementName = "<Unknown>";
			
			this.m_Width = "";
			this.m_IsWidthDefault = true;
			this.m_Height = "";
			this.m_IsHeightDefault = true;
			// Each call replaces the tab and documentation containers, so earlier children are
			// dropped rather than kept.
			this.m_Tabs = new BaseCollection<FilterTabElement>();
			// Every tab added to this collection, including those added in LoadFrom, Clone and
			// AddFilterTab, gets its Parent set to this object by the handler.
			this.m_Tabs.ItemAdded += new EventHandler<Artech.Common.Collections.CollectionItemEventArgs<FilterTabElement>>(this.Tabs_ItemAdded);
			this.m_Documentation = new DocumentationElement();
			this.m_Documentation.Parent = this;
			this.m_Documentation.ElementName = "documentation";
		}
		
		/// <summary>
		/// Gives the related WorkWith Instance.
		/// </summary>
		[BusinessPublicAPIDescription("WINDOWSTUDIO_FW_DESCRIPTIONINSTANCE", Scope=BusinessPublicAPIScope.File | BusinessPublicAPIScope.PublicApi)]
		public PXWorkWithInstance Instance
		{
			[LocalizableDescription("WINDOWSTUDIO_FW_DESCRIPTIONINSTANCE")]
			get
			{
				// Resolves the instance through the parent chain, so it needs Parent to be set;
				// with a null parent the member access throws NullReferenceException.
				return ((IPXWorkWithInstanceElement)this.Parent).Instance;
			}
		}
		
		/// <summary>
		/// Gives the parent <see cref="FilterLayoutElement"/> for this object.
		/// </summary>
		[BusinessPublicAPIDescription("WINDOWSTUDIO_FW_DESCRIPTIONPARENT", Scope=BusinessPublicAPIScope.File | BusinessPublicAPIScope.PublicApi)]
		public FilterLayoutElement Parent
		{
			[LocalizableDescription("WINDOWSTUDIO_FW_DESCRIPTIONPARENT")]
			get
			{
				return this.m_Parent;
			}
				
			internal set
			{
				this.m_Parent = value;
			}
		}
		/// <summary>
		/// Explicit interface member exposing the typed parent to code that only sees the
		/// interface.
		/// </summary>
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
        {
			get
			{
				return Parent;
			}
      	}
		/// <summary>
		/// Gives the name of the element
		/// </summary>
		internal string ElementName
		{
			get
			{
				return this.m_ElementName;
			}
		}
		
		/// <summary>
		/// Gets or sets the Width of the FilterTabs.
		/// </summary>
		[BusinessPublicAPIDescription("", Scope=BusinessPublicAPIScope.File | BusinessPublicAPIScope.PublicApi)]
		public string Width
		{
			[LocalizableDescription("WINDOWSTUDIO_PATTERNS_DESCRIPTIONFILTERTABSWIDTH")]
			get
			{
				return this.m_Width;
			}
		
			set
			{
				this.m_Width = value;
				// Any assignment, even of an empty string, marks the width as explicit, so SaveTo
				// will write it.
				this.m_IsWidthDefault = false;
			}
		}
		
		/// <summary>
		/// Gets or sets the Height of the FilterTabs.
		/// </summary>
		[BusinessPublicAPIDescription("", Scope=BusinessPublicAPIScope.File | BusinessPublicAPIScope.PublicApi)]
		public string Height
		{
			[LocalizableDescription("WINDOWSTUDIO_PATTERNS_DESCRIPTIONFILTERTABSHEIGHT")]
			get
			{
				return this.m_Height;
			}
		
			set
			{
				this.m_Height = value;
				this.m_IsHeightDefault = false;
			}
		}
		
		/// <summary>
		/// Gets the list of Tab nodes.
		/// </summary>
		[BusinessPublicAPIDescription("", Scope=BusinessPublicAPIScope.File | BusinessPublicAPIScope.PublicApi)]
		public Artech.Common.Collections.IBaseCollection<FilterTabElement> Tabs
		{
			[LocalizableDescription("WINDOWSTUDIO_PATTERNS_DESCRIPTIONTABS")]
			get
			{
				return this.m_Tabs;
			}
		}
		
		/// <summary>
		/// Gets a collection of contents.
		/// </summary>
		[BusinessPublicAPIDescription("WINDOWSTUDIO_FW_DESCRIPTIONDOCUMENTATION", Scope=BusinessPublicAPIScope.File | BusinessPublicAPIScope.PublicApi)]
		public DocumentationElement Documentation
		{
			[LocalizableDescription("WINDOWSTUDIO_FW_DESCRIPTIONDOCUMENTATION")]
			get
			{
				return this.m_Documentation;
			}
		}
		
		/// <summary>
		/// Adds a new FilterTab node.
		/// </summary>
		[BusinessPublicAPIDescription("", Scope=BusinessPublicAPIScope.File | BusinessPublicAPIScope.PublicApi)]
		public FilterTabElement AddFilterTab()
		{
			FilterTabElement ret = new FilterTabElement();
			// Adding raises ItemAdded, so the returned tab already has this object as its Parent.
			this.m_Tabs.Add(ret);
			return ret;
		}
		
		private void Tabs_ItemAdded(object sender, Artech.Common.Collections.CollectionItemEventArgs<FilterTabElement> e)
		{
			e.Data.Parent = this;
		}
		
		/// <summary>
		/// Adds a new DocumentationContent node.
		/// </summary>
		[BusinessPublicAPIDescription("WINDOWSTUDIO_FW_DESCRIPTIONDOCUMENTATIONCONTENT", Scope=BusinessPublicAPIScope.File | BusinessPublicAPIScope.PublicApi)]
		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement ret = new DocumentationContentElement();
			this.m_Documentation.Add(ret);
			return ret;
		}
		
		/// <summary>
		/// Gets the internal path of this element.
		/// </summary>
		[BusinessPublicAPIDescription("WINDOWSTUDIO_FW_DESCRIPTIONINTERNALPATH", Scope=BusinessPublicAPIScope.File | BusinessPublicAPIScope.PublicApi)]
		public string InternalPath
		{
			[LocalizableDescription("WINDOWSTUDIO_FW_DESCRIPTIONINTERNALPATH")]
			get
			{
				return this.m_InternalPath;
			}
		
			internal set
			{
				this.m_InternalPath = value;
			}
		}
		
		internal void LoadFrom(PatternInstanceElement element)
		{
			#region Checks
			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "FilterTabs")
				throw new PatternInstanceException(
					string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "FilterTabs"));
			#endregion
			InternalPath = element.InternalPath;
			// Runs after InternalPath is set, which Initialize does not touch; it clears previous
			// tabs and documentation so that loading twice does not accumulate children.
			this.Initialize();
			this.m_ElementName = element.Name;
			// The value and its default flag are read separately, so a default width still loads
			// its value but stays unmarked and is not written back.
			this.m_Width = element.Attributes.GetPropertyValue<string>("width");
			this.m_IsWidthDefault = element.Attributes.IsPropertyDefault("width");
			this.m_Height = element.Attributes.GetPropertyValue<string>("height");
			this.m_IsHeightDefault = element.Attributes.IsPropertyDefault("height");
			foreach (PatternInstanceElement child in element.Children)
			{
				// Children with names other than "tab" and "documentation" are skipped; every
				// child of a documentation node is loaded as content, whatever its name.
				switch (child.Name)
				{
					case "tab":
						FilterTabElement tab = new FilterTabElement();
						tab.LoadFrom(child);
						this.Tabs.Add(tab);
						break;
					case "documentation":
					foreach (PatternInstanceElement documentation in child.Children)
					{
						DocumentationContentElement documentationContent = new DocumentationContentElement();
						documentationContent.LoadFrom(documentation);
						this.Documentation.Add(documentationContent);
					}
						break;
				}
			}
		}

		internal void SaveTo(PatternInstanceElement element)
		{
			#region Checks
			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "FilterTabs")
				throw new PatternInstanceException(
					string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "FilterTabs"));
			#endregion
			element.Initialize();
			// Set silently for the duration of the save and reset at the end of this method.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			SaveAttribute(element, "width", this.m_Width, this.m_IsWidthDefault);
			SaveAttribute(element, "height", this.m_Height, this.m_IsHeightDefault);
			
			if (m_Tabs != null)
			{
				foreach (FilterTabElement newchild in this.Tabs)
				{
					PatternInstanceElement child = element.Children.AddNewElement("tab");
					newchild.SaveTo(child);
				}
			}
			if (m_Documentation != null)
			{
				// The "documentation" node is created only when there is content; the lookup by
				// name in the loop below relies on this, since with zero items the loop does not
				// run.
				if (m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}
				foreach (DocumentationContentElement documentationContent in Documentation)
				{
					PatternInstanceElement documentationContentPart = element.Children["documentation"].Children.AddNewElement("content");
					documentationContent.SaveTo(documentationContentPart);
				}
			}
			// The path is taken from the element after it has been written.
			InternalPath = element.InternalPath;
      element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			// Example: a Width never assigned keeps its flag true and is skipped; Width set to ""
			// is written as ""; a null value is never written.
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}	
		
		/// <summary>
		/// Clones this instance
		/// </summary>
		[BusinessPublicAPIDescription("WINDOWSTUDIO_FW_DESCRIPTIONCLONE", Scope=BusinessPublicAPIScope.File | BusinessPublicAPIScope.PublicApi)]
		public FilterTabsElement Clone()
		{
			// Uses the setters, so the copy marks width and height as explicit even if the source
			// had them as defaults; ElementName, InternalPath and Parent are not copied.
			FilterTabsElement ret = new FilterTabsElement();
			ret.Width = this.Width;
			ret.Height = this.Height;
			foreach (FilterTabElement tab in this.Tabs)
			{
				ret.Tabs.Add(tab.Clone());
			}
			foreach (DocumentationContentElement doc in this.Documentation)
			{
				ret.Documentation.Add(doc.Clone());
			}
			return ret;
		}
      
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
		  return Clone();
		}
		
		/// <summary>
		/// Consumes the caller's list in place: each level removes the segments it handles before
		/// passing the rest down, so the list is shorter after the call.
		/// </summary>
		internal object GetElement(List<string> path)
		{			
			if (path.Count == 0)
				return this;
				
			string childName; int childIndex;
			PXWorkWithInstance.ParseChildPath(path[0], out childName, out childIndex);
			path.RemoveAt(0);
			// An index outside the tab or content range returns null, while an unknown segment
			// name throws PatternInstanceException.
			switch (childName)
			{
				case "tab":
			if (Tabs != null && childIndex >= 0 && childIndex < Tabs.Count)
				return Tabs[childIndex].GetElement(path);
				else
            return null;
				case "documentation":
			// A path ending at "documentation" returns the whole documentation container;
			// otherwise the next segment must be "content" and is removed before indexing.
			if (path.Count == 0)
				return Documentation;
				string documentationChildName; int documentationChildIndex;
				PXWorkWithInstance.ParseChildPath(path[0], out documentationChildName, out documentationChildIndex);
				if (documentationChildName != "content")
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName + "/" + documentationChildName, this.GetType()));
				path.RemoveAt(0);
				if (Documentation != null && documentationChildIndex >= 0 && documentationChildIndex < Documentation.Count)
					return Documentation[documentationChildIndex].GetElement(path);
				else
					return null;
			}
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, this.GetType()));
		}
		#endregion
		
		#region Implicit or explicit overrides

		/// <summary>
		/// Gives a <see cref="String"/> that represents this object.
		/// </summary>
		public override string ToString()
		{
			// A fixed label, independent of ElementName or the tab count.
			return "Tabs";
		}
		
		#endregion
	}
}
