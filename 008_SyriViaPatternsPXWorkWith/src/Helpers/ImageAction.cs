/*
 * Generates GeneXus-style source text for one image action: the Load code that shows, hides or
 * links its control, and the Event block that runs its call. An instance is built either from an
 * XML action node or from the factory methods, which read tooltip and image from the global
 * work-with configuration. Link and ImageEvent both build a body from the inherited previous code
 * and condition plus this class's post-condition. They then pass that body to
 * ActionSecurity.SecurityControl to wrap it with permission checks. The virtual MultiRow hooks
 * return plain defaults here and can be overridden by derived multi-row actions.
 */
using System;
using System.Xml;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Helpers;
using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Patterns.PXWorkWith.Helpers
{
	public class ImageAction: ActionGeneral
	{
		/// <summary>
		/// Container name passed to GlobalWW.SaveGridSubrutine when grid rows are saved;
		/// ImageActions.Add sets it after construction.
		/// </summary>
		string m_ContainerName;
		bool m_CheckRowSelected;
		/// <summary>
		/// Code emitted right after the "If condition" line in both Link and ImageEvent. It starts
		/// as "" so that instances built without a node still pass the string.Empty checks.
		/// </summary>
		string m_PostCondition = "";
        
        /// <summary>
        /// The node name becomes the action name and the description copies the tooltip.
        /// CheckRowSelected is true only when the checkRowSelected attribute equals "true" in any
        /// letter case.
        /// </summary>
        internal ImageAction(XmlNode aNode, KBModel model) : base(Global.NodeName(aNode), ActionGeneral.ActionType.Image, aNode, model)
		{
			m_Description = m_Tooltip;
			m_PostCondition = Global.AttributeValue(aNode, "conditionPostCode");
			m_CheckRowSelected = Global.AttributeValue(aNode, "checkRowSelected").ToLower() == "true";
		}

        /// <summary>
        /// Same as the overload below, with evaluate condition "Default".
        /// </summary>
        internal ImageAction(string name, string tooltip, string image, string disabledImage, string gxObject, string linkString, string callType, string target, string mode, KBModel model)
            : this(name, tooltip, image, disabledImage, gxObject, linkString, callType, target, mode, "Default", model) { }

        /// <summary>
        /// Marks the action as a transaction-mode action, which sends Link down the Start-evaluated
        /// security path with this action's object and mode. An empty disabled image is replaced by
        /// "PXToolsActionDisabled".
        /// </summary>
        internal ImageAction(string name, string tooltip, string image, string disabledImage, string gxObject, string linkString, string callType, string target, string mode, string evaluateCondition, KBModel model)
            : base(name, gxObject, linkString, callType, target, evaluateCondition, ActionType.Image, model)
		{
			m_IsTrnModeAction = true;
			m_Name = name;
			m_Description = tooltip;
			m_Tooltip = tooltip;
			m_Image = image;
			m_DisabledImage = disabledImage;
			m_Mode = mode;
			if (disabledImage == "")
				m_DisabledImage = "PXToolsActionDisabled";
		}

        /// <summary>
        /// Builds a mode action on a transaction with call type "Link". For "Insert" the evaluate
        /// condition is "Default" and no row check is made; any other name, such as "Update", gets
        /// "Event" and CheckRowSelected true. "Display" also turns IncludeWindowType off.
        /// </summary>
        public static ImageAction Mode(string actionName, string trnName, string linkString, string modeFunctionCode, string target, string width, string height, KBModel model)
		{
			ImageAction action = new ImageAction(actionName, 
                GlobalWorkWithConfig.Config.StandardAction(actionName, "Tooltip"), 
                GlobalWorkWithConfig.Config.StandardAction(actionName, "Image"), 
                GlobalWorkWithConfig.Config.StandardAction(actionName, "DisabledImage"), 
                trnName, linkString, "Link", target, modeFunctionCode, 
                actionName != "Insert" ? "Event" : "Default", model);
			action.PopupWidth = width;
			action.PopupHeight = height;
			if (actionName == "Insert")
				action.CheckRowSelected = false;
			else
				action.CheckRowSelected = true;
			if (actionName == "Display")
				action.IncludeWindowType = false;
			return action;
		}

		#region Standard Actions

        /// <summary>
        /// Uses the event name as the control name as well.
        /// </summary>
        public static ImageAction StandardAction(string eventName, KBModel model)
		{
			return StandardAction(eventName, eventName, model);
		}

        /// <summary>
        /// Creates a "Call"/"Self" action with no object or link; the empty disabled image makes
        /// the constructor use the default. The event name is stored in m_EventName so that
        /// ImageEvent writes it into the Event header.
        /// </summary>
        public static ImageAction StandardAction(string controlName, string eventName, KBModel model)
		{
            string tooltip = GlobalWorkWithConfig.Config.StandardAction(eventName, "Tooltip");
            string image = GlobalWorkWithConfig.Config.StandardAction(eventName, "Image");
            return new ImageAction(eventName, tooltip, image, "", "", "", "Call", "Self", "", model) { m_EventName = eventName };
		}
		#endregion
		#region Link and Image
		/// <summary>
		/// Produces the Load-time code for the control. When a load condition applies and the
		/// action is not a multi-row selection, the body nests previous code, "If condition",
		/// post-condition and, for actions without an event, LinkBody. The Else branch hides the
		/// control and clears its link and tooltip.
		/// </summary>
		public string Link()
		{
			string code = StartBody();
			int indentations = 0;
			// ConditionalImageBody always opens the body, even when no load condition applies.
			string actionDefinition = ConditionalImageBody();
			string elseBody = "";
			if (HasConditionOnLoad() && Global.AttributeValue(m_Node, "multiRowSelection").ToLower() != "true")
			{
				if (m_PreviousCode != string.Empty)
				{
                    // The indent is still 0 here, so previous code stays at the outer level.
                    actionDefinition += TextFunctions.Indent(m_PreviousCode, indentations) + "\r\n";
				}
				if (m_Condition != string.Empty)
				{
                    actionDefinition += TextFunctions.Indent("If " + m_Condition, indentations) + "\r\n";
					// Later lines nest one tab deeper under the If.
					indentations++;
				}
				if (m_PostCondition != string.Empty)
				{
                    actionDefinition += TextFunctions.Indent(m_PostCondition, indentations);
				}
				if (!HasEvent())
					actionDefinition += TextFunctions.Indent(LinkBody(), indentations);
			}
			// Built unconditionally because it is also passed to SecurityControl, even when no
			// Else branch is emitted below.
			elseBody += string.Format("{0}.Visible = Boolean.False", ControlName) + "\r\n";
			elseBody += string.Format(@"{0}.Link = """"", ControlName) + "\r\n";
			elseBody += string.Format(@"{0}.Tooltiptext = """"", ControlName);
			// Repeats the three conditions under which "If" was written above, so that Else/EndIf
			// appear only when an If was opened and the block stays balanced.
			if (HasConditionOnLoad() && 
                    Global.AttributeValue(m_Node, "multiRowSelection").ToLower() != "true" &&
                    m_Condition != string.Empty)
			{
				actionDefinition += Environment.NewLine + "Else" + Environment.NewLine;
                actionDefinition += TextFunctions.Indent(elseBody, indentations);
				actionDefinition += "\r\nEndIf";
			}
            // Transaction-mode actions, or nodes with evaluateSecurity "Start", use Start
            // evaluation with the object and mode; every other action uses Load evaluation.
            if (m_IsTrnModeAction ||
                    Global.AttributeValue(m_Node, "evaluateSecurity") == "Start")
                code += ActionSecurity.SecurityControl(m_Node, m_IsTrnModeAction, m_GxObject, m_Mode, actionDefinition, elseBody, "", ActionSecurity.Evaluate.Start);
			else
				code += ActionSecurity.SecurityControl(m_Node, actionDefinition, elseBody, "", ActionSecurity.Evaluate.Load);
			return code;
		}
        
        /// <summary>
        /// Case-insensitive, so "update" matches an action named "Update".
        /// </summary>
        public bool HasThisAction(string modeName)
        {
            return modeName.ToUpper() == m_Name.ToUpper();
        }
		
		public string GxObject
		{
			get { return m_GxObject; }
		}

		public string Event
		{
			get { return m_EventName; }
			set { m_EventName = value; }
		}
		
		public string ContainerName
		{
			get { return m_ContainerName; }
			set { m_ContainerName = value; }
		}
		#endregion
		#region Events
		/// <summary>
		/// Shorthand with every flag false.
		/// </summary>
		public string ImageEvent()
		{
			return ImageEvent(false, false, false, false);
		}

		public string ImageEvent(bool hasMultiRowActionsWithSelectionRow)
		{
			return ImageEvent(hasMultiRowActionsWithSelectionRow, false, false, false);
		}

		/// <summary>
		/// Returns "" when there is no event, when EventBody is empty and the call type is not
		/// "None", or when the configuration marks the event as pre-programmed. Otherwise it writes
		/// Event 'name' with the body in this order: optional &amp;RowSelected guard, multi-row
		/// previous code, condition block, call, error message, post code. The result then gets
		/// EndEvent and PostCodeEvent.
		/// </summary>
		public string ImageEvent(bool hasMultiRowActionsWithSelectionRow, bool hasRowSelection, bool forceGridLoad, bool needGridState)
		{
			if (this.HasEvent())
			{
				string previousBodyCode = MultiRowPreviousCode(hasMultiRowActionsWithSelectionRow, forceGridLoad, needGridState);
				string code = EventBody();
                string postBodyCode = MultiRowPostCode(hasMultiRowActionsWithSelectionRow, forceGridLoad, needGridState);
				// Call type "None" lets an empty call still yield an event that holds only its
				// condition and post code.
				if (code == string.Empty && m_CallType != "None")
				{
					return "";
				}
				else if (!GlobalWorkWithConfig.Config.IsPreProgrammedAction(m_EventName))
				{
					string eventDefinition = "\r\nEvent '" + m_EventName + "'\r\n";
					string bodyCode = "";
					// Starts at 1 so the body is indented inside Event.
					int indentations = 1;
                    if (hasRowSelection && m_CheckRowSelected)
					{
						bodyCode += Global.Indent("If &RowSelected", indentations, 0) + "\r\n";
						indentations++;
					}
					if (previousBodyCode != string.Empty)
					{
						bodyCode += TextFunctions.Indent(previousBodyCode, indentations) + "\r\n";
					}
					if (HasConditionOnEvent())
					{
                        if(m_PreviousCode.Trim().Length > 0)
                            bodyCode += TextFunctions.Indent(m_PreviousCode,indentations) + "\r\n";
						if (m_Condition != string.Empty)
						{
                            bodyCode += TextFunctions.Indent("If " + m_Condition, indentations) + "\r\n";
							indentations++;
						}
						if (m_PostCondition != string.Empty)
						{
                            bodyCode += TextFunctions.Indent(m_PostCondition, indentations);
						}
					}
					if (code != string.Empty) 
					{
						// Passed through MultiRowEvent so derived actions can wrap the call; here
						// it comes back unchanged.
						bodyCode += TextFunctions.Indent(MultiRowEvent(code, forceGridLoad), indentations) + "\r\n";
					}
					if (HasConditionOnEvent() && m_Condition != string.Empty)
					{
                        if (Global.AttributeValue(m_Node, "errorMessage") != string.Empty)
                        {
                            bodyCode += TextFunctions.Indent("Else", 1) + "\r\n";
                            // With messageType "Constant" the text is quoted, so errorMessage
                            // Hello gives msg('Hello'); any other type emits it as an expression,
                            // e.g. msg(&Text).
                            if(Global.AttributeValue(m_Node,"messageType") == "Constant")
                                bodyCode += TextFunctions.Indent(string.Format("msg('{0}')", Global.AttributeValue(m_Node, "errorMessage")), 2) + "\r\n";
                            else
                                bodyCode += TextFunctions.Indent(string.Format("msg({0})", Global.AttributeValue(m_Node, "errorMessage")), 2) + "\r\n";
                        }
						bodyCode += TextFunctions.Indent("EndIf", 1) + "\r\n";
					}
					// Steps the indent back one level before writing the Else that shows the
					// NoRowsSelectedError label and the closing EndIf.
					if (hasRowSelection && m_CheckRowSelected)
					{
						indentations--;
						bodyCode += Global.Indent("Else", indentations, 0) + "\r\n"+
                            Global.Indent("Msg(\"" + GlobalWorkWithConfig.Config.Label("NoRowsSelectedError") + "\")", indentations + 1, 0) + "\r\n" +
                            Global.Indent("EndIf",indentations,0) + "\r\n";
					}
					if (postBodyCode != string.Empty)
					{
						bodyCode += TextFunctions.Indent(postBodyCode, indentations) + "\r\n";
					}
                    
					// The body is wrapped for Event-time evaluation with no else body.
					eventDefinition += ActionSecurity.SecurityControl(m_Node, bodyCode, "", "", ActionSecurity.Evaluate.Event);
					eventDefinition += "EndEvent";
                    // Chooses the grid-save call for PostCodeEvent: needGridState gives
                    // SaveGridState whether or not forceGridLoad is set, forceGridLoad alone gives
                    // SaveGridRows, and neither gives "".
                    string className = "";
                    if(forceGridLoad)
                    {
                        if (needGridState)
                        {
                            className = "Do 'SaveGridState'";
                        }
                        else
                            className = "Do 'SaveGridRows'";
                    }
                    else if (needGridState)
                    {
                        className = "Do 'SaveGridState'";
                    }
					eventDefinition += PostCodeEvent(className);
					return eventDefinition;
				}
				else
					return "";
			}
			else
			return "";

		}

		/// <summary>
		/// Default hook: no code before the body.
		/// </summary>
		public virtual string MultiRowPreviousCode(bool hasMultiRowActionsWithSelectionRow, bool forceGridLoad, bool needGridState)
		{
			return "";
		}

		/// <summary>
		/// With forceGridLoad, a non-empty previousCodeGridSave attribute yields a save subroutine
		/// generated from the node's attributes and the container name. Otherwise it yields
		/// SaveGridState or SaveGridRows. Without forceGridLoad, only needGridState produces code.
		/// </summary>
		public virtual string MultiRowPostCode(bool hasMultiRowActionsWithSelectionRow, bool forceGridLoad, bool needGridState)
		{
			if (forceGridLoad)
			{
				if (Global.AttributeValue(m_Node, "previousCodeGridSave") != string.Empty)
					return GlobalWW.SaveGridSubrutine(m_Node.SelectSingleNode("attributes"), this.m_ContainerName, hasMultiRowActionsWithSelectionRow, forceGridLoad, Global.AttributeValue(m_Node, "previousCodeGridSave"), "");
                if(needGridState)
                    return "Do 'SaveGridState'";
                return "Do 'SaveGridRows'";
            }
            if (needGridState)
                return "Do 'SaveGridState'";
            return "";
		}

		/// <summary>
		/// Default hook: the call text is returned unchanged.
		/// </summary>
		public virtual string MultiRowEvent(string callString, bool forceGridLoad)
		{
			return callString;
		}

        /// <summary>
        /// True only for the Insert action when its control name is not "NewControl".
        /// </summary>
        public bool IsInsertUserAction()
        {
            return m_Name == "Insert" && m_ControlName != "NewControl";
        }
		#endregion

		#region utilities

		/// <summary>
		/// Prefixes quantity tabs at the start and after each CRLF, e.g. Indent("A\r\nB", 2) gives
		/// "\t\tA\r\n\t\tB". A quantity of zero or less returns the source unchanged.
		/// </summary>
		public static string Indent(string source, int quantity)
		{
			string indentString = "";
			for (int i = 1; i <= quantity; i++)
			{
				indentString += "\t";
			}
			return indentString + source.Replace("\r\n", "\r\n" + indentString);
		}

		public bool CheckRowSelected
		{
			get { return m_CheckRowSelected; }
			set { m_CheckRowSelected = value; }
		}

        /// <summary>
        /// Reads actions from the default path "actions/action".
        /// </summary>
        public static ImageActions AllActions(XmlNode node, string containerName, bool includeMultiRow, XmlNode attributesNode, KBModel model)
        {
            return AllActions(node, "actions/action", containerName, includeMultiRow, attributesNode,model);
        }

        public static ImageActions AllActions(XmlNode node, string xmlPath, string containerName, bool includeMultiRow, XmlNode attributesNode, KBModel model)
        {
            // The collection initializer calls Add(XmlNodeList, string, bool, XmlNode), so the
            // selected nodes go through the same filtering as every other node-based Add.
            return new ImageActions(model) { { node.SelectNodes(xmlPath), containerName, includeMultiRow, attributesNode } };
        }

        /// <summary>
        /// Returned as code text: actions with a mode are secured as a mode sub-object, all others
        /// as an action.
        /// </summary>
        public string SecurityType
        {
            get
            {
                if(m_Mode !="")
                    return "GxSubObjectType.Mode";
                return "GxSubObjectType.Action";
            }
        }

        /// <summary>
        /// A mode is emitted as is, while an action name is wrapped in quotes, e.g. Search becomes
        /// "Search" with its quotes.
        /// </summary>
        public string SecuritySubObject
        {
            get
            {
                if(m_Mode != "")
                    return m_Mode;
                return "\""+m_Name+"\"";
            }
        }

		#endregion
	}
}
