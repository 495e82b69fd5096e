/*
 * Holds the settings of a Prompt node of a PXWorkWith pattern instance and converts them to and
 * from the generic PatternInstanceElement tree. Each scalar setting is a field paired with an
 * Is...Default flag: Initialize stores the default and raises the flag, the public setters lower
 * it, LoadFrom copies both from the element's attributes, and SaveTo writes an attribute only when
 * its flag is down and its value is non-null. Child parts are either optional single elements,
 * which stay null until loaded or assigned, or collections that Initialize always creates and that
 * are filled item by item. Clone copies everything through the setters, and GetElement walks a
 * path of named, indexed segments down into the children. References to the data selector and the
 * template web panel are kept as KBObjectReference values and resolved lazily against the owning
 * instance's model, so Parent must be set before they are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Artech.Common.Collections;
using Artech.Common.Properties;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Genexus.Common.Objects;
using Artech.Architecture.Common.Objects;
using Artech.Udm.Framework;

namespace SyriVia.Patterns.PXWorkWith
{
	/// <summary>
	/// Besides the instance element role, serves as a grid element and a component element whose
	/// level and transaction come from the parent LevelElement and the owning instance.
	/// </summary>
	public class PromptElement : UGridElement, UComponentElement, IPXWorkWithInstanceElement
	{
		#region Class AllowCollapsingValue
		/// <summary>
		/// String values offered for AllowCollapsing; Default is the same "&lt;default&gt;" text
		/// that Initialize stores, so an untouched setting compares equal to it.
		/// </summary>
		public static class AllowCollapsingValue
		{
			public const string Default = "<default>";
			public const string True = "True";
			public const string False = "False";
		}
		#endregion

		#region Class AllowPageJumpValue
		public static class AllowPageJumpValue
		{
			public const string Default = "<default>";
			public const string True = "True";
			public const string False = "False";
		}
		#endregion

		#region Class AllowPageRowsChangeValue
		public static class AllowPageRowsChangeValue
		{
			public const string Default = "<default>";
			public const string True = "True";
			public const string False = "False";
		}
		#endregion

		#region Class AllowSelectionValue
		public static class AllowSelectionValue
		{
			public const string Default = "<default>";
			public const string True = "True";
			public const string False = "False";
		}
		#endregion

		#region Class AutomaticRefreshProgrammingStyleValue
		/// <summary>
		/// Unlike the True/False sets, this one offers two named styles and None besides the
		/// default.
		/// </summary>
		public static class AutomaticRefreshProgrammingStyleValue
		{
			public const string Default = "<default>";
			public const string GeneXus = "GeneXus";
			public const string PXTools = "PXTools";
			public const string None = "None";
		}
		#endregion

		#region Class ConvertInGridActionsValue
		public static class ConvertInGridActionsValue
		{
			public const string Default = "<default>";
			public const string True = "True";
			public const string False = "False";
		}
		#endregion

		#region Class DescriptionPositionValue
		/// <summary>
		/// Default here is also the value Initialize gives m_DescriptionPosition.
		/// </summary>
		public static class DescriptionPositionValue
		{
			public const string Default = "<default>";
			public const string Left = "Left";
			public const string Top = "Top";
		}
		#endregion

		#region Class GridScrollValue
		public static class GridScrollValue
		{
			public const string Default = "<default>";
			public const string Enabled = "Enabled";
			public const string Disabled = "Disabled";
		}
		#endregion

		#region Class PagingProgrammingStyleValue
		public static class PagingProgrammingStyleValue
		{
			public const string Default = "<default>";
			public const string PXTools = "PXTools";
			public const string GeneXus = "GeneXus";
		}
		#endregion

		#region Class ShowPagingStatusValue
		public static class ShowPagingStatusValue
		{
			public const string Default = "<default>";
			public const string True = "True";
			public const string False = "False";
		}
		#endregion

		#region Class UsePagingButtonsValue
		/// <summary>
		/// These values contain spaces and mixed case, so comparisons against the stored setting
		/// must use the full strings.
		/// </summary>
		public static class UsePagingButtonsValue
		{
			public const string Default = "<default>";
			public const string TemplateElements = "Template Elements";
			public const string EmbeddedInGridControl = "Embedded in Grid Control";
			public const string Never = "Never";
		}
		#endregion

		/// <summary>
		/// Name of the element this prompt was loaded from; Initialize sets "&lt;Unknown&gt;" and
		/// LoadFrom replaces it with element.Name.
		/// </summary>
		protected string m_ElementName;

		/// <summary>
		/// Each setting below is paired with an Is...Default flag. The flag, not the value, decides
		/// whether SaveTo writes the attribute, so a value explicitly set to the same text as the
		/// default is still saved.
		/// </summary>
		private string m_Name;
		private bool m_IsNameDefault;
		private string m_Description;
		private bool m_IsDescriptionDefault;
		private string m_MasterPage;
		private bool m_IsMasterPageDefault;
		private string m_Theme;
		private bool m_IsThemeDefault;
		private string m_GridScroll;
		private bool m_IsGridScrollDefault;
		private string m_AllowSelection;
		private bool m_IsAllowSelectionDefault;
		private string m_AllowCollapsing;
		private bool m_IsAllowCollapsingDefault;
		private bool m_NotifyContextChange;
		private bool m_IsNotifyContextChangeDefault;
		private string m_ConvertInGridActions;
		private bool m_IsConvertInGridActionsDefault;
		private string m_AutomaticRefreshProgrammingStyle;
		private bool m_IsAutomaticRefreshProgrammingStyleDefault;
		/// <summary>
		/// The data selector is held three ways: the resolved object, the reference that is
		/// persisted, and a cached name. After LoadFrom only the reference is filled; the other two
		/// are resolved on demand.
		/// </summary>
		private DataSelector m_DataSelector;
		private KBObjectReference m_DataSelectorReference;
		private string m_DataSelectorName;
		private bool m_IsDataSelectorDefault;
		private string m_DataSelectorParameters;
		private bool m_IsDataSelectorParametersDefault;
		private string m_Collection;
		private bool m_IsCollectionDefault;
		private string m_UsePagingButtons;
		private bool m_IsUsePagingButtonsDefault;
		private string m_ShowPagingStatus;
		private bool m_IsShowPagingStatusDefault;
		private string m_AllowPageRowsChange;
		private bool m_IsAllowPageRowsChangeDefault;
		private string m_AllowPageJump;
		private bool m_IsAllowPageJumpDefault;
		private string m_PagingProgrammingStyle;
		private bool m_IsPagingProgrammingStyleDefault;
		private bool m_StopAfterLoadPagingRows;
		private bool m_IsStopAfterLoadPagingRowsDefault;
		private string m_ConditionToReturn;
		private bool m_IsConditionToReturnDefault;
		private string m_DescriptionPosition;
		private bool m_IsDescriptionPositionDefault;
		private bool m_AutoRefresh;
		private bool m_IsAutoRefreshDefault;
		/// <summary>
		/// Initialize sets this to 10000 with the default flag raised.
		/// </summary>
		private int m_AutoRefreshInterval;
		private bool m_IsAutoRefreshIntervalDefault;
		/// <summary>
		/// Same three-way storage as the data selector: object, persisted reference and cached
		/// name.
		/// </summary>
		private WebPanel m_TemplateObject;
		private KBObjectReference m_TemplateObjectReference;
		private string m_TemplateObjectName;
		private bool m_IsTemplateObjectDefault;
		/// <summary>
		/// Optional children (Modes, Orders, Filter, InsertVariables, Actions) stay null unless
		/// loaded or assigned; InOutParameters, Layouts and the collections are always created by
		/// Initialize.
		/// </summary>
		private InOutParametersElement m_InOutParameters;
		private ModesElement m_Modes;
		private OrdersElement m_Orders;
		private FilterElement m_Filter;
		private InsertVariablesElement m_InsertVariables;
		private LayoutsElement m_Layouts;
		private CodesElement m_Codes;
		private ActionsElement m_Actions;
		private ConfirmsElement m_Confirms;
		private VariablesElement m_Variables;
		private HelpElement m_Help;
		private DocumentationElement m_Documentation;
		/// <summary>
		/// Owning level; only code in this assembly can set it, and Instance depends on it.
		/// </summary>
		private LevelElement m_Parent;
		/// <summary>
		/// Path of the backing PatternInstanceElement, copied from it when loading and after
		/// saving.
		/// </summary>
		private string m_InternalPath;

		/// <summary>
		/// Reads the element name from the owning instance's settings, not this prompt's own
		/// m_ElementName.
		/// </summary>
		public string ObjectName
		{
			get { return this.Instance.Settings.ElementName; }
		}

		/// <summary>
		/// Always reports a grid component.
		/// </summary>
		ComponentType UComponentElement.ComponentType
		{
			get { return ComponentType.Grid; }
		}

		/// <summary>
		/// The in/out parameters element doubles as the component's parameter set.
		/// </summary>
		public IPXWorkWithInstanceElement ComponentParameters
		{
			get { return this.InOutParameters; }
		}

		public PromptElement()
		{
			Initialize();
		}

		/// <summary>
		/// Resets every setting to its default with its flag raised and replaces all child parts
		/// with fresh empty ones, so anything held before is dropped; LoadFrom relies on this to
		/// avoid merging old and new data. Parent and InternalPath are not touched.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";

			// Properties
			m_Name ="";
			m_IsNameDefault = true;
			m_Description ="";
			m_IsDescriptionDefault = true;
			m_MasterPage ="<default>";
			m_IsMasterPageDefault = true;
			m_Theme ="<default>";
			m_IsThemeDefault = true;
			m_GridScroll ="<default>";
			m_IsGridScrollDefault = true;
			m_AllowSelection ="<default>";
			m_IsAllowSelectionDefault = true;
			m_AllowCollapsing ="<default>";
			m_IsAllowCollapsingDefault = true;
			m_NotifyContextChange = false;
			m_IsNotifyContextChangeDefault = true;
			m_ConvertInGridActions ="<default>";
			m_IsConvertInGridActionsDefault = true;
			m_AutomaticRefreshProgrammingStyle ="<default>";
			m_IsAutomaticRefreshProgrammingStyleDefault = true;
			m_DataSelector = null;
			m_DataSelectorReference = null;
			m_DataSelectorName = null;
			m_IsDataSelectorDefault = true;
			m_DataSelectorParameters ="";
			m_IsDataSelectorParametersDefault = true;
			m_Collection = null;
			m_IsCollectionDefault = true;
			m_UsePagingButtons ="<default>";
			m_IsUsePagingButtonsDefault = true;
			m_ShowPagingStatus ="<default>";
			m_IsShowPagingStatusDefault = true;
			m_AllowPageRowsChange ="<default>";
			m_IsAllowPageRowsChangeDefault = true;
			m_AllowPageJump ="<default>";
			m_IsAllowPageJumpDefault = true;
			m_PagingProgrammingStyle ="<default>";
			m_IsPagingProgrammingStyleDefault = true;
			m_StopAfterLoadPagingRows = false;
			m_IsStopAfterLoadPagingRowsDefault = true;
			m_ConditionToReturn ="";
			m_IsConditionToReturnDefault = true;
			m_DescriptionPosition = "<default>";
			m_IsDescriptionPositionDefault = true;
			m_AutoRefresh = false;
			m_IsAutoRefreshDefault = true;
			m_AutoRefreshInterval = 10000;
			m_IsAutoRefreshIntervalDefault = true;
			m_TemplateObject = null;
			m_TemplateObjectReference = null;
			m_TemplateObjectName = null;
			m_IsTemplateObjectDefault = true;
			// InOutParameters and Layouts get only a parent; the collections below also get
			// element names matching the child names LoadFrom and SaveTo use.
			m_InOutParameters = new InOutParametersElement();
			m_InOutParameters.Parent = this;
			m_Modes = null;
			m_Orders = null;
			m_Filter = null;
			m_InsertVariables = null;
			m_Layouts = new LayoutsElement();
			m_Layouts.Parent = this;
			m_Codes = new CodesElement();
			m_Codes.Parent = this;
			m_Codes.ElementName = "codes";
			m_Actions = null;
			m_Confirms = new ConfirmsElement();
			m_Confirms.Parent = this;
			m_Confirms.ElementName = "confirms";
			m_Variables = new VariablesElement();
			m_Variables.Parent = this;
			m_Variables.ElementName = "variables";
			m_Help = new HelpElement();
			m_Help.Parent = this;
			m_Help.ElementName = "help";
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}

		/// <summary>
		/// Found by casting Parent and asking it for its instance; with Parent unset this throws,
		/// so every getter that resolves a reference or reads settings needs Parent assigned first.
		/// </summary>
		public PXWorkWithInstance Instance
		{
			get { return ((IPXWorkWithInstanceElement)this.Parent).Instance; }
		}

		public LevelElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
		{
			get { return this.Parent; }
		}

		internal string ElementName
		{
			get { return m_ElementName; }
		}

		public string Name
		{
			get { return m_Name; }
			// Like every scalar setter here, assigning lowers the default flag even when the value
			// equals the default, and no value is checked against the allowed constants.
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

		public string GridScroll
		{
			get { return m_GridScroll; }
			set
			{
				m_GridScroll = value;
				m_IsGridScrollDefault = false;
			}
		}

		public string AllowSelection
		{
			get { return m_AllowSelection; }
			set
			{
				m_AllowSelection = value;
				m_IsAllowSelectionDefault = false;
			}
		}

		public string AllowCollapsing
		{
			get { return m_AllowCollapsing; }
			set
			{
				m_AllowCollapsing = value;
				m_IsAllowCollapsingDefault = false;
			}
		}

		public bool NotifyContextChange
		{
			get { return m_NotifyContextChange; }
			set
			{
				m_NotifyContextChange = value;
				m_IsNotifyContextChangeDefault = false;
			}
		}

		public string ConvertInGridActions
		{
			get { return m_ConvertInGridActions; }
			set
			{
				m_ConvertInGridActions = value;
				m_IsConvertInGridActionsDefault = false;
			}
		}

		public string AutomaticRefreshProgrammingStyle
		{
			get { return m_AutomaticRefreshProgrammingStyle; }
			set
			{
				m_AutomaticRefreshProgrammingStyle = value;
				m_IsAutomaticRefreshProgrammingStyleDefault = false;
			}
		}

		public DataSelector DataSelector
		{
			// Resolves the stored reference against the instance model on first read and caches
			// the object. The result is cast with as, so an object of another type yields null;
			// since the cache then stays null, the lookup is repeated on each read.
			get
			{
				if (m_DataSelector == null && m_DataSelectorReference != null)
				{
					m_DataSelector = m_DataSelectorReference.GetKBObject(
						this.Instance.Model) as DataSelector;
				}

				return m_DataSelector;
			}
			// Keeps object, reference and name in step. Assigning null clears all three but still
			// lowers the default flag; SaveTo then skips the attribute only because the reference
			// is null.
			set
			{
				m_DataSelector = value;
				m_DataSelectorReference = (m_DataSelector == null) ?
					null : new KBObjectReference(m_DataSelector);
				m_DataSelectorName = (m_DataSelector == null) ?
					null : m_DataSelector.Name;
				m_IsDataSelectorDefault = false;
			}
		}

		public string DataSelectorName
		{
			// Read-only; returns the name cached by the setter or resolved from the reference
			// without loading the object itself, and stays null when no reference exists.
			get
			{
				if(m_DataSelectorName == null && m_DataSelectorReference != null)
					m_DataSelectorName = m_DataSelectorReference.GetName(this.Instance.Model);

				return m_DataSelectorName;
			}
		}

		public string DataSelectorParameters
		{
			get { return m_DataSelectorParameters; }
			set
			{
				m_DataSelectorParameters = value;
				m_IsDataSelectorParametersDefault = false;
			}
		}

		public string Collection
		{
			get { return m_Collection; }
			set
			{
				m_Collection = value;
				m_IsCollectionDefault = false;
			}
		}

		public string UsePagingButtons
		{
			get { return m_UsePagingButtons; }
			set
			{
				m_UsePagingButtons = value;
				m_IsUsePagingButtonsDefault = false;
			}
		}

		public string ShowPagingStatus
		{
			get { return m_ShowPagingStatus; }
			set
			{
				m_ShowPagingStatus = value;
				m_IsShowPagingStatusDefault = false;
			}
		}

		public string AllowPageRowsChange
		{
			get { return m_AllowPageRowsChange; }
			set
			{
				m_AllowPageRowsChange = value;
				m_IsAllowPageRowsChangeDefault = false;
			}
		}

		public string AllowPageJump
		{
			get { return m_AllowPageJump; }
			set
			{
				m_AllowPageJump = value;
				m_IsAllowPageJumpDefault = false;
			}
		}

		public string PagingProgrammingStyle
		{
			get { return m_PagingProgrammingStyle; }
			set
			{
				m_PagingProgrammingStyle = value;
				m_IsPagingProgrammingStyleDefault = false;
			}
		}

		public bool StopAfterLoadPagingRows
		{
			get { return m_StopAfterLoadPagingRows; }
			set
			{
				m_StopAfterLoadPagingRows = value;
				m_IsStopAfterLoadPagingRowsDefault = false;
			}
		}

		public string ConditionToReturn
		{
			get { return m_ConditionToReturn; }
			set
			{
				m_ConditionToReturn = value;
				m_IsConditionToReturnDefault = false;
			}
		}

		public string DescriptionPosition
		{
			get { return m_DescriptionPosition; }
			set
			{
				m_DescriptionPosition = value;
				m_IsDescriptionPositionDefault = false;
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

		public WebPanel TemplateObject
		{
			// Lazily resolved and cached like DataSelector, but cast to WebPanel.
			get
			{
				if (m_TemplateObject == null && m_TemplateObjectReference != null)
				{
					m_TemplateObject = m_TemplateObjectReference.GetKBObject(
						this.Instance.Model) as WebPanel;
				}

				return m_TemplateObject;
			}
			// Sets object, reference and name together; null clears all three and still lowers the
			// default flag.
			set
			{
				m_TemplateObject = value;
				m_TemplateObjectReference = (m_TemplateObject == null) ?
					null : new KBObjectReference(m_TemplateObject);
				m_TemplateObjectName = (m_TemplateObject == null) ?
					null : m_TemplateObject.Name;
				m_IsTemplateObjectDefault = false;
			}
		}

		public string TemplateObjectName
		{
			// Returns the cached name or resolves it from the reference; null when there is no
			// reference.
			get
			{
				if(m_TemplateObjectName == null && m_TemplateObjectReference != null)
					m_TemplateObjectName = m_TemplateObjectReference.GetName(this.Instance.Model);

				return m_TemplateObjectName;
			}
		}

		public InOutParametersElement InOutParameters
		{
			get { return m_InOutParameters; }
			// A required child: null is rejected, and the new element is re-parented to this
			// prompt.
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_InOutParameters = value;
				m_InOutParameters.Parent = this;
			}
		}

		public ModesElement Modes
		{
			get { return m_Modes; }
			// Stores the given element and points its Parent at this prompt, as the other
			// single-child setters do.
			set
			{
				m_Modes = value;
				m_Modes.Parent = this;
			}
		}

		public OrdersElement Orders
		{
			get { return m_Orders; }
			set
			{
				m_Orders = value;
				m_Orders.Parent = this;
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

		public InsertVariablesElement InsertVariables
		{
			get { return m_InsertVariables; }
			set
			{
				m_InsertVariables = value;
				m_InsertVariables.Parent = this;
			}
		}

		/// <summary>
		/// Required like InOutParameters, so null is rejected before re-parenting.
		/// </summary>
		public LayoutsElement Layouts
		{
			get { return m_Layouts; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_Layouts = value;
				m_Layouts.Parent = this;
			}
		}

		/// <summary>
		/// The collection children have no setter; they are replaced only by Initialize and are
		/// filled through the Add methods, LoadFrom or Clone.
		/// </summary>
		public CodesElement Codes
		{
			get { return m_Codes; }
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

		public ConfirmsElement Confirms
		{
			get { return m_Confirms; }
		}

		public VariablesElement Variables
		{
			get { return m_Variables; }
		}

		public HelpElement Help
		{
			get { return m_Help; }
		}

		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
		}

		/// <summary>
		/// Creates an empty code, appends it to Codes and returns it so the caller can fill it in
		/// place.
		/// </summary>
		public CodeElement AddCode()
		{
			CodeElement ret = new CodeElement();
			m_Codes.Add(ret);
			return ret;
		}

		public ConfirmElement AddConfirm()
		{
			ConfirmElement ret = new ConfirmElement();
			m_Confirms.Add(ret);
			return ret;
		}

		/// <summary>
		/// Same as the parameterless overload but passes the name to the ConfirmElement
		/// constructor.
		/// </summary>
		public ConfirmElement AddConfirm(string name)
		{
			ConfirmElement ret = new ConfirmElement(name);
			m_Confirms.Add(ret);
			return ret;
		}

		/// <summary>
		/// Matches Name with string ==, which is an ordinal, case-sensitive comparison.
		/// </summary>
		public ConfirmElement FindConfirm(string name)
		{
			return this.Confirms.Find(delegate(ConfirmElement confirmElement) { return confirmElement.Name == name; });
		}

		public VariableElement AddVariable()
		{
			VariableElement ret = new VariableElement();
			m_Variables.Add(ret);
			return ret;
		}

		/// <summary>
		/// Passes the name to the VariableElement constructor and appends the result.
		/// </summary>
		public VariableElement AddVariable(string name)
		{
			VariableElement ret = new VariableElement(name);
			m_Variables.Add(ret);
			return ret;
		}

		/// <summary>
		/// Same lookup rule as FindConfirm: ordinal, case-sensitive match on Name.
		/// </summary>
		public VariableElement FindVariable(string name)
		{
			return this.Variables.Find(delegate(VariableElement variableElement) { return variableElement.Name == name; });
		}

		/// <summary>
		/// Appends an empty paragraph to Help and returns it for filling.
		/// </summary>
		public HelpParagraphElement AddHelpParagraph()
		{
			HelpParagraphElement ret = new HelpParagraphElement();
			m_Help.Add(ret);
			return ret;
		}

		/// <summary>
		/// Appends an empty content item to Documentation and returns it.
		/// </summary>
		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement ret = new DocumentationContentElement();
			m_Documentation.Add(ret);
			return ret;
		}

		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}

		/// <summary>
		/// Rebuilds this prompt from a Prompt element: null and other element types are rejected,
		/// then Initialize clears everything before attributes and children are copied, so calling
		/// it twice does not mix the two loads.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			// InternalPath is copied before the type check, so it is updated even when that check
			// throws.
			this.InternalPath = element.InternalPath;

			if (element.Type != "Prompt")
			{
				throw new PatternInstanceException(String.Format(
					"Objects of class '{0}' can only be loaded from elements of type '{1}'",
					this.GetType().FullName, "Prompt"));
			}

			this.Initialize();
			m_ElementName = element.Name;

			// Attributes
			m_Name = element.Attributes.GetPropertyValue<string>("name");
			m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
			m_Description = element.Attributes.GetPropertyValue<string>("description");
			m_IsDescriptionDefault = element.Attributes.IsPropertyDefault("description");
			m_MasterPage = element.Attributes.GetPropertyValue<string>("masterPage");
			m_IsMasterPageDefault = element.Attributes.IsPropertyDefault("masterPage");
			m_Theme = element.Attributes.GetPropertyValue<string>("theme");
			m_IsThemeDefault = element.Attributes.IsPropertyDefault("theme");
			m_GridScroll = element.Attributes.GetPropertyValue<string>("gridScroll");
			m_IsGridScrollDefault = element.Attributes.IsPropertyDefault("gridScroll");
			m_AllowSelection = element.Attributes.GetPropertyValue<string>("allowSelection");
			m_IsAllowSelectionDefault = element.Attributes.IsPropertyDefault("allowSelection");
			m_AllowCollapsing = element.Attributes.GetPropertyValue<string>("allowCollapsing");
			m_IsAllowCollapsingDefault = element.Attributes.IsPropertyDefault("allowCollapsing");
			m_NotifyContextChange = element.Attributes.GetPropertyValue<bool>("notifyContextChange");
			m_IsNotifyContextChangeDefault = element.Attributes.IsPropertyDefault("notifyContextChange");
			m_ConvertInGridActions = element.Attributes.GetPropertyValue<string>("convertInGridActions");
			m_IsConvertInGridActionsDefault = element.Attributes.IsPropertyDefault("convertInGridActions");
			m_AutomaticRefreshProgrammingStyle = element.Attributes.GetPropertyValue<string>("automaticRefreshProgrammingStyle");
			m_IsAutomaticRefreshProgrammingStyleDefault = element.Attributes.IsPropertyDefault("automaticRefreshProgrammingStyle");
			// Only the reference is read; the DataSelector object and its name stay null until the
			// getters resolve them. The default flag is taken from the "dataSelector" attribute,
			// while the value comes from "dataSelectorReference".
			m_DataSelectorReference = element.Attributes.GetPropertyValue<KBObjectReference>("dataSelectorReference");
			m_IsDataSelectorDefault = element.Attributes.IsPropertyDefault("dataSelector");
			m_DataSelectorParameters = element.Attributes.GetPropertyValue<string>("dataSelectorParameters");
			m_IsDataSelectorParametersDefault = element.Attributes.IsPropertyDefault("dataSelectorParameters");
			m_Collection = element.Attributes.GetPropertyValue<string>("collection");
			m_IsCollectionDefault = element.Attributes.IsPropertyDefault("collection");
			m_UsePagingButtons = element.Attributes.GetPropertyValue<string>("usePagingButtons");
			m_IsUsePagingButtonsDefault = element.Attributes.IsPropertyDefault("usePagingButtons");
			m_ShowPagingStatus = element.Attributes.GetPropertyValue<string>("showPagingStatus");
			m_IsShowPagingStatusDefault = element.Attributes.IsPropertyDefault("showPagingStatus");
			m_AllowPageRowsChange = element.Attributes.GetPropertyValue<string>("allowPageRowsChange");
			m_IsAllowPageRowsChangeDefault = element.Attributes.IsPropertyDefault("allowPageRowsChange");
			m_AllowPageJump = element.Attributes.GetPropertyValue<string>("allowPageJump");
			m_IsAllowPageJumpDefault = element.Attributes.IsPropertyDefault("allowPageJump");
			m_PagingProgrammingStyle = element.Attributes.GetPropertyValue<string>("pagingProgrammingStyle");
			m_IsPagingProgrammingStyleDefault = element.Attributes.IsPropertyDefault("pagingProgrammingStyle");
			m_StopAfterLoadPagingRows = element.Attributes.GetPropertyValue<bool>("stopAfterLoadPagingRows");
			m_IsStopAfterLoadPagingRowsDefault = element.Attributes.IsPropertyDefault("stopAfterLoadPagingRows");
			m_ConditionToReturn = element.Attributes.GetPropertyValue<string>("conditionToReturn");
			m_IsConditionToReturnDefault = element.Attributes.IsPropertyDefault("conditionToReturn");
			m_DescriptionPosition = element.Attributes.GetPropertyValue<string>("descriptionPosition");
			m_IsDescriptionPositionDefault = element.Attributes.IsPropertyDefault("descriptionPosition");
			m_AutoRefresh = element.Attributes.GetPropertyValue<bool>("autoRefresh");
			m_IsAutoRefreshDefault = element.Attributes.IsPropertyDefault("autoRefresh");
			m_AutoRefreshInterval = element.Attributes.GetPropertyValue<int>("autoRefreshInterval");
			m_IsAutoRefreshIntervalDefault = element.Attributes.IsPropertyDefault("autoRefreshInterval");
			// As with the data selector, the value comes from "templateObjectReference" and the
			// flag from "templateObject".
			m_TemplateObjectReference = element.Attributes.GetPropertyValue<KBObjectReference>("templateObjectReference");
			m_IsTemplateObjectDefault = element.Attributes.IsPropertyDefault("templateObject");

			// Child elements
			foreach (PatternInstanceElement childElement in element.Children)
			{
				// Child names not listed fall through the switch and are ignored. Single children
				// are loaded into a new object and assigned through the setter, which re-parents
				// it; if the same name appears twice, the later one replaces the earlier.
				switch (childElement.Name)
				{
					case "inOutParameters":
					{
						InOutParametersElement x = new InOutParametersElement();
						x.LoadFrom(childElement);
						this.InOutParameters = x;
						break;
					}
					case "modes":
					{
						ModesElement x = new ModesElement();
						x.LoadFrom(childElement);
						this.Modes = x;
						break;
					}
					case "orders":
					{
						OrdersElement x = new OrdersElement();
						x.LoadFrom(childElement);
						this.Orders = x;
						break;
					}
					case "filter":
					{
						FilterElement x = new FilterElement();
						x.LoadFrom(childElement);
						this.Filter = x;
						break;
					}
					case "insertVariables":
					{
						InsertVariablesElement x = new InsertVariablesElement();
						x.LoadFrom(childElement);
						this.InsertVariables = x;
						break;
					}
					case "layouts":
					{
						LayoutsElement x = new LayoutsElement();
						x.LoadFrom(childElement);
						this.Layouts = x;
						break;
					}
					case "codes":
					{
						// Collection children are appended item by item to the collections
						// Initialize just emptied; the names of the item elements inside are not
						// checked.
						foreach (PatternInstanceElement itemElement in childElement.Children)
						{
							CodeElement item = new CodeElement();
							item.LoadFrom(itemElement);
							this.Codes.Add(item);
						}
						break;
					}
					case "actions":
					{
						ActionsElement x = new ActionsElement();
						x.LoadFrom(childElement);
						this.Actions = x;
						break;
					}
					case "confirms":
					{
						foreach (PatternInstanceElement itemElement in childElement.Children)
						{
							ConfirmElement item = new ConfirmElement();
							item.LoadFrom(itemElement);
							this.Confirms.Add(item);
						}
						break;
					}
					case "variables":
					{
						foreach (PatternInstanceElement itemElement in childElement.Children)
						{
							VariableElement item = new VariableElement();
							item.LoadFrom(itemElement);
							this.Variables.Add(item);
						}
						break;
					}
					case "help":
					{
						foreach (PatternInstanceElement itemElement in childElement.Children)
						{
							HelpParagraphElement item = new HelpParagraphElement();
							item.LoadFrom(itemElement);
							this.Help.Add(item);
						}
						break;
					}
					case "documentation":
					{
						foreach (PatternInstanceElement itemElement in childElement.Children)
						{
							DocumentationContentElement item = new DocumentationContentElement();
							item.LoadFrom(itemElement);
							this.Documentation.Add(item);
						}
						break;
					}
				}	// end switch
			}	// end foreach
		}

		/// <summary>
		/// Writes this prompt into a Prompt element: null and other types are rejected, the element
		/// is cleared with element.Initialize, and a serializing marker is set silently before any
		/// write and reset silently after the last one.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "Prompt")
			{
				throw new PatternInstanceException(String.Format(
					"Objects of class '{0}' can only be saved to elements of type '{1}'",
					this.GetType().FullName, "Prompt"));
			}

			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			// Attributes
			SaveAttribute(element, "name", m_Name, m_IsNameDefault);
			SaveAttribute(element, "description", m_Description, m_IsDescriptionDefault);
			SaveAttribute(element, "masterPage", m_MasterPage, m_IsMasterPageDefault);
			SaveAttribute(element, "theme", m_Theme, m_IsThemeDefault);
			SaveAttribute(element, "gridScroll", m_GridScroll, m_IsGridScrollDefault);
			SaveAttribute(element, "allowSelection", m_AllowSelection, m_IsAllowSelectionDefault);
			SaveAttribute(element, "allowCollapsing", m_AllowCollapsing, m_IsAllowCollapsingDefault);
			SaveAttribute(element, "notifyContextChange", m_NotifyContextChange, m_IsNotifyContextChangeDefault);
			SaveAttribute(element, "convertInGridActions", m_ConvertInGridActions, m_IsConvertInGridActionsDefault);
			SaveAttribute(element, "automaticRefreshProgrammingStyle", m_AutomaticRefreshProgrammingStyle, m_IsAutomaticRefreshProgrammingStyleDefault);
			// Saved from the reference field under the same name LoadFrom reads; setting
			// DataSelector already built this reference from the object.
			SaveAttribute(element, "dataSelectorReference", m_DataSelectorReference, m_IsDataSelectorDefault);
			SaveAttribute(element, "dataSelectorParameters", m_DataSelectorParameters, m_IsDataSelectorParametersDefault);
			SaveAttribute(element, "collection", m_Collection, m_IsCollectionDefault);
			SaveAttribute(element, "usePagingButtons", m_UsePagingButtons, m_IsUsePagingButtonsDefault);
			SaveAttribute(element, "showPagingStatus", m_ShowPagingStatus, m_IsShowPagingStatusDefault);
			SaveAttribute(element, "allowPageRowsChange", m_AllowPageRowsChange, m_IsAllowPageRowsChangeDefault);
			SaveAttribute(element, "allowPageJump", m_AllowPageJump, m_IsAllowPageJumpDefault);
			SaveAttribute(element, "pagingProgrammingStyle", m_PagingProgrammingStyle, m_IsPagingProgrammingStyleDefault);
			SaveAttribute(element, "stopAfterLoadPagingRows", m_StopAfterLoadPagingRows, m_IsStopAfterLoadPagingRowsDefault);
			SaveAttribute(element, "conditionToReturn", m_ConditionToReturn, m_IsConditionToReturnDefault);
			SaveAttribute(element, "descriptionPosition", m_DescriptionPosition, m_IsDescriptionPositionDefault);
			SaveAttribute(element, "autoRefresh", m_AutoRefresh, m_IsAutoRefreshDefault);
			SaveAttribute(element, "autoRefreshInterval", m_AutoRefreshInterval, m_IsAutoRefreshIntervalDefault);
			SaveAttribute(element, "templateObjectReference", m_TemplateObjectReference, m_IsTemplateObjectDefault);

			// Child elements
			if (m_InOutParameters != null)
			{
				// InOutParameters and Layouts are written into children fetched by name with the
				// indexer, while the optional children below are created with AddNewElement only
				// when present.
				PatternInstanceElement childElement = element.Children["inOutParameters"];
				m_InOutParameters.SaveTo(childElement);
			}

			if (m_Modes != null)
			{
				PatternInstanceElement childElement = element.Children.AddNewElement("modes");
				m_Modes.SaveTo(childElement);
			}

			if (m_Orders != null)
			{
				PatternInstanceElement childElement = element.Children.AddNewElement("orders");
				m_Orders.SaveTo(childElement);
			}

			if (m_Filter != null)
			{
				PatternInstanceElement childElement = element.Children.AddNewElement("filter");
				m_Filter.SaveTo(childElement);
			}

			if (m_InsertVariables != null)
			{
				PatternInstanceElement childElement = element.Children.AddNewElement("insertVariables");
				m_InsertVariables.SaveTo(childElement);
			}

			if (m_Layouts != null)
			{
				PatternInstanceElement childElement = element.Children["layouts"];
				m_Layouts.SaveTo(childElement);
			}

			if (m_Codes != null)
			{
				// The container is added only for a non-empty collection; with zero items the loop
				// body never runs, so the indexer lookup of the missing container never happens.
				// Each iteration looks the container up again by name.
				if (m_Codes.Count > 0)
				{
					element.Children.AddNewElement("codes");
				}

				foreach (CodeElement item in this.Codes)
				{
					PatternInstanceElement itemElement = element.Children["codes"].Children.AddNewElement("code");
					item.SaveTo(itemElement);
				}
			}

			if (m_Actions != null)
			{
				PatternInstanceElement childElement = element.Children.AddNewElement("actions");
				m_Actions.SaveTo(childElement);
			}

			// Same container-then-items scheme as codes, with "confirm" as the item name.
			if (m_Confirms != null)
			{
				if (m_Confirms.Count > 0)
				{
					element.Children.AddNewElement("confirms");
				}

				foreach (ConfirmElement item in this.Confirms)
				{
					PatternInstanceElement itemElement = element.Children["confirms"].Children.AddNewElement("confirm");
					item.SaveTo(itemElement);
				}
			}

			// Same scheme with "variable" items.
			if (m_Variables != null)
			{
				if (m_Variables.Count > 0)
				{
					element.Children.AddNewElement("variables");
				}

				foreach (VariableElement item in this.Variables)
				{
					PatternInstanceElement itemElement = element.Children["variables"].Children.AddNewElement("variable");
					item.SaveTo(itemElement);
				}
			}

			// Same scheme with "paragraph" items.
			if (m_Help != null)
			{
				if (m_Help.Count > 0)
				{
					element.Children.AddNewElement("help");
				}

				foreach (HelpParagraphElement item in this.Help)
				{
					PatternInstanceElement itemElement = element.Children["help"].Children.AddNewElement("paragraph");
					item.SaveTo(itemElement);
				}
			}

			// Same scheme with "content" items.
			if (m_Documentation != null)
			{
				if (m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}

				foreach (DocumentationContentElement item in this.Documentation)
				{
					PatternInstanceElement itemElement = element.Children["documentation"].Children.AddNewElement("content");
					item.SaveTo(itemElement);
				}
			}

			// Record the element's path only after all children are written.
			this.InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Writes the value only when the setting is not at its default and is not null; otherwise
		/// the attribute is left untouched. Example: after Initialize, Theme is "&lt;default&gt;"
		/// with its flag raised, so nothing is written; assigning Theme = "&lt;default&gt;" lowers
		/// the flag and the same string is then written.
		/// </summary>
		private void SaveAttribute(
			PatternInstanceElement element, string attName,
			object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}

		public PromptElement Clone()
		{
			// Builds a new, unparented prompt. Because every value goes through a public setter,
			// every scalar default flag in the copy is lowered, so saving the copy writes every
			// non-null setting, defaults included.
			PromptElement ret = new PromptElement();

			// Attributes
			ret.Name = this.Name;
			ret.Description = this.Description;
			ret.MasterPage = this.MasterPage;
			ret.Theme = this.Theme;
			ret.GridScroll = this.GridScroll;
			ret.AllowSelection = this.AllowSelection;
			ret.AllowCollapsing = this.AllowCollapsing;
			ret.NotifyContextChange = this.NotifyContextChange;
			ret.ConvertInGridActions = this.ConvertInGridActions;
			ret.AutomaticRefreshProgrammingStyle = this.AutomaticRefreshProgrammingStyle;
			// Reads through the getter, which resolves the reference with this prompt's Instance,
			// and gives the object to the copy's setter, which builds a new reference; if the
			// reference cannot be resolved, the copy ends up with none.
			ret.DataSelector = this.DataSelector;
			ret.DataSelectorParameters = this.DataSelectorParameters;
			ret.Collection = this.Collection;
			ret.UsePagingButtons = this.UsePagingButtons;
			ret.ShowPagingStatus = this.ShowPagingStatus;
			ret.AllowPageRowsChange = this.AllowPageRowsChange;
			ret.AllowPageJump = this.AllowPageJump;
			ret.PagingProgrammingStyle = this.PagingProgrammingStyle;
			ret.StopAfterLoadPagingRows = this.StopAfterLoadPagingRows;
			ret.ConditionToReturn = this.ConditionToReturn;
			ret.DescriptionPosition = this.DescriptionPosition;
			ret.AutoRefresh = this.AutoRefresh;
			ret.AutoRefreshInterval = this.AutoRefreshInterval;
			ret.TemplateObject = this.TemplateObject;

			// Child elements
			ret.InOutParameters = this.InOutParameters.Clone();
			if (this.Modes != null)
			{
				ret.Modes = this.Modes.Clone();
			}

			if (this.Orders != null)
			{
				ret.Orders = this.Orders.Clone();
			}

			if (this.Filter != null)
			{
				ret.Filter = this.Filter.Clone();
			}

			if (this.InsertVariables != null)
			{
				ret.InsertVariables = this.InsertVariables.Clone();
			}

			ret.Layouts = this.Layouts.Clone();

			// The copy's collections were created empty by its constructor, so cloned items are
			// simply appended in the same order.
			foreach (CodeElement item in this.Codes)
			{
				ret.Codes.Add(item.Clone());
			}

			if (this.Actions != null)
			{
				ret.Actions = this.Actions.Clone();
			}

			foreach (ConfirmElement item in this.Confirms)
			{
				ret.Confirms.Add(item.Clone());
			}

			foreach (VariableElement item in this.Variables)
			{
				ret.Variables.Add(item.Clone());
			}

			foreach (HelpParagraphElement item in this.Help)
			{
				ret.Help.Add(item.Clone());
			}

			foreach (DocumentationContentElement item in this.Documentation)
			{
				ret.Documentation.Add(item.Clone());
			}

			return ret;
		}

		/// <summary>
		/// Explicit interface form returning the typed clone.
		/// </summary>
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			return this.Clone();
		}

		/// <summary>
		/// Resolves a path relative to this prompt: an empty list means the prompt itself;
		/// otherwise the first segment is parsed into a name and an index and removed, and the rest
		/// goes to the matching child. The list is consumed in place, so the caller's list is
		/// shortened.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}

			string name, name1, name2, name3, name4;
			int index, index1, index2, index3, index4;

			PXWorkWithInstance.ParseChildPath(path[0], out name, out index);
			path.RemoveAt(0);

			// For single children the parsed index is ignored, and an absent optional child gives
			// null.
			switch (name)
			{
				case "inOutParameters":
					if (InOutParameters != null)
					{
						return InOutParameters.GetElement(path);
					}
					break;
				case "modes":
					if (Modes != null)
					{
						return Modes.GetElement(path);
					}
					break;
				case "orders":
					if (Orders != null)
					{
						return Orders.GetElement(path);
					}
					break;
				case "filter":
					if (Filter != null)
					{
						return Filter.GetElement(path);
					}
					break;
				case "insertVariables":
					if (InsertVariables != null)
					{
						return InsertVariables.GetElement(path);
					}
					break;
				case "layouts":
					if (Layouts != null)
					{
						return Layouts.GetElement(path);
					}
					break;
				// A path that ends at the collection returns the collection itself. Otherwise the
				// next segment must name the item type, or an exception is thrown, and its index
				// must lie in 0..Count-1. Example: with three codes, index 2 reaches Codes[2] and
				// index 3 falls through to null.
				case "codes":
					if (path.Count == 0)
					{
						return Codes;
					}
					PXWorkWithInstance.ParseChildPath(path[0], out name1, out index1);
					if (name1 != "code")
					{
						throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", name + "/" + name1, this.GetType().ToString()));
					}
					path.RemoveAt(0);
					if (Codes != null && index1 >= 0 && index1 < Codes.Count)
					{
						return Codes[index1].GetElement(path);
					}
					break;
				case "actions":
					if (Actions != null)
					{
						return Actions.GetElement(path);
					}
					break;
				// Same rules as codes, with "confirm" as the required item name.
				case "confirms":
					if (path.Count == 0)
					{
						return Confirms;
					}
					PXWorkWithInstance.ParseChildPath(path[0], out name2, out index2);
					if (name2 != "confirm")
					{
						throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", name + "/" + name2, this.GetType().ToString()));
					}
					path.RemoveAt(0);
					if (Confirms != null && index2 >= 0 && index2 < Confirms.Count)
					{
						return Confirms[index2].GetElement(path);
					}
					break;
				// Same rules, requiring "variable".
				case "variables":
					if (path.Count == 0)
					{
						return Variables;
					}
					PXWorkWithInstance.ParseChildPath(path[0], out name3, out index3);
					if (name3 != "variable")
					{
						throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", name + "/" + name3, this.GetType().ToString()));
					}
					path.RemoveAt(0);
					if (Variables != null && index3 >= 0 && index3 < Variables.Count)
					{
						return Variables[index3].GetElement(path);
					}
					break;
				// Same rules, requiring "paragraph".
				case "help":
					if (path.Count == 0)
					{
						return Help;
					}
					PXWorkWithInstance.ParseChildPath(path[0], out name4, out index4);
					if (name4 != "paragraph")
					{
						throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", name + "/" + name4, this.GetType().ToString()));
					}
					path.RemoveAt(0);
					if (Help != null && index4 >= 0 && index4 < Help.Count)
					{
						return Help[index4].GetElement(path);
					}
					break;
				// Same rules, requiring "content".
				case "documentation":
					if (path.Count == 0)
					{
						return Documentation;
					}
					string name5;
					int index5;
					PXWorkWithInstance.ParseChildPath(path[0], out name5, out index5);
					if (name5 != "content")
					{
						throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", name + "/" + name5, this.GetType().ToString()));
					}
					path.RemoveAt(0);
					if (Documentation != null && index5 >= 0 && index5 < Documentation.Count)
					{
						return Documentation[index5].GetElement(path);
					}
					break;
				// Unknown names throw rather than returning null, unlike an absent or out-of-range
				// child.
				default:
					throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", name, this.GetType().ToString()));
			}
			return null;
		}

		/// <summary>
		/// Shows only Description; with the empty description set by Initialize this gives "Prompt
		/// ()".
		/// </summary>
		public override string ToString()
		{
			return String.Format(System.Globalization.CultureInfo.CurrentCulture, "Prompt ({0})", Description);
		}

		#region Implements Interface UGridElement

		/// <summary>
		/// The grid's level is the owning LevelElement.
		/// </summary>
		public LevelElement Level
		{
			get { return Parent; }
		}

		Transaction UGridElement.Transaction
		{
			// The grid's transaction is the parent object of the owning instance, reached through
			// Parent.
			get { return this.Instance.ParentObject; }
		}

		#endregion
	}
}
