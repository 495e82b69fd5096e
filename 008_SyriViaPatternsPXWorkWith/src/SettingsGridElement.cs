/*
 * Holds the grid settings of a PXWorkWith settings object and moves them between this typed form
 * and a "Grid" PatternInstanceElement. Each setting is a value field paired with a flag telling
 * whether it still holds its default. Initialize sets the defaults and raises every flag, and each
 * public setter stores its value and clears its flag. LoadFrom copies both values and flags from
 * an element, and SaveTo writes back only the settings whose flag is clear. The empty-data-set
 * background is kept as a knowledge-base reference and is turned into an image or a name on demand
 * through the parent's model. Clone copies through the setters, and nested static classes hold the
 * string constants for the string-valued settings.
 */
using System;
using System.Collections.Generic;

using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Properties;
using Artech.Common.Diagnostics;
using Artech.Genexus.Common;
using Artech.Architecture.Common.Objects;

namespace SyriVia.Patterns.PXWorkWith
{
	/// <summary>
	/// A leaf of the settings tree: GetElement only resolves the empty path, the parent is a
	/// PXWorkWithSettings, and ToString always returns "Grid", the only element type that LoadFrom
	/// and SaveTo accept.
	/// </summary>
	public class SettingsGridElement : IPXWorkWithSettingsElement
	{
		/// <summary>
		/// Name taken from the pattern element in LoadFrom. Initialize resets it to the placeholder
		/// "&lt;Unknown&gt;", and Clone does not carry it over, so a clone reports the placeholder.
		/// </summary>
		protected string m_ElementName;
		/// <summary>
		/// From here on each setting is a value field followed by its m_Is...Default flag. The
		/// flag, not the value, decides persistence: a true flag keeps the setting out of SaveTo,
		/// and a false flag makes SaveTo write the value even when it equals the default.
		/// </summary>
		private string m_BackColorStyle;
		private bool m_IsBackColorStyleDefault;
		private int m_CellSpacing;
		private bool m_IsCellSpacingDefault;
		private int m_CellPadding;
		private bool m_IsCellPaddingDefault;
		private string m_Rules;
		private bool m_IsRulesDefault;
		private string m_Page;
		private bool m_IsPageDefault;
		private bool m_SaveGridState;
		private bool m_IsSaveGridStateDefault;
		private bool m_SaveGridStatePrompt;
		private bool m_IsSaveGridStatePromptDefault;
		private bool m_ShowRememberSearch;
		private bool m_IsShowRememberSearchDefault;
		private bool m_ShowClearSearch;
		private bool m_IsShowClearSearchDefault;
		private string m_AutomaticRefreshProgrammingStyle;
		private bool m_IsAutomaticRefreshProgrammingStyleDefault;
		private bool m_ShowRecordsNotFoundMessage;
		private bool m_IsShowRecordsNotFoundMessageDefault;
		private string m_RecordsNotFoundMessage;
		private bool m_IsRecordsNotFoundMessageDefault;
		private string m_EmptyActionItemText;
		private bool m_IsEmptyActionItemTextDefault;
		private string m_TitleAction;
		private bool m_IsTitleActionDefault;
		private string m_TitleDelete;
		private bool m_IsTitleDeleteDefault;
		private string m_NewLines;
		private bool m_IsNewLinesDefault;
		private string m_AddLines;
		private bool m_IsAddLinesDefault;
		private bool m_GenerateColumnsOrder;
		private bool m_IsGenerateColumnsOrderDefault;
		private string m_UsePagingButtons;
		private bool m_IsUsePagingButtonsDefault;
		private bool m_EnableDisablePaging;
		private bool m_IsEnableDisablePagingDefault;
		private bool m_ShowPagingStatus;
		private bool m_IsShowPagingStatusDefault;
		private bool m_AllowPageRowsChange;
		private bool m_IsAllowPageRowsChangeDefault;
		private bool m_AllowPageJump;
		private bool m_IsAllowPageJumpDefault;
		private bool m_AllowCollapsing;
		private bool m_IsAllowCollapsingDefault;
		private string m_ShowRowSelector;
		private bool m_IsShowRowSelectorDefault;
		private bool m_AllowSelection;
		private bool m_IsAllowSelectionDefault;
		private string m_SelectionColor;
		private bool m_IsSelectionColorDefault;
		private bool m_AllowHover;
		private bool m_IsAllowHoverDefault;
		private string m_HoverColor;
		private bool m_IsHoverColorDefault;
		private bool m_ConvertInGridActions;
		private bool m_IsConvertInGridActionsDefault;
		private bool m_ShowRowNumber;
		private bool m_IsShowRowNumberDefault;
		private string m_PagingProgrammingStyle;
		private bool m_IsPagingProgrammingStyleDefault;
		private string m_GridScroll;
		private bool m_IsGridScrollDefault;
		private string m_GridScrollDisabledBehavior;
		private bool m_IsGridScrollDisabledBehaviorDefault;
		private string m_CustomRender;
		private bool m_IsCustomRenderDefault;
		private int m_SelectionGridHeight;
		private bool m_IsSelectionGridHeightDefault;
		private int m_SelectionGridWidth;
		private bool m_IsSelectionGridWidthDefault;
		private int m_SelectionTwoPaneGridWidth;
		private bool m_IsSelectionTwoPaneGridWidthDefault;
		private int m_TabGridHeight;
		private bool m_IsTabGridHeightDefault;
		private int m_TabGridWidth;
		private bool m_IsTabGridWidthDefault;
		private int m_TabTwoPaneGridWidth;
		private bool m_IsTabTwoPaneGridWidthDefault;
		private int m_PopupGridHeight;
		private bool m_IsPopupGridHeightDefault;
		private int m_PopupGridWidth;
		private bool m_IsPopupGridWidthDefault;
		private int m_PopupTwoPaneGridWidth;
		private bool m_IsPopupTwoPaneGridWidthDefault;
		private int m_AttributeColumnWidth;
		private bool m_IsAttributeColumnWidthDefault;
		private int m_ImageActionColumnWidth;
		private bool m_IsImageActionColumnWidthDefault;
		private int m_RowNumberColumnWidth;
		private bool m_IsRowNumberColumnWidthDefault;
		private int m_RowAlertColumnWidth;
		private bool m_IsRowAlertColumnWidthDefault;
		private int m_CheckBoxColumnWidth;
		private bool m_IsCheckBoxColumnWidthDefault;
		private bool m_CheckGridConfigurable;
		private bool m_IsCheckGridConfigurableDefault;
		private bool m_Stateful;
		private bool m_IsStatefulDefault;
		private bool m_ColumnsHideable;
		private bool m_IsColumnsHideableDefault;
		private bool m_ColumnsLock;
		private bool m_IsColumnsLockDefault;
		private bool m_ColumnsResizable;
		private bool m_IsColumnsResizableDefault;
		private bool m_ColumnsMenuDisabled;
		private bool m_IsColumnsMenuDisabledDefault;
		private bool m_ColumnsSortable;
		private bool m_IsColumnsSortableDefault;
		/// <summary>
		/// The background image is held three ways: the image itself, a reference to it, and its
		/// name. Only the reference is loaded and saved. The image and the name are caches that the
		/// getters fill lazily and that Initialize clears.
		/// </summary>
		private Artech.Genexus.Common.Objects.Image m_EmptyDataSetBackground;
		private KBObjectReference m_EmptyDataSetBackgroundReference;
		private string m_EmptyDataSetBackgroundName;
		/// <summary>
		/// A single flag covers all three background fields. It is loaded and saved under the
		/// reference's attribute name.
		/// </summary>
		private bool m_IsEmptyDataSetBackgroundDefault;
		private string m_ColumnsDescriptionsPosition;
		private bool m_IsColumnsDescriptionsPositionDefault;
		private int m_TitleHeight;
		private bool m_IsTitleHeightDefault;
		private int m_RowHeight;
		private bool m_IsRowHeightDefault;
		/// <summary>
		/// Owning settings object. Settings and the lazy background getters go through it, so it
		/// must be set before they are read. Initialize and LoadFrom leave it unchanged.
		/// </summary>
		private PXWorkWithSettings m_Parent;
		/// <summary>
		/// Path of the pattern element this object was last loaded from or saved to. Initialize
		/// does not reset it and Clone does not copy it.
		/// </summary>
		private string m_InternalPath;
		
