/*
 * Helpers for a work-with pattern generator: they classify generated objects, name their levels,
 * adjust pattern XML nodes and build code text. ObjectType and LevelName load the
 * PXWorkWithInstance behind an InstanceObject. They then walk from its element up the parent chain
 * (modes to selection, section or prompt, then to the level) to choose a result. The Fix and
 * Generate methods change XML nodes in place. SaveGridSubrutine returns, as one CRLF-separated
 * string, a routine that copies each line of Grid1 into &GridRows, with optional row matching,
 * selection tracking and business-component delete and new-row bookkeeping.
 */
using System;
using System.Collections;
using System.Xml;

using SyriVia.Patterns.PXTools;
using SyriVia.Patterns.PXTools.Helper;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.UI.Framework;
using Artech.Udm.Framework;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Parts;
using Artech.Packages.Patterns.Engine;
using Artech.Common.Properties;

namespace SyriVia.Patterns.PXWorkWith.Helpers
{
	/// <summary>
	/// Holds no state of its own; each method works on its arguments and on settings read from
	/// GlobalWorkWithConfig.Config.
	/// </summary>
	public static class GlobalWW
	{
		/// <summary>
		/// Maps a generated object to its ObjType. Selection-based kinds are split by the parent
		/// level's Type string. An unmatched Type string falls back to the WorkWithMain value.
		/// Unknown objects give NoDefaultObject.
		/// </summary>
		public static Global.ObjType ObjectType(Artech.Packages.Patterns.Engine.InstanceObject instanceObject)
		{
			// The instance is loaded only when the object carries one; the branches that look up
			// elements read it.
			PXWorkWithInstance instance = null;
			if (instanceObject.Instance != null)
			{
				instance = PXWorkWithInstance.Load(instanceObject.Instance);
			}
			if (instanceObject.Object == PXWorkWithObject.TabGrid)
			{
				return Global.ObjType.WorkWithSubordinate;
			}
			else if (instanceObject.Object == PXWorkWithObject.TabGridSDT)
			{
				return Global.ObjType.WorkWithSubordinateSDT;
			}
			else if (instanceObject.Object == PXWorkWithObject.TabTabular)
			{
				return Global.ObjType.Tabular;
			}
			else if (instanceObject.Object == PXWorkWithObject.Selection)
			{
				// The same four-way switch on the parent level's Type appears in the SDT branch
				// and the update-rows branch; only the family of returned values differs.
				Global.ObjType ret = Global.ObjType.WorkWithMain;
				SelectionElement grid = instance.GetElement<SelectionElement>(instanceObject.Element);
				LevelElement parent = grid.Parent;
				switch (parent.Type)
				{
					case "Query":
						ret = Global.ObjType.Query;
						break;
					case "Work With":
						ret = Global.ObjType.WorkWithMain;
						break;
					case "Component":
						ret = Global.ObjType.Component;
						break;
					case "Popup":
						ret = Global.ObjType.Popup;
						break;
				}
				return ret;
			}
			else if (instanceObject.Object == PXWorkWithObject.SelectionSDT)
			{
				Global.ObjType ret = Global.ObjType.WorkWithMain;
				SelectionElement grid = instance.GetElement<SelectionElement>(instanceObject.Element);
				LevelElement parent = grid.Parent;
				switch (parent.Type)
				{
					case "Query":
						ret = Global.ObjType.QuerySDT;
						break;
					case "Work With":
						ret = Global.ObjType.WorkWithMainSDT;
						break;
					case "Component":
						ret = Global.ObjType.ComponentSDT;
						break;
					case "Popup":
						ret = Global.ObjType.PopupSDT;
						break;
				}
				return ret;
			}
			else if (instanceObject.Object == PXWorkWithObject.PromptSDT)
			{
				return Global.ObjType.PromptSDT;
			}
			else if (instanceObject.Object == PXWorkWithObject.Prompt)
			{
				return Global.ObjType.Prompt;
			}
			else if (instanceObject.Object == PXWorkWithObject.View)
			{
				return Global.ObjType.View;
			}
			else if (instanceObject.Object == PXWorkWithObject.LevelController || instanceObject.Object == PXWorkWithObject.InstanceController)
			{
				return Global.ObjType.Controller;
			}
			else if (instanceObject.Object == PXWorkWithObject.SelectionExportExcel || instanceObject.Object == PXWorkWithObject.TabGridExportExcel || instanceObject.Object == PXWorkWithObject.PromptExportExcel)
			{
				return Global.ObjType.ExportProc;
			}
			else if (instanceObject.Object == PXWorkWithObject.SelectionChart || instanceObject.Object == PXWorkWithObject.TabGridChart || instanceObject.Object == PXWorkWithObject.PromptChart)
			{
				return Global.ObjType.ChartProc;
			}
			else if (instanceObject.Object == PXWorkWithObject.SelectionUpdateGridRowsProcedure )
			{
				Global.ObjType ret = Global.ObjType.WorkWithMain;
				// For the update-rows procedure the element is the modes node, so the level is two
				// parents up: modes to its SelectionElement, then to the LevelElement.
				ModesElement grid = instance.GetElement<ModesElement>(instanceObject.Element);
				LevelElement parent = ((SelectionElement)grid.Parent).Parent;
				switch (parent.Type)
				{
					case "Query":
						ret = Global.ObjType.QueryUpdateGridRows;
						break;
					case "Work With":
						ret = Global.ObjType.WorkWithMainUpdateGridRows;
						break;
					case "Component":
						ret = Global.ObjType.ComponentUpdateGridRows;
						break;
					case "Popup":
						ret = Global.ObjType.PopupUpdateGridRows;
						break;
				}
				return ret;
			}
			else if (instanceObject.Object == PXWorkWithObject.TabGridUpdateGridRowsProcedure)
			{
				return Global.ObjType.WorkWithSubordinateUpdateGridRows;
			}
			else if (instanceObject.Object == PXWorkWithObject.PromptUpdateGridRowsProcedure)
			{
				return Global.ObjType.PromptUpdateGridRows;
			}
			else
			{
				return Global.ObjType.NoDefaultObject;
			}
		}

