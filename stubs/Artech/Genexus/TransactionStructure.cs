// Stand-in for the host IDE's API: a transaction's structure (levels and their attributes) and a table's.
using System;
using System.Collections.Generic;
using System.Linq;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Parts;
using Artech.Genexus.Common.Parts.Structure;

namespace Artech.Genexus.Common.Parts
{
	[System.Runtime.InteropServices.Guid("264be5fb-1b28-4b25-a598-6ca900dd059f")]
	public partial class StructurePart : KBObjectPart
	{
		public StructurePart(Transaction transaction) : base(transaction) { Root = new TransactionLevel(this, null) { Name = transaction.Name }; }
		public TransactionLevel Root { get; set; }
	}
}

namespace Artech.Genexus.Common.Parts
{
	using Attribute = Artech.Genexus.Common.Objects.Attribute;

	/// <summary>A level of a transaction: its attributes, the key among them, and sub-levels.</summary>
	public partial class TransactionLevel
	{
		public TransactionLevel(Artech.Genexus.Common.Parts.StructurePart structure, TransactionLevel parent) { Structure = structure; ParentLevel = parent; }
		public Artech.Genexus.Common.Parts.StructurePart Structure { get; }
		public TransactionLevel ParentLevel { get; }
		public TransactionLevel Parent => ParentLevel;
		public Transaction Transaction => (Transaction)Structure.KBObject;
		public KBModel Model => Structure.KBObject.Model;
		public string Name { get; set; } = "";
		public string Description { get; set; } = "";
		public List<TransactionAttribute> Attributes { get; } = new List<TransactionAttribute>();
		public List<TransactionLevel> Levels { get; } = new List<TransactionLevel>();
		public List<TransactionAttribute> PrimaryKey => Attributes.Where(a => a.IsKey).ToList();
		public IEnumerable<TransactionAttribute> ForeignKeyAttributes => Attributes.Where(a => a.IsForeignKey).ToList();
		public TransactionAttribute DescriptionAttribute => Attributes.FirstOrDefault(a => a.IsDescription) ?? Attributes.FirstOrDefault(a => !a.IsKey);
		public Table AssociatedTable => Table.Get(Model, new QualifiedName(Name));

		/// <summary>This level and all the levels under it.</summary>
		internal IEnumerable<TransactionLevel> WithSubLevels() => new[] { this }.Concat(Levels.SelectMany(l => l.WithSubLevels()));

		/// <summary>Whether the attribute stands in this level or, when asked, in one of its sub-levels.</summary>
		public bool ContainsAttribute(Attribute attribute, bool inSubLevels) =>
			Attributes.Any(a => a.Attribute == attribute) || (inSubLevels && Levels.Any(l => l.ContainsAttribute(attribute, true)));

		public TransactionAttribute AddAttribute(Attribute attribute) => AddAttribute(attribute, false);
		public TransactionAttribute AddAttribute(Attribute attribute, bool isKey)
		{
			var ta = new TransactionAttribute(this, attribute) { IsKey = isKey };
			Attributes.Add(ta);
			return ta;
		}
		public TransactionLevel AddLevel(string name)
		{
			var level = new TransactionLevel(Structure, this) { Name = name, Description = name };
			Levels.Add(level);
			return level;
		}

		/// <summary>
		/// The first levels of other transactions that hold this level's whole key, once for the key's own attributes and once
		/// for each subtype group that holds it; a transaction on this level's own table (a parallel one) is not subordinated.
		/// </summary>
		public IEnumerable<TransactionLevelRelation> GetSubordinations()
		{
			var key = PrimaryKey.Select(a => a.Attribute).ToList();
			var result = new List<TransactionLevelRelation>();
			if (key.Count == 0) return result;
			foreach (var trn in Model.Objects.GetAll<Transaction>())
			{
				var root = trn.Structure.Root;
				if (root == null || trn == Transaction || (AssociatedTable != null && root.AssociatedTable == AssociatedTable)) continue;
				var attributes = root.Attributes.Select(a => a.Attribute).ToList();
				foreach (var group in attributes.Select(a => a.SubtypeGroup).Distinct())
					if (key.All(k => KeyMatch.Holds(attributes.Where(a => a.SubtypeGroup == group), k)))
						result.Add(new TransactionLevelRelation(this, root, group));
			}
			return result;
		}
	}

}

