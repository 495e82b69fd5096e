/*
 * Builds GeneXus source fragments from the parameter nodes of a pattern XML element: parm rules,
 * call and prompt invocations, JavaScript prompt and return calls, event code and where
 * conditions. The constructor sets the XPath used by most members, falling back from
 * parameters/parameter to inOutParameters/inOutParameter, and a prompt flag that changes how typed
 * parameters are written. Output and InOut parameters map to companion variables named with the
 * &Out prefix, filled by EventEnter and copied back by EventStart. The list of out variables
 * missing from the form is loaded once and cached for the two NonFormOutVariables methods.
 */
using System;
using System.Xml;
using System.Collections;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Services;
using Artech.Genexus.Common.Helpers;


namespace SyriVia.Patterns.PXTools.Helper
{
	#region ParameterList
	public class ParameterList
	{		
		/// <summary>
		/// WindowType.None adds no trailing window variable in List and ListAsVariables; the other
		/// four add the matching Variables.ObjectVar value.
		/// </summary>
		public enum WindowType {Self = 0, Popup = 1, Modal = 2, Embedded = 3, None = 4}
		public enum CommandType {Call = 0, Link = 1, Create = 2, Submit = 3, Udp = 4}
		private XmlNode m_root;
		private string xPath = "parameters/parameter";		
		private ArrayList a_NonFormOutVariables;
		
		public static string VariablePrefix = "&Out";
		
		private bool m_IsPromptParameters = false;

		/// <summary>
		/// With no parameters/parameter children the list switches to
		/// inOutParameters/inOutParameter and is treated as prompt parameters, even if that path is
		/// empty too.
		/// </summary>
		public ParameterList(XmlNode root)
		{
			m_root = root;
			if (m_root.SelectNodes(xPath).Count == 0 )
			{
				xPath = "inOutParameters/inOutParameter";
				m_IsPromptParameters = true;
			}
		}
		/// <summary>
		/// Same path fallback, but prompt mode comes from the argument and not from which path was
		/// chosen.
		/// </summary>
		public ParameterList(XmlNode root, bool isPromptParameters)
		{
			m_root = root;
			if (m_root.SelectNodes(xPath).Count == 0 )
			{
				xPath = "inOutParameters/inOutParameter";
			}
			m_IsPromptParameters = isPromptParameters;
		}

		/// <summary>
		/// Gives each parameter with an empty callerName its own node name as caller name, adding
		/// the attribute when there is no callerName child; CallerList then lists these values.
		/// </summary>
		public void FixCalledCallerParameters() 
		{
			if (m_root != null)
			{
				foreach (XmlNode child in m_root.SelectNodes(xPath))
				{		
					if(Global.AttributeValue(child, "callerName") == string.Empty)	
					{
						if (child["callerName"] == null)
						{

							XmlAttribute caller = child.OwnerDocument.CreateAttribute("callerName");
							child.Attributes.Append(caller);
							caller.Value = Global.NodeName(child);
						}
						else
						{
							child["callerName"].Value = Global.NodeName(child);
						}
					}
				}
			}
		}

		public bool HasParameters()
		{ return m_root.SelectNodes(xPath).Count > 0;}
		public XmlNode CallerNode()
		{ return m_root;}
		
		public XmlNodeList ListNodes()
		{ return ListNodes("");}
		public XmlNodeList ListNodes(string prefix)
		{ 
			// Type filtering applies only in prompt mode with a prefix; "in" (any case) also
			// matches parameters with an empty type, while any other prefix must match the type
			// exactly, e.g. "Out" selects @type="Out".
			if (prefix == string.Empty || !m_IsPromptParameters)
			{
				return m_root.SelectNodes(xPath);
			}
			else
			{
				if (prefix.ToLower() == "in")
					return m_root.SelectNodes(xPath + "[@type=\"In\" or @type=\"\"]" );
				else
					return m_root.SelectNodes(xPath + "[@type=\"" + prefix + "\"]" );
			}
		}


