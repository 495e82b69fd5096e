/*
 * Holds the string names used to read and write pattern-instance elements, grouped into three
 * static classes. InstanceElements gives element names in PascalCase. InstanceAttributes has one
 * nested class per element, holding that element's attribute names in lower camel case.
 * InstanceChildren has one nested class per element, holding the lower-camel names of the children
 * that element may contain. Values such as "name" or "documentation" are declared again in each
 * class that needs them, so each element's set can be edited alone. Every member is const, so its
 * value is copied into any assembly compiled against it, and a changed value reaches that assembly
 * only after it is rebuilt.
 */
using System;

namespace SyriVia.Patterns.PXComposer
{
    #pragma warning disable 1591 // Debería tener un doc comment pero está mal hecho, ya estoy cansado del warning.
    /// <summary>
    /// Contiene las constantes de Instance Elements.
    /// </summary>
    public static class InstanceElements
    {
        /// <summary>
        /// Name of the root element. InstanceChildren.Instance lists what the root holds: level,
        /// categories and documentation. InstanceAttributes.Instance gives its two attributes.
        /// </summary>
        public const string Instance =
            "Instance";

        /// <summary>
        /// InstanceChildren.Level gives the child names a level holds: form, variables, parameters,
        /// actions, filter, hidden, codes, confirms, categories and documentation.
        /// </summary>
        public const string Level =
            "Level";

        public const string Form =
            "Form";

        /// <summary>
        /// Singular and plural names come in pairs here and below. The plural names a container and
        /// the singular names the item it repeats.
        /// </summary>
        public const string InOutParameter =
            "InOutParameter";

        /// <summary>
        /// The container's child key is not derived from the element name:
        /// InstanceChildren.InOutParameters.Parameter is "parameter", not "inOutParameter".
        /// </summary>
        public const string InOutParameters =
            "InOutParameters";

        /// <summary>
        /// Used both as the item of Parameters and as the child key "parameter" under Hidden and
        /// InOutParameters.
        /// </summary>
        public const string Parameter =
            "Parameter";

        public const string Parameters =
            "Parameters";

        public const string Variable =
            "Variable";

        public const string Variables =
            "Variables";

        /// <summary>
        /// A component appears as the child "component" in every layout container (Form, FreeStyle,
        /// Rectangle, Region, Column). Its attributes in InstanceAttributes.Component are the same
        /// as Embedded's except for name, borderStyle and scrollBars.
        /// </summary>
        public const string Component =
            "Component";

        /// <summary>
        /// ConditionalCall items are held by two different containers. ActionConditionalCalls
        /// stores them under the child key "actionConditionalCall". ConditionalCalls, declared
        /// further down, stores them under "conditionalCall".
        /// </summary>
        public const string ConditionalCall =
            "ConditionalCall";

        /// <summary>
        /// Only Action lists this container, as the child "actionConditionalCalls". ComboAction and
        /// ConfirmResponse use "conditionalCalls" instead.
        /// </summary>
        public const string ActionConditionalCalls =
            "ActionConditionalCalls";

        /// <summary>
        /// Actions sits under Level as the child "actions" and holds both plain actions ("action")
        /// and combo groups ("comboActions").
        /// </summary>
        public const string Actions =
            "Actions";

        public const string Action =
            "Action";

        /// <summary>
        /// A ComboActions container stores its items under the child key "action", not
        /// "comboAction", even though each item is a ComboAction element.
        /// </summary>
        public const string ComboActions =
            "ComboActions";

        public const string ComboAction =
            "ComboAction";

        /// <summary>
        /// A Filter holds its FilterCondition items under the child key "condition".
        /// FilterCondition has a single attribute, "value".
        /// </summary>
        public const string FilterCondition =
            "FilterCondition";

        public const string Filter =
            "Filter";

        /// <summary>
        /// A Hidden element holds parameters under the child key "parameter" and has no attribute
        /// class of its own.
        /// </summary>
        public const string Hidden =
            "Hidden";

        /// <summary>
        /// Columns holds Column items under "column". A Column can hold a nested "columns", so
        /// column layouts can nest.
        /// </summary>
        public const string Column =
            "Column";

        public const string Columns =
            "Columns";

