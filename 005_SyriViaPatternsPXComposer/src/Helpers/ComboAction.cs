/*
 * Wraps one action read from an XML node inside a combo of actions, taking its post-condition
 * code, row-selection flag and caption from the node's attributes. Event builds the code run when
 * this action is picked. It takes the body from EventBody and optionally wraps it in prior code
 * and an If/Else/EndIf on the action's condition. The result then goes through
 * ActionSecurity.SecurityControl. CreateComboAction forms the action's name by prefixing the
 * node's name with the parent's name.
 */
using System;
using System.Xml;
using Artech.Architecture.Common.Objects;
using SyriVia.Patterns.PXTools.Helper;
using Artech.Genexus.Common.Helpers;

namespace SyriVia.Patterns.PXComposer.Helpers
{
	public class ComboAction : ActionGeneral
	{
		protected string m_PostCondition;

		private string m_ContainerName;
		private bool m_CheckRowSelected;
        private string m_Caption;

		public ComboAction(string aName, XmlNode aNode, KBModel model)
			: base(aName, ActionType.ComboAction, aNode, model)
		{
			m_PostCondition = Global.AttributeValue(m_Node, "conditionPostCode");
			// Any casing of "true" sets the flag; every other value leaves it false.
			m_CheckRowSelected = Global.AttributeValue(m_Node, "checkRowSelected").ToLower() == "true";
            m_Caption = Global.AttributeValue(m_Node, "caption");
		}

		public string ContainerName
		{
			get { return m_ContainerName; }
			set { m_ContainerName = value; }
		}

		public string GxObject { get { return m_GxObject; } }
        public string PreviousCode { get { return m_PreviousCode; } }

		public string ButtonThemeClass { get { return m_ThemeClass; } set { m_ThemeClass = value; } }

		public string EventName { get { return m_EventName; } set { m_EventName = value; } }
		public string Caption { get { return m_Caption; } set { m_Caption = value; } }

		public string StartCode()
		{
			return StartBody();
		}

		public string Event()
		{
			string txt = EventBody();
			string retValue = "";
			// Code is emitted only when the body has text or the call type is "None"; otherwise an
			// empty string is returned.
			if (txt != "" || m_CallType == "None")
			{
				// The If is written only for modes Default, Event or Both and a non-empty
				// condition; other modes emit the body unguarded.
				bool evaluateCondition = (m_EvaluateCondition == "Default" || m_EvaluateCondition == "Event" || m_EvaluateCondition == "Both") && m_Condition != string.Empty; ;
				string nText = "";
				int indent = 1;
                if (m_PreviousCode.Trim().Length != 0)
                    nText += TextFunctions.Indent(m_PreviousCode, indent) + "\r\n";
				if (evaluateCondition)
				{
					nText += TextFunctions.Indent("If " + m_Condition, indent) + "\r\n";
					indent++;
				}

				// Post-condition code sits inside the If, before the body, at the same indent.
				if (m_PostCondition != string.Empty)
                    nText += TextFunctions.Indent(m_PostCondition, indent) + "\r\n";

				if (txt != string.Empty)
					nText += TextFunctions.Indent(txt, indent) + "\r\n";

				if (evaluateCondition)
				{
					indent--;
					if (Global.AttributeValue(m_Node, "errorMessage") != string.Empty)
					{
						nText += TextFunctions.Indent("Else", indent) + "\r\n";
						// Constant quotes the message as a literal, e.g. msg('Denied'); other
						// types pass it unquoted as an expression.
						if (Global.AttributeValue(m_Node, "messageType") == "Constant")
							nText += TextFunctions.Indent(string.Format("msg('{0}')", Global.AttributeValue(m_Node, "errorMessage")), indent + 1) + "\r\n";
						else
							nText += TextFunctions.Indent(string.Format("msg({0})", Global.AttributeValue(m_Node, "errorMessage")), indent + 1) + "\r\n";
					}
					nText += TextFunctions.Indent("EndIf", indent) + "\r\n";
				}
				retValue += ActionSecurity.SecurityControl(m_Node, nText, "", "", ActionSecurity.Evaluate.PreCall);
			}
			return retValue;
		}
		
		public static ComboAction CreateComboAction(string parentName, XmlNode node, KBModel model)
		{
			// There is no separator: parent "A" and node "B" give "AB".
			string nName = parentName + Global.NodeName(node);
   			return new ComboAction(nName, node, model);
		}
	}
}
