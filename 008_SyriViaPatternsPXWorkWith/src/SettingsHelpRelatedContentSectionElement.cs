using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using Artech.Common.Properties;
using Artech.Patterns.WorkWithDevices;
using Artech.Common.Collections;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Architecture.Common.Objects;
using SyriVia.Patterns.PXTools;

namespace SyriVia.Patterns.PXWorkWith
{
    /// <summary>
    /// Defines the related content section in Help.
    /// </summary>
    public class SettingsHelpRelatedContentSectionElement : IPXWorkWithSettingsElement
    {
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="SettingsHelpRelatedContentSectionElement"/> class.
        /// </summary>
		public SettingsHelpRelatedContentSectionElement()
		{
            // Create the collections
            Initialize();
		}

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public void Initialize()
        {
            // Placeholder name that ToString shows until LoadFrom copies the stored element's
            // name. Clone never replaces it, so a cloned section keeps this placeholder.
            m_ElementName = "<Unknown>";

            // Both flags start as default, so a fresh section saved without changes writes neither
            // Scrollable nor IncludeInMainContent, and the stored element's own defaults apply.
            m_Scrollable = true;
            m_IsScrollableDefault = true;

            m_IncludeInMainContent = true;
            m_IsIncludeInMainContentDefault = true;

            // Create the collections
            m_Contents = new BaseCollection<SettingsHelpContentElement>();
            // Hooking ItemAdded here means every content added through any path (AddHelpContent,
            // LoadFrom, Clone) gets this section as its Parent. Because Initialize builds a new
            // collection each time, calling it again drops all existing contents.
            m_Contents.ItemAdded += new EventHandler<CollectionItemEventArgs<SettingsHelpContentElement>>(Contents_ItemAdded);
        }
        #endregion

        #region Parents
        /// <summary>
        /// Gets the Settings object.
        /// </summary>
        public PXWorkWithSettings Settings
        {
            // Requires Parent to be set. With a null Parent the interface cast yields null and
            // reading Settings throws NullReferenceException.
            [DebuggerStepThrough]
            get { return ((IPXWorkWithSettingsElement)this.Parent).Settings; }
        }

        private SettingsHelpSectionsElement m_Parent;

        /// <summary>
        /// Gets or sets the Parent element.
        /// </summary>
        public SettingsHelpSectionsElement Parent
        {
            [DebuggerStepThrough]
            get { return this.m_Parent; }

            // Only code in this assembly attaches a section to its owner; a section created with
            // new has no parent until then.
            [DebuggerStepThrough]
            internal set { this.m_Parent = value; }
        }

        /// <summary>
        /// Gets the parent in the hierarchy.
        /// </summary>
        /// <value>The parent in the hierarchy.</value>
        IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Parent
        {
            get { return this.Parent; }
        }
        #endregion

        #region Children

        protected string m_ElementName;

        /// <summary>
        /// Gets the name of the element.
        /// </summary>
        internal string ElementName
        {
            [DebuggerStepThrough]
            get { return m_ElementName; }
        }

        private bool m_Scrollable;
        private bool m_IsScrollableDefault;

        /// <summary>
        /// Gets or sets whether this section is scrollable.
        /// </summary>
        public bool Scrollable
        {
            [DebuggerStepThrough]
            get { return m_Scrollable; }

            [DebuggerStepThrough]
            set
            {
                m_Scrollable = value;
                // Any assignment marks the value as user-set, even one equal to the default, so
                // SaveTo will write it explicitly from then on.
                m_IsScrollableDefault = false;
            }
        }

        private bool m_IncludeInMainContent;
        private bool m_IsIncludeInMainContentDefault;

        /// <summary>
        /// Gets or sets whether to include this section in the main content.
        /// </summary>
        public bool IncludeInMainContent
        {
            [DebuggerStepThrough]
            get { return m_IncludeInMainContent; }

            [DebuggerStepThrough]
            set
            {
                m_IncludeInMainContent = value;
                // Same rule as Scrollable: assigning always clears the default flag, so the value
                // is written on save.
                m_IsIncludeInMainContentDefault = false;
            }
        }

