/*
 * Holds the settings of one Filter node of a work-with pattern instance and moves them to and from
 * a PatternInstanceElement tree. LoadFrom resets the object with Initialize, reads the
 * rowColumnsDependant attribute together with whether it was left at its default, and rebuilds the
 * optional search and advancedSearch children, the conditions and the documentation contents.
 * SaveTo writes them back the other way and stores only attributes that were explicitly set. Child
 * objects get their Parent pointed at this element, and that chain of parents is how Instance is
 * reached. GetElement walks a list of path segments down to a nested child, and Clone builds a
 * detached copy.
 */
using System;
using System.Collections.Generic;

using Artech.Architecture.Common;
using Artech.Architecture.Common.Descriptors;
using Artech.Architecture.Common.Objects;
using Artech.Common.Collections;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Parts;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns;
using Artech.Common.Properties;
using Artech.Common;

namespace SyriVia.Patterns.PXWorkWith
{
    public class FilterElement : IPXWorkWithInstanceElement
    {
        /// <summary>
        /// String values the rowColumnsDependant setting can take; Default matches the value that
        /// the field initializer and Initialize assign.
        /// </summary>
        public static class RowColumnsDependantValue
        {
            public const string Default = "<default>";

            public const string True = "True";
            public const string False = "False";
        }

        #region Private fields

        /// <summary>
        /// Name of the node this element was loaded from; it stays at the placeholder until
        /// LoadFrom copies element.Name.
        /// </summary>
        protected string m_ElementName = "<Unknown>";

        /// <summary>
        /// Each setting pairs a value with an Is...Default flag. The flag stays true until the
        /// value is assigned through the property or loaded as non-default, and SaveTo writes the
        /// attribute only when the flag is false.
        /// </summary>
        string m_RowColumnsDependant = "<default>";
        bool m_IsRowColumnsDependantDefault = true;

        /// <summary>
        /// Search and advanced search are optional: null means the child node is absent, and SaveTo
        /// then emits nothing for it.
        /// </summary>
        FilterSearchElement m_Search = null;
        FilterAdvancedSearchElement m_AdvancedSearch = null;

        ConditionsElement m_Conditions = null;

        DocumentationElement m_Documentation = null;

        /// <summary>
        /// Owning element, set by whoever attaches this filter; Instance is read through it, so it
        /// must be set before Instance is used.
        /// </summary>
        IPXWorkWithInstanceElement m_Parent = null;

        string m_InternalPath;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="FilterElement"/> class.
        /// </summary>
        public FilterElement()
        {
            Initialize();
        }

        /// <summary>
        /// Initializes the element.
        /// </summary>
        public void Initialize()
        {
            // Resets every field so that LoadFrom can reuse an existing object. Conditions and
            // documentation are always recreated here, so neither is null after construction,
            // while the search children go back to absent.
            m_ElementName = "<Unknown>";

            m_RowColumnsDependant = "<default>";
            m_IsRowColumnsDependantDefault = true;

            m_Search = null;
            m_AdvancedSearch = null;

            m_Conditions = new ConditionsElement();
            // Linking back to this element lets the child reach the pattern instance through its
            // own parent chain.
            m_Conditions.Parent = this;

            m_Documentation = new DocumentationElement();
            m_Documentation.Parent = this;
            m_Documentation.ElementName = "documentation";
        }

        #region Public properties

        /// <summary>
        /// Delegates up the parent chain, so on an element with no Parent this throws
        /// NullReferenceException.
        /// </summary>
        public PXWorkWithInstance Instance { get { return this.Parent.Instance; } }

        public IPXWorkWithInstanceElement Parent 
        { 
            get { return this.m_Parent; }
            internal set { this.m_Parent = value; }
        }
        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent { get { return this.Parent; } }

        internal string ElementName { get { return this.m_ElementName; } }

