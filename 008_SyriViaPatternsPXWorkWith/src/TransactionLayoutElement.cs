/*
 * Models one form layout of a transaction in a work-with pattern instance. It holds string layout
 * properties, optional tabs and grid children, a documentation list, and an Items list that
 * accepts only TransactionAttributesElement entries. Each property has an IsDefault flag: the
 * flags start true, any setter clears its flag, LoadFrom copies them from the source, and SaveTo
 * writes a property only when its flag is false and its value is not null. LoadFrom and SaveTo
 * convert to and from a PatternInstanceElement of type "TransactionLayout", Clone deep-copies the
 * tree, and GetElement walks a path of child segments down to a nested object. Children get this
 * layout as their Parent, either through the Tabs and Grid setters or through the Items ItemAdded
 * handler.
 */
namespace SyriVia.Patterns.PXWorkWith
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Artech.Packages.Patterns.Objects;
    using Artech.Packages.Patterns;
    using Artech.Common.Properties;
    using Artech.Common.Collections;
    using Artech.Genexus.Common.Properties;

    public class TransactionLayoutElement :  IPXWorkWithInstanceElement, IEnumerable<IPXWorkWithInstanceElement>
    {
        /// <summary>
        /// Values used by DescriptionPosition; "&lt;default&gt;" is also what Initialize assigns.
        /// </summary>
        public static class DescriptionPositionValue
        {
            public const string Default = "<default>";
            public const string Left = "Left";
            public const string Top = "Top";
        }
        /// <summary>
        /// Orientation values; Initialize starts with "Any Orientation".
        /// </summary>
        public static class OrientationValue
        {
            public const string AnyOrientation = "Any Orientation";
            public const string Landscape = "Landscape";
            public const string Portrait = "Portrait";
        }
        /// <summary>
        /// Values for RowColumnsDependant, which starts at "&lt;default&gt;".
        /// </summary>
        public static class RowColumnsDependantValue
        {
            public const string Default = "<default>";
            public const string True = "True";
            public const string False = "False";
        }

        protected string m_ElementName;

        /// <summary>
        /// Each property is paired with an Is...Default flag. The flag is true until a setter runs
        /// or LoadFrom finds the source property set, and only properties whose flag is false are
        /// saved.
        /// </summary>
        private string m_Platform;
        private bool m_IsPlatformDefault;
        private string m_Orientation;
        private bool m_IsOrientationDefault;
        private string m_RowColumnsDependant;
        private bool m_IsRowColumnsDependantDefault;
        private string m_AttributeThemeClass;
        private bool m_IsAttributeThemeClassDefault;
        private string m_AttributeCellThemeClass;
        private bool m_IsAttributeCellThemeClassDefault;
        private string m_LabelThemeClass;
        private bool m_IsLabelThemeClassDefault;
        private string m_LabelCellThemeClass;
        private bool m_IsLabelCellThemeClassDefault;
        private string m_DescriptionPosition;
        private bool m_IsDescriptionPositionDefault;
        /// <summary>
        /// Tabs and Grid are single optional children, null until set or loaded.
        /// </summary>
        private TransactionFormTabsElement m_Tabs;
        private TransactionFormGridElement m_Grid;
        private DocumentationElement m_Documentation;
        /// <summary>
        /// Holds the attributes children. The ItemAdded handler hooked up in Initialize gives each
        /// added item this layout as its parent and rejects any other type.
        /// </summary>
        private BaseCollection<IPXWorkWithInstanceElement> m_Items;

        private TransactionLayoutsElement m_Parent;

        private string m_InternalPath;


        public TransactionLayoutElement()
        {
            Initialize();
        }

        /// <summary>
        /// Resets every property to its starting value with its flag true, drops tabs and grid, and
        /// creates new documentation and item collections. The handler is attached to the new Items
        /// collection, which is why LoadFrom calls this before adding items.
        /// </summary>
        public void Initialize()
        {
            m_ElementName = "<Unknown>";
            m_Platform = null;
            m_IsPlatformDefault = true;
            m_Orientation = "Any Orientation";
            m_IsOrientationDefault = true;
            m_RowColumnsDependant = "<default>";
            m_IsRowColumnsDependantDefault = true;
            m_AttributeThemeClass = null;
            m_IsAttributeThemeClassDefault = true;
            m_AttributeCellThemeClass = null;
            m_IsAttributeCellThemeClassDefault = true;
            m_LabelThemeClass = null;
            m_IsLabelThemeClassDefault = true;
            m_LabelCellThemeClass = null;
            m_IsLabelCellThemeClassDefault = true;
            m_DescriptionPosition = "<default>";
            m_IsDescriptionPositionDefault = true;
            m_Tabs = null;
            m_Grid = null;
            m_Documentation = new DocumentationElement();
            m_Documentation.Parent = this;
            m_Documentation.ElementName = "documentation";
            m_Items = new BaseCollection<IPXWorkWithInstanceElement>();
            m_Items.ItemAdded += new EventHandler<CollectionItemEventArgs<IPXWorkWithInstanceElement>>(Items_ItemAdded);


        }



        #region Parent Properties

        /// <summary>
        /// Obtained by asking the parent through the interface, so Parent must be set before this
        /// is read.
        /// </summary>
        public PXWorkWithInstance Instance 
        {
            get 
            {
                return ((IPXWorkWithInstanceElement)this.Parent).Instance;
            }
        }

        public TransactionLayoutsElement Parent
        {
            get { return m_Parent; }
            internal set { m_Parent = value; }
        }

        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
        {
            get { return this.Parent; }
        }

        #endregion





        #region Properties

        internal string ElementName
        {
            get { return m_ElementName; }
        }

        /// <summary>
        /// Platform starts null. As with every property setter here, assigning any value, even the
        /// current one, clears the flag, so SaveTo writes it unless it is null.
        /// </summary>
        public string Platform
        {
            get
            {
                return m_Platform;
            }

            set
            {
                m_Platform = value;
                m_IsPlatformDefault = false;
            }
        }


        /// <summary>
        /// Example: setting "Landscape" clears the orientation flag, so SaveTo writes orientation
        /// "Landscape". An untouched layout keeps "Any Orientation" with the flag true and writes
        /// nothing.
        /// </summary>
        public string Orientation
        {
            get
            {
                return m_Orientation;
            }

            set
            {
                m_Orientation = value;
                m_IsOrientationDefault = false;
            }
        }


        public string RowColumnsDependant
        {
            get
            {
                return m_RowColumnsDependant;
            }

            set
            {
                m_RowColumnsDependant = value;
                m_IsRowColumnsDependantDefault = false;
            }
        }


        public string AttributeThemeClass
        {
            get
            {
                return m_AttributeThemeClass;
            }

            set
            {
                m_AttributeThemeClass = value;
                m_IsAttributeThemeClassDefault = false;
            }
        }


        public string AttributeCellThemeClass
        {
            get
            {
                return m_AttributeCellThemeClass;
            }

            set
            {
                m_AttributeCellThemeClass = value;
                m_IsAttributeCellThemeClassDefault = false;
            }
        }


        public string LabelThemeClass
        {
            get
            {
                return m_LabelThemeClass;
            }

            set
            {
                m_LabelThemeClass = value;
                m_IsLabelThemeClassDefault = false;
            }
        }


        public string LabelCellThemeClass
        {
            get
            {
                return m_LabelCellThemeClass;
            }

            set
            {
                m_LabelCellThemeClass = value;
                m_IsLabelCellThemeClassDefault = false;
            }
        }


        public string DescriptionPosition
        {
            get
            {
                return m_DescriptionPosition;
            }

            set
            {
                m_DescriptionPosition = value;
                m_IsDescriptionPositionDefault = false;
            }
        }

        #endregion



        #region Child Properties



        /// <summary>
        /// Builds a new collection on each call by filtering Items for TransactionAttributesElement
        /// and returns it read-only. Changes made to Items later do not appear in a result that was
        /// already returned.
        /// </summary>
        public IBaseCollection<TransactionAttributesElement> Attributes
        {
            get
            {
                IBaseCollection<TransactionAttributesElement> newCol = new BaseCollection<TransactionAttributesElement>();
                foreach (IPXWorkWithInstanceElement item in m_Items)
                {
                    if (item is TransactionAttributesElement)
                    {
                        newCol.Add((TransactionAttributesElement)item);
                    }
                }
                return newCol.AsReadOnly();
            }
        }


        /// <summary>
        /// Setting Tabs points its Parent back here; the setter dereferences the value, so the
        /// value must not be null.
        /// </summary>
        public TransactionFormTabsElement Tabs
        {
            get
            {
                return m_Tabs;
            }

            set
            {
                m_Tabs = value;
                m_Tabs.Parent = this;
            }
        }

        /// <summary>
        /// Same rule as Tabs: the grid is parented here and must not be null when assigned.
        /// </summary>
        public TransactionFormGridElement Grid
        {
            get
            {
                return m_Grid;
            }

            set
            {
                m_Grid = value;
                m_Grid.Parent = this;
            }
        }

        public DocumentationElement Documentation
        {
            get { return m_Documentation; }
        }


        /// <summary>
        /// The live Items collection; adding to it directly runs Items_ItemAdded, so the type check
        /// and parenting apply just as with Add.
        /// </summary>
        public IBaseCollection<IPXWorkWithInstanceElement> Items
        {
            get { return m_Items; }
        }


        #endregion



        #region Enumerator

        /// <summary>
        /// Enumerating the layout yields only the Items entries, not tabs, grid or documentation.
        /// </summary>
        public IEnumerator<IPXWorkWithInstanceElement> GetEnumerator()
        {
            return m_Items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return m_Items.GetEnumerator();
        }


        #endregion



        #region Child adders

        /// <summary>
        /// Goes through m_Items, so an item that is not a TransactionAttributesElement is rejected
        /// by Items_ItemAdded with PatternInstanceException.
        /// </summary>
        public void Add(IPXWorkWithInstanceElement item)
        {
            m_Items.Add(item);
        }


        /// <summary>
        /// Creates, adds and returns an empty attributes element; the ItemAdded handler sets its
        /// Parent.
        /// </summary>
        public TransactionAttributesElement AddTransactionAttributes()
        {
            TransactionAttributesElement newItem = new TransactionAttributesElement();
            m_Items.Add(newItem);
            return newItem;
        }

        void Attributes_ItemAdded(object sender, CollectionItemEventArgs<TransactionAttributesElement> e)
        {
            e.Data.Parent = this;
        }




        /// <summary>
        /// Creates an empty documentation content item, appends it and returns it for the caller to
        /// fill in.
        /// </summary>
        public DocumentationContentElement AddDocumentationContent()
        {
            DocumentationContentElement newItem = new DocumentationContentElement();
            m_Documentation.Add(newItem);
            return newItem;
        }



        #endregion



        #region Collections

        /// <summary>
        /// Runs for each item added to Items. A TransactionAttributesElement gets this layout as
        /// its parent; any other type throws PatternInstanceException naming both types.
        /// </summary>
        void Items_ItemAdded(object sender, CollectionItemEventArgs<IPXWorkWithInstanceElement> e)
        {
            if (e.Data is TransactionAttributesElement)
            {
                ((TransactionAttributesElement)e.Data).Parent = this;
                return;
            }

            throw new PatternInstanceException(string.Format("An object of an unexpected type {0} was added as child of {1}.", e.Data.GetType(), this.GetType()));
        }

        #endregion



        #region Serialization

        public string InternalPath
        {
            get { return m_InternalPath; }
            internal set { m_InternalPath = value; }
        }


        /// <summary>
        /// Rebuilds the layout from element. Each property value and its flag are read from the
        /// source attributes, so a property the source leaves at its default keeps its flag true
        /// and SaveTo will not write it.
        /// </summary>
        internal void LoadFrom(PatternInstanceElement element)
        {
            InternalPath = element.InternalPath;

            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            // Only an element of type "TransactionLayout" is accepted; anything else raises
            // PatternInstanceException.
            if (element.Type != "TransactionLayout")
            {
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "TransactionLayout"));
            }

            // Clears existing items, documentation, tabs and grid before reading, so a reload
            // replaces rather than appends.
            Initialize();

            m_ElementName = element.Name; 

			m_Platform =  element.Attributes.GetPropertyValue<string>("platform");
            m_IsPlatformDefault = element.Attributes.IsPropertyDefault("platform");
			m_Orientation =  element.Attributes.GetPropertyValue<string>("orientation");
            m_IsOrientationDefault = element.Attributes.IsPropertyDefault("orientation");
			m_RowColumnsDependant =  element.Attributes.GetPropertyValue<string>("rowColumnsDependant");
            m_IsRowColumnsDependantDefault = element.Attributes.IsPropertyDefault("rowColumnsDependant");
			m_AttributeThemeClass =  element.Attributes.GetPropertyValue<string>("attributeThemeClass");
            m_IsAttributeThemeClassDefault = element.Attributes.IsPropertyDefault("attributeThemeClass");
			m_AttributeCellThemeClass =  element.Attributes.GetPropertyValue<string>("attributeCellThemeClass");
            m_IsAttributeCellThemeClassDefault = element.Attributes.IsPropertyDefault("attributeCellThemeClass");
			m_LabelThemeClass =  element.Attributes.GetPropertyValue<string>("labelThemeClass");
            m_IsLabelThemeClassDefault = element.Attributes.IsPropertyDefault("labelThemeClass");
			m_LabelCellThemeClass =  element.Attributes.GetPropertyValue<string>("labelCellThemeClass");
            m_IsLabelCellThemeClassDefault = element.Attributes.IsPropertyDefault("labelCellThemeClass");
			m_DescriptionPosition =  element.Attributes.GetPropertyValue<string>("descriptionPosition");
            m_IsDescriptionPositionDefault = element.Attributes.IsPropertyDefault("descriptionPosition");


            TransactionAttributesElement newMemberAttributes;
            TransactionFormTabsElement newMemberTabs;
            TransactionFormGridElement newMemberGrid;
            DocumentationContentElement newMemberDocumentation;

            // Children are dispatched by name, and unknown names are ignored. Each "attributes"
            // child is appended to Items in source order; for "tabs" and "grid" a later child
            // replaces an earlier one.
            foreach (PatternInstanceElement childElement in element.Children)
            {
                switch (childElement.Name)
                {
                    case "attributes":
                     
                        newMemberAttributes = new TransactionAttributesElement();
                        newMemberAttributes.LoadFrom(childElement);
                        // Add routes through Items_ItemAdded, which sets the new element's Parent.
                        Add(newMemberAttributes);
                        break;

                    case "tabs":
                     
                        newMemberTabs = new TransactionFormTabsElement();
                        newMemberTabs.LoadFrom(childElement);

                        this.Tabs = newMemberTabs;
                        break;

                    case "grid":
                     
                        newMemberGrid = new TransactionFormGridElement();
                        newMemberGrid.LoadFrom(childElement);

                        this.Grid = newMemberGrid;
                        break;

                    case "documentation":
                     
                        foreach (PatternInstanceElement memberElement in childElement.Children)
                        {
                            newMemberDocumentation = new DocumentationContentElement();
                            newMemberDocumentation.LoadFrom(memberElement);

                            this.Documentation.Add(newMemberDocumentation);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Writes the layout into element, which must be of type "TransactionLayout";
        /// element.Initialize clears it first.
        /// </summary>
        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            if (element.Type != "TransactionLayout")
            {
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "TransactionLayout"));
            }

            element.Initialize();

            // The element carries the PatternInstanceElementIsSerializing flag while properties
            // and children are written; SilentResetProperty clears it at the end.
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
            // Through SaveAttribute, a property is written only when its flag is false and its
            // value is not null.
            SaveAttribute(element, "platform", m_Platform, m_IsPlatformDefault);
			SaveAttribute(element, "orientation", m_Orientation, m_IsOrientationDefault);
			SaveAttribute(element, "rowColumnsDependant", m_RowColumnsDependant, m_IsRowColumnsDependantDefault);
			SaveAttribute(element, "attributeThemeClass", m_AttributeThemeClass, m_IsAttributeThemeClassDefault);
			SaveAttribute(element, "attributeCellThemeClass", m_AttributeCellThemeClass, m_IsAttributeCellThemeClassDefault);
			SaveAttribute(element, "labelThemeClass", m_LabelThemeClass, m_IsLabelThemeClassDefault);
			SaveAttribute(element, "labelCellThemeClass", m_LabelCellThemeClass, m_IsLabelCellThemeClassDefault);
			SaveAttribute(element, "descriptionPosition", m_DescriptionPosition, m_IsDescriptionPositionDefault);
        
			
            PatternInstanceElement newMemberElement;
            

            // Children are written in the order tabs, grid, documentation, then attributes.
            // LoadFrom matches by name, so this ordering is harmless, and the attributes nodes
            // keep their order relative to each other.
            if (m_Tabs != null)
            {
                newMemberElement = element.Children.AddNewElement("tabs");
                m_Tabs.SaveTo(newMemberElement);
            }

            if (m_Grid != null)
            {
                newMemberElement = element.Children.AddNewElement("grid");
                m_Grid.SaveTo(newMemberElement);
            }


            if (m_Documentation != null)
            {
                // The documentation node is added only when there is content. With no items the
                // loop never runs, so the lookup of "documentation" by name is never made on a
                // missing node.
                if (m_Documentation.Count > 0)
                {
                    element.Children.AddNewElement("documentation");
                }

                foreach (DocumentationContentElement item in this.Documentation)
                {
                    newMemberElement = element.Children["documentation"].Children.AddNewElement("content");
                    item.SaveTo(newMemberElement);
                }
            }

            // Items holds only TransactionAttributesElement entries because Items_ItemAdded
            // rejects others; each one becomes its own "attributes" child.
            foreach (IPXWorkWithInstanceElement item in m_Items)
            {
                if (item is TransactionAttributesElement)
                {
                    newMemberElement = element.Children.AddNewElement("attributes");
                    ((TransactionAttributesElement)item).SaveTo(newMemberElement);
                }
            }


            // Records the path of the element just written, the same value LoadFrom records.
            InternalPath = element.InternalPath;
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        /// <summary>
        /// Writes the attribute only for an explicitly set, non-null value; example:
        /// DescriptionPosition left at "&lt;default&gt;" with its flag true is skipped.
        /// </summary>
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if (!isAttDefault && (attValue != null))
            {
                element.Attributes[attName] = attValue;
            }
        }
        #endregion



        /// <summary>
        /// Deep copy built through the public setters and Add. Tabs, grid, documentation items and
        /// Items entries are each cloned, and the setters and the ItemAdded handler parent the
        /// copies to the new layout.
        /// </summary>
        public TransactionLayoutElement Clone()
        {
            TransactionLayoutElement clonedObject = new TransactionLayoutElement();

		
            clonedObject.Platform = this.Platform;
		
            clonedObject.Orientation = this.Orientation;
		
            clonedObject.RowColumnsDependant = this.RowColumnsDependant;
		
            clonedObject.AttributeThemeClass = this.AttributeThemeClass;
		
            clonedObject.AttributeCellThemeClass = this.AttributeCellThemeClass;
		
            clonedObject.LabelThemeClass = this.LabelThemeClass;
		
            clonedObject.LabelCellThemeClass = this.LabelCellThemeClass;
		
            clonedObject.DescriptionPosition = this.DescriptionPosition;
		
            if (this.Tabs != null)
            {
                clonedObject.Tabs = this.Tabs.Clone();
            }
		
            if (this.Grid != null)
            {
                clonedObject.Grid = this.Grid.Clone();
            }
        
            foreach (DocumentationContentElement item in this.Documentation)
            {
                clonedObject.Documentation.Add(item.Clone());
            }

            // Each item clone goes through Add, so the copied items pass the same type check and
            // get parented.
            foreach (IPXWorkWithInstanceElement item in this.Items)
            {
                clonedObject.Add(item.Clone());
            }

            return clonedObject;
        }


        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
        {
            return Clone();
        }


        /// <summary>
        /// Consumes segments from the front of path, which changes the caller's list; an empty path
        /// returns this layout. For "attributes", the segment's index selects within the filtered
        /// Attributes collection, so index 0 is the first attributes element in Items. "tabs" and
        /// "grid" ignore the index, and "documentation" needs a following "content" segment.
        /// </summary>
        internal object GetElement(List<string> path)
        {
            if (path.Count == 0)
            {
                return this;
            }

            string selChildName;
            int selChildIdx;
            PXWorkWithInstance.ParseChildPath(path[0], out selChildName, out selChildIdx);
            path.RemoveAt(0);
            

            switch (selChildName)
            {
                case "attributes":

                    // Attributes is rebuilt on each access here. An index outside 0..Count-1
                    // returns null; for example, index 3 with three attributes elements returns
                    // null.
                    if (this.Attributes != null && selChildIdx >= 0 && selChildIdx < this.Attributes.Count)
                    {
                        return this.Attributes[selChildIdx].GetElement(path);
                    }
                    break;

    
                case "tabs":

                    // A path into tabs or grid that are not set returns null.
                    if (this.Tabs != null)
                    {
                        return this.Tabs.GetElement(path);
                    }
                    break;

    
                case "grid":

                    if (this.Grid != null)
                    {
                        return this.Grid.GetElement(path);
                    }
                    break;

    
                case "documentation":

                    // A path that ends at "documentation" returns the whole documentation list.
                    if (path.Count == 0)
                    {
                        return this.Documentation;
                    }

                    string childName;
                    int childIdx;
                    PXWorkWithInstance.ParseChildPath(path[0], out childName, out childIdx);
                    // Only "content" is valid under documentation; any other name throws.
                    if (childName != "content")
                    {
                        throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", selChildName + "/" + childName, this.GetType()));
                    }
                    path.RemoveAt(0);
        

                    if (this.Documentation != null && childIdx >= 0 && childIdx < this.Documentation.Count)
                    {
                        return this.Documentation[childIdx].GetElement(path);
                    }
                    break;

                default:
                    // Unknown child names throw, while missing or out-of-range children return
                    // null.
                    throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", selChildName, this.GetType()));
            }

            return null;
        }


        /// <summary>
        /// Joins Platform and Orientation; for example, Platform "P" and Orientation "Portrait"
        /// give "P Portrait Layout". A null Platform formats as empty text.
        /// </summary>
        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture,
                "{0} {1} Layout", this.Platform, this.Orientation);
        }

    }    
}
