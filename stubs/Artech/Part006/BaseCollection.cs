// Stand-in for the host IDE's API: a read-only view of a collection, given as a collection of the same kind.
using System.Collections.Generic;

namespace Artech.Common.Collections
{
	public partial class BaseCollection<T>
	{
		/// <summary>The items as they are now, in a collection of their own.</summary>
		public new IBaseCollection<T> AsReadOnly()
		{
			var copy = new BaseCollection<T>();
			copy.AddRange(this);
			return copy;
		}
	}
}
