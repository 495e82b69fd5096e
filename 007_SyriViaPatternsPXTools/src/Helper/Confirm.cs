/*
 * Turns the confirm nodes of a pattern XML tree into generated event code, HTML and variable
 * definitions. Confirms collects a Confirm for each confirm element below the main node, plus a
 * list of response domains that is unique ignoring case. Its Events, ToHtml and variable methods
 * loop over these lists. Each Confirm builds an ActionGeneral link to the confirm object. Its
 * event reads the answer back into a domain variable and dispatches with Do Case to one
 * ConfirmResponse action per response node.
 */
using System;
using System.Collections;
using Artech.Architecture.Common.Objects;

using System.Xml;

namespace SyriVia.Patterns.PXTools.Helper
{
	/// <summary>
	/// Summary description for Confirms.
	/// </summary>
	public class Confirms
	{
		private ArrayList m_Confirms = new ArrayList();
		private ArrayList m_Domains = new ArrayList();

		public Confirms(XmlNode mainNode, KBModel model)
		{
			foreach (XmlNode confirmNode in mainNode.SelectNodes("*//confirm"))
			{
				m_Confirms.Add(new Confirm(confirmNode, model));
			}
			{   //add only unique Domains
				// Domains are deduplicated ignoring case, keeping the first spelling seen; e.g.
				// Boolean then boolean yields one entry, Boolean.
				foreach (Confirm confirm in m_Confirms)
				{
					bool found = false;
					foreach (string aDomain in m_Domains)
					{
						if (confirm.Domain.ToLower() == aDomain.ToLower())
						{
							found = true;
							break;
						}
					}
					if (!(found))
					{
						m_Domains.Add(confirm.Domain);
					}
				}
			}
		}

		public string Events()
		{
			string eventCodes = "";
			foreach (Confirm confirm in m_Confirms)
			{
				eventCodes += confirm.Events();
			}
			return eventCodes;
		}

		public string ToHtml()
		{
			string htmlBody = "";
			foreach (Confirm confirm in m_Confirms)
			{
				htmlBody += confirm.ToHtml();
			}
			return htmlBody;
		}

		/// <summary>
		/// Each domain gets two variables: one based on the domain itself, and a String one based
		/// on MaxStr. These match the &amp;Domain and &amp;DomainString variables used by the
		/// confirm event code.
		/// </summary>
		public void AddVars(ObjectVariables vars)
        {
			foreach (string aDomain in m_Domains)
			{				
                vars.AddBasedOnDomain(aDomain, aDomain, aDomain);
				vars.AddBasedOnDomain(aDomain + "String", aDomain + " to String", "MaxStr");
			}
		}

		public void DefineTransactionVariables(Artech.Genexus.Common.Objects.Transaction transaction)
		{
			foreach (string domain in m_Domains)
			{
				TransactionVariables.AddDomainVariable(transaction, domain, domain, domain);
				TransactionVariables.AddDomainVariable(transaction, domain + "String", domain + " to String", "MaxStr");
			}
		}

		/// <summary>
		/// Returns the names without the &amp; prefix, two per domain, in the same order AddVars
		/// declares them.
		/// </summary>
		public ArrayList VariableNames()
		{
			ArrayList varNames = new ArrayList();
			foreach (string aDomain in m_Domains)
			{				
				varNames.Add(aDomain);
				varNames.Add(aDomain + "String");
			}
			return varNames;
		}
	}


	/// <summary>
	/// Summary description for Confirm.
	/// </summary>
	public class Confirm
	{
		private XmlNode m_ConfirmNode;
		private string m_ConfirmName;
		private ActionGeneral m_ConfirmAction;
		private string m_Domain;
		
		private ArrayList m_Responses = new ArrayList();

