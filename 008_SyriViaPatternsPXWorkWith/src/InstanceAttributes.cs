/*
 * Groups fixed string values into nested static classes under InstanceAttributes, one class per
 * kind of element, and holds no state, methods or logic. Callers reach a value by its full path,
 * such as InstanceAttributes.Section.GridScroll, which yields "gridScroll". Most values are the
 * field name with its first letter lowered; Modes and Variable.SDT keep their capitals, as noted
 * at those classes. Many values repeat across classes, so "name" comes from Action, Attribute,
 * Transaction and others alike, and only the class path at the call site tells them apart.
 */
namespace SyriVia.Patterns.PXWorkWith
{
	/// <summary>
	/// Being static, the class and each nested class can be neither instantiated nor inherited, so
	/// they act only as scopes for constants. Each field is const, so the C# compiler copies the
	/// literal into every assembly that references it. Editing a value here changes another
	/// assembly's behaviour only once that assembly is rebuilt.
	/// </summary>
	public static class InstanceAttributes
	{
		/// <summary>
		/// Inside InstanceAttributes the bare name Action resolves to this nested class rather than
		/// the System.Action delegate, so code added inside InstanceAttributes that needs the
		/// delegate must write System.Action. This class has the widest set of call, confirmation,
		/// security and row-selection names; ComboAction repeats most of them with identical
		/// values.
		/// </summary>
		public static class Action
		{
			public const string Name = "name";
			public const string ControlType = "controlType";
			public const string IncludeInMenuOptions = "includeInMenuOptions";
			public const string Priority = "priority";
			public const string Caption = "caption";
			public const string DefinedImages = "definedImages";
			/// <summary>
			/// Image and ImageReference differ only by the appended "Reference". The same
			/// base-plus-suffix pairing recurs for DisabledImage, GxObject and ExternalObject here,
			/// and for Domain, DataSelector, TemplateObject and others elsewhere.
			/// </summary>
			public const string Image = "image";
			public const string ImageReference = "imageReference";
			public const string DisabledImage = "disabledImage";
			public const string DisabledImageReference = "disabledImageReference";
			public const string Tooltip = "tooltip";
			public const string ButtonClass = "buttonClass";
			public const string ButtonType = "buttonType";
			public const string ButtonTypeRelation = "buttonTypeRelation";
			/// <summary>
			/// PreviousCode, ActionPreviousCode, PreviousCodeGridSave, PreviousCodeSecurity and
			/// MultiRowPreviousCode are five separate values. A prefix match on "previousCode"
			/// would catch PreviousCodeGridSave and PreviousCodeSecurity but not ActionPreviousCode
			/// or MultiRowPreviousCode.
			/// </summary>
			public const string PreviousCode = "previousCode";
			public const string Condition = "condition";
			public const string ConditionPostCode = "conditionPostCode";
			public const string EvaluateCondition = "evaluateCondition";
			public const string ErrorMessage = "errorMessage";
			public const string MessageType = "messageType";
			public const string Confirm = "confirm";
			public const string ConfirmType = "confirmType";
			public const string ConfirmCondition = "confirmCondition";
			/// <summary>
			/// The run from CallType to PopupBehaviour recurs with identical values in ComboAction
			/// and ConfirmResponse. ConditionalCall carries the same run without
			/// ActionPreviousCode.
			/// </summary>
			public const string CallType = "callType";
			public const string ActionPreviousCode = "actionPreviousCode";
			public const string GxObject = "gxObject";
			public const string GxObjectReference = "gxObjectReference";
			public const string ExternalObject = "externalObject";
			public const string ExternalObjectReference = "externalObjectReference";
			public const string Subroutine = "subroutine";
			public const string Event = "event";
			public const string Target = "target";
			public const string EvaluateLink = "evaluateLink";
			public const string PopupWidth = "popupWidth";
			public const string PopupHeight = "popupHeight";
			public const string PopupBehaviour = "popupBehaviour";
			public const string ActionPostCode = "actionPostCode";
			public const string PreviousCodeGridSave = "previousCodeGridSave";
			/// <summary>
			/// CheckSecurity through ErrorSecurity form the security group. ConfirmResponse keeps
			/// only CheckSecurity from it, and Link, Modes and Section each declare their own
			/// CheckSecurity with the same "checkSecurity" value.
			/// </summary>
			public const string CheckSecurity = "checkSecurity";
			public const string EvaluateSecurity = "evaluateSecurity";
			public const string PreviousCodeSecurity = "previousCodeSecurity";
			public const string FunctionCode = "functionCode";
			public const string FunctionCodeType = "functionCodeType";
			public const string ConditionSecurity = "conditionSecurity";
			public const string ErrorSecurity = "errorSecurity";
			/// <summary>
			/// ForceInGrid appears here but not in ComboAction. ComboAction otherwise carries
			/// InGrid and every row-selection name that follows, from CheckRowSelected to
			/// ClearRowSelectionAfterExecution.
			/// </summary>
			public const string InGrid = "inGrid";
			public const string ForceInGrid = "forceInGrid";
			public const string CheckRowSelected = "checkRowSelected";
			public const string MultiRowSelection = "multiRowSelection";
			public const string SaveRows = "saveRows";
			public const string SelectRows = "selectRows";
			public const string ForceRowSelection = "forceRowSelection";
			public const string ErrorIfNoSelected = "errorIfNoSelected";
			public const string ExecuteCondition = "executeCondition";
			public const string ConditionRowSelection = "conditionRowSelection";
			public const string MultiRowPreviousCode = "multiRowPreviousCode";
			public const string MultiRowPostCode = "multiRowPostCode";
			public const string ClearRowSelectionAfterExecution = "clearRowSelectionAfterExecution";
		}
		
		/// <summary>
		/// Holds only Name. Its "name" equals Action.Name, but the two are distinct fields, so
		/// changing one leaves the other at "name". SectionReference has the same single field.
		/// </summary>
		public static class ActionReference
		{
			public const string Name = "name";
		}
		
		/// <summary>
		/// Plural Actions is a class separate from Action and shares no field name with it; its one
		/// value is "defaultAction".
		/// </summary>
		public static class Actions
		{
			public const string DefaultAction = "defaultAction";
		}
		
