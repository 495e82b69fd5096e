/*
 * Upgrades a pattern instance's stored XML before it is read, when the stored version is below
 * 102.20.1 and the target version is at least 102.20.0. ConvertBeforeRead first changes the value
 * "Subrutine" to "Subroutine" in the callType attribute of every action and in the type attribute
 * of every code node. It then rewrites the gxObject attribute of every action and confirm into a
 * typed reference, looking the name up in the model. The renaming must come first, because the
 * reference pass adds a subroutine attribute only for the already renamed "Subroutine" call type.
 */
using System;
using System.Xml;
using Artech.Architecture.Common.Objects;
using Artech.Packages.Patterns.Custom;
using Artech.Packages.Patterns.Objects;
using SyriVia.Patterns.PXTools.Helper;
using Artech.Udm.Framework;

namespace SyriVia.Patterns.PXFlowController.Custom
{
    internal class PXFlowControllerInstanceVersionAdapter : PatternInstanceVersionAdapter
    {
        /// <summary>
        /// Returns true whenever the version range matched and both passes ran, even if no node
        /// actually changed. Otherwise the document is left untouched and false is returned.
        /// </summary>
        protected override bool ConvertBeforeRead(PatternBaseData settings, XmlDocument document, Version fromVersion, Version toVersion)
        {
            bool ret = false;

            if ((fromVersion < new Version(102, 20, 1)) && (toVersion >= new Version(102, 20, 0)))
            {
                // Runs before the reference pass so that old "Subrutine" actions reach that pass's
                // "Subroutine" case.
                SubrutinesToSubroutine(document);
                NodesWithGXObjectToReference(document, settings.Model);
                ret = true;
            }

            return ret;
        }

        private void SubrutinesToSubroutine(XmlDocument document)
        {
            //Convert Subrutine in callType to Subroutine
            foreach (XmlNode node in document.SelectNodes("//action"))
            {
                CallTypeSubrutineToSubroutine(node);
            }

            //Convert Subrutine in type to Subroutine
            foreach (XmlNode node in document.SelectNodes("//code"))
            {
                CodeTypeSubrutineToSubroutine(node);
            }
        }

        private void CallTypeSubrutineToSubroutine(XmlNode node)
        {
            // Only the exact value "Subrutine" is changed. The attribute is known to exist here,
            // because its value just matched.
            if (Global.AttributeValue(node, "callType") == "Subrutine")
            {
                node.Attributes["callType"].Value = "Subroutine";
            }
        }

        private void CodeTypeSubrutineToSubroutine(XmlNode node)
        {
            if (Global.AttributeValue(node, "type") == "Subrutine")
            {
                node.Attributes["type"].Value = "Subroutine";
            }
        }

        private void NodesWithGXObjectToReference(XmlDocument document, KBModel model)
        {
            //Convert gxObject with no Type in actions
            foreach (XmlNode node in document.SelectNodes("//action"))
            {
                NodeWithGXObjectToReference(node, model);
            }

            //Convert gxObject with no Type in confirms
            foreach (XmlNode node in document.SelectNodes("//confirm"))
            {
                NodeWithGXObjectToReference(node, model);
            }
        }

        /// <summary>
        /// Does nothing when gxObject yields an empty string. Otherwise the call type decides the
        /// result: Link, Call and Client Text Print prefix gxObject with the type of the object
        /// found, External Link adds an externalObject attribute, and Subroutine adds a subroutine
        /// attribute holding the name. Any other call type leaves the node as it is.
        /// </summary>
        private void NodeWithGXObjectToReference(XmlNode node, KBModel model)
        {
            string gxObject = Global.AttributeValue(node, "gxObject");

            if (gxObject != string.Empty)
            {
                //Keep compatibility from old actions with no callType defined
                string actionType = Global.AttributeValue(node, "callType");
                if (actionType == string.Empty)
                {
                    actionType = "Link"; 
                }

                //Get Object reference
                KBObject knowledgeBaseObject = null;
                QualifiedName objectName;
                // Only these four call types need a model lookup; Subroutine names are copied as
                // they are.
                if (actionType == "Link" || actionType == "Call" || actionType == "External Link" || actionType == "Client Text Print")
                {
                    objectName = Global.KBQualifiedName(gxObject);
                    // Tries WebPanel, then Procedure, then Transaction, then Report, and keeps the
                    // first object found. A name that exists as both a web panel and a procedure
                    // therefore resolves to the web panel.
                    knowledgeBaseObject = Artech.Genexus.Common.Objects.WebPanel.Get(model, objectName);
                    if (knowledgeBaseObject == null)
                    {
                        knowledgeBaseObject = Artech.Genexus.Common.Objects.Procedure.Get(model, objectName);
                        if (knowledgeBaseObject == null)
                        {
                            knowledgeBaseObject = Artech.Genexus.Common.Objects.Transaction.Get(model, objectName);
                            if (knowledgeBaseObject == null)
                            {
                                knowledgeBaseObject = Artech.Genexus.Common.Objects.Report.Get(model, objectName);
                            }
                        }
                    }
                }

                //Convert gxObject to externalObject=Object or subrutine=Object
                switch (actionType)
                {
                    case "Link":
                    case "Call":
                    case "Client Text Print":
                        // When none of the four lookups finds the object, gxObject keeps its bare
                        // name. Example: gxObject "Customer" found as a transaction becomes that
                        // object's Type text, a hyphen and "Customer".
                        if (knowledgeBaseObject != null)
                        {
                            node.Attributes["gxObject"].Value = knowledgeBaseObject.Type.ToString() + "-" + gxObject;
                        }
                        break;
                    // Unlike the other link types, gxObject itself is kept and the reference goes
                    // into a new externalObject attribute. That attribute is typed when the lookup
                    // succeeded and holds the bare name otherwise.
                    case "External Link":
                        XmlAttribute attrExternalObject = node.OwnerDocument.CreateAttribute("externalObject");
                        if (knowledgeBaseObject!=null)
                            attrExternalObject.Value = knowledgeBaseObject.Type.ToString() + "-" + gxObject;
                        else
                            attrExternalObject.Value = gxObject;
                        node.Attributes.Append(attrExternalObject);
                        break;
                    case "Subroutine":
                        XmlAttribute attrSubroutine = node.OwnerDocument.CreateAttribute("subroutine");
                        attrSubroutine.Value = gxObject;
                        node.Attributes.Append(attrSubroutine);
                        break;
                }
            }
        }
    }
}