		/// <summary>
		/// Defaults are a Boolean response domain and a 350 by 150 popup when the attributes are
		/// empty. Spaces in the node name become underscores for the action names; e.g. confirm
		/// "Delete All" with response value Yes gives action Delete_All_Yes.
		/// </summary>
		public Confirm(XmlNode confirmNode, KBModel model)
		{
			m_ConfirmNode = confirmNode;
			m_ConfirmName = Global.NodeName(confirmNode);			
			m_Domain = Global.AttributeValue(confirmNode, "responseDomain");
			if (m_Domain == string.Empty)
			{
				m_Domain = "Boolean";
			}
			string popupWidth = Global.AttributeValue(confirmNode, "popupWidth");
			if (popupWidth == string.Empty)
			{
				popupWidth = "350";
			}
			string popupHeight = Global.AttributeValue(confirmNode, "popupHeight");
			if (popupHeight == string.Empty)
			{
				popupHeight = "150";
			}

			string responseVarStr = "&" + m_Domain;
			string ctlString = responseVarStr + "String";
			string uiName = m_ConfirmName.Replace(" ", "_");
			
			
			foreach (XmlNode responseNode in confirmNode.SelectNodes("responses/response"))
			{
				m_Responses.Add(new ConfirmResponse(uiName, responseNode, model));
			}					

			// The generated event assigns &Caller and the string variable through two procedure
			// calls, converts the string into the domain variable with FromString, then branches
			// on it; e.g. domain Boolean uses &BooleanString and &Boolean.
			string eventCode = "&Caller = PPEXE_DeHis03.Udp(&WindowSelf)" + "\r\n"
				+ ctlString + " = PPEXE_DeCtl04.Udp(&Caller)" + "\r\n"
				+ responseVarStr + ".FromString(" + ctlString + ")" + "\r\n"
				+ "Do Case" + "\r\n";

			foreach (ConfirmResponse confirmResponse in this.m_Responses)
			{
				// One Case per response, in node order, compares against the domain value, e.g.
				// Case &Boolean = Boolean.True, and puts that response action's event body beneath
				// it.
				eventCode += Global.Indent("Case " + responseVarStr + " = " + m_Domain + "." + confirmResponse.Value, 0, 3) + "\r\n"
					+ Global.Indent(confirmResponse.Action.EventBody(), 0, 8);
			}

			eventCode += "EndCase" + "\r\n";

			string confirmLink = Confirm.LinkString(confirmNode);
			

			// The answer-handling code above becomes the event of the confirm action built from
			// the link string.
			m_ConfirmAction = new ActionGeneral(uiName, "", confirmLink, "Link", "New", popupWidth, popupHeight, eventCode, ActionGeneral.ActionType.Confirm, model);

		}

		/// <summary>
		/// The target is the gxObject attribute, or HPEXE_Confirm when it is empty or
		/// &lt;default&gt;. Node parameters follow when present; otherwise the question is the
		/// single argument, quoted unless questionType is Variable, e.g. HPEXE_Confirm,"Continue?".
		/// </summary>
		public static string LinkString(XmlNode confirmNode)
		{
			
			string gxObject = Global.AttributeValue(confirmNode, "gxObject");
			if (gxObject == "<default>" || gxObject == string.Empty)
				gxObject = "HPEXE_Confirm";

            string confirmLink = "";
            ParameterList confirmParameterList = new ParameterList(confirmNode);

            if (confirmParameterList.HasParameters())
            {
                confirmLink = confirmParameterList.ProgramAndParms(gxObject, ParameterList.WindowType.None);
            }
            else
            {
                string questionMark = (Global.AttributeValue(confirmNode, "questionType") == "Variable") ? "" : "\"";
                confirmLink = gxObject +
                                    "," + questionMark + Global.AttributeValue(confirmNode, "question") + questionMark;
            }
			return confirmLink;
		}

		/// <summary>
		/// The subroutine uses the node name as is, spaces kept, unlike the action names. Post code
		/// from the confirm action and then each response action follows it.
		/// </summary>
		public string Events()
		{
			string confirmCode = "";
			confirmCode += "Sub '" + m_ConfirmName + "'" + "\r\n";
			confirmCode += TextFunctions.Indent(m_ConfirmAction.EventBody(), 1);
			confirmCode += "EndSub" + "\r\n";
			confirmCode += m_ConfirmAction.PostCodeEvent();

			foreach (ConfirmResponse confirmResponse in this.m_Responses)
			{
				confirmCode += confirmResponse.Action.PostCodeEvent();
			}
			return confirmCode;
		}

		public string ToHtml()
		{
			string confirmHtml = m_ConfirmAction.PostCodeToHtml();
			foreach (ConfirmResponse confirmResponse in this.m_Responses)
			{
				confirmHtml += confirmResponse.Action.PostCodeToHtml();
			}			 
			return confirmHtml;
		}

		public string Domain
		{
			get
			{
				return m_Domain;
			}
		}
	}

	/// <summary>
	/// Summary description for ConfirmResponse.
	/// </summary>
	public class ConfirmResponse
	{
		private string m_Value;
		private ActionGeneral m_Action;

		public ConfirmResponse(string confirmActionName, XmlNode confirmResponse, KBModel model)
		{
			m_Value = Global.AttributeValue(confirmResponse, "responseValue");
			string responseActionName = confirmActionName + "_" + m_Value;			
			m_Action = new ActionGeneral(responseActionName, ActionGeneral.ActionType.ConfirmResponse, confirmResponse, model);
		}

		public ActionGeneral Action
		{
			get { return m_Action; }
		}

		public string Value
		{
			get {return m_Value;}
		}
	}
}
