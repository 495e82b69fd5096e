/*
 * Holds one documentation entry (date, issue, version, user, title and description strings) and
 * moves it to and from a PatternInstanceElement of type "DocumentationContent". Each value is
 * paired with a flag that records whether it still holds its default. LoadFrom takes both the
 * value and the flag from the element's attributes. SaveTo writes back only the values whose flag
 * is cleared. Parent is assigned by the owning collection, and Instance is reached through that
 * parent.
 */
using System;
using System.Collections.Generic;
using Artech.Common.Collections;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Common;

namespace SyriVia.Patterns.PXComposer
{
    /// <summary>
    /// A leaf element: it has no children, so path lookups through GetElement stop here.
    /// </summary>
    public class DocumentationContentElement:IPXComposerInstanceElement
    {
        //Fields.
        protected string m_ElementName;
        /// <summary>
        /// Each value field has a matching m_Is...Default flag, which is true until a setter or
        /// LoadFrom says otherwise. SaveTo skips any attribute whose flag is true, so the flag
        /// decides whether the value is written out.
        /// </summary>
        private string m_DateTime;
        private bool m_IsDateTimeDefault;
        private string m_Issue;
        private bool m_IsIssueDefault;
        private string m_Version;
        private bool m_IsVersionDefault;
        private string m_UserName;
        private bool m_IsUserNameDefault;
        private string m_Title;
        private bool m_IsTitleDefault;
        private string m_Description;
        private bool m_IsDescriptionDefault;
        /// <summary>
        /// Set by DocumentationElement when this entry is added to it, and it points to that
        /// collection's own Parent rather than to the collection.
        /// </summary>
        private IPXComposerInstanceElement m_Parent;
        private string m_InternalPath;

        //Constructors. Empty Constructor.
        public DocumentationContentElement()
        {
            Initialize();
        }

        //Initialization method.
        public void Initialize()
        {
            // Resets every value to an empty string and marks it as default. LoadFrom calls this
            // before it reads, so nothing from an earlier load survives.
            m_ElementName = "<Unknown>";
            m_DateTime = "";
            m_IsDateTimeDefault = true;
            m_Issue = "";
            m_IsIssueDefault = true;
            m_Version = "";
            m_IsVersionDefault = true;
            m_UserName = "";
            m_IsUserNameDefault = true;
            m_Title = "";
            m_IsTitleDefault = true;
            m_Description = "";
            m_IsDescriptionDefault = true;
        }

        //Propperties.
        public PXComposerInstance Instance
        {
            // Walks up through Parent, so it needs Parent to be assigned first, which happens when
            // the entry is added to a DocumentationElement.
            get { return Parent.Instance; }
        }

        public IPXComposerInstanceElement Parent
        {
            get { return m_Parent; }
            internal set { m_Parent = value; }
        }
        /// <summary>
        /// Explicit interface member that returns the same object as the public Parent property.
        /// </summary>
        IPXComposerInstanceElement IPXComposerInstanceElement.Parent
        {
            get { return Parent; }
        }

        internal string ElementName
        {
            get { return m_ElementName; }
        }

        public string DateTime
        {
            get { return m_DateTime; }
            // Every setter clears the matching default flag, even when it assigns the value it
            // already holds, so SaveTo will then write the attribute.
            set
            {
                m_DateTime = value;
                m_IsDateTimeDefault = false;
            }
        }

        public string Issue
        {
            get { return m_Issue; }
            set
            {
                m_Issue = value;
                m_IsIssueDefault = false;
            }
        }

        public string Version
        {
            get { return m_Version; }
            set
            {
                m_Version = value;
                m_IsVersionDefault = false;
            }
        }

        public string UserName
        {
            get { return m_UserName; }
            set
            {
                m_UserName = value;
                m_IsUserNameDefault = false;
            }
        }

        public string Title
        {
            get { return m_Title; }
            set
            {
                m_Title = value;
                m_IsTitleDefault = false;
            }
        }

