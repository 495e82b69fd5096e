// Stand-in for the host IDE's API: the base of every knowledge base object.
using System;
using Artech.Common.Properties;
using System.Collections.Generic;
using System.Linq;
using Artech.Architecture.Common.Descriptors;
using Artech.Udm.Framework;
using Artech.Udm.Framework.References;

namespace Artech.Architecture.Common.Objects
{
	public partial struct EntityKey
	{
		public EntityKey(Guid type, int id) { Type = type; Id = id; }
		public Guid Type { get; }
		public int Id { get; }
		public override string ToString() => Type + ":" + Id;
		public static bool operator ==(EntityKey a, EntityKey b) => a.Type == b.Type && a.Id == b.Id;
		public static bool operator !=(EntityKey a, EntityKey b) => !(a == b);
	}
}

namespace Artech.Udm.Framework
{
	using Artech.Architecture.Common.Objects;

	public partial class Entity : PropertiesObject
	{
		public enum Modification { Update }

		static int s_NextId;
		public Entity() { Id = ++s_NextId; }
		public int Id { get; set; }
		public virtual Guid Type => GetType().GUID;
		public EntityKey Key => new EntityKey(Type, Id);
		public KBModel Model { get; set; }
		public virtual string Name { get; set; } = "";
		public virtual string Description { get; set; } = "";
	}
}

namespace Artech.Architecture.Common.Objects
{
	/// <summary>An object of the knowledge base with its parts.</summary>
	public partial class KBObject : Entity
	{
		public KBObject() { Parts = new KBObjectParts(this); }
		public KBObject(KBModel model) : this() { Model = model; }
		/// <summary>The object's type is the Guid of its class; its parts are those of its KBObjectComposition, created with it.</summary>
		public KBObject(KBModel model, Guid type) : this(model)
		{
			var composition = (KBObjectCompositionAttribute)System.Attribute.GetCustomAttribute(GetType(), typeof(KBObjectCompositionAttribute));
			foreach (var partType in composition?.Parts ?? new Type[0])
				Parts.Add((KBObjectPart)Activator.CreateInstance(partType, this));
		}
		public KBObjectParts Parts { get; }
		public KBObject Parent { get; set; }
		public Module Module { get; set; }
		public QualifiedName QualifiedName => new QualifiedName(Module != null && Module.Name != "Root Module" ? Module.Name : "", Name);
		public Guid Guid { get; set; } = Guid.NewGuid();
		public bool Dirty { get; set; }
		public virtual bool IsComponent => false;

		/// <summary>The categories the object is put in.</summary>
		readonly List<Entity> m_Categories = new List<Entity>();
		public IEnumerable<Entity> Categories => m_Categories.ToArray();
		public void AddCategory(KBCategory category) { if (category != null && !m_Categories.Contains(category)) m_Categories.Add(category); }
		public void RemoveCategory(Entity category) => m_Categories.Remove(category);

		/// <summary>The objects whose parent is this one refer to it.</summary>
		public IEnumerable<EntityReference> GetReferencesTo() => Model.Objects.GetAll().Where(o => o.Parent == this).Select(o => new EntityReference(o.Key)).ToList();

		public virtual void Save() { if (Model != null) Model.Objects.Add(this); Dirty = false; }
		public virtual void Delete() { Model?.Objects.Remove(this); }

		public static KBObject Get(KBModel model, EntityKey key) => model.Objects.Get(key);
		public static KBObject Get(KBModel model, Guid type, QualifiedName name) => model.Objects.Get(type, name);
		public static T Get<T>(KBModel model, string name) where T : KBObject => model.Objects.GetAll<T>().FirstOrDefault(o => string.Equals(o.Name, name, StringComparison.OrdinalIgnoreCase));
		public static KBObject Create(KBModel model, Guid type)
		{
			var t = LoadedTypes.Find(type, c => typeof(KBObject).IsAssignableFrom(c) && !c.IsAbstract) ?? throw new ArgumentException("Unknown object type " + type);
			return (KBObject)Activator.CreateInstance(t, model);
		}
		public override string ToString() => Name;
	}

