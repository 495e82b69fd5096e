/*
 * Supplies string keys as constants, grouped into nested static classes so each key is reached as
 * SettingsAttributes.Group.Key rather than as a bare literal. Nearly every value is spelled
 * exactly like its member name, and the few that differ in case are marked where they occur.
 * Because the members are const, their text is copied into each calling assembly when that
 * assembly is compiled, so an edited value only reaches callers after they are rebuilt. The same
 * text, such as Caption or Name, recurs in many groups, and only the enclosing class tells those
 * uses apart.
 */
using System;
using Artech.Common.Helpers.Structure;

namespace SyriVia.Patterns.PXWorkWith
{
    /// <summary>
    /// Holds no members of its own; every key lives in a nested class, and several of those classes
    /// share their name with a class in SettingsChildren, where the matching class lists further
    /// names for the same group.
    /// </summary>
    public static class SettingsAttributes
    {


        /// <summary>
        /// Has a single key; the names beneath Audit are in SettingsChildren.Audit, whose
        /// AuditAttributes value leads to SettingsChildren.AuditAttributes and from there to the
        /// AuditAttribute class below.
        /// </summary>
        public static class Audit
        {
            public const string AuditData = "AuditData";
        }


        /// <summary>
        /// Keys for one audit attribute entry; Domain is paired with DomainReference, and the three
        /// Rule keys for value, condition and event form their own set beside Title, Environment
        /// and AttributeSuffix.
        /// </summary>
        public static class AuditAttribute
        {
            public const string AttributeSuffix = "AttributeSuffix";
            public const string Title = "Title";
            public const string Domain = "Domain";
            public const string DomainReference = "DomainReference";
            public const string RuleValue = "RuleValue";
            public const string RuleCondition = "RuleCondition";
            public const string RuleEvent = "RuleEvent";
            public const string Environment = "Environment";
        }


        /// <summary>
        /// ControlType appears only in this action group; the other seven keys are the same core
        /// that ImageAction defines.
        /// </summary>
        public static class ButtonAction
        {
            public const string ControlType = "ControlType";
            public const string Caption = "Caption";
            public const string Tooltip = "Tooltip";
            public const string Image = "Image";
            public const string DisabledImage = "DisabledImage";
            public const string DefaultMode = "DefaultMode";
            public const string ButtonClass = "ButtonClass";
            public const string PreProgrammed = "PreProgrammed";
        }


        /// <summary>
        /// Adds IgnoreGXObject and SetCallerCancelFlag to the common action keys; no other action
        /// group defines either of them.
        /// </summary>
        public static class CancelAction
        {
            public const string Caption = "Caption";
            public const string Tooltip = "Tooltip";
            public const string Image = "Image";
            public const string DisabledImage = "DisabledImage";
            public const string DefaultMode = "DefaultMode";
            public const string ButtonClass = "ButtonClass";
            public const string PreProgrammed = "PreProgrammed";
            public const string IgnoreGXObject = "IgnoreGXObject";
            public const string SetCallerCancelFlag = "SetCallerCancelFlag";
        }


        /// <summary>
        /// StartDelimiter and EndDelimiter are the only two keys;
        /// SettingsChildren.CodeDelimiters.CodeDelimiter has the same text as this class's name,
        /// and SettingsChildren.Config also lists OldCodeDelimiters.
        /// </summary>
        public static class CodeDelimiter
        {
            public const string StartDelimiter = "StartDelimiter";
            public const string EndDelimiter = "EndDelimiter";
        }


        /// <summary>
        /// Config has just SystemVersion as a key; the many names under SettingsChildren.Config,
        /// such as Template, Grid and Labels, match nested classes in this file instead.
        /// </summary>
        public static class Config
        {
            public const string SystemVersion = "SystemVersion";
        }


        /// <summary>
        /// Keys for one context variable; the class name equals the value of
        /// SettingsChildren.Context.ContextVariable. Platform here is a plain key and is separate
        /// from the Platform class further down.
        /// </summary>
        public static class ContextVariable
        {
            public const string Name = "Name";
            public const string BasedOn = "BasedOn";
            public const string Type = "Type";
            public const string LoadProcedure = "LoadProcedure";
            public const string Platform = "Platform";
        }


        /// <summary>
        /// Only Name is a key here; the nine template names for a default group are in
        /// SettingsChildren.DefaultTemplateGroup, which match SettingsChildren.TemplatesGroup one
        /// for one.
        /// </summary>
        public static class DefaultTemplateGroup
        {
            public const string Name = "Name";
        }


