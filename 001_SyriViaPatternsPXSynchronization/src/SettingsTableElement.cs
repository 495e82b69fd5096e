using System;
using System.Collections.Generic;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXSynchronization
{
	/// <summary>
	/// A global table of the settings: a model table referred to through a stored reference that
	/// is resolved when Name is first read.
	/// </summary>
	public class SettingsTableElement : IPXSynchronizationSettingsElement
	{
		private Table m_Name;
		private KBObjectReference m_NameReference;
		private bool m_IsNameDefault;
		private PXSynchronizationSettings m_Parent;
		private string m_InternalPath;

		public SettingsTableElement()
		{
			this.Initialize();
		}

		public SettingsTableElement(Table name)
		{
			this.Initialize();
			this.Name = name;
		}

		public void Initialize()
		{
			this.m_Name = null;
			this.m_NameReference = null;
			this.m_IsNameDefault = true;
		}

		public PXSynchronizationSettings Settings
		{
			get
			{
				return ((IPXSynchronizationSettingsElement)Parent).Settings;
			}
		}

		public PXSynchronizationSettings Parent
		{
			get
			{
				return this.m_Parent;
			}
			internal set
			{
				this.m_Parent = value;
			}
		}

		IPXSynchronizationSettingsElement IPXSynchronizationSettingsElement.Parent
		{
			get
			{
				return this.Parent;
			}
		}

		public Table Name
		{
			get
			{
				if (m_Name == null && m_NameReference != null)
				{
					// The table is resolved from the stored reference against Settings.Model on
					// the first read after LoadFrom or Clone, then cached. This needs Parent to be
					// set. A null result is not cached, so the lookup is tried again on the next
					// read.
					m_Name = (Table)m_NameReference.GetKBObject(Settings.Model);
				}
				return m_Name;
			}
			set
			{
				this.m_Name = value;
				// Assigning null clears the reference as well, but still marks the name
				// non-default. SaveTo then writes nothing, because the value is null.
				this.m_NameReference = value != null ? new KBObjectReference(value) : null;
				this.m_IsNameDefault = false;
			}
		}

		public string InternalPath
		{
			get
			{
				return this.m_InternalPath;
			}
			internal set
			{
				this.m_InternalPath = value;
			}
		}

		internal void LoadFrom(PatternInstanceElement element)
		{
			if (element == null) { throw new ArgumentNullException("element"); }
			InternalPath = element.InternalPath;
			if (element.Type != "Table") { throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "Table")); }
			this.Initialize();
			// Only the reference is loaded here. The table itself stays unresolved until Name is
			// read.
			this.m_NameReference = element.Attributes.GetPropertyValue<KBObjectReference>("NameReference");
			this.m_IsNameDefault = element.Attributes.IsPropertyDefault("NameReference");
		}

		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null) { throw new ArgumentNullException("element"); }
			if (element.Type != "Table") { throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "Table")); }
			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			SaveAttribute(element, "NameReference", m_NameReference, m_IsNameDefault);
			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null) { element.Attributes[attName] = attValue; }
		}

		public SettingsTableElement Clone()
		{
			// Only the reference and its flag are copied, not the resolved table or the parent.
			// The clone resolves the table itself on its first read, once it has a parent.
			SettingsTableElement clone = new SettingsTableElement();
			clone.m_NameReference = this.m_NameReference;
			clone.m_IsNameDefault = this.m_IsNameDefault;
			return clone;
		}

		IPXSynchronizationSettingsElement IPXSynchronizationSettingsElement.Clone()
		{
			return Clone();
		}

		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
				return this;
			string childElementName = path[0];
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childElementName, this.GetType()));
		}

		public override string ToString()
		{
			// This uses the reference, so it never triggers a model lookup. It returns an empty
			// string when there is no reference.
			return m_NameReference != null ? m_NameReference.ToString() : "";
		}
	}
}
