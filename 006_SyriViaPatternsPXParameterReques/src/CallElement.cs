/*
 * Holds the settings of one call entry in a parameter request pattern instance. It also carries
 * its optional parameters, conditional calls and documentation children. Each scalar setting is
 * paired with a flag that records whether it still holds its default, and only values that were
 * explicitly set are written back on save. Referenced objects are kept as references and resolved
 * to knowledge base objects lazily, through the owning instance's model, on first read. LoadFrom
 * and SaveTo map the element to and from a pattern instance node of type "Call". GetElement walks
 * a path of child names down to a nested element.
 */
namespace SyriVia.Patterns.PXParameterRequest
{
	using System;
	using System.Collections.Generic;
	using Artech.Common.Collections;
	using Artech.Packages.Patterns;
	using Artech.Packages.Patterns.Objects;
	using Artech.Architecture.Common.Objects;

	public class CallElement : IPXParameterRequestInstanceElement
	{
		#region Fields

		/// <summary>
		/// Name of the node this element was loaded from; stays "&lt;Unknown&gt;" for elements
		/// created in code.
		/// </summary>
		protected string m_ElementName;
		/// <summary>
		/// Each setting below is paired with an Is...Default flag: a property setter clears the
		/// flag, and LoadFrom copies it from the node, so SaveTo can skip untouched values.
		/// </summary>
		private string m_Condition;
		private bool m_IsConditionDefault;
		private string m_PreviousCode;
		private bool m_IsPreviousCodeDefault;
		private string m_CallType;
		private bool m_IsCallTypeDefault;
		private KBObject m_GxObject;
		/// <summary>
		/// Persisted form of m_GxObject; the object itself is resolved from it on demand and cached
		/// in m_GxObject.
		/// </summary>
		private KBObjectReference m_GxObjectReference;
		private bool m_IsGxObjectDefault;
		private KBObject m_ExternalObject;
		private KBObjectReference m_ExternalObjectReference;
		/// <summary>
		/// Cached name of the external object, filled by its setter or resolved from the reference
		/// without loading the object.
		/// </summary>
		private string m_ExternalObjectName;
		private bool m_IsExternalObjectDefault;
		private string m_Subroutine;
		private bool m_IsSubroutineDefault;
		private string m_Event;
		private bool m_IsEventDefault;
		private string m_Target;
		private bool m_IsTargetDefault;
		private string m_PopupWidth;
		private bool m_IsPopupWidthDefault;
		private string m_PopupHeight;
		private bool m_IsPopupHeightDefault;
		private ParametersElement m_Parameters;
		private ConditionalCallsElement m_ConditionalCalls;
		private DocumentationElement m_Documentation;
		private CallsElement m_Parent;
		/// <summary>
		/// Path of the node last loaded from or saved to.
		/// </summary>
		private string m_InternalPath;

		#endregion

		#region Constructor and initialization

		public CallElement()
		{
			Initialize();
		}

		/// <summary>
		/// Resets every setting to its default and marks each as default; LoadFrom calls it before
		/// reading, so previously held children and values are discarded, while InternalPath and
		/// Parent survive.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_Condition = "";
			m_IsConditionDefault = true;
			m_PreviousCode = "";
			m_IsPreviousCodeDefault = true;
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
			m_Event = "";
			m_IsEventDefault = true;
			// Same value as TargetValue.Self.
			m_Target = "Self";
			m_IsTargetDefault = true;
			m_PopupWidth = "";
			m_IsPopupWidthDefault = true;
			m_PopupHeight = "";
			m_IsPopupHeightDefault = true;
			m_Parameters = null;
			m_ConditionalCalls = null;
			// A fresh, empty documentation container owned by this call, so Documentation is
			// non-null after construction or reset.
			m_Documentation = new DocumentationElement{ Parent = this, ElementName = "documentation" };
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Walks up through Parent, so it needs this call to be attached to a CallsElement; the
		/// lazy object lookups below depend on it.
		/// </summary>
		public PXParameterRequestInstance Instance
		{
			get { return Parent.Instance; }
		}

