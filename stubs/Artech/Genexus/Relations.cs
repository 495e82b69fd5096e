// Stand-in for the host IDE's API: how tables and transaction levels relate through their keys (a subordinated table, the
// level a foreign key points to, a level and a transaction subordinated to it, and the key attributes that match, each
// through the subtype group it goes by, if any).
using System.Collections.Generic;
using System.Linq;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Parts;

namespace Artech.Genexus.Common
{
	/// <summary>A table related to another one.</summary>
	public partial class TableRelation
	{
		public TableRelation(Table relatedTable) { RelatedTable = relatedTable; }
		public Table RelatedTable { get; }
	}

	/// <summary>The level a foreign key points to, and the subtype group it goes through (if any).</summary>
	public partial class LevelRelation
	{
		public LevelRelation(TransactionLevel relatedLevel, Group groupRelation) { RelatedLevel = relatedLevel; GroupRelation = groupRelation; }
		public TransactionLevel RelatedLevel { get; }
		public Group GroupRelation { get; }
	}
}

namespace Artech.Genexus.Common.Objects
{
	static class KeyMatch
	{
		/// <summary>An attribute stands for another when it is the same, its subtype or its supertype.</summary>
		public static bool Matches(Attribute a, Attribute b) => a == b || a.SuperType == b || b.SuperType == a;
		public static bool Holds(IEnumerable<Attribute> attributes, Attribute key) => attributes.Any(a => Matches(a, key));
	}
}

namespace Artech.Genexus.Common.Parts
{
	using Attribute = Artech.Genexus.Common.Objects.Attribute;

	/// <summary>An attribute of the base level and the one it matches in the related level.</summary>
	public partial class AttributeRelation
	{
		public AttributeRelation(Attribute baseAttribute, Attribute related) { Base = baseAttribute; Related = related; }
		public Attribute Base { get; }
		public Attribute Related { get; }
	}
}

namespace Artech.Genexus.Common.Parts.Structure
{
	using Attribute = Artech.Genexus.Common.Objects.Attribute;

	/// <summary>
	/// A level and the first level of another transaction that holds the level's whole key among
	/// its attributes (or among the subtypes of a group): that transaction is subordinated to the level.
	/// </summary>
	public partial class TransactionLevelRelation
	{
		public TransactionLevelRelation(TransactionLevel baseLevel, TransactionLevel relatedLevel, Group groupRelation)
		{
			BaseLevel = baseLevel;
			RelatedLevel = relatedLevel;
			GroupRelation = groupRelation;
			KeyAttributes = baseLevel.PrimaryKey
				.Select(k => new AttributeRelation(k.Attribute, relatedLevel.Attributes.Select(a => a.Attribute).First(a => a.SubtypeGroup == groupRelation && KeyMatch.Matches(a, k.Attribute))))
				.ToList();
		}
		public TransactionLevel BaseLevel { get; }
		public TransactionLevel RelatedLevel { get; }
		public Transaction BaseTransaction => BaseLevel.Transaction;
		public Transaction RelatedTransaction => RelatedLevel.Transaction;
		public Group GroupRelation { get; }
		public IList<AttributeRelation> KeyAttributes { get; }
		public bool ContainsRelatedAttribute(Attribute attribute) => KeyAttributes.Any(r => r.Related == attribute);
	}
}
