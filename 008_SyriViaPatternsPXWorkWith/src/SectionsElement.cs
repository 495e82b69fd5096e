/*
 * Holds the ordered sections and dynamic tabs of a view, plus an optional security tab and a
 * documentation list, and maps them to and from a PatternInstanceElement of type Sections. Every
 * item added to the list passes through Items_ItemAdded, which sets its parent or throws for other
 * element kinds, so Add, AddSection, AddDynamicTabs and LoadFrom share one rule. Sections and
 * DynamicTabs filter the mixed list by type on each read, and GetElement indexes into those
 * filtered views. SaveTo writes securityTab, then documentation, then the items in list order.
 */
using Artech.Common.Properties;
using System;
using System.Collections.Generic;
using System.Collections;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns;
using Artech.Common.Collections;
using SyriVia.Patterns.PXTools;

namespace SyriVia.Patterns.PXWorkWith
{	
	public class SectionsElement : IEnumerable<IPXWorkWithInstanceElement>, IPXWorkWithInstanceElement
	{
		#region Member vars

		protected string m_ElementName;

		private SecurityTabElement m_SecurityTab;
		private DocumentationElement m_Documentation;
		/// <summary>
		/// Sections and dynamic tabs share this one list, so their relative order is kept on load
		/// and save.
		/// </summary>
		private BaseCollection< IPXWorkWithInstanceElement> m_Items;
	
		private ViewElement m_Parent;

		private string m_InternalPath = null;

		#endregion

		/// <summary>
		/// 
		/// </summary>
		public SectionsElement()
		{			
			Initialize();
		}
		/// <summary>
		/// 
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			
			// The security tab is optional and absent by default; SaveTo, Clone and GetElement
			// only handle it when it is set.
			m_SecurityTab = null;
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
			m_Items = new BaseCollection< IPXWorkWithInstanceElement>();
			// The handler is attached to each new collection created here, so items added after
			// LoadFrom re-initializes still get their parent set.
			m_Items.ItemAdded +=new  EventHandler<CollectionItemEventArgs<IPXWorkWithInstanceElement>>(this.Items_ItemAdded);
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
		public ViewElement Parent
		{
			get{return m_Parent;}
			internal set {m_Parent = value;}
		}
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent {get {return Parent;}}

		internal string ElementName
		{
			get {return m_ElementName;}
		}

		#region Properties Getters/Setters

		#region Custom Code
		public IBaseCollection<SectionElement> Sections
		{
			get
			{ 
				// Builds a new list on every read, holding only the SectionElement items in list
				// order, and returns it read-only. It is a snapshot that does not follow later
				// changes to Items. Example: items [section A, dynamic tabs X, section B] give [A,
				// B].
				IBaseCollection<SectionElement> list = new BaseCollection<SectionElement>();
				foreach (IPXWorkWithInstanceElement t in m_Items)
				{
					if(t is SectionElement)
						list.Add((SectionElement)t);
				}
				return list.AsReadOnly();
			} 
		}
		#endregion

		#region Custom Code
		public IBaseCollection<DynamicTabsElement> DynamicTabs
		{
			get
			{ 
				// The same filtering for dynamic tabs; with the example above it returns [X].
				IBaseCollection<DynamicTabsElement> list = new BaseCollection<DynamicTabsElement>();
				foreach (IPXWorkWithInstanceElement t in m_Items)
				{
					if(t is DynamicTabsElement)
						list.Add((DynamicTabsElement)t);
				}
				return list.AsReadOnly();
			} 
		}
		#endregion

