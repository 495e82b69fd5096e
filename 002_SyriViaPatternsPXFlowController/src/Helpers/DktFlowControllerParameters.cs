/*
 * Gathers what generating one flow-controller level needs: settings, the level's XML node, its
 * parameters and block levels, a template helper and the code data, plus two variable sets. The
 * constructor first normalises the XML in place with XmlFix, then builds ParameterList,
 * BlocksLevels and CodesData from the fixed node. Next it picks the template object and panel path
 * by platform, and last it fills the variables. Everything is computed once in the constructor and
 * only exposed afterwards through read-only properties.
 */
using System;
using System.Xml;
using Artech.Packages.Patterns;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common;
using SyriVia.Patterns.PXTools.Helper;
using Artech.Udm.Framework;
using Artech.Genexus.Common.Objects;

namespace SyriVia.Patterns.PXFlowController.Helpers
{
    public class DktFlowControllerParameters
    {
        private XmlNode m_MainNode;
        private KBModel m_KBModel;
        private ObjectVariables m_Vars;
        /// <summary>
        /// Receives only the user-defined custom variables; m_Vars receives the same ones on top of
        /// the standard and controller variables.
        /// </summary>
        private ObjectVariables m_UserVars = new ObjectVariables();
        private ParameterList m_ParameterList;

        private PXFlowControllerSettings m_Settings;
        private PXFlowControllerInstance m_Instance;

        private LevelElement m_LevelElement;
        /// <summary>
        /// Result of defining custom variables into m_Vars; no property in this class exposes it.
        /// </summary>
        private bool m_HasCustomVariables = false;
        private BlocksLevels m_BlocksLevels;

        private TemplateType m_TemplateType;
        private TemplateHelper m_TemplateHelper;
        private KBObject m_TemplateObject = null;
        private Global.Platform m_Platform;

        private CodesData m_CodesData;

        /// <summary>
        /// Two-argument form; the platform defaults to Web.
        /// </summary>
        public DktFlowControllerParameters(PXFlowControllerInstance instance, LevelElement levelElement, XmlNode xmlMainNode)
            : this(instance, levelElement, xmlMainNode, Global.Platform.Web)
        {
        }

        public DktFlowControllerParameters(PXFlowControllerInstance instance, LevelElement levelElement, XmlNode xmlMainNode, Global.Platform platform)
        {
            // Settings come from the shared current instance, not from the caller.
            this.m_Settings = PXFlowControllerSettings.Current;
            this.m_Instance = instance;
            this.m_LevelElement = levelElement;

            this.m_MainNode = xmlMainNode;
            this.m_KBModel = instance.Model;
            this.m_Platform = platform;

            // Both fixes change the node in place, so ParameterList, BlocksLevels and CodesData
            // below read the fixed XML.
            XmlFix.TypeReference(this.m_MainNode);
            XmlFix.VectorToCollection(this.m_MainNode);

            this.m_ParameterList = new ParameterList(this.m_MainNode);
            this.m_BlocksLevels = new BlocksLevels(levelElement, this.m_MainNode);

            //Controller Template
            this.m_TemplateType = TemplateType.FlowController;
            string panelPath = string.Empty;
            // Web builds use the web template object and the "Web" panel path; every other
            // platform uses the smart device ones.
            if (this.m_Platform == Global.Platform.Web)
            {
                // An empty or missing template attribute leaves the template object null, and
                // TemplateHelper receives that null.
                this.m_TemplateObject = Global.AttributeValue(this.m_MainNode, "templateWebObject") != string.Empty ?
                        WebPanel.Get(instance.Model, Global.KBQualifiedName(Global.AttributeValue(this.m_MainNode, "templateWebObject"))) :
                        null;
                panelPath = "Web";
            }
            else
            {
                this.m_TemplateObject = Global.AttributeValue(this.m_MainNode, "templateSDObject") != string.Empty ?
                        KBObject.Get(instance.Model, Global.GXType.SDPanel, Global.KBQualifiedName(Global.AttributeValue(this.m_MainNode, "templateSDObject"))) :
                        null;
                panelPath = "SmartDevice";
            }

            this.m_TemplateHelper = new TemplateHelper(this.m_Platform, this.m_TemplateType, instance.TemplatesGroup,
                                                        this.m_TemplateObject, panelPath, string.Empty,
                                                        instance.Model);


            //Codes
            this.m_CodesData = new CodesData(this.m_MainNode);

            CreateVars();
        }

