/*
 * Stores ten panel choices for a "TemplateSelection" pattern settings element: two WebPanel slots
 * and eight SDPanel slots. Each slot has four fields: the resolved object, its KBObjectReference,
 * a cached name, and a flag saying whether the value came from defaults. LoadFrom fills only the
 * references and flags from a PatternInstanceElement. The getters then resolve objects and names
 * on first use against Parent.Settings.Model, so Parent must be attached before reading any slot
 * that holds only a reference. Setters replace all four fields of a slot at once, SaveTo writes
 * back only non-default, non-null references, and Clone rebuilds a copy through the public
 * setters.
 */
using System;
using System.Drawing.Design;
using System.Collections.Generic;
using Artech.Common;
using Artech.Common.Properties;
using Artech.Common.Helpers;
using Artech.Common.Diagnostics;
using Artech.Common.Framework.Commands;
using Artech.Architecture.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Genexus.Common.Objects;
using Artech.Patterns.WorkWithDevices.Objects;

namespace SyriVia.Patterns.PXWorkWith
{
	public class SettingsTemplateSelectionElement : IPXWorkWithSettingsElement
	{
		/// <summary>
		/// Set from element.Name in LoadFrom and otherwise left at the "&lt;Unknown&gt;"
		/// placeholder from Initialize; ToString and the internal ElementName property read it.
		/// </summary>
		protected string m_ElementName;

		/// <summary>
		/// The Name slot. m_NameReference is the value that LoadFrom and SaveTo persist, m_Name is
		/// a lazily filled cache of the resolved object, m_NameName caches the display name, and
		/// m_IsNameDefault decides whether SaveTo writes the slot at all.
		/// </summary>
		private WebPanel m_Name;
		private KBObjectReference m_NameReference;
		private string m_NameName;
		private bool m_IsNameDefault;

		/// <summary>
		/// The TwoPane slot uses the same four-field scheme as Name and also holds a WebPanel.
		/// </summary>
		private WebPanel m_TwoPane;
		private KBObjectReference m_TwoPaneReference;
		private string m_TwoPaneName;
		private bool m_IsTwoPaneDefault;

		/// <summary>
		/// The remaining eight slots repeat the same four-field scheme but hold SDPanel objects, so
		/// their getters cast the resolved object to SDPanel instead of WebPanel.
		/// </summary>
		private SDPanel m_SmartDevice;
		private KBObjectReference m_SmartDeviceReference;
		private string m_SmartDeviceName;
		private bool m_IsSmartDeviceDefault;

		private SDPanel m_SmartDeviceFilters;
		private KBObjectReference m_SmartDeviceFiltersReference;
		private string m_SmartDeviceFiltersName;
		private bool m_IsSmartDeviceFiltersDefault;

		private SDPanel m_SmartDeviceFiltersBottomFixedData;
		private KBObjectReference m_SmartDeviceFiltersBottomFixedDataReference;
		private string m_SmartDeviceFiltersBottomFixedDataName;
		private bool m_IsSmartDeviceFiltersBottomFixedDataDefault;

		private SDPanel m_SmartDeviceFiltersTopFixedDataBottomFixedData;
		private KBObjectReference m_SmartDeviceFiltersTopFixedDataBottomFixedDataReference;
		private string m_SmartDeviceFiltersTopFixedDataBottomFixedDataName;
		private bool m_IsSmartDeviceFiltersTopFixedDataBottomFixedDataDefault;

		private SDPanel m_SmartDeviceFiltersTopFixedData;
		private KBObjectReference m_SmartDeviceFiltersTopFixedDataReference;
		private string m_SmartDeviceFiltersTopFixedDataName;
		private bool m_IsSmartDeviceFiltersTopFixedDataDefault;

		private SDPanel m_SmartDeviceBottomFixedData;
		private KBObjectReference m_SmartDeviceBottomFixedDataReference;
		private string m_SmartDeviceBottomFixedDataName;
		private bool m_IsSmartDeviceBottomFixedDataDefault;

		private SDPanel m_SmartDeviceTopFixedDataBottomFixedData;
		private KBObjectReference m_SmartDeviceTopFixedDataBottomFixedDataReference;
		private string m_SmartDeviceTopFixedDataBottomFixedDataName;
		private bool m_IsSmartDeviceTopFixedDataBottomFixedDataDefault;

