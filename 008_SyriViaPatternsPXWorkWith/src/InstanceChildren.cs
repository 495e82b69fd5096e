/*
 * Holds, for each kind of node, the lowercase camelCase names of the children that node may list.
 * There is one nested static class per node kind and one const string per child name. The names
 * chain the classes together: Instance lists "level"; Level lists "selection", "view" and
 * "prompt"; View lists "sections"; Sections lists "section"; and so on down to rows, columns and
 * rectangles. There are no methods and no mutable state. Every member is a compile-time constant,
 * so C# copies each value into its callers at build time, and a changed value reaches another
 * assembly only when that assembly is rebuilt.
 */
using System;
using Artech.Architecture.Common.Objects;

namespace SyriVia.Patterns.PXWorkWith
{
	/// <summary>
	/// Values here are lowercase while InstanceElements uses PascalCase. String equality in C# is
	/// ordinal and case-sensitive by default, so "action" and "Action" never match and the two sets
	/// cannot be swapped. Nor is every child name just a lowercased element name. Transaction.Keys
	/// is "keys" beside the element TransactionKeys, and Filter.Search is "search" beside
	/// FilterSearch.
	/// </summary>
	public static class InstanceChildren
	{
        #region Nodes
        
        /// <summary>
        /// Action and ComboAction share parameters, actionConditionalCalls, help and documentation.
        /// Only Action has a ConditionalImages constant, so code handling both kinds through one
        /// path cannot take the image list for granted.
        /// </summary>
        public static class Action
        {
            public const string Parameters = "parameters";
            public const string ActionConditionalCalls = "actionConditionalCalls";
            public const string ConditionalImages = "conditionalImages";
            public const string Help = "help";
            public const string Documentation = "documentation";
        }
        
        /// <summary>
        /// The child here is "actionConditionalCall". ConditionalCalls and PromptConditionalCalls
        /// both list "conditionalCall", so a lookup keyed on that child value alone cannot tell
        /// those two parents apart.
        /// </summary>
        public static class ActionConditionalCalls
        {
            public const string ActionConditionalCall = "actionConditionalCall";
            public const string Documentation = "documentation";
        }
        
        /// <summary>
        /// Actions lists "action" next to "comboActions", and ComboActions lists "action" again.
        /// The same value therefore sits at two depths, and only the enclosing node distinguishes
        /// them.
        /// </summary>
        public static class Actions
        {
            public const string Action = "action";
            public const string ComboActions = "comboActions";
        }
        
        /// <summary>
        /// Attribute and Variable hold the same five names: link, controlInfo, prompt, help and
        /// documentation. FilterAttribute and TransactionAttribute drop link, and VariableReference
        /// keeps only controlInfo, help and documentation.
        /// </summary>
        public static class Attribute
        {
            public const string Link = "link";
            public const string ControlInfo = "controlInfo";
            public const string Prompt = "prompt";
            public const string Help = "help";
            public const string Documentation = "documentation";
        }
        
        /// <summary>
        /// Names ten children. It mixes rows, columns, rectangles and labels with both the direct
        /// and the reference forms of variables and actions.
        /// </summary>
        public static class Attributes
        {
            public const string Attribute = "attribute";
            public const string Variable = "variable";
            public const string VariableReference = "variableReference";
            public const string Row = "row";
            public const string Label = "label";
            public const string Action = "action";
            public const string ActionReference = "actionReference";
            public const string Columns = "columns";
			public const string Rectangle = "rectangle";
			public const string Documentation = "documentation";
        }
        
        /// <summary>
        /// Like Code, Condition, Label, Modes, Parameter and several other leaf classes here, this
        /// class lists no child name besides "documentation".
        /// </summary>
        public static class CalledCallerParameter
        {
            public const string Documentation = "documentation";
        }
        
        /// <summary>
        /// The child value is "parameter", the same as Parameters.Parameter. InOutParameters
        /// instead uses "inOutParameter", which keeps prompt parameters apart from plain ones.
        /// </summary>
        public static class CalledCallerParameters
        {
            public const string Parameter = "parameter";
            public const string Documentation = "documentation";
        }
        
        public static class Code
        {
            public const string Documentation = "documentation";
        }
        
