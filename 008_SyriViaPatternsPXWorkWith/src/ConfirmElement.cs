using System;
using System.Collections.Generic;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns;
using Artech.Architecture.Common.Descriptors;

namespace SyriVia.Patterns.PXWorkWith
{
	/// <summary>
	/// Settings of one confirmation step. Each scalar setting has an "is default" flag. SaveTo
	/// writes a setting only when its flag is cleared and its value is not null, so an untouched
	/// setting stays with the pattern's default.
	/// </summary>
	public class ConfirmElement : IPXWorkWithInstanceElement
	{
		string m_Name = "";
		bool m_IsNameDefault = true;
		WebPanel m_GxObject = null;
		KBObjectReference m_GxObjectReference = null;
		bool m_IsGxObjectDefault = true;
		Domain m_ResponseDomain = null;
		KBObjectReference m_ResponseDomainReference = null;
		bool m_IsResponseDomainDefault = true;
		string m_PopupWidth = "";
		bool m_IsPopupWidthDefault = true;
		string m_PopupHeight = "";
		bool m_IsPopupHeightDefault = true;
		string m_Question = "";
		bool m_IsQuestionDefault = true;
		string m_QuestionType = QuestionTypeValue.Constant;
		bool m_IsQuestionTypeDefault = true;
		/// <summary>
		/// Allowed values for QuestionType. The setter does not check them, so any string is kept
		/// and saved as given.
		/// </summary>
		public static class QuestionTypeValue
		{
			public const string Constant = "Constant"; 
		}
		ParametersElement m_Parameters = null;
		ConfirmResponsesElement m_Responses;
		DocumentationElement m_Documentation;
		IPXWorkWithInstanceElement m_Parent = null;
		string m_InternalPath;

		public ConfirmElement()
		{
			Initialize();
		}

		public ConfirmElement(string name)
		{
			Initialize();
			Name = name;
		}
		
		/// <summary>
		/// Resets every field to its default. Afterwards Responses and Documentation always exist
		/// and are parented to this element. Parameters stays null until a "parameters" child is
		/// loaded or assigned. m_InternalPath is not reset.
		/// </summary>
		public void Initialize()
		{
			m_Name = "";			m_IsNameDefault = true;			m_GxObject = null;			m_GxObjectReference = null;			m_IsGxObjectDefault = true;			m_ResponseDomain = null;			m_ResponseDomainReference = null;			m_IsResponseDomainDefault = true;			m_PopupWidth = "";			m_IsPopupWidthDefault = true;			m_PopupHeight = "";			m_IsPopupHeightDefault = true;			m_Question = "";			m_IsQuestionDefault = true;			m_QuestionType = QuestionTypeValue.Constant;			m_IsQuestionTypeDefault = true;			m_Parameters = null;			m_Responses = new ConfirmResponsesElement();
			m_Responses.Parent = this;			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";		}

		/// <summary>
		/// Walks up through Parent, so Parent must be set. With no parent the call throws
		/// NullReferenceException.
		/// </summary>
		public PXWorkWithInstance Instance
		{
			get
			{
				return Parent.Instance;
			}
		}

		public IPXWorkWithInstanceElement Parent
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

		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
		{
			get
			{
				return Parent;
			}
		}

		public string Name
		{
			get
			{
				return m_Name;
			}
			// Any assignment clears the default flag, even one that repeats the default value. The
			// value is then saved explicitly. The other setters behave the same way.
			set
			{
				m_Name = value;
				m_IsNameDefault = false;
			}
		}

		public WebPanel GxObject
		{
			get
			{
				// LoadFrom fills only the reference. The panel is resolved from the model on first
				// read and cached. This needs Instance, so it fails on a detached element that
				// holds only a reference.
				if (m_GxObject == null && m_GxObjectReference != null)
				{
					m_GxObject = (WebPanel) m_GxObjectReference.GetKBObject(Instance.Model);
				}
				return m_GxObject;;
			}
			set
			{
				// Keeps the object, the reference and the cached name in step. Assigning null
				// clears all three but still clears the default flag.
				m_GxObject = value;
				m_GxObjectReference = (value != null)? new KBObjectReference(value):null;
				m_IsGxObjectDefault = false;
			}
		}

		public Domain ResponseDomain
		{
			get
			{
				if (m_ResponseDomain == null && m_ResponseDomainReference != null)
				{
					m_ResponseDomain = (Domain) m_ResponseDomainReference.GetKBObject(Instance.Model);
				}
				return m_ResponseDomain;;
			}
			set
			{
				m_ResponseDomain = value;
				m_ResponseDomainReference = (value != null)? new KBObjectReference(value):null;
				m_IsResponseDomainDefault = false;
			}
		}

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

		public ConfirmResponsesElement Responses
		{
			get
			{
				return m_Responses;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_Responses = value;
				m_Responses.Parent = this;
			}
		}

		public DocumentationElement Documentation
		{
			get
			{
				return m_Documentation;
			}
		}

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

		internal void LoadFrom(PatternInstanceElement element)
		{
			// Set before Initialize, which leaves m_InternalPath untouched, so the path survives
			// the reset.
			this.InternalPath = element.InternalPath;
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			else if (element.Type != "Confirm")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "Confirm"));
			}

