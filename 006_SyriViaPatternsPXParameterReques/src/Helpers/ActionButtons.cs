using System;
using System.Collections;
using System.Xml;

using SyriVia.Patterns.PXTools.Helper;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Helpers;

namespace SyriVia.Patterns.PXParameterRequest.Helpers
{
    /// <summary>
    /// Ordered list of ActionButton items for one screen; every query below scans in list order and
    /// returns the first match, so position decides which button wins.
    /// </summary>
    public class ActionButtons : IEnumerable
    {
        #region Variables Globales
            private KBModel m_Model;
            private ArrayList m_List = new ArrayList();
            private Global.Platform m_Platform;
        #endregion

        #region Constructor

            /// <summary>
            /// Without a parent node the list starts empty and the platform is None; buttons are
            /// added later through Add or Insert.
            /// </summary>
            public ActionButtons(KBModel model) : this(null, model, Global.Platform.None ) {;}

            public ActionButtons(KBModel model, Global.Platform platform) : this(null, model, platform ) {;}

            public ActionButtons(XmlNode parent, KBModel model, Global.Platform platform)
            {
                m_Model = model;
                m_Platform = platform;

                // Direct "action" children are added first, then every "action" at depth two or
                // more, so the list keeps that order rather than document order.
                if (parent != null)
                {
                    foreach (XmlNode oNode in parent.SelectNodes("action"))
                        this.Add(new ActionButton(oNode, model, ""));

                    foreach(XmlNode oNode in parent.SelectNodes("*//action"))
                        this.Add(new ActionButton(oNode, model, ""));
                }
            }

        #endregion

        #region Propiedades

            public ActionButton this[int index]
            {
                get{return (ActionButton) m_List[index];}
                set{m_List[index]=value;}
            }

        #endregion

        #region Public Methods

            /// <summary>
            /// True when any button has a non-empty Condition, whatever its EvaluateCondition says.
            /// </summary>
            public bool HasActionConditions()
            {
                foreach(ActionButton oButton in this)
                    if(oButton.Condition != "")
                        return true;
                return false;
            }

            /// <summary>
            /// Counts only conditions evaluated at "Load" or "Both"; comparison is exact and
            /// case-sensitive, so "load" does not match.
            /// </summary>
            public bool HasConditionsOnLoad()
            {
                foreach(ActionButton oButton in this)
                    if(oButton.Condition != "" && (oButton.EvaluateCondition == "Load" || oButton.EvaluateCondition == "Both"))
                        return true;
                return false;
            }

            public bool HasGeneralCall()
            {
                foreach(ActionButton oButton in this)
                    if(oButton.HasGeneralCall())
                        return true;
                return false;
            }

            /// <summary>
            /// Unlike HasConditionsOnLoad, this leaves the test to each button's own
            /// HasConditionOnLoad rule.
            /// </summary>
            public bool HasActionConditionsOnLoad()
            {
                foreach(ActionButton oButton in this)
                    if(oButton.HasConditionOnLoad())
                        return true;
                return false;
            }

            public bool HasEnterAction()
            {
                foreach(ActionButton oButton in this)
                    if(oButton.IsEnterAction())
                        return true;
                return false;
            }

            public bool HasCancelAction()
            {
                foreach(ActionButton oButton in this)
                    if(oButton.IsCancelAction())
                        return true;
                return false;
            }

            /// <summary>
            /// Returns the first Enter button, or null when none exists; check HasEnterAction first
            /// or test for null.
            /// </summary>
            public ActionButton EnterAction()
            {
                foreach(ActionButton oButton in this)
                    if(oButton.IsEnterAction())
                        return oButton;
                return null;
            }

            /// <summary>
            /// Case-insensitive match on Name; a null name or a button with a null Name throws
            /// here.
            /// </summary>
            public ActionButton GetActionByName(string name)
            {
                foreach (ActionButton item in this)
                    if (item.Name.ToLower() == name.ToLower())
                        return item;
                return null;
            }

            /// <summary>
            /// Each button's options end with CRLF, so an empty list yields an empty string and a
            /// non-empty one ends in a line break.
            /// </summary>
            public string ToMenuOptions()
            {
                string menu = "";
                foreach (ActionButton button in this)
                    menu += button.ToMenuOptions() + "\r\n";
                return menu;
            }

