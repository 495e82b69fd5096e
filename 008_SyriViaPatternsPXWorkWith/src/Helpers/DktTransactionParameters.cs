/*
 * Prepares one transaction's pattern XML node and derives from it, in a single constructor pass,
 * the settings, form structure, action buttons, prompt lists and variable names that later steps
 * read through getter-only properties. The constructor first rewrites the node with the XmlFix
 * helpers. It then loads global configuration from the instance settings, which happens before any
 * button caption or popup setting is read from GlobalWorkWithConfig. Web and other platforms
 * diverge throughout: Web builds top and image actions, moves Cancel and Stop to the bottom bar
 * and fills the generated-variable list, while other platforms keep an existing Enter action and
 * always add their own Cancel. Apart from IsInstanceMainTransaction, which is computed on each
 * call, the properties only return fields set in the constructor or left at their defaults.
 */
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using Artech.Common.Helpers.Structure;
using SyriVia.Patterns.PXTools.Helper;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Parts;
using Artech.Genexus.Common.CustomTypes;
using Platform = SyriVia.Patterns.PXTools.Helper.Global.Platform;
using GXType = SyriVia.Patterns.PXTools.Helper.Global.GXType;
using Artech.Common.Helpers;
using System.Linq;

namespace SyriVia.Patterns.PXWorkWith.Helpers
{
    public class DktTransactionParameters
    {
        #region Local properties
        /// <summary>
        /// Prefix for the variables that carry insert-context values on Web; a context attribute
        /// CountryId yields the variable name Insert_CountryId in m_GeneratedVariables.
        /// </summary>
        private const string InsertVariablePrefix = "Insert_";

        private KBModel m_KBModel;
        private TransactionElement m_TransactionElement;
        private XmlNode m_TransactionNode;
        private XmlNode m_LayoutNode;
        private Transaction m_Transaction;
        /// <summary>
        /// Defaults to Transaction in the constructor and changes only when the node's type
        /// attribute is exactly "Component" or "Popup".
        /// </summary>
        private SyriVia.Patterns.PXTools.Helper.Global.ObjType m_Type;
        private bool m_UpdateWebForm;
        private bool m_UpdateHelp;
        private ActionButtons m_TopActionButtons;
        private ImageActions m_ImageActions;
        private ActionButtons m_BottomActionButtons;
        private ArrayList m_EmptyLabels = new ArrayList();
        private bool m_EventsPlaced;
        private bool m_RulesPlaced;
        private bool m_HelpPlaced;
        private TrnFormStructure m_TrnForm;
        private ActionButtons m_FormActionButtons;
        private ImageActions m_FormImageActions;
        /// <summary>
        /// Filled on Web by Variables.GenerateTransactionCustomVariables; on other platforms it
        /// stays the empty collection created here.
        /// </summary>
        private CustomVariables m_OTransactionVars = new CustomVariables();
        /// <summary>
        /// Assigned only through the out parameter of GenerateTransactionCustomVariables on Web, so
        /// it is null on other platforms.
        /// </summary>
        private CustomVariables m_OAllVars;
        /// <summary>
        /// Receives the transaction's custom variables on Web only; other platforms put theirs into
        /// m_Vars instead.
        /// </summary>
        private CustomVariables m_AVars = new CustomVariables();
        /// <summary>
        /// Comma-joined primary key attribute names, or null when the root level has no primary key
        /// attribute.
        /// </summary>
        private string m_PrimaryKey;
        /// <summary>
        /// Root-level foreign key attributes outside the primary key, collected on Web only; empty
        /// on other platforms.
        /// </summary>
        private ArrayList m_InsertContextAttributes = new ArrayList();
        private bool m_UseInsertContext;
        private SyriVia.Patterns.PXTools.Helper.TemplateType m_TemplateType;
        /// <summary>
        /// Variable names gathered on Web from fixed names, audit data, keys, parameters, insert
        /// context, custom variables and confirms; it may hold the same name more than once.
        /// </summary>
        private ArrayList m_GeneratedVariables = new ArrayList();
        private ArrayList m_GridPrefixes = new ArrayList();
        private TemplateHelper m_TemplateHelper;
        private PXWorkWithInstance m_Instance;
        private PromptLists m_PromptLists;
        private SecurityContext m_SecurityContext;
        /// <summary>
        /// Set only when this node is the instance's main transaction; null otherwise.
        /// </summary>
        private XmlNode m_InstanceControllerNode;
        private CodesData m_CodesData;
        private Picture m_PictureVariables;
        private Confirms m_Confirms;
        private KBObject m_TemplateObject;
        private bool m_IsGXFlowTask;
        private SyriVia.Patterns.PXTools.Helper.Global.Platform m_Platform;
        private ActionButtons m_AllActionButtons;
        private ParameterList m_ParameterList;
        private ObjectVariables m_Vars;
        private ActionEvents m_AllActionEvents;
        private CombosActions m_CombosActions;
        #endregion Local properties

