/*
 * Holds the settings of one ComboAction node of a pattern instance as typed fields and moves them
 * to and from a PatternInstanceElement. Each setting is kept as a value plus a flag that says
 * whether it still holds its default. Initialize sets both, LoadFrom fills them from an element's
 * attributes and children, and SaveTo writes back only the values whose flag was cleared. Object
 * settings are stored as KBObjectReference and resolved into KBObject on first read, through the
 * Instance found by climbing the parent chain. GetElement follows a list of path segments down
 * into the children, and Clone builds a detached copy through the public setters.
 */
namespace SyriVia.Patterns.PXWorkWith {
    #region Using directives

    using System;
    using System.Collections.Generic;
    using System.Globalization;

    using Artech.Common.Properties;
    using Artech.Common.Collections;
    using Artech.Packages.Patterns;
    using Artech.Packages.Patterns.Objects;
    using Artech.Architecture.Common.Objects;

    
    #endregion

    /// <summary>
    /// Implements IPXWorkWithInstanceElement so generic code can reach Instance, Parent and Clone
    /// without the concrete type. The nested static classes at the end list the string values used
    /// for several string-typed settings.
    /// </summary>
    public class ComboActionElement: IPXWorkWithInstanceElement
    {  
        /// <summary>
        /// Holds the element name taken from the loaded element, and stays "&lt;Unknown&gt;" until
        /// LoadFrom runs. Unlike the other fields it is protected, and the assembly reads it
        /// through ElementName.
        /// </summary>
        protected string m_ElementName;
        /// <summary>
        /// Every setting below is a pair of a value and an Is...Default flag. The flag starts true,
        /// the matching setter clears it, LoadFrom copies it from IsPropertyDefault, and SaveTo
        /// skips any value whose flag is still true.
        /// </summary>
        string m_Name;
        bool m_IsNameDefault;
        string m_Caption;
        bool m_IsCaptionDefault;
        string m_PreviousCode;
        bool m_IsPreviousCodeDefault;
        string m_Condition;
        bool m_IsConditionDefault;
        string m_ConditionPostCode;
        bool m_IsConditionPostCodeDefault;
        string m_EvaluateCondition;
        bool m_IsEvaluateConditionDefault;
        string m_ErrorMessage;
        bool m_IsErrorMessageDefault;
        string m_MessageType;
        bool m_IsMessageTypeDefault;
        string m_Confirm;
        bool m_IsConfirmDefault;
        string m_ConfirmType;
        bool m_IsConfirmTypeDefault;
        string m_ConfirmCondition;
        bool m_IsConfirmConditionDefault;
        string m_CallType;
        bool m_IsCallTypeDefault;
        string m_ActionPreviousCode;
        bool m_IsActionPreviousCodeDefault;
        /// <summary>
        /// The object is cached next to its reference. The reference is what gets saved and loaded,
        /// while the KBObject field is filled in only on the first read of GxObject.
        /// </summary>
        KBObject m_GxObject;
        KBObjectReference m_GxObjectReference;
        bool m_IsGxObjectDefault;
        /// <summary>
        /// Uses the same caching scheme as GxObject, plus a cached name so ExternalObjectName can
        /// answer without loading the object. LoadFrom leaves the name null, and it is fetched from
        /// the reference on first read.
        /// </summary>
        KBObject m_ExternalObject;
        KBObjectReference m_ExternalObjectReference;
        string m_ExternalObjectName;
        bool m_IsExternalObjectDefault;
        string m_Subroutine;
        bool m_IsSubroutineDefault;
        string m_Event;
        bool m_IsEventDefault;
        string m_Target;
        bool m_IsTargetDefault;
        string m_EvaluateLink;
        bool m_IsEvaluateLinkDefault;
        string m_PopupWidth;
        bool m_IsPopupWidthDefault;
        string m_PopupHeight;
        bool m_IsPopupHeightDefault;
        string m_PopupBehaviour;
        bool m_IsPopupBehaviourDefault;
        string m_ActionPostCode;
        bool m_IsActionPostCodeDefault;
        string m_PreviousCodeGridSave;
        bool m_IsPreviousCodeGridSaveDefault;
        bool m_CheckSecurity;
        bool m_IsCheckSecurityDefault;
        string m_EvaluateSecurity;
        bool m_IsEvaluateSecurityDefault;
        string m_PreviousCodeSecurity;
        bool m_IsPreviousCodeSecurityDefault;
        string m_FunctionCode;
        bool m_IsFunctionCodeDefault;
        string m_FunctionCodeType;
        bool m_IsFunctionCodeTypeDefault;
        string m_ConditionSecurity;
        bool m_IsConditionSecurityDefault;
        string m_ErrorSecurity;
        bool m_IsErrorSecurityDefault;
        bool m_InGrid;
        bool m_IsInGridDefault;
        bool m_CheckRowSelected;
        bool m_IsCheckRowSelectedDefault;
        bool m_MultiRowSelection;
        bool m_IsMultiRowSelectionDefault;
        string m_SaveRows;
        bool m_IsSaveRowsDefault;
        string m_SelectRows;
        bool m_IsSelectRowsDefault;
        string m_ForceRowSelection;
        bool m_IsForceRowSelectionDefault;
        bool m_ErrorIfNoSelected;
        bool m_IsErrorIfNoSelectedDefault;
        string m_ExecuteCondition;
        bool m_IsExecuteConditionDefault;
        string m_ConditionRowSelection;
        bool m_IsConditionRowSelectionDefault;
        string m_MultiRowPreviousCode;
        bool m_IsMultiRowPreviousCodeDefault;
        string m_MultiRowPostCode;
        bool m_IsMultiRowPostCodeDefault;
        bool m_ClearRowSelectionAfterExecution;
        bool m_IsClearRowSelectionAfterExecutionDefault;
        /// <summary>
        /// These two are optional children: they stay null until they are assigned or loaded, and
        /// SaveTo and Clone skip them when null.
        /// </summary>
        ParametersElement m_Parameters;
        ActionConditionalCallsElement m_ActionConditionalCalls;
        /// <summary>
        /// Unlike the two children above, Help and Documentation always exist after Initialize, and
        /// each call to Initialize recreates them empty.
        /// </summary>
        HelpElement m_Help;
        DocumentationElement m_Documentation;
        /// <summary>
        /// Only code in this assembly sets this field. Instance and the lazy object lookups depend
        /// on it being set.
        /// </summary>
        ComboActionsElement m_Parent;
        /// <summary>
        /// Copied from the source element in LoadFrom, and again from the target element at the end
        /// of SaveTo.
        /// </summary>
        string m_InternalPath;


        public ComboActionElement() {
            Initialize();
        }

        /// <summary>
        /// The name goes through the Name setter, so it counts as explicitly set. SaveTo then
        /// writes it even if it is an empty string; only null is skipped.
        /// </summary>
        public ComboActionElement(string name) {
            Initialize();
            Name = name;
        }