		public string CallerList() 
		{ return List("", "", "callerName", WindowType.Self);}
		public string List()
		{ return List("", "", WindowType.Self);}
		public string List(bool inParmRule)
		{ return List("", "", "name", WindowType.Self, inParmRule);}
		public string List(WindowType type)
		{ return List("", "", type);}
		public string List(string prefix)
		{ return List(prefix, "", WindowType.Self);}
		public string List(string prefix, WindowType type)
		{ return List(prefix, "", type);}
		public string List(string prefix, string suffix)
		{ return List(prefix, suffix, WindowType.Self);}
		public string List(string prefix, string suffix, WindowType type)
		{ return List(prefix, suffix, "name", type);}
		public string List(string prefix, string suffix, string attName, WindowType type)
		{ return List(prefix, suffix, attName, type, false);}
		
		/// <summary>
		/// Joins the attName values with ", "; a parameter with a type is written as "Type: name",
		/// otherwise the prefix is used, and suffix is appended. E.g. in prompt mode, name "&amp;X"
		/// with type "Out" gives "Out: &amp;OutX"; name "A" without type and prefix "in:" gives
		/// "in:A".
		/// </summary>
		public string List(string prefix, string suffix, string attName, WindowType type, bool inParmRule)
		{
			string ret = "";
			if (m_root != null)
			{

				foreach (XmlNode Node in m_root.SelectNodes(xPath))
				{			
					string sNodeName = Global.AttributeValue(Node, attName);
					string sNodeType = "";

					if (Global.AttributeValue(Node, "type") != string.Empty)
					{
						sNodeType = Global.AttributeValue(Node, "type") + ": ";
						if (m_IsPromptParameters && Global.AttributeValue(Node, "type") != "In" )
						{
							sNodeType = sNodeType + VariablePrefix;
							if (sNodeName.StartsWith("&"))
							{
								sNodeName = sNodeName.Substring(1);
							}
						}						
					}else
						sNodeType = prefix;
					
					
					ret = ret + (ret != "" ? ", " : "")  + sNodeType + sNodeName + suffix;
				}
			}
			// With WindowType.None nothing follows the list, and with an empty list the window
			// variable stands alone; inParmRule writes "in: " right before the window variable.
			if ( ret != string.Empty && type != WindowType.None)
				ret += ", ";
			if (inParmRule)
				ret += "in: ";

			switch(type)
			{
				case WindowType.Self:	ret += Variables.ObjectVar("Self");		break;
				case WindowType.Popup:	ret += Variables.ObjectVar("Popup");	break;
				case WindowType.Modal:	ret +=  Variables.ObjectVar("Modal");		break;
				case WindowType.Embedded:	ret += Variables.ObjectVar("Embedded");	break;
			}

			return ret;
		}

