/*
 * Holds the settings and child sections of a "Selection" pattern element and converts them to and
 * from the generic PatternInstanceElement tree. Every scalar setting is a pair of a value and a
 * default flag. Initialize sets both, each public setter clears the flag, LoadFrom reads both from
 * the element's attributes, and SaveTo writes only values whose flag is false. Referenced model
 * objects are kept as a reference plus a cached name, and are resolved through Instance.Model only
 * when first read. Child sections are rebuilt by child name in LoadFrom, written back in SaveTo,
 * deep-copied in Clone and reached segment by segment through GetElement.
 */
namespace SyriVia.Patterns.PXWorkWith
{
    using System;
    using System.Collections.Generic;
    using Artech.Common.Collections;
    using Artech.Common.Properties;
    using Artech.Packages.Patterns;
    using Artech.Packages.Patterns.Objects;
    using Artech.Architecture.Common.Objects;
    using Artech.Architecture.Common.Descriptors;
    using Artech.Genexus.Common.Objects;
    using Artech.Patterns.WorkWithDevices.Objects;

    /// <summary>
    /// Acts as a grid component for UGridElement and UComponentElement consumers, and as a node of
    /// the instance object tree through IPXWorkWithInstanceElement; its Level and Transaction both
    /// come from the parent chain.
    /// </summary>
    public class SelectionElement : UGridElement, UComponentElement, IPXWorkWithInstanceElement
    {
        /// <summary>
        /// Set to "&lt;Unknown&gt;" by Initialize and replaced with the pattern element's Name by
        /// LoadFrom; there is no public setter, so loading is the only way it changes after
        /// construction.
        /// </summary>
        protected string m_ElementName;
        /// <summary>
        /// Does not read m_ElementName: it goes through Instance to the instance's Settings, so it
        /// needs a Parent chain that reaches a PXWorkWithInstance.
        /// </summary>
        public string ObjectName { get { return Instance.Settings.ElementName; } }

        /// <summary>
        /// Reports Grid as the component type every time, regardless of the element's settings.
        /// </summary>
        ComponentType UComponentElement.ComponentType { get { return ComponentType.Grid; } }


        /// <summary>
        /// Exposes the Parameters section as the component's parameters; it stays null until a
        /// "parameters" child is loaded or a section is assigned.
        /// </summary>
        public IPXWorkWithInstanceElement ComponentParameters
        {
            get { return Parameters; }
        }

        public SelectionElement()
        {
            //When creating objects directly, we must initialize properties to provide the same behavior
            //as if we were loading them from pattern elements
            Initialize();
        }