		/// <summary>
		/// Starts from the defaults with every flag raised, so a new instance writes nothing in
		/// SaveTo until a setter or LoadFrom clears some flags.
		/// </summary>
		public SettingsGridElement()
		{
			Initialize();
		}
		/// <summary>
		/// Restores every setting to its default and raises every default flag, and also resets the
		/// element name and the background caches. It does not touch Parent or InternalPath.
		/// LoadFrom calls it first, so nothing from an earlier state survives a load.
		/// </summary>
		public void Initialize()
		{			
			// Placeholder until LoadFrom takes the real name from the element.
			m_ElementName = "<Unknown>";
			// This default is the same text as BackColorStyleValue.Report. Several later string
			// defaults are also written as literals that equal constants in the nested value
			// classes, so a constant and its default have to be changed together.
			m_BackColorStyle = "Report";
			m_IsBackColorStyleDefault = true;			
			m_CellSpacing = 0;
			m_IsCellSpacingDefault = true;			
			m_CellPadding = 0;
			m_IsCellPaddingDefault = true;			
			m_Rules = "";
			m_IsRulesDefault = true;			
			m_Page = "";
			m_IsPageDefault = true;			
			// Six setting booleans start true: SaveGridState, EnableDisablePaging, Stateful,
			// ColumnsHideable, ColumnsResizable and ColumnsSortable. All the other setting
			// booleans start false.
			m_SaveGridState = true;
			m_IsSaveGridStateDefault = true;			
			m_SaveGridStatePrompt = false;
			m_IsSaveGridStatePromptDefault = true;			
			m_ShowRememberSearch = false;
			m_IsShowRememberSearchDefault = true;			
			m_ShowClearSearch = false;
			m_IsShowClearSearchDefault = true;			
			m_AutomaticRefreshProgrammingStyle = "GeneXus";
			m_IsAutomaticRefreshProgrammingStyleDefault = true;			
			m_ShowRecordsNotFoundMessage = false;
			m_IsShowRecordsNotFoundMessageDefault = true;			
			// Fixed text defaults for the not-found message, the empty action item and the action
			// and delete column titles. They are only written by SaveTo after a setter or LoadFrom
			// marks them as non-default.
			m_RecordsNotFoundMessage = "Records not found.";
			m_IsRecordsNotFoundMessageDefault = true;			
			m_EmptyActionItemText = "GX_EmptyItemText";
			m_IsEmptyActionItemTextDefault = true;			
			m_TitleAction = "Acciones";
			m_IsTitleActionDefault = true;			
			m_TitleDelete = "Eliminar";
			m_IsTitleDeleteDefault = true;			
			m_NewLines = "<default>";
			m_IsNewLinesDefault = true;			
			m_AddLines = "<default>";
			m_IsAddLinesDefault = true;			
			m_GenerateColumnsOrder = false;
			m_IsGenerateColumnsOrderDefault = true;			
			m_UsePagingButtons = "Template Elements";
			m_IsUsePagingButtonsDefault = true;			
			m_EnableDisablePaging = true;
			m_IsEnableDisablePagingDefault = true;			
			m_ShowPagingStatus = false;
			m_IsShowPagingStatusDefault = true;			
			m_AllowPageRowsChange = false;
			m_IsAllowPageRowsChangeDefault = true;			
			m_AllowPageJump = false;
			m_IsAllowPageJumpDefault = true;			
			m_AllowCollapsing = false;
			m_IsAllowCollapsingDefault = true;			
			m_ShowRowSelector = "Always";
			m_IsShowRowSelectorDefault = true;			
			m_AllowSelection = false;
			m_IsAllowSelectionDefault = true;			
			m_SelectionColor = "527ED1";
			m_IsSelectionColorDefault = true;			
			m_AllowHover = false;
			m_IsAllowHoverDefault = true;			
			m_HoverColor = "86A5DF";
			m_IsHoverColorDefault = true;			
			m_ConvertInGridActions = false;
			m_IsConvertInGridActionsDefault = true;			
			m_ShowRowNumber = false;
			m_IsShowRowNumberDefault = true;			
			m_PagingProgrammingStyle = "PXTools";
			m_IsPagingProgrammingStyleDefault = true;			
			m_GridScroll = "Enabled";
			m_IsGridScrollDefault = true;			
			m_GridScrollDisabledBehavior = "Only on Components";
			m_IsGridScrollDisabledBehaviorDefault = true;			
			// CustomRender is the only setting whose default is null. Because SaveAttribute skips
			// null values, it is never written while it is null, even when it was explicitly set
			// to null.
			m_CustomRender = null;
			m_IsCustomRenderDefault = true;			
			// The selection, tab and popup sizes, including their two-pane widths, all start at 0.
			// They are saved only once explicitly set, so only the flag tells a stored 0 apart
			// from an untouched one.
			m_SelectionGridHeight = 0;
			m_IsSelectionGridHeightDefault = true;			
			m_SelectionGridWidth = 0;
			m_IsSelectionGridWidthDefault = true;			
			m_SelectionTwoPaneGridWidth = 0;
			m_IsSelectionTwoPaneGridWidthDefault = true;			
			m_TabGridHeight = 0;
			m_IsTabGridHeightDefault = true;			
			m_TabGridWidth = 0;
			m_IsTabGridWidthDefault = true;			
			m_TabTwoPaneGridWidth = 0;
			m_IsTabTwoPaneGridWidthDefault = true;			
			m_PopupGridHeight = 0;
			m_IsPopupGridHeightDefault = true;			
			m_PopupGridWidth = 0;
			m_IsPopupGridWidthDefault = true;			
			m_PopupTwoPaneGridWidth = 0;
			m_IsPopupTwoPaneGridWidthDefault = true;			
			// Column widths start at 150 for attribute columns and 20 for the image-action,
			// row-number, row-alert and check-box columns.
			m_AttributeColumnWidth = 150;
			m_IsAttributeColumnWidthDefault = true;			
			m_ImageActionColumnWidth = 20;
			m_IsImageActionColumnWidthDefault = true;			
			m_RowNumberColumnWidth = 20;
			m_IsRowNumberColumnWidthDefault = true;			
			m_RowAlertColumnWidth = 20;
			m_IsRowAlertColumnWidthDefault = true;			
			m_CheckBoxColumnWidth = 20;
			m_IsCheckBoxColumnWidthDefault = true;			
			m_CheckGridConfigurable = false;
			m_IsCheckGridConfigurableDefault = true;			
			m_Stateful = true;
			m_IsStatefulDefault = true;			
			m_ColumnsHideable = true;
			m_IsColumnsHideableDefault = true;			
			m_ColumnsLock = false;
			m_IsColumnsLockDefault = true;			
			m_ColumnsResizable = true;
			m_IsColumnsResizableDefault = true;			
			m_ColumnsMenuDisabled = false;
			m_IsColumnsMenuDisabledDefault = true;			
			m_ColumnsSortable = true;
			m_IsColumnsSortableDefault = true;			
			// All three background fields start null. With no reference, the lazy getters have
			// nothing to resolve and return null.
			m_EmptyDataSetBackground = null;
			m_EmptyDataSetBackgroundReference = null;
			m_EmptyDataSetBackgroundName = null;
			m_IsEmptyDataSetBackgroundDefault = true;			
			m_ColumnsDescriptionsPosition = "As Grid Titles";
			m_IsColumnsDescriptionsPositionDefault = true;			
			// Title and row heights both start at 20.
			m_TitleHeight = 20;
			m_IsTitleHeightDefault = true;			
			m_RowHeight = 20;
			m_IsRowHeightDefault = true;			
		}
		
