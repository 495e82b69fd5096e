/*
 * Static routines that rewrite pattern instance XML in place when importing content from an older
 * pattern version. Most of them take a root element and an XPath, select the matching nodes, and
 * then rename, copy, fill or rewrite attributes on each node. UpdateXmlNodeAttributeValue and
 * ConvertXmlNodeAttribute work on a single node, and RemoveNode detaches one node. HasGuid and
 * ReplaceGuidToSDTName read values that begin with a GUID, using the GuidString helper.
 */
using System;
using System.Xml;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Objects;

namespace SyriVia.Patterns.PXTools.Helper
{
    public static class ImportHelper
    {
        /// <summary>
        /// Converts image references old version pattern to new version pattern(2.5.) 
        /// </summary>
        public static void ConvertImageReferences(XmlElement rootElement, string xmlPath, string xmlAttribute, string imagePrefix)
        {
            string result;
            int pos;
            XmlAttribute attr;

            foreach (XmlNode node in rootElement.SelectNodes(xmlPath))
            {
                // Nodes whose attribute value is empty are left unchanged.
                if (Global.AttributeValue(node, xmlAttribute) != string.Empty)
                {
                    result = Global.AttributeValue(node, xmlAttribute);

                    // When HasGuid accepts a value, break ends the whole foreach, so no node after
                    // it is converted either.
                    if (HasGuid(result))
                    {
                        break;
                    }

                    //capitalizing the first letter, removing slashes and capitalizing the letter after each slash
                    result = result.Substring(0, 1).ToUpper() + result.Substring(1);
                    // Example: "images/buttons/save.gif" first becomes "Images/buttons/save.gif".
                    // The loop then drops each slash and uppercases the letter after it, giving
                    // "ImagesButtonsSave.gif".
                    pos = result.IndexOf("/");

                    while (pos != -1)
                    {
                        result = result.Substring(0, pos) + result.Substring(pos + 1, 1).ToUpper() + result.Substring(pos + 2);
                        pos = result.IndexOf("/");
                    }

                    //removing the extension
                    pos = result.IndexOf(".");
                    // Everything from the first dot onward is cut, so "ImagesButtonsSave.gif"
                    // becomes "ImagesButtonsSave" and "a.b.c" becomes "a".
                    if (pos != -1)
                    {
                        result = result.Substring(0, pos);
                    }

                    // With imagePrefix "Img", the stored value is "ImgImagesButtonsSave".
                    result = imagePrefix + result;

                    if (node[xmlAttribute] != null)
                    {
                        node[xmlAttribute].Value = result;
                    }
                    else
                    {
                        // XmlAttributeCollection.Append removes any existing attribute with the
                        // same name before it adds this one, so this branch overwrites the value
                        // that was read.
                        attr = node.OwnerDocument.CreateAttribute(xmlAttribute);
                        attr.Value = result;
                        node.Attributes.Append(attr);
                    }
                }
            }
        }

        /// <summary>
        /// Converts attribute names for esecified nodes
        /// </summary>
        public static void ConvertXmlAttribute(XmlElement rootElement, string nodesPath, string oldAttributeName, string newAttributeName)
        {
            foreach (XmlNode node in rootElement.SelectNodes(nodesPath))
            {
                ConvertXmlNodeAttribute(node, oldAttributeName, newAttributeName);
            }
        }

        /// <summary>
        /// Converts attribute names for esecified node
        /// </summary>
        public static void ConvertXmlNodeAttribute(XmlNode node, string oldAttributeName, string newAttributeName)
        {
            XmlAttribute newAttribute;

            // Only the first attribute named oldAttributeName is copied. The old attribute is
            // kept, so the node ends up holding the same value under both names. Nothing changes
            // when the old name is absent.
            foreach (XmlAttribute oldAttribute in node.Attributes)
            {
                if (oldAttribute.Name == oldAttributeName)
                {
                    newAttribute = node.OwnerDocument.CreateAttribute(newAttributeName);
                    // The collection changes while it is being enumerated, and the break right
                    // after this ends the enumeration. If newAttributeName already exists, Append
                    // replaces it.
                    node.Attributes.Append(newAttribute);
                    newAttribute.Value = oldAttribute.Value;
                    break;
                }
            }
        }        

        /// <summary>
        /// Converts attribute values for esecified nodes and attribute
        /// </summary>
        public static void ConvertXmlAttributeValue(XmlElement rootElement, string xmlPath, string attributeName, string oldValue, string newValue)
        {
            foreach (XmlNode node in rootElement.SelectNodes(xmlPath))
            {
                foreach (XmlAttribute attribute in node.Attributes)
                {
                    // Both the name and the value must match exactly and case-sensitively. For
                    // example, type="Grid" with oldValue "Grid" becomes newValue, and any other
                    // value of type is left as it is.
                    if (attribute.Name == attributeName && attribute.Value == oldValue)
                    {
                        attribute.Value = newValue;
                    }
                }
            }
        }