        /// <summary>
        /// Puts every scalar at its starting value and marks it as default, so a SaveTo straight
        /// after Initialize writes no attribute for these settings. LoadFrom calls this first, so
        /// nothing from an earlier load survives a reload. The always-present sections are
        /// recreated as new empty objects, not cleared in place.
        /// </summary>
        public void Initialize()
        {
            // This placeholder remains only until LoadFrom copies the real element name.
            m_ElementName = "<Unknown>";
            m_Caption = "";
            m_IsCaptionDefault = true;
            m_Description = "";
            m_IsDescriptionDefault = true;
            m_IsMain = true;
            m_IsIsMainDefault = true;
            // "<default>" is the same literal as the Default constant in the value classes below;
            // it is stored as a plain string, not resolved into a concrete setting here.
            m_MasterPage = "<default>";
            m_IsMasterPageDefault = true;
            m_Theme = "<default>";
            m_IsThemeDefault = true;
            m_ShowProgramName = "<default>";
            m_IsShowProgramNameDefault = true;
            m_IsGXFlowTask = false;
            m_IsIsGXFlowTaskDefault = true;
            // BackLink starts at the Enabled constant because BackLinkValue has no Default member,
            // unlike the other string settings.
            m_BackLink = "Enabled";
            m_IsBackLinkDefault = true;
            m_BackLinkView = true;
            m_IsBackLinkViewDefault = true;
            m_BackLinkReset = false;
            m_IsBackLinkResetDefault = true;
            m_GridScroll = "<default>";
            m_IsGridScrollDefault = true;
            m_SaveGridState = "<default>";
            m_IsSaveGridStateDefault = true;
            m_AllowSelection = "<default>";
            m_IsAllowSelectionDefault = true;
            m_AllowCollapsing = "<default>";
            m_IsAllowCollapsingDefault = true;
            m_ShowRowSelector = "<default>";
            m_IsShowRowSelectorDefault = true;
            m_NotifyContextChange = false;
            m_IsNotifyContextChangeDefault = true;
            m_ConvertInGridActions = "<default>";
            m_IsConvertInGridActionsDefault = true;
            m_AutomaticRefreshProgrammingStyle = "<default>";
            m_IsAutomaticRefreshProgrammingStyleDefault = true;
            // Each referenced object is cleared in three parts: the loaded object, its reference
            // and its cached name. With all three null, the getters return null without touching
            // the model.
            m_DataSelector = null;
            m_DataSelectorReference = null;
            m_DataSelectorName = null;
            m_IsDataSelectorDefault = true;
            m_DataSelectorParameters = "";
            m_IsDataSelectorParametersDefault = true;
            m_Collection = null;
            m_IsCollectionDefault = true;
            m_ForceGridLoad = false;
            m_IsForceGridLoadDefault = true;
            m_SaveGridInWebSession = false;
            m_IsSaveGridInWebSessionDefault = true;
            // One of the boolean settings that starts as true; because the flag is set, SaveTo
            // still writes nothing for it until it is assigned.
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
            m_AutoRefresh = false;
            m_IsAutoRefreshDefault = true;
            // The interval starts at 10000 even though AutoRefresh starts false; it is flagged as
            // default, so it is not saved unless assigned or loaded as non-default.
            m_AutoRefreshInterval = 10000;
            m_IsAutoRefreshIntervalDefault = true;
            m_TemplateObject = null;
            m_TemplateObjectReference = null;
            m_TemplateObjectName = null;
            m_IsTemplateObjectDefault = true;
            m_TemplateSDObject = null;
            m_TemplateSDObjectReference = null;
            m_TemplateSDObjectName = null;
            m_IsTemplateSDObjectDefault = true;

            // The optional sections start null. SaveTo and Clone skip them while null, and
            // GetElement returns null for paths into them.
            m_Parameters = null;
            m_Modes = null;
            m_Orders = null;
            m_Filter = null;
            m_InsertVariables = null;
            // Layouts is always created here, and its setter refuses null, so SaveTo, Clone and
            // GetElement can use it without first testing for absence.
            m_Layouts = new LayoutsElement();
            m_Layouts.Parent = this;
            // Codes, Confirms, Variables, Help and Documentation are collections created here with
            // no setter, so they are filled only through Add. Their ElementName matches the child
            // names that SaveTo writes and GetElement accepts.
            m_Codes = new CodesElement();
            m_Codes.Parent = this;
            m_Codes.ElementName = "codes";
            // Actions is optional like the other nullable sections and is filled only by its
            // setter or by a loaded "actions" child.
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
        /// Walks one step up through Parent and asks it for the instance, so Parent must already be
        /// set; the lazy object getters, ObjectName and the Transaction property all depend on this
        /// chain.
        /// </summary>
        public PXWorkWithInstance Instance
        {
            get { return ((IPXWorkWithInstanceElement)Parent).Instance; }
        }

        /// <summary>
        /// Left null by the public constructor and set only by code inside the assembly, so a
        /// freshly constructed or cloned element has no parent until it is attached.
        /// </summary>
        private LevelElement m_Parent = null;

        /// <summary>
        /// The parent of this object
        /// </summary>
        public LevelElement Parent
        {
            get { return m_Parent; }
            // Only code in this assembly can attach the element to a level.
            internal set { m_Parent = value; }
        }

        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
        {
            // Gives interface callers the same LevelElement, typed as the generic tree node.
            get { return Parent; }
        }

        /// <summary>
        /// The name of the object within its module
        /// </summary>
        internal string ElementName
        {
            // Returns the name taken from the pattern element; code outside the assembly reaches a
            // name only through ObjectName, which reads instance settings instead.
            get { return m_ElementName; }
        }

        /// <summary>
        /// Each nested value class lists string values that the property of the same name can hold.
        /// The properties store raw strings, so these constants do not restrict what can be
        /// assigned.
        /// </summary>
        public static class AllowCollapsingValue
        {
            public const string Default = "<default>";
            public const string True = "True";
            public const string False = "False";
        }

        public static class AllowPageJumpValue
        {
            public const string Default = "<default>";
            public const string True = "True";
            public const string False = "False";
        }

        public static class AllowPageRowsChangeValue
        {
            public const string Default = "<default>";
            public const string True = "True";
            public const string False = "False";
        }

        public static class AllowSelectionValue
        {
            public const string Default = "<default>";
            public const string True = "True";
            public const string False = "False";
        }

        /// <summary>
        /// This list has four entries, including None, where most of the other value classes have
        /// only Default, True and False.
        /// </summary>
        public static class AutomaticRefreshProgrammingStyleValue
        {
            public const string Default = "<default>";
            public const string GeneXus = "GeneXus";
            public const string PXTools = "PXTools";
            public const string None = "None";
        }

        /// <summary>
        /// With no Default entry here, BackLink always holds a concrete value once Initialize has
        /// run.
        /// </summary>
        public static class BackLinkValue
        {
            public const string Enabled = "Enabled";
            public const string Disabled = "Disabled";
        }

        public static class ConvertInGridActionsValue
        {
            public const string Default = "<default>";
            public const string True = "True";
            public const string False = "False";
        }

        /// <summary>
        /// GridScroll uses Enabled and Disabled rather than True and False, so comparisons must use
        /// these constants and not the boolean-style ones.
        /// </summary>
        public static class GridScrollValue
        {
            public const string Default = "<default>";
            public const string Enabled = "Enabled";
            public const string Disabled = "Disabled";
        }

        public static class PagingProgrammingStyleValue
        {
            public const string Default = "<default>";
            public const string PXTools = "PXTools";
            public const string GeneXus = "GeneXus";
        }

        public static class SaveGridStateValue
        {
            public const string Default = "<default>";
            public const string True = "True";
            public const string False = "False";
        }

        public static class ShowPagingStatusValue
        {
            public const string Default = "<default>";
            public const string True = "True";
            public const string False = "False";
        }

        public static class ShowProgramNameValue
        {
            public const string Default = "<default>";
            public const string True = "True";
            public const string False = "False";
        }

        /// <summary>
        /// These values are stored verbatim, including spaces, for example "On Action" and
        /// "Platform Default", so comparisons must match them exactly.
        /// </summary>
        public static class ShowRowSelectorValue
        {
            public const string Default = "<default>";
            public const string Allways = "Allways";
            public const string OnAction = "On Action";
            public const string PlatformDefault = "Platform Default";
        }

        /// <summary>
        /// Like ShowRowSelectorValue, some entries contain spaces and must be written exactly as
        /// declared.
        /// </summary>
        public static class UsePagingButtonsValue
        {
            public const string Default = "<default>";
            public const string TemplateElements = "Template Elements";
            public const string EmbeddedInGridControl = "Embedded in Grid Control";
            public const string Never = "Never";
        }

        /// <summary>
        /// Each setting below follows the same rule: assigning through the setter clears the
        /// default flag even when the new value equals the old one. For example, after Initialize,
        /// Caption is "" and default; assigning "" again makes it non-default, and SaveTo then
        /// writes caption = "".
        /// </summary>
        private string m_Caption;
        private bool m_IsCaptionDefault;
        public string Caption
        {
            get { return m_Caption; }
            set
            {
                m_Caption = value;
                m_IsCaptionDefault = false;
            }
        }

        private string m_Description;
        private bool m_IsDescriptionDefault;
        /// <summary>
        /// Besides being saved, Description is the text that ToString shows.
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

        private bool m_IsMain;
        private bool m_IsIsMainDefault;
        /// <summary>
        /// The default flag of this setting is m_IsIsMainDefault; it is set false by the setter
        /// like every other flag.
        /// </summary>
        public bool IsMain
        {
            get { return m_IsMain; }
            set
            {
                m_IsMain = value;
                m_IsIsMainDefault = false;
            }
        }

        private string m_MasterPage;
        private bool m_IsMasterPageDefault;
        public string MasterPage
        {
            get { return m_MasterPage; }
            set
            {
                m_MasterPage = value;
                m_IsMasterPageDefault = false;
            }
        }

        private string m_Theme;
        private bool m_IsThemeDefault;
        /// <summary>
        /// A string setting that starts as "&lt;default&gt;"; any assignment, even of
        /// "&lt;default&gt;" itself, marks it as explicitly set.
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

        private string m_ShowProgramName;
        private bool m_IsShowProgramNameDefault;
        public string ShowProgramName
        {
            get { return m_ShowProgramName; }
            set
            {
                m_ShowProgramName = value;
                m_IsShowProgramNameDefault = false;
            }
        }

        private bool m_IsGXFlowTask;
        private bool m_IsIsGXFlowTaskDefault;
        public bool IsGXFlowTask
        {
            get { return m_IsGXFlowTask; }
            set
            {
                m_IsGXFlowTask = value;
                m_IsIsGXFlowTaskDefault = false;
            }
        }

        private string m_BackLink;
        private bool m_IsBackLinkDefault;
        /// <summary>
        /// Holds one of the BackLinkValue strings; the setter accepts any string without checking
        /// it.
        /// </summary>
        public string BackLink
        {
            get { return m_BackLink; }
            set
            {
                m_BackLink = value;
                m_IsBackLinkDefault = false;
            }
        }

        private bool m_BackLinkView;
        private bool m_IsBackLinkViewDefault;
        public bool BackLinkView
        {
            get { return m_BackLinkView; }
            set
            {
                m_BackLinkView = value;
                m_IsBackLinkViewDefault = false;
            }
        }

        private bool m_BackLinkReset;
        private bool m_IsBackLinkResetDefault;
        public bool BackLinkReset
        {
            get { return m_BackLinkReset; }
            set
            {
                m_BackLinkReset = value;
                m_IsBackLinkResetDefault = false;
            }
        }

        private string m_GridScroll;
        private bool m_IsGridScrollDefault;
        public string GridScroll
        {
            get { return m_GridScroll; }
            set
            {
                m_GridScroll = value;
                m_IsGridScrollDefault = false;
            }
        }

        private string m_SaveGridState;
        private bool m_IsSaveGridStateDefault;
        /// <summary>
        /// Stores raw text, normally one of the SaveGridStateValue constants; no validation happens
        /// on assignment.
        /// </summary>
        public string SaveGridState
        {
            get { return m_SaveGridState; }
            set
            {
                m_SaveGridState = value;
                m_IsSaveGridStateDefault = false;
            }
        }

        private string m_AllowSelection;
        private bool m_IsAllowSelectionDefault;
        public string AllowSelection
        {
            get { return m_AllowSelection; }
            set
            {
                m_AllowSelection = value;
                m_IsAllowSelectionDefault = false;
            }
        }

        private string m_AllowCollapsing;
        private bool m_IsAllowCollapsingDefault;
        public string AllowCollapsing
        {
            get { return m_AllowCollapsing; }
            set
            {
                m_AllowCollapsing = value;
                m_IsAllowCollapsingDefault = false;
            }
        }

        private string m_ShowRowSelector;
        private bool m_IsShowRowSelectorDefault;
        /// <summary>
        /// Normally holds one of the ShowRowSelectorValue constants, spaces included.
        /// </summary>
        public string ShowRowSelector
        {
            get { return m_ShowRowSelector; }
            set
            {
                m_ShowRowSelector = value;
                m_IsShowRowSelectorDefault = false;
            }
        }

        private bool m_NotifyContextChange;
        private bool m_IsNotifyContextChangeDefault;
        public bool NotifyContextChange
        {
            get { return m_NotifyContextChange; }
            set
            {
                m_NotifyContextChange = value;
                m_IsNotifyContextChangeDefault = false;
            }
        }

        private string m_ConvertInGridActions;
        private bool m_IsConvertInGridActionsDefault;
        public string ConvertInGridActions
        {
            get { return m_ConvertInGridActions; }
            set
            {
                m_ConvertInGridActions = value;
                m_IsConvertInGridActionsDefault = false;
            }
        }

        private string m_AutomaticRefreshProgrammingStyle;
        private bool m_IsAutomaticRefreshProgrammingStyleDefault;
        /// <summary>
        /// Normally holds one of the four AutomaticRefreshProgrammingStyleValue constants;
        /// assignment does not check the value.
        /// </summary>
        public string AutomaticRefreshProgrammingStyle
        {
            get { return m_AutomaticRefreshProgrammingStyle; }
            set
            {
                m_AutomaticRefreshProgrammingStyle = value;
                m_IsAutomaticRefreshProgrammingStyleDefault = false;
            }
        }

        private DataSelector m_DataSelector = null;
        private KBObjectReference m_DataSelectorReference = null;//This is to avoid parsing KBObjectReferences unless we need them
        private string m_DataSelectorName = null;//This is to avoid loading the object unless we need it.
        /// <summary>
        /// Only this flag decides whether SaveTo writes the data selector reference; the object and
        /// name fields are caches.
        /// </summary>
        private bool m_IsDataSelectorDefault;
        /// <summary>
        /// If the object has not been loaded but a reference exists, the getter resolves it through
        /// Instance.Model and caches it, so the first read needs a parent chain. The explicit cast
        /// throws InvalidCastException if the reference resolves to another type. If resolution
        /// yields null, the field stays null and the next read tries again.
        /// </summary>
        public DataSelector DataSelector
        {
            get
            {
                if (m_DataSelector == null && m_DataSelectorReference != null)
                    m_DataSelector = (DataSelector)m_DataSelectorReference.GetKBObject(Instance.Model);
                return m_DataSelector;
            }
            set
            {
                // The setter keeps the three fields consistent: a non-null value builds a fresh
                // reference and takes its name, while null clears all three, so later reads do not
                // go back to the model.
                m_DataSelector = value;
                m_DataSelectorReference = (value == null) ? null : new KBObjectReference(value);
                m_DataSelectorName = (value == null) ? null : value.Name;
                m_IsDataSelectorDefault = false;
            }
        }

        /// <summary>
        /// Resolves only the name from the reference, without loading the object, and caches it.
        /// After LoadFrom the name is null until first read, because LoadFrom restores only the
        /// reference.
        /// </summary>
        public string DataSelectorName
        {
            get
            {
                if (m_DataSelectorName == null && m_DataSelectorReference != null)
                    m_DataSelectorName = m_DataSelectorReference.GetName(Instance.Model);
                return m_DataSelectorName;
            }
        }

        private string m_DataSelectorParameters;
        private bool m_IsDataSelectorParametersDefault;
        /// <summary>
        /// Stored as a single string; nothing here parses or checks it against the data selector.
        /// </summary>
        public string DataSelectorParameters
        {
            get { return m_DataSelectorParameters; }
            set
            {
                m_DataSelectorParameters = value;
                m_IsDataSelectorParametersDefault = false;
            }
        }

        private string m_Collection;
        private bool m_IsCollectionDefault;
        /// <summary>
        /// Can be null, as Initialize leaves it; a non-default null is still not written by
        /// SaveAttribute.
        /// </summary>
        public string Collection
        {
            get { return m_Collection; }
            set
            {
                m_Collection = value;
                m_IsCollectionDefault = false;
            }
        }

        private bool m_ForceGridLoad;
        private bool m_IsForceGridLoadDefault;
        public bool ForceGridLoad
        {
            get { return m_ForceGridLoad; }
            set
            {
                m_ForceGridLoad = value;
                m_IsForceGridLoadDefault = false;
            }
        }

        private bool m_SaveGridInWebSession;
        private bool m_IsSaveGridInWebSessionDefault;
        public bool SaveGridInWebSession
        {
            get { return m_SaveGridInWebSession; }
            set
            {
                m_SaveGridInWebSession = value;
                m_IsSaveGridInWebSessionDefault = false;
            }
        }

        private bool m_InitializeSelectedVariable;
        private bool m_IsInitializeSelectedVariableDefault;
        public bool InitializeSelectedVariable
        {
            get { return m_InitializeSelectedVariable; }
            set
            {
                m_InitializeSelectedVariable = value;
                m_IsInitializeSelectedVariableDefault = false;
            }
        }

        private bool m_UseTwoPaneDialog;
        private bool m_IsUseTwoPaneDialogDefault;
        public bool UseTwoPaneDialog
        {
            get { return m_UseTwoPaneDialog; }
            set
            {
                m_UseTwoPaneDialog = value;
                m_IsUseTwoPaneDialogDefault = false;
            }
        }

        private string m_UsePagingButtons;
        private bool m_IsUsePagingButtonsDefault;
        /// <summary>
        /// Normally holds one of the UsePagingButtonsValue constants, such as "Embedded in Grid
        /// Control", compared as exact text.
        /// </summary>
        public string UsePagingButtons
        {
            get { return m_UsePagingButtons; }
            set
            {
                m_UsePagingButtons = value;
                m_IsUsePagingButtonsDefault = false;
            }
        }

        private string m_ShowPagingStatus;
        private bool m_IsShowPagingStatusDefault;
        public string ShowPagingStatus
        {
            get { return m_ShowPagingStatus; }
            set
            {
                m_ShowPagingStatus = value;
                m_IsShowPagingStatusDefault = false;
            }
        }

        private string m_AllowPageRowsChange;
        private bool m_IsAllowPageRowsChangeDefault;
        public string AllowPageRowsChange
        {
            get { return m_AllowPageRowsChange; }
            set
            {
                m_AllowPageRowsChange = value;
                m_IsAllowPageRowsChangeDefault = false;
            }
        }

        private string m_AllowPageJump;
        private bool m_IsAllowPageJumpDefault;
        public string AllowPageJump
        {
            get { return m_AllowPageJump; }
            set
            {
                m_AllowPageJump = value;
                m_IsAllowPageJumpDefault = false;
            }
        }

        private string m_PagingProgrammingStyle;
        private bool m_IsPagingProgrammingStyleDefault;
        /// <summary>
        /// Holds one of the PagingProgrammingStyleValue strings; assignment is not validated.
        /// </summary>
        public string PagingProgrammingStyle
        {
            get { return m_PagingProgrammingStyle; }
            set
            {
                m_PagingProgrammingStyle = value;
                m_IsPagingProgrammingStyleDefault = false;
            }
        }

        private bool m_StopAfterLoadPagingRows;
        private bool m_IsStopAfterLoadPagingRowsDefault;
        public bool StopAfterLoadPagingRows
        {
            get { return m_StopAfterLoadPagingRows; }
            set
            {
                m_StopAfterLoadPagingRows = value;
                m_IsStopAfterLoadPagingRowsDefault = false;
            }
        }

        private bool m_AutoRefresh;
        private bool m_IsAutoRefreshDefault;
        public bool AutoRefresh
        {
            get { return m_AutoRefresh; }
            set
            {
                m_AutoRefresh = value;
                m_IsAutoRefreshDefault = false;
            }
        }

        private int m_AutoRefreshInterval;
        private bool m_IsAutoRefreshIntervalDefault;
        /// <summary>
        /// Any int is accepted, including zero or negative values; no range is enforced here.
        /// </summary>
        public int AutoRefreshInterval
        {
            get { return m_AutoRefreshInterval; }
            set
            {
                m_AutoRefreshInterval = value;
                m_IsAutoRefreshIntervalDefault = false;
            }
        }

        private WebPanel m_TemplateObject = null;
        private KBObjectReference m_TemplateObjectReference = null;//This is to avoid parsing KBObjectReferences unless we need them
        private string m_TemplateObjectName = null;//This is to avoid loading the object unless we need it.
        private bool m_IsTemplateObjectDefault;
        /// <summary>
        /// Lazily resolved in the same way as DataSelector, but cast to WebPanel, so a reference to
        /// any other object type throws on first read.
        /// </summary>
        public WebPanel TemplateObject
        {
            get
            {
                if (m_TemplateObject == null && m_TemplateObjectReference != null)
                    m_TemplateObject = (WebPanel)m_TemplateObjectReference.GetKBObject(Instance.Model);
                return m_TemplateObject;
            }
            set
            {
                m_TemplateObject = value;
                m_TemplateObjectReference = (value == null) ? null : new KBObjectReference(value);
                m_TemplateObjectName = (value == null) ? null : value.Name;
                m_IsTemplateObjectDefault = false;
            }
        }

        /// <summary>
        /// Returns the cached name or fills it from the reference through Instance.Model, without
        /// loading the panel itself.
        /// </summary>
        public string TemplateObjectName
        {
            get
            {
                if (m_TemplateObjectName == null && m_TemplateObjectReference != null)
                    m_TemplateObjectName = m_TemplateObjectReference.GetName(Instance.Model);
                return m_TemplateObjectName;
            }
        }

        private SDPanel m_TemplateSDObject = null;
        private KBObjectReference m_TemplateSDObjectReference = null;//This is to avoid parsing KBObjectReferences unless we need them
        private string m_TemplateSDObjectName = null;//This is to avoid loading the object unless we need it.
        private bool m_IsTemplateSDObjectDefault;
        /// <summary>
        /// Same lazy scheme as the other referenced objects, cast to SDPanel; reading it needs the
        /// parent chain when only a reference is held.
        /// </summary>
        public SDPanel TemplateSDObject
        {
            get
            {
                if (m_TemplateSDObject == null && m_TemplateSDObjectReference != null)
                    m_TemplateSDObject = (SDPanel)m_TemplateSDObjectReference.GetKBObject(Instance.Model);
                return m_TemplateSDObject;
            }
            set
            {
                m_TemplateSDObject = value;
                m_TemplateSDObjectReference = (value == null) ? null : new KBObjectReference(value);
                m_TemplateSDObjectName = (value == null) ? null : value.Name;
                m_IsTemplateSDObjectDefault = false;
            }
        }

        /// <summary>
        /// Fills the cached name from the reference on first read; it stays null when no reference
        /// exists.
        /// </summary>
        public string TemplateSDObjectName
        {
            get
            {
                if (m_TemplateSDObjectName == null && m_TemplateSDObjectReference != null)
                    m_TemplateSDObjectName = m_TemplateSDObjectReference.GetName(Instance.Model);
                return m_TemplateSDObjectName;
            }
        }

        private ParametersElement m_Parameters;
        /// <summary>
        /// Assigning a section also makes this element its Parent, which the section in turn uses
        /// when it climbs towards the instance.
        /// </summary>
        public ParametersElement Parameters
        {
            get { return m_Parameters; }
            set
            {
                m_Parameters = value;
                m_Parameters.Parent = this;
            }
        }

        private ModesElement m_Modes;
        /// <summary>
        /// Like Parameters, the setter reparents the assigned section to this element.
        /// </summary>
        public ModesElement Modes
        {
            get { return m_Modes; }
            set
            {
                m_Modes = value;
                m_Modes.Parent = this;
            }
        }

        private OrdersElement m_Orders;
        /// <summary>
        /// The assigned Orders section is attached to this element as its parent.
        /// </summary>
        public OrdersElement Orders
        {
            get { return m_Orders; }
            set
            {
                m_Orders = value;
                m_Orders.Parent = this;
            }
        }

        private FilterElement m_Filter;
        /// <summary>
        /// The assigned Filter section becomes a child of this element through its Parent.
        /// </summary>
        public FilterElement Filter
        {
            get { return m_Filter; }
            set
            {
                m_Filter = value;
                m_Filter.Parent = this;
            }
        }

        private InsertVariablesElement m_InsertVariables;
        /// <summary>
        /// The assigned section is reparented here so it can reach the instance through this
        /// element.
        /// </summary>
        public InsertVariablesElement InsertVariables
        {
            get { return m_InsertVariables; }
            set
            {
                m_InsertVariables = value;
                m_InsertVariables.Parent = this;
            }
        }

        private LayoutsElement m_Layouts;
        /// <summary>
        /// Unlike the optional sections, Layouts refuses null with ArgumentNullException, which
        /// keeps it always present.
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

        private CodesElement m_Codes;
        /// <summary>
        /// Read-only: the collection object is the one Initialize created, so callers change it
        /// only by adding items.
        /// </summary>
        public CodesElement Codes
        {
            get { return m_Codes; }
        }

        private ActionsElement m_Actions;
        /// <summary>
        /// Reparents the assigned Actions section to this element; Initialize leaves the field
        /// null.
        /// </summary>
        public ActionsElement Actions
        {
            get { return m_Actions; }
            set
            {
                m_Actions = value;
                m_Actions.Parent = this;
            }
        }

        private ConfirmsElement m_Confirms;
        public ConfirmsElement Confirms
        {
            get { return m_Confirms; }
        }

        private VariablesElement m_Variables;
        public VariablesElement Variables
        {
            get { return m_Variables; }
        }

        private HelpElement m_Help;
        public HelpElement Help
        {
            get { return m_Help; }
        }

        private DocumentationElement m_Documentation;
        public DocumentationElement Documentation
        {
            get { return m_Documentation; }
        }

        /// <summary>
        /// Creates an empty code entry, appends it to Codes and returns it so the caller can fill
        /// it in.
        /// </summary>
        public CodeElement AddCode()
        {
            CodeElement newObject = new CodeElement();
            m_Codes.Add(newObject);
            return newObject;
        }

        public ConfirmElement AddConfirm()
        {
            // Appends an unnamed confirm; no check is made against names already in the list.
            ConfirmElement newObject = new ConfirmElement();
            m_Confirms.Add(newObject);
            return newObject;
        }

        /// <summary>
        /// No duplicate check is done, so two confirms may share a name, and FindConfirm will then
        /// return the one the collection's Find reaches first.
        /// </summary>
        public ConfirmElement AddConfirm(string name)
        {
            ConfirmElement newObject = new ConfirmElement(name);
            m_Confirms.Add(newObject);
            return newObject;
        }

        /// <summary>
        /// Searches Confirms with a predicate that compares each Name to the argument with ==, so
        /// the match is exact.
        /// </summary>
        public ConfirmElement FindConfirm(string name)
        {
            return Confirms.Find(
                delegate(ConfirmElement confirmElement)
                {
                    return confirmElement.Name == name;
                } );
        }

        /// <summary>
        /// Appends a new variable without a name and returns it for the caller to fill in.
        /// </summary>
        public VariableElement AddVariable()
        {
            VariableElement newObject = new VariableElement();
            m_Variables.Add(newObject);
            return newObject;
        }

        /// <summary>
        /// Adds a named variable without checking for existing names; FindVariable then returns
        /// whichever match the collection's Find yields.
        /// </summary>
        public VariableElement AddVariable(string name)
        {
            VariableElement newObject = new VariableElement(name);
            m_Variables.Add(newObject);
            return newObject;
        }

        /// <summary>
        /// Looks a variable up by comparing Name with == in a predicate passed to the collection's
        /// Find.
        /// </summary>
        public VariableElement FindVariable(string name)
        {
            return Variables.Find(
                delegate(VariableElement variableElement)
                {
                    return variableElement.Name == name;
                } );
        }

        /// <summary>
        /// Appends an empty paragraph to Help; SaveTo will write it under a "paragraph" child.
        /// </summary>
        public HelpParagraphElement AddHelpParagraph()
        {
            HelpParagraphElement newObject = new HelpParagraphElement();
            m_Help.Add(newObject);
            return newObject;
        }

        /// <summary>
        /// Appends an empty content entry to Documentation; SaveTo writes each one under a
        /// "content" child.
        /// </summary>
        public DocumentationContentElement AddDocumentationContent()
        {
            DocumentationContentElement newObject = new DocumentationContentElement();
            m_Documentation.Add(newObject);
            return newObject;
        }

        private string m_InternalPath;
        /// <summary>
        /// In the path object model, element with this path are the ancestors of this object
        /// </summary>
        public string InternalPath
        {
            // Copied from the pattern element by both LoadFrom and SaveTo, so it follows the
            // element's current path after either call.
            get { return m_InternalPath; }
            internal set { m_InternalPath = value; }
        }

        /// <summary>
        /// Rebuilds this object from a pattern element of type "Selection". It resets everything
        /// through Initialize, reads each setting's value and default flag from the attribute of
        /// the same name, and then builds child sections by child name. The sections' own LoadFrom
        /// methods are called here before they are attached.
        /// </summary>
        internal void LoadFrom(PatternInstanceElement element)
        {
            InternalPath = element.InternalPath;
            //Avoid dependence on the workings of the pattern element structure, so that this remains if something changes in the pattern element
            //object model.  Lots of checks may seem a waist, but they're not, because when the instance has an error it wouldn't load, but if no
            //checks are made, it would raise a NullReferenceException, wich may go unnoticed and make it difficult to track the original error.
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            // Only elements typed "Selection" are accepted; any other type raises
            // PatternInstanceException naming this class.
            if (element.Type != "Selection")
            {
                throw new PatternInstanceException( string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "Selection" ) );
            }

            //Clear everything
            Initialize();

            // The element's name becomes the internal ElementName, which has no other setter.
            m_ElementName = element.Name;
            // Each value is read even when its attribute is still default, so the value field gets
            // the element's value while the flag records whether it was set; SaveTo later skips
            // flagged values.
            m_Caption = element.Attributes.GetPropertyValue<string>("caption");
            m_IsCaptionDefault = element.Attributes.IsPropertyDefault("caption");
            m_Description = element.Attributes.GetPropertyValue<string>("description");
            m_IsDescriptionDefault = element.Attributes.IsPropertyDefault("description");
            // Boolean settings are read as bool through the generic accessor; the attribute name
            // must match the one SaveTo writes, or a round trip loses the value.
            m_IsMain = element.Attributes.GetPropertyValue<bool>("isMain");
            m_IsIsMainDefault = element.Attributes.IsPropertyDefault("isMain");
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
            m_GridScroll = element.Attributes.GetPropertyValue<string>("gridScroll");
            m_IsGridScrollDefault = element.Attributes.IsPropertyDefault("gridScroll");
            m_SaveGridState = element.Attributes.GetPropertyValue<string>("saveGridState");
            m_IsSaveGridStateDefault = element.Attributes.IsPropertyDefault("saveGridState");
            m_AllowSelection = element.Attributes.GetPropertyValue<string>("allowSelection");
            m_IsAllowSelectionDefault = element.Attributes.IsPropertyDefault("allowSelection");
            m_AllowCollapsing = element.Attributes.GetPropertyValue<string>("allowCollapsing");
            m_IsAllowCollapsingDefault = element.Attributes.IsPropertyDefault("allowCollapsing");
            m_ShowRowSelector = element.Attributes.GetPropertyValue<string>("showRowSelector");
            m_IsShowRowSelectorDefault = element.Attributes.IsPropertyDefault("showRowSelector");
            m_NotifyContextChange = element.Attributes.GetPropertyValue<bool>("notifyContextChange");
            m_IsNotifyContextChangeDefault = element.Attributes.IsPropertyDefault("notifyContextChange");
            m_ConvertInGridActions = element.Attributes.GetPropertyValue<string>("convertInGridActions");
            m_IsConvertInGridActionsDefault = element.Attributes.IsPropertyDefault("convertInGridActions");
            m_AutomaticRefreshProgrammingStyle = element.Attributes.GetPropertyValue<string>("automaticRefreshProgrammingStyle");
            m_IsAutomaticRefreshProgrammingStyleDefault = element.Attributes.IsPropertyDefault("automaticRefreshProgrammingStyle");
            // Only the reference is restored; the object and name caches stay null from Initialize
            // and are resolved on first access. The flag is read from the "dataSelector" attribute
            // while the value comes from "dataSelectorReference".
            m_DataSelectorReference = element.Attributes.GetPropertyValue<KBObjectReference>("dataSelectorReference");
            m_IsDataSelectorDefault = element.Attributes.IsPropertyDefault("dataSelector");
            m_DataSelectorParameters = element.Attributes.GetPropertyValue<string>("dataSelectorParameters");
            m_IsDataSelectorParametersDefault = element.Attributes.IsPropertyDefault("dataSelectorParameters");
            m_Collection = element.Attributes.GetPropertyValue<string>("collection");
            m_IsCollectionDefault = element.Attributes.IsPropertyDefault("collection");
            m_ForceGridLoad = element.Attributes.GetPropertyValue<bool>("forceGridLoad");
            m_IsForceGridLoadDefault = element.Attributes.IsPropertyDefault("forceGridLoad");
            m_SaveGridInWebSession = element.Attributes.GetPropertyValue<bool>("saveGridInWebSession");
            m_IsSaveGridInWebSessionDefault = element.Attributes.IsPropertyDefault("saveGridInWebSession");
            m_InitializeSelectedVariable = element.Attributes.GetPropertyValue<bool>("initializeSelectedVariable");
            m_IsInitializeSelectedVariableDefault = element.Attributes.IsPropertyDefault("initializeSelectedVariable");
            m_UseTwoPaneDialog = element.Attributes.GetPropertyValue<bool>("useTwoPaneDialog");
            m_IsUseTwoPaneDialogDefault = element.Attributes.IsPropertyDefault("useTwoPaneDialog");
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
            m_AutoRefresh = element.Attributes.GetPropertyValue<bool>("autoRefresh");
            m_IsAutoRefreshDefault = element.Attributes.IsPropertyDefault("autoRefresh");
            // Read as int, so the interval loaded here is whatever the element holds; no range
            // check follows.
            m_AutoRefreshInterval = element.Attributes.GetPropertyValue<int>("autoRefreshInterval");
            m_IsAutoRefreshIntervalDefault = element.Attributes.IsPropertyDefault("autoRefreshInterval");
            // Like the data selector, only the reference is loaded, and the flag comes from
            // "templateObject" rather than from the reference attribute.
            m_TemplateObjectReference = element.Attributes.GetPropertyValue<KBObjectReference>("templateObjectReference");
            m_IsTemplateObjectDefault = element.Attributes.IsPropertyDefault("templateObject");
            m_TemplateSDObjectReference = element.Attributes.GetPropertyValue<KBObjectReference>("templateSDObjectReference");
            m_IsTemplateSDObjectDefault = element.Attributes.IsPropertyDefault("templateSDObject");

            // Children are matched by exact Name, and names with no case are skipped. A single
            // section is built, loaded and then assigned through its setter so it gets this
            // element as Parent; if the same name appears twice, the later one replaces the
            // earlier.
            foreach (PatternInstanceElement e in element.Children)
            {
                switch (e.Name)
                {
                    case "parameters":
                        ParametersElement parametersObject = new ParametersElement();
                        parametersObject.LoadFrom(e);
                        Parameters = parametersObject;
                        break;
                    case "modes":
                        ModesElement modesObject = new ModesElement();
                        modesObject.LoadFrom(e);
                        Modes = modesObject;
                        break;
                    case "orders":
                        OrdersElement ordersObject = new OrdersElement();
                        ordersObject.LoadFrom(e);
                        Orders = ordersObject;
                        break;
                    case "filter":
                        FilterElement filterObject = new FilterElement();
                        filterObject.LoadFrom(e);
                        Filter = filterObject;
                        break;
                    case "insertVariables":
                        InsertVariablesElement insertVariablesObject = new InsertVariablesElement();
                        insertVariablesObject.LoadFrom(e);
                        InsertVariables = insertVariablesObject;
                        break;
                    // The Layouts setter is used here, so the layouts built by Initialize are
                    // replaced by the loaded ones.
                    case "layouts":
                        LayoutsElement layoutsObject = new LayoutsElement();
                        layoutsObject.LoadFrom(e);
                        Layouts = layoutsObject;
                        break;
                    // Every child under "codes" becomes a CodeElement whatever its own name, and
                    // is appended to the Codes collection that Initialize has just recreated.
                    case "codes":
                        foreach (PatternInstanceElement f in e.Children)
                        {
                            CodeElement children = new CodeElement();
                            children.LoadFrom(f);
                            Codes.Add(children);
                        }
                        break;
                    case "actions":
                        ActionsElement actionsObject = new ActionsElement();
                        actionsObject.LoadFrom(e);
                        Actions = actionsObject;
                        break;
                    // Each child of "confirms" is loaded as a ConfirmElement and appended in
                    // document order, so indexes in GetElement follow this order.
                    case "confirms":
                        foreach (PatternInstanceElement f in e.Children)
                        {
                            ConfirmElement children = new ConfirmElement();
                            children.LoadFrom(f);
                            Confirms.Add(children);
                        }
                        break;
                    // Variables are appended in the order their children appear, which is the
                    // index order GetElement uses.
                    case "variables":
                        foreach (PatternInstanceElement f in e.Children)
                        {
                            VariableElement children = new VariableElement();
                            children.LoadFrom(f);
                            Variables.Add(children);
                        }
                        break;
                    // Each help child is loaded as a paragraph and appended to the freshly
                    // recreated Help collection.
                    case "help":
                        foreach (PatternInstanceElement f in e.Children)
                        {
                            HelpParagraphElement children = new HelpParagraphElement();
                            children.LoadFrom(f);
                            Help.Add(children);
                        }
                        break;
                    // Documentation children are loaded in order and appended, matching the order
                    // SaveTo writes them back.
                    case "documentation":
                        foreach (PatternInstanceElement f in e.Children)
                        {
                            DocumentationContentElement children = new DocumentationContentElement();
                            children.LoadFrom(f);
                            Documentation.Add(children);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Writes this object into a "Selection" pattern element. It clears the element, suppresses
        /// default restoring while writing, writes non-default attributes and then child sections
        /// in a fixed order, copies the element's InternalPath back and finally lifts the
        /// suppression.
        /// </summary>
        internal void SaveTo(PatternInstanceElement element)
        {
            //Avoid dependence on the workings of the pattern element structure, so that this remains if something changes in the pattern element
            //object model.  Lots of checks may seem a waist, but they're not, because when the instance has an error it wouldn't save, but if no
            //checks are made, it would raise a NullReferenceException, wich may go unnoticed and make it difficult to track the original error.
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            // Saving to an element of another type throws PatternInstanceException, in the same
            // way as loading does.
            if (element.Type != "Selection")
            {
                throw new PatternInstanceException( string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "Selection" ) );
            }
            //This clears the element.
            element.Initialize();
            //To save time, cancel all calls to RestorePropertiesDefaults that this will fire.  Changes to the attributes won't be reflected
            //untill the element receives a global RestoreDefault
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

            // SaveAttribute writes only non-default, non-null values. For example, after
            // Initialize, Caption is "" and default, so no caption attribute is written; after
            // Caption = "" it is written as "".
            SaveAttribute(element, "caption", m_Caption, m_IsCaptionDefault);
            SaveAttribute(element, "description", m_Description, m_IsDescriptionDefault);
            SaveAttribute(element, "isMain", m_IsMain, m_IsIsMainDefault);
            SaveAttribute(element, "masterPage", m_MasterPage, m_IsMasterPageDefault);
            SaveAttribute(element, "theme", m_Theme, m_IsThemeDefault);
            SaveAttribute(element, "showProgramName", m_ShowProgramName, m_IsShowProgramNameDefault);
            SaveAttribute(element, "isGXFlowTask", m_IsGXFlowTask, m_IsIsGXFlowTaskDefault);
            SaveAttribute(element, "backLink", m_BackLink, m_IsBackLinkDefault);
            SaveAttribute(element, "backLinkView", m_BackLinkView, m_IsBackLinkViewDefault);
            SaveAttribute(element, "backLinkReset", m_BackLinkReset, m_IsBackLinkResetDefault);
            SaveAttribute(element, "gridScroll", m_GridScroll, m_IsGridScrollDefault);
            SaveAttribute(element, "saveGridState", m_SaveGridState, m_IsSaveGridStateDefault);
            SaveAttribute(element, "allowSelection", m_AllowSelection, m_IsAllowSelectionDefault);
            SaveAttribute(element, "allowCollapsing", m_AllowCollapsing, m_IsAllowCollapsingDefault);
            SaveAttribute(element, "showRowSelector", m_ShowRowSelector, m_IsShowRowSelectorDefault);
            SaveAttribute(element, "notifyContextChange", m_NotifyContextChange, m_IsNotifyContextChangeDefault);
            SaveAttribute(element, "convertInGridActions", m_ConvertInGridActions, m_IsConvertInGridActionsDefault);
            SaveAttribute(element, "automaticRefreshProgrammingStyle", m_AutomaticRefreshProgrammingStyle, m_IsAutomaticRefreshProgrammingStyleDefault);
            // The reference is saved rather than the object; when DataSelector was assigned
            // through its setter, that setter already built the reference.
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
            SaveAttribute(element, "autoRefresh", m_AutoRefresh, m_IsAutoRefreshDefault);
            SaveAttribute(element, "autoRefreshInterval", m_AutoRefreshInterval, m_IsAutoRefreshIntervalDefault);
            // Only references are saved for the template objects as well, under the same attribute
            // names LoadFrom reads the values from.
            SaveAttribute(element, "templateObjectReference", m_TemplateObjectReference, m_IsTemplateObjectDefault);
            SaveAttribute(element, "templateSDObjectReference", m_TemplateSDObjectReference, m_IsTemplateSDObjectDefault);

            // Each optional section is written only when present, into a newly added child whose
            // name matches the case label LoadFrom uses, so it can be reloaded.
            if (m_Parameters != null)
            {
                PatternInstanceElement childElement;

                childElement = element.Children.AddNewElement("parameters");
                m_Parameters.SaveTo(childElement);
            }
            if (m_Modes != null)
            {
                PatternInstanceElement childElement;

                childElement = element.Children.AddNewElement("modes");
                m_Modes.SaveTo(childElement);
            }
            if (m_Orders != null)
            {
                PatternInstanceElement childElement;

                childElement = element.Children.AddNewElement("orders");
                m_Orders.SaveTo(childElement);
            }
            if (m_Filter != null)
            {
                PatternInstanceElement childElement;

                childElement = element.Children.AddNewElement("filter");
                m_Filter.SaveTo(childElement);
            }
            if (m_InsertVariables != null)
            {
                PatternInstanceElement childElement;

                childElement = element.Children.AddNewElement("insertVariables");
                m_InsertVariables.SaveTo(childElement);
            }
            // Layouts is written into the child found under "layouts" through the indexer, not
            // into a newly added child like the other sections.
            if (m_Layouts != null)
            {
                PatternInstanceElement childElement;

                childElement = element.Children["layouts"];
                m_Layouts.SaveTo(childElement);
            }
            // The "codes" container is added only when there is at least one code, so an empty
            // collection leaves no child; each code then gets its own "code" child under that
            // container.
            if (m_Codes != null)
            {
                PatternInstanceElement childElement;

                if (m_Codes.Count > 0)
                    element.Children.AddNewElement("codes");
                foreach (CodeElement children in Codes)
                {
                    childElement = element.Children["codes"].Children.AddNewElement("code");
                    children.SaveTo(childElement);
                }
            }
            // Actions is written only when the optional section has been set or loaded.
            if (m_Actions != null)
            {
                PatternInstanceElement childElement;

                childElement = element.Children.AddNewElement("actions");
                m_Actions.SaveTo(childElement);
            }
            // Same scheme as codes: the container appears only when the list is non-empty, and
            // each confirm is written to a new "confirm" child, in list order.
            if (m_Confirms != null)
            {
                PatternInstanceElement childElement;

                if (m_Confirms.Count > 0)
                    element.Children.AddNewElement("confirms");
                foreach (ConfirmElement children in Confirms)
                {
                    childElement = element.Children["confirms"].Children.AddNewElement("confirm");
                    children.SaveTo(childElement);
                }
            }
            // Each variable goes under a new "variable" child of a "variables" container that
            // exists only when the list has items.
            if (m_Variables != null)
            {
                PatternInstanceElement childElement;

                if (m_Variables.Count > 0)
                    element.Children.AddNewElement("variables");
                foreach (VariableElement children in Variables)
                {
                    childElement = element.Children["variables"].Children.AddNewElement("variable");
                    children.SaveTo(childElement);
                }
            }
            // Help paragraphs are written as "paragraph" children, the name GetElement expects
            // under "help".
            if (m_Help != null)
            {
                PatternInstanceElement childElement;

                if (m_Help.Count > 0)
                    element.Children.AddNewElement("help");
                foreach (HelpParagraphElement children in Help)
                {
                    childElement = element.Children["help"].Children.AddNewElement("paragraph");
                    children.SaveTo(childElement);
                }
            }
            // Documentation entries are written as "content" children, matching the name
            // GetElement checks for.
            if (m_Documentation != null)
            {
                PatternInstanceElement childElement;

                if (m_Documentation.Count > 0)
                    element.Children.AddNewElement("documentation");
                foreach (DocumentationContentElement children in Documentation)
                {
                    childElement = element.Children["documentation"].Children.AddNewElement("content");
                    children.SaveTo(childElement);
                }
            }

            //This is to avoid having this element being deserialized as a new element, every time we have some operation on it's child elements.  The
            //element may have been loaded in one way, and a property change may trigger a serialization, wich in turn would make this element have
            //a different path object, wich would make our object data go out of sync with the element.
            InternalPath = element.InternalPath;

            // The serializing flag is reset only after every attribute and child has been written,
            // so default restoring is suppressed for the whole write.
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        /// <summary>
        /// A helping method to remove duplicating code on saving object elements.
        /// </summary>
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            // Both tests must pass to write. A non-default null, such as Collection set to null
            // through its setter, writes nothing and leaves the attribute as element.Initialize
            // left it.
            if (!isAttDefault && attValue != null)
                element.Attributes[attName] = attValue;
        }

        /// <summary>
        /// A deep clone operation
        /// </summary>
        public SelectionElement Clone()
        {
            // Builds the copy through the public constructor, so Initialize runs first, and then
            // copies every scalar through the public setters. As a result, each copied setting is
            // non-default in the copy even if it was default in the source; a default Caption of
            // "" becomes an explicit "" that the copy's SaveTo will write. Parent, ElementName and
            // InternalPath are not copied.
            SelectionElement newObject;
            newObject = new SelectionElement();
            newObject.Caption = this.Caption;
            newObject.Description = this.Description;
            newObject.IsMain = this.IsMain;
            newObject.MasterPage = this.MasterPage;
            newObject.Theme = this.Theme;
            newObject.ShowProgramName = this.ShowProgramName;
            newObject.IsGXFlowTask = this.IsGXFlowTask;
            newObject.BackLink = this.BackLink;
            newObject.BackLinkView = this.BackLinkView;
            newObject.BackLinkReset = this.BackLinkReset;
            newObject.GridScroll = this.GridScroll;
            newObject.SaveGridState = this.SaveGridState;
            newObject.AllowSelection = this.AllowSelection;
            newObject.AllowCollapsing = this.AllowCollapsing;
            newObject.ShowRowSelector = this.ShowRowSelector;
            newObject.NotifyContextChange = this.NotifyContextChange;
            newObject.ConvertInGridActions = this.ConvertInGridActions;
            newObject.AutomaticRefreshProgrammingStyle = this.AutomaticRefreshProgrammingStyle;
            // Reading DataSelector here resolves it through Instance.Model when only a reference
            // is held, so cloning loads the object and needs this element's parent chain; the copy
            // then builds its own reference from the object.
            newObject.DataSelector = this.DataSelector;
            newObject.DataSelectorParameters = this.DataSelectorParameters;
            newObject.Collection = this.Collection;
            newObject.ForceGridLoad = this.ForceGridLoad;
            newObject.SaveGridInWebSession = this.SaveGridInWebSession;
            newObject.InitializeSelectedVariable = this.InitializeSelectedVariable;
            newObject.UseTwoPaneDialog = this.UseTwoPaneDialog;
            newObject.UsePagingButtons = this.UsePagingButtons;
            newObject.ShowPagingStatus = this.ShowPagingStatus;
            newObject.AllowPageRowsChange = this.AllowPageRowsChange;
            newObject.AllowPageJump = this.AllowPageJump;
            newObject.PagingProgrammingStyle = this.PagingProgrammingStyle;
            newObject.StopAfterLoadPagingRows = this.StopAfterLoadPagingRows;
            newObject.AutoRefresh = this.AutoRefresh;
            newObject.AutoRefreshInterval = this.AutoRefreshInterval;
            // The template objects are resolved through the getters in the same way, so a clone
            // holds loaded objects rather than only references.
            newObject.TemplateObject = this.TemplateObject;
            newObject.TemplateSDObject = this.TemplateSDObject;
            // Optional sections are deep-cloned only when present; the copy's setters reparent
            // each cloned section to the copy.
            if (m_Parameters != null)
            {
                newObject.Parameters = this.Parameters.Clone();
            }
            if (m_Modes != null)
            {
                newObject.Modes = this.Modes.Clone();
            }
            if (m_Orders != null)
            {
                newObject.Orders = this.Orders.Clone();
            }
            if (m_Filter != null)
            {
                newObject.Filter = this.Filter.Clone();
            }
            if (m_InsertVariables != null)
            {
                newObject.InsertVariables = this.InsertVariables.Clone();
            }
            // Layouts is cloned without a null test, since Initialize creates it and its setter
            // rejects null.
            newObject.Layouts = this.Layouts.Clone();
            // Items are cloned one by one into the copy's own collections, which Initialize
            // created empty, so no item is shared between source and copy.
            foreach (CodeElement prop in this.Codes)
            {
                newObject.Codes.Add(prop.Clone());
            }
            if (m_Actions != null)
            {
                newObject.Actions = this.Actions.Clone();
            }
            foreach (ConfirmElement prop in this.Confirms)
            {
                newObject.Confirms.Add(prop.Clone());
            }
            foreach (VariableElement prop in this.Variables)
            {
                newObject.Variables.Add(prop.Clone());
            }
            foreach (HelpParagraphElement prop in this.Help)
            {
                newObject.Help.Add(prop.Clone());
            }
            foreach (DocumentationContentElement prop in this.Documentation)
            {
                newObject.Documentation.Add(prop.Clone());
            }

            return newObject;
        }

        /// <summary>
        /// Clone the object as an IPXWorkWithInstanceElement
        /// </summary>
        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
        {
            // The interface version returns the same typed deep clone.
            return Clone();
        }

        /// <summary>
        /// Using the path of a sub-object, this method returns the reference to the object in the object model
        /// </summary>
        internal object GetElement(List<string> path)
        {
            //This means that this object is the target of the path
            if (path.Count == 0)
                return this;

            //Get the reference to the next object in the path
            string childClass; int childIndex;
            // The first segment is split into a class name and an index; it is then removed from
            // the caller's list, so the list shrinks as the search descends.
            PXWorkWithInstance.ParseChildPath(path[0], out childClass, out childIndex);
            //Go to the next sub-object
            path.RemoveAt(0);

            switch (childClass)
            {
                // For single sections the index is not used; the rest of the path goes to the
                // section, and a missing optional section gives null.
                case "parameters":
                    if (m_Parameters != null)
                        return m_Parameters.GetElement(path);
                    break;
                case "modes":
                    if (m_Modes != null)
                        return m_Modes.GetElement(path);
                    break;
                case "orders":
                    if (m_Orders != null)
                        return m_Orders.GetElement(path);
                    break;
                case "filter":
                    if (m_Filter != null)
                        return m_Filter.GetElement(path);
                    break;
                case "insertVariables":
                    if (m_InsertVariables != null)
                        return m_InsertVariables.GetElement(path);
                    break;
                case "layouts":
                    if (m_Layouts != null)
                        return m_Layouts.GetElement(path);
                    break;
                // A path that stops at "codes" returns the collection itself. Otherwise the next
                // segment must be named "code", and its index picks the item, which resolves the
                // rest of the path. For example, segments for "codes" then "code" with index 1
                // return Codes[1].GetElement of the remaining segments.
                case "codes":
                    if (path.Count == 0)
                        return m_Codes;
                    string nextChild1; int nextChildIndex1;
                    PXWorkWithInstance.ParseChildPath(path[0], out nextChild1, out nextChildIndex1);
                    // A second segment with any name other than "code" raises
                    // PatternInstanceException naming both segments.
                    if (nextChild1 != "code")
                        throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childClass + "/" + nextChild1, this.GetType()));
                    path.RemoveAt(0);
                    // An index outside 0 to Count - 1 falls through to break, so the method
                    // returns null instead of throwing.
                    if (m_Codes != null && nextChildIndex1 >= 0 && nextChildIndex1 < m_Codes.Count)
                        return m_Codes[nextChildIndex1].GetElement(path);
                    break;
                case "actions":
                    if (m_Actions != null)
                        return m_Actions.GetElement(path);
                    break;
                case "confirms":
                    // Same two-level scheme as codes, with "confirm" as the required item name.
                    if (path.Count == 0)
                        return m_Confirms;
                    string nextChild2; int nextChildIndex2;
                    PXWorkWithInstance.ParseChildPath(path[0], out nextChild2, out nextChildIndex2);
                    if (nextChild2 != "confirm")
                        throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childClass + "/" + nextChild2, this.GetType()));
                    path.RemoveAt(0);
                    if (m_Confirms != null && nextChildIndex2 >= 0 && nextChildIndex2 < m_Confirms.Count)
                        return m_Confirms[nextChildIndex2].GetElement(path);
                    break;
                case "variables":
                    // Same two-level scheme, requiring "variable" for items in Variables.
                    if (path.Count == 0)
                        return m_Variables;
                    string nextChild3; int nextChildIndex3;
                    PXWorkWithInstance.ParseChildPath(path[0], out nextChild3, out nextChildIndex3);
                    if (nextChild3 != "variable")
                        throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childClass + "/" + nextChild3, this.GetType()));
                    path.RemoveAt(0);
                    if (m_Variables != null && nextChildIndex3 >= 0 && nextChildIndex3 < m_Variables.Count)
                        return m_Variables[nextChildIndex3].GetElement(path);
                    break;
                case "help":
                    // Same scheme for Help, where each item segment must be named "paragraph".
                    if (path.Count == 0)
                        return m_Help;
                    string nextChild4; int nextChildIndex4;
                    PXWorkWithInstance.ParseChildPath(path[0], out nextChild4, out nextChildIndex4);
                    if (nextChild4 != "paragraph")
                        throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childClass + "/" + nextChild4, this.GetType()));
                    path.RemoveAt(0);
                    if (m_Help != null && nextChildIndex4 >= 0 && nextChildIndex4 < m_Help.Count)
                        return m_Help[nextChildIndex4].GetElement(path);
                    break;
                case "documentation":
                    // Same scheme for Documentation, where each item segment must be named
                    // "content".
                    if (path.Count == 0)
                        return m_Documentation;
                    string nextChild5; int nextChildIndex5;
                    PXWorkWithInstance.ParseChildPath(path[0], out nextChild5, out nextChildIndex5);
                    if (nextChild5 != "content")
                        throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childClass + "/" + nextChild5, this.GetType()));
                    path.RemoveAt(0);
                    if (m_Documentation != null && nextChildIndex5 >= 0 && nextChildIndex5 < m_Documentation.Count)
                        return m_Documentation[nextChildIndex5].GetElement(path);
                    break;
                default:
                    // A class name that no case lists is an error and throws, while valid names
                    // that lead to a missing section or index return null.
                    throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childClass, this.GetType()));
            }
            // Reached only when a known branch found nothing at the requested position.
            return null;
        }

        /// <summary>
        /// A simple ToString implementation usefull for debugging.
        /// </summary>
        public override string ToString()
        {
            // Formats with the current culture; a Description of "" gives "Selection ()".
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "Selection ({0})", Description);
        }

        /// <summary>
        /// Gets the UGridElement.Level.
        /// </summary>
        public LevelElement Level
        {
            // The level is the same object as Parent, so it is null until the element is attached.
            get { return Parent; }
        }

        /// <summary>
        /// Gets the UGridElement.Transaction.
        /// </summary>
        Transaction UGridElement.Transaction
        {
            // Resolved through Instance, so it needs the parent chain; the grid's transaction is
            // the instance's ParentObject.
            get { return Instance.ParentObject; }
        }
    }
}
