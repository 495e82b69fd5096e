/*
 * Holds the settings of one level of a PXParameterRequest pattern instance and moves them between
 * typed fields and the generic PatternInstanceElement tree. LoadFrom first resets everything
 * through Initialize, then reads each attribute together with its "is default" flag and rebuilds
 * the child elements by name. SaveTo does the reverse: it clears the target element, writes only
 * the attributes that are neither default nor null, and adds child elements for the children that
 * exist. GetElement walks a path of child segments down to a nested element, and Clone builds a
 * deep copy through the public setters. The template objects are kept as references and resolved
 * lazily against the parent instance's model.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Artech.Architecture.Common.Objects;
using Artech.Common.Collections;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Patterns.WorkWithDevices.Objects;

namespace SyriVia.Patterns.PXParameterRequest
{
	/// <summary>
	/// One level element: simple settings, each paired with an "is default" flag, plus a set of
	/// child elements whose Parent is pointed back at this level whenever they are assigned.
	/// </summary>
	public class LevelElement : IPXParameterRequestInstanceElement
	{
		// Internal attributes

		protected string m_ElementName;

		/// <summary>
		/// Each value field has a matching m_Is...Default flag. The flag is true after Initialize
		/// and false once a setter runs, and SaveAttribute writes the attribute only while the flag
		/// is false.
		/// </summary>
		private string m_Name;
		private bool m_IsNameDefault;
		private string m_Description;
		private bool m_IsDescriptionDefault;
		private string m_Caption;
		private bool m_IsCaptionDefault;
		private string m_Type;
		private bool m_IsTypeDefault;
		private string m_MasterPage;
		private bool m_IsMasterPageDefault;
		private string m_Theme;
		private bool m_IsThemeDefault;
		private string m_ShowProgramName;
		private bool m_IsShowProgramNameDefault;
		private string m_SaveFormState;
		private bool m_IsSaveFormStateDefault;
		private bool m_IsGXFlowTask;
		private bool m_IsIsGXFlowTaskDefault;
		private string m_BackLink;
		private bool m_IsBackLinkDefault;
		private bool m_BackLinkView;
		private bool m_IsBackLinkViewDefault;
		private bool m_BackLinkReset;
		private bool m_IsBackLinkResetDefault;
		private string m_ThemeClass;
		private bool m_IsThemeClassDefault;
		private string m_SecurityContext;
		private bool m_IsSecurityContextDefault;
		private bool m_AutoRefresh;
		private bool m_IsAutoRefreshDefault;
		private int m_AutoRefreshInterval;
		private bool m_IsAutoRefreshIntervalDefault;
		/// <summary>
		/// The template web panel is held three ways: the loaded object, a KBObjectReference to it,
		/// and its cached name. LoadFrom fills only the reference, and the getters resolve the
		/// other two on first use.
		/// </summary>
		private WebPanel m_TemplateObject;
		private KBObjectReference m_TemplateObjectReference;
		private string m_TemplateObjectName;
		private bool m_IsTemplateObjectDefault;
		private SDPanel m_TemplateSDObject;
		private KBObjectReference m_TemplateSDObjectReference;
		private string m_TemplateSDObjectName;
		private bool m_IsTemplateSDObjectDefault;
		private bool m_GenerateWeb;
		private bool m_IsGenerateWebDefault;
		private bool m_GenerateSD;
		private bool m_IsGenerateSDDefault;
		/// <summary>
		/// Parameters, Conditions, Calls, Filter, Order, Codes, Actions, Variables, Categories and
		/// Help stay null until they are assigned or loaded. Layouts, Hidden, Confirms and
		/// Documentation are always created by Initialize.
		/// </summary>
		private InOutParametersElement m_Parameters;
		private LayoutsElement m_Layouts;
		private ConditionsElement m_Conditions;
		private CallsElement m_Calls;
		private FilterElement m_Filter;
		private HiddenElement m_Hidden;
		private OrderElement m_Order;
		private CodesElement m_Codes;
		private ActionsElement m_Actions;
		private ConfirmsElement m_Confirms;
		private VariablesElement m_Variables;
		private GXCategoriesElement m_Categories;
		private HelpElement m_Help;
		private DocumentationElement m_Documentation;

		// Constructor


		public LevelElement()
		{
			// Every new level starts from the same defaults that LoadFrom resets to before it
			// reads stored values.
			this.Initialize();
		}

		/// <summary>
		/// Load this instance element with default values.
		/// </summary>
		public void Initialize()
		{
			// "<Unknown>" stays the element name until LoadFrom copies the real name from the
			// stored element.
			this.m_ElementName = "<Unknown>";
			this.m_Name = "";
			this.m_IsNameDefault = true;
			this.m_Description = "";
			this.m_IsDescriptionDefault = true;
			this.m_Caption = "";
			this.m_IsCaptionDefault = true;
			// The default type is the "Web Panel" value from TypeValue.
			this.m_Type = LevelElement.TypeValue.WebPanel;
			this.m_IsTypeDefault = true;
			// MasterPage, Theme, ShowProgramName and SaveFormState all start as the "<default>"
			// string taken from ShowProgramNameValue.
			this.m_MasterPage = LevelElement.ShowProgramNameValue.Default;
			this.m_IsMasterPageDefault = true;
			this.m_Theme = LevelElement.ShowProgramNameValue.Default;
			this.m_IsThemeDefault = true;
			this.m_ShowProgramName = LevelElement.ShowProgramNameValue.Default;
			this.m_IsShowProgramNameDefault = true;
			this.m_SaveFormState = LevelElement.ShowProgramNameValue.Default;
			this.m_IsSaveFormStateDefault = true;
			this.m_IsGXFlowTask = false;
			this.m_IsIsGXFlowTaskDefault = true;
			this.m_BackLink = LevelElement.BackLinkValue.Enabled;
			this.m_IsBackLinkDefault = true;
			this.m_BackLinkView = true;
			this.m_IsBackLinkViewDefault = true;
			this.m_BackLinkReset = false;
			this.m_IsBackLinkResetDefault = true;
			this.m_ThemeClass = "";
			this.m_IsThemeClassDefault = true;
			this.m_SecurityContext = LevelElement.SecurityContextValue.Default;
			this.m_IsSecurityContextDefault = true;
			this.m_AutoRefresh = false;
			this.m_IsAutoRefreshDefault = true;
			// The default refresh interval is 10000 milliseconds, which is 10 seconds. It only
			// takes effect when AutoRefresh is true.
			this.m_AutoRefreshInterval = 10000;
			this.m_IsAutoRefreshIntervalDefault = true;
			this.m_TemplateObject = null;
			this.m_TemplateObjectReference = null;
			this.m_TemplateObjectName = null;
			this.m_IsTemplateObjectDefault = true;
			this.m_TemplateSDObject = null;
			this.m_TemplateSDObjectReference = null;
			this.m_TemplateSDObjectName = null;
			this.m_IsTemplateSDObjectDefault = true;
			this.m_GenerateWeb = true;
			this.m_IsGenerateWebDefault = true;
			this.m_GenerateSD = false;
			this.m_IsGenerateSDDefault = true;
			this.m_Parameters = null;
			// Layouts is created here and not left null, so Clone and SaveTo can use it without a
			// null check.
			this.m_Layouts = new LayoutsElement();
			this.m_Layouts.Parent = this;
			this.m_Conditions = null;
			this.m_Calls = null;
			this.m_Filter = null;
			// Hidden, Confirms and Documentation get fresh empty collections with fixed element
			// names. Calling Initialize again therefore drops any items added earlier.
			this.m_Hidden = new HiddenElement();
			this.m_Hidden.Parent = this;
			this.m_Hidden.ElementName = "hidden";
			this.m_Order = null;
			this.m_Codes = null;
			this.m_Actions = null;
			this.m_Confirms = new ConfirmsElement();
			this.m_Confirms.Parent = this;
			this.m_Confirms.ElementName = "confirms";
			this.m_Variables = null;
			this.m_Categories = null;
			this.m_Help = null;
			this.m_Documentation = new DocumentationElement();
			this.m_Documentation.Parent = this;
			this.m_Documentation.ElementName = "documentation";
		}

		// Instance
		public PXParameterRequestInstance Instance
		{
			// Finds the owning instance by asking the parent for its Instance through the element
			// interface. It needs Parent to be set, and the lazy template getters depend on this
			// to reach the model.
			get
			{
				return ((IPXParameterRequestInstanceElement)this.Parent).Instance;
			}
		}

		// Parent


		private PXParameterRequestInstance m_Parent;

		/// <summary>
		/// Assigned only from inside the assembly. Clone does not copy it, so a cloned level has no
		/// parent until one is attached.
		/// </summary>
		public PXParameterRequestInstance Parent
		{
			get
			{
				return this.m_Parent;
			}
			internal set
			{
				this.m_Parent = value;
			}
		}

		/// <summary>
		/// Explicit interface implementation that exposes the same parent through the
		/// IPXParameterRequestInstanceElement contract.
		/// </summary>
		IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Parent
		{
			get
			{
				return this.Parent;
			}
		}

		// ElementName


		internal string ElementName
		{
			// Holds the name read from the stored element by LoadFrom, or "<Unknown>" otherwise.
			get
			{
				return this.m_ElementName;
			}
		}

		/// <summary>
		/// The web panel name.
		/// </summary>
		public string Name
		{
			get
			{
				return this.m_Name;
			}
			// Every setter below clears the matching default flag, even when the value given
			// equals the default. After that, SaveTo writes the value out explicitly.
			set
			{
				this.m_Name = value;
				this.m_IsNameDefault = false;
			}
		}

		/// <summary>
		/// The web panel description.
		/// </summary>
		public string Description
		{
			get
			{
				return this.m_Description;
			}
			set
			{
				this.m_Description = value;
				this.m_IsDescriptionDefault = false;
			}
		}

		/// <summary>
		/// The caption or title for the main level.
		/// </summary>
		public string Caption
		{
			get
			{
				return this.m_Caption;
			}
			set
			{
				this.m_Caption = value;
				this.m_IsCaptionDefault = false;
			}
		}

		/// <summary>
		/// The kind of object generated for this level.
		/// </summary>
		public string Type
		{
			get
			{
				return this.m_Type;
			}
			set
			{
				this.m_Type = value;
				this.m_IsTypeDefault = false;
			}
		}

		/// <summary>
		/// The master web page that will be used by this web panel.
		/// </summary>
		public string MasterPage
		{
			get
			{
				return this.m_MasterPage;
			}
			set
			{
				this.m_MasterPage = value;
				this.m_IsMasterPageDefault = false;
			}
		}

		/// <summary>
		/// The name of theme associated to a specific web panel.
		/// </summary>
		public string Theme
		{
			get
			{
				return this.m_Theme;
			}
			set
			{
				this.m_Theme = value;
				this.m_IsThemeDefault = false;
			}
		}

		/// <summary>
		/// Show GeneXus program names when working in a web layout, if those names do not overlap with the UI.
		/// </summary>
		public string ShowProgramName
		{
			get
			{
				return this.m_ShowProgramName;
			}
			set
			{
				this.m_ShowProgramName = value;
				this.m_IsShowProgramNameDefault = false;
			}
		}

		/// <summary>
		/// Indicates if the form state is saved.
		/// </summary>
		public string SaveFormState
		{
			get
			{
				return this.m_SaveFormState;
			}
			set
			{
				this.m_SaveFormState = value;
				this.m_IsSaveFormStateDefault = false;
			}
		}

		/// <summary>
		/// Indicates if this is a GXflow web panel or a regular pattern web panel.
		/// </summary>
		public bool IsGXFlowTask
		{
			get
			{
				return this.m_IsGXFlowTask;
			}
			set
			{
				this.m_IsGXFlowTask = value;
				this.m_IsIsGXFlowTaskDefault = false;
			}
		}

		/// <summary>
		/// Combo with Enabled and Disabled.
		/// </summary>
		public string BackLink
		{
			get
			{
				return this.m_BackLink;
			}
			set
			{
				this.m_BackLink = value;
				this.m_IsBackLinkDefault = false;
			}
		}

		/// <summary>
		/// Indicates if a View/Edit Form switch link is shown.
		/// </summary>
		public bool BackLinkView
		{
			get
			{
				return this.m_BackLinkView;
			}
			set
			{
				this.m_BackLinkView = value;
				this.m_IsBackLinkViewDefault = false;
			}
		}

		/// <summary>
		/// Indicates if a Reset link is shown.
		/// </summary>
		public bool BackLinkReset
		{
			get
			{
				return this.m_BackLinkReset;
			}
			set
			{
				this.m_BackLinkReset = value;
				this.m_IsBackLinkResetDefault = false;
			}
		}

		/// <summary>
		/// The aspx class used to override the theme layout global class, using PXTheme specific classes.
		/// </summary>
		public string ThemeClass
		{
			get
			{
				return this.m_ThemeClass;
			}
			set
			{
				this.m_ThemeClass = value;
				this.m_IsThemeClassDefault = false;
			}
		}

		/// <summary>
		/// The GeneXus security context value for this web panel.
		/// </summary>
		public string SecurityContext
		{
			get
			{
				return this.m_SecurityContext;
			}
			set
			{
				this.m_SecurityContext = value;
				this.m_IsSecurityContextDefault = false;
			}
		}

		/// <summary>
		/// If set, the web panel will be refreshed (reloaded) periodically.
		/// </summary>
		public bool AutoRefresh
		{
			get
			{
				return this.m_AutoRefresh;
			}
			set
			{
				this.m_AutoRefresh = value;
				this.m_IsAutoRefreshDefault = false;
			}
		}

		/// <summary>
		/// Defines the interval, in milliseconds, at which the web panel will be refreshed, if 'AutoRefresh' property is set.
		/// </summary>
		public int AutoRefreshInterval
		{
			get
			{
				return this.m_AutoRefreshInterval;
			}
			// The setter does not check the range. Any int, including zero or a negative number,
			// is stored and later saved as it is.
			set
			{
				this.m_AutoRefreshInterval = value;
				this.m_IsAutoRefreshIntervalDefault = false;
			}
		}

		/// <summary>
		/// The web panel used as a template for all web panels created with this pattern.
		/// </summary>
		public WebPanel TemplateObject
		{
			// Lazy load: when only a reference is held, for example after LoadFrom, the first read
			// resolves it against Instance.Model and caches the WebPanel. Later reads return the
			// cached object.
			get
			{
				if (this.m_TemplateObject == null && this.m_TemplateObjectReference != null)
				{
					this.m_TemplateObject = (WebPanel)this.m_TemplateObjectReference.GetKBObject(this.Instance.Model);
				}
				return this.m_TemplateObject;
			}
			// Keeps the object, its reference and its cached name in step. Assigning null clears
			// all three but still marks the property as non-default.
			set
			{
				this.m_TemplateObject = value;
				this.m_TemplateObjectReference = ((value != null) ? new KBObjectReference(value) : null);
				this.m_TemplateObjectName = ((value != null) ? value.Name : null);
				this.m_IsTemplateObjectDefault = false;
			}
		}

		public string TemplateObjectName
		{
			// Uses the cached name if there is one. Otherwise it asks the reference for its name
			// in the model, which avoids loading the whole object. It returns null when no
			// template is set.
			get
			{
				if (this.m_TemplateObjectName == null && this.m_TemplateObjectReference != null)
				{
					this.m_TemplateObjectName = this.m_TemplateObjectReference.GetName(this.Instance.Model);
				}
				return this.m_TemplateObjectName;
			}
		}

		/// <summary>
		/// The SD panel used as a template for all SD panels created with this pattern.
		/// </summary>
		public SDPanel TemplateSDObject
		{
			// Same lazy scheme as TemplateObject, but for the SD panel template, cast to SDPanel.
			get
			{
				if (this.m_TemplateSDObject == null && this.m_TemplateSDObjectReference != null)
				{
					this.m_TemplateSDObject = (SDPanel)this.m_TemplateSDObjectReference.GetKBObject(this.Instance.Model);
				}
				return this.m_TemplateSDObject;
			}
			// Clears or fills the SD panel object, its reference and its name together, as the web
			// template setter does.
			set
			{
				this.m_TemplateSDObject = value;
				this.m_TemplateSDObjectReference = ((value != null) ? new KBObjectReference(value) : null);
				this.m_TemplateSDObjectName = ((value != null) ? value.Name : null);
				this.m_IsTemplateSDObjectDefault = false;
			}
		}

		public string TemplateSDObjectName
		{
			// Resolves and caches the SD template name from the reference on first read when no
			// name has been cached yet.
			get
			{
				if (this.m_TemplateSDObjectName == null && this.m_TemplateSDObjectReference != null)
				{
					this.m_TemplateSDObjectName = this.m_TemplateSDObjectReference.GetName(this.Instance.Model);
				}
				return this.m_TemplateSDObjectName;
			}
		}

		/// <summary>
		/// Indicates if Web Form will be generated.
		/// </summary>
		public bool GenerateWeb
		{
			get
			{
				return this.m_GenerateWeb;
			}
			set
			{
				this.m_GenerateWeb = value;
				this.m_IsGenerateWebDefault = false;
			}
		}

		/// <summary>
		/// Indicates if SD Panel will be generated.
		/// </summary>
		public bool GenerateSD
		{
			get
			{
				return this.m_GenerateSD;
			}
			set
			{
				this.m_GenerateSD = value;
				this.m_IsGenerateSDDefault = false;
			}
		}

		/// <summary>
		/// Child by name 'parameters'.
		/// </summary>
		public InOutParametersElement Parameters
		{
			get
			{
				return this.m_Parameters;
			}
			// The optional child setters below re-parent the assigned element to this level. They
			// assume a non-null value, because they set Parent on it right after assigning.
			set
			{
				this.m_Parameters = value;
				this.m_Parameters.Parent = this;
			}
		}

		/// <summary>
		/// Child by name 'layouts'.
		/// </summary>
		public LayoutsElement Layouts
		{
			get
			{
				return this.m_Layouts;
			}
			// Layouts must never be null, since Clone calls Layouts.Clone() with no check. The
			// setter therefore rejects null before re-parenting.
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				this.m_Layouts = value;
				this.m_Layouts.Parent = this;
			}
		}

		/// <summary>
		/// Child by name 'conditions'.
		/// </summary>
		public ConditionsElement Conditions
		{
			get
			{
				return this.m_Conditions;
			}
			set
			{
				this.m_Conditions = value;
				this.m_Conditions.Parent = this;
			}
		}

		/// <summary>
		/// Child by name 'calls'.
		/// </summary>
		public CallsElement Calls
		{
			get
			{
				return this.m_Calls;
			}
			set
			{
				this.m_Calls = value;
				this.m_Calls.Parent = this;
			}
		}

		/// <summary>
		/// Child by name 'filter'.
		/// </summary>
		public FilterElement Filter
		{
			get
			{
				return this.m_Filter;
			}
			set
			{
				this.m_Filter = value;
				this.m_Filter.Parent = this;
			}
		}

		/// <summary>
		/// Child by name 'hidden'.
		/// </summary>
		public HiddenElement Hidden
		{
			// Read-only: the collection is created by Initialize and filled through AddParameter,
			// LoadFrom or Clone, never replaced.
			get
			{
				return this.m_Hidden;
			}
		}

		/// <summary>
		/// Child by name 'order'.
		/// </summary>
		public OrderElement Order
		{
			get
			{
				return this.m_Order;
			}
			set
			{
				this.m_Order = value;
				this.m_Order.Parent = this;
			}
		}

		/// <summary>
		/// Child by name 'codes'.
		/// </summary>
		public CodesElement Codes
		{
			get
			{
				return this.m_Codes;
			}
			set
			{
				this.m_Codes = value;
				this.m_Codes.Parent = this;
			}
		}

		/// <summary>
		/// Child by name 'actions'.
		/// </summary>
		public ActionsElement Actions
		{
			get
			{
				return this.m_Actions;
			}
			set
			{
				this.m_Actions = value;
				this.m_Actions.Parent = this;
			}
		}

		/// <summary>
		/// Child by name 'confirms'.
		/// </summary>
		public ConfirmsElement Confirms
		{
			// Read-only like Hidden. Confirm items are added through AddConfirm, LoadFrom or
			// Clone.
			get
			{
				return this.m_Confirms;
			}
		}

		/// <summary>
		/// Child by name 'variables'.
		/// </summary>
		public VariablesElement Variables
		{
			get
			{
				return this.m_Variables;
			}
			set
			{
				this.m_Variables = value;
				this.m_Variables.Parent = this;
			}
		}

		/// <summary>
		/// Child by name 'categories'.
		/// </summary>
		public GXCategoriesElement Categories
		{
			get
			{
				return this.m_Categories;
			}
			set
			{
				this.m_Categories = value;
				this.m_Categories.Parent = this;
			}
		}

		/// <summary>
		/// Child by name 'help'.
		/// </summary>
		public HelpElement Help
		{
			get
			{
				return this.m_Help;
			}
			set
			{
				this.m_Help = value;
				this.m_Help.Parent = this;
			}
		}

		/// <summary>
		/// Child by name 'documentation'.
		/// </summary>
		public DocumentationElement Documentation
		{
			get
			{
				// Read-only collection of documentation content items, added through
				// AddDocumentationContent, LoadFrom or Clone.
				return this.m_Documentation;
			}
		}

		/// <summary>
		/// Add a new instance of ParameterElement to the collection in 'hidden'.
		/// </summary>
		public ParameterElement AddParameter()
		{
			// Creates an empty parameter, appends it to the hidden collection and returns it so
			// the caller can fill it in place.
			ParameterElement parameterElement = new ParameterElement();
			this.m_Hidden.Add(parameterElement);
			return parameterElement;
		}

		/// <summary>
		/// Add a new instance of ConfirmElement to the collection in 'confirms'.
		/// </summary>
		public ConfirmElement AddConfirm()
		{
			// Appends a new confirm built with the parameterless constructor and returns it for
			// the caller to configure.
			ConfirmElement confirmElement = new ConfirmElement();
			this.m_Confirms.Add(confirmElement);
			return confirmElement;
		}

		public ConfirmElement AddConfirm(string name)
		{
			// Overload that passes the given name to the ConfirmElement constructor before
			// appending it.
			ConfirmElement confirmElement = new ConfirmElement(name);
			this.m_Confirms.Add(confirmElement);
			return confirmElement;
		}

		public ConfirmElement FindConfirm(string name)
		{
			// Asks the confirms collection to find an item whose Name equals name, using ordinal
			// string equality through ==.
			return Confirms.Find(delegate(ConfirmElement confirmElement) { return confirmElement.Name == name; });
		}

		/// <summary>
		/// Add a new instance of DocumentationContentElement to the collection in 'documentation'.
		/// </summary>
		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement documentationContentElement = new DocumentationContentElement();
			this.m_Documentation.Add(documentationContentElement);
			return documentationContentElement;
		}


		/// <summary>
		/// The Pattern Instance Element internal path.
		/// </summary>
		public string InternalPath { get; internal set; }

		/// <summary>
		/// Rebuilds this level from a stored "Level" element. Any element of another type is
		/// rejected with a PatternInstanceException.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			this.InternalPath = element.InternalPath;

			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "Level")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Level"));
			}
			// Resetting first gives a clean slate: the collections are empty, and optional
			// children that are absent from the element stay null instead of keeping earlier
			// values.
			this.Initialize();
			this.m_ElementName = element.Name;
			// Each attribute is read together with its default flag, so values left at their
			// defaults keep that status and are not written back by SaveTo.
			this.m_Name = element.Attributes.GetPropertyValue<string>("name");
			this.m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
			this.m_Description = element.Attributes.GetPropertyValue<string>("description");
			this.m_IsDescriptionDefault = element.Attributes.IsPropertyDefault("description");
			this.m_Caption = element.Attributes.GetPropertyValue<string>("caption");
			this.m_IsCaptionDefault = element.Attributes.IsPropertyDefault("caption");
			this.m_Type = element.Attributes.GetPropertyValue<string>("type");
			this.m_IsTypeDefault = element.Attributes.IsPropertyDefault("type");
			this.m_MasterPage = element.Attributes.GetPropertyValue<string>("masterPage");
			this.m_IsMasterPageDefault = element.Attributes.IsPropertyDefault("masterPage");
			this.m_Theme = element.Attributes.GetPropertyValue<string>("theme");
			this.m_IsThemeDefault = element.Attributes.IsPropertyDefault("theme");
			this.m_ShowProgramName = element.Attributes.GetPropertyValue<string>("showProgramName");
			this.m_IsShowProgramNameDefault = element.Attributes.IsPropertyDefault("showProgramName");
			this.m_SaveFormState = element.Attributes.GetPropertyValue<string>("saveFormState");
			this.m_IsSaveFormStateDefault = element.Attributes.IsPropertyDefault("saveFormState");
			this.m_IsGXFlowTask = element.Attributes.GetPropertyValue<bool>("isGXFlowTask");
			this.m_IsIsGXFlowTaskDefault = element.Attributes.IsPropertyDefault("isGXFlowTask");
			this.m_BackLink = element.Attributes.GetPropertyValue<string>("backLink");
			this.m_IsBackLinkDefault = element.Attributes.IsPropertyDefault("backLink");
			this.m_BackLinkView = element.Attributes.GetPropertyValue<bool>("backLinkView");
			this.m_IsBackLinkViewDefault = element.Attributes.IsPropertyDefault("backLinkView");
			this.m_BackLinkReset = element.Attributes.GetPropertyValue<bool>("backLinkReset");
			this.m_IsBackLinkResetDefault = element.Attributes.IsPropertyDefault("backLinkReset");
			this.m_ThemeClass = element.Attributes.GetPropertyValue<string>("themeClass");
			this.m_IsThemeClassDefault = element.Attributes.IsPropertyDefault("themeClass");
			this.m_SecurityContext = element.Attributes.GetPropertyValue<string>("securityContext");
			this.m_IsSecurityContextDefault = element.Attributes.IsPropertyDefault("securityContext");
			this.m_AutoRefresh = element.Attributes.GetPropertyValue<bool>("autoRefresh");
			this.m_IsAutoRefreshDefault = element.Attributes.IsPropertyDefault("autoRefresh");
			this.m_AutoRefreshInterval = element.Attributes.GetPropertyValue<int>("autoRefreshInterval");
			this.m_IsAutoRefreshIntervalDefault = element.Attributes.IsPropertyDefault("autoRefreshInterval");
			// The reference value is read from the "templateObjectReference" key, but its default
			// flag comes from the "templateObject" key. The object and name fields stay null until
			// the lazy getters resolve them.
			this.m_TemplateObjectReference = element.Attributes.GetPropertyValue<KBObjectReference>("templateObjectReference");
			this.m_IsTemplateObjectDefault = element.Attributes.IsPropertyDefault("templateObject");
			this.m_TemplateSDObjectReference = element.Attributes.GetPropertyValue<KBObjectReference>("templateSDObjectReference");
			this.m_IsTemplateSDObjectDefault = element.Attributes.IsPropertyDefault("templateSDObject");
			this.m_GenerateWeb = element.Attributes.GetPropertyValue<bool>("generateWeb");
			this.m_IsGenerateWebDefault = element.Attributes.IsPropertyDefault("generateWeb");
			this.m_GenerateSD = element.Attributes.GetPropertyValue<bool>("generateSD");
			this.m_IsGenerateSDDefault = element.Attributes.IsPropertyDefault("generateSD");
			// Children are matched by name, and names not listed below are skipped. If a
			// single-child name appears twice, the later one replaces the earlier. Repeated
			// "hidden", "confirms" or "documentation" containers add to the same collection.
			foreach (PatternInstanceElement patternInstanceElement in element.Children)
			{
				if (patternInstanceElement.Name == "parameters")
				{
					// Each single child is loaded into a new element and then assigned through its
					// property, so the setter sets Parent to this level.
					InOutParametersElement inOutParametersElement = new InOutParametersElement();
					inOutParametersElement.LoadFrom(patternInstanceElement);
					this.Parameters = inOutParametersElement;
				}
				else if (patternInstanceElement.Name == "layouts")
				{
					LayoutsElement layoutsElement = new LayoutsElement();
					layoutsElement.LoadFrom(patternInstanceElement);
					this.Layouts = layoutsElement;
				}
				else if (patternInstanceElement.Name == "conditions")
				{
					ConditionsElement conditionsElement = new ConditionsElement();
					conditionsElement.LoadFrom(patternInstanceElement);
					this.Conditions = conditionsElement;
				}
				else if (patternInstanceElement.Name == "calls")
				{
					CallsElement callsElement = new CallsElement();
					callsElement.LoadFrom(patternInstanceElement);
					this.Calls = callsElement;
				}
				else if (patternInstanceElement.Name == "filter")
				{
					FilterElement filterElement = new FilterElement();
					filterElement.LoadFrom(patternInstanceElement);
					this.Filter = filterElement;
				}
				else if (patternInstanceElement.Name == "hidden")
				{
					// The hidden container holds one child per parameter. Each is loaded
					// separately and appended in stored order, which keeps the indices GetElement
					// uses.
					foreach (PatternInstanceElement parameterChild in patternInstanceElement.Children)
					{
						ParameterElement parameterElement = new ParameterElement();
						parameterElement.LoadFrom(parameterChild);
						this.Hidden.Add(parameterElement);
					}
				}
				else if (patternInstanceElement.Name == "order")
				{
					OrderElement orderElement = new OrderElement();
					orderElement.LoadFrom(patternInstanceElement);
					this.Order = orderElement;
				}
				else if (patternInstanceElement.Name == "codes")
				{
					CodesElement codesElement = new CodesElement();
					codesElement.LoadFrom(patternInstanceElement);
					this.Codes = codesElement;
				}
				else if (patternInstanceElement.Name == "actions")
				{
					ActionsElement actionsElement = new ActionsElement();
					actionsElement.LoadFrom(patternInstanceElement);
					this.Actions = actionsElement;
				}
				else if (patternInstanceElement.Name == "confirms")
				{
					// Each child of "confirms" becomes one ConfirmElement, appended in stored
					// order.
					foreach (PatternInstanceElement confirmChild in patternInstanceElement.Children)
					{
						ConfirmElement confirmElement = new ConfirmElement();
						confirmElement.LoadFrom(confirmChild);
						this.Confirms.Add(confirmElement);
					}
				}
				else if (patternInstanceElement.Name == "variables")
				{
					VariablesElement variablesElement = new VariablesElement();
					variablesElement.LoadFrom(patternInstanceElement);
					this.Variables = variablesElement;
				}
				else if (patternInstanceElement.Name == "categories")
				{
					GXCategoriesElement gxcategoriesElement = new GXCategoriesElement();
					gxcategoriesElement.LoadFrom(patternInstanceElement);
					this.Categories = gxcategoriesElement;
				}
				else if (patternInstanceElement.Name == "help")
				{
					HelpElement helpElement = new HelpElement();
					helpElement.LoadFrom(patternInstanceElement);
					this.Help = helpElement;
				}
				else if (patternInstanceElement.Name == "documentation")
				{
					// Each child of "documentation" becomes one content item, appended in order.
					foreach (PatternInstanceElement contentChild in patternInstanceElement.Children)
					{
						DocumentationContentElement documentationContentElement = new DocumentationContentElement();
						documentationContentElement.LoadFrom(contentChild);
						this.Documentation.Add(documentationContentElement);
					}
				}
			}
		}

		/// <summary>
		/// Writes this level into a "Level" element. The element is rejected if it has another
		/// type.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "Level")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Level"));
			}
			// Clears the target first so nothing from an earlier save remains. The later lookup of
			// "layouts" relies on that child being present after this reset.
			element.Initialize();

			// The serializing marker is set silently before the writes and reset at the end, so
			// the attribute writes in between run while it is on.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			// Only attributes changed through a setter, or loaded as non-default, are written.
			// Example: a new level with AutoRefreshInterval left at 10000 writes nothing for it,
			// but after AutoRefreshInterval = 10000 through the setter the value is written.
			this.SaveAttribute(element, "name", this.m_Name, this.m_IsNameDefault);
			this.SaveAttribute(element, "description", this.m_Description, this.m_IsDescriptionDefault);
			this.SaveAttribute(element, "caption", this.m_Caption, this.m_IsCaptionDefault);
			this.SaveAttribute(element, "type", this.m_Type, this.m_IsTypeDefault);
			this.SaveAttribute(element, "masterPage", this.m_MasterPage, this.m_IsMasterPageDefault);
			this.SaveAttribute(element, "theme", this.m_Theme, this.m_IsThemeDefault);
			this.SaveAttribute(element, "showProgramName", this.m_ShowProgramName, this.m_IsShowProgramNameDefault);
			this.SaveAttribute(element, "saveFormState", this.m_SaveFormState, this.m_IsSaveFormStateDefault);
			this.SaveAttribute(element, "isGXFlowTask", this.m_IsGXFlowTask, this.m_IsIsGXFlowTaskDefault);
			this.SaveAttribute(element, "backLink", this.m_BackLink, this.m_IsBackLinkDefault);
			this.SaveAttribute(element, "backLinkView", this.m_BackLinkView, this.m_IsBackLinkViewDefault);
			this.SaveAttribute(element, "backLinkReset", this.m_BackLinkReset, this.m_IsBackLinkResetDefault);
			this.SaveAttribute(element, "themeClass", this.m_ThemeClass, this.m_IsThemeClassDefault);
			this.SaveAttribute(element, "securityContext", this.m_SecurityContext, this.m_IsSecurityContextDefault);
			this.SaveAttribute(element, "autoRefresh", this.m_AutoRefresh, this.m_IsAutoRefreshDefault);
			this.SaveAttribute(element, "autoRefreshInterval", this.m_AutoRefreshInterval, this.m_IsAutoRefreshIntervalDefault);
			this.SaveAttribute(element, "templateObjectReference", this.m_TemplateObjectReference, this.m_IsTemplateObjectDefault);
			this.SaveAttribute(element, "templateSDObjectReference", this.m_TemplateSDObjectReference, this.m_IsTemplateSDObjectDefault);
			this.SaveAttribute(element, "generateWeb", this.m_GenerateWeb, this.m_IsGenerateWebDefault);
			this.SaveAttribute(element, "generateSD", this.m_GenerateSD, this.m_IsGenerateSDDefault);
			// Each optional child gets a new child element only when it is non-null, so a missing
			// child leaves no element and reloads as null.
			if (this.m_Parameters != null)
			{
				PatternInstanceElement parametersChild = element.Children.AddNewElement("parameters");
				this.m_Parameters.SaveTo(parametersChild);
			}
			if (this.m_Layouts != null)
			{
				// Layouts is written into the existing "layouts" child found by name instead of a
				// new child being added.
				PatternInstanceElement layoutsChild = element.Children["layouts"];
				this.m_Layouts.SaveTo(layoutsChild);
			}
			if (this.m_Conditions != null)
			{
				PatternInstanceElement conditionsChild = element.Children.AddNewElement("conditions");
				this.m_Conditions.SaveTo(conditionsChild);
			}
			if (this.m_Calls != null)
			{
				PatternInstanceElement callsChild = element.Children.AddNewElement("calls");
				this.m_Calls.SaveTo(callsChild);
			}
			if (this.m_Filter != null)
			{
				PatternInstanceElement filterChild = element.Children.AddNewElement("filter");
				this.m_Filter.SaveTo(filterChild);
			}
			if (this.m_Hidden != null)
			{
				// The "hidden" container is added only when there is at least one parameter. The
				// loop then finds it by name for each item, so an empty collection writes nothing
				// and still reloads as empty.
				if (this.m_Hidden.Count > 0)
				{
					element.Children.AddNewElement("hidden");
				}
				// Each parameter goes under its own "parameter" child, in collection order, which
				// matches the order LoadFrom appends them back in.
				foreach (ParameterElement parameterElement in this.Hidden)
				{
					PatternInstanceElement parameterChild = element.Children["hidden"].Children.AddNewElement("parameter");
					parameterElement.SaveTo(parameterChild);
				}
			}
			if (this.m_Order != null)
			{
				PatternInstanceElement orderChild = element.Children.AddNewElement("order");
				this.m_Order.SaveTo(orderChild);
			}
			if (this.m_Codes != null)
			{
				PatternInstanceElement codesChild = element.Children.AddNewElement("codes");
				this.m_Codes.SaveTo(codesChild);
			}
			if (this.m_Actions != null)
			{
				PatternInstanceElement actionsChild = element.Children.AddNewElement("actions");
				this.m_Actions.SaveTo(actionsChild);
			}
			if (this.m_Confirms != null)
			{
				// Same pattern as hidden: one "confirms" container, added only when there are
				// items, holding one "confirm" child per item.
				if (this.m_Confirms.Count > 0)
				{
					element.Children.AddNewElement("confirms");
				}
				foreach (ConfirmElement confirmElement in this.Confirms)
				{
					PatternInstanceElement confirmChild = element.Children["confirms"].Children.AddNewElement("confirm");
					confirmElement.SaveTo(confirmChild);
				}
			}
			if (this.m_Variables != null)
			{
				PatternInstanceElement variablesChild = element.Children.AddNewElement("variables");
				this.m_Variables.SaveTo(variablesChild);
			}
			if (this.m_Categories != null)
			{
				PatternInstanceElement categoriesChild = element.Children.AddNewElement("categories");
				this.m_Categories.SaveTo(categoriesChild);
			}
			if (this.m_Help != null)
			{
				PatternInstanceElement helpChild = element.Children.AddNewElement("help");
				this.m_Help.SaveTo(helpChild);
			}
			if (this.m_Documentation != null)
			{
				// One "documentation" container, added only when there is content, holding one
				// "content" child per item in order.
				if (this.m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}
				foreach (DocumentationContentElement documentationContentElement in this.Documentation)
				{
					PatternInstanceElement contentChild = element.Children["documentation"].Children.AddNewElement("content");
					documentationContentElement.SaveTo(contentChild);
				}
			}
			// The path is taken from the element after the save so that it reflects where this
			// level now lives.
			this.InternalPath = element.InternalPath;

			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Skips attributes still at their default and any null value, for example a cleared
		/// template reference. Such attributes are left out of the element rather than stored as
		/// empty.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}

		/// <summary>
		/// Builds a deep copy. Because the simple values pass through the public setters, every
		/// default flag in the copy ends up false. For example, a Theme left at "&lt;default&gt;"
		/// is not saved for the original, but the clone saves it explicitly.
		/// </summary>
		public LevelElement Clone()
		{
			LevelElement levelElement = new LevelElement();
			levelElement.Name = this.Name;
			levelElement.Description = this.Description;
			levelElement.Caption = this.Caption;
			levelElement.Type = this.Type;
			levelElement.MasterPage = this.MasterPage;
			levelElement.Theme = this.Theme;
			levelElement.ShowProgramName = this.ShowProgramName;
			levelElement.SaveFormState = this.SaveFormState;
			levelElement.IsGXFlowTask = this.IsGXFlowTask;
			levelElement.BackLink = this.BackLink;
			levelElement.BackLinkView = this.BackLinkView;
			levelElement.BackLinkReset = this.BackLinkReset;
			levelElement.ThemeClass = this.ThemeClass;
			levelElement.SecurityContext = this.SecurityContext;
			levelElement.AutoRefresh = this.AutoRefresh;
			levelElement.AutoRefreshInterval = this.AutoRefreshInterval;
			// Reading TemplateObject here resolves a reference that has not been loaded yet, which
			// needs this level's Parent chain to reach the model. The copy then holds the object
			// and a new reference built from it.
			levelElement.TemplateObject = this.TemplateObject;
			levelElement.TemplateSDObject = this.TemplateSDObject;
			levelElement.GenerateWeb = this.GenerateWeb;
			levelElement.GenerateSD = this.GenerateSD;
			if (this.Parameters != null)
			{
				levelElement.Parameters = this.Parameters.Clone();
			}
			// Layouts is always present, so it is cloned without a null check. The optional
			// children are cloned only when they are set, and each clone is re-parented by its
			// setter.
			levelElement.Layouts = this.Layouts.Clone();
			if (this.Conditions != null)
			{
				levelElement.Conditions = this.Conditions.Clone();
			}
			if (this.Calls != null)
			{
				levelElement.Calls = this.Calls.Clone();
			}
			if (this.Filter != null)
			{
				levelElement.Filter = this.Filter.Clone();
			}
			// Items of the three collections are cloned one by one into the copy's own
			// collections, so the copy shares no items with the original.
			foreach (ParameterElement parameterElement in this.Hidden)
			{
				levelElement.Hidden.Add(parameterElement.Clone());
			}
			if (this.Order != null)
			{
				levelElement.Order = this.Order.Clone();
			}
			if (this.Codes != null)
			{
				levelElement.Codes = this.Codes.Clone();
			}
			if (this.Actions != null)
			{
				levelElement.Actions = this.Actions.Clone();
			}
			foreach (ConfirmElement confirmElement in this.Confirms)
			{
				levelElement.Confirms.Add(confirmElement.Clone());
			}
			if (this.Variables != null)
			{
				levelElement.Variables = this.Variables.Clone();
			}
			if (this.Categories != null)
			{
				levelElement.Categories = this.Categories.Clone();
			}
			if (this.Help != null)
			{
				levelElement.Help = this.Help.Clone();
			}
			foreach (DocumentationContentElement documentationContentElement in this.Documentation)
			{
				levelElement.Documentation.Add(documentationContentElement.Clone());
			}
			return levelElement;
		}

		/// <summary>
		/// Explicit interface implementation that returns the typed deep copy.
		/// </summary>
		IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Clone()
		{
			return this.Clone();
		}

		// GetElement

		internal object GetElement(List<string> path)
		{
			// Walks a path of child segments. An empty path means this level itself is the target.
			if (path.Count == 0)
			{
				return this;
			}

			string childName;
			int childIndex;
			// The first segment is split into a child name and an index, then removed. Removing it
			// changes the caller's list, and each nested GetElement receives what is left.
			PXParameterRequestInstance.ParseChildPath(path[0], out childName, out childIndex);
			path.RemoveAt(0);
			string hiddenChildName;
			int parameterIndex;
			string confirmsChildName;
			int confirmIndex;
			string documentationChildName;
			int contentIndex;
			// Single children pass the rest of the path on and give null when they are not set.
			// Example: a path naming "filter" while Filter is null returns null rather than
			// throwing.
			switch (childName)
			{
				case "parameters":
					if (this.Parameters != null)
					{
						return this.Parameters.GetElement(path);
					}
					break;
				case "layouts":
					if (this.Layouts != null)
					{
						return this.Layouts.GetElement(path);
					}
					break;
				case "conditions":
					if (this.Conditions != null)
					{
						return this.Conditions.GetElement(path);
					}
					break;
				case "calls":
					if (this.Calls != null)
					{
						return this.Calls.GetElement(path);
					}
					break;
				case "filter":
					if (this.Filter != null)
					{
						return this.Filter.GetElement(path);
					}
					break;
				case "hidden":
					// A path that ends at "hidden" returns the whole collection. Otherwise the
					// next segment must name "parameter" and carries the index to use.
					if (path.Count == 0)
					{
						return this.Hidden;
					}
					PXParameterRequestInstance.ParseChildPath(path[0], out hiddenChildName, out parameterIndex);
					if (!(hiddenChildName == "parameter"))
					{
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName + "/" + hiddenChildName, base.GetType()));
					}
					path.RemoveAt(0);
					// An index outside 0 to Count - 1 gives null. Example: with 2 hidden
					// parameters, index 1 reaches the second one and index 5 returns null.
					if (this.Hidden != null && parameterIndex >= 0 && parameterIndex < this.Hidden.Count)
					{
						return this.Hidden[parameterIndex].GetElement(path);
					}
					break;
				case "order":
					if (this.Order != null)
					{
						return this.Order.GetElement(path);
					}
					break;
				case "codes":
					if (this.Codes != null)
					{
						return this.Codes.GetElement(path);
					}
					break;
				case "actions":
					if (this.Actions != null)
					{
						return this.Actions.GetElement(path);
					}
					break;
				case "confirms":
					// Same scheme as hidden, with "confirm" as the required item segment. A
					// different item name throws instead of returning null.
					if (path.Count == 0)
					{
						return this.Confirms;
					}
					PXParameterRequestInstance.ParseChildPath(path[0], out confirmsChildName, out confirmIndex);
					if (!(confirmsChildName == "confirm"))
					{
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName + "/" + confirmsChildName, base.GetType()));
					}
					path.RemoveAt(0);
					if (this.Confirms != null && confirmIndex >= 0 && confirmIndex < this.Confirms.Count)
					{
						return this.Confirms[confirmIndex].GetElement(path);
					}
					break;
				case "variables":
					if (this.Variables != null)
					{
						return this.Variables.GetElement(path);
					}
					break;
				case "categories":
					if (this.Categories != null)
					{
						return this.Categories.GetElement(path);
					}
					break;
				case "help":
					if (this.Help != null)
					{
						return this.Help.GetElement(path);
					}
					break;
				case "documentation":
					// Same scheme again, with "content" as the item segment for documentation
					// entries.
					if (path.Count == 0)
					{
						return this.Documentation;
					}
					PXParameterRequestInstance.ParseChildPath(path[0], out documentationChildName, out contentIndex);
					if (!(documentationChildName == "content"))
					{
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName + "/" + documentationChildName, base.GetType()));
					}
					path.RemoveAt(0);
					if (this.Documentation != null && contentIndex >= 0 && contentIndex < this.Documentation.Count)
					{
						return this.Documentation[contentIndex].GetElement(path);
					}
					break;
				default:
					// A first segment naming no known child is an error, unlike a known child that
					// is just unset, which gives null.
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, base.GetType()));
			}
			return null;
		}

		public override string ToString()
		{
			// Shows as "Level (name)", for example "Level (Orders)" when Name is "Orders", using
			// the current culture.
			return string.Format(CultureInfo.CurrentCulture, "Level ({0})", new object[]
			{
				this.Name
			});
		}

		/// <summary>
		/// Allowed string values for BackLink. Initialize uses Enabled as the default.
		/// </summary>
		public static class BackLinkValue
		{
			public const string Enabled = "Enabled";
			public const string Disabled = "Disabled";
		}

		/// <summary>
		/// String values for SaveFormState, where "&lt;default&gt;" means no explicit choice.
		/// </summary>
		public static class SaveFormStateValue
		{
			public const string Default = "<default>";
			public const string True = "True";
			public const string False = "False";
		}

		/// <summary>
		/// String values for SecurityContext. Initialize starts from Default.
		/// </summary>
		public static class SecurityContextValue
		{
			public const string Default = "<default>";
			public const string ForceEnabled = "Force Enabled";
			public const string ForceDisabled = "Force Disabled";
		}

		/// <summary>
		/// String values for ShowProgramName. Its Default string is also what Initialize gives
		/// MasterPage, Theme and SaveFormState.
		/// </summary>
		public static class ShowProgramNameValue
		{
			public const string Default = "<default>";
			public const string True = "True";
			public const string False = "False";
		}

		/// <summary>
		/// String values for the Type property. Initialize picks WebPanel.
		/// </summary>
		public static class TypeValue
		{
			public const string WebPanel = "Web Panel";
			public const string Component = "Component";
			public const string List = "List";
			public const string Report = "Report";
			public const string Process = "Process";
			public const string Popup = "Popup";
			public const string Prompt = "Prompt";
		}
	}

}
