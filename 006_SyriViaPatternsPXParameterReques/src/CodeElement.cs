/*
 * Holds one code entry, made of type, name and data strings plus a list of documentation content,
 * and converts it to and from a pattern instance element of type "Code". Each string has a flag
 * that records whether it still holds its default. LoadFrom copies those flags from the element's
 * attributes, the setters clear them, and SaveTo writes only values whose flag is off. GetElement
 * resolves a list of path segments to this object, its documentation list or an entry below it,
 * and Clone builds a detached copy. The owning CodesElement sets Parent, and Instance follows it
 * upward.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using Artech.Common.Helpers;

using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;


namespace SyriVia.Patterns.PXParameterRequest
{
	public class CodeElement : IPXParameterRequestInstanceElement
	{
		public CodeElement()
		{
			Initialize();
		}

		/// <summary>
		/// Resets every field to its default and replaces the documentation list with a new empty
		/// one whose parent is this element. LoadFrom calls it, so content from an earlier load is
		/// dropped.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";

			m_Type = null;
			m_IsTypeDefault = true;

			m_Name = "";
			m_IsNameDefault = true;

			m_Data = "";
			m_IsDataDefault = true;

			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}

		/// <summary>
		/// Reads through Parent, so it throws NullReferenceException until a CodesElement has set
		/// Parent.
		/// </summary>
		public PXParameterRequestInstance Instance
		{
			get
			{
				return Parent.Instance;
			}
		}

		/// <summary>
		/// Stays "&lt;Unknown&gt;" until LoadFrom copies the source element's name. Clone does not
		/// copy it.
		/// </summary>
		protected string m_ElementName;

		private CodesElement m_Parent;
		public CodesElement Parent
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

		private string m_Type;
		/// <summary>
		/// True while Type still holds the value from Initialize or a default attribute. Any
		/// assignment through Type clears it, even assigning the same value.
		/// </summary>
		private bool m_IsTypeDefault;
		public string Type
		{
			get
			{
				return m_Type;
			}
			set
			{
				m_Type = value;
				m_IsTypeDefault = false;
			}
		}


		private string m_Name;
		private bool m_IsNameDefault;
		public string Name
		{
			get
			{
				return m_Name;
			}
			set
			{
				m_Name = value;
				m_IsNameDefault = false;
			}
		}


		private string m_Data;
		private bool m_IsDataDefault;
		public string Data
		{
			get
			{
				return m_Data;
			}
			set
			{
				m_Data = value;
				m_IsDataDefault = false;
			}
		}


		private DocumentationElement m_Documentation;
		public DocumentationElement Documentation
		{
			get
			{
				return m_Documentation;
			}
		}

		/// <summary>
		/// Creates an empty content entry, appends it to Documentation and returns it for the
		/// caller to fill.
		/// </summary>
		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement l_DocumentationContent = new DocumentationContentElement();
			m_Documentation.Add(l_DocumentationContent);
			return l_DocumentationContent;
		}


		// InternalPath
		private string m_InternalPath;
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

		// LoadFrom

		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;

			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "Code")
			{
				throw new PatternInstanceException(
					string.Format(
	@"Objects of class '{0}' can only be loaded from elements of type '{1}'",
						GetType().FullName,
						"Code"
					)
				);
			}

			// Clears earlier state first, so repeated loads replace documentation rather than
			// merge it.
			Initialize();

			// m_ElementName
			m_ElementName = element.Name;

			// m_Type
			m_Type = element.Attributes.GetPropertyValue<string>("type");
			// Keeping the flag from the source lets a later SaveTo write back only the attributes
			// that were not default when loaded.
			m_IsTypeDefault = element.Attributes.IsPropertyDefault("type");

			// m_Name
			m_Name = element.Attributes.GetPropertyValue<string>("name");
			m_IsNameDefault = element.Attributes.IsPropertyDefault("name");

			// m_Data
			m_Data = element.Attributes.GetPropertyValue<string>("data");
			m_IsDataDefault = element.Attributes.IsPropertyDefault("data");

			// m_Documentation

			foreach (PatternInstanceElement l_ChildPatternElement in element.Children)
			{
				// Children other than "documentation" are ignored. Each child of a "documentation"
				// node becomes one content entry, in source order.
				switch (l_ChildPatternElement.Name)
				{
					case "documentation":
						foreach (PatternInstanceElement l_ChildPatternElement2 in l_ChildPatternElement.Children)
						{
							DocumentationContentElement l_Documentation = new DocumentationContentElement();
							l_Documentation.LoadFrom(l_ChildPatternElement2);
							Documentation.Add(l_Documentation);
						}
						break;
					default:
						break;
				}
			}
		}


		// SaveTo

		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "Code")
			{
				throw new PatternInstanceException(
					string.Format(
	@"Objects of class '{0}' can only be saved to elements of type '{1}'",
						GetType().FullName,
						"Code"
					)
				);
			}

			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			// m_Type
			SaveAttribute(element, "type", m_Type, m_IsTypeDefault);

			// m_Name
			SaveAttribute(element, "name", m_Name, m_IsNameDefault);

			// m_Data
			SaveAttribute(element, "data", m_Data, m_IsDataDefault);

			// m_Documentation
			if (m_Documentation != null)
			{
				// The single "documentation" node is created only when there is content. The loop
				// below looks it up by name, which works because the loop body runs only in that
				// case.
				if (m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}
				foreach (DocumentationContentElement l_Documentation in this.Documentation)
				{
					PatternInstanceElement l_DocumentationPatternElement = element.Children["documentation"].Children.AddNewElement("content");
					l_Documentation.SaveTo(l_DocumentationPatternElement);
				}
			}


			// Records the target's path after saving, so InternalPath refers to the element last
			// written.
			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Writes an attribute only when its value is non-default and non-null. A skipped attribute
		/// is left as the target's Initialize left it.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && (attValue != null))
			{
				element.Attributes[attName] = attValue;
			}
		}

		#region IPattern Members

		/// <summary>
		/// The copy has no parent, keeps "&lt;Unknown&gt;" as its element name and has no
		/// InternalPath. Assigning through the setters clears all three default flags. For example,
		/// a source whose Name is a default "" yields a clone whose SaveTo writes name ""
		/// explicitly.
		/// </summary>
		public CodeElement Clone()
		{
			CodeElement l_Code = new CodeElement();

			l_Code.Type = Type;

			l_Code.Name = Name;

			l_Code.Data = Data;

			foreach (DocumentationContentElement l_Documentation in Documentation)
			{
				l_Code.Documentation.Add(l_Documentation.Clone());
			}

			return l_Code;
		}

		IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Clone()
		{
			return Clone();
		}

		#endregion IPattern Members


		/// <summary>
		/// Consumes segments from the front of path, so the caller's list is shortened in place.
		/// Example: a "documentation" segment followed by a segment that ParseChildPath reads as
		/// "content" with index 2 resolves to Documentation[2].GetElement with the remaining
		/// segments. A lone "documentation" segment returns the list itself.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}

			string elementName;
			int elementIndex;
			PXParameterRequestInstance.ParseChildPath(path[0], out elementName, out elementIndex);
			path.RemoveAt(0);
			switch (elementName)
			{
				case "documentation":
					// The index parsed from the "documentation" segment is not used. Only the
					// content index selects an entry.
					if (path.Count == 0)
					{
						return Documentation;
					}
					string childName;
					int childIndex;
					PXParameterRequestInstance.ParseChildPath(path[0], out childName, out childIndex);
					if (childName != "content")
					{
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName + "/" + childName, GetType()));
					}
					path.RemoveAt(0);
					// An out-of-range content index returns null instead of throwing.
					if ((Documentation != null) && childIndex >= 0 && childIndex < Documentation.Count)
					{
						return Documentation[childIndex].GetElement(path);
					}
					else
					{
						return null;
					}
				// Any other child name throws PatternInstanceException naming this type.
				default:
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName, GetType()));
			}
		}

		/// <summary>
		/// Formats with the current culture. Type "A" and Name "B" give "Code A B", and null values
		/// print as empty.
		/// </summary>
		public override string ToString()
		{
			return string.Format(CultureInfo.CurrentCulture, "Code {0} {1}", Type, Name);
		}
	}
}
