/*
 * Holds the ordered list of responses of a confirm step together with its documentation, and moves
 * them to and from a PatternInstanceElement of type "ConfirmResponses". The list raises ItemAdded
 * on every addition, and the handler makes this element the parent of each response, so responses
 * added by AddConfirmResponse, LoadFrom or Clone all reach the instance through this element and
 * its ConfirmElement parent. SaveTo writes responses in list order, and that position is the
 * number GetElement uses to find them.
 */
using System;
using System.Collections.Generic;
using Artech.Architecture.Common.Objects;
using Artech.Common.Collections;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns;
using Artech.Architecture.Common.Descriptors;

namespace SyriVia.Patterns.PXParameterRequest
{
	public class ConfirmResponsesElement : IPXParameterRequestInstanceElement
	{
		protected string m_ElementName;
		BaseCollection<ConfirmResponseElement> m_Responses;
		DocumentationElement m_Documentation;
		ConfirmElement m_Parent = null;
		string m_InternalPath;

		public ConfirmResponsesElement()
		{
			Initialize();
		}
		
		public void Initialize()
		{
			// A new collection needs the handler attached again, since the earlier subscription
			// belonged to the replaced collection.
			m_ElementName = "<Unknown>";			m_Responses = new BaseCollection<ConfirmResponseElement>();
			m_Responses.ItemAdded += Responses_ItemAdded;			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";		}

		/// <summary>
		/// Reached through the owning ConfirmElement, so it is available only after this element is
		/// attached to one.
		/// </summary>
		public PXParameterRequestInstance Instance
		{
			get
			{
				return ((IPXParameterRequestInstanceElement) Parent).Instance;
			}
		}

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

		IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Parent
		{
			get
			{
				return (IPXParameterRequestInstanceElement) Parent;
			}
		}

		internal string ElementName
		{
			get
			{
				return m_ElementName;
			}
		}

		public IBaseCollection<ConfirmResponseElement> Responses
		{
			get
			{
				return m_Responses;
			}
		}

		public DocumentationElement Documentation
		{
			get
			{
				return m_Documentation;
			}
		}

		public ConfirmResponseElement AddConfirmResponse()
		{
			ConfirmResponseElement newResponse = new ConfirmResponseElement();
			m_Responses.Add(newResponse);
			return newResponse;
		}

		/// <summary>
		/// Runs for every item added to the collection, whichever member adds it.
		/// </summary>
		private void Responses_ItemAdded(object sender, CollectionItemEventArgs<ConfirmResponseElement> e)
		{
			e.Data.Parent = this;
		}

		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement newDocumentation = new DocumentationContentElement();
			m_Documentation.Add(newDocumentation);
			return newDocumentation;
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

		/// <summary>
		/// Discards current responses and documentation through Initialize, then rebuilds them from
		/// the children of a "ConfirmResponses" element; children with other names are ignored. No
		/// attributes are read.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			this.InternalPath = element.InternalPath;
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			else if (element.Type != "ConfirmResponses")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "ConfirmResponses"));
			}

			Initialize();

			m_ElementName = element.Name;

			// Load children
			foreach (PatternInstanceElement child in element.Children)
			{
				switch (child.Name)
				{
					case "response":
					{
						ConfirmResponseElement newChild = new ConfirmResponseElement();
						newChild.LoadFrom(child);
						// Added through the collection, so the ItemAdded handler sets the new
						// response's parent.
						Responses.Add(newChild);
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

		/// <summary>
		/// Clears the target element, then writes one "response" child per response in list order
		/// and a documentation node only when there is content.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			else if (element.Type != "ConfirmResponses")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "ConfirmResponses"));
			}

			element.Initialize();

			// Save children
			if (m_Responses != null)
			{
				foreach (ConfirmResponseElement child in Responses)
				{
					PatternInstanceElement childElement = element.Children.AddNewElement("response");
					child.SaveTo(childElement);
				}
			}
			if (m_Documentation != null)
			{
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
		
		void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}
		
		/// <summary>
		/// Deep-clones responses and documentation; the clone has no parent, keeps the starting
		/// ElementName and has no InternalPath.
		/// </summary>
		public ConfirmResponsesElement Clone()
		{
			ConfirmResponsesElement clone = new ConfirmResponsesElement();
			foreach (ConfirmResponseElement child in this.Responses)
			{
				clone.Responses.Add(child.Clone());
			}
			foreach (DocumentationContentElement child in this.Documentation)
			{
				clone.Documentation.Add(child.Clone());
			}
			return clone;
		}

		IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Clone()
		{
			return this.Clone();
		}

		/// <summary>
		/// Same path walk as in ConfirmElement, consuming the list passed in; a response entry's
		/// number is a zero-based index, so with three responses 0 to 2 resolve and 3 returns null.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			// No more elements in path!
			if (path.Count == 0)
				return this;

			// Parse the first path element, i.e. "response" or "documentation"
			string childType;
			int childNumber;
			PXParameterRequestInstance.ParseChildPath(path[0], out childType, out childNumber);
			// Remove this path element, it will be treated in this iteration
			path.RemoveAt(0);

			// Check Type
			switch (childType)
			{
				case "response":
				{
					if (Responses != null && childNumber >= 0 && childNumber < Responses.Count)
						return Responses[childNumber].GetElement(path);
					else
						return null;
				}
				case "documentation":
					// Documentation have no name nor sequential number, each element is identified by the position in the collection
					if (path.Count == 0)
						return Documentation;
					string childType2;
					int childNo2;
					PXParameterRequestInstance.ParseChildPath(path[0], out childType2, out childNo2);
					// Check if the path element is valid
					if (childType2 != "content")
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childType + "/" + childType2, GetType()));
					// Remove this path element, it will be treated in this iteration
					path.RemoveAt(0);
					if (Documentation != null && childNo2 >= 0 && childNo2 < Documentation.Count)
						return Documentation[childNo2].GetElement(path);
					else
						return null;
				default:
					// Not found, throw an exception
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childType, GetType()));
			}
		}

		/// <summary>
		/// Returns the same text whatever the content.
		/// </summary>
		public override string ToString()
		{
			return "Responses";
		}
	}
}
