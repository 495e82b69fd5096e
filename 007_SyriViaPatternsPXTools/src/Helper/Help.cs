/*
 * Builds help pages from an XML instance tree. HelpTopics walks the tree and turns every non-help
 * node that owns a help child into an entity. Each entity goes under the topic chosen by
 * GetTopicName, and the topics are then sorted. ToHTML takes the main content, related content and
 * related links from those topics. It applies the configured section options and fills them into
 * the help template's slots. HelpLanguages and HasHelp scan the same tree for content elements
 * under help elements, which lets HelpScript decide whether the page gets a program name.
 */
using System;
using System.Xml;
using System.Collections;

namespace SyriVia.Patterns.PXTools.Helper
{
	public class Help
	{
		/// <summary>
		/// The numeric values set the order in which HelpRelatedTopics.Sort places topics, so Main
		/// always comes first and TabsData last.
		/// </summary>
		public enum TopicName
		{
			Main = 0, 
			Orders = 1, 
			GridFilters = 2, 
			InsertVariables = 3,
			GridTopFixedData = 4, 
			GridData = 5,
			GridActions = 6,
			GridBottomFixedData = 7,
			TabularData = 8,
			ImageActions = 9,
			ButtonActions = 10,
			TabsData = 11
		}

		private Help()
		{
		}

		public static string ToHTML(XmlNode node, string language, Artech.Architecture.Common.Objects.KBModel model)
		{
			string mainContent;
			string relatedContent;
			string relatedLinks;
			string scripts = "";

			string title = AddTitleContent(node, language, model);

			HelpRelatedTopics topics = HelpTopics(node, language, model);
			mainContent = topics.MainContent();
			relatedContent = topics.RelatedContent();
			relatedLinks = topics.RelatedLinks();

			// When related content is folded into the main content, it is cleared so it is not
			// output a second time in its own slot.
			if (GlobalConfigGeneral.Config.Help("Sections/RelatedContent/IncludeInMainContent").ToLower() == "true")
			{
				mainContent += relatedContent;
				relatedContent = "";
			}

			if (GlobalConfigGeneral.Config.Help("Sections/MainContent/Scrollable").ToLower() == "true")
			{
				mainContent = ContentWithDiv("MainContent", mainContent);
				scripts += "HelpDivFix(\"MainContent\");";
			}
			if (GlobalConfigGeneral.Config.Help("Sections/RelatedLinks/Scrollable").ToLower() == "true")
			{
				relatedLinks = ContentWithDiv("RelatedLinks", relatedLinks);
				scripts += "HelpDivFix(\"RelatedLinks\");";
			}

			// Related content is wrapped only when it is non-empty. Its wrapping follows the
			// MainContent scrollable setting.
			if (GlobalConfigGeneral.Config.Help("Sections/MainContent/Scrollable").ToLower() == "true" && relatedContent != string.Empty)
			{
				relatedContent = ContentWithDiv("RelatedContent", relatedContent);
				scripts += "HelpDivFix(\"RelatedContent\");";
			}

			string HTML = "";

			TemplateHelper form_t = new TemplateHelper(TemplateType.Help, "", null, language, model);
			form_t.OpenWebForm();
			TemplateHelperFormResult el = form_t.NextFormElement();
			// Each template element carries the text that precedes it in FormPrevious. That text
			// is appended before the matching section is filled in. Unknown element types keep
			// only their preceding text.
			while (el.ElementType != TemplateElementType.EOF)
			{
				HTML += el.FormPrevious;

				switch (el.ElementType)
				{
					case TemplateElementType.HelpTitle:
						HTML += title;
						break;
					case TemplateElementType.HelpMainContent:
						HTML += mainContent;
						break;
					case TemplateElementType.HelpRelatedLinks:
						HTML += relatedLinks;
						break;
					case TemplateElementType.HelpRelatedContent:
						HTML += relatedContent;
						break;
				}

				el = form_t.NextFormElement();
			}

			// The EOF element still carries the trailing template text, so it is appended after
			// the loop.
			HTML += el.FormPrevious;

			HTML = HTML + "<script language=\"JavaScript\">\r\n" + FunctionDivFix() + "\r\n" + scripts + "\r\n</script>";

			// The whole page, including the script block, is returned with < and > replaced by
			// &lt; and &gt;. For example, <span> comes back as &lt;span&gt;.
			HTML = HTML.Replace("<", "&lt;");
			HTML = HTML.Replace(">", "&gt;");

			return HTML;
		}

		
		public static string HelpScript(XmlNode node)
		{
			// When auto-detection is on and the node has no help content, the call receives an
			// empty string instead of &PgmName.
			if (GlobalConfigGeneral.Config.Help("AutoDetectHelpContents").ToLower() == "true" && !HasHelp(node))
			{
				return "PPEXE_DeHlp01.udp(\"\")";
			}
			return "PPEXE_DeHlp01.udp(&PgmName)";
		}