		/// <summary>
		/// Inside InstanceAttributes the bare name Attribute resolves to this nested class instead
		/// of System.Attribute, so code placed in InstanceAttributes that means the framework type
		/// must spell out System.Attribute. The grid-column names from Hideable to HeaderGroup
		/// recur, with identical values, at the end of Variable.
		/// </summary>
		public static class Attribute
		{
			public const string Name = "name";
			public const string NameReference = "nameReference";
			public const string Description = "description";
			public const string ReadOnly = "readOnly";
			public const string Visible = "visible";
			public const string InvisibleProgrammingStyle = "invisibleProgrammingStyle";
			public const string ExcelVisible = "excelVisible";
			public const string Format = "format";
			public const string IsPassword = "isPassword";
			public const string TooltipText = "tooltipText";
			public const string TooltipTextType = "tooltipTextType";
			public const string Width = "width";
			public const string Height = "height";
			public const string Extend = "extend";
			public const string DescriptionPosition = "descriptionPosition";
			public const string HorizontalAlignment = "horizontalAlignment";
			public const string VerticalAlignment = "verticalAlignment";
			public const string ThemeClass = "themeClass";
			/// <summary>
			/// ThemeClass, AttributeCellThemeClass, LabelThemeClass and LabelCellThemeClass are
			/// four distinct values. Layout, Rectangle and TransactionLayout also have
			/// AttributeThemeClass, which this class does not declare.
			/// </summary>
			public const string AttributeCellThemeClass = "attributeCellThemeClass";
			public const string LabelThemeClass = "labelThemeClass";
			public const string LabelCellThemeClass = "labelCellThemeClass";
			/// <summary>
			/// The value is "autolink" with a lowercase l, whereas Link.IsAutoLink is "isAutoLink".
			/// A case-sensitive search for "autoLink" matches neither.
			/// </summary>
			public const string Autolink = "autolink";
			public const string LinkTo = "linkTo";
			public const string Level = "level";
			public const string GridLoadControl = "gridLoadControl";
			public const string AllowOrder = "allowOrder";
			public const string RefreshOnLostFocus = "refreshOnLostFocus";
			public const string Hideable = "hideable";
			public const string Lock = "lock";
			public const string Sortable = "sortable";
			public const string Resizable = "resizable";
			public const string MenuDisabled = "menuDisabled";
			public const string HeaderGroup = "headerGroup";
		}
		
		/// <summary>
		/// Plural Attributes is distinct from Attribute. Of its fields only Width and Height also
		/// occur in Attribute, with the same values.
		/// </summary>
		public static class Attributes
		{
			/// <summary>
			/// "rowColumnsDependant" also comes from Filter, FilterAttributes, FixedDataAttributes,
			/// FixedDataSection, Rectangle, TransactionFormRectangle, TransactionLayout and
			/// ViewTabRectangle. Row, FilterRow and TransactionFormRow instead use the shorter
			/// ColumnsDependant, "columnsDependant".
			/// </summary>
			public const string RowColumnsDependant = "rowColumnsDependant";
			public const string ColumnsStyle = "columnsStyle";
			public const string RowsStyle = "rowsStyle";
			public const string ChildsAs = "childsAs";
			public const string ColumnsDescriptionsPosition = "columnsDescriptionsPosition";
			public const string ShowHorizontalRules = "showHorizontalRules";
			public const string Width = "width";
			public const string Height = "height";
			public const string Class = "class";
			public const string Background = "background";
			public const string BackgroundReference = "backgroundReference";
		}
		
		/// <summary>
		/// Adds CallerName to the three fields Parameter declares, Name, Null and Instanced, whose
		/// values match Parameter's exactly.
		/// </summary>
		public static class CalledCallerParameter
		{
			public const string Name = "name";
			public const string CallerName = "callerName";
			/// <summary>
			/// This constant is the four-letter text "null", not a null reference. Comparing it
			/// with == against a null string gives false, and string.IsNullOrEmpty on it gives
			/// false.
			/// </summary>
			public const string Null = "null";
			public const string Instanced = "instanced";
		}
		
		/// <summary>
		/// Type, Name and Data are the only fields. "type" and "name" carry the same values as the
		/// fields of those names in FixedDataSection, Level and InOutParameter, so the strings
		/// alone do not show which class they came from.
		/// </summary>
		public static class Code
		{
			public const string Type = "type";
			public const string Name = "name";
			public const string Data = "data";
		}
		
		/// <summary>
		/// Column, FilterColumn and ViewTabColumn declare the same four names with the same values.
		/// TransactionFormColumn keeps only Width.
		/// </summary>
		public static class Column
		{
			public const string Width = "width";
			public const string Maximized = "maximized";
			public const string ColumnsStyle = "columnsStyle";
			public const string RowsStyle = "rowsStyle";
		}
		
		/// <summary>
		/// Columns, FilterColumns, TransactionFormColumns and ViewTabColumns each hold only
		/// Maximized, equal to "maximized".
		/// </summary>
		public static class Columns
		{
			public const string Maximized = "maximized";
		}
		
		/// <summary>
		/// Every value here also occurs in Action under the same field name. This class lacks
		/// Action's ControlType, IncludeInMenuOptions, Priority, the image names, Tooltip, the
		/// button names and ForceInGrid.
		/// </summary>
		public static class ComboAction
		{
			public const string Name = "name";
			public const string Caption = "caption";
			public const string PreviousCode = "previousCode";
			public const string Condition = "condition";
			public const string ConditionPostCode = "conditionPostCode";
			public const string EvaluateCondition = "evaluateCondition";
			public const string ErrorMessage = "errorMessage";
			public const string MessageType = "messageType";
			public const string Confirm = "confirm";
			public const string ConfirmType = "confirmType";
			public const string ConfirmCondition = "confirmCondition";
			public const string CallType = "callType";
			public const string ActionPreviousCode = "actionPreviousCode";
			public const string GxObject = "gxObject";
			public const string GxObjectReference = "gxObjectReference";
			public const string ExternalObject = "externalObject";
			public const string ExternalObjectReference = "externalObjectReference";
			public const string Subroutine = "subroutine";
			public const string Event = "event";
			public const string Target = "target";
			public const string EvaluateLink = "evaluateLink";
			public const string PopupWidth = "popupWidth";
			public const string PopupHeight = "popupHeight";
			public const string PopupBehaviour = "popupBehaviour";
			public const string ActionPostCode = "actionPostCode";
			public const string PreviousCodeGridSave = "previousCodeGridSave";
			public const string CheckSecurity = "checkSecurity";
			public const string EvaluateSecurity = "evaluateSecurity";
			public const string PreviousCodeSecurity = "previousCodeSecurity";
			public const string FunctionCode = "functionCode";
			public const string FunctionCodeType = "functionCodeType";
			public const string ConditionSecurity = "conditionSecurity";
			public const string ErrorSecurity = "errorSecurity";
			public const string InGrid = "inGrid";
			public const string CheckRowSelected = "checkRowSelected";
			public const string MultiRowSelection = "multiRowSelection";
			public const string SaveRows = "saveRows";
			public const string SelectRows = "selectRows";
			public const string ForceRowSelection = "forceRowSelection";
			public const string ErrorIfNoSelected = "errorIfNoSelected";
			public const string ExecuteCondition = "executeCondition";
			public const string ConditionRowSelection = "conditionRowSelection";
			public const string MultiRowPreviousCode = "multiRowPreviousCode";
			public const string MultiRowPostCode = "multiRowPostCode";
			public const string ClearRowSelectionAfterExecution = "clearRowSelectionAfterExecution";
		}
		