            /// <summary>
            /// With "PXTools" style every button goes into its own cell of a single-row table; any
            /// other style concatenates the buttons' HTML without a wrapper.
            /// </summary>
            public string ToHtml()
            {
                string sHtml = "";
                // Read once so table opening, cells and closing all follow the same style even if
                // the setting changes during the loop.
                string displayMode = GlobalConfigGeneral.Config.Form("BorderProgrammingStyle");
                if (displayMode == "PXTools")
                {
                    // An empty list under "PXTools" still emits an empty table with a single empty
                    // row.
                    sHtml += PXTForm.BeginTable("",  GlobalParameterRequestConfig.Config.Theme("ButtonsTable"),0,0,"none",0);
                    sHtml += "<TR>";

                }
                foreach (ActionButton button in this)
                {
                    if (displayMode == "PXTools")
                        sHtml += @"<TD class=""" + GlobalParameterRequestConfig.Config.Theme("ButtonsCell") + @""">";

                    sHtml += button.ToHtml() + "\r\n";
                    if (displayMode == "PXTools")
                        sHtml += "</TD>";
                }
                if (displayMode == "PXTools")
                {
                        sHtml += "</TR>";
                        // Closed with WebForm.EndTable although opened with PXTForm.BeginTable;
                        // the two must produce matching markup.
                        sHtml += WebForm.EndTable();
                }
                return sHtml;
            }

            /// <summary>
            /// Concatenates each button's post code with no separator, in list order.
            /// </summary>
            public string PostCodeToHtml()
            {
                string sHtml = "";
                foreach (ActionButton button in this)
                        sHtml += button.PostCodeToHtml();
                return sHtml;
            }

        #endregion

        #region Implementacion de la Interfaz IEnumerable

            /// <summary>
            /// Enumerates the underlying list, so changing the collection while iterating throws.
            /// </summary>
            public IEnumerator GetEnumerator()
            {
                return this.m_List.GetEnumerator();
            }

        #endregion

        #region Miembros de la Interfaz ICollection

            /// <summary>
            /// Devuelve la cantidad de elementos de la lista
            /// </summary>
            public int Count
            {
                get{return this.m_List.Count;}
            }

        #endregion

        #region Miembros de la Interfaz IList

            /// <summary>
            /// Agrega un elemento al final de la lista.
            /// </summary>
            /// <param name="value"> Elemento a agregar</param>
            public int Add(ActionButton value)
            {
                return this.m_List.Add(value);
            }

            /// <summary>
            /// Inserta un elemento en el indice indicado.
            /// </summary>
            /// <param name="index">Indice en el cual se inserta el elemento.</param>
            /// <param name="value"> Elemento a insertar</param>
            public void Insert(int index, ActionButton value)
            {
                this.m_List.Insert(index, value);
            }

            /// <summary>
            /// Determina si el elemento ingresado se encuentra contenido en la lista
            /// </summary>
            /// <param name="value">Elemento a buscar</param>
            /// <returns>true o false si el elemento ingresado se encuentra contenido en la lista</returns>
            public bool Contains(ActionButton value)
            {
                return this.m_List.Contains(value);
            }

            /// <summary>
            /// Devuelve el indice del elemento en su posicion en la lista,
            /// si no lo encuentra devuelve -1.
            /// </summary>
            /// <param name="value">Elemento a devolver el indice.</param>
            /// <returns>el indice del elemento en su posicion en la lista,
            /// o -1 si no lo encuentra.</returns>
            public int IndexOf(ActionButton value)
            {
                return this.m_List.IndexOf(value);
            }

            /// <summary>
            /// Vacia la lista.
            /// </summary>
            public void Clear()
            {
                this.m_List.Clear();
            }

            /// <summary>
            /// Elimina un elemento de la lista.
            /// </summary>
            /// <param name="value">Elemento a eliminar.</param>
            public void Remove(ActionButton value)
            {
                this.m_List.Remove(value);
            }

            /// <summary>
            /// Elimina un elemento de la lista, ubicado en una
            /// posicion determinada por su indice.
            /// </summary>
            /// <param name="index">Indice del elemento a eliminar</param>
            public void RemoveAt(int index)
            {
                this.m_List.RemoveAt(index);
            }

        #endregion

    }
}
