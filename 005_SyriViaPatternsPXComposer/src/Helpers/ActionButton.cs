/*
 * Turns the action elements of a panel's XML into button objects and writes event source text for
 * them. AllActions reads each actions/action element through CreateAction, which fills in the
 * caption and theme class of standard actions from the composer config. ButtonLoad and
 * SecurityEvent emit code that hides the button's control through ActionSecurity, and the
 * evaluateSecurity attribute sets when security is evaluated. ButtonEvent emits the whole Event
 * ... Endevent block, nesting the action body inside optional security and condition If blocks.
 * Every emitted line ends in \r\n and is indented by its nesting level.
 */
using System;
using System.Xml;
using SyriVia.Patterns.PXTools.Helper;
using Artech.Architecture.Common.Objects;

namespace SyriVia.Patterns.PXComposer.Helpers
{
	public class ActionButton : ActionGeneral
	{
		protected string m_ErrorMessage = "";
		protected string m_MessageType = "";
		/// <summary>
		/// True only when the element's promptAction attribute reads true in any letter case; see
		/// CreateAction.
		/// </summary>
		protected bool m_PromptAction;
	
		/// <summary>
		/// Only the name, node and model reach the base. The body copies the caption into the
		/// description and stores the message, previous-code and prompt settings that ButtonEvent
		/// and ButtonLoad read later.
		/// </summary>
		public ActionButton(string aName, string aEvent, string aCaption, string aGXObject, string callType, string target, string aTooltip, string condition, string errorMessage, string messageType, string customThemeClass, string previousCode, bool promptAction, XmlNode aNode, KBModel model) : base(aName, ActionType.Button, aNode, model)
		{
			m_Description = m_Caption;
			m_ErrorMessage = errorMessage;
			m_MessageType = messageType;
			m_PreviousCode = previousCode;
			m_PromptAction = promptAction;
		}

		/// <summary>
		/// Builds a standard action that has no XML node, such as the Cancel button added to
		/// popups. The caption comes from the composer config by name, and the condition is
		/// evaluated on the event only.
		/// </summary>
		public ActionButton(string aName, KBModel model) : base(aName, ActionType.Button, model)
		{
			m_EventName = aName;
			m_Caption = GlobalComposerConfig.Config.StandardAction(aName, "Caption");
			m_Description = m_Caption;
			m_EvaluateCondition = "Event";
			switch(aName)
			{
				// Cancel is emitted under the event name Close, while the action name stays
				// Cancel.
				case "Cancel":
					m_EventName = "Close";
					break;
				default:
					break;
			}
		}

		public string GxObject
		{
			get { return m_GxObject; }
		}

		public string PreviousCode
		{
			get { return m_PreviousCode; }
		}

		public bool PromptAction
		{
			get { return m_PromptAction;}
		}

		public string ButtonThemeClass
		{
			get { return m_ThemeClass;}
			set { m_ThemeClass = value; }
		}

		public string StartCode()
		{
			return StartBody();
		}

		public string ButtonLoad()
		{
			string code = "";
			string sDisable = DisableCode();
			string sDisableAux = "";

			// Only when the condition is checked on load is a statement built that chooses between
			// EnableCode and DisableCode at run time; otherwise sDisableAux stays empty.
			if (HasConditionOnLoad())
				sDisableAux += ActionSecurity.SecurityCheckStatement(m_Condition, m_PreviousCode, EnableCode(), DisableCode()).Indent(1);
			// An evaluateSecurity of Load asks ActionSecurity to apply security after the
			// conditions. Any other value, a missing attribute included, applies it before them.
			if (Global.AttributeValue(m_Node, "evaluateSecurity") == "Load")
				code+= ActionSecurity.SecurityControl(m_Node, sDisableAux, sDisable, "",ActionSecurity.Evaluate.AfterCheckConditions);
			else
				code+= ActionSecurity.SecurityControl(m_Node, sDisableAux, sDisable, "",ActionSecurity.Evaluate.BeforeCheckConditions);
			return code;
		}

		public string EnableCode()
		{
			string code = "";
			// Both toggles change the visibility, not the enabled state, of the control named by
			// ControlName.
			code += ControlName + ".Visible = Boolean.True\r\n";
			return code;
		}

		public string DisableCode()
		{
			string code = "";
			code += ControlName + ".Visible = Boolean.False\r\n";
			return code;
		}