		public string ListAsVariables() 
		{ return ListAsVariables("", WindowType.Self);}
		public string ListAsVariables(WindowType type)
		{ return ListAsVariables("", type);}
		public string ListAsVariables(WindowType type, bool excludeOutParms)
		{ return ListAsVariables("", type, excludeOutParms, false);}
		public string ListAsVariables(WindowType type, bool excludeOutParms, bool ignorePrefixes)
		{ return ListAsVariables("", type, excludeOutParms, ignorePrefixes);}
		public string ListAsVariables(string prefix) 
		{ return ListAsVariables(prefix, WindowType.Self);}
		public string ListAsVariables(string prefix, WindowType type)
		{ return ListAsVariables(prefix, type, false, false);}
		public string ListAsVariables(string prefix, WindowType type, bool excludeOutParms)
		{ return ListAsVariables(prefix, type, excludeOutParms, false);}
		/// <summary>
		/// Like List, but every name is written as a variable, with &amp; added when
		/// Global.IsVariable rejects it, and the type in lower case. excludeOutParms keeps only In
		/// parameters; ignorePrefixes drops type and prefix text. E.g. variable &amp;X of type In
		/// gives "in: &amp;X".
		/// </summary>
		public string ListAsVariables(string prefix, WindowType type, bool excludeOutParms, bool ignorePrefixes)
		{
			string ret = "";
			foreach (XmlNode Node in m_root.SelectNodes(xPath))
			{	
				ParameterType parameterType = Global.ParseParameterType(Global.AttributeValue(Node, "type"));
				if (!(excludeOutParms == true && parameterType != ParameterType.In))
				{
					// InOut is treated like Out; only attribute names (no leading &) are
					// redirected to the &Out variable.
					bool isOutParm = (parameterType == ParameterType.InOut || parameterType == ParameterType.Out)
						&& !Global.NodeName(Node).StartsWith("&");

					string sNodeName = Global.NodeName(Node);
					if (!Global.IsVariable(sNodeName))
						sNodeName = "&" + sNodeName;

					string sNodeType = "";
					if (!ignorePrefixes)
					{
						if (Global.AttributeValue(Node, "type") != string.Empty)
						{
							sNodeType = parameterType.ToString().ToLower() + ": " + (isOutParm==true ? VariablePrefix : "");
						}
						else	
							sNodeType = prefix;
				}
				
					
					ret = ret + (ret != ""  ? ", " : "")+ sNodeType + sNodeName;
				}			
			}
			if ( ret != ""  && type != WindowType.None)
				ret += " ,";
			switch(type)
			{
				case WindowType.Self:	ret += Variables.ObjectVar("Self");		break;
				case WindowType.Popup:	ret += Variables.ObjectVar("Popup");	break;
				case WindowType.Modal:	ret += Variables.ObjectVar("Modal");	break;
				case WindowType.Embedded:	ret += Variables.ObjectVar("Embedded");	break;
			}

			return ret;
		}
		
		/// <summary>
		/// RuleToPrompt writes "in: " before the Self window variable, while Rule uses "in:" as the
		/// prefix for parameters without a type.
		/// </summary>
		public string RuleToPrompt()
		{
			string parm = List(true);
			if (parm != "")
				return string.Format("parm({0});",parm);
			return "";
		}
		public string Rule()
		{
			string parm = List("in:");
			if (parm != "")
				return string.Format("parm({0});",parm);
			return "";
		}
		public string RuleWithVariables()
		{ return RuleWithVariables(WindowType.Self);}
		public string RuleWithVariables(WindowType windowType)
		{
			string parm = ListAsVariables("", windowType);
			if (parm != "")
				return string.Format("parm({0});",parm);
			return "";
		}

