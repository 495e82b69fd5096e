/*
 * Models one attribute entry of an advanced search filter. It holds a knowledge-base attribute, a
 * description, a type ("Standard" or "Range"), an expression, a default value, range bounds and an
 * All flag. Each value is paired with an "is default" flag: setters clear the flag, LoadFrom reads
 * value and flag from a PatternInstanceElement, and SaveTo writes back only values that are
 * non-default and non-null. The attribute is kept both as a resolved object and as a
 * KBObjectReference. The object is resolved from the reference on first read, through Parent's
 * Instance model, so Parent must be set first; the owning FilterAdvancedSearchElement sets it when
 * the entry is added.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Artech.Packages.Patterns.Objects;

using Artech.Architecture.Common.Descriptors;

using Artech.Common.Collections;
using Artech.Common.Helpers;
using Artech.Common.Properties;
using Artech.Architecture.UI.Framework.Services;
using UI_Framework = Artech.Architecture.UI.Framework;
using Common_Objects = Artech.Architecture.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Genexus.Common.Objects;

using Artech.Architecture.UI.Framework;
using Artech.Architecture.Common.Packages;
using Artech.Common.Framework.Commands;

using Attribute = Artech.Genexus.Common.Objects.Attribute;
using Artech.Udm.Framework;
using Artech.Genexus.Common;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Services;
using SyriVia.Patterns.PXTools;

namespace SyriVia.Patterns.PXWorkWith
{
	public class FilterAdvancedSearchAttributeElement : IPXWorkWithInstanceElement
	{
		protected String m_ElementName;
		/// <summary>
		/// Cached resolved attribute; null until assigned or resolved from m_NameReference by the
		/// Name getter.
		/// </summary>
		Attribute m_Name;
		/// <summary>
		/// Persisted form of the attribute; this, not m_Name, is what LoadFrom reads and SaveTo
		/// writes.
		/// </summary>
		KBObjectReference m_NameReference;
		/// <summary>
		/// Each m_Is...Default flag stays true until the matching setter runs, and decides whether
		/// SaveTo writes the value.
		/// </summary>
		bool m_IsNameDefault;
		String m_Description;
		bool m_IsDescriptionDefault;
		String m_Type;
		bool m_IsTypeDefault;
		String m_Expression;
		bool m_IsExpressionDefault;
		String m_Default;
		bool m_IsDefaultDefault;
		String m_DefaultBeginRange;
		bool m_IsDefaultBeginRangeDefault;
		String m_DefaultEndRange;
		bool m_IsDefaultEndRangeDefault;
		bool m_All;
		bool m_IsAllDefault;
		/// <summary>
		///  Parent element.
		/// </summary>
		FilterAdvancedSearchElement m_Parent;
		String m_InternalPath;

		/// <summary>
		/// Leaves every property at its Initialize value, with all default flags true.
		/// </summary>
		public FilterAdvancedSearchAttributeElement()
		{
			Initialize();
		}

		/// <summary>
		/// Going through the Name setter builds the reference and marks the name as explicitly set,
		/// even when name is null.
		/// </summary>
		public FilterAdvancedSearchAttributeElement(Attribute name)
		{
			Initialize();
			Name = name;
		}

		/// <summary>
		/// Resets every value and sets every default flag to true; after this SaveTo writes
		/// nothing. LoadFrom calls it so values from an earlier load cannot survive.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_Name = null;
			m_NameReference = null;
			m_IsNameDefault = true;
			m_Description = "";
			m_IsDescriptionDefault = true;
			// Same text as TypeValue.Standard.
			m_Type = "Standard";
			m_IsTypeDefault = true;
			m_Expression = "";
			m_IsExpressionDefault = true;
			m_Default = "";
			m_IsDefaultDefault = true;
			m_DefaultBeginRange = "";
			m_IsDefaultBeginRangeDefault = true;
			m_DefaultEndRange = "";
			m_IsDefaultEndRangeDefault = true;
			m_All = false;
			m_IsAllDefault = true;
		}

		/// <summary>
		/// Gets the Instance that owns this element.
		/// </summary>
		public PXWorkWithInstance Instance
		{
			get
			{
				// Walks up through Parent; with no Parent set this throws NullReferenceException.
				return ((IPXWorkWithInstanceElement)Parent).Instance;
			}
		}

		/// <summary>
		///  Parent element.
		/// </summary>
		public FilterAdvancedSearchElement Parent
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
		/// <summary>
		/// Parent element.
		/// </summary>
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
		{
			get
			{
				return Parent;
			}
		}

		/// <summary>
		/// Element's name.
		/// </summary>
		internal String ElementName
		{
			get
			{
				return m_ElementName;
			}
		}

		public Attribute Name
		{
			get
			{
				// Resolves only when no object is cached and a reference exists, then caches it. A
				// null result leaves m_Name null, so the lookup repeats on the next read. Needs
				// the parent chain to reach an instance.
				if (m_Name == null && m_NameReference != null)
				{
					// The cast throws InvalidCastException if the reference resolves to a
					// non-Attribute object.
					m_Name = (Attribute)m_NameReference.GetKBObject(Instance.Model);
				}
				return m_Name;
			}
			set
			{
				m_Name = value;
				// Setting null clears the reference but still clears the default flag;
				// SaveAttribute then skips the null reference, so no name is written.
				m_NameReference = value != null ? new KBObjectReference(value) : null;
				m_IsNameDefault = false;
			}
		}

		public String NameName
		{
			get
			{
				// Null when no attribute is set or resolvable; otherwise the attribute's name read
				// through Entity.
				return Name != null ? ((Entity)Name).Name : null;
			}
		}

		public String Description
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

		public String Type
		{
			get
			{
				return m_Type;
			}
			set
			{
				m_Type = value;
				m_IsTypeDefault = false;
			}
		}

		public String Expression
		{
			get
			{
				return m_Expression;
			}
			set
			{
				m_Expression = value;
				m_IsExpressionDefault = false;
			}
		}

		public String Default
		{
			get
			{
				return m_Default;
			}
			set
			{
				m_Default = value;
				m_IsDefaultDefault = false;
			}
		}

		public String DefaultBeginRange
		{
			get
			{
				return m_DefaultBeginRange;
			}
			set
			{
				m_DefaultBeginRange = value;
				m_IsDefaultBeginRangeDefault = false;
			}
		}

		public String DefaultEndRange
		{
			get
			{
				return m_DefaultEndRange;
			}
			set
			{
				m_DefaultEndRange = value;
				m_IsDefaultEndRangeDefault = false;
			}
		}

		public bool All
		{
			get
			{
				return m_All;
			}
			set
			{
				m_All = value;
				m_IsAllDefault = false;
			}
		}

		public String InternalPath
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
		/// Property keys must match those used by SaveTo. Only the reference is loaded; m_Name
		/// stays null until Name is first read.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;

			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "FilterAdvancedSearchAttribute")
			{
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "FilterAdvancedSearchAttribute"));
			}

			// Runs after the type check, so a rejected element leaves the current values
			// untouched.
			Initialize();

			m_ElementName = element.Name;
			m_NameReference = element.Attributes.GetPropertyValue<KBObjectReference>("nameReference");
			m_IsNameDefault = element.Attributes.IsPropertyDefault("nameReference");
			m_Description = element.Attributes.GetPropertyValue<String>("description");
			m_IsDescriptionDefault = element.Attributes.IsPropertyDefault("description");
			m_Type = element.Attributes.GetPropertyValue<String>("type");
			m_IsTypeDefault = element.Attributes.IsPropertyDefault("type");
			m_Expression = element.Attributes.GetPropertyValue<String>("expression");
			m_IsExpressionDefault = element.Attributes.IsPropertyDefault("expression");
			m_Default = element.Attributes.GetPropertyValue<String>("default");
			m_IsDefaultDefault = element.Attributes.IsPropertyDefault("default");
			m_DefaultBeginRange = element.Attributes.GetPropertyValue<String>("defaultBeginRange");
			m_IsDefaultBeginRangeDefault = element.Attributes.IsPropertyDefault("defaultBeginRange");
			m_DefaultEndRange = element.Attributes.GetPropertyValue<String>("defaultEndRange");
			m_IsDefaultEndRangeDefault = element.Attributes.IsPropertyDefault("defaultEndRange");
			// Bool values and their default flags are read the same way as the string ones.
			m_All = element.Attributes.GetPropertyValue<bool>("all");
			m_IsAllDefault = element.Attributes.IsPropertyDefault("all");
		}

		/// <summary>
		/// Clears the target element, raises the "PatternInstanceElementIsSerializing" marker
		/// without notification, writes the properties, then silently resets the marker. Example:
		/// if Type was never assigned, it stays "Standard" in memory but is not written, so the
		/// next LoadFrom reports it as default again.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "FilterAdvancedSearchAttribute")
			{
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "FilterAdvancedSearchAttribute"));
			}

			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			SaveAttribute(element, "nameReference", m_NameReference, m_IsNameDefault);
			SaveAttribute(element, "description", m_Description, m_IsDescriptionDefault);
			SaveAttribute(element, "type", m_Type, m_IsTypeDefault);
			SaveAttribute(element, "expression", m_Expression, m_IsExpressionDefault);
			SaveAttribute(element, "default", m_Default, m_IsDefaultDefault);
			SaveAttribute(element, "defaultBeginRange", m_DefaultBeginRange, m_IsDefaultBeginRangeDefault);
			SaveAttribute(element, "defaultEndRange", m_DefaultEndRange, m_IsDefaultEndRangeDefault);
			SaveAttribute(element, "all", m_All, m_IsAllDefault);

			// Read after writing, so the stored path reflects the element just written.
			InternalPath = element.InternalPath;
			
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Writes only when the value was explicitly set and is non-null. Example: Description set
		/// to "" has a cleared flag and a non-null value, so it is written; an Expression never set
		/// is skipped.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, String attName, Object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}

		/// <summary>
		/// Copies through the setters, so every property of the copy, Name included, is flagged as
		/// explicitly set. Parent, ElementName and InternalPath are not copied. Reading Name here
		/// may resolve the reference on this element.
		/// </summary>
		public FilterAdvancedSearchAttributeElement Clone()
		{
			return new FilterAdvancedSearchAttributeElement { Name = Name, Description = Description, Type = Type, Expression = Expression, Default = Default, DefaultBeginRange = DefaultBeginRange, DefaultEndRange = DefaultEndRange, All = All };
		}

		/// <summary>
		/// Clones this element and all of its descendants.
		/// </summary>
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// Obtains the element from the Instance tree that is refered by this path.
		/// </summary>
		/// <param name="path">The path with the names of the elements that are children of the previous one.<br/>
		/// Notice that indexes are the zero-based position of it, not its Order properties.</param>
		internal Object GetElement(List<String> path)
		{
			// A leaf: an empty path returns this element, and any remaining segment throws, naming
			// that first segment.
			if (path.Count == 0)
			{
				return this;
			}
			String name = path[0];
			throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", name, GetType()));
		}

		public override String ToString()
		{
			// A null NameName formats as an empty string.
			return String.Format(CultureInfo.CurrentCulture, "{0}", NameName);
		}

		/// <summary>
		/// Allowed values for the Type property.
		/// </summary>
		public static class TypeValue
		{
			public const string Standard = "Standard";
			public const string Range = "Range";
		}
	}
}
