using System;
using System.Collections;
using Artech.Genexus.Common;
using Artech.Architecture.Common.Objects;
using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Patterns.PXFlowController.Helpers
{
    public class ControllerActions
    {
        /// <summary>
        /// Holds ControllerAction items in the order the actions were enumerated; GetAction depends
        /// on that order when two names collide.
        /// </summary>
        private ArrayList m_ControllerActions = new ArrayList();

        public ControllerActions(ActionsElement actions, BlocksLevel blocksLevel)
        {
            foreach (ActionElement action in actions)
            {
                this.m_ControllerActions.Add(new ControllerAction(action, blocksLevel));
            }
        }

        /// <summary>
        /// Linear search that compares lower-cased names, so "Save" finds "save". It returns the
        /// first match and returns null when nothing matches, so callers must check for null.
        /// </summary>
        public ControllerAction GetAction(string actionName)
        {
            foreach (ControllerAction action in this.m_ControllerActions)
            {
                if (action.Name.ToLower() == actionName.ToLower())
                {
                    return action;
                }
            }
            return null;
        }
    }

    public class ControllerAction
    {
        private ActionElement m_Action;
        private BlocksLevel m_BlocksLevel;
        private KBModel m_Model;

        public ControllerAction(ActionElement action, BlocksLevel blocksLevel)
        {
            this.m_Action = action;
            this.m_BlocksLevel = blocksLevel;
            this.m_Model = action.Instance.Model;
        }

        /// <summary>
        /// Joins the parameter names with commas; for example, parameters A and B give "A,B", and
        /// no parameter list gives "". A missing GX object or external object becomes an empty name
        /// before everything is passed to Global.LinkString with the call type and subroutine.
        /// </summary>
        public virtual string LinkString()
        {
            string calledParameters = "";
            if (this.m_Action.Parameters != null)
            {
                foreach (ParameterElement param in this.m_Action.Parameters.Parameters)
                {
                    calledParameters += (calledParameters != string.Empty ? "," : "") + param.Name;
                }
            }
            string objName = this.m_Action.GxObject != null ? this.m_Action.GxObject.Name : "";
            string externalObj = this.m_Action.ExternalObject != null ? this.m_Action.ExternalObject.Name : "";
            return Global.LinkString(this.m_Action.CallType, objName, externalObj, this.m_Action.Subroutine, "", calledParameters);
        }

        public string Name
        {
            get { return this.m_Action.Name; }
        }

        public string Code
        {
            // Builds CRLF-separated lines of generated code. Every call type except "Client Text
            // Print" creates a &ControllerLink first and adds it to &ControllerLinkCollection at
            // the end. An unrecognised call type gives only those two lines and the &PXLine
            // assignment.
            get
            {
                string res = "";

                if (this.m_Action.CallType != "Client Text Print")
                {
                    res += "&ControllerLink        = New()\r\n";
                }


                string linkCodeParms;

                // Line the flow resumes at. When that line starts an iteration block and the
                // action's parent starts at or after it, the resume point moves one further. For
                // example, NextLine 5 and parent LineFrom 7 give bookMark 6.
                int bookMark = this.m_Action.NextLine;
                if (this.m_BlocksLevel.IsIterationBlock(bookMark) && this.m_Action.Parent.LineFrom >= bookMark)
                    bookMark++;

                switch (this.m_Action.CallType)
                {
                    case "Link":
                        linkCodeParms = Global.GXLink(LinkString(), "", this.m_Action.Target, false, true, this.m_Model);
                        res += "&ControllerLink.Link   = " + linkCodeParms + "\r\n" +
                                "&ControllerLink.Target = ControllerTarget." + this.m_Action.Target + "\r\n";

                        if (this.m_Action.CloseWindowControl)
                            res += "&ControllerCommand\t= ControllerCommand.ValidateWindowClose\r\n";

                        // With post code, or with a conditional close-window check, control goes
                        // to the "<Name>PostCode" subroutine. &PXLineNext = 1 re-enters the main
                        // block, and SubrutineLineNext keeps the real resume line. A close-window
                        // check without a condition uses the default subroutine instead, and a
                        // plain link jumps straight to bookMark.
                        if (this.m_Action.HasPostCode || (this.m_Action.CloseWindowControl && this.m_Action.CloseWindowControlCondition != string.Empty))
                            res += "&ControllerLink.PostCodeSubrutine = \"" + this.m_Action.Name + "PostCode\"\r\n" +
                                    "&ControllerLink.SubrutineLineNext = " + bookMark + "\r\n" +
                                    "&PXLineNext = 1\r\n";
                        else if (this.m_Action.CloseWindowControl)
                            res += "&ControllerLink.PostCodeSubrutine = \"DefaultCloseWindowControl\"\r\n" +
                                    "&ControllerLink.SubrutineLineNext = " + bookMark + "\r\n" +
                                    "&PXLineNext = 1\r\n";
                        else
                            res += "&PXLineNext = " + bookMark + "\r\n";
                        break;
                    case "Client Text Print":
                        // This case queues no ControllerLink. It resumes at the raw NextLine and
                        // does not use the adjusted bookMark.
                        res += "call(" + LinkString() + ")\r\n" +
                                "&Link = udp(MILENIX_DeHis06 ,&WindowSelf )\r\n" +
                                "MILENIX_AddScript.Call('RefreshAfterPrintEnds(\"' + &Link + '\");')\r\n" +
                                "&PXLineNext = " + this.m_Action.NextLine + "\r\n";
                        break;
                    case "External Link":
                        linkCodeParms = Global.GXLink(LinkString(), "", this.m_Action.Target, true, false, this.m_Model);
                        res += "&ControllerLink.Link   = " + linkCodeParms + "\r\n" +
                                "&ControllerLink.Target = ControllerTarget.External\r\n";
                        break;
                    case "Subroutine":
                        res += "&ControllerLink.Link   = \"" + this.m_Action.Subroutine + "\"\r\n" +
                                "&ControllerLink.Target = ControllerTarget.Subrutine\r\n" +
                                "&ControllerLink.SubrutineLineNext = " + bookMark + "\r\n" +
                                "&PXLineNext = 1\r\n";
                        break;
                }

                // External links record NextLine as the current line; every other call type
                // records the action's own line.
                if (this.m_Action.CallType == "External Link")
                    res += "&PXLine     = " + this.m_Action.NextLine + "\r\n";
                else
                    res += "&PXLine     = " + this.m_Action.ActionLine + "\r\n";

                if (this.m_Action.CallType != "Client Text Print")
                {
                    res += "&ControllerLinkCollection.Add(&ControllerLink)\r\n";
                }

                return res;
            }
        }

        public string MainLinesBlock
        {
            get
            {
                int tabs = 0;
                string controlWindowClose = "If &PXLine = 1\r\n" +
                                            "\tDo Case\r\n" +
                                            Global.Indent("Case &ExternalEvent = ControllerExternalEvent.WindowValidator", 1, 3) + "\r\n" +
                                            Global.Indent(this.m_Action.CloseWindowControlPreviousCode, 1, 8) + "\r\n";

                //Pre-Code
                if (this.m_Action.CloseWindowControlCondition != string.Empty)
                {
                    // With a condition, the ReOpenWindow line goes inside If Not (...), which adds
                    // one indent level through tabs. After the EndIf, &PXLine is set to 99999.
                    controlWindowClose += Global.Indent("If Not (" + this.m_Action.CloseWindowControlCondition + ")", 1, 8) + "\r\n";
                    tabs++;
                }

                controlWindowClose += Global.Indent("&ControllerCommand = ControllerCommand.ReOpenWindow", 1 + tabs, 8) + "\r\n";

                //Post-Code
                if (this.m_Action.CloseWindowControlCondition != string.Empty)
                {
                    controlWindowClose += Global.Indent("EndIf", 1, 8) + "\r\n" +
                                          Global.Indent("&PXLine = 99999", 1, 8) + "\r\n";
                }

                return controlWindowClose + Global.Indent("Case &ExternalEvent = ControllerExternalEvent.PostCode", 1, 3) + "\r\n" +
                       Global.Indent("&PXLine = " + this.m_Action.PostCodeLine, 1, 8) + "\r\n\tEndCase\r\nEndIf\r\n";
            }
        }
    }
}