        /// <summary>
        /// Embedded and FreeStyle are both layout children. Each has its own attribute class, and
        /// FreeStyle's attributes include "fsColumns", "gridScroll" and "page".
        /// </summary>
        public const string Embedded =
            "Embedded";

        public const string FreeStyle =
            "FreeStyle";

        /// <summary>
        /// Most classes in InstanceChildren list "documentation" as a child. Codes, ComboActions,
        /// Confirms, Documentation and Regions do not.
        /// </summary>
        public const string Documentation =
            "Documentation";

        /// <summary>
        /// A Documentation element holds DocumentationContent entries under the child key
        /// "content". Each entry carries dateTime, issue, version, userName, title and description.
        /// </summary>
        public const string DocumentationContent =
            "DocumentationContent";

        /// <summary>
        /// Rectangle is the one layout container whose children class has to name its self-nesting
        /// member _Rectangle.
        /// </summary>
        public const string Rectangle =
            "Rectangle";

        /// <summary>
        /// Codes holds Code items under the child key "code". Each Code has the attributes type,
        /// name and data.
        /// </summary>
        public const string Codes =
            "Codes";

        public const string Code =
            "Code";

        /// <summary>
        /// Confirmations form a chain: Confirms holds "confirm", Confirm holds "responses",
        /// ConfirmResponses holds "response", and each ConfirmResponse can carry its own parameters
        /// and conditional calls.
        /// </summary>
        public const string Confirms =
            "Confirms";

        public const string Confirm =
            "Confirm";

        public const string ConfirmResponses =
            "ConfirmResponses";

        public const string ConfirmResponse =
            "ConfirmResponse";

        public const string ConditionalCalls =
            "ConditionalCalls";

        /// <summary>
        /// GXCategories holds GXCategory items under "category". Instance and Level refer to the
        /// container by the child name "categories", not "gxCategories".
        /// </summary>
        public const string GXCategories =
            "GXCategories";

        public const string GXCategory =
            "GXCategory";

        /// <summary>
        /// Regions holds Region items under "region". A Region lists "regions" among its own
        /// children, so regions can nest to any depth.
        /// </summary>
        public const string Regions =
            "Regions";

        public const string Region =
            "Region";
    }

    /// <summary>
    /// Instance - Attributes.
    /// </summary>
    public static class InstanceAttributes
    {
        /// <summary>
        /// Instance Attributes.
        /// </summary>
        public static class Instance
        {
            /// <summary>
            /// The same "securityContext" value is declared again under Level, so the root and each
            /// level read the attribute under one name.
            /// </summary>
            public const string SecurityContext =
                "securityContext";

            /// <summary>
            /// The root carries only this attribute and securityContext.
            /// </summary>
            public const string TemplatesGroup =
                "templatesGroup";
        }

        /// <summary>
        /// Level Attributes.
        /// </summary>
        public static class Level
        {
            /// <summary>
            /// Level's attribute set mixes naming (name, description, type), page setup
            /// (masterPage, theme, themeClass), back-link options and auto-refresh options.
            /// </summary>
            public const string Name =
                "name";

            public const string Description =
                "description";

            public const string Type =
                "type";

            public const string MasterPage =
                "masterPage";

            public const string Theme =
                "theme";

            public const string ShowProgramName =
                "showProgramName";

            public const string IsGXFlowTask =
                "isGXFlowTask";

            /// <summary>
            /// backLink, backLinkView and backLinkReset are three separate attribute names sharing
            /// a prefix. Nothing here ties their values together.
            /// </summary>
            public const string BackLink =
                "backLink";

            public const string BackLinkView =
                "backLinkView";

            public const string BackLinkReset =
                "backLinkReset";

            public const string ThemeClass =
                "themeClass";

            public const string SecurityContext =
                "securityContext";

            /// <summary>
            /// autoRefresh and autoRefreshInterval are separate attributes, each read under its own
            /// name.
            /// </summary>
            public const string AutoRefresh =
                "autoRefresh";

            public const string AutoRefreshInterval =
                "autoRefreshInterval";

            /// <summary>
            /// Several attributes come as a pair: a base name and the same name with "Reference"
            /// appended. Examples are templateObject, domain, basedOn, externalObject, gxObject,
            /// image, disabledImage, responseDomain, and name on GXCategory. Each half of a pair is
            /// its own string.
            /// </summary>
            public const string TemplateObject =
                "templateObject";

