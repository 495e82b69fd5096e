/*
 * Keeps the settings of one order in a PXWorkWith pattern instance, together with its order
 * attributes and documentation, and moves them to and from a PatternInstanceElement of type
 * "Order". Each scalar setting is paired with an "is default" flag: setters clear the flag,
 * LoadFrom copies it from the stored element, and SaveTo writes only values that are non-default
 * and non-null. The group-by-up-to and description attributes are stored as KBObjectReference
 * values. They are turned into Attribute objects on first read through the parent chain's
 * Instance.Model, so a parent must be set before those getters resolve anything. GetElement walks
 * a list of path segments down into order attributes or documentation content.
 */
using System;
using System.Collections.Generic;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Packages;
using Artech.Architecture.Common.Services;
using Artech.Common.Collections;
using Artech.Common.Diagnostics;
using Artech.Common.Helpers;
using Artech.Common.Properties;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Udm.Framework;
using Attribute = Artech.Genexus.Common.Objects.Attribute;

namespace SyriVia.Patterns.PXWorkWith
{
    /// <summary>
    /// Belongs to an OrdersElement, which is assigned as Parent when the order is added to that
    /// element's Orders collection; order attributes added here get this order as their Parent in
    /// the same way.
    /// </summary>
    public class OrderElement : IPXWorkWithInstanceElement
    {
        /// <summary>
        /// Name of the stored element this order was loaded from; it holds "&lt;Unknown&gt;" until
        /// LoadFrom runs.
        /// </summary>
        protected string m_ElementName;

        private string m_Name;
        /// <summary>
        /// When true, Name was never set explicitly, so SaveTo leaves the "name" attribute out of
        /// the stored element; each following flag plays the same role for its own setting.
        /// </summary>
        private bool m_IsNameDefault;

        private string m_Condition;
        private bool m_IsConditionDefault;

        private bool m_GroupBy;
        private bool m_IsGroupByDefault;

        private bool m_EnableAlphaIndexed;
        private bool m_IsEnableAlphaIndexedDefault;

        private Attribute m_GroupByUpTo;
        /// <summary>
        /// Persisted form of GroupByUpTo; the Attribute field is a cache filled from this reference
        /// when it is first read.
        /// </summary>
        private KBObjectReference m_GroupByUpToReference;
        private bool m_IsGroupByUpToDefault;

        private Attribute m_DescriptionAttribute;
        private KBObjectReference m_DescriptionAttributeReference;
        private bool m_IsDescriptionAttributeDefault;

        /// <summary>
        /// Created in Initialize with an ItemAdded handler, so every order attribute added by any
        /// path gets its Parent set to this order.
        /// </summary>
        private BaseCollection<OrderAttributeElement> m_OrderAttributes;
        
        private DocumentationElement m_Documentation;

        /// <summary>
        /// Not touched by Initialize, so a reload through LoadFrom keeps the order attached to its
        /// OrdersElement.
        /// </summary>
        private OrdersElement m_Parent;
        /// <summary>
        /// Copied from the stored element on both load and save, and also left unchanged by
        /// Initialize.
        /// </summary>
        private string m_InternalPath;
        
        
        #region Creation and destruction

        //-----------------------------------------------------------------------------
        //The constructor of the class
        //-----------------------------------------------------------------------------
        public OrderElement()
        {
            Initialize();
        }

        //-----------------------------------------------------------------------------
        //The constructor of the class
        //name: The name of the oder element
        //-----------------------------------------------------------------------------
        public OrderElement(string name)
        {
            Initialize();
            Name = name;
        }

        //-----------------------------------------------------------------------------
        //Intialize the properties of the class
        //-----------------------------------------------------------------------------
        public void Initialize()
        {
            // Resets every setting to its default value and marks it as default; LoadFrom calls
            // this too, so anything loaded earlier is discarded.
            m_ElementName = "<Unknown>";

            m_Name = "";
            m_IsNameDefault = true;

            m_Condition = "";
            m_IsConditionDefault = true;

            m_GroupBy = false;
            m_IsGroupByDefault = true;

            m_EnableAlphaIndexed = false;
            m_IsEnableAlphaIndexedDefault = true;

            m_GroupByUpTo = null;
            m_GroupByUpToReference = null;
            m_IsGroupByUpToDefault = true;

            m_DescriptionAttribute = null;
            m_DescriptionAttributeReference = null;
            m_IsDescriptionAttributeDefault = true;

            // A fresh collection replaces any earlier one, which drops its children and its event
            // subscription along with it.
            m_OrderAttributes = new BaseCollection<OrderAttributeElement>();
            m_OrderAttributes.ItemAdded += OrderAttributes_ItemAdded;
            
            // Documentation is always present, even when it has no content, so callers can add to
            // it without a null check.
            m_Documentation = new DocumentationElement();
            m_Documentation.Parent = this;
            m_Documentation.ElementName = "documentation";
        }

