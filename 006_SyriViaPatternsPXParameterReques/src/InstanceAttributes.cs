/*
 * Groups string key constants by the kind of element they belong to, with one nested static class
 * per element kind. All values are lower camel case except Variable.SDT. Many texts recur across
 * classes, such as the call and security keys shared by Action, ComboAction and ConfirmResponse.
 * Every member is a const, so its value is copied into each assembly that uses it at compile time,
 * and changing a value needs those callers rebuilt.
 */
using System;
using Artech.Common;
using Artech.Common.Helpers;

namespace SyriVia.Patterns.PXParameterRequest
{
	public static class InstanceAttributes
	{
		
		/// <summary>
		/// Key set for actions, covering display settings, validation, confirmation, the call
		/// target, post-code and security. Inside InstanceAttributes this class name hides
		/// System.Action, so code in this class needing the framework delegate must write
		/// System.Action.
		/// </summary>
		public static class Action
		{
			public const string Name = "name";
			public const string ControlType = "controlType";
			public const string Execute = "execute";
			public const string IncludeInMenuOptions = "includeInMenuOptions";
			public const string Priority = "priority";
			public const string Caption = "caption";
			public const string DefinedImages = "definedImages";
			/// <summary>
			/// Image and DisabledImage each have a Reference twin, so keep the pairs together when
			/// renaming.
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
			/// PreviousCode and ActionPreviousCode are distinct keys with different texts and
			/// cannot stand in for each other.
			/// </summary>
			public const string PreviousCode = "previousCode";
			public const string Condition = "condition";
			public const string EvaluateCondition = "evaluateCondition";
			public const string ErrorMessage = "errorMessage";
			public const string MessageType = "messageType";
			public const string Confirm = "confirm";
			public const string ConfirmType = "confirmType";
			public const string ConfirmCondition = "confirmCondition";
			/// <summary>
			/// The keys from CallType to PopupBehaviour match ConfirmResponse's call keys one for
			/// one.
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
			/// <summary>
			/// The seven keys from CheckSecurity to ErrorSecurity recur with the same texts in
			/// ComboAction, while ConfirmResponse and Link keep only CheckSecurity.
			/// </summary>
			public const string CheckSecurity = "checkSecurity";
			public const string EvaluateSecurity = "evaluateSecurity";
			public const string PreviousCodeSecurity = "previousCodeSecurity";
			public const string FunctionCode = "functionCode";
			public const string FunctionCodeType = "functionCodeType";
			public const string ConditionSecurity = "conditionSecurity";
			public const string ErrorSecurity = "errorSecurity";
		}
		
		/// <summary>
		/// Holds only the name key, with the same text as Action.Name.
		/// </summary>
		public static class ActionReference
		{
			public const string Name = "name";
		}
		
		/// <summary>
		/// Inside InstanceAttributes this name hides System.Attribute. It shares its display keys
		/// with Variable and adds Default, AllValue and NameReference, which Variable lacks.
		/// </summary>
		public static class Attribute
		{
			public const string Name = "name";
			public const string NameReference = "nameReference";
			public const string Description = "description";
			public const string Visible = "visible";
			public const string InvisibleProgrammingStyle = "invisibleProgrammingStyle";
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
			public const string AttributeCellThemeClass = "attributeCellThemeClass";
			public const string LabelThemeClass = "labelThemeClass";
			public const string LabelCellThemeClass = "labelCellThemeClass";
			public const string Default = "default";
			public const string AllValue = "allValue";
			public const string Domain = "domain";
			public const string DomainReference = "domainReference";
		}
		
		/// <summary>
		/// Container-level keys, separate from the per-item Attribute class one letter away. The
		/// ColumnsStyle/RowsStyle pair also appears in Column, Rectangle and Tab.
		/// </summary>
		public static class Attributes
		{
			public const string Height = "height";
			public const string ColumnsStyle = "columnsStyle";
			public const string RowsStyle = "rowsStyle";
		}
		
		/// <summary>
		/// A narrower call set than ConditionalCall, with no EvaluateLink or PopupBehaviour key.
		/// </summary>
		public static class Call
		{
			public const string Condition = "condition";
			public const string PreviousCode = "previousCode";
			public const string CallType = "callType";
			public const string GxObject = "gxObject";
			public const string GxObjectReference = "gxObjectReference";
			public const string ExternalObject = "externalObject";
			public const string ExternalObjectReference = "externalObjectReference";
			public const string Subroutine = "subroutine";
			public const string Event = "event";
			public const string Target = "target";
			public const string PopupWidth = "popupWidth";
			public const string PopupHeight = "popupHeight";
		}
		
		/// <summary>
		/// Three keys: a type, a name and the data itself.
		/// </summary>
		public static class Code
		{
			public const string Type = "type";
			public const string Name = "name";
			public const string Data = "data";
		}
		
