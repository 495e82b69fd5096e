// Stand-in for the host IDE's API: the other names under which element classes mark an element while they write it.
namespace Artech.Packages.Patterns.Objects
{
	public partial class PatternInstanceElement
	{
		public const string SerializingObjectPropertyName = "PatternInstanceElementIsSerializing";
		public const string PATTERN_INSTANCE_ELEMENT_IS_SERIALIZING = "PatternInstanceElementIsSerializing";
	}
}