        private BaseCollection<SettingsHelpContentElement> m_Contents;

        /// <summary>
        /// Gets the contents pf the section.
        /// </summary>
        public IBaseCollection<SettingsHelpContentElement> Contents
        {
            [DebuggerStepThrough]
            get { return m_Contents; }
        }

        /// <summary>
        /// Adds a new content part.
        /// </summary>
        public SettingsHelpContentElement AddHelpContent()
        {
            SettingsHelpContentElement newContent = new SettingsHelpContentElement();
            // The new content's Parent is assigned by the ItemAdded handler, not here. It is
            // appended last, so its index in GetElement paths equals the previous Count.
            m_Contents.Add(newContent);
            return newContent;
        }

        /// <summary>
        /// Handles the ItemAdded event of the Contents control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Artech.Common.Collections.CollectionItemEventArgs&lt;SyriVia.Patterns.PXWorkWith.SettingsHelpContentElement&gt;"/> instance containing the event data.</param>
        private void Contents_ItemAdded(object sender, CollectionItemEventArgs<SettingsHelpContentElement> e)
        {
            // Single place where content elements get their parent link. It runs for every
            // addition to this collection, including those made by LoadFrom and Clone.
            e.Data.Parent = this;
        }
        #endregion

        #region InternalPath
        private string m_InternalPath;

        /// <summary>
        /// Gets the InternalPath of the element.
        /// </summary>
        public string InternalPath
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.m_InternalPath; }

