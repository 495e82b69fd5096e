/*
 * Builds the button actions of a generated screen and writes their generated code as text: `Event
 * … EndEvent` blocks, visibility and security code run at load time, and `Visible … If` rules. An
 * action comes from one of three places: an XML action node, a standard action name whose caption,
 * tooltip, image and class are looked up in GlobalWorkWithConfig, or a transaction mode such as
 * Insert or Display. CreateAction picks the class: MultiRowActionButton when multiRowSelection is
 * true, StandardActionButton for a plain standard action, otherwise ActionButton itself.
 * ButtonEvent builds its block from the virtual hooks MultiRowPreviousCode, MultiRowPostCode and
 * MultiRowEvent, which subclasses override. The inherited fields m_Condition, m_PreviousCode,
 * m_Node and m_EventName tie the constructors to the code-writing methods.
 */
using System;
using System.Xml;
using Artech.Architecture.Common.Objects;

using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Patterns.PXWorkWith.Helpers
{
    public class ActionButton : ActionGeneral
    {
        private bool m_ForceGridLoad;
        /// <summary>
        /// Name of the grid container, set through ContainerName. MultiRowPostCode passes it to
        /// SaveGridSubrutine when a custom previousCodeGridSave is configured, so set it before
        /// calling ButtonEvent with forceGridLoad.
        /// </summary>
        private String m_ContainerName;
        /// <summary>
        /// Set from the node's checkRowSelected attribute. Only when this is true and the caller
        /// also passes hasRowSelection does ButtonEvent wrap the body in `If &amp;RowSelected …
        /// Else Msg … EndIf`.
        /// </summary>
        private Boolean m_CheckRowSelected;
        /// <summary>
        /// Code from the node's conditionPostCode attribute. ButtonEvent emits it just inside the
        /// condition's If, before the body. When empty it emits nothing.
        /// </summary>
        protected String m_PostCondition = "";

        /// <summary>
        /// Node-based constructor that CreateAction uses for custom actions. The checkRowSelected
        /// value is lower-cased before the comparison, so "True" and "TRUE" both switch the check
        /// on.
        /// </summary>
        public ActionButton(String aName, String aEvent, String aCaption, String aTooltip, String condition, XmlNode aNode, KBModel model, SyriVia.Patterns.PXTools.Helper.Global.Platform platform)
            : base(aName, ActionType.Button, aNode, model, platform)
        {
            this.m_Description = this.m_Caption;
            // Without a node, m_PostCondition keeps its empty default, so ButtonEvent adds no
            // post-condition line.
            if (m_Node != null)
            {
                this.m_PostCondition = SyriVia.Patterns.PXTools.Helper.Global.AttributeValue(this.m_Node, "conditionPostCode");
            }
            this.m_CheckRowSelected = SyriVia.Patterns.PXTools.Helper.Global.AttributeValue(this.m_Node, "checkRowSelected").ToLower() == "true";
        }

        /// <summary>
        /// Same as the standard-action constructor below, with isParentPopup set to false.
        /// </summary>
        public ActionButton(String aName, String aEvent, String aCaption, String aTooltip, KBModel model, SyriVia.Patterns.PXTools.Helper.Global.Platform platform)
            : this(aName, aEvent, aCaption, aTooltip, false, model, platform)
        {
        }

        /// <summary>
        /// Builds a standard action with no node. On SmartDevice, Enter becomes the default Save
        /// event and Search becomes an image-only quick search button with a blank caption.
        /// </summary>
        public ActionButton(String aName, String aEvent, String aCaption, String aTooltip, Boolean isParentPopup, KBModel model, SyriVia.Patterns.PXTools.Helper.Global.Platform platform)
            : base(aName, ActionType.Button, model, platform)
        {
            this.m_Name = aName;

            // Cancel maps to EventCancel on every platform. Enter and Search are only remapped on
            // SmartDevice; on any other platform they fall through to the plain else branch.
            if (aEvent == "Cancel")
            {
                this.m_EventName = "EventCancel";
            }
            else if (aEvent == "Enter" && platform == SyriVia.Patterns.PXTools.Helper.Global.Platform.SmartDevice)
            {
                this.m_EventName = "Save";
                this.m_Default = true;
            }
            else if (aEvent == "Search" && platform == SyriVia.Patterns.PXTools.Helper.Global.Platform.SmartDevice)
            {
                this.m_EventName = aEvent;
                this.m_ButtonType = ButtonType.LeftButton;
                this.m_Image = GlobalWorkWithConfig.Config.StandardAction(aEvent, "Image");
                // The caption is a single space rather than empty on purpose: the fallback below
                // only replaces "", so the button stays blank instead of showing m_Name.
                aCaption = " ";
                this.m_IncludeInMenuOptions = true;
                this.m_ButtonTypeRelation = ButtonTypeRelation.im_quicksearch;
            }
            else
            {
                this.m_EventName = aEvent;
            }

            this.m_IsParenPopup = isParentPopup;
            // An empty caption falls back to the name, and an empty tooltip falls back to the
            // resulting caption. For example, aName "Update" with an empty caption and tooltip
            // gives caption, description and tooltip all equal to "Update".
            this.m_Caption = aCaption != "" ? aCaption : this.m_Name;
            this.m_Description = this.m_Caption;
            this.m_Tooltip = aTooltip != "" ? aTooltip : this.m_Caption;

            // This constructor has no node, so the condition and previous code start empty.
            // ButtonEvent's withCondition is then false until something else sets m_Condition.
            this.m_Condition = "";
            this.m_PreviousCode = "";
        }

        /// <summary>
        /// Builds a transaction mode action (Insert, Update, Display and so on); on Web it is
        /// a link or event, otherwise a button.
        /// </summary>
        internal ActionButton(String name, String aEvent, String aCaption, String tooltip, String gxObject, String linkString, String callType, String target, String mode, String evaluateCondition, KBModel model, SyriVia.Patterns.PXTools.Helper.Global.Platform platform)
            : base(name, gxObject, linkString, callType, target, evaluateCondition, platform == SyriVia.Patterns.PXTools.Helper.Global.Platform.Web ? ActionType.LinkOrEvent : ActionType.Button, model, platform)
        {
            // This flag makes ButtonLoad take the transaction-mode security branch, which uses
            // m_GxObject and m_Mode.
            this.m_IsTrnModeAction = true;

            this.m_Name = name;
            // Description and tooltip both take the tooltip text.
            this.m_Description = tooltip;
            this.m_Tooltip = tooltip;
            this.m_Mode = mode;
        }

        /// <summary>
        /// Creates a mode action for a transaction. On Web the call is a link opened in a
        /// popup of the given size; Insert evaluates its condition as Default, other modes as
        /// Event. Display omits the window type.
        /// </summary>
        public static ActionButton Mode(String actionName, String trnName, String linkString, String modeFunctionCode, String target, String width, String height, KBModel model, SyriVia.Patterns.PXTools.Helper.Global.Platform platform)
        {
            ActionButton actionButton;

            if (platform == SyriVia.Patterns.PXTools.Helper.Global.Platform.Web)
            {
                // The action name serves as both name and event. Insert evaluates its condition as
                // "Default" and every other mode as "Event"; ButtonEvent's withCondition accepts
                // both, so the condition is emitted either way when it is non-empty.
                actionButton = new ActionButton(actionName, actionName, GlobalWorkWithConfig.Config.StandardAction(actionName, "Caption"), GlobalWorkWithConfig.Config.StandardAction(actionName, "Tooltip"),
                    trnName, linkString, "Link", target, modeFunctionCode, actionName != "Insert" ? "Event" : "Default", model, platform);

                // Width and height are stored exactly as given; no parsing or checks happen here.
                actionButton.PopupWidth = width;
                actionButton.PopupHeight = height;

                if (actionName == "Display")
                {
                    actionButton.IncludeWindowType = false;
                }
            }
            else
            {
                // Off Web the mode is reached through an event call, and no popup size or
                // window-type setting is applied.
                actionButton = new ActionButton(actionName, actionName, GlobalWorkWithConfig.Config.StandardAction(actionName, "Caption"), GlobalWorkWithConfig.Config.StandardAction(actionName, "Tooltip"),
                    trnName, linkString, "Event", target, modeFunctionCode, "Event", model, platform);
            }

            return actionButton;
        }

        public static ActionButton StandardAction(String actionName, KBModel model)
        {
            // Defaults to the Web platform.
            return StandardAction(actionName, model, SyriVia.Patterns.PXTools.Helper.Global.Platform.Web);
        }

        public static ActionButton StandardAction(String actionName, KBModel model, SyriVia.Patterns.PXTools.Helper.Global.Platform platform)
        {
            // cadenaCaption holds the configured Tooltip and cadCaption the configured Caption.
            // They go into the constructor's tooltip and caption positions, so if the config
            // returns empty, the name-and-caption fallbacks apply.
            String cadenaCaption = GlobalWorkWithConfig.Config.StandardAction(actionName, "Tooltip"),
                cadCaption = GlobalWorkWithConfig.Config.StandardAction(actionName, "Caption");

            return new ActionButton(actionName, actionName, cadCaption, cadenaCaption, model, platform);
        }

        /// <summary>
        /// Returns rule text that hides the button when its condition is false, or an empty string
        /// when there is no load-time condition. For example, with ControlName "BtnX" and condition
        /// "&amp;A &gt; 0" the first line is `BtnX.Visible      = Boolean.False If .NOT. (&amp;A
        /// &gt; 0) ;`.
        /// </summary>
        public String TransactionRules()
        {
            String reglaCondition = "";
            // The negated text is built even when the condition is empty, but it is only used
            // after the non-empty check below.
            String strNegCondicion = ".NOT. ("+ this.m_Condition + ")";

            if (HasConditionOnLoad() && this.m_Condition != String.Empty)
            {
                reglaCondition += this.ControlName + ".Visible      = Boolean.False If " + strNegCondicion + " ;\r\n";

                // For any BorderProgrammingStyle other than the value tested here, the left and
                // right border images get the same hiding rule, so they disappear together with
                // the button.
                if (SyriVia.Patterns.PXTools.Helper.GlobalConfigGeneral.Config.Form("BorderProgrammingStyle") != "GeneXus")
                {
                    reglaCondition += this.LeftImageName + ".Visible  = Boolean.False If " + strNegCondicion + " ;\r\n";
                    reglaCondition += this.RightImageName + ".Visible = Boolean.False If " + strNegCondicion + " ;\r\n";
                }
            }

            return reglaCondition;
        }

        /// <summary>
        /// Read by MultiRowPostCode; it has no default value.
        /// </summary>
        public String ContainerName
        {
            get
            {
                return this.m_ContainerName;
            }
            set
            {
                this.m_ContainerName = value;
            }
        }

        public String GxObject
        {
            get
            {
                return this.m_GxObject;
            }
        }

        public String PreviousCode
        {
            get
            {
                return this.m_PreviousCode;
            }
        }

        /// <summary>
        /// Maps to the inherited m_ThemeClass, which CreateAction and CreateStandardAction also
        /// set.
        /// </summary>
        public string ButtonThemeClass
        {
            get
            {
                return this.m_ThemeClass;
            }
            set
            {
                this.m_ThemeClass = value;
            }
        }

        /// <summary>
        /// Event name written into the generated `Event` header. CreateStandardAction uses this
        /// setter to turn Cancel into Close.
        /// </summary>
        public String Event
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

        /// <summary>
        /// Delegates to the base class StartBody.
        /// </summary>
        public String StartCode()
        {
            return base.StartBody();
        }

        /// <summary>
        /// Returns the load-time code: an optional condition check wrapped in one of four
        /// security-control variants. The order of branches matters: the transaction-mode flag is
        /// tested before the StandardActionButton type test, and both come before the node's
        /// evaluateSecurity attribute.
        /// </summary>
        public String ButtonLoad()
        {
            String sCode = "";
            String disableCode = this.DisableCode();
            String previousCode = "";

            // Only with a load-time condition does SecurityCheckStatement combine the condition,
            // the previous code and the enable and disable code; the result is indented one level.
            // Otherwise previousCode stays empty.
            if (this.HasConditionOnLoad())
            {
                previousCode += SyriVia.Patterns.PXTools.Helper.TextFunctions.Indent(ActionSecurity.SecurityCheckStatement(this.m_Condition, this.m_PreviousCode, this.EnableCode(), this.DisableCode()), 1);
            }

            if (this.m_IsTrnModeAction)
            {
                sCode += ActionSecurity.SecurityControl(this.m_Node, this.m_IsTrnModeAction, this.m_GxObject, this.m_Mode, previousCode,
                    disableCode, "", ActionSecurity.Evaluate.Yes);
            }
            else if (this is StandardActionButton)
            {
                // Standard actions are treated as mode actions whose mode is derived from the
                // action name through SetMode, not from m_Mode.
                sCode += ActionSecurity.SecurityControl(this.m_Node, true, this.m_GxObject, SyriVia.Patterns.PXTools.Helper.Global.SetMode(this.m_Name), previousCode,
                    disableCode, "", ActionSecurity.Evaluate.Yes);
            }
            else if (SyriVia.Patterns.PXTools.Helper.Global.AttributeValue(this.m_Node, "evaluateSecurity") == "Load")
            {
                // When evaluateSecurity is "Load", security is passed with Evaluate.No; every
                // other value falls through to Evaluate.Yes.
                sCode += ActionSecurity.SecurityControl(this.m_Node, previousCode, disableCode, "", ActionSecurity.Evaluate.No);
            }
            else
            {
                sCode += ActionSecurity.SecurityControl(this.m_Node, previousCode, disableCode, "", ActionSecurity.Evaluate.Yes);
            }
            return sCode;
        }

        /// <summary>
        /// Convenience overloads. They leave row selection, forced grid load and grid state off.
        /// </summary>
        public String ButtonEvent()
        {
            return ButtonEvent(false, true, false, false, false);
        }

        public String ButtonEvent(Boolean hasMultiRowActionsWithSelectionRow, Boolean backLinkEnabled)
        {
            return ButtonEvent(hasMultiRowActionsWithSelectionRow, backLinkEnabled, false, false, false);
        }

        /// <summary>
        /// Writes one event block plus any post-event code. The three hook results are computed
        /// first, so subclasses can change the code placed before the body, the body itself, and
        /// the code placed after it.
        /// </summary>
        public String ButtonEvent(Boolean hasMultiRowActionsWithSelectionRow, Boolean backLinkEnabled, Boolean hasRowSelection, Boolean forceGridLoad, Boolean needGridState)
        {
            String preCodeEvent = this.MultiRowPreviousCode(hasMultiRowActionsWithSelectionRow, forceGridLoad, needGridState);

            String postCodeEvent = this.EventBody();
            String codeEvento = this.MultiRowPostCode(hasMultiRowActionsWithSelectionRow, forceGridLoad, needGridState);

            String sCode = "";

            // A Prompt call type produces an empty event with no body.
            if (SyriVia.Patterns.PXTools.Helper.Global.AttributeValue(this.m_Node, "callType") == "Prompt")
            {
                sCode += "\r\nEvent '" + this.m_EventName + "'\r\n";
                sCode += "EndEvent";
            }
            else if (this.m_Name.ToLower() == "cancel")
            {
                sCode += "\r\nEvent '" + this.m_EventName + "'\r\n";
                sCode += Global.Indent(postCodeEvent, 1, 0) + "\r\n";
                sCode += "EndEvent";
            }
            else if (this.m_Name.ToLower() == "stop")
            {
                sCode += "\r\nEvent '" + this.m_EventName + "'\r\n";
                sCode += Global.Indent(postCodeEvent, 1, 0) + "\r\n";
                sCode += "EndEvent";
            }
            else if (postCodeEvent != "" || this.m_CallType == "None")
            {
                // The condition is applied only for the evaluate modes Default, Event or Both, and
                // only when it is non-empty.
                Boolean withCondition = (this.m_EvaluateCondition == "Default" || this.m_EvaluateCondition == "Event" || this.m_EvaluateCondition == "Both") && this.m_Condition != string.Empty;

                // Events that IsGXAction recognises are written without quotes; all others are
                // quoted as user events.
                if (SyriVia.Patterns.PXTools.Helper.Global.IsGXAction(this.m_EventName, this.m_Platform))
                {
                    sCode += "\r\nEvent " + this.m_EventName + "\r\n";
                }
                else
                {
                    sCode += "\r\nEvent '" + this.m_EventName + "'\r\n";
                }

                String segCode = "";
                // nivel is the current indentation depth. Each opened If or Composite raises it
                // and each closer lowers it, so closers line up with their openers. Example with
                // row selection, a condition and SmartDevice: `If &RowSelected` at 1, `If cond` at
                // 2, Composite at 3, body at 4, EndComposite at 3, EndIf at 2, the outer Else and
                // EndIf at 1.
                Int32 nivel = 1;

                if (hasRowSelection && this.m_CheckRowSelected)
                {
                    segCode += Global.Indent("If &RowSelected", nivel, 0) + "\r\n";
                    nivel++;
                }
                if (this.m_PreviousCode.Trim().Length != 0)
                {
                    segCode += TextFunctions.Indent(this.m_PreviousCode, nivel) + "\r\n";
                }
                if (preCodeEvent != string.Empty)
                {
                    segCode += TextFunctions.Indent(preCodeEvent, nivel) + "\r\n";
                }
                if (withCondition)
                {
                    segCode += TextFunctions.Indent("If " + this.m_Condition, nivel) + "\r\n";
                    nivel++;
                }
                // The post-condition code sits inside the condition's If, so it runs only when the
                // condition holds.
                if (this.m_PostCondition != string.Empty)
                {
                    segCode += TextFunctions.Indent(this.m_PostCondition, nivel) + "\r\n";
                }
                // On SmartDevice the body goes inside a Composite block, with an optional
                // Confirm first so the user is asked before any command runs.
                if (this.m_Platform == Global.Platform.SmartDevice)
                {
                    segCode += TextFunctions.Indent("Composite", nivel) + "\r\n";
                    nivel++;
                
                    // The confirm text is placed inside double quotes exactly as it appears in the
                    // node, without escaping.
                    if (Global.AttributeValue(this.m_Node, "confirm") != String.Empty)
                    {
                        segCode += TextFunctions.Indent("Confirm(\"" + Global.AttributeValue(this.m_Node, "confirm") + "\")", nivel) + "\r\n";
                    }
                }

                if (postCodeEvent != string.Empty)
                {
                    // The body goes through MultiRowEvent, which subclasses may override to wrap
                    // it.
                    segCode += TextFunctions.Indent(this.MultiRowEvent(postCodeEvent, forceGridLoad), nivel) + "\r\n";
                }

                if (this.m_Platform == Global.Platform.SmartDevice)
                {
                    nivel--;
                    segCode += TextFunctions.Indent("EndComposite", nivel) + "\r\n";
                }

                // nivel is lowered before the Else and EndIf so they align with the If opened
                // above.
                if (withCondition)
                {
                    nivel--;
                    if (Global.AttributeValue(this.m_Node, "errorMessage") != string.Empty)
                    {
                        segCode += TextFunctions.Indent("Else", nivel) + "\r\n";
                        // With messageType "Constant" the errorMessage text is quoted as a
                        // literal. Any other value inserts it unquoted, as an expression.
                        if (Global.AttributeValue(this.m_Node, "messageType") == "Constant")
                            segCode += TextFunctions.Indent(String.Format("msg('{0}')", Global.AttributeValue(this.m_Node, "errorMessage")), nivel + 1) + "\r\n";
                        else
                            segCode += TextFunctions.Indent(String.Format("msg({0})", Global.AttributeValue(this.m_Node, "errorMessage")), nivel + 1) + "\r\n";
                    }
                    segCode += TextFunctions.Indent("EndIf", nivel) + "\r\n";
                }

                // This closes the row-selection If. When nothing is selected, the configured
                // NoRowsSelectedError label is shown.
                if (hasRowSelection && this.m_CheckRowSelected)
                {
                    nivel--;
                    segCode += Global.Indent("Else", nivel, 0) + "\r\n" +
                                Global.Indent("Msg(\"" + GlobalWorkWithConfig.Config.Label("NoRowsSelectedError") + "\")", nivel + 1, 0) + "\r\n" +
                                Global.Indent("EndIf", nivel, 0) + "\r\n";
                }

                // The code from MultiRowPostCode goes after every closer, at the outermost level
                // the counter has returned to.
                if (codeEvento!=string.Empty)
                {
                    segCode += TextFunctions.Indent(codeEvento, nivel) + "\r\n";
                }

                // The whole assembled block is wrapped by SecurityControl with Evaluate.Always
                // before EndEvent is appended.
                sCode += ActionSecurity.SecurityControl(this.m_Node, segCode, "", "", ActionSecurity.Evaluate.Always);
                sCode += "EndEvent";
            }

            // Choice of the post-event subroutine: forceGridLoad picks SaveGridState when grid
            // state is needed and SaveGridRows otherwise; without forceGridLoad, SaveGridState is
            // used only when grid state is needed; otherwise it is empty. The result is always
            // passed to base.PostCodeEvent, including for the Prompt, Cancel and Stop branches.
            string postEventSubrutine = "";

            if (forceGridLoad)
            {
                if (needGridState)
                {
                    postEventSubrutine = "Do 'SaveGridState'";
                }
                else
                {
                    postEventSubrutine = "Do 'SaveGridRows'";
                }
            }
            else if (needGridState)
            {
                postEventSubrutine = "Do 'SaveGridState'";
            }
            sCode += base.PostCodeEvent(postEventSubrutine);
            return sCode;
        }

        // grid code before call the trn.
        public virtual String MultiRowPreviousCode(Boolean hasMultiRowActionsWithSelectionRow, Boolean forceGridLoad, Boolean needGridState)
        {
			return "";
        }

        // grid code after call 
        public virtual String MultiRowPostCode(Boolean hasMultiRowActionsWithSelectionRow, Boolean forceGridLoad, Boolean needGridState)
        {
			if (this.m_Platform == SyriVia.Patterns.PXTools.Helper.Global.Platform.Web)
			{
				if (forceGridLoad)
				{
					// A custom previousCodeGridSave replaces the standard subroutine calls and
					// takes priority over grid state.
					if (SyriVia.Patterns.PXTools.Helper.Global.AttributeValue(this.m_Node, "previousCodeGridSave") != string.Empty)
					{
						// The node's `attributes` child and m_ContainerName are passed to
						// SaveGridSubrutine, with the custom code as its source.
						return GlobalWW.SaveGridSubrutine(this.m_Node.SelectSingleNode("attributes"), this.m_ContainerName, hasMultiRowActionsWithSelectionRow, forceGridLoad, SyriVia.Patterns.PXTools.Helper.Global.AttributeValue(this.m_Node, "previousCodeGridSave"), "");
					}
					if (needGridState)
					{
						return "Do 'SaveGridState'";
					}
					return "Do 'SaveGridRows'";
				}
				else
				{
					if (needGridState)
					{
						return "Do 'SaveGridState'";
					}
					return "";
				}
			}
			return "";
        }

        /// <summary>
        /// Hook that receives the body; the base version returns it unchanged.
        /// </summary>
        public virtual String MultiRowEvent(String callString, Boolean forceGridLoad)
        {
			return callString;
        }

        /// <summary>
        /// Lines that make the button and, depending on the border style, its left and right images
        /// visible. ButtonLoad passes them to SecurityCheckStatement.
        /// </summary>
        public String EnableCode()
        {
            String enableCode = "";

            enableCode += this.ControlName + ".Visible = Boolean.True\r\n";

            if (SyriVia.Patterns.PXTools.Helper.GlobalConfigGeneral.Config.Form("BorderProgrammingStyle") != "GeneXus")
            {
                enableCode += this.LeftImageName + ".Visible  = Boolean.True\r\n";
                enableCode += this.RightImageName + ".Visible = Boolean.True\r\n";
            }

            return enableCode;
        }

        /// <summary>
        /// The hiding counterpart of EnableCode. The spaces in the assignments only align the
        /// generated lines.
        /// </summary>
        public String DisableCode()
        {
            String disableCode = "";

            disableCode += this.ControlName + ".Visible      = Boolean.False\r\n";

            if (SyriVia.Patterns.PXTools.Helper.GlobalConfigGeneral.Config.Form("BorderProgrammingStyle") != "GeneXus")
            {
                disableCode += this.LeftImageName + ".Visible  = Boolean.False\r\n";
                disableCode += this.RightImageName + ".Visible = Boolean.False\r\n";
            }

            return disableCode;
        }

        /// <summary>
        /// Decided by the action name alone, through Global.IsStandardAction.
        /// </summary>
        public Boolean IsStandardAction()
        {
            return SyriVia.Patterns.PXTools.Helper.Global.IsStandardAction(this.m_Name);
        }

        /// <summary>
        /// Reads the attribute from m_Node again on every access instead of returning
        /// m_CheckRowSelected.
        /// </summary>
        public Boolean CheckRowSelected
        {
            get
            {
                return SyriVia.Patterns.PXTools.Helper.Global.AttributeValue(this.m_Node, "checkRowSelected").ToLower() == "true";
            }
        }

        /// <summary>
        /// A standard Search action with the configured caption and class, built for Web.
        /// </summary>
        public static ActionButton Search(XmlNode node, XmlNode trnNode, KBModel model)
        {
            return CreateStandardAction("Search", node, trnNode, model);
        }

        public static ActionButtons AllActions(XmlNode node, XmlNode trnNode, XmlNode attributesNode, String containerName, Boolean includeMultiRow, KBModel model)
        {
            return AllActions(node, "actions/action", trnNode, attributesNode, containerName, includeMultiRow, null, model, SyriVia.Patterns.PXTools.Helper.Global.Platform.Web);
        }

        public static ActionButtons AllActions(XmlNode node, XmlNode trnNode, XmlNode attributesNode, String containerName, Boolean includeMultiRow, KBModel model, SyriVia.Patterns.PXTools.Helper.Global.Platform platform)
        {
            return AllActions(node, "actions/action", trnNode, attributesNode, containerName, includeMultiRow, null, model, platform);
        }

        public static ActionButtons AllActions(XmlNode node, String actionsPath, XmlNode trnNode, XmlNode attributesNode, String containerName, Boolean includeMultiRow, KBModel model)
        {
            return AllActions(node, actionsPath, trnNode, attributesNode, containerName, includeMultiRow, null, model, SyriVia.Patterns.PXTools.Helper.Global.Platform.Web);
        }

        public static ActionButtons AllActions(XmlNode node, XmlNode trnNode, XmlNode attributesNode, String containerName, Boolean includeMultiRow, SyriVia.Patterns.PXTools.Helper.ParameterList parameterList, KBModel model, SyriVia.Patterns.PXTools.Helper.Global.Platform platform)
        {
            return AllActions(node, "actions/action", trnNode, attributesNode, containerName, includeMultiRow, parameterList, model, platform);
        }

        /// <summary>
        /// The collection initializer calls ActionButtons.Add with the selected action nodes and
        /// the remaining arguments, so that Add method builds each action.
        /// </summary>
        public static ActionButtons AllActions(XmlNode node, String actionsPath, XmlNode trnNode, XmlNode attributesNode, String containerName, Boolean includeMultiRow, SyriVia.Patterns.PXTools.Helper.ParameterList parameterList, KBModel model, SyriVia.Patterns.PXTools.Helper.Global.Platform platform)
        {
            return new ActionButtons(model, platform) { { node.SelectNodes(actionsPath), trnNode, attributesNode, containerName, includeMultiRow, parameterList } };
        }

        public static ActionButton CreateAction(XmlNode node, XmlNode trnNode, XmlNode attributesNode, String containerName, SyriVia.Patterns.PXTools.Helper.ParameterList parameterList, KBModel model)
        {
            return CreateAction(node, trnNode, attributesNode, containerName, parameterList, model, SyriVia.Patterns.PXTools.Helper.Global.Platform.Web);
        }

        /// <summary>
        /// The node's name becomes the action name. Its attributes decide which class is built, and
        /// the button class and cancel handling are then applied to whichever object results.
        /// </summary>
        public static ActionButton CreateAction(XmlNode node, XmlNode trnNode, XmlNode attributesNode, String containerName, SyriVia.Patterns.PXTools.Helper.ParameterList parameterList, KBModel model, SyriVia.Patterns.PXTools.Helper.Global.Platform platform)
        {
            String actionName = SyriVia.Patterns.PXTools.Helper.Global.NodeName(node);
            String gxObject = SyriVia.Patterns.PXTools.Helper.Global.AttributeValue(node, "gxObject");
            String caption = SyriVia.Patterns.PXTools.Helper.Global.AttributeValue(node, "caption");
            String condition = SyriVia.Patterns.PXTools.Helper.Global.AttributeValue(node, "condition");
            String buttonClass = SyriVia.Patterns.PXTools.Helper.Global.AttributeValue(node, "buttonClass");
            String previousCode = SyriVia.Patterns.PXTools.Helper.Global.AttributeValue(node, "previousCode");
            String eventName = SyriVia.Patterns.PXTools.Helper.Global.AttributeValue(node, "event");
            Boolean hasChildren = node.ChildNodes.Count > 0;
            ActionButton newAction;

            // Multi-row selection wins over every other check, including the standard-action test.
            if (SyriVia.Patterns.PXTools.Helper.Global.AttributeValue(node, "multiRowSelection").ToLower() == "true")
            {
                newAction = new MultiRowActionButton(actionName, actionName, caption, actionName, condition, node, attributesNode, model, platform);
            }
            else if (GlobalWorkWithConfig.Config.IsStandardAction(actionName) && gxObject == "" && previousCode == "" && eventName == "" && hasChildren == false && trnNode != null)
            {
                newAction = CreateStandardAction(actionName, node, trnNode, caption, buttonClass, parameterList, model, platform);
            }
            else
            {
                // For custom actions the action name is used as both event and tooltip.
                newAction = new ActionButton(actionName, actionName, caption, actionName, condition, node, model, platform);
            }

            // An explicit buttonClass attribute overrides the theme class, including any class
            // CreateStandardAction took from the config.
            if (buttonClass != "")
            {
                newAction.m_ThemeClass = buttonClass;
            }

            // This runs after CreateStandardAction, so when IsCancelAction accepts the action,
            // EventCancel replaces any event set there, such as Close.
            if (newAction.IsCancelAction())
            {
                newAction.m_EventName = "EventCancel";
            }
            return newAction;
        }

        public static ActionButton CreateStandardAction(String actionName, XmlNode node, XmlNode trnNode, KBModel model)
        {
            return CreateStandardAction(actionName, node, trnNode, "", "", null, model, SyriVia.Patterns.PXTools.Helper.Global.Platform.Web);
        }

        /// <summary>
        /// Empty caption and theme class are filled from the config for this action. The tooltip
        /// always comes from the config, the condition from the node, and the event name from
        /// StandardActionButton.EventName.
        /// </summary>
        public static ActionButton CreateStandardAction(String actionName, XmlNode node, XmlNode trnNode, String customCaption, String customThemeClass, SyriVia.Patterns.PXTools.Helper.ParameterList parameterList, KBModel model, SyriVia.Patterns.PXTools.Helper.Global.Platform platform)
        {
            if (customCaption == "")
            {
                customCaption = GlobalWorkWithConfig.Config.StandardAction(actionName, "Caption");
            }

            if (customThemeClass == "")
            {
                customThemeClass = GlobalWorkWithConfig.Config.StandardAction(actionName, "ButtonClass");
            }

            StandardActionButton newAction = new StandardActionButton(actionName, StandardActionButton.EventName(actionName), customCaption, GlobalWorkWithConfig.Config.StandardAction(actionName, "Tooltip"),
                SyriVia.Patterns.PXTools.Helper.Global.AttributeValue(node, "condition"), node, trnNode, parameterList, model, platform);

            // If both the custom value and the config value are empty, the theme class keeps
            // whatever the constructor gave it.
            if (customThemeClass != "")
            {
                newAction.m_ThemeClass = customThemeClass;
            }

            // The name is compared in lower case, so "Cancel" and "CANCEL" both get the Close
            // event.
            if (actionName.ToLower() == "cancel")
            {
                newAction.Event = "Close";
            }
            return newAction;
        }
    }
}
