/*
 * Holds the settings of the PXParameterRequest pattern as a tree of typed child elements and
 * converts that tree to and from the pattern's "Config" instance element. Get caches one instance
 * per KBModel under a model property and rebuilds it whenever the stored settings report a
 * different VersionId. Loading runs through LoadFrom, which rebuilds every child and then fills
 * them from the element's children by name. SaveTo writes the same children back under matching
 * names. GetElement resolves a slash-separated internal path such as
 * "/config/Platforms/Platform[2]" to the object at that place in the tree.
 */
#region Using directives

using System;
using System.Xml;
using System.Text.RegularExpressions;
using System.Collections.Generic;

using Artech.Common.Properties;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns.Engine;
using Artech.Udm.Framework;
using Artech.Patterns.WorkWithDevices.Objects;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Services;

using SyriVia.Patterns.PXTools;

#endregion

namespace SyriVia.Patterns.PXParameterRequest
{
	public class PXParameterRequestSettings : IPXParameterRequestSettingsElement
	{
		// -------- Pattern:Settings properties -------- //

		#region Pattern:Settings cache

		private const string k_ModelProperty = "PXParameterRequest:Settings";

		/// <summary>
		/// Set only by the private LoadFrom, so it is non-null only for instances built from a
		/// PatternSettings; ToXmlDocument relies on it.
		/// </summary>
		private PatternSettings m_Settings;
		/// <summary>
		/// Copy of PatternSettings.VersionId taken when the cached instance was built; Get compares
		/// the two to decide whether the cache is stale.
		/// </summary>
		private int m_VersionId;

		/// <summary>
		/// Stores the source settings before loading so ToXmlDocument can reach the same pattern
		/// part later. Initialize runs here and again inside the element overload.
		/// </summary>
		private void LoadFrom(PatternSettings settings)
		{
			m_Settings = settings;
			Initialize();
			LoadFrom(settings.PatternPart.RootElement);
		}

		/// <summary>
		/// Serializes the pattern part that this instance was loaded from. It does not serialize
		/// the current in-memory children, so unsaved changes are not included.
		/// </summary>
		public XmlDocument ToXmlDocument()
		{
			return m_Settings.PatternPart.ToXmlDocument();
		}

		/// <summary>
		/// Returns the cached settings for the model, building a new instance when nothing is
		/// cached or when the VersionId differs. For example, a cached VersionId of 3 against
		/// current settings at 4 causes a rebuild and replaces the cache. SilentSetPropertyValue
		/// stores the result on the model for later calls.
		/// </summary>
		public static PXParameterRequestSettings Get(KBModel model)
		{
			PatternSettings settings = PatternSettings.Get(model, PXParameterRequestPattern.Definition);
			PXParameterRequestSettings result = model.GetPropertyValue<PXParameterRequestSettings>(k_ModelProperty);

			if ((result == null) || (result.VersionId != settings.VersionId))
			{
				result = new PXParameterRequestSettings(settings);
				result.VersionId = settings.VersionId;
				model.SilentSetPropertyValue(k_ModelProperty, result);
			}

			return result;
		}

		/// <summary>
		/// Clears the cached instance so that the next Get call rebuilds it from the pattern
		/// settings, whatever the VersionId.
		/// </summary>
		internal static void ResetCache(KBModel model)
		{
			model.ResetProperty(k_ModelProperty);
		}

		internal int VersionId
		{
			get { return m_VersionId; }
			private set { m_VersionId = value; }
		}
		#endregion
		
		/// <summary>
		/// Assigned once in the constructor and shared with clones, which are created against the
		/// same model.
		/// </summary>
		private readonly KBModel m_Model;

		/// <summary>
		/// Starts as "&lt;Unknown&gt;" after Initialize and takes the name of the loaded element in
		/// LoadFrom.
		/// </summary>
		protected string m_ElementName;

