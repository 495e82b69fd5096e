/*
 * Models one parameter of a pattern instance: a name, a direction type that defaults to In, an
 * instanced flag that defaults to true, and optional documentation. Each value keeps a companion
 * flag recording whether it still holds its default. Setters clear that flag, LoadFrom copies it
 * from the stored attributes, and SaveTo writes an attribute only when its flag is cleared. Values
 * that were never set explicitly are therefore left out of the saved element instead of being
 * written with their default. GetElement reaches only the documentation entries below the
 * parameter.
 */
using System;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Udm.Framework;
using Artech.Common.Helpers;
using System.Globalization;

namespace SyriVia.Patterns.PXComposer
{
	public class InOutParameterElement : IPXComposerInstanceElement
	{
		#region Constructor & Initialization

		public InOutParameterElement()
		{
			Initialize();
		}

		/// <summary>
		/// Assigning through the Name property marks the name as non-default, so it is saved even
		/// when the given name is empty.
		/// </summary>
		public InOutParameterElement(string name)
		{
			Initialize();
			Name = name;
		}

		/// <summary>
		/// Resets all three values to their defaults with their default flags set and replaces the
		/// documentation. LoadFrom calls it before reading attributes, so nothing from an earlier
		/// load survives.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";

			m_Name = "";
			m_IsNameDefault = true;
			m_Type = "In";
			m_IsTypeDefault = true;
			m_Instanced = true;
			m_IsInstancedDefault = true;

			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}

		#endregion

		#region Internal Instance Elements
		
		protected string m_ElementName;

		private string m_Name;
		private bool m_IsNameDefault;
		private string m_Type;
		private bool m_IsTypeDefault;
		private bool m_Instanced;
		private bool m_IsInstancedDefault;

		private DocumentationElement m_Documentation;
		private InOutParametersElement m_Parent;
		#endregion

		#region Public Properties
		public PXComposerInstance Instance
		{
			get { return Parent.Instance; }
		}

		public InOutParametersElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		IPXComposerInstanceElement IPXComposerInstanceElement.Parent
		{
			get { return Parent; }
		}

		internal string ElementName
		{
			get { return m_ElementName; }
		}

		public string Name
		{
			get { return m_Name; }
			set { m_Name = value; m_IsNameDefault = false; }
		}

		/// <summary>
		/// Any string is accepted here; the TypeValue constants list In, Out and InOut, but nothing
		/// in this class checks values against them.
		/// </summary>
		public string Type
		{
			get { return m_Type; }
			set { m_Type = value; m_IsTypeDefault = false; }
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

		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement documentationContent = new DocumentationContentElement();
			m_Documentation.Add(documentationContent);
			return documentationContent;
		}

		#endregion

		#region Internal Methods

		private string m_InternalPath;

		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}

		/// <summary>
		/// Reads each value together with its default flag from the element's attributes, so
		/// attributes that were marked as default when read are left out again on save.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;

			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "InOutParameter")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "InOutParameter"));
			Initialize();

			m_ElementName = element.Name;

			m_Name = element.Attributes.GetPropertyValue<string>("name");
			m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
			m_Type = element.Attributes.GetPropertyValue<string>("type");
			m_IsTypeDefault = element.Attributes.IsPropertyDefault("type");
			m_Instanced = element.Attributes.GetPropertyValue<bool>("instanced");
			m_IsInstancedDefault = element.Attributes.IsPropertyDefault("instanced");

			// Only documentation children are read; any other child name is ignored.
			foreach (PatternInstanceElement childElement in element.Children)
			{
				switch (childElement.Name)
				{
					case "documentation":
						foreach (PatternInstanceElement nestedChildElement in childElement.Children)
						{
							DocumentationContentElement content = new DocumentationContentElement();
							content.LoadFrom(nestedChildElement);
							this.Documentation.Add(content);
						}
						break;
				}
			}
		}

		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "InOutParameter")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "InOutParameter"));

			element.Initialize();
			// The serializing marker is set silently before the attributes are written and cleared
			// again at the end of the method.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			SaveAttribute(element, "name", m_Name, m_IsNameDefault);
			SaveAttribute(element, "type", m_Type, m_IsTypeDefault);
			SaveAttribute(element, "instanced", m_Instanced, m_IsInstancedDefault);

			if (m_Documentation != null)
			{
				if (m_Documentation.Count > 0)
					element.Children.AddNewElement("documentation");
				foreach (DocumentationContentElement content in Documentation)
				{
					PatternInstanceElement nestedChildElement = element.Children["documentation"].Children.AddNewElement("content");
					content.SaveTo(nestedChildElement);
				}
			}

			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Writes only values that are both non-default and non-null. The boxed bool for instanced
		/// is never null, so only its flag decides. For example, after Type = "In" the value equals
		/// the default, but the flag is cleared, so type="In" is written.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
				element.Attributes[attName] = attValue;
		}

		/// <summary>
		/// Copies through the property setters, which clear all three default flags. A clone of a
		/// fresh parameter therefore saves name, type and instanced, even though the original saved
		/// none of them.
		/// </summary>
		public InOutParameterElement Clone()
		{
			InOutParameterElement result = new InOutParameterElement();
			result.Name = Name;
			result.Type = Type;
			result.Instanced = Instanced;
			foreach (DocumentationContentElement content in Documentation)
				result.Documentation.Add(content.Clone());
			return result;
		}

		IPXComposerInstanceElement IPXComposerInstanceElement.Clone()
		{
			return this.Clone();
		}
		//** InternalGetElement

		internal object GetElement(System.Collections.Generic.List<string> path)
		{
			// Consumes the first segment as the other elements do. Documentation alone returns the
			// block, while documentation followed by content with an index returns that entry. An
			// out-of-range index returns null, and any other name throws.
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
					string nestedChildName;
					int nestedIndex;
					PXComposerInstance.ParseChildPath(path[0], out nestedChildName, out nestedIndex);
					if (nestedChildName != "content")
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName + "/" + nestedChildName, GetType()));
					path.RemoveAt(0);
					if ((Documentation != null) && (nestedIndex >= 0) && (nestedIndex < Documentation.Count))
						return Documentation[nestedIndex].GetElement(path);
					break;
				default:
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, GetType()));
			}
			return null;
		}
		//** EO InternalGetElement

		public override string ToString()
		{
			// Shows only the parameter's name; a null name formats as an empty string.
			return string.Format(CultureInfo.CurrentCulture, "{0}", Name);
		}
		#endregion

		/// <summary>
		/// String constants for the three values Type is meant to take.
		/// </summary>
		public static class TypeValue
		{
			#region Type
			public const string In = "In";
			public const string Out = "Out";
			public const string InOut = "InOut";
			#endregion
		}

//#> InOutParameter Class Variables * Variables after this delimiter will be preserved on regenerate
//#< InOutParameter Class Variables
	}
}