        #region Auxiliary Methods

        /// <summary>
        /// Returns the root-level foreign key attributes that are not also primary key attributes,
        /// in foreign-key order; the list is empty when every foreign key is part of the key or
        /// there are none.
        /// </summary>
        private static ArrayList ContextAttributes(Transaction trn)
        {
            ArrayList alAttributes = new ArrayList();
            foreach (TransactionAttribute attribute in trn.Structure.Root.ForeignKeyAttributes)
                if (!trn.Structure.Root.PrimaryKey.Contains(attribute))
                    alAttributes.Add(attribute);
            return alAttributes;
        }

        /// <summary>
        /// Exact, case-sensitive name match against the root primary key; used so that parameters
        /// already added as key attributes are not added again as generated variables.
        /// </summary>
        private static bool IsInPK(string attName, Transaction transaction)
        {
            foreach (TransactionAttribute att in transaction.Structure.Root.PrimaryKey)
                if (att.Name == attName)
                    return true;
            return false;
        }
        #endregion Auxiliary Methods

        /// <summary>
        /// Uses the Web layout found under layouts/layout with platform 'Web'; when there is none
        /// the layout node is null, prompt lists are skipped and the form is built from the
        /// transaction node alone.
        /// </summary>
        public DktTransactionParameters(PXWorkWithInstance instance, Transaction trn, XmlNode trnNode)
          : this(instance, trn, trnNode, trnNode.SelectSingleNode("layouts/layout[@platform='Web']"), SyriVia.Patterns.PXTools.Helper.Global.Platform.Web)
        {
        }

