using System;
using System.Collections.Generic;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXComposer
{
	/// <summary>
	/// One piece of code of a level: its name, type and the code itself, plus documentation. Its
	/// parent is the level that holds the codes collection.
	/// </summary>
	public class CodeElement : IPXComposerInstanceElement
	{
		private string m_Name;
		private bool m_IsNameDefault;
		private string m_Type;
		private bool m_IsTypeDefault;
		private string m_Data;
		private bool m_IsDataDefault;

		private DocumentationElement m_Documentation;
		private LevelElement m_Parent;
		private string m_InternalPath;

		public CodeElement()
		{
			Initialize();
		}

		public void Initialize()
		{
			m_Name = "";
			m_IsNameDefault = true;
			m_Type = "";
			m_IsTypeDefault = true;
			m_Data = "";
			m_IsDataDefault = true;
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}

		public PXComposerInstance Instance
		{
			// This reads through Parent, so it throws while the code element is not yet in a
			// level.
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

		public string Name
		{
			get { return m_Name; }
			set { m_Name = value; m_IsNameDefault = false; }
		}

		public string Type
		{
			get { return m_Type; }
			set { m_Type = value; m_IsTypeDefault = false; }
		}

		public string Data
		{
			get { return m_Data; }
			set { m_Data = value; m_IsDataDefault = false; }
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
			if (element.Type != "Code")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Code"));
			InternalPath = element.InternalPath;
			// The reset comes after the path is taken, so documentation from an earlier load is
			// discarded.
			Initialize();

			m_Name = element.Attributes.GetPropertyValue<string>("name");
			m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
			m_Type = element.Attributes.GetPropertyValue<string>("type");
			m_IsTypeDefault = element.Attributes.IsPropertyDefault("type");
			m_Data = element.Attributes.GetPropertyValue<string>("data");
			m_IsDataDefault = element.Attributes.IsPropertyDefault("data");

			// Only documentation children are read. Any other child is ignored without an error.
			foreach (PatternInstanceElement child in element.Children)
				if (child.Name == "documentation")
					foreach (PatternInstanceElement content in child.Children)
					{
						DocumentationContentElement doc = new DocumentationContentElement();
						doc.LoadFrom(content);
						Documentation.Add(doc);
					}
		}

		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "Code")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Code"));

			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			SaveAttribute(element, "name", m_Name, m_IsNameDefault);
			SaveAttribute(element, "type", m_Type, m_IsTypeDefault);
			SaveAttribute(element, "data", m_Data, m_IsDataDefault);
			// The container is added only when there is content. The loop's lookup by name runs
			// only in that case.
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

		public CodeElement Clone()
		{
			CodeElement result = new CodeElement();
			// The setters mark all three values non-default. A source whose data was left at its
			// default "" produces a clone that saves data as "".
			result.Name = Name;
			result.Type = Type;
			result.Data = Data;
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
			if (path.Count == 0)
				return this;
			string childName;
			int index;
			PXComposerInstance.ParseChildPath(path[0], out childName, out index);
			path.RemoveAt(0);
			// Documentation is the only child. Any other name throws, and the first path segment
			// has already been removed from the caller's list.
			if (childName != "documentation")
				throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, GetType()));
			if (path.Count == 0)
				return Documentation;
			string contentName;
			PXComposerInstance.ParseChildPath(path[0], out contentName, out index);
			if (contentName != "content")
				throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName + "/" + contentName, GetType()));
			path.RemoveAt(0);
			// An index outside the documentation returns null. A second segment not named content
			// throws instead.
			if (index >= 0 && index < Documentation.Count)
				return Documentation[index].GetElement(path);
			return null;
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