		private SDPanel m_SmartDeviceTopFixedData;
		private KBObjectReference m_SmartDeviceTopFixedDataReference;
		private string m_SmartDeviceTopFixedDataName;
		private bool m_IsSmartDeviceTopFixedDataDefault;

		#region Initializers
		/// <summary>
		/// A new element has no Parent, so any getter that needs to resolve a reference would
		/// dereference a null Parent until one is assigned.
		/// </summary>
		public SettingsTemplateSelectionElement()
		{
			Initialize();
		}

		/// <summary>
		/// Resets every slot to "nothing chosen, default" so that LoadFrom starts clean and slots
		/// missing from the element stay null. It does not touch m_Parent or m_InternalPath, so a
		/// reset element keeps its place in the settings tree.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_Name = null;
			m_NameReference = null;
			m_NameName = null;
			m_IsNameDefault = true;
			m_TwoPane = null;
			m_TwoPaneReference = null;
			m_TwoPaneName = null;
			m_IsTwoPaneDefault = true;
			m_SmartDevice = null;
			m_SmartDeviceReference = null;
			m_SmartDeviceName = null;
			m_IsSmartDeviceDefault = true;
			m_SmartDeviceFilters = null;
			m_SmartDeviceFiltersReference = null;
			m_SmartDeviceFiltersName = null;
			m_IsSmartDeviceFiltersDefault = true;
			m_SmartDeviceFiltersBottomFixedData = null;
			m_SmartDeviceFiltersBottomFixedDataReference = null;
			m_SmartDeviceFiltersBottomFixedDataName = null;
			m_IsSmartDeviceFiltersBottomFixedDataDefault = true;
			m_SmartDeviceFiltersTopFixedDataBottomFixedData = null;
			m_SmartDeviceFiltersTopFixedDataBottomFixedDataReference = null;
			m_SmartDeviceFiltersTopFixedDataBottomFixedDataName = null;
			m_IsSmartDeviceFiltersTopFixedDataBottomFixedDataDefault = true;
			m_SmartDeviceFiltersTopFixedData = null;
			m_SmartDeviceFiltersTopFixedDataReference = null;
			m_SmartDeviceFiltersTopFixedDataName = null;
			m_IsSmartDeviceFiltersTopFixedDataDefault = true;
			m_SmartDeviceBottomFixedData = null;
			m_SmartDeviceBottomFixedDataReference = null;
			m_SmartDeviceBottomFixedDataName = null;
			m_IsSmartDeviceBottomFixedDataDefault = true;
			m_SmartDeviceTopFixedDataBottomFixedData = null;
			m_SmartDeviceTopFixedDataBottomFixedDataReference = null;
			m_SmartDeviceTopFixedDataBottomFixedDataName = null;
			m_IsSmartDeviceTopFixedDataBottomFixedDataDefault = true;
			m_SmartDeviceTopFixedData = null;
			m_SmartDeviceTopFixedDataReference = null;
			m_SmartDeviceTopFixedDataName = null;
			m_IsSmartDeviceTopFixedDataDefault = true;
		}

		#endregion

		#region Common Properties

		/// <summary>
		/// Forwards to the parent; the lazy getters and name properties need Settings.Model to turn
		/// a stored reference into an object or a name.
		/// </summary>
		public PXWorkWithSettings Settings
		{
			get { return Parent.Settings; }
		}

		public IPXWorkWithSettingsElement Parent
		{
			get { return m_Parent; }
			// Only code in the same assembly can attach the element to a parent. Nothing in this
			// class assigns it, including Clone.
			internal set { m_Parent = value; }
		}

		/// <summary>
		/// Explicit interface implementation, so callers that hold the interface see the same
		/// parent as the public property.
		/// </summary>
		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Parent
		{
			get { return Parent; }
		}

		internal string ElementName
		{
			get { return m_ElementName; }
		}

		#endregion

