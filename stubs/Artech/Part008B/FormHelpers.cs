// Stand-in for the host IDE's API: a grid's back color style, the runtime control types of attributes, and the helper that
// works out which attributes a transaction's default form leaves out.
using System.Collections.Generic;
using System.Linq;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Parts;

namespace Artech.Genexus.Common.Properties
{
	public static class HTMLSFL
	{
		public enum BackColorStyle_Enum { None, Header, Report, Uniform }
	}
}

namespace Artech.Genexus.Common.Types
{
	public enum RuntimeControlType { Edit, CheckBox, ComboBox, DynamicComboBox, ListBox, Radio }
}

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
			redundant = level.Attributes.Where(a => a.IsRedundant).ToDictionary(a => a, a => a.Attribute);
			return redundant.Keys.Select(a => a.Id).ToList();
		}
	}
}