        /// <summary>
        /// Two keys, Content and MasterPage; MasterPage is singular, unlike the MasterPages class
        /// below.
        /// </summary>
        public static class Documentation
        {
            public const string Content = "Content";
            public const string MasterPage = "MasterPage";
        }


        /// <summary>
        /// Repeats the common action keys and adds Template, StartRow and StartColumn; the row and
        /// the column are separate keys rather than one combined value.
        /// </summary>
        public static class ExportAction
        {
            public const string Caption = "Caption";
            public const string Tooltip = "Tooltip";
            public const string Image = "Image";
            public const string DisabledImage = "DisabledImage";
            public const string DefaultMode = "DefaultMode";
            public const string ButtonClass = "ButtonClass";
            public const string Template = "Template";
            public const string StartRow = "StartRow";
            public const string StartColumn = "StartColumn";
            public const string PreProgrammed = "PreProgrammed";
        }


        /// <summary>
        /// Form-wide keys; OrderPosition also appears in ModeActionInGrid, and the several Position
        /// keys (RefreshAction, Description, ComboActionsDescription, GridNewLines) are distinct
        /// keys, not one shared setting.
        /// </summary>
        public static class Form
        {
            public const string OrderPosition = "OrderPosition";
            /// <summary>
            /// The value starts with a lowercase s while the member name starts with a capital, so
            /// code that uses this constant and code that spells the key by hand must both use
            /// showProgramName.
            /// </summary>
            public const string ShowProgramName = "showProgramName";
            public const string CategoryColumnsDependant = "CategoryColumnsDependant";
            public const string GenerateCloseActionOnPopup = "GenerateCloseActionOnPopup";
            public const string RefreshActionPosition = "RefreshActionPosition";
            public const string DescriptionPosition = "DescriptionPosition";
            public const string ComboActionsDescriptionPosition = "ComboActionsDescriptionPosition";
            public const string GridNewLinesPosition = "GridNewLinesPosition";
            /// <summary>
            /// RectangleControlType and SDRectangleControlType follow the same split seen between
            /// ThemeClasses and SDThemeClasses: an SD prefix marks a second, separate key.
            /// </summary>
            public const string RectangleControlType = "RectangleControlType";
            public const string SDRectangleControlType = "SDRectangleControlType";
            public const string BorderProgrammingStyle = "BorderProgrammingStyle";
            public const string WrappableImages = "WrappableImages";
            public const string VarCharDisplayBehaviour = "VarCharDisplayBehaviour";
        }


        /// <summary>
        /// Both values begin with a lowercase letter, name and nameReference, unlike the
        /// capitalized Name and NameReference keys of the template classes, so the two sets are not
        /// the same strings.
        /// </summary>
        public static class GXCategory
        {
            public const string Name = "name";
            public const string NameReference = "nameReference";
        }


