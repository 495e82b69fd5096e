/*
 * Holds an ordered list of action buttons built from pattern "action" XML nodes and answers
 * questions about them for code generation. The constructors and the Add overloads filter the
 * nodes and turn each kept node into an ActionButton through ActionButton.CreateAction, using the
 * model and platform stored at construction. The Has and lookup methods scan the list in order and
 * stop at the first match. ToForm, ToMenuOptions and PostCodeToHtml join the output of every
 * button. The StandardActions flag, set after construction, decides whether a cancel action is
 * emitted by ToForm and counted by Count.
 */
using System;
using System.Collections;
using System.Xml;
using SyriVia.Patterns.PXTools.Helper;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Helpers;

namespace SyriVia.Patterns.PXWorkWith.Helpers {

public class ActionButtons: System.Collections.IEnumerable
{
    /// <summary>
    /// When false, cancel actions are left out of ToForm output on Web and out of Count; it starts
    /// false and changes only through StandardActions.
    /// </summary>
    private bool m_StandardActions;
    private KBModel m_Model;
    private Global.Platform m_Platform;

    /// <summary>
    /// Starts with an empty list; buttons are added later through the Add methods.
    /// </summary>
    public ActionButtons(KBModel model, Global.Platform platform)
        : this(new System.Collections.ArrayList(), model, platform)
    {
    }

    /// <summary>
    /// Reads action nodes from the given XML node and assumes the Web platform.
    /// </summary>
    public ActionButtons(System.Xml.XmlNode parent, KBModel model)
        : this(parent, model, Global.Platform.Web)
    {
    }

    public ActionButtons(System.Xml.XmlNode parent, KBModel model, Global.Platform platform)
    {
        m_Model = model;
        m_Platform = platform;
        System.Collections.ArrayList actions = new System.Collections.ArrayList();
        if (parent != null)
        {
            foreach (System.Xml.XmlNode node in parent.SelectNodes("action"))
            {
                actions.Add(node);
            }
            foreach (System.Xml.XmlNode node in parent.SelectNodes("*//action"))
            {
                actions.Add(node);
            }
        }
        // A null parent still goes through Add with an empty list, which leaves the button list
        // empty.
        Add(actions);
    }

    public ActionButtons(System.Xml.XmlNodeList actions, KBModel model)
        : this(Global.XmlNodeListToArrayList(actions), model, Global.Platform.Web)
    {
    }

    /// <summary>
    /// Every constructor ends here or in the XML-node constructor, and both pass their nodes
    /// through Add(ArrayList), which drops multi-row nodes.
    /// </summary>
    public ActionButtons(System.Collections.ArrayList actions, KBModel model, Global.Platform platform)
    {
        m_Model = model;
        m_Platform = platform;
        Add(actions);
    }

    public bool StandardActions
    {
        get { return m_StandardActions; }
        set { m_StandardActions = value; }
    }

