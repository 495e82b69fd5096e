/*
 * Collects prompt nodes from a pattern's XML and turns them into generated GeneXus text: image or
 * grid-action HTML for the form, Prompt and visibility rules, variable declarations, and the code
 * fragments returned by StartCode, ScriptCode, RefreshCode and LoadCode. PromptLists holds several
 * PromptList objects. It forwards each call to them, concatenating their text or, for the HTML
 * methods, taking the first non-empty result. The pieces fit together only because every method
 * derives control names the same way from a prompt's parent node. The name is the parent's name
 * without a leading '&', prefixed with 'img' for Tabular or 'b'/'&b' for Grid, plus a 1-based
 * index per conditional call and sometimes 'Forced'. Lists must be added before generating
 * anything, since each PromptList gathers its nodes in its constructor and only reads them
 * afterwards.
 */
using System;
using System.Collections;
using System.Xml;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Helpers;

namespace SyriVia.Patterns.PXTools.Helper
{
	/// <summary>
	/// Shares one forced flag and one model across all added lists and passes them down to the
	/// calls that need them.
	/// </summary>
	public class PromptLists
	{
		/// <summary>
		/// When true, HasPrompt accepts any prompt child whatever its call type, and Rules attaches
		/// every unconditional prompt to its image.
		/// </summary>
		private bool m_IsForced;
		/// <summary>
		/// Used only by StartCode, where Tabular prompts build javascript links from the model.
		/// </summary>
		private KBModel m_Model;
		/// <summary>
		/// PromptList items in insertion order; the HTML methods stop at the first list that yields
		/// output, so order decides which list wins when two lists hold the same parent.
		/// </summary>
		private ArrayList m_PromptLists = new ArrayList();
		
		public PromptLists(bool isForced, KBModel model)
		{
			m_IsForced = isForced;
			m_Model = model;
		}
		/// <summary>
		/// The empty array makes the exclusion loop in the PromptList constructor do nothing, so
		/// every prompt under path is kept.
		/// </summary>
		public void Add(XmlNode root, string path, PromptList.Type type)
		{
			m_PromptLists.Add (new PromptList(root, path, new string[0], type));
		}

		public void Add(XmlNode root, string path, string[] excludeParents, PromptList.Type type)
		{
			m_PromptLists.Add (new PromptList(root, path, excludeParents, type));
		}


		/// <summary>
		/// True when the parent has a direct 'prompt' child and, unless forced, that prompt's call
		/// type attaches it to a control or it has at least one conditional call; a prompt meeting
		/// neither counts only when forced.
		/// </summary>
		public bool HasPrompt(XmlNode parent)
		{
			XmlNode node = parent.SelectSingleNode("prompt");
			if (node != null)
			{
				if (m_IsForced)
				{
					return true;
				}
				else
				{
					return Global.AttributeValue(node, "callType") == "Rule on Control" || Global.AttributeValue(node, "callType") == "Rule Forced on Control" || node.SelectNodes("conditionalCalls/conditionalCall").Count > 0;
				}
			}
			return false;
		}

		
		/// <summary>
		/// Returns the first non-empty fragment for the parent, or an empty string if no list holds
		/// a prompt directly under it.
		/// </summary>
		public string ToHtml(XmlNode parent)
		{
			foreach(PromptList promptList in m_PromptLists)
			{
				string html = promptList.ToHtml(parent);
				if (html != string.Empty)
				{
					return html;
				}
			}
			return "";
		}


		/// <summary>
		/// Same first-match search, but PromptList.ToHtmlGrid skips prompts whose call type does
		/// not attach to a control, so a list can be passed over although it holds the parent's
		/// prompt.
		/// </summary>
		public string ToHtmlGrid(XmlNode parent)
		{
			foreach(PromptList promptList in m_PromptLists)
			{
				string html = promptList.ToHtmlGrid(parent);
				if (html != string.Empty)
				{
					return html;
				}
			}
			return "";
		}

		/// <summary>
		/// The forced flag is handed down so unconditional prompts get an 'on' clause even without
		/// a control call type.
		/// </summary>
		public string Rules()
		{
			string ret = "";
			foreach(PromptList promptList in m_PromptLists)
			{
				ret += promptList.Rules(m_IsForced);
			}
			return ret;
		}