            public const string TemplateObjectReference =
                "templateObjectReference";
                
        }

        /// <summary>
        /// Variable Attributes.
        /// </summary>
        public static class Variable
        {
            public const string Name =
                "name";

            public const string Description =
                "description";

            public const string Domain =
                "domain";

            public const string DomainReference =
                "domainReference";

            public const string BasedOn =
                "basedOn";

            public const string BasedOnReference =
                "basedOnReference";

            /// <summary>
            /// Unlike its neighbours, this value keeps the capitals of the member name ("SDT")
            /// instead of the lower camel form used for the other attribute names.
            /// </summary>
            public const string SDT =
                "SDT";

            public const string ExternalObject =
                "externalObject";

            public const string ExternalObjectReference =
                "externalObjectReference";

            /// <summary>
            /// dataType, length, decimals and signed sit beside collection, dimension, rows and
            /// columns. Each is a separate attribute name on a variable.
            /// </summary>
            public const string DataType =
                "dataType";

            public const string Length =
                "length";

            public const string Decimals =
                "decimals";

            public const string Signed =
                "signed";

            public const string Collection =
                "collection";

            public const string Dimension =
                "dimension";

            public const string Rows =
                "rows";

            public const string Columns =
                "columns";
        }

        /// <summary>
        /// Component Attributes.
        /// </summary>
        public static class Component
        {
            /// <summary>
            /// A component refers to an object through the gxObject/gxObjectReference pair and adds
            /// condition, title and height.
            /// </summary>
            public const string GxObject =
                "gxObject";

            public const string GxObjectReference =
                "gxObjectReference";

            public const string Condition =
                "condition";

            public const string Title =
                "title";

            public const string Height =
                "height";
        }

        /// <summary>
        /// ConditionalCall Attributes.
        /// </summary>
        public static class ConditionalCall
        {
            /// <summary>
            /// callType through popupBehaviour form a run of call-target names. The same run
            /// appears value for value in Action, ComboAction and ConfirmResponse, with
            /// actionPreviousCode inserted after callType. Each copy is its own constant, so
            /// editing one leaves the others unchanged.
            /// </summary>
            public const string CallType =
                "callType";

            public const string GxObject =
                "gxObject";

            public const string GxObjectReference =
                "gxObjectReference";

            public const string ExternalObject =
                "externalObject";

            public const string ExternalObjectReference =
                "externalObjectReference";

            public const string Subroutine =
                "subroutine";

            public const string Event =
                "event";

            public const string Target =
                "target";

            public const string EvaluateLink =
                "evaluateLink";

            public const string PopupWidth =
                "popupWidth";

            public const string PopupHeight =
                "popupHeight";

            public const string PopupBehaviour =
                "popupBehaviour";

            /// <summary>
            /// condition and previousCode end the conditional-call set. ConditionalCall has no
            /// evaluateCondition or errorMessage, unlike Action.
            /// </summary>
            public const string Condition =
                "condition";

            public const string PreviousCode =
                "previousCode";
        }

        /// <summary>
        /// Action Attributes.
        /// </summary>
        public static class Action
        {
            /// <summary>
            /// Action holds the widest attribute set here. It covers display (controlType, caption,
            /// images, tooltip, buttonClass), the condition group, the confirm group, the
            /// call-target run and the security group.
            /// </summary>
            public const string Name =
                "name";

            public const string ControlType =
                "controlType";

            public const string Caption =
                "caption";

            /// <summary>
            /// definedImages sits beside two image/reference pairs, image and disabledImage.
            /// </summary>
            public const string DefinedImages =
                "definedImages";

            public const string Image =
                "image";

            public const string ImageReference =
                "imageReference";

            public const string DisabledImage =
                "disabledImage";

            public const string DisabledImageReference =
                "disabledImageReference";

            public const string Tooltip =
                "tooltip";

            public const string ButtonClass =
                "buttonClass";

            public const string PreviousCode =
                "previousCode";

            /// <summary>
            /// condition, evaluateCondition, errorMessage and messageType are repeated with the
            /// same values in ComboAction and ConfirmResponse.
            /// </summary>
            public const string Condition =
                "condition";