        public DktTransactionParameters(PXWorkWithInstance instance, Transaction trn, XmlNode trnNode, XmlNode layoutNode, Platform platform)
        {
            m_Instance = instance;
            // Link generation and the XmlFix rewrites below change the transaction node in place,
            // so everything read from it later sees the rewritten XML.
            AutoLink.GenerateXmlLinks(instance, trnNode);

            m_KBModel = instance.Model;
            m_TransactionNode = trnNode;
            m_LayoutNode = layoutNode;
            m_Platform = platform;

            XmlFix.TypeReference(m_TransactionNode);

            // Subroutine replacement runs only for SmartDevice. Standard command replacement below
            // runs for every platform.
            if (m_Platform == SyriVia.Patterns.PXTools.Helper.Global.Platform.SmartDevice)
                XmlFix.ReplaceSubroutines(m_TransactionNode);

            XmlFix.ReplaceStandardCommands(m_TransactionNode, platform);

            PXWorkWithSettings settings = instance.Settings;

            // This list is built before XmlFix.AttributeParameters runs and is used only for that
            // call; the stored m_ParameterList is built later from the node as it stands after all
            // rewrites.
            ParameterList parameterList = new ParameterList(m_TransactionNode);
            XmlFix.AttributeParameters(m_TransactionNode, parameterList);

            XmlFix.DescriptionTop(m_TransactionNode);

            // IsInstanceMainTransaction reads m_TransactionNode, so it must come after that field
            // is assigned above.
            if (IsInstanceMainTransaction)
            {
                m_TransactionElement = instance.Transaction;
                m_InstanceControllerNode = m_TransactionNode.OwnerDocument.FirstChild.SelectSingleNode("controller");
            }
            m_Transaction = trn;

            // Loads the global work-with configuration from the instance settings; the Label and
            // Form lookups on GlobalWorkWithConfig.Config further down depend on it.
            GlobalWorkWithConfig.FromXml(settings.ToXmlDocument());

            string temp = "";
            // Walks root attributes in structure order and appends the key ones; with attributes
            // CustomerId, OrderId, Date and key CustomerId, OrderId the result is
            // "CustomerId,OrderId". temp is empty before the first name and a comma afterward.
            foreach (TransactionAttribute att in trn.Structure.Root.Attributes)
            {
                if (trn.Structure.Root.PrimaryKey.Contains(att))
                {
                    m_PrimaryKey += temp + att.Name;
                    temp = ",";
                }
            }
            GlobalConfigGeneral.FromXml(settings.ToXmlDocument());

            m_TemplateType = SyriVia.Patterns.PXTools.Helper.TemplateType.Transaction;

            string objectType = "";
            // Web looks the template up as a web panel from templateObject; every other platform
            // reads templateSDObject and looks it up as an SD panel. An empty attribute leaves the
            // template object null, and objectType tells TemplateHelper which of the two applies.
            if (m_Platform == Platform.Web)
            {
                m_TemplateObject = (SyriVia.Patterns.PXTools.Helper.Global.AttributeValue(m_TransactionNode, "templateObject") != string.Empty ? WebPanel.Get(instance.Model, SyriVia.Patterns.PXTools.Helper.Global.KBQualifiedName(SyriVia.Patterns.PXTools.Helper.Global.AttributeValue(m_TransactionNode, "templateObject"))) : null);
                objectType = "Name";
            }
            else
            {
                m_TemplateObject = (SyriVia.Patterns.PXTools.Helper.Global.AttributeValue(m_TransactionNode, "templateSDObject") != string.Empty ? KBObject.Get(instance.Model, Global.GXType.SDPanel, SyriVia.Patterns.PXTools.Helper.Global.KBQualifiedName(SyriVia.Patterns.PXTools.Helper.Global.AttributeValue(m_TransactionNode, "templateSDObject"))) : null);
                objectType = "SmartDevice";
            }

            m_TemplateHelper = new TemplateHelper(m_Platform, m_TemplateType, instance.TemplatesGroup, m_TemplateObject, objectType, "", instance.Model);

            // Data
            m_Type = SyriVia.Patterns.PXTools.Helper.Global.ObjType.Transaction;

            // Any type value other than these three leaves the default Transaction. "Popup" maps
            // to Popup and "Component" to Component.
            if (SyriVia.Patterns.PXTools.Helper.Global.AttributeValue(m_TransactionNode, "type") == "Transaction")
                m_Type = SyriVia.Patterns.PXTools.Helper.Global.ObjType.Transaction;
            if (SyriVia.Patterns.PXTools.Helper.Global.AttributeValue(m_TransactionNode, "type") == "Component")
                m_Type = SyriVia.Patterns.PXTools.Helper.Global.ObjType.Component;
            if (SyriVia.Patterns.PXTools.Helper.Global.AttributeValue(m_TransactionNode, "type") == "Popup")
                m_Type = SyriVia.Patterns.PXTools.Helper.Global.ObjType.Popup;
            // Compared after ToLower, so "True" and "TRUE" also mark a flow task; any other value,
            // including an empty one, gives false.
            m_IsGXFlowTask = SyriVia.Patterns.PXTools.Helper.Global.AttributeValue(m_TransactionNode, "isGXFlowTask").ToLower() == "true";

            m_ParameterList = new ParameterList(m_TransactionNode);
            m_SecurityContext = new SecurityContext(m_TransactionNode, m_Type, instance.ParentFolder, SyriVia.Patterns.PXTools.Helper.SecurityContext.SecurityType.Transaction);
            m_CodesData = new CodesData(m_TransactionNode);
            m_PictureVariables = new Picture(m_TransactionNode, m_KBModel);

            // The web form is updated for every UpdateTransaction value except exactly "Only rules
            // and events".
            m_UpdateWebForm = instance.UpdateTransaction != "Only rules and events";
            // Help is generated when the setting is "Create allways", or when it is "Only if
            // redefined" and the node defines at least one help language; any other setting gives
            // false.
            m_UpdateHelp = (instance.UpdateTransactionHelp == "Create allways" ||
                (instance.UpdateTransactionHelp == "Only if redefined" && SyriVia.Patterns.PXTools.Helper.Help.HelpLanguages(m_TransactionNode).Count > 0));

            // Top action buttons and image actions exist only on Web and stay null elsewhere; the
            // Cancel and Stop handling below reads them only inside Web branches.
            if (m_Platform == Platform.Web)
            {
                m_TopActionButtons = ActionButton.AllActions(m_TransactionNode, null, null, string.Empty, true, m_KBModel);
                m_ImageActions = ImageAction.AllActions(m_TransactionNode, string.Empty, true, null, m_KBModel);
            }
            m_BottomActionButtons = new ActionButtons(m_KBModel, m_Platform); // Los botones de abajo deben crearse desde el principio
            m_BottomActionButtons.StandardActions = true;

            m_PromptLists = new PromptLists(false, m_KBModel);

            // Prompt lists are collected from five places in the layout: attribute groups and tabs
            // (each passed "grid" as an extra argument) as Tabular, and grids under attributes,
            // under tabs and at the layout's top level as Grid.
            if (m_LayoutNode != null)
            {
                m_PromptLists.Add(m_LayoutNode, "attributes", new string[] { "grid" }, PromptList.Type.Tabular);
                m_PromptLists.Add(m_LayoutNode, "attributes//grid", PromptList.Type.Grid);
                m_PromptLists.Add(m_LayoutNode, "tabs/tab", new string[] { "grid" }, PromptList.Type.Tabular);
                m_PromptLists.Add(m_LayoutNode, "tabs/tab//grid", PromptList.Type.Grid);
                m_PromptLists.Add(m_LayoutNode, "grid", PromptList.Type.Grid);
            }

            if (m_TransactionNode != null)
            {
                if (m_LayoutNode != null && m_LayoutNode.ChildNodes.Count > 0) // si vienen los layouts del form, que son los de los diseñadores, los uso
                    m_TrnForm = new TrnFormStructure(m_Transaction, m_TransactionNode, m_LayoutNode); 
                else
                    m_TrnForm = new TrnFormStructure(m_Transaction, m_TransactionNode, platform);

                m_FormActionButtons = new ActionButtons(m_TrnForm.FormActions, m_KBModel, m_Platform);
                m_FormImageActions = new ImageActions(m_TrnForm.FormActions, m_KBModel);

                // From here Enter and Cancel buttons are added to m_AllActionButtons; it starts
                // from the form's action buttons.
                m_AllActionButtons = m_FormActionButtons;

                m_AllActionEvents = ActionEvent.AllActions(m_TransactionNode, m_KBModel, m_Platform);

                m_CombosActions = new CombosActions(m_TransactionNode.SelectSingleNode("actions"), m_KBModel);

                #region Estandares
                ActionButton btn_enter = null;

                // Any existing Enter action is captured first. On Web it is then removed and
                // replaced by a new one; on other platforms a new one is made only when none
                // exists.
                if (m_AllActionButtons.HasEnterAction())
                    btn_enter = m_AllActionButtons.EnterAction();
                if (platform == Platform.Web && m_AllActionButtons.HasEnterAction())
                    m_AllActionButtons.Remove(btn_enter);

                if (platform == Platform.Web || !m_AllActionButtons.HasEnterAction())
                {
                    string caption = GlobalWorkWithConfig.Config.Label("ButtonConfirm");
                    // An empty caption is replaced by a single space, so a missing ButtonConfirm
                    // label yields a button captioned " " rather than "".
                    if (caption == string.Empty) caption = " ";
                    btn_enter = new ActionButton("Enter", "Enter", caption, "", m_KBModel, m_Platform);
                }
                // The chosen Enter button goes into both the bottom bar and the full list, and on
                // Web it also becomes the default button.
                btn_enter.IncludeInMenuOptions = true;
                btn_enter.Priority = "Hight";

                m_BottomActionButtons.Add(btn_enter);
                m_AllActionButtons.Add(btn_enter);

                if (platform == Platform.Web)
                    btn_enter.Default = true;

                if (platform == Platform.Web)
                {
                    // On Web an existing Cancel action is moved from the top bar to the bottom
                    // one. Without one, a new Cancel is created for plain transactions, and for
                    // popups only when GenerateCloseActionOnPopup is "true" in any letter case;
                    // components never get one.
                    if (m_TopActionButtons.HasCancelAction())
                    {
                        ActionButton btn_cancel = m_TopActionButtons.CancelAction();
                        m_BottomActionButtons.Add(btn_cancel);
                        m_TopActionButtons.Remove(btn_cancel);
                    }
                    else if ((m_Type != SyriVia.Patterns.PXTools.Helper.Global.ObjType.Component && m_Type != SyriVia.Patterns.PXTools.Helper.Global.ObjType.Popup) || (m_Type == SyriVia.Patterns.PXTools.Helper.Global.ObjType.Popup && GlobalWorkWithConfig.Config.Form("GenerateCloseActionOnPopup").ToLower() == "true"))
                    {
                        string caption = GlobalWorkWithConfig.Config.Label("ButtonCancel");
                        if (caption == string.Empty) caption = " ";
                        // The boolean argument is true only when the node's type attribute is
                        // exactly "Popup".
                        m_BottomActionButtons.Add(new ActionButton("Cancel", "Cancel", caption, "", SyriVia.Patterns.PXTools.Helper.Global.AttributeValue(m_TransactionNode, "type") == "Popup", m_KBModel, m_Platform));
                    }
                    // AddLines is offered only when the first form level has nested levels.
                    if (m_TrnForm.FirstLevel.Level.Levels.Count > 0)
                    {
                        string caption = GlobalWorkWithConfig.Config.Label("ButtonAddLines");
                        if (caption == string.Empty) caption = " ";
                        m_BottomActionButtons.Add(new ActionButton("AddLines", "AddLines", caption, "", m_KBModel, m_Platform));
                    }
                }
                else
                {
                    // On non-Web platforms a Cancel button is always created, set to the
                    // NotSaveIfSpecified cancel type, listed in the menu with high priority, and
                    // added to both the bottom bar and the full list.
                    string caption = GlobalWorkWithConfig.Config.Label("ButtonCancel");
                    if (caption == string.Empty) caption = " ";
                    ActionButton btn_cancel = new ActionButton("Cancel", "Cancel", caption, "", SyriVia.Patterns.PXTools.Helper.Global.AttributeValue(m_TransactionNode, "type") == "Popup", m_KBModel, m_Platform);
                    btn_cancel.IncludeInMenuOptions = true;
                    btn_cancel.CancelType = ActionGeneral.ActionCancelType.NotSaveIfSpecified;
                    btn_cancel.Priority = "Hight";

                    m_BottomActionButtons.Add(btn_cancel);
                    m_AllActionButtons.Add(btn_cancel);
                }

                // A Stop action, like Cancel, is moved from the top bar to the bottom bar on Web.
                if (platform == Platform.Web && m_TopActionButtons.HasStopAction())
                {
                    ActionButton btn_stop = m_TopActionButtons.StopAction();
                    m_BottomActionButtons.Add(btn_stop);
                    m_TopActionButtons.Remove(btn_stop);
                }

                #endregion Estandares

                m_Vars = Variables.TransactionStandardVariables(m_Transaction, m_IsGXFlowTask, m_Platform);

                // Web defines custom variables into m_AVars using the prompt lists; other
                // platforms add them to the standard object variables in m_Vars under the
                // transaction's name.
                if (platform == Platform.Web)
                    Variables.DefineTransactionCustomVariables(m_TransactionNode, m_PromptLists, m_AVars);
                else
                    Variables.DefineCustomVariables(m_TransactionNode, m_Transaction.Name, m_Vars);

                if (platform == Platform.Web)
                {
                    m_Confirms = new Confirms(m_TransactionNode, m_KBModel);
                    m_InsertContextAttributes = ContextAttributes(m_Transaction);
                    // Insert context is used only when at least one context attribute exists and
                    // the node's insertContext attribute is exactly "Enable".
                    m_UseInsertContext = m_InsertContextAttributes.Count > 0 && SyriVia.Patterns.PXTools.Helper.Global.AttributeValue(m_TransactionNode, "insertContext") == "Enable";

                    m_GeneratedVariables.AddRange(SyriVia.Patterns.PXTools.Helper.Global.ContextVariableNames());
                    m_GeneratedVariables.Add("IsAuthorized");
                    m_GeneratedVariables.Add("TrnContext");
                    m_GeneratedVariables.Add("TrnContextAtt");
                    m_GeneratedVariables.Add("Session");
                    m_GeneratedVariables.Add("cLink");
                    m_GeneratedVariables.Add("SecurityFunction");
                    m_GeneratedVariables.Add("SecurityFunctions");
                    m_GeneratedVariables.Add("SecurityFunctionsXML");
                    m_GeneratedVariables.Add(Variables.ObjectVar("Self"));
                    m_GeneratedVariables.Add(Variables.ObjectVar("Popup"));
                    m_GeneratedVariables.Add("Caller");
                    m_GeneratedVariables.Add("Scripts");
                    m_GeneratedVariables.Add("Script");

                    // For each audit level named Order this adds AuditOrderRecord, plus
                    // AuditOrderLevel unless it is the first level; an id named OrderId adds
                    // AuditOrderIdValue, and an input named Total adds AuditTotalNew and
                    // AuditTotalOld.
                    if (m_TrnForm.AuditoryData)
                    {
                        m_GeneratedVariables.Add("Audit");
                        foreach (AuditoryLevel level in m_TrnForm.AuditoryLevels)
                        {
                            m_GeneratedVariables.Add("Audit" + level.Name + "Record");
                            if (!level.IsFirstLevel) m_GeneratedVariables.Add("Audit" + level.Name + "Level");
                            foreach (AuditoryData ida in level.Ids)
                                m_GeneratedVariables.Add("Audit" + ida.Name + "Value");
                            foreach (AuditoryData input in level.Inputs)
                            {
                                m_GeneratedVariables.Add("Audit" + input.Name + "New");
                                m_GeneratedVariables.Add("Audit" + input.Name + "Old");
                            }
                        }
                    }
                    // sTabs is added only when the layout has a tabs element, and sHTML only when
                    // the root level has sublevels.
                    if (m_LayoutNode != null && m_LayoutNode.SelectSingleNode("tabs") != null)
                        m_GeneratedVariables.Add("sTabs");

                    if (m_Transaction.Structure.Root.Levels.Count > 0)
                        m_GeneratedVariables.Add("sHTML");

                    foreach (TransactionAttribute att in m_Transaction.Structure.Root.PrimaryKey)
                        m_GeneratedVariables.Add(att.Name);

                    // Parameters whose names match a key attribute are skipped because the key
                    // loop above has already added those names.
                    foreach (XmlNode node in m_TransactionNode.SelectNodes("parameters/parameter"))
                        if (!IsInPK(SyriVia.Patterns.PXTools.Helper.Global.NodeName(node), m_Transaction))
                            m_GeneratedVariables.Add(SyriVia.Patterns.PXTools.Helper.Global.NodeName(node));

                    foreach (TransactionAttribute att in m_InsertContextAttributes)
                        m_GeneratedVariables.Add(InsertVariablePrefix + att.Name);

                    foreach (CustomVariable var in m_AVars)
                        m_GeneratedVariables.Add(var.Name);

                    m_GeneratedVariables.AddRange(m_Confirms.VariableNames());
                    // Runs last so the prompt lists are complete; it fills m_OTransactionVars and
                    // assigns m_OAllVars through its out parameter.
                    Variables.GenerateTransactionCustomVariables(m_LayoutNode, m_PromptLists, m_OTransactionVars, out m_OAllVars);
                }
            }
        }

