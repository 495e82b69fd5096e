/*
 * Represents one input/output parameter with a name, a direction type and an instanced flag, plus
 * its own documentation entries. It maps this data to and from a PatternInstanceElement node of
 * type "InOutParameter". Each of the three values carries a default flag. Initialize sets defaults
 * and marks them default, the property setters clear the flag, LoadFrom reads both value and flag
 * from the node's attributes, and SaveTo writes an attribute only when its flag is cleared. The
 * owning InOutParametersElement sets Parent when the parameter is added, which lets Instance reach
 * the request instance.
 */
using System;
using System.Collections.Generic;

using Artech.Common.Collections;
using Artech.Common.Helpers.Structure;
using Artech.Common.Properties;
using Artech.Architecture.BL.Framework;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXParameterRequest
{
	[Artech.Architecture.BL.Framework.ReferencedType]
	public class InOutParameterElement: IPXParameterRequestInstanceElement
	{
	/// <summary>
	/// Direction strings meant for Type; Initialize starts Type with the same text as In. The Type
	/// setter does not check values against these.
	/// </summary>
	public static class TypeValue
	{
		public const string In = "In";
		public const string Out = "Out";
		public const string InOut = "InOut";
	}

		#region Members protected

			protected string m_ElementName;


		#endregion  // Members protected

	#region Members private

		private string m_Name;
		/// <summary>
		/// True while m_Name still holds its Initialize value or was read from an attribute the
		/// node reports as default; SaveTo then writes no "name" attribute.
		/// </summary>
		private bool m_IsNameDefault;

		private string m_Type;
		private bool m_IsTypeDefault;

		private bool m_Instanced;
		private bool m_IsInstancedDefault;

		private DocumentationElement m_Documentation;		

	#endregion  // Members private

	#region Members internal

		private InOutParametersElement m_Parent;
		private string m_InternalPath;

	#endregion  // Members internal

	#region Constructors

		public InOutParameterElement()
		{
			Initialize();
		}

		/// <summary>
		/// Sets the name through the property, so it counts as explicitly set and SaveTo will write
		/// it.
		/// </summary>
		public InOutParameterElement(string name)
		{
			Initialize();
			Name = name;
		}		

	#endregion  // Constructors

	#region Public methods

		/// <summary>
		/// Restores defaults: an empty name, "In", instanced true, all three marked default, and a
		/// fresh empty documentation list. A freshly built element therefore saves no attributes.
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

	#endregion  // Public methods

	#region Properties internal

		public PXParameterRequestInstance Instance
		{
			get { return Parent.Instance; }
		}

		public InOutParametersElement Parent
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


	#endregion  // Properties internal

	#region Properties public

		/// <summary>
		/// Any assignment clears the default flag, even one of the current or default value.
		/// </summary>
		public string Name
		{
			get { return m_Name; }
			set
			{
				m_Name = value;
				m_IsNameDefault = false;
			}
		}
		
		public string Type
		{
			get { return m_Type; }
			set
			{
				m_Type = value;
				m_IsTypeDefault = false;
			}
		}
		
		public bool Instanced
		{
			get { return m_Instanced; }
			set
			{
				m_Instanced = value;
				m_IsInstancedDefault = false;
			}
		}
		

		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
		}		

	#endregion  // Properties public

	
		public DocumentationContentElement AddDocumentationContent()
		{	
			DocumentationContentElement element = new DocumentationContentElement();
			m_Documentation.Add(element);
			return element;
		}

		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}

		/// <summary>
		/// Requires a node of type "InOutParameter" and clears earlier state with Initialize. It
		/// then reads the three attributes and loads only "documentation" children; other child
		/// names are ignored.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			this.InternalPath = element.InternalPath;
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			if (element.Type != "InOutParameter")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "InOutParameter"));
			}

			this.Initialize();
			m_ElementName = element.Name;
			// Each value is read together with its default flag, so a later SaveTo writes back
			// only the attributes the node held as non-default.
			m_Name = element.Attributes.GetPropertyValue<string>("name");
			m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
			m_Type = element.Attributes.GetPropertyValue<string>("type");
			m_IsTypeDefault = element.Attributes.IsPropertyDefault("type");
			m_Instanced = element.Attributes.GetPropertyValue<bool>("instanced");
			m_IsInstancedDefault = element.Attributes.IsPropertyDefault("instanced");
			foreach (PatternInstanceElement child in element.Children)
			{
				switch (child.Name)
	    	    	{

					case "documentation":
						foreach (PatternInstanceElement grandChild in child.Children)
							{
								DocumentationContentElement documentationContent = new DocumentationContentElement();
								documentationContent.LoadFrom(grandChild);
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

			if (element.Type != "InOutParameter")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "InOutParameter"));
			}

			element.Initialize();
			// The serializing marker is set silently here and reset silently at the end of this
			// method, so it spans the attribute writes.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			// Example: after new InOutParameterElement("Amount"), only "name" is written; type
			// "In" and instanced true stay marked default and produce no attribute.
			SaveAttribute(element, "name", m_Name, m_IsNameDefault);
			SaveAttribute(element, "type", m_Type, m_IsTypeDefault);
			SaveAttribute(element, "instanced", m_Instanced, m_IsInstancedDefault);
						
			if (m_Documentation != null)
			{
				if (m_Documentation.Count > 0)
				{
					// The documentation node exists only when there is an entry, and the loop that
					// looks it up runs only then, so the lookup always succeeds.
					element.Children.AddNewElement("documentation");
				}
				foreach (DocumentationContentElement content in Documentation)
				{
					PatternInstanceElement childXML = element.Children["documentation"].Children.AddNewElement("content");
					content.SaveTo(childXML);

				}
			}
						
			InternalPath = element.InternalPath;

			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Writes attValue under attName only when it is neither default nor null, so a Name set to
		/// null leaves no attribute. Boxed bool values are never null.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}

		/// <summary>
		/// Values are copied through the setters, so the clone marks name, type and instanced as
		/// explicitly set even when the source held defaults. Its SaveTo then writes all three
		/// unless Name or Type is null.
		/// </summary>
		public InOutParameterElement Clone()
		{
			InOutParameterElement clonedElement = new InOutParameterElement();
		
			clonedElement.Name = this.Name;
		
			clonedElement.Type = this.Type;
		
			clonedElement.Instanced = this.Instanced;
		

			foreach (DocumentationContentElement documentationContent in Documentation)
			{
				clonedElement.Documentation.Add(documentationContent.Clone());
			}


			return clonedElement;
		}
		IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// Only "documentation" is a valid child type here. An empty path returns this parameter,
		/// and any other first segment throws. Segments are removed from the front of the caller's
		/// list as they are read.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}

			string type;
			int index;
			PXParameterRequestInstance.ParseChildPath(path[0], out type, out index);
			path.RemoveAt(0);

			switch(type)
			{
			
				case "documentation":
					// A path that stops at "documentation" yields the list. Otherwise the next
					// segment must be "content": an index outside the list gives null, and another
					// type throws.
					if (path.Count == 0)
						return this.Documentation;

					string grandChildType;
					int grandChildIndex;

					PXParameterRequestInstance.ParseChildPath(path[0], out grandChildType, out grandChildIndex);

					if (grandChildType != "content")
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", type + '/' + grandChildType, this.GetType()));
				
					path.RemoveAt(0);

					if (this.Documentation != null && grandChildIndex >= 0 && grandChildIndex < this.Documentation.Count)
					{
						return this.Documentation[grandChildIndex].GetElement(path);
					}

					return null;
			}
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", type, this.GetType()));
		}
		

		/// <summary>
		/// Shows the parameter's name; an empty or null name formats as an empty string.
		/// </summary>
		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}", Name);
		}

	}
}
