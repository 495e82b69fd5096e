/*
 * Generates the controller source text for one confirm node. Code emits statements that register a
 * link to the confirm's window, together with the name of the responses level and the line to
 * continue at. MainLinesBlock emits the branch that, after the window returns, reads the chosen
 * response into a variable named after the response domain. It then sets &PXLine to the line
 * configured for that response. The enclosing BlocksLevel is used only to check for iteration
 * blocks.
 */
using System;
using System.Xml;
using SyriVia.Patterns.PXTools.Helper;
using Artech.Udm.Framework;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Types;

namespace SyriVia.Patterns.PXFlowController.Helpers
{
    public class ControllerConfirm
    {
        private XmlNode m_Confirm;
        private KBModel m_Model;
        private BlocksLevel m_BlocksLevel;
        private string m_Domain;

        /// <summary>
        /// An empty responseDomain falls back to "Boolean", so both the variable name and the value
        /// prefix in MainLinesBlock become Boolean.
        /// </summary>
        public ControllerConfirm(XmlNode confirmNode, BlocksLevel blocksLevel, KBModel model)
        {
            m_Confirm = confirmNode;
            m_BlocksLevel = blocksLevel;
            m_Model = model;
            m_Domain = Global.AttributeValue(confirmNode, "responseDomain");
            if (m_Domain == string.Empty)
            {
                m_Domain = "Boolean";
            }
        }

        public string Name { get { return Global.NodeName(m_Confirm); } }

        public string Code
        {
            get 
            {
                string gxObject = Global.GXLink(SyriVia.Patterns.PXTools.Helper.Confirm.LinkString(m_Confirm), "", "New", false, true, m_Model);
                // int.Parse throws a FormatException when nextLine is empty or not a number; the
                // same holds for the lineFrom read below.
                int nextLine = int.Parse(Global.AttributeValue(m_Confirm, "nextLine"));
                // A confirm node's grandparent is its linesBlock, one level above the "confirms"
                // container. When the continuation line starts an iteration block of the enclosing
                // level and the confirm's block starts at or after that line, the next line moves
                // one further. Example: nextLine 5, an iteration block at 5 and a confirm in the
                // block starting at 7 give 6; with lineFrom 3 it stays 5.
                if (m_BlocksLevel.IsIterationBlock(nextLine) && int.Parse(Global.AttributeValue(m_Confirm.ParentNode.ParentNode, "lineFrom")) >= nextLine)
                {
                    ++nextLine;
                }

                return "&ControllerLink"                        + "        = New ControllerLinkCollection.Link()" + Environment.NewLine +
                       "&ControllerLink.Link"                   + "   = " + gxObject                         + Environment.NewLine +
                       "&ControllerLink.Target"                 + " = ControllerTarget.New"                + Environment.NewLine +
                       "&ControllerCommand"                     + "     = ControllerCommand.ValidateWindowClose"              + Environment.NewLine +
                       "&ControllerLink.PostCodeSubrutine" + @" = """ + Global.NodeName(m_Confirm) + "Responses"   + @"""" + Environment.NewLine +
                       "&ControllerLink.SubrutineLineNext" + " = "     + nextLine                             + Environment.NewLine +
                       "&PXLineNext = 1" + Environment.NewLine +
                       "&PXLine"                        + "     = " + Global.AttributeValue(m_Confirm, "confirmLine")   + Environment.NewLine +
                       "&ControllerLinkCollection.Add("  + "&ControllerLink"                              + ")" + Environment.NewLine;
            }
        }

        public string MainLinesBlock
        {
            get
            {
                // Example: with domain Boolean the variable is &Boolean, and a response whose
                // responseValue is X becomes Case &Boolean = Boolean.X.
                string lvCondition = "&" + m_Domain;

                string source = "If &PXLine = 1" + Environment.NewLine +
                                Global.Indent("Do Case", 1, 0) + Environment.NewLine +
                                    Global.Indent("Case &ExternalEvent = ControllerExternalEvent.WindowValidator", 1, 3) + Environment.NewLine +
                                        Global.Indent("&ControllerCommand = ControllerCommand.ReOpenWindow", 1, 8) + Environment.NewLine +
                                        Global.Indent("&PXLine = 99999", 1, 8) + Environment.NewLine +
                                    Global.Indent("Case &ExternalEvent = ControllerExternalEvent.PostCode", 1, 3) + Environment.NewLine +
                                        Global.Indent("&Caller = PPEXE_DeHis03.Udp(&WindowSelf)", 1, 8) + Environment.NewLine +
                                        Global.Indent(lvCondition + ".FromString(PPEXE_DeCtl04.Udp(&Caller))", 1, 8) + Environment.NewLine +
                                        Global.Indent("Do Case", 1, 8) + Environment.NewLine;

                // Each response node adds one Case, in node order. With no responses, the inner Do
                // Case is emitted with no cases.
                foreach (XmlNode response in m_Confirm.SelectNodes("responses/response"))
                {
                    source += Global.Indent("Case " + lvCondition + " = " + m_Domain + "." + Global.AttributeValue(response, "responseValue"), 1, 11) + Environment.NewLine +
                              Global.Indent("&PXLine = " + Global.AttributeValue(response, "responseLine") + Environment.NewLine, 1, 16);
                }

                source += Global.Indent("EndCase", 1, 8) + Environment.NewLine +
                          Global.Indent("EndCase", 1, 0) + Environment.NewLine +
                               "EndIf" + Environment.NewLine;

                return source;
            }
        }
    }
}
