/*
 * Generates program code and browser script for a tab-style selector defined by an XML node whose
 * child elements are its options. The constructor finds the matching variable or attribute and
 * attaches a validation command that calls SelectCommanderValue. Start emits the code that builds
 * one tab per option. Script emits the <Name>_Value2Position function that this command relies on.
 * All three pieces embed the same panel, name and option count.
 */
using System;
using System.Xml;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common;

namespace SyriVia.Patterns.PXTools.Helper
{
	public class Commander
	{
		XmlNode m_node;
		string m_Name;
		string m_Panel;
		XmlNode m_MainNode;

		public Commander(XmlNode node, XmlNode mainNode, string panelName)
		{
			m_node = node;
			m_Name = Global.AttributeValue(m_node, "name");
			m_Panel = panelName;
			// m_MainNode must be set before GetCommanderNode runs on the next line, because the
			// search reads it.
			m_MainNode = mainNode;

			XmlNode nodeVar = GetCommanderNode();

			if (nodeVar != null)
			{
				// For panel P, name Color and three options, this builds: &RunScript =
				// "SelectCommanderValue('P','Color',Color_Value2Position(),3)", then Refresh on
				// the next line.
				string jsEvent = "&RunScript = \"SelectCommanderValue('" +
					m_Panel + "','" + m_Name + "'," + 
					m_Name + "_Value2Position()," + m_node.ChildNodes.Count + ")\"\r\nRefresh";
				
				XmlFix.AddCommandOnAttribute(nodeVar, jsEvent, "isValid");
			}
		}

		/// <summary>
		/// Variables are searched before attributes, and the first match wins. A name matches with
		/// or without a leading ampersand. Returns null when nothing matches.
		/// </summary>
		private XmlNode GetCommanderNode()
		{
			foreach (XmlNode variable in m_MainNode.SelectNodes("*//variable"))
			{
				if (Global.NodeName(variable) == m_Name || Global.NodeName(variable) == "&" + m_Name)
					return variable;
			}
			foreach (XmlNode attribute in m_MainNode.SelectNodes("*//attribute"))
			{
				if (Global.NodeName(attribute) == m_Name || Global.NodeName(attribute) == "&" + m_Name)
					return attribute;
			}
			return null;
		}
		public string Start()
		{
			string progStart;
			progStart = "";
			progStart += "&sTabs.Tabs.Clear()\r\n";
			// Adds one tab per option, so tab positions match the 1-based positions returned by
			// the generated Value2Position function.
			for (int i = 1; i<= m_node.ChildNodes.Count; i++)
				progStart += "&sTabs.Tabs.Add(&Tab)\r\n";
			progStart += "&sTabs.Type   = TabType.Form\r\n" +
				"&sTabs.Name   = \"" + m_Name + "\"\r\n" + 
				"&sTabs.Hide   = Boolean.True\r\n" + 
				"&sTabs.Active = udp(PPEXE_DeTab05 ,&PgmName ,\"" + m_Name + "\" ,'0')\r\n" +
				"call(PPEXE_DeTab06 ,&Pgmname ,&sTabs ,&sHTML )\r\n" +
				"htm" + m_Name + "Ini.Caption = &sHTML.Initial\r\n" +
				"htm" + m_Name + "Fin.Caption = &sHTML.Final\r\n";

			return progStart;
		}
		public string JSEvent()
		{
			return "";
		}
		public string Script(KBModel model)
		{
			string jsEvent;
            bool numeric;
			string quotes;
			jsEvent = "";
            XmlNode nodeVar = GetCommanderNode();
            // A missing node counts as non-numeric, so option values are compared as quoted
            // strings.
            numeric = nodeVar != null && Global.NodeDataType(nodeVar, model) == eDBType.NUMERIC;
			quotes = (numeric) ? "" : "\"";

			jsEvent += "&Scripts.Add('" +
				"function " + m_Name + "_Value2Position() { " + 
				"var position = 0 ; var control = getElementWithId(\"' + &" + m_Name + ".InternalName + '\") ; var value = control.options[control.selectedIndex].value ; ";
			int i = 1;
			// With options A and B, this appends if (value == "A") position = 1; else if (value ==
			// "B") position = 2;. The function returns 0 when no option matches.
			foreach (XmlNode child in m_node.ChildNodes)
			{
				if (i != 1) jsEvent += "else ";
				jsEvent += "if (value == " + quotes + Global.AttributeValue(child, "value") + quotes + ") position = " + i + "; ";				
				++i;
			}
			jsEvent += "return position; }')\r\n";

			// Skips the width-alignment scripts when the selector's direct parent is a category or
			// filterCategory element.
			if (m_node.ParentNode.Name != "category" && m_node.ParentNode.Name != "filterCategory")
			{
				for (int i2 = 1; i2 <= m_node.ChildNodes.Count; ++i2)
				{
					jsEvent += "&Scripts.Add('document.getElementById(\"" + m_Panel + "_" + 
						m_Name + i2.ToString() + "FirstLabelCell\").style.width = document.getElementById(\"" + 
						m_Panel + "_" + 
						Global.AttributeValue(m_node, "formCaption") + "FirstLabelCell\").offsetWidth ;')\r\n";
				}
				jsEvent += "&Scripts.Add('if (what == \"ie\") document.getElementById(\"" + 
					m_Panel + "_" + m_Name + "FormsCell\").style.width = 1 ;')\r\n";
			}

			jsEvent += "&Scripts.Add('SelectCommanderValue(\"" + m_Panel + "\",\"" + m_Name + "\",' + Trim(&sTabs.Active) + "
				+ "'," + m_node.ChildNodes.Count + ");')\r\n";

			return jsEvent;
		}
	}
} 
