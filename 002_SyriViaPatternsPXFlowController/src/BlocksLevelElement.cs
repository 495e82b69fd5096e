using System;
using System.Collections.Generic;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Collections;
using System.Globalization;

namespace SyriVia.Patterns.PXFlowController
{
    /// <summary>
    /// A named group of lines blocks inside a level. The name defaults to "Main", and the item is
    /// saved as "linesBlock" children with no container element.
    /// </summary>
    public class BlocksLevelElement : IPXFlowControllerInstanceElement
    {
        protected string m_ElementName;
        private string m_Name;
        private bool m_IsNameDefault;
        private BaseCollection<LinesBlockElement> m_LinesBlocks;

        #region Public methods.

        public BlocksLevelElement()
        {
            Initialize();
        }

        /// <summary>
        /// Used to reset all private variables to default state.
        /// </summary>
        public void Initialize()
        {
            m_ElementName = "<Unknown>";
            // Matches NameValue.Main. It is not saved while the default flag stays true.
            m_Name = "Main";
            m_IsNameDefault = true;
            // Initialize replaces the collection. Blocks added before LoadFrom runs are dropped.
            m_LinesBlocks = new BaseCollection<LinesBlockElement>();
            m_LinesBlocks.ItemAdded += new EventHandler<CollectionItemEventArgs<LinesBlockElement>>(LinesBlocks_ItemAdded);
        }

        #endregion
        #region Public Properties.

        #region Relationships and internal path.

        /// <summary>
        /// Gets the instance that contains this element.
        /// </summary>
        public PXFlowControllerInstance Instance
        {
            // Goes through the level's Instance. It throws while Parent is unset, for example on a
            // clone that has not been added.
            get { return ((IPXFlowControllerInstanceElement)Parent).Instance; }
        }

        private LevelElement m_Parent;

        /// <summary>
        /// Gets or sets the element's parent.
        /// </summary>
        public LevelElement Parent
        {
            get { return m_Parent; }
            // Assigned by BlocksLevelsElement when the item is added to it.
            internal set { m_Parent = value; }
        }

        /// <summary>
        /// Implementation of <see cref="IPXFlowControllerInstanceElement.Parent" />.
        /// </summary>
        IPXFlowControllerInstanceElement IPXFlowControllerInstanceElement.Parent
        {
            get { return this.Parent; }
        }

        /// <summary>
        /// Gets the element's name.
        /// </summary>
        internal string ElementName
        {
            get { return m_ElementName; }
        }

        private string m_InternalPath;

        /// <summary>
        /// Gets the element's internal XML path (readonly).
        /// </summary>
        public string InternalPath
        {
            get { return m_InternalPath; }
            internal set { m_InternalPath = value; }
        }

        #endregion
        #region Name.

        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        public string Name
        {
            get { return m_Name; }
            set 
            { 
                m_Name = value; 
                // Any assignment marks the name as explicit, so SaveTo writes it even when it
                // equals "Main".
                m_IsNameDefault = false;
            }
        }

        #region Inner classes.

        /// <summary>
        /// Declaration of valid values.
        /// </summary>
        public static class NameValue
        {
            public const string Main = "Main";
        }

        #endregion

        #endregion
        #region LinesBlocks.

        /// <summary>
        /// Gets the LinesBlocks. This value can be used to add items.
        /// </summary>
        public IBaseCollection<LinesBlockElement> LinesBlocks
        {
            get { return m_LinesBlocks; }
        }

        #endregion

        #region Element factory methods.

        /// <summary>
        /// Adds a new <see cref="LinesBlockElement" /> to the <see cref="LinesBlocks" /> and returns it.
        /// </summary>
        public LinesBlockElement AddLinesBlock()
        {
            LinesBlockElement element = new LinesBlockElement();
            m_LinesBlocks.Add(element);
            return element;
        }
        
        #endregion
        #region Private methods.
        
        private void LinesBlocks_ItemAdded(object sender, CollectionItemEventArgs<LinesBlockElement> e)
        {
            // Unlike BlocksLevelsElement, there is no parent check here. The block's parent is
            // always this object, which exists.
            e.Data.Parent = this;
        }

        #endregion
        #region Loading and Saving.

