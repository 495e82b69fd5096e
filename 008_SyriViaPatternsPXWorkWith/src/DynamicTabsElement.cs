/*
 * Holds one dynamic-tabs entry of a sections list and converts it to and from a
 * PatternInstanceElement tree of type DynamicTabs. Initialize builds the default state: a section,
 * a name, an empty description list and an empty documentation list, each given this object as
 * parent. LoadFrom rebuilds that state from the loadCode attribute and the named children. SaveTo
 * writes it back in the order loadCode, section, name, description items, documentation contents.
 * GetElement walks path segments down the same children, Clone copies the whole subtree, and
 * Instance is resolved through the owning SectionsElement.
 */
using Artech.Common.Properties;
using System;
using System.Collections.Generic;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns;
using Artech.Common.Collections;
using SyriVia.Patterns.PXTools;

namespace SyriVia.Patterns.PXWorkWith
{	
	public class DynamicTabsElement : IPXWorkWithInstanceElement
	{
		#region Member vars

		/// <summary>
		/// Name of the element this object was loaded from; it is "&lt;Unknown&gt;" until LoadFrom
		/// runs.
		/// </summary>
		protected string m_ElementName;

		private string m_LoadCode;
		/// <summary>
		/// True while loadCode has not been set explicitly; SaveAttribute uses it to leave a
		/// default value out of the saved attributes.
		/// </summary>
		private bool m_IsLoadCodeDefault;
	

		private SectionElement m_Section;
		private DynamicTabNameElement m_Name;
		private DynamicTabDescriptionElement m_Description;
		private DocumentationElement m_Documentation;
		private SectionsElement m_Parent;

		/// <summary>
		/// Copied from the source or target element by LoadFrom and SaveTo; it stays null for an
		/// object that has been neither loaded nor saved.
		/// </summary>
		private string m_InternalPath = null;

		#endregion

		/// <summary>
		/// 
		/// </summary>
		public DynamicTabsElement()
		{			
			Initialize();
		}

		/// <summary>
		/// 
		/// </summary>
		public void Initialize()
		{
			// Resets every field, so LoadFrom can call this to drop whatever an earlier load or
			// edit left behind. Section and Name start as fresh objects here, and their setters
			// refuse null, so both stay non-null for the object's life.
			m_ElementName = "<Unknown>";
			m_LoadCode = "";
			m_IsLoadCodeDefault = true;
				
			m_Section = new SectionElement();
			m_Section.Parent = this;
			m_Name = new DynamicTabNameElement();
			m_Name.Parent = this;
			m_Description = new DynamicTabDescriptionElement();
			m_Description.Parent = this;
			m_Description.ElementName = "description";
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
			
		}

		/// <summary>
		/// 
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public PXWorkWithInstance Instance {get {return ((IPXWorkWithInstanceElement)this.Parent).Instance;}}
		/// <summary>
		/// 
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public SectionsElement Parent
		{
			// Set by SectionsElement when this object is added to its item list; it is null until
			// then, and Instance needs it to be set.
			get{return m_Parent;}
			internal set {m_Parent = value;}
		}
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent {get {return Parent;}}

		internal string ElementName
		{
			get {return m_ElementName;}
		}

		#region Properties Getters/Setters
		
		/// <summary>
		/// Gets the value of the property <c>LoadCode</c>.
		/// </summary>
		public string LoadCode {get {return m_LoadCode;} set {m_LoadCode = value;m_IsLoadCodeDefault = false;}}
		/// <summary>
		/// Gets the value of the property <c>Section</c>.
		/// </summary>
		public SectionElement Section
		{
			get
			{
				return m_Section;
			}
			set
			{
				// A null section is rejected, which lets SaveTo, Clone and GetElement rely on a
				// section being present; the accepted value is given this object as parent.
				if(value == null) 
				    throw (new System.ArgumentNullException("value"));
				m_Section = value;
				m_Section.Parent = this;
			}
		}
		/// <summary>
		/// Gets the value of the property <c>Name</c>.
		/// </summary>
		public DynamicTabNameElement Name
		{
			get
			{
				return m_Name;
			}
			set
			{
				// Same rule as Section: null throws, and the new name is given this object as
				// parent.
				if(value == null) 
				    throw (new System.ArgumentNullException("value"));
				m_Name = value;
				m_Name.Parent = this;
			}
		}
		/// <summary>
		/// Gets the value of the property <c>Description</c>.
		/// </summary>
		public DynamicTabDescriptionElement Description { get { return m_Description; } }
		/// <summary>
		/// Gets the value of the property <c>Documentation</c>.
		/// </summary>
		public DocumentationElement Documentation { get { return m_Documentation; } }
		#endregion		
		#region Custom Code

