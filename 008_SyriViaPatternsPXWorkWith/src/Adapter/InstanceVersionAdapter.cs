/*
 * Migrates saved pattern instance data forward when the pattern version rises. ConvertBeforeRead
 * walks an ascending ladder of version thresholds. For each threshold above fromVersion and at or
 * below toVersion, it runs one or more rewrites on the raw XmlDocument. ConvertAfterRead does the
 * same for the single step that works on the already read PatternInstance. Each rewrite has a
 * document-level method that selects nodes by XPath and a per-node method that edits attributes or
 * moves child nodes into new elements. Later steps depend on structure that earlier ones build,
 * such as section, layouts and codes nodes, so the order of the blocks matters.
 */
using System;
namespace SyriVia.Patterns.PXWorkWith.Adapter
{
	using System.Collections.Generic;
	using Artech.Packages.Patterns.Custom;
	using Artech.Packages.Patterns.Objects;
	using System.Xml;
	using Artech.Architecture.Common.Objects;
	using Artech.Genexus.Common.Objects;
	using Artech.Udm.Framework;
	using SyriVia.Patterns.PXTools.Helper;

	/// <summary>
	/// Accesses the version conversion event of the custom pattern.
	/// </summary>
	/// <seealso cref="Artech.PatternsDevelopment.Custom.PatternInstanceVersionAdapter"/>
	/// <remarks>
	/// As the Pattern's version changes (add options, remove options, change the way options are content), the previous saved 
	/// instances might became incompatible. Implementing this class will allow to convert the instance onto the new Pattern version.<br />
	/// When implemented, the version conversion has to be executed manually from the Pattern Settings window. The developer can not use the 
	/// Import and Export options to execute the conversion.
	/// </remarks>
	internal class InstanceVersionAdapter : PatternInstanceVersionAdapter
	{

		/// <summary>
		/// Updates the raw data for old versions of the instance before reading the data in the <see cref="Artech.PatternsDevelopment.Objects.PatternInstance.Read"/>.
		/// </summary>
		/// <param name="settings">The <see cref="Artech.PatternsDevelopment.Objects.PatternInstance.Settings"/> property of the Pattern instance.</param>
		/// <param name="document">The XML document with raw data retrieved from the instance.</param>
		/// <param name="fromVersion">The version number of the pattern to convert from.</param>
		/// <param name="toVersion">The current version of the Pattern.</param>
		/// <returns>True if some conversion was performed; otherwise, false.</returns>
		/// <remarks>
		/// Consider that the instance raw data may be used by other components and extensions. 
		/// The Artech.PatternsDevelopment.Objects.PatternInstance.Settings property is changed                    				  after this method is called from the instance.
		/// </remarks>
		protected override bool ConvertBeforeRead(PatternBaseData settings, XmlDocument document, Version fromVersion, Version toVersion)
		{
			// Becomes true as soon as any block runs, because the step methods return nothing and
			// cannot report whether a node actually changed.
			bool result = false;

			// Each block fires only when the stored version is below its threshold and the target
			// is at or above it. A migration from 10.30.3 to 102.20.7 skips the first three blocks
			// and runs every later one in ascending order. A read where both versions are equal
			// matches no block and returns false.
			if (fromVersion < new Version(10, 30, 0) && toVersion >= new Version(10, 30, 0))
			{
				ChangeCategoryColumnsDependant(document);
				result = true;
			}

			if (fromVersion < new Version(10, 30, 1) && toVersion >= new Version(10, 30, 1))
			{
				ChangeGridScrollToDefault(document);
				result = true;
			}

			if (fromVersion < new Version(10, 30, 2) && toVersion >= new Version(10, 30, 2))
			{
				ActionPreviousCode(document);
				PromptForcedToPromptCallType(document);
				SecurityContextToDefault(document);
				result = true;
			}

			if (fromVersion < new Version(10, 30, 4) && toVersion >= new Version(10, 30, 4))
			{
				// This step also runs in the 10.30.2 block, so an instance older than 10.30.2
				// passes through it twice.
				PromptForcedToPromptCallType(document);
				result = true;
			}

			if (fromVersion < new Version(10, 30, 5) && toVersion >= new Version(10, 30, 5))
			{
				GridHeightToDefault(document);
				result = true;
			}

			if (fromVersion < new Version(10, 30, 7) && toVersion >= new Version(10, 30, 7))
			{
				Level1NodeToGridNode(document);
				TabTypeGridToGridNode(document);
				result = true;
			}

			// This block reshapes the tree, and its order matters. SubrutinesToSubroutine must
			// precede NodesWithGXObjectToReference so that renamed call types reach its Subroutine
			// case. TabsToSections must precede CreateNodesLayouts and
			// NodesAttributesCodeToCodesNode so that the new section nodes also get layouts and
			// codes.
			if (fromVersion < new Version(102, 20, 0) && toVersion >= new Version(102, 20, 0))
			{
				SubrutinesToSubroutine(document);
				NodesWithGXObjectToReference(document, settings.Model);
				CategoryToRow(document);
				TabsToSections(document);
				CreateNodesLayouts(document);
				NodesAttributesCodeToCodesNode(document);
				result = true;
			}

			if (fromVersion < new Version(102, 20, 1) && toVersion >= new Version(102, 20, 1))
			{
				// Relies on the layouts/layout nodes created by CreateNodesLayouts in the 102.20.0
				// block; nodes without them are not touched.
				PageToLayouts(document);
				result = true;
			}

			if (fromVersion < new Version(102, 20, 2) && toVersion >= new Version(102, 20, 2))
			{
				TransactionsFormToLayouts(document);
				result = true;
			}

			if (fromVersion < new Version(102, 20, 3) && toVersion >= new Version(102, 20, 3))
			{
				CodeSubrutinesToSubroutine(document);
				result = true;
			}

			if (fromVersion < new Version(102, 20, 4) && toVersion >= new Version(102, 20, 4))
			{
				MultirowsPropertiesNameChange(document);
				result = true;
			}

			if (fromVersion < new Version(102, 20, 5) && toVersion >= new Version(102, 20, 5))
			{
				LinksWebPanelToReference(document, settings.Model);
				result = true;
			}

			if (fromVersion < new Version(102, 20, 6) && toVersion >= new Version(102, 20, 6))
			{
				NodesAttributeLoadGridCodeToCodeNode(document);
				// Locates its target container through selection or section ancestors, and section
				// nodes come from TabsToSections in the 102.20.0 block.
				AttVarsIsValidToCodeControlEvent(document, settings.Model);
				result = true;
			}

			if (fromVersion < new Version(102, 20, 7) && toVersion >= new Version(102, 20, 7))
			{
				LevelsPlatformToGenerators(document);
				result = true;
			}

			return result;
		}

