/*
 * Generates GeneXus source text that saves a screen's state and restores it on the next visit:
 * grid order, hidden search, paging, grid rows, editable input values and the In parameters. The
 * constructor filters the input variables and decides once whether any state is needed;
 * AddVariables declares the variables the emitted code uses, and Subrutines builds the load and
 * save subroutines from RestoreCode, SaveCode and SaveDataCode. On Web the state lives in a
 * FormState SDT that is read with LoadFormState and written with SaveFormState. On other platforms
 * each value goes through PPEXE_ procedures, and domain-specific procedures are created and saved
 * into the model the first time they are needed. Saving and restoring both number input values by
 * counting only valid variables, and parameters by their order, so the two sides must walk the
 * same lists in the same order.
 */
using System;
using System.Xml;
using System.Collections;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;

namespace SyriVia.Patterns.PXTools.Helper
{
	//----------------------------------------------------------------------
	// FormState
	//----------------------------------------------------------------------
	public class FormState
	{
		/// <summary>
		/// Pattern node whose Name (selection, section, prompt or another) chooses the
		/// configuration keys in XmlNodeNeedFormState; a prompt node also stops RestoreCode from
		/// adding "&amp;" to parameter names.
		/// </summary>
		private XmlNode       m_Node;
		/// <summary>
		/// Only its "In" nodes are used, and their count and order define the positions in
		/// FormState.Parameters.
		/// </summary>
		private ParameterList m_ParameterList;
		/// <summary>
		/// Editable, visible input variables in document order; that order defines the 1-based
		/// positions in FormState.InputValues.
		/// </summary>
		private ArrayList     m_InputVariables = new ArrayList();
		/// <summary>
		/// Load and save subroutine names; the save name plus "Data" also names the Web-only data
		/// subroutine.
		/// </summary>
		private string        m_LoadSubrutineName;
		private string        m_SaveSubrutineName;
		private bool          m_HasOrder;
		private bool          m_CanHideSearch;
		private bool          m_UseGridData;
		/// <summary>
		/// Paging state is saved and restored only when this is set; with style "GeneXus" the
		/// restore also calls GotoPage on the grid named in m_GridName.
		/// </summary>
		private bool          m_NeedPaging;
		private string        m_PagingProgrammingStyle;
		private string        m_GridName;
		/// <summary>
		/// Computed once in the constructor; when false, Subrutines and AddVariables emit nothing
		/// and the subroutine name properties return "".
		/// </summary>
		private bool          m_NeedFormState;
		private bool          m_IsComponent;
		private KBModel       m_Model;
		/// <summary>
		/// Most branches test for Web, so every other platform takes the procedure-call path.
		/// </summary>
		private Global.Platform m_Platform;
		//-------------------------------------------------------------------
		public FormState(XmlNode node, XmlNodeList inputVariables, ParameterList parameterList, bool isComponent, KBModel model) : this(node, new ArrayList(), parameterList, "LoadFormState", "SaveFormState", false, false, false, false, "PXTools", "", isComponent, model)
		{
			// The chained constructor received an empty list, so its filter added nothing; the
			// node list is filtered here with the same rule. Defaults: LoadFormState/SaveFormState
			// names, no order, search hiding, paging or grid data, style "PXTools", empty grid
			// name and Web platform.
			foreach(XmlNode inputVariable in inputVariables)
				if (Global.AttributeValue(inputVariable, "readOnly").ToLower() != "true" &&
					Global.AttributeValue(inputVariable, "visible").ToLower() != "false")
					m_InputVariables.Add(inputVariable);
		}
		//-------------------------------------------------------------------
		public FormState(XmlNode node, ArrayList inputVariables, ParameterList parameterList, string loadSubrutineName, string saveSubrutineName, bool hasOrder, bool canHideSearch, bool needPaging, bool useGridData, string pagingProgrammingStyle, string gridName, bool isComponent, KBModel model) : this (node, inputVariables, parameterList, loadSubrutineName, saveSubrutineName, hasOrder, canHideSearch, needPaging, useGridData, pagingProgrammingStyle, gridName, isComponent, model, Global.Platform.Web)
		{
		}