            public const string EvaluateCondition =
                "evaluateCondition";

            public const string ErrorMessage =
                "errorMessage";

            public const string MessageType =
                "messageType";

            /// <summary>
            /// confirm, confirmType and confirmCondition also appear in ComboAction but not in
            /// ConfirmResponse.
            /// </summary>
            public const string Confirm =
                "confirm";

            public const string ConfirmType =
                "confirmType";

            public const string ConfirmCondition =
                "confirmCondition";

            public const string CallType =
            	"callType";

            public const string ActionPreviousCode =
                "actionPreviousCode";

            public const string GxObject =
                "gxObject";

            public const string GxObjectReference =
                "gxObjectReference";

            public const string ExternalObject =
                "externalObject";

            public const string ExternalObjectReference =
                "externalObjectReference";

            public const string Subroutine =
                "subroutine";

            public const string Event =
                "event";

            public const string Target =
	            "target";

            public const string EvaluateLink =
            	"evaluateLink";

            public const string PopupWidth =
            	"popupWidth";

            public const string PopupHeight =
            	"popupHeight";

            public const string PopupBehaviour =
            	"popupBehaviour";

            /// <summary>
            /// actionPostCode closes the call-target run. Action, ComboAction and ConfirmResponse
            /// all declare it.
            /// </summary>
            public const string ActionPostCode =
                "actionPostCode";

            /// <summary>
            /// checkSecurity, evaluateSecurity, previousCodeSecurity, functionCode,
            /// functionCodeType, conditionSecurity and errorSecurity make up a security group.
            /// ComboAction repeats all seven. ConfirmResponse declares only checkSecurity.
            /// </summary>
            public const string CheckSecurity =
                "checkSecurity";

            public const string EvaluateSecurity =
                "evaluateSecurity";

            public const string PreviousCodeSecurity =
                "previousCodeSecurity";
                
            public const string FunctionCode =
                "functionCode";
                
            public const string FunctionCodeType =
                "functionCodeType";

            public const string ConditionSecurity =
                "conditionSecurity";

            public const string ErrorSecurity =
                "errorSecurity";

        }

        /// <summary>
        /// ComboActions Attributes.
        /// </summary>
        public static class ComboActions
        {
            /// <summary>
            /// These are the attributes of the ComboActions container itself, such as emptyItemText
            /// and extend. The per-item attributes are in ComboAction below.
            /// </summary>
            public const string Name =
                "name";

            public const string Description =
                "description";

            public const string DescriptionPosition =
                "descriptionPosition";

            public const string EmptyItemText =
                "emptyItemText";

            public const string Extend =
                "extend";

            public const string ThemeClass =
                "themeClass";
        }

        /// <summary>
        /// ComboAction Attributes.
        /// </summary>
        public static class ComboAction
        {
            public const string Name =
                "name";

            public const string Caption =
                "caption";

            public const string PreviousCode =
                "previousCode";

            public const string Condition =
                "condition";

            /// <summary>
            /// conditionPostCode is declared only for ComboAction. No other attribute class has it.
            /// </summary>
            public const string ConditionPostCode =
                "conditionPostCode";

            public const string EvaluateCondition =
                "evaluateCondition";

            public const string ErrorMessage =
                "errorMessage";

            public const string MessageType =
                "messageType";

            public const string Confirm =
            	"confirm";

            public const string ConfirmType =
                "confirmType";

            public const string ConfirmCondition =
            	"confirmCondition";

            public const string CallType =
				"callType";

            public const string ActionPreviousCode =
                "actionPreviousCode";

            public const string GxObject =
                "gxObject";

            public const string GxObjectReference =
                "gxObjectReference";

            public const string ExternalObject =
                "externalObject";

            public const string ExternalObjectReference =
                "externalObjectReference";

            public const string Subroutine =
                "subroutine";

            public const string Event =
                "event";

            public const string Target =
                "target";

            public const string EvaluateLink =
                "evaluateLink";

            public const string PopupWidth =
                "popupWidth";

            public const string PopupHeight =
                "popupHeight";

            public const string PopupBehaviour =
                "popupBehaviour";

            public const string ActionPostCode =
                "actionPostCode";