		/// <summary>
		/// Delegates to the parent through the IPXWorkWithSettingsElement interface and returns
		/// whatever the parent reports as its settings object. Parent must be set before this is
		/// read.
		/// </summary>
		public PXWorkWithSettings Settings
		{
			get { return ((IPXWorkWithSettingsElement)Parent).Settings;	}
		}
		
		/// <summary>
		/// The setter is internal, so only code in this assembly attaches the element to its owner.
		/// </summary>
		public PXWorkWithSettings Parent
		{
			get { return m_Parent;	}
			internal set { m_Parent = value;	}
		}
		/// <summary>
		/// Explicit interface form returns the same parent, typed as the interface.
		/// </summary>
		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Parent
		{	get { return Parent;	}	}
		
		/// <summary>
		/// Internal read-only access to the name loaded from the element.
		/// </summary>
		internal string ElementName
		{
			get { return m_ElementName;	}
		}
				
		/// <summary>
		/// Every value setter below has this shape: it stores the value and clears the matching
		/// default flag, with no validation and no comparison against the old value. Assigning the
		/// default value back therefore still marks the setting as user-set, and SaveTo will write
		/// it.
		/// </summary>
		public string BackColorStyle
		{	get { return m_BackColorStyle;	}
			set
			{ m_BackColorStyle = value;	m_IsBackColorStyleDefault = false;	}
		}
			
		/// <summary>
		/// Example: after CellSpacing = 0 the value equals its default, yet m_IsCellSpacingDefault
		/// is false, so SaveTo writes CellSpacing as 0 to the element.
		/// </summary>
		public int CellSpacing
		{	get { return m_CellSpacing;	}
			set
			{ m_CellSpacing = value;	m_IsCellSpacingDefault = false;	}
		}
			
		public int CellPadding
		{	get { return m_CellPadding;	}
			set
			{ m_CellPadding = value;	m_IsCellPaddingDefault = false;	}
		}
			
		public string Rules
		{	get { return m_Rules;	}
			set
			{ m_Rules = value;	m_IsRulesDefault = false;	}
		}
			
		public string Page
		{	get { return m_Page;	}
			set
			{ m_Page = value;	m_IsPageDefault = false;	}
		}
			
		public bool SaveGridState
		{	get { return m_SaveGridState;	}
			set
			{ m_SaveGridState = value;	m_IsSaveGridStateDefault = false;	}
		}
			
		/// <summary>
		/// Stored and saved independently of SaveGridState; nothing in this class ties the two
		/// together.
		/// </summary>
		public bool SaveGridStatePrompt
		{	get { return m_SaveGridStatePrompt;	}
			set
			{ m_SaveGridStatePrompt = value;	m_IsSaveGridStatePromptDefault = false;	}
		}
			
		public bool ShowRememberSearch
		{	get { return m_ShowRememberSearch;	}
			set
			{ m_ShowRememberSearch = value;	m_IsShowRememberSearchDefault = false;	}
		}
			
		public bool ShowClearSearch
		{	get { return m_ShowClearSearch;	}
			set
			{ m_ShowClearSearch = value;	m_IsShowClearSearchDefault = false;	}
		}
			
		/// <summary>
		/// The expected values are the constants in AutomaticRefreshProgrammingStyleValue. Neither
		/// the setter nor LoadFrom checks input against them.
		/// </summary>
		public string AutomaticRefreshProgrammingStyle
		{	get { return m_AutomaticRefreshProgrammingStyle;	}
			set
			{ m_AutomaticRefreshProgrammingStyle = value;	m_IsAutomaticRefreshProgrammingStyleDefault = false;	}
		}
			
		public bool ShowRecordsNotFoundMessage
		{	get { return m_ShowRecordsNotFoundMessage;	}
			set
			{ m_ShowRecordsNotFoundMessage = value;	m_IsShowRecordsNotFoundMessageDefault = false;	}
		}
			
		/// <summary>
		/// The message text is kept whether or not ShowRecordsNotFoundMessage is on, and each of
		/// the two has its own flag.
		/// </summary>
		public string RecordsNotFoundMessage
		{	get { return m_RecordsNotFoundMessage;	}
			set
			{ m_RecordsNotFoundMessage = value;	m_IsRecordsNotFoundMessageDefault = false;	}
		}
			
		public string EmptyActionItemText
		{	get { return m_EmptyActionItemText;	}
			set
			{ m_EmptyActionItemText = value;	m_IsEmptyActionItemTextDefault = false;	}
		}
			
		public string TitleAction
		{	get { return m_TitleAction;	}
			set
			{ m_TitleAction = value;	m_IsTitleActionDefault = false;	}
		}
			
		public string TitleDelete
		{	get { return m_TitleDelete;	}
			set
			{ m_TitleDelete = value;	m_IsTitleDeleteDefault = false;	}
		}
			
		public string NewLines
		{	get { return m_NewLines;	}
			set
			{ m_NewLines = value;	m_IsNewLinesDefault = false;	}
		}
			
		public string AddLines
		{	get { return m_AddLines;	}
			set
			{ m_AddLines = value;	m_IsAddLinesDefault = false;	}
		}
			
		public bool GenerateColumnsOrder
		{	get { return m_GenerateColumnsOrder;	}
			set
			{ m_GenerateColumnsOrder = value;	m_IsGenerateColumnsOrderDefault = false;	}
		}
			
		/// <summary>
		/// Expected values are listed in UsePagingButtonsValue; any string is accepted.
		/// </summary>
		public string UsePagingButtons
		{	get { return m_UsePagingButtons;	}
			set
			{ m_UsePagingButtons = value;	m_IsUsePagingButtonsDefault = false;	}
		}
			
		public bool EnableDisablePaging
		{	get { return m_EnableDisablePaging;	}
			set
			{ m_EnableDisablePaging = value;	m_IsEnableDisablePagingDefault = false;	}
		}
			
		public bool ShowPagingStatus
		{	get { return m_ShowPagingStatus;	}
			set
			{ m_ShowPagingStatus = value;	m_IsShowPagingStatusDefault = false;	}
		}
			
		public bool AllowPageRowsChange
		{	get { return m_AllowPageRowsChange;	}
			set
			{ m_AllowPageRowsChange = value;	m_IsAllowPageRowsChangeDefault = false;	}
		}
			
		public bool AllowPageJump
		{	get { return m_AllowPageJump;	}
			set
			{ m_AllowPageJump = value;	m_IsAllowPageJumpDefault = false;	}
		}
			
		public bool AllowCollapsing
		{	get { return m_AllowCollapsing;	}
			set
			{ m_AllowCollapsing = value;	m_IsAllowCollapsingDefault = false;	}
		}
			
		/// <summary>
		/// Expected values are listed in ShowRowSelectorValue; any string is accepted.
		/// </summary>
		public string ShowRowSelector
		{	get { return m_ShowRowSelector;	}
			set
			{ m_ShowRowSelector = value;	m_IsShowRowSelectorDefault = false;	}
		}
			
		public bool AllowSelection
		{	get { return m_AllowSelection;	}
			set
			{ m_AllowSelection = value;	m_IsAllowSelectionDefault = false;	}
		}
			
		/// <summary>
		/// Stored and saved independently of AllowSelection.
		/// </summary>
		public string SelectionColor
		{	get { return m_SelectionColor;	}
			set
			{ m_SelectionColor = value;	m_IsSelectionColorDefault = false;	}
		}
			
		public bool AllowHover
		{	get { return m_AllowHover;	}
			set
			{ m_AllowHover = value;	m_IsAllowHoverDefault = false;	}
		}
			
		/// <summary>
		/// Stored and saved independently of AllowHover.
		/// </summary>
		public string HoverColor
		{	get { return m_HoverColor;	}
			set
			{ m_HoverColor = value;	m_IsHoverColorDefault = false;	}
		}
			