        /// <summary>
        /// The largest group; related keys come in families, such as the size keys and column width
        /// keys noted below, and the Columns flags Hideable, Lock, Resizable, MenuDisabled and
        /// Sortable.
        /// </summary>
        public static class Grid
        {
            public const string BackColorStyle = "BackColorStyle";
            public const string CellSpacing = "CellSpacing";
            public const string CellPadding = "CellPadding";
            public const string Rules = "Rules";
            public const string Page = "Page";
            public const string SaveGridState = "SaveGridState";
            public const string SaveGridStatePrompt = "SaveGridStatePrompt";
            public const string ShowRememberSearch = "ShowRememberSearch";
            public const string ShowClearSearch = "ShowClearSearch";
            public const string AutomaticRefreshProgrammingStyle = "AutomaticRefreshProgrammingStyle";
            /// <summary>
            /// ShowRecordsNotFoundMessage and RecordsNotFoundMessage are two keys; Labels has
            /// RecordNotFound, singular, which is a different string.
            /// </summary>
            public const string ShowRecordsNotFoundMessage = "ShowRecordsNotFoundMessage";
            public const string RecordsNotFoundMessage = "RecordsNotFoundMessage";
            public const string EmptyActionItemText = "EmptyActionItemText";
            public const string TitleAction = "TitleAction";
            public const string TitleDelete = "TitleDelete";
            public const string NewLines = "NewLines";
            public const string AddLines = "AddLines";
            public const string GenerateColumnsOrder = "GenerateColumnsOrder";
            /// <summary>
            /// The paging keys from UsePagingButtons through AllowPageJump, plus
            /// PagingProgrammingStyle, sit beside the PagingButton class and
            /// SettingsChildren.PagingButtons, which name the individual buttons.
            /// </summary>
            public const string UsePagingButtons = "UsePagingButtons";
            public const string EnableDisablePaging = "EnableDisablePaging";
            public const string ShowPagingStatus = "ShowPagingStatus";
            public const string AllowPageRowsChange = "AllowPageRowsChange";
            public const string AllowPageJump = "AllowPageJump";
            public const string AllowCollapsing = "AllowCollapsing";
            public const string ShowRowSelector = "ShowRowSelector";
            public const string AllowSelection = "AllowSelection";
            public const string SelectionColor = "SelectionColor";
            public const string AllowHover = "AllowHover";
            public const string HoverColor = "HoverColor";
            public const string ConvertInGridActions = "ConvertInGridActions";
            public const string ShowRowNumber = "ShowRowNumber";
            public const string PagingProgrammingStyle = "PagingProgrammingStyle";
            public const string GridScroll = "GridScroll";
            public const string GridScrollDisabledBehavior = "GridScrollDisabledBehavior";
            public const string CustomRender = "CustomRender";
            /// <summary>
            /// Size keys form a three-by-three set: Selection, Tab and Popup each have a
            /// GridHeight, a GridWidth and a TwoPaneGridWidth, giving nine keys; for example
            /// TabTwoPaneGridWidth is the Tab row with the TwoPaneGridWidth column.
            /// </summary>
            public const string SelectionGridHeight = "SelectionGridHeight";
            public const string SelectionGridWidth = "SelectionGridWidth";
            public const string SelectionTwoPaneGridWidth = "SelectionTwoPaneGridWidth";
            public const string TabGridHeight = "TabGridHeight";
            public const string TabGridWidth = "TabGridWidth";
            public const string TabTwoPaneGridWidth = "TabTwoPaneGridWidth";
            public const string PopupGridHeight = "PopupGridHeight";
            public const string PopupGridWidth = "PopupGridWidth";
            public const string PopupTwoPaneGridWidth = "PopupTwoPaneGridWidth";
            /// <summary>
            /// Five column width keys, one per column kind (attribute, image action, row number,
            /// row alert, checkbox), each ending in ColumnWidth.
            /// </summary>
            public const string AttributeColumnWidth = "AttributeColumnWidth";
            public const string ImageActionColumnWidth = "ImageActionColumnWidth";
            public const string RowNumberColumnWidth = "RowNumberColumnWidth";
            public const string RowAlertColumnWidth = "RowAlertColumnWidth";
            public const string CheckBoxColumnWidth = "CheckBoxColumnWidth";
            public const string CheckGridConfigurable = "CheckGridConfigurable";
            public const string Stateful = "Stateful";
            public const string ColumnsHideable = "ColumnsHideable";
            public const string ColumnsLock = "ColumnsLock";
            public const string ColumnsResizable = "ColumnsResizable";
            public const string ColumnsMenuDisabled = "ColumnsMenuDisabled";
            public const string ColumnsSortable = "ColumnsSortable";
            /// <summary>
            /// EmptyDataSetBackground has a Reference twin, the same Key and KeyReference pattern
            /// used by MasterPages, TemplateSelection and others.
            /// </summary>
            public const string EmptyDataSetBackground = "EmptyDataSetBackground";
            public const string EmptyDataSetBackgroundReference = "EmptyDataSetBackgroundReference";
            public const string ColumnsDescriptionsPosition = "ColumnsDescriptionsPosition";
            public const string TitleHeight = "TitleHeight";
            public const string RowHeight = "RowHeight";
        }


        /// <summary>
        /// Help's own keys are limited to AutoDetectHelpContents; its named children, Topics,
        /// Sections and Template, are in SettingsChildren.Help.
        /// </summary>
        public static class Help
        {
            public const string AutoDetectHelpContents = "AutoDetectHelpContents";
        }


        /// <summary>
        /// Keys for one help content entry; Language has a Reference twin but Value does not,
        /// unlike HelpTemplateContent, where both do.
        /// </summary>
        public static class HelpContent
        {
            public const string Language = "Language";
            public const string LanguageReference = "LanguageReference";
            public const string Value = "Value";
        }


        /// <summary>
        /// The three section classes match the three names in SettingsChildren.HelpSections; each
        /// has a Scrollable key, and each section's Content child name is in SettingsChildren.
        /// </summary>
        public static class HelpMainContentSection
        {
            public const string Scrollable = "Scrollable";
        }


