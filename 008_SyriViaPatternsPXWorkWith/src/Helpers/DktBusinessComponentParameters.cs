/*
 * Prepares, in a single constructor pass, what a Business Component template needs from one grid's
 * XML node: the Web layout node, a template helper, a parameter list and the linked transaction.
 * Where the transaction node is looked up depends on the element kind. A SectionElement reads its
 * own "transaction" child, and any other grid reads it two levels up. When the transaction counts
 * as a business component and the grid enables a writing mode, the layout XML is adjusted in place
 * before parameter attributes are fixed. The model's settings are also loaded into the global
 * configuration, and the properties then expose the prepared values read-only.
 */
using System;
using System.IO.Compression;
using System.Xml;

using Artech.Architecture.Common;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.UI.Framework.Services;
using Artech.Packages.Patterns;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;
using Artech.Common.Framework;

using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Patterns.PXWorkWith.Helpers
{
	#region DktBusinessComponentParameters

	/// <summary>
	/// Summary description for DktBusinessComponentParameters.
	/// </summary>
	public class DktBusinessComponentParameters
	{
		#region Fields
		/// <summary>
		/// The grid XML node given to the constructor; the XmlFix and GlobalWW calls below change
		/// it in place.
		/// </summary>
		private XmlNode                                          m_MainNode;
		private XmlNode                                          m_LayoutNode;
		/// <summary>
		/// Stays null when no "transaction" child is found, and m_Transaction then stays null as
		/// well.
		/// </summary>
		private XmlNode                                          m_TrnNode;
		
		private ParameterList                                    m_ParameterList     = null;

		private TransactionElement                               m_TransactionElement = null;
		private Transaction                                      m_Transaction = null;
		

		private TemplateType                                     m_TemplateType;
		private TemplateHelper                                   m_TemplateHelper    = null;

		private bool                                             m_TrnAsBC           = false;

		private PXWorkWithSettings                               m_Settings;
		#endregion

		//**************************************************************************
		
		public DktBusinessComponentParameters(PXWorkWithInstance instance, UGridElement gridElement, XmlNode xmlGridNode)
		{
			m_Settings   = PXWorkWithSettings.Get(instance.Model);

			m_MainNode   = xmlGridNode;
			// Only the Web layout is used; this is null when the grid has none.
			m_LayoutNode = m_MainNode.SelectSingleNode("layouts/layout[@platform='Web']");
			
			// Applied to the main node before the parameter list is read from it.
			XmlFix.TypeReference(m_MainNode);

			m_TemplateType   = TemplateType.BusinessComponent;
			m_TemplateHelper = new TemplateHelper(m_TemplateType, instance.TemplatesGroup, null, "", instance.Model);
			m_ParameterList  = DktGlobalParameters.ParameterList(DktGlobalParameters.ObjType(gridElement), m_MainNode);
			
			//	transaction
			if (gridElement is SectionElement)
			{
				// A section holds its transaction both on its own XML node and on its element.
				m_TrnNode = m_MainNode.SelectSingleNode("transaction");
				m_TransactionElement = ((SectionElement)gridElement).Transaction;
			}
			else	//	==> UGridElement
			{
				// For a plain grid, the transaction node sits on the grid node's grandparent, so
				// that node must have a parent and a grandparent or this line throws.
				m_TrnNode = m_MainNode.ParentNode.ParentNode.SelectSingleNode("transaction");
				m_TransactionElement = instance.Transaction;
			}
			if (m_TrnNode != null)
			{
				// The node's name is qualified with Global.KBQualifiedName before the lookup in
				// the model.
				m_Transaction = Transaction.Get(instance.Model, Global.KBQualifiedName(Global.NodeName(m_TrnNode)));
			}
			// All three conditions must hold: a transaction element exists; BusinessComponent is
			// "true", or "<default>" with the instance flag set (compared case-insensitively
			// through ToLower); and at least one of Insert, Update or Delete is enabled. Example:
			// "<Default>" with TransactionsAsBusinessComponent false gives false, and so does
			// "True" on a grid with none of the three modes enabled.
			m_TrnAsBC            = (m_TransactionElement != null && (m_TransactionElement.BusinessComponent.ToLower() == "true" || (m_TransactionElement.BusinessComponent.ToLower() == "<default>" && instance.TransactionsAsBusinessComponent)) && (GridModes.IsModeEnabled("Insert", gridElement.Modes) || GridModes.IsModeEnabled("Update", gridElement.Modes) || GridModes.IsModeEnabled("Delete", gridElement.Modes)));
	
			
			
			// The three layout adjustments run only in the business-component case, and the first
			// one receives m_Transaction, which can be null here.
			if (m_TrnAsBC)
			{
	        	GlobalWW.FixReadOnlyGridAttributes(m_LayoutNode, m_Transaction);
				GlobalWW.FixInGridActionsAndLinkParameters(m_MainNode, m_LayoutNode);
				GlobalWW.GenerateGridAttributeInternalName(m_LayoutNode);
			}

			// Runs after the layout adjustments above, so it sees the main node as they left it.
			XmlFix.AttributeParameters(m_MainNode, m_ParameterList);

			//	global config
			GlobalConfigGeneral.FromXml(m_Settings.ToXmlDocument());
		}

		public XmlNode MainNode
		{
			get { return m_MainNode; }
		}
		public XmlNode LayoutNode
		{
			get { return m_LayoutNode; }
		}
		public TemplateType TemplateType
		{
			get { return m_TemplateType; }
		}
		public TemplateHelper TemplateHelper
		{
			get { return m_TemplateHelper; }
		}
		public ParameterList ParameterList
		{
			get { return m_ParameterList; }
		}
		/// <summary>
		/// Null when the grid node had no transaction node.
		/// </summary>
		public Transaction Transaction
		{
			get { return m_Transaction; }
		}
	}
	#endregion
}
