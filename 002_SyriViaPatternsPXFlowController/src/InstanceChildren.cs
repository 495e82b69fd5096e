/*
 * Child names used when nesting instance elements, with one nested class per parent type listing
 * the names of its children. Together they describe the tree: an instance holds levels, and a
 * level holds parameters, blocks levels, codes, variables and documentation. Lines blocks hold
 * main and iteration code, actions and confirms, and actions and confirms can hold lines blocks of
 * their own.
 */
using System;
using Artech.Common;

namespace SyriVia.Patterns.PXFlowController
{
	public static class InstanceChildren
	{
		public static class Instance
		{
			public const string Level = "level";
		}
		
		public static class Level
		{
			public const string Parameters = "parameters";
			public const string BlocksLevels = "blocksLevels";
			public const string Codes = "codes";
			public const string Variables = "variables";
			/// <summary>
			/// Many parent types list a documentation child with this same text, and
			/// ConfirmResponseElement uses that text as a literal when loading, saving and
			/// resolving paths.
			/// </summary>
			public const string Documentation = "documentation";
		}
		
		public static class BlocksLevels
		{
			public const string BlocksLevel = "blocksLevel";
		}
		
		public static class BlocksLevel
		{
			public const string LinesBlock = "linesBlock";
		}
		
		public static class LinesBlock
		{
			public const string IterationCode = "iterationCode";
			public const string MainCode = "mainCode";
			public const string Actions = "actions";
			public const string Confirms = "confirms";
			public const string Documentation = "documentation";
		}
		
		public static class MainCode
		{
			public const string Documentation = "documentation";
		}
		
		public static class IterationCode
		{
			public const string Documentation = "documentation";
		}
		
		public static class Actions
		{
			public const string Action = "action";
		}
		
		public static class Action
		{
			public const string Parameters = "parameters";
			public const string LinesBlock = "linesBlock";
			public const string Documentation = "documentation";
		}
		
		public static class Parameters 
		{
			public const string Parameter = "parameter";
			public const string Documentation = "documentation";
		}
		
		public static class Parameter
		{
			public const string Documentation = "documentation";
		}
		
		public static class Codes
		{
			public const string Code = "code";
		}
		
		public static class Code
		{
			public const string Documentation = "documentation";
		}
		
		public static class Variables
		{
			public const string Variable = "variable";
		}
		
		public static class Variable
		{
			public const string Documentation = "documentation";
		}
		
		public static class Confirms
		{
			public const string Confirm = "confirm";
		}
		
		public static class Confirm
		{
			public const string Parameters = "parameters";
			public const string Responses = "responses";
			public const string LinesBlock = "linesBlock";
			public const string Documentation = "documentation";
		}
		
		public static class ConfirmResponses
		{
			/// <summary>
			/// A confirm's responses hold response children, whose element type name in
			/// InstanceElements is ConfirmResponse.
			/// </summary>
			public const string Response = "response";
			public const string Documentation = "documentation";
		}
		
		public static class ConfirmResponse
		{
			public const string Documentation = "documentation";
		}
		
		public static class Documentation
		{
			/// <summary>
			/// Entries under any documentation child are named content, the name that SaveTo
			/// creates and GetElement requires.
			/// </summary>
			public const string Content = "content";
		}
		
	}
}
