/*
 * Derives everything that generating one export-iteration procedure needs from a synchronization
 * instance, its iteration element and the pattern XML node. The constructor first prepares the XML
 * node and reads the parameter list from it. It then computes flags, attribute names, the main
 * table name, and two text calls to the export-record procedure. CreateVars runs last because it
 * reads IsMain, the updated-support flags and the main table and iteration names set earlier. The
 * same ordered key lists (Global, Parent, Entity) drive both the call arguments and the key
 * variables.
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
	#region DktExportIterationParameters
	public class DktExportIterationParameters
	{
		// Parameters
		private XmlNode					m_MainNode;
		private KBModel					m_KBModel;
		private ParameterList			m_ParameterList;
		private Transaction				m_Transaction;
		private PXSynchronizationSettings

										m_Settings;
		private PXSynchronizationInstance

										m_Instance;
		private IterationProcedureElement

										m_IterationProcedure;

		/// <summary>
		/// Standard variables first. CreateVars then adds the iteration variables, the
		/// parameter-list variables and finally any custom variables from the XML node.
		/// </summary>
		private ObjectVariables			m_Vars					= Variables.StandardVariables();
		private bool					m_HasCustomVariables;
        private CodesData               m_CodesData;

        private bool                    m_IsMain;
        private bool                    m_HasBaseTable;
        private bool                    m_DateRangeFilter;
        private bool                    m_CommunicationNodeCheck;
        private bool                    m_AllowDelete;
		private bool					m_SupportUpdatedDateTime;
		private bool					m_SupportUpdatedNodeId;

        private string                  m_DateTimeAttribute;
        private string                  m_CommunicationNodeIdAttribute;

		private string					m_MainTableName;
		private string					m_ExportProcedureName;
		private string					m_ExportUpdateProcedureCall;
		private string					m_ExportDeleteProcedureCall;
        private string                  m_IterationProcedureName;

		
		// CONSTRUCTOR
		public DktExportIterationParameters(PXSynchronizationInstance instance, IterationProcedureElement iterationElement, XmlNode xmlMainNode)
		{
			m_Settings				= PXSynchronizationSettings.Current;
			m_Instance				= instance;
			m_IterationProcedure	= iterationElement;
			m_MainNode				= xmlMainNode;
			m_KBModel				= instance.Model;
			m_Transaction			= instance.ParentObject;

			// Preparación de datos
			XmlFix.TypeReference(m_MainNode);
			m_ParameterList			= new ParameterList(m_MainNode);

			// A case-sensitive comparison: only the exact text "Main" marks the main hierarchy,
			// and any other value is treated as a sub-level.
			m_IsMain				= instance.Hierarchy == "Main";
            m_HasBaseTable			= iterationElement.BaseTable;
            m_DateRangeFilter		= iterationElement.DateRangeFilter;
            m_CommunicationNodeCheck = iterationElement.CommunicationNodeCheck;
            m_AllowDelete			= instance.AllowDelete;
            // Concatenates the instance prefix with the suffixes from settings. For example,
            // prefix "Cus" and suffix "UpdatedDateTime" give "CusUpdatedDateTime".
            m_DateTimeAttribute		= instance.AttributesPrefix + m_Settings.Attributes.UpdatedDateTimeSuffix;
            m_CommunicationNodeIdAttribute = instance.AttributesPrefix + m_Settings.Attributes.UpdatedNodeSuffix;

			m_MainTableName			= ((Entity) m_Transaction.Structure.Root.AssociatedTable).Name;
            // A virtual table name replaces the real one unless it is the literal "<default>".
            // That affects the procedure name, the EntityCollection type and the iteration-name
            // fallback.
            if (instance.TableVirtualName != "<default>")
                m_MainTableName = instance.TableVirtualName;
			// For example, an iteration named "<default>" on table "Customer" uses "Customer" as
			// its iteration name.
			m_IterationProcedureName = iterationElement.Name != "<default>" ? iterationElement.Name : m_MainTableName;

            // Procedure Naming
            m_ExportProcedureName	= Global.FormatPanelName(m_Settings.Prefixs.ExportRecord, m_MainTableName, "Export Record");


            // Procedure Call
            m_ExportUpdateProcedureCall = m_ExportProcedureName + ".Call(&SynchronizationEntities" + (!m_IsMain ? ", &EntityCollection" : "" ) + ", &ReferentialIntegrity, &RemoteNodeId, &SynchronizationMode";
			m_ExportDeleteProcedureCall = m_ExportProcedureName + ".Call(&SynchronizationEntities" + (!m_IsMain ? ", &EntityCollection" : "" ) + ", &ReferentialIntegrity, &RemoteNodeId, &SynchronizationMode";

			// The update call receives key names without "&", so they refer to the attributes
			// themselves, while the delete call receives the same-named variables with "&". With a
			// single entity key CustomerId, the update call gains ", CustomerId" and the delete
			// call gains ", &CustomerId".
			foreach(AttributeElement ax in instance.TableKeys.GlobalKeys)
			{
				m_ExportUpdateProcedureCall += ", " + ax.Name.Name;
				m_ExportDeleteProcedureCall += ", &" + ax.Name.Name;
			}
			foreach(AttributeElement ax in instance.TableKeys.ParentKeys)
			{
				m_ExportUpdateProcedureCall += ", " + ax.Name.Name;
				m_ExportDeleteProcedureCall += ", &" + ax.Name.Name;
			}
			foreach(AttributeElement ax in instance.TableKeys.EntityKeys)
			{
				m_ExportUpdateProcedureCall += ", " + ax.Name.Name;
				m_ExportDeleteProcedureCall += ", &" + ax.Name.Name;
			}
			// Only the main hierarchy passes &Exported, matching the Exported variable that
			// CreateVars declares only for main. Both calls are closed with ")" regardless.
			if (m_IsMain)
				m_ExportUpdateProcedureCall += ", &Exported";
			m_ExportUpdateProcedureCall += ")";

			if (m_IsMain)
				m_ExportDeleteProcedureCall += ", &Exported";
			m_ExportDeleteProcedureCall += ")";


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
            // Every variable referenced by both call strings is declared here, except the key
            // variables, which the loops at the end add.
            m_Vars.AddSDT("SynchronizationEntities", "Synchronization Entities", "PXToolsSynchronizationEntities");
            m_Vars.AddCommon("ReferentialIntegrity", "Referential Integrity", eDBType.BOOLEAN);
			// The date-range variables exist only when updated-date-time support resolved to true
			// in the constructor.
			if (m_SupportUpdatedDateTime)
			{
				m_Vars.AddCommon("StartDateTime", "Start DateTime", eDBType.DATETIME);
				m_Vars.AddCommon("EndDateTime", "End DateTime", eDBType.DATETIME);
			}
			m_Vars.AddBasedOnDomain("RemoteNodeId", "Remote NodeId", PXSynchronizationSettings.SystemDomain("SynchronizationNodeId"));
            m_Vars.AddBasedOnDomain("SynchronizationMode", "Synchronization Mode", "TrnMode");

			// A sub-level gets a collection of the main table's transaction type for passing
			// records. Main instead gets the Exported flag, so exactly one of the two is declared.
			if (!m_IsMain)
			{
                VariableDefinition varSDT = m_Vars.AddSDT("EntityCollection", "Entity Collection", Global.PanelName("", m_MainTableName, Global.ObjType.Transaction));
				varSDT.Collection = true;
			}
			else
			{
                m_Vars.AddCommon("Exported", "Exported", eDBType.BOOLEAN);
			}
			foreach(AttributeElement ax in m_Instance.TableKeys.GlobalKeys)
				m_Vars.AddBasedOnAttribute(ax.Name.Name, ax.Name.Name, ax.Name.Name);
			foreach(AttributeElement ax in m_Instance.TableKeys.ParentKeys)
				m_Vars.AddBasedOnAttribute(ax.Name.Name, ax.Name.Name, ax.Name.Name);
			foreach(AttributeElement ax in m_Instance.TableKeys.EntityKeys)
				m_Vars.AddBasedOnAttribute(ax.Name.Name, ax.Name.Name, ax.Name.Name);

			// Parameter-list variables are added after the built-in ones, and custom variables
			// from the XML node come last. Their return value is kept in m_HasCustomVariables, and
			// the iteration name plus "Iteration Procedure." is passed as the label.
			m_ParameterList.DefineVariables(m_Vars);
			m_HasCustomVariables = Variables.DefineCustomVariables(m_MainNode, m_IterationProcedureName + "Iteration Procedure.", m_Vars);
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

        public ParameterList ParameterList
        {
            get { return m_ParameterList; }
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

		public bool HasBaseTable
		{
			get { return m_HasBaseTable; }
		}

		public bool DateRangeFilter
		{
			get { return m_DateRangeFilter; }
		}

		public bool CommunicationNodeCheck
		{
			get { return m_CommunicationNodeCheck; }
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

        public string ExportUpdateProcedureCall
        {
            get { return m_ExportUpdateProcedureCall; }
        }

        public string ExportDeleteProcedureCall
        {
            get { return m_ExportDeleteProcedureCall; }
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
	#endregion // DktExportIterationParameters
}
