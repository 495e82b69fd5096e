/*
 * Holds a single WorkWithConfig shared through static state. FromXml replaces it, and Config is
 * null until it is set.
 */
using System.Xml;

namespace SyriVia.Patterns.PXWorkWith.Helpers
{
	public class GlobalWorkWithConfig
	{
		private static WorkWithConfig m_Config;


		public static void FromXml(XmlDocument document)
		{
			m_Config = new WorkWithConfig(document);
		}



		public static WorkWithConfig Config
		{
			get { return m_Config; }
			set { m_Config = value; }
		}
	}
}
