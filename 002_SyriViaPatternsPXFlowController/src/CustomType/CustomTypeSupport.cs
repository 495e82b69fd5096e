/*
 * Returns a new editor object for each custom type id the pattern uses. The switch matches five
 * ids with exact, case-sensitive comparison. Any other id falls through to a
 * PatternDefinitionException, so callers never get a null editor.
 */
using Artech.Packages.Patterns.Custom;
using System;
using Artech.Packages.Patterns;
using SyriVia.Patterns.PXTools.Helper.CustomType;

namespace SyriVia.Patterns.PXFlowController.CustomType
{
    class CustomTypeSupport : PatternCustomTypeSupport
    {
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
                case "Subroutine":
                    return new SubroutineCustomTypeEditor();
                case "TemplateGroup":
                    return new TemplateGroupCustomTypeEditor();
            }
            throw new PatternDefinitionException("Format Unknown Custom Type in SyriVia PXFlowController");
        }
    }
}
