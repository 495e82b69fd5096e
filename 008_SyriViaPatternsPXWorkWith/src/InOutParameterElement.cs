using System;
using System.Collections.Generic;
using Artech.Common;
using Artech.Common.Properties;
using Artech.Genexus.Common;
using Artech.Packages.Patterns;
using Artech.Common.Collections;
using Artech.Packages.Patterns.Objects;
using System.Windows.Forms;
using Artech.Architecture.Common.Objects;
using Artech.Common;

namespace SyriVia.Patterns.PXWorkWith
{
	/// <summary>
	/// <para>Objects of this class hold inOutParameter properties.</para>
	/// 
	/// </summary>
	public class InOutParameterElement : IPXWorkWithInstanceElement
	{
		#region Private Fields
		protected string m_ElementName;
		private string m_Name ;
		private bool m_IsNameDefault ;
		private string m_Type ;
		private bool m_IsTypeDefault ;
		private DocumentationElement m_Documentation;
		#endregion
		#region Constructors
		/// <summary>
		/// <para>Objects of this class hold inOutParameter properties.</para>
		/// 
		/// </summary>
		public 	InOutParameterElement()
		{
			// Starts with an empty name and type "In", both flagged as defaults.
			Initialize();
		}
		/// <summary>
		/// <para>Objects of this class hold inOutParameter properties.</para>
		/// 
		/// </summary>
		/// <param name="name">Name of the parameter. Something like 5S would be a size=5 Scale=2 char. Use SDT~ prefix for structures.</param>
		public 	InOutParameterElement(string name)
		{
			Initialize();
			// Goes through the setter, so a name given here is always written on save.
			this.Name = name;
		}
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_Name = "";
			m_IsNameDefault = true;
			// "In" is kept as a default, so it is not written on save unless Type is assigned,
			// even to "In" itself.
			m_Type = "In";
			m_IsTypeDefault = true;
			
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}
		#endregion
		#region Paret and Instance
		public PXWorkWithInstance Instance
		{
			// Throws NullReferenceException until the item has been added to an
			// InOutParametersElement, which sets Parent.
			get { return ((IPXWorkWithInstanceElement)Parent).Instance; }
		}
		
