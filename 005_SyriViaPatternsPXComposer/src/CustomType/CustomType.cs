/*
 * Supplies editors for the pattern's custom attribute types. CustomTypeSupport maps a type id to a
 * new editor instance and throws for ids it does not know. ThemeClassCustomTypeEditor offers a
 * combo of theme class names. To build it, it resolves a theme, then picks a base class from where
 * the edited attribute sits, and fills the list from ClassTypeConverter.GetThemeClasses. For the
 * theme it takes the enclosing level's theme attribute in instance specifications, falling back to
 * the model's Theme property. It also declares the controlType and inGrid attributes as
 * dependencies.
 */
using System;
using System.Collections.Generic;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Custom;
using Artech.Packages.Patterns.Specification;
using Artech.Packages.Patterns.Objects;
using Artech.Architecture.Common.Services;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.CustomTypes;
using Artech.Architecture.Common.Objects;
using SyriVia.Patterns.PXTools.Helper;
using Artech.Common.Properties;
using SyriVia.Patterns.PXTools.Helper.CustomType;

namespace SyriVia.Patterns.PXComposer.CustomType
{
    internal class CustomTypeSupport : PatternCustomTypeSupport
    {
        /// <summary>
        /// The match is an exact, case-sensitive comparison on the id. A null or unlisted id
        /// reaches the throw below.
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
                case "ThemeClass":
                    return new ThemeClassCustomTypeEditor();
                case "CodeType":
                    return new CodeTypeCustomTypeEditor();
                case "RectangleType":
                    return new RectangleTypeCustomTypeEditor();
                case "ActionCallType":
                    return new ActionCallTypeCustomTypeEditor();
                case "ActionControlType":
                    return new ActionControlTypeCustomTypeEditor();
                case "DefinedImages":
                    return new DefinedImagesCustomTypeEditor();
            }

