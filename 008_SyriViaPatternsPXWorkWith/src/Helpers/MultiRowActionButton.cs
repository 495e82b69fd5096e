using System;
using System.Xml;
using Artech.Architecture.Common.Objects;
using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Patterns.PXWorkWith.Helpers
{
    /// <summary>
    /// Generates the code for an action button that runs over grid rows. The "saveRows" mode
    /// decides whether the rows are handed over as a collection, kept in the web session or
    /// processed one line at a time.
    /// </summary>
    public class MultiRowActionButton : ActionButton
    {
        private XmlNode m_AttributesNode;
        private string m_SaveRows;

        internal MultiRowActionButton(string aName, string aEvent, string aCaption, string aTooltip, string condition, XmlNode aNode, 
                                      XmlNode attributesNode, KBModel model, SyriVia.Patterns.PXTools.Helper.Global.Platform platform)
                                        : base(aName, aEvent, aCaption, aTooltip, condition, aNode, model, platform)
        {
            m_AttributesNode = attributesNode;
            // Read once here. Every generator method below compares it against fixed option
            // captions, so a value that matches none of them falls through to the default
            // branches.
            m_SaveRows = Global.AttributeValue(aNode, "saveRows");
        }

        /// <summary>
        /// Builds the code that runs before the action. It is produced only for the Web platform;
        /// for any other platform it returns an empty string.
        /// </summary>
        public override string MultiRowPreviousCode(bool hasMultiRowActionsWithSelectionRow, bool forceGridLoad, bool needGridState)
        {
            string code = "";
            if (m_Platform == Global.Platform.Web)
            {
                //Primero se genera el código para salvar los cambios de la grilla.
                
                //Si la fila en la que se hizo click es especial (contiene info adicional a los datos de la fila) se forza la carga de la grilla.
                
                //Si el evento que se ejecuta necesita recibir el nro de la fila en la cual se ejecutó dicho evento, se forza la carga de la grilla.
                if (forceGridLoad)
                {
                    //Si la fila en la que se hizo click es especial, entonces se tiene que salvar los cambios, pero ninguna otra acción multi fila se ejecutó, 
                    //por lo tanto tiene que cargar la variable &SelectedRows.
                    if (Global.AttributeValue(m_Node, "conditionRowSelection") != string.Empty || Global.AttributeValue(m_Node, "previousCodeGridSave") != string.Empty)
                    {
                        // A special clicked row means the changes must be saved while no other
                        // multi-row action has filled &SelectedRows. The combined subroutine saves
                        // the rows and evaluates the row condition, so it replaces the plain save
                        // calls below.
                        code += GlobalWW.SaveGridSubrutine(m_AttributesNode, this.ContainerName, hasMultiRowActionsWithSelectionRow, forceGridLoad,
                                                           Global.AttributeValue(m_Node, "previousCodeGridSave"),
                                                           Global.AttributeValue(m_Node, "conditionRowSelection"));
                    }
                    else if (needGridState)
                    {
                        // This adds two line breaks where the branch without a forced load adds
                        // one. That way the text stays separated whether or not 'SaveGridRows'
                        // follows.
                        code += "Do 'SaveGridState'" + Environment.NewLine + Environment.NewLine;
                    }
                    else
                    {
                        code += "Do 'SaveGridRows'" + Environment.NewLine + Environment.NewLine;
                    }
                }
                else
                {
                    if (needGridState)
                    {
                        code += "Do 'SaveGridState'" + Environment.NewLine;
                    }
                    
                    //Si no se va a correr por cada fila se ejecuta el código para guardar las filas de la grilla en el cliente.
                    if (m_SaveRows != "Execute on Each Line")
                    {
                        code += "Do 'SaveGridRows'" + Environment.NewLine + Environment.NewLine;
                    }
                }

                //Si la acción ejecuta como SDT en Memoria, guardar las filas de la grilla en la variable string &cSelectedRows.
                if (m_SaveRows == "SDT in WebSession")
                {
                    // Any value other than "All Rows" or "Selected Rows" is treated as unselected
                    // rows, including an empty attribute.
                    if (Global.AttributeValue(m_Node, "selectRows") == "All Rows")
                    {
                        code += "&cSelectedRows = &GridRows.ToXML()" + Environment.NewLine;
                    }
                    else if (Global.AttributeValue(m_Node, "selectRows") == "Selected Rows")
                    {
                        code += "&cSelectedRows = &SelectedRows.ToXML()" + Environment.NewLine;
                    }
                    else //Unselected
                    {
                        code += "&cSelectedRows = &UnselectedRows.ToXML()" + Environment.NewLine;
                    }
                    // The XML of the chosen rows is passed together with &Pgmname under the key
                    // 'SelectedRows'. The called program then finds it under this program's name.
                    code += "MILENIX_AcSUV02.Call(&Pgmname ,'SelectedRows' ,&cSelectedRows )" + Environment.NewLine + Environment.NewLine;
                }
            }
            return code;
        }


        /// <summary>
        /// Wraps callString in the selection check, the per-row loop and the optional condition.
        /// Every "If" or "For" that is opened raises level, and each closing line lowers it first,
        /// so the generated blocks stay balanced and indented.
        /// </summary>
        public override string MultiRowEvent(string callString, bool forceGridLoad)
        {
            int level = 0;
            string code = "";
            if (m_Platform == Global.Platform.Web)
            {
                bool errorCheck = false;

                //Primero se genera el control de si algún registro está ubicado en la fila o debe estar tildado.
                if (Global.AttributeValue(m_Node, "errorIfNoSelected").ToLower() == "true" && Global.AttributeValue(m_Node, "selectRows") != "All Rows")
                {
                    if (Global.AttributeValue(m_Node, "selectRows") == "Selected Rows")
                    {
                        code += "Do 'Check Selected Rows'" + Environment.NewLine;
                    }
                    else
                    {
                        code += "Do 'Check Unselected Rows'" + Environment.NewLine;
                    }
                    code += "If not &SelectedError" + Environment.NewLine;
                    level++;
                    // Marks that an "If not &SelectedError" is still open. It is closed after the
                    // clear-rows call, together with an Else that shows the message.
                    errorCheck = true;
                }

                //Si no se va a correr por cada fila se debe hacer la llamada del código en este momento, por lo tanto la variable callString contiene la lógica de esta llamada.
                if (m_SaveRows != "Execute on Each Line")
                {
                    // Indent is applied at the current level, which is 1 when the selection check
                    // was opened, so the call sits inside that If.
                    code += TextFunctions.Indent(callString, level) + Environment.NewLine;
                }
                else //La acción se ejecuta por cada fila, entonces tengo que generar el código para chequear si ejecuto para todas las filas o para la fila que se hizo click.
                {
                    //Código previo antes de procesar las filas seleccionadas.
                    code += Global.AttributeValue(m_Node, "multiRowPreviousCode") + Environment.NewLine;

                    //Si la fila tiene la columar de selección habilitada y no estoy en una fila especial en la que probablemente se carguen variables &SelectedRows, entonces se forza la carga de la grilla, 
                    //Esto es para que no falle el cast de la variable &GridRow (variable de la estructura) con la fila en la que se hizo click en el comando For Each &GridRow In &GridRows.
                    //Por lo tanto la variable &SelectedRows ya está cargada en Code (Servidor).
                    if (forceGridLoad)
                    {
                        // After a forced load, the rows already loaded on the server in &GridRows
                        // are iterated, so &GridRow matches the structure. "For Each Line" is not
                        // used here.
                        code += TextFunctions.Indent("For &GridRow in &GridRows", level) + Environment.NewLine;
                        level++;

                        //Si el evento que se ejecuta es por cada fila y depende si la fila en la que se ejecutó el click está tildada o destildada, o el evento solo se ejecuta para filas tildadas o destildadas, se tiene que
                        //generar el código del if.
                        if (Global.AttributeValue(m_Node, "selectRows") == "Selected Rows") 
                        {       
                            //Si la fila a la que le di click está tildada
                            code += TextFunctions.Indent("If &GridRow.Selected = Boolean.True", level) + Environment.NewLine;
                            level++;
                        }
                        else if (Global.AttributeValue(m_Node, "selectRows") == "Unselected Rows")
                        {
                            //Si la fila a la que le di click NO está tildada
                            code += TextFunctions.Indent("If &GridRow.Selected = Boolean.False", level) + Environment.NewLine;
                            level++;
                        }

                        //Si existe una condición para el evento ejecutado, la misma tiene que ser válida para todas las filas.
                        if (Global.AttributeValue(m_Node, "executeCondition") != string.Empty)
                        {
                            code += TextFunctions.Indent("If " + Global.AttributeValue(m_Node, "executeCondition"), level) + Environment.NewLine;
                            level++;
                        }

                        //Se hace la llamada del código.
                        code += TextFunctions.Indent(callString, level) + Environment.NewLine;

                        //Se cierran los ifs que se hayan creado.
                        if (Global.AttributeValue(m_Node, "executeCondition") != string.Empty)
                        {
                            level--;
                            code += TextFunctions.Indent("EndIf", level) + Environment.NewLine;
                        }

                        // This condition has to mirror the If opened above: one EndIf for Selected
                        // or Unselected, and none for any other selectRows value.
                        if (Global.AttributeValue(m_Node, "selectRows") == "Selected Rows" || Global.AttributeValue(m_Node, "selectRows") == "Unselected Rows")
                        {
                            level--;
                            code += TextFunctions.Indent("EndIf", level) + Environment.NewLine;
                        }

                        // Closes the For opened at the start of this branch. Example: "Selected
                        // Rows" plus a condition reaches level 3 for the call, then goes 2, 1, 0
                        // as the EndIf, EndIf and EndFor lines are written.
                        level--;
                        code += TextFunctions.Indent("EndFor", level) + Environment.NewLine;
                    }
                    else //La fila en la que estoy posicionado, no es especial, puedo ejecutar el clásico For Each Line.
                    {
                        //El evento se tiene que ejecutar por cada fila.
                        code += TextFunctions.Indent("For Each Line", level) + Environment.NewLine;
                        level++;

                        //Si el evento que se ejecuta es por cada fila y depende si la fila en la que se ejecutó el click está tildada o destildada, o el evento solo se ejecuta para filas tildadas o destildadas, se tiene que
                        //generar el código del if.
                        if (Global.AttributeValue(m_Node, "selectRows") == "Selected Rows")
                        {             
                            //Si la fila a la que le di click está tildada
                            code += TextFunctions.Indent("If &Selected = Boolean.True", level) + Environment.NewLine;
                            level++;
                        }
                        else if (Global.AttributeValue(m_Node, "selectRows") == "Unselected Rows")
                        {
                            //Si la fila a la que le di click NO está tildada
                            code += TextFunctions.Indent("If &Selected = Boolean.False", level) + Environment.NewLine;
                            level++;
                        }

                        //Si existe una condición para el evento ejecutado, la mismatiene que ser válida para todas las filas.
                        if (Global.AttributeValue(m_Node, "executeCondition") != string.Empty)
                        {
                            code += TextFunctions.Indent("If " + Global.AttributeValue(m_Node, "executeCondition"), level) + Environment.NewLine;
                            level++;
                        }

                        //Se hace la llamada del código.
                        code += TextFunctions.Indent(callString, level) + Environment.NewLine;

                        //Se cierran los ifs que se hayan creado.
                        if (Global.AttributeValue(m_Node, "executeCondition") != string.Empty)
                        {
                            level--;
                            code += TextFunctions.Indent("EndIf", level) + Environment.NewLine;
                        }

                        // This check must stay the same as the one in the forced-load branch, for
                        // the same reason.
                        if (Global.AttributeValue(m_Node, "selectRows") == "Selected Rows" || Global.AttributeValue(m_Node, "selectRows") == "Unselected Rows")
                        {
                            level--;
                            code += TextFunctions.Indent("EndIf", level) + Environment.NewLine;
                        }

                        level--;
                        code += TextFunctions.Indent("EndFor", level) + Environment.NewLine;
                    }
                    //Código posterior de cuando se procesan las filas seleccionadas o no seleccionadas.
                    code += Global.AttributeValue(m_Node, "multiRowPostCode") + Environment.NewLine;
                }
                
                //Si la acción limpia la selección de la grilla y se forzó la carga de la grilla, tengo que generar el código correspondiente.
                if (forceGridLoad && Global.AttributeValue(m_Node, "clearRowSelectionAfterExecution").ToLower() == "true")
                {
                    code += "Do 'ClearGridRows'" + Environment.NewLine;
                }
                if (errorCheck) //Si se generó el control de filas seleccionadas, hay un if abierto, por lo tanto tengo que cerrarlo y mostrar el msg..
                {
                    //Código para mostrar el mensaje de que no hay ninguna fila seleccionada que pueda ser procesada cuando se presionó el action button
                    code += Environment.NewLine;
                    // "Else" and "EndIf" are written at column 0, matching the If generated at
                    // level 0 earlier in this method.
                    code += "Else" + Environment.NewLine;
                    if (Global.AttributeValue(m_Node, "selectRows") == "Selected Rows")
                    {
                        // The label text goes inside double quotes, so a label containing a quote
                        // would break the generated Msg call.
                        code += TextFunctions.Indent("Msg(\"" + GlobalWorkWithConfig.Config.Label("MultiRowNonSelectedError") + "\")", 1) + Environment.NewLine;
                    }
                    else
                    {
                        code += TextFunctions.Indent("Msg(\"" + GlobalWorkWithConfig.Config.Label("MultiRowNonUnselectedError") + "\")", 1) + Environment.NewLine;
                    }
                    
                    code += "EndIf";
                }
            }
            else //Plataforma Smart Device, se genera el clásico for each select line.
            {
                //Código previo antes de procesar las filas seleccionadas.
                code += Global.AttributeValue(m_Node, "multiRowPreviousCode") + Environment.NewLine;

                code += "For Each Selected Line" + Environment.NewLine;
                level++;
                
                //Código a ejecutar por cada fila seleccionada.
                code += TextFunctions.Indent(callString, level) + Environment.NewLine;

                level--;
                code += "EndFor" + Environment.NewLine;

                //Código posterior de cuando se procesan las filas seleccionadas o no seleccionadas.
                code += Global.AttributeValue(m_Node, "multiRowPostCode") + Environment.NewLine;
            }

            return code;
        }

        /// <summary>
        /// Multi-row buttons never add code after the action.
        /// </summary>
        public override string MultiRowPostCode(bool hasMultiRowActionsWithSelectionRow, bool forceGridLoad, bool needGridState)
        {
            return "";
        }

        /// <summary>
        /// An explicit m_LinkString takes precedence. Otherwise the call is built from the call
        /// type and its parameter list.
        /// </summary>
        public override string LinkString()
        {
            string linkString = m_LinkString;
            if (linkString == string.Empty)
            {
                string parameters = "";
                // Events and subroutines take no parameters, so the rows collection is never
                // prepended for them.
                if (m_Node != null && m_CallType != "Event" && m_CallType != "Subroutine")
                {
                    parameters = Global.CommaList(m_Node, @"parameters/parameter", "");
                    
                    string rowString = "";
                    if (m_SaveRows == "SDT as First Parameter")
                    {
                        if (Global.AttributeValue(m_Node, "selectRows") == "All Rows") 
                        {
                            rowString = "&GridRows";
                        }
                        else if (Global.AttributeValue(m_Node, "selectRows") == "Selected Rows")
                        {
                            rowString = "&SelectedRows";
                        }
                        else //UnSelected
                        {
                            rowString = "&UnselectedRows";
                        }
                        // The rows collection becomes the first argument, for example
                        // "&SelectedRows ,&A ,&B". The comma is added only when other parameters
                        // exist.
                        parameters = rowString + ((parameters != string.Empty && rowString != string.Empty) ? " ," : "") + parameters;
                    }
                }

                linkString = Global.LinkString(m_CallType, m_GxObject, m_ExternalObject, m_Subroutine, m_Event, parameters, m_Model);
            }
            return linkString;
        }
    }
}
