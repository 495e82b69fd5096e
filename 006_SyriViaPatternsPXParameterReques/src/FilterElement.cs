/*
 * Holds a filter node of a parameter-request pattern instance: an ordered list of condition
 * children plus a documentation block, attached under a LevelElement parent. LoadFrom rebuilds the
 * node from a PatternInstanceElement of type "Filter". SaveTo writes it back as "condition"
 * children and one "documentation" child holding "content" entries. Clone deep-copies both child
 * lists, and GetElement walks a path downward, consuming the list it is given. Initialize wires
 * the ItemAdded handler that makes this filter the parent of every condition added, so it must run
 * before conditions are added.
 */
namespace SyriVia.Patterns.PXParameterRequest
{
    using System;
    using Artech.Common.Collections;
    using Artech.Packages.Patterns;
    using System.Collections.Generic;
    using System.Globalization;
    using Artech.Packages.Patterns.Objects;
    using Artech.Common.Properties;

    /// <summary />
    public class FilterElement : IPXParameterRequestInstanceElement
    {
        #region Instance variables

        /// <summary />
        protected string m_ElementName;
        /// <summary>
        /// Conditions in insertion order; created and subscribed to in Initialize, so a collection
        /// assigned elsewhere would not get the parent-setting handler.
        /// </summary>
        private BaseCollection<FilterConditionElement> m_Conditions;
        private DocumentationElement m_Documentation;
        /// <summary>
        /// Set by the owning level through the internal setter; Instance depends on it being set.
        /// </summary>
        private LevelElement m_Parent;
        private string m_InternalPath;
        
        #endregion //Instance variables

        #region Member functions

        #region Creation
        /// <summary />
        public FilterElement()
        {
            // A new filter starts with the name "<Unknown>", no conditions and empty
            // documentation.
            Initialize();
        }
        #endregion //Creation

        #region Initialization
        /// <summary />
        public void Initialize()
        {
            m_ElementName = "<Unknown>";
            // Each call builds a fresh collection, so calling Initialize again drops existing
            // conditions; the handler below is attached to the new collection only.
            m_Conditions = new BaseCollection<FilterConditionElement>();
            m_Conditions.ItemAdded += new EventHandler<CollectionItemEventArgs<FilterConditionElement>>(Conditions_ItemAdded);
            m_Documentation = new DocumentationElement();
            // The documentation block knows its owner and uses the fixed child name
            // "documentation".
            m_Documentation.Parent = this;
            m_Documentation.ElementName = "documentation";
        }
        #endregion //Initialization
        
        #region Relations
        /// <summary />
        public PXParameterRequestInstance Instance
        {
            get 
            {
                // Resolves upward through the parent chain; with no parent set, the call on the
                // null parent throws, so Instance works only once the filter is attached.
                return ((IPXParameterRequestInstanceElement)Parent).Instance;
            }
        }

        /// <summary />
        public LevelElement Parent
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
        /// <summary>
        /// Exposes the typed LevelElement parent through the generic interface.
        /// </summary>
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
        public IBaseCollection<FilterConditionElement> Conditions
        {
            get
            {
                return m_Conditions;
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
        public FilterConditionElement AddFilterCondition()
        {
            FilterConditionElement newTmpElement = new FilterConditionElement();
            // Adding through the collection raises ItemAdded, which sets the new condition's
            // Parent to this filter.
            m_Conditions.Add(newTmpElement);
            return newTmpElement;
        }
        /// <summary />
        public FilterConditionElement AddFilterCondition(string value)
        {
            FilterConditionElement newTmpElement = new FilterConditionElement(value);
            m_Conditions.Add(newTmpElement);
            return newTmpElement;
        }
        /// <summary />
        public FilterConditionElement FindFilterCondition( string value )
        {
            // Scans the conditions for the first whose Value equals value; string == is an
            // ordinal, case-sensitive comparison.
            return this.Conditions.Find(delegate(FilterConditionElement filterConditionElement)
            {
                return (filterConditionElement.Value == value);
            });
        }

        private void Conditions_ItemAdded(object sender, CollectionItemEventArgs<FilterConditionElement> e)
        {
            // Keeps parent links in step with membership for every add, including adds made by
            // LoadFrom and Clone.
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
            if (element.Type != "Filter")
            {
                throw new PatternInstanceException(
                    String.Format(
                        CultureInfo.CurrentCulture,
                        "Objects of class '{0}' can only be loaded from elements of type '{1}'",
                        this.GetType().FullName,
                        "Filter"));
            }
            // Reset before reading so a reused filter keeps no old conditions or documentation;
            // the internal path set above survives because Initialize does not touch it.
            Initialize();
            m_ElementName = element.Name;
            foreach (PatternInstanceElement childElement in element.Children)
            {
                // Children with any other name are ignored.
                switch(childElement.Name)
                {
                    case "condition":
                    {
                        FilterConditionElement newChild = new FilterConditionElement();
                        newChild.LoadFrom(childElement);
                        this.Conditions.Add(newChild);
                        break;
                    }
                    case "documentation":
                    {
                        // Each content child of the documentation node becomes one
                        // DocumentationContentElement; the documentation node itself is not kept
                        // as an element.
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
            if (element.Type != "Filter")
            {
                throw new PatternInstanceException(
                    String.Format(
                        CultureInfo.CurrentCulture,
                        "Objects of class '{0}' can only be saved to elements of type '{1}'",
                        this.GetType().FullName,
                        "Filter"));
            }
            element.Initialize();
            if (this.m_Conditions != null)
            {
                foreach (FilterConditionElement child in this.Conditions)
                {
                    // One "condition" child per condition in collection order, which LoadFrom
                    // reads back in the same order.
                    PatternInstanceElement newChildElement = element.Children.AddNewElement("condition");
                    child.SaveTo(newChildElement);
                }
            }
            if (this.m_Documentation != null)
            {
                // The documentation node is created only when there is content; the loop below
                // finds it by name, and it runs zero times when Count is 0, so the lookup never
                // happens without the node.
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
        public FilterElement Clone()
        {
            // Conditions and documentation contents are deep-copied; conditions added to the
            // clone's collection get the clone as parent through its ItemAdded handler.
            FilterElement newClone = new FilterElement();
            foreach (FilterConditionElement child in this.Conditions)
            {
                newClone.Conditions.Add( child.Clone() );
            }
            foreach (DocumentationContentElement child in this.Documentation)
            {
                newClone.Documentation.Add( child.Clone() );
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
		/// Resolves a path relative to this filter, removing segments from path as it goes, so the
		/// caller's list changes. An empty path returns this filter, an unknown child name throws
		/// PatternInstanceException, and an out-of-range index returns null. Example: with two
		/// conditions, a segment parsed as condition with index 1 hands the rest of the path to the
		/// second condition, while index 2 falls through to null.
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
				case "condition":
					if (Conditions != null && iter >= 0 && iter < Conditions.Count)
						return Conditions[iter].GetElement(path);
					break;
				case "documentation":
					// A path ending at documentation returns the whole block; otherwise the next
					// segment must name content or an exception is thrown.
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
            return "Filter";
        }
        #endregion //ToString

        #endregion //Member functions
    }
}
