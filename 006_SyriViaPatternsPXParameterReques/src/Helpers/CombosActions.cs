using System;
using System.Xml;
using System.Collections;
using Artech.Common;
using Artech.Common.Helpers.Strings;
using Artech.Common.Helpers.Structure;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.BL.Framework;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Helpers;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Parts;
using Artech.Packages.Patterns;
using Artech.Architecture.BL.Framework.Services;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Helpers.Templates;
using Artech.Common.Helpers;
using Artech.Common.Collections;
using Artech.Architecture.BL;
using Artech.Common.Properties;
using Artech.Udm.Framework;
using Artech.Common.Helpers.Templates.Generator;
using SyriVia.Patterns.PXTools.Helper;
using SyriVia.Patterns.PXTools;

namespace SyriVia.Patterns.PXParameterRequest.Helpers
{
    /// <summary>
    /// Ordered collection of ComboActions groups. The order items are added sets the row order in
    /// ToHtml and the order of the PostCodeToHtml output.
    /// </summary>
    public class CombosActions : IEnumerable
    {
        KBModel m_Model;
        private ArrayList m_List = new ArrayList();

        public CombosActions (KBModel model)
        {
            this.m_Model = model;
        }

        /// <summary>
        /// Only direct "comboActions" children of parent are read. A null parent gives an empty
        /// collection.
        /// </summary>
        public CombosActions(XmlNode parent, KBModel model):this(model)
        {
            if (parent != null)
            {
                foreach (XmlNode aNode in parent.SelectNodes("comboActions"))
                {
                    this.Add(new ComboActions(aNode, model));
                }
            }
        }

        /// <summary>
        /// The cast cannot fail for items added through Add, Insert or this setter, since all of
        /// them take ComboActions.
        /// </summary>
        public ComboActions this[int index]
        {
            get {return((ComboActions)m_List[index]);}
            set {m_List[index] = value;}
        }

        /// <summary>
        /// nodePath is an XPath expression evaluated relative to node. Matches are added in
        /// document order.
        /// </summary>
        public static CombosActions AllCombosActions(XmlNode node, string nodePath, KBModel model)
        {
            CombosActions CAs= new CombosActions(model);
            foreach (XmlNode aNode in node.SelectNodes(nodePath))
            {
                CAs.Add(new ComboActions(aNode, model));
            }
            return CAs;
        }

        /// <summary>
        /// Stops at the first group that has conditions. An empty collection gives false.
        /// </summary>
        public bool HasActionConditions()
        {
            foreach (ComboActions aCA in this)
            {
                if(aCA.HasActionConditions())
                {
                    return true;
                }
            }
            return false;
        }

        public bool HasActionConditionsOnLoad()
        {
            foreach (ComboActions aCA in this)
            {
                if(aCA.HasActionConditionsOnLoad())
                {
                    return true;
                }
            }
            return false;
        }

        public bool HasGeneralCall()
        {
            foreach (ComboActions aCA in this)
            {
                if(aCA.HasGeneralCall())
                {
                    return true;
                }
            }
            return false;
        }

        public string PostCodeToHtml()
        {
            string returnString = "";
            foreach (ComboActions aCA in this)
            {
                returnString += aCA.PostCodeToHtml();
            }
            return returnString;
        }

        public void AddVars (ObjectVariables vars)
        {
            foreach (ComboActions actions in this)
            {
                actions.AddVar(vars);
            }
        }

        /// <summary>
        /// Wraps everything in one borderless table with one row per group. With "Top", the first
        /// cell stays empty and the second holds a nested table: a label row above a combo row.
        /// With "Left", the label cell comes before the combo cell. Any other position, or an empty
        /// description, puts the combo alone in the cell.
        /// </summary>
        public string ToHtml()
        {
            string cadenaRetorno = "";
            cadenaRetorno += PXTForm.BeginTable("", "", 0, 0, "none", 0);
            string descriptionPosition;
            foreach (ComboActions aCA in this)
            {
                cadenaRetorno += "<TR><TD>";
                // Read on every pass, so each group's markup uses its own position.
                descriptionPosition = Global.ComboActionsDescriptionPosition(aCA.Node);
                // This test must match the one after aCA.ToHtml(). Otherwise the nested table
                // opened for "Top" would be left unclosed.
                if(Global.NodeDescription(aCA.Node) != string.Empty)
                {
                    switch(descriptionPosition)
                    {
                        case "Top":
                            cadenaRetorno += "</TD><TD>" + PXTForm.BeginTable("", "", 0, 0, "", 0)+
                                "<TR><TD>" + 
                                PXTForm.TextBlock(
                                    Global.TextBlockName(aCA.Node), 
                                    Global.NodeDescription(aCA.Node), 
                                    Global.ComboActionsLabelClass(aCA.Node)
                                    ) + 
                                "</TD></TR><TR><TD>";
                            break;
                        case "Left":
                            cadenaRetorno += PXTForm.TextBlock(
                                Global.TextBlockName(aCA.Node), 
                                Global.NodeDescription(aCA.Node), 
                                Global.ComboActionsLabelClass(aCA.Node)
                                ) + "</TD><TD>";
                            break;
                    }
                }
           
                cadenaRetorno += aCA.ToHtml();

                // Only "Top" opened extra markup, so only "Top" needs closing here. "Left" already
                // wrote its separating cell.
                if(Global.NodeDescription(aCA.Node) != string.Empty)
                {
                    switch(descriptionPosition)
                    {
                        case "Top":
                            cadenaRetorno += "</TD></TR>" + WebForm.EndTable();
                            break;
                    }
                }

                cadenaRetorno += "</TD></TR>";
            }
            // Closes the outer table opened before the loop. An empty collection still renders an
            // empty table.
            cadenaRetorno += WebForm.EndTable();
            return cadenaRetorno;
        }

        public IEnumerator GetEnumerator()
        {
            return m_List.GetEnumerator();
        }

        public int Count
        {
            get {return m_List.Count;}
        }

        public int Add(ComboActions value)
        {
            return m_List.Add(value);
        }

        public void Insert(int index, ComboActions value)
        {
            m_List.Insert (index, value); 
        }

        public bool Contains (ComboActions value)
        {
            return m_List.Contains(value); 
        }

        public int IndexOf (ComboActions value)
        {
            return m_List.IndexOf (value); 
        }

        public void Clear()
        {
            m_List.Clear(); 
        }

        public void Remove(ComboActions value)
        {
            m_List.Remove(value); 
        }

        public void RemoveAt(int index)
        {
            m_List.RemoveAt(index); 
        }
    }
}
