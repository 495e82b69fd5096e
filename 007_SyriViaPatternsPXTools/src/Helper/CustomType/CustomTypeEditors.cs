/*
 * Builds the option lists that pattern attribute editors show as combo boxes: each editor class
 * reports the ComboBox kind and, in GetComboValues, appends choices to the list the caller passes
 * in. Choices come from fixed strings gated by platform or pattern kind, from objects in the
 * instance's model (SDTs, web panels, themes, user control definitions), or from elements found
 * below an ancestor chosen from the names CustomTypeHelper.GetParentElements yields. Platform is
 * taken from a "platform" attribute on the element or on an enclosing "layout", and falls back to
 * "Web". Editors that read the element's own platform declare that attribute through
 * GetDependencies. Lists drawn from model or instance data are mostly sorted, while fixed option
 * lists keep the order they are added in.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Artech.Common.Helpers.Structure;
using Artech.Common.Properties;

using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Services;

using Artech.Architecture.Common.Objects;

using Artech.Packages.Patterns.Custom;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns.Specification;

using SyriVia.Patterns;
using SyriVia.Patterns.PXTools;


namespace SyriVia.Patterns.PXTools.Helper.CustomType
{
    #region GridCustomRenderTypeEditor
    public class GridCustomRenderTypeEditor : PatternCustomTypeEditor
    {
        public override CustomTypeEditorKind EditorKind
        {
            get { return CustomTypeEditorKind.ComboBox; }
        }

        public override void GetComboValues(PatternInstanceElement element, SpecificationAttribute attribute, System.Collections.Generic.List<object> values)
        {
            string platform = "Web";
            bool is_config = attribute.Specification.RootElement == "config";
            if (!is_config)
                platform = (String)element.Attributes["platform"];

            if (!is_config)
            {
                if (platform == "Web")
                {
                    values.Add("<default>");
                }
                values.Add("<none>");
            }
            foreach (ControlDefinition definition in GenexusBLServices.UserControlsManager.ControlDefinitionCollection)
            {
                if (platform == "Web")
                {
                    if (definition.ControlType == "grid")
                        values.Add(definition.Description);
                }
                else
                {
                    if (definition.ControlType == "list" && definition.Platforms.Contains("SmartDevices"))
                        values.Add(definition.Description);
                }
            }
            // The sort runs after the placeholders are added, so they are ordered together with
            // the control descriptions rather than kept at the top.
            values.Sort();
        }


        /// <summary>
        /// Declares that this attribute's values depend on the element's "platform" attribute,
        /// which GetComboValues reads.
        /// </summary>
        public override void GetDependencies(SpecificationType elementType, SpecificationAttribute attribute, List<SpecificationAttribute> dependsOn)
        {
            // Any exception raised while finding or adding the attribute is swallowed, so building
            // the editor goes on without the dependency.
            try
            {
                dependsOn.Add(elementType.FindAttribute("platform"));
            }
            catch { }
        }
    }
    #endregion GridCustomRenderTypeEditor

    #region SDTCustomTypeEditor
    public class SDTCustomTypeEditor : PatternCustomTypeEditor
    {
        public override CustomTypeEditorKind EditorKind
        {
            get { return CustomTypeEditorKind.ComboBox; }
        }

        /// <summary>
        /// Lists the name of every SDT in the model of the element's instance, sorted.
        /// </summary>
        public override void GetComboValues(PatternInstanceElement element, SpecificationAttribute attribute, System.Collections.Generic.List<object> values)
        {
            foreach (SDT item in SDT.GetAll(element.Instance.Model))
            {
                values.Add(item.Name);
            }
            values.Sort();
        }
    }
    #endregion SDTCustomTypeEditor

    #region MasterPageCustomTypeEditor
    public class MasterPageCustomTypeEditor : PatternCustomTypeEditor
    {
        public override CustomTypeEditorKind EditorKind
        {
            get { return CustomTypeEditorKind.ComboBox; }
        }

        public override void GetComboValues(PatternInstanceElement element, SpecificationAttribute attribute, System.Collections.Generic.List<object> values)
        {
            values.Add("<default>");
            values.Add("<none>");

            foreach (WebPanel item in WebPanel.GetAll(element.Instance.Model))
            {
                if (item.GetPropertyValue<string>("WEB_COMP") == "Master")
                {
                    values.Add(item.Name);
                }
            }
            values.Sort();
        }
    }
    #endregion MasterPageCustomTypeEditor



    #region ThemeCustomTypeEditor
    public class ThemeCustomTypeEditor : PatternCustomTypeEditor
    {
        public override CustomTypeEditorKind EditorKind
        {
            get { return CustomTypeEditorKind.ComboBox; }
        }

        /// <summary>
        /// A theme is listed unless its first "ThemeType" property has the value "idSD"; themes
        /// with no ThemeType property at all are listed as well, because error starts out true.
        /// </summary>
        public override void GetComboValues(PatternInstanceElement element, SpecificationAttribute attribute, System.Collections.Generic.List<object> values)
        {
            values.Add("<default>");

            foreach (Theme item in Theme.GetAll(element.Instance.Model))
            {
                bool error = true;

                foreach (Property p in item.Properties)
                {
                    if (p.Name == "ThemeType")
                    {
                        // Both paths leave the property loop, so only the first ThemeType property
                        // is examined: any other value keeps error true, and "idSD" clears it.
                        if (((String)p.Value) != "idSD") break;
                        error = false;
                        break;
                    }
                }

                if(error)
                    values.Add(item.Name);
            }
            values.Sort();
        }
    }
    #endregion ThemeCustomTypeEditor

    #region TemplateGroupCustomTypeEditor
    public class TemplateGroupCustomTypeEditor : PatternCustomTypeEditor
    {
        public override CustomTypeEditorKind EditorKind
        {
            get { return CustomTypeEditorKind.ComboBox; }
        }

        /// <summary>
        /// Reads the pattern settings for the instance's model and pattern definition and lists the
        /// template names they define after a "&lt;default&gt;" entry.
        /// </summary>
        public override void GetComboValues(PatternInstanceElement element, SpecificationAttribute attribute, System.Collections.Generic.List<object> values)
        {
            values.Add("<default>");
            PatternSettings settings = PatternSettings.Get(element.Instance.Model, element.Instance.Definition); 
            // FromXml has to run before Config is read, so the names come from the settings just
            // loaded for this model.
            GlobalConfigGeneral.FromXml(settings.PatternPart.ToXmlDocument());
            foreach (string item in GlobalConfigGeneral.Config.TemplatesNames())
            {
                values.Add(item);
            }
            values.Sort();
        }
    }
    #endregion TemplateGroupCustomTypeEditor

    #region DefinedImagesCustomTypeEditor
    public class DefinedImagesCustomTypeEditor : PatternCustomTypeEditor
    {
        public override CustomTypeEditorKind EditorKind
        {
            get { return CustomTypeEditorKind.ComboBox; }
        }

        public override void GetComboValues(PatternInstanceElement element, SpecificationAttribute attribute, System.Collections.Generic.List<object> values)
        {
            values.Add("(none)");
            PatternSettings settings = PatternSettings.Get(element.Instance.Model, element.Instance.Definition); 
            GlobalConfigGeneral.FromXml(settings.PatternPart.ToXmlDocument());
            foreach (string item in GlobalConfigGeneral.Config.StandardActionsNames())
            {
                values.Add(item);
            }
            values.Sort();
        }
    }
    #endregion DefinedImagesCustomTypeEditor

    #region SubroutineCustomTypeEditor
    public class SubroutineCustomTypeEditor : PatternCustomTypeEditor
    {
        public override CustomTypeEditorKind EditorKind
        {
            get { return CustomTypeEditorKind.ComboBox; }
        }

        /// <summary>
        /// The search root is an ancestor that Global.ParentInstanceElement picks from the names
        /// CustomTypeHelper.GetParentElements yields. Outside a flow controller it lists code
        /// elements of type "Subroutine", every confirm, and actions whose controlType is "Event";
        /// inside a flow controller it lists block level names instead.
        /// </summary>
        public override void GetComboValues(PatternInstanceElement element, SpecificationAttribute attribute, System.Collections.Generic.List<object> values)
        {
            Global.PXPattern pxPattern = Global.GetPXPattern(element.Instance.Definition);
            PatternInstanceElement root = Global.ParentInstanceElement(element, CustomTypeHelper.GetParentElements());
            XmlDocument xmlDoc = element.Instance.PatternPart.ToXmlDocument();

            if (pxPattern != Global.PXPattern.FlowController)    //if it's not flow controller
            {
                foreach (PatternInstanceElement item in root.SelectElements("codes/code"))
                {
                    if ((String)item.Attributes["type"] == "Subroutine")
                        values.Add((String)item.Attributes["name"]);
                }
                foreach (PatternInstanceElement item in root.SelectElements("confirms/confirm"))
                {
                    values.Add((String)item.Attributes["name"]);
                }
                foreach (PatternInstanceElement item in root.SelectElements("actions/action"))
                {
                    if ((String)item.Attributes["controlType"] == "Event")
                        values.Add((String)item.Attributes["name"]);
                }
            }
            else    //it's a flow controller
            {
                foreach (PatternInstanceElement item in root.SelectElements("blocksLevels/blocksLevel"))
                {
                    // The block level named "Main" is left out of the choices.
                    if ((String)item.Attributes["name"] == "Main") continue;

                    values.Add((String)item.Attributes["name"]);
                }
            }
            values.Sort();
        }
    }
    #endregion SubroutineCustomTypeEditor

    #region ActionCustomTypeEditor
    public class ActionCustomTypeEditor : PatternCustomTypeEditor
    {
        public override CustomTypeEditorKind EditorKind
        {
            get { return CustomTypeEditorKind.ComboBox; }
        }

        public override void GetComboValues(PatternInstanceElement element, SpecificationAttribute attribute, System.Collections.Generic.List<object> values)
        {
            PatternInstanceElement root = Global.ParentInstanceElement(element, CustomTypeHelper.GetParentElements());
            XmlDocument xmlDoc = element.Instance.PatternPart.ToXmlDocument();

            foreach (PatternInstanceElement item in root.SelectElements("*//action"))
            {
                values.Add((String)item.Attributes["name"]);
            }
            values.Sort();
        }
    }
    #endregion ActionCustomTypeEditor

    #region CodeTypeCustomTypeEditor
    public class CodeTypeCustomTypeEditor : PatternCustomTypeEditor
    {
        public override CustomTypeEditorKind EditorKind
        {
            get { return CustomTypeEditorKind.ComboBox; }
        }

        public override void GetComboValues(PatternInstanceElement element, SpecificationAttribute attribute, System.Collections.Generic.List<object> values)
        {
            // generateWeb defaults to true and is read from an enclosing "level" element only when
            // the pattern is not Composer. Example: a Transaction on a web level gets Start,
            // Refresh, RefreshForm, Load, LoadForm, OnLineActivate, Search, ControlEvent,
            // Subroutine, LoadGridCode and LoadGridPages; a Composer gets only Start, Refresh,
            // Load and Subroutine.
            Global.PXPattern pxPattern = Global.GetPXPattern(element.Instance.Definition);

            bool generateWeb = true;
            if (pxPattern != Global.PXPattern.Composer)
            {
                if (Global.HasParentInstanceElement(element, "level"))
                {
                    PatternInstanceElement level = Global.ParentInstanceElement(element, "level");
                    // The attribute is unboxed directly, so the level's generateWeb must hold a
                    // bool.
                    generateWeb = (Boolean)level.Attributes["generateWeb"];
                }
            }

            values.Add("Start");
            values.Add("Refresh");
            if (generateWeb && pxPattern == Global.PXPattern.Transaction)
                values.Add("RefreshForm");
            values.Add("Load");
            if (generateWeb && pxPattern == Global.PXPattern.Transaction)
            {
                values.Add("LoadForm");
                values.Add("OnLineActivate");
                values.Add("Search");
            }
            if (pxPattern != Global.PXPattern.Composer)
                values.Add("ControlEvent");
            values.Add("Subroutine");
            if (generateWeb && pxPattern == Global.PXPattern.Transaction)
            {
                values.Add("LoadGridCode");
                values.Add("LoadGridPages");
            }
            // Only a ParameterRequest pattern that generates web code gets this extra entry; the
            // list is left in the order the entries were added.
            if (generateWeb && pxPattern == Global.PXPattern.ParameterRequest)
                values.Add("ConditionControlPreviousCode");
        }
    }
    #endregion CodeTypeCustomTypeEditor

    #region VariableCustomTypeEditor
    public class VariableCustomTypeEditor : PatternCustomTypeEditor
    {
        public override CustomTypeEditorKind EditorKind
        {
            get { return CustomTypeEditorKind.ComboBox; }
        }

        public override void GetComboValues(PatternInstanceElement element, SpecificationAttribute attribute, System.Collections.Generic.List<object> values)
        {
            // Lists the name of every variable element at least two levels below the search root,
            // as in the action editor, sorted.
            PatternInstanceElement root = Global.ParentInstanceElement(element, CustomTypeHelper.GetParentElements());
            XmlDocument xmlDoc = element.Instance.PatternPart.ToXmlDocument();

            foreach (PatternInstanceElement item in root.SelectElements("*//variable"))
            {
                values.Add((String)item.Attributes["name"]);
            }
            values.Sort();
        }
    }
    #endregion VariableCustomTypeEditor

    #region VariableCollectionCustomTypeEditor
    public class VariableCollectionCustomTypeEditor : PatternCustomTypeEditor
    {
        public override CustomTypeEditorKind EditorKind
        {
            get { return CustomTypeEditorKind.ComboBox; }
        }

        /// <summary>
        /// A variable counts as a collection when its own "collection" attribute is true, or,
        /// failing that, when its "SDT" attribute names an SDT in the model whose root structure is
        /// a collection.
        /// </summary>
        public override void GetComboValues(PatternInstanceElement element, SpecificationAttribute attribute, System.Collections.Generic.List<object> values)
        {
            PatternInstanceElement root = Global.ParentInstanceElement(element, CustomTypeHelper.GetParentElements());
            XmlDocument xmlDoc = element.Instance.PatternPart.ToXmlDocument();

            foreach (PatternInstanceElement item in root.SelectElements("*//variable"))
            {
                Boolean isCollection = false;

                // With no "collection" attribute, the variable starts out as not a collection and
                // only the SDT check can change that.
                if (item.Attributes["collection"] != null)
                    isCollection = (Boolean)item.Attributes["collection"];

                if (!isCollection)
                {
                    if (item.Attributes["SDT"] != null)
                    {
                        // The SDT name is passed through Global.KBQualifiedName before the lookup;
                        // if no SDT is found, the variable stays out of the list.
                        SDT sdt = SDT.Get(element.InstancePart.Model, Global.KBQualifiedName((String)item.Attributes["SDT"]));
                        if (sdt != null)
                            isCollection = sdt.SDTStructure.Root.IsCollection;
                    }
                }

                if(isCollection)
                    values.Add((String)item.Attributes["name"]);
            }
            values.Sort();
        }
    }
    #endregion VariableCollectionCustomTypeEditor

    #region VariableCollectionElementFieldCustomTypeEditor
    public class VariableCollectionElementFieldCustomTypeEditor : PatternCustomTypeEditor
    {
        public override CustomTypeEditorKind EditorKind
        {
            get { return CustomTypeEditorKind.ComboBox; }
        }

        /// <summary>
        /// Finds the variable whose name equals this element's own "name" attribute and lists the
        /// item names of its SDT's root structure, in structure order and unsorted. The list stays
        /// empty when there is no such variable, it has no SDT attribute, or the SDT is not found.
        /// </summary>
        public override void GetComboValues(PatternInstanceElement element, SpecificationAttribute attribute, System.Collections.Generic.List<object> values)
        {
            PatternInstanceElement root = Global.ParentInstanceElement(element, CustomTypeHelper.GetParentElements());
            XmlDocument xmlDoc = element.Instance.PatternPart.ToXmlDocument();

            // The element's name is placed inside a quoted XPath predicate, and only the first
            // matching variable is used.
            PatternInstanceElement variableCollection = root.SelectSingleElement("*//variable[@name='" + element.Attributes["name"] + "']");

            if (variableCollection != null && variableCollection.Attributes["SDT"] != null)
            {
                SDT sdt = SDT.Get(element.InstancePart.Model, Global.KBQualifiedName((String)variableCollection.Attributes["SDT"]));
                if (sdt != null)
                {
                    foreach(IStructureItem item in sdt.SDTStructure.Root.Items)
                    {
                        values.Add(item.Name);
                    }
                }
            }
        }
    }
    #endregion VariableCollectionElementFieldCustomTypeEditor
    
    #region RectangleTypeCustomTypeEditor
    public class RectangleTypeCustomTypeEditor : PatternCustomTypeEditor
    {
        public override CustomTypeEditorKind EditorKind
        {
            get { return CustomTypeEditorKind.ComboBox; }
        }

        /// <summary>
        /// Inside a layout whose platform is anything other than "Web", the platform becomes "Smart
        /// Device"; with no enclosing layout, Web is assumed. Only Web adds "gxui.Panel" after the
        /// three shared entries.
        /// </summary>
        public override void GetComboValues(PatternInstanceElement element, SpecificationAttribute attribute, System.Collections.Generic.List<object> values)
        {
            string platform = "Web";

            if (Global.HasParentInstanceElement(element, "layout"))
            {
                PatternInstanceElement layout = Global.ParentInstanceElement(element, "layout");
                if ((String)layout.Attributes["platform"] != "Web")
                    platform = "Smart Device";
            }

            values.Add("<default>");
            values.Add("Table");
            values.Add("Group");

            if (platform == "Web")
                values.Add("gxui.Panel");
        }
    }
    #endregion RectangleTypeCustomTypeEditor

    #region ActionCallTypeCustomTypeEditor
    public class ActionCallTypeCustomTypeEditor : PatternCustomTypeEditor
    {
        public override CustomTypeEditorKind EditorKind
        {
            get { return CustomTypeEditorKind.ComboBox; }
        }

        /// <summary>
        /// Entries depend on generateWeb (read as in the code type editor), on whether a
        /// "controller" ancestor exists, and on the element's name. Example: an "action" outside a
        /// controller, on a web level, with controlType "Text" and a parent other than
        /// comboActions, gets Link, Call, Subroutine, Prompt, External Link, Event, Submit and
        /// None; a "conditionalCall" inside a controller with generateWeb false gets only Event.
        /// </summary>
        public override void GetComboValues(PatternInstanceElement element, SpecificationAttribute attribute, System.Collections.Generic.List<object> values)
        {
            Global.PXPattern pxPattern = Global.GetPXPattern(element.Instance.Definition);

            bool generateWeb = true;
            if (pxPattern != Global.PXPattern.Composer)
            {
                if (Global.HasParentInstanceElement(element, "level"))
                {
                    PatternInstanceElement level = Global.ParentInstanceElement(element, "level");
                    generateWeb = (Boolean)level.Attributes["generateWeb"];
                }
            }

            Boolean isController = Global.HasParentInstanceElement(element, "controller");

            if (generateWeb)
            {
                // The "<default>" entry is offered only to the two conditional call element kinds,
                // and never under a controller.
                if (element.Name == "actionConditionalCall" || element.Name == "conditionalCall")
                {
                    if (!isController)
                        values.Add("<default>");
                }

                values.Add("Link");
            }

            if (!isController)
                values.Add("Call");

            if (generateWeb)
            {
                if (!isController)
                    values.Add("Subroutine");

                // "Prompt" is offered only to action elements outside a comboActions parent whose
                // control type is Text or Image.
                if (element.Name == "action" && element.Parent.Name != "comboActions")
                {
                    string controlType = (string)element.Attributes["controlType"];
                    if (controlType == "Text" || controlType == "Image")
                        values.Add("Prompt");
                }
                values.Add("External Link");
            }

            values.Add("Event");

            if (generateWeb)
            {
                if (!isController)
                    values.Add("Submit");
            }

            // Conditional calls never get "None".
            if (element.Name != "actionConditionalCall" && element.Name != "conditionalCall")
                values.Add("None");
        }
    }
    #endregion ActionCallTypeCustomTypeEditor

    #region ActionControlTypeCustomTypeEditor
    public class ActionControlTypeCustomTypeEditor : PatternCustomTypeEditor
    {
        public override CustomTypeEditorKind EditorKind
        {
            get { return CustomTypeEditorKind.ComboBox; }
        }

        /// <summary>
        /// "Text" and "Image" are always offered, and "Event" only when the element's parent is
        /// named "actions".
        /// </summary>
        public override void GetComboValues(PatternInstanceElement element, SpecificationAttribute attribute, System.Collections.Generic.List<object> values)
        {
            Global.PXPattern pxPattern = Global.GetPXPattern(element.Instance.Definition);

            values.Add("Text");
            values.Add("Image");

            if (element.Parent.Name == "actions")
                values.Add("Event");
        }
    }
    #endregion ActionControlTypeCustomTypeEditor

    #region ControlInfoTypeCustomTypeEditor
    public class ControlInfoTypeCustomTypeEditor : PatternCustomTypeEditor
    {
        public override CustomTypeEditorKind EditorKind
        {
            get { return CustomTypeEditorKind.ComboBox; }
        }

        /// <summary>
        /// The platform becomes "SmartDevices" when an enclosing layout's platform is not "Web".
        /// Built-in control kinds come first, with the Web-only ones placed among them, followed by
        /// user controls that are marked for control info, are not list or grid controls, and
        /// support the platform.
        /// </summary>
        public override void GetComboValues(PatternInstanceElement element, SpecificationAttribute attribute, System.Collections.Generic.List<object> values)
        {
            string platform = "Web";

            if (Global.HasParentInstanceElement(element, "layout"))
            {
                PatternInstanceElement layout = Global.ParentInstanceElement(element, "layout");
                if ((String)layout.Attributes["platform"] != "Web")
                    platform = "SmartDevices";
            }

            values.Add("Check Box");
            values.Add("Combo Box");
            values.Add("Dynamic Combo Box");

            if (platform == "Web")
                values.Add("Dynamic List Box");

            values.Add("Edit");

            if (platform == "Web")
                values.Add("List Box");

            values.Add("Radio Button");

            if (platform == "Web")
                values.Add("Password Quality Checker");

            foreach (ControlDefinition control in GenexusBLServices.UserControlsManager.ControlDefinitionCollection)
            {
                if (control.IncludeInControlInfo && control.ControlType != "list" && control.ControlType != "grid")
                {
                    if (platform == "Web")
                    {
                        // On Web, the control named PXToolsPasswordQualityChecker is skipped; the
                        // fixed "Password Quality Checker" entry is listed above.
                        if (control.Name != "PXToolsPasswordQualityChecker" && CustomTypeHelper.ContainsPlatform(control, "Web"))
                            values.Add(control.Description);
                    }
                    else
                    {
                        //Smart Device
                        if(CustomTypeHelper.ContainsPlatform(control, platform))
                            values.Add(control.Description);
                    }
                }
            }
        }
    }
    #endregion ControlInfoTypeCustomTypeEditor

    #region CustomTypeHelper
    public class CustomTypeHelper
    {
        /// <summary>
        /// Element names the editors pass to Global.ParentInstanceElement to find the root of their
        /// search, yielded lazily in this order.
        /// </summary>
        public static IEnumerable<String> GetParentElements()
        {
            yield return "selection";
            yield return "section";
            yield return "prompt";
            yield return "transaction";
            yield return "view";
            yield return "level";
        }

        /// <summary>
        /// True when the control lists the platform. For "Web" it is also true when the control
        /// lists no platforms at all. Example: empty Platforms gives true for "Web" and false for
        /// "SmartDevices".
        /// </summary>
        public static bool ContainsPlatform(ControlDefinition control, string platform)
        {
            bool contains = control.Platforms.Contains(platform);

            if (!contains && platform == "Web" && control.Platforms.Count == 0)
                contains = true;

            return contains;
        }

    }
    #endregion CustomTypeHelper

    #region UserControlEditor
    public class UserControlEditor : PatternCustomTypeEditor
    {
        public override CustomTypeEditorKind EditorKind
        {
            get { return CustomTypeEditorKind.ComboBox; }
        }

        /// <summary>
        /// Lists user controls that are not marked for control info, are not grid or list controls
        /// and match the platform, excluding the one named "QueryViewer", sorted. The platform test
        /// repeats the rule in CustomTypeHelper.ContainsPlatform.
        /// </summary>
        public override void GetComboValues(PatternInstanceElement element, SpecificationAttribute attribute, List<object> values)
        {
            string platform = "Web";
            // Here the ancestor lookup is made without a HasParentInstanceElement check, and a
            // null result leaves the platform as "Web".
            PatternInstanceElement layout = Global.ParentInstanceElement(element, "layout");
            if (layout != null)
            {
                if ((String)layout.Attributes["platform"] == "Web")
                    platform = "Web";
                else
                    platform = "SmartDevices";
            }

            foreach (ControlDefinition definition in GenexusBLServices.UserControlsManager.ControlDefinitionCollection)
            {
                if (!definition.IncludeInControlInfo && definition.ControlType != "grid" && definition.ControlType != "list")
                {
                    if (definition.Platforms.Contains(platform) || (platform == "Web" && definition.Platforms.Count == 0))
                    {
                        if (definition.Name != "QueryViewer")
                            values.Add(definition.Description);
                    }
                }
            }
            values.Sort();
        }

        /// <summary>
        /// Same platform dependency as in the grid render editor, with any lookup exception
        /// swallowed.
        /// </summary>
        public override void GetDependencies(SpecificationType elementType, SpecificationAttribute attribute, List<SpecificationAttribute> dependsOn)
        {
            try
            {
                dependsOn.Add(elementType.FindAttribute("platform"));
            }
            catch { }
        }
    }
    #endregion UserControlEditor
}