		/// <summary>
		/// Works like ButtonLoad, but it is prefixed with StartBody and has no condition statement,
		/// so only the disable code goes to the security check.
		/// </summary>
		public string SecurityEvent()
		{
			string code = StartBody();
			
			string sDisable = "";
			int iIndent = 0;
			sDisable += DisableCode().Indent(iIndent);

			if (Global.AttributeValue(m_Node, "evaluateSecurity") == "Load")
				code+= ActionSecurity.SecurityControl(m_Node, "", sDisable, "",ActionSecurity.Evaluate.AfterCheckConditions);
			else
				code+= ActionSecurity.SecurityControl(m_Node, "", sDisable, "",ActionSecurity.Evaluate.BeforeCheckConditions);
			return code;
		}

		public string ButtonEvent()
		{
			// The condition wraps the body only when it is evaluated on the event (Event or Both)
			// and is not empty.
			bool bCondition = (m_EvaluateCondition == "Event" || m_EvaluateCondition == "Both") && m_Condition != string.Empty;
			string sConditionCheck = EventBody();
			string sBuffer = "";

			// Names that Global.IsGXAction recognises for the platform are written bare, e.g.
			// Event Enter; any other name is quoted, e.g. Event 'Export'.
			if (Global.IsGXAction(m_EventName, m_Platform))
				sBuffer += string.Format("\r\nEvent {0}\r\n", m_EventName);
			else
				sBuffer += string.Format("\r\nEvent '{0}'\r\n", m_EventName);

			// Level 1 is the body of the Event block. Each If opened below raises the level and
			// each EndIf lowers it again.
			int Indent = 1; // a Evento

			if (Global.AttributeValue(m_Node, "checkSecurity") == "true")
			{
				if (Global.AttributeValue(m_Node, "conditionSecurity") != string.Empty)
				{
					// The security wrapper is emitted only with a function code, or with a
					// gxObject that does not start with &. The closing block near the end tests
					// the same conditions, so If and EndIf stay balanced.
					if ((Global.AttributeValue(m_Node, "functionCode") != string.Empty || (Global.AttributeValue(m_Node, "gxObject") != string.Empty && !Global.AttributeValue(m_Node, "gxObject").StartsWith("&"))))
					{
						if (Global.AttributeValue(m_Node, "previousCodeSecurity") != string.Empty)
							sBuffer += Global.AttributeValue(m_Node, "previousCodeSecurity").Indent(Indent) + "\r\n";
						sBuffer += "&lEnabled = Boolean.True".Indent(Indent) + "\r\n";

						sBuffer += string.Concat("If ", Global.AttributeValue(m_Node, "conditionSecurity")).Indent(Indent) + "\r\n";
						Indent ++;

						if (Global.AttributeValue(m_Node, "functionCode") != string.Empty)
						{
							string ISQuote = "";
							// With functionCodeType Constant the code is quoted as a literal;
							// otherwise it is written unquoted.
							if (Global.AttributeValue(m_Node, "functionCodeType") == "Constant")
								ISQuote = "'";
							sBuffer += ("&lEnabled = udp(PIsEnabled ,&PgmName ," + ISQuote + Global.AttributeValue(m_Node, "functionCode") + ISQuote + ")").Indent(Indent) + "\r\n";

							if (Global.AttributeValue(m_Node, "gxObject") != string.Empty && !Global.AttributeValue(m_Node, "gxObject").StartsWith("&"))
								sBuffer += "If &lEnabled = Boolean.True".Indent(Indent) + "\r\n";
						}

						// With both a function code and an object, the authorization check sits
						// inside If &lEnabled = Boolean.True at level 2, so both checks must pass.
						// In either case the line is written one level deeper than the current
						// Indent.
						if (Global.AttributeValue(m_Node, "gxObject") != string.Empty && !Global.AttributeValue(m_Node, "gxObject").StartsWith("&"))
						{
							sBuffer += ("&lEnabled = udp(PIsAuthorized ,'" + Global.AttributeValue(m_Node, "gxObject") + "')").Indent(Indent + 1) + "\r\n";
							if (Global.AttributeValue(m_Node, "functionCode") != string.Empty)
								sBuffer += "EndIf".Indent(Indent) + "\r\n";
						}

						// Always true at this point. It closes the If conditionSecurity opened
						// above and returns to level 1; the body is then nested in If &lEnabled =
						// Boolean.True at level 2.
						if (Global.AttributeValue(m_Node, "conditionSecurity") != string.Empty)
						{
							Indent --;
							sBuffer += "EndIf".Indent(Indent) + "\r\n";
						}

						sBuffer += "If &lEnabled = Boolean.True".Indent(Indent) + "\r\n";
						Indent ++;
					}
				}
			}

			// Previous code runs before the condition test, inside the security wrapper when one
			// was opened.
			if (m_PreviousCode.Trim().Length != 0)
			{
                sBuffer += m_PreviousCode.Indent(Indent) + "\r\n";
			}

			if (bCondition)
			{
				sBuffer += string.Concat("If ", m_Condition).Indent(Indent) + "\r\n";
				Indent ++;
			}

			// The body from EventBody takes precedence. When it is empty, a Return call type only
			// sets &lReturn to true.
			if (sConditionCheck != string.Empty)
				sBuffer += sConditionCheck.Indent(Indent) + "\r\n";
			else if (m_CallType == "Return")
				sBuffer += "&lReturn = Boolean.True".Indent(Indent) + "\r\n";

			if (bCondition)
			{
				sBuffer += "Else".Indent(Indent -1) + "\r\n";
				// A Constant message is quoted as literal text; any other type is written unquoted
				// as an expression.
				if  (m_MessageType == "Constant")
					sBuffer += string.Concat("Msg('", m_ErrorMessage, "')").Indent(Indent) + "\r\n";
				else
					sBuffer += string.Concat("Msg(", m_ErrorMessage, ")").Indent(Indent) + "\r\n";
				sBuffer += "EndIf".Indent(Indent -1) + "\r\n";
				Indent --;
			}

			if (Global.AttributeValue(m_Node, "checkSecurity") == "true")
			{
				if (Global.AttributeValue(m_Node, "conditionSecurity") != string.Empty)
				{
					if ((Global.AttributeValue(m_Node, "functionCode") != string.Empty || (Global.AttributeValue(m_Node, "gxObject") != string.Empty && !Global.AttributeValue(m_Node, "gxObject").StartsWith("&"))))
					{
						// errorSecurity adds an Else branch with its message for when &lEnabled is
						// false. Indent then drops back to 1 to close If &lEnabled.
						if (Global.AttributeValue(m_Node, "errorSecurity") != string.Empty)
						{
							sBuffer += "Else".Indent(Indent -1) + "\r\n";
							sBuffer += ("Msg('" + Global.AttributeValue(m_Node, "errorSecurity") + "')").Indent(Indent) + "\r\n";
						}
						Indent --;
						sBuffer += "EndIf".Indent(Indent) + "\r\n";
					}
				}
			}

			sBuffer += "Endevent";
			sBuffer += PostCodeEvent();

			return sBuffer;
		}

