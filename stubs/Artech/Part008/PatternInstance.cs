// Stand-in for the host IDE's API: a pattern instance created and found by the pattern's id and a qualified name.
using System;
using System.Linq;
using Artech.Architecture.Common.Objects;

namespace Artech.Packages.Patterns.Objects
{
	public partial class PatternInstance
	{
		public PatternInstance(KBModel model, Guid patternId) : this(model, PatternEngine.GetPatternDefinition(patternId)) { }

		public static PatternInstance Get(KBModel model, Guid patternId, QualifiedName name) =>
			GetInstances(model, patternId).FirstOrDefault(i => i.QualifiedName.Equals(name) || (string.IsNullOrEmpty(name.ModuleName) && string.Equals(i.Name, name.ObjectName, StringComparison.OrdinalIgnoreCase)));
	}
}
