/*
 * Extends ActionEvent for actions that run over several grid rows. On Web, the pre-code saves grid
 * rows or grid state before the body. When saveRows is "SDT in WebSession", it also passes the
 * chosen rows as XML to PPEXE_AcSUV02. MultiRowEvent adds an optional check for an empty selection
 * around the body. In "Execute on Each Line" mode it also adds a row loop filtered by selection
 * and executeCondition. Other platforms get a plain For Each Selected Line loop. Post-code is
 * empty because saving is done before the body. LinkString puts the row collection first in the
 * parameters for "SDT as First Parameter".
 */
using System;

using System.Xml;

using Artech.Architecture.Common.Objects;
using Artech.Common.Properties;
using Artech.Architecture.Common.Services;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Parts;
using Artech.Genexus.Common;

using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Patterns.PXWorkWith.Helpers
{
    public class MultiRowActionEvent : ActionEvent
    {
        /// <summary>
        /// The grid attributes node given to AllActions; it is null when the short AllActions
        /// overload was used.
        /// </summary>
        XmlNode m_AttributesNode;
        /// <summary>
        /// saveRows mode compared against "Execute on Each Line", "SDT in WebSession" and "SDT as
        /// First Parameter".
        /// </summary>
        string m_SaveRows;

        /// <summary>
        /// Internal, so instances come from ActionEvent.CreateAction within this assembly.
        /// </summary>
        internal MultiRowActionEvent(string aName, string aEvent, string aCaption, string aTooltip, string condition, XmlNode aNode, XmlNode attributesNode, KBModel model, Global.Platform platform)
        : base(aName, aEvent, aCaption, aTooltip, condition, aNode, model, platform)
        {
            m_AttributesNode = attributesNode;
            m_SaveRows = Global.AttributeValue(aNode, "saveRows");
        }


        /// <summary>
        /// Only Web gets pre-code. Grid rows are saved before the event so &amp;GridRows,
        /// &amp;SelectedRows and &amp;UnselectedRows are filled when the body reads them.
        /// </summary>
        public override string MultiRowPreviousCode(bool hasMultiRowActionsWithSelectionRow, bool forceGridLoad, bool needGridState)
        {
            string code = "";

            if (m_Platform != Global.Platform.Web)
                return code;

            if (forceGridLoad)
            {
                // A row-selection condition or a custom save routine makes
                // GlobalWW.SaveGridSubrutine generate the save code; otherwise a plain Do call is
                // used.
                if (Global.AttributeValue(m_Node, "conditionRowSelection") != String.Empty || Global.AttributeValue(m_Node, "previousCodeGridSave") != String.Empty)
                {
                    code += GlobalWW.SaveGridSubrutine(m_AttributesNode, ContainerName, hasMultiRowActionsWithSelectionRow, forceGridLoad, Global.AttributeValue(m_Node, "previousCodeGridSave"), Global.AttributeValue(m_Node, "conditionRowSelection"));

                }
                else if (needGridState)
                {
                    code += "Do 'SaveGridState'\r\n\r\n";
                }
                else
                {
                    code += "Do 'SaveGridRows'\r\n\r\n";
                }

            }
            else
            {
                // Without a forced grid load, grid state is saved if needed, and rows are saved
                // unless each line is executed directly, since that mode iterates the grid itself.
                if (needGridState)
                {
                    code += "Do 'SaveGridState'\r\n";
                }

                if (m_SaveRows != "Execute on Each Line")
                {
                    code += "Do 'SaveGridRows'\r\n\r\n";
                }
            }

            // Any selectRows value other than "All Rows" or "Selected Rows", including an empty
            // one, stores &UnselectedRows.
            if (m_SaveRows == "SDT in WebSession")
            {
                if (Global.AttributeValue(m_Node, "selectRows") == "All Rows")
                {
                    code += "&cSelectedRows = &GridRows.ToXML()\r\n";
                }
                else if (Global.AttributeValue(m_Node, "selectRows") == "Selected Rows")
                {
                    code += "&cSelectedRows = &SelectedRows.ToXML()\r\n";
                }
                else
                {
                    code += "&cSelectedRows = &UnselectedRows.ToXML()\r\n";
                }

                code += "PPEXE_AcSUV02.Call(&Pgmname ,'SelectedRows' ,&cSelectedRows )\r\n\r\n";
            }
            return code;
        }


        /// <summary>
        /// Worked Web trace for saveRows "Execute on Each Line", selectRows "Selected Rows",
        /// executeCondition X and forceGridLoad: For &amp;GridRow in &amp;GridRows at level 0, If
        /// &amp;GridRow.Selected = Boolean.True at 1, If X at 2, the call at 3, then EndIf at 2,
        /// EndIf at 1 and EndFor at 0.
        /// </summary>
        public override string MultiRowEvent(string callString, bool forceGridLoad)
        {
            int level = 0;
            string code = "";

            // Platforms other than Web use the built-in "For Each Selected Line" loop and
            // ignore saveRows, selectRows and the empty-selection check.
            if (m_Platform != Global.Platform.Web)
            {
                // multiRowPreviousCode and multiRowPostCode are added unindented around the loop,
                // even when empty.
                code = code + Global.AttributeValue(m_Node, "multiRowPreviousCode") + "\r\n";
                code += "For Each Selected Line\r\n";
                level++;
                code = code + callString.Indent(level) + "\r\n";
                level--;
                code += "EndFor\r\n";
                code = code + Global.AttributeValue(m_Node, "multiRowPostCode") + "\r\n";
                return code;
            }

            bool mustCheckIfNoWasSelected = false;

            // The empty-selection check applies only when errorIfNoSelected is "true" and
            // selectRows is not "All Rows". It calls a check routine and opens If not
            // &SelectedError, so all later lines sit one level deeper.
            if (Global.AttributeValue(m_Node, "errorIfNoSelected").ToLower() == "true" &&
                 Global.AttributeValue(m_Node, "selectRows") != "All Rows")
            {
                if (Global.AttributeValue(m_Node, "selectRows") == "Selected Rows")
                {
                    code += "Do 'Check Selected Rows'\r\n";
                }
                else
                {
                    code += "Do 'Check Unselected Rows'\r\n";
                }

                code += "If not &SelectedError\r\n";
                level++;

                mustCheckIfNoWasSelected = true;
            }

            // In any mode other than "Execute on Each Line", the body runs once and works on the
            // saved row collections.
            if (m_SaveRows != "Execute on Each Line")
            {
                code += callString.Indent(level) + "\r\n";
            }
            else
            {
                code = code + Global.AttributeValue(m_Node, "multiRowPreviousCode") + "\r\n";

                // With forceGridLoad, the loop walks the &GridRows collection and tests
                // &GridRow.Selected; otherwise For Each Line tests the grid's &Selected variable.
                if (forceGridLoad)
                {
                    code = code + "For &GridRow in &GridRows".Indent(level) + "\r\n";
                    level++;
                    if (Global.AttributeValue(m_Node, "selectRows") == "Selected Rows")
                    {
                        code = code + "If &GridRow.Selected = Boolean.True".Indent(level) + "\r\n";
                        level++;
                    }
                    else if (Global.AttributeValue(m_Node, "selectRows") == "Unselected Rows")
                    {
                        code = code + "If &GridRow.Selected = Boolean.False".Indent(level) + "\r\n";
                        level++;
                    }

                    // executeCondition filters rows inside the selection test, so a row must pass
                    // both before the call runs.
                    if (Global.AttributeValue(m_Node, "executeCondition") != String.Empty)
                    {
                        code = code + ("If " + Global.AttributeValue(m_Node, "executeCondition")).Indent(level) + "\r\n";
                        level++;
                    }

                    code = code + callString.Indent(level) + "\r\n";

                    if (Global.AttributeValue(m_Node, "executeCondition") != String.Empty)
                    {
                        level--;
                        code = code + "EndIf".Indent(level) + "\r\n";
                    }

                    // Mirrors the If opened above, so an empty or unknown selectRows closes none.
                    if (Global.AttributeValue(m_Node, "selectRows") == "Selected Rows" || Global.AttributeValue(m_Node, "selectRows") == "Unselected Rows")
                    {
                        level--;
                        code = code + "EndIf".Indent(level) + "\r\n";
                    }

                    // Closes the For at the level it was opened, 0 or 1 depending on the
                    // empty-selection check.
                    level--;
                    code = code + "EndFor".Indent(level) + "\r\n";
                }
                else
                {
                    code = code + "For Each Line".Indent(level) + "\r\n";
                    level++;
                    if (Global.AttributeValue(m_Node, "selectRows") == "Selected Rows")
                    {
                        code = code + "If &Selected = Boolean.True".Indent(level) + "\r\n";
                        level++;
                    }
                    else if (Global.AttributeValue(m_Node, "selectRows") == "Unselected Rows")
                    {
                        code = code + "If &Selected = Boolean.False".Indent(level) + "\r\n";
                        level++;

                    }

                    if (Global.AttributeValue(m_Node, "executeCondition") != String.Empty)
                    {
                        code = code + ("If " + Global.AttributeValue(m_Node, "executeCondition")).Indent(level) + "\r\n";
                        level++;
                    }

                    code = code + callString.Indent(level) + "\r\n";

                    if (Global.AttributeValue(m_Node, "executeCondition") != String.Empty)
                    {
                        level--;
                        code = code + "EndIf".Indent(level) + "\r\n";
                    }

                    if (Global.AttributeValue(m_Node, "selectRows") == "Selected Rows" || Global.AttributeValue(m_Node, "selectRows") == "Unselected Rows")
                    {
                        level--;
                        code = code + "EndIf".Indent(level) + "\r\n";
                    }

                    level--;
                    code = code + "EndFor".Indent(level) + "\r\n";

                }
                code = code + Global.AttributeValue(m_Node, "multiRowPostCode") + "\r\n";
            }

            // Clearing the selection comes before the Else, so it happens only when the selection
            // check passed or was not made.
            if (forceGridLoad && Global.AttributeValue(m_Node, "clearRowSelectionAfterExecution").ToLower() == "true")
            {
                code += "Do 'ClearGridRows'\r\n";
            }

            // Closes the If not &SelectedError opened above; the message is indented one level to
            // match.
            if (mustCheckIfNoWasSelected)
            {
                code += "\r\n";
                code += "Else\r\n";

                if (Global.AttributeValue(m_Node, "selectRows") == "Selected Rows")
                {
                    code = code + ("Msg(\"" + GlobalWorkWithConfig.Config.Label("MultiRowNonSelectedError") + "\")").Indent(1) + "\r\n";
                }
                else
                {
                    code = code + ("Msg(\"" + GlobalWorkWithConfig.Config.Label("MultiRowNonUnselectedError") + "\")").Indent(1) + "\r\n";
                }

                code += "EndIf";
            }

            return code;
        }

        /// <summary>
        /// Returns nothing because MultiRowPreviousCode already saves before the body; this stops
        /// the base from saving again afterwards.
        /// </summary>
        public override string MultiRowPostCode(bool hasMultiRowActionsWithSelectionRow, bool forceGridLoad, bool needGridState)
        {
            return "";
        }

        public override string LinkString()
        {
            string linkString = m_LinkString;

            // A link string already present on the action is returned as is; one is built only
            // when it is empty.
            if (linkString == String.Empty)
            {
                string parameters = "";

                if (m_Node != null)
                {
                    // Parameters are gathered only for call types other than Event and Subroutine,
                    // and only when a node exists; otherwise an empty list is passed to
                    // Global.LinkString.
                    if (m_CallType != "Event" &&
                        m_CallType != "Subroutine")
                    {
                        parameters = Global.CommaList(m_Node, "parameters/parameter", "");

                        string rowString = "";
                        if (m_SaveRows == "SDT as First Parameter")
                        {
                            if (Global.AttributeValue(m_Node, "selectRows") == "All Rows")
                            {
                                rowString = "&GridRows";
                            }
                            else if (Global.AttributeValue(m_Node, "selectRows") == "Selected Rows")
                            {
                                rowString = "&SelectedRows";
                            }
                            else
                            {
                                rowString = "&UnselectedRows";
                            }

                            // For example, selectRows "Selected Rows" with parameters P gives
                            // "&SelectedRows ,P"; with no parameters it gives just
                            // "&SelectedRows".
                            parameters = rowString + ((parameters != String.Empty && rowString != String.Empty) ? " ," : "") + parameters;
                        }
                    }
                }

                linkString = Global.LinkString(m_CallType, m_GxObject, m_ExternalObject, m_Subroutine, m_Event, parameters, m_Model);
            }
            return linkString;
        }
    }

}
