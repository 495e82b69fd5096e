using System;
using System.Xml;

namespace SyriVia.Patterns.PXTools.Helper
{
	/// <summary>
	/// Collects the link code for a set of elements into one text block that can be indented as a
	/// unit.
	/// </summary>
	public class Links
	{
		private Artech.Architecture.Common.Objects.KBModel m_Model;
		private string m_Links = "";

		public Links(XmlNodeList elements, Artech.Architecture.Common.Objects.KBModel kbModel)
		{
			// Store the actual KbModel
			m_Model = kbModel;
			AddLinks(elements);
		}

		public void AddLinks(XmlNodeList elements)
		{
			bool isFirstLink = true;
			foreach (XmlNode element in elements)
			{
				// An element with no "visible" attribute counts as visible; only an explicit value
				// other than "true" skips it.
				if ((Global.AttributeValue(element, "visible").ToLower() == "true") || (Global.AttributeValue(element, "visible") == string.Empty))
				{
					// Process the link if exist
					String siLinks = Helper.Global.LinkInAttri(element, m_Model);
					if (siLinks != "")
					{
						// The header comment is written once, before the first link found. It is
						// not written when no element yields a link.
						if (isFirstLink)
						{
							m_Links += "\r\n// Generate Links to other Pages.\r\n";
							isFirstLink = false;
						}
						m_Links += siLinks + "\r\n";
					}
				}
			}
		}

		/// <summary>
		/// Return if the pattern has any link aded to any control
		/// </summary>
		public bool HasLinks()
		{
			// True only when at least one link was added, because the header goes in with the
			// first link.
			return m_Links != string.Empty;
		}

		/// <summary>
		/// The All Links function used to attach any click links in the pattern 
		/// </summary>
		public string LinksBlock(int indentation)
		{
			// Indent also indents each line after a line break, including the blank line that
			// starts the header.
			return TextFunctions.Indent(m_Links, indentation);
		}

	}
}