		#region Properties

		
		/// <summary>
		/// After LoadFrom, m_Name is null and only the reference is set. The first read therefore
		/// calls GetKBObject on the model and caches the result, and later reads return the cached
		/// object. If the reference resolves to null, the lookup is repeated on every read.
		/// </summary>
		public WebPanel Name { 
			get { 
				if (m_Name == null && m_NameReference != null) {
					m_Name = (WebPanel)m_NameReference.GetKBObject(this.Settings.Model);
				}
				return m_Name; 
			}
			// Assigning null clears the reference and the cached name but still marks the slot
			// non-default. SaveTo then skips it anyway because its reference is null, so clearing
			// a slot leaves no attribute in the saved element.
			set { 
				m_Name = value;
				m_NameReference = (value != null) ? (new KBObjectReference(value)) : null;
				m_NameName = (value != null) ? value.Name : null;
				m_IsNameDefault = false;
			}
		}
		
		/// <summary>
		/// Returns the name without loading the object: it asks the reference for the name through
		/// the model and caches it. A name cached by the setter is not refreshed if the object is
		/// later renamed.
		/// </summary>
		public string NameName { get { if (m_NameName == null && m_NameReference != null) { m_NameName = this.m_NameReference.GetName(Settings.Model); } return m_NameName; } }
		
		/// <summary>
		/// Same lazy resolve-and-cache as Name, cast to WebPanel.
		/// </summary>
		public WebPanel TwoPane { 
			get { 
				if (m_TwoPane == null && m_TwoPaneReference != null) {
					m_TwoPane = (WebPanel)m_TwoPaneReference.GetKBObject(this.Settings.Model);
				}
				return m_TwoPane; 
			}
			set { 
				m_TwoPane = value;
				m_TwoPaneReference = (value != null) ? (new KBObjectReference(value)) : null;
				m_TwoPaneName = (value != null) ? value.Name : null;
				m_IsTwoPaneDefault = false;
			}
		}
		
		public string TwoPaneName { get { if (m_TwoPaneName == null && m_TwoPaneReference != null) { m_TwoPaneName = this.m_TwoPaneReference.GetName(Settings.Model); } return m_TwoPaneName; } }
		
		/// <summary>
		/// Same lazy resolve-and-cache, but the explicit cast to SDPanel throws
		/// InvalidCastException if the reference points at an object of another type.
		/// </summary>
		public SDPanel SmartDevice { 
			get { 
				if (m_SmartDevice == null && m_SmartDeviceReference != null) {
					m_SmartDevice = (SDPanel)m_SmartDeviceReference.GetKBObject(this.Settings.Model);
				}
				return m_SmartDevice; 
			}
			set { 
				m_SmartDevice = value;
				m_SmartDeviceReference = (value != null) ? (new KBObjectReference(value)) : null;
				m_SmartDeviceName = (value != null) ? value.Name : null;
				m_IsSmartDeviceDefault = false;
			}
		}
		
		/// <summary>
		/// Like NameName, this reads the name from the reference through Settings.Model, so it
		/// needs Parent when the name was not already cached by the setter.
		/// </summary>
		public string SmartDeviceName { get { if (m_SmartDeviceName == null && m_SmartDeviceReference != null) { m_SmartDeviceName = this.m_SmartDeviceReference.GetName(Settings.Model); } return m_SmartDeviceName; } }
		
		public SDPanel SmartDeviceFilters { 
			get { 
				if (m_SmartDeviceFilters == null && m_SmartDeviceFiltersReference != null) {
					m_SmartDeviceFilters = (SDPanel)m_SmartDeviceFiltersReference.GetKBObject(this.Settings.Model);
				}
				return m_SmartDeviceFilters; 
			}
			set { 
				m_SmartDeviceFilters = value;
				m_SmartDeviceFiltersReference = (value != null) ? (new KBObjectReference(value)) : null;
				m_SmartDeviceFiltersName = (value != null) ? value.Name : null;
				m_IsSmartDeviceFiltersDefault = false;
			}
		}
		
		public string SmartDeviceFiltersName { get { if (m_SmartDeviceFiltersName == null && m_SmartDeviceFiltersReference != null) { m_SmartDeviceFiltersName = this.m_SmartDeviceFiltersReference.GetName(Settings.Model); } return m_SmartDeviceFiltersName; } }
		
