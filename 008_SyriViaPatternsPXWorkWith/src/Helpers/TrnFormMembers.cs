/*
 * Wraps pieces of a transaction form's XML layout in typed objects so the form can be walked by
 * kind. Tab, column and rectangle containers turn their child XML nodes into TrnFormLevel objects,
 * always on the same transaction level and with a final argument of 1. Attributes, variables,
 * labels and actions keep a reference to their node. Tabs refuse any tab holding attributes of a
 * nested level, columns and rectangles report sub-levels through HasSubLevels instead, and actions
 * render by finding the button or image built from the same node.
 */
namespace SyriVia.Patterns.PXWorkWith.Helpers
{
    #region Using directives
    using System;
    using System.Xml;
    using System.Collections;

    using Artech.Common.Helpers.Structure;
    using Artech.Common.Properties;
    using Artech.Genexus.Common.Objects;
    using Artech.Genexus.Common.Parts;
    using Artech.Genexus.Common.Parts.SDT;
    using Artech.Genexus.Common.Types;


    #endregion
    #region --- TrnFormTabs ---
    /// <summary>
    /// A tabbed container in which each tab becomes one TrnFormLevel; the tab strip's height and
    /// width are kept as the raw strings read from the tabs node.
    /// </summary>
    public class TrnFormTabs
    {
        private TrnFormLevel m_Parent = null;
        private TransactionLevel m_Level = null;
        private ArrayList m_Members = null;
        private string m_Height = null;
        private string m_Width = null;
        private XmlNode m_Node = null;

        /// <summary>
        /// Every child node of tabsNode is treated as a tab, whatever its element name.
        /// Construction fails with PatternApplicationException, naming the tab, as soon as one tab
        /// holds an attribute of a sub-level, so no partly built tab list is returned.
        /// </summary>
        internal TrnFormTabs(TrnFormStructure root, TrnFormLevel parent, TransactionLevel structureLevel, XmlNode tabsNode, XmlNode trnNode)
        {
            m_Parent = parent;
            m_Level = structureLevel;
            m_Members = new ArrayList();
            m_Node = tabsNode;
            m_Height = SyriVia.Patterns.PXTools.Helper.Global.AttributeValue(tabsNode, "height");
            m_Width = SyriVia.Patterns.PXTools.Helper.Global.AttributeValue(tabsNode, "width");
            TransactionLevel intLevel;

            foreach (XmlNode tabNode in tabsNode.ChildNodes)
            {
                intLevel = GetTabLevel(tabNode, structureLevel);

                if (intLevel == structureLevel)
                    m_Members.Add(new TrnFormLevel(root, parent, structureLevel, tabNode, trnNode, 1));
                else
                    throw new Artech.Packages.Patterns.PatternApplicationException(String.Format("Transaction Tabular Tab Named: \"{0}\" contains subLevel attributes.", SyriVia.Patterns.PXTools.Helper.Global.NodeDescription(tabNode)));
            }
        }

        public string Height
        {
            get
            {
                return m_Height;
            }
        }

        public string Width
        {
            get
            {
                return m_Width;
            }
        }

        public ArrayList Members
        {
            get
            {
                return m_Members;
            }
        }

        /// <summary>
        /// Only direct attribute children of the tab are checked, and only against the attributes
        /// of the immediate sub-levels in structureLevel.Levels, with names compared after ToLower.
        /// Example: for attributes CustomerName then LineQty, where LineQty belongs to sub-level
        /// Lines, CustomerName matches nothing and LineQty yields Lines.
        /// </summary>
        private TransactionLevel GetTabLevel(XmlNode tab, TransactionLevel structureLevel)
        {
            // Starts at the given level; the loop stops at the first attribute found on a
            // sub-level, otherwise every attribute in the tab is examined.
            TransactionLevel chkLevel = structureLevel;
            string attName;
            foreach (XmlNode childNode in tab.SelectNodes("attribute"))
            {
                attName = SyriVia.Patterns.PXTools.Helper.Global.NodeName(childNode).ToLower();

                foreach (TransactionLevel lvl in structureLevel.Levels)
                {
                    foreach (TransactionAttribute att in lvl.Attributes)
                    {
                        if (att.Name.ToLower() == attName)
                        {
                            chkLevel = lvl;
                            // This break leaves only the attribute loop; the remaining sub-levels
                            // are still searched, so a name present in two sub-levels resolves to
                            // the later one.
                            break;
                        }
                    }
                }

                if (chkLevel != structureLevel)
                    break;
            }
            return chkLevel;
        }