		public FormState(XmlNode node, ArrayList inputVariables, ParameterList parameterList, string loadSubrutineName, string saveSubrutineName, bool hasOrder, bool canHideSearch, bool needPaging, bool useGridData, string pagingProgrammingStyle, string gridName, bool isComponent, KBModel model , Global.Platform platform)
		{
			m_Node                  = node;
			m_ParameterList         = parameterList;
			m_LoadSubrutineName     = loadSubrutineName;
			m_SaveSubrutineName     = saveSubrutineName;
			m_HasOrder              = hasOrder;
			m_CanHideSearch         = canHideSearch;
			m_NeedPaging            = needPaging;
			m_UseGridData           = useGridData;
			m_PagingProgrammingStyle= pagingProgrammingStyle;
			m_GridName              = gridName;
			m_IsComponent           = isComponent;
			m_Model                 = model;
			m_Platform              = platform;

			// A variable is dropped when readOnly is "true" or visible is "false",
			// case-insensitively; for example readOnly="True" excludes it.
			foreach(XmlNode inputVariable in inputVariables)
				if (Global.AttributeValue(inputVariable, "readOnly").ToLower() != "true" &&
					Global.AttributeValue(inputVariable, "visible").ToLower() != "false")
					m_InputVariables.Add(inputVariable);


			// Grid data forces form state on even when configuration and node attributes turn it
			// off.
			m_NeedFormState = XmlNodeNeedFormState(node) || m_UseGridData;
		}
		//-------------------------------------------------------------------
		public string LoadSubrutineName
		{
			// Callers receive "" instead of a name when no state is kept, so they can skip
			// emitting a Do call.
			get {return (m_NeedFormState ? m_LoadSubrutineName : "");}
		}
		//-------------------------------------------------------------------
		public string SaveSubrutineName
		{
			get {return (m_NeedFormState ? m_SaveSubrutineName : "");}
		}
		//-------------------------------------------------------------------
		public bool NeedFormState
		{
			get {return m_NeedFormState;}
		}
		//-------------------------------------------------------------------
		public static bool XmlNodeNeedFormState(XmlNode node)
		{
			// The initial true is always overwritten by one of the three branches.
			bool needFormState = true;

			// Selection and section nodes use the grid setting SaveGridState; a node attribute
			// other than "<default>" or empty overrides it. Example: config "true" with
			// saveGridState="False" gives false.
			if (node.Name == "selection" || node.Name == "section")
			{
				needFormState = GlobalConfigGeneral.Config.Grid("SaveGridState").ToLower() == "true";
				if (Global.AttributeValue(node, "saveGridState") != "<default>" && Global.AttributeValue(node, "saveGridState") != string.Empty)
					needFormState = Global.AttributeValue(node, "saveGridState").ToLower() == "true";
			}
			else if (node.Name == "prompt")
			{
				// Prompts use only the global SaveGridStatePrompt setting; no node attribute
				// overrides it.
				needFormState = GlobalConfigGeneral.Config.Grid("SaveGridStatePrompt").ToLower() == "true";
			}
			else
			{
				// All other nodes use the form setting SaveFormState, with the same per-node
				// override through saveFormState.
				needFormState = GlobalConfigGeneral.Config.Form("SaveFormState").ToLower() == "true";
				if (Global.AttributeValue(node, "saveFormState") != "<default>" && Global.AttributeValue(node, "saveFormState") != string.Empty)
					needFormState = Global.AttributeValue(node, "saveFormState").ToLower() == "true";
			}

			return needFormState;
		}
		//-------------------------------------------------------------------
		public void AddVariables(ObjectVariables vars)
		{
			// Declares every variable that the generated subroutines reference; nothing is added
			// when state is off.
			if (m_NeedFormState)
			{
				vars.AddSDT("FormState", "Form State", "FormState");
				vars.AddCommon("RestoreFormState", "", eDBType.BOOLEAN);
				vars.AddSDT("FormStateInputValue", "Input Value", "FormState.InputValue");
				vars.AddSDT("FormStateParameterValue", "Parameter Value", "FormState.ParameterValue");
				// HTTPRequest and Session are added only if absent, so variables declared
				// elsewhere are not duplicated.
				if (!vars.Contains("HTTPRequest")) vars.AddExtendedType("HTTPRequest", "HTTP Request", ExtendedType.HttpRequest);
				if (!vars.Contains("Session")) vars.AddExtendedType("Session", "Session", ExtendedType.WebSession);
				// The flag written by the non-Web parameter comparison in RestoreCode is declared
				// only for SmartDevice.
				if ( m_Platform == Global.Platform.SmartDevice ) vars.AddCommon("IsFormStateParameterDistinct", "Is FormState Parameter Distinct", eDBType.BOOLEAN);
			}
		}
		//-------------------------------------------------------------------
		public string Subrutines()
		{
			// Stays "" when no state is needed, so callers can append the result unconditionally.
			string subrutine = "";

			if (m_NeedFormState)
			{
				subrutine  = "// Restore From Input Variables." + Environment.NewLine;
				subrutine += "Sub '" + m_LoadSubrutineName + "'" + Environment.NewLine;
				subrutine += RestoreCode()            + Environment.NewLine;
				subrutine += "EndSub"            + Environment.NewLine;
				subrutine += ""                  + Environment.NewLine;
				subrutine += "// Save Form State in session." + Environment.NewLine;
				subrutine += "Sub '" + m_SaveSubrutineName + "'" + Environment.NewLine;
				subrutine += SaveCode()            + Environment.NewLine;
				subrutine += "EndSub"            + Environment.NewLine;

				// Only Web gets a separate "<save>Data" subroutine, because Web SaveCode performs
				// it with Do, while other platforms inline SaveDataCode.
				if ( m_Platform == Global.Platform.Web )
				{
					//---------------------------
					// SaveData Subroutine
					//---------------------------
					subrutine += "" + Environment.NewLine;
					subrutine += "// Save Form State Data." + Environment.NewLine;
					subrutine += "Sub '" + m_SaveSubrutineName + "Data'" + Environment.NewLine;
					subrutine += SaveDataCode() + Environment.NewLine;
					subrutine += "EndSub" + Environment.NewLine;				
				}
			}
			return subrutine;
		}
		//-------------------------------------------------------------------
		public string RestoreCode()
		{
			// Builds nested If/Else text whose indentation is tracked by hand in tabLevel; each
			// level opened must be closed with an EndIf at the same level.
			string restoreCode = "";
			int tabLevel = 1;

			XmlNodeList parameterListIN = m_ParameterList.ListNodes("In");
			// On Web the SDT is loaded once at the top, and every later line reads from
			// &FormState.
			if ( m_Platform == Global.Platform.Web )
			{
				restoreCode += TextFunctions.Indent("// Load grid state from session.", tabLevel) + "\r\n";
				restoreCode += TextFunctions.Indent("&FormState = LoadFormState(&PgmName)", tabLevel) + "\r\n";
			}
			// With In parameters, state is restored only if every stored parameter equals the
			// current one. Otherwise on Web the stored state is replaced with an empty one.
			if (parameterListIN.Count > 0)
			{
				if ( m_Platform == Global.Platform.Web )
				{
					restoreCode += TextFunctions.Indent("&RestoreFormState = False", tabLevel) + "\r\n";
					// The count check guarantees that every Parameters.Item(i) read below exists.
					restoreCode += TextFunctions.Indent("If &FormState.Parameters.Count = " + parameterListIN.Count, tabLevel) + "\r\n";
					tabLevel++;
				}
				restoreCode += TextFunctions.Indent("&RestoreFormState = True", tabLevel) + "\r\n";
				// Each parameter test sits in the Else of the previous one, one level deeper.
				// Example with two parameters at tabLevel 2: If Item(1) <> &A (2), False (3), Else
				// (2), If Item(2) <> &B (3), False (4), then EndIf at 3 and 2.
				for(int i=0; i < parameterListIN.Count; i++)
				{
					int localTabLevel = i + tabLevel;
					int itemFormStateValue = i + 1;
					// Adds "&" unless the node is a prompt or the name already has it, then
					// appends ToString when the type is known and ToXml otherwise, matching the
					// text form SaveDataCode stores.
					string localParameterName = ((m_Node.Name != "prompt" && !Global.NodeName(parameterListIN[i]).StartsWith("&")) ? "&" : "") + Global.NodeName(parameterListIN[i]) + (Global.ParameterNodeDataType(parameterListIN[i], m_Node, m_Model, true) != eDBType.GX_TYPE_UNDEFINED ? ".ToString()" : ".ToXml()");
					if ( m_Platform == Global.Platform.Web )
					{
						restoreCode += TextFunctions.Indent("If &FormState.Parameters.Item(" + itemFormStateValue + ").Value <> " + localParameterName, localTabLevel) + "\r\n";
					}			
					else
					{
						// Other platforms delegate the comparison to a procedure that sets
						// &IsFormStateParameterDistinct for the given position.
						restoreCode += TextFunctions.Indent("PPEXE_CtlFormStateParameterDistinct.Call(&Pgmname ," + itemFormStateValue + ", " + localParameterName + " , &IsFormStateParameterDistinct)", localTabLevel) + "\r\n";
						restoreCode += TextFunctions.Indent("If &IsFormStateParameterDistinct", localTabLevel) + "\r\n";
					}
					

					restoreCode += TextFunctions.Indent("&RestoreFormState = False", localTabLevel + 1) + "\r\n";
					// No Else after the last parameter, so the chain ends inside its deepest If.
					if (i < parameterListIN.Count - 1)
						restoreCode += TextFunctions.Indent("Else", localTabLevel) + "\r\n";
				}

				// Closes the chain from the innermost level outward.
				for(int i=parameterListIN.Count - 1; i >= 0; i--)
				{
					int localTabLevel = i + tabLevel;
					restoreCode += TextFunctions.Indent("EndIf", localTabLevel) + "\r\n";
				}
				// Closes the Web count check; the rest of the restore then sits inside If
				// &RestoreFormState.
				if ( m_Platform == Global.Platform.Web )
				{
					tabLevel--;
					restoreCode += TextFunctions.Indent("EndIf", tabLevel) + "\r\n";
				}
				restoreCode += TextFunctions.Indent("If &RestoreFormState", tabLevel) + "\r\n";
				tabLevel++;
			}
			if ( m_Platform == Global.Platform.Web )
			{
				// Order and search visibility are restored only on Web and only when the pattern
				// has them.
				if (m_HasOrder)
					restoreCode += TextFunctions.Indent("&OrderSelected = &FormState.GridState.OrderedBy", tabLevel) + "\r\n";
				if (m_CanHideSearch)
					restoreCode += TextFunctions.Indent("&HidingSearch = &FormState.GridState.HidingSearch", tabLevel) + "\r\n";
			}


			// Counts valid variables so the emitted guard requires at least that many stored
			// values before any Item(n) is read.
			int formStateInputVariablesCount = 0;
			for(int i=0; i < m_InputVariables.Count; i++)
				if (ValidVariableToFormState((XmlNode)m_InputVariables[i]))
					formStateInputVariablesCount++;

			if ( m_Platform == Global.Platform.Web )
			{
				restoreCode += TextFunctions.Indent("If &FormState.InputValues.Count >= " + formStateInputVariablesCount,
					tabLevel) + "\r\n";
				tabLevel++;
			}
			// 1-based position that advances only for valid variables, as SaveDataCode appends
			// them.
			int formStateInputPosition = 0;
			for(int i=0; i < m_InputVariables.Count; i++)
			{
				XmlNode faNode = (XmlNode)m_InputVariables[i];
				if (ValidVariableToFormState(faNode))
				{
					formStateInputPosition++;
					if ( m_Platform == Global.Platform.Web )
					{
						// The index counts only valid entries, the same way SaveDataCode appends
						// them, so the two positions line up.
						restoreCode += TextFunctions.Indent(InputVariableFromFormState(string.Format("&FormState.InputValues.Item({0}).Value", formStateInputPosition), 
							(XmlNode)m_InputVariables[i]), tabLevel + 1) + "\r\n";
					}
					else

					{
						// Other platforms read each value through a Ret procedure by position; it
						// has no count guard, so the indent stays at tabLevel.
						restoreCode += TextFunctions.Indent(InputVariableName(faNode) + " = " + GetReturnFormStateInputVariableProcedureName(faNode) + ".Udp(&PgmName ," + formStateInputPosition + ")", tabLevel) + "\r\n";
					}
				}

			}

			if ( m_Platform == Global.Platform.Web )
			{
				tabLevel--;
				restoreCode += TextFunctions.Indent("EndIf", tabLevel) + "\r\n";
			
			}

			if ( m_Platform == Global.Platform.Web )
			{
				if (m_NeedPaging)
				{
					// The page is restored only if a positive page was stored with the same rows
					// per page, so a page number saved under a different page size is ignored.
					restoreCode += TextFunctions.Indent("If &FormState.GridState.CurrentPage > 0 and &PageRows = &FormState.GridState.PageRows", tabLevel) + "\r\n";
					restoreCode += TextFunctions.Indent("&CurrentPage = &FormState.GridState.CurrentPage", tabLevel + 1) + "\r\n";
					if (m_PagingProgrammingStyle == "GeneXus")
						restoreCode += TextFunctions.Indent(m_GridName + ".GotoPage(&CurrentPage)", tabLevel + 1) + "\r\n";
					restoreCode += TextFunctions.Indent("EndIf", tabLevel) + "\r\n";
				}

				if (m_UseGridData)
				{
					// Grid rows come back from the JSON that SaveDataCode stored in
					// GridState.Data.
					restoreCode += TextFunctions.Indent("If Not &FormState.GridState.Data.IsEmpty()", tabLevel) + "\r\n";
					restoreCode += TextFunctions.Indent("&GridRows.FromJson(&FormState.GridState.Data)", tabLevel + 1) + "\r\n";
					restoreCode += TextFunctions.Indent("EndIf", tabLevel) + "\r\n";
				}
			}

			// Closes If &RestoreFormState. On Web its Else saves a fresh SDT, so state from
			// different parameters is discarded.
			if (parameterListIN.Count > 0)
			{
				tabLevel--;
				if ( m_Platform == Global.Platform.Web )
				{
					restoreCode += TextFunctions.Indent("Else", tabLevel) + "\r\n";
					restoreCode += TextFunctions.Indent("&FormState = new()", tabLevel + 1) + "\r\n";
					restoreCode += TextFunctions.Indent("SaveFormState.Call(&PgmName,&FormState)", tabLevel + 1) + "\r\n";
				}
				restoreCode += TextFunctions.Indent("EndIf", tabLevel) + "\r\n";
			}

			return restoreCode;
		}
		//-------------------------------------------------------------------
		public string SaveCode()
		{
			// On Web the saved state is reloaded, the Data subroutine rewrites its fields, and
			// SaveFormState.Call writes it back; an optional SaveGridRows runs first when grid
			// data is used.
			string saveCode = "";
			int tabLevel = 1;

			XmlNodeList parameterListIN = m_ParameterList.ListNodes("In");
			if ( m_Platform == Global.Platform.Web )
			{
				saveCode += TextFunctions.Indent("&FormState = LoadFormState.Udp(&PgmName)", tabLevel) + "\r\n";
				if (m_UseGridData)
					saveCode += TextFunctions.Indent("Do 'SaveGridRows'", tabLevel) + "\r\n";
				saveCode += TextFunctions.Indent("Do '" + m_SaveSubrutineName + "Data'", tabLevel) + "\r\n";
				saveCode += TextFunctions.Indent("SaveFormState.Call(&PgmName ,&FormState)", tabLevel) + "\r\n";
			}
			else
				saveCode += "\r\n" + SaveDataCode() + "\r\n";


			return saveCode;
		}
		//-------------------------------------------------------------------
		public string SaveDataCode()
		{
			string saveCode = "";
			int tabLevel = 1;

			XmlNodeList parameterListIN = m_ParameterList.ListNodes("In");

			if ( m_Platform == Global.Platform.Web )
			{
				// PageRows is stored with CurrentPage because RestoreCode restores the page only
				// when PageRows matches.
				if (m_NeedPaging)
				{
					saveCode += TextFunctions.Indent("&FormState.GridState.PageRows     = &PageRows", tabLevel) + "\r\n";
					saveCode += TextFunctions.Indent("&FormState.GridState.CurrentPage  = &CurrentPage", tabLevel) + "\r\n";
				}
				if (m_HasOrder)
					saveCode += TextFunctions.Indent("&FormState.GridState.OrderedBy    = &OrderSelected", tabLevel) + "\r\n";
				if (m_CanHideSearch)
					saveCode += TextFunctions.Indent("&FormState.GridState.HidingSearch = &HidingSearch", tabLevel) + "\r\n";
				if (m_UseGridData)
					saveCode += TextFunctions.Indent("&FormState.GridState.Data         = &GridRows.ToJson()", tabLevel) + "\r\n";
			}

			if ( m_Platform == Global.Platform.Web )
			{
				// The list is emptied before values are appended again, so positions restart at 1
				// on every save; other platforms delete the stored values through a procedure.
				saveCode += TextFunctions.Indent("&FormState.InputValues.Clear()", tabLevel) + "\r\n";
			}
			else
			{
				saveCode += TextFunctions.Indent("PPEXE_DelFormStateInputVariables.Call(&Pgmname)", tabLevel) + "\r\n";
			}

			// Uses the same filter and order as RestoreCode, which keeps saved positions aligned
			// with the restored ones.
			foreach(XmlNode faNode in m_InputVariables)
				if (ValidVariableToFormState(faNode))
				{
					if ( m_Platform == Global.Platform.Web )
					{
						saveCode += TextFunctions.Indent("&FormStateInputValue       = new()", tabLevel) + "\r\n";
						saveCode += TextFunctions.Indent(InputVariableToFormState("&FormStateInputValue.Value", faNode), tabLevel) + "\r\n";
						saveCode += TextFunctions.Indent("&FormState.InputValues.Add(&FormStateInputValue)", tabLevel) + "\r\n";
					}
					else if (Global.IsNodeBasedOnDomainEnum(faNode, m_Model))
					{
						// Enum domains get a procedure named after the domain; if the model has
						// none, one is created and saved into the model as a side effect of
						// generation.
						Artech.Genexus.Common.Objects.Domain gxDomain = Global.GetNodeDomain(faNode, m_Model);
						string procedureName = "PPEXE_AddFormStateInputVariable" + gxDomain.Name;
						Procedure gxProcedure = Artech.Genexus.Common.Objects.Procedure.Get(m_Model, Global.PXToolsQualifiedName(procedureName));
						if (gxProcedure == null)
							 CreateAddFormStateInputVariableDomainProcedure (procedureName, gxDomain);

						saveCode += TextFunctions.Indent(procedureName + ".Call(&Pgmname ," + InputVariableName(faNode) + ")", tabLevel) + "\r\n";
					}

					else
					{	
						// Other variables are dispatched on data type; types other than CHARACTER,
						// NUMERIC, DATE and BOOLEAN emit no line.
						eDBType dataType = Global.NodeDataType(faNode, m_Model);
						if (dataType == eDBType.CHARACTER)
						{
							saveCode += TextFunctions.Indent("PPEXE_AddFormStateInputVariableString.Call(&Pgmname ," + InputVariableName(faNode) + ")" , tabLevel) + "\r\n";
						}
						else if (dataType == eDBType.NUMERIC)
						{
							saveCode += TextFunctions.Indent("PPEXE_AddFormStateInputVariableInteger.Call(&Pgmname ," + InputVariableName(faNode) + ")", tabLevel) + "\r\n";
						}
						else if (dataType == eDBType.DATE)
						{
							saveCode += TextFunctions.Indent("PPEXE_AddFormStateInputVariableDate.Call(&Pgmname ," + InputVariableName(faNode) + ")", tabLevel) + "\r\n";
						}
						else if (dataType == eDBType.BOOLEAN)
						{
							saveCode += TextFunctions.Indent("PPEXE_AddFormStateInputVariableBoolean.Call(&Pgmname ," + InputVariableName(faNode) + ")", tabLevel) + "\r\n";
						}
						
					}

			}

			if ( m_Platform == Global.Platform.Web )
			{
				// Parameters are cleared and appended in ParameterList order, which the Item(i)
				// comparisons in RestoreCode rely on.
				saveCode += TextFunctions.Indent("&FormState.Parameters.Clear()", tabLevel) + "\r\n";
			}
			else
			{
				saveCode += TextFunctions.Indent("PPEXE_DelFormStateParameters.Call(&Pgmname)", tabLevel) + "\r\n";
			}

			if (parameterListIN.Count > 0)
			{
				foreach(XmlNode inputParameter in parameterListIN)	
				{
					if ( m_Platform == Global.Platform.Web )
					{
						// On Web the parameter is always prefixed with "&" and stored as text:
						// ToString for a known type, ToXml otherwise.
						string localParameterName = (Global.NodeName(inputParameter).StartsWith("&") ? "" : "&") + Global.NodeName(inputParameter) + (Global.ParameterNodeDataType(inputParameter, m_Node, m_Model, false) != eDBType.GX_TYPE_UNDEFINED ? ".ToString()" : ".ToXml()");
						saveCode += TextFunctions.Indent("&FormStateParameterValue       = new()", tabLevel) + "\r\n";
						saveCode += TextFunctions.Indent("&FormStateParameterValue.Value = " + localParameterName, tabLevel) + "\r\n";
						saveCode += TextFunctions.Indent("&FormState.Parameters.Add(&FormStateParameterValue)", tabLevel) + "\r\n";
					}
					else
					{
						// Other platforms pick the Add procedure by parameter type; an unmatched
						// type emits nothing.
						string localParameterName = (Global.NodeName(inputParameter).StartsWith("&") ? "" : "&") + Global.NodeName(inputParameter);
						eDBType dataType = Global.ParameterNodeDataType(inputParameter, m_Node, m_Model, false);
						if (dataType == eDBType.CHARACTER)
						{
							saveCode += TextFunctions.Indent("PPEXE_AddFormStateParameterString.Call(&Pgmname ," + localParameterName + ")" , tabLevel) + "\r\n";
						}
						else if (dataType == eDBType.NUMERIC)
						{
							saveCode += TextFunctions.Indent("PPEXE_AddFormStateParameterInteger.Call(&Pgmname ," + localParameterName + ")", tabLevel) + "\r\n";
						}
						else if (dataType == eDBType.DATE)
						{
							saveCode += TextFunctions.Indent("PPEXE_AddFormStateParameterDate.Call(&Pgmname ," + localParameterName + ")", tabLevel) + "\r\n";
						}
						else if (dataType == eDBType.BOOLEAN)
						{
							saveCode += TextFunctions.Indent("PPEXE_AddFormStateParameterBoolean.Call(&Pgmname ," + localParameterName + ")", tabLevel) + "\r\n";
						}

					}
				}
			}
			return saveCode;
		}
		//-------------------------------------------------------------------
		public string GetReturnFormStateInputVariableProcedureName(XmlNode inputVariable)
		{
			string procedureName = "";

			// Mirrors the procedure choice in SaveDataCode. An enum domain gets its Ret procedure
			// created on first use; other types are mapped by data type, and an unmatched type
			// returns "".
			if (Global.IsNodeBasedOnDomainEnum(inputVariable, m_Model))
			{
				Artech.Genexus.Common.Objects.Domain gxDomain = Global.GetNodeDomain(inputVariable, m_Model);
				procedureName = "PPEXE_RetFormStateInputVariable" + gxDomain.Name;
				Procedure gxProcedure = Artech.Genexus.Common.Objects.Procedure.Get(m_Model, Global.PXToolsQualifiedName(procedureName));
				if (gxProcedure == null)
					 CreateReturnFormStateInputVariableDomainProcedure (procedureName, gxDomain);
			}

			else
			{	
				eDBType dataType = Global.NodeDataType(inputVariable, m_Model);
				if (dataType == eDBType.CHARACTER)
				{
					procedureName = "PPEXE_RetFormStateInputVariableString";
				}
				else if (dataType == eDBType.NUMERIC)
				{
					procedureName = "PPEXE_RetFormStateInputVariableInteger";
				}
				else if (dataType == eDBType.DATE)
				{
					procedureName = "PPEXE_RetFormStateInputVariableDate";
				}
				else if (dataType == eDBType.BOOLEAN)
				{
					procedureName = "PPEXE_RetFormStateInputVariableBoolean";
				}
				
			}

			return procedureName;
		}
		//-------------------------------------------------------------------
		public string CheckInputVariableChangeWithCommand(XmlNode faNode, string command)
		{
			// An empty command yields "", so callers can append the result unconditionally.
			if (command != string.Empty)
			{
				string stringIf = "";
				int tabLevel = 1;
				// 1-based position of faNode among valid variables. If faNode is not a valid
				// member, the loop never matches, stringIf stays "" and the result is "".
				int itemFormStateValue = 1;
				for(int i=0; i < m_InputVariables.Count; i++)
					if (ValidVariableToFormState((XmlNode)m_InputVariables[i]))
					{
					
						if ((XmlNode)m_InputVariables[i] == faNode)
						{
							
							// The template holds {0} for the variable as text and {1} for its
							// position, filled in by string.Format at the end; braces inside
							// command would therefore be read as format items.
							stringIf = stringIf + @"&FormState.FromXml(&Session.Get(&PgmName + !""FormState""))" + "\r\n";
							stringIf = stringIf + @"If &FormState.InputValues.Count >= {1}" + "\r\n";
							stringIf = stringIf + TextFunctions.Indent(@"If {0} <> &FormState.InputValues.Item({1}).Value", 
								tabLevel) + "\r\n";
							stringIf = stringIf + TextFunctions.Indent(command, tabLevel + 1) + "\r\n";
							stringIf = stringIf + TextFunctions.Indent("EndIf", tabLevel) + "\r\n";
							// When fewer values are stored than the position, the command runs
							// unconditionally; otherwise it runs only if the value changed.
							stringIf = stringIf + "Else\r\n";
							stringIf = stringIf + TextFunctions.Indent(command, tabLevel) + "\r\n";
							stringIf = stringIf + "EndIf\r\n";
							break;
						}
						itemFormStateValue ++;
					}
					
				return string.Format(stringIf, InputVariableToString(faNode), itemFormStateValue);
			}
			return "";
		}
		//-------------------------------------------------------------------
		public string InputVariableName(XmlNode faNode)
		{
			string inputVariableName = Global.NodeName(faNode);
			// Guarantees the "&" prefix that generated variable references need; for example
			// "Name" becomes "&Name".
			if (!inputVariableName.StartsWith("&")) inputVariableName = "&" + inputVariableName;
			return inputVariableName;
		}
		//-------------------------------------------------------------------
		private string InputVariableFromFormState(string charExp, XmlNode faNode)
		{
			// Restores by parsing the stored text with the variable's FromString.
			return string.Format(@"{0}.FromString({1})", InputVariableName(faNode), charExp);
		}
		//-------------------------------------------------------------------
		private string InputVariableToFormState(string charExp, XmlNode faNode)
		{
			return string.Format(@"{0} = {1}", charExp, InputVariableToString(faNode));
		}
		//-------------------------------------------------------------------
		private string InputVariableToString(XmlNode faNode)
		{
			string localInputVariableName = InputVariableName(faNode);
			switch(Global.NodeDataType(faNode, m_Model))
			{
				case eDBType.VARCHAR:
				case eDBType.LONGVARCHAR:
					// Long text is cut to its first 1000 characters; for example &Notes becomes
					// "Substr(&Notes, 1, 1000)".
					return string.Format(@"Substr({0}, 1, 1000)", localInputVariableName);
				default:                   
					// CHARACTER is stored as is; every other type goes through ToString.
					return (Global.NodeDataType(faNode, m_Model) != eDBType.CHARACTER ? string.Format(@"{0}.ToString()", localInputVariableName) : localInputVariableName);
			}
		}
		//-------------------------------------------------------------------
		private bool ValidVariableToFormState(XmlNode faNode)
		{
			// Re-checks readOnly but not visible. The listed types are excluded from save and
			// restore, and every other type is included.
			if (Global.AttributeValue(faNode, "readOnly").ToLower() != "true")
				switch(Global.NodeDataType(faNode, m_Model))
				{
					case eDBType.DATETIME:
					case eDBType.BLOB:
					case eDBType.BINARY:
					case eDBType.BITMAP:
					case eDBType.GUID:
					case eDBType.AUDIO:
					case eDBType.VIDEO:
					case eDBType.BINARYFILE:
					case eDBType.GX_SDT:
					case eDBType.GX_BUSCOMP:
					case eDBType.GX_BUSCOMP_LEVEL:
					case eDBType.GX_EXTERNAL_OBJECT:
					case eDBType.GX_USRDEFTYP:
					case eDBType.GX_TYPE_UNDEFINED:
					case eDBType.GEOGRAPHY:
						return false;
					default:
						return true;
				}
			
			return false;
		}