			// Clears earlier state, so loading replaces rather than merges. Responses and
			// Documentation restart empty.
			Initialize();

			// Load Attributes
			m_Name = element.Attributes.GetPropertyValue<string>("name");
			m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
			m_GxObjectReference = element.Attributes.GetPropertyValue<KBObjectReference>("gxObjectReference");
			m_IsGxObjectDefault = element.Attributes.IsPropertyDefault("gxObject");
			m_ResponseDomainReference = element.Attributes.GetPropertyValue<KBObjectReference>("responseDomainReference");
			m_IsResponseDomainDefault = element.Attributes.IsPropertyDefault("responseDomain");
			m_PopupWidth = element.Attributes.GetPropertyValue<string>("popupWidth");
			m_IsPopupWidthDefault = element.Attributes.IsPropertyDefault("popupWidth");
			m_PopupHeight = element.Attributes.GetPropertyValue<string>("popupHeight");
			m_IsPopupHeightDefault = element.Attributes.IsPropertyDefault("popupHeight");
			m_Question = element.Attributes.GetPropertyValue<string>("question");
			m_IsQuestionDefault = element.Attributes.IsPropertyDefault("question");
			m_QuestionType = element.Attributes.GetPropertyValue<string>("questionType");
			m_IsQuestionTypeDefault = element.Attributes.IsPropertyDefault("questionType");

