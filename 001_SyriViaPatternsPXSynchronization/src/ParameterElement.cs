using System;
using System.Collections.Generic;
using System.Globalization;
using Artech.Common.Collections;
using Artech.Common.Properties;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXSynchronization
{
	/// <summary>
	/// Represents the data of the "parameter" element of the pattern XML definition.
	/// </summary>
	public class ParameterElement : IPXSynchronizationInstanceElement
	{
		#region Fields.
		
		/// <summary>
		/// Element name this parameter was loaded from; it stays "&lt;Unknown&gt;" until LoadFrom
		/// runs.
		/// </summary>
		protected string m_ElementName; // The element name in the underlying XML document.
		
		private string  m_Name;
		private bool    m_IsNameDefault;
		
		private IterationProcedureElement m_Parent; // The Iteration Procedure element that is parent of this element.
		
		private string m_InternalPath; // The Iteration Procedure parameter element path of the corresponding pattern instance element.
		
		#endregion
		
		#region Constructors.

		/// <summary>
		/// Default constructor.
		/// </summary>
		public ParameterElement()
		{
			Initialize();
		}
		
		/// <summary>
		/// Initializes the object to its default content.
		/// </summary>
		public void Initialize()
		{
			// Reset the element name.
			m_ElementName = "<Unknown>";
			
			// Set default values.
			m_Name          = ""; // EMPTY -> This one does not have a default.
			// An empty name marked as default is never written by SaveTo. A parameter needs Name
			// assigned before it produces a "name" attribute.
			m_IsNameDefault = true;
		}
		
		#endregion
		
		#region Properties.

		/// <summary>
		/// Gets the owner of this element.
		/// </summary>
		public PXSynchronizationInstance Instance
		{
			// Throws NullReferenceException while the parameter is detached, that is, before it is
			// added to a parent's collection.
			get { return Parent.Instance; }
		}
		
		/// <summary>
		/// Gets the parent of this element.
		/// </summary>
		public IterationProcedureElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		/// <summary>
		/// For internal use.
		/// Gets the parent of this element.
		/// </summary>
		IPXSynchronizationInstanceElement IPXSynchronizationInstanceElement.Parent
		{
			get { return Parent; }
		}

		/// <summary>
		/// For internal use.
		/// Gets the element name in the underlying XML document.
		/// </summary>
		internal string ElementName
		{
			get { return m_ElementName; }
		}

		/// <summary>
		/// Gets or sets the "name" attribute.
		/// </summary>
		public string Name
		{
			get { return m_Name; }
			// Any assignment clears the default flag, including an assignment of an empty string.
			// After that the value is written on save.
			set { m_Name = value; m_IsNameDefault = false; }
		}
		
		/// <summary>
		/// The Iteration Procedure parameter element path of the corresponding pattern instance element.
		/// </summary>
		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}

		#endregion
		
		#region Methods.
		
		#region Overload-ready methods.
		
		/// <summary>
		/// Loads the data of an element of the XML definition into this object.
		/// </summary>
		/// <param name="element">
		/// The XML element.
		/// </param>
		internal void LoadFrom(PatternInstanceElement element)
		{
			// This reads element.InternalPath before the null check below, so a null element
			// throws NullReferenceException rather than ArgumentNullException.
			InternalPath = element.InternalPath;
			
			// Validate the elements passed.
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			// The type must be "Parameter". The node name the parent uses is "parameter".
			if (element.Type != "Parameter")
			{
				throw new PatternInstanceException(string.Format(
					"Objects of class '{0}' can only be loaded from elements of type '{1}'", 
					this.GetType().FullName,
					"Parameter"));
			}
			
			// Initialize substructure.
			Initialize();
			
			// Load the element name.
			m_ElementName = element.Name;
			
			// Load attributes.
			m_Name          = element.Attributes.GetPropertyValue<string>("name");
			// Keeps the source's default state, so a name left at its default is not written back.
			m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
		}
		
		/// <summary>
		/// Stores the data of this object to an XML element of the XML definition.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			// Validate the elements passed.
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			// The parent creates the node as "parameter". This check requires that node's Type to
			// be "Parameter".
			if (element.Type != "Parameter")
			{
				throw new PatternInstanceException(string.Format(
					"Objects of class '{0}' can only be saved to elements of type '{1}'", 
					this.GetType().FullName,
					"Parameter"));
			}
			
			// Initialize the destination element. This is necessary to remove remain attributes and children that have become null.
			element.Initialize();
			
			// When the flag below is true, serialization will bypass some buggy logic in the IDE.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			
			// Attributes.
			SaveAttribute(element, "name", m_Name, m_IsNameDefault);

			// Captured after the write, from the element that was just saved.
			InternalPath = element.InternalPath;
			
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		
		/// <summary>
		/// Stores the data of an attribute.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				// Writes only explicit, non-null values, for example a name of "Id" set through
				// the Name setter.
				element.Attributes[attName] = attValue;
			}
		}
		
		#endregion
		
		/// <summary>
		/// Clones this object and all its children.
		/// </summary>
		public ParameterElement Clone()
		{
			// The copy has no Parent until it is added to a parameters collection.
			ParameterElement result = new ParameterElement();
			
			// Copy attributes.
			result.Name          = this.Name;
			
			return result;
		}

		/// <summary>
		/// For internal use.
		/// Clones this object and all its children.
		/// </summary>
		IPXSynchronizationInstanceElement IPXSynchronizationInstanceElement.Clone()
		{
			return this.Clone();
		}
		
		/// <summary>
		/// For internal use.
		/// </summary>
		/// <remarks>
		/// This method supports the documented PXSynchronizationInstance.GetElement() public method. Do not call it directly.
		/// </remarks>
		internal object GetElement(List<string> path)
		{
			// Terminal case for the recursion.
			if (path.Count == 0)
				return this;
				
			// Find the next child on the path.
			string childName = path[0];
			
			// Didn't find expected child, goes to default code and throws exception.
			throw new PatternInstanceException(string.Format(
				"Child '{0}' not found in '{1}'.", 
				childName,
				this.GetType()));
		}

		#region Interface overrides.
		
		/// <summary>
		/// Returns a string representation of this object.
		/// </summary>
		public override string ToString()
		{
			// The display text is the bare name; a default parameter shows as an empty string.
			return string.Format(CultureInfo.CurrentCulture, "{0}", Name);
		}
		
		#endregion

		#endregion
	}
}