        /// <summary>
        /// Updates attribute value for esecified node and specified
        /// </summary>
        public static void UpdateXmlNodeAttributeValue(XmlNode node, string attribute, string value)
        {
            bool isNewAttribute = false;
            XmlAttribute newAttribute;

            foreach (XmlAttribute existingAttribute in node.Attributes)
            {
                if (existingAttribute.Name == attribute)
                {
                    // The flag is set when an attribute with that name already exists and has just
                    // been updated. When it stays false, a new attribute is appended, so
                    // afterwards the node holds exactly one attribute of that name, equal to
                    // value.
                    isNewAttribute = true;
                    existingAttribute.Value = value;
                    break;
                }
            }

            if (!isNewAttribute)
            {
                newAttribute = node.OwnerDocument.CreateAttribute(attribute);
                node.Attributes.Append(newAttribute);
                newAttribute.Value = value;
            }
        }

        /// <summary>
        /// Fills defuilt values for the specified attribute
        /// </summary>
        public static void ConvertXmlDefaultAttribute(XmlElement rootElement, string nodesPath, string targetAttributeName, string sourceAttributeName)
        {
            bool isNew;
            XmlAttribute newAttribute;

            foreach (XmlNode node in rootElement.SelectNodes(nodesPath))
            {
                isNew = false;

                // If the target attribute exists but is empty, it takes the source attribute's
                // value. A non-empty target is kept as it is. A missing target is created from the
                // source, so name="Customer" with no caption gives caption="Customer".
                foreach (XmlAttribute oldAttribute in node.Attributes)
                {
                    if (oldAttribute.Name == targetAttributeName)
                    {
                        isNew = true;
                        
                        if (oldAttribute.Value == string.Empty)
                        {
                            oldAttribute.Value = Global.AttributeValue(node, sourceAttributeName);
                        }
                        break;
                    }
                }
                

                if (!isNew)
                {
                    newAttribute = node.OwnerDocument.CreateAttribute(targetAttributeName);
                    node.Attributes.Append(newAttribute);
                    newAttribute.Value = Global.AttributeValue(node, sourceAttributeName);
                }
            }
        }

        public static void RemoveNode(XmlNode node)
        {
            // Null input is ignored. Otherwise the node is detached from its parent.
            if (node != null)
            {
                XmlNode parentNode = node.ParentNode;
                parentNode.RemoveChild(node);
                node = null;
            }
        }

        public static bool HasGuid(string value)
        {
            Guid guid;
            string guidSuffix = string.Empty;

            // Returns true only when TryParseGuidPrefix leaves a non-empty suffix. The parsed guid
            // and the call's own return value are not used.
            Artech.Common.Helpers.Strings.GuidString.TryParseGuidPrefix(value, out guid, out guidSuffix);
            if (guidSuffix != "")
            {
                return true;
            }


            return false;
        }

        /// <summary>
        /// Adds prefix "H" for MasterPage attribute values
        /// </summary>
        public static void ConvertMasterPage(XmlElement rootElement, string xmlPath, string xmlAttribute)
        {
            string result;

            foreach (XmlNode node in rootElement.SelectNodes(xmlPath))
            {
                foreach (XmlAttribute attribute in node.Attributes)
                {
                    if (attribute.Name == xmlAttribute)
                    {
                        result = attribute.Value;

                        if (result != "<default>" && result != "<none>")
                        {
                            attribute.Value = "H" + result;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces sdt GUIDs with their names
        /// </summary>
        public static string ReplaceGuidToSDTName(KBModel model, string value)
        {

            Guid sdtGuid;
            string result;
            int sdtId;
            
            // The text after the GUID prefix is read as an SDT id. The method returns "" when
            // there is no suffix, when the suffix does not parse, when the id is zero or negative,
            // or when no SDT has that id.
            Artech.Common.Helpers.Strings.GuidString.TryParseGuidPrefix(value, out sdtGuid, out result);
            if (result != "")
            {
                sdtId = 0;
                
                try
                {
                    // Any parse failure is swallowed and sdtId stays 0, which skips the lookup
                    // below.
                    sdtId = int.Parse(result);
                }
                catch
                {
                }

                if (sdtId > 0)
                {
                    // Example: a suffix of "12" loads SDT 12 from the model and returns its Name.
                    SDT sdt = SDT.Get(model, sdtId);
                    if (sdt != null)
                    {
                        return sdt.Name;
                    }
                }                
            }

            return "";
        }
    }
}
