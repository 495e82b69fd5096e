/*
 * Keeps an ordered list of GXCategoryElement entries with documentation content, and converts them
 * to and from a PatternInstanceElement of type "GXCategories". Initialize wires an ItemAdded
 * handler that gives every added category this object as Parent. That link lets each category
 * reach Instance.Model to resolve its name. LoadFrom reads "category" and "documentation"
 * children. SaveTo writes the categories first and then, when there is content, one
 * "documentation" node with a "content" child per entry. GetElement follows a path into a category
 * or a documentation content by index.
 */
using System;
using System.Collections.Generic;
using Artech.Architecture.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Helpers;
using Artech.Common.Collections;

namespace SyriVia.Patterns.PXComposer
{
	#region GXCategoriesElement
	public class GXCategoriesElement : IPXComposerInstanceElement
	{
		protected string m_ElementName;
		private BaseCollection<GXCategoryElement> m_Categories;
		private DocumentationElement m_Documentation;
		private IPXComposerInstanceElement m_Parent;
		private string m_InternalPath;

		public GXCategoriesElement()
		{
			Initialize();
		}

		/// <summary>
		/// Builds fresh collections, so any categories and documentation held before are discarded;
		/// the handler is attached to the new category collection only.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_Categories = new BaseCollection<GXCategoryElement>();
			m_Categories.ItemAdded += new EventHandler<CollectionItemEventArgs<GXCategoryElement>>(Categories_ItemAdded);
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}

		/// <summary>
		/// Relies on Parent being set and returns null when the parent's instance is not a
		/// PXComposerInstance; categories call this indirectly when resolving their names.
		/// </summary>
		public PXComposerInstance Instance
		{
			get
			{
				return (Parent.Instance as PXComposerInstance);
			}
		}

		public IPXComposerInstanceElement Parent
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

		IPXComposerInstanceElement IPXComposerInstanceElement.Parent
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

		public Artech.Common.Collections.IBaseCollection<GXCategoryElement> Categories
		{
			get
			{
				return m_Categories;
			}
		}

		public DocumentationElement Documentation
		{
			get
			{
				return m_Documentation;
			}
		}

		public GXCategoryElement AddGXCategory()
		{
			GXCategoryElement gXCategoryElement = new GXCategoryElement();
			m_Categories.Add(gXCategoryElement);
			return gXCategoryElement;
		}

		/// <summary>
		/// The category is passed to the GXCategoryElement constructor, which marks its name as
		/// non-default so SaveTo writes its reference.
		/// </summary>
		public GXCategoryElement AddGXCategory(KBCategory name)
		{
			GXCategoryElement gXCategoryElement = new GXCategoryElement(name);
			m_Categories.Add(gXCategoryElement);
			return gXCategoryElement;
		}

		/// <summary>
		/// Reads each entry's Name, which may resolve a loaded reference through Instance.Model,
		/// and compares it with the == operator of KBCategory.
		/// </summary>
		public GXCategoryElement FindGXCategory(KBCategory name)
		{
			return Categories.Find(delegate(GXCategoryElement gXCategoryElement)
			{
				return gXCategoryElement.Name == name;
			});
		}

		private void Categories_ItemAdded(object sender, CollectionItemEventArgs<GXCategoryElement> e)
		{
			e.Data.Parent = this;
		}

		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement documentationContentElement = new DocumentationContentElement();
			m_Documentation.Add(documentationContentElement);
			return documentationContentElement;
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

		/// <summary>
		/// Validates the Type and then calls Initialize, so the result holds only what this element
		/// contains; children with unrecognized names are ignored.
		/// </summary>
		internal void LoadFrom(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "GXCategories")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "GXCategories"));
			}
			Initialize();
			m_ElementName = element.Name;
			foreach (Artech.Packages.Patterns.Objects.PatternInstanceElement child in element.Children)
			{
				switch (child.Name)
				{
					// Each category loads only its stored reference here; the KBCategory itself is
					// looked up later, when Name is first read.
					case "category":
					{
						GXCategoryElement gXCategoryElement = new GXCategoryElement();
						gXCategoryElement.LoadFrom(child);
						Categories.Add(gXCategoryElement);
						break;
					}
					case "documentation":
					{
						foreach (Artech.Packages.Patterns.Objects.PatternInstanceElement contentElement in child.Children)
						{
							DocumentationContentElement documentationContentElement = new DocumentationContentElement();
							documentationContentElement.LoadFrom(contentElement);
							Documentation.Add(documentationContentElement);
						}
						break;
					}
				}
			}
		}

		/// <summary>
		/// Categories are written before documentation, one "category" child each, in collection
		/// order.
		/// </summary>
		internal void SaveTo(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "GXCategories")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "GXCategories"));
			}
			element.Initialize();
			if (m_Categories != null)
			{
				foreach (GXCategoryElement category in Categories)
				{
					Artech.Packages.Patterns.Objects.PatternInstanceElement patternInstanceElement = element.Children.AddNewElement("category");
					category.SaveTo(patternInstanceElement);
				}
			}
			if (m_Documentation != null)
			{
				// The "documentation" node exists only when there is content, which is also the
				// only case in which the loop below looks it up by name.
				if (m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}
				foreach (DocumentationContentElement content in Documentation)
				{
					Artech.Packages.Patterns.Objects.PatternInstanceElement contentElement = element.Children["documentation"].Children.AddNewElement("content");
					content.SaveTo(contentElement);
				}
			}
			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		private void SaveAttribute(Artech.Packages.Patterns.Objects.PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}

		/// <summary>
		/// Each category clone is added to the new collection, whose handler sets the copy as its
		/// Parent; the copy itself has no Parent and keeps "&lt;Unknown&gt;" as ElementName.
		/// </summary>
		public GXCategoriesElement Clone()
		{
			GXCategoriesElement gXCategoriesElement = new GXCategoriesElement();
			foreach (GXCategoryElement category in Categories)
			{
				gXCategoriesElement.Categories.Add(category.Clone());
			}
			foreach (DocumentationContentElement content in Documentation)
			{
				gXCategoriesElement.Documentation.Add(content.Clone());
			}
			return gXCategoriesElement;
		}

		IPXComposerInstanceElement IPXComposerInstanceElement.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// Consumes segments from the front of the caller's list. Example: with three categories, a
		/// "category" segment with index 0 reaches the first one, index 3 or -1 returns null, and
		/// any tag other than "category" or "documentation" throws.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}
			string tagName;
			int index;
			PXComposerInstance.ParseChildPath(path[0], out tagName, out index);
			path.RemoveAt(0);
			string contentName;
			int contentIndex;
			switch (tagName)
			{
				case "category":
				{
					if (Categories != null && index >= 0 && index < Categories.Count)
					{
						return Categories[index].GetElement(path);
					}
					return null;
				}
				case "documentation":
				{
					// With no further segment the whole documentation element is returned; a
					// following segment must be "content", or a PatternInstanceException is
					// thrown.
					if (path.Count == 0)
					{
						return Documentation;
					}
					PXComposerInstance.ParseChildPath(path[0], out contentName, out contentIndex);
					if (contentName != "content")
					{
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", tagName + "/" + contentName, GetType()));
					}
					path.RemoveAt(0);
					if (Documentation != null && contentIndex >= 0 && contentIndex < Documentation.Count)
					{
						return Documentation[contentIndex].GetElement(path);
					}
					return null;
				}
				default:
				{
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", tagName, GetType()));
				}
			}
		}

		public override string ToString()
		{
			return "Categories";
		}
	}
	#endregion
}
