/*
 * Models a form node of a pattern instance as one ordered list of layout children (columns,
 * component, embedded, free-style, rectangle and regions elements) plus a separate documentation
 * block. Every child added to that list passes through Items_ItemAdded, which makes this form its
 * parent and rejects any other element type. LoadFrom rebuilds the form from a
 * PatternInstanceElement of type Form, and SaveTo writes it back using the same child names.
 * GetElement walks a list of path segments down to a nested element. The typed collection
 * properties are filtered views that are rebuilt from the single list on each read.
 */
using System;
using System.Collections.Generic;
using Artech.Common.Collections;
using Artech.Common.Helpers;
using Artech.Packages.Patterns.Objects;
using Artech.Udm.Framework;
using Artech.Packages.Patterns;

namespace SyriVia.Patterns.PXComposer
{
	/// <summary>
	/// Enumerating a form yields its children in insertion order across all child types, which is
	/// also the order SaveTo writes them in.
	/// </summary>
	public class FormElement : IEnumerable<IPXComposerInstanceElement>, IPXComposerInstanceElement
	{
		#region Constructor & Initialization

		public FormElement()
		{
			Initialize();
		}

		/// <summary>
		/// The constructor calls this, and LoadFrom calls it again, so it replaces the
		/// documentation and the child list with fresh empty ones and drops any children already
		/// held. The ItemAdded handler is attached to the new list so that parent wiring keeps
		/// working after a reload.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";

			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
			
			m_Items = new BaseCollection<IPXComposerInstanceElement>();
			m_Items.ItemAdded += Items_ItemAdded;
		}

		#endregion

		#region Internal Instance Elements
		
		/// <summary>
		/// Holds the element name read by LoadFrom; until then, and on clones, it stays
		/// "&lt;Unknown&gt;".
		/// </summary>
		protected string m_ElementName;

		private DocumentationElement m_Documentation;
		private BaseCollection<IPXComposerInstanceElement> m_Items;
		/// <summary>
		/// Set by the owning LevelElement through the internal setter; Instance depends on it.
		/// </summary>
		private LevelElement m_Parent;
		#endregion

		#region Public Properties
		/// <summary>
		/// Delegates to the parent, so reading it on a form that has no Parent fails with a null
		/// reference.
		/// </summary>
		public PXComposerInstance Instance
		{
			get { return Parent.Instance; }
		}

		public LevelElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		IPXComposerInstanceElement IPXComposerInstanceElement.Parent
		{
			get { return Parent; }
		}

		internal string ElementName
		{
			get { return m_ElementName; }
		}

		/// <summary>
		/// Builds a new read-only list on every read by scanning all items, so the result is a
		/// snapshot: children added later do not appear in it, and each read costs a full pass over
		/// the list. The other typed properties below work the same way.
		/// </summary>
		public IBaseCollection<ColumnsElement> Columns
		{
			get
			{
				BaseCollection<ColumnsElement> columns = new BaseCollection<ColumnsElement>();
				foreach (IPXComposerInstanceElement item in m_Items)
				{
					if (item is ColumnsElement)
						columns.Add((ColumnsElement)item);
				}
				return columns.AsReadOnly();
			}
		}

		public IBaseCollection<ComponentElement> Components
		{
			get
			{
				BaseCollection<ComponentElement> components = new BaseCollection<ComponentElement>();
				foreach (IPXComposerInstanceElement item in m_Items)
				{
					if (item is ComponentElement)
						components.Add((ComponentElement)item);
				}
				return components.AsReadOnly();
			}
		}

		public IBaseCollection<EmbeddedElement> Embeddeds
		{
			get
			{
				BaseCollection<EmbeddedElement> embeddeds = new BaseCollection<EmbeddedElement>();
				foreach (IPXComposerInstanceElement item in m_Items)
				{
					if (item is EmbeddedElement)
						embeddeds.Add((EmbeddedElement)item);
				}
				return embeddeds.AsReadOnly();
			}
		}

		public IBaseCollection<FreeStyleElement> FreeStyles
		{
			get
			{
				BaseCollection<FreeStyleElement> freeStyles = new BaseCollection<FreeStyleElement>();
				foreach (IPXComposerInstanceElement item in m_Items)
				{
					if (item is FreeStyleElement)
						freeStyles.Add((FreeStyleElement)item);
				}
				return freeStyles.AsReadOnly();
			}
		}

