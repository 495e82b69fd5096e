/*
 * Holds the fixed child element names for the settings tree, grouped by the parent that owns them.
 * Config names twelve top-level children, and the other nested classes name the children of
 * several of those. As in SettingsAttributes, the values are consts and are compiled into each
 * caller.
 */
namespace SyriVia.Patterns.PXComposer
{
	public static class SettingsChildren
	{
		/// <summary>
		/// Several values here equal the names of nested classes below and in SettingsAttributes,
		/// such as Context, Security, Templates and Form. A child name here therefore matches the
		/// class of the same name that lists its own children or attributes.
		/// </summary>
		public static class Config
		{
			public const string Template = "Template";
			public const string Prefixs = "Prefixs";
			public const string ThemeClasses = "ThemeClasses";
			public const string MasterPages = "MasterPages";
			public const string StandardActions = "StandardActions";
			public const string PagingButtons = "PagingButtons";
			public const string Context = "Context";
			public const string Security = "Security";
			public const string Images = "Images";
			public const string Form = "Form";
			public const string Templates = "Templates";
			public const string Categories = "Categories";
		}
		public static class Context
		{
			public const string ContextVariable = "ContextVariable";
		}
		/// <summary>
		/// DefaultTemplateGroup and TemplatesGroup both name a ComposerTemplate child with
		/// identical text.
		/// </summary>
		public static class DefaultTemplateGroup
		{
			public const string ComposerTemplate = "ComposerTemplate";
		}
		public static class GXCategories
		{
			/// <summary>
			/// This is the only lowercase value in this file, consistent with the lowercase keys in
			/// SettingsAttributes.GXCategory.
			/// </summary>
			public const string Category = "category";
		}
		public static class PagingButtons
		{
			public const string First = "First";
			public const string Previous = "Previous";
			public const string Next = "Next";
			public const string Last = "Last";
		}
		public static class Parameters
		{
			public const string Parameter = "Parameter";
		}
		public static class Security
		{
			public const string Parameters = "Parameters";
		}
		public static class StandardActions
		{
			public const string Enter = "Enter";
			public const string Cancel = "Cancel";
			public const string Help = "Help";
			public const string Refresh = "Refresh";
		}
		public static class Templates
		{
			public const string DefaultGroup = "DefaultGroup";
			public const string TemplatesGroup = "TemplatesGroup";
		}
		public static class TemplatesGroup
		{
			public const string ComposerTemplate = "ComposerTemplate";
		}
	}
}