		/// <summary>
		/// Column keeps Maximized plus the style pair and Width, while Columns keeps only
		/// Maximized, with the same "maximized" text.
		/// </summary>
		public static class Column
		{
			public const string Width = "width";
			public const string Maximized = "maximized";
			public const string ColumnsStyle = "columnsStyle";
			public const string RowsStyle = "rowsStyle";
		}
		
		public static class Columns
		{
			public const string Maximized = "maximized";
		}
		
		/// <summary>
		/// Takes Action's keys minus the control type, execute, menu, priority, image, tooltip and
		/// button keys. It adds ConditionPostCode and PreviousCodeGridSave, which appear in no
		/// other class here.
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
		}
		
		/// <summary>
		/// Keys for the combo control itself rather than its items. EmptyItemText has the same text
		/// as ControlInfo.EmptyItemText.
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
		/// Adds ErrorCode, a key found in no other class, to the message keys also used by Action.
		/// </summary>
		public static class Condition
		{
			public const string Value = "value";
			public const string PreviousCode = "previousCode";
			public const string ErrorCode = "errorCode";
			public const string ErrorMessage = "errorMessage";
			public const string MessageType = "messageType";
		}
		
		/// <summary>
		/// Call's keys plus EvaluateLink and PopupBehaviour, with the call target listed first and
		/// the condition last.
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
		/// The image pair with its Reference twin, plus a condition key.
		/// </summary>
		public static class ConditionalImage
		{
			public const string Image = "image";
			public const string ImageReference = "imageReference";
			public const string Condition = "condition";
		}
		
		/// <summary>
		/// ResponseDomain and GxObject each have a Reference twin here, next to popup size and
		/// question keys.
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
		/// Starts with ResponseValue, then repeats Action's validation and call keys, and keeps
		/// only CheckSecurity of the security set.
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
		/// Keys for how a value is edited and shown, from control type and suggest options through
		/// to grid placement by RowIndex and ColumnIndex.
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
			public const string InputType = "inputType";
			public const string FilterOperator = "filterOperator";
			public const string CaseSensitive = "caseSensitive";
			public const string SuggestMaxItems = "suggestMaxItems";
			public const string SortDescriptions = "sortDescriptions";
			public const string RadioDirection = "radioDirection";
			public const string ControlTitle = "controlTitle";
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
		
		/// <summary>
		/// A text/value pair for a single item.
		/// </summary>
		public static class ControlInfoValue
		{
			public const string Text = "text";
			public const string Value = "value";
		}
		
		/// <summary>
		/// Six keys describing one documentation entry.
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
		
		/// <summary>
		/// Carries only a value key, unlike Condition, which adds code and message keys.
		/// </summary>
		public static class FilterCondition
		{
			public const string Value = "value";
		}
		
		/// <summary>
		/// A name with its Reference twin.
		/// </summary>
		public static class GXCategory
		{
			public const string Name = "name";
			public const string NameReference = "nameReference";
		}
		
		/// <summary>
		/// A value and the language it is written in.
		/// </summary>
		public static class HelpContent
		{
			public const string Value = "value";
			public const string Language = "language";
		}
		
		/// <summary>
		/// Parameter's keys plus Type.
		/// </summary>
		public static class InOutParameter
		{
			public const string Name = "name";
			public const string Type = "type";
			public const string Instanced = "instanced";
		}
		
		/// <summary>
		/// SecurityContext here has the same text as Level.SecurityContext.
		/// </summary>
		public static class Instance
		{
			public const string SecurityContext = "securityContext";
			public const string TemplatesGroup = "templatesGroup";
		}
		
		/// <summary>
		/// NameData and DescriptionData are keys separate from Name and Description. The theme keys
		/// match Attribute's but lack AttributeThemeClass.
		/// </summary>
		public static class Label
		{
			public const string Name = "name";
			public const string Description = "description";
			public const string NameData = "nameData";
			public const string DescriptionData = "descriptionData";
			public const string HorizontalAlignment = "horizontalAlignment";
			public const string VerticalAlignment = "verticalAlignment";
			public const string ThemeClass = "themeClass";
			public const string AttributeCellThemeClass = "attributeCellThemeClass";
			public const string LabelThemeClass = "labelThemeClass";
			public const string LabelCellThemeClass = "labelCellThemeClass";
			public const string Extend = "extend";
		}
		
		/// <summary>
		/// Shares all five theme-class keys with Rectangle, including AttributeThemeClass, which
		/// Attribute, Variable and Label do not have.
		/// </summary>
		public static class Layout
		{
			public const string Platform = "platform";
			public const string Orientation = "orientation";
			public const string RowColumnsDependant = "rowColumnsDependant";
			public const string Maximized = "maximized";
			public const string ThemeClass = "themeClass";
			public const string AttributeThemeClass = "attributeThemeClass";
			public const string AttributeCellThemeClass = "attributeCellThemeClass";
			public const string LabelThemeClass = "labelThemeClass";
			public const string LabelCellThemeClass = "labelCellThemeClass";
			public const string DescriptionPosition = "descriptionPosition";
		}
		