		/// <summary>
		/// Plural ComboActions shares only Name with ComboAction. Its EmptyItemText value
		/// "emptyItemText" matches ControlInfo.EmptyItemText.
		/// </summary>
		public static class ComboActions
		{
			public const string Name = "name";
			public const string Description = "description";
			public const string DescriptionPosition = "descriptionPosition";
			public const string EmptyItemText = "emptyItemText";
			public const string Extend = "extend";
			public const string ThemeClass = "themeClass";
		}
		
		/// <summary>
		/// CommanderForm, Condition and DynamicTabNameItem each hold only Value, "value".
		/// ControlInfoValue, DynamicTabDescriptionItem and HelpContent define Value with the same
		/// string.
		/// </summary>
		public static class CommanderForm
		{
			public const string Value = "value";
		}
		
		/// <summary>
		/// Name, Width and Height carry the same strings as the fields of those names in Rectangle
		/// and TransactionFormRectangle.
		/// </summary>
		public static class CommanderForms
		{
			public const string Name = "name";
			public const string Width = "width";
			public const string Height = "height";
		}
		
		public static class Condition
		{
			public const string Value = "value";
		}
		
		/// <summary>
		/// Carries Action's call run from CallType to PopupBehaviour without ActionPreviousCode,
		/// then Condition and PreviousCode. It has no message, confirmation or security names.
		/// </summary>
		public static class ConditionalCall
		{
			public const string CallType = "callType";
			public const string GxObject = "gxObject";
			public const string GxObjectReference = "gxObjectReference";
			public const string ExternalObject = "externalObject";
			public const string ExternalObjectReference = "externalObjectReference";
			public const string Subroutine = "subroutine";
			public const string Event = "event";
			public const string Target = "target";
			public const string EvaluateLink = "evaluateLink";
			public const string PopupWidth = "popupWidth";
			public const string PopupHeight = "popupHeight";
			public const string PopupBehaviour = "popupBehaviour";
			public const string Condition = "condition";
			public const string PreviousCode = "previousCode";
		}
		
		/// <summary>
		/// Pairs Image and ImageReference with Condition. Action and Section use these same three
		/// strings for their own image and condition fields.
		/// </summary>
		public static class ConditionalImage
		{
			public const string Image = "image";
			public const string ImageReference = "imageReference";
			public const string Condition = "condition";
		}
		
		/// <summary>
		/// This Confirm is a class; Action.Confirm and ComboAction.Confirm are string fields
		/// holding "confirm" and have no compile-time link to it. ResponseDomain and
		/// ResponseDomainReference follow the base-plus-suffix pairing, while QuestionType is a
		/// separate value, not a suffixed form.
		/// </summary>
		public static class Confirm
		{
			public const string Name = "name";
			public const string GxObject = "gxObject";
			public const string GxObjectReference = "gxObjectReference";
			public const string ResponseDomain = "responseDomain";
			public const string ResponseDomainReference = "responseDomainReference";
			public const string PopupWidth = "popupWidth";
			public const string PopupHeight = "popupHeight";
			public const string Question = "question";
			public const string QuestionType = "questionType";
		}
		
		/// <summary>
		/// After ResponseValue it repeats part of Action with the same values: the condition and
		/// message names without ConditionPostCode, the whole call run, ActionPostCode and
		/// CheckSecurity. It has no confirmation, grid or row-selection names.
		/// </summary>
		public static class ConfirmResponse
		{
			public const string ResponseValue = "responseValue";
			public const string PreviousCode = "previousCode";
			public const string Condition = "condition";
			public const string EvaluateCondition = "evaluateCondition";
			public const string ErrorMessage = "errorMessage";
			public const string MessageType = "messageType";
			public const string CallType = "callType";
			public const string ActionPreviousCode = "actionPreviousCode";
			public const string GxObject = "gxObject";
			public const string GxObjectReference = "gxObjectReference";
			public const string ExternalObject = "externalObject";
			public const string ExternalObjectReference = "externalObjectReference";
			public const string Subroutine = "subroutine";
			public const string Event = "event";
			public const string Target = "target";
			public const string EvaluateLink = "evaluateLink";
			public const string PopupWidth = "popupWidth";
			public const string PopupHeight = "popupHeight";
			public const string PopupBehaviour = "popupBehaviour";
			public const string ActionPostCode = "actionPostCode";
			public const string CheckSecurity = "checkSecurity";
		}
		
		/// <summary>
		/// RowIndex and ColumnIndex hold the strings "rowIndex" and "columnIndex", not numbers.
		/// ItemValue and ItemDescription each pair with a Reference form.
		/// </summary>
		public static class ControlInfo
		{
			public const string ControlType = "controlType";
			public const string AutoGrow = "autoGrow";
			public const string Suggest = "suggest";
			public const string ItemValue = "itemValue";
			public const string ItemValueReference = "itemValueReference";
			public const string ItemDescription = "itemDescription";
			public const string ItemDescriptionReference = "itemDescriptionReference";
			public const string InstantiatedAttributes = "instantiatedAttributes";
			public const string Conditions = "conditions";
			public const string EmptyItem = "emptyItem";
			public const string EmptyItemText = "emptyItemText";
			/// <summary>
			/// FilterOperator and CaseSensitive carry the same values as the fields of those names
			/// in FilterSearch.
			/// </summary>
			public const string InputType = "inputType";
			public const string FilterOperator = "filterOperator";
			public const string CaseSensitive = "caseSensitive";
			public const string SuggestMaxItems = "suggestMaxItems";
			public const string SortDescriptions = "sortDescriptions";
			public const string RadioDirection = "radioDirection";
			public const string ControlTitle = "controlTitle";
			/// <summary>
			/// "checkedValue" and "uncheckValue" are not mirror forms of each other, so one cannot
			/// be built from the other by swapping a prefix; each must be read from its own
			/// constant.
			/// </summary>
			public const string CheckedValue = "checkedValue";
			public const string UncheckValue = "uncheckValue";
			public const string Display = "display";
			public const string ContentType = "contentType";
			public const string Target = "target";
			public const string DatePicker = "datePicker";
			public const string DisplayFlat = "displayFlat";
			public const string RowIndex = "rowIndex";
			public const string ColumnIndex = "columnIndex";
		}
		
		public static class ControlInfoValue
		{
			public const string Text = "text";
			public const string Value = "value";
		}
		
		public static class Controller
		{
			public const string Name = "name";
			public const string PreviousCode = "previousCode";
		}
		
		/// <summary>
		/// The field Public holds "public". C# keywords are lowercase, so Public is a legal
		/// identifier, and the value is plain text rather than the access modifier.
		/// </summary>
		public static class DescriptionAttribute
		{
			public const string Name = "name";
			public const string Description = "description";
			public const string Public = "public";
		}
		
