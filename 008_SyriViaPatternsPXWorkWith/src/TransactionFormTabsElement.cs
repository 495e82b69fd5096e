/*
 * Holds the width, height, tab list and documentation of a tabbed transaction form inside a
 * work-with pattern instance, and moves them to and from PatternInstanceElement trees. LoadFrom
 * rebuilds state from an element of type TransactionFormTabs by reading its attributes and its tab
 * and documentation children; SaveTo writes the same shape back and emits only attributes that
 * were explicitly set. Tabs receive this object as Parent through the collection's ItemAdded
 * handler, so every add path wires ownership. GetElement walks a list of path segments down to a
 * tab or a documentation content, consuming the list as it goes.
 */
using System;
using System.Collections.Generic;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Collections;
namespace SyriVia.Patterns.PXWorkWith
{
	public class TransactionFormTabsElement : IPXWorkWithInstanceElement
	{
		/// <summary>
		/// Holds "&lt;Unknown&gt;" until LoadFrom copies the element's name.
		/// </summary>
		protected string m_ElementName;
		
		private string m_Width;
		/// <summary>
		/// True while width has no explicit value; SaveAttribute then skips writing it.
		/// </summary>
		private bool m_IsWidthDefault;
		
		private string m_Height;
		private bool m_IsHeightDefault;
		
		private BaseCollection<TransactionFormTabElement> m_Tabs;
		
		private DocumentationElement m_Documentation;
		
		private TransactionLayoutElement m_Parent;
		
		/// <summary>
		/// Path of the backing element, refreshed by both LoadFrom and SaveTo.
		/// </summary>
		private string m_InternalPath;
		
		public TransactionFormTabsElement()
		{
			Initialize();
		}
		
		/// <summary>
		/// Resets every field and creates fresh collections. The tab collection is hooked to
		/// Tabs_ItemAdded before anything can be added to it.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			
			m_Width = "";
			m_IsWidthDefault = true;
			
			m_Height = "";
			m_IsHeightDefault = true;
			
			m_Tabs = new BaseCollection<TransactionFormTabElement>();
			m_Tabs.ItemAdded += new EventHandler<CollectionItemEventArgs<TransactionFormTabElement>>(Tabs_ItemAdded);
			
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}
		
		public PXWorkWithInstance Instance
		{
			get
			{
				// Resolves through the parent chain, so an object with a null Parent fails here
				// with a null reference.
				return ((IPXWorkWithInstanceElement)Parent).Instance;
			}
		}
		
		public TransactionLayoutElement Parent
		{
			get
			{
				return m_Parent;
			}
			internal set
			{
				m_Parent = value;
			}
		}
		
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
		
		public string Width
		{
			get
			{
				return m_Width;
			}
			set
			{
				m_Width = value;
				// Any assignment, even of an empty string, marks width as explicit so that SaveTo
				// writes it.
				m_IsWidthDefault = false;
			}
		}
		
		public string Height
		{
			get
			{
				return m_Height;
			}
			set
			{
				m_Height = value;
				m_IsHeightDefault = false;
			}
		}
		
