/*
 * Builds the display captions for action and row elements of a pattern instance by reading fixed
 * attribute keys from each element. ActionCaption forms a label from the element kind. Unless
 * Helper.Global.IsStandardPredefinedAction accepts the action's name, it then appends the call
 * type and its target, taking a "<default>" call type from the grandparent element. RowCaption
 * joins one short label per child element into a single line.
 */
using System;
using System.Windows.Forms;

using Artech.Packages.Patterns;

using Artech.Packages.Patterns.Custom;
using Artech.Packages.Patterns.Objects;

using Artech.Common.Framework;
using Artech.Common.Framework.Commands;

using Artech.Common.Helpers;

using Artech.Common.Collections;
using Artech.Common.Properties;

using Artech.Architecture.Common.Services;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.BL.Framework.Services;
using Artech.Architecture.UI.Framework.Packages;
using Artech.Architecture.UI.Framework.Services;

using Artech.Genexus.Common.Services;

using Attribute = Artech.Genexus.Common.Objects.Attribute;

using UI = Artech.Architecture.UI.Framework.Services.UIServices;

namespace SyriVia.Patterns.PXTools.Editor
{
	public static class EditorHelper
	{
		public static string ActionCaption(PatternInstanceElement element)
		{
			// Stays empty for element names not listed below, but the call-type suffix is still
			// appended to it.
			string caption = "";

			switch(element.Name)
			{
				case "action":
					caption = "Action: " + element.Attributes["name"];
					// The condition is shown only when present and non-empty: an action "Save"
					// with condition "&Mode = 1" reads "Action: Save [&Mode = 1]".
					if (element.Attributes["condition"] != null && (string)element.Attributes["condition"] != String.Empty)
						caption = caption + " [" + element.Attributes["condition"] + "]";
					break;
				case "call":
				case "conditionalCall":
				case "actionConditionalCall":
					caption = "Call: [" + element.Attributes["condition"] + "]";
					break;
				case "response":
					caption = "Response: [" + element.Attributes["responseValue"] + "]";
					break;
			}

			// For standard predefined actions the caption ends here, with no call-type suffix.
			if (element.Name == "action" && Helper.Global.IsStandardPredefinedAction((string)element.Attributes["name"]))
				return caption;

			string callType = (string)element.Attributes["callType"];
			string extraText = "";

			// A "<default>" call type is read from the grandparent element, so the element must
			// sit two levels below one that carries a callType attribute.
			if (callType == "<default>")
			{
				PatternInstanceElement parent = element.Parent.Parent;
				callType = (string)parent.Attributes["callType"];
			}

			switch (callType)
			{
				case "Call":
				case "Link":
				case "Submit":
				case "Prompt":
					KBObject obj = (KBObject)element.Attributes["gxObject"];
					if (obj!=null)
					{
						extraText = obj.Name;
					}
					break;
				case "External Link":
					// The external object may be stored as a KB object, whose name is shown, or as
					// plain text, which is shown as it is.
					if (element.Attributes["externalObject"] is KBObject)
					{
						KBObject extObj = element.Attributes["externalObject"] as KBObject;
						if (extObj!=null)
						{
							extraText = extObj.Name;
						}
					}
					else
					{
						extraText = (string)element.Attributes["externalObject"];
					}
					break;
				case "Subroutine":
					extraText = (string)element.Attributes["subroutine"];
					break;
			}

			// The space is added only for a non-empty target: call type "Call" with object
			// "CustomerView" gives " (Call CustomerView)", while "Link" with no gxObject gives "
			// (Link)".
			return caption + " (" + callType + (extraText != string.Empty ? " " : "") + extraText + ")";
		}

		public static string RowCaption(PatternInstanceElement element)
		{
			string caption = "Row (";
			bool first = true;
			string elem = null;

			// Every child except the first is preceded by ", ", and children with other names add
			// only that separator. For example, variable Mode, attribute CustomerId and action
			// Edit give "Row (Var: &Mode, Att: CustomerId, Act: Edit)", and no children give "Row
			// ()".
			foreach (PatternInstanceElement child in element.Children)
			{
				if (!first)
				{
					caption += ", ";
				}
				else
				{
					first = false;
				}
				elem = "";
				switch (child.Name)
				{
					case "variable":
					case "variableReference":
						caption += "Var: &";
						elem = (string)child.Attributes["name"];
						break;
					case "attribute":
						caption += "Att: ";
						// For attribute children the name key holds an Attribute object rather
						// than a string, so its Name is read.
						elem = ((Attribute)child.Attributes["name"]).Name;
						break;
					case "action":
					case "actionReference":
						caption += "Act: ";
						elem = (string)child.Attributes["name"];
						break;
				}
				if (elem!=null)
					caption += elem;
			}
			caption += ")";

			return caption;
		}
	}
}
