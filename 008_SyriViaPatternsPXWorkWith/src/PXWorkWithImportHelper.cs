/*
 * Converts an old-format PXWorkWith pattern instance XML into the current layout during import,
 * and tells the importer which transaction owns the instance, whether it stands alone, and which
 * generated object becomes obsolete. GetParentObject or IsStandaloneInstance stores the KB model;
 * ConvertDocument and the private converters later use it to load settings and to look up
 * attributes. ConvertDocument rewrites the DOM in place. Files whose name ends in K2BWorkWith
 * first pass through an ordered chain of K2B converters, and then every instance gets grid
 * wrapping, empty-attribute cleanup, master page conversion and reference conversion. Several
 * converters snapshot child lists, or delay removing a node until the loop has moved past it,
 * because they edit the tree they are walking.
 */
using System;
using System.Collections.Generic;
using Artech.Packages.Patterns.Custom;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common;
using System.Xml;
using System.Collections;
using SyriVia.Patterns.PXTools.Helper;
using Helper = SyriVia.Patterns.PXTools.Helper;
namespace SyriVia.Patterns.PXWorkWith
{
    /// <summary>
    /// Import helper bound to the PXWorkWith pattern definition. It keeps per-import state in three
    /// fields, so each method reads what an earlier override stored.
    /// </summary>
    class PXWorkWithImportHelper : PatternImportHelper
    {
        #region .net methods
        /// <summary>
        /// Naming convention read from the pattern settings in ConvertDocument. IsPatternObject
        /// switches on it, case-insensitively, as prefix, suffix or formatstring.
        /// </summary>
        private string m_Convention;
        /// <summary>
        /// Set only by GetParentObject and IsStandaloneInstance. ConvertDocument loads settings
        /// from it, and the converters use it for attribute lookups, so one of those two overrides
        /// has to run before ConvertDocument.
        /// </summary>
        private KBModel m_KBModel;
        /// <summary>
        /// Object-name patterns filled in ConvertDocument for K2B files only. IsPatternObject tests
        /// an action's gxObject against them.
        /// </summary>
        private ArrayList m_WWPrefixes = new ArrayList();
        public PXWorkWithImportHelper()
            : base(PXWorkWithPattern.Definition)
        {
        }
        #endregion

        #region PatternImportHelper methods
        /// <summary>
        /// Returns the transaction named in /instance/transaction as the parent object, after
        /// ConvertReferenceToName turns the stored reference into a name. It returns null when the
        /// element or its name is absent or empty.
        /// </summary>
        public override KBObjectNameKey GetParentObject(Artech.Architecture.Common.Objects.KBModel model, OldInstanceFile instanceFile)
        {
            // Cached here because ConvertDocument receives no model of its own.
            this.m_KBModel = model;
            XmlElement rootElement = (XmlElement)instanceFile.Document.SelectSingleNode("/instance/transaction");
            if (rootElement != null)
            {
                string transactionName = rootElement.GetAttribute("name");
                if (!string.IsNullOrEmpty(transactionName))
                {
                    transactionName = this.ConvertReferenceToName(transactionName);
                    return new KBObjectNameKey(model, ObjClass.Transaction, Helper.Global.KBQualifiedName(transactionName));
                }
            }
            return null;
        }