        /// <summary>
        /// Resets every setting to its default value with its flag set to true. Replaces Help and
        /// Documentation with new empty collections whose parent is this element. Parent and
        /// InternalPath are not touched, so the element keeps its place in the tree when LoadFrom
        /// calls this before reading attributes. A reference a caller held to the old Help or
        /// Documentation is no longer part of this element afterwards.
        /// </summary>
        public void Initialize() {
            m_ElementName = "<Unknown>";
            m_Name = "";
            m_IsNameDefault = true;
            m_Caption = "";
            m_IsCaptionDefault = true;
            m_PreviousCode = "";
            m_IsPreviousCodeDefault = true;
            m_Condition = "";
            m_IsConditionDefault = true;
            m_ConditionPostCode = "";
            m_IsConditionPostCodeDefault = true;
            m_EvaluateCondition = "Default";
            m_IsEvaluateConditionDefault = true;
            m_ErrorMessage = "";
            m_IsErrorMessageDefault = true;
            m_MessageType = "Constant";
            m_IsMessageTypeDefault = true;
            m_Confirm = "";
            m_IsConfirmDefault = true;
            m_ConfirmType = "Constant";
            m_IsConfirmTypeDefault = true;
            m_ConfirmCondition = "";
            m_IsConfirmConditionDefault = true;
            // CallType, Subroutine and the object fields start as null rather than an empty
            // string. SaveAttribute therefore omits them, even after their flag is cleared, for as
            // long as they stay null.
            m_CallType = null;
            m_IsCallTypeDefault = true;
            m_ActionPreviousCode = "";
            m_IsActionPreviousCodeDefault = true;
            m_GxObject = null;
            m_GxObjectReference = null;
            m_IsGxObjectDefault = true;
            m_ExternalObject = null;
            m_ExternalObjectReference = null;
            m_ExternalObjectName = null;
            m_IsExternalObjectDefault = true;
            m_Subroutine = null;
            m_IsSubroutineDefault = true;
            m_Event = "";
            m_IsEventDefault = true;
            // Several initial strings equal constants in the nested value classes. For example,
            // Target starts as TargetValue.Self and SaveRows as SaveRowsValue.SDTAsFirstParameter.
            m_Target = "Self";
            m_IsTargetDefault = true;
            m_EvaluateLink = "<default>";
            m_IsEvaluateLinkDefault = true;
            m_PopupWidth = "";
            m_IsPopupWidthDefault = true;
            m_PopupHeight = "";
            m_IsPopupHeightDefault = true;
            m_PopupBehaviour = "<default>";
            m_IsPopupBehaviourDefault = true;
            m_ActionPostCode = "";
            m_IsActionPostCodeDefault = true;
            m_PreviousCodeGridSave = "";
            m_IsPreviousCodeGridSaveDefault = true;
            // Among the boolean settings, only CheckSecurity and ErrorIfNoSelected start as true;
            // the other four start false.
            m_CheckSecurity = true;
            m_IsCheckSecurityDefault = true;
            m_EvaluateSecurity = "Start";
            m_IsEvaluateSecurityDefault = true;
            m_PreviousCodeSecurity = "";
            m_IsPreviousCodeSecurityDefault = true;
            m_FunctionCode = "";
            m_IsFunctionCodeDefault = true;
            m_FunctionCodeType = "Constant";
            m_IsFunctionCodeTypeDefault = true;
            m_ConditionSecurity = "";
            m_IsConditionSecurityDefault = true;
            m_ErrorSecurity = "";
            m_IsErrorSecurityDefault = true;
            m_InGrid = false;
            m_IsInGridDefault = true;
            m_CheckRowSelected = false;
            m_IsCheckRowSelectedDefault = true;
            m_MultiRowSelection = false;
            m_IsMultiRowSelectionDefault = true;
            m_SaveRows = "SDT as First Parameter";
            m_IsSaveRowsDefault = true;
            m_SelectRows = "Selected Rows";
            m_IsSelectRowsDefault = true;
            m_ForceRowSelection = "<default>";
            m_IsForceRowSelectionDefault = true;
            m_ErrorIfNoSelected = true;
            m_IsErrorIfNoSelectedDefault = true;
            m_ExecuteCondition = "";
            m_IsExecuteConditionDefault = true;
            m_ConditionRowSelection = "";
            m_IsConditionRowSelectionDefault = true;
            m_MultiRowPreviousCode = "";
            m_IsMultiRowPreviousCodeDefault = true;
            m_MultiRowPostCode = "";
            m_IsMultiRowPostCodeDefault = true;
            m_ClearRowSelectionAfterExecution = false;
            m_IsClearRowSelectionAfterExecutionDefault = true;
            m_Parameters = null;
            m_ActionConditionalCalls = null;
            // Each collection gets this element as parent and a fixed element name. These names
            // are the same child names that LoadFrom switches on and SaveTo writes.
            m_Help = new HelpElement();
            m_Help.Parent = this;
            m_Help.ElementName = "help";
            m_Documentation = new DocumentationElement();
            m_Documentation.Parent = this;
            m_Documentation.ElementName = "documentation";
        }


        /// <summary>
        /// Not stored here. It asks the parent through the interface, and that parent asks its own
        /// parent, up to an ancestor that answers. Parent must therefore be set before this is
        /// read.
        /// </summary>
        public PXWorkWithInstance Instance {
            get { return ((IPXWorkWithInstanceElement)Parent).Instance; }
        }

        /// <summary>
        /// Only code in this assembly attaches the element. The Parameters and
        /// ActionConditionalCalls setters attach their own children in the same way, by setting
        /// each child's Parent to this.
        /// </summary>
        public ComboActionsElement Parent {
            get { return m_Parent; }
            internal set { m_Parent = value; }
        }

        /// <summary>
        /// Exposes the typed parent through the interface; Instance climbs this link on the way up.
        /// </summary>
        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent {
            get { return Parent; }
        }
        

        internal string ElementName {
            get { return m_ElementName; }
        }
        

        /// <summary>
        /// Like every simple setting below, assigning any value clears the default flag, even the
        /// same value or the initial one. Reading never changes the flag.
        /// </summary>
        public string Name {
            get { return m_Name; }
            set {
              m_Name = value;
              m_IsNameDefault = false;
            }
        }
        

        public string Caption {
            get { return m_Caption; }
            set {
              m_Caption = value;
              m_IsCaptionDefault = false;
            }
        }
        

        public string PreviousCode {
            get { return m_PreviousCode; }
            set {
              m_PreviousCode = value;
              m_IsPreviousCodeDefault = false;
            }
        }
        

        /// <summary>
        /// Accepts any string; no check is made on its content.
        /// </summary>
        public string Condition {
            get { return m_Condition; }
            set {
              m_Condition = value;
              m_IsConditionDefault = false;
            }
        }
        

        public string ConditionPostCode {
            get { return m_ConditionPostCode; }
            set {
              m_ConditionPostCode = value;
              m_IsConditionPostCodeDefault = false;
            }
        }
        

