/*
 * Holds the settings of one confirm response in a pattern instance: string and boolean settings,
 * two links to KBObject items, and optional parameters, conditional calls and documentation
 * children. Each setting pairs a value with a default flag: Initialize marks every flag default,
 * each public setter clears its flag, LoadFrom copies values and flags from a
 * PatternInstanceElement, and SaveTo writes back only values that are neither default nor null.
 * Object links are stored as KBObjectReference and resolved on first read through Instance.Model,
 * which walks up the Parent chain, so a parent must be set before those getters run. GetElement
 * resolves a path of child segments, and Clone copies every setting through the public setters.
 */
namespace SyriVia.Patterns.PXParameterRequest 
{
	using System;
	using System.Globalization;
	using System.Collections.Generic;
	using Artech.Common.Properties;
	using Artech.Packages.Patterns;
	using Artech.Packages.Patterns.Objects;
	using Artech.Architecture.Common.Objects;
	using Artech.Udm.Framework;
	
	/// <summary>
	/// Each instance sits under a ConfirmResponsesElement parent, through which it reaches the
	/// owning instance and its model.
	/// </summary>
	public class ConfirmResponseElement : IPXParameterRequestInstanceElement
	{
		/// <summary>
		/// Name taken from the loaded element in LoadFrom; it stays "&lt;Unknown&gt;" until then
		/// and is neither written by SaveTo nor copied by Clone.
		/// </summary>
		protected string m_ElementName;
		
		#region Enum Values
		
		/// <summary>
		/// Accepted values for EvaluateCondition; Initialize starts it at "Load".
		/// </summary>
		public static class EvaluateConditionValue
		{
			public const string Load = "Load";
			public const string Event = "Event";
			public const string Both = "Both";
		}
		
		/// <summary>
		/// Accepted values for MessageType, which decides how ErrorMessage is read; Initialize
		/// starts it at "Constant".
		/// </summary>
		public static class MessageTypeValue
		{
			public const string Constant = "Constant";
			public const string Variable = "Variable";
		}
		
		/// <summary>
		/// Accepted values for EvaluateLink; Initialize starts it at "&lt;default&gt;".
		/// </summary>
		public static class EvaluateLinkValue
		{
			public const string Default = "<default>";
			public const string Event = "Event";
		}
		
		/// <summary>
		/// Accepted values for PopupBehaviour; Initialize starts it at "&lt;default&gt;".
		/// </summary>
		public static class PopupBehaviourValue
		{
			public const string Default = "<default>";
			public const string Standard = "Standard";
			public const string Modal = "Modal";
		}
		
		/// <summary>
		/// Accepted values for Target; Initialize starts it at "Self".
		/// </summary>
		public static class TargetValue
		{
			public const string Top = "Top";
			public const string Parent = "Parent";
			public const string Self = "Self";
			public const string New = "New";
			public const string Modal = "Modal";
		}
		#endregion Enum Values
		
		#region Constructor
		
		/// <summary>
		/// Calling Initialize here gives each new instance default values and its own empty
		/// documentation child.
		/// </summary>
		public ConfirmResponseElement() : base()
		{
			this.Initialize();
		}
		
