/*
 * Holds the ordered list of layouts and the documentation of one Layouts element in a
 * PXParameterRequest instance, and copies them to and from the PatternInstanceElement tree. The
 * collection's ItemAdded handler sets each added layout's Parent to this object, so layouts added
 * through AddLayout, LoadFrom, Clone or the Layouts collection all point back here. LoadFrom and
 * SaveTo walk the "layout" and "documentation"/"content" children and delegate each layout to
 * LayoutElement. GetElement routes a path to the layout at a given index. Instance is asked of the
 * owning level element.
 */
using System;
using System.Collections.Generic;
using Artech.Packages.Patterns.Objects;
using Artech.Genexus.Common.Parts;
using Artech.Packages.Patterns;
using Artech.Common.Collections;
using Artech.Common.Properties;
using Artech.Common.Helpers;
using System.Security.Cryptography;
using Artech.Architecture.Common.Objects;
using SyriVia.Patterns.PXTools;
using SyriVia.Patterns.PXParameterRequest;
namespace SyriVia.Patterns.PXParameterRequest
{
	/// <summary>
	/// This object represents an element that belongs to an instance of pattern PXParameterRequest.
	/// </summary>
	public class LayoutsElement : IPXParameterRequestInstanceElement
	{
		/// <summary> Element name. This is the name you use when you write this element in the 'Element' attribute of the 'Layout' patterns. You should never overwrite it's value; it is used by the object's 'Save' functionality. </summary>
		protected string m_ElementName;
		/// <summary>
		/// Keeps layouts in insertion order, which SaveTo preserves and GetElement indexes into.
		/// </summary>
		private BaseCollection<SyriVia.Patterns.PXParameterRequest.LayoutElement> m_Layouts;
		private DocumentationElement m_Documentation;
		/// <summary>
		/// Set by the owning level element.
		/// </summary>
		private SyriVia.Patterns.PXParameterRequest.LevelElement m_Parent;
		private string m_InternalPath;
		public LayoutsElement()
		{
			Initialize();
		}
		/// <summary>
		/// Builds a new collection and subscribes the parent-setting handler to it. LoadFrom calls
		/// it again, so old layouts are discarded by replacing the collection rather than clearing
		/// it in place.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_Layouts = new BaseCollection<SyriVia.Patterns.PXParameterRequest.LayoutElement>();
			m_Layouts.ItemAdded += new EventHandler<CollectionItemEventArgs<SyriVia.Patterns.PXParameterRequest.LayoutElement>>(Layouts_ItemAdded);
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}
		/// <summary>
		/// Resolved through the parent level, so Parent must be set before this is used.
		/// </summary>
		public PXParameterRequestInstance Instance
		{
			get
			{
				return ((IPXParameterRequestInstanceElement)Parent).Instance;
			}
		}
		public SyriVia.Patterns.PXParameterRequest.LevelElement Parent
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
		IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Parent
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
		/// <summary>
		/// Exposed as an interface over the same collection; items added through it still get their
		/// Parent set by the ItemAdded handler.
		/// </summary>
		public IBaseCollection<SyriVia.Patterns.PXParameterRequest.LayoutElement> Layouts
		{
			get
			{
				return m_Layouts;
			}
		}
		public DocumentationElement Documentation
		{
			get
			{
				return m_Documentation;
			}
		}
		/// <summary> Use this method to Add child elements in collection 'Layouts'. </summary>
		public SyriVia.Patterns.PXParameterRequest.LayoutElement AddLayout()
		{
			SyriVia.Patterns.PXParameterRequest.LayoutElement childElement = new SyriVia.Patterns.PXParameterRequest.LayoutElement();
			m_Layouts.Add(childElement);
			return childElement;
		}
		/// <summary>
		/// Runs for every item added to m_Layouts and makes this element its parent, which
		/// LayoutElement.Instance depends on.
		/// </summary>
		private void Layouts_ItemAdded(object sender, CollectionItemEventArgs<SyriVia.Patterns.PXParameterRequest.LayoutElement> e)
		{
			e.Data.Parent = this;
		}
		/// <summary>
		/// Creates an empty content item, appends it to this element's documentation and returns it
		/// for the caller to fill in.
		/// </summary>
		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement childElement = new DocumentationContentElement();
			m_Documentation.Add(childElement);
			return childElement;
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
		/// Rebuilds from a pattern element of type "Layouts". Each "layout" child becomes a new
		/// LayoutElement in document order, documentation contents are appended, and children with
		/// other names are ignored.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}
			// A wrong type throws before Initialize runs, so the current layouts are kept.
			if (element.Type != "Layouts")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Layouts"));
			}
			Initialize();
			m_ElementName = element.Name;
			foreach (PatternInstanceElement childElement in element.Children)
			{
				switch (childElement.Name)
				{
					case "layout":
						// layout
						SyriVia.Patterns.PXParameterRequest.LayoutElement PXParameterRequest_LayoutVar = new SyriVia.Patterns.PXParameterRequest.LayoutElement();
						PXParameterRequest_LayoutVar.LoadFrom(childElement);
						// Adding through the collection fires ItemAdded, which sets the loaded
						// layout's parent.
						Layouts.Add(PXParameterRequest_LayoutVar);
						break;
					case "documentation":
						foreach (PatternInstanceElement childElement2 in childElement.Children)
						{
							DocumentationContentElement documentationContentElementVar = new DocumentationContentElement();
							documentationContentElementVar.LoadFrom(childElement2);
							Documentation.Add(documentationContentElementVar);
						}
						break;
				}
			}
		}
		/// <summary>
		/// Clears the target element and writes one "layout" child per layout in collection order,
		/// followed by the documentation contents. This element has no attributes of its own.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}
			if (element.Type != "Layouts")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Layouts"));
			}
			element.Initialize();
			if (m_Layouts != null)
			{
				foreach (SyriVia.Patterns.PXParameterRequest.LayoutElement PXParameterRequest_LayoutVar in Layouts)
				{
					PatternInstanceElement childElement = element.Children.AddNewElement("layout");
					PXParameterRequest_LayoutVar.SaveTo(childElement);
				}
			}
			if (m_Documentation != null)
			{
				// The documentation element is added only when there is content; the loop finds it
				// by name for each item.
				if (m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}
				foreach (DocumentationContentElement documentationContentElementVar in Documentation)
				{
					PatternInstanceElement childElement2 = element.Children["documentation"].Children.AddNewElement("content");
					documentationContentElementVar.SaveTo(childElement2);
				}
			}
			// Taken after writing, so it reflects the element just saved to.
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
		/// Deep copy: each layout and content item is cloned, and adding the clones to the new
		/// collection makes the new element their parent.
		/// </summary>
		public SyriVia.Patterns.PXParameterRequest.LayoutsElement Clone()
		{
			SyriVia.Patterns.PXParameterRequest.LayoutsElement result_clone = new SyriVia.Patterns.PXParameterRequest.LayoutsElement();
			foreach (SyriVia.Patterns.PXParameterRequest.LayoutElement layout_element in Layouts)
			{
				result_clone.Layouts.Add(layout_element.Clone());
			}
			foreach (DocumentationContentElement documentationcontentelement_element in Documentation)
			{
				result_clone.Documentation.Add(documentationcontentelement_element.Clone());
			}
			return result_clone;
		}
		IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Clone()
		{
			return Clone();
		}
		/// <summary>
		/// Consumes the caller's path list. An empty list returns this element. A "layout" segment
		/// selects the layout at its index and passes it the rest of the path. With three layouts,
		/// index 3 or a negative index returns null. Names other than "layout" or "documentation"
		/// throw PatternInstanceException.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}
			string nextChildName;
			int nextChildIndex;
			PXParameterRequestInstance.ParseChildPath(path[0], out nextChildName, out nextChildIndex);
			path.RemoveAt(0);
			switch (nextChildName)
			{
				case "layout":
					if ((Layouts != null) && (nextChildIndex >= 0) && (nextChildIndex < Layouts.Count))
					{
						return Layouts[nextChildIndex].GetElement(path);
					}
					return null;
				// "documentation" alone returns the collection; otherwise the next segment must be
				// "content", and an out-of-range index returns null.
				case "documentation":
					if (path.Count == 0)
					{
						return Documentation;
					}
					string nextChildName2;
					int nextChildIndex2;
					PXParameterRequestInstance.ParseChildPath(path[0], out nextChildName2, out nextChildIndex2);
					if (nextChildName2 != "content")
					{
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", nextChildName + "/" + nextChildName2, GetType()));
					}
					path.RemoveAt(0);
					if ((Documentation != null) && (nextChildIndex2 >= 0) && (nextChildIndex2 < Documentation.Count))
					{
						return Documentation[nextChildIndex2].GetElement(path);
					}
					return null;
			}
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", nextChildName, GetType()));
		}
		/// <summary>
		/// Always the fixed label "Layouts", whatever the contents.
		/// </summary>
		public override string ToString()
		{
			return "Layouts";
		}
	}
}