        /// <summary>
        /// Codes, Confirms, ComboActions, Variables, FixedData, Help and a few others have no
        /// Documentation constant, unlike most list classes in this group.
        /// </summary>
        public static class Codes
        {
            public const string Code = "code";
        }
        
        /// <summary>
        /// Column has "rectangle" but no "columns", while Rectangle has "columns" but no
        /// "rectangle". A path can therefore alternate column, rectangle, columns, column, but
        /// neither class names its own kind.
        /// </summary>
        public static class Column
        {
            public const string Row = "row";
            public const string Attribute = "attribute";
            public const string Variable = "variable";
            public const string VariableReference = "variableReference";
            public const string Label = "label";
            public const string Action = "action";
            public const string ActionReference = "actionReference";
            public const string Rectangle = "rectangle";
            public const string Documentation = "documentation";
        }
        
        public static class Columns
        {
            public const string Column = "column";
            public const string Documentation = "documentation";
        }
        
        public static class ComboAction
        {
            public const string Parameters = "parameters";
            public const string ActionConditionalCalls = "actionConditionalCalls";
            public const string Help = "help";
            public const string Documentation = "documentation";
        }
        
        public static class ComboActions
        {
            public const string Action = "action";
        }
        
        /// <summary>
        /// CommanderForms lists "form", not "commanderForm", so the child value differs from this
        /// class name. This class lists variable but has no variableReference, unlike FilterRow,
        /// which lists "commanderForms".
        /// </summary>
        public static class CommanderForm
        {
            public const string Row = "row";
            public const string Variable = "variable";
            public const string Label = "label";
            public const string Attribute = "attribute";
            public const string Rectangle = "rectangle";
			public const string Documentation = "documentation";
        }

		public static class CommanderForms
		{
			public const string Form = "form";
			public const string Documentation = "documentation";
		}

		public static class Condition
		{
			public const string Documentation = "documentation";
		}
		
		/// <summary>
		/// ConditionalCall and PromptConditionalCall hold the same two names. ConfirmResponse and
		/// PromptRule likewise share the same three: parameters, conditionalCalls and
		/// documentation.
		/// </summary>
		public static class ConditionalCall
        {
            public const string Parameters = "parameters";
            public const string Documentation = "documentation";
        }
        
        public static class ConditionalCalls
        {
            public const string ConditionalCall = "conditionalCall";
            public const string Documentation = "documentation";
        }
        
        public static class ConditionalImages
        {
            public const string ConditionalImage = "conditionalImage";
            public const string Documentation = "documentation";
        }
        
		public static class Conditions
		{
			public const string Condition = "condition";
			public const string Documentation = "documentation";
		}
		
		/// <summary>
		/// Confirm lists "responses" and ConfirmResponses lists "response". Neither value matches
		/// the class name ConfirmResponse or the matching PascalCase element in InstanceElements.
		/// </summary>
		public static class Confirm
		{
			public const string Parameters = "parameters";
			public const string Responses = "responses";
			public const string Documentation = "documentation";
		}

		public static class ConfirmResponse
		{
			public const string Parameters = "parameters";
			public const string ConditionalCalls = "conditionalCalls";
			public const string Documentation = "documentation";
		}

		public static class ConfirmResponses
		{
			public const string Response = "response";
			public const string Documentation = "documentation";
		}

		public static class Confirms
		{
			public const string Confirm = "confirm";
		}

		public static class ControlInfo
        {
            public const string ControlInfoValues = "controlInfoValues";
            public const string Documentation = "documentation";
        }
        
        public static class ControlInfoValues
        {
            public const string ControlInfoValue = "controlInfoValue";
            public const string Documentation = "documentation";
        }

		/// <summary>
		/// Both Instance and Level list "controller", and the two refer to this one set of
		/// children: parameters, conditionalCalls, variables and documentation.
		/// </summary>
		public static class Controller
		{
			public const string Parameters = "parameters";
			public const string ConditionalCalls = "conditionalCalls";
			public const string Variables = "variables";
			public const string Documentation = "documentation";
		}

		public static class DescriptionAttribute
		{
			public const string Documentation = "documentation";
		}
		
		/// <summary>
		/// Documentation and HelpParagraph both use the plain value "content", while
		/// InstanceElements spells them DocumentationContent and HelpContent. Similarly, Help lists
		/// "paragraph" against the element HelpParagraph.
		/// </summary>
		public static class Documentation
        {
            public const string Content = "content";
        }
        
