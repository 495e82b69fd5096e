// Stand-in for the host IDE's API: the descriptors of the object types the packages register.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Artech.Architecture.Common.Objects;

namespace Artech.Architecture.Common.Descriptors
{
	public partial class KBObjectDescriptor
	{
		public KBObjectDescriptor(Guid id, string name, Type type) { Id = id; Name = name; }
		public Guid Id { get; }
		public string Name { get; }
		public Icon Icon { get; set; }
	}
}

namespace Artech.Architecture.Common.Packages
{
	using Artech.Architecture.Common.Descriptors;

	public partial class PackageManager
	{
		public static PackageManager Manager { get; } = new PackageManager();
		readonly List<KBObjectDescriptor> m_Descriptors = new List<KBObjectDescriptor>();

		public KBObjectDescriptor GetKBObjectDescriptor(Guid type)
		{
			var d = m_Descriptors.FirstOrDefault(x => x.Id == type);
			if (d != null) return d;
			var t = LoadedTypes.FindObjectType(type);
			if (t == null) return null;
			d = new KBObjectDescriptor(type, t.Name, t);
			m_Descriptors.Add(d);
			return d;
		}
		public void Register(KBObjectDescriptor descriptor) => m_Descriptors.Add(descriptor);
	}
}
