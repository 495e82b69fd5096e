using System;

namespace SyriVia.Patterns.PXTools.Helper
{
	/// <summary>
	/// One help topic: its header HTML plus the entities filed under it. Instances are ordered by
	/// TopicName value when the collection is sorted.
	/// </summary>
	public class HelpRelatedTopic : IComparable
	{
		Help.TopicName m_Name;
		int m_Order;
		string m_Content = "";


		public HelpRelatedTopic(Help.TopicName topicName, string language)
		{
			m_Name = topicName;
			// For these int-backed enum values, the hash code equals the numeric value, so
			// CompareTo orders topics as the enum does.
			m_Order = topicName.GetHashCode();
			m_Content = Help.AddTopicContent(topicName, language);
		}

		/// <summary>
		/// Returns the topic header followed by each entity's content, in the order the entities
		/// were added.
		/// </summary>
		public string Content()
		{
			string content = m_Content;
			foreach (HelpRelatedEntity entity in a_Entities)
			{
				content += entity.Content;
			}
			return content;
		}

		public Help.TopicName Name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		// Entities
		HelpRelatedEntities a_Entities = new HelpRelatedEntities();

		public HelpRelatedEntities Entities
		{
			get { return a_Entities; }
		}

		public int Order
		{
			get { return m_Order; }
		}

		#region IComparable Members

		public int CompareTo(object obj)
		{
			if (Order < ((HelpRelatedTopic) obj).Order)
				return -1;
			else if (Order > ((HelpRelatedTopic) obj).Order)
				return 1;
			else
				return 0;
		}

		#endregion
	}
}
