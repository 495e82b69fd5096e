/*
 * Settings node holding an optional web panel and an optional SD panel used as templates. Each
 * panel is kept three ways: the object, a KBObjectReference and its name. The object and name are
 * resolved lazily from the reference through Parent.Settings.Model, so Parent must be set before
 * those getters run on a loaded element. LoadFrom and SaveTo move only the references and their
 * default flags to and from a PatternInstanceElement of type "TemplateWebSmartDevice".
 */
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Patterns.WorkWithDevices.Objects;
using System;
using System.Collections.Generic;

namespace SyriVia.Patterns.PXFlowController
{
	/// <summary>
	/// Definición de la carpeta de templates de web y de smart device
	/// </summary>
	public class SettingsTemplateWebSmartDeviceElement : IPXFlowControllerSettingsElement
	{
		protected string m_ElementName;

		private WebPanel m_Web;
		private KBObjectReference m_WebReference;
		private string m_WebName;
		/// <summary>
		/// True until a value is assigned through the setter or LoadFrom reads a non-default
		/// property. SaveTo writes nothing for a panel whose flag is still true.
		/// </summary>
		private bool m_IsWebDefault;

		private SDPanel m_SmartDevice;
		private KBObjectReference m_SmartDeviceReference;
		private string m_SmartDeviceName;
		private bool m_IsSmartDeviceDefault;

		private IPXFlowControllerSettingsElement m_Parent;
		private string m_InternalPath;

		public SettingsTemplateWebSmartDeviceElement()
		{
			Initialize();
		}

		/// <summary>
		/// Resets both panels to unset and default. It does not touch Parent or InternalPath.
		/// </summary>
		public void Initialize()
		{
			this.m_ElementName = "<Unknown>";

			this.m_Web = null;
			this.m_WebReference = null;
			this.m_WebName = null;
			this.m_IsWebDefault = true;

			this.m_SmartDevice = null;
			this.m_SmartDeviceReference = null;
			this.m_SmartDeviceName = null;
			this.m_IsSmartDeviceDefault = true;
		}

		public PXFlowControllerSettings Settings
		{
			// Goes through the parent, so it fails while Parent is still unset.
			get { return m_Parent.Settings; }
		}

		public IPXFlowControllerSettingsElement Parent
		{
			get { return this.m_Parent; }
			internal set { this.m_Parent = value; }
		}

		IPXFlowControllerSettingsElement IPXFlowControllerSettingsElement.Parent
		{
			get { return this.Parent; }
		}

		internal string ElementName
		{
			get { return this.m_ElementName; }
		}

		public WebPanel Web
		{
			get
			{
				// Resolves the reference only once. Afterwards the cached panel is returned even
				// if the reference would now resolve to a different object.
				if (this.m_Web == null && this.m_WebReference != null)
				{
					this.m_Web = (WebPanel)this.m_WebReference.GetKBObject(this.Settings.Model);
				}
				return m_Web;
			}
			set
			{
				this.m_Web = value;
				// Assigning null clears the reference and name but still marks the value as
				// non-default.
				this.m_WebReference = (this.m_Web != null ? new KBObjectReference(this.m_Web) : null);
				this.m_WebName = (this.m_Web != null ? this.m_Web.Name : null);
				this.m_IsWebDefault = false;
			}
		}

		public string WebName
		{
			get
			{
				if (this.m_WebName == null && this.m_WebReference != null)
				{
					this.m_WebName = this.m_WebReference.GetName(this.Settings.Model);
				}
				return m_WebName;
			}
		}

		public SDPanel SmartDevice
		{
			get
			{
				if (this.m_SmartDevice == null && this.m_SmartDeviceReference != null)
				{
					this.m_SmartDevice = (SDPanel)this.m_SmartDeviceReference.GetKBObject(this.Settings.Model);
				}
				return m_SmartDevice;
			}
			set
			{
				this.m_SmartDevice = value;
				this.m_SmartDeviceReference = (this.m_SmartDevice != null ? new KBObjectReference(this.m_SmartDevice) : null);
				this.m_SmartDeviceName = (this.m_SmartDevice != null ? this.m_SmartDevice.Name : null);
				this.m_IsSmartDeviceDefault = false;
			}
		}

		public string SmartDeviceName
		{
			get
			{
				if (this.m_SmartDeviceName == null && this.m_SmartDeviceReference != null)
				{
					this.m_SmartDeviceName = this.m_SmartDeviceReference.GetName(this.Settings.Model);
				}
				return m_SmartDeviceName;
			}
		}

		public string InternalPath
		{
			get { return this.m_InternalPath; }
            internal set { this.m_InternalPath = value; }
		}

		internal void LoadFrom(PatternInstanceElement element)
		{
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

			// InternalPath is taken before the type check, so it is updated even when the element
			// type is rejected.
			this.InternalPath = element.InternalPath;

			if (element.Type != "TemplateWebSmartDevice")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "TemplateWebSmartDevice"));
			}

			// Clears values from any earlier load before reading; the cached panel and name stay
			// null until the getters resolve them from the references.
			Initialize();

            this.m_ElementName = element.Name;

            this.m_WebReference = element.Attributes.GetPropertyValue<KBObjectReference>("WebReference");
            this.m_IsWebDefault = element.Attributes.IsPropertyDefault("Web");

            this.m_SmartDeviceReference = element.Attributes.GetPropertyValue<KBObjectReference>("SmartDeviceReference");
            this.m_IsSmartDeviceDefault = element.Attributes.IsPropertyDefault("SmartDevice");
		}

		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			{
                throw new ArgumentNullException("element");
			}

			if (element.Type != "TemplateWebSmartDevice")
			{
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "TemplateWebSmartDevice"));
			}

			// The element is cleared first, so a reference that is default or null ends up absent
			// rather than keeping an old value.
			element.Initialize();

			// The serializing flag is raised silently around the writes and reset afterwards.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

            SaveAttribute(element, "WebReference", this.m_WebReference, this.m_IsWebDefault);
            SaveAttribute(element, "SmartDeviceReference", this.m_SmartDeviceReference, this.m_IsSmartDeviceDefault);

            this.InternalPath = element.InternalPath;

			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			// An attribute is written only when it is both non-default and non-null.
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}

		public SettingsTemplateWebSmartDeviceElement Clone()
		{
			// Copies through the public setters, so the clone marks both panels non-default. It
			// gets no Parent, InternalPath or element name, and reading this.Web may resolve the
			// source's reference first.
			SettingsTemplateWebSmartDeviceElement clone = new SettingsTemplateWebSmartDeviceElement();
			clone.Web = this.Web;
			clone.SmartDevice = this.SmartDevice;
			return clone;
		}

		IPXFlowControllerSettingsElement IPXFlowControllerSettingsElement.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// Encuentra un IPXFlowControllerSettingsElement en la ruta desde la raiz en la propiedad path.
		/// </summary>
		/// <param name="path">Debe contener el nombre que identifica la path del IPXFlowControllerSettingsElement de configuración.</param>
		/// <returns>Retorna el IPXFlowControllerSettingsElement especificado con su path.</returns>
		internal object GetElement(List<string> path)
		{
			// A leaf node: an empty path returns this element, and any remaining segment throws
			// with the first segment's name.
			if (path.Count == 0)
			{
				return this;
			}

			string elementName = path[0];

			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName, this.GetType()));
		}

		public override string ToString()
		{
            // Shows "ElementName: WebName", for example "Template: MyPanel". Reading WebName may
            // resolve the reference through Settings.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}: {1}", this.ElementName, this.WebName);
		}
	}
}
