/*
 * Builds, in one constructor pass, the inputs the Excel-export template needs for a grid: nodes,
 * template helper, parameter list, order options, codes data and a variable set. The modes
 * element's parent must be a UGridElement, and the grid node is taken as the modes node's parent.
 * Variables are added for the document, file name, error message and cell positions, then config,
 * parameters and filter variables from the grid and the Web layout. The order, load and custom
 * variables come last. Filter nodes are collected in FilterVariables, and the properties only
 * expose the results.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;

using SyriVia.Patterns.PXTools.Helper;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common;

namespace  SyriVia.Patterns.PXWorkWith.Helpers
{
	#region DktExportExcelParameters

	/// <summary>
	/// Summary description for DktExportExcelParameters.
	/// </summary>
	public class DktExportExcelParameters
	{
		#region Fields
		private KBModel                                          m_KBModel;
		private XmlNode                                          m_GridNode;
		private XmlNode                                          m_LayoutNode;
		private ObjectVariables                                  m_Vars              = Variables.StandardVariables();
		/// <summary>
		/// Original filter XmlNodes, in loop order: grid attributes, layout tab attributes, layout
		/// filter variables, layout tab variables.
		/// </summary>
		private ArrayList                                        m_FilterVariables   = new ArrayList();
		private ParameterList                                    m_ParameterList     = null;
		private string                                           m_CustomRender      = "";
		private bool                                             m_NeedsOrderChoice  = false;
		private OrderOptions                                     m_OrderOptions      = null;
		private string                                           m_ObjectName;
		private bool                                             m_HasCustomVariables= false;
		private TemplateType                                     m_TemplateType;
		private TemplateHelper                                   m_TemplateHelper    = null;
		private CodesData                                        m_CodesData         = null;
		private bool                                             m_AllowColumnsOrder = false;
		/// <summary>
		/// True when there is a combo choice or column ordering; OrderSelected is defined only
		/// then.
		/// </summary>
		private bool                                             m_HasOrder = false;
		#endregion

		//**************************************************************************

		public DktExportExcelParameters(PXWorkWithInstance instance, ModesElement modesElement, XmlNode modesNode)
		{
            // Throws if the modes element's parent is not a UGridElement.
            UGridElement gridElement = (UGridElement)modesElement.Parent;
			m_GridNode   = modesNode.ParentNode;
			// Only the Web layout is read; when the grid has none this is null, and the layout
			// filter loops below are skipped.
			m_LayoutNode = m_GridNode.SelectSingleNode("layouts/layout[@platform='Web']");
			m_KBModel    = instance.Model;
			
			// Applied to the grid node before anything else reads it.
			XmlFix.TypeReference(m_GridNode);

			// The enum member name is used as declared.
			m_TemplateType   = TemplateType.EportExcel;
			m_TemplateHelper = new TemplateHelper(m_TemplateType, instance.TemplatesGroup, null, "", instance.Model);
			m_ParameterList  = DktGlobalParameters.ParameterList(DktGlobalParameters.ObjType(gridElement), m_GridNode);
			m_ObjectName     = DktGlobalParameters.ObjectName(gridElement);
			// Shared by every custom-variable definition in this constructor.
			string            panelName              = Global.PanelName("", m_ObjectName, DktGlobalParameters.ObjType(gridElement));
		
			if (m_LayoutNode != null)
			{
				m_CustomRender       = ControlInfo.CustomRender(m_LayoutNode);
			}
			
			if (m_LayoutNode != null)
			{
				// Stays false without a layout. With a layout it needs a supporting render and at
				// least one attribute node, so a supporting render with no attributes still gives
				// false.
				m_AllowColumnsOrder  = Global.CheckColumnsOrderSupport(m_CustomRender) && m_LayoutNode.SelectNodes("attributes/attribute").Count > 0;
			}

			//	order options
			m_OrderOptions       = new OrderOptions(m_GridNode, m_AllowColumnsOrder, instance.Model, Global.Platform.Web);
			// True only with two or more combo options.
			m_NeedsOrderChoice   = m_OrderOptions.ComboOptions.Count > 1;
			
			m_HasOrder = m_NeedsOrderChoice || m_OrderOptions.HasColumnsOrder;

			m_CodesData          = new CodesData(m_GridNode);
			
			//	standard
			m_Vars.AddExtendedType("ExcelDocument", "Excel Document", ExtendedType.Blob);
			// The file name and error message share a VARCHAR length of 512.
			m_Vars.AddCommon("Filename", "File name", eDBType.VARCHAR, 512, 0);
			m_Vars.AddCommon("ErrorMessage", "Error Message", eDBType.VARCHAR, 512, 0);
			//	for cell references
			m_Vars.AddCommon("CellRow", "Cell Row", eDBType.NUMERIC, 8, 0);
            m_Vars.AddCommon("FirstColumn", "First Column", eDBType.NUMERIC, 8, 0);
            m_Vars.AddCommon("Random", "Random", eDBType.NUMERIC, 8, 0);
			//	config
			m_Vars.AddSDT("Config", "Config", "Config");
			m_Vars.AddBasedOnDomain("PrivatePath", "Private Path", "MaxStr");
			m_Vars.AddBasedOnDomain("PublicPath", "Public Path", "MaxStr");
			m_Vars.AddBasedOnDomain("InternalPath", "Internal Path", "MaxStr");
			//	parameters
			m_ParameterList.DefineVariables(m_Vars);
			
			//	filter
			foreach (XmlNode attNode in GridNode.SelectNodes("filter/attributes//attribute"))
			{
				// The domain is read once and passed unchanged for both variables. For example,
				// domain "Amount" defines X and InX on "Amount".
				string domain = Global.AttributeValue(attNode, "domain");
				Global.BasedOnVariableDefinition(Global.NodeName(attNode), domain, m_Vars);
				if (domain != string.Empty)
				{
					Global.BasedOnVariableDefinition("In" + Global.NodeName(attNode), domain, m_Vars);
				}
				else
				{
					// With an empty domain, "In" + name is based on the attribute itself.
					m_Vars.AddBasedOn("In" + Global.NodeName(attNode), "", Global.NodeName(attNode));
				}
				m_FilterVariables.Add(attNode);
			}
			// Every layout filter loop depends on the Web layout, so none of them runs when it is
			// null.
			if (m_LayoutNode != null)
			{
			foreach (XmlNode attNode in m_LayoutNode.SelectNodes("filter/tabs/tab//attribute"))
			{
				string domain = Global.AttributeValue(attNode, "domain");
				Global.BasedOnVariableDefinition(Global.NodeName(attNode), domain, m_Vars);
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
			
			// A leading "&" is removed first, so "&Code" becomes "InCode".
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
				// Renaming a clone leaves the layout XML untouched. A node without a "name"
				// attribute makes the next line throw.
				XmlNode clonedNode = varNode.Clone();
				clonedNode.Attributes["name"].Value = "In" + name;
				Variables.DefineCustomVariable(clonedNode, panelName, m_Vars);
				m_FilterVariables.Add(varNode);
			}
			// Tab variables follow the same clone-and-rename rule.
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

            // OrderSelected is defined only when ordering is possible.
            if (m_HasOrder)
            {
                m_Vars.AddCommon("OrderSelected", "Order Selected", eDBType.NUMERIC, 4, 0);
            }
			//	standard
			m_Vars.AddBasedOnDomain("Load", "", "Boolean");
			
			// Custom variables are defined last, and the returned flag is kept for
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
			// Read live from the order options, unlike the cached HasOrder.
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