        /// <summary>
        /// DynamicTabDescription and DynamicTabName both use the generic "item", whereas
        /// InstanceElements gives the distinct DynamicTabDescriptionItem and DynamicTabNameItem.
        /// Only DynamicTabName also lists documentation.
        /// </summary>
        public static class DynamicTabDescription
        {
            public const string Item = "item";
        }
        
        public static class DynamicTabDescriptionItem
        {
            public const string Documentation = "documentation";
        }
        
        public static class DynamicTabName
        {
            public const string Item = "item";
            public const string Documentation = "documentation";
        }
        
        /// <summary>
        /// "section" here is the same value as Sections.Section. Matching on the child value alone
        /// treats a section under dynamicTabs like one directly under sections.
        /// </summary>
        public static class DynamicTabs
        {
            public const string Section = "section";

			public const string Name = "name";
			public const string Description = "description";
			
			public const string Documentation = "documentation";
        }

		/// <summary>
		/// The spaces before each semicolon lie outside the quotes and do not change the values.
		/// Search and advanced search are named "search" and "advancedSearch", against the elements
		/// FilterSearch and FilterAdvancedSearch.
		/// </summary>
		public static class Filter
        {
            public const string Search = "search"                       ;
            public const string AdvancedSearch = "advancedSearch"       ;
            public const string Conditions = "conditions"               ;
			public const string Documentation = "documentation"         ;
        }
        
        /// <summary>
        /// FilterAdvancedSearch and FilterSearch both list plain "attribute". InstanceElements
        /// instead separates them as FilterAdvancedSearchAttribute and FilterSearchAttribute.
        /// </summary>
        public static class FilterAdvancedSearch
        {
            public const string Attribute = "attribute";
            public const string Documentation = "documentation";
        }
        
        public static class FilterAttribute
        {
            public const string ControlInfo = "controlInfo";
            public const string Prompt = "prompt";
            public const string Help = "help";
            public const string Documentation = "documentation";
        }
        
        /// <summary>
        /// FilterAttributes and FilterTab hold the same nine names. FilterColumn drops columns, and
        /// FilterRow keeps only attribute, variable, variableReference, commanderForms and
        /// documentation. None of the filter lists names action or actionReference, unlike their
        /// transaction and view counterparts.
        /// </summary>
        public static class FilterAttributes
        {
            public const string Row = "row";
            public const string Attribute = "attribute";
            public const string Variable = "variable";
            public const string VariableReference = "variableReference";
            public const string Label = "label";
            public const string Columns = "columns";
            public const string CommanderForms = "commanderForms";
            public const string Rectangle = "rectangle";
            public const string Documentation = "documentation";
        }
        
        public static class FilterColumn
        {
            public const string Row = "row";
            public const string Attribute = "attribute";
            public const string Variable = "variable";
            public const string VariableReference = "variableReference";
            public const string Label = "label";
            public const string CommanderForms = "commanderForms";
            public const string Rectangle = "rectangle";
            public const string Documentation = "documentation";
        }
        
        public static class FilterColumns
        {
            public const string Column = "column";
            public const string Documentation = "documentation";
        }

		/// <summary>
		/// FilterLayout lists attributes and tabs. TransactionLayout lists the same two plus grid,
		/// and ViewLayout lists fixedData and tabs.
		/// </summary>
		public static class FilterLayout
		{
			public const string Attributes = "attributes";
			public const string Tabs = "tabs";
			public const string Documentation = "documentation";
		}

		public static class FilterRow
        {
            public const string Attribute = "attribute";
            public const string Variable = "variable";
            public const string VariableReference = "variableReference";
            public const string CommanderForms = "commanderForms";
            public const string Documentation = "documentation";
        }

        public static class FilterSearch
        {
            public const string Attribute = "attribute";
            public const string Documentation = "documentation";
        }
        
        public static class FilterTab
		{
            public const string Row = "row";
            public const string Attribute = "attribute";
            public const string Variable = "variable";
            public const string VariableReference = "variableReference";
            public const string Label = "label";
            public const string Columns = "columns";
            public const string CommanderForms = "commanderForms";
            public const string Rectangle = "rectangle";
            public const string Documentation = "documentation";
        }

