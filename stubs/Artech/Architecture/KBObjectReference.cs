// Stand-in for the host IDE's API: a reference to a KB object by its type and qualified name, kept as "Type:Name".
using System;
using System.Linq;

namespace Artech.Architecture.Common.Objects
{
	public partial class KBObjectReference
	{
		public KBObjectReference(KBObject obj) { TypeName = obj.GetType().Name; Name = obj.QualifiedName.ToString(); }
		public KBObjectReference(string typeName, string name) { TypeName = typeName; Name = name; }
		public string TypeName { get; }
		public string Name { get; }
		public string KeyString => TypeName + ":" + Name;

		public static KBObjectReference Parse(string s)
		{
			if (string.IsNullOrEmpty(s)) return null;
			var i = s.IndexOf(':');
			return i < 0 ? FromTypeGuid(s) ?? new KBObjectReference("", s) : new KBObjectReference(s.Substring(0, i), s.Substring(i + 1));
		}

		public KBObject GetKBObject(KBModel model)
		{
			var name = new QualifiedName(Name);
			return model.Objects.GetAll().FirstOrDefault(o => (TypeName.Length == 0 || o.GetType().Name == TypeName) && o.QualifiedName.Equals(name));
		}
		public string GetName(KBModel model) => GetKBObject(model)?.Name ?? new QualifiedName(Name).ObjectName;
		public override string ToString() => KeyString;
	}
}

namespace Artech.Udm.Framework.References
{
	using Artech.Architecture.Common.Objects;

	/// <summary>A reference from one object to another.</summary>
	public partial class EntityReference
	{
		public EntityReference(EntityKey from, EntityKey to) { From = from; To = to; }
		public EntityKey From { get; }
		public EntityKey To { get; }
	}
}

namespace Artech.Architecture.Common.Objects
{
	using System.Collections.Generic;
	using Artech.Udm.Framework.References;

	public partial class KBObject
	{
		/// <summary>The objects whose parent is this one refer to it.</summary>
		public IEnumerable<EntityReference> GetReferencesTo() => Model.Objects.GetAll().Where(o => o.Parent == this).Select(o => new EntityReference(o.Key, Key)).ToList();
	}
}
