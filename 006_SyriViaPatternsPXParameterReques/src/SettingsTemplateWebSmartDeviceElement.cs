/*
 * Holds a template pair for parameter requests: a web panel under Name and a smart-device panel
 * under SmartDevice. Each is stored as a knowledge-base reference and resolved to its typed object
 * only when first read. The parent is typed as the settings-element interface, which lets a
 * templates-group element own it and pass Settings down the chain. Load and save move the two
 * references to and from a pattern instance element of type "TemplateWebSmartDevice", writing only
 * the properties that were explicitly set.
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
	public class SettingsTemplateWebSmartDeviceElement : IPXParameterRequestSettingsElement
	{
		protected string m_ElementName;
		
		// Property Name
		private Artech.Genexus.Common.Objects.WebPanel m_Name = null;
		/// <summary>
		/// The references are what gets persisted; the object and name fields beside them are
		/// caches filled on first read.
		/// </summary>
		private KBObjectReference m_NameReference = null;
		private string m_NameName = null;
		private bool m_IsNameDefault = true;
		
		// Property SmartDevice
		private Artech.Patterns.WorkWithDevices.Objects.SDPanel m_SmartDevice = null;
		private KBObjectReference m_SmartDeviceReference = null;
		private string m_SmartDeviceName = null;
		private bool m_IsSmartDeviceDefault = true;
		
		// Relation to parent
		private IPXParameterRequestSettingsElement m_Parent;

		// Internal path, used to distinguish between elements created during pattern load
		// and elements created during the pattern run.
		private string m_InternalPath;

		#region Initialize

		public SettingsTemplateWebSmartDeviceElement()
		{
			Initialize();
		}

		public void Initialize()
		{
			this.m_ElementName = "<Unknown>";
			
			// Property Name
			this.m_Name = null;
			this.m_NameReference = null;
			this.m_NameName = null;
			this.m_IsNameDefault = true;
			
			// Property SmartDevice
			this.m_SmartDevice = null;
			this.m_SmartDeviceReference = null;
			this.m_SmartDeviceName = null;
			this.m_IsSmartDeviceDefault = true;
		}
		#endregion

		#region Properties

		// Utility property
		public PXParameterRequestSettings Settings { 
			// Delegates to the parent's own Settings, so the chain up to the root settings object
			// must be connected before Name or SmartDevice can be resolved.
			get { return this.Parent.Settings; } 
		}
		
		// Parent
		public IPXParameterRequestSettingsElement Parent {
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
		public Artech.Genexus.Common.Objects.WebPanel Name
		{
			get
			{
				// Resolves and casts to WebPanel on first read and caches the result; if the
				// referenced object is of another type, the explicit cast throws
				// InvalidCastException.
				if (this.m_Name == null && this.m_NameReference != null)
					this.m_Name = (Artech.Genexus.Common.Objects.WebPanel)m_NameReference.GetKBObject(this.Settings.Model);
				
				return this.m_Name;
			}
			set 
			{
				this.m_Name = value;
				// Assigning null clears object, reference and cached name together but still marks
				// the property as set.
				this.m_NameReference = value != null ? new KBObjectReference(value) : null;
				this.m_NameName = value != null ? value.Name : null;
				this.m_IsNameDefault = false;
			}
		}
		
		public string NameName
		{
			get
			{
				// Fetches only the panel name from the model, without loading the panel.
				if (this.m_NameName == null && this.m_NameReference != null)
					this.m_NameName = m_NameReference.GetName(this.Settings.Model);
				
				return this.m_NameName;
			}
		}
		
		// Property SmartDevice
		public Artech.Patterns.WorkWithDevices.Objects.SDPanel SmartDevice
		{
			get
			{
				// Same lazy resolution as Name, cast to SDPanel.
				if (this.m_SmartDevice == null && this.m_SmartDeviceReference != null)
					this.m_SmartDevice = (Artech.Patterns.WorkWithDevices.Objects.SDPanel)m_SmartDeviceReference.GetKBObject(this.Settings.Model);
				
				return this.m_SmartDevice;
			}
			set 
			{
				this.m_SmartDevice = value;
				this.m_SmartDeviceReference = value != null ? new KBObjectReference(value) : null;
				this.m_SmartDeviceName = value != null ? value.Name : null;
				this.m_IsSmartDeviceDefault = false;
			}
		}
		
		public string SmartDeviceName
		{
			get
			{
				if (this.m_SmartDeviceName == null && this.m_SmartDeviceReference != null)
					this.m_SmartDeviceName = m_SmartDeviceReference.GetName(this.Settings.Model);
				
				return this.m_SmartDeviceName;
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
			
			if (element.Type != "TemplateWebSmartDevice")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "TemplateWebSmartDevice"));
			
			// Initialize runs after the type check, discarding any cached panels before the new
			// references are read.
			Initialize();
			this.m_ElementName = element.Name;
			
			// Property Name
			this.m_NameReference = element.Attributes.GetPropertyValue<KBObjectReference>("NameReference");
			this.m_IsNameDefault = element.Attributes.IsPropertyDefault("Name");
			
			// Property SmartDevice
			this.m_SmartDeviceReference = element.Attributes.GetPropertyValue<KBObjectReference>("SmartDeviceReference");
			this.m_IsSmartDeviceDefault = element.Attributes.IsPropertyDefault("SmartDevice");
		}
		#endregion

		#region Save
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			
			if (element.Type != "TemplateWebSmartDevice")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "TemplateWebSmartDevice"));
			
			element.Initialize();
			// The serializing flag is set without notification around the two reference writes and
			// cleared once they are done.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			// Property Name
			SaveAttribute(element, "NameReference", m_NameReference, m_IsNameDefault);
			
			// Property SmartDevice
			SaveAttribute(element, "SmartDeviceReference", m_SmartDeviceReference, m_IsSmartDeviceDefault);
			
			// Taken after writing, so the object records the path of the element it was last saved
			// to.
			InternalPath = element.InternalPath;

			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			// Example: with neither panel assigned, both flags stay true and the element gets no
			// attributes.
			if (!isAttDefault && attValue != null)
				element.Attributes[attName] = attValue;
		}
		#endregion

		#region Clone
		/// <summary>
		/// Both panels are copied as resolved objects through the getters, so an unresolved
		/// original needs a connected parent. The copy starts with no parent, and its references
		/// are rebuilt from the objects.
		/// </summary>
		public SettingsTemplateWebSmartDeviceElement Clone()
		{
			return new SettingsTemplateWebSmartDeviceElement()
			{
				// Property Name
				Name = this.Name,
				
				// Property SmartDevice
				SmartDevice = this.SmartDevice
				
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
			// A leaf: an empty path returns this element, and any remaining segment is reported as
			// an unknown child.
			if (path.Count == 0)
				return this;
			
			string childname = path[0];
			
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childname, this.GetType()));
		}
		#endregion
		
		public override string ToString()
		{
			// Example: a fresh instance formats as "<Unknown>: ", because ElementName is the
			// placeholder and NameName is null when there is no reference, with no model lookup.
			return string.Format(CultureInfo.CurrentCulture, "{0}: {1}",
				this.ElementName,
				this.NameName);
		}
	}
}
