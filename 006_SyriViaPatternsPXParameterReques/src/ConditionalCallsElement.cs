using Artech.Architecture.Common;
using Artech.Common;
using Artech.Common.Collections;
using Artech.Genexus.Common;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using System.Collections.Generic;
using System.Globalization;

namespace SyriVia.Patterns.PXParameterRequest
{
    /// <summary>
    /// Class for the conditionalCalls's element. 
    /// This type supports GeneXus infrastructure and is not intended to be used directly from your code.
    /// </summary>
    public class ConditionalCallsElement : IPXParameterRequestInstanceElement
    {
        protected string m_ElementName;
        private BaseCollection<ConditionalCallElement> m_ConditionalCalls;
        private DocumentationElement m_Documentation;
        private IPXParameterRequestInstanceElement m_Parent;
        private string m_InternalPath;

        /// <summary>
        /// Creates an uninitialized instance of the element. 
        /// Use the 'LoadFrom' method to initialize it. 
        /// This constructor supports GeneXus infrastructure and is not intended to be used directly from your code.
        /// </summary>
        public ConditionalCallsElement()
        {
            Initialize();
        }

        /// <summary>
        /// Intializes the object. 
        /// By default, the none of the object's properties are set. 
        /// (If a property is not set, it won't be serialized.) 
        /// This method supports GeneXus infrastructure and is not intended to be used directly from your code.
        /// </summary>
        public void Initialize()
        {
            // Parent and InternalPath are not touched here, so a reload keeps the collection
            // attached.
            m_ElementName = "<Unknown>";
            // A fresh collection on each call, so reloading discards earlier calls. The handler is
            // attached to this new collection so every item added later gets its parent.
            m_ConditionalCalls = new BaseCollection<ConditionalCallElement>();
            m_ConditionalCalls.ItemAdded += new System.EventHandler<CollectionItemEventArgs<ConditionalCallElement>>(ConditionalCalls_ItemAdded);
            m_Documentation = new DocumentationElement();
            m_Documentation.Parent = this;
            m_Documentation.ElementName = "documentation";
        }

        /// <summary>
        /// Instance of the pattern that defines this element. This property supports GeneXus infrastructure and is not intended to be used directly from your code.
        /// </summary>
        public PXParameterRequestInstance Instance
        {
            get
            {
                return Parent.Instance;
            }
        }

        /// <summary>
        /// Parent element. This property supports GeneXus infrastructure and is not intended to be used directly from your code.
        /// </summary>
        public IPXParameterRequestInstanceElement Parent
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
        /// Parent element. This property supports GeneXus infrastructure and is not intended to be used directly from your code.
        /// </summary>
        IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Parent
        {
            get
            {
                return Parent;
            }
        }

        /// <summary>
        /// Name of the XML element. This property supports GeneXus infrastructure and is not intended to be used directly from your code.
        /// </summary>
        internal string ElementName
        {
            get
            {
                return m_ElementName;
            }
        }

        /// <summary>
        /// This class supports GeneXus infrastructure and is not intended to be used directly from your code.
        /// </summary>
        public IBaseCollection<ConditionalCallElement> ConditionalCalls
        {
            get
            {
                return m_ConditionalCalls;
            }
        }

        #region EmbeddedText element
        /// <summary>
        /// This property supports GeneXus infrastructure and is not intended to be used directly from your code. Use the 'Content' to insert text in the collection.
        /// </summary>
        public DocumentationElement Documentation
        {
            get
            {
                return m_Documentation;
            }
        }

        /// <summary>
        /// This method supports GeneXus infrastructure and is not intended to be used directly from your code.
        /// </summary>
        public ConditionalCallElement AddConditionalCall()
        {
            // The collection event sets this collection as the new call's parent.
            ConditionalCallElement item = new ConditionalCallElement();
            m_ConditionalCalls.Add(item);
            return item;
        }

        /// <summary>
        /// This method supports GeneXus infrastructure and is not intended to be used directly from your code.
        /// </summary>
        public ConditionalCallElement AddConditionalCall(string condition)
        {
            ConditionalCallElement conditionalCall = new ConditionalCallElement(condition);
            m_ConditionalCalls.Add(conditionalCall);
            return conditionalCall;
        }

        /// <summary>
        /// Returns the first call whose condition is equal by ordinal, case-sensitive comparison,
        /// or null when none matches. Duplicate conditions are allowed, and only the first is
        /// found.
        /// </summary>
        public ConditionalCallElement FindConditionalCall(string condition)
        {
            return ConditionalCalls.Find(delegate(ConditionalCallElement conditionalCallElement)
            {
                return conditionalCallElement.Condition == condition;
            });
        }

        /// <summary>
        /// Runs on every add, including those from LoadFrom and Clone, so each item points back to
        /// the collection holding it. Without it, Instance on an item would fail.
        /// </summary>
        void ConditionalCalls_ItemAdded(object sender, CollectionItemEventArgs<ConditionalCallElement> e)
        {
            e.Data.Parent = this;
        }

        /// <summary>
        /// This method supports GeneXus infrastructure and is not intended to be used directly from your code.
        /// </summary>
        public DocumentationContentElement AddDocumentationContent()
        {
            DocumentationContentElement documentationContent = new DocumentationContentElement();
            m_Documentation.Add(documentationContent);
            return documentationContent;
        }

