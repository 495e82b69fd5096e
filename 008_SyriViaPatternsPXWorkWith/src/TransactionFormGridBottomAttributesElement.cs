/*
 * Holds an ordered, mixed list of rows, attributes, variables, column groups, labels, actions and
 * rectangles, plus a documentation block, beneath a TransactionFormGridElement parent. Every child
 * goes into the single m_Items collection, whose ItemAdded handler sets the child's Parent and
 * rejects any other type. The typed properties such as Rows and Attributes are filtered copies of
 * that list. LoadFrom rebuilds the state from a PatternInstanceElement of type
 * "TransactionFormGridBottomAttributes", SaveTo writes it back using the same child tag names, and
 * GetElement follows a path of those tags down to a nested element.
 */
using System;
using System.Collections;
using Artech.Common.Collections;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Genexus.Common;
using Artech.Udm.Framework;
using Artech.Genexus.Common.Objects;
using System.Collections.Generic;

namespace SyriVia.Patterns.PXWorkWith
{
	public class TransactionFormGridBottomAttributesElement : IEnumerable<IPXWorkWithInstanceElement>, IPXWorkWithInstanceElement
	{
		/// <summary>
		/// Starts as "&lt;Unknown&gt;" in Initialize and takes the source element's name in
		/// LoadFrom; ElementName exposes it read-only.
		/// </summary>
		protected string m_ElementName;
		private DocumentationElement m_Documentation;
		/// <summary>
		/// Single store for every kind of child, in insertion order. That order is what
		/// enumeration, the typed properties and SaveTo all follow.
		/// </summary>
		private BaseCollection<IPXWorkWithInstanceElement> m_Items;
		/// <summary>
		/// Set only through the internal setter, by owning code; Instance depends on it being
		/// assigned.
		/// </summary>
		private TransactionFormGridElement m_Parent;

		public TransactionFormGridBottomAttributesElement()
		{
			Initialize();
		}

		/// <summary>
		/// Replaces both the documentation block and the item collection with fresh empty ones and
		/// subscribes Items_ItemAdded on the new collection. Every add relies on that handler to
		/// set the child's Parent, so the subscription must stay next to the allocation. Because
		/// LoadFrom calls this, loading discards any children and documentation present before.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
			m_Items = new BaseCollection<IPXWorkWithInstanceElement>();
			m_Items.ItemAdded += Items_ItemAdded;
		}

		#region Properties

		public PXWorkWithInstance Instance
		{
			get
			{
				// Reaches the instance by delegating to the parent, so it throws if Parent has not
				// been assigned yet.
				return ((IPXWorkWithInstanceElement)Parent).Instance;
			}
		}

