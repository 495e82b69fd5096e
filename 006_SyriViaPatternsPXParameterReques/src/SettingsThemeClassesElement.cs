/*
 * Holds one "ThemeClasses" settings node as a set of named string values plus one integer, each
 * paired with a flag that records whether it still holds its default. Initialize fills in the
 * defaults. LoadFrom copies values and flags out of a PatternInstanceElement, and SaveTo writes
 * back only the entries that are non-default and non-null, with a serializing marker set around
 * the writes. The public setters clear the matching default flag, and Clone copies values through
 * those setters. GetElement resolves path lookups, and because the node has no children, only an
 * empty path succeeds.
 */
namespace SyriVia.Patterns.PXParameterRequest
{ 
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Xml.Serialization;
	
	using Artech.Common.Helpers;
	using Artech.Common.Properties;
	using Artech.Genexus.Common.Types;
	using Artech.Packages.Patterns;
	using Artech.Packages.Patterns.Objects;
		
	
	



	/// <summary>
	/// A leaf settings element. Each setting lives in a private field with a matching
	/// m_Is...Default flag, and the two must change together: setters clear the flag, Initialize
	/// sets every flag to true, and LoadFrom takes each flag from the source element. SaveTo reads
	/// the flag to decide whether the value is persisted at all.
	/// </summary>
	public class SettingsThemeClassesElement : IPXParameterRequestSettingsElement
	{
		/// <summary>
		/// Display name of the node. It is "&lt;Unknown&gt;" after Initialize and is replaced by
		/// the source element's Name in LoadFrom. Only LoadFrom assigns a real name.
		/// </summary>
		protected string m_ElementName;
		private string m_Button;
		/// <summary>
		/// Every value field in this class has a default flag like this one. The flag is true while
		/// the value came from Initialize, or when the loaded element reported the property as
		/// default. When it is true, SaveTo skips the value.
		/// </summary>
		private bool m_IsButtonDefault;
		/// <summary>
		/// The only non-string setting. Because an int is never null, SaveTo writes it whenever its
		/// flag is false, including when the value is 0.
		/// </summary>
		private int m_BigButtonLength;
		private bool m_IsBigButtonLengthDefault;
		private string m_BigButton;
		private bool m_IsBigButtonDefault;
		private string m_ButtonsTable;
		private bool m_IsButtonsTableDefault;
		private string m_ButtonsCell;
		private bool m_IsButtonsCellDefault;
		private string m_Image;
		private bool m_IsImageDefault;
		private string m_Label;
		private bool m_IsLabelDefault;
		private string m_ViewTable;
		private bool m_IsViewTableDefault;
		private string m_MaximizedTable;
		private bool m_IsMaximizedTableDefault;
		private string m_Grid;
		private bool m_IsGridDefault;
		private string m_Attribute;
		private bool m_IsAttributeDefault;
		private string m_TabAttribute;
		private bool m_IsTabAttributeDefault;
		private string m_GridAttribute;
		private bool m_IsGridAttributeDefault;
		private string m_MemoAttribute;
		private bool m_IsMemoAttributeDefault;
		private string m_TabMemoAttribute;
		private bool m_IsTabMemoAttributeDefault;
		private string m_Prompt;
		private bool m_IsPromptDefault;
		private string m_Separator;
		private bool m_IsSeparatorDefault;
		private string m_PgmName;
		private bool m_IsPgmNameDefault;
		private string m_DataFormCellCategory;
		private bool m_IsDataFormCellCategoryDefault;
		private string m_DataCategoryText;
		private bool m_IsDataCategoryTextDefault;
		private string m_TabDataCategoryText;
		private bool m_IsTabDataCategoryTextDefault;
		private string m_DataFormCellLabel;
		private bool m_IsDataFormCellLabelDefault;
		private string m_DataFormCellAttribute;
		private bool m_IsDataFormCellAttributeDefault;
		private string m_TabLabel;
		private bool m_IsTabLabelDefault;
		private string m_CheckBox;
		private bool m_IsCheckBoxDefault;
		private string m_TabCheckBox;
		private bool m_IsTabCheckBoxDefault;
		private string m_GridCheckBox;
		private bool m_IsGridCheckBoxDefault;
		private string m_ComboBox;
		private bool m_IsComboBoxDefault;
		private string m_TabComboBox;
		private bool m_IsTabComboBoxDefault;
		private string m_GridComboBox;
		private bool m_IsGridComboBoxDefault;
		private string m_RadioButton;
		private bool m_IsRadioButtonDefault;
		private string m_TabRadioButton;
		private bool m_IsTabRadioButtonDefault;
		private string m_GridRadioButton;
		private bool m_IsGridRadioButtonDefault;
		private string m_Rectangle;
		private bool m_IsRectangleDefault;
		private string m_Group;
		private bool m_IsGroupDefault;
		private string m_GroupWithoutCaption;
		private bool m_IsGroupWithoutCaptionDefault;
		private string m_TabGroup;
		private bool m_IsTabGroupDefault;
		private string m_TabGroupWithoutCaption;
		private bool m_IsTabGroupWithoutCaptionDefault;
		private string m_ComboActionsLabel;
		private bool m_IsComboActionsLabelDefault;
		private string m_TabComboActionsLabel;
		private bool m_IsTabComboActionsLabelDefault;
		private string m_ComboActions;
		private bool m_IsComboActionsDefault;
		private string m_TabComboActions;
		private bool m_IsTabComboActionsDefault;

