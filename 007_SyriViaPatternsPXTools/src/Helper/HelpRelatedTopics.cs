/*
 * Holds the help topics for one language, at most one per TopicName when added through
 * Add(topicName, language). It assembles the page's main content, related content and related-link
 * HTML from them. Help.HelpTopics fills and sorts the collection before ToHTML reads it.
 */
using System;
using System.Collections;

namespace SyriVia.Patterns.PXTools.Helper
{
	public class HelpRelatedTopics : IEnumerable
	{
		private ArrayList a_HelpRelatedTopics = new ArrayList();
		private string m_Language = "";

		public HelpRelatedTopics(string language)
		{
			m_Language = language;
		}

		public HelpRelatedTopic this[int index]
		{
			get
			{
				return (HelpRelatedTopic) a_HelpRelatedTopics[index];
			}
			set 
			{
				a_HelpRelatedTopics[index] = value;
			}
		}

		/// <summary>
		/// Looks up a topic by name through IndexOf. A name that is absent gives index -1, and the
		/// list then throws ArgumentOutOfRangeException.
		/// </summary>
		public HelpRelatedTopic this[Help.TopicName topicName]
		{
			get
			{
				return this[this.IndexOf(topicName)];
			}
			set 
			{

				this[this.IndexOf(topicName)] = value;
			}
		}

		/// <summary>
		/// Only the first Main topic's content is returned. An empty string comes back when there
		/// is none.
		/// </summary>
		public string MainContent()
		{
			foreach (HelpRelatedTopic topic in a_HelpRelatedTopics)
			{
				if (topic.Name == Help.TopicName.Main)
				{
					return topic.Content();
				}
			}
			return "";
		}

		/// <summary>
		/// Joins every non-Main topic's content in the current list order, so calling Sort first
		/// puts it in enum order.
		/// </summary>
		public string RelatedContent()
		{
			string relatedContent = "";
			foreach (HelpRelatedTopic topic in a_HelpRelatedTopics)
			{
				if (topic.Name != Help.TopicName.Main)
				{
					relatedContent += topic.Content();
				}
			}
			return relatedContent;
		}

		public string RelatedLinks()
		{
			return Help.AddRelatedLinks(this, m_Language);
		}

#region IEnumerable Members

		public IEnumerator GetEnumerator()
		{
			return a_HelpRelatedTopics.GetEnumerator();
		}

		public int Count
		{
			get { return a_HelpRelatedTopics.Count; }
		}

		/// <summary>
		/// Appends without checking names, so this overload can store duplicate topics.
		/// </summary>
		public int Add(HelpRelatedTopic value)
		{
			return a_HelpRelatedTopics.Add(value);
		}
		/// <summary>
		/// Returns the existing topic instead of adding a second one with the same name, so
		/// repeated calls gather entities in one place.
		/// </summary>
		public HelpRelatedTopic Add(Help.TopicName topicName, string language)
		{
			if (!Contains(topicName))
			{
				HelpRelatedTopic topic = new HelpRelatedTopic(topicName, language);

				a_HelpRelatedTopics.Add(topic);
				return topic;
			}
			else
			{
				return this[topicName];
			}
		}

		public void Insert(int index, HelpRelatedTopic value)
		{
			a_HelpRelatedTopics.Insert(index, value);
		}

		public bool Contains(Help.TopicName topicName)
		{
			bool contains = false;

			foreach (HelpRelatedTopic topic in a_HelpRelatedTopics)
			{
				if (topic.Name == topicName)
				{
					contains = true;
					break;
				}
			}

			return contains;
		}

		public int IndexOf(Help.TopicName topicName)
		{
			int i = 0;

			foreach (HelpRelatedTopic topic in a_HelpRelatedTopics)
			{
				if (topic.Name == topicName)
				{
					return i;
				}
				i ++;
			}

			return -1;
		}

		public void Clear()
		{
			a_HelpRelatedTopics.Clear();
		}

		public void Remove(HelpRelatedTopic value)
		{
			a_HelpRelatedTopics.Remove(value);
		}

		public void RemoveAt(int index)
		{
			a_HelpRelatedTopics.RemoveAt(index);
		}

		public void Sort()
		{
			// Uses HelpRelatedTopic.CompareTo, which orders topics by their TopicName value.
			a_HelpRelatedTopics.Sort();
		}

		#endregion
	}
}