		public static bool HasHelp(XmlNode node)
		{
			if (node == null) return false;
			ArrayList languages = HelpLanguages(node);
			return (languages.Count > 0);
		}


		public static ArrayList HelpLanguages(XmlNode node)
		{
			// Collects each language value only once, in the order it is first found.
			ArrayList languages = new ArrayList();

			HelpLanguagesInstanceCheck(node, false, languages);

			return languages;
		}

		public static HelpRelatedTopics HelpTopics(XmlNode node, string language, Artech.Architecture.Common.Objects.KBModel model)
		{
			HelpRelatedTopics topics = new HelpRelatedTopics(language);

			HelpInstanceCheck(node, language, topics, model);

			// Sorting orders the topics by their TopicName values, whatever order the tree walk
			// added them in.
			topics.Sort();

			return topics;
		}


		private static void HelpInstanceCheck(XmlNode node, string language, HelpRelatedTopics topics, Artech.Architecture.Common.Objects.KBModel model)
		{
			// A help element and its whole subtree are skipped, so help nodes never become
			// entities themselves.
			if (node.Name != "help")
			{
				if (node.SelectSingleNode("help") != null)
				{
					string content = AddEntityContent(node, language, model);

					TopicName topicName = GetTopicName(node);
					string entityName = GetNodeName(node);

					// Add returns the existing topic when one with this name already exists, so
					// entities of the same topic collect under one topic.
					HelpRelatedTopic topic = topics.Add(topicName, language);
					string anchor = EntityAnchorName(topicName, entityName);
					topic.Entities.Add(new HelpRelatedEntity(entityName, GetNodeTitle(node, language, model), anchor, content));

				}
				foreach (XmlNode child in node)
				{
					HelpInstanceCheck(child, language, topics, model);
				}
			}
		}


		public static string AddTitleContent(XmlNode node, string language, Artech.Architecture.Common.Objects.KBModel model)
		{
			string title = "";

			title += "<span class=TitleHelp>" + GetNodeTitle(node, language, model)+ "</span>";

			return title;
		}


