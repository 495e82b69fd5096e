/*
 * Defines flat string constants in which each value is exactly its member name in PascalCase, for
 * example Config = "Config". SettingsChildren builds many of its constants from these, so changing
 * a value here also changes every SettingsChildren member that references it. Because the values
 * are const, other assemblies pick up a change only when they are rebuilt.
 */
using System;
using Artech.Architecture.Common.Descriptors;
using Artech.Common.Diagnostics;
using SyriVia.Patterns.PXTools;
using Artech.Common.Framework;
using System.Xml.XPath;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;

namespace SyriVia.Patterns.PXParameterRequest
{
	public static class SettingsElements
	{
		public const string Config					=	"Config";

		public const string Template				=	"Template";

		public const string Prefixs					=	"Prefixs";

		public const string ThemeClasses			=	"ThemeClasses";
		public const string SDThemeClasses			=	"SDThemeClasses";

		public const string Labels					=	"Labels";

		public const string Grid					=	"Grid";

		public const string Tab						=	"Tab";
	
		public const string MasterPages				=	"MasterPages";

		public const string StandardActions			=	"StandardActions";

		/// <summary>
		/// Action and CancelAction have same-named nested classes in SettingsAttributes, which list
		/// the names filed under each.
		/// </summary>
		public const string Action					=	"Action";
		public const string CancelAction			=	"CancelAction";

		public const string Context					=	"Context";
		public const string ContextVariable			=	"ContextVariable";

		public const string Security				=	"Security";

		public const string Parameters				=	"Parameters";
		public const string Parameter				=	"Parameter";

		public const string Images					=	"Images";

		public const string Help					=	"Help";
		/// <summary>
		/// These help names all carry the "Help" prefix, unlike the literals "MasterPage",
		/// "Sections" and "Topics" in SettingsChildren.Help.
		/// </summary>
		public const string HelpContent				=	"HelpContent";
		public const string HelpTopics				=	"HelpTopics";
		public const string HelpTopic				=	"HelpTopic";
		public const string HelpSections			=	"HelpSections";
		public const string HelpMainContentSection	=	"HelpMainContentSection";
		public const string HelpRelatedLinksSection	=	"HelpRelatedLinksSection";
		public const string HelpMasterPage			=	"HelpMasterPage";
		public const string HelpRelatedContentSection=	"HelpRelatedContentSection";

		public const string Form					=	"Form";

		/// <summary>
		/// Templates, DefaultTemplateGroup and TemplatesGroup are three distinct strings, and only
		/// TemplatesGroup is reused by SettingsChildren.Templates.
		/// </summary>
		public const string Templates				=	"Templates";
		public const string DefaultTemplateGroup	=	"DefaultTemplateGroup";
		public const string TemplatesGroup			=	"TemplatesGroup";
		public const string TemplateWebSmartDevice	=	"TemplateWebSmartDevice";

		public const string GXCategories			=	"GXCategories";
		public const string GXCategory			=	"GXCategory";

		/// <summary>
		/// Platforms and Platform are reused as SettingsChildren.Config.Platforms and
		/// SettingsChildren.Platforms.Platform.
		/// </summary>
		public const string Platforms				=	"Platforms";
		public const string Platform				=	"Platform";
	}
}