		/// <summary>
		/// In an expression written inside DocumentationContent, such as DateTime.Now, the simple
		/// name DateTime finds this string constant before System.DateTime. Code added here that
		/// needs the framework type must write System.DateTime.
		/// </summary>
		public static class DocumentationContent
		{
			public const string DateTime = "dateTime";
			public const string Issue = "issue";
			public const string Version = "version";
			public const string UserName = "userName";
			public const string Title = "title";
			public const string Description = "description";
		}
		
		public static class DynamicTabDescriptionItem
		{
			public const string Value = "value";
			public const string Description = "description";
		}
		
		public static class DynamicTabNameItem
		{
			public const string Value = "value";
		}
		
		/// <summary>
		/// LoadCode has the same "loadCode" value as Variable.LoadCode.
		/// </summary>
		public static class DynamicTabs
		{
			public const string LoadCode = "loadCode";
		}
		
		public static class Filter
		{
			public const string RowColumnsDependant = "rowColumnsDependant";
		}
		
		/// <summary>
		/// Default, DefaultBeginRange and DefaultEndRange are three separate strings. The lowercase
		/// "default" is a C# keyword only as an identifier, so holding it as a string value is
		/// fine. All is "all", which is not equal to FilterAttribute.AllValue, "allValue".
		/// </summary>
		public static class FilterAdvancedSearchAttribute
		{
			public const string Name = "name";
			public const string NameReference = "nameReference";
			public const string Description = "description";
			public const string Type = "type";
			public const string Expression = "expression";
			public const string Default = "default";
			public const string DefaultBeginRange = "defaultBeginRange";
			public const string DefaultEndRange = "defaultEndRange";
			public const string All = "all";
		}
		
		/// <summary>
		/// Every value here except DescriptionType, AssignInBusinessComponent and
		/// EnableOnDisplayMode also occurs in TransactionAttribute. This class has none of
		/// TransactionAttribute's Visible, InvisibleProgrammingStyle, Format, IsPassword,
		/// EnableHistory, Width or Height.
		/// </summary>
		public static class FilterAttribute
		{
			public const string Name = "name";
			public const string NameReference = "nameReference";
			public const string Description = "description";
			public const string DescriptionType = "descriptionType";
			public const string DescriptionPosition = "descriptionPosition";
			public const string Picture = "picture";
			public const string ThemeClass = "themeClass";
			public const string AttributeCellThemeClass = "attributeCellThemeClass";
			public const string LabelThemeClass = "labelThemeClass";
			public const string LabelCellThemeClass = "labelCellThemeClass";
			public const string Default = "default";
			public const string AllValue = "allValue";
			public const string Domain = "domain";
			public const string DomainReference = "domainReference";
			public const string ReadOnly = "readOnly";
			public const string Extend = "extend";
			public const string AssignInBusinessComponent = "assignInBusinessComponent";
			public const string EnableOnDisplayMode = "enableOnDisplayMode";
		}
		
		/// <summary>
		/// FilterAttributes pairs RowColumnsDependant with Maximized. FixedDataAttributes has both
		/// plus ColumnsStyle and RowsStyle.
		/// </summary>
		public static class FilterAttributes
		{
			public const string RowColumnsDependant = "rowColumnsDependant";
			public const string Maximized = "maximized";
		}
		
		public static class FilterColumn
		{
			public const string Width = "width";
			public const string Maximized = "maximized";
			public const string ColumnsStyle = "columnsStyle";
			public const string RowsStyle = "rowsStyle";
		}
		
		public static class FilterColumns
		{
			public const string Maximized = "maximized";
		}
		
		/// <summary>
		/// FilterRow, Row and TransactionFormRow declare the same three names with the same values.
		/// </summary>
		public static class FilterRow
		{
			public const string Description = "description";
			public const string Name = "name";
			public const string ColumnsDependant = "columnsDependant";
		}
		
		/// <summary>
		/// OptionForIndividualFields and AlwaysVisible occur only here. Caption has the same value
		/// as Action.Caption.
		/// </summary>
		public static class FilterSearch
		{
			public const string Caption = "caption";
			public const string OptionForIndividualFields = "optionForIndividualFields";
			public const string AlwaysVisible = "alwaysVisible";
			public const string FilterOperator = "filterOperator";
			public const string CaseSensitive = "caseSensitive";
		}
		
		/// <summary>
		/// Repeats the first three names of FilterAttribute, with identical values.
		/// </summary>
		public static class FilterSearchAttribute
		{
			public const string Name = "name";
			public const string NameReference = "nameReference";
			public const string Description = "description";
		}
		
		/// <summary>
		/// FilterTab and TransactionFormTab share only Description. FilterTab carries style names,
		/// while TransactionFormTab carries Condition and PreviousCode.
		/// </summary>
		public static class FilterTab
		{
			public const string Description = "description";
			public const string ColumnsStyle = "columnsStyle";
			public const string RowsStyle = "rowsStyle";
		}
		
		/// <summary>
		/// FilterTabs and TransactionFormTabs both hold only Width and Height.
		/// </summary>
		public static class FilterTabs
		{
			public const string Width = "width";
			public const string Height = "height";
		}
		
		public static class FixedDataAttributes
		{
			public const string RowColumnsDependant = "rowColumnsDependant";
			public const string Maximized = "maximized";
			public const string ColumnsStyle = "columnsStyle";
			public const string RowsStyle = "rowsStyle";
		}
		
		/// <summary>
		/// Repeats all four FixedDataAttributes names and values, with Type and Name declared
		/// first.
		/// </summary>
		public static class FixedDataSection
		{
			public const string Type = "type";
			public const string Name = "name";
			public const string RowColumnsDependant = "rowColumnsDependant";
			public const string Maximized = "maximized";
			public const string ColumnsStyle = "columnsStyle";
			public const string RowsStyle = "rowsStyle";
		}
		
		/// <summary>
		/// Holds only Name and NameReference. The same pair appears in Attribute, FilterAttribute,
		/// Transaction and other classes.
		/// </summary>
		public static class GXCategory
		{
			public const string Name = "name";
			public const string NameReference = "nameReference";
		}
		
		/// <summary>
		/// Language and LanguageReference follow the base-plus-suffix pairing; Value is the same
		/// "value" used by CommanderForm and others.
		/// </summary>
		public static class HelpContent
		{
			public const string Value = "value";
			public const string Language = "language";
			public const string LanguageReference = "languageReference";
		}
		
		public static class InOutParameter
		{
			public const string Name = "name";
			public const string Type = "type";
		}
		
        /// <summary>
        /// UpdateTransaction equals Transaction.UpdateTransaction, and IsMain equals the IsMain of
        /// Selection, View and Transaction. UpdateTransactionHelp, AfterInsert, AfterUpdate and
        /// AfterDelete occur only here.
        /// </summary>
        public static class Instance
        {
            public const string UpdateTransaction = "updateTransaction";
            public const string UpdateTransactionHelp = "updateTransactionHelp";
            public const string TransactionsAsBusinessComponent = "transactionsAsBusinessComponent";
            public const string AfterInsert = "afterInsert";
            public const string AfterUpdate = "afterUpdate";
            public const string AfterDelete = "afterDelete";
            public const string SecurityContext = "securityContext";
            public const string TemplatesGroup = "templatesGroup";
            public const string ModesTarget = "modesTarget";
            public const string SmartDeviceName = "smartDeviceName";
            public const string SmartDeviceDescription = "smartDeviceDescription";
            public const string IsMain = "isMain";
        }
        
