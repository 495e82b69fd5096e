using System;
using System.Globalization;
using Artech.Common.Collections;
using Artech.Common.Properties;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXFlowController
{
	/// <summary>This class represents a Flow Controller parameter.</summary>
	public class ParameterElement : IPXFlowControllerInstanceElement
	{
		#region Fields

		protected string m_ElementName;
		private string m_Name;
		/// <summary>
		/// Paired with m_Name: true means the name was never set, and SaveTo then omits the "name"
		/// attribute so the tree keeps its own default.
		/// </summary>
		private bool m_IsNameDefault; // Set to true if the property holds its default value
		private DocumentationElement m_Documentation;
		#endregion

		#region Constructors and Initialization
		/// <summary>Class Constructor.</summary>
		public ParameterElement()
		{
			Initialize();
		}
		/// <summary>Resets the default value of the Flow Controller instance properties and sub-elements.</summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>"; // Call it with an invalid value to fail faster
			m_Name = "";
			m_IsNameDefault = true;
			m_Documentation = new DocumentationElement();
				// The parent must be set before any content is added, because the documentation
				// collection throws on add while it has no parent.
				m_Documentation.Parent = this;
				m_Documentation.ElementName = "documentation";
		}
		#endregion

		#region Properties

		public PXFlowControllerInstance Instance
		{
			// Only works once Parent is set; a freshly constructed parameter has no parent, so
			// reading Instance before it is attached throws.
			get { return ((IPXFlowControllerInstanceElement)Parent).Instance; }
		}
		
		private ParametersElement m_Parent;
		/// <summary>Returns the parent element.</summary>
		public ParametersElement Parent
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

		/// <summary>Gets or sets the name of the parameter.</summary>
		public string Name
		{
			get
			{
				return m_Name;
			}
			set
			{
				m_Name = value;
				// Any assignment, even of an empty string, marks the name as explicit so SaveTo
				// writes it.
				m_IsNameDefault = false;
			}
		}

		/// <summary>Returns an object with all the parameter's documentation content.</summary>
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
			// The path is recorded before the type check, so a failed load still leaves
			// InternalPath pointing at the rejected element.
			InternalPath = element.InternalPath;
			if(element.Type != "Parameter")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Parameter"));

			// Clears earlier state, including documentation, so loading twice does not append
			// duplicate content.
			Initialize();

			// Set the element name
			m_ElementName = element.Name;

			// Load the element properties
			m_Name = element.Attributes.GetPropertyValue<string>("name");
			// The default flag is taken from the tree rather than inferred from the value, so an
			// explicit empty name survives a load and save round trip.
			m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
			// Load the element children
			foreach(PatternInstanceElement child in element.Children)
			{
				switch(child.Name)
				{
					case "documentation":
						// Every child of "documentation" is loaded as content whatever its name;
						// children with other names are ignored.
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
			if(element.Type != "Parameter")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Parameter"));

			// Initialize the element
			element.Initialize();

			// Flag the instance as serializing
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			
			// Save the element properties
			SaveAttribute(element, "name", m_Name, m_IsNameDefault);
			// Save the element children
			if(m_Documentation != null)
			{
				// The "documentation" node is created only when there is content, so an empty
				// collection leaves no node and the lookup in the loop is never reached.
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
			// A value is written only when it was set explicitly and is not null; anything else
			// leaves the attribute at the default restored by element.Initialize.
			if(!isAttDefault && attValue != null)
				element.Attributes[attName] = attValue;
		}

		/// <summary>Creates a new parameter with a similar structure to the current one and returns it.</summary>
		public ParameterElement Clone()
		{
			// The copy has no parent, internal path or element name; it must be attached before
			// Instance is used.
			ParameterElement newInstance = new ParameterElement();

			// Going through the setter marks the copy's name as explicit even when the source
			// still held its default.
			newInstance.Name = this.Name;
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
		/// Consumes the path list in place: each resolved segment is removed, so callers must not
		/// reuse the list. An empty path returns this parameter.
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
		
					// An index out of range returns null instead of throwing, while an unknown
					// child name throws.
					if(Documentation != null && (childInd >= 0 && childInd < Documentation.Count))
						return Documentation[childInd].GetElement(path);
					return null;
				default:
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName, GetType()));
			}
			
		}
		public override string ToString()
		{
			return string.Format(CultureInfo.CurrentCulture, "{0}", this.Name);
		}
	}
}