        /// <summary>
        /// Adds IncludeInMainContent to the Scrollable key shared by all three section classes.
        /// </summary>
        public static class HelpRelatedContentSection
        {
            public const string Scrollable = "Scrollable";
            public const string IncludeInMainContent = "IncludeInMainContent";
        }


        /// <summary>
        /// Topics and entities each get their own column count and bullet keys, and each bullet has
        /// a separate Type key (EntityBullet with EntityBulletType, TopicBullet with
        /// TopicBulletType); only entities have indentation width and format keys.
        /// </summary>
        public static class HelpRelatedLinksSection
        {
            public const string Scrollable = "Scrollable";
            public const string TopicsColumnsCount = "TopicsColumnsCount";
            public const string EntitiesFormat = "EntitiesFormat";
            public const string EntitiesColumnsCount = "EntitiesColumnsCount";
            public const string EntitiesIndentationWidth = "EntitiesIndentationWidth";
            public const string EntityBullet = "EntityBullet";
            public const string EntityBulletType = "EntityBulletType";
            public const string TopicBullet = "TopicBullet";
            public const string TopicBulletType = "TopicBulletType";
        }


        /// <summary>
        /// Same keys as HelpContent plus ValueReference, so both Language and Value have a
        /// Reference twin here.
        /// </summary>
        public static class HelpTemplateContent
        {
            public const string Language = "Language";
            public const string LanguageReference = "LanguageReference";
            public const string Value = "Value";
            public const string ValueReference = "ValueReference";
        }

        /// <summary>
        /// These seven keys, Caption through PreProgrammed, are the common core that ButtonAction,
        /// CancelAction, ExportAction and ModeActionInGrid each repeat in full before adding their
        /// own keys; SearchAction keeps only part of it.
        /// </summary>
        public static class ImageAction
        {
            public const string Caption = "Caption";
            public const string Tooltip = "Tooltip";
            public const string Image = "Image";
            public const string DisabledImage = "DisabledImage";
            public const string DefaultMode = "DefaultMode";
            public const string ButtonClass = "ButtonClass";
            public const string PreProgrammed = "PreProgrammed";
        }


        /// <summary>
        /// ButtonLeft, ButtonBackground and ButtonRight form a set of three, and GridAlert has a
        /// separate Disabled variant, like the Image and DisabledImage split in the action groups.
        /// </summary>
        public static class Images
        {
            public const string ButtonLeft = "ButtonLeft";
            public const string ButtonBackground = "ButtonBackground";
            public const string ButtonRight = "ButtonRight";
            public const string Prompt = "Prompt";
            public const string GridAlert = "GridAlert";
            public const string GridAlertDisabled = "GridAlertDisabled";
        }


        /// <summary>
        /// PreviousTab and NextTab exist both here and in Tab with identical text; only the class
        /// used tells which group the key belongs to.
        /// </summary>
        public static class Labels
        {
            public const string GeneralTab = "GeneralTab";
            public const string WorkWithTitle = "WorkWithTitle";
            public const string OrderedBy = "OrderedBy";
            public const string RecentText = "RecentText";
            public const string AllInCombo = "AllInCombo";
            public const string Prompt = "Prompt";
            public const string PreviousTab = "PreviousTab";
            public const string NextTab = "NextTab";
            public const string ButtonConfirm = "ButtonConfirm";
            public const string ButtonCheck = "ButtonCheck";
            public const string ButtonCancel = "ButtonCancel";
            public const string ButtonDelete = "ButtonDelete";
            public const string ButtonHelp = "ButtonHelp";
            public const string RecordNotFound = "RecordNotFound";
            public const string ButtonAddLines = "ButtonAddLines";
            public const string ViewDescription = "ViewDescription";
            /// <summary>
            /// PagingPageRows and PagingPageJump sit beside the Grid flags AllowPageRowsChange and
            /// AllowPageJump; PagingCurrentPage and PagingTotalPages have no flag of their own
            /// there.
            /// </summary>
            public const string PagingCurrentPage = "PagingCurrentPage";
            public const string PagingTotalPages = "PagingTotalPages";
            public const string PagingPageRows = "PagingPageRows";
            public const string PagingPageJump = "PagingPageJump";
            /// <summary>
            /// MultiRowNonSelectedError and MultiRowNonUnselectedError differ only by Un, so a slip
            /// in spelling swaps one message key for the other.
            /// </summary>
            public const string MultiRowNonSelectedError = "MultiRowNonSelectedError";
            public const string MultiRowNonUnselectedError = "MultiRowNonUnselectedError";
            public const string NoRowsSelectedError = "NoRowsSelectedError";
            public const string SelectComboAction = "SelectComboAction";
            public const string SelectOrderBy = "SelectOrderBy";
        }


