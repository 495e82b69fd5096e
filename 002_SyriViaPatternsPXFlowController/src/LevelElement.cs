/*
 * Holds one level of a flow-controller pattern instance as an in-memory object tree: scalar
 * settings, two optional template objects, and child collections of parameters, blocks levels,
 * codes, variables and documentation. LoadFrom rebuilds the whole tree from a
 * PatternInstanceElement, SaveTo writes it back, and Clone produces a detached copy. Each scalar
 * is paired with a default flag that Initialize sets and the property setter clears, so SaveTo
 * writes only values that were explicitly set and are non-null. Initialize creates the child
 * collections with this level as their Parent before anything is added to them, and GetElement
 * resolves a path of child segments by consuming it from the front. Instance and the lazy template
 * getters reach the model through Parent, so they need this level to be attached.
 */
using System;
using System.Collections.Generic;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Services;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using System.Globalization;
using Artech.Architecture.Common;
using Artech.Genexus.Common.Objects;
using Artech.Patterns.WorkWithDevices.Objects;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Parts.SDT;
using SyriVia.Patterns.PXTools;
using Artech.Common.Properties;
using Artech.Common.Collections;

namespace SyriVia.Patterns.PXFlowController
{
    public class LevelElement : IPXFlowControllerInstanceElement
    {
        /// <summary>
        /// Stays "&lt;Unknown&gt;" until LoadFrom copies the source element's name; SaveTo never
        /// writes it back.
        /// </summary>
        protected string m_ElementName;
        private string m_Name;
        /// <summary>
        /// Each value field below is paired with an Is...Default flag that starts true and is
        /// cleared by the matching setter; SaveAttribute checks the flag to decide whether the
        /// value is persisted.
        /// </summary>
        private bool m_IsNameDefault;
        private string m_Description;
        private bool m_IsDescriptionDefault;
        private string m_Platform;
        private bool m_IsPlatformDefault;
        private string m_MasterPage;
        private bool m_IsMasterPageDefault;
        private string m_Theme;
        private bool m_IsThemeDefault;
        private bool m_IsGXFlowTask;
        private bool m_IsIsGXFlowTaskDefault;
        /// <summary>
        /// Each template is kept in three forms: the resolved panel, the KBObjectReference that is
        /// actually saved, and a cached name; the getters fill the panel and name lazily from the
        /// reference.
        /// </summary>
        private WebPanel m_TemplateWebObject;
        private KBObjectReference m_TemplateWebObjectReference;
        private string m_TemplateWebObjectName;
        private bool m_IsTemplateWebObjectDefault;
        private SDPanel m_TemplateSDObject;
        private KBObjectReference m_TemplateSDObjectReference;
        private string m_TemplateSDObjectName;
        private bool m_IsTemplateSDObjectDefault;
        /// <summary>
        /// Null means no parameters; SaveTo then writes no "parameters" child and GetElement
        /// returns null for that segment.
        /// </summary>
        private ParametersElement m_Parameters;
        private BlocksLevelsElement m_BlocksLevels;
        private CodesElement m_Codes;
        private VariablesElement m_Variables;
        private DocumentationElement m_Documentation;

        public LevelElement()
        {
            Initialize();
        }

