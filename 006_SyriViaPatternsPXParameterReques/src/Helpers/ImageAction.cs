/*
 * Models an image-control action and emits GeneXus source for it. The constructor reads the node's
 * tooltip, disabled image and execute attribute. Link produces the load-time code that enables or
 * disables the image, and ImageEvent produces the Event...Endevent block; both route their code
 * through ActionSecurity.SecurityControl. Indent prefixes every line of a block with tabs.
 * AllActions and AllFormActions build an ImageActions collection from nodes whose controlType is
 * "Image".
 */
using System;
using System.Xml;

using SyriVia.Patterns.PXTools.Helper;

using Artech.Architecture.Common.Objects;
using Artech.Udm.Framework;
using Artech.Genexus.Common.Objects;
using System.Collections;

namespace SyriVia.Patterns.PXParameterRequest.Helpers
{
	/// <summary>
	/// Image counterpart of ActionButton, built only from XML nodes with action type Normal.
	/// </summary>
	public class ImageAction : ActionGeneral
	{
		protected bool m_GlobalCall;
		/// <summary>
		/// When non-empty, security treats the action as a mode rather than a named action; see
		/// SecurityType and SecuritySubObject.
		/// </summary>
		private string m_Mode = "";
		/// <summary>
		/// Bitmap shown while the action is unavailable; it defaults to PXToolsActionDisabled when
		/// the node gives none.
		/// </summary>
		private string m_DisabledImage = "";
		/// <summary>
		/// Code inserted right after the opening If of the condition, both in Link and in
		/// ImageEvent.
		/// </summary>
		private string m_PostCondition = "";

		public ImageAction(XmlNode aNode, KBModel model) : base(Global.NodeName(aNode), ActionGeneral.ActionType.Normal, aNode, model)
		{
			m_Description = m_Tooltip;
			m_DisabledImage  = Global.AttributeValue(aNode, "disabledImage");
			if (m_DisabledImage == "")
				m_DisabledImage = "PXToolsActionDisabled";
			// Exact, case-sensitive match on the execute attribute; unlike ActionButton there is
			// no exception for Cancel.
			m_GlobalCall = Global.AttributeValue(aNode, "execute") == "General Conditions and Calls";
		}
	
		/// <summary>
		/// Builds load-time code for the image. With previous code P and condition C the result is:
		/// P at indent 0, If C, then post-condition code and, for actions without an event,
		/// LinkBody at indent 1; then Else, the disabled block at indent 1, and EndIf.
		/// </summary>
		public string Link()
		{
			string coder = StartBody();
			int quantity = 0;

			string codeCondition = ConditionalImageBody(); 
			string controlDisabled = "";
			if (HasConditionOnLoad()) 
			{
				if (m_PreviousCode != string.Empty)
					codeCondition += TextFunctions.Indent(m_PreviousCode, quantity) + "\r\n";				

				if (m_Condition != string.Empty)
				{
					codeCondition += TextFunctions.Indent("If " + m_Condition, quantity) + "\r\n";
					quantity++; 
                }

				if (m_PostCondition != string.Empty)
					codeCondition += TextFunctions.Indent(m_PostCondition, quantity);            

                
				// Actions with an event get their behaviour from ImageEvent, so the link is
				// written only when there is no event.
				if (!HasEvent())
					codeCondition += TextFunctions.Indent(LinkBody(), quantity);
			}

			// The disabled block hides the control, clears its link and tooltip and loads the
			// disabled bitmap. It serves as the Else branch and as the denied case passed to
			// SecurityControl.
			controlDisabled += string.Format("{0}.Visible = Boolean.False", this.ControlName) + "\r\n";
			controlDisabled += string.Format("{0}.Link = \"\"", this.ControlName) + "\r\n";
			controlDisabled += string.Format("{0}.Bitmap = LoadBitmap(!\"{1}\")", this.ControlName, this.m_DisabledImage) + "\r\n";
			controlDisabled += string.Format("{0}.Tooltiptext = \"\"", this.ControlName);

			if  (HasConditionOnLoad() && m_Condition != string.Empty)
			{
				codeCondition += "\r\nElse\r\n";
				codeCondition += TextFunctions.Indent(controlDisabled, quantity);
				codeCondition += "\r\nEndIf";
			}

			// Insert-mode actions (control named NewControl) and actions with evaluateSecurity
			// "Start" use the overload that also takes the GX object and mode.
			if (IsInsertModeAction() || Global.AttributeValue(m_Node, "evaluateSecurity") == "Start")
				coder += ActionSecurity.SecurityControl(m_Node, this.IsInsertModeAction(), m_GxObject, m_Mode, codeCondition, controlDisabled);
			else
				coder += ActionSecurity.SecurityControl(m_Node, codeCondition, controlDisabled);

			return coder; 
		}

		public bool HasThisAction(string modeName)
		{
			// Case-insensitive match of a mode name against the action name.
			return modeName.ToUpper() == this.m_Name.ToUpper();	
		}

		public string GxObject
		{
			get 
			{
				return this.m_GxObject; 
			}
		}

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
    
		public bool HasGlobalCall()
		{
			return m_GlobalCall;
		}

