/*
 * Models one attribute entry of a basic search filter: a knowledge-base attribute and a
 * description. Each value is paired with an "is default" flag. LoadFrom reads value and flag under
 * the keys "nameReference" and "description", and SaveTo writes only values that are non-default
 * and non-null. The attribute object is resolved on first read from its KBObjectReference through
 * Parent's Instance model. Parent is a FilterSearchElement.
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
	public class FilterSearchAttributeElement : IPXWorkWithInstanceElement
	{
		protected String m_ElementName;
		/// <summary>
		/// Cached resolved attribute; null until assigned or resolved by the Name getter.
		/// </summary>
		Attribute m_Name;
		/// <summary>
		/// Persisted form of the attribute; the only part of the name that LoadFrom and SaveTo
		/// handle.
		/// </summary>
		KBObjectReference m_NameReference;
		bool m_IsNameDefault;
		String m_Description;
		bool m_IsDescriptionDefault;
		/// <summary>
		///  Parent element.
		/// </summary>
		FilterSearchElement m_Parent;
		String m_InternalPath;

		public FilterSearchAttributeElement()
		{
			Initialize();
		}

		/// <summary>
		/// The Name setter builds the reference and marks the name as explicitly set, even for
		/// null.
		/// </summary>
		public FilterSearchAttributeElement(Attribute name)
		{
			Initialize();
			Name = name;
		}

		/// <summary>
		/// Resets values and sets both default flags to true, so a following SaveTo writes nothing.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_Name = null;
			m_NameReference = null;
			m_IsNameDefault = true;
			m_Description = "";
			m_IsDescriptionDefault = true;
		}

		/// <summary>
		/// Gets the Instance that owns this element.
		/// </summary>
		public PXWorkWithInstance Instance
		{
			get
			{
				// Needs Parent set; otherwise this throws NullReferenceException.
				return ((IPXWorkWithInstanceElement)Parent).Instance;
			}
		}

		/// <summary>
		///  Parent element.
		/// </summary>
		public FilterSearchElement Parent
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
				// Resolves only when nothing is cached and a reference exists. A null result is
				// retried on the next read; a non-Attribute result fails the cast.
				if (m_Name == null && m_NameReference != null)
				{
					m_Name = (Attribute)m_NameReference.GetKBObject(Instance.Model);
				}
				return m_Name;
			}
			set
			{
				m_Name = value;
				// Null clears the reference but still marks the name as set; SaveAttribute then
				// skips the null.
				m_NameReference = value != null ? new KBObjectReference(value) : null;
				m_IsNameDefault = false;
			}
		}

		public String NameName
		{
			get
			{
				// Null when no attribute is set or resolvable.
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
		/// Requires element type "FilterSearchAttribute". m_Name stays null after loading, so the
		/// attribute resolves lazily.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;

			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "FilterSearchAttribute")
			{
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "FilterSearchAttribute"));
			}

			// Runs only after the type check passes, clearing any earlier values.
			Initialize();

			m_ElementName = element.Name;
			m_NameReference = element.Attributes.GetPropertyValue<KBObjectReference>("nameReference");
			m_IsNameDefault = element.Attributes.IsPropertyDefault("nameReference");
			m_Description = element.Attributes.GetPropertyValue<String>("description");
			m_IsDescriptionDefault = element.Attributes.IsPropertyDefault("description");
		}

		/// <summary>
		/// Clears the target, then writes only explicitly set, non-null values. An untouched
		/// description is not written and reads back as default.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "FilterSearchAttribute")
			{
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "FilterSearchAttribute"));
			}

			element.Initialize();
			// The marker stays set while values are written and is reset silently at the end.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			SaveAttribute(element, "nameReference", m_NameReference, m_IsNameDefault);
			SaveAttribute(element, "description", m_Description, m_IsDescriptionDefault);

			InternalPath = element.InternalPath;

			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Example: a Description set to "" is written, because the flag is cleared and the value
		/// is non-null.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, String attName, Object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}

		/// <summary>
		/// Every property of the copy is flagged as explicitly set. Parent, ElementName and
		/// InternalPath are not copied.
		/// </summary>
		public FilterSearchAttributeElement Clone()
		{
			return new FilterSearchAttributeElement { Name = Name, Description = Description };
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
			// A leaf: an empty path returns this element; any other path throws.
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
    }
}
