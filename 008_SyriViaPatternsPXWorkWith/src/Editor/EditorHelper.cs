/*
 * Customizes the pattern instance editor: it picks which commands each element type offers,
 * rewrites the tree caption and icon of several element types, and fills in new reference elements
 * through a picker. CustomShowElement reads the element's attributes. For modes it also reads the
 * ancestor level and the model's standard-action settings through FindStandardActionDefault. Most
 * branches end by handing off to the base class; only the cases that return true directly skip it.
 * InitializeElement may open a selector and copies the chosen element's key into the new element.
 */
using System;
using System.Collections.Generic;
using Artech.Packages.Patterns.Custom;
using SyriVia.Patterns.PXTools.Helper;
using System.ComponentModel;
using Artech.Architecture.UI.Framework.Services;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns;
using Artech.Common.Diagnostics;
using Artech.Architecture.Common.Objects;
using System.Drawing;
using Artech.Common.Controls;
using Artech.Patterns.WorkWithDevices.Objects;

namespace SyriVia.Patterns.PXWorkWith.Editor
{
    class EditorHelper : PatternEditorHelper
    {
        /// <summary>
        /// Mode names in the order they appear in a web level's caption; each must also be handled
        /// in FindStandardActionDefault for a "default" setting to enable it.
        /// </summary>
        private static readonly string[] m_AllWebModes = new string[] {"Insert", "Update", "Delete", "Display", "Export", "Chart", "AddAll", "AddSelected", "RemoveSelected", "RemoveAll"};
        /// <summary>
        /// A level without web generation only ever shows Insert in its modes caption, whatever its
        /// other mode attributes say.
        /// </summary>
        private static readonly string[] m_AllSDModes = new string[] {"Insert"};
        /// <summary>
        /// Each if is independent, so an element yields only the commands for its own type, and a
        /// type not listed here yields none. Action and ConditionalCall share the same two open
        /// commands.
        /// </summary>
        public override IEnumerable<IPatternEditorCommand> GetCommands(PatternInstanceElement onElement)
        {
            if (onElement.Type == "Variables")
            {
                yield return new SyriVia.Patterns.PXTools.Editor.ImportVariables(onElement);
                yield return new SyriVia.Patterns.PXTools.Editor.SortVariables(onElement);
            }
            if (onElement.Type == "FilterAttributes")
            {
                yield return new CommandAddFilterVariable(onElement);
            }
            if (onElement.Type == "Instance")
            {
                yield return new ConvertToSmartDevicePlatform(onElement);
                yield return new ConvertToWebPlatform(onElement);
            }
            if (onElement.Type == "TemplatesGroup")
            {
                yield return new SyriVia.Patterns.PXTools.Editor.RenameTemplateGroup(onElement);
                yield return new SyriVia.Patterns.PXTools.Editor.TemplateGroupReferences(onElement);
            }
            if (onElement.Type == "Action" || onElement.Type == "ConditionalCall")
            {
                yield return new SyriVia.Patterns.PXTools.Editor.OpenActionObject(onElement);
                yield return new SyriVia.Patterns.PXTools.Editor.OpenActionInstance(onElement);
            }
            if (onElement.Type == "PromptRule")
            {
                yield return new SyriVia.Patterns.PXTools.Editor.OpenPromptObject(onElement);
                yield return new SyriVia.Patterns.PXTools.Editor.OpenPromptInstance(onElement);
            }
        }
        /// <summary>
        /// Returning true keeps the caption and icon set here. The other branches fall through to
        /// the base class, which gets any caption they changed because both values are passed by
        /// ref.
        /// </summary>
        public override bool CustomShowElement(PatternInstanceElement element, ref string caption, ref Icon icon)
        {
            string platform;
            bool isAndroid, isBlackberry, isIPhone, isWeb;
            string iconDir;

            if (element.Type == "Level")
            {
                // Example: name Customer with generateWeb and generateSD both true gives "Level
                // (Customer) (Web) (Smart Device)"; with both false it is just "Level (Customer)".
                var platforms = ((bool)element.Attributes["generateWeb"] ? " (Web)" : "") +
                  ((bool)element.Attributes["generateSD"] ? " (Smart Device)" : "");
                caption = "Level (" + (string)element.Attributes["name"] + ")" + platforms  ;
                return true;
            }
            else if (element.Type == "Modes")
            {
                // The web flag comes from the nearest ancestor level, not from the modes element
                // itself, so switching a level's platform changes which mode list is read.
                bool web = (bool)SyriVia.Patterns.PXTools.Helper.Global.ParentInstanceElement(element, "level").Attributes["generateWeb"];
                string[] modes;
                if (web)
                {
                    modes = m_AllWebModes;
                }
                else
                    modes = m_AllSDModes;
                List<string> enabledModes = new List<string>();
                var standardActions = PXWorkWithSettings.Get(element.Instance.Model).StandardActions;

                foreach (var name in modes)
                {
                    // A mode counts as enabled when its attribute is "true", or when it is
                    // "default" and the model's standard action for that mode has DefaultMode set;
                    // any other value leaves it out.
                    if (element.Attributes.GetPropertyValue<string>(name) == "true" || (element.Attributes.GetPropertyValue<string>(name) == "default" && FindStandardActionDefault(standardActions, name)))
                    {
                        // The four two-pane modes are shown only when the modes element sits
                        // directly under a selection or section element whose UseTwoPaneDialog is
                        // set.
                        if (name == "AddAll" || name == "AddSelected" || name == "RemoveAll" || name == "RemoveSelected")
                        {
                            if ((element.Parent.Name == "selection" || element.Parent.Name == "section") && element.Parent.Attributes.GetPropertyValue<bool>("UseTwoPaneDialog"))
                            {
                                enabledModes.Add(name);
                            }
                        }
                        else
                            enabledModes.Add(name);
                    }
                }
                // Example: a web level has Insert "true", Update "default" with DefaultMode true,
                // and AddAll "true" under a section without UseTwoPaneDialog. Its caption is
                // "modes (Insert, Update)". With nothing enabled the caption is "modes ()".
                caption = "modes (" + string.Join(", ", enabledModes.ToArray()) + ")";
                return true;
            }
            else if (element.Type == "Layout" || element.Type == "ViewLayout" || element.Type == "TransactionLayout")
            {
                platform = element.Attributes.GetPropertyValue<string>("platform");
                // Android, Blackberry and iOS are found by substring, while Web must match the
                // whole platform value; iOS, iPad and iPhone all share one icon.
                isAndroid = platform.Contains("Android");
                isBlackberry = platform.Contains("Blackberry");
                isIPhone = platform.Contains("iOS") || platform.Contains("iPad") || platform.Contains("iPhone");
                isWeb = platform == "Web";

                // Icons are read from .ico files under the pattern definition's base folder.
                iconDir = PXWorkWithPattern.Definition.DefinitionBasePath;

                // Only the web layout gets a new caption; device layouts keep their caption and
                // change just the icon.
                if (isWeb)
                {
                    caption = "Web Layout";
                    icon = new Icon(iconDir + "/icons/platform_web.ico");
                }
                else if (isAndroid)
                    icon = new Icon(iconDir + "/icons/platform_android.ico");

                else if (isBlackberry)
                    icon = new Icon(iconDir + "/icons/platform_blackberry.ico");

                else if (isIPhone)
                    icon = new Icon(iconDir + "/icons/platform_ios.ico");

                // A layout for any other platform sets nothing here and falls through to the base
                // class with caption and icon unchanged.
                if (isWeb || isAndroid || isBlackberry || isIPhone)
                    return true;

            }
            else if (element.Specification.Specification == PXWorkWithPattern.Definition.InstanceSpecification &&
                (element.Type == "Action" || element.Type == "ConditionalCall" || element.Type == "ConfirmResponse"))
            {
                // Applies only to elements of this pattern's instance specification; action-like
                // elements of other specifications reach the base class untouched.
                caption = SyriVia.Patterns.PXTools.Editor.EditorHelper.ActionCaption(element);
            }
            else if (element.Type == "Row" || element.Type == "FilterRow" || element.Type == "TransactionFormRow")
            {
                caption = SyriVia.Patterns.PXTools.Editor.EditorHelper.RowCaption(element);
            }
            else if (element.Type == "VariableReference")
            {
                // Example: name Total with fieldSpecifier Amount gives the caption "Total.Amount";
                // an empty specifier leaves just the name.
                caption = element.Attributes.GetPropertyValue<string>("name");
                var fieldSpecifier = element.Attributes.GetPropertyValue<string>("fieldSpecifier");
                if (fieldSpecifier != string.Empty)
                    caption += "." + fieldSpecifier;
            }

            return base.CustomShowElement(element, ref caption, ref icon);

        }
        /// <summary>
        /// Maps a mode name to the DefaultMode of the matching standard action in the model
        /// settings. A name not in the switch returns false, so a "default" setting on it never
        /// enables the mode.
        /// </summary>
        private bool FindStandardActionDefault(SettingsStandardActionsElement standardActions, string actionName)
        {
            switch (actionName)
            {
                case "Insert":
                    return standardActions.Insert.DefaultMode;
                case "Update":
                    return standardActions.Update.DefaultMode;
                case "Delete":
                    return standardActions.Delete.DefaultMode;
                case "Display":
                    return standardActions.Display.DefaultMode;
                case "Export":
                    return standardActions.Export.DefaultMode;
                case "Chart":
                    return standardActions.Chart.DefaultMode;
                case "AddAll":
                    return standardActions.AddAll.DefaultMode;
                case "AddSelected":
                    return standardActions.AddSelected.DefaultMode;
                case "RemoveAll":
                    return standardActions.RemoveAll.DefaultMode;
                case "RemoveSelected":
                    return standardActions.RemoveSelected.DefaultMode;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Each reference type opens a selector over the enclosing element found by
        /// Global.ParentInstanceElement, passing a search path and two attribute names. It then
        /// copies the chosen element's key into the new element's name.
        /// </summary>
        public override void InitializeElement(PatternInstanceElement element)
        {
            if (element.Type == "ActionReference")
            {
                PatternInstanceElement ae = SyriVia.Patterns.PXTools.Forms.InstanceElementSelector.SelectOne(SyriVia.Patterns.PXTools.Helper.Global.ParentInstanceElement(element, SyriVia.Patterns.PXTools.Helper.CustomType.CustomTypeHelper.GetParentElements()), "*//action", "name", "description");
                // If the picker is cancelled, name is left as it was.
                if (ae != null)
                    element.Attributes["name"] = ae.Attributes["name"];
            }
            else if (element.Type == "VariableReference")
            {
                // Same as the action case but over variables; a cancelled picker leaves name
                // unchanged here too.
                PatternInstanceElement ve = SyriVia.Patterns.PXTools.Forms.InstanceElementSelector.SelectOne(SyriVia.Patterns.PXTools.Helper.Global.ParentInstanceElement(element, SyriVia.Patterns.PXTools.Helper.CustomType.CustomTypeHelper.GetParentElements()), "*//variable", "name", "description");
                if (ve != null)
                    element.Attributes["name"] = ve.Attributes["name"];
            }
            else if (element.Type == "SectionReference")
            {
                PatternInstanceElement ve = SyriVia.Patterns.PXTools.Forms.InstanceElementSelector.SelectOne(SyriVia.Patterns.PXTools.Helper.Global.ParentInstanceElement(element, SyriVia.Patterns.PXTools.Helper.CustomType.CustomTypeHelper.GetParentElements()), "*//section", "code", "description");
                // Sections are chosen by code, and the code is stored in the reference's name.
                if (ve != null)
                    element.Attributes["name"] = ve.Attributes["code"];
            }
            else if (element.Type == "TemplatesGroup")
            {
                // A new templates group gets its name through TemplateGroupNameManager.New rather
                // than through a selector.
                SyriVia.Patterns.PXTools.Forms.TemplateGroupNameManager.New(element);
            }
        }
    }
}
