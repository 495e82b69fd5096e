/*
 * Holds the name part of a dynamic tab, an ordered list of name items plus documentation contents,
 * mapped to a PatternInstanceElement node of type "DynamicTabName". LoadFrom resets the object and
 * loads every "item" child and every content entry under a "documentation" child. SaveTo clears
 * the node and writes the items back as "item" children, followed by the documentation. An
 * ItemAdded handler on the item collection sets each added item's Parent to this object, which is
 * how an item reaches Instance. GetElement follows a path into an item or a documentation content.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Collections;
using Artech.Packages.Patterns;

namespace SyriVia.Patterns.PXWorkWith
{
	public class DynamicTabNameElement : IPXWorkWithInstanceElement
	{
		protected string m_ElementName;
		private BaseCollection<DynamicTabNameItemElement> m_Items;
		private DocumentationElement m_Documentation;
		private DynamicTabsElement m_Parent;
		private string m_InternalPath;
		public DynamicTabNameElement()
		{
			Initialize();
		}
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			// A fresh collection needs the handler attached again. Without it, items added later
			// would have no Parent and their Instance property would fail.
			m_Items = new BaseCollection<DynamicTabNameItemElement>();
			m_Items.ItemAdded += new EventHandler<CollectionItemEventArgs<DynamicTabNameItemElement>>(Items_ItemAdded);
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}
		public PXWorkWithInstance Instance
		{
			get { return Parent.Instance; }
		}
		public DynamicTabsElement Parent
		{
			get { return m_Parent; }
			internal set
			{
				m_Parent = value;
			}
		}
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
		{
			get { return Parent; }
		}
		internal string ElementName
		{
			get { return m_ElementName; }
		}
		public IBaseCollection<DynamicTabNameItemElement> Items
		{
			get { return m_Items; }
		}
		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
		}
		/// <summary>
		/// Adding through the collection raises ItemAdded, so the new item already has this object
		/// as Parent when it is returned.
		/// </summary>
		public DynamicTabNameItemElement AddDynamicTabNameItem()
		{
			DynamicTabNameItemElement element = new DynamicTabNameItemElement();
			m_Items.Add(element);
			return element;
		}
		/// <summary>
		/// Runs for every item added to Items, whether the add comes from this class, LoadFrom,
		/// Clone or outside code through the Items property.
		/// </summary>
		private void Items_ItemAdded(object sender, CollectionItemEventArgs<DynamicTabNameItemElement> e)
		{
			e.Data.Parent = this;
		}
		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement element = new DocumentationContentElement();
			m_Documentation.Add(element);
			return element;
		}
		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set
			{
				m_InternalPath = value;
			}
		}
		/// <summary>
		/// Resets state first, then reads children in node order. Each "item" becomes a loaded name
		/// item added through Items, so the handler gives it its Parent. Each child of
		/// "documentation" becomes a content element, and other child names are ignored.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "DynamicTabName")
			{
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "DynamicTabName"));
			}
			Initialize();
			m_ElementName = element.Name;
			foreach (PatternInstanceElement xmlElement in element.Children)
			{
				switch (xmlElement.Name)
				{ 
					case "item":
					DynamicTabNameItemElement item = new DynamicTabNameItemElement();
					item.LoadFrom(xmlElement);
					this.Items.Add(item);
						break;
					case "documentation":
						foreach (PatternInstanceElement xmlSubElement in xmlElement.Children)
						{
							DocumentationContentElement DocumentationContent = new DocumentationContentElement();
							DocumentationContent.LoadFrom(xmlSubElement);
							this.Documentation.Add(DocumentationContent);
						}
						break;
				}
			}
		}
		/// <summary>
		/// Clears the node and writes one "item" child per item, in collection order, then the
		/// documentation block, and finally reads InternalPath back from the node. No attributes
		/// are written, since this element keeps none of its own.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "DynamicTabName")
			{
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "DynamicTabName"));
			}
			element.Initialize();
			if (m_Items != null)
			{
				foreach (DynamicTabNameItemElement item in Items)
				{
					PatternInstanceElement elemItem = element.Children.AddNewElement("item");
					item.SaveTo(elemItem);
				}
			}
			if (m_Documentation != null)
			{
				// The "documentation" child exists only when there is content; with no entries the
				// loop below does not run, so no lookup by that name takes place.
				if (m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}
				foreach (DocumentationContentElement DocumentationContent in Documentation)
				{
					PatternInstanceElement elemDocumentationContent = element.Children["documentation"].Children.AddNewElement("content");
					DocumentationContent.SaveTo(elemDocumentationContent);
				}
			}
			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if ((!isAttDefault) && (attValue != null))
			{
				element.Attributes[attName] = attValue;
			}
		}
		/// <summary>
		/// Deep-copies items and documentation contents. Items added to the copy's collection get
		/// the copy as Parent through its ItemAdded handler, while the copy itself has no Parent
		/// until one is assigned.
		/// </summary>
		public DynamicTabNameElement Clone()
		{
			DynamicTabNameElement element = new DynamicTabNameElement();
			foreach (DynamicTabNameItemElement item in Items)
			{
				element.Items.Add(item.Clone());
			}
			foreach (DocumentationContentElement DocumentationContent in Documentation)
			{
				element.Documentation.Add(DocumentationContent.Clone());
			}
			return element;
		}
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			return Clone();
		}
		/// <summary>
		/// Consumes segments from the caller's list. "item" with index i returns item i resolved on
		/// the remaining path, or null when i is outside 0..Count-1; with two items, index 2 gives
		/// null. "documentation" alone returns the collection, and followed by a "content" segment
		/// it returns that content resolved on the rest. Any other name throws
		/// PatternInstanceException.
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
				case "item":
					if ((this.Items != null) && (childIndex >= 0) && (childIndex < this.Items.Count))
					{
						return this.Items[childIndex].GetElement(path);
					}
					else {
						return null;
					}
				case "documentation":
					if (path.Count == 0)
					{
						return this.Documentation;
					}
					else {
						string childNameDocumentationContent;
						int childIndexDocumentationContent;
						PXWorkWithInstance.ParseChildPath(path[0], out childNameDocumentationContent, out childIndexDocumentationContent);
						// The segment after "documentation" must name "content"; otherwise the
						// exception reports both names joined by a slash.
						if (childNameDocumentationContent != "content")
						{
							throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName + "/" + childNameDocumentationContent, this.GetType()));
						}
						path.RemoveAt(0);
						if ((this.Documentation != null) && (childIndexDocumentationContent >= 0) && (childIndexDocumentationContent < this.Documentation.Count))
						{
							return this.Documentation[childIndexDocumentationContent].GetElement(path);
						}
						else {
							return null;
						}
					}
			}
			throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName, this.GetType()));
		}
		/// <summary>
		/// Fixed display label for this element.
		/// </summary>
		public override string ToString()
		{
			return "Dynamic Tab Code";
		}
	}
}