        #endregion // EmbeddedText element

        /// <summary>
        /// DEPRECATED: use the GetElementPath method. 
        /// This property supports GeneXus infrastructure and is not intended to be used directly from your code.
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
        /// This method supports GeneXus infrastructure and is not intended to be used directly from your code.
        /// </summary>
        internal void LoadFrom(PatternInstanceElement element)
        {
            InternalPath = element.InternalPath;

            if (element == null)
            {
                throw new System.ArgumentNullException("element");
            }

            if (element.Type != "ConditionalCalls")
            {
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "ConditionalCalls"));
            }

            // Drops existing calls and documentation before reading, so loading twice does not
            // duplicate items.
            this.Initialize();
            m_ElementName = element.Name;

            foreach (PatternInstanceElement childElement in element.Children)
            {
                // Children with any other name are ignored.
                switch (childElement.Name)
                {
                    case "conditionalCall":
                        {
                            // The call is loaded before it is added, so its Parent is still unset
                            // during its own LoadFrom, which therefore must not use Instance.
                            ConditionalCallElement conditionalCall = new ConditionalCallElement();
                            conditionalCall.LoadFrom(childElement);
                            ConditionalCalls.Add(conditionalCall);
                            break;
                        }

                    case "documentation":
                        {
                            foreach (PatternInstanceElement contentElement in childElement.Children)
                            {
                                DocumentationContentElement embeddedText = new DocumentationContentElement();
                                embeddedText.LoadFrom(contentElement);
                                this.Documentation.Add(embeddedText);
                            }

                            break;
                        }
                }
            }
        }

        /// <summary>
        /// This method supports GeneXus infrastructure and is not intended to be used directly from your code.
        /// </summary>
        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null)
            {
                throw new System.ArgumentNullException("element");
            }

            if (element.Type != "ConditionalCalls")
            {
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "ConditionalCalls"));
            }

            // Clears the target so repeated saves do not duplicate children. Calls are written in
            // collection order, the same order the indexes in GetElement use.
            element.Initialize();

            if (m_ConditionalCalls != null)
            {
                foreach (ConditionalCallElement item in this.ConditionalCalls)
                {
                    PatternInstanceElement itemElement = element.Children.AddNewElement("conditionalCall");
                    item.SaveTo(itemElement);
                }
            }

            if (m_Documentation != null)
            {
                // The "documentation" child is created only when there is content; the loop below
                // finds it by name and runs only in that case.
                if (m_Documentation.Count > 0)
                {
                    element.Children.AddNewElement("documentation");
                }

                foreach (DocumentationContentElement item in this.Documentation)
                {
                    PatternInstanceElement itemElement = element.Children["documentation"].Children.AddNewElement("content");
                    item.SaveTo(itemElement);
                }
            }

            InternalPath = element.InternalPath;
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if (!isAttDefault && attValue != null)
            {
                element.Attributes[attName] = attValue;
            }
        }

        public ConditionalCallsElement Clone()
        {
            // The clone has no parent of its own; each cloned call is reparented to it by the add
            // event.
            ConditionalCallsElement instance = new ConditionalCallsElement();
            // Collections
            if (ConditionalCalls != null)
            {
                foreach (ConditionalCallElement item in this.ConditionalCalls)
                {
                    instance.ConditionalCalls.Add(item.Clone());
                }
            }

            if (Documentation != null)
            {
                foreach (DocumentationContentElement item in this.Documentation)
                {
                    instance.Documentation.Add(item.Clone());
                }
            }

            return instance;
        }

        IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Clone()
        {
            return Clone();
        }

        internal object GetElement(List<string> path)
        {
            // The path list is consumed in place, one segment per level. An empty list means this
            // collection itself.
            if (path.Count == 0)
            {
                return this;
            }

            string collectionPathName;
            int itemIndex;

            PXParameterRequestInstance.ParseChildPath(path[0], out collectionPathName, out itemIndex);
            path.RemoveAt(0);

            switch (collectionPathName)
            {
                case "conditionalCall":
                    {
                        // An out-of-range call index returns null rather than throwing; only an
                        // unknown segment name throws.
                        if (ConditionalCalls != null && itemIndex >= 0 && itemIndex < ConditionalCalls.Count)
                        {
                            return ConditionalCalls[itemIndex].GetElement(path);
                        }

                        return null;
                    }


                case "documentation":
                    {
                        // "documentation" alone returns the whole collection; any further segment
                        // must be "content" with an index.
                        if (path.Count == 0)
                        {
                            return Documentation;
                        }

                        string collectionPathName2;
                        int itemIndex2;
                        PXParameterRequestInstance.ParseChildPath(path[0], out collectionPathName2, out itemIndex2);

                        if (collectionPathName2 != "content")
                            throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", collectionPathName + "/" + collectionPathName2, this.GetType()));

                        path.RemoveAt(0);

                        if (Documentation != null && itemIndex2 >= 0 && itemIndex2 < Documentation.Count)
                        {
                            return Documentation[itemIndex2].GetElement(path);
                        }

                        return null;
                    }


            }

            throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", collectionPathName, this.GetType()));
        }

        /// <summary>
        /// This method supports GeneXus infrastructure and is not intended to be used directly from your code.
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "Conditional Calls");
        }
    }
}