		/// <summary>
		/// Performs additional actions for old versions of the instance after reading the data in the <see cref="Artech.PatternsDevelopment.Objects.PatternInstance.Read"/>.
		/// </summary>
		/// <param name="instance">The Pattern instance being updated.</param>
		/// <param name="rawData">The XML document with raw data retrieved from the instance.</param>
		/// <param name="fromVersion">The version number of the pattern to convert from.</param>
		/// <param name="toVersion">The current version of the Pattern.</param>
		/// <returns>True if some conversion was performed; otherwise, false.</returns>
		/// <remarks>
		/// Consider that the instance raw data may be used by other components and extensions. 
		/// The Artech.PatternsDevelopment.Objects.PatternInstance.Settings property is changed                    				  after this method is called from the instance.
		/// </remarks>
		protected override bool ConvertAfterRead(PatternInstance instance, XmlDocument rawData, Version fromVersion, Version toVersion)
		{
			bool result = false;

			// This conversion uses the parsed instance and its KB model rather than the raw XML,
			// so it runs after reading.
			if (fromVersion < new Version(10, 30, 6) && toVersion >= new Version(10, 30, 6))
			{
				SDTTypeToString(instance);
				result = true;
			}

			return result;
		}

		private void LevelsPlatformToGenerators(XmlDocument document)
		{
			foreach (XmlNode lvlNode in document.SelectNodes("//level"))
			{
				LevelPlatformToGenerators(lvlNode);
			}
		}
		/// <summary>
		/// Replaces a single platform choice with two flags. A platform of Web or an empty value
		/// gives generateWeb True and generateSD False. Any other value gives the reverse. The
		/// platform attribute itself is left in place.
		/// </summary>
		private void LevelPlatformToGenerators(XmlNode levelNode)
		{
			string platform = Global.AttributeValue(levelNode, "platform");
			if (platform == "Web" || platform == string.Empty)
			{
				XmlAttribute attrGenerateWeb = levelNode.OwnerDocument.CreateAttribute("generateWeb");
				attrGenerateWeb.Value = "True";
				levelNode.Attributes.Append(attrGenerateWeb);
				XmlAttribute attrGenerateSD = levelNode.OwnerDocument.CreateAttribute("generateSD");
				attrGenerateSD.Value = "False";
				levelNode.Attributes.Append(attrGenerateSD);
			}
			else
			{
				// The local variable names are swapped here, but the names passed to
				// CreateAttribute decide the output: generateSD True and generateWeb False.
				XmlAttribute attrGenerateWeb = levelNode.OwnerDocument.CreateAttribute("generateSD");
				attrGenerateWeb.Value = "True";
				levelNode.Attributes.Append(attrGenerateWeb);
				XmlAttribute attrGenerateSD = levelNode.OwnerDocument.CreateAttribute("generateWeb");
				attrGenerateSD.Value = "False";
				levelNode.Attributes.Append(attrGenerateSD);
			}
		}

