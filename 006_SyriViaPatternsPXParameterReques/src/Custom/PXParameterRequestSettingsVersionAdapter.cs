using System;
using System.Xml;
using Artech.Architecture.Common.Objects;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns.Custom;

namespace SyriVia.Patterns.PXParameterRequest.Custom
{
    class PXParameterRequestSettingsVersionAdapter : PatternSettingsVersionAdapter
    {
        /// <summary>
        /// Returns true only when this conversion changed the XML, so the caller can tell whether
        /// the structure moved.
        /// </summary>
        protected override bool ConvertBeforeRead(PatternBaseData settings, XmlDocument document, Version fromVersion, Version toVersion)
        {
            bool structureChanged = false;

            //// 102.2 - Platforms
            if (fromVersion < new Version(102, 2, 0) && toVersion >= new Version(102, 2, 0))
            {
                CreatePlatforms(document);
                structureChanged = true;
            }
            return structureChanged;
        }

        /// <summary>
        /// Adds the Platforms list under config; a platform whose name already exists is kept as it
        /// is.
        /// </summary>
        private void CreatePlatforms(XmlDocument document)
        {
            // Assumes a config element exists; with none found, the next line fails on null.
            XmlNode config = document.SelectSingleNode("//config");

            XmlNode platformsNode = config.SelectSingleNode("Platforms");
            if (platformsNode == null)
            {
                // The new node copies the node type and namespace of config so it matches the
                // surrounding document.
                platformsNode = document.CreateNode(config.NodeType, "Platforms", config.NamespaceURI);
                config.AppendChild(platformsNode);
            }
            // Names are the duplicate key. "All" means no OS or Size child, so "Smart Device" ends
            // up with only a Name.
            CreatePlatform(platformsNode, "Smart Device", "All", "All");
            CreatePlatform(platformsNode, "Any Phone", "All", "Small");
            CreatePlatform(platformsNode, "Any Tablet 7\"", "All", "Medium");
            CreatePlatform(platformsNode, "Any Tablet 10\"", "All", "Large");
            CreatePlatform(platformsNode, "Any Android", "Android", "All");
            CreatePlatform(platformsNode, "Android Phone", "Android", "Small");
            CreatePlatform(platformsNode, "Android Tablet 7\"", "Android", "Medium");
            CreatePlatform(platformsNode, "Android Tablet 10\"", "Android", "Large");
            CreatePlatform(platformsNode, "Blackberry Phone", "Blackberry", "All");
            CreatePlatform(platformsNode, "Any iOS", "iOS", "All");
            CreatePlatform(platformsNode, "iPad", "iOS", "Large");
            CreatePlatform(platformsNode, "iPhone", "iOS", "Small");
        }

        /// <summary>
        /// Only the name is checked against existing entries; an existing platform with the same
        /// name but another OS or size is left untouched.
        /// </summary>
        private void CreatePlatform(XmlNode platformsNode, string name, string os, string size)
        {
            if (!FindPlatform(platformsNode, name)) // Si no existe, lo agrego
            {
                XmlNode platformNode = platformsNode.OwnerDocument.CreateNode(platformsNode.NodeType, "Platform", platformsNode.NamespaceURI);

                XmlNode nameNode = platformsNode.OwnerDocument.CreateNode(platformsNode.NodeType, "Name", platformsNode.NamespaceURI);
                nameNode.InnerText = name;
                platformNode.AppendChild(nameNode);
                
                if (os != "All")
                {
                    XmlNode osNode = platformsNode.OwnerDocument.CreateNode(platformsNode.NodeType, "OS", platformsNode.NamespaceURI);
                    osNode.InnerText = os;
                    platformNode.AppendChild(osNode);
                }
                if (size != "All")
                {
                    XmlNode sizeNode = platformsNode.OwnerDocument.CreateNode(platformsNode.NodeType, "Size", platformsNode.NamespaceURI);
                    sizeNode.InnerText = size;
                    platformNode.AppendChild(sizeNode);
                }
                platformsNode.AppendChild(platformNode);
            }
        }

        /// <summary>
        /// Exact, case-sensitive match on the text of each Platform's Name child.
        /// </summary>
        private bool FindPlatform(XmlNode platformsNode, string name)
        {
            foreach (XmlNode platform in platformsNode.SelectNodes("Platform/Name"))
            {
                if (platform.InnerText == name)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
