using System;
using Artech.Common.Collections;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using System.Globalization;

namespace SyriVia.Patterns.PXFlowController
{
    /// <summary>
    /// The collection of block levels under a level. Any added item is re-parented to the owning
    /// LevelElement, not to this collection.
    /// </summary>
    public class BlocksLevelsElement : BaseCollection<BlocksLevelElement>
    {
        protected string m_ElementName;
        private LevelElement m_Parent;

        #region Public methods.

        /// <summary>
        /// Used to reset all private variables to default state.
        /// </summary>
        internal BlocksLevelsElement()
        {
            Initialize();
        }

        /// <summary>
        /// Used to reset all private variables to default state.
        /// </summary>
        private void Initialize()
        {
            m_ElementName = "<Unknown>";
            // Hooks item parenting. Every Add passes through Collection_ItemAdded.
            this.ItemAdded += new EventHandler<CollectionItemEventArgs<BlocksLevelElement>>(Collection_ItemAdded);
        }

        #endregion
        #region Public Properties.

        /// <summary>
        /// Gets the element's name.
        /// </summary>
        internal string ElementName
        {
            get { return m_ElementName; }
            set { m_ElementName = value; }
        }

        /// <summary>
        /// Gets or sets the element's parent.
        /// </summary>
        public LevelElement Parent
        {
            get { return m_Parent; }
            internal set { m_Parent = value; }
        }

        #endregion
        #region Private methods.
        
        private void Collection_ItemAdded(object sender, CollectionItemEventArgs<BlocksLevelElement> e)
        {
            // Items cannot be added before the owner sets Parent. LevelElement sets it in
            // Initialize, right after creating this collection.
            if (this.Parent == null)
            {
                throw new PatternInstanceException("Parent of BlocksLevelsElement must be set before adding elements.");
            }
            // The item's parent is the level, so its Instance resolves through the level.
            e.Data.Parent = this.Parent;
        }

        #endregion

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "Blocks Levels");
        }
    }
}