		public bool ConvertInGridActions
		{	get { return m_ConvertInGridActions;	}
			set
			{ m_ConvertInGridActions = value;	m_IsConvertInGridActionsDefault = false;	}
		}
			
		public bool ShowRowNumber
		{	get { return m_ShowRowNumber;	}
			set
			{ m_ShowRowNumber = value;	m_IsShowRowNumberDefault = false;	}
		}
			
		/// <summary>
		/// Expected values are listed in PagingProgrammingStyleValue; any string is accepted.
		/// </summary>
		public string PagingProgrammingStyle
		{	get { return m_PagingProgrammingStyle;	}
			set
			{ m_PagingProgrammingStyle = value;	m_IsPagingProgrammingStyleDefault = false;	}
		}
			
		/// <summary>
		/// Expected values are listed in GridScrollValue; any string is accepted.
		/// </summary>
		public string GridScroll
		{	get { return m_GridScroll;	}
			set
			{ m_GridScroll = value;	m_IsGridScrollDefault = false;	}
		}
			
		/// <summary>
		/// Expected values are listed in GridScrollDisabledBehaviorValue; any string is accepted.
		/// </summary>
		public string GridScrollDisabledBehavior
		{	get { return m_GridScrollDisabledBehavior;	}
			set
			{ m_GridScrollDisabledBehavior = value;	m_IsGridScrollDisabledBehaviorDefault = false;	}
		}
			
		/// <summary>
		/// Setting this to null clears the default flag, yet SaveAttribute still writes nothing
		/// because the value is null.
		/// </summary>
		public string CustomRender
		{	get { return m_CustomRender;	}
			set
			{ m_CustomRender = value;	m_IsCustomRenderDefault = false;	}
		}
			
		/// <summary>
		/// Selection, tab and popup each have the same three sizes: a height, a width and a
		/// two-pane width. Each size is flagged on its own.
		/// </summary>
		public int SelectionGridHeight
		{	get { return m_SelectionGridHeight;	}
			set
			{ m_SelectionGridHeight = value;	m_IsSelectionGridHeightDefault = false;	}
		}
			
		public int SelectionGridWidth
		{	get { return m_SelectionGridWidth;	}
			set
			{ m_SelectionGridWidth = value;	m_IsSelectionGridWidthDefault = false;	}
		}
			
		public int SelectionTwoPaneGridWidth
		{	get { return m_SelectionTwoPaneGridWidth;	}
			set
			{ m_SelectionTwoPaneGridWidth = value;	m_IsSelectionTwoPaneGridWidthDefault = false;	}
		}
			
		public int TabGridHeight
		{	get { return m_TabGridHeight;	}
			set
			{ m_TabGridHeight = value;	m_IsTabGridHeightDefault = false;	}
		}
			
		public int TabGridWidth
		{	get { return m_TabGridWidth;	}
			set
			{ m_TabGridWidth = value;	m_IsTabGridWidthDefault = false;	}
		}
			
		public int TabTwoPaneGridWidth
		{	get { return m_TabTwoPaneGridWidth;	}
			set
			{ m_TabTwoPaneGridWidth = value;	m_IsTabTwoPaneGridWidthDefault = false;	}
		}
			
		public int PopupGridHeight
		{	get { return m_PopupGridHeight;	}
			set
			{ m_PopupGridHeight = value;	m_IsPopupGridHeightDefault = false;	}
		}
			
		public int PopupGridWidth
		{	get { return m_PopupGridWidth;	}
			set
			{ m_PopupGridWidth = value;	m_IsPopupGridWidthDefault = false;	}
		}
			
		public int PopupTwoPaneGridWidth
		{	get { return m_PopupTwoPaneGridWidth;	}
			set
			{ m_PopupTwoPaneGridWidth = value;	m_IsPopupTwoPaneGridWidthDefault = false;	}
		}
			
		public int AttributeColumnWidth
		{	get { return m_AttributeColumnWidth;	}
			set
			{ m_AttributeColumnWidth = value;	m_IsAttributeColumnWidthDefault = false;	}
		}
			
		public int ImageActionColumnWidth
		{	get { return m_ImageActionColumnWidth;	}
			set
			{ m_ImageActionColumnWidth = value;	m_IsImageActionColumnWidthDefault = false;	}
		}
			
		public int RowNumberColumnWidth
		{	get { return m_RowNumberColumnWidth;	}
			set
			{ m_RowNumberColumnWidth = value;	m_IsRowNumberColumnWidthDefault = false;	}
		}
			
		public int RowAlertColumnWidth
		{	get { return m_RowAlertColumnWidth;	}
			set
			{ m_RowAlertColumnWidth = value;	m_IsRowAlertColumnWidthDefault = false;	}
		}
			
		public int CheckBoxColumnWidth
		{	get { return m_CheckBoxColumnWidth;	}
			set
			{ m_CheckBoxColumnWidth = value;	m_IsCheckBoxColumnWidthDefault = false;	}
		}
			
		public bool CheckGridConfigurable
		{	get { return m_CheckGridConfigurable;	}
			set
			{ m_CheckGridConfigurable = value;	m_IsCheckGridConfigurableDefault = false;	}
		}
			
		public bool Stateful
		{	get { return m_Stateful;	}
			set
			{ m_Stateful = value;	m_IsStatefulDefault = false;	}
		}
			
		public bool ColumnsHideable
		{	get { return m_ColumnsHideable;	}
			set
			{ m_ColumnsHideable = value;	m_IsColumnsHideableDefault = false;	}
		}
			
		public bool ColumnsLock
		{	get { return m_ColumnsLock;	}
			set
			{ m_ColumnsLock = value;	m_IsColumnsLockDefault = false;	}
		}
			
		public bool ColumnsResizable
		{	get { return m_ColumnsResizable;	}
			set
			{ m_ColumnsResizable = value;	m_IsColumnsResizableDefault = false;	}
		}
			
		public bool ColumnsMenuDisabled
		{	get { return m_ColumnsMenuDisabled;	}
			set
			{ m_ColumnsMenuDisabled = value;	m_IsColumnsMenuDisabledDefault = false;	}
		}
			
		public bool ColumnsSortable
		{	get { return m_ColumnsSortable;	}
			set
			{ m_ColumnsSortable = value;	m_IsColumnsSortableDefault = false;	}
		}
			
		/// <summary>
		/// The getter is lazy. On the first read after a load it turns the stored reference into an
		/// image and caches it, and later reads return the cached image without consulting the
		/// model.
		/// </summary>
		public Artech.Genexus.Common.Objects.Image EmptyDataSetBackground
		{
			get
			{
				// Resolution happens only when no image is cached and a reference exists. With
				// neither, the getter returns null.
				if(m_EmptyDataSetBackground == null && m_EmptyDataSetBackgroundReference != null)
				{
					// Needs Settings, and so Parent, to be set. The cast assumes the reference
					// points at an image.
					m_EmptyDataSetBackground = (Artech.Genexus.Common.Objects.Image) m_EmptyDataSetBackgroundReference.GetKBObject(this.Settings.Model);
				}
				
				return m_EmptyDataSetBackground;
			}
			// Keeps image, reference and name in step. A non-null image gives a new reference and
			// the image's current name, and a null image clears both. In either case the setting
			// counts as user-set.
			set
			{
				m_EmptyDataSetBackground = value;
				// SaveTo persists the reference, so this line is what makes a newly chosen image
				// reach the element on the next save.
				m_EmptyDataSetBackgroundReference = m_EmptyDataSetBackground != null ? new KBObjectReference(m_EmptyDataSetBackground) : null;
				m_EmptyDataSetBackgroundName = m_EmptyDataSetBackground != null ? m_EmptyDataSetBackground.Name : null;
				
				m_IsEmptyDataSetBackgroundDefault = false;
			}
		}
		
