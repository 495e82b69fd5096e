// Stand-in for the host IDE's API: a panel for smart devices, whose layout part is imported as XML.
using System.Runtime.InteropServices;
using System.Xml;
using Artech.Architecture.Common.Objects;

namespace Artech.Patterns.WorkWithDevices.Parts
{
	/// <summary>The layout of a smart device panel, kept as its XML.</summary>
	[Guid("b4378a97-f9b2-4e05-b2f8-c610de258402")]
	public partial class SDPanelPart : KBPart<KBObject>
	{
		public XmlDocument Document { get; set; }
	}
}

namespace Artech.Patterns.WorkWithDevices.Objects
{
	/// <summary>A panel for smart devices; its layout is the XML of its SD part.</summary>
	[Guid("d82625fd-5892-40b0-99c9-5c8559c197fc")]
	public partial class SDPanel : KBObject
	{
		public SDPanel(KBModel model) : base(model) { Parts.Add(new Artech.Patterns.WorkWithDevices.Parts.SDPanelPart()); }
	}
}
