/*
 * Resolves each custom type id used in the pattern's specification to the editor that drives that
 * property's UI. GetTypeEditor matches the exact, case-sensitive id string and builds a new editor
 * on every call, so editors share no state between properties. An id that is not listed ends in a
 * PatternDefinitionException, never in a null editor.
 */
using System;
using Artech.Packages.Patterns.Custom;
using Artech.Packages.Patterns.Specification;
using SyriVia.Patterns.PXParameterRequest.CustomType;
using SyriVia.Patterns.PXTools.Helper.CustomType;

namespace SyriVia.Patterns.PXParameterRequest.CustomType
{
	internal class CustomTypeSupport : PatternCustomTypeSupport
	{
		/// <summary>
		/// Called with a specification attribute's type id. For example, "Platform" yields a
		/// PlatformCustomTypeEditor, whose combo values depend on the enclosing level element.
		/// </summary>
		public override IPatternCustomTypeEditor GetTypeEditor(string typeId)
		{
            switch (typeId)
            {
                case "SDT":
                    return new SDTCustomTypeEditor();
                case "MasterPage":
                    return new MasterPageCustomTypeEditor();
                case "Theme":
                    return new ThemeCustomTypeEditor();
                case "TemplateGroup":
                    return new TemplateGroupCustomTypeEditor();
                case "Subroutine":
                    return new SubroutineCustomTypeEditor();
                case "Platform":
                    return new PlatformCustomTypeEditor();
                //------- START USER CODE -------
                case "ThemeClass":
                    return new ThemeClassCustomTypeEditor();
                //--------  END USER CODE --------
                case "Action":
                    return new ActionCustomTypeEditor();
                case "CodeType":
                    return new CodeTypeCustomTypeEditor();
                case "RectangleType":
                    return new RectangleTypeCustomTypeEditor();
                case "ControlInfoType":
                    return new ControlInfoTypeCustomTypeEditor();
                case "ActionCallType":
                    return new ActionCallTypeCustomTypeEditor();
                case "ActionControlType":
                    return new ActionControlTypeCustomTypeEditor();
                case "Variable":
                    return new VariableCustomTypeEditor();
                case "DefinedImages":
                    return new DefinedImagesCustomTypeEditor();
                case "UserControl":
                    return new UserControlEditor();
                default:
                    // Reached for any unlisted id. A null typeId also lands here, because a string
                    // switch sends null to default when there is no null case.
                    throw new Artech.Packages.Patterns.PatternDefinitionException("Format Unknown Custom Type in SyriVia PXParameterRequest");
            }
		}
	}
}
