// Stand-in for the host IDE's API: the objects of one build that come from the same pattern object.
using System.Collections.Generic;

namespace Artech.Packages.Patterns.Engine
{
	public partial class InstanceObjectsGroup : List<InstanceObject>
	{
		public InstanceObjectsGroup(IEnumerable<InstanceObject> objects) : base(objects) { }
	}
}
