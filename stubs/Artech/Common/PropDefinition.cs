// Stand-in for the host IDE's API: property definitions with the resolvers that decide visibility, values and how a value applies.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Artech.Common.Properties
{
	public interface IPropertyBag { T GetPropertyValue<T>(string name); object GetPropertyValue(string name); }
	public interface IResolver { }
	public interface IVisibleResolver : IResolver { bool IsVisible(IPropertyBag properties); string[] GetDependencies(); }
	public interface IApplyResolver : IResolver { bool IsApplicable(IPropertyBag properties); string[] GetDependencies(); }
	public interface IValuesResolver : IResolver { }

	public partial class ResolverCollection
	{
		private List<IValuesResolver> m_valuesResolvers = new List<IValuesResolver>();
		readonly List<IResolver> m_Others = new List<IResolver>();
		public void Add(IResolver resolver) { if (resolver is IValuesResolver v) m_valuesResolvers.Add(v); else m_Others.Add(resolver); }
		public IEnumerable<IResolver> All => m_valuesResolvers.Cast<IResolver>().Concat(m_Others);
		public bool GetNonExclusiveValuesSupported() => m_valuesResolvers.Count == 0;
		public ResolverCollection Clone() { var c = new ResolverCollection(); foreach (var r in All) c.Add(r); return c; }
	}

	public partial class PropDefinition
	{
		public string Name { get; set; }
		public string Category { get; set; }
		public string TypeName { get; set; } = typeof(string).AssemblyQualifiedName;
		public string EditorTypeName { get; set; } = "";
		public ResolverCollection Resolvers { get; private set; } = new ResolverCollection();
		public PropDefinition Clone() { var c = (PropDefinition)MemberwiseClone(); c.Resolvers = Resolvers.Clone(); return c; }
	}

	public partial class PropDefinitionCollection : List<PropDefinition> { }

	public partial class Property
	{
		public string Name { get; set; }
		public object Value { get; set; }
	}
}
