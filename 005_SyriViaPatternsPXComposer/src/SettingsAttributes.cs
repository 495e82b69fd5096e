/*
 * Groups fixed string keys into nested static classes, one class per kind of settings element,
 * with each constant holding the exact key text. Every member is a const, so the compiler copies
 * the literal into each caller, and a changed value reaches other assemblies only after they are
 * rebuilt. Several groups reuse the same text, such as Caption and Image in Action, CancelAction
 * and PagingButton; this is harmless because each group is a separate set of names. The class
 * names line up with the child names listed in SettingsChildren, so the two tables are read
 * together.
 */
using System;

namespace SyriVia.Patterns.PXComposer
{
	public static class SettingsAttributes
	{
		/// <summary>
		/// Keys for an ordinary action. CancelAction repeats the first six of these with the same
		/// text, so a change to a shared key here should be checked against CancelAction too.
		/// </summary>
		public static class Action
		{
			public const string Caption = "Caption";
			public const string Tooltip = "Tooltip";
			public const string Image = "Image";
			public const string DisabledImage = "DisabledImage";
			public const string DefaultMode = "DefaultMode";
			public const string ButtonClass = "ButtonClass";
			public const string Internal = "Internal";
		}
		public static class CancelAction
		{
			public const string Caption = "Caption";
			public const string Tooltip = "Tooltip";
			public const string Image = "Image";
			public const string DisabledImage = "DisabledImage";
			public const string DefaultMode = "DefaultMode";
			public const string ButtonClass = "ButtonClass";
			/// <summary>
			/// These four keys exist only in CancelAction; Action has Internal in their place.
			/// </summary>
			public const string PreProgrammed = "PreProgrammed";
			public const string GXEvent = "GXEvent";
			public const string IgnoreGXObject = "IgnoreGXObject";
			public const string SetCallerCancelFlag = "SetCallerCancelFlag";
		}
		public static class ContextVariable
		{
			public const string Name = "Name";
			public const string BasedOn = "BasedOn";
			public const string Type = "Type";
			public const string LoadProcedure = "LoadProcedure";
		}
		public static class DefaultTemplateGroup
		{
			public const string Name = "Name";
		}
		public static class Form
		{
			/// <summary>
			/// The value begins with a lowercase letter while the member name does not, so any
			/// case-sensitive comparison sees "showProgramName", not "ShowProgramName".
			/// </summary>
			public const string ShowProgramName = "showProgramName";
			public const string GenerateCloseActionOnPopup = "GenerateCloseActionOnPopup";
			public const string BorderProgrammingStyle = "BorderProgrammingStyle";
			public const string ComboActionsDescriptionPosition = "ComboActionsDescriptionPosition";
			public const string RectangleControlType = "RectangleControlType";
		}
		public static class GXCategory
		{
			/// <summary>
			/// Both values here begin in lowercase, unlike TemplateWebPanel, whose key is
			/// "NameReference". Under an ordinal comparison "nameReference" and "NameReference" are
			/// different strings.
			/// </summary>
			public const string Name = "name";
			public const string NameReference = "nameReference";
		}
		public static class Images
		{
			public const string ButtonLeft = "ButtonLeft";
			public const string ButtonBackground = "ButtonBackground";
			public const string ButtonRight = "ButtonRight";
			public const string Prompt = "Prompt";
        }
		/// <summary>
		/// Each page kind has a plain key and a matching Reference key. The same
		/// plain-plus-Reference pairing appears in GXCategory and TemplateWebPanel.
		/// </summary>
		public static class MasterPages
		{
			public const string WebPanel = "WebPanel";
			public const string WebPanelReference = "WebPanelReference";
			public const string Popup = "Popup";
			public const string PopupReference = "PopupReference";
		}
		public static class PagingButton
		{
			public const string Caption = "Caption";
			public const string Image = "Image";
			public const string DisabledImage = "DisabledImage";
		}
		public static class Parameter
		{
			public const string Name = "Name";
		}
		/// <summary>
		/// The class keeps the spelling Prefixs, and SettingsChildren.Config.Prefixs holds the same
		/// text.
		/// </summary>
		public static class Prefixs
		{
			public const string NamingConvention = "NamingConvention";
			public const string WebPanel = "WebPanel";
			public const string Component = "Component";
			public const string Popup = "Popup";
		}
		public static class Security
		{
			public const string Enabled = "Enabled";
			public const string Check = "Check";
			public const string NotAuthorized = "NotAuthorized";
		}
		public static class Template
		{
			public const string Folder = "Folder";
			public const string InsertModeAt = "InsertModeAt";
			public const string AutoLinkAttributes = "AutoLinkAttributes";
			public const string UpdateTransaction = "UpdateTransaction";
			public const string SelectionIsMain = "SelectionIsMain";
			public const string ViewDescription = "ViewDescription";
			public const string TabsForParallelTransactions = "TabsForParallelTransactions";
			public const string AfterInsert = "AfterInsert";
			public const string AfterUpdate = "AfterUpdate";
			public const string AfterDelete = "AfterDelete";
			public const string GenerateInstanceReference = "GenerateInstanceReference";
		}
		public static class TemplateWebPanel
		{
			public const string Name = "Name";
			public const string NameReference = "NameReference";
		}
		public static class TemplatesGroup
		{
			public const string Name = "Name";
		}
		/// <summary>
		/// Several keys come in plain and Tab-prefixed pairs: DataCategoryText and
		/// TabDataCategoryText, Group and TabGroup, GroupWithoutCaption and TabGroupWithoutCaption,
		/// ComboActionsLabel and TabComboActionsLabel, and ComboActions and TabComboActions. Adding
		/// or renaming one of a pair leaves its partner unchanged.
		/// </summary>
		public static class ThemeClasses
		{
			public const string Button = "Button";
			public const string BigButtonLength = "BigButtonLength";
			public const string BigButton = "BigButton";
			public const string ButtonsTable = "ButtonsTable";
			public const string ButtonsCell = "ButtonsCell";
			public const string Image = "Image";
			public const string ViewTable = "ViewTable";
			public const string MaximizedTable = "MaximizedTable";
			public const string Separator = "Separator";
			public const string PgmName = "PgmName";
			public const string DataFormCellCategory = "DataFormCellCategory";
			public const string DataCategoryText = "DataCategoryText";
			public const string TabDataCategoryText = "TabDataCategoryText";
			public const string DataFormCellLabel = "DataFormCellLabel";
			public const string DataFormCellAttribute = "DataFormCellAttribute";
			public const string Rectangle = "Rectangle";
			public const string Group = "Group";
			public const string GroupWithoutCaption = "GroupWithoutCaption";
			public const string TabGroup = "TabGroup";
			public const string TabGroupWithoutCaption = "TabGroupWithoutCaption";
			public const string ComboActionsLabel = "ComboActionsLabel";
			public const string TabComboActionsLabel = "TabComboActionsLabel";
			public const string ComboActions = "ComboActions";
			public const string TabComboActions = "TabComboActions";
		}
	}
}
