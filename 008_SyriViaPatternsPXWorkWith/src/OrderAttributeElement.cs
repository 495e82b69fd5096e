/*
 * Describes one attribute in a sort order (the attribute, a description and the sort direction,
 * plus documentation) and converts it to and from an OrderAttribute node. The attribute is kept
 * both as an object and as a KBObjectReference. Loading reads only the reference, and the Name
 * getter resolves it against the instance model on first read and caches the result. Instance, and
 * so that resolution, depends on Parent being set by the owning OrderElement, and saving writes
 * the reference instead of the object.
 */
using System;
using System.Collections.Generic;

using Artech.Architecture.Common.Objects;
using Artech.Common.Collections;
using Artech.Common.Properties;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common;
using Artech.Architecture.Common.Services;
using System.ComponentModel;
using Artech.Common.Diagnostics;
using Attribute = Artech.Genexus.Common.Objects.Attribute;

namespace SyriVia.Patterns.PXWorkWith
{
    public class OrderAttributeElement : IPXWorkWithInstanceElement
    {
        #region Private fields

        protected string m_ElementName = "<Unknown>";

        /// <summary>
        /// Name and its reference are kept together: the setter updates both, Initialize clears
        /// both, and LoadFrom fills only the reference, leaving the object to be resolved later.
        /// </summary>
        Attribute m_Name = null;
        KBObjectReference m_NameReference = null;
        bool m_IsNameDefault = true;

        string m_Description = "";
        bool m_IsDescriptionDefault = true;

        /// <summary>
        /// Sorting is ascending until set otherwise; the flag records whether the direction was
        /// chosen explicitly.
        /// </summary>
        bool m_Ascending = true;
        bool m_IsAscendingDefault = true;

        DocumentationElement m_Documentation = null;

        /// <summary>
        /// Owning order element; it is needed for Instance and therefore for resolving Name after a
        /// load.
        /// </summary>
        OrderElement m_Parent = null;

        string m_InternalPath;

        #endregion

        #region Constructor

        public OrderAttributeElement()
        {
            Initialize();
        }

        /// <summary>
        /// Assigning through the Name setter stores the reference and marks the name as explicitly
        /// set.
        /// </summary>
        public OrderAttributeElement(Attribute name)
        {
            Initialize();
            Name = name;
        }

        public void Initialize()
        {
            m_ElementName = "<Unknown>";

            m_Name = null;
            m_NameReference = null;
            m_IsNameDefault = true;

            m_Description = "";
            m_IsDescriptionDefault = true;

            m_Ascending = true;
            m_IsAscendingDefault = true;

            m_Documentation = new DocumentationElement(); 
            m_Documentation.Parent = this; 
            m_Documentation.ElementName = "documentation";
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Reads Instance through the parent's interface view, and throws NullReferenceException
        /// when Parent is not set.
        /// </summary>
        public PXWorkWithInstance Instance { get { return ((IPXWorkWithInstanceElement)this.Parent).Instance; } }

        public OrderElement Parent 
        { 
            get { return this.m_Parent; }
            internal set { this.m_Parent = value; }
        }
        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent { get { return this.Parent; } }

        internal string ElementName { get { return this.m_ElementName; } }

        public Attribute Name
        { 
            get 
            {
                // After LoadFrom only the reference is known, so the first read resolves it
                // against the model and caches the result, and later reads return the cached
                // object. This requires Parent to be set.
                if (this.m_Name == null && this.m_NameReference != null)
                {
                    this.m_Name = (Attribute)this.m_NameReference.GetKBObject(this.Instance.Model);
                }

                return this.m_Name; 
            } 
            set
            {
                this.m_Name = value;
                // A null attribute clears the reference as well, so SaveAttribute skips it even
                // though the name is now marked non-default.
                this.m_NameReference = (this.m_Name != null) ? new KBObjectReference(this.m_Name) : null;
                this.m_IsNameDefault = false;
            }
        }
        /// <summary>
        /// Null-safe shortcut to the attribute's name; reading it triggers the lazy resolution of
        /// Name.
        /// </summary>
        public string NameName { get { return (this.Name != null) ? this.Name.Name : null; } }

        public string Description
        {
            get { return this.m_Description; }
            set
            {
                this.m_Description = value;
                this.m_IsDescriptionDefault = false;
            }
        }

        public bool Ascending
        {
            get { return this.m_Ascending; }
            set
            {
                this.m_Ascending = value;
                this.m_IsAscendingDefault = false;
            }
        }

        public DocumentationElement Documentation { get { return this.m_Documentation; } }

        public DocumentationContentElement AddDocumentationContent()
        {
            DocumentationContentElement result = new DocumentationContentElement();
            m_Documentation.Add(result);
            return result;
        }

        #endregion

        #region Load and save

        public string InternalPath
        {
            get { return this.m_InternalPath; }
            internal set { this.m_InternalPath = value; }
        }

        /// <summary>
        /// Rebuilds this object from a node of type OrderAttribute; any other type throws
        /// PatternInstanceException before the reset.
        /// </summary>
        internal void LoadFrom(PatternInstanceElement element)
        {
            InternalPath = element.InternalPath;

            if (element == null) { throw new ArgumentNullException("element"); }

            if (element.Type != "OrderAttribute")
            {
                throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "OrderAttribute"));
            }

