/*
 * Models a conditional call of a pattern instance, and an action-level list of such calls, and
 * maps both to and from the generic pattern instance element tree. Each ConditionalCallElement
 * keeps a value plus an "is default" flag for every attribute: setters clear the flag, LoadFrom
 * copies value and flag from the stored attributes, and SaveTo writes an attribute only when it is
 * explicit and non-null. Object references are loaded as KBObjectReference and resolved to
 * KBObject or a name lazily through Instance.Model, which is reached through the Parent chain.
 * ActionConditionalCallsElement owns an ordered collection whose ItemAdded handler makes the
 * container the Parent of every added call. Both classes also hold documentation content and
 * resolve path segments to child elements in GetElement.
 */
using System;
using System.Collections.Generic;

using Artech.Common.Collections;
using Artech.Architecture.Common.Objects;

namespace SyriVia.Patterns.PXComposer
{
	using Patterns = Artech.Packages.Patterns;

	// --------------------------------------------------------------------------------

	public class ConditionalCallElement : IPXComposerInstanceElement
	{
		// ================================================================================

		#region Constants

		public static class EvaluateLinkValue
		{

			/// <summary>
			/// Same text as the value Initialize gives m_EvaluateLink, so a freshly created or
			/// reset call reports this value.
			/// </summary>
			public const string Default = "<default>";
			public const string Event = "Event";

		}

		// --------------------------------------------------------------------------------

		public static class PopupBehaviourValue
		{

			/// <summary>
			/// Matches the initial m_PopupBehaviour set in Initialize.
			/// </summary>
			public const string Default = "<default>";
			public const string Standard = "Standard";
			public const string Modal = "Modal";

		}

		// --------------------------------------------------------------------------------

		public static class TargetValue
		{

			/// <summary>
			/// Matches the initial m_Target set in Initialize; the Target setter does not check
			/// values against this list.
			/// </summary>
			public const string Default = "<default>";
			public const string Top = "Top";
			public const string Parent = "Parent";
			public const string Self = "Self";
			public const string New = "New";
			public const string Modal = "Modal";

		}

		#endregion

		// ================================================================================

		#region Data Members

		protected string m_ElementName;

		// --------------------------------------------------------
		private string m_CallType;
		/// <summary>
		/// Each m_Is...Default flag pairs with the value field just above it. True means the value
		/// was neither set through a property nor loaded as explicit, and SaveTo then leaves the
		/// attribute unwritten.
		/// </summary>
		private bool m_IsCallTypeDefault;
		private KBObject m_GxObject;
		/// <summary>
		/// Kept next to m_GxObject because SaveTo writes the reference rather than the object;
		/// LoadFrom fills only this field and leaves m_GxObject null until the getter resolves it.
		/// </summary>
		private KBObjectReference m_GxObjectReference; /* to speed up serialization */
		private bool m_IsGxObjectDefault;
		private KBObject m_ExternalObject;
		private KBObjectReference m_ExternalObjectReference; /* to speed up serialization */
		/// <summary>
		/// Name cache for the external object: filled by the ExternalObject setter, or on demand by
		/// ExternalObjectName through the reference.
		/// </summary>
		private string m_ExternalObjectName; /* to speed up serialization */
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
		private string m_Condition;
		private bool m_IsConditionDefault;
		private string m_PreviousCode;
		private bool m_IsPreviousCodeDefault;

		/// <summary>
		/// Null unless a "parameters" child was loaded or a value was assigned; SaveTo, Clone and
		/// GetElement skip it while null.
		/// </summary>
		private ParametersElement m_Parameters;

		/// <summary>
		/// Created by Initialize, so it is not null after construction; loading documentation
		/// appends to it.
		/// </summary>
		private DocumentationElement m_Documentation;

		// --------------------------------------------------------

		private IPXComposerInstanceElement m_Parent;

		/// <summary>
		/// Copied from the backing element when loading and again after saving.
		/// </summary>
		private string m_InternalPath;

		#endregion

		// ================================================================================