		//-------------------------------------------------------------------
		void CreateAddFormStateInputVariableDomainProcedure(string procedureName, Artech.Genexus.Common.Objects.Domain gxDomain)
		{
			

			// Creates a procedure in the PXTools_FormState folder that loads the state, appends
			// one value converted with ToString, and saves the state again. Its variables are
			// declared to match the names used in its source and rules before Save persists it to
			// the model.
			Procedure gxProcedure = Procedure.Create(m_Model);
			gxProcedure.Name = procedureName;
			gxProcedure.Parent = Folder.Get(m_Model, Global.PXToolsQualifiedName("PXTools_FormState"));
			gxProcedure.ProcedurePart.Source = "&FormState = LoadFormState(&ProgramName)" +
											Environment.NewLine + "&FormStateInputValue = new()" + 
											Environment.NewLine + "&FormStateInputValue.Value = &InputVariable" + gxDomain.Name + ".ToString()" +
											Environment.NewLine + "&FormState.InputValues.Add(&FormStateInputValue)" + 
											Environment.NewLine + "SaveFormState.Call(&ProgramName ,&FormState)" + Environment.NewLine;

			gxProcedure.Rules.Source = "Parm(in: &ProgramName ,in: &InputVariable" + gxDomain.Name + ");";

			Variable variable = new Variable("FormStateInputValue", gxProcedure.Variables);
			Artech.Genexus.Common.Types.DataType.ParseInto(m_Model, "FormState.InputValue", variable);
			gxProcedure.Variables.Add(variable);				

			variable = new Variable("ProgramName", gxProcedure.Variables);
			// ProgramName is based on the ObjectName domain, the same in both generated
			// procedures.
			variable.DomainBasedOn = Artech.Genexus.Common.Objects.Domain.Get(m_Model, "ObjectName");
			gxProcedure.Variables.Add(variable);

			variable = new Variable("InputVariable" + gxDomain.Name, gxProcedure.Variables);
			variable.DomainBasedOn = gxDomain;
			gxProcedure.Variables.Add(variable);

			variable = new Variable("FormState", gxProcedure.Variables);
			Artech.Genexus.Common.Types.DataType.ParseInto(m_Model, "FormState", variable);
			gxProcedure.Variables.Add(variable);			

			gxProcedure.Save();
	
		}

