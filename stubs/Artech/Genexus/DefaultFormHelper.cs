// Stand-in for the host IDE's API: which attributes of a transaction level a default form leaves out or shows through another attribute.
using System.Collections.Generic;
using System.Linq;
using Artech.Genexus.Common.Objects;

namespace Artech.Genexus.Common.Parts
{
	public static partial class DefaultFormHelper
	{
		/// <summary>
		/// The ids of the level's attributes that a default form leaves out: the redundant ones, each also handed back with the
		/// attribute stored in its place.
		/// </summary>
		public static IList<int> CalculateExcluded(TransactionLevel level, out IDictionary<TransactionAttribute, Attribute> redundant)
		{
			redundant = CalculateRelations(level);
			return redundant.Keys.Select(a => a.Id).ToList();
		}

		/// <summary>The level's redundant attributes, each with the attribute stored in its place.</summary>
		public static IDictionary<TransactionAttribute, Attribute> CalculateRelations(TransactionLevel level) =>
			level.Attributes.Where(a => a.IsRedundant).ToDictionary(a => a, a => a.Attribute);
	}
}
