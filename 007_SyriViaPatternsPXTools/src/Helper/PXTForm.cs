/*
 * Builds form markup as strings for pattern-generated objects. For the web platform it writes
 * gxTextBlock, table, FIELDSET group, gxui panel and grid-column markup, and for any other
 * platform it writes textblock, group, table/row/cell and data elements. Most overloads fill in
 * defaults and forward to the fullest overload, which either joins markup by hand or calls
 * WebForm. Begin and End methods are paired by the caller, and the End method must get the same
 * platform and node so its closing tags match what was opened. Theme classes, default control
 * types and column widths come from GlobalConfigGeneral.Config.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Artech.Udm.Framework;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Descriptors;
using System.Windows.Forms;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Helpers;
using SyriVia.Patterns.PXTools;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXTools.Helper
{
    /// <summary>
    /// Holds only static builders and keeps no state, so every call depends on nothing but its
    /// arguments and the global configuration.
    /// </summary>
    public class PXTForm
    {
        /// <summary>
        /// Text goes through WebForm.TextBlock, while Html and RowHtml write gxTextBlock directly
        /// with GxFormat "HTML" or "Raw HTML". RowHtml writes no Class attribute.
        /// </summary>
        public enum TextBlockFormat { Text, Html, RowHtml };

        #region TextBlock
        public static string TextBlock(string name) 
        {
            // Gives an empty web text block in raw-HTML format: empty caption, empty theme, and
            // only the id set from name.
            return TextBlock(Global.Platform.Web, name, "", "", TextBlockFormat.RowHtml);
        }

        public static string TextBlock(string name, string text, string themeClass)
        {
            return TextBlock(Global.Platform.Web, name, text, themeClass);
        }

        public static string TextBlock(Global.Platform platform, string name, string text, string themeClass)
        {
            return TextBlock(platform, name, text, themeClass, TextBlockFormat.Text);
        }

        /// <summary>
        /// Only the caption is passed through Global.Escape, and name and themeClass are inserted
        /// as given. Outside the web platform the format is not read, and a textblock element with
        /// AutoGrow False is always written.
        /// </summary>
        public static string TextBlock(Global.Platform platform, string name, string text, string themeClass, TextBlockFormat format)
        {
            string HTML = "";
            if (platform == Global.Platform.Web)
            {
                switch (format)
                {
                    case TextBlockFormat.Text:
                        return WebForm.TextBlock(name, themeClass, text);
                    case TextBlockFormat.RowHtml:
                        HTML += "<gxTextBlock name=\"\" GxFormat=\"Raw HTML\" Caption=\"" + Global.Escape(text) + "\" id=\"" + name + "\" />";
                        return HTML;
                    case TextBlockFormat.Html:
                        HTML += "<gxTextBlock name=\"\" GxFormat=\"HTML\" Class=\"" + themeClass + "\" Caption=\"" + Global.Escape(text) + "\" id=\"" + name + "\" />";
                        return HTML;
                }
            }
            else
            {
                HTML += "<textblock controlName=\"" + name + "\" caption=\"" + Global.Escape(text) + "\" AutoGrow=\"False\" class=\"" + themeClass + "\" />";
                return HTML;
            }
            // Reached only on the web platform when format holds a value outside the three enum
            // members, for example an int cast to TextBlockFormat.
            return "";
        }

        #region HTML
        /// <summary>
        /// Wraps the tag name in angle brackets without escaping, so Tag("TR") gives "&lt;TR&gt;"
        /// and CloseTag("TR") gives "&lt;/TR&gt;".
        /// </summary>
        public static string Tag(string tag)
        {
            return "<" + tag + ">";
        }

        public static string CloseTag(string tag)
        {
            return "</" + tag + ">";
        }

        /// <summary>
        /// The arguments reach WebForm.Image in a different order: imageName comes before the click
        /// event and tooltipText is passed last. This overload passes null as the click event.
        /// </summary>
        public static string Image(string name, string themeClass, string tooltipText, string imageName)
        {
            return WebForm.Image(name, themeClass, imageName, null, tooltipText);
        }

        public static string Image(string name, string themeClass, string tooltipText, string imageName, string clickEvent)
        {
            return WebForm.Image(name, themeClass, imageName, clickEvent, tooltipText);
        }
        #endregion
        #endregion

        #region Table
        public static string BeginTable()
        {
            return BeginTable("", "");
        }
        public static string BeginTable(string name, string themeClass)
        {
            return BeginTable(name, themeClass, null, null, "", null);
        }
        public static string BeginTable(string name, string themeClass, int? cellSpacing, int? cellPadding, string rules, int? border)
        {
            return BeginTable(name, themeClass, cellSpacing, cellPadding, rules, border, null, null);
        }
        /// <summary>
        /// Builds the extra-attribute dictionary that WebForm.BeginTable receives. Border, width
        /// and height are added only when they are not null, and spacing and padding travel as
        /// separate arguments. For example, border 0 with width "100%" gives entries border=0,
        /// rules=none and width=100%.
        /// </summary>
        public static string BeginTable(string name, string themeClass, int? cellSpacing, int? cellPadding, string rules, int? border, string width, string height)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            if (border != null)
                dictionary.Add("border", border);
            // The rules entry is always "none", whatever the rules argument holds.
            dictionary.Add("rules", "none");
            if (width != null)
                dictionary.Add("width", width);
            if (height != null)
                dictionary.Add("height", height);

            return WebForm.BeginTable(name, themeClass, cellSpacing, cellPadding, dictionary);
        }
        /// <summary>
        /// Writes border and rules into the caller's own dictionary through the indexer, so
        /// existing entries are overwritten and the caller sees the change. Border is stored even
        /// when it is null. The dictionary must not be null, or the first assignment throws
        /// NullReferenceException.
        /// </summary>
        public static string BeginTable(string name, string themeClass, int? cellSpacing, int? cellPadding, string rules, int? border, Dictionary<string, object> dictionary)
        {
            dictionary["border"] = border;
            dictionary["rules"] = "none";

            return WebForm.BeginTable(name, themeClass, cellSpacing, cellPadding, dictionary);
        }
        #endregion

        #region Group
        /// <summary>
        /// Width and height must be non-null: an empty string skips the attribute, but a null value
        /// passes the empty check and then Contains is called on it.
        /// </summary>
        public static string BeginGroup(Global.Platform platform, string name, string caption, string themeClass, string width, string height)
        {
            string HTML = "";
            if (platform == Global.Platform.Web)
            {
                HTML = "<FIELDSET ";

                if (height != string.Empty)
                {
                    // A size without "%" is taken as pixels, so height "200" becomes
                    // height="200px", while "50%" is written unchanged.
                    HTML += "height=\"" + height;
                    if (!height.Contains("%"))
                        HTML += "px";
                    HTML += "\" ";
                }
                if (width != string.Empty)
                {
                    HTML += "width=\"" + width;
                    if (!width.Contains("%"))
                        HTML += "px";
                    HTML += "\" ";
                }

                // An explicit themeClass wins. Otherwise the configured "Group" theme is used when
                // there is a caption, and "GroupWithoutCaption" when there is none.
                string theme = (themeClass != string.Empty ? themeClass : (caption != string.Empty ? GlobalConfigGeneral.Config.Theme("Group") : GlobalConfigGeneral.Config.Theme("GroupWithoutCaption")));

                HTML += "class=\"" + theme + "\" id=\"" + name + "\" CaptionExpression=\"" + caption + "\">";
                // The legend class adds "Title" to the chosen theme, so theme "Group" gives legend
                // class "GroupTitle". The caption is not escaped in either attribute or content.
                HTML += "<LEGEND contentEditable=\"false\" class=\"" + theme + "Title\">" + caption + "</LEGEND>";
            }
            else
            {
                // Width and height are not written here. The id is a new GUID on each call, so two
                // calls with the same arguments give different markup. The fallback theme is
                // looked up for the given platform.
                HTML += "<group id=\"" + Guid.NewGuid() + "\" controlName=\"" + name + "\" caption=\"" + caption + "\" class=\"" + (themeClass != string.Empty ? themeClass : GlobalConfigGeneral.Config.Theme("Group", platform)) + "\">";
            }
            return HTML;
        }
        /// <summary>
        /// Must get the same platform as the matching BeginGroup, since FIELDSET and group close
        /// differently.
        /// </summary>
        public static string EndGroup(Global.Platform platform)
        {
            if (platform == Global.Platform.Web)
                return "</FIELDSET>";
            return "</group>";
        }
        #endregion

        #region Rectangle
        public static string BeginRectangle(System.Xml.XmlNode rectangleNode)
        {
            return BeginRectangle(Global.Platform.Web, rectangleNode);
        }
        /// <summary>
        /// Turns a rectangle node into opening markup whose shape depends on its controlType
        /// attribute. An unrecognised type returns an empty string, and EndRectangle also returns
        /// empty for it, so the pair stays balanced.
        /// </summary>
        public static string BeginRectangle(Global.Platform platform, System.Xml.XmlNode rectangleNode)
        {
            if (platform == Global.Platform.Web)
            {
                string controlType = Global.AttributeValue(rectangleNode, "controlType");
                // The "<default>" value is compared ignoring case and replaced by the configured
                // web rectangle control type. The same comparison then picks the switch case.
                if (controlType.ToLower() == "<default>")
                    controlType = GlobalConfigGeneral.Config.Form("RectangleControlType");

                string rectangleName = "";
                // A named node gets the "rec" prefix, so node name "Main" gives "recMain". An
                // unnamed node gets an empty control name.
                if (Global.NodeName(rectangleNode) != string.Empty)
                    rectangleName = "rec" + Global.NodeName(rectangleNode);

                switch (controlType.ToLower())
                {
                    case "table":
                        string theme = GlobalConfigGeneral.Config.Theme("Rectangle", platform);
                        if (Global.AttributeValue(rectangleNode, "themeClass") != string.Empty)
                            theme = Global.AttributeValue(rectangleNode, "themeClass");
                        // Spacing, padding and border are all 0, and one row and cell are opened
                        // so the rectangle's content lands in a single cell. EndRectangle closes
                        // with "</TD></TR>" before ending the table.
                        return BeginTable(rectangleName, theme, 0, 0, "", 0, Global.AttributeValue(rectangleNode, "width"), Global.AttributeValue(rectangleNode, "height")) + "<TR><TD>";
                    case "group":
                        return BeginGroup(platform, rectangleName, Global.NodeDescription(rectangleNode), Global.AttributeValue(rectangleNode, "themeClass"), Global.AttributeValue(rectangleNode, "width"), Global.AttributeValue(rectangleNode, "height"));
                    case "gxui.panel":
                        // Collapsible is true only when the attribute reads "true" in any letter
                        // case; an empty or other value gives a fixed panel.
                        return BeginPanel(rectangleName, Global.NodeDescription(rectangleNode), Global.AttributeValue(rectangleNode, "themeClass"), Global.AttributeValue(rectangleNode, "width"), Global.AttributeValue(rectangleNode, "height"),(Global.AttributeValue(rectangleNode, "collapsible").ToLower() == "true"));
                }
            }
            else
            {
                string controlType = Global.AttributeValue(rectangleNode, "controlType");
                if (controlType.ToLower() == "<default>")
                    controlType = GlobalConfigGeneral.Config.Form("SDRectangleControlType");

                string rectangleName = "";
                if (Global.NodeName(rectangleNode) != string.Empty)
                    rectangleName = "rec" + Global.NodeName(rectangleNode);

                switch (controlType.ToLower())
                {
                    case "table":
                        string theme = GlobalConfigGeneral.Config.Theme("Rectangle");
                        if (Global.AttributeValue(rectangleNode, "themeClass") != string.Empty)
                            theme = Global.AttributeValue(rectangleNode, "themeClass");
                        // The table, row and cell each get a new GUID id, and only the table
                        // carries controlName. No class or size attributes are written.
                        return ("<table id=\"" + Guid.NewGuid() + "\" controlName=\"" + rectangleName + "\">" + "<row id=\"" + Guid.NewGuid() + "\">" + "<cell id=\"" + Guid.NewGuid() + "\">");
                    case "group":
                        return BeginGroup(platform, rectangleName, Global.NodeDescription(rectangleNode), Global.AttributeValue(rectangleNode, "themeClass"), Global.AttributeValue(rectangleNode, "width"), Global.AttributeValue(rectangleNode, "height"));
                }
            }
            return "";
        }

        public static string EndRectangle(System.Xml.XmlNode rectangleNode)
        {
            return EndRectangle(Global.Platform.Web, rectangleNode);
        }
        /// <summary>
        /// Resolves controlType exactly as BeginRectangle does, so the closing markup matches only
        /// when the same node and platform are passed to both.
        /// </summary>
        public static string EndRectangle(Global.Platform platform, System.Xml.XmlNode rectangleNode)
        {
            if (platform == Global.Platform.Web)
            {
                string controlType = Global.AttributeValue(rectangleNode, "controlType");
                if (controlType.ToLower() == "<default>")
                    controlType = GlobalConfigGeneral.Config.Form("RectangleControlType");
                switch (controlType.ToLower())
                {
                    case "table":
                        return "</TD></TR>" + WebForm.EndTable();
                    case "group":
                        return EndGroup(platform);
                    case "gxui.panel":
                        // Closes the container and panel opened by BeginPanel.
                        return EndPanel();
                }
            }
            else
            {
                string controlType = Global.AttributeValue(rectangleNode, "controlType");
                if (controlType.ToLower() == "<default>")
                    controlType = GlobalConfigGeneral.Config.Form("SDRectangleControlType");
                switch (controlType.ToLower())
                {
                    case "table":
                        // Closes the table, row and cell opened by the non-web table branch of
                        // BeginRectangle, in reverse order.
                        return "</cell></row></table>";
                    case "group":
                        return EndGroup(platform);
                }
            }
            return "";
        }
        #endregion

        #region Panel
        /// <summary>
        /// Width and height must be non-null because Trim is called on them. A width sets AutoWidth
        /// False plus Width, a height adds Height, and with neither the panel keeps its automatic
        /// sizing.
        /// </summary>
        public static string BeginPanel(string name, string caption, string themeClass, string width, string height, bool colapsible)
        {
            string sizeExtraInfo = "";

            if (width.Trim() != "")
            {
                sizeExtraInfo = " AutoWidth=\"False\" Width=\"" + width + "\" ";
            }

            if (height.Trim() != "")
            {
                sizeExtraInfo += "Height=\"" + height + "\" ";
            }
            // The control name is "gxui_Panel" plus name, so "recMain" gives "gxui_PanelrecMain".
            // The title has a trailing space after the caption. The Body container opened here
            // stays open until EndPanel.
            return "<gxgxui.Panel ControlName=\"gxui_Panel" + name + "\" " + sizeExtraInfo + " Title=\"" + caption + " \" Collapsible=\"" + (colapsible ? "True" : "False") + "\" AnimateCollapse=\"True\"><container containerId=\"Body\">";
        }
        public static string EndPanel()
        {
            return "</container></gxgxui.Panel>";
        }
        #endregion

        #region Attribute
        /// <summary>
        /// The Variable and Attribute overloads differ only in the ControlType they pass. Those
        /// without a platform use Web, and those without inGrid use false.
        /// </summary>
        public static string Variable(XmlNode node, XmlNode mainNode, HtmlControlInfo htmlControlInfo, Artech.Architecture.Common.Objects.KBModel model)
        {
            return AttVar(Global.Platform.Web, ControlType.Variable, node, mainNode, false, htmlControlInfo, model);
        }

        public static string Variable(Global.Platform platform, XmlNode node, XmlNode mainNode, HtmlControlInfo htmlControlInfo, Artech.Architecture.Common.Objects.KBModel model)
        {
            return Variable(platform, node, mainNode, false, htmlControlInfo, model);
        }

        public static string Variable(Global.Platform platform, XmlNode node, XmlNode mainNode, bool inGrid, HtmlControlInfo htmlControlInfo, Artech.Architecture.Common.Objects.KBModel model)
        {
            return AttVar(platform, ControlType.Variable, node, mainNode, inGrid, htmlControlInfo, model);
        }

        public static string Attribute(XmlNode node, XmlNode mainNode, HtmlControlInfo htmlControlInfo, Artech.Architecture.Common.Objects.KBModel model)
        {
            return AttVar(Global.Platform.Web, ControlType.Attribute, node, mainNode, false, htmlControlInfo, model);
        }

        public static string Attribute(Global.Platform platform, XmlNode node, XmlNode mainNode, HtmlControlInfo htmlControlInfo, Artech.Architecture.Common.Objects.KBModel model)
        {
            return AttVar(platform, ControlType.Attribute, node, mainNode, false, htmlControlInfo, model);
        }

        public static string Attribute(Global.Platform platform, XmlNode node, XmlNode mainNode, bool inGrid, HtmlControlInfo htmlControlInfo, Artech.Architecture.Common.Objects.KBModel model)
        {
            return AttVar(platform, ControlType.Attribute, node, mainNode, inGrid, htmlControlInfo, model);
        }

        private enum ControlType { Attribute, Variable }
        /// <summary>
        /// Produces one control for an attribute or variable node. On the web it may add a label
        /// table around the control, and on other platforms it builds a data element through
        /// SDAttribute.
        /// </summary>
        private static string AttVar(Global.Platform platform, ControlType controlType, XmlNode node, XmlNode mainNode, bool inGrid, HtmlControlInfo htmlControlInfo, Artech.Architecture.Common.Objects.KBModel model)
        {
            string html = "";

            if (platform == Global.Platform.Web)
            {
                // The label table is added only when the position is "Top" and a top description
                // exists. A "Top" position with an empty top description gives the bare control.
                string lp = Global.NodeDescriptionPosition(node, mainNode);
                if (lp == "Top" && Global.NodeDescriptionTop(node) != string.Empty)
                {
                    // The label uses the three-argument TextBlock, which renders web Text format
                    // through WebForm.TextBlock. The second row's cell then holds the control.
                    html = html + WebForm.BeginTable("", "", 0, 0) + "<TR><TD>" + TextBlock(Global.TextBlockName(node), Global.NodeDescriptionTop(node), Global.LabelClass(mainNode)) + "</TD></TR><TR><TD>";
                }

                string hclass = Global.AttributeClass(node, mainNode, inGrid, htmlControlInfo.ReadOnly, model, platform);
                // The node's custom properties are collected first, and htmlControlInfo then adds
                // its own entries into the same dictionary before the control is written.
                Dictionary<string, object> htmlProperties = ControlInfo.GetNodeCustomProperties(node, platform);
                htmlControlInfo.AddToDictionary(htmlProperties, platform);

                if (controlType == ControlType.Variable)
                    html = html + WebForm.Variable(Global.NodeName(node), hclass, null, htmlProperties);
                else
                    html = html + WebForm.Attribute(Global.NodeName(node), hclass, null, htmlProperties);

                // The same condition is checked again so the label table is closed only when it
                // was opened.
                if (lp == "Top" && Global.NodeDescriptionTop(node) != string.Empty)
                {
                    html = html + "</TD></TR>" + WebForm.EndTable();
                }
            }
            else
            {
                #region newSD
                // The label position is read straight from the node's attribute. "Top" takes the
                // top description as caption; every other value takes the normal description.
                string naturalezaSD = Global.AttributeValue(node, "descriptionPosition");
                string caption;
                if (naturalezaSD == "Top")
                {
                    caption = Global.NodeDescriptionTop(node);
                }
                else
                {
                    caption = Global.NodeDescription(node);
                }
                // "<default>" becomes "Platform Default" when the node has a description, and
                // "None" otherwise. Other values pass through unchanged.
                if (naturalezaSD == "<default>")
                {
                    if (Global.NodeDescription(node) != string.Empty)
                        naturalezaSD = "Platform Default";
                    else
                        naturalezaSD = "None";
                }
                // A checkbox with a non-empty Title gets its label on the right using that title.
                // Title is then cleared on the caller's object before AddToDictionary runs, so a
                // later call with the same instance no longer sees it.
                if (htmlControlInfo is HtmlControlCheckbox)
                {
                    HtmlControlCheckbox checkbox = (HtmlControlCheckbox)htmlControlInfo;
                    if (checkbox.Title != string.Empty)
                    {
                        naturalezaSD = "Right";
                        caption = checkbox.Title;
                        checkbox.Title = "";
                    }
                }
                string hclass = Global.AttributeClass(node, mainNode, inGrid, htmlControlInfo.ReadOnly, model, platform);
                
                string nombreSD = Global.NodeName(node);
                // Variable references, and attribute nodes rendered as variables, get the "&"
                // prefix, so "Customer" becomes "&Customer".
                if (node.Name == "variableReference" || ( controlType == ControlType.Variable && node.Name == "attribute"))
                {
                    nombreSD = "&"+nombreSD;
                }
                Dictionary<string, object> htmlProperties = ControlInfo.GetNodeCustomProperties(node, platform);
                htmlControlInfo.AddToDictionary(htmlProperties, platform);

                // Visible unless the attribute holds something other than "true" in any letter
                // case; a missing or empty attribute counts as visible, and "false" gives false.
                bool visible = (Global.AttributeValue(node, "visible").ToLower() == "true" || Global.AttributeValue(node, "visible") == string.Empty);

                html = SDAttribute(nombreSD, visible, naturalezaSD, caption, hclass, htmlProperties);
                #endregion
            }
            return html;
        }
        /// <summary>
        /// Only the name and the serialised custom properties are escaped; the label caption and
        /// class are written as given. visible.ToString() writes "True" or "False", and
        /// rememberValue is always "False".
        /// </summary>
        public static string SDAttribute(string name, bool visible, string labelPosition, string labelCaption, string themeClass, Dictionary<string, object> props)
        {
            return "<data attribute=\"" + Global.Escape(name) + "\" visible=\"" + visible.ToString() + "\" labelPosition=\"" + labelPosition + "\" labelCaption=\"" + labelCaption + "\" class=\"" + themeClass +
                "\" rememberValue=\"False\" PATTERN_ELEMENT_CUSTOM_PROPERTIES=\"" + Global.Escape(Global.ConvertDictionaryToSDProperties(props)) + "\" />";
        }
        #endregion

        #region Grid elements
        #region GridVariable
        /// <summary>
        /// Forwards to the five-argument overload, which passes a null dictionary on to the full
        /// one.
        /// </summary>
        public static string GridVariable(string name)
        {
            return GridVariable(name, null, "", true, null);
        }
        public static string GridVariable(string name, string themeClass)
        {
            return GridVariable(name, themeClass, "", true, null, null);
        }
        public static string GridVariable(string name, string themeClass, string title)
        {
            return GridVariable(name, themeClass, title, true, null, null);
        }
        public static string GridVariable(string name, string themeClass, string title, bool visible)
        {
            return GridVariable(name, themeClass, title, visible, null, null);
        }
        public static string GridVariable(string name, string themeClass, string title, bool visible, Artech.Genexus.Common.Helpers.ControlInfo controlInfo)
        {
            return GridVariable(name, themeClass, title, visible, controlInfo, null);
        }
        /// <summary>
        /// Adds extra column properties only when the grid render setting is "gxui.GridExtension".
        /// Otherwise the dictionary reaches WebForm unchanged, possibly null. A dictionary from the
        /// caller is changed in place.
        /// </summary>
        public static string GridVariable(string name, string themeClass, string title, bool visible, Artech.Genexus.Common.Helpers.ControlInfo controlInfo, Dictionary<string, object> dictionary)
        {
            if (GlobalConfigGeneral.GridCustomRender == "gxui.GridExtension")
            {
                if (dictionary == null)
                {
                    dictionary = new Dictionary<string, object>();
                }

                // This default comes from visible, but the row-number and alert branch below sets
                // it back to false, so those columns are never hidden.
                dictionary["gxui.GridExtension_Hidden"] = !visible;

                // The column name picks the rule: "Actions" auto-resizes, "GridRowNumber" and
                // "RowAlert" are pinned columns, and every other name goes through the checkbox
                // test.
                if (name == "Actions")
                {
                    dictionary["ColAutoResize"] = true;
                }
                else if (name == "GridRowNumber" || name == "RowAlert")
                {
                    dictionary["gxui.GridExtension_Sortable"] = false;
                    dictionary["gxui.GridExtension_Hidden"] = false;
                    dictionary["gxui.GridExtension_Hideable"] = false;
                    dictionary["gxui.GridExtension_MenuDisabled"] = true;

                    if (name == "RowAlert")
                    {
                        // Only the alert column gets a configured fixed width; the row-number
                        // column keeps whatever width WebForm gives it.
                        dictionary["ColWidth"] = GlobalConfigGeneral.Config.Grid("RowAlertColumnWidth");
                    }
                }
                else
                {
                    bool applyOnCheckbox = (title == "");
                    if (title == "")
                    {
                        // A column gets the fixed checkbox width only when its title is empty and
                        // it is a CheckBox control whose ControlTitle is missing or empty. The
                        // initial value above is overwritten here, so an empty title alone is not
                        // enough.
                        applyOnCheckbox = false;
                        // The ControlType entry must unbox to int, and ControlTitle must hold a
                        // string or null; any other stored type throws InvalidCastException on
                        // these casts.
                        if (dictionary.ContainsKey("ControlType") && (int)dictionary["ControlType"] == (int)Helper.ControlType.CheckBox)
                        {
                            if (dictionary.ContainsKey("ControlTitle"))
                            {
                                if (string.IsNullOrEmpty((string)dictionary["ControlTitle"]))
                                { applyOnCheckbox = true; }
                            }
                            else { applyOnCheckbox = true; }
                        }
                    }
                    // A qualifying checkbox column gets a fixed configured width with auto-resize
                    // and the column menu turned off.
                    if (applyOnCheckbox)
                    {
                        dictionary["gxui.GridExtension_MenuDisabled"] = true;
                        dictionary["ColAutoResize"] = false;
                        dictionary["ColWidth"] = GlobalConfigGeneral.Config.Grid("CheckBoxColumnWidth");
                    }
                }
            }

            return WebForm.GridVariable(name, themeClass, title, visible, controlInfo, dictionary);
        }
        #endregion
        #region GridAttribute
        /// <summary>
        /// The short GridAttribute overloads call WebForm directly, so they skip the render check,
        /// and the hidden flag is set only through the six-argument overload.
        /// </summary>
        public static string GridAttribute(string name)
        {
            return WebForm.GridAttribute(name, null, "", true, null, null);
        }
        public static string GridAttribute(string name, string themeClass)
        {
            return WebForm.GridAttribute(name, themeClass, "", true, null, null);
        }
        public static string GridAttribute(string name, string themeClass, string title)
        {
            return WebForm.GridAttribute(name, themeClass, title, true, null, null);
        }
        public static string GridAttribute(string name, string themeClass, string title, bool visible)
        {
            return WebForm.GridAttribute(name, themeClass, title, visible, null, null);
        }
        public static string GridAttribute(string name, string themeClass, string title, bool visible, Artech.Genexus.Common.Helpers.ControlInfo controlInfo)
        {
            return WebForm.GridAttribute(name, themeClass, title, visible, controlInfo, null);
        }
        public static string GridAttribute(string name, string themeClass, string title, bool visible, Artech.Genexus.Common.Helpers.ControlInfo controlInfo, Dictionary<string, object> dictionary)
        {
            if (GlobalConfigGeneral.GridCustomRender == "gxui.GridExtension")
            {
                if (dictionary == null)
                {
                    dictionary = new Dictionary<string, object>();
                }
                // Attribute columns get only the hidden flag; there are no name-based or checkbox
                // rules here.
                dictionary["gxui.GridExtension_Hidden"] = !visible;
            }

            return WebForm.GridAttribute(name, themeClass, title, visible, controlInfo, dictionary);
        }
        #endregion

        #region GridImageAction
        public static string GridImageAction(string name)
        {
            return GridImageAction(name, null, "", null);
        }
        /// <summary>
        /// An image action column is always shown, cannot be sorted or hidden, has its menu
        /// disabled and has a fixed configured width. It is written through WebForm.GridVariable
        /// with visible true and no control info.
        /// </summary>
        public static string GridImageAction(string name, string themeClass, string title, Dictionary<string, object> dictionary)
        {
            if (GlobalConfigGeneral.GridCustomRender == "gxui.GridExtension")
            {
                if (dictionary == null)
                {
                    dictionary = new Dictionary<string, object>();
                }

                dictionary["gxui.GridExtension_Sortable"] = false;
                dictionary["gxui.GridExtension_Hidden"] = false;
                dictionary["gxui.GridExtension_Hideable"] = false;
                dictionary["gxui.GridExtension_MenuDisabled"] = true;
                dictionary["ColAutoResize"] = false;
                dictionary["ColWidth"] = GlobalConfigGeneral.Config.Grid("ImageActionColumnWidth");
            }

            return WebForm.GridVariable(name, themeClass, title, true, null, dictionary);
        }
        #endregion
        #endregion

        #region Timer
        /// <summary>
        /// The control name is always "Timer1", and interval is inserted as given without escaping.
        /// </summary>
        public static string Timer(string interval)
        {
            return "<gxTimer Interval=\"" + interval + "\" ControlName=\"Timer1\" />";
        }
        /// <summary>
        /// Writes a single fixed element with no arguments.
        /// </summary>
        public static string Javascripts()
        {
            return "<gxPXToolsJavascripts ControlName=\"PXToolsJavascripts\" />";
        }
        #endregion
    }
}