        /// <summary>
        /// Decides whether the instance has no parent transaction. When it is standalone, the out
        /// parameter gets a name built from the file name.
        /// </summary>
        public override bool IsStandaloneInstance(Artech.Architecture.Common.Objects.KBModel model, OldInstanceFile instanceFile, out QualifiedName instanceName)
        {
            // Stores the model here too, so ConvertDocument has it even when GetParentObject is
            // not called.
            this.m_KBModel = model;
            instanceName = null;
            string kbDirectory = "";
            string objectName = "";

            // An element with a missing or empty name does not count as a declared transaction.
            // Such a file falls through to the file-name test below.
            XmlElement rootElement = (XmlElement)instanceFile.Document.SelectSingleNode("/instance/transaction");
            string transactionName;
            if (rootElement != null)
            {
                transactionName = rootElement.GetAttribute("name");
                if (!string.IsNullOrEmpty(transactionName))
                {
                    return false; // If the instance has a transaction declared, it's not a standalone instance.
                }
            }

            // The position must be greater than zero, so a file name that begins with the
            // extension is not standalone. Example: "kb\Customer.PXWorkWith" cuts to
            // "kb\Customer", the separator sits at index 2, and the result is
            // "PXWorkWithCustomer".
            int fileExtPos = instanceFile.Filename.IndexOf(".PXWorkWith");
            if (fileExtPos > 0)
            {
                int lastBackSlashPos = instanceFile.Filename.LastIndexOfAny(new char[] { '\\', '/' });
                // The name follows the last folder separator, whichever way the path is written;
                // with none, -1 makes Substring(0) keep the whole base name.
                objectName = "PXWorkWith" + instanceFile.Filename.Remove(fileExtPos).Substring(lastBackSlashPos + 1);
                // kbDirectory is left empty, so the name carries no module part.
                instanceName = new QualifiedName(kbDirectory, objectName);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Rewrites the instance document in place. The order matters: the K2B conversions rename
        /// nodes and attributes such as variable, columnAttributes and itemValue, and the reference
        /// conversions further down select those new names.
        /// </summary>
        public override void ConvertDocument(OldInstanceFile instanceFile)
        {
            XmlElement rootElement = instanceFile.Document.DocumentElement;

            // Loads the pattern settings into Helpers.GlobalWorkWithConfig. The naming convention
            // and prefix lookups that follow read from it. This depends on m_KBModel having been
            // set by GetParentObject or IsStandaloneInstance.
            PXWorkWithSettings settings = PXWorkWithSettings.Get(this.m_KBModel);
            Helpers.GlobalWorkWithConfig.FromXml(settings.ToXmlDocument());

            this.m_Convention = Helpers.GlobalWorkWithConfig.Config.Prefix("NamingConvention");

            // The test is case-sensitive and looks only at the end of the file name. Any other
            // file skips every K2B step.
            if (instanceFile.Filename.EndsWith("K2BWorkWith"))
            {
                OutputWindow.WriteLine("Importing K2B WorkWith Instance...");

                // These five prefixes are the only patterns IsPatternObject checks. They must be
                // added before ConvertK2BInstance, which uses them through ConvertK2BAction.
                this.m_WWPrefixes.Add(Helpers.GlobalWorkWithConfig.Config.Prefix("View"));
                this.m_WWPrefixes.Add(Helpers.GlobalWorkWithConfig.Config.Prefix("Selection"));
                this.m_WWPrefixes.Add(Helpers.GlobalWorkWithConfig.Config.Prefix("Component"));
                this.m_WWPrefixes.Add(Helpers.GlobalWorkWithConfig.Config.Prefix("Controller"));
                this.m_WWPrefixes.Add(Helpers.GlobalWorkWithConfig.Config.Prefix("Prompt"));
                this.ConvertK2BInstance(rootElement);
            }

            // Runs for every instance, K2B or not, so each grid's children end up inside one
            // columnAttributes element.
            this.ConvertGridAttributesToColumnAttributes(rootElement);

            this.RemoveEmptyAttributes(rootElement, "//*");

            ImportHelper.ConvertMasterPage(rootElement, "//selection", "masterPage");
            ImportHelper.ConvertMasterPage(rootElement, "//prompt", "masterPage");
            ImportHelper.ConvertMasterPage(rootElement, "//transaction", "masterPage");
            ImportHelper.ConvertMasterPage(rootElement, "//view", "masterPage");

            OutputWindow.WriteLine("Converting Instance Refrences...");
            // Each call names an element path and one of its XML attributes whose value is a KB
            // object reference, together with the class of object it refers to. Filter attributes
            // and prompt objects are covered by their own paths.
            this.ConvertReferences(rootElement, "//attribute", "name", ObjClass.Attribute);
            this.ConvertReferences(rootElement, "//controlInfo", "itemValue", ObjClass.Attribute);
            this.ConvertReferences(rootElement, "//controlInfo", "itemDescription", ObjClass.Attribute);
            this.ConvertReferences(rootElement, "//filter//attribute", "domain", ObjClass.Domain);
            this.ConvertReferences(rootElement, "//order/orderAttribute", "name", ObjClass.Attribute);
            this.ConvertReferences(rootElement, "//transaction", "name", ObjClass.Transaction);
            this.ConvertReferences(rootElement, "//variable", "domain", ObjClass.Domain);
            this.ConvertReferences(rootElement, "//variable", "basedOn", ObjClass.Attribute);
            this.ConvertReferences(rootElement, "//transaction//attribute", "domain", ObjClass.Domain);
            this.ConvertReferences(rootElement, "//attribute/prompt", "gxObject", ObjClass.WebPanel);
            this.ConvertReferences(rootElement, "//variable/prompt", "gxObject", ObjClass.WebPanel);

            // For each image attribute, ConvertImageReferences runs before ConvertReferences
            // resolves the value as an Image object.
            ImportHelper.ConvertImageReferences(rootElement, "//action", "image", String.Empty);
            this.ConvertReferences(rootElement, "//action", "image", ObjClass.Image);
            ImportHelper.ConvertImageReferences(rootElement, "//action", "disabledImage", String.Empty);
            this.ConvertReferences(rootElement, "//action", "disabledImage", ObjClass.Image);
        }

        /// <summary>
        /// Yields one key, for a WebPanel named "Controller" plus the transaction name, only when
        /// the instance's KB object is a transaction. Any other object yields nothing. As an
        /// iterator, the body runs only when the caller enumerates it.
        /// </summary>
        public override IEnumerable<KBObjectNameKey> GetObsoleteObjects(Artech.Packages.Patterns.Objects.PatternInstance instance, OldInstanceFile instanceFile)
        {
            KBObject kbObject = instance.KBObject;
            Artech.Genexus.Common.Objects.Transaction trn = kbObject as Artech.Genexus.Common.Objects.Transaction;
            if (trn != null)
            {
                yield return new KBObjectNameKey(instance.Model, ObjClass.WebPanel, Helper.Global.KBQualifiedName("Controller" + trn.Name));
            }
        }
        #endregion

        /// <summary>
        /// Example: grid(A, B) becomes grid(columnAttributes(A, B)). The children are copied to a
        /// list first, because AppendChild detaches each node from the grid and would shift the
        /// live ChildNodes list while it is being enumerated.
        /// </summary>
        private void ConvertGridAttributesToColumnAttributes(XmlElement rootElement)
        {
            foreach (XmlNode gridNode in rootElement.SelectNodes("//grid"))
            {
                XmlNode newNode = rootElement.OwnerDocument.CreateNode(gridNode.NodeType, "columnAttributes", gridNode.NamespaceURI);
                //Move the attributes into the new node
                ArrayList removeList = new ArrayList();
                foreach (XmlNode attributeNode in gridNode.ChildNodes)
                {
                    removeList.Add(attributeNode);
                }
                foreach (XmlNode removeNode in removeList)
                {
                    newNode.AppendChild(removeNode);
                }
                // The wrapper is appended after its children have moved, so it ends up as the
                // grid's only child.
                gridNode.AppendChild(newNode);
            }
        }

        /// <summary>
        /// Applies the K2B-specific renames in a fixed order, and several later steps depend on
        /// earlier ones. The events conversion searches for filter attributes and variables, which
        /// exist only after the filter and variable steps. The default-basedOn selector uses SDT,
        /// which exists only after the sdt rename. The mode normalization also covers modes created
        /// by the predefined-action step.
        /// </summary>
        private void ConvertK2BInstance(XmlElement rootElement)
        {
            this.ConvertK2BInstanceNode(rootElement);
            // Filter
            this.ConvertK2BFilterAttributes(rootElement);
            // FixedData
            this.ConvertK2BFixedDataAttributes(rootElement);
            // Attributes
            this.ConvertK2BNoSkipToCategory(rootElement);
            // Variable
            this.ConvertK2BAttributeToVariable(rootElement);
            ImportHelper.ConvertXmlAttribute(rootElement, "//variable", "value", "initialValue");
            ImportHelper.ConvertXmlAttribute(rootElement, "//variable", "sdt", "SDT");
            // In XPath an absent attribute never equals the empty string, so this selects only
            // variables that carry both domain and SDT with empty values.
            ImportHelper.ConvertXmlDefaultAttribute(rootElement, "//variable[@domain=\"\" and @SDT=\"\"]", "basedOn", "name");
            // PageSize
            ImportHelper.ConvertXmlAttribute(rootElement, "//selection", "pageCount", "showPagingStatus");
            // Tabs *
            ImportHelper.ConvertXmlAttribute(rootElement, "//tab", "pageCount", "showPagingStatus");
            // Prompts
            ImportHelper.ConvertXmlAttribute(rootElement, "//prompt", "pageCount", "showPagingStatus");
            // Modes - DisplayBehaviour
            ImportHelper.ConvertXmlAttribute(rootElement, "//modes", "DisplayAction", "displayBehaviour");
            // GoToView and TrnUpdate both end up as "Go to View". Values not listed here are left
            // as they are.
            ImportHelper.ConvertXmlAttributeValue(rootElement, "//modes", "displayBehaviour", "GoToView", "Go to View");
            ImportHelper.ConvertXmlAttributeValue(rootElement, "//modes", "displayBehaviour", "TrnDisplay", "Go to Transaction with Display Mode");
            ImportHelper.ConvertXmlAttributeValue(rootElement, "//modes", "displayBehaviour", "TrnUpdate", "Go to View");
            // Events to codes
            this.ConvertK2BEventsToCodes(rootElement);
            // Action
            this.ConvertK2BAction(rootElement);
            ImportHelper.ConvertImageReferences(rootElement, "//action", "image", String.Empty);
            ImportHelper.ConvertImageReferences(rootElement, "//action", "disabledImage", String.Empty);
            // Runs after ConvertK2BAction, which has already set controlType from the image value
            // before the image references are converted.
            ImportHelper.ConvertXmlAttribute(rootElement, "//action", "ErrorNotSelectedLines", "errorIfNoSelected");
            // Predefined actions
            this.ConvertK2BPredefinedActionsToModesNode(rootElement);
            // Modes - Attribute values
            this.ConvertK2BModesAttributesValues(rootElement);
            // Tabs - wcname & conditon
            this.ConvertK2BTabComponentName(rootElement);
            // Link - WebPanel
            this.ConvertK2BLink(rootElement);
            // Tabs - Parameters
            this.ConvertK2BTabParameters(rootElement);
            // Controls attributes
            ImportHelper.ConvertXmlAttribute(rootElement, "//controlInfo", "itemValues", "itemValue");
        }

        /// <summary>
        /// Only the first instance element in document order is marked "Do not update".
        /// </summary>
        private void ConvertK2BInstanceNode(XmlElement rootElement)
        {
            XmlNode instanceNode = rootElement.SelectSingleNode("//instance");
            ImportHelper.UpdateXmlNodeAttributeValue(instanceNode, "updateTransaction", "Do not update");
        }

        private void ConvertK2BFilterAttributes(XmlElement rootElement)
        {
            XmlNode instanceNode = rootElement.SelectSingleNode("//instance");
            foreach (XmlNode filterParentNode in instanceNode.SelectNodes("*//filter"))
            {
                this.ChangeFilterNodeName(rootElement, filterParentNode, null);
            }
        }
        /// <summary>
        /// Works recursively. With a null new parent, it renames filter-prefixed children in place
        /// and keeps their position. With a new parent, it copies the old node's XML attributes
        /// onto it and moves the converted or original children under it.
        /// </summary>
        private void ChangeFilterNodeName(XmlElement rootElement, XmlNode oldFilterParentNode, XmlNode newFilterParentNode)
        {
            XmlNode instanceNode = rootElement.SelectSingleNode("//instance");
            if (newFilterParentNode != null)
            {
                // Copy attributes
                foreach (XmlAttribute attribute in oldFilterParentNode.Attributes)
                {
                    XmlAttribute newAttribute = rootElement.OwnerDocument.CreateAttribute(attribute.Name);
                    newAttribute.Value = attribute.Value;
                    newFilterParentNode.Attributes.Append(newAttribute);
                }
                // Add missing attributes
                string[] changedPrefix = new string[] { "From", "To" };
                if (newFilterParentNode.Name == "variable")
                {
                    bool basedOnAdded = false;
                    string oldVariableName = Helper.Global.NodeName(oldFilterParentNode);
                    foreach (string prefix in changedPrefix)
                    {
                        // Example: "FromOrderDate" strips to "OrderDate". If the KB has that
                        // attribute, the variable gets basedOn="OrderDate"; otherwise the break
                        // leaves basedOnAdded false.
                        if (oldVariableName.StartsWith(prefix))
                        {
                            string attributeName = oldVariableName.Remove(0, prefix.Length);

                            Artech.Genexus.Common.Objects.Attribute attribute = Artech.Genexus.Common.Objects.Attribute.Get(this.m_KBModel, attributeName);
                            if (attribute == null) break;

                            basedOnAdded = true;

                            XmlAttribute basedOn = rootElement.OwnerDocument.CreateAttribute("basedOn");
                            basedOn.Value = attributeName;
                            newFilterParentNode.Attributes.Append(basedOn);
                            break;
                        }
                    }
                    if (!basedOnAdded)
                    {
                        // Used when no prefix matched or no attribute was found. The variable then
                        // gets dataType Character and length 20.
                        XmlAttribute dataType = rootElement.OwnerDocument.CreateAttribute("dataType");
                        dataType.Value = "Character";
                        newFilterParentNode.Attributes.Append(dataType);
                        dataType = rootElement.OwnerDocument.CreateAttribute("length");
                        dataType.Value = "20";
                        newFilterParentNode.Attributes.Append(dataType);
                    }
                }
            }
            ArrayList nodesToChange = new ArrayList();
            foreach (XmlNode childNode in oldFilterParentNode.ChildNodes)
            {
                XmlNode newChildNode = null;
                if (childNode.Name.StartsWith("filter"))
                {
                    string newNodeName = "";
                    // A filterAttribute becomes attribute only if the KB has an attribute with
                    // that name; otherwise it becomes variable, and the recursive call then adds
                    // basedOn or a default type.
                    if (childNode.Name == "filterAttribute")
                    {
                        newNodeName = "attribute";
                        Artech.Genexus.Common.Objects.Attribute attribute = Artech.Genexus.Common.Objects.Attribute.Get(this.m_KBModel, Helper.Global.NodeName(childNode));
                        if (attribute == null)
                        {
                            newNodeName = "variable";
                        }
                    }
                    else
                    {
                        // Drops the six-letter "filter" and lowercases the next letter. Example:
                        // "filterVariable" becomes "variable".
                        newNodeName = childNode.Name.Substring(6, 1).ToLower() + childNode.Name.Substring(7);
                    }
                    newChildNode = rootElement.OwnerDocument.CreateNode(childNode.NodeType, newNodeName, childNode.NamespaceURI);
                }
                // The recursion runs before any replacement, so each new node is already filled
                // with the child's attributes and converted children when it is placed.
                ChangeFilterNodeName(rootElement, childNode, newChildNode);
                nodesToChange.Add(new XmlNode[] { childNode, newChildNode });
            }
            // Node swaps wait until the enumeration of ChildNodes is over, because replacing or
            // appending children would change that live list.
            foreach (XmlNode[] changedNodes in nodesToChange)
            {
                if (newFilterParentNode == null)
                {
                    if (changedNodes[1] != null)
                    {
                        oldFilterParentNode.ReplaceChild(changedNodes[1], changedNodes[0]);
                    }
                }
                else
                {
                    if (changedNodes[1] != null)
                    {
                        // Appending moves the node out of the old parent, so the old element is
                        // left with no children. The caller then swaps it out with ReplaceChild.
                        newFilterParentNode.AppendChild(changedNodes[1]);
                    }
                    else
                    {
                        newFilterParentNode.AppendChild(changedNodes[0]);
                    }
                }
            }
        }

        /// <summary>
        /// Renames each fixedData/attributes element to fixedDataAttributes. A new element takes
        /// all the children and is appended to the same parent, so it moves to the end. The old
        /// node is removed one iteration later, and the last one after the loop, so the node being
        /// enumerated is never detached.
        /// </summary>
        private void ConvertK2BFixedDataAttributes(XmlElement rootElement)
        {
            XmlNode lastNode = null;
            foreach (XmlNode attributesNode in rootElement.SelectNodes("//fixedData/attributes"))
            {
                Helper.ImportHelper.RemoveNode(lastNode);
                lastNode = null;

                XmlNode newNode = rootElement.OwnerDocument.CreateNode(attributesNode.NodeType, "fixedDataAttributes", attributesNode.NamespaceURI);
                //Move the attributes into the new node
                ArrayList moveList = new ArrayList();
                // Snapshot first, because AppendChild removes each child from attributesNode and
                // would shift its live ChildNodes list.
                foreach (XmlNode attributeNode in attributesNode.ChildNodes)
                {
                    moveList.Add(attributeNode);
                }
                foreach (XmlNode attributeNode in moveList)
                {
                    newNode.AppendChild(attributeNode);
                }
                attributesNode.ParentNode.AppendChild(newNode);

                lastNode = attributesNode;
            }
            Helper.ImportHelper.RemoveNode(lastNode);
            lastNode = null;
        }

        /// <summary>
        /// Groups each run of children flagged noSkip="true" (case-insensitive) together with the
        /// sibling just before the run into a new row element. Example: A, B(noSkip), C(noSkip), D
        /// becomes row(A, B, C), D. The first child never starts a run.
        /// </summary>
        private void ConvertK2BNoSkipToCategory(XmlElement rootElement)
        {
            foreach (XmlNode attributesNode in rootElement.SelectNodes("//attributes"))
            {
                XmlNode skipAttributeNode = null;
                XmlNode categoryNode = null;

                foreach (XmlNode attributeNode in attributesNode)
                {
                    // The original of the previous noSkip node, already cloned into the row, is
                    // removed here, after the loop has moved past it.
                    if (skipAttributeNode != null)
                    {
                        Helper.ImportHelper.RemoveNode(skipAttributeNode);
                        skipAttributeNode = null;
                    }

                    // After the row is inserted, the row itself is the first child. This keeps the
                    // test false for later members of the same run.
                    if (Helper.Global.AttributeValue(attributeNode, "noSkip").ToLower() == "true" && attributesNode.FirstChild != attributeNode)
                    {
                        if (categoryNode == null)
                        {
                            categoryNode = rootElement.OwnerDocument.CreateNode(attributeNode.NodeType, "row", attributeNode.NamespaceURI);

                            // The sibling before the first noSkip node becomes the row's first
                            // entry. A clone goes in and the original is removed.
                            XmlNode categoryAttributeNode = attributeNode.PreviousSibling.Clone();
                            categoryNode.AppendChild(categoryAttributeNode);
                            Helper.ImportHelper.RemoveNode(attributeNode.PreviousSibling);

                            attributesNode.InsertBefore(categoryNode, attributeNode);
                        }

                        XmlNode newAttributeNode = attributeNode.Clone();
                        categoryNode.AppendChild(newAttributeNode);

                        skipAttributeNode = attributeNode;
                    }
                    else
                    {
                        // Any child without the flag ends the current run, so the next flagged
                        // child starts a new row.
                        categoryNode = null;
                    }
                }
                if (skipAttributeNode != null)
                {
                    Helper.ImportHelper.RemoveNode(skipAttributeNode);
                }
            }
        }

        /// <summary>
        /// Replaces each attribute element whose name starts with "&amp;" by a variable inserted
        /// just before it. The variable copies every XML attribute, and its name loses the "&amp;".
        /// Example: "&amp;CustomerId" becomes "CustomerId", with basedOn="CustomerId" if the KB has
        /// that attribute. The old node is removed one iteration later, or after the loop.
        /// </summary>
        private void ConvertK2BAttributeToVariable(XmlElement rootElement)
        {
            XmlNode lastNode = null;
            foreach (XmlNode attributeNode in rootElement.SelectNodes("//attribute"))
            {
                if (lastNode != null)
                {
                    Helper.ImportHelper.RemoveNode(lastNode);
                    lastNode = null;
                }
                if (Helper.Global.NodeName(attributeNode).StartsWith("&"))
                {
                    lastNode = attributeNode;

                    XmlNode newNode = rootElement.OwnerDocument.CreateNode(attributeNode.NodeType, "variable", attributeNode.NamespaceURI);
                    attributeNode.ParentNode.InsertBefore(newNode, attributeNode);
                    foreach (XmlAttribute attribute in attributeNode.Attributes)
                    {
                        XmlAttribute newAttribute = newNode.OwnerDocument.CreateAttribute(attribute.Name);
                        if (attribute.Name == "name")
                        {
                            newAttribute.Value = attribute.Value.Substring(1);
                        }
                        else
                        {
                            newAttribute.Value = attribute.Value;
                        }
                        newNode.Attributes.Append(newAttribute);
                    }

                    Artech.Genexus.Common.Objects.Attribute attributeInfo = Artech.Genexus.Common.Objects.Attribute.Get(this.m_KBModel, Helper.Global.NodeName(attributeNode).Substring(1));
                    if (attributeInfo != null)
                    {
                        XmlAttribute basedOnAttribute = newNode.OwnerDocument.CreateAttribute("basedOn");
                        basedOnAttribute.Value = Helper.Global.NodeName(attributeNode).Substring(1);
                        newNode.Attributes.Append(basedOnAttribute);
                    }
                }
            }
            if (lastNode != null)
            {
                Helper.ImportHelper.RemoveNode(lastNode);
            }
        }

        /// <summary>
        /// Turns each events element into a sibling codes element appended to the same parent. The
        /// events element itself stays. An event's code is beginCode, then "\r\n", then endCode,
        /// and the line break is added only when both parts are non-empty.
        /// </summary>
        private void ConvertK2BEventsToCodes(XmlElement rootElement)
        {
            foreach (XmlNode eventsNode in rootElement.SelectNodes("//events"))
            {
                XmlNode newNode = rootElement.OwnerDocument.CreateNode(eventsNode.NodeType, "codes", eventsNode.NamespaceURI);
                eventsNode.ParentNode.AppendChild(newNode);

                foreach (XmlNode eventNode in eventsNode.ChildNodes)
                {
                    String name = Helper.Global.NodeName(eventNode);
                    String type = Helper.Global.AttributeValue(eventNode, "type");
                    String code = "";

                    if (Helper.Global.AttributeValue(eventNode, "beginCode") != String.Empty)
                    {
                        code += Helper.Global.AttributeValue(eventNode, "beginCode");
                    }
                    if (Helper.Global.AttributeValue(eventNode, "endCode") != String.Empty)
                    {
                        if (code != String.Empty)
                        {
                            code += "\r\n";
                        }
                        code += Helper.Global.AttributeValue(eventNode, "endCode");
                    }

                    XmlNode changedParent = null;
                    // Handles click events on a variable, such as "&Name.Click". Length 11 minus 7
                    // leaves 4 characters from index 1, giving "name". The matching filter node
                    // then receives the code as its isValid value instead of getting a code
                    // element.
                    if (type == "Event" && name.StartsWith("&") && name.ToLower().EndsWith(".click"))
                    {
                        String variable = name.Substring(1, name.Length - 7).ToLower();

                        foreach (XmlNode node in eventsNode.ParentNode.SelectNodes("filter//attribute"))
                        {
                            if (Helper.Global.NodeName(node).ToLower() == variable)
                            {
                                changedParent = node;
                                break;
                            }
                        }
                        // This search runs after the attribute search, so a filter variable with
                        // the same name takes precedence over a filter attribute.
                        foreach (XmlNode node in eventsNode.ParentNode.SelectNodes("filter//variable"))
                        {
                            if (Helper.Global.NodeName(node).ToLower() == variable)
                            {
                                changedParent = node;
                                break;
                            }
                        }
                    }

                    if (changedParent != null)
                    {
                        ImportHelper.UpdateXmlNodeAttributeValue(changedParent, "isValid", code);
                    }
                    else
                    {
                        // The code element is created with eventsNode's namespace, while the node
                        // type comes from the event element.
                        XmlNode codeNode = rootElement.OwnerDocument.CreateNode(eventNode.NodeType, "code", eventsNode.NamespaceURI);
                        newNode.AppendChild(codeNode);

                        XmlAttribute codeTypeAttribute = rootElement.OwnerDocument.CreateAttribute("type");
                        codeNode.Attributes.Append(codeTypeAttribute);
                        XmlAttribute eventNameAttribute = rootElement.OwnerDocument.CreateAttribute("name");
                        codeNode.Attributes.Append(eventNameAttribute);
                        
                        // For these three names, type carries the name and the name attribute
                        // stays empty. "[MainGrid.Load]" is mapped to Load as well.
                        if (name == "Start" || name == "Refresh" || name == "Load")
                        {
                            codeTypeAttribute.Value = name;
                        }
                        else if (name == "[MainGrid.Load]")
                        {
                            codeTypeAttribute.Value = "Load";
                        }
                        else if (type == "Event")
                        {
                            eventNameAttribute.Value = name;
                            codeTypeAttribute.Value = "ControlEvent";
                        }
                        else
                        {
                            // After trimming, the first and last characters are stripped. Example:
                            // " [Calc] " becomes "Calc", typed as Subroutine.
                            name = name.Trim();
                            eventNameAttribute.Value = name.Substring(1, name.Length - 2);
                            codeTypeAttribute.Value = "Subroutine";
                        }

                        XmlCDataSection codeCData = rootElement.OwnerDocument.CreateCDataSection(code);
                        codeNode.AppendChild(codeCData);
                    }
                }
            }
        }

        /// <summary>
        /// Maps each K2B action to the new action attributes. The gxobject spelling is converted to
        /// gxObject first, because every check below reads gxObject.
        /// </summary>
        private void ConvertK2BAction(XmlElement rootElement)
        {
            foreach(XmlNode actionNode in rootElement.SelectNodes("//action"))
            {
                ImportHelper.ConvertXmlNodeAttribute(actionNode, "gxobject", "gxObject");

                String gxObject = Helper.Global.AttributeValue(actionNode, "gxObject");
                // Names starting with "p", in either case, become Call. Otherwise, a name that
                // fits one of the configured pattern-object formats becomes Link, and anything
                // else becomes External Link.
                if (gxObject.ToLower().StartsWith("p"))
                {
                    ImportHelper.UpdateXmlNodeAttributeValue(actionNode, "callType", "Call");
                }
                else if (this.IsPatternObject(gxObject))
                {
                    ImportHelper.UpdateXmlNodeAttributeValue(actionNode, "callType", "Link");
                }
                else
                {
                    ImportHelper.UpdateXmlNodeAttributeValue(actionNode, "callType", "External Link");
                }

                // controlType is appended to every action. Its value is Image when the image
                // attribute is non-empty and Text otherwise.
                XmlAttribute controlTypeAttribute = rootElement.OwnerDocument.CreateAttribute("controlType");
                actionNode.Attributes.Append(controlTypeAttribute);
                if (Helper.Global.AttributeValue(actionNode, "image") != String.Empty)
                {
                    controlTypeAttribute.Value = "Image";
                }
                else
                {
                    controlTypeAttribute.Value = "Text";
                }

                String layout = Helper.Global.AttributeValue(actionNode, "Layout");
                if (layout == "InGrid")
                {
                    ImportHelper.UpdateXmlNodeAttributeValue(actionNode, "inGrid", "true");
                }

                String nodeTarget = Helper.Global.AttributeValue(actionNode, "target");
                // Only these two target values map to Self; any other value, including an empty
                // one, becomes New.
                if (nodeTarget == "Standard" || nodeTarget == "Embedded")
                {
                    ImportHelper.UpdateXmlNodeAttributeValue(actionNode, "target", "Self");
                }
                else
                {
                    ImportHelper.UpdateXmlNodeAttributeValue(actionNode, "target", "New");
                }

                // Removes one trailing semicolon after trimming. Example: "A > 0;" becomes "A >
                // 0". The same rule is used for mode and tab conditions.
                if (Helper.Global.AttributeValue(actionNode, "condition").Trim().EndsWith(";"))
                {
                    String condition = Helper.Global.AttributeValue(actionNode, "condition").Trim();
                    condition = condition.Substring(0, condition.Length-1);
                    ImportHelper.UpdateXmlNodeAttributeValue(actionNode, "condition", condition);
                }
            }
        }

        /// <summary>
        /// Returns true on the first configured pattern the lowercased name fits. Example: with the
        /// prefix convention, "WW&lt;Object&gt;" reduces to "ww" and matches "WWCustomer". A
        /// pattern made only of the "&lt;Object&gt;" marker reduces to an empty string, which
        /// matches any name. An unrecognized convention never matches.
        /// </summary>
        private bool IsPatternObject(string gxObject)
        {
            bool isPatternObject = false;

            gxObject = gxObject.ToLower();

            foreach (string wwPrefix in this.m_WWPrefixes)
            {
                switch (this.m_Convention.ToLower())
                {
                    case "prefix":
                        isPatternObject = gxObject.StartsWith(wwPrefix.Replace("<Object>", "").ToLower());
                        break;
                    case "suffix":
                        isPatternObject = gxObject.EndsWith(wwPrefix.Replace("<Object>", "").ToLower());
                        break;
                    case "formatstring":
                        // Splits the pattern around the eight-character "<Object>" marker.
                        // Example: "View<Object>Panel" gives prefix "view" and suffix "panel".
                        string prefix = wwPrefix.Substring(0, wwPrefix.IndexOf("<Object>")).ToLower();
                        string suffix = wwPrefix.Substring(wwPrefix.IndexOf("<Object>") + 8).ToLower();
                        isPatternObject = gxObject.StartsWith(prefix) && gxObject.EndsWith(suffix);
                        break;
                }
                if (isPatternObject)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Removes Excel and Print actions. The removal waits one iteration, or until after the
        /// loop. An Excel action also sets Export="true" on the modes element of its grandparent.
        /// </summary>
        private void ConvertK2BPredefinedActionsToModesNode(XmlElement rootElement)
        {
            XmlNode lastNode = null;
            foreach (XmlNode actionNode in rootElement.SelectNodes("//action"))
            {
                Helper.ImportHelper.RemoveNode(lastNode);
                lastNode = null;

                if (Helper.Global.NodeName(actionNode) == "Excel")
                {
                    lastNode = actionNode;

                    XmlNode insideNode = actionNode.ParentNode.ParentNode;
                    XmlNode modesNode = insideNode.SelectSingleNode("modes");
                    // When the modes element is created here, Insert, Update, Delete and Display
                    // start as "false". This runs before ConvertK2BModesAttributesValues, which
                    // then also processes these new elements.
                    if (modesNode == null)
                    {
                        modesNode = rootElement.OwnerDocument.CreateNode(insideNode.NodeType, "modes", insideNode.NamespaceURI);
                        insideNode.AppendChild(modesNode);

                        XmlAttribute InsertAttribute = rootElement.OwnerDocument.CreateAttribute("Insert");
                        InsertAttribute.Value = "false";
                        modesNode.Attributes.Append(InsertAttribute);

                        XmlAttribute UpdateAttribute = rootElement.OwnerDocument.CreateAttribute("Update");
                        UpdateAttribute.Value = "false";
                        modesNode.Attributes.Append(UpdateAttribute);

                        XmlAttribute DeleteAttribute = rootElement.OwnerDocument.CreateAttribute("Delete");
                        DeleteAttribute.Value = "false";
                        modesNode.Attributes.Append(DeleteAttribute);

                        XmlAttribute DisplayAttribute = rootElement.OwnerDocument.CreateAttribute("Display");
                        DisplayAttribute.Value = "false";
                        modesNode.Attributes.Append(DisplayAttribute);
                    }

                    XmlAttribute ExportAttribute = rootElement.OwnerDocument.CreateAttribute("Export");
                    ExportAttribute.Value = "true";
                    modesNode.Attributes.Append(ExportAttribute);
                }
                else if (Helper.Global.NodeName(actionNode) == "Print")
                {
                    lastNode = actionNode;
                }
            }
            Helper.ImportHelper.RemoveNode(lastNode);
            lastNode = null;
        }

        /// <summary>
        /// Normalizes the four mode flags from True, False and &lt;default&gt; to true, false and
        /// default.
        /// </summary>
        private void ConvertK2BModesAttributesValues(XmlElement rootElement)
        {
            ImportHelper.ConvertXmlAttributeValue(rootElement, "//modes", "Insert", "True", "true");
            ImportHelper.ConvertXmlAttributeValue(rootElement, "//modes", "Insert", "False", "false");
            ImportHelper.ConvertXmlAttributeValue(rootElement, "//modes", "Insert", "<default>", "default");
            ImportHelper.ConvertXmlAttributeValue(rootElement, "//modes", "Update", "True", "true");
            ImportHelper.ConvertXmlAttributeValue(rootElement, "//modes", "Update", "False", "false");
            ImportHelper.ConvertXmlAttributeValue(rootElement, "//modes", "Update", "<default>", "default");
            ImportHelper.ConvertXmlAttributeValue(rootElement, "//modes", "Delete", "True", "true");
            ImportHelper.ConvertXmlAttributeValue(rootElement, "//modes", "Delete", "False", "false");
            ImportHelper.ConvertXmlAttributeValue(rootElement, "//modes", "Delete", "<default>", "default");
            ImportHelper.ConvertXmlAttributeValue(rootElement, "//modes", "Display", "True", "true");
            ImportHelper.ConvertXmlAttributeValue(rootElement, "//modes", "Display", "False", "false");
            ImportHelper.ConvertXmlAttributeValue(rootElement, "//modes", "Display", "<default>", "default");

            foreach (XmlNode modesNode in rootElement.SelectNodes("//modes"))
            {
                // A selection's modes stay enabled only if the document has a top-level
                // transaction. Other modes stay enabled only if their own parent has a transaction
                // child; otherwise all four are forced to false.
                if (modesNode.ParentNode.Name == "selection")
                {
                    if (modesNode.OwnerDocument.SelectSingleNode("/instance/transaction") == null)
                    {
                        ImportHelper.UpdateXmlNodeAttributeValue(modesNode, "Insert", "false");
                        ImportHelper.UpdateXmlNodeAttributeValue(modesNode, "Update", "false");
                        ImportHelper.UpdateXmlNodeAttributeValue(modesNode, "Delete", "false");
                        ImportHelper.UpdateXmlNodeAttributeValue(modesNode, "Display", "false");
                    }
                }
                else if (modesNode.ParentNode.SelectSingleNode("transaction") == null)
                {
                    ImportHelper.UpdateXmlNodeAttributeValue(modesNode, "Insert", "false");
                    ImportHelper.UpdateXmlNodeAttributeValue(modesNode, "Update", "false");
                    ImportHelper.UpdateXmlNodeAttributeValue(modesNode, "Delete", "false");
                    ImportHelper.UpdateXmlNodeAttributeValue(modesNode, "Display", "false");
                }

                if (Helper.Global.AttributeValue(modesNode, "InsertCondition").Trim().EndsWith(";"))
                {
                    String condition = Helper.Global.AttributeValue(modesNode, "InsertCondition").Trim();
                    condition = condition.Substring(0, condition.Length - 1);
                    ImportHelper.UpdateXmlNodeAttributeValue(modesNode, "InsertCondition", condition);
                }
                if (Helper.Global.AttributeValue(modesNode, "UpdateCondition").Trim().EndsWith(";"))
                {
                    String condition = Helper.Global.AttributeValue(modesNode, "UpdateCondition").Trim();
                    condition = condition.Substring(0, condition.Length - 1);
                    ImportHelper.UpdateXmlNodeAttributeValue(modesNode, "UpdateCondition", condition);
                }
                if (Helper.Global.AttributeValue(modesNode, "DeleteCondition").Trim().EndsWith(";"))
                {
                    String condition = Helper.Global.AttributeValue(modesNode, "DeleteCondition").Trim();
                    condition = condition.Substring(0, condition.Length - 1);
                    ImportHelper.UpdateXmlNodeAttributeValue(modesNode, "DeleteCondition", condition);
                }
                if (Helper.Global.AttributeValue(modesNode, "DisplayCondition").Trim().EndsWith(";"))
                {
                    String condition = Helper.Global.AttributeValue(modesNode, "DisplayCondition").Trim();
                    condition = condition.Substring(0, condition.Length - 1);
                    ImportHelper.UpdateXmlNodeAttributeValue(modesNode, "DisplayCondition", condition);
                }
            }
        }

        /// <summary>
        /// Tab types other than UserDefined and ReferencedTab get the default component name. For
        /// those two types, the name is prefixed with "H", the tab is marked external, and
        /// ReferencedTab becomes UserDefined.
        /// </summary>
        private void ConvertK2BTabComponentName(XmlElement rootElement)
        {
            foreach (XmlNode tabNode in rootElement.SelectNodes("//tab"))
            {
                if (Helper.Global.AttributeValue(tabNode, "type") != "UserDefined" && Helper.Global.AttributeValue(tabNode, "type") != "ReferencedTab")
                {
                    ImportHelper.UpdateXmlNodeAttributeValue(tabNode, "wcname", "<default>");
                }
                else
                {
                    ImportHelper.UpdateXmlNodeAttributeValue(tabNode, "wcname", "H" + Helper.Global.AttributeValue(tabNode, "wcname"));
                    ImportHelper.UpdateXmlNodeAttributeValue(tabNode, "externalComponent", "true");
                    ImportHelper.UpdateXmlNodeAttributeValue(tabNode, "type", "UserDefined");
                }

                if (Helper.Global.AttributeValue(tabNode, "condition").Trim().EndsWith(";"))
                {
                    String condition = Helper.Global.AttributeValue(tabNode, "condition").Trim();
                    condition = condition.Substring(0, condition.Length - 1);
                    ImportHelper.UpdateXmlNodeAttributeValue(tabNode, "condition", condition);
                }
            }
        }

        private void ConvertK2BLink(XmlElement rootElement)
        {
            foreach (XmlNode linkNode in rootElement.SelectNodes("//link"))
            {
                // Prepends "H" to every link's webpanel, including an empty one, which becomes
                // "H".
                ImportHelper.UpdateXmlNodeAttributeValue(linkNode, "webpanel", "H" + Helper.Global.AttributeValue(linkNode, "webpanel"));
            }
        }

        /// <summary>
        /// Pairs each tab parameter, by position, with the parameter at the same index in the
        /// parameters element three levels above the tab's parameters. The tab parameter gets that
        /// parameter's name as its callerName. This assumes both lists are in the same order.
        /// </summary>
        private void ConvertK2BTabParameters(XmlElement rootElement)
        {
            foreach (XmlNode tabParamsNode in rootElement.SelectNodes("//tab/parameters"))
            {
                XmlNode linkParams = tabParamsNode.ParentNode.ParentNode.ParentNode.SelectSingleNode("parameters");
                for (int i = 0; i < tabParamsNode.ChildNodes.Count; i++)
                {
                    XmlNode parameterInLink = linkParams.ChildNodes[i];
                    XmlNode parameterInTab = tabParamsNode.ChildNodes[i];

                    ImportHelper.UpdateXmlNodeAttributeValue(parameterInTab, "callerName", Helper.Global.NodeName(parameterInLink));
                }
            }
        }
    }
}
