/*
 * Holds the settings of a pattern instance element of type "Form" as typed fields, loads them from
 * and saves them to a PatternInstanceElement, and clones them. Each setting is kept as a value
 * plus a flag that says whether it is still at its default. Public setters clear the flag,
 * LoadFrom copies the flag from the element, and SaveTo writes only settings whose flag is false.
 * LoadFrom and SaveTo both reject elements whose Type is not "Form", and GetElement ends any path
 * lookup here because this element has no children.
 */
using System;
using System.Collections.Generic;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Helpers.Structure;
using Artech.Common.Diagnostics;
using System.Windows.Forms;

namespace SyriVia.Patterns.PXWorkWith
{
	public class SettingsFormElement : IPXWorkWithSettingsElement
	{
		#region Fields
		/// <summary>
		/// Name of the element this object was loaded from. It stays "&lt;Unknown&gt;" until
		/// LoadFrom sets it, and neither Clone nor any setter changes it.
		/// </summary>
		protected string m_ElementName;
		/// <summary>
		/// Each setting below is a pair: the value and an Is...Default flag. The flag is true after
		/// Initialize, follows the element's IsPropertyDefault after LoadFrom, and turns false once
		/// the public setter runs, even if the same value is assigned.
		/// </summary>
		private string m_OrderPosition;
		private bool m_IsOrderPositionDefault;
		private bool m_ShowProgramName;
		private bool m_IsShowProgramNameDefault;
		private bool m_CategoryColumnsDependant;
		private bool m_IsCategoryColumnsDependantDefault;
		private bool m_GenerateCloseActionOnPopup;
		private bool m_IsGenerateCloseActionOnPopupDefault;
		private string m_RefreshActionPosition;
		private bool m_IsRefreshActionPositionDefault;
		private string m_DescriptionPosition;
		private bool m_IsDescriptionPositionDefault;
		private string m_ComboActionsDescriptionPosition;
		private bool m_IsComboActionsDescriptionPositionDefault;
		private string m_GridNewLinesPosition;
		private bool m_IsGridNewLinesPositionDefault;
		private string m_RectangleControlType;
		private bool m_IsRectangleControlTypeDefault;
		private string m_SDRectangleControlType;
		private bool m_IsSDRectangleControlTypeDefault;
		private string m_BorderProgrammingStyle;
		private bool m_IsBorderProgrammingStyleDefault;
		private bool m_WrappableImages;
		private bool m_IsWrappableImagesDefault;
		private string m_VarCharDisplayBehaviour;
		private bool m_IsVarCharDisplayBehaviourDefault;
		/// <summary>
		/// Owning settings object, set through the internal Parent setter; Settings goes through it
		/// to reach the root settings.
		/// </summary>
		private PXWorkWithSettings m_Parent;
		/// <summary>
		/// Path of the PatternInstanceElement this object was last loaded from or saved to; null on
		/// a new or cloned object.
		/// </summary>
		private string m_InternalPath;
		#endregion

		#region Constants
		/// <summary>
		/// The nested constant classes list the named string values for each setting. The setters
		/// accept any string and do not check against them. The defaults in Initialize are among
		/// these values, e.g. OrderPosition "FilterTop" and RectangleControlType "Table".
		/// </summary>
		public static class OrderPositionValue
		{
			public const string FilterTop = "FilterTop";
			public const string TemplatePosition = "TemplatePosition";
		}
		public static class RefreshActionPositionValue
		{
			public const string LastElementRight = "LastElementRight";
			public const string ColumnRight = "ColumnRight";
			public const string TemplatePosition = "TemplatePosition";
		}
		public static class DescriptionPositionValue
		{
			public const string Left = "Left";
			public const string Top = "Top";
		}
		public static class ComboActionsDescriptionPositionValue
		{
			public const string Left = "Left";
			public const string Top = "Top";
		}
		public static class GridNewLinesPositionValue
		{
			public const string First = "First";
			public const string Last = "Last";
		}
		public static class RectangleControlTypeValue
		{
			public const string Table = "Table";
			public const string Group = "Group";
			public const string GxuiPanel = "gxui.Panel";
		}
		public static class SDRectangleControlTypeValue
		{
			public const string Table = "Table";
			public const string Group = "Group";
			public const string GxuiPanel = "gxui.Panel";
		}
		public static class BorderProgrammingStyleValue
		{
			public const string PXTools = "PXTools";
			public const string GeneXus = "GeneXus";
		}
		public static class VarCharDisplayBehaviourValue
		{
			public const string Character = "Character";
			public const string LongVarChar = "LongVarChar";
		}
		#endregion

