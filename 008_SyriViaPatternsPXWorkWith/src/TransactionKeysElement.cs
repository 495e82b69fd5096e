/*
 * Holds the keys node of a transaction inside a work-with pattern instance: at most one
 * TransactionAttributeElement plus a list of documentation content items. LoadFrom rebuilds the
 * object from a PatternInstanceElement of type "TransactionKeys", and SaveTo writes it back in the
 * same shape. Clone makes a deep copy of both children, and GetElement resolves a list of path
 * segments to a nested object. Initialize sets the empty state used by both the constructor and
 * LoadFrom, so a load starts from a clean object. Instance reaches the owning PXWorkWithInstance
 * by asking the parent, so the parent link has to be set first.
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

    public class TransactionKeysElement : IPXWorkWithInstanceElement
    {
        /// <summary>
        /// Name taken from the source element by LoadFrom; until a load it holds the placeholder
        /// "&lt;Unknown&gt;".
        /// </summary>
        protected string m_ElementName;

        /// <summary>
        /// The single key attribute child; null when none has been set or loaded, and SaveTo then
        /// writes no attribute node.
        /// </summary>
        private TransactionAttributeElement m_Attribute;
        /// <summary>
        /// Created in Initialize and not null afterwards; it is parented to this element and named
        /// "documentation".
        /// </summary>
        private DocumentationElement m_Documentation;

        private TransactionElement m_Parent;

        /// <summary>
        /// Path of the pattern element this object was last loaded from or saved to.
        /// </summary>
        private string m_InternalPath;

        
        
        public TransactionKeysElement()
        {
            Initialize();
        }

        /// <summary>
        /// Resets to the empty state: no attribute and a fresh, empty documentation list. LoadFrom
        /// calls this, so children from an earlier load do not pile up.
        /// </summary>
        public void Initialize()
        {
            m_ElementName = "<Unknown>";
            m_Attribute = null;
            m_Documentation = new DocumentationElement();
            m_Documentation.Parent = this;
            m_Documentation.ElementName = "documentation";
        }



        #region Parent Properties

        /// <summary>
        /// Obtained by delegating to the parent through the interface, which repeats up the tree to
        /// the root; Parent must be set before this is read.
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

        /// <summary>
        /// Exposes the typed parent through the interface, which is the link Instance walks.
        /// </summary>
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
        /// The setter also points the attribute's Parent back here, which lets the attribute reach
        /// Instance; it dereferences the value, so the value must not be null.
        /// </summary>
        public TransactionAttributeElement Attribute
        {
            get
            {
                return m_Attribute;
            }

            set
            {
                m_Attribute = value;
                m_Attribute.Parent = this;
            }
        }


        public DocumentationElement Documentation
        {
            get { return m_Documentation; }
        }

        #endregion



        #region Child adders

        /// <summary>
        /// Creates an empty documentation content item, appends it to the list and returns it for
        /// the caller to fill in.
        /// </summary>
        public DocumentationContentElement AddDocumentationContent()
        {
            DocumentationContentElement newElement = new DocumentationContentElement();
            m_Documentation.Add(newElement);
            return newElement;
        }

        #endregion



        #region Serialization

        public string InternalPath
        {
            get { return m_InternalPath; }
            internal set { m_InternalPath = value; }
        }


        /// <summary>
        /// Rebuilds this object from element. The attribute and the documentation items are each
        /// loaded by their own LoadFrom before being attached here.
        /// </summary>
        internal void LoadFrom(PatternInstanceElement element)
        {
            InternalPath = element.InternalPath;

            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            // Only an element whose Type is exactly "TransactionKeys" is accepted; any other type
            // raises PatternInstanceException.
            if (element.Type != "TransactionKeys")
            {
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "TransactionKeys"));
            }

            // Clears the current children only after the type check has passed, so a rejected
            // element does not wipe them.
            Initialize();

            m_ElementName = element.Name; 


            TransactionAttributeElement newMemberAttribute;
            DocumentationContentElement newMemberDocumentation;

            // Children are matched by name, and names other than "attribute" and "documentation"
            // are ignored. If several "attribute" children appear, each replaces the previous one,
            // so the last one wins.
            foreach (PatternInstanceElement childElement in element.Children)
            {
                switch (childElement.Name)
                {
                    case "attribute":
                        newMemberAttribute = new TransactionAttributeElement();
                        newMemberAttribute.LoadFrom(childElement);

                        this.Attribute = newMemberAttribute;
                        break;

                    case "documentation":
                        // Each grandchild of the documentation node becomes one content item,
                        // appended in source order.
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
        /// Writes this object into element, which must have Type "TransactionKeys".
        /// element.Initialize clears it first, so the output holds only what is written here.
        /// </summary>
        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            if (element.Type != "TransactionKeys")
            {
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "TransactionKeys"));
            }

            element.Initialize();

            
            // With no attribute set, no "attribute" node is written, and LoadFrom then leaves
            // Attribute null again.
            if (m_Attribute != null)
            {
                PatternInstanceElement newChildElement = element.Children.AddNewElement("attribute");
                m_Attribute.SaveTo(newChildElement);
            }


            if (m_Documentation != null)
            {
                // The documentation node is added only when there is content. With zero items the
                // loop below never runs, so the lookup of "documentation" by name never happens on
                // a node that was not created.
                if (m_Documentation.Count > 0)
                {
                    element.Children.AddNewElement("documentation");
                }

                foreach (DocumentationContentElement item in this.Documentation)
                {
                    // Each item becomes a "content" child under the shared documentation node, the
                    // shape LoadFrom reads back.
                    PatternInstanceElement newMemberElement = element.Children["documentation"].Children.AddNewElement("content");
                    item.SaveTo(newMemberElement);
                }
            }

            // Records the path of the element just written, the same value LoadFrom records.
            InternalPath = element.InternalPath;
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        /// <summary>
        /// Writes a named attribute only when the value was set explicitly and is not null; default
        /// or null values leave the attribute absent.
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
        /// Deep copy: the attribute and each documentation item are cloned, not shared. The copy is
        /// a new object with no parent and no internal path until it is attached or saved.
        /// </summary>
        public TransactionKeysElement Clone()
        {
            TransactionKeysElement clonedObject = new TransactionKeysElement();

            if (this.Attribute != null)
            {
                clonedObject.Attribute = this.Attribute.Clone();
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
        /// Resolves a path by consuming segments from the front of the list, so the caller's list
        /// is changed. An empty path returns this element. Each segment is split by
        /// PXWorkWithInstance.ParseChildPath into a name and an index; "attribute" ignores the
        /// index and passes the rest of the path on, while "documentation" uses the following
        /// "content" segment's index to pick an item.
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
                case "attribute":

                    // A path into an attribute that is not set returns null instead of throwing.
                    if (this.Attribute != null)
                    {
                        return this.Attribute.GetElement(path);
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
                    // Only "content" is accepted under documentation; any other name throws.
                    if (childName != "content")
                    {
                        throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", selChildName + "/" + childName, this.GetType()));
                    }
                    path.RemoveAt(0);
        

                    // An index outside 0..Count-1 gives null; for example, with two items index 2
                    // returns null.
                    if (this.Documentation != null && childIdx >= 0 && childIdx < this.Documentation.Count)
                    {
                        return this.Documentation[childIdx].GetElement(path);
                    }
                    break;

                default:
                    // Unknown child names throw, while absent or out-of-range children return
                    // null.
                    throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", selChildName, this.GetType()));
            }

            return null;
        }


        /// <summary>
        /// Fixed display text that does not depend on content.
        /// </summary>
        public override string ToString()
        {
            return "Keys";
        }

    }    
}