		public static class FilterTabs
		{
			public const string Tab = "tab";
			public const string Documentation = "documentation";
		}

		/// <summary>
		/// FixedData lists only fixedDataAttributes. FixedDataAttributes and FixedDataSection hold
		/// the same ten names, and neither refers to the other, so keeping them in step takes an
		/// edit to both.
		/// </summary>
		public static class FixedData
        {
            public const string FixedDataAttributes = "fixedDataAttributes";
        }
        
        public static class FixedDataAttributes
        {
            public const string Row = "row";
            public const string Attribute = "attribute";
            public const string Variable = "variable";
            public const string VariableReference = "variableReference";
            public const string Label = "label";
            public const string Columns = "columns";
            public const string Rectangle = "rectangle";
            public const string Action = "action";
            public const string ActionReference = "actionReference";
			public const string Documentation = "documentation";
        }
        
        public static class FixedDataSection
        {
            public const string Row = "row";
            public const string Attribute = "attribute";
            public const string Variable = "variable";
            public const string VariableReference = "variableReference";
            public const string Label = "label";
            public const string Columns = "columns";
            public const string Rectangle = "rectangle";
            public const string Action = "action";
            public const string ActionReference = "actionReference";
			public const string Documentation = "documentation";
        }
        
        /// <summary>
        /// The child value is "category" against the element GXCategory. Instance and Level list
        /// "categories", not "gxCategories".
        /// </summary>
        public static class GXCategories
        {
            public const string Category = "category";
            public const string Documentation = "documentation";
        }
        
        public static class Help
        {
            public const string Paragraph = "paragraph";
        }
        
        public static class HelpParagraph
        {
            public const string Content = "content";
        }
        
        public static class InOutParameter
        {
            public const string Documentation = "documentation";
        }
        
        public static class InOutParameters
        {
            public const string InOutParameter = "inOutParameter";
            public const string Documentation = "documentation";
        }
        
        public static class InsertVariables
        {
            public const string Variable = "variable";
            public const string Documentation = "documentation";
        }
        
        /// <summary>
        /// No class here lists "instance", so Instance is where the chain of names starts:
        /// transaction, controller, level and categories.
        /// </summary>
        public static class Instance
        {
            public const string Transaction = "transaction";
            public const string Controller = "controller";
            public const string Level = "level";
            public const string Categories = "categories";
            public const string Documentation = "documentation";
        }
        
        public static class Label
        {
            public const string Documentation = "documentation";
        }

		/// <summary>
		/// Layout lists filter, attributes and fixedData. Layouts, TransactionLayouts and
		/// ViewLayouts all list the same child value "layout", and only their parent tells which
		/// set of names applies.
		/// </summary>
		public static class Layout
		{
			public const string Filter = "filter";
			public const string Attributes = "attributes";
			public const string FixedData = "fixedData";
			public const string Documentation = "documentation";
		}
		
		public static class Layouts
		{
			public const string Layout = "layout";
			public const string Documentation = "documentation";
		}

		/// <summary>
		/// Level lists "controller" and "categories" as Instance does, and adds
		/// descriptionAttribute, selection, view and prompt.
		/// </summary>
		public static class Level
		{
			public const string DescriptionAttribute = "descriptionAttribute";
			public const string Selection = "selection";
			public const string View = "view";
            public const string Controller = "controller";
            public const string Prompt = "prompt";
            public const string Categories = "categories";
            public const string Documentation = "documentation";
		}

		public static class Link
        {
            public const string Parameters = "parameters";
            public const string Documentation = "documentation";
        }

        public static class Modes
        {
            public const string Documentation = "documentation";
        }

		/// <summary>
		/// The "orderAttribute" prefix keeps an order's attribute distinct from the plain
		/// "attribute" used by layout lists. Orders lists order, help and documentation.
		/// </summary>
		public static class Order
        {
            public const string OrderAttribute = "orderAttribute";
            public const string Documentation = "documentation";
        }

		public static class OrderAttribute
        {
            public const string Documentation = "documentation";
        }

		public static class Orders
        {
            public const string Order = "order";
            public const string Help = "help";
            public const string Documentation = "documentation";
        }

		public static class Parameter
        {
            public const string Documentation = "documentation";
        }

		public static class Parameters
        {
            public const string Parameter = "parameter";
            public const string Documentation = "documentation";
        }

