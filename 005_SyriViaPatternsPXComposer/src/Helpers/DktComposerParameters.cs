/*
 * Gathers, once per level node, what the composer needs to generate a panel. The node is first
 * normalised by XmlFix; then the type, name, description, parameters, security, actions, combos,
 * events, confirms and codes are read from it. CreateContainers walks the form, records the form
 * and each nested freeStyle in four parallel lists, and stamps controls with an internalName
 * attribute. CreateVars then registers the variables, some of which depend on those containers.
 * The constructor's order matters: XmlFix runs before anything reads the node, and the containers
 * must exist before CreateVars counts them.
 */
using System;
using System.Xml;
using System.Collections;
using Artech.Genexus.Common.Objects;
using Artech.Architecture.Common;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Services;
using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Patterns.PXComposer.Helpers
{
	public class DktComposerParameters
	{
		private KBModel m_KBModel;

		/// <summary>
		/// Stays WebPanel when the type attribute is not one of the three recognised values.
		/// </summary>
		private Global.ObjType m_Type = Global.ObjType.WebPanel;
		private XmlNode m_MainNode;
		private XmlNode m_Form;
		private string m_PanelName;
		private string m_ShowProgramName;
		private ParameterList m_ParameterList;
		private SecurityContext m_SecurityContext;
		private ActionButtons m_ActionButtons;
		private bool m_HasButtonConditions;
		private ObjectVariables m_Vars;
		private ArrayList m_AFormVariables = new ArrayList();
		private bool m_HasCustomVariables;
		/// <summary>
		/// m_GlobalContainers, m_GlobalComponents, m_GlobalEmbeddeds and m_GlobalFreeStyles are
		/// parallel: entry i of each belongs to the same container. Entry 0 is the form, stored as
		/// null in m_GlobalContainers.
		/// </summary>
		private ArrayList m_GlobalComponents = new ArrayList();
		private ArrayList m_GlobalEmbeddeds = new ArrayList();
		private ArrayList m_GlobalFreeStyles = new ArrayList();
		private ArrayList m_GlobalContainers = new ArrayList();
		private string m_PanelDescription;
		private TemplateType m_TemplateType;
		private TemplateHelper m_TemplateHelper;
		private Confirms m_Confirms;
		private WebPanel m_TemplateObject;
		private CombosActions m_CombosActions;
		private ActionEvents m_AllActionEvents;
		private CodesData m_CodesData;

		public DktComposerParameters(PXComposerInstance instance, LevelElement levelElement, XmlNode xmlLevelNode)
		{
			m_MainNode = xmlLevelNode;

			m_Form = m_MainNode.SelectSingleNode("form");

			// Rewrites the XML in place before any attribute is read below, so every reader sees
			// the normalised references and commands.
			XmlFix.TypeReference(m_MainNode);
			XmlFix.ReplaceStandardCommands(m_MainNode, Global.Platform.Web);

			m_KBModel = instance.Model;
			m_ActionButtons = new ActionButtons();

			m_TemplateType = TemplateType.Composer;
			// Null when no templateObject attribute is set; otherwise the named web panel is
			// loaded from the model.
			m_TemplateObject = Global.AttributeValue(m_MainNode, "templateObject") != string.Empty ? WebPanel.Get(instance.Model, Global.KBQualifiedName(Global.AttributeValue(m_MainNode, "templateObject"))) : null;
			m_TemplateHelper = new TemplateHelper(m_TemplateType, instance.TemplatesGroup, m_TemplateObject, "", instance.Model);

			switch(Global.AttributeValue(m_MainNode, "type"))
			{
				case "Web Panel":
					m_Type = Global.ObjType.WebPanel;
					break;
				case "Component":
					m_Type = Global.ObjType.Component;
					break;
				case "Popup":
					m_Type = Global.ObjType.Popup;
					break;
			}
			m_PanelName = Global.PanelName("", Global.AttributeValue(m_MainNode, "name"), m_Type);
			m_ShowProgramName = Global.AttributeValue(m_MainNode, "showProgramName");
			// A value of <default>, in any letter case, is replaced by the config's
			// showProgramName in lower case.
			if (m_ShowProgramName.ToLower() == "<default>")
				m_ShowProgramName = GlobalComposerConfig.Config.Form("showProgramName").ToLower();
			m_PanelDescription = Global.PanelDescription(Global.NodeDescription(m_MainNode), m_PanelName);
			m_ParameterList = new ParameterList(m_MainNode);
			m_SecurityContext = new SecurityContext(m_MainNode, m_Type, instance.ParentFolder, SecurityContext.SecurityType.WebPanel);

			// Runs after the parameter list is built, because it uses that list to rewrite the
			// node, and before the actions are read.
			XmlFix.AttributeParameters(m_MainNode, m_ParameterList);
			m_ActionButtons = ActionButton.AllActions(m_MainNode, m_KBModel);
			m_CombosActions = new CombosActions(m_MainNode.SelectSingleNode("actions"), m_KBModel);
			m_AllActionEvents = ActionEvent.AllActions(m_MainNode, m_KBModel);

			// A popup gets a standard Cancel button appended when GenerateCloseActionOnPopup is
			// true and it has no cancel action yet. ActionButton emits that button as the Close
			// event.
			if (Type == Global.ObjType.Popup && GlobalComposerConfig.Config.Form("GenerateCloseActionOnPopup").ToLower() == "true" && !m_ActionButtons.HasCancelAction())
				m_ActionButtons.Add(new ActionButton("Cancel", m_KBModel));

			// Computed after the optional Cancel button is appended, so it covers the final button
			// list.
			m_HasButtonConditions = m_ActionButtons.HasActionConditions();

			m_CodesData = new CodesData(m_MainNode);


			m_Vars = Variables.StandardVariables(levelElement.IsGXFlowTask);
			m_Confirms = new Confirms(m_MainNode, m_KBModel);
			// Must precede CreateVars, which reads m_GlobalContainers to decide on grid and paging
			// variables.
			CreateContainers();
			CreateVars();
		}

		private void CreateContainers()
		{
			CreateContainers(m_Form);
		}

		private void CreateContainers(XmlNode mainNode)
		{
			ArrayList components = new ArrayList();
			ArrayList embeddeds = new ArrayList();
			ArrayList freeStyles = new ArrayList();

			// Appending here, before the children are scanned, gives depth-first pre-order: the
			// form at index 0, then each freeStyle before the freeStyles inside it.
			m_GlobalContainers.Add(mainNode == m_Form ? null : mainNode);
			m_GlobalComponents.Add(components);
			m_GlobalEmbeddeds.Add(embeddeds);
			m_GlobalFreeStyles.Add(freeStyles);

			XmlNode node;
			foreach (XmlNode component in mainNode.SelectNodes("*//component"))
			{
				node = Global.ParentNode(component, "freeStyle");
				if (node == null || node == mainNode)
				{
					ControlInternalName(component);
					components.Add(component);
				}
			}
			foreach (XmlNode component in mainNode.SelectNodes("component"))
			{
				node = Global.ParentNode(component, "freeStyle");
				if (node == null || node == mainNode)
				{
					ControlInternalName(component);
					components.Add(component);
				}
			}
			foreach (XmlNode embedded in mainNode.SelectNodes("*//embedded"))
			{
				node = Global.ParentNode(embedded, "freeStyle");
				if (node == null || node == mainNode)
				{
					ControlInternalName(embedded);
					embeddeds.Add(embedded);
				}
			}
			foreach (XmlNode embedded in mainNode.SelectNodes("embedded"))
			{
				node = Global.ParentNode(embedded, "freeStyle");
				if (node == null || node == mainNode)
				{
					ControlInternalName(embedded);
					embeddeds.Add(embedded);
				}
			}
			foreach (XmlNode freeStyle in mainNode.SelectNodes("*//freeStyle"))
			{
				// Walks up to the nearest freeStyle or to this container. Only freeStyles owned
				// directly by this container are recorded and recursed into, so each freeStyle is
				// visited once.
				node = freeStyle.ParentNode;
				while (node != mainNode && node.Name != "freeStyle")
					node = node.ParentNode;
				if (node == mainNode)
				{
					freeStyles.Add(freeStyle);
					CreateContainers(freeStyle);
				}
			}
			// Direct children need no walk, because their parent is the container itself.
			foreach (XmlNode freeStyle in mainNode.SelectNodes("freeStyle"))
			{
				freeStyles.Add(freeStyle);
				CreateContainers(freeStyle);
			}
		}

		/// <summary>
		/// Precondition: the control lies under m_Form, since the ancestor walk below stops only
		/// there.
		/// </summary>
		private void ControlInternalName(XmlNode control)
		{
			string internalName = "";
			int position;
			XmlAttribute xmlAtt;
			int columnCount = 0;
			int fsgCount = 0;

			XmlNode aNode = control.ParentNode;
			// Each ancestor's token is prepended, so outer ancestors come first. Example: the
			// second component in the first column of the third freeStyle gives Col1, then
			// FSG3Col1, and finally ComponentFSG3Col12.
			while (aNode != m_Form)
			{
				switch (aNode.Name)
				{
					case "column":
						position = Global.XmlNodeListPosition(aNode, aNode.ParentNode.ParentNode.SelectNodes("columns/column")) + 1;
						internalName = "Col" + position.ToString() + internalName;
						break;
					case "freeStyle":
						position = Global.XmlNodeListPosition(aNode, aNode.ParentNode.SelectNodes(aNode.Name)) + 1;
						internalName = "FSG" + position.ToString() + internalName;
						break;

				}
				aNode = aNode.ParentNode;
			}
			position = Global.XmlNodeListPosition(control, control.ParentNode.SelectNodes(control.Name)) + 1;
			internalName = control.Name.Substring(0,1).ToUpper() + control.Name.Substring(1) + internalName + position.ToString();
			xmlAtt = control.OwnerDocument.CreateAttribute("internalName");
			control.Attributes.Append(xmlAtt);
			// A named control keeps its name as internalName; the generated name is used only for
			// unnamed controls.
			if (Global.NodeName(control) != string.Empty)
				xmlAtt.Value = Global.NodeName(control);
			else
				xmlAtt.Value = internalName;
		}

		private void CreateVars()
		{
			// Fixed variables that the emitted code relies on, e.g. &lReturn, which ButtonEvent
			// sets for Return calls.
			m_Vars.AddBasedOnDomain("lReturn", "Return", "Boolean");
			m_Vars.AddBasedOnDomain("cLink", "Link", "Links");
			m_Vars.AddCommon("cScriptPath", "ScriptPath", Artech.Genexus.Common.eDBType.VARCHAR);
			
			// vars del programa
			m_HasCustomVariables = Variables.DefineCustomVariables(m_MainNode, m_PanelName, m_Vars);

			// vars de seguridad
			m_SecurityContext.AddVars(m_Vars);

			// vars html
			m_Vars.AddSDT("sHTML", "HTML Partition", "HTMLPartition");

			// vars para el Script
			m_Vars.AddBasedOnDomain("Scripts", "Scripts", "Scripts");

			m_ParameterList.DefineVariables(m_Vars);			
			m_Confirms.AddVars(m_Vars);
			m_CombosActions.AddVars(m_Vars);

			// More than one entry means at least one freeStyle besides the form, and only then are
			// the grid row and load variables added.
			if (m_GlobalContainers.Count > 1)
			{
				m_Vars.AddBasedOnDomain("GridRowNumber", "", "VarLen");
				m_Vars.AddBasedOnDomain("GridLoad", "", "Boolean");

				// Starts at 1 to skip the form's null entry. A freeStyle whose page attribute is
				// anything but <unlimited>, a missing attribute included, gets paging variables
				// prefixed with its name, e.g. OrdersCurrentPage for a freeStyle named Orders.
				for (int i=1; i < m_GlobalContainers.Count; i++)
				{
					XmlNode node = (XmlNode) m_GlobalContainers[i];
					string containerName = Global.NodeName(node);
					bool isPageInhibited = Global.AttributeValue(node, "page") != "<unlimited>";
					if (isPageInhibited)
					{
						m_Vars.AddCommon(containerName + "CurrentPage", "Current Page", Artech.Genexus.Common.eDBType.SMALLINT, 4, 0);
						m_Vars.AddBasedOnDomain(containerName + "GridPages", "", "VarLen");
						m_Vars.AddBasedOnDomain(containerName + "PageRows", "", "VarLen");
					}
				}
			}
		}

		public XmlNode MainNode { get { return m_MainNode; } }
		public XmlNode FormNode { get { return m_Form; } }
		public KBModel KBModel {get { return m_KBModel;}}
		public Global.ObjType Type {get { return m_Type;}}
		public string PanelName {get { return m_PanelName;}}
		public string ShowProgramName {get { return m_ShowProgramName;}}
		public ParameterList ParameterList {get { return m_ParameterList;}}
		public SecurityContext SecurityContext {get { return m_SecurityContext;}}
		public ActionButtons ActionButtons {get { return m_ActionButtons;}}
		public bool HasButtonConditions {get { return m_HasButtonConditions;}}
		public ObjectVariables Vars {get { return m_Vars;}}
		public ArrayList AFormVariables {get { return m_AFormVariables;}}
		public bool HasCustomVariables {get{ return m_HasCustomVariables;}}
		public ArrayList GlobalComponents { get { return m_GlobalComponents; } }
		public ArrayList GlobalEmbeddeds { get { return m_GlobalEmbeddeds; } }
		public ArrayList GlobalFreeStyles { get { return m_GlobalFreeStyles; } }
		public ArrayList GlobalContainers { get { return m_GlobalContainers; } }
		public string PanelDescription { get { return m_PanelDescription; } }
		public TemplateType TemplateType {get { return m_TemplateType; } }
		public TemplateHelper TemplateHelper {get { return m_TemplateHelper; } }
		public Confirms Confirms {get { return m_Confirms; } }
		public CombosActions CombosActions {get { return m_CombosActions; } }
		public ActionEvents AllActionEvents {get { return m_AllActionEvents; } }
		public CodesData CodesData {get { return m_CodesData; } }
	}
}
