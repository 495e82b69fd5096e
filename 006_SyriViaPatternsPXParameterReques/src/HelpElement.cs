/*
 * Represents the help section of a parameter-request pattern instance: an ordered list of help
 * paragraphs plus a documentation list. The ItemAdded handler sets each added paragraph's parent
 * to this object. LoadFrom builds paragraphs and documentation from a PatternInstanceElement of
 * type "Help". SaveTo writes them back as "paragraph" and "documentation/content" children.
 * GetElement walks a segment path down into a paragraph or a documentation content. Instance is
 * read through Parent, which must be set first.
 */
using System;
using System.Collections.Generic;
using Artech.Common.Collections;
using Artech.Common.Diagnostics;
using Artech.Common.Properties;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXParameterRequest
{
	public class HelpElement : IPXParameterRequestInstanceElement
	{
       protected string  m_ElementName;
        private BaseCollection<HelpParagraphElement>  m_Paragraphs;
        private DocumentationElement  m_Documentation;

        /// <summary>
        /// Typed as the interface, so any element kind may own the help section.
        /// </summary>
        private IPXParameterRequestInstanceElement  m_Parent;

        private string m_InternalPath;

        public HelpElement()
        {
            Initialize();
        }

        /// <summary>
        /// A new paragraph collection and handler are created on each call, so paragraphs held
        /// before a reload are dropped. Those dropped paragraphs are not detached from this object
        /// as their parent.
        /// </summary>
        public void  Initialize()
        {
            m_ElementName = "<Unknown>";

            m_Paragraphs = new BaseCollection<HelpParagraphElement>();
            // Keeps the rule that every paragraph in the collection has this element as its
            // parent, whether it is added here, by LoadFrom or by Clone.
            m_Paragraphs.ItemAdded += new EventHandler<CollectionItemEventArgs<HelpParagraphElement>>(Paragraphs_ItemAdded);
            m_Documentation = new DocumentationElement();
            m_Documentation.Parent = this;
            m_Documentation.ElementName = "documentation";
        }

        public PXParameterRequestInstance  Instance
        {
            // Reading this while Parent is null throws NullReferenceException.
            get { return Parent.Instance; }
        }

        public IPXParameterRequestInstanceElement  Parent
        {
            get { return m_Parent; }
            internal set { m_Parent = value; }
        }
        IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Parent
        {
            get { return Parent; }
        }

        internal string  ElementName
        {
            get { return m_ElementName; }
        }

        public IBaseCollection<HelpParagraphElement>  Paragraphs
        {
            get { return m_Paragraphs; }
        }

        public DocumentationElement  Documentation
        {
            get { return m_Documentation; }
        }

        /// <summary>
        /// The new paragraph gets its parent through the ItemAdded handler, not by direct
        /// assignment.
        /// </summary>
        public HelpParagraphElement  AddHelpParagraph()
        {
            HelpParagraphElement  result = new HelpParagraphElement();
            m_Paragraphs.Add(result);
            return result;
        }

        private void Paragraphs_ItemAdded(Object sender, CollectionItemEventArgs<HelpParagraphElement> e)
        {
            e.Data.Parent = this;
        }

        public DocumentationContentElement  AddDocumentationContent()
        {
            DocumentationContentElement  result = new DocumentationContentElement();
            m_Documentation.Add(result);
            return result;
        }

        public string InternalPath
        {
            get { return m_InternalPath; }
            internal set { m_InternalPath = value; }
        }

        /// <summary>
        /// Paragraph children are loaded in document order, so their positions match the indexes
        /// GetElement uses. Children named other than "paragraph" or "documentation" are ignored.
        /// Throws PatternInstanceException when the element type is not "Help".
        /// </summary>
        internal void  LoadFrom(PatternInstanceElement element)
        {
            InternalPath = element.InternalPath;
            if (element == null) { throw new System.ArgumentNullException("element"); }
            if (element.Type != "Help")
            {
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Help"));
            }
            // Clears paragraphs and documentation before loading so nothing from an earlier state
            // remains.
            Initialize();
            m_ElementName = element.Name;

            foreach (PatternInstanceElement childElement in element.Children)
            {
                switch (childElement.Name)
                {
                    case "paragraph":
                        HelpParagraphElement  child_0 = new HelpParagraphElement();
                        child_0.LoadFrom(childElement);
                        Paragraphs.Add(child_0);
                        break;
                    case "documentation":
                        foreach (PatternInstanceElement childContentElement in childElement.Children)
                        {
                            DocumentationContentElement  childContent = new DocumentationContentElement();
                            childContent.LoadFrom(childContentElement);
                            Documentation.Add(childContent);
                        }
                        break;
                }
            }
        }

        internal void  SaveTo(PatternInstanceElement element)
        {
            if (element == null) { throw new System.ArgumentNullException("element"); }
            if (element.Type != "Help")
            {
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Help"));
            }
            // Clears the target so children from an earlier save do not remain.
            element.Initialize();

            if (m_Paragraphs != null)
            {
                // Each paragraph gets its own "paragraph" child in list order.
                foreach (HelpParagraphElement  paragraphElement in Paragraphs)
                {
                    PatternInstanceElement  childElement_0 = element.Children.AddNewElement("paragraph");
                    paragraphElement.SaveTo(childElement_0);
                }
            }
            if (m_Documentation != null)
            {
                // The documentation node is added only when there is content, so the lookup in the
                // loop below never sees a missing child.
                if (m_Documentation.Count > 0)
                {
                    element.Children.AddNewElement("documentation");
                };
                foreach (DocumentationContentElement  documentationContent in Documentation)
                {
                    PatternInstanceElement  element_0 = element.Children["documentation"].Children.AddNewElement("content");
                    documentationContent.SaveTo(element_0);
                }
            }
            // InternalPath is copied from the target after writing.
            InternalPath = element.InternalPath;
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        /// <summary>
        /// Writes an attribute only when it is non-default and non-null.
        /// </summary>
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if ((!isAttDefault) && (attValue != null))
            {
                element.Attributes[attName] = attValue;
            }
        }

        /// <summary>
        /// Paragraphs and documentation contents are deep-copied through their own Clone methods.
        /// The cloned paragraphs are parented to the new element by its ItemAdded handler. Parent,
        /// ElementName and InternalPath are not copied.
        /// </summary>
        public HelpElement  Clone()
        {
            HelpElement  result = new HelpElement();

            foreach (HelpParagraphElement  childParagraph in Paragraphs)
            {
                result.Paragraphs.Add(childParagraph.Clone());
            }
            foreach (DocumentationContentElement  childContent in Documentation)
            {
                result.Documentation.Add(childContent.Clone());
            }
            return result;
        }

        IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Removes segments from the front of the caller's list. For example, with three
        /// paragraphs, a segment parsed as "paragraph" with index 1 hands the rest of the path to
        /// Paragraphs[1]. Index 3 or -1 gives null.
        /// </summary>
        internal object GetElement(List<string> path)
        {
            if (path.Count == 0) { return this; }
            string childName = null;
            int childIndex;
            PXParameterRequestInstance.ParseChildPath(path[0], out childName, out childIndex);
            path.RemoveAt(0);
            switch (childName)
            {
                case "paragraph":
                    if ((Paragraphs != null) && (childIndex >= 0) && (childIndex < Paragraphs.Count))
                    {
                        return Paragraphs[childIndex].GetElement(path);
                    }
                    return null;
                // A path ending here returns the list; otherwise the next segment must parse to
                // "content", or PatternInstanceException is thrown.
                case "documentation":
                    if (path.Count == 0)
                    {
                        return Documentation;
                    }
                    string childName_0 = null;
                    int childIndex_0;
                    PXParameterRequestInstance.ParseChildPath(path[0], out childName_0, out childIndex_0);
                    if (childName_0 != "content")
                    {
                        throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName + "/" + childName_0, GetType()));
                    }
                    path.RemoveAt(0);
                    if ((Documentation != null) && (childIndex_0 >= 0) && (childIndex_0 < Documentation.Count))
                    {
                        return Documentation[childIndex_0].GetElement(path);
                    }
                    return null;
            }
            // First segments other than "paragraph" and "documentation" are rejected.
            throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, GetType()));
        }

        public override string ToString()
        {
            return "Help";
        }
	}   
}