		/// <summary>
		/// Prompt, Selection and Section share most names. Prompt uses inOutParameters where the
		/// other two use parameters, and only Section adds transaction and
		/// tabConditionalThemeClasses. Transaction lacks modes, orders, filter and insertVariables
		/// but adds keys.
		/// </summary>
		public static class Prompt
        {
            public const string InOutParameters       = "inOutParameters";
            public const string Modes                 = "modes";
            public const string Orders                = "orders";
            public const string Filter                = "filter";
            public const string InsertVariables       = "insertVariables";
            public const string Layouts               = "layouts";
            public const string Codes                 = "codes";
            public const string Actions               = "actions";
            public const string Confirms              = "confirms";
            public const string Variables             = "variables";
            public const string Help                  = "help";
			public const string Documentation         = "documentation";
        }
        
        public static class PromptConditionalCall
        {
            public const string Parameters = "parameters";
            public const string Documentation = "documentation";
        }
        
        public static class PromptConditionalCalls
        {
            public const string ConditionalCall = "conditionalCall";
            public const string Documentation = "documentation";
        }
        
        public static class PromptRule
        {
            public const string Parameters = "parameters";
            public const string ConditionalCalls = "conditionalCalls";
            public const string Documentation = "documentation";
        }
        
        public static class Rectangle
        {
            public const string Row = "row";
            public const string Attribute = "attribute";
            public const string Variable = "variable";
            public const string VariableReference = "variableReference";
            public const string Columns = "columns";
            public const string Label = "label";
            public const string Action = "action";
            public const string ActionReference = "actionReference";
			public const string Documentation = "documentation";
        }

		/// <summary>
		/// Row names no row, columns or rectangle. A row's children are therefore only attributes,
		/// variables, actions, their reference forms, labels and documentation.
		/// </summary>
		public static class Row
        {
            public const string Attribute = "attribute";
            public const string Variable = "variable";
            public const string VariableReference = "variableReference";
            public const string Action = "action";
            public const string ActionReference = "actionReference";
            public const string Label = "label";
            public const string Documentation = "documentation";
        }

		public static class Section
        {
            public const string Parameters            = "parameters";
            public const string Transaction           = "transaction";
            public const string Modes                 = "modes";
            public const string Orders                = "orders";
            public const string Filter                = "filter";
            public const string InsertVariables       = "insertVariables";
            public const string Layouts               = "layouts";
            public const string TabConditionalThemeClasses = "tabConditionalThemeClasses";
            public const string Codes                 = "codes";
            public const string Actions               = "actions";
            public const string Confirms              = "confirms";
            public const string Variables             = "variables";
            public const string Help                  = "help";
			public const string Documentation         = "documentation";
        }
        
        /// <summary>
        /// Sections can list plain sections, dynamic tabs and one security tab kind. SecurityTab
        /// lists "subTables", and SecurityTabSubTables lists "subTable".
        /// </summary>
        public static class Sections
        {
            public const string Section = "section";
            public const string DynamicTabs = "dynamicTabs";
            public const string SecurityTab = "securityTab";
            public const string Documentation = "documentation";
        }
        
        public static class SecurityTab
        {
            public const string SubTables = "subTables";
            public const string Documentation = "documentation";
        }
        
        public static class SecurityTabSubTable
        {
            public const string Documentation = "documentation";
        }
        
        public static class SecurityTabSubTables
        {
            public const string SubTable = "subTable";
        }
        
        public static class Selection
        {
            public const string Parameters = "parameters";
            public const string Modes = "modes";
            public const string Orders = "orders";
            public const string Filter = "filter";
            public const string InsertVariables = "insertVariables";
            public const string Layouts = "layouts";
            public const string Codes = "codes";
            public const string Actions = "actions";
            public const string Confirms = "confirms";
            public const string Variables = "variables";
            public const string Help = "help";
			public const string Documentation = "documentation";
        }
        
        /// <summary>
        /// Names topFixedData and bottomFixedData alongside fixedDataSection. The prefixes keep
        /// these distinct from the plain "fixedData" that Layout and ViewLayout list.
        /// </summary>
        public static class SelectionFixedData
        {
            public const string TopFixedData = "topFixedData";
            public const string BottomFixedData = "bottomFixedData";
            public const string FixedDataSection = "fixedDataSection";
            public const string Documentation = "documentation";
        }
        