		/// <summary>
		/// Resets every setting to its default value and marks it default, drops any parameters and
		/// conditional calls, and replaces the documentation child with a new empty one. LoadFrom
		/// calls it first, so nothing from an earlier load survives a reload.
		/// </summary>
		public void Initialize()
		{
			this.m_ElementName = "<Unknown>";
			this.m_ResponseValue = "";
			this.m_IsResponseValueDefault = true;
			this.m_PreviousCode = "";
			this.m_IsPreviousCodeDefault = true;
			this.m_Condition = "";
			this.m_IsConditionDefault = true;
			this.m_EvaluateCondition = "Load";
			this.m_IsEvaluateConditionDefault = true;
			this.m_ErrorMessage = "";
			this.m_IsErrorMessageDefault = true;
			this.m_MessageType = "Constant";
			this.m_IsMessageTypeDefault = true;
			this.m_CallType = null;
			this.m_IsCallTypeDefault = true;
			this.m_ActionPreviousCode = "";
			this.m_IsActionPreviousCodeDefault = true;
			this.m_GxObject = null;
			this.m_GxObjectReference = null;
			this.m_IsGxObjectDefault = true;
			this.m_ExternalObject = null;
			this.m_ExternalObjectReference = null;
			this.m_ExternalObjectName = null;
			this.m_IsExternalObjectDefault = true;
			this.m_Subroutine = null;
			this.m_IsSubroutineDefault = true;
			this.m_Event = "";
			this.m_IsEventDefault = true;
			this.m_Target = "Self";
			this.m_IsTargetDefault = true;
			this.m_EvaluateLink = "<default>";
			this.m_IsEvaluateLinkDefault = true;
			this.m_PopupWidth = "";
			this.m_IsPopupWidthDefault = true;
			this.m_PopupHeight = "";
			this.m_IsPopupHeightDefault = true;
			this.m_PopupBehaviour = "<default>";
			this.m_IsPopupBehaviourDefault = true;
			this.m_ActionPostCode = "";
			this.m_IsActionPostCodeDefault = true;
			this.m_CheckSecurity = false;
			this.m_IsCheckSecurityDefault = true;
			this.m_Parameters = null;
			this.m_ConditionalCalls = null;
			
			// Parent and ElementName are set so the documentation child reports this element as
			// its parent and carries the same "documentation" name that LoadFrom and SaveTo use
			// for that child.
			this.m_Documentation = new DocumentationElement();
			this.m_Documentation.Parent = this;
			this.m_Documentation.ElementName = "documentation";
		}
		#endregion Constructor
		
		#region Parent Instance
		/// <summary>
		/// Set internally by the owning collection; Instance and every lazy object lookup depend on
		/// it being present.
		/// </summary>
		private ConfirmResponsesElement m_Parent;
		
		/// <summary>
		/// Resolves by asking the parent for its Instance, so the lookup climbs the chain until an
		/// element that holds the instance answers.
		/// </summary>
		public PXParameterRequestInstance Instance
		{
			get
			{
				return ((IPXParameterRequestInstanceElement)this.Parent).Instance;
			}
		}
		public ConfirmResponsesElement Parent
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
		/// Explicit interface form of Parent, returning the same parent typed as the interface;
		/// Instance casts Parent to this form.
		/// </summary>
		IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Parent
		{
			get
			{
				return this.Parent;
			}
		}
		
		#endregion Parent Instance
		
		#region Element Properties
		internal string ElementName
		{
			get
			{
				return this.m_ElementName;
			}
		}
		
		#region ResponseValue - Property
		/// <summary>
		/// Each setting below follows the same pattern: a value field and an IsXDefault flag that
		/// SaveTo checks before writing.
		/// </summary>
		private string m_ResponseValue;
		private bool m_IsResponseValueDefault;
		public string ResponseValue
		{
			get
			{
				return this.m_ResponseValue;
			}
			// The setter always clears the default flag, even when the new value equals the
			// default. For example, setting Target to "Self" on a fresh instance still makes
			// SaveTo write "target".
			set
			{
				this.m_ResponseValue = value;
				this.m_IsResponseValueDefault = false;
			}
		}
		#endregion
		
		#region PreviousCode - Property
		private string m_PreviousCode;
		private bool m_IsPreviousCodeDefault;
		public string PreviousCode
		{
			get
			{
				return this.m_PreviousCode;
			}
			set
			{
				this.m_PreviousCode = value;
				this.m_IsPreviousCodeDefault = false;
			}
		}
		#endregion
		
		#region Condition - Property
		private string m_Condition;
		private bool m_IsConditionDefault;
		public string Condition
		{
			get
			{
				return this.m_Condition;
			}
			set
			{
				this.m_Condition = value;
				this.m_IsConditionDefault = false;
			}
		}
		#endregion
		
		#region EvaluateCondition - Property
		private string m_EvaluateCondition;
		private bool m_IsEvaluateConditionDefault;
		/// <summary>
		/// Defines when to evaluate the response option.  It can be on Load (when
		/// the prompt window is loaded, i.e.: shown to the user), on Event
		/// (for example, when the user clicks the option button) or on both.
		/// </summary>
		public string EvaluateCondition
		{
			get
			{
				return this.m_EvaluateCondition;
			}
			set
			{
				this.m_EvaluateCondition = value;
				this.m_IsEvaluateConditionDefault = false;
			}
		}
		#endregion
		
