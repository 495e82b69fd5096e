/*
 * Represents an ordering as a list of OrderAttributeElement entries plus documentation contents,
 * and converts it to and from a pattern element of type Order. The attribute collection's
 * ItemAdded handler sets each added item's Parent to this order. Items added through
 * AddOrderAttribute, LoadFrom or Clone therefore point back here and can reach the instance
 * through Instance. SaveTo writes one orderAttribute child per entry, then a documentation child
 * with content entries, and LoadFrom reads them back the same way. GetElement resolves a parsed
 * path to an attribute, the documentation collection or one of its contents.
 */
using System;
using System.Collections.Generic;
using Artech.Common.Diagnostics;
using Artech.Common.Properties;
using Artech.Common.Collections;
using Artech.Common.Helpers;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;
using Artech.Architecture.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns.Definition;


namespace SyriVia.Patterns.PXParameterRequest
{
	public class OrderElement : IPXParameterRequestInstanceElement
	{

		protected string m_ElementName;
		
		#region Element Properties
		
		private BaseCollection<OrderAttributeElement> m_OrderAttributes;

		private DocumentationElement m_Documentation;
		
		#endregion
		
		private LevelElement m_Parent;
		
		private string m_InternalPath;
		
		#region Constructors and Initializers

		public OrderElement()
		{
			Initialize();
		}
		
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			
			// Each Initialize creates a new collection and attaches the ItemAdded handler to it,
			// so items added after a reload are still given this parent; items in the previous
			// collection are dropped.
			m_OrderAttributes = new BaseCollection<OrderAttributeElement>();
			m_OrderAttributes.ItemAdded += OrderAttributes_ItemAdded;

			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}

		#endregion

		#region Properties

		public PXParameterRequestInstance Instance
		{
			get
			{
				return Parent.Instance;
			}
		}
		
		public LevelElement Parent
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

		public IBaseCollection<OrderAttributeElement> OrderAttributes
		{
			get
			{
				return m_OrderAttributes;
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
	
        #region Definition Support

        public OrderAttributeElement AddOrderAttribute()
		{
			OrderAttributeElement element = new OrderAttributeElement();
			m_OrderAttributes.Add(element);
			return element;
		}
		
		/// <summary>
		/// Builds the entry with its Name already set, so that attribute is flagged non-default.
		/// </summary>
		public OrderAttributeElement AddOrderAttribute(Artech.Genexus.Common.Objects.Attribute name)
		{
			OrderAttributeElement element = new OrderAttributeElement(name);
			m_OrderAttributes.Add(element);
			return element;
		}

		public OrderAttributeElement FindOrderAttribute(Artech.Genexus.Common.Objects.Attribute name)
		{
			// Compares each entry's Name with == against the argument. Reading each Name may
			// resolve its reference, which needs the entry's Instance.
			return OrderAttributes.Find(orderAttributeElement => orderAttributeElement.Name == name);
		}

		private void OrderAttributes_ItemAdded(object sender, CollectionItemEventArgs<OrderAttributeElement> e)
		{
			// Sets the parent link on each item added to the collection;
			// OrderAttributeElement.Parent has only an internal setter.
			e.Data.Parent = this;
		}
		
		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement item = new DocumentationContentElement();
			m_Documentation.Add(item);
			return item;
		}

		#endregion
		
		#region Load and Save Support
		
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
			InternalPath = element.InternalPath;
			
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "Order")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Order"));
			}
			
			Initialize();

			m_ElementName = element.Name;

			// Children are matched by name. Each orderAttribute child becomes an entry in document
			// order, children of documentation become content entries, and any other name is
			// ignored. Each loaded item's own LoadFrom validates its Type.
			foreach (PatternInstanceElement childElement in element.Children)
			{
				switch (childElement.Name)
				{
					case "orderAttribute":
					{
						OrderAttributeElement item = new OrderAttributeElement();
						item.LoadFrom(childElement);
						OrderAttributes.Add(item);
						break;
					}
					case "documentation":
					{
						foreach (PatternInstanceElement childElement1 in childElement.Children)
						{
							DocumentationContentElement item = new DocumentationContentElement();
							item.LoadFrom(childElement1);
							Documentation.Add(item);
						}
						break;
					}
				}
			}
		}

		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "Order")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Order"));
			}
			
			element.Initialize();

			PatternInstanceElement childElement;

			if (m_OrderAttributes != null)
			{
				// Entries are written in collection order, each to a freshly added orderAttribute
				// child, so their order survives a save and reload.
				foreach (OrderAttributeElement item in OrderAttributes)
				{
					childElement = element.Children.AddNewElement("orderAttribute");
					item.SaveTo(childElement);
				}
			}

			if (m_Documentation != null)
			{
				if (m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}
				foreach (DocumentationContentElement item in Documentation)
				{
					childElement = element.Children["documentation"].Children.AddNewElement("content");
					item.SaveTo(childElement);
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
		
		#region Copy Support

		/// <summary>
		/// Deep copy of both collections. Adding the cloned attributes to the clone's collection
		/// fires ItemAdded, so their Parent is the clone. The clone itself has no Parent, and its
		/// ElementName stays "&lt;Unknown&gt;".
		/// </summary>
		public OrderElement Clone()
		{
			OrderElement clone = new OrderElement();
			
			foreach (OrderAttributeElement orderAttribute in OrderAttributes)
			{
				clone.OrderAttributes.Add(orderAttribute.Clone());
			}

			foreach (DocumentationContentElement documentationContent in Documentation)
			{
				clone.Documentation.Add(documentationContent.Clone());
			}
			
			return clone;
		}

	    IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Clone()
	    {
	        return Clone();
	    }

		#endregion
		
		/// <summary>
		/// Example: a first segment parsed as orderAttribute with index 1 is removed, and entry 1
		/// continues with the rest of the path; an empty remainder returns that entry. A negative
		/// or too-large index returns null, while an unknown first name throws. The documentation
		/// branch works the same way as in OrderAttributeElement.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}
			string childName, indexName;
			int childIndex;
			PXParameterRequestInstance.ParseChildPath(path[0], out childName, out childIndex);
			path.RemoveAt(0);
			switch (childName)
			{
				case "orderAttribute":
				{
					if (OrderAttributes != null && childIndex >= 0 && childIndex < OrderAttributes.Count)
					{
						return OrderAttributes[childIndex].GetElement(path);
					}
					return null;
				}
				case "documentation":
				{
					if (path.Count == 0)
					{
						return Documentation;
					}
					PXParameterRequestInstance.ParseChildPath(path[0], out indexName, out childIndex);
					if (indexName != "content")
					{
						throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName + "/" + indexName, GetType()));
					}
					path.RemoveAt(0);
					if (Documentation != null && childIndex >= 0 && childIndex < Documentation.Count)
					{
						return Documentation[childIndex].GetElement(path);
					}
					return null;
				}
			}
			throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName, GetType()));
		}
		
		#region Object ToString
		
		public override string ToString()
		{
			return String.Format("Order");
		}
		
		#endregion
	}

}
