using System;
using System.Collections.Generic;
using System.Globalization;
using Artech.Architecture.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXComposer
{
	/// <summary>
	/// A category of the settings that generated panels are put in when neither the level nor the
	/// instance names any. It is stored by reference and resolved on demand.
	/// </summary>
	public class SettingsGXCategoryElement : IPXComposerSettingsElement
	{
		private KBCategory m_Name;
		/// <summary>
		/// One category is held three ways: the object, a reference to it, and its name. Only the
		/// reference is saved, and the other two are filled lazily from it.
		/// </summary>
		private KBObjectReference m_NameReference;
		private string m_NameName;
		private bool m_IsNameDefault;

		private PXComposerSettings m_Parent;
		private string m_InternalPath;

		public SettingsGXCategoryElement()
		{
			Initialize();
		}

		public SettingsGXCategoryElement(KBCategory name)
		{
			Initialize();
			Name = name;
		}

		public void Initialize()
		{
			m_Name = null;
			m_NameReference = null;
			m_NameName = null;
			m_IsNameDefault = true;
		}

		public PXComposerSettings Settings
		{
			// Throws NullReferenceException while no parent is set.
			get { return ((IPXComposerSettingsElement)Parent).Settings; }
		}

		public PXComposerSettings Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		IPXComposerSettingsElement IPXComposerSettingsElement.Parent
		{
			get { return Parent; }
		}

		public KBCategory Name
		{
			get
			{
				// Once resolved, the object is cached. A null result is looked up again on the
				// next read.
				if (m_Name == null && m_NameReference != null)
					m_Name = (KBCategory)m_NameReference.GetKBObject(Settings.Model);
				return m_Name;
			}
			set
			{
				// All three fields change together. Setting null clears the reference, so SaveTo
				// then writes nothing even though the flag is false.
				m_Name = value;
				m_NameReference = value != null ? new KBObjectReference(value) : null;
				m_NameName = value != null ? value.Name : null;
				m_IsNameDefault = false;
			}
		}

		public string NameName
		{
			get
			{
				if (m_NameName == null && m_NameReference != null)
					m_NameName = m_NameReference.GetName(Settings.Model);
				return m_NameName;
			}
		}

		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}

		internal void LoadFrom(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "GXCategory")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "GXCategory"));
			InternalPath = element.InternalPath;
			Initialize();
			// Only the reference is loaded. The name and the object are resolved through the model
			// on first read.
			m_NameReference = element.Attributes.GetPropertyValue<KBObjectReference>("nameReference");
			m_IsNameDefault = element.Attributes.IsPropertyDefault("nameReference");
		}

		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "GXCategory")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "GXCategory"));
			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			if (!m_IsNameDefault && m_NameReference != null)
				element.Attributes["nameReference"] = m_NameReference;
			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		public SettingsGXCategoryElement Clone()
		{
			// Reading Name may resolve the category through the model, so cloning a loaded element
			// needs a parent.
			return new SettingsGXCategoryElement() { Name = Name };
		}

		IPXComposerSettingsElement IPXComposerSettingsElement.Clone()
		{
			return Clone();
		}

		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
				return this;
			// This element has no children, so any remaining step throws.
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", path[0], GetType()));
		}

		public override string ToString()
		{
			// NameName may resolve through the model, so ToString on a loaded element also needs a
			// parent.
			return string.Format(CultureInfo.CurrentCulture, "{0}", NameName);
		}
	}
}