		#region Initialization

		public ConditionalCallElement()
		{
			// Puts every field into its default state, with all flags true.
			Initialize();
		}

		// --------------------------------------------------------------------------------

		public ConditionalCallElement(string condition)
		{
			Initialize();
			// Uses the setter, so the condition counts as explicit and SaveTo writes it even when
			// it is an empty string; only null is skipped.
			this.Condition = condition;
		}

		// --------------------------------------------------------------------------------

		public void Initialize()
		{
			// Also called by LoadFrom, so reloading replaces the documentation with a new empty
			// DocumentationElement and drops parameters instead of merging with earlier content.
			m_ElementName = "<Unknown>";

			m_CallType = null;
			m_IsCallTypeDefault = true;
			m_GxObject = null;
			m_GxObjectReference = null;
			m_IsGxObjectDefault = true;
			m_ExternalObject = null;
			m_ExternalObjectReference = null;
			m_ExternalObjectName = null;
			m_IsExternalObjectDefault = true;
			m_Subroutine = null;
			m_IsSubroutineDefault = true;
			// Event, popup sizes, Condition and PreviousCode start as empty strings, while
			// CallType, Subroutine and the object fields start as null.
			m_Event = "";
			m_IsEventDefault = true;
			m_Target = "<default>";
			m_IsTargetDefault = true;
			m_EvaluateLink = "<default>";
			m_IsEvaluateLinkDefault = true;
			m_PopupWidth = "";
			m_IsPopupWidthDefault = true;
			m_PopupHeight = "";
			m_IsPopupHeightDefault = true;
			m_PopupBehaviour = "<default>";
			m_IsPopupBehaviourDefault = true;
			m_Condition = "";
			m_IsConditionDefault = true;
			m_PreviousCode = "";
			m_IsPreviousCodeDefault = true;

			m_Parameters = null;

			// The documentation gets this element as its parent and the name "documentation", the
			// same child name used by LoadFrom, SaveTo and GetElement.
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}

		#endregion

		// ================================================================================

		#region Public Properties

		public PXComposerInstance Instance
		{
			get
			{
				// Needs Parent to be set; the lazy getters for GxObject, ExternalObject and
				// ExternalObjectName reach Instance.Model through here.
				return this.Parent.Instance;
			}
		}

		// --------------------------------------------------------

		public IPXComposerInstanceElement Parent
		{
			get
			{
				return m_Parent;
			}
			internal set
			{
				// Assigned by ActionConditionalCallsElement when the call is added to its
				// collection.
				m_Parent = value;
			}
		}

		// --------------------------------------------------------

		IPXComposerInstanceElement IPXComposerInstanceElement.Parent
		{
			get
			{
				// The interface sees the same parent as the public property.
				return this.Parent;
			}
		}

		// --------------------------------------------------------

		internal string ElementName
		{
			get
			{
				return m_ElementName;
			}
		}

		#endregion

		// ================================================================================

		#region Element Properties

		public string CallType
		{
			get
			{
				return m_CallType;
			}
			set
			{
				m_CallType = value;
				// The flag is cleared even when the value is null, but SaveAttribute still skips
				// null values.
				m_IsCallTypeDefault = false;
			}
		}

		public KBObject GxObject
		{
			get
			{
				// Nasty code: only resolve GxObjectReference when needed

				if ((m_GxObject == null) && (m_GxObjectReference != null))
				{
					// Resolves the loaded reference only on first access and caches the object, so
					// later reads skip the model lookup. If the lookup returns null, the next read
					// tries again.
					m_GxObject = m_GxObjectReference.GetKBObject(this.Instance.Model);
				}

				return m_GxObject;
			}
			set
			{
				// Setting the object also rebuilds the reference that SaveTo writes, so the two
				// fields stay consistent.
				m_GxObject = value;

				// Nasty code: save KBObjectReference to speed up serialization

				m_GxObjectReference = (value != null) ? new KBObjectReference(value) : null;

				m_IsGxObjectDefault = false;
			}
		}

