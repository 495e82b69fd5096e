/*
 * Represents one entry of an ordering: a knowledge-base Attribute, a description, a sort direction
 * and a collection of documentation contents. The Attribute is kept both as a resolved object and
 * as a KBObjectReference. LoadFrom restores only the reference, and the Name getter resolves it
 * lazily through Instance.Model, which climbs Parent to the owning instance. LoadFrom and SaveTo
 * convert between this object and a pattern element of type OrderAttribute, and documentation is
 * written as a "documentation" child holding one "content" element per entry. GetElement follows a
 * parsed path down into those contents.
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
	public class OrderAttributeElement : IPXParameterRequestInstanceElement
	{

		protected string m_ElementName;
		
		#region Element Properties
		
		/// <summary>
		/// Cached resolved attribute; after LoadFrom it stays null until Name is first read.
		/// </summary>
		private Artech.Genexus.Common.Objects.Attribute m_Name;
		
		/// <summary>
		/// Persistent form of the attribute; SaveTo writes this under nameReference, not the
		/// object.
		/// </summary>
		private KBObjectReference m_NameReference;

		private bool m_IsNameDefault;
		
		private string m_Description;
		
		private bool m_IsDescriptionDefault;
		
		private bool m_Ascending;
		
		private bool m_IsAscendingDefault;
		
		private DocumentationElement m_Documentation;
		
		#endregion
		
		private OrderElement m_Parent;
		
		private string m_InternalPath;
		
		#region Constructors and Initializers

		public OrderAttributeElement()
		{
			Initialize();
		}
		
		/// <summary>
		/// Goes through the Name setter, so the reference is built and the name is flagged as
		/// non-default.
		/// </summary>
		public OrderAttributeElement(Artech.Genexus.Common.Objects.Attribute name)
		{
			Initialize();
    		Name = name;
		}
		
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			
			m_Name = null;
			m_NameReference = null;
			m_IsNameDefault = true;

			m_Description = "";
			m_IsDescriptionDefault = true;

			m_Ascending = true;
			m_IsAscendingDefault = true;

			// A new, empty collection owned by this element replaces the old one, so LoadFrom
			// always starts from no contents.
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
		
		public OrderElement Parent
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

		public Artech.Genexus.Common.Objects.Attribute Name
		{
			get
			{
				// Resolves the stored reference on the first read and caches the result. This
				// needs Instance, so Parent must lead to an instance.
				if (m_Name == null && m_NameReference != null)
				{
					m_Name = (Artech.Genexus.Common.Objects.Attribute)m_NameReference.GetKBObject(Instance.Model);
				}
				return m_Name;
			}
			set
			{
				m_Name = value;
				// Keeps the object and the reference in step. Assigning null clears both but still
				// marks the name non-default; SaveAttribute then skips the null reference.
				m_NameReference = (value != null ? new KBObjectReference(value) : null);
				m_IsNameDefault = false;
			}
		}
		
		public string NameName
		{
			get
			{
				// Null when Name is null; reading it may trigger the lazy resolution in Name.
				return (Name != null ? Name.Name : null);
			}
		}

		public string Description
		{
			get
			{
				return m_Description;
			}
			set
			{
				m_Description = value;
				m_IsDescriptionDefault = false;
			}
		}
		
		public bool Ascending
		{
			get
			{
				return m_Ascending;
			}
			set
			{
				m_Ascending = value;
				m_IsAscendingDefault = false;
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
			if (element.Type != "OrderAttribute")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "OrderAttribute"));
			}
			
			Initialize();

			m_ElementName = element.Name;

			// Only the reference is loaded; m_Name stays null from Initialize, so the first Name
			// read resolves it.
			m_NameReference = element.Attributes.GetPropertyValue<KBObjectReference>("nameReference");
			m_IsNameDefault = element.Attributes.IsPropertyDefault("name");

			m_Description = element.Attributes.GetPropertyValue<string>("description");
			m_IsDescriptionDefault = element.Attributes.IsPropertyDefault("description");

			m_Ascending = element.Attributes.GetPropertyValue<bool>("ascending");
			m_IsAscendingDefault = element.Attributes.IsPropertyDefault("ascending");

			// Child elements with names other than "documentation" are ignored. Every child of
			// "documentation" is loaded as a content entry, and
			// DocumentationContentElement.LoadFrom throws if its Type does not match.
			foreach (PatternInstanceElement childElement in element.Children)
			{
				switch (childElement.Name)
				{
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
			if (element.Type != "OrderAttribute")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "OrderAttribute"));
			}
			
			element.Initialize();

			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			SaveAttribute(element, "nameReference", m_NameReference, m_IsNameDefault);
			SaveAttribute(element, "description", m_Description, m_IsDescriptionDefault);
			// m_Ascending is boxed, so the value is never null and only its default flag decides
			// whether it is written.
			SaveAttribute(element, "ascending", m_Ascending, m_IsAscendingDefault);

			// The documentation child is created only when there is at least one entry. Each entry
			// is then saved under it as its own content element, in collection order; with zero
			// entries the loop does nothing.
			if (m_Documentation != null)
			{
				if (m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}
				foreach (DocumentationContentElement item in Documentation)
				{
					PatternInstanceElement childElement = element.Children["documentation"].Children.AddNewElement("content");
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
		/// Documentation entries are cloned one by one. Reading Name on the source may resolve its
		/// reference. Assigning it on the clone builds a fresh KBObjectReference, and the setters
		/// flag every property non-default. The clone has no Parent.
		/// </summary>
		public OrderAttributeElement Clone()
		{
			OrderAttributeElement clone = new OrderAttributeElement();
			
			clone.Name = Name;
			clone.Description = Description;
			clone.Ascending = Ascending;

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
		/// Consumes path in place: each matched segment is removed before recursing. Under
		/// documentation, a path that ends there returns the collection itself. Otherwise the next
		/// segment must parse to the name content, and an index outside 0..Count-1 returns null
		/// instead of throwing. Any other first segment throws.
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
			// Shows the attribute name; a null NameName formats as an empty string.
			return String.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}", NameName);
		}
		
		#endregion
	}

}
