/*
 * Holds the Smart Devices theme class names for a work-with pattern's settings as a set of string
 * properties, each paired with a flag that records whether it still carries its default. Values
 * start from the defaults written in the field initializers and in Initialize. LoadFrom replaces
 * them from a pattern instance element of type "SDThemeClasses", and SaveTo writes back only
 * properties whose flag is cleared and whose value is non-null. Public setters clear the matching
 * flag, so any assignment, even of the default text, makes the value count as explicit. The owning
 * settings object must assign Parent before Settings is read, and InternalPath is refreshed on
 * both load and save.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Artech.Architecture.Common.Objects;
using Artech.Udm.Framework;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Architecture.UI.Framework.Services;
using Artech.Common.Framework.Commands;
using Artech.Common.Helpers;
using Artech.Common.Properties;

namespace SyriVia.Patterns.PXWorkWith
{
	/// <summary>
	/// Implements IPXWorkWithSettingsElement, so the owning settings tree can treat it like any
	/// other element: cloning it, reading its parent and reaching it by path through GetElement.
	/// </summary>
	public class SettingsSDThemeClassesElement : IPXWorkWithSettingsElement
	{
		#region Fields

		/// <summary>
		/// Name taken from the loaded element. It stays "&lt;Unknown&gt;" until LoadFrom runs, and
		/// Clone does not copy it.
		/// </summary>
		protected string m_ElementName = "<Unknown>";
	    /// <summary>
	    /// Each setting is a value field followed by an Is...Default flag. The flag starts true, is
	    /// cleared by the property setter or set from the element on load, and SaveAttribute checks
	    /// it to decide whether to persist the value.
	    /// </summary>
	    private string m_Button = null;
	    private bool m_IsButtonDefault = true;
	    private string m_Image = null;
	    private bool m_IsImageDefault = true;
	    private string m_Label = null;
	    private bool m_IsLabelDefault = true;
	    private string m_GridLabel = null;
	    private bool m_IsGridLabelDefault = true;
	    /// <summary>
	    /// Button, Image, Label, GridLabel and Grid default to null; this and the remaining
	    /// settings default to class-name strings. These initial values must match the ones
	    /// Initialize assigns, because LoadFrom runs Initialize and a fresh instance relies on
	    /// both.
	    /// </summary>
	    private string m_TabLabel = "TabLabel";
	    private bool m_IsTabLabelDefault = true;
	    private string m_Grid = null;
	    private bool m_IsGridDefault = true;
	    private string m_Attribute = "Attribute";
	    private bool m_IsAttributeDefault = true;
	    private string m_GridAttribute = "Attribute.Grid";
	    private bool m_IsGridAttributeDefault = true;
	    private string m_TabAttribute = "Attribute.Tab";
	    private bool m_IsTabAttributeDefault = true;
	    private string m_MemoAttribute = "Attribute.Memo";
	    private bool m_IsMemoAttributeDefault = true;
	    /// <summary>
	    /// GridMemoAttribute defaults to the same text as GridAttribute, and the three RadioButton
	    /// variants repeat the Attribute defaults. They are still separate fields, so setting one
	    /// leaves the other and its flag unchanged.
	    /// </summary>
	    private string m_GridMemoAttribute = "Attribute.Grid";
	    private bool m_IsGridMemoAttributeDefault = true;
	    private string m_TabMemoAttribute = "Attribute.Memo.Tab";
	    private bool m_IsTabMemoAttributeDefault = true;
	    private string m_CheckBox = "Attribute.CheckBox";
	    private bool m_IsCheckBoxDefault = true;
	    private string m_GridCheckBox = "Attribute.CheckBox.Grid";
	    private bool m_IsGridCheckBoxDefault = true;
	    private string m_TabCheckBox = "Attribute.CheckBox.Tab";
	    private bool m_IsTabCheckBoxDefault = true;
	    private string m_RadioButton = "Attribute";
	    private bool m_IsRadioButtonDefault = true;
	    private string m_GridRadioButton = "Attribute.Grid";
	    private bool m_IsGridRadioButtonDefault = true;
	    private string m_TabRadioButton = "Attribute.Tab";
	    private bool m_IsTabRadioButtonDefault = true;
	    private string m_DataCategoryText = "data_category_text";
	    private bool m_IsDataCategoryTextDefault = true;
	    private string m_GridDataCategoryText = "data_category_text";
	    private bool m_IsGridDataCategoryTextDefault = true;
	    private string m_TabDataCategoryText = "TabCategoryText";
	    private bool m_IsTabDataCategoryTextDefault = true;
	    /// <summary>
	    /// Rectangle, Group and GridGroup all default to "Group", each with its own flag.
	    /// </summary>
	    private string m_Rectangle = "Group";
	    private bool m_IsRectangleDefault = true;
	    private string m_Group = "Group";
	    private bool m_IsGroupDefault = true;
	    private string m_GridGroup = "Group";
	    private bool m_IsGridGroupDefault = true;
	    private string m_TabGroup = "TabGroup";
	    private bool m_IsTabGroupDefault = true;
	    private string m_GridTitleTable = "Table.GridTitleTable";
	    private bool m_IsGridTitleTableDefault = true;
	    private string m_GridTitleText = "TextBlock.GridTitleText";
	    private bool m_IsGridTitleTextDefault = true;
		/// <summary>
		/// Owning settings object. It is assigned only through the internal Parent setter;
		/// Initialize does not reset it and Clone does not copy it.
		/// </summary>
		private PXWorkWithSettings m_Parent;
		/// <summary>
		/// Copied from the element's InternalPath by LoadFrom and SaveTo. It is null until one of
		/// them runs, and Initialize leaves it untouched.
		/// </summary>
		private string m_InternalPath = null;

		#endregion

		#region Constructors

		public SettingsSDThemeClassesElement()
		{
			// Initialize repeats the field initializers, so a new instance starts with every
			// default flag true.
			this.Initialize();
		}

		/// <summary>
		/// Restores the element name, every setting and every default flag to their initial values,
		/// leaving Parent and InternalPath as they are. It is public, so callers can reset the
		/// element, and LoadFrom calls it before overwriting each field from the element.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
	        m_Button = null;
	        m_IsButtonDefault = true;
	        m_Image = null;
	        m_IsImageDefault = true;
	        m_Label = null;
	        m_IsLabelDefault = true;
	        m_GridLabel = null;
	        m_IsGridLabelDefault = true;
	        m_TabLabel = "TabLabel";
	        m_IsTabLabelDefault = true;
	        m_Grid = null;
	        m_IsGridDefault = true;
	        m_Attribute = "Attribute";
	        m_IsAttributeDefault = true;
	        m_GridAttribute = "Attribute.Grid";
	        m_IsGridAttributeDefault = true;
	        m_TabAttribute = "Attribute.Tab";
	        m_IsTabAttributeDefault = true;
	        m_MemoAttribute = "Attribute.Memo";
	        m_IsMemoAttributeDefault = true;
	        m_GridMemoAttribute = "Attribute.Grid";
	        m_IsGridMemoAttributeDefault = true;
	        m_TabMemoAttribute = "Attribute.Memo.Tab";
	        m_IsTabMemoAttributeDefault = true;
	        m_CheckBox = "Attribute.CheckBox";
	        m_IsCheckBoxDefault = true;
	        m_GridCheckBox = "Attribute.CheckBox.Grid";
	        m_IsGridCheckBoxDefault = true;
	        m_TabCheckBox = "Attribute.CheckBox.Tab";
	        m_IsTabCheckBoxDefault = true;
	        m_RadioButton = "Attribute";
	        m_IsRadioButtonDefault = true;
	        m_GridRadioButton = "Attribute.Grid";
	        m_IsGridRadioButtonDefault = true;
	        m_TabRadioButton = "Attribute.Tab";
	        m_IsTabRadioButtonDefault = true;
	        m_DataCategoryText = "data_category_text";
	        m_IsDataCategoryTextDefault = true;
	        m_GridDataCategoryText = "data_category_text";
	        m_IsGridDataCategoryTextDefault = true;
	        m_TabDataCategoryText = "TabCategoryText";
	        m_IsTabDataCategoryTextDefault = true;
	        m_Rectangle = "Group";
	        m_IsRectangleDefault = true;
	        m_Group = "Group";
	        m_IsGroupDefault = true;
	        m_GridGroup = "Group";
	        m_IsGridGroupDefault = true;
	        m_TabGroup = "TabGroup";
	        m_IsTabGroupDefault = true;
	        m_GridTitleTable = "Table.GridTitleTable";
	        m_IsGridTitleTableDefault = true;
	        m_GridTitleText = "TextBlock.GridTitleText";
	        m_IsGridTitleTextDefault = true;
		}

		#endregion


		#region Properties

	    /// <summary>
	    /// Resolves the settings root through the parent's own Settings property instead of
	    /// returning m_Parent. Parent must be assigned first, since the cast and the call are made
	    /// on m_Parent directly.
	    /// </summary>
	    public PXWorkWithSettings Settings 
		{
			get
			{
				return ((IPXWorkWithSettingsElement)Parent).Settings;
			}
		}

	    public PXWorkWithSettings Parent 
		{
			get
			{
				return m_Parent;
			}
			// Internal, so only code in this assembly can attach the element to its owner.
			internal set
			{
				m_Parent = value;
			}
		}

		/// <summary>
		/// Explicit implementation that exposes the same parent under the interface type. The
		/// implicit return conversion requires PXWorkWithSettings to implement
		/// IPXWorkWithSettingsElement.
		/// </summary>
		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Parent 
		{
			get
			{
				return this.Parent;
			}
		}

		/// <summary>
		/// Readable only inside the assembly and set only by LoadFrom.
		/// </summary>
		internal string ElementName 
		{
			get
			{
				return m_ElementName;
			}
		}

	    /// <summary>
	    /// Every setting below follows this pattern: storing a value also clears its default flag,
	    /// so SaveTo persists it even when it equals the default. For example, TabLabel =
	    /// "TabLabel" still writes TabLabel on save. Assigning null clears the flag as well, but
	    /// SaveAttribute skips null values.
	    /// </summary>
	    public string Button
	    {
	        get
	        {
	            return m_Button;
	        }
	        set
	        {
	            m_Button = value;
	            m_IsButtonDefault = false;
	        }
	    }
	    public string Image
	    {
	        get
	        {
	            return m_Image;
	        }
	        set
	        {
	            m_Image = value;
	            m_IsImageDefault = false;
	        }
	    }
	    public string Label
	    {
	        get
	        {
	            return m_Label;
	        }
	        set
	        {
	            m_Label = value;
	            m_IsLabelDefault = false;
	        }
	    }
	    public string GridLabel
	    {
	        get
	        {
	            return m_GridLabel;
	        }
	        set
	        {
	            m_GridLabel = value;
	            m_IsGridLabelDefault = false;
	        }
	    }
	    public string TabLabel
	    {
	        get
	        {
	            return m_TabLabel;
	        }
	        set
	        {
	            m_TabLabel = value;
	            m_IsTabLabelDefault = false;
	        }
	    }
	    public string Grid
	    {
	        get
	        {
	            return m_Grid;
	        }
	        set
	        {
	            m_Grid = value;
	            m_IsGridDefault = false;
	        }
	    }
	    public string Attribute
	    {
	        get
	        {
	            return m_Attribute;
	        }
	        set
	        {
	            m_Attribute = value;
	            m_IsAttributeDefault = false;
	        }
	    }
	    public string GridAttribute
	    {
	        get
	        {
	            return m_GridAttribute;
	        }
	        set
	        {
	            m_GridAttribute = value;
	            m_IsGridAttributeDefault = false;
	        }
	    }
	    public string TabAttribute
	    {
	        get
	        {
	            return m_TabAttribute;
	        }
	        set
	        {
	            m_TabAttribute = value;
	            m_IsTabAttributeDefault = false;
	        }
	    }
	    public string MemoAttribute
	    {
	        get
	        {
	            return m_MemoAttribute;
	        }
	        set
	        {
	            m_MemoAttribute = value;
	            m_IsMemoAttributeDefault = false;
	        }
	    }
	    public string GridMemoAttribute
	    {
	        get
	        {
	            return m_GridMemoAttribute;
	        }
	        set
	        {
	            m_GridMemoAttribute = value;
	            m_IsGridMemoAttributeDefault = false;
	        }
	    }
	    public string TabMemoAttribute
	    {
	        get
	        {
	            return m_TabMemoAttribute;
	        }
	        set
	        {
	            m_TabMemoAttribute = value;
	            m_IsTabMemoAttributeDefault = false;
	        }
	    }
	    public string CheckBox
	    {
	        get
	        {
	            return m_CheckBox;
	        }
	        set
	        {
	            m_CheckBox = value;
	            m_IsCheckBoxDefault = false;
	        }
	    }
	    public string GridCheckBox
	    {
	        get
	        {
	            return m_GridCheckBox;
	        }
	        set
	        {
	            m_GridCheckBox = value;
	            m_IsGridCheckBoxDefault = false;
	        }
	    }
	    public string TabCheckBox
	    {
	        get
	        {
	            return m_TabCheckBox;
	        }
	        set
	        {
	            m_TabCheckBox = value;
	            m_IsTabCheckBoxDefault = false;
	        }
	    }
	    public string RadioButton
	    {
	        get
	        {
	            return m_RadioButton;
	        }
	        set
	        {
	            m_RadioButton = value;
	            m_IsRadioButtonDefault = false;
	        }
	    }
	    public string GridRadioButton
	    {
	        get
	        {
	            return m_GridRadioButton;
	        }
	        set
	        {
	            m_GridRadioButton = value;
	            m_IsGridRadioButtonDefault = false;
	        }
	    }
	    public string TabRadioButton
	    {
	        get
	        {
	            return m_TabRadioButton;
	        }
	        set
	        {
	            m_TabRadioButton = value;
	            m_IsTabRadioButtonDefault = false;
	        }
	    }
	    public string DataCategoryText
	    {
	        get
	        {
	            return m_DataCategoryText;
	        }
	        set
	        {
	            m_DataCategoryText = value;
	            m_IsDataCategoryTextDefault = false;
	        }
	    }
	    public string GridDataCategoryText
	    {
	        get
	        {
	            return m_GridDataCategoryText;
	        }
	        set
	        {
	            m_GridDataCategoryText = value;
	            m_IsGridDataCategoryTextDefault = false;
	        }
	    }
	    public string TabDataCategoryText
	    {
	        get
	        {
	            return m_TabDataCategoryText;
	        }
	        set
	        {
	            m_TabDataCategoryText = value;
	            m_IsTabDataCategoryTextDefault = false;
	        }
	    }
	    public string Rectangle
	    {
	        get
	        {
	            return m_Rectangle;
	        }
	        set
	        {
	            m_Rectangle = value;
	            m_IsRectangleDefault = false;
	        }
	    }
	    public string Group
	    {
	        get
	        {
	            return m_Group;
	        }
	        set
	        {
	            m_Group = value;
	            m_IsGroupDefault = false;
	        }
	    }
	    public string GridGroup
	    {
	        get
	        {
	            return m_GridGroup;
	        }
	        set
	        {
	            m_GridGroup = value;
	            m_IsGridGroupDefault = false;
	        }
	    }
	    public string TabGroup
	    {
	        get
	        {
	            return m_TabGroup;
	        }
	        set
	        {
	            m_TabGroup = value;
	            m_IsTabGroupDefault = false;
	        }
	    }
	    public string GridTitleTable
	    {
	        get
	        {
	            return m_GridTitleTable;
	        }
	        set
	        {
	            m_GridTitleTable = value;
	            m_IsGridTitleTableDefault = false;
	        }
	    }
	    public string GridTitleText
	    {
	        get
	        {
	            return m_GridTitleText;
	        }
	        set
	        {
	            m_GridTitleText = value;
	            m_IsGridTitleTextDefault = false;
	        }
	    }
		/// <summary>
		/// Path of the pattern instance element this object was last loaded from or saved to.
		/// LoadFrom sets it before its type check, and SaveTo sets it after writing the attributes.
		/// </summary>
		public string InternalPath
		{
			get
			{
				return m_InternalPath;
			}
			internal set
			{
				m_InternalPath = value;
			}
		}

		#endregion


		#region Load/Save

		/// <summary>
		/// Replaces this object's state with the values stored in a pattern instance element. It
		/// throws ArgumentNullException for null and PatternInstanceException unless element.Type
		/// is "SDThemeClasses". InternalPath is assigned before the type check, so an element
		/// rejected for its type still leaves its path here.
		/// </summary>
		internal void LoadFrom(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			InternalPath = element.InternalPath;
			if (element.Type != "SDThemeClasses")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "SDThemeClasses"));
			}
			// Reset runs only after both checks pass, so a rejected element leaves the other
			// values as they were; the pairs below then overwrite each value and its flag.
			Initialize();

			m_ElementName = element.Name;
			// Each value is read with GetPropertyValue and its flag with IsPropertyDefault. A
			// property the element left at its default therefore reloads with the flag true, and
			// SaveTo will not write it back.
			m_Button = element.Attributes.GetPropertyValue<string>("Button");
			m_IsButtonDefault = element.Attributes.IsPropertyDefault("Button");
			m_Image = element.Attributes.GetPropertyValue<string>("Image");
			m_IsImageDefault = element.Attributes.IsPropertyDefault("Image");
			m_Label = element.Attributes.GetPropertyValue<string>("Label");
			m_IsLabelDefault = element.Attributes.IsPropertyDefault("Label");
			m_GridLabel = element.Attributes.GetPropertyValue<string>("GridLabel");
			m_IsGridLabelDefault = element.Attributes.IsPropertyDefault("GridLabel");
			m_TabLabel = element.Attributes.GetPropertyValue<string>("TabLabel");
			m_IsTabLabelDefault = element.Attributes.IsPropertyDefault("TabLabel");
			m_Grid = element.Attributes.GetPropertyValue<string>("Grid");
			m_IsGridDefault = element.Attributes.IsPropertyDefault("Grid");
			m_Attribute = element.Attributes.GetPropertyValue<string>("Attribute");
			m_IsAttributeDefault = element.Attributes.IsPropertyDefault("Attribute");
			m_GridAttribute = element.Attributes.GetPropertyValue<string>("GridAttribute");
			m_IsGridAttributeDefault = element.Attributes.IsPropertyDefault("GridAttribute");
			m_TabAttribute = element.Attributes.GetPropertyValue<string>("TabAttribute");
			m_IsTabAttributeDefault = element.Attributes.IsPropertyDefault("TabAttribute");
			m_MemoAttribute = element.Attributes.GetPropertyValue<string>("MemoAttribute");
			m_IsMemoAttributeDefault = element.Attributes.IsPropertyDefault("MemoAttribute");
			m_GridMemoAttribute = element.Attributes.GetPropertyValue<string>("GridMemoAttribute");
			m_IsGridMemoAttributeDefault = element.Attributes.IsPropertyDefault("GridMemoAttribute");
			m_TabMemoAttribute = element.Attributes.GetPropertyValue<string>("TabMemoAttribute");
			m_IsTabMemoAttributeDefault = element.Attributes.IsPropertyDefault("TabMemoAttribute");
			m_CheckBox = element.Attributes.GetPropertyValue<string>("CheckBox");
			m_IsCheckBoxDefault = element.Attributes.IsPropertyDefault("CheckBox");
			m_GridCheckBox = element.Attributes.GetPropertyValue<string>("GridCheckBox");
			m_IsGridCheckBoxDefault = element.Attributes.IsPropertyDefault("GridCheckBox");
			m_TabCheckBox = element.Attributes.GetPropertyValue<string>("TabCheckBox");
			m_IsTabCheckBoxDefault = element.Attributes.IsPropertyDefault("TabCheckBox");
			m_RadioButton = element.Attributes.GetPropertyValue<string>("RadioButton");
			m_IsRadioButtonDefault = element.Attributes.IsPropertyDefault("RadioButton");
			m_GridRadioButton = element.Attributes.GetPropertyValue<string>("GridRadioButton");
			m_IsGridRadioButtonDefault = element.Attributes.IsPropertyDefault("GridRadioButton");
			m_TabRadioButton = element.Attributes.GetPropertyValue<string>("TabRadioButton");
			m_IsTabRadioButtonDefault = element.Attributes.IsPropertyDefault("TabRadioButton");
			m_DataCategoryText = element.Attributes.GetPropertyValue<string>("DataCategoryText");
			m_IsDataCategoryTextDefault = element.Attributes.IsPropertyDefault("DataCategoryText");
			m_GridDataCategoryText = element.Attributes.GetPropertyValue<string>("GridDataCategoryText");
			m_IsGridDataCategoryTextDefault = element.Attributes.IsPropertyDefault("GridDataCategoryText");
			m_TabDataCategoryText = element.Attributes.GetPropertyValue<string>("TabDataCategoryText");
			m_IsTabDataCategoryTextDefault = element.Attributes.IsPropertyDefault("TabDataCategoryText");
			m_Rectangle = element.Attributes.GetPropertyValue<string>("Rectangle");
			m_IsRectangleDefault = element.Attributes.IsPropertyDefault("Rectangle");
			m_Group = element.Attributes.GetPropertyValue<string>("Group");
			m_IsGroupDefault = element.Attributes.IsPropertyDefault("Group");
			m_GridGroup = element.Attributes.GetPropertyValue<string>("GridGroup");
			m_IsGridGroupDefault = element.Attributes.IsPropertyDefault("GridGroup");
			m_TabGroup = element.Attributes.GetPropertyValue<string>("TabGroup");
			m_IsTabGroupDefault = element.Attributes.IsPropertyDefault("TabGroup");
			m_GridTitleTable = element.Attributes.GetPropertyValue<string>("GridTitleTable");
			m_IsGridTitleTableDefault = element.Attributes.IsPropertyDefault("GridTitleTable");
			m_GridTitleText = element.Attributes.GetPropertyValue<string>("GridTitleText");
			m_IsGridTitleTextDefault = element.Attributes.IsPropertyDefault("GridTitleText");
		}

		/// <summary>
		/// Writes the explicitly set, non-null settings into a pattern instance element, after the
		/// same null and type checks as LoadFrom. element.Initialize() runs before any attribute is
		/// assigned here.
		/// </summary>
		internal void SaveTo(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "SDThemeClasses")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "SDThemeClasses"));
			}
			element.Initialize();

			// Silently sets PatternInstanceElementIsSerializing to true before the writes and
			// silently resets it after them, so every SaveAttribute call happens while it is set.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			SaveAttribute(element, "Button", m_Button, m_IsButtonDefault);
			SaveAttribute(element, "Image", m_Image, m_IsImageDefault);
			SaveAttribute(element, "Label", m_Label, m_IsLabelDefault);
			SaveAttribute(element, "GridLabel", m_GridLabel, m_IsGridLabelDefault);
			SaveAttribute(element, "TabLabel", m_TabLabel, m_IsTabLabelDefault);
			SaveAttribute(element, "Grid", m_Grid, m_IsGridDefault);
			SaveAttribute(element, "Attribute", m_Attribute, m_IsAttributeDefault);
			SaveAttribute(element, "GridAttribute", m_GridAttribute, m_IsGridAttributeDefault);
			SaveAttribute(element, "TabAttribute", m_TabAttribute, m_IsTabAttributeDefault);
			SaveAttribute(element, "MemoAttribute", m_MemoAttribute, m_IsMemoAttributeDefault);
			SaveAttribute(element, "GridMemoAttribute", m_GridMemoAttribute, m_IsGridMemoAttributeDefault);
			SaveAttribute(element, "TabMemoAttribute", m_TabMemoAttribute, m_IsTabMemoAttributeDefault);
			SaveAttribute(element, "CheckBox", m_CheckBox, m_IsCheckBoxDefault);
			SaveAttribute(element, "GridCheckBox", m_GridCheckBox, m_IsGridCheckBoxDefault);
			SaveAttribute(element, "TabCheckBox", m_TabCheckBox, m_IsTabCheckBoxDefault);
			SaveAttribute(element, "RadioButton", m_RadioButton, m_IsRadioButtonDefault);
			SaveAttribute(element, "GridRadioButton", m_GridRadioButton, m_IsGridRadioButtonDefault);
			SaveAttribute(element, "TabRadioButton", m_TabRadioButton, m_IsTabRadioButtonDefault);
			SaveAttribute(element, "DataCategoryText", m_DataCategoryText, m_IsDataCategoryTextDefault);
			SaveAttribute(element, "GridDataCategoryText", m_GridDataCategoryText, m_IsGridDataCategoryTextDefault);
			SaveAttribute(element, "TabDataCategoryText", m_TabDataCategoryText, m_IsTabDataCategoryTextDefault);
			SaveAttribute(element, "Rectangle", m_Rectangle, m_IsRectangleDefault);
			SaveAttribute(element, "Group", m_Group, m_IsGroupDefault);
			SaveAttribute(element, "GridGroup", m_GridGroup, m_IsGridGroupDefault);
			SaveAttribute(element, "TabGroup", m_TabGroup, m_IsTabGroupDefault);
			SaveAttribute(element, "GridTitleTable", m_GridTitleTable, m_IsGridTitleTableDefault);
			SaveAttribute(element, "GridTitleText", m_GridTitleText, m_IsGridTitleTextDefault);

			// The path is read back from the element only after all the writes.
			InternalPath = element.InternalPath;

			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Assigns the attribute only when the flag is false and the value is non-null; otherwise
		/// nothing is written for attName. Example: on a fresh instance m_IsTabLabelDefault is
		/// true, so TabLabel is skipped. After TabLabel = "Tab2" it is written as "Tab2". After
		/// Button = null nothing is written, even though the flag is false.
		/// </summary>
		private void SaveAttribute(Artech.Packages.Patterns.Objects.PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if ((!isAttDefault) && (attValue!=null))
			{
				element.Attributes[attName] = attValue;
			}
		}

		#endregion


		#region Clone

		/// <summary>
		/// Copies all the settings through the public setters, so every default flag in the copy
		/// ends up false, even for settings still at their defaults in the source. Saving the copy
		/// then writes each non-null value explicitly. Element name, Parent and InternalPath are
		/// not copied, so the copy has "&lt;Unknown&gt;" and two nulls.
		/// </summary>
		public SettingsSDThemeClassesElement Clone()
		{
			return new SettingsSDThemeClassesElement
			{
			    Button = this.Button,
			    Image = this.Image,
			    Label = this.Label,
			    GridLabel = this.GridLabel,
			    TabLabel = this.TabLabel,
			    Grid = this.Grid,
			    Attribute = this.Attribute,
			    GridAttribute = this.GridAttribute,
			    TabAttribute = this.TabAttribute,
			    MemoAttribute = this.MemoAttribute,
			    GridMemoAttribute = this.GridMemoAttribute,
			    TabMemoAttribute = this.TabMemoAttribute,
			    CheckBox = this.CheckBox,
			    GridCheckBox = this.GridCheckBox,
			    TabCheckBox = this.TabCheckBox,
			    RadioButton = this.RadioButton,
			    GridRadioButton = this.GridRadioButton,
			    TabRadioButton = this.TabRadioButton,
			    DataCategoryText = this.DataCategoryText,
			    GridDataCategoryText = this.GridDataCategoryText,
			    TabDataCategoryText = this.TabDataCategoryText,
			    Rectangle = this.Rectangle,
			    Group = this.Group,
			    GridGroup = this.GridGroup,
			    TabGroup = this.TabGroup,
			    GridTitleTable = this.GridTitleTable,
			    GridTitleText = this.GridTitleText,
			};
		}

		/// <summary>
		/// Interface form that returns the typed clone, with the same flag behaviour.
		/// </summary>
		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Clone()
		{
			return this.Clone();
		}

		#endregion


		#region Internal Methods

		/// <summary>
		/// Resolves a list of child names below this element, where an empty list means this
		/// element itself. The element has no child collections or elements, so any non-empty path
		/// throws PatternInstanceException naming its first segment; for example, ["Foo"] reports
		/// child 'Foo' not found.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}
			string name = path[0];
			// No Collections Or Elements Properties
			throw (new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", name, this.GetType())));
		}
		
		#endregion

		#region Overriden methods
		/// <summary>
		/// Fixed display text that does not depend on the stored values or the element name.
		/// </summary>
		public override string ToString()
		{
			return "Smart Devices Theme Classes";
		}
		#endregion

	}
}
