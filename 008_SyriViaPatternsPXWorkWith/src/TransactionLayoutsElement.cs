/*
 * Holds the form layouts of a transaction in a work-with pattern instance, together with a
 * documentation list. Each layout added to the collection gets this object as its Parent through
 * the ItemAdded handler, so the layout can reach the pattern instance through Parent and Instance.
 * LoadFrom reads "layout" and "documentation" children from a PatternInstanceElement of type
 * "TransactionLayouts", and SaveTo writes them back in the same shapes. Clone deep-copies both
 * lists, and GetElement resolves a path of child segments to a layout, something inside it, or a
 * documentation item.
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

    public class TransactionLayoutsElement :  IPXWorkWithInstanceElement
    {

        protected string m_ElementName;

        /// <summary>
        /// Layouts in load or insertion order; the ItemAdded handler attached in Initialize sets
        /// each new layout's Parent.
        /// </summary>
        private BaseCollection<TransactionLayoutElement> m_Layouts;
        /// <summary>
        /// Created in Initialize, parented here and named "documentation"; it is not null after
        /// construction.
        /// </summary>
        private DocumentationElement m_Documentation;

        private TransactionElement m_Parent;

        private string m_InternalPath;




        public TransactionLayoutsElement()
        {
            Initialize();
        }

        /// <summary>
        /// Creates new empty collections and attaches the layout handler to the new one; LoadFrom
        /// calls this, so a reload replaces the lists rather than appending to them.
        /// </summary>
        public void Initialize()
        {
            m_ElementName = "<Unknown>";
            m_Layouts = new BaseCollection<TransactionLayoutElement>();
            m_Layouts.ItemAdded += new EventHandler<CollectionItemEventArgs<TransactionLayoutElement>>(Layouts_ItemAdded);
            m_Documentation = new DocumentationElement();
            m_Documentation.Parent = this;
            m_Documentation.ElementName = "documentation";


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

        public TransactionElement Parent
        {
            get { return m_Parent; }
            internal set { m_Parent = value; }
        }

        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
        {
            get { return this.Parent; }
        }

        #endregion



        #region Child Properties

        /// <summary>
        /// The live collection; adding to it runs Layouts_ItemAdded, which gives the layout its
        /// parent.
        /// </summary>
        public IBaseCollection<TransactionLayoutElement> Layouts
        {
            get { return m_Layouts; }
        }

        public DocumentationElement Documentation
        {
            get { return m_Documentation; }
        }



        #endregion



        #region Properties

        internal string ElementName
        {
            get { return m_ElementName; }
        }
        #endregion



        #region Child adders


        /// <summary>
        /// Creates, appends and returns an empty layout, which the ItemAdded handler parents to
        /// this object.
        /// </summary>
        public TransactionLayoutElement AddTransactionLayout()
        {
            TransactionLayoutElement newItem = new TransactionLayoutElement();
            m_Layouts.Add(newItem);
            return newItem;
        }

        /// <summary>
        /// Sets each added layout's Parent, which TransactionLayoutElement.Instance depends on to
        /// reach the pattern instance.
        /// </summary>
        void Layouts_ItemAdded(object sender, CollectionItemEventArgs<TransactionLayoutElement> e)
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



        #region Serialization

        public string InternalPath
        {
            get { return m_InternalPath; }
            internal set { m_InternalPath = value; }
        }


        /// <summary>
        /// Rebuilds from element; only an element of type "TransactionLayouts" is accepted, and any
        /// other type raises PatternInstanceException.
        /// </summary>
        internal void LoadFrom(PatternInstanceElement element)
        {
            InternalPath = element.InternalPath;

            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            if (element.Type != "TransactionLayouts")
            {
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "TransactionLayouts"));
            }

            // Clears the existing lists only after the type check has passed.
            Initialize();

            m_ElementName = element.Name; 


            TransactionLayoutElement newMemberLayout;
            DocumentationContentElement newMemberDocumentation;

            // Children are matched by name; only "layout" and "documentation" are read, and other
            // names are ignored.
            foreach (PatternInstanceElement childElement in element.Children)
            {
                switch (childElement.Name)
                {
                    case "layout":
                     
                        // Each layout loads itself fully before it is added, so its properties and
                        // children are in place when the handler sets its Parent.
                        newMemberLayout = new TransactionLayoutElement();
                        newMemberLayout.LoadFrom(childElement);
                        this.Layouts.Add(newMemberLayout);
                        break;

                    case "documentation":
                     
                        // Each grandchild of the documentation node becomes one content item, in
                        // source order.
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
        /// Writes the lists into element, which must be of type "TransactionLayouts";
        /// element.Initialize clears it first.
        /// </summary>
        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            if (element.Type != "TransactionLayouts")
            {
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "TransactionLayouts"));
            }

            element.Initialize();

                        
            PatternInstanceElement newMemberElement;
            

            // Each layout gets its own "layout" child, written in collection order, which is the
            // order in which LoadFrom adds them back.
            if (m_Layouts != null)
            {
                foreach (TransactionLayoutElement item in this.Layouts)
                {
                    newMemberElement = element.Children.AddNewElement("layout");
                    item.SaveTo(newMemberElement);
                }
            }


            if (m_Documentation != null)
            {
                // The documentation node is added only when there is content. With zero items the
                // loop below is skipped, so the lookup of "documentation" by name never targets a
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

            // Records the path of the element just written, the same value LoadFrom records.
            InternalPath = element.InternalPath;
            // Clears the serializing flag on this element; each nested layout sets and clears the
            // same flag on its own element.
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        /// <summary>
        /// Writes a named attribute only when the value is not a default and is not null.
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
        /// Deep copy: each layout and documentation item is cloned, and each cloned layout is added
        /// through Layouts, so it gets the new object as its parent.
        /// </summary>
        public TransactionLayoutsElement Clone()
        {
            TransactionLayoutsElement clonedObject = new TransactionLayoutsElement();

        
            foreach (TransactionLayoutElement item in this.Layouts)
            {
                clonedObject.Layouts.Add(item.Clone());
            }

            foreach (DocumentationContentElement item in this.Documentation)
            {
                clonedObject.Documentation.Add(item.Clone());
            }

            return clonedObject;
        }


        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
        {
            return Clone();
        }


        /// <summary>
        /// Consumes segments from the front of path, which changes the caller's list; an empty path
        /// returns this object. A "layout" segment's index picks the layout, and the rest of the
        /// path is passed on to it; for example, a layout segment with index 1 followed by "tabs"
        /// resolves to the second layout's tabs.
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
                case "layout":

                    // An index outside 0..Count-1 returns null; for example, with two layouts
                    // index 2 returns null.
                    if (this.Layouts != null && selChildIdx >= 0 && selChildIdx < this.Layouts.Count)
                    {
                        return this.Layouts[selChildIdx].GetElement(path);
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
                    // Unknown child names throw, while out-of-range indexes return null.
                    throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", selChildName, this.GetType()));
            }

            return null;
        }


        /// <summary>
        /// Fixed display text that does not depend on content.
        /// </summary>
        public override string ToString()
        {
            return "Layouts";
        }

    }    
}