        /// <summary>
        /// Used to reset all private variables to default state.
        /// </summary>
        public void Initialize()
        {
            // Called by the constructor and again at the start of LoadFrom, so loading replaces
            // all state and drops any children added earlier instead of merging with them.
            m_ElementName = "<Unknown>";
            m_Name = "";
            m_IsNameDefault = true;
            m_Description = "";
            m_IsDescriptionDefault = true;
            m_Platform = "Web";
            m_IsPlatformDefault = true;
            // "<default>" is an ordinary string here; with the flag still true, SaveTo leaves the
            // attribute unset.
            m_MasterPage = "<default>";
            m_IsMasterPageDefault = true;
            m_Theme = "<default>";
            m_IsThemeDefault = true;
            m_IsGXFlowTask = false;
            m_IsIsGXFlowTaskDefault = true;
            m_TemplateWebObject = null;
            m_TemplateWebObjectReference = null;
            m_TemplateWebObjectName = null;
            m_IsTemplateWebObjectDefault = true;
            m_TemplateSDObject = null;
            m_TemplateSDObjectReference = null;
            m_TemplateSDObjectName = null;
            m_IsTemplateSDObjectDefault = true;
            // Unlike the four collections, Parameters is not created here and stays null until
            // assigned through the setter.
            m_Parameters = null;
            // Parent must be assigned before any item is added, because BlocksLevelsElement throws
            // a PatternInstanceException from its ItemAdded handler when Parent is null; with it
            // set, each added BlocksLevelElement gets this level as its parent.
            m_BlocksLevels = new BlocksLevelsElement();
            m_BlocksLevels.Parent = this;
            // The element names given to the collections match the child names that LoadFrom
            // switches on and SaveTo creates.
            m_BlocksLevels.ElementName = "blocksLevels";
            m_Codes = new CodesElement();
            m_Codes.Parent = this;
            m_Codes.ElementName = "codes";
            m_Variables = new VariablesElement();
            m_Variables.Parent = this;
            m_Variables.ElementName = "variables";
            m_Documentation = new DocumentationElement();
            m_Documentation.Parent = this;
            m_Documentation.ElementName = "documentation";
        }

        #region Relationships and internal path.

        /// <summary>
        /// Gets the instance that contains this element.
        /// </summary>
        public PXFlowControllerInstance Instance
        {
            // Walks up one step through the interface: Parent is a PXFlowControllerInstance, whose
            // own Instance answers the call; a null Parent makes this throw a
            // NullReferenceException.
            get { return ((IPXFlowControllerInstanceElement)Parent).Instance; }
        }

        private PXFlowControllerInstance m_Parent;

        /// <summary>
        /// Gets or sets the element's parent.
        /// </summary>
        public PXFlowControllerInstance Parent
        {
            get { return m_Parent; }
            internal set { m_Parent = value; }
        }

        /// <summary>
        /// Implementation of <see cref="IPXFlowControllerInstanceElement.Parent" />.
        /// </summary>
        IPXFlowControllerInstanceElement IPXFlowControllerInstanceElement.Parent
        {
            // Exposes the owning instance as the generic element parent so code that works on
            // IPXFlowControllerInstanceElement can walk upward without knowing the concrete type.
            get { return this.Parent; }
        }

        /// <summary>
        /// Gets the element's name.
        /// </summary>
        internal string ElementName
        {
            get { return m_ElementName; }
        }

        private string m_InternalPath;

        /// <summary>
        /// Gets the element's internal XML path (readonly).
        /// </summary>
        public string InternalPath
        {
            get { return m_InternalPath; }
            internal set { m_InternalPath = value; }
        }

        #endregion
        #region Public Properties. Name.

        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        public string Name
        {
            get { return m_Name; }
            set 
            { 
                // Any assignment, even of the value already held, clears the default flag; for
                // example setting Name to "" after Initialize makes SaveTo write name="" although
                // the text is unchanged.
                m_Name = value; 
                m_IsNameDefault = false;
            }
        }

        #endregion
        #region Public Properties. Description.

        /// <summary>
        /// Gets or sets the Description.
        /// </summary>
        public string Description
        {
            get { return m_Description; }
            set 
            { 
                m_Description = value; 
                m_IsDescriptionDefault = false;
            }
        }

        #endregion
        #region Public Properties. Platform.

        /// <summary>
        /// Gets or sets the Platform.
        /// </summary>
        public string Platform
        {
            get { return m_Platform; }
            set 
            { 
                m_Platform = value; 
                m_IsPlatformDefault = false;
            }
        }

        #region Inner classes.

        /// <summary>
        /// Declaration of valid values.
        /// </summary>
        public static class PlatformValue
        {
            /// <summary>
            /// Only the values named here are declared; the Platform setter stores any string
            /// without checking it against them.
            /// </summary>
            public const string Web = "Web";
            public const string SmartDevice = "Smart Device";
        }

        #endregion

        #endregion
        #region Public Properties. Master Page.

        /// <summary>
        /// Gets or sets the MasterPage.
        /// </summary>
        public string MasterPage
        {
            get { return m_MasterPage; }
            set 
            { 
                m_MasterPage = value; 
                m_IsMasterPageDefault = false;
            }
        }