        public static class TabConditionalThemeClass
        {
            public const string Documentation = "documentation";
        }
        
        /// <summary>
        /// The child value "tabConditionalThemeClass" equals the lowercased class name. Only
        /// Section lists the parent "tabConditionalThemeClasses".
        /// </summary>
        public static class TabConditionalThemeClasses
        {
            public const string TabConditionalThemeClass = "tabConditionalThemeClass";
            public const string Documentation = "documentation";
        }

		public static class Transaction
		{
			public const string Parameters = "parameters";
			public const string Keys = "keys";
			public const string Layouts = "layouts";
			public const string Codes = "codes";
			public const string Actions = "actions";
			public const string Confirms = "confirms";
			public const string Variables = "variables";
			public const string Help = "help";
			public const string Documentation = "documentation";
		}

		public static class TransactionAttribute
        {
            public const string ControlInfo = "controlInfo";
            public const string Prompt = "prompt";
            public const string Help = "help";
            public const string Documentation = "documentation";
        }
        
        /// <summary>
        /// TransactionAttributes and TransactionFormTab hold the same eleven names, grid included.
        /// TransactionFormRectangle drops rectangle, TransactionFormColumn drops columns, and
        /// TransactionFormRow keeps no row, columns, rectangle or grid.
        /// </summary>
        public static class TransactionAttributes
        {
            public const string Row = "row";
            public const string Attribute = "attribute";
            public const string Variable = "variable";
            public const string VariableReference = "variableReference";
            public const string Columns = "columns";
            public const string Label = "label";
            public const string Action = "action";
            public const string ActionReference = "actionReference";
            public const string Rectangle = "rectangle";
            public const string Grid = "grid";
			public const string Documentation = "documentation";
        }

		public static class TransactionFormColumn
		{
			public const string Row = "row";
			public const string Attribute = "attribute";
			public const string Variable = "variable";
			public const string VariableReference = "variableReference";
			public const string Label = "label";
			public const string Action = "action";
			public const string ActionReference = "actionReference";
			public const string Rectangle = "rectangle";
			public const string Grid = "grid";
			public const string Documentation = "documentation";
		}
		
		public static class TransactionFormColumns
		{
			public const string Column = "column";
			public const string Documentation = "documentation";
		}
		
		/// <summary>
		/// The two grid parts are named "columnAttributes" and "bottomAttributes". InstanceElements
		/// gives them the longer element names TransactionFormGridColumnAttributes and
		/// TransactionFormGridBottomAttributes.
		/// </summary>
		public static class TransactionFormGrid
		{
			public const string ColumnAttributes = "columnAttributes";
			public const string BottomAttributes = "bottomAttributes";
			public const string Documentation = "documentation";
		}

		/// <summary>
		/// Bottom attributes allow rows, columns, labels, actions and rectangles but no
		/// variableReference or actionReference. Grid columns allow only attribute, variable and
		/// documentation.
		/// </summary>
		public static class TransactionFormGridBottomAttributes
		{
			public const string Row = "row";
			public const string Attribute = "attribute";
			public const string Variable = "variable";
			public const string Columns = "columns";
			public const string Label = "label";
			public const string Action = "action";
			public const string Rectangle = "rectangle";
			public const string Documentation = "documentation";
		}

		public static class TransactionFormGridColumnAttributes
		{
			public const string Attribute = "attribute";
			public const string Variable = "variable";
			public const string Documentation = "documentation";
		}
		
		public static class TransactionFormRectangle
		{
			public const string Row = "row";
			public const string Attribute = "attribute";
			public const string Variable = "variable";
			public const string VariableReference = "variableReference";
			public const string Columns = "columns";
			public const string Label = "label";
			public const string Action = "action";
			public const string ActionReference = "actionReference";
			public const string Grid = "grid";
			public const string Documentation = "documentation";
		}
		
		public static class TransactionFormRow
		{
			public const string Attribute = "attribute";
			public const string Variable = "variable";
			public const string VariableReference = "variableReference";
			public const string Label = "label";
			public const string Action = "action";
			public const string ActionReference = "actionReference";
			public const string Documentation = "documentation";
		}
		
