using System;

namespace SyriVia.Patterns.PXWorkWith.Attributes
{
	/// <summary>
	/// Describes the XML attribute an element property is kept in: its name and description, whether it may be left
	/// out, where it belongs and its default value.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class XmlElementMetadataAttribute : Attribute
	{
		public string Name { get; set; }
		public string Description { get; set; }
		public XmlElementMetadataUsage Usage { get; set; }
		public XmlElementMetadataType Type { get; set; }
		public string DefaultValue { get; set; }
	}

	/// <summary>Whether the attribute may be left out.</summary>
	public enum XmlElementMetadataUsage
	{
		Optional,
	}

	/// <summary>Where the attribute belongs.</summary>
	public enum XmlElementMetadataType
	{
		Config,
	}
}
