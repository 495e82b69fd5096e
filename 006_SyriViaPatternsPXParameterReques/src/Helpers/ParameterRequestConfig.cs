using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

using SyriVia.Patterns.PXTools.Helper;


namespace SyriVia.Patterns.PXParameterRequest.Helpers
{
    /// <summary>
    /// Read-only access to the template configuration document. Every property path is resolved
    /// under "/config/".
    /// </summary>
    public class ParameterRequestConfig
    {
        private const string k_ConfigStart = "/config/";

        private XmlDocument m_ConfigFile;

        public ParameterRequestConfig (XmlDocument document)
        {
            this.m_ConfigFile = document;
        }

        /// <summary>
        /// Same lookup as Image.
        /// </summary>
        public string Images (string key)
        {
            return Image (key);
        }

        public string Image (string name)
        {
            return GetProperty ("Images/" + name);
        }

        public string Template (string key)
        {
            return GetProperty ("Template/" + key);
        }

        public string Theme (string name)
        {
            return Theme (name, Global.Platform.Web);
        }

        /// <summary>
        /// Web reads "ThemeClasses". Every other platform reads "SDThemeClasses".
        /// </summary>
        public string Theme (string name, Global.Platform platform)
        {
            string section = "";
            if (platform == Global.Platform.Web)
            {
                section = "ThemeClasses";
            }
            else
            {
                section = "SDThemeClasses";
            }
            return GetProperty (section + "/" + name);
        }

        public string StandardAction (string action, string name)
        {
            return GetProperty ("StandardActions/" + action + "/" + name);
        }

        public string Form(string key)
        {
            return GetProperty("Form/" + key);
        }

        /// <summary>
        /// Evaluated lazily on enumeration. Each Platform node needs a Name child, or its InnerText
        /// access throws.
        /// </summary>
        public IEnumerable<string> Platforms()
        {
            XmlNodeList nodes = this.GetNodes("/config/Platforms/Platform");
            foreach (XmlNode node in nodes)
            {
                yield return node.SelectSingleNode("Name").InnerText;
            }
        }

        public string Label(string name)
        {
            return GetProperty("Labels/" + name);
        }

        public bool IsStandardAction (string name)
        {
            //newer config templates
            try 
            {
                if (GetNode ("/config/StandardActions/" + name) != null)
                {
                    return true;
                }
            }
            catch
            {
            }
            
            //older config templates
            foreach (XmlNode node in m_ConfigFile.SelectNodes("/config/StandardActions/*"))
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
            //newer config templates
            try
            {
                XmlNode node = GetNode("/config/StandardActions/" + name + "/Internal");
                
                // Only the exact text "true" counts. "True" or "1" do not.
                if (node != null && node.InnerText == "true" )
                {
                    return true;
                }
            }
            catch
            {
            }

            //older config templates
            foreach (XmlNode node in m_ConfigFile.SelectNodes("/config/StandardActions/*"))
            {
                if (name.ToLower() == node.Name.ToLower() && node.SelectSingleNode("Internal") != null && node.SelectSingleNode("Internal").InnerText == "true")
                {
                    return true;
                }
            }
            
            return false;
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

        public XmlNodeList ContextVariables()
        {
            return GetNodes("/config/Context/ContextVariable");
        }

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
        /// A missing node gives "" rather than null, so callers cannot tell a missing setting from
        /// an empty one. When several nodes match, the first in document order wins.
        /// </summary>
        public string GetProperty(string path)
        {
            XmlNode node = GetNode(ParameterRequestConfig.k_ConfigStart + path);
            if (node != null)
            {
                return node.InnerText;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// "12" gives 12. Missing or non-numeric text gives 0, because "" fails int.Parse with
        /// FormatException. Values beyond the int range throw OverflowException, which is not
        /// caught here.
        /// </summary>
        public int GetIntProperty(string path)
        {
            try
            {
                String sValor = GetProperty(path);
                return int.Parse(sValor);
            }
            catch (FormatException)
            {
                return 0;
            }
        }

        /// <summary>
        /// Compared without case, so "TRUE" gives true. Missing, "yes" or "1" give false.
        /// </summary>
        public Boolean GetBoolProperty(string path)
        {
            String sValor = GetProperty(path);
            return (sValor.ToLower() == "true");
        }
    }
}
