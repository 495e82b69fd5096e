// Stand-in for the host IDE's API: the type ids of the parts of an object.
using System;

namespace Artech.Genexus.Common
{
	public static class PartType
	{
		public static readonly Guid Rules = typeof(Parts.RulesPart).GUID;
		public static readonly Guid Events = typeof(Parts.EventsPart).GUID;
		public static readonly Guid Procedure = typeof(Parts.ProcedurePart).GUID;
		public static readonly Guid Variables = typeof(Parts.VariablesPart).GUID;
		public static readonly Guid WebForm = typeof(Parts.WebFormPart).GUID;
	}
}