            throw new PatternDefinitionException("Format Unknown Custom Type in PXComposer");
        }
        
    }

    internal class ThemeClassCustomTypeEditor : PatternCustomTypeEditor
    {
        /// <summary>
        /// Base theme class names that GetBaseClass returns to narrow the combo list.
        /// </summary>
        private static class BaseClass 
        {
            public const String Button = "Button";
            public const String Image = "Image";
            public const String TextBlock = "TextBlock";
            public const String Grid = "Grid";
            public const String Table = "Table";
            public const String Attribute = "Attribute";
            public const String Group = "Group";
        }

        public override CustomTypeEditorKind EditorKind
        {
            get
            {
                return CustomTypeEditorKind.Combo;
            }
        }
        
        /// <summary>
        /// Adds to whatever the list already holds, skipping names already present, and then sorts
        /// the whole list, including earlier entries.
        /// </summary>
        public override void GetComboValues(PatternInstanceElement element, SpecificationAttribute attribute, List<Object> values)
        {
                        
            Theme defaultTheme = GetDefaultTheme(element, attribute);

            // May be null when the attribute matches none of the cases in GetBaseClass; it is
            // passed on unchanged.
            string baseClass = GetBaseClass(element, attribute);
            
            foreach (string tc_Temp in ClassTypeConverter.GetThemeClasses(defaultTheme, baseClass))
            {
                if (!(values.Contains(tc_Temp)))
                {
                    values.Add(tc_Temp);
                }
            }
            values.Sort();

        }

        /// <summary>
        /// Any exception from either lookup is swallowed. If the first lookup throws, the second is
        /// never attempted.
        /// </summary>
        public override void GetDependencies(SpecificationType elementType, SpecificationAttribute attribute, List<SpecificationAttribute> dependsOn)
        {
            try
            {
                dependsOn.Add(elementType.FindAttribute("controlType"));
                dependsOn.Add(elementType.FindAttribute("inGrid"));
            }
            catch
            { }
        }

        private Theme GetDefaultTheme(PatternInstanceElement element, SpecificationAttribute specAttribute)
        {
            PXComposerSettings composerSettings = PXComposerSettings.Get(element.Instance.Model);
            // The model's current composer settings are loaded into GlobalConfigGeneral on every
            // call, before the theme is resolved.
            GlobalConfigGeneral.FromXml(composerSettings.ToXmlDocument());

            Theme te_Theme = null;

            // Only instance-specification attributes look at the level's theme; settings
            // attributes go straight to the model property.
            if (specAttribute.Specification == PXComposerPattern.Definition.InstanceSpecification)
            {
                PatternInstanceElement pie_Level = Global.ParentInstanceElement(element, "level");
                // A missing theme or the literal "<default>" leaves te_Theme null, so the
                // model-level theme is used instead.
                if (pie_Level.Attributes["theme"] != null && (string)pie_Level.Attributes["theme"] != "<default>")
                {
                    te_Theme = Theme.Get(element.Instance.Model, (string)pie_Level.Attributes["theme"]);
                }
            }

            if (te_Theme == null)
            {
                // If the model has no Theme reference, the method returns null.
                KBObjectReference or_Theme = element.Instance.Model.GetPropertyValue<KBObjectReference>("Theme");
                if (or_Theme != null)
                {
                    te_Theme = (Theme)or_Theme.GetKBObject(element.Instance.Model);
                }
            }                        
            return te_Theme;
        }

        /// <summary>
        /// Maps the attribute's position to a base class name. In the settings ThemeClasses type it
        /// switches on the attribute name. For Action elements it uses buttonClass plus
        /// controlType. For Rectangle elements it uses the attribute name. It returns null when
        /// nothing matches.
        /// </summary>
        private string GetBaseClass(PatternInstanceElement element, SpecificationAttribute attribute)
        {
            if (attribute.Specification == PXComposerPattern.Definition.SettingsSpecification &&
                attribute.ParentType.Name == "ThemeClasses")
            {
                switch (attribute.Name)
                {
                    case "BigButton":
                    case "Button":
                        return ThemeClassCustomTypeEditor.BaseClass.Button;
                    case "Image":
                        return ThemeClassCustomTypeEditor.BaseClass.Image;
                    case "DataCategoryText":
                    case "PgmName":
                    case "Separator":
                    case "TabDataCategoryText":
                    case "ComboActionsLabel":
                    case "TabComboActionsLabel":
                        // These captions and labels use text block classes; the next groups map
                        // layout cells to Table, combo action controls to Attribute and group
                        // containers to Group.
                        return ThemeClassCustomTypeEditor.BaseClass.TextBlock;
                    case "DataFormCellAttribute":
                    case "DataFormCellCategory":
                    case "DataFormCellLabel":
                    case "MaximizedTable":
                    case "ViewTable":
                    case "Rectangle":
                    case "ButtonsTable":
                    case "ButtonsCell":
                        return ThemeClassCustomTypeEditor.BaseClass.Table;
                    case "ComboActions":
                    case "TabComboActions":
                        return ThemeClassCustomTypeEditor.BaseClass.Attribute;
                    case "Group":
                    case "GroupWithoutCaption":
                    case "TabGroup":
                    case "TabGroupWithoutCaption":
                        return ThemeClassCustomTypeEditor.BaseClass.Group;
                }
            }
            else if (attribute.Specification == PXComposerPattern.Definition.InstanceSpecification &&
                element.Type == "Action" &&
                attribute.Name == "buttonClass" &&
                (string)element.Attributes["controlType"] == "Text")
            {
                // A Text control type maps to Button classes; the next branch maps an Image
                // control type to Image classes. Any other control type falls through to null.
                return ThemeClassCustomTypeEditor.BaseClass.Button;
            }
            else if (attribute.Specification == PXComposerPattern.Definition.InstanceSpecification &&
                     element.Type == "Action" &&
                     attribute.Name == "buttonClass" &&
                     (string)element.Attributes["controlType"] == "Image")
            {
                return ThemeClassCustomTypeEditor.BaseClass.Image;                
            }
            else if (attribute.Specification == PXComposerPattern.Definition.InstanceSpecification &&
                element.Type == "Rectangle" &&
                attribute.Name == "themeClass")
            {
                // "<default>" resolves to the settings value Form.RectangleControlType. For
                // example, a controlType of "<default>" with a setting of "Group" yields Group.
                string rectType = (string) element.Attributes["controlType"];
                if (rectType == "<default>")
                {
                    PXComposerSettings psSettings = PXComposerSettings.Get(element.Instance.Model);
                    rectType = psSettings.Form.RectangleControlType;
                }
                // Only Table and Group yield a base class. Since this branch already claimed
                // themeClass, other values return null rather than reaching the next branch.
                if (rectType == "Table")
                {
                    return ThemeClassCustomTypeEditor.BaseClass.Table;
                }
                else if (rectType == "Group")
                {
                    return ThemeClassCustomTypeEditor.BaseClass.Group;
                }
            }
            else if (attribute.Specification == PXComposerPattern.Definition.InstanceSpecification &&
               element.Type == "Rectangle")
            {
                // The attribute, cell and label class attributes of a Rectangle each map to a
                // fixed base class regardless of its controlType.
                if (attribute.Name == "attributeThemeClass")
                {
                    return ThemeClassCustomTypeEditor.BaseClass.Attribute;
                }
                else if ((attribute.Name == "attributeCellThemeClass") || (attribute.Name == "labelCellThemeClass"))
                {
                    return ThemeClassCustomTypeEditor.BaseClass.Table;
                }
                else if (attribute.Name == "labelThemeClass")
                {
                    return ThemeClassCustomTypeEditor.BaseClass.TextBlock;
                }
            }
            return null;
        }

    }
}
