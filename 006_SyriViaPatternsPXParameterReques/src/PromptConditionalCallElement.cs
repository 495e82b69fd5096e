/*
 * Represents one conditional call: a condition string, a target object name, an optional
 * parameters block and documentation. It maps to and from pattern instance elements of type
 * "PromptConditionalCall". Condition and GxObject each carry a default flag. LoadFrom reads each
 * flag from its attribute, the setters clear it, and SaveTo writes only non-default, non-null
 * values. Parameters stays null unless assigned or loaded from a "parameters" child, and its
 * setter makes this object the block's parent. The containing PromptConditionalCallsElement sets
 * Parent, which Instance follows, and GetElement resolves paths into the parameters or the
 * documentation.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using Artech.Common.Collections;
using Artech.Common.Properties;
using Artech.Common.Helpers;

using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;


namespace SyriVia.Patterns.PXParameterRequest
{
	public class PromptConditionalCallElement : IPXParameterRequestInstanceElement
	{
		public PromptConditionalCallElement()
		{
			Initialize();
		}

		/// <summary>
		/// Assigning through the setter marks GxObject non-default, so SaveTo writes it even when
		/// the given name is empty. A null name is still skipped on save.
		/// </summary>
		public PromptConditionalCallElement(string gxObject)
		{
			Initialize();

			GxObject = gxObject;
		}

		public void Initialize()
		{
			m_ElementName = "<Unknown>";

			m_Condition = "";
			m_IsConditionDefault = true;

			m_GxObject = "";
			m_IsGxObjectDefault = true;

			// Null means no parameters block. SaveTo then emits no "parameters" child, and
			// GetElement returns null for a "parameters" path.
			m_Parameters = null;

			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}

		/// <summary>
		/// Throws NullReferenceException until a container has set Parent.
		/// </summary>
		public PXParameterRequestInstance Instance
		{
			get
			{
				return Parent.Instance;
			}
		}

		/// <summary>
		/// Holds "&lt;Unknown&gt;" until LoadFrom copies the source element's name.
		/// </summary>
		protected string m_ElementName;

		public PromptConditionalCallsElement Parent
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

		private string m_Condition;
		private bool m_IsConditionDefault;
		public string Condition
		{
			get
			{
				return m_Condition;
			}
			set
			{
				m_Condition = value;
				m_IsConditionDefault = false;
			}
		}


		private string m_GxObject;
		private bool m_IsGxObjectDefault;
		public string GxObject
		{
			get
			{
				return m_GxObject;
			}
			set
			{
				m_GxObject = value;
				m_IsGxObjectDefault = false;
			}
		}


		private ParametersElement m_Parameters;
		/// <summary>
		/// The setter dereferences value to set its parent, so assigning null throws
		/// NullReferenceException. To have no block, leave it unassigned or call Initialize.
		/// </summary>
		public ParametersElement Parameters
		{
			get
			{
				return m_Parameters;
			}
			set
			{
				m_Parameters = value;
				m_Parameters.Parent = this;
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
		/// Appends an empty content entry and returns it for the caller to fill.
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
		private PromptConditionalCallsElement m_Parent;
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;

			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "PromptConditionalCall")
			{
				throw new PatternInstanceException(
					string.Format(
	@"Objects of class '{0}' can only be loaded from elements of type '{1}'",
						GetType().FullName,
						"PromptConditionalCall"
					)
				);
			}

			// Resets Parameters to null and empties the documentation before reading. A reload
			// without a "parameters" child therefore leaves Parameters null.
			Initialize();

			// m_ElementName
			m_ElementName = element.Name;

			// m_Condition
			m_Condition = element.Attributes.GetPropertyValue<string>("condition");
			// Flags come from the source attributes, so a later SaveTo writes back only the
			// attributes that were not default.
			m_IsConditionDefault = element.Attributes.IsPropertyDefault("condition");

			// m_GxObject
			m_GxObject = element.Attributes.GetPropertyValue<string>("gxObject");
			m_IsGxObjectDefault = element.Attributes.IsPropertyDefault("gxObject");

			// m_Parameters
			// m_Documentation

			foreach (PatternInstanceElement l_ChildPatternElement in element.Children)
			{
				switch (l_ChildPatternElement.Name)
				{
					// If several "parameters" children appear, each is loaded in turn and the last
					// one assigned is kept.
					case "parameters":
						ParametersElement l_Parameters = new ParametersElement();
						l_Parameters.LoadFrom(l_ChildPatternElement);
						Parameters = l_Parameters;
						break;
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
			if (element.Type != "PromptConditionalCall")
			{
				throw new PatternInstanceException(
					string.Format(
@"Objects of class '{0}' can only be saved to elements of type '{1}'",
						GetType().FullName,
						"PromptConditionalCall"
					)
				);
			}

			element.Initialize();
			// Marks the target as serializing while its attributes and children are written. The
			// flag is reset at the end of the method.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			// m_Condition
			SaveAttribute(element, "condition", m_Condition, m_IsConditionDefault);

			// m_GxObject
			SaveAttribute(element, "gxObject", m_GxObject, m_IsGxObjectDefault);

			// m_Parameters
			if (m_Parameters != null)
			{
				// Written before the documentation, so the saved child order is parameters, then
				// documentation.
				PatternInstanceElement l_Parameters = element.Children.AddNewElement("parameters");
				m_Parameters.SaveTo(l_Parameters);
			}

			// m_Documentation
			if (m_Documentation != null)
			{
				// Creates the "documentation" node only when there is content, which the lookup by
				// name inside the loop relies on.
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
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Skips values that are default or null.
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
		/// Condition and GxObject are copied through the setters, so both become non-default in the
		/// copy. Parameters is cloned only when present, and documentation entries are cloned one
		/// by one. Parent, element name and InternalPath are not copied.
		/// </summary>
		public PromptConditionalCallElement Clone()
		{
			PromptConditionalCallElement l_PromptConditionalCall = new PromptConditionalCallElement();

			l_PromptConditionalCall.Condition = Condition;

			l_PromptConditionalCall.GxObject = GxObject;

			if (Parameters != null)
			{
				l_PromptConditionalCall.Parameters = Parameters.Clone();
			}

			foreach (DocumentationContentElement l_Documentation in Documentation)
			{
				l_PromptConditionalCall.Documentation.Add(l_Documentation.Clone());
			}


			return l_PromptConditionalCall;
		}

		IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Clone()
		{
			return Clone();
		}

		#endregion IPattern Members


		/// <summary>
		/// The path list is shortened in place. Example: a "parameters" segment followed by more
		/// segments delegates to Parameters.GetElement with the rest. When Parameters is null, the
		/// break falls through to the final return null. The index on a "parameters" segment is
		/// ignored.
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
				case "parameters":
					if (Parameters != null)
					{
						return Parameters.GetElement(path);
					}
					break;
				case "documentation":
					if (path.Count == 0)
					{
						return Documentation;
					}
					string childName;
					int childIndex;
					PXParameterRequestInstance.ParseChildPath(path[0], out childName, out childIndex);
					// Only "content" is accepted under documentation. Any other name throws, with
					// "documentation/name" in the message.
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
					// Other child names throw PatternInstanceException naming this type.
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName, GetType()));
			}
			return null;
		}

		public override string ToString()
		{
			// Current-culture format: GxObject "X" gives "Call (X)".
			return string.Format(CultureInfo.CurrentCulture, "Call ({0})", GxObject);
		}
	}
}