		/// <summary>
		/// One child per settings section. Initialize makes every one of them non-null, and the
		/// property setters keep them non-null and parented to this object.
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
		private SettingsTemplatesElement m_Templates;
		private SettingsStandardActionsElement m_StandardActions;
		private SettingsHelpElement m_Help;
		private SettingsGXCategoriesElement m_Categories;

		/// <summary>
		/// Creates an instance with empty default sections and no loaded data. m_Settings stays
		/// null, so ToXmlDocument cannot be used on an instance created this way.
		/// </summary>
		public PXParameterRequestSettings(KBModel model)
		{
			m_Model = model;

			Initialize();
		}

		/// <summary>
		/// Chains to the model constructor, so Initialize runs before loading. LoadFrom then resets
		/// the sections again.
		/// </summary>
		public PXParameterRequestSettings(PatternSettings settings)
			: this(settings.Model)
		{
			LoadFrom(settings);
		}
		
		/// <summary>
		/// Replaces every section with a fresh empty element whose Parent is this object. Context,
		/// Platforms and Categories have no setters, so this method is the only way they are reset.
		/// LoadFrom calls it before appending loaded items, so a reload does not duplicate entries.
		/// Those three collections also get ElementName here because LoadFrom fills them in place
		/// instead of replacing them.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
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
			m_Templates = new SettingsTemplatesElement();
			m_Templates.Parent = this;
			m_StandardActions = new SettingsStandardActionsElement();
			m_StandardActions.Parent = this;
			m_Help = new SettingsHelpElement();
			m_Help.Parent = this;
			m_Categories = new SettingsGXCategoriesElement();
			m_Categories.Parent = this;
			m_Categories.ElementName = "Categories";
		}

		public KBModel Model
		{
			get { return m_Model; }
		}

		/// <summary>
		/// This object is the root of the element tree, so it is its own Settings.
		/// </summary>
		PXParameterRequestSettings IPXParameterRequestSettingsElement.Settings
		{
			get { return this; }
		}

		/// <summary>
		/// Null marks the root; child elements reach this object through their Parent chain.
		/// </summary>
		IPXParameterRequestSettingsElement IPXParameterRequestSettingsElement.Parent
		{
			get { return null; }
		}

		internal string ElementName
		{
			get { return m_ElementName; }
		}

