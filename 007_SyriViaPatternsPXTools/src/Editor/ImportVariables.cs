/*
 * Lets the user pick one object of the WorkPanel class and copies its variables into the current
 * pattern instance element as child "variable" elements. Exec opens the selection dialog and walks
 * the chosen object's variables, skipping four built-in names. Each kept variable gets its name
 * and description, plus either a domain or attribute reference or explicit type data.
 * eDBType2String turns the type enum into the text stored in dataType.
 */
using Artech.Architecture.Common.Descriptors;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Packages;
using Artech.Architecture.UI.Framework.Services;
using Artech.Common.Framework.Commands;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns.Custom;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXTools.Editor
{
	public class ImportVariables: PatternEditorCommand
	{
		public ImportVariables(PatternInstanceElement onElement) : base(onElement) { }
		public override string Text { get { return "Import Variables..."; } }

        /// <summary>
        /// Maps a database type to the label stored in dataType. INT and TINYINT both become "Int",
        /// and any other value returns an empty string, so such variables get an empty dataType.
        /// </summary>
        private string eDBType2String(Artech.Genexus.Common.eDBType tipo)
        {
            switch (tipo)
            {
                case Artech.Genexus.Common.eDBType.CHARACTER: return "Character";
                case Artech.Genexus.Common.eDBType.NUMERIC: return "Numeric";
                case Artech.Genexus.Common.eDBType.DATE: return "Date";
                case Artech.Genexus.Common.eDBType.BITMAP: return "Bitmap";
                case Artech.Genexus.Common.eDBType.LONGVARCHAR: return "Long Varchar";
                case Artech.Genexus.Common.eDBType.INT:
                case Artech.Genexus.Common.eDBType.TINYINT: return "Int";
                case Artech.Genexus.Common.eDBType.DATETIME: return "DateTime";
                case Artech.Genexus.Common.eDBType.VARCHAR: return "VarChar";
                case Artech.Genexus.Common.eDBType.BOOLEAN: return "Boolean";
            }
            return "";
        }

		public override void Exec(CommandData cmdData)
		{
			// The dialog is limited to the WorkPanel class and to a single choice, which is what
			// the cast below expects.
			SelectObjectOptions options = new SelectObjectOptions();
			KBObjectDescriptor wpDesc = PackageManager.Manager.GetKBObjectDescriptor(Artech.Genexus.Common.ObjClass.WorkPanel);
			options.ObjectTypes.Add(wpDesc);
    		options.MultipleSelection = false;
			KBObject obj = UIServices.SelectObjectDialog.SelectObject(options);
			// A null result ends the command with no elements added.
			if (obj != null)
			{
				Artech.Genexus.Common.Objects.WorkPanel wp = (Artech.Genexus.Common.Objects.WorkPanel)obj;
				foreach (Artech.Genexus.Common.Variable variable in wp.Variables.Variables)
				{
					// Names are compared in lower case, so the four skipped names match in any
					// casing; every other variable is copied.
					switch (variable.Name.ToLower())
					{
						case "pgmdesc" :
						case "pgmname" :
						case "time" :
						case "today" : break;
						default : 
                            // Each run appends new elements without checking existing children, so
                            // importing the same object twice adds duplicates.
                            PatternInstanceElement variableElement = BaseElement.Children.AddNewElement("variable");
							variableElement.Attributes["name"] = variable.Name;
							variableElement.Attributes["description"] = variable.Description;
							// The domain is written whenever present, independent of the branch
							// below, so a variable with a domain but no attribute gets both the
							// domain and the explicit type attributes.
							if (variable.DomainBasedOn != null)
								variableElement.Attributes["domain"] = variable.DomainBasedOn;
							// An attribute-based variable stores only basedOn; otherwise its type,
							// length, decimals and signed values are written out.
							if (variable.AttributeBasedOn != null)
								variableElement.Attributes["basedOn"] = variable.AttributeBasedOn;
							else
							{
								variableElement.Attributes["dataType"] = eDBType2String(variable.Type);
								variableElement.Attributes["length"] = variable.Length.ToString();
								variableElement.Attributes["decimals"] = variable.Decimals.ToString();
								variableElement.Attributes["signed"] = variable.Signed;
							}
							break;
					}
				}
			}
		}
	}
}