		public CallsElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Parent
		{
			get { return Parent; }
		}

		internal string ElementName
		{
			get { return m_ElementName; }
		}



		/// <summary>
		/// Gets or sets the 'Condition' property.
		/// </summary>
		/// <remarks>
		/// A conditional expression, which evaluated to true enables the call.
		/// </remarks>
		public string Condition
		{
			get { return m_Condition; }
			// Assigning any value, even the default one, marks the setting as explicit so SaveTo
			// writes it whenever it is not null.
			set
			{
				m_Condition = value;
				m_IsConditionDefault = false;
			}
		}


		/// <summary>
		/// Gets or sets the 'PreviousCode' property.
		/// </summary>
		/// <remarks>
		/// Defines whether or not previous event code is done.
		/// </remarks>
		public string PreviousCode
		{
			get { return m_PreviousCode; }
			set
			{
				m_PreviousCode = value;
				m_IsPreviousCodeDefault = false;
			}
		}


		/// <summary>
		/// Gets or sets the 'CallType' property.
		/// </summary>
		/// <remarks>
		/// The way the target object is called (regular or submit).
		/// </remarks>
		public string CallType
		{
			get { return m_CallType; }
			set
			{
				m_CallType = value;
				m_IsCallTypeDefault = false;
			}
		}


		/// <summary>
		/// Gets or sets the 'GxObject' property.
		/// </summary>
		/// <remarks>
		/// Internal GeneXus object that will be called.
		/// </remarks>
		public KBObject GxObject
		{
			get
			{
				// First read after LoadFrom resolves the stored reference against the instance
				// model and caches the result; later reads return the cache.
				if (m_GxObject == null && m_GxObjectReference != null)
				{
					m_GxObject = m_GxObjectReference.GetKBObject(this.Instance.Model);
				}
				return m_GxObject;
			}
			set
			{
				m_GxObject = value;
				// Keeps the reference in step with the object, since SaveTo persists the
				// reference, not the object.
				m_GxObjectReference = (value != null ? new KBObjectReference(value) : null);
				m_IsGxObjectDefault = false;
			}
		}

		/// <summary>
		/// Gets the 'GxObjectName' property.
		/// </summary>
		/// <remarks>
		/// Internal GeneXus object that will be called.
		/// </remarks>
		public string GxObjectName
		{
			// Goes through the GxObject getter, so it can trigger the lazy lookup.
			get { return GxObject != null ? GxObject.Name : null; }
		}


		/// <summary>
		/// Gets or sets the 'ExternalObject' property.
		/// </summary>
		/// <remarks>
		/// External object that will be called.
		/// </remarks>
		public KBObject ExternalObject
		{
			get
			{
				if (m_ExternalObject == null && m_ExternalObjectReference != null)
				{
					m_ExternalObject = m_ExternalObjectReference.GetKBObject(this.Instance.Model);
				}
				return m_ExternalObject;
			}
			set
			{
				m_ExternalObject = value;
				m_ExternalObjectReference = (value != null ? new KBObjectReference(value) : null);
				// Setting the object also refreshes the cached name, so ExternalObjectName never
				// has to consult the model afterwards.
				m_ExternalObjectName = (value != null ? value.Name : null);
				m_IsExternalObjectDefault = false;
			}
		}

		/// <summary>
		/// Gets the 'ExternalObjectName' property.
		/// </summary>
		/// <remarks>
		/// External object that will be called.
		/// </remarks>
		public string ExternalObjectName
		{
			get
			{
				if (m_ExternalObjectName == null && m_ExternalObjectReference != null)
				{
					// Resolves only the name from the reference, which avoids loading the external
					// object just to display it.
					m_ExternalObjectName = m_ExternalObjectReference.GetName(this.Instance.Model);
				}
				return m_ExternalObjectName;
			}
		}


