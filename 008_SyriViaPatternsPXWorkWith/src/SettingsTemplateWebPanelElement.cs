/*
 * Holds one template setting that points at a web panel in the knowledge base, read from and
 * written to a pattern instance element of type TemplateWebPanel. LoadFrom keeps only the object
 * reference and its default flag. The Name and NameName getters resolve the object and its name on
 * demand through the Settings model, which is reached through the Parent chain, so Parent must be
 * set before they are read. SaveTo writes the reference back only when it was set explicitly, and
 * GetElement ends path navigation here because this element has no children.
 */
using System;
using System.Collections.Generic;

using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Descriptors;
using Artech.Architecture.UI.Framework;
using Artech.Architecture.Common.Services;
using Artech.Architecture.Common;
using Artech.Common.Framework.Commands;
using Artech.Packages.Patterns;
using Artech.Common.Controls;
using Artech.Architecture.UI.Framework.Services;
using Artech.Packages.Patterns.Objects;
using Artech.Genexus.Common.Types;
using Artech.Architecture.BL.Framework;
using Artech.Common.Helpers;
using Artech.Architecture.UI.Framework.Packages;
using Artech.Genexus.Common.Objects;

using Artech.Genexus.Common;
using Artech.Patterns.WorkWithDevices;
using Artech.Udm.Framework;

namespace SyriVia.Patterns.PXWorkWith
{
	#region [SettingsTemplateWebPanelElement]
	public class SettingsTemplateWebPanelElement : IPXWorkWithSettingsElement
	{
		#region [SettingsTemplateWebPanelElement.MemberVariables]
		protected string m_ElementName;
		Artech.Genexus.Common.Objects.WebPanel m_Name;
		/// <summary>
		/// Persisted form of the web panel; m_Name and m_NameName are caches filled from it on
		/// first read.
		/// </summary>
		Artech.Architecture.Common.Objects.KBObjectReference m_NameReference;
		string m_NameName;
		/// <summary>
		/// Stays true until Name is assigned or a non-default value is loaded; while it is true,
		/// SaveTo writes nothing.
		/// </summary>
		bool m_IsNameDefault;
		IPXWorkWithSettingsElement m_Parent;
		#endregion

		#region [SettingsTemplateWebPanelElement.Internals]
		string m_InternalPath;
		#endregion

		#region [SettingsTemplateWebPanelElement.Constructors]
		public SettingsTemplateWebPanelElement()
		{
			this.Initialize();
		}
		#endregion

		#region [SettingsTemplateWebPanelElement.Initialize]
		/// <summary>
		/// Resets only the name state; Parent and InternalPath are left alone, so LoadFrom can call
		/// this without losing them.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_Name = null;
			m_NameReference = null;
			m_NameName = null;
			m_IsNameDefault = true;
		}
		#endregion

		#region [SettingsTemplateWebPanelElement.Accessors]
		public PXWorkWithSettings Settings
		{
			get
			{ return this.Parent.Settings; }
		}

		public IPXWorkWithSettingsElement Parent
		{
			get
			{ return m_Parent; }
			internal set
			{ m_Parent = value; }
		}

		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Parent
		{
			get
			{ return this.Parent; }
		}

		internal string ElementName
		{ get { return m_ElementName; } }

		public Artech.Genexus.Common.Objects.WebPanel Name
		{
			get
			{
				// Resolves once and caches the result; with no reference the result stays null.
				// Resolution goes through Settings, so Parent must be set.
				if ((m_Name == null) && (m_NameReference != null))
					m_Name = (Artech.Genexus.Common.Objects.WebPanel)m_NameReference.GetKBObject(this.Settings.Model);
				return m_Name;
			}
			set
			{
				// Keeps the object, its reference and the cached name in step. Assigning null
				// clears all three but still marks the value non-default, and SaveTo then skips it
				// because the value is null.
				m_Name = value;
				m_NameReference = (value != null) ? new KBObjectReference	(value) : null;
				m_NameName = (value != null) ? value.Name : null;
				m_IsNameDefault = false;
			}
		}

		public string NameName
		{
			get
			{
				if ((m_NameName == null) && (m_NameReference != null))
					m_NameName = m_NameReference.GetName(this.Settings.Model);
				return m_NameName;
			}
		}

		public string InternalPath
		{
			get
			{ return m_InternalPath; }
			internal set
			{ m_InternalPath = value; }
		}
		#endregion

		#region [SettingsTemplateWebPanelElement.LoadFrom]
		internal void LoadFrom(PatternInstanceElement element)
		{
			#region [SettingsTemplateWebPanelElement.LoadFrom.Internals]
			this.InternalPath = element.InternalPath;
			#endregion
			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "TemplateWebPanel")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "TemplateWebPanel"));
			// Clears earlier state before reading, so loading over a used instance leaves no
			// cached object or name from the previous web panel.
			this.Initialize();
			m_ElementName = element.Name;
			m_NameReference = element.Attributes.GetPropertyValue<KBObjectReference>("NameReference");
			// The default flag comes from the "Name" property, while the value comes from
			// "NameReference".
			m_IsNameDefault = element.Attributes.IsPropertyDefault("Name");
		}
		#endregion

		#region [SettingsTemplateWebPanelElement.SaveTo]
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "TemplateWebPanel")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "TemplateWebPanel"));
			element.Initialize();
			// A serializing flag is set silently before the write and reset at the end, after
			// InternalPath has been read back from the element.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			this.SaveAttribute(element, "NameReference", m_NameReference, m_IsNameDefault);
			this.InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			// Writes only values that are set explicitly and not null, so a default or null value
			// leaves the attribute absent.
			if ((!isAttDefault) && (attValue != null))
				element.Attributes[attName] = attValue;
		}
		#endregion

		#region [SettingsTemplateWebPanelElement.Clone]
		public SettingsTemplateWebPanelElement Clone()
		{
			SettingsTemplateWebPanelElement m_Res;
			m_Res = new SettingsTemplateWebPanelElement();
			// Only the web panel is copied, and it goes through the Name setter, so the clone is
			// marked non-default, has no Parent and keeps "<Unknown>" as its element name. Reading
			// this.Name here may resolve the reference through this element's Settings.
			m_Res.Name = this.Name;
			return m_Res;
		}

		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Clone()
		{ return this.Clone(); }
		#endregion

		#region [SettingsTemplateWebPanelElement.GetElement]
		internal object GetElement(List<string> path)
		{
			// An empty path means this element is the target; any further segment throws because
			// there are no children to descend into.
			if (path.Count == 0)
				return this;
			string id = path[0];
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", id, this.GetType()));
		}
		#endregion

		#region [SettingsTemplateWebPanelElement.ToString]
		public override string ToString()
		{
			// Renders as "ElementName: NameName"; reading NameName may resolve the name through
			// Settings.
			return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}: {1}", this.ElementName, this.NameName);
		}
		#endregion

	}
	#endregion

}
