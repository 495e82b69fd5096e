/*
 * Assembles what code that generates an import-records procedure needs for one synchronization
 * instance: hierarchy level, attribute names, the main table name and description,
 * business-component load parameters, codes data, updated-support flags and a variable set. The
 * constructor sets every field, then calls CreateVars, which depends on IsMain and the main table
 * name being set first. Besides keys, CreateVars declares the log, message and error variables. It
 * adds file-handling variables only when the instance has BLOB attributes, and it reads custom
 * variables from the XML node last.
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
	#region DktImportRecordsParameters
	public class DktImportRecordsParameters
	{
		// Parameters
        private XmlNode                 m_MainNode;
		private KBModel					m_KBModel;
		private Transaction				m_Transaction;
		private PXSynchronizationSettings
										m_Settings;
        private PXSynchronizationInstance m_Instance;

        private ObjectVariables         m_Vars					= Variables.StandardVariables();
        private CodesData               m_CodesData;
        private bool                    m_IsMain;
        private bool                    m_HasCustomVariables;
		private bool					m_SupportUpdatedDateTime;
		private bool					m_SupportUpdatedNodeId;

        private string                  m_DateTimeAttribute;
        private string                  m_CommunicationNodeIdAttribute;
        private string                  m_MainTableName;
        private string                  m_MainTableDescription;
        private string                  m_LoadBCParameters;
		
		// CONSTRUCTOR
		public DktImportRecordsParameters(PXSynchronizationInstance instance, XmlNode xmlMainNode)
		{
			m_Settings				= PXSynchronizationSettings.Current;
			m_Instance				= instance;
			m_MainNode				= xmlMainNode;
            m_KBModel				= instance.Model;
			m_Transaction			= instance.ParentObject;

			// Only the exact, case-sensitive text "Main" counts as the main hierarchy.
			m_IsMain				= instance.Hierarchy == "Main";
            m_DateTimeAttribute		= instance.AttributesPrefix + m_Settings.Attributes.UpdatedDateTimeSuffix;
            m_CommunicationNodeIdAttribute = instance.AttributesPrefix + m_Settings.Attributes.UpdatedNodeSuffix;

			m_MainTableName			= ((Entity) m_Transaction.Structure.Root.AssociatedTable).Name;
			// Name and description both come from the root level's associated table, so the main
			// table name here is never replaced by a virtual name.
			m_MainTableDescription	= ((Entity) m_Transaction.Structure.Root.AssociatedTable).Description;
			// Passes true as the second argument, where the delete-record parameters pass false.
			m_LoadBCParameters		= DktGlobalParameters.LoadBCParameters(instance, true);


            // CodesData
            m_CodesData = new CodesData(m_MainNode);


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
            // A main instance receives the synchronization entities SDT, while a sub-level
            // receives a collection of its own transaction type. Only one of the two is declared.
            if (m_IsMain)
                m_Vars.AddSDT("SynchronizationEntities", "Synchronization Entities", "PXToolsSynchronizationEntities");
            else
            {
                VariableDefinition varSDT = m_Vars.AddSDT("EntityCollection", "Entity Collection", Global.PanelName("", m_MainTableName, Global.ObjType.Transaction));
                varSDT.Collection = true;
            }
            m_Vars.AddCommon("ReplaceNewerRecords", "Replace Newer Records", eDBType.BOOLEAN);
            m_Vars.AddBasedOnDomain("RemoteNodeId", "Remote NodeId", PXSynchronizationSettings.SystemDomain("SynchronizationNodeId"));
            m_Vars.AddBasedOnDomain("EntityMode", "Entity Mode", "TrnMode");
            m_Vars.AddCommon("Error", "Error", eDBType.BOOLEAN);
            m_Vars.AddCommon("Errors", "Errors", eDBType.BOOLEAN);
            m_Vars.AddCommon("Warning", "Error", eDBType.BOOLEAN);
            m_Vars.AddCommon("Warnings", "Errors", eDBType.BOOLEAN);

			// The three sub-level flags exist only with at least one subordinated entity.
			if (m_Instance.SubordinatedEntities.Count > 0)
			{
                m_Vars.AddCommon("SubLevelEntityError", "SubLevel Entity Error", eDBType.BOOLEAN);
                m_Vars.AddCommon("SubLevelEntityWarning", "SubLevel Entity Error", eDBType.BOOLEAN);
                m_Vars.AddCommon("SubLevelsWarnings", "SubLevel Entity Error", eDBType.BOOLEAN);
			}

            // The log variables are typed from the system SDT name with ".Record",
            // ".Record.Attribute" or ".Record.Message" appended. RecordLogStructure is the
            // collection form of the attribute item, and AttributeLog is a single item.
            m_Vars.AddSDT("EntitySDT", "Entity SDT", Global.PanelName("", m_MainTableName, Global.ObjType.Transaction));
            m_Vars.AddBasedOnDomain("SynchronizationLog", "Synchronization Log", PXSynchronizationSettings.SystemDomain("SynchronizationLog"));
            m_Vars.AddSDT("EntityLog", "Entity Log", PXSynchronizationSettings.SystemSDT("SynchronizationEntityLog"));
            m_Vars.AddSDT("RecordLog", "Record Log", PXSynchronizationSettings.SystemSDT("SynchronizationEntityLog") + ".Record");
            VariableDefinition varLog = m_Vars.AddSDT("RecordLogStructure", "Record Log Structure", PXSynchronizationSettings.SystemSDT("SynchronizationEntityLog") + ".Record.Attribute");
            varLog.Collection = true;
            m_Vars.AddSDT("AttributeLog", "Message Log", PXSynchronizationSettings.SystemSDT("SynchronizationEntityLog") + ".Record.Attribute");
            m_Vars.AddSDT("MessageLog", "Message Log", PXSynchronizationSettings.SystemSDT("SynchronizationEntityLog") + ".Record.Message");
            m_Vars.AddBusinessComponent("EntityBC", ((Entity) m_Transaction).Name);
            m_Vars.AddSDT("Messages", "Messages", "Messages");
            m_Vars.AddSDT("Message", "Message", "Messages.Message");
			foreach(AttributeElement ax in m_Instance.TableKeys.GlobalKeys)
				m_Vars.AddBasedOnAttribute(ax.Name.Name, ax.Name.Name, ax.Name.Name);
			foreach(AttributeElement ax in m_Instance.TableKeys.ParentKeys)
				m_Vars.AddBasedOnAttribute(ax.Name.Name, ax.Name.Name, ax.Name.Name);
			foreach(AttributeElement ax in m_Instance.TableKeys.EntityKeys)
				m_Vars.AddBasedOnAttribute(ax.Name.Name, ax.Name.Name, ax.Name.Name);


            // This name only serves as the label passed to DefineCustomVariables below.
            string strProcedureName = Global.FormatPanelName(m_Settings.Prefixs.ImportRecords, m_MainTableName, "Import Records");
            bool bFilesFound = false;
            // Each BLOB attribute gets its own variable. For example, two BLOB attributes add two
            // attribute variables, and File, FileDelete and FileName are then added once. With no
            // BLOB attribute, none of these variables exists.
            foreach (AttributeElement ax in m_Instance.Attributes)
            {
                if (ax.Name.Type == eDBType.BLOB)
                {
                    bFilesFound = true;
                    m_Vars.AddBasedOnAttribute(ax.Name.Name, ax.Name.Description, ax.Name.Name);
                }
            }
            if (bFilesFound)
            {
                m_Vars.AddExtendedType("File", "File", ExtendedType.File);
                m_Vars.AddExtendedType("FileDelete", "File to Delete", ExtendedType.File);
                m_Vars.AddBasedOnDomain("FileName", "File Name", "MaxStr");
            }
            // Custom variables are read last, after every built-in variable. The result is stored
            // in m_HasCustomVariables.
            m_HasCustomVariables = Variables.DefineCustomVariables(m_MainNode, strProcedureName + "Import Procedure.", m_Vars);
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

		public string MainTableDescription
        {
            get { return m_MainTableDescription; }
        }

		public string LoadBCParameters
        {
            get { return m_LoadBCParameters; }
        }

        public CodesData CodesData
        {
            get { return m_CodesData; }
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
	#endregion // DktImportRecordsParameters
}
