using System;
using System.Xml;
using Artech.Architecture.Common.Objects;
using SyriVia.Patterns.PXTools.Helper;
using Artech.Genexus.Common.Helpers;

namespace SyriVia.Patterns.PXParameterRequest.Helpers
{
    /// <summary>
    /// A single entry of a combo-box action menu, read from its XML node, that produces the event
    /// code run when it is picked.
    /// </summary>
    public class ComboAction : SyriVia.Patterns.PXTools.Helper.ActionGeneral
    {
        #region Variables
        protected string m_PostCondition;
        private string m_ContainerName;
        private bool m_CheckRowSelected;
        private string m_Caption;
        protected bool m_GeneralCall;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="aName">Name of the action.</param>
        /// <param name="aNode">XML Node for the action.</param>
        /// <param name="model">Knowledge base model.</param>
        public ComboAction(string aName, XmlNode aNode, KBModel model) :
            base(aName, ActionType.ComboAction, aNode, model)
        {
            m_PostCondition = Global.AttributeValue(m_Node, "conditionPostCode");
            // Any value other than "true", in any casing, counts as false.
            m_CheckRowSelected = Global.AttributeValue(m_Node, "checkRowSelected").ToLower() == "true";
            m_Caption = Global.AttributeValue(m_Node, "caption");
            // Exact text match; any other execute value makes this a plain call with no condition
            // or call control.
            m_GeneralCall = Global.AttributeValue(m_Node, "execute") == "General Conditions and Calls";
        }
        #endregion

        #region Properties
        public string ContainerName
        {
            get { return m_ContainerName; }
            set { m_ContainerName = value; }
        }

        public string GxObject
        {
            get { return m_GxObject; }
        }

        public string PreviousCode
        {
            get { return m_PreviousCode; }
        }

        public string ButtonThemeClass
        {
            get { return m_ThemeClass; }
            set { m_ThemeClass = value; }
        }

        public string EventName
        {
            get { return m_EventName; }
            set { m_EventName = value; }
        }

        public string Caption
        {
            get { return m_Caption; }
            set { m_Caption = value; }
        }
        #endregion

        #region Methods
        public string StartCode()
        {
            return base.StartBody();
        }
        public bool HasGeneralCall()
        {
            return m_GeneralCall;
        }

        /// <summary>
        /// Returns an empty string when the action has no body, unless its call type is "None",
        /// which always produces an event.
        /// </summary>
        public string Event()
        {
            string sEvent = "";
            string eventCode = EventBody();
            if (eventCode != "" || m_CallType == "None")
            {
                // The If wrapper is emitted only for evaluation modes Default, Event or Both, and
                // only when a condition is set.
                bool evaluateCondition = (m_EvaluateCondition == "Default" || m_EvaluateCondition == "Event" || m_EvaluateCondition == "Both") && m_Condition != string.Empty;
                string eventBody = "";
                int tabs = 1;
                // Previous code runs before the If so that the condition can rely on what it sets
                // up.
                if (m_PreviousCode.Trim().Length != 0)
                {
                    eventBody += TextFunctions.Indent(m_PreviousCode, tabs) + "\r\n";
                }
                if (evaluateCondition)
                {
                    eventBody += TextFunctions.Indent( "If " + m_Condition , tabs) + "\r\n";
                    // Each opened If raises indentation by one; the matching EndIf below lowers
                    // it, so the open and close steps must stay paired.
                    tabs++;
                }
                if (m_PostCondition != string.Empty)
                {
                    eventBody += TextFunctions.Indent(m_PostCondition, tabs) + "\r\n";
                }
                // With general calls, the body runs only once 'Condition Control' sets
                // &lConditionControl to true, after 'Call Control' has run.
                if ( m_GeneralCall)
                {
                    eventBody += TextFunctions.Indent( "Do 'Condition Control'" , tabs) + "\r\n";
                    eventBody += TextFunctions.Indent( "If &lConditionControl = Boolean.True", tabs) + "\r\n";
                    tabs++;
                    if (Global.AttributeValue(m_Node, "actionPreviousCode") != string.Empty)
                    {
                        eventBody += TextFunctions.Indent( Global.AttributeValue(m_Node, "actionPreviousCode"), tabs) + "\r\n";
                    }
                    eventBody += TextFunctions.Indent( "Do 'Call Control'", tabs) + "\r\n";
                    eventBody += TextFunctions.Indent( EventBody(false), tabs) + "\r\n";
                }
                else
                {
                    eventBody += TextFunctions.Indent( EventBody(true), tabs) + "\r\n";
                }

                // The inner EndIf has to close before the outer one, so this block must stay ahead
                // of the condition's EndIf.
                if (m_GeneralCall)
                {
                    tabs--;
                    eventBody += TextFunctions.Indent( "EndIf", tabs) + "\r\n";
                }
                if (evaluateCondition)
                {
                    tabs--;
                    // The Else branch exists only when an error message is set; without one, a
                    // false condition does nothing.
                    if (Global.AttributeValue(m_Node, "errorMessage") != string.Empty)
                    {
                        eventBody += TextFunctions.Indent("Else", tabs) + "\r\n";
                        // A Constant message is wrapped in quotes as a literal; any other type is
                        // emitted as an expression.
                        if (Global.AttributeValue(m_Node, "messageType") == "Constant")
                        {
                            eventBody += TextFunctions.Indent( "msg('" + Global.AttributeValue(m_Node, "errorMessage") + "')", tabs + 1) + "\r\n";
                        }
                        else
                        {
                            eventBody += TextFunctions.Indent( "msg(" + Global.AttributeValue(m_Node, "errorMessage") + ")", tabs + 1) + "\r\n";
                        }
                    }
                    eventBody += TextFunctions.Indent( "EndIf", tabs) + "\r\n";
                }
                // The whole body is wrapped in the security check, so the condition is evaluated
                // only after security allows the action.
                sEvent = sEvent + ActionSecurity.SecurityControl(m_Node, eventBody, "", "", ActionSecurity.Evaluate.Event);
            }
            return sEvent;
        }

        public static ComboAction CreateComboAction(string parentName, XmlNode node, KBModel model)
        {
            // The action name is the parent name joined to the node name, e.g. "CBAMenu_" plus
            // "Edit" gives "CBAMenu_Edit".
            string name = parentName + Global.NodeName(node);
            ComboAction comboAction = new ComboAction(name, node, model);
            return comboAction;
        }
        #endregion
    }
}
