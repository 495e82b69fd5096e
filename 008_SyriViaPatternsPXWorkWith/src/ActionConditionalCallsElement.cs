using System;
using System.Collections.Generic;

using Artech.Common.Collections;
using Artech.Architecture.Common.Objects;

namespace SyriVia.Patterns.PXWorkWith
{
	using Patterns = Artech.Packages.Patterns;

	// --------------------------------------------------------------------------------

	public class ActionConditionalCallsElement : IPXWorkWithInstanceElement
	{
		// ================================================================================

		#region Data Members

		// --------------------------------------------------------

		private BaseCollection<ConditionalCallElement> m_ActionConditionalCalls;

		// --------------------------------------------------------
		private DocumentationElement m_Documentation;

		// --------------------------------------------------------

		private IPXWorkWithInstanceElement m_Parent;

		/// <summary>
		/// Copied from the instance element on every load and save, so it holds the path of the
		/// node last read or written.
		/// </summary>
		private string m_InternalPath;

		#endregion

		// ================================================================================

		#region Initialization

		public ActionConditionalCallsElement()
		{
			// Sets up the call list and documentation, so both are never null on a new object.
			Initialize();
		}

		// --------------------------------------------------------------------------------

		public void Initialize()
		{
			// Each call to Initialize replaces the list and hooks the handler to the new one, so
			// calls held before a reload are dropped.
			m_ActionConditionalCalls = new BaseCollection<ConditionalCallElement>();
			m_ActionConditionalCalls.ItemAdded += new EventHandler<CollectionItemEventArgs<ConditionalCallElement>>(ActionConditionalCalls_ItemAdded);
			m_Documentation = new DocumentationElement();
			// The name "documentation" matches the child node that LoadFrom reads, SaveTo writes
			// and GetElement resolves.
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}

		#endregion

		// ================================================================================

		#region Public Properties

		public PXWorkWithInstance Instance
		{
			get
			{
				// The instance is reached through the parent action or combo action, so it is
				// available only after this list has been attached to one.
				return this.Parent.Instance;
			}
		}

		// --------------------------------------------------------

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

		// --------------------------------------------------------

		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
		{
			get
			{
				return this.Parent;
			}
		}

		#endregion

		// ================================================================================

		#region Element Properties

		public IBaseCollection<ConditionalCallElement> ActionConditionalCalls
		{
			get
			{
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
			// The call is parented to this list by the ItemAdded handler during Add, so it can
			// reach Instance as soon as it is returned.
			ConditionalCallElement res = new ConditionalCallElement();
			m_ActionConditionalCalls.Add(res);
			return res;
		}

		// --------------------------------------------------------------------------------

		private void ActionConditionalCalls_ItemAdded(object sender, CollectionItemEventArgs<ConditionalCallElement> e)
		{
			// Every call added to the collection, whether through LoadFrom or
			// Clone, is reparented here. This is what lets its Instance and its lazy object
			// lookups reach the instance.
			e.Data.Parent = this;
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

			if (element.Type != "ActionConditionalCalls")
			{
				throw new Patterns.PatternInstanceException("Objects of class '" + GetType().FullName + "' can only be loaded from elements of type '" + "ActionConditionalCalls" + "'");
			}

			// Initialization

			this.Initialize();

			// Loading children

			foreach (Patterns.Objects.PatternInstanceElement childElement in element.Children)
			{
				// Children with any other name are skipped without error.
				switch (childElement.Name)
				{
					// Adding the loaded call raises ItemAdded, which sets its parent to this list.
					case "actionConditionalCall":
						ConditionalCallElement actionConditionalCallElement = new ConditionalCallElement();
						actionConditionalCallElement.LoadFrom(childElement);
						this.ActionConditionalCalls.Add(actionConditionalCallElement);
						break;
					case "documentation":
						// Like with a collection element

						foreach (Patterns.Objects.PatternInstanceElement childElem in childElement.Children)
						{
							// Every child of the documentation node is loaded as content, whatever
							// its name.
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
				// Calls are saved in collection order, each as an "actionConditionalCall" child,
				// the name that LoadFrom and GetElement expect.
				foreach (ConditionalCallElement ConditionalCallElement in this.ActionConditionalCalls)
				{
					Patterns.Objects.PatternInstanceElement childElement2 = element.Children.AddNewElement("actionConditionalCall");
					ConditionalCallElement.SaveTo(childElement2);
				}
			}
			if (m_Documentation != null)
			{
				// Like with a collection element

				if (m_Documentation.Count > 0)
				{
					// As with a single call, the documentation node exists only when there is
					// content, and the loop below runs only in that case.
					element.Children.AddNewElement("documentation");
				}

				// With no content this loop does not run, so the lookup of the "documentation"
				// child by name below is never made without that node existing.
				foreach (DocumentationContentElement documentationContentElement in this.Documentation)
				{
					Patterns.Objects.PatternInstanceElement childElement3 = element.Children["documentation"].Children.AddNewElement("content");
					documentationContentElement.SaveTo(childElement3);
				}
			}

			// Writting internal path

			this.InternalPath = element.InternalPath;

			// Finalization

			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		#endregion

		// ================================================================================

		#region Cloning

		public ActionConditionalCallsElement Clone()
		{
			// The clone has no parent and each cloned call is reparented to it on add; element
			// name and internal path are not copied.
			ActionConditionalCallsElement res = new ActionConditionalCallsElement();

			// Calls are cloned in list order, so an index used with GetElement on the source finds
			// the matching call in the clone.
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

		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			return this.Clone();
		}

		#endregion

		// ================================================================================

		#region Path Utilities

		internal object GetElement(List<string> path)
		{
			// Segments are removed from the front of the caller's list as the path is resolved, so
			// the list is changed by the call.
			if (path.Count == 0)
			{
				return this;
			}
			else
			{
				string childName;
				int childCount;
				// The name picks the branch and the number is used as a zero-based index into the
				// matching list.
				PXWorkWithInstance.ParseChildPath(path[0], out childName, out childCount);
				path.RemoveAt(0);
				switch (childName)
				{
					case "actionConditionalCall":
						// An index outside the list returns null instead of throwing.
						if ((this.ActionConditionalCalls != null) && (childCount >= 0) && (childCount < this.ActionConditionalCalls.Count))
						{
							return this.ActionConditionalCalls[childCount].GetElement(path);
						}
						break;
					case "documentation":
						// A path that ends at "documentation" returns the whole documentation
						// element rather than one content item.
						if (path.Count == 0)
						{
							return this.Documentation;
						}
						string childName2;
						int childCount2;
						PXWorkWithInstance.ParseChildPath(path[0], out childName2, out childCount2);
						// A wrong segment name throws, while a content index outside the list only
						// returns null.
						if (childName2 != "content")
						{
							throw new Patterns.PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName + "/" + childName2, GetType()));
						}
						path.RemoveAt(0);
						if ((this.Documentation != null) && (childCount2 >= 0) && (childCount2 < this.Documentation.Count))
						{
							return this.Documentation[childCount2].GetElement(path);
						}
						break;
					default:
						throw new Patterns.PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, GetType()));
				}
				// Reached only when a call or content index was outside its list.
				return null;
			}
		}

		#endregion

		// ================================================================================

		#region Misc Methods

		public override string ToString()
		{
			// Fixed text, the same for every list, whatever its contents.
			return "ActionConditional Calls";
		}

		#endregion
	}
}
