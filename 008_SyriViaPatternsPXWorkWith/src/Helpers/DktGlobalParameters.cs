/*
 * Derives the settings used to generate an object from a pattern grid element (a section,
 * selection or prompt) and reads a few generation values from XML nodes. ObjType classifies the
 * element, and TemplateType turns that kind into a template choice. LevelName finds the enclosing
 * level: sections are located through GlobalWW helpers, while selections and prompts use their
 * direct Parent. ObjectName builds on LevelName. ShowProgramName falls back to the work-with
 * configuration when no value is set. All members are static and keep no state, so they can be
 * called in any order.
 */
using System;
using System.Xml;
using Artech.Common.Helpers.Templates;
using Artech.Common.Framework;
using Artech.Packages.Patterns;
using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Patterns.PXWorkWith.Helpers
{
    public class DktGlobalParameters
    {
        /// <summary>
        /// Type of object to generate based on a "gridElement"
        /// </summary>
        /// <param name="gridElement">SectionElement or SelectionElement or PromptElement</param>
        /// <returns>Type: WorkWithMain, WorkWithSubordinate, Query, Component, Popup or Prompt</returns>
        public static SyriVia.Patterns.PXTools.Helper.Global.ObjType ObjType(UGridElement gridElement)
        {
            // WorkWithMain is the fallback for any element that is not a section, selection or prompt, and
            // for a selection whose level type matches none of the cases below.
            SyriVia.Patterns.PXTools.Helper.Global.ObjType ret = SyriVia.Patterns.PXTools.Helper.Global.ObjType.WorkWithMain;
            if (gridElement is SectionElement)
            {
                ret = SyriVia.Patterns.PXTools.Helper.Global.ObjType.WorkWithSubordinate;
            }
            else if (gridElement is SelectionElement)
            {
                ret = SyriVia.Patterns.PXTools.Helper.Global.ObjType.WorkWithMain;
                SelectionElement selectionElement = (SelectionElement)gridElement;
                // A selection's kind is decided entirely by the Type string of the level that owns
                // it.
                LevelElement parenLevelElement = selectionElement.Parent;
                // Level types are compared as exact, case-sensitive strings; an unlisted type
                // keeps WorkWithMain.
                switch (parenLevelElement.Type)
                {
                    case "Query":
                        ret = SyriVia.Patterns.PXTools.Helper.Global.ObjType.Query;
                        break;
                    case "Work With":
                        ret = SyriVia.Patterns.PXTools.Helper.Global.ObjType.WorkWithMain;
                        break;
                    case "Component":
                        ret = SyriVia.Patterns.PXTools.Helper.Global.ObjType.Component;
                        break;
                    case "Popup":
                        ret = SyriVia.Patterns.PXTools.Helper.Global.ObjType.Popup;
                        break;
                }
            }
            else if (gridElement is PromptElement)
            {
                ret = SyriVia.Patterns.PXTools.Helper.Global.ObjType.Prompt;
            }
            return ret;
        }

        /// <summary>
        /// Name of the level containing gridElement
        /// </summary>
        /// <param name="gridElement">SectionElement or SelectionElement or PromptElement</param>
        public static string LevelName(UGridElement gridElement)
        {
            // Any element that is not a section, selection or prompt returns this empty name.
            string ret = "";
            if (gridElement is SectionElement)
            {
                SectionElement sectionElement = (SectionElement)gridElement;
                // A section's level is found through its enclosing Sections element, taking two
                // Parent steps above it.
                SectionsElement parentSectionsElement = GlobalWW.SectionParentSections(sectionElement);
                ret = parentSectionsElement.Parent.Parent.Name;
            }
            else if (gridElement is SelectionElement)
            {
                SelectionElement selectionElement = (SelectionElement)gridElement;
                LevelElement parenLevelElement = selectionElement.Parent;
                ret = parenLevelElement.Name;
            }
            else if (gridElement is PromptElement)
            {
                PromptElement promptElement = (PromptElement)gridElement;
                // For a prompt the level is simply its direct parent.
                ret = promptElement.Parent.Name;
            }
            return ret;
        }

        /// <summary>
        /// Name of the object to be generated
        /// </summary>
        /// <param name="gridElement">SectionElement or SelectionElement or PromptElement</param>
        public static string ObjectName(UGridElement gridElement)
        {
            // The level name is computed for every element, but only sections and the final else
            // branch use it; prompts name themselves.
            string levelName = LevelName(gridElement);
            string objectName = "";
            if (gridElement is SectionElement)
            {
                SectionElement sectionElement = (SectionElement)gridElement;
                int sectionIndex = GlobalWW.SectionIndex(sectionElement);
                // A Wcname of "<default>" or empty means no explicit name, so one is built from
                // the level name and the section's position.
                if (sectionElement.Wcname == "<default>" || sectionElement.Wcname == string.Empty)
                {
                    // The index is left-padded to two digits with zeros: level "Customer" and
                    // index 3 give " 3", then "03", so the result is "Customer03". An index of 12
                    // gives "Customer12", and 123 is not cut, giving "Customer123".
                    objectName = levelName + sectionIndex.ToString().PadLeft(2).Replace(" ", "0");
                }
                else
                {
                    objectName = sectionElement.Wcname;
                }
            }
            else if (gridElement is PromptElement)
            {
                PromptElement promptElement = (PromptElement)gridElement;
                // A prompt with an empty Name takes its parent's name, which is the same value
                // LevelName returns for a prompt.
                if (promptElement.Name != string.Empty)
                {
                    objectName = promptElement.Name;
                }
                else
                {
                    objectName = promptElement.Parent.Name;
                }
            }
            else
            {
                // Selections get their level name. Any other element type gets the empty string
                // that LevelName returns for it.
                objectName = levelName;
            }
            return objectName;
        }

        /// <summary>
        /// Sections read the setting from the element one Parent above their Sections container,
        /// and selections read their own. Prompts and other elements start empty, so they always
        /// end up with the configured default.
        /// </summary>
        public static string ShowProgramName(UGridElement gridElement)
        {
            string showProgramName = "";
            if (gridElement is SectionElement)
            {
                SectionElement sectionElement = (SectionElement)gridElement;
                SectionsElement parentSectionsElement = GlobalWW.SectionParentSections(sectionElement);
                showProgramName = parentSectionsElement.Parent.ShowProgramName;
            }
            else if (gridElement is SelectionElement)
            {
                SelectionElement selectionElement = (SelectionElement)gridElement;
                showProgramName = selectionElement.ShowProgramName;
            }
            if (showProgramName == "<default>" || showProgramName == string.Empty)
                showProgramName = GlobalWorkWithConfig.Config.Form("showProgramName").ToLower();
            return showProgramName;
        }

        /// <summary>
        /// For a subordinate section, if mainNode has no parameters node, the list is read from
        /// mainNode's grandparent instead. Caller and called parameters are then adjusted. Every
        /// other type returns the list read from mainNode as is.
        /// </summary>
        public static SyriVia.Patterns.PXTools.Helper.ParameterList ParameterList(SyriVia.Patterns.PXTools.Helper.Global.ObjType type, XmlNode mainNode)
        {
            SyriVia.Patterns.PXTools.Helper.ParameterList parameterList = new SyriVia.Patterns.PXTools.Helper.ParameterList(mainNode);
            if (type == SyriVia.Patterns.PXTools.Helper.Global.ObjType.WorkWithSubordinate)
            {
                if (!parameterList.HasParametersNode())
                    parameterList = new SyriVia.Patterns.PXTools.Helper.ParameterList(mainNode.ParentNode.ParentNode);
                parameterList.FixCalledCallerParameters();
            }
            return parameterList;
        }

        public static string PageSize(XmlNode mainNode, SyriVia.Patterns.PXTools.Helper.Global.Platform platform)
        {
            // A null mainNode yields an empty string without throwing; only a present node with an
            // empty page attribute raises the error below.
            string pageSize = "";
            if (mainNode != null)
            {
                pageSize = SyriVia.Patterns.PXTools.Helper.Global.AttributeValue(mainNode, "page");
                if (pageSize != "<unlimited>")
                {
                    // On Web "<default>" becomes a runtime variable; on other platforms
                    // "<default>" is returned unchanged.
                    if (pageSize == "<default>" && platform == SyriVia.Patterns.PXTools.Helper.Global.Platform.Web)
                        pageSize = "&PageRows";

                    // The empty check applies on every platform. For example, a page attribute of
                    // "20" passes through as "20", while "" throws.
                    if (pageSize == "")
                        throw new Artech.Packages.Patterns.PatternApplicationException("GridRows cannot be null.");
                }
                else if (platform == SyriVia.Patterns.PXTools.Helper.Global.Platform.Web)
                {
                    // On Web "<unlimited>" becomes "0"; on other platforms the "<unlimited>" text
                    // is returned as is.
                    pageSize = "0";
                }
            }
            return pageSize;
        }

        public static SyriVia.Patterns.PXTools.Helper.TemplateType TemplateType(UGridElement gridElement)
        {
            SyriVia.Patterns.PXTools.Helper.Global.ObjType objType = ObjType(gridElement);
            // Every type except WorkWithSubordinate and Prompt uses the multi-row object template.
            switch (objType)
            {
                case SyriVia.Patterns.PXTools.Helper.Global.ObjType.WorkWithMain:
                    return SyriVia.Patterns.PXTools.Helper.TemplateType.MultiRowsObj;
                case SyriVia.Patterns.PXTools.Helper.Global.ObjType.Component:
                    return SyriVia.Patterns.PXTools.Helper.TemplateType.MultiRowsObj;
                case SyriVia.Patterns.PXTools.Helper.Global.ObjType.Query:
                    return SyriVia.Patterns.PXTools.Helper.TemplateType.MultiRowsObj;
                case SyriVia.Patterns.PXTools.Helper.Global.ObjType.Popup:
                    return SyriVia.Patterns.PXTools.Helper.TemplateType.MultiRowsObj;
                case SyriVia.Patterns.PXTools.Helper.Global.ObjType.WorkWithSubordinate:
                    return SyriVia.Patterns.PXTools.Helper.TemplateType.MultiRowsSection;
                case SyriVia.Patterns.PXTools.Helper.Global.ObjType.Prompt:
                    return SyriVia.Patterns.PXTools.Helper.TemplateType.MultiRowsPrompt;
                // ObjType never returns a value outside the six cases above, so this branch only
                // serves other members of the enum, such as PXFlowController.
                default:
                    return SyriVia.Patterns.PXTools.Helper.TemplateType.MultiRowsObj;
            }
        }

        /// <summary>
        /// Builds a caption expression from the caption and description attributes, quoting only
        /// the description. For example, caption "Name" and description "Customer" give "Name +
        /// 'Customer'". Description alone gives "'Customer'", caption alone gives "Name", and
        /// neither gives "".
        /// </summary>
        public static string Caption(XmlNode node)
        {
            string caption = "";
            caption += SyriVia.Patterns.PXTools.Helper.Global.AttributeValue(node, "caption");
            if (SyriVia.Patterns.PXTools.Helper.Global.AttributeValue(node, "caption") != string.Empty && SyriVia.Patterns.PXTools.Helper.Global.AttributeValue(node, "description") != string.Empty)
            {
                caption += " + ";
            }
            if (SyriVia.Patterns.PXTools.Helper.Global.AttributeValue(node, "description") != string.Empty)
            {
                caption += "'" + SyriVia.Patterns.PXTools.Helper.Global.AttributeValue(node, "description") + "'";
            }
            return caption;
        }       
    }   
}
