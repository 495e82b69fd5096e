using System;
using System.Collections.Generic;

using Artech.Common.Properties;
using Artech.Common.Diagnostics;
using Artech.Common.Helpers;
using Artech.Common.Collections;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXParameterRequest
{
	public class TabsElement : IPXParameterRequestInstanceElement
	{
		#region Class_Members
	
		/// <summary>
		/// Stays "&lt;Unknown&gt;" until LoadFrom copies the name of the source element.
		/// </summary>
		protected string                               m_ElementName;
		
		private string                                 m_ImagePosition;
		private bool                                   m_IsImagePositionDefault;

		private string                                 m_Width;
		private bool                                   m_IsWidthDefault;

		private string                                 m_Height;
		private bool                                   m_IsHeightDefault;

		private BaseCollection<TabElement>             m_Tabs;
	
		private DocumentationElement                   m_Documentation;
		
		private LayoutElement                          m_Parent;
		
		private string                                 m_InternalPath;
		
		#endregion
		#region Constructor / Initialization

		//-----------------------------------------------------------------------------
		public TabsElement()
		{
			Initialize();
		}

		//-----------------------------------------------------------------------------
		public void Initialize()
		{
			// Init private members.
			this.m_ElementName                              = "<Unknown>";
			
			// Matches ImagePositionValue.AboveText. Width and Height start empty, and since all
			// three are flagged as default none of them are saved until set.
			this.m_ImagePosition                            = "Above Text";
			this.m_IsImagePositionDefault                   = true;
	
			this.m_Width                                    = "";
			this.m_IsWidthDefault                           = true;

			this.m_Height                                   = "";
			this.m_IsHeightDefault                          = true;
			
			this.m_Tabs                                     = new BaseCollection<TabElement>();
			// Every tab added through the collection, including those added by LoadFrom and Clone,
			// is re-parented to this element by Tabs_ItemAdded.
			m_Tabs.ItemAdded += Tabs_ItemAdded;
			
			this.m_Documentation                            = new DocumentationElement();
			// The documentation element always exists and is named "documentation", which
			// LoadFrom, SaveTo and GetElement rely on.
			this.m_Documentation.Parent                     = this;
			this.m_Documentation.ElementName                = "documentation";

		}


		#endregion
		#region Public Properties

		//---------------------------------------------------
		// Access to instance.
		public PXParameterRequestInstance Instance
		{
			// Casts the parent and reads its instance, so this throws if no parent has been set;
			// only internal code assigns Parent.
			get { return ((IPXParameterRequestInstanceElement)this.Parent).Instance; }
		}

		
		//---------------------------------------------------
		// Access to parent element (ParameterRequestElement or other LayoutElement).
		public LayoutElement Parent
		{
			get { return this.m_Parent; }
			internal set { this.m_Parent = value; }
		}


		//---------------------------------------------------
		// Access to parent element (IPXParameterRequestInstanceElement interface implementation).
		IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Parent
		{
			get { return this.Parent; }
		} 
		
		//---------------------------------------------------
		// Access to element name (needed for generic code).
		internal string ElementName
		{
			get { return this.m_ElementName; }
		}

		//---------------------------------------------------
		// Definitions for property 'ImagePosition'.

		
		/// <summary>
		/// Constants for property 'ImagePosition',
		/// containing values defined by the pattern metadata.
		/// </summary>
		public static class ImagePositionValue
		{		
			/// <summary>
			/// These strings must match the values stored in instance data exactly, because
			/// ImagePosition holds them as plain strings.
			/// </summary>
			public const string AboveText                     = "Above Text";
			public const string BelowText                     = "Below Text";
			public const string BeforeText                    = "Before Text";
			public const string AfterText                     = "After Text";
			public const string BehindText                    = "Behind Text";
		}
		

		/// <summary>
		/// Strongly-typed property to access the value of Pattern property 'ImagePosition' in a simple manner.
		/// Contains all values as defined in the Pattern's metadata.
		/// </summary>
		public string ImagePosition
		{
			get
			{
				
				return this.m_ImagePosition;
			}
		
			
			set
			{
				this.m_ImagePosition = value;
				// Any assignment, even of the default value, marks the property as explicitly set,
				// so SaveTo writes it.
				this.m_IsImagePositionDefault = false;
			}
			
		}
		//---------------------------------------------------
		// Definitions for property 'Width'.

		
		/// <summary>
		/// Strongly-typed property to access the value of Pattern property 'Width' in a simple manner.
		/// Contains all values as defined in the Pattern's metadata.
		/// </summary>
		public string Width
		{
			get
			{
				
				return this.m_Width;
			}
		
			
			set
			{
				this.m_Width = value;
				this.m_IsWidthDefault = false;
			}
			
		}
		//---------------------------------------------------
		// Definitions for property 'Height'.

		
		/// <summary>
		/// Strongly-typed property to access the value of Pattern property 'Height' in a simple manner.
		/// Contains all values as defined in the Pattern's metadata.
		/// </summary>
		public string Height
		{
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
		//---------------------------------------------------
		// Definitions for element 'TabElement'.

		
		/// <summary>
		/// Strongly-typed property to access the value of Pattern element 'TabElement' in a simple manner.
		/// Access instances using the operator [] with the element name.
		/// </summary>
		public IBaseCollection<TabElement> Tabs
		{
			get { return this.m_Tabs; }
			
		}
		//---------------------------------------------------
		// Definitions for element 'DocumentationElement'.
		
	
		/// <summary>
		/// Strongly-typed property to access the value of Pattern element 'DocumentationElement' in a simple manner.
		/// Access instances using the property Count, indexing operator [] or enumerator.
		/// </summary>
		/// <remarks>
		/// This element is always present in an instance, because it is named as in the 
		/// Pattern's source metadata['documentation'].
		/// </remarks>
		public DocumentationElement Documentation
		{
			get 
			{ 
				return this.m_Documentation; 
			}
		}

		#endregion
		#region Public Methods
		
		/// <summary>
		/// Adds a child element of type 'Tab', described in the Pattern
		/// with the name 'tab', to the collection.Tab<para></para>Tab.
		/// </summary>
		/// <returns>A new instance of PatternInstanceElement of type 'TabElement'.</returns>
		public TabElement AddTab()
		{
			TabElement l_NewChild = new TabElement();
			m_Tabs.Add(l_NewChild);
			return l_NewChild;
		}
		
		/// <summary>
		/// Runs for each item added to m_Tabs, so the parent link holds however a tab gets added.
		/// </summary>
		private void Tabs_ItemAdded(object sender, CollectionItemEventArgs<TabElement> e)
		{
			 // Sets the back-reference that Instance and the interface Parent depend on.
			 e.Data.Parent = this;
		}
		
		
		/// <summary>
		/// Adds a child element of type 'DocumentationContent', described in the Pattern
		/// with the name 'DocumentationElement'.
		/// </summary>
		/// <returns>A new instance of PatternInstanceElement of type 'DocumentationContentElement'.</returns>
		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement l_NewChild = new DocumentationContentElement();
			this.m_Documentation.Add(l_NewChild);
			return l_NewChild;
		}
		
		
		
		//---------------------------------------------------
		// Internal path of the element in the document.
		
		/// <summary>
		/// Internal path of the element in the document in which it was serialized, if any.
		/// Can be used to ensure that the instance originated from a document,
		/// such as when copying and pasting.
		/// </summary>
		public string InternalPath
		{
			get { return this.m_InternalPath; }
			internal set { this.m_InternalPath = value; }
		}

		#endregion
		#region Private Methods

		//-----------------------------------------------------------------------------
		// Populates the element from an actual XML data.
		internal void LoadFrom(PatternInstanceElement element)
		{
			if (element == null) { throw new ArgumentNullException("element"); }
			
			// The path is copied from the source element so a pasted copy can be traced to where
			// it was loaded from.
			InternalPath = element.InternalPath;
			
			// Only elements of type "Tabs" are accepted. Any other type is rejected here, before
			// this element's members are reset by Initialize.
			if (element.Type != "Tabs")
			{
				throw new PatternInstanceException(
					String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", 
						this.GetType().FullName, "Tabs"));
			}
		
			// Set all members to default values.
			this.Initialize();

			// Set the element name.
			this.m_ElementName = element.Name;

			// Load attribute 'imagePosition'.
			this.m_ImagePosition = element.Attributes.GetPropertyValue<System.String>("imagePosition");
			// The default flags come from the instance data, so values still at the pattern
			// default are not written back by SaveTo.
			m_IsImagePositionDefault = element.Attributes.IsPropertyDefault("imagePosition");
		
			// Load attribute 'width'.
			this.m_Width = element.Attributes.GetPropertyValue<System.String>("width");
			m_IsWidthDefault = element.Attributes.IsPropertyDefault("width");
		
			// Load attribute 'height'.
			this.m_Height = element.Attributes.GetPropertyValue<System.String>("height");
			m_IsHeightDefault = element.Attributes.IsPropertyDefault("height");
		
			// Load child elements.
			
			foreach (PatternInstanceElement childElement in element.Children)
			{
				// Children named other than "tab" or "documentation" are skipped without error.
				switch(childElement.Name)
				{
				
					case "tab":
						TabElement tabElement = new TabElement();
						tabElement.LoadFrom(childElement);
						this.Tabs.Add(tabElement);
						break;
		
					case "documentation":
						foreach (PatternInstanceElement child in childElement.Children)
						{
							DocumentationContentElement componentElement = new DocumentationContentElement();
							componentElement.LoadFrom(child);
							this.Documentation.Add(componentElement);
						}
						break;
		
				}
			}
		
		}
		

		//-----------------------------------------------------------------------------
		// Saves the element to an actual XML data.
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null) { throw new ArgumentNullException("element"); }
			if (element.Type != "Tabs")
			{
				throw new PatternInstanceException(
					String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", 
						this.GetType().FullName, "Tabs"));
			}

			// Clear all element's attributes and child nodes.
			element.Initialize();
			
			// This flag stays set while attributes and children are written and is reset at the
			// end of SaveTo.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			// Save properties.
			SaveAttribute(element, "imagePosition", m_ImagePosition, m_IsImagePositionDefault);
		
			SaveAttribute(element, "width", m_Width, m_IsWidthDefault);
		
			SaveAttribute(element, "height", m_Height, m_IsHeightDefault);
		
			// Save child elements.
			
			if (this.m_Tabs != null)
			{
				foreach (TabElement component in this.Tabs)
				{
					PatternInstanceElement child = element.Children.AddNewElement("tab");
					component.SaveTo(child);
				}
			}
			
			if (this.m_Documentation != null)
			{
				// The "documentation" node is created only when there is content. With no content
				// the loop below never runs, so it never looks up a node that was not created.
				if (this.m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}
				foreach (DocumentationContentElement component in this.Documentation)
				{
					// Looks the "documentation" node up by name on each pass and adds one
					// "content" child per item.
					PatternInstanceElement child = element.Children["documentation"].Children.AddNewElement("content");
					component.SaveTo(child);
				}
			}
			
			// Refreshed after saving so the path matches the node just written.
			InternalPath = element.InternalPath;

			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

			
		//-----------------------------------------------------------------------------
		// Save an attribute to the XML data.
		private void SaveAttribute(PatternInstanceElement element, 
			 string attName, object attValue, bool isAttDefault)
		{
			// Do not save if the attribute value is the default from the Pattern.
			if (!isAttDefault && attValue != null)
			{
				// Attributes that are default or null are left out, so after element.Initialize
				// they fall back to the pattern default.
				element.Attributes[attName] = attValue;
			}
		}
			
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Clones an element of this type.
		/// </summary>
		/// <returns>The cloned element.</returns>
		public TabsElement Clone()
		{
			// The clone is filled through the public setters, so its three properties count as
			// explicitly set even where the source kept defaults. The clone starts with no parent,
			// no internal path and the "<Unknown>" name.
			TabsElement TabsClone = new TabsElement();
			
			TabsClone.ImagePosition = this.ImagePosition;
			TabsClone.Width = this.Width;
			TabsClone.Height = this.Height;
			
			foreach (TabElement component in this.Tabs)
			{
				TabsClone.Tabs.Add(component.Clone());
			}
			
			foreach (DocumentationContentElement component in this.Documentation)
			{
				TabsClone.Documentation.Add(component.Clone());
			}
			
			return TabsClone;
		}
		
		IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Clone()
		{
			return Clone();
		}
		
		// ------------------------------------------------------------------------
		internal object GetElement(List<string> path)
		{
			// The path list is consumed in place: each level removes its first segment, so the
			// caller's list is empty or shortened afterwards.
			if (path.Count == 0)
			{
				// Found element.
				return this;
			}
			
			string elementName;
			int elementIndex;
			// Splits a segment into a child name and a zero-based index.
			PXParameterRequestInstance.ParseChildPath(path[0], out elementName, out elementIndex);
			path.RemoveAt(0);
			
			switch(elementName)
			{
		
				case "tab":
					// An index out of range gives null rather than an exception. Only an unknown
					// child name throws.
					if (this.Tabs != null && elementIndex >= 0 && elementIndex < this.Tabs.Count)
					{
						return this.Tabs[elementIndex].GetElement(path);
					}
					return null;
				
				case "documentation":
					// A bare "documentation" segment resolves to the documentation element itself.
					if (path.Count == 0)
					{
						return Documentation;
					}
					string compElementName;
					int compElementIndex;
					PXParameterRequestInstance.ParseChildPath(path[0], out compElementName, out compElementIndex);
					// Below "documentation" the only valid child name is "content".
					if (compElementName != "content")
					{
						throw new PatternInstanceException(
							String.Format("Child '{0}' not found in '{1}'.", elementName + "/" + compElementName, GetType())
							);
					}
					path.RemoveAt(0);
					if (this.Documentation != null && compElementIndex >= 0 && compElementIndex < this.Documentation.Count)
					{
						return Documentation[compElementIndex].GetElement(path);
					}
					return null;
				
			}

			throw new PatternInstanceException(
				String.Format("Child '{0}' not found in '{1}'.", elementName, GetType()));
		}
		
		// ------------------------------------------------------------------------
		///<summary>
		/// Overrides the existing .ToString() method, so that the PatternInstanceElement object prints the element name.
		///</summary>
		public override string ToString()
		{
			return "Tabs";
		}
		
		#endregion
	
	}	// End of class 'TabsElement'

}	// End of namespace 'SyriVia.Patterns.PXParameterRequest'
