/*
 * Builds combo-box actions from XML pattern settings and emits their generated code as text.
 * ComboActions turns one comboActions node into an ordered list of ComboAction items. It then
 * produces that combo's variable, its HTML control, its Load code and its Click event.
 * CombosActions holds several ComboActions lists, renders them together in one table, and answers
 * each Has... or UseMultiRowSDT query by checking every list until one returns true. Names and the
 * empty-item caption are fixed in the ComboActions constructor and reused by every later generator
 * call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using Artech.Architecture.Common.Objects;
using Artech.Common.Diagnostics;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Helpers;
using Artech.Udm.Framework;
using SyriVia.Patterns.PXTools;
using SyriVia.Patterns.PXTools.Helper;
using SyriVia.Patterns.PXWorkWith.Helpers;

namespace SyriVia.Patterns.PXWorkWith.Helpers
{

	/// <summary>
	/// One combo control whose items are ComboAction entries; list order is the order of items in
	/// the HTML, in Load and in the Click event's cases.
	/// </summary>
	public class ComboActions : IEnumerable
	{
		private KBModel m_Model;
		private ArrayList m_List = new ArrayList();
		private XmlNode m_Node;
		/// <summary>
		/// Variable name with the "&amp;" prefix; used wherever the generated code refers to the
		/// control.
		/// </summary>
		private string m_ControlName;
		private string m_VariableName;
		/// <summary>
		/// Caption of the leading item, whose value is the empty string.
		/// </summary>
		private string m_EmptyItemText;

		/// <summary>
		/// Derives the names first, because each action's name is built from m_VariableName while
		/// the child action nodes are read.
		/// </summary>
		public ComboActions(XmlNode node, KBModel model)
		{
			m_Node = node;
			// Example: if Global.NodeName(node) returns "Acts", the variable is "CBAActs" and the
			// control is "&CBAActs".
			m_VariableName = @"CBA" + Global.NodeName(node);
			m_ControlName = "&" + m_VariableName;
			// The literal "<default>" selects the configured "SelectComboAction" label; any other
			// value is used as the caption verbatim.
			if (Global.AttributeValue(node, "emptyItemText") == "<default>")
			{
				m_EmptyItemText = GlobalWorkWithConfig.Config.Label("SelectComboAction");
			}
			else
			{
				m_EmptyItemText = Global.AttributeValue(node, "emptyItemText");
			}

			m_Model = model;
			foreach (XmlNode actionNode in node.SelectNodes("action"))
			{
				// With the example above, an action node named "Del" gets the name "CBAActs_Del";
				// that name is the item value tested in the generated Do Case.
				string name = m_VariableName + "_" + Global.NodeName(actionNode);
				this.Add(ComboAction.CreateComboAction(name, actionNode, m_Model));
			}

		}
		public ComboAction this[int index]
		{
			get
			{
				// The cast throws InvalidCastException if something other than a ComboAction was
				// stored at that index.
				return ((ComboAction)(this.m_List[index]));
			}
			set
			{
				this.m_List[index] = value;
			}
		}

		/// <summary>
		/// Returns true at the first MultiRowComboAction and false for an empty list.
		/// </summary>
		public bool HasMultiRowActions()
		{
			foreach (ComboAction actions in this)
			{
				if (actions is MultiRowComboAction)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// A multi-row action needs row selection if any one of these holds: it does not use "All
		/// Rows", it forces row selection, or one of its parameters is named "&amp;selected" in any
		/// letter case.
		/// </summary>
		public bool HasMultiRowActionsWithSelectionRows()
		{
			foreach (ComboAction actions in this)
			{
				if (actions is MultiRowComboAction)
				{
					if (Global.AttributeValue(actions.m_Node, "selectRows") != "All Rows") return true;
					if (Global.AttributeValue(actions.m_Node, "forceRowSelection").ToLower() == "true") return true;
					foreach (XmlNode param in actions.Node.SelectNodes("parameters/parameter"))
					{
						if (Global.NodeName(param).ToLower() == "&selected")
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		public bool HasMultiRowActionsWithSelectionRowsWithNonSelectedError()
		{
			foreach (ComboAction action in this)
			{
				// Only "Selected Rows" actions with errorIfNoSelected set to true count; the
				// "Unselected Rows" case is answered by
				// HasMultiRowActionsWithSelectionRowsWithNonUnselectedError.
				if ((action is MultiRowComboAction) && (Global.AttributeValue(action.m_Node, "selectRows") == "Selected Rows") &&
					(Global.AttributeValue(action.m_Node, "errorIfNoSelected").ToLower() == "true"))
				{
					return true;
				}
			}
			return false;
		}

		public bool HasMultiRowActionsWithClearSelectionRows()
		{
			foreach (ComboAction action in this)
			{
				if (action is MultiRowComboAction && Global.AttributeValue(action.m_Node, "clearRowSelectionAfterExecution").ToLower() == "true")
				{
					return true;
				}
			}
			return false;
		}

		public bool HasMultiRowActionsWithSelectionRowsWithNonUnselectedError()
		{
			foreach (ComboAction action in this)
			{
				if ((action is MultiRowComboAction) && (Global.AttributeValue(action.m_Node, "selectRows") == "Unselected Rows") &&
					(Global.AttributeValue(action.m_Node, "errorIfNoSelected").ToLower() == "true"))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// True when some multi-row action uses any saveRows mode other than "Execute on Each
		/// Line", which is the mode that runs the call line by line.
		/// </summary>
		public bool UseMultiRowSDT()
		{
			foreach (ComboAction action in this)
			{
				if ((action is MultiRowComboAction) && (Global.AttributeValue(action.Node, "saveRows") != "Execute on Each Line"))
				{
					return true;
				}
			}
			return false;
		}

		public bool HasActionConditions()
		{
			foreach (ComboAction action in this)
			{
				if (action.Condition != "")
				{
					return true;
				}
			}
			return false;
		}

		public bool HasActionConditionsOnLoad()
		{
			foreach (ComboAction action in this)
			{
				if (action.HasConditionOnLoad())
				{
					return true;
				}
			}
			return false;
		}

		public bool HasRowSelectedControl()
		{
			foreach (ComboAction action in this)
			{
				if (action.CheckRowSelected)
				{
					return true;
				}
			}
			return false;			
		}

		public string PostCodeToHtml()
		{
			string result = "";
			foreach (ComboAction action in this)
			{
				result += action.PostCodeToHtml();
			}
			return result;
		}

		/// <summary>
		/// Declares one variable per combo, based on the "ObjectName" domain.
		/// </summary>
		public void AddVar(ObjectVariables vars)
		{
			vars.AddBasedOnDomain(m_VariableName, "Combo Actions", "ObjectName");
		}

		/// <summary>
		/// The first combo value is the empty key with the empty-item caption, followed by one
		/// (name, caption) pair per action. The combo settings are then passed as attributes of a
		/// form variable.
		/// </summary>
		public string ToHtml()
		{
			string result = "";
			HtmlControlCombobox combo = new HtmlControlCombobox();
			combo.ControlValues.Add("", m_EmptyItemText);
			foreach (ComboAction combosActions in this)
			{
				combo.ControlValues.Add(combosActions.Name, combosActions.Caption);
			}

			{
				string styleClass = Global.ComboActionsClass(m_Node);
				Dictionary<String, Object> attributes = new Dictionary<String, Object>();
				combo.AddToDictionary(attributes);
				result += WebForm.Variable(m_ControlName, styleClass, null, attributes);
			}
			return result;
		}

		public string SecurityFunction()
		{
			string result = "";
			foreach (ComboAction action in this)
			{
				result += action.SecurityFunction();
			}
			return result;
		}

		/// <summary>
		/// Emits code only when at least one action has a condition evaluated on load; otherwise it
		/// returns an empty string and no Load code is generated.
		/// </summary>
		public string Load()
		{
			string result = "";
			bool hasCondition = false;
			foreach (ComboAction action in this)
			{
				if ((action.Condition != string.Empty) && (action.HasConditionOnLoad()))
				{
					hasCondition = true;
					break;
				}
			}
			if (hasCondition)
			{
				// Clears the control and re-adds the empty item first, because every item is added
				// again below.
				result +=
					m_ControlName + ".Clear()\r\n" +
					m_ControlName + ".AddItem(\"\",\"" + m_EmptyItemText + "\")\r\n";
				foreach (ComboAction action in this)
				{
					result += "// Load for " + action.Name + " action.\r\n";
					string conditionString = "";
					string normalResult = m_ControlName + ".AddItem(\"" + action.Name + "\",\"" + action.Caption + "\")\r\n";
					// Only actions with an on-load condition are wrapped by
					// ActionSecurity.SecurityCheckStatement; every other action gets the plain
					// AddItem line.
					if ((action.Condition != string.Empty) && (action.HasConditionOnLoad()))
					{
						result += ActionSecurity.SecurityCheckStatement(action.Condition, action.PreviousCode, normalResult, conditionString);
					}
					else
					{
						result += normalResult;
					}
				}
			}
			return result;
		}

		public string Event()
		{
			// Default flags: no row selection, back link enabled, no forced grid load, no grid
			// state.
			return Event(false, true, false, false, false);
		}

		/// <summary>
		/// Builds one Click event with a Do Case over the control's value: one Case per action,
		/// comparing against its name, with the action's own Event code as the body. After EndCase
		/// the control is reset with SetEmpty. Each action's PostCodeEvent is appended after
		/// EndEvent, outside the event block.
		/// </summary>
		public string Event(bool hasMultiRowActionsWithSelectionRow, bool backLinkEnabled, bool hasRowSelection, bool forceGridLoad, bool needGridState)
		{	
			int indentLevel = 1;
			string result = "\r\nEvent " + m_ControlName + ".Click\r\n";
			result += "Do Case".Indent(indentLevel) + "\r\n";
			foreach (ComboAction combosActions in this)
			{
				result +=
					("   Case " + m_ControlName + " = \"" + combosActions.Name + "\"").Indent(indentLevel) + "\r\n" +
					combosActions.Event(hasMultiRowActionsWithSelectionRow, backLinkEnabled, hasRowSelection, forceGridLoad, needGridState).Indent(indentLevel) + "\r\n";
			}
			result += "EndCase".Indent(indentLevel) + "\r\n";
			result += (m_ControlName + ".SetEmpty()").Indent(indentLevel) + "\r\n";
			result += "EndEvent";
			foreach (ComboAction action in this)
			{
				result += action.PostCodeEvent();
			}

			return result;
		}


		// Interfaz para soportar los foreach
		public IEnumerator GetEnumerator()
		{
			// Enumerates the underlying ArrayList; adding or removing items during a foreach
			// throws InvalidOperationException.
			return this.m_List.GetEnumerator();
		}
		public int Count
		{
			get
			{
				return this.m_List.Count;
			}
		}
		// Metodos del ArrayList
		public int Add(ComboAction value)
		{
			return this.m_List.Add(value);
		}
		public void Insert(int index, ComboAction value)
		{
			this.m_List.Insert(index, value);
		}
		public bool Contains(ComboAction value)
		{
			return this.m_List.Contains(value);
		}
		public int IndexOf(ComboAction value)
		{
			return this.m_List.IndexOf(value);
		}
		public void Clear()
		{
			this.m_List.Clear();
		}
		public void Remove(ComboAction value)
		{
			this.m_List.Remove(value);
		}
		public void RemoveAt(int index)
		{
			this.m_List.RemoveAt(index);
		}

		public XmlNode Node
		{
			get
			{
				return m_Node;
			}
		}
	}

	/// <summary>
	/// Several ComboActions groups; its queries and generators run over every group in list order.
	/// </summary>
	public class CombosActions : IEnumerable
	{
		private ArrayList m_List = new ArrayList();
		private KBModel m_Model;

		public CombosActions(KBModel model)
		{
			m_Model = model;
		}

		/// <summary>
		/// A null parent yields an empty collection; each "comboActions" child becomes one group.
		/// </summary>
		public CombosActions(XmlNode parent, KBModel model)
		{
			if (parent != null)
			{
				foreach (XmlNode node in parent.SelectNodes("comboActions"))
				{
					Add(new ComboActions(node, model));
				}
			}
			m_Model = model;
		}

		public ComboActions this[int index]
		{
			get
			{
				return ((ComboActions)(this.m_List[index]));

			}
			set
			{
				this.m_List[index] = value;
			}
		}

		/// <summary>
		/// Collects groups from whatever nodes nodePath selects relative to node, rather than only
		/// the "comboActions" children.
		/// </summary>
		public static CombosActions AllCombosActions(XmlNode node, string nodePath, KBModel model)
		{
			CombosActions cbs = new CombosActions(model);
			foreach (XmlNode tabNode in node.SelectNodes(nodePath))
			{
				cbs.Add(new ComboActions(tabNode, model));
			}
			return cbs;
		}

		/// <summary>
		/// True if any group reports a multi-row action. The query methods that follow use the same
		/// any-group rule with their own ComboActions counterparts.
		/// </summary>
		public bool HasMultiRowActions()
		{
			foreach (ComboActions comboActions in this)
			{
				if (comboActions.HasMultiRowActions())
				{
					return true;
				}
			}
			return false;
		}

		public bool HasMultiRowActionsWithSelectionRows()
		{
			foreach (ComboActions comboActions in this)
			{
				if (comboActions.HasMultiRowActionsWithSelectionRows())
				{
					return true;
				}
			}
			return false;
		}

		public bool HasMultiRowActionsWithSelectionRowsWithNonSelectedError()
		{
			foreach (ComboActions comboActions in this)
			{
				if (comboActions.HasMultiRowActionsWithSelectionRowsWithNonSelectedError())
				{
					return true;
				}
			}
			return false;
		}

		public bool HasMultiRowActionsWithClearSelectionRows()
		{
			foreach (ComboActions comboActions in this)
			{
				if (comboActions.HasMultiRowActionsWithClearSelectionRows())
				{
					return true;
				}
			}
			return false;
		}

		public bool HasMultiRowActionsWithSelectionRowsWithNonUnselectedError()
		{
			foreach (ComboActions comboActions in this)
			{
				if (comboActions.HasMultiRowActionsWithSelectionRowsWithNonUnselectedError())
				{
					return true;
				}
			}
			return false;
		}

		public bool UseMultiRowSDT()
		{
			foreach (ComboActions comboActions in this)
			{
				if (comboActions.UseMultiRowSDT())
				{
					return true;
				}
			}
			return false;
		}

		public bool HasActionConditions()
		{
			foreach (ComboActions comboActions in this)
			{
				if (comboActions.HasActionConditions())
				{
					return true;
				}
			}
			return false;
		}

		public bool HasActionConditionsOnLoad()
		{
			foreach (ComboActions comboActions in this)
			{
				if (comboActions.HasActionConditionsOnLoad())
				{
					return true;
				}
			}
			return false;
		}
		
		public bool HasRowSelectedControl()
		{
            foreach (ComboActions comboActions in this)
            {
                if (comboActions.HasRowSelectedControl())
                {
                    return true;
                }
            }
            return false;
		}

		public string PostCodeToHtml()
		{
			string result = "";
			foreach (ComboActions comboActions in this)
			{
				result += comboActions.PostCodeToHtml();
			}
			return result;
		}

		/// <summary>
		/// Delegates to each group, so one variable is declared per combo.
		/// </summary>
		public void AddVars(ObjectVariables vars)
		{
			foreach (ComboActions comboActions in this)
			{
				comboActions.AddVar(vars);
			}
		}

		/// <summary>
		/// Renders a borderless table with one row per group. A non-empty description becomes a
		/// label above the combo ("Top") or in a cell to its left ("Left"); any other position
		/// shows no label.
		/// </summary>
		public string ToHtml()
		{
			string result = PXTForm.BeginTable("", "", 0, 0, "none", 0);
			foreach (ComboActions comboActions in this)
			{
				result += "<TR><TD>";
				string txtPosition = Global.ComboActionsDescriptionPosition(comboActions.Node);
				if (Global.NodeDescription(comboActions.Node) != string.Empty)
				{
					switch (txtPosition)
					{
						case "Top":
							// For "Top", this closes the first cell and opens a nested table whose
							// first row holds the label. The combo goes into the second row, and
							// the nested table is closed after the combo is rendered.
							result +=
								"</TD><TD>" +
								PXTForm.BeginTable("", "", 0, 0, "", 0) +
								"<TR><TD>" +
								PXTForm.TextBlock(Global.TextBlockName(comboActions.Node), Global.NodeDescription(comboActions.Node), Global.ComboActionsLabelClass(comboActions.Node)) +
								"</TD></TR><TR><TD>";
							break;
						case "Left":
							result +=
								PXTForm.TextBlock(Global.TextBlockName(comboActions.Node), Global.NodeDescription(comboActions.Node), Global.ComboActionsLabelClass(comboActions.Node)) +
								"</TD><TD>";
							break;
					}
				}

				result += comboActions.ToHtml();
				// Only the "Top" layout opened a nested table, so it is the only one that needs
				// closing here.
				if (Global.NodeDescription(comboActions.Node) != string.Empty)
				{
					switch (txtPosition)
					{
						case "Top":
							result += "</TD></TR>" + WebForm.EndTable();
							break;
					}
				}
				result += "</TD></TR>";
			}
			result += WebForm.EndTable();
			return result;
		}

		// Interfaz para soportar los foreach
		public IEnumerator GetEnumerator()
		{
			return this.m_List.GetEnumerator();
		}
		public int Count
		{
			get
			{
				return this.m_List.Count;
			}
		}
		// Metodos del ArrayList
		public int Add(ComboActions value)
		{
			return this.m_List.Add(value);
		}
		public void Insert(int index, ActionButton value)
		{
			this.m_List.Insert(index, value);
		}
		public bool Contains(ActionButton value)
		{
			return this.m_List.Contains(value);
		}
		public int IndexOf(ActionButton value)
		{
			return this.m_List.IndexOf(value);
		}
		public void Clear()
		{
			this.m_List.Clear();
		}
		public void Remove(ActionButton value)
		{
			this.m_List.Remove(value);
		}
		public void RemoveAt(int index)
		{
			this.m_List.RemoveAt(index);
		}

	}
}