		/// <summary>
		/// Gets the value of the property <c>SecurityTab</c>.
		/// </summary>
		public SecurityTabElement SecurityTab
		{
			get
			{
				return m_SecurityTab;
			}
			set
			{
				// Null is accepted and clears the security tab; a non-null value is given this
				// object as parent.
				m_SecurityTab = value;
				if (m_SecurityTab != null)
					m_SecurityTab.Parent = this;
			}
		}
		/// <summary>
		/// Gets the value of the property <c>Documentation</c>.
		/// </summary>
		public DocumentationElement Documentation { get { return m_Documentation; } }
		/// <summary>
		/// Gets the value of the property <c>Items</c>.
		/// </summary>
		public IBaseCollection< IPXWorkWithInstanceElement> Items { get { return m_Items; } }
		#endregion
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public IEnumerator< IPXWorkWithInstanceElement> GetEnumerator()
		{
			return m_Items.GetEnumerator(); 
		}
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return ((IEnumerable)(m_Items)).GetEnumerator();  
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="item"></param>
		public void Add(IPXWorkWithInstanceElement item)
		{
			// Parent assignment and type checking happen in Items_ItemAdded, which this add
			// triggers.
			m_Items.Add(item);
		}


		#region Custom Code
		public SectionElement AddSection()
		{
			SectionElement section = new SectionElement();
			m_Items.Add(section);
			return section;
		}
		#endregion

		#region Custom Code
		public SectionElement AddSection(string code)
		{
			// The new section goes to the end of the mixed list, after any existing sections and
			// dynamic tabs.
			SectionElement section = new SectionElement(code);
			m_Items.Add(section);
			return section;
		}
		#endregion

		#region Custom Code
		public SectionElement FindSection(string code)
		{
			// Searches the filtered Sections snapshot, comparing Code with case-sensitive ordinal
			// string equality.
			return this.Sections.Find(delegate(SectionElement sectionElement)
			{
				return sectionElement.Code == code;
			});
		}
		#endregion
		private void Sections_ItemAdded(object sender, CollectionItemEventArgs<SectionElement> e)
		{
			e.Data.Parent = this;
		}


		#region Custom Code
		public DynamicTabsElement AddDynamicTabs()
		{
			// Appended at the end of the mixed list; its dynamicTabs index in GetElement is the
			// count of dynamic tabs before the call.
			DynamicTabsElement dynamictabs = new DynamicTabsElement();
			m_Items.Add(dynamictabs);
			return dynamictabs;
		}
		#endregion
		private void DynamicTabs_ItemAdded(object sender, CollectionItemEventArgs<DynamicTabsElement> e)
		{
			e.Data.Parent = this;
		}



		#region Custom Code
		public DocumentationContentElement AddDocumentationContent()
		{
			// Creates an empty documentation entry at the end of Documentation and returns it for
			// the caller to fill in.
			DocumentationContentElement documentationContent = new DocumentationContentElement();
			m_Documentation.Add(documentationContent);
			return documentationContent;
		}
		#endregion

