/*
 * Collects what generating the deleted-record object for one synchronization instance needs: the
 * current settings, the given XML node, the model, the parent transaction and the name of its root
 * table. It also builds the variable set that object uses. The constructor does all the work, in
 * the order fields first, then CreateVars, because CreateVars reads the instance's key lists.
 * Afterwards the object only exposes read-only properties over what it captured.
 */
using System.Xml;
using Artech.Architecture.Common.Objects;
using Artech.Common.Helpers.Structure;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Parts;
using Artech.Udm.Framework;
using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Patterns.PXSynchronization.Helpers
{
    public class DktAddDeletedRecordParameters
    {
        private PXSynchronizationSettings m_Settings;
        private PXSynchronizationInstance m_Instance;
        private XmlNode m_MainNode;
        /// <summary>
        /// The field initializer runs before the constructor body, so CreateVars adds its variables
        /// on top of the standard set.
        /// </summary>
        private ObjectVariables m_Vars = Variables.StandardVariables();
        private KBModel m_KBModel;

        private Transaction m_Transaction;

        private string m_MainTableName;

        public DktAddDeletedRecordParameters(PXSynchronizationInstance instance, XmlNode xmlMainNode)
        {
            m_Settings = PXSynchronizationSettings.Current;
            m_Instance = instance;
            m_MainNode = xmlMainNode;
            m_KBModel = instance.Model;

            // The instance's parent object is read as a Transaction, and the next line depends on
            // it.
            m_Transaction = instance.ParentObject;
            // Dereferences the root level's associated table, so a root with no associated table
            // throws a NullReferenceException here.
            m_MainTableName = m_Transaction.Structure.Root.AssociatedTable.Name;

            // Must run after m_Instance is assigned, because CreateVars reads
            // m_Instance.TableKeys.
            CreateVars();
        }

        private void CreateVars()
        {
            // Besides the keys, three variables are added: a record-id SDT, a description typed by
            // a system attribute, and a remote node id typed by a system domain.
            m_Vars.AddSDT("ObjectRecordId", "Object Record Id", "ObjectRecordId");

            m_Vars.AddBasedOnAttribute("RecordDescription", "Record Description", PXSynchronizationSettings.SystemAttribute("SynchronizationDeletedRecordDescription"));
            m_Vars.AddBasedOnDomain("RemoteNodeId", "Remote NodeId", PXSynchronizationSettings.SystemDomain("SynchronizationNodeId"));

            // Keys are added in a fixed order: global, then parent, then entity. Each variable is
            // named after its attribute and based on it. A name that appears in several lists is
            // passed to AddBasedOnAttribute once for each list.
            foreach (AttributeElement k in m_Instance.TableKeys.GlobalKeys)
            {
                m_Vars.AddBasedOnAttribute(k.Name.Name, k.Name.Name, k.Name.Name);
            }
            foreach (AttributeElement p in m_Instance.TableKeys.ParentKeys)
            {
                m_Vars.AddBasedOnAttribute(p.Name.Name, p.Name.Name, p.Name.Name);
            }

            foreach (AttributeElement e in m_Instance.TableKeys.EntityKeys)
            {
                m_Vars.AddBasedOnAttribute(e.Name.Name, e.Name.Name, e.Name.Name);
            }
        }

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
    }
}
