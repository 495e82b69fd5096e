/*
 * Gathers, in one constructor pass, everything the Chart template needs for a grid: nodes,
 * template helper, parameter list, page size, order options, codes data and a variable set. The
 * caller passes a modes element whose parent must be a UGridElement, together with that element's
 * XML node, whose parent is the grid node. Variables are appended in a fixed sequence: standard,
 * config and chart variables, then parameters, then label and value variables, then filter
 * variables from the grid and from the Web layout, and finally the order, load and custom
 * variables. Each filter node is also kept in FilterVariables, and the properties expose all of it
 * read-only.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;


using SyriVia.Patterns.PXTools.Helper;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common;


namespace SyriVia.Patterns.PXWorkWith.Helpers
{
	#region DktChartParameters

	/// <summary>
	/// Summary description for DktChartParameters.
	/// </summary>
	public class DktChartParameters
	{
		#region Fields
		private KBModel                                          m_KBModel;
		private XmlNode                                          m_GridNode;
		private XmlNode                                          m_LayoutNode;
		/// <summary>
		/// Starts from the standard variable set; the constructor appends everything else to it.
		/// </summary>
		private ObjectVariables                                  m_Vars              = Variables.StandardVariables();
		/// <summary>
		/// Holds the original XmlNodes of the filter entries in this order: grid filter attributes,
		/// layout tab attributes, layout filter variables, layout tab variables.
		/// </summary>
		private ArrayList                                        m_FilterVariables   = new ArrayList();
		private ParameterList                                    m_ParameterList     = null;
		private string                                           m_CustomRender      = "";
		private bool                                             m_NeedsOrderChoice  = false;
		private OrderOptions                                     m_OrderOptions      = null;
		private string                                           m_ObjectName;
		private bool                                             m_HasCustomVariables= false;
		/// <summary>
		/// The grid's "modes" child, which supplies the chartLabels and chartValues settings.
		/// </summary>
		private XmlNode                                          m_Modes;
		private string                                           m_PageSize;
		private TemplateType                                     m_TemplateType;
		private TemplateHelper                                   m_TemplateHelper    = null;
		private CodesData                                        m_CodesData         = null;
		private bool                                             m_AllowColumnsOrder = false;
		/// <summary>
		/// True when there is a combo choice or column ordering; it decides whether OrderSelected
		/// is defined.
		/// </summary>
		private bool                                             m_HasOrder = false;
		#endregion

		//**************************************************************************
		
		public DktChartParameters(PXWorkWithInstance instance, ModesElement modesElement, XmlNode modesNode)
		{
            // The cast throws if the modes element's parent is not a UGridElement.
            UGridElement gridElement = (UGridElement)modesElement.Parent;
			m_GridNode   = modesNode.ParentNode;
			// Null when the grid has no Web layout; the page size read below then receives null,
			// and the layout filter loops are skipped.
			m_LayoutNode = m_GridNode.SelectSingleNode("layouts/layout[@platform='Web']");
			m_KBModel    = instance.Model;
			
			// Applied to the grid node before the parameter list and the other readers below use
			// it.
			XmlFix.TypeReference(m_GridNode);

			m_TemplateType   = TemplateType.Chart;
			m_TemplateHelper = new TemplateHelper(m_TemplateType, instance.TemplatesGroup, null, "", instance.Model);
			m_ParameterList  = DktGlobalParameters.ParameterList(DktGlobalParameters.ObjType(gridElement), m_GridNode);
			m_ObjectName     = DktGlobalParameters.ObjectName(gridElement);
			m_PageSize       = DktGlobalParameters.PageSize(m_LayoutNode, Global.Platform.Web);
			// Passed to every custom-variable definition below.
			string panelName = Global.PanelName("", m_ObjectName, DktGlobalParameters.ObjType(gridElement));
		
			if (m_LayoutNode != null)
			{
				// Without a Web layout the render stays "", and column ordering stays false.
				m_CustomRender       = ControlInfo.CustomRender(m_LayoutNode);
			}
			
			if (m_LayoutNode != null)
			{
				// Column ordering needs a render that supports it and at least one layout
				// attribute. For example, a supporting render with zero attribute nodes still
				// gives false.
				m_AllowColumnsOrder  = Global.CheckColumnsOrderSupport(m_CustomRender) && m_LayoutNode.SelectNodes("attributes/attribute").Count > 0;
			}

			//	order options
			m_OrderOptions       = new OrderOptions(m_GridNode, m_AllowColumnsOrder, instance.Model, Global.Platform.Web);
			// One combo option gives false, and two or more give true.
			m_NeedsOrderChoice   = m_OrderOptions.ComboOptions.Count > 1;
			m_HasOrder = m_NeedsOrderChoice || m_OrderOptions.HasColumnsOrder;

			m_CodesData          = new CodesData(m_GridNode);
			
			//	standard
      		m_Vars.AddBasedOnDomain("PageRows", "", "VarLen");
			m_Vars.AddBasedOnDomain("ChartName", "", "MaxStr");
			m_Vars.AddBasedOnDomain("ChartPathName", "", "MaxStr");
			m_Vars.AddBasedOnDomain("ChartTitle", "", "MaxStr");
			m_Vars.AddBasedOnDomain("ChartType", "", "MaxStr");
			m_Vars.AddCommon("Index", "", eDBType.NUMERIC, 5, 0);
	        m_Vars.AddCommon("FirstColumn", "First Column", eDBType.NUMERIC, 8, 0);
	        m_Vars.AddCommon("Random", "Random", eDBType.NUMERIC, 8, 0);
			//	config
			m_Vars.AddSDT("Config", "Config", "Config");
			m_Vars.AddBasedOnDomain("PrivatePath", "Private Path", "MaxStr");
			m_Vars.AddBasedOnDomain("PublicPath", "Public Path", "MaxStr");
			m_Vars.AddBasedOnDomain("InternalPath", "Internal Path", "MaxStr");
	        //	chart
       		m_Vars.AddBasedOnDomain("ChartWidth", "", "VarLen");
       		m_Vars.AddBasedOnDomain("ChartHeight", "", "VarLen");
	        m_Vars.AddBasedOnDomain("ChartTop", "", "VarLen");
	        m_Vars.AddCommon("CurrentPage", "Current Page", eDBType.NUMERIC, 4, 0);
	        m_Vars.AddBasedOnDomain("GridRowNumber", "", "VarLen");
	        m_Vars.AddBasedOnDomain("GridLoad", "", "Boolean");
	        Variables.DefineArrayVariable("ChartLabels", "", eDBType.CHARACTER, 100, 0, 999, 0, m_Vars);
	        Variables.DefineArrayVariable("ChartValues", "", eDBType.CHARACTER, 20, 0, 999, 0, m_Vars);
			//	parameters
			m_ParameterList.DefineVariables(m_Vars);
			
			// Null if the grid has no "modes" child; this null is what gets passed to
			// Global.AttributeValue below.
			m_Modes = m_GridNode.SelectSingleNode("modes");
			// A value starting with "&" is treated as a variable reference and no ChartLabel is
			// added; otherwise ChartLabel is based on the named attribute, e.g. "CustomerName".
			if (!Global.AttributeValue(m_Modes, "chartLabels").StartsWith("&"))
			{
			  	m_Vars.AddBasedOnAttribute("ChartLabel", "", Global.AttributeValue(m_Modes, "chartLabels"));
			}
			// The same rule applies to chartValues and the ChartValue variable.
			if (!Global.AttributeValue(m_Modes, "chartValues").StartsWith("&"))
			{
			  	m_Vars.AddBasedOnAttribute("ChartValue", "", Global.AttributeValue(m_Modes, "chartValues"));
			}
			
			//	filter
			foreach (XmlNode attNode in m_GridNode.SelectNodes("filter/attributes//attribute"))
			{
				// Defines a variable named after the filter attribute, on the domain exactly as
				// read.
				Global.BasedOnVariableDefinition(Global.NodeName(attNode), Global.AttributeValue(attNode, "domain"), m_Vars);
				// For the "In" variable the domain is prefixed with "_". For example, domain
				// "Amount" gives the attribute variable "Amount" but gives InX "_Amount".
				string domain = Global.AttributeValue(attNode, "domain") != string.Empty ? "_" + Global.AttributeValue(attNode, "domain") : "";
				if (domain != string.Empty)
				{
					Global.BasedOnVariableDefinition("In" + Global.NodeName(attNode), domain, m_Vars);
				}
				else
				{
					// Without a domain, the "In" variable is based on the attribute itself, e.g.
					// "Price" gives "InPrice" based on "Price".
					m_Vars.AddBasedOn("In" + Global.NodeName(attNode), "", Global.NodeName(attNode));
				}
				m_FilterVariables.Add(attNode);
			}
			// All four layout loops read m_LayoutNode, so they are skipped together when there is
			// no Web layout.
			if (m_LayoutNode != null)
			{
			foreach (XmlNode attNode in m_LayoutNode.SelectNodes("filter/tabs/tab//attribute"))
			{
				Global.BasedOnVariableDefinition(Global.NodeName(attNode), Global.AttributeValue(attNode, "domain"), m_Vars);
				string domain = Global.AttributeValue(attNode, "domain") != string.Empty ? "_" + Global.AttributeValue(attNode, "domain") : "";
				if (domain != string.Empty)
				{
					Global.BasedOnVariableDefinition("In" + Global.NodeName(attNode), domain, m_Vars);
				}
				else
				{
					m_Vars.AddBasedOn("In" + Global.NodeName(attNode), "", Global.NodeName(attNode));
				}
				m_FilterVariables.Add(attNode);
			}
			
			// A leading "&" is stripped before the "In" prefix is added, so "&Status" and "Status"
			// both define "InStatus".
			foreach (XmlNode varNode in m_LayoutNode.SelectNodes("filter/attributes//variable"))
			{
				string name = "";
				if (Global.NodeName(varNode).StartsWith("&"))
				{
					name = Global.NodeName(varNode).Substring(1);
				}
				else
				{
					name = Global.NodeName(varNode);
				}
				// The clone is renamed so the layout XML keeps its own name. The node must carry a
				// "name" attribute, or this assignment throws.
				XmlNode clonedNode = varNode.Clone();
				clonedNode.Attributes["name"].Value = "In" + name;
				Variables.DefineCustomVariable(clonedNode, panelName, m_Vars);
				// The original node, not the renamed clone, is recorded.
				m_FilterVariables.Add(varNode);
			}
			foreach (XmlNode varNode in m_LayoutNode.SelectNodes("filter/tabs/tab//variable"))
			{
				string name = "";
				if (Global.NodeName(varNode).StartsWith("&"))
				{
					name = Global.NodeName(varNode).Substring(1);
				}
				else
				{
					name = Global.NodeName(varNode);
				}
				XmlNode clonedNode = varNode.Clone();
				clonedNode.Attributes["name"].Value = "In" + name;
				Variables.DefineCustomVariable(clonedNode, panelName, m_Vars);
				m_FilterVariables.Add(varNode);
			}
			}

            // OrderSelected exists only when some ordering is available.
            if (m_HasOrder)
            {
                m_Vars.AddCommon("OrderSelected", "Order Selected", eDBType.NUMERIC, 4, 0);
            }
			//	standard
			m_Vars.AddBasedOnDomain("Load", "", "Boolean");
			
			// Custom variables from the grid node are defined last, and the returned flag becomes
			// HasCustomVariables.
			m_HasCustomVariables = Variables.DefineCustomVariables(m_GridNode, panelName, m_Vars);
		}

		#region Properties
		public KBModel KBModel
		{
			get { return m_KBModel; }
		}
		public XmlNode GridNode
		{
			get { return m_GridNode; }
		}
		public XmlNode LayoutNode
		{
			get { return m_LayoutNode; }
		}
		public XmlNode Modes
		{
			get { return m_Modes; }
		}
		public ObjectVariables Vars
		{
			get { return m_Vars; }
		}
		public ArrayList FilterVariables
		{
			get { return m_FilterVariables; }
		}
		public ParameterList ParameterList
		{
			get { return m_ParameterList; }
		}
		public OrderOptions OrderOptions
		{
			get { return m_OrderOptions; }
		}
		public bool NeedsOrderChoice
		{
			get { return m_NeedsOrderChoice; }
		}
		public bool HasCustomVariables
		{
			get { return m_HasCustomVariables; }
		}
		public string ObjectName
		{
			get { return m_ObjectName; }
		}
		public string PageSize
		{
			get { return m_PageSize; }
		}
		public TemplateType TemplateType
		{
			get { return m_TemplateType; }
		}
		public TemplateHelper TemplateHelper
		{
			get { return m_TemplateHelper; }
		}
		public CodesData CodesData
		{
			get { return m_CodesData; }
		}
		public bool HasColumnsOrder
		{
			// Reads through to the order options on each call, whereas HasOrder is fixed at
			// construction.
			get { return m_OrderOptions.HasColumnsOrder; }
		}
		public bool HasOrder
		{
			get { return m_HasOrder; }
		}
		#endregion
	}
	#endregion
}
