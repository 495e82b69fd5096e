// Stand-in for the host IDE's API: a KB category found by name, and the categories under it (their Parent).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Artech.Architecture.Common.Objects
{
	public partial class KBCategory
	{
		public static KBCategory Get(KBModel model, string name) => model.Objects.GetAll<KBCategory>().FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
		public IEnumerable<KBCategory> SubCategories => Model.Objects.GetAll<KBCategory>().Where(c => c.Parent == this);
	}
}
