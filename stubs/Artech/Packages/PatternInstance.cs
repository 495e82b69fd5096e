// Stand-in for the host IDE's API: a pattern instance (and the settings of a pattern) kept as a KB object holding an element tree.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Artech.Architecture.Common.Objects;
using Artech.Packages.Patterns.Definition;
using Artech.Packages.Patterns.Specification;

namespace Artech.Packages.Patterns.Objects
{
	public class InstanceChangedEventArgs : EventArgs
	{
		public InstanceChangedEventArgs(PatternInstance instance) { Instance = instance; }
		public PatternInstance Instance { get; }
	}

	/// <summary>The element tree part of pattern data (an instance's or the settings').</summary>
	public abstract partial class PatternBasePart : KBObjectPart
	{
		protected PatternBasePart(KBObject owner) : base(owner) { }
		public PatternInstanceElement RootElement { get; protected set; }
		public List<PatternInstanceElement> SelectElements(string xpath) => RootElement.SelectElements(xpath.StartsWith("/") ? xpath : "/" + RootElement.Name + "/" + xpath);
	}

	/// <summary>The part that holds the element tree of an instance or of the settings.</summary>
	public partial class PatternInstancePart : PatternBasePart
	{
		public PatternInstancePart(KBObject owner, PatternSpecification specification) : base(owner)
		{
			Specification = specification;
			RootElement = new PatternInstanceElement(this, null, specification?.RootElement ?? "instance");
		}
		public PatternSpecification Specification { get; }
		/// <summary>
		/// The XML form of the element tree: in the settings each attribute of an element is a child element holding its value
		/// (read as /config/Prefixs/NamingConvention); an instance keeps its attributes as XML attributes.
		/// </summary>
		public bool AttributesAsElements { get; set; }
		public PatternInstance Instance => KBObject as PatternInstance;
		public event EventHandler<InstanceChangedEventArgs> InstanceChanged;
		public Action<PatternInstanceElement> ElementInitializer;

		internal event Action Changed;
		internal void OnChanged() { Changed?.Invoke(); if (Instance != null) InstanceChanged?.Invoke(this, new InstanceChangedEventArgs(Instance)); }
		internal void OnInitializeElement(PatternInstanceElement element) => ElementInitializer?.Invoke(element);

		/// <summary>The XML form the host hands out: the settings' holds each declared attribute, its default where none was set.</summary>
		public XmlDocument ToXmlDocument()
		{
			var doc = new XmlDocument();
			doc.AppendChild(RootElement.ToXml(doc, null, true));
			return doc;
		}

		public void LoadXml(XmlDocument doc)
		{
			RootElement = new PatternInstanceElement(this, null, doc.DocumentElement.Name);
			RootElement.FromXml(doc.DocumentElement);
			OnChanged();
		}

		public PatternInstanceElement SelectSingleElement(string xpath) => SelectElements(xpath).FirstOrDefault();
	}

	/// <summary>What instances and settings share: the pattern's definition and the element tree.</summary>
	public abstract partial class PatternBaseData : KBObject
	{
		protected PatternBaseData(KBModel model, PatternDefinition definition, PatternSpecification specification) : base(model)
		{
			Definition = definition;
			PatternPart = new PatternInstancePart(this, specification);
			Parts.Add(PatternPart);
		}
		public PatternDefinition Definition { get; }
		public PatternInstancePart PatternPart { get; }
	}

	/// <summary>A pattern applied to an object of the KB: its element tree and the objects it generated; found by the pattern's id and its name or parent object.</summary>
	public partial class PatternInstance : PatternBaseData
	{
		/// <summary>How instances are opened when they are listed (all ways give the whole instance here).</summary>
		public enum OpenOptions { StructureAllowingDuplicateXpathNodeNames }

		public PatternInstance(KBModel model, PatternDefinition definition) : base(model, definition, definition.InstanceSpecification) { }
		public PatternInstance(KBModel model, Guid patternId) : this(model, PatternEngine.GetPatternDefinition(patternId)) { }
		public override Guid Type => Definition.Id;
		public KBObject KBObject { get => Parent; set => Parent = value; }
		public List<KBObject> GeneratedObjects { get; } = new List<KBObject>();

		public static IEnumerable<PatternInstance> GetInstances(KBModel model, Guid patternId) => model.Objects.GetAll<PatternInstance>().Where(i => i.Definition.Id == patternId).ToList();
		public static IEnumerable<PatternInstance> GetInstances(KBModel model, PatternDefinition definition) => definition == null ? new PatternInstance[0] : GetInstances(model, definition.Id);
		public static IEnumerable<PatternInstance> GetInstances(KBModel model, PatternDefinition definition, OpenOptions options) => GetInstances(model, definition);
		public static PatternInstance Get(KBModel model, Guid patternId, string name) => GetInstances(model, patternId).FirstOrDefault(i => string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase));
		public static PatternInstance Get(KBModel model, Guid patternId, QualifiedName name) => GetInstances(model, patternId).FirstOrDefault(name.Names);
		/// <summary>The instance of the pattern that the object is the parent of.</summary>
		public static PatternInstance Get(KBObject parent, Guid patternId) =>
			parent == null ? null : GetInstances(parent.Model, patternId).FirstOrDefault(i => i.Parent == parent);
	}

	/// <summary>The settings of a pattern in a KB.</summary>
	public partial class PatternSettings : PatternBaseData
	{
		public PatternSettings(KBModel model, PatternDefinition definition) : base(model, definition, definition.SettingsSpecification)
		{
			Name = definition.Name + "Settings";
			PatternPart.AttributesAsElements = true;
			PatternPart.Changed += () => VersionId = ++s_LastVersion;
			if (definition.DefaultSettings != null) PatternPart.LoadXml(definition.DefaultSettings);
		}
		static int s_LastVersion;
		/// <summary>Unique in the process, so settings cached by version are never taken from another KB's.</summary>
		public int VersionId { get; private set; } = ++s_LastVersion;

		public static PatternSettings Get(KBModel model, PatternDefinition definition)
		{
			var settings = model.Objects.GetAll<PatternSettings>().FirstOrDefault(s => s.Definition.Id == definition.Id);
			if (settings == null) { settings = new PatternSettings(model, definition); model.Objects.Add(settings); }
			return settings;
		}
	}
}
