/*
 * Turns the "codes/code" children of an XML node into generated source text. GetCodeData joins
 * every code block of one type, wrapping named subroutines and control events in Sub/EndSub or
 * Event/EndEvent, while HasCodeData and HasControlCodeData report whether a matching block exists.
 * A code element counts only when its first child is a CDATA section. The constructor picks out
 * control events whose names start with a filter variable name. When the ShowRememberSearch grid
 * setting is true, Scripts uses those events to emit lines that change the search image once such
 * a control is used.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Parts;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Services;
using Artech.Architecture.Common.Descriptors;
using Artech.Architecture.BL.Framework.Services;
using Artech.Architecture.UI.Framework.Services;

namespace SyriVia.Patterns.PXTools.Helper
{
	public class CodesData
	{
		private XmlNode m_Node;
		/// <summary>
		/// Control-event code nodes whose name starts with a filter variable's name; filled only by
		/// the constructor and read only by Scripts.
		/// </summary>
		private ArrayList m_FilterControlEvents = new ArrayList();
		private bool m_ChangeSearchImage;
		private string m_EventAditionalCode;

		public CodesData(XmlNode node)
			: this(node, null, "")
		{
		}

		public CodesData(XmlNode node, string eventAditionalCode)
			: this(node, null, eventAditionalCode)
		{
		}

		public CodesData(XmlNode node, ArrayList filterVariables)
			: this(node, filterVariables, "")
		{
		}

		public CodesData(XmlNode node, ArrayList filterVariables, string eventAditionalCode)
		{
			m_Node = node;
			// Read once at construction; any value other than "true", ignoring case, makes Scripts
			// return an empty string.
			m_ChangeSearchImage = (GlobalConfigGeneral.Config.Grid("ShowRememberSearch").ToLower() == "true");
			m_EventAditionalCode = eventAditionalCode;

			if (filterVariables != null)
			{
				foreach (XmlNode code in node.SelectNodes("codes/code[@type='ControlEvent']"))
				{
					string name = Global.NodeName(code);
					string nameLower = name.ToLower();
					bool match = false;
					foreach (XmlNode variable in filterVariables)
					{
						// Variables from nodes named "attribute" get an "&" prefix, and the test
						// is a case-insensitive prefix match, so the name "Date" matches an event
						// named "&DateFrom.Click" as well as "&Date.Click".
						string varName = ((variable.Name == "attribute") ? "&" : "") + Global.NodeName(variable);
						if (nameLower.StartsWith(varName.ToLower()))
						{
							match = true;
						}
					}
					if (match)
					{
						m_FilterControlEvents.Add(code);
					}
				}
			}
		}

		public bool HasCodeData(string type)
		{
			return this.HasCodeData(type, "");
		}

		public bool HasCodeData(string type, string name)
		{
			foreach (XmlNode code in m_Node.SelectNodes("codes/code"))
			{
				if (Global.AttributeValue(code, "type") == type)
				{
					if (code.FirstChild != null && code.FirstChild is XmlCDataSection)
					{
						// An empty name matches every block of the given type.
						if (name == string.Empty || Global.NodeName(code).ToLower() == name.ToLower())
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		public bool HasControlCodeData(string type, string controlName)
		{
			foreach (XmlNode code in m_Node.SelectNodes("codes/code"))
			{
				if (Global.AttributeValue(code, "type") == type)
				{
					if (code.FirstChild != null && code.FirstChild is XmlCDataSection)
					{
						// A prefix match, so a control name of "&A" also finds code for
						// "&AB.Click".
						if (Global.NodeName(code).ToLower().StartsWith(controlName.ToLower()))
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		public string GetCodeData(string codeType)
		{
			string code = "";

			// The indent value carries across loop passes: once an unnamed Subroutine or
			// ControlEvent sets it to 0, later blocks are also written without indentation.
			int indent = 1;
			foreach (XmlNode node in m_Node.SelectNodes("codes/code"))
			{
				if (Global.AttributeValue(node, "type") == codeType)
				{
					if (node.FirstChild != null && node.FirstChild is XmlCDataSection)
					{
						bool addCode = false;
						string startLine = "";
						string endLine = "";
						string endCode = "";
						if (codeType == "Subroutine" || codeType == "ControlEvent")
						{
							if(Global.NodeName(node) != string.Empty)
							{
								if (codeType == "Subroutine")
								{
									startLine = "Sub '";
									endLine = "'";
									endCode = "EndSub";
								}
								else
								{
									startLine = "Event ";
									endLine = "";
									// Any extra event code, indented one level, goes before each
									// EndEvent.
									endCode = (m_EventAditionalCode != string.Empty ? Global.Indent(m_EventAditionalCode, 1, 0) + "\r\n" : "") + "EndEvent";
								}
								addCode = true;
							}
							else
							{
								indent = 0;
							}
						}
						code += "\r\n";
						if (addCode)
						{
							code += startLine + Global.NodeName(node) + endLine + "\r\n";
						}
						// For example, a Subroutine named "Init" yields a blank line, then "Sub
						// 'Init'", then the body indented one level, then "EndSub".
						code += TextFunctions.Indent(node.FirstChild.InnerText, indent) + "\r\n";
						if(addCode)
						{
							code += endCode + "\r\n";
						}
					}
				}
			}
			
			return code;
		}

		public string Scripts(bool includeLoadAndSet)
		{
			string code = "";
			if (m_ChangeSearchImage)
			{
				string searchNormal = GlobalConfigGeneral.Config.StandardAction("Search", "RememberImage");

				if (includeLoadAndSet)
				{
					code += "PLoadScripts.call(&Scripts )\r\n";
				}
				// Keeps each control to a single script line, and the first matching event seen
				// for it decides between the click form and the keydown form.
				ArrayList controlsAdded = new ArrayList();
				string textbox;
				foreach (XmlNode evento in m_FilterControlEvents)
				{
					textbox = ControlName(evento);
					if (textbox != string.Empty)
					{
						bool found = false;
						foreach (string added in controlsAdded)
						{
							if (textbox == added)
							{
								found = true;
								break;
							}
						}

						if (!found)
						{
							controlsAdded.Add(textbox);
							if (Global.NodeName(evento).ToLower().EndsWith(".click"))
							{
								code += "&Scripts.Add('AddImageSearchOnClick(\"' + " + textbox + ".InternalName + '\",\"' + imgSearch.InternalName + '\",\"' + " + searchNormal + ".Link() + '\");')\r\n";
							}
							else
							{
								code += "&Scripts.Add('document.getElementById(\"' + " + textbox + ".InternalName + '\").onkeydown = function(){ document.getElementById(\"' + imgSearch.InternalName + '\").src = \"' + " + searchNormal + ".Link() + '\" ;};')\r\n";
							}
						}
					}
				}

				if (includeLoadAndSet)
				{
					code += "PSetScripts.call(&Scripts )\r\n";
				}
			}

			return code;
		}

		/// <summary>
		/// Returns the text before the first dot, so "&amp;Name.Click" gives "&amp;Name"; a name
		/// with no dot, or one that starts with a dot, gives "".
		/// </summary>
		private string ControlName(XmlNode codeControlEvent)
		{
			string code = Global.NodeName(codeControlEvent);
			int index = code.IndexOf(".");
			if (index > 0)
			{
				return code.Substring(0, index);
			}
			else
			{
				return "";
			}
		}

	}
}
