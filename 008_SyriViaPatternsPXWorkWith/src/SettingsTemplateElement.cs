/*
 * Holds one set of pattern options, each stored as a value plus a flag that records whether the
 * value is still the default. Initialize sets every option to its built-in value and marks it
 * default, and each public setter clears that option's flag. LoadFrom fills values and flags from
 * a PatternInstanceElement of type "Template". SaveTo writes back only the options that are not
 * default and not null, inside a silently set serializing marker. Clone copies values through the
 * setters, and GetElement ends path lookups here, because this element has no children.
 */
using System;
using System.Collections.Generic;

using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Properties;

namespace SyriVia.Patterns.PXWorkWith
{
    /// <summary>
    /// Each option below is a pair of a value field and an m_Is...Default flag. The flag decides
    /// whether SaveTo writes the value, so a change that bypasses the public setter must keep the
    /// pair consistent by hand.
    /// </summary>
    public class SettingsTemplateElement : IPXWorkWithSettingsElement
    {
        //----------------------------------------------------------------------
        #region Constructor, Initializer
        //----------------------------------------------------------------------
        public SettingsTemplateElement()
        {
            // The constructor goes through Initialize so that a new object and one reset before
            // loading start from the same defaults.
            this.Initialize();
        }
        /// <summary>
        /// Resets every option and its default flag, and the element name. It leaves m_Parent and
        /// m_InternalPath as they are. Because it is public, calling it discards any changes made
        /// through the setters. A SaveTo right after it writes no option attributes, since every
        /// flag is then true.
        /// </summary>
        public void Initialize()
        {
            // This placeholder stays until LoadFrom copies element.Name. Clone does not copy the
            // name, so a cloned object keeps this text.
            this.m_ElementName = "<Unknown>";

            // Each default here comes from the matching nested value class. Setting the flag to
            // true as well means SaveTo skips the value until a setter or LoadFrom changes the
            // flag.
            this.m_InsertModeAt = InsertModeAtValue.Begin;
            this.m_IsInsertModeAtDefault = true;
            this.m_AutoLinkAttributes = false;
            this.m_IsAutoLinkAttributesDefault = true;
            this.m_UpdateTransaction = UpdateTransactionValue.CreateDefault;
            this.m_IsUpdateTransactionDefault = true;
            this.m_UpdateTransactionHelp = UpdateTransactionHelpValue.OnlyIfRedefined;
            this.m_IsUpdateTransactionHelpDefault = true;
            this.m_SelectionIsMain = false;
            this.m_IsSelectionIsMainDefault = true;
            this.m_TabsForParallelTransactions = false;
            this.m_IsTabsForParallelTransactionsDefault = true;
            this.m_AfterInsert = AfterInsertValue.GoToView;
            this.m_IsAfterInsertDefault = true;
            this.m_AfterUpdate = AfterUpdateValue.GoToView;
            this.m_IsAfterUpdateDefault = true;
            this.m_AfterDelete = AfterDeleteValue.GoToSelection;
            this.m_IsAfterDeleteDefault = true;
            // The chart defaults are 400 wide and 500 high. These are plain ints, and neither
            // setter checks their range.
            this.m_ChartWidth = 400;
            this.m_IsChartWidthDefault = true;
            this.m_ChartHeight = 500;
            this.m_IsChartHeightDefault = true;
            // GenerateInstanceReference and CommentParmRule are the only boolean options whose
            // default is true. Every other boolean starts false.
            this.m_GenerateInstanceReference = true;
            this.m_IsGenerateInstanceReferenceDefault = true;
            this.m_CommentParmRule = true;
            this.m_IsCommentParmRuleDefault = true;
            this.m_ModesTarget = ModesTargetValue.Self;
            this.m_IsModesTargetDefault = true;
            this.m_ModesDisplayBehaviour = ModesDisplayBehaviourValue.GoToTransactionWithDisplayMode;
            this.m_IsModesDisplayBehaviourDefault = true;
            // Both debug display options start off and marked default, so a freshly initialized
            // object writes neither of them on save.
            this.m_ShowSDInstanceForDebug = false;
            this.m_IsShowSDInstanceForDebugDefault = true;
            this.m_ShowPXFlowControllerInstanceForDebug = false;
            this.m_IsShowPXFlowControllerInstanceForDebugDefault = true;
        }
        #endregion
        //----------------------------------------------------------------------
        #region Propiedades de navegación
        //----------------------------------------------------------------------
        private PXWorkWithSettings m_Parent;
        /// <summary>
        /// Objeto de 'Settings' padre.
        /// </summary>
        public PXWorkWithSettings Settings
        {
            // Reads Settings through the parent's interface view. Parent must be assigned through
            // the internal setter first, or the member access on a null reference throws
            // NullReferenceException.
            get { return ((IPXWorkWithSettingsElement)this.Parent).Settings; }
        }
        /// <summary>
        /// Obtiene o establece el padre.
        /// </summary>
        public PXWorkWithSettings Parent
        {
            // Holds the owning settings object. Only code in this assembly can assign it, and it
            // stays null until that happens.
            get { return this.m_Parent; }
            internal set { this.m_Parent = value; }
        }
        /// <summary>
        /// This explicit interface member returns the same parent, typed as
        /// IPXWorkWithSettingsElement for callers that work against the interface.
        /// </summary>
        IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Parent
        {
            get { return this.Parent; }
        }
        /// <summary>
        /// Obtiene el nombre del elemento.
        /// </summary>
        internal string ElementName
        {
            // The name is read-only from outside. It changes only in Initialize, which sets the
            // placeholder, and in LoadFrom, which copies element.Name.
            get { return this.m_ElementName; }
        }
        #endregion
        //----------------------------------------------------------------------
        #region Propiedades
        //----------------------------------------------------------------------
        protected string m_ElementName;

