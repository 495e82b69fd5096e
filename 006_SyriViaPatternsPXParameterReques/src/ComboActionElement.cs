/*
 * Holds the settings of one combo action in a pattern instance and moves them to and from a
 * PatternInstanceElement. Each stored value is paired with a flag that says whether it still holds
 * its default. Setters clear the flag, LoadFrom copies both value and flag from the element's
 * attributes, and SaveTo writes only values whose flag is cleared. Child elements for parameters,
 * conditional calls, help and documentation are built in LoadFrom, written back as child elements
 * by SaveTo, and reached by path through GetElement. Referenced knowledge base objects are kept as
 * references and resolved lazily through the owning instance's model, which is found by walking up
 * the Parent chain.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Drawing.Design;
using System.ComponentModel.Design;

using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Services;
using Artech.Architecture.Common.Descriptors;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Genexus.Common;

namespace SyriVia.Patterns.PXParameterRequest
{
	/// <summary>
	/// Implements the instance element interface so generic code can reach its parent and clone it
	/// the same way as the other elements of the instance tree.
	/// </summary>
	public class ComboActionElement : IPXParameterRequestInstanceElement
	{
		#region Protected Members

		/// <summary>
		/// Starts as "&lt;Unknown&gt;", and only LoadFrom replaces it with the source element's
		/// name; SaveTo never writes it back.
		/// </summary>
		protected string m_ElementName;

		/// <summary>
		/// Each value field below is paired with an m_Is...Default flag; while the flag is true,
		/// SaveAttribute skips the value and the stored element carries no attribute for it.
		/// </summary>
		private string m_Name;
		private bool m_IsNameDefault;
		private string m_Caption;
		private bool m_IsCaptionDefault;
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
		/// Cached object resolved from m_GxObjectReference; the reference is what gets saved, and
		/// the object is filled on the first read of GxObject after a load.
		/// </summary>
		private KBObject m_GxObject;
		private KBObjectReference m_GxObjectReference;
		private bool m_IsGxObjectDefault;
		/// <summary>
		/// Same split as the GxObject fields, plus a cached name so ExternalObjectName can be
		/// served without the object once the setter has run.
		/// </summary>
		private KBObject m_ExternalObject;
		private KBObjectReference m_ExternalObjectReference;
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

		/// <summary>
		/// These child elements stay null until assigned or loaded, and SaveTo, Clone and
		/// GetElement test for null before use; only documentation is always created by Initialize.
		/// </summary>
		private ParametersElement m_Parameters;
		private ConditionalCallsElement m_ConditionalCalls;
		private HelpElement m_Help;
		private DocumentationElement m_Documentation;

		/// <summary>
		/// Back-reference that Instance uses to climb to the owning PXParameterRequestInstance.
		/// </summary>
		private ComboActionsElement m_Parent;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of ComboActionElement.
		/// </summary>
		public ComboActionElement()
		{
			// Initialize sets every field to its default and marks each one default, so a fresh
			// element saves no attributes.
			Initialize();
		}

		/// <summary>
		/// Initializes a new instance of ComboActionElement with the given name.
		/// </summary>
		public ComboActionElement(string name)
		{
			Initialize();
			// Going through the property clears the name's default flag, so this name is written
			// by SaveTo.
			Name = name;
		}

		#endregion

		#region Initialize

		/// <summary>
		/// Resets all values and default flags and replaces the documentation with a new empty
		/// collection, dropping any content and child elements held before; LoadFrom calls it so
		/// values from an earlier load do not remain.
		/// </summary>
		public void Initialize()
		{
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
			// These defaults match the nested value classes: "Default" for EvaluateCondition,
			// "Constant" for the type fields, "Self" for Target, "<default>" for EvaluateLink and
			// PopupBehaviour, and "Start" for EvaluateSecurity.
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
			// CallType and Subroutine start as null; SaveAttribute skips null values, so they are
			// written only after a non-null assignment.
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
			// The only boolean setting; it defaults to true.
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

			m_Parameters = null;
			m_ConditionalCalls = null;
			m_Help = null;
			// Documentation is created here and has no setter, so Documentation,
			// AddDocumentationContent, Clone and SaveTo can rely on it being non-null after
			// construction.
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}

		#endregion

		/// <summary>
		/// Gets PXParameterRequestInstance. InstanceOwner
		/// </summary>
		public PXParameterRequestInstance Instance
		{
			// Climbs one level and asks the parent for its instance; this needs Parent set, since
			// a null parent makes the cast yield null and the member access throw.
			get { return ((IPXParameterRequestInstanceElement)Parent).Instance; }
		}

		public ComboActionsElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		#region IPXParameterRequestInstanceElement Members

		/// <summary>
		/// Exposes the typed parent through the interface so generic code can walk the tree upward.
		/// </summary>
		IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Parent
		{
			get { return Parent; }
		}
		#endregion

		#region Public Properties

		internal string ElementName { get { return m_ElementName; } }

		/// <summary>
		/// All scalar properties share this shape: the getter returns the field, and the setter
		/// stores the value and clears the default flag even when the value equals the default, so
		/// explicitly assigning "Self" to Target still gets it saved.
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

		public string Caption
		{
			get { return m_Caption; }
			set
			{
				m_Caption = value;
				m_IsCaptionDefault = false;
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

		/// <summary>
		/// String constants for EvaluateCondition; the property itself accepts any string and does
		/// not check it against these.
		/// </summary>
		public static class EvaluateConditionValue
		{
			public const string Default = "Default";
			public const string Load = "Load";
			public const string Event = "Event";
			public const string Both = "Both";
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

		public static class MessageTypeValue
		{
			public const string Constant = "Constant";
			public const string Variable = "Variable";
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

		public static class ConfirmTypeValue
		{
			public const string Constant = "Constant";
			public const string Variable = "Variable";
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
		/// Delegates to GxObject, so reading the name may trigger the lazy lookup through
		/// Instance.Model; returns null when neither object nor reference is held.
		/// </summary>
		public string GxObjectName
		{
			get
			{
				if (GxObject != null)
					return GxObject.Name;
				else
					return null;
			}
		}

		public KBObject GxObject
		{
			get
			{
				// After LoadFrom only the reference is set, so the first read resolves it through
				// the model; later reads return the cached object.
				if((m_GxObject == null) && (m_GxObjectReference != null))
				{
					m_GxObject = m_GxObjectReference.GetKBObject(Instance.Model);
				}
				return m_GxObject;
			}
			set
			{
				m_GxObject = value;
				// Keeps object and reference in step; assigning null clears both and still clears
				// the flag, but SaveAttribute then skips the null reference.
				m_GxObjectReference = (value != null) ? new KBObjectReference(value) : null;
				m_IsGxObjectDefault = false;
			}
		}

		public string ExternalObjectName
		{
			get
			{
				// After LoadFrom the name is null and only the reference is set, so the name is
				// fetched through the reference's GetName rather than through ExternalObject.
				if((m_ExternalObjectName == null) && (m_ExternalObjectReference != null))
				{
					m_ExternalObjectName = m_ExternalObjectReference.GetName(Instance.Model);
				}
				return m_ExternalObjectName;
			}
		}

		public KBObject ExternalObject
		{
			get
			{
				if((m_ExternalObject == null) && (m_ExternalObjectReference != null))
				{
					m_ExternalObject = m_ExternalObjectReference.GetKBObject(Instance.Model);
				}
				return m_ExternalObject;
			}
			set
			{
				m_ExternalObject = value;
				m_ExternalObjectReference = (value != null) ? new KBObjectReference(value) : null;
				// Sets the cached name together with object and reference, so the three agree
				// after an assignment.
				m_ExternalObjectName = (value != null) ? value.Name : null;
				m_IsExternalObjectDefault = false;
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

		/// <summary>
		/// Allowed values for Target; "Self" is the one Initialize uses.
		/// </summary>
		public static class TargetValue
		{
			public const string Top = "Top";
			public const string Parent = "Parent";
			public const string Self = "Self";
			public const string New = "New";
			public const string Modal = "Modal";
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

		public static class EvaluateLinkValue
		{
			/// <summary>
			/// "&lt;default&gt;" is a marker value, not a blank, and is what Initialize stores in
			/// EvaluateLink.
			/// </summary>
			public const string Default = "<default>";
			public const string Event = "Event";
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

		public static class PopupBehaviourValue
		{
			public const string Default = "<default>";
			public const string Standard = "Standard";
			public const string Modal = "Modal";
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

		public static class EvaluateSecurityValue
		{
			public const string Start = "Start";
			public const string Load = "Load";
			public const string Event = "Event";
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

		public static class FunctionCodeTypeValue
		{
			public const string Constant = "Constant";
			public const string Variable = "Variable";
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

		/// <summary>
		/// Setting a child also sets its Parent to this element, which lets the child reach
		/// Instance through this one; the setter dereferences the value, so it expects a non-null
		/// child.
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

		public ConditionalCallsElement ConditionalCalls
		{
			get { return m_ConditionalCalls; }
			set
			{
				m_ConditionalCalls = value;
				m_ConditionalCalls.Parent = this;
			}
		}

		public HelpElement Help
		{
			get { return m_Help; }
			set
			{
				m_Help = value;
				m_Help.Parent = this;
			}
		}

		/// <summary>
		/// Read-only; content is added through the collection or AddDocumentationContent rather
		/// than by replacing it.
		/// </summary>
		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
		}

		/// <summary>
		/// Creates an empty content entry, appends it to Documentation and returns it for the
		/// caller to fill.
		/// </summary>
		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement c = new DocumentationContentElement();
			m_Documentation.Add(c);
			return c;
		}

		private string m_InternalPath;
		/// <summary>
		/// Copied from the backing PatternInstanceElement on each load and save, so it reflects the
		/// element last read or written.
		/// </summary>
		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}

		#endregion

		#region Load From PatternInstanceElement
		/// <summary>
		/// Rebuilds this element from a stored PatternInstanceElement of type "ComboAction"; any
		/// other type throws PatternInstanceException.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			if (element == null)
				throw new ArgumentNullException("element");

			if (element.Type != "ComboAction")
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "ComboAction"));

			// Clearing first means properties and children absent from the element revert to
			// defaults instead of keeping earlier values.
			Initialize();

			m_ElementName = element.Name;

			// Each value is read together with its default flag, so properties still at default in
			// the element stay flagged as default and are again omitted on save.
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
			// Only the references are read; GxObject and ExternalObject stay null until first
			// accessed, and the external name stays null so ExternalObjectName resolves it through
			// the reference.
			m_GxObjectReference = element.Attributes.GetPropertyValue<Artech.Architecture.Common.Objects.KBObjectReference>("gxObjectReference");
			m_IsGxObjectDefault = element.Attributes.IsPropertyDefault("gxObject");
			m_ExternalObjectReference = element.Attributes.GetPropertyValue<Artech.Architecture.Common.Objects.KBObjectReference>("externalObjectReference");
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
			// Read as bool, matching the type SaveTo boxes into this attribute.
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

			// Children are matched by name, and names outside the four cases are ignored; each
			// wrapper is loaded before being assigned, and the setter then links it to this
			// element.
			foreach (PatternInstanceElement child in element.Children)
			{
 				switch (child.Name)
				{
					case "parameters":
						ParametersElement parametersElement = new ParametersElement();
						parametersElement.LoadFrom(child);
						Parameters = parametersElement;
						break;
					case "conditionalCalls":
						ConditionalCallsElement conditionalCallsElement = new ConditionalCallsElement();
						conditionalCallsElement.LoadFrom(child);
						ConditionalCalls = conditionalCallsElement;
						break;
					case "help":
						HelpElement helpElement = new HelpElement();
						helpElement.LoadFrom(child);
						Help = helpElement;
						break;
					case "documentation":
						// Content entries are appended to the empty collection created by
						// Initialize, one per child, in element order.
						foreach (PatternInstanceElement contentchild in child.Children)
						{
							DocumentationContentElement contentElement = new DocumentationContentElement();
							contentElement.LoadFrom(contentchild);
							this.Documentation.Add(contentElement);
						}
						break;
				}
			}

		}
		#endregion

		#region Save To PatternInstanceElement
		/// <summary>
		/// Writes this element into a "ComboAction" PatternInstanceElement, clearing it first so it
		/// ends up holding only current non-default values and present children.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");

			if (element.Type != "ComboAction")
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "ComboAction"));

			// Initializing the target means attributes skipped by SaveAttribute are absent from it
			// rather than left over from an earlier save.
			element.Initialize();
			// The serializing marker is set before any attribute is written and reset after the
			// last child is saved, so it is present only while this method fills the element.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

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
			// References, not objects, are saved, so an element that was only loaded can be saved
			// again without its objects ever being resolved.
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
			// The bool is boxed and so never null; it is written whenever CheckSecurity has been
			// assigned.
			SaveAttribute(element, "checkSecurity", m_CheckSecurity, m_IsCheckSecurityDefault);
			SaveAttribute(element, "evaluateSecurity", m_EvaluateSecurity, m_IsEvaluateSecurityDefault);
			SaveAttribute(element, "previousCodeSecurity", m_PreviousCodeSecurity, m_IsPreviousCodeSecurityDefault);
			SaveAttribute(element, "functionCode", m_FunctionCode, m_IsFunctionCodeDefault);
			SaveAttribute(element, "functionCodeType", m_FunctionCodeType, m_IsFunctionCodeTypeDefault);
			SaveAttribute(element, "conditionSecurity", m_ConditionSecurity, m_IsConditionSecurityDefault);
			SaveAttribute(element, "errorSecurity", m_ErrorSecurity, m_IsErrorSecurityDefault);

			// Each present child gets a new child element with the same name that LoadFrom
			// switches on, so a save followed by a load restores it.
			if (m_Parameters != null)
			{
				PatternInstanceElement Parameterselement = element.Children.AddNewElement("parameters");
				m_Parameters.SaveTo(Parameterselement);
				
			}
			if (m_ConditionalCalls != null)
			{
				PatternInstanceElement ConditionalCallselement = element.Children.AddNewElement("conditionalCalls");
				m_ConditionalCalls.SaveTo(ConditionalCallselement);
				
			}
			if (m_Help != null)
			{
				PatternInstanceElement Helpelement = element.Children.AddNewElement("help");
				m_Help.SaveTo(Helpelement);
				
			}
			if (m_Documentation != null)
			{
				// The "documentation" child is added only when there is content; the loop below
				// looks it up by name, which is safe because the loop body runs only when Count is
				// above zero. Example: with two entries, one "documentation" child receives two
				// "content" children.
				if (m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}
				foreach (DocumentationContentElement content in this.Documentation)
				{
					PatternInstanceElement contentelement = element.Children["documentation"].Children.AddNewElement("content");
					content.SaveTo(contentelement);
				}
			}

			// Captures the path the element has after saving.
			this.InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Writes an attribute only when it was explicitly set and is not null; for example Caption
		/// set to "" is written as an empty string, while an untouched Caption writes nothing.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && (attValue != null))
			{
				element.Attributes[attName] = attValue;
			}
		}

		#endregion

		#region Transfer Methods

		/// <summary>
		/// Copies through the public setters, so every property of the clone is flagged as
		/// explicitly set and its SaveTo writes every non-null value, even those the source still
		/// held as defaults. Referenced objects are shared, children and documentation entries are
		/// cloned through their own Clone, and the clone has no Parent.
		/// </summary>
		public ComboActionElement Clone()
		{
			ComboActionElement clone = new ComboActionElement();
			clone.Name = this.Name;
			clone.Caption = this.Caption;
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
			// Reading GxObject here can resolve the reference through the source's Instance.Model.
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

			if (this.Parameters != null)
				clone.Parameters = this.Parameters.Clone();

			if (this.ConditionalCalls != null)
				clone.ConditionalCalls = this.ConditionalCalls.Clone();

			if (this.Help != null)
				clone.Help = this.Help.Clone();

			// Documentation always exists, so no null test is needed; each entry is cloned into
			// the clone's own collection.
			foreach (DocumentationContentElement content in this.Documentation)
			{
				clone.Documentation.Add(content.Clone());
			}

			return clone;
		}
		#region IPXParameterRequestInstanceElement Members

		IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Clone()
		{
			return this.Clone();
		}
		#endregion

		#endregion

		#region GetElement Methods

		/// <summary>
		/// Resolves a child path one segment at a time, removing the consumed segment from the
		/// caller's list before passing the rest down; an empty path returns this element.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
				return this;

			string partName;
			int idx;
			// The parsed index matters only under documentation; for the other children it is
			// ignored.
			PXParameterRequestInstance.ParseChildPath(path[0], out partName, out idx);

			path.RemoveAt(0);

			switch (partName)
			{
				case "parameters":
					if (Parameters != null)
						return Parameters.GetElement(path);
					return null;
				case "conditionalCalls":
					if (ConditionalCalls != null)
						return ConditionalCalls.GetElement(path);
					return null;
				case "help":
					if (Help != null)
						return Help.GetElement(path);
					return null;
				// Under documentation the next segment must name "content", and its index selects
				// an entry; with two entries, index 1 returns the second entry's lookup and index
				// 2 returns null.
				case "documentation":
					if (path.Count == 0)
						return this.Documentation;
					string contentName;
					int contentIdx;
					PXParameterRequestInstance.ParseChildPath(path[0], out contentName, out contentIdx);
					// Any other name under documentation throws, and the message reports both
					// segments.
					if (contentName != "content")
						throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", partName + "/" + contentName, this.GetType()));
					path.RemoveAt(0);
					if (this.Documentation != null)
					{
						if ((contentIdx >= 0) && (contentIdx < this.Documentation.Count))
						{
							return this.Documentation[contentIdx].GetElement(path);
						}
					}
					return null;
			}
			// Reached only for names outside the four cases, so an unknown child name throws
			// instead of returning null.
			throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", partName, this.GetType()));
		}
		#endregion

		public override string ToString()
		{
			// Formats as "Action: name (object name)"; the object name part is empty when no
			// object is set, and reading it can trigger the lazy lookup.
			return string.Format(System.Globalization.CultureInfo.CurrentCulture, "Action: {0} ({1})", this.Name, this.GxObjectName);
		}
	}
}