            /// <summary>
            /// previousCodeGridSave is also declared only for ComboAction.
            /// </summary>
            public const string PreviousCodeGridSave =
                "previousCodeGridSave";

            
            public const string CheckSecurity =
                "checkSecurity";

            public const string EvaluateSecurity =
                "evaluateSecurity";

            public const string PreviousCodeSecurity =
                "previousCodeSecurity";
                
            public const string FunctionCode =
                "functionCode";
                
            public const string FunctionCodeType =
                "functionCodeType";

            public const string ConditionSecurity =
                "conditionSecurity";

            public const string ErrorSecurity =
                "errorSecurity";
        }

        /// <summary>
        /// FilterCondition Attributes.
        /// </summary>
        public static class FilterCondition
        {
            /// <summary>
            /// The only attribute of a filter condition.
            /// </summary>
            public const string Value =
            	"value";
        }

        /// <summary>
        /// Column Attributes.
        /// </summary>
        public static class Column
        {
            /// <summary>
            /// A column carries just its width. The enclosing Columns element carries maximized and
            /// height.
            /// </summary>
            public const string Width =
                "width";
        }

        /// <summary>
        /// Columns Attributes.
        /// </summary>
        public static class Columns
        {
            public const string Maximized =
            	"maximized";

            public const string Height =
            	"height";
        }

        /// <summary>
        /// Embedded Attributes.
        /// </summary>
        public static class Embedded
        {
            /// <summary>
            /// Embedded shares gxObject, gxObjectReference, condition, title and height with
            /// Component, and adds name, borderStyle and scrollBars.
            /// </summary>
            public const string Name =
                "name";

            public const string GxObject =
                "gxObject";

            public const string GxObjectReference =
                "gxObjectReference";

            public const string BorderStyle =
                "borderStyle";

            public const string ScrollBars =
                "scrollBars";

            public const string Condition =
                "condition";

            public const string Title =
                "title";

            public const string Height =
                "height";
        }

        /// <summary>
        /// FreeStyle Attributes.
        /// </summary>
        public static class FreeStyle
        {
            /// <summary>
            /// FreeStyle has its own loadCode attribute and paging-related names (gridScroll, page)
            /// alongside title and height.
            /// </summary>
            public const string Name =
                "name";

            public const string LoadCode =
                "loadCode";

            public const string Title =
                "title";

            public const string Height =
                "height";

            public const string FsColumns =
                "fsColumns";

            public const string GridScroll =
                "gridScroll";

            public const string Page =
                "page";
        }

        /// <summary>
        /// DocumentationContent Attributes.
        /// </summary>
        public static class DocumentationContent
        {
            /// <summary>
            /// These name the fields of one documentation entry, held under a Documentation element
            /// as "content".
            /// </summary>
            public const string DateTime =
                "dateTime";

            public const string Issue =
                "issue";

            public const string Version =
                "version";

            public const string UserName =
                "userName";

            public const string Title =
                "title";

            public const string Description =
                "description";
        }

        /// <summary>
        /// Rectangle Attributes.
        /// </summary>
        public static class Rectangle
        {
            /// <summary>
            /// Rectangle carries separate theme-class names for the rectangle, its attributes and
            /// their cells, and its labels and their cells, plus maximized and collapsible.
            /// </summary>
            public const string Name =
                "name";

            public const string ControlType =
                "controlType";

            public const string Description =
                "description";

            public const string Width =
                "width";

            public const string Height =
                "height";

            public const string ThemeClass =
                "themeClass";

            public const string AttributeThemeClass =
                "attributeThemeClass";

            public const string AttributeCellThemeClass =
                "attributeCellThemeClass";

            public const string LabelThemeClass =
                "labelThemeClass";

            public const string LabelCellThemeClass =
                "labelCellThemeClass";

            public const string CategoryColumnsDependant =
                "categoryColumnsDependant";

            public const string Maximized =
                "maximized";

            public const string Collapsible =
                "collapsible";
        }

        /// <summary>
        /// Codes - Code Attributes.
        /// </summary>
        public static class Code
        {
            /// <summary>
            /// A Code entry carries its type, name and data. The type presumably matches
            /// PXComposerCustomType.CodeType, but nothing here checks that.
            /// </summary>
            public const string Type =
                "type";

            public const string Name =
                "name";