		/// <summary>
		/// Every value here, Name through Extend, also occurs in Attribute under the same field
		/// name.
		/// </summary>
		public static class Label
		{
			public const string Name = "name";
			public const string Description = "description";
			public const string HorizontalAlignment = "horizontalAlignment";
			public const string VerticalAlignment = "verticalAlignment";
			public const string ThemeClass = "themeClass";
			public const string Extend = "extend";
		}
		
		/// <summary>
		/// Layout and ViewLayout share Platform, Type and Orientation. TransactionLayout shares
		/// Platform and Orientation but has no Type.
		/// </summary>
		public static class Layout
		{
			public const string Platform = "platform";
			public const string Type = "type";
			public const string Orientation = "orientation";
			public const string CustomRender = "customRender";
			public const string Page = "page";
			public const string GridHeight = "gridHeight";
			public const string GridWidth = "gridWidth";
			public const string CheckGridConfigurable = "checkGridConfigurable";
			public const string Stateful = "stateful";
			public const string AttributeThemeClass = "attributeThemeClass";
			public const string AttributeCellThemeClass = "attributeCellThemeClass";
			public const string LabelThemeClass = "labelThemeClass";
			public const string LabelCellThemeClass = "labelCellThemeClass";
			public const string GridThemeClass = "gridThemeClass";
			public const string DescriptionPosition = "descriptionPosition";
		}
		
		/// <summary>
		/// GenerateSD keeps its upper-case tail, "generateSD", because only the first letter is
		/// lowered. SecurityContext equals Instance.SecurityContext.
		/// </summary>
		public static class Level
		{
			public const string Name = "name";
			public const string Description = "description";
			public const string InternalName = "internalName";
			public const string Type = "type";
			public const string ControlProgram = "controlProgram";
			public const string SecurityContext = "securityContext";
			public const string GenerateWeb = "generateWeb";
			public const string GenerateSD = "generateSD";
		}
		
		/// <summary>
		/// IsAutoLink is "isAutoLink", with a capital L, unlike Attribute.Autolink. Webpanel and
		/// WebpanelReference follow the base-plus-suffix pairing.
		/// </summary>
		public static class Link
		{
			public const string Webpanel = "webpanel";
			public const string WebpanelReference = "webpanelReference";
			public const string Target = "target";
			public const string Condition = "condition";
			public const string PreviousCode = "previousCode";
			public const string CheckSecurity = "checkSecurity";
			public const string IsAutoLink = "isAutoLink";
		}
		
		/// <summary>
		/// The values from Insert through DeletePreviousCode keep the field name unchanged, capital
		/// first letter included ("Insert", "AddSelected"), while ChartLabels onward return to the
		/// lowered form ("chartLabels"). Default C# string equality is ordinal and case-sensitive,
		/// so a caller comparing with "insert" does not match Modes.Insert, and Modes.Chart
		/// ("Chart") is not a prefix of Modes.ChartType ("chartType").
		/// </summary>
		public static class Modes
		{
			public const string Insert = "Insert";
			public const string Update = "Update";
			public const string Delete = "Delete";
			public const string Display = "Display";
			public const string Export = "Export";
			public const string Chart = "Chart";
			public const string AddSelected = "AddSelected";
			public const string AddAll = "AddAll";
			public const string RemoveSelected = "RemoveSelected";
			public const string RemoveAll = "RemoveAll";
			/// <summary>
			/// Each condition value is the mode value plus "Condition", for example "Insert"
			/// becomes "InsertCondition". UpdateEventCondition and DeleteEventCondition add "Event"
			/// and have no Insert counterpart, and Chart has no condition value.
			/// </summary>
			public const string InsertCondition = "InsertCondition";
			public const string UpdateCondition = "UpdateCondition";
			public const string DeleteCondition = "DeleteCondition";
			public const string DisplayCondition = "DisplayCondition";
			public const string ExportCondition = "ExportCondition";
			public const string UpdateEventCondition = "UpdateEventCondition";
			public const string DeleteEventCondition = "DeleteEventCondition";
			/// <summary>
			/// Only Update and Delete have a PreviousCode value in this class.
			/// </summary>
			public const string UpdatePreviousCode = "UpdatePreviousCode";
			public const string DeletePreviousCode = "DeletePreviousCode";
			public const string ChartLabels = "chartLabels";
			public const string ChartValues = "chartValues";
			public const string ChartType = "chartType";
			public const string ChartWidth = "chartWidth";
			public const string ChartHeight = "chartHeight";
			public const string ChartTop = "chartTop";
			/// <summary>
			/// CheckSecurity, PopupWidth and PopupHeight are camel-case, the same strings as
			/// Action's fields of those names, unlike the capitalised mode values above.
			/// </summary>
			public const string CheckSecurity = "checkSecurity";
			public const string PopupWidth = "popupWidth";
			public const string PopupHeight = "popupHeight";
			public const string DisplayBehaviour = "displayBehaviour";
		}
		
		public static class Order
		{
			public const string Name = "name";
			public const string Condition = "condition";
			public const string GroupBy = "groupBy";
			public const string EnableAlphaIndexed = "enableAlphaIndexed";
			public const string GroupByUpTo = "groupByUpTo";
			public const string GroupByUpToReference = "groupByUpToReference";
			/// <summary>
			/// In an expression inside Order, the simple name DescriptionAttribute finds this
			/// string field before the sibling class InstanceAttributes.DescriptionAttribute.
			/// Reaching that class from here needs the InstanceAttributes prefix. GroupByUpTo and
			/// this field each pair with a Reference form.
			/// </summary>
			public const string DescriptionAttribute = "descriptionAttribute";
			public const string DescriptionAttributeReference = "descriptionAttributeReference";
		}
		
		/// <summary>
		/// Ascending is "ascending". Name, NameReference and Description match
		/// FilterSearchAttribute's values.
		/// </summary>
		public static class OrderAttribute
		{
			public const string Name = "name";
			public const string NameReference = "nameReference";
			public const string Description = "description";
			public const string Ascending = "ascending";
		}
		
		public static class Orders
		{
			public const string GenerateColumnsOrder = "generateColumnsOrder";
		}
		
		/// <summary>
		/// Null is again the text "null", not a null reference, the same as
		/// CalledCallerParameter.Null.
		/// </summary>
		public static class Parameter
		{
			public const string Name = "name";
			public const string Null = "null";
			public const string Instanced = "instanced";
		}
		
