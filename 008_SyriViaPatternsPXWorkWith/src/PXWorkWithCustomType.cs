/*
 * Names custom types as const strings whose values match their identifiers, grouped by blank lines
 * into related sets. Some values, such as "Action", "Variable" and "Section", equal
 * InstanceElements constants exactly. The string alone therefore does not show which set it came
 * from.
 */
using System;
using Artech.Architecture.Common.Objects;

namespace SyriVia.Patterns.PXWorkWith
{
	public static class PXWorkWithCustomType
	{
		#region Custom types
		
		public const string TemplateGroup       = "TemplateGroup";
		public const string MasterPage          = "MasterPage";
		public const string Theme               = "Theme";
		public const string Platform            = "Platform";
		
		public const string ThemeClass          = "ThemeClass";
		public const string RectangleType       = "RectangleType";
		public const string ControlInfoType     = "ControlInfoType";
		
		public const string VariableCollection  = "VariableCollection";
		public const string GridCustomRender   = "GridCustomRender";
		
		public const string SDT                 = "SDT";
		public const string Variable            = "Variable";
		public const string VariableCollectionElementField = "VariableCollectionElementField";
		public const string CodeType            = "CodeType";
		
		public const string Action              = "Action";
		public const string ActionControlType   = "ActionControlType";
		public const string DefinedImages		= "DefinedImages";
		public const string ActionCallType      = "ActionCallType";
		
		public const string Subroutine          = "Subroutine";

		public const string Section             = "Section";

		#endregion
	}
}
