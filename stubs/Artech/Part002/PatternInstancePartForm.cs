// Stand-in for the host IDE's API: the XML form of the settings, where each attribute of an element is a child element
// holding its value (read as /config/Prefixs/NamingConvention); an instance keeps its attributes as XML attributes.
namespace Artech.Packages.Patterns.Objects
{
	public partial class PatternInstancePart
	{
		public bool AttributesAsElements { get; set; }
	}
}
