/*
 * Models one column of a pattern layout in memory: an ordered child list that mixes six element
 * kinds, a separate documentation list and a width attribute. Adding a child fires the list's
 * ItemAdded event, which points the child's Parent back at this column or throws for any other
 * kind, so Add, the AddX methods and LoadFrom all pass through the same check. LoadFrom rebuilds
 * the whole object from a stored PatternInstanceElement tree, and SaveTo writes it back in list
 * order, so a save followed by a load keeps the interleaving of child kinds. GetElement walks a
 * list of path segments down through the typed child views, and Clone makes a detached deep copy.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using Artech.Common.Helpers;
using Artech.Common.Collections;
using Artech.Common.Properties;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;


namespace SyriVia.Patterns.PXComposer
{
	/// <summary>
	/// Define el comportamiento de un elemento Column.
	/// </summary>
	public class ColumnElement : IEnumerable<IPXComposerInstanceElement>, IEnumerable, IPXComposerInstanceElement
	{
		#region Members working in designtime
		#region Meber variables
		/// <summary>
		/// Filled from the stored element's name by LoadFrom; it is "&lt;Unknown&gt;" until then,
		/// and Clone does not copy it.
		/// </summary>
		protected string m_ElementName;
		#endregion

		#region Misc methods and properties
		public ColumnElement()
		{
			Initialize();
		}

		/// <summary>
		/// Resets every field and replaces both child lists with new empty ones, so any children
		/// held before are dropped. The constructor calls it, and LoadFrom calls it again so
		/// loading starts from a blank object.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_Width = "";
			m_IsWidthDefault = true;
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
			m_Items = new BaseCollection<IPXComposerInstanceElement>();
			// The handler is attached to each new list; without it, added children would keep a
			// null Parent and Instance would fail on them.
			m_Items.ItemAdded += new EventHandler<CollectionItemEventArgs<IPXComposerInstanceElement>>(Items_ItemAdded);
		}

		/// <summary>
		/// Get the PXComposerInstance this element belongs to.
		/// If it doesn't (i.e. its a clone, this property throws an exception.
		/// </summary>
		public PXComposerInstance Instance
		{
			// Delegates to the parent, so the answer comes from further up the tree; casting a
			// null Parent succeeds, and the member access then throws NullReferenceException.
			get { return ((IPXComposerInstanceElement)Parent).Instance; }
		}

		private ColumnsElement m_Parent; /// See ColumnElement.Parent
		/// <summary>
		/// Set by the ItemAdded handler of the owning ColumnsElement when this column is added to
		/// its list; Clone leaves it null.
		/// </summary>
		public ColumnsElement Parent
		{
			get { return m_Parent;  }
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

		#endregion

		//PXComposerInstanceElementInternals

		private string m_Width; // See ColumnElement.Width
		/// <summary>
		/// True while width still holds its initial or stored default value; the Width setter
		/// clears it, and SaveAttribute writes width only when it is false.
		/// </summary>
		private bool m_IsWidthDefault;
		private DocumentationElement m_Documentation; // See ColumnElement.Documentation
		/// <summary>
		/// One ordered list holds all six child kinds; the typed properties below are filtered
		/// views built from it.
		/// </summary>
		private BaseCollection<IPXComposerInstanceElement> m_Items; // See ColumnElement.Items
		//PXComposerInstanceElementAccessors

		/// <summary>
		/// Gets or sets the element "width".
		/// </summary>
		public string Width
		{
			get { return m_Width; }
			// Any assignment marks the width as set, even an empty string or an unchanged value,
			// so SaveTo will write it.
			set { m_Width = value; m_IsWidthDefault = false; }
		}

		/// <summary>
		/// Collection of child elements columns.
		/// </summary>
		public IBaseCollection<ColumnsElement> Columns
		{
			get
			{
				// Builds a new list on every call by filtering m_Items, so positions count only
				// children of this kind: with items [component, columns, component], Components[1]
				// is the third item. The result is a snapshot, so children added later do not show
				// up in it.
				IBaseCollection<ColumnsElement> l = new BaseCollection<ColumnsElement>();
				foreach (IPXComposerInstanceElement item in m_Items)
				{
					if (item is ColumnsElement)
					{
						l.Add((ColumnsElement)item);
					}
				}
				return l.AsReadOnly();
			}
		}

		/// <summary>
		/// Collection of child elements component.
		/// </summary>
		public IBaseCollection<ComponentElement> Components
		{
			get
			{
				IBaseCollection<ComponentElement> l = new BaseCollection<ComponentElement>();
				foreach (IPXComposerInstanceElement item in m_Items)
				{
					if (item is ComponentElement)
					{
						l.Add((ComponentElement)item);
					}
				}
				return l.AsReadOnly();
			}
		}

		/// <summary>
		/// Collection of child elements embedded.
		/// </summary>
		public IBaseCollection<EmbeddedElement> Embeddeds
		{
			get
			{
				IBaseCollection<EmbeddedElement> l = new BaseCollection<EmbeddedElement>();
				foreach (IPXComposerInstanceElement item in m_Items)
				{
					if (item is EmbeddedElement)
					{
						l.Add((EmbeddedElement)item);
					}
				}
				return l.AsReadOnly();
			}
		}

		/// <summary>
		/// Collection of child elements freeStyle.
		/// </summary>
		public IBaseCollection<FreeStyleElement> FreeStyles
		{
			get
			{
				IBaseCollection<FreeStyleElement> l = new BaseCollection<FreeStyleElement>();
				foreach (IPXComposerInstanceElement item in m_Items)
				{
					if (item is FreeStyleElement)
					{
						l.Add((FreeStyleElement)item);
					}
				}
				return l.AsReadOnly();
			}
		}

		/// <summary>
		/// Collection of child elements rectangle.
		/// </summary>
		public IBaseCollection<RectangleElement> Rectangles
		{
			get
			{
				IBaseCollection<RectangleElement> l = new BaseCollection<RectangleElement>();
				foreach (IPXComposerInstanceElement item in m_Items)
				{
					if (item is RectangleElement)
					{
						l.Add((RectangleElement)item);
					}
				}
				return l.AsReadOnly();
			}
		}

		/// <summary>
		/// Collection of child elements regions.
		/// </summary>
		public IBaseCollection<RegionsElement> Regions
		{
			get
			{
				// Filtered the same way as the other views; FindRegions and GetElement rebuild it
				// on each call.
				IBaseCollection<RegionsElement> l = new BaseCollection<RegionsElement>();
				foreach (IPXComposerInstanceElement item in m_Items)
				{
					if (item is RegionsElement)
					{
						l.Add((RegionsElement)item);
					}
				}
				return l.AsReadOnly();
			}
		}

		/// <summary>
		/// Gets the element "documentation".
		/// </summary>
		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
		}

		/// <summary>
		/// Gets the element "items".
		/// </summary>
		public IBaseCollection<IPXComposerInstanceElement> Items
		{
			get { return m_Items; }
		}

		/// <summary>
		/// This is like a per-node iterator.
		/// </summary>
		public IEnumerator<IPXComposerInstanceElement> GetEnumerator()
		{
			// Enumerates m_Items only, so documentation entries are not included.
			return m_Items.GetEnumerator();
		}

		/// <summary>
		/// This is like a per-node iterator.
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return ((IEnumerable)m_Items).GetEnumerator();
		}

		/// <summary>
		/// Goes through m_Items so that the ItemAdded handler sets Parent, or throws for an
		/// unsupported kind.
		/// </summary>
		public void Add(IPXComposerInstanceElement item)
		{
			m_Items.Add(item);
		}

		public ColumnsElement AddColumns()
		{
			// The ItemAdded handler parents the new child before it is returned, so the caller can
			// reach Instance through it at once if this column has a parent chain.
			ColumnsElement result = new ColumnsElement();
			m_Items.Add(result);
			return result;
		}

		private void Columns_ItemAdded(object sender, CollectionItemEventArgs<ColumnsElement> e)
		{
			e.Data.Parent = this;
		}

		public ComponentElement AddComponent()
		{
			ComponentElement result = new ComponentElement();
			m_Items.Add(result);
			return result;
		}

		private void Components_ItemAdded(object sender, CollectionItemEventArgs<ComponentElement> e)
		{
			e.Data.Parent = this;
		}

		public EmbeddedElement AddEmbedded()
		{
			EmbeddedElement result = new EmbeddedElement();
			m_Items.Add(result);
			return result;
		}

		private void Embeddeds_ItemAdded(object sender, CollectionItemEventArgs<EmbeddedElement> e)
		{
			e.Data.Parent = this;
		}

		public FreeStyleElement AddFreeStyle()
		{
			FreeStyleElement result = new FreeStyleElement();
			m_Items.Add(result);
			return result;
		}

		/// <summary>
		/// Create a new element of type freeStyle in this collection.
		/// </summary>
		/// <param name="name">The name of the new element</param>
		public FreeStyleElement AddFreeStyle(string name)
		{
			FreeStyleElement result = new FreeStyleElement(name);
			m_Items.Add(result);
			return result;
		}

		/// <summary>
		/// Gets the first element of type freeStyle with Name = name.
		/// </summary>
		public FreeStyleElement FindFreeStyle(string name)
		{
			// Returns the first freeStyle child, in list order, whose Name equals name exactly;
			// the comparison uses == and is case-sensitive.
			return FreeStyles.Find(delegate(FreeStyleElement freeStyleElement) { return (freeStyleElement.Name == name); });
		}

		private void FreeStyles_ItemAdded(object sender, CollectionItemEventArgs<FreeStyleElement> e)
		{
			e.Data.Parent = this;
		}

		public RectangleElement AddRectangle()
		{
			RectangleElement result = new RectangleElement();
			m_Items.Add(result);
			return result;
		}

		private void Rectangles_ItemAdded(object sender, CollectionItemEventArgs<RectangleElement> e)
		{
			e.Data.Parent = this;
		}

		public RegionsElement AddRegions()
		{
			RegionsElement result = new RegionsElement();
			m_Items.Add(result);
			return result;
		}

		/// <summary>
		/// Create a new element of type regions in this collection.
		/// </summary>
		/// <param name="name">The name of the new element</param>
		public RegionsElement AddRegions(string name)
		{
			RegionsElement result = new RegionsElement(name);
			m_Items.Add(result);
			return result;
		}

		/// <summary>
		/// Gets the first element of type regions with Name = name.
		/// </summary>
		public RegionsElement FindRegions(string name)
		{
			return Regions.Find(delegate(RegionsElement regionsElement) { return (regionsElement.Name == name); });
		}

		private void Regions_ItemAdded(object sender, CollectionItemEventArgs<RegionsElement> e)
		{
			e.Data.Parent = this;
		}

		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement result = new DocumentationContentElement();
			// Documentation entries live in their own list, not in m_Items, so the enumerator and
			// the typed views do not see them.
			m_Documentation.Add(result);
			return result;
		}

		/// <summary>
		/// Tests each supported kind in turn and returns after setting Parent; the casts are needed
		/// because each child class has its own Parent setter.
		/// </summary>
		private void Items_ItemAdded(object sender, CollectionItemEventArgs<IPXComposerInstanceElement> e)
		{
			if (e.Data is ColumnsElement)
			{
				((ColumnsElement)e.Data).Parent = this;
				return;
			}
			if (e.Data is ComponentElement)
			{
				((ComponentElement)e.Data).Parent = this;
				return;
			}
			if (e.Data is EmbeddedElement)
			{
				((EmbeddedElement)e.Data).Parent = this;
				return;
			}
			if (e.Data is FreeStyleElement)
			{
				((FreeStyleElement)e.Data).Parent = this;
				return;
			}
			if (e.Data is RectangleElement)
			{
				((RectangleElement)e.Data).Parent = this;
				return;
			}
			if (e.Data is RegionsElement)
			{
				((RegionsElement)e.Data).Parent = this;
				return;
			}

			// Any kind not listed above ends here with a PatternInstanceException.
			throw new PatternInstanceException(String.Format("An object of an unexpected type {0} was added as child of {1}.", e.Data.GetType(), this.GetType()));
		}

		#region XML para el snapshot

		#region Misc methods and properties
		private string m_InternalPath;
		public string InternalPath { get { return m_InternalPath; } internal set { m_InternalPath = value; } }
		#endregion

		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "Column")
			{
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Column"));
			}
			// Resetting here discards existing children, so loading into an object that is already
			// in use replaces its content rather than merging into it.
			this.Initialize();
			m_ElementName = element.Name;
			m_Width = element.Attributes.GetPropertyValue<string>("width");
			// Records whether the stored width was a default, so a later SaveTo writes it back
			// only when it was set explicitly.
			m_IsWidthDefault = element.Attributes.IsPropertyDefault("width");
			foreach (PatternInstanceElement item in element.Children)
			{
				// Children are matched by name in stored order, and a name with no case here is
				// skipped without error. Each child loads its own subtree before Add gives it this
				// column as Parent.
				switch (item.Name)
				{
					case "columns":
						{
							ColumnsElement newItem = new ColumnsElement();
							newItem.LoadFrom(item);
							Add(newItem);
							break;
						}
					case "component":
						{
							ComponentElement newItem = new ComponentElement();
							newItem.LoadFrom(item);
							Add(newItem);
							break;
						}
					case "embedded":
						{
							EmbeddedElement newItem = new EmbeddedElement();
							newItem.LoadFrom(item);
							Add(newItem);
							break;
						}
					case "freeStyle":
						{
							FreeStyleElement newItem = new FreeStyleElement();
							newItem.LoadFrom(item);
							Add(newItem);
							break;
						}
					case "rectangle":
						{
							RectangleElement newItem = new RectangleElement();
							newItem.LoadFrom(item);
							Add(newItem);
							break;
						}
					case "regions":
						{
							RegionsElement newItem = new RegionsElement();
							newItem.LoadFrom(item);
							Add(newItem);
							break;
						}
					// Stored documentation is a single wrapper child; each of its children is
					// loaded as a content entry, and the wrapper itself gets no object.
					case "documentation":
						foreach (PatternInstanceElement childElement in item.Children)
						{
							DocumentationContentElement newItem = new DocumentationContentElement();
							newItem.LoadFrom(childElement);
							Documentation.Add(newItem);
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
			if (element.Type != "Column")
			{
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Column"));
			}
			element.Initialize();
			// The flag is set before any attribute or child is written and reset as the last step;
			// if a child's SaveTo throws, the reset is not reached.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			// A width that is default or null is left out of the stored element.
			SaveAttribute(element, "width", m_Width, m_IsWidthDefault);
			if (m_Documentation != null)
			{
				// The wrapper is created only when there is documentation, which is also the only
				// case in which the loop below looks it up by name.
				if (m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}
				foreach (DocumentationContentElement item in this.Documentation)
				{
					PatternInstanceElement childElement = element.Children["documentation"].Children.AddNewElement("content");
					item.SaveTo(childElement);
				}
			}
			// Children are written in list order, each under the name LoadFrom matches, so a later
			// load gives back the same order.
			foreach (IPXComposerInstanceElement item in m_Items)
			{
				if (item is ColumnsElement)
				{
					PatternInstanceElement childElement = element.Children.AddNewElement("columns");
					((ColumnsElement)item).SaveTo(childElement);
				}
				else if (item is ComponentElement)
				{
					PatternInstanceElement childElement = element.Children.AddNewElement("component");
					((ComponentElement)item).SaveTo(childElement);
				}
				else if (item is EmbeddedElement)
				{
					PatternInstanceElement childElement = element.Children.AddNewElement("embedded");
					((EmbeddedElement)item).SaveTo(childElement);
				}
				else if (item is FreeStyleElement)
				{
					PatternInstanceElement childElement = element.Children.AddNewElement("freeStyle");
					((FreeStyleElement)item).SaveTo(childElement);
				}
				else if (item is RectangleElement)
				{
					PatternInstanceElement childElement = element.Children.AddNewElement("rectangle");
					((RectangleElement)item).SaveTo(childElement);
				}
				else if (item is RegionsElement)
				{
					PatternInstanceElement childElement = element.Children.AddNewElement("regions");
					((RegionsElement)item).SaveTo(childElement);
				}
			}
			// Taken from the target after saving, so it matches where this column was just
			// written.
			this.InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			// Skips default values and null; an empty string that was set explicitly is still
			// written.
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}
		#endregion

		/// <summary>
		/// Recursively copies the element and all it's child elements in memory.
		/// </summary>
		public ColumnElement Clone()
		{
			// The copy has no parent, element name or internal path; it gets a parent only when it
			// is added to a ColumnsElement's list.
			ColumnElement clone = new ColumnElement();
			clone.Width = Width;
			foreach (DocumentationContentElement item in Documentation)
			{
				clone.Documentation.Add(item.Clone());
			}
			foreach (IPXComposerInstanceElement item in this)
			{
				// Each child copies its own subtree through the interface Clone, and Add then
				// parents the copy to the clone.
				clone.Add(item.Clone());
			}
			return clone;
		}
		IPXComposerInstanceElement IPXComposerInstanceElement.Clone()
		{
			return this.Clone();
		}

		internal object GetElement(List<string> path)
		{
			// An empty path means this column is the target; each recursive level removes the
			// segment it consumes.
			if (path.Count == 0)
			{
				return this;
			}
			string childName;
			int childIndex;
			PXComposerInstance.ParseChildPath(path[0], out childName, out childIndex);
			// The caller's list is shortened in place, so it cannot be reused after the call.
			path.RemoveAt(0);
			string tempName;
			int tempIx;
			switch (childName)
			{
				case "columns":
					// The index counts only children of this kind, as in the typed views; an index
					// out of range gives null rather than an exception.
					return (Columns != null && childIndex >= 0 && childIndex < Columns.Count) ? Columns[childIndex].GetElement(path) : null;
				case "component":
					return (Components != null && childIndex >= 0 && childIndex < Components.Count) ? Components[childIndex].GetElement(path) : null;
				case "embedded":
					return (Embeddeds != null && childIndex >= 0 && childIndex < Embeddeds.Count) ? Embeddeds[childIndex].GetElement(path) : null;
				case "freeStyle":
					return (FreeStyles != null && childIndex >= 0 && childIndex < FreeStyles.Count) ? FreeStyles[childIndex].GetElement(path) : null;
				case "rectangle":
					return (Rectangles != null && childIndex >= 0 && childIndex < Rectangles.Count) ? Rectangles[childIndex].GetElement(path) : null;
				case "regions":
					return (Regions != null && childIndex >= 0 && childIndex < Regions.Count) ? Regions[childIndex].GetElement(path) : null;
				case "documentation":
					// "documentation" with nothing after it returns the whole list; a following
					// segment must name a content entry, whose index selects from the
					// documentation list.
					if (path.Count == 0)
					{
						return Documentation;
					}
					else
					{
						PXComposerInstance.ParseChildPath(path[0], out tempName, out tempIx);
						if (tempName != "content")
						{
							throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName + "/" + tempName, this.GetType()));
						}
						path.RemoveAt(0);
						return (Documentation != null && tempIx >= 0 && tempIx < Documentation.Count) ? Documentation[tempIx].GetElement(path) : null;
					}
				default:
					// An unknown child name throws, whereas a bad index gives null.
					throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName, this.GetType()));
			}
		}

		public override string ToString()
		{
			// Returns a fixed type name, the same for every column.
			return "Column";
		}
		#endregion
}
}
