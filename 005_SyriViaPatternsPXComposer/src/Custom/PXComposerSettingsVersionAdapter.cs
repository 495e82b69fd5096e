/*
 * Upgrades a pattern settings XML document as it is read. When the read goes from a version below
 * 10.30.0 to 10.30.0 or later, each Button child under config/PagingButtons is copied into a child
 * element named after its Name text. Rows and Page elements are then given default Caption and
 * Image values if they are absent. ConvertBeforeRead returns true only when this upgrade ran.
 * SetNodeValue is the shared create-or-update helper.
 */
using System;
using Artech.Packages.Patterns.Custom;
using Artech.Packages.Patterns.Objects;
using System.Xml;
using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Patterns.PXComposer.Custom
{
    internal class PXComposerSettingsVersionAdapter : PatternSettingsVersionAdapter
    {
		protected override bool ConvertBeforeRead(PatternBaseData settings, XmlDocument document, Version fromVersion, Version toVersion)
		{
			bool convertAfter = false;

            // Both bounds must hold, so a read from 10.20 to 10.30 upgrades, while a read from
            // 10.30 to 10.40 does not.
            if ((fromVersion < new Version(10, 30, 0)) && (toVersion >= new Version(10, 30, 0)))
            {
                PagingButtonsAdapter(document);
                convertAfter = true;
            }


			return convertAfter ;
		}

		/// <summary>
		/// Uses the first child matching name, creating it when absent, and always overwrites its
		/// text.
		/// </summary>
		private void SetNodeValue(XmlNode node, string name, string value)
		{
			XmlNode n = node.SelectSingleNode(name);

			if (n == null)
			{
				n = node.AppendChild(node.OwnerDocument.CreateElement(name));
			}

			n.InnerText = value;
		}
        private void PagingButtonsAdapter(XmlDocument document)
        {
            XmlNode PagingButtons = document.SelectSingleNode("//config/PagingButtons");

            foreach (XmlNode node in PagingButtons)
            {
                if (node.Name == "Button")
                {
                    string Name = node.SelectSingleNode("Name").InnerText;
                    // The Name text serves both as the lookup path and as the new element's name,
                    // so a button already converted keeps its current content.
                    XmlNode button = PagingButtons.SelectSingleNode(Name);
                    if (button == null)
                    {
                        button = PagingButtons.AppendChild(document.CreateElement(Name));
                        foreach (XmlNode new_node in node)
                        {
                            // Children are cloned, so the original Button nodes stay in place.
                            button.AppendChild(new_node.Clone());
                        }
                    }
                }
            }
            XmlNode Rows = PagingButtons.SelectSingleNode("Rows");
            // Defaults are written only for a missing Rows or Page element; existing ones are left
            // untouched.
            if (Rows == null)
            {
                Rows = PagingButtons.AppendChild(document.CreateElement("Rows"));
                SetNodeValue(Rows, "Caption", "Apply Rows");
                SetNodeValue(Rows, "Image", "PXToolsGridRows");
            }
            XmlNode Page = PagingButtons.SelectSingleNode("Page");
            if (Page == null)
            {
                Page = PagingButtons.AppendChild(document.CreateElement("Page"));
                SetNodeValue(Page, "Caption", "Goto Page");
                SetNodeValue(Page, "Image", "PXToolsGridPage");
            }

        }

    }
}
