/*
 * ConfirmElement holds the settings of one confirm step in a pattern instance: name, question and
 * question type, popup width and height, references to a WebPanel and a Domain, a confirm line and
 * a next line, plus child parameters, responses, lines blocks and documentation. Each scalar
 * setting is paired with an "is default" flag that its setter clears. SaveTo writes an attribute
 * only when that flag is false and the value is non-null, so untouched settings stay out of the
 * saved element. LoadFrom rebuilds the object from a Confirm-typed PatternInstanceElement, Clone
 * copies it deeply, and GetElement walks a path of child names down the tree. Instance and KB
 * object lookups depend on the Parent chain that the collections set when children are added.
 */
using System;
using System.Collections.Generic;

using Artech.Udm.Framework;
using Artech.Common.Helpers.Structure;
using Artech.Common.Properties;
using Artech.Common.Collections;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns;
using Artech.Genexus.Common.Objects;
using Artech.Architecture.Common.Objects;

namespace SyriVia.Patterns.PXFlowController
{
	public class ConfirmElement : IPXFlowControllerInstanceElement
	{
		#region Constructores

		/// <summary>
		/// Initialize leaves every "is default" flag true, so a freshly built element saves no
		/// attributes until a setter runs.
		/// </summary>
		public ConfirmElement()
		{
			Initialize();
		}

		public ConfirmElement(string name)
		{
			Initialize();
			// Assigning through the property clears m_IsNameDefault, so this name is saved even
			// when it is an empty string.
			Name = name;
		}
		#endregion

		#region Miembros
		
		/// <summary>
		/// Holds "&lt;Unknown&gt;" until LoadFrom copies the source element's name; ElementName
		/// exposes it internally.
		/// </summary>
		protected string		m_ElementName;

		#region Name
		
		private string			m_Name;
		private bool			m_IsNameDefault;

		#endregion

		#region Gx Object
		
		/// <summary>
		/// The WebPanel is cached lazily: after LoadFrom only m_GxObjectReference is filled, and
		/// the object and its name are resolved from it on first read.
		/// </summary>
		private WebPanel		m_GxObject;
		private KBObjectReference	m_GxObjectReference;
		private string			m_GxObjectName;
		private bool			m_IsGxObjectDefault;
	
		#endregion
	
		#region Response Domain

		private Domain				m_ResponseDomain;
		private KBObjectReference	m_ResponseDomainReference;
		private bool				m_IsResponseDomainDefault;
		#endregion

		#region Popup Width
		
		private string			m_PopupWidth;
		private bool			m_IsPopupWidthDefault;
		
		#endregion

		#region Popup Height
		
		private string			m_PopupHeight;
		private bool			m_IsPopupHeightDefault;
		
		#endregion

		#region Question
		
		private string			m_Question;
		private bool			m_IsQuestionDefault;
		
		#endregion

		#region Question Type
		
		private string			m_QuestionType;
		private bool			m_IsQuestionTypeDefault;
		#endregion

		#region Confirm Line
		
		private int				m_ConfirmLine;
		private bool			m_IsConfirmLineDefault;
		
		#endregion

		#region Next Line
		
		private int				m_NextLine;
		private bool			m_IsNextLineDefault;
		#endregion

		#region Parameters
		
		private ParametersElement				m_Parameters;
		
		#endregion

		#region Responses
		
		private ConfirmResponsesElement			m_Responses;
		#endregion

		#region LinesBlock
		
		private BaseCollection<LinesBlockElement>		m_LinesBlocks;
		#endregion

		#region Documentation
		
		private DocumentationElement	m_Documentation;
		#endregion

		#endregion

		#region Metodos & Propiedades comunes

		/// <summary>
		/// Resets every field to its default; LoadFrom calls it first, so a reload discards earlier
		/// children instead of appending to them. Responses and Documentation always start non-null
		/// with this element as parent, while Parameters stays null until assigned.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";

			#region Name
			m_Name = "";
			m_IsNameDefault = true;
			#endregion

			#region Gx Object
			m_GxObject = null;
			m_GxObjectReference = null;
			m_GxObjectName = null;
			m_IsGxObjectDefault = true;
			#endregion

