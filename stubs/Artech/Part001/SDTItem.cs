// Stand-in for the host IDE's API: an item of a structured data type (SDT) and adding it to a level.
using Artech.Architecture.Common.Objects;
using Artech.Common.Helpers.Structure;
using Artech.Common.Properties;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;

namespace Artech.Genexus.Common.Parts.SDT
{
	/// <summary>A member of an SDT level: its name, whether it is a collection, and its type.</summary>
	public partial class SDTItem : PropertiesObject, IStructureItem
	{
		public SDTItem(SDTStructurePart structure) { Structure = structure; }
		public SDTStructurePart Structure { get; }
		public string Name { get; set; } = "";
		public bool IsCollection { get; set; }
		public eDBType Type { get; set; } = eDBType.NUMERIC;
		public Attribute AttributeBasedOn { get; set; }
		public Domain DomainBasedOn { get; set; }
		public override string ToString() => Name;
	}

	public partial class SDTLevel
	{
		public void AddItem(IStructureItem item) => Items.Add(item);
	}
}

namespace Artech.Genexus.Common.Types
{
	using Artech.Genexus.Common.Parts.SDT;

	public static partial class DataType
	{
		/// <summary>Sets an SDT item's type from a type name, as for a variable.</summary>
		public static void ParseInto(KBModel model, string typeName, SDTItem item)
		{
			if (Domain.Get(model, typeName) is Domain domain) { item.DomainBasedOn = domain; item.Type = domain.Type; return; }
			if (Objects.Attribute.Get(model, typeName) is Objects.Attribute attribute) { item.AttributeBasedOn = attribute; item.Type = attribute.Type; return; }
			if (System.Enum.TryParse(typeName, true, out eDBType basic)) { item.Type = basic; return; }
			item.Type = eDBType.GX_SDT;
			item.SetPropertyValue("ATTCUSTOMTYPE", typeName);
		}
	}
}