		/// <summary>
		/// Shares its grid, data-selector, paging, refresh and template-object names with Section
		/// and Selection, with identical values, and adds ConditionToReturn and
		/// DescriptionPosition. It has none of their SaveGridState, ShowRowSelector, ForceGridLoad,
		/// SaveGridInWebSession, InitializeSelectedVariable, UseTwoPaneDialog or TemplateSDObject
		/// names.
		/// </summary>
		public static class Prompt
		{
			public const string Name = "name";
			public const string Description = "description";
			public const string MasterPage = "masterPage";
			public const string Theme = "theme";
			public const string GridScroll = "gridScroll";
			public const string AllowSelection = "allowSelection";
			public const string AllowCollapsing = "allowCollapsing";
			public const string NotifyContextChange = "notifyContextChange";
			public const string ConvertInGridActions = "convertInGridActions";
			/// <summary>
			/// AutomaticRefreshProgrammingStyle, AutoRefresh and AutoRefreshInterval are three
			/// unrelated strings. AutoRefreshInterval is the text "autoRefreshInterval", not a time
			/// value.
			/// </summary>
			public const string AutomaticRefreshProgrammingStyle = "automaticRefreshProgrammingStyle";
			public const string DataSelector = "dataSelector";
			public const string DataSelectorReference = "dataSelectorReference";
			public const string DataSelectorParameters = "dataSelectorParameters";
			public const string Collection = "collection";
			public const string UsePagingButtons = "usePagingButtons";
			public const string ShowPagingStatus = "showPagingStatus";
			public const string AllowPageRowsChange = "allowPageRowsChange";
			public const string AllowPageJump = "allowPageJump";
			public const string PagingProgrammingStyle = "pagingProgrammingStyle";
			public const string StopAfterLoadPagingRows = "stopAfterLoadPagingRows";
			public const string ConditionToReturn = "conditionToReturn";
			public const string DescriptionPosition = "descriptionPosition";
			public const string AutoRefresh = "autoRefresh";
			public const string AutoRefreshInterval = "autoRefreshInterval";
			public const string TemplateObject = "templateObject";
			public const string TemplateObjectReference = "templateObjectReference";
		}
		
		/// <summary>
		/// All three values also occur in ConditionalCall. PromptRule likewise reuses
		/// ConditionalCall's GxObject, GxObjectReference and CallType.
		/// </summary>
		public static class PromptConditionalCall
		{
			public const string Condition = "condition";
			public const string GxObject = "gxObject";
			public const string GxObjectReference = "gxObjectReference";
		}
		
		public static class PromptRule
		{
			public const string GxObject = "gxObject";
			public const string GxObjectReference = "gxObjectReference";
			public const string CallType = "callType";
		}
		
		/// <summary>
		/// Holds every name of ViewTabRectangle, plus AttributeCellThemeClass, LabelThemeClass,
		/// LabelCellThemeClass and Collapsible. TransactionFormRectangle holds all of these except
		/// ColumnsStyle and RowsStyle.
		/// </summary>
		public static class Rectangle
		{
			public const string Name = "name";
			public const string RowColumnsDependant = "rowColumnsDependant";
			public const string ControlType = "controlType";
			public const string Description = "description";
			public const string ColumnsStyle = "columnsStyle";
			public const string RowsStyle = "rowsStyle";
			public const string Width = "width";
			public const string Height = "height";
			public const string ThemeClass = "themeClass";
			public const string AttributeThemeClass = "attributeThemeClass";
			public const string AttributeCellThemeClass = "attributeCellThemeClass";
			public const string LabelThemeClass = "labelThemeClass";
			public const string LabelCellThemeClass = "labelCellThemeClass";
			public const string Maximized = "maximized";
			public const string Collapsible = "collapsible";
		}
		
		public static class Row
		{
			public const string Description = "description";
			public const string Name = "name";
			public const string ColumnsDependant = "columnsDependant";
		}
		
		/// <summary>
		/// Wcname yields "wcname", all lowercase after the first letter. From GridScroll to the
		/// end, Section and Selection carry the same names and values, except for Section's
		/// CheckSecurity and the position of ShowRowSelector. InternalScroll occurs only in
		/// Section.
		/// </summary>
		public static class Section
		{
			public const string Name = "name";
			public const string Code = "code";
			public const string Image = "image";
			public const string ImageReference = "imageReference";
			public const string UnselectedImage = "unselectedImage";
			public const string UnselectedImageReference = "unselectedImageReference";
			public const string Description = "description";
			public const string Theme = "theme";
			public const string Condition = "condition";
            public const string IsGXFlowTask = "isGXFlowTask";
            public const string Wcname = "wcname";
            public const string ExternalComponent = "externalComponent";
            public const string Type = "type";
			public const string InternalScroll = "internalScroll";
			public const string GridScroll = "gridScroll";
			public const string SaveGridState = "saveGridState";
			public const string ShowRowSelector = "showRowSelector";
			public const string AllowSelection = "allowSelection";
			public const string AllowCollapsing = "allowCollapsing";
			public const string NotifyContextChange = "notifyContextChange";
			public const string ConvertInGridActions = "convertInGridActions";
			public const string AutomaticRefreshProgrammingStyle = "automaticRefreshProgrammingStyle";
			public const string DataSelector = "dataSelector";
			public const string DataSelectorReference = "dataSelectorReference";
			public const string DataSelectorParameters = "dataSelectorParameters";
			public const string Collection = "collection";
			public const string ForceGridLoad = "forceGridLoad";
			public const string SaveGridInWebSession = "saveGridInWebSession";
			public const string InitializeSelectedVariable = "initializeSelectedVariable";
			public const string UseTwoPaneDialog = "useTwoPaneDialog";
			public const string UsePagingButtons = "usePagingButtons";
			public const string ShowPagingStatus = "showPagingStatus";
			public const string AllowPageRowsChange = "allowPageRowsChange";
			public const string AllowPageJump = "allowPageJump";
			public const string PagingProgrammingStyle = "pagingProgrammingStyle";
			public const string StopAfterLoadPagingRows = "stopAfterLoadPagingRows";
			public const string CheckSecurity = "checkSecurity";
			public const string AutoRefresh = "autoRefresh";
			public const string AutoRefreshInterval = "autoRefreshInterval";
			public const string TemplateObject = "templateObject";
			public const string TemplateObjectReference = "templateObjectReference";
			public const string TemplateSDObject = "templateSDObject";
			public const string TemplateSDObjectReference = "templateSDObjectReference";
		}
		
		public static class SectionReference
		{
			public const string Name = "name";
		}

        /// <summary>
        /// Name and Code carry the same strings as Section.Name and Section.Code.
        /// </summary>
        public static class SecurityTab
		{
			public const string Name = "name";
			public const string Code = "code";
		}
		
		/// <summary>
		/// Holds only Name and Description, the same strings as Label and Level use.
		/// </summary>
		public static class SecurityTabSubTable
		{
			public const string Name = "name";
			public const string Description = "description";
		}
		
