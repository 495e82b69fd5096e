/*
 * Holds the form-level composer settings: two booleans that start true and three string choices
 * whose defaults come from the nested constant classes. Each value is paired with a flag that
 * stays true while the value is still the default. The public setters clear that flag, LoadFrom
 * takes both value and flag from a pattern instance element of type "Form", and SaveTo writes only
 * the values whose flag is cleared. The object has no children: GetElement resolves only an empty
 * path, and Clone copies the five values.
 */
using System;
using Artech.Common.Collections;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Properties;
using System.Collections.Generic;
using Artech.Udm.Framework;


using Artech.Genexus.Common.Objects;




using Artech.Architecture.Common.Objects;

namespace SyriVia.Patterns.PXComposer
{
	public class SettingsFormElement : IPXComposerSettingsElement
	{
		protected string m_ElementName;
		private bool m_ShowProgramName;
		/// <summary>
		/// Each Is...Default flag follows its value: it is true after Initialize, cleared by the
		/// matching setter, and read back from the element's attributes on load.
		/// </summary>
		private bool m_IsShowProgramNameDefault;
		private bool m_GenerateCloseActionOnPopup;
		private bool m_IsGenerateCloseActionOnPopupDefault;
		private string m_BorderProgrammingStyle;
		private bool m_IsBorderProgrammingStyleDefault;
		private string m_ComboActionsDescriptionPosition;
		private bool m_IsComboActionsDescriptionPositionDefault;
		private string m_RectangleControlType;
		private bool m_IsRectangleControlTypeDefault;

		#region Value properties
		/// <summary>
		/// The root settings object, through which Settings is reached.
		/// </summary>
		private PXComposerSettings m_Parent;
		private string m_InternalPath;
		#endregion

		#region Constructors

		public SettingsFormElement()
		{
			Initialize();
		}

		
		#endregion
		
		#region Initialize method

		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_ShowProgramName = true;
			m_IsShowProgramNameDefault = true;
			m_GenerateCloseActionOnPopup = true;
			m_IsGenerateCloseActionOnPopupDefault = true;
			m_BorderProgrammingStyle = SettingsFormElement.BorderProgrammingStyleValue.GeneXus;
			m_IsBorderProgrammingStyleDefault = true;
			m_ComboActionsDescriptionPosition = SettingsFormElement.ComboActionsDescriptionPositionValue.Left;
			m_IsComboActionsDescriptionPositionDefault = true;
			m_RectangleControlType = SettingsFormElement.RectangleControlTypeValue.Table;
			m_IsRectangleControlTypeDefault = true;
		}
		#endregion
		
		#region Common properties
		/// <summary>
		/// Reaches the settings object through the parent's explicit interface implementation, not
		/// through a member of PXComposerSettings itself.
		/// </summary>
		public PXComposerSettings Settings
		{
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
		#endregion
		
		#region Mandatory properties
		internal string ElementName
		{
			get { return m_ElementName; }
		}
		#endregion
		#region Optional properties
		public bool ShowProgramName
		{
			get { return m_ShowProgramName; }
			set { m_ShowProgramName = value; m_IsShowProgramNameDefault = false; }
		}

		public bool GenerateCloseActionOnPopup
		{
			get { return m_GenerateCloseActionOnPopup; }
			set { m_GenerateCloseActionOnPopup = value; m_IsGenerateCloseActionOnPopupDefault = false; }
		}

		/// <summary>
		/// Expected to hold one of the BorderProgrammingStyleValue constants, but the setter
		/// accepts any string and marks it as set.
		/// </summary>
		public string BorderProgrammingStyle
		{
			get { return m_BorderProgrammingStyle; }
			set { m_BorderProgrammingStyle = value; m_IsBorderProgrammingStyleDefault = false; }
		}

		/// <summary>
		/// Expected to hold one of the ComboActionsDescriptionPositionValue constants; no check is
		/// made on assignment.
		/// </summary>
		public string ComboActionsDescriptionPosition
		{
			get { return m_ComboActionsDescriptionPosition; }
			set { m_ComboActionsDescriptionPosition = value; m_IsComboActionsDescriptionPositionDefault = false; }
		}

		/// <summary>
		/// Expected to hold one of the RectangleControlTypeValue constants; no check is made on
		/// assignment.
		/// </summary>
		public string RectangleControlType
		{
			get { return m_RectangleControlType; }
			set { m_RectangleControlType = value; m_IsRectangleControlTypeDefault = false; }
		}
		#endregion
		
		#region Internal paths methods

		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}

				#endregion
		
		#region Serialization to & from PatternInstanceElement
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			
			if (element == null) { throw new ArgumentNullException("element"); }
			
