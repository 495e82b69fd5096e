// Stand-in for the host IDE's API: a pattern's definition, read from the plain XML file a pattern part ships in its Definition folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Artech.Packages.Patterns.Definition;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns.Specification;

namespace Artech.Packages.Patterns.Definition
{
	/// <summary>An object a pattern generates: its name, the object type and the element it comes from.</summary>
	public partial class PatternObject
	{
		public string Name { get; set; }
		public string ObjectType { get; set; }
		public string Element { get; set; }
		public override string ToString() => Name;
	}

	/// <summary>
	/// &lt;Pattern Id Name Version Implementation&gt; with &lt;Object Name ObjectType Element/&gt;, &lt;Instance Root&gt; and &lt;Settings Root&gt; specifications
	/// (&lt;Element Name Type/&gt;, the type of each element name; &lt;Type Name&gt; with &lt;Attribute Name Type Default Text/&gt; and &lt;Child Type/&gt;) and the default settings in &lt;DefaultSettings&gt;.
	/// </summary>
	public partial class PatternDefinition
	{
		public Guid Id { get; set; }
		public string Name { get; set; }
		public string DefinitionBasePath { get; set; }
		public Version Version { get; set; }
		public string Implementation { get; set; }
		public List<PatternObject> Objects { get; } = new List<PatternObject>();
		public PatternSpecification InstanceSpecification { get; set; }
		public PatternSpecification SettingsSpecification { get; set; }
		public XmlDocument DefaultSettings { get; set; }

		public PatternObject GetPatternObject(string name) => Objects.FirstOrDefault(o => o.Name == name);

		public static PatternDefinition Load(string file)
		{
			var doc = new XmlDocument();
			doc.Load(file);
			var root = doc.DocumentElement;
			var def = new PatternDefinition
			{
				Id = new Guid(root.GetAttribute("Id")),
				Name = root.GetAttribute("Name"),
				Version = new Version(root.HasAttribute("Version") ? root.GetAttribute("Version") : "1.0"),
				Implementation = root.GetAttribute("Implementation"),
				DefinitionBasePath = Path.GetDirectoryName(Path.GetFullPath(file)),
			};
			foreach (XmlElement o in root.SelectNodes("Objects/Object"))
				def.Objects.Add(new PatternObject { Name = o.GetAttribute("Name"), ObjectType = o.GetAttribute("ObjectType"), Element = o.GetAttribute("Element") });
			def.InstanceSpecification = PatternSpecification.Load(def, root.SelectSingleNode("Instance") as XmlElement, "instance");
			def.SettingsSpecification = PatternSpecification.Load(def, root.SelectSingleNode("Settings") as XmlElement, "config");
			if (root.SelectSingleNode("DefaultSettings/*") is XmlElement settings)
			{
				def.DefaultSettings = new XmlDocument();
				def.DefaultSettings.AppendChild(def.DefaultSettings.ImportNode(settings, true));
			}
			return def;
		}
	}
}

namespace Artech.Packages.Patterns.Specification
{
	public partial class PatternSpecification
	{
		public PatternDefinition PatternDefinition { get; set; }
		public string RootElement { get; set; }
		public List<SpecificationType> Types { get; } = new List<SpecificationType>();
		/// <summary>Element name (or "parent/name", the parent by its name or its type) → type, from &lt;Element Name Type/&gt;; a name not listed is its own type.</summary>
		public Dictionary<string, string> ElementTypes { get; } = new Dictionary<string, string>();
		public string TypeOf(PatternInstanceElement parent, string name) =>
			parent != null && (ElementTypes.TryGetValue(parent.Name + "/" + name, out var t) || ElementTypes.TryGetValue(parent.Type + "/" + name, out t)) ? t : ElementTypes.TryGetValue(name, out t) ? t : name;
		public SpecificationType FindType(string name) => Types.FirstOrDefault(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase));
		/// <summary>The type of an element; one the definition does not describe gets an empty type.</summary>
		public SpecificationType GetType(string name)
		{
			var type = FindType(name);
			if (type == null) Types.Add(type = new SpecificationType { Specification = this, Name = name });
			return type;
		}

		public static PatternSpecification Load(PatternDefinition def, XmlElement x, string root)
		{
			var spec = new PatternSpecification { PatternDefinition = def, RootElement = x?.GetAttribute("Root") is string r && r.Length > 0 ? r : root };
			if (x == null) return spec;
			foreach (XmlElement e in x.SelectNodes("Element"))
				spec.ElementTypes[e.GetAttribute("Name")] = e.GetAttribute("Type");
			foreach (XmlElement t in x.SelectNodes("Type"))
			{
				var type = new SpecificationType { Specification = spec, Name = t.GetAttribute("Name") };
				foreach (XmlElement a in t.SelectNodes("Attribute"))
					type.Attributes.Add(new SpecificationAttribute { Specification = spec, Name = a.GetAttribute("Name"), Type = a.GetAttribute("Type"), DisplayName = a.GetAttribute("DisplayName"), IsText = a.GetAttribute("Text") == "true", DefaultValue = a.HasAttribute("Default") ? a.GetAttribute("Default") : null });
				foreach (XmlElement c in t.SelectNodes("Child"))
					type.RequiredChildren.Add(c.GetAttribute("Type"));
				spec.Types.Add(type);
			}
			return spec;
		}
	}

	public partial class SpecificationType
	{
		public PatternSpecification Specification { get; set; }
		public string Name { get; set; }
		public List<SpecificationAttribute> Attributes { get; } = new List<SpecificationAttribute>();
		public List<string> RequiredChildren { get; } = new List<string>();
		public PatternDefinition PatternDefinition => Specification.PatternDefinition;
		public SpecificationAttribute FindAttribute(string name) => Attributes.FirstOrDefault(a => a.Name == name) ?? throw new ArgumentException("No attribute " + name + " in " + Name);
	}

	public partial class SpecificationAttribute
	{
		public PatternSpecification Specification { get; set; }
		public string Name { get; set; }
		public string Type { get; set; }
		public string DisplayName { get; set; } = "";
		/// <summary>Kept as the element's text (CDATA) rather than as an XML attribute.</summary>
		public bool IsText { get; set; }
		public object DefaultValue { get; set; }
		/// <summary>The element type the attribute belongs to.</summary>
		public SpecificationType ParentType => Specification?.Types.FirstOrDefault(t => t.Attributes.Contains(this));
	}
}