		/// <summary>
		/// Runs Initialize, so a new object starts with every setting at its default and every
		/// default flag true.
		/// </summary>
		public SettingsFormElement()
		{
			Initialize();
		}

		/// <summary>
		/// Resets every setting to its default value and marks it as default. LoadFrom calls it
		/// first, so no value from an earlier load survives. Parent and InternalPath are left
		/// unchanged.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
            m_OrderPosition = "FilterTop";
            m_IsOrderPositionDefault = true;
            m_ShowProgramName = true;
            m_IsShowProgramNameDefault = true;
            m_CategoryColumnsDependant = false;
            m_IsCategoryColumnsDependantDefault = true;
            m_GenerateCloseActionOnPopup = true;
            m_IsGenerateCloseActionOnPopupDefault = true;
            m_RefreshActionPosition = "LastElementRight";
            m_IsRefreshActionPositionDefault = true;
            m_DescriptionPosition = "Left";
            m_IsDescriptionPositionDefault = true;
            m_ComboActionsDescriptionPosition = "Left";
            m_IsComboActionsDescriptionPositionDefault = true;
            m_GridNewLinesPosition = "First";
            m_IsGridNewLinesPositionDefault = true;
            m_RectangleControlType = "Table";
            m_IsRectangleControlTypeDefault = true;
            m_SDRectangleControlType = "Group";
            m_IsSDRectangleControlTypeDefault = true;
            m_BorderProgrammingStyle = "GeneXus";
            m_IsBorderProgrammingStyleDefault = true;
            m_WrappableImages = false;
            m_IsWrappableImagesDefault = true;
            m_VarCharDisplayBehaviour = "LongVarChar";
            m_IsVarCharDisplayBehaviourDefault = true;
		}

		#region IPXWorkWithSettingsElement Members
		/// <summary>
		/// Casts Parent to the interface and asks it for the root settings; when Parent is null
		/// this throws NullReferenceException.
		/// </summary>
		public PXWorkWithSettings Settings
		{
			get { return ((IPXWorkWithSettingsElement)Parent).Settings; }
		}

		public PXWorkWithSettings Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		/// <summary>
		/// Explicit interface member that exposes the typed Parent through the interface type.
		/// </summary>
		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Parent
		{
			get { return Parent; }
		}

		internal string ElementName
		{
			get { return m_ElementName; }
		}

		/// <summary>
		/// As with the other public setters, assigning marks the setting as changed, so SaveTo
		/// writes it even when the value equals the default.
		/// </summary>
		public string OrderPosition
		{
			get { return m_OrderPosition; }
			set
			{
				m_OrderPosition = value;
				m_IsOrderPositionDefault = false;
			}
		}

		public bool ShowProgramName
		{
			get { return m_ShowProgramName; }
			set
			{
				m_ShowProgramName = value;
				m_IsShowProgramNameDefault = false;
			}
		}

		public bool CategoryColumnsDependant
		{
			get { return m_CategoryColumnsDependant; }
			set
			{
				m_CategoryColumnsDependant = value;
				m_IsCategoryColumnsDependantDefault = false;
			}
		}

		public bool GenerateCloseActionOnPopup
		{
			get { return m_GenerateCloseActionOnPopup; }
			set
			{
				m_GenerateCloseActionOnPopup = value;
				m_IsGenerateCloseActionOnPopupDefault = false;
			}
		}

		public string RefreshActionPosition
		{
			get { return m_RefreshActionPosition; }
			set
			{
				m_RefreshActionPosition = value;
				m_IsRefreshActionPositionDefault = false;
			}
		}

		public string DescriptionPosition
		{
			get { return m_DescriptionPosition; }
			set
			{
				m_DescriptionPosition = value;
				m_IsDescriptionPositionDefault = false;
			}
		}

		public string ComboActionsDescriptionPosition
		{
			get { return m_ComboActionsDescriptionPosition; }
			set
			{
				m_ComboActionsDescriptionPosition = value;
				m_IsComboActionsDescriptionPositionDefault = false;
			}
		}

		public string GridNewLinesPosition
		{
			get { return m_GridNewLinesPosition; }
			set
			{
				m_GridNewLinesPosition = value;
				m_IsGridNewLinesPositionDefault = false;
			}
		}

		public string RectangleControlType
		{
			get { return m_RectangleControlType; }
			set
			{
				m_RectangleControlType = value;
				m_IsRectangleControlTypeDefault = false;
			}
		}