            Initialize();

            this.m_ElementName = element.Name;

            // Only the reference is loaded. Initialize has just set m_Name to null, so the Name
            // getter resolves the reference on demand.
            this.m_NameReference = element.Attributes.GetPropertyValue<KBObjectReference>("nameReference");
            this.m_IsNameDefault = element.Attributes.IsPropertyDefault("nameReference");

            this.m_Description = element.Attributes.GetPropertyValue<string>("description");
            this.m_IsDescriptionDefault = element.Attributes.IsPropertyDefault("description");

            this.m_Ascending = element.Attributes.GetPropertyValue<bool>("ascending");
            this.m_IsAscendingDefault = element.Attributes.IsPropertyDefault("ascending");

            // Only the documentation child is recognized; other children are ignored.
            foreach (PatternInstanceElement child in element.Children)
            {
                switch (child.Name)
                {
                    case "documentation":
                        foreach (PatternInstanceElement grandchild in child.Children)
                        {
                            DocumentationContentElement theContent = new DocumentationContentElement();
                            theContent.LoadFrom(grandchild);
                            Documentation.Add(theContent);
                        }
                        break;
                }
            }
        }

        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null) { throw new ArgumentNullException("element"); }

            if (element.Type != "OrderAttribute")
            {
                throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "OrderAttribute"));
            }

            element.Initialize();
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

            // The node stores the reference, not the attribute object, which is why loading has to
            // resolve it again.
            SaveAttribute(element, "nameReference", this.m_NameReference, this.m_IsNameDefault);
            SaveAttribute(element, "description", this.m_Description, this.m_IsDescriptionDefault);
            SaveAttribute(element, "ascending", this.m_Ascending, this.m_IsAscendingDefault);

            if (m_Documentation != null)
            {
                if (m_Documentation.Count > 0)
                {
                    // Created only when there is content, so the indexer in the loop always finds
                    // it.
                    element.Children.AddNewElement("documentation");
                }
                foreach (DocumentationContentElement item in Documentation)
                {
                    PatternInstanceElement e = element.Children["documentation"].Children.AddNewElement("content");
                    item.SaveTo(e);
                }
            }

            InternalPath = element.InternalPath;

            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        /// <summary>
        /// Skips default settings and null values; the boxed ascending flag is never null.
        /// </summary>
        private void SaveAttribute(PatternInstanceElement element, String attName, Object attValue, bool isAttDefault)
        {
            if (! isAttDefault && attValue != null) { element.Attributes[attName] = attValue; }
        }
        #endregion

        /// <summary>
        /// Copies through the setters and clones the documentation entries. The copy shares the
        /// same attribute object and has no Parent, and reading this.Name may resolve the reference
        /// first.
        /// </summary>
        public OrderAttributeElement Clone()
        {
            OrderAttributeElement result = new OrderAttributeElement();

            result.Name = this.Name;
            result.Description = this.Description;
            result.Ascending = this.Ascending;

            foreach (DocumentationContentElement item in this.Documentation)
            {
                result.Documentation.Add(item.Clone());
            }
            return result;
        }
        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone() { return Clone(); }

        /// <summary>
        /// Gets the child element specified by the specified path.
        /// </summary>
        /// <param name="path">The path for the child element.</param>
        /// <returns>An instance of <see cref="PatternInstanceElement"/> for the child specified by <paramref name="path"/>.</returns>
        internal object GetElement(List<string> path)
        {
            // Consumes the caller's path list one segment per level; an empty path means this
            // element.
            if (path.Count == 0) { return this; }

            string child;
            int index;
            PXWorkWithInstance.ParseChildPath(path[0], out child, out index);
            path.RemoveAt(0);

            // Every branch returns or throws, so no return follows the switch; documentation is
            // the only valid child here.
            switch (child)
            {
                case "documentation":
                    if (path.Count == 0) { return this.Documentation; }
                    string grandchild;
                    int grandchildIndex;
                    PXWorkWithInstance.ParseChildPath(path[0], out grandchild, out grandchildIndex);
                    if (grandchild != "content")
                    {
                        throw new PatternInstanceException(String.Format("Child '{0}/{1}' not found in '{2}'.", child, grandchild, this.GetType()));
                    }
                    path.RemoveAt(0);
                    // For example, with one content entry a content index of 0 resolves from that
                    // entry and an index of 1 returns null.
                    if (this.Documentation != null && grandchildIndex >= 0 && grandchildIndex < this.Documentation.Count)
                    {
                        return this.Documentation[grandchildIndex].GetElement(path);
                    }
                    else
                    {
                        return null;
                    }

                default:
                    throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", child, this.GetType()));
            }
        }

        #region System.Object overrides

        public override string ToString()
        {
            // Shows the attribute name; when Name is null, String.Format renders the null argument
            // as an empty string.
            return String.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}", NameName);
        }
        #endregion
    }
}