		/// <summary>
		/// Visits attribute nodes first, then variable nodes, each anywhere in the document.
		/// </summary>
		private void AttVarsIsValidToCodeControlEvent(XmlDocument document, KBModel kbModel)
		{
			foreach (XmlNode node in document.SelectNodes("//attribute"))
			{
				AttVarIsValidToCodeControlEvent(node, kbModel);
			}
			foreach (XmlNode node in document.SelectNodes("//variable"))
			{
				AttVarIsValidToCodeControlEvent(node, kbModel);
			}
		}
		/// <summary>
		/// Moves an attribute's or variable's isValid code into a ControlEvent code entry on its
		/// nearest enclosing container. The code name is the control name followed by .Click or
		/// .IsValid. For example, a variable Total that Global.NodeAllowClickEvent rejects becomes
		/// &amp;Total.IsValid. An attribute under a filter also gets the &amp; prefix.
		/// </summary>
		private void AttVarIsValidToCodeControlEvent(XmlNode node, KBModel kbModel)
		{
			if (Global.AttributeValue(node, "isValid") != string.Empty)
			{
				string nodeName = Global.NodeName(node);
				if (node.Name == "attribute")
				{
					// Attribute names pass through RemoveGuid. If the result is numeric, it is
					// parsed as an int and looked up with Attribute.Get, so the code entry uses
					// the KB attribute's name.
					nodeName = XmlFix.RemoveGuid(nodeName);
					if (Global.IsNumeric(nodeName))
					{
						int numericName = int.Parse(nodeName.Trim());
						nodeName = ((Entity)Artech.Genexus.Common.Objects.Attribute.Get(kbModel, numericName)).Name;
					}
				}
				if (node.Name == "variable" || Global.HasParentNode(node, "filter"))
				{
					nodeName = "&" + nodeName;
				}
				string isValidOrClick = Global.NodeAllowClickEvent(node, kbModel) ? ".Click" : ".IsValid";
				string codeName = nodeName + isValidOrClick;
				// Ancestors are checked in a fixed order, selection first and prompt last, and the
				// first kind found wins. With none of them, the isValid code is not moved
				// anywhere.
				XmlNode mainNode = null;
				if (Global.HasParentNode(node, "selection"))
				{
					mainNode = Global.ParentNode(node, "selection");
				}
				else if (Global.HasParentNode(node, "section"))
				{
					mainNode = Global.ParentNode(node, "section");
				}
				else if (Global.HasParentNode(node, "view"))
				{
					mainNode = Global.ParentNode(node, "view");
				}
				else if (Global.HasParentNode(node, "transaction"))
				{
					mainNode = Global.ParentNode(node, "transaction");
				}
				else if (Global.HasParentNode(node, "prompt"))
				{
					mainNode = Global.ParentNode(node, "prompt");
				}
				if (mainNode != null)
				{
					// The isValid text is read from the control node, but the code entry is stored
					// under mainNode.
					NodeAttributeCodeToCodeNode(mainNode, node, "isValid", "ControlEvent", codeName);
				}
			}
		}

		private void NodesAttributeLoadGridCodeToCodeNode(XmlDocument document)
		{
			foreach (XmlNode node in document.SelectNodes("//selection"))
			{
				NodeAttributeLoadGridCodeToCodeNode(node);
			}
			foreach (XmlNode node in document.SelectNodes("//section"))
			{
				NodeAttributeLoadGridCodeToCodeNode(node);
			}
		}
		/// <summary>
		/// Selection and section nodes both read and store their own loadGridCode, using an empty
		/// code name.
		/// </summary>
		private void NodeAttributeLoadGridCodeToCodeNode(XmlNode node)
		{
			NodeAttributeCodeToCodeNode(node, node, "loadGridCode", "LoadGridCode", "");
		}

		private void LinksWebPanelToReference(XmlDocument document, KBModel model)
		{
			foreach (XmlNode node in document.SelectNodes("//link"))
			{
				LinkWebPanelToReference(node, model);
			}
		}
		/// <summary>
		/// Turns a link's webpanel name into a typed reference by trying WebPanel, Procedure,
		/// Transaction and Report in that order. A match yields the object's Type, a hyphen and the
		/// name. No match uses Global.GXType.Empty as the prefix, so every non-empty value ends up
		/// prefixed.
		/// </summary>
		private void LinkWebPanelToReference(XmlNode node, KBModel model)
		{
			string value = Global.AttributeValue(node, "webpanel");
			if (value != string.Empty)
			{
                KBObject gxObject = null;
				QualifiedName gxObjectKBName = Global.KBQualifiedName(value);
				gxObject = WebPanel.Get(model, gxObjectKBName);
				if (gxObject == null)
				{
					gxObject = Artech.Genexus.Common.Objects.Procedure.Get(model, gxObjectKBName);
					if (gxObject == null)
					{
						gxObject = Artech.Genexus.Common.Objects.Transaction.Get(model, gxObjectKBName);
						if (gxObject == null)
						{
							gxObject = Artech.Genexus.Common.Objects.Report.Get(model, gxObjectKBName);
						}
					}
				}
				if (gxObject != null)
				{
					node.Attributes["webpanel"].Value = ((Entity)gxObject).Type.ToString() + "-" + value;
				}
				else
				{
					node.Attributes["webpanel"].Value = Global.GXType.Empty.ToString() + "-" + value;
				}
			}
		}

		private void MultirowsPropertiesNameChange(XmlDocument document)
		{
			foreach (XmlNode node in document.SelectNodes("//action"))
			{
				MultirowPropertiesNameChange(node);
			}
		}
		/// <summary>
		/// Adds saveRows and selectRows attributes carrying the values of saveRowSelection and
		/// executeInForEachLine. An empty or absent source attribute adds nothing.
		/// </summary>
		private void MultirowPropertiesNameChange(XmlNode node)
		{
			if (Global.AttributeValue(node, "saveRowSelection") != string.Empty)
			{
				XmlAttribute attrTmp = node.OwnerDocument.CreateAttribute("saveRows");
				attrTmp.Value = Global.AttributeValue(node, "saveRowSelection");
				node.Attributes.Append(attrTmp);
			}
			if (Global.AttributeValue(node, "executeInForEachLine") != string.Empty)
			{
				XmlAttribute attrTmp = node.OwnerDocument.CreateAttribute("selectRows");
				attrTmp.Value = Global.AttributeValue(node, "executeInForEachLine");
				node.Attributes.Append(attrTmp);
			}
		}

