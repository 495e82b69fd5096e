using System;
using System.Collections.Generic;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXComposer
{
	/// <summary>
	/// One parameter passed to a called object: a name and an instanced flag, plus documentation.
	/// </summary>
	public class ParameterElement : IPXComposerInstanceElement
	{
		private string m_Name;
		/// <summary>
		/// Each Is…Default flag stays true until its setter runs or a load finds the attribute set.
		/// SaveTo writes only the attributes whose flag is false.
		/// </summary>
		private bool m_IsNameDefault;
		private bool m_Instanced;
		private bool m_IsInstancedDefault;

		private DocumentationElement m_Documentation;
		private IPXComposerInstanceElement m_Parent;
		private string m_InternalPath;

		public ParameterElement()
		{
			Initialize();
		}

		public void Initialize()
		{
			m_Name = "";
			m_IsNameDefault = true;
			m_Instanced = true;
			m_IsInstancedDefault = true;
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}

		public PXComposerInstance Instance
		{
			// Throws NullReferenceException while no parent is set. ParametersElement sets the
			// parent when the parameter is added to it.
			get { return Parent.Instance; }
		}

		public IPXComposerInstanceElement Parent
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

		public bool Instanced
		{
			get { return m_Instanced; }
			set { m_Instanced = value; m_IsInstancedDefault = false; }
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
			if (element.Type != "Parameter")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Parameter"));
			// InternalPath is set before Initialize, which does not touch it, so the loaded path
			// survives the reset.
			InternalPath = element.InternalPath;
			Initialize();

			// Values go straight into the fields, not through the setters, so the default flags
			// come from the element instead of all turning false.
			m_Name = element.Attributes.GetPropertyValue<string>("name");
			m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
			m_Instanced = element.Attributes.GetPropertyValue<bool>("instanced");
			m_IsInstancedDefault = element.Attributes.IsPropertyDefault("instanced");

			foreach (PatternInstanceElement child in element.Children)
			{
				switch (child.Name)
				{
					case "documentation":
						// Every child of the documentation node is loaded as content, whatever its
						// name. Children other than documentation are skipped.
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
			if (element.Type != "Parameter")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Parameter"));

			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			SaveAttribute(element, "name", m_Name, m_IsNameDefault);
			SaveAttribute(element, "instanced", m_Instanced, m_IsInstancedDefault);
			// The documentation node is added only when there is content, so the lookup by name in
			// the loop below always finds it.
			if (m_Documentation.Count > 0)
				element.Children.AddNewElement("documentation");
			foreach (DocumentationContentElement content in Documentation)
				content.SaveTo(element.Children["documentation"].Children.AddNewElement("content"));

			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			// Defaults and nulls are left out, so a reload reads them as default again.
			if (!isAttDefault && attValue != null)
				element.Attributes[attName] = attValue;
		}

		public ParameterElement Clone()
		{
			ParameterElement result = new ParameterElement();
			// The copy goes through the setters, so every field counts as set even where the
			// source held a default. The copy has no parent and no internal path.
			result.Name = Name;
			result.Instanced = Instanced;
			foreach (DocumentationContentElement content in Documentation)
				result.Documentation.Add(content.Clone());
			return result;
		}

		IPXComposerInstanceElement IPXComposerInstanceElement.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// Consumes the caller's list in place, one step per level. An index out of range returns
		/// null, and an unknown child name throws.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
				return this;
			string childName;
			int index;
			PXComposerInstance.ParseChildPath(path[0], out childName, out index);
			path.RemoveAt(0);
			switch (childName)
			{
				case "documentation":
					// A documentation step with nothing after it returns the whole collection. Any
					// further step must be named content.
					if (path.Count == 0)
						return Documentation;
					string contentName;
					PXComposerInstance.ParseChildPath(path[0], out contentName, out index);
					if (contentName != "content")
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName + "/" + contentName, GetType()));
					path.RemoveAt(0);
					if (index >= 0 && index < Documentation.Count)
						return Documentation[index].GetElement(path);
					return null;
			}
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, GetType()));
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
