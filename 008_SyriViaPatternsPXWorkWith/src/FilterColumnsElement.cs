/*
 * Models a group of filter columns with one Maximized setting and documentation content, and
 * converts it to and from a PatternInstanceElement tree. Each setting pairs a value with a flag
 * that records whether it is still at its default, and SaveTo writes only settings whose flag has
 * been cleared. When a column is added, a collection event makes this element its Parent, so
 * Instance can walk up the parent chain. LoadFrom, SaveTo, Clone and GetElement each recurse into
 * the columns and documentation children.
 */
namespace SyriVia.Patterns.PXWorkWith
{
using System;
using System.Collections.Generic;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Collections;
using Artech.Packages.Patterns;

    /// <summary>
    /// FilterTabElement holds instances of this class among its items, and its ItemAdded handler
    /// sets Parent when one is added.
    /// </summary>
    public class FilterColumnsElement : IPXWorkWithInstanceElement
    {
        /// <summary>
        /// Name of this element, for internal use only.
        /// </summary>
        protected string m_ElementName;

        /// <summary>
        /// Current Maximized value; Initialize sets it to true.
        /// </summary>
        private bool m_Maximized;
        /// <summary>
        /// Stays true until the Maximized setter is used or LoadFrom reads a non-default stored
        /// attribute; while true, SaveTo leaves the attribute out.
        /// </summary>
        private bool m_IsMaximizedDefault;

        /// <summary>
        /// Owned columns; the ItemAdded handler makes each added column point back here.
        /// </summary>
        private BaseCollection<FilterColumnElement> m_Columns;

        private DocumentationElement m_Documentation;

        /// <summary>
        /// Must be assigned by the owner before Instance is read, because Instance dereferences it.
        /// </summary>
        private IPXWorkWithInstanceElement m_Parent;
        /// <summary>
        /// Copied from the stored element in both LoadFrom and SaveTo.
        /// </summary>
        private string m_InternalPath;


        /// <summary>
        /// Initializes an instance of the <see cref="FilterColumnsElement"/> class.
        /// </summary>
        public FilterColumnsElement()
        {
            // Runs here so the collections and documentation exist before any member is used.
            Initialize();
        }

        /// <summary>
        /// Initializes the instance.
        /// </summary>
        public void Initialize()
        {
            // Placeholder until LoadFrom copies the stored element's name.
            m_ElementName = "<Unknown>";

            m_Maximized = true;
            m_IsMaximizedDefault = true;

            m_Columns = new BaseCollection<FilterColumnElement>();
            // Every way of adding a column (AddFilterColumn, LoadFrom, Clone, or Columns.Add from
            // outside) passes through this handler and gets its Parent set.
            m_Columns.ItemAdded += delegate(object sender, CollectionItemEventArgs<FilterColumnElement> e) { this.Columns_ItemAdded(sender, e); };

            m_Documentation = new DocumentationElement();
            // The documentation node points back to this element and takes the child name
            // "documentation", which LoadFrom, SaveTo and GetElement also use.
            m_Documentation.Parent = this;
            m_Documentation.ElementName = "documentation";
        }



        /// <summary>
        /// Gets the PX WorkWith instance.
        /// </summary>
        /// <value>The instance.</value>
        public PXWorkWithInstance Instance
        {
            get 
            { 
                // Resolves only once Parent is set; with a null Parent this dereference throws
                // NullReferenceException.
                return Parent.Instance; 
            }
        }

        public IPXWorkWithInstanceElement Parent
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
        /// Explicit implementation that exposes the typed Parent through the interface as
        /// read-only.
        /// </summary>
        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
        {
            get
            {
                return this.Parent;
            }
        }

        internal string ElementName
        {
            get 
            { 
                return m_ElementName; 
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="FilterColumnsElement"/> is maximized.
        /// </summary>
        /// <value><c>true</c> if maximized; otherwise, <c>false</c>.</value>
        public bool Maximized
        {
            get 
            { 
                return m_Maximized; 
            }

            set 
            { 
                m_Maximized = value;
                // Any assignment clears the flag, even if the value does not change; setting true
                // on a new instance still makes SaveTo write maximized.
                m_IsMaximizedDefault = false;
            }
        }

        /// <summary>
        /// Gets the columns.
        /// </summary>
        /// <value>The columns.</value>
        public IBaseCollection<FilterColumnElement> Columns
        {
            get 
            {
                return m_Columns;
            }
        }


        /// <summary>
        /// Gets the documentation.
        /// </summary>
        /// <value>The documentation.</value>
        public DocumentationElement Documentation
        {
            get 
            { 
                return m_Documentation; 
            }
        }



        /// <summary>
        /// Adds the filter column.
        /// </summary>
        /// <returns></returns>
        public FilterColumnElement AddFilterColumn()
        {
            FilterColumnElement element = new FilterColumnElement();
            // Add raises ItemAdded, so the returned column already has its Parent.
            m_Columns.Add(element);
            return element;
        }

        void Columns_ItemAdded(object sender, CollectionItemEventArgs<FilterColumnElement> e)
        {
            // Handles every addition to m_Columns.
            e.Data.Parent = this;
        }

        /// <summary>
        /// Adds the documentation content.
        /// </summary>
        /// <returns></returns>
        public DocumentationContentElement AddDocumentationContent()
        {
            DocumentationContentElement element = new DocumentationContentElement();

            // Content goes into the documentation node, not into Columns.
            m_Documentation.Add(element);
            return element;
        }



        /// <summary>
        /// The full path of the element, including parents.
        /// </summary>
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

        /// <summary>
        /// Loads from.
        /// </summary>
        /// <param name="element">The element.</param>
        internal void LoadFrom(PatternInstanceElement element)
        {
            InternalPath = element.InternalPath;

            if (element == null)
                throw new ArgumentNullException("element");

            // Rejects elements of any other type, so the attribute and child names read below
            // apply.
            if (element.Type != "FilterColumns")
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "FilterColumns"));

            // Replaces the columns and documentation collections, so loading does not append to
            // earlier children. Collection references taken before the load no longer belong to
            // this element.
            Initialize();

            m_ElementName = element.Name;


            // The value and its default state are both copied, so a later SaveTo writes maximized
            // back only if the source had it explicitly set.
            m_Maximized = element.Attributes.GetPropertyValue<bool>("maximized");
            m_IsMaximizedDefault = element.Attributes.IsPropertyDefault("maximized");


            
            //Load children
            FilterColumnElement filterColumnElement;

            DocumentationContentElement documentationContentElement;

            // Children are read in stored order, and names other than "column" and "documentation"
            // are ignored.
            foreach (PatternInstanceElement childElement in element.Children)
            {
                switch (childElement.Name)
                {
                    case "column":
                        filterColumnElement = new FilterColumnElement();
                        filterColumnElement.LoadFrom(childElement);
                        // Adding through Columns raises ItemAdded, which sets the column's Parent.
                        this.Columns.Add(filterColumnElement);
                        break;

                    case "documentation":
                        // Each grandchild of the documentation node is loaded as content, whatever
                        // its name.
                        foreach (PatternInstanceElement childChildElement in childElement.Children)
                        {
                            documentationContentElement = new DocumentationContentElement();
                            documentationContentElement.LoadFrom(childChildElement);
                            this.Documentation.Add(documentationContentElement);
                        }
                        break;
                }
            }
        }
        
