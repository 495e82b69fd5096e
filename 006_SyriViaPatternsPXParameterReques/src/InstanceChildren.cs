/*
 * Holds, in nested static classes, string constants whose values are lower-camel-case names such
 * as "conditionalCalls" or "actionReference", with each class gathering the names listed under one
 * heading. The same text recurs across classes: "documentation" is in 50 of the 54 classes, and
 * "parameters", "help" and "action" appear in several. Many values are lower-camel counterparts of
 * InstanceElements constants, for example "conditionalCalls" against "ConditionalCalls", but
 * nothing links the two files, so a value changed in one stays unchanged in the other. Every
 * member is const, so C# copies each value into every place that uses it, and another assembly
 * keeps the old text until it is rebuilt.
 */
using System;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;
using Artech.Common.Framework;
using System.Xml.XPath;
using SyriVia.Patterns.PXTools;

namespace SyriVia.Patterns.PXParameterRequest
{
	/// <summary>
	/// The outer class only groups the nested classes. Being static, it cannot be instantiated, and
	/// a value is reached through both names, so InstanceChildren.Level.Calls yields "calls".
	/// </summary>
	public static class InstanceChildren
	{
		/// <summary>
		/// Instance lists three names; "categories" and "documentation" also appear in Level with
		/// identical text. Const string equality compares contents, so Instance.Categories ==
		/// Level.Categories is true.
		/// </summary>
		public static class Instance
		{
			public const string Level			=	"level";
			public const string Categories		=	"categories";
			public const string Documentation	=	"documentation";
		}

		/// <summary>
		/// Level has the longest list in this file, fourteen names. It is the only class that
		/// carries "layouts", "codes", "confirms" and "order".
		/// </summary>
		public static class Level
		{
			public const string Parameters		=	"parameters";
			public const string Layouts			=	"layouts";
			public const string Conditions		=	"conditions";
			public const string Calls			=	"calls";
			public const string Filter			=	"filter";
			public const string Hidden			=	"hidden";
			public const string Order			=	"order";
			public const string Codes			=	"codes";
			public const string Actions			=	"actions";
			public const string Confirms		=	"confirms";
			public const string Variables		=	"variables";
			public const string Categories		=	"categories";
			public const string Help			=	"help";
			public const string Documentation	=	"documentation";
		}

		public static class Layouts
		{
			public const string Layout			=	"layout";
			public const string Documentation	=	"documentation";
		}

		public static class Layout
		{
			public const string Attributes		=	"attributes";
			public const string Tabs			=	"tabs";
			public const string Grid			=	"grid";
			public const string Documentation	=	"documentation";
		}

		/// <summary>
		/// Confirm and ConfirmResponse share "parameters" and "documentation"; Confirm adds
		/// "responses" and ConfirmResponse adds "conditionalCalls".
		/// </summary>
		public static class Confirm
		{
			#region Child Elements
			public const string Responses	=	"responses";
			public const string Parameters	=	"parameters";
			public const string Documentation	=	"documentation";
			#endregion
		}

		/// <summary>
		/// Confirms names only "confirm" and, unlike most classes here, has no "documentation"
		/// entry.
		/// </summary>
		public static class Confirms
		{
			public const string Confirm		=	"confirm";
		}

		public static class ConfirmResponses
		{
			public const string Response	=	"response";
			public const string Documentation	=	"documentation";
		}

		public static class ConfirmResponse
		{
			public const string ConditionalCalls=	"conditionalCalls";
			public const string Parameters	=	"parameters";
			public const string Documentation	=	"documentation";
		}

		public static class Tabs
		{
			public const string Tab			=	"tab";
			public const string Documentation	=	"documentation";
		}

		/// <summary>
		/// Tab and Column hold the same ten names, from "row" to "documentation". Row, Rectangle
		/// and Attributes are variations on this set.
		/// </summary>
		public static class Tab
		{
			public const string Row			=	"row";
			public const string Attribute	=	"attribute";
			public const string Variable	=	"variable";
			public const string VariableReference=		"variableReference";
			public const string Columns		=	"columns";
			public const string Label		=	"label";
			public const string Action		=	"action";
			public const string ActionReference="actionReference";
			public const string Rectangle	=	"rectangle";
			public const string Documentation	=	"documentation";
		}

