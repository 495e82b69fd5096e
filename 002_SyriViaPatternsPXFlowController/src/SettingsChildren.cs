/*
 * Child names for settings elements, with one nested class per parent: Config holds the six
 * groups, Context holds context variables, and Templates holds a default group and template
 * groups.
 */
using Artech.Common;

namespace SyriVia.Patterns.PXFlowController
{
	public static class SettingsChildren
	{
		public static class Config
		{
			public const string Prefixs = "Prefixs";
			public const string ThemeClasses = "ThemeClasses";
			public const string Labels = "Labels";
			public const string MasterPages = "MasterPages";
			public const string Context = "Context";
			public const string Templates = "Templates";
		}
		
		public static class Context
		{
			public const string ContextVariable = "ContextVariable";
		}
		
		public static class Templates
		{
			public const string DefaultGroup = "DefaultGroup";
			public const string TemplatesGroup = "TemplatesGroup";
		}
		
		public static class DefaultTemplateGroup
		{
			/// <summary>
			/// Both kinds of template group name their template child FlowControllerTemplate, using
			/// the same text.
			/// </summary>
			public const string FlowControllerTemplate = "FlowControllerTemplate";
		}
		
		public static class TemplatesGroup
		{
			public const string FlowControllerTemplate = "FlowControllerTemplate";
		}
		
	}
}