		private InOutParametersElement m_Parent;
		public InOutParametersElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
		{
			get { return Parent; }
		}
		internal string ElementName
		{
			get {
				return m_ElementName;
			}
		}
		#endregion
		#region Propierties
		/// <summary>
		/// <para>Name of the parameter. Something like 5S would be a size=5 Scale=2 char. Use SDT~ prefix for structures.</para>
		/// 
		/// </summary>
		public string Name
		{
			get { 
				return m_Name;
			}
			set { 
				m_Name = value;
				m_IsNameDefault = false;
			}
		}
		public string Type
		{
			get { return m_Type;
			}
			set { 
				m_Type = value;
				// Any string is accepted. TypeValue lists the three values this class itself
				// names.
				m_IsTypeDefault = false;
				
			}
		}
		public static class TypeValue
		{
			public const string In = "In";
			public const string Out = "Out";
			public const string InOut = "InOut";
		}
		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
		}
		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement doc = new DocumentationContentElement();
			this.m_Documentation.Add(doc);
			return doc;
		}
		#endregion
		#region Internal Path
		private string m_InternalPath;
		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}
		#endregion
		#region Load and Save
		#region LoadFrom
		/// <summary>
		/// <para>Loads the object from from the pattern instance.</para>
		/// 
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			// Sets the internal path as early as possible. This is needed especially
			// if an exception is thrown in this method so to meet the reasonable minimum:
			// the user should be able to navigate to the faulty object just from
			// the exception message using the "View Definition" tool in the KB tree.
			this.InternalPath = element.InternalPath;

			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "InOutParameter")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "InOutParameter"));
			// Clears previous state so documentation from an earlier load is not kept.
			Initialize();
			m_ElementName = element.Name;
			// at [inOutParameter] level
			m_Name = element.Attributes.GetPropertyValue<string>("name");
			m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
			m_Type = element.Attributes.GetPropertyValue<string>("type");
			// Type is read as a string with no check against TypeValue.
			m_IsTypeDefault = element.Attributes.IsPropertyDefault("type");
			foreach (PatternInstanceElement childElement in element.Children)
			{
				switch (childElement.Name)
				{

					case "documentation":
						// Each stored documentation child becomes one content entry in order;
						// other child names are ignored.
						foreach (PatternInstanceElement tmpElement in childElement.Children)
						{
							DocumentationContentElement tmpdocumentationContentElement = new DocumentationContentElement();
							tmpdocumentationContentElement.LoadFrom(tmpElement);
							this.Documentation.Add(tmpdocumentationContentElement);
						}
						break;
				}
			}
		}
		#endregion
		#region SaveTo
		/// <summary>
		/// <para>Saves the object to the pattern instance.</para>
		/// 
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "InOutParameter")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "InOutParameter"));
			// Clears the element first, so only non-default attributes and existing documentation
			// survive.
			element.Initialize();

			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			// at [inOutParameter] level
			SaveAttribute(element, "name", this.m_Name, this.m_IsNameDefault);

			// Written only after Type has been assigned. A stored element without "type" reloads
			// as the default.
			SaveAttribute(element, "type", this.m_Type, this.m_IsTypeDefault);

			if (this.m_Documentation != null)
			{
				if (this.m_Documentation.Count > 0)
				{
					// The node exists only when content exists, which is exactly when the loop
					// below looks it up.
					element.Children.AddNewElement("documentation");
				}
				foreach (DocumentationContentElement documentation in this.Documentation)
				{
					PatternInstanceElement documentationElement = element.Children["documentation"].Children.AddNewElement("content");
					documentation.SaveTo(documentationElement);
				}
			}

			// Sets internal path
			this.InternalPath = element.InternalPath;

			// Resets the serializer indicator
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			// Null values are skipped, so assigning null to Name or Type leaves the attribute
			// unset even though its flag is cleared.
			if ((!isAttDefault) && (attValue != null))
				element.Attributes[attName] = attValue;
		}
		#endregion

		#region Clone
		/// <summary>
		/// <para>Creates a deep copy of the object.</para>
		/// 
		/// </summary>
		public InOutParameterElement Clone()
		{
			// The clone has no Parent until added to a collection. Name and type become explicit,
			// so both are written when the clone is saved.
			InOutParameterElement clone = new InOutParameterElement();
			clone.Name = this.Name;
			clone.Type = this.Type;
			foreach (DocumentationContentElement itemDocumentation in this.m_Documentation)
			{
				clone.Documentation.Add(itemDocumentation.Clone());
			}
			return clone;
		}
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			return Clone();
		}
		#endregion
		#endregion

		#region GetElement
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
				return this;

			string childElementName;
			int childElementIndex;
			PXWorkWithInstance.ParseChildPath(path[0], out childElementName, out childElementIndex);
			path.RemoveAt(0);
			switch (childElementName)
			{
				
				case "documentation":
					// The remaining path is consumed in place. "documentation" alone returns the
					// collection, and a further segment must be "content" with a zero-based index.
					if (path.Count == 0)
						return m_Documentation;
					string subChildName;
					int subChildncesIndex;
					PXWorkWithInstance.ParseChildPath(path[0], out subChildName, out subChildncesIndex);
					if (subChildName != "content")
					{
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childElementName + "/" + subChildName, this.GetType()));
					}
					path.RemoveAt(0);
					if (m_Documentation != null && subChildncesIndex >= 0 && subChildncesIndex < m_Documentation.Count)
					{
						return m_Documentation[subChildncesIndex].GetElement(path);
					}
					// Out-of-range content indexes give null. Unknown child names throw below.
					return null;
				
			}

			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childElementName, this.GetType()));
		}
		#endregion
		public override string ToString()
		{
			// Shows only the name, so two parameters with the same name display identically.
			return string.Format(System.Globalization.CultureInfo.CurrentCulture, 
				"{0}", 
				Name);
		}
	}
}
