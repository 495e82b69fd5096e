/*
 * Holds the settings of one Action node in a pattern instance tree and moves them to and from a
 * PatternInstanceElement. Each property is kept as a value plus a flag that marks whether it still
 * holds its default. Initialize sets the defaults, LoadFrom reads values and flags from an
 * element, and SaveTo writes back only the values that are non-default and non-null. Image,
 * disabled image, GX object and external object values are persisted as KBObjectReference and
 * resolved on first read through Parent.Instance.Model, so Parent must be set before those getters
 * run. Child elements get this object as their Parent when assigned, and GetElement walks a path
 * of segments down into them.
 */
using Artech.Common.Collections;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace SyriVia.Patterns.PXParameterRequest
{
    /// <summary>
    /// Implements the Action pattern element. 
    /// </summary>
    public class ActionElement : IPXParameterRequestInstanceElement
    {
        #region Fields
        /// <summary>
        /// Name of the node this element was loaded from. It is "&lt;Unknown&gt;" after Initialize
        /// until LoadFrom overwrites it, and Clone does not copy it.
        /// </summary>
        protected string m_ElementName;
        private string m_Name;
        /// <summary>
        /// Each m_IsXDefault flag belongs to the value field just before it. True means the value
        /// was neither set through its property setter nor loaded as non-default, and SaveTo then
        /// writes nothing for that property.
        /// </summary>
        private bool m_IsNameDefault;
        private string m_ControlType;
        private bool m_IsControlTypeDefault;
        private string m_Execute;
        private bool m_IsExecuteDefault;
        private bool m_IncludeInMenuOptions;
        private bool m_IsIncludeInMenuOptionsDefault;
        private string m_Priority;
        private bool m_IsPriorityDefault;
        private string m_Caption;
        private bool m_IsCaptionDefault;
        private string m_DefinedImages;
        private bool m_IsDefinedImagesDefault;
        /// <summary>
        /// Cached object behind m_ImageReference. The reference is what LoadFrom and SaveTo use,
        /// and this field stays null after loading until the Image getter resolves it.
        /// </summary>
        private Image m_Image;
        private KBObjectReference m_ImageReference;
        private bool m_IsImageDefault;
        /// <summary>
        /// Cached object behind m_DisabledImageReference, filled lazily by the DisabledImage getter
        /// in the same way as m_Image.
        /// </summary>
        private Image m_DisabledImage;
        private KBObjectReference m_DisabledImageReference;
        private bool m_IsDisabledImageDefault;
        private string m_Tooltip;
        private bool m_IsTooltipDefault;
        private string m_ButtonClass;
        private bool m_IsButtonClassDefault;
        private string m_ButtonType;
        private bool m_IsButtonTypeDefault;
        private string m_ButtonTypeRelation;
        private bool m_IsButtonTypeRelationDefault;
        private string m_PreviousCode;
        private bool m_IsPreviousCodeDefault;
        private string m_Condition;
        private bool m_IsConditionDefault;
        private string m_EvaluateCondition;
        private bool m_IsEvaluateConditionDefault;
        private string m_ErrorMessage;
        private bool m_IsErrorMessageDefault;
        private string m_MessageType;
        private bool m_IsMessageTypeDefault;
        private string m_Confirm;
        private bool m_IsConfirmDefault;
        private string m_ConfirmType;
        private bool m_IsConfirmTypeDefault;
        private string m_ConfirmCondition;
        private bool m_IsConfirmConditionDefault;
        private string m_CallType;
        private bool m_IsCallTypeDefault;
        private string m_ActionPreviousCode;
        private bool m_IsActionPreviousCodeDefault;
        /// <summary>
        /// Cached object behind m_GxObjectReference. It is resolved on first read of GxObject, and
        /// only the reference is persisted.
        /// </summary>
        private KBObject m_GxObject;
        private KBObjectReference m_GxObjectReference;
        private bool m_IsGxObjectDefault;
        private KBObject m_ExternalObject;
        private KBObjectReference m_ExternalObjectReference;
        /// <summary>
        /// Cached name of the external object. The ExternalObject setter fills it, and the
        /// ExternalObjectName getter fills it from the reference after loading, so the name can be
        /// read without going through the ExternalObject getter.
        /// </summary>
        private string m_ExternalObjectName;
        private bool m_IsExternalObjectDefault;
        private string m_Subroutine;
        private bool m_IsSubroutineDefault;
        private string m_Event;
        private bool m_IsEventDefault;
        private string m_Target;
        private bool m_IsTargetDefault;
        private string m_EvaluateLink;
        private bool m_IsEvaluateLinkDefault;
        private string m_PopupWidth;
        private bool m_IsPopupWidthDefault;
        private string m_PopupHeight;
        private bool m_IsPopupHeightDefault;
        private string m_PopupBehaviour;
        private bool m_IsPopupBehaviourDefault;
        private string m_ActionPostCode;
        private bool m_IsActionPostCodeDefault;
        /// <summary>
        /// Bool properties box to a non-null object in SaveAttribute, so once set through the
        /// setter they are always written, even when the value is false.
        /// </summary>
        private bool m_CheckSecurity;
        private bool m_IsCheckSecurityDefault;
        private string m_EvaluateSecurity;
        private bool m_IsEvaluateSecurityDefault;
        private string m_PreviousCodeSecurity;
        private bool m_IsPreviousCodeSecurityDefault;
        private string m_FunctionCode;
        private bool m_IsFunctionCodeDefault;
        private string m_FunctionCodeType;
        private bool m_IsFunctionCodeTypeDefault;
        private string m_ConditionSecurity;
        private bool m_IsConditionSecurityDefault;
        private string m_ErrorSecurity;
        private bool m_IsErrorSecurityDefault;
        /// <summary>
        /// Optional child elements stay null until assigned or loaded, and SaveTo and GetElement
        /// skip the ones that are null.
        /// </summary>
        private ParametersElement m_Parameters;
        private ConditionalCallsElement m_ConditionalCalls;
        private ConditionalImagesElement m_ConditionalImages;
        private HelpElement m_Help;
        /// <summary>
        /// Documentation is the one child Initialize always creates, so it is non-null after
        /// construction and after every LoadFrom.
        /// </summary>
        private DocumentationElement m_Documentation;
        /// <summary>
        /// Set by the owning element through the internal setter. Instance and every lazy object
        /// lookup go through this parent chain.
        /// </summary>
        private IPXParameterRequestInstanceElement m_Parent;
        /// <summary>
        /// Path of the node last loaded from or saved to. LoadFrom and SaveTo refresh it, and Clone
        /// does not copy it.
        /// </summary>
        private string m_InternalPath;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes an instance of the ActionElement class.
        /// </summary>
        public ActionElement()
        {
            // Running Initialize here means every field holds its default and the documentation
            // child exists before any property is touched.
            Initialize();
        }
        /// <summary>
        /// Initializes an instance of the ActionElement class.
        /// </summary>
        /// <param name="name">The value to set to the Name property.</param>
        public ActionElement(string name)
        {
            // Initialize runs first so the defaults are in place. Name is then set through the
            // setter so that its default flag becomes false.
            Initialize();
            // Because this goes through the setter, even an empty name counts as non-default and
            // is written by SaveTo: "" is not null, so SaveAttribute keeps it.
            Name = name;
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Initializes the element with the default values.
        /// </summary>
        public void Initialize()
        {
            // Default name
            m_ElementName = "<Unknown>";

            // Properties
            m_Name = "";
            // With the flag true, SaveTo skips this property, so a freshly initialized element
            // serializes no attributes at all.
            m_IsNameDefault = true;
            // These defaults must match what the pattern treats as the default value, since a
            // default-flagged value is never written and the stored node will lack the attribute.
            m_ControlType = "Text";
            m_IsControlTypeDefault = true;
            // Same text as ExecuteValue.GeneralConditionsAndCalls.
            m_Execute = "General Conditions and Calls";
            m_IsExecuteDefault = true;
            m_IncludeInMenuOptions = true;
            m_IsIncludeInMenuOptionsDefault = true;
            // Same text as PriorityValue.Normal.
            m_Priority = "Normal";
            m_IsPriorityDefault = true;
            m_Caption = "";
            m_IsCaptionDefault = true;
            // A null default means SaveAttribute skips this property even after the flag turns
            // false, unless a non-null value is assigned.
            m_DefinedImages = null;
            m_IsDefinedImagesDefault = true;
            // Clearing both the cached object and the reference leaves the Image getter returning
            // null until a value is set or loaded.
            m_Image = null;
            m_ImageReference = null;
            m_IsImageDefault = true;
            m_DisabledImage = null;
            m_DisabledImageReference = null;
            m_IsDisabledImageDefault = true;
            m_Tooltip = "";
            m_IsTooltipDefault = true;
            m_ButtonClass = "";
            m_IsButtonClassDefault = true;
            // Same text as ButtonTypeValue.Text.
            m_ButtonType = "Text";
            m_IsButtonTypeDefault = true;
            // Same text as ButtonTypeRelationValue.Overlay.
            m_ButtonTypeRelation = "Overlay";
            m_IsButtonTypeRelationDefault = true;
            m_PreviousCode = "";
            m_IsPreviousCodeDefault = true;
            m_Condition = "";
            m_IsConditionDefault = true;
            // Same text as EvaluateConditionValue.Default.
            m_EvaluateCondition = "Default";
            m_IsEvaluateConditionDefault = true;
            m_ErrorMessage = "";
            m_IsErrorMessageDefault = true;
            // Same text as MessageTypeValue.Constant, and the same default is used for ConfirmType
            // and FunctionCodeType below.
            m_MessageType = "Constant";
            m_IsMessageTypeDefault = true;
            m_Confirm = "";
            m_IsConfirmDefault = true;
            m_ConfirmType = "Constant";
            m_IsConfirmTypeDefault = true;
            m_ConfirmCondition = "";
            m_IsConfirmConditionDefault = true;
            // CallType starts as null, unlike most string properties that start as "", so an
            // unchanged call type is never written.
            m_CallType = null;
            m_IsCallTypeDefault = true;
            m_ActionPreviousCode = "";
            m_IsActionPreviousCodeDefault = true;
            m_GxObject = null;
            m_GxObjectReference = null;
            m_IsGxObjectDefault = true;
            m_ExternalObject = null;
            m_ExternalObjectReference = null;
            // The cached external name is reset together with its reference so that a stale name
            // cannot outlive a reload.
            m_ExternalObjectName = null;
            m_IsExternalObjectDefault = true;
            m_Subroutine = null;
            m_IsSubroutineDefault = true;
            m_Event = "";
            m_IsEventDefault = true;
            // Same text as TargetValue.Self.
            m_Target = "Self";
            m_IsTargetDefault = true;
            // Same text as EvaluateLinkValue.Default.
            m_EvaluateLink = "<default>";
            m_IsEvaluateLinkDefault = true;
            m_PopupWidth = "";
            m_IsPopupWidthDefault = true;
            m_PopupHeight = "";
            m_IsPopupHeightDefault = true;
            // Same text as PopupBehaviourValue.Default.
            m_PopupBehaviour = "<default>";
            m_IsPopupBehaviourDefault = true;
            m_ActionPostCode = "";
            m_IsActionPostCodeDefault = true;
            m_CheckSecurity = false;
            m_IsCheckSecurityDefault = true;
            // Same text as EvaluateSecurityValue.Start.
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
            // Child elements
            m_Parameters = null;
            // Because LoadFrom calls Initialize, any children attached earlier are dropped here,
            // and a reload starts with no optional children.
            m_ConditionalCalls = null;
            m_ConditionalImages = null;
            m_Help = null;
            // A fresh collection replaces the old one, so documentation content from an earlier
            // load does not pile up when LoadFrom runs again.
            m_Documentation = new DocumentationElement();
            // The parent link and element name are set here directly, because Documentation has no
            // setter that would do it.
            m_Documentation.Parent = this;
            m_Documentation.ElementName = "documentation";
        }
        /// <summary>
        /// Gets the Pattern Instance.
        /// </summary>
        public PXParameterRequestInstance Instance { get { return Parent.Instance; } }
        /// <summary>
        /// Gets the element's Parent.
        /// </summary>
        public IPXParameterRequestInstanceElement Parent { get { return m_Parent; } internal set { m_Parent = value; } }
        /// <summary>
        /// Explicit interface member exposing Parent read-only, since the public property's setter
        /// is internal to this assembly.
        /// </summary>
        IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Parent { get { return Parent; } }
        /// <summary>
        /// Gets the name of this element.
        /// </summary>
        internal string ElementName { get { return m_ElementName; } }
        /// <summary>
        /// Gets or sets the value of the <strong>Action.Name</strong> property.
        /// </summary>
        public string Name { get { return m_Name; } set { m_Name = value; m_IsNameDefault = false; } }
        /// <summary>
        /// Gets or sets the value of the <strong>Action.ControlType</strong> property.
        /// </summary>
        public string ControlType { get { return m_ControlType; } set { m_ControlType = value; m_IsControlTypeDefault = false; } }
        /// <summary>
        /// Gets or sets the value of the <strong>Action.Execute</strong> property.
        /// </summary>
        public string Execute { get { return m_Execute; } set { m_Execute = value; m_IsExecuteDefault = false; } }
        /// <summary>
        /// Gets or sets the value of the <strong>Action.IncludeInMenuOptions</strong> property.
        /// </summary>
        public bool IncludeInMenuOptions { get { return m_IncludeInMenuOptions; } set { m_IncludeInMenuOptions = value; m_IsIncludeInMenuOptionsDefault = false; } }
        /// <summary>
        /// Gets or sets the value of the <strong>Action.Priority</strong> property.
        /// </summary>
        public string Priority { get { return m_Priority; } set { m_Priority = value; m_IsPriorityDefault = false; } }
        /// <summary>
        /// Gets or sets the value of the <strong>Action.Caption</strong> property.
        /// </summary>
        public string Caption { get { return m_Caption; } set { m_Caption = value; m_IsCaptionDefault = false; } }
        /// <summary>
        /// Gets or sets the value of the <strong>Action.DefinedImages</strong> property.
        /// </summary>
        public string DefinedImages { get { return m_DefinedImages; } set { m_DefinedImages = value; m_IsDefinedImagesDefault = false; } }
        /// <summary>
        /// Gets or sets the value of the <strong>Action.Image</strong> property.
        /// </summary>
        public Image Image
        {
            // Lazy load: once a reference is known but the object is not, it is resolved against
            // the instance model and cached. If resolution yields null, the next read tries again.
            get
            {
                if (m_Image == null && m_ImageReference != null)
                {
                    // The direct cast throws InvalidCastException if the referenced object is not
                    // an Image. This line needs Parent and its Instance to be set.
                    m_Image = (Image)m_ImageReference.GetKBObject(Instance.Model);
                }
                return m_Image;
            }
            set
            {
                // Object and reference are kept in step, and null clears both. The default flag
                // turns false either way, but a null reference is still not written by SaveTo.
                m_Image = value; m_ImageReference = value != null ? new KBObjectReference(value) : null; m_IsImageDefault = false;
            }
        }
        /// <summary>
        /// Gets the name of the <strong>Action.Image</strong> object.
        /// </summary>
        public string ImageName
        {
            get
            {
                // Goes through the Image getter, so reading the name can trigger the lazy model
                // lookup. It returns null when there is no image.
                if (Image == null)
                    return null;
                return Image.Name;
            }
        }
        /// <summary>
        /// Gets or sets the value of the <strong>Action.DisabledImage</strong> property.
        /// </summary>
        public Image DisabledImage
        {
            // Same lazy resolution as Image, using the disabled-image reference and cache.
            get
            {
                if (m_DisabledImage == null && m_DisabledImageReference != null)
                {
                    // Also a direct cast, so a referenced object of another type throws here.
                    m_DisabledImage = (Image)m_DisabledImageReference.GetKBObject(Instance.Model);
                }
                return m_DisabledImage;
            }
            set
            {
                // Keeps the disabled-image object and reference in step. Null clears both and
                // marks the property as non-default.
                m_DisabledImage = value; m_DisabledImageReference = value != null ? new KBObjectReference(value) : null; m_IsDisabledImageDefault = false;
            }
        }
        /// <summary>
        /// Gets the name of the <strong>Action.DisabledImage</strong> object.
        /// </summary>
        public string DisabledImageName
        {
            get
            {
                // Reads through the DisabledImage getter and may therefore hit the model on first
                // use.
                if (DisabledImage == null)
                    return null;
                return DisabledImage.Name;
            }
        }
        /// <summary>
        /// Gets or sets the value of the <strong>Action.Tooltip</strong> property.
        /// </summary>
        public string Tooltip { get { return m_Tooltip; } set { m_Tooltip = value; m_IsTooltipDefault = false; } }
        /// <summary>
        /// Gets or sets the value of the <strong>Action.ButtonClass</strong> property.
        /// </summary>
        public string ButtonClass { get { return m_ButtonClass; } set { m_ButtonClass = value; m_IsButtonClassDefault = false; } }
        /// <summary>
        /// Gets or sets the value of the <strong>Action.ButtonType</strong> property.
        /// </summary>
        public string ButtonType { get { return m_ButtonType; } set { m_ButtonType = value; m_IsButtonTypeDefault = false; } }
        /// <summary>
        /// Gets or sets the value of the <strong>Action.ButtonTypeRelation</strong> property.
        /// </summary>
        public string ButtonTypeRelation { get { return m_ButtonTypeRelation; } set { m_ButtonTypeRelation = value; m_IsButtonTypeRelationDefault = false; } }
        /// <summary>
        /// Gets or sets the value of the <strong>Action.PreviousCode</strong> property.
        /// </summary>
        public string PreviousCode { get { return m_PreviousCode; } set { m_PreviousCode = value; m_IsPreviousCodeDefault = false; } }
        /// <summary>
        /// Gets or sets the value of the <strong>Action.Condition</strong> property.
        /// </summary>
        public string Condition { get { return m_Condition; } set { m_Condition = value; m_IsConditionDefault = false; } }
        /// <summary>
        /// Gets or sets the value of the <strong>Action.EvaluateCondition</strong> property.
        /// </summary>
        public string EvaluateCondition { get { return m_EvaluateCondition; } set { m_EvaluateCondition = value; m_IsEvaluateConditionDefault = false; } }
        /// <summary>
        /// Gets or sets the value of the <strong>Action.ErrorMessage</strong> property.
        /// </summary>
        public string ErrorMessage { get { return m_ErrorMessage; } set { m_ErrorMessage = value; m_IsErrorMessageDefault = false; } }
        /// <summary>
        /// Gets or sets the value of the <strong>Action.MessageType</strong> property.
        /// </summary>
        public string MessageType { get { return m_MessageType; } set { m_MessageType = value; m_IsMessageTypeDefault = false; } }
        /// <summary>
        /// Gets or sets the value of the <strong>Action.Confirm</strong> property.
        /// </summary>
        public string Confirm { get { return m_Confirm; } set { m_Confirm = value; m_IsConfirmDefault = false; } }
        /// <summary>
        /// Gets or sets the value of the <strong>Action.ConfirmType</strong> property.
        /// </summary>
        public string ConfirmType { get { return m_ConfirmType; } set { m_ConfirmType = value; m_IsConfirmTypeDefault = false; } }
        /// <summary>
        /// Gets or sets the value of the <strong>Action.ConfirmCondition</strong> property.
        /// </summary>
        public string ConfirmCondition { get { return m_ConfirmCondition; } set { m_ConfirmCondition = value; m_IsConfirmConditionDefault = false; } }
        /// <summary>
        /// Gets or sets the value of the <strong>Action.CallType</strong> property.
        /// </summary>
        public string CallType { get { return m_CallType; } set { m_CallType = value; m_IsCallTypeDefault = false; } }
        /// <summary>
        /// Gets or sets the value of the <strong>Action.ActionPreviousCode</strong> property.
        /// </summary>
        public string ActionPreviousCode { get { return m_ActionPreviousCode; } set { m_ActionPreviousCode = value; m_IsActionPreviousCodeDefault = false; } }
        /// <summary>
        /// Gets or sets the value of the <strong>Action.GxObject</strong> property.
        /// </summary>
        public KBObject GxObject
        {
            get
            {
                // Same lazy pattern as Image, but without a cast: any KBObject is accepted.
                if (m_GxObject == null && m_GxObjectReference != null)
                {
                    m_GxObject = m_GxObjectReference.GetKBObject(Instance.Model);
                }
                return m_GxObject;
            }
            set
            {
                // Setting null removes the reference, so SaveTo will write no gxObjectReference
                // attribute.
                m_GxObject = value; m_GxObjectReference = value != null ? new KBObjectReference(value) : null; m_IsGxObjectDefault = false;
            }
        }
        /// <summary>
        /// Gets the name of the <strong>Action.GxObject</strong> object.
        /// </summary>
        public string GxObjectName
        {
            get
            {
                // Uses the GxObject getter, so the object is resolved before its Name is read.
                if (GxObject == null)
                    return null;
                return GxObject.Name;
            }
        }
        /// <summary>
        /// Gets or sets the value of the <strong>Action.ExternalObject</strong> property.
        /// </summary>
        public KBObject ExternalObject
        {
            get
            {
                // Lazy resolution of the external object from its reference, cached after the
                // first successful lookup.
                if (m_ExternalObject == null && m_ExternalObjectReference != null)
                {
                    m_ExternalObject = m_ExternalObjectReference.GetKBObject(Instance.Model);
                }
                return m_ExternalObject;
            }
            set
            {
                // Besides the object and reference, the setter caches the name, so
                // ExternalObjectName needs no model lookup after an assignment.
                m_ExternalObject = value; m_ExternalObjectReference = value != null ? new KBObjectReference(value) : null; m_ExternalObjectName = value != null ? value.Name : null; m_IsExternalObjectDefault = false;
            }
        }
        /// <summary>
        /// Gets the name of the <strong>Action.ExternalObject</strong> object.
        /// </summary>
        public string ExternalObjectName
        {
            get
            {
                // Fills the cached name from the reference itself rather than through the
                // ExternalObject getter. Once non-null, the name is kept until the setter,
                // Initialize or LoadFrom replaces it.
                if (m_ExternalObjectName == null && m_ExternalObjectReference != null)
                {
                    m_ExternalObjectName = m_ExternalObjectReference.GetName(Instance.Model);
                }
                return m_ExternalObjectName;
            }
        }
        /// <summary>
        /// Gets or sets the value of the <strong>Action.Subroutine</strong> property.
        /// </summary>
        public string Subroutine { get { return m_Subroutine; } set { m_Subroutine = value; m_IsSubroutineDefault = false; } }
        /// <summary>
        /// Gets or sets the value of the <strong>Action.Event</strong> property.
        /// </summary>
        public string Event { get { return m_Event; } set { m_Event = value; m_IsEventDefault = false; } }
        /// <summary>
        /// Gets or sets the value of the <strong>Action.Target</strong> property.
        /// </summary>
        public string Target { get { return m_Target; } set { m_Target = value; m_IsTargetDefault = false; } }
        /// <summary>
        /// Gets or sets the value of the <strong>Action.EvaluateLink</strong> property.
        /// </summary>
        public string EvaluateLink { get { return m_EvaluateLink; } set { m_EvaluateLink = value; m_IsEvaluateLinkDefault = false; } }
        /// <summary>
        /// Gets or sets the value of the <strong>Action.PopupWidth</strong> property.
        /// </summary>
        public string PopupWidth { get { return m_PopupWidth; } set { m_PopupWidth = value; m_IsPopupWidthDefault = false; } }
        /// <summary>
        /// Gets or sets the value of the <strong>Action.PopupHeight</strong> property.
        /// </summary>
        public string PopupHeight { get { return m_PopupHeight; } set { m_PopupHeight = value; m_IsPopupHeightDefault = false; } }
        /// <summary>
        /// Gets or sets the value of the <strong>Action.PopupBehaviour</strong> property.
        /// </summary>
        public string PopupBehaviour { get { return m_PopupBehaviour; } set { m_PopupBehaviour = value; m_IsPopupBehaviourDefault = false; } }
        /// <summary>
        /// Gets or sets the value of the <strong>Action.ActionPostCode</strong> property.
        /// </summary>
        public string ActionPostCode { get { return m_ActionPostCode; } set { m_ActionPostCode = value; m_IsActionPostCodeDefault = false; } }
        /// <summary>
        /// Gets or sets the value of the <strong>Action.CheckSecurity</strong> property.
        /// </summary>
        public bool CheckSecurity { get { return m_CheckSecurity; } set { m_CheckSecurity = value; m_IsCheckSecurityDefault = false; } }
        /// <summary>
        /// Gets or sets the value of the <strong>Action.EvaluateSecurity</strong> property.
        /// </summary>
        public string EvaluateSecurity { get { return m_EvaluateSecurity; } set { m_EvaluateSecurity = value; m_IsEvaluateSecurityDefault = false; } }
        /// <summary>
        /// Gets or sets the value of the <strong>Action.PreviousCodeSecurity</strong> property.
        /// </summary>
        public string PreviousCodeSecurity { get { return m_PreviousCodeSecurity; } set { m_PreviousCodeSecurity = value; m_IsPreviousCodeSecurityDefault = false; } }
        /// <summary>
        /// Gets or sets the value of the <strong>Action.FunctionCode</strong> property.
        /// </summary>
        public string FunctionCode { get { return m_FunctionCode; } set { m_FunctionCode = value; m_IsFunctionCodeDefault = false; } }
        /// <summary>
        /// Gets or sets the value of the <strong>Action.FunctionCodeType</strong> property.
        /// </summary>
        public string FunctionCodeType { get { return m_FunctionCodeType; } set { m_FunctionCodeType = value; m_IsFunctionCodeTypeDefault = false; } }
        /// <summary>
        /// Gets or sets the value of the <strong>Action.ConditionSecurity</strong> property.
        /// </summary>
        public string ConditionSecurity { get { return m_ConditionSecurity; } set { m_ConditionSecurity = value; m_IsConditionSecurityDefault = false; } }
        /// <summary>
        /// Gets or sets the value of the <strong>Action.ErrorSecurity</strong> property.
        /// </summary>
        public string ErrorSecurity { get { return m_ErrorSecurity; } set { m_ErrorSecurity = value; m_IsErrorSecurityDefault = false; } }
        /// <summary>
        /// Gets or sets the element <strong>Action.Parameters</strong>.
        /// </summary>
        public ParametersElement Parameters { get { return m_Parameters; } set { m_Parameters = value; m_Parameters.Parent = this; } }
        /// <summary>
        /// Gets or sets the element <strong>Action.ConditionalCalls</strong>.
        /// </summary>
        public ConditionalCallsElement ConditionalCalls { get { return m_ConditionalCalls; } set { m_ConditionalCalls = value; m_ConditionalCalls.Parent = this; } }
        /// <summary>
        /// Gets or sets the element <strong>Action.ConditionalImages</strong>.
        /// </summary>
        public ConditionalImagesElement ConditionalImages { get { return m_ConditionalImages; } set { m_ConditionalImages = value; m_ConditionalImages.Parent = this; } }
        /// <summary>
        /// Gets or sets the element <strong>Action.Help</strong>.
        /// </summary>
        public HelpElement Help { get { return m_Help; } set { m_Help = value; m_Help.Parent = this; } }
        /// <summary>
        /// Gets the element <strong>Action.Documentation</strong>.
        /// </summary>
        public DocumentationElement Documentation { get { return m_Documentation; } }
        /// <summary>
        /// Creates a new <strong>DocumentationContentElement</strong> and adds it to the end of the <strong>Action.Documentation</strong> collection.
        /// </summary>
        /// <returns>The created element.</returns>
        public DocumentationContentElement AddDocumentationContent()
        {
            // The new content element is appended to the end of the documentation collection and
            // returned empty, for the caller to fill in.
            DocumentationContentElement element = new DocumentationContentElement();
            m_Documentation.Add(element);
            return element;
        }
        /// <summary>
        /// The internal identifier of the Action element (usable 
        /// by the <see cref="PXParameterRequestInstance.FindElementByInternalPath"/> method).
        /// </summary>
        public string InternalPath { get { return m_InternalPath; } internal set { m_InternalPath = value; } }
        #endregion

        #region Internal methods
        /// <summary>
        /// Replaces all state with what the given node holds. Defaults are restored first, then
        /// every property value and default flag is read, then the known child nodes are rebuilt.
        /// </summary>
        internal void LoadFrom(PatternInstanceElement element)
        {
            // A null element fails immediately, before any field is changed.
            if (element == null)
                throw new ArgumentNullException("element");
            // The path is copied before the type check, so even a node of the wrong type leaves
            // its InternalPath on this object when the exception is thrown.
            InternalPath = element.InternalPath;
            // Only nodes whose Type is exactly "Action" can be loaded, and anything else raises
            // PatternInstanceException.
            if (element.Type != "Action")
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Action"));

            // Resetting first drops earlier children and documentation content, and puts
            // m_ElementName back to "<Unknown>" just before it is set from the node.
            Initialize();

            // Element name
            m_ElementName = element.Name;

            // Properties
            m_Name = element.Attributes.GetPropertyValue<string>("name");
            // Each value is paired with IsPropertyDefault for the same attribute name, so a value
            // that was default when loaded stays default-flagged and is not written back by
            // SaveTo.
            m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
            m_ControlType = element.Attributes.GetPropertyValue<string>("controlType");
            m_IsControlTypeDefault = element.Attributes.IsPropertyDefault("controlType");
            m_Execute = element.Attributes.GetPropertyValue<string>("execute");
            m_IsExecuteDefault = element.Attributes.IsPropertyDefault("execute");
            // Bool properties are read with the bool type argument, matching how SaveAttribute
            // stores them boxed.
            m_IncludeInMenuOptions = element.Attributes.GetPropertyValue<bool>("includeInMenuOptions");
            m_IsIncludeInMenuOptionsDefault = element.Attributes.IsPropertyDefault("includeInMenuOptions");
            m_Priority = element.Attributes.GetPropertyValue<string>("priority");
            m_IsPriorityDefault = element.Attributes.IsPropertyDefault("priority");
            m_Caption = element.Attributes.GetPropertyValue<string>("caption");
            m_IsCaptionDefault = element.Attributes.IsPropertyDefault("caption");
            m_DefinedImages = element.Attributes.GetPropertyValue<string>("definedImages");
            m_IsDefinedImagesDefault = element.Attributes.IsPropertyDefault("definedImages");
            // The value comes from "imageReference" while the default flag is read from "image".
            // m_Image stays null from Initialize, so the Image getter resolves it on first read.
            m_ImageReference = element.Attributes.GetPropertyValue<KBObjectReference>("imageReference");
            m_IsImageDefault = element.Attributes.IsPropertyDefault("image");
            // Same split as the image: the value comes from "disabledImageReference" and the flag
            // from "disabledImage".
            m_DisabledImageReference = element.Attributes.GetPropertyValue<KBObjectReference>("disabledImageReference");
            m_IsDisabledImageDefault = element.Attributes.IsPropertyDefault("disabledImage");
            m_Tooltip = element.Attributes.GetPropertyValue<string>("tooltip");
            m_IsTooltipDefault = element.Attributes.IsPropertyDefault("tooltip");
            m_ButtonClass = element.Attributes.GetPropertyValue<string>("buttonClass");
            m_IsButtonClassDefault = element.Attributes.IsPropertyDefault("buttonClass");
            m_ButtonType = element.Attributes.GetPropertyValue<string>("buttonType");
            m_IsButtonTypeDefault = element.Attributes.IsPropertyDefault("buttonType");
            m_ButtonTypeRelation = element.Attributes.GetPropertyValue<string>("buttonTypeRelation");
            m_IsButtonTypeRelationDefault = element.Attributes.IsPropertyDefault("buttonTypeRelation");
            m_PreviousCode = element.Attributes.GetPropertyValue<string>("previousCode");
            m_IsPreviousCodeDefault = element.Attributes.IsPropertyDefault("previousCode");
            m_Condition = element.Attributes.GetPropertyValue<string>("condition");
            m_IsConditionDefault = element.Attributes.IsPropertyDefault("condition");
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
            // The value comes from "gxObjectReference" and the flag from "gxObject". The object is
            // left for the GxObject getter to resolve.
            m_GxObjectReference = element.Attributes.GetPropertyValue<KBObjectReference>("gxObjectReference");
            m_IsGxObjectDefault = element.Attributes.IsPropertyDefault("gxObject");
            // Only the reference is read, so m_ExternalObjectName stays null until
            // ExternalObjectName or the setter fills it.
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

            // Children elements
            foreach (PatternInstanceElement childElement in element.Children)
            {
                // Children are picked by node name. Names not listed here are skipped without
                // error, and a repeated name replaces the earlier child, so the last one wins.
                switch (childElement.Name)
                {
                    case "parameters":
                        // Each child is built and loaded before it is assigned, and the property
                        // setter then makes this object its Parent.
                        ParametersElement parametersElement = new ParametersElement();
                        parametersElement.LoadFrom(childElement); Parameters = parametersElement;
                        break;
                    case "conditionalCalls":
                        ConditionalCallsElement conditionalCallsElement = new ConditionalCallsElement();
                        conditionalCallsElement.LoadFrom(childElement); ConditionalCalls = conditionalCallsElement;
                        break;
                    case "conditionalImages":
                        ConditionalImagesElement conditionalImagesElement = new ConditionalImagesElement();
                        conditionalImagesElement.LoadFrom(childElement); ConditionalImages = conditionalImagesElement;
                        break;
                    case "help":
                        HelpElement helpElement = new HelpElement();
                        helpElement.LoadFrom(childElement); Help = helpElement;
                        break;
                    case "documentation":
                        // Every child of the documentation node becomes a content element appended
                        // in order. The child names are not checked here, unlike in GetElement.
                        foreach (PatternInstanceElement contentEl in childElement.Children)
                        {
                            {
                                // The inner block only scopes the variable and does not change
                                // behavior.
                                DocumentationContentElement childObject = new DocumentationContentElement();
                                childObject.LoadFrom(contentEl);
                                Documentation.Add(childObject);
                            }
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Writes this object into the given node. Attributes are written only when non-default and
        /// non-null, optional children only when non-null, and documentation only when it has
        /// content.
        /// </summary>
        internal void SaveTo(PatternInstanceElement element)
        {
            // Null and non-Action targets are rejected before the node is touched.
            if (element == null)
                throw new ArgumentNullException("element");
            if (element.Type != "Action")
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Action"));
            // The target is initialized before any writes, so the attributes and children that
            // follow are added to it from that starting point.
            element.Initialize();

            // Properties
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
            // The serializing marker is set just before these writes and reset only after the
            // children are saved at the end, so every attribute and child write happens while it
            // is in place.
            SaveAttribute(element, "name", m_Name, m_IsNameDefault);
            SaveAttribute(element, "controlType", m_ControlType, m_IsControlTypeDefault);
            SaveAttribute(element, "execute", m_Execute, m_IsExecuteDefault);
            SaveAttribute(element, "includeInMenuOptions", m_IncludeInMenuOptions, m_IsIncludeInMenuOptionsDefault);
            SaveAttribute(element, "priority", m_Priority, m_IsPriorityDefault);
            SaveAttribute(element, "caption", m_Caption, m_IsCaptionDefault);
            SaveAttribute(element, "definedImages", m_DefinedImages, m_IsDefinedImagesDefault);
            // The persisted value is the reference, not the object, and it is written only if the
            // image was changed from its default and the reference is non-null.
            SaveAttribute(element, "imageReference", m_ImageReference, m_IsImageDefault);
            SaveAttribute(element, "disabledImageReference", m_DisabledImageReference, m_IsDisabledImageDefault);
            SaveAttribute(element, "tooltip", m_Tooltip, m_IsTooltipDefault);
            SaveAttribute(element, "buttonClass", m_ButtonClass, m_IsButtonClassDefault);
            SaveAttribute(element, "buttonType", m_ButtonType, m_IsButtonTypeDefault);
            SaveAttribute(element, "buttonTypeRelation", m_ButtonTypeRelation, m_IsButtonTypeRelationDefault);
            SaveAttribute(element, "previousCode", m_PreviousCode, m_IsPreviousCodeDefault);
            SaveAttribute(element, "condition", m_Condition, m_IsConditionDefault);
            SaveAttribute(element, "evaluateCondition", m_EvaluateCondition, m_IsEvaluateConditionDefault);
            SaveAttribute(element, "errorMessage", m_ErrorMessage, m_IsErrorMessageDefault);
            SaveAttribute(element, "messageType", m_MessageType, m_IsMessageTypeDefault);
            SaveAttribute(element, "confirm", m_Confirm, m_IsConfirmDefault);
            SaveAttribute(element, "confirmType", m_ConfirmType, m_IsConfirmTypeDefault);
            SaveAttribute(element, "confirmCondition", m_ConfirmCondition, m_IsConfirmConditionDefault);
            SaveAttribute(element, "callType", m_CallType, m_IsCallTypeDefault);
            SaveAttribute(element, "actionPreviousCode", m_ActionPreviousCode, m_IsActionPreviousCodeDefault);
            // The GX object is stored as its reference. If it was never set or was set to null,
            // nothing is written.
            SaveAttribute(element, "gxObjectReference", m_GxObjectReference, m_IsGxObjectDefault);
            // Only the reference is stored, and the cached name is rebuilt from it after the next
            // load.
            SaveAttribute(element, "externalObjectReference", m_ExternalObjectReference, m_IsExternalObjectDefault);
            SaveAttribute(element, "subroutine", m_Subroutine, m_IsSubroutineDefault);
            SaveAttribute(element, "event", m_Event, m_IsEventDefault);
            SaveAttribute(element, "target", m_Target, m_IsTargetDefault);
            SaveAttribute(element, "evaluateLink", m_EvaluateLink, m_IsEvaluateLinkDefault);
            SaveAttribute(element, "popupWidth", m_PopupWidth, m_IsPopupWidthDefault);
            SaveAttribute(element, "popupHeight", m_PopupHeight, m_IsPopupHeightDefault);
            SaveAttribute(element, "popupBehaviour", m_PopupBehaviour, m_IsPopupBehaviourDefault);
            SaveAttribute(element, "actionPostCode", m_ActionPostCode, m_IsActionPostCodeDefault);
            // Once CheckSecurity has been set through its setter, it is always written, because a
            // boxed bool is never null.
            SaveAttribute(element, "checkSecurity", m_CheckSecurity, m_IsCheckSecurityDefault);
            SaveAttribute(element, "evaluateSecurity", m_EvaluateSecurity, m_IsEvaluateSecurityDefault);
            SaveAttribute(element, "previousCodeSecurity", m_PreviousCodeSecurity, m_IsPreviousCodeSecurityDefault);
            SaveAttribute(element, "functionCode", m_FunctionCode, m_IsFunctionCodeDefault);
            SaveAttribute(element, "functionCodeType", m_FunctionCodeType, m_IsFunctionCodeTypeDefault);
            SaveAttribute(element, "conditionSecurity", m_ConditionSecurity, m_IsConditionSecurityDefault);
            SaveAttribute(element, "errorSecurity", m_ErrorSecurity, m_IsErrorSecurityDefault);
            // Child elements
            if (m_Parameters != null)
            {
                // Child node names match the case labels in LoadFrom and GetElement, which lets a
                // saved element load back into the same children.
                PatternInstanceElement parametersElement = element.Children.AddNewElement("parameters");
                m_Parameters.SaveTo(parametersElement);
            }
            // A null child produces no node, so a reload leaves that child null as well.
            if (m_ConditionalCalls != null)
            {
                PatternInstanceElement conditionalCallsElement = element.Children.AddNewElement("conditionalCalls");
                m_ConditionalCalls.SaveTo(conditionalCallsElement);
            }
            if (m_ConditionalImages != null)
            {
                PatternInstanceElement conditionalImagesElement = element.Children.AddNewElement("conditionalImages");
                m_ConditionalImages.SaveTo(conditionalImagesElement);
            }
            if (m_Help != null)
            {
                PatternInstanceElement helpElement = element.Children.AddNewElement("help");
                m_Help.SaveTo(helpElement);
            }
            // After Initialize this collection is never null, but the check protects the loop
            // below.
            if (m_Documentation != null)
            {
                // The documentation node is created only when there is content, so an element with
                // no documentation saves no documentation node.
                if (m_Documentation.Count > 0) { element.Children.AddNewElement("documentation"); }
                // Each content item gets its own "content" child under the documentation node,
                // which is the child name GetElement expects.
                foreach (DocumentationContentElement baseElement in Documentation)
                {
                    // The documentation node is looked up by name on every pass. That works
                    // because it was created just before the loop whenever the loop has items.
                    PatternInstanceElement element2 = element.Children["documentation"].Children.AddNewElement("content");
                    baseElement.SaveTo(element2);
                }
            }
            // After saving, the path is taken from the node written to, so later lookups by path
            // use the saved location.
            InternalPath = element.InternalPath;
            // Clears the marker set before the attribute writes, closing the serializing section.
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }
        /// <summary>
        /// Writes one attribute only if it is non-default and non-null. For example, Caption ""
        /// with a false flag is written as "", CallType null is skipped whatever its flag, and an
        /// unchanged Priority "Normal" is skipped.
        /// </summary>
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if (!isAttDefault && attValue != null)
                element.Attributes[attName] = attValue;
        }
        /// <summary>
        /// Returns a copy of this instance.
        /// </summary>
        public ActionElement Clone()
        {
            // New instance 
            ActionElement newElement = new ActionElement();

            // Copy simple properties
            newElement.Name = Name;
            // Every copy goes through a public setter, so each property of the clone is marked
            // non-default even when it is default here. SaveTo on the clone therefore writes every
            // non-null value.
            newElement.ControlType = ControlType;
            newElement.Execute = Execute;
            newElement.IncludeInMenuOptions = IncludeInMenuOptions;
            newElement.Priority = Priority;
            newElement.Caption = Caption;
            newElement.DefinedImages = DefinedImages;
            // Reading Image may resolve it from the reference first, which needs this element's
            // Parent chain. The setter then builds a fresh reference for the clone.
            newElement.Image = Image;
            // Same resolution path as Image, for the disabled image.
            newElement.DisabledImage = DisabledImage;
            newElement.Tooltip = Tooltip;
            newElement.ButtonClass = ButtonClass;
            newElement.ButtonType = ButtonType;
            newElement.ButtonTypeRelation = ButtonTypeRelation;
            newElement.PreviousCode = PreviousCode;
            newElement.Condition = Condition;
            newElement.EvaluateCondition = EvaluateCondition;
            newElement.ErrorMessage = ErrorMessage;
            newElement.MessageType = MessageType;
            newElement.Confirm = Confirm;
            newElement.ConfirmType = ConfirmType;
            newElement.ConfirmCondition = ConfirmCondition;
            // A null CallType copied through the setter turns the flag false, but it is still not
            // written because the value is null.
            newElement.CallType = CallType;
            newElement.ActionPreviousCode = ActionPreviousCode;
            // The clone holds the resolved object and a new reference to it, not a shared
            // reference instance.
            newElement.GxObject = GxObject;
            // The ExternalObject setter also rebuilds the cached name on the clone from the
            // object.
            newElement.ExternalObject = ExternalObject;
            newElement.Subroutine = Subroutine;
            newElement.Event = Event;
            newElement.Target = Target;
            newElement.EvaluateLink = EvaluateLink;
            newElement.PopupWidth = PopupWidth;
            newElement.PopupHeight = PopupHeight;
            newElement.PopupBehaviour = PopupBehaviour;
            newElement.ActionPostCode = ActionPostCode;
            // Copying the bool through the setter makes it non-default on the clone, so the clone
            // always saves checkSecurity.
            newElement.CheckSecurity = CheckSecurity;
            newElement.EvaluateSecurity = EvaluateSecurity;
            newElement.PreviousCodeSecurity = PreviousCodeSecurity;
            newElement.FunctionCode = FunctionCode;
            newElement.FunctionCodeType = FunctionCodeType;
            newElement.ConditionSecurity = ConditionSecurity;
            newElement.ErrorSecurity = ErrorSecurity;
            // Clone children objects
            if (Parameters != null) { newElement.Parameters = Parameters.Clone(); }
            // Each child is cloned by its own Clone and then reparented to the new element by the
            // property setter.
            if (ConditionalCalls != null) { newElement.ConditionalCalls = ConditionalCalls.Clone(); }
            if (ConditionalImages != null) { newElement.ConditionalImages = ConditionalImages.Clone(); }
            if (Help != null) { newElement.Help = Help.Clone(); }
            // Documentation content is cloned item by item into the clone's own collection, which
            // its constructor created empty.
            foreach (DocumentationContentElement element in Documentation)
            {
                newElement.Documentation.Add(element.Clone());
            }

            // Return the new instance
            return newElement;
        }
        /// <summary>
        /// Explicit interface member that returns the typed clone through the interface.
        /// </summary>
        IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Clone()
        {
            return Clone();
        }
        /// <summary>
        /// Resolves a path of child segments to an element, consuming the list from the front. The
        /// caller's list is changed, and it is left empty or shortened after the call.
        /// </summary>
        internal object GetElement(List<string> path)
        {
            // An empty path means this element itself is the target.
            if (path.Count == 0) { return this; }

            string elementName;
            int elementIndex;
            // The first segment is split into a name and an index, and it is removed before
            // descending so that each child sees only the rest of the path.
            PXParameterRequestInstance.ParseChildPath(path[0], out elementName, out elementIndex);
            path.RemoveAt(0);
            switch (elementName)
            {
                case "parameters":
                    // A known child that is not present resolves to null through the final return
                    // rather than throwing.
                    if (Parameters != null) { return Parameters.GetElement(path); }
                    break;
                case "conditionalCalls":
                    if (ConditionalCalls != null) { return ConditionalCalls.GetElement(path); }
                    break;
                case "conditionalImages":
                    if (ConditionalImages != null) { return ConditionalImages.GetElement(path); }
                    break;
                case "help":
                    if (Help != null) { return Help.GetElement(path); }
                    break;
                case "documentation":
                    // A path that ends at "documentation" returns the whole collection instead of
                    // one entry.
                    if (path.Count == 0) { return Documentation; }
                    string childName;
                    int childIndex;
                    // The segment after "documentation" must name "content", and any other name
                    // throws.
                    PXParameterRequestInstance.ParseChildPath(path[0], out childName, out childIndex);
                    if (childName != "content") { throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName + "/" + childName, this.GetType())); }
                    path.RemoveAt(0);
                    // The index must fall within the collection. For example, with 2 content
                    // items, index 1 descends into the second and index 2 returns null.
                    if (Documentation != null && childIndex >= 0 && childIndex < Documentation.Count) { return Documentation[childIndex].GetElement(path); }
                    break;
                default:
                    // An unknown child name throws, unlike a known child that is merely absent,
                    // which yields null.
                    throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName, this.GetType()));
            }
            // Reached only when a known child is null or a documentation index is out of range.
            return null;
        }
        #endregion

        /// <summary>
        /// Provides string formatting.
        /// </summary>
        public override string ToString()
        {
            // Formatted with the current culture. For example, Name "Save" gives "Action (Save)",
            // and an empty name gives "Action ()".
            return string.Format(CultureInfo.CurrentCulture, "Action ({0})", Name);
        }

        #region Nested types: Constant values
        /// <summary> Constant values </summary>
        public static class ButtonTypeRelationValue
        {
            /// <summary>
            /// Overlay is the ButtonTypeRelation default set in Initialize.
            /// </summary>
            public const string Overlay = "Overlay";
            public const string ImageAboveText = "Image above text";
            public const string TextAboveImage = "Text above image";
            public const string ImageBeforeText = "Image before text";
            public const string TextBeforeImage = "Text before Image";
        }

        /// <summary> Constant values </summary>
        public static class ButtonTypeValue
        {
            /// <summary>
            /// Text is the ButtonType default set in Initialize.
            /// </summary>
            public const string Text = "Text";
            public const string Image = "Image";
            public const string TextImage = "Text & Image";
        }

        /// <summary> Constant values </summary>
        public static class ConfirmTypeValue
        {
            /// <summary>
            /// Allowed ConfirmType values, with Constant as the default.
            /// </summary>
            public const string Constant = "Constant";
            public const string Variable = "Variable";
        }

        /// <summary> Constant values </summary>
        public static class EvaluateConditionValue
        {
            /// <summary>
            /// Default is the EvaluateCondition default set in Initialize.
            /// </summary>
            public const string Default = "Default";
            public const string Load = "Load";
            public const string Event = "Event";
            public const string Both = "Both";
        }

        /// <summary> Constant values </summary>
        public static class EvaluateLinkValue
        {
            /// <summary>
            /// Default is the EvaluateLink value set in Initialize.
            /// </summary>
            public const string Default = "<default>";
            public const string Event = "Event";
        }

        /// <summary> Constant values </summary>
        public static class EvaluateSecurityValue
        {
            /// <summary>
            /// Start is the EvaluateSecurity default set in Initialize.
            /// </summary>
            public const string Start = "Start";
            public const string Load = "Load";
            public const string Event = "Event";
        }

        /// <summary> Constant values </summary>
        public static class ExecuteValue
        {
            /// <summary>
            /// GeneralConditionsAndCalls is the Execute default set in Initialize.
            /// </summary>
            public const string GeneralConditionsAndCalls = "General Conditions and Calls";
            public const string OnlyLocalConditionAndCall = "Only local Condition and Call";
        }

        /// <summary> Constant values </summary>
        public static class FunctionCodeTypeValue
        {
            /// <summary>
            /// Allowed FunctionCodeType values, with Constant as the default.
            /// </summary>
            public const string Constant = "Constant";
            public const string Variable = "Variable";
        }

        /// <summary> Constant values </summary>
        public static class MessageTypeValue
        {
            /// <summary>
            /// Allowed MessageType values, with Constant as the default.
            /// </summary>
            public const string Constant = "Constant";
            public const string Variable = "Variable";
        }

        /// <summary> Constant values </summary>
        public static class PopupBehaviourValue
        {
            /// <summary>
            /// Default is the PopupBehaviour value set in Initialize.
            /// </summary>
            public const string Default = "<default>";
            public const string Standard = "Standard";
            public const string Modal = "Modal";
        }

        /// <summary> Constant values </summary>
        public static class PriorityValue
        {
            public const string Hight = "Hight";
            /// <summary>
            /// Normal is the Priority default set in Initialize.
            /// </summary>
            public const string Normal = "Normal";
            public const string Low = "Low";
        }

        /// <summary> Constant values </summary>
        public static class TargetValue
        {
            public const string Top = "Top";
            public const string Parent = "Parent";
            /// <summary>
            /// Self is the Target default set in Initialize.
            /// </summary>
            public const string Self = "Self";
            public const string New = "New";
            public const string Modal = "Modal";
        }
        #endregion
    }
}
