using System;
using System.Collections.Generic;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXComposer
{
	/// <summary>
	/// One condition of a level filter.
	/// </summary>
	public class FilterConditionElement : IPXComposerInstanceElement
	{
		private string m_Value;
		private bool m_IsValueDefault;

		private DocumentationElement m_Documentation;
		private FilterElement m_Parent;
		private string m_InternalPath;

		public FilterConditionElement()
		{
			Initialize();
		}

		/// <summary>
		/// Resets the value to its default and makes a new, empty documentation collection; Parent
		/// and InternalPath are kept.
		/// </summary>
		public void Initialize()
		{
			m_Value = "";
			m_IsValueDefault = true;
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}

		public PXComposerInstance Instance
		{
			get { return Parent.Instance; }
		}

		public FilterElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		IPXComposerInstanceElement IPXComposerInstanceElement.Parent
		{
			get { return Parent; }
		}

		public string Value
		{
			get { return m_Value; }
			// Any assignment marks the value as set, so SaveTo writes it.
			set { m_Value = value; m_IsValueDefault = false; }
		}

		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
		}

		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}

		internal void LoadFrom(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "FilterCondition")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "FilterCondition"));
			InternalPath = element.InternalPath;
			// Reinitializing here drops documentation from an earlier load.
			Initialize();

			m_Value = element.Attributes.GetPropertyValue<string>("value");
			// A "value" attribute at its default stays a default and is not written back.
			m_IsValueDefault = element.Attributes.IsPropertyDefault("value");

			foreach (PatternInstanceElement child in element.Children)
			{
				// Only "documentation" children are read; others are skipped.
				switch (child.Name)
				{
					case "documentation":
						foreach (PatternInstanceElement content in child.Children)
						{
							DocumentationContentElement doc = new DocumentationContentElement();
							doc.LoadFrom(content);
							Documentation.Add(doc);
						}
						break;
				}
			}
		}

		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "FilterCondition")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "FilterCondition"));

			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			// "value" is written only when set and not null.
			SaveAttribute(element, "value", m_Value, m_IsValueDefault);
			// The "documentation" child exists only when there is content for the loop below to
			// add to.
			if (m_Documentation.Count > 0)
				element.Children.AddNewElement("documentation");
			foreach (DocumentationContentElement content in Documentation)
				content.SaveTo(element.Children["documentation"].Children.AddNewElement("content"));

			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
				element.Attributes[attName] = attValue;
		}

		public FilterConditionElement Clone()
		{
			FilterConditionElement result = new FilterConditionElement();
			// The clone's value is marked as set even if this one was a default.
			result.Value = Value;
			foreach (DocumentationContentElement content in Documentation)
				result.Documentation.Add(content.Clone());
			return result;
		}

		IPXComposerInstanceElement IPXComposerInstanceElement.Clone()
		{
			return Clone();
		}

		internal object GetElement(List<string> path)
		{
			// The path list is consumed as segments are read.
			if (path.Count == 0)
				return this;
			string childName;
			int index;
			PXComposerInstance.ParseChildPath(path[0], out childName, out index);
			path.RemoveAt(0);
			switch (childName)
			{
				case "documentation":
					if (path.Count == 0)
						return Documentation;
					string contentName;
					PXComposerInstance.ParseChildPath(path[0], out contentName, out index);
					if (contentName != "content")
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName + "/" + contentName, GetType()));
					path.RemoveAt(0);
					// "content[0]" gives index -1 and, like any index past the end, returns null.
					if (index >= 0 && index < Documentation.Count)
						return Documentation[index].GetElement(path);
					return null;
			}
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, GetType()));
		}

		public override string ToString()
		{
			// A fixed text, not the condition's value.
			return "FilterCondition";
		}
	}
}
