/*
 * Holds one process-wide ComposerConfig in a static field, set by FromXml or the setter; it is
 * null until either runs.
 */
namespace SyriVia.Patterns.PXComposer.Helpers
{
	using System.Xml;

	public class GlobalComposerConfig
	{
		private static ComposerConfig m_Config;

		public static void FromXml(XmlDocument document)
		{
			m_Config = new ComposerConfig(document);
		}

		public GlobalComposerConfig()
		{
		}

		public static ComposerConfig Config
		{
			get{return m_Config;}
			set{m_Config = value;}
		}
	}
}
