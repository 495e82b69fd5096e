// Stand-in for the host IDE's API: the attributes that describe an object type and a part type, and a category's
// descriptor. An icon is named "RESOURCES-BASE-NAME, RESOURCE-NAME", read from the package's own resources.
using System;
using System.Drawing;
using System.Reflection;
using System.Resources;

namespace Artech.Architecture.Common.Descriptors
{
	public abstract partial class IconDescriptorAttribute : System.Attribute
	{
		readonly string m_IconName;
		protected IconDescriptorAttribute(string icon) { m_IconName = icon; }

		public Icon GetIcon(Assembly assembly)
		{
			var names = m_IconName.Split(',');
			return (Icon)new ResourceManager(names[0].Trim(), assembly).GetObject(names[1].Trim());
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public partial class KBObjectDescriptorAttribute : IconDescriptorAttribute
	{
		public KBObjectDescriptorAttribute(string id, string name, string description, string icon) : base(icon) { Id = id; Name = name; }
		public string Id { get; }
		public string Name { get; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public partial class KBObjectPartDescriptorAttribute : IconDescriptorAttribute
	{
		public KBObjectPartDescriptorAttribute(string name, string icon) : base(icon) { }
	}

	/// <summary>The parts an object type is made of, created with each object.</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public partial class KBObjectCompositionAttribute : System.Attribute
	{
		public KBObjectCompositionAttribute(bool hasDocumentation, params Type[] parts) { Parts = parts; }
		public Type[] Parts { get; }
	}

	public partial class KBObjectCategoryDescriptor
	{
		public KBObjectCategoryDescriptor(Guid id, string name, Icon icon) { Id = id; Name = name; Icon = icon; }
		public Guid Id { get; }
		public string Name { get; }
		public Icon Icon { get; }
	}
}
