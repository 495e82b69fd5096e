// Stand-in for the host IDE's API: the name of the attribute an element carries while it is being written (its events are held back).
namespace Artech.Packages.Patterns.Objects
{
	public partial class PatternInstanceElement
	{
		public const string PatternInstanceElementIsSerializing = "PatternInstanceElementIsSerializing";
	}
}
