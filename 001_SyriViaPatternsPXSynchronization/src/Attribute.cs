/*
 * Holds one attribute reference inside a pattern instance and copies it to and from a
 * PatternInstanceElement of type "Attribute". LoadFrom keeps only the stored KBObjectReference.
 * The Name getter turns that reference into an Attribute on first read through Instance.Model,
 * which walks up the Parent chain, so Parent must be set before Name is read. SaveTo writes the
 * reference back only when it was set explicitly and is non-null. AttributesElement collects these
 * items and, on each add, sets the item's Parent to the instance that owns the collection, so that
 * owner must be assigned before any Add.
 */
using System;
using System.Globalization;
using Artech.Architecture.Common.Objects;
using Artech.Common.Collections;
using Artech.Common.Properties;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXSynchronization
{
	public class AttributeElement : IPXSynchronizationInstanceElement
	{
		protected string m_ElementName;
		/// <summary>
		/// Resolved attribute, filled lazily from m_NameReference while still null.
		/// </summary>
		private Artech.Genexus.Common.Objects.Attribute m_Name;
		/// <summary>
		/// The value LoadFrom and SaveTo read and write; the Name setter keeps it in step with
		/// m_Name.
		/// </summary>
		private KBObjectReference m_NameReference;
		/// <summary>
		/// Stays true until Name is assigned, and while true SaveTo writes nothing for the name.
		/// </summary>
		private bool m_IsNameDefault;
		private IPXSynchronizationInstanceElement m_Parent;
		private string m_InternalPath;
		public AttributeElement()
		{
			this.Initialize();
		}

		public AttributeElement(Artech.Genexus.Common.Objects.Attribute name)
		{
			this.Initialize();
			this.Name = name;
		}

		public void Initialize()
		{
			this.m_ElementName = "<Unknown>";
			this.m_Name = null;
			this.m_NameReference = null;
			this.m_IsNameDefault = true;
		}

		public PXSynchronizationInstance Instance
		{
			get
			{
				// Delegates upward, so with no Parent set this throws a NullReferenceException.
				return Parent.Instance;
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

		public Artech.Genexus.Common.Objects.Attribute Name
		{
			get
			{
				// Resolves only when a reference exists and nothing is cached yet; with a null
				// reference Name stays null.
				if (m_Name == null && m_NameReference != null)
				{
					m_Name = (Artech.Genexus.Common.Objects.Attribute)m_NameReference.GetKBObject(Instance.Model);
				}
				return m_Name;
			}
			set
			{
				this.m_Name = value;
				// Assigning null clears the reference but still marks the name as explicit; SaveTo
				// then skips it only because the value is null.
				this.m_NameReference = value != null ? new KBObjectReference(value) : null;
				this.m_IsNameDefault = false;
			}
		}

		public string NameName
		{
			get
			{
				return Name != null ? Name.Name : null;
			}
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
			if (element.Type != "Attribute") { throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "Attribute")); }
			this.Initialize();
			this.m_ElementName = element.Name;
			// Only the reference is read here; the Attribute object is fetched later by the Name
			// getter.
			this.m_NameReference = element.Attributes.GetPropertyValue<KBObjectReference>("nameReference");
			// The default flag is taken from the element's "name" property.
			this.m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
		}

		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null) { throw new ArgumentNullException("element"); }
			if (element.Type != "Attribute") { throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "Attribute")); }
			element.Initialize();
			// The serializing flag is set silently before the write and reset silently after it,
			// so it brackets the attribute assignment.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			SaveAttribute(element, "nameReference", m_NameReference, m_IsNameDefault);
			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			// Writes only explicit, non-null values; any other value leaves the property
			// untouched.
			if (!isAttDefault && attValue != null) { element.Attributes[attName] = attValue; }
		}

		public AttributeElement Clone()
		{
			// Copies only the name. The clone has no Parent, element name or internal path, and
			// because Name goes through its setter, the clone's name counts as explicitly set.
			return new AttributeElement()
			{
				Name = this.Name
			};
		}

		IPXSynchronizationInstanceElement IPXSynchronizationInstanceElement.Clone()
		{
			return Clone();
		}

		internal object GetElement(System.Collections.Generic.List<string> path)
		{
			// Attributes are leaves: an empty path addresses this element, and any segment left
			// over is an error.
			if (path.Count == 0)
				return this;
			string childElementName = path[0];
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childElementName, this.GetType()));
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.CurrentCulture, "{0}", this.NameName);
		}

	}

	/// <summary>
	/// Collection of AttributeElement owned by a PXSynchronizationInstance; the ItemAdded handler
	/// wired in Initialize gives each added item that instance as its Parent.
	/// </summary>
	public class AttributesElement : BaseCollection<AttributeElement>
	{
		protected string m_ElementName;

		private PXSynchronizationInstance m_Parent;
		internal AttributesElement()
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

		private void Collection_ItemAdded(object sender, CollectionItemEventArgs<AttributeElement> e)
		{
			// The handler throws if no owner is set, so every accepted item has an owner through
			// which its Instance and lazy Name lookup work.
			if (Parent == null) { throw new PatternInstanceException("Parent of AttributesElement must be set before adding elements."); }
			e.Data.Parent = Parent;
		}

		public AttributeElement FindAttribute(Artech.Genexus.Common.Objects.Attribute name)
		{
			return Find(
				delegate(AttributeElement attributeItem)
				{
					// Reading Name on each item tested may resolve that item's pending reference.
					return attributeItem.Name == name;
				}
			);
		}

		public override string ToString()
		{
			return "Attributes";
		}
	}
}