        public string Description
        {
            get { return m_Description; }
            set
            {
                m_Description = value;
                m_IsDescriptionDefault = false;
            }
        }

        public string InternalPath
        {
            get { return m_InternalPath; }
            internal set { m_InternalPath = value; }
        }

        // Load\Save methods.
        internal void LoadFrom(PatternInstanceElement element)
        {
            InternalPath = element.InternalPath;

            if(element == null) {
                throw new ArgumentNullException("element");
            }
            if(element.Type != "DocumentationContent") {
                throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "DocumentationContent"));
            }

            // Reset first, then every field is overwritten with the element's own values.
            Initialize();

            m_ElementName = element.Name;
            // The value and its default flag come from the element as a pair, so an attribute the
            // element reports as default stays unwritten on the next SaveTo.
            m_DateTime = element.Attributes.GetPropertyValue<string>("dateTime");
                m_IsDateTimeDefault = element.Attributes.IsPropertyDefault("dateTime");
            m_Issue = element.Attributes.GetPropertyValue<string>("issue");
                m_IsIssueDefault = element.Attributes.IsPropertyDefault("issue");
            m_Version = element.Attributes.GetPropertyValue<string>("version");
                m_IsVersionDefault = element.Attributes.IsPropertyDefault("version");
            m_UserName = element.Attributes.GetPropertyValue<string>("userName");
                m_IsUserNameDefault = element.Attributes.IsPropertyDefault("userName");
            m_Title = element.Attributes.GetPropertyValue<string>("title");
                m_IsTitleDefault = element.Attributes.IsPropertyDefault("title");
            m_Description = element.Attributes.GetPropertyValue<string>("description");
                m_IsDescriptionDefault = element.Attributes.IsPropertyDefault("description");

        }

        internal void SaveTo(PatternInstanceElement element)
        {
            if(element == null) {
                throw new ArgumentNullException("element");
            }
            if(element.Type != "DocumentationContent") {
                throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "DocumentationContent"));
            }

            // Clears the target element, so attributes skipped below do not keep older values.
            element.Initialize();

            // Turns on the "PatternInstanceElementIsSerializing" property while attributes are
            // written and resets it once the element is done.
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

            // The order here sets the order of writes. Each call writes only when the value is
            // non-default and non-null.
            SaveAttribute(element, ("dateTime"), DateTime, m_IsDateTimeDefault);
            SaveAttribute(element, "issue", Issue, m_IsIssueDefault);
            SaveAttribute(element, "version", Version, m_IsVersionDefault);
            SaveAttribute(element, "userName", UserName, m_IsUserNameDefault);
            SaveAttribute(element, ("title"), Title, m_IsTitleDefault);
            SaveAttribute(element, "description", Description, m_IsDescriptionDefault);

            // Copied back after saving so this object records where the element now sits.
            this.InternalPath = element.InternalPath;
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            // Example: a Title assigned "Spec" has its flag set to false and is written; a Title
            // left at the default "" from Initialize has its flag still true and is skipped. A
            // null value is skipped in either case.
            if(!isAttDefault && attValue != null) {
                element.Attributes[attName] = attValue;
            }
        }

        //Clone.
        public DocumentationContentElement Clone()
        {
            // Copies the six values only. The copy gets no Parent or InternalPath, and its
            // ElementName is "<Unknown>" until it is loaded or added.
            return new DocumentationContentElement() {
                DateTime = this.DateTime, 
                Issue = this.Issue,
                Version = this.Version,
                UserName = this.UserName,
                Title = this.Title,
                Description = this.Description,
            };
        }

        IPXComposerInstanceElement IPXComposerInstanceElement.Clone()
        {
            return this.Clone();
        }

        internal object GetElement(List<string> path)
        {
            // An empty path means this entry itself. Any other segment throws, because this
            // element has no children.
            if(path.Count == 0) {
                return this;
            }
            string name = path[0];
            throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", name, GetType()));
        }

        // ToString
        public override string ToString()
        {
            return "Documentation Content";
        }
    }
}