		#region ErrorMessage - Property
		private string m_ErrorMessage;
		private bool m_IsErrorMessageDefault;
		/// <summary>
		/// If the message type is 'Constant', this is the text of the message.
		/// Otherwise, it is the name of the variable that contains the message.
		/// </summary>
		public string ErrorMessage
		{
			get
			{
				return this.m_ErrorMessage;
			}
			set
			{
				this.m_ErrorMessage = value;
				this.m_IsErrorMessageDefault = false;
			}
		}
		#endregion
		
		#region MessageType - Property
		private string m_MessageType;
		private bool m_IsMessageTypeDefault;
		/// <summary>
		/// Indicates how to interpret the error message: as a constant or
		/// as the name of the variable that contains it.
		/// </summary>
		public string MessageType
		{
			get
			{
				return this.m_MessageType;
			}
			set
			{
				this.m_MessageType = value;
				this.m_IsMessageTypeDefault = false;
			}
		}
		#endregion
		
		#region CallType - Property
		private string m_CallType;
		private bool m_IsCallTypeDefault;
		public string CallType
		{
			get
			{
				return this.m_CallType;
			}
			set
			{
				this.m_CallType = value;
				this.m_IsCallTypeDefault = false;
			}
		}
		#endregion
		
		#region ActionPreviousCode - Property
		private string m_ActionPreviousCode;
		private bool m_IsActionPreviousCodeDefault;
		public string ActionPreviousCode
		{
			get
			{
				return this.m_ActionPreviousCode;
			}
			set
			{
				this.m_ActionPreviousCode = value;
				this.m_IsActionPreviousCodeDefault = false;
			}
		}
		#endregion
		
		#region GxObject - Property
		/// <summary>
		/// The object itself is only a cache; the reference field is what LoadFrom reads and SaveTo
		/// writes.
		/// </summary>
		private KBObject m_GxObject;
		private KBObjectReference m_GxObjectReference;
		private bool m_IsGxObjectDefault;
		public KBObject GxObject
		{
			get
			{
				// After LoadFrom only the reference is known, so the first read resolves it
				// through Instance.Model and caches the result. If resolution yields null, the
				// lookup runs again on the next read.
				if (((object)this.m_GxObject) == null && ((object)this.m_GxObjectReference) != null)
				{
					this.m_GxObject = this.m_GxObjectReference.GetKBObject(this.Instance.Model);
				}
				return this.m_GxObject;
			}
			set
			{
				this.m_GxObject = value;
				// Keeps the reference in step with the object so SaveTo persists the new link;
				// assigning null clears both.
				this.m_GxObjectReference = ((object)value) != null ? new KBObjectReference(value) : null;
				this.m_IsGxObjectDefault = false;
			}
		}
		
		/// <summary>
		/// Goes through the GxObject getter, so reading the name may trigger the model lookup; it
		/// returns null when no object is linked.
		/// </summary>
		public string GxObjectName
		{
			get
			{
				return ((object)this.GxObject) != null ? this.GxObject.Name : null;
			}
		}
		#endregion
		
		#region ExternalObject - Property
		private KBObject m_ExternalObject;
		private KBObjectReference m_ExternalObjectReference;
		/// <summary>
		/// Name cached apart from the object so it can be read without loading the object.
		/// </summary>
		private string m_ExternalObjectName;
		private bool m_IsExternalObjectDefault;
		public KBObject ExternalObject
		{
			get
			{
				if (((object)this.m_ExternalObject) == null && ((object)this.m_ExternalObjectReference) != null)
				{
					this.m_ExternalObject = this.m_ExternalObjectReference.GetKBObject(this.Instance.Model);
				}
				return this.m_ExternalObject;
			}
			set
			{
				this.m_ExternalObject = value;
				this.m_ExternalObjectReference = ((object)value) != null ? new KBObjectReference(value) : null;
				// Assigning an object also caches its name, so ExternalObjectName needs no lookup
				// afterwards.
				this.m_ExternalObjectName = ((object)value) != null ? value.Name : null;
				this.m_IsExternalObjectDefault = false;
			}
		}
		
