/*
 * Holds one entry of a control's value list: a text and a value string, each with a flag telling
 * whether it was set explicitly, plus a list of documentation content items. LoadFrom fills these
 * from a PatternInstanceElement with its attributes and "documentation" children. SaveTo writes
 * back only the explicitly set attributes and puts the documentation under a single
 * "documentation" child. GetElement follows a list of path segments down to this object, its
 * documentation or one content item. Instance is reached through the owning
 * ControlInfoValuesElement, which assigns Parent when the entry is added to its collection.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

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
	public class ControlInfoValueElement : IPXParameterRequestInstanceElement
	{
		#region internal
		protected string m_ElementName;
		private string m_Text;
		/// <summary>
		/// Set false by the Text setter or by a loaded non-default attribute; SaveAttribute writes
		/// "text" only while this is false.
		/// </summary>
		private bool m_IsTextDefault;
		private string m_Value;
		private bool m_IsValueDefault;
		private DocumentationElement m_Documentation;
		private ControlInfoValuesElement m_Parent;
		private string m_InternalPath;
		#endregion

		#region public
		public ControlInfoValueElement()
		{
			Initialize();
		}

		public void Initialize()
		{

			// Placeholder until LoadFrom copies the name of the element it reads.
			m_ElementName = "<Unknown>";

			m_Text = "";
			m_IsTextDefault = true;
			m_Value = "";
			m_IsValueDefault = true;
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}

		public PXParameterRequestInstance Instance
		{
			get
			{
				// Requires Parent to be set; an entry not yet added to a ControlInfoValuesElement
				// collection has a null Parent and this getter throws.
				return Parent.Instance;
			}
		}

		public ControlInfoValuesElement Parent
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

		public string Text
		{
			get
			{
				return m_Text;
			}

			set
			{
				m_Text = value;
				// Any assignment, even of an empty string, marks the text as explicit, so SaveTo
				// will write it.
				m_IsTextDefault = false;
			}
		}

		public string Value
		{
			get
			{
				return m_Value;
			}

			set
			{
				m_Value = value;
				m_IsValueDefault = false;
			}
		}

		public DocumentationElement Documentation
		{
			get
			{
				return m_Documentation;
			}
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

			if (element.Type != "ControlInfoValue")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'",
					this.GetType().FullName,
					"ControlInfoValue"));
			}

			// Resets every field and replaces Documentation with a new empty list, so loading into
			// a used object does not append to its old content.
			Initialize();
			m_ElementName = element.Name;

			m_Text = element.Attributes.GetPropertyValue<string>("text");
			// Keeping the stored default state means a load followed by SaveTo writes back only
			// the attributes that were explicitly set.
			m_IsTextDefault = element.Attributes.IsPropertyDefault("text");

			m_Value = element.Attributes.GetPropertyValue<string>("value");
			m_IsValueDefault = element.Attributes.IsPropertyDefault("value");

			// Children with other names are ignored; each child of "documentation" becomes one
			// content item, in stored order.
			foreach (PatternInstanceElement childElement in element.Children)
			{
				switch (childElement.Name)
				{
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

			if (element.Type != "ControlInfoValue")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'",
					this.GetType().FullName,
					"ControlInfoValue"));
			}

			element.Initialize();
			// The serializing flag is raised before the attributes are written and reset at the
			// end of the method.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			SaveAttribute(element, "text", m_Text, m_IsTextDefault);
			SaveAttribute(element, "value", m_Value, m_IsValueDefault);

			#region Documentation
			// Anonymous element (no data)
			if (m_Documentation != null)
			{
				// The "documentation" child is created only when there is content; the loop below
				// runs only in that case, so its indexer lookup finds that child.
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
			// Example: a new entry has Text "" with the default flag, so no "text" attribute is
			// written; after Text = "A", the "text" attribute is set to "A".
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}

		public ControlInfoValueElement Clone()
		{
			ControlInfoValueElement clon = new ControlInfoValueElement();

			clon.Text = this.Text;
			clon.Value = this.Value;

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
				case "documentation":
					// A bare "documentation" segment returns the whole documentation list; the
					// index parsed from that segment is not used.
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

						// An out-of-range content index returns null instead of throwing, while a
						// child name other than "content" throws.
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

		#region Methods
		public override string ToString()
		{
			// Example: Value "1" and Text "Yes" give "1 - Yes".
			return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} - {1}", this.Value, this.Text);
		}
		#endregion
	}
}