		/// <summary>
		/// Returns the name of the level or tab a generated object belongs to. Tab objects use
		/// their Wcname unless it is "&lt;default&gt;". In that case the name two parents above
		/// their SectionsElement gets a two-digit section position appended. Selection,
		/// prompt-related, view and level-controller objects return a level name, and an unmatched
		/// object gives an empty string.
		/// </summary>
		public static string LevelName(Artech.Packages.Patterns.Engine.InstanceObject instanceObject)
		{
			PXWorkWithInstance instance = null;
			if (instanceObject.Instance != null)
			{
				instance = PXWorkWithInstance.Load(instanceObject.Instance);
			}
			if (instanceObject.Object == PXWorkWithObject.TabGrid || instanceObject.Object == PXWorkWithObject.TabTabular || instanceObject.Object == PXWorkWithObject.TabGridSDT)
			{
				SectionElement grid = instance.GetElement<SectionElement>(instanceObject.Element);
				if (grid.Wcname == "<default>")
				{
					SectionsElement sections = SectionParentSections(grid);
					Int32 idxSec = SectionIndex(grid);
					// Pads the 1-based index to two characters and turns the pad spaces into
					// zeros: 3 becomes "03", 12 stays "12", and 123 stays "123" because PadLeft
					// never shortens.
					string sufix = idxSec.ToString().PadLeft(2).Replace(" ", "0");
					// The prefix is the Name of the element two levels above the SectionsElement,
					// so a name Customer with section index 3 gives Customer03.
					return sections.Parent.Parent.Name + sufix;
				}
				else
				{
					return grid.Wcname;
				}
			}
			else if (instanceObject.Object == PXWorkWithObject.TabGridExportExcel || instanceObject.Object == PXWorkWithObject.TabGridChart || instanceObject.Object == PXWorkWithObject.TabGridUpdateGridRowsProcedure)
			{
				// These objects are generated from the tab grid's modes element, so the section is
				// reached through modes.Parent before the same naming rule is applied.
				ModesElement modes = instance.GetElement<ModesElement>(instanceObject.Element);
				SectionElement grid = (SectionElement)modes.Parent;
				if (grid.Wcname == "<default>")
				{
					SectionsElement sections = SectionParentSections(grid);
					Int32 idxSec = SectionIndex(grid);
					string sufix = idxSec.ToString().PadLeft(2).Replace(" ", "0");
					return sections.Parent.Parent.Name + sufix;
				}
				else
				{
					return grid.Wcname;
				}
			}
			else if (instanceObject.Object == PXWorkWithObject.Selection || instanceObject.Object == PXWorkWithObject.SelectionSDT)
			{
				SelectionElement grid = instance.GetElement<SelectionElement>(instanceObject.Element);
				LevelElement parent = grid.Parent;
				return parent.Name;
			}
			else if (instanceObject.Object == PXWorkWithObject.SelectionExportExcel || instanceObject.Object == PXWorkWithObject.SelectionChart || instanceObject.Object == PXWorkWithObject.SelectionUpdateGridRowsProcedure)
			{
				ModesElement modes = instance.GetElement<ModesElement>(instanceObject.Element);
				SelectionElement grid = (SelectionElement)modes.Parent;
				LevelElement parent = grid.Parent;
				return parent.Name;
			}
			else if (instanceObject.Object == PXWorkWithObject.Prompt || instanceObject.Object == PXWorkWithObject.PromptSDT)
			{
				PromptElement grid = instance.GetElement<PromptElement>(instanceObject.Element);
				// A prompt with an empty Name falls back to its parent level's name; the prompt's
				// chart, export and update-rows objects below use the parent level name directly.
				if (grid.Name != string.Empty)
				{
					return grid.Name;
				}
				else
				{
					return grid.Parent.Name;
				}
			}
			else if (instanceObject.Object == PXWorkWithObject.PromptChart || instanceObject.Object == PXWorkWithObject.PromptExportExcel || instanceObject.Object == PXWorkWithObject.PromptUpdateGridRowsProcedure)
			{
				ModesElement modes = instance.GetElement<ModesElement>(instanceObject.Element);
				PromptElement grid = (PromptElement)modes.Parent;
				LevelElement parent = grid.Parent;
				return parent.Name;
			}
			else if (instanceObject.Object == PXWorkWithObject.View)
			{
				ViewElement view = instance.GetElement<ViewElement>(instanceObject.Element);
				return view.Parent.Name;
			}
			else if (instanceObject.Object == PXWorkWithObject.LevelController || instanceObject.Object == PXWorkWithObject.InstanceController)
			{
				if (instanceObject.Object == PXWorkWithObject.LevelController)
				{
					LevelElement level = instance.GetElement<LevelElement>(instanceObject.Element);
					return level.Name;
				}
				else
				{
					// The instance controller is not tied to a level element, so its name comes
					// from the instance's transaction.
					return instance.Transaction.Name.Name;
				}
			}
			else
			{
				return "";
			}
		}