        #endregion
        #region Public Properties. Theme.

        /// <summary>
        /// Gets or sets the Theme.
        /// </summary>
        public string Theme
        {
            get { return m_Theme; }
            set 
            { 
                m_Theme = value; 
                m_IsThemeDefault = false;
            }
        }

        #endregion
        #region Public Properties. GXFlowTask.

        /// <summary>
        /// Gets or sets the GXFlowTask.
        /// </summary>
        public bool IsGXFlowTask
        {
            get { return m_IsGXFlowTask; }
            set 
            { 
                m_IsGXFlowTask = value; 
                m_IsIsGXFlowTaskDefault = false;
            }
        }

        #endregion
        #region Public Properties. TemplateWebObject.

        /// <summary>
        /// Gets or sets the TemplateWebObject.
        /// </summary>
        public WebPanel TemplateWebObject
        {
            get 
        	{
                // Resolves the saved reference against the instance model on first access and
                // caches the panel; if resolution yields null the field stays null, so the lookup
                // runs again on the next get. The cast throws InvalidCastException if the
                // reference points to an object that is not a WebPanel.
                if (m_TemplateWebObject == null && m_TemplateWebObjectReference != null)
                {
                    m_TemplateWebObject = (WebPanel)m_TemplateWebObjectReference.GetKBObject(Instance.Model);
                }
                return m_TemplateWebObject;
        	}
            set
            {
                m_TemplateWebObject = value;
                // Keeps all three forms in step: assigning null clears the reference and the name
                // too, and SaveAttribute then skips the reference because it is null, even though
                // the default flag is now false.
                m_TemplateWebObjectReference = (value != null ? new KBObjectReference(value) : null);
                m_TemplateWebObjectName = (value != null ? value.Name : null); 
                m_IsTemplateWebObjectDefault = false;
            }
        }

        /// <summary>
        /// Gets the TemplateWebObjectName. This property is required in order to being able to correct broken TemplateWebObject references.
        /// </summary>
        public string TemplateWebObjectName
        {
            get
            {
                // Filled either by the setter or, after LoadFrom, from the reference via the
                // model; once cached it is not refreshed, so it keeps the last known name even if
                // the referenced object later cannot be resolved.
                if (m_TemplateWebObjectName == null && m_TemplateWebObjectReference != null)
                {
                    m_TemplateWebObjectName = m_TemplateWebObjectReference.GetName(Instance.Model);
                }
                return m_TemplateWebObjectName;
            }
        }

        #endregion
        #region Public Properties. TemplateSDObject.

        /// <summary>
        /// Gets or sets the TemplateSDObject.
        /// </summary>
        public SDPanel TemplateSDObject
        {
            get 
        	{
                // Same lazy resolution as TemplateWebObject, with a cast to SDPanel; it also needs
                // Parent set because it goes through Instance.Model.
                if (m_TemplateSDObject == null && m_TemplateSDObjectReference != null)
                {
                    m_TemplateSDObject = (SDPanel)m_TemplateSDObjectReference.GetKBObject(Instance.Model);
                }
                return m_TemplateSDObject;
        	}
            set
            {
                // Mirrors the TemplateWebObject setter for the smart-device template.
                m_TemplateSDObject = value;
                m_TemplateSDObjectReference = (value != null ? new KBObjectReference(value) : null);
                m_TemplateSDObjectName = (value != null ? value.Name : null); 
                m_IsTemplateSDObjectDefault = false;
            }
        }

        /// <summary>
        /// Gets the TemplateSDObjectName. This property is required in order to being able to correct broken TemplateSDObject references.
        /// </summary>
        public string TemplateSDObjectName
        {
            get
            {
                // Same caching rule as TemplateWebObjectName, reading the name from the
                // smart-device reference.
                if (m_TemplateSDObjectName == null && m_TemplateSDObjectReference != null)
                {
                    m_TemplateSDObjectName = m_TemplateSDObjectReference.GetName(Instance.Model);
                }
                return m_TemplateSDObjectName;
            }
        }

        #endregion
        #region Public Properties. Parameters.

