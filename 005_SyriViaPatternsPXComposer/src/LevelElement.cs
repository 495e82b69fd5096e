/*
 * Holds one "Level" node of a pattern instance as typed settings plus child elements, and converts
 * it to and from a generic PatternInstanceElement tree. Each scalar setting is paired with a flag
 * that records whether it still holds its default. Public setters clear that flag, LoadFrom copies
 * both value and flag from the element's attributes, and SaveTo writes only the values whose flag
 * is cleared. LoadFrom runs Initialize itself before reading, so loading replaces all earlier
 * state. GetElement walks a list of path segments down through the children, and Clone builds a
 * detached copy through the public setters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Artech.Common.Collections;
using Artech.Common.Properties;
using Artech.Udm.Framework;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXComposer
{
    /// <summary>
    /// Implements IPXComposerInstanceElement so the instance tree can reach this level's Parent and
    /// Clone it through the interface; both interface members are implemented explicitly and
    /// forward to their public counterparts.
    /// </summary>
    public class LevelElement : IPXComposerInstanceElement
    {
        /// <summary>
        /// String values for ShowProgramName; Default is the same literal that
        /// SecurityContextValue.Default uses, and it is the initial value.
        /// </summary>
        public static class ShowProgramNameValue
        {
            public const string Default = "<default>";
            public const string True = "True";
            public const string False = "False";
        }
        /// <summary>
        /// Values for Type; WebPanel is the one Initialize assigns.
        /// </summary>
        public static class TypeValue
        {
            public const string WebPanel = "Web Panel";
            public const string Component = "Component";
            public const string Popup = "Popup";
        }
        /// <summary>
        /// Values for BackLink, with Enabled as the initial one.
        /// </summary>
        public static class BackLinkValue
        {
            public const string Enabled = "Enabled";
            public const string Disabled = "Disabled";
        }
        /// <summary>
        /// Values for SecurityContext; the property itself is a plain string, and nothing here
        /// checks that it holds one of these.
        /// </summary>
        public static class SecurityContextValue
        {
            public const string Default = "<default>";
            public const string ForceEnabled = "Force Enabled";
            public const string ForceDisabled = "Force Disabled";
        }

        #region Fields

        /// <summary>
        /// Name of the source element, set only by LoadFrom; it stays "&lt;Unknown&gt;" for levels
        /// built in code or by Clone.
        /// </summary>
        protected string m_ElementName = "<Unknown>";

        /// <summary>
        /// Every setting below comes as a value field plus an m_Is...Default flag. The initializers
        /// here match Initialize, which the constructor calls anyway, so the values in Initialize
        /// are the ones that take effect; keep both in step when adding a setting.
        /// </summary>
        private string m_Name = "";
        private bool m_IsNameDefault = true;
        private string m_Description = "";
        private bool m_IsDescriptionDefault = true;
        private string m_Type = TypeValue.WebPanel;
        private bool m_IsTypeDefault = true;
        private string m_MasterPage = "<default>";
        private bool m_IsMasterPageDefault = true;
        private string m_Theme = "<default>";
        private bool m_IsThemeDefault = true;
        private string m_ShowProgramName = ShowProgramNameValue.Default;
        private bool m_IsShowProgramNameDefault = true;
        private bool m_IsGXFlowTask = false;
        private bool m_IsIsGXFlowTaskDefault = true;
        private string m_BackLink = BackLinkValue.Enabled;
        private bool m_IsBackLinkDefault = true;
        private bool m_BackLinkView = true;
        private bool m_IsBackLinkViewDefault = true;
        private bool m_BackLinkReset = false;
        private bool m_IsBackLinkResetDefault = true;
        /// <summary>
        /// ThemeClass starts null, and SaveAttribute skips null values, so nothing is written for
        /// it even after an explicit assignment of null.
        /// </summary>
        private string m_ThemeClass = null;
        private bool m_IsThemeClassDefault = true;
        private string m_SecurityContext = SecurityContextValue.Default;
        private bool m_IsSecurityContextDefault = true;
        private bool m_AutoRefresh = false;
        private bool m_IsAutoRefreshDefault = true;
        /// <summary>
        /// The interval starts at 10000 and is a plain int with no range check in the setter or in
        /// LoadFrom.
        /// </summary>
        private int m_AutoRefreshInterval = 10000;
        private bool m_IsAutoRefreshIntervalDefault = true;
        /// <summary>
        /// The template is held three ways: the resolved object, a reference to it and its cached
        /// name. LoadFrom fills only the reference, and the TemplateObject and TemplateObjectName
        /// getters resolve the other two on first use.
        /// </summary>
        private WebPanel m_TemplateObject = null;
        private KBObjectReference m_TemplateObjectReference = null;
        private string m_TemplateObjectName = null;
        private bool m_IsTemplateObjectDefault = true;

        /// <summary>
        /// Child elements. Initialize creates Form, Codes, Confirms and Documentation; the rest
        /// stay null until a setter or LoadFrom supplies them, and SaveTo, Clone and GetElement
        /// treat null as absent.
        /// </summary>
        private FormElement m_Form = null;
        private VariablesElement m_Variables = null;
        private InOutParametersElement m_Parameters = null;
        private ActionsElement m_Actions = null;
        private FilterElement m_Filter = null;
        private HiddenElement m_Hidden = null;
        private CodesElement m_Codes = null;
        private ConfirmsElement m_Confirms = null;
        private GXCategoriesElement m_Categories = null;
        private DocumentationElement m_Documentation = null;
        private PXComposerInstance m_Parent = null;

        /// <summary>
        /// Path of the pattern element this level was last loaded from or saved to; Initialize does
        /// not reset it.
        /// </summary>
        private string m_InternalPath = null;
        #endregion

        #region Constructor
        #region Public
        /// <summary>
        /// Runs Initialize, so a new level has its default settings and empty Form, Codes, Confirms
        /// and Documentation children, each parented to it.
        /// </summary>
        public LevelElement()
        {
            Initialize();
        }
        #endregion
        #endregion

        /// <summary>
        /// Resets every setting to its default value with its default flag set, and replaces the
        /// child elements, so anything held before is dropped. Codes, Confirms and Documentation
        /// get fixed element names that match the child names used by LoadFrom, SaveTo and
        /// GetElement.
        /// </summary>
        public void Initialize()
        {
            m_ElementName = "<Unknown>";

            m_Name = "";
            m_IsNameDefault = true;
            m_Description = "";
            m_IsDescriptionDefault = true;
            m_Type = TypeValue.WebPanel;
            m_IsTypeDefault = true;
            m_MasterPage = "<default>";
            m_IsMasterPageDefault = true;
            m_Theme = "<default>";
            m_IsThemeDefault = true;
            m_ShowProgramName = ShowProgramNameValue.Default;
            m_IsShowProgramNameDefault = true;
            m_IsGXFlowTask = false;
            m_IsIsGXFlowTaskDefault = true;
            m_BackLink = BackLinkValue.Enabled;
            m_IsBackLinkDefault = true;
            m_BackLinkView = true;
            m_IsBackLinkViewDefault = true;
            m_BackLinkReset = false;
            m_IsBackLinkResetDefault = true;
            m_ThemeClass = null;
            m_IsThemeClassDefault = true;
            m_SecurityContext = SecurityContextValue.Default;
            m_IsSecurityContextDefault = true;
            m_AutoRefresh = false;
            m_IsAutoRefreshDefault = true;
            m_AutoRefreshInterval = 10000;
            m_IsAutoRefreshIntervalDefault = true;
            m_TemplateObject = null;
            m_TemplateObjectReference = null;
            m_TemplateObjectName = null;
            m_IsTemplateObjectDefault = true;

            // Form is never left null: this line creates it and its setter rejects null, which
            // lets Clone call Form.Clone without a check.
            m_Form = new FormElement();
            m_Form.Parent = this;
            m_Variables = null;
            m_Parameters = null;
            m_Actions = null;
            m_Filter = null;
            m_Hidden = null;
            m_Codes = new CodesElement();
            m_Codes.Parent = this;
            m_Codes.ElementName = "codes";
            m_Confirms = new ConfirmsElement();
            m_Confirms.Parent = this;
            m_Confirms.ElementName = "confirms";
            m_Categories = null;
            m_Documentation = new DocumentationElement();
            m_Documentation.Parent = this;
            m_Documentation.ElementName = "documentation";
        }

        #region Properties
        /// <summary>
        /// Forwards to the owning PXComposerInstance through the interface, so it needs Parent to
        /// be set; on a detached level, such as a fresh clone, Parent is null and reading this
        /// throws NullReferenceException.
        /// </summary>
        public PXComposerInstance Instance
        {
            get { return ((IPXComposerInstanceElement)Parent).Instance; }
        }
        public PXComposerInstance Parent
        {
            get { return m_Parent; }
            // Set only from within this assembly; Clone does not copy it.
            internal set { m_Parent = value; }
        }
        IPXComposerInstanceElement IPXComposerInstanceElement.Parent
        {
            get { return Parent; }
        }
        /// <summary>
        /// Read-only here; only Initialize and LoadFrom write the field.
        /// </summary>
        internal string ElementName
        {
            get { return m_ElementName; }
        }
        /// <summary>
        /// Each setter below stores the value and clears its default flag even when the new value
        /// equals the default, so SaveTo will then write it. For example, setting Type to "Web
        /// Panel" still makes SaveTo emit a type attribute.
        /// </summary>
        public string Name
        {
            get { return m_Name; }
            set
            {
                m_Name = value;
                m_IsNameDefault = false;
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
        public string Type
        {
            get { return m_Type; }
            set
            {
                m_Type = value;
                m_IsTypeDefault = false;
            }
        }
        public string MasterPage
        {
            get { return m_MasterPage; }
            set
            {
                m_MasterPage = value;
                m_IsMasterPageDefault = false;
            }
        }
        public string Theme
        {
            get { return m_Theme; }
            set
            {
                m_Theme = value;
                m_IsThemeDefault = false;
            }
        }
        public string ShowProgramName
        {
            get { return m_ShowProgramName; }
            set
            {
                m_ShowProgramName = value;
                m_IsShowProgramNameDefault = false;
            }
        }
        public bool IsGXFlowTask
        {
            get { return m_IsGXFlowTask; }
            set
            {
                m_IsGXFlowTask = value;
                m_IsIsGXFlowTaskDefault = false;
            }
        }
        public string BackLink
        {
            get { return m_BackLink; }
            set
            {
                m_BackLink = value;
                m_IsBackLinkDefault = false;
            }
        }
        public bool BackLinkView
        {
            get { return m_BackLinkView; }
            set
            {
                m_BackLinkView = value;
                m_IsBackLinkViewDefault = false;
            }
        }
        public bool BackLinkReset
        {
            get { return m_BackLinkReset; }
            set
            {
                m_BackLinkReset = value;
                m_IsBackLinkResetDefault = false;
            }
        }
        public string ThemeClass
        {
            get { return m_ThemeClass; }
            set
            {
                m_ThemeClass = value;
                m_IsThemeClassDefault = false;
            }
        }
        public string SecurityContext
        {
            get { return m_SecurityContext; }
            set
            {
                m_SecurityContext = value;
                m_IsSecurityContextDefault = false;
            }
        }
        public bool AutoRefresh
        {
            get { return m_AutoRefresh; }
            set
            {
                m_AutoRefresh = value;
                m_IsAutoRefreshDefault = false;
            }
        }
        public int AutoRefreshInterval
        {
            get { return m_AutoRefreshInterval; }
            set
            {
                m_AutoRefreshInterval = value;
                m_IsAutoRefreshIntervalDefault = false;
            }
        }
        /// <summary>
        /// The getter resolves the object from the stored reference through Instance.Model the
        /// first time it is read after LoadFrom, then caches it; the cast throws if the referenced
        /// object is not a WebPanel. Assigning rebuilds the reference and the cached name together,
        /// and assigning null clears all three.
        /// </summary>
        public WebPanel TemplateObject
        {
            get
            {
                if (m_TemplateObject == null && m_TemplateObjectReference != null)
                {
                    m_TemplateObject = (WebPanel)m_TemplateObjectReference.GetKBObject(Instance.Model);
                }
                return m_TemplateObject;
            }
            set
            {
                m_TemplateObject = value;
                m_TemplateObjectReference = (value != null) ? new KBObjectReference(value) : null;
                m_TemplateObjectName = (value != null) ? value.Name : null;
                m_IsTemplateObjectDefault = false;
            }
        }
        /// <summary>
        /// Read-only; returns the name cached by the TemplateObject setter, or otherwise asks the
        /// reference for it through Instance.Model, which needs Parent to be set.
        /// </summary>
        public string TemplateObjectName
        {
            get
            {
                if (m_TemplateObjectName == null && m_TemplateObjectReference != null)
                {
                    m_TemplateObjectName = m_TemplateObjectReference.GetName(Instance.Model);
                }
                return m_TemplateObjectName;
            }
        }
        /// <summary>
        /// Rejects null and reparents the new form to this level, which keeps Form non-null.
        /// </summary>
        public FormElement Form
        {
            get { return m_Form; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                m_Form = value;
                m_Form.Parent = this;
            }
        }
        /// <summary>
        /// Each of these setters overwrites the assigned child's Parent, so if one element is
        /// shared between two levels it points at whichever level assigned it last.
        /// </summary>
        public VariablesElement Variables
        {
            get { return m_Variables; }
            set
            {
                m_Variables = value;
                m_Variables.Parent = this;
            }
        }
        public InOutParametersElement Parameters
        {
            get { return m_Parameters; }
            set
            {
                m_Parameters = value;
                m_Parameters.Parent = this;
            }
        }
        public ActionsElement Actions
        {
            get { return m_Actions; }
            set
            {
                m_Actions = value;
                m_Actions.Parent = this;
            }
        }
        public FilterElement Filter
        {
            get { return m_Filter; }
            set
            {
                m_Filter = value;
                m_Filter.Parent = this;
            }
        }
        public HiddenElement Hidden
        {
            get { return m_Hidden; }
            set
            {
                m_Hidden = value;
                m_Hidden.Parent = this;
            }
        }
        /// <summary>
        /// No setter: this is the collection Initialize created, and entries are added through
        /// AddCode or directly by LoadFrom and Clone.
        /// </summary>
        public CodesElement Codes
        {
            get { return m_Codes; }
        }
        public ConfirmsElement Confirms
        {
            get { return m_Confirms; }
        }
        public GXCategoriesElement Categories
        {
            get { return m_Categories; }
            set
            {
                m_Categories = value;
                m_Categories.Parent = this;
            }
        }
        #endregion

        /// <summary>
        /// Creates an empty code, appends it to Codes and returns it for the caller to fill in.
        /// </summary>
        public CodeElement AddCode()
        {
            CodeElement code = new CodeElement();
            m_Codes.Add(code);
            return code;
        }
        public ConfirmElement AddConfirm()
        {
            ConfirmElement confirm = new ConfirmElement();
            m_Confirms.Add(confirm);
            return confirm;
        }
        /// <summary>
        /// Same as AddConfirm() but passes name to the ConfirmElement constructor.
        /// </summary>
        public ConfirmElement AddConfirm(string name)
        {
            ConfirmElement confirm = new ConfirmElement(name);
            m_Confirms.Add(confirm);
            return confirm;
        }
        /// <summary>
        /// Looks up a confirm through the collection's Find, matching on Name with case-sensitive
        /// ordinal string equality.
        /// </summary>
        public ConfirmElement FindConfirm(string name)
        {
            return Confirms.Find(
                delegate(ConfirmElement confirmElement) { return confirmElement.Name == name; });
        }
        public DocumentationElement Documentation
        {
            get { return m_Documentation; }
        }
        /// <summary>
        /// Appends a new, empty documentation content entry and returns it.
        /// </summary>
        public DocumentationContentElement AddDocumentationContent()
        {
            DocumentationContentElement docContent = new DocumentationContentElement();
            m_Documentation.Add(docContent);
            return docContent;
        }
        /// <summary>
        /// Updated by LoadFrom before its type check and by SaveTo after writing.
        /// </summary>
        public string InternalPath
        {
            get { return m_InternalPath; }
            internal set { m_InternalPath = value; }
        }

        #region Load from - Save to Pattern Instance
        #region LoadFrom
        /// <summary>
        /// Rebuilds this level from a pattern element of type "Level". Initialize runs after the
        /// type check and before any attribute is read. A failed check therefore leaves the current
        /// state as it was, apart from InternalPath. A successful load discards all previous
        /// settings and children.
        /// </summary>
        internal void LoadFrom(PatternInstanceElement element)
        {
            if (element == null)
                throw new ArgumentNullException("element");

            InternalPath = element.InternalPath;

            // Throws PatternInstanceException for any other element type.
            if (element.Type != "Level")
                throw new PatternInstanceException(
                    string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Level"));
            Initialize();
            // Initialize reset m_ElementName to "<Unknown>", so it can only be taken from the
            // element after that call.
            m_ElementName = element.Name;
            // Each setting takes both its value and its default flag from the element's
            // attributes, so a value that was never set explicitly stays marked as default and
            // SaveTo will not write it back.
            m_Name = element.Attributes.GetPropertyValue<string>("name");
            m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
            m_Description = element.Attributes.GetPropertyValue<string>("description");
            m_IsDescriptionDefault = element.Attributes.IsPropertyDefault("description");
            m_Type = element.Attributes.GetPropertyValue<string>("type");
            m_IsTypeDefault = element.Attributes.IsPropertyDefault("type");
            m_MasterPage = element.Attributes.GetPropertyValue<string>("masterPage");
            m_IsMasterPageDefault = element.Attributes.IsPropertyDefault("masterPage");
            m_Theme = element.Attributes.GetPropertyValue<string>("theme");
            m_IsThemeDefault = element.Attributes.IsPropertyDefault("theme");
            m_ShowProgramName = element.Attributes.GetPropertyValue<string>("showProgramName");
            m_IsShowProgramNameDefault = element.Attributes.IsPropertyDefault("showProgramName");
            m_IsGXFlowTask = element.Attributes.GetPropertyValue<bool>("isGXFlowTask");
            m_IsIsGXFlowTaskDefault = element.Attributes.IsPropertyDefault("isGXFlowTask");
            m_BackLink = element.Attributes.GetPropertyValue<string>("backLink");
            m_IsBackLinkDefault = element.Attributes.IsPropertyDefault("backLink");
            m_BackLinkView = element.Attributes.GetPropertyValue<bool>("backLinkView");
            m_IsBackLinkViewDefault = element.Attributes.IsPropertyDefault("backLinkView");
            m_BackLinkReset = element.Attributes.GetPropertyValue<bool>("backLinkReset");
            m_IsBackLinkResetDefault = element.Attributes.IsPropertyDefault("backLinkReset");
            m_ThemeClass = element.Attributes.GetPropertyValue<string>("themeClass");
            m_IsThemeClassDefault = element.Attributes.IsPropertyDefault("themeClass");
            m_SecurityContext = element.Attributes.GetPropertyValue<string>("securityContext");
            m_IsSecurityContextDefault = element.Attributes.IsPropertyDefault("securityContext");
            m_AutoRefresh = element.Attributes.GetPropertyValue<bool>("autoRefresh");
            m_IsAutoRefreshDefault = element.Attributes.IsPropertyDefault("autoRefresh");
            m_AutoRefreshInterval = element.Attributes.GetPropertyValue<int>("autoRefreshInterval");
            m_IsAutoRefreshIntervalDefault = element.Attributes.IsPropertyDefault("autoRefreshInterval");
            // Only the reference is read; m_TemplateObject and m_TemplateObjectName stay null from
            // Initialize, so the getters resolve them lazily once Parent is available.
            m_TemplateObjectReference = element.Attributes.GetPropertyValue<KBObjectReference>("templateObjectReference");
            m_IsTemplateObjectDefault = element.Attributes.IsPropertyDefault("templateObject");

            // Children are matched by name, and names not listed are skipped without error. For
            // single children a repeated name replaces the earlier one. Codes, confirms and
            // documentation instead append each of their sub-elements to the collections
            // Initialize created.
            foreach (PatternInstanceElement e in element.Children)
            {
                switch (e.Name)
                {
                    case "form":
                        #region Form
                        FormElement form = new FormElement();
                        form.LoadFrom(e);
                        // Assigned through the property so the new form is reparented to this
                        // level.
                        Form = form;
                        #endregion
                        break;
                    case "variables":
                        #region variables
                        VariablesElement variables = new VariablesElement();
                        variables.LoadFrom(e);
                        Variables = variables;
                        #endregion
                        break;
                    case "parameters":
                        #region parameters
                        InOutParametersElement inoutparams = new InOutParametersElement();
                        inoutparams.LoadFrom(e);
                        Parameters = inoutparams;
                        #endregion
                        break;
                    case "actions":
                        #region actions
                        ActionsElement actions = new ActionsElement();
                        actions.LoadFrom(e);
                        Actions = actions;
                        #endregion
                        break;
                    case "filter":
                        #region filter
                        FilterElement filter = new FilterElement();
                        filter.LoadFrom(e);
                        Filter = filter;
                        #endregion
                        break;
                    case "hidden":
                        #region hidden
                        HiddenElement hidden = new HiddenElement();
                        hidden.LoadFrom(e);
                        Hidden = hidden;
                        #endregion
                        break;
                    case "codes":
                        #region codes
                        // Every sub-element of codes is loaded as a CodeElement whatever its name;
                        // the confirms and documentation cases below do the same with their own
                        // types.
                        foreach (PatternInstanceElement eChild in e.Children)
                        {
                            CodeElement code = new CodeElement();
                            code.LoadFrom(eChild);
                            Codes.Add(code);
                        }
                        #endregion
                        break;
                    case "confirms":
                        #region confirms
                        foreach (PatternInstanceElement eChild in e.Children)
                        {
                            ConfirmElement confirm = new ConfirmElement();
                            confirm.LoadFrom(eChild);
                            Confirms.Add(confirm);
                        }
                        #endregion
                        break;
                    case "categories":
                        #region categories
                        GXCategoriesElement categories = new GXCategoriesElement();
                        categories.LoadFrom(e);
                        Categories = categories;
                        #endregion
                        break;
                    case "documentation":
                        #region documentation
                        foreach (PatternInstanceElement eChild in e.Children)
                        {
                            DocumentationContentElement docContent = new DocumentationContentElement();
                            docContent.LoadFrom(eChild);
                            Documentation.Add(docContent);
                        }
                        #endregion
                        break;
                }
            }
        }
        #endregion
        #region SaveTo
        /// <summary>
        /// Writes this level into a pattern element of type "Level" and throws
        /// PatternInstanceException for any other type. Initialize is called on the target first.
        /// Attributes and children are then written between silently setting and silently resetting
        /// the PatternInstanceElementIsSerializing attribute.
        /// </summary>
        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null)
                throw new ArgumentNullException("element");
            if (element.Type != "Level")
                throw new PatternInstanceException(
                    string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Level"));
            element.Initialize();
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
            // Through SaveAttribute, an attribute is written only for a setting whose default flag
            // is cleared and whose value is non-null.
            SaveAttribute(element, "name", m_Name, m_IsNameDefault);
            SaveAttribute(element, "description", m_Description, m_IsDescriptionDefault);
            SaveAttribute(element, "type", m_Type, m_IsTypeDefault);
            SaveAttribute(element, "masterPage", m_MasterPage, m_IsMasterPageDefault);
            SaveAttribute(element, "theme", m_Theme, m_IsThemeDefault);
            SaveAttribute(element, "showProgramName", m_ShowProgramName, m_IsShowProgramNameDefault);
            SaveAttribute(element, "isGXFlowTask", m_IsGXFlowTask, m_IsIsGXFlowTaskDefault);
            SaveAttribute(element, "backLink", m_BackLink, m_IsBackLinkDefault);
            SaveAttribute(element, "backLinkView", m_BackLinkView, m_IsBackLinkViewDefault);
            SaveAttribute(element, "backLinkReset", m_BackLinkReset, m_IsBackLinkResetDefault);
            SaveAttribute(element, "themeClass", m_ThemeClass, m_IsThemeClassDefault);
            SaveAttribute(element, "securityContext", m_SecurityContext, m_IsSecurityContextDefault);
            SaveAttribute(element, "autoRefresh", m_AutoRefresh, m_IsAutoRefreshDefault);
            SaveAttribute(element, "autoRefreshInterval", m_AutoRefreshInterval, m_IsAutoRefreshIntervalDefault);
            SaveAttribute(element, "templateObjectReference", m_TemplateObjectReference, m_IsTemplateObjectDefault);

            // Unlike the other children, the form is written into an existing child looked up by
            // name rather than into one added here.
            if (m_Form != null)
            {
                PatternInstanceElement eForm = element.Children["form"];
                m_Form.SaveTo(eForm);
            }

            // Optional children get a new sub-element only when present, so a level with no
            // variables saves no variables node.
            if (m_Variables != null)
            {
                PatternInstanceElement eVars = element.Children.AddNewElement("variables");
                m_Variables.SaveTo(eVars);
            }

            if (m_Parameters != null)
            {
                PatternInstanceElement eParams = element.Children.AddNewElement("parameters");
                m_Parameters.SaveTo(eParams);
            }

            if (m_Actions != null)
            {
                PatternInstanceElement eActions = element.Children.AddNewElement("actions");
                m_Actions.SaveTo(eActions);
            }

            if (m_Filter != null)
            {
                PatternInstanceElement eFilter = element.Children.AddNewElement("filter");
                m_Filter.SaveTo(eFilter);
            }

            if (m_Hidden != null)
            {
                PatternInstanceElement eHidden = element.Children.AddNewElement("hidden");
                m_Hidden.SaveTo(eHidden);
            }

            // The codes container is added only when there is at least one code, and each code
            // then looks the container up by name. With zero codes the loop body never runs, so
            // the missing container is never looked up. For example, two codes give one codes node
            // with two code children.
            if (m_Codes != null)
            {
                if(m_Codes.Count > 0)
                    element.Children.AddNewElement("codes");
                foreach (CodeElement code in Codes)
                {
                    PatternInstanceElement codeElement = element.Children["codes"].Children.AddNewElement("code");
                    code.SaveTo(codeElement);
                }
            }

            // Same pattern as codes, with each entry saved as a confirm child of a single confirms
            // node.
            if (m_Confirms != null)
            {
                if(m_Confirms.Count > 0)
                    element.Children.AddNewElement("confirms");
                foreach (ConfirmElement confirm in Confirms)
                {
                    PatternInstanceElement confirmElement = element.Children["confirms"].Children.AddNewElement("confirm");
                    confirm.SaveTo(confirmElement);
                }
            }

            if (m_Categories != null)
            {
                PatternInstanceElement eCategories = element.Children.AddNewElement("categories");
                m_Categories.SaveTo(eCategories);
            }

            // Same pattern again, with each entry saved as a content child of a single
            // documentation node.
            if (m_Documentation != null)
            {
                if(m_Documentation.Count > 0)
                    element.Children.AddNewElement("documentation");
                foreach (DocumentationContentElement docContent in Documentation)
                {
                    PatternInstanceElement docContentElement = element.Children["documentation"].Children.AddNewElement("content");
                    docContent.SaveTo(docContentElement);
                }
            }

            // InternalPath now records the element just written.
            InternalPath = element.InternalPath;
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }
        #endregion

        /// <summary>
        /// Skips defaults and nulls; otherwise assigns the value through the attribute indexer by
        /// name.
        /// </summary>
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if (!isAttDefault && attValue != null)
                element.Attributes[attName] = attValue;
        }
        #endregion

        /// <summary>
        /// Builds a detached copy: Parent, InternalPath and ElementName are not copied. Because
        /// settings go through the public setters, every default flag in the copy ends up cleared,
        /// so saving the clone writes all non-null settings even where the source kept defaults.
        /// When only a reference is held, reading TemplateObject here resolves it through
        /// Instance.Model, which needs the source's Parent.
        /// </summary>
        public LevelElement Clone()
        {
            LevelElement clon = new LevelElement();

            clon.Name = Name;
            clon.Description = Description;
            clon.Type = Type;
            clon.MasterPage = MasterPage;
            clon.Theme = Theme;
            clon.ShowProgramName = ShowProgramName;
            clon.IsGXFlowTask = IsGXFlowTask;
            clon.BackLink = BackLink;
            clon.BackLinkView = BackLinkView;
            clon.BackLinkReset = BackLinkReset;
            clon.ThemeClass = ThemeClass;
            clon.SecurityContext = SecurityContext;
            clon.AutoRefresh = AutoRefresh;
            clon.AutoRefreshInterval = AutoRefreshInterval;
            clon.TemplateObject = TemplateObject;
            
            // Children are deep-copied with their own Clone methods and reparented by the setters;
            // collection entries are appended to the clone's fresh collections.
            clon.Form = Form.Clone();
            if (Variables != null)
                clon.Variables = Variables.Clone();
            if (Parameters != null)
                clon.Parameters = Parameters.Clone();
            if (Actions != null)
                clon.Actions = Actions.Clone();
            if (Filter != null)
                clon.Filter = Filter.Clone();
            if (Hidden != null)
                clon.Hidden = Hidden.Clone();
            foreach (CodeElement code in Codes)
                clon.Codes.Add(code.Clone());
            foreach (ConfirmElement confirm in Confirms)
                clon.Confirms.Add(confirm.Clone());
            if (Categories != null)
                clon.Categories = Categories.Clone();
            foreach (DocumentationContentElement docContent in Documentation)
                clon.Documentation.Add(docContent.Clone());

            return clon;
        }
        IPXComposerInstanceElement IPXComposerInstanceElement.Clone()
        {
            return this.Clone();
        }

        /// <summary>
        /// Resolves a list of path segments to the element it names, removing segments from the
        /// front of the caller's list, so the list is shorter afterwards. An empty list returns
        /// this level. A known child that is absent, or an index outside a collection, yields null,
        /// and an unknown child name throws PatternInstanceException.
        /// </summary>
        internal object GetElement(List<string> path)
        {
            #region Parameters control
            if (path.Count == 0)
                return this;
            #endregion

            string childName;
            int childIndex;
            // ParseChildPath splits the segment into a name and an index; for single children such
            // as form the index is not used.
            PXComposerInstance.ParseChildPath(path[0], out childName, out childIndex);
            path.RemoveAt(0);

            switch (childName)
            {
                case "form":
                    {
                        if(Form != null)
                            return Form.GetElement(path);
                    }
                    break;
                case "variables":
                    {
                        if (Variables != null)
                            return Variables.GetElement(path);
                    }
                    break;
                case "parameters":
                    {
                        if (Parameters != null)
                            return Parameters.GetElement(path);
                    }
                    break;
                case "actions":
                    {
                        if (Actions != null)
                            return Actions.GetElement(path);
                    }
                    break;
                case "filter":
                    {
                        if (Filter != null)
                            return Filter.GetElement(path);
                    }
                    break;
                case "hidden":
                    {
                        if (Hidden != null)
                            return Hidden.GetElement(path);
                    }
                    break;
                // Collections take two segments: the collection name, then an item segment whose
                // name must be code and whose index picks the entry. For example, with three
                // codes, the segments codes and then a code segment with index 1 resolve to
                // Codes[1].GetElement on what remains, while index 3 gives null. A path that ends
                // at codes returns the collection itself.
                case "codes":
                    {
                        if (path.Count == 0)
                            return Codes;

                        string codeChildName;
                        PXComposerInstance.ParseChildPath(path[0], out codeChildName, out childIndex);
                        #region Error control
                        if(codeChildName != "code")
                            throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName + "/" + codeChildName, GetType()));
                        #endregion
                        // The item segment is removed before recursing, so the entry sees only the
                        // rest of the path.
                        path.RemoveAt(0);

                        if (Codes != null)
                        {
                            if (childIndex >= 0 && childIndex < Codes.Count)
                                return Codes[childIndex].GetElement(path);
                        }
                    }
                    break;
                case "confirms":
                    {
                        if (path.Count == 0)
                            return Confirms;

                        string confirmChildName;
                        PXComposerInstance.ParseChildPath(path[0], out confirmChildName, out childIndex);
                        #region Error control
                        if (confirmChildName != "confirm")
                            throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName + "/" + confirmChildName, GetType()));
                        #endregion
                        path.RemoveAt(0);

                        if (Confirms != null)
                        {
                            if (childIndex >= 0 && childIndex < Confirms.Count)
                                return Confirms[childIndex].GetElement(path);
                        }
                    }
                    break;
                case "categories":
                    {
                        if (Categories != null)
                            return Categories.GetElement(path);
                    }
                    break;
                case "documentation":
                    {
                        if (path.Count == 0)
                            return Documentation;

                        string docContentChildName;
                        PXComposerInstance.ParseChildPath(path[0], out docContentChildName, out childIndex);
                        #region Error control
                        if (docContentChildName != "content")
                            throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName + "/" + docContentChildName, GetType()));
                        #endregion
                        path.RemoveAt(0);

                        if (Documentation != null)
                        {
                            if (childIndex >= 0 && childIndex < Documentation.Count)
                                return Documentation[childIndex].GetElement(path);
                        }
                    }
                    break;
                default:
                    #region Error control
                    // Any other first segment throws instead of returning null, which separates a
                    // name this level does not have from a known child that is absent.
                    throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName, GetType()));
                #endregion
            }

            // Reached when a known child is absent or an index is out of range.
            return null;
        }

        /// <summary>
        /// Formats with the current culture; the result is the fixed text "Level" with Name in
        /// parentheses.
        /// </summary>
        public override string ToString()
        {
            return String.Format(CultureInfo.CurrentCulture, "Level ({0})", Name);
        }
    }
}
