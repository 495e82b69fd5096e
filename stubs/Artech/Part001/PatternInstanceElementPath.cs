// Stand-in for the host IDE's API: the path of an element in its instance tree.
namespace Artech.Packages.Patterns.Objects
{
	public partial class PatternInstanceElement
	{
		public string Path => InternalPath;
	}
}
