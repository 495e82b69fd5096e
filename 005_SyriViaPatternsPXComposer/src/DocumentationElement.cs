/*
 * A collection of DocumentationContentElement entries. It hands its own Parent to each entry as
 * that entry is added.
 */
using Artech.Common.Collections;
using Artech.Packages.Patterns;

namespace SyriVia.Patterns.PXComposer
{
    public class DocumentationElement:BaseCollection<DocumentationContentElement>
    {
        //Fields.
        protected string m_ElementName;
        private IPXComposerInstanceElement m_Parent;

        //Constructor. Empty Constructor.
        internal DocumentationElement()
        {
            Initialize();
        }

        //Initialization method.
        private void Initialize()
        {
            // Subscribing here means every Add, including those made by FreeStyleElement's
            // LoadFrom and Clone, goes through Collection_ItemAdded.
            m_ElementName = "<Unknown>";
            this.ItemAdded += Collection_ItemAdded;
        }

        //Propperties.
        internal string ElementName
        {
            get { return m_ElementName; }
            set { m_ElementName = value; }
        }

        public IPXComposerInstanceElement Parent
        {
            get { return m_Parent; }
            internal set { m_Parent = value; }
        }

        /// <summary>
        /// Throws if Parent is still null. Otherwise the added entry's Parent becomes this
        /// collection's Parent, so the entry's Instance goes through the owning element and skips
        /// the collection.
        /// </summary>
        void Collection_ItemAdded(object sender, CollectionItemEventArgs<DocumentationContentElement> e)
        {
            if(Parent == null) {
                throw new PatternInstanceException("Parent of DocumentationElement must be set before adding elements.");
            }
            e.Data.Parent = Parent;
        }

        //ToString
        public override string ToString()
        {
            return "Documentation";
        }
    }
}
