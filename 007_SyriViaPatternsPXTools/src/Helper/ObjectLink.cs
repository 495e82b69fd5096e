/*
 * Turns a target name, an optional link target and a list of parameter expressions into generated
 * source lines. Callers add parameters through AddParm or Parameters, then call LinkString or
 * ClickString with a control name. Both build the argument list with ParametersToString and then
 * append a context variable. LinkString chooses that variable by target and writes a .Link
 * assignment, plus .LinkTarget for Top or Parent; ClickString always uses the Popup variable and
 * writes Window.Url and Window.Open lines.
 */
using System;
using System.Collections;
using Artech.Genexus.Common;

namespace SyriVia.Patterns.PXTools.Helper
{
	public class ObjectLink
	{
		#region Private Members
		private string m_Name;
		private string m_Target;
		private ArrayList m_Parms;
		/// <summary>
		/// When true, LinkString adds one more empty-string argument after the context variable.
		/// </summary>
		private bool m_IsAutoLink;
		private Artech.Architecture.Common.Objects.KBModel m_Model;
		#endregion

		#region Constructors
		public ObjectLink(string name, Artech.Architecture.Common.Objects.KBModel kbModel)
		{
			m_Name = name;
			m_Target = "";
			m_Parms = new ArrayList();
			m_Model = kbModel;
		}

		public ObjectLink(string name, string target, Artech.Architecture.Common.Objects.KBModel kbModel)
		{
			m_Name = name;
			m_Target = target;
			m_Parms = new ArrayList();
			m_Model = kbModel;
		}

		public ObjectLink(string name, string target, bool isAutoLink, Artech.Architecture.Common.Objects.KBModel kbModel)
		{
			m_Name = name;
			m_Target = target;
			m_Parms = new ArrayList();
			m_Model = kbModel;
			m_IsAutoLink = isAutoLink;
		}
		#endregion

		#region Public Properties
		public string Name
		{
			get { return m_Name; }
		}

		public ArrayList Parameters
		{
			get { return m_Parms; }
			set { m_Parms = value; }
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Every stored parameter must be a string, or the cast throws. An empty entry becomes an
		/// empty string literal, so the parameters "&amp;Id" and "" give &amp;Id, "".
		/// </summary>
		private string ParametersToString()
		{
			string[] parms = new string[m_Parms.Count];
			for(int i = 0; i < m_Parms.Count; i++)
			{
				parms[i] = ((string) m_Parms[i]) != "" ? (string) m_Parms[i] : "\"\"";
			}
			return string.Join(", ", parms);
		}
		#endregion

		#region Public Methods
		public void AddParm(string parmName)
		{
			m_Parms.Add(parmName);
		}

		public string LinkString(string controlName)
		{
			string retorno = "";
			string targetString = "";
			string parametersAndContext = ParametersToString();
			// The separator is added only when there are parameters, so an empty list leaves just
			// the context variable.
			if(parametersAndContext != string.Empty)
			{
				parametersAndContext = parametersAndContext + " ,";
			}
			if(m_Target == "New")
			{
				parametersAndContext = parametersAndContext + Variables.ObjectVar("Popup");
			}
			else if(m_Target == "Self" || m_Target == "Top" || m_Target == "Parent")
			{
				parametersAndContext = parametersAndContext + Variables.ObjectVar("Self");
				targetString = "_" + m_Target.ToLower();
			}
			else
			{
				parametersAndContext = parametersAndContext + Variables.ObjectVar("Embedded");
				targetString = m_Target;
			}
			if(m_IsAutoLink)
			{
				parametersAndContext = parametersAndContext + " ,\"\"";
			}
			if(m_Name != string.Empty)
			{
				string link = "";
				bool standardProcessing = true;

				// A name that does not start with & or Att: and is found as a KB object uses that
				// object's own Link method. Any other name goes through the generic Link function.
				if (!m_Name.StartsWith("&") && !m_Name.StartsWith("Att:") && Global.IsKBObject(m_Name,m_Model))
				{
					link = string.Format("{0}.Link({1})", m_Name, parametersAndContext);
					standardProcessing = false;
				}
				if (standardProcessing)
				{
					link = string.Format("Link({0},{1})", m_Name, parametersAndContext);
				}
				if (m_Target == "Self" || m_Target == "Top" || m_Target == "Parent")
				{
					retorno += string.Format("{0}.Link = {1}", controlName, link); 
				}
				else if (m_Target == "New")
				{
					retorno += string.Format("{0}.Link = \"javascript: Link('\" + {1} + \"','blank');\"", controlName, link);
				}
				else
				{
					retorno += string.Format("{0}.Link = \"javascript: Link('\" + {1} + \"','{2}','\" + {3} + \"',null,null);\"", controlName, link, targetString, Variables.ObjectVar("Embedded"));
				}
			
			}
			// Self also gets "_self" above, but only Top and Parent write a LinkTarget line.
			if (m_Target == "Top" || m_Target == "Parent")
			{
				retorno = retorno + "\r\n" + string.Format("{0}.LinkTarget = \"{1}\"", controlName, targetString);
			}
			return retorno;
		}

		public string ClickString(string controlName)
		{
			string retorno = "";
			string parametersAndContext = ParametersToString();
			if(parametersAndContext != string.Empty)
			{
				parametersAndContext = parametersAndContext + " ,";
			}
			parametersAndContext = parametersAndContext + Variables.ObjectVar("Popup");
			if(m_Name != string.Empty)
			{
				string link = "";
				// Unlike LinkString, there is no KB object lookup here. Any name without the & or
				// Att: prefix is called as Name.Link(...).
				if (!m_Name.StartsWith("&") && !m_Name.StartsWith("Att:"))
				{
					link = string.Format("{0}.Link({1})", m_Name, parametersAndContext);
				}
				else
				{
					link = string.Format("Link({0},{1})", m_Name, parametersAndContext);
				}
				retorno += (string.Format("&Window.Url = {0}", link) + "\r\n&Window.Open()\r\n");
			}
			return retorno;
		}
		#endregion

	}
}