		/// <summary>
		/// Runs for every item added to m_Items. Only sections and dynamic tabs are valid children;
		/// anything else, such as a SectionReferenceElement, raises a PatternInstanceException from
		/// the add.
		/// </summary>
		private void Items_ItemAdded(object sender, CollectionItemEventArgs<IPXWorkWithInstanceElement> e)
		{
			if(e.Data is SectionElement)
				((SectionElement)e.Data).Parent = this;
			else if(e.Data is DynamicTabsElement)
				((DynamicTabsElement)e.Data).Parent = this;
			else 
				throw new PatternInstanceException(String.Format("An object of an unexpected type {0} was added as child of {1}.", e.Data.GetType(), this.GetType()));
		}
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
			// Rejects elements of any other type before Initialize discards the current contents.
			if (element.Type != "Sections" )
				throw (new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "Sections")));


			// Replaces the item list, security tab and documentation with fresh defaults, so
			// loading does not append to earlier contents.
			Initialize();

			this.m_ElementName 				= element.Name;
			// Children are dispatched by name, and unknown names are ignored. Section and
			// dynamicTabs children are appended to the shared list in source order, and a later
			// securityTab child replaces an earlier one.
			foreach (PatternInstanceElement children in element.Children)
			{
				switch(children.Name)
				{
					case "section":
						SectionElement section = new SectionElement();
						section.LoadFrom(children);
						this.Add(section);
						break;
					case "dynamicTabs":
						DynamicTabsElement dynamictabs = new DynamicTabsElement();
						dynamictabs.LoadFrom(children);
						this.Add(dynamictabs);
						break;
					case "securityTab":
						SecurityTabElement securitytab = new SecurityTabElement();
						securitytab.LoadFrom(children);
						this.SecurityTab = securitytab;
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
			if (element.Type != "Sections" )
				throw (new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "Sections")));

			// Clears the target, so the saved output reflects only the current state.
			element.Initialize();
			
			if(m_SecurityTab != null )
			{
				PatternInstanceElement securitytab = element.Children.AddNewElement("securityTab");
				m_SecurityTab.SaveTo(securitytab);
			}
			if(m_Documentation != null )
			{
				if(m_Documentation.Count>0) // To avoid serialization of empy tags
					element.Children.AddNewElement("documentation");
				// Entries are added as content children of the documentation child created just
				// above; with none, no documentation child is written.
				foreach(DocumentationContentElement documentationContent in m_Documentation)
				{
					PatternInstanceElement content = element.Children["documentation"].Children.AddNewElement("content");
					documentationContent.SaveTo(content);
				}
			}
			// Items are written in list order, each as a new section or dynamicTabs child, so the
			// interleaving of the two kinds survives a round trip.
			foreach (IPXWorkWithInstanceElement sectionsitem in m_Items)
			{
				if(sectionsitem is SectionElement)
				{
					PatternInstanceElement section = element.Children.AddNewElement("section");
					((SectionElement)sectionsitem).SaveTo(section);
				}
				else if(sectionsitem is DynamicTabsElement)
				{
					PatternInstanceElement dynamictabs = element.Children.AddNewElement("dynamicTabs");
					((DynamicTabsElement)sectionsitem).SaveTo(dynamictabs);
				}
			}
			// Records the target's internal path, as LoadFrom does.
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
			if (!isAttDefault && (attValue != null))
				element.Attributes[attName] = attValue;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public SectionsElement Clone()
		{
			// The copy starts from defaults. The security tab, every documentation entry and every
			// item are cloned, and adding the item clones through Add makes this copy their
			// parent.
			SectionsElement element = new SectionsElement();
			if(this.SecurityTab != null)
				element.SecurityTab = this.SecurityTab.Clone();
			foreach(DocumentationContentElement documentationContent in this.Documentation)
				element.Documentation.Add(documentationContent.Clone());
			foreach (IPXWorkWithInstanceElement child in this)
				element.Add(child.Clone());
			return element;
		}

		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			return Clone();
		}


		/// <summary>
		/// Resolves a list of path segments, consuming it in place; an empty list returns this
		/// object.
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
					case "section":
						// The index counts only items of the same kind, not positions in the mixed
						// list. Example: with items [section A, dynamic tabs X, section B],
						// section index 1 resolves in B and dynamicTabs index 0 in X, and an
						// out-of-range index returns null.
						if (this.Sections != null && current_index >= 0 && current_index < this.Sections.Count) return this.Sections[current_index].GetElement(path); else return null;
					case "dynamicTabs":
						if (this.DynamicTabs != null && current_index >= 0 && current_index < this.DynamicTabs.Count) return this.DynamicTabs[current_index].GetElement(path); else return null;
					case "securityTab":
						// There is at most one security tab, so its segment index is ignored; the
						// result is null when none is set.
						if (this.SecurityTab != null) return this.SecurityTab.GetElement(path); else return null;
					case "documentation":
						// A bare documentation segment returns the list. Otherwise the next
						// segment must be "content", and its index selects the entry, or null when
						// it is out of range.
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
			return "Sections";
		}
	}
}