		public string ExternalObjectName
		{
			get
			{
				// When only the reference is known, the name is fetched with GetName from the
				// model and cached; the object itself is not loaded.
				if (this.m_ExternalObjectName == null && ((object)this.m_ExternalObjectReference) != null)
				{
					this.m_ExternalObjectName = this.m_ExternalObjectReference.GetName(this.Instance.Model);
				}
				return this.m_ExternalObjectName;
			}
		}
		#endregion
		
		#region Subroutine - Property
		private string m_Subroutine;
		private bool m_IsSubroutineDefault;
		public string Subroutine
		{
			get
			{
				return this.m_Subroutine;
			}
			set
			{
				this.m_Subroutine = value;
				this.m_IsSubroutineDefault = false;
			}
		}
		#endregion
		
		#region Event - Property
		private string m_Event;
		private bool m_IsEventDefault;
		public string Event
		{
			get
			{
				return this.m_Event;
			}
			set
			{
				this.m_Event = value;
				this.m_IsEventDefault = false;
			}
		}
		#endregion
		
		#region Target - Property
		private string m_Target;
		private bool m_IsTargetDefault;
		/// <summary>
		/// Indicates how to load the object to be called.  It can be into
		/// the topmost window, the parent window, the current window, into a
		/// new window, or in a new modal window.
		/// </summary>
		public string Target
		{
			get
			{
				return this.m_Target;
			}
			set
			{
				this.m_Target = value;
				this.m_IsTargetDefault = false;
			}
		}
		#endregion
		
		#region EvaluateLink - Property
		private string m_EvaluateLink;
		private bool m_IsEvaluateLinkDefault;
		public string EvaluateLink
		{
			get
			{
				return this.m_EvaluateLink;
			}
			set
			{
				this.m_EvaluateLink = value;
				this.m_IsEvaluateLinkDefault = false;
			}
		}
		#endregion
		
		#region PopupWidth - Property
		private string m_PopupWidth;
		private bool m_IsPopupWidthDefault;
		/// <summary>
		/// Defines the width of the new popup window.
		/// </summary>
		public string PopupWidth
		{
			get
			{
				return this.m_PopupWidth;
			}
			set
			{
				this.m_PopupWidth = value;
				this.m_IsPopupWidthDefault = false;
			}
		}
		#endregion
		
		#region PopupHeight - Property
		private string m_PopupHeight;
		private bool m_IsPopupHeightDefault;
		/// <summary>
		/// Defines the height of the new popup window.
		/// </summary>
		public string PopupHeight
		{
			get
			{
				return this.m_PopupHeight;
			}
			set
			{
				this.m_PopupHeight = value;
				this.m_IsPopupHeightDefault = false;
			}
		}
		#endregion
		
		#region PopupBehaviour - Property
		private string m_PopupBehaviour;
		private bool m_IsPopupBehaviourDefault;
		/// <summary>
		/// Defines the type of the new popup window: "Standard" or "Modal".
		/// </summary>
		public string PopupBehaviour
		{
			get
			{
				return this.m_PopupBehaviour;
			}
			set
			{
				this.m_PopupBehaviour = value;
				this.m_IsPopupBehaviourDefault = false;
			}
		}
		#endregion
		
		#region ActionPostCode - Property
		private string m_ActionPostCode;
		private bool m_IsActionPostCodeDefault;
		public string ActionPostCode
		{
			get
			{
				return this.m_ActionPostCode;
			}
			set
			{
				this.m_ActionPostCode = value;
				this.m_IsActionPostCodeDefault = false;
			}
		}
		#endregion
		
		#region CheckSecurity - Property
		private bool m_CheckSecurity;
		private bool m_IsCheckSecurityDefault;
		public bool CheckSecurity
		{
			get
			{
				return this.m_CheckSecurity;
			}
			set
			{
				this.m_CheckSecurity = value;
				this.m_IsCheckSecurityDefault = false;
			}
		}
		#endregion
		
		#region Parameters - Property
		/// <summary>
		/// Optional child; it stays null until assigned or loaded, and SaveTo and Clone skip it
		/// when it is null.
		/// </summary>
		private ParametersElement m_Parameters;
		/// <summary>
		/// Variables to be passed to the called object.
		/// </summary>
		public ParametersElement Parameters
		{
			get
			{
				return this.m_Parameters;
			}
			set
			{
				// Assigning also points the child's Parent back here, so its own Instance lookups
				// reach the same pattern instance.
				this.m_Parameters = value;
				this.m_Parameters.Parent = this;
			}
		}
		#endregion
		