		/// <summary>
		/// Read-only name of the background. After LoadFrom only the reference is known, so the
		/// first read asks the model for the referenced object's name and caches it. After the
		/// setter, the name comes straight from the image.
		/// </summary>
		public string EmptyDataSetBackgroundName
		{
			get{
				if(m_EmptyDataSetBackgroundName == null && m_EmptyDataSetBackgroundReference != null)
				{
					// Like the image getter, this needs Parent to be set. It fetches only the name
					// and leaves the image unresolved.
					m_EmptyDataSetBackgroundName = m_EmptyDataSetBackgroundReference.GetName(this.Settings.Model);
				}
				return m_EmptyDataSetBackgroundName;
			}
		}
			
		/// <summary>
		/// Expected values are listed in ColumnsDescriptionsPositionValue; any string is accepted.
		/// </summary>
		public string ColumnsDescriptionsPosition
		{	get { return m_ColumnsDescriptionsPosition;	}
			set
			{ m_ColumnsDescriptionsPosition = value;	m_IsColumnsDescriptionsPositionDefault = false;	}
		}
			
		public int TitleHeight
		{	get { return m_TitleHeight;	}
			set
			{ m_TitleHeight = value;	m_IsTitleHeightDefault = false;	}
		}
			
		public int RowHeight
		{	get { return m_RowHeight;	}
			set
			{ m_RowHeight = value;	m_IsRowHeightDefault = false;	}
		}
			
		/// <summary>
		/// Set by LoadFrom from the source element, and by SaveTo from the target element after its
		/// attributes are written.
		/// </summary>
		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}
		
		/// <summary>
		/// Replaces the whole state with the contents of a "Grid" pattern element. After the type
		/// check and Initialize, each setting is read together with the element's own default
		/// status. A setting the user never touched therefore stays flagged as default and is again
		/// skipped by SaveTo. Parent is not changed.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			
			if (element == null)
				throw new ArgumentNullException("element");

			// Any element type other than "Grid" is rejected with a PatternInstanceException that
			// names this class.
			if (element.Type != "Grid")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Grid"));

			// Resetting here discards the background image and name cached from an earlier load,
			// so they are resolved again from the new reference. InternalPath, assigned just
			// above, is not affected by Initialize.
			Initialize();
			
			m_ElementName = element.Name;

			// Each pair reads the typed value and, separately, whether the element still considers
			// that attribute default. The flag is copied as the element reports it, not worked out
			// by comparing the value with this class's defaults.
			m_BackColorStyle = element.Attributes.GetPropertyValue<string>("BackColorStyle");		
			m_IsBackColorStyleDefault = element.Attributes.IsPropertyDefault("BackColorStyle");	

			m_CellSpacing = element.Attributes.GetPropertyValue<int>("CellSpacing");		
			m_IsCellSpacingDefault = element.Attributes.IsPropertyDefault("CellSpacing");	

			m_CellPadding = element.Attributes.GetPropertyValue<int>("CellPadding");		
			m_IsCellPaddingDefault = element.Attributes.IsPropertyDefault("CellPadding");	

			m_Rules = element.Attributes.GetPropertyValue<string>("Rules");		
			m_IsRulesDefault = element.Attributes.IsPropertyDefault("Rules");	

			m_Page = element.Attributes.GetPropertyValue<string>("Page");		
			m_IsPageDefault = element.Attributes.IsPropertyDefault("Page");	

			m_SaveGridState = element.Attributes.GetPropertyValue<bool>("SaveGridState");		
			m_IsSaveGridStateDefault = element.Attributes.IsPropertyDefault("SaveGridState");	

			m_SaveGridStatePrompt = element.Attributes.GetPropertyValue<bool>("SaveGridStatePrompt");		
			m_IsSaveGridStatePromptDefault = element.Attributes.IsPropertyDefault("SaveGridStatePrompt");	

			m_ShowRememberSearch = element.Attributes.GetPropertyValue<bool>("ShowRememberSearch");		
			m_IsShowRememberSearchDefault = element.Attributes.IsPropertyDefault("ShowRememberSearch");	

			m_ShowClearSearch = element.Attributes.GetPropertyValue<bool>("ShowClearSearch");		
			m_IsShowClearSearchDefault = element.Attributes.IsPropertyDefault("ShowClearSearch");	

			m_AutomaticRefreshProgrammingStyle = element.Attributes.GetPropertyValue<string>("AutomaticRefreshProgrammingStyle");		
			m_IsAutomaticRefreshProgrammingStyleDefault = element.Attributes.IsPropertyDefault("AutomaticRefreshProgrammingStyle");	

			m_ShowRecordsNotFoundMessage = element.Attributes.GetPropertyValue<bool>("ShowRecordsNotFoundMessage");		
			m_IsShowRecordsNotFoundMessageDefault = element.Attributes.IsPropertyDefault("ShowRecordsNotFoundMessage");	

			m_RecordsNotFoundMessage = element.Attributes.GetPropertyValue<string>("RecordsNotFoundMessage");		
			m_IsRecordsNotFoundMessageDefault = element.Attributes.IsPropertyDefault("RecordsNotFoundMessage");	

			m_EmptyActionItemText = element.Attributes.GetPropertyValue<string>("EmptyActionItemText");		
			m_IsEmptyActionItemTextDefault = element.Attributes.IsPropertyDefault("EmptyActionItemText");	

			m_TitleAction = element.Attributes.GetPropertyValue<string>("TitleAction");		
			m_IsTitleActionDefault = element.Attributes.IsPropertyDefault("TitleAction");	

			m_TitleDelete = element.Attributes.GetPropertyValue<string>("TitleDelete");		
			m_IsTitleDeleteDefault = element.Attributes.IsPropertyDefault("TitleDelete");	

			m_NewLines = element.Attributes.GetPropertyValue<string>("NewLines");		
			m_IsNewLinesDefault = element.Attributes.IsPropertyDefault("NewLines");	

			m_AddLines = element.Attributes.GetPropertyValue<string>("AddLines");		
			m_IsAddLinesDefault = element.Attributes.IsPropertyDefault("AddLines");	

			m_GenerateColumnsOrder = element.Attributes.GetPropertyValue<bool>("GenerateColumnsOrder");		
			m_IsGenerateColumnsOrderDefault = element.Attributes.IsPropertyDefault("GenerateColumnsOrder");	

			m_UsePagingButtons = element.Attributes.GetPropertyValue<string>("UsePagingButtons");		
			m_IsUsePagingButtonsDefault = element.Attributes.IsPropertyDefault("UsePagingButtons");	

			m_EnableDisablePaging = element.Attributes.GetPropertyValue<bool>("EnableDisablePaging");		
			m_IsEnableDisablePagingDefault = element.Attributes.IsPropertyDefault("EnableDisablePaging");	

			m_ShowPagingStatus = element.Attributes.GetPropertyValue<bool>("ShowPagingStatus");		
			m_IsShowPagingStatusDefault = element.Attributes.IsPropertyDefault("ShowPagingStatus");	

			m_AllowPageRowsChange = element.Attributes.GetPropertyValue<bool>("AllowPageRowsChange");		
			m_IsAllowPageRowsChangeDefault = element.Attributes.IsPropertyDefault("AllowPageRowsChange");	

			m_AllowPageJump = element.Attributes.GetPropertyValue<bool>("AllowPageJump");		
			m_IsAllowPageJumpDefault = element.Attributes.IsPropertyDefault("AllowPageJump");	

			m_AllowCollapsing = element.Attributes.GetPropertyValue<bool>("AllowCollapsing");		
			m_IsAllowCollapsingDefault = element.Attributes.IsPropertyDefault("AllowCollapsing");	

			m_ShowRowSelector = element.Attributes.GetPropertyValue<string>("ShowRowSelector");		
			m_IsShowRowSelectorDefault = element.Attributes.IsPropertyDefault("ShowRowSelector");	

			m_AllowSelection = element.Attributes.GetPropertyValue<bool>("AllowSelection");		
			m_IsAllowSelectionDefault = element.Attributes.IsPropertyDefault("AllowSelection");	

			m_SelectionColor = element.Attributes.GetPropertyValue<string>("SelectionColor");		
			m_IsSelectionColorDefault = element.Attributes.IsPropertyDefault("SelectionColor");	