        #endregion	//Creation and destruction

        #region Propiedades

        //-----------------------------------------------------------------------------
        //Return the instance of the WorkWith
        //-----------------------------------------------------------------------------
        public PXWorkWithInstance Instance
        {
            get
            {
                // Walks up through the OrdersElement; with no parent set, this dereferences null
                // and throws NullReferenceException.
                return this.Parent.Instance;
            }
        }

        //-----------------------------------------------------------------------------
        public OrdersElement Parent
        {
            get
            {
                return m_Parent;
            }

            internal set
            {
                m_Parent = value;
            }
        }

        //-----------------------------------------------------------------------------
        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
        {
            get
            {
                return Parent;
            }
        }

        //-----------------------------------------------------------------------------
        internal string ElementName
        {
            get
            {
                return m_ElementName;
            }
        }


        //-----------------------------------------------------------------------------
        public string Name
        {
            get
            {
                return m_Name;
            }

            set
            {
                m_Name = value;
                // Any assignment marks the value as explicit, even one that equals the default, so
                // SaveTo will then write it.
                m_IsNameDefault = false;
            }
        }

        //-----------------------------------------------------------------------------
        public string Condition
        {
            get
            {
                return m_Condition;
            }

            set
            {
                m_Condition = value;
                m_IsConditionDefault = false;
            }
        }

        //-----------------------------------------------------------------------------
        public bool GroupBy
        {
            get
            {
                return m_GroupBy;
            }

            set
            {
                m_GroupBy = value;
                m_IsGroupByDefault = false;
            }
        }

        //-----------------------------------------------------------------------------
        public bool EnableAlphaIndexed
        {
            get
            {
                return m_EnableAlphaIndexed;
            }

            set
            {
                m_EnableAlphaIndexed = value;
                m_IsEnableAlphaIndexedDefault = false;
            }
        }

        //-----------------------------------------------------------------------------
        public Attribute			GroupByUpTo
        {
            get
            {
                // Lazy resolution: the reference is only turned into an Attribute while the cache
                // is empty. If resolution gives null, it is tried again on the next read.
                if((m_GroupByUpTo == null) && (m_GroupByUpToReference != null))
                {
                    // Needs Instance.Model, so the order must already hang under an OrdersElement
                    // whose parent chain reaches a PXWorkWithInstance.
                    m_GroupByUpTo					= (Attribute)m_GroupByUpToReference.GetKBObject(Instance.Model);
                }

                return m_GroupByUpTo;
            }

            set
            {
                m_GroupByUpTo						= value;
                // The reference is kept in step with the object so that SaveTo can persist it;
                // assigning null clears both and still marks the setting as non-default.
                m_GroupByUpToReference				= (value != null) ? new KBObjectReference(value) : null;
                m_IsGroupByUpToDefault				= false;
            }
        }

        //-----------------------------------------------------------------------------
        public string				GroupByUpToName
        {
            get
            {
                // Returns null when no attribute is set or when the stored reference does not
                // resolve.
                return (GroupByUpTo != null) ? GroupByUpTo.Name : null;
            }
        }


        //-----------------------------------------------------------------------------
        public Attribute			DescriptionAttribute
        {
            get
            {
                // Same lazy resolution and caching as GroupByUpTo, using the description
                // reference.
                if((m_DescriptionAttribute == null) && (m_DescriptionAttributeReference != null))
                {
                    m_DescriptionAttribute				= (Attribute)m_DescriptionAttributeReference.GetKBObject(Instance.Model);
                }

                return m_DescriptionAttribute;
            }

            set
            {
                m_DescriptionAttribute					= value;
                m_DescriptionAttributeReference			= (value != null) ? new KBObjectReference(value) : null;
                m_IsDescriptionAttributeDefault			= false;
            }
        }