        #region Properties

        public PXWorkWithInstance Instance
        {
            get { return m_Instance; }
        }

        public KBModel KBModel
        {
            get { return m_KBModel; }
        }

        
        /// <summary>
        /// Transaction, Component or Popup, taken from the node's type attribute in the
        /// constructor.
        /// </summary>
        public SyriVia.Patterns.PXTools.Helper.Global.ObjType Type
        {
            get { return m_Type; }
        }

        /// <summary>
        /// Null unless this node is the instance's main transaction.
        /// </summary>
        public TransactionElement TransactionElement
        {
            get { return m_TransactionElement; }
        }
        public XmlNode TransactionNode
        {
            get { return m_TransactionNode; }
        }
        public Transaction Transaction
        {
            get { return m_Transaction; }
        }
        public bool UpdateWebForm
        {
            get { return m_UpdateWebForm; }
        }
        public bool UpdateHelp
        {
            get { return m_UpdateHelp; }
        }
        /// <summary>
        /// Null on non-Web platforms; on Web it no longer holds Cancel or Stop actions, which were
        /// moved to the bottom bar.
        /// </summary>
        public ActionButtons TopActionButtons
        {
            get { return m_TopActionButtons; }
        }
        public ImageActions ImageActions
        {
            get { return m_ImageActions; }
        }
        /// <summary>
        /// Holds Enter, then Cancel or AddLines and Stop as the platform and form allow, in that
        /// order of addition.
        /// </summary>
        public ActionButtons BottomActionButtons
        {
            get { return m_BottomActionButtons; }
        }
        public ArrayList EmptyLabels
        {
            get { return m_EmptyLabels; }
        }
        public bool EventsPlaced
        {
            get { return m_EventsPlaced; }
        }
        public bool RulesPlaced
        {
            get { return m_RulesPlaced; }
        }
        public bool HelpPlaced
        {
            get { return m_HelpPlaced; }
        }
        public TrnFormStructure TrnForm
        {
            get { return m_TrnForm; }
        }
        public XmlNode LayoutNode
        {
            get { return m_LayoutNode; }
        }
        public ActionButtons FormActionButtons
        {
            get { return m_FormActionButtons; }
        }
        public ImageActions FormImageActions
        {
            get { return m_FormImageActions; }
        }
        /// <summary>
        /// Empty on non-Web platforms.
        /// </summary>
        public CustomVariables OTransactionVars
        {
            get { return m_OTransactionVars; }
        }
        public CustomVariables OAllVars
        {
            // Null on non-Web platforms.
            get { return m_OAllVars; }
        }
        public CustomVariables AVars
        {
            get { return m_AVars; }
        }
        /// <summary>
        /// Empty on non-Web platforms, and UseInsertContext is then false.
        /// </summary>
        public ArrayList InsertContextAttributes
        {
            get { return m_InsertContextAttributes; }
        }
        public bool UseInsertContext
        {
            get { return m_UseInsertContext; }
        }
        public ArrayList GeneratedVariables
        {
            get { return m_GeneratedVariables; }
        }
        public ArrayList GridPrefixes
        {
            get { return m_GridPrefixes; }
        }
        /// <summary>
        /// Comma-separated key attribute names in root attribute order, or null when the root has
        /// no primary key attribute.
        /// </summary>
        public string PrimaryKey
        {
            get { return m_PrimaryKey; }
        }
        public SyriVia.Patterns.PXTools.Helper.TemplateType TemplateType
        {
            get { return m_TemplateType; }
        }
        /// <summary>
        /// Null when the template attribute for the platform is empty.
        /// </summary>
        public KBObject TemplateObject
        {
            get { return m_TemplateObject; }
        }
        public TemplateHelper TemplateHelper
        {
            get { return m_TemplateHelper; }
        }
        public PromptLists PromptLists
        {
            get { return m_PromptLists; }
        }
        public SecurityContext SecurityContext
        {
            get { return m_SecurityContext; }
        }
        /// <summary>
        /// True when this node is the transaction element directly under the first child of its
        /// owning document; it is evaluated afresh on each call.
        /// </summary>
        public bool IsInstanceMainTransaction
        {
            get { return m_TransactionNode == m_TransactionNode.OwnerDocument.FirstChild.SelectSingleNode("transaction"); }
        }
        /// <summary>
        /// Null unless IsInstanceMainTransaction was true during construction.
        /// </summary>
        public XmlNode InstanceControllerNode
        {
            get { return m_InstanceControllerNode; }
        }
        public CodesData CodesData
        {
            get { return m_CodesData; }
        }
        public Picture PictureVariables
        {
            get { return m_PictureVariables; }
        }
        /// <summary>
        /// Created on Web only; null on other platforms.
        /// </summary>
        public Confirms Confirms
        {
            get { return m_Confirms; }
        }
        public bool IsGXFlowTask
        {
            get { return m_IsGXFlowTask; }
        }
        public ActionButtons AllActionButtons
        {
            get { return m_AllActionButtons; }
        }

        /// <summary>
        /// Built after the XmlFix rewrites, so it reflects the rewritten parameters node.
        /// </summary>
        public ParameterList ParameterList
        {
            get { return m_ParameterList; }
        }

        /// <summary>
        /// Standard transaction variables, extended with the custom variables on non-Web platforms
        /// only.
        /// </summary>
        public ObjectVariables Vars
        {
            get { return m_Vars; }
        }
        /// <summary>
        /// Taken from the rewritten transaction node for the current platform.
        /// </summary>
        public ActionEvents AllActionEvents
        {
            get { return m_AllActionEvents; }
        }

        /// <summary>
        /// Built from the node's actions element, which may be missing, in which case null is
        /// passed to CombosActions.
        /// </summary>
        public CombosActions CombosActions
        {
            get { return m_CombosActions; }
        } 

        #endregion Properties
    }
}
