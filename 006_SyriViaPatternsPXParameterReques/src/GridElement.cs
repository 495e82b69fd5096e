/*
 * Represents a grid node of a parameter-request pattern instance under a LayoutElement: one
 * ordered Items list that mixes attribute and variable children, plus a documentation block. Items
 * is the only store; Attributes and Variables build filtered read-only copies from it on each
 * access. The ItemAdded handler wired in Initialize sets each added child's parent to this grid
 * and rejects any other element type. LoadFrom and SaveTo convert between this model and a
 * PatternInstanceElement of type "Grid" and keep the interleaved order of attributes and
 * variables. GetElement resolves paths whose indices count within each kind separately.
 */
namespace SyriVia.Patterns.PXParameterRequest
{
    using System;
    using Artech.Common.Collections;
    using System.Collections;
    using Artech.Packages.Patterns;
    using System.Collections.Generic;
    using System.Globalization;
    using Artech.Packages.Patterns.Objects;
    using Artech.Common.Properties;

    /// <summary />
    public class GridElement : IEnumerable<IPXParameterRequestInstanceElement>, IPXParameterRequestInstanceElement
    {
        #region Instance variables

        /// <summary />
        protected string m_ElementName;
        private DocumentationElement m_Documentation;
        /// <summary>
        /// Attributes and variables share one list so their relative order survives a save and
        /// load.
        /// </summary>
        private BaseCollection<IPXParameterRequestInstanceElement> m_Items;
        private LayoutElement m_Parent;
        private string m_InternalPath;
        
        #endregion //Instance variables

        #region Member functions

        #region Creation
        /// <summary />
        public GridElement()
        {
            Initialize();
        }
        #endregion //Creation

        #region Initialization
        /// <summary />
        public void Initialize()
        {
            m_ElementName = "<Unknown>";
            m_Documentation = new DocumentationElement();
            m_Documentation.Parent = this;
            m_Documentation.ElementName = "documentation";
            // Initialize replaces the list, so calling it again drops existing items; the handler
            // is attached to the new list only.
            m_Items = new BaseCollection<IPXParameterRequestInstanceElement>();
            m_Items.ItemAdded += new EventHandler<CollectionItemEventArgs<IPXParameterRequestInstanceElement>>(Items_ItemAdded);
        }
        #endregion //Initialization
        
        #region Relations
        /// <summary />
        public PXParameterRequestInstance Instance
        {
            get 
            {
                return ((IPXParameterRequestInstanceElement)Parent).Instance;
            }
        }

        /// <summary />
        public LayoutElement Parent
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
        IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Parent
        {
            get
            {
                return Parent;
            }
        }
        #endregion //Relations
        
        #region Attributes
        internal string ElementName
        {
            get
            {
                return m_ElementName;
            }
        }
        #endregion //Attributes

        #region Children
        /// <summary />
        public IBaseCollection<AttributeElement> Attributes
        {
            get
            {
                // Builds a new collection on every get, so each call scans all items and changes
                // to Items after the call are not reflected. Index 0 here is the first attribute,
                // not the first item.
                BaseCollection<AttributeElement> coll = new BaseCollection<AttributeElement>();
                foreach (IPXParameterRequestInstanceElement child in m_Items)
                {
                    if (child is AttributeElement)
                        coll.Add((AttributeElement)child);
                }
                return coll.AsReadOnly();
            }
        }
        /// <summary />
        public IBaseCollection<VariableElement> Variables
        {
            get
            {
                // Same filtering as Attributes, keeping only variables in Items order.
                BaseCollection<VariableElement> coll = new BaseCollection<VariableElement>();
                foreach (IPXParameterRequestInstanceElement child in m_Items)
                {
                    if (child is VariableElement)
                        coll.Add((VariableElement)child);
                }
                return coll.AsReadOnly();
            }
        }
        /// <summary />
        public DocumentationElement Documentation
        {
            get
            {
                return m_Documentation;
            }
        }
        /// <summary />
        public IBaseCollection<IPXParameterRequestInstanceElement> Items
        {
            get
            {
                return m_Items;
            }
        }
        /// <summary />
        public IEnumerator<IPXParameterRequestInstanceElement> GetEnumerator()
        {
            // Enumerates both kinds in Items order; Clone iterates the grid through this.
            return m_Items.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((System.Collections.IEnumerable)m_Items).GetEnumerator();
        }
        /// <summary />
        public void Add(IPXParameterRequestInstanceElement item)
        {
            // Goes through the ItemAdded handler, which accepts only AttributeElement and
            // VariableElement.
            m_Items.Add(item);
        }

