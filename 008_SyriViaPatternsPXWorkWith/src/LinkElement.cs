/*
 * Holds the settings of one "Link" pattern instance element: a target web panel, a target frame, a
 * condition, previous code, a security-check flag and an auto-link flag, plus a parameters child
 * and documentation content. Each scalar setting has a paired default flag that its setter clears,
 * and SaveTo writes only settings whose flag is cleared and whose value is non-null. LoadFrom
 * fills the fields back from an element of type "Link". The web panel object and its name are
 * resolved lazily from a stored reference, through the model reached by walking up the Parent
 * chain to the instance. GetElement follows a list of child path segments down to the parameters
 * or documentation content.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Artech.Udm.Framework;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Descriptors;
using Artech.Packages.Patterns.Objects;
using Artech.Architecture.Common;
using System.Globalization;
using Artech.Common.Helpers;
using Artech.Common;
using Artech.Common.Framework;
using Artech.Packages.Patterns;
using Artech.Common.Collections;
using Artech.Common.Properties;

namespace SyriVia.Patterns.PXWorkWith
{
    public class LinkElement : IPXWorkWithInstanceElement
    {
        /// <summary>
        /// Reset to "&lt;Unknown&gt;" by Initialize and replaced only by LoadFrom, which copies the
        /// source element's name.
        /// </summary>
        protected string m_ElementName;

        /// <summary>
        /// Cached web panel object; it can be null while m_WebpanelReference is set, and the
        /// Webpanel getter then fills it on first read.
        /// </summary>
        private KBObject m_Webpanel;
        /// <summary>
        /// The only web panel value that SaveTo writes out; the object and name fields above and
        /// below are caches derived from it.
        /// </summary>
        private KBObjectReference m_WebpanelReference;
        private string m_WebpanelName;
        private bool m_IsWebpanelDefault;

        private string m_Target;
        private bool m_IsTargetDefault;

        private string m_Condition;
        private bool m_IsConditionDefault;

        private string m_PreviousCode;
        private bool m_IsPreviousCodeDefault;

        private bool m_CheckSecurity;
        private bool m_IsCheckSecurityDefault;

        private bool m_IsAutoLink;
        private bool m_IsIsAutoLinkDefault;

        private ParametersElement m_Parameters;
        private DocumentationElement m_Documentation;

        /// <summary>
        /// Must be set before Webpanel or WebpanelName need to resolve the reference, because
        /// Instance reads Parent.Instance.
        /// </summary>
        private IPXWorkWithInstanceElement m_Parent;

        private string m_InternalPath;

        public LinkElement()
        {
            // Gives a new link its default settings, with the target set to Self and every default
            // flag set to true.
            this.Initialize();
        }

        /// <summary>
        /// Also called from LoadFrom, so reloading replaces the parameters and documentation with
        /// fresh empty elements and discards earlier children.
        /// </summary>
        public void Initialize()
        {
            this.m_ElementName = "<Unknown>";

            this.m_Webpanel = null;
            this.m_WebpanelReference = null;
            this.m_WebpanelName = null;
            this.m_IsWebpanelDefault = true;

            this.m_Target = TargetValue.Self;
            this.m_IsTargetDefault = true;

            this.m_Condition = "";
            this.m_IsConditionDefault = true;

            this.m_PreviousCode = "";
            this.m_IsPreviousCodeDefault = true;

            this.m_CheckSecurity = true;
            this.m_IsCheckSecurityDefault = true;

            this.m_IsAutoLink = false;
            this.m_IsIsAutoLinkDefault = true;

            this.m_Parameters = new ParametersElement();
            this.m_Parameters.Parent = this;

            this.m_Documentation = new DocumentationElement();
            this.m_Documentation.Parent = this;
            this.m_Documentation.ElementName = "documentation";
        }

        public PXWorkWithInstance Instance
        {
            // Walks up one level per element until an element that knows the instance answers; a
            // null Parent here throws NullReferenceException.
            get { return this.Parent.Instance; }
        }

        public IPXWorkWithInstanceElement Parent
        {
            get { return this.m_Parent; }
            internal set { this.m_Parent = value; }
        }

        /// <summary>
        /// The interface exposes only the getter; the internal setter stays on the class property.
        /// </summary>
        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
        {
            get { return this.Parent; }
        }

        internal string ElementName
        {
            get { return this.m_ElementName; }
        }

        public KBObject Webpanel
        {
            get
            {
                // Resolve the reference as-needed
                if ((this.m_Webpanel == null) && (this.m_WebpanelReference != null))
                {
                    this.m_Webpanel = this.m_WebpanelReference.GetKBObject(this.Instance.Model);
                }

                return this.m_Webpanel;
            }
            set
            {
                this.m_Webpanel = value;
                // Storing a reference alongside the object lets SaveTo persist the panel and lets
                // a later reload resolve it again.
                this.m_WebpanelReference = (value == null) ? (null) : (new KBObjectReference(value));
                this.m_WebpanelName = value == null ? null : value.Name;
                this.m_IsWebpanelDefault = false;
            }
        }

        public string WebpanelName
        {
            get
            {
                // The name is cached on first read; when the panel came through the setter the
                // name is already filled in, so no model lookup is made.
                if ((this.m_WebpanelName == null) && (this.m_WebpanelReference != null))
                {
                    this.m_WebpanelName = this.m_WebpanelReference.GetName(this.Instance.Model);
                }

                return this.m_WebpanelName;
            }
        }

        public string Target
        {
            get { return this.m_Target; }
            set
            {
                this.m_Target = value;
                this.m_IsTargetDefault = false;
            }
        }

        public string Condition
        {
            get { return this.m_Condition; }
            set
            {
                this.m_Condition = value;
                this.m_IsConditionDefault = false;
            }
        }

        public string PreviousCode
        {
            get { return this.m_PreviousCode; }
            set
            {
                this.m_PreviousCode = value;
                this.m_IsPreviousCodeDefault = false;
            }
        }

        public bool CheckSecurity
        {
            get { return this.m_CheckSecurity; }
            set
            {
                this.m_CheckSecurity = value;
                this.m_IsCheckSecurityDefault = false;
            }
        }

        public bool IsAutoLink
        {
            get { return this.m_IsAutoLink; }
            set
            {
                this.m_IsAutoLink = value;
                this.m_IsIsAutoLinkDefault = false;
            }
        }

        public ParametersElement Parameters
        {
            get { return this.m_Parameters; }
            set
            {
                // Rejects null so SaveTo, Clone and GetElement can use the parameters without a
                // null check, and re-parents the new value to this link.
                if (value == null) { throw new ArgumentNullException("value"); }
                this.m_Parameters = value;
                this.m_Parameters.Parent = this;
            }
        }

        public DocumentationElement Documentation
        {
            get { return this.m_Documentation; }
        }

        public DocumentationContentElement AddDocumentationContent()
        {
            // The caller fills in the returned content element after it has already been added to
            // the documentation list.
            DocumentationContentElement elem = new DocumentationContentElement();

            this.m_Documentation.Add(elem);

            return elem;
        }

        public string InternalPath
        {
            get { return this.m_InternalPath; }
            internal set { this.m_InternalPath = value; }
        }

        internal void LoadFrom(PatternInstanceElement element)
        {
            // InternalPath is copied before the type check, so it is updated even when the type
            // check then throws.
            if (element == null) { throw new ArgumentNullException("element"); }

            this.InternalPath = element.InternalPath;

            if (element.Type != "Link")
            {
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "Link"));
            }

            // Initialize runs after the type check, so an element of the wrong type leaves the
            // current settings untouched; it also clears the cached web panel object and name,
            // letting the getters resolve them from the newly loaded reference.
            this.Initialize();

            this.m_ElementName = element.Name;

            // Check for provided values in the attributes
            this.m_WebpanelReference = element.Attributes.GetPropertyValue<KBObjectReference>("webpanelReference");
            this.m_IsWebpanelDefault = element.Attributes.IsPropertyDefault("webpanel");

            this.m_Target = element.Attributes.GetPropertyValue<string>("target");
            this.m_IsTargetDefault = element.Attributes.IsPropertyDefault("target");

            this.m_Condition = element.Attributes.GetPropertyValue<string>("condition");
            this.m_IsConditionDefault = element.Attributes.IsPropertyDefault("condition");

            this.m_PreviousCode = element.Attributes.GetPropertyValue<string>("previousCode");
            this.m_IsPreviousCodeDefault = element.Attributes.IsPropertyDefault("previousCode");

            this.m_CheckSecurity = element.Attributes.GetPropertyValue<bool>("checkSecurity");
            this.m_IsCheckSecurityDefault = element.Attributes.IsPropertyDefault("checkSecurity");

            this.m_IsAutoLink = element.Attributes.GetPropertyValue<bool>("isAutoLink");
            this.m_IsIsAutoLinkDefault = element.Attributes.IsPropertyDefault("isAutoLink");

            foreach (PatternInstanceElement child in element.Children)
            {
                switch (child.Name)
                {
                    // Check for presence of the "parameters" element
                    case "parameters":
                        ParametersElement parameters = new ParametersElement();
                        parameters.LoadFrom(child);
                        this.Parameters = parameters;
                        break;

                    // Check for presence of the "documentation" element
                    case "documentation":
                        // Every child of "documentation" is loaded as a content element, whatever
                        // its name.
                        foreach (PatternInstanceElement docChild in child.Children)
                        {
                            DocumentationContentElement elem = new DocumentationContentElement();
                            elem.LoadFrom(docChild);

                            this.Documentation.Add(elem);
                        }

                        break;
                }
            }
        }

        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null) { throw new ArgumentNullException("element"); }

            if (element.Type != "Link")
            {
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "Link"));
            }

            // The target element is cleared first, so attributes skipped below as default or null
            // do not keep older values.
            element.Initialize();

            // The serializing marker is set silently and removed at the end, bracketing every
            // attribute and child write made below.
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

            // Only the reference is written for the web panel; the cached object and name are
            // rebuilt from it on load.
            this.SaveAttribute(element, "webpanelReference", this.m_WebpanelReference, this.m_IsWebpanelDefault);
            this.SaveAttribute(element, "target", this.m_Target, this.m_IsTargetDefault);
            this.SaveAttribute(element, "condition", this.m_Condition, this.m_IsConditionDefault);
            this.SaveAttribute(element, "previousCode", this.m_PreviousCode, this.m_IsPreviousCodeDefault);
            this.SaveAttribute(element, "checkSecurity", this.m_CheckSecurity, this.m_IsCheckSecurityDefault);
            this.SaveAttribute(element, "isAutoLink", this.m_IsAutoLink, this.m_IsIsAutoLinkDefault);

            if (this.m_Parameters != null)
            {
                PatternInstanceElement child = element.Children["parameters"];
                this.m_Parameters.SaveTo(child);
            }

            if (this.m_Documentation != null)
            {
                // The documentation child is created only when there is content; with zero items
                // the loop below does not run, so the indexer lookup is never reached.
                if (this.m_Documentation.Count > 0)
                {
                    element.Children.AddNewElement("documentation");
                }

                foreach (DocumentationContentElement docElem in this.Documentation)
                {
                    // Each content item becomes a new "content" child of the "documentation" node,
                    // in list order, matching what LoadFrom and GetElement read back by index.
                    PatternInstanceElement child = element.Children["documentation"].Children.AddNewElement("content");
                    docElem.SaveTo(child);
                }
            }

            this.InternalPath = element.InternalPath;
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            // A value is written only if it was explicitly set and is non-null; for example,
            // setting Webpanel to null clears the flag but writes nothing, so a reload sees the
            // attribute as absent.
            if (isAttDefault == false && attValue != null)
            {
                element.Attributes[attName] = attValue;
            }
        }

        public LinkElement Clone()
        {
            // ElementName, Parent and InternalPath are not copied; the copy keeps "<Unknown>" and
            // no parent until a caller assigns them.
            LinkElement copyObj = new LinkElement();

            // Copying through the setters clears every default flag on the copy, so its SaveTo
            // writes each non-null value even where the source held a default. Reading Webpanel
            // here may resolve the source's reference through its Parent.
            copyObj.Webpanel = this.Webpanel;
            copyObj.Target = this.Target;
            copyObj.Condition = this.Condition;
            copyObj.PreviousCode = this.PreviousCode;
            copyObj.CheckSecurity = this.CheckSecurity;
            copyObj.IsAutoLink = this.IsAutoLink;

            copyObj.Parameters = this.Parameters.Clone();

            foreach (DocumentationContentElement elem in this.Documentation)
            {
                // Each content item is cloned, so the copy's documentation list shares no content
                // elements with this link.
                copyObj.Documentation.Add(elem.Clone());
            }

            return copyObj;
        }

        /// <summary>
        /// Satisfies the interface by returning the strongly typed copy.
        /// </summary>
        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
        {
            return this.Clone();
        }

        internal object GetElement(List<string> path)
        {
            // The path list is consumed in place with RemoveAt as segments are matched, so the
            // caller's list is left shortened.
            if (path.Count == 0) { return this; }

            string childName;
            int childIndex;
            PXWorkWithInstance.ParseChildPath(path[0], out childName, out childIndex);
            path.RemoveAt(0);

            switch (childName)
            {
                case "parameters":
                    if (this.Parameters != null)
                    {
                        return this.Parameters.GetElement(path);
                    }

                    return null;

                case "documentation":
                    // A path ending at "documentation" returns the whole documentation collection
                    // rather than a single content item.
                    if (path.Count == 0) { return this.Documentation; }

                    string subChildName;
                    int subChildIndex;
                    PXWorkWithInstance.ParseChildPath(path[0], out subChildName, out subChildIndex);
                    // Only "content" is accepted under documentation; any other segment name
                    // throws rather than returning null.
                    if (subChildName != "content")
                    {
                        throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName + "/" + subChildName, this.GetType()));
                    }

                    path.RemoveAt(0);

                    // An index outside 0 to Count-1 returns null instead of throwing, the same as
                    // a missing child.
                    if (this.Documentation != null && subChildIndex >= 0 && subChildIndex < this.Documentation.Count)
                    {
                        return this.Documentation[subChildIndex].GetElement(path);
                    }

                    return null;
            }

            // Reached for any first segment other than "parameters" or "documentation".
            throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, this.GetType()));
        }

        public override string ToString()
        {
            // Uses the lazily resolved panel name; when no panel is set the result is "Link ()",
            // because string.Format renders a null argument as empty text.
            return string.Format(CultureInfo.CurrentCulture, "Link ({0})", this.WebpanelName);
        }

        /// <summary>
        /// Values accepted for Target; Initialize uses Self as the default.
        /// </summary>
        public static class TargetValue
        {
            public const string Top = "Top";
            public const string Parent = "Parent";
            public const string Self = "Self";
            public const string New = "New";
        }
    }
}
