/*
 * Type names for settings elements, from Config down to TemplateWebSmartDevice. EditorHelper
 * matches TemplatesGroup as a literal, so renaming it here needs the same change there.
 */
using Artech.Common;

namespace SyriVia.Patterns.PXFlowController
{
	public static class SettingsElements
	{
		public const string Config = "Config";
		public const string Prefixs = "Prefixs";
		public const string ThemeClasses = "ThemeClasses";
		public const string Labels = "Labels";
		public const string MasterPages = "MasterPages";
		public const string Context = "Context";
		public const string ContextVariable = "ContextVariable";
		public const string Templates = "Templates";
		public const string DefaultTemplateGroup = "DefaultTemplateGroup";
		public const string TemplatesGroup = "TemplatesGroup";
		public const string TemplateWebSmartDevice = "TemplateWebSmartDevice";
		
	}
}
