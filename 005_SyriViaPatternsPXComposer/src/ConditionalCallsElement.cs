/*
 * Holds a list of conditional call elements plus a block of documentation content, and converts
 * both to and from a PatternInstanceElement tree of type "ConditionalCalls". Initialize builds
 * empty collections and hooks ItemAdded, so every call added by any route gets this object as its
 * Parent: AddConditionalCall, LoadFrom, Clone or a direct ConditionalCalls.Add. LoadFrom rebuilds
 * state from the element's "conditionalCall" and "documentation" children, and SaveTo writes them
 * back in collection order. GetElement walks a list of path segments down into a call or a
 * documentation content, consuming the list as it goes.
 */
using System;
using System.Collections.Generic;
using Artech.Architecture.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Helpers;
using Artech.Common.Collections;

namespace SyriVia.Patterns.PXComposer
{
	#region ConditionalCallsElement
	public class ConditionalCallsElement : IPXComposerInstanceElement
	{
		/// <summary>
		/// Set from the loaded element's Name; objects built in code or by Clone keep
		/// "&lt;Unknown&gt;".
		/// </summary>
		protected string m_ElementName;
		private BaseCollection<ConditionalCallElement> m_ConditionalCalls;
		private DocumentationElement m_Documentation;
		private IPXComposerInstanceElement m_Parent;
		/// <summary>
		/// Copied from the pattern element at the end of LoadFrom's first step and after SaveTo
		/// writes; null until one of them runs.
		/// </summary>
		private string m_InternalPath;

		public ConditionalCallsElement()
		{
			Initialize();
		}

		/// <summary>
		/// Replaces both collections with new empty ones, so calling it again drops all current
		/// calls and documentation. Only the new call collection carries the ItemAdded handler, and
		/// the new documentation gets this object as Parent.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_ConditionalCalls = new BaseCollection<ConditionalCallElement>();
			m_ConditionalCalls.ItemAdded += new EventHandler<CollectionItemEventArgs<ConditionalCallElement>>(ConditionalCalls_ItemAdded);
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}

		/// <summary>
		/// Asks the parent for its instance and casts with as, so the result is null when that
		/// instance is not a PXComposerInstance; Parent must already be set.
		/// </summary>
		public PXComposerInstance Instance
		{
			get
			{
				return (Parent.Instance as PXComposerInstance);
			}
		}

		public IPXComposerInstanceElement Parent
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

		IPXComposerInstanceElement IPXComposerInstanceElement.Parent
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

		public Artech.Common.Collections.IBaseCollection<ConditionalCallElement> ConditionalCalls
		{
			get
			{
				return m_ConditionalCalls;
			}
		}

		public DocumentationElement Documentation
		{
			get
			{
				return m_Documentation;
			}
		}

		/// <summary>
		/// The Parent link is not set here; the ItemAdded handler sets it during Add.
		/// </summary>
		public ConditionalCallElement AddConditionalCall()
		{
			ConditionalCallElement conditionalCallElement = new ConditionalCallElement();
			m_ConditionalCalls.Add(conditionalCallElement);
			return conditionalCallElement;
		}

		public ConditionalCallElement AddConditionalCall(string condition)
		{
			ConditionalCallElement conditionalCallElement = new ConditionalCallElement(condition);
			m_ConditionalCalls.Add(conditionalCallElement);
			return conditionalCallElement;
		}

		/// <summary>
		/// Compares with string ==, which is ordinal and case-sensitive; passing null matches calls
		/// whose Condition is null.
		/// </summary>
		public ConditionalCallElement FindConditionalCall(string condition)
		{
			return ConditionalCalls.Find(delegate(ConditionalCallElement conditionalCallElement)
			{
				return conditionalCallElement.Condition == condition;
			});
		}