		public static string AddRelatedLinks(HelpRelatedTopics topics, string language)
		{
			// These settings are read with short.Parse, so each must hold an integer that fits in
			// 16 bits. Otherwise parsing throws.
			int topicsColumnsCount = short.Parse(GlobalConfigGeneral.Config.Help("Sections/RelatedLinks/TopicsColumnsCount"));
			int columnCount = 1;
			string relatedLinks = "";

			relatedLinks += GlobalConfigGeneral.Config.HelpContent("Sections/Related", language);
			relatedLinks += "<table width=100% cellpadding=0 cellspacing=0 border=0><tr>";
			
			foreach (HelpRelatedTopic topic in topics)
			{
				if (topic.Name == TopicName.Main)
				{
					if (GlobalConfigGeneral.Config.Help("Sections/RelatedContent/IncludeInMainContent").ToLower() == "true")
					{
						relatedLinks += "<td colspan=" + topicsColumnsCount.ToString() + ">";
						relatedLinks += "<a href=\"#Top_" + topic.Name.ToString() + "\">";
						relatedLinks += "<span class=TopicRelatedLinksHelp>" + GlobalConfigGeneral.Config.HelpTopicContent(topic.Name, language) + "</span>";
						relatedLinks += "</a></td></tr>";
					}
				}
				else
				{
					relatedLinks += "<td><table cellpadding=0 cellspacing=0 border=0><tr><td>" + RelatedLinksBullet("Topic") + "</td><td>" +
						"<a href=\"#Top_" + topic.Name.ToString() + "\">" +
						"<span class=TopicRelatedLinksHelp>" + GlobalConfigGeneral.Config.HelpTopicContent(topic.Name, language) + "</span></a></td></tr></table>";

					// The entity sub-list appears only when there are several entities or the
					// single entity has a name. A lone orders entity has an empty name, so it
					// shows only the topic link.
					if (topic.Entities.Count>1 || topic.Entities[0].Name != string.Empty)
					{
						int entitiesIndentationWidth = short.Parse(GlobalConfigGeneral.Config.Help("Sections/RelatedLinks/EntitiesIndentationWidth"));
						if (entitiesIndentationWidth > 0)
						{
							relatedLinks += "<table width=100% cellpadding=0 cellspacing=0 border=0><tr><td width=" + entitiesIndentationWidth + "></td><td>";
						}

						bool inColumns = GlobalConfigGeneral.Config.Help("Sections/RelatedLinks/EntitiesFormat") == "In Columns";

						if (inColumns)
						{
							relatedLinks += "<table width=100% cellpadding=0 cellspacing=0 border=0><tr>";
						}
						int itemCount = 1;
						int entitiesColumnsCount = short.Parse(GlobalConfigGeneral.Config.Help("Sections/RelatedLinks/EntitiesColumnsCount"));

						foreach (HelpRelatedEntity entity in topic.Entities)
						{
							if (inColumns)
							{
								relatedLinks += "<td><table cellpadding=0 cellspacing=0 border=0><tr><td>" + RelatedLinksBullet("Entity") + "</td><td>";
							}
							relatedLinks += "<a href=\"#" + entity.Anchor + "\">" + 
								"<span class=EntityRelatedLinksHelp>" + entity.Description + "</span></a>";
							if (inColumns)
							{
								relatedLinks += "</td></tr></table></td>";
								itemCount ++;
								// In column mode, a row closes after entitiesColumnsCount entries.
								// With 3 columns and 4 entities, the fourth starts a second row.
								if (itemCount > entitiesColumnsCount)
								{
									itemCount = 1;
									relatedLinks += "</tr><tr>";
								}
							}
							else
							{
								// In inline mode, entities are separated by commas with none after
								// the last, for example "A, B, C".
								if (itemCount != topic.Entities.Count)
									relatedLinks += ", ";
								itemCount++;
							}
						}
						if (GlobalConfigGeneral.Config.Help("Sections/RelatedLinks/EntitiesFormat") == "In Columns")
						{
							relatedLinks += "</tr></table>";
						}

						if (entitiesIndentationWidth > 0)
						{
							relatedLinks += "</td></tr></table>";
						}
					}
					relatedLinks += "</td>";

					if (topic.Name == TopicName.Main)
						columnCount = topicsColumnsCount+1;
					else
						columnCount ++;

					// Topic links fill rows of topicsColumnsCount cells. With 2 columns, the row
					// closes after every second non-Main topic.
					if (columnCount > topicsColumnsCount)
					{
						columnCount=1;
						relatedLinks += "</tr><tr>";
					}
				}
			}
			relatedLinks += "</tr></table>";

			return relatedLinks;
		}

