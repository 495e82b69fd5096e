using System;
using System.Globalization;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Services;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;


namespace SyriVia.Patterns.PXWorkWith
{
	/// <summary>
	/// 	Class that represents an instance of a control element within the Prompt control group.
	/// </summary>
	public class PromptConditionalCallElement : IPXWorkWithInstanceElement
	{
		/// <summary>
		/// The called web panel is held three ways: the loaded object, a reference to it and its
		/// name. The setter keeps all three in step. LoadFrom restores only the reference, and the
		/// other two are resolved from it on first read.
		/// </summary>
		protected string m_ElementName;
		private string m_Condition;
		private bool m_IsConditionDefault;
		private WebPanel m_GxObject;
		private KBObjectReference m_GxObjectReference;
		private string m_GxObjectName;
		private bool m_IsGxObjectDefault;
		private ParametersElement m_Parameters;
		private DocumentationElement m_Documentation;
		private PromptConditionalCallsElement m_Parent;
		private string m_InternalPath;


		public PromptConditionalCallElement()
		{
			Initialize();
		}


		/// <summary>
		/// Initialize runs first so the panel assigned through GxObject is not cleared again.
		/// </summary>
		public PromptConditionalCallElement(WebPanel gxObject)
		{
			Initialize();
			GxObject = gxObject;
		}


		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_Condition = "";
			m_IsConditionDefault = true;
			m_GxObject = null;
			m_GxObjectReference = null;
			m_GxObjectName = null;
			m_IsGxObjectDefault = true;
			m_Parameters = null;
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}


		/// <summary>
		/// 	Gets the WorkWithDevices instance in which the control is included.
		/// </summary>
		public PXWorkWithInstance Instance
		{
			get
			{
				return Parent.Instance;
			}
		}


		/// <summary>
		/// 	Gets the parent element in the WorkWithDevices instance.
		/// </summary>
		public PromptConditionalCallsElement Parent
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


		/// <summary>
		/// 	Gets the parent element in the WorkWithDevices instance.
		/// </summary>
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
		{
			get
			{
				return Parent;
			}
		}


		/// <summary>
		/// 	Gets the name of the WorkWithDevices instance element.
		/// </summary>
		internal string ElementName
		{
			get
			{
				return m_ElementName;
			}
		}


		/// <summary>
		/// 	Gets or sets the condition under which the call is made.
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


		/// <summary>
		/// 	Gets or sets the Web panel called in the current control.
		/// </summary>
		public WebPanel GxObject
		{
			get
			{
				// Resolving needs Instance.Model, reached through Parent, so the panel can be
				// resolved only once the element has a parent. The result is cached.
				if (m_GxObject == null && m_GxObjectReference != null)
					m_GxObject = (WebPanel)m_GxObjectReference.GetKBObject(Instance.Model);
				return m_GxObject;
			}
			set
			{
				m_GxObject = value;
				// Assigning null clears the reference and name too. Any assignment marks the panel
				// as explicit, so SaveTo writes the reference.
				m_GxObjectReference = ((KBObject)value != null) ? new KBObjectReference((KBObject)value) : null;
				m_GxObjectName = ((KBObject)value != null) ? (value).Name : null;
				m_IsGxObjectDefault = false;
			}
		}


		/// <summary>
		/// 	Gets the name of the Web panel called in the current control.
		/// </summary>
		public string GxObjectName
		{
			get
			{
				// Reads the name from the reference without loading the panel, and needs a parent
				// for the same reason as GxObject.
				if (m_GxObjectName == null && m_GxObjectReference != null)
					m_GxObjectName = m_GxObjectReference.GetName(Instance.Model);
				return m_GxObjectName;
			}
		}


		/// <summary>
		/// 	Gets or sets the parameters passed to the control. It contains either 
		/// 	a list of variables or attributes, or a query.
		/// </summary>
		public ParametersElement Parameters
		{
			get
			{
				return m_Parameters;
			}
			set
			{
				m_Parameters = value;
				m_Parameters.Parent = this;
			}
		}


		/// <summary>
		/// 	Gets the 'documentation' sub-element containing the documentation
		/// 	of the current element.
		/// </summary>
		public DocumentationElement Documentation
		{
			get
			{
				return m_Documentation;
			}
		}