		public string TransactionRules()
		{
			string ret = "";
			foreach(PromptList promptList in m_PromptLists)
			{
				ret += promptList.TransactionRules();
			}
			return ret;
		}

		/// <summary>
		/// Registers the same grid names that DefineVariables declares; Tabular lists add nothing.
		/// </summary>
		public void ListVariablesName(CustomVariables aVars)
		{
			foreach(PromptList promptList in m_PromptLists)
			{
				promptList.ListVariablesName(aVars);
			}
		}
		
		public void DefineVariables(ObjectVariables aVars)
		{
			foreach(PromptList promptList in m_PromptLists)
			{
				promptList.DefineVariables(aVars);
			}
		}
		
		public string StartCode()
		{
			string ret = "";
			foreach(PromptList promptList in m_PromptLists)
			{
				ret += promptList.StartCode(m_Model);
			}
			return ret;
		}
		
		public string ScriptCode()
		{
			string ret = "";
			foreach(PromptList promptList in m_PromptLists)
			{
				ret += promptList.ScriptCode();
			}
			return ret;
		}
		
		public string RefreshCode()
		{
			string ret = "";
			foreach(PromptList promptList in m_PromptLists)
			{
				ret += promptList.RefreshCode();
			}
			return ret;
		}

		public string LoadCode()
		{
			string ret = "";
			foreach(PromptList promptList in m_PromptLists)
			{
				ret += promptList.LoadCode();
			}
			return ret;
		}

	}

	/// <summary>
	/// Holds the prompt nodes found under one path and generates every piece of text for them in
	/// the naming scheme chosen by m_Type.
	/// </summary>
	public class PromptList
	{
		/// <summary>
		/// Tabular uses 'img' image controls with visibility toggling; Grid uses 'b'/'&amp;b'
		/// variables with bitmaps.
		/// </summary>
		public enum Type
		{
			Tabular,
			Grid
		}

		private Type m_Type;
		/// <summary>
		/// Kept prompt nodes in document order; the numbering in every generator follows this order
		/// and the order of the conditionalCall children.
		/// </summary>
		private ArrayList m_PromptNodes = new ArrayList();