        #region Attributes: InsertModeAt
        /// <summary>
        /// The string value of the option, normally one of the InsertModeAtValue constants. It
        /// starts as Begin.
        /// </summary>
        private string m_InsertModeAt;
        /// <summary>
        /// The flag is true while the value came from Initialize or was loaded as a default. Any
        /// setter call turns it false.
        /// </summary>
        private bool m_IsInsertModeAtDefault;
        /// <summary>
        /// Obtiene o establece la ubicación donde se crean las instancias por defecto en el WorkWith y View.
        /// </summary>
        public string InsertModeAt
        {
            get { return this.m_InsertModeAt; }
            // The setter clears the default flag even when the new value equals the default. For
            // example, assigning "begin" makes SaveTo write "begin" explicitly instead of skipping
            // it. No check limits the value to the constants below.
            set
            {
                this.m_InsertModeAt = value;
                this.m_IsInsertModeAtDefault = false;
            }
        }
		/// <summary>
		/// Valores posibles para InsertModeAt.
		/// </summary>
        public static class InsertModeAtValue
        {
            /// <summary>
            /// These constants are the only values this class itself assigns. The element's
            /// attribute layer is left to decide what any other string means.
            /// </summary>
            public const string Begin = "begin";
            public const string End = "end";
        }
        #endregion
        #region Attributes: AutoLinkAttributes
        private bool m_AutoLinkAttributes;
        private bool m_IsAutoLinkAttributesDefault;
        /// <summary>
        /// Obtiene o establece si se vinculan los atributos automáticamente.
        /// </summary>
        public bool AutoLinkAttributes
        {
            get { return this.m_AutoLinkAttributes; }
            set
            {
                this.m_AutoLinkAttributes = value;
                this.m_IsAutoLinkAttributesDefault = false;
            }
        }
        #endregion
        #region Attributes: UpdateTransaction
        /// <summary>
        /// Starts as CreateDefault. It is a free string like the other enumerated options, so
        /// values are compared as text wherever they are used.
        /// </summary>
        private string m_UpdateTransaction;
        private bool m_IsUpdateTransactionDefault;
        /// <summary>
        /// Obtiene o establece si se redefinirá la transacción de actualización con la del modelo 'WorkWithWeb'.
        /// </summary>
        public string UpdateTransaction
        {
            get { return this.m_UpdateTransaction; }
            set
            {
                this.m_UpdateTransaction = value;
                this.m_IsUpdateTransactionDefault = false;
            }
        }
		/// <summary>
		/// Valores posibles para UpdateTransaction.
		/// </summary>
        public static class UpdateTransactionValue
        {
            /// <summary>
            /// DoNotUpdate has the same text here as in UpdateTransactionHelpValue. The two
            /// constants hold equal strings but belong to separate options.
            /// </summary>
            public const string DoNotUpdate = "Do not update";
            public const string OnlyRulesAndEvents = "Only rules and events";
            public const string ApplyWWStyle = "Apply WW Style";
            public const string CreateDefault = "Create default";
        }
        #endregion
        #region Attributes: UpdateTransactionHelp
        /// <summary>
        /// Starts as OnlyIfRedefined, one of three values in UpdateTransactionHelpValue. Each
        /// option is saved independently of UpdateTransaction.
        /// </summary>
        private string m_UpdateTransactionHelp;
        private bool m_IsUpdateTransactionHelpDefault;
        /// <summary>
        /// Obtiene o establece si se generará la ayuda en la transacción de actualización con la del modelo 'WorkWithWeb'.
        /// </summary>
        public string UpdateTransactionHelp
        {
            get { return this.m_UpdateTransactionHelp; }
            set
            {
                this.m_UpdateTransactionHelp = value;
                this.m_IsUpdateTransactionHelpDefault = false;
            }
        }
		/// <summary>
		/// Valores posibles para UpdateTransactionHelp.
		/// </summary>
        public static class UpdateTransactionHelpValue
        {
            public const string DoNotUpdate = "Do not update";
            public const string OnlyIfRedefined = "Only if redefined";
            public const string CreateAllways = "Create allways";
        }
        #endregion
        #region Attributes: SelectionIsMain
        /// <summary>
        /// A boolean option, so SaveAttribute's null test never excludes it. Whether it is written
        /// depends only on the flag.
        /// </summary>
        private bool m_SelectionIsMain;
        private bool m_IsSelectionIsMainDefault;
        /// <summary>
        /// Obtiene o establece si la selección es el formulario principal.
        /// </summary>
        public bool SelectionIsMain
        {
            get { return this.m_SelectionIsMain; }
            set
            {
                this.m_SelectionIsMain = value;
                this.m_IsSelectionIsMainDefault = false;
            }
        }
        #endregion
        #region Attributes: TabsForParallelTransactions
        private bool m_TabsForParallelTransactions;
        private bool m_IsTabsForParallelTransactionsDefault;
        /// <summary>
        /// Obtiene o establece si los tabs en el form de detalle será solo para mostrar.
        /// </summary>
        public bool TabsForParallelTransactions
        {
            get { return this.m_TabsForParallelTransactions; }
            set
            {
                this.m_TabsForParallelTransactions = value;
                this.m_IsTabsForParallelTransactionsDefault = false;
            }
        }
        #endregion
        #region Attributes: AfterInsert
        /// <summary>
        /// AfterInsert and AfterUpdate offer the same three values and both default to GoToView.
        /// </summary>
        private string m_AfterInsert;
        private bool m_IsAfterInsertDefault;
        /// <summary>
        /// Obtiene o establece el comportamiento después del insert de las transacciones de detalles.
        /// </summary>
        public string AfterInsert
        {
            get { return this.m_AfterInsert; }
            set
            {
                this.m_AfterInsert = value;
                this.m_IsAfterInsertDefault = false;
            }
        }
		/// <summary>
		/// Valores posibles para AfterInsert.
		/// </summary>
        public static class AfterInsertValue
        {
            /// <summary>
            /// Return to Caller
            /// </summary>
            public const string ReturnToCaller = "Return to Caller";
            /// <summary>
            /// Go to View
            /// </summary>
            public const string GoToView = "Go to View";
            /// <summary>
            /// Go to Selection
            /// </summary>
            public const string GoToSelection = "Go to Selection";
        }
        #endregion
        #region Attributes: AfterUpdate
        /// <summary>
        /// This option is independent of AfterInsert, although it offers the same three values and
        /// the same default.
        /// </summary>
        private string m_AfterUpdate;
        private bool m_IsAfterUpdateDefault;
        /// <summary>
        /// Obtiene o establece el comportamiento después del update de las transacciones de detalles.
        /// </summary>
        public string AfterUpdate
        {
            get { return this.m_AfterUpdate; }
            set
            {
                this.m_AfterUpdate = value;
                this.m_IsAfterUpdateDefault = false;
            }
        }
		/// <summary>
		/// Valores posibles para AfterUpdate.
		/// </summary>
        public static class AfterUpdateValue
        {
            /// <summary>
            /// Return to Caller
            /// </summary>
            public const string ReturnToCaller = "Return to Caller";
            /// <summary>
            /// Go to View
            /// </summary>
            public const string GoToView = "Go to View";
            /// <summary>
            /// Go to Selection
            /// </summary>
            public const string GoToSelection = "Go to Selection";
        }
        #endregion
        #region Attributes: AfterDelete
        /// <summary>
        /// This option defaults to GoToSelection rather than GoToView, and AfterDeleteValue offers
        /// only two values.
        /// </summary>
        private string m_AfterDelete;
        private bool m_IsAfterDeleteDefault;
        /// <summary>
        /// Obtiene o establece el comportamiento después del delete de las transacciones de detalles.
        /// </summary>
        public string AfterDelete
        {
            get { return this.m_AfterDelete; }
            set
            {
                this.m_AfterDelete = value;
                this.m_IsAfterDeleteDefault = false;
            }
        }
		/// <summary>
		/// Valores posibles para AfterDelete.
		/// </summary>
        public static class AfterDeleteValue
        {
            /// <summary>
            /// Return to Caller
            /// </summary>
            public const string ReturnToCaller = "Return to Caller";
            /// <summary>
            /// Go to Selection
            /// </summary>
            public const string GoToSelection = "Go to Selection";
        }
        #endregion
        #region Attributes: ChartWidth
        /// <summary>
        /// Any int is accepted, including zero or negative values, and it is stored and saved as
        /// given.
        /// </summary>
        private int m_ChartWidth;
        private bool m_IsChartWidthDefault;
        /// <summary>
        /// Obtiene o establece el ancho del chart.
        /// </summary>
        public int ChartWidth
        {
            get { return this.m_ChartWidth; }
            set
            {
                this.m_ChartWidth = value;
                this.m_IsChartWidthDefault = false;
            }
        }
        #endregion
        #region Attributes: ChartHeight
        /// <summary>
        /// Like ChartWidth, this has no range check. The default of 500 is written only after a
        /// setter or a loaded non-default value clears the flag.
        /// </summary>
        private int m_ChartHeight;
        private bool m_IsChartHeightDefault;
        /// <summary>
        /// Obtiene o establece el alto del chart.
        /// </summary>
        public int ChartHeight
        {
            get { return this.m_ChartHeight; }
            set
            {
                this.m_ChartHeight = value;
                this.m_IsChartHeightDefault = false;
            }
        }
        #endregion
        #region Attributes: GenerateInstanceReference
        /// <summary>
        /// Starts true. Setting it to true again still clears the flag, so the value is then saved
        /// explicitly.
        /// </summary>
        private bool m_GenerateInstanceReference;
        private bool m_IsGenerateInstanceReferenceDefault;
        /// <summary>
        /// Obtiene o establece si se genera ObjetoGX_Instance_ObjetoGXBC.
        /// </summary>
        public bool GenerateInstanceReference
        {
            get { return this.m_GenerateInstanceReference; }
            set
            {
                this.m_GenerateInstanceReference = value;
                this.m_IsGenerateInstanceReferenceDefault = false;
            }
        }
        #endregion
        #region Attributes: CommentParmRule
        private bool m_CommentParmRule;
        private bool m_IsCommentParmRuleDefault;
        /// <summary>
        /// Obtiene o establece si se comenta la regla Parm.
        /// </summary>
        public bool CommentParmRule
        {
            get { return this.m_CommentParmRule; }
            set
            {
                this.m_CommentParmRule = value;
                this.m_IsCommentParmRuleDefault = false;
            }
        }
        #endregion
        #region Attributes: ModesTarget
        /// <summary>
        /// Starts as Self, one of the five ModesTargetValue entries. Any other string is stored as
        /// given.
        /// </summary>
        private string m_ModesTarget;
        private bool m_IsModesTargetDefault;
        /// <summary>
        /// Obtiene o establece como se abrirá el WW que invoca asincrónicamente.
        /// </summary>
        public string ModesTarget
        {
            get { return this.m_ModesTarget; }
            set
            {
                this.m_ModesTarget = value;
                this.m_IsModesTargetDefault = false;
            }
        }
		/// <summary>
		/// Valores posibles para ModesTarget.
		/// </summary>
        public static class ModesTargetValue
        {
            public const string Top = "Top";
            public const string Parent = "Parent";
            public const string Self = "Self";
            public const string New = "New";
            public const string Modal = "Modal";
        }
        #endregion
        #region Attributes: ModesDisplayBehaviour
        /// <summary>
        /// Starts as GoToTransactionWithDisplayMode. The alternative in ModesDisplayBehaviourValue
        /// is GoToView.
        /// </summary>
        private string m_ModesDisplayBehaviour;
        private bool m_IsModesDisplayBehaviourDefault;
        /// <summary>
        /// Obtiene o establece el comportamiento desde la selección hacia la transacción.
        /// </summary>
        public string ModesDisplayBehaviour
        {
            get { return this.m_ModesDisplayBehaviour; }
            set
            {
                this.m_ModesDisplayBehaviour = value;
                this.m_IsModesDisplayBehaviourDefault = false;
            }
        }
		/// <summary>
		/// Valores posibles para ModesDisplayBehaviour.
		/// </summary>
        public static class ModesDisplayBehaviourValue
        {
            /// <summary>
            /// Go to View
            /// </summary>
            public const string GoToView = "Go to View";
            /// <summary>
            /// Go to Transaction with Display Mode
            /// </summary>
            public const string GoToTransactionWithDisplayMode = "Go to Transaction with Display Mode";
        }
        #endregion
        #region Attributes: ShowSDInstanceForDebug
        /// <summary>
        /// The two debug options follow the same value-and-flag pattern. They default to false and
        /// to being unsaved.
        /// </summary>
        private bool m_ShowSDInstanceForDebug;
        private bool m_IsShowSDInstanceForDebugDefault;
        /// <summary>
        /// Obtiene o establece si se muestra el pattern 'SD' con la instancia.
        /// </summary>
        public bool ShowSDInstanceForDebug
        {
            get { return this.m_ShowSDInstanceForDebug; }
            set
            {
                this.m_ShowSDInstanceForDebug = value;
                this.m_IsShowSDInstanceForDebugDefault = false;
            }
        }
        #endregion
        #region Attributes: ShowPXFlowControllerInstanceForDebug
        private bool m_ShowPXFlowControllerInstanceForDebug;
        private bool m_IsShowPXFlowControllerInstanceForDebugDefault;
        /// <summary>
        /// Obtiene o establece si se muestra el pattern 'PX - Flow Controller' con la instancia.
        /// </summary>
        public bool ShowPXFlowControllerInstanceForDebug
        {
            get { return this.m_ShowPXFlowControllerInstanceForDebug; }
            set
            {
                this.m_ShowPXFlowControllerInstanceForDebug = value;
                this.m_IsShowPXFlowControllerInstanceForDebugDefault = false;
            }
        }
        #endregion
        #region InternalPath
        /// <summary>
        /// This has no default flag, and Initialize does not reset it. Only LoadFrom and SaveTo
        /// assign it, copying the element's InternalPath.
        /// </summary>
        private string m_InternalPath;
        /// <summary>
        /// Obtiene o establece la ruta dentro del 'PatternInstance'.
        /// </summary>
        public string InternalPath
        {
            get { return this.m_InternalPath; }
            internal set { this.m_InternalPath = value; }
        }
        #endregion
        //----------------------------------------------------------------------
        #endregion
        //----------------------------------------------------------------------
        #region Load, Save
        //----------------------------------------------------------------------
        internal void LoadFrom(PatternInstanceElement element)
        {
            // A null element is rejected before anything on this object changes.
            if (element == null) { throw (new ArgumentNullException("element")); }
			// The path is copied before the type check. If the check then throws, this object
			// already holds the rejected element's InternalPath, while its options are unchanged.
			this.InternalPath = element.InternalPath;
            // The comparison with "Template" is ordinal and case-sensitive. An element of any
            // other type stops the load with a PatternInstanceException.
            if (element.Type != "Template")
            {
                throw (new PatternInstanceException(
                    string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'"
                        , this.GetType().FullName
                        , "Template"
                        )));
            }