		private void ConditionalCalls_ItemAdded(object sender, CollectionItemEventArgs<ConditionalCallElement> e)
		{
			e.Data.Parent = this;
		}

		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement documentationContentElement = new DocumentationContentElement();
			m_Documentation.Add(documentationContentElement);
			return documentationContentElement;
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
		/// Rejects elements whose Type is not "ConditionalCalls", then runs Initialize before
		/// reading, so loading into a used object replaces its children instead of adding to them.
		/// </summary>
		internal void LoadFrom(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "ConditionalCalls")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "ConditionalCalls"));
			}
			Initialize();
			m_ElementName = element.Name;
			// Children are appended in the order the element lists them, and that order fixes the
			// indexes GetElement uses later; names other than the two handled here are skipped.
			foreach (Artech.Packages.Patterns.Objects.PatternInstanceElement child in element.Children)
			{
				switch (child.Name)
				{
					case "conditionalCall":
					{
						ConditionalCallElement conditionalCallElement = new ConditionalCallElement();
						conditionalCallElement.LoadFrom(child);
						ConditionalCalls.Add(conditionalCallElement);
						break;
					}
					case "documentation":
					{
						// Each child of the documentation node becomes one content entry; the node
						// itself adds nothing to the model.
						foreach (Artech.Packages.Patterns.Objects.PatternInstanceElement contentElement in child.Children)
						{
							DocumentationContentElement documentationContentElement = new DocumentationContentElement();
							documentationContentElement.LoadFrom(contentElement);
							Documentation.Add(documentationContentElement);
						}
						break;
					}
				}
			}
		}

		/// <summary>
		/// Writes one "conditionalCall" child per call, in collection order, and each child
		/// serializes itself through its own SaveTo.
		/// </summary>
		internal void SaveTo(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "ConditionalCalls")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "ConditionalCalls"));
			}
			element.Initialize();
			if (m_ConditionalCalls != null)
			{
				foreach (ConditionalCallElement conditionalCall in ConditionalCalls)
				{
					Artech.Packages.Patterns.Objects.PatternInstanceElement patternInstanceElement = element.Children.AddNewElement("conditionalCall");
					conditionalCall.SaveTo(patternInstanceElement);
				}
			}
			if (m_Documentation != null)
			{
				// The documentation node is created only when there is content; the loop below
				// runs only in that case, so the lookup by name has a node to find.
				if (m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}
				foreach (DocumentationContentElement content in Documentation)
				{
					Artech.Packages.Patterns.Objects.PatternInstanceElement contentElement = element.Children["documentation"].Children.AddNewElement("content");
					content.SaveTo(contentElement);
				}
			}
			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		private void SaveAttribute(Artech.Packages.Patterns.Objects.PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}

		/// <summary>
		/// Deep-copies calls and contents through their own Clone. The copy has no Parent and its
		/// ElementName stays "&lt;Unknown&gt;", while its children get the copy as Parent through
		/// ItemAdded.
		/// </summary>
		public ConditionalCallsElement Clone()
		{
			ConditionalCallsElement conditionalCallsElement = new ConditionalCallsElement();
			foreach (ConditionalCallElement conditionalCall in ConditionalCalls)
			{
				conditionalCallsElement.ConditionalCalls.Add(conditionalCall.Clone());
			}
			foreach (DocumentationContentElement content in Documentation)
			{
				conditionalCallsElement.Documentation.Add(content.Clone());
			}
			return conditionalCallsElement;
		}

		IPXComposerInstanceElement IPXComposerInstanceElement.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// Removes the first segment from the caller's list before descending, so the list is
		/// changed. Example: with two calls, a "conditionalCall" segment with index 1 goes to the
		/// second call, index 2 returns null, and an unknown tag throws PatternInstanceException.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}
			string tagName;
			int index;
			PXComposerInstance.ParseChildPath(path[0], out tagName, out index);
			path.RemoveAt(0);
			string contentName;
			int contentIndex;
			switch (tagName)
			{
				case "conditionalCall":
				{
					if (ConditionalCalls != null && index >= 0 && index < ConditionalCalls.Count)
					{
						return ConditionalCalls[index].GetElement(path);
					}
					return null;
				}
				case "documentation":
				{
					// A path that ends at "documentation" returns the whole documentation element;
					// otherwise the next segment must be "content" with an index.
					if (path.Count == 0)
					{
						return Documentation;
					}
					PXComposerInstance.ParseChildPath(path[0], out contentName, out contentIndex);
					if (contentName != "content")
					{
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", tagName + "/" + contentName, GetType()));
					}
					path.RemoveAt(0);
					if (Documentation != null && contentIndex >= 0 && contentIndex < Documentation.Count)
					{
						return Documentation[contentIndex].GetElement(path);
					}
					return null;
				}
				default:
				{
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", tagName, GetType()));
				}
			}
		}

		public override string ToString()
		{
			return "Conditional Calls";
		}
	}
	#endregion
}
