/*
 * Generates code for an image action that works over grid rows. It produces three pieces: the code
 * run before the call (saving grid rows or state, and optionally publishing the chosen rows as XML
 * to a web session), the event body that checks the selection and calls once or per row, and a
 * link string that can put the row collection first in the parameters. The saveRows attribute is
 * read once in the constructor. selectRows, errorIfNoSelected, executeCondition,
 * clearRowSelectionAfterExecution and the code attributes are read from the node on each call.
 */
using System;
using System.Xml;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Objects;
using Artech.Udm.Framework;
using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Patterns.PXWorkWith.Helpers
{
	public class MultiRowImageAction : ImageAction
	{
		/// <summary>
		/// Node passed to GlobalWW.SaveGridSubrutine when a custom grid save is needed.
		/// </summary>
		XmlNode m_AttributesNode;
		string m_SaveRows;

		internal MultiRowImageAction(XmlNode aNode, XmlNode attributesNode, string containerName, KBModel model)
			: base(aNode, model)
		{
			m_AttributesNode = attributesNode;
			m_SaveRows = Global.AttributeValue(aNode, "saveRows");
		}

		public override string MultiRowPreviousCode(bool hasMultiRowActionsWithSelectionRow, bool forceGridLoad, bool needGridState)
		{
			string code = "";

			// With a forced grid load, a custom row-selection condition or custom save code
			// requires the generated save subroutine; otherwise only one of the rows or state
			// subroutines is called.
			if (forceGridLoad)
			{
				if (Global.AttributeValue(m_Node, "conditionRowSelection") != string.Empty ||
					Global.AttributeValue(m_Node, "previousCodeGridSave") != string.Empty)
				{
					code += GlobalWW.SaveGridSubrutine(m_AttributesNode, ContainerName, hasMultiRowActionsWithSelectionRow, forceGridLoad,
						Global.AttributeValue(m_Node, "previousCodeGridSave"), Global.AttributeValue(m_Node, "conditionRowSelection"));
				}
				else
				{
					code += !needGridState ? "Do 'SaveGridRows'\r\n\r\n" : "Do 'SaveGridState'\r\n\r\n";
				}
			}
			else
			{
				// Without a forced load, state and rows are saved independently; "Execute on Each
				// Line" skips the rows save because the call runs inside the line loop.
				if (needGridState)
				{
					code += "Do 'SaveGridState'\r\n";
				}
				if (m_SaveRows != "Execute on Each Line")
				{
					code += "Do 'SaveGridRows'\r\n\r\n";
				}
			}
			if (m_SaveRows == "SDT in WebSession")
			{
				// selectRows picks the collection to serialize; any value other than "All Rows" or
				// "Selected Rows" falls through to &UnselectedRows.
				if (Global.AttributeValue(m_Node, "selectRows") == "All Rows")
				{
					code += "&cSelectedRows = &GridRows.ToXML()\r\n";
				}
				else if (Global.AttributeValue(m_Node, "selectRows") == "Selected Rows")
				{
					code += "&cSelectedRows = &SelectedRows.ToXML()\r\n";
				}
				else
				{
					code += "&cSelectedRows = &UnselectedRows.ToXML()\r\n";
				}
				code += "PPEXE_AcSUV02.Call(&Pgmname ,'SelectedRows' ,&cSelectedRows )\r\n\r\n";
			}

			return code;
		}

		public override string MultiRowEvent(string callString, bool forceGridLoad)
		{
			int indentLevel = 0;
			string code = "";
			bool selectedError = false;
			// The check runs only for "Selected Rows" or "Unselected Rows" with errorIfNoSelected
			// set to true. It wraps everything that follows in If not &SelectedError, and the Else
			// message is added at the end.
			if (Global.AttributeValue(m_Node, "errorIfNoSelected").ToLower() == "true" && Global.AttributeValue(m_Node, "selectRows") != "All Rows")
			{
				if (Global.AttributeValue(m_Node, "selectRows") == "Selected Rows")
				{
					code += "Do 'Check Selected Rows'\r\n";
				}
				else
				{
					code += "Do 'Check Unselected Rows'\r\n";
				}
				code += @"If not &SelectedError" + "\r\n";
				indentLevel += 1;

				selectedError = true;
			}
			// Any mode other than "Execute on Each Line" makes a single call, which receives the
			// saved rows.
			if (m_SaveRows != "Execute on Each Line")
			{
				code += callString.Indent(indentLevel) + "\r\n";
			}
			else
			{
				code += Global.AttributeValue(m_Node, "multiRowPreviousCode") + "\r\n";

				// A forced grid load loops over the saved &GridRows and tests &GridRow.Selected;
				// otherwise it loops over the grid lines and tests &Selected.
				if (forceGridLoad)
				{
					// Indent trace for "Selected Rows" with an executeCondition and no selection
					// error: For at 0, If selected at 1, If condition at 2, call at 3, then EndIf
					// at 2, EndIf at 1, EndFor at 0.
					code += "For &GridRow in &GridRows".Indent(indentLevel) + "\r\n";
					indentLevel++;
					if (Global.AttributeValue(m_Node, "selectRows") == "Selected Rows")
					{
						code += "If &GridRow.Selected = Boolean.True".Indent(indentLevel) + "\r\n";
						indentLevel++;
					}
					else if (Global.AttributeValue(m_Node, "selectRows") == "Unselected Rows")
					{
						code += "If &GridRow.Selected = Boolean.False".Indent(indentLevel) + "\r\n";
						indentLevel++;
					}
					if (Global.AttributeValue(m_Node, "executeCondition") != string.Empty)
					{
						code += ("If " + Global.AttributeValue(m_Node, "executeCondition")).Indent(indentLevel) + "\r\n";
						indentLevel++;
					}
					code += callString.Indent(indentLevel) + "\r\n";
					// Each EndIf is emitted in reverse order of the If lines above, under the same
					// attribute tests, so the blocks stay balanced.
					if (Global.AttributeValue(m_Node, "executeCondition") != string.Empty)
					{
						indentLevel--;
						code += "EndIf".Indent(indentLevel) + "\r\n";
					}
					// Closes the selection If only when one was opened.
					if (Global.AttributeValue(m_Node, "selectRows") == "Selected Rows" || Global.AttributeValue(m_Node, "selectRows") == "Unselected Rows")
					{
						indentLevel--;
						code += "EndIf".Indent(indentLevel) + "\r\n";
					}
					indentLevel--;
					code += "EndFor".Indent(indentLevel) + "\r\n";
				}
				else
				{
					code += "For Each Line".Indent(indentLevel) + "\r\n";
					indentLevel++;
					if (Global.AttributeValue(m_Node, "selectRows") == "Selected Rows")
					{
						code += "If &Selected = Boolean.True".Indent(indentLevel) + "\r\n";
						indentLevel++;
					}
					else if (Global.AttributeValue(m_Node, "selectRows") == "Unselected Rows")
					{
						code += "If &Selected = Boolean.False".Indent(indentLevel) + "\r\n";
						indentLevel++;
					}
					if (Global.AttributeValue(m_Node, "executeCondition") != string.Empty)
					{
						code += ("If " + Global.AttributeValue(m_Node, "executeCondition")).Indent(indentLevel) + "\r\n";
						indentLevel++;
					}
					code += callString.Indent(indentLevel) + "\r\n";
					if (Global.AttributeValue(m_Node, "executeCondition") != string.Empty)
					{
						indentLevel--;
						code += "EndIf".Indent(indentLevel) + "\r\n";
					}
					if (Global.AttributeValue(m_Node, "selectRows") == "Selected Rows" || Global.AttributeValue(m_Node, "selectRows") == "Unselected Rows")
					{
						indentLevel--;
						code += "EndIf".Indent(indentLevel) + "\r\n";
					}
					indentLevel--;
					code += "EndFor".Indent(indentLevel) + "\r\n";
				}

				code += Global.AttributeValue(m_Node, "multiRowPostCode") + "\r\n";
			}
			if (forceGridLoad)
			{
				// Clearing the selection is emitted only when the grid was force-loaded.
				if (Global.AttributeValue(m_Node, "clearRowSelectionAfterExecution").ToLower() == "true")
				{
					code += "Do 'ClearGridRows'\r\n";
				}
			}
			if (selectedError)
			{
				code += "\r\n";
				code += "Else\r\n";
				if (Global.AttributeValue(m_Node, "selectRows") == "Selected Rows")
				{
					// The message text is the configured label for the chosen selection mode,
					// indented one level inside the Else.
					code += (@"Msg(""" + GlobalWorkWithConfig.Config.Label("MultiRowNonSelectedError") + @""")").Indent(1) + "\r\n";
				}
				else
				{
					code += (@"Msg(""" + GlobalWorkWithConfig.Config.Label("MultiRowNonUnselectedError") + @""")").Indent(1) + "\r\n";
				}
				code += "EndIf";
			}

			return code;
		}

		public override string MultiRowPostCode(bool hasMultiRowActionsWithSelectionRow, bool forceGridLoad, bool needGridState)
		{
			return "";
		}

		public override string LinkString()
		{
			// A preset m_LinkString is returned unchanged; it is built here only when empty.
			string linkString = m_LinkString;
			if (linkString == string.Empty)
			{
				string parameters = "";
				// Event and Subroutine calls get no parameter list.
				if ((m_Node != null) && (m_CallType != "Event") && (m_CallType != "Subroutine"))
				{
					parameters = Global.CommaList(m_Node, @"parameters/parameter", "");
					{
						string rowString = "";
						if (m_SaveRows == "SDT as First Parameter")
						{
							if (Global.AttributeValue(m_Node, "selectRows") == "All Rows")
							{
								rowString = "&GridRows";
							}
							else if (Global.AttributeValue(m_Node, "selectRows") == "Selected Rows")
							{
								rowString = "&SelectedRows";
							}
							else
							{
								rowString = "&UnselectedRows";
							}
							// Example: with "Selected Rows" and parameters "P", the result is
							// "&SelectedRows ,P"; with no parameters it is just "&SelectedRows".
							parameters = rowString + (((parameters != string.Empty) && (rowString != string.Empty)) ? " ," : "") + parameters;
						}
					}
				}

				linkString = Global.LinkString(m_CallType, m_GxObject, m_ExternalObject, m_Subroutine, m_Event, parameters, m_Model);
			}

			return linkString;
		}
	}

}
