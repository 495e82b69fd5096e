/*
 * Manages a list of CodeElement children plus documentation content, and reads and writes that
 * tree from pattern instance elements of type "Codes". LoadFrom builds one CodeElement per "code"
 * child and adds it to Codes. There the ItemAdded handler sets the child's Parent to this object,
 * so each child's Instance walks up through here to the LevelElement parent. SaveTo writes one
 * "code" child per entry in list order, then the documentation. GetElement routes a path into a
 * code by index or into documentation, and Clone copies both lists entry by entry.
 */
using System;
using System.Collections.Generic;

using Artech.Common.Collections;
using Artech.Common.Properties;
using Artech.Common.Helpers;

using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;


namespace SyriVia.Patterns.PXParameterRequest
{
	public class CodesElement : IPXParameterRequestInstanceElement
	{
		public CodesElement()
		{
			Initialize();
		}

		/// <summary>
		/// Builds a fresh code collection and subscribes the parenting handler to it. Because
		/// LoadFrom calls this, codes and documentation from an earlier load are dropped.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";

			m_Codes = new BaseCollection<CodeElement>();
			m_Codes.ItemAdded += new EventHandler<CollectionItemEventArgs<CodeElement>>(Codes_ItemAdded);

			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}

		/// <summary>
		/// Requires Parent to be set. Otherwise it throws NullReferenceException.
		/// </summary>
		public PXParameterRequestInstance Instance
		{
			get
			{
				return Parent.Instance;
			}
		}

		protected string m_ElementName;

		private LevelElement m_Parent;
		public LevelElement Parent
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

		private BaseCollection<CodeElement> m_Codes;
		/// <summary>
		/// Exposed as the collection interface. Anything added through it, not only through
		/// AddCode, gets its Parent set by the ItemAdded handler subscribed in Initialize.
		/// </summary>
		public IBaseCollection<CodeElement> Codes
		{
			get
			{
				return m_Codes;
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
		/// Returns the new code already parented to this list, ready for its properties to be set.
		/// </summary>
		public CodeElement AddCode()
		{
			CodeElement l_Code = new CodeElement();
			m_Codes.Add(l_Code);
			return l_Code;
		}

		/// <summary>
		/// Keeps every code in the list pointing back to this list, which CodeElement.Instance
		/// relies on.
		/// </summary>
		private void Codes_ItemAdded(object sender, CollectionItemEventArgs<CodeElement> e)
		{
			e.Data.Parent = this;
		}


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
			if (element.Type != "Codes")
			{
				throw new PatternInstanceException(
					string.Format(
	@"Objects of class '{0}' can only be loaded from elements of type '{1}'",
						GetType().FullName,
						"Codes"
					)
				);
			}

			Initialize();

			// m_ElementName
			m_ElementName = element.Name;

			// m_Codes
			// m_Documentation

			foreach (PatternInstanceElement l_ChildPatternElement in element.Children)
			{
				switch (l_ChildPatternElement.Name)
				{
					// The child is loaded before it is added. A "code" child whose type is not
					// "Code" throws before anything is added for it, and codes added earlier in
					// the loop stay in the list.
					case "code":
						CodeElement l_Code = new CodeElement();
						l_Code.LoadFrom(l_ChildPatternElement);
						Codes.Add(l_Code);
						break;
					case "documentation":
						foreach (PatternInstanceElement l_ChildPatternElement2 in l_ChildPatternElement.Children)
						{
							DocumentationContentElement l_Documentation = new DocumentationContentElement();
							l_Documentation.LoadFrom(l_ChildPatternElement2);
							Documentation.Add(l_Documentation);
						}
						break;
					// Unknown child names are skipped silently.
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
			if (element.Type != "Codes")
			{
				throw new PatternInstanceException(
					string.Format(
	@"Objects of class '{0}' can only be saved to elements of type '{1}'",
						GetType().FullName,
						"Codes"
					)
				);
			}

			element.Initialize();

			// m_Codes
			if (m_Codes != null)
			{
				// Codes are written in collection order, which is the order GetElement's index
				// refers to.
				foreach (CodeElement l_Code in Codes)
				{
					PatternInstanceElement l_Codes = element.Children.AddNewElement("code");
					l_Code.SaveTo(l_Codes);
				}
			}

			// m_Documentation
			if (m_Documentation != null)
			{
				// The "documentation" node exists only when there is content. The lookup by name
				// inside the loop depends on that.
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


			InternalPath = element.InternalPath;
			// Clears the serializing flag on the target once writing is done.
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Writes a value only when it is non-default and non-null.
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
		/// The clone is detached: its Parent is null and its element name is "&lt;Unknown&gt;".
		/// Each copied code is still parented to the new list, because the handler runs on Add.
		/// </summary>
		public CodesElement Clone()
		{
			CodesElement l_Codes = new CodesElement();

			foreach (CodeElement l_Code in this.Codes)
			{
				l_Codes.Codes.Add(l_Code.Clone());
			}

			foreach (DocumentationContentElement l_Documentation in Documentation)
			{
				l_Codes.Documentation.Add(l_Documentation.Clone());
			}

			return l_Codes;
		}

		IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Clone()
		{
			return Clone();
		}

		#endregion IPattern Members


		/// <summary>
		/// Segments are removed from the caller's list as they are read. Example: a "code" segment
		/// with index 1 followed by more segments delegates to Codes[1].GetElement with the rest.
		/// Index 5 in a list of three returns null, and so does a negative index.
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
				case "code":
					if ((Codes != null) && elementIndex >= 0 && elementIndex < Codes.Count)
					{
						return Codes[elementIndex].GetElement(path);
					}
					else
					{
						return null;
					}
				// Documentation is routed as in CodeElement: the content index picks the entry,
				// and a bad index yields null.
				case "documentation":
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
					if ((Documentation != null) && childIndex >= 0 && childIndex < Documentation.Count)
					{
						return Documentation[childIndex].GetElement(path);
					}
					else
					{
						return null;
					}
				default:
					// Unknown names throw PatternInstanceException naming this type.
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName, GetType()));
			}
		}

		/// <summary>
		/// Fixed label, whatever the contents.
		/// </summary>
		public override string ToString()
		{
			return "Codes";
		}
	}
}