		private void CodeSubrutinesToSubroutine(XmlDocument document)
		{
			foreach (XmlNode node in document.SelectNodes("//code"))
			{
				CodeTypeSubrutineToSubroutine(node);
			}
		}
		/// <summary>
		/// Only the exact value Subrutine is renamed; other type values, and code nodes without a
		/// type, are untouched.
		/// </summary>
		private void CodeTypeSubrutineToSubroutine(XmlNode node)
		{
			if (Global.AttributeValue(node, "type") == "Subrutine")
			{
				node.Attributes["type"].Value = "Subroutine";
			}
		}

		private void TransactionsFormToLayouts(XmlDocument document)
		{
			foreach (XmlNode node in document.SelectNodes("//transaction"))
			{
				TransactionFormToLayouts(node);
			}
		}
		/// <summary>
		/// Adds a Web layout under the transaction's layouts node, creating layouts when it is
		/// absent, then moves the form's children and attributes into that layout. Without a form,
		/// the new layout stays empty.
		/// </summary>
		private void TransactionFormToLayouts(XmlNode node)
		{
			XmlNode layouts = node.SelectSingleNode("layouts");
			if (layouts == null)
			{
				layouts = node.OwnerDocument.CreateNode(node.NodeType, "layouts", node.NamespaceURI);
				node.AppendChild(layouts);
			}
			XmlNode layout = node.OwnerDocument.CreateNode(node.NodeType, "layout", node.NamespaceURI);
			layouts.AppendChild(layout);
			XmlAttribute attrTmp = layout.OwnerDocument.CreateAttribute("platform");
			attrTmp.Value = "Web";
			layout.Attributes.Append(attrTmp);
			XmlNode form = node.SelectSingleNode("form");
			if (form != null)
			{
				// Children are copied to a list first because AppendChild takes each one out of
				// form, which would otherwise change the collection while it is being enumerated.
				List<XmlNode> arrayTmp = new List<XmlNode>();
				foreach (XmlNode childNode in form.ChildNodes)
				{
					arrayTmp.Add(childNode);
				}
				foreach (XmlNode childNode in arrayTmp)
				{
					layout.AppendChild(childNode);
				}
				// The attributes are snapshotted in the same way before they are moved onto the
				// layout.
				List<XmlAttribute> attributes = new List<XmlAttribute>();
				foreach (XmlAttribute attribute in form.Attributes)
				{
					attributes.Add(attribute);
				}
				foreach (XmlAttribute attribute in attributes)
				{
					layout.Attributes.Append(attribute);
				}
			}
		}

		private void PageToLayouts(XmlDocument document)
		{
			foreach (XmlNode node in document.SelectNodes("//selection"))
			{
				PageToLayout(node);
			}
			foreach (XmlNode node in document.SelectNodes("//section"))
			{
				PageToLayout(node);
			}
			foreach (XmlNode node in document.SelectNodes("//prompt"))
			{
				PageToLayout(node);
			}
		}
		/// <summary>
		/// A page value other than &lt;default&gt; or empty is written as one new page attribute,
		/// which is appended to the layouts/layout nodes in turn. Nothing happens when the node has
		/// no layouts.
		/// </summary>
		private void PageToLayout(XmlNode node)
		{
			string val = Global.AttributeValue(node, "page");
			if (val != "<default>" && val != string.Empty)
			{
				XmlAttribute pageAttr = node.OwnerDocument.CreateAttribute("page");
				pageAttr.Value = Global.AttributeValue(node, "page");
				foreach (XmlNode layout in node.SelectNodes("layouts/layout"))
				{
					layout.Attributes.Append(pageAttr);
				}
			}
		}

		private void SubrutinesToSubroutine(XmlDocument document)
		{
			foreach (XmlNode node in document.SelectNodes("//action"))
			{
				CallTypeSubrutineToSubroutine(node);
			}
			foreach (XmlNode node in document.SelectNodes("//actionConditionalCall"))
			{
				CallTypeSubrutineToSubroutine(node);
			}
			foreach (XmlNode node in document.SelectNodes("//confirm"))
			{
				CallTypeSubrutineToSubroutine(node);
			}
			foreach (XmlNode node in document.SelectNodes("//response"))
			{
				CallTypeSubrutineToSubroutine(node);
			}
		}
		/// <summary>
		/// Exact match only, as in CodeTypeSubrutineToSubroutine, but applied to callType.
		/// </summary>
		private void CallTypeSubrutineToSubroutine(XmlNode node)
		{
			if (Global.AttributeValue(node, "callType") == "Subrutine")
			{
				node.Attributes["callType"].Value = "Subroutine";
			}
		}