		/// <summary>
		/// Each section setter below rejects null and re-parents the new element to this object.
		/// LoadFrom, Clone and SaveTo depend on sections being non-null and correctly parented.
		/// </summary>
		public SettingsTemplateElement Template
		{
			get { return m_Template; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}

				m_Template = value;
				m_Template.Parent = this;
			}
		}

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

		public SettingsSDThemeClassesElement SDThemeClasses
		{
			get { return m_SDThemeClasses; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}

				m_SDThemeClasses = value;
				m_SDThemeClasses.Parent = this;
			}
		}
		
		public SettingsLabelsElement Labels
		{
			get { return m_Labels; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}

				m_Labels = value;
				m_Labels.Parent = this;
			}
		}

		public SettingsGridElement Grid
		{
			get { return m_Grid; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}

				m_Grid = value;
				m_Grid.Parent = this;
			}
		}

		public SettingsTabElement Tab
		{
			get { return m_Tab; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}

				m_Tab = value;
				m_Tab.Parent = this;
			}
		}
		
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

		/// <summary>
		/// Read-only, like Platforms and Categories, because these collections are filled through
		/// Add instead of being replaced.
		/// </summary>
		public SettingsContextElement Context
		{
			get { return m_Context; }
		}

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

		public SettingsPlatformsElement Platforms
		{
			get { return m_Platforms; }
		}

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

		public SettingsHelpElement Help
		{
			get { return m_Help; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}

				m_Help = value;
				m_Help.Parent = this;
			}
		}

		public SettingsGXCategoriesElement Categories
		{
			get { return m_Categories; }
		}

		/// <summary>
		/// Appends a new, empty context variable to the Context collection and returns it so the
		/// caller can fill it in.
		/// </summary>
		public SettingsContextVariableElement AddContextVariable()
		{
			SettingsContextVariableElement value = new SettingsContextVariableElement();
			m_Context.Add(value);
			return value;
		}

		/// <summary>
		/// Appends a platform to the Platforms collection; the overload taking a name passes that
		/// name to the element's constructor.
		/// </summary>
		public SettingsPlatformElement AddPlatform()
		{
			SettingsPlatformElement value = new SettingsPlatformElement();
			m_Platforms.Add(value);
			return value;
		}

		public SettingsPlatformElement AddPlatform(string name)
		{
			SettingsPlatformElement value = new SettingsPlatformElement(name);
			m_Platforms.Add(value);
			return value;
		}

		/// <summary>
		/// Matches on Name with string equality, so the comparison is case-sensitive. The result is
		/// the first matching platform.
		/// </summary>
		public SettingsPlatformElement FindPlatform(string name)
		{
			return Platforms.Find(delegate(SettingsPlatformElement platformElement) { return platformElement.Name == name; });
		}

		/// <summary>
		/// Appends a category to the Categories collection; the overload taking a KBCategory passes
		/// it to the element's constructor.
		/// </summary>
		public SettingsGXCategoryElement AddGXCategory()
		{
			SettingsGXCategoryElement value = new SettingsGXCategoryElement();
			m_Categories.Add(value);
			return value;
		}

		public SettingsGXCategoryElement AddGXCategory(KBCategory name)
		{
			SettingsGXCategoryElement value = new SettingsGXCategoryElement(name);
			m_Categories.Add(value);
			return value;
		}

		/// <summary>
		/// Compares each category's Name with the given KBCategory using ==.
		/// </summary>
		public SettingsGXCategoryElement FindGXCategory(KBCategory name)
		{
			return Categories.Find(delegate(SettingsGXCategoryElement gXCategoryElement) { return gXCategoryElement.Name == name; });
		}

		/// <summary>
		/// Writes the current tree into the root element of the settings' pattern part.
		/// </summary>
		public void SaveTo(PatternSettings settings)
		{
			SaveTo(settings.PatternPart.RootElement);
		}

		private string m_InternalPath;
		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}

		/// <summary>
		/// Fills the tree from a "Config" element and rejects any element of a different type. Each
		/// known child name replaces its section with a freshly loaded element. The Context,
		/// Platforms and Categories collections instead receive one item per grandchild. Child
		/// names that do not match any case are skipped. If a section name appears twice, the later
		/// element replaces the earlier one, while collection items from both occurrences are
		/// appended.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