		public static string RelatedLinksBullet(string type)
		{
			string content = GlobalConfigGeneral.Config.Help("Sections/RelatedLinks/" + type + "Bullet");
			if (GlobalConfigGeneral.Config.Help("Sections/RelatedLinks/" + type + "BulletType") == "Text")
			{
				return "<span class=" + type + "BulletHelpText>" + content + "</span>";
			}

			// Any bullet type other than "Text" is treated as an image whose source is the
			// configured value.
			return "<img class=" + type + "BulletHelpImage src=" + content + " border=0>";
		}

		public static string AddTopicContent(TopicName topicName, string language)
		{
			string content = "";
			// The Top_ anchor is written only when the topic has configured text. Concatenating
			// the enum gives its name, such as Top_GridData, which matches the links built in
			// AddRelatedLinks. Main gets an anchor but no caption.
			if (GlobalConfigGeneral.Config.HelpTopicContent(topicName, language) != string.Empty)
			{
				content = content + "<a name=\"Top_" + topicName + "\">";
				if (topicName != TopicName.Main)
					content = content + "<span class=TopicRelatedContentHelp>" + GlobalConfigGeneral.Config.HelpTopicContent(topicName, language) + "</span>";
				content += "</a>";
			}

			return content;
		}

		private static string AddEntityContent(XmlNode node, string language, Artech.Architecture.Common.Objects.KBModel model)
		{
			string content = "";
			XmlNode helpNode = node.SelectSingleNode("help");
			TopicName topicName = GetTopicName(node);
			string entityName = GetNodeName(node);
			string anchor = EntityAnchorName(topicName, entityName);


			// Entities of topics without a prefix (Main and Orders) get no anchor and no title
			// line.
			if (anchor != string.Empty)
			{
				content = content + "<a name=\"" + anchor + "\">";
				content = content + "<span class=EntityRelatedContentHelp>" + 
					GetNodeTitle(node, language, model) + "</span>";
				content += "</a>";
			}

			foreach (XmlNode itemNode in helpNode)
			{
				string contentText = GetLanguageContent(itemNode, language);
				switch (itemNode.Name)
				{
					case "paragraph":
						// Only paragraph items are rendered, and double quotes in the text become
						// single quotes.
						content = content + "<span class=ParagraphDataHelp>" + contentText.Replace("\"", "'") + "</span><br>";
						break;
				}
			}

			return content;
		}

		private static void HelpLanguagesInstanceCheck(XmlNode node, bool isInHelp, ArrayList languages)
		{
			// isInHelp becomes true once the walk passes a help element and stays true below it. A
			// content element under help is recorded and not descended into. A content element
			// outside help is searched like any other node.
			if (node.Name == "content" && (isInHelp != false))
			{
				if (!HasLanguageCreated(Global.AttributeValue(node, "language"), languages))
					languages.Add(Global.AttributeValue(node, "language"));
			}
			else
			{
				foreach (XmlNode child in node)
				{
					bool childInHelp = (isInHelp || child.Name == "help");
					HelpLanguagesInstanceCheck(child, childInHelp, languages);
				}
			}
		}


		private static bool HasLanguageCreated(string languageName, ArrayList languages)
		{
			int index = languages.IndexOf(languageName);
			return (index != -1);
		}

