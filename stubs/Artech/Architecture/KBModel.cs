// Stand-in for the host IDE's API: a knowledge base model held in memory.
using System;
using Artech.Common.Properties;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace Artech.Architecture.Common.Objects
{
	public partial class KnowledgeBase
	{
		public string Location { get; set; } = "";
		public string Name { get; set; } = "KB";
	}

	/// <summary>The objects of a knowledge base, kept by type and name.</summary>
	public partial class KBModel : PropertiesObject
	{
		public KBModel() { KB = new KnowledgeBase(); Objects = new KBObjectCollection(this); }
		public KnowledgeBase KB { get; set; }
		public KBObjectCollection Objects { get; }
		public Module RootModule
		{
			get
			{
				var root = Objects.GetAll().OfType<Module>().FirstOrDefault(m => m.Module == null && m.Name == "Root Module");
				if (root == null) { root = new Module(this) { Name = "Root Module" }; Objects.Add(root); }
				return root;
			}
		}
		public Folder RootFolder
		{
			get
			{
				var root = Objects.GetAll().OfType<Folder>().FirstOrDefault(f => f.Parent == null && f.Name == "Root Folder");
				if (root == null) { root = new Folder(this) { Name = "Root Folder" }; Objects.Add(root); }
				return root;
			}
		}
		public IEnumerable<KBObject> GetEntitiesByType(Guid type) => Objects.GetAll().Where(o => o.Type == type);
	}

	public partial class KBObjectCollection
	{
		readonly KBModel m_Model;
		readonly List<KBObject> m_Objects = new List<KBObject>();
		public KBObjectCollection(KBModel model) { m_Model = model; }
		public void Add(KBObject obj) { obj.Model = m_Model; if (!m_Objects.Contains(obj)) m_Objects.Add(obj); }
		public void Remove(KBObject obj) => m_Objects.Remove(obj);
		public IEnumerable<KBObject> GetAll() => m_Objects.ToList();
		public IEnumerable<KBObject> GetAll(string name) => GetByName(name);
		public IEnumerable<T> GetAll<T>() where T : KBObject => m_Objects.OfType<T>().ToList();
		public KBObject Get(Guid type, QualifiedName name) => m_Objects.FirstOrDefault(o => o.Type == type && o.Name.Equals(name?.ObjectName, StringComparison.OrdinalIgnoreCase));
		public KBObject Get(EntityKey key) => m_Objects.FirstOrDefault(o => o.Key.Equals(key));
		public IEnumerable<KBObject> GetByName(string name) => m_Objects.Where(o => string.Equals(o.Name, name, StringComparison.OrdinalIgnoreCase)).ToList();
		public IEnumerable<KBObject> GetChildren(KBObject parent) => m_Objects.Where(o => o.Parent == parent).ToList();
	}

	/// <summary>The working environment of the KB: one model, design and target alike.</summary>
	public partial class KBEnvironment
	{
		public KBEnvironment(KBModel model) { DesignModel = TargetModel = model; }
		public KBModel DesignModel { get; }
		public KBModel TargetModel { get; }
		/// <summary>The environment is named after the KB file.</summary>
		public string Name => string.IsNullOrEmpty(TargetModel.KB.Location) ? TargetModel.KB.Name : Path.GetFileNameWithoutExtension(TargetModel.KB.Location);
	}
}