        public XmlNode Node
        {

            get
            {
                return m_Node;
            }
        }
    }
    #endregion

    #region --- TrnFormColumns ---
    /// <summary>
    /// A column container: unlike tabs, its columns may hold sub-level attributes, and each child
    /// node becomes a TrnFormLevel without any check.
    /// </summary>
    public class TrnFormColumns
    {
        private TrnFormLevel m_Parent = null;
        private TransactionLevel m_Level = null;
        private ArrayList m_Members = null;
        private XmlNode m_Node = null;

        internal TrnFormColumns(TrnFormStructure root, TrnFormLevel parent, TransactionLevel structureLevel, XmlNode columnsNode, XmlNode trnNode)
        {
            m_Parent = parent;
            m_Level = structureLevel;
            m_Members = new ArrayList();
            m_Node = columnsNode;

            foreach (XmlNode columnNode in columnsNode.ChildNodes)
                m_Members.Add(new TrnFormLevel(root, parent, structureLevel, columnNode, trnNode, 1));
        }

        public ArrayList Members
        {
            get
            {
                return m_Members;
            }
        }

        public XmlNode Node
        {
            get
            {
                return m_Node;
            }
        }

        /// <summary>
        /// True as soon as one column's level reports sub-levels; an empty column list gives false.
        /// </summary>
        public bool HasSubLevels()
        {
            foreach (TrnFormLevel lvl in m_Members)
                if (lvl.HasSubLevels())
                    return true;
            return false;
        }
    }
    #endregion

    #region  --- TrnFormRectangle ---
    /// <summary>
    /// Wraps the whole rectangle node as a single TrnFormLevel, so Members is one level rather than
    /// a list and HasSubLevels simply defers to it.
    /// </summary>
    public class TrnFormRectangle
    {
        private TrnFormLevel m_Parent = null;
        private TransactionLevel m_Level = null;
        private TrnFormLevel m_Members = null;
        private XmlNode m_Node = null;

        internal TrnFormRectangle(TrnFormStructure root, TrnFormLevel parent, TransactionLevel structureLevel, XmlNode rectangleNode, XmlNode trnNode)
        {
            m_Parent = parent;
            m_Level = structureLevel;
            m_Members = new TrnFormLevel(root, parent, structureLevel, rectangleNode, trnNode, 1);
            m_Node = rectangleNode;
        }

        public TrnFormLevel Members
        {
            get
            {
                return m_Members;
            }
        }

        public XmlNode Node
        {
            get
            {
                return m_Node;
            }
        }

        public bool HasSubLevels()
        {
            return m_Members.HasSubLevels();
        }
    }
    #endregion

    #region --- TrnFormAttribute ---
    public class TrnFormAttribute
    {
        private TrnFormLevel m_Level = null;
        private TransactionAttribute m_Attribute = null;
        private string m_Title = null;
        private string m_ColumnTitle = null;
        private XmlNode m_Node = null;


        /// <summary>
        /// Local transaction attributes take their contextual title, others the attribute's own
        /// Title, while the column title always comes from the attribute. This overload leaves Node
        /// null for attributes built this way.
        /// </summary>
        internal TrnFormAttribute(TrnFormLevel level, TransactionAttribute att)
        {
            m_Level = level;
            m_Attribute = att;
            if (att.IsLocal)
                m_Title = att.Attribute.ContextualTitleProperty;
            else
                m_Title = att.Attribute.Title;
            m_ColumnTitle = att.Attribute.ColumnTitle;
            m_Node = null;
        }