        /// <summary>
        /// Gets or sets the Parameters.
        /// </summary>
        public ParametersElement Parameters
        {
            get { return m_Parameters; }
            set 
            { 
                // The setter attaches the new parameters element to this level; it dereferences
                // the value, so assigning null throws a NullReferenceException.
                m_Parameters = value;
                m_Parameters.Parent = this;
            }
        }

        #endregion
        #region Public Properties. BlocksLevels.

        /// <summary>
        /// Gets the BlocksLevels. This value can be used to add items.
        /// </summary>
        public BlocksLevelsElement BlocksLevels
        {
            // There is no setter; the collection instance is created only in Initialize, so
            // callers add items to it rather than replacing it.
            get { return m_BlocksLevels; }
        }

        #endregion
        #region Public Properties. Codes.

        /// <summary>
        /// Gets the Codes. This value can be used to add items.
        /// </summary>
        public CodesElement Codes
        {
            get { return m_Codes; }
        }

        #endregion
        #region Public Properties. Variables.

        /// <summary>
        /// Gets the Variables. This value can be used to add items.
        /// </summary>
        public VariablesElement Variables
        {
            get { return m_Variables; }
        }

        #endregion
        #region Public Properties. Documentation.

        /// <summary>
        /// Gets the Documentation. This value can be used to add items.
        /// </summary>
        public DocumentationElement Documentation
        {
            get { return m_Documentation; }
        }

        #endregion

        #region Element factory methods.

        /// <summary>
        /// Adds a new <see cref="BlocksLevelElement" /> to the <see cref="BlocksLevels" /> and returns it.
        /// </summary>
        public BlocksLevelElement AddBlocksLevel()
        {
            // Adding through the collection triggers its ItemAdded handler, which sets the new
            // element's Parent to this level before it is returned.
            BlocksLevelElement element = new BlocksLevelElement();
            m_BlocksLevels.Add(element);
            return element;
        }

        /// <summary>
        /// Adds a new <see cref="CodeElement" /> to the <see cref="Codes" /> and returns it.
        /// </summary>
        public CodeElement AddCode()
        {
            CodeElement element = new CodeElement();
            m_Codes.Add(element);
            return element;
        }

        /// <summary>
        /// Adds a new <see cref="VariableElement" /> to the <see cref="Variables" /> and returns it.
        /// </summary>
        public VariableElement AddVariable()
        {
            VariableElement element = new VariableElement();
            m_Variables.Add(element);
            return element;
        }

        /// <summary>
        /// Adds a new <see cref="VariableElement" /> to the <see cref="Variables" /> and returns it.
        /// </summary>
        /// <param name="name">The variable name.</param>
        public VariableElement AddVariable(string name)
        {
            // Same as AddVariable() except that the name is passed to the VariableElement
            // constructor.
            VariableElement element = new VariableElement(name);
            m_Variables.Add(element);
            return element;
        }
        
        /// <summary>
        /// Tries to find a variable based on its name. Returns null if the variable with the specified name could not be found.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public VariableElement FindVariable(string name)
        {
            // Compares names with C# string equality, which is ordinal and case-sensitive, so
            // "Total" does not match "total"; a null name matches only variables whose Name is
            // null.
            return this.Variables.Find(delegate(VariableElement variableElement) { return (variableElement.Name == name); });
        }

        /// <summary>
        /// Adds a new <see cref="DocumentationContentElement" /> to the <see cref="Documentation" /> and returns it.
        /// </summary>
        public DocumentationContentElement AddDocumentationContent()
        {
            DocumentationContentElement element = new DocumentationContentElement();
            m_Documentation.Add(element);
            return element;
        }
        
        #endregion
        #region Loading and Saving.
        