		public string SDRectangleControlType
		{
			get { return m_SDRectangleControlType; }
			set
			{
				m_SDRectangleControlType = value;
				m_IsSDRectangleControlTypeDefault = false;
			}
		}

		public string BorderProgrammingStyle
		{
			get { return m_BorderProgrammingStyle; }
			set
			{
				m_BorderProgrammingStyle = value;
				m_IsBorderProgrammingStyleDefault = false;
			}
		}

		public bool WrappableImages
		{
			get { return m_WrappableImages; }
			set
			{
				m_WrappableImages = value;
				m_IsWrappableImagesDefault = false;
			}
		}

		public string VarCharDisplayBehaviour
		{
			get { return m_VarCharDisplayBehaviour; }
			set
			{
				m_VarCharDisplayBehaviour = value;
				m_IsVarCharDisplayBehaviourDefault = false;
			}
		}

		/// <summary>
		/// The setter is internal; LoadFrom and SaveTo update it to the last element used.
		/// </summary>
		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}

		/// <summary>
		/// Refills this object from a "Form" element. It checks the type, resets with Initialize,
		/// then reads each attribute's value and whether the element still holds it as default. A
		/// setting left at its default in the element stays flagged, so a later SaveTo leaves it
		/// unwritten. Any other element type throws PatternInstanceException.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "Form")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'",
					this.GetType().FullName, "Form"));

			// Resetting before reading gives ElementName and all flags a fresh start; each pair of
			// lines below then overwrites one value and its flag.
			Initialize();
			m_ElementName = element.Name;
            m_OrderPosition = element.Attributes.GetPropertyValue<string>("OrderPosition");
            m_IsOrderPositionDefault = element.Attributes.IsPropertyDefault("OrderPosition");
            // The key is "showProgramName", with a lower-case first letter, although the property
            // is ShowProgramName. SaveTo uses the same key, so a load and save of the same element
            // stay consistent.
            m_ShowProgramName = element.Attributes.GetPropertyValue<bool>("showProgramName");
            m_IsShowProgramNameDefault = element.Attributes.IsPropertyDefault("showProgramName");
            m_CategoryColumnsDependant = element.Attributes.GetPropertyValue<bool>("CategoryColumnsDependant");
            m_IsCategoryColumnsDependantDefault = element.Attributes.IsPropertyDefault("CategoryColumnsDependant");
            m_GenerateCloseActionOnPopup = element.Attributes.GetPropertyValue<bool>("GenerateCloseActionOnPopup");
            m_IsGenerateCloseActionOnPopupDefault = element.Attributes.IsPropertyDefault("GenerateCloseActionOnPopup");
            m_RefreshActionPosition = element.Attributes.GetPropertyValue<string>("RefreshActionPosition");
            m_IsRefreshActionPositionDefault = element.Attributes.IsPropertyDefault("RefreshActionPosition");
            m_DescriptionPosition = element.Attributes.GetPropertyValue<string>("DescriptionPosition");
            m_IsDescriptionPositionDefault = element.Attributes.IsPropertyDefault("DescriptionPosition");
            m_ComboActionsDescriptionPosition = element.Attributes.GetPropertyValue<string>("ComboActionsDescriptionPosition");
            m_IsComboActionsDescriptionPositionDefault = element.Attributes.IsPropertyDefault("ComboActionsDescriptionPosition");
            m_GridNewLinesPosition = element.Attributes.GetPropertyValue<string>("GridNewLinesPosition");
            m_IsGridNewLinesPositionDefault = element.Attributes.IsPropertyDefault("GridNewLinesPosition");
            m_RectangleControlType = element.Attributes.GetPropertyValue<string>("RectangleControlType");
            m_IsRectangleControlTypeDefault = element.Attributes.IsPropertyDefault("RectangleControlType");
            m_SDRectangleControlType = element.Attributes.GetPropertyValue<string>("SDRectangleControlType");
            m_IsSDRectangleControlTypeDefault = element.Attributes.IsPropertyDefault("SDRectangleControlType");
            m_BorderProgrammingStyle = element.Attributes.GetPropertyValue<string>("BorderProgrammingStyle");
            m_IsBorderProgrammingStyleDefault = element.Attributes.IsPropertyDefault("BorderProgrammingStyle");
            m_WrappableImages = element.Attributes.GetPropertyValue<bool>("WrappableImages");
            m_IsWrappableImagesDefault = element.Attributes.IsPropertyDefault("WrappableImages");
            m_VarCharDisplayBehaviour = element.Attributes.GetPropertyValue<string>("VarCharDisplayBehaviour");
            m_IsVarCharDisplayBehaviourDefault = element.Attributes.IsPropertyDefault("VarCharDisplayBehaviour");
			
		}

		/// <summary>
		/// Writes this object into a "Form" element. It calls Initialize on the element, raises the
		/// serializing marker, writes each changed setting through SaveAttribute, records the
		/// element's path, then clears the marker. Settings still flagged as default are not
		/// written, so the element keeps its own default for them.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "Form")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'",
					this.GetType().FullName, "Form"));

			element.Initialize();
			// The marker is set silently before the writes below and reset silently at the end of
			// the method, so it is present only while attributes are being written.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			SaveAttribute(element, "OrderPosition", m_OrderPosition, m_IsOrderPositionDefault);
			SaveAttribute(element, "showProgramName", m_ShowProgramName, m_IsShowProgramNameDefault);
			SaveAttribute(element, "CategoryColumnsDependant", m_CategoryColumnsDependant, m_IsCategoryColumnsDependantDefault);
			SaveAttribute(element, "GenerateCloseActionOnPopup", m_GenerateCloseActionOnPopup, m_IsGenerateCloseActionOnPopupDefault);
			SaveAttribute(element, "RefreshActionPosition", m_RefreshActionPosition, m_IsRefreshActionPositionDefault);
			SaveAttribute(element, "DescriptionPosition", m_DescriptionPosition, m_IsDescriptionPositionDefault);
			SaveAttribute(element, "ComboActionsDescriptionPosition", m_ComboActionsDescriptionPosition, m_IsComboActionsDescriptionPositionDefault);
			SaveAttribute(element, "GridNewLinesPosition", m_GridNewLinesPosition, m_IsGridNewLinesPositionDefault);
			SaveAttribute(element, "RectangleControlType", m_RectangleControlType, m_IsRectangleControlTypeDefault);
			SaveAttribute(element, "SDRectangleControlType", m_SDRectangleControlType, m_IsSDRectangleControlTypeDefault);
			SaveAttribute(element, "BorderProgrammingStyle", m_BorderProgrammingStyle, m_IsBorderProgrammingStyleDefault);
			SaveAttribute(element, "WrappableImages", m_WrappableImages, m_IsWrappableImagesDefault);
			SaveAttribute(element, "VarCharDisplayBehaviour", m_VarCharDisplayBehaviour, m_IsVarCharDisplayBehaviourDefault);

			
			// Recorded after the writes, so the object refers to the element it was just saved to.
			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Writes one attribute only when it was changed from its default and is not null. For
		/// example, after Initialize ShowProgramName is true and flagged as default, so nothing is
		/// written. After ShowProgramName = false the flag is false, and "showProgramName" receives
		/// false.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
				element.Attributes[attName] = attValue;
		}

		/// <summary>
		/// Copies every setting through the public setters, so all default flags in the copy are
		/// false and its SaveTo writes every non-null value. Parent, InternalPath and ElementName
		/// are not copied; ElementName stays "&lt;Unknown&gt;".
		/// </summary>
		public SettingsFormElement Clone()
		{
			return new SettingsFormElement
			{
				OrderPosition = this.OrderPosition,
				ShowProgramName = this.ShowProgramName,
				CategoryColumnsDependant = this.CategoryColumnsDependant,
				GenerateCloseActionOnPopup = this.GenerateCloseActionOnPopup,
				RefreshActionPosition = this.RefreshActionPosition,
				DescriptionPosition = this.DescriptionPosition,
				ComboActionsDescriptionPosition = this.ComboActionsDescriptionPosition,
				GridNewLinesPosition = this.GridNewLinesPosition,
				RectangleControlType = this.RectangleControlType,
				SDRectangleControlType = this.SDRectangleControlType,
				BorderProgrammingStyle = this.BorderProgrammingStyle,
				WrappableImages = this.WrappableImages,
				VarCharDisplayBehaviour = this.VarCharDisplayBehaviour
			};
		}

		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// End of a path lookup. An empty path returns this object. Any remaining entry throws
		/// PatternInstanceException naming that entry, since this element has no children. The list
		/// is not modified.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
				return this;
			string element = path[0];

			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", element, this.GetType()));
		}
		#endregion

		#region Object Members
		/// <summary>
		/// Returns the fixed type name "Form", whatever ElementName holds.
		/// </summary>
		public override string ToString()
		{
			return "Form";
		}
		#endregion
	}
}
