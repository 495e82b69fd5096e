/*
 * Holds one action entry of a flow-controller pattern instance as typed fields. Each field is
 * paired with a flag that says whether it still carries its default. LoadFrom copies attributes
 * and the "parameters", "linesBlock" and "documentation" children out of a PatternInstanceElement,
 * and SaveTo writes them back, emitting only attributes whose flag has been cleared. Object links
 * are stored as KBObjectReference and resolved to KBObject on first read through the model of the
 * instance reached by walking Parent links. GetElement follows a path of child segments to a
 * nested element, and Clone builds a detached deep copy.
 */
using System;
using System.Collections.Generic;

namespace SyriVia.Patterns.PXFlowController
{
	using Artech.Architecture.Common.Objects;
	using Artech.Common.Collections;
	using Artech.Packages.Patterns;
	using Artech.Packages.Patterns.Objects;

	/// <summary>
	/// An action is owned by a LinesBlockElement and owns its own lines blocks, parameters and
	/// documentation. The object getters and Instance work only once that parent chain is attached.
	/// </summary>
	public class ActionElement : IPXFlowControllerInstanceElement
	{
		#region members

		protected string m_ElementName;
		private string m_Name;
		/// <summary>
		/// Every m_Is...Default flag starts true in Initialize. A public setter clears it, and
		/// LoadFrom sets it from the source attribute. SaveTo writes an attribute only when its
		/// flag is false.
		/// </summary>
		private Boolean m_IsNameDefault;
		private string m_CallType;
		private Boolean m_IsCallTypeDefault;
		private KBObject m_GxObject;
		/// <summary>
		/// The reference is what gets serialized. m_GxObject is only a cache, filled by the
		/// GxObject getter when the reference is resolved.
		/// </summary>
		private KBObjectReference m_GxObjectReference;
		private Boolean m_IsGxObjectDefault;
		private KBObject m_ExternalObject;
		private KBObjectReference m_ExternalObjectReference;
		/// <summary>
		/// Cached separately so ExternalObjectName can be answered from the reference without
		/// resolving the whole object.
		/// </summary>
		private string m_ExternalObjectName;
		private Boolean m_IsExternalObjectDefault;
		private string m_Subroutine;
		private Boolean m_IsSubroutineDefault;
		private string m_Target;
		private Boolean m_IsTargetDefault;
		private string m_PopupWidth;
		private Boolean m_IsPopupWidthDefault;
		private string m_PopupHeight;
		private Boolean m_IsPopupHeightDefault;
		private Int32 m_ActionLine;
		private Boolean m_IsActionLineDefault;
		private Int32 m_NextLine;
		private Boolean m_IsNextLineDefault;
		private Boolean m_CloseWindowControl;
		private Boolean m_IsCloseWindowControlDefault;
		private string m_CloseWindowControlPreviousCode;
		private Boolean m_IsCloseWindowControlPreviousCodeDefault;
		private string m_CloseWindowControlCondition;
		private Boolean m_IsCloseWindowControlConditionDefault;
		private Boolean m_HasPostCode;
		private Boolean m_IsHasPostCodeDefault;
		private Int32 m_PostCodeLine;
		private Boolean m_IsPostCodeLineDefault;
		private ParametersElement m_Parameters;
		/// <summary>
		/// Lines blocks nested under this action, forming a recursive tree with LinesBlockElement
		/// as Parent. The ItemAdded hook wired in Initialize sets each block's Parent to this
		/// action.
		/// </summary>
		private BaseCollection<LinesBlockElement> m_LinesBlocks;
		private DocumentationElement m_Documentation;
		private LinesBlockElement m_Parent;
		private string m_InternalPath;

		#endregion

		/// <summary>
		/// String values meant for CallType. The setter does not check against them, and
		/// Initialize's literal default "Link" matches Link.
		/// </summary>
		public static class CallTypeValue
		{
			public const string Link = "Link";
			public const string ExternalLink = "External Link";
			public const string ClientTextPrint = "Client Text Print";
			public const string Subroutine = "Subroutine";
		}

		/// <summary>
		/// String values meant for Target. Initialize's default "Self" matches Self.
		/// </summary>
		public static class TargetValue
		{
			public const string Self = "Self";
			public const string New = "New";
		}

		#region creation

		public ActionElement()
		{
			Initialize();
		}
		
		public ActionElement(String name)
		{
			Initialize();
			Name = name;
		}

