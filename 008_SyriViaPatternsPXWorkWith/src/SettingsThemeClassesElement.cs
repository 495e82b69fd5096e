/*
 * Keeps in memory the theme class settings of one pattern instance element of type ThemeClasses:
 * one string per visual item plus one integer, each paired with a flag that says whether it still
 * holds its default. LoadFrom fills the fields and flags from the element's attributes. SaveTo
 * clears the element and writes back only the overridden, non-null values, and Clone copies the
 * values into a new instance. The Parent link, set from inside the assembly, is the route to the
 * shared PXWorkWithSettings. InternalPath and the element name are carried along from the last
 * load or save.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Artech.Common.Helpers;
using Artech.Common.Properties;

using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXWorkWith
{
	/// <summary>
	/// Implements IPXWorkWithSettingsElement so the settings tree can reach it through Parent,
	/// Settings and Clone. Each setting is a pair of fields, a value and a default flag, and
	/// Initialize, LoadFrom, SaveTo and Clone all handle both.
	/// </summary>
	public class SettingsThemeClassesElement : IPXWorkWithSettingsElement
	{
		// Internal element's name as saved in the pattern instance
		protected string m_ElementName;

		// Overriden field values

		#region Button

		private String m_Button;
		/// <summary>
		/// True from Initialize until the Button setter runs, or as reported by the element on
		/// load. While it is true, SaveAttribute leaves Button out of the saved element. Button
		/// starts as null, so it is also left out if it is assigned null.
		/// </summary>
		private bool   m_IsButtonDefault;

		/// <summary>
		/// Any assignment through this setter clears the default flag, even when the value equals
		/// the current one, so writing the same text back still makes SaveTo store it.
		/// </summary>
		public  String Button
		{
			get { return m_Button; }
			set 
			{
				m_Button = value;
				m_IsButtonDefault = false;
			}
		}

		#endregion

		#region BigButtonLength

		/// <summary>
		/// The only integer setting; Initialize sets it to 0. SaveAttribute boxes it, so it is
		/// never null there and is written whenever its flag is false, including a value of 0.
		/// </summary>
		private int  m_BigButtonLength;
		private bool m_IsBigButtonLengthDefault;

		public  int  BigButtonLength
		{
			get { return m_BigButtonLength; }
			set 
			{
				m_BigButtonLength = value;
				m_IsBigButtonLengthDefault = false;
			}
		}

		#endregion

		#region BigButton

		private String m_BigButton;
		private bool   m_IsBigButtonDefault;

		/// <summary>
		/// Independent of BigButtonLength: setting one does not clear the other's flag.
		/// </summary>
		public  String BigButton
		{
			get { return m_BigButton; }
			set 
			{
				m_BigButton = value;
				m_IsBigButtonDefault = false;
			}
		}

		#endregion

		#region ButtonsTable

		private String m_ButtonsTable;
		private bool   m_IsButtonsTableDefault;

		public  String ButtonsTable
		{
			get { return m_ButtonsTable; }
			set 
			{
				m_ButtonsTable = value;
				m_IsButtonsTableDefault = false;
			}
		}

		#endregion

		#region ButtonsCell

		private String m_ButtonsCell;
		private bool   m_IsButtonsCellDefault;

		public  String ButtonsCell
		{
			get { return m_ButtonsCell; }
			set 
			{
				m_ButtonsCell = value;
				m_IsButtonsCellDefault = false;
			}
		}

		#endregion

		#region Image

		/// <summary>
		/// Starts as null like Button, BigButton, ButtonsTable and ButtonsCell, so SaveTo writes it
		/// only after a non-null value is assigned or loaded as non-default.
		/// </summary>
		private String m_Image;
		private bool   m_IsImageDefault;

		public  String Image
		{
			get { return m_Image; }
			set 
			{
				m_Image = value;
				m_IsImageDefault = false;
			}
		}

		#endregion

		#region GridActionImage

		/// <summary>
		/// Unlike the null-initialized settings above, this starts with a non-null class name, so
		/// one assignment of any non-null text is enough for SaveTo to write it.
		/// </summary>
		private String m_GridActionImage;
		private bool   m_IsGridActionImageDefault;

		public  String GridActionImage
		{
			get { return m_GridActionImage; }
			set 
			{
				m_GridActionImage = value;
				m_IsGridActionImageDefault = false;
			}
		}

		#endregion

		#region Prompt

		/// <summary>
		/// Starts with a class name and a true flag. LoadFrom replaces both, so a loaded element
		/// that reports Prompt as default keeps the flag true and SaveTo leaves it out again.
		/// </summary>
		private String m_Prompt;
		private bool   m_IsPromptDefault;

		public  String Prompt
		{
			get { return m_Prompt; }
			set 
			{
				m_Prompt = value;
				m_IsPromptDefault = false;
			}
		}

		#endregion

		#region PagingButtons

		private String m_PagingButtons;
		private bool   m_IsPagingButtonsDefault;

		public  String PagingButtons
		{
			get { return m_PagingButtons; }
			set 
			{
				m_PagingButtons = value;
				m_IsPagingButtonsDefault = false;
			}
		}

		#endregion

		#region Label

		private String m_Label;
		private bool   m_IsLabelDefault;

		public  String Label
		{
			get { return m_Label; }
			set 
			{
				m_Label = value;
				m_IsLabelDefault = false;
			}
		}

		#endregion

		#region TabLabel

		/// <summary>
		/// Starts as "TabLabel", the same text TabComboActionsLabel starts with.
		/// </summary>
		private String m_TabLabel;
		private bool   m_IsTabLabelDefault;

		public  String TabLabel
		{
			get { return m_TabLabel; }
			set 
			{
				m_TabLabel = value;
				m_IsTabLabelDefault = false;
			}
		}

		#endregion

		#region ViewTable

		private String m_ViewTable;
		private bool   m_IsViewTableDefault;

		public  String ViewTable
		{
			get { return m_ViewTable; }
			set 
			{
				m_ViewTable = value;
				m_IsViewTableDefault = false;
			}
		}

		#endregion

		#region MaximizedTable

		private String m_MaximizedTable;
		private bool   m_IsMaximizedTableDefault;

		public  String MaximizedTable
		{
			get { return m_MaximizedTable; }
			set 
			{
				m_MaximizedTable = value;
				m_IsMaximizedTableDefault = false;
			}
		}

		#endregion

		#region Grid

		/// <summary>
		/// Starts null, unlike GridAttribute, GridCheckBox and the other grid settings, which start
		/// with a class name.
		/// </summary>
		private String m_Grid;
		private bool   m_IsGridDefault;

		public  String Grid
		{
			get { return m_Grid; }
			set 
			{
				m_Grid = value;
				m_IsGridDefault = false;
			}
		}

		#endregion

		#region Separator

		private String m_Separator;
		private bool   m_IsSeparatorDefault;

		public  String Separator
		{
			get { return m_Separator; }
			set 
			{
				m_Separator = value;
				m_IsSeparatorDefault = false;
			}
		}

		#endregion

		#region Attribute

		/// <summary>
		/// Its Initialize text is also the starting value of ComboBox, GridComboBox and
		/// ComboActions. The fields are separate, so changing this one leaves those as they are.
		/// </summary>
		private String m_Attribute;
		private bool   m_IsAttributeDefault;

		public  String Attribute
		{
			get { return m_Attribute; }
			set 
			{
				m_Attribute = value;
				m_IsAttributeDefault = false;
			}
		}

		#endregion

		#region TabAttribute

		/// <summary>
		/// Its starting text is shared with TabComboBox and TabComboActions, but each of those has
		/// its own field and flag.
		/// </summary>
		private String m_TabAttribute;
		private bool   m_IsTabAttributeDefault;

		public  String TabAttribute
		{
			get { return m_TabAttribute; }
			set 
			{
				m_TabAttribute = value;
				m_IsTabAttributeDefault = false;
			}
		}

		#endregion

		#region GridAttribute

		private String m_GridAttribute;
		private bool   m_IsGridAttributeDefault;

		public  String GridAttribute
		{
			get { return m_GridAttribute; }
			set 
			{
				m_GridAttribute = value;
				m_IsGridAttributeDefault = false;
			}
		}

		#endregion

		#region TextActionGridAttribute

		private String m_TextActionGridAttribute;
		private bool   m_IsTextActionGridAttributeDefault;

		public  String TextActionGridAttribute
		{
			get { return m_TextActionGridAttribute; }
			set 
			{
				m_TextActionGridAttribute = value;
				m_IsTextActionGridAttributeDefault = false;
			}
		}

		#endregion

		#region RowNumberGridAttribute

		private String m_RowNumberGridAttribute;
		private bool   m_IsRowNumberGridAttributeDefault;

		public  String RowNumberGridAttribute
		{
			get { return m_RowNumberGridAttribute; }
			set 
			{
				m_RowNumberGridAttribute = value;
				m_IsRowNumberGridAttributeDefault = false;
			}
		}

		#endregion

		#region MemoAttribute

		private String m_MemoAttribute;
		private bool   m_IsMemoAttributeDefault;

		public  String MemoAttribute
		{
			get { return m_MemoAttribute; }
			set 
			{
				m_MemoAttribute = value;
				m_IsMemoAttributeDefault = false;
			}
		}

		#endregion

		#region TabMemoAttribute

		private String m_TabMemoAttribute;
		private bool   m_IsTabMemoAttributeDefault;

		public  String TabMemoAttribute
		{
			get { return m_TabMemoAttribute; }
			set 
			{
				m_TabMemoAttribute = value;
				m_IsTabMemoAttributeDefault = false;
			}
		}

		#endregion

		#region CheckBox

		/// <summary>
		/// GridCheckBox starts with the same text as this field; the two only diverge when one of
		/// them is assigned or loaded.
		/// </summary>
		private String m_CheckBox;
		private bool   m_IsCheckBoxDefault;

		public  String CheckBox
		{
			get { return m_CheckBox; }
			set 
			{
				m_CheckBox = value;
				m_IsCheckBoxDefault = false;
			}
		}

		#endregion

		#region TabCheckBox

		private String m_TabCheckBox;
		private bool   m_IsTabCheckBoxDefault;

		public  String TabCheckBox
		{
			get { return m_TabCheckBox; }
			set 
			{
				m_TabCheckBox = value;
				m_IsTabCheckBoxDefault = false;
			}
		}

		#endregion

		#region GridCheckBox

		private String m_GridCheckBox;
		private bool   m_IsGridCheckBoxDefault;

		public  String GridCheckBox
		{
			get { return m_GridCheckBox; }
			set 
			{
				m_GridCheckBox = value;
				m_IsGridCheckBoxDefault = false;
			}
		}

		#endregion

		#region ComboBox

		private String m_ComboBox;
		private bool   m_IsComboBoxDefault;

		public  String ComboBox
		{
			get { return m_ComboBox; }
			set 
			{
				m_ComboBox = value;
				m_IsComboBoxDefault = false;
			}
		}

		#endregion

		#region TabComboBox

		private String m_TabComboBox;
		private bool   m_IsTabComboBoxDefault;

		public  String TabComboBox
		{
			get { return m_TabComboBox; }
			set 
			{
				m_TabComboBox = value;
				m_IsTabComboBoxDefault = false;
			}
		}

		#endregion

		#region GridComboBox

		private String m_GridComboBox;
		private bool   m_IsGridComboBoxDefault;

		public  String GridComboBox
		{
			get { return m_GridComboBox; }
			set 
			{
				m_GridComboBox = value;
				m_IsGridComboBoxDefault = false;
			}
		}

		#endregion

		#region RadioButton

		/// <summary>
		/// GridRadioButton starts with this field's text and is otherwise independent of it.
		/// </summary>
		private String m_RadioButton;
		private bool   m_IsRadioButtonDefault;

		public  String RadioButton
		{
			get { return m_RadioButton; }
			set 
			{
				m_RadioButton = value;
				m_IsRadioButtonDefault = false;
			}
		}

		#endregion

		#region TabRadioButton

		private String m_TabRadioButton;
		private bool   m_IsTabRadioButtonDefault;

		public  String TabRadioButton
		{
			get { return m_TabRadioButton; }
			set 
			{
				m_TabRadioButton = value;
				m_IsTabRadioButtonDefault = false;
			}
		}

		#endregion

		#region GridRadioButton

		private String m_GridRadioButton;
		private bool   m_IsGridRadioButtonDefault;

		public  String GridRadioButton
		{
			get { return m_GridRadioButton; }
			set 
			{
				m_GridRadioButton = value;
				m_IsGridRadioButtonDefault = false;
			}
		}

		#endregion

		#region PgmName

		/// <summary>
		/// Starts null, as DataFormCellCategory, DataFormCellLabel and DataFormCellAttribute do, so
		/// none of these reaches the saved element unless given a non-null override.
		/// </summary>
		private String m_PgmName;
		private bool   m_IsPgmNameDefault;

		public  String PgmName
		{
			get { return m_PgmName; }
			set 
			{
				m_PgmName = value;
				m_IsPgmNameDefault = false;
			}
		}

		#endregion

		#region DataFormCellCategory

		private String m_DataFormCellCategory;
		private bool   m_IsDataFormCellCategoryDefault;

		public  String DataFormCellCategory
		{
			get { return m_DataFormCellCategory; }
			set 
			{
				m_DataFormCellCategory = value;
				m_IsDataFormCellCategoryDefault = false;
			}
		}

		#endregion

		#region DataCategoryText

		private String m_DataCategoryText;
		private bool   m_IsDataCategoryTextDefault;

		public  String DataCategoryText
		{
			get { return m_DataCategoryText; }
			set 
			{
				m_DataCategoryText = value;
				m_IsDataCategoryTextDefault = false;
			}
		}

		#endregion

		#region TabDataCategoryText

		private String m_TabDataCategoryText;
		private bool   m_IsTabDataCategoryTextDefault;

		public  String TabDataCategoryText
		{
			get { return m_TabDataCategoryText; }
			set 
			{
				m_TabDataCategoryText = value;
				m_IsTabDataCategoryTextDefault = false;
			}
		}

		#endregion

		#region DataFormCellLabel

		private String m_DataFormCellLabel;
		private bool   m_IsDataFormCellLabelDefault;

		public  String DataFormCellLabel
		{
			get { return m_DataFormCellLabel; }
			set 
			{
				m_DataFormCellLabel = value;
				m_IsDataFormCellLabelDefault = false;
			}
		}

		#endregion

		#region DataFormCellAttribute

		private String m_DataFormCellAttribute;
		private bool   m_IsDataFormCellAttributeDefault;

		public  String DataFormCellAttribute
		{
			get { return m_DataFormCellAttribute; }
			set 
			{
				m_DataFormCellAttribute = value;
				m_IsDataFormCellAttributeDefault = false;
			}
		}

		#endregion

		#region Rectangle

		private String m_Rectangle;
		private bool   m_IsRectangleDefault;

		public  String Rectangle
		{
			get { return m_Rectangle; }
			set 
			{
				m_Rectangle = value;
				m_IsRectangleDefault = false;
			}
		}

		#endregion

		#region Group

		/// <summary>
		/// Its starting text is also used by Rectangle and GroupWithoutCaption.
		/// </summary>
		private String m_Group;
		private bool   m_IsGroupDefault;

		public  String Group
		{
			get { return m_Group; }
			set 
			{
				m_Group = value;
				m_IsGroupDefault = false;
			}
		}

		#endregion

		#region GroupWithoutCaption

		private String m_GroupWithoutCaption;
		private bool   m_IsGroupWithoutCaptionDefault;

		public  String GroupWithoutCaption
		{
			get { return m_GroupWithoutCaption; }
			set 
			{
				m_GroupWithoutCaption = value;
				m_IsGroupWithoutCaptionDefault = false;
			}
		}

		#endregion

		#region TabGroup

		/// <summary>
		/// TabGroupWithoutCaption starts with the same text as this field.
		/// </summary>
		private String m_TabGroup;
		private bool   m_IsTabGroupDefault;

		public  String TabGroup
		{
			get { return m_TabGroup; }
			set 
			{
				m_TabGroup = value;
				m_IsTabGroupDefault = false;
			}
		}

		#endregion

		#region TabGroupWithoutCaption

		private String m_TabGroupWithoutCaption;
		private bool   m_IsTabGroupWithoutCaptionDefault;

		public  String TabGroupWithoutCaption
		{
			get { return m_TabGroupWithoutCaption; }
			set 
			{
				m_TabGroupWithoutCaption = value;
				m_IsTabGroupWithoutCaptionDefault = false;
			}
		}

		#endregion

		#region PagingStatusLabel

		private String m_PagingStatusLabel;
		private bool   m_IsPagingStatusLabelDefault;

		public  String PagingStatusLabel
		{
			get { return m_PagingStatusLabel; }
			set 
			{
				m_PagingStatusLabel = value;
				m_IsPagingStatusLabelDefault = false;
			}
		}

		#endregion

		#region PagingStatusText

		private String m_PagingStatusText;
		private bool   m_IsPagingStatusTextDefault;

		public  String PagingStatusText
		{
			get { return m_PagingStatusText; }
			set 
			{
				m_PagingStatusText = value;
				m_IsPagingStatusTextDefault = false;
			}
		}

		#endregion

		#region ComboActionsLabel

		private String m_ComboActionsLabel;
		private bool   m_IsComboActionsLabelDefault;

		public  String ComboActionsLabel
		{
			get { return m_ComboActionsLabel; }
			set 
			{
				m_ComboActionsLabel = value;
				m_IsComboActionsLabelDefault = false;
			}
		}

		#endregion

		#region TabComboActionsLabel

		private String m_TabComboActionsLabel;
		private bool   m_IsTabComboActionsLabelDefault;

		public  String TabComboActionsLabel
		{
			get { return m_TabComboActionsLabel; }
			set 
			{
				m_TabComboActionsLabel = value;
				m_IsTabComboActionsLabelDefault = false;
			}
		}

		#endregion

		#region ComboActions

		private String m_ComboActions;
		private bool   m_IsComboActionsDefault;

		public  String ComboActions
		{
			get { return m_ComboActions; }
			set 
			{
				m_ComboActions = value;
				m_IsComboActionsDefault = false;
			}
		}

		#endregion

		#region TabComboActions

		private String m_TabComboActions;
		private bool   m_IsTabComboActionsDefault;

		public  String TabComboActions
		{
			get { return m_TabComboActions; }
			set 
			{
				m_TabComboActions = value;
				m_IsTabComboActionsDefault = false;
			}
		}

		#endregion

		// Common settings

		#region Impl. for IPXWorkWithSettingsElement

		// Constructs me
		public SettingsThemeClassesElement() : base()
		{
  			// Every new instance, including the ones Clone builds, starts from the values and
  			// all-true default flags that Initialize sets.
  			Initialize();
		}

		// gets this object's settings from the parent
		public PXWorkWithSettings Settings
		{
			// Delegates to the parent through the interface. Parent must be set first: with a null
			// parent this getter throws a NullReferenceException.
			get { return ((IPXWorkWithSettingsElement)Parent).Settings; }
		}

		// Parent is the bridge to the Settings
		private PXWorkWithSettings m_Parent;
		/// <summary>
		/// Set only from inside the assembly. Initialize, LoadFrom and Clone never touch it, so a
		/// clone has no parent until one is assigned.
		/// </summary>
		public PXWorkWithSettings Parent
		{
			get
			{
				return m_Parent;
			}
			internal set
			{
				// No check is made on the value, so null can be stored; Settings then fails on its
				// next read.
				m_Parent = value;
			}
		}

		// interface property
		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Parent
		{
			get
			{
				// Returns the concrete parent typed as the interface; this is the same object that
				// Settings casts back to reach its Settings.
				return Parent;
			}
		}

		// InternalPath is needed for showing changes made after adding/removing controls/actions/etc in the Visual Generator
		private string m_InternalPath;
		/// <summary>
		/// Copied from the element at the start of LoadFrom and at the end of SaveTo; a clone
		/// leaves it null.
		/// </summary>
		public string InternalPath
		{
		  get { return m_InternalPath; }
		  internal set { m_InternalPath = value; }
		}

		/// <summary>
		/// Read-only view of m_ElementName, which stays "&lt;Unknown&gt;" until LoadFrom copies the
		/// element's name; SaveTo does not write it back.
		/// </summary>
		internal string ElementName
		{
			get { return m_ElementName; }
		}

		#endregion

		/// <summary>
		/// Puts every value back to its built-in start and marks every setting as default. The
		/// constructor calls it for each new object, and LoadFrom calls it before reading so the
		/// element name and all fields are reset before the attribute values replace them.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";  // Generico en lugar de algo como active_panel

			m_Button = null;
			m_IsButtonDefault = true;

			// Zero is the start for the only numeric setting; with the flag true it is not written
			// on save.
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

			// From here on most settings start with a class name rather than null. The flag stays
			// true, so these texts are kept only in memory and SaveTo does not write them.
			m_GridActionImage = "GridActionImage";
			m_IsGridActionImageDefault = true;

			m_Prompt = "Prompt";
			m_IsPromptDefault = true;

			m_PagingButtons = "PagingButtons";
			m_IsPagingButtonsDefault = true;

			m_Label = null;
			m_IsLabelDefault = true;

			m_TabLabel = "TabLabel";
			m_IsTabLabelDefault = true;

			m_ViewTable = null;
			m_IsViewTableDefault = true;

			m_MaximizedTable = "MaximizedTable";
			m_IsMaximizedTableDefault = true;

			m_Grid = null;
			m_IsGridDefault = true;

			m_Separator = null;
			m_IsSeparatorDefault = true;

			m_Attribute = "Attribute";
			m_IsAttributeDefault = true;

			m_TabAttribute = "TabAttribute";
			m_IsTabAttributeDefault = true;

			m_GridAttribute = "GridAttribute";
			m_IsGridAttributeDefault = true;

			m_TextActionGridAttribute = "TextActionGridAttribute";
			m_IsTextActionGridAttributeDefault = true;

			m_RowNumberGridAttribute = "RowNumberGridAttribute";
			m_IsRowNumberGridAttributeDefault = true;

			m_MemoAttribute = "MemoAttribute";
			m_IsMemoAttributeDefault = true;

			m_TabMemoAttribute = "TabMemoAttribute";
			m_IsTabMemoAttributeDefault = true;

			m_CheckBox = "CheckBox";
			m_IsCheckBoxDefault = true;

			m_TabCheckBox = "TabCheckBox";
			m_IsTabCheckBoxDefault = true;

			// GridCheckBox starts with the CheckBox text, not a name of its own.
			m_GridCheckBox = "CheckBox";
			m_IsGridCheckBoxDefault = true;

			// ComboBox, GridComboBox and ComboActions all start with the Attribute text.
			m_ComboBox = "Attribute";
			m_IsComboBoxDefault = true;

			// TabComboBox starts with the TabAttribute text, as TabComboActions does below.
			m_TabComboBox = "TabAttribute";
			m_IsTabComboBoxDefault = true;

			m_GridComboBox = "Attribute";
			m_IsGridComboBoxDefault = true;

			m_RadioButton = "RadioButton";
			m_IsRadioButtonDefault = true;

			m_TabRadioButton = "TabRadioButton";
			m_IsTabRadioButtonDefault = true;

			// GridRadioButton reuses the RadioButton text.
			m_GridRadioButton = "RadioButton";
			m_IsGridRadioButtonDefault = true;

			m_PgmName = null;
			m_IsPgmNameDefault = true;

			m_DataFormCellCategory = null;
			m_IsDataFormCellCategoryDefault = true;

			// Written in lower case with underscores, unlike the other start texts;
			// TabDataCategoryText below starts with a different text.
			m_DataCategoryText = "data_category_text";
			m_IsDataCategoryTextDefault = true;

			m_TabDataCategoryText = "TabCategoryText";
			m_IsTabDataCategoryTextDefault = true;

			m_DataFormCellLabel = null;
			m_IsDataFormCellLabelDefault = true;

			m_DataFormCellAttribute = null;
			m_IsDataFormCellAttributeDefault = true;

			// Rectangle and GroupWithoutCaption both start with the Group text.
			m_Rectangle = "Group";
			m_IsRectangleDefault = true;

			m_Group = "Group";
			m_IsGroupDefault = true;

			m_GroupWithoutCaption = "Group";
			m_IsGroupWithoutCaptionDefault = true;

			m_TabGroup = "TabGroup";
			m_IsTabGroupDefault = true;

			// TabGroupWithoutCaption reuses the TabGroup text.
			m_TabGroupWithoutCaption = "TabGroup";
			m_IsTabGroupWithoutCaptionDefault = true;

			m_PagingStatusLabel = "PagingStatusLabel";
			m_IsPagingStatusLabelDefault = true;

			m_PagingStatusText = "PagingStatusText";
			m_IsPagingStatusTextDefault = true;

			// ComboActionsLabel starts with the text "Label" even though the Label setting itself
			// starts null.
			m_ComboActionsLabel = "Label";
			m_IsComboActionsLabelDefault = true;

			m_TabComboActionsLabel = "TabLabel";
			m_IsTabComboActionsLabelDefault = true;

			m_ComboActions = "Attribute";
			m_IsComboActionsDefault = true;

			m_TabComboActions = "TabAttribute";
			m_IsTabComboActionsDefault = true;
		}

		// Loads values from element into memory
		internal void LoadFrom(PatternInstanceElement element)
		{
			// A null element fails here, before anything is changed.
			if (element == null) { throw new ArgumentNullException("element"); }

			// InternalPath is taken before the type check, so it is updated even when the element
			// then turns out to have the wrong type and the method throws.
			InternalPath = element.InternalPath;

			// Only elements of type ThemeClasses are accepted. Any other type raises
			// PatternInstanceException with this class's full name, and every field other than
			// InternalPath is left as it was.
			if (element.Type != "ThemeClasses") { throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "ThemeClasses")); }

			// Resets the element name, values and flags. Every field is then overwritten below, so
			// the start texts from Initialize do not remain after a successful load.
			this.Initialize();

			// Each setting is read as a value and a default flag from the element's attributes.
			// The value is taken whatever the flag says, so a default setting holds what the
			// element reports for it rather than the Initialize text.
			m_ElementName = element.Name;
			m_Button = element.Attributes.GetPropertyValue<string>("Button");
            		m_IsButtonDefault = element.Attributes.IsPropertyDefault("Button");
            		// Read as int, the only setting not read as string.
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
            		m_GridActionImage = element.Attributes.GetPropertyValue<string>("GridActionImage");
            		m_IsGridActionImageDefault = element.Attributes.IsPropertyDefault("GridActionImage");
            		m_Prompt = element.Attributes.GetPropertyValue<string>("Prompt");
            		m_IsPromptDefault = element.Attributes.IsPropertyDefault("Prompt");
            		m_PagingButtons = element.Attributes.GetPropertyValue<string>("PagingButtons");
            		m_IsPagingButtonsDefault = element.Attributes.IsPropertyDefault("PagingButtons");
            		m_Label = element.Attributes.GetPropertyValue<string>("Label");
            		m_IsLabelDefault = element.Attributes.IsPropertyDefault("Label");
            		m_TabLabel = element.Attributes.GetPropertyValue<string>("TabLabel");
            		m_IsTabLabelDefault = element.Attributes.IsPropertyDefault("TabLabel");
            		m_ViewTable = element.Attributes.GetPropertyValue<string>("ViewTable");
            		m_IsViewTableDefault = element.Attributes.IsPropertyDefault("ViewTable");
            		m_MaximizedTable = element.Attributes.GetPropertyValue<string>("MaximizedTable");
            		m_IsMaximizedTableDefault = element.Attributes.IsPropertyDefault("MaximizedTable");
            		m_Grid = element.Attributes.GetPropertyValue<string>("Grid");
            		m_IsGridDefault = element.Attributes.IsPropertyDefault("Grid");
            		m_Separator = element.Attributes.GetPropertyValue<string>("Separator");
            		m_IsSeparatorDefault = element.Attributes.IsPropertyDefault("Separator");
            		m_Attribute = element.Attributes.GetPropertyValue<string>("Attribute");
            		m_IsAttributeDefault = element.Attributes.IsPropertyDefault("Attribute");
            		m_TabAttribute = element.Attributes.GetPropertyValue<string>("TabAttribute");
            		m_IsTabAttributeDefault = element.Attributes.IsPropertyDefault("TabAttribute");
            		m_GridAttribute = element.Attributes.GetPropertyValue<string>("GridAttribute");
            		m_IsGridAttributeDefault = element.Attributes.IsPropertyDefault("GridAttribute");
            		m_TextActionGridAttribute = element.Attributes.GetPropertyValue<string>("TextActionGridAttribute");
            		m_IsTextActionGridAttributeDefault = element.Attributes.IsPropertyDefault("TextActionGridAttribute");
            		m_RowNumberGridAttribute = element.Attributes.GetPropertyValue<string>("RowNumberGridAttribute");
            		m_IsRowNumberGridAttributeDefault = element.Attributes.IsPropertyDefault("RowNumberGridAttribute");
            		m_MemoAttribute = element.Attributes.GetPropertyValue<string>("MemoAttribute");
            		m_IsMemoAttributeDefault = element.Attributes.IsPropertyDefault("MemoAttribute");
            		m_TabMemoAttribute = element.Attributes.GetPropertyValue<string>("TabMemoAttribute");
            		m_IsTabMemoAttributeDefault = element.Attributes.IsPropertyDefault("TabMemoAttribute");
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
            		m_PagingStatusLabel = element.Attributes.GetPropertyValue<string>("PagingStatusLabel");
            		m_IsPagingStatusLabelDefault = element.Attributes.IsPropertyDefault("PagingStatusLabel");
            		m_PagingStatusText = element.Attributes.GetPropertyValue<string>("PagingStatusText");
            		m_IsPagingStatusTextDefault = element.Attributes.IsPropertyDefault("PagingStatusText");
            		m_ComboActionsLabel = element.Attributes.GetPropertyValue<string>("ComboActionsLabel");
            		m_IsComboActionsLabelDefault = element.Attributes.IsPropertyDefault("ComboActionsLabel");
            		m_TabComboActionsLabel = element.Attributes.GetPropertyValue<string>("TabComboActionsLabel");
            		m_IsTabComboActionsLabelDefault = element.Attributes.IsPropertyDefault("TabComboActionsLabel");
            		m_ComboActions = element.Attributes.GetPropertyValue<string>("ComboActions");
            		m_IsComboActionsDefault = element.Attributes.IsPropertyDefault("ComboActions");
            		// This is the last pair. Initialize, SaveTo and Clone each name every setting
            		// one by one as this list does, so a new setting has to be added to all four.
            		m_TabComboActions = element.Attributes.GetPropertyValue<string>("TabComboActions");
            		m_IsTabComboActionsDefault = element.Attributes.IsPropertyDefault("TabComboActions");
		}

		// Saves values from memory into element
		internal void SaveTo(PatternInstanceElement element)
		{
			// Same null and type checks as LoadFrom, but here both run before InternalPath or any
			// attribute is touched.
			if (element == null) { throw new ArgumentNullException("element"); }
			if (element.Type != "ThemeClasses") { throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "ThemeClasses")); }

			// Clears the element through its own Initialize before writing; settings that
			// SaveAttribute skips are left as that call leaves them.
			element.Initialize();
			// The serializing flag is set before the writes and reset after them, so everything
			// written below happens while it is true.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			// Each setting goes through SaveAttribute with its attribute name, value and default
			// flag; the names are the same strings LoadFrom reads.
			SaveAttribute(element, "Button", m_Button, m_IsButtonDefault);
			// The int is boxed to Object here, so the null test in SaveAttribute never skips it.
			SaveAttribute(element, "BigButtonLength", m_BigButtonLength, m_IsBigButtonLengthDefault);
			SaveAttribute(element, "BigButton", m_BigButton, m_IsBigButtonDefault);
			SaveAttribute(element, "ButtonsTable", m_ButtonsTable, m_IsButtonsTableDefault);
			SaveAttribute(element, "ButtonsCell", m_ButtonsCell, m_IsButtonsCellDefault);
			SaveAttribute(element, "Image", m_Image, m_IsImageDefault);
			SaveAttribute(element, "GridActionImage", m_GridActionImage, m_IsGridActionImageDefault);
			SaveAttribute(element, "Prompt", m_Prompt, m_IsPromptDefault);
			SaveAttribute(element, "PagingButtons", m_PagingButtons, m_IsPagingButtonsDefault);
			SaveAttribute(element, "Label", m_Label, m_IsLabelDefault);
			SaveAttribute(element, "TabLabel", m_TabLabel, m_IsTabLabelDefault);
			SaveAttribute(element, "ViewTable", m_ViewTable, m_IsViewTableDefault);
			SaveAttribute(element, "MaximizedTable", m_MaximizedTable, m_IsMaximizedTableDefault);
			SaveAttribute(element, "Grid", m_Grid, m_IsGridDefault);
			SaveAttribute(element, "Separator", m_Separator, m_IsSeparatorDefault);
			SaveAttribute(element, "Attribute", m_Attribute, m_IsAttributeDefault);
			SaveAttribute(element, "TabAttribute", m_TabAttribute, m_IsTabAttributeDefault);
			SaveAttribute(element, "GridAttribute", m_GridAttribute, m_IsGridAttributeDefault);
			SaveAttribute(element, "TextActionGridAttribute", m_TextActionGridAttribute, m_IsTextActionGridAttributeDefault);
			SaveAttribute(element, "RowNumberGridAttribute", m_RowNumberGridAttribute, m_IsRowNumberGridAttributeDefault);
			SaveAttribute(element, "MemoAttribute", m_MemoAttribute, m_IsMemoAttributeDefault);
			SaveAttribute(element, "TabMemoAttribute", m_TabMemoAttribute, m_IsTabMemoAttributeDefault);
			SaveAttribute(element, "CheckBox", m_CheckBox, m_IsCheckBoxDefault);
			SaveAttribute(element, "TabCheckBox", m_TabCheckBox, m_IsTabCheckBoxDefault);
			SaveAttribute(element, "GridCheckBox", m_GridCheckBox, m_IsGridCheckBoxDefault);
			SaveAttribute(element, "ComboBox", m_ComboBox, m_IsComboBoxDefault);
			SaveAttribute(element, "TabComboBox", m_TabComboBox, m_IsTabComboBoxDefault);
			SaveAttribute(element, "GridComboBox", m_GridComboBox, m_IsGridComboBoxDefault);
			SaveAttribute(element, "RadioButton", m_RadioButton, m_IsRadioButtonDefault);
			SaveAttribute(element, "TabRadioButton", m_TabRadioButton, m_IsTabRadioButtonDefault);
			SaveAttribute(element, "GridRadioButton", m_GridRadioButton, m_IsGridRadioButtonDefault);
			SaveAttribute(element, "PgmName", m_PgmName, m_IsPgmNameDefault);
			SaveAttribute(element, "DataFormCellCategory", m_DataFormCellCategory, m_IsDataFormCellCategoryDefault);
			SaveAttribute(element, "DataCategoryText", m_DataCategoryText, m_IsDataCategoryTextDefault);
			SaveAttribute(element, "TabDataCategoryText", m_TabDataCategoryText, m_IsTabDataCategoryTextDefault);
			SaveAttribute(element, "DataFormCellLabel", m_DataFormCellLabel, m_IsDataFormCellLabelDefault);
			SaveAttribute(element, "DataFormCellAttribute", m_DataFormCellAttribute, m_IsDataFormCellAttributeDefault);
			SaveAttribute(element, "Rectangle", m_Rectangle, m_IsRectangleDefault);
			SaveAttribute(element, "Group", m_Group, m_IsGroupDefault);
			SaveAttribute(element, "GroupWithoutCaption", m_GroupWithoutCaption, m_IsGroupWithoutCaptionDefault);
			SaveAttribute(element, "TabGroup", m_TabGroup, m_IsTabGroupDefault);
			SaveAttribute(element, "TabGroupWithoutCaption", m_TabGroupWithoutCaption, m_IsTabGroupWithoutCaptionDefault);
			SaveAttribute(element, "PagingStatusLabel", m_PagingStatusLabel, m_IsPagingStatusLabelDefault);
			SaveAttribute(element, "PagingStatusText", m_PagingStatusText, m_IsPagingStatusTextDefault);
			SaveAttribute(element, "ComboActionsLabel", m_ComboActionsLabel, m_IsComboActionsLabelDefault);
			SaveAttribute(element, "TabComboActionsLabel", m_TabComboActionsLabel, m_IsTabComboActionsLabelDefault);
			SaveAttribute(element, "ComboActions", m_ComboActions, m_IsComboActionsDefault);
			SaveAttribute(element, "TabComboActions", m_TabComboActions, m_IsTabComboActionsDefault);
			// InternalPath is refreshed from the element after the writes.
			InternalPath = element.InternalPath;
			// Removes the serializing flag set at the start, after InternalPath has been read.
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		/// <summary>
		/// Writes one attribute only when it is overridden and non-null; a true default flag or a
		/// null value leaves the element untouched. Example: after Button = "x" the flag is false
		/// and the value non-null, so Attributes["Button"] becomes "x"; after Button = null it is
		/// skipped.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, Object attValue, bool isAttDefault)
		{
			if (isAttDefault || attValue == null) { }
			else 
			{
				// The indexer stores the value as an Object; for BigButtonLength that is the boxed
				// int.
				element.Attributes[attName] = attValue;
			}
		}

		/// <summary>
		/// Builds a fresh instance and copies each setting through its public setter, which clears
		/// every default flag in the copy. A setting that was default in the source is therefore
		/// written by SaveTo on the copy whenever its value is non-null. Parent, InternalPath and
		/// the element name are not copied, so the copy has no parent and its name stays
		/// "&lt;Unknown&gt;".
		/// </summary>
		public SettingsThemeClassesElement Clone()
		{
			// The constructor's Initialize runs before these assignments, which then replace every
			// setting.
			return new SettingsThemeClassesElement()
			{
				Button = this.Button,
				BigButtonLength = this.BigButtonLength,
				BigButton = this.BigButton,
				ButtonsTable = this.ButtonsTable,
				ButtonsCell = this.ButtonsCell,
				Image = this.Image,
				GridActionImage = this.GridActionImage,
				Prompt = this.Prompt,
				PagingButtons = this.PagingButtons,
				Label = this.Label,
				TabLabel = this.TabLabel,
				ViewTable = this.ViewTable,
				MaximizedTable = this.MaximizedTable,
				Grid = this.Grid,
				Separator = this.Separator,
				Attribute = this.Attribute,
				TabAttribute = this.TabAttribute,
				GridAttribute = this.GridAttribute,
				TextActionGridAttribute = this.TextActionGridAttribute,
				RowNumberGridAttribute = this.RowNumberGridAttribute,
				MemoAttribute = this.MemoAttribute,
				TabMemoAttribute = this.TabMemoAttribute,
				CheckBox = this.CheckBox,
				TabCheckBox = this.TabCheckBox,
				GridCheckBox = this.GridCheckBox,
				ComboBox = this.ComboBox,
				TabComboBox = this.TabComboBox,
				GridComboBox = this.GridComboBox,
				RadioButton = this.RadioButton,
				TabRadioButton = this.TabRadioButton,
				GridRadioButton = this.GridRadioButton,
				PgmName = this.PgmName,
				DataFormCellCategory = this.DataFormCellCategory,
				DataCategoryText = this.DataCategoryText,
				TabDataCategoryText = this.TabDataCategoryText,
				DataFormCellLabel = this.DataFormCellLabel,
				DataFormCellAttribute = this.DataFormCellAttribute,
				Rectangle = this.Rectangle,
				Group = this.Group,
				GroupWithoutCaption = this.GroupWithoutCaption,
				TabGroup = this.TabGroup,
				TabGroupWithoutCaption = this.TabGroupWithoutCaption,
				PagingStatusLabel = this.PagingStatusLabel,
				PagingStatusText = this.PagingStatusText,
				ComboActionsLabel = this.ComboActionsLabel,
				TabComboActionsLabel = this.TabComboActionsLabel,
				ComboActions = this.ComboActions,
				TabComboActions = this.TabComboActions
			};    
		}

		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Clone()
		{
			// Exposes the typed Clone through the interface; the result is the same kind of copy.
			return this.Clone();
		}

		/// <summary>
		/// Resolves a path of child names below this element, which has no children. An empty list
		/// returns this object and any other list throws PatternInstanceException naming the first
		/// entry. Example: an empty list gives this object, while ["Grid"] throws with 'Grid'. A
		/// null list throws a NullReferenceException at the Count check.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}

			// Only the first name is reported; later entries in the path are not looked at.
			string name = path[0];

			// The message uses the runtime type, so a subclass shows its own name.
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", name, this.GetType()));
		}

		/// <summary>
		/// A string that represents the element in a human readable way, used in the IDE, to show it's name
		/// </summary>
		public override string ToString()
		{
			// A fixed display text, the same for every instance whatever its values.
			return "Web Theme Classes";
		}
	}
}
