/*
 * Holds a flat set of public string constants, one per settings element name, with each value
 * spelled exactly like its own identifier. It has no behaviour and no state, since the class is
 * static and every member is const. Several names come in plural and singular pairs, such as
 * PagingButtons and PagingButton or HelpTopics and HelpTopic.
 */
using Artech.Common.Helpers.Structure;

namespace SyriVia.Patterns.PXWorkWith
{
    /// <summary>
    /// Because these are const, each value is copied into every compiled caller, so after a value
    /// changes, assemblies that use it must be rebuilt to pick up the new text.
    /// </summary>
    public static class SettingsElements
    {
        public const string Config = "Config";
        public const string Template = "Template";
        /// <summary>
        /// The value is "Prefixs", exactly as the identifier reads, and code matching on it must
        /// use that same text.
        /// </summary>
        public const string Prefixs = "Prefixs";
        public const string ThemeClasses = "ThemeClasses";
        public const string SDThemeClasses = "SDThemeClasses";
        public const string Labels = "Labels";
        public const string Grid = "Grid";
        public const string Tab = "Tab";
        public const string MasterPages = "MasterPages";
        public const string StandardActions = "StandardActions";
        public const string ImageAction = "ImageAction";
        public const string ModeActionInGrid = "ModeActionInGrid";
        public const string ButtonAction = "ButtonAction";
        public const string ExportAction = "ExportAction";
        public const string SearchAction = "SearchAction";
        public const string CancelAction = "CancelAction";
        /// <summary>
        /// Plural and singular forms are separate strings, for example "PagingButtons" and
        /// "PagingButton".
        /// </summary>
        public const string PagingButtons = "PagingButtons";
        public const string PagingButton = "PagingButton";
        public const string Context = "Context";
        public const string ContextVariable = "ContextVariable";
        public const string Security = "Security";
        public const string Parameters = "Parameters";
        public const string Parameter = "Parameter";
        public const string Images = "Images";
        public const string Form = "Form";
        public const string Help = "Help";
        public const string HelpContent = "HelpContent";
        public const string HelpTemplateContent = "HelpTemplateContent";
        public const string HelpTopics = "HelpTopics";
        public const string HelpTopic = "HelpTopic";
        public const string HelpSections = "HelpSections";
        public const string HelpMainContentSection = "HelpMainContentSection";
        public const string HelpRelatedLinksSection = "HelpRelatedLinksSection";
        public const string HelpTemplate = "HelpTemplate";
        public const string HelpRelatedContentSection = "HelpRelatedContentSection";
        public const string Audit = "Audit";
        public const string OAV = "OAV";
        public const string SystemAttributes = "SystemAttributes";
        public const string AuditAttribute = "AuditAttribute";
        /// <summary>
        /// The order of declarations has no effect here, for example AuditAttribute coming before
        /// AuditAttributes.
        /// </summary>
        public const string AuditAttributes = "AuditAttributes";
        public const string Templates = "Templates";
        public const string DefaultTemplateGroup = "DefaultTemplateGroup";
        public const string TemplatesGroup = "TemplatesGroup";
        public const string TemplateWebPanel = "TemplateWebPanel";
        public const string TemplateSelection = "TemplateSelection";
        public const string TemplateWebSmartDevice = "TemplateWebSmartDevice";
        public const string TemplateView = "TemplateView";
        public const string Documentation = "Documentation";
        public const string CodeDelimiters = "CodeDelimiters";
        public const string CodeDelimiter = "CodeDelimiter";
        /// <summary>
        /// This pair and the CodeDelimiters pair above share names with the two collection classes.
        /// </summary>
        public const string GXCategories = "GXCategories";
        public const string GXCategory = "GXCategory";
        public const string Platforms = "Platforms";
        public const string Platform = "Platform";

    }


}
