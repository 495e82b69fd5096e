using System;
using System.Globalization;
using Artech.Common.Collections;
using Artech.Common.Properties;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXFlowController
{
	/// <summary>This class represents a Flow Controller code.</summary>
	public class CodeElement : IPXFlowControllerInstanceElement
	{
		#region Fields

		protected string m_ElementName;
		private string m_Type;
		/// <summary>
		/// True while the type still holds its default; SaveTo then leaves "type" out of the tree.
		/// </summary>
		private bool m_IsTypeDefault; // Set to true if the property holds its default value
		private string m_Name;
		private bool m_IsNameDefault; // Set to true if the property holds its default value
		private string m_Data;
		private bool m_IsDataDefault; // Set to true if the property holds its default value
		private DocumentationElement m_Documentation;
		#endregion

		#region Constructors and Initialization
		/// <summary>Class Constructor.</summary>
		public CodeElement()
		{
			Initialize();
		}
		/// <summary>Resets the default value of the Flow Controller instance properties and sub-elements.</summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>"; // Call it with an invalid value to fail faster
			// A new code starts as a Start type, but this default is not saved unless Type is
			// assigned.
			m_Type = TypeValue.Start;
			m_IsTypeDefault = true;
			m_Name = "";
			m_IsNameDefault = true;
			m_Data = "";
			m_IsDataDefault = true;
			m_Documentation = new DocumentationElement();
				// Set before any content is added, because the documentation collection throws on
				// add while it has no parent.
				m_Documentation.Parent = this;
				m_Documentation.ElementName = "documentation";
		}
		#endregion

		#region Properties

		public PXFlowControllerInstance Instance
		{
			// Only works once Parent is set; a new code has no parent until a CodesElement it was
			// added to has one.
			get { return ((IPXFlowControllerInstanceElement)Parent).Instance; }
		}
		
		private LevelElement m_Parent;
		/// <summary>Returns the parent element.</summary>
		public LevelElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		IPXFlowControllerInstanceElement IPXFlowControllerInstanceElement.Parent { get { return Parent; } }
		#endregion

		#region Public/Internal Properties
		/// <summary>Returns the element name in its XML structure.</summary>
		internal string ElementName
		{
			get { return m_ElementName; }
		}

		/// <summary>Gets or sets the name of the type.</summary>
		public string Type
		{
			get
			{
				return m_Type;
			}
			set
			{
				m_Type = value;
				// Assigning marks the type as explicit even when the value equals the default, so
				// it will be written on save.
				m_IsTypeDefault = false;
			}
		}

		/// <summary>Gets or sets the name of the name.</summary>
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

		/// <summary>Gets or sets the name of the data.</summary>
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

		/// <summary>Returns an object with all the code's documentation content.</summary>
		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
		}
		#endregion

		#region Public Methods

		/// <summary>Returns a new instance of the element class <c>DocumentationContentElement</c> and adds it to the element collection..</summary>
		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement newElement = new DocumentationContentElement();
			m_Documentation.Add(newElement);
			return newElement;
		}
		
		private string m_InternalPath;
		public string InternalPath { get { return m_InternalPath; } internal set { m_InternalPath = value; } }
		#endregion
		
		#region Internal Methods

		/// <summary>Loads all the Flow Controller instance values and structure from the given element in the pattern instance.</summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			// The path is recorded before the type check, so even a rejected element updates
			// InternalPath.
			InternalPath = element.InternalPath;
			if(element.Type != "Code")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Code"));

			// Clears the previous state, including documentation, before the attributes and
			// children are read back.
			Initialize();

			// Set the element name
			m_ElementName = element.Name;

			// Load the element properties
			m_Type = element.Attributes.GetPropertyValue<string>("type");
			// Default flags come from the tree, so a value that was only defaulted there stays
			// unsaved after a round trip.
			m_IsTypeDefault = element.Attributes.IsPropertyDefault("type");
			m_Name = element.Attributes.GetPropertyValue<string>("name");
			m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
			m_Data = element.Attributes.GetPropertyValue<string>("data");
			m_IsDataDefault = element.Attributes.IsPropertyDefault("data");
			// Load the element children
			foreach(PatternInstanceElement child in element.Children)
			{
				switch(child.Name)
				{
					case "documentation":
						// All children of "documentation" are treated as content elements whatever
						// their names.
						foreach(PatternInstanceElement content in child.Children)
						{
							DocumentationContentElement newDocumentationContent = new DocumentationContentElement();
							newDocumentationContent.LoadFrom(content);
							Documentation.Add(newDocumentationContent);
						}
						break;
				}
			}
		}

		/// <summary>Saves all the Flow Controller instance values and structure to the given element in the pattern instance.</summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			if(element.Type != "Code")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Code"));

			// Initialize the element
			element.Initialize();

			// Flag the instance as serializing
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			
			// Save the element properties
			SaveAttribute(element, "type", m_Type, m_IsTypeDefault);
			SaveAttribute(element, "name", m_Name, m_IsNameDefault);
			SaveAttribute(element, "data", m_Data, m_IsDataDefault);
			// Save the element children
			if(m_Documentation != null)
			{
				// The "documentation" node is added only when there is content, which the indexer
				// in the loop below relies on.
				if(m_Documentation.Count > 0)
					element.Children.AddNewElement("documentation");
				foreach(DocumentationContentElement documentationContent in Documentation)
				{
					PatternInstanceElement content = element.Children["documentation"].Children.AddNewElement("content");
					documentationContent.SaveTo(content);
				}
			}
			
			// Set the Internal Path
			m_InternalPath = element.InternalPath;

			// Flag the instance as not serializing
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if(!isAttDefault && attValue != null)
				element.Attributes[attName] = attValue;
		}

		/// <summary>Creates a new code with a similar structure to the current one and returns it.</summary>
		public CodeElement Clone()
		{
			CodeElement newInstance = new CodeElement();

			// The setters mark all three values explicit on the copy, so it saves type, name and
			// data even where the source held defaults.
			newInstance.Type = this.Type;
			newInstance.Name = this.Name;
			newInstance.Data = this.Data;
			// Each content item is cloned, so no documentation objects are shared; the copy has no
			// parent or internal path.
			foreach(DocumentationContentElement documentation in Documentation)
				newInstance.Documentation.Add(documentation.Clone());

			return newInstance;
		}
		IPXFlowControllerInstanceElement IPXFlowControllerInstanceElement.Clone()
		{
			return Clone();
		}
		#endregion
		
		/// <summary>
		/// Removes resolved segments from the list it is given. "documentation/content[i]" resolves
		/// into that content; a bad index gives null and an unknown name throws.
		/// </summary>
		internal object GetElement(System.Collections.Generic.List<string> path)
		{
			if(path.Count == 0)
				return this;
			
			string elementName;
			int	   elementInd;
			PXFlowControllerInstance.ParseChildPath(path[0], out elementName, out elementInd);
			path.RemoveAt(0);

			switch(elementName)
			{
				case "documentation":
					if(path.Count == 0)
						return Documentation;
		
					string childName;
					int	   childInd;
					PXFlowControllerInstance.ParseChildPath(path[0], out childName, out childInd);
					if(childName != "content")
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName + "/" + childName, GetType()));
					path.RemoveAt(0);
		
					if(Documentation != null && (childInd >= 0 && childInd < Documentation.Count))
						return Documentation[childInd].GetElement(path);
					return null;
				default:
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName, GetType()));
			}
			
		}
		public override string ToString()
		{
			// The type comes first, for example "Code Load MyCode" for a Load code named MyCode.
			return string.Format(CultureInfo.CurrentCulture, "Code {0} {1}", this.Type, this.Name);
		}
		
		/// <summary>Possible values for the type attribute.</summary>
		public static class TypeValue
		{
			/// <summary>Generate code to Start.</summary>
			public const string Start = "Start";
			/// <summary>Generate code to Refresh.</summary>
			public const string Refresh = "Refresh";
			/// <summary>Generate code to Load.</summary>
			public const string Load = "Load";
			/// <summary>Generate code to a Subroutine.</summary>
			public const string Subroutine = "Subroutine";
		}
	}
}
