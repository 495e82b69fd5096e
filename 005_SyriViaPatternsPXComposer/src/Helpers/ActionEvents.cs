using System.Collections;

namespace SyriVia.Patterns.PXComposer.Helpers
{
	/// <summary>
	/// The event actions of a level, in the order of the instance.
	/// </summary>
	public class ActionEvents : IEnumerable
	{
		private ArrayList m_List = new ArrayList();

		public ActionEvent this[int index]
		{
			get { return (ActionEvent)m_List[index]; }
		}

		public int Count
		{
			get { return m_List.Count; }
		}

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
