/*
 * Models a text-button action and emits GeneXus source for it as strings. A button is built either
 * from an action XML node or from a standard action name whose caption comes from the
 * parameter-request configuration. For node-built buttons, the node's attributes are read at
 * construction and read again during generation through m_Node. ButtonLoad produces the load-time
 * visibility and security code from EnableCode and DisableCode. ButtonEvent produces the whole
 * Event...Endevent block and hands the call itself to the base EventBody. AllActions and
 * AllFormActions walk an XML tree and turn each node whose controlType is "Text" into a button in
 * a collection.
 */
using System;
using System.Xml;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Descriptors;
using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Patterns.PXParameterRequest.Helpers
{
	/// <summary>
	/// Button flavour of ActionGeneral: it adds the message shown when the event condition fails,
	/// the prompt flag and the general-call flag.
	/// </summary>
	public class ActionButton : ActionGeneral 
	{
		/// <summary>
		/// Message written in the Else branch of a failed event condition; it is quoted as a
		/// literal only when m_MessageType is "Constant", otherwise it is inserted as an
		/// expression.
		/// </summary>
		protected string m_ErrorMessage;
		protected string m_MessageType;
		/// <summary>
		/// Read from the promptAction attribute on the Web platform only; it stays false on other
		/// platforms and for buttons built by name.
		/// </summary>
		protected bool m_PromptAction;

		// Indica que el action del botón tiene como valor de execute = 'General Conditions and Calls'
		protected bool m_GeneralCall;

		/// <summary>
		/// Defaults the platform to Web, so the prompt and general-call flags are read from the
		/// node.
		/// </summary>
		public ActionButton(XmlNode aNode, KBModel model, string saveFormStateSubrutine) : this(aNode, model, saveFormStateSubrutine, Global.Platform.Web)
		{
		}

		/// <summary>
		/// The node name doubles as the action name passed to the base class.
		/// </summary>
		public ActionButton(XmlNode aNode, KBModel model, string saveFormStateSubrutine, Global.Platform platform) : base(Global.NodeName(aNode), ActionGeneral.ActionType.Button, aNode, model, saveFormStateSubrutine, platform)
		{
			this.m_Description = m_Caption;
			
			m_ErrorMessage =  Global.AttributeValue(aNode, "errorMessage");
			m_MessageType = Global.AttributeValue(aNode, "messageType");

			if (platform == Global.Platform.Web) 			
			{
				// The attribute is lower-cased first, so "True" and "TRUE" also count.
				m_PromptAction = Global.AttributeValue(aNode, "promptAction").ToLower() == "true";
				// A node named Cancel, in any casing, never gets the general call. Otherwise the
				// execute attribute must match the literal exactly, case included.
				m_GeneralCall = Global.NodeName(aNode).ToLower() != "cancel" && Global.AttributeValue(aNode, "execute") == "General Conditions and Calls";
			}
		}

		/// <summary>
		/// Creates an ActionButton given a sectionName
		/// </summary>
		/// <param name="aName">Section name</param>
		/// <param name="model">Knowledge Base model</param>
		public ActionButton(string aName, KBModel model) : this(aName, model, "") 
		{

		}

		/// <summary>
		/// Builds a standard button by name, with its caption from configuration. Names other than
		/// Enter and Cancel only set caption, description and event name here.
		/// </summary>
		public ActionButton(string aName, KBModel model, string saveFormSubrutineName) : base(aName, ActionGeneral.ActionType.Button, model, saveFormSubrutineName)
		{
			this.m_EventName = aName;
			m_Caption = GlobalParameterRequestConfig.Config.StandardAction(aName, "Caption");

			m_Description = m_Caption;
			switch(aName)
			{	
				// Enter runs in place: no object to call, no call type, and target Self.
				case "Enter":
					m_GxObject  = "";
					m_Target    = "Self";
					m_CallType  = "";
					m_EventName = "Enter";
				break;

				// Cancel is raised as the Close event and is kept out of the Condition
				// Control/Call Control wrapper in ButtonEvent.
				case "Cancel":
					m_GeneralCall = false;
					m_EventName   = "Close";
				break;
			}
		}

		public string GxObject
		{
			get 
			{
				return m_GxObject; 
			}
		}

		public bool PromptAction 
		{
			get
			{
				return m_PromptAction; 
			}
		}

		public string ButtonThemeClass
		{
			set { this.m_ThemeClass = value; }
			get	{ return this.m_ThemeClass;	}
		}
    
		public bool HasGeneralCall()
		{
			return this.m_GeneralCall;
		}

		public string StartCode()
		{
			return StartBody();
		}

		/// <summary>
		/// Builds load-time code that shows or hides the button. When a load condition exists,
		/// ActionSecurity produces a check that switches between EnableCode and DisableCode. That
		/// check is indented one level and handed to SecurityControl, with DisableCode as the code
		/// for the denied case.
		/// </summary>
		public string ButtonLoad()
		{
			string coder = "";

			string disableCode  = DisableCode();
			string codeCondition = "";

			if (HasConditionOnLoad()) 
				codeCondition += TextFunctions.Indent(ActionSecurity.SecurityCheckStatement(m_Condition, m_PreviousCode, EnableCode(), DisableCode()), 1);

			// An evaluateSecurity value of "Load" selects the three-argument overload; any other
			// value passes an empty string and Evaluate.Load explicitly.
			if (Global.AttributeValue(m_Node, "evaluateSecurity") == "Load")
				coder += ActionSecurity.SecurityControl(m_Node, codeCondition, disableCode);
			else
				coder += ActionSecurity.SecurityControl(m_Node, codeCondition, disableCode,"",ActionSecurity.Evaluate.Load);

			return coder;
		}

		/// <summary>
		/// Returns event code for the Active Action.
		/// </summary>
		public string ButtonEvent()
		{
			return ButtonEvent("");
		}

		/// <summary>
		/// Returns event code for the Active Action.
		/// </summary>
		/// <param name="additionalCode">Additional string to call after the call</param>
		public string ButtonEvent(string additionalCode)
		{
			string coder = "";

			// No event is written for the default Enter button or for actions the general
			// configuration treats as internal; callers get an empty string.
			if ((m_Name == "Enter" && m_Default) || (GlobalConfigGeneral.Config.IsInternalAction(m_EventName)))
				return "";

			// Built-in GeneXus events are written bare (Event Enter), while user events are quoted
			// (Event 'Save').
			if (Global.IsGXAction(m_EventName, m_Platform))
				coder += "\r\nEvent " + m_EventName + "\r\n";
			else
				coder += "\r\nEvent '" + m_EventName + "'\r\n";
			
			// Si se trata de un Event y no de un Prompt
			if (Global.AttributeValue(m_Node, "callType") != "Prompt") 
			{
				// quantity is the current indent depth; each If or Composite opened below raises
				// it and each matching close lowers it. Example on Web with no security, condition
				// C and the general call on: If C at 1; Do 'Condition Control' and If
				// &lConditionControl at 2; Do 'Call Control' and the body at 3; EndIf at 2; Else
				// at 1, Msg at 2, EndIf at 1; Do 'Script Control' at 1.
				int quantity = 1; 

				// SmartDevice bodies are wrapped in Composite/EndComposite, which adds one indent level.
				if (m_Platform == Global.Platform.SmartDevice) 
				{
					coder += TextFunctions.Indent("Composite", quantity) + "\r\n";
					quantity++;
				}
		
				// Securitty control...
				if (Global.AttributeValue(m_Node, "checkSecurity") == "true" &&
					Global.AttributeValue(m_Node, "conditionSecurity") != string.Empty) 
				{		
					// The security wrapper is written only when there is something to check: a
					// function code, or a gxObject that does not start with "&".
					if (Global.AttributeValue(m_Node, "functionCode") != string.Empty || 
						(Global.AttributeValue(m_Node, "gxObject") != string.Empty && !Global.AttributeValue(m_Node, "gxObject").StartsWith("&")) ) 
					{
						if (Global.AttributeValue(m_Node, "previousCodeSecurity") != string.Empty)
							coder += TextFunctions.Indent(Global.AttributeValue(m_Node, "previousCodeSecurity"), quantity) + "\r\n";

						// &lEnabled starts true, so when conditionSecurity is false the later If
						// &lEnabled still lets the action run.
						coder += TextFunctions.Indent("&lEnabled = Boolean.True", quantity) + "\r\n";
						coder += TextFunctions.Indent("If " + Global.AttributeValue(m_Node, "conditionSecurity"), quantity) + "\r\n";
						
						quantity++;

						if (Global.AttributeValue(m_Node, "functionCode") != string.Empty)							
						{
							string prefix = "";
							if (Global.AttributeValue(m_Node, "functionCodeType") == "Constant")
								prefix = "'";

							// With functionCodeType "Constant" the code is wrapped in single
							// quotes as a literal; otherwise it is inserted as written.
							coder += TextFunctions.Indent("&lEnabled = udp(PIsEnabled ,&PgmName ," + prefix + Global.AttributeValue(m_Node, "functionCode") + prefix + ")", quantity) + "\r\n";								

							// When both checks apply, the authorization check runs only if the
							// function-code check passed.
							if (Global.AttributeValue(m_Node, "gxObject") != string.Empty && !Global.AttributeValue(m_Node, "gxObject").StartsWith("&")) 
								coder += TextFunctions.Indent("If &lEnabled = Boolean.True", quantity) + "\r\n";
						}

						if (Global.AttributeValue(m_Node, "gxObject") != string.Empty && !Global.AttributeValue(m_Node, "gxObject").StartsWith("&"))
						{
							coder += TextFunctions.Indent("&lEnabled = udp(PIsAuthorized ,'" + Global.AttributeValue(m_Node, "gxObject") + "')", quantity+1) + "\r\n";

							if (Global.AttributeValue(m_Node, "functionCode") != string.Empty)							
								coder += TextFunctions.Indent("EndIf", quantity) + "\r\n";
						}

						if (Global.AttributeValue(m_Node, "conditionSecurity") != string.Empty)	
						{
							// Closes the If on conditionSecurity at its own depth, then the If
							// &lEnabled guard for the rest of the event is opened at that same
							// depth.
							quantity--;
							coder += TextFunctions.Indent("EndIf", quantity) + "\r\n";
						}
						
						coder += TextFunctions.Indent("If &lEnabled = Boolean.True", quantity) + "\r\n";
						quantity++;
					}
				}

				// Si el botón tiene condición
				bool hasConditionOnEvent = HasConditionOnEvent();
				// Previous code runs before the condition even when the condition is empty; only a
				// non-empty condition opens an If and later the Else/Msg branch.
				if (hasConditionOnEvent) 
				{
					if (m_PreviousCode.Trim().Length > 0)
						coder += TextFunctions.Indent(m_PreviousCode, quantity) + "\r\n";
					
					if (m_Condition != string.Empty)
					{
						coder += TextFunctions.Indent("If " + m_Condition, quantity) + "\r\n";
						quantity++;
					}
				}

				// Hace el confirm si es SmartDevice y está lleno el confirm.
				if (m_Platform == Global.Platform.SmartDevice && Global.AttributeValue(m_Node, "confirm") != string.Empty)
					coder += TextFunctions.Indent("Confirm(\"" + Global.AttributeValue(m_Node, "confirm") + "\")", quantity) + "\r\n";

				// A general call runs the 'Condition Control' subroutine first and continues only
				// if it set &lConditionControl true. EventBody receives false here and true in the
				// plain branch.
				if (m_GeneralCall)
				{
					coder += TextFunctions.Indent("Do 'Condition Control'", quantity) + "\r\n";
					coder += TextFunctions.Indent("If &lConditionControl = Boolean.True", quantity) + "\r\n";

					quantity++;

					if (Global.AttributeValue(m_Node, "actionPreviousCode") != string.Empty)
						coder += TextFunctions.Indent(Global.AttributeValue(m_Node, "actionPreviousCode"), quantity) + "\r\n";		
		
					coder += TextFunctions.Indent("Do 'Call Control'", quantity) + "\r\n";
					coder += TextFunctions.Indent(EventBody(false), quantity) + "\r\n";
				}
				else
				{
					coder += TextFunctions.Indent(EventBody(true), quantity) + "\r\n";
				}

				// additionalCode lands inside every guard opened above, right after the call.
				if (additionalCode != "")
					coder += TextFunctions.Indent(additionalCode, quantity) + "\r\n"; 

				if (m_GeneralCall)
				{
					quantity--;
					coder += TextFunctions.Indent("EndIf", quantity) + "\r\n";
				}

				if (hasConditionOnEvent && m_Condition != string.Empty)
				{
					// Else and EndIf sit one level above quantity, matching the If C opened before
					// quantity was raised; quantity is lowered afterwards.
					coder += TextFunctions.Indent("Else", quantity - 1) + "\r\n";
					if (m_MessageType == "Constant")
						coder += TextFunctions.Indent("Msg('" + m_ErrorMessage + "')", quantity) + "\r\n";
					else
						coder += TextFunctions.Indent("Msg(" + m_ErrorMessage + ")", quantity) + "\r\n";
			
					coder += TextFunctions.Indent("EndIf", quantity - 1) + "\r\n";

					quantity--;
				}

				// Only Web events end with the 'Script Control' call, placed outside the event
				// condition but inside the security guard.
				if (m_Platform == Global.Platform.Web) 
					coder += TextFunctions.Indent("Do 'Script Control'", quantity) + "\r\n";

				if (Global.AttributeValue(m_Node, "checkSecurity") == "true" &&
					Global.AttributeValue(m_Node, "conditionSecurity") != string.Empty) 
				{						
					if (Global.AttributeValue(m_Node, "functionCode") != string.Empty ||
						(Global.AttributeValue(m_Node, "gxObject") != string.Empty && !Global.AttributeValue(m_Node, "gxObject").StartsWith("&")))
					{
						// errorSecurity is written as a single-quoted literal in the Else of the
						// &lEnabled guard.
						if (Global.AttributeValue(m_Node, "errorSecurity") != string.Empty)
						{	
							coder += TextFunctions.Indent("Else", quantity-1) + "\r\n";
							coder += TextFunctions.Indent("Msg('" + Global.AttributeValue(m_Node, "errorSecurity") + "')", quantity) + "\r\n";	
						}

						quantity--;
						coder += TextFunctions.Indent("EndIf", 1) + "\r\n";
					}
				}

				// Closes the Composite opened at the start of SmartDevice bodies.
				if (m_Platform == Global.Platform.SmartDevice) 
				{				         
					quantity--;
					coder += TextFunctions.Indent("EndComposite", quantity) + "\r\n";
				}
			}

			// For a Prompt call type the block is only the header and this closing line, followed
			// by whatever PostCodeEvent adds.
			coder += "Endevent";
			coder += PostCodeEvent();

			return coder;
		}

		/// <summary>
		/// Shows the button control and, unless the form's BorderProgrammingStyle is "GeneXus", its
		/// left and right images too. DisableCode mirrors this and hides the same controls.
		/// </summary>
		public string EnableCode()
		{
			string coder = "";
			coder += this.ControlName + ".Visible      = Boolean.True\r\n";
			if (GlobalConfigGeneral.Config.Form("BorderProgrammingStyle") != "GeneXus"){
				coder += this.LeftImageName + ".Visible  = Boolean.True\r\n";
				coder += this.RightImageName + ".Visible = Boolean.True\r\n";
			}
			return coder;
		}

		public string DisableCode()
		{
			string coder = "";
			coder += this.ControlName + ".Visible      = Boolean.False\r\n";
			if (GlobalConfigGeneral.Config.Form("BorderProgrammingStyle") != "GeneXus"){
				coder += this.LeftImageName + ".Visible  = Boolean.False\r\n";
				coder += this.RightImageName + ".Visible = Boolean.False\r\n";
			}
			return coder;
		}

		/// <summary>
		/// All the Buttons of a WWW Section
		/// </summary>
		/// <param name="node">WWW section</param>
		/// <param name="model">Knowledge Base Model</param>
		/// <returns>An ActionButtons collection</returns>
		public static ActionButtons AllActions(XmlNode node, KBModel model, string saveFormStateSubrutine)
		{
			ActionButtons actions = new ActionButtons(model);

			// Only direct actions/action children are read, and of those only text buttons. These
			// buttons take the Web platform from the three-argument constructor.
			foreach (XmlNode n in node.SelectNodes("actions/action"))
			{
				if (Global.AttributeValue(n, "controlType") == "Text")
				{
					actions.Add(new ActionButton(n, model, saveFormStateSubrutine));
				}
			}

			return actions;
		}

		/// <summary>
		/// All the Buttons of an Object
		/// </summary>
		/// <param name="node">Whole Object or a partial one</param>
		/// <param name="xmlPath">Xml path to go through Buttons</param>
		/// <param name="model">Knowledge Base Model</param>
		/// <returns>An ActionButtons collection</returns>
		public static ActionButtons AllActions(XmlNode node, string xmlPath, string saveFormStateSubrutine, KBModel model, Global.Platform platform)
		{
			ActionButtons actions = new ActionButtons(model, platform);

			// The only factory here that forwards a platform; xmlPath is evaluated relative to
			// node.
			foreach (XmlNode n in node.SelectNodes(xmlPath))
			{
				if (Global.AttributeValue(n, "controlType") == "Text")
				{
					actions.Add(new ActionButton(n, model, saveFormStateSubrutine, platform));
				}
			}

			return actions;
		}

		/// <summary>
		/// All the Buttons of a Form
		/// </summary>
		/// <param name="node">An XmlNode of the form (form.FormProperties.XMLDocument)</param>
		/// <param name="model">Knowledge Base Model</param>
		/// <returns>An ActionButtons collection</returns>
		public static ActionButtons AllFormActions(XmlNode node, KBModel model, string saveFormStateSubrutine)
		{
			ActionButtons actions = new ActionButtons(model);

			foreach (XmlNode n in node.SelectNodes("*//action"))
			{
				if (Global.AttributeValue(n, "controlType") == "Text")
				{
					actions.Add(new ActionButton(n, model, saveFormStateSubrutine));
				}
			}

			return actions;
		}

		#region // Private Methods
		/// <summary>
		/// True for the five built-in events Enter, Check, Cancel, Help and Refresh; the comparison
		/// is case-sensitive.
		/// </summary>
		internal static bool IsGxEvent(string anEvent)
		{
			if (anEvent == "Enter" || anEvent == "Check" || anEvent == "Cancel" || anEvent == "Help" || anEvent == "Refresh")
				return true;
			else
				return false;
		}
		#endregion
	}
}
