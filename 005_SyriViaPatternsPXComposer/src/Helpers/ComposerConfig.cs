using System;
using System.Xml;
using System.Xml.XPath;

namespace SyriVia.Patterns.PXComposer.Helpers
{
    /// <summary>
    /// Reads values from a settings XML whose root element is config; every lookup is an XPath
    /// under /config/.
    /// </summary>
    public class ComposerConfig
    {
        private const string k_ConfigStart = "/config/";
        private XmlDocument m_ConfigFile;

        public ComposerConfig(XmlDocument document)
        {
            m_ConfigFile = document;
        }
  
        //Images
        public string Images(string key)
        {
            return Image(key);
        }
        public string Image(string name)
        {
            return GetProperty("Images/" + name);
        }

        //Template
        public string Template(string key)
        {
            return GetProperty("Template/" + key);
        }

        //Theme classes
        public string Theme(string key)
        {
            return GetProperty("ThemeClasses/" + key);
        }

        //Standard action
        public string StandardAction(string action, string name)
        {
            return GetProperty("StandardActions/" + action + "/" + name);
        }
        
        //Form
        public string Form(string key)
        {
            return GetProperty("Form/" + key);
        }

        //Labels
        public string Label(string name)
        {
            return GetProperty("Labels/" + name);
        }

        //Standard actions
        public bool IsStandardAction(string name)
        {
            // A name that is not a valid XPath step makes selection throw; the exception is
            // swallowed so the fallback loop below still runs.
            try
            {
                XmlNode node = GetNode(k_ConfigStart + "StandardActions/" + name);
                if (node != null)
                {
                    return true;
                }
            }
            catch { }

            // Fallback compares the name case-insensitively against each child element of
            // StandardActions.
            foreach (XmlNode node in m_ConfigFile.SelectNodes(k_ConfigStart + "StandardActions/*"))
            {
                if (name.ToLower() == node.Name.ToLower())
                {
                    return true;
                }
            }

            return false;
        }

        public bool IsInternalAction(string name)
        {
            try
            {
                // Only the exact text "true" counts here; "True" or "1" do not.
                XmlNode node = GetNode(k_ConfigStart + "StandardActions/" + name + "/Internal");
                if ((node != null) && (node.InnerText == "true"))
                {
                    return true;
                }
            }
            catch { }

            foreach (XmlNode node in m_ConfigFile.SelectNodes(k_ConfigStart + "StandardActions/*"))
            {
                // SelectSingleNode returns null when Internal is absent, so that is tested before
                // InnerText is read; this loop has no catch around it.
                if (name.ToLower() == node.Name.ToLower() && (node.SelectSingleNode("Internal") != null) && (node.SelectSingleNode("Internal").InnerText == "true"))
                {
                    return true;
                }
            }

            return false;
        }

        // Grid Configuration
        public string Grid(string name)
        {
            return GetProperty("Grid/" + name);
        }

        //Security
        public string Security(string name)
        {
            return GetProperty("Security/" + name);
        }

        public XmlNodeList SecurityParameters()
        {
            // Absolute path, unlike the relative keys passed to GetProperty.
            return GetNodes("/config/Security/Parameters/Parameter/Name");
        }

        //MasterPages
        public string MasterPage(string name)
        {
            return GetProperty("MasterPages/" + name);
        }

        // Context
        public XmlNodeList ContextVariables()
        {
            return GetNodes("/config/Context/ContextVariable");
        }

        // Prefixs
        public string Prefix(string name)
        {
            return GetProperty("Prefixs/" + name);
        }


        protected XmlNodeList GetNodes(string path)
        {
            return m_ConfigFile.SelectNodes(path);
        }

        protected XmlNode GetNode(string path)
        {
            return m_ConfigFile.SelectSingleNode(path);
        }

        /// <summary>
        /// Missing nodes yield an empty string, never null, so callers can test for "" without a
        /// null check.
        /// </summary>
        public string GetProperty(string path)
        {
            XmlNode node = GetNode(k_ConfigStart + path);
            if (node != null)
            {
                return node.InnerText;
            }

            return "";
        }

        /// <summary>
        /// Missing or non-numeric values give 0 because "" fails int.Parse; values beyond int range
        /// throw OverflowException, which is not caught.
        /// </summary>
        public int GetIntProperty(string path)
        {
            try
            {
                string val = GetProperty(path);

                return int.Parse(val);
            }
            catch (FormatException)
            {
                return 0;
            }
        }

        public bool GetBoolProperty(string path)
        {
            string val = GetProperty(path);

            // Case-insensitive, so "True" and "TRUE" both count; a missing value reads as false.
            return (val.ToLower() == "true");
        }
    }
}
