using System;
using Artech.Common.Collections;
using Artech.Packages.Patterns;

namespace SyriVia.Patterns.PXComposer
{
	/// <summary>
	/// Element member of PXComposer <see cref="Pattern"/> 
	/// </summary>
	public class ConfirmsElement : BaseCollection<ConfirmElement>
	{
		/// <summary>
		/// Name of the pattern element.
		/// </summary>
		protected string m_ElementName;
		
		private LevelElement m_Parent;
		
		internal ConfirmsElement()
		{
			Initialize();
		}
        
		/// <summary>
		/// Initializes the instance of this <see cref="SyriVia.Patterns.PXComposer.ConfirmsElement">ConfirmsElement</see> element
		/// </summary>
		private void Initialize()
		{
			// Stays "<Unknown>" until the owner assigns ElementName.
			m_ElementName = "<Unknown>";
			base.ItemAdded += new EventHandler<CollectionItemEventArgs<ConfirmElement>>(Collection_ItemAdded);
		}
		
		internal string ElementName
		{
			get { return m_ElementName; }
			set { m_ElementName = value; }
		}
		
        public LevelElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}
		
		private void Collection_ItemAdded(object sender, CollectionItemEventArgs<ConfirmElement> e)
		{
			// A confirm added before Parent is set would be left with no level, so the add is
			// refused with an exception and the caller must assign Parent first.
			if (Parent == null)
			{
				throw new PatternInstanceException("Parent of ConfirmsElement must be set before adding elements.");				
			}
			// Every added confirm is re-pointed at this collection's level, so a confirm moved
			// here from another level now reports this level as its parent.
			e.Data.Parent = Parent;
		}
		
		/// <summary>
		/// Find a <see cref="ConfirmElement"/> by name in the ConfirmElement collection
		/// </summary>
		public ConfirmElement FindConfirm(string name)
		{
			// Names are compared with ordinal, case-sensitive string equality.
			return Find(confirmItem => confirmItem.Name == name);
		}
		
		public override string ToString()
		{
			return "Confirms";
		}
	}
}