		public TransactionFormGridElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}
		
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
		{
			get { return Parent; }
		}

		internal string ElementName
		{
			get { return m_ElementName; }
		}

		public IBaseCollection<TransactionFormRowElement> Rows
		{
			get
			{
				// Builds a new collection on each access by scanning m_Items and keeping only
				// rows, in their relative order. The result is read-only and is a snapshot: items
				// added later do not appear in a previously fetched copy. The other typed
				// properties below work the same way for their own kinds.
				IBaseCollection<TransactionFormRowElement> result = new BaseCollection<TransactionFormRowElement>();
				foreach (IPXWorkWithInstanceElement item in m_Items)
				{
					if (item is TransactionFormRowElement)
					{
						result.Add((TransactionFormRowElement)item);
					}
				}

				return result.AsReadOnly();
			}
		}

		public IBaseCollection<TransactionAttributeElement> Attributes
		{
			get
			{
				// FindTransactionAttribute and GetElement both go through this filtered list, so
				// each of their calls rescans m_Items.
				IBaseCollection<TransactionAttributeElement> result = new BaseCollection<TransactionAttributeElement>();
				foreach (IPXWorkWithInstanceElement item in m_Items)
				{
					if (item is TransactionAttributeElement)
					{
						result.Add((TransactionAttributeElement)item);
					}
				}

				return result.AsReadOnly();
			}
		}

		public IBaseCollection<VariableElement> Variables
		{
			get
			{
				IBaseCollection<VariableElement> result = new BaseCollection<VariableElement>();
				foreach (IPXWorkWithInstanceElement item in m_Items)
				{
					if (item is VariableElement)
					{
						result.Add((VariableElement)item);
					}
				}

				return result.AsReadOnly();
			}
		}

		public IBaseCollection<TransactionFormColumnsElement> Columns
		{
			get
			{
				IBaseCollection<TransactionFormColumnsElement> result = new BaseCollection<TransactionFormColumnsElement>();
				foreach (IPXWorkWithInstanceElement item in m_Items)
				{
					if (item is TransactionFormColumnsElement)
					{
						result.Add((TransactionFormColumnsElement)item);
					}
				}

				return result.AsReadOnly();
			}
		}

		public IBaseCollection<LabelElement> Labels
		{
			get
			{
				IBaseCollection<LabelElement> result = new BaseCollection<LabelElement>();
				foreach (IPXWorkWithInstanceElement item in m_Items)
				{
					if (item is LabelElement)
					{
						result.Add((LabelElement)item);
					}
				}

				return result.AsReadOnly();
			}
		}

		public IBaseCollection<ActionElement> Actions
		{
			get
			{
				IBaseCollection<ActionElement> result = new BaseCollection<ActionElement>();
				foreach (IPXWorkWithInstanceElement item in m_Items)
				{
					if (item is ActionElement)
					{
						result.Add((ActionElement)item);
					}
				}

				return result.AsReadOnly();
			}
		}

		public IBaseCollection<TransactionFormRectangleElement> Rectangles
		{
			get
			{
				IBaseCollection<TransactionFormRectangleElement> result = new BaseCollection<TransactionFormRectangleElement>();
				foreach (IPXWorkWithInstanceElement item in m_Items)
				{
					if (item is TransactionFormRectangleElement)
					{
						result.Add((TransactionFormRectangleElement)item);
					}
				}

				return result.AsReadOnly();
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
		/// Exposes the live collection rather than a copy, so adding through it still triggers
		/// Items_ItemAdded and its type check.
		/// </summary>
		public IBaseCollection<IPXWorkWithInstanceElement> Items { get { return m_Items; } }
		#endregion


		#region Public Methods

		/// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		/// <returns>A <see cref="T:System.Collections.Generic.IEnumerator`1"></see> that can be used to iterate through the collection.</returns>
		public IEnumerator<IPXWorkWithInstanceElement> GetEnumerator()
		{
			return m_Items.GetEnumerator();
		}
		
		/// <summary>
		/// Returns an enumerator that iterates through a collection.
		/// </summary>
		/// <returns>An <see cref="T:System.Collections.IEnumerator"></see> object that can be used to iterate through the collection.</returns>
		IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return ((System.Collections.IEnumerable)m_Items).GetEnumerator();
		}

		/// <summary>
		/// Accepts any IPXWorkWithInstanceElement at compile time, but Items_ItemAdded throws
		/// PatternInstanceException for anything outside the seven supported kinds.
		/// </summary>
		public void Add(IPXWorkWithInstanceElement item)
		{
			m_Items.Add(item);
		}

		/// <summary>
		/// Each Add helper creates an element, appends it (which makes this object its Parent
		/// through the handler) and returns it so the caller can fill it in.
		/// </summary>
		public TransactionFormRowElement AddTransactionFormRow()
		{
			TransactionFormRowElement item = new TransactionFormRowElement();
			m_Items.Add(item);
			return item;
		}

		private void Rows_ItemAdded(object sender, CollectionItemEventArgs<TransactionFormRowElement> e)
		{
			e.Data.Parent = this;
		}


		public TransactionAttributeElement AddTransactionAttribute()
		{
			TransactionAttributeElement item = new TransactionAttributeElement();
			m_Items.Add(item);
			return item;
		}

		public TransactionAttributeElement AddTransactionAttribute(Artech.Genexus.Common.Objects.Attribute name)
		{
			TransactionAttributeElement item = new TransactionAttributeElement(name);
			m_Items.Add(item);
			return item;
		}

		public TransactionAttributeElement FindTransactionAttribute(Artech.Genexus.Common.Objects.Attribute name)
		{
			// Scans the attribute snapshot and compares each element's Name with the given
			// attribute using ==.
			return Attributes.Find(transactionAttributeElement => transactionAttributeElement.Name == name);
		}

		private void Attributes_ItemAdded(object sender, CollectionItemEventArgs<TransactionAttributeElement> e)
		{
			e.Data.Parent = this;
		}


		public VariableElement AddVariable()
		{
			VariableElement item = new VariableElement();
			m_Items.Add(item);
			return item;
		}

		public VariableElement AddVariable(System.String name)
		{
			VariableElement item = new VariableElement(name);
			m_Items.Add(item);
			return item;
		}

		public VariableElement FindVariable(System.String name)
		{
			return Variables.Find(variableElement => variableElement.Name == name);
		}

		private void Variables_ItemAdded(object sender, CollectionItemEventArgs<VariableElement> e)
		{
			e.Data.Parent = this;
		}


		public TransactionFormColumnsElement AddTransactionFormColumns()
		{
			TransactionFormColumnsElement item = new TransactionFormColumnsElement();
			m_Items.Add(item);
			return item;
		}

		private void Columns_ItemAdded(object sender, CollectionItemEventArgs<TransactionFormColumnsElement> e)
		{
			e.Data.Parent = this;
		}


		public LabelElement AddLabel()
		{
			LabelElement item = new LabelElement();
			m_Items.Add(item);
			return item;
		}

		private void Labels_ItemAdded(object sender, CollectionItemEventArgs<LabelElement> e)
		{
			e.Data.Parent = this;
		}


		public ActionElement AddAction()
		{
			ActionElement item = new ActionElement();
			m_Items.Add(item);
			return item;
		}

		public ActionElement AddAction(System.String name)
		{
			ActionElement item = new ActionElement(name);
			m_Items.Add(item);
			return item;
		}

		public ActionElement FindAction(System.String name)
		{
			return Actions.Find(actionElement => actionElement.Name == name);
		}

		private void Actions_ItemAdded(object sender, CollectionItemEventArgs<ActionElement> e)
		{
			e.Data.Parent = this;
		}


		public TransactionFormRectangleElement AddTransactionFormRectangle()
		{
			TransactionFormRectangleElement item = new TransactionFormRectangleElement();
			m_Items.Add(item);
			return item;
		}

		private void Rectangles_ItemAdded(object sender, CollectionItemEventArgs<TransactionFormRectangleElement> e)
		{
			e.Data.Parent = this;
		}


		/// <summary>
		/// Documentation content goes into m_Documentation, not m_Items, so it is not returned by
		/// enumeration or by the typed properties.
		/// </summary>
		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement item = new DocumentationContentElement();
			m_Documentation.Add(item);
			return item;
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Runs after each addition to m_Items. It tests the supported kinds in a fixed order, sets
		/// the child's Parent to this element and returns at the first match. Any other type raises
		/// PatternInstanceException naming both the child's type and this type.
		/// </summary>
		private void Items_ItemAdded(object sender, CollectionItemEventArgs<IPXWorkWithInstanceElement> e)
		{
			if (e.Data is TransactionFormRowElement)
			{
				((TransactionFormRowElement)e.Data).Parent = this;
				return;
			}
			if (e.Data is TransactionAttributeElement)
			{
				((TransactionAttributeElement)e.Data).Parent = this;
				return;
			}
			if (e.Data is VariableElement)
			{
				((VariableElement)e.Data).Parent = this;
				return;
			}
			if (e.Data is TransactionFormColumnsElement)
			{
				((TransactionFormColumnsElement)e.Data).Parent = this;
				return;
			}
			if (e.Data is LabelElement)
			{
				((LabelElement)e.Data).Parent = this;
				return;
			}
			if (e.Data is ActionElement)
			{
				((ActionElement)e.Data).Parent = this;
				return;
			}
			if (e.Data is TransactionFormRectangleElement)
			{
				((TransactionFormRectangleElement)e.Data).Parent = this;
				return;
			}
			throw new PatternInstanceException(string.Format("An object of an unexpected type {0} was added as child of {1}.", e.Data.GetType(), GetType()));
		}
		#endregion

		#region Internal API

		public string InternalPath { get; internal set; }

		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;

			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}

			// Loading is tied to one element type; any other type is refused before the current
			// state is reset.
			if (element.Type != "TransactionFormGridBottomAttributes")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "TransactionFormGridBottomAttributes"));
			}

			Initialize();

			m_ElementName = element.Name;

			// Children are dispatched by tag name. Each one is loaded before Add, so it already
			// holds its data when the handler sets its parent. Unrecognised names are skipped
			// without error, and items keep the order they have in the source.
			foreach (PatternInstanceElement childElement in element.Children)
			{
				switch (childElement.Name)
				{
					case "row":
						{
							TransactionFormRowElement child = new TransactionFormRowElement();
							child.LoadFrom(childElement);
							Add(child);
							break;
						}
					case "attribute":
						{
							TransactionAttributeElement child = new TransactionAttributeElement();
							child.LoadFrom(childElement);
							Add(child);
							break;
						}
					case "variable":
						{
							VariableElement child = new VariableElement();
							child.LoadFrom(childElement);
							Add(child);
							break;
						}
					case "columns":
						{
							TransactionFormColumnsElement child = new TransactionFormColumnsElement();
							child.LoadFrom(childElement);
							Add(child);
							break;
						}
					case "label":
						{
							LabelElement child = new LabelElement();
							child.LoadFrom(childElement);
							Add(child);
							break;
						}
					case "action":
						{
							ActionElement child = new ActionElement();
							child.LoadFrom(childElement);
							Add(child);
							break;
						}
					case "rectangle":
						{
							TransactionFormRectangleElement child = new TransactionFormRectangleElement();
							child.LoadFrom(childElement);
							Add(child);
							break;
						}
					case "documentation":
						// Every child of the documentation node is loaded as a content entry,
						// whatever its own name.
						foreach (PatternInstanceElement child in childElement.Children)
						{
							DocumentationContentElement tmp2 = new DocumentationContentElement();
							tmp2.LoadFrom(child);
							Documentation.Add(tmp2);
						}
						break;
					default:
						continue;
				}
			}
		}


		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			if (element.Type != "TransactionFormGridBottomAttributes")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "TransactionFormGridBottomAttributes"));
			}

			element.Initialize();

			PatternInstanceElement subElement;

			// The "documentation" node is created only when at least one entry exists. The loop
			// below looks it up by name, and that lookup runs only when there are entries to
			// write.
			if (m_Documentation != null)
			{
				if (m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}

				foreach (DocumentationContentElement child in Documentation)
				{
					subElement = element.Children["documentation"].Children.AddNewElement("content");
					child.SaveTo(subElement);
				}
			}

			// Items are written in collection order, using the same tag names LoadFrom recognises,
			// so a save followed by a load keeps both the kinds and their order.
			foreach (IPXWorkWithInstanceElement childElement in m_Items)
			{
				if (childElement is TransactionFormRowElement)
				{
					subElement = element.Children.AddNewElement("row");
					((TransactionFormRowElement)childElement).SaveTo(subElement);
				}

				else if (childElement is TransactionAttributeElement)
				{
					subElement = element.Children.AddNewElement("attribute");
					((TransactionAttributeElement)childElement).SaveTo(subElement);
				}

				else if (childElement is VariableElement)
				{
					subElement = element.Children.AddNewElement("variable");
					((VariableElement)childElement).SaveTo(subElement);
				}

				else if (childElement is TransactionFormColumnsElement)
				{
					subElement = element.Children.AddNewElement("columns");
					((TransactionFormColumnsElement)childElement).SaveTo(subElement);
				}

				else if (childElement is LabelElement)
				{
					subElement = element.Children.AddNewElement("label");
					((LabelElement)childElement).SaveTo(subElement);
				}

				else if (childElement is ActionElement)
				{
					subElement = element.Children.AddNewElement("action");
					((ActionElement)childElement).SaveTo(subElement);
				}

				else if (childElement is TransactionFormRectangleElement)
				{
					subElement = element.Children.AddNewElement("rectangle");
					((TransactionFormRectangleElement)childElement).SaveTo(subElement);
				}

			}

			// InternalPath is read from the target element after its children have been written.
			InternalPath = element.InternalPath;

			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}
		#endregion

		#region Clone

		/// <summary>
		/// Copies each documentation entry and each item through their own Clone methods. Items
		/// pass through Add, so the handler makes the new instance their parent. The copy's own
		/// Parent is left unassigned.
		/// </summary>
		public TransactionFormGridBottomAttributesElement Clone()
		{
			TransactionFormGridBottomAttributesElement tmp = new TransactionFormGridBottomAttributesElement();

			foreach (DocumentationContentElement child in Documentation)
			{
				tmp.Documentation.Add(child.Clone());
			}

			foreach (IPXWorkWithInstanceElement child in this)
			{
				tmp.Add(child.Clone());
			}

			return tmp;
		}

		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			return Clone();
		}
		#endregion

		#region GetElement

		/// <summary>
		/// Resolves a path one segment at a time and consumes the list in place: the handled
		/// segment is removed before delegating, so a caller's list is shortened by the call. An
		/// empty path returns this element.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}

			string currentPart;
			int currentIndex;

			// Splits the first segment into a child name and an index.
			PXWorkWithInstance.ParseChildPath(path[0], out currentPart, out currentIndex);

			path.RemoveAt(0);

			switch (currentPart)
			{
				// The index counts only elements of the named kind. For example, with items [row,
				// attribute, label, attribute], "attribute" with index 1 selects the fourth item.
				// An out-of-range index breaks out of the switch and returns null.
				case "row":
					if (Rows != null && currentIndex >= 0 && currentIndex < Rows.Count)
					{
						return Rows[currentIndex].GetElement(path);
					}
					break;
				case "attribute":
					if (Attributes != null && currentIndex >= 0 && currentIndex < Attributes.Count)
					{
						return Attributes[currentIndex].GetElement(path);
					}
					break;
				case "variable":
					if (Variables != null && currentIndex >= 0 && currentIndex < Variables.Count)
					{
						return Variables[currentIndex].GetElement(path);
					}
					break;
				case "columns":
					if (Columns != null && currentIndex >= 0 && currentIndex < Columns.Count)
					{
						return Columns[currentIndex].GetElement(path);
					}
					break;
				case "label":
					if (Labels != null && currentIndex >= 0 && currentIndex < Labels.Count)
					{
						return Labels[currentIndex].GetElement(path);
					}
					break;
				case "action":
					if (Actions != null && currentIndex >= 0 && currentIndex < Actions.Count)
					{
						return Actions[currentIndex].GetElement(path);
					}
					break;
				case "rectangle":
					if (Rectangles != null && currentIndex >= 0 && currentIndex < Rectangles.Count)
					{
						return Rectangles[currentIndex].GetElement(path);
					}
					break;
				// A bare "documentation" returns the whole block. Otherwise the next segment must
				// parse to "content", and its index selects an entry. Any other name throws, and
				// an index outside the range returns null.
				case "documentation":
					if (path.Count == 0)
					{
						return Documentation;
					}

					string nextPart;
					int nextIndex;

					PXWorkWithInstance.ParseChildPath(path[0], out nextPart, out nextIndex);

					if (nextPart != "content")
					{
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", currentPart + "/" + nextPart, GetType()));
					}

					path.RemoveAt(0);

					if (Documentation != null && nextIndex >= 0 && nextIndex < Documentation.Count)
					{
						return Documentation[nextIndex].GetElement(path);
					}
					return null;
				default:
					// An unknown child name throws instead of returning null, unlike an
					// out-of-range index.
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", currentPart, GetType()));
			}

			return null;
		}

		#endregion

		#region ToString

		public override string ToString()
		{
			return "Bottom Attributes";
		}
		#endregion
	}
}