        /// <summary>
        /// Same title rules as the other constructor, but keeps the given XML node.
        /// </summary>
        internal TrnFormAttribute(TrnFormLevel level, TransactionAttribute att, XmlNode node)
        {
            m_Level = level;
            m_Attribute = att;
            if (att.IsLocal)
                m_Title = att.Attribute.ContextualTitleProperty;
            else
                m_Title = att.Attribute.Title;
            m_ColumnTitle = att.Attribute.ColumnTitle;
            m_Node = node;

        }

        public TransactionAttribute Attribute
        {
            get
            {
                return m_Attribute;
            }
        }

        public string Title
        {
            get
            {
                return m_Title;
            }
        }

        public string ColumnTitle
        {
            get
            {
                return m_ColumnTitle;
            }
        }

        public XmlNode Node
        {
            get
            {
                return m_Node;
            }
        }

        /// <summary>
        ///   Tells whether the Attribute's control displays its description in addition
        ///   to its label, as radio buttons, list boxes and combo-style edits do.
        /// </summary>
        /// <returns>true if it displays the description, false if otherwise.</returns>
        internal bool DisplaysDescription()
        {
            // Radio and ListBox controls always show the description; an Edit control does so only
            // when its InputType property equals 1, and every other control type returns false.
            RuntimeControlType controlType = m_Attribute.Attribute.GetPropertyValue<RuntimeControlType>("ControlType");
            switch (controlType)
            {
                case RuntimeControlType.Radio:
                case RuntimeControlType.ListBox: return true;
                default: return 
                    (controlType == RuntimeControlType.Edit && m_Attribute.Attribute.GetPropertyValue("InputType").Equals(1));
            }
        }

    }
    #endregion

    #region --- TrnFormVariable ---
    /// <summary>
    /// Holds only its layout node; details of the variable are read from Node.
    /// </summary>
    public class TrnFormVariable
    {
        private TrnFormLevel m_Level = null;
        private XmlNode m_Node = null;

        internal TrnFormVariable(TrnFormLevel level, XmlNode node)
        {
            m_Level = level;
            m_Node = node;
        }

        public XmlNode Node
        {

            get
            {
                return m_Node;
            }
        }
    }
    #endregion

    #region --- TrnFormLabel ---
    public class TrnFormLabel
    {
        private TrnFormLevel m_Level = null;
        private XmlNode m_Node = null;

        internal TrnFormLabel(TrnFormLevel level, XmlNode node)
        {
            m_Level = level;
            m_Node = node;
        }

        public XmlNode Node
        {

            get
            {
                return m_Node;
            }
        }

    }
    #endregion

    #region --- TrnFormAction ---
    /// <summary>
    /// An action placeholder whose HTML comes from the ActionButton or ImageAction built from the
    /// same node.
    /// </summary>
    public class TrnFormAction
    {
        private TrnFormLevel m_Level = null;
        private XmlNode m_Node = null;

        internal TrnFormAction(TrnFormLevel level, XmlNode node)
        {
            m_Level = level;
            m_Node = node;
        }

        /// <summary>
        /// Matching compares XmlNode references, so the buttons and images must have been built
        /// from the very nodes of this layout. Buttons are searched before images and the first
        /// match wins; with no match the action renders as an empty string.
        /// </summary>
        public string ToHtml(ActionButtons buttonActions, ImageActions imageActions)
        {
            foreach (ActionButton button in buttonActions)
            {
                if (button.m_Node == m_Node)
                    return button.ToHtml();
            }
            foreach (ImageAction img in imageActions)
            {
                if (img.m_Node == m_Node)
                    return img.ToHtml();
            }
            
            return "";
        }

        public XmlNode Node
        {
            get
            {
                return m_Node;
            }
        }
    }
    #endregion

}
