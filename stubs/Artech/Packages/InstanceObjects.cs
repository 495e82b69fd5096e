// Stand-in for the host IDE's API: the objects one build of a pattern instance generates, and those of them that come from the same pattern object.
using System.Collections.Generic;
using System.Linq;
using Artech.Architecture.Common.Objects;
using Artech.Packages.Patterns.Definition;
using Artech.Packages.Patterns.Objects;

namespace Artech.Packages.Patterns.Engine
{
	/// <summary>One object to generate: the pattern object it is, the element it comes from, its name and the object made.</summary>
	public partial class InstanceObject
	{
		public InstanceObject(PatternInstance instance, PatternObject obj, PatternInstanceElement element) { Instance = instance; Object = obj; Element = element; }
		public PatternInstance Instance { get; }
		public PatternObject Object { get; }
		public PatternInstanceElement Element { get; }
		public KBModel Model => Instance.Model;
		public string Name { get; set; }
		public string Description { get; set; }
		public KBObject GeneratedObject { get; set; }
		/// <summary>Whether the build generates this object.</summary>
		public bool Generate { get; set; } = true;
	}

	public partial class InstanceObjects : List<InstanceObject>
	{
		public InstanceObjectsGroup GetGroup(PatternObject obj) => new InstanceObjectsGroup(this.Where(io => io.Object == obj));
	}

	public partial class InstanceObjectsGroup : List<InstanceObject>
	{
		public InstanceObjectsGroup(IEnumerable<InstanceObject> objects) : base(objects) { }
	}
}
