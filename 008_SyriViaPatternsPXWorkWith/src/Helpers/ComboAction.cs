/*
 * Turns one action's XML node into the text of its generated event code. CreateComboAction picks
 * this class or MultiRowComboAction from the node's multiRowSelection flag, and the constructor
 * reads the post-condition, row-check and caption attributes. Event builds the code around the
 * result of the inherited EventBody. It nests optional row-selection and condition checks, and it
 * calls three virtual multi-row hooks: one for code before the condition, one around the event
 * body and one for code after the checks. It then passes the whole block to
 * ActionSecurity.SecurityControl. Set ContainerName before calling Event when a grid save is
 * forced, because MultiRowPostCode passes it on.
 */
using System;
using System.Xml;
using SyriVia.Patterns.PXTools.Helper;
using Artech.Architecture.Common.Objects;

namespace SyriVia.Patterns.PXWorkWith.Helpers
{
    public class ComboAction : ActionGeneral
    {
        /// <summary>
        /// Text from the node's conditionPostCode attribute. Event writes it after the condition's
        /// opening If, when there is one, and just before the event body.
        /// </summary>
        protected string m_PostCondition;
        private bool m_ForceGridLoad;
        /// <summary>
        /// This is not read from the node. It is set through ContainerName, and MultiRowPostCode
        /// hands it to GlobalWW.SaveGridSubrutine.
        /// </summary>
        private string m_ContainerName;
        private bool m_CheckRowSelected;
        private string m_Caption;

        // Methods
        public ComboAction(string aName, XmlNode aNode, KBModel model) : base(aName, ActionType.Event, aNode, model)
        {
            m_PostCondition = Global.AttributeValue(m_Node, "conditionPostCode");
            // Only the text "true", in any letter case, turns the check on. A missing or different
            // value leaves it off.
            m_CheckRowSelected = Global.AttributeValue(m_Node, "checkRowSelected").ToLower() == "true";
            m_Caption = Global.AttributeValue(m_Node, "caption");
        }

        public string ContainerName
        {
            get
            {
                return m_ContainerName;
            }
            set
            {
                m_ContainerName = value;
            }
        }

        public string GxObject
        {
            get
            {
                return m_GxObject;
            }
        }
        public string PreviousCode
        {
            get
            {
                return m_PreviousCode;
            }
        }
        public string ButtonThemeClass
        {
            get
            {
                return m_ThemeClass;
            }
            set
            {
                m_ThemeClass = value;
            }
        }

        public string EventName
        {
            get
            {
                return m_EventName;
            }
            set
            {
                m_EventName = value;
            }
        }

        public string Caption
        {
            get
            {
                return m_Caption;
            }
            set
            {
                m_Caption = value;
            }
        }

        public string StartCode()
        {
            return base.StartBody();
        }

