// Stand-in for the host IDE's API: which attributes of a transaction level a default form shows through another attribute.
using System.Collections.Generic;
using Artech.Genexus.Common.Objects;

namespace Artech.Genexus.Common.Parts
{
	public static partial class DefaultFormHelper
	{
		/// <summary>The level's redundant attributes, each with the attribute stored in its place.</summary>
		public static IDictionary<TransactionAttribute, Attribute> CalculateRelations(TransactionLevel level)
		{
			IDictionary<TransactionAttribute, Attribute> redundant;
			CalculateExcluded(level, out redundant);
			return redundant;
		}
	}
}