m_InternalPath = element.InternalPath;
			
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			if (element.Type != "Config")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Config"));
			}

			// Resetting here empties the three collections, because the loop below only appends to
			// them.
			Initialize();

			m_ElementName = element.Name;

			foreach (PatternInstanceElement childElement in element.Children)
			{
				switch (childElement.Name)
				{
					case "Template":
					{
						SettingsTemplateElement newElement = new SettingsTemplateElement();
						newElement.LoadFrom(childElement);
						this.Template = newElement;
					}
					break;
					case "Prefixs":
					{
						SettingsPrefixsElement newElement = new SettingsPrefixsElement();
						newElement.LoadFrom(childElement);
						this.Prefixs = newElement;
					}
					break;
					case "ThemeClasses":
					{
						SettingsThemeClassesElement newElement = new SettingsThemeClassesElement();
						newElement.LoadFrom(childElement);
						this.ThemeClasses = newElement;
					}
					break;
					case "SDThemeClasses":
					{
						SettingsSDThemeClassesElement newElement = new SettingsSDThemeClassesElement();
						newElement.LoadFrom(childElement);
						this.SDThemeClasses = newElement;
					}
					break;
					case "Labels":
					{
						SettingsLabelsElement newElement = new SettingsLabelsElement();
						newElement.LoadFrom(childElement);
						this.Labels = newElement;
					}
					break;
					case "Grid":
					{
						SettingsGridElement newElement = new SettingsGridElement();
						newElement.LoadFrom(childElement);
						this.Grid = newElement;
					}
					break;
					case "Tab":
					{
						SettingsTabElement newElement = new SettingsTabElement();
						newElement.LoadFrom(childElement);
						this.Tab = newElement;
					}
					break;
					case "MasterPages":
					{
						SettingsMasterPagesElement newElement = new SettingsMasterPagesElement();
						newElement.LoadFrom(childElement);
						this.MasterPages = newElement;
					}
					break;
					case "Context":
					{
						// Each grandchild of Context becomes one context variable, kept in
						// document order.
						foreach (PatternInstanceElement contextVariableElement in childElement.Children)
						{
							SettingsContextVariableElement newElement = new SettingsContextVariableElement();
							newElement.LoadFrom(contextVariableElement);
							Context.Add(newElement);
						}
					}
					break;
					case "Security":
					{
						SettingsSecurityElement newElement = new SettingsSecurityElement();
						newElement.LoadFrom(childElement);
						this.Security = newElement;
					}
					break;
					case "Images":
					{
						SettingsImagesElement newElement = new SettingsImagesElement();
						newElement.LoadFrom(childElement);
						this.Images = newElement;
					}
					break;
					case "Form":
					{
						SettingsFormElement newElement = new SettingsFormElement();
						newElement.LoadFrom(childElement);
						this.Form = newElement;
					}
					break;
					case "Platforms":
					{
						// Each grandchild of Platforms becomes one platform, kept in document
						// order; the order fixes the indexes that GetElement uses.
						foreach (PatternInstanceElement platformElement in childElement.Children)
						{
							SettingsPlatformElement newElement = new SettingsPlatformElement();
							newElement.LoadFrom(platformElement);
							Platforms.Add(newElement);
						}
					}
					break;
					case "Templates":
					{
						SettingsTemplatesElement newElement = new SettingsTemplatesElement();
						newElement.LoadFrom(childElement);
						this.Templates = newElement;
					}
					break;
					case "StandardActions":
					{
						SettingsStandardActionsElement newElement = new SettingsStandardActionsElement();
						newElement.LoadFrom(childElement);
						this.StandardActions = newElement;
					}
					break;
					case "Help":
					{
						SettingsHelpElement newElement = new SettingsHelpElement();
						newElement.LoadFrom(childElement);
						this.Help = newElement;
					}
					break;
					case "Categories":
					{
						// Each grandchild of Categories becomes one category, kept in document
						// order.
						foreach (PatternInstanceElement categoryElement in childElement.Children)
						{
							SettingsGXCategoryElement newElement = new SettingsGXCategoryElement();
							newElement.LoadFrom(categoryElement);
							Categories.Add(newElement);
						}
					}
					break;
				}
			}
		}

		/// <summary>
		/// Writes the tree into a "Config" element after clearing it with element.Initialize. Each
		/// section is saved into the child of the same name. Items in the collections are added as
		/// new children named "ContextVariable", "Platform" and "category", which are the names
		/// GetElement accepts when it resolves paths. The element's InternalPath is recorded
		/// afterwards.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			if (element.Type != "Config")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Config"));
			}

			element.Initialize();

			if (this.m_Template != null)
			{
				PatternInstanceElement newElement = element.Children["Template"];
				this.m_Template.SaveTo(newElement);
			}

			if (this.m_Prefixs != null)
			{
				PatternInstanceElement newElement = element.Children["Prefixs"];
				this.m_Prefixs.SaveTo(newElement);
			}

			if (this.m_ThemeClasses != null)
			{
				PatternInstanceElement newElement = element.Children["ThemeClasses"];
				this.m_ThemeClasses.SaveTo(newElement);
			}

			if (this.m_SDThemeClasses != null)
			{
				PatternInstanceElement newElement = element.Children["SDThemeClasses"];
				this.m_SDThemeClasses.SaveTo(newElement);
			}

			if (this.m_Labels != null)
			{
				PatternInstanceElement newElement = element.Children["Labels"];
				this.m_Labels.SaveTo(newElement);
			}

			if (this.m_Grid != null)
			{
				PatternInstanceElement newElement = element.Children["Grid"];
				this.m_Grid.SaveTo(newElement);
			}

			if (this.m_Tab != null)
			{
				PatternInstanceElement newElement = element.Children["Tab"];
				this.m_Tab.SaveTo(newElement);
			}

			if (this.m_MasterPages != null)
			{
				PatternInstanceElement newElement = element.Children["MasterPages"];
				this.m_MasterPages.SaveTo(newElement);
			}

			// Each context variable gets its own new "ContextVariable" child, so the saved order
			// matches the collection order.
			if (this.m_Context != null)
			{
				foreach (SettingsContextVariableElement contextVariableElement in this.Context)
				{
					PatternInstanceElement newElement = element.Children["Context"].Children.AddNewElement("ContextVariable");
					contextVariableElement.SaveTo(newElement);
				}
			}

			if (this.m_Security != null)
			{
				PatternInstanceElement newElement = element.Children["Security"];
				this.m_Security.SaveTo(newElement);
			}

			if (this.m_Images != null)
			{
				PatternInstanceElement newElement = element.Children["Images"];
				this.m_Images.SaveTo(newElement);
			}

			if (this.m_Form != null)
			{
				PatternInstanceElement newElement = element.Children["Form"];
				this.m_Form.SaveTo(newElement);
			}

			// Each platform is added as a "Platform" child in collection order. Index n in the
			// collection corresponds to the path segment "Platform[n+1]".
			if (this.m_Platforms != null)
			{
				foreach (SettingsPlatformElement platformElement in this.Platforms)
				{
					PatternInstanceElement newElement = element.Children["Platforms"].Children.AddNewElement("Platform");
					platformElement.SaveTo(newElement);
				}
			}

			if (this.m_Templates != null)
			{
				PatternInstanceElement newElement = element.Children["Templates"];
				this.m_Templates.SaveTo(newElement);
			}

			if (this.m_StandardActions != null)
			{
				PatternInstanceElement newElement = element.Children["StandardActions"];
				this.m_StandardActions.SaveTo(newElement);
			}

			if (this.m_Help != null)
			{
				PatternInstanceElement newElement = element.Children["Help"];
				this.m_Help.SaveTo(newElement);
			}

			// The Categories container is added explicitly, and only when there is at least one
			// category to place under it.
			if (this.m_Categories != null)
			{
				if (this.m_Categories.Count > 0)
				{
					element.Children.AddNewElement("Categories");
				}

				foreach (SettingsGXCategoryElement categoryElement in this.Categories)
				{
					PatternInstanceElement newElement = element.Children["Categories"].Children.AddNewElement("category");
					categoryElement.SaveTo(newElement);
				}
			}

			// Keeps the path of the element just written, so InternalPath reflects the most recent
			// save.
			InternalPath = element.InternalPath;

			// Clears the serializing marker on the element's attributes once all sections have
			// been written.
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Writes nothing when the value is flagged as the default or is null; otherwise it sets
		/// the named attribute.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (isAttDefault)
			{
				return;
			}

			if (attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}

		/// <summary>
		/// Builds a copy on the same model by cloning every section. Context, Platforms and
		/// Categories have no setters, so their items are cloned one by one into the empty
		/// collections that the new instance's constructor created.
		/// </summary>
		public PXParameterRequestSettings Clone()
		{
			PXParameterRequestSettings item = new PXParameterRequestSettings(this.Model);
			item.Template = this.Template.Clone();
			item.Prefixs = this.Prefixs.Clone();
			item.ThemeClasses = this.ThemeClasses.Clone();
			item.SDThemeClasses = this.SDThemeClasses.Clone();
			item.Labels = this.Labels.Clone();
			item.Grid = this.Grid.Clone();
			item.Tab = this.Tab.Clone();
			item.MasterPages = this.MasterPages.Clone();
			foreach (SettingsContextVariableElement contextVariable in this.Context)
			{
				item.Context.Add(contextVariable.Clone());
			}
			item.Security = this.Security.Clone();
			item.Images = this.Images.Clone();
			item.Form = this.Form.Clone();
			foreach (SettingsPlatformElement platform in this.Platforms)
			{
				item.Platforms.Add(platform.Clone());
			}
			item.Templates = this.Templates.Clone();
			item.StandardActions = this.StandardActions.Clone();
			item.Help = this.Help.Clone();
			foreach (SettingsGXCategoryElement category in this.Categories)
			{
				item.Categories.Add(category.Clone());
			}
			return item;
		}

		IPXParameterRequestSettingsElement IPXParameterRequestSettingsElement.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// Resolves an element's InternalPath to an object in this tree. For example,
		/// "/config/Platforms/Platform[2]" splits into "config", "Platforms" and "Platform[2]". The
		/// first segment must be exactly "config", lowercase, or the method throws. The remaining
		/// segments are passed to GetElement. A null result is returned as null, while a non-null
		/// result of the wrong type throws.
		/// </summary>
		public TElement GetElement<TElement>(PatternInstanceElement element) where TElement : class
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			string path = element.InternalPath;

			List<string> pathElements = new List<string>(path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries));

			if (pathElements.Count < 1 || pathElements[0] != "config")
			{
				throw new PatternInstanceException(string.Format("Element with path {0} not found in settings", element.Path));
			}

			pathElements.RemoveAt(0);

			object item = GetElement(pathElements);

			if (item != null && !(item is TElement))
			{
				throw new PatternInstanceException(string.Format("Element with path {0} is not of type {1}", path, typeof(TElement).FullName));
			}

			return item as TElement;
		}

		/// <summary>
		/// Splits a segment into a word name and an optional bracketed number. A single static
		/// instance is shared by all calls.
		/// </summary>
		private static Regex ms_Regex = new Regex(@"(?<name>\w*)(\[(?<index>[0-9]+)\])?");

		/// <summary>
		/// Converts a one-based bracket index to a zero-based index. For example, "Platform[2]"
		/// gives name "Platform" and index 1, and "Platform" gives index 0. A segment whose leading
		/// characters are not word characters yields an empty name group, so childName keeps the
		/// whole segment. "[0]" gives -1, which GetElement's range checks reject.
		/// </summary>
		internal static void ParseChildPath(string childPath, out string childName, out int childIndex)
		{
			Match m = ms_Regex.Match(childPath);

			childName = childPath;
			if (m.Groups["name"].Length > 0)
			{
				childName = m.Groups["name"].Value;
			}

			childIndex = 0;
			if ((m.Groups["index"].Length > 0) && (Int32.TryParse(m.Groups["index"].Value, out childIndex)))
			{
				childIndex--;
			}
		}

		/// <summary>
		/// Consumes the caller's list by removing the segment it handles before recursing into the
		/// matching section, so the list is shorter after the call. An empty list means the path
		/// ends here and returns this object. A null section or an out-of-range index falls through
		/// to return null. An unknown name throws.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}

			string elementName;
			int elementIndex;
			ParseChildPath(path[0], out elementName, out elementIndex);
			path.RemoveAt(0);

			switch (elementName)
			{
				case "Template":
				{
					if (this.Template != null)
					{
						return this.Template.GetElement(path);
					}
				}
				break;
				case "Prefixs":
				{
					if (this.Prefixs != null)
					{
						return this.Prefixs.GetElement(path);
					}
				}
				break;
				case "ThemeClasses":
				{
					if (this.ThemeClasses != null)
					{
						return this.ThemeClasses.GetElement(path);
					}
				}
				break;
				case "SDThemeClasses":
				{
					if (this.SDThemeClasses != null)
					{
						return this.SDThemeClasses.GetElement(path);
					}
				}
				break;
				case "Labels":
				{
					if (this.Labels != null)
					{
						return this.Labels.GetElement(path);
					}
				}
				break;
				case "Grid":
				{
					if (this.Grid != null)
					{
						return this.Grid.GetElement(path);
					}
				}
				break;
				case "Tab":
				{
					if (this.Tab != null)
					{
						return this.Tab.GetElement(path);
					}
				}
				break;
				case "MasterPages":
				{
					if (this.MasterPages != null)
					{
						return this.MasterPages.GetElement(path);
					}
				}
				break;
				case "Context":
				{
					// A path that ends at "Context" returns the collection itself instead of a
					// single variable.
					if (path.Count == 0)
					{
						return this.Context;
					}

					string childName;
					int childIndex;
					// The next segment must name a "ContextVariable" item. For example,
					// "ContextVariable[3]" selects index 2. Any other name throws, while an index
					// outside 0 to Count-1 falls through to return null.
					ParseChildPath(path[0], out childName, out childIndex);
					if (childName == "ContextVariable")
					{
						path.RemoveAt(0);
						if (this.Context != null && childIndex >= 0 && childIndex < this.Context.Count)
						{
							return this.Context[childIndex].GetElement(path);
						}
					}
					else
					{
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName + "/" + childName, GetType()));
					}
				}
				break;
				case "Security":
				{
					if (this.Security != null)
					{
						return this.Security.GetElement(path);
					}
				}
				break;
				case "Images":
				{
					if (this.Images != null)
					{
						return this.Images.GetElement(path);
					}
				}
				break;
				case "Form":
				{
					if (this.Form != null)
					{
						return this.Form.GetElement(path);
					}
				}
				break;
				case "Platforms":
				{
					// A path that ends at "Platforms" returns the whole collection.
					if (path.Count == 0)
					{
						return this.Platforms;
					}

					string childName;
					int childIndex;
					// Only "Platform" items are accepted here. For example, "Platform[1]" selects
					// Platforms[0], and the rest of the path is resolved inside that platform.
					ParseChildPath(path[0], out childName, out childIndex);
					if (childName == "Platform")
					{
						path.RemoveAt(0);
						if (this.Platforms != null && childIndex >= 0 && childIndex < this.Platforms.Count)
						{
							return this.Platforms[childIndex].GetElement(path);
						}
					}
					else
					{
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName + "/" + childName, GetType()));
					}
				}
				break;
				case "Templates":
				{
					if (this.Templates != null)
					{
						return this.Templates.GetElement(path);
					}
				}
				break;
				case "StandardActions":
				{
					if (this.StandardActions != null)
					{
						return this.StandardActions.GetElement(path);
					}
				}
				break;
				case "Help":
				{
					if (this.Help != null)
					{
						return this.Help.GetElement(path);
					}
				}
				break;
				case "Categories":
				{
					// A path that ends at "Categories" returns the whole collection.
					if (path.Count == 0)
					{
						return this.Categories;
					}

					string childName;
					int childIndex;
					// The item name here is lowercase "category", matching what SaveTo writes, so
					// a segment such as "Category[1]" throws.
					ParseChildPath(path[0], out childName, out childIndex);
					if (childName == "category")
					{
						path.RemoveAt(0);
						if (this.Categories != null && childIndex >= 0 && childIndex < this.Categories.Count)
						{
							return this.Categories[childIndex].GetElement(path);
						}
					}
					else
					{
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName + "/" + childName, GetType()));
					}
				}
				break;
				default:
				{
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName, GetType()));
				}
			}

			// Reached when a section is null or a collection index is out of range;
			// GetElement<TElement> then returns null to its caller.
			return null;
		}

		/// <summary>
		/// Returns a fixed label that does not depend on the loaded values.
		/// </summary>
		public override string ToString()
		{
			return "PR Configuration";
		}
	}
}
