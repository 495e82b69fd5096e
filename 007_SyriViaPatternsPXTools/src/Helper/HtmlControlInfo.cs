using System;
using System.Collections.Generic;
using System.Xml;

namespace SyriVia.Patterns.PXTools.Helper
{
    /// <summary>
    /// Representa las propiedades HTML asociadas con un control GeneXus,
    /// a modo de enlace con ObjectInspector.xpp
    /// </summary>
    public class HtmlControlInfo
    {
        /// <summary>
        /// Holds the grid and control settings read from a pattern node and writes them into a
        /// property dictionary.
        /// </summary>
        protected bool m_ReadOnly;
        protected ControlType m_ControlType;
        protected XmlNode m_Node;

        protected bool m_Hideable;
        protected bool m_Lock;
        protected bool m_Sortable;
        protected bool m_Resizable;
        protected bool m_MenuDisabled;

        protected string m_BlobDisplay;
        protected string m_BlobContentType;
        protected string m_BlobLinkTarget;
        
        protected bool m_DateDisplayFlat;
        protected bool m_DatePicker = true;

        protected string m_RowIndex = "";
        protected string m_ColIndex = "";
        protected string m_HeaderGroup = "";

        /// <summary>
        /// Inicializa un nuevo HtmlControlInfo en ReadOnly=false
        /// </summary>
        public HtmlControlInfo()
        {
            m_ReadOnly = false;
        }

        /// <summary>
        /// Construye un HtmlControlInfo con la informacion de control del nodo indicado
        /// </summary>
        public HtmlControlInfo(XmlNode node)
        {
            m_Node = node;
            m_ReadOnly = false;

            // gxui. props (grid)
            if (Global.AttributeValue(m_Node, "hideable") != "<default>")
                m_Hideable = Global.AttributeValue(m_Node, "hideable").ToLower() == "true";
            else
                m_Hideable = GlobalConfigGeneral.Config.Grid("ColumnsHideable").ToLower() == "true";

            // As with hideable, the node value wins unless it is "<default>", in which case the
            // general grid configuration is used. Any value other than "true", in any case, means
            // false.
            if (Global.AttributeValue(m_Node, "lock") != "<default>")
                m_Lock = Global.AttributeValue(m_Node, "lock").ToLower() == "true";
            else
                m_Lock = GlobalConfigGeneral.Config.Grid("ColumnsLock").ToLower() == "true";

            if (Global.AttributeValue(m_Node, "sortable") != "<default>")
                m_Sortable = Global.AttributeValue(m_Node, "sortable").ToLower() == "true";
            else
                m_Sortable = GlobalConfigGeneral.Config.Grid("ColumnsSortable").ToLower() == "true";

            if (Global.AttributeValue(m_Node, "resizable") != "<default>")
                m_Resizable = Global.AttributeValue(m_Node, "resizable").ToLower() == "true";
            else
                m_Resizable = GlobalConfigGeneral.Config.Grid("ColumnsResizable").ToLower() == "true";

            if (Global.AttributeValue(m_Node, "menuDisabled") != "<default>")
                m_MenuDisabled = Global.AttributeValue(m_Node, "menuDisabled").ToLower() == "true";
            else
                m_MenuDisabled = GlobalConfigGeneral.Config.Grid("ColumnsMenuDisabled").ToLower() == "true";

            m_HeaderGroup = Global.AttributeValue(m_Node, "headerGroup");

            // Informacion de control ObjectInspector (no confundir con gxui.InfoControl)
            if (m_Node != null)
            {
                XmlNode controlInfo = m_Node.SelectSingleNode("controlInfo");
                if (controlInfo != null)
                {
                    m_BlobDisplay = Global.AttributeValue(controlInfo, "display");
                    m_BlobContentType = Global.AttributeValue(controlInfo, "contentType");

                    m_BlobLinkTarget = Global.AttributeValue(controlInfo, "target");

                    // Maps the target name to an HTML target. Self becomes empty, and any other
                    // value passes through unchanged.
                    switch (m_BlobLinkTarget)
                    {
                        case "Self":
                            m_BlobLinkTarget = "";
                            break;
                        case "New":
                            m_BlobLinkTarget = "_blank";
                            break;
                        case "Top":
                            m_BlobLinkTarget = "_top";
                            break;
                        case "Parent":
                            m_BlobLinkTarget = "_parent";
                            break;
                    }

                    // The date picker stays on unless the value is exactly "false" in any case.
                    // Flat display is on only for "true".
                    m_DatePicker = Global.AttributeValue(controlInfo, "datePicker").ToLower() != "false";
                    m_DateDisplayFlat = Global.AttributeValue(controlInfo, "displayFlat").ToLower() == "true";

                    m_RowIndex = Global.AttributeValue(controlInfo, "rowIndex");
                    m_ColIndex = Global.AttributeValue(controlInfo, "columnIndex");
                }
            }
        }

