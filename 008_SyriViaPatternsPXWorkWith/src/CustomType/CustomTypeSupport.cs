/*
 * Maps a custom type identifier used by the pattern definition to the editor that handles it,
 * creating a new editor instance on every call.
 */
using System;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Custom;
using SyriVia.Patterns.PXTools.Helper;
using SyriVia.Patterns.PXTools.Helper.CustomType;

namespace SyriVia.Patterns.PXWorkWith.CustomType
{
	class CustomTypeSupport : PatternCustomTypeSupport
	{
		public override IPatternCustomTypeEditor GetTypeEditor(string typeId)
		{
			// Matching is exact and case-sensitive: "Platform" yields a PlatformCustomTypeEditor,
			// while "platform" matches no case.
			switch (typeId)
			{
				case "GridCustomRender":
					return new GridCustomRenderTypeEditor();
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
				case "Section":
					return new SectionCustomTypeEditor();
				case "Platform":
					return new PlatformCustomTypeEditor();
				case "ThemeClass":
					return new ThemeClassCustomTypeEditor();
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
				case "VariableCollection":
					return new VariableCollectionCustomTypeEditor();
				case "VariableCollectionElementField":
					return new VariableCollectionElementFieldCustomTypeEditor();
				case "DefinedImages":
					return new DefinedImagesCustomTypeEditor();
			}
			// Any identifier not listed ends here, so a type the definition names but this switch
			// lacks fails with a PatternDefinitionException rather than returning null.
			throw new PatternDefinitionException("Format Unknown Custom Type in SyriVia PXWorkWith");
		}
	}
}
