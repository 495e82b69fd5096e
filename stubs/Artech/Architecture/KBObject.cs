// Stand-in for the host IDE's API: the base of every knowledge base object.
using System;
using Artech.Common.Properties;
using System.Collections.Generic;
using System.Linq;

namespace Artech.Architecture.Common.Objects
{
	public partial struct EntityKey
	{
		public EntityKey(Guid type, int id) { Type = type; Id = id; }
		public Guid Type { get; }
		public int Id { get; }
		public override string ToString() => Type + ":" + Id;
	}

	public partial class Entity : PropertiesObject
	{
		static int s_NextId;
		public Entity() { Id = ++s_NextId; }
		public int Id { get; set; }
		public virtual Guid Type => GetType().GUID;
		public EntityKey Key => new EntityKey(Type, Id);
		public KBModel Model { get; set; }
		public virtual string Name { get; set; } = "";
		public virtual string Description { get; set; } = "";
	}

	/// <summary>An object of the knowledge base with its parts.</summary>
	public partial class KBObject : Entity
	{
		public KBObject() { Parts = new KBObjectParts(this); }
		public KBObject(KBModel model) : this() { Model = model; }
		public KBObjectParts Parts { get; }
		public KBObject Parent { get; set; }
		public Module Module { get; set; }
		public QualifiedName QualifiedName => new QualifiedName(Module != null && Module.Name != "Root Module" ? Module.Name : "", Name);
		public virtual string TypeDescriptor => GetType().Name;
		public Guid Guid { get; set; } = Guid.NewGuid();
		public bool Dirty { get; set; }
		public virtual bool IsComponent => false;
		public bool IsGeneratedByPattern => GetPropertyValue<object>("Pattern") != null;

		public virtual void Save() { if (Model != null) Model.Objects.Add(this); Dirty = false; }
		public void EnsureSave() => Save();
		public virtual void Delete() { Model?.Objects.Remove(this); }

		public static KBObject Get(KBModel model, EntityKey key) => model.Objects.Get(key);
		public static KBObject Get(KBModel model, Guid type, QualifiedName name) => model.Objects.Get(type, name);
		public static T Get<T>(KBModel model, string name) where T : KBObject => model.Objects.GetAll<T>().FirstOrDefault(o => string.Equals(o.Name, name, StringComparison.OrdinalIgnoreCase));
		public static IEnumerable<KBObject> GetAll(KBModel model) => model.Objects.GetAll();
		public static KBObject Create(KBModel model, Guid type)
		{
			foreach (var t in typeof(KBObject).Assembly.GetTypes().Concat(AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch { return new Type[0]; } })))
				if (typeof(KBObject).IsAssignableFrom(t) && !t.IsAbstract && t.GUID == type)
					return (KBObject)Activator.CreateInstance(t, model);
			throw new ArgumentException("Unknown object type " + type);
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
		public IEnumerator<KBObjectPart> GetEnumerator() => m_Parts.GetEnumerator();
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
	}

	/// <summary>A part of an object (source, rules, events...).</summary>
	public partial class KBObjectPart : PropertiesObject
	{
		public KBObjectPart() { }
		public KBObjectPart(KBObject obj) { KBObject = obj; }
		public KBObject KBObject { get; set; }
		public virtual Guid Type => GetType().GUID;
		public KBModel Model => KBObject?.Model;
		public virtual void EnsureDeserialization() { }
		public void SetModeModified() { if (KBObject != null) KBObject.Dirty = true; }
	}

	public partial class Module : KBObject
	{
		public Module() { }
		public Module(KBModel model) : base(model) { }
		public static Module Get(KBModel model, string name) => model.Objects.GetAll<Module>().FirstOrDefault(m => m.Name == name);
	}

	public partial class Folder : KBObject
	{
		public Folder() { }
		public Folder(KBModel model) : base(model) { }
		public static Folder Get(KBModel model, string name) => Get<Folder>(model, name);
		public static Folder Get(KBModel model, QualifiedName name) => Get<Folder>(model, name.ObjectName);
	}

	public partial class QualifiedName
	{
		public QualifiedName(string name) { var i = name?.LastIndexOf('.') ?? -1; ModuleName = i < 0 ? "" : name.Substring(0, i); ObjectName = i < 0 ? name : name.Substring(i + 1); }
		public QualifiedName(string module, string name) { ModuleName = module ?? ""; ObjectName = name; }
		public string ModuleName { get; }
		public string ObjectName { get; }
		public override string ToString() => string.IsNullOrEmpty(ModuleName) ? ObjectName : ModuleName + "." + ObjectName;
		public override bool Equals(object obj) => obj is QualifiedName q && string.Equals(q.ToString(), ToString(), StringComparison.OrdinalIgnoreCase);
		public override int GetHashCode() => ToString().ToLowerInvariant().GetHashCode();
	}
}