		/// <summary>
		/// Finds the SectionsElement that holds a section, whether the section sits directly in it
		/// or inside a DynamicTabsElement; any other parent type makes the cast throw.
		/// </summary>
		public static SectionsElement SectionParentSections(SectionElement section)
		{
			SectionsElement ret = null;
			if (section.Parent is SectionsElement)
			{
				ret = (SectionsElement)section.Parent;
			}
			else
			{
				DynamicTabsElement parent = (DynamicTabsElement)section.Parent;
				ret = parent.Parent;
			}
			return ret;
		}

		/// <summary>
		/// Gives the 1-based position of a section among its SectionsElement items, each plain
		/// section and each DynamicTabsElement counting as one slot. The count rises past every
		/// item that is not the target. It stops at the equal plain section or at the dynamic tabs
		/// whose Section is the target. Items [A, tabs wrapping B, C] give 1 for A, 2 for B and 3
		/// for C. A section never found yields the item count plus one.
		/// </summary>
		public static Int32 SectionIndex(SectionElement section)
		{
			SectionsElement sections = SectionParentSections(section);
			Int32 ret = 1;
			foreach (IPXWorkWithInstanceElement item in sections.Items)
			{
				if (item is SectionElement)
				{
					SectionElement sec = ((SectionElement)item);
					if (section != sec)
					{
						ret++;
						continue;
					}
					else
					{
						break;
					}
				}
				else
				{
					DynamicTabsElement sec = (DynamicTabsElement)item;
					if (section == sec.Section)
					{
						break;
					}
					else
					{
						ret++;
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// Reads modesTarget from the first child of the node's owning document; when that value is
		/// "&lt;default&gt;" the configured ModesTarget template is kept.
		/// </summary>
		public static string ModeTarget(XmlNode node)
		{
			string ret = GlobalWorkWithConfig.Config.Template("ModesTarget");
			if (Global.AttributeValue(node.OwnerDocument.FirstChild, "modesTarget") != "<default>")
			{
				ret = Global.AttributeValue(node.OwnerDocument.FirstChild, "modesTarget");
			}
			return ret;
		}

		/// <summary>
		/// True when every child is one of the six listed element kinds; the first other kind ends
		/// the loop with false, and a node with no children gives true.
		/// </summary>
		public static bool ValidateAttributeChildsForColumns(XmlNode attributesNode)
		{
			bool ret = true;
			foreach (XmlNode attribute in attributesNode.ChildNodes)
			{
				if (attribute.Name != "variable" && attribute.Name != "attribute" && attribute.Name != "variableReference" && attribute.Name != "label" && attribute.Name != "action" && attribute.Name != "actionReference")
				{
					ret = false;
					break;
				}
			}
			return ret;
		}

		/// <summary>
		/// True as soon as one non-label child has a non-empty description from
		/// Global.NodeDescription; with no such child, or no children at all, the result is false.
		/// </summary>
		public static bool ValidateAttributeChildsForTitle(XmlNode attributesNode)
		{
			bool ret = false;
			foreach (XmlNode attribute in attributesNode.ChildNodes)
			{
				if (attribute.Name != "label" && Global.NodeDescription(attribute) != string.Empty)
				{
					ret = true;
					break;
				}
			}
			return ret;
		}

		/// <summary>
		/// For each action under actions/action that ChangePreProgrammedAction accepts, sets the
		/// modes attribute named after that action to "false"; without a modes child nothing
		/// changes.
		/// </summary>
		public static void FixPreProgrammedActions(XmlNode node)
		{
			if (node != null)
			{
				XmlNode modesNode = node.SelectSingleNode("modes");
				if (modesNode != null)
				{
					foreach (XmlNode actionNode in node.SelectNodes("actions/action"))
					{
						if (ChangePreProgrammedAction(node, actionNode))
						{
							modesNode.Attributes[Global.NodeName(actionNode)].Value = "false";
						}
					}
				}
			}
		}

		/// <summary>
		/// Marks grid attribute nodes readOnly="true" according to the transaction's root level; a
		/// null transaction leaves the node unchanged.
		/// </summary>
		public static void FixReadOnlyGridAttributes(XmlNode node, Transaction transaction)
		{
			if (transaction != null)
			{
				// Only a key made of exactly one attribute whose Autonumber property reads "True"
				// triggers this; names are compared after ToLower, so case is ignored.
				if (transaction.Structure.Root.PrimaryKey.Count == 1 && transaction.Structure.Root.PrimaryKey[0].Attribute.GetPropertyValueString("Autonumber") == "True")
				{
					foreach (XmlNode attributeNode in node.SelectNodes("attributes/attribute"))
					{
						if (Global.NodeName(attributeNode).ToLower() == transaction.Structure.Root.PrimaryKey[0].Name.ToLower())
						{
							Global.SetAttributeValue(attributeNode, "readOnly", "true");
						}
					}
				}
				// Every grid attribute matching a root attribute that is inferred, redundant or
				// has a formula is also made read-only, independent of the key check above.
				foreach (XmlNode attributeNode in node.SelectNodes("attributes/attribute"))
				{
					foreach (TransactionAttribute trnAttribute in transaction.Structure.Root.Attributes)
					{
						if (Global.NodeName(attributeNode).ToLower() == trnAttribute.Name.ToLower())
						{
							if (trnAttribute.IsInferred || trnAttribute.IsRedundant || trnAttribute.Attribute.Formula != null)
							{
								Global.SetAttributeValue(attributeNode, "readOnly", "true");
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Renames parameters used by in-grid actions, links or prompts so they refer to the grid
		/// copy of a value. A parameter Price found among the layout's grid attributes becomes
		/// &amp;PriceGrid, the same form GenerateGridAttributeInternalName writes into
		/// internalName.
		/// </summary>
		public static void FixInGridActionsAndLinkParameters(XmlNode mainNode, XmlNode layoutNode)
		{
			foreach (XmlNode param in mainNode.SelectNodes("*//parameter"))
			{
				// Upper-cased names of the layout's grid attributes, so the membership test below
				// ignores case.
				ArrayList attrList = new ArrayList();
				foreach (XmlNode attrNode in layoutNode.SelectNodes("attributes/attribute"))
				{
					attrList.Add(Global.NodeName(attrNode).ToUpper());
				}
				// A parameter qualifies inside an action whose inGrid is true, inside any link, or
				// inside a prompt that itself lies under both an attribute and an attributes node.
				if ((Global.HasParentNode(param, "action") && Global.AttributeValue(Global.ParentNode(param, "action"), "inGrid").ToLower() == "true") ||
					Global.HasParentNode(param, "link") ||
					(Global.HasParentNode(param, "prompt") &&
					Global.HasParentNode(Global.ParentNode(param, "prompt"), "attribute") &&
					Global.HasParentNode(Global.ParentNode(param, "prompt"), "attributes")))
				{
					if (attrList.Contains(Global.NodeName(param).ToUpper()))
					{
						param.Attributes["name"].Value = "&" + Global.NodeName(param) + "Grid";
					}
				}
			}
		}

		/// <summary>
		/// Adds internalName="&amp;NameGrid" to each grid attribute node. The attribute is created
		/// from the owning document so it can be appended there. Appending a same-named attribute
		/// replaces the earlier one, so repeated calls do not duplicate it.
		/// </summary>
		public static void GenerateGridAttributeInternalName(XmlNode node)
		{
			foreach (XmlNode attrNode in node.SelectNodes("attributes/attribute"))
			{
				XmlAttribute attribute = node.OwnerDocument.CreateAttribute("internalName");
				attribute.Value = "&" + Global.NodeName(attrNode) + "Grid";
				attrNode.Attributes.Append(attribute);
			}
		}

		/// <summary>
		/// True only when the configuration lists the action name as pre-programmed, the node has a
		/// modes child, and GridModes reports that mode enabled; every other path returns false.
		/// </summary>
		public static bool ChangePreProgrammedAction(XmlNode node, XmlNode actionNode)
		{
			string actName = Global.NodeName(actionNode);
			if (GlobalWorkWithConfig.Config.IsPreProgrammedAction(actName))
			{
				XmlNode modesNode = node.SelectSingleNode("modes");
				if (modesNode != null)
				{
					if (GridModes.IsModeEnabled(actName, modesNode))
					{
						return true;
					}
					else
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Matches by node identity, checking buttons before images, and returns the HTML of the
		/// first action built from this exact XmlNode; no match gives an empty string.
		/// </summary>
		public static string FormActionToHtml(XmlNode actionNode, ActionButtons buttonActions, ImageActions imageActions)
		{
			foreach (ActionButton action in buttonActions)
			{
				if (action.m_Node == actionNode)
				{
					return action.ToHtml();
				}
			}
			foreach (ImageAction action in imageActions)
			{
				if (action.m_Node == actionNode)
				{
					return action.ToHtml();
				}
			}
			return "";
		}

		/// <summary>
		/// Unlike FormActionToHtml, this compares node names instead of node identity and searches
		/// buttons only.
		/// </summary>
		public static string FormActionToForm(XmlNode actionNode, ActionButtons buttonActions)
		{
			foreach (ActionButton action in buttonActions)
			{
				if (Global.NodeName(action.m_Node) == Global.NodeName(actionNode))
				{
					return action.ToForm();
				}
			}
			return "";
		}

		/// <summary>
		/// Takes the layout's attributes child and passes empty previous code and condition to the
		/// full overload.
		/// </summary>
		public static string SaveGridSubrutine(XmlNode layoutNode, string containerName, bool hasRowSelection, bool useGridSDT, bool forceGridLoad, bool trnAsBC, Transaction transaction, XmlNodeList parametersNode)
		{
			XmlNode attributesNode = layoutNode.SelectSingleNode("attributes");
			return SaveGridSubrutine(attributesNode, containerName, hasRowSelection, useGridSDT, forceGridLoad, "", "", trnAsBC, transaction, parametersNode);
		}

		/// <summary>
		/// Used for an SDT grid without business component: useGridSDT is true and trnAsBC false,
		/// so the block that reads the transaction and parameters never runs with these nulls.
		/// </summary>
		public static string SaveGridSubrutine(XmlNode attributesNode, string containerName, bool hasRowSelection, bool forceGridLoad, string previousCode, string condition)
		{
			return SaveGridSubrutine(attributesNode, containerName, hasRowSelection, true, forceGridLoad, previousCode, condition, false, null, null);
		}

		/// <summary>
		/// Emits the preamble (new-row decrement, &amp;SelectedRows reset, backup of each variable
		/// column) and then a For Each Line In Grid1 loop. Each pass sets &amp;Selected, inserts
		/// previousCode, obtains &amp;GridRow, copies the columns and adds the row. After EndFor
		/// the variables are restored and, with forceGridLoad, selected rows are gathered.
		/// </summary>
		public static string SaveGridSubrutine(XmlNode attributesNode, string containerName, bool hasRowSelection, bool useGridSDT, bool forceGridLoad, string previousCode, string condition, bool trnAsBC, Transaction transaction, XmlNodeList parametersNode)
		{
			string ret = "";
			 
			// Indent depth for statements inside the grid loop; it becomes 2 when the trnAsBC
			// block wraps the column copies in If &AddRow.
			int index = 1;
			if (trnAsBC)
			{
				// The decrement set here is later subtracted from a non-zero &RowNewId; it starts
				// as 1 only when GridNewLinesPosition is First and &RowNewIdDelete is positive.
				if (GlobalWorkWithConfig.Config.Form("GridNewLinesPosition") == "First")
				{
					ret = ret + "If &RowNewIdDelete > 0\r\n" + TextFunctions.Indent("&RowNewIdDecrement = 1", 1) + "\r\n" +
					            "Else\r\n" + TextFunctions.Indent("&RowNewIdDecrement = 0", 1) + "\r\n" +
					            "EndIf\r\n";
				}
				else
				{
					ret = ret + "&RowNewIdDecrement = 0\r\n";
				}
			}
			if (hasRowSelection)
			{
				if (useGridSDT)
				{
					ret = ret + "&SelectedRows = new()\r\n";
				}
			}
			// Saves each variable column before the loop so its value can be put back after
			// EndFor; a variable &Qty gives &QtySGRAux = &Qty, Substring(1) dropping the first
			// character.
			foreach (XmlNode attribute in attributesNode.SelectNodes("variable"))
			{
				ret = ret + string.Format("&{0}SGRAux = {1}", Global.NodeName(attribute).Substring(1), Global.NodeName(attribute)) + "\r\n";
			} 
			ret = ret + "For Each Line In Grid1\r\n";
			if (hasRowSelection)
			{
				// "True" or "False" emits a constant assignment, any other non-empty text becomes
				// an If expression choosing &Selected, and an empty condition emits nothing.
				if (condition != string.Empty)
				{
					if (condition == "True")
					{
						ret = ret + TextFunctions.Indent("&Selected = Boolean.True", 1) + "\r\n";
					}
					else if (condition == "False")
					{
						ret = ret + TextFunctions.Indent("&Selected = Boolean.False", 1) + "\r\n";
					}
					else
					{
						ret = ret + TextFunctions.Indent("If " + condition, 1) + "\r\n";
						ret = ret + TextFunctions.Indent("&Selected = Boolean.True", 2) + "\r\n";
						ret = ret + TextFunctions.Indent("Else", 1) + "\r\n";
						ret = ret + TextFunctions.Indent("&Selected = Boolean.False", 2) + "\r\n";
						ret = ret + TextFunctions.Indent("EndIf", 1) + "\r\n";
					}
				}
			}
			if (previousCode != string.Empty)
			{
				ret = ret + TextFunctions.Indent(previousCode, 1) + "\r\n";
			}

			// The loop first searches &GridRows for a row whose load-control columns equal the
			// current line, so a matching row is reused and not appended a second time.
			if (forceGridLoad)
			{
				string cond = "";
				foreach (XmlNode attribute in attributesNode.SelectNodes("*[name()!='variableReference']"))
				{
					// Visible, editable variables are left out of the match; other columns join it
					// only when gridLoadControl is true.
					if (attribute.Name == "variable" && Global.AttributeValue(attribute, "visible").ToLower() == "true" && Global.AttributeValue(attribute, "readOnly").ToLower() == "false")//  if variable visibale, doesnt need to be equal
					{ }
					else if (Global.AttributeValue(attribute, "gridLoadControl").ToLower() == "true")
					{
						string itemName = "";
						if (attribute.Name == "attribute")
							itemName = Global.NodeName(attribute);
						else
							itemName = Global.NodeName(attribute).Substring(1);
						// Terms are joined by .AND. and a line break; the first is not indented
						// and later ones get index + 1 levels, here 2. CustomerId and &Qty give
						// "&GridRow.CustomerId = CustomerId .AND." then an indented "&GridRow.Qty
						// = &Qty".
						cond = cond + (cond == string.Empty ? "" : " .AND. \r\n") +
							TextFunctions.Indent(string.Format("&GridRow.{0} = {1}", itemName, Global.NodeName(attribute)), (cond == string.Empty ? 0 : index + 1));
					}
				}
				ret = ret + TextFunctions.Indent("&FoundGridRow = False", 1) + "\r\n";
				// With no matching columns there is nothing to search on, so a new row is always
				// created and &FoundGridRow stays False, letting the later If Not &FoundGridRow
				// append it.
				if (cond != string.Empty)
				{
					ret = ret + TextFunctions.Indent("For &GridRow in &GridRows", 1) + "\r\n" + 
								TextFunctions.Indent("// Will Restore with the Collection element that match each non editable Column Saved with the actual Values.", 2) + "\r\n";
					ret = ret + TextFunctions.Indent("If " + cond, 2) + "\r\n";
					ret = ret + TextFunctions.Indent("&FoundGridRow = True", 3) + "\r\n";
					ret = ret + TextFunctions.Indent("Exit", 3) + "\r\n";
					ret = ret + TextFunctions.Indent("EndIf", 2) + "\r\n";
					ret = ret + TextFunctions.Indent("EndFor", 1) + "\r\n";
					ret = ret + TextFunctions.Indent("If not &FoundGridRow", 1) + "\r\n";
					ret = ret + TextFunctions.Indent("&GridRow = new()", 2) + "\r\n";
					ret = ret + TextFunctions.Indent("EndIf", 1) + "\r\n";
				}
				else
				{
					ret = ret + TextFunctions.Indent("&GridRow = new()", 1) + "\r\n";
				}
			}
			else
			{
				ret = ret + TextFunctions.Indent("&GridRow = new()", 1) + "\r\n";
			}
			if (hasRowSelection)
			{
				ret = ret + TextFunctions.Indent("&GridRow.Selected = &Selected", 1) + "\r\n";
			}
			if (trnAsBC)
			{
				// &AddRow starts True. A row under &IsInDelete whose key read-only values equal
				// the delete values and whose &RowNewId equals &RowNewIdDelete is treated as the
				// pending delete.
				string ifCond = "&AddRow = True\r\nIf &IsInDelete and (";


				string attrCond = "";
				foreach (Artech.Genexus.Common.Parts.TransactionAttribute item in transaction.Structure.Root.PrimaryKey)
				{
					attrCond = attrCond + (attrCond == string.Empty ? "" : " .AND. \r\n\t") +
						string.Format("&{0}ReadOnly = &{0}Delete", item.Name);
				}
				// In that case a row with empty &RowNewId toggles its mode between Delete and
				// Update, while a new row is dropped and sets the decrement, 0 when new lines go
				// first and 1 otherwise; unmatched rows keep &RowMode.
				ifCond = ifCond + attrCond + " .AND.\r\n   &RowNewId = &RowNewIdDelete)\r\n   If &RowNewId.IsEmpty()\r\n      If &RowMode <> TrnMode.Delete\r\n         &GridRow.Mode = TrnMode.Delete\r\n      Else\r\n         &GridRow.Mode = TrnMode.Update\r\n      EndIf\r\n   Else\r\n      &RowNewIdDecrement = " + (GlobalWorkWithConfig.Config.Form("GridNewLinesPosition") == "First" ? "0" : "1") + "\r\n      &AddRow            = False\r\n   EndIf\r\n   &IsInDelete = False\r\nElse\r\n   &GridRow.Mode = &RowMode\r\n";
				// The empty-row test is considered only when the key is not a single attribute
				// with Autonumber "True".
				bool checkEmptyRows = transaction.Structure.Root.PrimaryKey.Count != 1 || transaction.Structure.Root.PrimaryKey[0].Attribute.GetPropertyValueString("Autonumber") != "True";
				if (checkEmptyRows)
				{
					checkEmptyRows = false;
					// It is then kept only if some key attribute appears among the grid columns
					// visible and not read-only; the scan stops at the first such key.
					foreach (TransactionAttribute attr in transaction.Structure.Root.PrimaryKey)
					{
						foreach (XmlNode node in attributesNode)
						{
							if (Global.NodeName(node) == attr.Name)
							{
								// The key is checked against "readOnly", like other checks in this
								// class. The lookup key passed to AttributeValue decides which XML
								// attribute is matched.
								if (Global.AttributeValue(node, "visible").ToLower() == "true" && Global.AttributeValue(node, "readOnly").ToLower() == "false")
								{
									checkEmptyRows = true;
								}
								break;
							}
						}
						if (checkEmptyRows)
						{
							break;
						}
					}
				}
				if (checkEmptyRows)
				{
					// Each key adds " and" plus an indented &KeyGrid.IsEmpty() line, so with
					// &DeleteEmptyRecords a row whose key grid values are all empty is not added.
					string addRowCond = "";
					foreach (TransactionAttribute attr in transaction.Structure.Root.PrimaryKey)
					{
						addRowCond = addRowCond + " and " + "\r\n" + TextFunctions.Indent(string.Format("&{0}Grid.IsEmpty()", attr.Name), 2) + "\r\n";
					}
					ifCond = ifCond + "   If &DeleteEmptyRecords" + addRowCond + "      &AddRow = False\r\n   EndIf\r\n";
				}
				ifCond = ifCond + "EndIf\r\nIf &AddRow\r\n";
				// Inside If &AddRow each key's read-only value is copied. NewId keeps 0 and
				// reduces other ids by the decrement, so &RowNewId 5 with decrement 1 gives NewId
				// 4.
				foreach (TransactionAttribute attr in transaction.Structure.Root.PrimaryKey)
				{
					ifCond = ifCond + TextFunctions.Indent(string.Format("&GridRow.{0}ReadOnly = &{0}ReadOnly", attr.Name), 1) + "\r\n";
				}
				ifCond = ifCond + TextFunctions.Indent("If &RowNewId = 0\r\n" +
					"   &GridRow.NewId = &RowNewId\r\n" +
					"Else\r\n" +
					"   &GridRow.NewId = &RowNewId - &RowNewIdDecrement\r\n" +
					"EndIf\r\n" +
					"&GridRow.NewLotId  = &RowNewLotId\r\n" +
					"&GridRow.NewLotOrd = &RowNewLotOrd", 1) + "\r\n";
				// Instanced parameters not starting with & are copied from their & variables, as
				// are filter attributes marked assignInBusinessComponent under the attributes
				// node's parent.
				foreach (XmlNode parameterNode in parametersNode)
				{
					if (!Global.NodeName(parameterNode).StartsWith("&"))
					{
						if (Global.AttributeValue(parameterNode, "instanced").ToLower() == "true")
						{
							string name = Global.NodeName(parameterNode);
							ifCond = ifCond + TextFunctions.Indent(string.Format("&GridRow.{0} = {1}", name, "&" + name), 1) + "\r\n";
						}
					}
				}
				foreach (XmlNode attr in attributesNode.ParentNode.SelectNodes("filter//attribute"))
				{
					if (Global.AttributeValue(attr, "assignInBusinessComponent").ToLower() == "true")
					{
						string name = Global.NodeName(attr);
						ifCond = ifCond + TextFunctions.Indent(string.Format("&GridRow.{0} = {1}", name, "&" + name), 1) + "\r\n";
					}
				}
				// The block is indented one level inside the loop, and index becomes 2 so the
				// column copies fall inside If &AddRow, closed by the EndIf emitted after
				// &GridRows.Add.
				ret = ret + TextFunctions.Indent(ifCond, 1);
				index = index + 1;
			}
			foreach (XmlNode attribute in attributesNode.SelectNodes("*[name()!='variableReference']"))
			{
				// Non-attribute columns are always copied, attribute columns only when readOnly is
				// "false". With trnAsBC an attribute reads its grid variable, e.g. &GridRow.Price
				// = &PriceGrid. Variables drop their first character for the row field name.
				if (attribute.Name != "attribute" || Global.AttributeValue(attribute, "readOnly").ToLower() == "false")
				{
					string itemName = "";
					string valueName = Global.NodeName(attribute);
					if (attribute.Name == "attribute")
					{
						itemName = Global.NodeName(attribute);
						if (trnAsBC)
						{
							valueName = "&" + valueName + "Grid";
						}
					}
					else
					{
						itemName = Global.NodeName(attribute).Substring(1);
					}
					ret = ret + TextFunctions.Indent(string.Format("&GridRow.{0} = {1}", itemName, valueName), index) + "\r\n";
					 
				}
			}
			if (hasRowSelection)
			{
				// Without forceGridLoad selected rows are collected inside the loop; with it they
				// are gathered after EndFor by scanning &GridRows for Selected rows.
				if (useGridSDT && !forceGridLoad)
				{
					ret = ret + TextFunctions.Indent("If &Selected = Boolean.True", index) + "\r\n";
					ret = ret + TextFunctions.Indent("&SelectedRows.Add(&GridRow)", index+1) + "\r\n";
					ret = ret + TextFunctions.Indent("EndIf", index) + "\r\n";
				}
			}
			// Wraps the add in If Not &FoundGridRow one indent deeper, so rows found in &GridRows
			// are not appended again; index is restored right after.
			if (forceGridLoad)
			{
				ret = ret + TextFunctions.Indent("If Not &FoundGridRow", index) + "\r\n";
				index = index + 1;
			}
			ret = ret + TextFunctions.Indent("&GridRows.Add(&GridRow)", index) + "\r\n";

			if (forceGridLoad)
			{
				index = index - 1;
				ret = ret + TextFunctions.Indent("EndIf", index) + "\r\n";
			}
			if (trnAsBC)
			{
				ret = ret + TextFunctions.Indent("EndIf", 1) + "\r\n";
			}
			ret = ret + "EndFor\r\n";
			foreach (XmlNode attribute in attributesNode.SelectNodes("variable"))
			{
				ret = ret + string.Format("{1} = &{0}SGRAux", Global.NodeName(attribute).Substring(1), Global.NodeName(attribute)) + "\r\n";
			} 
			if (hasRowSelection)
			{
				if (useGridSDT)
				{
					if (forceGridLoad)
					{
						// index is raised only to indent this block's body and lowered again
						// afterward; the For and EndFor lines themselves start at column zero.
						index = index + 1;
						ret = ret + "For &GridRow in &GridRows\r\n";
						ret = ret + TextFunctions.Indent("If &GridRow.Selected = Boolean.True", index) + "\r\n";
						ret = ret + TextFunctions.Indent("&SelectedRows.Add(&GridRow)", index+1) + "\r\n";
						ret = ret + TextFunctions.Indent("EndIf", index) + "\r\n";
						ret = ret + "EndFor\r\n";
						index = index - 1;
					}
				}
			}

			return ret;
		}

		/// <summary>
		/// Appends SDT to the container name: Grid1 gives Grid1SDT, and SDTItemType then gives
		/// Grid1SDT.Grid1SDTItem.
		/// </summary>
		public static string SDTType(string containerName)
		{
			return containerName + "SDT";
		}

		public static string SDTItemType(string containerName)
		{
			return SDTType(containerName) + "." + SDTType(containerName) + "Item";
		}

		/// <summary>
		/// True only when the grid node has a filter child that itself has a tabs child.
		/// </summary>
		public static bool HasFilterTabs(XmlNode gridNode)
		{
			XmlNode filterNode = gridNode.SelectSingleNode("filter");
			if (filterNode != null)
			{
				XmlNode tabsNode = filterNode.SelectSingleNode("tabs");
				if (tabsNode != null)
				{
					return true;
				}
			}
			return false;
		}

		/////////////////
		/// Other methods
		/////////////////

		public static PatternInstance GetPatternInstance(PXWorkWithInstance instance)
		{
			return instance.PatternInstace;
		}

		public static class GridWebForm
		{
			/// <summary>
			/// Exact, case-sensitive comparison of each attributes/attribute child's name;
			/// GridEvents repeats the same check.
			/// </summary>
			public static bool AttributePresentInGrid(string attrName, XmlNode Node)
			{
				foreach (XmlNode nodo in Node.SelectNodes("attributes/attribute"))
				{
					if (Global.NodeName(nodo) == attrName)
						return true;
				}
				return false;
			}
		}

		public static class GridEvents
		{
			public static bool AttributePresentInGrid(string attrName, XmlNode Node)
			{
				foreach (XmlNode nodo in Node.SelectNodes("attributes/attribute"))
				{
					if (Global.NodeName(nodo) == attrName)
						return true;
				}
				return false;
			}

			/// <summary>
			/// Emits a call filling the filter variable from a character expression; a missing
			/// leading &amp; is added, so Country and &amp;Country both give
			/// &amp;Country.FromString(expr).
			/// </summary>
			public static string FilterVariableFromGridState(string charExp, XmlNode faNode)
			{
				string varName = Global.NodeName(faNode);
				if (!(varName.StartsWith("&")))
				{
					varName = "&" + varName;
				}
				return string.Format("{0}.FromString({1})", varName, charExp);
			}

			/// <summary>
			/// Emits the reverse assignment: character variables are cut to their first 1000
			/// characters with Substr, other types use ToString(), e.g. a numeric &amp;Year gives
			/// expr = &amp;Year.ToString().
			/// </summary>
			public static string FilterVariableToGridState(string charExp, XmlNode faNode, KBModel model)
			{
				string varName = Global.NodeName(faNode);
				if (!(varName.StartsWith("&")))
				{
					varName = "&" + varName;
				}
				if (Global.NodeDataType(faNode, model) == Artech.Genexus.Common.eDBType.CHARACTER)
				{
					return string.Format("{0} = Substr({1}, 1, 1000)", charExp, varName);
				}
				else
				{
					return string.Format("{0} = {1}.ToString()", charExp, varName);
				}
			}
		}
	}
}
