/*
 * Represents one KBCategory reference inside a GXCategoriesElement and serializes it as a
 * PatternInstanceElement of type "GXCategory". The category is kept both as a resolved KBCategory
 * and as a KBObjectReference. The setter fills both, while LoadFrom fills only the reference. The
 * Name getter then resolves that reference lazily through the owning instance's Model. SaveTo
 * writes just the reference, and only when the name is marked non-default and the reference is
 * non-null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Artech.Architecture.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Helpers;
using Artech.Common.Collections;

namespace SyriVia.Patterns.PXComposer
{
	#region GXCategoryElement
	public class GXCategoryElement : IPXComposerInstanceElement
	{
		protected string m_ElementName;
		private KBCategory m_Name;
		private KBObjectReference m_NameReference;
		/// <summary>
		/// True until Name is assigned or a loaded element reports its value as non-default; while
		/// it is true, SaveTo leaves the reference off.
		/// </summary>
		private bool m_IsNameDefault;
		private GXCategoriesElement m_Parent;
		private string m_InternalPath;

		public GXCategoryElement()
		{
			Initialize();
		}

		public GXCategoryElement(KBCategory name)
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
		}

		public PXComposerInstance Instance
		{
			get
			{
				return (Parent.Instance as PXComposerInstance);
			}
		}

		public GXCategoriesElement Parent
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

		/// <summary>
		/// On the first read after a load, the reference is resolved with Instance.Model and cached
		/// in m_Name, so Parent must be set by then; later reads return the cached value.
		/// </summary>
		public KBCategory Name
		{
			get
			{
				if (m_Name == null && m_NameReference != null)
				{
					m_Name = (KBCategory)(object)m_NameReference.GetKBObject(Instance.Model);
				}
				return m_Name;
			}
			// Assigning null clears the reference as well; any assignment, null included, marks
			// the name non-default.
			set
			{
				m_Name = value;
				m_NameReference = ((value != null) ? new KBObjectReference(value) : null);
				m_IsNameDefault = false;
			}
		}

		/// <summary>
		/// Returns null when there is no category, so callers such as ToString need no check of
		/// their own.
		/// </summary>
		public string NameName
		{
			get
			{
				if (!(Name != null))
				{
					return null;
				}
				return Name.Name;
			}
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

		internal void LoadFrom(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "GXCategory")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "GXCategory"));
			}
			Initialize();
			m_ElementName = element.Name;
			// Only the reference is restored here; m_Name stays null until Name is first read.
			m_NameReference = element.Attributes.GetPropertyValue<KBObjectReference>("nameReference");
			m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
		}

		internal void SaveTo(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "GXCategory")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "GXCategory"));
			}
			element.Initialize();
			// The serializing flag is set before the attribute write and reset after it.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			SaveAttribute(element, "nameReference", m_NameReference, m_IsNameDefault);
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
		/// Reading Name may resolve the reference through the model, and assigning it through the
		/// setter always marks the clone's name non-default; the clone has no Parent until it is
		/// added to a collection.
		/// </summary>
		public GXCategoryElement Clone()
		{
			GXCategoryElement gXCategoryElement = new GXCategoryElement();
			gXCategoryElement.Name = Name;
			return gXCategoryElement;
		}

		IPXComposerInstanceElement IPXComposerInstanceElement.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// A category has no children, so any path segment left at this level throws.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", path[0], GetType()));
		}

		public override string ToString()
		{
			// A null NameName formats as an empty string.
			return String.Format(CultureInfo.CurrentCulture, "{0}", NameName);
		}
	}
	#endregion
}
