/*
 * Builds every setting a panel generator needs from one level node of a parameter-request
 * instance, for either the Web or the SmartDevice platform. All the work runs in the constructor:
 * it first rewrites the level XML through XmlFix, then derives the object type, names, parameters,
 * prompts, security, form state and action collections, and finally calls CreateVars to fill the
 * shared variable collection. The order is load-bearing: the parameter list must exist before the
 * XML is patched with it, and form state before action buttons read its save subroutine name.
 * After construction the object is only read through its properties.
 */
using System;
using System.Collections.Generic;
using SyriVia.Patterns.PXTools.Helper;
using System.Xml;
using static SyriVia.Patterns.PXTools.Helper.Global;
using System.Collections;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common;

namespace SyriVia.Patterns.PXParameterRequest.Helpers
{
	/// <summary>
	/// Read-only bundle of settings for one panel of a parameter-request pattern instance. Which
	/// members are set depends on the platform and on whether a layout node was supplied.
	/// </summary>
	public class DktParmRequestParameters
	{
		/// <summary>
		/// Layout dependency settings, filled in CreateVars only when a layout node exists.
		/// </summary>
		private bool m_RowColumnsDependant;
		private bool m_HasColumnsDependant;
		private int m_DependantColumns;
		private Artech.Architecture.Common.Objects.KBModel m_KBModel;
		private XmlNode m_MainNode;
		private string m_PanelName;
		private string m_GridPrefix;
		private string m_ShowProgramName;
		private string m_PanelDescription;
		/// <summary>
		/// Stays WebPanel unless the constructor's type switch or the SmartDevice branch changes
		/// it.
		/// </summary>
		private ObjType m_Type = ObjType.WebPanel;
		private ParameterList m_ParameterList;
		private PromptList m_PromptList;
		private SecurityContext m_SecurityContext;
		private ActionButtons m_BottomActionButtons ;
		private ObjectVariables m_Vars;
		private ArrayList m_AFormVariables;
		private bool m_HasCustomVariables;
		private bool m_HasAttributesInGrid;
		private ArrayList m_EmptyLabels = new ArrayList();
		private ImageActions m_FormImageActions;
		private ActionButtons m_FormActionButtons;
		private CodesData m_CodesData;
		private Links m_ElementsLinks;
		private XmlNodeList m_LayoutChilds;
		private TemplateType m_TemplateType;
		private TemplateHelper m_TemplateHelper;
		private ImageActions m_BottomImageActions;
		private PromptLists m_PromptLists;
		private FormState m_FormState;
		private Picture m_PictureVariables;
		private Confirms m_Confirms;
		private KBObject m_TemplateObject;
		private string m_Caption = "";
		private CombosActions m_CombosActions;
		private Platform m_Platform;
		private XmlNode m_LayoutNode;
		private ActionButtons m_AllActionButtons;
		private ActionButtons m_ActionBarActions;

		private ImageActions m_AllImageActions;
		private CombosActions m_AllCombosActions;

		private PXParameterRequestInstance m_Instance;
		private ActionEvents m_AllActionEvents;

		/// <summary>
		/// Web convenience overload: picks the layout child whose platform attribute is 'Web'. If
		/// there is none, the layout node passed on is null.
		/// </summary>
		public DktParmRequestParameters(PXParameterRequestInstance instance, LevelElement levelElement, XmlNode xmlLevelNode)
			: this(instance, levelElement, xmlLevelNode, xmlLevelNode.SelectSingleNode("layouts/layout[@platform='Web']"), Platform.Web)
		{
		}

