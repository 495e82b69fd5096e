// Stand-in for the host IDE's API: the structure of a structured data type (SDT): its levels and their items.
using System.Collections.Generic;
using Artech.Architecture.Common.Objects;
using Artech.Common.Helpers.Structure;
using Artech.Common.Properties;
using Artech.Genexus.Common.Objects;

namespace Artech.Genexus.Common.Parts.SDT
{
	[System.Runtime.InteropServices.Guid("5c2aa9da-8fc4-4b6b-ae05-2d9a5d6c7e31")]
	public partial class SDTStructurePart : KBObjectPart
	{
		public SDTStructurePart() { Root = new SDTLevel(); }
		public SDTLevel Root { get; }
		public bool Dirty { get; set; }
	}

	public partial class SDTLevel
	{
		public bool IsCollection { get; set; }
		public List<IStructureItem> Items { get; } = new List<IStructureItem>();
		public void AddItem(IStructureItem item) => Items.Add(item);
	}

	/// <summary>A member of an SDT level: its name, whether it is a collection, and its type.</summary>
	public partial class SDTItem : PropertiesObject, IStructureItem, IDataTypeHolder
	{
		public SDTItem(SDTStructurePart structure) { }
		public string Name { get; set; } = "";
		public bool IsCollection { get; set; }
		public eDBType Type { get; set; } = eDBType.NUMERIC;
		public Attribute AttributeBasedOn { get; set; }
		public Domain DomainBasedOn { get; set; }
		public override string ToString() => Name;
	}
}

namespace Artech.Common.Helpers.Structure
{
	public partial interface IStructureItem
	{
		string Name { get; }
	}
}