        /// <summary />
        public AttributeElement AddAttribute()
        {
            AttributeElement newTmpElement = new AttributeElement();
            m_Items.Add(newTmpElement);
            return newTmpElement;
        }
        /// <summary />
        public AttributeElement AddAttribute(Artech.Genexus.Common.Objects.Attribute name)
        {
            AttributeElement newTmpElement = new AttributeElement(name);
            m_Items.Add(newTmpElement);
            return newTmpElement;
        }
        /// <summary />
        public AttributeElement FindAttribute( Artech.Genexus.Common.Objects.Attribute name )
        {
            // Searches the filtered attribute copy for the first entry whose Name matches; both
            // sides are cast to KBObject so the equality used is the one at that type.
            return this.Attributes.Find(delegate(AttributeElement attributeElement)
            {
                return ((Artech.Architecture.Common.Objects.KBObject)attributeElement.Name == (Artech.Architecture.Common.Objects.KBObject)name);
            });
        }

        private void Attributes_ItemAdded(object sender, CollectionItemEventArgs<AttributeElement> e)
        {
            e.Data.Parent = this;
        }

        /// <summary />
        public VariableElement AddVariable()
        {
            VariableElement newTmpElement = new VariableElement();
            m_Items.Add(newTmpElement);
            return newTmpElement;
        }
        /// <summary />
        public VariableElement AddVariable(string name)
        {
            VariableElement newTmpElement = new VariableElement(name);
            m_Items.Add(newTmpElement);
            return newTmpElement;
        }
        /// <summary />
        public VariableElement FindVariable( string name )
        {
            return this.Variables.Find(delegate(VariableElement variableElement)
            {
                // Returns the first variable whose Name equals name, using ordinal, case-sensitive
                // string comparison.
                return (variableElement.Name == name);
            });
        }

        private void Variables_ItemAdded(object sender, CollectionItemEventArgs<VariableElement> e)
        {
            e.Data.Parent = this;
        }

        /// <summary />
        public DocumentationContentElement AddDocumentationContent()
        {
            DocumentationContentElement newTmpElement = new DocumentationContentElement();
            m_Documentation.Add(newTmpElement);
            return newTmpElement;
        }
        #endregion //Children

        #region Items_ItemAdded
        /// <summary>
        /// Sets the typed Parent on the two accepted kinds and returns; any other type raises
        /// PatternInstanceException from this handler, naming both the added type and the grid
        /// type.
        /// </summary>
        private void Items_ItemAdded(object sender, CollectionItemEventArgs<IPXParameterRequestInstanceElement> e)
        {
            if (e.Data is AttributeElement)
            {
                ((AttributeElement)e.Data).Parent = this;
                return;
            }
            if (e.Data is VariableElement)
            {
                ((VariableElement)e.Data).Parent = this;
                return;
            }
            throw new PatternInstanceException(String.Format(CultureInfo.CurrentCulture, "An object of an unexpected type {0} was added as child of {1}.", e.Data.GetType(), this.GetType()));
        }
        #endregion //Items_ItemAdded

        #region InternalPath
        /// <summary />
        public string InternalPath
        {
            get
            {
                return m_InternalPath;
            }
            internal set
            {
                m_InternalPath = value;
            }
        }
        #endregion //InternalPath
        #region Serialization
        #region Load

