/*
 * Groups four lists of key attributes (global, parent, entity and public keys) under one element
 * of type "TableKeys" and converts them to and from a PatternInstanceElement tree. Initialize
 * builds the four collections and gives each this element as Parent and the child name used when
 * saving, so later adds succeed and each added AttributeElement gets this element as its Parent.
 * LoadFrom rebuilds the lists from the matching children, SaveTo writes one child per non-empty
 * list, and GetElement walks a path of segments down to a list or to one attribute.
 */
using System;
using Artech.Architecture.Common.Objects;
using Artech.Common.Collections;
using Artech.Common.Properties;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXSynchronization
{
	public class TableKeysElement : IPXSynchronizationInstanceElement
	{
		protected string m_ElementName;

		/// <summary>
		/// Initialize always replaces these, so any list obtained from the key properties before a
		/// LoadFrom refers to a discarded collection.
		/// </summary>
		private GlobalKeysElement m_GlobalKeys;
		private ParentKeysElement m_ParentKeys;
		private EntityKeysElement m_EntityKeys;
		private PublicKeysElement m_PublicKeys;
		private PXSynchronizationInstance m_Parent;
		private string m_InternalPath;
		public TableKeysElement()
		{
			this.Initialize();
		}

		/// <summary>
		/// Parent is set on each collection before anything is added, because their ItemAdded
		/// handlers throw without it. The element names match the child names LoadFrom and SaveTo
		/// use.
		/// </summary>
		public void Initialize()
		{
			this.m_ElementName = "<Unknown>";
			this.m_GlobalKeys = new GlobalKeysElement();
			this.m_GlobalKeys.Parent = this;
			this.m_GlobalKeys.ElementName = "globalKeys";
			this.m_ParentKeys = new ParentKeysElement();
			this.m_ParentKeys.Parent = this;
			this.m_ParentKeys.ElementName = "parentKeys";
			this.m_EntityKeys = new EntityKeysElement();
			this.m_EntityKeys.Parent = this;
			this.m_EntityKeys.ElementName = "entityKeys";
			this.m_PublicKeys = new PublicKeysElement();
			this.m_PublicKeys.Parent = this;
			this.m_PublicKeys.ElementName = "publicKeys";
		}

		public PXSynchronizationInstance Instance
		{
			get
			{
				// Parent is the owning instance, and with none set this throws. Name resolution on
				// attributes in the key lists fails too, because their Parent is this element.
				return ((IPXSynchronizationInstanceElement)Parent).Instance;
			}
		}

		public PXSynchronizationInstance Parent
		{
			get
			{
				return this.m_Parent;
			}
			internal set
			{
				this.m_Parent = value;
			}
		}
		IPXSynchronizationInstanceElement IPXSynchronizationInstanceElement.Parent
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
				return this.m_ElementName;
			}
		}

		public GlobalKeysElement GlobalKeys
		{
			get
			{
				return this.m_GlobalKeys;
			}
		}

		public ParentKeysElement ParentKeys
		{
			get
			{
				return this.m_ParentKeys;
			}
		}

		public EntityKeysElement EntityKeys
		{
			get
			{
				return this.m_EntityKeys;
			}
		}

		public PublicKeysElement PublicKeys
		{
			get
			{
				return this.m_PublicKeys;
			}
		}

		/// <summary>
		/// Both AddAttribute overloads add to the global keys, and the collection's ItemAdded
		/// handler makes this element the new item's Parent.
		/// </summary>
		public AttributeElement AddAttribute()
		{
			AttributeElement element = new AttributeElement();
			this.m_GlobalKeys.Add(element);
			return element;
		}

		public AttributeElement AddAttribute(Artech.Genexus.Common.Objects.Attribute name)
		{
			AttributeElement element = new AttributeElement(name);
			this.m_GlobalKeys.Add(element);
			return element;
		}

		/// <summary>
		/// Searches only the global keys. Reading Name on each item may resolve its pending
		/// reference, which needs Parent and Instance to be available.
		/// </summary>
		public AttributeElement FindAttribute(Artech.Genexus.Common.Objects.Attribute name)
		{
			return GlobalKeys.Find(
				delegate(AttributeElement attributeElement)
				{
					return attributeElement.Name == name;
				}
			);
		}

		/// <summary>
		/// Parent-key version of AddAttribute; the same add-and-find trio repeats below for entity
		/// keys and public keys.
		/// </summary>
		public AttributeElement AddParentKey()
		{
			AttributeElement element = new AttributeElement();
			m_ParentKeys.Add(element);
			return element;
		}

		public AttributeElement AddParentKey(Artech.Genexus.Common.Objects.Attribute name)
		{
			AttributeElement element = new AttributeElement(name);
			m_ParentKeys.Add(element);
			return element;
		}

		public AttributeElement FindParentKey(Artech.Genexus.Common.Objects.Attribute name)
		{
			return ParentKeys.Find(
				delegate(AttributeElement attributeElement)
				{
					return attributeElement.Name == name;
				}
			);
		}

		/// <summary>
		/// Entity keys live in a collection whose owner is typed as the interface; the item still
		/// gets this element as its Parent.
		/// </summary>
		public AttributeElement AddEntityKey()
		{
			AttributeElement element = new AttributeElement();
			this.m_EntityKeys.Add(element);
			return element;
		}

		public AttributeElement AddEntityKey(Artech.Genexus.Common.Objects.Attribute name)
		{
			AttributeElement element = new AttributeElement(name);
			this.m_EntityKeys.Add(element);
			return element;
		}

		public AttributeElement FindEntityKey(Artech.Genexus.Common.Objects.Attribute name)
		{
			return EntityKeys.Find(
				delegate(AttributeElement attributeElement)
				{
					return attributeElement.Name == name;
				}
			);
		}

		public AttributeElement AddPublicKey()
		{
			AttributeElement element = new AttributeElement();
			this.m_PublicKeys.Add(element);
			return element;
		}

		public AttributeElement AddPublicKey(Artech.Genexus.Common.Objects.Attribute name)
		{
			AttributeElement element = new AttributeElement(name);
			this.m_PublicKeys.Add(element);
			return element;
		}

		public AttributeElement FindPublicKey(Artech.Genexus.Common.Objects.Attribute name)
		{
			return PublicKeys.Find(
				delegate(AttributeElement attributeElement)
				{
					return attributeElement.Name == name;
				}
			);
		}

		public string InternalPath
		{
			get
			{
				return this.m_InternalPath;
			}
			internal set
			{
				this.m_InternalPath = value;
			}
		}

		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			if (element == null) { throw new ArgumentNullException("element"); }
			if (element.Type != "TableKeys") { throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "TableKeys")); }
			// Initialize replaces all four collections, so loading never merges with earlier
			// contents.
			this.Initialize();
			this.m_ElementName = element.Name;
			// Children are matched by name, and any name other than the four key groups is
			// ignored.
			foreach (PatternInstanceElement e in element.Children)
			{
				switch (e.Name)
				{
					case "globalKeys":
						{
							foreach (PatternInstanceElement tmpElement in e.Children)
							{
								AttributeElement pXElement = new AttributeElement();
								// Each child must be of type "Attribute"; otherwise this throws,
								// leaving the items already added in place.
								pXElement.LoadFrom(tmpElement);
								this.GlobalKeys.Add(pXElement);
							}
							break;
						}

					case "parentKeys":
						{
							foreach (PatternInstanceElement tmpElement in e.Children)
							{
								AttributeElement pXElement = new AttributeElement();
								pXElement.LoadFrom(tmpElement);
								this.ParentKeys.Add(pXElement);
							}
							break;
						}

					case "entityKeys":
						{
							foreach (PatternInstanceElement tmpElement in e.Children)
							{
								AttributeElement pXElement = new AttributeElement();
								pXElement.LoadFrom(tmpElement);
								this.EntityKeys.Add(pXElement);
							}
							break;
						}

					case "publicKeys":
						{
							foreach (PatternInstanceElement tmpElement in e.Children)
							{
								AttributeElement pXElement = new AttributeElement();
								pXElement.LoadFrom(tmpElement);
								this.PublicKeys.Add(pXElement);
							}
							break;
						}
				}
			}
		}

		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null) { throw new ArgumentNullException("element"); }
			if (element.Type != "TableKeys") { throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "TableKeys")); }
			element.Initialize();
			if (this.m_GlobalKeys != null)
			{
				// A group child is created only for a non-empty list. The loop below looks it up
				// only when there is at least one item, so an empty list leaves nothing in the
				// saved tree.
				if (this.m_GlobalKeys.Count > 0) { element.Children.AddNewElement("globalKeys"); }
				foreach (AttributeElement item in GlobalKeys)
				{
					// Each item gets its own new "attribute" child under the group and serializes
					// itself into it.
					PatternInstanceElement subElement = element.Children["globalKeys"].Children.AddNewElement("attribute");
					item.SaveTo(subElement);
				}
			}
			if (this.m_ParentKeys != null)
			{
				if (this.m_ParentKeys.Count > 0) { element.Children.AddNewElement("parentKeys"); }
				foreach (AttributeElement item in ParentKeys)
				{
					PatternInstanceElement subElement = element.Children["parentKeys"].Children.AddNewElement("attribute");
					item.SaveTo(subElement);
				}
			}
			if (this.m_EntityKeys != null)
			{
				if (this.m_EntityKeys.Count > 0) { element.Children.AddNewElement("entityKeys"); }
				foreach (AttributeElement item in EntityKeys)
				{
					PatternInstanceElement subElement = element.Children["entityKeys"].Children.AddNewElement("attribute");
					item.SaveTo(subElement);
				}
			}
			if (this.m_PublicKeys != null)
			{
				if (this.m_PublicKeys.Count > 0) { element.Children.AddNewElement("publicKeys"); }
				foreach (AttributeElement item in PublicKeys)
				{
					PatternInstanceElement subElement = element.Children["publicKeys"].Children.AddNewElement("attribute");
					item.SaveTo(subElement);
				}
			}
			// InternalPath is taken after the element has been written.
			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null) { element.Attributes[attName] = attValue; }
		}

		/// <summary>
		/// Deep copy made by cloning each attribute. The copy's new collections already have their
		/// Parent, so the adds succeed, but the copy itself has no Parent and no InternalPath.
		/// </summary>
		public TableKeysElement Clone()
		{
			TableKeysElement toReturn = new TableKeysElement();
			foreach (AttributeElement val in GlobalKeys)
			{
				toReturn.GlobalKeys.Add(val.Clone());
			}
			foreach (AttributeElement val in ParentKeys)
			{
				toReturn.ParentKeys.Add(val.Clone());
			}
			foreach (AttributeElement val in EntityKeys)
			{
				toReturn.EntityKeys.Add(val.Clone());
			}
			foreach (AttributeElement val in PublicKeys)
			{
				toReturn.PublicKeys.Add(val.Clone());
			}
			return toReturn;
		}

		IPXSynchronizationInstanceElement IPXSynchronizationInstanceElement.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// Consumes the list in place: each resolved segment is removed before delegating, so the
		/// caller's list gets shorter.
		/// </summary>
		internal object GetElement(System.Collections.Generic.List<string> path)
		{
			if (path.Count == 0)
				return this;
			string childElementName;
			int childElementIndex;
			// Only the name part of the first segment chooses the group.
			PXSynchronizationInstance.ParseChildPath(path[0], out childElementName, out childElementIndex);
			path.RemoveAt(0);
			switch (childElementName)
			{
				case "globalKeys":
					{
						// A path that ends at the group returns the collection itself rather than
						// an attribute.
						if (path.Count == 0)
						{
							return this.GlobalKeys;
						}
						string _childElementName;
						int _childElementIndex;
						PXSynchronizationInstance.ParseChildPath(path[0], out _childElementName, out _childElementIndex);
						// Inside a group the only valid child name is "attribute", and the error
						// message names both segments.
						if (_childElementName != "attribute")
						{
							throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childElementName + "/" + _childElementName, this.GetType()));
						}
						path.RemoveAt(0);
						// Example: segments naming "globalKeys" and then "attribute" with index 1
						// leave an empty path, so GlobalKeys[1].GetElement returns that
						// AttributeElement. With only one global key, index 1 fails the bounds
						// check and the result is null rather than an exception. Any further
						// segment makes the attribute throw.
						return this.GlobalKeys != null && _childElementIndex >= 0 && _childElementIndex < this.GlobalKeys.Count ? this.GlobalKeys[_childElementIndex].GetElement(path) : null;
					}

				case "parentKeys":
					{
						if (path.Count == 0)
						{
							return this.ParentKeys;
						}
						string _childElementName;
						int _childElementIndex;
						PXSynchronizationInstance.ParseChildPath(path[0], out _childElementName, out _childElementIndex);
						if (_childElementName != "attribute")
						{
							throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childElementName + "/" + _childElementName, this.GetType()));
						}
						path.RemoveAt(0);
						// Same resolution as for global keys, applied to the parent keys.
						return this.ParentKeys != null && _childElementIndex >= 0 && _childElementIndex < this.ParentKeys.Count ? this.ParentKeys[_childElementIndex].GetElement(path) : null;
					}

				case "entityKeys":
					{
						if (path.Count == 0)
						{
							return this.EntityKeys;
						}
						string _childElementName;
						int _childElementIndex;
						PXSynchronizationInstance.ParseChildPath(path[0], out _childElementName, out _childElementIndex);
						if (_childElementName != "attribute")
						{
							throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childElementName + "/" + _childElementName, this.GetType()));
						}
						path.RemoveAt(0);
						return this.EntityKeys != null && _childElementIndex >= 0 && _childElementIndex < this.EntityKeys.Count ? this.EntityKeys[_childElementIndex].GetElement(path) : null;
					}

				case "publicKeys":
					{
						if (path.Count == 0)
						{
							return this.PublicKeys;
						}
						string _childElementName;
						int _childElementIndex;
						PXSynchronizationInstance.ParseChildPath(path[0], out _childElementName, out _childElementIndex);
						if (_childElementName != "attribute")
						{
							throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childElementName + "/" + _childElementName, this.GetType()));
						}
						path.RemoveAt(0);
						return this.PublicKeys != null && _childElementIndex >= 0 && _childElementIndex < this.PublicKeys.Count ? this.PublicKeys[_childElementIndex].GetElement(path) : null;
					}
			}
			// A group name not handled by the switch ends here.
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childElementName, this.GetType()));
		}

		public override string ToString()
		{
			return "Synchronization Table Keys";
		}

	}

	/// <summary>
	/// Collection owned by a TableKeysElement; its ItemAdded handler gives each added attribute the
	/// table keys element, not this collection, as Parent.
	/// </summary>
	public class GlobalKeysElement : BaseCollection<AttributeElement>
	{
		protected string m_ElementName;

		private TableKeysElement m_Parent;
		internal GlobalKeysElement()
		{
			this.Initialize();
		}

		private void Initialize()
		{
			this.m_ElementName = "<Unknown>";
			this.ItemAdded += new EventHandler<CollectionItemEventArgs<AttributeElement>>(this.Collection_ItemAdded);
		}

		internal string ElementName
		{
			get
			{
				return this.m_ElementName;
			}
			set
			{
				this.m_ElementName = value;
			}
		}

		public TableKeysElement Parent
		{
			get
			{
				return this.m_Parent;
			}
			internal set
			{
				this.m_Parent = value;
			}
		}

		private void Collection_ItemAdded(object sender, CollectionItemEventArgs<AttributeElement> e)
		{
			// Throws when the collection was built outside TableKeysElement.Initialize and Parent
			// was never set.
			if (Parent == null) { throw new PatternInstanceException("Parent of GlobalKeysElement must be set before adding elements."); }
			e.Data.Parent = Parent;
		}

		/// <summary>
		/// Same lookup as TableKeysElement.FindAttribute: compares the resolved Name of each item
		/// with == against the argument.
		/// </summary>
		public AttributeElement FindAttribute(Artech.Genexus.Common.Objects.Attribute name)
		{
			return Find(
				delegate(AttributeElement attributeItem)
				{
					return attributeItem.Name == name;
				}
			);
		}

		public override string ToString()
		{
			return "Global Keys";
		}
	}

	/// <summary>
	/// Same contract as GlobalKeysElement, applied to parent keys.
	/// </summary>
	public class ParentKeysElement : BaseCollection<AttributeElement>
	{
		protected string m_ElementName;

		private TableKeysElement m_Parent;
		internal ParentKeysElement()
		{
			this.Initialize();
		}

		private void Initialize()
		{
			this.m_ElementName = "<Unknown>";
			this.ItemAdded += new EventHandler<CollectionItemEventArgs<AttributeElement>>(this.Collection_ItemAdded);
		}

		internal string ElementName
		{
			get
			{
				return this.m_ElementName;
			}
			set
			{
				this.m_ElementName = value;
			}
		}

		public TableKeysElement Parent
		{
			get
			{
				return this.m_Parent;
			}
			internal set
			{
				this.m_Parent = value;
			}
		}

		private void Collection_ItemAdded(object sender, CollectionItemEventArgs<AttributeElement> e)
		{
			if (Parent == null) { throw new PatternInstanceException("Parent of ParentKeysElement must be set before adding elements."); }
			e.Data.Parent = Parent;
		}

		public AttributeElement FindAttribute(Artech.Genexus.Common.Objects.Attribute name)
		{
			return Find(
				delegate(AttributeElement attributeItem)
				{
					return attributeItem.Name == name;
				}
			);
		}

		public override string ToString()
		{
			return "Parent Keys";
		}
	}

	/// <summary>
	/// Unlike the other key lists, its owner is typed as the interface, so any
	/// IPXSynchronizationInstanceElement may own it.
	/// </summary>
	public class EntityKeysElement : BaseCollection<AttributeElement>
	{
		protected string m_ElementName;

		private IPXSynchronizationInstanceElement m_Parent;
		internal EntityKeysElement()
		{
			this.Initialize();
		}

		private void Initialize()
		{
			this.m_ElementName = "<Unknown>";
			this.ItemAdded += new EventHandler<CollectionItemEventArgs<AttributeElement>>(this.Collection_ItemAdded);
		}

		internal string ElementName
		{
			get
			{
				return this.m_ElementName;
			}
			set
			{
				this.m_ElementName = value;
			}
		}

		public IPXSynchronizationInstanceElement Parent
		{
			get
			{
				return this.m_Parent;
			}
			internal set
			{
				this.m_Parent = value;
			}
		}

		private void Collection_ItemAdded(object sender, CollectionItemEventArgs<AttributeElement> e)
		{
			if (Parent == null) { throw new PatternInstanceException("Parent of EntityKeysElement must be set before adding elements."); }
			// The added item's Parent becomes the owner, so the item's Instance and Name lookup go
			// through the owner's Instance.
			e.Data.Parent = Parent;
		}

		public AttributeElement FindAttribute(Artech.Genexus.Common.Objects.Attribute name)
		{
			return Find(
				delegate(AttributeElement attributeItem)
				{
					return attributeItem.Name == name;
				}
			);
		}

		public override string ToString()
		{
			return "Entity Keys";
		}
	}

	/// <summary>
	/// Same contract as GlobalKeysElement, applied to public keys.
	/// </summary>
	public class PublicKeysElement : BaseCollection<AttributeElement>
	{
		protected string m_ElementName;

		private TableKeysElement m_Parent;
		internal PublicKeysElement()
		{
			this.Initialize();
		}

		private void Initialize()
		{
			this.m_ElementName = "<Unknown>";
			this.ItemAdded += new EventHandler<CollectionItemEventArgs<AttributeElement>>(this.Collection_ItemAdded);
		}

		internal string ElementName
		{
			get
			{
				return this.m_ElementName;
			}
			set
			{
				this.m_ElementName = value;
			}
		}

		public TableKeysElement Parent
		{
			get
			{
				return this.m_Parent;
			}
			internal set
			{
				this.m_Parent = value;
			}
		}

		private void Collection_ItemAdded(object sender, CollectionItemEventArgs<AttributeElement> e)
		{
			// As in the other key lists, Parent must come from TableKeysElement.Initialize before
			// the first Add.
			if (Parent == null) { throw new PatternInstanceException("Parent of PublicKeysElement must be set before adding elements."); }
			e.Data.Parent = Parent;
		}

		public AttributeElement FindAttribute(Artech.Genexus.Common.Objects.Attribute name)
		{
			return Find(
				delegate(AttributeElement attributeItem)
				{
					return attributeItem.Name == name;
				}
			);
		}

		public override string ToString()
		{
			return "Public Keys";
		}
	}
}