            // Resets everything before reading. If a read below throws, the options not yet read
            // are left at their Initialize defaults, and the name is the placeholder.
            this.Initialize();

            // Only the load sets the name from the element. SaveTo does not write it back.
            this.m_ElementName = element.Name;

            // Each option is read as a typed value together with IsPropertyDefault. An option left
            // at its default in the element keeps its flag true, so a later SaveTo skips it again
            // and the load-then-save round trip stays stable.
            this.m_InsertModeAt = element.Attributes.GetPropertyValue<string>("InsertModeAt");
            this.m_IsInsertModeAtDefault = element.Attributes.IsPropertyDefault("InsertModeAt");
            this.m_AutoLinkAttributes = element.Attributes.GetPropertyValue<bool>("AutoLinkAttributes");
            this.m_IsAutoLinkAttributesDefault = element.Attributes.IsPropertyDefault("AutoLinkAttributes");
            this.m_UpdateTransaction = element.Attributes.GetPropertyValue<string>("UpdateTransaction");
            this.m_IsUpdateTransactionDefault = element.Attributes.IsPropertyDefault("UpdateTransaction");
            this.m_UpdateTransactionHelp = element.Attributes.GetPropertyValue<string>("UpdateTransactionHelp");
            this.m_IsUpdateTransactionHelpDefault = element.Attributes.IsPropertyDefault("UpdateTransactionHelp");
            this.m_SelectionIsMain = element.Attributes.GetPropertyValue<bool>("SelectionIsMain");
            this.m_IsSelectionIsMainDefault = element.Attributes.IsPropertyDefault("SelectionIsMain");
            this.m_TabsForParallelTransactions = element.Attributes.GetPropertyValue<bool>("TabsForParallelTransactions");
            this.m_IsTabsForParallelTransactionsDefault = element.Attributes.IsPropertyDefault("TabsForParallelTransactions");
            this.m_AfterInsert = element.Attributes.GetPropertyValue<string>("AfterInsert");
            this.m_IsAfterInsertDefault = element.Attributes.IsPropertyDefault("AfterInsert");
            this.m_AfterUpdate = element.Attributes.GetPropertyValue<string>("AfterUpdate");
            this.m_IsAfterUpdateDefault = element.Attributes.IsPropertyDefault("AfterUpdate");
            this.m_AfterDelete = element.Attributes.GetPropertyValue<string>("AfterDelete");
            this.m_IsAfterDeleteDefault = element.Attributes.IsPropertyDefault("AfterDelete");
            // The two chart sizes are read as int through the same generic call that reads the
            // bool and string options.
            this.m_ChartWidth = element.Attributes.GetPropertyValue<int>("ChartWidth");
            this.m_IsChartWidthDefault = element.Attributes.IsPropertyDefault("ChartWidth");
            this.m_ChartHeight = element.Attributes.GetPropertyValue<int>("ChartHeight");
            this.m_IsChartHeightDefault = element.Attributes.IsPropertyDefault("ChartHeight");
            this.m_GenerateInstanceReference = element.Attributes.GetPropertyValue<bool>("GenerateInstanceReference");
            this.m_IsGenerateInstanceReferenceDefault = element.Attributes.IsPropertyDefault("GenerateInstanceReference");
            this.m_CommentParmRule = element.Attributes.GetPropertyValue<bool>("CommentParmRule");
            this.m_IsCommentParmRuleDefault = element.Attributes.IsPropertyDefault("CommentParmRule");
            this.m_ModesTarget = element.Attributes.GetPropertyValue<string>("ModesTarget");
            this.m_IsModesTargetDefault = element.Attributes.IsPropertyDefault("ModesTarget");
            this.m_ModesDisplayBehaviour = element.Attributes.GetPropertyValue<string>("ModesDisplayBehaviour");
            this.m_IsModesDisplayBehaviourDefault = element.Attributes.IsPropertyDefault("ModesDisplayBehaviour");
            this.m_ShowSDInstanceForDebug = element.Attributes.GetPropertyValue<bool>("ShowSDInstanceForDebug");
            this.m_IsShowSDInstanceForDebugDefault = element.Attributes.IsPropertyDefault("ShowSDInstanceForDebug");
            this.m_ShowPXFlowControllerInstanceForDebug = element.Attributes.GetPropertyValue<bool>("ShowPXFlowControllerInstanceForDebug");
            this.m_IsShowPXFlowControllerInstanceForDebugDefault = element.Attributes.IsPropertyDefault("ShowPXFlowControllerInstanceForDebug");
        }
        /// <summary>
        /// Writes the options into an element of type "Template". It uses the same ordinal type
        /// check as LoadFrom, but there it comes before anything else is touched.
        /// </summary>
        internal void SaveTo(PatternInstanceElement element)
        {
            // A null element throws before the type check, so the message names the parameter
            // rather than the type.
            if (element == null) { throw (new ArgumentNullException("element")); }
            if (element.Type != "Template")
            {
                throw (new PatternInstanceException(
                    string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'"
                        , this.GetType().FullName
                        , "Template"
                        )));
            }

