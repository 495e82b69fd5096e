/*
 * Static helpers that rewrite a pattern instance's XML in place. They rename parameters and
 * variables, strip GUID prefixes from object references, move descriptions into position-specific
 * attributes, and expand subroutine calls and standard commands inside code text. Code text lives
 * either in attributes of action-like elements or in CDATA sections under codes/code. Most
 * rewrites pass that text through CommandCode.Parse with a search string and its replacement. The
 * passes interact: ActionsMultirowToFlowController changes saveRows, so AttributesToGridRow skips
 * any action it has already converted.
 */
using System;
using System.Xml;
using Artech.Genexus.Common.Objects;
using Artech.Common.Helpers.Strings;
using Artech.Architecture.Common.Objects;
using System.Collections;

namespace SyriVia.Patterns.PXTools.Helper
{
	/// <summary>
	/// Has only static methods; the empty public constructor gives an instance with no state, so
	/// callers use the methods through the type.
	/// </summary>
	public class XmlFix
	{
		public XmlFix()
		{
		}

		/// <summary>
		/// Prefixes with "&amp;" the names of parameter elements found inside node whose names
		/// appear among the mapped parameters of parameterList. Matching ignores case because both
		/// sides are upper-cased. Does nothing when node is null.
		/// </summary>
		public static void AttributeParameters(XmlNode node, ParameterList parameterList)
		{
			if (node != null)
			{
				// Relative path, so only conditions under node's own filter element are collected
				// and handed to the mapping test.
				XmlNodeList conditionNodes = node.SelectNodes("filter/conditions/condition");

				ArrayList mappedParameters = GetAttributeMappedParameters(parameterList, conditionNodes);

				XmlNode parentParameter;
				foreach (XmlNode parameter in node.SelectNodes("*//parameter"))
				{
					// Skips parameters whose grandparent is node itself (node's own parameter
					// list) and parameters owned by a transaction nested inside node; those inside
					// no transaction, or whose transaction is node, go on.
					if (parameter.ParentNode.ParentNode != node)
						if (!Global.HasParentNode(parameter, "transaction") || Global.ParentNode(parameter, "transaction") == node)
							if (mappedParameters.Contains(Global.NodeName(parameter).ToUpper()))
							{
								parentParameter = parameter.ParentNode.ParentNode;
								// Calls to prompts keep the bare name. Example: a mapped
								// "CustomerId" under an action with callType "Link" becomes
								// "&CustomerId", but stays "CustomerId" under a prompt element or
								// a Prompt-type action.
								if (!(parentParameter.Name == "prompt" || (parentParameter.Name == "action" && Global.AttributeValue(parentParameter, "callType") == "Prompt")))
									parameter.Attributes["name"].Value = "&" + Global.NodeName(parameter);
							}
				}
			}
		}

		/// <summary>
		/// For each output or in-out parameter bound to a variable ("&amp;Name"), adds a copy of
		/// that variable named "OutName" under node's variables element.
		/// </summary>
		public static void PromptVariableParameters(XmlNode node)
		{
			XmlNode newVariable = null;
			if (node != null)
			{
				XmlNodeList parameters;
				// inOutParameter elements anywhere two or more levels down take precedence; only
				// when there are none are node's direct parameters/parameter children used.
				if (node.SelectNodes("*//inOutParameter").Count > 0)
					parameters = node.SelectNodes("*//inOutParameter");
				else
					parameters = node.SelectNodes("parameters/parameter");

				foreach (XmlNode parameter in parameters)
				{
					ParameterType parameterType = Global.ParseParameterType(Global.AttributeValue(parameter, "type"));
					// Parameters without a leading "&" are attributes, not variables, and are left
					// alone, as are In parameters.
					if (Global.NodeName(parameter).StartsWith("&"))
						if (parameterType == ParameterType.InOut || parameterType == ParameterType.Out)
						{
							string variableName = Global.NodeName(parameter).Substring(1);
							foreach (XmlNode variable in node.SelectNodes("*//variable"))
							{
								// Variable names match without regard to case; the break after the
								// first match means at most one copy per parameter.
								if (Global.NodeName(variable).ToLower() == variableName.ToLower())
								{
									// Clone is a deep copy, so type and other attributes carry
									// over. Example: parameter "&Total" with a variable "total"
									// yields a new variable named "Outtotal"; the "Out" prefix is
									// joined to the parameter's spelling ("Total"), giving
									// "OutTotal".
									newVariable = variable.Clone();
									newVariable.Attributes["name"].Value = "Out" + variableName;
									// The variables container is created on first need by parsing
									// "<variables />" into a fragment; appending the fragment
									// moves its element under node.
									if (node.SelectSingleNode("variables") == null)
									{
										XmlDocumentFragment variablesNode = node.OwnerDocument.CreateDocumentFragment();
										variablesNode.InnerXml = "<variables />";
										node.AppendChild(variablesNode);
									}
									node.SelectSingleNode("variables").AppendChild(newVariable);
									break;
								}
							}
						}
				}
			}
		}

