/*
 * Lists, in nested static classes, the names filed under each settings heading. Many values are
 * defined as references to SettingsElements constants rather than typed again. For example,
 * Config.Template is resolved at compile time to SettingsElements.Template, "Template", and
 * follows any change to it after a rebuild. Other values are literals that stand alone, namely
 * Config.Categories, the Help-related classes, the template group names, StandardActions and
 * GXCategories.Category.
 */
using Artech.Common.Diagnostics;

namespace SyriVia.Patterns.PXParameterRequest
{
	public static class SettingsChildren
	{
		/// <summary>
		/// Config has seventeen names; sixteen come from SettingsElements, and only Categories is
		/// the literal "Categories".
		/// </summary>
		public static class Config
		{
			public const string Template		=	SettingsElements.Template;
			public const string Prefixs			=	SettingsElements.Prefixs;
			public const string ThemeClasses	=	SettingsElements.ThemeClasses;
			public const string SDThemeClasses	=	SettingsElements.SDThemeClasses;
			public const string Labels			=	SettingsElements.Labels;
			public const string Grid			=	SettingsElements.Grid;
			public const string Tab				=	SettingsElements.Tab;
			public const string MasterPages		=	SettingsElements.MasterPages;
			public const string Context			=	SettingsElements.Context;
			public const string Security		=	SettingsElements.Security;
			public const string Images			=	SettingsElements.Images;
			public const string Form			=	SettingsElements.Form;
			public const string Platforms		=	SettingsElements.Platforms;
			public const string Templates		=	SettingsElements.Templates;
			public const string StandardActions	=	SettingsElements.StandardActions;
			public const string Help			=	SettingsElements.Help;
			public const string Categories		=	"Categories";
		}

		public static class Context
		{
			public const string ContextVariable	=	SettingsElements.ContextVariable;
		}

		/// <summary>
		/// These three are literals ("MasterPage", "Sections", "Topics") and do not share text with
		/// SettingsElements.HelpMasterPage, HelpSections or HelpTopics.
		/// </summary>
		public static class Help
		{
			#region Child Elements
			public const string MasterPage	=	"MasterPage";
			public const string Sections	=	"Sections";
			public const string Topics		=	"Topics";
			#endregion	
		}

		public static class HelpMasterPage
		{
			public const string Content	=	"Content";
		}

		public static class HelpSections
		{
			public const string MainContent		=	"MainContent";
			public const string RelatedLinks	=	"RelatedLinks";
			public const string RelatedContent	=	"RelatedContent";
		}

		/// <summary>
		/// The three help-section classes and HelpTopic each hold only "Content", the same text as
		/// HelpMasterPage.Content.
		/// </summary>
		public static class HelpMainContentSection
		{
			public const string Content	=	"Content";
		}

		public static class HelpRelatedContentSection
		{
			public const string Content	=	"Content";
		}

		public static class HelpRelatedLinksSection
		{
			public const string Content	=	"Content";
		}

		public static class HelpTopic
		{
			public const string Content	=	"Content";
		}

		public static class HelpTopics
		{
			public const string Main				=	"Main";
			public const string TabularData			=	"TabularData";
			public const string GridData			=	"GridData";
			public const string ImageActions		=	"ImageActions";
			public const string ButtonActions		=	"ButtonActions";
		}


		/// <summary>
		/// DefaultTemplateGroup and TemplatesGroup both list the literal
		/// "ParameterRequestTemplate".
		/// </summary>
		public static class DefaultTemplateGroup
		{
			public const string ParameterRequestTemplate	=	"ParameterRequestTemplate";
		}

		/// <summary>
		/// TemplatesGroup reuses SettingsElements.TemplatesGroup ("TemplatesGroup"), while
		/// DefaultGroup is the literal "DefaultGroup". That literal is a different string from
		/// SettingsElements.DefaultTemplateGroup.
		/// </summary>
		public static class Templates
		{
			public const string DefaultGroup	=	"DefaultGroup";
			public const string TemplatesGroup	=	SettingsElements.TemplatesGroup;
		}

		public static class TemplatesGroup
		{
			public const string ParameterRequestTemplate	=	"ParameterRequestTemplate";
		}

		/// <summary>
		/// StandardActions holds twenty literal names, each equal to its member name, from Enter to
		/// Unselect.
		/// </summary>
		public static class StandardActions
		{
			public const string Enter	=	"Enter";
			public const string Cancel	=	"Cancel";
			public const string Help	=	"Help";
			public const string Refresh	=	"Refresh";
			public const string Insert	=	"Insert";
			public const string Update	=	"Update";
			public const string Delete	=	"Delete";
			public const string Display	=	"Display";
			public const string Export	=	"Export";
			public const string Search	=	"Search";
			public const string Preview	=	"Preview";
			public const string Print	=	"Print";
			public const string Copy	=	"Copy";
			public const string View	=	"View";
			public const string Chart	=	"Chart";
			public const string Check	=	"Check";
			public const string Prompt	=	"Prompt";
			public const string Excel	=	"Excel";
			public const string Select	=	"Select";
			public const string Unselect	=	"Unselect";
		}

		public static class Parameters
		{
			public const string Parameter	=	SettingsElements.Parameter;
		}

		/// <summary>
		/// Security.Parameters resolves to "Parameters", and Parameters.Parameter resolves to
		/// "Parameter", both taken from SettingsElements.
		/// </summary>
		public static class Security
		{
			public const string Parameters	=	SettingsElements.Parameters;
		}

		public static class Platforms
		{
			public const string Platform	=	SettingsElements.Platform;
		}

		/// <summary>
		/// The value is lowercase "category", the same text as
		/// InstanceChildren.GXCategories.Category.
		/// </summary>
		public static class GXCategories
		{
			public const string Category	=	"category";
		}
	}
}
