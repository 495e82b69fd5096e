// Stand-in for the host IDE's API: the type ids of the KB's object types.
using System;

namespace Artech.Genexus.Common
{
	public static class ObjClass
	{
		public static readonly Guid Transaction = typeof(Objects.Transaction).GUID;
		public static readonly Guid WebPanel = typeof(Objects.WebPanel).GUID;
		public static readonly Guid WorkPanel = typeof(Objects.WorkPanel).GUID;
		public static readonly Guid Procedure = typeof(Objects.Procedure).GUID;
		public static readonly Guid Attribute = typeof(Objects.Attribute).GUID;
		public static readonly Guid Domain = typeof(Objects.Domain).GUID;
		public static readonly Guid Image = typeof(Objects.Image).GUID;
		public static readonly Guid Table = typeof(Objects.Table).GUID;
	}
}