		private void NodesWithGXObjectToReference(XmlDocument document, KBModel model)
		{
			foreach (XmlNode node in document.SelectNodes("//action"))
			{
				NodeWithGXObjectToReference(node, model);
			}
			foreach (XmlNode node in document.SelectNodes("//actionConditionalCall"))
			{
				NodeWithGXObjectToReference(node, model);
			}
			foreach (XmlNode node in document.SelectNodes("//confirm"))
			{
				NodeWithGXObjectToReference(node, model);
			}
			foreach (XmlNode node in document.SelectNodes("//response"))
			{
				NodeWithGXObjectToReference(node, model);
			}
		}
		/// <summary>
		/// Rewrites the gxObject of an action-like node according to its call type. A missing
		/// callType counts as Link here but is not written back. For Link, Call, Submit and Prompt,
		/// the object is looked up in the same order as LinkWebPanelToReference. gxObject becomes
		/// Type-name only when the lookup finds an object.
		/// </summary>
		private void NodeWithGXObjectToReference(XmlNode node, KBModel model)
		{
			string value = Global.AttributeValue(node, "gxObject");
			if (value != string.Empty)
			{
				string callType = Global.AttributeValue(node, "callType");
				if (callType == string.Empty)
				{
					callType = "Link";
				}
                KBObject gxObject = null;
				// The lookup runs only for call types that reference a KB object; Subroutine and
				// any other call type leave gxObject null.
				if (callType == "Link" || callType == "Call" || callType == "Prompt" || callType == "External Link" || callType == "Submit")
				{
					QualifiedName gxObjectKBName = Global.KBQualifiedName(value);
					gxObject = WebPanel.Get(model, gxObjectKBName);
					if (gxObject == null)
					{
						gxObject = Artech.Genexus.Common.Objects.Procedure.Get(model, gxObjectKBName);
						if (gxObject == null)
						{
							gxObject = Artech.Genexus.Common.Objects.Transaction.Get(model, gxObjectKBName);
							if (gxObject == null)
							{
								gxObject = Artech.Genexus.Common.Objects.Report.Get(model, gxObjectKBName);
							}
						}
					}
				}
				switch (callType)
				{
					case "Link":
					case "Call":
					case "Submit":
					case "Prompt":
						{
							if (gxObject != null)
							{
								node.Attributes["gxObject"].Value = ((Entity)gxObject).Type.ToString() + "-" + value;
							}
							break;
						}
					// External Link keeps the gxObject attribute unchanged and adds
					// externalObject. When the lookup fails, externalObject falls back to the
					// Global.GXType.Empty prefix.
					case "External Link":
						{
							XmlAttribute attrTmp = node.OwnerDocument.CreateAttribute("externalObject");
							if (gxObject != null)
							{
								attrTmp.Value = ((Entity)gxObject).Type.ToString() + "-" + value;
							}
							else
							{
								attrTmp.Value = Global.GXType.Empty.ToString() + "-" + value;
							}
							node.Attributes.Append(attrTmp);
							break;
						}
					// Subroutine copies the gxObject value unchanged into a new subroutine
					// attribute. Call types not listed in this switch change nothing.
					case "Subroutine":
						{
							XmlAttribute attrTmp = node.OwnerDocument.CreateAttribute("subroutine");
							attrTmp.Value = value;
							node.Attributes.Append(attrTmp);
							break;
						}
				}
			}
		}

		/// <summary>
		/// For each category, builds a row node that takes over all of the category's children and
		/// attributes, and inserts it directly after the category in the same parent.
		/// </summary>
		private void CategoryToRow(XmlDocument document)
		{
			foreach (XmlNode node in document.SelectNodes("//category"))
			{
				XmlNode newNode = document.CreateNode(node.NodeType, "row", node.NamespaceURI);
				List<XmlNode> arrayTmp = new List<XmlNode>();
				foreach (XmlNode childNode in node.ChildNodes)
				{
					arrayTmp.Add(childNode);
				}
				foreach (XmlNode childNode in arrayTmp)
				{
					newNode.AppendChild(childNode);
				}
				List<XmlAttribute> attributes = new List<XmlAttribute>();
				foreach (XmlAttribute attribute in node.Attributes)
				{
					attributes.Add(attribute);
				}
				foreach (XmlAttribute attribute in attributes)
				{
					newNode.Attributes.Append(attribute);
				}
				XmlNode nodeParent = node.ParentNode;
				nodeParent.InsertAfter(newNode, node);
			}
		}

		/// <summary>
		/// For each tabs node under a view, reuses or creates a sections node under the view.
		/// Children of tabs that are not tab elements move straight into sections. Each tab then
		/// becomes a section carrying its children and attributes, appended after them in tab
		/// order.
		/// </summary>
		private void TabsToSections(XmlDocument document)
		{
			foreach (XmlNode node in document.SelectNodes("//view/tabs"))
			{
				XmlNode newNode = node.ParentNode.SelectSingleNode("sections");
				if (newNode == null)
				{
					newNode = document.CreateNode(node.NodeType, "sections", node.NamespaceURI);
					node.ParentNode.AppendChild(newNode);
				}
				List<XmlNode> arrayTmp = new List<XmlNode>();
				foreach (XmlNode childNode in node.ChildNodes)
				{
					if (childNode.Name != "tab")
					{
						arrayTmp.Add(childNode);
					}
				}
				foreach (XmlNode childNode in arrayTmp)
				{
					newNode.AppendChild(childNode);
				}
				foreach (XmlNode tabNode in node.SelectNodes("tab"))
				{
					XmlNode sectionNode = document.CreateNode(tabNode.NodeType, "section", tabNode.NamespaceURI);
					List<XmlNode> sectionArrayTmp = new List<XmlNode>();
					foreach (XmlNode childNode in tabNode.ChildNodes)
					{
						sectionArrayTmp.Add(childNode);
					}
					foreach (XmlNode childNode in sectionArrayTmp)
					{
						sectionNode.AppendChild(childNode);
					}
					List<XmlAttribute> sectionAtributes = new List<XmlAttribute>();
					foreach (XmlAttribute attribute in tabNode.Attributes)
					{
						sectionAtributes.Add(attribute);
					}
					foreach (XmlAttribute attribute in sectionAtributes)
					{
						sectionNode.Attributes.Append(attribute);
					}
					newNode.AppendChild(sectionNode);
				}
			}
		}