        /// <summary>
        /// The expected values are in EvaluateConditionValue, and the value starts at Default. The
        /// setter does not check the value against that list.
        /// </summary>
        public string EvaluateCondition {
            get { return m_EvaluateCondition; }
            set {
              m_EvaluateCondition = value;
              m_IsEvaluateConditionDefault = false;
            }
        }
        

        public string ErrorMessage {
            get { return m_ErrorMessage; }
            set {
              m_ErrorMessage = value;
              m_IsErrorMessageDefault = false;
            }
        }
        

        /// <summary>
        /// The expected values are in MessageTypeValue, and the value starts at Constant.
        /// </summary>
        public string MessageType {
            get { return m_MessageType; }
            set {
              m_MessageType = value;
              m_IsMessageTypeDefault = false;
            }
        }
        

        public string Confirm {
            get { return m_Confirm; }
            set {
              m_Confirm = value;
              m_IsConfirmDefault = false;
            }
        }
        

        /// <summary>
        /// The expected values are in ConfirmTypeValue, and the value starts at Constant.
        /// </summary>
        public string ConfirmType {
            get { return m_ConfirmType; }
            set {
              m_ConfirmType = value;
              m_IsConfirmTypeDefault = false;
            }
        }
        

        public string ConfirmCondition {
            get { return m_ConfirmCondition; }
            set {
              m_ConfirmCondition = value;
              m_IsConfirmConditionDefault = false;
            }
        }
        

        /// <summary>
        /// Starts as null, so reading it before any load or assignment gives null, not an empty
        /// string.
        /// </summary>
        public string CallType {
            get { return m_CallType; }
            set {
              m_CallType = value;
              m_IsCallTypeDefault = false;
            }
        }
        

        public string ActionPreviousCode {
            get { return m_ActionPreviousCode; }
            set {
              m_ActionPreviousCode = value;
              m_IsActionPreviousCodeDefault = false;
            }
        }
        

        /// <summary>
        /// Resolves the saved reference against Instance.Model the first time it is read, then
        /// keeps the result. After LoadFrom only the reference is present, so this first read needs
        /// Parent to be set. If the lookup yields null, the next read tries again.
        /// </summary>
        public KBObject GxObject {
            get {
                if ((m_GxObject == null) && (m_GxObjectReference != null)) {
                    m_GxObject = m_GxObjectReference.GetKBObject(Instance.Model);
                }
                return m_GxObject;
            }
            // Keeps the object and the reference in step. A null value clears both; any other
            // value gets a fresh reference built from it, which is what SaveTo writes later.
            set {
                m_GxObject = value;
                m_GxObjectReference = (value != null) ? new KBObjectReference(value) : null;
                m_IsGxObjectDefault = false;
            }
        }
        

        /// <summary>
        /// Reads through GxObject, so it may trigger the lazy lookup. Gives null when no object is
        /// set or the reference does not resolve.
        /// </summary>
        public string GxObjectName {
            get {
                if (GxObject != null) {
                    return GxObject.Name;
                }
                return null;
            }
        }
        

        /// <summary>
        /// Same lazy resolution as GxObject, through this element's own Instance.
        /// </summary>
        public KBObject ExternalObject {
            get {
                if ((m_ExternalObject == null) && (m_ExternalObjectReference != null)) {
                    m_ExternalObject = m_ExternalObjectReference.GetKBObject(Instance.Model);
                }
                return m_ExternalObject;
            }
            // Also caches the name, so ExternalObjectName does not need the model. A null value
            // clears all three fields.
            set {
                m_ExternalObject = value;
                m_ExternalObjectReference = (value != null) ? new KBObjectReference(value) : null;
                m_ExternalObjectName = (value != null) ? value.Name : null;
                m_IsExternalObjectDefault = false;
            }
        }
        

        /// <summary>
        /// Asks the reference for only the name instead of loading the object, then caches it. This
        /// path is taken after LoadFrom, which sets only the reference.
        /// </summary>
        public string ExternalObjectName {
            get {
                if (m_ExternalObjectName == null && (m_ExternalObjectReference != null))
                {
                    m_ExternalObjectName = m_ExternalObjectReference.GetName(Instance.Model);
                }
                return m_ExternalObjectName;
            }
        }
        

        /// <summary>
        /// Starts as null, like CallType, and is omitted on save while it stays null.
        /// </summary>
        public string Subroutine {
            get { return m_Subroutine; }
            set {
              m_Subroutine = value;
              m_IsSubroutineDefault = false;
            }
        }
        

        public string Event {
            get { return m_Event; }
            set {
              m_Event = value;
              m_IsEventDefault = false;
            }
        }
        

        /// <summary>
        /// The expected values are in TargetValue, and the value starts at Self. Nothing checks an
        /// assigned value against that list.
        /// </summary>
        public string Target {
            get { return m_Target; }
            set {
              m_Target = value;
              m_IsTargetDefault = false;
            }
        }
        

        /// <summary>
        /// Starts as the literal "&lt;default&gt;", the same text as EvaluateLinkValue.Default.
        /// </summary>
        public string EvaluateLink {
            get { return m_EvaluateLink; }
            set {
              m_EvaluateLink = value;
              m_IsEvaluateLinkDefault = false;
            }
        }
        

        public string PopupWidth {
            get { return m_PopupWidth; }
            set {
              m_PopupWidth = value;
              m_IsPopupWidthDefault = false;
            }
        }
        

        public string PopupHeight {
            get { return m_PopupHeight; }
            set {
              m_PopupHeight = value;
              m_IsPopupHeightDefault = false;
            }
        }
        

        /// <summary>
        /// The expected values are in PopupBehaviourValue, and the value starts at
        /// "&lt;default&gt;".
        /// </summary>
        public string PopupBehaviour {
            get { return m_PopupBehaviour; }
            set {
              m_PopupBehaviour = value;
              m_IsPopupBehaviourDefault = false;
            }
        }
        

        public string ActionPostCode {
            get { return m_ActionPostCode; }
            set {
              m_ActionPostCode = value;
              m_IsActionPostCodeDefault = false;
            }
        }
        

        public string PreviousCodeGridSave {
            get { return m_PreviousCodeGridSave; }
            set {
              m_PreviousCodeGridSave = value;
              m_IsPreviousCodeGridSaveDefault = false;
            }
        }
        

        /// <summary>
        /// A bool is never null, so once this flag is cleared SaveTo always writes the value,
        /// whether true or false.
        /// </summary>
        public bool CheckSecurity {
            get { return m_CheckSecurity; }
            set {
              m_CheckSecurity = value;
              m_IsCheckSecurityDefault = false;
            }
        }
        

        /// <summary>
        /// The expected values are in EvaluateSecurityValue, and the value starts at Start.
        /// </summary>
        public string EvaluateSecurity {
            get { return m_EvaluateSecurity; }
            set {
              m_EvaluateSecurity = value;
              m_IsEvaluateSecurityDefault = false;
            }
        }
        