		private static TopicName GetTopicName(XmlNode node)
		{
			// Node names not matched below, and attributes or variables with none of the listed
			// ancestors, stay under Main.
			TopicName topicName = TopicName.Main;

			if (node.Name == "action")
			{
				if (Global.AttributeValue(node, "inGrid").ToLower() == "true")
				{
					topicName = TopicName.GridActions;
				}
				else if (Global.AttributeValue(node, "controlType") == "Text")
				{
					topicName = TopicName.ButtonActions;
				}
				else
				{
					topicName = TopicName.ImageActions;
				}
			}
			else if (node.Name == "orders")
			{
				topicName = TopicName.Orders;
			}
			else if (node.Name == "filterAttribute")
			{
				topicName = TopicName.GridFilters;
			}
			else if (node.Name == "transaction" || node.Name == "selection" || node.Name == "section" || node.Name == "prompt" || node.Name == "level")
			{
				topicName = TopicName.Main;
			}
			else if (node.Name == "attribute" || node.Name == "variable")
			{
				// Ancestor checks run in this order, and the first hit decides the topic. An
				// attribute under a filter inside a grid therefore lands in GridFilters, not
				// GridData.
				if (Global.HasParentNode(node, "insertVariables"))
				{
					topicName = TopicName.InsertVariables;
				}
				else if (Global.HasParentNode(node, "filter"))
				{
					topicName = TopicName.GridFilters;
				}
				else if (Global.HasParentNode(node, "topFixedData"))
				{
					topicName = TopicName.GridTopFixedData;
				}
				else if (Global.HasParentNode(node, "bottomFixedData"))
				{
					topicName = TopicName.GridBottomFixedData;
				}
				else if (Global.HasParentNode(node, "section"))
				{
					// Inside a section, a view ancestor means grid or tabular data, chosen by the
					// section's type attribute. Without a view ancestor, the attribute counts as
					// tab data.
					if (Global.HasParentNode(node, "view"))
					{
						if (Global.AttributeValue(Global.ParentNode(node, "section"), "type") == "tabular")
						{
							topicName = TopicName.TabularData;
						}
						else
						{
							topicName = TopicName.GridData;
						}
					}
					else
					{
						topicName = TopicName.TabsData;
					}
				}
				else if (
					Global.HasParentNode(node, "level1") || 
					Global.HasParentNode(node, "grid") ||
					Global.HasParentNode(node, "selection") || 
					Global.HasParentNode(node, "prompt"))
				{
					topicName = TopicName.GridData;
				}
				else if (
					Global.HasParentNode(node, "transaction") ||
					Global.HasParentNode(node, "form")
					)
				{
					topicName = TopicName.TabularData;
				}
			}


			return topicName;
		}

		private static string GetNodeName(XmlNode node)
		{
			string nodeName = Global.NodeName(node);
			if (node.Name == "orders")
			{
				nodeName = "";
			}
			else if (node.Name == "attribute" && Global.HasParentNode(node, "section") && Global.HasParentNode(node, "transaction"))
			{
				nodeName = Global.NodeDescription(Global.ParentNode(node, "section")) + " - " + nodeName;
			}
			
			return nodeName;
		}

		public static string GetNodeTitle(XmlNode node, string language, Artech.Architecture.Common.Objects.KBModel model)
		{
			string nodeTitle = Global.NodeDescription(node);

			// An action's title comes from the first available source in this order: its caption
			// for text controls, its tooltip, or the standard action's configured tooltip.
			// Otherwise the node description is kept.
			if (node.Name == "action")
			{
				if (Global.AttributeValue(node, "controlType") == "Text")
				{
					nodeTitle = Global.AttributeValue(node, "caption");
				}
				else if (Global.AttributeValue(node, "tooltip") != string.Empty)
				{
					nodeTitle = Global.AttributeValue(node, "tooltip");
				}
				else if (Global.AttributeValue(node, "definedImages") != "(none)")
				{
					nodeTitle = GlobalConfigGeneral.Config.StandardAction(Global.AttributeValue(node, "definedImages"), "Tooltip");
				}
			}
			else if (node.Name == "orders")
			{
				nodeTitle = "";
			}
			else if (node.Name == "section")
			{
				// A section is titled with the description of its grandparent, followed by its own
				// name in parentheses.
				nodeTitle = Global.NodeDescription(node.ParentNode.ParentNode) + " (" + Global.NodeName(node) + ")";
			}
			else if (node.Name == "transaction")
			{
                // The transaction is looked up in the model by its qualified name, and its
                // description becomes the title.
                Artech.Genexus.Common.Objects.Transaction trn = Artech.Genexus.Common.Objects.Transaction.Get(model, Global.KBQualifiedName(Global.NodeName(node)));
                nodeTitle = trn.Description;
			}
			else if (node.SelectSingleNode("controlInfo") != null)
			{
				XmlNode controlInfo = node.SelectSingleNode("controlInfo");
				if (Global.AttributeValue(controlInfo, "controlType") == "Check Box" && Global.AttributeValue(controlInfo, "controlTitle") != string.Empty)
					nodeTitle = Global.AttributeValue(controlInfo, "controlTitle");
			}

			return nodeTitle;
		}