    public bool HasCancelAction()
    {
        foreach (ActionButton action in this)
        {
            if (action.IsCancelAction())
                return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the first cancel action in list order, or null when there is none; HasCancelAction
    /// runs the same test and returns a bool.
    /// </summary>
    public ActionButton CancelAction()
    {
        foreach (ActionButton action in this)
        {
            if (action.IsCancelAction())
                return action;
        }
        return null;
    }

    public bool HasStopAction()
    {
        foreach (ActionButton action in this)
        {
            if (action.IsStopAction())
                return true;
        }
        return false;
    }

    public ActionButton StopAction()
    {
        foreach (ActionButton action in this)
        {
            if (action.IsStopAction())
                return action;
        }
        return null;
    }

    public bool HasEnterAction()
    {
        foreach (ActionButton action in this)
        {
            if (action.IsEnterAction())
                return true;
        }
        return false;
    }

    public ActionButton EnterAction()
    {
        foreach (ActionButton action in this)
        {
            if (action.IsEnterAction())
                return action;
        }
        return null;
    }

    public bool HasMultiRowActions()
    {
        foreach (ActionButton action in this)
        {
            if (action is MultiRowActionButton)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Reports whether any multi-row action makes users pick rows. For each such action it checks,
    /// in order, a selectRows value other than "All Rows", forceRowSelection equal to true in any
    /// letter case, and a parameter named "&amp;selected" in any case; the first hit returns true.
    /// </summary>
    public bool HasMultiRowActionsWithSelectionRows()
    {
        foreach (ActionButton action in this)
        {
            if (action is MultiRowActionButton)
            {
                if (Global.AttributeValue(action.m_Node, "selectRows") != "All Rows")
                    return true;
                if (Global.AttributeValue(action.m_Node, "forceRowSelection").ToLower() == "true")
                    return true;
                foreach (System.Xml.XmlNode parameter in action.Node.SelectNodes("parameters/parameter"))
                {
                    if (Global.NodeName(parameter).ToLower() == "&selected")
                        return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Only actions with selectRows exactly "Selected Rows" and errorIfNoSelected true count; the
    /// next method makes the same test for "Unselected Rows".
    /// </summary>
    public bool HasMultiRowActionsWithSelectionRowsWithNonSelectedError()
    {
        foreach (ActionButton action in this)
        {
            if ((action is MultiRowActionButton)
                && (Global.AttributeValue(action.m_Node, "selectRows") == "Selected Rows")
                && (Global.AttributeValue(action.m_Node, "errorIfNoSelected").ToLower() == "true"))
                return true;
        }
        return false;
    }

    public bool HasMultiRowActionsWithSelectionRowsWithNonUnselectedError()
    {
        foreach (ActionButton action in this)
        {
            if ((action is MultiRowActionButton)
                && (Global.AttributeValue(action.m_Node, "selectRows") == "Unselected Rows")
                && (Global.AttributeValue(action.m_Node, "errorIfNoSelected").ToLower() == "true"))
                return true;
        }
        return false;
    }

    public bool HasMultiRowActionsWithClearSelectionRows()
    {
        foreach (ActionButton action in this)
        {
            // Any multi-row action that clears its row selection after execution decides the
            // result.
            if ((action is MultiRowActionButton) && (Global.AttributeValue(action.m_Node, "clearRowSelectionAfterExecution").ToLower() == "true"))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Any saveRows value other than "Execute on Each Line" on a multi-row action turns this on,
    /// not just one named option.
    /// </summary>
    public bool UseMultiRowSDT()
    {
        foreach (ActionButton action in this)
        {
            if ((action is MultiRowActionButton) && (Global.AttributeValue(action.Node, "saveRows") != "Execute on Each Line"))
                return true;
        }
        return false;
    }

    public bool HasTrnModeActions()
    {
        foreach (ActionButton action in this)
        {
            if (action.IsTrnModeUserAction())
                return true;
        }
        return false;
    }

    /// <summary>
    /// Returns a new ArrayList, so changing it leaves this collection unchanged; the button objects
    /// themselves are shared.
    /// </summary>
    public System.Collections.ArrayList TrnModeActions()
    {
        System.Collections.ArrayList list = new System.Collections.ArrayList();
        foreach (ActionButton action in this)
        {
            if (action.IsTrnModeUserAction())
                list.Add(action);
        }
        return list;
    }

    /// <summary>
    /// An action counts as conditional when its Condition text is anything other than the empty
    /// string.
    /// </summary>
    public bool HasActionConditions()
    {
        foreach (ActionButton action in this)
        {
            if (action.Condition != "")
                return true;
        }
        return false;
    }

    public bool HasActionConditionsOnLoad()
    {
        foreach (ActionButton action in this)
        {
            if (action.HasConditionOnLoad())
                return true;
        }
        return false;
    }

    public bool HasRowSelectedControl()
    {
        foreach (ActionButton action in this)
        {
            if (action.CheckRowSelected)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Joins each button's post code in list order with no separator, unlike ToForm and
    /// ToMenuOptions, which end each entry with CRLF.
    /// </summary>
    public string PostCodeToHtml()
    {
        string code = "";
        foreach (ActionButton action in this)
        {
            code += action.PostCodeToHtml();
        }
        return code;
    }

    public string ToHtml()
    {
        return ToForm();
    }

    /// <summary>
    /// On Web the buttons are rendered as HTML. On other platforms each button's ToForm output is
    /// joined line by line and the StandardActions filter is not applied.
    /// </summary>
    public string ToForm()
    {
        string form = "";
        if (m_Platform == Global.Platform.Web)
        {
            string borderStyle = GlobalConfigGeneral.Config.Form("BorderProgrammingStyle");
            // With the PXTools border style the buttons sit in a one-row table, each in its own
            // themed cell; otherwise the HTML of the buttons is simply joined.
            if (borderStyle == "PXTools")
            {
                form += PXTForm.BeginTable("", GlobalWorkWithConfig.Config.Theme("ButtonsTable"), 0, 0, "none", 0);
                form += "<TR>";
            }
            foreach (ActionButton action in this)
            {
                // This reduces to: emit the button unless StandardActions is off and the button is
                // a cancel action. Example: with StandardActions false, Enter and Cancel buttons
                // produce only Enter's HTML.
                if ((!m_StandardActions && !action.IsCancelAction()) || m_StandardActions)
                {
                    if (borderStyle == "PXTools")
                    {
                        form += "<TD class=\"" + GlobalWorkWithConfig.Config.Theme("ButtonsCell") + "\">";
                    }
                    form += action.ToHtml() + "\r\n";
                    if (borderStyle == "PXTools")
                    {
                        form += "</TD>";
                    }
                }
            }
            if (borderStyle == "PXTools")
            {
                form += "</TR>";
                form += WebForm.EndTable();
            }
        }
        else
        {
            foreach (ActionButton action in this)
            {
                form += action.ToForm() + "\r\n";
            }
        }
        return form;
    }

    /// <summary>
    /// Builds a new standard "Search" button; it is neither taken from nor added to any list.
    /// </summary>
    public static ActionButton SearchAction(KBModel model, Global.Platform platform)
    {
        return ActionButton.StandardAction("Search", model, platform);
    }

    public string ToMenuOptions()
    {
        string options = "";
        foreach (ActionButton action in this)
        {
            options += action.ToMenuOptions() + "\r\n";
        }
        return options;
    }

    /// <summary>
    /// Returns the HTML of the first button whose InstanceName equals actionName exactly, or an
    /// empty string when none matches.
    /// </summary>
    public string ToHtml(string actionName)
    {
        foreach (ActionButton action in this)
        {
            if (action.InstanceName == actionName)
                return action.ToHtml();
        }
        return "";
    }

    public string ToHtmlInCell()
    {
        // ToHtml goes through ToForm, so on non-Web platforms this wraps form text rather than
        // HTML; an empty result is returned without the row and cell tags.
        string html = ToHtml();
        if (html != string.Empty)
        {
            html = "<TR><TD>\r\n" + html + "</TD></TR>";
        }
        return html;
    }

    #region Collections
    /// <summary>
    /// Stores every button in insertion order. The enumerator, indexer and list methods use it
    /// directly, so only Count applies the cancel-action rule.
    /// </summary>
    private System.Collections.ArrayList m_List = new System.Collections.ArrayList();

    //Implement IEnumerable.
    public System.Collections.IEnumerator GetEnumerator()
    {
        return m_List.GetEnumerator();
    }

    //Implement IList methods
    public int Count
    {
        get 
		{ 
			//If a cancel action is defined and standard actions are off,
			//the cancel action is not counted
			if (!m_StandardActions && HasCancelAction())			
			{
				// Example: three buttons, one of them a cancel action, with StandardActions false
				// gives 2. Only one is subtracted even when several buttons report being cancel
				// actions.
				return m_List.Count-1; 
			}
			return m_List.Count;
		
		}
    }
    public int Add(ActionButton value)
    {
        return m_List.Add(value);
    }
	/// <summary>
	/// Inserts at the front, so this button is rendered and found before all the others.
	/// </summary>
	public void AddFirst(ActionButton value)
	{
        m_List.Insert(0, value);
	}

    /// <summary>
    /// Copies the node list into an ArrayList and applies the same filtering as the ArrayList
    /// overload.
    /// </summary>
    public void Add(System.Xml.XmlNodeList actions, System.Xml.XmlNode trnNode, System.Xml.XmlNode attributesNode, string containerName, bool includeMultiRow, ParameterList parameterList)
    {
        System.Collections.ArrayList list = new System.Collections.ArrayList();
        foreach (System.Xml.XmlNode node in actions)
        {
            list.Add(node);
        }
        Add(list, trnNode, attributesNode, containerName, includeMultiRow, parameterList);
    }
	public void Add(System.Collections.ArrayList actions)
	{
		Add(actions, null, null, "", false, null);
	}
	public void Add(System.Collections.ArrayList actions, System.Xml.XmlNode trnNode, System.Xml.XmlNode attributesNode, string containerName, bool includeMultiRow, ParameterList parameterList)
	{
        ActionButton action;
		foreach (System.Xml.XmlNode node in actions)
        {
            // Only nodes whose controlType is "Text" become buttons, and a node with inGrid "true"
            // in any letter case is skipped; all other nodes are dropped without notice.
            if ((Global.AttributeValue(node, "controlType") == "Text") && (Global.AttributeValue(node, "inGrid").ToLower() != "true")) //Check inGrid for backwards compatibility
            {
				// Multi-row nodes are kept only when includeMultiRow is true. For example, a node
				// with multiRow "True" is skipped when called from the constructors, which pass
				// false.
				if (includeMultiRow || (Global.AttributeValue(node, "multiRow").ToLower() != "true"))
				{
					action = ActionButton.CreateAction(node, trnNode, attributesNode, containerName, parameterList, m_Model, m_Platform);
					// ContainerName is set on the created button even though CreateAction already
					// received it. Every button added here therefore carries the given name, which
					// is an empty string when the call comes from Add(ArrayList).
					action.ContainerName = containerName;
					Add(action);
				}
            }
        }
	}
	public void Insert(int index, ActionButton value)
	{
		m_List.Insert(index, value);
	}
	public bool Contains(ActionButton value)
	{
		return m_List.Contains(value);
	}
	public int IndexOf(ActionButton value)
	{
		return m_List.IndexOf(value);
	}	
	public void Clear()
	{
		m_List.Clear();
	}
	public void Remove(ActionButton value)
	{
		m_List.Remove(value);
	}
	public void RemoveAt(int index)
	{
		m_List.RemoveAt(index);
	}
	
	/// <summary>
	/// Indexes the stored list by raw position with no cancel-action adjustment, so valid indexes
	/// follow the stored list and can go past Count - 1 when a cancel action is hidden.
	/// </summary>
	public ActionButton this[int index]  
	{
		get 
		{
			return (ActionButton)m_List[index];
		}
		set 
		{
			m_List[index] = value;
		}
	}
	#endregion
}
}