		public DktParmRequestParameters(PXParameterRequestInstance instance, LevelElement levelElement, XmlNode xmlLevelNode, XmlNode layoutNode, Platform platform)
		{
			m_Instance = instance;
			m_MainNode = xmlLevelNode;
			m_LayoutNode = layoutNode;
			m_Platform = platform;
			// The type-reference rewrite runs before anything reads the node, so every later step
			// sees the rewritten XML.
			XmlFix.TypeReference(m_MainNode);
			if (m_Platform == Platform.SmartDevice)
				XmlFix.ReplaceSubroutines(m_MainNode);
			XmlFix.ReplaceStandardCommands(m_MainNode,platform);
			m_KBModel = instance.Model;

			// Uses the caption attribute when it is non-empty. Otherwise the node description is
			// wrapped in single quotes, so a description of Customer Filter becomes 'Customer
			// Filter'.
			if (Global.AttributeValue(m_MainNode, "caption") != string.Empty)
				m_Caption = Global.AttributeValue(m_MainNode, "caption");
			else
				m_Caption = "'" + Global.NodeDescription(m_MainNode) + "'";

			// Runs after the caption is chosen, so the fallback caption comes from the description
			// as it was before this rewrite.
			XmlFix.DescriptionTop(m_MainNode);

			if (m_Platform == Platform.SmartDevice)
				XmlFix.ReplaceSubroutines(m_MainNode);

			m_TemplateType = TemplateType.ParameterRequest;
			// Target name handed to TemplateHelper: "Name" for Web and "SmartDevice" for every
			// other platform.
			string mobiletarget = "";
			if (m_Platform == Platform.Web)
			{
				// The template object is looked up only when its attribute is non-empty. Otherwise
				// it stays null.
				m_TemplateObject = Global.AttributeValue(m_MainNode, "templateObject") != string.Empty ? WebPanel.Get(instance.Model, Global.KBQualifiedName(Global.AttributeValue(m_MainNode, "templateObject"))) : null;
				mobiletarget = "Name";
			}
			else
			{
				m_TemplateObject = Global.AttributeValue(m_MainNode, "templateSDObject") != string.Empty ? KBObject.Get(instance.Model, GXType.SDPanel, Global.KBQualifiedName(Global.AttributeValue(m_MainNode, "templateSDObject"))) : null;
				mobiletarget = "SmartDevice";
			}
			m_TemplateHelper = new TemplateHelper(m_Platform, m_TemplateType, instance.TemplatesGroup, m_TemplateObject, mobiletarget, "", instance.Model);

			if (m_Platform == Platform.Web)
			{
				// A type value not listed here keeps the field's initial WebPanel.
				switch (Global.AttributeValue(m_MainNode, "type"))
				{
					case "Web Panel":
						m_Type = ObjType.WebPanel;
						break;

					case "Component":
						m_Type = ObjType.Component;
						break;

					case "List":
						m_Type = ObjType.List;
						break;

					case "Process":
						m_Type = ObjType.Process;
						break;

					case "Report":
						m_Type = ObjType.Report;
						break;

					case "Popup":
						m_Type = ObjType.Popup;
						break;

					case "Prompt":
						m_Type = ObjType.Prompt;
						break;
				}
			}
			else
			{
				// Every non-Web platform gets the single SmartDevice object type, whatever the
				// type attribute says.
				m_Type = ObjType.PXPRSmartDevice;
			}
			m_PanelName = Global.PanelName("", Global.AttributeValue(m_MainNode, "name"), m_Type);
			// Panel name plus underscore: a panel named Orders gets the prefix "Orders_". Popups
			// clear it further down.
			m_GridPrefix = m_PanelName + "_";
			m_ShowProgramName = Global.AttributeValue(m_MainNode, "showProgramName");
			// The "<default>" marker is matched case-insensitively and replaced by the configured
			// value in lower case. Any other value keeps its original case.
			if (m_ShowProgramName.ToLower() == "<default>")
				m_ShowProgramName = GlobalParameterRequestConfig.Config.Form("showProgramName").ToLower();

			if (m_Type == ObjType.Popup)
				m_GridPrefix = "";
			m_PanelDescription = Global.PanelDescription(Global.NodeDescription(m_MainNode), m_PanelName);
			// The flag tells the parameter list whether the panel is a Prompt. The list must exist
			// before AttributeParameters below patches the XML with it.
			m_ParameterList = new ParameterList(m_MainNode, m_Type == ObjType.Prompt);
			m_PromptLists = new PromptLists(false, m_KBModel);
			if (m_LayoutNode != null)
			{
				// Prompts are gathered from the attributes and tab sections as tabular and from
				// the grid as grid, and only when there is a layout.
				m_PromptLists.Add(m_LayoutNode, "attributes", PromptList.Type.Tabular);
				m_PromptLists.Add(m_LayoutNode, "tabs/tab", PromptList.Type.Tabular);
				m_PromptLists.Add(m_LayoutNode, "grid", PromptList.Type.Grid);
			}

			m_SecurityContext = new SecurityContext(m_MainNode, m_Type, instance.ParentFolder, SecurityContext.SecurityType.WebPanel);
			XmlFix.AttributeParameters(m_MainNode, m_ParameterList);
			if (this.Type == ObjType.Prompt)
				XmlFix.PromptVariableParameters(m_MainNode);



			// Standard variables depend on whether the level is a GXFlow task and on the platform.
			// Every later step adds into this same collection.
			m_Vars = Variables.StandardVariables(levelElement.IsGXFlowTask, platform);
			if (m_LayoutNode != null)
			{
				// Form state sees each variable node at any depth below the layout's children and
				// is told whether the panel is a Component. It then registers its own variables.
				m_FormState = new FormState(m_MainNode, m_LayoutNode.SelectNodes("*//variable"), m_ParameterList, m_Type == ObjType.Component, KBModel);
				m_FormState.AddVariables(m_Vars);

			}

			if (m_LayoutNode != null)
			{
				m_FormImageActions = ImageAction.AllFormActions(m_LayoutNode, m_KBModel);
				// Form buttons receive the save subroutine name from form state, which is why form
				// state is built first.
				m_FormActionButtons = ActionButton.AllFormActions(m_LayoutNode, m_KBModel, m_FormState.SaveSubrutineName);
			}

			if (m_Platform == Platform.Web)
			{
				m_BottomImageActions = ImageAction.AllActions(m_MainNode, m_KBModel);
				m_BottomActionButtons = ActionButton.AllActions(m_MainNode, m_KBModel, m_FormState.SaveSubrutineName);
				m_CombosActions = new CombosActions(m_MainNode.SelectSingleNode("actions"), m_KBModel);
				// A Prompt gets an Enter button if none was declared. Popups and Prompts also get
				// a Cancel button; only Enter carries the save subroutine name.
				if (this.Type == ObjType.Prompt && !m_BottomActionButtons.HasEnterAction())
				m_BottomActionButtons.Add(new ActionButton("Enter", KBModel, m_FormState.SaveSubrutineName));
			
				if ((this.Type == ObjType.Popup || this.Type == ObjType.Prompt) && !m_BottomActionButtons.HasCancelAction())
				m_BottomActionButtons.Add(new ActionButton("Cancel", KBModel));
			}

			// The "All" collections use descendant paths, so they take actions at any depth below
			// the level's child elements, not only the bottom actions.
			m_AllImageActions = ImageAction.AllActions(m_MainNode, "*//action", m_KBModel);
			m_AllCombosActions = CombosActions.AllCombosActions(m_MainNode, "*//comboActions", m_KBModel);
			// On SmartDevice no save subroutine name is passed to the actions.
			m_AllActionButtons = ActionButton.AllActions(m_MainNode, "*//action", m_Platform == Platform.SmartDevice ? "" : m_FormState.SaveSubrutineName, m_KBModel, m_Platform);
			m_AllActionEvents = ActionEvent.AllActions(m_MainNode, m_KBModel, m_Platform);

			// The SmartDevice action bar holds only actions declared directly under the actions
			// element. The one named as defaultAction is left out.
			if (m_Platform == Platform.SmartDevice)
			{
				string defaultAction = Global.AttributeValue(m_MainNode.SelectSingleNode("actions"), "defaultAction");
				m_ActionBarActions = new ActionButtons(m_KBModel, m_Platform);
				foreach (ActionButton action in this.m_AllActionButtons)
				{
					if (action.Name != defaultAction && action.Node.ParentNode.Name == "actions")
					{
						m_ActionBarActions.Add(action);
					}
				}
			}

			// For example, when form state is needed and its save subroutine is named SaveState,
			// the default code becomes "Do 'SaveState'". Without form state or need, it stays
			// empty.
			string defaultSubroutinePanel = "";
			if (m_FormState != null)
				defaultSubroutinePanel =m_FormState.NeedFormState ? "Do '" + m_FormState.SaveSubrutineName + "'" : "";
			m_CodesData = new CodesData(m_MainNode, defaultSubroutinePanel);

			m_AFormVariables = new ArrayList();
			m_Confirms = new Confirms(m_MainNode, m_KBModel);

			// Runs last because it reads the security context, confirms, combo actions and
			// parameter list built above.
			CreateVars();
		}