			m_AllowHover = element.Attributes.GetPropertyValue<bool>("AllowHover");		
			m_IsAllowHoverDefault = element.Attributes.IsPropertyDefault("AllowHover");	

			m_HoverColor = element.Attributes.GetPropertyValue<string>("HoverColor");		
			m_IsHoverColorDefault = element.Attributes.IsPropertyDefault("HoverColor");	

			m_ConvertInGridActions = element.Attributes.GetPropertyValue<bool>("ConvertInGridActions");		
			m_IsConvertInGridActionsDefault = element.Attributes.IsPropertyDefault("ConvertInGridActions");	

			m_ShowRowNumber = element.Attributes.GetPropertyValue<bool>("ShowRowNumber");		
			m_IsShowRowNumberDefault = element.Attributes.IsPropertyDefault("ShowRowNumber");	

			m_PagingProgrammingStyle = element.Attributes.GetPropertyValue<string>("PagingProgrammingStyle");		
			m_IsPagingProgrammingStyleDefault = element.Attributes.IsPropertyDefault("PagingProgrammingStyle");	

			m_GridScroll = element.Attributes.GetPropertyValue<string>("GridScroll");		
			m_IsGridScrollDefault = element.Attributes.IsPropertyDefault("GridScroll");	

			m_GridScrollDisabledBehavior = element.Attributes.GetPropertyValue<string>("GridScrollDisabledBehavior");		
			m_IsGridScrollDisabledBehaviorDefault = element.Attributes.IsPropertyDefault("GridScrollDisabledBehavior");	

			m_CustomRender = element.Attributes.GetPropertyValue<string>("CustomRender");		
			m_IsCustomRenderDefault = element.Attributes.IsPropertyDefault("CustomRender");	

			m_SelectionGridHeight = element.Attributes.GetPropertyValue<int>("SelectionGridHeight");		
			m_IsSelectionGridHeightDefault = element.Attributes.IsPropertyDefault("SelectionGridHeight");	

			m_SelectionGridWidth = element.Attributes.GetPropertyValue<int>("SelectionGridWidth");		
			m_IsSelectionGridWidthDefault = element.Attributes.IsPropertyDefault("SelectionGridWidth");	

			m_SelectionTwoPaneGridWidth = element.Attributes.GetPropertyValue<int>("SelectionTwoPaneGridWidth");		
			m_IsSelectionTwoPaneGridWidthDefault = element.Attributes.IsPropertyDefault("SelectionTwoPaneGridWidth");	

			m_TabGridHeight = element.Attributes.GetPropertyValue<int>("TabGridHeight");		
			m_IsTabGridHeightDefault = element.Attributes.IsPropertyDefault("TabGridHeight");	

			m_TabGridWidth = element.Attributes.GetPropertyValue<int>("TabGridWidth");		
			m_IsTabGridWidthDefault = element.Attributes.IsPropertyDefault("TabGridWidth");	

			m_TabTwoPaneGridWidth = element.Attributes.GetPropertyValue<int>("TabTwoPaneGridWidth");		
			m_IsTabTwoPaneGridWidthDefault = element.Attributes.IsPropertyDefault("TabTwoPaneGridWidth");	

			m_PopupGridHeight = element.Attributes.GetPropertyValue<int>("PopupGridHeight");		
			m_IsPopupGridHeightDefault = element.Attributes.IsPropertyDefault("PopupGridHeight");	

			m_PopupGridWidth = element.Attributes.GetPropertyValue<int>("PopupGridWidth");		
			m_IsPopupGridWidthDefault = element.Attributes.IsPropertyDefault("PopupGridWidth");	

			m_PopupTwoPaneGridWidth = element.Attributes.GetPropertyValue<int>("PopupTwoPaneGridWidth");		
			m_IsPopupTwoPaneGridWidthDefault = element.Attributes.IsPropertyDefault("PopupTwoPaneGridWidth");	

			m_AttributeColumnWidth = element.Attributes.GetPropertyValue<int>("AttributeColumnWidth");		
			m_IsAttributeColumnWidthDefault = element.Attributes.IsPropertyDefault("AttributeColumnWidth");	

			m_ImageActionColumnWidth = element.Attributes.GetPropertyValue<int>("ImageActionColumnWidth");		
			m_IsImageActionColumnWidthDefault = element.Attributes.IsPropertyDefault("ImageActionColumnWidth");	

			m_RowNumberColumnWidth = element.Attributes.GetPropertyValue<int>("RowNumberColumnWidth");		
			m_IsRowNumberColumnWidthDefault = element.Attributes.IsPropertyDefault("RowNumberColumnWidth");	

			m_RowAlertColumnWidth = element.Attributes.GetPropertyValue<int>("RowAlertColumnWidth");		
			m_IsRowAlertColumnWidthDefault = element.Attributes.IsPropertyDefault("RowAlertColumnWidth");	

			m_CheckBoxColumnWidth = element.Attributes.GetPropertyValue<int>("CheckBoxColumnWidth");		
			m_IsCheckBoxColumnWidthDefault = element.Attributes.IsPropertyDefault("CheckBoxColumnWidth");	

			m_CheckGridConfigurable = element.Attributes.GetPropertyValue<bool>("CheckGridConfigurable");		
			m_IsCheckGridConfigurableDefault = element.Attributes.IsPropertyDefault("CheckGridConfigurable");	

			m_Stateful = element.Attributes.GetPropertyValue<bool>("Stateful");		
			m_IsStatefulDefault = element.Attributes.IsPropertyDefault("Stateful");	

			m_ColumnsHideable = element.Attributes.GetPropertyValue<bool>("ColumnsHideable");		
			m_IsColumnsHideableDefault = element.Attributes.IsPropertyDefault("ColumnsHideable");	

			m_ColumnsLock = element.Attributes.GetPropertyValue<bool>("ColumnsLock");		
			m_IsColumnsLockDefault = element.Attributes.IsPropertyDefault("ColumnsLock");	

			m_ColumnsResizable = element.Attributes.GetPropertyValue<bool>("ColumnsResizable");		
			m_IsColumnsResizableDefault = element.Attributes.IsPropertyDefault("ColumnsResizable");	

			m_ColumnsMenuDisabled = element.Attributes.GetPropertyValue<bool>("ColumnsMenuDisabled");		
			m_IsColumnsMenuDisabledDefault = element.Attributes.IsPropertyDefault("ColumnsMenuDisabled");	

			m_ColumnsSortable = element.Attributes.GetPropertyValue<bool>("ColumnsSortable");		
			m_IsColumnsSortableDefault = element.Attributes.IsPropertyDefault("ColumnsSortable");	

			// Only the reference is read for the background; the image and its name stay null
			// until first requested through the getters. Its flag is read under the same attribute
			// name that SaveTo writes.
			m_EmptyDataSetBackgroundReference = element.Attributes.GetPropertyValue<KBObjectReference>("EmptyDataSetBackgroundReference");
			m_IsEmptyDataSetBackgroundDefault = element.Attributes.IsPropertyDefault("EmptyDataSetBackgroundReference");	

			m_ColumnsDescriptionsPosition = element.Attributes.GetPropertyValue<string>("ColumnsDescriptionsPosition");		
			m_IsColumnsDescriptionsPositionDefault = element.Attributes.IsPropertyDefault("ColumnsDescriptionsPosition");	

			m_TitleHeight = element.Attributes.GetPropertyValue<int>("TitleHeight");		
			m_IsTitleHeightDefault = element.Attributes.IsPropertyDefault("TitleHeight");	