        /// <summary>
        /// Six page kinds (Prompt, Selection, Transaction, View, Query, Popup), each with a Key and
        /// a KeyReference entry, giving twelve keys.
        /// </summary>
        public static class MasterPages
        {
            public const string Prompt = "Prompt";
            public const string PromptReference = "PromptReference";
            public const string Selection = "Selection";
            public const string SelectionReference = "SelectionReference";
            public const string Transaction = "Transaction";
            public const string TransactionReference = "TransactionReference";
            public const string View = "View";
            public const string ViewReference = "ViewReference";
            public const string Query = "Query";
            public const string QueryReference = "QueryReference";
            public const string Popup = "Popup";
            public const string PopupReference = "PopupReference";
        }


        /// <summary>
        /// Adds OrderPosition, the same text as the Form key, to the seven common action keys.
        /// </summary>
        public static class ModeActionInGrid
        {
            public const string Caption = "Caption";
            public const string Tooltip = "Tooltip";
            public const string Image = "Image";
            public const string DisabledImage = "DisabledImage";
            public const string DefaultMode = "DefaultMode";
            public const string ButtonClass = "ButtonClass";
            public const string PreProgrammed = "PreProgrammed";
            public const string OrderPosition = "OrderPosition";
        }


        /// <summary>
        /// Every key starts with Definition; DefinitionAttributes and
        /// DefinitionAttributesDescription are two separate keys, and the Id keys (Id, ParentId,
        /// DynamicReadOnlyId, ValidationId, DefaultId) are distinct from ParentValue, Formula and
        /// the Required and ReadOnly flags.
        /// </summary>
        public static class OAV
        {
            public const string DefinitionTransaction = "DefinitionTransaction";
            public const string DefinitionAttributes = "DefinitionAttributes";
            public const string DefinitionId = "DefinitionId";
            public const string DefinitionParentId = "DefinitionParentId";
            public const string DefinitionParentValue = "DefinitionParentValue";
            public const string DefinitionCategory = "DefinitionCategory";
            public const string DefinitionRequired = "DefinitionRequired";
            public const string DefinitionReadOnly = "DefinitionReadOnly";
            public const string DefinitionDynamicReadOnlyId = "DefinitionDynamicReadOnlyId";
            public const string DefinitionOrder = "DefinitionOrder";
            public const string DefinitionClass = "DefinitionClass";
            public const string DefinitionValidationId = "DefinitionValidationId";
            public const string DefinitionFormula = "DefinitionFormula";
            public const string DefinitionDefaultId = "DefinitionDefaultId";
            public const string DefinitionAttributesDescription = "DefinitionAttributesDescription";
        }


        /// <summary>
        /// Keys for a paging button; the six button names First, Previous, Next, Last, Rows and
        /// Page are in SettingsChildren.PagingButtons.
        /// </summary>
        public static class PagingButton
        {
            public const string Caption = "Caption";
            public const string Image = "Image";
            public const string DisabledImage = "DisabledImage";
        }


        /// <summary>
        /// Name is the only key; the child names leading here are
        /// SettingsChildren.Security.Parameters and then SettingsChildren.Parameters.Parameter.
        /// </summary>
        public static class Parameter
        {
            public const string Name = "Name";
        }


        /// <summary>
        /// Keys for one platform entry, named by SettingsChildren.Platforms.Platform; only Theme
        /// has a Reference twin.
        /// </summary>
        public static class Platform
        {
            public const string Name = "Name";
            public const string OS = "OS";
            public const string Size = "Size";
            public const string Theme = "Theme";
            public const string ThemeReference = "ThemeReference";
            public const string NavigationStyle = "NavigationStyle";
        }


        /// <summary>
        /// Keep the spelling Prefixs, since SettingsChildren.Config.Prefixs holds the same text.
        /// </summary>
        public static class Prefixs
        {
            /// <summary>
            /// The keys run from NamingConvention through kinds such as View, Component and Popup
            /// to the action words Add, Update, Delete, Move and Return at the end.
            /// </summary>
            public const string NamingConvention = "NamingConvention";
            public const string View = "View";
            public const string Selection = "Selection";
            public const string Query = "Query";
            public const string Component = "Component";
            public const string Controller = "Controller";
            public const string Prompt = "Prompt";
            public const string Tabular = "Tabular";
            public const string Export = "Export";
            public const string Chart = "Chart";
            public const string Popup = "Popup";
            public const string WebPanel = "WebPanel";
            public const string PXWWSmartDevice = "PXWWSmartDevice";
            public const string PXFlowController = "PXFlowController";
            public const string Add = "Add";
            public const string Update = "Update";
            public const string Delete = "Delete";
            public const string Move = "Move";
            public const string Return = "Return";
        }