        /// <summary>
        /// Loads an element. Part of the low-level implementation.
        /// </summary>
        internal void LoadFrom(PatternInstanceElement element)
        {
            // InternalPath is copied from the source element before the null and type checks run.
            this.InternalPath = element.InternalPath;
            if (element == null) { throw new ArgumentNullException("element"); }
            // Only elements whose Type is "Level" are accepted; any other type throws before state
            // is reset.
            if (element.Type != "Level") { throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "Level")); }
            // Initialize runs after validation, so a rejected element leaves the current content
            // untouched apart from InternalPath.
            this.Initialize();
            m_ElementName = element.Name;
            // The setter clears the default flag, so the next line must run after it to restore
            // the flag from the source attribute; reversing the two lines would mark every loaded
            // value as explicitly set.
            this.Name = element.Attributes.GetPropertyValue<string>("name");
            m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
            this.Description = element.Attributes.GetPropertyValue<string>("description");
            m_IsDescriptionDefault = element.Attributes.IsPropertyDefault("description");
            this.Platform = element.Attributes.GetPropertyValue<string>("platform");
            m_IsPlatformDefault = element.Attributes.IsPropertyDefault("platform");
            this.MasterPage = element.Attributes.GetPropertyValue<string>("masterPage");
            m_IsMasterPageDefault = element.Attributes.IsPropertyDefault("masterPage");
            this.Theme = element.Attributes.GetPropertyValue<string>("theme");
            m_IsThemeDefault = element.Attributes.IsPropertyDefault("theme");
            // Read as a bool; its default flag is restored the same way as the string attributes
            // above.
            this.IsGXFlowTask = element.Attributes.GetPropertyValue<bool>("isGXFlowTask");
            m_IsIsGXFlowTaskDefault = element.Attributes.IsPropertyDefault("isGXFlowTask");
            // Only the reference is loaded; the panel and its name are resolved later by the
            // getters on first access.
            m_TemplateWebObjectReference = element.Attributes.GetPropertyValue<KBObjectReference>("templateWebObjectReference"); 
            // The default flag is read from the "templateWebObject" attribute while the value
            // comes from "templateWebObjectReference".
            m_IsTemplateWebObjectDefault = element.Attributes.IsPropertyDefault("templateWebObject");
            m_TemplateSDObjectReference = element.Attributes.GetPropertyValue<KBObjectReference>("templateSDObjectReference"); 
            m_IsTemplateSDObjectDefault = element.Attributes.IsPropertyDefault("templateSDObject");
            foreach (PatternInstanceElement childElement in element.Children)
            {
                // Children with any other name fall through the switch and are ignored without
                // error.
                switch (childElement.Name)
                {
                    #region parameters
                    case "parameters":
                        ParametersElement parameters = new ParametersElement();
                        parameters.LoadFrom(childElement);
                        // Assigned through the setter so the loaded parameters get this level as
                        // their Parent.
                        this.Parameters = parameters;
                        break;
                    #endregion
                    #region blocksLevels
                    case "blocksLevels":
                        // The container child holds one grandchild per blocks level; each is
                        // loaded first and then added, so the ItemAdded handler sets its parent
                        // afterwards.
                        foreach (PatternInstanceElement grandChildElement in childElement.Children)
                        {
                            BlocksLevelElement blocksLevel = new BlocksLevelElement();
                            blocksLevel.LoadFrom(grandChildElement);
                            this.BlocksLevels.Add(blocksLevel);
                        }
                        break;
                    #endregion
                    #region codes
                    case "codes":
                        // Codes, variables and documentation follow the same container-then-items
                        // shape as blocksLevels, each item loaded from one grandchild.
                        foreach (PatternInstanceElement grandChildElement in childElement.Children)
                        {
                            CodeElement code = new CodeElement();
                            code.LoadFrom(grandChildElement);
                            this.Codes.Add(code);
                        }
                        break;
                    #endregion
                    #region variables
                    case "variables":
                        foreach (PatternInstanceElement grandChildElement in childElement.Children)
                        {
                            VariableElement variable = new VariableElement();
                            variable.LoadFrom(grandChildElement);
                            this.Variables.Add(variable);
                        }
                        break;
                    #endregion
                    #region documentation
                    case "documentation":
                        foreach (PatternInstanceElement grandChildElement in childElement.Children)
                        {
                            DocumentationContentElement content = new DocumentationContentElement();
                            content.LoadFrom(grandChildElement);
                            this.Documentation.Add(content);
                        }
                        break;
                    #endregion
                }
            }
        }

        /// <summary>
        /// Saves an element. Part of the low-level implementation.
        /// </summary>
        internal void SaveTo(PatternInstanceElement element)
        {
            // Both checks run before any change, so a null or mistyped target is left as it was.
            if (element == null) { throw new ArgumentNullException("element"); }
            if (element.Type != "Level") { throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "Level")); }
            element.Initialize();
            // The serializing marker is set silently at the start and reset silently at the end,
            // bracketing every attribute and child write below.
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
            // Each attribute is written only if its default flag is false and its value is
            // non-null; for example a level whose Platform was never set saves no platform
            // attribute, and loading it back keeps the default "Web".
            SaveAttribute(element, "name", m_Name, m_IsNameDefault);
            SaveAttribute(element, "description", m_Description, m_IsDescriptionDefault);
            SaveAttribute(element, "platform", m_Platform, m_IsPlatformDefault);
            SaveAttribute(element, "masterPage", m_MasterPage, m_IsMasterPageDefault);
            SaveAttribute(element, "theme", m_Theme, m_IsThemeDefault);
            // The bool is boxed to object and is never null, so isGXFlowTask is written whenever
            // its flag is false, including a value of false.
            SaveAttribute(element, "isGXFlowTask", m_IsGXFlowTask, m_IsIsGXFlowTaskDefault);
            // The references are saved rather than the panels, so resolved panels are never
            // serialized.
            SaveAttribute(element, "templateWebObjectReference", m_TemplateWebObjectReference, m_IsTemplateWebObjectDefault);
            SaveAttribute(element, "templateSDObjectReference", m_TemplateSDObjectReference, m_IsTemplateSDObjectDefault);
            if (m_Parameters != null) 
            {
                PatternInstanceElement parametersElement = element.Children.AddNewElement("parameters");
                m_Parameters.SaveTo(parametersElement);
            }
            if (m_BlocksLevels != null)
            {
                // The container child is created only for a non-empty collection; when it is empty
                // the loop below has no iterations, so the lookup of
                // element.Children["blocksLevels"] is never reached.
                if (m_BlocksLevels.Count > 0)
                {
                    element.Children.AddNewElement("blocksLevels");
                }
                foreach (BlocksLevelElement blocksLevelsItem in BlocksLevels)
                {
                    // Each item gets a fresh "blocksLevel" child under the container and fills it
                    // itself; saving order follows collection order, which GetElement ordinals
                    // also use.
                    PatternInstanceElement blocksLevelElement = element.Children["blocksLevels"].Children.AddNewElement("blocksLevel");
                    blocksLevelsItem.SaveTo(blocksLevelElement);
                }
            }
            if (m_Codes != null)
            {
                if (m_Codes.Count > 0)
                {
                    element.Children.AddNewElement("codes");
                }
                foreach (CodeElement codesItem in Codes)
                {
                    // Same pattern as blocksLevels, with "code" items under a "codes" container.
                    PatternInstanceElement codeElement = element.Children["codes"].Children.AddNewElement("code");
                    codesItem.SaveTo(codeElement);
                }
            }
            if (m_Variables != null)
            {
                if (m_Variables.Count > 0)
                {
                    element.Children.AddNewElement("variables");
                }
                foreach (VariableElement variablesItem in Variables)
                {
                    // Same pattern, with "variable" items under a "variables" container.
                    PatternInstanceElement variableElement = element.Children["variables"].Children.AddNewElement("variable");
                    variablesItem.SaveTo(variableElement);
                }
            }
            if (m_Documentation != null)
            {
                if (m_Documentation.Count > 0)
                {
                    element.Children.AddNewElement("documentation");
                }
                foreach (DocumentationContentElement documentationItem in Documentation)
                {
                    // Documentation items are saved as "content" children, the same name
                    // GetElement expects under "documentation".
                    PatternInstanceElement contentElement = element.Children["documentation"].Children.AddNewElement("content");
                    documentationItem.SaveTo(contentElement);
                }
            }
            // InternalPath is taken from the target after all children are written, so it reflects
            // the element just saved.
            this.InternalPath = element.InternalPath;
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        /// <summary>
        /// Saves an individual attribute to the <see cref="PatternInstanceElement" />. The default value is not dumped unless the internal state was changed.
        /// </summary>
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            // A null value is skipped even when the flag is false, so a cleared template reference
            // never reaches the attributes.
            if (!isAttDefault && attValue != null) 
            { 
                element.Attributes[attName] = attValue; 
            }
        }

        #endregion
        #region Copying.

        /// <summary>
        /// Implements cloning. Returns a deep copy of the current object, omiting all relationships.
        /// </summary>
        public LevelElement Clone()
        {
            // The new object comes from the constructor, so it has fresh collections owned by
            // itself and a null Parent.
            LevelElement newObj = new LevelElement();
            // Copying through the setters clears every default flag on the copy, so SaveTo on a
            // clone writes each non-null scalar even where the source still had its defaults.
            newObj.Name = this.Name;
            newObj.Description = this.Description;
            newObj.Platform = this.Platform;
            newObj.MasterPage = this.MasterPage;
            newObj.Theme = this.Theme;
            newObj.IsGXFlowTask = this.IsGXFlowTask;
            // Reading the source getters may resolve the stored references through Instance.Model,
            // so the source must be attached to an instance if a template was loaded but not yet
            // resolved.
            newObj.TemplateWebObject = this.TemplateWebObject;
            newObj.TemplateSDObject = this.TemplateSDObject;
            // Parameters are cloned only when present; assigning through the setter makes the
            // copy's parameters point at the new level.
            if (this.Parameters != null) { newObj.Parameters = this.Parameters.Clone(); }
            foreach (BlocksLevelElement blocksLevelsItem in this.BlocksLevels)
            {
                // Adding to the copy's collection runs its ItemAdded handler, so each cloned
                // blocks level gets the new LevelElement as parent rather than this one.
                newObj.BlocksLevels.Add(blocksLevelsItem.Clone());
            }
            foreach (CodeElement codesItem in this.Codes)
            {
                newObj.Codes.Add(codesItem.Clone());
            }
            foreach (VariableElement variablesItem in this.Variables)
            {
                newObj.Variables.Add(variablesItem.Clone());
            }
            foreach (DocumentationContentElement documentationItem in this.Documentation)
            {
                newObj.Documentation.Add(documentationItem.Clone());
            }
            return newObj;
        }

        /// <summary>
        /// Implementation of <see cref="IPXFlowControllerInstanceElement.Clone()" />.
        /// </summary>
        IPXFlowControllerInstanceElement IPXFlowControllerInstanceElement.Clone()
        {
            return this.Clone();
        }

        #endregion
        #region Path navigation.

        /// <summary>
        /// This method is used internally by the FlowController in order to return details about a given element in the tree.
        /// The path is supposed to contain at least one element at the beginning. The first element in the path will be removed in order
        /// to resolve the rest of the path. If no more elements are specified in the path, then the element itself is returned.
        /// </summary>
        internal object GetElement(List<string> path)
        {
            // An empty path means the caller asked for this level itself; the list is mutated by
            // RemoveAt below, so the caller's list is consumed as resolution descends.
            if (path.Count == 0)
            {
                // We have found the element we are looking for.
                return this;
            }
            else
            {
                // The firat element in the path must uniquely identify the child inside this element. We must remove this value from the path.
                string identifier;
                int identifierOrdinal;
                // ParseChildPath splits the first segment into a child name and an ordinal; that
                // segment is removed before dispatch, so each branch sees only what follows.
                PXFlowControllerInstance.ParseChildPath(path[0], out identifier, out identifierOrdinal);
                path.RemoveAt(0);
                switch (identifier)
                {
                    #region parameters
                    case "parameters":
                        // Parameters is a single child, so no ordinal is used here; a missing
                        // Parameters returns null instead of throwing.
                        if (Parameters != null) { return Parameters.GetElement(path); }
                        return null;
                    #endregion
                    #region blocksLevels
                    case "blocksLevels":
                        // A path ending at the container returns the collection itself rather than
                        // an item.
                        if (path.Count == 0)
                        {
                            return BlocksLevels;
                        }
                        string blocksLevelsPathIdentifier;
                        int blocksLevelsPathIdentifierOrdinal;
                        PXFlowControllerInstance.ParseChildPath(path[0], out blocksLevelsPathIdentifier, out blocksLevelsPathIdentifierOrdinal);
                        // The segment after a container must name its item type; any other name
                        // throws with both segments in the message.
                        if (blocksLevelsPathIdentifier != "blocksLevel")
                        {
                            throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", identifier + "/" + blocksLevelsPathIdentifier, this.GetType()));
                        }
                        path.RemoveAt(0);
                        // An ordinal outside 0..Count-1 returns null rather than throwing; for
                        // example with two blocks levels, ordinal 1 resolves the second one and
                        // ordinal 2 or -1 gives null.
                        if (BlocksLevels != null && blocksLevelsPathIdentifierOrdinal >= 0 && blocksLevelsPathIdentifierOrdinal < BlocksLevels.Count)
                        {
                            // The remaining path, already stripped of both segments, is handed to
                            // the selected blocks level, which returns itself when nothing is
                            // left.
                            return BlocksLevels[blocksLevelsPathIdentifierOrdinal].GetElement(path);
                        }
                        return null;
                    #endregion
                    #region codes
                    case "codes":
                        // Codes resolve like blocksLevels: the container alone returns the
                        // collection, and the next segment must name a "code" item.
                        if (path.Count == 0)
                        {
                            return Codes;
                        }
                        string codesPathIdentifier;
                        int codesPathIdentifierOrdinal;
                        PXFlowControllerInstance.ParseChildPath(path[0], out codesPathIdentifier, out codesPathIdentifierOrdinal);
                        if (codesPathIdentifier != "code")
                        {
                            throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", identifier + "/" + codesPathIdentifier, this.GetType()));
                        }
                        path.RemoveAt(0);
                        if (Codes != null && codesPathIdentifierOrdinal >= 0 && codesPathIdentifierOrdinal < Codes.Count)
                        {
                            return Codes[codesPathIdentifierOrdinal].GetElement(path);
                        }
                        return null;
                    #endregion
                    #region variables
                    case "variables":
                        // Variables resolve like the other containers, with "variable" as the
                        // required item name.
                        if (path.Count == 0)
                        {
                            return Variables;
                        }
                        string variablesPathIdentifier;
                        int variablesPathIdentifierOrdinal;
                        PXFlowControllerInstance.ParseChildPath(path[0], out variablesPathIdentifier, out variablesPathIdentifierOrdinal);
                        if (variablesPathIdentifier != "variable")
                        {
                            throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", identifier + "/" + variablesPathIdentifier, this.GetType()));
                        }
                        path.RemoveAt(0);
                        if (Variables != null && variablesPathIdentifierOrdinal >= 0 && variablesPathIdentifierOrdinal < Variables.Count)
                        {
                            return Variables[variablesPathIdentifierOrdinal].GetElement(path);
                        }
                        return null;
                    #endregion
                    #region documentation
                    case "documentation":
                        // Documentation items are addressed as "content", matching the child name
                        // SaveTo writes.
                        if (path.Count == 0)
                        {
                            return Documentation;
                        }
                        string documentationPathIdentifier;
                        int documentationPathIdentifierOrdinal;
                        PXFlowControllerInstance.ParseChildPath(path[0], out documentationPathIdentifier, out documentationPathIdentifierOrdinal);
                        if (documentationPathIdentifier != "content")
                        {
                            throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", identifier + "/" + documentationPathIdentifier, this.GetType()));
                        }
                        path.RemoveAt(0);
                        if (Documentation != null && documentationPathIdentifierOrdinal >= 0 && documentationPathIdentifierOrdinal < Documentation.Count)
                        {
                            return Documentation[documentationPathIdentifierOrdinal].GetElement(path);
                        }
                        return null;
                    #endregion
                }
                // Nothing was found as child with the specified name.
                throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", identifier, this.GetType()));
            }
        }

        #endregion

        /// <summary>
        /// Gets a string representation of this object.
        /// </summary>
        /// <returns>Returns <see cref="Name" />.</returns>
        public override string ToString()
        {
            // Formats with the current culture; an unnamed level, whose Name is "" after
            // Initialize, shows as "Level ()".
            return string.Format(CultureInfo.CurrentCulture, "Level ({0})", this.Name);
        }
    }
}