		/// <summary>
		/// Owning settings object. It is assigned only through the internal Parent setter, so
		/// outside code cannot reattach an element.
		/// </summary>
		private PXParameterRequestSettings m_Parent;

		// Internal properties
		private string m_InternalPath;


		/// <summary>
		/// A new instance starts in the same state Initialize produces, with every flag true and
		/// InternalPath unset.
		/// </summary>
		public SettingsThemeClassesElement()
		{
			this.Initialize();
		}

		/// <summary>
		/// Restores every value to its default and marks it as default. LoadFrom calls this before
		/// copying, so the defaults apply until the loaded values replace them. Some defaults are
		/// null and others are fixed class names. For example, Button starts null, while Rectangle
		/// starts as "Group".
		/// </summary>
		public void Initialize()
		{
			
			// Placeholder name used until LoadFrom supplies the element's real Name.
			m_ElementName = "<Unknown>";
			m_Button = null;
			m_IsButtonDefault = true;
			// Paired with a true flag, this 0 is never written by SaveTo unless the value is set
			// again or loaded as non-default.
			m_BigButtonLength = 0;
			m_IsBigButtonLengthDefault = true;
			m_BigButton = null;
			m_IsBigButtonDefault = true;
			m_ButtonsTable = null;
			m_IsButtonsTableDefault = true;
			m_ButtonsCell = null;
			m_IsButtonsCellDefault = true;
			m_Image = null;
			m_IsImageDefault = true;
			m_Label = null;
			m_IsLabelDefault = true;
			m_ViewTable = null;
			m_IsViewTableDefault = true;
			// Unlike the null defaults above, this one has a concrete value. A null default and a
			// non-null default behave the same in SaveTo, because both are skipped while the flag
			// is true.
			m_MaximizedTable = "MaximizedTable";
			m_IsMaximizedTableDefault = true;
			m_Grid = null;
			m_IsGridDefault = true;
			m_Attribute = "Attribute";
			m_IsAttributeDefault = true;
			m_TabAttribute = "TabAttribute";
			m_IsTabAttributeDefault = true;
			m_GridAttribute = "GridAttribute";
			m_IsGridAttributeDefault = true;
			m_MemoAttribute = "MemoAttribute";
			m_IsMemoAttributeDefault = true;
			m_TabMemoAttribute = "TabMemoAttribute";
			m_IsTabMemoAttributeDefault = true;
			m_Prompt = "Prompt";
			m_IsPromptDefault = true;
			m_Separator = null;
			m_IsSeparatorDefault = true;
			m_PgmName = null;
			m_IsPgmNameDefault = true;
			m_DataFormCellCategory = null;
			m_IsDataFormCellCategoryDefault = true;
			m_DataCategoryText = "data_category_text";
			m_IsDataCategoryTextDefault = true;
			m_TabDataCategoryText = "TabCategoryText";
			m_IsTabDataCategoryTextDefault = true;
			m_DataFormCellLabel = null;
			m_IsDataFormCellLabelDefault = true;
			m_DataFormCellAttribute = null;
			m_IsDataFormCellAttributeDefault = true;
			m_TabLabel = "TabLabel";
			m_IsTabLabelDefault = true;
			m_CheckBox = "CheckBox";
			m_IsCheckBoxDefault = true;
			m_TabCheckBox = "TabCheckBox";
			m_IsTabCheckBoxDefault = true;
			// Several defaults repeat another setting's value. GridCheckBox uses "CheckBox",
			// ComboBox and GridComboBox use "Attribute", and Rectangle, Group and
			// GroupWithoutCaption all use "Group". Changing one of these defaults does not change
			// the others.
			m_GridCheckBox = "CheckBox";
			m_IsGridCheckBoxDefault = true;
			m_ComboBox = "Attribute";
			m_IsComboBoxDefault = true;
			m_TabComboBox = "TabAttribute";
			m_IsTabComboBoxDefault = true;
			m_GridComboBox = "Attribute";
			m_IsGridComboBoxDefault = true;
			m_RadioButton = "RadioButton";
			m_IsRadioButtonDefault = true;
			m_TabRadioButton = "TabRadioButton";
			m_IsTabRadioButtonDefault = true;
			m_GridRadioButton = "RadioButton";
			m_IsGridRadioButtonDefault = true;
			m_Rectangle = "Group";
			m_IsRectangleDefault = true;
			m_Group = "Group";
			m_IsGroupDefault = true;
			m_GroupWithoutCaption = "Group";
			m_IsGroupWithoutCaptionDefault = true;
			m_TabGroup = "TabGroup";
			m_IsTabGroupDefault = true;
			m_TabGroupWithoutCaption = "TabGroup";
			m_IsTabGroupWithoutCaptionDefault = true;
			m_ComboActionsLabel = "Label";
			m_IsComboActionsLabelDefault = true;
			m_TabComboActionsLabel = "TabLabel";
			m_IsTabComboActionsLabelDefault = true;
			m_ComboActions = "Attribute";
			m_IsComboActionsDefault = true;
			m_TabComboActions = "TabAttribute";
			m_IsTabComboActionsDefault = true;
		}