		#region ConditionalCalls - Property
		/// <summary>
		/// Optional child handled like Parameters: null until assigned or loaded, skipped when
		/// null.
		/// </summary>
		private ConditionalCallsElement m_ConditionalCalls;
		public ConditionalCallsElement ConditionalCalls
		{
			get
			{
				return this.m_ConditionalCalls;
			}
			set
			{
				// Links the child's Parent back here for the same reason as in Parameters.
				this.m_ConditionalCalls = value;
				this.m_ConditionalCalls.Parent = this;
			}
		}
		#endregion
		
		#region Documentation - Singleton Child
		/// <summary>
		/// Created by Initialize and never replaced through a setter, so it holds zero or more
		/// content items rather than being null.
		/// </summary>
		private DocumentationElement m_Documentation;
		/// <summary>
		/// Documentation
		/// </summary>
		public DocumentationElement Documentation
		{
			get
			{
				return this.m_Documentation;
			}
		}
		
		/// <summary>
		/// Creates an empty content item, appends it to the documentation child and returns it for
		/// the caller to fill.
		/// </summary>
		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement eltResult = new DocumentationContentElement();
			this.m_Documentation.Add(eltResult);
			return eltResult;
		}
		#endregion Documentation - Singleton Child
		
		#region InternalPath - Singleton Child
		/// <summary>
		/// Set from the element in LoadFrom and again at the end of SaveTo, so it holds the path of
		/// the element last loaded from or saved to.
		/// </summary>
		private string m_InternalPath;
		public string InternalPath
		{
			get
			{
				return this.m_InternalPath;
			}
			internal set
			{
				this.m_InternalPath = value;
			}
		}
		#endregion InternalPath - Singleton Child
		#endregion Element Properties
		
