// Stand-in for the host IDE's API: how pattern instances are opened when they are listed (all ways give the whole instance here).
using System.Collections.Generic;
using Artech.Architecture.Common.Objects;
using Artech.Packages.Patterns.Definition;

namespace Artech.Packages.Patterns.Objects
{
	public partial class PatternInstance
	{
		public enum OpenOptions { Full, StructureAllowingDuplicateXpathNodeNames }

		public static IEnumerable<PatternInstance> GetInstances(KBModel model, PatternDefinition definition, OpenOptions options) => GetInstances(model, definition);
	}
}