        public string PreviousCodeSecurity {
            get { return m_PreviousCodeSecurity; }
            set {
              m_PreviousCodeSecurity = value;
              m_IsPreviousCodeSecurityDefault = false;
            }
        }
        

        public string FunctionCode {
            get { return m_FunctionCode; }
            set {
              m_FunctionCode = value;
              m_IsFunctionCodeDefault = false;
            }
        }
        

        /// <summary>
        /// The expected values are in FunctionCodeTypeValue, and the value starts at Constant.
        /// </summary>
        public string FunctionCodeType {
            get { return m_FunctionCodeType; }
            set {
              m_FunctionCodeType = value;
              m_IsFunctionCodeTypeDefault = false;
            }
        }
        

        public string ConditionSecurity {
            get { return m_ConditionSecurity; }
            set {
              m_ConditionSecurity = value;
              m_IsConditionSecurityDefault = false;
            }
        }
        

        public string ErrorSecurity {
            get { return m_ErrorSecurity; }
            set {
              m_ErrorSecurity = value;
              m_IsErrorSecurityDefault = false;
            }
        }
        

        /// <summary>
        /// Starts false. Like the other booleans, it is written on save as soon as its flag is
        /// cleared.
        /// </summary>
        public bool InGrid {
            get { return m_InGrid; }
            set {
              m_InGrid = value;
              m_IsInGridDefault = false;
            }
        }
        

        public bool CheckRowSelected {
            get { return m_CheckRowSelected; }
            set {
              m_CheckRowSelected = value;
              m_IsCheckRowSelectedDefault = false;
            }
        }
        

        public bool MultiRowSelection {
            get { return m_MultiRowSelection; }
            set {
              m_MultiRowSelection = value;
              m_IsMultiRowSelectionDefault = false;
            }
        }
        

        /// <summary>
        /// The expected values are in SaveRowsValue. The initial "SDT as First Parameter" is
        /// SaveRowsValue.SDTAsFirstParameter.
        /// </summary>
        public string SaveRows {
            get { return m_SaveRows; }
            set {
              m_SaveRows = value;
              m_IsSaveRowsDefault = false;
            }
        }
        

        /// <summary>
        /// The expected values are in SelectRowsValue, and the value starts at SelectedRows.
        /// </summary>
        public string SelectRows {
            get { return m_SelectRows; }
            set {
              m_SelectRows = value;
              m_IsSelectRowsDefault = false;
            }
        }
        

        /// <summary>
        /// The expected values are in ForceRowSelectionValue, and the value starts at the literal
        /// "&lt;default&gt;".
        /// </summary>
        public string ForceRowSelection {
            get { return m_ForceRowSelection; }
            set {
              m_ForceRowSelection = value;
              m_IsForceRowSelectionDefault = false;
            }
        }
        

        public bool ErrorIfNoSelected {
            get { return m_ErrorIfNoSelected; }
            set {
              m_ErrorIfNoSelected = value;
              m_IsErrorIfNoSelectedDefault = false;
            }
        }
        

        public string ExecuteCondition {
            get { return m_ExecuteCondition; }
            set {
              m_ExecuteCondition = value;
              m_IsExecuteConditionDefault = false;
            }
        }
        

        public string ConditionRowSelection {
            get { return m_ConditionRowSelection; }
            set {
              m_ConditionRowSelection = value;
              m_IsConditionRowSelectionDefault = false;
            }
        }
        

        public string MultiRowPreviousCode {
            get { return m_MultiRowPreviousCode; }
            set {
              m_MultiRowPreviousCode = value;
              m_IsMultiRowPreviousCodeDefault = false;
            }
        }
        

        public string MultiRowPostCode {
            get { return m_MultiRowPostCode; }
            set {
              m_MultiRowPostCode = value;
              m_IsMultiRowPostCodeDefault = false;
            }
        }
        

        public bool ClearRowSelectionAfterExecution {
            get { return m_ClearRowSelectionAfterExecution; }
            set {
              m_ClearRowSelectionAfterExecution = value;
              m_IsClearRowSelectionAfterExecutionDefault = false;
            }
        }
        

        /// <summary>
        /// Attaches the assigned object by setting its Parent to this, so its own Instance lookup
        /// climbs through this element.
        /// </summary>
        public ParametersElement Parameters {
            get { return m_Parameters; }
            set {
                m_Parameters = value;
                m_Parameters.Parent = this;
            }
        }
        

        /// <summary>
        /// Attaches the assigned object as its child in the same way as Parameters.
        /// </summary>
        public ActionConditionalCallsElement ActionConditionalCalls {
            get { return m_ActionConditionalCalls; }
            set {
                m_ActionConditionalCalls = value;
                m_ActionConditionalCalls.Parent = this;
            }
        }
        

        /// <summary>
        /// Read-only. The collection object is replaced only by Initialize; its content changes
        /// through Add or AddHelpParagraph.
        /// </summary>
        public HelpElement Help {
            get { return m_Help; }
        }
        

        public DocumentationElement Documentation {
            get { return m_Documentation; }
        }
        

        /// <summary>
        /// Creates an empty paragraph, appends it to the end of Help and returns it for the caller
        /// to fill. Its position in Help is the index GetElement uses to reach it.
        /// </summary>
        public HelpParagraphElement AddHelpParagraph()
        {
            HelpParagraphElement newElement = new HelpParagraphElement();
            m_Help.Add(newElement);
            return newElement;
        }
        

        /// <summary>
        /// Works like AddHelpParagraph: the new content item is appended to the end of
        /// Documentation and returned for the caller to fill.
        /// </summary>
        public DocumentationContentElement AddDocumentationContent()
        {
            DocumentationContentElement newElement = new DocumentationContentElement();
            m_Documentation.Add(newElement);
            return newElement;
        }
        

        /// <summary>
        /// Public to read, writable only inside the assembly. LoadFrom and SaveTo keep it in line
        /// with the last element used.
        /// </summary>
        public string InternalPath
        {
            get { return m_InternalPath; }
            internal set { m_InternalPath = value; }
        }


        /// <summary>
        /// Replaces all state with what the element holds. After the type check it resets through
        /// Initialize, copies each attribute value together with whether that attribute is at its
        /// default, then rebuilds the children. Calling it twice on the same object does not
        /// duplicate help or documentation items, because Initialize empties both collections
        /// first.
        /// </summary>
        internal void LoadFrom(PatternInstanceElement element) {
            InternalPath = element.InternalPath;
            if (element == null) {
                throw new ArgumentNullException("element");
            }
            // Accepts only an element whose Type is exactly "ComboAction". Any other type throws
            // PatternInstanceException, with this class's full name in the message.
            if (element.Type != "ComboAction") {
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "ComboAction"));
            }
            
            Initialize();
            
            // Records the element's own name, replacing "<Unknown>".
            m_ElementName = element.Name;
            