		private void CreateNodesLayouts(XmlDocument document)
		{
			foreach (XmlNode node in document.SelectNodes("//selection"))
			{
				CreateNodeLayout(node);
			}
			foreach (XmlNode node in document.SelectNodes("//view"))
			{
				CreateNodeLayout(node);
			}
			foreach (XmlNode node in document.SelectNodes("//section"))
			{
				CreateNodeLayout(node);
			}
			foreach (XmlNode node in document.SelectNodes("//level/prompt"))
			{
				CreateNodeLayout(node);
			}
		}
		/// <summary>
		/// Creates a Web layout under the node's layouts, creating layouts if absent. It gathers
		/// the attributes, filter and fixedData children and a fixed set of display attributes into
		/// the layout. filter is cloned, so the node keeps its own copy, while attributes and
		/// fixedData are moved.
		/// </summary>
		private void CreateNodeLayout(XmlNode node)
		{
			XmlNode layouts = node.SelectSingleNode("layouts");
			if (layouts == null)
			{
				layouts = node.OwnerDocument.CreateNode(node.NodeType, "layouts", node.NamespaceURI);
				node.AppendChild(layouts);
			}
			XmlNode layout = node.OwnerDocument.CreateNode(node.NodeType, "layout", node.NamespaceURI);
			layouts.AppendChild(layout);
			List<XmlNode> arrayTmp = new List<XmlNode>();
			foreach (XmlNode childNode in node.ChildNodes)
			{
				if (childNode.Name == "attributes" || childNode.Name == "filter" || childNode.Name == "fixedData")
				{
					if (childNode.Name == "filter")
					{
						arrayTmp.Add(childNode.Clone());
					}
					else
					{
						arrayTmp.Add(childNode);
					}
				}
			}
			foreach (XmlNode childNode in arrayTmp)
			{
				layout.AppendChild(childNode);
			}
			List<XmlAttribute> attributes = new List<XmlAttribute>();
			// A render attribute wins, unless its value is custom or empty; then an existing
			// customRender attribute overrides it. For example, render=custom with
			// customRender=MyGrid gives MyGrid, and render=Tabular gives Tabular whatever
			// customRender says. With no render, customRender=MyGrid gives MyGrid; with neither
			// attribute, no customRender is written.
			XmlAttribute customRenderAttr = node.OwnerDocument.CreateAttribute("customRender");
			customRenderAttr.Value = "";
			bool renderThemeClassInformed = false;
			if (node.Attributes["render"] != null)
			{
				customRenderAttr.Value = node.Attributes["render"].Value;
				attributes.Add(customRenderAttr);
				renderThemeClassInformed = true;
			}
			foreach (XmlAttribute attribute in node.Attributes)
			{
				if (attribute.Name == "gridHeight" || attribute.Name == "gridWidth" || attribute.Name == "checkGridConfigurable" || attribute.Name == "stateful" || attribute.Name == "attributeThemeClass" || attribute.Name == "attributeCellThemeClass" || attribute.Name == "labelThemeClass" || attribute.Name == "labelCellThemeClass" || attribute.Name == "gridThemeClass" || attribute.Name == "descriptionPosition")
				{
					attributes.Add(attribute);
				}
				else if (attribute.Name == "customRender")
				{
					if (customRenderAttr.Value == "custom" || customRenderAttr.Value == string.Empty)
					{
						customRenderAttr.Value = attribute.Value;
						// renderThemeClassInformed prevents a second add when render has already
						// put customRenderAttr in the list.
						if (!renderThemeClassInformed)
						{
							attributes.Add(customRenderAttr);
						}
					}
				}
			}
			// Appending the collected node attributes moves them off the source node. The list was
			// built first so that node.Attributes is not changed while it is enumerated.
			foreach (XmlAttribute attribute in attributes)
			{
				layout.Attributes.Append(attribute);
			}
			XmlAttribute platformAttr = node.OwnerDocument.CreateAttribute("platform");
			platformAttr.Value = "Web";
			layout.Attributes.Append(platformAttr);
		}

