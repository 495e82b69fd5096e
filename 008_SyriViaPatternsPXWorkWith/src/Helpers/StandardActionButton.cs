/*
 * Builds the link for a standard transaction action such as Insert or Update. On the web platform
 * this is a call to the transaction with mode and parameters; on any other platform it is an event
 * on the smart device panel's detail view. The constructor fixes the target transaction from the
 * given node, and LinkString also records the call type for non-web platforms.
 */
using System.Xml;
using SyriVia.Patterns.PXTools.Helper;
using Global = SyriVia.Patterns.PXTools.Helper.Global;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Objects;

namespace SyriVia.Patterns.PXWorkWith.Helpers
{
    /// <summary>
    /// A type of action button for standard actions
    /// Cuando el target es SD y el  tipo es maintenance, son enlaces a programas grandes o event
    /// </summary>
    class StandardActionButton : ActionButton
    {
        XmlNode m_TrnNode;
        ParameterList m_ParameterList;
        public StandardActionButton(string aName, string aEvent, string aCaption, string aTooltip, string condition, XmlNode aNode, XmlNode aTrnNode, ParameterList aParameterList, KBModel model, Global.Platform platform)
            : base(aName, aEvent, aCaption, aTooltip, condition, aNode, model, platform)
        {
            m_TrnNode = aTrnNode;
            m_ParameterList = aParameterList;
            // The object is the transaction named by the node, e.g. node
            // "Customer" gives "Customer".
            m_GxObject = Global.NodeName(m_TrnNode);
        }
        /// <summary>
        /// An empty mode from Global.SetMode for this button's name yields an empty link.
        /// </summary>
        public override string LinkString()
        {
            string aMode = Global.SetMode(m_Name);
            if (aMode != "")
            {
                if (m_Platform == Global.Platform.Web)
                {
                    return Global.TransactionAndParameters(m_TrnNode, aMode, m_ParameterList);
                }
                else  // Smart Device
                {
                    // Non-web links are events, so the call type is set before the string is
                    // built.
                    m_CallType = "Event";
                    Transaction trn = Transaction.Get(m_Model, Global.KBQualifiedName(Global.NodeName(m_TrnNode)));
                    string keyParms = "";
                    // Key attributes are joined with commas in primary-key order, e.g. CustomerId
                    // and CompanyId give "CustomerId,CompanyId".
                    foreach (Artech.Genexus.Common.Parts.TransactionAttribute attr in trn.Structure.Root.PrimaryKey)
                    {
                        keyParms += (keyParms == string.Empty ? "" : ",") + attr.Name;
                    }
                    XmlNode levelNode = Global.ParentNode(m_Node, "level");
                    // The panel's device name is read from the first child of the owning XML
                    // document.
                    XmlNode pnode = m_Node.OwnerDocument.FirstChild;
                    string panelName = Global.PanelName("", Global.AttributeValue(pnode, "smartDeviceName"), Global.ObjType.PXWWSmartDevice);
                    // Example: panel name P, level node Customer and button Update give
                    // "P.Customer.Detail.Update(CustomerId)".
                    return panelName + "." + Global.NodeName(levelNode) + ".Detail." + m_Name + "(" + keyParms + ")";
                }
            }
            else
                return "";
        }
        public static string EventName(string actionName)
        {
            return actionName;
        }
        /// <summary>
        /// Exact, case-sensitive match against five built-in event names, so "enter" returns false.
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