		public string ProgramAndParms(string programName)
		{ return ProgramAndParms(programName, WindowType.None, false);}
		public string ProgramAndParms(string programName, bool submit)
		{ return ProgramAndParms(programName, WindowType.None, submit);}
		public string ProgramAndParms(string programName, WindowType type)
		{ return ProgramAndParms(programName, type, false);}
		/// <summary>
		/// Builds "program,params" for call commands; submit inserts an empty string argument right
		/// after the program name. E.g. program P with untyped parameters A and B and
		/// WindowType.None gives "P,A, B".
		/// </summary>
		public string ProgramAndParms(string programName, WindowType type, bool submit)
		{
			string rule = programName;
			string Parms = List(type);
			if (submit)
				rule += (",\"\"");
			if (Parms != "")
				rule += ("," + Parms);
			return rule;
		}
		/// <summary>
		/// Uses WindowType.None, so no window variable is passed; e.g. Call with program P and
		/// parameter A gives "Call(P,A)".
		/// </summary>
		public string CallProgramAndParms(string programName, CommandType type)
		{
			string ltype = "";
			string Parms = ProgramAndParms(programName);
			switch (type)
			{
				case CommandType.Call:		ltype = "Call";		break;
				case CommandType.Create:	ltype = "Create";	break;
				case CommandType.Link:		ltype = "Link";		break;
				case CommandType.Submit:	ltype = "Submit";	break;
				case CommandType.Udp:		ltype = "Udp";		break;
			}			
			return ltype + "(" + Parms + ")";
		}
		/// <summary>
		/// With parameters, the list plus the Modal window variable follows the program name.
		/// Without them, a prompt (or a conditionalCall inside a prompt) passes the element being
		/// prompted: its internalName if set, otherwise its name, with &amp; added for a variable
		/// name lacking it or for an attribute inside a filter.
		/// </summary>
		public string PromptAndParms(string programName)
		{
			string rule = programName;
			if (HasParameters())
				rule += (","+ List(WindowType.Modal));
			else if (m_root.Name == "prompt" || 
				(m_root.Name == "conditionalCall" && m_root.ParentNode.ParentNode.Name == "prompt"))
			{
				// For a prompt the prompted element is the parent; for a conditionalCall it is
				// three levels up.
				XmlNode outNode = m_root.Name == "prompt" ? m_root.ParentNode : m_root.ParentNode.ParentNode.ParentNode;
				string node = "";
				if (Global.AttributeValue(outNode, "internalName") == string.Empty)
				{
					if ( (outNode.Name == "variable" && !Global.NodeName(outNode).StartsWith("&") )
						|| 
						( outNode.Name == "attribute" && Global.HasParentNode(outNode, "filter")))
						node = "&";
					node += Global.NodeName(outNode);
				}else
					node = Global.AttributeValue(outNode, "internalName");

				rule += (","+ node + ", "+ Variables.ObjectVar("Modal"));
			}
			return rule;
		}
		/// <summary>
		/// Builds comma-separated JavaScript string items from the parameter names, rewriting quote
		/// characters in literals as string concatenations, and always ends with the Popup window
		/// variable spliced into the script.
		/// </summary>
		public string PromptParmsToJavascriptArray()
		{
			string ret = "";
				
			if (HasParameters())
			{
				
				foreach (XmlNode Node in m_root.SelectNodes(xPath))
				{	
					string NodeName = Global.NodeName(Node);
					if (NodeName.StartsWith("\""))
					{
						NodeName = NodeName.Replace("\"" ,"' + \"'\" + '");
					}else if (NodeName.StartsWith("'"))
					{
						NodeName = NodeName.Replace("'" ,"' + \"'\" + '");
					}

					ret = ret +"\"" + NodeName + "\",";			
				}
			}
			else if ( m_root.Name == "prompt" || 
				(m_root.Name == "conditionalCall" && m_root.ParentNode.ParentNode.Name == "prompt"))
			{
				XmlNode outNode = m_root.Name == "prompt" ? m_root.ParentNode : m_root.ParentNode.ParentNode.ParentNode;
				string node = "";
				if (outNode.Name == "variable" && !Global.NodeName(outNode).StartsWith("&") )
					node = "&";
				node += Global.NodeName(outNode);

				ret = ret +"\"" + node + "\",";		
			}
			ret = ret + "\"' + \"'\" + " + Variables.ObjectVar("Popup") + " + \"'\" + '\"";
			return ret;
		}
		/// <summary>
		/// Builds a gx.popup.openPrompt call. Each parameter is matched by position with the web
		/// panel's parm rule to decide isOut; literals and numbers are passed as quoted strings and
		/// other names as control descriptors. Throws PatternApplicationException when the prompt
		/// has no parm rule or fewer rule entries than invocation parameters.
		/// </summary>
		public string PromptAndParmsToJavascriptString(string programName, KBModel kbModel)
		{
			string ret = "gx.popup.openPrompt('"+ programName.ToLower() + "\" + PPEXE_DeApp04.Udp() + \"',[";				
			if (HasParameters())
			{
				string wpRule = Global.WebPanelParmRule(programName, kbModel);

				if (wpRule != string.Empty)
				{
					// Takes the text between the first '(' and the first ')' and splits it on
					// commas, e.g. "parm(in:&A, out:&B);" gives "in:&A" and " out:&B", so A is an
					// input and B an output.
					int posI = wpRule.IndexOf("(") + 1;
					int posF = wpRule.IndexOf(")");
					string wpRuleParms = wpRule.Substring( posI, posF - posI);
					string[] wpRuleParmsList = wpRuleParms.Split(',');
					
					bool isFirst = true;
					int nParm = 0;

					foreach (XmlNode Node in m_root.SelectNodes(xPath))
					{	
						if ( !isFirst )
							ret += ",";
						else
							isFirst = false;

						string NodeName = Global.NodeName(Node);
						if (NodeName.StartsWith("'")|| NodeName.StartsWith("\""))
						{
							// Every occurrence of the opening quote character becomes a single
							// quote, e.g. "abc" becomes 'abc'.
							ret += NodeName.Replace(NodeName.Substring(0, 1) ,"'");
						}else if (Global.IsNumeric(NodeName))
						{
							ret = ret + "'" + NodeName + "'";
						}
						else
						{
							bool isOut = true;
							// An entry without a ':' direction, or with any direction other than
							// in, counts as output.
							if (nParm <= wpRuleParmsList.Length -1)
							{
								string parmDescription = wpRuleParmsList[nParm];
								int parmDir = parmDescription.IndexOf(":");
								if (parmDir > 0)
								{
									string parmDirName = parmDescription.Substring(0, parmDir).Trim().ToLower();
									if (parmDirName == "in")
										isOut = false;									
								}
								ret = ret + "{Ctrl:gx.dom.el('\" + " + NodeName + ".InternalName + \"'), id:'\" + " + NodeName + ".InternalName + \"',isOut:" + 
									(isOut ? "true": "false" ) + ",isKey:false,isLastKey:false}";										
							}
							else
							{
								throw new Artech.Packages.Patterns.PatternApplicationException(string.Format("Prompt {0} have less parameters than invocation.", programName));
							}
						}					
						// nParm advances for literals and numbers too, keeping positions aligned
						// with the parm rule.
						nParm++;
					}
				}
				else
				{
					throw new Artech.Packages.Patterns.PatternApplicationException(string.Format("Prompt {0} does not have Parm Rule.", programName));
				}

			}
			else if ( m_root.Name == "prompt" || 
				(m_root.Name == "conditionalCall" && m_root.ParentNode.ParentNode.Name == "prompt"))
			{
				XmlNode outNode = m_root.Name == "prompt" ? m_root.ParentNode : m_root.ParentNode.ParentNode.ParentNode;
				string node = "";
				if (outNode.Name == "variable" && !Global.NodeName(outNode).StartsWith("&") )
					node = "&";
				node += Global.NodeName(outNode);

				ret = ret + "{Ctrl:gx.dom.el('\" + " + node + ".InternalName + \"'), id:'\" + " + node + ".InternalName + \"',isOut:true,isKey:false,isLastKey:false}";		
			}
			
			ret = ret + ",'\" + " + Variables.ObjectVar("Modal") + " + \"'],null,'', false,false);";
			return ret;
		}
		