            // The element is initialized before any attribute is written, so the writes below are
            // the last changes made to it in this call.
            element.Initialize();
            // The marker is set silently before the writes and silently reset at the end. No
            // try/finally surrounds the writes, so if one of them throws, the marker stays set on
            // the element.
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

            // Every option passes through SaveAttribute with its flag. Bool and int values are
            // boxed to object, so only the flag can keep them out, while string options are also
            // skipped when null.
            SaveAttribute(element, "InsertModeAt", this.m_InsertModeAt, this.m_IsInsertModeAtDefault);
            SaveAttribute(element, "AutoLinkAttributes", this.m_AutoLinkAttributes, this.m_IsAutoLinkAttributesDefault);
            SaveAttribute(element, "UpdateTransaction", this.m_UpdateTransaction, this.m_IsUpdateTransactionDefault);
            SaveAttribute(element, "UpdateTransactionHelp", this.m_UpdateTransactionHelp, this.m_IsUpdateTransactionHelpDefault);
            SaveAttribute(element, "SelectionIsMain", this.m_SelectionIsMain, this.m_IsSelectionIsMainDefault);
            SaveAttribute(element, "TabsForParallelTransactions", this.m_TabsForParallelTransactions, this.m_IsTabsForParallelTransactionsDefault);
            SaveAttribute(element, "AfterInsert", this.m_AfterInsert, this.m_IsAfterInsertDefault);
            SaveAttribute(element, "AfterUpdate", this.m_AfterUpdate, this.m_IsAfterUpdateDefault);
            SaveAttribute(element, "AfterDelete", this.m_AfterDelete, this.m_IsAfterDeleteDefault);
            SaveAttribute(element, "ChartWidth", this.m_ChartWidth, this.m_IsChartWidthDefault);
            SaveAttribute(element, "ChartHeight", this.m_ChartHeight, this.m_IsChartHeightDefault);
            SaveAttribute(element, "GenerateInstanceReference", this.m_GenerateInstanceReference, this.m_IsGenerateInstanceReferenceDefault);
            SaveAttribute(element, "CommentParmRule", this.m_CommentParmRule, this.m_IsCommentParmRuleDefault);
            SaveAttribute(element, "ModesTarget", this.m_ModesTarget, this.m_IsModesTargetDefault);
            SaveAttribute(element, "ModesDisplayBehaviour", this.m_ModesDisplayBehaviour, this.m_IsModesDisplayBehaviourDefault);
            SaveAttribute(element, "ShowSDInstanceForDebug", this.m_ShowSDInstanceForDebug, this.m_IsShowSDInstanceForDebugDefault);
            SaveAttribute(element, "ShowPXFlowControllerInstanceForDebug", this.m_ShowPXFlowControllerInstanceForDebug, this.m_IsShowPXFlowControllerInstanceForDebugDefault);