            public const string Data =
                "data";
        }

        /// <summary>
        /// Confirm Attributes.
        /// </summary>
        public static class Confirm
        {
            /// <summary>
            /// A Confirm names its target through gxObject/gxObjectReference and its responses
            /// through responseDomain/responseDomainReference. It also sets popup size and the
            /// question text and type.
            /// </summary>
            public const string Name =
                "name";

            public const string GxObject =
                "gxObject";

            public const string GxObjectReference =
                "gxObjectReference";

            public const string ResponseDomain =
                "responseDomain";

            public const string ResponseDomainReference =
                "responseDomainReference";

            public const string PopupWidth =
            	"popupWidth";

            public const string PopupHeight =
            	"popupHeight";

            public const string Question =
                "question";

            public const string QuestionType =
                "questionType";
        }

        /// <summary>
        /// ConfirmResponse Attributes.
        /// </summary>
        public static class ConfirmResponse
        {
            /// <summary>
            /// responseValue is the only attribute unique to ConfirmResponse. The rest repeat the
            /// condition group and call-target run of Action.
            /// </summary>
            public const string ResponseValue =
                "responseValue";

            public const string PreviousCode =
            	"previousCode";

            public const string Condition =
                "condition";

            public const string EvaluateCondition =
                "evaluateCondition";

            public const string ErrorMessage =
                "errorMessage";

            public const string MessageType =
                "messageType";

            public const string CallType =
				"callType";

            public const string ActionPreviousCode =
                "actionPreviousCode";

            public const string GxObject =
                "gxObject";

            public const string GxObjectReference =
                "gxObjectReference";

            public const string ExternalObject =
                "externalObject";

            public const string ExternalObjectReference =
                "externalObjectReference";

            public const string Subroutine =
                "subroutine";

            public const string Event =
                "event";

            public const string Target =
                "target";

            public const string EvaluateLink =
                "evaluateLink";

            public const string PopupWidth =
                "popupWidth";

            public const string PopupHeight =
                "popupHeight";

            public const string PopupBehaviour =
                "popupBehaviour";

            public const string ActionPostCode =
                "actionPostCode";

            /// <summary>
            /// The only name from the security group that ConfirmResponse declares.
            /// </summary>
            public const string CheckSecurity =
            	"checkSecurity";
        }

        /// <summary>
        /// GXCategory - GXCategory Attributes.
        /// </summary>
        public static class GXCategory
        {
            /// <summary>
            /// A category can be named directly or through nameReference.
            /// </summary>
            public const string Name =
                "name";

            public const string NameReference =
                "nameReference";
        }

        /// <summary>
        /// Region - Region Attributes.
        /// </summary>
        public static class Region
        {
            /// <summary>
            /// Region carries layout and behaviour names such as split, margins, collapsible,
            /// collapsed, floatable, animate and duration, and size limits (size, minSize,
            /// maxSize).
            /// </summary>
            public const string Name =
                "name";

            public const string Split =
                "split";

            public const string AutoScroll =
                "autoScroll";

            public const string Margins =
                "margins";

            public const string Border =
                "border";

            public const string Layout =
                "layout";

            public const string DragDropMode =
                "dragDropMode";

            public const string TitleBar =
                "titleBar";

            public const string Title =
                "title";

            public const string Size =
                "size";

            public const string MinSize =
                "minSize";

            public const string MaxSize =
                "maxSize";

            public const string Collapsible =
                "collapsible";

            public const string Collapsed =
                "collapsed";

            public const string Floatable =
                "floatable";

            public const string Animate =
                "animate";

            public const string Duration =
                "duration";
            
        }

        /// <summary>
        /// Regions - Regions Attributes.
        /// </summary>
        public static class Regions
        {
            /// <summary>
            /// These are the attributes of the Regions container: name, nested, width, height,
            /// class and stateful. The per-region ones are in Region above.
            /// </summary>
            public const string Name =
                "name";

            public const string Nested =
                "nested";
            
            public const string Width =
                "width";

            public const string Height =
                "height";

            public const string Class =
                "class";

            public const string Stateful =
                "stateful";
        }

        /// <summary>
        /// Parameter - Parameter Attributes.
        /// </summary>
        public static class Parameter
        {
            /// <summary>
            /// A plain parameter has a name and an instanced flag.
            /// </summary>
            public const string Name =
                "name";

