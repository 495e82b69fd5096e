/*
 * Defines flat string constants in which each value is exactly its member name in PascalCase, for
 * example Level = "Level" and ConditionalCalls = "ConditionalCalls". Most have a lower-camel-case
 * counterpart among the InstanceChildren values, but the two files are typed separately. Changing
 * a value here therefore does not change the matching InstanceChildren string, and, because these
 * are const, other assemblies see the change only after a rebuild.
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
	public static class InstanceElements
	{
		/// <summary>
		/// Instance and Level share their text with the nested class names
		/// InstanceChildren.Instance and InstanceChildren.Level, but they are separate constants.
		/// </summary>
		public const string Instance		= "Instance";
		public const string Level			= "Level";

		public const string Layouts			= "Layouts";
		public const string Layout			= "Layout";

		public const string Attributes		= "Attributes";
		public const string Tabs			= "Tabs";
		public const string Tab				= "Tab";
		
		public const string Calls			= "Calls";
		public const string Call			= "Call";
		
		public const string Conditions		= "Conditions";
		public const string Condition		= "Condition";

		public const string Attribute		= "Attribute";

		public const string Parameter		= "Parameter";
		public const string Parameters		= "Parameters";

		public const string Variable		= "Variable";
		public const string VariableReference=		"VariableReference";
		public const string Variables		= "Variables";

		public const string Row				= "Row";
		
		public const string ConditionalCall	= "ConditionalCall";
		public const string ConditionalCalls= "ConditionalCalls";
		
		public const string Actions			= "Actions";
		public const string Action			= "Action";
		public const string ActionReference	=		"ActionReference";
		
		public const string ConditionalImages=	"ConditionalImages";
		public const string ConditionalImage=	"ConditionalImage";
		
		public const string ComboActions	=	"ComboActions";
		public const string ComboAction		=	"ComboAction";

		public const string ControlInfoValues=	"ControlInfoValues";
		public const string ControlInfoValue=	"ControlInfoValue";

		public const string ControlInfo		=	"ControlInfo";
		public const string Prompt			=	"Prompt";

		public const string Grid			=	"Grid";
		public const string Filter			=	"Filter";
		public const string FilterCondition	=	"FilterCondition";

		public const string Hidden			=	"Hidden";

		public const string Columns			=	"Columns";
		public const string Column			=	"Column";

		public const string Label			=	"Label";

		public const string Help			=	"Help";
		public const string HelpContent		=	"HelpContent";
		public const string HelpParagraph	=	"HelpParagraph";

		public const string InOutParameter	=	"InOutParameter";
		public const string InOutParameters	=	"InOutParameters";

		public const string Link			=	"Link";

		public const string Rectangle		=	"Rectangle";

		public const string PromptConditionalCall=	"PromptConditionalCall";
		public const string PromptConditionalCalls=	"PromptConditionalCalls";

		public const string Codes			=	"Codes";
		public const string Code			=	"Code";

		public const string Order			=	"Order";
		public const string OrderAttribute	=	"OrderAttribute";

		public const string Documentation	=	"Documentation";
		/// <summary>
		/// DocumentationContent has no lower-camel counterpart in InstanceChildren, where the
		/// Documentation class names its only child "content".
		/// </summary>
		public const string DocumentationContent	=	"DocumentationContent";

		public const string Confirms		=	"Confirms";
		public const string Confirm			=	"Confirm";
		public const string ConfirmResponses=	"ConfirmResponses";
		public const string ConfirmResponse	=	"ConfirmResponse";

		/// <summary>
		/// These keep the "GX" prefix, while InstanceChildren.Instance.Categories and
		/// InstanceChildren.Level.Categories use the plain "categories".
		/// </summary>
		public const string GXCategories		=	"GXCategories";
		public const string GXCategory		=	"GXCategory";
		 
		public const string UserControl		= "UserControl";
	}
}
