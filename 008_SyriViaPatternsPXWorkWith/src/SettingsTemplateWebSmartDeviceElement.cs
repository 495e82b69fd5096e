/*
 * Links a web/smart-device template setting to one WebPanel and one SDPanel, and reads and writes
 * them from a PatternInstanceElement of type TemplateWebSmartDevice. The element stores only a
 * KBObjectReference for each object. The getters resolve the object or its name from
 * Settings.Model on first use and cache it. Setters keep object, reference and name together and
 * clear a default flag, which SaveTo checks before writing a reference. Settings comes from
 * Parent, so resolving a reference needs Parent to be set.
 */
using System;
using System.Globalization;
using System.Collections.Generic;

using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common;

using Artech.Common.Properties;
using Artech.Common.Framework;

using Artech.Architecture.Common;
using Artech.Architecture.Common.Objects;

using Artech.Udm.Framework;

using Artech.Patterns.WorkWithDevices.Objects;

using Artech.Packages.Patterns.Objects;

using Artech.Packages.Patterns;

namespace SyriVia.Patterns.PXWorkWith
{
	public class SettingsTemplateWebSmartDeviceElement : IPXWorkWithSettingsElement
	{
		#region Variables

		/// <summary>
		/// Set from element.Name by LoadFrom, and shown by ToString. It holds "&lt;Unknown&gt;"
		/// until then and again after Initialize.
		/// </summary>
		protected string m_ElementName;
		
		/// <summary>
		/// The panel is kept as object, reference and cached name. Only the reference is loaded and
		/// saved.
		/// </summary>
		private WebPanel m_Name;
		private KBObjectReference m_NameReference;
		private string m_NameName;
		/// <summary>
		/// True while Name has not been assigned, and not overridden by the loaded element. While
		/// it is true, SaveTo skips NameReference.
		/// </summary>
		private bool m_IsNameDefault;

		private SDPanel m_SmartDevice;
		private KBObjectReference m_SmartDeviceReference;
		private string m_SmartDeviceName;
		private bool m_IsSmartDeviceDefault;



		/// <summary>
		/// Typed as the interface, so Settings is taken from whatever element owns this one.
		/// </summary>
		private IPXWorkWithSettingsElement m_Parent = null;
		private string m_InternalPath;
		#endregion /Variables
		#region Constructors
		public SettingsTemplateWebSmartDeviceElement() 
		{ 
			Initialize(); 
		}
		#endregion /Constructors
		#region Methods
		/// <summary>
		/// Clears both objects, references and names, and marks both as default. Parent and
		/// InternalPath are left as they are.
		/// </summary>
		public void Initialize ()
		{
			m_ElementName = "<Unknown>";
			
			m_Name = null;
			m_NameReference	= null;
			m_NameName = null;
			m_IsNameDefault = true;

			m_SmartDevice = null;
			m_SmartDeviceReference	= null;
			m_SmartDeviceName = null;
			m_IsSmartDeviceDefault = true;


		} 
		#endregion /Methods

		#region Properties

		/// <summary>
		/// Asks Parent for Settings, so it throws a NullReferenceException if Parent is unset.
		/// </summary>
		public PXWorkWithSettings Settings
		{
			get { return Parent.Settings; }
		} /* Settings */

		public IPXWorkWithSettingsElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		} /* Parent */
		
		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Parent
		{
			get { return Parent; }
		} /* IPXWorkWithSettingsElement Parent */

		internal string ElementName
		{
			get { return m_ElementName; }
		} /* ElementName */
		
		

		
			
