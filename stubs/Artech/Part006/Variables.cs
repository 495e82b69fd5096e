// Stand-in for the host IDE's API: variable names are written with a leading '&'.
namespace Artech.Genexus.Common.Helpers
{
	public static partial class Variables
	{
		public static bool IsVariableName(string name) => name != null && name.StartsWith("&");
		/// <summary>The name as a variable: "CustomerId" gives "&amp;CustomerId"; a variable name is kept.</summary>
		public static string VariableName(string name) => IsVariableName(name) ? name : "&" + name;
	}
}