		/// <summary>
		/// Adds to the shared variable collection the platform helpers, custom variables,
		/// layout-dependent variables, security, confirm and combo variables, and computes the
		/// layout column settings.
		/// </summary>
		private void CreateVars()
		{
			if (m_Platform==Platform.Web)
			{
				// Web-only helper variables, mostly based on domains. The error message is a long
				// varchar of length 100.
				m_Vars.AddBasedOnDomain("lConditionControl", "Condition Control", "Boolean");
				m_Vars.AddCommon("cErrorMessage", "", eDBType.LONGVARCHAR, 100);
				m_Vars.AddBasedOnDomain("cScript", "Script", "MaxStr");
				m_Vars.AddBasedOnDomain("lReturn", "Return", "Boolean");
				m_Vars.AddBasedOnDomain("cLink", "Link", "Links");
				m_Vars.AddCommon("cScriptPath", "ScriptPath", eDBType.LONGVARCHAR);
			}

			// The return value records whether the node declared any custom variables.
			m_HasCustomVariables = Variables.DefineCustomVariables(m_MainNode, m_PanelName, m_Vars);
			if (m_Platform == Platform.Web)
			{
				foreach (XmlNode node in m_LayoutNode.SelectNodes("*//variable"))
				{
					m_AFormVariables.Add(node);
				}

				// A grid or tabs section in the layout needs the HTML partition variable. Tabs add
				// their two tab-property variables as well.
				if (m_LayoutNode.SelectSingleNode("grid") != null || m_LayoutNode.SelectSingleNode("tabs") != null)
				{
					m_Vars.AddSDT("sHTML", "HTML Partition", "HTMLPartition");
				}
				if (m_LayoutNode.SelectSingleNode("grid") != null)
				{
					// Set only when the layout has a grid. It counts grid attributes under the
					// main node, not under the layout.
					m_HasAttributesInGrid = m_MainNode.SelectNodes("grid/attribute").Count > 0;
				}
				if (m_LayoutNode.SelectSingleNode("tabs") != null)
				{
					m_Vars.AddSDT("sTabs", "Tabs", "TabsProperties");
					m_Vars.AddSDT("Tab", "Tab", "TabsProperties.TabProperty");
				}
			}

			// Security variables are added only when the context reports that security is checked.
			if (m_SecurityContext.CheckSecurity)
				m_SecurityContext.AddVars(m_Vars);

			m_Vars.AddBasedOnDomain("Scripts", "Scripts", "Scripts");
			m_PictureVariables = new Picture(m_MainNode, m_KBModel);

			if (m_Platform == Platform.Web)
			{
				// Web links are gathered from layout attributes, variables and labels, in that
				// order.
				m_ElementsLinks = new Links(m_LayoutNode.SelectNodes("*//attribute"), m_KBModel);
				m_ElementsLinks.AddLinks(m_LayoutNode.SelectNodes("*//variable"));
				m_ElementsLinks.AddLinks(m_LayoutNode.SelectNodes("*//label"));
			}

			if (m_LayoutNode != null)
			{
				m_LayoutChilds = m_LayoutNode.ChildNodes;
				// The attribute counts as true only when it reads "true" in any letter case. It
				// then steers both the dependant check and the column count.
				m_RowColumnsDependant = Global.AttributeValue(m_LayoutNode, "rowColumnsDependant").ToLower() == "true";
				m_HasColumnsDependant = Global.HasColumnsDependant(m_LayoutChilds, m_RowColumnsDependant);
				m_DependantColumns = Global.DependantColumns(m_LayoutChilds, m_RowColumnsDependant);
			}

			// Parameter, confirm and combo variables are added last, after every other variable
			// source.
			m_ParameterList.DefineVariables(m_Vars);
			m_Confirms.AddVars(m_Vars);
			m_AllCombosActions.AddVars(m_Vars);
		}