        /// <summary>
        /// Keys repeat one base name in plain, Grid and Tab forms, for example Attribute,
        /// GridAttribute and TabAttribute; unlike ThemeClasses this group also has GridLabel,
        /// GridGroup, GridTitleTable and GridTitleText.
        /// </summary>
        public static class SDThemeClasses
        {
            public const string Button = "Button";
            public const string Image = "Image";
            public const string Label = "Label";
            public const string GridLabel = "GridLabel";
            public const string TabLabel = "TabLabel";
            public const string Grid = "Grid";
            public const string Attribute = "Attribute";
            public const string GridAttribute = "GridAttribute";
            public const string TabAttribute = "TabAttribute";
            public const string MemoAttribute = "MemoAttribute";
            public const string GridMemoAttribute = "GridMemoAttribute";
            public const string TabMemoAttribute = "TabMemoAttribute";
            public const string CheckBox = "CheckBox";
            public const string GridCheckBox = "GridCheckBox";
            public const string TabCheckBox = "TabCheckBox";
            public const string RadioButton = "RadioButton";
            public const string GridRadioButton = "GridRadioButton";
            public const string TabRadioButton = "TabRadioButton";
            public const string DataCategoryText = "DataCategoryText";
            public const string GridDataCategoryText = "GridDataCategoryText";
            public const string TabDataCategoryText = "TabDataCategoryText";
            public const string Rectangle = "Rectangle";
            public const string Group = "Group";
            public const string GridGroup = "GridGroup";
            public const string TabGroup = "TabGroup";
            public const string GridTitleTable = "GridTitleTable";
            public const string GridTitleText = "GridTitleText";
        }


        /// <summary>
        /// Keeps Caption, Tooltip, Image, ButtonClass and PreProgrammed but has no DisabledImage or
        /// DefaultMode; RememberImage is its own extra key.
        /// </summary>
        public static class SearchAction
        {
            public const string Caption = "Caption";
            public const string Tooltip = "Tooltip";
            public const string Image = "Image";
            public const string RememberImage = "RememberImage";
            public const string ButtonClass = "ButtonClass";
            public const string PreProgrammed = "PreProgrammed";
        }


        /// <summary>
        /// Three keys; the security parameter names sit under SettingsChildren.Security.Parameters.
        /// </summary>
        public static class Security
        {
            public const string Enabled = "Enabled";
            public const string Check = "Check";
            public const string NotAuthorized = "NotAuthorized";
        }


        /// <summary>
        /// Five key families, each opened by a Prefix key: OAVAttribute, OAVAttributeValue,
        /// SystemObject, SystemObjectOAVClass and DynamicCallReference; for example the
        /// OAVAttributeValue family is Prefix, Code and Description.
        /// </summary>
        public static class SystemAttributes
        {
            public const string OAVAttributePrefix = "OAVAttributePrefix";
            /// <summary>
            /// A second prefix key in the OAVAttribute family, separate from OAVAttributePrefix.
            /// </summary>
            public const string OAVAttributeSubtypePrefix = "OAVAttributeSubtypePrefix";
            public const string OAVAttributeId = "OAVAttributeId";
            public const string OAVAttributeCode = "OAVAttributeCode";
            public const string OAVAttributeDescription = "OAVAttributeDescription";
            public const string OAVAttributeDataType = "OAVAttributeDataType";
            public const string OAVAttributeValuePrefix = "OAVAttributeValuePrefix";
            public const string OAVAttributeValueCode = "OAVAttributeValueCode";
            public const string OAVAttributeValueDescription = "OAVAttributeValueDescription";
            public const string SystemObjectPrefix = "SystemObjectPrefix";
            public const string SystemObjectName = "SystemObjectName";
            public const string SystemObjectOAVClassPrefix = "SystemObjectOAVClassPrefix";
            public const string SystemObjectOAVClassCode = "SystemObjectOAVClassCode";
            public const string SystemObjectOAVClassDescription = "SystemObjectOAVClassDescription";
            public const string DynamicCallReferencePrefix = "DynamicCallReferencePrefix";
            public const string DynamicCallReferenceId = "DynamicCallReferenceId";
            public const string DynamicCallReferenceDescription = "DynamicCallReferenceDescription";
        }


