// Stand-in for the host IDE's API: the extra properties a pattern adds to an element type.
using Artech.Common.Properties;

namespace Artech.Packages.Patterns.Custom
{
	public partial class PatternElementCustomProperties
	{
		public PropDefinitionCollection Properties { get; } = new PropDefinitionCollection();
	}
}
