/*
 * Holds the root of a pattern's configuration tree and moves it between a pattern-instance element
 * and typed child objects. Get reads the pattern's stored settings, builds an instance from them
 * and caches it as a model property until the stored version changes; ResetCache drops that cache.
 * Loading, saving and cloning walk the same twelve named children: ten are single objects replaced
 * through null-checking setters that reparent them, and Context and Categories are lists filled
 * item by item. GetElement resolves a slash-separated internal path to the matching object in this
 * tree. Each load first calls Initialize, so children absent from the source keep their defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Artech.Common;
using Artech.Common.Helpers;
using Artech.Common.Diagnostics;
using Artech.Common.Helpers.Structure;

using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Descriptors;
using Artech.Architecture.Common.Services;

using Artech.Udm.Framework;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

using System.Xml;


namespace SyriVia.Patterns.PXComposer
{
    /// <summary>
    /// Encapsulates the PatternSettings object (PXComposerSettings pattern)
    /// </summary>
    /// <remarks>
    /// Stores the configuration of the PXComposer pattern
    /// </remarks>
	public class PXComposerSettings : IPXComposerSettingsElement
	{
        /// <summary>
        /// Key of the model property that caches the instance built by Get; ResetCache clears the
        /// same key.
        /// </summary>
        private const string k_ModelProperty = "PXComposer:Settings";

        /// <summary>
        /// Pattern settings object this instance was loaded from; only the
        /// LoadFrom(PatternSettings) path assigns it, and ToXmlDocument reads it.
        /// </summary>
        private PatternSettings m_Settings;
        /// <summary>
        /// Keeps the PatternSettings object and loads the configuration from it
        /// </summary>
        private void LoadFrom(PatternSettings settings)
        {
            m_Settings = settings;

            Initialize();
            // Reads the children of the pattern part's root element; that overload calls
            // Initialize again and throws unless the element type is Config.
            LoadFrom(settings.PatternPart.RootElement);
        }

        public XmlDocument ToXmlDocument()
        {
            // Serializes the pattern part of m_Settings, which is assigned only when the instance
            // was built from a PatternSettings object, not through the KBModel constructor.
            return m_Settings.PatternPart.ToXmlDocument();
        }

        public static PXComposerSettings Get(KBModel model)
        {
            // Fetched on every call, even on a cache hit, because its VersionId decides whether
            // the cached instance is still current.
            PatternSettings patternSettings = PatternSettings.Get(model, PXComposerPattern.Definition);

            PXComposerSettings settings = model.GetPropertyValue<PXComposerSettings>(k_ModelProperty);
            // Rebuilds when nothing is cached or the cached copy came from another version; for
            // example a cached VersionId of 3 against a stored 4 triggers a reload, while 4
            // against 4 returns the cached object as is.
            if (settings == null || settings.VersionId != patternSettings.VersionId)
			{
				settings = new PXComposerSettings(patternSettings);
				// The PatternSettings constructor does not copy the version, so it is set here
				// before the instance is stored; otherwise the stored instance would keep 0 and
				// any nonzero version would cause a reload on every call.
				settings.VersionId = patternSettings.VersionId;
				// Stores the rebuilt instance under the cache key; callers of Get share this one
				// object until the version changes or ResetCache runs, so changes one caller makes
				// to it are seen by the others.
				model.SilentSetPropertyValue(k_ModelProperty, settings);
			}
            return settings;
        }

        internal static void ResetCache(KBModel model)
        {
			// Dropping the property makes the next Get rebuild from the stored pattern settings
			// whatever the version.
			model.ResetProperty(k_ModelProperty);
        }

		/// <summary>
		/// Version of the pattern settings this instance was built from; set only by Get and left
		/// at 0 by both constructors and by Clone.
		/// </summary>
		private int m_VersionId;
        internal int VersionId
        {
            get { return m_VersionId; }
            private set { m_VersionId = value; }
        }

		/// <summary>
		/// Model this configuration belongs to; readonly, so Initialize and the load methods never
		/// change it, and Clone passes it to the new instance.
		/// </summary>
		private readonly KBModel m_Model;
        /// <summary>
        /// Initializes a new instance of the PXComposerSettings class.
        /// </summary>
        /// <remarks>
        /// Sets the default configuration (not loaded from the settings object)
        /// </remarks>
        public PXComposerSettings(KBModel model)
        {
			m_Model = model;

            // Fills every child with a fresh default, so all child getters return non-null objects
            // before any load.
            Initialize();
        }

        /// <summary>
        /// Initializes a new instance of the PXComposerSettings class.
        /// </summary>
        /// <remarks>
        /// Loads the configuration using the given PatternSettings object
        /// </remarks>
        public PXComposerSettings(PatternSettings settings)
            : this(settings.Model)
        {
            // Runs after the chained constructor's Initialize, so loading starts from defaults and
            // replaces only the children the pattern part contains.
            LoadFrom(settings);
        }

        /// <summary>
        /// Name of the element the instance was loaded from; '&lt;Unknown&gt;' until
        /// LoadFrom(PatternInstanceElement) sets it.
        /// </summary>
        protected string m_ElementName;

        /// <summary>
        /// Defines the default configuration
        /// </summary>
        public void Initialize()
        {
            // The element name is reset here too, so any load must set it again after this call,
            // which LoadFrom does.
            m_ElementName = "<Unknown>";

            // Children are created directly rather than through their setters, so Parent has to be
            // assigned by hand for each one.
            m_Template = new SettingsTemplateElement();
            m_Template.Parent = this;

            m_Prefixs = new SettingsPrefixsElement();
            m_Prefixs.Parent = this;

            m_ThemeClasses = new SettingsThemeClassesElement();
            m_ThemeClasses.Parent = this;

            m_MasterPages = new SettingsMasterPagesElement();
            m_MasterPages.Parent = this;

            m_StandardActions = new SettingsStandardActionsElement();
            m_StandardActions.Parent = this;

            m_PagingButtons = new SettingsPagingButtonsElement();
            m_PagingButtons.Parent = this;

            m_Context = new SettingsContextElement();
            m_Context.Parent = this;
            // Context and Categories also get an ElementName; they have no setters, so these
            // instances stay in place and loading only adds items to them.
            m_Context.ElementName = "Context";

            m_Security = new SettingsSecurityElement();
            m_Security.Parent = this;

            m_Images = new SettingsImagesElement();
            m_Images.Parent = this;

            m_Form = new SettingsFormElement();
            m_Form.Parent = this;

            m_Templates = new SettingsTemplatesElement();
            m_Templates.Parent = this;

            m_Categories = new SettingsGXCategoriesElement();
            m_Categories.Parent = this;
            m_Categories.ElementName = "Categories";
        }

        public KBModel Model
        {
            get { return m_Model;  }
        }

        /// <summary>
        /// These explicit interface members make this object the root of the element tree: Settings
        /// points to itself and Parent is null.
        /// </summary>
        PXComposerSettings IPXComposerSettingsElement.Settings
        {
            get { return this; }
        }

        IPXComposerSettingsElement IPXComposerSettingsElement.Parent
        {
            get { return null; }
        }

        internal string ElementName
        {
            get { return m_ElementName; }
        }

        private SettingsTemplateElement m_Template;
        /// <summary>
        /// Gets or sets the Template settings
        /// </summary>
        public SettingsTemplateElement Template
        {
            get { return m_Template; }
            set 
            {
                // Each child setter rejects null and reparents the new child to this object, which
                // keeps every child's Parent pointing at the root that holds it.
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                m_Template = value; 
                m_Template.Parent = this; 
            }
        }

        private SettingsPrefixsElement m_Prefixs;
        /// <summary>
        /// Gets or sets the Prefixs settings
        /// </summary>
        public SettingsPrefixsElement Prefixs
        {
            get { return m_Prefixs; }
            set 
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                m_Prefixs = value;
                m_Prefixs.Parent = this; 
            }
        }

        private SettingsThemeClassesElement m_ThemeClasses;
        /// <summary>
        /// Gets or sets the ThemeClasses settings
        /// </summary>
        public SettingsThemeClassesElement ThemeClasses
        {
            get { return m_ThemeClasses; }
            set 
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                m_ThemeClasses = value;
                m_ThemeClasses.Parent = this; 
            }
        }

        private SettingsMasterPagesElement m_MasterPages;
        /// <summary>
        /// Gets or sets the MasterPages settings
        /// </summary>
        public SettingsMasterPagesElement MasterPages
        {
            get { return m_MasterPages; }
            set 
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                m_MasterPages = value;
                m_MasterPages.Parent = this; 
            }
        }

        private SettingsStandardActionsElement m_StandardActions;
        /// <summary>
        /// Gets or sets the StandardActions settings
        /// </summary>
        public SettingsStandardActionsElement StandardActions
        {
            get { return m_StandardActions; }
            set 
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                m_StandardActions = value;
                m_StandardActions.Parent = this; 
            }
        }

        private SettingsPagingButtonsElement m_PagingButtons;
        /// <summary>
        /// Gets or sets the PagingButtons settings
        /// </summary>
        public SettingsPagingButtonsElement PagingButtons
        {
            get { return m_PagingButtons; }
            set 
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                m_PagingButtons = value;
                m_PagingButtons.Parent = this; 
            }
        }

        /// <summary>
        /// Read-only: the list created by Initialize is kept, and items are added by LoadFrom,
        /// AddContextVariable or, on a new instance, Clone.
        /// </summary>
        private SettingsContextElement m_Context;
        /// <summary>
        /// Gets the Context settings
        /// </summary>
        public SettingsContextElement Context
        {
            get { return m_Context; }
        }

        private SettingsSecurityElement m_Security;
        /// <summary>
        /// Gets or sets the Security settings
        /// </summary>
        public SettingsSecurityElement Security
        {
            get { return m_Security; }
            set 
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                m_Security = value;
                m_Security.Parent = this; 
            }
        }

        private SettingsImagesElement m_Images;
        /// <summary>
        /// Gets or sets the Images settings
        /// </summary>
        public SettingsImagesElement Images
        {
            get { return m_Images; }
            set 
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                m_Images = value;
                m_Images.Parent = this; 
            }
        }

        private SettingsFormElement m_Form;
        /// <summary>
        /// Gets or sets the Form settings
        /// </summary>
        public SettingsFormElement Form
        {
            get { return m_Form; }
            set 
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                m_Form = value;
                m_Form.Parent = this; 
            }
        }

        private SettingsTemplatesElement m_Templates;
        /// <summary>
        /// Gets or sets the Templates settings
        /// </summary>
        public SettingsTemplatesElement Templates
        {
            get { return m_Templates; }
            set 
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                m_Templates = value;
                m_Templates.Parent = this; 
            }
        }

        /// <summary>
        /// Read-only like Context; FindGXCategory, both AddGXCategory overloads and LoadFrom work
        /// on this same collection.
        /// </summary>
        private SettingsGXCategoriesElement m_Categories;
        public SettingsGXCategoriesElement Categories
        {
            get { return m_Categories; }
        }

        /// <summary>
        /// Creates a new ContextVariable element
        /// </summary>
        /// <returns>The new ContextVariable element, filled with default values</returns>
        public SettingsContextVariableElement AddContextVariable()
        {
            // The element is appended before it is returned, so edits the caller makes to it
            // change the stored configuration directly.
            SettingsContextVariableElement element = new SettingsContextVariableElement();
            m_Context.Add(element);

            return element;
        }

        /// <summary>
        /// Creates a new category element
        /// </summary>
        /// <returns>The new category element, filled with default values</returns>
        public SettingsGXCategoryElement AddGXCategory()
        {
            // Same steps as AddContextVariable but on the Categories collection; the overload
            // below passes the category to the element's constructor instead.
            SettingsGXCategoryElement element = new SettingsGXCategoryElement();
            m_Categories.Add(element);

            return element;
        }

        /// <summary>
        /// Creates a new category element
        /// </summary>
        /// <param name="name">The category that will be associated with the element</param>
        /// <returns>The new category element, filled with default values</returns>
        public SettingsGXCategoryElement AddGXCategory(KBCategory name)
        {
            SettingsGXCategoryElement element = new SettingsGXCategoryElement(name);
            m_Categories.Add(element);

            return element;
        }

        /// <summary>
        /// Returns a category element by its category
        /// </summary>
        /// <param name="name">The category associated with the element</param>
        /// <returns>If exists, the category element, otherwise null</returns>
        public SettingsGXCategoryElement FindGXCategory(KBCategory name)
        {
            // Uses the collection's Find with an == test on each element's Name against the given
            // category.
            return this.Categories.Find(gXCategoryElement => gXCategoryElement.Name == name);
        }

        public void SaveTo(PatternSettings settings)
        {
            // Writes into the root element of the given pattern part; m_Settings and the instance
            // cached on the model are not updated by this call.
            SaveTo(settings.PatternPart.RootElement);
        }

        /// <summary>
        /// Internal path of the element last loaded from or saved to; GetElement does not read it.
        /// </summary>
        private string m_InternalPath;
        public string InternalPath
        {
            get { return m_InternalPath; }
            internal set { m_InternalPath = value; }
        }

        /// <summary>
        /// Loads the configuration from a given pattern element
        /// </summary>
        internal	void LoadFrom(PatternInstanceElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            // Recorded before the type check, so it changes even when the check below throws.
            this.InternalPath = element.InternalPath;

            // Only an element of type Config is accepted; SaveTo applies the same rule.
            if (element.Type != "Config")
            {
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "Config"));
            }

            // Resets all children first, so reloading the same instance keeps no list items from a
            // previous load, and children missing from the element keep their defaults.
            Initialize();
            m_ElementName = element.Name;

            SettingsContextVariableElement newContextVariableElement;

            // Children are matched by name; names not listed here are skipped without error. If a
            // single-valued name repeats, the later child replaces the earlier one, while repeated
            // Context or Categories nodes add their items to the same list.
            foreach (PatternInstanceElement child in element.Children)
            {
                string childName = child.Name;

                switch (childName)
                {
                    case "Template":
                        // Each single-valued child is loaded into a new object and then assigned
                        // through its setter, which sets Parent.
                        SettingsTemplateElement newTemplateElement = new SettingsTemplateElement();
                        newTemplateElement.LoadFrom(child);
                        this.Template = newTemplateElement;
                        
                        break;

                    case "Prefixs":
                        SettingsPrefixsElement newPrefixsElement = new SettingsPrefixsElement();
                        newPrefixsElement.LoadFrom(child);
                        this.Prefixs = newPrefixsElement;
                        
                        break;

                    case "ThemeClasses":
                        SettingsThemeClassesElement newThemeClassesElement = new SettingsThemeClassesElement();
                        newThemeClassesElement.LoadFrom(child);
                        this.ThemeClasses = newThemeClassesElement;
                        
                        break;

                    case "MasterPages":
                        SettingsMasterPagesElement newMasterPagesElement = new SettingsMasterPagesElement();
                        newMasterPagesElement.LoadFrom(child);
                        this.MasterPages = newMasterPagesElement;
                        
                        break;

                    case "StandardActions":
                        SettingsStandardActionsElement newStandardActionsElement = new SettingsStandardActionsElement();
                        newStandardActionsElement.LoadFrom(child);
                        this.StandardActions = newStandardActionsElement;
                        
                        break;

                    case "PagingButtons":
                        SettingsPagingButtonsElement newPagingButtonsElement = new SettingsPagingButtonsElement();
                        newPagingButtonsElement.LoadFrom(child);
                        this.PagingButtons = newPagingButtonsElement;
                        
                        break;

                    case "Context":
                        // Every child of the Context node becomes one context variable, whatever
                        // its name, appended in enumeration order to the list Initialize created.
                        foreach (PatternInstanceElement contextVariableElement in child.Children)
                        {
                            newContextVariableElement = new SettingsContextVariableElement();
                            newContextVariableElement.LoadFrom(contextVariableElement);
                            this.Context.Add(newContextVariableElement);
                        }					
                        break;

                    case "Security":
                        SettingsSecurityElement newSecurityElement = new SettingsSecurityElement();
                        newSecurityElement.LoadFrom(child);
                        this.Security = newSecurityElement;
                        
                        break;

                    case "Images":
                        SettingsImagesElement newImagesElement = new SettingsImagesElement();
                        newImagesElement.LoadFrom(child);
                        this.Images = newImagesElement;
                        
                        break;

                    case "Form":
                        SettingsFormElement newFormElement = new SettingsFormElement();
                        newFormElement.LoadFrom(child);
                        this.Form = newFormElement;
                        
                        break;

                    case "Templates":
                        SettingsTemplatesElement newTemplatesElement = new SettingsTemplatesElement();
                        newTemplatesElement.LoadFrom(child);
                        this.Templates = newTemplatesElement;
                        
                        break;

                    case "Categories":
                        SettingsGXCategoryElement newGXCategoryElement;
                        // As with Context, every child of the Categories node is loaded as a
                        // category without its name being checked.
                        foreach (PatternInstanceElement varChild in child.Children)
					    {
                            newGXCategoryElement = new SettingsGXCategoryElement();
                            newGXCategoryElement.LoadFrom(varChild);
                            this.Categories.Add(newGXCategoryElement);
					    }
                        
                        break;

                }
            }            
        }

        /// <summary>
        /// Saves the configuration to a given pattern element
        /// </summary>
        internal void SaveTo(PatternInstanceElement element)
		{
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            if (element.Type != "Config")
            {
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "Config"));
            }

            element.Initialize();

            PatternInstanceElement tempElement;
			
            // Single-valued children are written into the child nodes of the element looked up by
            // name, in the same order LoadFrom recognizes them.
            if (m_Template != null)
            {
                tempElement = element.Children["Template"];
                m_Template.SaveTo(tempElement);
            }
            if (m_Prefixs != null)
            {
                tempElement = element.Children["Prefixs"];
                m_Prefixs.SaveTo(tempElement);
            }
            if (m_ThemeClasses != null)
            {
                tempElement = element.Children["ThemeClasses"];
                m_ThemeClasses.SaveTo(tempElement);
            }
            if (m_MasterPages != null)
            {
                tempElement = element.Children["MasterPages"];
                m_MasterPages.SaveTo(tempElement);
            }
            if (m_StandardActions != null)
            {
                tempElement = element.Children["StandardActions"];
                m_StandardActions.SaveTo(tempElement);
            }
            if (m_PagingButtons != null)
            {
                tempElement = element.Children["PagingButtons"];
                m_PagingButtons.SaveTo(tempElement);
            }
            if (m_Context != null)
            {
                // One ContextVariable node is appended under Context for each list item, in list
                // order.
                foreach (SettingsContextVariableElement contextVariableElement in m_Context)
                {
                    PatternInstanceElement childElement = element.Children["Context"].Children.AddNewElement("ContextVariable");
                    contextVariableElement.SaveTo(childElement);
                }				
            }
            if (m_Security != null)
            {
                tempElement = element.Children["Security"];
                m_Security.SaveTo(tempElement);
            }
            if (m_Images != null)
            {
                tempElement = element.Children["Images"];
                m_Images.SaveTo(tempElement);
            }
            if (m_Form != null)
            {
                tempElement = element.Children["Form"];
                m_Form.SaveTo(tempElement);
            }
            if (m_Templates != null)
            {
                tempElement = element.Children["Templates"];
                m_Templates.SaveTo(tempElement);
            }
            if (m_Categories != null)
            {
                // The Categories node is added only when there is at least one category; with
                // zero, the loop below does not run, so the missing node is never looked up.
                if (m_Categories.Count > 0)
                {
                    element.Children.AddNewElement("Categories");
                }
                foreach (SettingsGXCategoryElement gXCategoryElement in this.Categories)
                {
                    // Category items are written under the lowercase name 'category', the same
                    // name GetElement requires when resolving a path below Categories.
                    PatternInstanceElement childElement = element.Children["Categories"].Children.AddNewElement("category");
                    gXCategoryElement.SaveTo(childElement);
                }
            }

            // Updated after writing, so the path matches the element just saved.
            this.InternalPath = element.InternalPath;

            // Clears that property on the element's attributes once all children have been
            // written.
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

        /// <summary>
        /// Writes an attribute only when the value is non-null and not flagged as default; for
        /// example a null value with isAttDefault false, or any value with isAttDefault true,
        /// writes nothing.
        /// </summary>
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if (!isAttDefault && attValue != null)
            {
                element.Attributes[attName] = attValue;
            }
        }

        public PXComposerSettings Clone()
        { 
            // Starts from a defaults-only instance on the same model, then replaces each
            // single-valued child with a clone through the setters, which reparent the clones to
            // the new root.
            PXComposerSettings clone = new PXComposerSettings(this.Model); 
            clone.Template = this.Template.Clone();
            clone.Prefixs = this.Prefixs.Clone();
            clone.ThemeClasses = this.ThemeClasses.Clone();
            clone.MasterPages = this.MasterPages.Clone();
            clone.StandardActions = this.StandardActions.Clone();
            clone.PagingButtons = this.PagingButtons.Clone();

            // The clone's own Context receives elem.Clone() results one by one rather than the
            // original items.
            foreach (SettingsContextVariableElement elem in this.Context)
            {
                clone.Context.Add(elem.Clone()); 
            }
            clone.Security = this.Security.Clone();
            clone.Images = this.Images.Clone();
            clone.Form = this.Form.Clone();
            clone.Templates = this.Templates.Clone();
            
            foreach (SettingsGXCategoryElement elem in this.Categories)
            {
                clone.Categories.Add(elem.Clone()); 
            }
            
            // Element name, InternalPath and VersionId are not copied, so the clone keeps
            // '<Unknown>', no path and 0.
            return clone;
        }

        IPXComposerSettingsElement IPXComposerSettingsElement.Clone()
        {
            return this.Clone();
        }

        /// <summary>
        /// Resolves the object in this tree that matches a pattern-instance element's InternalPath
        /// and checks that it is of type TElement.
        /// </summary>
        public TElement GetElement<TElement>(PatternInstanceElement element) where TElement : class
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            
            string path = element.InternalPath;
            // For an InternalPath of '/config/Context/ContextVariable[2]' this yields config,
            // Context and ContextVariable[2]; empty segments from leading or doubled slashes are
            // dropped.
            List<string> pathElements = new List<string>(path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries));
            // The first segment must be exactly 'config' in lowercase; anything else, or a path
            // with no segments, throws.
            if (pathElements.Count < 1 || pathElements[0] != "config")
            {
                throw new PatternInstanceException(string.Format("Element with path {0} not found in settings", element.Path));
            }

            pathElements.RemoveAt(0);
            // After 'config' is removed, GetElement consumes the rest; the example above ends by
            // calling GetElement on Context[1] with an empty list.
            object result = GetElement(pathElements);
            
            // A null result passes through as null, while a non-null object of another type
            // throws; the class constraint is what lets the cast below return null.
            if (result != null && !(result is TElement))
            {
                throw new PatternInstanceException(string.Format("Element with path {0} is not of type {1}", path, typeof(TElement).FullName));
            }

            return (TElement)result;
        }

        /// <summary>
        /// Captures a leading word as the name and an optional bracketed number as the index;
        /// indexes are written 1-based in paths.
        /// </summary>
        private static System.Text.RegularExpressions.Regex ms_Regex = new System.Text.RegularExpressions.Regex(@"(?<name>\w*)(\[(?<index>[0-9]+)\])?");
        /// <summary>
        /// Parses one path segment. 'category[3]' gives name 'category' and index 2; 'Template'
        /// gives 'Template' and index 0; '[0]' gives index -1, which the list lookups treat as out
        /// of range.
        /// </summary>
        internal static void ParseChildPath(string childPath, out string childName, out int childIndex)
        {
            System.Text.RegularExpressions.Match m = ms_Regex.Match(childPath);
            // Falls back to the whole segment when no word characters lead it, so '[2]' keeps
            // '[2]' as its name and then matches no case in GetElement, which throws.
            childName = childPath;
            if (m.Groups["name"].Length > 0)
            {
                childName = m.Groups["name"].Value;
            }

            childIndex = 0;
            // If the number does not fit an int, TryParse fails and leaves childIndex at 0 without
            // the decrement, so an overflowing index resolves to the first item.
            if (m.Groups["index"].Length > 0 && int.TryParse(m.Groups["index"].Value, out childIndex))
            {
                childIndex--;
            }
        }

        /// <summary>
        /// Consumes the list in place: each level removes the segment it handled, so the caller's
        /// list is emptied as resolution goes down. An empty list returns this object.
        /// </summary>
        internal object GetElement(List<string> path)
        {
            if (path.Count == 0)
            {
                return this;
            }

            string childName;
            int childIndex;
            // Any index on a single-valued child, as in 'Template[5]', is parsed but ignored.
            ParseChildPath(path[0], out childName, out childIndex);

            path.RemoveAt(0);

            switch (childName)
            {
                case "Template":
                    if (this.Template != null)
				    {
					    return this.Template.GetElement(path);
				    }
                        

                    return null;

                case "Prefixs":
                    if (this.Prefixs != null)
				    {
                        return this.Prefixs.GetElement(path);
				    }


                    return null;

                case "ThemeClasses":
                    if (this.ThemeClasses != null)
				    {
					    return this.ThemeClasses.GetElement(path);
				    }
                            
                    return null;

                case "MasterPages":
                    if (this.MasterPages != null)
				    {
                        return this.MasterPages.GetElement(path);
				    }
                        

                    return null;

                case "StandardActions":
                    if (this.StandardActions != null)
				    {
                        return this.StandardActions.GetElement(path);
				    }
                        

                    return null;

                case "PagingButtons":
                    if (this.PagingButtons != null)
				    {
                        return this.PagingButtons.GetElement(path);
				    }
                        

                    return null;

                case "Context":
                    // A path ending at Context returns the list itself rather than an item.
                    if (path.Count == 0)
                    {
                        return this.Context;
                    }

                    string contextVariableElementName;
                    int contextVariableElementIndex;
                    ParseChildPath(path[0], out contextVariableElementName, out contextVariableElementIndex);
                    // Below Context only segments named ContextVariable are accepted and other
                    // names throw, while an index outside the list returns null instead of
                    // throwing.
                    if (contextVariableElementName != "ContextVariable")
                    {
                        throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName + "/" + contextVariableElementName, this.GetType()));
                    }

                    path.RemoveAt(0);

                    if (this.Context != null && contextVariableElementIndex >= 0 && contextVariableElementIndex < this.Context.Count)
                    {
                        return this.Context[contextVariableElementIndex].GetElement(path);
                    }

                    return null;

                case "Security":
                    if (this.Security != null)
				    {
                        return this.Security.GetElement(path);
				    }
                        

                    return null;

                case "Images":
                    if (this.Images != null)
				    {
					    return this.Images.GetElement(path);
				    }
                        

                    return null;

                case "Form":
                    if (this.Form != null)
				    {
					    return this.Form.GetElement(path);
				    }
                        

                    return null;

                case "Templates":
                    if (this.Templates != null)
				    {
                        return this.Templates.GetElement(path);
				    }
                        

                    return null;

                case "Categories":
                    // Same rules as Context, with the item segment named 'category'; a path ending
                    // at Categories returns the collection itself.
                    if (path.Count == 0)
                    {
                        return this.Categories;
                    }

                    string gXCategoryElementName;
                    int gXCategoryElementIndex;
                    ParseChildPath(path[0], out gXCategoryElementName, out gXCategoryElementIndex);
                    if (gXCategoryElementName != "category")
                    {
                        throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName + "/" + gXCategoryElementName, this.GetType()));
                    }

                    path.RemoveAt(0);

                    if (this.Categories != null && gXCategoryElementIndex >= 0 && gXCategoryElementIndex < this.Categories.Count)
                    {
                        return this.Categories[gXCategoryElementIndex].GetElement(path);
                    }

                    return null;

                default:
                    // Unknown child names throw here, unlike LoadFrom, which skips them.
                    throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, this.GetType()));
            }	
        }

        public override string ToString()
        {
            // Fixed label that does not depend on the loaded content.
            return "PC Configuration";
        }

	}
}
