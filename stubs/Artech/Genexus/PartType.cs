// Stand-in for the host IDE's API: the type ids of the parts of an object.
using System;

namespace Artech.Genexus.Common
{
	public static class PartType
	{
		public static readonly Guid Events = typeof(Parts.EventsPart).GUID;
	}
}
