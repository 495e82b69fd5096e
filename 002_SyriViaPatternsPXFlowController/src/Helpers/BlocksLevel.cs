/*
 * Holds one generated code level: a name, its kind, and the lines blocks that belong to it, each
 * pairing a design element with its XML node. Standard levels come from a blocks level element,
 * Action levels from an action's post code, and Confirm levels from a confirm's responses. The
 * last two also keep a ControllerAction or ControllerConfirm bound to the enclosing level that
 * contains the action or confirm.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Artech.Architecture.Common.Objects;
using Artech.Udm.Framework;
using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Patterns.PXFlowController.Helpers
{
    public class BlocksLevel
    {
        private String m_Name;
        private BlocksLevelType m_Type;
        private ControllerAction m_Action;
        private ControllerConfirm m_Confirm;
        private List<LinesBlock> m_LinesBlocks = new List<LinesBlock>();

        /// <summary>
        /// Pairs the i-th LinesBlockElement with the i-th "linesBlock" child node purely by
        /// position, so both must list their blocks in the same order. If the XML has fewer such
        /// nodes, the indexer returns null and that LinesBlock gets a null node.
        /// </summary>
        public BlocksLevel(BlocksLevelElement blocksLevelElement, XmlNode blocksLevelNode)
        {
            m_Type = BlocksLevelType.Standard;
            m_Name = blocksLevelElement.Name;

            int i = 0;
            XmlNode linesBlockNode;

            foreach (LinesBlockElement linesBlockElement in blocksLevelElement.LinesBlocks)
            {
                linesBlockNode = blocksLevelNode.SelectNodes("linesBlock")[i];
                m_LinesBlocks.Add(new LinesBlock(linesBlockElement, linesBlockNode));
                i++;
            }
        }

        public BlocksLevel(ActionElement actionElement, XmlNode actionNode, BlocksLevel actionBlocksLevel)
        {
            m_Type = BlocksLevelType.Action;
            m_Name = actionElement.Name + "PostCode";
            // actionBlocksLevel is the level whose lines block holds the action, not this new
            // level.
            m_Action = new ControllerAction(actionElement, actionBlocksLevel);

            int i = 0;
            XmlNode linesBlockNode;

            foreach (LinesBlockElement linesBlockElement in actionElement.LinesBlocks)
            {
                linesBlockNode = actionNode.SelectNodes("linesBlock")[i];
                m_LinesBlocks.Add(new LinesBlock(linesBlockElement, linesBlockNode));
                i++;
            }
        }

        public BlocksLevel(ConfirmElement confirmElement, XmlNode confirmNode, BlocksLevel confirmBlocksLevel)
        {
            m_Type = BlocksLevelType.Confirm;
            // The "Responses" suffix is the same one ControllerConfirm.Code appends to the
            // confirm's node name for PostCodeSubrutine.
            m_Name = confirmElement.Name + "Responses";
            m_Confirm = new ControllerConfirm(confirmNode, confirmBlocksLevel, confirmElement.Instance.Model);

            int i = 0;
            XmlNode linesBlockNode;

            foreach (LinesBlockElement linesBlockElement in confirmElement.LinesBlocks)
            {
                linesBlockNode = confirmNode.SelectNodes("linesBlock")[i];
                m_LinesBlocks.Add(new LinesBlock(linesBlockElement, linesBlockNode));
                i++;
            }
        }

        /// <summary>
        /// Returns true only if a lines block of this level starts exactly at line and carries
        /// non-empty iteration code; a null IterationCode counts as no iteration.
        /// ControllerConfirm.Code uses this check to shift its continuation line.
        /// </summary>
        public bool IsIterationBlock(int line)
        {
            foreach (LinesBlock linesBlock in m_LinesBlocks)
            {
                if (linesBlock.Element.LineFrom == line &&
                    linesBlock.Element.IterationCode != null &&
                    linesBlock.Element.IterationCode.Data != string.Empty)
                {
                    return true;
                }
            }
            return false;
        }

        #region Properties
        public BlocksLevelType Type
        {
            get { return m_Type; }
        }

        public String Name
        {
            get { return m_Name; }
        }

        public ControllerAction Action
        {
            get { return m_Action; }
        }

        public ControllerConfirm Confirm
        {
            get { return m_Confirm; }
        }

        public List<LinesBlock> LinesBlocks
        {
            get { return m_LinesBlocks; }
        }
        #endregion
    }
}