		/// <summary>
		/// This getter and setter follow the SmartDevice pattern exactly; only the backing fields
		/// differ.
		/// </summary>
		public SDPanel SmartDeviceFiltersBottomFixedData { 
			get { 
				if (m_SmartDeviceFiltersBottomFixedData == null && m_SmartDeviceFiltersBottomFixedDataReference != null) {
					m_SmartDeviceFiltersBottomFixedData = (SDPanel)m_SmartDeviceFiltersBottomFixedDataReference.GetKBObject(this.Settings.Model);
				}
				return m_SmartDeviceFiltersBottomFixedData; 
			}
			set { 
				m_SmartDeviceFiltersBottomFixedData = value;
				m_SmartDeviceFiltersBottomFixedDataReference = (value != null) ? (new KBObjectReference(value)) : null;
				m_SmartDeviceFiltersBottomFixedDataName = (value != null) ? value.Name : null;
				m_IsSmartDeviceFiltersBottomFixedDataDefault = false;
			}
		}
		
		public string SmartDeviceFiltersBottomFixedDataName { get { if (m_SmartDeviceFiltersBottomFixedDataName == null && m_SmartDeviceFiltersBottomFixedDataReference != null) { m_SmartDeviceFiltersBottomFixedDataName = this.m_SmartDeviceFiltersBottomFixedDataReference.GetName(Settings.Model); } return m_SmartDeviceFiltersBottomFixedDataName; } }
		
		/// <summary>
		/// Same pattern as the other SDPanel slots; its default flag is read from the
		/// "SmartDeviceFiltersTopFixedDataBottomFixedData" key and its reference from the key with
		/// the "Reference" suffix.
		/// </summary>
		public SDPanel SmartDeviceFiltersTopFixedDataBottomFixedData { 
			get { 
				if (m_SmartDeviceFiltersTopFixedDataBottomFixedData == null && m_SmartDeviceFiltersTopFixedDataBottomFixedDataReference != null) {
					m_SmartDeviceFiltersTopFixedDataBottomFixedData = (SDPanel)m_SmartDeviceFiltersTopFixedDataBottomFixedDataReference.GetKBObject(this.Settings.Model);
				}
				return m_SmartDeviceFiltersTopFixedDataBottomFixedData; 
			}
			set { 
				m_SmartDeviceFiltersTopFixedDataBottomFixedData = value;
				m_SmartDeviceFiltersTopFixedDataBottomFixedDataReference = (value != null) ? (new KBObjectReference(value)) : null;
				m_SmartDeviceFiltersTopFixedDataBottomFixedDataName = (value != null) ? value.Name : null;
				m_IsSmartDeviceFiltersTopFixedDataBottomFixedDataDefault = false;
			}
		}
		
		public string SmartDeviceFiltersTopFixedDataBottomFixedDataName { get { if (m_SmartDeviceFiltersTopFixedDataBottomFixedDataName == null && m_SmartDeviceFiltersTopFixedDataBottomFixedDataReference != null) { m_SmartDeviceFiltersTopFixedDataBottomFixedDataName = this.m_SmartDeviceFiltersTopFixedDataBottomFixedDataReference.GetName(Settings.Model); } return m_SmartDeviceFiltersTopFixedDataBottomFixedDataName; } }
		
		public SDPanel SmartDeviceFiltersTopFixedData { 
			get { 
				if (m_SmartDeviceFiltersTopFixedData == null && m_SmartDeviceFiltersTopFixedDataReference != null) {
					m_SmartDeviceFiltersTopFixedData = (SDPanel)m_SmartDeviceFiltersTopFixedDataReference.GetKBObject(this.Settings.Model);
				}
				return m_SmartDeviceFiltersTopFixedData; 
			}
			set { 
				m_SmartDeviceFiltersTopFixedData = value;
				m_SmartDeviceFiltersTopFixedDataReference = (value != null) ? (new KBObjectReference(value)) : null;
				m_SmartDeviceFiltersTopFixedDataName = (value != null) ? value.Name : null;
				m_IsSmartDeviceFiltersTopFixedDataDefault = false;
			}
		}
		
		public string SmartDeviceFiltersTopFixedDataName { get { if (m_SmartDeviceFiltersTopFixedDataName == null && m_SmartDeviceFiltersTopFixedDataReference != null) { m_SmartDeviceFiltersTopFixedDataName = this.m_SmartDeviceFiltersTopFixedDataReference.GetName(Settings.Model); } return m_SmartDeviceFiltersTopFixedDataName; } }
		
