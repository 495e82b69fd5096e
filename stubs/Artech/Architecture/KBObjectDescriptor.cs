// Stand-in for the host IDE's API: the descriptors of the object types the packages register.
using System;
using System.Collections.Generic;
using System.Linq;
using Artech.Architecture.Common.Objects;

namespace Artech.Architecture.Common.Descriptors
{
	public partial class KBObjectDescriptor
	{
		public KBObjectDescriptor(Guid id, string name, Type type) { Id = id; Name = name; ObjectType = type; }
		public Guid Id { get; }
		public string Name { get; }
		public Type ObjectType { get; }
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
			foreach (var t in AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch { return new Type[0]; } }))
				if (typeof(KBObject).IsAssignableFrom(t) && t.GUID == type) { d = new KBObjectDescriptor(type, t.Name, t); m_Descriptors.Add(d); return d; }
			return null;
		}
		public void Register(KBObjectDescriptor descriptor) => m_Descriptors.Add(descriptor);
		public IEnumerable<KBObjectDescriptor> Descriptors => m_Descriptors;
	}
}