        /// <summary>
        /// FirstNotSelected and LastNotSelected are separate keys from PreviousTab and NextTab, and
        /// MaxTabs stands alone.
        /// </summary>
        public static class Tab
        {
            public const string FirstNotSelected = "FirstNotSelected";
            public const string LastNotSelected = "LastNotSelected";
            public const string PreviousTab = "PreviousTab";
            public const string NextTab = "NextTab";
            public const string MaxTabs = "MaxTabs";
        }


        /// <summary>
        /// Template-wide keys; AfterInsert, AfterUpdate and AfterDelete form a set of three,
        /// ChartWidth and ChartHeight a pair, and UpdateTransaction comes with a separate
        /// UpdateTransactionHelp key.
        /// </summary>
        public static class Template
        {
            public const string InsertModeAt = "InsertModeAt";
            public const string AutoLinkAttributes = "AutoLinkAttributes";
            public const string UpdateTransaction = "UpdateTransaction";
            public const string UpdateTransactionHelp = "UpdateTransactionHelp";
            public const string SelectionIsMain = "SelectionIsMain";
            public const string TabsForParallelTransactions = "TabsForParallelTransactions";
            public const string AfterInsert = "AfterInsert";
            public const string AfterUpdate = "AfterUpdate";
            public const string AfterDelete = "AfterDelete";
            public const string ChartWidth = "ChartWidth";
            public const string ChartHeight = "ChartHeight";
            public const string GenerateInstanceReference = "GenerateInstanceReference";
            public const string CommentParmRule = "CommentParmRule";
            public const string ModesTarget = "ModesTarget";
            public const string ModesDisplayBehaviour = "ModesDisplayBehaviour";
            /// <summary>
            /// ShowSDInstanceForDebug and ShowPXFlowControllerInstanceForDebug are separate keys;
            /// the second shares PXFlowController with a key in Prefixs.
            /// </summary>
            public const string ShowSDInstanceForDebug = "ShowSDInstanceForDebug";
            public const string ShowPXFlowControllerInstanceForDebug = "ShowPXFlowControllerInstanceForDebug";
        }


        /// <summary>
        /// Every key has a Reference twin, ten pairs and twenty keys in all. The eight SmartDevice
        /// names combine two choices, with or without Filters, times no, Top, Bottom or Top and
        /// Bottom FixedData; for example Filters with both gives
        /// SmartDeviceFiltersTopFixedDataBottomFixedData.
        /// </summary>
        public static class TemplateSelection
        {
            public const string Name = "Name";
            public const string NameReference = "NameReference";
            public const string TwoPane = "TwoPane";
            public const string TwoPaneReference = "TwoPaneReference";
            public const string SmartDevice = "SmartDevice";
            public const string SmartDeviceReference = "SmartDeviceReference";
            public const string SmartDeviceFilters = "SmartDeviceFilters";
            public const string SmartDeviceFiltersReference = "SmartDeviceFiltersReference";
            public const string SmartDeviceFiltersBottomFixedData = "SmartDeviceFiltersBottomFixedData";
            public const string SmartDeviceFiltersBottomFixedDataReference = "SmartDeviceFiltersBottomFixedDataReference";
            public const string SmartDeviceFiltersTopFixedDataBottomFixedData = "SmartDeviceFiltersTopFixedDataBottomFixedData";
            public const string SmartDeviceFiltersTopFixedDataBottomFixedDataReference = "SmartDeviceFiltersTopFixedDataBottomFixedDataReference";
            public const string SmartDeviceFiltersTopFixedData = "SmartDeviceFiltersTopFixedData";
            public const string SmartDeviceFiltersTopFixedDataReference = "SmartDeviceFiltersTopFixedDataReference";
            public const string SmartDeviceBottomFixedData = "SmartDeviceBottomFixedData";
            public const string SmartDeviceBottomFixedDataReference = "SmartDeviceBottomFixedDataReference";
            public const string SmartDeviceTopFixedDataBottomFixedData = "SmartDeviceTopFixedDataBottomFixedData";
            public const string SmartDeviceTopFixedDataBottomFixedDataReference = "SmartDeviceTopFixedDataBottomFixedDataReference";
            public const string SmartDeviceTopFixedData = "SmartDeviceTopFixedData";
            public const string SmartDeviceTopFixedDataReference = "SmartDeviceTopFixedDataReference";
        }

