/*
 * Generates the text of event code for a combo action that runs over several grid rows, driven by
 * the action's XML node. MultiRowPreviousCode emits the code that saves grid rows or grid state
 * before the call and, in the WebSession mode, stores the chosen rows. MultiRowEvent wraps the
 * call string in a check that something was selected and, in the per-line mode, in a loop with a
 * row filter. LinkString puts the row collection first in the call parameters for the
 * first-parameter mode. The saveRows value, read once in the constructor, chooses among these
 * paths, and selectRows picks all, selected or unselected rows.
 */
using System;
using System.Xml;

using Artech.Architecture.Common.Descriptors;
using Artech.Architecture.Common.Objects;
using Artech.Common.Helpers;
using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Patterns.PXWorkWith.Helpers
{
    public class MultiRowComboAction : ComboAction

    {
        /// <summary>
        /// Web layout attributes node of the nearest ancestor that has layouts; it is passed to the
        /// grid-save subroutine builder.
        /// </summary>
        private XmlNode m_AttributesNode;
		private string m_SaveRows;

        internal MultiRowComboAction(string aName, XmlNode aNode, KBModel model)
            : base(aName, aNode, model)

        {
			// The XPath takes the first ancestor that has a layouts child, which is the nearest
			// one, then that ancestor's Web layout attributes element; the result is null if no
			// such element exists.
			m_AttributesNode = aNode.SelectSingleNode("ancestor::*[layouts][1]/layouts/layout[@platform='Web']/attributes");
			m_SaveRows = aNode.AttributeValue("saveRows");
        }

		/// <summary>
		/// Example: with forceGridLoad false, saveRows 'SDT in WebSession' and selectRows 'Selected
		/// Rows', the result is Do 'SaveGridRows', then &amp;cSelectedRows =
		/// &amp;SelectedRows.ToXML(), then the call that stores it.
		/// </summary>
		public override string MultiRowPreviousCode(bool hasMultiRowActionsWithSelectionRow, bool forceGridLoad, bool needGridState)

		{
			string code = "";

			if (forceGridLoad)
			{
				// A row-selection condition or custom save code takes precedence over
				// needGridState, and both attribute values are passed to the generated subroutine.
				if (m_Node.AttributeValue("conditionRowSelection") != string.Empty || m_Node.AttributeValue("previousCodeGridSave") != string.Empty)
				{
					code += GlobalWW.SaveGridSubrutine(m_AttributesNode, ContainerName, hasMultiRowActionsWithSelectionRow, forceGridLoad, m_Node.AttributeValue("previousCodeGridSave"), m_Node.AttributeValue("conditionRowSelection"));
				}
				else if (needGridState)
				{
					code += "Do 'SaveGridState'\r\n\r\n";
				}
				else
				{
					code += "Do 'SaveGridRows'\r\n\r\n";
				}
			}
			else
			{
				// In per-line mode without a forced load, no save is emitted here, because rows
				// are visited inside the loop that MultiRowEvent generates.
				if (m_SaveRows != "Execute on Each Line")
				{
					code += "Do 'SaveGridRows'\r\n\r\n";
				}
			}
			if (m_SaveRows == "SDT in WebSession")
			{
				if (m_Node.AttributeValue("selectRows") == "All Rows")
				{
					code += "&cSelectedRows = &GridRows.ToXML()\r\n";
				}
				else if (m_Node.AttributeValue("selectRows") == "Selected Rows")
				{
					code += "&cSelectedRows = &SelectedRows.ToXML()\r\n";
				}
				else
				{
					// Any selectRows value other than the two above, including empty, falls back
					// to unselected rows.
					code += "&cSelectedRows = &UnselectedRows.ToXML()\r\n";
				}
				code += "PPEXE_AcSUV02.Call(&Pgmname ,'SelectedRows' ,&cSelectedRows )\r\n\r\n";
			}

			return code;
		}

		public override string MultiRowEvent(string callString, bool forceGridLoad)

		{
			// level is the indent depth of nested generated blocks: each If or For raises it after
			// being written, and each EndIf or EndFor lowers it before being written, so closers
			// align with their openers.
			int level = 0;
			string code = "";
			bool mustCheckIfNoWasSelected = false;

			// No check is emitted for 'All Rows', since there is nothing to have selected; the
			// comparison with 'true' ignores case.
			if (m_Node.AttributeValue("errorIfNoSelected").ToLower() == "true" && m_Node.AttributeValue("selectRows") != "All Rows")
			{
				if (m_Node.AttributeValue("selectRows") == "Selected Rows")
				{
					code += "Do 'Check Selected Rows'\r\n";
				}
				else
				{
					code += "Do 'Check Unselected Rows'\r\n";
				}
				// level is raised so the call is nested under this If; the Else branch below
				// closes it.
				code += "If not &SelectedError\r\n";
				level++;
				mustCheckIfNoWasSelected = true;
			}
			if (m_SaveRows != "Execute on Each Line")
			{
				code += callString.Indent(level) + "\r\n";
			}
			else
			{
				// Custom code before and after the loop is written verbatim, without indentation.
				code += m_Node.AttributeValue("multiRowPreviousCode") + "\r\n";
				if (forceGridLoad)
				{
					// With a forced grid load the loop runs over the in-memory &GridRows
					// collection and tests &GridRow.Selected; otherwise it runs over the grid
					// lines and tests &Selected.
					code += "For &GridRow in &GridRows".Indent(level) + "\r\n";
					level++;
					if (m_Node.AttributeValue("selectRows") == "Selected Rows")
					{
						code += "If &GridRow.Selected = Boolean.True".Indent(level) + "\r\n";
						level++;
					}
					else if (m_Node.AttributeValue("selectRows") == "Unselected Rows")
					{
						code += "If &GridRow.Selected = Boolean.False".Indent(level) + "\r\n";
						level++;
					}
					code += callString.Indent(level) + "\r\n";
					// The EndIf is needed only when one of the two If filters above was opened.
					if (m_Node.AttributeValue("selectRows") == "Selected Rows" || m_Node.AttributeValue("selectRows") == "Unselected Rows")
					{
						level--;
						code += "EndIf".Indent(level) + "\r\n";
					}
					level--;
					code += "EndFor".Indent(level) + "\r\n";
				}
				else
				{
					code += "For Each Line".Indent(level) + "\r\n";
					level++;
					if (m_Node.AttributeValue("selectRows") == "Selected Rows")
					{
						code += "If &Selected = Boolean.True".Indent(level) + "\r\n";
						level++;
					}
					else if (m_Node.AttributeValue("selectRows") == "Unselected Rows")
					{
						code += "If &Selected = Boolean.False".Indent(level) + "\r\n";
						level++;
					}
					code += callString.Indent(level) + "\r\n";
					if (m_Node.AttributeValue("selectRows") == "Selected Rows" || m_Node.AttributeValue("selectRows") == "Unselected Rows")
					{
						level--;
						code += "EndIf".Indent(level) + "\r\n";
					}
					level--;
					code += "EndFor".Indent(level) + "\r\n";
				}
				code += m_Node.AttributeValue("multiRowPostCode") + "\r\n";
			}
			// Grid rows are cleared only with forceGridLoad, and this happens inside the If block
			// when a selection check is open.
			if (forceGridLoad && m_Node.AttributeValue("clearRowSelectionAfterExecution").ToLower() == "true")
			{
				code += "Do 'ClearGridRows'\r\n";
			}
			if (mustCheckIfNoWasSelected)
			{
				code += "\r\n";
				// Else and EndIf are written at depth 0 and the message at depth 1, matching the
				// top-level If opened above.
				code += "Else\r\n";
				if (m_Node.AttributeValue("selectRows") == "Selected Rows")
				{
					code += ("Msg(\"" + GlobalWorkWithConfig.Config.Label("MultiRowNonSelectedError") + "\")").Indent(1) + "\r\n";
				}
				else
				{
					code += ("Msg(\"" + GlobalWorkWithConfig.Config.Label("MultiRowNonUnselectedError") + "\")").Indent(1) + "\r\n";
				}
				code += "EndIf";
			}
			return code;
		}

		public override string MultiRowPostCode(bool hasMultiRowActionsWithSelectionRow, bool forceGridLoad, bool needGridState)

		{
			// Returns no post code; all trailing code is produced inside MultiRowEvent.
			return "";
		}

		public override string LinkString()

		{
			// A preset link string wins; otherwise one is built from the call type and the
			// parameters.
			string linkString = m_LinkString;

			if (linkString == string.Empty)
			{
				string parameters = "";
				if (m_Node != null)
				{
					// Events and subroutines get no parameters here.
					if (m_CallType != "Event" && m_CallType != "Subroutine")
					{
						parameters = m_Node.CommaList("parameters/parameter", "");
						string rowString = "";
						if (m_SaveRows == "SDT as First Parameter")
						{
							if (m_Node.AttributeValue("selectRows") == "All Rows")
							{
								rowString = "&GridRows";
							}
							else if (m_Node.AttributeValue("selectRows") == "Selected Rows")
							{
								rowString = "&SelectedRows";
							}
							else
							{
								rowString = "&UnselectedRows";
							}
							// Example: rowString &SelectedRows and parameters X give
							// '&SelectedRows ,X'; with no parameters the result is just
							// '&SelectedRows'.
							parameters = rowString + (parameters != string.Empty && rowString != string.Empty ? " ," : "") + parameters;
						}
					}
				}
				linkString = Global.LinkString(m_CallType, m_GxObject, m_ExternalObject, m_Subroutine, m_Event, parameters);
			}
			return linkString;
		}

    }

}
