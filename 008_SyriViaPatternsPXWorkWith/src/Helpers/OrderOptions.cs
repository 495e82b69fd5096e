/*
 * Collects the sort orders a grid offers and renders them as generated order code, combo box
 * settings and SD-format XML. The constructor first takes each explicit orders/order element. On
 * the Web platform it may then add layout attributes, either as column-header orders or as extra
 * combo entries. Every option is also appended to m_ConditionOptions in the order it was added.
 * Its position there plus one is the number used both as its combo value and in the order
 * expression's when branch, which keeps the two matched. OrderOption wraps a single node and
 * derives its description, order code and XML from it.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Collections;
using SyriVia.Patterns.PXTools.Helper;
using Artech.Architecture.Common.Objects;

namespace SyriVia.Patterns.PXWorkWith.Helpers
{
    public class OrderOptions
    {
        /// <summary>
        /// Constructor argument that decides whether qualifying layout attributes become column
        /// orders or combo entries.
        /// </summary>
        private bool m_AllowColumnsOrder;
        private bool m_HasColumnsOrder;
        /// <summary>
        /// Options listed in the combo box: the explicit orders, plus ascending/descending
        /// attribute pairs when column ordering is off.
        /// </summary>
        private ArrayList m_ComboOptions =new ArrayList();
        /// <summary>
        /// Every option from both other lists, in insertion order. A position here plus one is the
        /// value matched against the order variable.
        /// </summary>
        private ArrayList m_ConditionOptions = new ArrayList();
        /// <summary>
        /// Ascending/descending pairs for header sorting. This list is filled only when
        /// m_HasColumnsOrder is true.
        /// </summary>
        private ArrayList m_ColumnsOptions = new ArrayList();

        public OrderOptions(XmlNode gridNode, bool allowColumnsOrder, KBModel model, Patterns.PXTools.Helper.Global.Platform platform)
        {
            m_AllowColumnsOrder = allowColumnsOrder;
            // The settings are used here only to supply the GenerateColumnsOrder default below.
            PXWorkWithSettings Model = PXWorkWithSettings.Get(model);
            // Explicit orders are added first, so they take the lowest numbers in both the combo
            // and the expressions.
            foreach (XmlNode order in gridNode.SelectNodes("orders/order"))
            {
                AddComboOption(order);
            }

            if (platform == Patterns.PXTools.Helper.Global.Platform.Web)
            {
                // Column orders are generated when the orders element says "true". They are also
                // generated when that element is missing or set to "<default>" and the settings'
                // Grid.GenerateColumnsOrder is on. Any other value skips them.
                if ((SyriVia.Patterns.PXTools.Helper.Global.AttributeValue(gridNode.SelectSingleNode("orders"), "generateColumnsOrder").ToLower() == "true") ||
                    ((gridNode.SelectSingleNode("orders") == null || SyriVia.Patterns.PXTools.Helper.Global.AttributeValue(gridNode.SelectSingleNode("orders"), "generateColumnsOrder").ToLower() == "<default>") && Model.Grid.GenerateColumnsOrder))
                {

                    // When the layouts hold no attribute, nothing is added and m_HasColumnsOrder
                    // stays false.
                    if (gridNode.SelectNodes("layouts/layout/attributes//attribute").Count > 0)
                    {
                        // This follows the allow flag, so qualifying columns go to the column
                        // options when column ordering is allowed, and to the combo otherwise.
                        m_HasColumnsOrder = m_AllowColumnsOrder;
                        foreach (XmlNode attribute in gridNode.SelectNodes("layouts/layout/attributes//attribute"))
                        {
                            // An attribute qualifies only when both allowOrder and visible are
                            // "true", in any letter case.
                            if (SyriVia.Patterns.PXTools.Helper.Global.AttributeValue(attribute, "allowOrder").ToLower() == "true" && SyriVia.Patterns.PXTools.Helper.Global.AttributeValue(attribute, "visible").ToLower() == "true")
                            {
                                if (m_HasColumnsOrder)
                                {
                                    AddColumnOption(attribute);
                                }
                                else
                                {
                                    // Skips an attribute whose name equals an existing combo
                                    // option's order code. That covers an explicit order on that
                                    // single ascending attribute, or a repeat of an attribute
                                    // already added. The descending form "(X)" is never matched.
                                    if (!HasOrder(SyriVia.Patterns.PXTools.Helper.Global.NodeName(attribute)))
                                        AddComboOption(attribute);
                                }
                            }
                        }
                    }
                }
            }
        }

        public void AddComboOption(XmlNode orderNode)
        {
            // An explicit order element becomes one option of type None. Any other node becomes an
            // ascending option followed by a descending one. The same objects go into both lists,
            // so their numbering stays aligned.
            if (orderNode.Name == "order")
            {
                OrderOption ascAction = new OrderOption(orderNode);
                m_ComboOptions.Add(ascAction);
                m_ConditionOptions.Add(ascAction);
            }
            else
            {
                OrderOption ascAction = new OrderOption(orderNode, OrderOptionType.Ascending);
                m_ComboOptions.Add(ascAction);
                m_ConditionOptions.Add(ascAction);

                OrderOption descAction = new OrderOption(orderNode, OrderOptionType.Descending);
                m_ComboOptions.Add(descAction);
                m_ConditionOptions.Add(descAction);
            }
        }

        /// <summary>
        /// Builds the same ascending-then-descending pair as for combo attributes, but keeps it out
        /// of the combo list.
        /// </summary>
        public void AddColumnOption(XmlNode columnNode)
        {
            OrderOption ascAction = new OrderOption(columnNode, OrderOptionType.Ascending);
            m_ColumnsOptions.Add(ascAction);
            m_ConditionOptions.Add(ascAction);

            OrderOption descAction = new OrderOption(columnNode, OrderOptionType.Descending);
            m_ColumnsOptions.Add(descAction);
            m_ConditionOptions.Add(descAction);
        }

        public bool HasConditions()
        {
            // Only explicit order elements can carry a condition, so attribute options never make
            // this true, and column options are not checked.
            bool hasConditions = false;
            for (int x = 0; x < m_ComboOptions.Count; x++)
            {
                if (((OrderOption)m_ComboOptions[x]).Condition != "")
                {
                    hasConditions = true;
                }
            }
            return hasConditions;
        }

        public Dictionary<string, object> OptionCombobox()
        {
            Dictionary<string, object> properties = new Dictionary<string, object>();
            properties["ControlType"] = "Combo Box";
            // When any option has a condition, only the control type is returned and no static
            // values are listed.
            if (!HasConditions())
            {
                List<string> OptionsValues = new List<string>();
                if (m_HasColumnsOrder)
                {
                    // Value 0 is a prompt entry that matches no branch of the order expression. It
                    // is added when the column headers carry the sorting.
                    OptionsValues.Add(string.Format("{0}:{1}", GlobalWorkWithConfig.Config.Label("SelectOrderBy"), 0));
                }
                // Values start at 1 so each entry matches the when branch with the same number.
                // For example, orders ByName and ByDate give "ByName:1,ByDate:2".
                for (int x = 0; x < m_ComboOptions.Count; x++)
                {
                    OptionsValues.Add(string.Format("{0}:{1}", ((OrderOption)m_ComboOptions[x]).Description, x + 1));
                }
                properties["ControlValues"] = string.Join(",", OptionsValues.ToArray());
            }
            return properties;
        }


        public string ForEachOrderExpression()
        {
            return ForEachOrderExpression("OrderSelected");
        }
        public string ForEachOrderExpression(string orderByVar)
        {
            // The for each form prefixes every branch with "Order ", while the grid form below
            // uses no prefix.
            return OrderExpression("Order ", orderByVar);
        }
        public string GridOrderExpression()
        {
            return GridOrderExpression("OrderSelected");
        }
        public string GridOrderExpression(string orderByVar) 
        {
            return OrderExpression("", orderByVar);
        }
        //Metodos internos
        private bool HasOrder(string attName)
        {
            // Compares against the order code, not the display name or description.
            foreach (OrderOption opc in m_ComboOptions)
            {
                if (opc.AttributesCode == attName)
                {
                    return true;
                }
            }
            return false;
        }

        //Retorna una expresion de tipo for each order defaultOrderAttribute when &OrderSelected = 1 \r\nOrder ColumnName when &OrderSelected = 2 \r\nend
        private string OrderExpression(string itemPrefix, String orderByVar)
        {
            // A single option needs no variable test and yields text such as "Order CustomerName".
            // With no options, the loop below runs zero times and the result is an empty string.
            if (m_ConditionOptions.Count == 1)
            {
                return string.Format("{1}{0}", ((OrderOption)m_ConditionOptions[0]).AttributesCode, itemPrefix);
            }
            else
            {
                string result = "";
                // A leading & is dropped because the format adds one back, so "&OrderSelected" and
                // "OrderSelected" give the same text.
                if (orderByVar.StartsWith("&"))
                {
                    orderByVar = orderByVar.Substring(1);
                }
                for (int x = 0; x < m_ConditionOptions.Count; x++)
                {
                    // For CustomerName ascending then descending this yields "Order CustomerName
                    // when &OrderSelected = 1" and "Order (CustomerName) when &OrderSelected = 2",
                    // each ending in CRLF.
                    result += string.Format("{3}{0} when &{1} = {2}\r\n", ((OrderOption)m_ConditionOptions[x]).AttributesCode, orderByVar, x + 1, itemPrefix);
                }
                return result;
            }
        }

        public string OrdersSDFormat()
        {
            string result = "";

            // Only combo options are written. When there are none, nothing is written, not even
            // the wrapper.
            if (m_ComboOptions.Count > 0)
            {
                result += "<orders>\r\n";
                foreach (OrderOption orderOption in m_ComboOptions)
                {
                    // Each order element carries the description as its name, the grouping
                    // attributes, and its attribute list as child content.
                    result += "<order name=\"" + orderOption.Description + "\"" + orderOption.SDAttributes + ">\r\n" +
                        orderOption.AttributesSDFormat +
                        "</order>";
                }
                result += "</orders>";
            }
            return result;
        }

        /// <summary>
        /// Returns the internal list itself, so changes made by the caller alter this object's
        /// state. ColumnsOptions and ConditionOptions below work the same way.
        /// </summary>
        public System.Collections.ArrayList ComboOptions
        {
            get
            {
                return m_ComboOptions;
            }
        }
        public System.Collections.ArrayList ColumnsOptions
        {
            get
            {
                return m_ColumnsOptions;
            }
        }
        public System.Collections.ArrayList ConditionOptions
        {
            get
            {
                return m_ConditionOptions;
            }
        }

        /// <summary>
        /// True only when column orders were generated and allowed. OptionCombobox then adds the 0
        /// prompt entry.
        /// </summary>
        public bool HasColumnsOrder
        {
            get
            {
                return m_HasColumnsOrder;
            }
        }
    }

    /// <summary>
    /// Wraps one XML node, either an explicit order element or a layout attribute with a direction.
    /// All text is derived from that node on each access.
    /// </summary>
    public class OrderOption
    {
        private XmlNode m_Node;
        /// <summary>
        /// None for explicit order elements; Ascending or Descending for attribute options.
        /// </summary>
        private OrderOptionType m_Type;

        public OrderOption(XmlNode node)
            : this(node, OrderOptionType.None)
        {
        }
        public OrderOption(XmlNode node, OrderOptionType type)
        {
            m_Node = node;
            m_Type = type;
        }

        public string Name
        {
            get
            {
                return Global.NodeName(m_Node);
            }
        }
        public string Description
        {
            get
            {
                if (m_Node.Name == "order")
                    return Global.NodeName(m_Node);
                // Attribute options show their description plus a direction, e.g. "Customer Name
                // (ASC)". Any type other than Ascending is labelled DESC.
                return Global.NodeDescription(m_Node) + " (" + (m_Type == OrderOptionType.Ascending ? "ASC" : "DESC") + ")";
            }
        }

        public OrderOptionType Type
        {
            get
            {
                return m_Type;
            }
        }

        public string SDAttributes
        {
            get
            {
                // GroupBy is always written with the raw attribute value, even when empty. The
                // upper bound and description attribute follow only when groupBy is "true", each
                // prefixed with Global.GXType.Attribute and a dash.
                string result = " GroupBy=\"" +	Global.AttributeValue(m_Node, "groupBy") + "\"";
                if (Global.AttributeValue(m_Node, "groupBy").ToLower() == "true")
                {
                    if (Global.AttributeValue(m_Node, "groupByUpTo") != string.Empty)
                    {
                        result += " groupByUpTo=\"" + Global.GXType.Attribute + "-" + Global.AttributeValue(m_Node, "groupByUpTo") + "\"";
                    }
                    if (Global.AttributeValue(m_Node, "descriptionAttribute") != string.Empty)
                    {
                        result += " descriptionAttribute=\"" + Global.GXType.Attribute + "-" + Global.AttributeValue(m_Node, "descriptionAttribute") + "\"";
                    }
                }

                // The EnableAlphaIndexer value is read from the node attribute named
                // enableAlphaIndexed.
                result += " EnableAlphaIndexer=\"" + Global.AttributeValue(m_Node, "enableAlphaIndexed") + "\"";

                return result;
            }
        }

        public string Condition
        {
            get
            {
                // Only explicit order elements carry a condition. Attribute options always return
                // an empty string.
                if (m_Node.Name == "order")
                    return Global.AttributeValue(m_Node, "condition");
                return "";
            }
        }
        public string AttributesCode
        {
            get
            {
                string result = "";
                if (m_Node.Name == "order")
                {
                    
                    // Joins the order's attributes with spaces and puts descending ones in
                    // parentheses. CustomerName and OrderDate with ascending="false" give
                    // "CustomerName (OrderDate)". An absent ascending value counts as ascending
                    // here.
                    foreach (XmlNode att in m_Node.SelectNodes("orderAttribute"))
                    {
                        string attName = Global.NodeName(att);
                        if (Global.AttributeValue(att, "ascending").ToLower() == "false")
                        {
                            attName = "(" + attName + ")";
                        }
                        result += (result != string.Empty ? " " : "") + attName;
                    }
                }
                else
                {
                    // For attribute options this is the name alone, or the name in parentheses
                    // when descending.
                    if (m_Type == OrderOptionType.Descending)
                        result = "("+Global.NodeName(m_Node)+")";
                    else
                        result = Global.NodeName(m_Node);
                }
                return result;
            }
        }
        public string AttributesSDFormat
        {
            get
            {
                string result = "";
                
                if (m_Node.Name == "order")
                {
                    //<attribute attribute="LEVEL-Level" description="Level"/> <attribute attribute="LT-LevelText" description="Text"/>
                    foreach (XmlNode att in m_Node.SelectNodes("orderAttribute"))
                    {
                        // ascending is written as True only for a case-insensitive "true"; any
                        // other or absent value writes False.
                        result += "<attribute attribute=\"" + Global.GXType.Attribute + "-" + Global.NodeName(att) +
                            "\" description=\"" + Global.NodeDescription(att) +
                            "\" ascending=\"" + (Global.AttributeValue(att, "ascending").ToLower() == "true" ? "True" : "False") + "\" />\r\n";
                    }
                }
                else
                {
                    // Attribute options return just the node name rather than an attribute
                    // element.
                    result = Global.NodeName(m_Node);
                }
                return result;
            }
        }
    }
}