			// Load children
			foreach (PatternInstanceElement child in element.Children)
			{
				// Child names other than these three are skipped. Without a "responses" child, the
				// empty collection from Initialize is kept.
				switch (child.Name)
				{
					case "parameters":
					{
						ParametersElement newChild = new ParametersElement();
						newChild.LoadFrom(child);
						Parameters = newChild;
					}
					break;
					case "responses":
					{
						ConfirmResponsesElement newChild = new ConfirmResponsesElement();
						newChild.LoadFrom(child);
						Responses = newChild;
					}
					break;
					case "documentation":                  
						foreach (PatternInstanceElement documentationChild in child.Children)
						{
							DocumentationContentElement newChild = new DocumentationContentElement();
							newChild.LoadFrom(documentationChild);
							Documentation.Add(newChild);
						}
						break;
				}
			}
		}

		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			else if (element.Type != "Confirm")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "Confirm"));
			}

			// Clears the target first, so each save writes the full state from scratch.
			element.Initialize();

			// Save attributes
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			// The serializing flag is set silently before these writes and reset at the end, so it
			// is present only while this save runs.
			SaveAttribute(element, "name", m_Name, m_IsNameDefault);
			SaveAttribute(element, "gxObjectReference", m_GxObjectReference, m_IsGxObjectDefault);
			SaveAttribute(element, "responseDomainReference", m_ResponseDomainReference, m_IsResponseDomainDefault);
			SaveAttribute(element, "popupWidth", m_PopupWidth, m_IsPopupWidthDefault);
			SaveAttribute(element, "popupHeight", m_PopupHeight, m_IsPopupHeightDefault);
			SaveAttribute(element, "question", m_Question, m_IsQuestionDefault);
			SaveAttribute(element, "questionType", m_QuestionType, m_IsQuestionTypeDefault);

			// Save children
			if (m_Parameters != null)
			{
				PatternInstanceElement childElement = element.Children.AddNewElement("parameters");
				m_Parameters.SaveTo(childElement);
			}
			if (m_Responses != null)
			{
				// Responses is looked up by name instead of added, so this relies on the target
				// already holding a "responses" child after Initialize.
				PatternInstanceElement childElement = element.Children["responses"];
				m_Responses.SaveTo(childElement);
			}
			if (m_Documentation != null)
			{
				// The container is created only when there is content. The loop below runs only in
				// that case, so its lookup of "documentation" finds it.
				if (m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}
				foreach (DocumentationContentElement child in Documentation)
				{
					PatternInstanceElement childElement = element.Children["documentation"].Children.AddNewElement("content");                  
					child.SaveTo(childElement);
				}
			}

			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		
		/// <summary>
		/// Writes nothing for a default or null value. Such a setting is absent from the element
		/// and reads back as default on load.
		/// </summary>
		void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}
		
		public ConfirmElement Clone()
		{
			// Copies go through the public setters, so every scalar setting of the clone is marked
			// explicit even where this element used a default. Parent and InternalPath
			// are not copied. Reading GxObject and ResponseDomain here resolves loaded
			// references, which needs Instance.
			ConfirmElement clone = new ConfirmElement();
			clone.Name = this.Name;
			clone.GxObject = this.GxObject;
			clone.ResponseDomain = this.ResponseDomain;
			clone.PopupWidth = this.PopupWidth;
			clone.PopupHeight = this.PopupHeight;
			clone.Question = this.Question;
			clone.QuestionType = this.QuestionType;			
			if (Parameters != null)
			{
				clone.Parameters = Parameters.Clone();
			}
			clone.Responses = Responses.Clone();				
			foreach (DocumentationContentElement child in this.Documentation)
			{
				clone.Documentation.Add(child.Clone());
			}
			return clone;
		}

		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			return this.Clone();
		}

		/// <summary>
		/// Consumes the list it is given. Each level removes its leading segment, so the caller's
		/// list is shortened. A path of three segments is empty after three levels, and an empty
		/// list means this element.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			// No more elements in path!
			if (path.Count == 0)
				return this;

			// Parse the first path element, i.e. "parameters" or "responses" etc.
			string childType;
			int childNumber;
			PXWorkWithInstance.ParseChildPath(path[0], out childType, out childNumber);
			// Remove this path element, it will be treated in this iteration
			path.RemoveAt(0);

			// Check Type
			switch (childType)
			{
				// The number parsed with "parameters" or "responses" is not used, since there is
				// only one of each.
				case "parameters":
					if (Parameters != null)
						return Parameters.GetElement(path);
					else
						return null;
				case "responses":
					if (Responses != null)
						return Responses.GetElement(path);
					else
						return null;
				case "documentation":
					// Documentation have no name nor sequential number, each element is identified by the position in the collection
					if (path.Count == 0)
						return Documentation;
					string childType2;
					int childNo2;
					PXWorkWithInstance.ParseChildPath(path[0], out childType2, out childNo2);
					// Check if the path element is valid
					if (childType2 != "content")
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childType + "/" + childType2, GetType()));
					// Remove this path element, it will be treated in this iteration
					path.RemoveAt(0);
					// Documentation entries are addressed by zero-based position. An index outside
					// 0..Count-1 gives null, while a segment other than "content" throws.
					if (Documentation != null && childNo2 >= 0 && childNo2 < Documentation.Count)
						return Documentation[childNo2].GetElement(path);
					else
						return null;
				default:
					// Not found, throw an exception
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childType, GetType()));
			}
		}

		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.CurrentCulture, "Confirm {0} ({1})", Name, Question);
		}
	}
}