			#region Response Domain

			m_ResponseDomain = null;
			m_ResponseDomainReference = null;
			m_IsResponseDomainDefault = true;
			#endregion

			#region Popup Width
			m_PopupWidth = "";
			m_IsPopupWidthDefault = true;
			#endregion

			#region Popup Height
			m_PopupHeight = "";
			m_IsPopupHeightDefault = true;
			#endregion

			#region Question
			m_Question = "";
			m_IsQuestionDefault = true;
			#endregion

			#region Question Type
			m_QuestionType = QuestionTypeValue.Constant;
			m_IsQuestionTypeDefault = true;
			#endregion

			#region Confirm Line
			m_ConfirmLine = 0;
			m_IsConfirmLineDefault = true;
			#endregion

			#region Next Line
			m_NextLine = 0;
			m_IsNextLineDefault = true;
			#endregion

			#region Parameters
			m_Parameters = null;
			#endregion

			#region Responses
			m_Responses = new ConfirmResponsesElement { Parent = this };
			#endregion

			#region LinesBlock
			m_LinesBlocks = new BaseCollection<LinesBlockElement>();
			// The handler parents every lines block added to the collection, whether it comes
			// through AddLinesBlock, LoadFrom, Clone or a caller adding to LinesBlocks directly.
			m_LinesBlocks.ItemAdded += new EventHandler<CollectionItemEventArgs<LinesBlockElement>>(LinesBlocks_ItemAdded);
			#endregion

			#region Documentation
			m_Documentation = new DocumentationElement
			                  {
			                  	Parent = this,
			                  	ElementName = "documentation"
			                  };
			#endregion
		}

		/// <summary>
		/// Delegates to the owning LinesBlockElement, so Parent must be set before Instance is
		/// read; the lazy GxObject and ResponseDomain lookups depend on this.
		/// </summary>
		public PXFlowControllerInstance Instance
		{
			get
			{
				return Parent.Instance;
			}
		}

		private LinesBlockElement m_Parent;
		public LinesBlockElement Parent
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
		/// Explicit interface member that returns the typed Parent for code working against
		/// IPXFlowControllerInstanceElement.
		/// </summary>
		IPXFlowControllerInstanceElement IPXFlowControllerInstanceElement.Parent
		{
			get
			{
				return this.Parent;
			}
		}

		internal string ElementName
		{
			get
			{
				return m_ElementName;
			}
		}


		#region Name
		/// <summary>
		/// Caption: Nombre
		/// Description: Nombre del Confirm
		/// </summary>
		public string Name
		{
			get
			{
				return m_Name;
			}

			set
			{
				m_Name = value;
				m_IsNameDefault = false;
			}
		}
		#endregion

		#region Gx Object
		/// <summary>
		/// Caption: Web Panel
		/// Description: Objeto a invocar
		/// </summary>
		public WebPanel GxObject
		{
			get
			{
				// Resolves the reference against Instance.Model only when no object is cached yet,
				// then keeps the result for later reads.
				if (m_GxObject == null && m_GxObjectReference != null)
				{
					m_GxObject = (WebPanel) m_GxObjectReference.GetKBObject(Instance.Model);
				}

				return m_GxObject;
			}

			set
			{
				// Keeps object, reference and cached name in step; assigning null clears all three
				// so a later save writes no reference.
				m_GxObject = value;
				if (m_GxObject != null)
					m_GxObjectReference = new KBObjectReference(m_GxObject);
				else
					m_GxObjectReference = null;

				m_GxObjectName = (m_GxObject == null ? null : m_GxObject.Name);
				m_IsGxObjectDefault = false;
			}
		}


		public string GxObjectName
		{
			get
			{
				// Reads the name straight from the reference, without loading the WebPanel, and
				// caches it.
				if (m_GxObjectName == null && m_GxObjectReference != null)
				{
					m_GxObjectName = m_GxObjectReference.GetName(Instance.Model);
				}
				return m_GxObjectName;
			}
		}
		#endregion
	
		#region Response Domain