		public PromptList(XmlNode root, string path, string[] excludeParents, Type type)
		{
			m_Type = type;

			// An empty path leaves the list empty, so every generator returns empty text for it.
			if (path != string.Empty)
			{
				// '//prompt' matches prompts at any depth below path; a prompt is dropped when
				// Global.HasParentNode reports a match for any entry of excludeParents.
				foreach(XmlNode promptNode in root.SelectNodes(path + "//prompt"))
				{
					
					bool exclude = false;
					foreach(string excludeLevel in excludeParents)
					{
						if (Global.HasParentNode(promptNode, excludeLevel))
						{
							exclude = true;
							break;                          
						}
					}
					if (!exclude)
					{
						m_PromptNodes.Add(promptNode);
					}
				}
			}
		}
		/// <summary>
		/// Returns action HTML for the first prompt whose direct parent is the given node and whose
		/// call type attaches it to a control; other prompts are skipped and the search goes on.
		/// </summary>
		public string ToHtmlGrid(XmlNode parent)
		{
			foreach(XmlNode promptNode in m_PromptNodes)
			{
				if (promptNode.ParentNode == parent)
				{
					if (Global.AttributeValue(promptNode, "callType") == "Rule on Control" || Global.AttributeValue(promptNode, "callType") == "Rule Forced on Control")
					{
						string html = "";
						if (promptNode.SelectNodes("conditionalCalls/conditionalCall").Count > 0)
						{
							// One action per conditional call, numbered from 1: two calls under a
							// control named '&Code' give 'bCode1' and 'bCode2', the names
							// DefineVariables declares.
							for(int i = 1; i <= promptNode.SelectNodes("conditionalCalls/conditionalCall").Count; i++)
							{
								string name = Global.NodeName(promptNode.ParentNode);
								string bName = "b" + (name.StartsWith("&") ? name.Substring(1) : name) + i.ToString();

								html += PXTForm.GridImageAction(bName);
							}
						}
						else
						{
							string name = Global.NodeName(promptNode.ParentNode);
							string bName = "b" + (name.StartsWith("&") ? name.Substring(1) : name);

							html += PXTForm.GridImageAction(bName);
						}
						return html;
					}
				}
			}
			return "";
		}
		/// <summary>
		/// Returns image HTML for the first prompt whose direct parent is the given node; unlike
		/// the grid form it does not check the call type.
		/// </summary>
		public string ToHtml(XmlNode parent)
		{
			foreach(XmlNode promptNode in m_PromptNodes)
			{
				if (promptNode.ParentNode == parent)
				{
					string html = "";
					// Each conditional call gets its own numbered image cell in a one-row table,
					// plus a 'Forced' image cell when the call type is forced; TransactionRules
					// and RefreshCode toggle which of these is visible.
					if (promptNode.SelectNodes("conditionalCalls/conditionalCall").Count > 0)
					{
						html += PXTForm.BeginTable() + PXTForm.Tag("TR");
						for(int i = 1; i <= promptNode.SelectNodes("conditionalCalls/conditionalCall").Count; i++)
						{
							string name = Global.NodeName(promptNode.ParentNode);
							string imgName = "img" + (name.StartsWith("&") ? name.Substring(1) : name) + i.ToString();
							html += PXTForm.Tag("TD") + PXTForm.Image(imgName, GlobalConfigGeneral.Config.Theme("Prompt"), "", GlobalConfigGeneral.Config.Image("Prompt")) + PXTForm.Tag("/TD");
							
							if (Global.AttributeValue(promptNode, "callType") == "Rule Forced on Control")
							{
								html += PXTForm.Tag("TD") + PXTForm.Image(imgName + "Forced", GlobalConfigGeneral.Config.Theme("Prompt"), "", GlobalConfigGeneral.Config.Image("Prompt")) + PXTForm.Tag("/TD");
							}
						}
													
						html += PXTForm.Tag("/TR") + WebForm.EndTable();
					}
					else
					{
						string name = Global.NodeName(promptNode.ParentNode);
						string imgName = "img" + (name.StartsWith("&") ? name.Substring(1) : name);						

						// A single unconditional image needs no table; the forced case puts the
						// plain image and the 'Forced' image side by side in one row.
						bool hasForcedImage = false;
						if (Global.AttributeValue(promptNode, "callType") == "Rule Forced on Control")
						{
							html += PXTForm.BeginTable() + PXTForm.Tag("TR") + PXTForm.Tag("TD");							
							hasForcedImage = true;
						}

						html += PXTForm.Image(imgName, GlobalConfigGeneral.Config.Theme("Prompt"), "", GlobalConfigGeneral.Config.Image("Prompt"));

						if (hasForcedImage)
						{
							html += PXTForm.Tag("/TD") + PXTForm.Tag("TD") + PXTForm.Image(imgName + "Forced", GlobalConfigGeneral.Config.Theme("Prompt"), "", GlobalConfigGeneral.Config.Image("Prompt")) + PXTForm.Tag("/TD") + PXTForm.Tag("/TR") + WebForm.EndTable();
						}
													
					}

					return html;
				}
			}
			return "";
		}