		/// <summary>
		/// Gets or sets the 'Subroutine' property.
		/// </summary>
		/// <remarks>
		/// Called sub name.
		/// </remarks>
		public string Subroutine
		{
			get { return m_Subroutine; }
			set
			{
				m_Subroutine = value;
				m_IsSubroutineDefault = false;
			}
		}


		/// <summary>
		/// Gets or sets the 'Event' property.
		/// </summary>
		/// <remarks>
		/// Code to be added in this UC call.
		/// </remarks>
		public string Event
		{
			get { return m_Event; }
			set
			{
				m_Event = value;
				m_IsEventDefault = false;
			}
		}


		/// <summary>
		/// Gets or sets the 'Target' property.
		/// </summary>
		/// <remarks>
		/// Where the called object will be launched.
		/// </remarks>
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
		/// Gets or sets the 'PopupWidth' property.
		/// </summary>
		/// <remarks>
		/// Width of popup windows.
		/// </remarks>
		public string PopupWidth
		{
			get { return m_PopupWidth; }
			set
			{
				m_PopupWidth = value;
				m_IsPopupWidthDefault = false;
			}
		}


		/// <summary>
		/// Gets or sets the 'PopupHeight' property.
		/// </summary>
		/// <remarks>
		/// Height of popup windows.
		/// </remarks>
		public string PopupHeight
		{
			get { return m_PopupHeight; }
			set
			{
				m_PopupHeight = value;
				m_IsPopupHeightDefault = false;
			}
		}


		/// <summary>
		/// Gets or sets the 'Parameters element'.
		/// </summary>
		/// <remarks>
		/// Called UC parameters.
		/// </remarks>
		public ParametersElement Parameters
		{
			get { return m_Parameters; }
			set
			{
				m_Parameters = value;
				// Adopting the child sets its Parent to this call, so the child can reach Instance
				// through the chain.
				m_Parameters.Parent = this;
			}
		}

		/// <summary>
		/// Gets or sets the 'ConditionalCalls element'.
		/// </summary>
		public ConditionalCallsElement ConditionalCalls
		{
			get { return m_ConditionalCalls; }
			set
			{
				m_ConditionalCalls = value;
				m_ConditionalCalls.Parent = this;
			}
		}

		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
			
		}

		#endregion

		#region Modifiers

