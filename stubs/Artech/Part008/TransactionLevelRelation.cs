// Stand-in for the host IDE's API: the title kind of a transaction attribute, the attributes and sub-levels a level holds, the
// transactions subordinated to a level and those a table belongs to.
using System.Collections.Generic;
using System.Linq;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Parts;
using Artech.Genexus.Common.Parts.Structure;

namespace Artech.Genexus.Common.Parts
{
	using Attribute = Artech.Genexus.Common.Objects.Attribute;

	/// <summary>Which description of an attribute is shown as its title.</summary>
	public enum AttributeTitle { Column, Contextual }

	/// <summary>An attribute of the base level and the one it matches in the related level.</summary>
	public partial class AttributeRelation
	{
		public AttributeRelation(Attribute baseAttribute, Attribute related) { Base = baseAttribute; Related = related; }
		public Attribute Base { get; }
		public Attribute Related { get; }
	}

	public partial class TransactionAttribute
	{
		public string GetTitle(AttributeTitle title) => title == AttributeTitle.Column ? Attribute.ColumnTitle : Attribute.ContextualTitleProperty;
	}
}

namespace Artech.Genexus.Common.Parts.Structure
{
	using Attribute = Artech.Genexus.Common.Objects.Attribute;

	/// <summary>
	/// A level and the first level of another transaction that holds the level's whole key among
	/// its attributes: that transaction is subordinated to the level.
	/// </summary>
	public partial class TransactionLevelRelation
	{
		public TransactionLevelRelation(TransactionLevel baseLevel, TransactionLevel relatedLevel)
		{
			BaseLevel = baseLevel;
			RelatedLevel = relatedLevel;
			KeyAttributes = baseLevel.PrimaryKey
				.Select(k => new AttributeRelation(k.Attribute, relatedLevel.Attributes.Select(a => a.Attribute).First(a => Matches(a, k.Attribute))))
				.ToList();
		}
		public TransactionLevel BaseLevel { get; }
		public TransactionLevel RelatedLevel { get; }
		public Transaction BaseTransaction => BaseLevel.Transaction;
		public Transaction RelatedTransaction => RelatedLevel.Transaction;
		public Group GroupRelation => null;
		public IList<AttributeRelation> KeyAttributes { get; }
		public bool ContainsRelatedAttribute(Attribute attribute) => KeyAttributes.Any(r => r.Related == attribute);
		internal static bool Matches(Attribute a, Attribute b) => a == b || a.SuperType == b || b.SuperType == a;
	}
}

namespace Artech.Genexus.Common.Objects
{
	public partial class TransactionLevel
	{
		/// <summary>Whether the attribute stands in this level or, when asked, in one of its sub-levels.</summary>
		public bool ContainsAttribute(Attribute attribute, bool inSubLevels) =>
			Attributes.Any(a => a.Attribute == attribute) || (inSubLevels && Levels.Any(l => l.ContainsAttribute(attribute, true)));

		public TransactionAttribute AddAttribute(Attribute attribute) => AddAttribute(attribute, false);

		/// <summary>The first levels of other transactions that hold this level's whole key.</summary>
		public IEnumerable<TransactionLevelRelation> GetSubordinations()
		{
			var key = PrimaryKey.Select(a => a.Attribute).ToList();
			var result = new List<TransactionLevelRelation>();
			if (key.Count == 0) return result;
			foreach (var trn in Model.Objects.GetAll<Transaction>())
			{
				var root = trn.Structure.Root;
				if (root == null || trn == Transaction) continue;
				if (key.All(k => root.Attributes.Any(a => TransactionLevelRelation.Matches(a.Attribute, k))))
					result.Add(new TransactionLevelRelation(this, root));
			}
			return result;
		}
	}
}

namespace Artech.Genexus.Common.Objects
{
	public partial class Table
	{
		/// <summary>The transactions with a level whose table is this one.</summary>
		public List<Transaction> AssociatedTransactions =>
			Model.Objects.GetAll<Transaction>().Where(t => t.Structure.Root != null && Levels(t.Structure.Root).Any(l => l.AssociatedTable == this)).ToList();

		static IEnumerable<TransactionLevel> Levels(TransactionLevel level) => new[] { level }.Concat(level.Levels.SelectMany(Levels));
	}
}