		/// <summary>
		/// Emits one Prompt rule per conditional call, or one per unconditional prompt, each line
		/// ending in CRLF.
		/// </summary>
		public string Rules(bool isForced)
		{
			string ret = "";
			foreach(XmlNode promptNode in m_PromptNodes)
			{
				if (promptNode.SelectNodes("conditionalCalls/conditionalCall").Count > 0)
				{
					int i = 1;
					foreach(XmlNode conditionalCallNode in promptNode.SelectNodes("conditionalCalls/conditionalCall"))
					{
						string objName = Global.AttributeValue(conditionalCallNode, "gxObject");
						string ctrlName = Global.NodeName(promptNode.ParentNode);
						// Grid rules target the '&b' variable, Tabular rules the 'img' control:
						// the first call under '&Code' gives '&bCode1' or 'imgCode1'.
						string imageName = (m_Type == Type.Grid ? "&b" : "img") + (ctrlName.StartsWith("&") ? ctrlName.Substring(1) : ctrlName) + i.ToString();

						ParameterList parms = new ParameterList(conditionalCallNode);

						ret += string.Format("Prompt({0}) on {1} ;", parms.PromptAndParms(objName), imageName) + "\r\n";
						
						// For a forced Tabular prompt the image carrying the rule gets the
						// InvisibleImage class; StartCode gives the 'Forced' image its javascript
						// link.
						if (m_Type == PromptList.Type.Tabular && Global.AttributeValue(promptNode, "callType") == "Rule Forced on Control")
						{
							ret += string.Format("{0}.Class = 'InvisibleImage';", imageName) + "\r\n";
						}
						i++;
					}
				}
				else
				{
					string objName = Global.AttributeValue(promptNode, "gxObject");
					string ctrlName = Global.NodeName(promptNode.ParentNode);
					string imageName = (m_Type == Type.Grid ? "&b" : "img") + (ctrlName.StartsWith("&") ? ctrlName.Substring(1) : ctrlName);

					ParameterList parms = new ParameterList(promptNode);
					ret += string.Format("Prompt({0})", parms.PromptAndParms(objName));
					// Without a control call type and without the forced flag, the rule is emitted
					// with no 'on' clause.
					if (isForced || Global.AttributeValue(promptNode, "callType") == "Rule on Control" || Global.AttributeValue(promptNode, "callType") == "Rule Forced on Control")
					{
						ret += " on " + imageName;
					}
					ret += " ;\r\n";

					if (m_Type == PromptList.Type.Tabular && Global.AttributeValue(promptNode, "callType") == "Rule Forced on Control")
					{
						ret += string.Format("{0}.Class = 'InvisibleImage';", imageName) + "\r\n";
					}
				}
			}
			return ret;
		}
		
		
		/// <summary>
		/// Only prompts with conditional calls produce output: each call yields a pair of rules,
		/// visible when its condition holds and hidden otherwise.
		/// </summary>
		public string TransactionRules()
		{
			string ret = "";
			foreach(XmlNode promptNode in m_PromptNodes)
			{
				if (promptNode.SelectNodes("conditionalCalls/conditionalCall").Count > 0)
				{
					int i = 1;
					foreach(XmlNode conditionalCallNode in promptNode.SelectNodes("conditionalCalls/conditionalCall"))
					{
						string name = Global.NodeName(promptNode.ParentNode);
						string imgName = "img" + (name.StartsWith("&") ? name.Substring(1) : name) + i.ToString();

						// For a forced Tabular prompt the toggled image is the 'Forced' one
						// created by ToHtml.
						if (m_Type == PromptList.Type.Tabular && Global.AttributeValue(promptNode, "callType") == "Rule Forced on Control")
						{
							imgName += "Forced";
						}

						// The condition text is inserted verbatim; it is parenthesised before
						// .NOT. so a compound condition is negated as a whole.
						ret += string.Format("{0}.Visible = 1 If {1};", imgName, Global.AttributeValue(conditionalCallNode, "condition")) + "\r\n";
						ret += string.Format("{0}.Visible = 0 If .NOT. ({1});", imgName, Global.AttributeValue(conditionalCallNode, "condition")) + "\r\n";
						
						i++;
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// Grid only, and only for prompts whose call type attaches them to a control.
		/// </summary>
		public void ListVariablesName(CustomVariables aVars)
		{
			if (m_Type == Type.Grid)
			{
				foreach(XmlNode promptNode in m_PromptNodes)
				{
					if (Global.AttributeValue(promptNode, "callType") == "Rule on Control" || Global.AttributeValue(promptNode, "callType") == "Rule Forced on Control")
					{
						string name = Global.NodeName(promptNode.ParentNode);
						// A numeric suffix is added per conditional call, as in DefineVariables;
						// without conditional calls a single unnumbered name is listed.
						int count = promptNode.SelectNodes("conditionalCalls/conditionalCall").Count;
						// With count 0 the loop runs once with i = 0; with count 3 it runs for i =
						// 1, 2, 3.
						for(int i = (count > 0 ? 1 : 0); i <= count; i++)
						{
							string bName = "b" + (name.StartsWith("&") ? name.Substring(1) : name) + (count > 0 ? i.ToString() : "");
					
							CustomVariable aVar = new CustomVariable(bName);
							aVar.Type = eDBType.VARCHAR;
							aVars.Add(aVar);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Declares the same 'b' names as ListVariablesName as VARCHAR through AddCommon, passing
		/// 'Prompt' as the second argument; Tabular lists declare nothing.
		/// </summary>
		public void DefineVariables(ObjectVariables aVars)
		{
			
			if (m_Type == Type.Grid)
			{
				foreach(XmlNode promptNode in m_PromptNodes)
				{
					if (Global.AttributeValue(promptNode, "callType") == "Rule on Control" || Global.AttributeValue(promptNode, "callType") == "Rule Forced on Control")
					{
						if (promptNode.SelectNodes("conditionalCalls/conditionalCall").Count > 0)
						{
							for(int i = 1; i <= promptNode.SelectNodes("conditionalCalls/conditionalCall").Count; i++)
							{
								string name = Global.NodeName(promptNode.ParentNode);
								string bName = "b" + (name.StartsWith("&") ? name.Substring(1) : name) + i.ToString();
						
								aVars.AddCommon (bName, "Prompt", Artech.Genexus.Common.eDBType.VARCHAR);
							}
						}
						else
						{
							string name = Global.NodeName(promptNode.ParentNode);
							string bName = "b" + (name.StartsWith("&") ? name.Substring(1) : name);
						
							aVars.AddCommon (bName, "Prompt", Artech.Genexus.Common.eDBType.VARCHAR);
						}
					}
				}
			}
		}
		
		public string StartCode(KBModel kbModel)
		{
			string ret = "";
			foreach(XmlNode promptNode in m_PromptNodes)
			{
				// Because && binds tighter than ||, this admits Grid prompts with 'Rule on
				// Control' and prompts of either type with 'Rule Forced on Control'.
				if (m_Type == Type.Grid && Global.AttributeValue(promptNode, "callType") == "Rule on Control" || Global.AttributeValue(promptNode, "callType") == "Rule Forced on Control")
				{
					if (promptNode.SelectNodes("conditionalCalls/conditionalCall").Count > 0)
					{
						int i = 1;
						foreach(XmlNode conditionalCallNode in promptNode.SelectNodes("conditionalCalls/conditionalCall"))
						{
							string name = Global.NodeName(promptNode.ParentNode);
							string imageName = (m_Type == Type.Grid ? "&b" : "img") + (name.StartsWith("&") ? name.Substring(1) : name) + i.ToString();
							string imageForcedName = (m_Type == Type.Grid ? "&b" : "img") + (name.StartsWith("&") ? name.Substring(1) : name) + i.ToString() + "Forced";
							
							// Grid loads the prompt bitmap into the variable; Tabular hides the
							// plain image and points the 'Forced' image at a javascript call built
							// from the call's object and parameters.
							if (m_Type == Type.Grid)
							{
								ret += string.Format("{0}.FromImage(\"{1}\")", imageName, GlobalConfigGeneral.Config.Image("Prompt")) + "\r\n";
							}
							else
							{
								string objName = Global.AttributeValue(conditionalCallNode, "gxObject");
								ParameterList parms = new ParameterList(conditionalCallNode);
								ret += string.Format("{0}.Visible = 0", imageName) + "\r\n";
								ret += string.Format("{0}.Link = \"javascript:{1}\"", imageForcedName, parms.PromptAndParmsToJavascriptString(objName, kbModel)) + "\r\n";
							}

							i++;
						}
					}
					else
					{
						string name = Global.NodeName(promptNode.ParentNode);
						string imageName = (m_Type == Type.Grid ? "&b" : "img") + (name.StartsWith("&") ? name.Substring(1) : name);
						string imageForcedName = (m_Type == Type.Grid ? "&b" : "img") + (name.StartsWith("&") ? name.Substring(1) : name) + "Forced";

						if (m_Type == Type.Grid)
						{
							ret += string.Format("{0}.FromImage(\"{1}\")", imageName, GlobalConfigGeneral.Config.Image("Prompt")) + "\r\n";
						}
						else
						{
							string objName = Global.AttributeValue(promptNode, "gxObject");
							ParameterList parms = new ParameterList(promptNode);
							ret += string.Format("{0}.Visible = 0", imageName) + "\r\n";
							ret += string.Format("{0}.Link = \"javascript:{1}\"", imageForcedName, parms.PromptAndParmsToJavascriptString(objName, kbModel)) + "\r\n";
						}
						

					}
				}
			}
			return ret;
		}
		
		/// <summary>
		/// Only Grid prompts with the forced call type and no conditional calls get a line,
		/// registering a GridPromptForcedFix call with the variable name, the object name and the
		/// parameters as a javascript array.
		/// </summary>
		public string ScriptCode()
		{
			string ret = "";
			foreach(XmlNode promptNode in m_PromptNodes)
			{
				if (m_Type == Type.Grid && Global.AttributeValue(promptNode, "callType") == "Rule Forced on Control" && promptNode.SelectNodes("conditionalCalls/conditionalCall").Count <= 0)
				{
					string objName = Global.AttributeValue(promptNode, "gxObject");
					string name = Global.NodeName(promptNode.ParentNode);
					// The condition above requires Grid, so the prefix here is always '&b'.
					string imageName = (m_Type == Type.Grid ? "&b" : "img") + (name.StartsWith("&") ? name.Substring(1) : name) ;

					ParameterList parms = new ParameterList(promptNode);
					
					ret += "&Scripts.Add('GridPromptForcedFix(\"" + imageName + "\",\"" + objName + "\", new Array(" + parms.PromptParmsToJavascriptArray() + "));')" + "\r\n";


				}
			}
			return ret;
		}
		

		/// <summary>
		/// Tabular only: for every prompt with conditional calls, each call emits an If/Else/EndIf
		/// block that shows the numbered image, or its 'Forced' counterpart, when the condition
		/// holds and hides it otherwise.
		/// </summary>
		public string RefreshCode()
		{
			string ret = "";
			if (m_Type == Type.Tabular)
			{
				foreach(XmlNode promptNode in m_PromptNodes)
				{
					if (promptNode.SelectNodes("conditionalCalls/conditionalCall").Count > 0)
					{
						int i = 1;
						foreach(XmlNode conditionalCallNode in promptNode.SelectNodes("conditionalCalls/conditionalCall"))
						{
							string name = Global.NodeName(promptNode.ParentNode);
							string imgName = "img" + (name.StartsWith("&") ? name.Substring(1) : name) + i.ToString();

							if (Global.AttributeValue(promptNode, "callType") == "Rule Forced on Control")
							{
								imgName += "Forced";
							}

							ret += "If " + Global.AttributeValue(conditionalCallNode, "condition") + "\r\n";
							ret += TextFunctions.Indent(imgName + ".Visible = 1 ") + "\r\n";
							ret += "Else\r\n";
							ret += TextFunctions.Indent(imgName + ".Visible = 0 ") + "\r\n";
							ret += "EndIf\r\n";
							i++;
						}
					}
				}
			}
            
			return ret;
		}

		/// <summary>
		/// Grid only: for each conditional call, the numbered '&amp;b' variable gets the prompt
		/// image when the condition holds and the actionDisabled image otherwise.
		/// </summary>
		public string LoadCode()
		{
			string ret = "";
			if (m_Type == Type.Grid)
			{
				foreach(XmlNode promptNode in m_PromptNodes)
				{
					if (promptNode.SelectNodes("conditionalCalls/conditionalCall").Count > 0)
					{
						int i = 1;
						foreach(XmlNode conditionalCallNode in promptNode.SelectNodes("conditionalCalls/conditionalCall"))
						{
							string name = Global.NodeName(promptNode.ParentNode);
							string bName = "&b" + (name.StartsWith("&") ? name.Substring(1) : name) + i.ToString();

							ret += "If " + Global.AttributeValue(conditionalCallNode, "condition") + "\r\n";
							ret += TextFunctions.Indent(bName + ".Bitmap = " + GlobalConfigGeneral.Config.Image("Prompt") + ".Link") + "\r\n";
							ret += "Else\r\n";
							ret += TextFunctions.Indent(bName + ".Bitmap = " + GlobalConfigGeneral.Config.Image("actionDisabled") + ".Link") + "\r\n";
							ret += "EndIf\r\n";
							i++;
						}
					}
				}
			}
            
			return ret;
		}


	}
}