        public string Event()
        {
            // The defaults are no multi-row selection, back link enabled, no row selection, no
            // forced grid load and no grid state. The output then holds only the condition checks
            // and the event body.
            return Event(false, true, false, false, false);
        }
        public string Event(bool hasMultiRowActionsWithSelectionRow, bool backLinkEnabled, bool hasRowSelection, bool forceGridLoad, bool needGridState)
        {
            // All three pieces are computed first, so the hooks run even when Event ends up
            // returning nothing.
            string preMultiRow = MultiRowPreviousCode(hasMultiRowActionsWithSelectionRow, forceGridLoad, needGridState);
            string eventBody = EventBody();
            string postMultiRow = MultiRowPostCode(hasMultiRowActionsWithSelectionRow, forceGridLoad, needGridState);

            // Stays empty, and Event returns "", when there is no event body and the call type is
            // not "None". A "None" call type still gets the checks and the surrounding code.
            string body="";
            //Generacion de codigo del control que acciona el evento
            if (eventBody != "" || m_CallType=="None")
            {
                // The condition is tested here only for the evaluation modes Default, Event and
                // Both, and only when condition text exists.
                bool bEvaluateCond = (m_EvaluateCondition == "Default" || m_EvaluateCondition == "Event" || m_EvaluateCondition == "Both") && m_Condition != string.Empty;
                string condition = "";
                // Each opened If raises the indent, and closing it lowers the indent again.
                // Example with both the row check and a condition: If &RowSelected is at 1, the
                // previous code and If condition are at 2, and the body is at 3. The condition's
                // Else/EndIf go at 2, and the row check's Else/Msg/EndIf go back at 1.
                int indent = 1; 
                // The row check is added only when the caller reports row selection and the node's
                // checkRowSelected flag is set.
                if (hasRowSelection && m_CheckRowSelected)
                {
                    condition += TextFunctions.Indent("If &RowSelected", indent) + CodeNewLine;
                    indent++;
                }
                if(m_PreviousCode.Trim().Length != 0){
                    condition += TextFunctions.Indent(m_PreviousCode, indent)+CodeNewLine;
                }

                if (preMultiRow != string.Empty)
                {
                    condition += TextFunctions.Indent(preMultiRow, indent) + CodeNewLine;
                }
                if (bEvaluateCond)
                {
                    condition += TextFunctions.Indent("If " + m_Condition, indent)+CodeNewLine;
                    indent++;
                }
                if (m_PostCondition != string.Empty)
                {
                    condition += TextFunctions.Indent(m_PostCondition, indent) + CodeNewLine;
                }
                if (eventBody != string.Empty)
                {
                    condition += TextFunctions.Indent(MultiRowEvent(eventBody, forceGridLoad), indent)+CodeNewLine;
                }
                if (bEvaluateCond)
                {
                    indent--;
                    // An Else branch is written only when errorMessage is set. A Constant message
                    // is quoted as literal text; any other messageType emits it unquoted as an
                    // expression inside msg().
                    if (Global.AttributeValue(m_Node, "errorMessage") != string.Empty)
                    {
                        condition += TextFunctions.Indent("Else", indent)+CodeNewLine;
                        if (Global.AttributeValue(m_Node, "messageType") == "Constant")
                        {
                            condition += TextFunctions.Indent(string.Format("msg('{0}')", Global.AttributeValue(m_Node, "errorMessage")), (indent + 1))+CodeNewLine;
                        }
                        else
                        {
                            condition += TextFunctions.Indent(string.Format("msg({0})", Global.AttributeValue(m_Node, "errorMessage")), (indent + 1))+CodeNewLine;
                        }
                    }
                    condition += TextFunctions.Indent("EndIf",indent)+CodeNewLine;
                }

                if (hasRowSelection && m_CheckRowSelected)
                {
                    // Closes the row-selection If with an Else that shows the configured
                    // NoRowsSelectedError label.
                    indent--;
                    condition += TextFunctions.Indent("Else", indent)+CodeNewLine+
                        TextFunctions.Indent("Msg(\""+GlobalWorkWithConfig.Config.Label("NoRowsSelectedError")+"\")",indent+1)+CodeNewLine+
                        TextFunctions.Indent("EndIf", indent)+CodeNewLine;
                }

                // Post multi-row code sits at the outer indent, after every check is closed. It
                // therefore runs whether or not the row and condition checks passed.
                if (postMultiRow != string.Empty)
                {
                    condition += TextFunctions.Indent(postMultiRow, indent) + CodeNewLine;
                }

                // The assembled block is passed to ActionSecurity.SecurityControl in ReturnIf
                // mode, and its result is what Event returns.
                body+=ActionSecurity.SecurityControl(m_Node, condition,"","",ActionSecurity.Evaluate.ReturnIf);
            }

            return body;
        }
        /// <summary>
        /// Hook for code placed before the condition If. This class adds none.
        /// </summary>
        public virtual string MultiRowPreviousCode(bool hasMultiRowActionsWithSelectionRow, bool forceGridLoad, bool needGridState)
        {
            return "";
        }

        /// <summary>
        /// Emits grid-saving code only when forceGridLoad is set. It uses a custom save subroutine
        /// when the node has previousCodeGridSave, SaveGridState when grid state is needed, and
        /// SaveGridRows otherwise.
        /// </summary>
        public virtual string MultiRowPostCode(bool hasMultiRowActionsWithSelectionRow, bool forceGridLoad, bool needGridState)
        {
            if (forceGridLoad)
            {
                if (Global.AttributeValue(m_Node, "previousCodeGridSave") != string.Empty)
                {
                    // This passes the forceGridLoad argument.
                    return GlobalWW.SaveGridSubrutine(m_Node.SelectSingleNode("attributes"), m_ContainerName, hasMultiRowActionsWithSelectionRow, forceGridLoad, Global.AttributeValue(m_Node, "previousCodeGridSave"), "");
                }
                else if (needGridState)
                {
                    return "Do 'SaveGridState'";
                }
                else
                {
                    return "Do 'SaveGridRows'";
                }
            }
            return "";
        }
        /// <summary>
        /// Hook for wrapping the event body. This class returns the body unchanged.
        /// </summary>
        public virtual string MultiRowEvent(string callString, bool forceGridLoad)
        {
            return callString;
        }

        public bool CheckRowSelected
        {
            get
            {
                // Re-reads the node on each access, using the same rule the constructor uses for
                // m_CheckRowSelected.
                return Global.AttributeValue(m_Node, "checkRowSelected").ToLower() == "true";
            }
        }

        public static ComboAction CreateComboAction(string parentName, XmlNode node, KBModel model)
        {
            // The action name joins the parent name and the node name, so parent "Grid" and node
            // "Export" give "GridExport".
            string name = parentName + Global.NodeName(node);
            ComboAction action = null;
            if (Global.AttributeValue(node, "multiRowSelection").ToLower() == "true")
            {
                action = new MultiRowComboAction(name, node, model);
            }
            else
            {
                action = new ComboAction(name, node, model);
            }
            return action;
        }
    }
}