        /// <summary>
        /// Agrega las propiedades de este control al Dictionary indicado
        /// </summary>
        public virtual void AddToDictionary(Dictionary<string, object> dictionary)
        {
            AddToDictionary(dictionary, Global.Platform.Web);
        }

        /// <summary>
        /// Agrega las propiedades de este control al Dictionary indicado
        /// </summary>
        public virtual void AddToDictionary(Dictionary<string, object> dictionary, Global.Platform platform)
        {
            // Both keys get the same read-only value.
            dictionary["ReadOnly"] = m_ReadOnly;
            dictionary["ColReadOnly"] = m_ReadOnly;

            // Solo para Web
            if (platform == Global.Platform.Web)
            {
                // The grid extension keys are written only for the Web platform.
                dictionary["gxui.GridExtension_Hideable"] = m_Hideable;
                dictionary["gxui.GridExtension_Lock"] = m_Lock;
                dictionary["gxui.GridExtension_Sortable"] = m_Sortable;
                dictionary["gxui.GridExtension_Resizable"] = m_Resizable;
                dictionary["gxui.GridExtension_MenuDisabled"] = m_MenuDisabled;
                dictionary["gxui.GridExtension_HeaderGroup"] = m_HeaderGroup;
            }

            // The blob keys are written only when a controlInfo child was read.
            if (m_BlobDisplay != null)
            {
                dictionary["PROP_BLOB_DISPLAY"] = m_BlobDisplay;
                dictionary["PROP_BLOB_DISPLAY"] = m_BlobDisplay;
                dictionary["PROP_BLOB_CONTENTTYPE"] = m_BlobContentType;
                dictionary["PROP_BLOB_CONTENTTYPE"] = m_BlobContentType;
                dictionary["LinkTarget"] = m_BlobLinkTarget;
                dictionary["LinkTarget"] = m_BlobLinkTarget;
            }
        }

        /// <summary>
        /// Devuelve o establece un valor que indica si es un control de solo lectura
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return m_ReadOnly;
            }
            set
            {
                m_ReadOnly = value;
            }
        }

        /// <summary>
        /// Devuelve un DICTIONARY con las propiedades originales del nodo y los valores cambiados
        /// </summary>
        public Dictionary<string, object> ToDictionary()
        {
            // Starts from the node's own properties, so the values added here override them.
            Dictionary<string, object> ret = ControlInfo.GetNodeCustomProperties(m_Node);
            AddToDictionary(ret);
            return ret;
        }

    }

    /// <summary>
    /// Representa las propiedades HTML de un control generico (<c>HtmlControlInfo</c>)
    /// </summary>
    public class HtmlControlDefault : HtmlControlInfo
    {
        /// <summary>
        /// Inicializa un nuevo HtmlControlDefault
        /// </summary>
        public HtmlControlDefault()
            : base()
        {

        }

        /// <summary>
        /// Construye un HtmlControlDefault con la informacion de control del nodo indicado
        /// </summary>
        public HtmlControlDefault(XmlNode node)
            : base(node)
        {

        }

        /// <summary>
        /// Agrega las propiedades de este control al Dictionary indicado
        /// </summary>
        public override void AddToDictionary(Dictionary<string, object> dictionary)
        {
            base.AddToDictionary(dictionary);
        }
    }

}
