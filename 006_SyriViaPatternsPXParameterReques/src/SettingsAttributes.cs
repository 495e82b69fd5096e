/*
 * Groups string constants into nested static classes, one class per heading such as Template,
 * ThemeClasses, Action or Platform. Every value except three is PascalCase and equal to its member
 * name; the exceptions are Form.ShowProgramName ("showProgramName") and the two GXCategory members
 * ("name", "nameReference"). Ordinary == and Equals comparisons of strings are case-sensitive, so
 * a lookup for "ShowProgramName" or "Name" would miss those three. The same text recurs across
 * classes: Caption, Tooltip and Image appear in both Action and CancelAction, Scrollable appears
 * in three help-section classes, and Name appears in seven classes.
 */
using System;
using System.Collections.Generic;
using Artech.Architecture.Common.Descriptors;
using Artech.Common.Diagnostics;
using SyriVia.Patterns.PXTools;
using Artech.Common.Framework;
using System.Xml.XPath;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;

namespace SyriVia.Patterns.PXParameterRequest
{
	public static class SettingsAttributes
	{
		/// <summary>
		/// Template carries three names that each sit directly under the template heading.
		/// </summary>
		public static class Template
		{
			public const string AutoLinkAttributes			=	"AutoLinkAttributes";
			public const string GenerateInstanceReference	=	"GenerateInstanceReference";
			public const string ShowSDInstanceForDebug		=	"ShowSDInstanceForDebug";
		}

		/// <summary>
		/// The class name matches SettingsElements.Prefixs, whose value is also "Prefixs".
		/// SettingsChildren.Config.Prefixs reads that value, so any key built from these has to use
		/// this exact spelling.
		/// </summary>
		public static class Prefixs
		{
			public const string NamingConvention	=	"NamingConvention";
			public const string WebPanel			=	"WebPanel";
			public const string Component			=	"Component";
			public const string List				=	"List";
			public const string Process					=	"Process";
			public const string Report						=	"Report";
			public const string Popup					=	"Popup";
			public const string Prompt						=	"Prompt";
			public const string PXPRSmartDevice	=	"PXPRSmartDevice";
		}

		/// <summary>
		/// ThemeClasses has forty-two names, many in plain, Tab and Grid variants, such as
		/// CheckBox, TabCheckBox and GridCheckBox.
		/// </summary>
		public static class ThemeClasses
		{
			public const string Button							=	"Button";
			public const string BigButtonLength					=	"BigButtonLength";
			public const string BigButton						=	"BigButton";
			public const string ButtonsTable					=	"ButtonsTable";
			public const string ButtonsCell						=	"ButtonsCell";
			public const string Image							=	"Image";
			public const string Label							=	"Label";
			public const string ViewTable						=	"ViewTable";
			public const string MaximizedTable					=	"MaximizedTable";
			public const string Grid							=	"Grid";
			public const string Attribute						=	"Attribute";
			public const string TabAttribute					=	"TabAttribute";
			public const string GridAttribute					=	"GridAttribute";
			public const string MemoAttribute					=	"MemoAttribute";
			public const string TabMemoAttribute				=	"TabMemoAttribute";
			public const string Prompt							=	"Prompt";
			public const string Separator						=	"Separator";
			public const string PgmName							=	"PgmName";
			public const string DataFormCellCategory			=	"DataFormCellCategory";
			public const string DataCategoryText				=	"DataCategoryText";
			public const string TabDataCategoryText				=	"TabDataCategoryText";
			public const string DataFormCellLabel				=	"DataFormCellLabel";
			public const string DataFormCellAttribute			=	"DataFormCellAttribute";
			public const string TabLabel						=	"TabLabel";
			public const string CheckBox						=	"CheckBox";
			public const string TabCheckBox						=	"TabCheckBox";
			public const string GridCheckBox					=	"GridCheckBox";
			public const string ComboBox						=	"ComboBox";
			public const string TabComboBox						=	"TabComboBox";
			public const string GridComboBox					=	"GridComboBox";
			public const string RadioButton						=	"RadioButton";
			public const string TabRadioButton					=	"TabRadioButton";
			public const string GridRadioButton					=	"GridRadioButton";
			public const string Rectangle						=	"Rectangle";
			public const string Group							=	"Group";
			public const string GroupWithoutCaption				=	"GroupWithoutCaption";
			public const string TabGroup						=	"TabGroup";
			public const string TabGroupWithoutCaption			=	"TabGroupWithoutCaption";
			public const string ComboActionsLabel				=	"ComboActionsLabel";
			public const string TabComboActionsLabel			=	"TabComboActionsLabel";
			public const string ComboActions					=	"ComboActions";
			public const string TabComboActions					=	"TabComboActions";
		}

