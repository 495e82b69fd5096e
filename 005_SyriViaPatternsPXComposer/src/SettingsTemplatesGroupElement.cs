/*
 * Holds one template group under the templates section: a name that starts empty and an optional
 * composer template web panel element, whose parent this group becomes. It follows the default
 * template group closely but is stored as "TemplatesGroup" elements, and several of them can sit
 * under one parent. LoadFrom reads the Name attribute and any "ComposerTemplate" child, SaveTo
 * writes the name once it is set explicitly and adds the template as a new child, and GetElement
 * resolves paths through the template.
 */
using System;
using System.Globalization;
using Artech.Common.Collections;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Properties;
using System.Collections.Generic;
using Artech.Udm.Framework;


using Artech.Genexus.Common.Objects;




using Artech.Architecture.Common.Objects;

namespace SyriVia.Patterns.PXComposer
{
	public class SettingsTemplatesGroupElement : IPXComposerSettingsElement
	{
		protected string m_ElementName;
		private string m_Name;
		/// <summary>
		/// True while m_Name still holds the empty Initialize value; the setter clears it.
		/// </summary>
		private bool m_IsNameDefault;
		private SettingsTemplateWebPanelElement m_ComposerTemplate;

		#region Value properties
		/// <summary>
		/// Assigned by the templates element's ItemAdded handler when this group is added to its
		/// collection.
		/// </summary>
		private SettingsTemplatesElement m_Parent;
		private string m_InternalPath;
		#endregion

		#region Constructors

		public SettingsTemplatesGroupElement()
		{
			Initialize();
		}
		/// <summary>
		/// Naming through the setter marks the name as explicitly set, so SaveTo writes it even
		/// when it is an empty string.
		/// </summary>
		public SettingsTemplatesGroupElement(string name)
		{
			Initialize();
			Name = name;
		}
		
		#endregion
		
		#region Initialize method

		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_Name = "";
			m_IsNameDefault = true;
			m_ComposerTemplate = null;
		}
		#endregion
		
		#region Common properties
		public PXComposerSettings Settings
		{
			get { return Parent.Settings; }
		}

		public SettingsTemplatesElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		IPXComposerSettingsElement IPXComposerSettingsElement.Parent
		{
			get { return Parent; }
		}
		#endregion
		
		#region Mandatory properties
		internal string ElementName
		{
			get { return m_ElementName; }
		}
		#endregion
		#region Optional properties
		public string Name
		{
			get { return m_Name; }
			set { m_Name = value; m_IsNameDefault = false; }
		}

		/// <summary>
		/// Assigning a template also makes this group its parent, so the template can reach
		/// Settings through the chain.
		/// </summary>
		public SettingsTemplateWebPanelElement ComposerTemplate
		{
			get { return m_ComposerTemplate; }
			set { m_ComposerTemplate = value; m_ComposerTemplate.Parent = this;}
		}
		#endregion
		
		#region Internal paths methods

		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}

				#endregion
		
		#region Serialization to & from PatternInstanceElement
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			
			if (element == null) { throw new ArgumentNullException("element"); }
			
			if (element.Type != "TemplatesGroup")
			{
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "TemplatesGroup"));
			}
			// Clears the name and the composer template before reading, so nothing from an earlier
			// load is left behind.
			Initialize();
			
			m_ElementName = element.Name;

			m_Name = element.Attributes.GetPropertyValue<string>("Name");
			m_IsNameDefault = element.Attributes.IsPropertyDefault("Name");
			foreach (PatternInstanceElement childElement in element.Children)
			{
				// Only "ComposerTemplate" children are read; if several are present, the last one
				// loaded is the one kept.
				switch(childElement.Name)
				{
				case "ComposerTemplate":
					SettingsTemplateWebPanelElement composerTemplate = new SettingsTemplateWebPanelElement();
					composerTemplate.LoadFrom(childElement);
					ComposerTemplate = composerTemplate;
					break;
				}
			}
		}
		
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null) { throw new ArgumentNullException("element"); }
			
			if (element.Type != "TemplatesGroup")
			{
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "TemplatesGroup"));
			}
			element.Initialize();
			
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			
			// Skipped while the name is still the default; a name set to "" is written because it
			// is not null.
			SaveAttribute(element,  "Name", m_Name, m_IsNameDefault);

			if (m_ComposerTemplate != null)
			{
				// A new child element is added for the template, so it lands under this group's
				// element.
				PatternInstanceElement childElement = element.Children.AddNewElement("ComposerTemplate");
				m_ComposerTemplate.SaveTo(childElement);
			}
			
			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}		
		#endregion

		#region Clone
		public SettingsTemplatesGroupElement Clone()
		{
			SettingsTemplatesGroupElement clone = new SettingsTemplatesGroupElement();
			// The setter marks the copied name as explicitly set, so the clone writes its name on
			// save even when the source did not.
			clone.Name = Name;
			if (ComposerTemplate != null) { clone.ComposerTemplate = ComposerTemplate.Clone(); }
			return clone;
		}

		IPXComposerSettingsElement IPXComposerSettingsElement.Clone()
		{
			return Clone();
		}
		#endregion
		
		/// <summary>
		/// Consumes path segments from the caller's list. Only "ComposerTemplate" is known here: it
		/// recurses into the template or gives null when there is none, and any other name throws.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0) { return this; }
			
			string elementName;
			int elementIndex;

			PXComposerSettings.ParseChildPath(path[0], out elementName, out elementIndex);
			path.RemoveAt(0);
			switch(elementName)
			{
			case "ComposerTemplate":
				if (ComposerTemplate != null) { return ComposerTemplate.GetElement(path); }
				return null;
			}

			throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", elementName, GetType()));
		}

		public override String ToString()
		{
			return string.Format(CultureInfo.CurrentCulture, "{0}", Name);
		}
	}
}
