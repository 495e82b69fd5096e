/*
 * Holds an ordered collection of ControlInfoValueElement entries and a list of documentation
 * content for one control, and moves them to and from a PatternInstanceElement tree. An ItemAdded
 * handler makes this object the Parent of each entry added to the collection. That link lets every
 * entry reach Instance through this object and its ControlInfoElement parent. LoadFrom builds one
 * entry per "controlInfoValue" child and content items from the "documentation" child, and SaveTo
 * writes them back in the same shape. GetElement walks a path of segments to an entry, the
 * documentation or a content item and hands the rest of the path to that child.
 */
using System;
using System.Collections.Generic;

using Artech.Common;
using Artech.Common.Helpers;
using Artech.Common.Helpers.Structure;
using Artech.Common.Collections;
using Artech.Common.Properties;
using Artech.Udm.Framework;
using Artech.Architecture.Common;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Descriptors;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXParameterRequest
{
	public class ControlInfoValuesElement : IPXParameterRequestInstanceElement
	{
		#region internal
		protected string m_ElementName;
		private BaseCollection<ControlInfoValueElement> m_ControlInfoValues;
		private DocumentationElement m_Documentation;
		private ControlInfoElement m_Parent;
		private string m_InternalPath;
		#endregion

		#region public
		public ControlInfoValuesElement()
		{
			Initialize();
		}

		public void Initialize()
		{

			m_ElementName = "<Unknown>";

			m_ControlInfoValues = new BaseCollection<ControlInfoValueElement>();
			// Initialize creates a new collection and subscribes the handler to it. Entries in an
			// earlier collection are dropped from this object, so a reload replaces them rather
			// than adding to them.
			m_ControlInfoValues.ItemAdded += new EventHandler<CollectionItemEventArgs<ControlInfoValueElement>>(ControlInfoValues_ItemAdded);
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}

		public PXParameterRequestInstance Instance
		{
			get
			{
				// Follows Parent upward to the instance; throws when Parent has not been set.
				return Parent.Instance;
			}
		}

		public ControlInfoElement Parent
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

		public IBaseCollection<ControlInfoValueElement> ControlInfoValues
		{
			get
			{
				return m_ControlInfoValues;
			}
		}

		public DocumentationElement Documentation
		{
			get
			{
				return m_Documentation;
			}
		}

		public ControlInfoValueElement AddControlInfoValue()
		{
			ControlInfoValueElement childElement = new ControlInfoValueElement();
			// Adding through the collection raises ItemAdded, which sets the new entry's Parent to
			// this object.
			m_ControlInfoValues.Add(childElement);

			return childElement;
		}

		private void ControlInfoValues_ItemAdded(object sender, CollectionItemEventArgs<ControlInfoValueElement> e)
		{
			// Runs for every add, whether from AddControlInfoValue, LoadFrom, Clone or a caller
			// using ControlInfoValues.Add, so entries never need Parent set by hand.
			e.Data.Parent = this;
		}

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

		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;

			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			if (element.Type != "ControlInfoValues")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'",
					this.GetType().FullName,
					"ControlInfoValues"));
			}

			Initialize();
			m_ElementName = element.Name;

			// Entries keep child order. For example, two "controlInfoValue" children load as
			// indexes 0 and 1, the indexes GetElement uses. Children with unknown names are
			// skipped.
			foreach (PatternInstanceElement childElement in element.Children)
			{
				switch (childElement.Name)
				{
					case "controlInfoValue":
						ControlInfoValueElement obj_controlInfoValue = new ControlInfoValueElement();
						obj_controlInfoValue.LoadFrom(childElement);
						this.ControlInfoValues.Add(obj_controlInfoValue);
						break;
					case "documentation":
						// Anonymous element (no data)
						foreach (PatternInstanceElement anonymousChildElement in childElement.Children)
						{
							DocumentationContentElement anonymousChild = new DocumentationContentElement();
							anonymousChild.LoadFrom(anonymousChildElement);
							Documentation.Add(anonymousChild);
						}
						break;
					default:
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

			if (element.Type != "ControlInfoValues")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'",
					this.GetType().FullName,
					"ControlInfoValues"));
			}

			// The target is reinitialized before writing, so its children are rebuilt from this
			// object's current state.
			element.Initialize();

			#region ControlInfoValues

			if (m_ControlInfoValues != null)
			{
				foreach (ControlInfoValueElement controlInfoValueElement in ControlInfoValues)
				{
					// Each entry gets its own "controlInfoValue" child and writes its attributes
					// and documentation into it.
					PatternInstanceElement childElement = element.Children.AddNewElement("controlInfoValue");
					controlInfoValueElement.SaveTo(childElement);
				}
			}

			#endregion

			#region Documentation

			// Anonymous element (no data)
			if (m_Documentation != null)
			{
				// The "documentation" child exists only when there is content, and the loop below
				// runs only then, so its indexer lookup finds that child.
				if (m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}

				foreach (DocumentationContentElement documentationContentElement in Documentation)
				{
					PatternInstanceElement childElement = element.Children["documentation"].Children.AddNewElement("content");
					documentationContentElement.SaveTo(childElement);
				}
			}

			#endregion

			// After saving, the object records the path of the element it was written to.
			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}

		public ControlInfoValuesElement Clone()
		{
			ControlInfoValuesElement clon = new ControlInfoValuesElement();

			#region ControlInfoValues

			foreach (ControlInfoValueElement controlInfoValueElement in ControlInfoValues)
			{
				// Each entry clone copies text, value and documentation. Adding the copy to the
				// new collection makes the clone its Parent, not this object.
				clon.ControlInfoValues.Add(controlInfoValueElement.Clone());
			}

			#endregion

			#region Documentation

			foreach (DocumentationContentElement obj in Documentation)
			{
				clon.Documentation.Add(obj.Clone());
			}

			#endregion

			return clon;
		}

		IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// Consumes the caller's list: each handled segment is removed, so the list is shorter on
		/// return. An empty path returns this object.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}

			string currentChildName;
			int currentIndex;
			PXParameterRequestInstance.ParseChildPath(path[0], out currentChildName, out currentIndex);
			path.RemoveAt(0);

			switch (currentChildName)
			{
				case "controlInfoValue":
					// Example: with two entries, a segment parsed as controlInfoValue with index 1
					// passes the remaining segments to entry 1; index 2 or -1 returns null instead
					// of throwing.
					if ((ControlInfoValues != null) && (currentIndex >= 0 && currentIndex < ControlInfoValues.Count))
					{
						return ControlInfoValues[currentIndex].GetElement(path);
					}
					return null;
				case "documentation":
					// A bare "documentation" segment returns the whole list; any further segment
					// must parse to "content" or the lookup throws.
					if (path.Count == 0)
					{
						return Documentation;
					}
					else
					{
						string childName;
						int index;
						PXParameterRequestInstance.ParseChildPath(path[0], out childName, out index);
						if (childName != "content")
						{
							throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", currentChildName + "/" + childName, GetType()));
						}
						path.RemoveAt(0);

						if ((Documentation != null) && (index >= 0 && index < Documentation.Count))
						{
							return Documentation[index].GetElement(path);
						}
					}
					return null;
				default:
					break;
			}
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", currentChildName, GetType()));
		}
		#endregion

		public override string ToString()
		{
			// Fixed label; it does not depend on the number of entries.
			return "Control Info Values";
		}
	}
}