		/// <summary>
		/// Builds a PXTools_return(...) JavaScript link: In parameters become null, outputs become
		/// their value trimmed and quoted. String types escape single quotes instead of calling
		/// ToString, and numeric types also get '.' replaced by ','. Attribute types come from the
		/// model; variable types from a same-named variable declared under the root.
		/// </summary>
		public string LinkParms(KBModel model)
		{
			string retu = "\"javascript:PXTools_return(";
			bool isFirst = true;
			foreach (XmlNode Node in m_root.SelectNodes(xPath))
			{					
				ParameterType type = Global.ParseParameterType(Global.AttributeValue(Node, "type"));
				// InOut is treated like Out, as in ListAsVariables.
				bool isOut = (type == ParameterType.InOut || type == ParameterType.Out);

				string LParm = "";
				if (!isFirst )
					LParm = ",";
				else
					isFirst = false;
				if (isOut)
				{
					string conversionToString = ".ToString()";

					bool isString = false;
					bool isNumeric = false;
					if (!Global.NodeName(Node).StartsWith("&"))
					{	
						// is an attribute, we search the attribute to get the data type
						eDBType attType = Global.GXAttributeType(Global.NodeName(Node), model);
						switch(attType)
						{
							case eDBType.VARCHAR:
							case eDBType.LONGVARCHAR:
							case eDBType.CHARACTER:
								isString = true;
								break;
							default:
								isString = false;
								break;
						}
						isNumeric = attType == eDBType.NUMERIC;

					}else{
						// is a variable, we search the variable maintaining the same name to get the data type
						bool foundVar = false;
						string rmNode = Global.NodeName(Node);
						// The name match is case-insensitive; if several variables match, the last
						// one decides, and if none matches an ApplicationException is thrown.
						foreach (XmlNode vNode in m_root.SelectNodes("*//variable"))
						{
							string vNodeName = Global.NodeName(vNode);
							if (vNodeName.ToLower() == rmNode.ToLower())
							{
								foundVar = true;
								eDBType varType = Global.NodeDataType(vNode, model);
								switch(varType)
								{
									case eDBType.VARCHAR:
									case eDBType.LONGVARCHAR:
									case eDBType.CHARACTER:
										isString = true;
										break;
									default:
										isString = false;
										break;
								}
								isNumeric = varType == eDBType.NUMERIC;
							}
						}
						
						if (!foundVar)
						{						 															 
							throw new System.ApplicationException(string.Format("Variable {0} is not Defined.", Global.NodeName(Node)));			
						}
					}

					if (isString)
						conversionToString = ".Replace(\"'\" ,\"\\'\")";

					if (isNumeric)
						conversionToString += ".Replace(\".\" ,\",\")";

					retu = retu + LParm +"'\" + Trim(" + 
						Global.NodeName(Node) + conversionToString + ") + \"'";					
				}else{
					retu = retu + LParm + "null";
				}
			}	
			retu = retu + ")\"";
			return retu;
		}

