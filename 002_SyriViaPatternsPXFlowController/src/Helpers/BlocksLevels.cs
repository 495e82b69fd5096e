/*
 * Flattens a level's nested design into one ordered list of BlocksLevel objects. Each standard
 * blocks level is added first, and then its lines blocks are walked. Every action with post code
 * or a conditional window-close control, and every confirm, gets its own level, added as the walk
 * reaches it; that level's own lines blocks are then walked the same way. The result is a
 * depth-first pre-order in which each nested level keeps a reference to the level whose lines
 * block contained it. Element lists and XML nodes are matched by position at every depth.
 */
using System;
using System.Collections;
using System.Xml;
using Artech.Architecture.Common.Objects;
using Artech.Udm.Framework;
using Artech.Genexus.Common.Objects;
using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Patterns.PXFlowController.Helpers
{
    public class BlocksLevels : IEnumerable
    {
        private ArrayList m_BlocksLevels = new ArrayList();

        /// <summary>
        /// Example: a standard level S whose lines block holds action A with post code, followed by
        /// confirm C, gives the list S, APostCode, CResponses. Levels nested under A would appear
        /// before CResponses.
        /// </summary>
        public BlocksLevels(LevelElement levelElement, XmlNode levelNode)
        {
            int i = 0;
            XmlNode blockLevelNode;

            foreach (BlocksLevelElement blockLevelElement in levelElement.BlocksLevels)
            {
                // Item(i) returns null when the XML has fewer blocksLevel nodes than there are
                // elements.
                blockLevelNode = levelNode.SelectNodes("blocksLevels/blocksLevel").Item(i);

                AddStandardBlockLevel(blockLevelElement, blockLevelNode);

                i++;
            }
        }

        private void AddStandardBlockLevel(BlocksLevelElement blockLevelElement, XmlNode blockLevelNode)
        {
            BlocksLevel newBlockLevel = new BlocksLevel(blockLevelElement, blockLevelNode);
            m_BlocksLevels.Add(newBlockLevel);

            int i = 0;
            XmlNode linesBlockNode;
            int j;
            XmlNode actionNode;
            int k;
            XmlNode confirmNode;

            // Within each lines block, actions are handled before confirms, which fixes the order
            // of the resulting levels.
            foreach (LinesBlockElement linesBlockElement in blockLevelElement.LinesBlocks)
            {
                linesBlockNode = blockLevelNode.SelectNodes("linesBlock")[i];

                j = 0;
                foreach (ActionElement action in linesBlockElement.Actions)
                {
                    actionNode = linesBlockNode.SelectNodes("actions/action")[j];
                   
                    AddActionBlockLevel(action, actionNode, newBlockLevel);
                   
                    j++;
                }

                k = 0;
                foreach (ConfirmElement confirm in linesBlockElement.Confirms)
                {
                    confirmNode = linesBlockNode.SelectNodes("confirms/confirm")[k];

                    AddConfirmBlockLevel(confirm, confirmNode, newBlockLevel);

                    k++;
                }

                i++;
            }
        }

        private void AddActionBlockLevel(ActionElement actionElement, XmlNode actionNode, BlocksLevel actionBlocksLevel)
        {
            // An action with neither post code nor a close-window control with a non-empty
            // condition gets no level. None of the actions or confirms nested in its lines blocks
            // are visited either.
            if (actionElement.HasPostCode || (actionElement.CloseWindowControl && actionElement.CloseWindowControlCondition != string.Empty))
            {
                BlocksLevel newBlocksLevel = new BlocksLevel(actionElement, actionNode, actionBlocksLevel);
                m_BlocksLevels.Add(newBlocksLevel);

                int i = 0;
                XmlNode linesBlockNode;
                int j;
                XmlNode actionChildNode;
                int k;
                XmlNode confirmNode;

                foreach (LinesBlockElement linesBlockElement in actionElement.LinesBlocks)
                {
                    linesBlockNode = actionNode.SelectNodes("linesBlock")[i];

                    j = 0;
                    foreach (ActionElement action in linesBlockElement.Actions)
                    {
                        actionChildNode = linesBlockNode.SelectNodes("actions/action")[j];
                       
                        // Nested actions receive the new action level as their enclosing level, so
                        // they are tied to this action's level rather than the outer one.
                        AddActionBlockLevel(action, actionChildNode, newBlocksLevel);

                        j++;
                    }

                    k = 0;
                    foreach (ConfirmElement confirm in linesBlockElement.Confirms)
                    {
                        confirmNode = linesBlockNode.SelectNodes("confirms/confirm")[k];

                        AddConfirmBlockLevel(confirm, confirmNode, newBlocksLevel);

                        k++;
                    }

                    i++;
                }
            }
        }

        /// <summary>
        /// Unlike actions, every confirm gets a level unconditionally. Its nested actions and
        /// confirms are walked the same way, with this new level as their enclosing level.
        /// </summary>
        private void AddConfirmBlockLevel(ConfirmElement confirmElement, XmlNode confirmNode, BlocksLevel confirmBlocksLevel)
        {
            BlocksLevel newBlocksLevel = new BlocksLevel(confirmElement, confirmNode, confirmBlocksLevel);
            m_BlocksLevels.Add(newBlocksLevel);

            int i = 0;
            XmlNode linesBlockNode;
            int j;
            XmlNode actionNode;
            int k;
            XmlNode confirmChildNode;

            foreach (LinesBlockElement linesBlockElement in confirmElement.LinesBlocks)
            {
                linesBlockNode = confirmNode.SelectNodes("linesBlock")[i];

                j = 0;
                foreach (ActionElement action in linesBlockElement.Actions)
                {
                    actionNode = linesBlockNode.SelectNodes("actions/action")[j];
                   
                    AddActionBlockLevel(action, actionNode, newBlocksLevel);
                   
                    j++;
                }

                k = 0;
                foreach (ConfirmElement confirm in linesBlockElement.Confirms)
                {
                    confirmChildNode = linesBlockNode.SelectNodes("confirms/confirm")[k];

                    AddConfirmBlockLevel(confirm, confirmChildNode, newBlocksLevel);

                    k++;
                }

                i++;
            }
        }

        #region IEnumerable Members
        /// <summary>
        /// Enumerates in insertion order, which is the depth-first order built by the constructor.
        /// Removing items while enumerating makes the ArrayList enumerator throw.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            return m_BlocksLevels.GetEnumerator();
        }
        #endregion

        public int Count
        {
            get { return m_BlocksLevels.Count; }
        }

        public bool Contains(BlocksLevel value)
        {
            return m_BlocksLevels.Contains(value);
        }

        public int IndexOf(BlocksLevel value)
        {
            return m_BlocksLevels.IndexOf(value);
        }

        public void Clear()
        {
            m_BlocksLevels.Clear();
        }

        public void Remove(BlocksLevel value)
        {
            m_BlocksLevels.Remove(value);
        }

        public void RemoveAt(int index)
        {
            m_BlocksLevels.RemoveAt(index);
        }
    }
}
