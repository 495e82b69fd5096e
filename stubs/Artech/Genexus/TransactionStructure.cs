// Stand-in for the host IDE's API: a transaction's structure (levels and their attributes) and a table's.
using System;
using System.Collections.Generic;
using System.Linq;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Parts;

namespace Artech.Genexus.Common.Parts
{
	[System.Runtime.InteropServices.Guid("264be5fb-1b28-4b25-a598-6ca900dd059f")]
	public partial class StructurePart : KBObjectPart
	{
		public StructurePart(Transaction transaction) : base(transaction) { Root = new TransactionLevel(this, null) { Name = transaction.Name }; }
		public TransactionLevel Root { get; set; }
	}
}

namespace Artech.Genexus.Common.Objects
{
	/// <summary>A level of a transaction: its attributes, the key among them, and sub-levels.</summary>
	public partial class TransactionLevel
	{
		public TransactionLevel(Artech.Genexus.Common.Parts.StructurePart structure, TransactionLevel parent) { Structure = structure; ParentLevel = parent; }
		public Artech.Genexus.Common.Parts.StructurePart Structure { get; }
		public TransactionLevel ParentLevel { get; }
		public Transaction Transaction => (Transaction)Structure.KBObject;
		public KBModel Model => Structure.KBObject.Model;
		public string Name { get; set; } = "";
		public string Description { get; set; } = "";
		public bool IsRoot => ParentLevel == null;
		public List<TransactionAttribute> Attributes { get; } = new List<TransactionAttribute>();
		public List<TransactionLevel> Levels { get; } = new List<TransactionLevel>();
		public List<TransactionAttribute> PrimaryKey => Attributes.Where(a => a.IsKey).ToList();
		public TransactionAttribute DescriptionAttribute => Attributes.FirstOrDefault(a => a.IsDescription) ?? Attributes.FirstOrDefault(a => !a.IsKey);
		public Table AssociatedTable => Table.Get(Model, new QualifiedName(Name));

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
	}

}

namespace Artech.Genexus.Common.Parts
{
	using Attribute = Artech.Genexus.Common.Objects.Attribute;

	/// <summary>An attribute as it stands in a transaction level.</summary>
	public partial class TransactionAttribute
	{
		public TransactionAttribute(TransactionLevel level, Attribute attribute) { Level = level; Attribute = attribute; }
		public TransactionLevel Level { get; }
		public TransactionLevel Structure => Level;
		public KBModel Model => Level.Model;
		public Attribute Attribute { get; }
		public static explicit operator Attribute(TransactionAttribute attribute) => attribute.Attribute;
		public string Name => Attribute.Name;
		public bool IsKey { get; set; }
		public bool IsDescription { get; set; }
		public bool IsInferred { get; set; }
		public bool IsForeignKey { get; set; }
		public bool IsLocal => !IsInferred;
	}

}

namespace Artech.Genexus.Common.Objects
{
	/// <summary>A table's structure: its key and attributes.</summary>
	public partial class TableStructure
	{
		public TableStructure(Table table) { Table = table; }
		public Table Table { get; }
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
		public string Name => Attribute.Name;
		public bool IsKey { get; }
	}
}
