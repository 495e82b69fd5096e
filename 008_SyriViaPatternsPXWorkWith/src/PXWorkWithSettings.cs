/*
 * Holds the pattern configuration as a tree of section objects rooted at this instance, and moves
 * it to and from the PatternInstanceElement tree of a "Config" element. Initialize builds default
 * sections, each with this object as Parent. LoadFrom resets to those defaults and then replaces
 * or fills each section the element has a child for, while SaveTo writes every non-null section
 * back into matching children. GetElement maps an element's internal path, such as
 * config/Platforms/Platform[2], back onto the object here that represents it. Get caches one
 * loaded instance per model as a model property and rebuilds it when the stored settings'
 * VersionId changes.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using Artech.Common.Collections;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Properties;
using System.Xml;
using Artech.Architecture.Common.Objects;



namespace SyriVia.Patterns.PXWorkWith
{
	public class PXWorkWithSettings : IPXWorkWithSettingsElement
	{
		/// <summary>
		/// Key under which Get caches the loaded settings on the KBModel and ResetCache clears
		/// them.
		/// </summary>
		private const string k_ModelProperty = "PXWorkWith:Settings";
		/// <summary>
		/// Splits one path token into a word-character name and an optional bracketed index; for
		/// "Platform[2]" the name group is "Platform" and the index group is "2", and for "Grid"
		/// the index group is empty.
		/// </summary>
		static Regex ms_Regex = new Regex(@"(?<name>\w*)(\[(?<index>[0-9]+)\])?");

		//------------------------------ Estructura Interna ------------------------------
		private readonly KBModel m_Model;
		/// <summary>
		/// Defaults to "&lt;Unknown&gt;" in Initialize and becomes the loaded element's Name in
		/// LoadFrom.
		/// </summary>
		protected string m_ElementName;
		private string m_SystemVersion;
		/// <summary>
		/// True until SystemVersion is set through its setter or loaded as a non-default attribute;
		/// while it is true SaveAttribute does not write the attribute, so an untouched value stays
		/// as the element's default.
		/// </summary>
		private bool m_IsSystemVersionDefault;
		/// <summary>
		/// Section objects, each rebuilt by Initialize with Parent pointing back here; single-value
		/// sections can be swapped through their setters, while Context, Platforms,
		/// OldCodeDelimiters and Categories are list-like and are only filled through Add.
		/// </summary>
		private SettingsTemplateElement m_Template;
		private SettingsPrefixsElement m_Prefixs;
		private SettingsThemeClassesElement m_ThemeClasses;
		private SettingsSDThemeClassesElement m_SDThemeClasses;
		private SettingsLabelsElement m_Labels;
		private SettingsGridElement m_Grid;
		private SettingsTabElement m_Tab;
		private SettingsMasterPagesElement m_MasterPages;
		private SettingsContextElement m_Context;
		private SettingsSecurityElement m_Security;
		private SettingsImagesElement m_Images;
		private SettingsFormElement m_Form;
		private SettingsPlatformsElement m_Platforms;
		private SettingsAuditElement m_Audit;
		private SettingsOAVElement m_OAV;
		private SettingsSystemAttributesElement m_SystemAttributes;
		private SettingsTemplatesElement m_Templates;
		private SettingsStandardActionsElement m_StandardActions;
		private SettingsPagingButtonsElement m_PagingButtons;
		private SettingsCodeDelimitersElement m_OldCodeDelimiters;
		private SettingsDocumentationElement m_Documentation;
		private SettingsHelpElement m_Help;
		private SettingsGXCategoriesElement m_Categories;

		/// <summary>
		/// Internal path of the element this object was last loaded from or saved to.
		/// </summary>
		private string m_InternalPath;

		/// <summary>
		/// Set only by LoadFrom(PatternSettings), and ToXmlDocument reads through it.
		/// </summary>
		private PatternSettings m_Settings;
		/// <summary>
		/// VersionId of the stored settings this instance was built from; Get compares it to decide
		/// whether the cached copy is stale.
		/// </summary>
		private int m_VersionId;
		//------------------------------ Estructura Interna ------------------------------

		#region Constructor
		public PXWorkWithSettings (KBModel model)
		{
			// Defaults are built at once, so every section property is non-null right after
			// construction.
			this.m_Model = model;
			this.Initialize();
		}

		/// <summary>
		/// Chains to the model constructor for defaults, then loads from the settings' root element
		/// and keeps the settings for ToXmlDocument.
		/// </summary>
		public PXWorkWithSettings (PatternSettings settings) : this(settings.Model)
		{
			this.LoadFrom(settings);
 		}
		#endregion

		#region Initialize
		/// <summary>
		/// Replaces every section with a new empty one, which drops anything previously added to
		/// the list-like sections, and resets SystemVersion to an empty default. LoadFrom relies on
		/// this so sections missing from the element keep defaults instead of stale values.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_SystemVersion = "";
			m_IsSystemVersionDefault = true;
			m_Template = new SettingsTemplateElement();
			m_Template.Parent = this;
			m_Prefixs = new SettingsPrefixsElement();
			m_Prefixs.Parent = this;
			m_ThemeClasses = new SettingsThemeClassesElement();
			m_ThemeClasses.Parent = this;
			m_SDThemeClasses = new SettingsSDThemeClassesElement();
			m_SDThemeClasses.Parent = this;
			m_Labels = new SettingsLabelsElement();
			m_Labels.Parent = this;
			m_Grid = new SettingsGridElement();
			m_Grid.Parent = this;
			m_Tab = new SettingsTabElement();
			m_Tab.Parent = this;
			m_MasterPages = new SettingsMasterPagesElement();
			m_MasterPages.Parent = this;
			m_Context = new SettingsContextElement();
			m_Context.Parent = this;
			// Only the four list-like sections get an explicit ElementName here; the others are
			// not given one in this method.
			m_Context.ElementName = "Context";
			m_Security = new SettingsSecurityElement();
			m_Security.Parent = this;
			m_Images = new SettingsImagesElement();
			m_Images.Parent = this;
			m_Form = new SettingsFormElement();
			m_Form.Parent = this;
			m_Platforms = new SettingsPlatformsElement();
			m_Platforms.Parent = this;
			m_Platforms.ElementName = "Platforms";
			m_Audit = new SettingsAuditElement();
			m_Audit.Parent = this;
			m_OAV = new SettingsOAVElement();
			m_OAV.Parent = this;
			m_SystemAttributes = new SettingsSystemAttributesElement();
			m_SystemAttributes.Parent = this;
			m_Templates = new SettingsTemplatesElement();
			m_Templates.Parent = this;
			m_StandardActions = new SettingsStandardActionsElement();
			m_StandardActions.Parent = this;
			m_PagingButtons = new SettingsPagingButtonsElement();
			m_PagingButtons.Parent = this;
			m_OldCodeDelimiters = new SettingsCodeDelimitersElement();
			m_OldCodeDelimiters.Parent = this;
			m_OldCodeDelimiters.ElementName = "OldCodeDelimiters";
			m_Documentation = new SettingsDocumentationElement();
			m_Documentation.Parent = this;
			m_Help = new SettingsHelpElement();
			m_Help.Parent = this;
			m_Categories = new SettingsGXCategoriesElement();
			m_Categories.Parent = this;
			m_Categories.ElementName = "Categories";
		}
		#endregion

		#region Properties
		public KBModel Model
		{
			get { return this.m_Model; }
		}
		
		/// <summary>
		/// These explicit interface members make this object the root of the element tree: it is
		/// its own Settings and has no Parent.
		/// </summary>
		PXWorkWithSettings IPXWorkWithSettingsElement.Settings
		{
			get { return this; }
		}

		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Parent
		{
			get { return null; }
		}

		internal string ElementName
		{
			get { return m_ElementName;  }
		}

		public string SystemVersion
		{
			get { return m_SystemVersion; }
			// Assigning any value, even an empty string, marks the version as explicitly set, so
			// SaveTo will write it.
			set { m_SystemVersion = value; m_IsSystemVersionDefault = false; }
		}

		public SettingsTemplateElement Template
		{
			get { return m_Template; }
			// Each section setter rejects null and re-points the new section's Parent here so the
			// tree stays connected; LoadFrom and Clone assign through these setters for that
			// reason.
			set { if (value == null) throw new ArgumentNullException("value"); m_Template = value; m_Template.Parent = this; }
		}

		public SettingsPrefixsElement Prefixs {
			get { return m_Prefixs; }
			set { if (value == null) throw new ArgumentNullException("value"); m_Prefixs = value; m_Prefixs.Parent = this; }
		}

		public SettingsThemeClassesElement ThemeClasses {
			get { return m_ThemeClasses; }
			set { if (value == null) throw new ArgumentNullException("value"); m_ThemeClasses = value; m_ThemeClasses.Parent = this; }
		}

		public SettingsSDThemeClassesElement SDThemeClasses {
			get { return m_SDThemeClasses; }
			set { if (value == null) throw new ArgumentNullException("value"); m_SDThemeClasses = value; m_SDThemeClasses.Parent = this; }
		}

		public SettingsLabelsElement Labels {
			get { return m_Labels; }
			set { if (value == null) throw new ArgumentNullException("value"); m_Labels = value; m_Labels.Parent = this; }
		}

		public SettingsGridElement Grid {
			get { return m_Grid; }
			set { if (value == null) throw new ArgumentNullException("value"); m_Grid = value; m_Grid.Parent = this; }
		}

		public SettingsTabElement Tab {
			get { return m_Tab; }
			set { if (value == null) throw new ArgumentNullException("value"); m_Tab = value; m_Tab.Parent = this; }
		}

		public SettingsMasterPagesElement MasterPages {
			get { return m_MasterPages; }
			set { if (value == null) throw new ArgumentNullException("value"); m_MasterPages = value; m_MasterPages.Parent = this; }
		}

		/// <summary>
		/// No setter: Context, like Platforms, OldCodeDelimiters and Categories, stays the same
		/// object and is changed only by adding items.
		/// </summary>
		public SettingsContextElement Context {
			get { return m_Context; }
		}

		public SettingsSecurityElement Security {
			get { return m_Security; }
			set { if (value == null) throw new ArgumentNullException("value"); m_Security = value; m_Security.Parent = this; }
		}

		public SettingsImagesElement Images {
			get { return m_Images; }
			set { if (value == null) throw new ArgumentNullException("value"); m_Images = value; m_Images.Parent = this; }
		}

		public SettingsFormElement Form {
			get { return m_Form; }
			set { if (value == null) throw new ArgumentNullException("value"); m_Form = value; m_Form.Parent = this; }
		}

		public SettingsPlatformsElement Platforms {
			get { return m_Platforms; }
		}

		public SettingsAuditElement Audit {
			get { return m_Audit; }
			set { if (value == null) throw new ArgumentNullException("value"); m_Audit = value; m_Audit.Parent = this; }
		}

		public SettingsOAVElement OAV {
			get { return m_OAV; }
			set { if (value == null) throw new ArgumentNullException("value"); m_OAV = value; m_OAV.Parent = this; }
		}

		public SettingsSystemAttributesElement SystemAttributes {
			get { return m_SystemAttributes; }
			set { if (value == null) throw new ArgumentNullException("value"); m_SystemAttributes = value; m_SystemAttributes.Parent = this; }
		}

		public SettingsTemplatesElement Templates {
			get { return m_Templates; }
			set { if (value == null) throw new ArgumentNullException("value"); m_Templates = value; m_Templates.Parent = this; }
		}

		public SettingsStandardActionsElement StandardActions {
			get { return m_StandardActions; }
			set { if (value == null) throw new ArgumentNullException("value"); m_StandardActions = value; m_StandardActions.Parent = this; }
		}

		public SettingsPagingButtonsElement PagingButtons {
			get { return m_PagingButtons; }
			set { if (value == null) throw new ArgumentNullException("value"); m_PagingButtons = value; m_PagingButtons.Parent = this; }
		}

		public SettingsCodeDelimitersElement OldCodeDelimiters {
			get { return m_OldCodeDelimiters; }
		}

		public SettingsDocumentationElement Documentation {
			get { return m_Documentation; }
			set { if (value == null) throw new ArgumentNullException("value"); m_Documentation = value; m_Documentation.Parent = this; }
		}

		public SettingsHelpElement Help {
			get { return m_Help; }
			set { if (value == null) throw new ArgumentNullException("value"); m_Help = value; m_Help.Parent = this; }
		}

		public SettingsGXCategoriesElement Categories {
			get { return m_Categories; }
		}

		#endregion


		/// <summary>
		/// Appends a new empty context variable and returns it for the caller to fill; the other
		/// Add methods below follow the same pattern for their collections.
		/// </summary>
		public SettingsContextVariableElement AddContextVariable ()
		{
			SettingsContextVariableElement e = new SettingsContextVariableElement();
			m_Context.Add(e);
			return e;
		}

		public SettingsPlatformElement AddPlatform ()
		{
			SettingsPlatformElement e = new SettingsPlatformElement();
			m_Platforms.Add(e);
			return e;
		}

		public SettingsPlatformElement AddPlatform (string name)
		{
			SettingsPlatformElement e = new SettingsPlatformElement(name);
			m_Platforms.Add(e);
			return e;
		}

		/// <summary>
		/// Matches Name by string ==, which is ordinal and case-sensitive, so "web" does not find
		/// "Web".
		/// </summary>
		public SettingsPlatformElement FindPlatform (string name)
		{
			return this.Platforms.Find(delegate (SettingsPlatformElement platformElement) { return platformElement.Name == name; });
		}

		public SettingsCodeDelimiterElement AddCodeDelimiter ()
		{
			SettingsCodeDelimiterElement e = new SettingsCodeDelimiterElement();
			m_OldCodeDelimiters.Add(e);
			return e;
		}

		public SettingsGXCategoryElement AddGXCategory ()
		{
			SettingsGXCategoryElement e = new SettingsGXCategoryElement();
			m_Categories.Add(e);
			return e;
		}

		public SettingsGXCategoryElement AddGXCategory (KBCategory name)
		{
			SettingsGXCategoryElement e = new SettingsGXCategoryElement(name);
			m_Categories.Add(e);
			return e;
		}

		public SettingsGXCategoryElement FindGXCategory (KBCategory name)
		{
			return this.Categories.Find(delegate (SettingsGXCategoryElement gXCategoryElement) { return gXCategoryElement.Name == name; });
		}

		#region Load & Save
		/// <summary>
		/// Writes into the root element of the settings' pattern part, the same root that
		/// LoadFrom(PatternSettings) reads.
		/// </summary>
		public void SaveTo (PatternSettings settings)
		{
			SaveTo(settings.PatternPart.RootElement);
		}

		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}

		/// <summary>
		/// Rebuilds this object from a "Config" element. Children are matched by Name, so their
		/// order does not matter; names not in the switch are ignored, a repeated single-section
		/// name leaves the last one in place, and a repeated list-like name appends its items to
		/// those already added.
		/// </summary>
		internal void LoadFrom (PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;

			if (element == null)
				throw new ArgumentNullException("element");

			if (element.Type != "Config")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "Config"));

			// Reset to defaults so we don't need to analyse if some value is missing
			this.Initialize();

			// Get The properties
			m_ElementName = element.Name;
			// Reads both the value and whether it is still the default, so a later SaveTo writes
			// it back only if it was explicitly set.
			m_SystemVersion = element.Attributes.GetPropertyValue<string>("SystemVersion");
			m_IsSystemVersionDefault = element.Attributes.IsPropertyDefault("SystemVersion");

			// Get the childrens

			foreach (PatternInstanceElement childElement in element.Children)
			{
				switch (childElement.Name)
				{
					// Single-value sections are loaded into a fresh object and then assigned
					// through the setter, which sets Parent to this.
					case "Template":
						{
							SettingsTemplateElement templateElement = new SettingsTemplateElement();
							templateElement.LoadFrom(childElement);
							this.Template = templateElement;
						}
						break;
					case "Prefixs":
						{
							SettingsPrefixsElement prefixsElement = new SettingsPrefixsElement();
							prefixsElement.LoadFrom(childElement);
							this.Prefixs = prefixsElement;
						}
						break;
					case "ThemeClasses":
						{
							SettingsThemeClassesElement themeClassesElement = new SettingsThemeClassesElement();
							themeClassesElement.LoadFrom(childElement);
							this.ThemeClasses = themeClassesElement;
						}
						break;
					case "SDThemeClasses":
						{
							SettingsSDThemeClassesElement sDThemeClassesElement = new SettingsSDThemeClassesElement();
							sDThemeClassesElement.LoadFrom(childElement);
							this.SDThemeClasses = sDThemeClassesElement;
						}
						break;
					case "Labels":
						{
							SettingsLabelsElement labelsElement = new SettingsLabelsElement();
							labelsElement.LoadFrom(childElement);
							this.Labels = labelsElement;
						}
						break;
					case "Grid":
						{
							SettingsGridElement gridElement = new SettingsGridElement();
							gridElement.LoadFrom(childElement);
							this.Grid = gridElement;
						}
						break;
					case "Tab":
						{
							SettingsTabElement tabElement = new SettingsTabElement();
							tabElement.LoadFrom(childElement);
							this.Tab = tabElement;
						}
						break;
					case "MasterPages":
						{
							SettingsMasterPagesElement masterPagesElement = new SettingsMasterPagesElement();
							masterPagesElement.LoadFrom(childElement);
							this.MasterPages = masterPagesElement;
						}
						break;
					case "Context":
						{
							// Every grandchild of Context becomes one context variable, appended
							// in element order; the grandchild's own name is not checked here.
							foreach (PatternInstanceElement childChildElement in childElement.Children)
							{
								SettingsContextVariableElement variableElement = new SettingsContextVariableElement();
								variableElement.LoadFrom(childChildElement);
								this.Context.Add(variableElement);
							}
						}
						break;
					case "Security":
						{
							SettingsSecurityElement securityElement = new SettingsSecurityElement();
							securityElement.LoadFrom(childElement);
							this.Security = securityElement;
						}
						break;
					case "Images":
						{
							SettingsImagesElement imagesElement = new SettingsImagesElement();
							imagesElement.LoadFrom(childElement);
							this.Images = imagesElement;
						}
						break;
					case "Form":
						{
							SettingsFormElement formElement = new SettingsFormElement();
							formElement.LoadFrom(childElement);
							this.Form = formElement;
						}
						break;
					case "Platforms":
						{
							foreach (PatternInstanceElement childChildElement in childElement.Children)
							{
								SettingsPlatformElement platformElement = new SettingsPlatformElement();
								platformElement.LoadFrom(childChildElement);
								this.Platforms.Add(platformElement);
							}
						}
						break;
					case "Audit":
						{
							SettingsAuditElement AuditElement = new SettingsAuditElement();
							AuditElement.LoadFrom(childElement);
							this.Audit = AuditElement;
						}
						break;
					case "OAV":
						{
							SettingsOAVElement OAVElement = new SettingsOAVElement();
							OAVElement.LoadFrom(childElement);
							this.OAV = OAVElement;
						}
						break;
					case "SystemAttributes":
						{
							SettingsSystemAttributesElement systemAttributesElement = new SettingsSystemAttributesElement();
							systemAttributesElement.LoadFrom(childElement);
							this.SystemAttributes = systemAttributesElement;
						}
						break;
					case "Templates":
						{
							SettingsTemplatesElement templatesElement = new SettingsTemplatesElement();
							templatesElement.LoadFrom(childElement);
							this.Templates = templatesElement;
						}
						break;
					case "StandardActions":
						{
							SettingsStandardActionsElement standardActionsElement = new SettingsStandardActionsElement();
							standardActionsElement.LoadFrom(childElement);
							this.StandardActions = standardActionsElement;
						}
						break;
					case "PagingButtons":
						{
							SettingsPagingButtonsElement pagingButtonsElement = new SettingsPagingButtonsElement();
							pagingButtonsElement.LoadFrom(childElement);
							this.PagingButtons = pagingButtonsElement;
						}
						break;
					case "OldCodeDelimiters":
						{
							foreach (PatternInstanceElement childChildElement in childElement.Children)
							{
								SettingsCodeDelimiterElement codeDelimiterElement = new SettingsCodeDelimiterElement();
								codeDelimiterElement.LoadFrom(childChildElement);
								this.OldCodeDelimiters.Add(codeDelimiterElement);
							}
						}
						break;
					case "Documentation":
						{
							SettingsDocumentationElement DocumentationElement = new SettingsDocumentationElement();
							DocumentationElement.LoadFrom(childElement);
							this.Documentation = DocumentationElement;
						}
						break;
					case "Help":
						{
							SettingsHelpElement HelpElement = new SettingsHelpElement();
							HelpElement.LoadFrom(childElement);
							this.Help = HelpElement;
						}
						break;
					// Category items load the same way; SaveTo writes them back under children
					// named "category".
					case "Categories":
						{
							foreach (PatternInstanceElement childChildElement in childElement.Children)
							{
								SettingsGXCategoryElement gXCategoryElement = new SettingsGXCategoryElement();
								gXCategoryElement.LoadFrom(childChildElement);
								this.Categories.Add(gXCategoryElement);
							}
						}
						break;
				} // switch
			} // foreach
		} // LoadFrom

		/// <summary>
		/// Writes this object into a "Config" element. Non-null single sections each save into the
		/// child of the same name. List-like sections append one new child element per item under
		/// their container, in list order.
		/// </summary>
		internal void SaveTo (PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");

			if (element.Type != "Config")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "Config"));

			// Initilize element (force creation of basic attributes and elements
			element.Initialize();

			// Set properties
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			// SystemVersion is written only when it was explicitly set and is non-null; see
			// SaveAttribute.
			SaveAttribute(element, "SystemVersion", m_SystemVersion, m_IsSystemVersionDefault);

			#region Saving Childrens
			// Saving children

			if (m_Template != null)
			{
				PatternInstanceElement childElement = element.Children["Template"];
				m_Template.SaveTo(childElement);
			}

			if (m_Prefixs != null)
			{
				PatternInstanceElement childElement = element.Children["Prefixs"];
				m_Prefixs.SaveTo(childElement);
			}

			if (m_ThemeClasses != null)
			{
				PatternInstanceElement childElement = element.Children["ThemeClasses"];
				m_ThemeClasses.SaveTo(childElement);
			}

			if (m_SDThemeClasses != null)
			{
				PatternInstanceElement childElement = element.Children["SDThemeClasses"];
				m_SDThemeClasses.SaveTo(childElement);
			}

			if (m_Labels != null)
			{
				PatternInstanceElement childElement = element.Children["Labels"];
				m_Labels.SaveTo(childElement);
			}

			if (m_Grid != null)
			{
				PatternInstanceElement childElement = element.Children["Grid"];
				m_Grid.SaveTo(childElement);
			}

			if (m_Tab != null)
			{
				PatternInstanceElement childElement = element.Children["Tab"];
				m_Tab.SaveTo(childElement);
			}

			if (m_MasterPages != null)
			{
				PatternInstanceElement childElement = element.Children["MasterPages"];
				m_MasterPages.SaveTo(childElement);
			}

			if (m_Context != null)
			{
				// One new ContextVariable child is appended per item in list order, so list index
				// n is later found by GetElement as ContextVariable[n+1].
				foreach (SettingsContextVariableElement variableElement in this.Context)
				{
					PatternInstanceElement childElement = element.Children["Context"].Children.AddNewElement("ContextVariable");
					variableElement.SaveTo(childElement);
				}
			}

			if (m_Security != null)
			{
				PatternInstanceElement childElement = element.Children["Security"];
				m_Security.SaveTo(childElement);
			}

			if (m_Images != null)
			{
				PatternInstanceElement childElement = element.Children["Images"];
				m_Images.SaveTo(childElement);
			}

			if (m_Form != null)
			{
				PatternInstanceElement childElement = element.Children["Form"];
				m_Form.SaveTo(childElement);
			}

			if (m_Platforms != null)
			{
				foreach (SettingsPlatformElement platformElement in this.Platforms)
				{
					// Platform items follow the same append-per-item scheme under the Platforms
					// container.
					PatternInstanceElement childElement = element.Children["Platforms"].Children.AddNewElement("Platform");
					platformElement.SaveTo(childElement);
				}
			}

			if (m_Audit != null)
			{
				PatternInstanceElement childElement = element.Children["Audit"];
				m_Audit.SaveTo(childElement);
			}

			if (m_OAV != null)
			{
				PatternInstanceElement childElement = element.Children["OAV"];
				m_OAV.SaveTo(childElement);
			}

			if (m_SystemAttributes != null)
			{
				PatternInstanceElement childElement = element.Children["SystemAttributes"];
				m_SystemAttributes.SaveTo(childElement);
			}

			if (m_Templates != null)
			{
				PatternInstanceElement childElement = element.Children["Templates"];
				m_Templates.SaveTo(childElement);
			}

			if (m_StandardActions != null)
			{
				PatternInstanceElement childElement = element.Children["StandardActions"];
				m_StandardActions.SaveTo(childElement);
			}

			if (m_PagingButtons != null)
			{
				PatternInstanceElement childElement = element.Children["PagingButtons"];
				m_PagingButtons.SaveTo(childElement);
			}

			if (m_OldCodeDelimiters != null)
			{
				foreach (SettingsCodeDelimiterElement delimiterElement in this.OldCodeDelimiters)
				{
					PatternInstanceElement childElement = element.Children["OldCodeDelimiters"].Children.AddNewElement("CodeDelimiter");
					delimiterElement.SaveTo(childElement);
				}
			}

			if (m_Documentation != null)
			{
				PatternInstanceElement childElement = element.Children["Documentation"];
				m_Documentation.SaveTo(childElement);
			}

			if (m_Help != null)
			{
				PatternInstanceElement childElement = element.Children["Help"];
				m_Help.SaveTo(childElement);
			}

			if (m_Categories != null)
			{
				// The Categories container is added only when there is at least one item; with
				// none, the loop below does not run and Children["Categories"] is not read.
				if (m_Categories.Count > 0)
				{
					element.Children.AddNewElement("Categories");
				}
				foreach (SettingsGXCategoryElement gXCategoryElement in this.Categories)
				{
					// Items are named "category" in lower case, which is the name GetElement
					// expects inside Categories.
					PatternInstanceElement childElement = element.Children["Categories"].Children.AddNewElement("category");
					gXCategoryElement.SaveTo(childElement);
				}
			}
			#endregion

			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");

			// Records the path of the element just written, as LoadFrom records the element it
			// read.
			m_InternalPath = element.InternalPath;
		}

		/// <summary>
		/// Leaves the attribute untouched when the value is default or null; for example, an empty
		/// SystemVersion assigned through the setter is written, but the initial empty one is not.
		/// </summary>
		private void SaveAttribute (PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			// Set the value
			if (!isAttDefault && attValue != null)
				element.Attributes[attName] = attValue;
		}
		#endregion

		// Cloning

		#region Clone
		public PXWorkWithSettings Clone ()
		{
			// Starts from a fresh default instance, so the list-like sections begin empty and are
			// filled by cloning item by item, since they have no setters. VersionId, InternalPath
			// and the kept PatternSettings are not copied.
			PXWorkWithSettings newElement = new PXWorkWithSettings(this.Model);
			// Going through the setter marks the clone's SystemVersion as explicitly set even when
			// the source was still default, so saving the clone writes the attribute.
			newElement.SystemVersion = SystemVersion;
			newElement.Template = this.Template.Clone();
			newElement.Prefixs = this.Prefixs.Clone();
			newElement.ThemeClasses = this.ThemeClasses.Clone();
			newElement.SDThemeClasses = this.SDThemeClasses.Clone();
			newElement.Labels = this.Labels.Clone();
			newElement.Grid = this.Grid.Clone();
			newElement.Tab = this.Tab.Clone();
			newElement.MasterPages = this.MasterPages.Clone();
			foreach (SettingsContextVariableElement variableElement in this.Context)
			{
				newElement.Context.Add(variableElement.Clone());
			}
			newElement.Security = this.Security.Clone();
			newElement.Images = this.Images.Clone();
			newElement.Form = this.Form.Clone();
			foreach (SettingsPlatformElement platformElement in this.Platforms)
			{
				newElement.Platforms.Add(platformElement.Clone());
			}
			newElement.Audit = this.Audit.Clone();
			newElement.OAV = this.OAV.Clone();
			newElement.SystemAttributes = this.SystemAttributes.Clone();
			newElement.Templates = this.Templates.Clone();
			newElement.StandardActions = this.StandardActions.Clone();
			newElement.PagingButtons = this.PagingButtons.Clone();
			foreach (SettingsCodeDelimiterElement codeDelimiterElement in this.OldCodeDelimiters)
			{
				newElement.OldCodeDelimiters.Add(codeDelimiterElement.Clone());
			}
			newElement.Documentation = this.Documentation.Clone();
			newElement.Help = this.Help.Clone();
			foreach (SettingsGXCategoryElement gXCategoryElement in this.Categories)
			{
				newElement.Categories.Add(gXCategoryElement.Clone());
			}
			return newElement;
		}
		#endregion

		#region IPXWorkWithSettingsElement Members

		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Clone ()
		{
			return this.Clone();
		}
		#endregion

		#region Child search

		/// <summary>
		/// Maps an element of the settings tree to the object here that represents it. InternalPath
		/// is split on '/', empty parts are dropped, and the first token must be "config";
		/// GetElement(List) resolves the rest. For "/config/Platforms/Platform[2]", the tokens
		/// after config are Platforms and Platform[2], which select Platforms[1].
		/// </summary>
		public TElement GetElement<TElement>(PatternInstanceElement element) where TElement : class
		{
			if (element == null)
				throw new ArgumentNullException("element");

			string elementPath = element.InternalPath;

			List<string> pathTokens = new List<string>(elementPath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries));

			if (pathTokens.Count < 1 || pathTokens[0] != "config")
				throw new PatternInstanceException(string.Format("Element with path {0} not found in settings", element.Path));

			pathTokens.RemoveAt(0);

			object resultElement = this.GetElement(pathTokens);

			// A null result, meaning nothing at that path, passes through as null; only a non-null
			// object of the wrong type throws.
			if (resultElement != null && !(resultElement is TElement))
				throw new PatternInstanceException(string.Format("Element with path {0} is not of type {1}", elementPath, typeof(TElement).FullName));

			return (TElement)resultElement;
		}

		/// <summary>
		/// Returns the name and a zero-based index. With no brackets the index is 0; "Platform[2]"
		/// gives 1, and "Platform[0]" gives -1, which GetElement treats as out of range. If the
		/// name group is empty, the whole token is kept as the name. A digit string too large for
		/// int fails TryParse, which leaves the index at 0.
		/// </summary>
		internal static void ParseChildPath (string childPath, out string childName, out int childIndex)
		{
			Match match = ms_Regex.Match(childPath);

			childName = childPath;
			if (match.Groups["name"].Length > 0)
			{
				childName = match.Groups["name"].Value;
			}

			childIndex = 0;
			if (match.Groups["index"].Length > 0)
			{
				// We substract one because we are looking in the inner array.
				if (int.TryParse(match.Groups["index"].Value, out childIndex))
					childIndex -= 1;
			}
		}

		/// <summary>
		/// Consumes tokens from the front of path, so the caller's list is changed. An empty path
		/// means this object itself. A single section passes the rest of the path to its own
		/// GetElement. The list-like sections return the whole collection when nothing follows;
		/// otherwise the next token must be the item name, and its index picks the item. A null
		/// section or an out-of-range index yields null, and an unknown name throws.
		/// </summary>
		internal object GetElement (List<string> path)
		{
			if (path.Count == 0)
				return this;

			string elementName;
			int elementIndex;

			// The index parsed for a top-level name is not used, so "Grid[3]" resolves the same as
			// "Grid".
			ParseChildPath(path[0], out elementName, out elementIndex);
			path.RemoveAt(0);

			switch (elementName)
			{
				case "Template":
					{
						if (this.Template != null) return this.Template.GetElement(path);
					}
					break;
				case "Prefixs":
					{
						if (this.Prefixs != null) return this.Prefixs.GetElement(path);
					}
					break;
				case "ThemeClasses":
					{
						if (this.ThemeClasses != null) return this.ThemeClasses.GetElement(path);
					}
					break;
				case "SDThemeClasses":
					{
						if (this.SDThemeClasses != null) return this.SDThemeClasses.GetElement(path);
					}
					break;
				case "Labels":
					{
						if (this.Labels != null) return this.Labels.GetElement(path);
					}
					break;
				case "Grid":
					{
						if (this.Grid != null) return this.Grid.GetElement(path);
					}
					break;
				case "Tab":
					{
						if (this.Tab != null) return this.Tab.GetElement(path);
					}
					break;
				case "MasterPages":
					{
						if (this.MasterPages != null) return this.MasterPages.GetElement(path);
					}
					break;
				case "Context":
					{
						if (path.Count == 0) return this.Context;
						string secElementName;
						int secElementIndex;
						ParseChildPath(path[0], out secElementName, out secElementIndex);
						// Only ContextVariable is accepted below Context, matching the child name
						// SaveTo writes.
						if (secElementName != "ContextVariable") throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName + "/" + secElementName, this.GetType()));
						path.RemoveAt(0);
						// The bounds check makes an index such as -1 (from "[0]") or one past
						// Count yield null instead of an exception.
						if (this.Context != null && secElementIndex >= 0 && secElementIndex < this.Context.Count) return this.Context[secElementIndex].GetElement(path);
					}
					break;
				case "Security":
					{
						if (this.Security != null) return this.Security.GetElement(path);
					}
					break;
				case "Images":
					{
						if (this.Images != null) return this.Images.GetElement(path);
					}
					break;
				case "Form":
					{
						if (this.Form != null) return this.Form.GetElement(path);
					}
					break;
				case "Platforms":
					{
						if (path.Count == 0) return this.Platforms;
						string secElementName;
						int secElementIndex;
						ParseChildPath(path[0], out secElementName, out secElementIndex);
						if (secElementName != "Platform") throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName + "/" + secElementName, this.GetType()));
						path.RemoveAt(0);
						if (this.Platforms != null && secElementIndex >= 0 && secElementIndex < this.Platforms.Count) return this.Platforms[secElementIndex].GetElement(path);
					}
					break;
				case "Audit":
					{
						if (this.Audit != null) return this.Audit.GetElement(path);
					}
					break;
				case "OAV":
					{
						if (this.OAV != null) return this.OAV.GetElement(path);
					}
					break;
				case "SystemAttributes":
					{
						if (this.SystemAttributes != null) return this.SystemAttributes.GetElement(path);
					}
					break;
				case "Templates":
					{
						if (this.Templates != null) return this.Templates.GetElement(path);
					}
					break;
				case "StandardActions":
					{
						if (this.StandardActions != null) return this.StandardActions.GetElement(path);
					}
					break;
				case "PagingButtons":
					{
						if (this.PagingButtons != null) return this.PagingButtons.GetElement(path);
					}
					break;
				case "OldCodeDelimiters":
					{
						if (path.Count == 0) return this.OldCodeDelimiters;
						string secElementName;
						int secElementIndex;
						ParseChildPath(path[0], out secElementName, out secElementIndex);
						if (secElementName != "CodeDelimiter") throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName + "/" + secElementName, this.GetType()));
						path.RemoveAt(0);
						if (this.OldCodeDelimiters != null && secElementIndex >= 0 && secElementIndex < this.OldCodeDelimiters.Count) return this.OldCodeDelimiters[secElementIndex].GetElement(path);
					}
					break;
				case "Documentation":
					{
						if (this.Documentation != null) return this.Documentation.GetElement(path);
					}
					break;
				case "Help":
					{
						if (this.Help != null) return this.Help.GetElement(path);
					}
					break;
				case "Categories":
					{
						if (path.Count == 0) return this.Categories;
						string secElementName;
						int secElementIndex;
						ParseChildPath(path[0], out secElementName, out secElementIndex);
						if (secElementName != "category") throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName + "/" + secElementName, this.GetType()));
						path.RemoveAt(0);
						if (this.Categories != null && secElementIndex >= 0 && secElementIndex < this.Categories.Count) return this.Categories[secElementIndex].GetElement(path);
					}
					break;
				default:
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName, this.GetType()));
			}
			return null;
		}
		#endregion


		public override string ToString ()
		{
			return "PXWorkWith Configuration";
		}

		/// <summary>
		/// Private overload whose only caller is the PatternSettings constructor.
		/// </summary>
		private void LoadFrom (PatternSettings settings)
		{
			m_Settings = settings;
			Initialize();
			LoadFrom(m_Settings.PatternPart.RootElement);
		}

		public XmlDocument ToXmlDocument ()
		{
			return m_Settings.PatternPart.ToXmlDocument();
		}

		

		#region Static
		/// <summary>
		/// Returns the model's cached settings. A new instance is built from the stored
		/// PatternSettings when nothing is cached or the stored VersionId differs from the cached
		/// one. The same object is returned to every caller for that model, so changes made to it
		/// are seen by later Get calls until the version changes or ResetCache runs.
		/// </summary>
		public static PXWorkWithSettings Get (KBModel model)
		{
			// Se cachean las settings leidas en un cache interno con los patrones

			// Determinar si ya hay una descripción cargada en el cache
			// Si no hay una descripción, o habia pero cambio en el repositorio y ahora es un VersionId diferente cargarla
			// Si ya hay una descripcion en el cache, y su VersionId es igual devolverlo

			PatternSettings settings = PatternSettings.Get(model, PXWorkWithPattern.Definition);

			PXWorkWithSettings cachedSettings = model.GetPropertyValue<PXWorkWithSettings>(k_ModelProperty);

			if (cachedSettings == null || cachedSettings.VersionId != settings.VersionId)
			{
				cachedSettings = new PXWorkWithSettings(settings);
				// The version is recorded after construction so the next Get can tell whether this
				// copy still matches storage.
				cachedSettings.VersionId = settings.VersionId;
				model.SilentSetPropertyValue(k_ModelProperty, cachedSettings);
			}

			return cachedSettings;
		}

		/// <summary>
		/// Drops the cached instance so the next Get rebuilds it from storage regardless of
		/// VersionId.
		/// </summary>
		internal static void ResetCache (KBModel model)
		{
			model.ResetProperty(k_ModelProperty);
		}

		internal int VersionId
		{
			get { return m_VersionId; }
			// Only Get assigns it, so instances built any other way keep 0.
			private set { m_VersionId = value; }
		}

		#endregion
	}
}
