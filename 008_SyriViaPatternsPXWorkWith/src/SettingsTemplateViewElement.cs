/*
 * Links a template view setting to three KB objects, a WebPanel and two SDPanels, and reads and
 * writes them from a PatternInstanceElement of type TemplateView. Only a KBObjectReference for
 * each object is stored in the element. The objects and their names are resolved lazily through
 * Settings.Model and then cached. Each setter keeps object, reference and name in step and clears
 * a default flag, and SaveTo writes a reference only when that flag is false. Settings comes from
 * Parent, so any lookup that resolves a reference needs Parent to be set.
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
	public class SettingsTemplateViewElement : IPXWorkWithSettingsElement
	{
		#region Variables

		/// <summary>
		/// Set from element.Name by LoadFrom, and shown by ToString. It holds "&lt;Unknown&gt;"
		/// until then and again after Initialize.
		/// </summary>
		protected string m_ElementName;
		
		/// <summary>
		/// Each KB object is kept three ways: the resolved object, its reference, and its cached
		/// name. Only the reference is loaded and saved. The other two are filled on demand or by
		/// the setter.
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

		private SDPanel m_SmartDeviceFixedData;
		private KBObjectReference m_SmartDeviceFixedDataReference;
		private string m_SmartDeviceFixedDataName;
		private bool m_IsSmartDeviceFixedDataDefault;



		/// <summary>
		/// Typed as the interface, so Settings is taken from whatever element owns this one.
		/// </summary>
		private IPXWorkWithSettingsElement m_Parent = null;
		private string m_InternalPath;
		#endregion /Variables
		#region Constructors
		public SettingsTemplateViewElement() 
		{ 
			Initialize(); 
		}
		#endregion /Constructors
		#region Methods
		/// <summary>
		/// Clears all three objects, references and names, and marks each as default. Parent and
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

			m_SmartDeviceFixedData = null;
			m_SmartDeviceFixedDataReference	= null;
			m_SmartDeviceFixedDataName = null;
			m_IsSmartDeviceFixedDataDefault = true;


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
		/// WebPanel, and caches it. With no reference it returns null without touching Settings.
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
			// Keeps object, reference and cached name consistent. Assigning null clears all three
			// but still marks the value non-default, and SaveAttribute then skips it because the
			// reference is null.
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
		/// reference is set, so the first read calls GetName and later reads use the cache.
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
		/// <summary>
		/// Same lazy pattern as SmartDevice, for a second, separate SDPanel reference.
		/// </summary>
		public SDPanel SmartDeviceFixedData
		{
			get 
			{
				if (m_SmartDeviceFixedData == null && m_SmartDeviceFixedDataReference != null)
				{
					m_SmartDeviceFixedData = (SDPanel)m_SmartDeviceFixedDataReference.GetKBObject(Settings.Model);
				}
				return m_SmartDeviceFixedData;
			} /* get */
			set
			{
				m_SmartDeviceFixedData = value;
				m_SmartDeviceFixedDataReference = m_SmartDeviceFixedData != null ? 
					new KBObjectReference(m_SmartDeviceFixedData) : 
					null;
				m_SmartDeviceFixedDataName = m_SmartDeviceFixedData != null ? 
					m_SmartDeviceFixedData.Name : 
					null;
				m_IsSmartDeviceFixedDataDefault = false;
			} /* set */
		} /* SmartDeviceFixedData */
		public string SmartDeviceFixedDataName
		{
			get 
			{
				if (m_SmartDeviceFixedDataName == null && m_SmartDeviceFixedDataReference != null)
				{
					m_SmartDeviceFixedDataName = m_SmartDeviceFixedDataReference.GetName(Settings.Model);
				}
				return m_SmartDeviceFixedDataName;
			} /* get */
		} /* SmartDeviceFixedDataName */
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
			if (element.Type != "TemplateView")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded " +
					"from elements of type '{1}'", this.GetType().FullName, "TemplateView"));
			}

			// InternalPath was set above, and Initialize does not reset it, so it survives this
			// call.
			Initialize();

			m_ElementName = element.Name;
			
			// Only references are read here. Objects and names stay null until their getters
			// resolve them. Each value is read under its *Reference name, while its default flag
			// is read under the plain name, such as Name.
			m_NameReference	= element.Attributes.GetPropertyValue<KBObjectReference>("NameReference");
			m_IsNameDefault = element.Attributes.IsPropertyDefault("Name");

			m_SmartDeviceReference	= element.Attributes.GetPropertyValue<KBObjectReference>("SmartDeviceReference");
			m_IsSmartDeviceDefault = element.Attributes.IsPropertyDefault("SmartDevice");

			m_SmartDeviceFixedDataReference	= element.Attributes.GetPropertyValue<KBObjectReference>("SmartDeviceFixedDataReference");
			m_IsSmartDeviceFixedDataDefault = element.Attributes.IsPropertyDefault("SmartDeviceFixedData");

		} /* LoadFrom */

		internal void SaveTo (PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "TemplateView")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved " +
					"to elements of type '{1}'", this.GetType().FullName, "TemplateView"));
			}

			// The element is reinitialized first, and only non-default, non-null references are
			// added. Unset references are therefore absent from the element after saving.
			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			// References are written, not objects, under the same *Reference names that LoadFrom
			// reads.
			SaveAttribute(element, "NameReference", m_NameReference, m_IsNameDefault);

			SaveAttribute(element, "SmartDeviceReference", m_SmartDeviceReference, m_IsSmartDeviceDefault);

			SaveAttribute(element, "SmartDeviceFixedDataReference", m_SmartDeviceFixedDataReference, m_IsSmartDeviceFixedDataDefault);

			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		} /* SaveTo */

		/// <summary>
		/// Writes only when the value is not default and not null. For example, a Name assigned a
		/// panel stores its new reference, while a Name assigned null is skipped.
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
		/// Reads each getter on the source, which may resolve references through the source's
		/// Settings, then assigns the results through the clone's setters. The clone then holds
		/// objects, references and names together, so its getters never need Settings. Its flags
		/// are all false, and ElementName, Parent and InternalPath are not copied.
		/// </summary>
		public SettingsTemplateViewElement Clone ()
		{
			SettingsTemplateViewElement clone = new SettingsTemplateViewElement();
			{
				clone.Name = Name;
				clone.SmartDevice = SmartDevice;
				clone.SmartDeviceFixedData = SmartDeviceFixedData;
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
		/// Formats ElementName and NameName, which may trigger a name lookup through Settings. For
		/// example, element "Main" whose reference names panel "WPMain" gives "Main: WPMain". With
		/// no reference, the null name prints as empty, giving "Main: ".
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