		public string GxObjectName
		{
			get
			{
				string txt;
				// Reads through the GxObject getter, so asking for the name can trigger resolution
				// against Instance.Model.
				if (this.GxObject != null)
				{
					txt = this.GxObject.Name;
				}
				else
				{
					txt = null;
				}
				return txt;
			}
		}

		public KBObject ExternalObject
		{
			get
			{
				// Nasty code: only resolve ExternalObjectReference when needed

				if ((m_ExternalObject == null) && (m_ExternalObjectReference != null))
				{
					// Same lazy resolution as GxObject, using the external object reference.
					m_ExternalObject = m_ExternalObjectReference.GetKBObject(this.Instance.Model);
				}

				return m_ExternalObject;
			}
			set
			{
				m_ExternalObject = value;

				// Nasty code: save KBObjectReference to speed up serialization

				m_ExternalObjectReference = (value != null) ? new KBObjectReference(value) : null;
				// The name is cached when the object is set, so ExternalObjectName needs no model
				// lookup afterwards.
				m_ExternalObjectName = (value != null) ? value.Name : null;

				m_IsExternalObjectDefault = false;
			}
		}

		public string ExternalObjectName
		{
			get
			{
				// Nasty code: only resolve ExternalObject name when needed

				if ((m_ExternalObjectName == null) && (m_ExternalObjectReference != null))
				{
					// After LoadFrom only the reference is known. The name is fetched through it
					// and cached without resolving the object itself.
					m_ExternalObjectName = m_ExternalObjectReference.GetName(this.Instance.Model);
				}

				return m_ExternalObjectName;
			}
		}

		public string Subroutine
		{
			get
			{
				return m_Subroutine;
			}
			set
			{
				m_Subroutine = value;
				m_IsSubroutineDefault = false;
			}
		}

		public string Event
		{
			get
			{
				return m_Event;
			}
			set
			{
				m_Event = value;
				m_IsEventDefault = false;
			}
		}

		/// <summary>
		/// Any string is stored; TargetValue lists the named values, and "&lt;default&gt;" is the
		/// initial value.
		/// </summary>
		public string Target
		{
			get
			{
				return m_Target;
			}
			set
			{
				m_Target = value;
				m_IsTargetDefault = false;
			}
		}

		public string EvaluateLink
		{
			get
			{
				return m_EvaluateLink;
			}
			set
			{
				m_EvaluateLink = value;
				m_IsEvaluateLinkDefault = false;
			}
		}

		/// <summary>
		/// Width and height are held and serialized as text; nothing here parses them.
		/// </summary>
		public string PopupWidth
		{
			get
			{
				return m_PopupWidth;
			}
			set
			{
				m_PopupWidth = value;
				m_IsPopupWidthDefault = false;
			}
		}

		public string PopupHeight
		{
			get
			{
				return m_PopupHeight;
			}
			set
			{
				m_PopupHeight = value;
				m_IsPopupHeightDefault = false;
			}
		}

		public string PopupBehaviour
		{
			get
			{
				return m_PopupBehaviour;
			}
			set
			{
				m_PopupBehaviour = value;
				m_IsPopupBehaviourDefault = false;
			}
		}

		/// <summary>
		/// Also the key that FindConditionalCall in the container matches on.
		/// </summary>
		public string Condition
		{
			get
			{
				return m_Condition;
			}
			set
			{
				m_Condition = value;
				m_IsConditionDefault = false;
			}
		}

		public string PreviousCode
		{
			get
			{
				return m_PreviousCode;
			}
			set
			{
				m_PreviousCode = value;
				m_IsPreviousCodeDefault = false;
			}
		}

		public ParametersElement Parameters
		{
			get
			{
				return m_Parameters;
			}
			set
			{
				m_Parameters = value;
				// Makes this element the parent of the assigned parameters so their own parent
				// chain reaches Instance.
				m_Parameters.Parent = this;
			}
		}

		public DocumentationElement Documentation
		{
			get
			{
				return m_Documentation;
			}
		}

