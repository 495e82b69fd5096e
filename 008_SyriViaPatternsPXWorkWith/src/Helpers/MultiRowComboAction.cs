using System;
using System.Xml;

using Artech.Architecture.Common.Descriptors;
using Artech.Architecture.Common.Objects;
using Artech.Common.Helpers;
using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Patterns.PXWorkWith.Helpers
{
    /// <summary>
    /// Combo action whose generated code runs over several grid rows, controlled by the saveRows
    /// and selectRows attributes of its node.
    /// </summary>
    public class MultiRowComboAction : ComboAction

    {
        private XmlNode m_AttributesNode;
		private string m_SaveRows;

        internal MultiRowComboAction(string aName, XmlNode aNode, KBModel model)
            : base(aName, aNode, model)

        {
			m_AttributesNode = aNode.SelectSingleNode("ancestor::*[layouts][1]/layouts/layout[@platform='Web']/attributes");
			m_SaveRows = aNode.AttributeValue("saveRows");
        }

		/// <summary>
		/// Builds the code emitted before the action runs: it saves grid rows or state, and for
		/// "SDT in WebSession" it also stores the chosen rows in the web session.
		/// </summary>
		public override string MultiRowPreviousCode(bool hasMultiRowActionsWithSelectionRow, bool forceGridLoad, bool needGridState)

		{
			string __Code = "";

			if (forceGridLoad)
			{
				// A row-selection condition or custom pre-save code needs the generated save
				// subroutine instead of the fixed 'SaveGridState' or 'SaveGridRows' calls.
				if (m_Node.AttributeValue("conditionRowSelection") != string.Empty || m_Node.AttributeValue("previousCodeGridSave") != string.Empty)
				{
					__Code += GlobalWW.SaveGridSubrutine(m_AttributesNode, ContainerName, hasMultiRowActionsWithSelectionRow, forceGridLoad, m_Node.AttributeValue("previousCodeGridSave"), m_Node.AttributeValue("conditionRowSelection"));
				}
				else if (needGridState)
				{
					__Code += "Do 'SaveGridState'\r\n\r\n";
				}
				else
				{
					__Code += "Do 'SaveGridRows'\r\n\r\n";
				}
			}
			else
			{
				// "Execute on Each Line" walks the grid lines directly, so the rows are not saved
				// first.
				if (m_SaveRows != "Execute on Each Line")
				{
					__Code += "Do 'SaveGridRows'\r\n\r\n";
				}
			}
			if (m_SaveRows == "SDT in WebSession")
			{
				if (m_Node.AttributeValue("selectRows") == "All Rows")
				{
					__Code += "&cSelectedRows = &GridRows.ToXML()\r\n";
				}
				else if (m_Node.AttributeValue("selectRows") == "Selected Rows")
				{
					__Code += "&cSelectedRows = &SelectedRows.ToXML()\r\n";
				}
				else
				{
					__Code += "&cSelectedRows = &UnselectedRows.ToXML()\r\n";
				}
				__Code += "PPEXE_AcSUV02.Call(&Pgmname ,'SelectedRows' ,&cSelectedRows )\r\n\r\n";
			}

			return __Code;
		}

		/// <summary>
		/// Wraps callString in the loop, selection filter and optional no-selection check, so the
		/// opening If from the check is closed by the Else/EndIf at the end.
		/// </summary>
		public override string MultiRowEvent(string callString, bool forceGridLoad)

		{
			int __Tab = 0;
			string __Code = "";
			bool __NeedsCheckRowSelection = false;

			// With "All Rows" there is no selection to check, so errorIfNoSelected is ignored.
			if (m_Node.AttributeValue("errorIfNoSelected").ToLower() == "true" && m_Node.AttributeValue("selectRows") != "All Rows")
			{
				if (m_Node.AttributeValue("selectRows") == "Selected Rows")
				{
					__Code += "Do 'Check Selected Rows'\r\n";
				}
				else
				{
					__Code += "Do 'Check Unselected Rows'\r\n";
				}
				// __Tab is raised so the call is nested under this If; the Else branch below
				// closes it.
				__Code += "If not &SelectedError\r\n";
				__Tab++;
				__NeedsCheckRowSelection = true;
			}
			if (m_SaveRows != "Execute on Each Line")
			{
				__Code += callString.Indent(__Tab) + "\r\n";
			}
			else
			{
				__Code += m_Node.AttributeValue("multiRowPreviousCode") + "\r\n";
				// With a loaded grid the loop runs over the &GridRows collection and reads each
				// row's Selected flag; otherwise it runs For Each Line over the grid and reads
				// &Selected.
				if (forceGridLoad)
				{
					__Code += "For &GridRow in &GridRows".Indent(__Tab) + "\r\n";
					__Tab++;
					if (m_Node.AttributeValue("selectRows") == "Selected Rows")
					{
						__Code += "If &GridRow.Selected = Boolean.True".Indent(__Tab) + "\r\n";
						__Tab++;
					}
					else if (m_Node.AttributeValue("selectRows") == "Unselected Rows")
					{
						__Code += "If &GridRow.Selected = Boolean.False".Indent(__Tab) + "\r\n";
						__Tab++;
					}
					__Code += callString.Indent(__Tab) + "\r\n";
					// The EndIf is needed only when one of the two If filters above was opened.
					if (m_Node.AttributeValue("selectRows") == "Selected Rows" || m_Node.AttributeValue("selectRows") == "Unselected Rows")
					{
						__Tab--;
						__Code += "EndIf".Indent(__Tab) + "\r\n";
					}
					__Tab--;
					__Code += "EndFor".Indent(__Tab) + "\r\n";
				}
				else
				{
					__Code += "For Each Line".Indent(__Tab) + "\r\n";
					__Tab++;
					if (m_Node.AttributeValue("selectRows") == "Selected Rows")
					{
						__Code += "If &Selected = Boolean.True".Indent(__Tab) + "\r\n";
						__Tab++;
					}
					else if (m_Node.AttributeValue("selectRows") == "Unselected Rows")
					{
						__Code += "If &Selected = Boolean.False".Indent(__Tab) + "\r\n";
						__Tab++;
					}
					__Code += callString.Indent(__Tab) + "\r\n";
					if (m_Node.AttributeValue("selectRows") == "Selected Rows" || m_Node.AttributeValue("selectRows") == "Unselected Rows")
					{
						__Tab--;
						__Code += "EndIf".Indent(__Tab) + "\r\n";
					}
					__Tab--;
					__Code += "EndFor".Indent(__Tab) + "\r\n";
				}
				__Code += m_Node.AttributeValue("multiRowPostCode") + "\r\n";
			}
			if (forceGridLoad && m_Node.AttributeValue("clearRowSelectionAfterExecution").ToLower() == "true")
			{
				__Code += "Do 'ClearGridRows'\r\n";
			}
			// Closes the If from the selection check; the message depends on whether selected or
			// unselected rows were required.
			if (__NeedsCheckRowSelection)
			{
				__Code += "\r\n";
				__Code += "Else\r\n";
				if (m_Node.AttributeValue("selectRows") == "Selected Rows")
				{
					__Code += ("Msg(\"" + GlobalWorkWithConfig.Config.Label("MultiRowNonSelectedError") + "\")").Indent(1) + "\r\n";
				}
				else
				{
					__Code += ("Msg(\"" + GlobalWorkWithConfig.Config.Label("MultiRowNonUnselectedError") + "\")").Indent(1) + "\r\n";
				}
				__Code += "EndIf";
			}
			return __Code;
		}

		public override string MultiRowPostCode(bool hasMultiRowActionsWithSelectionRow, bool forceGridLoad, bool needGridState)

		{
			return "";
		}

		/// <summary>
		/// An explicit link string is returned unchanged; otherwise one is built, and for "SDT as
		/// First Parameter" the row collection goes before the node's own parameters.
		/// </summary>
		public override string LinkString()

		{
			string __retVal = m_LinkString;

			if (__retVal == string.Empty)
			{
				string __Parameters = "";
				if (m_Node != null)
				{
					// Events and subroutines take no parameter list, so none is built for them.
					if (m_CallType != "Event" && m_CallType != "Subroutine")
					{
						__Parameters = m_Node.CommaList("parameters/parameter", "");
						string __RecS = "";
						if (m_SaveRows == "SDT as First Parameter")
						{
							if (m_Node.AttributeValue("selectRows") == "All Rows")
							{
								__RecS = "&GridRows";
							}
							else if (m_Node.AttributeValue("selectRows") == "Selected Rows")
							{
								__RecS = "&SelectedRows";
							}
							else
							{
								__RecS = "&UnselectedRows";
							}
							// The " ," separator is added only when both parts are non-empty, e.g.
							// "&SelectedRows" and "&A" give "&SelectedRows ,&A".
							__Parameters = __RecS + (__Parameters != string.Empty && __RecS != string.Empty ? " ," : "") + __Parameters;
						}
					}
				}
				__retVal = Global.LinkString(m_CallType, m_GxObject, m_ExternalObject, m_Subroutine, m_Event, __Parameters);
			}
			return __retVal;
		}

    }

}
