using System;
using System.Xml;
using Artech.Udm.Framework;
using Artech.Genexus.Common;
using Artech.Architecture.Common.Objects;

namespace SyriVia.Patterns.PXTools.Helper
{
	/// <summary>
	/// Class to manage the Links definded in the New Instance Window.
	/// </summary>
	public class Link
	{
		private ObjectLink m_objLink;
		private XmlNode m_node;
		private XmlNode m_linkNode;


		/// <summary>
        /// Class to manage the Links definded in the New Instance Window.
        /// </summary>
        /// <param name="node">
        /// XmlNode that contains information about the link to generate.
        /// It is a "link" or a "linkcolumn" that as a child has a "link" node for the Grids
        /// </param>
        /// <param name="kbModel">Actual KbModel</param>
        public Link(System.Xml.XmlNode node, Artech.Architecture.Common.Objects.KBModel kbModel)
        {
            // The whole node is kept, but every later check reads only the child "link" node.
            m_node = node;

            BCLink(node);
            
            // Get the link node
            m_linkNode = node.SelectSingleNode("link");

            // Without a child "link" node no ObjectLink is created, so LinkCode returns an empty
            // string.
            if (m_linkNode != null)
            {
                // Get the attributes of the LinkNode
                string webPanel = Global.AttributeValue(m_linkNode, "webpanel");
                string target = Global.AttributeValue(m_linkNode, "target");
                // Any value other than "true" (ignoring case), including an empty one, means the
                // link is not automatic.
                bool isAutoLink = Global.AttributeValue(m_linkNode, "isAutoLink").ToLower() == "true";

                // Create an internal link instance
                m_objLink = new ObjectLink(webPanel, target, isAutoLink, kbModel);

                // Get the paramters of the link and assiing to the internal link instance
                XmlNodeList linkParms = m_linkNode.SelectNodes("parameters/parameter");
                // Parameters are added in document order, which is the order they are passed to
                // the target.
                foreach (XmlNode parm in linkParms)
                {
                    m_objLink.AddParm(Global.NodeName(parm));
                }
            }
        }

        private ObjectLink BCLink(System.Xml.XmlNode node)
        {
            return null;
        }

        /// <summary>
        /// Generation the code that asign a Link 
        /// </summary>
        /// <param name="control">The name of the control to attach the link</param>
        /// <returns></returns>
        public string LinkString(string control)
        {
            // A "Modal" target gets no load-time link assignment; it is only reached through the
            // Click event from ClickString.
            if (Global.AttributeValue(m_linkNode, "target") != "Modal")
            {
                return LinkCode(control, true);
            }
            else
            {
                return "";
            }
        }


 
        /// <summary>
        /// Generation the code that code when the click the Link control
        /// </summary>
        /// <param name="control">The name of the control to attach the link</param>
        /// <returns></returns>
        public string ClickString(string control)
        {
            return LinkCode(control, false);
        }

        /// <summary>
        /// Builds load code (loadCode true) or a complete Click event (false). Blocks open in this
        /// order: security If, then condition If. They close in reverse order, condition EndIf
        /// first, so they nest correctly. With both blocks active in a Click event, the link call
        /// is indented three levels: one for Event, one for the security If and one for the
        /// condition If.
        /// </summary>
        public string LinkCode(String control, bool loadCode)
        {
            String codeBlock = "";
            if (m_objLink != null)
            {
                int indentation = 0;
                
                // Only the Click form is wrapped in an Event block, so everything inside starts
                // one level deeper.
                if (!loadCode)
                {
                    codeBlock += (string.Format("Event {0}.Click", control)) + "\r\n";
                    indentation++;
                }

                if (m_linkNode != null)
                {
                    // If it has been activated check security
                    if (Global.AttributeValue(m_linkNode, "checkSecurity").ToLower() == "true")
                    {
                        codeBlock += (TextFunctions.Indent("&lEnabled = udp(PIsAuthorized ,'" + m_objLink.Name + "')", indentation)) + "\r\n";
                        codeBlock += (TextFunctions.Indent("If &lEnabled = Boolean.True", indentation)) + "\r\n";
                        // This level is undone at the matching EndIf below; both checks must read
                        // the same attribute.
                        indentation++;
                    }

                    // The previous code runs inside the security check but before the condition,
                    // so it can set values the condition uses.
                    if (Global.AttributeValue(m_linkNode, "previousCode") != string.Empty)
                        codeBlock += (TextFunctions.Indent(Global.AttributeValue(m_linkNode, "previousCode"), indentation)) + "\r\n";

                    // If it has been activated condition on the link
                    if (Global.AttributeValue(m_linkNode, "condition") != string.Empty)
                    {
                        codeBlock += (TextFunctions.Indent("If " + Global.AttributeValue(m_linkNode, "condition"), indentation)) + "\r\n";
                        indentation++;
                    }
                }

                if (loadCode)
                {
                    codeBlock += (TextFunctions.Indent(m_objLink.LinkString(control), indentation)) + "\r\n";
                }
                else
                {
                    codeBlock += (TextFunctions.Indent(m_objLink.ClickString(control), indentation)) + "\r\n";
                }

                if (m_linkNode != null)
                {
                    // If it has been activated condition on the link
                    if (Global.AttributeValue(m_linkNode, "condition") != string.Empty)
                    {
                        // Goes back to the level of the condition's If so the Else and EndIf line
                        // up with it.
                        indentation--;
                        // Only load code clears the control's link when the condition fails. In a
                        // Click event a failed condition does nothing.
                        if (loadCode)
                        {
                            codeBlock += (TextFunctions.Indent("Else", indentation)) + "\r\n";
                            codeBlock += (TextFunctions.Indent(string.Format("{0}.Link = \"\"", control), indentation + 1)) + "\r\n";
                        }
                        codeBlock += (TextFunctions.Indent("EndIf", indentation)) + "\r\n";
                    }

                    // If it has been activated check security
                    if (Global.AttributeValue(m_linkNode, "checkSecurity").ToLower() == "true")
                    {
                        indentation--;
                        codeBlock += (TextFunctions.Indent("EndIf", indentation)) + "\r\n";
                    }
                }
                if (!loadCode)
                {
                    // No line break is added after EndEvent, so callers supply any separator.
                    codeBlock += ("EndEvent");
                }
            }
            return codeBlock;
        }
	}
}
