/*
 * Finds the character variables and attributes of a pattern instance node that carry a picture
 * other than "@!", and emits script lines that format their input as the user types. The
 * constructor gathers candidate nodes, classifies each by its ancestors, and stores the ones that
 * qualify. Scripts turns each stored node into an &Scripts.Add line that hooks PictureFormat to
 * the input's keyup event. The output can optionally be wrapped in the PLoadScripts and
 * PSetScripts calls.
 */
using System;
using System.Xml;
using System.Collections;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common;

namespace SyriVia.Patterns.PXTools.Helper
{
    public class Picture
    {
        private XmlNode m_Node;
        /// <summary>
        /// Holds the nodes the constructor kept, in gathering order; both HasPictureVariables and
        /// Scripts read this list.
        /// </summary>
        private ArrayList a_PictureVariables = new ArrayList();

        public Picture(XmlNode node, KBModel kbModel)
        {
            // With a null node the list stays empty, so Scripts returns "".
            if (node != null)
            {
                // The node is the pattern instance node
                m_Node = node;

                // Add all the variables and attributes (Work attributes and variables)
                ArrayList pictures = new ArrayList();
                foreach (XmlNode var in node.SelectNodes("*//variable"))
                {
                    // For a view node, nodes inside a section are skipped; for any other node
                    // name, every descendant is kept.
                    if (!Global.HasParentNode(var, "section") || (node.Name != "view"))
                    {
                        pictures.Add(var);
                    }
                }
                foreach (XmlNode var in node.SelectNodes("variable"))    // Also processing the selection variables
                {
                    pictures.Add(var);
                }
                foreach (XmlNode attr in node.SelectNodes("*//attribute"))
                {
                    if (!Global.HasParentNode(attr, "section") || (node.Name != "view"))
                    {
                        pictures.Add(attr);
                    }
                }
                foreach (XmlNode attr in node.SelectNodes("attribute"))
                {
                    pictures.Add(attr);
                }

                foreach (XmlNode currentNode in pictures)
                {
                    bool isParmNode = false;
                    bool isFilterNode = false;
                    bool isVariablesNode = false;
                    bool isSelectionNode = false;

                    // The checks run in order and the first matching ancestor wins; for example, a
                    // variable under both filter and variables counts only as a filter node and is
                    // kept.
                    if (Global.HasParentNode(currentNode, "filter"))
                    {
                        isFilterNode = true;
                    }
                    // Check if it is a Transaction Node
                    else if (Global.HasParentNode(currentNode, "transaction"))
                    {
                        isParmNode = true;
                    }
                    else if (Global.HasParentNode(currentNode, "variables"))
                    {
                        isVariablesNode = true;
                    }
                    else if (Global.HasParentNode(currentNode, "attributes") && Global.HasParentNode(currentNode, "selection"))
                    {
                        isSelectionNode = true;
                    }
                    else if (Global.HasParentNode(currentNode, "attributes") && Global.HasParentNode(currentNode, "section"))
                    {
                        // An attribute in a Grid section is treated like a selection node; other
                        // section types leave every flag false.
                        XmlNode section = Global.ParentNode(currentNode, "section");
                        if (Global.AttributeValue(section, "type") == "Grid")
                        {
                            isSelectionNode = true;
                        }
                    }

                    // Variables are kept unless they sit under variables, a selection or a Grid
                    // section; attributes are kept only under a filter or a transaction.
                    if (
                            ((currentNode.Name == "variable") && ((!isVariablesNode)) && ((!isSelectionNode))) ||
                            ((currentNode.Name == "attribute") && (isFilterNode || isParmNode))
                       )
                    {
                        if (Global.AttributeValue(currentNode, "picture") != string.Empty)
                        {
                            if (Global.NodeDataType(currentNode, kbModel) == eDBType.CHARACTER)
                            {
                                // Trim makes " @! " count as "@!", which is excluded along with
                                // any empty picture and any non-character type.
                                if (Global.AttributeValue(currentNode, "picture").Trim() != "@!")
                                {
                                    a_PictureVariables.Add(currentNode);
                                }
                            }
                        }
                    }

                }

            }
        }

        public bool HasPictureVariables()
        {
            return a_PictureVariables.Count > 0;
        }

        // Return the script to format the transaction input
        // to generate the call PLoadScripts.call(&Scripts ) and PSetScripts.call(&Scripts )
        // before and after the &Scripts has properties added
        public string Scripts(bool includeLoadAndSet)
        {
            String Scripts = "";
            if (a_PictureVariables.Count > 0)
            {
                // When this is false, only the Add lines are returned.
                if (includeLoadAndSet)
                {
                    Scripts += "PLoadScripts.call(&Scripts )\r\n";
                }
                foreach (XmlNode @var in a_PictureVariables)
                {
                    // The generated JavaScript finds the input through the control's InternalName
                    // and calls PictureFormat with this node's picture on every keyup.
                    Scripts += "&Scripts.Add('document.getElementById(\"' + " + InputName(@var) + ".InternalName + '\").onkeyup = function (event) {PictureFormat(this ,\"" + Global.AttributeValue(@var, "picture") + "\",event);};')\r\n";
                }
                if (includeLoadAndSet)
                {
                    Scripts += "PSetScripts.call(&Scripts )\r\n";
                }
            }

            return Scripts;
        }

        /// <summary>
        /// A node counts as a variable by its own name or, for an attribute, by sitting under a
        /// filter; InputName uses this to decide on the &amp; prefix.
        /// </summary>
        public static bool IsVariable(System.Xml.XmlNode var)
        {
            if (var.Name == "variable")
            {
                return true;
            }
            else if (Global.HasParentNode(var, "filter"))
            {
                return true;
            }
            return false;
        }

        private string ControlName(System.Xml.XmlNode var)
        {
            return ControlInfo.ControlName(var);
        }

        private String InputName(System.Xml.XmlNode var)
        {
            String attrName = ControlInfo.ControlName(var);
            // For example, a filter attribute whose control name is CustomerName becomes
            // "&CustomerName", while a name that already starts with & or belongs to an array
            // control is left unchanged.
            String prefix = (IsVariable(var) && !attrName.StartsWith("&") && !ControlInfo.IsArrayControl(var)) ? "&" : "";
            return prefix + attrName;
        }
    }
}