		public static class TransactionFormTab
		{
			public const string Row = "row";
			public const string Attribute = "attribute";
			public const string Variable = "variable";
			public const string VariableReference = "variableReference";
			public const string Columns = "columns";
			public const string Label = "label";
			public const string Action = "action";
			public const string ActionReference = "actionReference";
			public const string Rectangle = "rectangle";
			public const string Grid = "grid";
			public const string Documentation = "documentation";
		}
		
		public static class TransactionFormTabs
		{
			public const string Tab = "tab";
			public const string Documentation = "documentation";
		}
		
		/// <summary>
		/// Transaction keys list only plain "attribute", with no variables or references.
		/// </summary>
		public static class TransactionKeys
		{
			public const string Attribute = "attribute";
			public const string Documentation = "documentation";
		}
		
		public static class TransactionLayout
        {
            public const string Attributes = "attributes";
            public const string Tabs = "tabs";
            public const string Grid = "grid";
			public const string Documentation = "documentation";
        }
        
        public static class TransactionLayouts
        {
            public const string Layout = "layout";
            public const string Documentation = "documentation";
        }

		public static class Variable
        {
            public const string Link = "link";
            public const string ControlInfo = "controlInfo";
            public const string Prompt = "prompt";
            public const string Help = "help";
            public const string Documentation = "documentation";
        }
        
        public static class VariableReference
        {
            public const string ControlInfo = "controlInfo";
            public const string Help = "help";
			public const string Documentation = "documentation";
        }

		public static class Variables
        {
            public const string Variable = "variable";
        }
        
        /// <summary>
        /// View lists "sections" and "conditions", which neither Selection nor Section lists. It
        /// has no modes, orders, filter or insertVariables.
        /// </summary>
        public static class View
        {
            public const string Parameters = "parameters";
            public const string Layouts    = "layouts";
            public const string Sections   = "sections";
            public const string Conditions = "conditions";
            public const string Codes      = "codes";
            public const string Actions    = "actions";
            public const string Confirms   = "confirms";
            public const string Variables  = "variables";
			public const string Documentation = "documentation";
			public const string Help       = "help";
        }
        
        public static class ViewLayout
        {
            public const string FixedData = "fixedData";
            public const string Tabs = "tabs";
			public const string Documentation = "documentation";
		}
		
		public static class ViewLayouts
		{
			public const string Layout = "layout";
			public const string Documentation = "documentation";
		}

		/// <summary>
		/// ViewTab and ViewTabColumn are the only classes with "sectionReference". ViewTabColumn
		/// drops columns, and ViewTabRectangle drops rectangle as well as sectionReference.
		/// </summary>
		public static class ViewTab
        {
            public const string Row = "row";
            public const string Attribute = "attribute";
            public const string Variable = "variable";
            public const string VariableReference = "variableReference";
            public const string Columns = "columns";
            public const string Label = "label";
            public const string Action = "action";
            public const string ActionReference = "actionReference";
            public const string Rectangle = "rectangle";
            public const string SectionReference = "sectionReference";
			public const string Documentation = "documentation";
        }
        
        public static class ViewTabColumn
        {
            public const string Row = "row";
            public const string Attribute = "attribute";
            public const string Variable = "variable";
            public const string VariableReference = "variableReference";
            public const string Label = "label";
            public const string Action = "action";
            public const string ActionReference = "actionReference";
            public const string Rectangle = "rectangle";
            public const string SectionReference = "sectionReference";
            public const string Documentation = "documentation";
        }
        
        public static class ViewTabColumns
        {
            public const string Column = "column";
            public const string Documentation = "documentation";
        }
        
        public static class ViewTabRectangle
        {
            public const string Row = "row";
            public const string Attribute = "attribute";
            public const string Variable = "variable";
            public const string VariableReference = "variableReference";
            public const string Columns = "columns";
            public const string Label = "label";
            public const string Action = "action";
            public const string ActionReference = "actionReference";
            public const string Documentation = "documentation";
        }
        
        /// <summary>
        /// Tabs of a view, a transaction form and a filter all use the same child value "tab".
        /// ViewTabs, TransactionFormTabs and FilterTabs each pair it with documentation.
        /// </summary>
        public static class ViewTabs
        {
            public const string Tab = "tab";
            public const string Documentation = "documentation";
        }
		#endregion
	}
}
