/*
 * Upgrades a pattern instance's stored XML before it is read, when the saved version is older than
 * a version boundary that the target version reaches. ConvertBeforeRead tests each boundary on its
 * own, so an upgrade that spans both runs both conversions in order. First, each code node's
 * "code" attribute is copied into a CDATA child. Then "Subrutine" type values are renamed to
 * "Subroutine".
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Artech.Packages.Patterns.Custom;
using Artech.Packages.Patterns.Objects;
using SyriVia.Patterns.PXTools.Helper;


namespace SyriVia.Patterns.PXSynchronization.Adapter
{
    class InstanceVersionAdapter : PatternInstanceVersionAdapter
    {
        protected override bool ConvertBeforeRead(PatternBaseData settings, XmlDocument document, Version fromVersion, Version toVersion)
        {
            bool result = false;

            // Example: going from 10.3.0 to 10.4.1 runs the CDATA step, while a document already
            // at 10.4.1 skips it. The result is true if at least one step ran.
            if ((fromVersion < new Version(10,4,1)) && (toVersion >= new Version(10,4,1)))
            {
                CodeAttributeToCData(document);
                result = true;
            }
            
            if ((fromVersion < new Version(102,20,0)) && (toVersion >= new Version(102,20,0)))
            {
                CodeSubrutinesToSubroutine(document);
                result = true;
            }

           return result;
        }

        private void CodeSubrutinesToSubroutine(XmlDocument document)
        {
            foreach (XmlNode node in document.SelectNodes("//code"))
            {
                CodeTypeSubrutineToSubroutine(node);
            }
        }

        private void CodeTypeSubrutineToSubroutine(XmlNode node)
        {
            if (Global.AttributeValue(node, "type")=="Subrutine")
                node.Attributes["type"].Value="Subroutine";
        }

        private void CodeAttributeToCData(XmlDocument document)
        {
            string sValue;
            XmlCDataSection CD;

            foreach (XmlNode node in document.SelectNodes("//code"))
            {
                sValue="";
                // A code node with no "code" attribute, or an empty one, gets no CDATA child. The
                // attribute itself is left in place either way.
                if (node.Attributes["code"]!=null)
                {
                    sValue=node.Attributes["code"].Value;
                }
                if (sValue!=string.Empty)
                {
                    CD=node.OwnerDocument.CreateCDataSection(sValue);
                    node.AppendChild(CD);
                }
            }
        }
    }
}
