/*
 * Holds the settings of one section of a PXWorkWith pattern instance in typed fields, and moves
 * them to and from a PatternInstanceElement tree. Each scalar setting has a value field and a flag
 * that says whether it still holds its default. Public setters clear the flag, LoadFrom copies
 * both value and flag from the element, and SaveTo writes only values whose flag is cleared.
 * Knowledge-base objects such as images, the data selector and the templates are stored as
 * KBObjectReference and resolved lazily through Instance.Model, which climbs the Parent chain, so
 * those getters need the section attached to an owner. Child elements are either optional single
 * objects or list objects created fresh by Initialize, and LoadFrom, SaveTo, Clone and GetElement
 * handle both kinds in the same child order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Artech.Architecture.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Properties;
using Artech.Genexus.Common.Objects;
using SyriVia.Patterns.PXWorkWith.Helpers;

namespace SyriVia.Patterns.PXWorkWith
{
	/// <summary>
	/// Implements UComponentElement.ComponentType and UGridElement.Transaction explicitly, so the
	/// interface Transaction (a KB transaction object) does not clash with the public Transaction
	/// property, which returns a TransactionElement child.
	/// </summary>
	public class SectionElement : UGridElement, UComponentElement, IPXWorkWithInstanceElement
	{
		/// <summary>
		/// Name of the element this section was last loaded from. It stays "&lt;Unknown&gt;" until
		/// LoadFrom copies element.Name, and Clone does not copy it.
		/// </summary>
		protected String m_ElementName = "<Unknown>";

		// Propiedades definidas por el usuario
		private String m_Name;
		/// <summary>
		/// Pairs with m_Name. Every value field below has an Is...Default flag that starts true. A
		/// public setter clears the flag, and SaveAttribute writes the value only while the flag is
		/// false, so a setting that was never touched is left out of the saved element.
		/// </summary>
		private Boolean m_IsNameDefault = true;
		private String m_Code;
		private Boolean m_IsCodeDefault = true;
		/// <summary>
		/// Cache of the resolved Image. LoadFrom and SaveTo persist only m_ImageReference, and the
		/// Image getter fills this field from the reference on first read.
		/// </summary>
		private global::Artech.Genexus.Common.Objects.Image m_Image;
		private KBObjectReference m_ImageReference;
		private Boolean m_IsImageDefault = true;
		private global::Artech.Genexus.Common.Objects.Image m_UnselectedImage;
		private KBObjectReference m_UnselectedImageReference;
		private Boolean m_IsUnselectedImageDefault = true;
		private String m_Description;
		private Boolean m_IsDescriptionDefault = true;
		/// <summary>
		/// String settings that start as "&lt;default&gt;" use the same text as the Default
		/// constants in the value classes at the end of the class, so a comparison against those
		/// constants matches the initial state.
		/// </summary>
		private String m_Theme = "<default>";
		private Boolean m_IsThemeDefault = true;
		private String m_Condition;
		private Boolean m_IsConditionDefault = true;
		private Boolean m_IsGXFlowTask = false;
		private Boolean m_IsIsGXFlowTaskDefault = true;
		private String m_Wcname = "<default>";
		private Boolean m_IsWcnameDefault = true;
		private Boolean m_ExternalComponent = false;
		private Boolean m_IsExternalComponentDefault = true;
		/// <summary>
		/// TypeValue has no Default entry, so the type starts as the concrete "Grid", which
		/// ComponentType maps to ComponentType.Grid.
		/// </summary>
		private String m_Type = "Grid";
		private Boolean m_IsTypeDefault = true;
		private String m_InternalScroll = "<default>";
		private Boolean m_IsInternalScrollDefault = true;
		private String m_GridScroll = "<default>";
		private Boolean m_IsGridScrollDefault = true;
		private String m_SaveGridState = "<default>";
		private Boolean m_IsSaveGridStateDefault = true;
		private String m_ShowRowSelector = "<default>";
		private Boolean m_IsShowRowSelectorDefault = true;
		private String m_AllowSelection = "<default>";
		private Boolean m_IsAllowSelectionDefault = true;
		private String m_AllowCollapsing = "<default>";
		private Boolean m_IsAllowCollapsingDefault = true;
		private Boolean m_NotifyContextChange = false;
		private Boolean m_IsNotifyContextChangeDefault = true;
		private String m_ConvertInGridActions = "<default>";
		private Boolean m_IsConvertInGridActionsDefault = true;
		private String m_AutomaticRefreshProgrammingStyle = "<default>";
		private Boolean m_IsAutomaticRefreshProgrammingStyleDefault = true;
		/// <summary>
		/// The data selector is held three ways: a cached object, the persisted reference, and a
		/// cached name. The DataSelector setter fills all three; after a load only the reference is
		/// set, and the other two fill on first read.
		/// </summary>
		private DataSelector m_DataSelector;
		private KBObjectReference m_DataSelectorReference;
		private String m_DataSelectorName;
		private Boolean m_IsDataSelectorDefault = true;
		private String m_DataSelectorParameters = "";
		private Boolean m_IsDataSelectorParametersDefault = true;
		/// <summary>
		/// Unlike most string settings, the collection starts as null. SaveAttribute skips null
		/// values even when the default flag is cleared, so a null collection is never written.
		/// </summary>
		private String m_Collection;
		private Boolean m_IsCollectionDefault = true;
		private Boolean m_ForceGridLoad = false;
		private Boolean m_IsForceGridLoadDefault = true;
		private Boolean m_SaveGridInWebSession = false;
		private Boolean m_IsSaveGridInWebSessionDefault = true;
		/// <summary>
		/// InitializeSelectedVariable and CheckSecurity are the only Boolean settings that start
		/// true. Like the others, they are saved only after a setter or a load clears their default
		/// flag.
		/// </summary>
		private Boolean m_InitializeSelectedVariable = true;
		private Boolean m_IsInitializeSelectedVariableDefault = true;
		private Boolean m_UseTwoPaneDialog = false;
		private Boolean m_IsUseTwoPaneDialogDefault = true;
		private String m_UsePagingButtons = "<default>";
		private Boolean m_IsUsePagingButtonsDefault = true;
		private String m_ShowPagingStatus = "<default>";
		private Boolean m_IsShowPagingStatusDefault = true;
		private String m_AllowPageRowsChange = "<default>";
		private Boolean m_IsAllowPageRowsChangeDefault = true;
		private String m_AllowPageJump = "<default>";
		private Boolean m_IsAllowPageJumpDefault = true;
		private String m_PagingProgrammingStyle = "<default>";
		private Boolean m_IsPagingProgrammingStyleDefault = true;
		private Boolean m_StopAfterLoadPagingRows = false;
		private Boolean m_IsStopAfterLoadPagingRowsDefault = true;
		private Boolean m_CheckSecurity = true;
		private Boolean m_IsCheckSecurityDefault = true;
		private Boolean m_AutoRefresh = false;
		private Boolean m_IsAutoRefreshDefault = true;
		/// <summary>
		/// Starts at 10000. Nothing here bounds the value, so zero or a negative number set through
		/// the property is stored and saved unchanged.
		/// </summary>
		private Int32 m_AutoRefreshInterval = 10000;
		private Boolean m_IsAutoRefreshIntervalDefault = true;
		/// <summary>
		/// Template web panel, held as object cache, persisted reference and name cache, following
		/// the same pattern as the data selector fields.
		/// </summary>
		private WebPanel m_TemplateObject;
		private KBObjectReference m_TemplateObjectReference;
		private String m_TemplateObjectName;
		private Boolean m_IsTemplateObjectDefault = true;
		/// <summary>
		/// Template panel from the WorkWithDevices package, with the same cache, reference and name
		/// trio as TemplateObject.
		/// </summary>
		private global::Artech.Patterns.WorkWithDevices.Objects.SDPanel m_TemplateSDObject;
		private KBObjectReference m_TemplateSDObjectReference;
		private String m_TemplateSDObjectName;
		private Boolean m_IsTemplateSDObjectDefault = true;
    
		// Objetos hijos
		private SyriVia.Patterns.PXWorkWith.CalledCallerParametersElement m_Parameters = null;
		/// <summary>
		/// The optional single children, starting with m_Parameters above, stay null until a setter
		/// or LoadFrom assigns them. SaveTo, Clone and GetElement skip each one while it is null.
		/// </summary>
		private SyriVia.Patterns.PXWorkWith.TransactionElement m_Transaction = null;
		private SyriVia.Patterns.PXWorkWith.ModesElement m_Modes = null;
		private SyriVia.Patterns.PXWorkWith.OrdersElement m_Orders = null;
		private SyriVia.Patterns.PXWorkWith.FilterElement m_Filter = null;
		private SyriVia.Patterns.PXWorkWith.InsertVariablesElement m_InsertVariables = null;
		private SyriVia.Patterns.PXWorkWith.LayoutsElement m_Layouts = null;
		private SyriVia.Patterns.PXWorkWith.TabConditionalThemeClassesElement m_TabConditionalThemeClasses = null;
		/// <summary>
		/// Five list children (codes, confirms, variables, help, documentation) are created by
		/// Initialize and exposed through getter-only properties, so callers add items to them
		/// rather than replace the lists.
		/// </summary>
		private CodesElement m_Codes;
		private ActionsElement m_Actions;
		private ConfirmsElement m_Confirms;
		private VariablesElement m_Variables;
		private HelpElement m_Help;
		private DocumentationElement m_Documentation;

		/// <summary>
		/// Owner element, assigned only through the internal Parent setter. It is the first link of
		/// the chain that Instance walks, and it stays null for a section that has not been
		/// attached.
		/// </summary>
		private IPXWorkWithInstanceElement m_Parent;
	
		/// <summary>
		/// Puts every field back to its starting value and builds new list children. Both
		/// constructors call it, and LoadFrom calls it so that loading the same object twice does
		/// not append items to lists left over from the earlier load. It leaves m_Parent and
		/// m_InternalPath as they are, so a reload keeps the section attached.
		/// </summary>
		public void Initialize()
		{
			
			// Creando objeto Section
			//
			m_ElementName = "<Unknown>";

			// Propiedades definidas por el usuario /////////////////////////////////////////////////
			//
			// Nombre del atributo            , valor por defecto
			m_Name = "";
			m_IsNameDefault = true;
			m_Code = "";
			m_IsCodeDefault = true;
			m_Image = null;
			m_ImageReference = null;
			m_IsImageDefault = true;
			m_UnselectedImage = null;
			m_UnselectedImageReference = null;
			m_IsUnselectedImageDefault = true;
			m_Description = "";
			m_IsDescriptionDefault = true;
			m_Theme = "<default>";
			m_IsThemeDefault = true;
			m_Condition = "";
			m_IsConditionDefault = true;
			m_IsGXFlowTask = false;
			m_IsIsGXFlowTaskDefault = true;
			m_Wcname = "<default>";
			m_IsWcnameDefault = true;
			m_ExternalComponent = false;
			m_IsExternalComponentDefault = true;
			m_Type = "Grid";
			m_IsTypeDefault = true;
			m_InternalScroll = "<default>";
			m_IsInternalScrollDefault = true;
			m_GridScroll = "<default>";
			m_IsGridScrollDefault = true;
			m_SaveGridState = "<default>";
			m_IsSaveGridStateDefault = true;
			m_ShowRowSelector = "<default>";
			m_IsShowRowSelectorDefault = true;
			m_AllowSelection = "<default>";
			m_IsAllowSelectionDefault = true;
			m_AllowCollapsing = "<default>";
			m_IsAllowCollapsingDefault = true;
			m_NotifyContextChange = false;
			m_IsNotifyContextChangeDefault = true;
			m_ConvertInGridActions = "<default>";
			m_IsConvertInGridActionsDefault = true;
			m_AutomaticRefreshProgrammingStyle = "<default>";
			m_IsAutomaticRefreshProgrammingStyleDefault = true;
			m_DataSelector = null;						// Se actualiza con la referencia en la propiedad DataSelector
			m_DataSelectorReference = null;
			m_DataSelectorName = null;					// Se actualiza con la referencia en la propiedad DataSelector
			m_IsDataSelectorDefault = true;
			m_DataSelectorParameters = "";
			m_IsDataSelectorParametersDefault = true;
			m_Collection = null;
			m_IsCollectionDefault = true;
			m_ForceGridLoad = false;
			m_IsForceGridLoadDefault = true;
			m_SaveGridInWebSession = false;
			m_IsSaveGridInWebSessionDefault = true;
			m_InitializeSelectedVariable = true;
			m_IsInitializeSelectedVariableDefault = true;
			m_UseTwoPaneDialog = false;
			m_IsUseTwoPaneDialogDefault = true;
			m_UsePagingButtons = "<default>";
			m_IsUsePagingButtonsDefault = true;
			m_ShowPagingStatus = "<default>";
			m_IsShowPagingStatusDefault = true;
			m_AllowPageRowsChange = "<default>";
			m_IsAllowPageRowsChangeDefault = true;
			m_AllowPageJump = "<default>";
			m_IsAllowPageJumpDefault = true;
			m_PagingProgrammingStyle = "<default>";
			m_IsPagingProgrammingStyleDefault = true;
			m_StopAfterLoadPagingRows = false;
			m_IsStopAfterLoadPagingRowsDefault = true;
			m_CheckSecurity = true;
			m_IsCheckSecurityDefault = true;
			m_AutoRefresh = false;
			m_IsAutoRefreshDefault = true;
			m_AutoRefreshInterval = 10000;
			m_IsAutoRefreshIntervalDefault = true;
			m_TemplateObject = null;					// Se actualiza con la referencia en la propiedad TemplateObject
			m_TemplateObjectReference = null;
			m_TemplateObjectName = null;				// Se actualiza con la referencia en la propiedad TemplateObject
			m_IsTemplateObjectDefault = true;
			m_TemplateSDObject = null;					// Se actualiza con la referencia en la propiedad TemplateSDObject
			m_TemplateSDObjectReference = null;
			m_TemplateSDObjectName = null;				// Se actualiza con la referencia en la propiedad TemplateSDObject
			m_IsTemplateSDObjectDefault = true;

			// Objetos hijos ////////////////////////////////////////////////////////////////////////
			//
			m_Parameters = null;
			m_Transaction = null;
			m_Modes = null;
			m_Orders = null;
			m_Filter = null;
			m_InsertVariables = null;
			m_Layouts = null;
			m_TabConditionalThemeClasses = null;
			// m_Actions stays null here even though it sits among the list children. It is a
			// single object that only its setter or LoadFrom assigns.
			m_Codes = new CodesElement();
			// Setting Parent lets each list child reach Instance through this section. ElementName
			// gets the same text LoadFrom and SaveTo use as the child element name.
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
		/// Resolves the pattern instance by asking Parent for its Instance, so the lookup climbs
		/// the owner chain. With no Parent set this throws NullReferenceException, which also
		/// affects the lazy KB getters, ObjectName, Level-independent UGridElement.Transaction and
		/// Clone when it must resolve a reference.
		/// </summary>
		public PXWorkWithInstance Instance
		{
			get {
				return Parent.Instance;
			}
		}
		
		/// <summary>
		/// The setter is internal, so only this assembly attaches a section. The child-property
		/// setters below use the same idea in the other direction, setting their value's Parent to
		/// this section.
		/// </summary>
		public IPXWorkWithInstanceElement Parent
		{
			get {
				return m_Parent;
			}
			internal set {
				m_Parent = value;
			}
		}

		/// <summary>
		/// The explicit interface version returns the same reference as the public property, for
		/// callers that hold the section only as IPXWorkWithInstanceElement.
		/// </summary>
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent {
			get {
				return this.Parent;
			}
		}

		// Propiedades ///////////////////////////////////////////////////////////////////////////
		//
		internal String ElementName
		{
			// Read-only outside of LoadFrom, which is the only place that changes m_ElementName
			// after Initialize.
			get { return m_ElementName; }
		}

		/// <summary>
		/// Read from the Tab settings of the owning instance rather than from any field of this
		/// section, so every section under the same instance returns the same text.
		/// </summary>
		public String ObjectName {
			get
			{
				return Instance.Settings.Tab.ElementName;
			}
		}

		/// <summary>
		/// Maps the Type string with ==, an ordinal, case-sensitive comparison. "Grid" gives Grid
		/// and "Tabular" gives Tabular; "UserDefined", "grid" or null all give Unknown.
		/// </summary>
		ComponentType UComponentElement.ComponentType
		{
			get
			{
				if (Type == "Grid")
					return ComponentType.Grid;
				if (Type == "Tabular")
					return ComponentType.Tabular;
				return ComponentType.Unknown;
			}
		}

		/// <summary>
		/// Exposes the Parameters child through the interface. It is null until a parameters child
		/// has been assigned or loaded.
		/// </summary>
		public IPXWorkWithInstanceElement ComponentParameters
		{
			get { return Parameters; }
		}

		/// <summary>
		/// Like every scalar setter below, assigning clears the default flag even when the new
		/// value equals the default. For example, Name = "" still makes SaveTo write name as an
		/// empty string, because "" is not null.
		/// </summary>
		public String Name {
			get { return m_Name; }
			set { 
				m_Name = value;
				m_IsNameDefault = false;
			}
		}

		public String Code {
			get { return m_Code; }
			set { 
				m_Code = value;
				m_IsCodeDefault = false;
			}
		}

		/// <summary>
		/// On first read, resolves the stored reference against Instance.Model and caches the
		/// result. If resolution yields null the cache stays null, so the next read tries again.
		/// The setter replaces both cache and reference, building a new reference from the object,
		/// or setting null when the object is null.
		/// </summary>
		public Artech.Genexus.Common.Objects.Image Image {
			get {
				if (m_Image == null && m_ImageReference != null) {
					m_Image = (global::Artech.Genexus.Common.Objects.Image) m_ImageReference.GetKBObject(this.Instance.Model);
				}
				return m_Image; 
			}
			set { 
				m_Image = value;
				m_ImageReference = (m_Image != null) ? new KBObjectReference(m_Image) : null;
				m_IsImageDefault = false;
			}
		}

		/// <summary>
		/// Goes through the Image getter, so reading the name resolves and loads the image object.
		/// Unlike DataSelector, there is no separate name cache.
		/// </summary>
		public String ImageName {
			get {
				if (Image != null) {
					return Image.Name;
				} else {
					return null;
				}
			}
		}

		/// <summary>
		/// Same lazy pattern as Image: the reference is resolved through Instance.Model only while
		/// the cache is null.
		/// </summary>
		public Artech.Genexus.Common.Objects.Image UnselectedImage {
			get {
				if (m_UnselectedImage == null && m_UnselectedImageReference != null) {
					m_UnselectedImage = (global::Artech.Genexus.Common.Objects.Image) m_UnselectedImageReference.GetKBObject(this.Instance.Model);
				}
				return m_UnselectedImage; 
			}
			set { 
				m_UnselectedImage = value;
				m_UnselectedImageReference = (m_UnselectedImage != null) ? new KBObjectReference(m_UnselectedImage) : null;
				m_IsUnselectedImageDefault = false;
			}
		}

		/// <summary>
		/// Returns null both when no unselected image is set and when the reference fails to
		/// resolve.
		/// </summary>
		public String UnselectedImageName {
			get {
				if (UnselectedImage != null) {
					return UnselectedImage.Name;
				} else {
					return null;
				}
			}
		}

		public String Description {
			get { return m_Description; }
			set { 
				m_Description = value;
				m_IsDescriptionDefault = false;
			}
		}

		public String Theme {
			get { return m_Theme; }
			set { 
				m_Theme = value;
				m_IsThemeDefault = false;
			}
		}

		public String Condition {
			get { return m_Condition; }
			set { 
				m_Condition = value;
				m_IsConditionDefault = false;
			}
		}

		public Boolean IsGXFlowTask {
			get { return m_IsGXFlowTask; }
			set { 
				m_IsGXFlowTask = value;
				m_IsIsGXFlowTaskDefault = false;
			}
		}

		public String Wcname {
			get { return m_Wcname; }
			set { 
				m_Wcname = value;
				m_IsWcnameDefault = false;
			}
		}

		public Boolean ExternalComponent {
			get { return m_ExternalComponent; }
			set { 
				m_ExternalComponent = value;
				m_IsExternalComponentDefault = false;
			}
		}

		/// <summary>
		/// Read by UComponentElement.ComponentType. The values are those in TypeValue; any other
		/// text maps to ComponentType.Unknown.
		/// </summary>
		public String Type {
			get { return m_Type; }
			set { 
				m_Type = value;
				m_IsTypeDefault = false;
			}
		}

		public String InternalScroll {
			get { return m_InternalScroll; }
			set { 
				m_InternalScroll = value;
				m_IsInternalScrollDefault = false;
			}
		}

		public String GridScroll {
			get { return m_GridScroll; }
			set { 
				m_GridScroll = value;
				m_IsGridScrollDefault = false;
			}
		}

		public String SaveGridState {
			get { return m_SaveGridState; }
			set { 
				m_SaveGridState = value;
				m_IsSaveGridStateDefault = false;
			}
		}

		public String ShowRowSelector {
			get { return m_ShowRowSelector; }
			set { 
				m_ShowRowSelector = value;
				m_IsShowRowSelectorDefault = false;
			}
		}

		public String AllowSelection {
			get { return m_AllowSelection; }
			set { 
				m_AllowSelection = value;
				m_IsAllowSelectionDefault = false;
			}
		}

		public String AllowCollapsing {
			get { return m_AllowCollapsing; }
			set { 
				m_AllowCollapsing = value;
				m_IsAllowCollapsingDefault = false;
			}
		}

		public Boolean NotifyContextChange {
			get { return m_NotifyContextChange; }
			set { 
				m_NotifyContextChange = value;
				m_IsNotifyContextChangeDefault = false;
			}
		}

		public String ConvertInGridActions {
			get { return m_ConvertInGridActions; }
			set { 
				m_ConvertInGridActions = value;
				m_IsConvertInGridActionsDefault = false;
			}
		}

		public String AutomaticRefreshProgrammingStyle {
			get { return m_AutomaticRefreshProgrammingStyle; }
			set { 
				m_AutomaticRefreshProgrammingStyle = value;
				m_IsAutomaticRefreshProgrammingStyleDefault = false;
			}
		}

		/// <summary>
		/// The getter resolves the reference lazily, like Image. The setter fills object, reference
		/// and name together, so DataSelectorName needs no lookup after an assignment.
		/// </summary>
		public global::Artech.Genexus.Common.Objects.DataSelector DataSelector {
			get {
				if (m_DataSelector == null && m_DataSelectorReference != null) {
					m_DataSelector = (global::Artech.Genexus.Common.Objects.DataSelector) m_DataSelectorReference.GetKBObject(this.Instance.Model);
				}
				return m_DataSelector;
			}
			set { 
				m_DataSelector = value;
				m_DataSelectorReference = (m_DataSelector != null) ? new KBObjectReference(m_DataSelector) : null;
				m_DataSelectorName = (m_DataSelector != null) ? m_DataSelector.Name : null;
				m_IsDataSelectorDefault = false;
			}
		}

		/// <summary>
		/// After LoadFrom only the reference is known, because Initialize cleared the name. The
		/// first read asks the reference for the name through GetName instead of resolving the
		/// object, then caches it. There is no setter; the name changes only by assigning
		/// DataSelector.
		/// </summary>
		public String DataSelectorName {
			get {
				if (m_DataSelectorName == null && m_DataSelectorReference != null) {
					m_DataSelectorName = m_DataSelectorReference.GetName(this.Instance.Model);
				}
				return m_DataSelectorName;
			}
		}

		/// <summary>
		/// Starts as "" rather than null, so once the flag is cleared an empty parameter string is
		/// still written by SaveTo.
		/// </summary>
		public String DataSelectorParameters {
			get { return m_DataSelectorParameters; }
			set { 
				m_DataSelectorParameters = value;
				m_IsDataSelectorParametersDefault = false;
			}
		}

		public String Collection {
			get { return m_Collection; }
			set { 
				m_Collection = value;
				m_IsCollectionDefault = false;
			}
		}

		public Boolean ForceGridLoad {
			get { return m_ForceGridLoad; }
			set { 
				m_ForceGridLoad = value;
				m_IsForceGridLoadDefault = false;
			}
		}

		public Boolean SaveGridInWebSession {
			get { return m_SaveGridInWebSession; }
			set { 
				m_SaveGridInWebSession = value;
				m_IsSaveGridInWebSessionDefault = false;
			}
		}

		public Boolean InitializeSelectedVariable {
			get { return m_InitializeSelectedVariable; }
			set { 
				m_InitializeSelectedVariable = value;
				m_IsInitializeSelectedVariableDefault = false;
			}
		}

		public Boolean UseTwoPaneDialog {
			get { return m_UseTwoPaneDialog; }
			set { 
				m_UseTwoPaneDialog = value;
				m_IsUseTwoPaneDialogDefault = false;
			}
		}

		public String UsePagingButtons {
			get { return m_UsePagingButtons; }
			set { 
				m_UsePagingButtons = value;
				m_IsUsePagingButtonsDefault = false;
			}
		}

		public String ShowPagingStatus {
			get { return m_ShowPagingStatus; }
			set { 
				m_ShowPagingStatus = value;
				m_IsShowPagingStatusDefault = false;
			}
		}

		public String AllowPageRowsChange {
			get { return m_AllowPageRowsChange; }
			set { 
				m_AllowPageRowsChange = value;
				m_IsAllowPageRowsChangeDefault = false;
			}
		}

		public String AllowPageJump {
			get { return m_AllowPageJump; }
			set { 
				m_AllowPageJump = value;
				m_IsAllowPageJumpDefault = false;
			}
		}

		public String PagingProgrammingStyle {
			get { return m_PagingProgrammingStyle; }
			set { 
				m_PagingProgrammingStyle = value;
				m_IsPagingProgrammingStyleDefault = false;
			}
		}

		public Boolean StopAfterLoadPagingRows {
			get { return m_StopAfterLoadPagingRows; }
			set { 
				m_StopAfterLoadPagingRows = value;
				m_IsStopAfterLoadPagingRowsDefault = false;
			}
		}

		public Boolean CheckSecurity {
			get { return m_CheckSecurity; }
			set { 
				m_CheckSecurity = value;
				m_IsCheckSecurityDefault = false;
			}
		}

		public Boolean AutoRefresh {
			get { return m_AutoRefresh; }
			set { 
				m_AutoRefresh = value;
				m_IsAutoRefreshDefault = false;
			}
		}

		/// <summary>
		/// No range check is made; any Int32 is stored, and SaveTo writes it once the flag is
		/// cleared.
		/// </summary>
		public Int32 AutoRefreshInterval {
			get { return m_AutoRefreshInterval; }
			set { 
				m_AutoRefreshInterval = value;
				m_IsAutoRefreshIntervalDefault = false;
			}
		}

		/// <summary>
		/// Same lazy resolution as DataSelector. The setter keeps object, reference and name
		/// consistent, and setting null clears all three.
		/// </summary>
		public global::Artech.Genexus.Common.Objects.WebPanel TemplateObject {
			get {
				if (m_TemplateObject == null && m_TemplateObjectReference != null) {
					m_TemplateObject = (global::Artech.Genexus.Common.Objects.WebPanel) m_TemplateObjectReference.GetKBObject(this.Instance.Model);
				}
				return m_TemplateObject;
			}
			set { 
				m_TemplateObject = value;
				m_TemplateObjectReference = (m_TemplateObject != null) ? new KBObjectReference(m_TemplateObject) : null;
				m_TemplateObjectName = (m_TemplateObject != null) ? m_TemplateObject.Name : null;
				m_IsTemplateObjectDefault = false;
			}
		}

		/// <summary>
		/// Filled from the reference through GetName on first read after a load, and cached until
		/// TemplateObject is reassigned or Initialize runs.
		/// </summary>
		public String TemplateObjectName {
			get {
				if (m_TemplateObjectName == null && m_TemplateObjectReference != null) {
					m_TemplateObjectName = m_TemplateObjectReference.GetName(this.Instance.Model);
				}
				return m_TemplateObjectName;
			}
		}

		/// <summary>
		/// Resolves the reference and casts the result to SDPanel on first read; the setter mirrors
		/// TemplateObject.
		/// </summary>
		public global::Artech.Patterns.WorkWithDevices.Objects.SDPanel TemplateSDObject {
			get {
				if (m_TemplateSDObject == null && m_TemplateSDObjectReference != null) {
					m_TemplateSDObject = (global::Artech.Patterns.WorkWithDevices.Objects.SDPanel) m_TemplateSDObjectReference.GetKBObject(this.Instance.Model);
				}
				return m_TemplateSDObject;
			}
			set { 
				m_TemplateSDObject = value;
				m_TemplateSDObjectReference = (m_TemplateSDObject != null) ? new KBObjectReference(m_TemplateSDObject) : null;
				m_TemplateSDObjectName = (m_TemplateSDObject != null) ? m_TemplateSDObject.Name : null;
				m_IsTemplateSDObjectDefault = false;
			}
		}

		/// <summary>
		/// Filled lazily from the reference like TemplateObjectName.
		/// </summary>
		public String TemplateSDObjectName {
			get {
				if (m_TemplateSDObjectName == null && m_TemplateSDObjectReference != null) {
					m_TemplateSDObjectName = m_TemplateSDObjectReference.GetName(this.Instance.Model);
				}
				return m_TemplateSDObjectName;
			}
		}

		/// <summary>
		/// The setter takes ownership by setting value.Parent to this section. A null value throws
		/// NullReferenceException at that assignment, after the field has already been set to null.
		/// </summary>
		public SyriVia.Patterns.PXWorkWith.CalledCallerParametersElement Parameters
		{
			get
			{
				return m_Parameters;
			}
			set
			{
				m_Parameters = value;
				m_Parameters.Parent = this;
			}
		}

		/// <summary>
		/// The TransactionElement child of this section. UGridElement.Transaction is a different
		/// member and returns the instance's parent transaction object.
		/// </summary>
		public SyriVia.Patterns.PXWorkWith.TransactionElement Transaction
		{
			get
			{
				return m_Transaction;
			}
			set
			{
				m_Transaction = value;
				m_Transaction.Parent = this;
			}
		}

		public SyriVia.Patterns.PXWorkWith.ModesElement Modes
		{
			get
			{
				return m_Modes;
			}
			set
			{
				m_Modes = value;
				m_Modes.Parent = this;
			}
		}

		public SyriVia.Patterns.PXWorkWith.OrdersElement Orders
		{
			get
			{
				return m_Orders;
			}
			set
			{
				m_Orders = value;
				m_Orders.Parent = this;
			}
		}

		public SyriVia.Patterns.PXWorkWith.FilterElement Filter
		{
			get
			{
				return m_Filter;
			}
			set
			{
				m_Filter = value;
				m_Filter.Parent = this;
			}
		}

		public SyriVia.Patterns.PXWorkWith.InsertVariablesElement InsertVariables
		{
			get
			{
				return m_InsertVariables;
			}
			set
			{
				m_InsertVariables = value;
				m_InsertVariables.Parent = this;
			}
		}

		public SyriVia.Patterns.PXWorkWith.LayoutsElement Layouts
		{
			get
			{
				return m_Layouts;
			}
			set
			{
				m_Layouts = value;
				m_Layouts.Parent = this;
			}
		}

		public SyriVia.Patterns.PXWorkWith.TabConditionalThemeClassesElement TabConditionalThemeClasses
		{
			get
			{
				return m_TabConditionalThemeClasses;
			}
			set
			{
				m_TabConditionalThemeClasses = value;
				m_TabConditionalThemeClasses.Parent = this;
			}
		}

		/// <summary>
		/// Getter only; the list object is replaced only when Initialize runs, so references held
		/// by callers stay valid until a reload.
		/// </summary>
		public CodesElement Codes
		{
			get { return m_Codes; }
		}

		/// <summary>
		/// A single optional child, unlike the list children around it; the setter sets its Parent
		/// like the other single children.
		/// </summary>
		public ActionsElement Actions
		{
			get
			{
				return m_Actions;
			}
			set
			{
				m_Actions = value;
				m_Actions.Parent = this;
			}
		}

		/// <summary>
		/// Getter only, created by Initialize; items are added through AddConfirm or LoadFrom.
		/// </summary>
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

		// Constructor ///////////////////////////////////////////////////////////////////////////
		//
		public SectionElement()
		{
			// Initialize overwrites the field initializers; for example, m_Name, which has no
			// initializer and so starts null, becomes "".
			Initialize();
		}
    
		public SectionElement(String code)
		{
			Initialize();
			// Assigned through the property, so IsCodeDefault becomes false and SaveTo writes the
			// code unless it is null.
			Code = code;
		}
    
		// Methods ///////////////////////////////////////////////////////////////////////////////
		//
		public CodeElement AddCode()
		{
			// Appends a new empty item to the codes list and returns it so the caller can fill its
			// fields.
			CodeElement myCodeElement = new CodeElement();
			m_Codes.Add(myCodeElement);
			return myCodeElement;
		}

		public ConfirmElement AddConfirm()
		{
			ConfirmElement myConfirmElement = new ConfirmElement();
			m_Confirms.Add(myConfirmElement);
			return myConfirmElement;
		}

		public ConfirmElement AddConfirm(String name)
		{
			// Appends a confirm built with the given name. Nothing here rejects a second confirm
			// with the same name.
			ConfirmElement myConfirmElement = new ConfirmElement(name);
			m_Confirms.Add(myConfirmElement);
			return myConfirmElement;
		}

		public ConfirmElement FindConfirm(String name)
		{
			// Matches names with ==, so the comparison is ordinal and case-sensitive, and a null
			// name matches a confirm whose Name is null.
			return Confirms.Find(delegate(ConfirmElement confirmElement) {
								return (confirmElement.Name == name);
			});
		}

		public VariableElement AddVariable()
		{
			// Appends a new unnamed variable and returns it for the caller to fill.
			VariableElement myVariableElement = new VariableElement();
			m_Variables.Add(myVariableElement);
			return myVariableElement;
		}

		public VariableElement AddVariable(String name)
		{
			// Appends a named variable; like AddConfirm(name), there is no check for an existing
			// variable with that name.
			VariableElement myVariableElement = new VariableElement(name);
			m_Variables.Add(myVariableElement);
			return myVariableElement;
		}

		public VariableElement FindVariable(String name)
		{
			// Same case-sensitive == comparison as FindConfirm, applied to the variables list.
			return Variables.Find(delegate(VariableElement variableElement) {
								return (variableElement.Name == name);
			});
		}

		public HelpParagraphElement AddHelpParagraph()
		{
			// Appends a new paragraph to the help list and returns it.
			HelpParagraphElement myHelpParagraphElement = new HelpParagraphElement();
			m_Help.Add(myHelpParagraphElement);
			return myHelpParagraphElement;
		}

		public DocumentationContentElement AddDocumentationContent()
		{
			// Appends a new content item to the documentation list and returns it.
			DocumentationContentElement myDocumentationContentElement = new DocumentationContentElement();
			m_Documentation.Add(myDocumentationContentElement);
			return myDocumentationContentElement;
		}

		/// <summary>
		/// Path of the element this section was last loaded from or saved to. It is null for a
		/// section built in code, and Clone does not copy it.
		/// </summary>
		private String m_InternalPath;

		public String InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}
    
		// saves/loads
		//
		// Input:
		// -------
		// PatternInstanceElement		Element
		//
		internal void LoadFrom(PatternInstanceElement element)
		{
			// Preconditions & Variables
			//
			if (element == null)
				throw new ArgumentNullException("element");
			// The type check runs before InternalPath is set and before Initialize, so passing an
			// element of the wrong type throws and leaves this object unchanged.
			if ((element.Type != "Section"))
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Section"));
			
			// Set before Initialize runs on the next line; Initialize does not reset
			// m_InternalPath, so the value survives.
			InternalPath = element.InternalPath;
			
			// initialize fields
			Initialize();
			
			// Load element
			m_ElementName = element.Name;

			// Properties ///////////////////////////////////////////////////////////////////////////
			//
			m_Name = element.Attributes.GetPropertyValue<String>("name");
			// Each default flag is read independently of its value, so a loaded section keeps
			// track of which settings were explicitly set and SaveTo writes back only those.
			m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
			m_Code = element.Attributes.GetPropertyValue<String>("code");
			m_IsCodeDefault = element.Attributes.IsPropertyDefault("code");
			// For KB references the value is read under the ...Reference key while the default
			// flag is read under the plain key, here imageReference and image. Only the reference
			// is loaded; the Image getter resolves it later.
			m_ImageReference = element.Attributes.GetPropertyValue<KBObjectReference>("imageReference");
			m_IsImageDefault = element.Attributes.IsPropertyDefault("image");
			m_UnselectedImageReference = element.Attributes.GetPropertyValue<KBObjectReference>("unselectedImageReference");
			m_IsUnselectedImageDefault = element.Attributes.IsPropertyDefault("unselectedImage");
			m_Description = element.Attributes.GetPropertyValue<String>("description");
			m_IsDescriptionDefault = element.Attributes.IsPropertyDefault("description");
			m_Theme = element.Attributes.GetPropertyValue<String>("theme");
			m_IsThemeDefault = element.Attributes.IsPropertyDefault("theme");
			m_Condition = element.Attributes.GetPropertyValue<String>("condition");
			m_IsConditionDefault = element.Attributes.IsPropertyDefault("condition");
			m_IsGXFlowTask = element.Attributes.GetPropertyValue<Boolean>("isGXFlowTask");
			m_IsIsGXFlowTaskDefault = element.Attributes.IsPropertyDefault("isGXFlowTask");
			m_Wcname = element.Attributes.GetPropertyValue<String>("wcname");
			m_IsWcnameDefault = element.Attributes.IsPropertyDefault("wcname");
			m_ExternalComponent = element.Attributes.GetPropertyValue<Boolean>("externalComponent");
			m_IsExternalComponentDefault = element.Attributes.IsPropertyDefault("externalComponent");
			m_Type = element.Attributes.GetPropertyValue<String>("type");
			m_IsTypeDefault = element.Attributes.IsPropertyDefault("type");
			m_InternalScroll = element.Attributes.GetPropertyValue<String>("internalScroll");
			m_IsInternalScrollDefault = element.Attributes.IsPropertyDefault("internalScroll");
			m_GridScroll = element.Attributes.GetPropertyValue<String>("gridScroll");
			m_IsGridScrollDefault = element.Attributes.IsPropertyDefault("gridScroll");
			m_SaveGridState = element.Attributes.GetPropertyValue<String>("saveGridState");
			m_IsSaveGridStateDefault = element.Attributes.IsPropertyDefault("saveGridState");
			m_ShowRowSelector = element.Attributes.GetPropertyValue<String>("showRowSelector");
			m_IsShowRowSelectorDefault = element.Attributes.IsPropertyDefault("showRowSelector");
			m_AllowSelection = element.Attributes.GetPropertyValue<String>("allowSelection");
			m_IsAllowSelectionDefault = element.Attributes.IsPropertyDefault("allowSelection");
			m_AllowCollapsing = element.Attributes.GetPropertyValue<String>("allowCollapsing");
			m_IsAllowCollapsingDefault = element.Attributes.IsPropertyDefault("allowCollapsing");
			m_NotifyContextChange = element.Attributes.GetPropertyValue<Boolean>("notifyContextChange");
			m_IsNotifyContextChangeDefault = element.Attributes.IsPropertyDefault("notifyContextChange");
			m_ConvertInGridActions = element.Attributes.GetPropertyValue<String>("convertInGridActions");
			m_IsConvertInGridActionsDefault = element.Attributes.IsPropertyDefault("convertInGridActions");
			m_AutomaticRefreshProgrammingStyle = element.Attributes.GetPropertyValue<String>("automaticRefreshProgrammingStyle");
			m_IsAutomaticRefreshProgrammingStyleDefault = element.Attributes.IsPropertyDefault("automaticRefreshProgrammingStyle");
			// m_DataSelector and m_DataSelectorName stay null from Initialize, and their getters
			// fill them from this reference on first read.
			m_DataSelectorReference = element.Attributes.GetPropertyValue<KBObjectReference>("dataSelectorReference");
			m_IsDataSelectorDefault = element.Attributes.IsPropertyDefault("dataSelector");
			m_DataSelectorParameters = element.Attributes.GetPropertyValue<String>("dataSelectorParameters");
			m_IsDataSelectorParametersDefault = element.Attributes.IsPropertyDefault("dataSelectorParameters");
			m_Collection = element.Attributes.GetPropertyValue<String>("collection");
			m_IsCollectionDefault = element.Attributes.IsPropertyDefault("collection");
			m_ForceGridLoad = element.Attributes.GetPropertyValue<Boolean>("forceGridLoad");
			m_IsForceGridLoadDefault = element.Attributes.IsPropertyDefault("forceGridLoad");
			m_SaveGridInWebSession = element.Attributes.GetPropertyValue<Boolean>("saveGridInWebSession");
			m_IsSaveGridInWebSessionDefault = element.Attributes.IsPropertyDefault("saveGridInWebSession");
			m_InitializeSelectedVariable = element.Attributes.GetPropertyValue<Boolean>("initializeSelectedVariable");
			m_IsInitializeSelectedVariableDefault = element.Attributes.IsPropertyDefault("initializeSelectedVariable");
			m_UseTwoPaneDialog = element.Attributes.GetPropertyValue<Boolean>("useTwoPaneDialog");
			m_IsUseTwoPaneDialogDefault = element.Attributes.IsPropertyDefault("useTwoPaneDialog");
			m_UsePagingButtons = element.Attributes.GetPropertyValue<String>("usePagingButtons");
			m_IsUsePagingButtonsDefault = element.Attributes.IsPropertyDefault("usePagingButtons");
			m_ShowPagingStatus = element.Attributes.GetPropertyValue<String>("showPagingStatus");
			m_IsShowPagingStatusDefault = element.Attributes.IsPropertyDefault("showPagingStatus");
			m_AllowPageRowsChange = element.Attributes.GetPropertyValue<String>("allowPageRowsChange");
			m_IsAllowPageRowsChangeDefault = element.Attributes.IsPropertyDefault("allowPageRowsChange");
			m_AllowPageJump = element.Attributes.GetPropertyValue<String>("allowPageJump");
			m_IsAllowPageJumpDefault = element.Attributes.IsPropertyDefault("allowPageJump");
			m_PagingProgrammingStyle = element.Attributes.GetPropertyValue<String>("pagingProgrammingStyle");
			m_IsPagingProgrammingStyleDefault = element.Attributes.IsPropertyDefault("pagingProgrammingStyle");
			m_StopAfterLoadPagingRows = element.Attributes.GetPropertyValue<Boolean>("stopAfterLoadPagingRows");
			m_IsStopAfterLoadPagingRowsDefault = element.Attributes.IsPropertyDefault("stopAfterLoadPagingRows");
			m_CheckSecurity = element.Attributes.GetPropertyValue<Boolean>("checkSecurity");
			m_IsCheckSecurityDefault = element.Attributes.IsPropertyDefault("checkSecurity");
			m_AutoRefresh = element.Attributes.GetPropertyValue<Boolean>("autoRefresh");
			m_IsAutoRefreshDefault = element.Attributes.IsPropertyDefault("autoRefresh");
			// Read as Int32, matching the type SaveTo writes for autoRefreshInterval.
			m_AutoRefreshInterval = element.Attributes.GetPropertyValue<Int32>("autoRefreshInterval");
			m_IsAutoRefreshIntervalDefault = element.Attributes.IsPropertyDefault("autoRefreshInterval");
			// As with the data selector, only the template references are loaded here; the objects
			// and names are resolved on first read through their getters.
			m_TemplateObjectReference = element.Attributes.GetPropertyValue<KBObjectReference>("templateObjectReference");
			m_IsTemplateObjectDefault = element.Attributes.IsPropertyDefault("templateObject");
			m_TemplateSDObjectReference = element.Attributes.GetPropertyValue<KBObjectReference>("templateSDObjectReference");
			m_IsTemplateSDObjectDefault = element.Attributes.IsPropertyDefault("templateSDObject");

			// Child objects ////////////////////////////////////////////////////////////////////////
			//
			foreach (PatternInstanceElement childElement in element.Children)
			{
				// Dispatches on the child's Name. There is no default case, so children with any
				// other name are ignored without an error.
				switch (childElement.Name)
				{
					// Each single child is built, loaded from its element, then assigned through
					// its property so that its Parent is set. If two children share a name, the
					// later one replaces the earlier one.
					case "parameters":
						SyriVia.Patterns.PXWorkWith.CalledCallerParametersElement tmpCalledCallerParametersElement = new SyriVia.Patterns.PXWorkWith.CalledCallerParametersElement();
						tmpCalledCallerParametersElement.LoadFrom(childElement);
						Parameters = tmpCalledCallerParametersElement;
						break;

					case "transaction":
						SyriVia.Patterns.PXWorkWith.TransactionElement tmpTransactionElement = new SyriVia.Patterns.PXWorkWith.TransactionElement();
						tmpTransactionElement.LoadFrom(childElement);
						Transaction = tmpTransactionElement;
						break;

					case "modes":
						SyriVia.Patterns.PXWorkWith.ModesElement tmpModesElement = new SyriVia.Patterns.PXWorkWith.ModesElement();
						tmpModesElement.LoadFrom(childElement);
						Modes = tmpModesElement;
						break;

					case "orders":
						SyriVia.Patterns.PXWorkWith.OrdersElement tmpOrdersElement = new SyriVia.Patterns.PXWorkWith.OrdersElement();
						tmpOrdersElement.LoadFrom(childElement);
						Orders = tmpOrdersElement;
						break;

					case "filter":
						SyriVia.Patterns.PXWorkWith.FilterElement tmpFilterElement = new SyriVia.Patterns.PXWorkWith.FilterElement();
						tmpFilterElement.LoadFrom(childElement);
						Filter = tmpFilterElement;
						break;

					case "insertVariables":
						SyriVia.Patterns.PXWorkWith.InsertVariablesElement tmpInsertVariablesElement = new SyriVia.Patterns.PXWorkWith.InsertVariablesElement();
						tmpInsertVariablesElement.LoadFrom(childElement);
						InsertVariables = tmpInsertVariablesElement;
						break;

					case "layouts":
						SyriVia.Patterns.PXWorkWith.LayoutsElement tmpLayoutsElement = new SyriVia.Patterns.PXWorkWith.LayoutsElement();
						tmpLayoutsElement.LoadFrom(childElement);
						Layouts = tmpLayoutsElement;
						break;

					case "tabConditionalThemeClasses":
						SyriVia.Patterns.PXWorkWith.TabConditionalThemeClassesElement tmpTabConditionalThemeClassesElement = new SyriVia.Patterns.PXWorkWith.TabConditionalThemeClassesElement();
						tmpTabConditionalThemeClassesElement.LoadFrom(childElement);
						TabConditionalThemeClasses = tmpTabConditionalThemeClassesElement;
						break;

					// List children are loaded item by item into the list that Initialize created.
					// The item elements' names are not checked, so every child under codes becomes
					// a CodeElement.
					case "codes":
						// synchronize CodesElement list with childElement.Children
						foreach (PatternInstanceElement codesElement in childElement.Children)
						{
							CodeElement tmpCodeElement = new CodeElement();
							tmpCodeElement.LoadFrom(codesElement);
							Codes.Add(tmpCodeElement);
						}
						break;

					// Actions is loaded as a single object, unlike the list children on either
					// side.
					case "actions":
						SyriVia.Patterns.PXWorkWith.ActionsElement tmpActionsElement = new SyriVia.Patterns.PXWorkWith.ActionsElement();
						tmpActionsElement.LoadFrom(childElement);
						Actions = tmpActionsElement;
						break;

					// Appends each confirm in document order into the fresh list, so index
					// positions match the saved order.
					case "confirms":
						// synchronize ConfirmsElement list with childElement.Children
						foreach (PatternInstanceElement confirmsElement in childElement.Children)
						{
							ConfirmElement tmpConfirmElement = new ConfirmElement();
							tmpConfirmElement.LoadFrom(confirmsElement);
							Confirms.Add(tmpConfirmElement);
						}
						break;

					// Variables are loaded the same way, one VariableElement per child, whatever
					// the child's name.
					case "variables":
						// synchronize VariablesElement list with childElement.Children
						foreach (PatternInstanceElement variablesElement in childElement.Children)
						{
							VariableElement tmpVariableElement = new VariableElement();
							tmpVariableElement.LoadFrom(variablesElement);
							Variables.Add(tmpVariableElement);
						}
						break;

					// Each child under help becomes a HelpParagraphElement in order.
					case "help":
						// synchronize HelpElement list with childElement.Children
						foreach (PatternInstanceElement helpElement in childElement.Children)
						{
							HelpParagraphElement tmpHelpParagraphElement = new HelpParagraphElement();
							tmpHelpParagraphElement.LoadFrom(helpElement);
							Help.Add(tmpHelpParagraphElement);
						}
						break;

					// Each child under documentation becomes a DocumentationContentElement in
					// order.
					case "documentation":
						// synchronize DocumentationElement list with childElement.Children
						foreach (PatternInstanceElement documentationElement in childElement.Children)
						{
							DocumentationContentElement tmpDocumentationContentElement = new DocumentationContentElement();
							tmpDocumentationContentElement.LoadFrom(documentationElement);
							Documentation.Add(tmpDocumentationContentElement);
						}
						break;
				}
			}
		}


		/// <summary>
		/// Writes this section into an element of type Section: attributes first, then children in
		/// the same order LoadFrom reads them, using the same child names so a saved element loads
		/// back into the same structure.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			// Preconditions & Variables
			//
			if (element == null)
				throw new ArgumentNullException("element");
			// Checked before the element is modified, so a wrongly typed element is left
			// untouched.
			if ((element.Type != "Section"))
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Section"));
			
			// The target's Initialize is called before anything is written, and the serializing
			// flag is then set silently and reset at the end.
			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			// Save element properties
			//
			SaveAttribute(element, "name", m_Name, m_IsNameDefault);
			SaveAttribute(element, "code", m_Code, m_IsCodeDefault);
			// Saves the reference object, not the resolved image, under the ...Reference key. The
			// flag passed is m_IsImageDefault, the same one LoadFrom reads under the plain key.
			SaveAttribute(element, "imageReference", m_ImageReference, m_IsImageDefault);
			SaveAttribute(element, "unselectedImageReference", m_UnselectedImageReference, m_IsUnselectedImageDefault);
			SaveAttribute(element, "description", m_Description, m_IsDescriptionDefault);
			SaveAttribute(element, "theme", m_Theme, m_IsThemeDefault);
			SaveAttribute(element, "condition", m_Condition, m_IsConditionDefault);
			SaveAttribute(element, "isGXFlowTask", m_IsGXFlowTask, m_IsIsGXFlowTaskDefault);
			SaveAttribute(element, "wcname", m_Wcname, m_IsWcnameDefault);
			SaveAttribute(element, "externalComponent", m_ExternalComponent, m_IsExternalComponentDefault);
			SaveAttribute(element, "type", m_Type, m_IsTypeDefault);
			SaveAttribute(element, "internalScroll", m_InternalScroll, m_IsInternalScrollDefault);
			SaveAttribute(element, "gridScroll", m_GridScroll, m_IsGridScrollDefault);
			SaveAttribute(element, "saveGridState", m_SaveGridState, m_IsSaveGridStateDefault);
			SaveAttribute(element, "showRowSelector", m_ShowRowSelector, m_IsShowRowSelectorDefault);
			SaveAttribute(element, "allowSelection", m_AllowSelection, m_IsAllowSelectionDefault);
			SaveAttribute(element, "allowCollapsing", m_AllowCollapsing, m_IsAllowCollapsingDefault);
			SaveAttribute(element, "notifyContextChange", m_NotifyContextChange, m_IsNotifyContextChangeDefault);
			SaveAttribute(element, "convertInGridActions", m_ConvertInGridActions, m_IsConvertInGridActionsDefault);
			SaveAttribute(element, "automaticRefreshProgrammingStyle", m_AutomaticRefreshProgrammingStyle, m_IsAutomaticRefreshProgrammingStyleDefault);
			SaveAttribute(element, "dataSelectorReference", m_DataSelectorReference, m_IsDataSelectorDefault);
			SaveAttribute(element, "dataSelectorParameters", m_DataSelectorParameters, m_IsDataSelectorParametersDefault);
			SaveAttribute(element, "collection", m_Collection, m_IsCollectionDefault);
			SaveAttribute(element, "forceGridLoad", m_ForceGridLoad, m_IsForceGridLoadDefault);
			SaveAttribute(element, "saveGridInWebSession", m_SaveGridInWebSession, m_IsSaveGridInWebSessionDefault);
			SaveAttribute(element, "initializeSelectedVariable", m_InitializeSelectedVariable, m_IsInitializeSelectedVariableDefault);
			SaveAttribute(element, "useTwoPaneDialog", m_UseTwoPaneDialog, m_IsUseTwoPaneDialogDefault);
			SaveAttribute(element, "usePagingButtons", m_UsePagingButtons, m_IsUsePagingButtonsDefault);
			SaveAttribute(element, "showPagingStatus", m_ShowPagingStatus, m_IsShowPagingStatusDefault);
			SaveAttribute(element, "allowPageRowsChange", m_AllowPageRowsChange, m_IsAllowPageRowsChangeDefault);
			SaveAttribute(element, "allowPageJump", m_AllowPageJump, m_IsAllowPageJumpDefault);
			SaveAttribute(element, "pagingProgrammingStyle", m_PagingProgrammingStyle, m_IsPagingProgrammingStyleDefault);
			SaveAttribute(element, "stopAfterLoadPagingRows", m_StopAfterLoadPagingRows, m_IsStopAfterLoadPagingRowsDefault);
			SaveAttribute(element, "checkSecurity", m_CheckSecurity, m_IsCheckSecurityDefault);
			SaveAttribute(element, "autoRefresh", m_AutoRefresh, m_IsAutoRefreshDefault);
			SaveAttribute(element, "autoRefreshInterval", m_AutoRefreshInterval, m_IsAutoRefreshIntervalDefault);
			SaveAttribute(element, "templateObjectReference", m_TemplateObjectReference, m_IsTemplateObjectDefault);
			SaveAttribute(element, "templateSDObjectReference", m_TemplateSDObjectReference, m_IsTemplateSDObjectDefault);
			
			// Save child objects
			//
			if (m_Parameters != null)
			{
				// A child element is created only for a non-null single child, with the name
				// LoadFrom switches on, and the child fills it through its own SaveTo.
				PatternInstanceElement ParametersElement = element.Children.AddNewElement("parameters");
				m_Parameters.SaveTo(ParametersElement);
			}
			if (m_Transaction != null)
			{
				PatternInstanceElement TransactionElement = element.Children.AddNewElement("transaction");
				m_Transaction.SaveTo(TransactionElement);
			}
			if (m_Modes != null)
			{
				PatternInstanceElement ModesElement = element.Children.AddNewElement("modes");
				m_Modes.SaveTo(ModesElement);
			}
			if (m_Orders != null)
			{
				PatternInstanceElement OrdersElement = element.Children.AddNewElement("orders");
				m_Orders.SaveTo(OrdersElement);
			}
			if (m_Filter != null)
			{
				PatternInstanceElement FilterElement = element.Children.AddNewElement("filter");
				m_Filter.SaveTo(FilterElement);
			}
			if (m_InsertVariables != null)
			{
				PatternInstanceElement InsertVariablesElement = element.Children.AddNewElement("insertVariables");
				m_InsertVariables.SaveTo(InsertVariablesElement);
			}
			if (m_Layouts != null)
			{
				PatternInstanceElement LayoutsElement = element.Children.AddNewElement("layouts");
				m_Layouts.SaveTo(LayoutsElement);
			}
			if (m_TabConditionalThemeClasses != null)
			{
				PatternInstanceElement TabConditionalThemeClassesElement = element.Children.AddNewElement("tabConditionalThemeClasses");
				m_TabConditionalThemeClasses.SaveTo(TabConditionalThemeClassesElement);
			}
			if (m_Codes != null)
			{
				// The container is added only when the list has items. The loop below looks up
				// element.Children["codes"], and with zero items it never reaches that lookup. For
				// example, two codes produce one codes element holding two code children.
				if (m_Codes.Count > 0) element.Children.AddNewElement("codes"); // Never add the collection if it's empty!
				foreach (CodeElement codesElement in Codes)
				{
					PatternInstanceElement codesChildElement = element.Children["codes"].Children.AddNewElement("code");
					codesElement.SaveTo(codesChildElement);
				}
			}
			// Saved between codes and confirms, which follows the field order LoadFrom and
			// GetElement also use.
			if (m_Actions != null)
			{
				PatternInstanceElement ActionsElement = element.Children.AddNewElement("actions");
				m_Actions.SaveTo(ActionsElement);
			}
			if (m_Confirms != null)
			{
				// Confirms follow the same rule as codes: no container for an empty list, and one
				// confirm child per item.
				if (m_Confirms.Count > 0) element.Children.AddNewElement("confirms"); // Never add the collection if it's empty!
				foreach (ConfirmElement confirmsElement in Confirms)
				{
					PatternInstanceElement confirmsChildElement = element.Children["confirms"].Children.AddNewElement("confirm");
					confirmsElement.SaveTo(confirmsChildElement);
				}
			}
			if (m_Variables != null)
			{
				// One variable child per item inside a variables container that exists only when
				// the list has items.
				if (m_Variables.Count > 0) element.Children.AddNewElement("variables"); // Never add the collection if it's empty!
				foreach (VariableElement variablesElement in Variables)
				{
					PatternInstanceElement variablesChildElement = element.Children["variables"].Children.AddNewElement("variable");
					variablesElement.SaveTo(variablesChildElement);
				}
			}
			if (m_Help != null)
			{
				// Help items are written as paragraph children, the item name GetElement expects
				// under help.
				if (m_Help.Count > 0) element.Children.AddNewElement("help"); // Never add the collection if it's empty!
				foreach (HelpParagraphElement helpElement in Help)
				{
					PatternInstanceElement helpChildElement = element.Children["help"].Children.AddNewElement("paragraph");
					helpElement.SaveTo(helpChildElement);
				}
			}
			if (m_Documentation != null)
			{
				// Documentation items are written as content children, matching the item name
				// GetElement checks.
				if (m_Documentation.Count > 0) element.Children.AddNewElement("documentation"); // Never add the collection if it's empty!
				foreach (DocumentationContentElement documentationElement in Documentation)
				{
					PatternInstanceElement documentationChildElement = element.Children["documentation"].Children.AddNewElement("content");
					documentationElement.SaveTo(documentationChildElement);
				}
			}

			// Taken from the element after it has been filled, so this section records where it
			// was last saved.
			InternalPath = element.InternalPath;

			// Clears the serializing flag that was set before the attributes were written.
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}


		/// <summary>
		/// Writes a value only when its flag is cleared and the value is not null. For example,
		/// Theme left at "&lt;default&gt;" is skipped, and Collection set to null is skipped even
		/// after its setter ran.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if ((isAttDefault == false) && (attValue != null))
			{
				element.Attributes[attName] = attValue;
			}
		}


		/// <summary>
		/// Builds the copy through the public setters, so every default flag in the clone is false.
		/// For example, a source whose Theme is still "&lt;default&gt;" with its flag true yields a
		/// clone whose SaveTo writes theme as "&lt;default&gt;". Parent, InternalPath and
		/// ElementName are not copied.
		/// </summary>
		public SectionElement Clone()
		{
			SectionElement newSectionElement = new SectionElement();

			// Propiedades //////////////////////////////////////////////////////////////////////////
			//
			newSectionElement.Name = Name;
			newSectionElement.Code = Code;
			// Reads go through the getters, so a loaded section whose image reference is not yet
			// resolved must be attached to a parent, or Instance throws. The clone's setter then
			// builds its own reference from the resolved object.
			newSectionElement.Image = Image;
			newSectionElement.UnselectedImage = UnselectedImage;
			newSectionElement.Description = Description;
			newSectionElement.Theme = Theme;
			newSectionElement.Condition = Condition;
			newSectionElement.IsGXFlowTask = IsGXFlowTask;
			newSectionElement.Wcname = Wcname;
			newSectionElement.ExternalComponent = ExternalComponent;
			newSectionElement.Type = Type;
			newSectionElement.InternalScroll = InternalScroll;
			newSectionElement.GridScroll = GridScroll;
			newSectionElement.SaveGridState = SaveGridState;
			newSectionElement.ShowRowSelector = ShowRowSelector;
			newSectionElement.AllowSelection = AllowSelection;
			newSectionElement.AllowCollapsing = AllowCollapsing;
			newSectionElement.NotifyContextChange = NotifyContextChange;
			newSectionElement.ConvertInGridActions = ConvertInGridActions;
			newSectionElement.AutomaticRefreshProgrammingStyle = AutomaticRefreshProgrammingStyle;
			// If the source reference resolves to null, the clone's DataSelector setter receives
			// null and the clone holds neither object, reference nor name.
			newSectionElement.DataSelector = DataSelector;
			newSectionElement.DataSelectorParameters = DataSelectorParameters;
			newSectionElement.Collection = Collection;
			newSectionElement.ForceGridLoad = ForceGridLoad;
			newSectionElement.SaveGridInWebSession = SaveGridInWebSession;
			newSectionElement.InitializeSelectedVariable = InitializeSelectedVariable;
			newSectionElement.UseTwoPaneDialog = UseTwoPaneDialog;
			newSectionElement.UsePagingButtons = UsePagingButtons;
			newSectionElement.ShowPagingStatus = ShowPagingStatus;
			newSectionElement.AllowPageRowsChange = AllowPageRowsChange;
			newSectionElement.AllowPageJump = AllowPageJump;
			newSectionElement.PagingProgrammingStyle = PagingProgrammingStyle;
			newSectionElement.StopAfterLoadPagingRows = StopAfterLoadPagingRows;
			newSectionElement.CheckSecurity = CheckSecurity;
			newSectionElement.AutoRefresh = AutoRefresh;
			newSectionElement.AutoRefreshInterval = AutoRefreshInterval;
			newSectionElement.TemplateObject = TemplateObject;
			newSectionElement.TemplateSDObject = TemplateSDObject;

			// Objetos hijos ////////////////////////////////////////////////////////////////////////
			//
			if (Parameters != null)
				newSectionElement.Parameters = Parameters.Clone();
			if (Transaction != null)
				newSectionElement.Transaction = Transaction.Clone();
			if (Modes != null)
				newSectionElement.Modes = Modes.Clone();
			if (Orders != null)
				newSectionElement.Orders = Orders.Clone();
			if (Filter != null)
				newSectionElement.Filter = Filter.Clone();
			if (InsertVariables != null)
				newSectionElement.InsertVariables = InsertVariables.Clone();
			if (Layouts != null)
				newSectionElement.Layouts = Layouts.Clone();
			if (TabConditionalThemeClasses != null)
				newSectionElement.TabConditionalThemeClasses = TabConditionalThemeClasses.Clone();
			// List items are cloned one by one into the lists that the new section's Initialize
			// created, so the source and the clone share no list objects.
			foreach (CodeElement tmpCode in Codes)
				newSectionElement.Codes.Add(tmpCode.Clone());
			if (Actions != null)
				newSectionElement.Actions = Actions.Clone();
			foreach (ConfirmElement tmpConfirm in Confirms)
				newSectionElement.Confirms.Add(tmpConfirm.Clone());
			foreach (VariableElement tmpVariable in Variables)
				newSectionElement.Variables.Add(tmpVariable.Clone());
			foreach (HelpParagraphElement tmpHelpParagraph in Help)
				newSectionElement.Help.Add(tmpHelpParagraph.Clone());
			foreach (DocumentationContentElement tmpDocumentationContent in Documentation)
				newSectionElement.Documentation.Add(tmpDocumentationContent.Clone());
			return newSectionElement;
		}
    
		/// <summary>
		/// Returns the typed Clone, for callers that hold the section only as
		/// IPXWorkWithInstanceElement.
		/// </summary>
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			return this.Clone();
		}

		/// <summary>
		/// Walks a path of child segments down from this section. The list is consumed as it goes:
		/// each level removes the segments it handles before passing the rest on, so the caller's
		/// list comes back shortened.
		/// </summary>
		internal object GetElement(List<String> path)
		{
			// An empty path means the walk ends at this section.
			if (path.Count == 0)
			{
				return this;
			}
			else
			{
				String childType;
				Int32 childIndex;
				// Splits the first segment into a child type and an index and removes it. For
				// single children the index is parsed but not used.
				PXWorkWithInstance.ParseChildPath(path[0], out childType, out childIndex);
				path.RemoveAt(0);

				String childChildType;
				Int32 childChildIndex;

				switch(childType)
				{
					// Single children forward the remaining path. A null child reaches break and
					// the method returns null rather than throwing.
					case "parameters": if (Parameters != null) return Parameters.GetElement(path); break;
					case "transaction": if (Transaction != null) return Transaction.GetElement(path); break;
					case "modes": if (Modes != null) return Modes.GetElement(path); break;
					case "orders": if (Orders != null) return Orders.GetElement(path); break;
					case "filter": if (Filter != null) return Filter.GetElement(path); break;
					case "insertVariables": if (InsertVariables != null) return InsertVariables.GetElement(path); break;
					case "layouts": if (Layouts != null) return Layouts.GetElement(path); break;
					case "tabConditionalThemeClasses": if (TabConditionalThemeClasses != null) return TabConditionalThemeClasses.GetElement(path); break;

					// For a list child, the walk returns the whole list when no segment follows;
					// otherwise the next segment must name the item type, here code.
					case "codes":
						if (path.Count == 0) // No more paths
						{
							return Codes;
						}

						PXWorkWithInstance.ParseChildPath(path[0], out childChildType, out childChildIndex);
						// A mismatched item type throws before the segment is removed, and the
						// message shows both parts, for example codes/variable.
						if (childChildType != "code")
						{
							throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childType + "/" + childChildType, GetType()));
						}
						path.RemoveAt(0);
						// Out-of-range indices return null. For example, with three codes, index 3
						// gives null and index 1 gives Codes[1].GetElement of the remaining path.
						if (Codes != null && childChildIndex >= 0 && childChildIndex < Codes.Count)
						{
							return Codes[childChildIndex].GetElement(path);
						}
						break;

					case "actions": if (Actions != null) return Actions.GetElement(path); break;

					// Confirms follow the same rule, with confirm as the required item type.
					case "confirms":
						if (path.Count == 0) // No more paths
						{
							return Confirms;
						}

						PXWorkWithInstance.ParseChildPath(path[0], out childChildType, out childChildIndex);
						if (childChildType != "confirm")
						{
							throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childType + "/" + childChildType, GetType()));
						}
						path.RemoveAt(0);
						if (Confirms != null && childChildIndex >= 0 && childChildIndex < Confirms.Count)
						{
							return Confirms[childChildIndex].GetElement(path);
						}
						break;

					// Variables require the item type variable, with the same range check.
					case "variables":
						if (path.Count == 0) // No more paths
						{
							return Variables;
						}

						PXWorkWithInstance.ParseChildPath(path[0], out childChildType, out childChildIndex);
						if (childChildType != "variable")
						{
							throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childType + "/" + childChildType, GetType()));
						}
						path.RemoveAt(0);
						if (Variables != null && childChildIndex >= 0 && childChildIndex < Variables.Count)
						{
							return Variables[childChildIndex].GetElement(path);
						}
						break;

					// Help items are addressed as paragraph, matching the name SaveTo uses.
					case "help":
						if (path.Count == 0) // No more paths
						{
							return Help;
						}

						PXWorkWithInstance.ParseChildPath(path[0], out childChildType, out childChildIndex);
						if (childChildType != "paragraph")
						{
							throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childType + "/" + childChildType, GetType()));
						}
						path.RemoveAt(0);
						if (Help != null && childChildIndex >= 0 && childChildIndex < Help.Count)
						{
							return Help[childChildIndex].GetElement(path);
						}
						break;

					// Documentation items are addressed as content, matching the name SaveTo uses.
					case "documentation":
						if (path.Count == 0) // No more paths
						{
							return Documentation;
						}

						PXWorkWithInstance.ParseChildPath(path[0], out childChildType, out childChildIndex);
						if (childChildType != "content")
						{
							throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childType + "/" + childChildType, GetType()));
						}
						path.RemoveAt(0);
						if (Documentation != null && childChildIndex >= 0 && childChildIndex < Documentation.Count)
						{
							return Documentation[childChildIndex].GetElement(path);
						}
						break;

					// An unknown child type throws rather than returning null, unlike a known
					// child that is absent.
					default:
						throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childType, GetType()));
				} // switch(childType)
				// Reached when a known child is null or an index is out of range.
				return null;
			}
		}

		public override string ToString()
		{
			// Formatted with the current culture; an empty Name gives "Section ()".
			return String.Format(CultureInfo.CurrentCulture, "Section ({0})", Name);
		}

		/// <summary>
		/// Asks GlobalWW for the SectionsElement that holds this section and goes two Parent steps
		/// above it. If that call returns null, the access throws.
		/// </summary>
		public LevelElement Level
		{
			get { 
				SectionsElement mySectionsElement = GlobalWW.SectionParentSections(this);
				return mySectionsElement.Parent.Parent;
			}
		}

		#region UGridElement Members

		/// <summary>
		/// Returns the parent KB object of the owning instance, so it needs the section attached,
		/// like every other member that goes through Instance.
		/// </summary>
		Artech.Genexus.Common.Objects.Transaction UGridElement.Transaction
		{
			get { return Instance.ParentObject; }
		}
		#endregion

		// Constantes para propiedades enumeradas
		// 
		public static class AllowCollapsingValue
		{
			/// <summary>
			/// String constants for the enumerated settings. Their Default value "&lt;default&gt;"
			/// equals the initial value Initialize gives those fields.
			/// </summary>
			public const String Default = "<default>";
			public const String True = "True";
			public const String False = "False";
		}
		public static class AllowPageJumpValue
		{
			public const String Default = "<default>";
			public const String True = "True";
			public const String False = "False";
		}
		public static class AllowPageRowsChangeValue
		{
			public const String Default = "<default>";
			public const String True = "True";
			public const String False = "False";
		}
		public static class AllowSelectionValue
		{
			public const String Default = "<default>";
			public const String True = "True";
			public const String False = "False";
		}
		/// <summary>
		/// Four values for the automatic refresh style, including an explicit None distinct from
		/// Default.
		/// </summary>
		public static class AutomaticRefreshProgrammingStyleValue
		{
			public const String Default = "<default>";
			public const String GeneXus = "GeneXus";
			public const String PXTools = "PXTools";
			public const String None = "None";
		}
		public static class ConvertInGridActionsValue
		{
			public const String Default = "<default>";
			public const String True = "True";
			public const String False = "False";
		}
		/// <summary>
		/// GridScroll uses Enabled and Disabled rather than the True and False of the other scroll
		/// setting.
		/// </summary>
		public static class GridScrollValue
		{
			public const String Default = "<default>";
			public const String Enabled = "Enabled";
			public const String Disabled = "Disabled";
		}
		public static class InternalScrollValue
		{
			public const String Default = "<default>";
			public const String True = "True";
			public const String False = "False";
		}
		public static class PagingProgrammingStyleValue
		{
			public const String Default = "<default>";
			public const String PXTools = "PXTools";
			public const String GeneXus = "GeneXus";
		}
		public static class SaveGridStateValue
		{
			public const String Default = "<default>";
			public const String True = "True";
			public const String False = "False";
		}
		public static class ShowPagingStatusValue
		{
			public const String Default = "<default>";
			public const String True = "True";
			public const String False = "False";
		}
		/// <summary>
		/// The stored text includes spaces, for example "On Action", so comparisons must use these
		/// constants exactly.
		/// </summary>
		public static class ShowRowSelectorValue
		{
			public const String Default = "<default>";
			public const String Allways = "Allways";
			public const String OnAction = "On Action";
			public const String PlatformDefault = "Platform Default";
		}
		/// <summary>
		/// The only value class without a Default; m_Type starts at Grid instead.
		/// </summary>
		public static class TypeValue
		{
			public const String Grid = "Grid";
			public const String Tabular = "Tabular";
			public const String UserDefined = "UserDefined";
		}
		/// <summary>
		/// Values contain spaces and are stored exactly as written here.
		/// </summary>
		public static class UsePagingButtonsValue
		{
			public const String Default = "<default>";
			public const String TemplateElements = "Template Elements";
			public const String EmbeddedInGridControl = "Embedded in Grid Control";
			public const String Never = "Never";
		}

	}
}