        //-----------------------------------------------------------------------------
        public string					DescriptionAttributeName
        {
            get
            {
                return (DescriptionAttribute != null) ? DescriptionAttribute.Name : null;
            }
        }

        //-----------------------------------------------------------------------------
        public IBaseCollection<OrderAttributeElement>		OrderAttributes
        {
            get
            {
                return m_OrderAttributes;
            }
        }
        
        //-----------------------------------------------------------------------------
        public DocumentationElement				Documentation
        {
            get
            {
                return m_Documentation;
            }
        }

        #endregion	//Propiedades

        #region Methods

        //-----------------------------------------------------------------------------
        //Add new order attribute element
        //-----------------------------------------------------------------------------
        public OrderAttributeElement    AddOrderAttribute()
        {
            OrderAttributeElement orderAttribute				= new OrderAttributeElement();
            // Parent is set by the ItemAdded handler during Add, not here.
            m_OrderAttributes.Add(orderAttribute);
            return orderAttribute;
        }

        //-----------------------------------------------------------------------------
        //Add new order attribute element with the name specified by parameter
        //name: order attribute name
        //-----------------------------------------------------------------------------
        public OrderAttributeElement    AddOrderAttribute(Attribute name)
        {
            OrderAttributeElement orderAttribute				= new OrderAttributeElement(name);
            m_OrderAttributes.Add(orderAttribute);
            return orderAttribute;
        }

        //-----------------------------------------------------------------------------
        //Fond the order attribute element with the name specified by parameter
        //name: order attribute name
        //-----------------------------------------------------------------------------
        public OrderAttributeElement    FindOrderAttribute(Attribute name)
        {
            // Returns the first order attribute whose Name equals the given attribute, or the
            // collection's Find result when none matches.
            return this.OrderAttributes.Find(orderAttributeElement => orderAttributeElement.Name == name);
        }

        //-----------------------------------------------------------------------------
        private void OrderAttributes_ItemAdded(object sender, CollectionItemEventArgs<OrderAttributeElement> e)
        {
            // Runs for every addition to OrderAttributes, including those made by LoadFrom and
            // Clone.
            e.Data.Parent					= this;
        }

        //-----------------------------------------------------------------------------
        //Adds a content element to the documentation
        //-----------------------------------------------------------------------------			
        public DocumentationContentElement		AddDocumentationContent()
        {
            DocumentationContentElement element				= new DocumentationContentElement();
            // The new content element is returned to the caller so it can be filled in after it
            // has been added.
            m_Documentation.Add(element);
            return element;
        }


        #endregion	//Methods

        #region Load and save

        //-----------------------------------------------------------------------------
        public string InternalPath
        {
            get
            {
                return m_InternalPath;
            }

            internal set
            {
                m_InternalPath					= value;
            }
        }