		public static class Calls
		{
			public const string Call		=	"call";
			public const string Documentation	=	"documentation";
		}

		public static class Call
		{
			public const string ConditionalCalls=	"conditionalCalls";
			public const string Parameters	=	"parameters";
			public const string Documentation	=	"documentation";
		}

		public static class ConditionalCalls
		{
			public const string ConditionalCall = "conditionalCall";
			public const string Documentation	=	"documentation";
		}

		public static class ConditionalCall
		{
			public const string Parameters	=	"parameters";
			public const string Documentation	=	"documentation";
		}

		public static class Variables
		{
			public const string Variable	=	"variable";
			public const string Documentation	=	"documentation";
		}

		/// <summary>
		/// Row is the Tab set without "row", "columns" and "rectangle", leaving seven names.
		/// </summary>
		public static class Row
		{
			public const string Attribute	=	"attribute";
			public const string Variable	=	"variable";
			public const string VariableReference=		"variableReference";
			public const string Label		=	"label";
			public const string Action		=	"action";
			public const string ActionReference ="actionReference";
			public const string Documentation	=	"documentation";
		}

		public static class Codes
		{
			public const string Code		=	"code";
			public const string Documentation	=	"documentation";
		}

		/// <summary>
		/// Actions.Action and ComboActions.Action are both "action", so a string match cannot tell
		/// which class supplied it.
		/// </summary>
		public static class Actions
		{
			public const string Action		=	"action";
			public const string ComboActions=		"comboActions";
			public const string Documentation	=	"documentation";
		}

		/// <summary>
		/// Action and ComboAction share four names; only Action has "conditionalImages".
		/// </summary>
		public static class Action
		{
			public const string Parameters	=	"parameters";
			public const string ConditionalCalls=	"conditionalCalls";
			public const string ConditionalImages=	"conditionalImages";
			public const string Help		=	"help";
			public const string Documentation	=	"documentation";
		}

		public static class ConditionalImages
		{
			public const string ConditionalImage	=	"conditionalImage";
			public const string Documentation	=	"documentation";
		}

		/// <summary>
		/// ComboActions lists only "action" and has no "documentation" entry.
		/// </summary>
		public static class ComboActions
		{
			public const string Action		=	"action";
		}
		
		public static class ComboAction
		{
			public const string Parameters	=	"parameters";
			public const string ConditionalCalls=	"conditionalCalls";
			public const string Help		=	"help";
			public const string Documentation	=	"documentation";
		}
		
		public static class ControlInfo
		{
			public const string ControlInfoValues	= "controlInfoValues";
			public const string Documentation	=	"documentation";
		}
		
		public static class ControlInfoValues
		{
			public const string ControlInfoValue	= "controlInfoValue";
			public const string Documentation	=	"documentation";
		}

		public static class ControlInfoValue
		{
			public const string Documentation	=	"documentation";
		}

		public static class Grid
		{
			public const string Attribute	=	"attribute";
			public const string Variable	=	"variable";
			public const string Documentation	=	"documentation";
		}

		public static class Filter
		{
			public const string Condition	=	"condition";
			public const string Documentation	=	"documentation";
		}

		public static class FilterCondition
		{
			public const string Documentation	=	"documentation";
		}

		/// <summary>
		/// Attributes holds the full Tab set plus "userControl", which appears in no other class in
		/// this file.
		/// </summary>
		public static class Attributes
		{
			public const string Row			=	"row";
			public const string Attribute	=	"attribute";
			public const string Variable	=	"variable";
			public const string VariableReference=		"variableReference";
			public const string Columns		=	"columns";
			public const string Label		=	"label";
			public const string Action		=	"action";
			public const string ActionReference=		"actionReference";
			public const string Rectangle	=	"rectangle";
			public const string UserControl =	"userControl";
			public const string Documentation	=	"documentation";
		}

		public static class Columns
		{
			public const string Column		=	"column";
			public const string Documentation	=	"documentation";
		}

		public static class Column
		{
			public const string Row			=	"row";
			public const string Attribute	=	"attribute";
			public const string Variable	=	"variable";
			public const string VariableReference=		"variableReference";
			public const string Label		=	"label";
			public const string Action		=	"action";
			public const string ActionReference=		"actionReference";
			public const string Columns		=	"columns";
			public const string Rectangle	=	"rectangle";
			public const string Documentation	=	"documentation";
		}