            [System.Diagnostics.DebuggerStepThrough]
            internal set { this.m_InternalPath = value; }
        }
        #endregion

        #region Serialization

        /// <summary>
        /// Loads the object from a <see cref="PatternInstanceElement"/>.
        /// </summary>
        /// <param name="element">The pattern instance element.</param>
        internal void LoadFrom(PatternInstanceElement element)
        {
            InternalPath = element.InternalPath;
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            // Only this exact type string is accepted. A mismatch throws before Initialize runs,
            // so the object keeps its previous values.
            if (element.Type != "HelpRelatedContentSection")
            {
                throw new PatternInstanceException(
                    string.Format(CultureInfo.CurrentCulture,
                        "Objects of class '{0}' can only be loaded from elements of type '{1}'",
                            this.GetType().FullName,
                            "HelpRelatedContentSection"));
            }

            // Initialize all the attributes and collections
            Initialize();

            // Name
            m_ElementName = element.Name;
            
            // Attributes
            m_Scrollable = element.Attributes.GetPropertyValue<bool>("Scrollable");
            // The default flag is read along with the value, so a property that was default in
            // storage stays unwritten on the next SaveTo.
            m_IsScrollableDefault = element.Attributes.IsPropertyDefault("Scrollable");
            
            m_IncludeInMainContent = element.Attributes.GetPropertyValue<bool>("IncludeInMainContent");
            m_IsIncludeInMainContentDefault = element.Attributes.IsPropertyDefault("IncludeInMainContent");
            
            // Load the content
            foreach (PatternInstanceElement child in element.Children)
            {
                // Children with any other name are skipped silently.
                switch (child.Name)
                {
                    case "Content":
                        SettingsHelpContentElement newContent = new SettingsHelpContentElement();
                        newContent.LoadFrom(child);
                        // Adding through Contents raises ItemAdded, which sets the new content's
                        // Parent.
                        Contents.Add(newContent);
                        break;
                }
            }
        }

        /// <summary>
        /// Saves the configuration to the <see cref="PatternInstanceElement"/> object.
        /// </summary>
        /// <param name="element">The <see cref="PatternInstanceElement"/> object to which to save the configuration.</param>
        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            // Same type rule as LoadFrom; the target is not touched when the type does not match.
            if (element.Type != "HelpRelatedContentSection")
            {
                throw new PatternInstanceException(
                    string.Format(CultureInfo.CurrentCulture,
                        "Objects of class '{0}' can only be saved to elements of type '{1}'",
                            this.GetType().FullName,
                            "HelpRelatedContentSection"));
            }

            // Initialize the element
            element.Initialize();

            // This flag is raised on the element for the duration of the writes below and reset
            // once they are done.
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

            // Values still at their default are not written. Since element.Initialize cleared the
            // target, they read back as the stored default.
            SaveAttribute(element, "Scrollable", m_Scrollable, m_IsScrollableDefault);

            SaveAttribute(element, "IncludeInMainContent", m_IncludeInMainContent, m_IsIncludeInMainContentDefault);

            // Create child elements for the contents
            if (m_Contents != null)
            {
                foreach (SettingsHelpContentElement child in this.Contents)
                {
                    // One "Content" child per item, in collection order. LoadFrom reads them back
                    // in the same order, so indices used in GetElement paths match across a save
                    // and load.
                    PatternInstanceElement childElement = element.Children.AddNewElement("Content");
                    child.SaveTo(childElement);
                }
            }
            
            // The path is taken from the element just written, after its children exist.
            InternalPath = element.InternalPath;

            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        /// <summary>
        /// Saves the attribute to the given element.
        /// </summary>
        /// <param name="element">The element where to store the attribute.</param>
        /// <param name="attName">Name of the attribute.</param>
        /// <param name="attValue">The attribute value.</param>
        /// <param name="isAttDefault">Indicates whether the value of the parameter contains the default value..</param>
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            // Null values are skipped as well as defaults, so a property set to null is never
            // stored and reloads with the stored default.
            if (!isAttDefault && attValue != null)
            {
                element.Attributes[attName] = attValue;
            }
        }
        #endregion

        #region Clone
        /// <summary>
        /// Clones the element handled by this object.
        /// </summary>
        public SettingsHelpRelatedContentSectionElement Clone()
        {
            // The copy is detached: it has no Parent and keeps the placeholder name until it is
            // attached or loaded.
            SettingsHelpRelatedContentSectionElement c = new SettingsHelpRelatedContentSectionElement();

            // Assigning through the properties marks both values as set, so the clone saves them
            // explicitly even where the source still held defaults.
            c.Scrollable = Scrollable;
            c.IncludeInMainContent = IncludeInMainContent;
            
            // Inner elements
            foreach (SettingsHelpContentElement p in Contents)
            {
                // Each content is cloned in turn and gets the new section as Parent through
                // ItemAdded. The order is kept, so indices match the source.
                c.Contents.Add(p.Clone());
            }

            return c;
        }

        /// <summary>
        /// Clones the element handled by this object.
        /// </summary>
        /// <returns></returns>
        IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Clone()
        {
            return Clone();
        }
        #endregion

        #region GetElement
        /// <summary>
        /// Gets the element referred to by the path.
        /// </summary>
        /// <param name="path">The internal path to the element.</param>
        internal object GetElement(List<string> path)
        {
            // An empty path means the path ends at this section.
            if (path.Count == 0)
            {
                return this;
            }

            // The first path segment is split into a child name and an index, then removed. The
            // caller's list is consumed as the lookup descends.
            string childName;
            int index;

            // Get the first parameter of the list and parse it
            PXWorkWithSettings.ParseChildPath(path[0], out childName, out index);

            // Remove the first element from the list
            path.RemoveAt(0);

            // Switch the case of the children element name
            switch (childName)
            {
                case "Content":
                    // An index outside the collection yields null rather than an exception; only
                    // an unknown child name throws.
                    if (Contents != null && index >= 0 && index < Contents.Count)
                    {
                        // The remaining segments are resolved by the content element itself.
                        return Contents[index].GetElement(path);
                    }
                    else
                    {
                        return null;
                    }
                default:
                    throw new PatternInstanceException(string.Format(CultureInfo.CurrentCulture, "Child '{0}' not found in '{1}'.", childName, GetType()));
            }
        }
        #endregion

        #region ToString
        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            // Shows ElementName, which stays "<Unknown>" until LoadFrom has run.
            return string.Format(CultureInfo.CurrentCulture, "{0}", ElementName);
        }
        #endregion
    }
}
