/*
 * Holds the grid settings of a transaction form in a pattern instance. These are a height value
 * with a flag telling whether it was ever set, a required column-attributes child, an optional
 * bottom-attributes child, and a list of documentation contents. LoadFrom rebuilds the object from
 * a PatternInstanceElement of type TransactionFormGrid, and SaveTo writes it back, including
 * height only when its flag says it was set. GetElement walks a list of path segments down to a
 * nested element. Children attached through the ColumnAttributes and BottomAttributes setters get
 * this grid as their Parent, and Instance is read through Parent, so a grid needs a parent before
 * Instance is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Artech.Common.Collections;
using Artech.Common.Properties;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXWorkWith
{
    public class TransactionFormGridElement : IPXWorkWithInstanceElement
    {
        /// <summary>
        /// Name of the source element, copied in LoadFrom; it stays "&lt;Unknown&gt;" for grids
        /// built in code or produced by Clone.
        /// </summary>
        protected string m_ElementName;

        // <height default="">
        private string m_Height;
        /// <summary>
        /// True while height still holds its default, in which case SaveTo leaves the height
        /// attribute out. LoadFrom takes the flag from the source element, and the Height setter
        /// clears it.
        /// </summary>
        private bool m_IsHeightDefault;

        // <columnAttributes>
        private TransactionFormGridColumnAttributesElement m_ColumnAttributes;

        // <bottomAttributes>
        private TransactionFormGridBottomAttributesElement m_BottomAttributes;

        // <documentation>
        // <content>
        private DocumentationElement m_Documentation;

        // Parent
        private IPXWorkWithInstanceElement m_Parent;

        // Properties
        private string m_InternalPath;

        #region Constructors

        /// <summary>
        /// Starts from the same state LoadFrom resets to, so a new grid already has an empty
        /// column-attributes child and no bottom attributes.
        /// </summary>
        public TransactionFormGridElement()
        {
            Initialize();
        }

        /// <summary>
        /// Resets every field except Parent and InternalPath to its default. LoadFrom calls it
        /// first, so loading into a used grid discards earlier documentation and children instead
        /// of adding to them.
        /// </summary>
        public void Initialize()
        {
            m_ElementName = "<Unknown>";
            m_Height = "";
            m_IsHeightDefault = true;
            m_ColumnAttributes = new TransactionFormGridColumnAttributesElement();
            m_ColumnAttributes.Parent = this;
            // Bottom attributes are optional. Null means SaveTo writes no bottomAttributes child
            // and GetElement returns null for that segment.
            m_BottomAttributes = null;

            m_Documentation = new DocumentationElement();
            m_Documentation.Parent = this;
            m_Documentation.ElementName = "documentation";
        }

        #endregion

        // **********************************************************
        // Public members 
        // **********************************************************

        public PXWorkWithInstance Instance { get { return Parent.Instance; } }
        /// <summary>
        /// The setter is internal, so only this assembly attaches a grid to a parent. Instance is
        /// read through Parent, so calling Instance with no parent throws NullReferenceException.
        /// </summary>
        public IPXWorkWithInstanceElement Parent { get { return m_Parent; } internal set { m_Parent = value; } }
        /// <summary>
        /// The interface view exposes the parent read-only.
        /// </summary>
        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent { get { return Parent; } }

        internal string ElementName { get { return m_ElementName; } }

        public string Height
        {
            get { return m_Height; }
            // Any assignment, even of an empty string, marks height as set. For example, Height =
            // "" makes SaveTo write height="" instead of omitting the attribute.
            set
            {
                m_Height = value;
                m_IsHeightDefault = false;
            }
        }

        public TransactionFormGridColumnAttributesElement ColumnAttributes
        {
            get { return m_ColumnAttributes; }
            set
            {
                // Column attributes are required; rejecting null lets Clone call
                // ColumnAttributes.Clone() without a check.
                if (value == null)
                    throw new ArgumentNullException("value");

                m_ColumnAttributes = value;
                m_ColumnAttributes.Parent = this;
            }
        }

        public TransactionFormGridBottomAttributesElement BottomAttributes
        {
            get { return m_BottomAttributes; }
            set
            {
                m_BottomAttributes = value;
                m_BottomAttributes.Parent = this;
            }
        }

        public DocumentationElement Documentation { get { return m_Documentation; } }

        /// <summary>
        /// Creates an empty content entry, appends it to the end of the documentation list and
        /// returns it for the caller to fill.
        /// </summary>
        public DocumentationContentElement AddDocumentationContent()
        {
            DocumentationContentElement element = new DocumentationContentElement();
            m_Documentation.Add(element);
            return element;
        }

        #region Internal Members

        /// <summary>
        /// Path of the element this grid was last loaded from or saved to; both LoadFrom and SaveTo
        /// refresh it.
        /// </summary>
        public string InternalPath { get { return m_InternalPath; } internal set { m_InternalPath = value; } }

        /// <summary>
        /// Rebuilds the grid from a TransactionFormGrid element: the height attribute first, then
        /// children in their stored order. Children named anything other than columnAttributes,
        /// bottomAttributes or documentation are skipped without error.
        /// </summary>
        internal void LoadFrom(PatternInstanceElement element)
        {
            InternalPath = element.InternalPath;

            // <transaction_form_grid
            //     height
            // >
            //      <columnAttributes />
            //      <bottomAttributes />
            //      <documentation>
            //          <content />
            //      </documentation>
            // </transaction_form_grid>

            if (element == null)
                throw new ArgumentNullException("element");

            // Any other element type throws PatternInstanceException before Initialize runs, so
            // the grid's children and documentation are kept.
            if (element.Type != "TransactionFormGrid")
                throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "TransactionFormGrid"));

            Initialize();

            m_ElementName = element.Name;
            m_Height = element.Attributes.GetPropertyValue<string>("height");
            // The flag is read from the source rather than recomputed, so a height that was
            // default in the source stays default after a load-save round trip.
            m_IsHeightDefault = element.Attributes.IsPropertyDefault("height");


            foreach (PatternInstanceElement childElement in element.Children)
            {
                switch (childElement.Name)
                {
                    case "columnAttributes":
                        TransactionFormGridColumnAttributesElement transactionFormGridColumnAttributesElement = new TransactionFormGridColumnAttributesElement();
                        transactionFormGridColumnAttributesElement.LoadFrom(childElement);
                        // Assigning through the property sets Parent. If the source holds a second
                        // columnAttributes child, it replaces the first.
                        this.ColumnAttributes = transactionFormGridColumnAttributesElement;
                        break;
                    case "bottomAttributes":
                        TransactionFormGridBottomAttributesElement transactionFormGridBottomAttributesElement = new TransactionFormGridBottomAttributesElement();
                        transactionFormGridBottomAttributesElement.LoadFrom(childElement);
                        this.BottomAttributes = transactionFormGridBottomAttributesElement;
                        break;
                    case "documentation":
                        // Every child under documentation is loaded as a content entry, whatever
                        // its name.
                        foreach (PatternInstanceElement documentationChildElement in childElement.Children)
                        {
                            DocumentationContentElement documentationContentElement = new DocumentationContentElement();
                            documentationContentElement.LoadFrom(documentationChildElement);
                            this.Documentation.Add(documentationContentElement);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Clears the target with Initialize and then writes this grid into it, so the element ends
        /// up holding only what this object contains.
        /// </summary>
        internal void SaveTo(PatternInstanceElement element)
        {
            // <transaction_form_grid
            //     height
            // >
            //      <columnAttributes />
            //      <bottomAttributes />
            //      <documentation>
            //          <content />
            //      </documentation>
            // </transaction_form_grid>

            if (element == null)
                throw new ArgumentNullException("element");

            if (element.Type != "TransactionFormGrid")
                throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "TransactionFormGrid"));

            element.Initialize();

            // Ponemos este flag, para que los PropertiesObject tengan en cuenta ¡¡SOLO!! los siguientes SilentSetPropertyValue
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

            // Atributos:
            // height
            SaveAttribute(element, "height", m_Height, m_IsHeightDefault);


            // Hijos:
            // ColumnAttributes
            if (m_ColumnAttributes != null)
            {
                // Unlike bottomAttributes below, the columnAttributes child is fetched by name
                // through the indexer instead of being created with AddNewElement.
                PatternInstanceElement elementColumnAttributes = element.Children["columnAttributes"];
                m_ColumnAttributes.SaveTo(elementColumnAttributes);
            }

            // BottomAttributes
            if (m_BottomAttributes != null)
            {
                PatternInstanceElement elementBottomAttributes = element.Children.AddNewElement("bottomAttributes");
                m_BottomAttributes.SaveTo(elementBottomAttributes);
            }

            // Documentation
            if (m_Documentation != null)
            {
                // The documentation node is added only when there is content. The loop below
                // fetches that node by name, and its body runs only when the list is non-empty, so
                // an empty list writes no documentation node at all.
                if (m_Documentation.Count > 0)
                    element.Children.AddNewElement("documentation");

                foreach (DocumentationContentElement documentationElement in this.Documentation)
                {
                    PatternInstanceElement elementContent = element.Children["documentation"].Children.AddNewElement("content");
                    documentationElement.SaveTo(elementContent);
                }
            }

            // Recorded after the write so InternalPath matches the element just saved.
            InternalPath = element.InternalPath;

            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        /// <summary>
        /// Writes an attribute only when it was explicitly set and is non-null; otherwise the
        /// element gets no value for it. For example, a new grid has height "" with the default
        /// flag true, so nothing is written.
        /// </summary>
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if (!isAttDefault && attValue != null)
                element.Attributes[attName] = attValue;
        }

        #endregion

        #region Rest Members

        /// <summary>
        /// Copies height, column attributes, bottom attributes and documentation, using their own
        /// Clone methods for the children. Element name, Parent and InternalPath are not copied, so
        /// the clone starts detached.
        /// </summary>
        public TransactionFormGridElement Clone()
        {
            TransactionFormGridElement newTransactionFormGridElement = new TransactionFormGridElement();
            newTransactionFormGridElement.Height = this.Height;
            newTransactionFormGridElement.ColumnAttributes = this.ColumnAttributes.Clone();

            // A null bottom-attributes child stays null in the copy.
            if (this.BottomAttributes != null)
                newTransactionFormGridElement.BottomAttributes = this.BottomAttributes.Clone();

            foreach (DocumentationContentElement documentationContentElement in this.Documentation)
                newTransactionFormGridElement.Documentation.Add(documentationContentElement.Clone());

            return newTransactionFormGridElement;
        }

        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Resolves path segments relative to this grid and removes each segment it consumes, so
        /// the caller's list is modified. An empty path returns the grid itself and an unknown
        /// child name throws. A missing bottom-attributes child or an out-of-range content index
        /// returns null.
        /// </summary>
        internal object GetElement(List<string> path)
        {
            // No more children.
            if (path.Count == 0) 
                return this;

            string nextElement;
            int nextElementIndex;
            // The parsed index is ignored for columnAttributes and bottomAttributes, since each is
            // a single child.
            PXWorkWithInstance.ParseChildPath(path[0], out nextElement, out nextElementIndex);
            path.RemoveAt(0);

            switch (nextElement)
            {
                case "columnAttributes":
                    if (ColumnAttributes != null)
                        return ColumnAttributes.GetElement( path );
                    break;
                case "bottomAttributes":
                    if (BottomAttributes != null)
                        return BottomAttributes.GetElement( path );
                    break;
                case "documentation":
                    // No more children.
                    if (path.Count == 0)
                        return Documentation;

                    string nextDocumentationElement;
                    int nextDocumentationElementIndex;
                    // The segment after documentation must name content. For example, with two
                    // documentation entries, a segment that parses to content with index 1 hands
                    // the rest of the path to the second entry, while index 2 falls through to
                    // null.
                    PXWorkWithInstance.ParseChildPath(path[0], out nextDocumentationElement, out nextDocumentationElementIndex);
                    if (nextDocumentationElement != "content")
                        throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", nextElement + "/" + nextDocumentationElement, GetType()));
                    path.RemoveAt(0);

                    if (this.Documentation != null && nextDocumentationElementIndex >= 0 && nextDocumentationElementIndex < this.Documentation.Count)
                        return Documentation[nextDocumentationElementIndex].GetElement( path );

                    break;
                default:
                    throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", nextElement, GetType()));
            }

            return null;
        }

        /// <summary>
        /// Short display label for the grid.
        /// </summary>
        public override string ToString()
        {
            return "Grid";
        }

        #endregion
    }
}
