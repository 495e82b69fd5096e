/*
 * Represents one filter condition: a string value plus documentation content, owned by a
 * FilterElement parent. It follows the same load, save, clone and path lookup scheme as
 * ColumnsElement. LoadFrom rebuilds state from a FilterCondition element. SaveTo writes the value
 * attribute only when it was set away from its default and nests documentation under content
 * nodes. GetElement resolves only documentation paths.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Artech.Common.Diagnostics;
using Artech.Common.Helpers.Structure;
using Artech.Common.Collections;
using Artech.Common.Properties;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns;

namespace SyriVia.Patterns.PXParameterRequest
{
	public class FilterConditionElement : IPXParameterRequestInstanceElement
	{
		protected string m_ElementName;
		private string m_Value;
		private bool m_IsValueDefault;
		private DocumentationElement m_Documentation;

		/// <summary>
		/// Typed as FilterElement; the explicit interface Parent exposes it as
		/// IPXParameterRequestInstanceElement.
		/// </summary>
		private FilterElement m_Parent = null;
		private string m_InternalPath;

		public FilterConditionElement()
		{
			Initialize();
		}

		/// <summary>
		/// Assigns through the Value setter, so a condition built this way is saved with its value
		/// attribute even if the value is empty.
		/// </summary>
		public FilterConditionElement(string value)
		{
			Initialize();

			Value = value;
		}

		/// <summary>
		/// Removes all attributes and children.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			// Value starts as an empty string marked default, so an untouched condition saves no
			// value attribute.
			m_Value = "";

			m_IsValueDefault = true;

			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}

		public PXParameterRequestInstance Instance
		{
			// Casts the FilterElement parent to the interface to reach Instance; with no parent
			// set this dereferences null.
			get { return (Parent as IPXParameterRequestInstanceElement).Instance; }
		}

		/// <summary>
		/// The parent element.
		/// </summary>
		public FilterElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Parent
		{
			get { return this.Parent; }
		}

		internal string ElementName
		{
			get { return m_ElementName; }
		}

		public string Value
		{
			get { return m_Value; }
			// Any assignment clears the default flag.
			set
			{
				m_Value = value;
				m_IsValueDefault = false;
			}
		}

		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
		}

		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement newElement = new DocumentationContentElement();
			m_Documentation.Add(newElement);
			return newElement;
		}

		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}

		#region Load Save methods
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;

			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "FilterCondition")
			{
				throw new PatternInstanceException(
					string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "FilterCondition"));
			}

			// Reset only after the type checks, so a rejected element leaves the value and
			// documentation as they were.
			Initialize();

			m_ElementName = element.Name;

			m_Value = element.Attributes.GetPropertyValue<string>("value");
			// Reading the default flag from the source means a value left at its default there is
			// again omitted by SaveTo.
			m_IsValueDefault = element.Attributes.IsPropertyDefault("value");

			PatternInstanceElement parentElement;
			foreach (PatternInstanceElement child in element.Children)
			{
				// Only the documentation child is read; any other child is ignored.
				switch (child.Name)
				{
					case "documentation":
						foreach (PatternInstanceElement grandChild in child.Children)
						{
							parentElement = grandChild;
							DocumentationContentElement documentationContent = new DocumentationContentElement();
							documentationContent.LoadFrom(parentElement);
							this.Documentation.Add(documentationContent);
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
			if (element.Type != "FilterCondition")
			{
				throw new PatternInstanceException(
					string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "FilterCondition"));
			}

			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			SaveAttribute(element, "value", m_Value, m_IsValueDefault);

			PatternInstanceElement parentElement;
			if (m_Documentation != null)
			{
				// The documentation node is created only when content exists, keeping an empty
				// node out of the output; the loop below finds it by name and does not run when
				// there is no content.
				if (m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}

				foreach (DocumentationContentElement documentationContent in this.Documentation)
				{
					parentElement = element.Children["documentation"].Children.AddNewElement("content");
					documentationContent.SaveTo(parentElement);
				}
			}

			InternalPath = element.InternalPath;

			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Writes the attribute only for a non-default, non-null value.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}
		#endregion

		/// <summary>
		/// The copy takes no parent, internal path or element name from this object. Because the
		/// value is assigned through the setter, the copy always counts its value as non-default.
		/// </summary>
		public FilterConditionElement Clone()
		{
			FilterConditionElement condition = new FilterConditionElement();

			condition.Value = this.Value;
			foreach (DocumentationContentElement documentationContent in this.Documentation)
			{
				condition.Documentation.Add(documentationContent.Clone());
			}

			return condition;
		}

		//Clone
		IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Clone()
		{
			return (IPXParameterRequestInstanceElement)Clone();
		}

		/// <summary>
		/// Removes segments from the caller's list as it descends. A bare documentation segment
		/// returns the collection. A following content segment with an in-range index delegates to
		/// that entry, and an out-of-range index returns null. Any other name throws.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}

			string childName;
			int childIndex;
			string childPath;

			PXParameterRequestInstance.ParseChildPath(path[0], out childName, out childIndex);
			path.RemoveAt(0);

			switch (childName)
			{
				case "documentation":
					if (path.Count == 0)
					{
						return Documentation;
					}
					PXParameterRequestInstance.ParseChildPath(path[0], out childPath, out childIndex);
					if (childPath != "content")
					{
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName + "/" + childPath, this.GetType()));
					}
					path.RemoveAt(0);
					if (Documentation != null && childIndex >= 0 && childIndex < Documentation.Count)
						return Documentation[childIndex].GetElement(path);
					else
						return null;
			}

			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, this.GetType()));
		}

		/// <summary>
		/// Formats Value with the current culture; a null value yields an empty string.
		/// </summary>
		public override string ToString()
		{
			return string.Format(CultureInfo.CurrentCulture, "{0}", this.Value);
		}
	}
}
