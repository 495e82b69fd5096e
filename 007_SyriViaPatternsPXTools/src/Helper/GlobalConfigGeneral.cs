using System.Xml;

namespace SyriVia.Patterns.PXTools.Helper
{
	/// <summary>
	/// Settings are static, so all pattern instances in the process share them until they are
	/// replaced.
	/// </summary>
	public class GlobalConfigGeneral
	{
		private static ConfigurationGeneral m_Config;
		private static string m_InstanceFile;
        private static string m_GridCustomRender;

		/// <summary>
		/// Create a configuration instance from an Xml Document
		/// </summary>
		/// <param name="document">The Xml Document to load</param>
		static public void FromXml(XmlDocument document)
		{
			// Each call replaces the previous configuration.
			m_Config = new ConfigurationGeneral(document);
		}

        /// <summary>
        /// Global Configuration
        /// </summary>
		public static ConfigurationGeneral Config
		{
			// Returns null until FromXml or the setter has been called.
			get { return m_Config; }
            set { m_Config = value; }
		}

        /// <summary>
        /// Instance File of the pattern
        /// </summary>
		public static string InstanceFile
		{
			get { return m_InstanceFile; }
			set { m_InstanceFile = value; }
		}

        /// <summary>
        /// Custom render used in a template
        /// </summary>
		public static string GridCustomRender
		{
			get { return m_GridCustomRender; }
			set { m_GridCustomRender = value; }
		}

	}
}