		/// <summary>
		/// Same lazy SDPanel pattern; LoadFrom and SaveTo use "SmartDeviceBottomFixedDataReference"
		/// as its attribute key.
		/// </summary>
		public SDPanel SmartDeviceBottomFixedData { 
			get { 
				if (m_SmartDeviceBottomFixedData == null && m_SmartDeviceBottomFixedDataReference != null) {
					m_SmartDeviceBottomFixedData = (SDPanel)m_SmartDeviceBottomFixedDataReference.GetKBObject(this.Settings.Model);
				}
				return m_SmartDeviceBottomFixedData; 
			}
			set { 
				m_SmartDeviceBottomFixedData = value;
				m_SmartDeviceBottomFixedDataReference = (value != null) ? (new KBObjectReference(value)) : null;
				m_SmartDeviceBottomFixedDataName = (value != null) ? value.Name : null;
				m_IsSmartDeviceBottomFixedDataDefault = false;
			}
		}
		
		public string SmartDeviceBottomFixedDataName { get { if (m_SmartDeviceBottomFixedDataName == null && m_SmartDeviceBottomFixedDataReference != null) { m_SmartDeviceBottomFixedDataName = this.m_SmartDeviceBottomFixedDataReference.GetName(Settings.Model); } return m_SmartDeviceBottomFixedDataName; } }
		
		public SDPanel SmartDeviceTopFixedDataBottomFixedData { 
			get { 
				if (m_SmartDeviceTopFixedDataBottomFixedData == null && m_SmartDeviceTopFixedDataBottomFixedDataReference != null) {
					m_SmartDeviceTopFixedDataBottomFixedData = (SDPanel)m_SmartDeviceTopFixedDataBottomFixedDataReference.GetKBObject(this.Settings.Model);
				}
				return m_SmartDeviceTopFixedDataBottomFixedData; 
			}
			set { 
				m_SmartDeviceTopFixedDataBottomFixedData = value;
				m_SmartDeviceTopFixedDataBottomFixedDataReference = (value != null) ? (new KBObjectReference(value)) : null;
				m_SmartDeviceTopFixedDataBottomFixedDataName = (value != null) ? value.Name : null;
				m_IsSmartDeviceTopFixedDataBottomFixedDataDefault = false;
			}
		}
		
		public string SmartDeviceTopFixedDataBottomFixedDataName { get { if (m_SmartDeviceTopFixedDataBottomFixedDataName == null && m_SmartDeviceTopFixedDataBottomFixedDataReference != null) { m_SmartDeviceTopFixedDataBottomFixedDataName = this.m_SmartDeviceTopFixedDataBottomFixedDataReference.GetName(Settings.Model); } return m_SmartDeviceTopFixedDataBottomFixedDataName; } }
		
		/// <summary>
		/// The last slot, written last by SaveTo and copied last by Clone; it otherwise behaves
		/// like the other SDPanel slots.
		/// </summary>
		public SDPanel SmartDeviceTopFixedData { 
			get { 
				if (m_SmartDeviceTopFixedData == null && m_SmartDeviceTopFixedDataReference != null) {
					m_SmartDeviceTopFixedData = (SDPanel)m_SmartDeviceTopFixedDataReference.GetKBObject(this.Settings.Model);
				}
				return m_SmartDeviceTopFixedData; 
			}
			set { 
				m_SmartDeviceTopFixedData = value;
				m_SmartDeviceTopFixedDataReference = (value != null) ? (new KBObjectReference(value)) : null;
				m_SmartDeviceTopFixedDataName = (value != null) ? value.Name : null;
				m_IsSmartDeviceTopFixedDataDefault = false;
			}
		}
		
		public string SmartDeviceTopFixedDataName { get { if (m_SmartDeviceTopFixedDataName == null && m_SmartDeviceTopFixedDataReference != null) { m_SmartDeviceTopFixedDataName = this.m_SmartDeviceTopFixedDataReference.GetName(Settings.Model); } return m_SmartDeviceTopFixedDataName; } }
		
		/// <summary>
		/// Copied from the element in both LoadFrom and SaveTo, so it reflects the element this
		/// object was last read from or written to.
		/// </summary>
		string m_InternalPath;
		public string InternalPath { get { return m_InternalPath; } internal set {m_InternalPath = value; } }
		
