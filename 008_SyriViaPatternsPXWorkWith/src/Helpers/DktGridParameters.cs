/*
 * Builds, in one constructor pass, the settings and collections used to generate a grid object
 * from its pattern XML. Each setting comes from a node attribute; the value "<default>" falls back
 * to the global grid configuration. XmlFix and GlobalWW helpers rewrite the grid XML in place
 * along the way. The constructor then builds the action collections, paging buttons, modes, order
 * options, prompt lists and security context, and calls CreateVars, which defines the object's
 * variables and creates the form state from the collected filter nodes. Later steps read flags set
 * by earlier ones, so the order of steps matters. Results are exposed through read-only properties
 * and through ForEachOrderAndConditions, which writes the order and where lines of a for-each.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Xml.XPath;

using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Objects;
using SyriVia.Patterns.PXTools.Helper;

using Attribute = Artech.Genexus.Common.Objects.Attribute;

namespace SyriVia.Patterns.PXWorkWith.Helpers
{
	/// <summary>
	/// Holds the parameters of one grid instance; every field is set by the constructor or by
	/// CreateVars, which the constructor calls, and none is changed afterwards from outside.
	/// </summary>
	public class DktGridParameters
	{
		/// <summary>
		/// Control name of the main grid; it is passed to the paging buttons and to the form state,
		/// so generated paging code refers to this grid.
		/// </summary>
		private const string gridName = "Grid1";
		/// <summary>
		/// Control name of the second grid, returned by GridSelectedName.
		/// </summary>
		private const string gridSelectedName = "Grid2";

		/// <summary>
		/// Prefix for popup parameter variables; CreateVars uses parmPrefix.Substring(1), so a
		/// parameter "CustomerId" yields the variable "OutCustomerId" without the leading "&amp;".
		/// </summary>
		private const string parmPrefix = "&Out";

		/// <summary>
		/// Key name returned by SessionKeyGridState.
		/// </summary>
		private const string sessionKeyGridState = "GridState";

		//caption
		//-------
		private string m_Caption = "";

		//attributes update from layout to transaction
		//--------------------------------------------
		private ActionButtons m_TopActionButtons;
		/// <summary>
		/// Image actions bound to the grid layout; built only on Web, so this stays null on
		/// SmartDevice.
		/// </summary>
		private ImageActions  m_ImageActions;

		/// <summary>
		/// Action buttons read from the layout's fixedData node; set only when a layout node
		/// exists.
		/// </summary>
		private ActionButtons m_FixedActionButtons;
		/// <summary>
		/// Image actions read from the layout's fixedData node; built only on Web.
		/// </summary>
		private ImageActions  m_FixedImageActions;

		/// <summary>
		/// Grid pattern node that most XPath queries in this class start from; several XmlFix calls
		/// modify it in place.
		/// </summary>
		private XmlNode m_MainNode;
		/// <summary>
		/// Platform layout node; may be null, and many steps check for that before using it.
		/// </summary>
		private XmlNode m_LayoutNode;
		/// <summary>
		/// The "transaction" node the grid is attached to; may be null when none is found.
		/// </summary>
		private XmlNode m_TrnNode;
		/// <summary>
		/// Node that contains the grid: three ancestors up for a section element, the direct parent
		/// otherwise.
		/// </summary>
		private XmlNode m_LevelNode;

		private string m_ObjectName;
		private string m_PanelName;

		/// <summary>
		/// Object kind (for example Popup or Component) derived from the grid element; it drives
		/// popup and component branches throughout.
		/// </summary>
		private Global.ObjType m_Type;
		private string m_ShowProgramName;
		private string m_LevelName;

		//structures
		//----------
		private KBModel            m_KBModel;
		private ObjectVariables    m_Vars;
		private Commanders         m_Commanders;
		private Confirms           m_Confirms;
		/// <summary>
		/// Set in CreateVars when any action collection has multi-row actions, or when the two-pane
		/// dialog is used.
		/// </summary>
		private bool               m_HasMultiRowActions;
		/// <summary>
		/// Set in CreateVars together with the "Selected" variable when rows can be marked for
		/// multi-row actions.
		/// </summary>
		private bool               m_HasMultiRowActionsWithSelectionRows;
		private bool               m_HasMultiRowActionsWithSelectionRowsWithNonSelectedError;
		private bool               m_HasMultiRowActionsWithSelectionRowsWithNonUnselectedError;
		private bool               m_HasMultiRowActionsWithClearSelectionRows;
		private bool               m_HasAutomaticCancel;
		private bool               m_HasActionButtons;
		private ActionButtons      m_BottomActionButtons;
		private bool               m_BackLinkEnabled;
		/// <summary>
		/// True when any action collection asks for a multi-row SDT; read in CreateVars to add the
		/// row-collection variables.
		/// </summary>
		private bool               m_UseMultiRowSDT;
		/// <summary>
		/// True only on Web with a page size other than "0".
		/// </summary>
		private bool               m_NeedPaging;
		private bool               m_StopAfterLoadPagingRows;
		/// <summary>
		/// Set together with m_NeedPaging.
		/// </summary>
		private bool               m_NeedRowSetting;
		private string             m_PageSize;
		/// <summary>
		/// True when paging or dynamic paging buttons are on; since dynamic buttons require paging,
		/// it always equals m_NeedPaging.
		/// </summary>
		private bool               m_NeedCurrentPage;
		private bool               m_DynamicPagingButtons;
		/// <summary>
		/// On Web, decided by FormState.XmlNodeNeedFormState; on SmartDevice, true when any layout
		/// has a filter.
		/// </summary>
		private bool               m_NeedGridState;
		/// <summary>
		/// Set by the "forceGridLoad" attribute or forced on by the two-pane dialog; adds the
		/// GridRow and GridRows variables.
		/// </summary>
		private bool               m_ForceGridLoad;
		//security context
		private bool               m_UseTrnContext;
		/// <summary>
		/// Parameters of the object; read to build where lines and to define variables for
		/// non-popup objects.
		/// </summary>
		private ParameterList      m_ParameterList;


		/// <summary>
		/// Insert, update, delete, export and chart modes; it receives the transaction-mode actions
		/// removed from the other action lists.
		/// </summary>
		private GridModes          m_Modes;
		private GridActions        m_Actions;
		private bool               m_HasTextGridActions;
		private bool               m_HasTextGridConditionActions;
		private bool               m_HasInsert;
		private bool               m_HasExport;
		private bool               m_HasChart;

		private OrderOptions       m_OrderOptions;
		/// <summary>
		/// True when the order combo has more than one option.
		/// </summary>
		private bool               m_NeedsOrderChoice;
		private SecurityContext    m_SecurityContext;
		private bool               m_GridScroll;

		/// <summary>
		/// Scroll buttons for Web paging; null on SmartDevice.
		/// </summary>
		private ArrayList          m_PagingButtons;

		/// <summary>
		/// Codes read from the main node after CreateVars has run.
		/// </summary>
		private CodesData          m_CodesData;

		private bool               m_HasCustomVariables;

		//transaction SD
		private TransactionElement m_TransactionElement;
		/// <summary>
		/// Created in CreateVars from the collected filter nodes, so it is null until CreateVars
		/// returns.
		/// </summary>
		private FormState          m_FormState;

		//template
		//--------
		private TemplateType       m_TemplateType;
		private TemplateHelper     m_TemplateHelper;

		//new paging options
		//------------------
		private bool               m_ShowPagingStatus;
		/// <summary>
		/// Global AllowPageRowsChange setting, overridden by the node attribute unless it is
		/// "&lt;default&gt;".
		/// </summary>
		private bool               m_AllowPageRowsChange;
		private bool               m_AllowPageJump;
		private PagingButton       m_PagingFirst;
		private PagingButton       m_PagingPrevious;
		private PagingButton       m_PagingNext;
		private PagingButton       m_PagingLast;
		private PagingButton       m_PagingPageRows;
		private PagingButton       m_PagingPageJump;
		/// <summary>
		/// On Web, from "allowSelection" or the global AllowSelection setting; it gates conversion
		/// of in-grid actions.
		/// </summary>
		private bool               m_HasGridSelection;
		private bool               m_HasGridRowNumber;
		/// <summary>
		/// Separate XML document holding copies of the insertVariables children under one row
		/// element; null when the main node has no insertVariables.
		/// </summary>
		private XmlNode m_InsertVariablesWithCategory;

		private PromptLists        m_PromptLists;
		/// <summary>
		/// True only when the grid edits its transaction as a business component; see the
		/// constructor for the full rule.
		/// </summary>
		private bool m_TrnAsBC;
		private Transaction  m_Transaction;
		//codes
		//-----
		private PXWorkWithSettings m_Settings;
		/// <summary>
		/// True when any grid attribute asks to refresh on lost focus; only checked when m_TrnAsBC
		/// is on.
		/// </summary>
		private bool m_RefreshOnLostFocus;

		//configuration options
		//---------------------
		private string             m_UsePagingButtons;

		//popup + mainprogram components
		//-----------------
		private bool               m_IsPopup;
		private bool               m_IsComponent;

		//search
		//------
		private bool               m_GenerateSearch;

		//pictures
		//--------
		private Picture            m_PictureVariables;

		//template
		//--------
		private KBObject           m_TemplateObject;
		private bool                m_IsGXFlowTask;
		private bool                m_HasRowSelectedControl;
		private string              m_CustomRender = "";
		/// <summary>
		/// Filter attribute and variable nodes, filled by CreateVars in XPath order; FormState and
		/// the control-event commands read them.
		/// </summary>
		private ArrayList           m_FilterVariables = new ArrayList();

		//other options
		//-------------
		private bool  m_ConvertInGridActions;
		private bool  m_UseTwoPaneDialog;
		/// <summary>
		/// Stays "false" unless the layout uses the gxui.GridExtension custom render, so
		/// CheckGridConfigurable is false in every other case.
		/// </summary>
		private string m_CheckGridConfigurable = "false";
		private bool   m_InitializeSelectedVariable;
		private bool   m_HasBaseTable;
		/// <summary>
		/// Starts as "PXTools"; the constructor keeps that value for the two-pane dialog and
		/// otherwise takes it from the attribute or the global setting.
		/// </summary>
		private string m_PagingProgrammingStyle = "PXTools";

		private Global.Platform m_Platform;

		private PXWorkWithInstance m_Instance;

		private ActionButtons m_AllActionButtons;
		/// <summary>
		/// SmartDevice action bar: non-default buttons declared directly under "actions", with
		/// insert and search put first; null on Web.
		/// </summary>
		private ActionButtons m_ActionBarActions;
		private ImageActions m_AllImageActions;
		private CombosActions m_CombosActions;
		private CombosActions m_AllCombosActions;
		/// <summary>
		/// SmartDevice only; the node value, or the global ShowRowSelector setting when it is
		/// "&lt;default&gt;".
		/// </summary>
		private string m_ShowRowSelector;
		private bool m_IncludeTitles;
		/// <summary>
		/// For a section element with a layout, true only when the layout's "type" attribute is
		/// "true"; true in all other cases.
		/// </summary>
		private bool m_InView;
		private ActionEvents m_AllActionEvents;
		private bool m_AllowColumnsOrder;
		private bool m_HasOrder;
		private bool m_HasMultirowActionsToFlowController;
		/// <summary>
		/// True when the main node has a non-empty "collection" attribute; it makes CreateVars add
		/// GridRowNumber.
		/// </summary>
		private bool  m_BasedOnCollection;

		/// <summary>
		/// Web overload: picks the layout whose platform attribute is "Web"; when no such layout
		/// exists, the layout node passed on is null.
		/// </summary>
		public DktGridParameters(PXWorkWithInstance instance, UGridElement gridElement, XmlNode gridNode):
			this(instance, gridElement, gridNode, gridNode.SelectSingleNode("layouts/layout [@platform='Web']"), Global.Platform.Web)
		{
		}

		/// <summary>
		/// Runs every setup step in order: XML fixes, template, transaction binding, options,
		/// actions, paging, modes, ordering, then CreateVars, then form-state commands, search and
		/// SmartDevice input-variable rewrites.
		/// </summary>
		public DktGridParameters(PXWorkWithInstance instance, UGridElement gridElement, XmlNode gridNode, XmlNode layoutNode, Global.Platform platform)
		{
			// GlobalConfigGeneral is loaded from this model's settings here, and again before
			// later reads of its Config.
			m_Settings = PXWorkWithSettings.Get(instance.Model);
			GlobalConfigGeneral.FromXml(m_Settings.ToXmlDocument());
			// The following XmlFix calls rewrite the grid XML in place before anything else reads
			// it; subroutines are replaced only on SmartDevice.
			AutoLink.GenerateXmlLinks(instance, gridNode);

			m_Instance = instance;
			m_MainNode = gridNode;
			m_LayoutNode = layoutNode;
			m_Platform = platform;
			//caption
			m_Caption = DktGlobalParameters.Caption(gridNode);
			m_KBModel = instance.Model;
			//server code
			XmlFix.TypeReference(m_MainNode);
			if (m_Platform == Global.Platform.SmartDevice)
				XmlFix.ReplaceSubroutines(m_MainNode);
			XmlFix.ReplaceStandardCommands(m_MainNode, platform);

			// Object type comes first because the panel name and the popup and component flags all
			// depend on it.
			m_Type = DktGlobalParameters.ObjType(gridElement);

			//multi-row selection config
			m_UseTwoPaneDialog = Global.AttributeValue(m_MainNode, "useTwoPaneDialog").ToLower() == "true";

			//template
			m_TemplateType = DktGlobalParameters.TemplateType(gridElement);

			// Template layout name is built from the platform and the grid contents; for example,
			// a SmartDevice grid with a filter and a bottom fixed-data grid gives
			// "SmartDeviceFiltersBottomFixedData".
			string templateLayout = "";
			if (m_Platform == Global.Platform.Web)
			{
				// An empty "templateObject" attribute leaves no template object (null).
				m_TemplateObject = (Global.AttributeValue(m_MainNode, "templateObject") != String.Empty ? WebPanel.Get(instance.Model, Global.KBQualifiedName(Global.AttributeValue(m_MainNode, "templateObject"))) : null);
				// On Web the layout name is "TwoPane" for the two-pane dialog and "Name"
				// otherwise.
				templateLayout = m_UseTwoPaneDialog ? "TwoPane" : "Name";
			}
			else
			{
				m_TemplateObject = (Global.AttributeValue(m_MainNode, "templateSDObject") != String.Empty ? KBObject.Get(instance.Model, Global.GXType.SDPanel, Global.KBQualifiedName(Global.AttributeValue(m_MainNode, "templateSDObject"))) : null);
				templateLayout = "SmartDevice";
				if (m_MainNode.SelectNodes("*//layout/filter").Count > 0)
					templateLayout += "Filters";
				// Either the older topFixedData element or a fixedDataSection of type "Top Grid"
				// adds the TopFixedData suffix; the bottom check below works the same way.
				if (m_MainNode.SelectNodes("*//layout/fixedData/topFixedData").Count > 0 || m_MainNode.SelectNodes("*//layout/fixedData/fixedDataSection [@type='Top Grid']").Count > 0)
					templateLayout += "TopFixedData";
				if (m_MainNode.SelectNodes("*//layout/fixedData/bottomFixedData").Count > 0 || m_MainNode.SelectNodes("*//layout/fixedData/fixedDataSection [@type='Bottom Grid']").Count > 0)
					templateLayout += "BottomFixedData";
			}
			m_TemplateHelper = new TemplateHelper(m_Platform, m_TemplateType, instance.TemplatesGroup, m_TemplateObject,
				templateLayout, "", instance.Model);

			m_LevelName  = DktGlobalParameters.LevelName(gridElement);
			m_ObjectName = DktGlobalParameters.ObjectName(gridElement);
			m_ShowProgramName = DktGlobalParameters.ShowProgramName(gridElement);			
			// The panel name is built from the object name and type; action, commander and
			// variable helpers below key on it.
			m_PanelName  = Global.PanelName("", m_ObjectName, m_Type);

			m_IsGXFlowTask = Global.AttributeValue(m_MainNode, "isGXFlowTask").ToLower() == "true";
			m_BasedOnCollection = Global.AttributeValue(m_MainNode, "collection") != String.Empty;
			// When multi-row actions are routed to the flow controller, vectors in the XML become
			// collections, and CreateVars later adds ArrayIndex.
			m_HasMultirowActionsToFlowController = XmlFix.ActionsMultirowToFlowController(m_MainNode, m_PanelName, m_KBModel);
			if (m_HasMultirowActionsToFlowController)
				XmlFix.VectorToCollection(m_MainNode);
			m_ParameterList = DktGlobalParameters.ParameterList(m_Type, m_MainNode);

			// A section element carries its own transaction node under the grid; otherwise the
			// transaction node sits under the grid's grandparent and the instance transaction is
			// used.
			bool isSerialized = (gridElement is SectionElement);
			if (isSerialized)
			{
				if (m_LayoutNode != null)
					m_InView = Global.AttributeValue(m_LayoutNode, "type").ToLower() == "true";
				else
					m_InView = true;

				m_TrnNode = m_MainNode.SelectSingleNode("transaction");
				m_LevelNode = m_MainNode.ParentNode.ParentNode.ParentNode;
				m_TransactionElement = ((SectionElement)gridElement).Transaction;
			}
			else
			{
				m_InView = true;
				m_TrnNode = m_MainNode.ParentNode.ParentNode.SelectSingleNode("transaction");
				m_LevelNode = m_MainNode.ParentNode;
				m_TransactionElement = instance.Transaction;
			}
			// The transaction object is looked up only when a transaction node was found, so
			// m_Transaction stays null otherwise.
			if (m_TrnNode != null)
				m_Transaction = Transaction.Get(instance.Model, Global.KBQualifiedName(Global.NodeName(m_TrnNode)));

			// m_IsPopup and m_IsComponent each test the object type against a single kind.
			m_IsPopup = (m_Type == Global.ObjType.Popup) || (m_Type == Global.ObjType.Popup);
			m_IsComponent = (m_Type == Global.ObjType.Component) || (m_Type == Global.ObjType.Component);
			// Business-component editing needs a transaction element and a transaction,
			// BusinessComponent set to "true" (or "<default>" with the instance-wide flag on), and
			// at least one of the Insert, Update or Delete modes enabled.
			m_TrnAsBC = (m_TransactionElement != null && m_Transaction != null && (m_TransactionElement.BusinessComponent.ToLower() == "true" || (m_TransactionElement.BusinessComponent.ToLower() == "<default>" && instance.TransactionsAsBusinessComponent == true)) && (GridModes.IsModeEnabled("Insert", gridElement.Modes) || GridModes.IsModeEnabled("Update", gridElement.Modes) || GridModes.IsModeEnabled("Delete", gridElement.Modes)));
			if (m_TrnAsBC)
			{
				// These fixes assume a layout node, since they work on its grid attributes.
				GlobalWW.FixReadOnlyGridAttributes(m_LayoutNode, m_Transaction);
				GlobalWW.FixInGridActionsAndLinkParameters(m_MainNode, m_LayoutNode);
				GlobalWW.GenerateGridAttributeInternalName(m_LayoutNode);
				//check for refresh on lost focus
				foreach (XmlNode attNode in m_LayoutNode.SelectNodes("attributes/attribute"))
					if (Global.AttributeValue(attNode, "refreshOnLostFocus").ToLower() == "true")
					{
						m_RefreshOnLostFocus = true;
						break;
					}
			}

            // The two-pane dialog always forces grid load, whatever the attribute says.
            m_ForceGridLoad = Global.AttributeValue(m_MainNode, "forceGridLoad").ToLower() == "true" || m_UseTwoPaneDialog;
            m_InitializeSelectedVariable = Global.AttributeValue(m_MainNode, "initializeSelectedVariable").ToLower() == "true";
			if (m_LayoutNode != null)
				m_HasBaseTable = m_LayoutNode.SelectNodes("attributes//attribute").Count > 0;

			// Popups map their parameters to prompt variables; every other object type maps
			// attribute parameters through the parameter list.
			if (m_Type != Global.ObjType.Popup)
                XmlFix.AttributeParameters(m_MainNode, m_ParameterList);
			else
				XmlFix.PromptVariableParameters(m_MainNode);
			// With forced grid load, grid attributes are copied into the grid-row structure.
			if (m_ForceGridLoad)
				XmlFix.AttributesToGridRow(m_MainNode, m_LayoutNode);

			//titles
			if ((m_Platform == Global.Platform.SmartDevice) && (m_LayoutNode != null))
			{
				XmlNode attsNode = m_LayoutNode.SelectSingleNode("attributes");
				if(GlobalWW.ValidateAttributeChildsForColumns(attsNode))
				{
					if (Global.AttributeValue(attsNode, "columnsDescriptionsPosition") != "<default>")
						m_IncludeTitles = Global.AttributeValue(attsNode, "columnsDescriptionsPosition") == "As Grid Titles";
					else
						m_IncludeTitles = GlobalWorkWithConfig.Config.Grid("ColumnsDescriptionsPosition") == "As Grid Titles";
				}
				if(m_IncludeTitles)
					m_IncludeTitles = GlobalWW.ValidateAttributeChildsForTitle(attsNode);
			}

			// m_IncludeTitles can only be true when a layout node exists, so the layout is not
			// null here.
			if (m_IncludeTitles)
			{
				// With titles, the grid attributes get description titles and every other layout
				// child gets top descriptions; without titles, the whole main node gets top
				// descriptions.
				XmlFix.DescriptionTitle(m_LayoutNode.SelectSingleNode("attributes"));

				foreach (XmlNode node in m_LayoutNode.ChildNodes)
					if (node.Name != "attributes")
						XmlFix.DescriptionTop(node, m_MainNode);
			}
			else
				XmlFix.DescriptionTop(m_MainNode);
			
			GlobalWW.FixPreProgrammedActions(m_MainNode);
			
			// The settings are loaded again so the Config reads below see this model's values.
			GlobalConfigGeneral.FromXml(m_Settings.ToXmlDocument());
			if (m_Platform == Global.Platform.Web)
			{
				m_NeedGridState = PXTools.Helper.FormState.XmlNodeNeedFormState(m_MainNode);

				// Selection is on when "allowSelection" is "true" in any case, or is exactly
				// "<default>" and the global AllowSelection is "true".
				m_HasGridSelection = (Global.AttributeValue(m_MainNode, "allowSelection").ToLower() == "true" || (Global.AttributeValue(m_MainNode, "allowSelection") == "<default>" && GlobalConfigGeneral.Config.Grid("AllowSelection").ToLower() == "true"));
				m_HasGridRowNumber = (GlobalWorkWithConfig.Config.Grid("ShowRowNumber").ToLower() == "true");

				// In-grid actions are converted only when selection is also on, so a grid without
				// selection never gets the conversion.
				if (m_HasGridSelection && (Global.AttributeValue(m_MainNode, "convertInGridActions").ToLower() == "true" ||
					(Global.AttributeValue(m_MainNode, "convertInGridActions") == "<default>" && GlobalConfigGeneral.Config.Grid("ConvertInGridActions").ToLower() == "true")))
				{
					m_ConvertInGridActions = true;
					XmlFix.ConvertInGridActions(m_MainNode);
				}
			}
			else
			{
				//forms programming style
				m_NeedGridState = m_MainNode.SelectNodes("layouts//filter").Count > 0;

				if (Global.AttributeValue(m_MainNode, "showRowSelector") != "<default>")
					m_ShowRowSelector = Global.AttributeValue(m_MainNode, "showRowSelector");
				else
					m_ShowRowSelector = GlobalConfigGeneral.Config.Grid("ShowRowSelector");
			}
			// The security context is built from the main node for this object type.
			m_SecurityContext = new SecurityContext(m_MainNode, m_Type, instance.ParentFolder, SecurityContext.SecurityType.WebPanel);

			// The two-pane dialog always uses the "PXTools" paging style; otherwise the attribute
			// is used, or the global setting when it is "<default>".
			if (!m_UseTwoPaneDialog)
			{
				m_PagingProgrammingStyle = Global.AttributeValue(m_MainNode, "pagingProgrammingStyle");
				if (m_PagingProgrammingStyle == "<default>")
					m_PagingProgrammingStyle = GlobalWorkWithConfig.Config.Grid("PagingProgrammingStyle");
			}
			else
				m_PagingProgrammingStyle = "PXTools";

			// "<default>" here is replaced by the global UsePagingButtons value; the result is
			// passed to every paging-button factory below.
			m_UsePagingButtons = Global.AttributeValue(m_MainNode, "usePagingButtons");
			if (m_UsePagingButtons == "<default>")
				m_UsePagingButtons = GlobalConfigGeneral.Config.Grid("UsePagingButtons");

			if(m_LayoutNode != null)
			{
				m_CustomRender = ControlInfo.CustomRender(m_LayoutNode);
				// checkGridConfigurable is read only for the gxui.GridExtension render.
				if (m_CustomRender == "gxui.GridExtension")
				{
					m_CheckGridConfigurable = Global.AttributeValue(m_LayoutNode, "checkGridConfigurable");
					if (m_CheckGridConfigurable == "<default>")
						m_CheckGridConfigurable = GlobalWorkWithConfig.Config.Grid("CheckGridConfigurable");
				}
			}
			
			// Paging buttons and image actions are built only on Web; on SmartDevice these fields
			// stay null.
			if (m_Platform == Global.Platform.Web)
			{
				//paging scroll buttons configuration
				m_PagingButtons = PXTools.Helper.PagingButton.ScrollButtons(m_PagingProgrammingStyle, gridName, m_UsePagingButtons, false);
				m_PagingFirst = PXTools.Helper.PagingButton.FirstButton(m_PagingProgrammingStyle, gridName, m_UsePagingButtons, false);
				m_PagingPrevious = PXTools.Helper.PagingButton.PreviousButton(m_PagingProgrammingStyle, gridName, m_UsePagingButtons, false);
				m_PagingNext = PXTools.Helper.PagingButton.NextButton(m_PagingProgrammingStyle, gridName, m_UsePagingButtons, false);
				m_PagingLast = PXTools.Helper.PagingButton.LastButton(m_PagingProgrammingStyle, gridName, m_UsePagingButtons, false);
				m_PagingPageRows = PXTools.Helper.PagingButton.RowsButton(m_PagingProgrammingStyle, gridName, m_UsePagingButtons, false);
				m_PagingPageJump = PXTools.Helper.PagingButton.PageButton(m_PagingProgrammingStyle, gridName, m_UsePagingButtons, false);

                //images
				//------
				m_ImageActions = ImageAction.AllActions(m_MainNode, m_PanelName, true, m_LayoutNode.SelectSingleNode("attributes"), m_KBModel);
                m_FixedImageActions = new ImageActions(m_LayoutNode.SelectSingleNode("fixedData"), m_KBModel);
				m_CombosActions = new CombosActions(m_MainNode.SelectSingleNode("actions"), m_KBModel);
			}

			//actions
			//------
			if(m_LayoutNode != null)
			{
				// When a layout exists, top buttons and action events are scoped to its attributes
				// node; without one, action events come from the main node alone.
				m_TopActionButtons = ActionButton.AllActions(m_MainNode, m_TrnNode, m_LayoutNode.SelectSingleNode("attributes"), m_PanelName, true, m_KBModel, m_Platform);
				m_FixedActionButtons = new ActionButtons(m_LayoutNode.SelectSingleNode("fixedData"), m_KBModel, m_Platform);
				m_AllActionEvents = ActionEvent.AllActions(m_MainNode, m_LayoutNode.SelectSingleNode("attributes"), m_PanelName, m_KBModel, m_Platform);
			}
			else
				m_AllActionEvents = ActionEvent.AllActions(m_MainNode, m_KBModel, m_Platform);

			// The "All" collections search every descendant action of the main node, and
			// m_AllActionButtons is built with no attributes node.
			m_AllImageActions = ImageAction.AllActions(m_MainNode, "*//action", m_PanelName, true, null, m_KBModel);
            m_AllCombosActions = CombosActions.AllCombosActions(m_MainNode, "*//comboActions", m_KBModel);
			m_AllActionButtons = ActionButton.AllActions(m_MainNode, "*//action", m_TrnNode, null, m_PanelName, false, null, m_KBModel, m_Platform);


			//mode actions cannot be used in web-based programming method - isolated modes - workaround used when new todo action is added
			ArrayList trnModeActions = null;
			if (m_Platform == Global.Platform.Web)
			{
				if (m_ImageActions.HasTrnModeActions())
				{
					trnModeActions = m_ImageActions.TrnModeActions();
					// The list from TrnModeActions is iterated while items are removed from the
					// image actions, so the collection being changed is not the one being
					// enumerated.
					foreach(ImageAction action in trnModeActions)
						m_ImageActions.Remove(action);
				}
			}
			else
			{
				if ((m_LayoutNode != null) && (m_TopActionButtons.HasTrnModeActions()))
				{
					trnModeActions = m_TopActionButtons.TrnModeActions();
					foreach(ActionButton button in trnModeActions)
						m_TopActionButtons.Remove(button);
				}
				if (m_AllActionButtons.HasTrnModeActions())
				{
					trnModeActions = m_AllActionButtons.TrnModeActions();
					foreach(ActionButton button in trnModeActions)
						m_AllActionButtons.Remove(button);
				}
			}


			//insert variables with category for the input of the variables
			if (m_MainNode.SelectSingleNode("insertVariables") != null)
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml("<insertVariables>  <row /></insertVariables>");

				m_InsertVariablesWithCategory = doc.SelectSingleNode("insertVariables");
				foreach(XmlNode node in m_MainNode.SelectSingleNode("insertVariables"))
					m_InsertVariablesWithCategory.SelectSingleNode("row").AppendChild(doc.ImportNode(node, true));
			}

			//mobile bad title workaround
			if (m_Platform == Global.Platform.SmartDevice)
			{
				if (m_LayoutNode != null)
				{
					XmlNode attsNode = m_LayoutNode.SelectSingleNode("attributes");
					if (Global.AttributeValue(attsNode, "childsAs") == "Columns")
					{
						bool validChilds = GlobalWW.ValidateAttributeChildsForColumns(attsNode);
						if(validChilds)
						{
							// Children are collected first because ChildNodes is a live list;
							// removing nodes while iterating it would skip some of them.
							ArrayList nodesToRemove = new ArrayList();
							
							foreach(XmlNode node in attsNode.ChildNodes)
								nodesToRemove.Add(node);

							foreach (XmlNode node in nodesToRemove)
								attsNode.RemoveChild(node);

							// The new row element is created in the main node's document with the
							// main node's node type and namespace, so it can be appended to the
							// attributes node.
							XmlNode rowColumns = m_MainNode.OwnerDocument.CreateNode(m_MainNode.NodeType, "row", m_MainNode.NamespaceURI);
							XmlAttribute attrColumns = rowColumns.OwnerDocument.CreateAttribute("columnsDependant");
							attrColumns.Value="True";
							rowColumns.Attributes.Append(attrColumns);
							attsNode.AppendChild(rowColumns);
							
							foreach (XmlNode node in nodesToRemove)
								rowColumns.AppendChild(node);
						}
					}
				}
			}
			//prompt lists
			//------------
			m_PromptLists = new PromptLists(false, m_KBModel);
			if (m_LayoutNode != null)
			{
				m_PromptLists.Add(m_LayoutNode, "filter/attributes", PromptList.Type.Tabular);
				m_PromptLists.Add(m_LayoutNode, "filter/tabs/tab", PromptList.Type.Tabular);
				m_PromptLists.Add(m_LayoutNode, "fixedData", PromptList.Type.Tabular);				
				m_PromptLists.Add(m_LayoutNode, "attributes", PromptList.Type.Grid);
			}
			if (m_InsertVariablesWithCategory != null)
				m_PromptLists.Add(m_InsertVariablesWithCategory, "*", PromptList.Type.Tabular);

			m_Commanders = new Commanders(m_MainNode, m_PanelName, m_KBModel);

			// The commander count is read here and passed to CreateVars, which adds tab variables
			// when commanders exist.
			bool hasCommanders = (m_Commanders.Count > 0);
			m_Confirms = new Confirms(m_MainNode, m_KBModel);
			//paging configuration
			//--------------------
			m_AllowPageRowsChange = GlobalWorkWithConfig.Config.Grid("AllowPageRowsChange").ToLower() == "true";
			if (Global.AttributeValue(m_MainNode, "allowPageRowsChange") != "<default>")
				m_AllowPageRowsChange = (Global.AttributeValue(m_MainNode, "allowPageRowsChange") == "True");

            m_AllowPageJump = GlobalWorkWithConfig.Config.Grid("AllowPageJump").ToLower() == "true";
            if (Global.AttributeValue(m_MainNode, "allowPageJump") != "<default>")
                m_AllowPageJump = (Global.AttributeValue(m_MainNode, "allowPageJump") == "True");


			// Paging requires Web and a page size other than "0"; for example, a SmartDevice grid
			// never pages here, whatever its page size.
			m_PageSize = DktGlobalParameters.PageSize(m_LayoutNode, m_Platform);

			if (m_Platform == Global.Platform.Web && m_PageSize != "0")
			{
				m_NeedRowSetting = true;
				m_NeedPaging = true;
			}


			// Without paging, the paging status is forced off even if configured.
			if (m_NeedPaging)
			{
				m_ShowPagingStatus = GlobalWorkWithConfig.Config.Grid("ShowPagingStatus").ToLower() == "true";
				if (Global.AttributeValue(m_MainNode, "showPagingStatus") != "<default>")
					m_ShowPagingStatus = (Global.AttributeValue(m_MainNode, "showPagingStatus") == "True");
			}
			else
				m_ShowPagingStatus = false;

			if (Global.AttributeValue(m_MainNode, "stopAfterLoadPagingRows").ToLower() == "true")
			{
				m_StopAfterLoadPagingRows = true;
			}

			//grid options
			//------------
			string gridScroll;
			// The grid scroll setting is the attribute value, or the global GridScroll value when
			// the attribute is "<default>".
			if (Global.AttributeValue(m_MainNode, "gridScroll") == "<default>")
				gridScroll = GlobalWorkWithConfig.Config.Grid("GridScroll");
			else
				gridScroll = Global.AttributeValue(m_MainNode, "gridScroll");

			// Scrolling is on when the setting is "Enabled"; otherwise the global "Allways"
			// behavior turns it off everywhere, and any other value keeps it on for everything but
			// components.
			if (gridScroll == "Enabled")
				m_GridScroll = true;
			else if (GlobalWorkWithConfig.Config.Grid("GridScrollDisabledBehavior") == "Allways")
				m_GridScroll = false;
			else
				m_GridScroll = (Type != Global.ObjType.Component);

			// Dynamic paging buttons need paging and the global EnableDisablePaging setting.
			m_DynamicPagingButtons = m_NeedPaging && GlobalWorkWithConfig.Config.Grid("EnableDisablePaging").ToLower() == "true";
			m_NeedCurrentPage = m_NeedPaging || m_DynamicPagingButtons;


			if (m_Platform == Global.Platform.Web)
			{
				m_UseTrnContext = m_TrnNode != null && !(m_Type == Global.ObjType.Popup);
			}
			// GridModes gets the transaction-mode actions removed above, so mode actions appear
			// once, in the modes.
			m_Modes = new GridModes(m_MainNode, m_TrnNode, m_ParameterList, trnModeActions, m_TrnAsBC, m_ConvertInGridActions, m_KBModel, m_Platform);
			// Web checks for an insert action and SmartDevice for an insert action button.
			if (m_Platform == Global.Platform.Web)
			{
				m_HasInsert = (m_Modes.InsertAction != null);
			}
			else
			{
				m_HasInsert = (m_Modes.InsertActionButton != null);
			}
			m_HasExport = (m_Modes.ExportAction != null);
			m_HasChart = (m_Modes.ChartAction != null);
			// On Web, export and chart actions are appended to both the layout and the full
			// image-action lists.
			if (m_Platform == Global.Platform.Web)
			{
				if (m_HasExport)
				{
					m_ImageActions.Add(m_Modes.ExportAction);
					m_AllImageActions.Add(m_Modes.ExportAction);
				}
				if (m_HasChart)
				{
					m_ImageActions.Add(m_Modes.ChartAction);
					m_AllImageActions.Add(m_Modes.ChartAction);
				}
			}

			if (m_Platform == Global.Platform.SmartDevice)
			{
				// The action bar holds buttons declared directly under "actions", except the one
				// named by defaultAction; the insert button is placed first. For example, with
				// buttons A, B and default A, the bar holds B, then insert goes in front of it.
				string defaultAction = Global.AttributeValue(m_MainNode.SelectSingleNode("actions"), "defaultAction");
				m_ActionBarActions = new ActionButtons(m_KBModel, m_Platform);
				foreach (ActionButton button in m_AllActionButtons)
				{
					if (button.Name != defaultAction && button.Node.ParentNode.Name == "actions")
						m_ActionBarActions.Add(button);
				}
				if (m_HasInsert)
					m_ActionBarActions.AddFirst(m_Modes.InsertActionButton);
			}

			if (m_LayoutNode != null)
			{
				// The bottom buttons must be built before m_HasAutomaticCancel, which reads them;
				// building them also removes standard actions from m_TopActionButtons.
				m_BottomActionButtons = AllBottomActionButtons(m_Modes, m_Platform);
				//grid actions
				m_Actions = GridAction.AllGridActions(m_MainNode, m_Modes, m_KBModel, m_Platform);

				m_HasTextGridActions = m_Actions.HasTextGridActions;
				m_HasTextGridConditionActions = m_Actions.HasTextGridConditionActions;
				// Any collection with a row-selected control makes CreateVars add the RowSelected
				// variable.
				m_HasRowSelectedControl = m_AllImageActions.HasRowSelectedControl() || m_AllActionButtons.HasRowSelectedControl() || m_AllCombosActions.HasRowSelectedControl() || m_Modes.HasRowSelectedControl();
			}
			//back link modification
			//----------------------
			m_BackLinkEnabled = Global.AttributeValue(m_MainNode, "backLink") == "Enabled";
			if (m_LayoutNode != null)
				m_HasAutomaticCancel = (m_BottomActionButtons.HasCancelAction() && m_BackLinkEnabled);

			//ordering options
			//----------------
			if (m_LayoutNode != null)
				m_AllowColumnsOrder = Global.CheckColumnsOrderSupport(m_CustomRender) && m_LayoutNode.SelectNodes("attributes/attribute").Count > 0;
			m_OrderOptions = new OrderOptions(m_MainNode, m_AllowColumnsOrder, instance.Model, m_Platform);
			// A single order option gives no choice; for example, one combo option leaves
			// m_NeedsOrderChoice false unless columns ordering makes m_HasOrder true.
			m_NeedsOrderChoice = m_OrderOptions.ComboOptions.Count > 1;
			m_HasOrder = m_NeedsOrderChoice || m_OrderOptions.HasColumnsOrder;

			//variables/attributes
			//--------------------
			CreateVars(hasCommanders);

			//codes
			//-----
			m_CodesData = new CodesData(m_MainNode);

			//form state
			//----------
			if (m_Platform == Global.Platform.Web && m_FormState.NeedFormState)
			{
				// With paging the command reads "&CurrentPage = 1", then a line break, then "Do
				// '<save subroutine>'"; without paging it is only the Do line.
				string myRowSetting = m_NeedPaging ? "&CurrentPage = 1" : "";
				string mySaveState = (m_NeedPaging ? "\r\n" : "") + "Do '" + m_FormState.SaveSubrutineName + "'";
				
				// Automatic refresh is on unless the style is "None"; a node value other than
				// "<default>" overrides the global one.
				bool automaticRefresh = GlobalWorkWithConfig.Config.Grid("AutomaticRefreshProgrammingStyle") != "None";
				if (Global.AttributeValue(m_MainNode, "automaticRefreshProgrammingStyle") != "<default>")
					automaticRefresh = Global.AttributeValue(m_MainNode, "automaticRefreshProgrammingStyle") != "None";
				
				foreach (XmlNode attNode in m_FilterVariables)
				{
					// Filter attributes are referred to as variables, so "&" is prepended; a
					// filter attribute CustomerName becomes "&CustomerName".
					string attName = (attNode.Name == "attribute" ? "&" : "") + Global.NodeName(attNode);
					// A command is added only with automatic refresh, an isValid attribute on the
					// node, or an existing ControlEvent code for that name.
					if (automaticRefresh || Global.AttributeValue(attNode, "isValid") != String.Empty || m_CodesData.HasControlCodeData("ControlEvent", attName))
					{
						string myCommand = m_FormState.CheckInputVariableChangeWithCommand(attNode, myRowSetting) + mySaveState;
						// The event is Click when the node allows click events and IsValid
						// otherwise, for example "&CustomerName.IsValid".
						string myComponent = attName + (Global.NodeAllowClickEvent(attNode, m_KBModel) ? ".Click" : ".IsValid");
						XmlFix.AddCommandOnCode(m_MainNode, myCommand, "ControlEvent", myComponent);
					}
				}
				//reset command
				string resetCommand = "Do '" + m_FormState.SaveSubrutineName + "'";
				// Every other control event also saves the state; a control counts as a filter
				// control when its name starts with a filter name, compared case-insensitively, so
				// "&Customer" also matches "&CustomerType".
				foreach (XmlNode controlNode in m_MainNode.SelectNodes("codes/code [@type='ControlEvent']"))
				{
					string component = Global.NodeName(controlNode);
					string cp = component.ToLower();
					bool isFilterControl = false;
					foreach(XmlNode fvar in m_FilterVariables)
					{
						string att = (fvar.Name == "attribute" ? "&" : "") + Global.NodeName(fvar);
						if(cp.StartsWith(att.ToLower()))
							isFilterControl = true;
					}
					if (!isFilterControl)
						XmlFix.AddCommandOnCode(m_MainNode, resetCommand, "ControlEvent", component);
				}
			}
			//pictures
			m_PictureVariables = new Picture(m_MainNode, m_KBModel);

			// Search is generated for any filter layout or a Search code; on SmartDevice the
			// search button is put first in both the full list and the action bar.
			if (m_MainNode.SelectNodes("layouts//filter").Count > 0 || CodesData.HasCodeData("Search"))
			{
				m_GenerateSearch = true;
				if (m_Platform == Global.Platform.SmartDevice)
				{
					ActionButton searchAction = ActionButtons.SearchAction(m_KBModel, m_Platform);
					m_AllActionButtons.AddFirst(searchAction);
					m_ActionBarActions.AddFirst(searchAction);
				}
			}

			// Counted after the search button is added, so a SmartDevice grid with only a filter
			// still reports action buttons.
			m_HasActionButtons = m_AllActionButtons.Count > 0;

			// SmartDevice input variables are replaced, in Load code and filter condition values,
			// by a call to their return procedure; the index is 1-based, so the second input
			// variable becomes "<proc>.Udp(&PgmName ,2)".
			if (m_Platform == Global.Platform.SmartDevice && m_FormState.InputVariables.Count > 0)
			{
				ArrayList cmds = new ArrayList();
				for (int i = 0; i < m_FormState.InputVariables.Count; i++)
				{
					XmlNode inputVar = (XmlNode)m_FormState.InputVariables[i];

					string inputVarProc = m_FormState.GetReturnFormStateInputVariableProcedureName(inputVar);

					cmds.Add(XmlFix.ReplaceReference(m_FormState.InputVariableName(inputVar), inputVarProc + ".Udp(&PgmName ," + (i + 1) + ")"));
				}
				XmlFix.ReplaceLoadCodeReferences(m_MainNode, "Load", cmds);
				XmlFix.ReplaceNodesAttributeReferences(m_MainNode, "filter/conditions/condition", "value", cmds);
			}

		}

		/// <summary>
		/// Starts from the mode buttons, moves every standard action from the top buttons to the
		/// bottom, and on Web popups adds a Cancel action when configured and none exists.
		/// </summary>
		private ActionButtons AllBottomActionButtons(GridModes modes, Global.Platform platform)
		{
			ActionButtons bottomActions = modes.ToButtonActions();
			bottomActions.StandardActions = true;

			ArrayList moveToBottom = new ArrayList();

			// Standard actions are removed from the top buttons only after this loop, so that
			// collection is not changed while it is enumerated.
			foreach (ActionButton action in m_TopActionButtons)
			{
				if (action.IsStandardAction())
				{
					moveToBottom.Add(action);
					bottomActions.Add(action);
				}
			}

			//PxGx10 : Generate Close Action on Popups
			//----------------------------------------
			if (platform == Global.Platform.Web)
			{
				// Both sides of this test compare with Popup, so only popups get the generated
				// Cancel.
				if (m_Type == Global.ObjType.Popup || m_Type == Global.ObjType.Popup)
                    if (GlobalWorkWithConfig.Config.Form("GenerateCloseActionOnPopup").ToLower() == "true" && !bottomActions.HasCancelAction())
						bottomActions.Add(ActionButton.CreateStandardAction("Cancel", null, null, m_KBModel));
			}
			//-----------------------------------------

			foreach (ActionButton action in moveToBottom)
				m_TopActionButtons.Remove(action);

			return bottomActions;
		}

		/// <summary>
		/// Joins the for-each order expression, the hidden parameter where clause, one "Where" line
		/// per filter condition and the template rules, each ending with "\r\n". An empty parameter
		/// clause adds no line, while the order and template parts are always appended; for
		/// example, the condition "CustomerId &gt; 0" becomes "Where CustomerId &gt; 0".
		/// </summary>
		public string ForEachOrderAndConditions()
		{
			string result = "";
			//for each order expression
			result = result + m_OrderOptions.ForEachOrderExpression() + "\r\n";
			//combobox parameters (hidden)
			string whereInForEach = m_ParameterList.WhereInForEach();
			if (whereInForEach != String.Empty)
				result = result + whereInForEach + "\r\n";

			//filter conditions
			foreach (XmlNode conditionNode in m_MainNode.SelectNodes("filter/conditions/condition"))
				result = result + "Where " + Global.AttributeValue(conditionNode, "value") + "\r\n";
			//template rules application
			result = result + m_TemplateHelper.GetObjectRulesToWhereConditions() + "\r\n";
		
			return result;
		}

		/// <summary>
		/// Defines every variable of the generated object from the flags set in the constructor and
		/// fills m_FilterVariables and m_FormState; hasCommanders decides whether tab variables are
		/// needed.
		/// </summary>
		private void CreateVars(bool hasCommanders)
		{
			//standard variables
			//------------------
			m_Vars = Variables.StandardVariables(m_IsGXFlowTask, m_Platform);
			// Web objects always get the HTML partition variable; tab variables are added when
			// filter tabs or commanders exist.
			if (m_Platform == Global.Platform.Web)
			{
				m_Vars.AddSDT("sHTML", "HTML Partition", "HTMLPartition");
				if (GlobalWW.HasFilterTabs(m_LayoutNode) || hasCommanders)
				{
					m_Vars.AddSDT("sTabs", "Tabs", "TabsProperties");
					m_Vars.AddSDT("Tab", "Tab", "TabsProperties.TabProperty");
				}
			}
			//filter definitions
			foreach (XmlNode filterNode in m_MainNode.SelectNodes("layouts/layout/filter/attributes//attribute"))
			{
				Global.BasedOnVariableDefinition(Global.NodeName(filterNode), Global.AttributeValue(filterNode, "domain"), m_Vars);
				m_FilterVariables.Add(filterNode);
			}

			foreach (XmlNode filterNode in m_MainNode.SelectNodes("layouts/layout/filter/tabs/tab//attribute"))
			{
				Global.BasedOnVariableDefinition(Global.NodeName(filterNode), Global.AttributeValue(filterNode, "domain"), m_Vars);
				m_FilterVariables.Add(filterNode);
			}

			foreach (XmlNode filterNode in m_MainNode.SelectNodes("layouts/layoutfilter/attributes/columnss/column//attribute"))
			{
				Global.BasedOnVariableDefinition(Global.NodeName(filterNode), Global.AttributeValue(filterNode, "domain"), m_Vars);
				m_FilterVariables.Add(filterNode);
			}

			foreach (XmlNode filterNode in m_MainNode.SelectNodes("layouts/layout/filter/attributes//variable"))
				m_FilterVariables.Add(filterNode);

			foreach (XmlNode filterNode in m_MainNode.SelectNodes("layouts/layout/filter/tabs/tab//variable"))
				m_FilterVariables.Add(filterNode);

			// Settings are loaded again before FormState is built; FormState needs the complete
			// filter list, so it must follow the loops above.
			GlobalConfigGeneral.FromXml(m_Settings.ToXmlDocument());
			m_FormState = new FormState(m_MainNode, m_FilterVariables, m_ParameterList,
				"LoadGridState", "SaveGridState", m_HasOrder, false, m_NeedPaging, m_ForceGridLoad,
				m_PagingProgrammingStyle, gridName, m_IsComponent, m_KBModel, m_Platform);

			// The two-pane dialog counts as having multi-row actions with selection, so it always
			// gets Selected plus SelectedSelected for the second grid.
			if (m_AllActionButtons.HasMultiRowActions() || m_AllImageActions.HasMultiRowActions() || m_AllCombosActions.HasMultiRowActions() || m_AllActionEvents.HasMultiRowActions() || m_UseTwoPaneDialog)
			{
				if (m_AllActionButtons.HasMultiRowActionsWithSelectionRows() || m_AllImageActions.HasMultiRowActionsWithSelectionRows() || m_AllCombosActions.HasMultiRowActionsWithSelectionRows() || m_AllActionEvents.HasMultiRowActionsWithSelectionRows() || m_UseTwoPaneDialog)
				{
					m_Vars.AddBasedOnDomain("Selected", "Selected", "Boolean");
					m_HasMultiRowActionsWithSelectionRows = true;
					if(m_UseTwoPaneDialog)
						m_Vars.AddBasedOnDomain("SelectedSelected", "Selected", "Boolean");
				}
				m_HasMultiRowActions = true;
				if(m_AllActionButtons.HasMultiRowActionsWithSelectionRowsWithNonSelectedError() || m_AllImageActions.HasMultiRowActionsWithSelectionRowsWithNonSelectedError() || m_AllCombosActions.HasMultiRowActionsWithSelectionRowsWithNonSelectedError() || m_AllActionEvents.HasMultiRowActionsWithSelectionRowsWithNonSelectedError())
					m_HasMultiRowActionsWithSelectionRowsWithNonSelectedError = true;
				if (m_AllActionButtons.HasMultiRowActionsWithSelectionRowsWithNonUnselectedError() || m_AllImageActions.HasMultiRowActionsWithSelectionRowsWithNonUnselectedError() || m_AllCombosActions.HasMultiRowActionsWithSelectionRowsWithNonUnselectedError() || m_AllActionEvents.HasMultiRowActionsWithSelectionRowsWithNonUnselectedError())
					m_HasMultiRowActionsWithSelectionRowsWithNonUnselectedError = true;
				// SelectedError is added when either error check is requested.
				if(m_HasMultiRowActionsWithSelectionRowsWithNonSelectedError || m_HasMultiRowActionsWithSelectionRowsWithNonUnselectedError)
					m_Vars.AddCommon("SelectedError", "Generate Selected Error", Artech.Genexus.Common.eDBType.BOOLEAN);
				if (m_AllActionButtons.HasMultiRowActionsWithClearSelectionRows() || m_AllImageActions.HasMultiRowActionsWithClearSelectionRows() || m_AllCombosActions.HasMultiRowActionsWithClearSelectionRows() || m_AllActionEvents.HasMultiRowActionsWithClearSelectionRows())
					m_HasMultiRowActionsWithClearSelectionRows = true;
			}

			//automatic cancel
			//----------------
			if (m_HasAutomaticCancel)
				m_Vars.AddBasedOnDomain("Ok", "Ok", "Boolean");

   			// GridRow holds one selected row; forced load, a multi-row SDT or business-component
   			// editing each need it.
   			if (m_ForceGridLoad || m_AllActionButtons.UseMultiRowSDT() || m_AllImageActions.UseMultiRowSDT() || m_AllCombosActions.UseMultiRowSDT() || m_AllActionEvents.UseMultiRowSDT() || m_TrnAsBC)
				m_Vars.AddSDT("GridRow", "Selected Row", GlobalWW.SDTItemType(m_PanelName));

			if (m_AllActionButtons.UseMultiRowSDT() || m_AllImageActions.UseMultiRowSDT() || m_AllCombosActions.UseMultiRowSDT() || m_AllActionEvents.UseMultiRowSDT())
				m_UseMultiRowSDT = true;
			
			// Selected and unselected row collections exist only when a multi-row SDT and row
			// selection are both used.
			if(m_UseMultiRowSDT && m_HasMultiRowActionsWithSelectionRows)
			{
				m_Vars.AddSDT("UnselectedRows", "Unselected Rows", GlobalWW.SDTType(m_PanelName));
				m_Vars.AddSDT("SelectedRows", "Selected Rows", GlobalWW.SDTType(m_PanelName));
				m_Vars.AddBasedOnDomain("cSelectedRows", "", "MaxMem");
			}
			
			if(m_ForceGridLoad || m_UseMultiRowSDT || m_TrnAsBC)
			{
				m_Vars.AddSDT("GridRows", "Selected Rows", GlobalWW.SDTType(m_PanelName));
				if(m_ForceGridLoad)
					m_Vars.AddCommon("FoundGridRow", "Found GridRow", Artech.Genexus.Common.eDBType.BOOLEAN);
			}
			// Without initializing the selected variable, a forced load needs ReloadSelected and,
			// further down, a GridRow copy of each grid attribute.
			if (m_ForceGridLoad && !m_InitializeSelectedVariable)
				m_Vars.AddCommon("ReloadSelected", "Reload Selected Variable.", Artech.Genexus.Common.eDBType.BOOLEAN);

			if (m_NeedPaging || m_ShowPagingStatus)
			{
				m_Vars.AddCommon("CurrentPage", "Current Page", Artech.Genexus.Common.eDBType.NUMERIC, 4, 0);
				m_Vars.AddBasedOnDomain("GridPages", "", "VarLen");
			}
			// && binds tighter than ||: GridRowNumber is added for paging or paging status with
			// the PXTools style, or whenever row number, selection, business-component editing or
			// a collection base is on.
			if ((m_NeedPaging || m_ShowPagingStatus) && m_PagingProgrammingStyle == "PXTools" || (m_HasGridRowNumber || m_HasGridSelection || m_TrnAsBC || m_BasedOnCollection))
				m_Vars.AddBasedOnDomain("GridRowNumber", "", "VarLen");
			
			if(m_UseTwoPaneDialog && m_HasGridRowNumber)
				m_Vars.AddBasedOnDomain("GridRowNumberSelected", "", "VarLen");

			// GridLoad is added for every object.
			m_Vars.AddBasedOnDomain("GridLoad", "", "Boolean");
			//page size variable
			if (m_NeedPaging)
			{
				m_Vars.AddBasedOnDomain("PageRows", "", "VarLen");
				if (m_AllowPageJump)
					m_Vars.AddCommon("GridPageJump", "Current Page", Artech.Genexus.Common.eDBType.NUMERIC, 4, 0);
			}
			if (m_StopAfterLoadPagingRows)
				m_Vars.AddCommon("RowsLoaded", "Rows Loaded", Artech.Genexus.Common.eDBType.BOOLEAN);

			//support variables for grid state change
			if (m_NeedGridState || m_HasGridSelection || !m_TrnAsBC && m_UseTrnContext)
			{
				m_Vars.AddExtendedType("HTTPRequest", "HTTP Request", ExtendedType.HttpRequest);
				m_Vars.AddExtendedType("Session", "Session", ExtendedType.IGxAutentication);
				if (!m_TrnAsBC && m_UseTrnContext)
				{
					m_Vars.AddSDT("TrnContext", "Trn Context", "TransactionContext");
					m_Vars.AddSDT("TrnContextAtt", "Trn Context Att", "TransactionContext.Attribute");
				}
			}
			if (m_NeedGridState)
				m_FormState.AddVariables(m_Vars);

			// Popups get an "Out" variable for each In or InOut parameter whose name does not
			// start with "&"; other objects let the parameter list define its own variables.
			if (m_Type == Global.ObjType.Popup)
			{
				foreach (XmlNode inputNode in m_MainNode.SelectNodes("inOutParameters/inOutParameter"))
				{
					ParameterType pType = Global.ParseParameterType(Global.AttributeValue(inputNode, "type"));
					if (pType == ParameterType.In || pType == ParameterType.InOut)
						if (!Global.NodeName(inputNode).StartsWith("&"))
							m_Vars.AddBasedOnAttribute(parmPrefix.Substring(1) + Global.NodeName(inputNode), "", Global.NodeName(inputNode));
				}
			}
			else
				m_ParameterList.DefineVariables(m_Vars);

			//app variables
			if (m_Platform == Global.Platform.Web)
			{
				m_Vars.AddBasedOnDomain("Scripts", "Scripts", "Scripts");
				if (m_HasTextGridActions)
					m_Vars.AddCommon("Actions", "", Artech.Genexus.Common.eDBType.CHARACTER, 20, 0);

				if (m_HasOrder)
					m_Vars.AddCommon("OrderSelected", "Order Selected", Artech.Genexus.Common.eDBType.NUMERIC, 4, 0);
				if (m_NeedsOrderChoice)
				{
					m_Vars.AddCommon("OrderedBy", "Ordered By", Artech.Genexus.Common.eDBType.NUMERIC, 4, 0);
					m_Vars.AddCommon("OrderOptions", "Order Options", Artech.Genexus.Common.eDBType.NUMERIC, 4, 0);
					m_Vars.AddCommon("FirstOrder", "Ordered By", Artech.Genexus.Common.eDBType.NUMERIC, 4, 0);
					if (m_OrderOptions.HasConditions())
						m_Vars.AddCommon("OrderSelectedIncluded", "Order Selected Included", Artech.Genexus.Common.eDBType.BOOLEAN);
				}
			}	

			//excel
			if (m_HasExport)
			{
				m_Vars.AddCommon("ExcelFilename", "Excel File Name", Artech.Genexus.Common.eDBType.VARCHAR, 512, 0);
				m_Vars.AddCommon("ErrorMessage", "Error Message", Artech.Genexus.Common.eDBType.VARCHAR, 512, 0);
			}

			//chart
			if (m_HasChart)
			{
				m_Vars.AddCommon("ChartFileName", "", Artech.Genexus.Common.eDBType.VARCHAR, 512, 0);
			}

				//sg context
			m_SecurityContext.AddVars(m_Vars);


			// On Web, each visible grid attribute with a tooltip gets "_TTTBug" and "_TTpTxt"
			// variables; a variable gets "_TTpTxt" only when it is also read-only.
			if(m_Platform == Global.Platform.Web)
			{
				//PxGx10 : Allow HTML Encoding.
				foreach (XmlNode att in m_LayoutNode.SelectNodes("attributes/attribute"))
					if (Global.AttributeValue(att, "tooltipText") != string.Empty && Global.AttributeValue(att, "visible").ToLower() == "true")
					{
						m_Vars.AddBasedOnAttribute(Global.NodeName(att) + "_TTTBug", Global.NodeDescription(att), Global.NodeName(att));
						m_Vars.AddBasedOnDomain(Global.NodeName(att) + "_TTpTxt", Global.NodeDescription(att), "MaxStr");
					}
				
				foreach (XmlNode att in m_LayoutNode.SelectNodes("attributes/variable"))
					if (Global.AttributeValue(att, "tooltipText") != string.Empty && Global.AttributeValue(att, "visible").ToLower() == "true" && Global.AttributeValue(att, "readOnly").ToLower() == "true")
						m_Vars.AddBasedOnDomain(Global.NodeName(att) + "_TTpTxt", Global.NodeDescription(att), "MaxStr");

			}

			// Confirms, grid actions and combo actions add their own variables; grid actions exist
			// only when a layout node exists.
			m_Confirms.AddVars(m_Vars);
			if(m_LayoutNode != null)
				m_Actions.DefineVariablesIn(m_Vars);
			m_AllCombosActions.AddVars(m_Vars);

			//custom variables support
			m_HasCustomVariables = Variables.DefineCustomVariables(m_MainNode, m_PanelName, m_Vars);

			// Business-component editing needs row state, mode and counter variables. Each primary
			// key attribute gets ReadOnly and Delete copies, for example CustomerIdReadOnly and
			// CustomerIdDelete, and each grid attribute gets a "Grid" copy.
			if (m_TrnAsBC)
			{
				m_Vars.AddCommon("RowAlert", "Grid Alert Indicator", Artech.Genexus.Common.eDBType.SIMPLE_GRID);
				m_Vars.AddBasedOnDomain("RowErrorMessage", "Error Message", "MaxMem");
				m_Vars.AddCommon("IsInDelete", "Is in Delete Action", Artech.Genexus.Common.eDBType.BOOLEAN);
                m_Vars.AddBasedOnDomain("MainMode", "Main Mode", "TrnMode");
				m_Vars.AddCommon("RowNewId", "New Row Id", Artech.Genexus.Common.eDBType.NUMERIC, 12, 0);
				//PxGx11
				m_Vars.AddCommon("RowNewLotId", "New Row Id", Artech.Genexus.Common.eDBType.NUMERIC, 12, 0);
				m_Vars.AddCommon("RowNewLotOrd", "New Row Id", Artech.Genexus.Common.eDBType.NUMERIC, 12, 0);
				m_Vars.AddCommon("RowNewIdDecrement", "New Row Id Decrement", Artech.Genexus.Common.eDBType.NUMERIC, 1, 0);
				m_Vars.AddCommon("RowNewIdDelete", "New Row Id Delete", Artech.Genexus.Common.eDBType.NUMERIC, 12, 0);
				m_Vars.AddCommon("RowsInserted", "Rows Inserted", Artech.Genexus.Common.eDBType.NUMERIC, 12, 0);
				m_Vars.AddCommon("RowsLotInserted", "Rows Lot Inserted", Artech.Genexus.Common.eDBType.NUMERIC, 12, 0);
				m_Vars.AddBasedOnDomain("RowMode", "Row Mode", "TrnMode");
				m_Vars.AddBasedOnDomain("lUpdate", "Security on Update", "Boolean");
				m_Vars.AddCommon("SaveOk", "Save Ok", Artech.Genexus.Common.eDBType.BOOLEAN);
				m_Vars.AddCommon("AddRow", "Add Row Enabled", Artech.Genexus.Common.eDBType.BOOLEAN);
				//PxGx10 : Add option to delete empty records.
				m_Vars.AddCommon("DeleteEmptyRecords", "Delete Empty Records", Artech.Genexus.Common.eDBType.BOOLEAN);
				foreach (Artech.Genexus.Common.Parts.TransactionAttribute key in m_Transaction.Structure.Root.PrimaryKey)
				{
					m_Vars.AddBasedOnAttribute(key.Name + "ReadOnly", "", key.Name);
					m_Vars.AddBasedOnAttribute(key.Name + "Delete", "", key.Name);
				}

				foreach (XmlNode attNode in m_LayoutNode.SelectNodes("attributes/attribute"))
					m_Vars.AddBasedOnAttribute(Global.NodeName(attNode) + "Grid", "", Global.NodeName(attNode));
			}


			// Grid variables get "SGRAux" copies for forced load, a multi-row SDT or
			// business-component editing, and "Selected" copies, like the attributes, for the
			// two-pane dialog.
			if (m_ForceGridLoad || m_UseMultiRowSDT || m_TrnAsBC)
				Variables.DefineCustomVariables(m_LayoutNode, m_PanelName, null, "attributes/variable", "SGRAux", false, m_Vars);
			if(m_UseTwoPaneDialog)
			{
				foreach (XmlNode attNode in m_LayoutNode.SelectNodes("attributes/attribute"))
					m_Vars.AddBasedOnAttribute(Global.NodeName(attNode) + "Selected", "", Global.NodeName(attNode));
				Variables.DefineCustomVariables(m_LayoutNode, m_PanelName, null, "attributes/variable", "Selected", false, m_Vars);
			}
			if (m_ForceGridLoad && !m_InitializeSelectedVariable)
			{
				foreach (XmlNode attNode in m_LayoutNode.SelectNodes("attributes/attribute"))
					m_Vars.AddBasedOnAttribute(Global.NodeName(attNode) + "GridRow", "", Global.NodeName(attNode));
			}
			// Prompt-list variables are added last among the layout-based variables, after every
			// prompt list was registered in the constructor.
			m_PromptLists.DefineVariables(m_Vars);

            // RecordsCount depends only on the global ShowRecordsNotFoundMessage setting.
            if (GlobalWorkWithConfig.Config.Grid("ShowRecordsNotFoundMessage").ToLower() == "true")
                m_Vars.AddCommon("RecordsCount", "Records Counter", Artech.Genexus.Common.eDBType.NUMERIC, 12, 0);

			if (m_HasRowSelectedControl)
				m_Vars.AddCommon("RowSelected", "Row Selected", Artech.Genexus.Common.eDBType.BOOLEAN);
			if (m_HasMultirowActionsToFlowController)
				m_Vars.AddCommon("ArrayIndex", "Array Index", Artech.Genexus.Common.eDBType.NUMERIC, 10, 0);

		}

		public PXWorkWithInstance Instance
		{
			get { return m_Instance; }
		}

		/// <summary>
		/// Top buttons of the layout, with standard actions already moved to BottomActionButtons;
		/// null when there is no layout.
		/// </summary>
		public ActionButtons TopActionButtons
		{
			get { return m_TopActionButtons; }
		}

		public ActionButtons BottomActionButtons
		{
			get { return m_BottomActionButtons; }
		}

		public ActionButtons AllActionButtons
		{
			get { return m_AllActionButtons; }
		}

		/// <summary>
		/// Null on Web, where no action bar is built.
		/// </summary>
		public ActionButtons ActionBarActions
		{
			get { return m_ActionBarActions; }
		}

		public ImageActions AllImageActions
		{
			get { return m_AllImageActions; }
		}

		/// <summary>
		/// Null on SmartDevice, where image actions are not built.
		/// </summary>
		public ImageActions ImageActions
		{
			get { return m_ImageActions; }
		}


		public ActionButtons FixedActionButtons
		{
			get { return m_FixedActionButtons; }
		}

		public ImageActions FixedImageActions
		{
			get { return m_FixedImageActions; }
		}

		public XmlNode MainNode
		{
			get { return m_MainNode; }
		}

		public XmlNode LayoutNode
		{
			get { return m_LayoutNode; }
		}

		public XmlNode LevelNode
		{
			get { return m_LevelNode; }
		}

		public XmlNode TrnNode
		{
			get { return m_TrnNode; }
		}

		public string ObjectName
		{
			get { return m_ObjectName; }
		}

		public string PanelName
		{
			get { return m_PanelName; }
		}

		public bool HasActionButtons
		{
			get { return m_HasActionButtons; }
		}

		/// <summary>
		/// Always returns the constant "Grid1".
		/// </summary>
		public string GridName
		{
			get { return gridName; }
		}

		public string GridSelectedName
		{
			get { return gridSelectedName; }	
		}
		
		public Global.ObjType Type
		{
			get { return m_Type; }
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

		public string ShowProgramName
		{
			get { return m_ShowProgramName; }
		}
		
		public string PagingProgrammingStyle
		{
			get { return m_PagingProgrammingStyle; }
		}

		/// <summary>
		/// Filter nodes collected by CreateVars, attributes before variables.
		/// </summary>
		public ArrayList FilterVariables
		{
			get { return m_FilterVariables; }
		}

		public Commanders Commanders
		{
			get { return m_Commanders; }
		}

		/// <summary>
		/// Null only until CreateVars has run inside the constructor.
		/// </summary>
		public FormState FormState
		{
			get { return m_FormState; }
		}
		
		public bool HasMultiRowActions
		{
			get { return m_HasMultiRowActions; }
		}
		public bool HasMultiRowActionsWithSelectionRows
		{
			get { return m_HasMultiRowActionsWithSelectionRows; }
		}
		public bool HasMultiRowActionsWithSelectionRowsWithNonSelectedError
		{
			get { return m_HasMultiRowActionsWithSelectionRowsWithNonSelectedError; }
		}
		public bool HasMultiRowActionsWithSelectionRowsWithNonUnselectedError
		{
			get { return m_HasMultiRowActionsWithSelectionRowsWithNonUnselectedError; }
		}
		public bool HasMultiRowActionsWithClearSelectionRows
		{
			get { return m_HasMultiRowActionsWithClearSelectionRows; }
		}
		public bool UseMultiRowSDT
		{
			get { return m_UseMultiRowSDT; }
		}

		public ParameterList ParameterList
		{
			get { return m_ParameterList; }
		}

		public GridModes Modes
		{
			get { return m_Modes; }
		}

		public bool HasInsert
		{
			get { return m_HasInsert; }
		}
		public bool HasExport
		{
			get { return m_HasExport; }
		}
		public bool HasChart
		{
			get { return m_HasChart; }
		}

		public GridActions Actions
		{
			get { return m_Actions; }
		}

		public bool HasTextGridActions
		{
			get { return m_HasTextGridActions; }
		}
		public bool HasTextGridConditionActions
		{
			get { return m_HasTextGridConditionActions; }
		}

		public OrderOptions OrderOptions
		{
			get { return m_OrderOptions; }
		}

		public bool GridScroll
		{
			get { return m_GridScroll; }
		}

		public bool NeedsOrderChoice
		{
			get { return m_NeedsOrderChoice; }
		}

		public bool NeedPaging
		{
			get { return m_NeedPaging; }
		}

		public bool StopAfterLoadPagingRows
		{
			get { return m_StopAfterLoadPagingRows; }
		}

		/// <summary>
		/// Null on SmartDevice.
		/// </summary>
		public ArrayList PagingButtons
		{
			get { return m_PagingButtons; }
		}

		public CodesData CodesData
		{
			get { return m_CodesData; }
		}

		/// <summary>
		/// Variable set completed by CreateVars during construction.
		/// </summary>
		public ObjectVariables Vars
		{
			get { return m_Vars; }
		}
	
		public bool NeedRowSetting
		{
			get { return m_NeedRowSetting; }
		}
		/// <summary>
		/// Page size as text; "0" means no paging.
		/// </summary>
		public string PageSize
		{
			get { return m_PageSize; }
		}

		public SecurityContext SecurityContext
		{
			get { return m_SecurityContext; }
		}

		public bool UseTrnContext
		{
			get { return m_UseTrnContext; }
		}

		public bool NeedGridState
		{
			get { return m_NeedGridState; }
		}

		public bool DynamicPagingButtons
		{
			get { return m_DynamicPagingButtons; }
		}
		public bool HasCustomVariables
		{
			get { return m_HasCustomVariables; }
		}

		public bool BackLinkEnabled
		{
			get { return m_BackLinkEnabled; }
		}

		/// <summary>
		/// Includes the "&amp;"; variable definitions use the name without it.
		/// </summary>
		public string ParmPrefix
		{
			get { return parmPrefix; }
		}
		
		public string SessionKeyGridState
		{
			get { return sessionKeyGridState; }
		}

		public KBModel KBModel
		{
			get { return m_KBModel; }
		}

		public TransactionElement TransactionElement
		{
			get { return m_TransactionElement; }
		}

		public bool ShowPagingStatus
		{
			get { return m_ShowPagingStatus; }
		}
		public bool AllowPageRowsChange
		{
			get { return m_AllowPageRowsChange; }
		}
		public bool AllowPageJump
		{
			get { return m_AllowPageJump; }
		}
		public PagingButton PagingFirst
		{
			get { return m_PagingFirst; }
		}
		public PagingButton PagingPrevious
		{
			get { return m_PagingPrevious; }
		}
		public PagingButton PagingNext
		{
			get { return m_PagingNext; }
		}
		public PagingButton PagingLast
		{
			get { return m_PagingLast; }
		}
		public PagingButton PagingPageRows
		{
			get { return m_PagingPageRows; }
		}
		public PagingButton PagingPageJump
		{
			get { return m_PagingPageJump; }
		}

		public bool HasGridSelection
		{
			get { return m_HasGridSelection; }
		}
		public bool HasGridRowNumber
		{
			get { return m_HasGridRowNumber; }
		}

		public PromptLists PromptLists
		{
			get { return m_PromptLists; }
		}

		/// <summary>
		/// Null when the grid node has no insertVariables element.
		/// </summary>
		public XmlNode InsertVariablesWithCategory
		{
			get { return m_InsertVariablesWithCategory; }
		}

		public Transaction Transaction
		{
			get { return m_Transaction; }
		}
		public bool TrnAsBC
		{
			get { return m_TrnAsBC; }
		}

		public bool RefreshOnLostFocus
		{
			get { return m_RefreshOnLostFocus; }
		}

		public string UsePagingButtons
		{
			get { return m_UsePagingButtons; }
		}
		
		public string CustomRender
		{
			get { return m_CustomRender; }
		}

		public bool IsPopup
		{
			get { return m_IsPopup; }
		}
		 
		/// <summary>
		/// True only when the stored value is "true" in any case; it is read only for the
		/// gxui.GridExtension render.
		/// </summary>
		public bool CheckGridConfigurable
		{ 
			get { return m_CheckGridConfigurable.ToLower() == "true"; }
		}

		public bool GenerateSearch
		{
			get { return m_GenerateSearch; }
		}

		public Picture PictureVariables
		{
			get { return m_PictureVariables; }
		}

		public Confirms Confirms
		{
			get { return m_Confirms; }
		}

		public bool IsGXFlowTask
		{
			get { return m_IsGXFlowTask; }
		}
		public bool HasRowSelectedControl
		{
			get { return m_HasRowSelectedControl; }
		}
		public bool ForceGridLoad
		{
			get { return m_ForceGridLoad; }
		}

		public bool UseTwoPaneDialog
		{
			get { return m_UseTwoPaneDialog; }
		}

		public bool InitializeSelectedVariable
		{
			get { return m_InitializeSelectedVariable; }
		}
		public bool HasBaseTable
		{
			get { return m_HasBaseTable; }
		}

		public string Caption
		{
			get { return m_Caption; }
		}

		public CombosActions CombosActions
		{
			get { return m_CombosActions; }
		}

		public string ShowRowSelector
		{
			get	{ return m_ShowRowSelector; }
		}

		public bool IncludeTitles
		{
			get { return m_IncludeTitles; }
		}

		public bool InView
		{
			get { return m_InView; }
		}
		public ActionEvents AllActionEvents
		{
			get { return m_AllActionEvents; }
		}

		/// <summary>
		/// Read from the order options at each call rather than stored.
		/// </summary>
		public bool HasColumnsOrder
		{
			get { return m_OrderOptions.HasColumnsOrder; }
		}
		public bool AllowColumnsOrder
		{
			get { return m_AllowColumnsOrder; }
		}
		public bool HasOrder
		{
			get { return m_HasOrder; }
		}
		public bool BasedOnCollection
		{
			get { return m_BasedOnCollection; }
		}
	}
}