		/// <summary>
		/// On first read, resolves the stored reference against Settings.Model, casts the result to
		/// WebPanel, and caches it. With no reference it returns null and Settings is not read.
		/// </summary>
		public WebPanel Name
		{
			get 
			{
				if (m_Name == null && m_NameReference != null)
				{
					m_Name = (WebPanel)m_NameReference.GetKBObject(Settings.Model);
				}
				return m_Name;
			} /* get */
			// Assigning null clears object, reference and name but still marks the value
			// non-default. SaveAttribute then skips it because the reference is null.
			set
			{
				m_Name = value;
				m_NameReference = m_Name != null ? 
					new KBObjectReference(m_Name) : 
					null;
				m_NameName = m_Name != null ? 
					m_Name.Name : 
					null;
				m_IsNameDefault = false;
			} /* set */
		} /* Name */
		/// <summary>
		/// Fills the name from the reference without loading the object. After LoadFrom only the
		/// reference exists, so the first read calls GetName and later reads return the cache.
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
			} /* get */
		} /* NameName */
			
		/// <summary>
		/// Same lazy pattern as Name, with the resolved object cast to SDPanel.
		/// </summary>
		public SDPanel SmartDevice
		{
			get 
			{
				if (m_SmartDevice == null && m_SmartDeviceReference != null)
				{
					m_SmartDevice = (SDPanel)m_SmartDeviceReference.GetKBObject(Settings.Model);
				}
				return m_SmartDevice;
			} /* get */
			set
			{
				m_SmartDevice = value;
				m_SmartDeviceReference = m_SmartDevice != null ? 
					new KBObjectReference(m_SmartDevice) : 
					null;
				m_SmartDeviceName = m_SmartDevice != null ? 
					m_SmartDevice.Name : 
					null;
				m_IsSmartDeviceDefault = false;
			} /* set */
		} /* SmartDevice */
		public string SmartDeviceName
		{
			get 
			{
				if (m_SmartDeviceName == null && m_SmartDeviceReference != null)
				{
					m_SmartDeviceName = m_SmartDeviceReference.GetName(Settings.Model);
				}
				return m_SmartDeviceName;
			} /* get */
		} /* SmartDeviceName */
		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		} /* InternalPath */
		#endregion /Properties
		#region Load & Save methods

		internal void LoadFrom (PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			// The type check runs before Initialize, so a wrong element throws without changing
			// the current values.
			if (element.Type != "TemplateWebSmartDevice")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded " +
					"from elements of type '{1}'", this.GetType().FullName, "TemplateWebSmartDevice"));
			}

			// InternalPath was set above, and Initialize does not reset it, so it survives this
			// call.
			Initialize();

			m_ElementName = element.Name;
			
			// Only references are read here. Each value is read under its *Reference name, while
			// its default flag is read under the plain name, such as Name.
			m_NameReference	= element.Attributes.GetPropertyValue<KBObjectReference>("NameReference");
			m_IsNameDefault = element.Attributes.IsPropertyDefault("Name");

			m_SmartDeviceReference	= element.Attributes.GetPropertyValue<KBObjectReference>("SmartDeviceReference");
			m_IsSmartDeviceDefault = element.Attributes.IsPropertyDefault("SmartDevice");

		} /* LoadFrom */

		internal void SaveTo (PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "TemplateWebSmartDevice")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved " +
					"to elements of type '{1}'", this.GetType().FullName, "TemplateWebSmartDevice"));
			}

			// The element is reinitialized first, and only non-default, non-null references are
			// added, so unset ones are absent after saving.
			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			SaveAttribute(element, "NameReference", m_NameReference, m_IsNameDefault);

			SaveAttribute(element, "SmartDeviceReference", m_SmartDeviceReference, m_IsSmartDeviceDefault);

			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		} /* SaveTo */

		/// <summary>
		/// Writes only when the value is not default and not null. For example, an SDPanel assigned
		/// through SmartDevice stores its reference, while a Name never assigned is skipped.
		/// </summary>
		private void SaveAttribute (PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		} /* SaveAttribute */
		#endregion /Load & Save methods
		#region Clone & Copy methods
		/// <summary>
		/// Reads each getter on the source, which may resolve through the source's Settings, and
		/// assigns the results through the clone's setters. The clone's getters then need no
		/// Settings, and its flags are false. ElementName, Parent and InternalPath are not copied.
		/// </summary>
		public SettingsTemplateWebSmartDeviceElement Clone ()
		{
			SettingsTemplateWebSmartDeviceElement clone = new SettingsTemplateWebSmartDeviceElement();
			{
				clone.Name = Name;
				clone.SmartDevice = SmartDevice;
			}
			return clone;
		} /* Clone */
		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Clone ()
		{
			return Clone();
		}
		#endregion /Clone & Copy methods
		#region Route methods
		/// <summary>
		/// Path lookup in the settings tree. An empty path names this element, and because it has
		/// no children, any other path throws with its first segment in the message.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}

			string pathElement = path[0];
			
			throw new Artech.Packages.Patterns.PatternInstanceException(
				string.Format("Child '{0}' not found in '{1}'.", pathElement, this.GetType()));
		}
		#endregion /Route methods
		#region Diagram methods

		/// <summary>
		/// Formats ElementName and NameName, which may look up the name through Settings. For
		/// example, element "Main" with no Name reference prints as "Main: ", because the null name
		/// formats as empty.
		/// </summary>
		public override string ToString()
		{
			return string.Format(CultureInfo.CurrentCulture, "{0}: {1}",
								 ElementName,
								 NameName);
		}
		#endregion /Diagram methods
	}

}