		public IBaseCollection<TransactionFormTabElement> Tabs
		{
			get
			{
				return m_Tabs;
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
		/// Parent is assigned by Tabs_ItemAdded during Add, not here.
		/// </summary>
		public TransactionFormTabElement AddTransactionFormTab()
		{
			TransactionFormTabElement newTab = new TransactionFormTabElement();
			m_Tabs.Add(newTab);
			return newTab;
		}

		/// <summary>
		/// Runs for every add to the tab collection, including those made in LoadFrom and Clone, so
		/// each tab points back to the object that owns the collection.
		/// </summary>
		private void Tabs_ItemAdded(object sender, CollectionItemEventArgs<TransactionFormTabElement> e)
		{
			e.Data.Parent = this;
		}
		
		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement newContent = new DocumentationContentElement();
			m_Documentation.Add(newContent);
			return newContent;
		}
		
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
                
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			
			if (element.Type != "TransactionFormTabs")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "TransactionFormTabs"));
			}
			
			// Runs after validation, so a reload replaces existing tabs and documentation instead
			// of appending to them.
			Initialize();
			
			m_ElementName = element.Name;
			
			m_Width = element.Attributes.GetPropertyValue<string>("width");
			// The default flags come from the element, so a later SaveTo reproduces exactly which
			// attributes were set.
			m_IsWidthDefault = element.Attributes.IsPropertyDefault("width");
			m_Height = element.Attributes.GetPropertyValue<string>("height");
			m_IsHeightDefault = element.Attributes.IsPropertyDefault("height");

			// Children named anything other than tab or documentation are ignored.
			foreach (PatternInstanceElement childElement in element.Children)
			{
				switch (childElement.Name)
				{
					case "tab":
						TransactionFormTabElement newTab = new TransactionFormTabElement();
						newTab.LoadFrom(childElement);
						((ICollection<TransactionFormTabElement>)Tabs).Add(newTab);
						break;
					case "documentation":
						// Every child of the documentation element is read as content, whatever
						// its name.
						foreach (PatternInstanceElement childChildElement in childElement.Children)
						{
							DocumentationContentElement newContent = new DocumentationContentElement();
							newContent.LoadFrom(childChildElement);
							Documentation.Add(newContent);
						}
						break;
				}
			}
		}

		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			if (element.Type != "TransactionFormTabs")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "TransactionFormTabs"));
			}

			// Clears the target so that its attributes and children are rebuilt from this object
			// alone.
			element.Initialize();

			// Marks the element as serializing while children are written; the mark is reset
			// silently once saving is done.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			SaveAttribute(element, "width", m_Width, m_IsWidthDefault);
			SaveAttribute(element, "height", m_Height, m_IsHeightDefault);

			PatternInstanceElement childElement;

			if (Tabs != null)
			{
				foreach (TransactionFormTabElement Tab in Tabs)
				{
					childElement = element.Children.AddNewElement("tab");
					Tab.SaveTo(childElement);
				}
			}

			PatternInstanceElement childChildElement;

			if (m_Documentation != null)
			{
				// The documentation node is created only when content exists, so an empty list
				// writes no documentation child; the loop below looks that node up by name.
				if (m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}

				foreach (DocumentationContentElement Content in Documentation)
				{
					childChildElement = element.Children["documentation"].Children.AddNewElement("content");
					Content.SaveTo(childChildElement);
				}
			}

			InternalPath = element.InternalPath;

			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Writes the attribute only when it was explicitly set and is non-null; otherwise the
		/// freshly initialized element keeps its default.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}

		/// <summary>
		/// Copies width, height, tabs and documentation content into a new object. Because values
		/// are assigned through the setters, width and height become explicit even if they were
		/// default in the source. ElementName and InternalPath are not copied.
		/// </summary>
		public TransactionFormTabsElement Clone()
		{
			TransactionFormTabsElement newTransactionFormTabs = new TransactionFormTabsElement();
			
			newTransactionFormTabs.Width = Width;
			newTransactionFormTabs.Height = Height;
			
			foreach (TransactionFormTabElement Tab in Tabs)
			{
				((ICollection<TransactionFormTabElement>)newTransactionFormTabs.Tabs).Add(Tab.Clone());
			}
			foreach (DocumentationContentElement ContentClone in Documentation)
			{
				newTransactionFormTabs.Documentation.Add(ContentClone.Clone());
			}
			
			return newTransactionFormTabs;
		}
		
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			return Clone();
		}
		
		/// <summary>
		/// Removes each segment it resolves from the front of the caller's list. An empty list
		/// resolves to this object, an index out of range returns null, and an unknown child name
		/// throws.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}

			string childName;
			int childIndex;
			PXWorkWithInstance.ParseChildPath(path[0], out childName, out childIndex);

			path.RemoveAt(0);

			switch (childName)
			{
				case "tab":
					if (Tabs != null && childIndex >= 0 && childIndex < ((ICollection<TransactionFormTabElement>)Tabs).Count)
					{
						return ((IList<TransactionFormTabElement>)Tabs)[childIndex].GetElement(path);
					}
					return null;
				case "documentation":
					// A path that ends at documentation returns the whole documentation element.
					if (path.Count == 0)
					{
						return Documentation;
					}
					string grandchildName;
					int grandchildIndex;
					PXWorkWithInstance.ParseChildPath(path[0], out grandchildName, out grandchildIndex);
					// Below documentation only content segments are valid; any other name throws
					// and reports the combined name.
					if (grandchildName != "content")
					{
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName + "/" + grandchildName, this.GetType()));
					}
					path.RemoveAt(0);
					if (Documentation != null && grandchildIndex >= 0 && grandchildIndex < Documentation.Count)
					{
						return Documentation[grandchildIndex].GetElement(path);
					}
					return null;
			}

			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, this.GetType()));
		}
		
		public override string ToString()
		{
			// Fixed display text that does not depend on the number of tabs.
			return "Tabs";
		}
	}
}