        /// <summary>
        /// Order matters. The standard variables come first, then the controller's jump and link
        /// variables, then the confirm-response domains, the parameters and GXFlow flag, and the
        /// custom variables last.
        /// </summary>
        private void CreateVars()
        {
            //Variables
            this.m_Vars = Variables.StandardVariables(this.m_LevelElement.IsGXFlowTask);

            this.m_Vars.AddBasedOnDomain("CallType", "Call Type", "CallType");

            this.m_Vars.AddBasedOnDomain("Cancel", "Cancel", "Boolean");
            this.m_Vars.AddBasedOnDomain("CallerStop", "Caller Stop", "Boolean");
            this.m_Vars.AddBasedOnDomain("SUVValStr", "SUVValStr", "MaxStr");

            // Line and record counters are plain numerics: five digits for lines and ten digits
            // for records and array indexes.
            this.m_Vars.AddCommon("PXLine", "PXLine", eDBType.NUMERIC, 5, 0);
            this.m_Vars.AddCommon("PXLineNext", "PXLine Next", eDBType.NUMERIC, 5, 0);

            this.m_Vars.AddBasedOnDomain("PXSubrutine", "PXSubrutine", "ObjectName");

            this.m_Vars.AddBasedOnDomain("ControllerCommand", "ControllerCommand", "ControllerCommand");
            this.m_Vars.AddBasedOnDomain("ExternalEvent", "ExternalEvent", "ControllerExternalEvent");

            this.m_Vars.AddCommon("ArrayIndex", "Array Index", eDBType.NUMERIC, 10, 0);
            this.m_Vars.AddCommon("PXRecordNext", "PXRecordNext", eDBType.NUMERIC, 10, 0);
            this.m_Vars.AddCommon("PXRecord", "PXRecord", eDBType.NUMERIC, 10, 0);

            //Variables de pasaje de informacion entre los diferentes paneles
            this.m_Vars.AddSDT("ControllerLink", "Controller Link", "ControllerLinkCollection.Link");
            this.m_Vars.AddSDT("ControllerLinkCollection", "Controller Link Collection", "ControllerLinkCollection");

            //Variables de confirmación
            foreach (XmlNode nodo in m_MainNode.SelectNodes("*//confirm"))
            {
                // Each confirm node needs a variable named after its response domain; Boolean is
                // used when no domain is given.
                string domain = Global.AttributeValue(nodo, "responseDomain");
                if (domain == string.Empty)
                    domain = "Boolean";


                // Several confirms can share a domain, so Contains prevents adding the same
                // variable twice.
                if (!this.m_Vars.Contains(domain))
                    this.m_Vars.AddBasedOnDomain(domain, domain, domain);
            }

            this.m_ParameterList.DefineVariables(this.m_Vars);

            //GXFlow tasks
            if (this.m_LevelElement.IsGXFlowTask)
            {
                this.m_Vars.AddBasedOnDomain("ExistMessages", "ExistMessages", "Boolean");
            }

            //Variables Personalizadas
            this.m_HasCustomVariables = Variables.DefineCustomVariables(this.m_MainNode, this.m_LevelElement.Name + "Flow Controler WebPanel.", this.m_Vars);
            Variables.DefineCustomVariables(this.m_MainNode, this.m_LevelElement.Name + "Flow Controler WebPanel.", this.m_UserVars);
        }

        public PXFlowControllerSettings Settings
        {
            get { return m_Settings; }
        }

        public XmlNode MainNode
        {
            get { return this.m_MainNode; }
        }

        public ParameterList ParameterList
        {
            get { return this.m_ParameterList; }
        }

        public BlocksLevels BlocksLevels
        {
            get { return this.m_BlocksLevels; }
        }

        public ObjectVariables Vars
        {
            get { return this.m_Vars; }
        }

        public ObjectVariables UserVars
        {
            get { return this.m_UserVars; }
        }

        public KBModel KBModel
        {
            get { return this.m_KBModel; }
        }

        public TemplateType TemplateType
        {
            get { return this.m_TemplateType; }
        }

        public TemplateHelper TemplateHelper
        {
            get { return this.m_TemplateHelper; }
        }

        public CodesData CodesData
        {
            get { return this.m_CodesData; }
        }
    }
}
