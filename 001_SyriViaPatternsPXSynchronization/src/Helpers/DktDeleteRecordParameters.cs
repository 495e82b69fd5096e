/*
 * Collects what code that generates a delete-record object needs for one synchronization instance:
 * the current settings, the model, the parent transaction, its main table name, the
 * business-component load parameters and a prepared variable set. The constructor fills every
 * field from the instance and the settings and then calls CreateVars, so the object is complete
 * once constructed. The properties only return fields, and no member reassigns a field after
 * construction.
 */
using System.Xml;

using SyriVia.Patterns.PXTools.Helper;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;
using Artech.Udm.Framework;

namespace SyriVia.Patterns.PXSynchronization.Helpers
{
	#region DktDeleteRecordParameters
	public class DktDeleteRecordParameters
	{
		// Parameters
		private XmlNode					m_MainNode;
		private KBModel					m_KBModel;
		private Transaction				m_Transaction;
		private PXSynchronizationSettings
										m_Settings;
        private PXSynchronizationInstance m_Instance;


        /// <summary>
        /// Starts from the standard variable set. CreateVars adds to this same object, and the Vars
        /// property hands out the object itself rather than a copy.
        /// </summary>
        private ObjectVariables         m_Vars					= Variables.StandardVariables();
        private string                  m_MainTableName;
        private string                  m_LoadBCParameters;


		// CONSTRUCTOR
		public DktDeleteRecordParameters(PXSynchronizationInstance instance, XmlNode xmlMainNode)
		{
			m_Settings				= PXSynchronizationSettings.Current;
			m_Instance				= instance;
			m_MainNode				= xmlMainNode;
			m_KBModel				= instance.Model;
			m_Transaction			= instance.ParentObject;

			// Uses the name of the table associated with the root level of the transaction
			// structure. The EntityBC variable in CreateVars takes the transaction's own name
			// instead.
			m_MainTableName			= ((Entity) m_Transaction.Structure.Root.AssociatedTable).Name;
			// Passes false as the second argument, where the import parameters pass true to the
			// same call.
			m_LoadBCParameters		= DktGlobalParameters.LoadBCParameters(instance, false);


			// Variables
			CreateVars();
		}


		// Variables
		private void CreateVars()
		{
            m_Vars.AddCommon("CallDeletedRecord", "Call DeletedRecord Interface", eDBType.BOOLEAN);
            m_Vars.AddCommon("Error", "Error", eDBType.BOOLEAN);
            m_Vars.AddSDT("Messages", "Messages", "Messages");
			// Sub-level error and message variables are declared only when the instance has at
			// least one subordinated entity; with zero they are absent.
			if (m_Instance.SubordinatedEntities.Count > 0)
			{
                m_Vars.AddCommon("SubLevelEntityError", "SubLevel Entity Error", eDBType.BOOLEAN);
                m_Vars.AddSDT("SubLevelEntityMessages", "Messages", "Messages");
			}
            m_Vars.AddBusinessComponent("EntityBC", ((Entity) m_Transaction).Name);
            m_Vars.AddBasedOnAttribute("RecordDescription", "Record Description", PXSynchronizationSettings.SystemAttribute("SynchronizationDeletedRecordDescription"));
            m_Vars.AddBasedOnDomain("RemoteNodeId", "Remote NodeId", PXSynchronizationSettings.SystemDomain("SynchronizationNodeId"));
			// Declares one variable per key attribute, named after and based on that attribute, in
			// Global, Parent, then Entity key order.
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

        public string MainTableName
        {
            get { return m_MainTableName; }
        }

		public string LoadBCParameters
        {
            get { return m_LoadBCParameters; }
        }
	}
	#endregion // DktDeleteRecordParameters
}
