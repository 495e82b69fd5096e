/*
 * Lists child names as string constants, one nested static class per parent group, so a path is
 * followed by taking a value and finding the class of the same name. For example Config.Audit is
 * Audit, SettingsChildren.Audit.AuditAttributes is AuditAttributes, and
 * SettingsChildren.AuditAttributes.AuditAttribute names the class whose keys sit in
 * SettingsAttributes.AuditAttribute. Values match their member names except Category, which is
 * lowercase. Like SettingsAttributes, the members are const, so callers hold a compiled-in copy
 * until rebuilt.
 */
using Artech.Common.Helpers.Structure;

namespace SyriVia.Patterns.PXWorkWith
{
    /// <summary>
    /// No members of its own; nested classes whose names also appear in SettingsAttributes, such as
    /// Audit, Config and Help, hold child names here while SettingsAttributes holds the keys.
    /// </summary>
    public static class SettingsChildren
    {


        public static class Audit
        {
            public const string AuditAttributes = "AuditAttributes";
        }


        public static class AuditAttributes
        {
            public const string AuditAttribute = "AuditAttribute";
        }


        /// <summary>
        /// Lists one child, CodeDelimiter, whose keys StartDelimiter and EndDelimiter are in
        /// SettingsAttributes.CodeDelimiter.
        /// </summary>
        public static class CodeDelimiters
        {
            public const string CodeDelimiter = "CodeDelimiter";
        }


        /// <summary>
        /// Top-level child names; most match a nested class here or in SettingsAttributes, but
        /// Categories and OldCodeDelimiters do not match exactly, the nearest being GXCategories
        /// and CodeDelimiters.
        /// </summary>
        public static class Config
        {
            public const string Template = "Template";
            public const string Prefixs = "Prefixs";
            public const string ThemeClasses = "ThemeClasses";
            public const string SDThemeClasses = "SDThemeClasses";
            public const string Labels = "Labels";
            public const string Grid = "Grid";
            public const string Tab = "Tab";
            public const string MasterPages = "MasterPages";
            public const string Context = "Context";
            public const string Security = "Security";
            public const string Images = "Images";
            public const string Form = "Form";
            public const string Platforms = "Platforms";
            public const string Audit = "Audit";
            public const string OAV = "OAV";
            public const string SystemAttributes = "SystemAttributes";
            public const string Templates = "Templates";
            public const string StandardActions = "StandardActions";
            public const string PagingButtons = "PagingButtons";
            public const string OldCodeDelimiters = "OldCodeDelimiters";
            public const string Documentation = "Documentation";
            public const string Help = "Help";
            public const string Categories = "Categories";
        }


        /// <summary>
        /// One child name, ContextVariable, the same text as the SettingsAttributes class that
        /// holds a context variable's keys.
        /// </summary>
        public static class Context
        {
            public const string ContextVariable = "ContextVariable";
        }


        /// <summary>
        /// These nine names are identical, member for member, to those in TemplatesGroup below; a
        /// name added to one and not the other makes the two lists differ.
        /// </summary>
        public static class DefaultTemplateGroup
        {
            public const string SelectionTemplate = "SelectionTemplate";
            public const string TransactionTemplate = "TransactionTemplate";
            public const string ViewTemplate = "ViewTemplate";
            public const string TabTabularTemplate = "TabTabularTemplate";
            public const string TabGridTemplate = "TabGridTemplate";
            public const string PromptTemplate = "PromptTemplate";
            public const string ExportExcelTemplate = "ExportExcelTemplate";
            public const string ChartTemplate = "ChartTemplate";
            public const string BusinessComponentTemplate = "BusinessComponentTemplate";
        }


        /// <summary>
        /// The value is all lowercase, like the GXCategory keys name and nameReference, unlike the
        /// capitalized form used elsewhere.
        /// </summary>
        public static class GXCategories
        {
            public const string Category = "category";
        }


        /// <summary>
        /// The three children lead to HelpTopics, HelpSections and HelpTemplate below, each a class
        /// of further names.
        /// </summary>
        public static class Help
        {
            public const string Topics = "Topics";
            public const string Sections = "Sections";
            public const string Template = "Template";
        }


        public static class HelpMainContentSection
        {
            public const string Content = "Content";
        }


        public static class HelpRelatedContentSection
        {
            public const string Content = "Content";
        }


        public static class HelpRelatedLinksSection
        {
            public const string Content = "Content";
        }


        /// <summary>
        /// The three names correspond to HelpRelatedLinksSection, HelpMainContentSection and
        /// HelpRelatedContentSection, each with a single Content child here and a Scrollable key in
        /// SettingsAttributes.
        /// </summary>
        public static class HelpSections
        {
            public const string RelatedLinks = "RelatedLinks";
            public const string MainContent = "MainContent";
            public const string RelatedContent = "RelatedContent";
        }


