// Stand-in for the host IDE's API: the structure of a structured data type (SDT).
using System.Collections.Generic;
using Artech.Architecture.Common.Objects;

namespace Artech.Genexus.Common.Parts.SDT
{
	[System.Runtime.InteropServices.Guid("5c2aa9da-8fc4-4b6b-ae05-2d9a5d6c7e31")]
	public partial class SDTStructurePart : KBObjectPart
	{
		public SDTStructurePart() { Root = new SDTLevel(this); }
		public SDTLevel Root { get; }
		public bool Dirty { get; set; }
	}

	public partial class SDTLevel
	{
		public SDTLevel(SDTStructurePart structure) { Structure = structure; }
		public SDTStructurePart Structure { get; }
		public string Name { get; set; } = "";
		public bool IsCollection { get; set; }
		public List<Artech.Common.Helpers.Structure.IStructureItem> Items { get; } = new List<Artech.Common.Helpers.Structure.IStructureItem>();
	}
}

namespace Artech.Common.Helpers.Structure
{
	public partial interface IStructureItem
	{
		string Name { get; }
	}
}