		/// <summary>
		/// Resets every field to its default and every flag to true. It also builds fresh
		/// LinesBlocks and Documentation containers, so any children held before are dropped.
		/// LoadFrom relies on this to start from a clean state.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_Name = ""; m_IsNameDefault = true;
			m_CallType = "Link"; m_IsCallTypeDefault = true;
			m_GxObject = null; m_GxObjectReference = null; m_IsGxObjectDefault = true;
			m_ExternalObject = null; m_ExternalObjectReference = null; m_ExternalObjectName = null; m_IsExternalObjectDefault = true;
			m_Subroutine = null; m_IsSubroutineDefault = true;
			m_Target = "Self"; m_IsTargetDefault = true;
			m_PopupWidth = ""; m_IsPopupWidthDefault = true;
			m_PopupHeight = ""; m_IsPopupHeightDefault = true;
			m_ActionLine = 0; m_IsActionLineDefault = true;
			m_NextLine = 0; m_IsNextLineDefault = true;
			m_CloseWindowControl = false; m_IsCloseWindowControlDefault = true;
			m_CloseWindowControlPreviousCode = ""; m_IsCloseWindowControlPreviousCodeDefault = true;
			m_CloseWindowControlCondition = ""; m_IsCloseWindowControlConditionDefault = true;
			m_HasPostCode = false; m_IsHasPostCodeDefault = true;
			m_PostCodeLine = 0; m_IsPostCodeLineDefault = true;
			m_Parameters = null;

			m_LinesBlocks = new BaseCollection<LinesBlockElement>();
			// The handler is attached to each new collection. Blocks added through AddLinesBlock,
			// LoadFrom or Clone therefore all get their Parent set without extra code.
			m_LinesBlocks.ItemAdded += LinesBlocks_ItemAdded;

			m_Documentation = new DocumentationElement();
			// The documentation container points back to this action and carries the fixed element
			// name "documentation".
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}

		#endregion

		#region instance

		/// <summary>
		/// Delegates upward through Parent, so an action must be attached to a lines block before
		/// Instance, or any lazy object lookup, can be used.
		/// </summary>
		public PXFlowControllerInstance Instance { get { return ((IPXFlowControllerInstanceElement)Parent).Instance; } }
		public LinesBlockElement Parent { get { return m_Parent; } internal set { m_Parent = value; } }
		IPXFlowControllerInstanceElement IPXFlowControllerInstanceElement.Parent { get { return Parent; } }

		#endregion
		#region properties

		internal string ElementName { get { return m_ElementName; } }

		/// <summary>
		/// Assigning any value clears the default flag, even a value equal to the default. For
		/// example, setting Name = "" still makes SaveTo write "name".
		/// </summary>
		public string Name { get { return m_Name; } set { m_Name = value; m_IsNameDefault = false; } }
		public string CallType { get { return m_CallType; } set { m_CallType = value; m_IsCallTypeDefault = false; } }

		public KBObject GxObject
		{
			get
			{
				// After LoadFrom only the reference is present, so the first read resolves it
				// against Instance.Model and caches the result. Later reads return the cache.
				if (m_GxObject == null && m_GxObjectReference != null)
					m_GxObject = m_GxObjectReference.GetKBObject(Instance.Model);
				return m_GxObject;
			}
			// Keeps object and reference in step. Assigning null clears both, and SaveAttribute
			// then skips the null reference.
			set { m_GxObject = value; m_GxObjectReference = value != null ? new KBObjectReference(value) : null; m_IsGxObjectDefault = false; }
		}

		public string GxObjectName
		{
			get
			{
				if (GxObject == null)
					return null;
				return GxObject.Name;
			}
		}