		#endregion

		// ================================================================================

		#region Methods

		public DocumentationContentElement AddDocumentationContent()
		{
			// Appends a new empty content entry to the documentation and returns it so the caller
			// can fill it in.
			DocumentationContentElement res = new DocumentationContentElement();
			m_Documentation.Add(res);
			return res;
		}

		#endregion

		// ================================================================================

		#region Serialization

		public string InternalPath
		{
			get
			{
				return m_InternalPath;
			}
			internal set
			{
				m_InternalPath = value;
			}
		}

		// --------------------------------------------------------------------------------

		internal void LoadFrom(Patterns.Objects.PatternInstanceElement element)
		{
			this.InternalPath = element.InternalPath;

			// Checking conditions

			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			// Only elements of type "ConditionalCall" are accepted; any other type throws before
			// any state is reset.
			if (element.Type != "ConditionalCall")
			{
				throw new Patterns.PatternInstanceException("Objects of class '" + GetType().FullName + "' can only be loaded from elements of type '" + "ConditionalCall" + "'");
			}

			// Initialization

			this.Initialize();

			// Reading element-specific values

			m_ElementName = element.Name;

			// Each value and its default flag are read separately, so a stored value that the
			// attributes report as default stays marked default and is not written back by SaveTo.
			m_CallType = element.Attributes.GetPropertyValue<string>("callType");
			m_IsCallTypeDefault = element.Attributes.IsPropertyDefault("callType");
			// Only the reference is read. The object and its name are resolved later by the
			// getters, and the flag is read under the key "gxObject".
			m_GxObjectReference = (KBObjectReference)element.Attributes.GetPropertyValue<KBObjectReference>("gxObjectReference");
			m_IsGxObjectDefault = element.Attributes.IsPropertyDefault("gxObject");
			m_ExternalObjectReference = (KBObjectReference)element.Attributes.GetPropertyValue<KBObjectReference>("externalObjectReference");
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
			m_Condition = element.Attributes.GetPropertyValue<string>("condition");
			m_IsConditionDefault = element.Attributes.IsPropertyDefault("condition");
			m_PreviousCode = element.Attributes.GetPropertyValue<string>("previousCode");
			m_IsPreviousCodeDefault = element.Attributes.IsPropertyDefault("previousCode");

			// Loading children

			foreach (Patterns.Objects.PatternInstanceElement childElement in element.Children)
			{
				// Children with names other than "parameters" and "documentation" are ignored.
				switch (childElement.Name)
				{
					case "parameters":
						ParametersElement parametersObject = new ParametersElement();
						parametersObject.LoadFrom(childElement);
						// Assigned through the setter so the loaded parameters get this element as
						// parent.
						this.Parameters = parametersObject;
						break;
					case "documentation":
						// Like with a collection element

						foreach (Patterns.Objects.PatternInstanceElement childElem in childElement.Children)
						{
							// Every child of the documentation node becomes one content entry, in
							// document order; the child names are not checked here.
							DocumentationContentElement documentationContentElement = new DocumentationContentElement();
							documentationContentElement.LoadFrom(childElem);
							this.Documentation.Add(documentationContentElement);
						}
						break;
				}
			}
		}

		// --------------------------------------------------------------------------------