            public const string Instanced =
                "instanced";
        }

        /// <summary>
        /// Level - Parameter Attributes.
        /// </summary>
        public static class InOutParameter
        {
            /// <summary>
            /// An in/out parameter has the same attributes as Parameter plus "type".
            /// </summary>
            public const string Name =
                "name";

            public const string Type =
                "type";

            public const string Instanced =
                "instanced";
        }
    }

    /// <summary>
    /// Instance - Children.
    /// </summary>
    public static class InstanceChildren
    {
        /// <summary>
        /// Action holds parameters, its calls under "actionConditionalCalls", and documentation.
        /// </summary>
        public static class Action
        {
            public const string Parameters =
                "parameters";

            public const string ActionConditionalCalls =
                "actionConditionalCalls";

            public const string Documentation =
                "documentation";
        }

        /// <summary>
        /// Items here use the key "actionConditionalCall". ConditionalCalls uses "conditionalCall"
        /// for the same kind of item.
        /// </summary>
        public static class ActionConditionalCalls
        {
            public const string ActionConditionalCall =
                "actionConditionalCall";

            public const string Documentation =
                "documentation";
        }

        /// <summary>
        /// Actions can mix single actions ("action") with combo groups ("comboActions") as
        /// siblings.
        /// </summary>
        public static class Actions
        {
            public const string Action =
                "action";

            public const string ComboActions =
                "comboActions";

            public const string Documentation =
                "documentation";
        }

        public static class Code
        {
            public const string Documentation =
                "documentation";
        }

        /// <summary>
        /// The Codes container has no documentation child, only "code".
        /// </summary>
        public static class Codes
        {
            public const string Code =
                "code";
        }

        /// <summary>
        /// Column lists the full set of layout children (columns, component, embedded, freeStyle,
        /// rectangle, regions) plus documentation, as Form, Rectangle and Region do.
        /// </summary>
        public static class Column
        {
            public const string Columns =
                "columns";

            public const string Component =
                "component";

            public const string Embedded =
                "embedded";

            public const string FreeStyle =
                "freeStyle";

            public const string Rectangle =
                "rectangle";

            public const string Regions =
                "regions";

            public const string Documentation =
                "documentation";
        }

        public static class Columns
        {
            public const string Column =
                "column";

            public const string Documentation =
                "documentation";
        }

        /// <summary>
        /// ComboAction uses "conditionalCalls", where Action uses "actionConditionalCalls".
        /// </summary>
        public static class ComboAction
        {
            public const string Parameters =
                "parameters";

            public const string ConditionalCalls =
                "conditionalCalls";

            public const string Documentation =
                "documentation";
        }

        /// <summary>
        /// The only child key of ComboActions is "action", so combo items are stored as "action"
        /// children.
        /// </summary>
        public static class ComboActions
        {
            public const string Action =
                "action";
        }

        public static class Component
        {
            public const string Parameters =
                "parameters";

            public const string Documentation =
                "documentation";
        }

        public static class ConditionalCall
        {
            public const string Parameters =
                "parameters";

            public const string Documentation =
                "documentation";
        }

        public static class ConditionalCalls
        {
            public const string ConditionalCall =
                "conditionalCall";

            public const string Documentation =
                "documentation";
        }

        /// <summary>
        /// Confirm holds parameters and its answers under "responses", which is a ConfirmResponses
        /// element.
        /// </summary>
        public static class Confirm
        {
            public const string Parameters =
                "parameters";

            public const string Responses =
                "responses";

            public const string Documentation =
                "documentation";
        }

        /// <summary>
        /// Each response can carry its own parameters and conditional calls, like a ComboAction.
        /// </summary>
        public static class ConfirmResponse
        {
            public const string Parameters =
                "parameters";

            public const string ConditionalCalls =
                "conditionalCalls";

            public const string Documentation =
                "documentation";
        }

        public static class ConfirmResponses
        {
            public const string Response =
                "response";

            public const string Documentation =
                "documentation";
        }

        public static class Confirms
        {
            public const string Confirm =
                "confirm";
        }