        /// <summary>
        /// Loads an element. Part of the low-level implementation.
        /// </summary>
        internal void LoadFrom(PatternInstanceElement element)
        {
            // Reads element.InternalPath before the null check, so a null element fails here
            // first.
            this.InternalPath = element.InternalPath;
            if (element == null) { throw new ArgumentNullException("element"); }
            if (element.Type != "BlocksLevel") { throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "BlocksLevel")); }
            // Must run before the values are read, because it resets them and creates a new empty
            // LinesBlocks collection.
            this.Initialize();
            m_ElementName = element.Name;
            // The setter clears the default flag, and the next line restores it from the XML.
            this.Name = element.Attributes.GetPropertyValue<string>("name");
            m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
            // Lines blocks are direct children of this element, with no container. Other child
            // names are ignored.
            foreach (PatternInstanceElement childElement in element.Children)
            {
                switch (childElement.Name)
                {
                    #region linesBlock
                    case "linesBlock":
                        LinesBlockElement linesBlock = new LinesBlockElement();
                        linesBlock.LoadFrom(childElement);
                        this.LinesBlocks.Add(linesBlock);
                        break;
                    #endregion
                }
            }
        }

        /// <summary>
        /// Saves an element. Part of the low-level implementation.
        /// </summary>
        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null) { throw new ArgumentNullException("element"); }
            if (element.Type != "BlocksLevel") { throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "BlocksLevel")); }
            element.Initialize();
            // Marks the element as serializing while it is filled. The marker is cleared after the
            // children are saved.
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
            // The name is written only when it was set explicitly and is not null.
            SaveAttribute(element, "name", m_Name, m_IsNameDefault);
            if (m_LinesBlocks != null)
            {
                // Each block becomes one "linesBlock" child, in collection order. That order is
                // what the ordinals in GetElement index into.
                foreach (LinesBlockElement linesBlocksItem in LinesBlocks)
                {
                    PatternInstanceElement linesBlockElement = element.Children.AddNewElement("linesBlock");
                    linesBlocksItem.SaveTo(linesBlockElement);
                }
            }
            this.InternalPath = element.InternalPath;
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        /// <summary>
        /// Saves an individual attribute to the <see cref="PatternInstanceElement" />. The default value is not dumped unless the internal state was changed.
        /// </summary>
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if (!isAttDefault && attValue != null) 
            { 
                element.Attributes[attName] = attValue; 
            }
        }

        #endregion
        #region Copying.

        /// <summary>
        /// Implements cloning. Returns a deep copy of the current object, omiting all relationships.
        /// </summary>
        public BlocksLevelElement Clone()
        {
            BlocksLevelElement newObj = new BlocksLevelElement();
            newObj.Name = this.Name;
            foreach (LinesBlockElement linesBlocksItem in this.LinesBlocks)
            {
                newObj.LinesBlocks.Add(linesBlocksItem.Clone());
            }
            return newObj;
        }

        /// <summary>
        /// Implementation of <see cref="IPXFlowControllerInstanceElement.Clone()" />.
        /// </summary>
        IPXFlowControllerInstanceElement IPXFlowControllerInstanceElement.Clone()
        {
            return this.Clone();
        }

        #endregion
        #region Path navigation.

        /// <summary>
        /// This method is used internally by the FlowController in order to return details about a given element in the tree.
        /// The path is supposed to contain at least one element at the beginning. The first element in the path will be removed in order
        /// to resolve the rest of the path. If no more elements are specified in the path, then the element itself is returned.
        /// </summary>
        internal object GetElement(List<string> path)
        {
            if (path.Count == 0)
            {
                // We have found the element we are looking for.
                return this;
            }
            else
            {
                // The firat element in the path must uniquely identify the child inside this element. We must remove this value from the path.
                string identifier;
                int identifierOrdinal;
                PXFlowControllerInstance.ParseChildPath(path[0], out identifier, out identifierOrdinal);
                path.RemoveAt(0);
                switch (identifier)
                {
                    #region linesBlock
                    case "linesBlock":
                        // An ordinal outside 0..Count-1 returns null. For example, with 3 blocks,
                        // ordinal 3 or -1 gives null.
                        if (LinesBlocks != null && identifierOrdinal >= 0 && identifierOrdinal < LinesBlocks.Count)
                        {
                            return LinesBlocks[identifierOrdinal].GetElement(path);
                        }
                        return null;
                    #endregion
                }
                // Nothing was found as child with the specified name.
                throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", identifier, this.GetType()));
            }
        }

        #endregion
        
        #endregion

        /// <summary>
        /// Gets a string representation of this object.
        /// </summary>
        /// <returns>Returns <see cref="Name" />.</returns>
        public override string ToString()
        {
            // Uses the current culture. A block level with the default name gives "Blocks Level
            // (Main)".
            return string.Format(CultureInfo.CurrentCulture, "Blocks Level ({0})", this.Name);
        }
    }
}