		public Domain ResponseDomain
		{
			get
			{
				if (m_ResponseDomain == null && m_ResponseDomainReference != null)
				{
					m_ResponseDomain = (Domain)m_ResponseDomainReference.GetKBObject(Instance.Model);
				}

				return m_ResponseDomain;
			}
			set
			{
				m_ResponseDomain = value;
				if (m_ResponseDomain != null)
					m_ResponseDomainReference = new KBObjectReference(m_ResponseDomain);
				else
					m_ResponseDomainReference = null;

				m_IsResponseDomainDefault = false;
			}
		}

		public string ResponseDomainName
		{
			get
			{
				// Reads through the ResponseDomain getter, so this may load the domain from the
				// model as a side effect.
				if (ResponseDomain == null)
					return null;

				return ResponseDomain.Name;
			}
		}
		#endregion
	
		#region Popup Width
		/// <summary>
		/// Caption: Ventana Ancho
		/// Description: Define dimensiones de ventana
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
		#endregion

		#region Popup Height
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
		#endregion

		#region Question
		public string Question
		{
			get
			{
				return m_Question;
			}

			set
			{
				m_Question = value;
				m_IsQuestionDefault = false;
			}
		}
		#endregion

		#region Question Type
		/// <summary>
		/// Defaults to QuestionTypeValue.Constant; the setter accepts any string, not only the two
		/// constants below.
		/// </summary>
		public string QuestionType
		{
			get
			{
				return m_QuestionType;
			}

			set
			{
				m_QuestionType = value;
				m_IsQuestionTypeDefault = false;
			}
		}

		/// <summary>
		/// The two string values used for QuestionType; they are also what is saved as the
		/// questionType attribute.
		/// </summary>
		public static class QuestionTypeValue
		{
			public const string Constant = "Constant";
			public const string Variable = "Variable";
		}
		#endregion

		#region Confirm Line
		public int ConfirmLine
		{
			get
			{
				return m_ConfirmLine;
			}

			set
			{
				m_ConfirmLine = value;
				m_IsConfirmLineDefault = false;
			}
		}
		#endregion

		#region Next Line
		public int NextLine
		{
			get
			{
				return m_NextLine;
			}

			set
			{
				m_NextLine = value;
				m_IsNextLineDefault = false;
			}
		}
		#endregion

		#region Parameters
		/// <summary>
		/// Caption: Parametros
		/// Description: Parámetros del Confirm
		/// </summary>
		public ParametersElement Parameters
		{
			get
			{
				return m_Parameters;
			}

			// Assigning reparents the new ParametersElement to this confirm.
			set
			{
				m_Parameters = value;
				m_Parameters.Parent = this;
			}
		}
		#endregion

		#region Responses
		/// <summary>
		/// Caption: Respuestas
		/// Description: Respuestas de la Pregunta
		/// </summary>
		public ConfirmResponsesElement Responses
		{
			get
			{
				return m_Responses;
			}

			set
			{
				// Rejecting null keeps m_Responses non-null at all times, which Clone and
				// GetElement rely on.
				if (value == null)
					throw new ArgumentNullException("value");

				m_Responses = value;
				m_Responses.Parent = this;
			}
		}
		#endregion

		#region LinesBlock
		/// <summary>
		/// Caption: Secuencia de acciones al confirmar
		/// Description: Define la secuencia de acciones que se ejecutarán al confirmar la pregunta
		/// </summary>
		public IBaseCollection<LinesBlockElement> LinesBlocks
		{
			// Adds made through this collection still raise ItemAdded, so the added block's Parent
			// is set.
			get
			{
				return m_LinesBlocks;
			}
		}
		#endregion

		#region Documentation
		public DocumentationElement Documentation
		{
			get
			{
				return m_Documentation;
			}
		}
		#endregion

		/// <summary>
		/// The Parent of the new block is set by LinesBlocks_ItemAdded when Add runs, not here.
		/// </summary>
		public LinesBlockElement AddLinesBlock()
		{
			LinesBlockElement result = new LinesBlockElement();
			m_LinesBlocks.Add(result);
			return result;
		}

