using System;
using System.Collections.Generic;

using Artech.Common.Helpers.Structure;
using Artech.Common.Properties;
using Artech.Common.Collections;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns;

namespace SyriVia.Patterns.PXWorkWith
{
	/// <summary>
	/// Holds the list of allowed answers and their documentation for one ConfirmElement. It carries
	/// no attributes of its own, only child elements.
	/// </summary>
	public class ConfirmResponsesElement : IPXWorkWithInstanceElement
	{
		#region Constructores

		public ConfirmResponsesElement()
		{
			Initialize();
		}
		#endregion

		#region Miembros
		
		#region Responses
		
		private BaseCollection<ConfirmResponseElement>		m_Responses;
		#endregion

		private DocumentationElement	m_Documentation;

		#endregion

		#region Metodos & Propiedades comunes

		public void Initialize()
		{
			#region Responses
			m_Responses = new BaseCollection<ConfirmResponseElement>();
			// Each response added, whether through LoadFrom or Clone, gets
			// this as its Parent via the handler.
			m_Responses.ItemAdded += new EventHandler<CollectionItemEventArgs<ConfirmResponseElement>>(Responses_ItemAdded);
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
		/// Delegates to the owning ConfirmElement, so this throws when the element is not attached,
		/// for example on a fresh Clone.
		/// </summary>
		public PXWorkWithInstance Instance
		{
			get
			{
				return Parent.Instance;
			}
		}

		private ConfirmElement m_Parent;
		public ConfirmElement Parent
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
				return this.Parent;
			}
		}


		#region Responses
		/// <summary>
		/// Caption: Respuestas
		/// Description: Lista de Respuestas del Confirm
		/// </summary>
		public IBaseCollection<ConfirmResponseElement> Responses
		{
			get
			{
				return m_Responses;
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

		private void Responses_ItemAdded(object sender, CollectionItemEventArgs<ConfirmResponseElement> e)
		{
			e.Data.Parent = this;
		}

		private String m_InternalPath;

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
		/// Rebuilds the response list from a stored element of type ConfirmResponses. Initialize
		/// discards any existing answers first. Children other than "response" and "documentation"
		/// are ignored.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			// As in ConfirmElement, element is read before the null check, so a null element fails
			// here with a null reference.
			InternalPath = element.InternalPath;

			if (element == null)
				throw new ArgumentNullException("element");

			if (element.Type != InstanceElements.ConfirmResponses)
				throw new PatternInstanceException(
					string.Format("Objects of class '{0}' can only be loaded " +
					              "from elements of type '{1}'", GetType().FullName, InstanceElements.ConfirmResponses)
					);

			Initialize();

			foreach (PatternInstanceElement instanceElement in element.Children)
			{
				switch (instanceElement.Name)
				{
					#region Responses
					case "response":
						ConfirmResponseElement tmp = new ConfirmResponseElement();
						tmp.LoadFrom(instanceElement);
						Responses.Add(tmp);
						break;
					#endregion
					#region Documentation
					case "documentation":
						foreach (PatternInstanceElement children in instanceElement.Children)
						{
							DocumentationContentElement tmpContent = new DocumentationContentElement();
							tmpContent.LoadFrom(children);
							Documentation.Add(tmpContent);
						}
						break;
					#endregion
				}
			}
		}

		/// <summary>
		/// Replaces the element's children with one "response" per answer, in list order, so
		/// indexes in GetElement paths match the saved order.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");

			if (element.Type != InstanceElements.ConfirmResponses)
				throw new PatternInstanceException(
					string.Format("Objects of class '{0}' can only be saved " +
					              "to elements of type '{1}'", GetType().FullName, InstanceElements.ConfirmResponses)
					);

			element.Initialize();

			#region Responses
			if (m_Responses != null)
			{
				foreach (ConfirmResponseElement responseElement in m_Responses)
				{
					PatternInstanceElement tmp = element.Children.AddNewElement("response");
					responseElement.SaveTo(tmp);
				}
			}
			#endregion

			#region Documentation
			if (m_Documentation != null)
			{
				// The documentation node is only created when there is content, since each item
				// below looks it up by name.
				if (m_Documentation.Count > 0)
					element.Children.AddNewElement("documentation");

				foreach (DocumentationContentElement docContentElement in Documentation)
				{
					PatternInstanceElement tmpDocContent = element.Children["documentation"].Children.AddNewElement("content");
					docContentElement.SaveTo(tmpDocContent);
				}
			}
			#endregion

			InternalPath = element.InternalPath;
			// Clears the serializing flag that the parent ConfirmElement.SaveTo sets on its own
			// element. This class never sets it.
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		#endregion

		#region Clone

		/// <summary>
		/// The clone has no Parent and no InternalPath until it is assigned, for example through
		/// ConfirmElement.Responses.
		/// </summary>
		public ConfirmResponsesElement Clone()
		{
			ConfirmResponsesElement clone = new ConfirmResponsesElement();
			#region Responses
			foreach (ConfirmResponseElement response in Responses)
				clone.Responses.Add(response.Clone());
			#endregion

			#region Documentation
			foreach (DocumentationContentElement docContentElement in Documentation)
				clone.Documentation.Add(docContentElement.Clone());
			#endregion

			return clone;
		}

		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			return this.Clone();
		}
		#endregion

		#region GetElement
		/// <summary>
		/// Consumes segments from the front of the path. "response[i]" selects by index and returns
		/// null when i is out of range. Unknown names throw.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
				return this;

			string elementName;
			int elementIndex;
			PXWorkWithInstance.ParseChildPath(path[0], out elementName, out elementIndex);

			path.RemoveAt(0);

			string contentName;
			int contentIndex;
			switch (elementName)
			{
				#region Responses
				case "response":
					if (this.Responses != null && elementIndex >= 0 && elementIndex < this.Responses.Count)
						return this.Responses[elementIndex].GetElement(path);
					return null;
				#endregion
				#region Documentation
				case "documentation":
					if (path.Count == 0)
						return this.Documentation;

					PXWorkWithInstance.ParseChildPath(path[0], out contentName, out contentIndex);
					if (contentName != "content")
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.",
						                                                 elementName + "/" + contentName, GetType()));

					path.RemoveAt(0);
					if (this.Documentation != null && contentIndex >= 0 && contentIndex < this.Documentation.Count)
						return this.Documentation[contentIndex].GetElement(path);
					return null;
				#endregion
			}

			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName,
			                                                 GetType()));
		}
		#endregion

		public override string ToString()
		{
			return "Responses";
		}
		#endregion
	}
}
