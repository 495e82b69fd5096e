using System.Collections.Generic;
using System.Xml;
using Artech.Genexus.Common.Properties;
using Artech.Genexus.Common;

namespace SyriVia.Patterns.PXTools.Helper
{
    /// <summary>
    /// Representa las propiedades HTML de un control de entrada, salida o de texto
    /// </summary>
    public class HtmlControlEdit : HtmlControlInfo
    {
        /// <summary>
        /// Adds edit-control settings on top of the keys written by HtmlControlInfo.
        /// </summary>
        private EditInputType m_InputType;
        private string m_ItemValue;
        private string m_ItemDescription;

        private EditSuggestType m_SuggestType;
        private bool m_SuggestCaseSensitive;
        private string m_SuggestInstantiatedAttributes;
        private string m_SuggestConditions;
        private int m_SuggestMaxItems;
        private EditSuggestOperator m_SuggestOperator;
        private bool m_SuggestSortItems;

        /// <summary>
        /// Inicializa un nuevo HtmlControlEdit
        /// </summary>
        public HtmlControlEdit()
            : base()
        {
            m_ControlType = ControlType.Edit;
        }

        /// <summary>
        /// Construye un HtmlControlEdit con la informacion de control del nodo indicado
        /// </summary>
        public HtmlControlEdit(XmlNode node)
            : base(node)
        {
            m_ControlType = ControlType.Edit;
        }

        /// <summary>
        /// Obtiene o establece el tipo de selector visual (entrada)
        /// </summary>
        public EditInputType InputType
        {
            get
            {
                return m_InputType;

            }
            set
            {
                m_InputType = value;

            }
        }

        /// <summary>
        /// Obtiene o establece la lista de valores para el selector visual (entrada)
        /// </summary>
        public string ItemValue
        {
            get
            {
                return m_ItemValue;

            }
            set
            {
                m_ItemValue = value;

            }
        }

        /// <summary>
        /// Obtiene o establece la lista de descripciones para el selector visual (entrada)
        /// </summary>
        public string ItemDescription
        {
            get
            {
                return m_ItemDescription;

            }
            set
            {
                m_ItemDescription = value;

            }
        }

        /// <summary>
        /// Obtiene o establece el tipo de busqueda semiautomatica
        /// </summary>
        public EditSuggestType SuggestType
        {
            get
            {
                return m_SuggestType;

            }
            set
            {
                m_SuggestType = value;

            }
        }

        /// <summary>
        /// Obtiene o establece si la busqueda automatica distingue mayusculas y minusculas
        /// </summary>
        public bool SuggestCaseSensitive
        {
            get
            {
                return m_SuggestCaseSensitive;

            }
            set
            {
                m_SuggestCaseSensitive = value;

            }
        }

        /// <summary>
        /// Obtiene o establece los atributos instanciados en la busqueda automatica
        /// </summary>
        public string SuggestInstantiatedAttributes
        {
            get
            {
                return m_SuggestInstantiatedAttributes;

            }
            set
            {
                m_SuggestInstantiatedAttributes = value;

            }
        }

        /// <summary>
        /// Obtiene o estable los filtros en la busqueda automatica
        /// </summary>
        public string SuggestConditions
        {
            get
            {
                return m_SuggestConditions;
            }
            set
            {
                m_SuggestConditions = value;
            }
        }

        /// <summary>
        /// Obtiene o establece el maximo de items en la busqueda automatica
        /// </summary>
        public int SuggestMaxItems
        {
            get
            {
                return m_SuggestMaxItems;

            }
            set
            {
                m_SuggestMaxItems = value;

            }
        }

        /// <summary>
        /// Obtiene o establece el operador en la busqueda automatica
        /// </summary>
        public EditSuggestOperator SuggestOperator
        {
            get
            {
                return m_SuggestOperator;
            }
            set
            {
                m_SuggestOperator = value;
            }
        }

        /// <summary>
        /// Obtiene o establece mostrar los items ordenados por la descripcion en la busqueda automatica
        /// </summary>
        public bool SuggestSortItems
        {
            get
            {
                return m_SuggestSortItems;
            }
            set
            {
                m_SuggestSortItems = value;
            }
        }

