/*
 * Holds action events in insertion order and answers yes/no questions about them. The questions
 * include whether any multi-row action needs row selection, whether any action has a condition,
 * and whether a multi-row SDT is used. Each query scans the list in order and stops at the first
 * match, so an empty collection answers false to all of them. The collection members wrap an
 * ArrayList, and PostCodeToHtml joins each event's own output in list order.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml;
using Global = SyriVia.Patterns.PXTools.Helper.Global;
using Architecture = Artech.Architecture.Common;
using Artech.Architecture.Common.Objects;

namespace SyriVia.Patterns.PXWorkWith.Helpers
{
    /// <summary>
    /// Collection of ActionEvent(s)
    /// </summary>
    public class ActionEvents : IEnumerable
    {
        /// <summary>
        /// Entries are stored untyped; the typed Add, Insert and indexer setter keep every entry an
        /// ActionEvent so the indexer's cast holds.
        /// </summary>
        private ArrayList m_List = new ArrayList();
        private KBModel m_Model;
        private Global.Platform m_Platform;
        public ActionEvents(KBModel model, Global.Platform platform)
        {
            m_Model = model;
            m_Platform = platform;
        }
        public ActionEvent this[int index]
        {
            get { return (ActionEvent)m_List[index]; }
            set { m_List[index] = value; }
        }
        public bool HasMultiRowActions()
        {
            foreach (ActionEvent ae in this)
            {
                if (ae is MultiRowActionEvent)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// True when any multi-row action needs row selection: selectRows is anything but "All
        /// Rows", forceRowSelection is "true" in any letter case, or a parameter is named
        /// &amp;selected, also compared case-insensitively.
        /// </summary>
        public bool HasMultiRowActionsWithSelectionRows()
        {
            foreach (ActionEvent ae in this)
            {
                if (ae is MultiRowActionEvent)
                {
                    if (Global.AttributeValue(ae.m_Node, "selectRows") != "All Rows")
                        return true;
                    if (Global.AttributeValue(ae.m_Node, "forceRowSelection").ToLower() == "true")
                        return true;
                    foreach (XmlNode pr in ae.Node.SelectNodes("parameters/parameter"))
                    {
                        if (Global.NodeName(pr).ToLower() == "&selected")
                            return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Only "Selected Rows" actions with errorIfNoSelected set count; the Unselected
        /// counterpart below reads the same errorIfNoSelected attribute.
        /// </summary>
        public bool HasMultiRowActionsWithSelectionRowsWithNonSelectedError()
        {
            foreach (ActionEvent ae in this)
            {
                if ((ae is MultiRowActionEvent) && Global.AttributeValue(ae.m_Node, "selectRows")=="Selected Rows" && Global.AttributeValue(ae.m_Node, "errorIfNoSelected").ToLower()=="true")
                    return true;
            }
            return false;
        }
        public bool HasMultiRowActionsWithClearSelectionRows()
        {
            foreach (ActionEvent ae in this)
            {
                if ((ae is MultiRowActionEvent) && Global.AttributeValue(ae.m_Node, "clearRowSelectionAfterExecution").ToLower() == "true")
                    return true;
            }
            return false;
        }
        public bool HasMultiRowActionsWithSelectionRowsWithNonUnselectedError()
        {
            foreach (ActionEvent ae in this)
            {
                if ((ae is MultiRowActionEvent) && Global.AttributeValue(ae.m_Node, "selectRows") == "Unselected Rows" && Global.AttributeValue(ae.m_Node, "errorIfNoSelected").ToLower() == "true")
                    return true;
            }
            return false;
        }
        /// <summary>
        /// One multi-row action whose saveRows is anything other than "Execute on Each Line" is
        /// enough to make this true.
        /// </summary>
        public bool UseMultiRowSDT()
        {
            foreach (ActionEvent ae in this)
            {
                if ((ae is MultiRowActionEvent) && (Global.AttributeValue(ae.Node, "saveRows") != "Execute on Each Line"))
                    return true;
            }
            return false;
        }
        public bool HasActionConditions()
        {
            foreach (ActionEvent ae in this)
            {
                if (ae.Condition != "")
                    return true;
            }
            return false;
        }
        public bool HasRowSelectedControl()
        {
            foreach (ActionEvent ae in this)
            {
                if (ae.CheckRowSelected)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Example: two events returning "a" and "b" give "ab"; no events give an empty string.
        /// </summary>
        public string PostCodeToHtml()
        {
            string result = "";
            foreach (ActionEvent ae in this)
            {
                result += ae.PostCodeToHtml();
            }
            return result;
        }
        #region Collection
        /// <summary>
        /// The enumerator comes from the ArrayList, so adding or removing events during a foreach
        /// over the collection throws.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return m_List.GetEnumerator();
        }
        public int Count
        {
            get { return m_List.Count; }
        }
        /// <summary>
        /// Returns the index at which the event was placed, which equals the Count before the call.
        /// </summary>
        public int Add(ActionEvent value)
        {
            return m_List.Add(value);
        }
        /// <summary>
        /// Inserts at the front, shifting every existing event up by one index.
        /// </summary>
        public void AddFirst(ActionEvent value)
        {
            m_List.Insert(0, value);
        }
        public void Insert(int index, ActionEvent value)
        {
            m_List.Insert(index, value);
        }

        public bool Contains(ActionEvent value)
        {
            return m_List.Contains(value);
        }
        public int IndexOf(ActionEvent value)
        {
            return m_List.IndexOf(value);
        }
        public void Clear()
        {
            m_List.Clear();
        }
        /// <summary>
        /// Removes only the first occurrence found by Equals; an absent event is ignored.
        /// </summary>
        public void Remove(ActionEvent value)
        {
            m_List.Remove(value);
        }
        public void RemoveAt(int index)
        {
            m_List.RemoveAt(index);
        }
        #endregion
    }
}
