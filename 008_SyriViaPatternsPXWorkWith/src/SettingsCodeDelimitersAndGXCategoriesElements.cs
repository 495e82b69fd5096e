/*
 * Two collections of settings elements, one for code delimiters and one for GX categories, are
 * built on BaseCollection, and each hooks its own ItemAdded event when it is constructed. That
 * handler stamps every added item with the collection's Parent settings object, so Parent must be
 * assigned through its internal setter before the first add, or PatternInstanceException is
 * thrown. The category collection also finds an item by its KBCategory.
 */
using Artech.Common.Collections;
using Artech.Packages.Patterns;
using Artech.Architecture.Common.Objects;
using System.Xml.Serialization;

namespace SyriVia.Patterns.PXWorkWith
{
	#region Code Delimiters
	public class SettingsCodeDelimitersElement : BaseCollection<SettingsCodeDelimiterElement>
	{
		#region "Constructors"
		/// <summary>
		/// Internal, so only this assembly can create the collection and later assign its Parent.
		/// </summary>
		internal SettingsCodeDelimitersElement()
		{
			Initialize();
		}
		#endregion

		#region "Protected Methods"
		protected string m_ElementName;
		private PXWorkWithSettings m_Parent;
		#endregion

		#region "Private Methods"
		private void Initialize()
		{
			m_ElementName = "<Unknown>";

			// The handler is attached in the constructor so it is in place before any item can be
			// added.
			this.ItemAdded += Collection_ItemAdded;
		}

		#endregion
		#region "Public Properties"
		internal string ElementName
		{
			get
			{
				return m_ElementName;
			}
			set
			{
				m_ElementName = value;
			}
		}

		public PXWorkWithSettings Parent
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
		#endregion

		#region "Events"
		/// <summary>
		/// Parent is copied onto the item only at the moment it is added, so assigning a new Parent
		/// afterwards leaves items already in the collection unchanged.
		/// </summary>
		private void Collection_ItemAdded(object sender, CollectionItemEventArgs<SettingsCodeDelimiterElement> e)
		{
			if (Parent == null)
			{
				throw new PatternInstanceException("Parent of SettingsCodeDelimitersElement must be set before adding elements.");
			}
			e.Data.Parent = Parent;
		}
		#endregion
		/// <summary>
		/// Fixed display text, independent of contents or ElementName.
		/// </summary>
		public override string ToString()
		{
			return "Code Delimiters";
		}
	}

	#endregion

	#region GXCategories
	public class SettingsGXCategoriesElement : BaseCollection<SettingsGXCategoryElement>
	{
		#region "Constructors"
		internal SettingsGXCategoriesElement()
		{
			Initialize();
		}
		#endregion

		#region "Protected Methods"
		protected string m_ElementName;
		private PXWorkWithSettings m_Parent;
		#endregion

		#region "Private Methods"
		private void Initialize()
		{
			m_ElementName = "<Unknown>";
			this.ItemAdded += Collection_ItemAdded;
		}

		#endregion
		#region "Public Properties"
		internal string ElementName
		{
			get
			{
				return m_ElementName;
			}
			set
			{
				m_ElementName = value;
			}
		}

		public PXWorkWithSettings Parent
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
		#endregion

		#region "Events"
		/// <summary>
		/// Same rule as the code-delimiter collection: adding with no Parent throws, and the
		/// exception reaches the caller that added the item.
		/// </summary>
		private void Collection_ItemAdded(object sender, CollectionItemEventArgs<SettingsGXCategoryElement> e)
		{
			if (Parent == null)
			{
				throw new PatternInstanceException("Parent of SettingsGXCategoriesElement must be set before adding elements.");
			}
			e.Data.Parent = Parent;
		}
		#endregion
		#region "Public Methods"
		public SettingsGXCategoryElement FindGXCategory(KBCategory name)
		{

			// Both sides are cast to KBObject, so the comparison uses the equality operator as
			// resolved for KBObject rather than one for KBCategory; Find returns the first item
			// that matches.
			return this.Find(delegate(SettingsGXCategoryElement categoryItem) { return (KBObject)categoryItem.Name == (KBObject)name; });
		}
		#endregion
		public override string ToString()
		{
			return "Categories";
		}
	}
	#endregion
}