			m_RowHeight = element.Attributes.GetPropertyValue<int>("RowHeight");		
			m_IsRowHeightDefault = element.Attributes.IsPropertyDefault("RowHeight");	

		}
		
		/// <summary>
		/// Writes the settings into a "Grid" pattern element, skipping every setting whose flag is
		/// raised or whose value is null. A load followed by a save therefore keeps untouched
		/// settings at their defaults. Example: after Initialize and then HoverColor = "FFFFFF",
		/// HoverColor is the only attribute written.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");

			// Same type check as LoadFrom, with the message naming a save instead of a load.
			if (element.Type != "Grid")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Grid"));

			// The element is initialized before any attribute is written, so the writes below
			// start from the element's own initial state.
			element.Initialize();
			
			// The marker property is raised with SilentSetPropertyValue before the first write and
			// cleared with SilentResetProperty after the last one, so every attribute write below
			// happens while it is set.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			SaveAttribute(element, "BackColorStyle", m_BackColorStyle, m_IsBackColorStyleDefault);
			SaveAttribute(element, "CellSpacing", m_CellSpacing, m_IsCellSpacingDefault);
			SaveAttribute(element, "CellPadding", m_CellPadding, m_IsCellPaddingDefault);
			SaveAttribute(element, "Rules", m_Rules, m_IsRulesDefault);
			SaveAttribute(element, "Page", m_Page, m_IsPageDefault);
			SaveAttribute(element, "SaveGridState", m_SaveGridState, m_IsSaveGridStateDefault);
			SaveAttribute(element, "SaveGridStatePrompt", m_SaveGridStatePrompt, m_IsSaveGridStatePromptDefault);
			SaveAttribute(element, "ShowRememberSearch", m_ShowRememberSearch, m_IsShowRememberSearchDefault);
			SaveAttribute(element, "ShowClearSearch", m_ShowClearSearch, m_IsShowClearSearchDefault);
			SaveAttribute(element, "AutomaticRefreshProgrammingStyle", m_AutomaticRefreshProgrammingStyle, m_IsAutomaticRefreshProgrammingStyleDefault);
			SaveAttribute(element, "ShowRecordsNotFoundMessage", m_ShowRecordsNotFoundMessage, m_IsShowRecordsNotFoundMessageDefault);
			SaveAttribute(element, "RecordsNotFoundMessage", m_RecordsNotFoundMessage, m_IsRecordsNotFoundMessageDefault);
			SaveAttribute(element, "EmptyActionItemText", m_EmptyActionItemText, m_IsEmptyActionItemTextDefault);
			SaveAttribute(element, "TitleAction", m_TitleAction, m_IsTitleActionDefault);
			SaveAttribute(element, "TitleDelete", m_TitleDelete, m_IsTitleDeleteDefault);
			SaveAttribute(element, "NewLines", m_NewLines, m_IsNewLinesDefault);
			SaveAttribute(element, "AddLines", m_AddLines, m_IsAddLinesDefault);
			SaveAttribute(element, "GenerateColumnsOrder", m_GenerateColumnsOrder, m_IsGenerateColumnsOrderDefault);
			SaveAttribute(element, "UsePagingButtons", m_UsePagingButtons, m_IsUsePagingButtonsDefault);
			SaveAttribute(element, "EnableDisablePaging", m_EnableDisablePaging, m_IsEnableDisablePagingDefault);
			SaveAttribute(element, "ShowPagingStatus", m_ShowPagingStatus, m_IsShowPagingStatusDefault);
			SaveAttribute(element, "AllowPageRowsChange", m_AllowPageRowsChange, m_IsAllowPageRowsChangeDefault);
			SaveAttribute(element, "AllowPageJump", m_AllowPageJump, m_IsAllowPageJumpDefault);
			SaveAttribute(element, "AllowCollapsing", m_AllowCollapsing, m_IsAllowCollapsingDefault);
			SaveAttribute(element, "ShowRowSelector", m_ShowRowSelector, m_IsShowRowSelectorDefault);
			SaveAttribute(element, "AllowSelection", m_AllowSelection, m_IsAllowSelectionDefault);
			SaveAttribute(element, "SelectionColor", m_SelectionColor, m_IsSelectionColorDefault);
			SaveAttribute(element, "AllowHover", m_AllowHover, m_IsAllowHoverDefault);
			SaveAttribute(element, "HoverColor", m_HoverColor, m_IsHoverColorDefault);
			SaveAttribute(element, "ConvertInGridActions", m_ConvertInGridActions, m_IsConvertInGridActionsDefault);
			SaveAttribute(element, "ShowRowNumber", m_ShowRowNumber, m_IsShowRowNumberDefault);
			SaveAttribute(element, "PagingProgrammingStyle", m_PagingProgrammingStyle, m_IsPagingProgrammingStyleDefault);
			SaveAttribute(element, "GridScroll", m_GridScroll, m_IsGridScrollDefault);
			SaveAttribute(element, "GridScrollDisabledBehavior", m_GridScrollDisabledBehavior, m_IsGridScrollDisabledBehaviorDefault);
			SaveAttribute(element, "CustomRender", m_CustomRender, m_IsCustomRenderDefault);
			SaveAttribute(element, "SelectionGridHeight", m_SelectionGridHeight, m_IsSelectionGridHeightDefault);
			SaveAttribute(element, "SelectionGridWidth", m_SelectionGridWidth, m_IsSelectionGridWidthDefault);
			SaveAttribute(element, "SelectionTwoPaneGridWidth", m_SelectionTwoPaneGridWidth, m_IsSelectionTwoPaneGridWidthDefault);
			SaveAttribute(element, "TabGridHeight", m_TabGridHeight, m_IsTabGridHeightDefault);
			SaveAttribute(element, "TabGridWidth", m_TabGridWidth, m_IsTabGridWidthDefault);
			SaveAttribute(element, "TabTwoPaneGridWidth", m_TabTwoPaneGridWidth, m_IsTabTwoPaneGridWidthDefault);
			SaveAttribute(element, "PopupGridHeight", m_PopupGridHeight, m_IsPopupGridHeightDefault);
			SaveAttribute(element, "PopupGridWidth", m_PopupGridWidth, m_IsPopupGridWidthDefault);
			SaveAttribute(element, "PopupTwoPaneGridWidth", m_PopupTwoPaneGridWidth, m_IsPopupTwoPaneGridWidthDefault);
			SaveAttribute(element, "AttributeColumnWidth", m_AttributeColumnWidth, m_IsAttributeColumnWidthDefault);
			SaveAttribute(element, "ImageActionColumnWidth", m_ImageActionColumnWidth, m_IsImageActionColumnWidthDefault);
			SaveAttribute(element, "RowNumberColumnWidth", m_RowNumberColumnWidth, m_IsRowNumberColumnWidthDefault);
			SaveAttribute(element, "RowAlertColumnWidth", m_RowAlertColumnWidth, m_IsRowAlertColumnWidthDefault);
			SaveAttribute(element, "CheckBoxColumnWidth", m_CheckBoxColumnWidth, m_IsCheckBoxColumnWidthDefault);
			SaveAttribute(element, "CheckGridConfigurable", m_CheckGridConfigurable, m_IsCheckGridConfigurableDefault);
			SaveAttribute(element, "Stateful", m_Stateful, m_IsStatefulDefault);
			SaveAttribute(element, "ColumnsHideable", m_ColumnsHideable, m_IsColumnsHideableDefault);
			SaveAttribute(element, "ColumnsLock", m_ColumnsLock, m_IsColumnsLockDefault);
			SaveAttribute(element, "ColumnsResizable", m_ColumnsResizable, m_IsColumnsResizableDefault);
			SaveAttribute(element, "ColumnsMenuDisabled", m_ColumnsMenuDisabled, m_IsColumnsMenuDisabledDefault);
			SaveAttribute(element, "ColumnsSortable", m_ColumnsSortable, m_IsColumnsSortableDefault);
			// The background is saved as its reference; the image and the cached name are not
			// written.
			SaveAttribute(element, "EmptyDataSetBackgroundReference", m_EmptyDataSetBackgroundReference, m_IsEmptyDataSetBackgroundDefault);
			SaveAttribute(element, "ColumnsDescriptionsPosition", m_ColumnsDescriptionsPosition, m_IsColumnsDescriptionsPositionDefault);
			SaveAttribute(element, "TitleHeight", m_TitleHeight, m_IsTitleHeightDefault);
			SaveAttribute(element, "RowHeight", m_RowHeight, m_IsRowHeightDefault);
			// Taken after writing, so InternalPath follows the element this object was last saved
			// to.
			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		
		/// <summary>
		/// Shared skip rule for SaveTo: a value is written only when it is marked as user-set and
		/// is not null. Ints and bools arrive boxed, so they are never null here and depend only on
		/// their flag.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
				element.Attributes[attName] = attValue;
		}
		
		/// <summary>
		/// Builds a copy that starts from the defaults and assigns each public setting through its
		/// setter. Every setter clears its flag, so each copied setting is marked user-set in the
		/// clone, even one still at its default in the source. Saving the clone therefore writes
		/// every non-null setting. ElementName, Parent and InternalPath are not copied.
		/// </summary>
		public SettingsGridElement Clone()
		{
			// Reading EmptyDataSetBackground on the source may resolve its reference through the
			// source's model, which then needs the source's Parent. The clone's setter builds a
			// fresh reference from that image.
			return new SettingsGridElement()
							{
							 	BackColorStyle = this.BackColorStyle,
							 	CellSpacing = this.CellSpacing,
							 	CellPadding = this.CellPadding,
							 	Rules = this.Rules,
							 	Page = this.Page,
							 	SaveGridState = this.SaveGridState,
							 	SaveGridStatePrompt = this.SaveGridStatePrompt,
							 	ShowRememberSearch = this.ShowRememberSearch,
							 	ShowClearSearch = this.ShowClearSearch,
							 	AutomaticRefreshProgrammingStyle = this.AutomaticRefreshProgrammingStyle,
							 	ShowRecordsNotFoundMessage = this.ShowRecordsNotFoundMessage,
							 	RecordsNotFoundMessage = this.RecordsNotFoundMessage,
							 	EmptyActionItemText = this.EmptyActionItemText,
							 	TitleAction = this.TitleAction,
							 	TitleDelete = this.TitleDelete,
							 	NewLines = this.NewLines,
							 	AddLines = this.AddLines,
							 	GenerateColumnsOrder = this.GenerateColumnsOrder,
							 	UsePagingButtons = this.UsePagingButtons,
							 	EnableDisablePaging = this.EnableDisablePaging,
							 	ShowPagingStatus = this.ShowPagingStatus,
							 	AllowPageRowsChange = this.AllowPageRowsChange,
							 	AllowPageJump = this.AllowPageJump,
							 	AllowCollapsing = this.AllowCollapsing,
							 	ShowRowSelector = this.ShowRowSelector,
							 	AllowSelection = this.AllowSelection,
							 	SelectionColor = this.SelectionColor,
							 	AllowHover = this.AllowHover,
							 	HoverColor = this.HoverColor,
							 	ConvertInGridActions = this.ConvertInGridActions,
							 	ShowRowNumber = this.ShowRowNumber,
							 	PagingProgrammingStyle = this.PagingProgrammingStyle,
							 	GridScroll = this.GridScroll,
							 	GridScrollDisabledBehavior = this.GridScrollDisabledBehavior,
							 	CustomRender = this.CustomRender,
							 	SelectionGridHeight = this.SelectionGridHeight,
							 	SelectionGridWidth = this.SelectionGridWidth,
							 	SelectionTwoPaneGridWidth = this.SelectionTwoPaneGridWidth,
							 	TabGridHeight = this.TabGridHeight,
							 	TabGridWidth = this.TabGridWidth,
							 	TabTwoPaneGridWidth = this.TabTwoPaneGridWidth,
							 	PopupGridHeight = this.PopupGridHeight,
							 	PopupGridWidth = this.PopupGridWidth,
							 	PopupTwoPaneGridWidth = this.PopupTwoPaneGridWidth,
							 	AttributeColumnWidth = this.AttributeColumnWidth,
							 	ImageActionColumnWidth = this.ImageActionColumnWidth,
							 	RowNumberColumnWidth = this.RowNumberColumnWidth,
							 	RowAlertColumnWidth = this.RowAlertColumnWidth,
							 	CheckBoxColumnWidth = this.CheckBoxColumnWidth,
							 	CheckGridConfigurable = this.CheckGridConfigurable,
							 	Stateful = this.Stateful,
							 	ColumnsHideable = this.ColumnsHideable,
							 	ColumnsLock = this.ColumnsLock,
							 	ColumnsResizable = this.ColumnsResizable,
							 	ColumnsMenuDisabled = this.ColumnsMenuDisabled,
							 	ColumnsSortable = this.ColumnsSortable,
							 	EmptyDataSetBackground = this.EmptyDataSetBackground,
							 	ColumnsDescriptionsPosition = this.ColumnsDescriptionsPosition,
							 	TitleHeight = this.TitleHeight,
							 	RowHeight = this.RowHeight,
							 };
		}
		/// <summary>
		/// The interface form returns the same typed clone.
		/// </summary>
		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Clone()
		{
			return this.Clone();
		}
		
		/// <summary>
		/// Path lookup for the settings tree, where each entry names a child to step into. A grid
		/// has no children, so the empty path returns this element and any other path throws.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
				return this;

			// Only the first entry appears in the message. Example: a path of ["Columns"] throws
			// "Child 'Columns' not found in ..." followed by this type.
			string childName = path[0];
			throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName, GetType()));
		}

		/// <summary>
		/// Fixed display text that equals the element type handled by LoadFrom and SaveTo.
		/// </summary>
		public override string ToString()
		{
			return "Grid";
		}
		/// <summary>
		/// The nested classes hold string values for the string-valued settings of the same names.
		/// They are plain constants, and nothing in this class checks input against them.
		/// </summary>
		public static class AutomaticRefreshProgrammingStyleValue
		{
			public const string GeneXus = "GeneXus";
			public const string PXTools = "PXTools";
			public const string None = "None";
			}
		/// <summary>
		/// Values for BackColorStyle; Report is the one Initialize uses.
		/// </summary>
		public static class BackColorStyleValue
		{
			public const string None = "None";
			public const string Uniform = "Uniform";
			public const string Header = "Header";
			public const string Report = "Report";
			}
		/// <summary>
		/// Values for ColumnsDescriptionsPosition; AsGridTitles is the text Initialize uses.
		/// </summary>
		public static class ColumnsDescriptionsPositionValue
		{
			public const string AsGridTitles = "As Grid Titles";
			public const string NextToEachControl = "Next to each Control";
			}
		/// <summary>
		/// Values for GridScrollDisabledBehavior; OnlyOnComponents is the text Initialize uses.
		/// </summary>
		public static class GridScrollDisabledBehaviorValue
		{
			public const string OnlyOnComponents = "Only on Components";
			public const string Allways = "Allways";
			}
		/// <summary>
		/// Values for GridScroll; Enabled is the text Initialize uses.
		/// </summary>
		public static class GridScrollValue
		{
			public const string Enabled = "Enabled";
			public const string Disabled = "Disabled";
			}
		/// <summary>
		/// Values for PagingProgrammingStyle; PXTools is the text Initialize uses.
		/// </summary>
		public static class PagingProgrammingStyleValue
		{
			public const string PXTools = "PXTools";
			public const string GeneXus = "GeneXus";
			}
		/// <summary>
		/// Values for ShowRowSelector, spelled as they stand.
		/// </summary>
		public static class ShowRowSelectorValue
		{
			public const string Allways = "Allways";
			public const string OnAction = "On Action";
			public const string PlatformDefault = "Platform Default";
			}
		/// <summary>
		/// Values for UsePagingButtons; TemplateElements is the text Initialize uses.
		/// </summary>
		public static class UsePagingButtonsValue
		{
			public const string TemplateElements = "Template Elements";
			public const string EmbeddedInGridControl = "Embedded in Grid Control";
			public const string Never = "Never";
			}

	}
}