        //-----------------------------------------------------------------------------
        internal void LoadFrom(PatternInstanceElement element)
        {
            // The internal path is taken from the source element before any validation takes
            // place.
            InternalPath						= element.InternalPath;

            if(element == null)
            {
                throw (new ArgumentNullException("element"));
            }

            // Rejects elements of any other type before Initialize, so a failed load leaves the
            // current state untouched.
            if(element.Type != "Order")
            {
                throw (new PatternInstanceException(String.Format(
                    "Objects of class '{0}' can only be loaded from elements of type '{1}'",
                    GetType().FullName,
                    "Order")));
            }

            // Clears settings and children, so loading twice from the same element does not
            // duplicate order attributes or documentation.
            Initialize();

            m_ElementName							= element.Name;

            // Each setting is read together with its default flag, which keeps the flag/value
            // pairing that SaveTo relies on.
            m_Name									= element.Attributes.GetPropertyValue<string>("name");
            m_IsNameDefault							= element.Attributes.IsPropertyDefault("name");

            m_Condition								= element.Attributes.GetPropertyValue<string>("condition");
            m_IsConditionDefault					= element.Attributes.IsPropertyDefault("condition");

            m_GroupBy								= element.Attributes.GetPropertyValue<bool>("groupBy");
            m_IsGroupByDefault						= element.Attributes.IsPropertyDefault("groupBy");

            m_EnableAlphaIndexed					= element.Attributes.GetPropertyValue<bool>("enableAlphaIndexed");
            m_IsEnableAlphaIndexedDefault			= element.Attributes.IsPropertyDefault("enableAlphaIndexed");

			// Only the references are loaded here; the Attribute caches stay null until the
			// getters resolve them.
			m_GroupByUpToReference					= element.Attributes.GetPropertyValue<KBObjectReference>("groupByUpToReference");
			m_IsGroupByUpToDefault					= element.Attributes.IsPropertyDefault("groupByUpToReference");

			m_DescriptionAttributeReference			= element.Attributes.GetPropertyValue<KBObjectReference>("descriptionAttributeReference");
			m_IsDescriptionAttributeDefault			= element.Attributes.IsPropertyDefault("descriptionAttributeReference");

            // Children are matched by Name, not by Type; any child not named "orderAttribute" or
            // "documentation" is ignored.
            foreach(PatternInstanceElement childElement in element.Children)
            {
                switch(childElement.Name)
                {
                case "orderAttribute":
                    {
                        OrderAttributeElement child				= new OrderAttributeElement();
                        child.LoadFrom(childElement);
                        this.OrderAttributes.Add(child);
                        break;
                    }
                // The "documentation" child is only a container, and each of its children is
                // loaded as one content element.
                case "documentation":
                    {
                        foreach (PatternInstanceElement documentationElem in childElement.Children)
                        {
                            DocumentationContentElement child = new DocumentationContentElement();
                            child.LoadFrom(documentationElem);
                            Documentation.Add(child);
                        }
                        break;
                    }
                }
            }
        }

        //-----------------------------------------------------------------------------
        internal void SaveTo(PatternInstanceElement element)
        {
            if(element == null)
            {
                throw (new ArgumentNullException("element"));
            }

            // Same type check as LoadFrom, so an order is saved only into an "Order" element.
            if(element.Type != "Order")
            {
                throw (new PatternInstanceException(String.Format(
                    "Objects of class '{0}' can only be saved to elements of type '{1}'",
                    GetType().FullName,
                    "Order")));
            }

            // The target is initialized before anything is written, and its serializing flag is
            // set silently for the length of the save.
            element.Initialize();
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

            // Default or null values are skipped by SaveAttribute, so they are absent from the
            // stored element, and a later LoadFrom sees them as default again.
            SaveAttribute(element, "name",						m_Name,						m_IsNameDefault);
            SaveAttribute(element, "condition",					m_Condition,				m_IsConditionDefault);
            SaveAttribute(element, "groupBy",					m_GroupBy,					m_IsGroupByDefault);
            SaveAttribute(element, "enableAlphaIndexed",		m_EnableAlphaIndexed,		m_IsEnableAlphaIndexedDefault);
			// Persists the reference rather than the Attribute, so saving never needs the model.
			SaveAttribute(element, "groupByUpToReference",		m_GroupByUpToReference,		m_IsGroupByUpToDefault);
			SaveAttribute(element, "descriptionAttributeReference", m_DescriptionAttributeReference, m_IsDescriptionAttributeDefault);

            // Each order attribute gets its own new "orderAttribute" child, written in collection
            // order, which is the order LoadFrom reads them back in.
            if(m_OrderAttributes != null)
            {
                foreach(OrderAttributeElement child in OrderAttributes)
                {
                    PatternInstanceElement childElement		= element.Children.AddNewElement("orderAttribute");
                    child.SaveTo(childElement);
                }
            }
            if (m_Documentation != null)
            {
                // The "documentation" container is created only when there is content. With none,
                // the loop below does not run, so the indexer that looks it up is never reached.
                if (m_Documentation.Count > 0)
                {
                    element.Children.AddNewElement("documentation");
                }

                // Each content element is saved under a new "content" child of the one
                // documentation container.
                foreach (DocumentationContentElement child in Documentation)
                {
                    PatternInstanceElement childElement = element.Children["documentation"].Children.AddNewElement("content");
                    child.SaveTo(childElement);
                }
            }

            // Takes the internal path the element has after writing, matching what LoadFrom reads.
            InternalPath							= element.InternalPath;

            // Clears the serializing marker set at the start of SaveTo.
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");

        }

