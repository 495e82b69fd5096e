/*
 * GridActions keeps GridAction items in an ArrayList and exposes typed add, remove, lookup and
 * indexing. It also holds two text-action flags that GridAction.AllGridActions sets.
 * DefineVariablesIn and HasTextGridConfirmActions walk the list in insertion order.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Patterns.PXWorkWith.Helpers
{
    public class GridActions:IEnumerable
    {
        /// <summary>
        /// Filled only through the typed Add and the indexer, so the casts in the indexer and in
        /// the loops hold.
        /// </summary>
        private ArrayList m_List = new ArrayList();
        private bool m_HasTextGridActions;
        private bool m_HasTextGridConditionActions;

        
        public GridAction this[int index]
        {
            get
            {
                return (GridAction)m_List[index];
            }
            set
            {
                m_List[index] = value;
            }
        }

        /// <summary>
        /// Adds each action's display variable and then its security variable; actions that return
        /// null, such as text actions with no image, add nothing.
        /// </summary>
        public void DefineVariablesIn(ObjectVariables vars)
        {
            foreach (GridAction item in m_List)
            {
                VariableDefinition variable = item.DefineVariable();
                if (variable != null)
                {
                    vars.Add(variable);
                }
                variable = item.DefineVariableSecurity();
                if (variable != null)
                {
                    vars.Add(variable);
                }
            }

        }
        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            return m_List.GetEnumerator();
        }

        #endregion

        #region Metodos Wrap del ArrayList

        public int Count
        {
            get { return m_List.Count; }
        }
        
        public int Add(GridAction value)
        {
            return (m_List.Add(value));
        }

        public Boolean Contains(GridAction value) 
        {
            return (m_List.Contains(value));
        }

        public int IndexOf(GridAction value)
        {			
            return (m_List.IndexOf(value));
        }

        public void Clear() 
        {
            m_List.Clear();
        }

        public void Remove(GridAction value)
        {
            m_List.Remove(value);
        }

        public void RemoveAt(int index)
        {
            m_List.RemoveAt(index);
        }


        #endregion

        public bool HasTextGridActions
        {
            get { return m_HasTextGridActions; }
            set { m_HasTextGridActions = value; }
        }

        public bool HasTextGridConditionActions
        {
            get { return m_HasTextGridConditionActions; }
            set { m_HasTextGridConditionActions = value; }
        }

        /// <summary>
        /// Returns on the first text action whose node has a non-empty confirm attribute; an empty
        /// list gives false.
        /// </summary>
        public bool HasTextGridConfirmActions()
        {
            foreach (GridAction action in m_List)
            {
                if (action.ControlType == ActionGeneral.ControlEnumType.Text && SyriVia.Patterns.PXTools.Helper.Global.AttributeValue(action.Node, "confirm") != string.Empty)
                {
                    return true;
                }
            }
            return false;

        }
    }
}