            // The path is taken after the writes, so it reflects the element as it stands once
            // saving is done.
            this.InternalPath = element.InternalPath;
            // This undoes the marker set at the start. It runs only when every write above has
            // completed.
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            // Writes through the attribute indexer only when the option is not default and the
            // value is not null. For example, a loaded default AfterInsert is skipped, and one set
            // to "Go to Selection" is written. A non-default string set to null is also skipped.
            if (!isAttDefault && attValue != null) { element.Attributes[attName] = attValue; }
        }
        #endregion
        //----------------------------------------------------------------------
        #region Clone
        //----------------------------------------------------------------------
        public SettingsTemplateElement Clone()
        {
            // Copies through the public setters, so every option in the copy has its default flag
            // cleared, even options that were default here. Saving the copy therefore writes every
            // non-null option. Parent, InternalPath and the element name are not copied, so the
            // copy has no parent and keeps the "<Unknown>" name.
            return new SettingsTemplateElement()
            {
                InsertModeAt = this.InsertModeAt,
                AutoLinkAttributes = this.AutoLinkAttributes,
                UpdateTransaction = this.UpdateTransaction,
                UpdateTransactionHelp = this.UpdateTransactionHelp,
                SelectionIsMain = this.SelectionIsMain,
                TabsForParallelTransactions = this.TabsForParallelTransactions,
                AfterInsert = this.AfterInsert,
                AfterUpdate = this.AfterUpdate,
                AfterDelete = this.AfterDelete,
                ChartWidth = this.ChartWidth,
                ChartHeight = this.ChartHeight,
                GenerateInstanceReference = this.GenerateInstanceReference,
                CommentParmRule = this.CommentParmRule,
                ModesTarget = this.ModesTarget,
                ModesDisplayBehaviour = this.ModesDisplayBehaviour,
                ShowSDInstanceForDebug = this.ShowSDInstanceForDebug,
                ShowPXFlowControllerInstanceForDebug = this.ShowPXFlowControllerInstanceForDebug,
            };
        }
        /// <summary>
        /// Returns the same copy as the typed Clone, so callers using the interface get identical
        /// flag behaviour.
        /// </summary>
        IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Clone()
        {
            return this.Clone();
        }
        #endregion
        //----------------------------------------------------------------------
        #region Link functions.
        //----------------------------------------------------------------------
        internal object GetElement(List<string> path)
        {
            // An empty path means the lookup ends at this element, and the element itself is
            // returned. The path must not be null, because Count is read directly.
            if (path.Count == 0) { return this; }
            // This element has no children, so any non-empty path fails on its first segment. For
            // example, a path of ["Foo"] throws with the message "Child 'Foo' not found in
            // 'SyriVia.Patterns.PXWorkWith.SettingsTemplateElement'."
            string part0 = path[0];
            throw (new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", part0, this.GetType())));
        }
        #endregion
        //----------------------------------------------------------------------
        #region Miscellaneous
        //----------------------------------------------------------------------
        public override string ToString()
        {
            // Returns the fixed text "Defaults" whatever ElementName holds, so every instance
            // displays the same way.
            return "Defaults";
        }
        #endregion
        //----------------------------------------------------------------------
    }
}
