/*
 * Maps three kinds of pattern-instance nodes (a list of control info values, a single text/value
 * pair, and a level) onto typed objects that can be read from, written back to and navigated
 * within a PatternInstanceElement tree. Each class follows the same cycle: Initialize sets
 * defaults, LoadFrom checks the node type, reinitializes and copies attributes and children, and
 * SaveTo checks the type and writes only attributes whose default flag is cleared, then child
 * nodes in a fixed order. Parent links tie children to their owner, either through property
 * setters or through ItemAdded handlers on the child collections, and Instance climbs those links
 * up to the owning instance. GetElement consumes a list of path segments one at a time to reach a
 * nested object, and Clone builds detached copies through the public setters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using Artech.Common;
using Artech.Common.Diagnostics;
using Artech.Common.Properties;
using Artech.Common.Helpers;
using Artech.Common.Helpers.Structure;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns;

using Artech.Common.Collections;

namespace SyriVia.Patterns.PXWorkWith
{
    //<controlInfoValues>
    public class ControlInfoValuesElement : IPXWorkWithInstanceElement
    {
        /// <summary>
        /// Node name taken from the source element on load; it stays "&lt;Unknown&gt;" for objects
        /// created in code or produced by Clone.
        /// </summary>
        protected string m_ElementName;
        /// <summary>
        /// Owned list of values, rebuilt by every Initialize call, so a reference obtained before a
        /// LoadFrom no longer reflects this object's contents afterwards.
        /// </summary>
        private BaseCollection<ControlInfoValueElement> m_ControlInfoValues;
        private DocumentationElement m_Documentation;
        /// <summary>
        /// Owner in the tree; it is set by the owner and must be present before Instance can be
        /// read.
        /// </summary>
        private ControlInfoElement m_Parent;
        /// <summary>
        /// Copied from the node passed to the most recent LoadFrom or SaveTo.
        /// </summary>
        private string m_InternalPath;
        public ControlInfoValuesElement()
        {
            Initialize();
        }
        /// <summary>
        /// Resets to an empty state: a new value collection whose ItemAdded handler makes this
        /// object the Parent of each added value, and a new documentation holder named
        /// "documentation" owned by this object. LoadFrom calls it as well, so loading discards
        /// whatever was held before.
        /// </summary>
        public void Initialize()
        {
            m_ElementName = "<Unknown>";
            m_ControlInfoValues = new BaseCollection<ControlInfoValueElement>();
            m_ControlInfoValues.ItemAdded += new EventHandler<CollectionItemEventArgs<ControlInfoValueElement>>(ControlInfoValues_ItemAdded);
            m_Documentation = new DocumentationElement();
            m_Documentation.Parent = this;
            m_Documentation.ElementName = "documentation";
        }
        /// <summary>
        /// Delegates to the parent chain; with no Parent set, the member access on the null result
        /// throws NullReferenceException.
        /// </summary>
        public PXWorkWithInstance Instance { get { return (Parent as IPXWorkWithInstanceElement).Instance; } }
        public ControlInfoElement Parent
        {
            get { return m_Parent; }
            internal set { m_Parent = value; }
        }
        /// <summary>
        /// Explicit implementation that exposes the typed parent through the shared interface,
        /// which is what lets Instance walk up the tree one level at a time.
        /// </summary>
        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent { get { return Parent; } }
        internal string ElementName
        {
            get { return m_ElementName; }
        }
        // -- Elements
        public IBaseCollection<ControlInfoValueElement> ControlInfoValues { get { return m_ControlInfoValues; } }
        /// <summary>
        /// The holder is only ever assigned inside Initialize and has no setter, so it is never
        /// null after construction.
        /// </summary>
        public DocumentationElement Documentation { get { return m_Documentation; } }
        /// <summary>
        /// Creates an empty value, appends it and returns it for the caller to fill; its Parent is
        /// assigned by the ItemAdded handler rather than here.
        /// </summary>
        public ControlInfoValueElement AddControlInfoValue()
        {
            ControlInfoValueElement elem = new ControlInfoValueElement();
            m_ControlInfoValues.Add(elem);
            return elem;
        }
        /// <summary>
        /// Subscribed in Initialize so that every value added to the collection, whether through
        /// AddControlInfoValue, LoadFrom or Clone, points back to the list that holds it.
        /// </summary>
        private void ControlInfoValues_ItemAdded(object sender, CollectionItemEventArgs<ControlInfoValueElement> e)
        {
            e.Data.Parent = this;
        }
        /// <summary>
        /// Appends an empty documentation content entry and returns it so the caller can fill it
        /// in.
        /// </summary>
        public DocumentationContentElement AddDocumentationContent()
        {
            DocumentationContentElement elem = new DocumentationContentElement(); m_Documentation.Add(elem);
            return elem;
        }
        // -- InternalPath
        public string InternalPath
        {
            get { return m_InternalPath; }
            internal set { m_InternalPath = value; }
        }
        // -- LoadFrom
        internal void LoadFrom(PatternInstanceElement element)
        {
            InternalPath = element.InternalPath;
            if (element == null)
                throw new ArgumentNullException("element");
            // The type check runs before Initialize, so a node of the wrong type raises
            // PatternInstanceException and leaves the held values and documentation untouched.
            if (element.Type != "ControlInfoValues")
                throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "ControlInfoValues"));
            Initialize();
            m_ElementName = element.Name;
            // Load Child Elements
            foreach (PatternInstanceElement childElement in element.Children)
            {
                switch (childElement.Name)
                {
                    case "controlInfoValue":
                        ControlInfoValueElement resultcontrolInfoValue = new ControlInfoValueElement();
                        resultcontrolInfoValue.LoadFrom(childElement);
                        this.ControlInfoValues.Add(resultcontrolInfoValue);
                        break;
                    case "documentation":
                        // Every child of the documentation node becomes one content entry,
                        // appended after any already loaded; no name check is made at this level.
                        foreach (PatternInstanceElement childElement2 in childElement.Children)
                        {
                            DocumentationContentElement resultcontent = new DocumentationContentElement();
                            resultcontent.LoadFrom(childElement2);
                            Documentation.Add(resultcontent);
                        }
                        break;
                }
            }
        }
        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null)
                throw new ArgumentNullException("element");
            if (element.Type != "ControlInfoValues")
                throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "ControlInfoValues"));
            // Resets the target node before writing, then emits one controlInfoValue child per
            // value in collection order.
            element.Initialize();
            // Save Child Elements
            if (m_ControlInfoValues != null)
                foreach (ControlInfoValueElement value in ControlInfoValues)
                {
                    PatternInstanceElement childElement = element.Children.AddNewElement("controlInfoValue");
                    value.SaveTo(childElement);
                }
            // Documentation is written as one documentation node holding a content child per
            // entry; the node is created only when there is at least one entry, and with zero
            // entries the loop never runs, so the name lookup inside it is only reached once the
            // node exists.
            if (m_Documentation != null)
            {
                if (m_Documentation.Count > 0)
                    element.Children.AddNewElement("documentation");
                foreach (DocumentationContentElement value in Documentation)
                {
                    PatternInstanceElement childElement = element.Children["documentation"].Children.AddNewElement("content");
                    value.SaveTo(childElement);
                }
            }
            // Records the path of the node just written, so this object tracks where it was last
            // saved.
            InternalPath = element.InternalPath;
            // Reset all properties as non dirty
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if (!isAttDefault && attValue != null)
            {
                element.Attributes[attName] = attValue;
            }
        }
        // -- Clone
        public ControlInfoValuesElement Clone()
        {
            // Builds a detached copy: each value and documentation entry is cloned into the new
            // object's own collections, so the copy shares no children with this one and starts
            // with no Parent or InternalPath.
            ControlInfoValuesElement cloned = new ControlInfoValuesElement();
            foreach (ControlInfoValueElement controlInfoValue in ControlInfoValues)
            {
                cloned.ControlInfoValues.Add(controlInfoValue.Clone());
            }
            foreach (DocumentationContentElement struc in Documentation)
            {
                cloned.Documentation.Add(struc.Clone());
            }
            return cloned;
        }
        /// <summary>
        /// Explicit interface version that returns the typed copy.
        /// </summary>
        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone() { return Clone(); }
        /// <summary>
        /// Resolves a path relative to this object by consuming segments from the front of the
        /// caller's list, so the list is modified in place. An empty list returns this object, an
        /// unknown tag throws, and a known tag with a missing or out-of-range index returns null.
        /// </summary>
        internal object GetElement(List<string> path)
        {
            if (path.Count == 0)
                return this;
            string currentTag; int currentIndex;
            // ParseChildPath splits the first segment into a tag and an index; the index is used
            // only for the repeated controlInfoValue children.
            PXWorkWithInstance.ParseChildPath(path[0], out currentTag, out currentIndex);
            path.RemoveAt(0);
            switch (currentTag)
            {
                // Values are addressed by position; a negative index or one at or past Count falls
                // through to the null result instead of throwing.
                case "controlInfoValue":
                    if (ControlInfoValues != null && currentIndex >= 0 && currentIndex < ControlInfoValues.Count)
                        return ControlInfoValues[currentIndex].GetElement(path);
                    break;
                case "documentation":
                    {
                        // A path that ends at documentation returns the holder itself; otherwise
                        // the next segment must name content, and only then is it consumed.
                        // Example: a documentation segment followed by a content segment with
                        // index 0, while one entry is held, recurses into Documentation[0] with an
                        // empty list.
                        if (path.Count == 0)
                            return Documentation;
                        string childTag; int childIndex;
                        PXWorkWithInstance.ParseChildPath(path[0], out childTag, out childIndex);
                        switch (childTag)
                        {
                            case "content":
                                path.RemoveAt(0);
                                if (Documentation != null && childIndex >= 0 && childIndex < Documentation.Count)
                                    return Documentation[childIndex].GetElement(path);
                                break;
                            // The error joins both segments with a slash so the failing step of
                            // the path is visible.
                            default: throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", currentTag + "/" + childTag, GetType()));
                        }
                        break;
                    }
                default: throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", currentTag, GetType()));
            }
            return null;
        }
        public override string ToString()
        {
            return "Control Info Values";
        }
    }
    //</controlInfoValues>
    //<controlInfoValue>
    public class ControlInfoValueElement : IPXWorkWithInstanceElement
    {
        protected string m_ElementName;
        // text
        private string m_Text;
        /// <summary>
        /// Stays true until Text is assigned or a loaded node reports the attribute as non-default;
        /// SaveTo omits the text attribute while it is true.
        /// </summary>
        private bool m_IsTextDefault;
        // value
        private string m_Value;
        /// <summary>
        /// Same rule as the text flag, applied to Value.
        /// </summary>
        private bool m_IsValueDefault;
        private ControlInfoValuesElement m_Parent;
        private string m_InternalPath;
        public ControlInfoValueElement()
        {
            Initialize();
        }
        /// <summary>
        /// Empty strings with both default flags set, so a freshly built value writes no attributes
        /// on save.
        /// </summary>
        public void Initialize()
        {
            m_ElementName = "<Unknown>";
            // text
            m_Text = "";
            m_IsTextDefault = true;
            // value
            m_Value = "";
            m_IsValueDefault = true;
        }
        /// <summary>
        /// Asks the owning list for the instance, which in turn asks its own parent.
        /// </summary>
        public PXWorkWithInstance Instance { get { return (Parent as IPXWorkWithInstanceElement).Instance; } }
        public ControlInfoValuesElement Parent
        {
            get { return m_Parent; }
            internal set { m_Parent = value; }
        }
        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent { get { return Parent; } }
        internal string ElementName
        {
            get { return m_ElementName; }
        }
        // -- Attributes
        // text
        public string Text
        {
            get { return m_Text; }
            // Any assignment clears the default flag, even an empty string equal to the default,
            // and that makes SaveTo write the attribute.
            set { m_Text = value; m_IsTextDefault = false; }
        }
        // value
        public string Value
        {
            get { return m_Value; }
            set { m_Value = value; m_IsValueDefault = false; }
        }
        // -- InternalPath
        public string InternalPath
        {
            get { return m_InternalPath; }
            internal set { m_InternalPath = value; }
        }
        // -- LoadFrom
        internal void LoadFrom(PatternInstanceElement element)
        {
            InternalPath = element.InternalPath;
            if (element == null)
                throw new ArgumentNullException("element");
            if (element.Type != "ControlInfoValue")
                throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "ControlInfoValue"));
            Initialize();
            m_ElementName = element.Name;
            // Load Attributes
            // text
            m_Text = element.Attributes.GetPropertyValue<string>("text");
            m_IsTextDefault = element.Attributes.IsPropertyDefault("text");
            // value
            m_Value = element.Attributes.GetPropertyValue<string>("value");
            m_IsValueDefault = element.Attributes.IsPropertyDefault("value");
        }
        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null)
                throw new ArgumentNullException("element");
            if (element.Type != "ControlInfoValue")
                throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "ControlInfoValue"));
            // The node is reset and marked with PatternInstanceElementIsSerializing before the
            // attributes are written; the mark is removed again at the end.
            element.Initialize();
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
            // Save Attributes
            // text
            SaveAttribute(element, "text", m_Text, m_IsTextDefault);
            // value
            SaveAttribute(element, "value", m_Value, m_IsValueDefault);
            // Records the path of the node just written, matching what LoadFrom records.
            InternalPath = element.InternalPath;
            // Reset all properties as non dirty
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }
        /// <summary>
        /// Skips attributes that are still default or null. Example: after Text = "Yes" on a new
        /// object, only text is written; value stays absent because its flag is still set.
        /// </summary>
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if (!isAttDefault && attValue != null)
            {
                element.Attributes[attName] = attValue;
            }
        }
        // -- Clone
        public ControlInfoValueElement Clone()
        {
            // Copies through the setters, so both default flags are cleared on the copy and its
            // SaveTo writes both attributes even where the source held defaults.
            return new ControlInfoValueElement() { Text = Text, Value = Value };
        }
        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone() { return Clone(); }
        /// <summary>
        /// A leaf in the path walk: an empty list returns this object, and any remaining segment
        /// throws PatternInstanceException because this element has no children.
        /// </summary>
        internal object GetElement(List<string> path)
        {
            if (path.Count == 0)
                return this;
            string childTag = path[0];
            throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childTag, GetType()));
        }
        public override string ToString()
        {
            // Puts the value before the text; for Value "1" and Text "Yes" the result is "1 -
            // Yes".
            return String.Format(CultureInfo.CurrentCulture, "{0} - {1}", Value, Text);
        }
    }
    //</controlInfoValue>
    //<level>
    public class LevelElement : IPXWorkWithInstanceElement
    {
        protected string m_ElementName;
        // name
        private string m_Name;
        private bool m_IsNameDefault;
        // description
        private string m_Description;
        private bool m_IsDescriptionDefault;
        // internalName
        private string m_InternalName;
        private bool m_IsInternalNameDefault;
        // type
        public static class TypeValue
        {
            /// <summary>
            /// Named spellings for the type attribute; WorkWith is the value Initialize assigns.
            /// </summary>
            public const string WorkWith = "Work With";
            public const string Query = "Query";
            public const string Component = "Component";
            public const string Popup = "Popup";
        }
        private string m_Type;
        private bool m_IsTypeDefault;
        // controlProgram
        public static class ControlProgramValue
        {
            /// <summary>
            /// Default is the literal "&lt;default&gt;" placeholder, which Initialize uses for the
            /// control program; security context has its own constant with the same text.
            /// </summary>
            public const string Default = "<default>";
            public const string Return = "Return";
        }
        private string m_ControlProgram;
        private bool m_IsControlProgramDefault;
        // securityContext
        public static class SecurityContextValue
        {
            public const string Default = "<default>";
            public const string ForceEnabled = "Force Enabled";
            public const string ForceDisabled = "Force Disabled";
        }
        private string m_SecurityContext;
        private bool m_IsSecurityContextDefault;
        // generateWeb
        private bool m_GenerateWeb;
        /// <summary>
        /// Both generate flags start as default, so neither attribute is written unless it is
        /// assigned or loaded as non-default.
        /// </summary>
        private bool m_IsGenerateWebDefault;
        // generateSD
        private bool m_GenerateSD;
        private bool m_IsGenerateSDDefault;
        // descriptionAttribute
        private DescriptionAttributeElement m_DescriptionAttribute;
        // selection
        private SelectionElement m_Selection;
        // view
        private ViewElement m_View;
        // controller
        private ControllerElement m_Controller;
        // prompt
        private BaseCollection<PromptElement> m_Prompts;
        // categories
        private GXCategoriesElement m_Categories;
        /// <summary>
        /// Present from Initialize onward, unlike the optional single children above, which stay
        /// null until they are assigned or loaded.
        /// </summary>
        private DocumentationElement m_Documentation;
        /// <summary>
        /// The owning instance; a level's parent is the instance itself rather than another
        /// element.
        /// </summary>
        private PXWorkWithInstance m_Parent;
        private string m_InternalPath;
        public LevelElement()
        {
            Initialize();
        }
        /// <summary>
        /// Restores defaults: empty name, description and internalName, type Work With,
        /// "&lt;default&gt;" control program and security context, generateWeb true and generateSD
        /// false, all flagged as default. The optional single children become null, and the prompt
        /// collection and documentation holder are recreated with their parent wiring.
        /// </summary>
        public void Initialize()
        {
            m_ElementName = "<Unknown>";
            // name
            m_Name = "";
            m_IsNameDefault = true;
            // description
            m_Description = "";
            m_IsDescriptionDefault = true;
            // internalName
            m_InternalName = "";
            m_IsInternalNameDefault = true;
            // type
            m_Type = LevelElement.TypeValue.WorkWith;
            m_IsTypeDefault = true;
            // controlProgram
            m_ControlProgram = LevelElement.ControlProgramValue.Default;
            m_IsControlProgramDefault = true;
            // securityContext
            m_SecurityContext = LevelElement.SecurityContextValue.Default;
            m_IsSecurityContextDefault = true;
            // generateWeb
            m_GenerateWeb = true;
            m_IsGenerateWebDefault = true;
            // generateSD
            m_GenerateSD = false;
            m_IsGenerateSDDefault = true;
            // descriptionAttribute
            m_DescriptionAttribute = null;
            // selection
            m_Selection = null;
            // view
            m_View = null;
            // controller
            m_Controller = null;
            // prompt
            m_Prompts = new BaseCollection<PromptElement>();
            // Each added prompt gets this level as its Parent through Prompts_ItemAdded.
            m_Prompts.ItemAdded += new EventHandler<CollectionItemEventArgs<PromptElement>>(Prompts_ItemAdded);
            // categories
            m_Categories = null;
            m_Documentation = new DocumentationElement();
            m_Documentation.Parent = this;
            m_Documentation.ElementName = "documentation";
        }
        /// <summary>
        /// Reads Instance from the parent through the shared interface; with no Parent assigned
        /// this throws NullReferenceException.
        /// </summary>
        public PXWorkWithInstance Instance { get { return (Parent as IPXWorkWithInstanceElement).Instance; } }
        public PXWorkWithInstance Parent
        {
            get { return m_Parent; }
            internal set { m_Parent = value; }
        }
        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent { get { return Parent; } }
        internal string ElementName
        {
            get { return m_ElementName; }
        }
        // -- Attributes
        // name
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; m_IsNameDefault = false; }
        }
        // description
        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; m_IsDescriptionDefault = false; }
        }
        // internalName
        public string InternalName
        {
            get { return m_InternalName; }
            set { m_InternalName = value; m_IsInternalNameDefault = false; }
        }
        // type
        public string Type
        {
            get { return m_Type; }
            // Any string is accepted here; the TypeValue constants are not enforced.
            set { m_Type = value; m_IsTypeDefault = false; }
        }
        // controlProgram
        public string ControlProgram
        {
            get { return m_ControlProgram; }
            set { m_ControlProgram = value; m_IsControlProgramDefault = false; }
        }
        // securityContext
        public string SecurityContext
        {
            get { return m_SecurityContext; }
            set { m_SecurityContext = value; m_IsSecurityContextDefault = false; }
        }
        // generateWeb
        public bool GenerateWeb
        {
            get { return m_GenerateWeb; }
            set { m_GenerateWeb = value; m_IsGenerateWebDefault = false; }
        }
        // generateSD
        public bool GenerateSD
        {
            get { return m_GenerateSD; }
            set { m_GenerateSD = value; m_IsGenerateSDDefault = false; }
        }
        // -- Elements
        // descriptionAttribute
        public DescriptionAttributeElement DescriptionAttribute
        {
            get { return m_DescriptionAttribute; }
            // The assigned element must be non-null, because the setter immediately makes this
            // level its Parent; the same rule holds for Selection, View, Controller and
            // Categories.
            set { m_DescriptionAttribute = value; m_DescriptionAttribute.Parent = this; }
        }
        // selection
        public SelectionElement Selection
        {
            get { return m_Selection; }
            set { m_Selection = value; m_Selection.Parent = this; }
        }
        // view
        public ViewElement View
        {
            get { return m_View; }
            set { m_View = value; m_View.Parent = this; }
        }
        // controller
        public ControllerElement Controller
        {
            get { return m_Controller; }
            set { m_Controller = value; m_Controller.Parent = this; }
        }
        // prompt
        public IBaseCollection<PromptElement> Prompts { get { return m_Prompts; } }
        // categories
        public GXCategoriesElement Categories
        {
            get { return m_Categories; }
            set { m_Categories = value; m_Categories.Parent = this; }
        }
        public DocumentationElement Documentation { get { return m_Documentation; } }
        /// <summary>
        /// Creates and appends an empty prompt, returning it for the caller to fill; its Parent
        /// comes from the ItemAdded handler.
        /// </summary>
        public PromptElement AddPrompt()
        {
            PromptElement elem = new PromptElement();
            m_Prompts.Add(elem);
            return elem;
        }
        private void Prompts_ItemAdded(object sender, CollectionItemEventArgs<PromptElement> e)
        {
            e.Data.Parent = this;
        }
        public DocumentationContentElement AddDocumentationContent()
        {
            DocumentationContentElement elem = new DocumentationContentElement(); m_Documentation.Add(elem);
            return elem;
        }
        // -- InternalPath
        public string InternalPath
        {
            get { return m_InternalPath; }
            internal set { m_InternalPath = value; }
        }
        // -- LoadFrom

        internal void LoadFrom(PatternInstanceElement element)
        {
            InternalPath = element.InternalPath;
            if (element == null)
                throw new ArgumentNullException("element");
            // The type check runs before Initialize, so a wrong node raises
            // PatternInstanceException with the current attributes and children untouched.
            if (element.Type != "Level")
                throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Level"));
            Initialize();
            m_ElementName = element.Name;
            // Load Attributes
            // name
            m_Name = element.Attributes.GetPropertyValue<string>("name");
            m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
            // description
            m_Description = element.Attributes.GetPropertyValue<string>("description");
            m_IsDescriptionDefault = element.Attributes.IsPropertyDefault("description");
            // internalName
            m_InternalName = element.Attributes.GetPropertyValue<string>("internalName");
            m_IsInternalNameDefault = element.Attributes.IsPropertyDefault("internalName");
            // type
            m_Type = element.Attributes.GetPropertyValue<string>("type");
            m_IsTypeDefault = element.Attributes.IsPropertyDefault("type");
            // controlProgram
            m_ControlProgram = element.Attributes.GetPropertyValue<string>("controlProgram");
            m_IsControlProgramDefault = element.Attributes.IsPropertyDefault("controlProgram");
            // securityContext
            m_SecurityContext = element.Attributes.GetPropertyValue<string>("securityContext");
            m_IsSecurityContextDefault = element.Attributes.IsPropertyDefault("securityContext");
            // generateWeb
            m_GenerateWeb = element.Attributes.GetPropertyValue<bool>("generateWeb");
            m_IsGenerateWebDefault = element.Attributes.IsPropertyDefault("generateWeb");
            // generateSD
            m_GenerateSD = element.Attributes.GetPropertyValue<bool>("generateSD");
            m_IsGenerateSDDefault = element.Attributes.IsPropertyDefault("generateSD");
            // Load Child Elements
            foreach (PatternInstanceElement childElement in element.Children)
            {
                switch (childElement.Name)
                {
                    case "descriptionAttribute":
                        DescriptionAttributeElement resultdescriptionAttribute = new DescriptionAttributeElement();
                        resultdescriptionAttribute.LoadFrom(childElement);
                        this.DescriptionAttribute = resultdescriptionAttribute;
                        break;
                    case "selection":
                        SelectionElement resultselection = new SelectionElement();
                        resultselection.LoadFrom(childElement);
                        this.Selection = resultselection;
                        break;
                    case "view":
                        ViewElement resultview = new ViewElement();
                        resultview.LoadFrom(childElement);
                        this.View = resultview;
                        break;
                    case "controller":
                        ControllerElement resultcontroller = new ControllerElement();
                        resultcontroller.LoadFrom(childElement);
                        this.Controller = resultcontroller;
                        break;
                    case "prompt":
                        PromptElement resultprompt = new PromptElement();
                        resultprompt.LoadFrom(childElement);
                        this.Prompts.Add(resultprompt);
                        break;
                    case "categories":
                        GXCategoriesElement resultcategories = new GXCategoriesElement();
                        resultcategories.LoadFrom(childElement);
                        this.Categories = resultcategories;
                        break;
                    case "documentation":
                        foreach (PatternInstanceElement childElement2 in childElement.Children)
                        {
                            DocumentationContentElement resultcontent = new DocumentationContentElement();
                            resultcontent.LoadFrom(childElement2);
                            Documentation.Add(resultcontent);
                        }
                        break;
                }
            }
        }
        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null)
                throw new ArgumentNullException("element");
            if (element.Type != "Level")
                throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Level"));
            // The node is reset and flagged as serializing before the eight attributes are
            // written.
            element.Initialize();
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
            // Save Attributes
            // name
            SaveAttribute(element, "name", m_Name, m_IsNameDefault);
            // description
            SaveAttribute(element, "description", m_Description, m_IsDescriptionDefault);
            // internalName
            SaveAttribute(element, "internalName", m_InternalName, m_IsInternalNameDefault);
            // type
            SaveAttribute(element, "type", m_Type, m_IsTypeDefault);
            // controlProgram
            SaveAttribute(element, "controlProgram", m_ControlProgram, m_IsControlProgramDefault);
            // securityContext
            SaveAttribute(element, "securityContext", m_SecurityContext, m_IsSecurityContextDefault);
            // generateWeb
            SaveAttribute(element, "generateWeb", m_GenerateWeb, m_IsGenerateWebDefault);
            // generateSD
            SaveAttribute(element, "generateSD", m_GenerateSD, m_IsGenerateSDDefault);
            // Save Child Elements
            if (m_DescriptionAttribute != null)
            {
                // Children are written in a fixed order (descriptionAttribute, selection, view,
                // controller, prompts, categories, documentation), and each optional child is
                // skipped while null; LoadFrom accepts them in any order.
                PatternInstanceElement childElement = element.Children.AddNewElement("descriptionAttribute");
                m_DescriptionAttribute.SaveTo(childElement);
            }
            if (m_Selection != null)
            {
                PatternInstanceElement childElement = element.Children.AddNewElement("selection");
                m_Selection.SaveTo(childElement);
            }
            if (m_View != null)
            {
                PatternInstanceElement childElement = element.Children.AddNewElement("view");
                m_View.SaveTo(childElement);
            }
            if (m_Controller != null)
            {
                PatternInstanceElement childElement = element.Children.AddNewElement("controller");
                m_Controller.SaveTo(childElement);
            }
            if (m_Prompts != null)
                foreach (PromptElement value in Prompts)
                {
                    PatternInstanceElement childElement = element.Children.AddNewElement("prompt");
                    value.SaveTo(childElement);
                }
            if (m_Categories != null)
            {
                PatternInstanceElement childElement = element.Children.AddNewElement("categories");
                m_Categories.SaveTo(childElement);
            }
            if (m_Documentation != null)
            {
                // As in the value list, the documentation node exists only when there is at least
                // one entry, and each entry becomes a content child under it.
                if (m_Documentation.Count > 0)
                    element.Children.AddNewElement("documentation");
                foreach (DocumentationContentElement value in Documentation)
                {
                    PatternInstanceElement childElement = element.Children["documentation"].Children.AddNewElement("content");
                    value.SaveTo(childElement);
                }
            }
            // Remembers the path of the node just written.
            InternalPath = element.InternalPath;
            // Reset all properties as non dirty
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }
        /// <summary>
        /// Example: a fresh level with only Name set writes just name; type is not written although
        /// it holds "Work With", because its flag is still set.
        /// </summary>
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if (!isAttDefault && attValue != null)
            {
                element.Attributes[attName] = attValue;
            }
        }
        // -- Clone

        public LevelElement Clone()
        {
            // Copies attributes through the setters, which clears every default flag on the copy,
            // so its SaveTo writes each non-null attribute even where the source held defaults.
            // Optional children, prompts, categories and documentation are cloned one by one, and
            // the copy's setters and ItemAdded handler make the copy their Parent.
            LevelElement cloned = new LevelElement();
            cloned.Name = Name;
            cloned.Description = Description;
            cloned.InternalName = InternalName;
            cloned.Type = Type;
            cloned.ControlProgram = ControlProgram;
            cloned.SecurityContext = SecurityContext;
            cloned.GenerateWeb = GenerateWeb;
            cloned.GenerateSD = GenerateSD;
            if (DescriptionAttribute != null)
            {
                cloned.DescriptionAttribute = DescriptionAttribute.Clone();
            }
            if (Selection != null)
            {
                cloned.Selection = Selection.Clone();
            }
            if (View != null)
            {
                cloned.View = View.Clone();
            }
            if (Controller != null)
            {
                cloned.Controller = Controller.Clone();
            }
            foreach (PromptElement prompt in Prompts)
            {
                cloned.Prompts.Add(prompt.Clone());
            }
            if (Categories != null)
            {
                cloned.Categories = Categories.Clone();
            }
            foreach (DocumentationContentElement struc in Documentation)
            {
                cloned.Documentation.Add(struc.Clone());
            }
            return cloned;
        }
        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone() { return Clone(); }
        /// <summary>
        /// Same walk as the value list: the front segment is consumed and dispatched by tag, an
        /// absent optional child or an out-of-range prompt index gives null, and an unknown tag
        /// throws PatternInstanceException.
        /// </summary>
        internal object GetElement(List<string> path)
        {
            if (path.Count == 0)
                return this;
            string currentTag; int currentIndex;
            PXWorkWithInstance.ParseChildPath(path[0], out currentTag, out currentIndex);
            path.RemoveAt(0);
            switch (currentTag)
            {
                case "descriptionAttribute":
                    if (DescriptionAttribute != null)
                        return DescriptionAttribute.GetElement(path);
                    break;
                case "selection":
                    if (Selection != null)
                        return Selection.GetElement(path);
                    break;
                case "view":
                    if (View != null)
                        return View.GetElement(path);
                    break;
                case "controller":
                    if (Controller != null)
                        return Controller.GetElement(path);
                    break;
                case "prompt":
                    // Only prompt uses the parsed index; for the single children it is ignored.
                    if (Prompts != null && currentIndex >= 0 && currentIndex < Prompts.Count)
                        return Prompts[currentIndex].GetElement(path);
                    break;
                case "categories":
                    if (Categories != null)
                        return Categories.GetElement(path);
                    break;
                case "documentation":
                    {
                        // A path that stops at documentation yields the holder; a following
                        // segment must be content, with an index inside the entry count.
                        if (path.Count == 0)
                            return Documentation;
                        string childTag; int childIndex;
                        PXWorkWithInstance.ParseChildPath(path[0], out childTag, out childIndex);
                        switch (childTag)
                        {
                            case "content":
                                path.RemoveAt(0);
                                if (Documentation != null && childIndex >= 0 && childIndex < Documentation.Count)
                                    return Documentation[childIndex].GetElement(path);
                                break;
                            default: throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", currentTag + "/" + childTag, GetType()));
                        }
                        break;
                    }
                default: throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", currentTag, GetType()));
            }
            return null;
        }
        public override string ToString()
        {
            // Label built from Name with the current culture; for example, Name "Orders" gives
            // "Level (Orders)".
            return String.Format(CultureInfo.CurrentCulture, "Level ({0})", Name);
        }
    }
    //</level>
}
