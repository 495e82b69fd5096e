/*
 * Refers to a web panel object in the model and keeps it in three forms: the loaded object, a
 * KBObjectReference to it, and its name. Setting Name fills all three, while LoadFrom restores
 * only the reference from a "TemplateWebPanel" element. The object and its name are then fetched
 * lazily through the reference and the root settings' Model the first time they are read. SaveTo
 * writes the reference alone, and only once it has been set explicitly.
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




using WebPanel = Artech.Genexus.Common.Objects.WebPanel;
using Artech.Architecture.Common.Objects;

namespace SyriVia.Patterns.PXComposer
{
	public class SettingsTemplateWebPanelElement : IPXComposerSettingsElement
	{
		protected string m_ElementName;
		/// <summary>
		/// Cached web panel; it stays null until it is assigned or resolved from m_NameReference.
		/// </summary>
		private Artech.Genexus.Common.Objects.WebPanel m_Name;
		/// <summary>
		/// The only form that is saved; the other two fields are rebuilt from it.
		/// </summary>
		private Artech.Architecture.Common.Objects.KBObjectReference m_NameReference;
		/// <summary>
		/// Cached name of the referenced object, filled in lazily by NameName.
		/// </summary>
		private string m_NameName;
		private bool m_IsNameDefault;

		#region Value properties
		/// <summary>
		/// Typed as the interface because both the default group and the named template groups
		/// assign themselves here.
		/// </summary>
		private IPXComposerSettingsElement m_Parent;
		private string m_InternalPath;
		#endregion

		#region Constructors

		public SettingsTemplateWebPanelElement()
		{
			Initialize();
		}
		
		#endregion
		
		#region Initialize method

		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_Name = null;
			m_NameReference = null;
			m_NameName = null;
			m_IsNameDefault = true;
		}
		#endregion
		
		#region Common properties
		public PXComposerSettings Settings
		{
			get { return Parent.Settings; }
		}

		public IPXComposerSettingsElement Parent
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
		/// <summary>
		/// After a load, the first read resolves the reference against Settings.Model and caches
		/// the result, so the parent chain must reach the root by then. Assigning null clears the
		/// reference and the name but still marks the property as set.
		/// </summary>
		public Artech.Genexus.Common.Objects.WebPanel Name
		{
			get
			{
				if (m_Name == null && m_NameReference != null)
				{
					m_Name = (Artech.Genexus.Common.Objects.WebPanel)m_NameReference.GetKBObject(Settings.Model);
				}
				return m_Name;
			}
			set
			{
				m_Name = value;
				m_NameReference = (value != null ? new KBObjectReference(value) : null);
				m_NameName = (value != null ? value.Name : null);
				m_IsNameDefault = false;
			}
		}

		/// <summary>
		/// Read-only; the name is looked up through the reference and Settings.Model only while
		/// none is cached.
		/// </summary>
		public string NameName
		{
			get
			{
				if (m_NameName == null && m_NameReference != null)
				{
					m_NameName = m_NameReference.GetName(Settings.Model);
				}
				return m_NameName;
			}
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
			
			if (element.Type != "TemplateWebPanel")
			{
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "TemplateWebPanel"));
			}
			Initialize();
			
			m_ElementName = element.Name;

			// Only the reference is restored here; Name and NameName stay null until they are
			// first read.
			m_NameReference = element.Attributes.GetPropertyValue<KBObjectReference>("NameReference");
			m_IsNameDefault = element.Attributes.IsPropertyDefault("Name");
		}
		
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null) { throw new ArgumentNullException("element"); }
			
			if (element.Type != "TemplateWebPanel")
			{
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "TemplateWebPanel"));
			}
			element.Initialize();
			
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			
			// A null reference is never written, even when it was set explicitly.
			SaveAttribute(element,  "NameReference", m_NameReference, m_IsNameDefault);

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
		public SettingsTemplateWebPanelElement Clone()
		{
			SettingsTemplateWebPanelElement clone = new SettingsTemplateWebPanelElement();
			// Reading Name may first resolve the reference through this object's Settings, and the
			// setter then gives the clone the object, a new reference and its name.
			clone.Name = Name;
			return clone;
		}

		IPXComposerSettingsElement IPXComposerSettingsElement.Clone()
		{
			return Clone();
		}
		#endregion
		
		/// <summary>
		/// An empty path returns this object, and any remaining segment throws.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0) { return this; }
			
			string elementName = path[0];

			throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", elementName, GetType()));
		}

		public override String ToString()
		{
			// Reading NameName here may look up the name through Settings, so a parent must be set
			// before this is called.
			return string.Format(CultureInfo.CurrentCulture, "{0}: {1}", ElementName, NameName);
		}
	}
}
