/*
 * Keeps an ordered list of value and text pairs for static controls and turns them into a single
 * string.
 */
using System.Collections;

namespace SyriVia.Patterns.PXTools.Helper
{
	public class HtmlControlValues
	{
		protected struct ValorTexto
		{
			private string m_Valor;
			private string m_Texto;
			
			public ValorTexto( string value , string text )
			{
				m_Valor = value;
				m_Texto = text;
			}
			
			public string Valor()
			{
				return m_Valor;
			}
			public string Texto()
			{
				return m_Texto;
			}
		}
		
		protected ArrayList m_List = new ArrayList();
		
		public void Add(string value, string text)
		{
			ValorTexto vt = new ValorTexto( value , text );
			m_List.Add( vt );
		}
		
		public void Clear()
		{
			m_List.Clear();
		}
		
		/// <summary>
		/// Joins each pair text first, then value, with commas between pairs: Add("1", "Yes") then
		/// Add("0", "No") gives "Yes:1,No:0", and an empty list gives an empty string.
		/// </summary>
		public override string ToString()
		{
			string strUltRetorno = "";
			foreach( ValorTexto vt in m_List)
			{
				strUltRetorno += ( ( strUltRetorno != string.Empty ? "," : "" ) + vt.Texto() + ":" + vt.Valor() ); 
			}
			return strUltRetorno;
		}
	}
}