		/// <summary>
		/// 	Adds a new documentation content to the current element.
		/// </summary>
		/// <returns>The new documentation content.</returns>
		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement docContentElem = new DocumentationContentElement();
			m_Documentation.Add(docContentElem);
			return docContentElem;
		}


		/// <summary>
		/// 	Gets the internal path of the root pattern instance element
		/// 	corresponding to the current WorkWithDevices instance element.
		/// </summary>
		/// <value>The internal path of the element corresponding to the current WorkWidhDevices instance element.</value>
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


		/// <summary>
		/// Loads from an element of type "PromptConditionalCall". Parameters stays null when no
		/// "parameters" child exists, and other child names are ignored.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "PromptConditionalCall")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "PromptConditionalCall"));
			// Runs after the type checks, so a rejected element leaves the current content
			// untouched.
			Initialize();
			m_ElementName = element.Name;
			m_Condition = element.Attributes.GetPropertyValue<string>("condition");
			m_IsConditionDefault = element.Attributes.IsPropertyDefault("condition");
			m_GxObjectReference = element.Attributes.GetPropertyValue<KBObjectReference>("gxObjectReference");
			m_IsGxObjectDefault = element.Attributes.IsPropertyDefault("gxObjectReference");
			foreach (PatternInstanceElement childElement in element.Children)
			{
				switch (childElement.Name)
				{
					case "parameters" :
					{
						ParametersElement parametersElement = new ParametersElement();
						parametersElement.LoadFrom(childElement);
						Parameters = parametersElement;
						break;
					}
					case "documentation" :
					{
						foreach (PatternInstanceElement contentElement in childElement.Children)
						{
							DocumentationContentElement c = new DocumentationContentElement();
							c.LoadFrom(contentElement);
							Documentation.Add(c);
						}
						break;
					}
				}
			}
		}


		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "PromptConditionalCall")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "PromptConditionalCall"));
			// Clearing first means repeated saves do not duplicate the parameters or documentation
			// nodes.
			element.Initialize();
			//	Mark the information that we are serializing
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			SaveAttribute(element, "condition", m_Condition, m_IsConditionDefault);
			// The reference is written rather than the panel object, and LoadFrom reads it back
			// from the same key.
			SaveAttribute(element, "gxObjectReference", m_GxObjectReference, m_IsGxObjectDefault);
			if (m_Parameters != null)
			{
				PatternInstanceElement parametersElement = element.Children.AddNewElement("parameters");
				m_Parameters.SaveTo(parametersElement);
			}
			if (m_Documentation != null)
			{
				// Created only when there is content, so the lookup inside the loop always finds
				// it.
				if (m_Documentation.Count > 0)
					element.Children.AddNewElement("documentation");
				foreach (DocumentationContentElement docContent in Documentation)
				{
					PatternInstanceElement docContentElement = element.Children["documentation"].Children.AddNewElement("content");
					docContent.SaveTo(docContentElement);
				}
			}
			InternalPath = element.InternalPath;
			//	Unmark the information that we are serializing
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}


		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}


		public PromptConditionalCallElement Clone()
		{
			// The panel is shared, not copied: the copy gets a new reference to the same object.
			// Reading GxObject here may resolve it through Instance, so the source needs a parent
			// when it holds only a reference.
			PromptConditionalCallElement copiedElement = new PromptConditionalCallElement();
			copiedElement.Condition = Condition;
			copiedElement.GxObject = GxObject;
			if (Parameters != null)
				copiedElement.Parameters = Parameters.Clone();
			foreach (DocumentationContentElement doc in Documentation)
			{
				copiedElement.Documentation.Add(doc.Clone());
			}
			return copiedElement;
		}


		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			return Clone();
		}


		/// <summary>
		/// 	Returns the name of the object (used by the PatternElement control).
		/// </summary>
		/// <returns>The name of the object.</returns>
		public override string ToString()
		{
			// Shows the panel name. When only a reference is held, the name is looked up through
			// Instance and therefore through Parent.
			return string.Format(CultureInfo.CurrentCulture, "Call ({0})", GxObjectName);
		}


		/// <summary>
		/// Same path rules as the form: the list is consumed, an empty list returns this element, a
		/// missing Parameters or an out-of-range content index yields null, and an unknown name
		/// throws.
		/// </summary>
		internal object GetElement(System.Collections.Generic.List<string> path)
		{
			if (path.Count == 0)
				return this;
			//	Read the first element, then remove it because we have already processed it.
			string element, elementName;
			int elementIndex;
			PXWorkWithInstance.ParseChildPath(path[0], out element, out elementIndex);
			path.RemoveAt(0);
			switch (element)
			{
				case "parameters" :
				{
					if (Parameters != null)
						return Parameters.GetElement(path);
					else
						return null;
				}
				case "documentation" :
				{
					if (path.Count == 0)
						return Documentation;
					PXWorkWithInstance.ParseChildPath(path[0], out elementName, out elementIndex);
					if (elementName != "content")
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", element + "/" + elementName, GetType()));
					path.RemoveAt(0);
					if (Documentation != null && elementIndex >= 0 && elementIndex < Documentation.Count)
						return Documentation[elementIndex].GetElement(path);
					else
						return null;
				}
				default :
				{
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", element, GetType()));
				}
			}
		}
	}
}