		internal void SaveTo(Patterns.Objects.PatternInstanceElement element)
		{
			// Checking conditions

			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			if (element.Type != "ConditionalCall")
			{
				throw new Patterns.PatternInstanceException("Objects of class '" + GetType().FullName + "' can only be saved to elements of type '" + "ConditionalCall" + "'");
			}

			// Initialization

			element.Initialize();
			// Marks the element as being serialized while the attributes and children are written;
			// the mark is reset at the end of this method.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			// Writting element-specific attributes

			SaveAttribute(element, "callType", m_CallType, m_IsCallTypeDefault);
			// The reference is written rather than the KBObject, so a loaded call can be saved
			// again without resolving its object.
			SaveAttribute(element, "gxObjectReference", m_GxObjectReference, m_IsGxObjectDefault);
			SaveAttribute(element, "externalObjectReference", m_ExternalObjectReference, m_IsExternalObjectDefault);
			SaveAttribute(element, "subroutine", m_Subroutine, m_IsSubroutineDefault);
			SaveAttribute(element, "event", m_Event, m_IsEventDefault);
			SaveAttribute(element, "target", m_Target, m_IsTargetDefault);
			SaveAttribute(element, "evaluateLink", m_EvaluateLink, m_IsEvaluateLinkDefault);
			SaveAttribute(element, "popupWidth", m_PopupWidth, m_IsPopupWidthDefault);
			SaveAttribute(element, "popupHeight", m_PopupHeight, m_IsPopupHeightDefault);
			SaveAttribute(element, "popupBehaviour", m_PopupBehaviour, m_IsPopupBehaviourDefault);
			SaveAttribute(element, "condition", m_Condition, m_IsConditionDefault);
			SaveAttribute(element, "previousCode", m_PreviousCode, m_IsPreviousCodeDefault);

			// Writting children elements

			if (m_Parameters != null)
			{
				// Parameters become a single "parameters" child, written only when present.
				Patterns.Objects.PatternInstanceElement childElement = element.Children.AddNewElement("parameters");
				m_Parameters.SaveTo(childElement);
			}
			if (m_Documentation != null)
			{
				// Like with a collection element

				if (m_Documentation.Count > 0)
				{
					// The documentation node is created only when there is content. The loop below
					// looks it up by name, which works because its body runs only when Count is
					// above zero.
					element.Children.AddNewElement("documentation");
				}

				foreach (DocumentationContentElement documentationContentElement in this.Documentation)
				{
					// Each content entry becomes a "content" child under the documentation node,
					// in list order, matching what LoadFrom reads back.
					Patterns.Objects.PatternInstanceElement childElement = element.Children["documentation"].Children.AddNewElement("content");
					documentationContentElement.SaveTo(childElement);
				}
			}

			// Writting internal path

			this.InternalPath = element.InternalPath;

			// Finalization

			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		// --------------------------------------------------------------------------------

		private void SaveAttribute(Patterns.Objects.PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			// An attribute is written only when it is explicit and non-null. For example, Target
			// set to null through the setter clears the flag but still writes nothing.
			if ((isAttDefault == false) && (attValue != null))
			{
				element.Attributes[attName] = attValue;
			}
		}

		#endregion

		// ================================================================================

		#region Cloning

		public ConditionalCallElement Clone()
		{
			// Every value is copied through its setter, so all default flags in the clone are
			// false. A clone therefore writes attributes the source skipped, such as Target
			// "<default>".
			ConditionalCallElement res = new ConditionalCallElement();

			res.CallType = this.CallType;
			// Reading GxObject and ExternalObject can resolve references through Instance.Model,
			// so the source needs a Parent. The clone gets the same KBObject instances, and it has
			// no Parent or InternalPath of its own.
			res.GxObject = this.GxObject;
			res.ExternalObject = this.ExternalObject;
			res.Subroutine = this.Subroutine;
			res.Event = this.Event;
			res.Target = this.Target;
			res.EvaluateLink = this.EvaluateLink;
			res.PopupWidth = this.PopupWidth;
			res.PopupHeight = this.PopupHeight;
			res.PopupBehaviour = this.PopupBehaviour;
			res.Condition = this.Condition;
			res.PreviousCode = this.PreviousCode;
			if (this.Parameters != null)
			{
				// Parameters are cloned, not shared, and the setter makes the clone their parent.
				res.Parameters = this.Parameters.Clone();
			}
			foreach (DocumentationContentElement documentationContentElement in this.Documentation)
			{
				// Each documentation entry is cloned into the clone's own documentation.
				res.Documentation.Add(documentationContentElement.Clone());
			}

			return res;
		}

		// --------------------------------------------------------

		IPXComposerInstanceElement IPXComposerInstanceElement.Clone()
		{
			// Lets interface callers get the typed clone.
			return this.Clone();
		}

		#endregion

		// ================================================================================

		#region Path Utilities

		internal object GetElement(List<string> path)
		{
			// An empty path means this element. Otherwise the first segment is consumed, and the
			// list passed in is changed as the walk goes down.
			if (path.Count == 0)
			{
				return this;
			}
			else
			{
				string childName;
				int childIndex;
				// Splits the segment into a child name and an index; the index is used only for
				// collection children.
				PXComposerInstance.ParseChildPath(path[0], out childName, out childIndex);
				path.RemoveAt(0);
				switch (childName)
				{
					case "parameters":
						if (this.Parameters != null)
						{
							// Returns null when no parameters are present.
							return this.Parameters.GetElement(path);
						}
						break;
					case "documentation":
						// A lone "documentation" segment returns the whole documentation.
						// Otherwise the next segment must name "content" with an index.
						if (path.Count == 0)
						{
							return this.Documentation;
						}
						string contentName;
						int contentIndex;
						PXComposerInstance.ParseChildPath(path[0], out contentName, out contentIndex);
						if (contentName != "content")
						{
							throw new Patterns.PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName + "/" + contentName, GetType()));
						}
						path.RemoveAt(0);
						// An out-of-range content index returns null, while an unknown child or
						// content name throws.
						if ((this.Documentation != null) && (contentIndex >= 0) && (contentIndex < this.Documentation.Count))
						{
							return this.Documentation[contentIndex].GetElement(path);
						}
						break;
					default:
						throw new Patterns.PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, GetType()));
				}
				return null;
			}
		}

		#endregion

		// ================================================================================

		#region Misc Methods

		public override string ToString()
		{
			// Goes through GxObjectName, so it can trigger reference resolution and needs Parent
			// when the object is not yet resolved.
			return "Call (" + this.GxObjectName + ")";
		}

		#endregion
	}

	// ================================================================================

	public class ActionConditionalCallsElement : IPXComposerInstanceElement
	{
		// ================================================================================

		#region Data Members

		protected string m_ElementName;

		// --------------------------------------------------------

		private BaseCollection<ConditionalCallElement> m_ActionConditionalCalls;

		// --------------------------------------------------------
		private DocumentationElement m_Documentation;

		// --------------------------------------------------------

		private ActionElement m_Parent;

		private string m_InternalPath;

		#endregion

		// ================================================================================

		#region Initialization

		public ActionConditionalCallsElement()
		{
			Initialize();
		}

		// --------------------------------------------------------------------------------

		public void Initialize()
		{
			m_ElementName = "<Unknown>";

			// A new collection is created on each Initialize and the handler is attached to it, so
			// every call added later gets this container as Parent. That includes calls added
			// through AddConditionalCall, LoadFrom, Clone, or callers adding to
			// ActionConditionalCalls directly.
			m_ActionConditionalCalls = new BaseCollection<ConditionalCallElement>();
			m_ActionConditionalCalls.ItemAdded += new EventHandler<CollectionItemEventArgs<ConditionalCallElement>>(ActionConditionalCalls_ItemAdded);
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}

		#endregion

		// ================================================================================

		#region Public Properties

		public PXComposerInstance Instance
		{
			get
			{
				// Instance comes from the owning action through its interface implementation, so
				// Parent must be set first.
				return ((IPXComposerInstanceElement)this.Parent).Instance;
			}
		}

		// --------------------------------------------------------

		public ActionElement Parent
		{
			get
			{
				return m_Parent;
			}
			internal set
			{
				m_Parent = value;
			}
		}

		// --------------------------------------------------------

		IPXComposerInstanceElement IPXComposerInstanceElement.Parent
		{
			get
			{
				return this.Parent;
			}
		}

		// --------------------------------------------------------

		internal string ElementName
		{
			get
			{
				return m_ElementName;
			}
		}

		#endregion

		// ================================================================================

		#region Element Properties

		public IBaseCollection<ConditionalCallElement> ActionConditionalCalls
		{
			get
			{
				// Returns the live collection; items added through it still pass through ItemAdded
				// and get their Parent set.
				return m_ActionConditionalCalls;
			}
		}

		public DocumentationElement Documentation
		{
			get
			{
				return m_Documentation;
			}
		}

		#endregion

		// ================================================================================

		#region Methods

		public ConditionalCallElement AddConditionalCall()
		{
			// The new call starts with every attribute at its default and is parented by the
			// ItemAdded handler.
			ConditionalCallElement res = new ConditionalCallElement();
			m_ActionConditionalCalls.Add(res);
			return res;
		}

		// --------------------------------------------------------------------------------

		public ConditionalCallElement AddConditionalCall(string condition)
		{
			// The condition is set through the call's constructor, so it counts as explicit and
			// will be saved.
			ConditionalCallElement res = new ConditionalCallElement(condition);
			m_ActionConditionalCalls.Add(res);
			return res;
		}

		// --------------------------------------------------------------------------------

		public ConditionalCallElement FindConditionalCall(string condition)
		{
			// Matches by Condition with string ==, which is ordinal and case-sensitive.
			return m_ActionConditionalCalls.Find(delegate(ConditionalCallElement conditionalCallElement) {
				return (conditionalCallElement.Condition == condition);
			});
		}

		// --------------------------------------------------------------------------------

		private void ActionConditionalCalls_ItemAdded(object sender, CollectionItemEventArgs<ConditionalCallElement> e)
		{
			// e.Data is the call that was just added. This is what links calls to their container,
			// and through it to Instance.
			e.Data.Parent = this;
		}

		// --------------------------------------------------------------------------------

		public DocumentationContentElement AddDocumentationContent()
		{
			// Appends a new empty content entry to the container's documentation and returns it.
			DocumentationContentElement res = new DocumentationContentElement();
			m_Documentation.Add(res);
			return res;
		}

		#endregion

		// ================================================================================

		#region Serialization

		public string InternalPath
		{
			get
			{
				return m_InternalPath;
			}
			internal set
			{
				m_InternalPath = value;
			}
		}

		// --------------------------------------------------------------------------------

		internal void LoadFrom(Patterns.Objects.PatternInstanceElement element)
		{
			this.InternalPath = element.InternalPath;

			// Checking conditions

			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			// Only elements of type "ActionConditionalCalls" are accepted.
			if (element.Type != "ActionConditionalCalls")
			{
				throw new Patterns.PatternInstanceException("Objects of class '" + GetType().FullName + "' can only be loaded from elements of type '" + "ActionConditionalCalls" + "'");
			}

			// Initialization

			this.Initialize();

			// Reading element-specific values

			m_ElementName = element.Name;


			// Loading children

			foreach (Patterns.Objects.PatternInstanceElement childElement in element.Children)
			{
				switch (childElement.Name)
				{
					// Each "actionConditionalCall" child is loaded, then added, so the collection
					// keeps document order. Its Parent is set by ItemAdded after its own LoadFrom
					// has run.
					case "actionConditionalCall":
						ConditionalCallElement actionConditionalCallElement = new ConditionalCallElement();
						actionConditionalCallElement.LoadFrom(childElement);
						this.ActionConditionalCalls.Add(actionConditionalCallElement);
						break;
					case "documentation":
						// Like with a collection element

						foreach (Patterns.Objects.PatternInstanceElement childElem in childElement.Children)
						{
							DocumentationContentElement documentationContentElement = new DocumentationContentElement();
							documentationContentElement.LoadFrom(childElem);
							this.Documentation.Add(documentationContentElement);
						}
						break;
				}
			}
		}

		// --------------------------------------------------------------------------------

		internal void SaveTo(Patterns.Objects.PatternInstanceElement element)
		{
			// Checking conditions

			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			if (element.Type != "ActionConditionalCalls")
			{
				throw new Patterns.PatternInstanceException("Objects of class '" + GetType().FullName + "' can only be saved to elements of type '" + "ActionConditionalCalls" + "'");
			}

			// Initialization

			element.Initialize();

			// Writting children elements

			if (m_ActionConditionalCalls != null)
			{
				// One "actionConditionalCall" child is written per call, in collection order, so
				// reloading yields the same order.
				foreach (ConditionalCallElement ConditionalCallElement in this.ActionConditionalCalls)
				{
					Patterns.Objects.PatternInstanceElement childElement = element.Children.AddNewElement("actionConditionalCall");
					ConditionalCallElement.SaveTo(childElement);
				}
			}
			if (m_Documentation != null)
			{
				// Like with a collection element

				if (m_Documentation.Count > 0)
				{
					// As in ConditionalCallElement, the documentation node exists only when there
					// is content to write under it.
					element.Children.AddNewElement("documentation");
				}

				foreach (DocumentationContentElement documentationContentElement in this.Documentation)
				{
					Patterns.Objects.PatternInstanceElement childElement = element.Children["documentation"].Children.AddNewElement("content");
					documentationContentElement.SaveTo(childElement);
				}
			}

			// Writting internal path

			this.InternalPath = element.InternalPath;

			// Finalization

			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		// --------------------------------------------------------------------------------

		private void SaveAttribute(Patterns.Objects.PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if ((isAttDefault == false) && (attValue != null))
			{
				element.Attributes[attName] = attValue;
			}
		}

		#endregion

		// ================================================================================

		#region Cloning

		public ActionConditionalCallsElement Clone()
		{
			// Each call is cloned individually, so each source call needs a Parent for reference
			// resolution, and the clone's ItemAdded handler parents the copies to the new
			// container.
			ActionConditionalCallsElement res = new ActionConditionalCallsElement();

			foreach (ConditionalCallElement ConditionalCallElement in this.ActionConditionalCalls)
			{
				res.ActionConditionalCalls.Add(ConditionalCallElement.Clone());
			}
			foreach (DocumentationContentElement documentationContentElement in this.Documentation)
			{
				res.Documentation.Add(documentationContentElement.Clone());
			}

			return res;
		}

		// --------------------------------------------------------

		IPXComposerInstanceElement IPXComposerInstanceElement.Clone()
		{
			return this.Clone();
		}

		#endregion

		// ================================================================================

		#region Path Utilities

		internal object GetElement(List<string> path)
		{
			// Resolves paths the same way as ConditionalCallElement.GetElement, consuming segments
			// from the list passed in.
			if (path.Count == 0)
			{
				return this;
			}
			else
			{
				string childName;
				int childIndex;
				PXComposerInstance.ParseChildPath(path[0], out childName, out childIndex);
				path.RemoveAt(0);
				switch (childName)
				{
					case "actionConditionalCall":
						// The segment index selects a call by position; an out-of-range index
						// returns null rather than throwing.
						if ((this.ActionConditionalCalls != null) && (childIndex >= 0) && (childIndex < this.ActionConditionalCalls.Count))
						{
							return this.ActionConditionalCalls[childIndex].GetElement(path);
						}
						break;
					case "documentation":
						if (path.Count == 0)
						{
							return this.Documentation;
						}
						string contentName;
						int contentIndex;
						PXComposerInstance.ParseChildPath(path[0], out contentName, out contentIndex);
						if (contentName != "content")
						{
							throw new Patterns.PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName + "/" + contentName, GetType()));
						}
						path.RemoveAt(0);
						if ((this.Documentation != null) && (contentIndex >= 0) && (contentIndex < this.Documentation.Count))
						{
							return this.Documentation[contentIndex].GetElement(path);
						}
						break;
					default:
						throw new Patterns.PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, GetType()));
				}
				return null;
			}
		}

		#endregion

		// ================================================================================

		#region Misc Methods

		public override string ToString()
		{
			// Fixed text, independent of how many calls the list holds.
			return "ActionConditional Calls";
		}

		#endregion
	}
}