		/// <summary>
		/// Each of the seventeen SDThemeClasses names also appears in ThemeClasses with identical
		/// text, so the two classes yield equal strings for those keys.
		/// </summary>
		public static class SDThemeClasses
		{
			public const string Button			=	"Button";
			public const string Image			=	"Image";
			public const string Label			=	"Label";
			public const string TabLabel		=	"TabLabel";
			public const string Attribute		=	"Attribute";
			public const string MemoAttribute	=	"MemoAttribute";
			public const string TabMemoAttribute=	"TabMemoAttribute";
			public const string CheckBox		=	"CheckBox";
			public const string TabCheckBox		=	"TabCheckBox";
			public const string RadioButton		=	"RadioButton";
			public const string TabRadioButton	=	"TabRadioButton";
			public const string TabAttribute	=	"TabAttribute";
			public const string DataCategoryText=	"DataCategoryText";
			public const string TabDataCategoryText=	"TabDataCategoryText";
			public const string Rectangle		=	"Rectangle";
			public const string Group			=	"Group";
			public const string TabGroup		=	"TabGroup";
		}

		/// <summary>
		/// PreviousTab and NextTab have the same text as Tab.PreviousTab and Tab.NextTab, and
		/// Prompt recurs in Prefixs, ThemeClasses, MasterPages and Images.
		/// </summary>
		public static class Labels
		{
			public const string Prompt			=	"Prompt";

			public const string PreviousTab		=	"PreviousTab";
			public const string NextTab			=	"NextTab";

			public const string SelectComboAction	=	"SelectComboAction";
		}

		public static class Grid
		{
			public const string BackColorStyle	=	"BackColorStyle";
			public const string CellSpacing		=	"CellSpacing";
			public const string CellPadding		=	"CellPadding";
			public const string Rules			=	"Rules";
		}

		/// <summary>
		/// MaxTabs is the only name in this class that does not describe a tab's own state or
		/// navigation.
		/// </summary>
		public static class Tab
		{
			public const string FirstNotSelected	=	"FirstNotSelected";
			public const string LastNotSelected	=	"LastNotSelected";
			public const string PreviousTab		=	"PreviousTab";
			public const string NextTab			=	"NextTab";
			public const string MaxTabs			=	"MaxTabs";
		}

		/// <summary>
		/// MasterPages holds six pairs, each pairing a base name with one ending in "Reference",
		/// such as WebPanel and WebPanelReference. The six base names are the same six page kinds
		/// found in Prefixs, which lists three extra names.
		/// </summary>
		public static class MasterPages
		{
			public const string WebPanel			=	"WebPanel";
			public const string WebPanelReference	=	"WebPanelReference";
			public const string List				=	"List";
			public const string ListReference		=	"ListReference";
			public const string Process				=	"Process";
			public const string ProcessReference	=	"ProcessReference";
			public const string Report				=	"Report";
			public const string ReportReference		=	"ReportReference";
			public const string Popup				=	"Popup";
			public const string PopupReference		=	"PopupReference";
			public const string Prompt				=	"Prompt";
			public const string PromptReference		=	"PromptReference";
		}

		/// <summary>
		/// Action and CancelAction share six names (Caption, Tooltip, Image, DisabledImage,
		/// DefaultMode, ButtonClass). Only Action has Internal.
		/// </summary>
		public static class Action
		{
			public const string Caption				=	"Caption";
			public const string Tooltip				=	"Tooltip";
			public const string Image				=	"Image";
			public const string DisabledImage		=	"DisabledImage";
			public const string DefaultMode			=	"DefaultMode";
			public const string ButtonClass			=	"ButtonClass";
			public const string Internal			=	"Internal";
		}

		/// <summary>
		/// CancelAction drops Internal and adds four names of its own, from PreProgrammed to
		/// SetCallerCancelFlag.
		/// </summary>
		public static class CancelAction
		{
			public const string Caption				=	"Caption";
			public const string Tooltip				=	"Tooltip";
			public const string Image				=	"Image";
			public const string DisabledImage		=	"DisabledImage";
			public const string DefaultMode			=	"DefaultMode";
			public const string ButtonClass			=	"ButtonClass";
			public const string PreProgrammed		=	"PreProgrammed";
			public const string GXEvent				=	"GXEvent";
			public const string IgnoreGXObject		=	"IgnoreGXObject";
			public const string SetCallerCancelFlag	=	"SetCallerCancelFlag";
		}

