/*
 * Upgrades the stored XML of a parameter-request pattern instance from the version it was saved in
 * to the current one. ConvertBeforeRead edits the raw XmlDocument in place before the instance is
 * loaded, running version-gated steps in ascending order so that each later step sees the shape
 * the earlier ones produced. Each step selects nodes by XPath and then renames values, moves
 * attributes or children, or builds new elements such as rows, layouts and code entries. Several
 * steps share NodeAttributeCodeToCodeNode, which turns a node attribute's text into a CDATA code
 * entry under a level. ConvertAfterRead handles the one step that needs the loaded PatternInstance
 * and its model instead of raw XML.
 */
using Artech.Common.Properties;
using Artech.Architecture.Common.Objects;
using Artech.Udm.Framework;
using Artech.Genexus.Common.Objects;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

using Image = System.Drawing.Image;

using Artech.Packages.Patterns.Custom;
using Artech.Packages.Patterns.Objects;

using Artech.Common.Helpers;

using SyriVia.Patterns.PXParameterRequest.Helpers;
using SyriVia.Patterns.PXTools;
using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Patterns.PXParameterRequest.Custom
{
    /// <summary>
    /// Supplies the conversion hooks that the PatternInstanceVersionAdapter base calls when an
    /// instance saved under another version is read.
    /// </summary>
    internal class PXParameterRequestInstanceVersionAdapter : PatternInstanceVersionAdapter
    {            
        /// <summary>
        /// Each block runs only when the range from fromVersion to toVersion crosses its version,
        /// and the result is true if any block ran. System.Version compares component by component,
        /// so "102.20.0" is later than "10.40.0" because 102 &gt; 10. For example, a conversion
        /// from 10.40.0 to 102.20.2 runs the 102.20.0, 102.20.1 and 102.20.2 blocks. It skips
        /// 10.30.1 and 10.40.0, because fromVersion is not below them, and it skips 102.20.3.
        /// </summary>
        protected override bool ConvertBeforeRead(PatternBaseData settings, XmlDocument document, Version fromVersion, Version toVersion)
        {
            bool converted = false;
            #region 10.30.1
                if (fromVersion < new Version("10.30.1")
                    && toVersion >= new Version("10.30.1"))
                {
                    this.ChangeCategoryColumnsDependant(document);
                    this.MoveLevelsFormAttributes(document);
                    this.ActionPreviousCode(document);
                    this.SecurityContextToDefault(document);
                    converted = true;
                }
            #endregion
            #region 10.40.0
                if (fromVersion < new Version("10.40.0")
                    && toVersion >= new Version("10.40.0"))
                {
                    this.FormAttributesAndGrid(document);
                    converted = true;
                }
            #endregion
            #region 102.20.0
                // SubrutinesToSubroutine must run before NodesWithGXObjectToReference, so that a
                // callType still spelled "Subrutine" already reads "Subroutine" and reaches that
                // case there.
                if (fromVersion < new Version("102.20.0")
                    && toVersion >= new Version("102.20.0"))
                {
                    this.SubrutinesToSubroutine(document);
                    this.NodesWithGXObjectToReference(document, settings.Model);
                    this.CategoryToRow(document);
                    this.FormsToLayouts(document);
                    this.NodesAttributesCodeToCodesNode(document);
                    converted = true;
                }
            #endregion
            #region 102.20.1
                if (fromVersion < new Version("102.20.1")
                    && toVersion >= new Version("102.20.1"))
                {
                    this.CodeSubrutinesToSubroutine(document);
                    converted = true;
                }
            #endregion
            #region 102.20.2
                if (fromVersion < new Version("102.20.2")
                    && toVersion >= new Version("102.20.2"))
                {
                    this.VarsIsValidToCodeControlEvent(document, settings.Model);
                    converted = true;
                }
            #endregion
            #region 102.20.3
                // Leaves the platform attribute in place and adds the two generator flags next to
                // it.
                if (fromVersion < new Version("102.20.3")
                    && toVersion >= new Version("102.20.3"))
                {
                    this.LevelsPlatformToGenerators(document);
                    converted = true;
                }
            #endregion
            return converted;
        }

        private void LevelsPlatformToGenerators(XmlDocument document)
        {
            foreach (XmlNode levelNode in document.SelectNodes("//level"))
                this.LevelPlatformToGenerators(levelNode);
        }

        /// <summary>
        /// A platform of "Web" or an absent platform gives generateWeb="True" and
        /// generateSD="False". Any other value, for example "SD", gives the reverse pair. Only the
        /// attribute order differs between the branches.
        /// </summary>
        private void LevelPlatformToGenerators(XmlNode levelNode)
        {
            string levelPlatform = Global.AttributeValue(levelNode, "platform");
            if (levelPlatform == "Web" || levelPlatform == string.Empty)
            {
                XmlAttribute generateWebAttribute = levelNode.OwnerDocument.CreateAttribute("generateWeb");
                generateWebAttribute.Value = "True";
                levelNode.Attributes.Append(generateWebAttribute);
                XmlAttribute generateSDAttribute = levelNode.OwnerDocument.CreateAttribute("generateSD");
                generateSDAttribute.Value = "False";
                levelNode.Attributes.Append(generateSDAttribute);
            }
            else
            {
                XmlAttribute generateSDAttribute = levelNode.OwnerDocument.CreateAttribute("generateSD");
                generateSDAttribute.Value = "True";
                levelNode.Attributes.Append(generateSDAttribute);
                XmlAttribute generateWebAttribute = levelNode.OwnerDocument.CreateAttribute("generateWeb");
                generateWebAttribute.Value = "False";
                levelNode.Attributes.Append(generateWebAttribute);
            }
        }

        /// <summary>
        /// Moves the isValid code of every variable into a ControlEvent code entry on its enclosing
        /// level.
        /// </summary>
        private void VarsIsValidToCodeControlEvent(XmlDocument document, Artech.Architecture.Common.Objects.KBModel kbModel)
        {
            foreach (XmlNode node in document.SelectNodes("//variable"))
                this.VarIsValidToCodeControlEvent(node, kbModel);
        }

        /// <summary>
        /// Variables without isValid text, or outside any level, are left unchanged. For a variable
        /// whose name is Customer, with a combo box control and no isValidBehaviour, the entry is
        /// named "&amp;Customer.Click". If the behaviour is some value other than "On Change", the
        /// name becomes "&amp;Customer.IsValid" instead.
        /// </summary>
        private void VarIsValidToCodeControlEvent(XmlNode node, KBModel kbModel)
        {
            if (Global.AttributeValue(node, "isValid") != string.Empty)
            {
                string nodeName = Global.NodeName(node);
                if (node.Name == "variable" || Global.HasParentNode(node, "filter"))
                    nodeName = "&" + nodeName;
                string eventNameLabel = this.AllowClickEvent(node, kbModel) ? ".Click" : ".IsValid";
                string codeNodeValue = nodeName + eventNameLabel;
                XmlNode levelNode = Global.ParentNode(node, "level");
                // The level is the main node, so the code entry goes under the level's codes
                // element even though the text comes from the variable.
                if (levelNode != null)
                    this.NodeAttributeCodeToCodeNode(levelNode, node, "isValid", "ControlEvent", codeNodeValue);
            }
        }

        /// <summary>
        /// For list-like controls, the event is Click when isValidBehaviour is "On Change" or
        /// absent. For any other control type, Click is used only when the behaviour is absent.
        /// Otherwise the result is false and the caller uses IsValid.
        /// </summary>
        private bool AllowClickEvent(XmlNode var, KBModel kbModel)
        {
            bool allowClick = false;
            switch (Global.NodeControlType(var, kbModel))
            {
                case ControlType.CheckBox:
                case ControlType.RadioButton:
                case ControlType.ComboBox:
                case ControlType.DynamicComboBox:
                case ControlType.ListBox:
                    if (Global.AttributeValue(var, "isValidBehaviour") == "On Change" || Global.AttributeValue(var, "isValidBehaviour") == string.Empty)
                        allowClick = true;
                    break;
                default:
                    if (Global.AttributeValue(var, "isValidBehaviour") == string.Empty)
                        allowClick = true;
                    break;
            }
            return allowClick;
        }

        /// <summary>
        /// Renames the type value "Subrutine" to "Subroutine" on every code element. This includes
        /// the entries that the 102.20.0 step created from subrutinesCode.
        /// </summary>
        private void CodeSubrutinesToSubroutine(XmlDocument document)
        {
            foreach (XmlNode codeNode in document.SelectNodes("//code"))
                this.CodeTypeSubrutineToSubroutine(codeNode);
        }

        private void CodeTypeSubrutineToSubroutine(XmlNode node)
        {
            if (Global.AttributeValue(node, "type") == "Subrutine")
                node.Attributes["type"].Value = "Subroutine";
        }
        #region 102.20.0
                /// <summary>
                /// Renames the callType value "Subrutine" to "Subroutine" on all six call-bearing
                /// element kinds. The comparison is exact, so other spellings stay as they are.
                /// </summary>
                private void SubrutinesToSubroutine(XmlDocument document)
                {
                    // action con atributo callType y gxObject
                    foreach (XmlNode node in document.SelectNodes("//action"))
                        this.CallTypeSubrutineToSubroutine(node);
                    // actionConditionalCall con atributo callType y gxObject
                    foreach (XmlNode node in document.SelectNodes("//actionConditionalCall"))
                        this.CallTypeSubrutineToSubroutine(node);
                    // call con atributo callType y gxObject
                    foreach (XmlNode node in document.SelectNodes("//call"))
                        this.CallTypeSubrutineToSubroutine(node);
                    // conditionalCall con atributo callType y gxObject
                    foreach (XmlNode node in document.SelectNodes("//conditionalCall"))
                        this.CallTypeSubrutineToSubroutine(node);
                    // confirm con atributo callType y gxObject
                    foreach (XmlNode node in document.SelectNodes("//confirm"))
                        this.CallTypeSubrutineToSubroutine(node);
                    // response con atributo callType y gxObject
                    foreach (XmlNode node in document.SelectNodes("//response"))
                        this.CallTypeSubrutineToSubroutine(node);
                }

                private void CallTypeSubrutineToSubroutine(XmlNode node)
                {
                    if (Global.AttributeValue(node, "callType") == "Subrutine")
                        node.Attributes["callType"].Value = "Subroutine";
                }

                /// <summary>
                /// Applies the gxObject rewrite to five of those element kinds.
                /// actionConditionalCall is renamed in the step above but is not rewritten here.
                /// </summary>
                private void NodesWithGXObjectToReference(XmlDocument document, KBModel model)
                {
                    // action con atributo callType y gxObject
                    foreach (XmlNode node in document.SelectNodes("//action"))
                        this.NodeWithGXObjectToReference(node, model);
                    // call con atributo callType y gxObject
                    foreach (XmlNode node in document.SelectNodes("//call"))
                        this.NodeWithGXObjectToReference(node, model);
                    // conditionalCall con atributo callType y gxObject
                    foreach (XmlNode node in document.SelectNodes("//conditionalCall"))
                        this.NodeWithGXObjectToReference(node, model);
                    // confirm con atributo callType y gxObject
                    foreach (XmlNode node in document.SelectNodes("//confirm"))
                        this.NodeWithGXObjectToReference(node, model);
                    // response con atributo callType y gxObject
                    foreach (XmlNode node in document.SelectNodes("//response"))
                        this.NodeWithGXObjectToReference(node, model);
                }

                /// <summary>
                /// Nodes with no gxObject are skipped, and a missing callType counts as "Link". For
                /// the object-calling types, the name is looked up in the model as a WebPanel, then
                /// a Procedure, then a Transaction, then a Report, and the first match wins. Link,
                /// Call, Submit and Prompt rewrite gxObject as "&lt;type&gt;-&lt;name&gt;" only
                /// when a match is found, and otherwise leave it unchanged. External Link keeps
                /// gxObject and adds an externalObject attribute, prefixed if a match was found and
                /// raw if not. Subroutine copies gxObject into a new subroutine attribute. Any
                /// other callType changes nothing.
                /// </summary>
                private void NodeWithGXObjectToReference(XmlNode node, KBModel model)
                {
                    string gxObject = Global.AttributeValue(node, "gxObject");
                    if (gxObject != string.Empty)
                    {
                        string callType = Global.AttributeValue(node, "callType");
                        if (callType == string.Empty)
                            callType = "Link";

                        KBObject external = null;
                        if (callType == "Link" || callType == "Call" || callType == "Prompt" || callType == "External Link" || callType == "Submit")
                        {
                            QualifiedName qName = Global.KBQualifiedName(gxObject);
                            external = WebPanel.Get(model, qName);
                            if (external == null)
                            {
                                external = Procedure.Get(model, qName);
                                if (external == null)
                                {
                                    external = Transaction.Get(model, qName);
                                    if (external == null)
                                        external = Report.Get(model, qName);
                                }
                            }
                        }
                        switch (callType)
                        {
                            case "Link":
                            case "Call":
                            case "Submit":
                            case "Prompt":
                                if (external != null)
                                    node.Attributes["gxObject"].Value = external.Type.ToString() + "-" + gxObject;
                                break;
                            case "External Link":
                                XmlAttribute externalAttribute = node.OwnerDocument.CreateAttribute("externalObject");
                                if (external != null)
                                    externalAttribute.Value = external.Type.ToString() + "-" + gxObject;
                                else
                                    externalAttribute.Value = gxObject;
                                node.Attributes.Append(externalAttribute);
                                break;
                            case "Subroutine":
                                XmlAttribute subrutineAttribute = node.OwnerDocument.CreateAttribute("subroutine");
                                subrutineAttribute.Value = gxObject;
                                node.Attributes.Append(subrutineAttribute);
                                break;
                        }
                    }
                }

                /// <summary>
                /// For each category, creates a row element of the same node type and namespace,
                /// moves into it all the category's children and attributes, and inserts it right
                /// after the category under the same parent.
                /// </summary>
                private void CategoryToRow(XmlDocument document)
                {
                    foreach (XmlNode catNode in document.SelectNodes("//category"))
                    {
                        XmlNode rowNode = document.CreateNode(catNode.NodeType, "row", catNode.NamespaceURI);

                        // The children are copied into a list first. Appending a node elsewhere
                        // removes it from the live ChildNodes collection, which would disturb the
                        // loop while it runs. The attributes are snapshotted for the same reason.
                        ArrayList childNodes = new ArrayList();
                        foreach (XmlNode childNode in catNode.ChildNodes)
                            childNodes.Add(childNode);

                        foreach (XmlNode childNode in childNodes)
                        {
                            rowNode.AppendChild(childNode);
                        }

                        ArrayList attributes = new ArrayList();
                        foreach (XmlAttribute attribute in catNode.Attributes)
                            attributes.Add(attribute);

                        foreach (XmlAttribute attribute in attributes)
                        {
                            rowNode.Attributes.Append(attribute);
                        }

                        XmlNode parent = catNode.ParentNode;
                        parent.InsertAfter(rowNode, catNode);
                    }
                }
                
                /// <summary>
                /// Turns each level's form into a layout entry, so that the form's content ends up
                /// under level/layouts/layout.
                /// </summary>
                private void FormsToLayouts(XmlDocument document)
                {
                    foreach (XmlNode levelNode in document.SelectNodes("//level"))
                        this.FormToLayouts(levelNode);
                }

                /// <summary>
                /// Levels without a form are skipped. The layouts container is reused if it exists
                /// and created otherwise, and every call adds one new layout to it. The form's
                /// children and attributes are then moved into that layout, and the layout is
                /// marked platform="Web". The emptied form element itself is not removed.
                /// </summary>
                private void FormToLayouts(XmlNode node)
                {
                    XmlNode formNode = node.SelectSingleNode("form");
                    if (formNode != null)
                    {
                        XmlNode layoutsNode = node.SelectSingleNode("layouts");
                        if (layoutsNode == null)
                        {
                            layoutsNode = node.OwnerDocument.CreateNode(node.NodeType, "layouts", node.NamespaceURI);
                            node.AppendChild(layoutsNode);
                        }
                        XmlNode layoutNode = node.OwnerDocument.CreateNode(node.NodeType, "layout", node.NamespaceURI);
                        layoutsNode.AppendChild(layoutNode);

                        // The children are snapshotted because moving them shrinks
                        // formNode.ChildNodes during enumeration.
                        ArrayList childNodes = new ArrayList();
                        foreach (XmlNode childNode in formNode.ChildNodes)
                            childNodes.Add(childNode);

                        foreach (XmlNode childNode in childNodes)
                        {
                            layoutNode.AppendChild(childNode);
                        }

                        ArrayList attributes = new ArrayList();
                        foreach (XmlAttribute attribute in formNode.Attributes)
                            attributes.Add(attribute);

                        foreach (XmlAttribute attribute in attributes)
                        {
                            layoutNode.Attributes.Append(attribute);
                        }

                        XmlAttribute platformAttribute = formNode.OwnerDocument.CreateAttribute("platform");
                        platformAttribute.Value = "Web";
                        layoutNode.Attributes.Append(platformAttribute);
                    }
                }

                /// <summary>
                /// Moves the five code attributes of every level into the level's codes element.
                /// Each attribute maps to its own code type and has an empty name.
                /// </summary>
                private void NodesAttributesCodeToCodesNode(XmlDocument document)
                {
                    foreach (XmlNode node in document.SelectNodes("//level"))
                        this.NodeAttributesCodeToCodesNode(node);
                }

                private void NodeAttributesCodeToCodesNode(XmlNode node)
                {
                    this.NodeAttributeCodeToCodeNode(node, node, "defaultCode", "Start", "");
                    this.NodeAttributeCodeToCodeNode(node, node, "checkCode", "Refresh", "");
                    this.NodeAttributeCodeToCodeNode(node, node, "loadCode", "Load", "");
                    this.NodeAttributeCodeToCodeNode(node, node, "subrutinesCode", "Subroutine", "");
                    this.NodeAttributeCodeToCodeNode(node, node, "previousCode", "ConditionControlPreviousCode", "");
                }

                /// <summary>
                /// Merges the text of node's attributeName into the codes/code entry of mainNode
                /// that has the given type and name. The codes container is reused or newly
                /// created. If the attribute is empty or missing, no code entry is written, but an
                /// existing codes element with children is still re-appended.
                /// </summary>
                private void NodeAttributeCodeToCodeNode(XmlNode mainNode, XmlNode node, string attributeName, string codeType, string codeName)
                {
                    XmlNode codesNode = mainNode.SelectSingleNode("codes");
                    if (codesNode == null)
                        codesNode = mainNode.OwnerDocument.CreateNode(mainNode.NodeType, "codes", mainNode.NamespaceURI);

                    // The entry is matched on both type and name. Two attributes with the same
                    // type but different names, such as several variables' ControlEvent codes,
                    // therefore get separate entries.
                    if (Global.AttributeValue(node, attributeName) != string.Empty)
                    {
                        XmlAttribute codeTypeAttribute = null;
                        XmlAttribute codeNameAttribute = null;
                        XmlCDataSection codeCDataSection = null;
                        XmlNode codeNode = mainNode.SelectSingleNode("codes/code[@type='" + codeType + "' and @name='" + codeName + "']");
                        // When the entry already exists, its type and name attributes and its
                        // first child, if that child is CDATA, are kept so that the existing text
                        // can be extended.
                        if (codeNode == null)
                        {
                            codeNode = mainNode.OwnerDocument.CreateNode(mainNode.NodeType, "code", mainNode.NamespaceURI);
                            codesNode.AppendChild(codeNode);
                        }
                        else
                        {
                            // Si el nodo ya existe cargo los valores de los atributos para mantenerlos
                            codeTypeAttribute = codeNode.Attributes["type"];
                            codeNameAttribute = codeNode.Attributes["name"];
                            XmlNode codeText = codeNode.ChildNodes[0];
                            if (codeText is XmlCDataSection)
                                codeCDataSection = codeText as XmlCDataSection;
                        }

                        // Si los atributos del nodo no existen los creo
                        if (codeTypeAttribute == null)
                        {
                            codeTypeAttribute = codesNode.OwnerDocument.CreateAttribute("type");
                            codeNode.Attributes.Append(codeTypeAttribute);
                        }
                        codeTypeAttribute.Value = codeType;

                        if (codeNameAttribute == null)
                        {
                            codeNameAttribute = codesNode.OwnerDocument.CreateAttribute("name");
                            codeNode.Attributes.Append(codeNameAttribute);
                        }
                        codeNameAttribute.Value = codeName;

                        // Si el CDataSection no existe lo creo
                        if (codeCDataSection == null)
                            codeCDataSection = codesNode.OwnerDocument.CreateCDataSection("");

                        // The new text is appended to any existing CDATA text, separated by CRLF
                        // only when the old text is non-empty. For example, existing "A=1" plus an
                        // attribute "B=2" gives "A=1\r\nB=2", and with no prior text just "B=2".
                        // InnerXml replaces all children of the code node with this single CDATA
                        // section.
                        codeNode.InnerXml = "<![CDATA[" + codeCDataSection.Value + (codeCDataSection.Value != string.Empty ? "\r\n" : "") + Global.AttributeValue(node, attributeName) + "]]>";
                    }
                    // A codes element is attached only when it has children, so levels without
                    // code text get no empty container. AppendChild on a codes element that is
                    // already attached moves it to the level's last position.
                    if (codesNode.ChildNodes.Count > 0)
                        mainNode.AppendChild(codesNode);
                }
            #endregion
            #region Conversion a Version 10.30.1 from all other versions
                /// <summary>
                /// Normalizes rowColumnsDependant on both form and rectangle elements.
                /// </summary>
                private void ChangeCategoryColumnsDependant(XmlDocument document)
                {
                    foreach (XmlNode node in document.SelectNodes("//form"))
                        this.ChangeCategoryColumnsDependantAttribute(node);

                    foreach (XmlNode node in document.SelectNodes("//rectangle"))
                        this.ChangeCategoryColumnsDependantAttribute(node);
                }

                private void ChangeCategoryColumnsDependantAttribute(XmlNode node)
                {
                    if (node.Attributes["rowColumnsDependant"] != null)
                    {
                        // The comparison ignores case, so "false" and "FALSE" become "<default>".
                        // Every other present value, including odd ones, becomes "True", and a
                        // missing attribute stays missing.
                        if (node.Attributes["rowColumnsDependant"].Value.ToLower() == "false")
                            node.Attributes["rowColumnsDependant"].Value = "<default>";
                        else
                            node.Attributes["rowColumnsDependant"].Value = "True";
                    }
                }

                /// <summary>
                /// Moves five theme-class attributes from each level onto the level's form child.
                /// Levels without a form keep them.
                /// </summary>
                private void MoveLevelsFormAttributes(XmlDocument document)
                {
                    foreach (XmlNode node in document.SelectNodes("//level"))
                    {
                        this.MoveLevelFormAttribute(node, "themeClass");
                        this.MoveLevelFormAttribute(node, "attributeThemeClass");
                        this.MoveLevelFormAttribute(node, "attributeCellThemeClass");
                        this.MoveLevelFormAttribute(node, "labelThemeClass");
                        this.MoveLevelFormAttribute(node, "labelCellThemeClass");
                    }
                }

                private void MoveLevelFormAttribute(XmlNode node, string attribute)
                {
                    XmlNode formNode = node.SelectSingleNode("form");
                    if (formNode != null)
                    {
                        // Any exception during a move is swallowed, so a failure on one attribute
                        // does not stop the remaining ones or the conversion.
                        try
                        {
                            XmlAttribute tmpAttribute = node.Attributes[attribute];
                            formNode.Attributes.Append(tmpAttribute);
                            node.Attributes.Remove(tmpAttribute);
                        }
                        catch
                        {
                        }
                    }
                }

                /// <summary>
                /// Only unconditioned actions with non-empty previousCode are changed. Their text
                /// is copied into a new actionPreviousCode attribute, and previousCode is then set
                /// to empty rather than removed. Actions that have a condition attribute keep
                /// previousCode as it is.
                /// </summary>
                private void ActionPreviousCode(XmlDocument document)
                {
                    foreach (XmlNode node in document.SelectNodes("//action"))
                        if (node.Attributes["condition"] == null
                            && node.Attributes["previousCode"] != null
                            && node.Attributes["previousCode"].Value != string.Empty)
                        {
                            XmlAttribute previousCodeAttribute = node.OwnerDocument.CreateAttribute("actionPreviousCode");
                            previousCodeAttribute.Value = node.Attributes["previousCode"].Value;
                            node.Attributes.Append(previousCodeAttribute);
                            node.Attributes["previousCode"].Value = "";
                        }
                }

                /// <summary>
                /// Only the first instance element is examined. A securityContext of exactly
                /// "Enabled" becomes "&lt;default&gt;", and any other value is left as it is.
                /// </summary>
                private void SecurityContextToDefault(XmlDocument document)
                {
                    XmlNode parentNode = document.SelectSingleNode("//instance");
                    if (parentNode.Attributes["securityContext"] != null
                        && parentNode.Attributes["securityContext"].Value == "Enabled")
                        parentNode.Attributes["securityContext"].Value = "<default>";
                }
            #endregion
            #region Conversion a Version 10.30.2 from all other versions
                /// <summary>
                /// Passes each variable element's SDT value through
                /// ImportHelper.ReplaceGuidToSDTName, using the instance's model, and stores the
                /// result back. It works on loaded PatternInstanceElements, so it is called from
                /// ConvertAfterRead rather than ConvertBeforeRead.
                /// </summary>
                private void SDTTypeToString(PatternInstance instance)
                {
                    foreach (PatternInstanceElement element in instance.PatternPart.SelectElements("//variable"))
                        element.Attributes["SDT"] = SyriVia.Patterns.PXTools.Helper.ImportHelper.ReplaceGuidToSDTName(instance.Model, (string)element.Attributes["SDT"]);
                }
            #endregion

            #region Conversion a Version 10.40 from all other versions
                /// <summary>
                /// For each level, wraps every existing child of the form in a new attributes
                /// element appended to that form. If the level has a grid, it is then moved into
                /// the form after attributes. For example, level(form(a,b), grid) becomes
                /// level(form(attributes(a,b), grid)). The code expects each level to have a form,
                /// since formNode is used without a check.
                /// </summary>
                private void FormAttributesAndGrid(XmlDocument document)
                {
                    foreach (XmlNode levelNode in document.SelectNodes("//level"))
                    {
                        XmlNode formNode = levelNode.SelectSingleNode("form");
                        XmlNode gridNode = levelNode.SelectSingleNode("grid");
                        XmlNode attributesNode = document.CreateNode(formNode.NodeType, "attributes", formNode.NamespaceURI);
                        // The form's children are snapshotted before they move, because the live
                        // ChildNodes list shrinks with each append.
                        ArrayList childNodes = new ArrayList();
                        foreach (XmlNode childNode in formNode.ChildNodes)
                            childNodes.Add(childNode);

                        foreach (XmlNode childNode in childNodes)
                        {
                            attributesNode.AppendChild(childNode);
                        }

                        formNode.AppendChild(attributesNode);

                        if (gridNode != null)
                            formNode.AppendChild(gridNode);
                    }
                }
            #endregion

            /// <summary>
            /// Runs after the instance is loaded. Unlike ConvertBeforeRead, it returns as soon as
            /// its single step applies.
            /// </summary>
            protected override bool ConvertAfterRead(PatternInstance instance, XmlDocument rawData, Version fromVersion, Version toVersion)
            {
            #region Conversion a Version 10.30.2 from all other versions
                if (fromVersion < new Version("10.30.2")
                    && toVersion >= new Version("10.30.2"))
                {
                    this.SDTTypeToString(instance);
                    return true;
                }
            #endregion
                return false;
            }
    }
}
