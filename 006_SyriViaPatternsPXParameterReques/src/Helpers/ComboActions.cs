using System;
using System.Xml;
using System.Xml.Linq;
using System.Collections;
using System.Collections.Generic;
using Artech.Architecture.Common.Objects;
using SyriVia.Patterns.PXTools.Helper;
using Artech.Genexus.Common.Helpers;

namespace SyriVia.Patterns.PXParameterRequest.Helpers
{
    /// <summary>
    /// Builds one combo-box variable from an XML node, plus the load and click code for each action
    /// element beneath it.
    /// </summary>
    public class ComboActions : IEnumerable
    {
        #region Variables
        private KBModel m_Model;
        private XmlNode m_Node;
        private ArrayList m_List = new ArrayList();
        private string m_ControlName;
        private string m_VariableName;
        private string m_EmptyItemText;
        #endregion

        #region AddActionVariables
        public ComboActions(XmlNode node, KBModel model)
        {
            m_Node = node;
            // The variable is named "CBA" plus the node name, and the control is the same name
            // with "&" in front, e.g. "&CBAMenu".
            m_VariableName = "CBA" + Global.NodeName(node);
            m_ControlName = "&" + m_VariableName;
            // The "<default>" marker is replaced by the configured label; any other text,
            // including an empty one, is used exactly as given.
            if (Global.AttributeValue(node,"emptyItemText") == "<default>")
            {
                m_EmptyItemText = GlobalParameterRequestConfig.Config.Label("SelectComboAction");
            }
            else
            {
                m_EmptyItemText = Global.AttributeValue(node, "emptyItemText");
            }
            m_Model = model;

            string name;
            XmlNodeList actionNodes = node.SelectNodes("action");
            // Actions are kept in document order, which sets both item order and Case order.
            foreach (XmlNode action in actionNodes)
            {
                name = m_VariableName + "_" + Global.NodeName(action);
                ComboAction comboAction = ComboAction.CreateComboAction(name, action, m_Model);
                Add(comboAction);
            }
        }
        #endregion

        #region Properties
        public ComboAction this[int index]
        {
            get { return (ComboAction)m_List[index]; }
            set { m_List[index] = value; }
        }
        public bool HasActionConditions()
        {
            foreach (ComboAction comboAction in this)
            {
                if (comboAction.Condition != "")
                {
                    return true;
                }
            }
            return false;
        }

        public bool HasActionConditionsOnLoad()
        {
            foreach (ComboAction comboAction in this)
            {
                if (comboAction.HasConditionOnLoad())
                {
                    return true;
                }
            }
            return false;
        }

        public bool HasGeneralCall()
        {
            foreach (ComboAction comboAction in this)
            {
                if (comboAction.HasGeneralCall())
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region Methods
        public string PostCodeToHtml()
        {
            string code = "";
            foreach (ComboAction comboAction in this)
            {
                code += comboAction.PostCodeToHtml();
            }
            return code;
        }

        public void AddVar(ObjectVariables vars)
        {
            vars.AddBasedOnDomain(m_VariableName, "Combo Actions", "ObjectName");
        }

        public string ToHtml()
        {
            string htmlCode = "";
            HtmlControlCombobox htmlControl = new HtmlControlCombobox();
            // The empty key comes first, so the combo opens with no action selected.
            htmlControl.ControlValues.Add("", m_EmptyItemText);
                foreach( ComboAction action in this)
                {
                    htmlControl.ControlValues.Add(action.Name, action.Caption);
                }
            var customProps = new Dictionary<string,object>();
            htmlControl.AddToDictionary(customProps);
            htmlCode = htmlCode + WebForm.Variable(m_ControlName, Global.ComboActionsClass(m_Node), null, customProps);
            return htmlCode;
        }

        public string SecurityFunction()
        {
            string code = "";
            foreach (ComboAction comboAction in this)
            {
                code += comboAction.SecurityFunction();
            }
            return code;
        }

        /// <summary>
        /// Returns nothing unless at least one action has a load condition; otherwise the static
        /// items from ToHtml stay in place.
        /// </summary>
        public string Load()
        {
            string code = "";
            bool hasActionConditionOnLoad = false;
            foreach (ComboAction comboAction in this)
            {
                if (comboAction.HasConditionOnLoad())
                {
                    hasActionConditionOnLoad = true;
                    break;
                }
            }
            if (hasActionConditionOnLoad)
            {
                // Clears and rebuilds every item so the ones hidden by their conditions drop out;
                // the empty item has to be added again first.
                code = code + m_ControlName + ".Clear()\r\n" + m_ControlName + ".AddItem(\"\",\"" + m_EmptyItemText + "\")\r\n";
                foreach (ComboAction comboAction in this)
                {
                    code = code + "// Load for " + comboAction.Name + " action.\r\n";
                    string noElse = "";
                    // The name and caption are placed inside double quotes with no escaping.
                    string add = m_ControlName + ".AddItem(\"" + comboAction.Name + "\",\"" + comboAction.Caption + "\")\r\n";
                    if (comboAction.HasConditionOnLoad())
                    {
                        code += ActionSecurity.SecurityCheckStatement( comboAction.Condition, comboAction.PreviousCode, add, noElse);
                    }
                    else
                    {
                        code += add;
                    }
                }
            }
            return code;
        }
        /// <summary>
        /// One Case per action, matched on its name; after the Case block the control is emptied so
        /// the same action can be picked again.
        /// </summary>
        public string Event()
        {
            string ev = "\r\nEvent " + m_ControlName + ".Click\r\n";
            int tabs = 1;
            ev += TextFunctions.Indent("Do Case", tabs) + "\r\n";

            foreach (ComboAction comboAction in this)
            {
                ev += TextFunctions.Indent("   Case " + m_ControlName + " = \"" + comboAction.Name + "\"", tabs) + "\r\n" +
                        TextFunctions.Indent(comboAction.Event(), tabs) + "\r\n";
            }
            ev += TextFunctions.Indent("EndCase", tabs) + "\r\n";
            ev += TextFunctions.Indent(m_ControlName + ".SetEmpty()", tabs) + "\r\n";
            ev = ev + "EndEvent";
            foreach (ComboAction comboAction in this)
            {
                // Post code events go after EndEvent because they are separate events, not part of
                // the Click handler.
                ev = ev + comboAction.PostCodeEvent();
            }
            return ev;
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

        public Int32 Add(ComboAction value)
        {
            return m_List.Add(value);
        }

        public void Insert(Int32 index, ComboAction value)
        {
            m_List.Insert(index, value);
        }

        public Boolean Contains(ComboAction value)
        {
            return m_List.Contains(value);
        }

        public Int32 IndexOf(ComboAction value)
        {
            return m_List.IndexOf(value);
        }

        public void Clear()
        {
            m_List.Clear();
        }

        public void Remove(ComboAction value)
        {
            m_List.Remove(value);
        }
        public void RemoveAt(Int32 index)
        {
            m_List.RemoveAt(index);
        }

        public XmlNode Node
        {
            get { return m_Node; }
        }
        #endregion
    }
}