		/// <summary>
		/// For multi-row actions run on each line, rewrites references to layout attributes and
		/// variables in the action's code, condition and parameters so they point at the matching
		/// member of &amp;GridRow. Expects layoutNode to have an "attributes" child.
		/// </summary>
		public static void AttributesToGridRow(XmlNode mainNode, XmlNode layoutNode)
		{
			if (mainNode != null)
			{
				foreach (XmlNode action in mainNode.SelectNodes("*//action"))
				{
					// Only actions with multiRowSelection true (any case) and saveRows exactly
					// "Execute on Each Line" are rewritten.
					if (Global.AttributeValue(action, "multiRowSelection").ToLower() == "true" && Global.AttributeValue(action, "saveRows") == "Execute on Each Line")
					{
						if (Global.AttributeValue(action, "actionPreviousCode") != string.Empty)
						{
							string previousCode = Global.AttributeValue(action, "actionPreviousCode");
							foreach (XmlNode attribute in layoutNode.SelectSingleNode("attributes").ChildNodes)
							{
								// Variables are searched with an "&" prefix even when their stored
								// name lacks one, while attributes are searched bare. Example:
								// variable "Qty" gives mask "&Qty", and attribute "ProductId"
								// gives mask "ProductId".
								string mask = (attribute.Name == "variable" && !Global.NodeName(attribute).StartsWith("&") ? "&" : "") + Global.NodeName(attribute);
								// The replacement suffix is the name without a leading "&", so
								// variable "&Qty" and attribute "ProductId" map to "&GridRow.Qty"
								// and "&GridRow.ProductId".
								string maskName = Global.NodeName(attribute).Substring(attribute.Name == "variable" && Global.NodeName(attribute).StartsWith("&") ? 1 : 0);
								previousCode = CommandCode.Parse(previousCode, mask, "&GridRow." + maskName);
							}
							// Written back only when Global.AttributeValue reported non-empty
							// text, so empty code attributes are never touched.
							action.Attributes["actionPreviousCode"].Value = previousCode;
						}
						if (Global.AttributeValue(action, "event") != string.Empty)
						{
							string eventCode = Global.AttributeValue(action, "event");
							foreach (XmlNode attribute in layoutNode.SelectSingleNode("attributes").ChildNodes)
							{
								string mask = (attribute.Name == "variable" && !Global.NodeName(attribute).StartsWith("&") ? "&" : "") + Global.NodeName(attribute);
								string maskName = Global.NodeName(attribute).Substring(attribute.Name == "variable" && Global.NodeName(attribute).StartsWith("&") ? 1 : 0);
								eventCode = CommandCode.Parse(eventCode, mask, "&GridRow." + maskName);
							}
							action.Attributes["event"].Value = eventCode;
						}
						if (Global.AttributeValue(action, "actionPostCode") != string.Empty)
						{
							string postCode = Global.AttributeValue(action, "actionPostCode");
							foreach (XmlNode attribute in layoutNode.SelectSingleNode("attributes").ChildNodes)
							{
								string mask = (attribute.Name == "variable" && !Global.NodeName(attribute).StartsWith("&") ? "&" : "") + Global.NodeName(attribute);
								string maskName = Global.NodeName(attribute).Substring(attribute.Name == "variable" && Global.NodeName(attribute).StartsWith("&") ? 1 : 0);
								postCode = CommandCode.Parse(postCode, mask, "&GridRow." + maskName);
							}
							action.Attributes["actionPostCode"].Value = postCode;
						}
						if (Global.AttributeValue(action, "executeCondition") != string.Empty)
						{
							string executeCondition = Global.AttributeValue(action, "executeCondition");
							foreach (XmlNode attribute in layoutNode.SelectSingleNode("attributes").ChildNodes)
							{
								string mask = (attribute.Name == "variable" && !Global.NodeName(attribute).StartsWith("&") ? "&" : "") + Global.NodeName(attribute);
								string maskName = Global.NodeName(attribute).Substring(attribute.Name == "variable" && Global.NodeName(attribute).StartsWith("&") ? 1 : 0);
								executeCondition = CommandCode.Parse(executeCondition, mask, "&GridRow." + maskName);
							}
							action.Attributes["executeCondition"].Value = executeCondition;
						}
						// Parameters are renamed outright instead of parsed; the name must equal
						// the mask ignoring case, e.g. parameter "&qty" against variable "Qty"
						// becomes "&GridRow.qty".
						foreach (XmlNode parameter in action.SelectNodes("*//parameter"))
						{
							string parameterName = Global.NodeName(parameter);
							foreach (XmlNode attribute in layoutNode.SelectSingleNode("attributes").ChildNodes)
							{
								string maskName = (attribute.Name == "variable" && !Global.NodeName(attribute).StartsWith("&") ? "&" : "") + Global.NodeName(attribute);
								if (maskName.ToLower() == parameterName.ToLower())
								{
									parameter.Attributes["name"].Value = "&GridRow." + (parameterName.StartsWith("&") ? parameterName.Substring(1) : parameterName);
								}
							}
						}
						// Conditional calls get the same treatment, using their own attribute
						// names previousCode, event and condition.
						foreach (XmlNode aCondCall in action.SelectNodes("actionConditionalCalls/actionConditionalCall"))
						{
							if (Global.AttributeValue(aCondCall, "previousCode") != string.Empty)
							{
								string previousCode = Global.AttributeValue(aCondCall, "previousCode");
								foreach (XmlNode attribute in layoutNode.SelectSingleNode("attributes").ChildNodes)
								{
									string mask = (attribute.Name == "variable" && !Global.NodeName(attribute).StartsWith("&") ? "&" : "") + Global.NodeName(attribute);
									string maskName = Global.NodeName(attribute).Substring(attribute.Name == "variable" && Global.NodeName(attribute).StartsWith("&") ? 1 : 0);
									previousCode = CommandCode.Parse(previousCode, mask, "&GridRow." + maskName);
								}
								aCondCall.Attributes["previousCode"].Value = previousCode;
							}
							if (Global.AttributeValue(aCondCall, "event") != string.Empty)
							{
								string eventCode = Global.AttributeValue(aCondCall, "event");
								foreach (XmlNode attribute in layoutNode.SelectSingleNode("attributes").ChildNodes)
								{
									string mask = (attribute.Name == "variable" && !Global.NodeName(attribute).StartsWith("&") ? "&" : "") + Global.NodeName(attribute);
									string maskName = Global.NodeName(attribute).Substring(attribute.Name == "variable" && Global.NodeName(attribute).StartsWith("&") ? 1 : 0);
									eventCode = CommandCode.Parse(eventCode, mask, "&GridRow." + maskName);
								}
								aCondCall.Attributes["event"].Value = eventCode;
							}
							if (Global.AttributeValue(aCondCall, "condition") != string.Empty)
							{
								string conditionCode = Global.AttributeValue(aCondCall, "condition");
								foreach (XmlNode attribute in layoutNode.SelectSingleNode("attributes").ChildNodes)
								{
									string mask = (attribute.Name == "variable" && !Global.NodeName(attribute).StartsWith("&") ? "&" : "") + Global.NodeName(attribute);
									string maskName = Global.NodeName(attribute).Substring(attribute.Name == "variable" && Global.NodeName(attribute).StartsWith("&") ? 1 : 0);
									conditionCode = CommandCode.Parse(conditionCode, mask, "&GridRow." + maskName);
								}
								aCondCall.Attributes["condition"].Value = conditionCode;
							}
							foreach (XmlNode parameter in aCondCall.SelectNodes("*//parameter"))
							{
								string parameterName = Global.NodeName(parameter);
								foreach (XmlNode attribute in layoutNode.SelectSingleNode("attributes").ChildNodes)
								{
									string maskName = (attribute.Name == "variable" && !Global.NodeName(attribute).StartsWith("&") ? "&" : "") + Global.NodeName(attribute);
									if (maskName.ToLower() == parameterName.ToLower())
									{
										parameter.Attributes["name"].Value = "&GridRow." + (parameterName.StartsWith("&") ? parameterName.Substring(1) : parameterName);
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Redirects qualifying multi-row actions to a flow controller object that receives the
		/// selected rows via the web session. Returns true if at least one action was converted,
		/// false for a null mainNode or when none qualified.
		/// </summary>
		public static bool ActionsMultirowToFlowController(XmlNode mainNode, string panelName, KBModel model)
		{
			// The controller name prefix is derived once from panelName; each converted action
			// appends its own suffix.
			string flowControllerPrefix = Global.PanelName("", panelName, Global.ObjType.Controller);
			bool result = false;
			if (mainNode != null)
			{
				ObjectVariables variablesArray = new ObjectVariables();
				// Custom variables of the panel are collected first so one piece of save code can
				// be built and shared by every converted action.
				Variables.DefineCustomVariables(mainNode, panelName, variablesArray);
				string extraVarsAssignment = Global.SaveVariablesCode(variablesArray, "&PgmName", model);
				foreach (XmlNode action in mainNode.SelectNodes("*//action"))
				{
					if (Global.AttributeValue(action, "multiRowSelection").ToLower() == "true" && Global.AttributeValue(action, "saveRows") == "Execute on Each Line")
					{
						XmlNode level = Global.ParentNode(action, "level");
						// Besides the multi-row test, the action must sit inside a level whose
						// generateWeb is true and pass Global.CheckActionMultiRowToFlowController.
						if (level != null && Global.AttributeValue(level, "generateWeb").ToLower() == "true" && Global.CheckActionMultiRowToFlowController(action))
						{
							result = true;
							// The per-row code and execute condition are cleared, since rows are
							// no longer processed inside the panel.
							if (Global.AttributeValue(action, "multiRowPreviousCode") != string.Empty)
								action.Attributes["multiRowPreviousCode"].Value = "";
							if (Global.AttributeValue(action, "multiRowPostCode") != string.Empty)
								action.Attributes["multiRowPostCode"].Value = "";
							if (Global.AttributeValue(action, "executeCondition") != string.Empty)
								action.Attributes["executeCondition"].Value = "";
							// Missing attributes are created before assignment, because the
							// indexer returns null for an absent attribute.
							if (Global.AttributeValue(action, "actionPreviousCode") == string.Empty)
							{
								XmlAttribute newAtt = action.OwnerDocument.CreateAttribute("actionPreviousCode");
								action.Attributes.Append(newAtt);
							}
							// Any existing previous code is replaced, not appended to, by the
							// shared variable-saving code.
							action.Attributes["actionPreviousCode"].Value = extraVarsAssignment;
							if (Global.AttributeValue(action, "gxObject") == string.Empty)
							{
								XmlAttribute newAtt = action.OwnerDocument.CreateAttribute("gxObject");
								action.Attributes.Append(newAtt);
							}
							// Example: a prefix "P" plus a suffix "S" from
							// Global.ActionMultirowFlowControllerSuffix gives gxObject "PS".
							action.Attributes["gxObject"].Value = flowControllerPrefix + Global.ActionMultirowFlowControllerSuffix(action);
							// Conditional calls and parameters are dropped because the call now
							// goes to the controller object.
							XmlNode aCondCall = action.SelectSingleNode("actionConditionalCalls");
							if (aCondCall != null)
								action.RemoveChild(aCondCall);
							XmlNode parameters = action.SelectSingleNode("parameters");
							if (parameters != null)
								action.RemoveChild(parameters);
							// After this, saveRows no longer equals "Execute on Each Line", so
							// later multi-row passes skip the action.
							action.Attributes["saveRows"].Value = "SDT in WebSession";
							// callType and target are added when absent and forced to "Link" and
							// "Self".
							if (action.Attributes["callType"] == null)
								action.Attributes.Append(action.OwnerDocument.CreateAttribute("callType"));
							if (Global.AttributeValue(action, "callType") != "Link")
								action.Attributes["callType"].Value = "Link";
							if (action.Attributes["target"] == null)
								action.Attributes.Append(action.OwnerDocument.CreateAttribute("target"));
							if (Global.AttributeValue(action, "target") != "Self")
								action.Attributes["target"].Value = "Self";
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Public entry without filter conditions.
		/// </summary>
		public static ArrayList GetAttributeMappedParameters(ParameterList parameterList)
		{
			return GetAttributeMappedParameters(parameterList, null);
		}

		/// <summary>
		/// Builds the upper-cased list that AttributeParameters compares against. Returns an empty
		/// list for a null parameterList. Entries are kept in list order and may repeat if
		/// parameterList repeats them.
		/// </summary>
		private static ArrayList GetAttributeMappedParameters(ParameterList parameterList, XmlNodeList conditionNodes)
		{
			ArrayList parameters = new ArrayList();
			if (parameterList != null)
			{
				for (int i=0; i < parameterList.Count; i++)
				{
					// Entries that Global.IsVariable does not classify as variables are always
					// included.
					if (!Global.IsVariable(parameterList[i]))
						parameters.Add(parameterList[i].ToUpper());

					if (Global.IsVariable(parameterList[i]) && ExistsMappingCondition(parameterList[i], conditionNodes))
						parameters.Add(parameterList[i].ToUpper());
				}
			}
			
			return parameters;
		}

		private static bool ExistsMappingCondition(string param, XmlNodeList conditionNodes)
		{
			return false;
		}

		/// <summary>
		/// Remove the guids from the type Reference of all the xml node
		/// </summary>
		/// <param name="node"></param>
		public static void TypeReference(XmlNode node)
		{
			foreach (XmlNode nd in node.SelectNodes("*//variable"))
			{
				// Absent attributes are passed as null and ignored by RemoveGuid, so each element
				// may carry any subset of these attributes.
				RemoveGuid(nd.Attributes["domain"]);
				RemoveGuid(nd.Attributes["basedOn"]);
				RemoveGuid(nd.Attributes["SDT"]);
				RemoveGuid(nd.Attributes["externalObject"]);
			}
			foreach (XmlNode nd in node.SelectNodes("*//orderAttribute"))
				RemoveGuid(nd.Attributes["name"]);
			foreach (XmlNode nd in node.SelectNodes("*//controlInfo"))
			{
				RemoveGuid(nd.Attributes["itemValue"]);
				RemoveGuid(nd.Attributes["itemDescription"]);
			}
			foreach (XmlNode nd in node.SelectNodes("*//attribute"))
			{
				RemoveGuid(nd.Attributes["name"]);
				RemoveGuid(nd.Attributes["domain"]);
			}
			// Transaction names are cleaned document-wide; the check below also covers node itself
			// when it is a transaction.
			foreach (XmlNode nd in node.SelectNodes("//transaction"))
				RemoveGuid(nd.Attributes["name"]);
			if (node.Name == "transaction")
				RemoveGuid(node.Attributes["name"]);
			foreach (XmlNode nd in node.SelectNodes("//descriptionAttribute"))
				RemoveGuid(nd.Attributes["name"]);
			foreach (XmlNode nd in node.SelectNodes("*//prompt"))
				RemoveGuid(nd.Attributes["gxObject"]);
			foreach (XmlNode nd in node.SelectNodes("*//component"))
				RemoveGuid(nd.Attributes["gxObject"]);
			foreach (XmlNode nd in node.SelectNodes("*//embedded"))
				RemoveGuid(nd.Attributes["gxObject"]);
			foreach (XmlNode nd in node.SelectNodes("//action"))
			{
				RemoveGuid(nd.Attributes["gxObject"]);
				RemoveGuid(nd.Attributes["externalObject"]);
				RemoveGuid(nd.Attributes["image"]);
				RemoveGuid(nd.Attributes["disabledImage"]);
			}
			foreach (XmlNode nd in node.SelectNodes("//actionConditionalCall"))
			{
				RemoveGuid(nd.Attributes["gxObject"]);
				RemoveGuid(nd.Attributes["externalObject"]);
			}
			foreach (XmlNode nd in node.SelectNodes("//conditionalCall"))
			{
				RemoveGuid(nd.Attributes["gxObject"]);
				RemoveGuid(nd.Attributes["externalObject"]);
			}
			foreach (XmlNode nd in node.SelectNodes("//call"))
			{
				RemoveGuid(nd.Attributes["gxObject"]);
				RemoveGuid(nd.Attributes["externalObject"]);
			}
			foreach (XmlNode nd in node.SelectNodes("//response"))
			{
				RemoveGuid(nd.Attributes["gxObject"]);
				RemoveGuid(nd.Attributes["externalObject"]);
			}			
			foreach (XmlNode nd in node.SelectNodes("//conditionalImage"))
				RemoveGuid(nd.Attributes["image"]);
			foreach (XmlNode nd in node.SelectNodes("//confirm"))
			{
				RemoveGuid(nd.Attributes["responseDomain"]);
				RemoveGuid(nd.Attributes["gxObject"]);
			}
			// A second pass over transactions, this time for templateObject; node itself again
			// gets the same treatment.
			foreach (XmlNode nd in node.SelectNodes("//transaction"))
				RemoveGuid(nd.Attributes["templateObject"]);
			if (node.Name == "transaction")
				RemoveGuid(node.Attributes["templateObject"]);
			foreach (XmlNode nd in node.SelectNodes("//selection"))
			{
				RemoveGuid(nd.Attributes["templateObject"]);
				RemoveGuid(nd.Attributes["templateSDObject"]);
				RemoveGuid(nd.Attributes["dataSelector"]);
			}
			// Only prompts placed directly under a level have templateObject and dataSelector
			// cleaned.
			foreach (XmlNode nd in node.SelectNodes("//level/prompt"))
			{
				RemoveGuid(nd.Attributes["templateObject"]);
				RemoveGuid(nd.Attributes["dataSelector"]);
			}
			foreach (XmlNode nd in node.SelectNodes("//section"))
			{
				RemoveGuid(nd.Attributes["templateObject"]);
				RemoveGuid(nd.Attributes["templateSDObject"]);
				RemoveGuid(nd.Attributes["dataSelector"]);
				RemoveGuid(nd.Attributes["image"]);
				RemoveGuid(nd.Attributes["unselectedImage"]);
			}
			foreach (XmlNode nd in node.SelectNodes("//tab"))
				RemoveGuid(nd.Attributes["image"]);
			foreach (XmlNode nd in node.SelectNodes("//view"))
			{
				RemoveGuid(nd.Attributes["templateObject"]);
				RemoveGuid(nd.Attributes["templateSDObject"]);
			}
			foreach (XmlNode nd in node.SelectNodes("//level"))
			{
				RemoveGuid(nd.Attributes["templateObject"]);
				RemoveGuid(nd.Attributes["templateWebObject"]);
				RemoveGuid(nd.Attributes["templateSDObject"]);
			}
			foreach (XmlNode nd in node.SelectNodes("//attributes"))
				RemoveGuid(nd.Attributes["background"]);
			foreach (XmlNode nd in node.SelectNodes("//link"))
				RemoveGuid(nd.Attributes["webpanel"]);
		}

		/// <summary>
		/// Remove the guid from the string, if exists
		/// </summary>
		/// <param name="att"></param>
		public static void RemoveGuid(XmlAttribute att)
		{
			// Null attributes are ignored. The value is replaced only when
			// GuidString.TryParseGuidPrefix yields a non-empty remainder; otherwise it stays as it
			// was.
			if (att != null)
			{
				Guid guid;
				string attValue;
				GuidString.TryParseGuidPrefix(att.Value, out guid, out attValue);
				if (attValue != "")
					att.Value = attValue;
			}
		}

		/// <summary>
		/// String form of the attribute version: returns the remainder after the GUID prefix, or
		/// the input unchanged when that remainder is empty.
		/// </summary>
		public static string RemoveGuid(string attValue)
		{
			Guid guid;
			string retAttValue;
			GuidString.TryParseGuidPrefix(attValue, out guid, out retAttValue);
			if (retAttValue != "")
				return retAttValue;
			else
				return attValue;
		}

		/// <summary>
		/// Prefixes the value with what Global.GetKBObjectType returns for it and a "-" separator;
		/// empty values are left unchanged. att must not be null.
		/// </summary>
		public static void RestoreGuid(XmlAttribute att, KBModel model)
		{
			if (att.Value != string.Empty)
				att.Value = Global.GetKBObjectType(att.Value, model) + "-" + att.Value;
		}

		/// <summary>
		/// Same result as RemoveGuid(string), but an empty input is returned without calling the
		/// parser.
		/// </summary>
		public static string RemoveStringGuid(string attValue)
		{
			Guid guid;
			string retAttValue = "";
			if (attValue != "")
				GuidString.TryParseGuidPrefix(attValue, out guid, out retAttValue);
			if (retAttValue != "")
				return retAttValue;
			else
				return attValue;
		}

		/// <summary>
		/// Applies the single-node overload to each node in the list.
		/// </summary>
		public static void AddCommandOnAttribute(XmlNodeList nodes, string command, string attribute)
		{
			foreach (XmlNode node in nodes)
			{
				AddCommandOnAttribute(node, command, attribute);
			}
		}

		/// <summary>
		/// Add a command in the node passed
		/// </summary>
		/// <param name="node"></param>
		/// <param name="command"></param>
		public static void AddCommandOnAttribute(XmlNode node, string command, string attribute)
		{
			// A missing attribute makes the indexer return null, so reading its Value throws. The
			// catch then creates the attribute holding only the command.
			try
			{
				XmlAttribute att = node.Attributes[attribute];
				// Appends on a new line. Example: existing "A" and command "B" give "A\r\nB".
				att.Value += "\r\n" + command;
			}
			catch (Exception)
			{
				// si no existe el atributo lo creamos.
				XmlAttribute att = node.OwnerDocument.CreateAttribute(attribute);
				node.Attributes.Append(att);
				att.Value = command;
			}
		}

		/// <summary>
		/// Add a command in the node passed
		/// </summary>
		/// <param name="node"></param>
		/// <param name="command"></param>
		public static void AddCommandOnCode(XmlNode node, string command, string codeType, string codeName)
		{
			// Finds or creates the codes container, then the code element with this type and name,
			// and appends command to its CDATA text.
			XmlNode codesNode = node.SelectSingleNode("codes");
			if (codesNode == null)
			{
				// The new node takes node's own node type, an element when node is one.
				codesNode = node.OwnerDocument.CreateNode(node.NodeType, "codes", node.NamespaceURI);
				node.AppendChild(codesNode);
			}

			XmlAttribute typeAtt = null;
			XmlAttribute nameAtt = null;
			XmlCDataSection cData = null;

			// The name compare is case-insensitive for ASCII letters only, via XPath translate on
			// @name and ToLower on codeName.
			XmlNode codeNode = node.SelectSingleNode("codes/code[@type='" + codeType + "'" + " and translate(@name, 'ABCDEFGHIJKLMNOPQRSTUVWXYZ', 'abcdefghijklmnopqrstuvwxyz')='" + codeName.ToLower() + "']");
			if (codeNode == null)
			{
				codeNode = node.OwnerDocument.CreateNode(node.NodeType, "code", node.NamespaceURI);
				codesNode.AppendChild(codeNode);
			}
			else
			{
				typeAtt = codeNode.Attributes["type"];
				nameAtt = codeNode.Attributes["name"];
				// Existing text is reused only when the first child is a CDATA section; otherwise
				// the code element's content is replaced by the new command alone.
				XmlNode cDataNode = codeNode.ChildNodes[0];
				if (cDataNode is XmlCDataSection)
					cData = cDataNode as XmlCDataSection;
			}

			if (typeAtt == null)
			{
				typeAtt = codesNode.OwnerDocument.CreateAttribute("type");
				codeNode.Attributes.Append(typeAtt);
			}
			typeAtt.Value = codeType;

			if (nameAtt == null)
			{
				nameAtt = codesNode.OwnerDocument.CreateAttribute("name");
				codeNode.Attributes.Append(nameAtt);
			}
			nameAtt.Value = codeName;

			if (cData == null)
				cData = codesNode.OwnerDocument.CreateCDataSection("");

			// Existing text and command are joined by CRLF only when there was text. Example:
			// "x=1" plus "y=2" gives CDATA "x=1\r\ny=2", while an empty code gives just "y=2".
			codeNode.InnerXml = "<![CDATA[" + cData.Value + (cData.Value != string.Empty ? "\r\n" : "") + command + "]]>";
		}

		/// <summary>
		/// Converts the actions that can be a toolbar action into a multirow action
		/// </summary>
		/// <param name="node"></param>
		public static void ConvertInGridActions(XmlNode node)
		{
			// Moves in-grid actions that are not forced into the grid to the toolbar, requiring a
			// selected row instead.
			foreach (XmlNode action in node.SelectNodes("*//action"))
			{
				// Every action two or more levels down must carry both inGrid and forceInGrid; the
				// comparison is case-sensitive on "True" and "False".
				if (action.Attributes["inGrid"].Value == "True" && action.Attributes["forceInGrid"].Value == "False")
				{
					action.Attributes["inGrid"].Value = "False";
					if (action.Attributes["checkRowSelected"] != null)
					{
						action.Attributes["checkRowSelected"].Value = "True";
					}
					else
					{
						XmlAttribute newAtt = action.OwnerDocument.CreateAttribute("checkRowSelected");
						newAtt.Value = "True";
						action.Attributes.Append(newAtt);
					}
					// Only when link evaluation, condition evaluation and previous code are all at
					// their defaults is evaluateLink set to "Event".
					if (Global.AttributeValue(action, "evaluateLink") == "<default>" && Global.AttributeValue(action, "evaluateCondition") == "Default" && Global.AttributeValue(action, "previousCode") == "")
					{
						if (action.Attributes["evaluateLink"] != null)
						{
							action.Attributes["evaluateLink"].Value = "Event";
						}
						else
						{
							XmlAttribute newAtt = action.OwnerDocument.CreateAttribute("evaluateLink");
							newAtt.Value = "Event";
							action.Attributes.Append(newAtt);
						}
					}
				}
			}
		}

		/// <summary>
		/// Uses node itself as the reference for position lookups.
		/// </summary>
		public static void DescriptionTop(XmlNode node)
		{
			DescriptionTop(node, node);
		}

		/// <summary>
		/// Checks attributes, variables and variable references two or more levels down; mainNode
		/// is the context for Global.NodeDescriptionPosition.
		/// </summary>
		public static void DescriptionTop(XmlNode node, XmlNode mainNode)
		{
			foreach (XmlNode nd in node.SelectNodes("*//attribute"))
			{
				CheckDestriptionTop(nd, mainNode);
			}
			foreach (XmlNode nd in node.SelectNodes("*//variable"))
			{
				CheckDestriptionTop(nd, mainNode);
			}
			foreach (XmlNode nd in node.SelectNodes("*//variableReference"))
			{
				CheckDestriptionTop(nd, mainNode);
			}
		}

		/// <summary>
		/// Moves a non-empty description into descriptionTop and blanks description when the
		/// element's position is "Top". The element must have a description attribute.
		/// </summary>
		private static void CheckDestriptionTop(XmlNode node, XmlNode mainNode)
		{
			string nodePosition = Global.NodeDescriptionPosition(node, mainNode);
            if (nodePosition == "Top" && node.Attributes["description"].Value != string.Empty)
            {
                XmlAttribute newAtt = node.OwnerDocument.CreateAttribute("descriptionTop");
                newAtt.Value = node.Attributes["description"].Value;
                node.Attributes["description"].Value = "";
                // Append replaces any attribute with the same name, so running twice does not
                // duplicate descriptionTop; the second run also finds description empty.
                node.Attributes.Append(newAtt);
            }
		}

		/// <summary>
		/// Only direct children of node are checked, unlike DescriptionTop.
		/// </summary>
		public static void DescriptionTitle(XmlNode node)
		{
			foreach (XmlNode nd in node.SelectNodes("attribute"))
			{
				CheckDestriptionTitle(nd);
			}
			foreach (XmlNode nd in node.SelectNodes("variable"))
			{
				CheckDestriptionTitle(nd);
			}
			foreach (XmlNode nd in node.SelectNodes("variableReference"))
			{
				CheckDestriptionTitle(nd);
			}
		}

		/// <summary>
		/// Moves every non-empty description into descriptionTitle and blanks the original; the
		/// attribute must exist.
		/// </summary>
		private static void CheckDestriptionTitle(XmlNode nd)
		{
            if (nd.Attributes["description"].Value != string.Empty)
            {
                XmlAttribute newAtt = nd.OwnerDocument.CreateAttribute("descriptionTitle");
                newAtt.Value = nd.Attributes["description"].Value;
                nd.Attributes["description"].Value = "";
                nd.Attributes.Append(newAtt);
            }
		}

		/// <summary>
		/// Inlines subroutine bodies wherever code calls them with Do 'Name' or Do "Name".
		/// </summary>
		public static void ReplaceSubroutines(XmlNode node)
		{
			foreach(XmlNode subroutineNode in node.SelectNodes("codes/code[@type='Subroutine']"))
			{
				// Subroutines are expanded among themselves first, excluding each one's own name
				// so it never inlines itself; bodies inlined later carry expansions done in this
				// pass.
				ReplaceCDataSubroutines(node, subroutineNode, Global.NodeName(subroutineNode));
			}

			// Action code attributes absent on an action are skipped.
			foreach(XmlNode actionNode in node.SelectNodes("*//action"))
			{
				ReplaceAttributeSubroutines(node, actionNode.Attributes["actionPreviousCode"]);
				ReplaceAttributeSubroutines(node, actionNode.Attributes["actionPostCode"]);
				ReplaceAttributeSubroutines(node, actionNode.Attributes["event"]);
			}

			// Finally, every non-subroutine code block gets the inlined bodies.
			foreach(XmlNode codeNode in node.SelectNodes("codes/code[@type!='Subroutine']"))
			{
				ReplaceCDataSubroutines(node, codeNode);
			}
		}

		private static void ReplaceAttributeSubroutines(XmlNode node, XmlAttribute att)
		{
			ReplaceAttributeSubroutines(node, att, "");
		}

		private static void ReplaceAttributeSubroutines(XmlNode node, XmlAttribute att, string exceptSubroutine)
		{
			if (att != null)
			{
				att.Value = ReplaceCodeSubroutines(att.Value, node, exceptSubroutine);
			}
		}

		private static void ReplaceCDataSubroutines(XmlNode node, XmlNode cDataNode)
		{
			ReplaceCDataSubroutines(node, cDataNode, "");
		}

		private static void ReplaceCDataSubroutines(XmlNode node, XmlNode cDataNode, string exceptSubroutine)
		{
			XmlNode firstChild = cDataNode.FirstChild;
			if (firstChild is XmlCDataSection)
			{
				XmlCDataSection cData = firstChild as XmlCDataSection;
				cData.Value = ReplaceCodeSubroutines(cData.Value, node, exceptSubroutine);
			}
		}

		private static string ReplaceCodeSubroutines(string originalCode, XmlNode mainNode)
		{
			return ReplaceCodeSubroutines(originalCode, mainNode, "");
		}

		/// <summary>
		/// Empty code is returned as is. Otherwise each subroutine body is substituted for both
		/// quoting styles of its call, wrapped in CRLFs so it starts and ends on its own lines.
		/// </summary>
		private static string ReplaceCodeSubroutines(string originalCode, XmlNode mainNode, string exceptSubroutine)
		{
			string result = originalCode;
			if (originalCode != string.Empty)
			{
				// The excluded name is matched exactly in XPath, so case must agree with the
				// subroutine's name attribute.
				foreach(XmlNode subroutine in mainNode.SelectNodes("codes/code[@type='Subroutine'" + (exceptSubroutine != string.Empty ? " and @name!='" + exceptSubroutine + "'" : "") + "]"))
				{
					XmlNode firstChild = subroutine.FirstChild;
					if (firstChild is XmlCDataSection)
					{
						XmlCDataSection cData = firstChild as XmlCDataSection;
						// Example: for subroutine "Init" with body "&A = 1", text "Do 'Init'"
						// becomes "\r\n&A = 1\r\n".
						result = CommandCode.Parse(result, "Do '" + Global.NodeName(subroutine) + "'", "\r\n" + cData.Value + "\r\n");
						result = CommandCode.Parse(result, "Do \"" + Global.NodeName(subroutine) + "\"", "\r\n" + cData.Value + "\r\n");
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Rewrites standard commands to platform-specific calls in code blocks, action and
		/// response code, and isValid expressions.
		/// </summary>
		public static void ReplaceStandardCommands(XmlNode node, Global.Platform platform)
		{
			foreach(XmlNode codeNode in node.SelectNodes("codes/code"))
			{
				ReplaceCDataCommands(codeNode, platform);
			}

			foreach(XmlNode actionNode in node.SelectNodes("*//action"))
			{
				ReplaceAttributeCommands(actionNode.Attributes["actionPreviousCode"], platform);
				ReplaceAttributeCommands(actionNode.Attributes["actionPostCode"], platform);
				ReplaceAttributeCommands(actionNode.Attributes["event"], platform);
				ReplaceAttributeCommands(actionNode.Attributes["multiRowPreviousCode"], platform);
				ReplaceAttributeCommands(actionNode.Attributes["multiRowPostCode"], platform);
			}
			foreach(XmlNode responseNode in node.SelectNodes("*//response"))
			{
				ReplaceAttributeCommands(responseNode.Attributes["actionPreviousCode"], platform);
				ReplaceAttributeCommands(responseNode.Attributes["actionPostCode"], platform);
				ReplaceAttributeCommands(responseNode.Attributes["event"], platform);
			}
			foreach(XmlNode attNode in node.SelectNodes("*//attribute"))
			{
				ReplaceAttributeCommands(attNode.Attributes["isValid"], platform);
			}
			foreach(XmlNode attNode in node.SelectNodes("*//variable"))
			{
				ReplaceAttributeCommands(attNode.Attributes["isValid"], platform);
			}
		}

		private static void ReplaceCDataCommands(XmlNode cDataNode, Global.Platform platform)
		{
			XmlNode firstChild = cDataNode.FirstChild;
			if (firstChild is XmlCDataSection)
			{
				XmlCDataSection cData = firstChild as XmlCDataSection;
				cData.Value = ReplaceCodeCommands(cData.Value, platform);
			}
		}

		private static void ReplaceAttributeCommands(XmlAttribute att, Global.Platform platform)
		{
			if (att != null)
			{
				att.Value = ReplaceCodeCommands(att.Value, platform);
			}
		}

		private static string ReplaceCodeCommands(string originalCode, Global.Platform platform)
		{
			// The command list is rebuilt for every text, and pairs are applied in list order,
			// each on the previous result.
			ArrayList commands = LoadCommands(platform);
			string result = originalCode;
			foreach(ArrayList command in commands)
			{
				result = CommandCode.Parse(result, (string)command[0], (string)command[1]);
			}
			return result;
		}

		/// <summary>
		/// Platforms other than SmartDevice and Web get an empty list, leaving code unchanged.
		/// </summary>
		private static ArrayList LoadCommands(Global.Platform platform)
		{
			ArrayList list = new ArrayList();
			switch(platform)
			{
				case Global.Platform.SmartDevice:
					list.Add(ReplaceReference(@"Refresh", @"SDActions.Refresh()"));
					list.Add(ReplaceReference(@"Return", @"SDActions.Return()"));
					break;
				case Global.Platform.Web:
					list.Add(ReplaceReference(@"Return", @"HPEXE_Return.Link(&WindowSelf)"));
					list.Add(ReplaceReference(@"Close", @"HPEXE_Close.Link()"));
					list.Add(ReplaceReference(@"CloseAndRefresh", @"HPEXE_CloseAndRefresh.Link(&WindowSelf)"));
					list.Add(ReplaceReference(@"CloseAndRefreshEmbedded", @"HPEXE_CloseAndRefresh.Link(&WindowSelf)"));
					break;
			}
			return list;
		}

		/// <summary>
		///  Primero lo que se reemplaza, despues el reemplazo
		/// </summary>
		/// <param name="reference"></param>
		/// <param name="replace"></param>
		/// <returns></returns>
		public static ArrayList ReplaceReference(string reference, string replace)
		{
			// The pair is read elsewhere by index: [0] as the search text and [1] as the
			// replacement.
			ArrayList replaceReference = new ArrayList();
			replaceReference.Add(reference);
			replaceReference.Add(replace);
			return replaceReference;
		}

		/// <summary>
		/// Adds a scalar collection twin for every vector variable; the original vector stays.
		/// </summary>
		public static void VectorToCollection(XmlNode node)
		{
			if (node != null)
			{
				XmlNode clone;
				XmlAttribute att;

				foreach (XmlNode variable in node.SelectNodes("*//variable"))
				{
					if (Global.AttributeValue(variable, "dimension") == "Vector")
					{
						// Example: vector variable "Items" gets a clone "ItemsCollection" with
						// dimension "Scalar" and collection "True".
						clone = variable.Clone();
						clone.Attributes["name"].Value += "Collection";
						clone.Attributes["dimension"].Value = "Scalar";
						if (clone.Attributes["collection"] == null)
						{
							att = node.OwnerDocument.CreateAttribute("collection");
							att.Value = "True";
							clone.Attributes.Append(att);
						}
						else
						{
							clone.Attributes["collection"].Value = "True";
						}
						// The clone sits next to the original; being Scalar, it never satisfies
						// the Vector test itself.
						variable.ParentNode.AppendChild(clone);
					}
				}
			}
		}
		
		/// <summary>
		/// Applies the replacement pairs to every code block of codeType; codeType is inserted into
		/// the XPath unescaped.
		/// </summary>
		public static void ReplaceLoadCodeReferences(XmlNode node, string codeType, ArrayList replaceReferences)
		{
			foreach(XmlNode codeNode in node.SelectNodes("codes/code[@type='" + codeType + "']"))
			{
				ReplaceCodeReferences(codeNode, replaceReferences);
			}
		}

		private static void ReplaceCodeReferences(XmlNode codeNode, ArrayList replaceReferences)
		{
			// Only code whose first child is a CDATA section is rewritten; pairs apply in order,
			// each on the previous output.
			XmlNode codeChild = codeNode.FirstChild;
			if (codeChild is XmlCDataSection)
			{
				XmlCDataSection codeSection = codeChild as XmlCDataSection;
				foreach(ArrayList replaceReference in replaceReferences)
				{
					codeSection.Value = CommandCode.Parse(codeSection.Value, (string)replaceReference[0], (string)replaceReference[1]);
				}
			}
		}

		/// <summary>
		/// Every node matched by xmlPath must have xmlAttribute; each pair rewrites its value in
		/// turn.
		/// </summary>
		public static void ReplaceNodesAttributeReferences(XmlNode node, string xmlPath, string xmlAttribute, ArrayList replaceReferences)
		{
			foreach(XmlNode selectedNode in node.SelectNodes(xmlPath))
			{
				foreach(ArrayList replaceReference in replaceReferences)
				{
					selectedNode.Attributes[xmlAttribute].Value = CommandCode.Parse(selectedNode.Attributes[xmlAttribute].Value, (string)replaceReference[0], (string)replaceReference[1]);
				}
			}
		}
		
	}
}