            // For each setting, the value comes from GetPropertyValue with the field's type and
            // the flag from IsPropertyDefault, both under the same attribute name. These names are
            // the ones SaveTo writes.
            m_Name = element.Attributes.GetPropertyValue<string>("name");
            m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
            m_Caption = element.Attributes.GetPropertyValue<string>("caption");
            m_IsCaptionDefault = element.Attributes.IsPropertyDefault("caption");
            m_PreviousCode = element.Attributes.GetPropertyValue<string>("previousCode");
            m_IsPreviousCodeDefault = element.Attributes.IsPropertyDefault("previousCode");
            m_Condition = element.Attributes.GetPropertyValue<string>("condition");
            m_IsConditionDefault = element.Attributes.IsPropertyDefault("condition");
            m_ConditionPostCode = element.Attributes.GetPropertyValue<string>("conditionPostCode");
            m_IsConditionPostCodeDefault = element.Attributes.IsPropertyDefault("conditionPostCode");
            m_EvaluateCondition = element.Attributes.GetPropertyValue<string>("evaluateCondition");
            m_IsEvaluateConditionDefault = element.Attributes.IsPropertyDefault("evaluateCondition");
            m_ErrorMessage = element.Attributes.GetPropertyValue<string>("errorMessage");
            m_IsErrorMessageDefault = element.Attributes.IsPropertyDefault("errorMessage");
            m_MessageType = element.Attributes.GetPropertyValue<string>("messageType");
            m_IsMessageTypeDefault = element.Attributes.IsPropertyDefault("messageType");
            m_Confirm = element.Attributes.GetPropertyValue<string>("confirm");
            m_IsConfirmDefault = element.Attributes.IsPropertyDefault("confirm");
            m_ConfirmType = element.Attributes.GetPropertyValue<string>("confirmType");
            m_IsConfirmTypeDefault = element.Attributes.IsPropertyDefault("confirmType");
            m_ConfirmCondition = element.Attributes.GetPropertyValue<string>("confirmCondition");
            m_IsConfirmConditionDefault = element.Attributes.IsPropertyDefault("confirmCondition");
            m_CallType = element.Attributes.GetPropertyValue<string>("callType");
            m_IsCallTypeDefault = element.Attributes.IsPropertyDefault("callType");
            m_ActionPreviousCode = element.Attributes.GetPropertyValue<string>("actionPreviousCode");
            m_IsActionPreviousCodeDefault = element.Attributes.IsPropertyDefault("actionPreviousCode");
            // For the two object settings only the references are read, under gxObjectReference
            // and externalObjectReference, while their flags are read under gxObject and
            // externalObject. The KBObject fields and the external name stay null until first
            // read.
            m_GxObjectReference = element.Attributes.GetPropertyValue<KBObjectReference>("gxObjectReference");
            m_IsGxObjectDefault = element.Attributes.IsPropertyDefault("gxObject");
            m_ExternalObjectReference = element.Attributes.GetPropertyValue<KBObjectReference>("externalObjectReference");
            m_IsExternalObjectDefault = element.Attributes.IsPropertyDefault("externalObject");
            m_Subroutine = element.Attributes.GetPropertyValue<string>("subroutine");
            m_IsSubroutineDefault = element.Attributes.IsPropertyDefault("subroutine");
            m_Event = element.Attributes.GetPropertyValue<string>("event");
            m_IsEventDefault = element.Attributes.IsPropertyDefault("event");
            m_Target = element.Attributes.GetPropertyValue<string>("target");
            m_IsTargetDefault = element.Attributes.IsPropertyDefault("target");
            m_EvaluateLink = element.Attributes.GetPropertyValue<string>("evaluateLink");
            m_IsEvaluateLinkDefault = element.Attributes.IsPropertyDefault("evaluateLink");
            m_PopupWidth = element.Attributes.GetPropertyValue<string>("popupWidth");
            m_IsPopupWidthDefault = element.Attributes.IsPropertyDefault("popupWidth");
            m_PopupHeight = element.Attributes.GetPropertyValue<string>("popupHeight");
            m_IsPopupHeightDefault = element.Attributes.IsPropertyDefault("popupHeight");
            m_PopupBehaviour = element.Attributes.GetPropertyValue<string>("popupBehaviour");
            m_IsPopupBehaviourDefault = element.Attributes.IsPropertyDefault("popupBehaviour");
            m_ActionPostCode = element.Attributes.GetPropertyValue<string>("actionPostCode");
            m_IsActionPostCodeDefault = element.Attributes.IsPropertyDefault("actionPostCode");
            m_PreviousCodeGridSave = element.Attributes.GetPropertyValue<string>("previousCodeGridSave");
            m_IsPreviousCodeGridSaveDefault = element.Attributes.IsPropertyDefault("previousCodeGridSave");
            m_CheckSecurity = element.Attributes.GetPropertyValue<bool>("checkSecurity");
            m_IsCheckSecurityDefault = element.Attributes.IsPropertyDefault("checkSecurity");
            m_EvaluateSecurity = element.Attributes.GetPropertyValue<string>("evaluateSecurity");
            m_IsEvaluateSecurityDefault = element.Attributes.IsPropertyDefault("evaluateSecurity");
            m_PreviousCodeSecurity = element.Attributes.GetPropertyValue<string>("previousCodeSecurity");
            m_IsPreviousCodeSecurityDefault = element.Attributes.IsPropertyDefault("previousCodeSecurity");
            m_FunctionCode = element.Attributes.GetPropertyValue<string>("functionCode");
            m_IsFunctionCodeDefault = element.Attributes.IsPropertyDefault("functionCode");
            m_FunctionCodeType = element.Attributes.GetPropertyValue<string>("functionCodeType");
            m_IsFunctionCodeTypeDefault = element.Attributes.IsPropertyDefault("functionCodeType");
            m_ConditionSecurity = element.Attributes.GetPropertyValue<string>("conditionSecurity");
            m_IsConditionSecurityDefault = element.Attributes.IsPropertyDefault("conditionSecurity");
            m_ErrorSecurity = element.Attributes.GetPropertyValue<string>("errorSecurity");
            m_IsErrorSecurityDefault = element.Attributes.IsPropertyDefault("errorSecurity");
            m_InGrid = element.Attributes.GetPropertyValue<bool>("inGrid");
            m_IsInGridDefault = element.Attributes.IsPropertyDefault("inGrid");
            m_CheckRowSelected = element.Attributes.GetPropertyValue<bool>("checkRowSelected");
            m_IsCheckRowSelectedDefault = element.Attributes.IsPropertyDefault("checkRowSelected");
            m_MultiRowSelection = element.Attributes.GetPropertyValue<bool>("multiRowSelection");
            m_IsMultiRowSelectionDefault = element.Attributes.IsPropertyDefault("multiRowSelection");
            m_SaveRows = element.Attributes.GetPropertyValue<string>("saveRows");
            m_IsSaveRowsDefault = element.Attributes.IsPropertyDefault("saveRows");
            m_SelectRows = element.Attributes.GetPropertyValue<string>("selectRows");
            m_IsSelectRowsDefault = element.Attributes.IsPropertyDefault("selectRows");
            m_ForceRowSelection = element.Attributes.GetPropertyValue<string>("forceRowSelection");
            m_IsForceRowSelectionDefault = element.Attributes.IsPropertyDefault("forceRowSelection");
            m_ErrorIfNoSelected = element.Attributes.GetPropertyValue<bool>("errorIfNoSelected");
            m_IsErrorIfNoSelectedDefault = element.Attributes.IsPropertyDefault("errorIfNoSelected");
            m_ExecuteCondition = element.Attributes.GetPropertyValue<string>("executeCondition");
            m_IsExecuteConditionDefault = element.Attributes.IsPropertyDefault("executeCondition");
            m_ConditionRowSelection = element.Attributes.GetPropertyValue<string>("conditionRowSelection");
            m_IsConditionRowSelectionDefault = element.Attributes.IsPropertyDefault("conditionRowSelection");
            m_MultiRowPreviousCode = element.Attributes.GetPropertyValue<string>("multiRowPreviousCode");
            m_IsMultiRowPreviousCodeDefault = element.Attributes.IsPropertyDefault("multiRowPreviousCode");
            m_MultiRowPostCode = element.Attributes.GetPropertyValue<string>("multiRowPostCode");
            m_IsMultiRowPostCodeDefault = element.Attributes.IsPropertyDefault("multiRowPostCode");
            m_ClearRowSelectionAfterExecution = element.Attributes.GetPropertyValue<bool>("clearRowSelectionAfterExecution");
            m_IsClearRowSelectionAfterExecutionDefault = element.Attributes.IsPropertyDefault("clearRowSelectionAfterExecution");
            