		private void LinesBlocks_ItemAdded(object sender, CollectionItemEventArgs<LinesBlockElement> e)
		{
			e.Data.Parent = this;
		}

		/// <summary>
		/// Returns the new content so the caller can fill it in after it has been added.
		/// </summary>
		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement result = new DocumentationContentElement();
			m_Documentation.Add(result);
			return result;
		}

		private String m_InternalPath;

		/// <summary>
		/// Set from the pattern element during LoadFrom and after SaveTo.
		/// </summary>
		public String InternalPath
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

		#region Save & Load

		/// <summary>
		/// Reads a Confirm-typed element: attributes first, then the children by name. Any other
		/// element type raises PatternInstanceException.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;

			if (element == null)
				throw new ArgumentNullException("element");

			if (element.Type != InstanceElements.Confirm)
				throw new PatternInstanceException(
					string.Format("Objects of class '{0}' can only be loaded " +
					              "from elements of type '{1}'", GetType().FullName, InstanceElements.Confirm)
					);

			// Clears the existing state before loading, so the values and flags below are all
			// taken from the element.
			Initialize();

			m_ElementName = element.Name;

			#region Name
			m_Name = element.Attributes.GetPropertyValue<string>("name");
			m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
			#endregion

			#region Gx Object
			// Only the reference is loaded; GxObject and GxObjectName resolve it on first access.
			m_GxObjectReference = element.Attributes.GetPropertyValue<KBObjectReference>("gxObjectReference");
			m_IsGxObjectDefault = element.Attributes.IsPropertyDefault("gxObject");
			#endregion

			#region Response Domain

			m_ResponseDomainReference = element.Attributes.GetPropertyValue<KBObjectReference>("responseDomainReference");
			m_IsResponseDomainDefault = element.Attributes.IsPropertyDefault("responseDomain");

			#endregion

			#region Popup Width
			m_PopupWidth = element.Attributes.GetPropertyValue<string>("popupWidth");
			m_IsPopupWidthDefault = element.Attributes.IsPropertyDefault("popupWidth");
			#endregion

			#region Popup Height
			m_PopupHeight = element.Attributes.GetPropertyValue<string>("popupHeight");
			m_IsPopupHeightDefault = element.Attributes.IsPropertyDefault("popupHeight");
			#endregion

			#region Question
			m_Question = element.Attributes.GetPropertyValue<string>("question");
			m_IsQuestionDefault = element.Attributes.IsPropertyDefault("question");
			#endregion

			#region QuestionType
			m_QuestionType = element.Attributes.GetPropertyValue<string>("questionType");
			m_IsQuestionTypeDefault = element.Attributes.IsPropertyDefault("questionType");
			#endregion

			#region Confirm Line
			m_ConfirmLine = element.Attributes.GetPropertyValue<int>("confirmLine");
			m_IsConfirmLineDefault = element.Attributes.IsPropertyDefault("confirmLine");
			#endregion

			#region Next Line
			m_NextLine = element.Attributes.GetPropertyValue<int>("nextLine");
			m_IsNextLineDefault = element.Attributes.IsPropertyDefault("nextLine");
			#endregion

			// Children are dispatched by name and unknown names are ignored. Repeated linesBlock
			// children are appended in document order, while a second parameters or responses
			// child replaces the first.
			foreach (PatternInstanceElement instanceElement in element.Children)
			{
				switch (instanceElement.Name)
				{
					case "parameters":
						ParametersElement tmpParameters = new ParametersElement();
						tmpParameters.LoadFrom(instanceElement);
						// Assigning through the property rather than the field sets the loaded
						// element's Parent.
						Parameters = tmpParameters;
						break;
					#region Responses
					case "responses":
						ConfirmResponsesElement tmpResponses = new ConfirmResponsesElement();
						tmpResponses.LoadFrom(instanceElement);
						Responses = tmpResponses;
						break;
					#endregion
					#region LinesBlock
					case "linesBlock":
						LinesBlockElement tmpLinesBlock = new LinesBlockElement();
						tmpLinesBlock.LoadFrom(instanceElement);
						m_LinesBlocks.Add(tmpLinesBlock);
						break;
					#endregion
					#region Documentation
					case "documentation":
						// Each child of the documentation node becomes one
						// DocumentationContentElement, appended in order.
						foreach (PatternInstanceElement children in instanceElement.Children)
						{
							DocumentationContentElement tmp = new DocumentationContentElement();
							tmp.LoadFrom(children);
							Documentation.Add(tmp);
						}
						break;
					#endregion
				}
			}
		}

		/// <summary>
		/// Writes this confirm into a Confirm-typed element after clearing it, so the result holds
		/// only what is written below.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");

			if (element.Type != InstanceElements.Confirm)
				throw new PatternInstanceException(
					string.Format("Objects of class '{0}' can only be saved " +
					              "to elements of type '{1}'", GetType().FullName, InstanceElements.Confirm)
					);

			element.Initialize();
			// The serializing flag is set silently for the duration of the write and reset
			// silently at the end.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			#region Name
			// Example: after Name = "" the flag is false and "" is not null, so "name" is written;
			// a name never set keeps the flag true and is skipped.
			SaveAttribute(element, "name", m_Name, m_IsNameDefault);
			#endregion

			#region Gx Object
			// Only the reference is persisted; the cached WebPanel and its name are rebuilt from
			// it after a load.
			SaveAttribute(element, "gxObjectReference", m_GxObjectReference, m_IsGxObjectDefault);
			#endregion

			#region Response Domain
			SaveAttribute(element, "responseDomainReference", m_ResponseDomainReference, m_IsResponseDomainDefault);
			#endregion

			#region Popup Width
			SaveAttribute(element, "popupWidth", m_PopupWidth, m_IsPopupWidthDefault);
			#endregion

			#region Popup Height
			SaveAttribute(element, "popupHeight", m_PopupHeight, m_IsPopupHeightDefault);
			#endregion

			#region Question
			SaveAttribute(element, "question", m_Question, m_IsQuestionDefault);
			#endregion

			#region Question Type
			SaveAttribute(element, "questionType", m_QuestionType, m_IsQuestionTypeDefault);
			#endregion

			#region Confirm Line
			SaveAttribute(element, "confirmLine", m_ConfirmLine, m_IsConfirmLineDefault);
			#endregion

			#region Next Line
			SaveAttribute(element, "nextLine", m_NextLine, m_IsNextLineDefault);
			#endregion

			#region Parameters
			if (m_Parameters != null)
			{
				// A parameters child is created only when Parameters has been assigned.
				PatternInstanceElement tmpParameters = element.Children.AddNewElement("parameters");
				m_Parameters.SaveTo(tmpParameters);
			}
			#endregion

			#region Responses
			if (m_Responses != null)
			{
				// The responses are written into the child fetched by name rather than into one
				// added here.
				PatternInstanceElement tmpResponse = element.Children["responses"];
				m_Responses.SaveTo(tmpResponse);
			}
			#endregion

			#region LinesBlock
			if (m_LinesBlocks != null)
			{
				// One linesBlock child per block, in collection order, so after a reload the
				// indexes that GetElement uses match.
				foreach (LinesBlockElement linesBlock in m_LinesBlocks)
				{
					PatternInstanceElement tmpLinesBlock = element.Children.AddNewElement("linesBlock");
					linesBlock.SaveTo(tmpLinesBlock);
				}
			}
			#endregion

			#region Documentation
			if (m_Documentation != null)
			{
				// The documentation container is created only when there is content; with zero
				// items the loop below does not run, so it is never looked up.
				if (m_Documentation.Count > 0)
					element.Children.AddNewElement("documentation");

				foreach (DocumentationContentElement docContentElement in Documentation)
				{
					PatternInstanceElement tmpDocContent = element.Children["documentation"].Children.AddNewElement("content");
					docContentElement.SaveTo(tmpDocContent);
				}
			}
			#endregion

			// Taken after writing, so the path reflects the saved element.
			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Writes the value only when it was explicitly set and is non-null; otherwise the
		/// attribute is left unset.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
				element.Attributes[attName] = attValue;
		}
		#endregion

		#region Clone

		/// <summary>
		/// Builds the copy through the public setters, so every flag on the clone is false, even
		/// for values that were still defaults in this element, and a later SaveTo of the clone
		/// writes every non-null value. Reading GxObject and ResponseDomain here may resolve
		/// references, which needs Instance. The clone has no Parent and no InternalPath.
		/// </summary>
		public ConfirmElement Clone()
		{
			ConfirmElement clone = new ConfirmElement();

			#region Name
			clone.Name = Name;
			#endregion

			#region Gx Object
			clone.GxObject = GxObject;
			#endregion

			#region Response Domain

			clone.ResponseDomain = ResponseDomain;

			#endregion

			#region Popup Width
			clone.PopupWidth = PopupWidth;
			#endregion

			#region Popup Height
			clone.PopupHeight = PopupHeight;
			#endregion

			#region Question
			clone.Question = Question;
			#endregion

			#region Question Type
			clone.QuestionType = QuestionType;
			#endregion

			#region Confirm Line
			clone.ConfirmLine = ConfirmLine;
			#endregion

			#region Next Line
			clone.NextLine = NextLine;
			#endregion

			#region Parameters
			if (Parameters != null)
				clone.Parameters = Parameters.Clone();
			#endregion

			#region Responses
			// Responses is never null, so it is cloned without a check, and the setter reparents
			// the copy to the clone.
			clone.Responses = Responses.Clone();
			#endregion

			#region LinesBlock
			foreach (LinesBlockElement linesBlock in LinesBlocks)
				clone.LinesBlocks.Add(linesBlock.Clone());
			#endregion

			#region Documentation
			foreach (DocumentationContentElement docContentElement in Documentation)
				clone.Documentation.Add(docContentElement.Clone());
			#endregion

			return clone;
		}

		IPXFlowControllerInstanceElement IPXFlowControllerInstanceElement.Clone()
		{
			return this.Clone();
		}
		#endregion

		#region GetElement
		/// <summary>
		/// Resolves a path one segment at a time and removes the head from the list passed in, so
		/// callers see the list shortened. An empty path returns this element. Example: a head that
		/// ParseChildPath splits into "linesBlock" and 1 is removed, and the rest goes to
		/// LinesBlocks[1].GetElement.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
				return this;

			string elementName;
			int elementIndex;
			PXFlowControllerInstance.ParseChildPath(path[0], out elementName, out elementIndex);
			path.RemoveAt(0);

			switch (elementName)
			{
				case "parameters":
					if (this.Parameters != null)
						return this.Parameters.GetElement(path);
					return null;
				#region Responses
				case "responses":
					if (this.Responses != null)
						return this.Responses.GetElement(path);
					return null;
				#endregion
				#region LinesBlock
				case "linesBlock":
					// An index out of range returns null instead of throwing.
					if (this.LinesBlocks != null && elementIndex >= 0 && elementIndex < this.LinesBlocks.Count)
						return this.LinesBlocks[elementIndex].GetElement(path);
					return null;
				#endregion
				#region Documentation
				case "documentation":
					// With nothing left after "documentation" the whole element is returned;
					// otherwise the next segment must be named "content" and its index selects one
					// item.
					if (path.Count == 0)
						return this.Documentation;

					string contentName;
					int contentIndex;
					PXFlowControllerInstance.ParseChildPath(path[0], out contentName, out contentIndex);
					if (contentName != "content")
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.",
						                                                 elementName + "/" + contentName, GetType()));

					path.RemoveAt(0);
					if (this.Documentation != null && contentIndex >= 0 && contentIndex < this.Documentation.Count)
						return this.Documentation[contentIndex].GetElement(path);
					return null;
				#endregion
			}

			// Reached only for names not handled above.
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName,
			                                                 GetType()));
		}
		#endregion

		/// <summary>
		/// The text depends on the current culture and is used for display.
		/// </summary>
		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.CurrentCulture, "Confirm {0} ({1}). Next Line {2}",
			                     Name, Question, NextLine);
		}
		#endregion
	}
}