			if (element.Type != "Form")
			{
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Form"));
			}
			// Initialize runs first, but every field is then overwritten from the element, so
			// after loading the values mirror the element's attributes rather than the Initialize
			// defaults.
			Initialize();
			
			m_ElementName = element.Name;

			// The attribute key is "showProgramName" with a lowercase first letter, unlike the
			// property name; SaveTo writes the same key, so the two must be changed together.
			m_ShowProgramName = element.Attributes.GetPropertyValue<bool>("showProgramName");
			m_IsShowProgramNameDefault = element.Attributes.IsPropertyDefault("showProgramName");
			m_GenerateCloseActionOnPopup = element.Attributes.GetPropertyValue<bool>("GenerateCloseActionOnPopup");
			m_IsGenerateCloseActionOnPopupDefault = element.Attributes.IsPropertyDefault("GenerateCloseActionOnPopup");
			m_BorderProgrammingStyle = element.Attributes.GetPropertyValue<string>("BorderProgrammingStyle");
			m_IsBorderProgrammingStyleDefault = element.Attributes.IsPropertyDefault("BorderProgrammingStyle");
			m_ComboActionsDescriptionPosition = element.Attributes.GetPropertyValue<string>("ComboActionsDescriptionPosition");
			m_IsComboActionsDescriptionPositionDefault = element.Attributes.IsPropertyDefault("ComboActionsDescriptionPosition");
			m_RectangleControlType = element.Attributes.GetPropertyValue<string>("RectangleControlType");
			m_IsRectangleControlTypeDefault = element.Attributes.IsPropertyDefault("RectangleControlType");
		}
		
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null) { throw new ArgumentNullException("element"); }
			
			if (element.Type != "Form")
			{
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Form"));
			}
			element.Initialize();
			
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			
			// A value still at its default is skipped. For example, after Initialize only, none of
			// the five attributes is written.
			SaveAttribute(element,  "showProgramName", m_ShowProgramName, m_IsShowProgramNameDefault);
			SaveAttribute(element,  "GenerateCloseActionOnPopup", m_GenerateCloseActionOnPopup, m_IsGenerateCloseActionOnPopupDefault);
			SaveAttribute(element,  "BorderProgrammingStyle", m_BorderProgrammingStyle, m_IsBorderProgrammingStyleDefault);
			SaveAttribute(element,  "ComboActionsDescriptionPosition", m_ComboActionsDescriptionPosition, m_IsComboActionsDescriptionPositionDefault);
			SaveAttribute(element,  "RectangleControlType", m_RectangleControlType, m_IsRectangleControlTypeDefault);
			
			// Stores the element's path only after writing, so InternalPath names the element this
			// object was last saved to.
			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}		
		#endregion

		#region Clone
		/// <summary>
		/// Every value passes through its setter, so all five count as explicitly set in the clone,
		/// and a later SaveTo of the clone writes every non-null attribute.
		/// </summary>
		public SettingsFormElement Clone()
		{
			SettingsFormElement clone = new SettingsFormElement();
			clone.ShowProgramName = ShowProgramName;
			clone.GenerateCloseActionOnPopup = GenerateCloseActionOnPopup;
			clone.BorderProgrammingStyle = BorderProgrammingStyle;
			clone.ComboActionsDescriptionPosition = ComboActionsDescriptionPosition;
			clone.RectangleControlType = RectangleControlType;
			return clone;
		}

		IPXComposerSettingsElement IPXComposerSettingsElement.Clone()
		{
			return Clone();
		}
		#endregion
		
		/// <summary>
		/// An empty path returns this object, and any remaining segment throws an exception naming
		/// that segment.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0) { return this; }
			
			string elementName = path[0];

			throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", elementName, GetType()));
		}

		public override String ToString()
		{
			// Returns a fixed label whatever the values are.
			return ("Form");
		}


		/// <summary>
		/// Allowed values for BorderProgrammingStyle; Initialize sets the default to "GeneXus".
		/// </summary>
		public static class BorderProgrammingStyleValue
		{
			public const string PXTools = "PXTools";
			public const string GeneXus = "GeneXus";
		}

		/// <summary>
		/// Allowed values for ComboActionsDescriptionPosition; Initialize sets the default to
		/// "Left".
		/// </summary>
		public static class ComboActionsDescriptionPositionValue
		{
			public const string Left = "Left";
			public const string Top = "Top";
		}

		/// <summary>
		/// Allowed values for RectangleControlType; Initialize sets the default to "Table", and
		/// GxuiPanel is the one value with a dotted name.
		/// </summary>
		public static class RectangleControlTypeValue
		{
			public const string Table = "Table";
			public const string Group = "Group";
			public const string GxuiPanel = "gxui.Panel";
		}
	}
}
