/*
 * Holds one category setting of the parameter-request pattern and moves it between a pattern
 * instance element and a knowledge-base category. LoadFrom reads only the stored object reference.
 * The Name and NameName getters turn that reference into the category or its name on first use,
 * through the model reached via Parent and Settings, so Parent must be set before either is read.
 * Per-property default flags, set by the Name setter and by LoadFrom, decide what SaveTo writes.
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
	public class SettingsGXCategoryElement : IPXParameterRequestSettingsElement
	{
		protected string m_ElementName;
		
		// Property Name
		private KBCategory m_Name = null;
		/// <summary>
		/// The reference is what gets persisted; m_Name and m_NameName are caches filled from it on
		/// first read.
		/// </summary>
		private KBObjectReference m_NameReference = null;
		private string m_NameName = null;
		/// <summary>
		/// Stays true until the Name setter runs or LoadFrom finds a non-default attribute; while
		/// true, SaveTo writes nothing for this property.
		/// </summary>
		private bool m_IsNameDefault = true;
		
		// Relation to parent
		private PXParameterRequestSettings m_Parent;

		// Internal path, used to distinguish between elements created during pattern load
		// and elements created during the pattern run.
		private string m_InternalPath;

		#region Initialize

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
			this.m_ElementName = "<Unknown>";
			
			// Property Name
			this.m_Name = null;
			this.m_NameReference = null;
			this.m_NameName = null;
			this.m_IsNameDefault = true;
		}
		#endregion

		#region Properties

		// Utility property
		public PXParameterRequestSettings Settings { 
			// Goes through Parent, so reading it with no parent assigned throws a
			// NullReferenceException.
			get { return ((IPXParameterRequestSettingsElement) this.Parent).Settings; } 
		}
		
		// Parent
		public PXParameterRequestSettings Parent {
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
		public KBCategory Name
		{
			get
			{
				// Resolves and caches the category only when none is held yet; if the lookup
				// yields null, the next read tries again.
				if (this.m_Name == null && this.m_NameReference != null)
					this.m_Name = (KBCategory)m_NameReference.GetKBObject(this.Settings.Model);
				
				return this.m_Name;
			}
			set 
			{
				this.m_Name = value;
				// Assigning null clears the object, the reference and the cached name together,
				// but still marks the property as explicitly set.
				this.m_NameReference = value != null ? new KBObjectReference(value) : null;
				this.m_NameName = value != null ? value.Name : null;
				this.m_IsNameDefault = false;
			}
		}
		
		public string NameName
		{
			get
			{
				if (this.m_NameName == null && this.m_NameReference != null)
					this.m_NameName = m_NameReference.GetName(this.Settings.Model);
				
				return this.m_NameName;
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
			
			if (element.Type != "GXCategory")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "GXCategory"));
			
			// Initialize runs only after the type check, so a rejected element leaves the stored
			// properties untouched; the category object stays null for the Name getter to resolve
			// later.
			Initialize();
			this.m_ElementName = element.Name;
			
			// Property Name
			this.m_NameReference = element.Attributes.GetPropertyValue<KBObjectReference>("nameReference");
			this.m_IsNameDefault = element.Attributes.IsPropertyDefault("nameReference");
		}
		#endregion

		#region Save
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			
			if (element.Type != "GXCategory")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "GXCategory"));
			
			element.Initialize();
			// The serializing flag is set without notification around the attribute writes and
			// cleared once they are done.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			// Property Name
			SaveAttribute(element, "nameReference", m_NameReference, m_IsNameDefault);

			InternalPath = element.InternalPath;

			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Writes an attribute only when it is both non-default and non-null; for example, a Name
		/// set to null is skipped even though its flag is false.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
				element.Attributes[attName] = attValue;
		}
		#endregion

		#region Clone
		/// <summary>
		/// Copies the category through the Name getter and setter, so the original may query the
		/// model and the copy has the property marked as set; ElementName, Parent and InternalPath
		/// are not copied.
		/// </summary>
		public SettingsGXCategoryElement Clone()
		{
			return new SettingsGXCategoryElement()
			{
				// Property Name
				Name = this.Name
				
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
			// Uses NameName, which may query the model; a null name formats as an empty string.
			return string.Format(CultureInfo.CurrentCulture, "{0}",
				this.NameName);
		}
	}
}
