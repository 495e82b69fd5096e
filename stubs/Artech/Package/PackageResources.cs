// Stand-in for the host IDE's API: the classes that hold a package's compiled resources (named by pattern element attributes).
namespace Artech.Package
{
	public partial class PackageResourcesCompiler { }
}

namespace Artech.Resources
{
	public partial class Resources { }
}