        /// <summary>
        /// A smaller form of the same scheme: Name, SmartDevice and SmartDeviceFixedData, each with
        /// a Reference twin.
        /// </summary>
        public static class TemplateView
        {
            public const string Name = "Name";
            public const string NameReference = "NameReference";
            public const string SmartDevice = "SmartDevice";
            public const string SmartDeviceReference = "SmartDeviceReference";
            public const string SmartDeviceFixedData = "SmartDeviceFixedData";
            public const string SmartDeviceFixedDataReference = "SmartDeviceFixedDataReference";
        }


        /// <summary>
        /// TemplateWebPanel has only Name, and TemplateWebSmartDevice adds a SmartDevice pair; both
        /// keep the Key and KeyReference pattern.
        /// </summary>
        public static class TemplateWebPanel
        {
            public const string Name = "Name";
            public const string NameReference = "NameReference";
        }


        public static class TemplateWebSmartDevice
        {
            public const string Name = "Name";
            public const string NameReference = "NameReference";
            public const string SmartDevice = "SmartDevice";
            public const string SmartDeviceReference = "SmartDeviceReference";
        }


        /// <summary>
        /// Name is the only key; the nine template names within a group are in
        /// SettingsChildren.TemplatesGroup.
        /// </summary>
        public static class TemplatesGroup
        {
            public const string Name = "Name";
        }


        /// <summary>
        /// The widest class list; most keys come in plain, Tab and Grid forms (CheckBox,
        /// TabCheckBox, GridCheckBox), while Group and TabGroup also have WithoutCaption variants
        /// and there is no GridGroup.
        /// </summary>
        public static class ThemeClasses
        {
            public const string Button = "Button";
            public const string BigButtonLength = "BigButtonLength";
            public const string BigButton = "BigButton";
            public const string ButtonsTable = "ButtonsTable";
            public const string ButtonsCell = "ButtonsCell";
            public const string Image = "Image";
            public const string GridActionImage = "GridActionImage";
            public const string Prompt = "Prompt";
            public const string PagingButtons = "PagingButtons";
            public const string Label = "Label";
            public const string TabLabel = "TabLabel";
            public const string ViewTable = "ViewTable";
            public const string MaximizedTable = "MaximizedTable";
            public const string Grid = "Grid";
            public const string Separator = "Separator";
            public const string Attribute = "Attribute";
            public const string TabAttribute = "TabAttribute";
            public const string GridAttribute = "GridAttribute";
            /// <summary>
            /// TextActionGridAttribute and RowNumberGridAttribute have no plain or Tab counterpart.
            /// </summary>
            public const string TextActionGridAttribute = "TextActionGridAttribute";
            public const string RowNumberGridAttribute = "RowNumberGridAttribute";
            public const string MemoAttribute = "MemoAttribute";
            public const string TabMemoAttribute = "TabMemoAttribute";
            public const string CheckBox = "CheckBox";
            public const string TabCheckBox = "TabCheckBox";
            public const string GridCheckBox = "GridCheckBox";
            public const string ComboBox = "ComboBox";
            public const string TabComboBox = "TabComboBox";
            public const string GridComboBox = "GridComboBox";
            public const string RadioButton = "RadioButton";
            public const string TabRadioButton = "TabRadioButton";
            public const string GridRadioButton = "GridRadioButton";
            public const string PgmName = "PgmName";
            public const string DataFormCellCategory = "DataFormCellCategory";
            public const string DataCategoryText = "DataCategoryText";
            public const string TabDataCategoryText = "TabDataCategoryText";
            public const string DataFormCellLabel = "DataFormCellLabel";
            public const string DataFormCellAttribute = "DataFormCellAttribute";
            public const string Rectangle = "Rectangle";
            public const string Group = "Group";
            public const string GroupWithoutCaption = "GroupWithoutCaption";
            public const string TabGroup = "TabGroup";
            public const string TabGroupWithoutCaption = "TabGroupWithoutCaption";
            /// <summary>
            /// ComboActionsLabel and ComboActions each have a Tab form; PagingStatusLabel and
            /// PagingStatusText do not.
            /// </summary>
            public const string PagingStatusLabel = "PagingStatusLabel";
            public const string PagingStatusText = "PagingStatusText";
            public const string ComboActionsLabel = "ComboActionsLabel";
            public const string TabComboActionsLabel = "TabComboActionsLabel";
            public const string ComboActions = "ComboActions";
            public const string TabComboActions = "TabComboActions";
        }


    }


}