        /// <summary>
        /// Saves to.
        /// </summary>
        /// <param name="element">The element.</param>
        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null)
                throw new ArgumentNullException("element");

            if (element.Type != "FilterColumns")
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "FilterColumns"));

            // Cleared first so repeated saves do not accumulate children.
            element.Initialize();

            // Marks the target as serializing until the matching reset at the end of the method.
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
            
            PatternInstanceElement x;

            // A new instance writes no maximized attribute, so the target keeps its own default.
            SaveAttribute(element, "maximized", m_Maximized, m_IsMaximizedDefault);



            //Create children
            if (m_Columns != null)
            {
                // Columns are written in collection order, which is the order LoadFrom re-adds
                // them and GetElement indexes them.
                foreach (FilterColumnElement filterColumnElement in this.Columns)
                {
                    x = element.Children.AddNewElement("column");
                    filterColumnElement.SaveTo     (x);
                }
            }
            
            if (m_Documentation != null)
            {
                // The node is created only when there is content; with zero items the loop below
                // does not run, so the "documentation" lookup is never made.
                if (m_Documentation.Count > 0)
                    element.Children.AddNewElement("documentation");

                foreach (DocumentationContentElement documentationContentElement in this.Documentation)
                {
                    x = element.Children["documentation"].Children.AddNewElement("content");
                    documentationContentElement.SaveTo(x);
                }
            }

            this.InternalPath = element.InternalPath;

            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            // Null values and values still at their default are both skipped, leaving whatever the
            // target holds after Initialize.
            if (!isAttDefault && attValue != null)
                element.Attributes[attName] = attValue;
        }


        /// <summary>
        /// Clones that instance.
        /// </summary>
        /// <returns></returns>
        public FilterColumnsElement Clone()
        {
            FilterColumnsElement clone = new FilterColumnsElement();

            // Going through the setter marks the clone's maximized as set, so the clone's SaveTo
            // writes it even when the source was at its default.
            clone.Maximized = Maximized;

            // Each column is cloned, and adding the copy to the clone's collection makes the clone
            // its parent.
            foreach (FilterColumnElement filterColumnElement in this.Columns)
                clone.Columns.Add(filterColumnElement.Clone());

            foreach (DocumentationContentElement documentationContentElement in this.Documentation)
                clone.Documentation.Add(documentationContentElement.Clone());

            return clone;
        }

        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
        {
            return Clone();
        }

        internal object GetElement(List<string> path)
        {
            // An empty path ends at this element. Each level removes the segment it handles, so
            // the caller's list is shortened.
            if (path.Count == 0)
                return this;

            string elementName;
            int elementIndex;
            // Splits the first segment into a child name and an index, then drops it so the
            // recursive call sees only the rest.
            PXWorkWithInstance.ParseChildPath(path[0], out elementName, out elementIndex);
            path.RemoveAt(0);

            switch (elementName)
            {
                case "column":
                    // An index outside 0..Count-1 gives null, not an exception; index 2 on a
                    // two-column element returns null.
                    if (this.Columns != null && elementIndex >= 0 && elementIndex < this.Columns.Count) 
                        return this.Columns[elementIndex].GetElement(path);
                    else
                        return null;

                case "documentation":
                    // A path that stops at "documentation" returns the documentation node;
                    // otherwise the next segment must be a "content" item.
                    if (path.Count == 0)
                        return this.Documentation;

                    string contentName;
                    int contentIndex;
                    PXWorkWithInstance.ParseChildPath(path[0], out contentName, out contentIndex);
                    // Any other name is reported in combined form, such as "documentation/x".
                    if (contentName != "content")
                        throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName + "/" + contentName, this.GetType()));
                    path.RemoveAt(0);

                    if (this.Documentation != null && contentIndex >= 0 && contentIndex < Documentation.Count) 
                        return this.Documentation[contentIndex].GetElement(path);
                    else
                        return null;
            }

            // Reached for any child name other than "column" or "documentation".
            throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName, this.GetType()));
        }

        public override string ToString()
        {
            // The label is the same whatever the element contains.
            return "Columns";
        }
    }
}
