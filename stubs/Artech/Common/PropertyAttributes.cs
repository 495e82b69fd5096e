// Stand-in for the host IDE's API: how an object and its properties show in the host's property views and documentation:
// an object the properties window shows (its type, description and read-only flag), how a property shows, and the
// attributes that describe public members for the IDE's documentation.
using System;

namespace Artech.Common.Properties
{
	public interface IDescriptive
	{
		string Description { get; }
		string Type { get; }
		bool IsReadOnly { get; }
	}

	[AttributeUsage(AttributeTargets.Property)]
	public partial class ViewAttribute : Attribute
	{
		public bool Visible { get; set; } = true;
	}

	[Flags]
	public enum BusinessPublicAPIScope { None = 0, File = 1, PublicApi = 2 }

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class BusinessPublicAPIDescriptionAttribute : Attribute
	{
		public BusinessPublicAPIDescriptionAttribute(string resourceName) { }
		public BusinessPublicAPIScope Scope { get; set; }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class LocalizableDescriptionAttribute : Attribute
	{
		public LocalizableDescriptionAttribute(string resourceName) { }
	}
}