		//-------------------------------------------------------------------
		void CreateReturnFormStateInputVariableDomainProcedure(string procedureName, Artech.Genexus.Common.Objects.Domain gxDomain)
		{
			

			// The generated procedure sets the out variable only when the position exists in the
			// stored list.
			Procedure gxProcedure = Procedure.Create(m_Model);
			gxProcedure.Name = procedureName;
			gxProcedure.Parent = Folder.Get(m_Model, Global.PXToolsQualifiedName("PXTools_FormState"));
			gxProcedure.ProcedurePart.Source = "&FormState = LoadFormState(&ProgramName)" +
											Environment.NewLine + "If &FormState.InputValues.Count >= &InputPosition" +
											Environment.NewLine + "\t&InputVariable" + gxDomain.Name + ".FromString(&FormState.InputValues.Item(&InputPosition).Value)" +
											Environment.NewLine + "EndIf" + Environment.NewLine;

			gxProcedure.Rules.Source = "Parm(in: &ProgramName, in: &InputPosition ,out: &InputVariable" + gxDomain.Name + ");";

			Variable variable = new Variable("InputPosition", gxProcedure.Variables);
			// Position is numeric with length 4, so positions up to 9999 fit.
			variable.Type = eDBType.NUMERIC;
			variable.Length = 4;
			gxProcedure.Variables.Add(variable);				

			variable = new Variable("ProgramName", gxProcedure.Variables);
			variable.DomainBasedOn = Artech.Genexus.Common.Objects.Domain.Get(m_Model, "ObjectName");
			gxProcedure.Variables.Add(variable);

			variable = new Variable("InputVariable" + gxDomain.Name, gxProcedure.Variables);
			variable.DomainBasedOn = gxDomain;
			gxProcedure.Variables.Add(variable);

			variable = new Variable("FormState", gxProcedure.Variables);
			Artech.Genexus.Common.Types.DataType.ParseInto(m_Model, "FormState", variable);
			gxProcedure.Variables.Add(variable);			

			gxProcedure.Save();
	
		}

		//-------------------------------------------------------------------
		public ArrayList InputVariables
		{
			// Returns the live list rather than a copy, so changes made by callers alter which
			// values are saved and restored.
			get {return m_InputVariables;}
		}
		//-------------------------------------------------------------------
	}
}
