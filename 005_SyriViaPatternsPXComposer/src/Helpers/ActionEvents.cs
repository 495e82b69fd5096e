using System.Collections;

namespace SyriVia.Patterns.PXComposer.Helpers
{
	/// <summary>
	/// The event actions of a level, in the order of the instance.
	/// </summary>
	public class ActionEvents : IEnumerable
	{
		private ArrayList m_List = new ArrayList();

		public int Add(ActionEvent value)
		{
			return m_List.Add(value);
		}

		public IEnumerator GetEnumerator()
		{
			return m_List.GetEnumerator();
		}
	}
}