		/// <summary>
		/// BackLink, BackLinkView and BackLinkReset also occur in Transaction and View with
		/// identical values. Caption matches View.Caption.
		/// </summary>
		public static class Selection
		{
			public const string Caption = "caption";
			public const string Description = "description";
			public const string IsMain = "isMain";
			public const string MasterPage = "masterPage";
			public const string Theme = "theme";
			public const string ShowProgramName = "showProgramName";
			public const string IsGXFlowTask = "isGXFlowTask";
			public const string BackLink = "backLink";
			public const string BackLinkView = "backLinkView";
			public const string BackLinkReset = "backLinkReset";
			public const string GridScroll = "gridScroll";
			public const string SaveGridState = "saveGridState";
			public const string AllowSelection = "allowSelection";
			public const string AllowCollapsing = "allowCollapsing";
			public const string ShowRowSelector = "showRowSelector";
			public const string NotifyContextChange = "notifyContextChange";
			public const string ConvertInGridActions = "convertInGridActions";
			public const string AutomaticRefreshProgrammingStyle = "automaticRefreshProgrammingStyle";
			public const string DataSelector = "dataSelector";
			public const string DataSelectorReference = "dataSelectorReference";
			public const string DataSelectorParameters = "dataSelectorParameters";
			public const string Collection = "collection";
			public const string ForceGridLoad = "forceGridLoad";
			public const string SaveGridInWebSession = "saveGridInWebSession";
			public const string InitializeSelectedVariable = "initializeSelectedVariable";
			public const string UseTwoPaneDialog = "useTwoPaneDialog";
			public const string UsePagingButtons = "usePagingButtons";
			public const string ShowPagingStatus = "showPagingStatus";
			public const string AllowPageRowsChange = "allowPageRowsChange";
			public const string AllowPageJump = "allowPageJump";
			public const string PagingProgrammingStyle = "pagingProgrammingStyle";
			public const string StopAfterLoadPagingRows = "stopAfterLoadPagingRows";
			public const string AutoRefresh = "autoRefresh";
			public const string AutoRefreshInterval = "autoRefreshInterval";
			public const string TemplateObject = "templateObject";
			public const string TemplateObjectReference = "templateObjectReference";
			public const string TemplateSDObject = "templateSDObject";
			public const string TemplateSDObjectReference = "templateSDObjectReference";
		}
		
		/// <summary>
		/// ThemeClassSuffix is "themeClassSuffix", a value distinct from the plain "themeClass"
		/// used elsewhere.
		/// </summary>
		public static class TabConditionalThemeClass
		{
			public const string Condition = "condition";
			public const string ThemeClassSuffix = "themeClassSuffix";
		}
		
		/// <summary>
		/// Plural TabConditionalThemeClasses holds only PreviousCode, and none of the fields of
		/// TabConditionalThemeClass.
		/// </summary>
		public static class TabConditionalThemeClasses
		{
			public const string PreviousCode = "previousCode";
		}
		
		/// <summary>
		/// UpdateTransaction and UpdateTransactionForm are separate values, as are Type and the
		/// TemplateObject pair. AfterTrn, AuditData and AttributesPrefix occur only in this class.
		/// </summary>
		public static class Transaction
		{
			public const string Name = "name";
			public const string NameReference = "nameReference";
			public const string MasterPage = "masterPage";
			public const string Theme = "theme";
			public const string NewLines = "newLines";
			public const string AddLines = "addLines";
			public const string InsertContext = "insertContext";
			public const string Type = "type";
			public const string IsMain = "isMain";
			public const string UpdateTransaction = "updateTransaction";
			public const string UpdateTransactionForm = "updateTransactionForm";
			public const string BusinessComponent = "businessComponent";
			public const string IsGXFlowTask = "isGXFlowTask";
			public const string AuditData = "auditData";
			public const string AttributesPrefix = "attributesPrefix";
			public const string BackLink = "backLink";
			public const string BackLinkView = "backLinkView";
			public const string BackLinkReset = "backLinkReset";
			public const string AfterTrn = "afterTrn";
			public const string TemplateObject = "templateObject";
			public const string TemplateObjectReference = "templateObjectReference";
		}
		
		/// <summary>
		/// EnableHistory occurs only here. The visibility, format and size names match Attribute's
		/// values, and Picture, Default, AllValue and the Domain pair match FilterAttribute's.
		/// </summary>
		public static class TransactionAttribute
		{
			public const string Name = "name";
			public const string NameReference = "nameReference";
			public const string Description = "description";
			public const string ReadOnly = "readOnly";
			public const string Visible = "visible";
			public const string InvisibleProgrammingStyle = "invisibleProgrammingStyle";
			public const string Format = "format";
			public const string IsPassword = "isPassword";
			public const string EnableHistory = "enableHistory";
			public const string Width = "width";
			public const string Height = "height";
			public const string Extend = "extend";
			public const string DescriptionPosition = "descriptionPosition";
			public const string Picture = "picture";
			public const string ThemeClass = "themeClass";
			public const string AttributeCellThemeClass = "attributeCellThemeClass";
			public const string LabelThemeClass = "labelThemeClass";
			public const string LabelCellThemeClass = "labelCellThemeClass";
			public const string Default = "default";
			public const string AllValue = "allValue";
			public const string Domain = "domain";
			public const string DomainReference = "domainReference";
		}
		
		/// <summary>
		/// Holds Height with the two style names but no Width, unlike Attributes, which has both
		/// Width and Height.
		/// </summary>
		public static class TransactionAttributes
		{
			public const string Height = "height";
			public const string ColumnsStyle = "columnsStyle";
			public const string RowsStyle = "rowsStyle";
		}
		
		public static class TransactionFormColumn
		{
			public const string Width = "width";
		}
		
		public static class TransactionFormColumns
		{
			public const string Maximized = "maximized";
		}
		
		/// <summary>
		/// TransactionFormGrid holds only Height, and TransactionFormColumn holds only Width.
		/// </summary>
		public static class TransactionFormGrid
		{
			public const string Height = "height";
		}
		
		public static class TransactionFormRectangle
		{
			public const string Name = "name";
			public const string ControlType = "controlType";
			public const string Description = "description";
			public const string Width = "width";
			public const string Height = "height";
			public const string ThemeClass = "themeClass";
			public const string AttributeThemeClass = "attributeThemeClass";
			public const string AttributeCellThemeClass = "attributeCellThemeClass";
			public const string LabelThemeClass = "labelThemeClass";
			public const string LabelCellThemeClass = "labelCellThemeClass";
			public const string RowColumnsDependant = "rowColumnsDependant";
			public const string Maximized = "maximized";
			public const string Collapsible = "collapsible";
		}
		
		
		public static class TransactionFormRow
		{
			public const string Description = "description";
			public const string Name = "name";
			public const string ColumnsDependant = "columnsDependant";
		}
		
