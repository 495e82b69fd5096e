/*
 * Holds the children of an advanced search filter: attribute entries plus a documentation block,
 * under a FilterElement parent. Children live in m_Items. Its ItemAdded handler sets Parent on
 * each added FilterAdvancedSearchAttributeElement and throws PatternInstanceException for any
 * other type, so every path into the collection enforces the same rule. LoadFrom rebuilds children
 * from "attribute" and "documentation" child elements, and SaveTo writes them back in the same
 * shape. GetElement resolves paths whose segments PXWorkWithInstance.ParseChildPath splits into a
 * name and an index. Clone deep-copies documentation contents and items.
 */
using System;
using System.Collections.Generic;
using Artech.Packages.Patterns.Objects;

using Artech.Architecture.Common.Descriptors;

using Artech.Common.Collections;
using Artech.Common.Helpers;
using Artech.Common.Properties;
using Artech.Architecture.UI.Framework.Services;
using UI_Framework = Artech.Architecture.UI.Framework;
using Common_Objects = Artech.Architecture.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Genexus.Common.Objects;

using Artech.Architecture.UI.Framework;
using Artech.Architecture.Common.Packages;
using Artech.Common.Framework.Commands;

using Attribute = Artech.Genexus.Common.Objects.Attribute;
using Artech.Udm.Framework;
using Artech.Genexus.Common;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Services;
using SyriVia.Patterns.PXTools;

namespace SyriVia.Patterns.PXWorkWith
{
	public class FilterAdvancedSearchElement : IEnumerable<IPXWorkWithInstanceElement>, IPXWorkWithInstanceElement
	{
		protected String m_ElementName;
		/// <summary>
		/// Never null after Initialize; named "documentation" and parented to this element.
		/// </summary>
		DocumentationElement m_Documentation;
		/// <summary>
		/// Holds children in insertion order; that order is the index used by GetElement and the
		/// order SaveTo writes.
		/// </summary>
		BaseCollection<IPXWorkWithInstanceElement> m_Items;
		/// <summary>
		///  Parent element.
		/// </summary>
		FilterElement m_Parent;
		String m_InternalPath;

		public FilterAdvancedSearchElement()
		{
			Initialize();
		}

		/// <summary>
		/// Creates a fresh collection and documentation element on each call, dropping earlier
		/// children. LoadFrom relies on this before adding loaded ones.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
			m_Items = new BaseCollection<IPXWorkWithInstanceElement>();
			m_Items.ItemAdded += new EventHandler<CollectionItemEventArgs<IPXWorkWithInstanceElement>>(Items_ItemAdded);
		}

		/// <summary>
		/// Gets the Instance that owns this element.
		/// </summary>
		public PXWorkWithInstance Instance
		{
			get
			{
				// Walks up through the FilterElement parent; throws NullReferenceException if
				// Parent is unset.
				return ((IPXWorkWithInstanceElement)Parent).Instance;
			}
		}

		/// <summary>
		///  Parent element.
		/// </summary>
		public FilterElement Parent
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
		/// <summary>
		/// Parent element.
		/// </summary>
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
		{
			get
			{
				return Parent;
			}
		}

		/// <summary>
		/// Element's name.
		/// </summary>
		internal String ElementName
		{
			get
			{
				return m_ElementName;
			}
		}

