/*
 * Holds one static ParameterRequestConfig shared by every caller. FromXml replaces it with one
 * built from an XmlDocument, the Config setter can replace it directly, and it stays null until
 * either runs.
 */
using System.Xml;

namespace SyriVia.Patterns.PXParameterRequest.Helpers
{
	public class GlobalParameterRequestConfig
	{
		public GlobalParameterRequestConfig(){}
		#region Atributos

			private static ParameterRequestConfig m_Config;

		#endregion

		#region Metodos

		public static void FromXml(XmlDocument document)
		{
			m_Config = new ParameterRequestConfig(document);
		}
		#endregion

		#region Propiedades
		public static ParameterRequestConfig Config
		{
			get
			{
				return m_Config;
			}
			set
			{
				m_Config = value;
			}
		}
		#endregion

	}
}
