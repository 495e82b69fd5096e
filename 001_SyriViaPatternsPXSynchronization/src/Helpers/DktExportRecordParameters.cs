/*
 * Prepares, for one synchronization instance, the data used to generate an export-record object:
 * the hierarchy level, delete permission, the names of the updated-date-time and node attributes,
 * the main table name, flags for foreign entities and the updated-support options. The constructor
 * computes all of these from the instance and the current settings, then builds the variable set
 * from them. Unlike the iteration parameters, the main table name here is always the root table's
 * own name, with no virtual-name override.
 */
using System;
using System.Xml;

using SyriVia.Patterns.PXTools.Helper;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;
using Artech.Udm.Framework;

namespace SyriVia.Patterns.PXSynchronization.Helpers
{
	#region DktExportRecordParameters
	public class DktExportRecordParameters
	{
		// Parameters
		private XmlNode					m_MainNode;
		private KBModel					m_KBModel;
		private Transaction				m_Transaction;
		private PXSynchronizationSettings
										m_Settings;
        private PXSynchronizationInstance m_Instance;

		private ObjectVariables			m_Vars					= Variables.StandardVariables();
        private bool                    m_IsMain;
        private bool                    m_AllowDelete;
        private bool                    m_SupportUpdatedDateTime;
		private bool					m_SupportUpdatedNodeId;

        private string                  m_DateTimeAttribute;
        private string                  m_CommunicationNodeIdAttribute;

		private string					m_MainTableName;
		private bool					m_HasRecursiveForeignEntities;
		private bool					m_HasNonRecursiveForeignEntities;

		
		// CONSTRUCTOR
        public DktExportRecordParameters(PXSynchronizationInstance instance, XmlNode xmlMainNode)
		{
			m_Settings				= PXSynchronizationSettings.Current;
            m_Instance				= instance;
            m_MainNode				= xmlMainNode;
			m_KBModel				= instance.Model;
			m_Transaction			= instance.ParentObject;

			// Only the exact, case-sensitive text "Main" sets IsMain. That choice decides between
			// the EntityCollection and Exported variables later.
			m_IsMain				= instance.Hierarchy == "Main";
            m_AllowDelete			= instance.AllowDelete;
            m_DateTimeAttribute		= instance.AttributesPrefix + m_Settings.Attributes.UpdatedDateTimeSuffix;
            m_CommunicationNodeIdAttribute = instance.AttributesPrefix + m_Settings.Attributes.UpdatedNodeSuffix;

			// This name is what the foreign-entity loops compare against, so a foreign entity is
			// recursive when it points back to this same table.
			m_MainTableName			= ((Entity) m_Transaction.Structure.Root.AssociatedTable).Name;
			// Scans until the first foreign entity whose table name equals the main table name,
			// and stops there.
			m_HasRecursiveForeignEntities = false;
			foreach(EntityElement ax in m_Instance.ForeignEntities)
			{
				if (((Entity) ax.Table).Name == m_MainTableName)
				{
					m_HasRecursiveForeignEntities = true;
					break;
				}
			}
			// A separate scan for any foreign entity on a different table. For example, with main
			// table Customer: foreign tables {Customer, Country} set both flags, {Customer} sets
			// only the recursive flag, and an empty list leaves both false.
			m_HasNonRecursiveForeignEntities = false;
			foreach(EntityElement ax in m_Instance.ForeignEntities)
			{
				if (((Entity) ax.Table).Name != m_MainTableName)
				{
					m_HasNonRecursiveForeignEntities = true;
					break;
				}
			}

			// Check Updated Support
			if (instance.SupportUpdatedDateTime != "<default>")
				m_SupportUpdatedDateTime	= instance.SupportUpdatedDateTime == "True";
			else
				m_SupportUpdatedDateTime	= m_Settings.Template.SupportUpdatedDateTime;

			if (instance.SupportUpdatedNodeId != "<default>")
				m_SupportUpdatedNodeId		= instance.SupportUpdatedNodeId == "True";
			else
				m_SupportUpdatedNodeId		= m_Settings.Template.SupportUpdatedNodeId;


			// Variables
			CreateVars();
		}


