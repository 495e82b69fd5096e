/*
 * Assembles, in one constructor pass, everything needed for one tabular tab (section) of a
 * work-with view, and exposes the results through read-only properties. It loads the pattern
 * settings, passes the tab node through AutoLink and XmlFix helpers, resolves an optional template
 * object, and derives the object and panel names from the enclosing level and the section's
 * position. It then picks a parameter list and builds the variable set from standard, custom,
 * transaction-context, security, parameter and confirm variables, plus the action collections. The
 * order matters: the panel name feeds custom variables and actions, and the transaction node feeds
 * UseTrnContext and the action buttons.
 */
using System;
using System.Xml;
using System.Windows.Forms;

using Artech.Common;
using Artech.Common.Framework;
using Artech.Common.Helpers;
using Artech.Common.Controls;

using Artech.Architecture.Common;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Services;
using Artech.Architecture.UI.Framework.Services;

using Artech.Udm.Framework;

using Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Parts;
using Artech.Genexus.Common.Parts.SDT;
using Artech.Patterns.WorkWithDevices;

using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Patterns.PXWorkWith.Helpers
{
    public class DktTabTabularParameters
    {
        KBModel m_KBModel;
        XmlNode m_TabNode;
        XmlNode m_LayoutNode;
        XmlNode m_ViewNode;
        ObjectVariables m_Vars;
        Boolean m_HasCustomVariables;
        ParameterList m_ParameterList;
        XmlNode m_TrnNode;
        SecurityContext m_SecurityContext;
        Boolean m_UseTrnContext;
        String m_ObjectName;
        String m_PanelName;
        Global.ObjType m_Type;
        String m_ShowProgramName;
        String m_LevelName;
        ActionButtons m_ActionButtons;
        ImageActions m_ImageActions;
        TransactionElement m_TransactionElement;
        TemplateType m_TemplateType;
        TemplateHelper m_TemplateHelper;
        Confirms m_Confirms;
        KBObject m_TemplateObject;
        Global.Platform m_Platform;
        PXWorkWithInstance m_Instance;
        ActionButtons m_AllActionButtons;
        PXWorkWithSettings m_Settings;
        bool m_InView;
        ActionEvents m_AllActionEvents;
        CodesData m_CodesData;
        
        public DktTabTabularParameters(PXWorkWithInstance instance, SectionElement sectionElement, XmlNode xmlTabNode)
            : this(instance, sectionElement, xmlTabNode, xmlTabNode.SelectSingleNode("layouts/layout[@platform='Web']"), Global.Platform.Web)
        {
        }

        public DktTabTabularParameters(PXWorkWithInstance instance, SectionElement sectionElement, XmlNode xmlTabNode, XmlNode layoutNode, Global.Platform platform)
        {
            // Settings are read from the model and loaded into GlobalConfigGeneral before any
            // other step of construction runs.
            m_Settings = PXWorkWithSettings.Get(instance.Model);
            GlobalConfigGeneral.FromXml(m_Settings.ToXmlDocument());
            AutoLink.GenerateXmlLinks(instance, xmlTabNode);

            m_Instance = instance;
            m_TabNode = xmlTabNode;
            m_Platform = platform;
            m_LayoutNode = layoutNode;
            m_KBModel = instance.Model;
            // InView is true when the layout's type attribute is exactly "View", and also when
            // there is no layout at all.
            if (m_LayoutNode != null)
            {
                m_InView = (Global.AttributeValue(m_LayoutNode, "type") == "View");
            }
            else
            {
                m_InView = true;
            }
            // Prefers the tab's own transaction child and otherwise falls back to a document-level
            // one under the first child of the owner document. m_TrnNode may still end up null.
            if (m_TabNode.SelectSingleNode("transaction") != null)
                m_TrnNode = m_TabNode.SelectSingleNode("transaction");
            else
                m_TrnNode = m_TabNode.OwnerDocument.FirstChild.SelectSingleNode("transaction");
            m_TransactionElement = instance.Transaction;
            m_TemplateType = TemplateType.TabTabular;

            String templateElementName = "";
            if (m_Platform == Global.Platform.Web)
            {
                // The template is looked up only when the attribute is non-empty; otherwise it
                // stays null. Web resolves a WebPanel from templateObject, and any other platform
                // resolves an SDPanel from templateSDObject. The element name handed to
                // TemplateHelper follows the same split.
                m_TemplateObject = (Global.AttributeValue(m_TabNode, "templateObject") != string.Empty) ? WebPanel.Get(instance.Model, Global.KBQualifiedName(Global.AttributeValue(m_TabNode, "templateObject"))) : null;
                templateElementName = "Name";
            }
            else
            {
                m_TemplateObject = (Global.AttributeValue(m_TabNode, "templateSDObject") != string.Empty) ? KBObject.Get(instance.Model, Global.GXType.SDPanel, Global.KBQualifiedName(Global.AttributeValue(m_TabNode, "templateSDObject"))) : null;
                templateElementName = "SmartDevice";
            }
            m_TemplateHelper = new TemplateHelper(m_Platform, m_TemplateType, instance.TemplatesGroup, m_TemplateObject, templateElementName, "", instance.Model);

            m_Type = Global.ObjType.Tabular;

            // Climbs from the section to its sections collection, then to the view, then to the
            // view's parent, whose Name becomes the level name. The section index is used only for
            // default naming.
            SectionsElement hostOfSections = GlobalWW.SectionParentSections(sectionElement);
            ViewElement hostOfAllSections = hostOfSections.Parent;
            Int32 sectionIndex = GlobalWW.SectionIndex(sectionElement);
            m_LevelName = hostOfAllSections.Parent.Name;
            XmlFix.TypeReference(m_TabNode);
            // Subroutine replacement runs only for SmartDevice, while standard-command replacement
            // runs for every platform.
            if (m_Platform == Global.Platform.SmartDevice)
            {
                XmlFix.ReplaceSubroutines(m_TabNode);
            }
            XmlFix.ReplaceStandardCommands(m_TabNode, platform);

            // With no explicit wcname, or "<default>", the name is the level name plus the section
            // index padded to two digits. For example, level "Customer" with index 3 gives
            // "Customer03", and index 12 gives "Customer12". Values of three or more digits are
            // kept whole, not truncated.
            if (Global.AttributeValue(m_TabNode, "wcname") == "<default>" || Global.AttributeValue(m_TabNode, "wcname") == string.Empty)
            {
                m_ObjectName = m_LevelName + sectionIndex.ToString().PadLeft(2).Replace(" ", "0");
            }
            else
            {
                m_ObjectName = Global.AttributeValue(m_TabNode, "wcname");
            }

            // showProgramName is read from the tab's parent node, not from the tab itself. An
            // empty value or "<default>" falls back to the configured form setting, lowercased.
            m_ShowProgramName = Global.AttributeValue(m_TabNode.ParentNode, "showProgramName");
            if (m_ShowProgramName == "<default>" || m_ShowProgramName == string.Empty)
            {
                m_ShowProgramName = GlobalWorkWithConfig.Config.Form("showProgramName").ToLower();
            }
            // The panel name must be fixed here, because custom variables and every action
            // collection below are keyed to it.
            m_PanelName = Global.PanelName("", m_ObjectName, m_Type);

            // m_Type is always Tabular at this point, so the fallback depends only on HasParms.
            // When the tab declares no parameters, the list is taken from the tab's grandparent,
            // the same node later stored as m_ViewNode.
            m_ParameterList = new ParameterList(m_TabNode);

            if (m_Type == Global.ObjType.Tabular && m_ParameterList.HasParms() == false)
                m_ParameterList = new ParameterList(m_TabNode.ParentNode.ParentNode);

            if (m_TabNode.SelectSingleNode("transaction") != null) m_TrnNode = m_TabNode.SelectSingleNode("transaction");
            m_SecurityContext = new SecurityContext(m_TabNode, Global.ObjType.WebPanel, instance.ParentFolder, SecurityContext.SecurityType.WebPanel);

            // Receives the parameter list chosen above, so it must run after the fallback.
            XmlFix.AttributeParameters(m_TabNode, m_ParameterList);
            XmlFix.DescriptionTop(m_TabNode);

            // True whenever a transaction node was found, whether at tab level or at document
            // level.
            m_UseTrnContext = (m_TrnNode != null);

            m_CodesData = new CodesData(m_TabNode);

            m_ViewNode = m_TabNode.ParentNode.ParentNode;
            // Standard variables are created first, and custom variables are then added into the
            // same collection. The returned flag is stored as HasCustomVariables.
            m_Vars = Variables.StandardVariables(sectionElement.IsGXFlowTask, m_Platform);
            m_HasCustomVariables = Variables.DefineCustomVariables(m_TabNode, m_PanelName, m_Vars);

            // With a transaction context, the panel gets request, session and transaction-context
            // variables.
            if (m_UseTrnContext)
            {
                m_Vars.AddExtendedType("HTTPRequest", "HTTP Request", ExtendedType.HttpRequest);
                m_Vars.AddExtendedType("Session", "Session", ExtendedType.WebSession);
                m_Vars.AddSDT("TrnContext", "Transaction Context", "TransactionContext");
                m_Vars.AddSDT("TrnContextAtt", "Transaction Context Attribute", "TransactionContext.Attribute");
            }
            m_SecurityContext.AddVars(m_Vars);
            m_ParameterList.DefineVariables(m_Vars);
            // Built only when a layout exists; otherwise ActionButtons and AllActionEvents stay
            // null, and callers must allow for that. Buttons here use the layout's attributes
            // node, and StandardActions is switched on.
            if (m_LayoutNode != null)
            {
                m_ActionButtons = ActionButton.AllActions(m_TabNode, m_TrnNode, m_LayoutNode.SelectSingleNode("attributes"), m_PanelName, false, m_ParameterList, m_KBModel, m_Platform);
                m_ActionButtons.StandardActions = true;
                m_AllActionEvents = ActionEvent.AllActions(m_TabNode, m_KBModel, m_Platform);
            }
            m_AllActionButtons = ActionButton.AllActions(m_TabNode, "*//action", m_TrnNode, null, m_PanelName, false, null, m_KBModel, m_Platform);
            if (m_Platform == Global.Platform.Web)
            {
                // Image actions exist only on Web; for SmartDevice this property stays null.
                m_ImageActions = ImageAction.AllActions(m_TabNode, m_PanelName, false, null, m_KBModel);
            }
            // Confirms are created last and add their own variables into the shared set.
            m_Confirms = new Confirms(m_TabNode, m_KBModel);
            m_Confirms.AddVars(m_Vars);
        }

        public PXWorkWithInstance Instance
        {
            get { return m_Instance; }
        }
        public KBModel KBModel
        {
            get { return m_KBModel; }
        }
        public XmlNode ViewNode
        {
            get { return m_ViewNode; }
        }
        public ObjectVariables Vars
        {
            get { return m_Vars; }
        }
        public ActionButtons ActionButtons
        {
            get { return m_ActionButtons; }
        }
        public ActionButtons AllActionButtons
        {
            get { return m_AllActionButtons; }
        }
        public ImageActions ImageActions
        {
            get { return m_ImageActions; }
        }
        public Boolean HasCustomVariables
        {
            get { return m_HasCustomVariables; }
        }
        public ParameterList ParameterList
        {
            get { return m_ParameterList; }
        }
        public XmlNode TrnNode
        {
            get { return m_TrnNode; }
        }
        public SecurityContext SecurityContext
        {
            get { return m_SecurityContext; }
        }
        public Boolean UseTrnContext
        {
            get { return m_UseTrnContext; }
        }
        public String ObjectName
        {
            get { return m_ObjectName; }
        }
        public String PanelName
        {
            get { return m_PanelName; }
        }
        public Global.ObjType Type
        {
            get { return m_Type; }
        }
        public String ShowProgramName
        {
            get { return m_ShowProgramName; }
        }
        public String LevelName
        {
            get { return m_LevelName; }
        }
        public XmlNode TabNode
        {
            get { return m_TabNode; }
        }
        public XmlNode LayoutNode
        {
            get { return m_LayoutNode; }
        }
        public TransactionElement TransactionElement
        {
            get { return m_TransactionElement; }
        }
        public TemplateType TemplateType
        {
            get { return m_TemplateType; }
        }
        public KBObject TemplateObject
        {
            get { return m_TemplateObject; }
        }
        public TemplateHelper TemplateHelper
        {
            get { return m_TemplateHelper; }
        }
        public Confirms Confirms
        {
            get { return m_Confirms; }
        }
        public bool InView { get { return m_InView; } }
        public ActionEvents AllActionEvents { get { return m_AllActionEvents; } }
        public CodesData CodesData { get { return m_CodesData; } }

        /// <summary>
        /// True when checkSecurity, trimmed and compared case-insensitively, equals "true". For
        /// example, " TRUE " gives true.
        /// </summary>
        private Boolean p_HasSecurityControl(XmlNode tabNode)
        {
            return (Global.AttributeValue(tabNode, "checkSecurity").ToLower().Trim() == "true");
        }

        /// <summary>
        /// A tab counts as conditional when its condition attribute has any non-whitespace text.
        /// </summary>
        private Boolean IsConditionalTab(XmlNode tabNode)
        {
            return (Global.AttributeValue(tabNode, "condition").Trim() != "");
        }
    }
}
