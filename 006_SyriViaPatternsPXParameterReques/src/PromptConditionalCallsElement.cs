/*
 * Holds the list of conditional calls for one prompt, together with documentation, and maps it to
 * and from pattern instance elements of type "PromptConditionalCalls". Calls are added empty, with
 * a target object name, or while loading from "conditionalCall" children. The ItemAdded handler
 * sets each call's Parent to this list, so its Instance can reach the PromptElement above.
 * FindPromptConditionalCall looks a call up by target name. SaveTo writes the calls in list order
 * followed by the documentation, GetElement routes paths into a call by index or into
 * documentation, and Clone copies both lists entry by entry.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using Artech.Common.Collections;
using Artech.Common.Helpers;

using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;


namespace SyriVia.Patterns.PXParameterRequest
{
	public class PromptConditionalCallsElement : IPXParameterRequestInstanceElement
	{
		public PromptConditionalCallsElement()
		{
			Initialize();
		}

		/// <summary>
		/// Replaces the call list and the documentation with fresh empty ones and re-subscribes the
		/// parenting handler. LoadFrom calls this before reading, so nothing from an earlier load
		/// survives.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";

			m_ConditionalCalls = new BaseCollection<PromptConditionalCallElement>();
			m_ConditionalCalls.ItemAdded += new EventHandler<CollectionItemEventArgs<PromptConditionalCallElement>>(ConditionalCalls_ItemAdded);

			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}

		/// <summary>
		/// Throws NullReferenceException while Parent is unset.
		/// </summary>
		public PXParameterRequestInstance Instance
		{
			get
			{
				return Parent.Instance;
			}
		}

		#region IPXParameterRequestInstanceElement Members

		protected string m_ElementName;

		private PromptElement m_Parent;
		public PromptElement Parent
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
				return Parent;
			}
		}

		internal string ElementName
		{
			get
			{
				return m_ElementName;
			}
		}

		#endregion IPXParameterRequestInstanceElement Members


		private BaseCollection<PromptConditionalCallElement> m_ConditionalCalls;
		/// <summary>
		/// Calls added through this collection by any caller get their Parent set by
		/// ConditionalCalls_ItemAdded.
		/// </summary>
		public IBaseCollection<PromptConditionalCallElement> ConditionalCalls
		{
			get
			{
				return m_ConditionalCalls;
			}
		}

		private DocumentationElement m_Documentation;
		public DocumentationElement Documentation
		{
			get
			{
				return m_Documentation;
			}
		}

		/// <summary>
		/// Returns a call with default Condition and GxObject, already parented to this list.
		/// </summary>
		public PromptConditionalCallElement AddPromptConditionalCall()
		{
			PromptConditionalCallElement l_PromptConditionalCall = new PromptConditionalCallElement();
			m_ConditionalCalls.Add(l_PromptConditionalCall);
			return l_PromptConditionalCall;
		}

		/// <summary>
		/// No check is made for an existing call with the same gxObject, so a name can appear more
		/// than once in the list.
		/// </summary>
		public PromptConditionalCallElement AddPromptConditionalCall(string gxObject)
		{
			PromptConditionalCallElement l_PromptConditionalCall = new PromptConditionalCallElement(gxObject);
			m_ConditionalCalls.Add(l_PromptConditionalCall);
			return l_PromptConditionalCall;
		}

		/// <summary>
		/// Compares GxObject with string ==, which is ordinal and case-sensitive, so "Obj" does not
		/// match "obj".
		/// </summary>
		public PromptConditionalCallElement FindPromptConditionalCall(string gxObject)
		{
			return this.ConditionalCalls.Find(promptConditionalCallElement =>
				{
					return promptConditionalCallElement.GxObject == gxObject;
				}
			);
		}

		/// <summary>
		/// Keeps each call pointing back to this list, which PromptConditionalCallElement.Instance
		/// relies on.
		/// </summary>
		private void ConditionalCalls_ItemAdded(object sender, CollectionItemEventArgs<PromptConditionalCallElement> e)
		{
			e.Data.Parent = this;
		}


		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement l_DocumentationContent = new DocumentationContentElement();
			m_Documentation.Add(l_DocumentationContent);
			return l_DocumentationContent;
		}


		// InternalPath
		private string m_InternalPath;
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

		// LoadFrom
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;

			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "PromptConditionalCalls")
			{
				throw new PatternInstanceException(
					string.Format(
	@"Objects of class '{0}' can only be loaded from elements of type '{1}'",
						GetType().FullName,
						"PromptConditionalCalls"
					)
				);
			}

			// Clears the list and the documentation before reading the children.
			Initialize();

			// m_ElementName
			m_ElementName = element.Name;

			// m_ConditionalCalls
			// m_Documentation

			foreach (PatternInstanceElement l_ChildPatternElement in element.Children)
			{
				switch (l_ChildPatternElement.Name)
				{
					// Each "conditionalCall" child must have type "PromptConditionalCall", or the
					// call's LoadFrom throws. Calls added before the failing child remain in the
					// list.
					case "conditionalCall":
						PromptConditionalCallElement l_ConditionalCall = new PromptConditionalCallElement();
						l_ConditionalCall.LoadFrom(l_ChildPatternElement);
						ConditionalCalls.Add(l_ConditionalCall);
						break;
					case "documentation":
						foreach (PatternInstanceElement l_ChildPatternElement2 in l_ChildPatternElement.Children)
						{
							DocumentationContentElement l_Documentation = new DocumentationContentElement();
							l_Documentation.LoadFrom(l_ChildPatternElement2);
							Documentation.Add(l_Documentation);
						}
						break;
					// Child names other than "conditionalCall" and "documentation" are ignored.
					default:
						break;
				}
			}
		}


		// SaveTo

		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "PromptConditionalCalls")
			{
				throw new PatternInstanceException(
					string.Format(
	@"Objects of class '{0}' can only be saved to elements of type '{1}'",
						GetType().FullName,
						"PromptConditionalCalls"
					)
				);
			}

			element.Initialize();


			// m_ConditionalCalls
			if (m_ConditionalCalls != null)
			{
				// Calls are written in list order, so a saved call's position matches the index
				// that GetElement uses.
				foreach (PromptConditionalCallElement l_ConditionalCall in ConditionalCalls)
				{
					PatternInstanceElement l_ConditionalCalls = element.Children.AddNewElement("conditionalCall");
					l_ConditionalCall.SaveTo(l_ConditionalCalls);
				}
			}

			// m_Documentation
			if (m_Documentation != null)
			{
				// Creates the "documentation" node only when there is content, which the lookup by
				// name inside the loop relies on.
				if (m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}
				foreach (DocumentationContentElement l_Documentation in this.Documentation)
				{
					PatternInstanceElement l_DocumentationPatternElement = element.Children["documentation"].Children.AddNewElement("content");
					l_Documentation.SaveTo(l_DocumentationPatternElement);
				}
			}


			InternalPath = element.InternalPath;
			// Clears the serializing flag on the target after its children are written.
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Writes a value only when it is non-default and non-null.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && (attValue != null))
			{
				element.Attributes[attName] = attValue;
			}
		}


		#region IPattern Members

		/// <summary>
		/// The clone has no Parent and the element name "&lt;Unknown&gt;". Each copied call is
		/// parented to the new list through the handler when it is added.
		/// </summary>
		public PromptConditionalCallsElement Clone()
		{
			PromptConditionalCallsElement l_PromptConditionalCalls = new PromptConditionalCallsElement();

			foreach (PromptConditionalCallElement l_ConditionalCall in this.ConditionalCalls)
			{
				l_PromptConditionalCalls.ConditionalCalls.Add(l_ConditionalCall.Clone());
			}

			foreach (DocumentationContentElement l_Documentation in Documentation)
			{
				l_PromptConditionalCalls.Documentation.Add(l_Documentation.Clone());
			}

			return l_PromptConditionalCalls;
		}

		IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Clone()
		{
			return Clone();
		}

		#endregion IPattern Members


		/// <summary>
		/// Consumes segments from the front of the caller's list. Example: a "conditionalCall"
		/// segment with index 0 followed by a "parameters" segment reaches
		/// ConditionalCalls[0].GetElement, which then resolves into that call's parameters. An
		/// index past the end, or a negative index, returns null.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}

			string elementName;
			int elementIndex;
			PXParameterRequestInstance.ParseChildPath(path[0], out elementName, out elementIndex);
			path.RemoveAt(0);
			switch (elementName)
			{
				case "conditionalCall":
					if ((ConditionalCalls != null) && elementIndex >= 0 && elementIndex < ConditionalCalls.Count)
					{
						return ConditionalCalls[elementIndex].GetElement(path);
					}
					else
					{
						return null;
					}
				// Under documentation, only a "content" child is accepted, and its index selects
				// the entry. An out-of-range index returns null.
				case "documentation":
					if (path.Count == 0)
					{
						return Documentation;
					}
					string childName;
					int childIndex;
					PXParameterRequestInstance.ParseChildPath(path[0], out childName, out childIndex);
					if (childName != "content")
					{
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName + "/" + childName, GetType()));
					}
					path.RemoveAt(0);
					if ((Documentation != null) && childIndex >= 0 && childIndex < Documentation.Count)
					{
						return Documentation[childIndex].GetElement(path);
					}
					else
					{
						return null;
					}
				default:
					// Any other child name throws PatternInstanceException naming this type.
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName, GetType()));
			}
		}

		/// <summary>
		/// Fixed label, whatever the number of calls.
		/// </summary>
		public override string ToString()
		{
			return "Conditional Calls";
		}
	}
}
