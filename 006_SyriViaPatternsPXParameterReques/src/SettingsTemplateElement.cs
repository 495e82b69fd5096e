/*
 * Holds three boolean options for a "Template" settings element, each paired with a flag recording
 * whether it still holds its default. LoadFrom fills the values and flags from a
 * PatternInstanceElement of type "Template", and SaveTo writes back only the values no longer
 * marked default. Public setters clear the default flag, so any assignment counts as an explicit
 * choice. GetElement ends path navigation here because the element has no children.
 */
using System;
using System.Collections.Generic;

using Artech.Common.Helpers;
using Artech.Common.Properties;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXParameterRequest
{
	public class SettingsTemplateElement : IPXParameterRequestSettingsElement
	{

		protected string m_ElementName;

		/// <summary>
		/// Each option has a companion Is...Default flag; SaveTo skips any option whose flag is
		/// true, so the stored element keeps its own default.
		/// </summary>
		bool m_AutoLinkAttributes;
		bool m_IsAutoLinkAttributesDefault;
		bool m_GenerateInstanceReference;
		bool m_IsGenerateInstanceReferenceDefault;
		bool m_ShowSDInstanceForDebug;
		bool m_IsShowSDInstanceForDebugDefault;

		/// <summary>
		/// Set internally by the owning settings object; Settings reads through it, so it must be
		/// assigned before Settings is used.
		/// </summary>
		PXParameterRequestSettings m_Parent;
		string m_InternalPath;


		#region Constructors

		public SettingsTemplateElement()
		{
			Initialize();
		}

		/// <summary>
		/// Resets every option to its default and marks all three as default, e.g.
		/// ShowSDInstanceForDebug becomes false and would not be written by SaveTo.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_AutoLinkAttributes = true;
			m_IsAutoLinkAttributesDefault = true;
			m_GenerateInstanceReference = true;
			m_IsGenerateInstanceReferenceDefault = true;
			m_ShowSDInstanceForDebug = false;
			m_IsShowSDInstanceForDebugDefault = true;

		}




		#endregion

		#region Properties

		public PXParameterRequestSettings Settings
		{
			// Reaches the root settings through the parent, via the interface member.
			get { return ((IPXParameterRequestSettingsElement)Parent).Settings; }
		}

		public PXParameterRequestSettings Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		IPXParameterRequestSettingsElement IPXParameterRequestSettingsElement.Parent
		{
			get	{ return Parent; }
		}

		internal string ElementName
		{
			get	{ return m_ElementName; }
		}

		public bool AutoLinkAttributes
		{
			get
			{
				return m_AutoLinkAttributes;
			}
			set
			{
				m_AutoLinkAttributes = value;
				//Remember Default
				m_IsAutoLinkAttributesDefault = false;
			}
		}

		public bool GenerateInstanceReference
		{
			get
			{
				return m_GenerateInstanceReference;
			}
			set
			{
				m_GenerateInstanceReference = value;
				//Remember Default
				m_IsGenerateInstanceReferenceDefault = false;
			}
		}

		public bool ShowSDInstanceForDebug
		{
			get
			{
				return m_ShowSDInstanceForDebug;
			}
			set
			{
				m_ShowSDInstanceForDebug = value;
				//Remember Default
				m_IsShowSDInstanceForDebugDefault = false;
			}
		}


		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}

		#endregion

		#region Methods

		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			#region LoadFrom XML in PatternInstanceElement
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "Template")
			{
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Template"));
			}

			// Resets first, so ElementName and all options come only from this element and not
			// from earlier state.
			Initialize();

			m_ElementName	= element.Name;

			m_AutoLinkAttributes = element.Attributes.GetPropertyValue<bool>("AutoLinkAttributes");
			// Keeps the element's own default status, so an unchanged attribute stays unwritten on
			// the next save.
			m_IsAutoLinkAttributesDefault = element.Attributes.IsPropertyDefault("AutoLinkAttributes");
			m_GenerateInstanceReference = element.Attributes.GetPropertyValue<bool>("GenerateInstanceReference");
			m_IsGenerateInstanceReferenceDefault = element.Attributes.IsPropertyDefault("GenerateInstanceReference");
			m_ShowSDInstanceForDebug = element.Attributes.GetPropertyValue<bool>("ShowSDInstanceForDebug");
			m_IsShowSDInstanceForDebugDefault = element.Attributes.IsPropertyDefault("ShowSDInstanceForDebug");
			#endregion
		}

		internal void SaveTo(PatternInstanceElement element)
		{
			#region SaveTo XML in PatternInstanceElement
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "Template")
			{
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Template"));
			}

			element.Initialize();
			// The flag is set only while the attributes are written and is cleared at the end with
			// SilentResetProperty.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			SaveAttribute(element, "AutoLinkAttributes", m_AutoLinkAttributes, m_IsAutoLinkAttributesDefault);
			SaveAttribute(element, "GenerateInstanceReference", m_GenerateInstanceReference, m_IsGenerateInstanceReferenceDefault);
			SaveAttribute(element, "ShowSDInstanceForDebug", m_ShowSDInstanceForDebug, m_IsShowSDInstanceForDebugDefault);
			InternalPath = element.InternalPath;

			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
			#endregion
		}

		/// <summary>
		/// Writes an attribute only when it was explicitly set; default values are left out so the
		/// element's default applies.
		/// </summary>
		void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if ( isAttDefault || attValue == null ) return;
			element.Attributes[attName] = attValue;
		}

		#endregion
		/// <summary>
		/// Copies through the public setters, so the clone marks all three options as non-default
		/// and SaveTo will write them all. Parent, InternalPath and ElementName are not copied; the
		/// name stays "&lt;Unknown&gt;".
		/// </summary>
		public SettingsTemplateElement Clone()
		{
			return new SettingsTemplateElement
			{
				AutoLinkAttributes = this.AutoLinkAttributes,
				GenerateInstanceReference = this.GenerateInstanceReference,
				ShowSDInstanceForDebug = this.ShowSDInstanceForDebug
			};
		}

		IPXParameterRequestSettingsElement IPXParameterRequestSettingsElement.Clone()
		{
			return this.Clone();
		}

		/// <summary>
		/// An empty path resolves to this element; any remaining segment throws, e.g. ["X"] gives
		/// "Child 'X' not found".
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}

			string firstInPath = path[0];
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", firstInPath, this.GetType()));
		}

		#region Object
		/// <summary>
		/// Matches the "Template" element type that LoadFrom and SaveTo require.
		/// </summary>
		public override string ToString()
		{
			return "Template";
		}
		#endregion
	}
}
