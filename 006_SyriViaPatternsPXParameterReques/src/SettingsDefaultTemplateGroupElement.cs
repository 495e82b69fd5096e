/*
 * Represents the default template group inside the Templates settings, holding a group name and
 * one Web smart-device parameter-request template. LoadFrom resets the object through Initialize
 * and then reads the Name attribute and the ParameterRequestTemplate child from a pattern instance
 * element. SaveTo writes them back, and GetElement resolves a child path below this node. Each
 * child this object holds points back to it through Parent, and Settings climbs that Parent chain
 * to reach the root settings object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Collections;

namespace SyriVia.Patterns.PXParameterRequest
{
	/// <summary>
	///  Represents the @DefaultTemplateGroup element
	/// </summary>
	public class SettingsDefaultTemplateGroupElement : IPXParameterRequestSettingsElement
	{
		// Attributes
		protected string m_ElementName;

		// ----------- Attribute Name -------
		private string m_Name;    // Backing field.
		/// <summary>
		/// True while Name still holds the Initialize default; the Name setter clears it, and
		/// SaveTo then omits the attribute while it stays true.
		/// </summary>
		private bool m_IsNameDefault;   // Backing field.
				
		// References
		private SettingsTemplateWebSmartDeviceElement m_ParameterRequestTemplate;
		
		/// <summary>
		/// Set by SettingsTemplatesElement when this object is assigned as its DefaultGroup.
		/// </summary>
		private SettingsTemplatesElement m_Parent = null;
		public SettingsTemplatesElement Parent { get => m_Parent; internal set => m_Parent = value; }
		IPXParameterRequestSettingsElement IPXParameterRequestSettingsElement.Parent => Parent;

		internal string ElementName { get => m_ElementName; }
		
		/// <summary>
		///  Attribute "Name"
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

		/// <summary>
		/// Never null after construction; the setter rejects null and re-points the new template's
		/// Parent here, so templates from LoadFrom or Clone are linked up too.
		/// </summary>
		public SettingsTemplateWebSmartDeviceElement ParameterRequestTemplate
		{
			get
			{
				return m_ParameterRequestTemplate;
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");
				
				m_ParameterRequestTemplate = value;
				m_ParameterRequestTemplate.Parent = this;
			}
		}
		
		public SettingsDefaultTemplateGroupElement()
		{
			Initialize();
		}
		
		/// <summary>
		/// Initialize runs first so the given name replaces the "PXTools" default and, through the
		/// setter, is marked as explicitly set.
		/// </summary>
		public SettingsDefaultTemplateGroupElement(string name)
		{
			Initialize();
			Name = name;
		}
				
		private string m_InternalPath;		
		/// <summary>
		/// The semantic path  from top-level object to this.  
		/// </summary>	
		public string InternalPath { get => m_InternalPath; internal set => m_InternalPath = value; }
		
		/// <summary>
		/// Resets every field to its default and replaces any existing template with a fresh one,
		/// which LoadFrom relies on before it reads stored values.
		/// </summary>
		public void Initialize()
		{	
			m_ElementName = "<Unknown>";			
			m_Name = "PXTools";
			m_IsNameDefault = true;

			m_ParameterRequestTemplate = new SettingsTemplateWebSmartDeviceElement();
			m_ParameterRequestTemplate.Parent = this;
		}
		
		/// <summary>
		/// Requires an attached Parent; on a detached instance the interface call on a null
		/// reference throws NullReferenceException.
		/// </summary>
		public PXParameterRequestSettings Settings
		{
			get
			{
				return ((IPXParameterRequestSettingsElement)Parent).Settings;
			}
		}
		
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			if (element == null)
				throw new System.ArgumentNullException("element");
			if (element.Type != "DefaultTemplateGroup")
				throw new PatternInstanceException(
					string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName,
					"DefaultTemplateGroup"));
			Initialize();
			
			m_ElementName = element.Name;
			
			// Both the value and its default flag come from the element, so a stored default stays
			// omitted on the next save.
			m_Name = element.Attributes.GetPropertyValue<string>("Name");
			m_IsNameDefault = element.Attributes.IsPropertyDefault("Name");
						
			// Children with other names are ignored; if several are named
			// ParameterRequestTemplate, the last one read wins.
			foreach (PatternInstanceElement child in element.Children)
			{
				switch (child.Name)
				{
					case "ParameterRequestTemplate":
						SettingsTemplateWebSmartDeviceElement childSettingsTemplateWebSmartDeviceElement = new SettingsTemplateWebSmartDeviceElement();
						childSettingsTemplateWebSmartDeviceElement.LoadFrom(child);
						ParameterRequestTemplate = childSettingsTemplateWebSmartDeviceElement;
						break;
				}
			}				
		}
		
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new System.ArgumentNullException("element");
			if (element.Type != "DefaultTemplateGroup")
				throw new PatternInstanceException(
					string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName,
					"DefaultTemplateGroup"));
			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			
			// With Name still "PXTools" from Initialize the flag is true and no attribute is
			// written; after Name = "Custom" it is written.
			SaveAttribute(element, "Name", m_Name, m_IsNameDefault);
			
			if (m_ParameterRequestTemplate != null)
			{
				// The single child is reached by its name on the element rather than added, unlike
				// collection children elsewhere.
				PatternInstanceElement childElement = element.Children["ParameterRequestTemplate"];
				m_ParameterRequestTemplate.SaveTo(childElement);
			}
			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		
		/// <summary>
		/// Writes only values that were explicitly set and non-null, so untouched attributes keep
		/// whatever the element itself defaults to.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
				element.Attributes[attName] = attValue;
		}
		
		/// <summary>
		/// Copies Name and a clone of the template; ElementName and InternalPath are not copied.
		/// </summary>
		public SettingsDefaultTemplateGroupElement Clone()
		{
			SettingsDefaultTemplateGroupElement clone = new SettingsDefaultTemplateGroupElement();
			
			clone.Name = this.Name;
			
			
			clone.ParameterRequestTemplate = this.ParameterRequestTemplate.Clone();  

			return clone; 
		}

		IPXParameterRequestSettingsElement IPXParameterRequestSettingsElement.Clone() => Clone();
		
		internal object GetElement(List<string> path)
		{
			string elementName;
			int index;
						
			if (path.Count == 0)
				return this;
			
			// a child of this level
			PXParameterRequestSettings.ParseChildPath(path[0], out elementName, out index);
			// Consumes the caller's list in place, so each level sees only the remaining path
			// segments.
			path.RemoveAt(0);

			switch (elementName)
			{
				case "ParameterRequestTemplate":
					if (ParameterRequestTemplate != null)
						return ParameterRequestTemplate.GetElement(path);
					return null;
			}
			
			// A segment naming an unknown child throws, whereas a known but absent child returns
			// null.
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName, GetType()));
		}
		
		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}", Name);
		}
	}
}