		/// <summary>
		/// Walks one level up by casting Parent to the interface and reading its Settings. This
		/// requires Parent to have been set before the property is read.
		/// </summary>
		public PXParameterRequestSettings Settings
		{
			get { return ((IPXParameterRequestSettingsElement)this.Parent).Settings; }
		}

		/// <summary>
		/// Typed access to the owner. The setter is internal, so only code in this assembly
		/// attaches the element to a settings object.
		/// </summary>
		public PXParameterRequestSettings Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		/// <summary>
		/// Interface form of Parent. It returns the same owner as the typed property, widened to
		/// the interface type.
		/// </summary>
		IPXParameterRequestSettingsElement IPXParameterRequestSettingsElement.Parent
		{
			get { return this.Parent; }
		}

		/// <summary>
		/// Read-only outside LoadFrom and Initialize. It reports "&lt;Unknown&gt;" until a load has
		/// happened.
		/// </summary>
		internal string ElementName
		{
			get { return m_ElementName; }
		}

		/// <summary>
		/// Every setter below follows this pattern: it stores the value and clears the default
		/// flag, even when the new value equals the default or is null. Assigning "Btn" here makes
		/// SaveTo write Button="Btn". Assigning null clears the flag, but SaveAttribute still skips
		/// the entry because the value is null.
		/// </summary>
		public string Button
		{
			get { return m_Button; }
			set
			{
				m_Button = value;
				m_IsButtonDefault = false;
			}
		}

		/// <summary>
		/// Setting this clears its flag, so even 0 is written by SaveTo afterwards, since an int is
		/// never null.
		/// </summary>
		public int BigButtonLength
		{
			get { return m_BigButtonLength; }
			set
			{
				m_BigButtonLength = value;
				m_IsBigButtonLengthDefault = false;
			}
		}

		public string BigButton
		{
			get { return m_BigButton; }
			set
			{
				m_BigButton = value;
				m_IsBigButtonDefault = false;
			}
		}

		public string ButtonsTable
		{
			get { return m_ButtonsTable; }
			set
			{
				m_ButtonsTable = value;
				m_IsButtonsTableDefault = false;
			}
		}

		public string ButtonsCell
		{
			get { return m_ButtonsCell; }
			set
			{
				m_ButtonsCell = value;
				m_IsButtonsCellDefault = false;
			}
		}

		public string Image
		{
			get { return m_Image; }
			set
			{
				m_Image = value;
				m_IsImageDefault = false;
			}
		}

		public string Label
		{
			get { return m_Label; }
			set
			{
				m_Label = value;
				m_IsLabelDefault = false;
			}
		}

		public string ViewTable
		{
			get { return m_ViewTable; }
			set
			{
				m_ViewTable = value;
				m_IsViewTableDefault = false;
			}
		}

		/// <summary>
		/// Any assignment, including "MaximizedTable" itself, clears the default flag. SaveTo then
		/// writes the value explicitly instead of leaving it to the default.
		/// </summary>
		public string MaximizedTable
		{
			get { return m_MaximizedTable; }
			set
			{
				m_MaximizedTable = value;
				m_IsMaximizedTableDefault = false;
			}
		}

		public string Grid
		{
			get { return m_Grid; }
			set
			{
				m_Grid = value;
				m_IsGridDefault = false;
			}
		}

		public string Attribute
		{
			get { return m_Attribute; }
			set
			{
				m_Attribute = value;
				m_IsAttributeDefault = false;
			}
		}

		public string TabAttribute
		{
			get { return m_TabAttribute; }
			set
			{
				m_TabAttribute = value;
				m_IsTabAttributeDefault = false;
			}
		}

		public string GridAttribute
		{
			get { return m_GridAttribute; }
			set
			{
				m_GridAttribute = value;
				m_IsGridAttributeDefault = false;
			}
		}

		public string MemoAttribute
		{
			get { return m_MemoAttribute; }
			set
			{
				m_MemoAttribute = value;
				m_IsMemoAttributeDefault = false;
			}
		}

		public string TabMemoAttribute
		{
			get { return m_TabMemoAttribute; }
			set
			{
				m_TabMemoAttribute = value;
				m_IsTabMemoAttributeDefault = false;
			}
		}

