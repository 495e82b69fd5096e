/*
 * Upgrades a pattern settings XML document before it is read, applying each migration step whose
 * threshold version lies between the old and new versions. ConvertBeforeRead picks the steps and
 * reports whether any ran. The paging step turns each Button entry into a named element and adds
 * Rows and Page entries. The platform step adds a fixed list of Platform entries under
 * config/Platforms. The helpers only add missing nodes, so existing values are kept.
 */
using System;
using System.Xml;
using Artech.Packages.Patterns.Custom;
using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Patterns.PXWorkWith.Adapter
{
	internal class SettingsVersionAdapter : PatternSettingsVersionAdapter
	{
		protected override bool ConvertBeforeRead(Artech.Packages.Patterns.Objects.PatternBaseData settings, XmlDocument document, Version fromVersion, Version toVersion)
		{
			// Becomes true when at least one step runs, and that is the method's result.
			bool modificado = false;
			// Actualizacion de versiones anteriores a la 10.30
			if ((fromVersion < new Version(10, 30, 0)) && (toVersion >= new Version(10, 30, 0)))
			{
				// A step runs only when its threshold is crossed: going from 10.20 to 102.2 runs
				// both steps, from 10.31 to 102.2 runs only the platform step, and from 102.2 to
				// 102.2 runs neither.
				PagingButtonsAdapter(document);
				modificado = true;
			}



			// Actualizacion de versiones anteriores a la 102.2
			if ((fromVersion < new Version(102, 2, 0)) && (toVersion >= new Version(102, 2, 0)))
			{
				CreatePlatforms(document);
				modificado = true;
			}
			return modificado;
		}





		/// <summary>
		/// Sets the text of the named child element, creating the child first if it is absent; an
		/// existing child's text is overwritten.
		/// </summary>
		private void SetNodeValue(XmlNode node, string name, string value)
		{
			XmlNode child = node.SelectSingleNode(name);
			if(child == null)
			{
				child = node.AppendChild(node.OwnerDocument.CreateElement(name));
			}
			child.InnerText = value;
		}


		/// <summary>
		/// 10.30 To 10.31
		/// </summary>
		/// <param name="document"></param>
		private void PagingButtonsAdapter(XmlDocument document)
		{
			// Each Button child is copied into an element named after its Name text: a Button
			// whose Name is First yields a First element holding clones of all the Button's
			// children. An element of that name that already exists is left as it is.
			XmlNode node = document.SelectSingleNode("//config/PagingButtons");
			foreach (XmlNode node2 in node)
			{
				if (node2.Name == "Button")
				{
					string name = node2.SelectSingleNode("Name").InnerText;
					XmlNode child = node.SelectSingleNode(name);
					if (child == null)
					{
						child = node.AppendChild(document.CreateElement(name));
						foreach (XmlNode node3 in node2)
						{
							child.AppendChild(node3.Clone());
						}
					}
				}
			}
			//Rows // Page
			XmlNode rows = node.SelectSingleNode("Rows");
			// Rows and Page get a default caption and image only when they are newly created, so
			// values already set on them survive.
			if (rows == null)
			{
				rows = node.AppendChild(document.CreateElement("Rows"));
				SetNodeValue(rows, "Caption", "Apply Rows");
				SetNodeValue(rows, "Image", "PXToolsGridRows");
			}
			XmlNode page = node.SelectSingleNode("Page");
			if (page == null)
			{
				page = node.AppendChild(document.CreateElement("Page"));
				SetNodeValue(page, "Caption", "Goto Page");
				SetNodeValue(page, "Image", "PXToolsGridPage");
			}
		}



		private void CreatePlatforms(XmlDocument document)
		{
			// Platforms is created with the root's node type and namespace so that it matches the
			// other config elements.
			XmlNode rootNode = document.SelectSingleNode("//config");
			XmlNode platformsNode = rootNode.SelectSingleNode("Platforms");
			if (platformsNode == null)
			{
				platformsNode = rootNode.AppendChild(document.CreateNode(rootNode.NodeType, "Platforms", rootNode.NamespaceURI));
			}
			// A call is skipped when a platform of that name already exists, so running this step
			// again adds no duplicates.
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
		/// The value All means no restriction and leaves out the OS or Size child; for example, Any
		/// Phone becomes a Platform with a Name and Size Small but no OS.
		/// </summary>
		private void CreatePlatform(XmlNode platformsNode, string name, string os, string size)
		{
			if (!FindPlatform(platformsNode, name))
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



		private bool FindPlatform(XmlNode platformsNode, string name)
		{
			// Matches exact, case-sensitive Name text only; OS and Size are not compared.
			foreach (XmlNode nameNode in platformsNode.SelectNodes("Platform/Name"))
			{
				if (nameNode.InnerText == name)
				{
					return true;
				}
			}
			return false;
		}

	}
}