namespace Artech.Genexus.Common.Parts
{
	using Artech.Genexus.Common;
	using Attribute = Artech.Genexus.Common.Objects.Attribute;

	/// <summary>Which description of an attribute is shown as its title.</summary>
	public enum AttributeTitle { Column, Contextual }

	/// <summary>An attribute as it stands in a transaction level.</summary>
	public partial class TransactionAttribute
	{
		public TransactionAttribute(TransactionLevel level, Attribute attribute) { Level = level; Attribute = attribute; }
		public TransactionLevel Level { get; }
		public TransactionLevel Structure => Level;
		public KBModel Model => Level.Model;
		public Attribute Attribute { get; }
		public static implicit operator Attribute(TransactionAttribute attribute) => attribute.Attribute;
		public int Id => Attribute.Id;
		public string Name => Attribute.Name;
		public bool IsKey { get; set; }
		public bool IsDescription { get; set; }
		public bool IsInferred { get; set; }
		public bool IsForeignKey { get; set; }
		public bool IsLocal => !IsInferred;
		/// <summary>An inferred attribute that is also stored in the level's table.</summary>
		public bool IsRedundant => IsInferred && Level.AssociatedTable?.TableStructure.Attributes.Any(t => t.Attribute == Attribute) == true;
		public string GetTitle(AttributeTitle title) => title == AttributeTitle.Column ? Attribute.ColumnTitle : Attribute.ContextualTitleProperty;

		/// <summary>The attribute as it stands in the level's table.</summary>
		public TableAttribute TableAttribute =>
			Level.AssociatedTable?.TableStructure.Attributes.FirstOrDefault(t => t.Attribute == Attribute) ?? new TableAttribute(Attribute, IsKey);

		/// <summary>
		/// The level of another table whose key holds this attribute and whose key attributes all stand in this level (those of
		/// the attribute's subtype group, when it is a subtype of a key attribute, going through that group): of those, the one
		/// with the longest key, as a composite foreign key points to the table of its whole key.
		/// </summary>
		public LevelRelation ForeignKeyTo
		{
			get
			{
				var own = Level.Attributes.Select(a => a.Attribute).Where(a => a.SubtypeGroup == Attribute.SubtypeGroup).ToList();
				var table = Level.AssociatedTable;
				var related = Model.Objects.GetAll<Transaction>().SelectMany(t => t.Structure.Root.WithSubLevels())
					.Where(l => l != Level && (table == null || l.AssociatedTable != table))
					.Select(l => new { Level = l, Key = l.PrimaryKey.Select(a => a.Attribute).ToList() })
					.Where(l => l.Key.Count > 0 && KeyMatch.Holds(l.Key, Attribute) && l.Key.All(k => KeyMatch.Holds(own, k)))
					.OrderByDescending(l => l.Key.Count).FirstOrDefault();
				return related == null ? null : new LevelRelation(related.Level, related.Key.Contains(Attribute) ? null : Attribute.SubtypeGroup);
			}
		}
	}

}

namespace Artech.Genexus.Common.Objects
{
	/// <summary>A table's structure: its key and attributes.</summary>
	public partial class TableStructure
	{
		public List<TableAttribute> Attributes { get; } = new List<TableAttribute>();
		public IEnumerable<TableAttribute> PrimaryKey => Attributes.Where(a => a.IsKey).ToList();
	}

}

namespace Artech.Genexus.Common.Parts
{
	using Attribute = Artech.Genexus.Common.Objects.Attribute;

	public partial class TableAttribute
	{
		public TableAttribute(Attribute attribute, bool isKey) { Attribute = attribute; IsKey = isKey; }
		public Attribute Attribute { get; }
		public bool IsKey { get; }
		/// <summary>An attribute with a formula is computed, not stored.</summary>
		public bool IsFormula => !string.IsNullOrEmpty(Attribute.GetPropertyValue<string>("Formula"));
		public static explicit operator Attribute(TableAttribute attribute) => attribute.Attribute;
	}
}