		public IBaseCollection<RectangleElement> Rectangles
		{
			get
			{
				BaseCollection<RectangleElement> rectangles = new BaseCollection<RectangleElement>();
				foreach (IPXComposerInstanceElement item in m_Items)
				{
					if (item is RectangleElement)
						rectangles.Add((RectangleElement)item);
				}
				return rectangles.AsReadOnly();
			}
		}

		public IBaseCollection<RegionsElement> Regions
		{
			get
			{
				BaseCollection<RegionsElement> regions = new BaseCollection<RegionsElement>();
				foreach (IPXComposerInstanceElement item in m_Items)
				{
					if (item is RegionsElement)
						regions.Add((RegionsElement)item);
				}
				return regions.AsReadOnly();
			}
		}

		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
		}

		/// <summary>
		/// Unlike the filtered properties, this returns the live list itself, so additions made
		/// through it still raise ItemAdded and get the same parent wiring and type check.
		/// </summary>
		public IBaseCollection<IPXComposerInstanceElement> Items
		{
			get { return m_Items; }
		}
		#endregion

		#region Public Methods
		#region IEnumerable Members
		public IEnumerator<IPXComposerInstanceElement> GetEnumerator()
		{
			return m_Items.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return m_Items.GetEnumerator();
		}
		#endregion

		/// <summary>
		/// Accepts any IPXComposerInstanceElement at compile time, but Items_ItemAdded raises a
		/// PatternInstanceException for anything other than the six layout types.
		/// </summary>
		public void Add(IPXComposerInstanceElement item)
		{
			m_Items.Add(item);
		}

		/// <summary>
		/// Each Add helper creates an empty child, appends it after the existing items and returns
		/// it for the caller to fill in; its Parent is set by the ItemAdded handler, not here.
		/// </summary>
		public ColumnsElement AddColumns()
		{
			ColumnsElement columns = new ColumnsElement();
			m_Items.Add(columns);
			return columns;
		}

		private void Columns_ItemAdded(object sender, CollectionItemEventArgs<ColumnsElement> e)
		{
			e.Data.Parent = this;
		}

		public ComponentElement AddComponent()
		{
			ComponentElement component = new ComponentElement();
			m_Items.Add(component);
			return component;
		}

		private void Components_ItemAdded(object sender, CollectionItemEventArgs<ComponentElement> e)
		{
			e.Data.Parent = this;
		}

		public EmbeddedElement AddEmbedded()
		{
			EmbeddedElement embedded = new EmbeddedElement();
			m_Items.Add(embedded);
			return embedded;
		}

		private void Embeddeds_ItemAdded(object sender, CollectionItemEventArgs<EmbeddedElement> e)
		{
			e.Data.Parent = this;
		}

		public FreeStyleElement AddFreeStyle()
		{
			FreeStyleElement freeStyle = new FreeStyleElement();
			m_Items.Add(freeStyle);
			return freeStyle;
		}

		public FreeStyleElement AddFreeStyle(string name)
		{
			FreeStyleElement freeStyle = new FreeStyleElement(name);
			m_Items.Add(freeStyle);
			return freeStyle;
		}

		/// <summary>
		/// Searches a fresh FreeStyles snapshot, comparing names with ==, which is an ordinal,
		/// case-sensitive match.
		/// </summary>
		public FreeStyleElement FindFreeStyle(string name)
		{
			return FreeStyles.Find(delegate(FreeStyleElement freeStyleElement) { return freeStyleElement.Name == name; });
		}

		private void FreeStyles_ItemAdded(object sender, CollectionItemEventArgs<FreeStyleElement> e)
		{
			e.Data.Parent = this;
		}

		public RectangleElement AddRectangle()
		{
			RectangleElement rectangle = new RectangleElement();
			m_Items.Add(rectangle);
			return rectangle;
		}

		private void Rectangles_ItemAdded(object sender, CollectionItemEventArgs<RectangleElement> e)
		{
			e.Data.Parent = this;
		}

		public RegionsElement AddRegions()
		{
			RegionsElement regions = new RegionsElement();
			m_Items.Add(regions);
			return regions;
		}

		public RegionsElement AddRegions(string name)
		{
			RegionsElement regionsElement = new RegionsElement(name);
			m_Items.Add(regionsElement);
			return regionsElement;
		}

		public RegionsElement FindRegions(string name)
		{
			return Regions.Find(delegate(RegionsElement regionsElement) { return regionsElement.Name == name; });
		}

		private void Regions_ItemAdded(object sender, CollectionItemEventArgs<RegionsElement> e)
		{
			e.Data.Parent = this;
		}

		/// <summary>
		/// Documentation contents go into the separate documentation element rather than into
		/// Items, so they skip the type check and are not enumerated with the form's children.
		/// </summary>
		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement documentationContent = new DocumentationContentElement();
			m_Documentation.Add(documentationContent);
			return documentationContent;
		}

		#endregion

		#region Internal Methods

		/// <summary>
		/// Parent has a setter on each concrete type, so the element must be cast to its own type
		/// before it can be attached. An unlisted type raises an exception that names both the
		/// child type and this type.
		/// </summary>
		private void Items_ItemAdded(object sender, CollectionItemEventArgs<IPXComposerInstanceElement> e)
		{
			if (e.Data is ColumnsElement)
				((ColumnsElement)e.Data).Parent = this;
			else if (e.Data is ComponentElement)
				((ComponentElement)e.Data).Parent = this;
			else if (e.Data is EmbeddedElement)
				((EmbeddedElement)e.Data).Parent = this;
			else if (e.Data is FreeStyleElement)
				((FreeStyleElement)e.Data).Parent = this;
			else if (e.Data is RectangleElement)
				((RectangleElement)e.Data).Parent = this;
			else if (e.Data is RegionsElement)
				((RegionsElement)e.Data).Parent = this;
			else
				throw new PatternInstanceException(string.Format("An object of an unexpected type {0} was added as child of {1}.", e.Data.GetType(), GetType()));
		}

		private string m_InternalPath;

		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}

		/// <summary>
		/// The element type is checked before Initialize runs, so a rejected element leaves the
		/// current children untouched; once the check passes, all children are rebuilt from
		/// scratch.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;

			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "Form")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Form"));
			Initialize();

			m_ElementName = element.Name;

			// Each child is dispatched on its name. A layout child is loaded into a new object and
			// then added, which sets its parent. Documentation children are unpacked into content
			// entries. Any other name is skipped silently.
			foreach (PatternInstanceElement childElement in element.Children)
			{
				switch (childElement.Name)
				{
					case "columns":
						ColumnsElement style_column = new ColumnsElement();
						style_column.LoadFrom(childElement);
						this.Add(style_column);
						break;
					case "component":
						ComponentElement style_component = new ComponentElement();
						style_component.LoadFrom(childElement);
						this.Add(style_component);
						break;
					case "embedded":
						EmbeddedElement style_embedded = new EmbeddedElement();
						style_embedded.LoadFrom(childElement);
						this.Add(style_embedded);
						break;
					case "freeStyle":
						FreeStyleElement style_freeStyle = new FreeStyleElement();
						style_freeStyle.LoadFrom(childElement);
						this.Add(style_freeStyle);
						break;
					case "rectangle":
						RectangleElement style_rectangle = new RectangleElement();
						style_rectangle.LoadFrom(childElement);
						this.Add(style_rectangle);
						break;
					case "regions":
						RegionsElement style_regions = new RegionsElement();
						style_regions.LoadFrom(childElement);
						this.Add(style_regions);
						break;
					case "documentation":
						foreach (PatternInstanceElement nestedChildElement in childElement.Children)
						{
							DocumentationContentElement content = new DocumentationContentElement();
							content.LoadFrom(nestedChildElement);
							this.Documentation.Add(content);
						}
						break;
				}
			}
		}

		/// <summary>
		/// Clears the target with Initialize, then writes documentation first and one child per
		/// item in list order, using the names LoadFrom reads. A save followed by a load therefore
		/// keeps the order of the layout children.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "Form")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Form"));

			element.Initialize();

			if (m_Documentation != null)
			{
				// The documentation node is created only when there is content, and each entry
				// then looks it up again by name; an empty documentation block writes nothing at
				// all.
				if (m_Documentation.Count > 0)
					element.Children.AddNewElement("documentation");
				foreach (DocumentationContentElement content in Documentation)
				{
					PatternInstanceElement nestedChildElement = element.Children["documentation"].Children.AddNewElement("content");
					content.SaveTo(nestedChildElement);
				}
			}

			foreach (IPXComposerInstanceElement item in m_Items)
			{
				if (item is ColumnsElement)
				{
					PatternInstanceElement column = element.Children.AddNewElement("columns");
					((ColumnsElement)item).SaveTo(column);
				}
				else if (item is ComponentElement)
				{
					PatternInstanceElement component = element.Children.AddNewElement("component");
					((ComponentElement)item).SaveTo(component);
				}
				else if (item is EmbeddedElement)
				{
					PatternInstanceElement embedded = element.Children.AddNewElement("embedded");
					((EmbeddedElement)item).SaveTo(embedded);
				}
				else if (item is FreeStyleElement)
				{
					PatternInstanceElement freeStyle = element.Children.AddNewElement("freeStyle");
					((FreeStyleElement)item).SaveTo(freeStyle);
				}
				else if (item is RectangleElement)
				{
					PatternInstanceElement rectangle = element.Children.AddNewElement("rectangle");
					((RectangleElement)item).SaveTo(rectangle);
				}
				else if (item is RegionsElement)
				{
					PatternInstanceElement regions = element.Children.AddNewElement("regions");
					((RegionsElement)item).SaveTo(regions);
				}

			}

			// Records the path of the element just written, keeping InternalPath in step with the
			// saved tree.
			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
				element.Attributes[attName] = attValue;
		}

		/// <summary>
		/// Copies the documentation and clones each child through its own Clone; adding the copies
		/// through Add reparents them to the new form. The copy has no Parent and keeps the default
		/// element name, because neither is copied.
		/// </summary>
		public FormElement Clone()
		{
			FormElement result = new FormElement();
			foreach (DocumentationContentElement content in Documentation)
				result.Documentation.Add(content.Clone());
			foreach (IPXComposerInstanceElement item in this)
			{
				result.Add(item.Clone());
			}
			return result;
		}

		IPXComposerInstanceElement IPXComposerInstanceElement.Clone()
		{
			return this.Clone();
		}
		//** InternalGetElement

		internal object GetElement(List<string> path)
		{
			// Resolves the path one segment at a time, removing from the caller's list the segment
			// it reads before passing the rest down, so the list is shorter after the call. An
			// empty path names this form itself.
			if (path.Count == 0)
				return this;
			string childName;
			int index;
			PXComposerInstance.ParseChildPath(path[0], out childName, out index);
			path.RemoveAt(0);
			// The index counts only children of the named type, not positions in Items. For
			// example, with items [rectangle, freeStyle, rectangle], a rectangle segment with
			// index 1 reaches the third item. An out-of-range index returns null, while an unknown
			// name throws.
			switch (childName)
			{
				case "columns":
					if ((Columns != null) && (index >= 0) && (index < Columns.Count))
						return Columns[index].GetElement(path);
					break;
				case "component":
					if ((Components != null) && (index >= 0) && (index < Components.Count))
						return Components[index].GetElement(path);
					break;
				case "embedded":
					if ((Embeddeds != null) && (index >= 0) && (index < Embeddeds.Count))
						return Embeddeds[index].GetElement(path);
					break;
				case "freeStyle":
					if ((FreeStyles != null) && (index >= 0) && (index < FreeStyles.Count))
						return FreeStyles[index].GetElement(path);
					break;
				case "rectangle":
					if ((Rectangles != null) && (index >= 0) && (index < Rectangles.Count))
						return Rectangles[index].GetElement(path);
					break;
				case "regions":
					if ((Regions != null) && (index >= 0) && (index < Regions.Count))
						return Regions[index].GetElement(path);
					break;
				// Documentation is resolved in two levels: documentation alone returns the whole
				// block, and otherwise the next segment must be content with an index into its
				// entries. Any other nested name throws.
				case "documentation":
					if (path.Count == 0)
						return Documentation;
					string nestedChildName;
					int nestedIndex;
					PXComposerInstance.ParseChildPath(path[0], out nestedChildName, out nestedIndex);
					if (nestedChildName != "content")
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName + "/" + nestedChildName, GetType()));
					path.RemoveAt(0);
					if ((Documentation != null) && (nestedIndex >= 0) && (nestedIndex < Documentation.Count))
						return Documentation[nestedIndex].GetElement(path);
					break;
				default:
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, GetType()));
			}
			return null;
		}
		//** EO InternalGetElement

		public override string ToString()
		{
			// Returns a fixed label, whatever the form contains.
			return "Form";
		}
		#endregion

//#> Form Class Variables * Variables after this delimiter will be preserved on regenerate
//#< Form Class Variables
	}
}
