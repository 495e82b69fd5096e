/*
 * Lets the user pick one work panel or procedure and copies its variables into the pattern
 * instance, adding a "variable" child under BaseElement for each one. Exec reads the chosen
 * object's variables and fills each child's attributes, and eDBType2String turns a variable's type
 * into the text stored in its dataType attribute.
 */
using System;
using Artech.Packages.Patterns.Custom;
using Artech.Genexus.Common.Parts;
using Artech.Genexus.Common.Objects;
using Artech.Common.Framework.Commands;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Collections;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Packages;
using Artech.Architecture.UI.Framework.Services;
using Artech.Genexus.Common;
using Artech.Architecture.Common.Descriptors;

namespace SyriVia.Patterns.PXFlowController.Editor
{
    class ImportVariables : PatternEditorCommand
    {
        public ImportVariables(PatternInstanceElement onElement)
            : base(onElement)
        {

        }
        public override string Text
        {
            get
            {
                return "Import Variables...";
            }
        }


        /// <summary>
        /// Gives the name written into the dataType attribute; any type other than these nine
        /// yields an empty string, so such a variable is imported with a blank data type.
        /// </summary>
        private string eDBType2String(eDBType tipo)
        {
            switch (tipo)
            {
                case eDBType.CHARACTER:
                    return "Character";
                case eDBType.NUMERIC:
                    return "Numeric";
                case eDBType.DATE:
                    return "Date";
                case eDBType.BITMAP:
                    return "Bitmap";
                case eDBType.LONGVARCHAR:
                    return "Long Varchar";
                case eDBType.INT:
                    return "Int";
                case eDBType.DATETIME:
                    return "DateTime";
                case eDBType.VARCHAR:
                    return "VarChar";
                case eDBType.BOOLEAN:
                    return "Boolean";
                default:
                    return "";
            }
        }


        /// <summary>
        /// Nothing is added if the dialog returns null. Existing children are not checked, so
        /// importing the same object twice adds its variables twice.
        /// </summary>
        public override void Exec(CommandData cmdData)
        {
            SelectObjectOptions option = new SelectObjectOptions();

            KBObjectDescriptor objTemp = PackageManager.Manager.GetKBObjectDescriptor(ObjClass.WorkPanel);
            option.ObjectTypes.Add(objTemp);

            objTemp = PackageManager.Manager.GetKBObjectDescriptor(ObjClass.Procedure);
            option.ObjectTypes.Add(objTemp);

            option.MultipleSelection = false;

            KBObject kbo = UIServices.SelectObjectDialog.SelectObject(option);

            if (kbo != null)
            {
                BaseCollection<Variable> variables;
                // The dialog offers only work panels and procedures, so anything that is not a
                // WorkPanel is read as a Procedure.
                if (kbo is WorkPanel)
                {
                    WorkPanel appKbo = (WorkPanel)kbo;
                    variables = appKbo.Variables.Variables;

                }
                else
                {
                    Procedure appKbo = (Procedure)kbo;
                    variables = appKbo.Variables.Variables;

                }

                foreach (Variable variable in variables)
                {
                    String nVariable = variable.Name.ToLower();
                    // The names are compared in lower case, so PgmName and PGMNAME are both
                    // skipped; only whole names match, so a variable named TodayDate is still
                    // imported.
                    if (nVariable != "pgmdesc" && nVariable != "pgmname" && nVariable != "time" && nVariable != "today") 
                    {
                        PatternInstanceElement elem = BaseElement.Children.AddNewElement("variable");
                        elem.Attributes["name"] = variable.Name;
                        elem.Attributes["description"] = variable.Description;
                        // The domain and basedOn checks are independent, so a variable can get
                        // both attributes, one or neither.
                        if (variable.DomainBasedOn != null)
                        {
                            elem.Attributes["domain"] = variable.DomainBasedOn;
                        }
                        if (variable.AttributeBasedOn != null)
                        {
                            elem.Attributes["basedOn"] = variable.AttributeBasedOn;
                        }
                        else
                        {
                            // With no attribute to inherit from, the type is written out; a
                            // Numeric variable of length 10 with 2 decimals gets dataType Numeric,
                            // length 10 and decimals 2.
                            elem.Attributes["dataType"] = eDBType2String(variable.Type);
                            elem.Attributes["length"] = variable.Length.ToString();
                            elem.Attributes["decimals"] = variable.Decimals.ToString();
                            elem.Attributes["signed"] = variable.Signed;
                        }
                    }
                }
            }
        }
    }
}
