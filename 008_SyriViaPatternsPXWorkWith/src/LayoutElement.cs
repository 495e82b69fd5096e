/*
 * Holds one layout of a pattern instance: fifteen string settings, each paired with a flag
 * recording whether it still has its default, plus filter, attributes, fixed-data and
 * documentation children. LoadFrom reads each setting and its flag from a node of type "Layout"
 * and builds the children by name. SaveTo writes a setting only when it was set explicitly and is
 * not null, then writes the children in a fixed order. Each public setter clears the matching
 * flag, and Clone copies through those setters, so a copy marks every setting as explicitly set.
 * GetElement resolves paths into the children, and the nested static classes hold the string
 * values the settings use.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Artech.Core;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Services;
using Artech.Architecture.Common.Descriptors;
using Artech.Architecture.UI.Framework.Services;
using Artech.Architecture.UI.Framework.Packages;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Parts;
namespace SyriVia.Patterns.PXWorkWith
{
    /// <summary>
    /// Node for one layout inside a LayoutsElement; its children point back to it through their
    /// Parent properties.
    /// </summary>
    public class LayoutElement : IPXWorkWithInstanceElement
    {
        /// <summary>
        /// Holds "&lt;Unknown&gt;" until LoadFrom copies the source node's name.
        /// </summary>
        protected string m_ElementName;
        private string m_Platform;
        /// <summary>
        /// Each m_Is...Default flag is true after Initialize, false after any assignment through
        /// the matching setter, and copied from the node by LoadFrom; SaveAttribute writes the
        /// paired value only while the flag is false.
        /// </summary>
        private bool m_IsPlatformDefault;
        private string m_Type;
        private bool m_IsTypeDefault;
        private string m_Orientation;
        private bool m_IsOrientationDefault;
        private string m_CustomRender;
        private bool m_IsCustomRenderDefault;
        private string m_Page;
        private bool m_IsPageDefault;
        private string m_GridHeight;
        private bool m_IsGridHeightDefault;
        private string m_GridWidth;
        private bool m_IsGridWidthDefault;
        private string m_CheckGridConfigurable;
        private bool m_IsCheckGridConfigurableDefault;
        private string m_Stateful;
        private bool m_IsStatefulDefault;
        private string m_AttributeThemeClass;
        private bool m_IsAttributeThemeClassDefault;
        private string m_AttributeCellThemeClass;
        private bool m_IsAttributeCellThemeClassDefault;
        private string m_LabelThemeClass;
        private bool m_IsLabelThemeClassDefault;
        private string m_LabelCellThemeClass;
        private bool m_IsLabelCellThemeClassDefault;
        private string m_GridThemeClass;
        private bool m_IsGridThemeClassDefault;
        private string m_DescriptionPosition;
        private bool m_IsDescriptionPositionDefault;
        /// <summary>
        /// Optional child that stays null until it is loaded or assigned.
        /// </summary>
        private FilterLayoutElement m_Filter;
        /// <summary>
        /// Exists from Initialize on, and the setter rejects null.
        /// </summary>
        private AttributesElement m_Attributes;
        /// <summary>
        /// Optional child that stays null until it is loaded or assigned.
        /// </summary>
        private SelectionFixedDataElement m_FixedData;
        private DocumentationElement m_Documentation;
        /// <summary>
        /// Owning collection; Instance is resolved through it.
        /// </summary>
        private LayoutsElement m_Parent;
        private string m_InternalPath;
        #region Constructor
        public LayoutElement()
        {
            Initialize();
        }
        /// <summary>
        /// Initializes the element to its default values.
        /// </summary>
        public void Initialize()
        {
            // Also called by LoadFrom, so every setting, flag and child is reset before a node is
            // read.
            m_ElementName = "<Unknown>";
            // Platform
            m_Platform = null;
            m_IsPlatformDefault = true;
            // Type
            m_Type = TypeValue.View;
            m_IsTypeDefault = true;
            // Orientation
            m_Orientation = OrientationValue.AnyOrientation;
            m_IsOrientationDefault = true;
            // CustomRender
            m_CustomRender = null;
            m_IsCustomRenderDefault = true;
            // Page
            m_Page = PageValue.Default;
            m_IsPageDefault = true;
            // GridHeight
            m_GridHeight = GridHeightValue.Default;
            m_IsGridHeightDefault = true;
            // GridWidth
            m_GridWidth = GridWidthValue.Default;
            m_IsGridWidthDefault = true;
            // CheckGridConfigurable
            m_CheckGridConfigurable = CheckGridConfigurableValue.Default;
            m_IsCheckGridConfigurableDefault = true;
            // Stateful
            m_Stateful = StatefulValue.Default;
            m_IsStatefulDefault = true;
            // AttributeThemeClass
            m_AttributeThemeClass = null;
            m_IsAttributeThemeClassDefault = true;
            // AttributeCellThemeClass
            m_AttributeCellThemeClass = null;
            m_IsAttributeCellThemeClassDefault = true;
            // LabelThemeClass
            m_LabelThemeClass = null;
            m_IsLabelThemeClassDefault = true;
            // LabelCellThemeClass
            m_LabelCellThemeClass = null;
            m_IsLabelCellThemeClassDefault = true;
            // GridThemeClass
            m_GridThemeClass = null;
            m_IsGridThemeClassDefault = true;
            // DescriptionPosition
            m_DescriptionPosition = DescriptionPositionValue.Default;
            m_IsDescriptionPositionDefault = true;
            // filter
            m_Filter = null;
            // attributes
            m_Attributes = new AttributesElement();
            // The back-reference lets the attributes child reach Instance through this layout.
            m_Attributes.Parent = this;
            // fixedData
            m_FixedData = null;
            // Documentation
            m_Documentation = new DocumentationElement();
            m_Documentation.Parent = this;
            m_Documentation.ElementName = "documentation";
        }
        #endregion Constructor
        #region Properties
        public PXWorkWithInstance Instance
        {
            // Needs Parent to be set first, because the instance is reached only through the
            // owning collection.
            get { return ((IPXWorkWithInstanceElement)Parent).Instance; }
        }
        public LayoutsElement Parent
        {
            get { return m_Parent; }
            internal set { m_Parent = value; }
        }
        /// <summary>
        /// Explicit implementation that exposes the typed parent to code walking the tree through
        /// the interface.
        /// </summary>
        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
        {
            get { return Parent; }
        }
        internal string ElementName
        {
            get { return m_ElementName; }
        }
        #endregion Properties
        #region Layout properties
        public string Platform
        {
            get { return m_Platform; }
            // Every setter clears the default flag even when the value equals the default; for
            // example, setting Type to "View" on a fresh element makes SaveTo write type="View".
            set
            {
                m_Platform = value;
                m_IsPlatformDefault = false;
            }
        }

        public string Type
        {
            get { return m_Type; }
            set
            {
                m_Type = value;
                m_IsTypeDefault = false;
            }
        }

        public string Orientation
        {
            get { return m_Orientation; }
            set
            {
                m_Orientation = value;
                m_IsOrientationDefault = false;
            }
        }

        public string CustomRender
        {
            get { return m_CustomRender; }
            set
            {
                m_CustomRender = value;
                m_IsCustomRenderDefault = false;
            }
        }

        public string Page
        {
            get { return m_Page; }
            set
            {
                m_Page = value;
                m_IsPageDefault = false;
            }
        }

        public string GridHeight
        {
            get { return m_GridHeight; }
            set
            {
                m_GridHeight = value;
                m_IsGridHeightDefault = false;
            }
        }

        public string GridWidth
        {
            get { return m_GridWidth; }
            set
            {
                m_GridWidth = value;
                m_IsGridWidthDefault = false;
            }
        }

        public string CheckGridConfigurable
        {
            get { return m_CheckGridConfigurable; }
            set
            {
                m_CheckGridConfigurable = value;
                m_IsCheckGridConfigurableDefault = false;
            }
        }

        public string Stateful
        {
            get { return m_Stateful; }
            set
            {
                m_Stateful = value;
                m_IsStatefulDefault = false;
            }
        }

        public string AttributeThemeClass
        {
            get { return m_AttributeThemeClass; }
            set
            {
                m_AttributeThemeClass = value;
                m_IsAttributeThemeClassDefault = false;
            }
        }

        public string AttributeCellThemeClass
        {
            get { return m_AttributeCellThemeClass; }
            set
            {
                m_AttributeCellThemeClass = value;
                m_IsAttributeCellThemeClassDefault = false;
            }
        }

        public string LabelThemeClass
        {
            get { return m_LabelThemeClass; }
            set
            {
                m_LabelThemeClass = value;
                m_IsLabelThemeClassDefault = false;
            }
        }

        public string LabelCellThemeClass
        {
            get { return m_LabelCellThemeClass; }
            set
            {
                m_LabelCellThemeClass = value;
                m_IsLabelCellThemeClassDefault = false;
            }
        }

        public string GridThemeClass
        {
            get { return m_GridThemeClass; }
            set
            {
                m_GridThemeClass = value;
                m_IsGridThemeClassDefault = false;
            }
        }

        public string DescriptionPosition
        {
            get { return m_DescriptionPosition; }
            set
            {
                m_DescriptionPosition = value;
                m_IsDescriptionPositionDefault = false;
            }
        }

        public FilterLayoutElement Filter
        {
            get { return m_Filter; }
            // Assigning also sets the filter's Parent, so its Instance resolves through this
            // layout.
            set
            {
                m_Filter = value;
                m_Filter.Parent = this;
            }
        }

        public AttributesElement Attributes
        {
            get { return m_Attributes; }
            set 
            {
                // Null is rejected because Clone calls Attributes.Clone() without checking it.
                if (value == null)
                    throw new ArgumentNullException("value");
                m_Attributes = value;
                m_Attributes.Parent = this;
            }
        }

        public SelectionFixedDataElement FixedData
        {
            get { return m_FixedData; }
            // Assigning also sets the fixed data's Parent to this layout.
            set
            {
                m_FixedData = value;
                m_FixedData.Parent = this;
            }
        }

        public DocumentationElement Documentation
        {
            get { return m_Documentation; }
        }

        /// <summary>
        /// Appends a new empty content entry at the end of the documentation list and returns it
        /// for the caller to fill in.
        /// </summary>
        public DocumentationContentElement AddDocumentationContent()
        {
            DocumentationContentElement element = new DocumentationContentElement();
            m_Documentation.Add(element);
            return (element);
        }
        #endregion Layout properties
        #region Serialization
        public string InternalPath
        {
            get { return m_InternalPath; }
            internal set { m_InternalPath = value; }
        }
        internal void LoadFrom(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
        {
            InternalPath = element.InternalPath;
            if (element == null)
                throw new ArgumentNullException("element");
            // Only nodes of type "Layout" are accepted; any other type throws before the element's
            // state is touched.
            if (element.Type != "Layout")
                throw new Artech.Packages.Patterns.PatternInstanceException(string.Format(
                    "Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Layout"));
            // Resetting first means children missing from the node end up as null filter and fixed
            // data, a fresh attributes element and an empty documentation list.
            Initialize();
            m_ElementName = element.Name;
            // Each value is taken as the node holds it, and the node's IsPropertyDefault result
            // replaces the flag, so the element keeps the node's own record of which properties
            // were set.
            m_Platform = element.Attributes.GetPropertyValue<string>("platform");
            m_IsPlatformDefault = element.Attributes.IsPropertyDefault("platform");
            m_Type = element.Attributes.GetPropertyValue<string>("type");
            m_IsTypeDefault = element.Attributes.IsPropertyDefault("type");
            m_Orientation = element.Attributes.GetPropertyValue<string>("orientation");
            m_IsOrientationDefault = element.Attributes.IsPropertyDefault("orientation");
            m_CustomRender = element.Attributes.GetPropertyValue<string>("customRender");
            m_IsCustomRenderDefault = element.Attributes.IsPropertyDefault("customRender");
            m_Page = element.Attributes.GetPropertyValue<string>("page");
            m_IsPageDefault = element.Attributes.IsPropertyDefault("page");
            m_GridHeight = element.Attributes.GetPropertyValue<string>("gridHeight");
            m_IsGridHeightDefault = element.Attributes.IsPropertyDefault("gridHeight");
            m_GridWidth = element.Attributes.GetPropertyValue<string>("gridWidth");
            m_IsGridWidthDefault = element.Attributes.IsPropertyDefault("gridWidth");
            m_CheckGridConfigurable = element.Attributes.GetPropertyValue<string>("checkGridConfigurable");
            m_IsCheckGridConfigurableDefault = element.Attributes.IsPropertyDefault("checkGridConfigurable");
            m_Stateful = element.Attributes.GetPropertyValue<string>("stateful");
            m_IsStatefulDefault = element.Attributes.IsPropertyDefault("stateful");
            m_AttributeThemeClass = element.Attributes.GetPropertyValue<string>("attributeThemeClass");
            m_IsAttributeThemeClassDefault = element.Attributes.IsPropertyDefault("attributeThemeClass");
            m_AttributeCellThemeClass = element.Attributes.GetPropertyValue<string>("attributeCellThemeClass");
            m_IsAttributeCellThemeClassDefault = element.Attributes.IsPropertyDefault("attributeCellThemeClass");
            m_LabelThemeClass = element.Attributes.GetPropertyValue<string>("labelThemeClass");
            m_IsLabelThemeClassDefault = element.Attributes.IsPropertyDefault("labelThemeClass");
            m_LabelCellThemeClass = element.Attributes.GetPropertyValue<string>("labelCellThemeClass");
            m_IsLabelCellThemeClassDefault = element.Attributes.IsPropertyDefault("labelCellThemeClass");
            m_GridThemeClass = element.Attributes.GetPropertyValue<string>("gridThemeClass");
            m_IsGridThemeClassDefault = element.Attributes.IsPropertyDefault("gridThemeClass");
            m_DescriptionPosition = element.Attributes.GetPropertyValue<string>("descriptionPosition");
            m_IsDescriptionPositionDefault = element.Attributes.IsPropertyDefault("descriptionPosition");
            foreach (Artech.Packages.Patterns.Objects.PatternInstanceElement childElement in element.Children)
            {
                // Dispatch is by child name, and unknown names are ignored. If filter, attributes
                // or fixedData repeats, the later child replaces the earlier one, while
                // documentation sub-nodes are always appended.
                switch (childElement.Name)
                {
                    case "filter":
                        {
                            FilterLayoutElement child = new FilterLayoutElement();
                            child.LoadFrom(childElement);
                            Filter = child;
                            break;
                        }
                    case "attributes":
                        {
                            AttributesElement child = new AttributesElement();
                            child.LoadFrom(childElement);
                            Attributes = child;
                            break;
                        }
                    case "fixedData":
                        {
                            SelectionFixedDataElement child = new SelectionFixedDataElement();
                            child.LoadFrom(childElement);
                            FixedData = child;
                            break;
                        }
                    case "documentation":
                        {
                            // Each sub-node becomes one content entry in node order, so list
                            // positions match the sub-node order.
                            foreach (Artech.Packages.Patterns.Objects.PatternInstanceElement subChild in childElement.Children)
                            {
                                DocumentationContentElement child = new DocumentationContentElement();
                                child.LoadFrom(subChild);
                                Documentation.Add(child);
                            }
                            break;
                        }
                    default:
                        break;
                } //switch
            }
        }
        internal void SaveTo(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
        {
            if (element == null)
                throw new ArgumentNullException("element");
            if (element.Type != "Layout")
                throw new Artech.Packages.Patterns.PatternInstanceException(string.Format(
                    "Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Layout"));
            // Clears the target node before anything is written into it.
            element.Initialize();
            // The marker property is set silently before any writes and reset silently after all
            // children are written, so it is present only during this method.
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing",true);
            // Each of the fifteen settings goes through SaveAttribute, so only explicitly set,
            // non-null values reach the node.
            SaveAttribute(element, "platform", m_Platform, m_IsPlatformDefault);
            SaveAttribute(element, "type", m_Type, m_IsTypeDefault);
            SaveAttribute(element, "orientation", m_Orientation, m_IsOrientationDefault);
            SaveAttribute(element, "customRender", m_CustomRender, m_IsCustomRenderDefault);
            SaveAttribute(element, "page", m_Page, m_IsPageDefault);
            SaveAttribute(element, "gridHeight", m_GridHeight, m_IsGridHeightDefault);
            SaveAttribute(element, "gridWidth", m_GridWidth, m_IsGridWidthDefault);
            SaveAttribute(element, "checkGridConfigurable", m_CheckGridConfigurable, m_IsCheckGridConfigurableDefault);
            SaveAttribute(element, "stateful", m_Stateful, m_IsStatefulDefault);
            SaveAttribute(element, "attributeThemeClass", m_AttributeThemeClass, m_IsAttributeThemeClassDefault);
            SaveAttribute(element, "attributeCellThemeClass", m_AttributeCellThemeClass, m_IsAttributeCellThemeClassDefault);
            SaveAttribute(element, "labelThemeClass", m_LabelThemeClass, m_IsLabelThemeClassDefault);
            SaveAttribute(element, "labelCellThemeClass", m_LabelCellThemeClass, m_IsLabelCellThemeClassDefault);
            SaveAttribute(element, "gridThemeClass", m_GridThemeClass, m_IsGridThemeClassDefault);
            SaveAttribute(element, "descriptionPosition", m_DescriptionPosition, m_IsDescriptionPositionDefault);
            // Children are written in the order filter, attributes, fixedData, documentation, and
            // the optional ones only when present.
            if (m_Filter != null)
            {
                Artech.Packages.Patterns.Objects.PatternInstanceElement childElement =  element.Children.AddNewElement("filter");
                m_Filter.SaveTo(childElement);
            }
            if (m_Attributes != null)
            {
                // The attributes node is obtained through the children indexer, while the optional
                // children get new nodes through AddNewElement.
                Artech.Packages.Patterns.Objects.PatternInstanceElement childElement = element.Children["attributes"];
                m_Attributes.SaveTo(childElement);
            }
            if (m_FixedData != null)
            {
                Artech.Packages.Patterns.Objects.PatternInstanceElement childElement = element.Children.AddNewElement("fixedData");
                m_FixedData.SaveTo(childElement);
            }
            if (m_Documentation != null)
            {
                // The documentation node is created only when there is at least one entry; the
                // loop below then looks it up by name once for each entry.
                if (m_Documentation.Count > 0)
                    element.Children.AddNewElement("documentation");
                foreach (DocumentationContentElement child in Documentation)
                {
                    Artech.Packages.Patterns.Objects.PatternInstanceElement childElement = element.Children["documentation"].Children.AddNewElement("content");
                    child.SaveTo(childElement);
                }
            }
            // Records the path of the node just written.
            InternalPath = element.InternalPath;
            // Removes the marker set at the start of this method.
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }
        /// <summary>
        /// For example, Page set to "&lt;unlimited&gt;" is written, Page never touched is skipped,
        /// and CustomRender set to null is skipped because of the null check, even though its flag
        /// is false.
        /// </summary>
        private void SaveAttribute(Artech.Packages.Patterns.Objects.PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if (!isAttDefault && (attValue != null))
                element.Attributes[attName] = attValue;
        }
        #endregion Serialization
        #region Operations
        /// <summary>
        /// Every setting is copied through its setter, so every flag on the copy ends false. A copy
        /// of a fresh layout therefore saves type, orientation, page and the other
        /// "&lt;default&gt;" settings, while Platform, CustomRender and the null theme classes stay
        /// unwritten; the copy has no Parent and keeps the "&lt;Unknown&gt;" name.
        /// </summary>
        public LayoutElement Clone()
        {
            LayoutElement element = new LayoutElement();
            element.Platform = this.Platform;
            element.Type = this.Type;
            element.Orientation = this.Orientation;
            element.CustomRender = this.CustomRender;
            element.Page = this.Page;
            element.GridHeight = this.GridHeight;
            element.GridWidth = this.GridWidth;
            element.CheckGridConfigurable = this.CheckGridConfigurable;
            element.Stateful = this.Stateful;
            element.AttributeThemeClass = this.AttributeThemeClass;
            element.AttributeCellThemeClass = this.AttributeCellThemeClass;
            element.LabelThemeClass = this.LabelThemeClass;
            element.LabelCellThemeClass = this.LabelCellThemeClass;
            element.GridThemeClass = this.GridThemeClass;
            element.DescriptionPosition = this.DescriptionPosition;
            // Optional children are cloned only when present, while attributes are always cloned;
            // documentation entries are cloned one by one in order.
            if (Filter != null)
                element.Filter = Filter.Clone();
            element.Attributes = Attributes.Clone();
            if (FixedData != null)
                element.FixedData = FixedData.Clone();
            foreach (DocumentationContentElement child in Documentation)
                element.Documentation.Add(child.Clone());
            return (element);
        }
        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
        {
            return (Clone());
        }
        #endregion Operations
        #region Navigation
        /// <summary>
        /// An empty path returns this layout. Otherwise each level parses and removes the first
        /// segment, so the caller's list is consumed in place as the lookup descends.
        /// </summary>
        internal object GetElement(List<string> path)
        {
            if (path.Count == 0)
                return (this);
            string elementName;
            int elementPosition;
            // Splits the segment into a child name and a position; the position is used only under
            // "documentation".
            PXWorkWithInstance.ParseChildPath(path[0], out elementName, out elementPosition);
            path.RemoveAt(0);
            switch (elementName)
            {
                case "filter":
                    // A missing optional child gives null rather than an exception.
                    if (Filter != null)
                        return (Filter.GetElement(path));
                    return (null);
                case "attributes":
                    if (Attributes != null)
                        return (Attributes.GetElement(path));
                    return (null);
                case "fixedData":
                    if (FixedData != null)
                        return (FixedData.GetElement(path));
                    return (null);
                case "documentation":
                    // A path ending at "documentation" returns the whole list.
                    if (path.Count == 0)
                        return (Documentation);
                    string childElementName;
                    int childElementPosition;
                    PXWorkWithInstance.ParseChildPath(path[0], out childElementName, out childElementPosition);
                    // Only "content" children are accepted under documentation; any other name
                    // throws with the combined segment names in the message.
                    if (childElementName != "content")
                        throw new Artech.Packages.Patterns.PatternInstanceException(
                                string.Format("Child '{0}' not found in '{1}'.", elementName + "/" + childElementName, GetType()));
                    path.RemoveAt(0);
                    // With three entries, positions 0 to 2 descend into an entry, while 3 or a
                    // negative position return null.
                    if ((Documentation != null) && (childElementPosition >= 0) && (childElementPosition < Documentation.Count))
                        return (Documentation[childElementPosition].GetElement(path));
                    return (null);
                default:
                    break;
            }
            // A first segment naming no known child throws.
            throw new Artech.Packages.Patterns.PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName, GetType()));
        }
        public override string ToString()
        {
            // A null Platform formats as empty, so a fresh layout shows " Any Orientation Layout"
            // with a leading space.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} {1} Layout", Platform, Orientation);
        }
        #endregion Navigation
        #region Constants

        /// <summary>
        /// Default aliases PageValue.Default, so every "default" marker across these settings is
        /// the same string.
        /// </summary>
        public static class CheckGridConfigurableValue
        {
            public const string Default = PageValue.Default;
            public const string True = "True";
            public const string False = "False";
        }

        /// <summary>
        /// Values for DescriptionPosition; Initialize uses Default.
        /// </summary>
        public static class DescriptionPositionValue
        {
            public const string Default = PageValue.Default;
            public const string Left = "Left";
            public const string Top = "Top";
        }

        /// <summary>
        /// Only the shared default marker is defined here.
        /// </summary>
        public static class GridHeightValue
        {
            public const string Default = PageValue.Default;
        };

        public static class GridWidthValue
        {
            public const string Default = PageValue.Default;
        };

        /// <summary>
        /// Values for Orientation; Initialize uses AnyOrientation.
        /// </summary>
        public static class OrientationValue
        {
            public const string AnyOrientation = "Any Orientation";
            public const string Landscape = "Landscape";
            public const string Portrait = "Portrait";
        }

        /// <summary>
        /// "&lt;default&gt;" is the shared marker that the other Default constants alias;
        /// "&lt;unlimited&gt;" is the only other value defined for Page.
        /// </summary>
        public static class PageValue
        {
            public const string Default = "<default>";
            public const string Unlimited = "<unlimited>";
        }

        /// <summary>
        /// Reuses the True and False strings of CheckGridConfigurableValue, so both settings
        /// compare against identical values.
        /// </summary>
        public static class StatefulValue
        {
            public const string Default = PageValue.Default;
            public const string True = CheckGridConfigurableValue.True;
            public const string False = CheckGridConfigurableValue.False;
        }

        /// <summary>
        /// Values for Type; Initialize uses View.
        /// </summary>
        public static class TypeValue
        {
            public const string AnyMode = "Any Mode";
            public const string View = "View";
            public const string Edit = "Edit";
        }

        #endregion Constants
    }
}