		// Variables
		private void CreateVars()
		{
            m_Vars.AddSDT("SynchronizationEntities", "Synchronization Entities", "PXToolsSynchronizationEntities");
            m_Vars.AddCommon("ReferentialIntegrity", "Referential Integrity", eDBType.BOOLEAN);
			m_Vars.AddBasedOnDomain("RemoteNodeId", "Remote NodeId", PXSynchronizationSettings.SystemDomain("SynchronizationNodeId"));
            // PreviousExported is declared for every level, next to the main-only Exported flag
            // below.
            m_Vars.AddCommon("PreviousExported", "Exported", eDBType.BOOLEAN);
            m_Vars.AddSDT("ObjectRecordId", "Object Record Id", "ObjectRecordId");
            // EntitySDT uses the same transaction-derived type name as EntityCollection, but as a
            // single record rather than a collection.
            m_Vars.AddSDT("EntitySDT", "Entity SDT", Global.PanelName("", m_MainTableName, Global.ObjType.Transaction));
            m_Vars.AddBasedOnDomain("SynchronizationMode", "Synchronization Mode", "TrnMode");

			if (!m_IsMain)
			{
                VariableDefinition varSDT = m_Vars.AddSDT("EntityCollection", "Entity Collection", Global.PanelName("", m_MainTableName, Global.ObjType.Transaction));
				varSDT.Collection = true;
			}
			else
			{
				m_Vars.AddCommon("Exported", "Exported", eDBType.BOOLEAN);
			}
			// ReferentialExported is declared whenever the foreign-entity list object exists, even
			// if it holds no entries.
			if (m_Instance.ForeignEntities != null)
			{
				m_Vars.AddCommon("ReferentialExported", "Exported", eDBType.BOOLEAN);
			}
			// Key variables are added in Global, Parent, then Entity order, each based on its own
			// attribute.
			foreach(AttributeElement ax in m_Instance.TableKeys.GlobalKeys)
				m_Vars.AddBasedOnAttribute(ax.Name.Name, ax.Name.Name, ax.Name.Name);
			foreach(AttributeElement ax in m_Instance.TableKeys.ParentKeys)
				m_Vars.AddBasedOnAttribute(ax.Name.Name, ax.Name.Name, ax.Name.Name);
			foreach(AttributeElement ax in m_Instance.TableKeys.EntityKeys)
				m_Vars.AddBasedOnAttribute(ax.Name.Name, ax.Name.Name, ax.Name.Name);
		}

		// PROPERTIES
        public PXSynchronizationSettings Settings
        {
            get { return m_Settings; }
        }

		public XmlNode MainNode
        {
            get { return m_MainNode; }
        }

        public ObjectVariables Vars
        {
            get { return m_Vars; }
        }

		public KBModel KBModel
		{
			get { return m_KBModel; }
		}

		public Transaction Transaction
		{
			get { return m_Transaction; }
		}

		public bool IsMain
		{
			get { return m_IsMain; }
		}

		public bool AllowDelete
		{
			get { return m_AllowDelete; }
		}

		public string DateTimeAttribute
		{
			get { return m_DateTimeAttribute; }
		}

		public string CommunicationNodeIdAttribute
		{
			get { return m_CommunicationNodeIdAttribute; }
		}

		public string MainTableName
		{
			get { return m_MainTableName; }
		}

		public bool HasRecursiveForeignEntities
		{
			get { return m_HasRecursiveForeignEntities; }
		}

		public bool HasNonRecursiveForeignEntities
		{
			get { return m_HasNonRecursiveForeignEntities; }
		}

		public bool SupportUpdatedDateTime
		{
			get { return m_SupportUpdatedDateTime; }
		}

		public bool SupportUpdatedNodeId
		{
			get { return m_SupportUpdatedNodeId; }
		}
	}
	#endregion // DktExportRecordParameters
}