		/// <summary>
		/// Returns an empty collection when the node has no actions/action elements; the order
		/// follows the XML.
		/// </summary>
		public static ActionButtons AllActions(XmlNode node, KBModel model)
		{
			ActionButtons actions = new ActionButtons();
			foreach(XmlNode action in node.SelectNodes("actions/action"))
				actions.Add(CreateAction(action, model));
			return actions;
		}

		private static ActionButton CreateAction(XmlNode node, KBModel model)
		{
            string sActionName = Global.NodeName(node);
            string sGXObject = Global.AttributeValue(node, "gxObject");
            string sCaption = Global.AttributeValue(node, "caption");
            string sCondition = Global.AttributeValue(node, "condition");
            string sThemeClass = Global.AttributeValue(node, "buttonClass");
            string sPreviousCode = Global.AttributeValue(node, "previousCode");
            bool bPromptAction = Global.AttributeValue(node, "promptAction").ToLower() == "true";

            // Config defaults apply only to standard actions that call no object, and they only
            // fill values left empty in the XML.
            if (GlobalComposerConfig.Config.IsStandardAction(sActionName) && sGXObject == "")
            {
                if (sCaption == "")
                    sCaption = GlobalComposerConfig.Config.StandardAction(sActionName, "Caption");
                if (sThemeClass == "")
                    sThemeClass = GlobalComposerConfig.Config.StandardAction(sActionName, "ButtonClass");
            }

			// The action name is passed as the name, the event and the tooltip.
			return new ActionButton(sActionName, sActionName, sCaption, sGXObject, Global.AttributeValue(node, "callType"), Global.AttributeValue(node, "target"), sActionName, sCondition, Global.AttributeValue(node, "errorMessage"), Global.AttributeValue(node, "messageType"), sThemeClass, sPreviousCode, bPromptAction, node, model);
		}

		/// <summary>
		/// True for exactly five names: Enter, Check, Cancel, Help and Refresh. The test is case
		/// sensitive.
		/// </summary>
		internal static bool IsGxEvent(string anEvent)
		{
			if (anEvent == "Enter" || anEvent == "Check" || anEvent == "Cancel" || anEvent == "Help" || anEvent == "Refresh")
				return true;
			else
				return false;
		}




	}
}
