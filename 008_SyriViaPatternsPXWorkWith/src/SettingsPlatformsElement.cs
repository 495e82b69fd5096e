/*
 * Holds the platform settings entries of one PXWorkWithSettings and copies that owner onto each
 * entry as it is added. The constructor hooks the add event, so Parent must be set before any
 * entry is added. FindPlatform looks an entry up by name.
 */
using System;
using Artech.Common.Collections;
using Artech.Packages.Patterns;

namespace SyriVia.Patterns.PXWorkWith
{
    public class SettingsPlatformsElement : BaseCollection<SettingsPlatformElement>
    {
          protected string m_ElementName;
                
        private PXWorkWithSettings m_Parent;

        
        internal SettingsPlatformsElement()
        {
            Initialize();
        }

        private void Initialize()
        {

            // Default name until a caller sets ElementName.
            m_ElementName = "<Unknown>";

            
            
            // My event handlers:
            base.ItemAdded += new EventHandler<CollectionItemEventArgs<SettingsPlatformElement>>( Collection_ItemAdded );

        }
        
        #region internal properties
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
        #endregion

        
        public PXWorkWithSettings Parent
        {
            get { return m_Parent; }
            internal set { m_Parent = value; }
        }

        void Collection_ItemAdded(object sender, CollectionItemEventArgs<SettingsPlatformElement> e)
        {
            // Adding an entry while Parent is null throws PatternInstanceException.
            if (Parent == null)
            {
                throw new PatternInstanceException("Parent of SettingsPlatformsElement must be set before adding elements.");
            }
            e.Data.Parent = Parent;
        }
        public SettingsPlatformElement FindPlatform( string name )
        {
            // String == compares by exact, case-sensitive characters, so "Web" does not match
            // "web".
            return Find( delegate(SettingsPlatformElement platformItem) { return platformItem.Name == name; } );

        }

        public override string ToString()
        {
            return "Platforms";
        }


    }
}
