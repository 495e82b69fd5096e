namespace SyriVia.Patterns.PXTools
{
	/// <summary>
	/// Name, description and release stamp of the library, read by the assembly attributes in
	/// VersionInfo.cs.
	/// </summary>
	public static class PackageInfo
	{
		public const string NAME = "PXTools";
		public const string FULL_DESCRIPTION = "SyriVia Patterns PXTools library";
		public const string RELEASE_YEAR = "2011";
		public const string RELEASE_MONTH = "1";
		public const string RELEASE_DAY = "1";
		public const string RELEASE_BUILD_COUNTER = "0";
	}
}