		public PXParameterRequestInstance Instance { get { return m_Instance; } }
		public XmlNode MainNode { get { return m_MainNode; } }
		public KBModel KBModel { get { return m_KBModel; } }
		public bool RowColumnsDependant { get { return m_RowColumnsDependant; } }
		public bool HasColumnsDependant { get { return m_HasColumnsDependant; } }
		public int DependantColumns { get { return m_DependantColumns; } }
		public ObjType Type { get { return m_Type; } }
		public string PanelName { get { return m_PanelName; } }
		public string GridPrefix { get { return m_GridPrefix; } }
		public string ShowProgramName { get { return m_ShowProgramName; } }
		public string PanelDescription { get { return m_PanelDescription; } }
		public ParameterList ParameterList { get { return m_ParameterList; } }
		public PromptList PromptList { get { return m_PromptList; } }
		public PromptLists PromptLists { get { return m_PromptLists; } }
		public SecurityContext SecurityContext { get { return m_SecurityContext; } }
		public FormState FormState { get { return m_FormState; } }
		/// <summary>
		/// Null on SmartDevice, like CombosActions and BottomImageActions. ActionBarActions is null
		/// on Web, and FormState with the Form action members is null when there is no layout node.
		/// </summary>
		public ActionButtons BottomActionButtons { get { return m_BottomActionButtons; } }
		public ActionButtons AllActionButtons { get { return m_AllActionButtons; } }
		public ActionButtons ActionBarActions { get { return m_ActionBarActions; } }
		public ImageActions AllImageActions { get { return m_AllImageActions; } }

