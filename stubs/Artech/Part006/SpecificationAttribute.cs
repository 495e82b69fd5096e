// Stand-in for the host IDE's API: the element type an attribute of the specification belongs to.
using System.Linq;

namespace Artech.Packages.Patterns.Specification
{
	public partial class SpecificationAttribute
	{
		public SpecificationType ParentType => Specification?.Types.FirstOrDefault(t => t.Attributes.Contains(this));
	}
}
