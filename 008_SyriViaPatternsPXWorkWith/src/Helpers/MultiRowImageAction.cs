using System;
using System.Xml;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Objects;
using Artech.Udm.Framework;
using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Patterns.PXWorkWith.Helpers
{
	/// <summary>
	/// Image action that runs over several grid rows; the "saveRows" setting decides whether rows
	/// are handed over as a collection or the call is repeated per line.
	/// </summary>
	public class MultiRowImageAction : ImageAction
	{
		XmlNode m_AttributesNode;
		string m_SaveRows;

		internal MultiRowImageAction(XmlNode aNode, XmlNode attributesNode, string containerName, KBModel model)
			: base(aNode, model)
		{
			m_AttributesNode = attributesNode;
			m_SaveRows = Global.AttributeValue(aNode, "saveRows");
		}

		/// <summary>
		/// Emits the code that must run before the multi-row call so the row collections it reads
		/// are filled. Returns an empty string when there is nothing to save.
		/// </summary>
		public override string MultiRowPreviousCode(bool hasMultiRowActionsWithSelectionRow, bool forceGridLoad, bool needGridState)
		{
			string lcOut = "";

			if (forceGridLoad)
			{
				// A row-selection condition or custom save code needs the generated save
				// subroutine instead of the stock 'SaveGridRows' or 'SaveGridState' calls.
				if (Global.AttributeValue(m_Node, "conditionRowSelection") != string.Empty ||
					Global.AttributeValue(m_Node, "previousCodeGridSave") != string.Empty)
				{
					lcOut += GlobalWW.SaveGridSubrutine(m_AttributesNode, ContainerName, hasMultiRowActionsWithSelectionRow, forceGridLoad,
						Global.AttributeValue(m_Node, "previousCodeGridSave"), Global.AttributeValue(m_Node, "conditionRowSelection"));
				}
				else
				{
					lcOut += !needGridState ? "Do 'SaveGridRows'\r\n\r\n" : "Do 'SaveGridState'\r\n\r\n";
				}
			}
			else
			{
				if (needGridState)
				{
					lcOut += "Do 'SaveGridState'\r\n";
				}
				// Per-line execution walks the grid directly, so the rows are not saved into a
				// collection first.
				if (m_SaveRows != "Execute on Each Line")
				{
					lcOut += "Do 'SaveGridRows'\r\n\r\n";
				}
			}
			// The chosen rows are serialized to XML and stored under 'SelectedRows' for the called
			// object to read back.
			if (m_SaveRows == "SDT in WebSession")
			{
				if (Global.AttributeValue(m_Node, "selectRows") == "All Rows")
				{
					lcOut += "&cSelectedRows = &GridRows.ToXML()\r\n";
				}
				else if (Global.AttributeValue(m_Node, "selectRows") == "Selected Rows")
				{
					lcOut += "&cSelectedRows = &SelectedRows.ToXML()\r\n";
				}
				else
				{
					lcOut += "&cSelectedRows = &UnselectedRows.ToXML()\r\n";
				}
				lcOut += "PPEXE_AcSUV02.Call(&Pgmname ,'SelectedRows' ,&cSelectedRows )\r\n\r\n";
			}

			return lcOut;
		}

		/// <summary>
		/// Builds the event body. Opened blocks are closed in reverse order, and indentLevel
		/// returns to where it started so the trailing Else lines up with the first If.
		/// </summary>
		public override string MultiRowEvent(string callString, bool forceGridLoad)
		{
			int indentLevel = 0;
			string lcOut = "";
			bool selectedError = false;
			// "All Rows" never gets the empty-selection check, because there is no selection to
			// miss.
			if (Global.AttributeValue(m_Node, "errorIfNoSelected").ToLower() == "true" && Global.AttributeValue(m_Node, "selectRows") != "All Rows")
			{
				if (Global.AttributeValue(m_Node, "selectRows") == "Selected Rows")
				{
					lcOut += "Do 'Check Selected Rows'\r\n";
				}
				else
				{
					lcOut += "Do 'Check Unselected Rows'\r\n";
				}
				// &SelectedError is expected to be set by the check subroutine just emitted; the
				// whole action is then wrapped in this If.
				lcOut += @"If not &SelectedError" + "\r\n";
				indentLevel += 1;

				selectedError = true;
			}
			if (m_SaveRows != "Execute on Each Line")
			{
				lcOut += callString.Indent(indentLevel) + "\r\n";
			}
			else
			{
				lcOut += Global.AttributeValue(m_Node, "multiRowPreviousCode") + "\r\n";

				// When the grid is force-loaded, rows come from the &GridRows collection;
				// otherwise the grid's own lines are walked with For Each Line.
				if (forceGridLoad)
				{
					lcOut += "For &GridRow in &GridRows".Indent(indentLevel) + "\r\n";
					indentLevel++;
					if (Global.AttributeValue(m_Node, "selectRows") == "Selected Rows")
					{
						lcOut += "If &GridRow.Selected = Boolean.True".Indent(indentLevel) + "\r\n";
						indentLevel++;
					}
					else if (Global.AttributeValue(m_Node, "selectRows") == "Unselected Rows")
					{
						lcOut += "If &GridRow.Selected = Boolean.False".Indent(indentLevel) + "\r\n";
						indentLevel++;
					}
					if (Global.AttributeValue(m_Node, "executeCondition") != string.Empty)
					{
						lcOut += ("If " + Global.AttributeValue(m_Node, "executeCondition")).Indent(indentLevel) + "\r\n";
						indentLevel++;
					}
					lcOut += callString.Indent(indentLevel) + "\r\n";
					if (Global.AttributeValue(m_Node, "executeCondition") != string.Empty)
					{
						indentLevel--;
						lcOut += "EndIf".Indent(indentLevel) + "\r\n";
					}
					// Closes the selection If only when one was opened.
					if (Global.AttributeValue(m_Node, "selectRows") == "Selected Rows" || Global.AttributeValue(m_Node, "selectRows") == "Unselected Rows")
					{
						indentLevel--;
						lcOut += "EndIf".Indent(indentLevel) + "\r\n";
					}
					indentLevel--;
					lcOut += "EndFor".Indent(indentLevel) + "\r\n";
				}
				else
				{
					lcOut += "For Each Line".Indent(indentLevel) + "\r\n";
					indentLevel++;
					if (Global.AttributeValue(m_Node, "selectRows") == "Selected Rows")
					{
						lcOut += "If &Selected = Boolean.True".Indent(indentLevel) + "\r\n";
						indentLevel++;
					}
					else if (Global.AttributeValue(m_Node, "selectRows") == "Unselected Rows")
					{
						lcOut += "If &Selected = Boolean.False".Indent(indentLevel) + "\r\n";
						indentLevel++;
					}
					if (Global.AttributeValue(m_Node, "executeCondition") != string.Empty)
					{
						lcOut += ("If " + Global.AttributeValue(m_Node, "executeCondition")).Indent(indentLevel) + "\r\n";
						indentLevel++;
					}
					lcOut += callString.Indent(indentLevel) + "\r\n";
					if (Global.AttributeValue(m_Node, "executeCondition") != string.Empty)
					{
						indentLevel--;
						lcOut += "EndIf".Indent(indentLevel) + "\r\n";
					}
					if (Global.AttributeValue(m_Node, "selectRows") == "Selected Rows" || Global.AttributeValue(m_Node, "selectRows") == "Unselected Rows")
					{
						indentLevel--;
						lcOut += "EndIf".Indent(indentLevel) + "\r\n";
					}
					indentLevel--;
					lcOut += "EndFor".Indent(indentLevel) + "\r\n";
				}

				lcOut += Global.AttributeValue(m_Node, "multiRowPostCode") + "\r\n";
			}
			if (forceGridLoad)
			{
				// Clearing the selection only applies to force-loaded grids, where the selection
				// lives in the saved rows.
				if (Global.AttributeValue(m_Node, "clearRowSelectionAfterExecution").ToLower() == "true")
				{
					lcOut += "Do 'ClearGridRows'\r\n";
				}
			}
			if (selectedError)
			{
				lcOut += "\r\n";
				lcOut += "Else\r\n";
				if (Global.AttributeValue(m_Node, "selectRows") == "Selected Rows")
				{
					// Msg is emitted with the label text inside double quotes as it stands, so a
					// double quote in the label would break the generated string.
					lcOut += (@"Msg(""" + GlobalWorkWithConfig.Config.Label("MultiRowNonSelectedError") + @""")").Indent(1) + "\r\n";
				}
				else
				{
					lcOut += (@"Msg(""" + GlobalWorkWithConfig.Config.Label("MultiRowNonUnselectedError") + @""")").Indent(1) + "\r\n";
				}
				lcOut += "EndIf";
			}

			return lcOut;
		}

		/// <summary>
		/// Multi-row image actions emit no code after the call.
		/// </summary>
		public override string MultiRowPostCode(bool hasMultiRowActionsWithSelectionRow, bool forceGridLoad, bool needGridState)
		{
			return "";
		}

		public override string LinkString()
		{
			// An explicit link string set on the action takes precedence; one is built only when
			// it is empty.
			string lcOut = m_LinkString;
			if (lcOut == string.Empty)
			{
				string lcParms = "";
				// Events and subroutines take no parameter list here.
				if ((m_Node != null) && (m_CallType != "Event") && (m_CallType != "Subroutine"))
				{
					lcParms = Global.CommaList(m_Node, @"parameters/parameter", "");
					{
						string lcSDTName = "";
						if (m_SaveRows == "SDT as First Parameter")
						{
							if (Global.AttributeValue(m_Node, "selectRows") == "All Rows")
							{
								lcSDTName = "&GridRows";
							}
							else if (Global.AttributeValue(m_Node, "selectRows") == "Selected Rows")
							{
								lcSDTName = "&SelectedRows";
							}
							else
							{
								lcSDTName = "&UnselectedRows";
							}
							// The rows collection becomes the first parameter, followed by a comma
							// only when other parameters exist. For example "&SelectedRows" plus
							// "&A, &B" gives "&SelectedRows ,&A, &B".
							lcParms = lcSDTName + (((lcParms != string.Empty) && (lcSDTName != string.Empty)) ? " ," : "") + lcParms;
						}
					}
				}

				lcOut = Global.LinkString(m_CallType, m_GxObject, m_ExternalObject, m_Subroutine, m_Event, lcParms, m_Model);
			}

			return lcOut;
		}
	}

}