		/// <summary>
		/// Null until the internal Parent setter runs. Initialize and Clone leave it untouched, so
		/// a clone starts with no parent.
		/// </summary>
		private IPXWorkWithSettingsElement m_Parent;
		
		#endregion

		#region Serialization

		/// <summary>
		/// InternalPath is copied before the type check, so an element of the wrong type still
		/// updates it before the exception is thrown. For each slot the reference is read from the
		/// key with the "Reference" suffix, while the default flag is read from the bare key, for
		/// example "NameReference" and "Name". Objects and names are not loaded here; they resolve
		/// lazily on first access.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			if (element == null) throw new ArgumentNullException("element");
			InternalPath = element.InternalPath;
			if (element.Type != "TemplateSelection") throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "TemplateSelection"));

			// Runs after validation, so a rejected element leaves the previous slot values in
			// place. Any slot absent from the element ends up as a null reference flagged as
			// default.
			Initialize();
			m_ElementName = element.Name;

			m_NameReference = element.Attributes.GetPropertyValue<KBObjectReference>("NameReference");
			m_IsNameDefault = element.Attributes.IsPropertyDefault("Name");
			m_TwoPaneReference = element.Attributes.GetPropertyValue<KBObjectReference>("TwoPaneReference");
			m_IsTwoPaneDefault = element.Attributes.IsPropertyDefault("TwoPane");
			m_SmartDeviceReference = element.Attributes.GetPropertyValue<KBObjectReference>("SmartDeviceReference");
			m_IsSmartDeviceDefault = element.Attributes.IsPropertyDefault("SmartDevice");
			m_SmartDeviceFiltersReference = element.Attributes.GetPropertyValue<KBObjectReference>("SmartDeviceFiltersReference");
			m_IsSmartDeviceFiltersDefault = element.Attributes.IsPropertyDefault("SmartDeviceFilters");
			m_SmartDeviceFiltersBottomFixedDataReference = element.Attributes.GetPropertyValue<KBObjectReference>("SmartDeviceFiltersBottomFixedDataReference");
			m_IsSmartDeviceFiltersBottomFixedDataDefault = element.Attributes.IsPropertyDefault("SmartDeviceFiltersBottomFixedData");
			m_SmartDeviceFiltersTopFixedDataBottomFixedDataReference = element.Attributes.GetPropertyValue<KBObjectReference>("SmartDeviceFiltersTopFixedDataBottomFixedDataReference");
			m_IsSmartDeviceFiltersTopFixedDataBottomFixedDataDefault = element.Attributes.IsPropertyDefault("SmartDeviceFiltersTopFixedDataBottomFixedData");
			m_SmartDeviceFiltersTopFixedDataReference = element.Attributes.GetPropertyValue<KBObjectReference>("SmartDeviceFiltersTopFixedDataReference");
			m_IsSmartDeviceFiltersTopFixedDataDefault = element.Attributes.IsPropertyDefault("SmartDeviceFiltersTopFixedData");
			m_SmartDeviceBottomFixedDataReference = element.Attributes.GetPropertyValue<KBObjectReference>("SmartDeviceBottomFixedDataReference");
			m_IsSmartDeviceBottomFixedDataDefault = element.Attributes.IsPropertyDefault("SmartDeviceBottomFixedData");
			m_SmartDeviceTopFixedDataBottomFixedDataReference = element.Attributes.GetPropertyValue<KBObjectReference>("SmartDeviceTopFixedDataBottomFixedDataReference");
			m_IsSmartDeviceTopFixedDataBottomFixedDataDefault = element.Attributes.IsPropertyDefault("SmartDeviceTopFixedDataBottomFixedData");
			m_SmartDeviceTopFixedDataReference = element.Attributes.GetPropertyValue<KBObjectReference>("SmartDeviceTopFixedDataReference");
			m_IsSmartDeviceTopFixedDataDefault = element.Attributes.IsPropertyDefault("SmartDeviceTopFixedData");
		}

		/// <summary>
		/// Clears the target element, then writes each slot between setting and silently resetting
		/// the "PatternInstanceElementIsSerializing" marker. Only the references and their keys are
		/// written; cached objects and names are not.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null) throw new ArgumentNullException("element");
			if (element.Type != "TemplateSelection") throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "TemplateSelection"));

			// Wipes the element's existing attributes first, so a slot that SaveAttribute skips
			// ends up absent rather than keeping an older value.
			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			SaveAttribute(element, "NameReference", m_NameReference, m_IsNameDefault);
			SaveAttribute(element, "TwoPaneReference", m_TwoPaneReference, m_IsTwoPaneDefault);
			SaveAttribute(element, "SmartDeviceReference", m_SmartDeviceReference, m_IsSmartDeviceDefault);
			SaveAttribute(element, "SmartDeviceFiltersReference", m_SmartDeviceFiltersReference, m_IsSmartDeviceFiltersDefault);
			SaveAttribute(element, "SmartDeviceFiltersBottomFixedDataReference", m_SmartDeviceFiltersBottomFixedDataReference, m_IsSmartDeviceFiltersBottomFixedDataDefault);
			SaveAttribute(element, "SmartDeviceFiltersTopFixedDataBottomFixedDataReference", m_SmartDeviceFiltersTopFixedDataBottomFixedDataReference, m_IsSmartDeviceFiltersTopFixedDataBottomFixedDataDefault);
			SaveAttribute(element, "SmartDeviceFiltersTopFixedDataReference", m_SmartDeviceFiltersTopFixedDataReference, m_IsSmartDeviceFiltersTopFixedDataDefault);
			SaveAttribute(element, "SmartDeviceBottomFixedDataReference", m_SmartDeviceBottomFixedDataReference, m_IsSmartDeviceBottomFixedDataDefault);
			SaveAttribute(element, "SmartDeviceTopFixedDataBottomFixedDataReference", m_SmartDeviceTopFixedDataBottomFixedDataReference, m_IsSmartDeviceTopFixedDataBottomFixedDataDefault);
			SaveAttribute(element, "SmartDeviceTopFixedDataReference", m_SmartDeviceTopFixedDataReference, m_IsSmartDeviceTopFixedDataDefault);
			// Refreshed after the writes so that it matches the element just saved to.
			InternalPath = element.InternalPath;
			
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// A slot is written only when it is both non-default and non-null. For example, a slot
		/// loaded with IsPropertyDefault true is skipped even if it holds a reference, and a slot
		/// set to null through its setter is non-default but still skipped because its value is
		/// null.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}
		#endregion
		
		/// <summary>
		/// Copies through the public getters and setters. This forces every set reference to
		/// resolve against this element's Settings.Model, so this element needs a Parent. It also
		/// marks every slot of the copy non-default, so SaveTo on the copy writes each non-null
		/// slot even if the source held it as a default. ElementName stays "&lt;Unknown&gt;", and
		/// InternalPath and Parent are not copied.
		/// </summary>
		public SettingsTemplateSelectionElement Clone()
		{
			var elem = new SettingsTemplateSelectionElement
			{
				Name = this.Name,
				TwoPane = this.TwoPane,
				SmartDevice = this.SmartDevice,
				SmartDeviceFilters = this.SmartDeviceFilters,
				SmartDeviceFiltersBottomFixedData = this.SmartDeviceFiltersBottomFixedData,
				SmartDeviceFiltersTopFixedDataBottomFixedData = this.SmartDeviceFiltersTopFixedDataBottomFixedData,
				SmartDeviceFiltersTopFixedData = this.SmartDeviceFiltersTopFixedData,
				SmartDeviceBottomFixedData = this.SmartDeviceBottomFixedData,
				SmartDeviceTopFixedDataBottomFixedData = this.SmartDeviceTopFixedDataBottomFixedData,
				SmartDeviceTopFixedData = this.SmartDeviceTopFixedData,
			};
			return elem;
		}
		
		/// <summary>
		/// The interface version returns the same copy typed as the interface.
		/// </summary>
		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// The element is a leaf in the settings path. An empty path returns this object, and any
		/// non-empty path throws with its first segment; for example, ["Foo"] gives "Child 'Foo'
		/// not found in ...". A null path throws at path.Count.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}

			string name = path[0];

			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", name, this.GetType()));
		}

		/// <summary>
		/// Formats as "ElementName: NameName". A fresh element gives "&lt;Unknown&gt;: " because a
		/// null name formats as empty. Reading NameName can query the model when only a reference
		/// is held.
		/// </summary>
		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}: {1}", ElementName, NameName);
		}
	}
}
