using System;
using System.Collections.Generic;
using System.Xml;
using Artech.Architecture.Common.Objects;
using Artech.Packages.Patterns;

namespace SyriVia.Patterns.PXTools.Helper
{
    /// <summary>
    /// Reads the control information of an instance node: the "controlInfo" child of an
    /// attribute or variable, the control type of a KB attribute or domain, the control name a
    /// node gets on the form, and the custom properties and render stored on a node.
    /// </summary>
    public class ControlInfo
    {
        private XmlNode m_Node;
        private XmlNode m_ControlInfoNode;

        /// <summary>
        /// Builds the control information of the node from its "controlInfo" child. A node
        /// without that child is an Edit control.
        /// </summary>
        public ControlInfo(XmlNode node)
        {
            m_Node = node;
            if (m_Node != null)
            {
                m_ControlInfoNode = m_Node.SelectSingleNode("controlInfo");
            }
        }

        /// <summary>
        /// Control type of the node, as given by its "controlInfo" child.
        /// </summary>
        public ControlType ControlType
        {
            get
            {
                return ParseControlType();
            }
        }

        /// <summary>
        /// Parses the "controlType" attribute of the "controlInfo" child. Values other than the
        /// built-in kinds (user controls, "Password Quality Checker") and a missing child are Edit.
        /// </summary>
        public ControlType ParseControlType()
        {
            return ParseControlType(Global.AttributeValue(m_ControlInfoNode, "controlType"));
        }

        #region Static methods

        /// <summary>
        /// Maps a control type name to ControlType. Spaces and letter case are ignored, so "Combo
        /// Box" and "ComboBox" are the same; "Radio" stands for a radio button and "Check" for a
        /// check box. Any other name is Edit.
        /// </summary>
        private static ControlType ParseControlType(String controlType)
        {
            switch (controlType.Replace(" ", "").ToLower())
            {
                case "combobox":
                case "combo":
                    return ControlType.ComboBox;
                case "radiobutton":
                case "radio":
                    return ControlType.RadioButton;
                case "checkbox":
                case "check":
                    return ControlType.CheckBox;
                case "dynamiccombobox":
                case "dynamiccombo":
                    return ControlType.DynamicComboBox;
                case "listbox":
                    return ControlType.ListBox;
                case "dynamiclistbox":
                    return ControlType.DynamicListBox;
            }
            return ControlType.Edit;
        }

        /// <summary>
        /// Control type of a KB object (attribute or domain), read from its "ControlType"
        /// property. An object without that property is Edit.
        /// </summary>
        private static ControlType ObjectControlType(KBObject kbObject)
        {
            object controlType = kbObject.GetPropertyValue("ControlType");
            if (controlType == null)
            {
                return ControlType.Edit;
            }
            return ParseControlType(controlType.ToString());
        }

        /// <summary>
        /// Returns the control type of the KB attribute. An unknown attribute is treated as Edit
        /// rather than raising an error.
        /// </summary>
        public static ControlType AttributeControlType(String attName, KBModel model)
        {
            Artech.Genexus.Common.Objects.Attribute attribute = Artech.Genexus.Common.Objects.Attribute.Get(model, attName);
            if (attribute != null)
            {
                return ObjectControlType(attribute);
            }
            return ControlType.Edit;
        }

        /// <summary>
        /// Returns the control type of a variable node: the one of its domain, else the one of
        /// the attribute it is based on, else Edit.
        /// </summary>
        /// <exception cref="Artech.Packages.Patterns.PatternApplicationException">If the domain of the variable does not exist.</exception>
        public static ControlType VariableNodeControlType(XmlNode var, KBModel model)
        {
            if (Global.AttributeValue(var, "domain") != string.Empty)
            {
                Artech.Genexus.Common.Objects.Domain domain = Artech.Genexus.Common.Objects.Domain.Get(model, Global.AttributeValue(var, "domain"));
                if (domain != null)
                {
                    return ObjectControlType(domain);
                }
                else
                    throw new PatternApplicationException(string.Format("The Domain defined in the variable {0} does not exist.", Global.NodeName(var)));
            }
            else if (Global.AttributeValue(var, "basedOn") != string.Empty)
            {
                return AttributeControlType(Global.AttributeValue(var, "basedOn"), model);
            }
            return ControlType.Edit;
        }

        /// <summary>
        /// A control placed in a cell of its table (a "rowIndex" in its "controlInfo" child) is one
        /// of several controls showing the same attribute or variable.
        /// </summary>
        public static Boolean IsArrayControl(XmlNode node)
        {
            return Global.AttributeValue(node.SelectSingleNode("controlInfo"), "rowIndex") != string.Empty;
        }

        /// <summary>
        /// Name of the control that shows the node on the form: the node name, or for an array
        /// control the name without "&amp;" followed by its row and column, e.g. "Amount_2_3".
        /// </summary>
        public static String ControlName(XmlNode node)
        {
            String name = Global.NodeName(node);
            if (IsArrayControl(node))
            {
                XmlNode controlInfo = node.SelectSingleNode("controlInfo");
                name = name.TrimStart('&') + "_" + Global.AttributeValue(controlInfo, "rowIndex");
                if (Global.AttributeValue(controlInfo, "columnIndex") != string.Empty)
                {
                    name = name + "_" + Global.AttributeValue(controlInfo, "columnIndex");
                }
            }
            return name;
        }

        /// <summary>
        /// Name of the user control that renders the grid of the layout node. The layout keeps
        /// the control's description; "&lt;default&gt;" takes the one of the grid configuration.
        /// "&lt;none&gt;" and descriptions of controls that are not installed give an empty name.
        /// </summary>
        public static String CustomRender(XmlNode layoutNode)
        {
            String customRender = Global.AttributeValue(layoutNode, "customRender");
            if (customRender == "<default>")
            {
                customRender = GlobalConfigGeneral.Config.Grid("CustomRender");
            }
            return Global.GetUserControlNameFormDescription(customRender);
        }

        /// <summary>
        /// Returns the custom properties stored on the node itself for the Web platform.
        /// </summary>
        public static Dictionary<string, object> GetNodeCustomProperties(XmlNode node)
        {
            return GetNodeCustomProperties(node, Global.Platform.Web);
        }

        /// <summary>
        /// Returns the custom properties stored on the node itself (its
        /// PATTERN_ELEMENT_CUSTOM_PROPERTIES), by property name. The user-control properties of
        /// the "controlInfo" child are not included. As for user controls, Web leaves out the
        /// properties whose value is empty; smart devices keep them all.
        /// </summary>
        public static Dictionary<string, object> GetNodeCustomProperties(XmlNode node, Global.Platform platform)
        {
            Dictionary<string, object> properties = new Dictionary<string, object>();
            if (Global.AttributeValue(node, "PATTERN_ELEMENT_CUSTOM_PROPERTIES") != string.Empty)
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(Global.AttributeValue(node, "PATTERN_ELEMENT_CUSTOM_PROPERTIES"));
                foreach (XmlNode property in xmlDocument.SelectNodes("Properties/Property"))
                {
                    String name = property.SelectSingleNode("Name").InnerText;
                    String value = property.SelectSingleNode("Value").InnerText;
                    if (platform == Global.Platform.SmartDevice || value.Trim() != String.Empty)
                    {
                        properties[name] = value;
                    }
                }
            }
            return properties;
        }

        #endregion
    }
}
