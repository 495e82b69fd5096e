/*
 * Holds the settings of a help related-content section: two boolean flags, Scrollable and
 * IncludeInMainContent, plus an ordered collection of help content elements. Initialize sets the
 * flags to true as defaults and creates an empty collection whose ItemAdded event links each added
 * item back to this section. LoadFrom resets the section and then reads the flags and every
 * "Content" child from a pattern instance element. SaveTo writes the flags only when they were
 * explicitly set, and adds one "Content" child element per item in order. GetElement follows an
 * indexed path into a chosen content item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Collections;

namespace SyriVia.Patterns.PXParameterRequest
{
	/// <summary>
	///  Represents the @HelpRelatedContentSection element
	/// </summary>
	public class SettingsHelpRelatedContentSectionElement : IPXParameterRequestSettingsElement
	{
		// Attributes
		protected string m_ElementName;

		// ----------- Attribute Scrollable -------
		private bool m_Scrollable;    // Backing field.
		/// <summary>
		/// True until the Scrollable setter runs or LoadFrom reads a non-default stored value;
		/// SaveTo skips the attribute while it is true.
		/// </summary>
		private bool m_IsScrollableDefault;   // Backing field.
						
		// ----------- Attribute IncludeInMainContent -------
		private bool m_IncludeInMainContent;    // Backing field.
		private bool m_IsIncludeInMainContentDefault;   // Backing field.
		
		// References
		private BaseCollection<SettingsHelpContentElement> m_Contents;
		
		/// <summary>
		/// Assigned by the owning SettingsHelpSectionsElement; Settings dereferences it, so a
		/// detached section throws NullReferenceException there.
		/// </summary>
		private SettingsHelpSectionsElement m_Parent = null;
		public SettingsHelpSectionsElement Parent { get => m_Parent; internal set => m_Parent = value; }
		IPXParameterRequestSettingsElement IPXParameterRequestSettingsElement.Parent => Parent;

		internal string ElementName { get => m_ElementName; }
		
		/// <summary>
		///  Attribute "Scrollable"
		/// </summary>
		public bool Scrollable
		{
			get { return m_Scrollable; }
			set 
			{ 
				m_Scrollable = value;
				m_IsScrollableDefault = false;
			}
		}		
		
		/// <summary>
		///  Attribute "IncludeInMainContent"
		/// </summary>
		public bool IncludeInMainContent
		{
			get { return m_IncludeInMainContent; }
			set 
			{ 
				m_IncludeInMainContent = value;
				m_IsIncludeInMainContentDefault = false;
			}
		}		
		
		/// <summary>
		/// Exposed as the collection itself, so items added directly through it also get their
		/// Parent set by the ItemAdded handler.
		/// </summary>
		public IBaseCollection<SettingsHelpContentElement> Contents
		{
			get
			{
				return m_Contents;
			}
		}
		
		/// <summary>
		/// Creates an empty content element, appends it last, and returns it for the caller to
		/// fill; its Parent is already set by the time this returns.
		/// </summary>
		public SettingsHelpContentElement AddHelpContent()
		{
			SettingsHelpContentElement res = new SettingsHelpContentElement();
			m_Contents.Add(res);
			return res;
		}
		
		/// <summary>
		/// The only place content items get their Parent, which they need to reach Settings.
		/// </summary>
		private void Contents_ItemAdded(object sender, CollectionItemEventArgs<SettingsHelpContentElement> e)
		{
			e.Data.Parent = this;
		}
		
		public SettingsHelpRelatedContentSectionElement()
		{
			Initialize();
		}
				
		private string m_InternalPath;		
		/// <summary>
		/// The semantic path  from top-level object to this.  
		/// </summary>	
		public string InternalPath { get => m_InternalPath; internal set => m_InternalPath = value; }
		
		public void Initialize()
		{	
			m_ElementName = "<Unknown>";			
			m_Scrollable = true;
			m_IsScrollableDefault = true;
			m_IncludeInMainContent = true;
			m_IsIncludeInMainContentDefault = true;
			
			// Initialize builds a new collection and subscribes again, so any items held before a
			// reload are dropped rather than merged.
			m_Contents = new BaseCollection<SettingsHelpContentElement>();
			m_Contents.ItemAdded += new EventHandler<CollectionItemEventArgs<SettingsHelpContentElement>>(Contents_ItemAdded);
		}
		
		public PXParameterRequestSettings Settings
		{
			get
			{
				return ((IPXParameterRequestSettingsElement)Parent).Settings;
			}
		}
		
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			if (element == null)
				throw new System.ArgumentNullException("element");
			if (element.Type != "HelpRelatedContentSection")
				throw new PatternInstanceException(
					string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName,
					"HelpRelatedContentSection"));
			// Runs before the attributes are read so a reload starts from defaults and an empty
			// Contents.
			Initialize();
			
			m_ElementName = element.Name;
			
			m_Scrollable = element.Attributes.GetPropertyValue<bool>("Scrollable");
			m_IsScrollableDefault = element.Attributes.IsPropertyDefault("Scrollable");
			
			m_IncludeInMainContent = element.Attributes.GetPropertyValue<bool>("IncludeInMainContent");
			m_IsIncludeInMainContentDefault = element.Attributes.IsPropertyDefault("IncludeInMainContent");
						
			// Children are appended in document order, so the index used by GetElement matches
			// their position in the stored element; children with other names are skipped.
			foreach (PatternInstanceElement child in element.Children)
			{
				switch (child.Name)
				{
					case "Content":
						SettingsHelpContentElement childSettingsHelpContentElement = new SettingsHelpContentElement();
						childSettingsHelpContentElement.LoadFrom(child);
						Contents.Add(childSettingsHelpContentElement);
						break;
				}
			}				
		}
		
		/// <summary>
		/// Contents are emitted through AddNewElement, producing one new child per item; for
		/// example, three items yield three "Content" children in the same order.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new System.ArgumentNullException("element");
			if (element.Type != "HelpRelatedContentSection")
				throw new PatternInstanceException(
					string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName,
					"HelpRelatedContentSection"));
			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			
			SaveAttribute(element, "Scrollable", m_Scrollable, m_IsScrollableDefault);
			
			SaveAttribute(element, "IncludeInMainContent", m_IncludeInMainContent, m_IsIncludeInMainContentDefault);
			
			if (m_Contents != null)
			{
				PatternInstanceElement childElement;
				foreach (SettingsHelpContentElement contentsSettingsHelpContentElement in Contents)
				{
					childElement = element.Children.AddNewElement("Content");
					contentsSettingsHelpContentElement.SaveTo(childElement);
				}
			}
			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		
		/// <summary>
		/// Values are written only when they were explicitly set and are non-null; a flag still at
		/// its default leaves the element's own default in place.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
				element.Attributes[attName] = attValue;
		}
		
		/// <summary>
		/// Flags are copied through their setters, and each content item is cloned into the new
		/// collection, where the handler re-parents it to the clone.
		/// </summary>
		public SettingsHelpRelatedContentSectionElement Clone()
		{
			SettingsHelpRelatedContentSectionElement clone = new SettingsHelpRelatedContentSectionElement();
			
			clone.Scrollable = this.Scrollable;
			
			clone.IncludeInMainContent = this.IncludeInMainContent;
			
			foreach (SettingsHelpContentElement elm in this.Contents)
			{				
				clone.Contents.Add(elm.Clone());
			}
			
			return clone; 
		}

		IPXParameterRequestSettingsElement IPXParameterRequestSettingsElement.Clone() => Clone();
		
		/// <summary>
		/// Returns this section for an empty path; otherwise it removes the first segment from the
		/// caller's list and descends.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			string elementName;
			int index;
						
			if (path.Count == 0)
				return this;
			
			// a child of this level
			PXParameterRequestSettings.ParseChildPath(path[0], out elementName, out index);
			path.RemoveAt(0);

			switch (elementName)
			{
				case "Content":
					// For example, with two items an index of 1 selects the second and an index of
					// 2 returns null; an unknown child name throws instead.
					if (Contents != null && index >= 0 && index < Contents.Count)
						return Contents[index].GetElement(path);
					return null;
			}
			
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName, GetType()));
		}
		
		public override string ToString()
		{
			// Shows ElementName, which stays "<Unknown>" until LoadFrom copies the element's name.
			return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}", ElementName);
		}
	}
}
