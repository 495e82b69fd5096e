using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;
using Artech.Architecture.Common.Objects;
using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Patterns.PXParameterRequest.Helpers
{
    /// <summary>
    /// Ordered, untyped list of ActionEvent items; the typed indexer and methods are the only guard
    /// on what goes in, since the underlying ArrayList accepts any object.
    /// </summary>
    public class ActionEvents : IEnumerable
    {
        #region Variables
        private KBModel m_Model;
        private ArrayList m_List = new ArrayList();
        private Global.Platform m_Platform;
        #endregion

        #region AddActionVariables
        public ActionEvents(KBModel model, Global.Platform platform)
        {
            m_Model = model;
            m_Platform = platform;
        }
        #endregion

        #region Properties
        public ActionEvent this[int index]
        {
            get { return (ActionEvent)m_List[index]; }
            set { m_List[index] = value; }
        }

        /// <summary>
        /// True as soon as one action has a non-empty condition; an empty list yields false.
        /// </summary>
        public bool HasActionConditions()
        {
            foreach (ActionEvent mOE in this)
            {
                if (mOE.Condition != "")
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region Methods
        /// <summary>
        /// Concatenates each action's post code in list order, so AddFirst and Insert change the
        /// order of the output.
        /// </summary>
        public string PostCodeToHtml()
        {
            string code = "";
            foreach (ActionEvent action in this)
            {
                code += action.PostCodeToHtml();
            }
            return code;
        }
        #endregion

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            return m_List.GetEnumerator();
        }

        #endregion

        #region Interfaces Methods
        public Int32 Count
        {
            get { return m_List.Count; }
        }

        public Int32 Add(ActionEvent value)
        {
            return m_List.Add(value);
        }

        /// <summary>
        /// Puts the action ahead of all others, which also makes its post code come first.
        /// </summary>
        public void AddFirst(ActionEvent value)
        {
            m_List.Insert(0, value);
        }

        public void Insert(Int32 index, ActionEvent value)
        {
            m_List.Insert(index, value);
        }

        public Boolean Contains(ActionEvent value)
        {
            return m_List.Contains(value);
        }

        public Int32 IndexOf(ActionEvent value)
        {
            return m_List.IndexOf(value);
        }

        public void Clear()
        {
            m_List.Clear();
        }

        public void Remove(ActionEvent value)
        {
            m_List.Remove(value);
        }
        public void RemoveAt(Int32 index)
        {
            m_List.RemoveAt(index);
        }
        #endregion Interfaces Methods
    }
}
