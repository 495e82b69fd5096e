/*
 * Type names for instance elements, the values compared against an element's Type.
 * ConfirmResponseElement and DocumentationContentElement compare against ConfirmResponse and
 * DocumentationContent as literals, and EditorHelper does the same for Variables and Action, so
 * these must stay in step.
 */
using System;
using Artech.Common;

namespace SyriVia.Patterns.PXFlowController
{
	public static class InstanceElements
	{

		/// <summary>
		/// Type names start with a capital letter, unlike the lowercase child names in
		/// InstanceChildren.
		/// </summary>
		public const string Instance = "Instance";
		public const string Level = "Level";
		public const string BlocksLevels = "BlocksLevels";
		public const string BlocksLevel = "BlocksLevel";
		public const string LinesBlock = "LinesBlock";
		public const string MainCode = "MainCode";
		public const string IterationCode = "IterationCode";
		public const string Actions = "Actions";
		public const string Action = "Action";
		public const string Parameters = "Parameters";
		public const string Parameter = "Parameter";
		public const string Codes = "Codes";
		public const string Code = "Code";
		public const string Documentation = "Documentation";
		public const string Variables = "Variables";
		public const string Variable = "Variable";
		public const string Confirms = "Confirms";
		public const string Confirm = "Confirm";
		public const string ConfirmResponses = "ConfirmResponses";
		public const string ConfirmResponse = "ConfirmResponse";
		public const string DocumentationContent = "DocumentationContent";
		
	}
}