            // Children are matched by name, and any name outside the four cases is ignored. If the
            // element holds a second parameters or actionConditionalCalls child, the last one
            // loaded replaces the earlier one through the setter.
            foreach (PatternInstanceElement child in element.Children) {
                switch (child.Name) {
                    case "parameters":
                        // The child object is loaded fully before the setter attaches it to this
                        // element.
                        ParametersElement parameters = new ParametersElement();
                        parameters.LoadFrom(child);
                        Parameters = parameters;
                    break;
                    case "actionConditionalCalls":
                        ActionConditionalCallsElement actionConditionalCalls = new ActionConditionalCallsElement();
                        actionConditionalCalls.LoadFrom(child);
                        ActionConditionalCalls = actionConditionalCalls;
                    break;
                    case "help":
                        // The grandchildren are loaded one by one and appended in document order,
                        // so a saved paragraph list comes back in the same order and at the same
                        // indexes.
                        foreach (PatternInstanceElement grandChild in child.Children) {
                            HelpParagraphElement newElement = new HelpParagraphElement();
                            newElement.LoadFrom(grandChild);
                            this.Help.Add(newElement);
                        }
                    break;
                    case "documentation":
                        // Documentation contents are rebuilt in the same way as help paragraphs,
                        // appended in document order.
                        foreach (PatternInstanceElement grandChild in child.Children) {
                            DocumentationContentElement newElement = new DocumentationContentElement();
                            newElement.LoadFrom(grandChild);
                            this.Documentation.Add(newElement);
                        }
                    break;
                }
            }
        }
        

        /// <summary>
        /// Writes this object into an element of type ComboAction. It checks the type, calls
        /// element.Initialize, marks the element as serializing, writes the attributes that are not
        /// at their default, appends child nodes, takes the element's InternalPath and finally
        /// clears the serializing mark.
        /// </summary>
        internal void SaveTo(PatternInstanceElement element) {
            if (element == null) {
                throw new ArgumentNullException("element");
            }
            // The same type rule as LoadFrom applies, so only "ComboAction" elements can be
            // written.
            if (element.Type != "ComboAction") {
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "ComboAction"));
            }
            
            element.Initialize();
            
            // The mark is set with SilentSetPropertyValue here and removed with
            // SilentResetProperty at the end, bracketing all attribute and child writes.
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
            
            // The attribute names match the ones LoadFrom reads values from, in the same order.
            SaveAttribute(element, "name", m_Name, m_IsNameDefault);
            SaveAttribute(element, "caption", m_Caption, m_IsCaptionDefault);
            SaveAttribute(element, "previousCode", m_PreviousCode, m_IsPreviousCodeDefault);
            SaveAttribute(element, "condition", m_Condition, m_IsConditionDefault);
            SaveAttribute(element, "conditionPostCode", m_ConditionPostCode, m_IsConditionPostCodeDefault);
            SaveAttribute(element, "evaluateCondition", m_EvaluateCondition, m_IsEvaluateConditionDefault);
            SaveAttribute(element, "errorMessage", m_ErrorMessage, m_IsErrorMessageDefault);
            SaveAttribute(element, "messageType", m_MessageType, m_IsMessageTypeDefault);
            SaveAttribute(element, "confirm", m_Confirm, m_IsConfirmDefault);
            SaveAttribute(element, "confirmType", m_ConfirmType, m_IsConfirmTypeDefault);
            SaveAttribute(element, "confirmCondition", m_ConfirmCondition, m_IsConfirmConditionDefault);
            SaveAttribute(element, "callType", m_CallType, m_IsCallTypeDefault);
            SaveAttribute(element, "actionPreviousCode", m_ActionPreviousCode, m_IsActionPreviousCodeDefault);
            // Only the references are written, never the KBObject fields or the cached external
            // name. A GxObject assigned through its setter always has a reference, so it is saved.
            SaveAttribute(element, "gxObjectReference", m_GxObjectReference, m_IsGxObjectDefault);
            SaveAttribute(element, "externalObjectReference", m_ExternalObjectReference, m_IsExternalObjectDefault);
            SaveAttribute(element, "subroutine", m_Subroutine, m_IsSubroutineDefault);
            SaveAttribute(element, "event", m_Event, m_IsEventDefault);
            SaveAttribute(element, "target", m_Target, m_IsTargetDefault);
            SaveAttribute(element, "evaluateLink", m_EvaluateLink, m_IsEvaluateLinkDefault);
            SaveAttribute(element, "popupWidth", m_PopupWidth, m_IsPopupWidthDefault);
            SaveAttribute(element, "popupHeight", m_PopupHeight, m_IsPopupHeightDefault);
            SaveAttribute(element, "popupBehaviour", m_PopupBehaviour, m_IsPopupBehaviourDefault);
            SaveAttribute(element, "actionPostCode", m_ActionPostCode, m_IsActionPostCodeDefault);
            SaveAttribute(element, "previousCodeGridSave", m_PreviousCodeGridSave, m_IsPreviousCodeGridSaveDefault);
            SaveAttribute(element, "checkSecurity", m_CheckSecurity, m_IsCheckSecurityDefault);
            SaveAttribute(element, "evaluateSecurity", m_EvaluateSecurity, m_IsEvaluateSecurityDefault);
            SaveAttribute(element, "previousCodeSecurity", m_PreviousCodeSecurity, m_IsPreviousCodeSecurityDefault);
            SaveAttribute(element, "functionCode", m_FunctionCode, m_IsFunctionCodeDefault);
            SaveAttribute(element, "functionCodeType", m_FunctionCodeType, m_IsFunctionCodeTypeDefault);
            SaveAttribute(element, "conditionSecurity", m_ConditionSecurity, m_IsConditionSecurityDefault);
            SaveAttribute(element, "errorSecurity", m_ErrorSecurity, m_IsErrorSecurityDefault);
            SaveAttribute(element, "inGrid", m_InGrid, m_IsInGridDefault);
            SaveAttribute(element, "checkRowSelected", m_CheckRowSelected, m_IsCheckRowSelectedDefault);
            SaveAttribute(element, "multiRowSelection", m_MultiRowSelection, m_IsMultiRowSelectionDefault);
            SaveAttribute(element, "saveRows", m_SaveRows, m_IsSaveRowsDefault);
            SaveAttribute(element, "selectRows", m_SelectRows, m_IsSelectRowsDefault);
            SaveAttribute(element, "forceRowSelection", m_ForceRowSelection, m_IsForceRowSelectionDefault);
            SaveAttribute(element, "errorIfNoSelected", m_ErrorIfNoSelected, m_IsErrorIfNoSelectedDefault);
            SaveAttribute(element, "executeCondition", m_ExecuteCondition, m_IsExecuteConditionDefault);
            SaveAttribute(element, "conditionRowSelection", m_ConditionRowSelection, m_IsConditionRowSelectionDefault);
            SaveAttribute(element, "multiRowPreviousCode", m_MultiRowPreviousCode, m_IsMultiRowPreviousCodeDefault);
            SaveAttribute(element, "multiRowPostCode", m_MultiRowPostCode, m_IsMultiRowPostCodeDefault);
            SaveAttribute(element, "clearRowSelectionAfterExecution", m_ClearRowSelectionAfterExecution, m_IsClearRowSelectionAfterExecutionDefault);
            
            // Optional children are added only when present, each under the same name LoadFrom
            // switches on, and each fills its own node through its SaveTo.
            if (m_Parameters != null) {
                PatternInstanceElement child = element.Children.AddNewElement("parameters");
                m_Parameters.SaveTo(child);
            }
            if (m_ActionConditionalCalls != null) {
                PatternInstanceElement child = element.Children.AddNewElement("actionConditionalCalls");
                m_ActionConditionalCalls.SaveTo(child);
            }
            // The help node is created only when there is at least one paragraph. With zero
            // paragraphs the loop body never runs, so the lookup by "help" below is never reached.
            // For example, two paragraphs give one help node holding two paragraph nodes, in list
            // order.
            if (m_Help != null) {
                if (m_Help.Count > 0) element.Children.AddNewElement("help");
                foreach (HelpParagraphElement item in this.Help) {
                    PatternInstanceElement grandChild = element.Children["help"].Children.AddNewElement("paragraph");
                    item.SaveTo(grandChild);
                }
            }
            // Follows the same scheme as help, with each documentation item saved as a "content"
            // grandchild.
            if (m_Documentation != null) {
                if (m_Documentation.Count > 0) element.Children.AddNewElement("documentation");
                foreach (DocumentationContentElement item in this.Documentation) {
                    PatternInstanceElement grandChild = element.Children["documentation"].Children.AddNewElement("content");
                    item.SaveTo(grandChild);
                }
            }
            
            // Taken after the children are written, so InternalPath matches the element this
            // object was just saved into.
            InternalPath = element.InternalPath;
            
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        /// <summary>
        /// Writes an attribute only when its flag shows it was set and the value is not null.
        /// Example: a fresh element has Target "Self" with its flag true, so nothing is written.
        /// After Target = "Self" the flag is false and target is written as "Self". A CallType left
        /// null is skipped even after its flag is cleared.
        /// </summary>
        void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault) {
            if (!isAttDefault && attValue != null) {
                element.Attributes[attName] = attValue;
            }
        }
        

        /// <summary>
        /// Builds a new, unattached element: Parent and InternalPath are not copied, and
        /// ElementName stays "&lt;Unknown&gt;". Every value goes through its public setter, so the
        /// copy flags each of these settings as explicitly set, including those still at their
        /// default in the source.
        /// </summary>
        public ComboActionElement Clone() {
            ComboActionElement newElement = new ComboActionElement();
            newElement.Name = this.Name;
            newElement.Caption = this.Caption;
            newElement.PreviousCode = this.PreviousCode;
            newElement.Condition = this.Condition;
            newElement.ConditionPostCode = this.ConditionPostCode;
            newElement.EvaluateCondition = this.EvaluateCondition;
            newElement.ErrorMessage = this.ErrorMessage;
            newElement.MessageType = this.MessageType;
            newElement.Confirm = this.Confirm;
            newElement.ConfirmType = this.ConfirmType;
            newElement.ConfirmCondition = this.ConfirmCondition;
            newElement.CallType = this.CallType;
            newElement.ActionPreviousCode = this.ActionPreviousCode;
            // These lines read the source getters, which may resolve the references through the
            // source's Instance. The copy then builds new references from the resolved objects,
            // and a reference that does not resolve becomes null in the copy.
            newElement.GxObject = this.GxObject;
            newElement.ExternalObject = this.ExternalObject;
            newElement.Subroutine = this.Subroutine;
            newElement.Event = this.Event;
            newElement.Target = this.Target;
            newElement.EvaluateLink = this.EvaluateLink;
            newElement.PopupWidth = this.PopupWidth;
            newElement.PopupHeight = this.PopupHeight;
            newElement.PopupBehaviour = this.PopupBehaviour;
            newElement.ActionPostCode = this.ActionPostCode;
            newElement.PreviousCodeGridSave = this.PreviousCodeGridSave;
            newElement.CheckSecurity = this.CheckSecurity;
            newElement.EvaluateSecurity = this.EvaluateSecurity;
            newElement.PreviousCodeSecurity = this.PreviousCodeSecurity;
            newElement.FunctionCode = this.FunctionCode;
            newElement.FunctionCodeType = this.FunctionCodeType;
            newElement.ConditionSecurity = this.ConditionSecurity;
            newElement.ErrorSecurity = this.ErrorSecurity;
            newElement.InGrid = this.InGrid;
            newElement.CheckRowSelected = this.CheckRowSelected;
            newElement.MultiRowSelection = this.MultiRowSelection;
            newElement.SaveRows = this.SaveRows;
            newElement.SelectRows = this.SelectRows;
            newElement.ForceRowSelection = this.ForceRowSelection;
            newElement.ErrorIfNoSelected = this.ErrorIfNoSelected;
            newElement.ExecuteCondition = this.ExecuteCondition;
            newElement.ConditionRowSelection = this.ConditionRowSelection;
            newElement.MultiRowPreviousCode = this.MultiRowPreviousCode;
            newElement.MultiRowPostCode = this.MultiRowPostCode;
            newElement.ClearRowSelectionAfterExecution = this.ClearRowSelectionAfterExecution;
            // Parameters and conditional calls are copied through their own Clone and attached by
            // the setters. Help and documentation items are cloned one by one into the copy's new
            // collections, in the same order.
            if (this.Parameters != null) {
                newElement.Parameters = this.Parameters.Clone();
            }
            if (this.ActionConditionalCalls != null) {
                newElement.ActionConditionalCalls = this.ActionConditionalCalls.Clone();
            }
            foreach (HelpParagraphElement item in this.Help) {
                newElement.Help.Add(item.Clone());
            }
            foreach (DocumentationContentElement item in this.Documentation) {
                newElement.Documentation.Add(item.Clone());
            }
            return newElement;
        }
        
        /// <summary>
        /// The interface form returns the same typed copy.
        /// </summary>
        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone() {
            return Clone();
        }
        
        /// <summary>
        /// Walks a list of path segments, removing each segment it uses from the caller's list, so
        /// the list passed in is shorter on return. An empty list means this element itself.
        /// </summary>
        internal object GetElement(List<string> path) {
            if (path.Count == 0) {
                return this;
            }
            string elementPath;
            int i;
            // ParseChildPath splits each segment into a child name and an index. For parameters
            // and actionConditionalCalls the index is not used, and the rest of the path goes to
            // that child.
            PXWorkWithInstance.ParseChildPath(path[0], out elementPath, out i);
            // The segment is removed before dispatch, so each child sees only the segments below
            // it.
            path.RemoveAt(0);
            switch (elementPath) {
                case "parameters":
                    string subPath;
                    int subIndex;
                    // A missing optional child gives null rather than an exception.
                    if (Parameters != null) {
                        return Parameters.GetElement(path);
                    }
                    return null;
                case "actionConditionalCalls":
                    if (ActionConditionalCalls != null) {
                        return ActionConditionalCalls.GetElement(path);
                    }
                    return null;
                // If nothing follows help, the whole collection is returned. Otherwise the next
                // segment must name paragraph, its index picks the item and the rest of the path
                // goes to that item. With two paragraphs, index 1 reaches Help[1], while index 2
                // or a negative index gives null.
                case "help":
                    if (path.Count == 0) {
                        return Help;
                    }
                    PXWorkWithInstance.ParseChildPath(path[0], out subPath, out subIndex);
                    // Any other item name under help throws, with both segment names in the
                    // message.
                    if (subPath != "paragraph") {
                        throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementPath + "/" + subPath, this.GetType()));
                    }
                    path.RemoveAt(0);
                    if (Help != null && subIndex >= 0 && subIndex < Help.Count) {
                        return Help[subIndex].GetElement(path);
                    }
                    return null;
                // Works like the help case, with content as the only item name accepted.
                case "documentation":
                    if (path.Count == 0) {
                        return Documentation;
                    }
                    PXWorkWithInstance.ParseChildPath(path[0], out subPath, out subIndex);
                    if (subPath != "content") {
                        throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementPath + "/" + subPath, this.GetType()));
                    }
                    path.RemoveAt(0);
                    if (Documentation != null && subIndex >= 0 && subIndex < Documentation.Count) {
                        return Documentation[subIndex].GetElement(path);
                    }
                    return null;
            }
            // Reached for any first segment that is not one of the four child names.
            throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementPath, this.GetType()));
        }

        /// <summary>
        /// Example: Name "Save" with a GxObject named "MyProc" gives "Action: Save (MyProc)". With
        /// no object the parentheses are empty, because string.Format prints null as nothing.
        /// Reading GxObjectName here may trigger the lazy object lookup.
        /// </summary>
        public override string ToString() {
            return string.Format(CultureInfo.CurrentCulture, "Action: {0} ({1})", this.Name, this.GxObjectName);
        }

        
        /// <summary>
        /// These are the values for ConfirmType, which Initialize starts at Constant. Like the
        /// other value lists below, nothing in this class enforces them.
        /// </summary>
        public static class ConfirmTypeValue {
            public const string Constant = "Constant";
            public const string Variable = "Variable";
        }


        /// <summary>
        /// These are the values for EvaluateCondition, which Initialize starts at Default.
        /// </summary>
        public static class EvaluateConditionValue {
            public const string Default = "Default";
            public const string Load = "Load";
            public const string Event = "Event";
            public const string Both = "Both";
        }


        /// <summary>
        /// These are the values for EvaluateLink. Default is the literal "&lt;default&gt;" that
        /// Initialize uses.
        /// </summary>
        public static class EvaluateLinkValue {
            public const string Default = "<default>";
            public const string Event = "Event";
        }


        /// <summary>
        /// These are the values for EvaluateSecurity, which Initialize starts at Start.
        /// </summary>
        public static class EvaluateSecurityValue {
            public const string Start = "Start";
            public const string Load = "Load";
            public const string Event = "Event";
        }


        /// <summary>
        /// These are the values for ForceRowSelection, which starts at the "&lt;default&gt;" text.
        /// </summary>
        public static class ForceRowSelectionValue {
            public const string Default = "<default>";
            public const string True = "True";
        }


        /// <summary>
        /// These are the values for FunctionCodeType, which Initialize starts at Constant.
        /// </summary>
        public static class FunctionCodeTypeValue {
            public const string Constant = "Constant";
            public const string Variable = "Variable";
        }


        /// <summary>
        /// These are the values for MessageType, which Initialize starts at Constant.
        /// </summary>
        public static class MessageTypeValue {
            public const string Constant = "Constant";
            public const string Variable = "Variable";
        }


        /// <summary>
        /// These are the values for PopupBehaviour, which starts at the "&lt;default&gt;" text.
        /// </summary>
        public static class PopupBehaviourValue {
            public const string Default = "<default>";
            public const string Standard = "Standard";
            public const string Modal = "Modal";
        }


        /// <summary>
        /// These are the values for SaveRows, which Initialize starts at SDTAsFirstParameter.
        /// </summary>
        public static class SaveRowsValue {
            public const string SDTAsFirstParameter = "SDT as First Parameter";
            public const string SDTInWebSession = "SDT in WebSession";
            public const string SDTNowhere = "SDT Nowhere";
            public const string ExecuteOnEachLine = "Execute on Each Line";
        }


        /// <summary>
        /// These are the values for SelectRows, which Initialize starts at SelectedRows.
        /// </summary>
        public static class SelectRowsValue {
            public const string AllRows = "All Rows";
            public const string SelectedRows = "Selected Rows";
            public const string UnselectedRows = "Unselected Rows";
        }


        /// <summary>
        /// These are the values for Target, which Initialize starts at Self.
        /// </summary>
        public static class TargetValue {
            public const string Top = "Top";
            public const string Parent = "Parent";
            public const string Self = "Self";
            public const string New = "New";
            public const string Modal = "Modal";
        }
        

    }

}