		private void NodesAttributesCodeToCodesNode(XmlDocument document)
		{
			foreach (XmlNode node in document.SelectNodes("//selection"))
			{
				NodeAttributesCodeToCodesNode(node);
			}
			foreach (XmlNode node in document.SelectNodes("//view"))
			{
				NodeAttributesCodeToCodesNode(node);
			}
			foreach (XmlNode node in document.SelectNodes("//section"))
			{
				NodeAttributesCodeToCodesNode(node);
			}
			foreach (XmlNode node in document.SelectNodes("//level/prompt"))
			{
				NodeAttributesCodeToCodesNode(node);
			}
		}
		/// <summary>
		/// Every mapping here uses an empty code name, so each node gets at most one code entry per
		/// type from these attributes.
		/// </summary>
		private void NodeAttributesCodeToCodesNode(XmlNode node)
		{
			NodeAttributeCodeToCodeNode(node, node, "startCode", "Start", "");
			NodeAttributeCodeToCodeNode(node, node, "refreshCode", "Refresh", "");
			NodeAttributeCodeToCodeNode(node, node, "formCode", "RefreshForm", "");
			NodeAttributeCodeToCodeNode(node, node, "loadCode", "Load", "");
			NodeAttributeCodeToCodeNode(node, node, "loadFormCode", "LoadForm", "");
			NodeAttributeCodeToCodeNode(node, node, "subrutinesCode", "Subroutine", "");
			NodeAttributeCodeToCodeNode(node, node, "eventsCode", "ControlEvent", "");
		}
		/// <summary>
		/// Moves the text of node's attributeName attribute into a code element with type codeType
		/// and name codeName, under mainNode's codes container. A matching existing code is reused,
		/// and the new text is added after its CDATA content on a new line. For example, existing A
		/// plus value B gives A\r\nB, while an empty existing section gives just B. The source
		/// attribute is not removed.
		/// </summary>
		private void NodeAttributeCodeToCodeNode(XmlNode mainNode, XmlNode node, string attributeName, string codeType, string codeName)
		{
			XmlNode newNode = mainNode.SelectSingleNode("codes");
			if (newNode == null)
			{
				// A new codes node stays detached until it has a child, so nodes without code
				// attributes get no empty codes element.
				newNode = mainNode.OwnerDocument.CreateNode(mainNode.NodeType, "codes", mainNode.NamespaceURI);
			}
			if (Global.AttributeValue(node, attributeName) != string.Empty)
			{
				XmlAttribute typeAttribute = null;
				XmlAttribute nameAttribute = null;
				XmlCDataSection xmlCDataSectionTmp = null;
				XmlNode tmpNode = mainNode.SelectSingleNode("codes/code[@type='" + codeType + "' and @name='" + codeName + "']");
				if (tmpNode == null)
				{
					tmpNode = mainNode.OwnerDocument.CreateNode(mainNode.NodeType, "code", mainNode.NamespaceURI);
					newNode.AppendChild(tmpNode);
				}
				else
				{
					typeAttribute = tmpNode.Attributes["type"];
					nameAttribute = tmpNode.Attributes["name"];
					// Only a first child that is a CDATA section is kept as prior text; any other
					// content is replaced when InnerXml is set below.
					XmlNode childNode = tmpNode.ChildNodes[0];
					if (childNode is XmlCDataSection)
					{
						xmlCDataSectionTmp = childNode as XmlCDataSection;
					}
				}
				if (typeAttribute == null)
				{
					typeAttribute = newNode.OwnerDocument.CreateAttribute("type");
					tmpNode.Attributes.Append(typeAttribute);
				}
				typeAttribute.Value = codeType;
				if (nameAttribute == null)
				{
					nameAttribute = newNode.OwnerDocument.CreateAttribute("name");
					tmpNode.Attributes.Append(nameAttribute);
				}
				nameAttribute.Value = codeName;
				if (xmlCDataSectionTmp == null)
				{
					xmlCDataSectionTmp = newNode.OwnerDocument.CreateCDataSection("");
				}
				tmpNode.InnerXml = "<![CDATA[" + xmlCDataSectionTmp.Value + (xmlCDataSectionTmp.Value != string.Empty ? "\r\n" : "") + Global.AttributeValue(node, attributeName) + "]]>";
			}
			// Appending a codes node that is already attached moves it to the last child position
			// of mainNode.
			if (newNode.ChildNodes.Count > 0)
			{
				mainNode.AppendChild(newNode);
			}
		}

		private void ChangeCategoryColumnsDependant(XmlDocument document)
		{
			foreach (XmlNode node in document.SelectNodes("//fixedDataAttributes"))
			{
				ChangeCategoryColumnsDependantAttribute(node);
			}
			foreach (XmlNode node in document.SelectNodes("//topFixedData"))
			{
				ChangeCategoryColumnsDependantAttribute(node);
			}
			foreach (XmlNode node in document.SelectNodes("//bottomFixedData"))
			{
				ChangeCategoryColumnsDependantAttribute(node);
			}
			foreach (XmlNode node in document.SelectNodes("//transaction/form"))
			{
				ChangeCategoryColumnsDependantAttribute(node);
			}
		}
		/// <summary>
		/// Normalizes the flag: false in any letter case becomes &lt;default&gt;, and any other
		/// present value becomes True. An absent attribute is left alone.
		/// </summary>
		private void ChangeCategoryColumnsDependantAttribute(XmlNode node)
		{
			if (node.Attributes["categoryColumnsDependant"] != null)
			{
				if (node.Attributes["categoryColumnsDependant"].Value.ToLower() == "false")
				{
					node.Attributes["categoryColumnsDependant"].Value = "<default>";
				}
				else
				{
					node.Attributes["categoryColumnsDependant"].Value = "True";
				}
			}
		}

		private void ChangeGridScrollToDefault(XmlDocument document)
		{
			foreach (XmlNode node in document.SelectNodes("//selection"))
			{
				// Only the exact value Enabled is reset; other gridScroll values are kept.
				if (node.Attributes["gridScroll"] != null && node.Attributes["gridScroll"].Value == "Enabled")
				{
					node.Attributes["gridScroll"].Value = "<default>";
				}
			}
		}

		private void ActionPreviousCode(XmlDocument document)
		{
			foreach (XmlNode node in document.SelectNodes("//action"))
			{
				// Only actions without a condition attribute and with a non-empty previousCode
				// change. Their text moves to actionPreviousCode, and previousCode is emptied.
				if (node != null && node.Attributes["condition"] == null && node.Attributes["previousCode"] != null && node.Attributes["previousCode"].Value != string.Empty)
				{
					XmlAttribute attrTmp = node.OwnerDocument.CreateAttribute("actionPreviousCode");
					attrTmp.Value = node.Attributes["previousCode"].Value;
					node.Attributes.Append(attrTmp);
					node.Attributes["previousCode"].Value = "";
				}
			}
		}