		public string Prompt
		{
			get { return m_Prompt; }
			set
			{
				m_Prompt = value;
				m_IsPromptDefault = false;
			}
		}

		public string Separator
		{
			get { return m_Separator; }
			set
			{
				m_Separator = value;
				m_IsSeparatorDefault = false;
			}
		}

		public string PgmName
		{
			get { return m_PgmName; }
			set
			{
				m_PgmName = value;
				m_IsPgmNameDefault = false;
			}
		}

		public string DataFormCellCategory
		{
			get { return m_DataFormCellCategory; }
			set
			{
				m_DataFormCellCategory = value;
				m_IsDataFormCellCategoryDefault = false;
			}
		}

		public string DataCategoryText
		{
			get { return m_DataCategoryText; }
			set
			{
				m_DataCategoryText = value;
				m_IsDataCategoryTextDefault = false;
			}
		}

		public string TabDataCategoryText
		{
			get { return m_TabDataCategoryText; }
			set
			{
				m_TabDataCategoryText = value;
				m_IsTabDataCategoryTextDefault = false;
			}
		}

		public string DataFormCellLabel
		{
			get { return m_DataFormCellLabel; }
			set
			{
				m_DataFormCellLabel = value;
				m_IsDataFormCellLabelDefault = false;
			}
		}

		public string DataFormCellAttribute
		{
			get { return m_DataFormCellAttribute; }
			set
			{
				m_DataFormCellAttribute = value;
				m_IsDataFormCellAttributeDefault = false;
			}
		}

		public string TabLabel
		{
			get { return m_TabLabel; }
			set
			{
				m_TabLabel = value;
				m_IsTabLabelDefault = false;
			}
		}

		public string CheckBox
		{
			get { return m_CheckBox; }
			set
			{
				m_CheckBox = value;
				m_IsCheckBoxDefault = false;
			}
		}

		public string TabCheckBox
		{
			get { return m_TabCheckBox; }
			set
			{
				m_TabCheckBox = value;
				m_IsTabCheckBoxDefault = false;
			}
		}

		public string GridCheckBox
		{
			get { return m_GridCheckBox; }
			set
			{
				m_GridCheckBox = value;
				m_IsGridCheckBoxDefault = false;
			}
		}

		/// <summary>
		/// ComboBox shares its default text with Attribute but has its own field and flag. Setting
		/// one does not affect the other.
		/// </summary>
		public string ComboBox
		{
			get { return m_ComboBox; }
			set
			{
				m_ComboBox = value;
				m_IsComboBoxDefault = false;
			}
		}

		public string TabComboBox
		{
			get { return m_TabComboBox; }
			set
			{
				m_TabComboBox = value;
				m_IsTabComboBoxDefault = false;
			}
		}

		public string GridComboBox
		{
			get { return m_GridComboBox; }
			set
			{
				m_GridComboBox = value;
				m_IsGridComboBoxDefault = false;
			}
		}

		public string RadioButton
		{
			get { return m_RadioButton; }
			set
			{
				m_RadioButton = value;
				m_IsRadioButtonDefault = false;
			}
		}

		public string TabRadioButton
		{
			get { return m_TabRadioButton; }
			set
			{
				m_TabRadioButton = value;
				m_IsTabRadioButtonDefault = false;
			}
		}

		public string GridRadioButton
		{
			get { return m_GridRadioButton; }
			set
			{
				m_GridRadioButton = value;
				m_IsGridRadioButtonDefault = false;
			}
		}

		public string Rectangle
		{
			get { return m_Rectangle; }
			set
			{
				m_Rectangle = value;
				m_IsRectangleDefault = false;
			}
		}

		public string Group
		{
			get { return m_Group; }
			set
			{
				m_Group = value;
				m_IsGroupDefault = false;
			}
		}

		public string GroupWithoutCaption
		{
			get { return m_GroupWithoutCaption; }
			set
			{
				m_GroupWithoutCaption = value;
				m_IsGroupWithoutCaptionDefault = false;
			}
		}

		public string TabGroup
		{
			get { return m_TabGroup; }
			set
			{
				m_TabGroup = value;
				m_IsTabGroupDefault = false;
			}
		}

		public string TabGroupWithoutCaption
		{
			get { return m_TabGroupWithoutCaption; }
			set
			{
				m_TabGroupWithoutCaption = value;
				m_IsTabGroupWithoutCaptionDefault = false;
			}
		}

		public string ComboActionsLabel
		{
			get { return m_ComboActionsLabel; }
			set
			{
				m_ComboActionsLabel = value;
				m_IsComboActionsLabelDefault = false;
			}
		}

		public string TabComboActionsLabel
		{
			get { return m_TabComboActionsLabel; }
			set
			{
				m_TabComboActionsLabel = value;
				m_IsTabComboActionsLabelDefault = false;
			}
		}

