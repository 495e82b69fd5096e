// Stand-in for the host IDE's API: a reference to a KB object by its type and qualified name, kept as "Type:Name", and read
// as well from the form the host saves in instance files, "<type-guid>-Name" (the form the version adapters write).
using System;
using System.Linq;
using Artech.Common.Helpers.Strings;

namespace Artech.Architecture.Common.Objects
{
	public partial class KBObjectReference
	{
		/// <summary>A reference to no object.</summary>
		public KBObjectReference() : this("", "") { }
		public KBObjectReference(KBObject obj) { TypeName = obj.GetType().Name; Name = obj.QualifiedName.ToString(); }
		public KBObjectReference(string typeName, string name) { TypeName = typeName; Name = name; }
		/// <summary>A reference to the object with this key in the model the IDE has open.</summary>
		public KBObjectReference(EntityKey key) : this(Artech.Architecture.UI.Framework.Services.UIServices.KB.CurrentModel.Objects.Get(key)) { }
		public string TypeName { get; }
		public string Name { get; }
		public string KeyString => TypeName + ":" + Name;

		public static KBObjectReference Parse(string s)
		{
			if (string.IsNullOrEmpty(s)) return null;
			var i = s.IndexOf(':');
			return i < 0 ? FromTypeGuid(s) ?? new KBObjectReference("", s) : new KBObjectReference(s.Substring(0, i), s.Substring(i + 1));
		}

		/// <summary>"&lt;type-guid&gt;-Name" as a reference to the object of that type; null for any other text.</summary>
		static KBObjectReference FromTypeGuid(string s) =>
			GuidString.TryParseGuidPrefix(s, out var type, out var name) && s[36] == '-' && name.Length > 0 ? new KBObjectReference(LoadedTypes.FindObjectType(type)?.Name ?? "", name) : null;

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

	/// <summary>A reference from one object to another, known by the object it comes from.</summary>
	public partial class EntityReference
	{
		public EntityReference(EntityKey from) { From = from; }
		public EntityKey From { get; }
	}
}