		/// <summary>
		/// Emits script lines that build a PXTools_return call in &amp;Script for the Start event
		/// or &amp;cScript for any other: the first parameter assigns "PXTools_return(", later ones
		/// append ",", outputs take the form field named by their InternalName and inputs null, and
		/// a final line closes the parenthesis. Start also binds the script to btnEnter's onclick.
		/// </summary>
		public string ReturnParms(string eventName)//only outparms
		{
			string ret = "";
			
			string eventVarOut = "";
			// the name of the variable to we are appending the event code
			if (eventName == "Start")
				eventVarOut = "&Script";
			else
				eventVarOut = "&cScript";
			
			bool isFirst = true;
			// Foreach Parameters in Caller
			foreach (XmlNode Node in m_root.SelectNodes(xPath))
			{	
				ParameterType type = Global.ParseParameterType(Global.AttributeValue(Node, "type"));
				bool isOut = (type == ParameterType.InOut || type == ParameterType.Out);

				string nodeID = Global.NodeName(Node) + ".InternalName";

				string lParm = eventVarOut + " = \"PXTools_return(";
				if (!isFirst)
					lParm = eventVarOut + " += \",";
				else
					isFirst = false;
				if (isOut)
				{					
					ret = ret + 
						lParm +
						"document.forms\" + \"[\" + \"0\" + \"]\" + \".\" + " + 
						nodeID + 
						"\r\n";					
				}else{
					ret = ret + lParm + "null\"" + "\r\n";
				}
									
				
			}
			ret = ret + eventVarOut + " += \")\"\r\n";
			if ( eventName == "Start" )
				ret = ret + "btnEnter.JSEvent('onclick' ,&Script)\r\n";
			return ret;
		}
		/// <summary>
		/// Copies each output into its &amp;Out variable, e.g. InOut attribute CustomerId gives
		/// "&amp;OutCustomerId = CustomerId" and InOut variable &amp;X gives "&amp;OutX = &amp;X".
		/// Reads inOutParameter nodes below the first level, falling back to parameters/parameter,
		/// rather than the xPath field.
		/// </summary>
		public string EventEnter()
		{
			string rule = "";
			XmlNodeList nodeList;

			if (m_root.SelectNodes("*//inOutParameter").Count > 0 )
			{
				nodeList = m_root.SelectNodes("*//inOutParameter");
			}
			else
			{
				nodeList = m_root.SelectNodes("parameters/parameter");
			}

			// Foreach Parameters in Caller
			foreach (XmlNode Node in nodeList)
			{	

				ParameterType type = Global.ParseParameterType(Global.AttributeValue(Node, "type"));
				bool isOut = (type == ParameterType.InOut || type == ParameterType.Out) 
					&& !Global.NodeName(Node).StartsWith("&");

				if (isOut)
					rule = rule + string.Format("{1}{0} = {0}" , Global.NodeName(Node), VariablePrefix) + "\r\n";
				else if ((type == ParameterType.InOut || type == ParameterType.Out) && Global.NodeName(Node).StartsWith("&"))
					rule = rule + string.Format("{0} = {1}" , VariablePrefix + Global.NodeName(Node).Substring(1),Global.NodeName(Node)) + "\r\n";
				
				
			}
			return rule;
		}
		/// <summary>
		/// Collects bare names (without &amp;) of Out and InOut parameters whose &amp;-name
		/// Global.HasNodeName does not find in formVariables.
		/// </summary>
		public void NonFormOutVariablesLoad(ArrayList formVariables)
		{
			a_NonFormOutVariables = new ArrayList();
			XmlNodeList nodeList;

			if (m_root.SelectNodes("*//inOutParameter").Count > 0 )
			{
				nodeList = m_root.SelectNodes("*//inOutParameter");
			}
			else
			{
				nodeList = m_root.SelectNodes("parameters/parameter");
			}

			// Foreach Parameters in Caller
			foreach (XmlNode Node in nodeList)
			{	
				ParameterType type = Global.ParseParameterType(Global.AttributeValue(Node, "type"));
				bool isOut = (type == ParameterType.InOut || type == ParameterType.Out);

				string bareName = Global.NodeName(Node);
				string nodeName = Global.NodeName(Node);
				
				if (bareName.StartsWith("&"))
				{
					bareName = bareName.Substring(1);
					nodeName = "&" + bareName;
				}

				if (isOut && !Global.HasNodeName(formVariables, nodeName))
				{
					a_NonFormOutVariables.Add(bareName);					
				}
			}
		}
		/// <summary>
		/// The list is loaded only on the first call of this method or NonFormOutVariablesRules;
		/// later calls reuse it whatever formVariables they receive.
		/// </summary>
		public string NonFormOutVariablesToHtml(ArrayList formVariables)
		{
			if (a_NonFormOutVariables == null)
			{
				NonFormOutVariablesLoad(formVariables);
			}
			string rule = "";
			// Build Variable list
			foreach (string s in a_NonFormOutVariables)
			{
				rule += (WebForm.Variable(s));
			}
			return rule;
		}
		/// <summary>
		/// Writes one "&amp;name.Visible = 0;" line per cached variable.
		/// </summary>
		public string NonFormOutVariablesRules(ArrayList formVariables)
		{
			if (a_NonFormOutVariables == null)
			{
				NonFormOutVariablesLoad(formVariables);
			}
			string rule = "";
			// Build Variable list
			foreach (string s in a_NonFormOutVariables)
			{
				rule = rule + "&" + s + ".Visible = 0;\r\n";
			}
			return rule;
		}
		