		/// <summary>
		/// Keys come in Web/SD pairs: TemplateObject and TemplateSDObject, each with a Reference
		/// twin, and GenerateWeb and GenerateSD.
		/// </summary>
		public static class Level
		{
			public const string Name = "name";
			public const string Description = "description";
			public const string Caption = "caption";
			public const string Type = "type";
			public const string MasterPage = "masterPage";
			public const string Theme = "theme";
			public const string ShowProgramName = "showProgramName";
			public const string SaveFormState = "saveFormState";
			public const string IsGXFlowTask = "isGXFlowTask";
			public const string BackLink = "backLink";
			public const string BackLinkView = "backLinkView";
			public const string BackLinkReset = "backLinkReset";
			public const string ThemeClass = "themeClass";
			public const string SecurityContext = "securityContext";
			public const string AutoRefresh = "autoRefresh";
			public const string AutoRefreshInterval = "autoRefreshInterval";
			public const string TemplateObject = "templateObject";
			public const string TemplateObjectReference = "templateObjectReference";
			public const string TemplateSDObject = "templateSDObject";
			public const string TemplateSDObjectReference = "templateSDObjectReference";
			public const string GenerateWeb = "generateWeb";
			public const string GenerateSD = "generateSD";
		}
		
		/// <summary>
		/// Link's only security key is CheckSecurity.
		/// </summary>
		public static class Link
		{
			public const string Webpanel = "webpanel";
			public const string Target = "target";
			public const string Condition = "condition";
			public const string PreviousCode = "previousCode";
			public const string CheckSecurity = "checkSecurity";
		}
		
		/// <summary>
		/// The name pair plus a description and the Ascending key.
		/// </summary>
		public static class OrderAttribute
		{
			public const string Name = "name";
			public const string NameReference = "nameReference";
			public const string Description = "description";
			public const string Ascending = "ascending";
		}
		
		public static class Parameter
		{
			public const string Name = "name";
			public const string Instanced = "instanced";
		}
		
		/// <summary>
		/// Prompt carries GxObject with its Reference twin and CallType. PromptConditionalCall
		/// pairs a condition with a GxObject and has no Reference key.
		/// </summary>
		public static class Prompt
		{
			public const string GxObject = "gxObject";
			public const string GxObjectReference = "gxObjectReference";
			public const string CallType = "callType";
		}
		
		public static class PromptConditionalCall
		{
			public const string Condition = "condition";
			public const string GxObject = "gxObject";
		}
		
		/// <summary>
		/// Collapsible exists only in this class.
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
		
		/// <summary>
		/// Uses "columnsDependant", while Layout and Rectangle use "rowColumnsDependant". The texts
		/// differ, so they cannot stand in for each other.
		/// </summary>
		public static class Row
		{
			public const string Description = "description";
			public const string ColumnsDependant = "columnsDependant";
			public const string Name = "name";
		}
		
		/// <summary>
		/// The image pair plus the shared column and row style keys.
		/// </summary>
		public static class Tab
		{
			public const string Description = "description";
			public const string Image = "image";
			public const string ImageReference = "imageReference";
			public const string ColumnsStyle = "columnsStyle";
			public const string RowsStyle = "rowsStyle";
		}
		
		/// <summary>
		/// Width and Height repeat the texts of Rectangle's keys.
		/// </summary>
		public static class Tabs
		{
			public const string ImagePosition = "imagePosition";
			public const string Width = "width";
			public const string Height = "height";
		}
		
		/// <summary>
		/// The leading underscore is needed because C# forbids a member that has the same name as
		/// its enclosing type.
		/// </summary>
		public static class UserControl
		{
			public const string _UserControl = "userControl";
		}
		
		/// <summary>
		/// Adds type keys (BasedOn, SDT, ExternalObject, DataType, length, decimals, sign,
		/// collection, dimension) and LoadCode to the display keys it shares with Attribute.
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
			/// <summary>
			/// Unlike every other value here, "SDT" is all upper case, so match it exactly.
			/// </summary>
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
		}
		
		/// <summary>
		/// Every key here also exists in Variable with the same text.
		/// </summary>
		public static class VariableReference
		{
			public const string Name = "name";
			public const string Description = "description";
			public const string DescriptionType = "descriptionType";
			public const string Visible = "visible";
			public const string ReadOnly = "readOnly";
			public const string Extend = "extend";
			public const string DescriptionPosition = "descriptionPosition";
			public const string ThemeClass = "themeClass";
		}
	}
}
