// Stand-in for the host IDE's API: the categories an object is put in.
using System.Collections.Generic;

namespace Artech.Architecture.Common.Objects
{
	public partial class KBObject
	{
		readonly List<Entity> m_Categories = new List<Entity>();
		public IEnumerable<Entity> Categories => m_Categories.ToArray();
		public void AddCategory(KBCategory category) { if (category != null && !m_Categories.Contains(category)) m_Categories.Add(category); }
		public void RemoveCategory(Entity category) => m_Categories.Remove(category);
	}
}
