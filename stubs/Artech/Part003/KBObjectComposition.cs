// Stand-in for the host IDE's API: an object created with its type's Guid gets the parts its composition names; a part
// is created for its object with its type's Guid, and keeps its data serialized as bytes.
using System;
using System.Linq;
using Artech.Architecture.Common.Descriptors;

namespace Artech.Architecture.Common.Objects
{
	public partial class Entity
	{
		public enum Modification { Update }
	}

	public partial struct EntityKey
	{
		public static bool operator ==(EntityKey a, EntityKey b) => a.Type == b.Type && a.Id == b.Id;
		public static bool operator !=(EntityKey a, EntityKey b) => !(a == b);
	}

	public partial class KBObject
	{
		/// <summary>The object's type is the Guid of its class; its parts are those of its KBObjectComposition.</summary>
		public KBObject(KBModel model, Guid type) : this(model)
		{
			var composition = (KBObjectCompositionAttribute)System.Attribute.GetCustomAttribute(GetType(), typeof(KBObjectCompositionAttribute));
			foreach (var partType in composition?.Parts ?? new Type[0])
				Parts.Add((KBObjectPart)Activator.CreateInstance(partType, this));
		}
	}

	public partial class KBObjectPart
	{
		public KBObjectPart(Guid type, KBObject obj) : this(obj) { }
		public virtual string Name { get; set; }
		public void SetModeModified(Entity.Modification mode) => SetModeModified();
		protected virtual byte[] SerializeData() => new byte[0];
		protected virtual void DeserializeData(byte[] data) { }
	}

	public partial class KBObjectCollection
	{
		public System.Collections.Generic.IEnumerable<KBObject> GetAll(string name) => GetByName(name);
	}
}