        //-----------------------------------------------------------------------------
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            // Writes the attribute only when it was explicitly set and is not null; otherwise the
            // element keeps the state Initialize gave it.
            if((!isAttDefault) && (attValue != null))
            {
                element.Attributes[attName]					= attValue;
            }
        }

        #endregion	//Load and save


        /// <summary>
        /// The copy has no Parent and its ElementName is "&lt;Unknown&gt;". Because it is built
        /// through the setters, every scalar setting in the clone is marked non-default, so SaveTo
        /// on the clone writes all non-null values.
        /// </summary>
        public OrderElement Clone()
        {
            OrderElement clone				= new OrderElement();

            clone.Name						= this.Name;
            clone.Condition					= this.Condition;
            clone.GroupBy					= this.GroupBy;
            clone.EnableAlphaIndexed		= this.EnableAlphaIndexed;
            // Reading this.GroupByUpTo may resolve the reference through this order's Instance,
            // while the clone only stores the object and builds a new reference from it.
            clone.GroupByUpTo				= this.GroupByUpTo;
            clone.DescriptionAttribute		= this.DescriptionAttribute;

            // Children are deep-copied through their own Clone, and adding them to the clone's
            // collection sets their Parent to the clone.
            foreach (OrderAttributeElement attribute in this.OrderAttributes)
            {
                clone.OrderAttributes.Add(attribute.Clone());
            }
            foreach (DocumentationContentElement doc in this.Documentation)
            {
                clone.Documentation.Add(doc.Clone());
            }
            return clone;
        }

        /// <summary>
        /// Explicit interface implementation that returns the strongly typed clone.
        /// </summary>
        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Consumes the path from the front with RemoveAt, so the caller's list is shortened as the
        /// walk goes down. An empty path means this order itself.
        /// </summary>
        internal object GetElement(List<string> path)
        {
            if(path.Count == 0)
            {
                return this;
            }

            string childName;
            int childIndex;
            // Splits the first segment into a child name and an index, then drops it, so the rest
            // of the path is handed on to the chosen child.
            PXWorkWithInstance.ParseChildPath(path[0], out childName, out childIndex);
            path.RemoveAt(0);

            switch(childName)
            {
            case "orderAttribute":
                // For example, a first segment with name "orderAttribute" and index 1 selects the
                // second order attribute and passes it the remaining segments.
                if ((OrderAttributes != null) && (childIndex >= 0) && (childIndex < OrderAttributes.Count))
                {
                    return OrderAttributes[childIndex].GetElement(path);
                }

                // An index outside 0..Count-1 gives null rather than an exception.
                return null;
            // The index on the "documentation" segment is not used, because there is only one
            // documentation element.
            case "documentation":
                {
                    // A path that ends at "documentation" returns the DocumentationElement itself.
                    if (path.Count == 0)
                    {
                        return Documentation;
                    }

                    string childName2;
                    int childIndex2;
                    PXWorkWithInstance.ParseChildPath(path[0], out childName2, out childIndex2);
                    // The only child allowed under documentation is "content"; any other name
                    // throws with the combined name, such as "documentation/paragraph".
                    if (childName2 != "content")
                    {
                        throw (new PatternInstanceException(String.Format(
                            "Child '{0}' not found in '{1}'.",
                            childName + "/" + childName2,
                            GetType())));
                    }
                    path.RemoveAt(0);

                    // Here the index comes from the "content" segment and selects the content
                    // element that receives the rest of the path.
                    if ((Documentation != null) && (childIndex2 >= 0) && (childIndex2 < Documentation.Count))
                    {
                        return Documentation[childIndex2].GetElement(path);
                    }

                    return null;
                }
            }

            // Reached only for child names other than "orderAttribute" and "documentation".
            throw (new PatternInstanceException(String.Format(
                "Child '{0}' not found in '{1}'.",
                childName,
                GetType())));
        }

        public override string ToString()
        {
            // Formats with the current culture, so an order named X shows as "Order (X)", and an
            // unnamed one as "Order ()".
            return String.Format(System.Globalization.CultureInfo.CurrentCulture,"Order ({0})", Name);
        }
    }
}
