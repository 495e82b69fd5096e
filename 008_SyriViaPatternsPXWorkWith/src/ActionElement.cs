/*
 * Holds the settings of one action in a work-with pattern instance as typed fields, each paired
 * with a flag that records whether the value is still the default. LoadFrom fills fields and flags
 * from a PatternInstanceElement attribute bag and rebuilds the child collections. SaveTo writes
 * back only the attributes whose flag is cleared and whose value is non-null, and Clone copies
 * everything through the public setters. Image and object settings are kept as KBObjectReference
 * and resolved lazily through the parent chain's Instance.Model, so those getters need the element
 * to be attached to a parent. GetElement walks a list of child path segments down to nested
 * elements, and nested static classes hold the string constants that serve as defaults.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Drawing;

using Artech.Architecture.Common.Objects;
using Artech.Common.Collections;
using Artech.Common.Helpers.Structure;
using Artech.Common.Framework;
using Artech.Genexus.Common.Objects;
using Artech.Udm.Framework;
using Artech.Common.Helpers;
using Artech.Common.Properties;
using Artech.Packages.Patterns;
using Artech.Architecture.UI.Framework.Services;

using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXWorkWith
{
	/// <summary>
	/// Every attribute setter clears its matching default flag even when it assigns the value the
	/// field already had. For example, setting Priority to "Normal" on a fresh element leaves the
	/// value unchanged, but SaveTo will now write "priority".
	/// </summary>
	public class ActionElement : IPXWorkWithInstanceElement
	{
		/// <summary>
		/// Stays "&lt;Unknown&gt;" until LoadFrom copies the source element's name. Clone does not
		/// copy it, so a clone keeps "&lt;Unknown&gt;".
		/// </summary>
		protected string m_ElementName = "<Unknown>";
		private string m_Name;
		/// <summary>
		/// Each m_Is...Default flag below belongs to the field declared just before it. Initialize
		/// and LoadFrom set the flags, setters clear them, and SaveAttribute reads them to decide
		/// whether to persist the value.
		/// </summary>
		private bool m_IsNameDefault;
		private string m_ControlType;
		private bool m_IsControlTypeDefault;
		private bool m_IncludeInMenuOptions;
		private bool m_IsIncludeInMenuOptionsDefault;
		private string m_Priority;
		private bool m_IsPriorityDefault;
		private string m_Caption;
		private bool m_IsCaptionDefault;
		private string m_DefinedImages;
		private bool m_IsDefinedImagesDefault;
		/// <summary>
		/// Holds the resolved image once it is read or assigned, while m_ImageReference is what
		/// gets saved and loaded. After LoadFrom only the reference is set and this stays null
		/// until the Image getter resolves it.
		/// </summary>
		private Artech.Genexus.Common.Objects.Image m_Image = null;
		private KBObjectReference m_ImageReference;
		private bool m_IsImageDefault;
		/// <summary>
		/// Uses the same object-plus-reference pairing as m_Image, but for the image shown when the
		/// action is disabled.
		/// </summary>
		private Artech.Genexus.Common.Objects.Image m_DisabledImage = null;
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
		private string m_ConditionPostCode;
		private bool m_IsConditionPostCodeDefault;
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
		/// Holds the resolved object the action calls. It is filled lazily from
		/// m_GxObjectReference, which is the persisted form.
		/// </summary>
		private Artech.Architecture.Common.Objects.KBObject m_GxObject = null;
		private KBObjectReference m_GxObjectReference;
		private bool m_IsGxObjectDefault;
		private Artech.Architecture.Common.Objects.KBObject m_ExternalObject = null;
		private KBObjectReference m_ExternalObjectReference;
		/// <summary>
		/// Holds the external object's name separately, so ExternalObjectName can answer from the
		/// reference alone without resolving the whole object.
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
		private string m_PreviousCodeGridSave;
		private bool m_IsPreviousCodeGridSaveDefault;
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
		private bool m_InGrid;
		private bool m_IsInGridDefault;
		private bool m_ForceInGrid;
		private bool m_IsForceInGridDefault;
		private bool m_CheckRowSelected;
		private bool m_IsCheckRowSelectedDefault;
		private bool m_MultiRowSelection;
		private bool m_IsMultiRowSelectionDefault;
		private string m_SaveRows;
		private bool m_IsSaveRowsDefault;
		private string m_SelectRows;
		private bool m_IsSelectRowsDefault;
		private string m_ForceRowSelection;
		private bool m_IsForceRowSelectionDefault;
		private bool m_ErrorIfNoSelected;
		private bool m_IsErrorIfNoSelectedDefault;
		private string m_ExecuteCondition;
		private bool m_IsExecuteConditionDefault;
		private string m_ConditionRowSelection;
		private bool m_IsConditionRowSelectionDefault;
		private string m_MultiRowPreviousCode;
		private bool m_IsMultiRowPreviousCodeDefault;
		private string m_MultiRowPostCode;
		private bool m_IsMultiRowPostCodeDefault;
		private bool m_ClearRowSelectionAfterExecution;
		private bool m_IsClearRowSelectionAfterExecutionDefault;
		/// <summary>
		/// These three collections stay null until they are assigned or loaded. SaveTo, Clone and
		/// GetElement each test for null before touching them.
		/// </summary>
		private ParametersElement m_Parameters;
		private ActionConditionalCallsElement m_ActionConditionalCalls;
		private ConditionalImagesElement m_ConditionalImages;
		/// <summary>
		/// Help and Documentation have no setters and are recreated only by Initialize. Their
		/// contents are changed through Add or the AddHelpParagraph and AddDocumentationContent
		/// methods.
		/// </summary>
		private HelpElement m_Help;
		private DocumentationElement m_Documentation;
		/// <summary>
		/// Instance and every lazy object getter read through this parent.
		/// </summary>
		private IPXWorkWithInstanceElement m_Parent;

		/// <summary>
		/// Runs Initialize so every field holds its default and the Help and Documentation
		/// containers exist before any property is used.
		/// </summary>
		public ActionElement()
		{
			Initialize();
		}

		/// <summary>
		/// Assigns through the Name setter, so m_IsNameDefault is cleared and SaveTo writes the
		/// name unless it is null.
		/// </summary>
		public ActionElement(string name) : this()
		{
			Name = name;
		}

		/// <summary>
		/// Resets every field to its default and every flag to true. It drops the parameters,
		/// conditional calls and conditional images, and replaces Help and Documentation with new
		/// empty containers parented to this element. Calling it on a populated element therefore
		/// discards all of its children.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_Name = "";
			m_IsNameDefault = true;
			m_ControlType = "Text";
			m_IsControlTypeDefault = true;
			m_IncludeInMenuOptions = true;
			m_IsIncludeInMenuOptionsDefault = true;
			m_Priority = PriorityValue.Normal;
			m_IsPriorityDefault = true;
			m_Caption = "";
			m_IsCaptionDefault = true;
			m_DefinedImages = "(none)";
			m_IsDefinedImagesDefault = true;
			m_Image = null;
			m_ImageReference = null;
			m_IsImageDefault = true;
			m_DisabledImage = null;
			m_DisabledImageReference = null;
			m_IsDisabledImageDefault = true;
			m_Tooltip = "";
			m_IsTooltipDefault = true;
			// Several defaults are null rather than empty, namely ButtonClass, CallType,
			// Subroutine and the external object name. SaveAttribute skips null values, so these
			// are not written even after a setter clears the flag, as long as the assigned value
			// is null.
			m_ButtonClass = null;
			m_IsButtonClassDefault = true;
			m_ButtonType = ButtonTypeValue.Text;
			m_IsButtonTypeDefault = true;
			m_ButtonTypeRelation = ButtonTypeRelationValue.Overlay;
			m_IsButtonTypeRelationDefault = true;
			m_PreviousCode = "";
			m_IsPreviousCodeDefault = true;
			m_Condition = "";
			m_IsConditionDefault = true;
			m_ConditionPostCode = "";
			m_IsConditionPostCodeDefault = true;
			m_EvaluateCondition = EvaluateConditionValue.Default;
			m_IsEvaluateConditionDefault = true;
			m_ErrorMessage = "";
			m_IsErrorMessageDefault = true;
			m_MessageType = MessageTypeValue.Constant;
			m_IsMessageTypeDefault = true;
			m_Confirm = "";
			m_IsConfirmDefault = true;
			m_ConfirmType = ConfirmTypeValue.Constant;
			m_IsConfirmTypeDefault = true;
			m_ConfirmCondition = "";
			m_IsConfirmConditionDefault = true;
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
			m_Target = TargetValue.Self;
			m_IsTargetDefault = true;
			m_EvaluateLink = EvaluateLinkValue.Default;
			m_IsEvaluateLinkDefault = true;
			m_PopupWidth = "";
			m_IsPopupWidthDefault = true;
			m_PopupHeight = "";
			m_IsPopupHeightDefault = true;
			m_PopupBehaviour = PopupBehaviourValue.Default;
			m_IsPopupBehaviourDefault = true;
			m_ActionPostCode = "";
			m_IsActionPostCodeDefault = true;
			m_PreviousCodeGridSave = "";
			m_IsPreviousCodeGridSaveDefault = true;
			m_CheckSecurity = false;
			m_IsCheckSecurityDefault = true;
			m_EvaluateSecurity = EvaluateSecurityValue.Start;
			m_IsEvaluateSecurityDefault = true;
			m_PreviousCodeSecurity = "";
			m_IsPreviousCodeSecurityDefault = true;
			m_FunctionCode = "";
			m_IsFunctionCodeDefault = true;
			m_FunctionCodeType = FunctionCodeTypeValue.Constant;
			m_IsFunctionCodeTypeDefault = true;
			m_ConditionSecurity = "";
			m_IsConditionSecurityDefault = true;
			m_ErrorSecurity = "";
			m_IsErrorSecurityDefault = true;
			m_InGrid = false;
			m_IsInGridDefault = true;
			m_ForceInGrid = false;
			m_IsForceInGridDefault = true;
			m_CheckRowSelected = false;
			m_IsCheckRowSelectedDefault = true;
			m_MultiRowSelection = false;
			m_IsMultiRowSelectionDefault = true;
			m_SaveRows = SaveRowsValue.SDTAsFirstParameter;
			m_IsSaveRowsDefault = true;
			m_SelectRows = SelectRowsValue.SelectedRows;
			m_IsSelectRowsDefault = true;
			m_ForceRowSelection = ForceRowSelectionValue.Default;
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
			m_ConditionalImages = null;
			// The element names "help" and "documentation" given here match the child names that
			// LoadFrom reads and SaveTo writes.
			m_Help = new HelpElement();
			m_Help.Parent = this;
			m_Help.ElementName = "help";
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}

		#region Navigation Methods

		/// <summary>
		/// Forwards up the parent chain, so reading it on an element whose Parent is null throws a
		/// NullReferenceException. The same happens in the Image, DisabledImage, GxObject and
		/// ExternalObject getters when they need to resolve a reference.
		/// </summary>
		public PXWorkWithInstance Instance { get { return Parent.Instance; } }

		public IPXWorkWithInstanceElement Parent
		{
			get { return m_Parent; }
			// Only code in the same assembly can attach the element to a parent. Clone leaves the
			// copy without one.
			internal set { m_Parent = value; }
		}

		/// <summary>
		/// Exposes the parent through the interface as read-only, so callers typed by the interface
		/// cannot reattach the element.
		/// </summary>
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
		{
			get { return Parent; }
		}

		/// <summary>
		/// Returns the name copied from the source element by LoadFrom, or "&lt;Unknown&gt;"
		/// otherwise.
		/// </summary>
		internal string ElementName
		{
			get { return m_ElementName; }
		}

		#endregion

		#region Attributes Properties

		/// <summary>
		/// Like every attribute property below, the getter returns the stored value without looking
		/// at the default flag. The setter stores the value and marks it as explicitly set.
		/// </summary>
		public string Name
		{
			get { return m_Name; }
			set
			{
				m_Name = value;
				m_IsNameDefault = false;
			}
		}

		public string ControlType
		{
			get { return m_ControlType; }
			set
			{
				m_ControlType = value;
				m_IsControlTypeDefault = false;
			}
		}

		public bool IncludeInMenuOptions
		{
			get { return m_IncludeInMenuOptions; }
			set
			{
				m_IncludeInMenuOptions = value;
				m_IsIncludeInMenuOptionsDefault = false;
			}
		}

		public string Priority
		{
			get { return m_Priority; }
			set
			{
				m_Priority = value;
				m_IsPriorityDefault = false;
			}
		}

		public string Caption
		{
			get { return m_Caption; }
			set
			{
				m_Caption = value;
				m_IsCaptionDefault = false;
			}
		}

		public string DefinedImages
		{
			get { return m_DefinedImages; }
			set
			{
				m_DefinedImages = value;
				m_IsDefinedImagesDefault = false;
			}
		}

		/// <summary>
		/// On first read after a load, m_Image is null while the reference is not, so the getter
		/// resolves the reference through Instance.Model and caches the cast result. Assigning an
		/// image builds a fresh reference from it, assigning null clears both, and either
		/// assignment clears the default flag.
		/// </summary>
		public Artech.Genexus.Common.Objects.Image Image
		{
			get
			{
				if (m_Image == null && m_ImageReference != null)
					m_Image = (Artech.Genexus.Common.Objects.Image)m_ImageReference.GetKBObject(Instance.Model);
				return m_Image;
			}
			set
			{
				m_Image = value;
				m_ImageReference = (m_Image != null) ? new KBObjectReference(m_Image) : null;
				m_IsImageDefault = false;
			}
		}

		/// <summary>
		/// Goes through the Image getter, so reading the name can trigger resolution. It returns
		/// null when no image is set.
		/// </summary>
		public string ImageName
		{
			get
			{
				return (Image != null) ? Image.Name : null;
			}
		}

		/// <summary>
		/// Follows the same lazy resolution and reference rebuilding as Image, using the
		/// disabled-image fields.
		/// </summary>
		public Artech.Genexus.Common.Objects.Image DisabledImage
		{
			get
			{
				if (m_DisabledImage == null && m_DisabledImageReference != null)
					m_DisabledImage = (Artech.Genexus.Common.Objects.Image)m_DisabledImageReference.GetKBObject(Instance.Model);
				return m_DisabledImage;
			}
			set
			{
				m_DisabledImage = value;
				m_DisabledImageReference = (m_DisabledImage != null) ? new KBObjectReference(m_DisabledImage) : null;
				m_IsDisabledImageDefault = false;
			}
		}

		/// <summary>
		/// Reads DisabledImage, so it may resolve the reference. It returns null when none is set.
		/// </summary>
		public string DisabledImageName
		{
			get
			{
				return (DisabledImage != null) ? DisabledImage.Name : null;
			}
		}

		public string Tooltip
		{
			get { return m_Tooltip; }
			set
			{
				m_Tooltip = value;
				m_IsTooltipDefault = false;
			}
		}

		public string ButtonClass
		{
			get { return m_ButtonClass; }
			set
			{
				m_ButtonClass = value;
				m_IsButtonClassDefault = false;
			}
		}

		public string ButtonType
		{
			get { return m_ButtonType; }
			set
			{
				m_ButtonType = value;
				m_IsButtonTypeDefault = false;
			}
		}

		public string ButtonTypeRelation
		{
			get { return m_ButtonTypeRelation; }
			set
			{
				m_ButtonTypeRelation = value;
				m_IsButtonTypeRelationDefault = false;
			}
		}

		public string PreviousCode
		{
			get { return m_PreviousCode; }
			set
			{
				m_PreviousCode = value;
				m_IsPreviousCodeDefault = false;
			}
		}

		public string Condition
		{
			get { return m_Condition; }
			set
			{
				m_Condition = value;
				m_IsConditionDefault = false;
			}
		}

		public string ConditionPostCode
		{
			get { return m_ConditionPostCode; }
			set
			{
				m_ConditionPostCode = value;
				m_IsConditionPostCodeDefault = false;
			}
		}

		public string EvaluateCondition
		{
			get { return m_EvaluateCondition; }
			set
			{
				m_EvaluateCondition = value;
				m_IsEvaluateConditionDefault = false;
			}
		}

		public string ErrorMessage
		{
			get { return m_ErrorMessage; }
			set
			{
				m_ErrorMessage = value;
				m_IsErrorMessageDefault = false;
			}
		}

		public string MessageType
		{
			get { return m_MessageType; }
			set
			{
				m_MessageType = value;
				m_IsMessageTypeDefault = false;
			}
		}

		public string Confirm
		{
			get { return m_Confirm; }
			set
			{
				m_Confirm = value;
				m_IsConfirmDefault = false;
			}
		}

		public string ConfirmType
		{
			get { return m_ConfirmType; }
			set
			{
				m_ConfirmType = value;
				m_IsConfirmTypeDefault = false;
			}
		}

		public string ConfirmCondition
		{
			get { return m_ConfirmCondition; }
			set
			{
				m_ConfirmCondition = value;
				m_IsConfirmConditionDefault = false;
			}
		}

		public string CallType
		{
			get { return m_CallType; }
			set
			{
				m_CallType = value;
				m_IsCallTypeDefault = false;
			}
		}

		public string ActionPreviousCode
		{
			get { return m_ActionPreviousCode; }
			set
			{
				m_ActionPreviousCode = value;
				m_IsActionPreviousCodeDefault = false;
			}
		}

		/// <summary>
		/// Resolves m_GxObjectReference through Instance.Model the first time it is read after a
		/// load and then caches the object. No cast is needed because the field is typed as
		/// KBObject.
		/// </summary>
		public Artech.Architecture.Common.Objects.KBObject GxObject
		{
			get
			{
				if (m_GxObject == null && m_GxObjectReference != null)
					m_GxObject = m_GxObjectReference.GetKBObject(Instance.Model);
				return m_GxObject;
			}
			set
			{
				m_GxObject = value;
				m_GxObjectReference = (m_GxObject != null) ? new KBObjectReference(m_GxObject) : null;
				m_IsGxObjectDefault = false;
			}
		}

		/// <summary>
		/// ToString uses this name, so formatting an action can resolve its object reference and
		/// needs a parent when a reference is present.
		/// </summary>
		public string GxObjectName
		{
			get
			{
				return (GxObject != null) ? GxObject.Name : null;
			}
		}

		/// <summary>
		/// Besides the object and its reference, the setter refreshes the cached name, so the name
		/// stays consistent with a newly assigned object.
		/// </summary>
		public Artech.Architecture.Common.Objects.KBObject ExternalObject
		{
			get
			{
				if (m_ExternalObject == null && m_ExternalObjectReference != null)
					m_ExternalObject = m_ExternalObjectReference.GetKBObject(Instance.Model);
				return m_ExternalObject;
			}
			set
			{
				m_ExternalObject = value;
				m_ExternalObjectReference = (m_ExternalObject != null) ? new KBObjectReference(m_ExternalObject) : null;
				m_ExternalObjectName = (m_ExternalObject != null) ? m_ExternalObject.Name : null;
				m_IsExternalObjectDefault = false;
			}
		}

		/// <summary>
		/// When no name is cached but a reference exists, asks the reference for its name via
		/// GetName instead of going through the ExternalObject getter. After LoadFrom the cached
		/// name is null, so the first read always goes to the reference.
		/// </summary>
		public string ExternalObjectName
		{
			get
			{
				if (m_ExternalObjectName == null && m_ExternalObjectReference != null)
					m_ExternalObjectName = m_ExternalObjectReference.GetName(Instance.Model);
				return m_ExternalObjectName;
			}
		}

		public string Subroutine
		{
			get { return m_Subroutine; }
			set
			{
				m_Subroutine = value;
				m_IsSubroutineDefault = false;
			}
		}

		public string Event
		{
			get { return m_Event; }
			set
			{
				m_Event = value;
				m_IsEventDefault = false;
			}
		}

		public string Target
		{
			get { return m_Target; }
			set
			{
				m_Target = value;
				m_IsTargetDefault = false;
			}
		}

		public string EvaluateLink
		{
			get { return m_EvaluateLink; }
			set
			{
				m_EvaluateLink = value;
				m_IsEvaluateLinkDefault = false;
			}
		}

		public string PopupWidth
		{
			get { return m_PopupWidth; }
			set
			{
				m_PopupWidth = value;
				m_IsPopupWidthDefault = false;
			}
		}

		public string PopupHeight
		{
			get { return m_PopupHeight; }
			set
			{
				m_PopupHeight = value;
				m_IsPopupHeightDefault = false;
			}
		}

		public string PopupBehaviour
		{
			get { return m_PopupBehaviour; }
			set
			{
				m_PopupBehaviour = value;
				m_IsPopupBehaviourDefault = false;
			}
		}

		public string ActionPostCode
		{
			get { return m_ActionPostCode; }
			set
			{
				m_ActionPostCode = value;
				m_IsActionPostCodeDefault = false;
			}
		}

		public string PreviousCodeGridSave
		{
			get { return m_PreviousCodeGridSave; }
			set
			{
				m_PreviousCodeGridSave = value;
				m_IsPreviousCodeGridSaveDefault = false;
			}
		}

		/// <summary>
		/// For boolean settings the boxed value passed to SaveAttribute is never null. Once
		/// CheckSecurity is set, even to its default false, SaveTo always writes "checkSecurity".
		/// </summary>
		public bool CheckSecurity
		{
			get { return m_CheckSecurity; }
			set
			{
				m_CheckSecurity = value;
				m_IsCheckSecurityDefault = false;
			}
		}

		public string EvaluateSecurity
		{
			get { return m_EvaluateSecurity; }
			set
			{
				m_EvaluateSecurity = value;
				m_IsEvaluateSecurityDefault = false;
			}
		}

		public string PreviousCodeSecurity
		{
			get { return m_PreviousCodeSecurity; }
			set
			{
				m_PreviousCodeSecurity = value;
				m_IsPreviousCodeSecurityDefault = false;
			}
		}

		public string FunctionCode
		{
			get { return m_FunctionCode; }
			set
			{
				m_FunctionCode = value;
				m_IsFunctionCodeDefault = false;
			}
		}

		public string FunctionCodeType
		{
			get { return m_FunctionCodeType; }
			set
			{
				m_FunctionCodeType = value;
				m_IsFunctionCodeTypeDefault = false;
			}
		}

		public string ConditionSecurity
		{
			get { return m_ConditionSecurity; }
			set
			{
				m_ConditionSecurity = value;
				m_IsConditionSecurityDefault = false;
			}
		}

		public string ErrorSecurity
		{
			get { return m_ErrorSecurity; }
			set
			{
				m_ErrorSecurity = value;
				m_IsErrorSecurityDefault = false;
			}
		}

		public bool InGrid
		{
			get { return m_InGrid; }
			set
			{
				m_InGrid = value;
				m_IsInGridDefault = false;
			}
		}

		public bool ForceInGrid
		{
			get { return m_ForceInGrid; }
			set
			{
				m_ForceInGrid = value;
				m_IsForceInGridDefault = false;
			}
		}

		public bool CheckRowSelected
		{
			get { return m_CheckRowSelected; }
			set
			{
				m_CheckRowSelected = value;
				m_IsCheckRowSelectedDefault = false;
			}
		}

		public bool MultiRowSelection
		{
			get { return m_MultiRowSelection; }
			set
			{
				m_MultiRowSelection = value;
				m_IsMultiRowSelectionDefault = false;
			}
		}

		public string SaveRows
		{
			get { return m_SaveRows; }
			set
			{
				m_SaveRows = value;
				m_IsSaveRowsDefault = false;
			}
		}

		public string SelectRows
		{
			get { return m_SelectRows; }
			set
			{
				m_SelectRows = value;
				m_IsSelectRowsDefault = false;
			}
		}

		public string ForceRowSelection
		{
			get { return m_ForceRowSelection; }
			set
			{
				m_ForceRowSelection = value;
				m_IsForceRowSelectionDefault = false;
			}
		}

		/// <summary>
		/// Unlike most boolean settings here, this one defaults to true. An unset element therefore
		/// reports true while SaveTo writes nothing for it.
		/// </summary>
		public bool ErrorIfNoSelected
		{
			get { return m_ErrorIfNoSelected; }
			set
			{
				m_ErrorIfNoSelected = value;
				m_IsErrorIfNoSelectedDefault = false;
			}
		}

		public string ExecuteCondition
		{
			get { return m_ExecuteCondition; }
			set
			{
				m_ExecuteCondition = value;
				m_IsExecuteConditionDefault = false;
			}
		}

		public string ConditionRowSelection
		{
			get { return m_ConditionRowSelection; }
			set
			{
				m_ConditionRowSelection = value;
				m_IsConditionRowSelectionDefault = false;
			}
		}

		public string MultiRowPreviousCode
		{
			get { return m_MultiRowPreviousCode; }
			set
			{
				m_MultiRowPreviousCode = value;
				m_IsMultiRowPreviousCodeDefault = false;
			}
		}

		public string MultiRowPostCode
		{
			get { return m_MultiRowPostCode; }
			set
			{
				m_MultiRowPostCode = value;
				m_IsMultiRowPostCodeDefault = false;
			}
		}

		public bool ClearRowSelectionAfterExecution
		{
			get { return m_ClearRowSelectionAfterExecution; }
			set
			{
				m_ClearRowSelectionAfterExecution = value;
				m_IsClearRowSelectionAfterExecutionDefault = false;
			}
		}

		#endregion

		#region Collections Properties

		/// <summary>
		/// Assigning a collection sets its Parent to this element, so a collection moved from
		/// another action now points to this one.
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

		public ActionConditionalCallsElement ActionConditionalCalls
		{
			get { return m_ActionConditionalCalls; }
			set
			{
				m_ActionConditionalCalls = value;
				m_ActionConditionalCalls.Parent = this;
			}
		}

		public ConditionalImagesElement ConditionalImages
		{
			get { return m_ConditionalImages; }
			set
			{
				m_ConditionalImages = value;
				m_ConditionalImages.Parent = this;
			}
		}

		/// <summary>
		/// The container is created by Initialize and never replaced by a setter, so code that
		/// keeps a reference to it sees later additions until Initialize runs again.
		/// </summary>
		public HelpElement Help
		{
			get { return m_Help; }
		}

		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
		}

		#endregion

		#region Collections Methods

		/// <summary>
		/// Creates an empty paragraph, appends it to Help and returns it so the caller can fill it
		/// in place.
		/// </summary>
		public HelpParagraphElement AddHelpParagraph()
		{
			HelpParagraphElement element = new HelpParagraphElement();
			m_Help.Add(element);
			return element;
		}

		/// <summary>
		/// Does the same as AddHelpParagraph, but for the Documentation container.
		/// </summary>
		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement element = new DocumentationContentElement();
			m_Documentation.Add(element);
			return element;
		}

		#endregion

		#region Serialization Methods

		/// <summary>
		/// Mirrors the InternalPath of the PatternInstanceElement this action was last loaded from
		/// or saved to.
		/// </summary>
		private string m_InternalPath;
		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}

		/// <summary>
		/// Rebuilds this element entirely from a PatternInstanceElement of type "Action". It resets
		/// everything with Initialize, copies each attribute value together with its default flag,
		/// and then loads the recognised children.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;

			if (element == null)
				throw new ArgumentNullException("element");
			// Only elements whose Type is exactly "Action" are accepted. Any other type raises a
			// PatternInstanceException naming this class.
			if (element.Type != "Action")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Action"));
			// Resetting first clears values and children left from any earlier load. Without it,
			// reloading would append the help and documentation items a second time to the
			// existing containers.
			Initialize();
			m_ElementName = element.Name;

			// Each value and its IsPropertyDefault flag are read in pairs. The flag taken from the
			// source decides whether SaveTo writes the value back, so a round trip keeps default
			// attributes out of the saved element.
			m_Name = element.Attributes.GetPropertyValue<string>("name");
			m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
			m_ControlType = element.Attributes.GetPropertyValue<string>("controlType");
			m_IsControlTypeDefault = element.Attributes.IsPropertyDefault("controlType");
			m_IncludeInMenuOptions = element.Attributes.GetPropertyValue<bool>("includeInMenuOptions");
			m_IsIncludeInMenuOptionsDefault = element.Attributes.IsPropertyDefault("includeInMenuOptions");
			m_Priority = element.Attributes.GetPropertyValue<string>("priority");
			m_IsPriorityDefault = element.Attributes.IsPropertyDefault("priority");
			m_Caption = element.Attributes.GetPropertyValue<string>("caption");
			m_IsCaptionDefault = element.Attributes.IsPropertyDefault("caption");
			m_DefinedImages = element.Attributes.GetPropertyValue<string>("definedImages");
			m_IsDefinedImagesDefault = element.Attributes.IsPropertyDefault("definedImages");
			// Reference values are read from the "imageReference" and "disabledImageReference"
			// keys, but their default flags are checked under "image" and "disabledImage". The
			// resolved objects are left null for the lazy getters to fill.
			m_ImageReference = element.Attributes.GetPropertyValue<KBObjectReference>("imageReference");
			m_IsImageDefault = element.Attributes.IsPropertyDefault("image");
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
			// Reads object references the same way as images: the value comes from the
			// "...Reference" key and the flag from the plain key. The external object's cached
			// name stays null here.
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
			m_ForceInGrid = element.Attributes.GetPropertyValue<bool>("forceInGrid");
			m_IsForceInGridDefault = element.Attributes.IsPropertyDefault("forceInGrid");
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

			// Children are matched by name, and any child with an unrecognised name is ignored. If
			// two "parameters" children appear, the later one replaces the earlier through the
			// setter.
			foreach (PatternInstanceElement child in element.Children)
			{
				switch (child.Name)
				{
					case "parameters":
						ParametersElement parameters = new ParametersElement();
						parameters.LoadFrom(child);
						Parameters = parameters;
						break;
					case "actionConditionalCalls":
						ActionConditionalCallsElement actionConditionalCalls = new ActionConditionalCallsElement();
						actionConditionalCalls.LoadFrom(child);
						ActionConditionalCalls = actionConditionalCalls;
						break;
					case "conditionalImages":
						ConditionalImagesElement conditionalImages = new ConditionalImagesElement();
						conditionalImages.LoadFrom(child);
						ConditionalImages = conditionalImages;
						break;
					// Every grandchild of "help" becomes a HelpParagraphElement appended in
					// document order. Their element names are not checked here, whereas GetElement
					// requires "paragraph".
					case "help":
						foreach (PatternInstanceElement item in child.Children)
						{
							HelpParagraphElement help = new HelpParagraphElement();
							help.LoadFrom(item);
							Help.Add(help);
						}
						break;
					// Appends every grandchild of "documentation" as a
					// DocumentationContentElement, in order, without checking its name.
					case "documentation":
						foreach (PatternInstanceElement item in child.Children)
						{
							DocumentationContentElement documentation = new DocumentationContentElement();
							documentation.LoadFrom(item);
							Documentation.Add(documentation);
						}
						break;
				}
			}
		}

		/// <summary>
		/// Writes this action into a PatternInstanceElement of type "Action". It calls
		/// element.Initialize, brackets the writes with the "PatternInstanceElementIsSerializing"
		/// marker, emits the non-default attributes, and then adds children in a fixed order:
		/// parameters, conditional calls, conditional images, help, documentation.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "Action")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Action"));
			element.Initialize();
			// The marker is set silently before any attribute is written and removed at the end
			// with SilentResetProperty.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			// Each call passes the default flag, so untouched settings are skipped. For example, a
			// fresh element whose Caption was set to "Save" writes only name, if one was given,
			// and caption among the string settings.
			SaveAttribute(element, "name", m_Name, m_IsNameDefault);
			SaveAttribute(element, "controlType", m_ControlType, m_IsControlTypeDefault);
			SaveAttribute(element, "includeInMenuOptions", m_IncludeInMenuOptions, m_IsIncludeInMenuOptionsDefault);
			SaveAttribute(element, "priority", m_Priority, m_IsPriorityDefault);
			SaveAttribute(element, "caption", m_Caption, m_IsCaptionDefault);
			SaveAttribute(element, "definedImages", m_DefinedImages, m_IsDefinedImagesDefault);
			// References are stored under the same "...Reference" keys that LoadFrom reads, so a
			// saved element loads back with the same references.
			SaveAttribute(element, "imageReference", m_ImageReference, m_IsImageDefault);
			SaveAttribute(element, "disabledImageReference", m_DisabledImageReference, m_IsDisabledImageDefault);
			SaveAttribute(element, "tooltip", m_Tooltip, m_IsTooltipDefault);
			SaveAttribute(element, "buttonClass", m_ButtonClass, m_IsButtonClassDefault);
			SaveAttribute(element, "buttonType", m_ButtonType, m_IsButtonTypeDefault);
			SaveAttribute(element, "buttonTypeRelation", m_ButtonTypeRelation, m_IsButtonTypeRelationDefault);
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
			SaveAttribute(element, "forceInGrid", m_ForceInGrid, m_IsForceInGridDefault);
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

			// Each non-null collection gets a fresh child element under the name LoadFrom switches
			// on, and then saves itself into it.
			if (m_Parameters != null)
			{
				PatternInstanceElement parameters = element.Children.AddNewElement("parameters");
				m_Parameters.SaveTo(parameters);
			}
			if (m_ActionConditionalCalls != null)
			{
				PatternInstanceElement actionConditionalCalls = element.Children.AddNewElement("actionConditionalCalls");
				m_ActionConditionalCalls.SaveTo(actionConditionalCalls);
			}
			if (m_ConditionalImages != null)
			{
				PatternInstanceElement conditionalImages = element.Children.AddNewElement("conditionalImages");
				m_ConditionalImages.SaveTo(conditionalImages);
			}
			// The "help" container element is created only when at least one paragraph exists.
			// With zero paragraphs the loop body never runs, so the Children["help"] lookup is
			// never reached.
			if (m_Help != null)
			{
				if (m_Help.Count > 0)
					element.Children.AddNewElement("help");
				foreach (HelpParagraphElement item in Help)
				{
					// Each paragraph is written under the name "paragraph", which is the segment
					// name GetElement expects below "help".
					PatternInstanceElement itemPatternInstanceElement = element.Children["help"].Children.AddNewElement("paragraph");
					item.SaveTo(itemPatternInstanceElement);
				}
			}
			if (m_Documentation != null)
			{
				// Follows the same pattern as help. The container is created only for a non-empty
				// Documentation, and each item is saved as a "content" child.
				if (m_Documentation.Count > 0)
					element.Children.AddNewElement("documentation");
				foreach (DocumentationContentElement item in Documentation)
				{
					PatternInstanceElement itemPatternInstanceElement = element.Children["documentation"].Children.AddNewElement("content");
					item.SaveTo(itemPatternInstanceElement);
				}
			}

			// The path is read after all children have been written and is stored so this object
			// reports where it was last saved.
			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Writes an attribute only when its flag is cleared and its value is non-null. For
		/// example, Tooltip left at "" with its flag true writes nothing, and CallType set to null
		/// writes nothing despite the cleared flag. InGrid set to false writes false.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}

		#endregion

		#region Clone Methods

		/// <summary>
		/// Copies every setting through the public setters, which leaves every default flag in the
		/// clone cleared. A SaveTo of the clone therefore writes every non-null value. For example,
		/// a fresh source keeps priority "Normal" unsaved, while its clone saves priority="Normal".
		/// Parent, ElementName and InternalPath are not copied.
		/// </summary>
		public ActionElement Clone()
		{
			ActionElement clone = new ActionElement();

			clone.Name = this.Name;
			clone.ControlType = this.ControlType;
			clone.IncludeInMenuOptions = this.IncludeInMenuOptions;
			clone.Priority = this.Priority;
			clone.Caption = this.Caption;
			clone.DefinedImages = this.DefinedImages;
			// Reading Image on the source may resolve its reference through Instance, which needs
			// the source attached to a parent when only a reference is held. The clone then builds
			// its own new reference from the resolved object.
			clone.Image = this.Image;
			clone.DisabledImage = this.DisabledImage;
			clone.Tooltip = this.Tooltip;
			clone.ButtonClass = this.ButtonClass;
			clone.ButtonType = this.ButtonType;
			clone.ButtonTypeRelation = this.ButtonTypeRelation;
			clone.PreviousCode = this.PreviousCode;
			clone.Condition = this.Condition;
			clone.ConditionPostCode = this.ConditionPostCode;
			clone.EvaluateCondition = this.EvaluateCondition;
			clone.ErrorMessage = this.ErrorMessage;
			clone.MessageType = this.MessageType;
			clone.Confirm = this.Confirm;
			clone.ConfirmType = this.ConfirmType;
			clone.ConfirmCondition = this.ConfirmCondition;
			clone.CallType = this.CallType;
			clone.ActionPreviousCode = this.ActionPreviousCode;
			clone.GxObject = this.GxObject;
			clone.ExternalObject = this.ExternalObject;
			clone.Subroutine = this.Subroutine;
			clone.Event = this.Event;
			clone.Target = this.Target;
			clone.EvaluateLink = this.EvaluateLink;
			clone.PopupWidth = this.PopupWidth;
			clone.PopupHeight = this.PopupHeight;
			clone.PopupBehaviour = this.PopupBehaviour;
			clone.ActionPostCode = this.ActionPostCode;
			clone.PreviousCodeGridSave = this.PreviousCodeGridSave;
			clone.CheckSecurity = this.CheckSecurity;
			clone.EvaluateSecurity = this.EvaluateSecurity;
			clone.PreviousCodeSecurity = this.PreviousCodeSecurity;
			clone.FunctionCode = this.FunctionCode;
			clone.FunctionCodeType = this.FunctionCodeType;
			clone.ConditionSecurity = this.ConditionSecurity;
			clone.ErrorSecurity = this.ErrorSecurity;
			clone.InGrid = this.InGrid;
			clone.ForceInGrid = this.ForceInGrid;
			clone.CheckRowSelected = this.CheckRowSelected;
			clone.MultiRowSelection = this.MultiRowSelection;
			clone.SaveRows = this.SaveRows;
			clone.SelectRows = this.SelectRows;
			clone.ForceRowSelection = this.ForceRowSelection;
			clone.ErrorIfNoSelected = this.ErrorIfNoSelected;
			clone.ExecuteCondition = this.ExecuteCondition;
			clone.ConditionRowSelection = this.ConditionRowSelection;
			clone.MultiRowPreviousCode = this.MultiRowPreviousCode;
			clone.MultiRowPostCode = this.MultiRowPostCode;
			clone.ClearRowSelectionAfterExecution = this.ClearRowSelectionAfterExecution;

			// The three optional collections are copied with their own Clone and reattached to the
			// clone through the setters.
			if (this.Parameters != null)
				clone.Parameters = Parameters.Clone();

			if (this.ActionConditionalCalls != null)
				clone.ActionConditionalCalls = ActionConditionalCalls.Clone();

			if (this.ConditionalImages != null)
				clone.ConditionalImages = ConditionalImages.Clone();

			// Each help paragraph and documentation item is cloned into the clone's own fresh
			// containers, so edits to one action's help do not show up in the other's.
			foreach (HelpParagraphElement item in this.Help)
				clone.Help.Add(item.Clone());

			foreach (DocumentationContentElement item in this.Documentation)
				clone.Documentation.Add(item.Clone());

			return clone;
		}

		/// <summary>
		/// Satisfies the interface by returning the same typed clone as the public method.
		/// </summary>
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			return Clone();
		}

		#endregion

		#region Others

		/// <summary>
		/// Resolves a path of child segments by consuming the caller's list from the front, so the
		/// list is modified. An empty list returns this action. An unknown first name throws, while
		/// a known but absent collection returns null.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
				return this;

			string childElementName;
			int childElementIndex;
			// Splits the segment into a child name and an index. The index is used only in the
			// help and documentation branches.
			PXWorkWithInstance.ParseChildPath(path[0], out childElementName, out childElementIndex);
			// The consumed segment is removed before dispatch, so each child's GetElement receives
			// only the remaining path.
			path.RemoveAt(0);

			switch (childElementName)
			{
				case "parameters":
					if (Parameters != null)
						return Parameters.GetElement(path);
					break;
				case "actionConditionalCalls":
					if (ActionConditionalCalls != null)
						return ActionConditionalCalls.GetElement(path);
					break;
				case "conditionalImages":
					if (ConditionalImages != null)
						return ConditionalImages.GetElement(path);
					break;
				// The segment "help" with nothing after it returns the whole Help container.
				// Otherwise the next segment must name "paragraph", or the error reports the
				// combined "help/<name>".
				case "help":
					if (path.Count == 0)
						return Help;

					string childParagraphName_8;
					int	childParagraphIndex_8;
					PXWorkWithInstance.ParseChildPath(path[0], out childParagraphName_8, out childParagraphIndex_8);
					if (childParagraphName_8 != "paragraph")
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childElementName + "/" + childParagraphName_8, GetType()));
					path.RemoveAt(0);

					// An index that is negative or at least Help.Count returns null instead of
					// throwing. For example, with two paragraphs, index 1 delegates to Help[1] and
					// index 2 returns null.
					if (Help != null && childParagraphIndex_8 >= 0 && childParagraphIndex_8 < Help.Count)
						return Help[childParagraphIndex_8].GetElement(path);
					break;
				// Mirrors the help branch: a lone "documentation" returns the container, and a
				// deeper path requires a "content" segment with an index within range.
				case "documentation":
					if (path.Count == 0)
						return Documentation;

					string childContentName_9;
					int	childContentIndex_9;
					PXWorkWithInstance.ParseChildPath(path[0], out childContentName_9, out childContentIndex_9);
					if (childContentName_9 != "content")
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childElementName + "/" + childContentName_9, GetType()));
					path.RemoveAt(0);

					if (Documentation != null && childContentIndex_9 >= 0 && childContentIndex_9 < Documentation.Count)
						return Documentation[childContentIndex_9].GetElement(path);
					break;
				default:
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childElementName, GetType()));
			}

			return null;
		}

		/// <summary>
		/// Produces "Action: Name (object name)" in the current culture. When there is no called
		/// object, string.Format renders the null name as empty, so an action named "Delete" shows
		/// as "Action: Delete ()".
		/// </summary>
		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.CurrentCulture, "Action: {0} ({1})", Name, GxObjectName);
		}

		#endregion

		#region Static Members

		/// <summary>
		/// The nested constant classes supply the string values for the string-typed settings, and
		/// Initialize takes several defaults from them. Nothing in this class checks that a
		/// setter's value is one of these constants.
		/// </summary>
		public static class ButtonTypeRelationValue
		{
			public const string Overlay = "Overlay";
			public const string ImageAboveText = "Image above text";
			public const string TextAboveImage = "Text above image";
			public const string ImageBeforeText = "Image before text";
			public const string TextBeforeImage = "Text before Image";
		}

		public static class ButtonTypeValue
		{
			public const string Text = "Text";
			public const string Image = "Image";
			public const string TextImage = "Text & Image";
		}

		public static class ConfirmTypeValue
		{
			public const string Constant = "Constant";
			public const string Variable = "Variable";
		}

		public static class EvaluateConditionValue
		{
			public const string Default = "Default";
			public const string Load = "Load";
			public const string Event = "Event";
			public const string Both = "Both";
		}

		/// <summary>
		/// This Default is "&lt;default&gt;", as are ForceRowSelectionValue.Default and
		/// PopupBehaviourValue.Default, while EvaluateConditionValue.Default is "Default".
		/// Comparisons should therefore use the constants, not literal text.
		/// </summary>
		public static class EvaluateLinkValue
		{
			public const string Default = "<default>";
			public const string Event = "Event";
		}

		public static class EvaluateSecurityValue
		{
			public const string Start = "Start";
			public const string Load = "Load";
			public const string Event = "Event";
		}

		public static class ForceRowSelectionValue
		{
			public const string Default = "<default>";
			public const string True = "True";
		}

		public static class FunctionCodeTypeValue
		{
			public const string Constant = "Constant";
			public const string Variable = "Variable";
		}

		public static class MessageTypeValue
		{
			public const string Constant = "Constant";
			public const string Variable = "Variable";
		}

		public static class PopupBehaviourValue
		{
			public const string Default = "<default>";
			public const string Standard = "Standard";
			public const string Modal = "Modal";
		}

		/// <summary>
		/// Initialize uses Normal as the default priority.
		/// </summary>
		public static class PriorityValue
		{
			public const string Hight = "Hight";
			public const string Normal = "Normal";
			public const string Low = "Low";
		}

		/// <summary>
		/// Initialize uses SDTAsFirstParameter as the default for SaveRows.
		/// </summary>
		public static class SaveRowsValue
		{
			public const string SDTAsFirstParameter = "SDT as First Parameter";
			public const string SDTInWebSession = "SDT in WebSession";
			public const string SDTNowhere = "SDT Nowhere";
			public const string ExecuteOnEachLine = "Execute on Each Line";
		}

		/// <summary>
		/// Initialize uses SelectedRows as the default for SelectRows.
		/// </summary>
		public static class SelectRowsValue
		{
			public const string AllRows = "All Rows";
			public const string SelectedRows = "Selected Rows";
			public const string UnselectedRows = "Unselected Rows";
		}

		/// <summary>
		/// Initialize uses Self as the default target. TargetValue.Modal and
		/// PopupBehaviourValue.Modal share the text "Modal" but feed different settings.
		/// </summary>
		public static class TargetValue
		{
			public const string Top = "Top";
			public const string Parent = "Parent";
			public const string Self = "Self";
			public const string New = "New";
			public const string Modal = "Modal";
		}

		#endregion
	}
}