        /// <summary>
        /// Documentation's only child is "content", and it has no documentation child of its own.
        /// </summary>
        public static class Documentation
        {
            public const string Content =
                "content";
        }

        public static class Embedded
        {
            public const string Parameters =
                "parameters";

            public const string Documentation =
                "documentation";
        }

        public static class Filter
        {
            public const string Condition =
                "condition";

            public const string Documentation =
                "documentation";
        }

        public static class FilterCondition
        {
            public const string Documentation =
                "documentation";
        }

        /// <summary>
        /// The form is the top layout container of a level and accepts every layout child.
        /// </summary>
        public static class Form
        {
            public const string Columns =
                "columns";

            public const string Component =
                "component";

            public const string Embedded =
                "embedded";

            public const string FreeStyle =
                "freeStyle";

            public const string Rectangle =
                "rectangle";

            public const string Regions =
                "regions";

            public const string Documentation =
                "documentation";
        }

        /// <summary>
        /// FreeStyle accepts every layout child except "freeStyle", so free-style blocks cannot be
        /// nested directly inside one another.
        /// </summary>
        public static class FreeStyle
        {
            public const string Columns =
                "columns";

            public const string Component =
                "component";

            public const string Embedded =
                "embedded";

            public const string Rectangle =
                "rectangle";

            public const string Regions =
                "regions";

            public const string Documentation =
                "documentation";
        }

        public static class GXCategories
        {
            public const string Category =
                "category";

            public const string Documentation =
                "documentation";
        }

        public static class Hidden
        {
            public const string Parameter =
                "parameter";

            public const string Documentation =
                "documentation";
        }

        public static class InOutParameter
        {
            public const string Documentation =
                "documentation";
        }

        public static class InOutParameters
        {
            public const string Parameter =
                "parameter";

            public const string Documentation =
                "documentation";
        }

        /// <summary>
        /// Both Instance and Level list "categories", so categories can be given on the root and on
        /// each level.
        /// </summary>
        public static class Instance
        {
            public const string Level =
                "level";

            public const string Categories =
                "categories";

            public const string Documentation =
                "documentation";
        }

        /// <summary>
        /// These are the children of a level, from its form and variables through codes, confirms
        /// and categories.
        /// </summary>
        public static class Level
        {
            public const string Form =
                "form";

            public const string Variables =
                "variables";

            public const string Parameters =
                "parameters";

            public const string Actions =
                "actions";

            public const string Filter =
                "filter";

            public const string Hidden =
                "hidden";

            public const string Codes =
                "codes";

            public const string Confirms =
                "confirms";

            public const string Categories =
                "categories";

            public const string Documentation =
                "documentation";
        }

        public static class Parameter
        {
            public const string Documentation =
                "documentation";
        }

        public static class Parameters
        {
            public const string Parameter =
                "parameter";

            public const string Documentation =
                "documentation";
        }

        public static class Rectangle
        {
            public const string Columns =
                "columns";

            public const string Component =
                "component";

            public const string Embedded =
                "embedded";

            public const string FreeStyle =
                "freeStyle";

            /// <summary>
            /// C# does not allow a member to share the name of its enclosing type, so this member
            /// carries an underscore. Its value is still "rectangle", which lets rectangles nest.
            /// </summary>
            public const string _Rectangle =
                "rectangle";

            public const string Regions =
                "regions";

            public const string Documentation =
                "documentation";
        }

        /// <summary>
        /// Region lists "regions" among its children, which is what allows nested region layouts.
        /// </summary>
        public static class Region
        {
            public const string Columns =
                "columns";

            public const string Component =
                "component";

            public const string Embedded =
                "embedded";

            public const string FreeStyle =
                "freeStyle";

            public const string Rectangle =
                "rectangle";

            public const string Regions =
                "regions";

            public const string Documentation =
                "documentation";
        }

        /// <summary>
        /// Regions holds only "region" items, with no documentation child.
        /// </summary>
        public static class Regions
        {
            public const string Region =
                "region";
        }

        public static class Variable
        {
            public const string Documentation =
                "documentation";
        }

        /// <summary>
        /// Variables holds "variable" items, and each Variable can carry its own documentation.
        /// </summary>
        public static class Variables
        {
            public const string Variable =
                "variable";

            public const string Documentation =
                "documentation";
        }
    }
}