        public string RowColumnsDependant
        {
            get { return this.m_RowColumnsDependant; }
            // Any assignment, even of the default text, marks the value as explicitly set, so
            // SaveTo will write it.
            set
            {
                this.m_RowColumnsDependant = value;
                this.m_IsRowColumnsDependantDefault = false;
            }
        }

        public FilterSearchElement Search
        {
            get { return this.m_Search; }
            // The setter dereferences the new value to set its Parent, so it expects a non-null
            // element; only Initialize sets the field back to null.
            set
            {
                this.m_Search = value;
                this.m_Search.Parent = this;
            }
        }

        public FilterAdvancedSearchElement AdvancedSearch
        {
            get { return this.m_AdvancedSearch; }
            set
            {
                this.m_AdvancedSearch = value;
                this.m_AdvancedSearch.Parent = this;
            }
        }
        
        public ConditionsElement Conditions
        {
            get { return this.m_Conditions; }
            set
            {
                // Null is rejected so that Conditions stays non-null, which SaveTo and Clone rely
                // on.
                if (value == null) { throw new ArgumentNullException("value"); }

                this.m_Conditions = value;
                this.m_Conditions.Parent = this;
            }
        }

        public DocumentationElement Documentation { get { return this.m_Documentation; } }

        /// <summary>
        /// Creates an empty content entry, appends it to the documentation list and returns it for
        /// the caller to fill in.
        /// </summary>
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
        /// Rebuilds this object from a node of type Filter and throws PatternInstanceException for
        /// any other type.
        /// </summary>
        internal void LoadFrom(PatternInstanceElement element)
        {
            InternalPath = element.InternalPath;

            if (element == null) { throw new ArgumentNullException("element"); }

            if (element.Type != "Filter")
            {
                throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Filter"));
            }

            // The reset happens only after the type check, so a node of the wrong type leaves the
            // current settings unchanged.
            Initialize();

            this.m_ElementName = element.Name;

            // Both the value and its default state are read, so a value that was never set in the
            // node stays unwritten on the next save.
            this.m_RowColumnsDependant = element.Attributes.GetPropertyValue<String>("rowColumnsDependant");
            this.m_IsRowColumnsDependantDefault = element.Attributes.IsPropertyDefault("rowColumnsDependant");

            // Children are matched by name, and names other than the four below are ignored.
            // Assigning through the properties attaches each loaded child to this element.
            foreach (PatternInstanceElement child in element.Children)
            {
                switch (child.Name)
                {
                    case "search":
                        FilterSearchElement search = new FilterSearchElement();
                        search.LoadFrom(child);
                        this.Search = search;
                        break;
                    case "advancedSearch":
                        FilterAdvancedSearchElement advancedSearch = new FilterAdvancedSearchElement();
                        advancedSearch.LoadFrom(child);
                        this.AdvancedSearch = advancedSearch;
                        break;
                    case "conditions":
                        ConditionsElement conditions = new ConditionsElement();
                        conditions.LoadFrom(child);
                        this.Conditions = conditions;
                        break;
                    case "documentation":
                        // Each grandchild of the documentation node becomes one content entry,
                        // appended in node order.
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

        /// <summary>
        /// Writes this object into a node of type Filter after clearing that node with Initialize,
        /// so any earlier content of the node is replaced.
        /// </summary>
        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null) { throw new ArgumentNullException("element"); }

            if (element.Type != "Filter")
            {
                throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Filter"));
            }

            element.Initialize();
            // The serializing marker is set silently for the duration of the write and reset
            // silently at the end.
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

            SaveAttribute(element, "rowColumnsDependant", this.m_RowColumnsDependant, this.m_IsRowColumnsDependantDefault);

            if (m_Search != null)
            {
                PatternInstanceElement childElement = element.Children.AddNewElement("search");
                m_Search.SaveTo(childElement);
            }
            if (m_AdvancedSearch != null)
            {
                PatternInstanceElement childElement = element.Children.AddNewElement("advancedSearch");
                m_AdvancedSearch.SaveTo(childElement);
            }

            if (m_Conditions != null)
            {
                // Unlike search and advancedSearch, the conditions node is looked up by name among
                // the existing children instead of being added.
                PatternInstanceElement childElement = element.Children["conditions"];
                m_Conditions.SaveTo(childElement);
            }

            if (m_Documentation != null)
            {
                // The documentation node is created only when there is content. The loop below
                // runs only in that case, so the indexer always finds the node just added.
                if (m_Documentation.Count > 0)
                {
                    element.Children.AddNewElement("documentation");
                }
                foreach (DocumentationContentElement item in Documentation)
                {
                    PatternInstanceElement e = element.Children["documentation"].Children.AddNewElement("content");
                    item.SaveTo(e);
                }
            }

            // InternalPath is taken from the node after writing, so it reflects where this element
            // was saved.
            InternalPath = element.InternalPath;

            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        /// <summary>
        /// The value and its default flag decide together: default settings and null values are
        /// skipped, and everything else is written.
        /// </summary>
        private void SaveAttribute(PatternInstanceElement element, String attName, Object attValue, bool isAttDefault)
        {
            if (!isAttDefault && attValue != null) { element.Attributes[attName] = attValue; }
        }
        #endregion

        /// <summary>
        /// Builds a new element with deep copies of the search children, the conditions and the
        /// documentation. The copy has no Parent and no InternalPath until it is attached and
        /// saved.
        /// </summary>
        public FilterElement Clone()
        {
            FilterElement result = new FilterElement();

            result.RowColumnsDependant = this.RowColumnsDependant;

            if (this.Search != null)
            {
                result.Search = this.Search.Clone();
            }
            if (this.AdvancedSearch != null)
            {
                result.AdvancedSearch = this.AdvancedSearch.Clone();
            }
            
            // Conditions is never null on a constructed element, so no check is made here.
            result.Conditions = this.Conditions.Clone();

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
            // The path list is consumed: each level removes its own first segment and passes the
            // rest down, so the caller's list gets shorter. An empty path means this element
            // itself.
            if (path.Count == 0) { return this; }

            string child;
            int index;
            // ParseChildPath splits the segment into a child name and an index; here the index is
            // used only for documentation content.
            PXWorkWithInstance.ParseChildPath(path[0], out child, out index);
            path.RemoveAt(0);

            switch (child)
            {
                case "search":
                    if (this.Search != null) { return this.Search.GetElement(path); }
                    // A missing optional child falls through to the final return null instead of
                    // throwing.
                    break;
                case "advancedSearch":
                    if (this.AdvancedSearch != null) { return this.AdvancedSearch.GetElement(path); }
                    break;
                case "conditions":
                    if (this.Conditions != null) { return this.Conditions.GetElement(path); }
                    break;
                case "documentation":
                    // For example, if the next segment parses as content with index 1 and there
                    // are three content entries, the second entry receives the rest of the path;
                    // an index of 3 or more returns null.
                    if (path.Count == 0) { return this.Documentation; }
                    string grandchild;
                    int grandchildIndex;
                    PXWorkWithInstance.ParseChildPath(path[0], out grandchild, out grandchildIndex);
                    if (grandchild != "content")
                    {
                        throw new PatternInstanceException(String.Format("Child '{0}/{1}' not found in '{2}'.", child, grandchild, this.GetType()));
                    }
                    path.RemoveAt(0);
                    if (this.Documentation != null && grandchildIndex >= 0 && grandchildIndex < this.Documentation.Count)
                    {
                        return this.Documentation[grandchildIndex].GetElement(path);
                    }
                    else
                    {
                        return null;
                    }

                // Any other child name raises an error instead of returning null.
                default:
                    throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", child, this.GetType()));
            }
            return null;
        }

        #region System.Object overrides

        public override string ToString()
        {
            return "Filter";
        }
        #endregion
    }
}
