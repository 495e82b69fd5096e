/*
 * Turns one XML action node into the text of a generated subroutine, and builds the set of such
 * actions for a container. Subroutine collects three pieces through virtual hooks: pre-code from
 * MultiRowPreviousCode, the body from MultiRowEvent, and post-code from MultiRowPostCode. In this
 * class the pre-code hook adds nothing, the body passes through unchanged, and grid-saving code is
 * emitted after the body. MultiRowActionEvent overrides the hooks. Nested If, Composite and Else
 * blocks share one level counter, so every opening step must be undone by a matching decrement.
 * CreateAction chooses the class from the node's multiRowSelection attribute.
 */
using System;

using System.Xml;

using Artech.Architecture.Common.Objects;
using Artech.Common.Properties;
using Artech.Architecture.Common.Services;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Parts;
using Artech.Genexus.Common;

using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Patterns.PXWorkWith.Helpers
{
	public class ActionEvent : ActionGeneral
	{
        bool m_ForceGridLoad;
        /// <summary>
        /// Set by AllActions after construction and passed to GlobalWW.SaveGridSubrutine when
        /// grid-saving code is built, so it is null until then.
        /// </summary>
        string m_ContainerName;

		/// <summary>
		/// Code from the node's conditionPostCode attribute, written inside the condition's If just
		/// before the body; it stays empty when there is no node.
		/// </summary>
		protected string m_PostCondition = "";
        /// <summary>
        /// True only when checkRowSelected equals "true" ignoring case; together with the
        /// hasRowSelection argument it adds the If &amp;RowSelected wrapper.
        /// </summary>
        bool m_CheckRowSelected;
		
		public ActionEvent( string aName, string aEvent, string aCaption, string aTooltip, string condition, XmlNode aNode, KBModel model, Global.Platform platform)
			: base( aName, ActionType.Event, aNode, model, platform )

		{
			m_Description = m_Caption;

			if( m_Node != null )
			{
				m_PostCondition = Global.AttributeValue( m_Node, "conditionPostCode" );
			}

            m_CheckRowSelected = Global.AttributeValue(m_Node, "checkRowSelected").ToLower() == "true";
		}

        public string ContainerName
        {
            get
            {
                return m_ContainerName;
            }
            set
            {
                m_ContainerName = value;
            }
        }

        public string GxObject
		{
			get { return m_GxObject; }
		}

		public string PreviousCode
		{
			get { return m_PreviousCode; }
		}

        public string Event
		{
			get { return m_EventName; }
			set { m_EventName = value; }
		}

        /// <summary>
        /// Calls the full overload with backLinkEnabled true and every other flag false, so no row
        /// check, multi-row handling or grid-saving code is produced.
        /// </summary>
        public string Subroutine()
        {
            return Subroutine(false, true, false, false, false);
        }

        /// <summary>
        /// Nesting trace with row selection checked, a condition evaluated and the SmartDevice
        /// platform: If &amp;RowSelected at level 1, If condition at 2, Composite at 3, body at 4,
        /// EndComposite at 3, the condition's Else/EndIf at 2, and the row check's Else/EndIf at 1.
        /// </summary>
        public string Subroutine(bool hasMultiRowActionsWithSelectionRow, bool backLinkEnabled, bool hasRowSelection, bool forceGridLoad, bool needGridState)
		{
            //Multi-Row PreviousCode
            string multiRowPreviousCode = MultiRowPreviousCode(hasMultiRowActionsWithSelectionRow, forceGridLoad, needGridState);

			// Body
			string body = EventBody();

            //Multi-Row PostCode
            string multiRowPostCode = MultiRowPostCode(hasMultiRowActionsWithSelectionRow, forceGridLoad, needGridState);

			string subroutine = "";

			// The Sub block is written only when there is a body or the call type is "None";
			// otherwise the result holds just the PostCodeEvent text.
			if( body != "" || m_CallType == "None" )
			{
				// The condition is wrapped around the body only for evaluation modes Default,
				// Event or Both and only when a condition is present.
				bool conditionEvaluated = ( m_EvaluateCondition == "Default" || m_EvaluateCondition == "Event" || m_EvaluateCondition == "Both" ) && m_Condition != String.Empty;

				subroutine +=  "\r\nSub '" + m_EventName + "'\r\n";
				string code = "";
				int level = 1;

                // Opens the outer If; the matching Else with the no-rows message is added after
                // everything else, so level must be back where it started by then.
                if (hasRowSelection && m_CheckRowSelected)
                {
                    code += TextFunctions.Indent("If &RowSelected", level) + "\r\n";
                    level++;
                }

				// Previous code is written before the condition's If, so it runs even when the
				// condition turns out false.
				if( m_PreviousCode.Trim().Length != 0 )
				{
					code += m_PreviousCode.Indent( level ) + "\r\n";
				}

                if (multiRowPreviousCode != String.Empty)
				{
                    code += multiRowPreviousCode.Indent(level) + "\r\n";
				}

				if( conditionEvaluated  )
				{
					code += ("If " + m_Condition).Indent( level ) + "\r\n";
					level++;
				}

				if( m_PostCondition != String.Empty )
				{
					code += m_PostCondition.Indent( level ) + "\r\n";
				}

				// On SmartDevice the body is wrapped in Composite so the confirmation and body run as
				// one unit; the EndComposite below undoes this level increment.
				if( m_Platform == Global.Platform.SmartDevice )
				{
					code += "Composite".Indent( level ) + "\r\n";
					level++;

					if( Global.AttributeValue( m_Node, "confirm" ) != String.Empty )
						code += ("Confirm(\"" + Global.AttributeValue( m_Node, "confirm" ) + "\")").Indent( level ) + "\r\n";
				}

				if( body != String.Empty )
				{
					code += MultiRowEvent( body, forceGridLoad ).Indent( level ) + "\r\n";
				}

				if( m_Platform == Global.Platform.SmartDevice )
				{
					level --;
					code += "EndComposite".Indent( level ) + "\r\n";
				}

				// The error message sits one level below the Else. A messageType of "Constant"
				// wraps it in single quotes; any other value emits it as an expression.
				if( conditionEvaluated )
				{
					level --;
					if( Global.AttributeValue( m_Node, "errorMessage" ) != String.Empty )
					{
						code += "Else".Indent( level ) + "\r\n";

						if( Global.AttributeValue( m_Node, "messageType" ) == "Constant" )
							code += String.Format("msg('{0}')",Global.AttributeValue( m_Node, "errorMessage" )).Indent( level + 1 ) + "\r\n";
						else
							code += String.Format("msg({0})",Global.AttributeValue( m_Node, "errorMessage" )).Indent( level + 1 ) + "\r\n";
					}
					code += "EndIf".Indent( level ) + "\r\n";
				}

                // Decrements level before writing Else/EndIf, which puts them level with the If
                // &RowSelected above.
                if (hasRowSelection && m_CheckRowSelected)
                {
                    level--;
                    code += TextFunctions.Indent("Else", level) + "\r\n" +
                        TextFunctions.Indent("Msg(\"" + GlobalWorkWithConfig.Config.Label("NoRowsSelectedError") + "\")", level + 1) + "\r\n" +
                        TextFunctions.Indent("EndIf", level) + "\r\n";
                }

                // All blocks are closed by now and level is back to 1, so post-code runs whatever
                // the condition or row check decided.
                if (multiRowPostCode != String.Empty)
                {
                    code += multiRowPostCode.Indent(level) + "\r\n";
                }
			
				// The assembled code goes through ActionSecurity.SecurityControl with
				// Evaluate.Call before EndSub is appended; any wrapping is decided there.
				subroutine +=  ActionSecurity.SecurityControl(m_Node, code, "", "", ActionSecurity.Evaluate.Call);

				subroutine +=  "EndSub" ;
			}

            // forceGridLoad with needGridState gives SaveGridState, forceGridLoad alone gives
            // SaveGridRows, needGridState alone gives SaveGridState, and neither gives an empty
            // string.
            string preCodeEvent = "";
            if (forceGridLoad)
            {
                if (needGridState)
                {
                    preCodeEvent = "Do 'SaveGridState'";
                }
                else
                {
                    preCodeEvent = "Do 'SaveGridRows'";
                }
            }
            else if (needGridState)
            {
                preCodeEvent = "Do 'SaveGridState'";
            }

            subroutine += PostCodeEvent(preCodeEvent);
			return subroutine;
		}


        public virtual string MultiRowPreviousCode(bool hasMultiRowActionsWithSelectionRow, bool forceGridLoad, bool needGridState)
        {
            return "";
        }

        /// <summary>
        /// Grid saving for an ordinary action runs after the body. With forceGridLoad, a
        /// previousCodeGridSave attribute selects the generated save routine built from the node's
        /// attributes child; otherwise one of the two Do calls is used.
        /// </summary>
        public virtual string MultiRowPostCode(bool hasMultiRowActionsWithSelectionRow, bool forceGridLoad, bool needGridState)
        {
            if (forceGridLoad)
            {
                if (Global.AttributeValue(m_Node, "previousCodeGridSave") != String.Empty)
                {
                    // Passes the forceGridLoad argument through.
                    return GlobalWW.SaveGridSubrutine(m_Node.SelectSingleNode("attributes"), m_ContainerName, hasMultiRowActionsWithSelectionRow, forceGridLoad, Global.AttributeValue(m_Node, "previousCodeGridSave"), "");
                }
                else if (needGridState)
                {
                    return "Do 'SaveGridState'";
                }
                else
                {
                    return "Do 'SaveGridRows'";
                }
            }
            else if(needGridState)
            {
                return "Do 'SaveGridState'";
            }

            return "";
        }

        /// <summary>
        /// Hook for wrapping the body; the base returns it unchanged.
        /// </summary>
        public virtual string MultiRowEvent(string callString, bool forceGridLoad)
        {
            return callString;
        }

        /// <summary>
        /// Reads the attribute from the node on each call instead of the field set in the
        /// constructor.
        /// </summary>
        public bool CheckRowSelected
        {
            get
            {
                return (Global.AttributeValue(m_Node, "checkRowSelected").ToLower() == "true");
            }
        }


		#region "	Static	"

		public static ActionEvents AllActions( XmlNode node, KBModel model, Global.Platform platform)
		{
			return AllActions( node, null, null, model, platform );
		}

		/// <summary>
		/// The three-argument overload passes null for both attributesNode and containerName.
		/// </summary>
		public static ActionEvents AllActions( XmlNode node, XmlNode attributesNode, string containerName, KBModel model, Global.Platform platform)
		{
			ActionEvents actions = new ActionEvents( model, platform);

            ActionEvent subrutineAction;

			// Only action children of the node's actions element whose controlType is "Event" are
			// taken, in document order.
			foreach( XmlNode aux in node.SelectNodes( "actions/action[@controlType='Event']" ) )
			{
                subrutineAction = CreateAction(aux, attributesNode, containerName, model, platform);
                // The container name is assigned here because neither constructor accepts it.
                subrutineAction.ContainerName = containerName;
				actions.Add( subrutineAction );
			}

			return actions;
		}

        public static ActionEvent CreateAction(XmlNode node, XmlNode attributesNode, string containerName, KBModel model, Global.Platform platform)
        {
            
			string name = Global.NodeName( node );

			string caption = Global.AttributeValue( node, "caption" );
			string condition = Global.AttributeValue( node, "condition" );

            ActionEvent a = null;

            if( Global.AttributeValue( node, "multiRowSelection" ).ToLower() == "true" )
			{
                // The node name is passed as name, event and tooltip alike.
                a = new MultiRowActionEvent(name, name, caption, name, condition, node, attributesNode, model, platform);
			}
			else
			{
                a = new ActionEvent(name, name, caption, name, condition, node, model, platform);
			}
            return a;
        }


		#endregion

	}
}
