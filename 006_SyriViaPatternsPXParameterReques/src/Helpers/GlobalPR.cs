/*
 * Turns a pattern instance's level data and grid XML into generated source text. ObjectType and
 * LevelName load the instance only to read the level element that an InstanceObject points at.
 * SaveGridSubrutine walks a grid's attribute nodes and emits a For Each loop that builds one
 * &GridRow item per line. Each item goes into &GridRows and, with row selection, into
 * &SelectedRows. The GridEvents filter helpers emit one-line expressions that move a filter
 * variable to and from a character expression.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using SyriVia.Patterns.PXTools;
using SyriVia.Patterns.PXTools.Helper;
using SyriVia.Patterns.PXParameterRequest.Helpers;

using Artech.Architecture.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Engine;

namespace SyriVia.Patterns.PXParameterRequest.Helpers
{
	public static class GlobalPR
	{
		/// <summary>
		/// Maps the level's Type string to an ObjType by exact, case-sensitive match. Unknown
		/// strings and every non-level object give WebPanel: "Popup" gives Popup, but "popup" gives
		/// WebPanel.
		/// </summary>
		public static Global.ObjType ObjectType(InstanceObject instanceObject)
		{
			PXParameterRequestInstance instance = null;
			if(instanceObject.Instance != null)
			{
				instance = PXParameterRequestInstance.Load(instanceObject.Instance);
			}
			
			if(instanceObject.Object == PXParameterRequestObject.Level)
			{
				Global.ObjType result = Global.ObjType.WebPanel;
				LevelElement level = instance.GetElement<LevelElement>(instanceObject.Element);
				switch(level.Type)
				{
					case "Component":
						result = Global.ObjType.Component;
						break;
					case "List":
						result = Global.ObjType.List;
						break;
					case "Popup":
						result = Global.ObjType.Popup;
						break;
					case "Process":
						result = Global.ObjType.Process;
						break;
					case "Prompt":
						result = Global.ObjType.Prompt;
						break;
					case "Report":
						result = Global.ObjType.Report;
						break;
					case "Web Panel":
						result = Global.ObjType.WebPanel;
						break;										
				}
				return result;
			}
			return Global.ObjType.WebPanel;
		}
		
		/// <summary>
		/// Returns the name of the level element the InstanceObject points at, or an empty string
		/// when the object is not a level.
		/// </summary>
		public static string LevelName(InstanceObject instanceObject)
		{
			PXParameterRequestInstance instance = null;
			if(instanceObject.Instance != null)
			{
				instance = PXParameterRequestInstance.Load(instanceObject.Instance);
			}
			
			if(instanceObject.Object == PXParameterRequestObject.Level)
			{
				LevelElement level = instance.GetElement<LevelElement>(instanceObject.Element);
				return level.Name;
			}
			return "";
		}
		
		/// <summary>
		/// Returns the form text of the first button whose node name equals the action node's name,
		/// or an empty string when none matches.
		/// </summary>
		public static string FormActionToForm(XmlNode actionNode, ActionButtons buttonActions)
		{
			foreach(ActionButton ab in buttonActions)
			{
				if(ab.m_Node.NodeName() == actionNode.NodeName())
				{
					return ab.ToForm();
				}
			}
			return "";
		}
		
		/// <summary>
		/// Shorthand that reads the selection node's "attributes" child and emits the loop with no
		/// previous code and no selection condition.
		/// </summary>
		public static string SaveGridSubrutine(XmlNode selectionNode, string containerName, bool hasRowSelection, bool forceGridLoad)
		{
			return SaveGridSubrutine(selectionNode.SelectSingleNode("attributes"), containerName, hasRowSelection, forceGridLoad, "", "");
		}
		
		/// <summary>
		/// Builds the text line by line, ending each with CRLF, with body lines at indent 1 and
		/// nested lines at indent 2. The condition is used only when hasRowSelection is true. The
		/// literals "True" and "False" assign &amp;Selected directly, and any other text is wrapped
		/// in an If/Else that sets &amp;Selected.
		/// </summary>
		public static string SaveGridSubrutine(XmlNode attributesNode, string containerName, bool hasRowSelection, bool forceGridLoad, string previousCode, string condition)
		{
			string result = "";
			
			result += "For Each line\r\n";

			if(hasRowSelection && condition != string.Empty)
			{
				if(condition == "True")
				{
					result += TextFunctions.Indent("&Selected = Boolean.True",1) + "\r\n";
				}
				else if(condition == "False")
				{
					result += TextFunctions.Indent("&Selected = Boolean.False",1) + "\r\n";
				}
				else
				{
					result += TextFunctions.Indent("If " + condition,1) + "\r\n";
					result += TextFunctions.Indent("&Selected = Boolean.True",2) + "\r\n";
					result += TextFunctions.Indent("Else",1) + "\r\n";
					result += TextFunctions.Indent("&Selected = Boolean.False",2) + "\r\n";
					result += TextFunctions.Indent("EndIf",1) + "\r\n";
				}
			}
			
			// previousCode lands after &Selected is set and before the new &GridRow exists.
			if(previousCode != string.Empty)
			{
				result += TextFunctions.Indent(previousCode,1) + "\r\n";
			}
			
			// Example: containerName "Orders" gives "&GridRow = new OrdersSDT.OrdersSDTItem()".
			result += TextFunctions.Indent(string.Format("&GridRow = new {0}()", SDTItemType(containerName)),1) + "\r\n";

			if(hasRowSelection)
			{
				result += TextFunctions.Indent(string.Format("&GridRow.Selected = &Selected"),1) + "\r\n";
			}
			else
			{
				result += TextFunctions.Indent(string.Format("&GridRow.Selected = Boolean.False"),1) + "\r\n";
			}
            // Nodes named "attribute" keep their name as the field name. Any other node drops its
            // first character, so a node named &Total emits "&GridRow.Total = &Total".
            foreach (XmlNode attrNode in attributesNode.ChildNodes)
			{
				string actName = "";
				if (attrNode.Name == "attribute")
				{
					actName = attrNode.NodeName();
				}
				else
				{
					actName = attrNode.NodeName().Substring(1);
				}
                result += TextFunctions.Indent(string.Format("&GridRow.{0} = {1}", actName, attrNode.NodeName()), 1) + "\r\n";
			}
			if(hasRowSelection)
			{
				result += TextFunctions.Indent("If &Selected = Boolean.True",1) + "\r\n";
				result += TextFunctions.Indent("&SelectedRows.Add(&GridRow)",2) + "\r\n";
				result += TextFunctions.Indent("EndIf",1) + "\r\n";
			}
			
			result += TextFunctions.Indent("&GridRows.Add(&GridRow)",1) + "\r\n";
			result += "EndFor\r\n";
			return result;
		}
		
		/// <summary>
		/// Type names derive from containerName by suffix only, and SDTItemType joins the type and
		/// its Item name with a dot.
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
		/// Returns true only when the grid node has a direct "filter" child that itself has a
		/// direct "tabs" child.
		/// </summary>
		public static bool HasFilterTabs(XmlNode gridNode)
		{
			XmlNode filterNode = gridNode.SelectSingleNode("filter");
			if(filterNode != null)
			{
				XmlNode tabsNode = filterNode.SelectSingleNode("tabs");
				if(tabsNode != null)
				{
					return true;
				}
			}
			return false;
		}
		
		public static class GridWebForm
		{
			/// <summary>
			/// Matches only direct "attributes/attribute" children by name, so other node kinds
			/// under attributes never count.
			/// </summary>
			public static bool AttributePresentInGrid(string attrName, XmlNode Node)
			{
				foreach(XmlNode attrNode in Node.SelectNodes("attributes/attribute"))
				{
					if(attrNode.NodeName() == attrName)
					{
						return true;
					}
				}
				return false;
			}
		}
		
		
		public static class GridEvents
		{
			/// <summary>
			/// Same check as GridWebForm.AttributePresentInGrid.
			/// </summary>
			public static bool AttributePresentInGrid(string attrName, XmlNode Node)
			{
				foreach(XmlNode attrNode in Node.SelectNodes("attributes/attribute"))
				{
					if(attrNode.NodeName() == attrName)
					{
						return true;
					}
				}
				return false;
			}
			
			/// <summary>
			/// Prefixes "&amp;" when it is missing, so a node named Status yields
			/// "&amp;Status.FromString(expr)".
			/// </summary>
			public static string FilterVariableFromGridState(string charExp, XmlNode faNode)
			{
				string attName = faNode.NodeName();
				if(!attName.StartsWith("&"))
				{
					attName = "&" + attName;
				}
				return string.Format("{0}.FromString({1})", attName, charExp);
			}

			/// <summary>
			/// Reverse direction: assigns the variable's string form to charExp, cut to its first
			/// 1000 characters, e.g. "expr = Substr(&amp;Status.ToString(), 1, 1000)".
			/// </summary>
			public static string FilterVariableToGridState(string charExp, XmlNode faNode)
			{
				string attName = faNode.NodeName();
				if(!attName.StartsWith("&"))
				{
					attName = "&" + attName;
				}
				return string.Format("{0} = Substr({1}.ToString(), 1, 1000)", charExp, attName);
			}
			
		}
	}
}