		public KBObject ExternalObject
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
				m_ExternalObjectReference = value != null ? new KBObjectReference(value) : null;
				// The name is taken from the object now, so ExternalObjectName needs no model
				// lookup afterward.
				m_ExternalObjectName = value != null ? value.Name : null;
				m_IsExternalObjectDefault = false;
			}
		}

		public string ExternalObjectName
		{
			get
			{
				// When only a reference is known, asks the model for the name alone and caches it,
				// without loading the object.
				if (m_ExternalObjectName == null && m_ExternalObjectReference != null)
					m_ExternalObjectName = m_ExternalObjectReference.GetName(Instance.Model);
				return m_ExternalObjectName;
			}
		}

		public string Subroutine { get { return m_Subroutine; } set { m_Subroutine = value; m_IsSubroutineDefault = false; } }
		public string Target { get { return m_Target; } set { m_Target = value; m_IsTargetDefault = false; } }
		public string PopupWidth { get { return m_PopupWidth; } set { m_PopupWidth = value; m_IsPopupWidthDefault = false; } }
		public string PopupHeight { get { return m_PopupHeight; } set { m_PopupHeight = value; m_IsPopupHeightDefault = false; } }
		public Int32 ActionLine { get { return m_ActionLine; } set { m_ActionLine = value; m_IsActionLineDefault = false; } }
		public Int32 NextLine { get { return m_NextLine; } set { m_NextLine = value; m_IsNextLineDefault = false; } }
		public Boolean CloseWindowControl { get { return m_CloseWindowControl; } set { m_CloseWindowControl = value; m_IsCloseWindowControlDefault = false; } }
		public string CloseWindowControlPreviousCode { get { return m_CloseWindowControlPreviousCode; } set { m_CloseWindowControlPreviousCode = value; m_IsCloseWindowControlPreviousCodeDefault = false; } }
		public string CloseWindowControlCondition { get { return m_CloseWindowControlCondition; } set { m_CloseWindowControlCondition = value; m_IsCloseWindowControlConditionDefault = false; } }
		public Boolean HasPostCode { get { return m_HasPostCode; } set { m_HasPostCode = value; m_IsHasPostCodeDefault = false; } }
		public Int32 PostCodeLine { get { return m_PostCodeLine; } set { m_PostCodeLine = value; m_IsPostCodeLineDefault = false; } }

		public ParametersElement Parameters
		{
			get { return m_Parameters; }
			// Adopts the assigned element by pointing its Parent at this action, which lets
			// ParametersElement.Instance resolve through it.
			set { m_Parameters = value; m_Parameters.Parent = this; }
		}

		#endregion
		#region lines blocks


		public IBaseCollection<LinesBlockElement> LinesBlocks { get { return m_LinesBlocks; } }

		/// <summary>
		/// The new block gets its Parent from LinesBlocks_ItemAdded during Add, before it is
		/// returned.
		/// </summary>
		public LinesBlockElement AddLinesBlock()
		{
			var element = new LinesBlockElement();
			m_LinesBlocks.Add(element);
			return element;
		}

		private void LinesBlocks_ItemAdded(Object sender, CollectionItemEventArgs<LinesBlockElement> e)
		{
			e.Data.Parent = this;
		}

		#endregion
		#region documentation

		public DocumentationElement Documentation { get { return m_Documentation; } }

		public DocumentationContentElement AddDocumentationContent()
		{
			var element = new DocumentationContentElement();
			m_Documentation.Add(element);
			return element;
		}

		#endregion
		#region serialization

		public string InternalPath { get { return m_InternalPath; } internal set { m_InternalPath = value; } }

		/// <summary>
		/// Rebuilds this action from a stored element. It resets all state, reads each attribute
		/// value together with its default flag, and then recreates children by node name.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			
			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "Action")
				throw new PatternInstanceException(String.Format(
					"Objects of class '{0}' can only be loaded from elements of type '{1}'",
					this.GetType().FullName,
					"Action"));

			// Clearing first means a reload replaces children instead of appending to them, and
			// drops cached objects so they resolve again from the new references.
			Initialize();

			m_ElementName = element.Name;
			m_Name = element.Attributes.GetPropertyValue<String>("name"); m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
			m_CallType = element.Attributes.GetPropertyValue<String>("callType"); m_IsCallTypeDefault = element.Attributes.IsPropertyDefault("callType");
			// Only the reference is read here. The KBObject and its name are resolved lazily by
			// the getters once the action is attached to an instance.
			m_GxObjectReference = element.Attributes.GetPropertyValue<KBObjectReference>("gxObjectReference"); m_IsGxObjectDefault = element.Attributes.IsPropertyDefault("gxObject");
			m_ExternalObjectReference = element.Attributes.GetPropertyValue<KBObjectReference>("externalObjectReference"); m_IsExternalObjectDefault = element.Attributes.IsPropertyDefault("externalObject");
			m_Subroutine = element.Attributes.GetPropertyValue<String>("subroutine"); m_IsSubroutineDefault = element.Attributes.IsPropertyDefault("subroutine");
			m_Target = element.Attributes.GetPropertyValue<String>("target"); m_IsTargetDefault = element.Attributes.IsPropertyDefault("target");
			m_PopupWidth = element.Attributes.GetPropertyValue<String>("popupWidth"); m_IsPopupWidthDefault = element.Attributes.IsPropertyDefault("popupWidth");
			m_PopupHeight = element.Attributes.GetPropertyValue<String>("popupHeight"); m_IsPopupHeightDefault = element.Attributes.IsPropertyDefault("popupHeight");
			m_ActionLine = element.Attributes.GetPropertyValue<Int32>("actionLine"); m_IsActionLineDefault = element.Attributes.IsPropertyDefault("actionLine");
			m_NextLine = element.Attributes.GetPropertyValue<Int32>("nextLine"); m_IsNextLineDefault = element.Attributes.IsPropertyDefault("nextLine");
			m_CloseWindowControl = element.Attributes.GetPropertyValue<Boolean>("closeWindowControl"); m_IsCloseWindowControlDefault = element.Attributes.IsPropertyDefault("closeWindowControl");
			m_CloseWindowControlPreviousCode = element.Attributes.GetPropertyValue<String>("closeWindowControlPreviousCode"); m_IsCloseWindowControlPreviousCodeDefault = element.Attributes.IsPropertyDefault("closeWindowControlPreviousCode");
			m_CloseWindowControlCondition = element.Attributes.GetPropertyValue<String>("closeWindowControlCondition"); m_IsCloseWindowControlConditionDefault = element.Attributes.IsPropertyDefault("closeWindowControlCondition");
			m_HasPostCode = element.Attributes.GetPropertyValue<Boolean>("hasPostCode"); m_IsHasPostCodeDefault = element.Attributes.IsPropertyDefault("hasPostCode");
			m_PostCodeLine = element.Attributes.GetPropertyValue<Int32>("postCodeLine"); m_IsPostCodeLineDefault = element.Attributes.IsPropertyDefault("postCodeLine");

			// Children are matched by node name, and names not listed are ignored. Every child of
			// a "documentation" node becomes one content entry.
			foreach (PatternInstanceElement child in element.Children)
				switch (child.Name)
				{
					case "parameters":
						{
							var item = new ParametersElement();
							item.LoadFrom(child);
							// Going through the property, not the field, sets the loaded element's
							// Parent.
							Parameters = item;
							break;
						}
					case "linesBlock":
						{
							var item = new LinesBlockElement();
							item.LoadFrom(child);
							// Adding through the collection fires the ItemAdded hook, which sets
							// the block's Parent.
							LinesBlocks.Add(item);
							break;
						}
					case "documentation":
						foreach (PatternInstanceElement content in child.Children)
						{
							var item = new DocumentationContentElement();
							item.LoadFrom(content);
							Documentation.Add(item);
						}
						break;
				}
		}

		/// <summary>
		/// Writes this action into an element of type "Action". It clears the target, writes the
		/// attributes, then adds children in the order parameters, lines blocks, documentation.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "Action")
				throw new PatternInstanceException(String.Format(
					"Objects of class '{0}' can only be saved to elements of type '{1}'",
					this.GetType().FullName,
					"Action"));

			element.Initialize();

			// Marks the element as serializing for the duration of the writes. SilentResetProperty
			// removes the mark at the end.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			SaveAttribute(element, "name", m_Name, m_IsNameDefault);
			SaveAttribute(element, "callType", m_CallType, m_IsCallTypeDefault);
			// References are stored, not the KBObject instances, which is what LoadFrom reads
			// back.
			SaveAttribute(element, "gxObjectReference", m_GxObjectReference, m_IsGxObjectDefault);
			SaveAttribute(element, "externalObjectReference", m_ExternalObjectReference, m_IsExternalObjectDefault);
			SaveAttribute(element, "subroutine", m_Subroutine, m_IsSubroutineDefault);
			SaveAttribute(element, "target", m_Target, m_IsTargetDefault);
			SaveAttribute(element, "popupWidth", m_PopupWidth, m_IsPopupWidthDefault);
			SaveAttribute(element, "popupHeight", m_PopupHeight, m_IsPopupHeightDefault);
			SaveAttribute(element, "actionLine", m_ActionLine, m_IsActionLineDefault);
			SaveAttribute(element, "nextLine", m_NextLine, m_IsNextLineDefault);
			SaveAttribute(element, "closeWindowControl", m_CloseWindowControl, m_IsCloseWindowControlDefault);
			SaveAttribute(element, "closeWindowControlPreviousCode", m_CloseWindowControlPreviousCode, m_IsCloseWindowControlPreviousCodeDefault);
			SaveAttribute(element, "closeWindowControlCondition", m_CloseWindowControlCondition, m_IsCloseWindowControlConditionDefault);
			SaveAttribute(element, "hasPostCode", m_HasPostCode, m_IsHasPostCodeDefault);
			SaveAttribute(element, "postCodeLine", m_PostCodeLine, m_IsPostCodeLineDefault);

			if (m_Parameters != null)
			{
				var item = element.Children.AddNewElement("parameters");
				m_Parameters.SaveTo(item);
			}

			if (m_LinesBlocks != null)
				foreach ( var linesBlock in LinesBlocks )
				{
					var item = element.Children.AddNewElement("linesBlock");
					linesBlock.SaveTo(item);
				}


			if (m_Documentation != null)
			{
				// The documentation node is created only when there is content. With zero entries
				// the loop does not run, so no empty node is written.
				if (m_Documentation.Count > 0)
					element.Children.AddNewElement("documentation");
				foreach ( var content in Documentation )
				{
					// The documentation node is looked up by name on each pass and receives one
					// "content" child per entry.
					var item = element.Children["documentation"].Children.AddNewElement("content");
					content.SaveTo(item);
				}
			}

			// Takes the path the element has after saving, so later lookups refer to the saved
			// location.
			InternalPath = element.InternalPath;

			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Writes an attribute only if it was set and is not null. For example, an untouched Target
		/// ("Self", flag true) writes nothing. An explicit ActionLine = 0 (flag false, boxed value
		/// not null) writes "actionLine" as 0.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, Object attValue, Boolean isAttDefault)
		{
			if (!isAttDefault && attValue != null)
				element.Attributes[attName] = attValue;
		}

		#endregion
		#region methods

		/// <summary>
		/// Copies through the public setters, so every flag on the clone ends up false whatever the
		/// source flags were. A source with an untouched Target yields a clone that saves "target".
		/// KBObject instances are shared, while parameters, blocks and documentation are cloned.
		/// The clone has no Parent.
		/// </summary>
		public ActionElement Clone()
		{
			var clone = new ActionElement();
			clone.Name = Name;
			clone.CallType = CallType;
			// Reading GxObject and ExternalObject resolves uncached references through Instance,
			// so this needs an attached source when only references are loaded.
			clone.GxObject = GxObject;
			clone.ExternalObject = ExternalObject;
			clone.Subroutine = Subroutine;
			clone.Target = Target;
			clone.PopupWidth = PopupWidth;
			clone.PopupHeight = PopupHeight;
			clone.ActionLine = ActionLine;
			clone.NextLine = NextLine;
			clone.CloseWindowControl = CloseWindowControl;
			clone.CloseWindowControlPreviousCode = CloseWindowControlPreviousCode;
			clone.CloseWindowControlCondition = CloseWindowControlCondition;
			clone.HasPostCode = HasPostCode;
			clone.PostCodeLine = PostCodeLine;

			if (Parameters != null)
				clone.Parameters = Parameters.Clone();

			foreach (var item in LinesBlocks)
				clone.LinesBlocks.Add(item.Clone());

			foreach (var item in Documentation)
				clone.Documentation.Add(item.Clone());

			return clone;
		}

		IPXFlowControllerInstanceElement IPXFlowControllerInstanceElement.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// Consumes the caller's list: each level parses and removes the first segment into a name
		/// and index, then passes the rest down. An empty path returns this. A "linesBlock" segment
		/// with index 1 forwards the remainder to the second block. An out-of-range index gives
		/// null, and an unknown name throws.
		/// </summary>
		internal Object GetElement(List<string> path)
		{
			if (path.Count == 0)
				return this;

			string childName;
			Int32 index;
			PXFlowControllerInstance.ParseChildPath(path[0], out childName, out index);
			path.RemoveAt(0);

			switch (childName)
			{
				case "parameters":
					if (Parameters != null)
						return Parameters.GetElement(path);
					return null;
				case "linesBlock":
					if (LinesBlocks != null && index >= 0 && index < LinesBlocks.Count)
						return LinesBlocks[index].GetElement(path);
					return null;
				case "documentation":
					// A path ending at "documentation" returns the whole container. Otherwise the
					// next segment must name "content", and its index selects the entry.
					if (path.Count == 0)
						return Documentation;

					string grandchildName;
					Int32 grandchildIndex;
					PXFlowControllerInstance.ParseChildPath(path[0], out grandchildName, out grandchildIndex);

					if (grandchildName != "content")
						throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName + @"/" + grandchildName, GetType()));

					path.RemoveAt(0);

					if (Documentation != null && grandchildIndex >= 0 && grandchildIndex < Documentation.Count)
						return Documentation[grandchildIndex].GetElement(path);
					return null;
			}
			throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName, GetType()));
		}

		public override string ToString()
		{
			// Reading GxObjectName may resolve the object reference through the model.
			return String.Format(System.Globalization.CultureInfo.CurrentCulture, "Action: {0} ({1}). Next Line {2}", this.Name, this.GxObjectName, NextLine);
		}

		#endregion
	}
}
