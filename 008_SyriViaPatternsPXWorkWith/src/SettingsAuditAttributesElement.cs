/*
 * Holds the audit attribute child elements of a settings audit element and links each added item
 * to that same parent. The ItemAdded handler registered at construction copies Parent onto every
 * new item, so Parent must be assigned before anything is added. ToString returns a fixed label.
 */
using System;
using Artech.Common;
using Artech.Common.Collections;
using Artech.Common.Properties;
using Artech.Common.Helpers;
using Artech.Common.Framework.Commands;
using Artech.Packages.Patterns;
using Artech.Patterns.WorkWithDevices;
using SyriVia.Patterns.PXTools;

namespace SyriVia.Patterns.PXWorkWith
{
    /// <summary>
    /// Elemento audit attributes de PXSettingsAudit.xml
    /// </summary>
	public class SettingsAuditAttributesElement : Artech.Common.Collections.BaseCollection<SettingsAuditAttributeElement> 
    {
		#region Private members

        protected string m_ElementName;
		private SettingsAuditElement m_Parent;

		#endregion
		#region Constructor

        
		internal SettingsAuditAttributesElement()
		{
			Initialize();
		}

		private void Initialize()
		{
            // Placeholder name until ElementName is assigned.
            m_ElementName = "<Unknown>";

            // Subscribing here sends every item added through the base collection through
            // Collection_ItemAdded.
            base.ItemAdded += new EventHandler<Artech.Common.Collections.CollectionItemEventArgs<SettingsAuditAttributeElement>>(Collection_ItemAdded);
		}

		#endregion

		#region Public properties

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

		public SettingsAuditElement Parent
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

		#region Event Handlers

        private void Collection_ItemAdded(object sender, Artech.Common.Collections.CollectionItemEventArgs<SettingsAuditAttributeElement> e)
        {
            // An item added before Parent is set raises PatternInstanceException instead of being
            // left without a parent.
            if (Parent == null)
            {
                throw new PatternInstanceException("Parent of SettingsAuditAttributesElement must be set before adding elements.");
            }

            // Items point to the owning SettingsAuditElement, not to this collection.
            e.Data.Parent = Parent;
        }
		
        #endregion

        public override string ToString()
        {
            return "AuditAttributes";
        }
    }
}