		public ObjectVariables Vars { get { return m_Vars; } }
		public ArrayList AFormVariables { get { return m_AFormVariables; } }
		public bool HasCustomVariables { get { return m_HasCustomVariables; } }
		public bool HasAttributesInGrid { get { return m_HasAttributesInGrid; } }
		public ArrayList EmptyLabels { get { return m_EmptyLabels; } }
		public ImageActions FormImageActions { get { return m_FormImageActions; } }
		public ActionButtons FormActionButtons { get { return m_FormActionButtons; } }
		public CodesData CodesData { get { return m_CodesData; } }
		public Links ElementsLinks { get { return m_ElementsLinks; } }
		public XmlNode LayoutNode { get { return m_LayoutNode; } }

		public TemplateType TemplateType { get { return m_TemplateType; } }
		public TemplateHelper TemplateHelper { get { return m_TemplateHelper; } }
		public ImageActions BottomImageActions { get { return m_BottomImageActions; } }
		public Picture PictureVariables { get { return m_PictureVariables; } }
		public Confirms Confirms { get { return m_Confirms; } }

		public string Caption { get { return m_Caption; } }
		public CombosActions CombosActions { get { return m_CombosActions; } }

		public ActionEvents AllActionEvents { get { return m_AllActionEvents; } }
	}
}
