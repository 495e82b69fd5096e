/*
 * Works out, once per synchronization instance, whether the updated-date-time and updated-node-id
 * columns are supported, and the names of those columns. Each flag uses the instance's own setting
 * unless that setting is the literal "<default>". In that case the template default from the
 * current settings applies.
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
    public class DktEntitySDTParameters
    {
        private PXSynchronizationSettings m_Settings;
        private PXSynchronizationInstance m_Instance;
        private XmlNode m_MainNode;
        private KBModel m_KBModel;

        private bool m_SupportUpdatedDateTime;
        private bool m_SupportUpdatedNodeId;

        private string m_DateTimeAttribute;
        private string m_CommunicationNodeIdAttribute;

        public DktEntitySDTParameters(PXSynchronizationInstance instance)
        {
            m_Settings = PXSynchronizationSettings.Current;
            m_Instance = instance;
            m_KBModel = instance.Model;

            // Column names are the instance prefix followed by the configured suffix. For example,
            // prefix "Cust" and suffix "Upd" give "CustUpd".
            m_DateTimeAttribute = instance.AttributesPrefix + m_Settings.Attributes.UpdatedDateTimeSuffix;
            m_CommunicationNodeIdAttribute = instance.AttributesPrefix + m_Settings.Attributes.UpdatedNodeSuffix;

            // The comparison with "True" is exact and case-sensitive. Any explicit value other
            // than "True", such as "true" or "False", gives false.
            if (instance.SupportUpdatedDateTime != "<default>")
            {
                m_SupportUpdatedDateTime = instance.SupportUpdatedDateTime == "True";
            }
            else
            {
                // The template default from the global settings is used only when the instance
                // setting is exactly "<default>".
                m_SupportUpdatedDateTime = m_Settings.Template.SupportUpdatedDateTime;
            }
            // The node-id flag is resolved the same way as the date-time flag, independently of
            // it.
            if (instance.SupportUpdatedNodeId != "<default>")
            {
                m_SupportUpdatedNodeId = instance.SupportUpdatedNodeId == "True";
            }
            else
            {
                m_SupportUpdatedNodeId = m_Settings.Template.SupportUpdatedNodeId;
            }
        }

        public PXSynchronizationSettings Settings
        {
            get { return m_Settings; }
        }

        public KBModel KBModel
        {
            get { return m_KBModel; }
        }

        public string DateTimeAttribute
        {
            get { return m_DateTimeAttribute; }
        }

        public string CommunicationNodeIdAttribute
        {
            get { return m_CommunicationNodeIdAttribute; }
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
}
