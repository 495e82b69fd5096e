/*
 * Holds an ordered, mixed list of transaction attributes and variables, plus a documentation
 * block, beneath a TransactionFormGridElement parent. Both kinds go into one m_Items collection,
 * whose ItemAdded handler sets the child's Parent and rejects every other type. Attributes and
 * Variables are filtered snapshots of that list. LoadFrom and SaveTo convert to and from a
 * PatternInstanceElement of type "TransactionFormGridColumnAttributes" using the tags "attribute",
 * "variable" and "documentation", and GetElement follows a path of those tags to a nested element.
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
	public class TransactionFormGridColumnAttributesElement : IEnumerable<IPXWorkWithInstanceElement>, IPXWorkWithInstanceElement
	{
		protected string m_ElementName;
		private DocumentationElement m_Documentation;
		/// <summary>
		/// Single store for attributes and variables in insertion order; enumeration, the filtered
		/// properties and SaveTo all follow this order.
		/// </summary>
		private BaseCollection<IPXWorkWithInstanceElement> m_Items;
		private TransactionFormGridElement m_Parent;

		public TransactionFormGridColumnAttributesElement()
		{
			Initialize();
		}

		/// <summary>
		/// Recreates the documentation block and the item collection and subscribes Items_ItemAdded
		/// on the new collection, which every add relies on to set Parent. LoadFrom calls this, so
		/// loading discards earlier content.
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
				// Delegates to the parent and throws if Parent has not been assigned.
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

		public IBaseCollection<TransactionAttributeElement> Attributes
		{
			get
			{
				// A new read-only snapshot is built on every access, keeping attribute order;
				// later additions are not reflected in a copy already taken.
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

		public DocumentationElement Documentation
		{
			get
			{
				return m_Documentation;
			}
		}

		/// <summary>
		/// The live collection, so adding through it still runs the type check in Items_ItemAdded.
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
		/// Only TransactionAttributeElement and VariableElement are accepted; the handler throws
		/// PatternInstanceException for any other type.
		/// </summary>
		public void Add(IPXWorkWithInstanceElement item)
		{
			m_Items.Add(item);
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

		/// <summary>
		/// Scans the attribute snapshot, comparing each element's Name with the given attribute
		/// using ==.
		/// </summary>
		public TransactionAttributeElement FindTransactionAttribute(Artech.Genexus.Common.Objects.Attribute name)
		{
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


		/// <summary>
		/// Entries go into m_Documentation, separate from m_Items, so enumeration does not return
		/// them.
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
		/// Runs after each addition to m_Items. It makes this element the child's Parent for the
		/// two supported kinds and otherwise throws, naming both types.
		/// </summary>
		private void Items_ItemAdded(object sender, CollectionItemEventArgs<IPXWorkWithInstanceElement> e)
		{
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

			if (element.Type != "TransactionFormGridColumnAttributes")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "TransactionFormGridColumnAttributes"));
			}

			Initialize();

			m_ElementName = element.Name;

			// Children are dispatched by tag name and loaded before Add. Unknown names are
			// skipped, and item order follows the source.
			foreach (PatternInstanceElement childElement in element.Children)
			{
				switch (childElement.Name)
				{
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
					case "documentation":
						// Every child under documentation becomes a content entry, regardless of
						// its name.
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

			if (element.Type != "TransactionFormGridColumnAttributes")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "TransactionFormGridColumnAttributes"));
			}

			element.Initialize();

			PatternInstanceElement subElement;

			// The documentation node is only created when entries exist, and the loop below then
			// finds it by name.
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

			// Tags match the ones LoadFrom reads, so the kinds and the order of items survive a
			// save and reload.
			foreach (IPXWorkWithInstanceElement childElement in m_Items)
			{
				if (childElement is TransactionAttributeElement)
				{
					subElement = element.Children.AddNewElement("attribute");
					((TransactionAttributeElement)childElement).SaveTo(subElement);
				}

				else if (childElement is VariableElement)
				{
					subElement = element.Children.AddNewElement("variable");
					((VariableElement)childElement).SaveTo(subElement);
				}

			}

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
		/// Copies documentation entries and items through their Clone methods. Adding the items
		/// runs the handler, so the new instance becomes their parent, while its own Parent stays
		/// unassigned.
		/// </summary>
		public TransactionFormGridColumnAttributesElement Clone()
		{
			TransactionFormGridColumnAttributesElement tmp = new TransactionFormGridColumnAttributesElement();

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
		/// Consumes the path list in place, one segment per level; an empty path returns this
		/// element.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}

			string currentPart;
			int currentIndex;

			PXWorkWithInstance.ParseChildPath(path[0], out currentPart, out currentIndex);

			path.RemoveAt(0);

			switch (currentPart)
			{
				// The index counts attributes only. For example, with items [variable, attribute,
				// attribute], "attribute" with index 0 selects the second item. An out-of-range
				// index returns null.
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
				// A bare "documentation" returns the block; otherwise the next segment must parse
				// to "content", or the call throws.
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
					// Unknown names throw, whereas an index outside the range yields null.
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", currentPart, GetType()));
			}

			return null;
		}

		#endregion

		#region ToString

		public override string ToString()
		{
			return "Column Attributes";
		}
		#endregion
	}
}
