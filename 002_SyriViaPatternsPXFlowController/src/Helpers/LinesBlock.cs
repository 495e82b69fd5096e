/*
 * Pairs a lines block design element with its XML node so callers can read both; the node is null
 * when the XML held no block at the matching position.
 */
using System.Xml;

namespace SyriVia.Patterns.PXFlowController.Helpers
{
    public class LinesBlock
    {
        private LinesBlockElement m_Element;
        private XmlNode m_Node;

        public LinesBlock(LinesBlockElement linesBlockElement, XmlNode linesBlockNode)
        {
            m_Element = linesBlockElement;
            m_Node = linesBlockNode;
        }

        #region Properties

        public LinesBlockElement Element
        {
            get { return m_Element; }
        }

        public XmlNode Node
        {
            get { return m_Node; }
        }
        #endregion
    }
}
