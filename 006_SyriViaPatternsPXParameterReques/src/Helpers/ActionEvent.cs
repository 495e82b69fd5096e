/*
 * Builds the source text of an event subroutine for each action node whose controlType is Event.
 * AllActions selects those nodes, and CreateAction turns each one into an ActionEvent. Most of the
 * state, such as condition, call type and previous code, is held by the ActionGeneral base.
 * Subroutine then nests that state into If, Composite and security blocks and appends any
 * post-code.
 */
using System;
using System.Xml;
using Artech.Common;
using Artech.Architecture.Common;
using Artech.Architecture.Common.Objects;
using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Patterns.PXParameterRequest.Helpers
{
	public class ActionEvent : ActionGeneral
	{

		/// <summary>
		/// Extra code placed just inside the condition block, before the body. It stays empty when
		/// there is no node.
		/// </summary>
		protected string m_PostCondition = "";

		public ActionEvent(string aName, string aEvent, string aCaption, string aTooltip, string condition, XmlNode aNode, KBModel model, Global.Platform platform)
			: base(aName, ActionType.Event, aNode, model, platform)
		{
			// The description mirrors whatever caption the base constructor stored.
			this.m_Description = this.m_Caption;

			if (this.m_Node != null)
			{
				this.m_PostCondition = Global.AttributeValue(this.m_Node, "conditionPostCode");
			}
		}

		public string GxObject
		{
			get
			{
				return this.m_GxObject;
			}
		}

		public string PreviousCode
		{
			get
			{
				return this.m_PreviousCode;
			}
		}

		#region Construccion

		public string Event
		{
			get
			{
				return this.m_EventName;
			}
			set
			{
				this.m_EventName = value;
			}
		}

		public string Subroutine()
		{
			string subBody = EventBody();
			string value = "";

			// A Sub block is emitted only when there is a body or the call type is "None".
			// Post-code is appended either way.
			if (subBody != "" || this.m_CallType == "None")
			{
				// The condition is wrapped around the body only for these evaluation modes, and
				// only if a condition exists.
				bool evaluateCondition = (this.m_EvaluateCondition == "Default" || this.m_EvaluateCondition == "Event" || this.m_EvaluateCondition == "Both") && this.m_Condition != String.Empty;
				value += "\r\nSub '" + this.m_EventName + "'\r\n";
				string code = "";
				int indent = 1;
				if (this.m_PreviousCode.Trim().Length > 0)
				{
					code += TextFunctions.Indent(this.m_PreviousCode, indent) + "\r\n";
				}
				if (evaluateCondition)
				{
					code += TextFunctions.Indent("If " + this.m_Condition, indent) + "\r\n";
					indent++;
				}

				if (this.m_PostCondition != String.Empty)
				{
					code += TextFunctions.Indent(this.m_PostCondition, indent) + "\r\n";
				}


				// On Web, the body sits in a Composite block, with an optional Confirm first.
				// Example with a condition on Web: If at indent 1, Composite at 2, body at 3,
				// EndComposite at 2, EndIf at 1.
				if (this.m_Platform == Global.Platform.Web)
				{
					code += TextFunctions.Indent("Composite", indent) + "\r\n";
					indent++;
					if (Global.AttributeValue(this.m_Node, "confirm") != String.Empty)
						code += TextFunctions.Indent("Confirm(\"" + Global.AttributeValue(this.m_Node, "confirm") + "\")", indent) + "\r\n";
				}
				if (subBody != String.Empty)
				{
					code += TextFunctions.Indent(subBody, indent) + "\r\n";
				}
				if (this.m_Platform == Global.Platform.Web)
				{
					indent--;
					code += TextFunctions.Indent("EndComposite", indent) + "\r\n";
				}
				if (evaluateCondition)
				{
					indent--;
					if (Global.AttributeValue(this.m_Node, "errorMessage") != String.Empty)
					{
						code += TextFunctions.Indent("Else", indent) + "\r\n";
						// A "Constant" message is quoted as a literal; any other message type is
						// emitted as an expression.
						if (Global.AttributeValue(this.m_Node, "messageType") == "Constant")
						{
							code += TextFunctions.Indent(String.Format("msg('{0}')", Global.AttributeValue(this.m_Node, "errorMessage")), indent + 1) + "\r\n";
						}
						else
						{
							code += TextFunctions.Indent(String.Format("msg({0})", Global.AttributeValue(this.m_Node, "errorMessage")), indent + 1) + "\r\n";
						}
					}
					code += TextFunctions.Indent("EndIf", indent) + "\r\n";
				}
				// The assembled code is passed through the action's execute-security wrapper
				// before EndSub closes it.
				value += ActionSecurity.SecurityControl(this.m_Node, code, "", "", ActionSecurity.Evaluate.Execute);
				value += "EndSub";
			}
			value += PostCodeEvent();
			return value;
		}
		#endregion


		#region General Functions

		public static ActionEvents AllActions(XmlNode node, KBModel model, Global.Platform platform)
		{
			ActionEvents actions = new ActionEvents(model, platform);
			// The XPath is relative to the given node. With no matching children, the collection
			// comes back empty.
			XmlNodeList nodes = node.SelectNodes("actions/action[@controlType='Event']");
			ActionEvent action;
			foreach (XmlNode n in nodes)
			{
				action = CreateAction(n, model, platform);
				actions.Add(action);
			}
			return actions;
		}

		public static ActionEvent CreateAction(XmlNode node, KBModel model, Global.Platform platform)
		{
			string name = Global.NodeName(node);
			string caption = Global.AttributeValue(node, "caption");
			string condition = Global.AttributeValue(node, "condition");
			// The node name serves as the action's name, its event name and its tooltip.
			return new ActionEvent(name, name, caption, name, condition, node, model, platform);
		}
		#endregion
	}
}
