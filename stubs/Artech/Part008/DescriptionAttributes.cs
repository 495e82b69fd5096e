// Stand-in for the host IDE's API: the attributes that describe public members for the IDE's documentation.
using System;

namespace Artech.Common.Properties
{
	[Flags]
	public enum BusinessPublicAPIScope { None = 0, File = 1, PublicApi = 2 }

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class BusinessPublicAPIDescriptionAttribute : Attribute
	{
		public BusinessPublicAPIDescriptionAttribute(string resourceName) { ResourceName = resourceName; }
		public string ResourceName { get; }
		public BusinessPublicAPIScope Scope { get; set; }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class LocalizableDescriptionAttribute : Attribute
	{
		public LocalizableDescriptionAttribute(string resourceName) { ResourceName = resourceName; }
		public string ResourceName { get; }
	}
}