        public static class HelpTemplate
        {
            public const string Content = "Content";
        }


        public static class HelpTopic
        {
            public const string Content = "Content";
        }


        /// <summary>
        /// Twelve topic names; five name parts of the grid (GridFilters, GridTopFixedData,
        /// GridData, GridActions, GridBottomFixedData) and the rest name orders, variables, tabular
        /// data, actions and tabs.
        /// </summary>
        public static class HelpTopics
        {
            public const string Main = "Main";
            public const string Orders = "Orders";
            public const string GridFilters = "GridFilters";
            public const string InsertVariables = "InsertVariables";
            public const string GridTopFixedData = "GridTopFixedData";
            public const string GridData = "GridData";
            public const string GridActions = "GridActions";
            public const string GridBottomFixedData = "GridBottomFixedData";
            public const string TabularData = "TabularData";
            public const string ImageActions = "ImageActions";
            public const string ButtonActions = "ButtonActions";
            public const string TabsData = "TabsData";
        }


        /// <summary>
        /// Six paging button names, alongside SettingsAttributes.PagingButton, which has the keys
        /// Caption, Image and DisabledImage.
        /// </summary>
        public static class PagingButtons
        {
            public const string First = "First";
            public const string Previous = "Previous";
            public const string Next = "Next";
            public const string Last = "Last";
            public const string Rows = "Rows";
            public const string Page = "Page";
        }


        /// <summary>
        /// Parameter is the only child; SettingsAttributes.Parameter has just the Name key.
        /// </summary>
        public static class Parameters
        {
            public const string Parameter = "Parameter";
        }


        public static class Platforms
        {
            public const string Platform = "Platform";
        }


        /// <summary>
        /// One child name, Parameters, the class just above.
        /// </summary>
        public static class Security
        {
            public const string Parameters = "Parameters";
        }


        /// <summary>
        /// Several names pair up, such as Select and Unselect, MoveUp and MoveDown, Edit with
        /// ConfirmEdit and CancelEdit, and AddSelected, AddAll, RemoveSelected and RemoveAll;
        /// Cancel is a separate name from CancelEdit.
        /// </summary>
        public static class StandardActions
        {
            public const string Insert = "Insert";
            public const string Update = "Update";
            public const string Delete = "Delete";
            public const string Display = "Display";
            public const string Export = "Export";
            public const string Search = "Search";
            public const string ClearSearch = "ClearSearch";
            public const string Cancel = "Cancel";
            public const string Stop = "Stop";
            public const string Preview = "Preview";
            public const string Print = "Print";
            public const string Copy = "Copy";
            public const string View = "View";
            public const string Chart = "Chart";
            public const string Enter = "Enter";
            public const string Check = "Check";
            public const string Excel = "Excel";
            public const string Select = "Select";
            public const string Unselect = "Unselect";
            public const string Text = "Text";
            public const string MoveUp = "MoveUp";
            public const string MoveDown = "MoveDown";
            public const string Security = "Security";
            public const string AddLines = "AddLines";
            public const string Edit = "Edit";
            public const string ConfirmEdit = "ConfirmEdit";
            public const string CancelEdit = "CancelEdit";
            public const string AddSelected = "AddSelected";
            public const string AddAll = "AddAll";
            public const string RemoveSelected = "RemoveSelected";
            public const string RemoveAll = "RemoveAll";
        }


        /// <summary>
        /// The value DefaultGroup matches no class name; the closest are DefaultTemplateGroup here
        /// and in SettingsAttributes.
        /// </summary>
        public static class Templates
        {
            public const string DefaultGroup = "DefaultGroup";
            public const string TemplatesGroup = "TemplatesGroup";
        }

        /// <summary>
        /// Same nine names as DefaultTemplateGroup; SettingsAttributes.TemplatesGroup adds a Name
        /// key.
        /// </summary>
        public static class TemplatesGroup
        {
            public const string SelectionTemplate = "SelectionTemplate";
            public const string TransactionTemplate = "TransactionTemplate";
            public const string ViewTemplate = "ViewTemplate";
            public const string TabTabularTemplate = "TabTabularTemplate";
            public const string TabGridTemplate = "TabGridTemplate";
            public const string PromptTemplate = "PromptTemplate";
            public const string ExportExcelTemplate = "ExportExcelTemplate";
            public const string ChartTemplate = "ChartTemplate";
            public const string BusinessComponentTemplate = "BusinessComponentTemplate";
        }


    }


}