		/// <summary>
		/// Attribute, Variable and VariableReference share "controlInfo", "help" and
		/// "documentation". Only Variable adds "prompt", and only VariableReference lacks "link".
		/// </summary>
		public static class Attribute
		{
			public const string Link		=	"link";
			public const string ControlInfo=	"controlInfo";
			public const string Help		=	"help";
			public const string Documentation	=	"documentation";
		}

		public static class Variable
		{
			public const string Link		=	"link";
			public const string ControlInfo=	"controlInfo";
			public const string Prompt		=	"prompt";
			public const string Help		=	"help";
			public const string Documentation	=	"documentation";
		}

		public static class VariableReference
		{
			public const string ControlInfo=	"controlInfo";
			public const string Help		=	"help";
			public const string Documentation	=	"documentation";
		}

		public static class Label
		{
			public const string Link		=	"link";
			public const string Documentation	=	"documentation";
		}

		public static class Help
		{
			public const string Paragraph =	"paragraph";
			public const string Documentation	=	"documentation";
		}

		public static class HelpContent
		{
			public const string Documentation	=	"documentation";
		}

		public static class HelpParagraph
		{
			public const string Content =	"content";
			public const string Documentation	=	"documentation";
		}

		/// <summary>
		/// Hidden lists only "parameter", with no "documentation". That is the same text as
		/// Parameters.Parameter and InOutParameters.Parameter.
		/// </summary>
		public static class Hidden
		{
			public const string Parameter	=	"parameter";
		}

		public static class InOutParameters
		{
			public const string Parameter	=	"parameter";
			public const string Documentation	=	"documentation";
		}

		public static class InOutParameter
		{
			public const string Documentation	=	"documentation";
		}

		public static class Link
		{
			public const string Parameters	=	"parameters";
			public const string Documentation	=	"documentation";
		}

		/// <summary>
		/// Rectangle is the Tab set without "rectangle"; it keeps "row" and "columns", unlike Row.
		/// </summary>
		public static class Rectangle
		{
			public const string Row			=	"row";
			public const string Attribute	=	"attribute";
			public const string Variable	=	"variable";
			public const string VariableReference=		"variableReference";
			public const string Columns		=	"columns";
			public const string Label		=	"label";
			public const string Action		=	"action";
			public const string ActionReference=		"actionReference";
			public const string Documentation	=	"documentation";
		}

		/// <summary>
		/// PromptConditionalCalls uses "conditionalCall", the same text as
		/// ConditionalCalls.ConditionalCall. PromptConditionalCall likewise mirrors
		/// ConditionalCall.
		/// </summary>
		public static class PromptConditionalCalls
		{
			public const string ConditionalCall		=	"conditionalCall";
			public const string Documentation	=	"documentation";
		}

		public static class PromptConditionalCall
		{
			public const string Parameters	=	"parameters";
			public const string Documentation	=	"documentation";
		}

		public static class Prompt
		{
			public const string Parameters			=	"parameters";
			public const string ConditionalCalls	=	"conditionalCalls";
			public const string Documentation		=	"documentation";
		}

		public static class Code
		{
			public const string Documentation	=	"documentation";
		}

		public static class Order
		{
			public const string OrderAttribute	=	"orderAttribute";
			public const string Documentation	=	"documentation";
		}

		public static class OrderAttribute
		{
			public const string Documentation	=	"documentation";
		}

		public static class Parameters
		{
			public const string Parameter	=	"parameter";
			public const string Documentation	=	"documentation";
		}

		/// <summary>
		/// Documentation is the only class whose sole name is "content", and it has no
		/// "documentation" of its own. HelpParagraph.Content has the same text.
		/// </summary>
		public static class Documentation
		{
			public const string Content	=	"content";
		}

		public static class Conditions
		{
			public const string Condition	=	"condition";
			public const string Documentation	=	"documentation";
		}

		public static class Condition
		{
			public const string Documentation	=	"documentation";
		}

		/// <summary>
		/// GXCategories.Category is "category", which matches
		/// SettingsChildren.GXCategories.Category character for character.
		/// </summary>
		public static class GXCategories
		{
			public const string Category	=	"category";
			public const string Documentation	=	"documentation";
		}
	}
}
