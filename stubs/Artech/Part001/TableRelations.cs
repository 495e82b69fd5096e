// Stand-in for the host IDE's API: how tables and transaction levels relate through their keys
// (subordinated tables, foreign keys, the table attribute behind a transaction attribute).
using System.Collections.Generic;
using System.Linq;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Parts;

namespace Artech.Genexus.Common
{
	/// <summary>A table related to another one.</summary>
	public partial class TableRelation
	{
		public TableRelation(Table baseTable, Table relatedTable) { BaseTable = baseTable; RelatedTable = relatedTable; }
		public Table BaseTable { get; }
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
	/// <summary>A group of subtypes.</summary>
	[System.Runtime.InteropServices.Guid("7d1bf1e7-6b1b-4b1c-8f0b-5f3b1c8a9e21")]
	public partial class Group : KBObject
	{
		public Group(KBModel model) : base(model) { }
	}

	static class KeyMatch
	{
		/// <summary>An attribute stands for another when it is the same or its subtype.</summary>
		public static bool Same(Attribute a, Attribute b) => a == b || a.SuperType == b;
		public static bool Holds(IEnumerable<Attribute> attributes, Attribute key) => attributes.Any(a => Same(a, key) || Same(key, a));
	}

	public partial class Table
	{
		/// <summary>The other tables that hold all of this table's key among their attributes.</summary>
		public IEnumerable<TableRelation> SubordinatedTables
		{
			get
			{
				var key = TableStructure.PrimaryKey.Select(a => a.Attribute).ToList();
				if (key.Count == 0) return new TableRelation[0];
				return Model.Objects.GetAll<Table>()
					.Where(t => t != this && key.All(k => KeyMatch.Holds(t.TableStructure.Attributes.Select(a => a.Attribute), k)))
					.Select(t => new TableRelation(this, t)).ToList();
			}
		}
	}

	public partial class TransactionLevel
	{
		public IEnumerable<TransactionAttribute> ForeignKeyAttributes => Attributes.Where(a => a.IsForeignKey).ToList();
	}
}

namespace Artech.Genexus.Common.Parts
{
	using Artech.Genexus.Common;
	using Attribute = Artech.Genexus.Common.Objects.Attribute;

	public partial class TransactionAttribute
	{
		/// <summary>The attribute as it stands in the level's table.</summary>
		public TableAttribute TableAttribute =>
			Level.AssociatedTable?.TableStructure.Attributes.FirstOrDefault(t => t.Attribute == Attribute) ?? new TableAttribute(Attribute, IsKey);

		/// <summary>
		/// The level of another transaction whose key holds this attribute and whose key
		/// attributes all stand in this level.
		/// </summary>
		public LevelRelation ForeignKeyTo
		{
			get
			{
				var own = Level.Attributes.Select(a => a.Attribute).ToList();
				foreach (var trn in Model.Objects.GetAll<Transaction>())
					foreach (var level in Levels(trn.Structure.Root))
					{
						if (level == Level) continue;
						var key = level.PrimaryKey.Select(a => a.Attribute).ToList();
						if (key.Count > 0 && KeyMatch.Holds(key, Attribute) && key.All(k => KeyMatch.Holds(own, k)))
							return new LevelRelation(level, null);
					}
				return null;
			}
		}

		static IEnumerable<TransactionLevel> Levels(TransactionLevel level) => new[] { level }.Concat(level.Levels.SelectMany(Levels));
	}

	public partial class TableAttribute
	{
		/// <summary>An attribute with a formula is computed, not stored.</summary>
		public bool IsFormula => !string.IsNullOrEmpty(Attribute.GetPropertyValue<string>("Formula"));
		public static explicit operator Attribute(TableAttribute attribute) => attribute.Attribute;
	}
}
