/*
 * Reads settings from a configuration XML document rooted at a config element. Most getters build
 * a path under "/config/" and return the node's text, or an empty string when the node is absent.
 * Other methods look through repeated elements such as platforms, template groups and help
 * content, matching on a Name or Language child. The document is held in a static field, so
 * constructing any instance replaces the document that every instance reads.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common;




namespace SyriVia.Patterns.PXTools.Helper
{
    public class ConfigurationGeneral
    {
        const string k_ConfigStart = "/config/";
        /// <summary>
        /// Static, so it is shared by all instances; it is null until the first constructor call.
        /// </summary>
        static XmlDocument m_Config;

        public ConfigurationGeneral(XmlDocument document)
        {
            m_Config = document;
        }

        public string DocumentType()
        {
            return Template("Folder");
        }

        public string ThemeClass(string key)
        {
            return GetProperty("ThemeClasses/" + key);
        }
        public string Image(string name)
        {
            return GetProperty("Images/" + name);
        }
        public string Template(string key)
        {
            return GetProperty("Template/" + key);
        }
        /// <summary>
        /// Collects the Name text of each TemplatesGroup in document order. A group without a Name
        /// child throws.
        /// </summary>
        public List<string> TemplatesNames()
        {
            List<string> retorno = new List<string>();
            XmlNodeList nodos = GetNodes("/config/Templates/TemplatesGroup");

            foreach (XmlNode nodo in nodos)
            {
                retorno.Add(nodo.SelectSingleNode("Name").InnerText);
            }
            return retorno;
        }
        public string Theme(string key)
        {
            return Theme(key, Global.Platform.Web);
        }
        /// <summary>
        /// Web themes are read from ThemeClasses; every other platform reads from SDThemeClasses
        /// under the same key.
        /// </summary>
        public string Theme(string key, Global.Platform platform)
        {
            string name;
            if (platform == Global.Platform.Web)
            {
                name = "ThemeClasses";
            }
            else
            {
                name = "SDThemeClasses";
            }

            return GetProperty(name + "/" + key);
        }
        public string StandardAction(string action, string name)
        {
            return GetProperty("StandardActions/" + action + "/" + name);
        }
        /// <summary>
        /// Keeps only the StandardActions children whose Image element has non-empty text, using
        /// each child's element name as the action name.
        /// </summary>
        public List<string> StandardActionsNames()
        {
            List<string> retorno = new List<string>();
            XmlNode nodo = GetNode("/config/StandardActions");

            foreach (XmlNode child in nodo.ChildNodes)
            {
                if (GetNode("/config/StandardActions/" + child.Name + "/Image").InnerText != string.Empty)
                {
                    retorno.Add(child.Name);
                }
            }

            return retorno;
        }
        public string Help(string key)
        {
            return GetProperty("Help/" + key);
        }
        public string Audit(string key)
        {
            return GetProperty("Audit/" + key);
        }
        public string Form(string key)
        {
            return GetProperty("Form/" + key);
        }
        public XmlNodeList PagingButtons()
        {
            return GetChildNodes("PagingButtons");
        }
        /// <summary>
        /// Lazy iterator: the platform list is queried only when enumeration starts.
        /// </summary>
        public IEnumerable<string> Platforms()
        {
            XmlNodeList NodePlatforms = GetNodes("/config/Platforms/Platform");
            foreach (XmlNode nodo in NodePlatforms)
            {
                yield return nodo.SelectSingleNode("Name").InnerText;
            }
        }
        /// <summary>
        /// Walks the precedence order from GetPlatformPrecedences and returns the first non-empty
        /// Theme, with its GUID part removed. It returns null when no candidate has a theme.
        /// </summary>
        public string GetPlatformTheme(string platform)
        {
            IEnumerable<XmlNode> preferencias = GetPlatformPrecedences(platform);
            foreach (XmlNode item in preferencias)
            {
                if (item.SelectSingleNode("Theme").InnerText != string.Empty)
                {
                    return XmlFix.RemoveStringGuid(item.SelectSingleNode("Theme").InnerText);
                }
            }
            return null;
        }
        public string GetPlatformOS(string platform)
        {
            XmlNodeList nodosPlatform = GetNodes("/config/Platforms/Platform");
            foreach (XmlNode nodo in nodosPlatform)
            {
                if (nodo.SelectSingleNode("Name").InnerText == platform)
                {
                    return nodo.SelectSingleNode("OS").InnerText;
                }
            }
            return "";
        }
        public string GetPlatformSize(string platform)
        {
            XmlNodeList nodosPlatform = GetNodes("/config/Platforms/Platform");
            foreach (XmlNode nodo in nodosPlatform)
            {
                if (nodo.SelectSingleNode("Name").InnerText == platform)
                {
                    return nodo.SelectSingleNode("Size").InnerText;
                }
            }
            return "";
        }
        /// <summary>
        /// Finds the named platform and then yields, in reverse document order, every platform
        /// whose OS and Size match it or are "All". For example, with platforms P1 (All, All), P2
        /// (Android, All) and P3 (Android, Small), asking for P3 yields P3, P2, P1. The requested
        /// platform always qualifies, since it matches itself. An unknown name yields nothing.
        /// </summary>
        public IEnumerable<XmlNode> GetPlatformPrecedences(string platform)
        {
            XmlNodeList nodosPlatform = GetNodes("/config/Platforms/Platform");
            XmlNode nodo = null;
            foreach (XmlNode item in nodosPlatform)
            {
                if (item.SelectSingleNode("Name").InnerText == platform)
                {
                    nodo = item;
                    break;
                }
            }
            if (nodo == null)
            {
                yield break;
            }
            string os = nodo.SelectSingleNode("OS").InnerText;
            string size = nodo.SelectSingleNode("Size").InnerText;
            for (int i = nodosPlatform.Count - 1; i >= 0; i--)
            {
                XmlNode platformItem = nodosPlatform.Item(i);
                string os_i = platformItem.SelectSingleNode("OS").InnerText;
                string size_i = platformItem.SelectSingleNode("Size").InnerText;
                if ((os_i == os || os_i == "All") && (size_i == size || size_i == "All"))
                {
                    yield return platformItem;
                }
            }
        }
        public string HelpTopicContent(Help.TopicName topic, string language)
        {
            return HelpContent("Topics/" + topic.ToString(), language);
        }
        public string HelpSectionContent(string section, string language)
        {
            return HelpContent("Sections/" + section, language);
        }
        public string HelpContent(string key, string language)
        {
            return HelpContent(key, language, true);
        }
        /// <summary>
        /// Returns the Value of the first Content whose Language matches exactly, or an empty
        /// string. Only CRLF pairs become "&lt;br&gt;"; a lone LF is left as it is.
        /// </summary>
        public string HelpContent(string key, string language, bool convertNewLines)
        {
            XmlNodeList NodeContent = GetNodes("/config/Help/" + key + "/Content");
            foreach (XmlNode nodeContent in NodeContent)
            {
                if (nodeContent.SelectSingleNode("Language").InnerText == language)
                {
                    string content = nodeContent.SelectSingleNode("Value").InnerText;
                    if (convertNewLines)
                    {
                        content = content.Replace("\r\n", "<br>");
                    }
                    return content;
                }
            }
            return "";
        }
        /// <summary>
        /// The matching Value is cleaned of its GUID part and qualified as a knowledge base name
        /// before the web panel is looked up. It returns null when no language matches.
        /// </summary>
        public Artech.Genexus.Common.Objects.WebPanel HelpTemplateContent(string language, Artech.Architecture.Common.Objects.KBModel model)
        {
            XmlNodeList NodeContent = GetNodes("/config/Help/Template/Content");
            foreach (XmlNode nodeContent in NodeContent)
            {
                if (nodeContent.SelectSingleNode("Language").InnerText == language)
                {
                    string content = XmlFix.RemoveStringGuid(nodeContent.SelectSingleNode("Value").InnerText);
                    return WebPanel.Get(model, Global.KBQualifiedName(content));
                }
            }
            return null;
        }
        /// <summary>
        /// The exact path lookup is case-sensitive, and a name that is not a valid XPath step
        /// throws an exception that is swallowed. In either case the loop then compares element
        /// names ignoring case, so "update" matches an "Update" element.
        /// </summary>
        public bool IsStandardAction(string name)
        {
            try
            {
                if (GetNode("/config/StandardActions/" + name) != null)
                {
                    return true;
                }
            }
            catch
            {
            }
            //busco manualmente el nodo, caso especial para grids
            XmlNodeList standardActions = m_Config.SelectNodes("/config/StandardActions/*");
            foreach (XmlNode node in standardActions)
            {
                if (name.ToLower() == node.Name.ToLower())
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Same two-step lookup as IsStandardAction, but the action also needs an Internal child
        /// whose text is "true" in any casing.
        /// </summary>
        public bool IsInternalAction(string name)
        {
            try
            {
                XmlNode internalNode = GetNode("/config/StandardActions/" + name + "/Internal");
                if (internalNode != null
                    && internalNode.InnerText.ToLower() == "true")
                {
                    return true;
                }
            }
            catch
            {
            }
            //busco manualmente el nodo, caso especial para grids
            XmlNodeList standardActions = m_Config.SelectNodes("/config/StandardActions/*");
            foreach (XmlNode node in standardActions)
            {
                if (name.ToLower() == node.Name.ToLower()
                    && node.SelectSingleNode("Internal") != null
                    && node.SelectSingleNode("Internal").InnerText.ToLower() == "true")
                {
                    return true;
                }
            }
            return false;
        }
        protected XmlNode GetNode(string path)
        {
            return m_Config.SelectSingleNode(path);
        }
        protected XmlNodeList GetNodes(string path)
        {
            return m_Config.SelectNodes(path);
        }
        /// <summary>
        /// Unlike GetProperty, this returns null rather than an empty value when the node is
        /// missing.
        /// </summary>
        protected XmlNodeList GetChildNodes(string path)
        {
            XmlNode node = m_Config.SelectSingleNode(k_ConfigStart + path);
            if (node != null)
            {
                return node.ChildNodes;
            }
            return null;
        }

        public string Grid(string name)
        {
            return GetProperty("Grid/" + name);
        }
        public string Security(string name)
        {
            return GetProperty("Security/" + name);
        }
        public XmlNodeList SecurityParameters()
        {
            return GetNodes("/config/Security/Parameters/Parameter/Name");
        }
        public string MasterPage(string name)
        {
            return GetProperty("MasterPages/" + name);
        }
        /// <summary>
        /// Every path is relative to "/config/". A missing node gives an empty string, so callers
        /// can't tell an absent setting from an empty one.
        /// </summary>
        public string GetProperty(string path)
        {
            XmlNode node = GetNode(k_ConfigStart + path);
            if (node != null)
            {
                return node.InnerText;
            }
            else
            {
                return "";
            }
        }
        public XmlNodeList ContextVariables()
        {
            return ContextVariables(Global.Platform.Web);
        }
        /// <summary>
        /// Returns the variables that have no Platform child, or whose Platform equals this
        /// platform's string or "All". The string is placed inside the XPath literal unescaped.
        /// </summary>
        public XmlNodeList ContextVariables(Global.Platform platform)
        {
            string pla = Global.PlatformToString(platform);
            return GetNodes("/config/Context/ContextVariable[count(Platform) = 0 or Platform = '" + pla + "' or Platform = 'All']");
        }
        public XmlNodeList CodeDelimiters()
        {
            return GetNodes("/config/OldCodeDelimiters/CodeDelimiter");
        }
        public string Prefix(string name)
        {
            return GetProperty("Prefixs/" + name);
        }
        /// <summary>
        /// Reads from the DefaultGroup, for example Templates/DefaultGroup/{type}/{attribute}, and
        /// removes the GUID part from the text.
        /// </summary>
        public string TemplateDefaultObject(string templateType, string templateAttribute)
        {
            string name = GetProperty("Templates/DefaultGroup/" + templateType + "/" + templateAttribute);
            return XmlFix.RemoveStringGuid(name);
        }
        /// <summary>
        /// Only the first group with a matching Name is used. If that group lacks the requested
        /// type/attribute node, the result is an empty string, even if a later group with the same
        /// name has it.
        /// </summary>
        public string TemplateObject(string groupName, string templateType, string templateAttribute)
        {
            XmlNodeList NodeTemplates = GetNodes("/config/Templates/TemplatesGroup");
            foreach (XmlNode nodeTemplate in NodeTemplates)
            {
                if (nodeTemplate.SelectSingleNode("Name").InnerText == groupName)
                {
                    if (nodeTemplate.SelectSingleNode(templateType + "/" + templateAttribute) != null)
                    {
                        return XmlFix.RemoveStringGuid(nodeTemplate.SelectSingleNode(templateType + "/" + templateAttribute).InnerText);
                    }
                    else
                    {
                        return "";
                    }
                }
            }
            return "";
        }
    }
}