		private void SecurityContextToDefault(XmlDocument document)
		{
			// Only the first instance element in document order is examined.
			XmlNode node = document.SelectSingleNode("//instance");
			if (node.Attributes["securityContext"] != null && node.Attributes["securityContext"].Value == "Enabled")
			{
				node.Attributes["securityContext"].Value = "<default>";
			}
		}

		private void PromptForcedToPromptCallType(XmlDocument document)
		{
			foreach (XmlNode node in document.SelectNodes("//prompt"))
			{
				// Only prompts directly under an attribute or variable are converted. forced true
				// in any letter case becomes callType Rule on Control, and any other forced value
				// becomes Only Rule. A prompt without forced gets no callType.
				if (node.ParentNode.Name == "attribute" || node.ParentNode.Name == "variable")
				{
					if (node.Attributes["forced"] != null)
					{
						XmlAttribute attrTmp = node.OwnerDocument.CreateAttribute("callType");
						if (node.Attributes["forced"].Value.ToLower() == "true")
						{
							attrTmp.Value = "Rule on Control";
						}
						else
						{
							attrTmp.Value = "Only Rule";
						}
						node.Attributes.Append(attrTmp);
					}
				}
			}
		}

		/// <summary>
		/// Resets gridHeight to &lt;default&gt; on every prompt, selection and tab that has it,
		/// whatever its old value.
		/// </summary>
		private void GridHeightToDefault(XmlDocument document)
		{
			foreach (XmlNode node in document.SelectNodes("//prompt"))
			{
				if (node.Attributes["gridHeight"] != null)
				{
					node.Attributes["gridHeight"].Value = "<default>";
				}
			}
			foreach (XmlNode node in document.SelectNodes("//selection"))
			{
				if (node.Attributes["gridHeight"] != null)
				{
					node.Attributes["gridHeight"].Value = "<default>";
				}
			}
			foreach (XmlNode node in document.SelectNodes("//tab"))
			{
				if (node.Attributes["gridHeight"] != null)
				{
					node.Attributes["gridHeight"].Value = "<default>";
				}
			}
		}

		/// <summary>
		/// Works on the read instance's elements rather than raw XML. Each variable's SDT attribute
		/// is replaced by the result of ImportHelper.ReplaceGuidToSDTName, resolved against the
		/// instance's KB model.
		/// </summary>
		private void SDTTypeToString(PatternInstance instance)
		{
			foreach (PatternInstanceElement element in ((PatternBasePart)instance.PatternPart).SelectElements("//variable"))
			{
				element.Attributes["SDT"] = ImportHelper.ReplaceGuidToSDTName(((KBObject)instance).Model, (string)element.Attributes["SDT"]);
			}
		}

		/// <summary>
		/// For each level1 under a transaction form, appends to the form a grid whose
		/// columnAttributes child takes over level1's children. When the form also has
		/// level1BottomAttributes, its children move into a bottomAttributes node under the same
		/// grid.
		/// </summary>
		private void Level1NodeToGridNode(XmlDocument document)
		{
			foreach (XmlNode node in document.SelectNodes("//transaction/form/level1"))
			{
				XmlNode newNode = document.CreateNode(node.NodeType, "grid", node.NamespaceURI);
                XmlNode newChildNode = document.CreateNode(node.NodeType, "columnAttributes", node.NamespaceURI);
                List<XmlNode> arrayTmp = new List<XmlNode>();
                foreach (XmlNode childNode in node.ChildNodes)
				{
					arrayTmp.Add(childNode);
				}
				foreach (XmlNode childNode in arrayTmp)
				{
					newChildNode.AppendChild(childNode);
				}
				node.ParentNode.AppendChild(newNode);
				newNode.AppendChild(newChildNode);
				if (node.ParentNode.SelectSingleNode("level1BottomAttributes") != null)
				{
					XmlNode bottomNode = node.ParentNode.SelectSingleNode("level1BottomAttributes");
					XmlNode newBottomNode = document.CreateNode(node.NodeType, "bottomAttributes", node.NamespaceURI);
					arrayTmp = new List<XmlNode>();
					foreach (XmlNode childNode in bottomNode.ChildNodes)
					{
						arrayTmp.Add(childNode);
					}
					foreach (XmlNode childNode in arrayTmp)
					{
						newBottomNode.AppendChild(childNode);
					}
					newNode.AppendChild(newBottomNode);
				}
			}
		}

		/// <summary>
		/// A tab of type Grid gets a grid child whose columnAttributes holds all of the tab's
		/// previous children; other tab types are left alone.
		/// </summary>
		private void TabTypeGridToGridNode(XmlDocument document)
		{
			foreach (XmlNode node in document.SelectNodes("//transaction/form/tabs/tab"))
			{
				if (Global.AttributeValue(node, "type") == "Grid")
				{
					XmlNode newNode = document.CreateNode(node.NodeType, "grid", node.NamespaceURI);
					XmlNode newChildNode = document.CreateNode(node.NodeType, "columnAttributes", node.NamespaceURI);
					// The snapshot is taken before the grid is appended, so the new grid is not
					// moved into its own columnAttributes.
					List<XmlNode> arrayTmp = new List<XmlNode>();
					foreach (XmlNode childNode in node.ChildNodes)
					{
						arrayTmp.Add(childNode);
					}
					foreach (XmlNode childNode in arrayTmp)
					{
						newChildNode.AppendChild(childNode);
					}
					node.AppendChild(newNode);
					newNode.AppendChild(newChildNode);
				}
			}
		}
	}
}