		/// <summary>
		/// Builds a new filtered, read-only snapshot on each access. Changes to m_Items after the
		/// call are not reflected, and adding to the result does not add children.
		/// </summary>
		public IBaseCollection<FilterAdvancedSearchAttributeElement> Attributes
		{
			get
			{
				IBaseCollection<FilterAdvancedSearchAttributeElement> attributes = new BaseCollection<FilterAdvancedSearchAttributeElement>();
				foreach (IPXWorkWithInstanceElement element in m_Items)
				{
					if (element is FilterAdvancedSearchAttributeElement)
					{
						attributes.Add((FilterAdvancedSearchAttributeElement)element);
					}
				}
				return attributes.AsReadOnly();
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
		/// Returned live; adding through it still fires ItemAdded, so parenting and the type check
		/// apply.
		/// </summary>
		public IBaseCollection<IPXWorkWithInstanceElement> Items
		{
			get
			{
				return m_Items;
			}
		}

		public IEnumerator<IPXWorkWithInstanceElement> GetEnumerator()
		{
			return m_Items.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return m_Items.GetEnumerator();
		}

		/// <summary>
		/// Throws PatternInstanceException when item is not a FilterAdvancedSearchAttributeElement.
		/// </summary>
		public void Add(IPXWorkWithInstanceElement item)
		{
			m_Items.Add(item);
		}

		public FilterAdvancedSearchAttributeElement AddFilterAdvancedSearchAttribute()
		{
			FilterAdvancedSearchAttributeElement result = new FilterAdvancedSearchAttributeElement();
			m_Items.Add(result);
			return result;
		}

		public FilterAdvancedSearchAttributeElement AddFilterAdvancedSearchAttribute(Attribute name)
		{
			FilterAdvancedSearchAttributeElement result = new FilterAdvancedSearchAttributeElement(name);
			m_Items.Add(result);
			return result;
		}

		/// <summary>
		/// Scans the attribute snapshot in order, comparing with ==. Reading Name may resolve each
		/// entry's reference through the instance model.
		/// </summary>
		public FilterAdvancedSearchAttributeElement FindFilterAdvancedSearchAttribute(Attribute name)
		{
			return Attributes.Find(delegate(FilterAdvancedSearchAttributeElement filterAdvancedSearchAttributeElement)
			{
				return filterAdvancedSearchAttributeElement.Name == name;
			});
		}

		private void Attributes_ItemAdded(object sender, CollectionItemEventArgs<FilterAdvancedSearchAttributeElement> e)
		{
			e.Data.Parent = this;
		}

		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement documentationContentElement = new DocumentationContentElement();
			m_Documentation.Add(documentationContentElement);
			return documentationContentElement;
		}

		/// <summary>
		/// Handles every addition to m_Items, whether through Add, the
		/// AddFilterAdvancedSearchAttribute methods, Items or LoadFrom.
		/// </summary>
		private void Items_ItemAdded(object sender, CollectionItemEventArgs<IPXWorkWithInstanceElement> e)
		{
			if (e.Data is FilterAdvancedSearchAttributeElement)
			{
				((FilterAdvancedSearchAttributeElement)(e.Data)).Parent = this;
			}
			else
			{
				throw new PatternInstanceException(String.Format("An object of an unexpected type {0} was added as child of {1}.", e.Data.GetType(), GetType()));
			}
		}

		public String InternalPath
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

		/// <summary>
		/// Child elements named anything other than "attribute" or "documentation" are ignored.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;

			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "FilterAdvancedSearch")
			{
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "FilterAdvancedSearch"));
			}

			Initialize();

			m_ElementName = element.Name;
			foreach (PatternInstanceElement childElement in element.Children)
			{
				switch (childElement.Name)
				{
					case "attribute":
						FilterAdvancedSearchAttributeElement filterAdvancedSearchAttributeElement = new FilterAdvancedSearchAttributeElement();
						filterAdvancedSearchAttributeElement.LoadFrom(childElement);
						// Added after loading, so the ItemAdded handler sets Parent on a fully
						// populated entry.
						Add(filterAdvancedSearchAttributeElement);
						break;
					case "documentation":
						// Each child of the documentation node is loaded as a content entry,
						// whatever its name.
						foreach (PatternInstanceElement grandChildElement in childElement.Children)
						{
							DocumentationContentElement documentationContentElement = new DocumentationContentElement();
							documentationContentElement.LoadFrom(grandChildElement);
							Documentation.Add(documentationContentElement);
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
			if (element.Type != "FilterAdvancedSearch")
			{
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "FilterAdvancedSearch"));
			}

			// Child order: the documentation node, created only when documentation is non-empty,
			// then one "attribute" child per entry.
			element.Initialize();
			PatternInstanceElement childElement;
			if (m_Documentation != null)
			{
				if (m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}
				foreach (DocumentationContentElement documentationContentElement in m_Documentation)
				{
					// Looks up the documentation node created above; the loop body runs only when
					// that node exists.
					childElement = element.Children["documentation"].Children.AddNewElement("content");
					documentationContentElement.SaveTo(childElement);
				}
			}
			PatternInstanceElement grandChildElement;
			// Only attribute entries are written, in m_Items order.
			foreach (IPXWorkWithInstanceElement item in m_Items)
			{
				if (item is FilterAdvancedSearchAttributeElement)
				{
					grandChildElement = element.Children.AddNewElement("attribute");
					((FilterAdvancedSearchAttributeElement)(item)).SaveTo(grandChildElement);
				}
			}

			InternalPath = element.InternalPath;

			// Reset silently, like the attribute-level SaveTo does.
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		private void SaveAttribute(PatternInstanceElement element, String attName, Object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}

		/// <summary>
		/// ElementName, InternalPath and Parent are not copied. Cloned items go through Add, so the
		/// copy becomes their parent.
		/// </summary>
		public FilterAdvancedSearchElement Clone()
		{
			FilterAdvancedSearchElement filterAdvancedSearchElement = new FilterAdvancedSearchElement();
			foreach (DocumentationContentElement documentationContent in Documentation)
			{
				filterAdvancedSearchElement.Documentation.Add(documentationContent.Clone());
			}
			foreach (IPXWorkWithInstanceElement item in this)
			{
				filterAdvancedSearchElement.Add(item.Clone());
			}
			return filterAdvancedSearchElement;
		}

		/// <summary>
		/// Clones this element and all of its descendants.
		/// </summary>
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// Obtains the element from the Instance tree that is refered by this path.
		/// </summary>
		/// <param name="path">The path with the names of the elements that are children of the previous one.<br/>
		/// Notice that indexes are the zero-based position of it, not its Order properties.</param>
		internal Object GetElement(List<String> path)
		{
			// Consumes the caller's list in place with RemoveAt, so the list is shorter
			// afterwards. Example: a first segment naming "attribute" with index 1 selects the
			// second attribute entry and passes the rest of the path to it.
			if (path.Count == 0)
			{
				return this;
			}
			int index;
			String name;
			PXWorkWithInstance.ParseChildPath(path[0], out name, out index);
			path.RemoveAt(0);
			switch (name)
			{
				case "attribute":
					// An index out of range returns null, while an unknown child name throws
					// below.
					if (Attributes != null && index >= 0 && index < Attributes.Count)
					{
						return Attributes[index].GetElement(path);
					}
					return null;
				case "documentation":
					int subIndex;
					String subName;
					// A bare documentation segment returns the whole DocumentationElement.
					if (path.Count == 0)
					{
						return Documentation;
					}
					PXWorkWithInstance.ParseChildPath(path[0], out subName, out subIndex);
					// Only "content" children exist under documentation; any other name throws.
					if (subName != "content")
					{
						throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", name + "/" + subName, GetType()));
					}
					path.RemoveAt(0);
					if (Documentation != null && subIndex >= 0 && subIndex < Documentation.Count)
					{
						return Documentation[subIndex].GetElement(path);
					}
					return null;
			}
			throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", name, GetType()));
		}

		public override String ToString()
		{
			return "Advanced Search";
		}
	}
}
