/*
 * Keeps HelpRelatedEntity objects in an ArrayList in the order they are added, and exposes typed
 * access over it. HelpRelatedTopic reads this order when it joins entity content, and
 * Help.AddRelatedLinks reads it when it lists entity links. Indexing outside the list throws as
 * the ArrayList does.
 */
using System;
using System.Collections;

namespace SyriVia.Patterns.PXTools.Helper
{
	public class HelpRelatedEntities: IEnumerable
	{
		public HelpRelatedEntity this[int index]
		{
			get
			{
				// The cast assumes every stored item is a HelpRelatedEntity, which holds as long
				// as items enter only through these typed members.
				return (HelpRelatedEntity) a_HelpRelatedEntities[index];
			}
			set 
			{
				a_HelpRelatedEntities[index] = value;
			}
		}

		#region IEnumerable Members

		public IEnumerator GetEnumerator()
		{
			return a_HelpRelatedEntities.GetEnumerator();
		}

		public int Count
		{
			get { return a_HelpRelatedEntities.Count; }
		}

		public int Add(HelpRelatedEntity value)
		{
			return a_HelpRelatedEntities.Add(value);
		}

		public void Insert(int index, HelpRelatedEntity value)
		{
			a_HelpRelatedEntities.Insert(index, value);
		}

		public int IndexOf(HelpRelatedEntity value)
		{
			return a_HelpRelatedEntities.IndexOf(value);
		}

		public void Clear()
		{
			a_HelpRelatedEntities.Clear();
		}

		public void Remove(HelpRelatedEntity value)
		{
			a_HelpRelatedEntities.Remove(value);
		}

		public void RemoveAt(int index)
		{
			a_HelpRelatedEntities.RemoveAt(index);
		}

		ArrayList a_HelpRelatedEntities = new ArrayList();
 
		#endregion
	}
}
