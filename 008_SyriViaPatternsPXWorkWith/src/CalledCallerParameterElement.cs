/*
 * Holds one caller parameter entry of a pattern instance and copies it to and from a
 * PatternInstanceElement. The entry has a name, a caller name, a null flag, an instanced string
 * and documentation contents. Each settable value has a paired "is default" flag. Initialize sets
 * the flags to true, the setters clear them, LoadFrom reads them from the element, and SaveTo
 * writes an attribute only while its flag is false. LoadFrom and SaveTo accept only elements of
 * type "CalledCallerParameter", and GetElement walks a path of child steps down into the
 * documentation contents.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Collections;

namespace SyriVia.Patterns.PXWorkWith
{
	public class CalledCallerParameterElement: IPXWorkWithInstanceElement
	{
		/// <summary>
		/// String values for Instanced; Initialize uses the same text as True.
		/// </summary>
		public static class InstancedValue
		{
			public const string True = "true";
			public const string False = "false";
		}

		protected string m_ElementName;
		private   string m_Name;
		/// <summary>
		/// Each m_Is...Default flag tells SaveTo to leave the paired attribute out of the element.
		/// </summary>
		private   bool m_IsNameDefault;
		private   string m_CallerName;
		private   bool m_IsCallerNameDefault;
		private   bool m_Null;
		private   bool m_IsNullDefault;
		private   string m_Instanced;
		private   bool m_IsInstancedDefault;
		private   DocumentationElement m_Documentation;
		private   CalledCallerParametersElement m_Parent;
		private   string m_InternalPath;
		public CalledCallerParameterElement()
		{
			Initialize();
		}

		/// <summary>
		/// Called by the constructor and again by LoadFrom. It replaces the documentation with a
		/// new empty element, so earlier contents are dropped. ElementName stays "&lt;Unknown&gt;"
		/// until LoadFrom sets it.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_Name = "";
			m_IsNameDefault = true;
			m_CallerName = "";
			m_IsCallerNameDefault = true;
			m_Null = true;
			m_IsNullDefault = true;
			m_Instanced = "true";
			m_IsInstancedDefault = true;
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}

		#region CalledCallerParameter element properties
		public PXWorkWithInstance Instance
		{
			get
			{
				// Resolved through Parent, so reading Instance with no parent set throws
				// NullReferenceException.
				return ((IPXWorkWithInstanceElement)Parent).Instance;
			}
		}

		public CalledCallerParametersElement Parent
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

		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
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

		public string Name
		{
			get
			{
				return m_Name;
			}
			// Any assignment clears the default flag, even one of the default value, so SaveTo
			// will then write the attribute.
			set
			{
				m_Name = value;
				m_IsNameDefault = false;
			}
		}

		public string CallerName
		{
			get
			{
				return m_CallerName;
			}
			set
			{
				m_CallerName = value;
				m_IsCallerNameDefault = false;
			}
		}

		public bool Null
		{
			get
			{
				return m_Null;
			}
			set
			{
				m_Null = value;
				m_IsNullDefault = false;
			}
		}

		public string Instanced
		{
			get
			{
				return m_Instanced;
			}
			set
			{
				m_Instanced = value;
				m_IsInstancedDefault = false;
			}
		}

		public DocumentationElement Documentation
		{
			get
			{
				return m_Documentation;
			}
		}

		/// <summary>
		/// Appends an empty content item and returns it for the caller to fill in.
		/// </summary>
		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement instance = new DocumentationContentElement();
			m_Documentation.Add(instance); 
			return instance;
		}
		#endregion

		#region Methods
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
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			// InternalPath is taken before the type check, so it changes even when the element is
			// rejected.
			InternalPath = element.InternalPath;
			if (element.Type != "CalledCallerParameter")
			{
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'",
					GetType().FullName, "CalledCallerParameter"));
			}
			Initialize();
			m_ElementName = element.Name;
			m_Name = element.Attributes.GetPropertyValue<string>("name");
			m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
			m_CallerName = element.Attributes.GetPropertyValue<string>("callerName");
			m_IsCallerNameDefault = element.Attributes.IsPropertyDefault("callerName");
			m_Null = element.Attributes.GetPropertyValue<bool>("null");
			m_IsNullDefault = element.Attributes.IsPropertyDefault("null");
			m_Instanced = element.Attributes.GetPropertyValue<string>("instanced");
			m_IsInstancedDefault = element.Attributes.IsPropertyDefault("instanced");

			// Only children named "documentation" are read, and any others are ignored. Each
			// grandchild becomes one content item, kept in order.
			foreach (PatternInstanceElement child in element.Children)
			{
				switch (child.Name)
				{
					case "documentation":
						foreach (PatternInstanceElement grandchild in child.Children)
						{
							DocumentationContentElement elementInstance = new DocumentationContentElement();
							elementInstance.LoadFrom(grandchild);
							Documentation.Add(elementInstance);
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
			if (element.Type != "CalledCallerParameter")
			{
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", 
					GetType().FullName, "CalledCallerParameter"));
			}
			element.Initialize();
			// The serializing marker is set for the whole write and reset at the end.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			SaveAttribute(element, "name", m_Name, m_IsNameDefault);
			SaveAttribute(element, "callerName", m_CallerName, m_IsCallerNameDefault);
			SaveAttribute(element, "null", m_Null, m_IsNullDefault);
			SaveAttribute(element, "instanced", m_Instanced, m_IsInstancedDefault);
			if (m_Documentation != null)
			{
				// The "documentation" node is created only when there is content. With zero items
				// the loop below never runs, so it never looks up a node that is missing.
				if (m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}
				foreach (DocumentationContentElement elementInstance in Documentation)
				{
					PatternInstanceElement child = element.Children["documentation"].Children.AddNewElement("content");
					elementInstance.SaveTo(child);
				}
			}
			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Writes only explicitly set, non-null values. For example, Null starts true with its flag
		/// set, so no "null" attribute is written. After Null = true is assigned, the flag is false
		/// and "null"=true is written.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
            if (!isAttDefault && attValue != null)
            {
                element.Attributes[attName] = attValue;
            }
		}

		/// <summary>
		/// Copies go through the setters, so all four default flags on the clone are false and its
		/// SaveTo writes every attribute. Parent, ElementName and InternalPath are not copied.
		/// </summary>
		public CalledCallerParameterElement Clone()
		{
			CalledCallerParameterElement clone = new CalledCallerParameterElement();
			clone.Name = this.Name;
			clone.CallerName = this.CallerName;
			clone.Null = this.Null;
			clone.Instanced = this.Instanced;
			foreach (DocumentationContentElement elementInstance in Documentation)
			{
				clone.Documentation.Add(elementInstance.Clone());
			}
			return clone;
		}

		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// Consumes the caller's list in place. An empty path returns this element, and one
		/// "documentation" step returns the whole Documentation. A further "content" step with
		/// index 1 returns Documentation[1].GetElement of the remaining steps. An out-of-range
		/// index returns null, and unknown names throw. The index parsed from the first step is not
		/// used.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}
			string element;
			int index;
			PXWorkWithInstance.ParseChildPath(path[0], out element, out index);
			path.RemoveAt(0);
			switch (element)
			{
				case "documentation":
					if (path.Count == 0)
					{
						return Documentation;
					}
					string childName;
					int childIndex;
					PXWorkWithInstance.ParseChildPath(path[0], out childName, out childIndex);
					if (childName != "content")
					{
						throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", element + "/" + childName, GetType()));
					}
					path.RemoveAt(0);
					if (Documentation != null && childIndex >= 0 && childIndex < Documentation.Count)
					{
						return Documentation[childIndex].GetElement(path);
					}
					return null;
				default:
					throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", element, GetType()));
			}
		}

		/// <summary>
		/// Shows the name, which is empty until one is set or loaded.
		/// </summary>
		public override String ToString()
		{
			return String.Format(CultureInfo.CurrentCulture, "{0}", Name);
		}
		#endregion
	}
}
