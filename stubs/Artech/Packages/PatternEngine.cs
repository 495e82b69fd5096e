// Stand-in for the host IDE's API: the pattern engine knows each installed pattern's definition and implementation.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Artech.Packages.Patterns.Custom;
using Artech.Packages.Patterns.Definition;

namespace Artech.Packages.Patterns
{
	public static class PatternEngine
	{
		static readonly Dictionary<Guid, PatternDefinition> s_Definitions = new Dictionary<Guid, PatternDefinition>();
		static readonly Dictionary<Guid, PatternImplementation> s_Implementations = new Dictionary<Guid, PatternImplementation>();

		/// <summary>Registers a pattern from the definition file in its Definition folder; the file names the implementation class.</summary>
		public static PatternDefinition Register(string definitionFile)
		{
			var def = PatternDefinition.Load(definitionFile);
			var implementation = (PatternImplementation)Activator.CreateInstance(Type.GetType(def.Implementation, true));
			s_Definitions[def.Id] = def;
			s_Implementations[def.Id] = implementation;
			return def;
		}

		public static PatternDefinition GetPatternDefinition(Guid id) => s_Definitions.TryGetValue(id, out var d) ? d : null;
		public static PatternDefinition GetPatternDefinition(string name) => s_Definitions.Values.FirstOrDefault(d => string.Equals(d.Name, name, StringComparison.OrdinalIgnoreCase));
		public static PatternImplementation GetImplementation(PatternDefinition definition) => s_Implementations[definition.Id];
	}
}
