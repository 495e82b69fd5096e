/*
 * Lists sixteen string constants whose values equal their member names, such as Theme = "Theme" or
 * SDT = "SDT". Being const, each value is copied into every place that uses it at compile time.
 */
using System;

namespace SyriVia.Patterns.PXParameterRequest
{
	public static class PXParameterRequestCustomType
	{
		public const string TemplateGroup		=	"TemplateGroup";
		public const string MasterPage			=	"MasterPage";
		public const string Theme				=	"Theme";
		public const string Platform			=	"Platform";
		public const string ThemeClass			=	"ThemeClass";
		public const string ActionCallType		=	"ActionCallType";
		public const string Subroutine			=	"Subroutine";
		public const string SDT					=	"SDT";
		/// <summary>
		/// Variable and UserControl have the same text as InstanceElements.Variable and
		/// InstanceElements.UserControl, yet they are independent constants.
		/// </summary>
		public const string Variable			=	"Variable";
		public const string ActionControlType	=	"ActionControlType";

		public const string DefinedImages		=	"DefinedImages";
		public const string Action				=	"Action";
		public const string ControlInfoType		=	"ControlInfoType";
		public const string RectangleType		=	"RectangleType";
		public const string CodeType			=	"CodeType";
		public const string UserControl			=	"UserControl";
		}
}
