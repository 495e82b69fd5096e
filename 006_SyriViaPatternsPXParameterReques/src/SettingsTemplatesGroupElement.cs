/*
 * Groups a name with one nested template element, sitting between a templates element (its parent)
 * and a SettingsTemplateWebSmartDeviceElement (its child). The child is never null: Initialize
 * creates a default one and the setter refuses null. Every assignment points the child's Parent
 * back at this group, so Settings lookups pass up through it. LoadFrom and SaveTo recurse into the
 * child element named "ParameterRequestTemplate", and GetElement walks a path down to it one
 * segment at a time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Architecture.Common.Objects;
using Artech.Udm.Framework;

namespace SyriVia.Patterns.PXParameterRequest
{
	public class SettingsTemplatesGroupElement : IPXParameterRequestSettingsElement
	{
		protected string m_ElementName;
		
		// Property Name
		private string m_Name;
		/// <summary>
		/// True until the Name setter runs or LoadFrom reads a non-default attribute; SaveTo skips
		/// the name while it is true.
		/// </summary>
		private bool m_IsNameDefault;
		
		// Property ParameterRequestTemplate
		private SettingsTemplateWebSmartDeviceElement m_ParameterRequestTemplate;
		
		// Relation to parent
		private SettingsTemplatesElement m_Parent;

		// Internal path, used to distinguish between elements created during pattern load
		// and elements created during the pattern run.
		private string m_InternalPath;

		#region Initialize

		public SettingsTemplatesGroupElement()
		{
			Initialize();
		}

		public SettingsTemplatesGroupElement(string name)
		{
			Initialize();
			Name = name;
		}

		public void Initialize()
		{
			this.m_ElementName = "<Unknown>";
			
			// Property Name
			this.m_Name = "";
			this.m_IsNameDefault = true;
			
			// Property ParameterRequestTemplate
			this.m_ParameterRequestTemplate = new SettingsTemplateWebSmartDeviceElement();
			// Links the child back so that its Settings property can reach the model through this
			// group.
			this.m_ParameterRequestTemplate.Parent = this;
		}
		#endregion

		#region Properties

		// Utility property
		public PXParameterRequestSettings Settings { 
			get { return ((IPXParameterRequestSettingsElement) this.Parent).Settings; } 
		}
		
		// Parent
		public SettingsTemplatesElement Parent {
			get { return this.m_Parent; }
			internal set { this.m_Parent = value; }
		}
		IPXParameterRequestSettingsElement IPXParameterRequestSettingsElement.Parent {
			get { return this.Parent; }
		}

		// Name of the XML element that represents this object
		internal string ElementName
		{
			get { return this.m_ElementName; }
		}
		
		// Property Name
		public string Name
		{
			get { return this.m_Name; }
			set 
			{
				this.m_Name = value;
				this.m_IsNameDefault = false;
			}
		}
		
		// Property ParameterRequestTemplate
		public SettingsTemplateWebSmartDeviceElement ParameterRequestTemplate
		{
			get { return this.m_ParameterRequestTemplate; }
			set 
			{
				// Rejecting null keeps the child present for SaveTo, Clone and GetElement.
				if (value == null)
					throw new ArgumentNullException("value");
				
				this.m_ParameterRequestTemplate = value;
				// Re-parenting on every assignment keeps the child's Settings chain pointing at
				// this group, for loaded and cloned children alike.
				this.m_ParameterRequestTemplate.Parent = this;
			}
		}
		
		// Internal path, used to distinguish between objects created during pattern load
		// and objects created during the pattern run.
		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}
		#endregion

		#region Load
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			if (element == null)
				throw new ArgumentNullException("element");
			
			if (element.Type != "TemplatesGroup")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "TemplatesGroup"));
			
			// Runs after the type check, so the default child from Initialize is in place before
			// any loaded child replaces it.
			Initialize();
			this.m_ElementName = element.Name;
			
			// Property Name
			this.m_Name = element.Attributes.GetPropertyValue<string>("Name");
			this.m_IsNameDefault = element.Attributes.IsPropertyDefault("Name");
			
			// Children are matched by name and other names are ignored; if the name repeats, the
			// last one loaded wins. Without such a child, the default template stays.
			foreach (PatternInstanceElement child in element.Children)
			{
				switch (child.Name)
				{
					case "ParameterRequestTemplate":
						SettingsTemplateWebSmartDeviceElement childObject0 = new SettingsTemplateWebSmartDeviceElement();
						childObject0.LoadFrom(child);
						ParameterRequestTemplate = childObject0;
						break;
				}
			}
		}
		#endregion

		#region Save
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			
			if (element.Type != "TemplatesGroup")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "TemplatesGroup"));
			
			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			// Property Name
			SaveAttribute(element, "Name", m_Name, m_IsNameDefault);
			
			// The field cannot be null after Initialize or the setter, so the nested element is
			// written under the same child name that LoadFrom looks for.
			if (m_ParameterRequestTemplate != null)
			{
				PatternInstanceElement childElement0 = element.Children["ParameterRequestTemplate"];

				m_ParameterRequestTemplate.SaveTo(childElement0);
			}
			
			InternalPath = element.InternalPath;

			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
				element.Attributes[attName] = attValue;
		}
		#endregion

		#region Clone
		public SettingsTemplatesGroupElement Clone()
		{
			// The template is cloned rather than shared, and the setter makes the new group its
			// parent; the new group itself has no parent.
			return new SettingsTemplatesGroupElement()
			{
				// Property Name
				Name = this.Name,
				
				// Property ParameterRequestTemplate
				ParameterRequestTemplate = this.ParameterRequestTemplate.Clone()
				
			};
		}
		IPXParameterRequestSettingsElement IPXParameterRequestSettingsElement.Clone()
		{
			return this.Clone();
		}
		#endregion

		#region GetObject
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
				return this;
			
			string childname;
			int childindex;
			// Splits the first segment into a child name and an index through the settings class.
			PXParameterRequestSettings.ParseChildPath(path[0], out childname, out childindex);
			// Removes the consumed segment from the caller's list, so the child sees only the
			// rest; for example, ["ParameterRequestTemplate"] becomes empty and the child returns
			// itself.
			path.RemoveAt(0); 
			
			switch (childname)
			{
				case "ParameterRequestTemplate":
					if (ParameterRequestTemplate != null)
						return ParameterRequestTemplate.GetElement(path);
					return null;
				default:
					// Any child name other than the template is reported as not found.
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childname, this.GetType()));
			}
		}
		#endregion
		
		public override string ToString()
		{
			// Shows only Name, which is empty for a freshly initialized group.
			return string.Format(CultureInfo.CurrentCulture, "{0}",
				this.Name);
		}
	}
}