		public string ComboActions
		{
			get { return m_ComboActions; }
			set
			{
				m_ComboActions = value;
				m_IsComboActionsDefault = false;
			}
		}

		public string TabComboActions
		{
			get { return m_TabComboActions; }
			set
			{
				m_TabComboActions = value;
				m_IsTabComboActionsDefault = false;
			}
		}


		/// <summary>
		/// Copied from the element on both load and save, so it reflects the last element this
		/// object was read from or written to.
		/// </summary>
		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}



		/// <summary>
		/// Resets this object and then copies each value and its default flag from the element's
		/// attributes, using the same attribute names that SaveTo writes. A loaded flag of true
		/// means a later SaveTo skips that entry, so a round trip keeps defaults unwritten.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			this.InternalPath = element.InternalPath;
			
			if(element == null)
			{
				throw new ArgumentNullException("element");
			}

			// The element's Type must be exactly "ThemeClasses". Any other type raises a
			// PatternInstanceException before any value field is touched.
			if(element.Type != "ThemeClasses")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "ThemeClasses"));
			}

			// Initialize runs only after the type check passes. A rejected element therefore
			// leaves the current values and flags unchanged.
			this.Initialize();

			// This is the only place ElementName receives a value other than the placeholder.
			m_ElementName = element.Name;

			// Each value/flag pair is read separately. The value comes from GetPropertyValue and
			// the default state comes from IsPropertyDefault under the same name, so both stay
			// consistent with what the element holds.
			m_Button = element.Attributes.GetPropertyValue<string>("Button");
			m_IsButtonDefault = element.Attributes.IsPropertyDefault("Button");
			// Read as int, so the stored attribute has to convert to an integer for this call to
			// succeed.
			m_BigButtonLength = element.Attributes.GetPropertyValue<int>("BigButtonLength");
			m_IsBigButtonLengthDefault = element.Attributes.IsPropertyDefault("BigButtonLength");
			m_BigButton = element.Attributes.GetPropertyValue<string>("BigButton");
			m_IsBigButtonDefault = element.Attributes.IsPropertyDefault("BigButton");
			m_ButtonsTable = element.Attributes.GetPropertyValue<string>("ButtonsTable");
			m_IsButtonsTableDefault = element.Attributes.IsPropertyDefault("ButtonsTable");
			m_ButtonsCell = element.Attributes.GetPropertyValue<string>("ButtonsCell");
			m_IsButtonsCellDefault = element.Attributes.IsPropertyDefault("ButtonsCell");
			m_Image = element.Attributes.GetPropertyValue<string>("Image");
			m_IsImageDefault = element.Attributes.IsPropertyDefault("Image");
			m_Label = element.Attributes.GetPropertyValue<string>("Label");
			m_IsLabelDefault = element.Attributes.IsPropertyDefault("Label");
			m_ViewTable = element.Attributes.GetPropertyValue<string>("ViewTable");
			m_IsViewTableDefault = element.Attributes.IsPropertyDefault("ViewTable");
			m_MaximizedTable = element.Attributes.GetPropertyValue<string>("MaximizedTable");
			m_IsMaximizedTableDefault = element.Attributes.IsPropertyDefault("MaximizedTable");
			m_Grid = element.Attributes.GetPropertyValue<string>("Grid");
			m_IsGridDefault = element.Attributes.IsPropertyDefault("Grid");
			m_Attribute = element.Attributes.GetPropertyValue<string>("Attribute");
			m_IsAttributeDefault = element.Attributes.IsPropertyDefault("Attribute");
			m_TabAttribute = element.Attributes.GetPropertyValue<string>("TabAttribute");
			m_IsTabAttributeDefault = element.Attributes.IsPropertyDefault("TabAttribute");
			m_GridAttribute = element.Attributes.GetPropertyValue<string>("GridAttribute");
			m_IsGridAttributeDefault = element.Attributes.IsPropertyDefault("GridAttribute");
			m_MemoAttribute = element.Attributes.GetPropertyValue<string>("MemoAttribute");
			m_IsMemoAttributeDefault = element.Attributes.IsPropertyDefault("MemoAttribute");
			m_TabMemoAttribute = element.Attributes.GetPropertyValue<string>("TabMemoAttribute");
			m_IsTabMemoAttributeDefault = element.Attributes.IsPropertyDefault("TabMemoAttribute");
			m_Prompt = element.Attributes.GetPropertyValue<string>("Prompt");
			m_IsPromptDefault = element.Attributes.IsPropertyDefault("Prompt");
			m_Separator = element.Attributes.GetPropertyValue<string>("Separator");
			m_IsSeparatorDefault = element.Attributes.IsPropertyDefault("Separator");
			m_PgmName = element.Attributes.GetPropertyValue<string>("PgmName");
			m_IsPgmNameDefault = element.Attributes.IsPropertyDefault("PgmName");
			m_DataFormCellCategory = element.Attributes.GetPropertyValue<string>("DataFormCellCategory");
			m_IsDataFormCellCategoryDefault = element.Attributes.IsPropertyDefault("DataFormCellCategory");
			m_DataCategoryText = element.Attributes.GetPropertyValue<string>("DataCategoryText");
			m_IsDataCategoryTextDefault = element.Attributes.IsPropertyDefault("DataCategoryText");
			m_TabDataCategoryText = element.Attributes.GetPropertyValue<string>("TabDataCategoryText");
			m_IsTabDataCategoryTextDefault = element.Attributes.IsPropertyDefault("TabDataCategoryText");
			m_DataFormCellLabel = element.Attributes.GetPropertyValue<string>("DataFormCellLabel");
			m_IsDataFormCellLabelDefault = element.Attributes.IsPropertyDefault("DataFormCellLabel");
			m_DataFormCellAttribute = element.Attributes.GetPropertyValue<string>("DataFormCellAttribute");
			m_IsDataFormCellAttributeDefault = element.Attributes.IsPropertyDefault("DataFormCellAttribute");
			m_TabLabel = element.Attributes.GetPropertyValue<string>("TabLabel");
			m_IsTabLabelDefault = element.Attributes.IsPropertyDefault("TabLabel");
			m_CheckBox = element.Attributes.GetPropertyValue<string>("CheckBox");
			m_IsCheckBoxDefault = element.Attributes.IsPropertyDefault("CheckBox");
			m_TabCheckBox = element.Attributes.GetPropertyValue<string>("TabCheckBox");
			m_IsTabCheckBoxDefault = element.Attributes.IsPropertyDefault("TabCheckBox");
			m_GridCheckBox = element.Attributes.GetPropertyValue<string>("GridCheckBox");
			m_IsGridCheckBoxDefault = element.Attributes.IsPropertyDefault("GridCheckBox");
			m_ComboBox = element.Attributes.GetPropertyValue<string>("ComboBox");
			m_IsComboBoxDefault = element.Attributes.IsPropertyDefault("ComboBox");
			m_TabComboBox = element.Attributes.GetPropertyValue<string>("TabComboBox");
			m_IsTabComboBoxDefault = element.Attributes.IsPropertyDefault("TabComboBox");
			m_GridComboBox = element.Attributes.GetPropertyValue<string>("GridComboBox");
			m_IsGridComboBoxDefault = element.Attributes.IsPropertyDefault("GridComboBox");
			m_RadioButton = element.Attributes.GetPropertyValue<string>("RadioButton");
			m_IsRadioButtonDefault = element.Attributes.IsPropertyDefault("RadioButton");
			m_TabRadioButton = element.Attributes.GetPropertyValue<string>("TabRadioButton");
			m_IsTabRadioButtonDefault = element.Attributes.IsPropertyDefault("TabRadioButton");
			m_GridRadioButton = element.Attributes.GetPropertyValue<string>("GridRadioButton");
			m_IsGridRadioButtonDefault = element.Attributes.IsPropertyDefault("GridRadioButton");
			m_Rectangle = element.Attributes.GetPropertyValue<string>("Rectangle");
			m_IsRectangleDefault = element.Attributes.IsPropertyDefault("Rectangle");
			m_Group = element.Attributes.GetPropertyValue<string>("Group");
			m_IsGroupDefault = element.Attributes.IsPropertyDefault("Group");
			m_GroupWithoutCaption = element.Attributes.GetPropertyValue<string>("GroupWithoutCaption");
			m_IsGroupWithoutCaptionDefault = element.Attributes.IsPropertyDefault("GroupWithoutCaption");
			m_TabGroup = element.Attributes.GetPropertyValue<string>("TabGroup");
			m_IsTabGroupDefault = element.Attributes.IsPropertyDefault("TabGroup");
			m_TabGroupWithoutCaption = element.Attributes.GetPropertyValue<string>("TabGroupWithoutCaption");
			m_IsTabGroupWithoutCaptionDefault = element.Attributes.IsPropertyDefault("TabGroupWithoutCaption");
			m_ComboActionsLabel = element.Attributes.GetPropertyValue<string>("ComboActionsLabel");
			m_IsComboActionsLabelDefault = element.Attributes.IsPropertyDefault("ComboActionsLabel");
			m_TabComboActionsLabel = element.Attributes.GetPropertyValue<string>("TabComboActionsLabel");
			m_IsTabComboActionsLabelDefault = element.Attributes.IsPropertyDefault("TabComboActionsLabel");
			m_ComboActions = element.Attributes.GetPropertyValue<string>("ComboActions");
			m_IsComboActionsDefault = element.Attributes.IsPropertyDefault("ComboActions");
			m_TabComboActions = element.Attributes.GetPropertyValue<string>("TabComboActions");
			m_IsTabComboActionsDefault = element.Attributes.IsPropertyDefault("TabComboActions");
		}

		/// <summary>
		/// Writes this object into a "ThemeClasses" element. It resets the element, raises the
		/// serializing marker, writes each value whose flag is false and whose value is not null,
		/// records the element's InternalPath, and finally clears the marker. The entries are
		/// written in the same order they are declared.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if(element == null)
			{
				throw new ArgumentNullException("element");
			}

			// The same type rule as LoadFrom. A mismatched element is rejected before it is reset,
			// so its contents are left as they were.
			if(element.Type != "ThemeClasses")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "ThemeClasses"));
			}

			// The element is reset before any write. Entries skipped below therefore do not keep
			// values from an earlier save.
			element.Initialize();
			// The marker is set silently before the attribute writes and reset at the end, so the
			// writes in between happen while it is present.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			// Default or null values are not written. After the reset above, those attributes
			// simply stay at whatever the element's own initial state provides.
			this.SaveAttribute(element, "Button", m_Button, m_IsButtonDefault);
			// The int is boxed to object here. It passes SaveAttribute's null test whenever its
			// flag is false.
			this.SaveAttribute(element, "BigButtonLength", m_BigButtonLength, m_IsBigButtonLengthDefault);
			this.SaveAttribute(element, "BigButton", m_BigButton, m_IsBigButtonDefault);
			this.SaveAttribute(element, "ButtonsTable", m_ButtonsTable, m_IsButtonsTableDefault);
			this.SaveAttribute(element, "ButtonsCell", m_ButtonsCell, m_IsButtonsCellDefault);
			this.SaveAttribute(element, "Image", m_Image, m_IsImageDefault);
			this.SaveAttribute(element, "Label", m_Label, m_IsLabelDefault);
			this.SaveAttribute(element, "ViewTable", m_ViewTable, m_IsViewTableDefault);
			this.SaveAttribute(element, "MaximizedTable", m_MaximizedTable, m_IsMaximizedTableDefault);
			this.SaveAttribute(element, "Grid", m_Grid, m_IsGridDefault);
			this.SaveAttribute(element, "Attribute", m_Attribute, m_IsAttributeDefault);
			this.SaveAttribute(element, "TabAttribute", m_TabAttribute, m_IsTabAttributeDefault);
			this.SaveAttribute(element, "GridAttribute", m_GridAttribute, m_IsGridAttributeDefault);
			this.SaveAttribute(element, "MemoAttribute", m_MemoAttribute, m_IsMemoAttributeDefault);
			this.SaveAttribute(element, "TabMemoAttribute", m_TabMemoAttribute, m_IsTabMemoAttributeDefault);
			this.SaveAttribute(element, "Prompt", m_Prompt, m_IsPromptDefault);
			this.SaveAttribute(element, "Separator", m_Separator, m_IsSeparatorDefault);
			this.SaveAttribute(element, "PgmName", m_PgmName, m_IsPgmNameDefault);
			this.SaveAttribute(element, "DataFormCellCategory", m_DataFormCellCategory, m_IsDataFormCellCategoryDefault);
			this.SaveAttribute(element, "DataCategoryText", m_DataCategoryText, m_IsDataCategoryTextDefault);
			this.SaveAttribute(element, "TabDataCategoryText", m_TabDataCategoryText, m_IsTabDataCategoryTextDefault);
			this.SaveAttribute(element, "DataFormCellLabel", m_DataFormCellLabel, m_IsDataFormCellLabelDefault);
			this.SaveAttribute(element, "DataFormCellAttribute", m_DataFormCellAttribute, m_IsDataFormCellAttributeDefault);
			this.SaveAttribute(element, "TabLabel", m_TabLabel, m_IsTabLabelDefault);
			this.SaveAttribute(element, "CheckBox", m_CheckBox, m_IsCheckBoxDefault);
			this.SaveAttribute(element, "TabCheckBox", m_TabCheckBox, m_IsTabCheckBoxDefault);
			this.SaveAttribute(element, "GridCheckBox", m_GridCheckBox, m_IsGridCheckBoxDefault);
			this.SaveAttribute(element, "ComboBox", m_ComboBox, m_IsComboBoxDefault);
			this.SaveAttribute(element, "TabComboBox", m_TabComboBox, m_IsTabComboBoxDefault);
			this.SaveAttribute(element, "GridComboBox", m_GridComboBox, m_IsGridComboBoxDefault);
			this.SaveAttribute(element, "RadioButton", m_RadioButton, m_IsRadioButtonDefault);
			this.SaveAttribute(element, "TabRadioButton", m_TabRadioButton, m_IsTabRadioButtonDefault);
			this.SaveAttribute(element, "GridRadioButton", m_GridRadioButton, m_IsGridRadioButtonDefault);
			this.SaveAttribute(element, "Rectangle", m_Rectangle, m_IsRectangleDefault);
			this.SaveAttribute(element, "Group", m_Group, m_IsGroupDefault);
			this.SaveAttribute(element, "GroupWithoutCaption", m_GroupWithoutCaption, m_IsGroupWithoutCaptionDefault);
			this.SaveAttribute(element, "TabGroup", m_TabGroup, m_IsTabGroupDefault);
			this.SaveAttribute(element, "TabGroupWithoutCaption", m_TabGroupWithoutCaption, m_IsTabGroupWithoutCaptionDefault);
			this.SaveAttribute(element, "ComboActionsLabel", m_ComboActionsLabel, m_IsComboActionsLabelDefault);
			this.SaveAttribute(element, "TabComboActionsLabel", m_TabComboActionsLabel, m_IsTabComboActionsLabelDefault);
			this.SaveAttribute(element, "ComboActions", m_ComboActions, m_IsComboActionsDefault);
			this.SaveAttribute(element, "TabComboActions", m_TabComboActions, m_IsTabComboActionsDefault);
			// InternalPath is taken after the writes, so it matches the element as it stands once
			// saving has finished.
			this.InternalPath = element.InternalPath;
			// Clears the marker raised at the start. This is the last step, so the marker is gone
			// once SaveTo returns normally.
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Shared write rule for SaveTo. The value is stored under attName only if it is not marked
		/// default and is not null. Example: isAttDefault=false with "Btn" writes it,
		/// isAttDefault=true with "Btn" skips it, and isAttDefault=false with null also skips it.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			// Both conditions must hold. A null value never reaches the indexer, so a null cannot
			// be stored through this path.
			if(!isAttDefault && (attValue != null))
			{
				element.Attributes[attName] = attValue;
			}
		}

		/// <summary>
		/// Builds a new instance and assigns every value through its public setter. Because each
		/// setter clears its flag, the copy's default flags do not come from this object's flags.
		/// ElementName, Parent and InternalPath are not assigned, so the copy keeps the
		/// constructor's "&lt;Unknown&gt;", a null Parent and an unset InternalPath.
		/// </summary>
		public SettingsThemeClassesElement Clone()
		{
			return new SettingsThemeClassesElement { 
				Button = this.m_Button,
				BigButtonLength = this.m_BigButtonLength,
				BigButton = this.m_BigButton,
				ButtonsTable = this.m_ButtonsTable,
				ButtonsCell = this.m_ButtonsCell,
				Image = this.m_Image,
				Label = this.m_Label,
				ViewTable = this.m_ViewTable,
				MaximizedTable = this.m_MaximizedTable,
				Grid = this.m_Grid,
				Attribute = this.m_Attribute,
				TabAttribute = this.m_TabAttribute,
				GridAttribute = this.m_GridAttribute,
				MemoAttribute = this.m_MemoAttribute,
				TabMemoAttribute = this.m_TabMemoAttribute,
				Prompt = this.m_Prompt,
				Separator = this.m_Separator,
				PgmName = this.m_PgmName,
				DataFormCellCategory = this.m_DataFormCellCategory,
				DataCategoryText = this.m_DataCategoryText,
				TabDataCategoryText = this.m_TabDataCategoryText,
				DataFormCellLabel = this.m_DataFormCellLabel,
				DataFormCellAttribute = this.m_DataFormCellAttribute,
				TabLabel = this.m_TabLabel,
				CheckBox = this.m_CheckBox,
				TabCheckBox = this.m_TabCheckBox,
				GridCheckBox = this.m_GridCheckBox,
				ComboBox = this.m_ComboBox,
				TabComboBox = this.m_TabComboBox,
				GridComboBox = this.m_GridComboBox,
				RadioButton = this.m_RadioButton,
				TabRadioButton = this.m_TabRadioButton,
				GridRadioButton = this.m_GridRadioButton,
				Rectangle = this.m_Rectangle,
				Group = this.m_Group,
				GroupWithoutCaption = this.m_GroupWithoutCaption,
				TabGroup = this.m_TabGroup,
				TabGroupWithoutCaption = this.m_TabGroupWithoutCaption,
				ComboActionsLabel = this.m_ComboActionsLabel,
				TabComboActionsLabel = this.m_TabComboActionsLabel,
				ComboActions = this.m_ComboActions,
				TabComboActions = this.m_TabComboActions
			};
		}

		/// <summary>
		/// Interface form of Clone. It returns the same copy as the typed method.
		/// </summary>
		IPXParameterRequestSettingsElement IPXParameterRequestSettingsElement.Clone()
		{
			return this.Clone();
		}
		
		/// <summary>
		/// Resolves a child path under this element. The path is consumed from the front, and this
		/// element has no children.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			// An empty path means the lookup ends here, so the element itself is returned.
			if(path.Count == 0)
			{
				return this;
			}
			string currElement = path[0];

			// Any remaining segment fails, and the error names the first segment. For example, the
			// path ["Foo"] throws "Child 'Foo' not found in ..." with this type's name.
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", currElement, this.GetType()));
		}

		/// <summary>
		/// Fixed display text. It does not depend on ElementName or on any setting value.
		/// </summary>
		public override string ToString()
		{
			return "Web Theme Classes";
		}
	}
}
