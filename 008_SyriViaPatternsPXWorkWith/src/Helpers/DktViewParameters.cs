/*
 * Assembles, in one constructor pass, everything needed for a work-with view (the level's tabbed
 * detail panel) and exposes it through read-only properties. It loads the pattern settings,
 * normalizes the view node with AutoLink and XmlFix, resolves an optional template, and derives
 * the level and view names from the parent node. It then builds the variable set according to
 * platform, the enter-on-switch-tab option, conditional or secured sections, custom variables,
 * confirms and a security tab. It also builds the action collections for the whole view and for
 * its fixed-data area. HasRefreshEvent is computed near the end, because it combines the
 * refreshCode attribute, the parameter list, the prompt-list refresh code and the top-level action
 * buttons.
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
    public class DktViewParameters
    {
        KBModel m_KBModel;
        XmlNode m_ViewNode;
        XmlNode m_LayoutNode;
        ObjectVariables m_Vars;
        Boolean m_HasConditionalTabs;
        Boolean m_HasSecurityControl;
        ActionButtons m_ActionButtons;
        ActionButtons m_FixedActionButtons;
        ImageActions m_FixedImageActions;
        Boolean m_HasActionButtons;
        Boolean m_HasCustomVariables;
        /// <summary>
        /// XPath for the fixed-data attributes, relative to a layout node; it is only exposed to
        /// callers, not used here.
        /// </summary>
        String m_FixedDataPath = "fixedData/fixedDataAttributes//attribute";
        String m_ViewName;
        ParameterList m_ParameterList;
        XmlNode m_LevelNode;
        String m_LevelName;
        TemplateType m_TemplateType;
        TemplateHelper m_TemplateHelper;
        PromptLists m_PromptLists;
        /// <summary>
        /// Stays empty when the level has no description attribute.
        /// </summary>
        String m_DescriptionAttribute = "";
        Boolean m_EnterOnSwitchTab;
        SecurityContext m_SecurityContext;
        Boolean m_HasRefreshEvent;
        CodesData m_CodesData;
        Transaction m_Transaction;
        Confirms m_Confirms;
        KBObject m_TemplateObject;
        Global.Platform m_Platform;        
        PXWorkWithInstance m_Instance;
        ActionButtons m_AllActionButtons;
        PXWorkWithSettings m_Settings;
        bool m_InView;
        ActionEvents m_AllActionEvents;
        CombosActions m_CombosActions;
        String m_Caption = "";
        
        public DktViewParameters(PXWorkWithInstance instance, ViewElement viewElement, XmlNode xmlViewNode)
            : this(instance, viewElement, xmlViewNode, xmlViewNode.SelectSingleNode("layouts/layout[@platform='Web']"), Global.Platform.Web)
        {
        }

        public DktViewParameters(PXWorkWithInstance instance, ViewElement viewElement, XmlNode xmlViewNode, XmlNode layoutNode, Global.Platform platform)
        {
            // Settings are read from the model and loaded into GlobalConfigGeneral before any
            // other step of construction runs.
            m_Settings = PXWorkWithSettings.Get(instance.Model);
            GlobalConfigGeneral.FromXml(m_Settings.ToXmlDocument());
            AutoLink.GenerateXmlLinks(instance, xmlViewNode);

            m_Instance = instance;
            m_ViewNode = xmlViewNode;
            m_Platform = platform;
            m_Caption = DktGlobalParameters.Caption(xmlViewNode);
            m_LayoutNode = layoutNode;
            // The level is the view node's XML parent. Its name also produces ViewName further
            // down.
            m_LevelNode = m_ViewNode.ParentNode;
            m_LevelName = Global.NodeName(m_LevelNode);
            m_KBModel = instance.Model;
            // Normalization runs before anything reads the view node. Subroutine replacement is
            // SmartDevice-only, while the other fixes apply on every platform.
            XmlFix.TypeReference(m_ViewNode);
            XmlFix.DescriptionTop(m_ViewNode);
            if (m_Platform == Global.Platform.SmartDevice)
            {
                XmlFix.ReplaceSubroutines(m_ViewNode);
            }
            XmlFix.ReplaceStandardCommands(m_ViewNode, platform);
            // InView is true when the layout's type is exactly "View", and also when no layout was
            // found.
            if (m_LayoutNode != null)
            {
                m_InView = (Global.AttributeValue(m_LayoutNode, "type") == "View");
            }
            else
            {
                m_InView = true;
            }

            // Both values are copied only when present. Otherwise DescriptionAttribute stays ""
            // and Transaction stays null.
            if (viewElement.Parent.DescriptionAttribute != null) m_DescriptionAttribute = viewElement.Parent.DescriptionAttribute.Name;
            if (instance.Transaction != null) m_Transaction = instance.Transaction.Name;

            m_TemplateType = TemplateType.View;

            String templateElementName = "";
            // Web resolves a WebPanel from templateObject, and other platforms resolve an SDPanel
            // from templateSDObject; either stays null when the attribute is empty. On
            // SmartDevice, a fixedData element in any layout below the view turns the element name
            // "SmartDevice" into "SmartDeviceFixedData".
            if (m_Platform == Global.Platform.Web)
            {
                m_TemplateObject = (Global.AttributeValue(m_ViewNode, "templateObject") != string.Empty) ? WebPanel.Get(instance.Model, Global.KBQualifiedName(Global.AttributeValue(m_ViewNode, "templateObject"))) : null;
                templateElementName = "Name";
            }
            else
            {
                m_TemplateObject = (Global.AttributeValue(m_ViewNode, "templateSDObject") != string.Empty) ? KBObject.Get(instance.Model, Global.GXType.SDPanel, Global.KBQualifiedName(Global.AttributeValue(m_ViewNode, "templateSDObject"))) : null;
                templateElementName = "SmartDevice";
                if (m_ViewNode.SelectNodes("*//layout/fixedData").Count > 0) templateElementName += "FixedData";

            }
            m_TemplateHelper = new TemplateHelper(m_Platform, m_TemplateType, instance.TemplatesGroup, m_TemplateObject, templateElementName, "", instance.Model);

            m_ViewName = Global.ViewName(m_LevelName);

            // Compared case-insensitively but without trimming, so " true" reads as false.
            m_EnterOnSwitchTab = Global.AttributeValue(m_ViewNode, "enterOnSwitchTab").ToLower() == "true";

            // The parameter list must exist before the standard variables, because
            // StandardVariables takes it as input.
            m_SecurityContext = new SecurityContext(m_ViewNode, Global.ObjType.View, instance.ParentFolder, SecurityContext.SecurityType.WebPanel);
            m_ParameterList = new ParameterList(m_ViewNode);
            m_Vars = Variables.StandardVariables(m_ParameterList, viewElement.IsGXFlowTask, m_Platform);
            // Web-only variables for building and selecting tabs.
            if (m_Platform == Global.Platform.Web)
            {
                m_Vars.AddBasedOnDomain("TabCode", "Tab Code", "TabCode");
                m_Vars.AddSDT("Tabs", "Tabs", "TabOptions");
                m_Vars.AddSDT("Tab", "Tab", "TabOptions.TabOptionsItem");
                m_Vars.AddCommon("SelectedTab", "Selected Tab", eDBType.INT, 4, 0);
                m_Vars.AddBasedOnDomain("Exists", "Exists", "Boolean");
                m_Vars.AddCommon("Index", "Index", eDBType.INT, 4, 0);
                m_Vars.AddBasedOnDomain("Ok", "Ok", "Boolean");
                m_Vars.AddSDT("sHTML", "HTML Partition", "HTMLPartition");
                m_Vars.AddBasedOnDomain("Scripts", "Scripts", "Scripts");
            }
            // The redirect variables are added on any platform when enterOnSwitchTab is set.
            if (m_EnterOnSwitchTab)
            {
                m_Vars.AddBasedOnDomain("RedirectLink", "Redirect Link", "Links");
                m_Vars.AddBasedOnDomain("ScriptPath", "ScriptPath", "Links");
            }
            // Each loop stops at the first matching section, because only the existence of one
            // matters. Both scans, and the security variables, run only on Web. On SmartDevice,
            // HasConditionalTabs and HasSecurityControl therefore stay false.
            if (m_Platform == Global.Platform.Web)
            {
                m_Vars.AddBasedOnDomain("TabSuffixCode", "Tab Suffix Code", "MaxStr");
                foreach (XmlNode section in m_ViewNode.SelectNodes("sections/section"))
                {
                    if (IsConditionalTab(section) == true)
                    {
                        m_HasConditionalTabs = true;
                        break;
                    }
                }
                foreach (XmlNode section in m_ViewNode.SelectNodes("sections/section"))
                {
                    if (p_HasSecurityControl(section) == true)
                    {
                        m_HasSecurityControl = true;
                        break;
                    }
                }
                m_SecurityContext.AddVars(m_Vars);
            }
            // Increment is declared when at least one section is conditional or security-checked.
            if (m_HasConditionalTabs || m_HasSecurityControl) m_Vars.AddCommon("Increment", "Increment", eDBType.INT, 4, 0);
            // Built from the view node with no transaction or attributes node, and marked to
            // include the standard actions.
            m_ActionButtons = ActionButton.AllActions(m_ViewNode, null, null, m_ViewName, false, m_KBModel, m_Platform);
            m_ActionButtons.StandardActions = true;
            // Fixed-data buttons come from the layout's fixedData node. Without a layout, an empty
            // collection is created instead, so this property is never null.
            if (m_LayoutNode != null)
                m_FixedActionButtons = new ActionButtons(m_LayoutNode.SelectSingleNode("fixedData"), m_KBModel, m_Platform);
            else
                m_FixedActionButtons = new ActionButtons(m_KBModel, m_Platform);

            m_AllActionEvents = ActionEvent.AllActions(m_ViewNode, m_KBModel, m_Platform);
            // The XPath count(ancestor::section)=0 keeps only actions outside every section, that
            // is, the view's own actions. HasActionButtons is derived from this count.
            m_AllActionButtons = ActionButton.AllActions(m_ViewNode, "*//action[count(ancestor::section)=0]", null, null, m_ViewName, false, null, m_KBModel, m_Platform);
            // Combo actions come from the view's direct actions child.
            m_CombosActions = new CombosActions(m_ViewNode.SelectSingleNode("actions"), m_KBModel);
            // Fixed image actions exist only on Web; on SmartDevice this property stays null.
            if (m_Platform == Global.Platform.Web)
            {
                if (m_LayoutNode != null)
                    m_FixedImageActions = new ImageActions(m_LayoutNode.SelectSingleNode("fixedData"), m_KBModel);
                else
                    m_FixedImageActions = new ImageActions(m_KBModel);
            }
            m_HasActionButtons = (m_AllActionButtons.Count > 0);

            // Fixed data is registered as a tabular prompt-list source only when a layout exists.
            m_PromptLists = new PromptLists(false, m_KBModel);
            if (m_LayoutNode != null)
                m_PromptLists.Add(m_LayoutNode, "fixedData", PromptList.Type.Tabular);

            String[] promptListsXPath = { "sections" };

            // Custom variables are defined after the standard and Web-specific ones, taking the
            // "sections" path into account. The returned flag is stored as HasCustomVariables.
            m_HasCustomVariables = Variables.DefineCustomVariables(m_ViewNode, m_ViewName, promptListsXPath, m_Vars);


            // The refresh code is generated here only to test whether it is empty.
            String promptListCode = m_PromptLists.RefreshCode();


            // Any one condition is enough. For example, a view with no refreshCode, parameters
            // that all map to attributes and no prompt-list code still gets a refresh event if it
            // has one action outside its sections.
            m_HasRefreshEvent = (Global.AttributeValue(m_ViewNode, "refreshCode") != string.Empty ||
                                 !m_ParameterList.IncludesAttributes() ||
                                 promptListCode != string.Empty ||
                                 m_HasActionButtons);

            // Confirms add their variables after the refresh decision; they do not affect it.
            m_Confirms = new Confirms(m_ViewNode, m_KBModel);
            m_Confirms.AddVars(m_Vars);
            m_Vars.AddBasedOnDomain("DescriptionAttributeValue", "DescriptionAttributeValue", "MaxStr");
            // A securityTab inside sections adds the record-access SDT variables.
            if (m_ViewNode.SelectSingleNode("sections/securityTab") != null)
            {
                m_Vars.AddSDT("SecurityAccessParameters", "SecurityAccessParameters", "SecurityObjectRecordAccessParameters");
                m_Vars.AddSDT("SecurityAccessSubTable", "SecurityAccessSubTable", "SecurityObjectRecordAccessParameters.SubTable");
            }

            m_CodesData = new CodesData(m_ViewNode);

        }
        


        public PXWorkWithInstance Instance
        {
            get { return m_Instance; }
        }
        public KBModel KBModel
        {
            get { return m_KBModel; }
        }
        public Boolean EnterOnSwitchTab
        {
            get { return m_EnterOnSwitchTab; }
        }
        public Boolean HasRefreshEvent
        {
            get { return m_HasRefreshEvent; }
        }
        public SecurityContext SecurityContext
        {
            get { return m_SecurityContext; }
        }
        public Boolean HasActionButtons
        {
            get { return m_HasActionButtons; }
        }
        public XmlNode ViewNode
        {
            get { return m_ViewNode; }
        }
        public XmlNode LayoutNode
        {
            get { return m_LayoutNode; }
        }
        public ObjectVariables Vars
        {
            get { return m_Vars; }
        }
        public Boolean HasConditionalTabs
        {
            get { return m_HasConditionalTabs; }
        }
        public Boolean HasSecurityControl
        {
            get { return m_HasSecurityControl; }
        }
        public ActionButtons ActionButtons
        {
            get { return m_ActionButtons; }
        }
        public ActionButtons FixedActionButtons
        {
            get { return m_FixedActionButtons; }
        }
        public ActionButtons AllActionButtons
        {
            get { return m_AllActionButtons; }
        }
        public ImageActions FixedImageActions
        {
            get { return m_FixedImageActions; }
        }
        public Boolean HasCustomVariables
        {
            get { return m_HasCustomVariables; }
        }
        public String FixedDataPath
        {
            get { return m_FixedDataPath; }
        }
        public String ViewName
        {
            get { return m_ViewName; }
        }
        public ParameterList ParameterList
        {
            get { return m_ParameterList; }
        }
        public XmlNode LevelNode
        {
            get { return m_LevelNode; }
        }
        public String LevelName
        {
            get { return m_LevelName; }
        }
        public TemplateType TemplateType
        {
            get { return m_TemplateType; }
        }
        public TemplateHelper TemplateHelper
        {
            get { return m_TemplateHelper; }
        }
        public PromptLists PromptLists
        {
            get { return m_PromptLists; }
        }
        public String DescriptionAttribute
        {
            get { return m_DescriptionAttribute; }
        }
        public CodesData CodesData
        {
            get { return m_CodesData; }
        }
        public Transaction Transaction
        {
            get { return m_Transaction; }
        }
        public Confirms Confirms
        {
            get { return m_Confirms; }
        }
        public bool InView { get { return m_InView; } }
        public ActionEvents AllActionEvents { get { return m_AllActionEvents; } }
        public CombosActions CombosActions { get { return m_CombosActions; } }
        /// <summary>
        /// True when checkSecurity, trimmed and compared case-insensitively, equals "true". It is
        /// used for the Web section scan.
        /// </summary>
        private Boolean p_HasSecurityControl(XmlNode tabNode)
        {
            return (Global.AttributeValue(tabNode, "checkSecurity").ToLower().Trim() == "true");
        }

        /// <summary>
        /// A section counts as conditional when its condition attribute has any non-whitespace
        /// text.
        /// </summary>
        private Boolean IsConditionalTab(XmlNode tabNode)
        {
            return (Global.AttributeValue(tabNode, "condition").Trim() != "");
        }

        /// <summary>
        /// Caption is read from the view node when construction starts, and it is "" by default.
        /// </summary>
        public String Caption { get { return m_Caption; } }
    }
}