		/// <summary>
		/// Creates an empty documentation entry, appends it and returns it for the caller to fill.
		/// </summary>
		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement dc = new DocumentationContentElement();
			m_Documentation.Add(dc);
			return dc;
		}

		#endregion


		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}

		#region File Serialization

		/// <summary>
		/// Rebuilds this call from a node of type "Call": checks the type, resets to defaults,
		/// copies each attribute value with its default flag, then loads known children and ignores
		/// unknown child names.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "Call")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Call"));
			}

			// Reset happens after the type check, so a rejected node leaves the current state
			// untouched.
			Initialize();

			m_ElementName = element.Name;

			// Condition
			m_Condition = element.Attributes.GetPropertyValue<string>("condition");
			m_IsConditionDefault = element.Attributes.IsPropertyDefault("condition");
			// PreviousCode
			m_PreviousCode = element.Attributes.GetPropertyValue<string>("previousCode");
			m_IsPreviousCodeDefault = element.Attributes.IsPropertyDefault("previousCode");
			// CallType
			m_CallType = element.Attributes.GetPropertyValue<string>("callType");
			m_IsCallTypeDefault = element.Attributes.IsPropertyDefault("callType");
			// GxObject
			m_GxObjectReference = element.Attributes.GetPropertyValue<KBObjectReference>("gxObjectReference");
			m_IsGxObjectDefault = element.Attributes.IsPropertyDefault("gxObject");
			// ExternalObject
			m_ExternalObjectReference = element.Attributes.GetPropertyValue<KBObjectReference>("externalObjectReference");
			m_IsExternalObjectDefault = element.Attributes.IsPropertyDefault("externalObject");
			// Subroutine
			m_Subroutine = element.Attributes.GetPropertyValue<string>("subroutine");
			m_IsSubroutineDefault = element.Attributes.IsPropertyDefault("subroutine");
			// Event
			m_Event = element.Attributes.GetPropertyValue<string>("event");
			m_IsEventDefault = element.Attributes.IsPropertyDefault("event");
			// Target
			m_Target = element.Attributes.GetPropertyValue<string>("target");
			m_IsTargetDefault = element.Attributes.IsPropertyDefault("target");
			// PopupWidth
			m_PopupWidth = element.Attributes.GetPropertyValue<string>("popupWidth");
			m_IsPopupWidthDefault = element.Attributes.IsPropertyDefault("popupWidth");
			// PopupHeight
			m_PopupHeight = element.Attributes.GetPropertyValue<string>("popupHeight");
			m_IsPopupHeightDefault = element.Attributes.IsPropertyDefault("popupHeight");

			// A second "parameters" or "conditionalCalls" child replaces the first one, while
			// documentation entries accumulate.
			foreach (var child in element.Children)
			{
				switch (child.Name)
				{
					case "parameters":
					{
						var obj = new ParametersElement();
						obj.LoadFrom(child);
						this.Parameters = obj;
						break;
					}

					case "conditionalCalls":
					{
						var obj = new ConditionalCallsElement();
						obj.LoadFrom(child);
						this.ConditionalCalls = obj;
						break;
					}

					// Each child of the documentation node is loaded as one content entry, in node
					// order.
					case "documentation":
					{
						foreach (var child2 in child.Children)
						{
							var dc = new DocumentationContentElement();
							dc.LoadFrom(child2);
							Documentation.Add(dc);
						}
						break;
					}
				}
			}
		}

		/// <summary>
		/// Writes this call into a node of type "Call": clears the node, writes explicitly set
		/// attributes, then appends parameters, conditional calls and documentation children in
		/// that order.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "Call")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Call"));
			}

			// Clearing first means the node ends up holding only what this call writes.
			element.Initialize();

			// The serializing marker is set silently for the duration of the writes and reset
			// silently at the end.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			// Each value is written only when its flag says it was explicitly set and it is not
			// null; for example, a freshly constructed call writes none of these attributes, and
			// Target stays unwritten until it is assigned.
			SaveAttribute(element, "condition", m_Condition, m_IsConditionDefault);
			SaveAttribute(element, "previousCode", m_PreviousCode, m_IsPreviousCodeDefault);
			SaveAttribute(element, "callType", m_CallType, m_IsCallTypeDefault);
			SaveAttribute(element, "gxObjectReference", m_GxObjectReference, m_IsGxObjectDefault);
			SaveAttribute(element, "externalObjectReference", m_ExternalObjectReference, m_IsExternalObjectDefault);
			SaveAttribute(element, "subroutine", m_Subroutine, m_IsSubroutineDefault);
			SaveAttribute(element, "event", m_Event, m_IsEventDefault);
			SaveAttribute(element, "target", m_Target, m_IsTargetDefault);
			SaveAttribute(element, "popupWidth", m_PopupWidth, m_IsPopupWidthDefault);
			SaveAttribute(element, "popupHeight", m_PopupHeight, m_IsPopupHeightDefault);

			if (m_Parameters != null)
			{
				var p = element.Children.AddNewElement("parameters");
				m_Parameters.SaveTo(p);
			}
			if (m_ConditionalCalls != null)
			{
				var cc = element.Children.AddNewElement("conditionalCalls");
				m_ConditionalCalls.SaveTo(cc);
			}
			if (m_Documentation != null)
			{
				if (m_Documentation.Count > 0)
				{
					// The documentation node is created only when there is at least one entry; the
					// loop below runs only in that case, so the lookup by name always finds it.
					element.Children.AddNewElement("documentation");
				}
				foreach (var dc in Documentation)
				{
					var child = element.Children["documentation"].Children.AddNewElement("content");
					dc.SaveTo(child);
				}
			}

			// Read after the children are added, so it reflects the node as written.
			InternalPath = element.InternalPath;

			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Writes one attribute unless it is still default or null; default and null values leave
		/// the node attribute absent.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}

		#endregion

		/// <summary>
		/// Names for the Target values; Self is the default set by Initialize.
		/// </summary>
		public static class TargetValue
		{
			public const string Top = "Top";
			public const string Parent = "Parent";
			public const string Self = "Self";
			public const string New = "New";
		}

		#region ICloneable Members

		/// <summary>
		/// Copies settings through the public setters, so every copied setting is marked explicit
		/// on the clone, and deep-copies the child elements; Parent, ElementName and InternalPath
		/// are not copied.
		/// </summary>
		public CallElement Clone()
		{
			var c = new CallElement();

			c.Condition = this.Condition;
			c.PreviousCode = this.PreviousCode;
			c.CallType = this.CallType;
			// Reading GxObject and ExternalObject here may resolve them from the model first, so
			// the source must be attached to an instance.
			c.GxObject = this.GxObject;
			c.ExternalObject = this.ExternalObject;
			c.Subroutine = this.Subroutine;
			c.Event = this.Event;
			c.Target = this.Target;
			c.PopupWidth = this.PopupWidth;
			c.PopupHeight = this.PopupHeight;
			if (this.m_Parameters != null)
			{
				c.Parameters = this.m_Parameters.Clone();
			}
			if (this.m_ConditionalCalls != null)
			{
				c.ConditionalCalls = this.m_ConditionalCalls.Clone();
			}
			foreach (var dc in Documentation)
			{
				c.Documentation.Add(dc.Clone());
			}

			return c;
		}

		IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Clone()
		{
			return Clone();
		}

		#endregion

		#region Code generation related

		/// <summary>
		/// Consumes the path front to back: an empty path means this element; otherwise the first
		/// segment selects a child and the rest is handed to that child. The list passed in is
		/// shortened as it goes.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}
			string curChildItem;
			int curChildIndex;
			PXParameterRequestInstance.ParseChildPath(path[0], out curChildItem, out curChildIndex);
			// The segment is dropped before delegating, so each level sees only its remaining
			// path.
			path.RemoveAt(0);

			switch (curChildItem)
			{
				case "parameters":
					// A missing child yields null rather than an error; only an unknown child name
					// throws.
					if (Parameters != null)
					{
						return Parameters.GetElement(path);
					}
					break;

				case "conditionalCalls":
					if (ConditionalCalls != null)
					{
						return ConditionalCalls.GetElement(path);
					}
					break;

				case "documentation":
					// The documentation container itself when the path ends here, otherwise a
					// "content" entry chosen by index.
					if (path.Count == 0)
					{
						return Documentation;
					}
					else
					{
						string curChildItem2;
						int curChildIndex2;
						PXParameterRequestInstance.ParseChildPath(path[0], out curChildItem2, out curChildIndex2);
						if (curChildItem2 != "content")
						{
							throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", curChildItem + "/" + curChildItem2, GetType()));
						}
						path.RemoveAt(0);
						// An index outside the entries yields null; for example, index 3 with 2
						// entries falls through to the final null.
						if (Documentation != null && curChildIndex2 >= 0 && curChildIndex2 < Documentation.Count)
						{
							return Documentation[curChildIndex2].GetElement(path);
						}
					}
					break;

				default:
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", curChildItem, GetType()));
			}

			return null;
		}

		#endregion

		#region Overrides

		public override string ToString()
		{
			// Shows the called object's name, which can trigger its lazy lookup.
			return string.Format(System.Globalization.CultureInfo.CurrentCulture, "Call ({0})", this.GxObjectName);
		}

		#endregion
	}
}
