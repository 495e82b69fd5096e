/*
 * Builds GeneXus procedural code that guards an action with permission checks. SecurityControl
 * takes its settings from an action XML node, or uses fixed values for a standard action. It emits
 * check code only when the configured evaluation moment equals the caller's eventCode. That code
 * assigns a boolean control variable through udp calls and then wraps the enabled and disabled
 * code in If blocks on that variable. The shorter overloads supply defaults: the default control
 * variable, Evaluate.Load and a non-standard action. SecurityCheckStatement separately wraps code
 * in a plain condition.
 */
using System;
using Artech.Common.Helpers;
using System.Xml;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Objects;

namespace SyriVia.Patterns.PXTools.Helper
{
	public class ActionSecurity
	{
		/// <summary>
		/// The enum order must match EvaluateString, because a value is turned into text by
		/// indexing that array with its integer value.
		/// </summary>
		public enum Evaluate
		{
			Start,
			Load,
			Event,
			Execute,
			AfterCheckConditions,
			BeforeCheckConditions,
			PreCall,
			Yes,
			No,
			Always,
			Call,
			Event_Default,
			ReturnIf
		}
		/// <summary>
		/// The evaluateSecurity attribute is compared to these strings exactly, so its spelling and
		/// casing must match.
		/// </summary>
		private static string[] EvaluateString = new string [] {"Start", "Load", "Event", "Execute", "AfterCheckConditions", "BeforeCheckConditions", "PreCall", "Yes", "No", "Always", "Call", "Event_Default", "ReturnIf"};


		private ActionSecurity()
		{
		}

		/// <summary>
		/// Returns previousCode and a line break, followed by an If block on condition: enableCode
		/// runs when true and disableCode in the Else. With only one code given, the block holds
		/// just that branch, using If not for disable-only. An empty condition returns previousCode
		/// and the line break alone.
		/// </summary>
		public static string SecurityCheckStatement(string condition, string previousCode, string enableCode, string disableCode)
		{
			string text = previousCode + "\r\n";
			if (condition != string.Empty)
			{
				// Spaces are removed and case is lowered only for this test, so "X.Udp (" or
				// "UDP(" is still found; the original condition text is what gets emitted.
				string s = condition.Replace(" ", "").ToLower();
				if ((s.IndexOf(".udp(") != -1) || (s.StartsWith("udp(")))
				{
					// A udp call is first stored in &TempBoolean and the If then tests that
					// variable; e.g. condition Udp(P) emits "&TempBoolean = Udp(P)" and then "If
					// (&TempBoolean = 1)".
					text += string.Format("&TempBoolean = {0}", condition) + "\r\n";
					condition = "&TempBoolean = 1";
				}
				if ((enableCode != "") && (disableCode != ""))
				{
					text += string.Format("If ({0})", condition) + "\r\n";
					text += TextFunctions.Indent(enableCode, 1) + "\r\n";
					text += "Else" + "\r\n";
					text += TextFunctions.Indent(disableCode, 1) + "\r\n";
					text += "Endif";
				}
				else if (enableCode != "")
				{
					text += string.Format("If ({0})", condition) + "\r\n";
					text += TextFunctions.Indent(enableCode, 1) + "\r\n";
					text += "Endif";
				}
				else if (disableCode != "")
				{
					text += string.Format("If not ({0})", condition) + "\r\n";
					text += TextFunctions.Indent(disableCode, 1) + "\r\n";
					text += "Endif";
				}
			}
			return text;
		}

		/// <summary>
		/// Standard-action overload that evaluates at Load with the default control variable.
		/// </summary>
		public static string SecurityControl(XmlNode node, bool isStandardAction, string standardGxObject, string standardFunctionCode, string enabledCode, string disabledCode)
		{
			return SecurityControl(node, isStandardAction, standardGxObject, standardFunctionCode, enabledCode, disabledCode, "", Evaluate.Load);
		}

		public static string SecurityControl(XmlNode node, string enabledCode, string disabledCode)
		{
			return SecurityControl(node, enabledCode, disabledCode, "", Evaluate.Load);
		}

		public static string SecurityControl(XmlNode node, string enabledCode, string disabledCode, string varControl, Evaluate eventCode)
		{
			return SecurityControl(node, false, "", "", enabledCode, disabledCode, varControl, eventCode);
		}