		/// <summary>
		/// Creates a description item and appends it to the end of Description, then returns it for
		/// the caller to fill in. Its index in GetElement paths is therefore the Count before the
		/// call.
		/// </summary>
		public DynamicTabDescriptionItemElement AddDynamicTabDescriptionItem()
		{
			DynamicTabDescriptionItemElement item = new DynamicTabDescriptionItemElement();
		    this.m_Description.Add(item);
			return item;
		}
		#endregion


		#region Custom Code
		/// <summary>
		/// Creates an empty documentation entry at the end of Documentation and returns it for the
		/// caller to fill in.
		/// </summary>
		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement documentationContent = new DocumentationContentElement();
		    this.m_Documentation.Add(documentationContent);
			return documentationContent;
		}
		#endregion

		/// <summary>
		/// Gets or sets the internal path capabilities
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="element"></param>
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			if (element == null)
			    throw (new   System.ArgumentNullException("element"));
			// Only an element of type DynamicTabs is accepted; any other type throws before
			// Initialize discards the current state.
			if (element.Type != "DynamicTabs" )
				throw (new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "DynamicTabs")));


			// Clears the current contents so that loading twice does not append duplicate
			// description or documentation entries.
			Initialize();

			this.m_ElementName 				= element.Name;
			this.m_LoadCode      			= element.Attributes.GetPropertyValue<string>("loadCode"); 
			// Records whether loadCode was default in the source, so a later SaveTo writes it back
			// only if it was set there.
			this.m_IsLoadCodeDefault 		= element.Attributes.IsPropertyDefault("loadCode");
			
			
			// Children are matched by name, and an unrecognised name is skipped without error. A
			// repeated section or name child replaces the earlier one. Every child under
			// description or documentation is appended in source order, whatever its own name.
			foreach (PatternInstanceElement children in element.Children)
			{
				switch(children.Name)
				{
					case "section":
						SectionElement section = new SectionElement();
						section.LoadFrom(children);
						this.Section = section;
						break;
					case "name":
						DynamicTabNameElement name = new DynamicTabNameElement();
						name.LoadFrom(children);
						this.Name = name;
						break;
					case "description":
						foreach (PatternInstanceElement grandchildren in children.Children)
						{
							DynamicTabDescriptionItemElement item = new DynamicTabDescriptionItemElement();
							item.LoadFrom(grandchildren);
							this.Description.Add(item);
						}
						break;
					case "documentation":
						foreach (PatternInstanceElement grandchildren in children.Children)
						{
							DocumentationContentElement documentationContent = new DocumentationContentElement();
							documentationContent.LoadFrom(grandchildren);
							this.Documentation.Add(documentationContent);
						}
						break;
				}
			}
			
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="element"></param>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			    throw (new   System.ArgumentNullException("element"));
			if (element.Type != "DynamicTabs" )
				throw (new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "DynamicTabs")));

			// Clears the target element before writing, so saving into an element that already has
			// content replaces that content rather than merging with it.
			element.Initialize();
			// The serializing flag is set for the duration of the writes below and reset at the
			// end of this method.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing",true);
			// Writes loadCode only if it was set explicitly and is not null; see SaveAttribute.
			SaveAttribute(element, "loadCode", this.m_LoadCode, this.m_IsLoadCodeDefault);

			if(this.m_Section != null )
			{
				PatternInstanceElement section = element.Children["section"];
				m_Section.SaveTo(section);
			}
			if(this.m_Name != null )
			{
				PatternInstanceElement name = element.Children["name"];
				m_Name.SaveTo(name);
			}
			if(this.m_Description != null )
			{
				// Each description item gets its own new "item" child under description, in list
				// order, so the order from LoadFrom survives a round trip.
				foreach(DynamicTabDescriptionItemElement item in m_Description)
				{
					PatternInstanceElement subitem = element.Children["description"].Children.AddNewElement("item");
					item.SaveTo(subitem);
				}
			}
			if(m_Documentation != null )
			{
				if(m_Documentation.Count>0) // To avoid serialization of empy tags
					element.Children.AddNewElement("documentation");
				// Each entry becomes a "content" child of the documentation child added just
				// above. With zero entries the loop does nothing, and no documentation child is
				// added.
				foreach(DocumentationContentElement documentationContent in m_Documentation)
				{
					PatternInstanceElement content = element.Children["documentation"].Children.AddNewElement("content");
					documentationContent.SaveTo(content);
				}
			}
			// Takes the target element's internal path, matching what LoadFrom records.
			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="element"></param>
		/// <param name="attName"></param>
		/// <param name="attValue"></param>
		/// <param name="isAttDefault"></param>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			// Example: a freshly initialized object has LoadCode "" with the default flag true, so
			// nothing is written. After LoadCode = "x" the flag is false, and loadCode is written
			// as "x".
			if (!isAttDefault && (attValue != null))
				element.Attributes[attName] = attValue;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public DynamicTabsElement Clone()
		{
			// The copy starts from Initialize defaults, with no Parent and ElementName
			// "<Unknown>". Assigning LoadCode through the property marks it as explicitly set in
			// the copy even when it was default here. Section, Name and every list entry are
			// cloned rather than shared.
			DynamicTabsElement element = new DynamicTabsElement();
			element.LoadCode = this.LoadCode;
			element.Section = this.Section.Clone();
			element.Name = this.Name.Clone();
			foreach(DynamicTabDescriptionItemElement item in this.Description)
				element.Description.Add(item.Clone());
			foreach(DocumentationContentElement documentationContent in this.Documentation)
				element.Documentation.Add(documentationContent.Clone());

			return element;
		}

		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			return Clone();
		}


		/// <summary>
		/// Resolves a list of child path segments to an object inside this subtree, and returns
		/// this object for an empty list. The list is consumed in place, one segment per level, so
		/// the caller's list is shorter afterwards.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}
			else
			{
				string current_name;
				int current_index;
				PXWorkWithInstance.ParseChildPath(path[0], out current_name, out current_index);
				path.RemoveAt(0);
				switch (current_name)
				{
					// The index parsed from a section or name segment is not used, since there is
					// only one of each.
					case "section":
						if (this.Section != null) return this.Section.GetElement(path); else return null;
					case "name":
						if (this.Name != null) return this.Name.GetElement(path); else return null;
					case "description":
						// A bare description segment returns the whole list. Otherwise the next
						// segment must name "item", and its index selects the entry. Example: with
						// three items, index 2 hands the rest of the path to the third item's
						// GetElement, while index 3 or -1 gives null.
						if (path.Count == 0) return this.Description;
						string description_name;
						int description_index;
						PXWorkWithInstance.ParseChildPath(path[0], out description_name, out description_index);
						if (description_name != "item") throw (new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", current_name + "/" + description_name, this.GetType())));
						path.RemoveAt(0);
						if (this.Description != null && description_index >= 0 && description_index < this.Description.Count) return this.Description[description_index].GetElement(path); else return null;
					case "documentation":
						// Same scheme as description, with "content" as the required segment name.
						if (path.Count == 0) return this.Documentation;
						string documentation_name;
						int documentation_index;
						PXWorkWithInstance.ParseChildPath(path[0], out documentation_name, out documentation_index);
						if (documentation_name != "content") throw (new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", current_name + "/" + documentation_name, this.GetType())));
						path.RemoveAt(0);
						if (this.Documentation != null && documentation_index >= 0 && documentation_index < this.Documentation.Count) return this.Documentation[documentation_index].GetElement(path); else return null;
					default:
						// Any other first segment throws, naming that segment and this type.
						throw (new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", current_name, this.GetType())));
				}
			}
		}

		public override string ToString()
		{
			// A constant label, independent of the tab's name or contents.
			return "Dynamic Tab";
		}
	}
}
