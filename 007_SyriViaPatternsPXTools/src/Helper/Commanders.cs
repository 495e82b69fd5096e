/*
 * Builds one Commander for each commanderForms element under a given XML node, then joins the text
 * they generate. Start, JSEvent and Script append each Commander's output in list order, and
 * Script also passes the stored KBModel. The other members enumerate and edit the list, so later
 * outputs reflect those changes.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Artech.Genexus.Common.Objects;
using SyriVia.Patterns.PXTools.Helper;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common;
using System.Xml;
namespace SyriVia.Patterns.PXTools.Helper
{
	public class Commanders : IEnumerable
	{
		private KBModel m_KBModel;
		private ArrayList m_List = new ArrayList();

		public Commanders(XmlNode node, string panelName, KBModel model)
        {
			this.m_KBModel = model;
			foreach(XmlNode node2 in node.SelectNodes("*//commanderForms"))
			{
				m_List.Add(new Commander(node2, node, panelName));
			}
		}
		public string Start() 
		{
			string resultado = "";
			foreach(Commander oCommander in this.m_List)
			{
				resultado += oCommander.Start();
			}
			return resultado;
		}
		public string JSEvent() 
		{
			string resultado = "";
			foreach(Commander oCommander in this.m_List)
			{
				resultado += oCommander.JSEvent();
			}
			return resultado;
		}
		public string Script() 
		{
			string resultado = "";
			string script = "";

			foreach (Commander oCommander in this.m_List)
			{
				script += oCommander.Script(this.m_KBModel);
			}

			// If no Commander returns script text, the method returns an empty string and emits no
			// wrapping calls.
			if (script != String.Empty)
			{
				resultado = "PLoadScripts.call(&Scripts )\r\n" + script + "PSetScripts.call(&Scripts )\r\n";
			}
			return resultado;
		}

		#region IEnumerable Members
		public IEnumerator GetEnumerator()
		{
			return this.m_List.GetEnumerator();
		}
		#endregion
	
		#region CollectionBase
		public int Count 
		{
			get
			{
				return this.m_List.Count;
			}
		}
	
		public int Add(Commander value) 
		{
			return (this.m_List.Add(value));
		}

		public void Insert(int index, Commander value) 
		{
			this.m_List.Insert(index, value);
		}

		public bool Contains(Commander value) 
		{
			return(this.m_List.Contains(value));
		}

		public int IndexOf(Commander value) 
		{
			return (this.m_List.IndexOf(value));
		}

		public void Clear() 
		{
			this.m_List.Clear();
		}

		public void Remove(Commander value) 
		{
			this.m_List.Remove(value);
		}

		public void RemoveAt(int index) 
		{
			this.m_List.RemoveAt(index);
		}
		#endregion
	}
}