		#region LoadFrom
		/// <summary>
		/// Loads the specified element into this instance.
		/// </summary>
		/// <param name="element">The element to load.</param>
		internal void LoadFrom(PatternInstanceElement element)
		{
			this.InternalPath = element.InternalPath;
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			
			// Only elements whose type is "ConfirmResponse" can be loaded; any other type raises
			// PatternInstanceException.
			if (element.Type != "ConfirmResponse")
			{
				throw new PatternInstanceException(string.Format(
					"Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "ConfirmResponse"));
			}
			
			// Resetting first leaves defaults, a new empty documentation child and null optional
			// children before anything is read.
			this.Initialize();
			this.m_ElementName = element.Name;
			
			#region Attribute loading
			// Each value is read together with its default flag from IsPropertyDefault, so a load
			// followed by a save keeps track of which settings were explicitly set.
			this.m_ResponseValue = element.Attributes.GetPropertyValue<System.String>("responseValue");
			this.m_IsResponseValueDefault = element.Attributes.IsPropertyDefault("responseValue");
			this.m_PreviousCode = element.Attributes.GetPropertyValue<System.String>("previousCode");
			this.m_IsPreviousCodeDefault = element.Attributes.IsPropertyDefault("previousCode");
			this.m_Condition = element.Attributes.GetPropertyValue<System.String>("condition");
			this.m_IsConditionDefault = element.Attributes.IsPropertyDefault("condition");
			this.m_EvaluateCondition = element.Attributes.GetPropertyValue<System.String>("evaluateCondition");
			this.m_IsEvaluateConditionDefault = element.Attributes.IsPropertyDefault("evaluateCondition");
			this.m_ErrorMessage = element.Attributes.GetPropertyValue<System.String>("errorMessage");
			this.m_IsErrorMessageDefault = element.Attributes.IsPropertyDefault("errorMessage");
			this.m_MessageType = element.Attributes.GetPropertyValue<System.String>("messageType");
			this.m_IsMessageTypeDefault = element.Attributes.IsPropertyDefault("messageType");
			this.m_CallType = element.Attributes.GetPropertyValue<System.String>("callType");
			this.m_IsCallTypeDefault = element.Attributes.IsPropertyDefault("callType");
			this.m_ActionPreviousCode = element.Attributes.GetPropertyValue<System.String>("actionPreviousCode");
			this.m_IsActionPreviousCodeDefault = element.Attributes.IsPropertyDefault("actionPreviousCode");
			// Only the references are loaded; the object caches stay null from Initialize until a
			// getter resolves them.
			this.m_GxObjectReference = element.Attributes.GetPropertyValue<KBObjectReference>("gxObjectReference");
			this.m_IsGxObjectDefault = element.Attributes.IsPropertyDefault("gxObject");
			this.m_ExternalObjectReference = element.Attributes.GetPropertyValue<KBObjectReference>("externalObjectReference");
			this.m_IsExternalObjectDefault = element.Attributes.IsPropertyDefault("externalObject");
			this.m_Subroutine = element.Attributes.GetPropertyValue<System.String>("subroutine");
			this.m_IsSubroutineDefault = element.Attributes.IsPropertyDefault("subroutine");
			this.m_Event = element.Attributes.GetPropertyValue<System.String>("event");
			this.m_IsEventDefault = element.Attributes.IsPropertyDefault("event");
			this.m_Target = element.Attributes.GetPropertyValue<System.String>("target");
			this.m_IsTargetDefault = element.Attributes.IsPropertyDefault("target");
			this.m_EvaluateLink = element.Attributes.GetPropertyValue<System.String>("evaluateLink");
			this.m_IsEvaluateLinkDefault = element.Attributes.IsPropertyDefault("evaluateLink");
			this.m_PopupWidth = element.Attributes.GetPropertyValue<System.String>("popupWidth");
			this.m_IsPopupWidthDefault = element.Attributes.IsPropertyDefault("popupWidth");
			this.m_PopupHeight = element.Attributes.GetPropertyValue<System.String>("popupHeight");
			this.m_IsPopupHeightDefault = element.Attributes.IsPropertyDefault("popupHeight");
			this.m_PopupBehaviour = element.Attributes.GetPropertyValue<System.String>("popupBehaviour");
			this.m_IsPopupBehaviourDefault = element.Attributes.IsPropertyDefault("popupBehaviour");
			this.m_ActionPostCode = element.Attributes.GetPropertyValue<System.String>("actionPostCode");
			this.m_IsActionPostCodeDefault = element.Attributes.IsPropertyDefault("actionPostCode");
			this.m_CheckSecurity = element.Attributes.GetPropertyValue<System.Boolean>("checkSecurity");
			this.m_IsCheckSecurityDefault = element.Attributes.IsPropertyDefault("checkSecurity");
			#endregion Attribute loading
			
			#region Child loading
			// Children are matched by name and any other name is ignored. If a name repeats, such
			// as two "parameters" children, the last one read replaces the earlier one.
			foreach (PatternInstanceElement eltChild in element.Children)
			{
				switch (eltChild.Name)
				{
					case "parameters":
					  ParametersElement eltInstance1 = new ParametersElement();
					  eltInstance1.LoadFrom(eltChild);
					  // Assigning through the property rather than the field also sets the child's
					  // Parent.
					  this.Parameters = eltInstance1;
					  break;
					case "conditionalCalls":
					  ConditionalCallsElement eltInstance2 = new ConditionalCallsElement();
					  eltInstance2.LoadFrom(eltChild);
					  this.ConditionalCalls = eltInstance2;
					  break;
					case "documentation":
					  // Each grandchild is loaded as a content item and appended to the
					  // documentation child that Initialize created.
					  foreach (PatternInstanceElement eltGrandChild in eltChild.Children)
					  {
					    DocumentationContentElement eltInstance3 = new DocumentationContentElement();
					    eltInstance3.LoadFrom(eltGrandChild);
					    this.Documentation.Add(eltInstance3);
					  }
					  break;
				}
			}
			#endregion Child loading
		}
		#endregion
		
		#region SaveTo
		/// <summary>
		/// Saves the contents of this instance to the specified element.
		/// </summary>
		/// <param name="element">The element to save to.</param>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			
			// The same type rule as LoadFrom: only "ConfirmResponse" elements can be written.
			if (element.Type != "ConfirmResponse")
			{
				throw new PatternInstanceException(string.Format(
					"Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "ConfirmResponse"));
			}
			
			// Clearing the target first means settings and children not written below are absent
			// rather than left over from earlier contents.
			element.Initialize();
			// Marks the element as serializing while the writes run; the marker is removed with
			// SilentResetProperty at the end of the method.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			
			#region Attribute saving
			// SaveAttribute writes a value only when it is neither default nor null. For example,
			// a fresh instance with only ResponseValue set to "Yes" writes just "responseValue".
			this.SaveAttribute(element, "responseValue", this.m_ResponseValue, this.m_IsResponseValueDefault);
			this.SaveAttribute(element, "previousCode", this.m_PreviousCode, this.m_IsPreviousCodeDefault);
			this.SaveAttribute(element, "condition", this.m_Condition, this.m_IsConditionDefault);
			this.SaveAttribute(element, "evaluateCondition", this.m_EvaluateCondition, this.m_IsEvaluateConditionDefault);
			this.SaveAttribute(element, "errorMessage", this.m_ErrorMessage, this.m_IsErrorMessageDefault);
			this.SaveAttribute(element, "messageType", this.m_MessageType, this.m_IsMessageTypeDefault);
			this.SaveAttribute(element, "callType", this.m_CallType, this.m_IsCallTypeDefault);
			this.SaveAttribute(element, "actionPreviousCode", this.m_ActionPreviousCode, this.m_IsActionPreviousCodeDefault);
			// References are saved, not objects, matching the names LoadFrom reads.
			this.SaveAttribute(element, "gxObjectReference", this.m_GxObjectReference, this.m_IsGxObjectDefault);
			this.SaveAttribute(element, "externalObjectReference", this.m_ExternalObjectReference, this.m_IsExternalObjectDefault);
			this.SaveAttribute(element, "subroutine", this.m_Subroutine, this.m_IsSubroutineDefault);
			this.SaveAttribute(element, "event", this.m_Event, this.m_IsEventDefault);
			this.SaveAttribute(element, "target", this.m_Target, this.m_IsTargetDefault);
			this.SaveAttribute(element, "evaluateLink", this.m_EvaluateLink, this.m_IsEvaluateLinkDefault);
			this.SaveAttribute(element, "popupWidth", this.m_PopupWidth, this.m_IsPopupWidthDefault);
			this.SaveAttribute(element, "popupHeight", this.m_PopupHeight, this.m_IsPopupHeightDefault);
			this.SaveAttribute(element, "popupBehaviour", this.m_PopupBehaviour, this.m_IsPopupBehaviourDefault);
			this.SaveAttribute(element, "actionPostCode", this.m_ActionPostCode, this.m_IsActionPostCodeDefault);
			// The boolean is boxed and so is never null; it is written whenever CheckSecurity has
			// been set or loaded as non-default.
			this.SaveAttribute(element, "checkSecurity", (object)this.m_CheckSecurity, this.m_IsCheckSecurityDefault);
			#endregion Attribute saving
			
			#region Child saving
			// Optional children get a node only when present.
			if (this.m_Parameters != null)
			{
				PatternInstanceElement eltParameters = element.Children.AddNewElement("parameters");
				this.m_Parameters.SaveTo(eltParameters);
			}
			if (this.m_ConditionalCalls != null)
			{
				PatternInstanceElement eltConditionalCalls = element.Children.AddNewElement("conditionalCalls");
				this.m_ConditionalCalls.SaveTo(eltConditionalCalls);
			}
			if (this.m_Documentation != null)
			{
				// The documentation node is added only when it has content. The loop below looks
				// that node up by name, and with zero items it neither creates nor reads it.
				if (this.m_Documentation.Count > 0)
				{
					PatternInstanceElement eltDocumentation = element.Children.AddNewElement("documentation");
				}
				foreach (DocumentationContentElement eltInstance in this.Documentation)
				{
					// Each content item goes under the name "content", which is also the name
					// GetElement expects below "documentation".
					PatternInstanceElement eltInstanceCtx = element.Children["documentation"].Children.AddNewElement("content");
					eltInstance.SaveTo(eltInstanceCtx);
				}
			}
			#endregion Child saving
			
			// The saved element's path becomes this object's InternalPath.
			this.InternalPath = element.InternalPath;
			
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		
		#region SaveAttribute
		/// <summary>
		/// Writes nothing when the flag marks the value default or the value is null, so the
		/// element keeps its own default for that name.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && ((object)attValue) != null)
			{
				element.Attributes[attName] = attValue;
			}
		}
		#endregion
		#endregion
		
		#region Clone
		/// <summary>
		/// Returns a new instance with the same contents as this one.
		/// </summary>
		/// <returns></returns>
		public ConfirmResponseElement Clone()
		{
			// The copy receives each setting through the public setters, so every default flag in
			// the copy is cleared and its SaveTo writes every non-null value, including ones that
			// were default in the source. Parent, InternalPath and ElementName are not copied.
			ConfirmResponseElement eltResult = new ConfirmResponseElement();
			eltResult.ResponseValue = this.ResponseValue;
			eltResult.PreviousCode = this.PreviousCode;
			eltResult.Condition = this.Condition;
			eltResult.EvaluateCondition = this.EvaluateCondition;
			eltResult.ErrorMessage = this.ErrorMessage;
			eltResult.MessageType = this.MessageType;
			eltResult.CallType = this.CallType;
			eltResult.ActionPreviousCode = this.ActionPreviousCode;
			// Reading GxObject and ExternalObject from the source may resolve their references
			// through Instance.Model, which needs the source's parent chain.
			eltResult.GxObject = this.GxObject;
			eltResult.ExternalObject = this.ExternalObject;
			eltResult.Subroutine = this.Subroutine;
			eltResult.Event = this.Event;
			eltResult.Target = this.Target;
			eltResult.EvaluateLink = this.EvaluateLink;
			eltResult.PopupWidth = this.PopupWidth;
			eltResult.PopupHeight = this.PopupHeight;
			eltResult.PopupBehaviour = this.PopupBehaviour;
			eltResult.ActionPostCode = this.ActionPostCode;
			eltResult.CheckSecurity = this.CheckSecurity;
			
			// Child collections are copied with their own Clone, and the setters link the copies
			// to the new element.
			if (this.Parameters != null)
			{
				eltResult.Parameters = this.Parameters.Clone();
			}
			if (this.ConditionalCalls != null)
			{
				eltResult.ConditionalCalls = this.ConditionalCalls.Clone();
			}
			// Each content item is cloned into the copy's fresh documentation child.
			foreach (DocumentationContentElement eltSource in this.Documentation)
			{
				eltResult.Documentation.Add(eltSource.Clone());
			}
			
			return eltResult;
		}
		
		/// <summary>
		/// Interface form of Clone, returning the same typed copy.
		/// </summary>
		IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Clone()
		{
			return this.Clone();
		}
		#endregion Clone
		
		#region GetElement
		/// <summary>
		/// Consumes the path from the front, removing each segment it handles from the caller's
		/// list. An empty path returns this element.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}
			
			string childName;
			int childIndex;
			// The first segment is split into a child name and an index; the index is ignored for
			// "parameters" and "conditionalCalls".
			PXParameterRequestInstance.ParseChildPath(path[0], out childName, out childIndex);
			path.RemoveAt(0);
			
			switch (childName)
			{
				case "parameters":
					// A missing optional child yields null rather than an exception.
					return (this.Parameters != null) ? this.Parameters.GetElement(path) : null;
				case "conditionalCalls":
					return (this.ConditionalCalls != null) ? this.ConditionalCalls.GetElement(path) : null;
				case "documentation":
					// "documentation" with no further segment returns the documentation child
					// itself.
					if (path.Count == 0)
					{
						return this.Documentation;
					}
					
					string itemChildName;
					int itemChildIndex;
					PXParameterRequestInstance.ParseChildPath(path[0], out itemChildName, out itemChildIndex);
					// Below "documentation" the next segment must name "content"; any other name
					// raises PatternInstanceException.
					if (itemChildName != "content")
					{
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName + "/" + itemChildName, GetType()));
					}
					path.RemoveAt(0);
					// If the index parsed from that segment is 1, the second content item resolves
					// the rest of the path; an index outside the list yields null.
					if (this.Documentation != null &&
						itemChildIndex >= 0 && itemChildIndex < this.Documentation.Count)
					{
						return this.Documentation[itemChildIndex].GetElement(path);
					}
					return null;
			}
			
			// Reached for any child name not handled above, such as a misspelled segment.
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, GetType()));
		}
		#endregion
		
		#region ToString
		/// <summary>
		/// Shows the response value, for example "Response: Yes".
		/// </summary>
		public override string ToString()
		{
			return string.Format(CultureInfo.CurrentCulture, "Response: {0}", this.ResponseValue);
		}
		#endregion
	}
}