		/// <summary>
		/// ContextVariable's Platform has the same text as the Platform nested class name and as
		/// PXParameterRequestCustomType.Platform, but it is a separate constant.
		/// </summary>
		public static class ContextVariable
		{
			public const string Name				=	"Name";
			public const string BasedOn				=	"BasedOn";
			public const string Type				=	"Type";
			public const string LoadProcedure		=	"LoadProcedure";
			public const string Platform			=	"Platform";
		}

		public static class Security
		{
			public const string Enabled				=	"Enabled";
			public const string Check				=	"Check";
			public const string NotAuthorized		=	"NotAuthorized";
		}

		public static class Parameter
		{
			public const string Name				=	"Name";
		}

		public static class Images
		{
			public const string ButtonLeft			=	"ButtonLeft";
			public const string ButtonBackground		=	"ButtonBackground";
			public const string ButtonRight			=	"ButtonRight";
			public const string Prompt			=	"Prompt";
		}

		public static class Help
		{
			public const string AutoDetectHelpContents	=	"AutoDetectHelpContents";
		}

		/// <summary>
		/// HelpContent pairs Value with Language.
		/// </summary>
		public static class HelpContent
		{
			public const string Value			=	"Value";
			public const string Language		=	"Language";
		}

		/// <summary>
		/// Scrollable appears in all three help-section classes with the same text, so the value
		/// alone does not tell which section it came from.
		/// </summary>
		public static class HelpMainContentSection
		{
			public const string Scrollable			=	"Scrollable";
		}

		public static class HelpRelatedContentSection
		{
			public const string Scrollable			=	"Scrollable";
			public const string IncludeInMainContent=	"IncludeInMainContent";
		}

		/// <summary>
		/// HelpRelatedLinksSection has nine names, with separate Topic and Entity variants for
		/// bullets and column counts.
		/// </summary>
		public static class HelpRelatedLinksSection
		{
			public const string Scrollable			=	"Scrollable";
			public const string TopicsColumnsCount	=	"TopicsColumnsCount";
			public const string EntitiesFormat		=	"EntitiesFormat";
			public const string EntitiesColumnsCount=	"EntitiesColumnsCount";
			public const string EntitiesIndentationWidth=	"EntitiesIndentationWidth";
			public const string EntityBullet		=	"EntityBullet";
			public const string EntityBulletType	=	"EntityBulletType";
			public const string TopicBullet			=	"TopicBullet";
			public const string TopicBulletType		=	"TopicBulletType";
		}

		public static class Form
		{
			/// <summary>
			/// This is the only Form value that starts lowercase; its text is "showProgramName", so
			/// it differs from its member name by case.
			/// </summary>
			public const string ShowProgramName				=	"showProgramName";
			public const string CategoryColumnsDependant	=	"CategoryColumnsDependant";
			public const string GenerateCloseActionOnPopup	=	"GenerateCloseActionOnPopup";
			public const string BorderProgrammingStyle		=	"BorderProgrammingStyle";
			public const string DescriptionPosition			=	"DescriptionPosition";
			public const string ComboActionsDescriptionPosition=	"ComboActionsDescriptionPosition";
			public const string RectangleControlType		=	"RectangleControlType";
			public const string VarCharDisplayBehaviour		=	"VarCharDisplayBehaviour";
		}

		/// <summary>
		/// Platform follows the same base-and-Reference pairing as MasterPages, with Theme and
		/// ThemeReference.
		/// </summary>
		public static class Platform
		{
			public const string Name				=	"Name";
			public const string OS					=	"OS";
			public const string Size				=	"Size";
			public const string Theme					=	"Theme";
			public const string ThemeReference		=	"ThemeReference";
			public const string NavigationStyle		=	"NavigationStyle";
		}

		/// <summary>
		/// DefaultTemplateGroup and TemplatesGroup each hold only Name, with identical text.
		/// </summary>
		public static class DefaultTemplateGroup
		{
			public const string Name = "Name";
		}

		public static class TemplatesGroup
		{
			public const string Name = "Name";
		}

		/// <summary>
		/// TemplateWebSmartDevice holds two base-and-Reference pairs: Name with NameReference and
		/// SmartDevice with SmartDeviceReference.
		/// </summary>
		public static class TemplateWebSmartDevice
		{
			public const string Name				=	"Name";
			public const string NameReference		=	"NameReference";
			public const string SmartDevice			=	"SmartDevice";
			public const string SmartDeviceReference=	"SmartDeviceReference";
		}
		
		/// <summary>
		/// Both values are lowercase ("name", "nameReference"), unlike the "Name" used by every
		/// other class here.
		/// </summary>
		public static class GXCategory
		{
			public const string Name				= "name";
			public const string NameReference		= "nameReference";
		}
	}
}
