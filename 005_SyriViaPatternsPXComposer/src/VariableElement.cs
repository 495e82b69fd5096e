using System;
using System.Collections.Generic;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXComposer
{
	/// <summary>
	/// A variable of a level: its name, description and data type, plus documentation.
	/// </summary>
	public class VariableElement : IPXComposerInstanceElement
	{
		private string m_Name;
		/// <summary>
		/// Each value has a default flag. Setters clear it, LoadFrom copies it from the element,
		/// and SaveTo writes only values whose flag is false.
		/// </summary>
		private bool m_IsNameDefault;
		private string m_Description;
		private bool m_IsDescriptionDefault;
		private string m_DataType;
		private bool m_IsDataTypeDefault;
		/// <summary>
		/// Length and Decimals are boxed when saved, so an explicitly set 0 is still written. Only
		/// the flag decides.
		/// </summary>
		private int m_Length;
		private bool m_IsLengthDefault;
		private int m_Decimals;
		private bool m_IsDecimalsDefault;

		private DocumentationElement m_Documentation;
		private VariablesElement m_Parent;
		private string m_InternalPath;

		public VariableElement()
		{
			Initialize();
		}

		public VariableElement(string name)
		{
			Initialize();
			// Goes through the setter, so the name counts as explicitly set even when it is empty.
			Name = name;
		}

		public void Initialize()
		{
			m_Name = "";
			m_IsNameDefault = true;
			m_Description = "";
			m_IsDescriptionDefault = true;
			m_DataType = "";
			m_IsDataTypeDefault = true;
			m_Length = 0;
			m_IsLengthDefault = true;
			m_Decimals = 0;
			m_IsDecimalsDefault = true;
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}

		public PXComposerInstance Instance
		{
			// Throws NullReferenceException while no parent is set.
			get { return Parent.Instance; }
		}

		public VariablesElement Parent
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

		public string Description
		{
			get { return m_Description; }
			set { m_Description = value; m_IsDescriptionDefault = false; }
		}

		public string DataType
		{
			get { return m_DataType; }
			set { m_DataType = value; m_IsDataTypeDefault = false; }
		}

		public int Length
		{
			get { return m_Length; }
			set { m_Length = value; m_IsLengthDefault = false; }
		}

		public int Decimals
		{
			get { return m_Decimals; }
			set { m_Decimals = value; m_IsDecimalsDefault = false; }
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
			if (element.Type != "Variable")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Variable"));
			// Set before Initialize, which does not reset it.
			InternalPath = element.InternalPath;
			Initialize();

			// Values go straight into the fields, so the default flags come from the element
			// instead of all turning false.
			m_Name = element.Attributes.GetPropertyValue<string>("name");
			m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
			m_Description = element.Attributes.GetPropertyValue<string>("description");
			m_IsDescriptionDefault = element.Attributes.IsPropertyDefault("description");
			m_DataType = element.Attributes.GetPropertyValue<string>("dataType");
			m_IsDataTypeDefault = element.Attributes.IsPropertyDefault("dataType");
			m_Length = element.Attributes.GetPropertyValue<int>("length");
			m_IsLengthDefault = element.Attributes.IsPropertyDefault("length");
			m_Decimals = element.Attributes.GetPropertyValue<int>("decimals");
			m_IsDecimalsDefault = element.Attributes.IsPropertyDefault("decimals");

			foreach (PatternInstanceElement child in element.Children)
			{
				switch (child.Name)
				{
					case "documentation":
						// Every child of the documentation node is loaded as content, whatever its
						// name. Other children are skipped.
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
			if (element.Type != "Variable")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Variable"));

			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			// A string set to null through its setter is dropped here, so a reload reads it as
			// default.
			SaveAttribute(element, "name", m_Name, m_IsNameDefault);
			SaveAttribute(element, "description", m_Description, m_IsDescriptionDefault);
			SaveAttribute(element, "dataType", m_DataType, m_IsDataTypeDefault);
			SaveAttribute(element, "length", m_Length, m_IsLengthDefault);
			SaveAttribute(element, "decimals", m_Decimals, m_IsDecimalsDefault);
			// Added only when there is content, so the lookup by name below always finds the node.
			if (m_Documentation.Count > 0)
				element.Children.AddNewElement("documentation");
			foreach (DocumentationContentElement content in Documentation)
				content.SaveTo(element.Children["documentation"].Children.AddNewElement("content"));

			// The element records the path of the node it was last saved to.
			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
				element.Attributes[attName] = attValue;
		}

		public VariableElement Clone()
		{
			// The copy goes through the setters, so every value counts as set even where the
			// source held a default. The copy has no parent and no internal path.
			VariableElement result = new VariableElement();
			result.Name = Name;
			result.Description = Description;
			result.DataType = DataType;
			result.Length = Length;
			result.Decimals = Decimals;
			foreach (DocumentationContentElement content in Documentation)
				result.Documentation.Add(content.Clone());
			return result;
		}

		IPXComposerInstanceElement IPXComposerInstanceElement.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// Consumes the caller's list in place. An index out of range returns null, and an unknown
		/// child name throws.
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