		/// <summary>
		/// Condition and PreviousCode carry the same values as the fields of those names in Action,
		/// Controller and Link.
		/// </summary>
		public static class TransactionFormTab
		{
			public const string Description = "description";
			public const string Condition = "condition";
			public const string PreviousCode = "previousCode";
		}
		
		public static class TransactionFormTabs
		{
			public const string Width = "width";
			public const string Height = "height";
		}
		
		/// <summary>
		/// Unlike Layout, this class has RowColumnsDependant and no Type, Page or grid-size names.
		/// </summary>
		public static class TransactionLayout
		{
			public const string Platform = "platform";
			public const string Orientation = "orientation";
			public const string RowColumnsDependant = "rowColumnsDependant";
			public const string AttributeThemeClass = "attributeThemeClass";
			public const string AttributeCellThemeClass = "attributeCellThemeClass";
			public const string LabelThemeClass = "labelThemeClass";
			public const string LabelCellThemeClass = "labelCellThemeClass";
			public const string DescriptionPosition = "descriptionPosition";
		}
		
		/// <summary>
		/// SDT yields "SDT", the only value in this class whose first letter is not lowered.
		/// Length, Decimals, Dimension, Rows and Columns are name strings, not sizes. In an
		/// expression inside Variable, Columns finds this string field before the sibling class
		/// InstanceAttributes.Columns.
		/// </summary>
		public static class Variable
		{
			public const string Name = "name";
			public const string Description = "description";
			public const string DescriptionType = "descriptionType";
			public const string Domain = "domain";
			public const string DomainReference = "domainReference";
			public const string BasedOn = "basedOn";
			public const string BasedOnReference = "basedOnReference";
			public const string SDT = "SDT";
			public const string ExternalObject = "externalObject";
			public const string ExternalObjectReference = "externalObjectReference";
			public const string DataType = "dataType";
			public const string Length = "length";
			public const string Decimals = "decimals";
			public const string Signed = "signed";
			public const string Collection = "collection";
			public const string Dimension = "dimension";
			public const string Rows = "rows";
			public const string Columns = "columns";
			public const string LoadCode = "loadCode";
			public const string Visible = "visible";
			public const string InvisibleProgrammingStyle = "invisibleProgrammingStyle";
			public const string ExcelVisible = "excelVisible";
			public const string Format = "format";
			public const string ReadOnly = "readOnly";
			public const string IsPassword = "isPassword";
			public const string TooltipText = "tooltipText";
			public const string TooltipTextType = "tooltipTextType";
			public const string Width = "width";
			public const string Height = "height";
			public const string Extend = "extend";
			public const string DescriptionPosition = "descriptionPosition";
			public const string HorizontalAlignment = "horizontalAlignment";
			public const string VerticalAlignment = "verticalAlignment";
			public const string Picture = "picture";
			public const string ThemeClass = "themeClass";
			public const string AttributeCellThemeClass = "attributeCellThemeClass";
			public const string LabelThemeClass = "labelThemeClass";
			public const string LabelCellThemeClass = "labelCellThemeClass";
			public const string GridLoadControl = "gridLoadControl";
			public const string Hideable = "hideable";
			public const string Lock = "lock";
			public const string Sortable = "sortable";
			public const string Resizable = "resizable";
			public const string MenuDisabled = "menuDisabled";
			public const string HeaderGroup = "headerGroup";
		}
		
		/// <summary>
		/// FieldSpecifier and ControlName occur only here. The other fields reuse Variable's values
		/// for the same names.
		/// </summary>
		public static class VariableReference
		{
			public const string Name = "name";
			public const string Description = "description";
			public const string DescriptionType = "descriptionType";
			public const string FieldSpecifier = "fieldSpecifier";
			public const string ControlName = "controlName";
			public const string Visible = "visible";
			public const string ReadOnly = "readOnly";
			public const string Extend = "extend";
			public const string DescriptionPosition = "descriptionPosition";
			public const string ThemeClass = "themeClass";
		}
		
		/// <summary>
		/// ImagePosition has the same value as ViewLayout.ImagePosition and ViewTabs.ImagePosition.
		/// SwitchTabOnError and EnterOnSwitchTab are separate values, as are BackToSelection and
		/// the BackLink trio.
		/// </summary>
		public static class View
		{
			public const string Caption = "caption";
			public const string Description = "description";
			public const string BackToSelection = "backToSelection";
			public const string MasterPage = "masterPage";
			public const string Theme = "theme";
			public const string SwitchTabOnError = "switchTabOnError";
			public const string ShowProgramName = "showProgramName";
			public const string IsMain = "isMain";
			public const string Type = "type";
			public const string EnterOnSwitchTab = "enterOnSwitchTab";
			public const string IsGXFlowTask = "isGXFlowTask";
			public const string BackLink = "backLink";
			public const string BackLinkView = "backLinkView";
			public const string BackLinkReset = "backLinkReset";
			public const string ForceEventActions = "forceEventActions";
			public const string TemplateObject = "templateObject";
			public const string TemplateObjectReference = "templateObjectReference";
			public const string TemplateSDObject = "templateSDObject";
			public const string TemplateSDObjectReference = "templateSDObjectReference";
			public const string DisplaySections = "displaySections";
			public const string ImagePosition = "imagePosition";
		}
		
		public static class ViewLayout
		{
			public const string Platform = "platform";
			public const string Type = "type";
			public const string Orientation = "orientation";
			public const string ImagePosition = "imagePosition";
		}
		
		/// <summary>
		/// Image and ImageReference pair as in Section, and the two style names match
		/// ViewTabColumn's.
		/// </summary>
		public static class ViewTab
		{
			public const string Name = "name";
			public const string Image = "image";
			public const string ImageReference = "imageReference";
			public const string ColumnsStyle = "columnsStyle";
			public const string RowsStyle = "rowsStyle";
		}
		
		public static class ViewTabColumn
		{
			public const string Width = "width";
			public const string Maximized = "maximized";
			public const string ColumnsStyle = "columnsStyle";
			public const string RowsStyle = "rowsStyle";
		}
		
		public static class ViewTabColumns
		{
			public const string Maximized = "maximized";
		}
		
		/// <summary>
		/// Ends with Maximized after AttributeThemeClass. It has no Collapsible,
		/// AttributeCellThemeClass or label theme names, all of which Rectangle declares.
		/// </summary>
		public static class ViewTabRectangle
		{
			public const string Name = "name";
			public const string RowColumnsDependant = "rowColumnsDependant";
			public const string ControlType = "controlType";
			public const string Description = "description";
			public const string ColumnsStyle = "columnsStyle";
			public const string RowsStyle = "rowsStyle";
			public const string Width = "width";
			public const string Height = "height";
			public const string ThemeClass = "themeClass";
			public const string AttributeThemeClass = "attributeThemeClass";
			public const string Maximized = "maximized";
		}
		
		/// <summary>
		/// Holds only ImagePosition, equal to "imagePosition".
		/// </summary>
		public static class ViewTabs
		{
			public const string ImagePosition = "imagePosition";
		}
	}
}