		/// <summary>
		/// E.g. InOut attribute CustomerId gives "CustomerId = &amp;OutCustomerId" and InOut
		/// variable &amp;X gives "&amp;X = &amp;OutX".
		/// </summary>
		public string EventStart()
		{
			string rule = "";

			XmlNodeList nodeList;

			if (m_root.SelectNodes("*//inOutParameter").Count > 0 )
			{
				nodeList = m_root.SelectNodes("*//inOutParameter");
			}
			else
			{
				nodeList = m_root.SelectNodes("parameters/parameter");
			}

			// Foreach Parameters in Caller
			foreach (XmlNode Node in nodeList)
			{	
				ParameterType type = Global.ParseParameterType(Global.AttributeValue(Node, "type"));
				// Start copies values back only for InOut, not for explicit Out, reversing
				// the EventEnter assignments.
				bool isOut = (type == ParameterType.InOut) && !Global.NodeName(Node).StartsWith("&");
				if (isOut)
					rule = rule + string.Format("{0} = {1}{0}" , Global.NodeName(Node), VariablePrefix) + "\r\n";
				else if ((type == ParameterType.InOut) && Global.NodeName(Node).StartsWith("&"))
					rule = rule + string.Format("{0} = {1}" , Global.NodeName(Node), VariablePrefix + Global.NodeName(Node).Substring(1)) + "\r\n";
			}
			return rule;
		}
		public void DefineVariables(ObjectVariables vars)
		{
			Global.DefineVariables(m_root.SelectNodes(xPath), vars);
		}

