/*
 * Lists the PascalCase element names of the instance structure as one flat set of const strings,
 * each value spelling exactly its own identifier. Unlike InstanceChildren, nothing here groups
 * names by parent, so one name covers a node kind wherever it occurs. The values are compile-time
 * constants copied into callers at build time. C# string equality is case-sensitive by default, so
 * "Action" here never equals "action" from InstanceChildren.
 */
using System;
using Artech.Architecture.Common.Objects;

namespace SyriVia.Patterns.PXWorkWith
{
	/// <summary>
	/// Renaming a constant with a refactoring tool changes only the identifier. The quoted value
	/// must be edited separately to keep each identifier and its value matching.
	/// </summary>
	public static class InstanceElements
	{
		#region Estructura XML
		
		public const string Instance                = "Instance"                ;
		public const string Transaction             = "Transaction"             ;
		public const string TransactionKeys         = "TransactionKeys"         ;
		public const string Parameters              = "Parameters"              ;
		public const string Parameter               = "Parameter"               ;
		public const string TransactionLayouts      = "TransactionLayouts"      ;
		public const string TransactionLayout       = "TransactionLayout"       ;
		public const string TransactionFormRow      = "TransactionFormRow"      ;
		public const string TransactionFormGrid     = "TransactionFormGrid"     ;
		/// <summary>
		/// The grid's column and bottom sets get their own element names here.
		/// InstanceChildren.TransactionFormGrid calls them only columnAttributes and
		/// bottomAttributes.
		/// </summary>
		public const string TransactionFormGridColumnAttributes = "TransactionFormGridColumnAttributes";
		public const string TransactionFormGridBottomAttributes = "TransactionFormGridBottomAttributes";
		public const string TransactionAttributes   = "TransactionAttributes"   ;
		public const string TransactionAttribute    = "TransactionAttribute"    ;
		public const string TransactionFormTabs     = "TransactionFormTabs"     ;
		public const string TransactionFormTab      = "TransactionFormTab"      ;
		public const string TransactionFormColumns  = "TransactionFormColumns"  ;
		public const string TransactionFormColumn   = "TransactionFormColumn"   ;
		public const string TransactionFormRectangle= "TransactionFormRectangle";
		public const string ControlInfo             = "ControlInfo"             ;
		public const string ControlInfoValues       = "ControlInfoValues"       ;
		public const string ControlInfoValue        = "ControlInfoValue"        ;
		public const string Level                   = "Level"                   ;
		public const string DescriptionAttribute    = "DescriptionAttribute"    ;
		public const string Selection               = "Selection"               ;
		public const string Section                 = "Section"                 ;
		public const string Prompt                  = "Prompt"                  ;
		public const string InOutParameters         = "InOutParameters"         ;
		public const string InOutParameter          = "InOutParameter"          ;
		public const string CalledCallerParameters  = "CalledCallerParameters"  ;
		public const string CalledCallerParameter   = "CalledCallerParameter"   ;
		public const string Modes                   = "Modes"                   ;
		public const string Orders                  = "Orders"                  ;
		public const string Order                   = "Order"                   ;
		/// <summary>
		/// OrderAttribute lowercases directly to "orderAttribute", the value InstanceChildren.Order
		/// lists. That is one case where the element and child spellings agree apart from case.
		/// </summary>
		public const string OrderAttribute          = "OrderAttribute"         ;
		public const string Filter                  = "Filter"                  ;
		public const string FilterSearch            = "FilterSearch"            ;
		/// <summary>
		/// These two names separate attribute kinds that InstanceChildren.FilterSearch and
		/// FilterAdvancedSearch both list as plain "attribute".
		/// </summary>
		public const string FilterSearchAttribute   = "FilterSearchAttribute"   ;
		public const string FilterAdvancedSearch    = "FilterAdvancedSearch"    ;
		public const string FilterAdvancedSearchAttribute = "FilterAdvancedSearchAttribute"          ;
		public const string Conditions              = "Conditions"              ;
		public const string Condition               = "Condition"               ;
		public const string InsertVariables         = "InsertVariables"         ;
		public const string Layouts                 = "Layouts"                 ;
		public const string Layout                  = "Layout"                  ;
		public const string FilterLayout            = "FilterLayout"            ;
		public const string FilterAttributes        = "FilterAttributes"        ;
		public const string FilterRow               = "FilterRow"               ;
		public const string FilterAttribute         = "FilterAttribute"         ;
		public const string FilterTabs              = "FilterTabs"              ;
		public const string FilterTab               = "FilterTab"               ;
		public const string FilterColumns           = "FilterColumns"           ;
		public const string FilterColumn            = "FilterColumn"            ;
		public const string Attributes              = "Attributes"              ;
		public const string Attribute               = "Attribute"               ;
		public const string Link                    = "Link"                    ;
		public const string Variable                = "Variable"                ;
		public const string VariableReference       = "VariableReference"       ;
		public const string Codes                   = "Codes"                   ;
		public const string Code                    = "Code"                    ;
		public const string Actions                 = "Actions"                 ;
		public const string Action                  = "Action"                  ;
		public const string ActionReference         = "ActionReference"         ;
		/// <summary>
		/// There is an ActionConditionalCalls element but no ActionConditionalCall.
		/// InstanceChildren.ActionConditionalCalls still lists the child "actionConditionalCall",
		/// while ConditionalCall here matches its "conditionalCall".
		/// </summary>
		public const string ActionConditionalCalls  = "ActionConditionalCalls"  ;
		public const string ConditionalCall         = "ConditionalCall"         ;
		public const string ConditionalImages       = "ConditionalImages"       ;
		public const string ConditionalImage        = "ConditionalImage"        ;
		public const string ComboActions            = "ComboActions"            ;
		public const string ComboAction             = "ComboAction"             ;
		public const string FixedData               = "FixedData"               ;
		public const string FixedDataSection        = "FixedDataSection"        ;
		public const string FixedDataAttributes     = "FixedDataAttributes"     ;
		public const string View                    = "View"                    ;
		public const string ViewLayouts             = "ViewLayouts"             ;
		public const string ViewLayout              = "ViewLayout"              ;
		public const string ViewTabs                = "ViewTabs"                ;
		public const string ViewTab                 = "ViewTab"                 ;
		public const string ViewTabColumns          = "ViewTabColumns"          ;
		public const string ViewTabColumn           = "ViewTabColumn"           ;
		public const string ViewTabRectangle        = "ViewTabRectangle"        ;
		/// <summary>
		/// SectionReference matches the "sectionReference" child that only ViewTab and
		/// ViewTabColumn list in InstanceChildren.
		/// </summary>
		public const string SectionReference        = "SectionReference"        ;
		public const string Sections                = "Sections"                ;
		public const string DynamicTabs             = "DynamicTabs"             ;
		public const string DynamicTabName          = "DynamicTabName"          ;
		/// <summary>
		/// The item names carry their parent's prefix here, DynamicTabNameItem and
		/// DynamicTabDescriptionItem. In InstanceChildren both parents list the same value, "item".
		/// </summary>
		public const string DynamicTabNameItem      = "DynamicTabNameItem"      ;
		public const string DynamicTabDescription   = "DynamicTabDescription"   ;
		public const string DynamicTabDescriptionItem = "DynamicTabDescriptionItem";
		public const string SecurityTab             = "SecurityTab"             ;
		public const string SecurityTabSubTables    = "SecurityTabSubTables"    ;
		public const string SecurityTabSubTable     = "SecurityTabSubTable"     ;
		public const string TabConditionalThemeClasses = "TabConditionalThemeClasses";
		public const string TabConditionalThemeClass   = "TabConditionalThemeClass";
		public const string Variables               = "Variables"               ;
		public const string Row                     = "Row"                     ;
		public const string PromptRule              = "PromptRule"              ;
		public const string SelectionFixedData      = "SelectionFixedData"      ;
		public const string Controller              = "Controller"              ;
		public const string ConditionalCalls        = "ConditionalCalls"        ;
		public const string Columns                 = "Columns"                 ;
		public const string Column                  = "Column"                  ;
		public const string Help                    = "Help"                    ;
		/// <summary>
		/// HelpParagraph, HelpContent and DocumentationContent are prefixed with their parent.
		/// InstanceChildren lists them only as "paragraph" and "content".
		/// </summary>
		public const string HelpParagraph           = "HelpParagraph"           ;
		public const string HelpContent             = "HelpContent"             ;
		public const string Label                   = "Label"                   ;
		public const string CommanderForms          = "CommanderForms"          ;
		public const string CommanderForm           = "CommanderForm"           ;
		public const string PromptConditionalCall   = "PromptConditionalCall"   ;
		public const string PromptConditionalCalls  = "PromptConditionalCalls"  ;
		public const string Rectangle               = "Rectangle"               ;
		public const string Documentation           = "Documentation"           ;
		public const string DocumentationContent    = "DocumentationContent"    ;
		public const string Confirms                = "Confirms"                ;
		public const string Confirm                 = "Confirm"                 ;
		public const string ConfirmResponses        = "ConfirmResponses"        ;
		public const string ConfirmResponse         = "ConfirmResponse"         ;
		/// <summary>
		/// GXCategories and GXCategory keep the prefix, while InstanceChildren uses "categories"
		/// under Instance and Level and "category" under GXCategories.
		/// </summary>
		public const string GXCategories            = "GXCategories"            ;
		public const string GXCategory              = "GXCategory"              ;
		#endregion
	}
}