		private static string GetLanguageContent(XmlNode element, string language)
		{
			// Returns the value of the first child whose language matches, with line breaks turned
			// into <br>. Returns an empty string when no child matches.
			foreach (XmlNode childContent in element)
			{
				if (Global.AttributeValue(childContent, "language") == language)
					return Global.AttributeValue(childContent, "value").Replace("\r\n", "<br>");
			}

			return "";
		}

		private static string TopicPrefix(TopicName topicName)
		{
			string prefix = "";
			switch (topicName)
			{
				case TopicName.ButtonActions:
					prefix = "BtA";
					break;
				case TopicName.GridActions:
					prefix = "GrA";
					break;
				case TopicName.GridBottomFixedData:
					prefix = "FxB";
					break;
				case TopicName.GridData:
					prefix = "GrD";
					break;
				case TopicName.GridFilters:
					prefix = "Fil";
					break;
				case TopicName.GridTopFixedData:
					prefix = "FxT";
					break;
				case TopicName.ImageActions:
					prefix = "ImA";
					break;
				case TopicName.InsertVariables:
					prefix = "IVr";
					break;
				case TopicName.TabularData:
					prefix = "TbD";
					break;
				case TopicName.TabsData:
					prefix = "Tab";
					break;
			}

			return prefix;
		}

		/// <summary>
		/// For example, GridData with entity Name gives GrD_Name. Topics without a prefix give an
		/// empty anchor.
		/// </summary>
		public static string EntityAnchorName(TopicName topicName, string entityName)
		{
			if (TopicPrefix(topicName) != string.Empty)
				return TopicPrefix(topicName) + "_" + entityName;

			return "";
			
		}

		private static string ContentWithDiv(string divName, string content)
		{
			string initialDiv = "<table class=Table style=\"WIDTH: 100%; HEIGHT: 100%;\" width=\"100%\" height=\"100%\" cellSpacing=0 cellPadding=0 border=0>";
			initialDiv += "<tr><td width=\"100%\" height=\"100%\" valign=top>";
			initialDiv += "<div ";
			if (divName != string.Empty)
			{
				// A named div starts at 1 by 1 and relies on the HelpDivFix call that ToHTML adds
				// for that id to grow it to its cell's size.
				initialDiv = initialDiv + "id=\"" + divName + "\" valign=top style=\"WIDTH: 1; HEIGHT: 1; overflow:auto;\">";
			}
			else
			{
				initialDiv += "valign=top style=\"WIDTH: 100%; HEIGHT: 100%; overflow:auto;\">";
			}
			string finalDiv = "</div>";
			finalDiv += "</td></tr></table>";

            return initialDiv + content + finalDiv;
		}

		private static string FunctionDivFix()
		{
			// Sizes the div to its parent cell's offsetWidth and offsetHeight, and does nothing if
			// the id is not on the page.
			return "function HelpDivFix(divId)\r\n" +
				"{\r\n" +
				"var helpDiv = document.getElementById(divId);\r\n" +
				"if (helpDiv != null)\r\n" +
				"{\r\n" +
				"var helpContener = helpDiv.parentNode;\r\n" +
				"helpDiv.style.width  = helpContener.offsetWidth ;\r\n" +
				"helpDiv.style.height = helpContener.offsetHeight ;\r\n" +
				"}\r\n" +
				"}";
		}

	}

}