        /// <summary>
        /// Agrega las propiedades de este control al Dictionary indicado
        /// </summary>
        public override void AddToDictionary(Dictionary<string, object> dictionary)
        {
            AddToDictionary(dictionary, Global.Platform.Web);
        }

        /// <summary>
        /// Agrega las propiedades de este control al Dictionary indicado
        /// </summary>
        public override void AddToDictionary(Dictionary<string, object> dictionary, Global.Platform platform)
        {
            base.AddToDictionary(dictionary, platform);

            // The control type is stored as its integer value.
            dictionary["ControlType"] = (int)m_ControlType;
            dictionary["ControlType"] = (int)m_ControlType;

            dictionary["InputType"] = m_InputType;
            dictionary["InputType"] = m_InputType;

            // Null or empty lists are left out, so any existing dictionary value stays.
            if (m_ItemValue != string.Empty && m_ItemValue != null)
            {
                dictionary["ControlItemValues"] = m_ItemValue;
                dictionary["ControlItemValues"] = m_ItemValue;
            }

            if (m_ItemDescription != string.Empty && m_ItemDescription != null)
            {
                dictionary["ControlItemDescription"] = m_ItemDescription;
                dictionary["ControlItemDescription"] = m_ItemDescription;

            }

            // A suggest type not listed here leaves EditAutocomplete unset.
            switch (m_SuggestType)
            {
                case EditSuggestType.Incremental:
                    dictionary["EditAutocomplete"] = HTMLATT.Suggest_Enum.Incremental;
                    dictionary["EditAutocomplete"] = HTMLATT.Suggest_Enum.Incremental;
                    break;
                case EditSuggestType.None:
                    dictionary["EditAutocomplete"] = HTMLATT.Suggest_Enum.None;
                    dictionary["EditAutocomplete"] = HTMLATT.Suggest_Enum.None;
                    break;
                case EditSuggestType.OnRequest:
                    dictionary["EditAutocomplete"] = HTMLATT.Suggest_Enum.OnRequest;
                    dictionary["EditAutocomplete"] = HTMLATT.Suggest_Enum.OnRequest;
                    break;
            }

            dictionary["CaseSensitive"] = m_SuggestCaseSensitive;
            dictionary["CaseSensitive"] = m_SuggestCaseSensitive;

            if (m_SuggestInstantiatedAttributes != string.Empty && m_SuggestInstantiatedAttributes != null)
            {
                dictionary["ControlRestrictedBy"] = m_SuggestInstantiatedAttributes;
                dictionary["ControlRestrictedBy"] = m_SuggestInstantiatedAttributes;
            }

            if (m_SuggestConditions != string.Empty && m_SuggestConditions != null)
            {
                dictionary["ControlWhere"] = m_SuggestConditions;
                dictionary["ControlWhere"] = m_SuggestConditions;
            }

            dictionary["MaxItems"] = m_SuggestMaxItems;
            dictionary["MaxItems"] = m_SuggestMaxItems;

            switch (m_SuggestOperator)
            {
                case EditSuggestOperator.BeginsWith:
                    // BeginsWith maps to 0 and Contains to 1. Any other operator leaves
                    // FilterOperator unset.
                    dictionary["FilterOperator"] = 0;
                    dictionary["FilterOperator"] = 0;
                    break;
                case EditSuggestOperator.Contains:
                    dictionary["FilterOperator"] = 1;
                    dictionary["FilterOperator"] = 1;
                    break;
            }

            dictionary["ControlSortDescription"] = m_SuggestSortItems;
            dictionary["ControlSortDescription"] = m_SuggestSortItems;

            // The date picker keys are written for every platform.
            dictionary["USE_DATEPICKER"] = m_DatePicker;
            dictionary["FLAT_DATEPICKER"] = m_DateDisplayFlat;

            // Row, column and control name are written only when a row index was read. The control
            // name comes from the node.
            if (m_RowIndex != string.Empty)
            {
                dictionary["RowIndex"] = m_RowIndex;
                dictionary["ColIndex"] = m_ColIndex;
                dictionary["ControlName"] = ControlInfo.ControlName(m_Node);
            }
        }
    }

}