		public bool HasParms()
		{ return m_root.SelectSingleNode(xPath) != null;}
		public bool HasParametersNode()
		{ return m_root.SelectSingleNode("parameters") != null;}
		public bool HasModeVariable()
		{
			foreach (XmlNode node in m_root.SelectNodes(xPath))
			{
				if(Global.IsModeVariable(Global.NodeName(node)))
					return true;
			}
			return false;
		}
		
		#region Indexer & Metadata Access
		
		public int Count
		{
			get
			{
				return m_root.SelectNodes(xPath).Count;
			}
		}

		public bool IsPromptParameters
		{
			get
			{
				return m_IsPromptParameters;
			}
		}

		
		/// <summary>
		/// Each access re-runs the XPath query, so loops over Count and this[i] query once per
		/// read.
		/// </summary>
		public string this[int index]
		{
		get{ return Global.NodeName(m_root.SelectNodes(xPath)[index]);}
		}
		
		public string TypeOf(int index)
		{
			return Global.AttributeValue(m_root.SelectNodes(xPath)[index], "type");
		}

  #endregion	
		#region Parms

		/// <summary>
		/// True when any parameter is an attribute (not a variable) marked instanced="true",
		/// compared case-insensitively.
		/// </summary>
		public bool IncludesAttributes()
		{
			foreach (XmlNode Node in m_root.SelectNodes(xPath))
			{	
				if(!Global.IsVariable(Global.NodeName(Node)) &&  								
					Global.AttributeValue(Node, "instanced").ToLower() == "true")
					return true;
			}
			return false;
		}

		/// <summary>
		/// Joins "Name = &amp;Name" for each instanced attribute (not a variable) with " and ",
		/// e.g. instanced A and B give "A = &amp;A and B = &amp;B".
		/// </summary>
		public string WhereCondition()
		{
			string ret = "";
			
			for(int i = 0; i<Count; i++)
			{
				if(!Global.IsVariable(this[i]) && Global.AttributeValue(m_root.SelectNodes(xPath)[i], "instanced").ToLower() == "true")
					ret = ret + 
						(ret != "" ? " and " : "") + 
						string.Format("{0} = &{0}", this[i]);
			}
			return ret;
		}


		public string WhereInCondition()
		{
			string ret = "";
			for(int i = 0; i<Count; i++)
			{
				if(!Global.IsVariable(this[i]) && Global.AttributeValue(m_root.SelectNodes(xPath)[i], "instanced").ToLower() == "true")
					ret = ret + string.Format("{0} = &{0} ;\r\n", this[i]);
			}
			return ret;
		}

		/// <summary>
		/// Adds one "Where Name = &amp;Name" per instanced attribute and a line break after each
		/// position but the last, including positions that added nothing.
		/// </summary>
		public string WhereInForEach()
		{
			string ret = "";
			
			for(int i = 0; i<Count; i++)
			{
				if(!Global.IsVariable(this[i]) && Global.AttributeValue(m_root.SelectNodes(xPath)[i], "instanced").ToLower() == "true")
					ret = ret + string.Format("Where {0} = &{0}", this[i]);
				if ( i != Count - 1)
					ret += "\r\n";
			}
			return ret;
		}

		public bool IsInstanced(int iParm)
		{
			return Global.AttributeValue(m_root.SelectNodes(xPath)[iParm], "instanced").ToLower() == "true";
		}
		/// <summary>
		/// Case-insensitive match against the node names of the parameters.
		/// </summary>
		public bool IsInParm(string element)
		{
			foreach (XmlNode node in m_root.SelectNodes(xPath))
			{
				if(Global.NodeName(node).ToLower() == element.ToLower())
					return true;
			}
			return false;
		}
		#endregion		
	}	
	#endregion
}