		/// <summary>
		/// For a standard action the settings are fixed: security on, evaluation at Start, the
		/// function code treated as a variable, and the program name as a literal of
		/// standardGxObject. Otherwise the settings are read from node attributes and the program
		/// name is &amp;PgmName. The result is the check and guard blocks, the plain enabledCode,
		/// or an empty string, depending on checkSecurity, the moment and which codes are given.
		/// </summary>
		public static string SecurityControl(XmlNode node, bool isStandardAction, string standardGxObject, string standardFunctionCode, string enabledCode, string disabledCode, string varControl, Evaluate eventCode)
		{
			string securityControl = "";
			int indentLevel = 0;
			bool show = false;

			//Fill variables
			bool checkSecurity;
			string evaluateSecurity;
			string errorSecurity;
			string functionCode;
			string functionCodeType;
			string gxObject;
			string pgmName;
			string callType;
			string previousCodeSecurity;
			string conditionSecurity;
			if (isStandardAction)
			{
				checkSecurity     =  true;
				evaluateSecurity  = EvaluateString[(int)Evaluate.Start];
				errorSecurity     = "";
				functionCode      = standardFunctionCode;
				functionCodeType  = "Variable";
				gxObject          = standardGxObject;
				// E.g. standardGxObject WWCustomer gives !'WWCustomer'; an empty object leaves
				// pgmName empty, which later skips the PIsEnabled check.
				pgmName           = (standardGxObject == string.Empty) ? "" : ("!'" + standardGxObject + "'");
				callType          = "Link";
				previousCodeSecurity = "";
				conditionSecurity    = "";
			}
			else
			{
				// Only the text true, in any casing, turns security on; any other value leaves it
				// off, and the result is just enabledCode.
				checkSecurity     = Global.AttributeValue(node, "checkSecurity").ToLower() == "true";
				evaluateSecurity  = Global.AttributeValue(node, "evaluateSecurity");
				errorSecurity     = Global.AttributeValue(node, "errorSecurity");
				functionCode      = Global.AttributeValue(node, "functionCode");
				functionCodeType  = Global.AttributeValue(node, "functionCodeType");
				gxObject          = Global.AttributeValue(node, "gxObject");
				pgmName           = "&PgmName";
				callType          = Global.AttributeValue(node, "callType");
				previousCodeSecurity = Global.AttributeValue(node, "previousCodeSecurity");
				conditionSecurity    = Global.AttributeValue(node, "conditionSecurity");
			}

			// An empty varControl defaults to &lEnabled, and a given name gets the & prefix added,
			// so callers pass it without one.
			if (varControl == string.Empty)
				varControl = "&lEnabled";
			else
				varControl = "&" + varControl;

			// A null node with a non-standard action skips check generation and sets show
			// directly.
			if ((node != null)||(isStandardAction))
			{

				if (checkSecurity)
				{
					// When the moment differs from eventCode, show stays false, except in the
					// Start/Load case below, and the unguarded enabledCode is appended.
					if (evaluateSecurity == EvaluateString[(int)eventCode])
					{
						// There must be something to check: a function code, or a gxObject invoked
						// by Link or Call.
						if ((functionCode != string.Empty) || ((gxObject != string.Empty) && ((callType == "Link")||(callType == "Call"))))
						{
							show = true;
							if (previousCodeSecurity != string.Empty)
							{
								securityControl += TextFunctions.Indent(previousCodeSecurity, indentLevel) + "\r\n";
							}
							// The variable is preset to True when a condition wraps the checks, or
							// when neither udp assignment below will run, so it holds a value
							// before the guard tests it.
							if ((conditionSecurity != string.Empty) || (((functionCode == string.Empty) || (pgmName == string.Empty)) && !((gxObject != string.Empty) && ((callType == "Link")||(callType == "Call")))))
							{
								securityControl += TextFunctions.Indent(varControl + " = Boolean.True", indentLevel) + "\r\n";
							}
							if (conditionSecurity != string.Empty)
							{
								securityControl += TextFunctions.Indent("If " + conditionSecurity, indentLevel) + "\r\n";
								indentLevel +=1;
							}
							// PIsAuthorized below is nested inside this If, so with both checks
							// present, authorization is tested only when the function is enabled.
							// A Constant function code is emitted as a literal, and a Variable one
							// as is.
							if ((pgmName != string.Empty) && ((functionCode != null) && (functionCode != string.Empty)))
							{
								string codeTypeMark1 = "";
								string codeTypeMark2 = "";
								//functionCodeType is Constant or Variable
								if (functionCodeType == "Constant")
								{
									codeTypeMark1 = "!'";
									codeTypeMark2 = "'";
								}

								// E.g. &PgmName with the Constant function code ABC and the
								// default variable gives &lEnabled = udp(PIsEnabled ,&PgmName
								// ,!'ABC').
								securityControl += TextFunctions.Indent(varControl + " = udp(PIsEnabled ," + pgmName + " ," + codeTypeMark1 + functionCode + codeTypeMark2 + ")",indentLevel) + "\r\n";
								securityControl += TextFunctions.Indent("If " + varControl + " = Boolean.True",indentLevel) + "\r\n";
								indentLevel +=1;
							}
							if (gxObject != string.Empty)
							{								
								if ((callType == "Link")||(callType == "Call"))
								{
									securityControl += TextFunctions.Indent(varControl + " = udp(PIsAuthorized ,!'" + gxObject + "')",indentLevel) + "\r\n";									
								}
							}
							// Blocks are closed in the reverse order of opening, under the same
							// conditions, so indentLevel is back to zero afterwards.
							if ((pgmName != string.Empty) && ((functionCode != null) && (functionCode != string.Empty)))
							{
								indentLevel -=1;
								securityControl += TextFunctions.Indent("EndIf",indentLevel) + "\r\n";
							}
							if (conditionSecurity != string.Empty)
							{
								indentLevel -=1;
								securityControl += TextFunctions.Indent("EndIf",indentLevel) + "\r\n";
							}
						}
					}
					else if ((evaluateSecurity == EvaluateString[(int)Evaluate.Start])&&(eventCode == Evaluate.Load))/* contemplate code of Enable/Disable in On Load even with Evaluate Security="On Start" */
					{	
						// No check is generated here; show only makes the Load code test the
						// control variable that the Start-time code assigns.
						if ((enabledCode != string.Empty)&&((functionCode != string.Empty) || ((gxObject != string.Empty) && ((callType == "Link")||(callType == "Call")))))
						{
							show = true;
						}
					}
				}
			}
			else
			{
				show = true;
			}

			// With show set, enabledCode runs under If var = True. disabledCode goes in the Else,
			// or, when there is none and the moment is Event, the Else shows errorSecurity with
			// Msg. With only disabledCode, it runs under If var = False. Without show or without
			// security, plain enabledCode is appended and disabledCode is dropped.
			if (checkSecurity)
			{
				if (show)
				{
					if ((enabledCode != string.Empty) || (disabledCode != string.Empty))
					{
						if (enabledCode != string.Empty)
						{
							securityControl += TextFunctions.Indent("If " + varControl + " = Boolean.True",indentLevel) + "\r\n";
							indentLevel +=1;
							securityControl += TextFunctions.Indent(enabledCode, indentLevel) + "\r\n";
							if (disabledCode != string.Empty)
							{
								securityControl += TextFunctions.Indent("Else",indentLevel-1) + "\r\n";
								securityControl += TextFunctions.Indent(disabledCode, indentLevel) + "\r\n";								
							}
							else if (evaluateSecurity == EvaluateString[(int)Evaluate.Event])				
							{
								securityControl += TextFunctions.Indent("Else",indentLevel-1) + "\r\n";
								securityControl += TextFunctions.Indent("Msg('" + errorSecurity + "')",indentLevel) + "\r\n";
							}
							indentLevel -=1;
							securityControl += TextFunctions.Indent("EndIf",indentLevel) + "\r\n";
						}
						else if (disabledCode != string.Empty)
						{
							securityControl += TextFunctions.Indent("If " + varControl + " = Boolean.False",indentLevel) + "\r\n";
							indentLevel +=1;
							securityControl += TextFunctions.Indent(disabledCode, indentLevel) + "\r\n";						
							indentLevel -=1;
							securityControl += TextFunctions.Indent("EndIf",indentLevel) + "\r\n";
						}
					}
				}
				else
				{
					securityControl += enabledCode;//without security
				} 
			}
			else
			{
				securityControl += enabledCode;//without security
			}
			return securityControl;
		}


	}
}