		public string ImageEvent()
		{
			if (HasEvent())
			{
				string body = EventBody();
				
				// An empty body suppresses the event unless the call type is "None"; in that case
				// the event still carries its condition and message code.
				if (body == string.Empty && m_CallType != "None")
					return "";

				// The event header always uses the quoted action name.
				string coder = "\r\nEvent '" + m_Name + "'\r\n";
				string codeCondition = "";
				int quantity = 1;

				if (m_PreviousCode.Trim().Length > 0)
					codeCondition += TextFunctions.Indent(m_PreviousCode, quantity) + "\r\n";
				
				if (m_Condition != string.Empty)
				{
					codeCondition += TextFunctions.Indent("If " + m_Condition, quantity) + "\r\n";
					quantity++;
				}

				if (m_PostCondition != string.Empty)
					codeCondition += TextFunctions.Indent(m_PostCondition, quantity);

				// Uses the local Indent rather than TextFunctions.Indent.
				codeCondition += ImageAction.Indent(body, quantity) + "\r\n"; 
		
				if (m_Condition != string.Empty)
				{
					if (Global.AttributeValue(m_Node, "errorMessage") != string.Empty) 
					{
						// Else and EndIf are fixed at indent 1 and the message at 2, matching the
						// If opened at quantity 1.
						codeCondition += TextFunctions.Indent("Else", 1) + "\r\n";
						if (Global.AttributeValue(m_Node, "messageType") == "Constant")
							codeCondition += TextFunctions.Indent(string.Format("msg('{0}')", Global.AttributeValue(m_Node, "errorMessage")), 2) + "\r\n";
						else
							codeCondition += TextFunctions.Indent(string.Format("msg({0})", Global.AttributeValue(m_Node, "errorMessage")), 2) + "\r\n";
					}

					codeCondition += TextFunctions.Indent("EndIf", 1) + "\r\n";
				}

				// Evaluate.Event places the security check inside the event, with no disabled
				// code.
				coder += ActionSecurity.SecurityControl(m_Node, codeCondition, "", "", ActionSecurity.Evaluate.Event);
				coder += "Endevent";
				coder += PostCodeEvent();

				return coder;
			}
			else
				return "";
		}
		
		public bool IsInsertModeAction()
		{
			return (m_ControlName == "NewControl");
		}  

		/// <summary>
		/// Disjoint from IsInsertModeAction: an Insert action whose control is NewControl counts
		/// only as insert-mode.
		/// </summary>
		public bool IsInsertUserAction()
		{
			return (m_Name == "Insert" && m_ControlName != "NewControl");
		}

		/// <summary>
		/// Prefixes each line with quantity tabs, e.g. Indent("A\r\nB", 2) gives "\t\tA\r\n\t\tB".
		/// Zero or a negative quantity returns source unchanged, and a trailing \r\n leaves a
		/// trailing run of tabs. Only \r\n breaks are recognised.
		/// </summary>
		public static string Indent(string source, int quantity)
		{
			string tab = "";
			for (int i = 1; i <= quantity; i++)
			{
				tab += "\t";
			}
			return  tab + source.Replace("\r\n", "\r\n" + tab);
		}

		/// <summary>
		/// All the Image actions of a section
		/// </summary>
		/// <param name="node">Section node</param>
		/// <param name="model">Knowledge Base Model</param>
		/// <returns>An ImageActions collection</returns>
		public static ImageActions AllActions(XmlNode node, KBModel model)
		{
			ArrayList list = new ArrayList();

			foreach (XmlNode n in node.SelectNodes("actions/action"))
			{
				if (Global.AttributeValue(n, "controlType") == "Image")
				{
					list.Add(n);
				}
			}

			// The list overload filters on controlType again, so it also accepts unfiltered node
			// lists.
			return AllActions(list, model);
		}

		/// <summary>
		/// All the Image actions of a list of action nodes
		/// </summary>
		/// <param name="actions">List of action nodes</param>
		/// <param name="model">Knowledge Base Model</param>
		/// <returns>An ImageActions collection</returns>
		public static ImageActions AllActions(ArrayList actions, KBModel model)
		{
			ImageActions images = new ImageActions(model);

			foreach (XmlNode n in actions)
			{
				if (Global.AttributeValue(n, "controlType") == "Image")
				{
					images.Add(new ImageAction(n, model));
				}
			}

			return images;
		}

		/// <summary>
		/// All the Image actions of an Object
		/// </summary>
		/// <param name="node">Whole Object or a partial one</param>
		/// <param name="xmlPath">Xml path to go through the actions</param>
		/// <param name="model">Knowledge Base Model</param>
		/// <returns>An ImageActions collection</returns>
		public static ImageActions AllActions(XmlNode node, string xmlPath, KBModel model)
		{
			ImageActions images = new ImageActions(model);

			foreach (XmlNode n in node.SelectNodes(xmlPath))
			{
				if (Global.AttributeValue(n, "controlType") == "Image")
				{
					images.Add(new ImageAction(n, model));
				}
			}

			return images;
		}

		/// <summary>
		/// All the Image actions of a Form
		/// </summary>
		/// <param name="node">An XmlNode of the form</param>
		/// <param name="model">Knowledge Base Model</param>
		/// <returns>An ImageActions collection</returns>
		public static ImageActions AllFormActions(XmlNode node, KBModel model)
		{
			ImageActions images = new ImageActions(model);

			foreach (XmlNode n in node.SelectNodes("*//action"))
			{
				if (Global.AttributeValue(n, "controlType") == "Image")
				{
					images.Add(new ImageAction(n, model));
				}
			}

			return images;
		}

		#region // Propiedades...
		/// <summary>
		/// Returns a GeneXus sub-object type as source text: Mode when m_Mode is set, otherwise
		/// Action.
		/// </summary>
		public string SecurityType
		{
			get
			{
				if (this.m_Mode != "")
					return "GxSubObjectType.Mode";
				else
					return "GxSubObjectType.Action";
			}
		}

		public string SecuritySubObject
		{
			get
			{
				// A mode is returned as written, while an action name is wrapped in double quotes,
				// e.g. Delete becomes "Delete".
				if (this.m_Mode != "")
					return this.m_Mode;
				else
					return "\"" + this.m_Name + "\"";
			}
		}
		#endregion
	}
}