        internal void LoadFrom(PatternInstanceElement element )
        {
            this.InternalPath = element.InternalPath;
            if (element == null)
            {
                throw new System.ArgumentNullException("element");
            }
            if (element.Type != "Grid")
            {
                throw new PatternInstanceException(
                    String.Format(
                        CultureInfo.CurrentCulture,
                        "Objects of class '{0}' can only be loaded from elements of type '{1}'",
                        this.GetType().FullName,
                        "Grid"));
            }
            Initialize();
            m_ElementName = element.Name;
            // Children are appended to Items in document order, so a sequence of attribute,
            // variable, attribute loads back with the same interleaving; unknown child names are
            // ignored.
            foreach (PatternInstanceElement childElement in element.Children)
            {
                switch(childElement.Name)
                {
                    case "attribute":
                    {
                        AttributeElement newChildElement = new AttributeElement();
                        newChildElement.LoadFrom(childElement);
                        this.Add(newChildElement);
                        break;
                    }
                    case "variable":
                    {
                        VariableElement newChildElement = new VariableElement();
                        newChildElement.LoadFrom(childElement);
                        this.Add(newChildElement);
                        break;
                    }
                    case "documentation":
                    {
                        foreach (PatternInstanceElement content in childElement.Children)
                        {
                            DocumentationContentElement newChild = new DocumentationContentElement();
                            newChild.LoadFrom(content);
                            this.Documentation.Add(newChild);
                        }
                        break;
                    }
                }
            }
        }
        #endregion //Load
        #region Save
        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null)
            {
                throw new System.ArgumentNullException("element");
            }
            if (element.Type != "Grid")
            {
                throw new PatternInstanceException(
                    String.Format(
                        CultureInfo.CurrentCulture,
                        "Objects of class '{0}' can only be saved to elements of type '{1}'",
                        this.GetType().FullName,
                        "Grid"));
            }
            element.Initialize();
            // Documentation is written before the items; its node is added only when non-empty,
            // and the loop below finds it by name.
            if (this.m_Documentation != null)
            {
                if (this.m_Documentation.Count > 0)
                {
                    element.Children.AddNewElement( "documentation" );
                }
                foreach (DocumentationContentElement child in this.Documentation)
                {
                    PatternInstanceElement newChildElement = element.Children["documentation"].Children.AddNewElement("content");
                    child.SaveTo(newChildElement);
                }
            }
            // Each item becomes an "attribute" or "variable" child in Items order; an item of
            // neither kind writes nothing.
            foreach (IPXParameterRequestInstanceElement child in this.m_Items)
            {
                if (child is AttributeElement)
                {
                    PatternInstanceElement newChildElement = element.Children.AddNewElement("attribute");
                    ((AttributeElement)child).SaveTo(newChildElement);
                    continue;
                }
                if (child is VariableElement)
                {
                    PatternInstanceElement newChildElement = element.Children.AddNewElement("variable");
                    ((VariableElement)child).SaveTo(newChildElement);
                    continue;
                }
            }
            // Takes the path of the element just written so later lookups refer to the saved
            // location.
            this.InternalPath = element.InternalPath;
            element.Attributes.SilentResetProperty( "PatternInstanceElementIsSerializing" );
        }
        private void SaveAttribute( PatternInstanceElement element, string attName, object attValue, bool isAttDefault )
        {
            if (!isAttDefault && attValue != null)
            {
                element.Attributes[attName] = attValue;
            }
        }
        #endregion //Save
        #endregion //Serialization

        #region Clone
        /// <summary />
        public GridElement Clone()
        {
            // The copy gets cloned documentation contents and cloned items. Items go through Add,
            // so the copy's handler makes the copy their parent and applies the same type check.
            GridElement newClone = new GridElement();
            foreach (DocumentationContentElement child in this.Documentation)
            {
                newClone.Documentation.Add( child.Clone() );
            }
            
            foreach (IPXParameterRequestInstanceElement child in this )
            {
                newClone.Add( child.Clone() );
            }
			
            return newClone;
        }
        IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Clone()
        {
            return Clone();
        }
		#endregion //Clone
		
		#region GetElement
		/// <summary>
		/// Consumes segments from the caller's list. Example: with Items holding variable,
		/// attribute, variable, an attribute segment with index 0 reaches the item at position 1,
		/// and a variable segment with index 1 reaches the item at position 2. Each index counts
		/// within its own filtered list. An out-of-range index returns null, and an unknown name
		/// throws PatternInstanceException.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}
			string childElementName;
			int iter;
			PXParameterRequestInstance.ParseChildPath(path[0], out childElementName, out iter);
			path.RemoveAt(0);
			switch(childElementName)
			{
				case "attribute":
					// Each use of Attributes rebuilds the filtered copy from the same Items, so
					// the checks and the indexed access agree.
					if (Attributes != null && iter >= 0 && iter < Attributes.Count)
						return Attributes[iter].GetElement(path);
					break;
				case "variable":
					if (Variables != null && iter >= 0 && iter < Variables.Count)
						return Variables[iter].GetElement(path);
					break;
				case "documentation":
					// A path ending at documentation returns the whole block; otherwise the next
					// segment must name content.
					if (path.Count == 0)
						return Documentation;
					string childElementName1;
					int iter1;
					PXParameterRequestInstance.ParseChildPath(path[0], out childElementName1, out iter1);
					if (childElementName1 != "content")
						throw new PatternInstanceException(String.Format(CultureInfo.CurrentCulture, "Child '{0}' not found in '{1}'.", childElementName + "/" + childElementName1, this.GetType()));
					path.RemoveAt(0);
					if (Documentation != null && iter1 >= 0 && iter1 < Documentation.Count)
						return Documentation[iter1].GetElement(path);
					break;
				default:
                    throw new PatternInstanceException(String.Format(CultureInfo.CurrentCulture, "Child '{0}' not found in '{1}'.", childElementName, this.GetType()));
			}
            // Reached only when an index is out of range.
            return null;
		}
		#endregion //GetElement

        #region ToString
        /// <summary />
        public override string ToString()
        {
            return "Grid";
        }
        #endregion //ToString

        #endregion //Member functions
    }
}