	public partial class KBObjectParts : IEnumerable<KBObjectPart>
	{
		readonly KBObject m_Owner;
		readonly List<KBObjectPart> m_Parts = new List<KBObjectPart>();
		public KBObjectParts(KBObject owner) { m_Owner = owner; }
		public void Add(KBObjectPart part) { part.KBObject = m_Owner; m_Parts.Add(part); }
		public T Get<T>() where T : KBObjectPart => m_Parts.OfType<T>().FirstOrDefault();
		public KBObjectPart Get(Guid type) => m_Parts.FirstOrDefault(p => p.Type == type);
		public KBObjectPart this[Guid type] => Get(type);
		public IEnumerator<KBObjectPart> GetEnumerator() => m_Parts.GetEnumerator();
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
	}

	/// <summary>
	/// A part of an object (source, rules, events...); a part is created for its object with its type's Guid, and keeps its data
	/// serialized as bytes: the KB stores what the part's SerializeData gives, and the part reads it back through its
	/// DeserializeData when it is first used (EnsureDeserialization).
	/// </summary>
	public partial class KBObjectPart : PropertiesObject
	{
		public KBObjectPart() { }
		public KBObjectPart(KBObject obj) { KBObject = obj; }
		public KBObjectPart(Guid type, KBObject obj) : this(obj) { }
		public KBObject KBObject { get; set; }
		public virtual Guid Type => GetType().GUID;
		public virtual string Name { get; set; }
		public KBModel Model => KBObject?.Model;

		/// <summary>The stored data the part has not read yet.</summary>
		byte[] m_StoredData;
		/// <summary>The part's data as the KB stores it; setting it stores data for the part to read when it is first used.</summary>
		public byte[] Data { get => m_StoredData ?? SerializeData(); set => m_StoredData = value; }
		public virtual void EnsureDeserialization()
		{
			if (m_StoredData == null) return;
			var data = m_StoredData;
			m_StoredData = null;
			DeserializeData(data);
		}
		/// <summary>A part changed in memory holds its own data: the stored data it had not read is dropped.</summary>
		public void SetModeModified() { m_StoredData = null; if (KBObject != null) KBObject.Dirty = true; }
		public void SetModeModified(Entity.Modification mode) => SetModeModified();
		protected virtual byte[] SerializeData() => new byte[0];
		protected virtual void DeserializeData(byte[] data) { }
	}

	/// <summary>A part of an object of type T.</summary>
	public abstract partial class KBPart<T> : KBObjectPart where T : KBObject { }

	public partial class Module : KBObject
	{
		public Module(KBModel model) : base(model) { }
		public static Module Get(KBModel model, string name) => model.Objects.GetAll<Module>().FirstOrDefault(m => m.Name == name);
	}

	public partial class Folder : KBObject
	{
		public Folder(KBModel model) : base(model) { }
		public static Folder Get(KBModel model, QualifiedName name) => Get<Folder>(model, name.ObjectName);
	}

	/// <summary>A category of the knowledge base, which objects are put in; found by name, with the categories under it (their Parent).</summary>
	public partial class KBCategory : KBObject
	{
		public KBCategory(KBModel model) : base(model) { }
		public static KBCategory Get(KBModel model, string name) => model.Objects.GetAll<KBCategory>().FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
		public IEnumerable<KBCategory> SubCategories => Model.Objects.GetAll<KBCategory>().Where(c => c.Parent == this);
	}

	public partial class QualifiedName
	{
		public QualifiedName(string name) { var i = name?.LastIndexOf('.') ?? -1; ModuleName = i < 0 ? "" : name.Substring(0, i); ObjectName = i < 0 ? name : name.Substring(i + 1); }
		public QualifiedName(string module, string name) { ModuleName = module ?? ""; ObjectName = name; }
		public string ModuleName { get; }
		public string ObjectName { get; }
		/// <summary>Whether this names the object: its qualified name, or its name alone when this gives no module.</summary>
		internal bool Names(KBObject obj) => obj.QualifiedName.Equals(this) || (string.IsNullOrEmpty(ModuleName) && string.Equals(obj.Name, ObjectName, StringComparison.OrdinalIgnoreCase));
		public override string ToString() => string.IsNullOrEmpty(ModuleName) ? ObjectName : ModuleName + "." + ObjectName;
		public override bool Equals(object obj) => obj is QualifiedName q && string.Equals(q.ToString(), ToString(), StringComparison.OrdinalIgnoreCase);
		public override int GetHashCode() => ToString().ToLowerInvariant().GetHashCode();
	}
}
