/*
 * Holds template content elements and gives each added item this element's parent help element as
 * its own parent, so Parent must be assigned before any item is added.
 */
using System;
using Artech.Common.Collections;

namespace SyriVia.Patterns.PXWorkWith
{
    public class SettingsHelpTemplateElement : BaseCollection<SettingsHelpTemplateContentElement>
    { 
	    protected string m_ElementName;
	    private SettingsHelpElement m_Parent;
        
        internal SettingsHelpTemplateElement() 
        {
            Initialize();
        }

        private void Initialize()
        {
            // Placeholder name, kept until ElementName is assigned.
            m_ElementName = "<Unknown>";

            // Hooked up at construction, so every later add passes through Collection_ItemAdded.
            ItemAdded += new EventHandler<CollectionItemEventArgs<SettingsHelpTemplateContentElement>>(Collection_ItemAdded);
        }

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

        public SettingsHelpElement Parent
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

        private void Collection_ItemAdded(object sender, CollectionItemEventArgs<SettingsHelpTemplateContentElement> e)
        {
            // An add before Parent is set throws here instead of leaving the item without a
            // parent.
            if (Parent == null)
            {
                throw new Artech.Packages.Patterns.PatternInstanceException("Parent of SettingsHelpTemplateElement must be set before adding elements.");
            }
            // The item gets this element's Parent, not this template element itself.
            e.Data.Parent = Parent;
        }

        public override string ToString()
        {           
            return "Template"; 
        } 
    }

}
