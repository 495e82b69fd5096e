/*
 * Holds one help entity's name, display title, anchor and pre-rendered HTML content, all fixed at
 * construction. The name can be empty, as for orders nodes, and the anchor can be empty for topics
 * without a prefix.
 */
namespace SyriVia.Patterns.PXTools.Helper
{
	public class HelpRelatedEntity
	{

		string m_Name;
		string m_Description;
		string m_Anchor;
		string m_Content;

		public HelpRelatedEntity(string entityName, string description, string entityAnchor, string content)
		{
			m_Name = entityName;
			m_Description = description;
			m_Anchor = entityAnchor;
			m_Content = content;
		}

		public string Name
		{
			get { return m_Name; }
		}

		public string Description
		{
			get { return m_Description; }
		}

		public string Anchor
		{
			get { return m_Anchor; }
		}

		public string Content
		{
			get { return m_Content; }
		}
	}
}
