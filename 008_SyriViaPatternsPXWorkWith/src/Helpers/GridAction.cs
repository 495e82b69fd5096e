/*
 * Describes one action shown in each row of a grid and turns its settings into generated source
 * text. A GridAction is built either from an XML action node or from the global work-with
 * configuration's standard actions, through ModeAction and DeleteInEditAction. DefineVariable and
 * DefineVariableSecurity declare the control variable and its "l"-prefixed Boolean security
 * variable. SetStart emits start-time code, and Link emits per-row load code that sets the image,
 * tooltip, link and disabled state. GridEvent emits the Click event or subroutine that runs the
 * action, and each of these wraps its text in ActionSecurity.SecurityControl. AllGridActions
 * gathers a node's in-grid actions into a GridActions list and sets the text-action flags that
 * Link's hasTextGridConditionActions argument stands for.
 */
using System;
using System.Collections.Generic;
using Artech.Architecture.Common.Objects;
using SyriVia.Patterns.PXTools.Helper;
using System.Xml;
using SyriVia.Patterns.PXTools;

namespace SyriVia.Patterns.PXWorkWith.Helpers
{
    /// <summary>
    /// Most branches below read fields filled by ActionGeneral, such as m_Node, m_Condition,
    /// m_EvaluateCondition, m_PreviousCode and m_CallType, so their values decide which code text
    /// is produced.
    /// </summary>
    public class GridAction : ActionGeneral
    {
        /// <summary>
        /// Both constructors copy m_Name into this field, and ControlName and the "l"-prefixed
        /// security variable names are derived from it.
        /// </summary>
        private string m_VarName;
        /// <summary>
        /// Empty means the action is secured as a plain action; any other value is a mode
        /// expression (see SecurityType and SecuritySubObject).
        /// </summary>
        private string m_Mode="";
        /// <summary>
        /// Extra code inserted right after the condition's If line in Link and GridEvent; in the
        /// XML constructor it comes from the conditionPostCode attribute.
        /// </summary>
        private string m_PostCondition = "";
        private int m_VarId;
        private int m_VarSecurityId;
    
        /// <summary>
        /// Never left empty: both constructors fall back to "PXToolsActionDisabled", which Link
        /// shows when the action is unavailable.
        /// </summary>
        private string m_DisabledImage;
        private bool m_EventAction;
        /// <summary>
        /// "Image" makes the action a bitmap variable (IsBitmapVariable); other values are handled
        /// as text actions.
        /// </summary>
        private string m_ControlType;
        /// <summary>
        /// When true, GridEvent appends a call to the 'SaveGridRows' subroutine inside the event
        /// (see MultiRowCode).
        /// </summary>
        private bool m_ForceGridLoad;

        /// <summary>
        /// The action becomes an image action only when the configuration has an image for
        /// anAction, otherwise a text action; the caption, tooltip, image and disabled image all
        /// come from that configuration entry, and the call type is "Link". For example, an action
        /// whose entry has an image gets type "Image", and its popup size is taken from width and
        /// height.
        /// </summary>
        public static GridAction ModeAction(string anAction, string condition, string trnName, string linkString, string modeFunctionCode, string target, string width, string height, KBModel model)
        {
            string type = "";
            if (GlobalWorkWithConfig.Config.StandardAction(anAction, "Image")!=string.Empty)
            {
                type = "Image";
            }
            else
            {
                type = "Text";
            }
            GridAction result = new GridAction(anAction, type, GlobalWorkWithConfig.Config.StandardAction(anAction, "Caption"),
                GlobalWorkWithConfig.Config.StandardAction(anAction, "Tooltip"), GlobalWorkWithConfig.Config.StandardAction(anAction, "Image"),
                "",  GlobalWorkWithConfig.Config.StandardAction(anAction, "DisabledImage"),
                trnName, target, linkString, "Link", modeFunctionCode, condition, model);
            result.PopupWidth = width;
            result.PopupHeight = height;
            // "Display" is the only mode that turns off IncludeWindowType.
            if (anAction == "Display")
            {
                result.IncludeWindowType = false;
            }
            return result;
        }

        /// <summary>
        /// Always an image action with call type "None", no link or target, and mode
        /// "TrnMode.Delete", so SecurityType reports a mode and SecuritySubObject returns that
        /// expression.
        /// </summary>
        public static GridAction DeleteInEditAction(string condition, string trnName, KBModel model)
        {
            GridAction result = new GridAction("Delete", "Image", GlobalWorkWithConfig.Config.StandardAction("Delete", "Caption"),
                GlobalWorkWithConfig.Config.StandardAction("Delete", "Tooltip"), GlobalWorkWithConfig.Config.StandardAction("Delete", "Image"),
                "", GlobalWorkWithConfig.Config.StandardAction("Delete", "DisabledImage"),
                trnName, "", "", "None", "TrnMode.Delete", condition, model);
            return result;
        }
        

        /// <summary>
        /// Uses Global.Platform.None when no platform is given.
        /// </summary>
        public GridAction(XmlNode actionNode, KBModel model) : this(actionNode, model, Global.Platform.None) { }

        /// <summary>
        /// The base receives the node name and picks BitmapVariable or TextVariable from the
        /// controlType attribute, the same test that later sets m_ControlType.
        /// </summary>
        public GridAction(XmlNode actionNode, KBModel model, Global.Platform platform):base(Global.NodeName(actionNode),Global.AttributeValue(actionNode, "controlType")=="Image"?ActionType.BitmapVariable:ActionType.TextVariable,actionNode, model, platform)
        {
            m_VarName = m_Name;
            m_ControlType = Global.AttributeValue(actionNode, "controlType");
            if (m_ControlType == "Image")
            {
                // Image actions are described by their tooltip, and text actions by their caption.
                m_Description = m_Tooltip;
            }
            else
            {
                m_Description = m_Caption;
            }

            string definedImage = Global.AttributeValue(actionNode, "definedImages");
            // A defined image other than "(none)" takes its disabled image from the configuration
            // entry of that defined image; otherwise the node's own disabledImage attribute is
            // used.
            if (m_ControlType == "Image" && definedImage!="(none)")
            {
                m_DisabledImage = GlobalWorkWithConfig.Config.StandardAction(definedImage, "DisabledImage");
            }
            else
            {
                m_DisabledImage = Global.AttributeValue(actionNode, "disabledImage");
            }
            if (m_DisabledImage == "")
            {
                m_DisabledImage = "PXToolsActionDisabled";
            }
            m_EventAction = false;
            m_PostCondition = Global.AttributeValue(actionNode, "conditionPostCode");
        }

        /// <summary>
        /// When type is "Image" and aDefinedImage is given, the image and disabled image come from
        /// that defined image's configuration entry, and so does the tooltip if aTooltip is empty;
        /// in every other case the passed values are used as they are.
        /// </summary>
        public GridAction(string aName, string type, string aCaption, string aTooltip, string aImage, string aDefinedImage,
                          string aDisabledImage, string aGxObject, string target, string aLink, string aCallType, string aMode,
                          string condition, KBModel model):
            base(aName, aGxObject, aLink, aCallType, target, (type=="Image"?ActionType.BitmapVariable:ActionType.TextVariable), model)
        {
            m_Name = aName;
            m_VarName = m_Name;
            m_Caption = aCaption;
            if (type == "Image" && aDefinedImage != String.Empty && aTooltip == String.Empty)
            {
                m_Tooltip = GlobalWorkWithConfig.Config.StandardAction(aDefinedImage, "Tooltip");
            }
            else
            {
                m_Tooltip = aTooltip;
            }
            if (type == "Image")
            {
                m_Description = m_Tooltip;
            }
            else
            {
                m_Description = m_Caption;
            }
            if (type=="Image" && aDefinedImage != String.Empty)
            {
                m_Image = GlobalWorkWithConfig.Config.StandardAction(aDefinedImage, "Image");
            }
            else
            {
                m_Image = aImage;
            }
            if (type == "Image" && aDefinedImage != String.Empty)
            {
                m_DisabledImage = GlobalWorkWithConfig.Config.StandardAction(aDefinedImage, "DisabledImage");
            }
            else
            {
                m_DisabledImage = aDisabledImage;
            }
            m_Mode = aMode;
            // The condition is kept as given; an empty string means the action is unconditional in
            // SetStart, Link and GridEvent.
            m_Condition	= condition;
            m_EventAction = false;
            m_ControlType = type;

            // Same fallback as the XML constructor, so every disabled-image call in Link has a
            // name to use.
            if (m_DisabledImage == "")
            {
                m_DisabledImage = "PXToolsActionDisabled";
            }
        }

        /// <summary>
        /// Only image actions get a variable, with name and description both set to m_VarName; text
        /// actions return null, which GridActions.DefineVariablesIn skips.
        /// </summary>
        public VariableDefinition DefineVariable()
        {
            if (IsBitmapVariable)
            {
                return VariableDefinition.CreateBitmap(m_VarName, m_VarName);
            }
             return null;
        }
        /// <summary>
        /// Declares the Boolean "l"+name variable used by the security code, for image actions and
        /// for text actions whose evaluateSecurity is "Start"; for example, an action named
        /// "Update" gets "lUpdate", and all other actions get null.
        /// </summary>
        public VariableDefinition DefineVariableSecurity()
        {
            if (ControlType == ControlEnumType.Image
                ||
                (ControlType == ControlEnumType.Text
                &&
                Global.AttributeValue(m_Node, "evaluateSecurity") == "Start"))
            {
                return VariableDefinition.CreateBasedOnDomain("l" + m_VarName, @"Security on " + m_VarName, "Boolean");
            }
            return null;
        }

        /// <summary>
        /// Renders with an empty title and no extra properties.
        /// </summary>
        public override string ToHtml()
        {
            return ToHtml("", null);
        }

        /// <summary>
        /// Renders the grid cell through PXTForm.GridImageAction using the theme class configured
        /// as "GridActionImage".
        /// </summary>
        public string ToHtml(string title, Dictionary<string,object> props)
        {
            return PXTForm.GridImageAction(m_VarName, GlobalWorkWithConfig.Config.Theme("GridActionImage"),title, props);
        }

        /// <summary>
        /// Start code is StartBody followed by the security check evaluated at load. Only image
        /// actions pass code for the allowed and denied cases.
        /// </summary>
        public string SetStart()
        {
            string eventCode = StartBody();
            string ifYesCode = "";
            string ifNoCode = "";
            if (ControlType == ControlEnumType.Image)
            {
                // The image is set here when the condition is not evaluated at load ("Load" or
                // "Both"), and either the evaluation is not "Default", there is previous code or
                // the call type is not "Link"; it is also set for "Export" or when there is no
                // condition. For example, an image action with "Default", no previous code, call
                // type "Link" and condition "&x > 0" gets nothing here, so Link sets its image per
                // row instead.
                if (((m_EvaluateCondition != "Default" || m_PreviousCode != string.Empty || m_CallType != "Link") &&
                    m_EvaluateCondition != "Load" && m_EvaluateCondition != "Both") || m_Name == "Export" || m_Condition == string.Empty)
                {
                    ifYesCode += LoadFromEnabledImage();

                    ifYesCode += SetTooltip(m_Tooltip);
                    // When security denies the action, the control is hidden rather than shown as
                    // disabled.
                    ifNoCode += String.Format("{0}.Visible = 0",ControlName);
                }
            }
            eventCode += ActionSecurity.SecurityControl(m_Node, GlobalWorkWithConfig.Config.IsStandardAction(m_Name), m_GxObject, m_Mode, ifYesCode, ifNoCode, "l" + m_VarName, ActionSecurity.Evaluate.Load);
            return eventCode;
        }

        /// <summary>
        /// Sets the enabled image and ends the line, so further code can follow directly.
        /// </summary>
        public string LoadFromEnabledImage()
        {
            return SetImage(m_Image) + "\r\n";
        }

        /// <summary>
        /// Produces the per-row load code. ifYesCode holds what runs when the action is available.
        /// ifNoCode disables an image action, and it is joined either with ifNoCodeTooltip (the
        /// errorSecurity text, for a security denial) or with ifNoCodeUnlock (the errorMessage, for
        /// a failed condition).
        /// </summary>
        public string Link(bool hasTextGridConditionActions)
        {
            string result = "";
            string ifYesCode = ConditionalImageBody();
            string ifNoCode = "";
            string ifNoCodeTooltip = "";
            string ifNoCodeUnlock = "";
            string quote = "";

            if (ControlType == ControlEnumType.Image)
            {
                // The disabled state removes the link, shows the disabled image and drops the
                // border. When the action has an event, it also makes the onclick handler return
                // false so clicks do nothing.
                ifNoCode += String.Format("{0}.Link = \"\"", ControlName)+ "\r\n";
                ifNoCode += String.Format("{0}.FromImage(!\"{1}\")", ControlName, m_DisabledImage)+ "\r\n";
                ifNoCode += String.Format("{0}.BorderWidth = 0", ControlName) + "\r\n";
                if (HasEvent())
                {
                    ifNoCode += String.Format("{0}.JSEvent('onclick', \"false\")", ControlName) + "\r\n";
                }
                ifNoCodeTooltip += String.Format("{0}.Tooltiptext = \"" + Global.AttributeValue(m_Node, "errorSecurity") + "\"", ControlName);
                // The errorMessage is wrapped in quotes unless messageType is "Variable", in which
                // case it is emitted as an expression.
                quote = Global.AttributeValue(m_Node, "messageType")=="Variable"?"":"\"";
                ifNoCodeUnlock += String.Format("{0}.Tooltiptext = " + quote + Global.AttributeValue(m_Node, "errorMessage") + quote, ControlName);
            }

            
            bool conditionAdded = false;
            if (ControlType == ControlEnumType.Image)
            {
                if (Global.AttributeValue(m_Node, "confirm") != String.Empty)
                {
                    // Confirmation code is added only when there is a confirm text and also a
                    // confirm condition, a variable confirm type or an event. conditionAdded then
                    // stops the later onclick re-enable, because ConfirmBody handles the click in
                    // that case.
                    if (Global.AttributeValue(m_Node, "confirmCondition") != String.Empty || Global.AttributeValue(m_Node, "confirmType") == "Variable" || HasEvent()
                        )
                    {
                        conditionAdded = true;
                        ifYesCode += ConfirmBody();
                    }
                }
            }
            if (HasConditionOnLoad())
            {
                // Nesting depth used to indent later lines: 0 without a condition, or 1 inside the
                // "If m_Condition" block.
                int numIfs = 0;
                if (m_PreviousCode.Trim().Length != 0)
                {
                    ifYesCode += TextFunctions.Indent(m_PreviousCode, 1) + "\r\n";
                }
                if (m_Condition != String.Empty)
                {
                    // Inside the If, the enabled image and tooltip are restored, because rows that
                    // fail the condition get the disabled look in the Else branch.
                    ifYesCode += "If " + m_Condition + "\r\n";
                    ifYesCode += TextFunctions.Indent(SetImage(m_Image), 1) + "\r\n";
                    ifYesCode += TextFunctions.Indent(SetTooltip(m_Tooltip), 1) + "\r\n";
                    if (ControlType == ControlEnumType.Image && !conditionAdded && HasEvent())
                    {
                        ifYesCode += TextFunctions.Indent(String.Format("{0}.JSEvent('onclick', \"true\")", ControlName), 1) + "\r\n";
                    }
                    numIfs++;
                }
                if (m_PostCondition != String.Empty)
                {
                    ifYesCode += TextFunctions.Indent(m_PostCondition, numIfs) + "\r\n";
                }
                if (ControlType == ControlEnumType.Image)
                {
                    // The link is set during load only when the condition is evaluated at "Load"
                    // or "Default"; the other modes leave it to the event.
                    if (m_EvaluateCondition == "Load" || m_EvaluateCondition == "Default")
                    {
                        string linkBody = LinkBody();
                        if (linkBody != String.Empty)
                        {
                            ifYesCode += TextFunctions.Indent(linkBody, numIfs) + "\r\n";
                            ifYesCode += String.Format("{0}.BorderWidth = 0", ControlName);
                        }
                    }
                }
                else // PXTools Text
                {
                    if (hasTextGridConditionActions)
                    {
                        // A text action that passes the condition is added to the row's &Actions
                        // list as AddItem("Name","Caption"), but only when the grid has
                        // conditional text actions.
                        ifYesCode += TextFunctions.Indent(String.Format("&Actions.AddItem(" + '"' + "{0}" + '"' + "," + '"' + "{1}" + '"' + ")", Name, Caption), numIfs);
                    }
                }
                // Only image actions have a visible disabled state, so text actions close the If
                // without an Else.
                if (m_Condition != String.Empty && ControlType == ControlEnumType.Image)
                {
                    ifYesCode += "\r\nElse\r\n";
                    ifYesCode += TextFunctions.Indent(ifNoCode + ifNoCodeUnlock, numIfs);
                }
                if (m_Condition != String.Empty)
                {
                    ifYesCode += "\r\nEndIf" ;
                }
            }
            else if (ControlType == ControlEnumType.Text && hasTextGridConditionActions == true)
            {
                // Without a load condition, a text action is still added to &Actions whenever the
                // grid uses the conditional text list, so the list stays complete.
                ifYesCode += String.Format("&Actions.AddItem(" + '"' + "{0}" + '"' + "," + '"' + "{1}" + '"' + ")", Name, Caption);
            }
            else if (ControlType == ControlEnumType.Image )
            {
                // An unconditioned image action sets its image and tooltip here only when security
                // is checked and evaluated at load.
                if (Global.AttributeValue(m_Node, "checkSecurity") == "true" && Global.AttributeValue(m_Node, "evaluateSecurity") == "Load")
                {
                    ifYesCode += SetImage(m_Image) + "\r\n";
                    ifYesCode += SetTooltip(m_Tooltip);
                }
            }

            if (ControlType == ControlEnumType.Image ||
                (ControlType == ControlEnumType.Text && Global.AttributeValue(m_Node,"evaluateSecurity")=="Start"))
            {
                
                string elseVarName = "";
                // The security variable is passed only when security is evaluated at start or the
                // action is a standard one; otherwise elseVarName stays empty.
                if (Global.AttributeValue(m_Node, "evaluateSecurity") == "Start" || GlobalWorkWithConfig.Config.IsStandardAction(m_Name))
                {
                    elseVarName = "l" + m_VarName;
                    
                }


                result += ActionSecurity.SecurityControl(m_Node, GlobalWorkWithConfig.Config.IsStandardAction(m_Name), m_GxObject
                    , m_Mode
                    , ifYesCode
                    , ifNoCode + ifNoCodeTooltip
                    , elseVarName
                    , ActionSecurity.Evaluate.Event);
            }
            else
            {
                // Text actions not evaluated at start use the overload without an XML node,
                // evaluated at load against "l"+m_VarName.
                result += ActionSecurity.SecurityControl(null, ifYesCode, ifNoCode + ifNoCodeTooltip, "l" + m_VarName
                    , ActionSecurity.Evaluate.Load);
            }
                   
            return result;
        }
        /// <summary>
        /// Only image actions have a tooltip property; for example, "&amp;Update" with tooltip
        /// "Modify" gives &amp;Update.Tooltiptext = "Modify", while text actions get an empty
        /// string.
        /// </summary>
        public string SetTooltip(string tooltip)
        {
            if (IsBitmapVariable)
            {
                return string.Format("{0}.Tooltiptext = \"{1}\"", ControlName, tooltip!= string.Empty?tooltip:"");
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Emits the handler that runs the action: "Event &amp;X.Click ... Endevent" for an image
        /// action that has an event, or "Sub 'Actions.Click.X' ... EndSub" for a text action.
        /// "Export" never gets one. An empty EventBody also yields no handler unless the call type
        /// is "None", and every case with no handler returns an empty string.
        /// </summary>
        public string GridEvent()
        {
            

            string eventCode = EventBody();

            if ((ControlType == ControlEnumType.Image && HasEvent()) || ControlType == ControlEnumType.Text)
            {
                if (m_Name != "Export")
                {
                    if (eventCode != "" || m_CallType == "None")
                    {
                        string eventCodeMultiRow = MultiRowCode();
                        // Starts at 1 because the body sits inside the event or subroutine, and
                        // becomes 2 once the body is wrapped in the condition's If.
                        int numIfs = 1;
                        string result = "";
                        string ifYesCode = "";
                        
                        if (ControlType == ControlEnumType.Image)
                        {
                            result += "\r\nEvent " + ControlName + ".Click\r\n";
                        }
                        else // PXTools Text
                        {
                            result += "\r\nSub '" + SubrutineName + "'\r\n";
                        }
                        if (m_PreviousCode.Trim().Length != 0)
                        {
                            ifYesCode += TextFunctions.Indent(m_PreviousCode, 1) + "\r\n";
                        }
                        // The condition is checked again at click time when it is non-empty and
                        // either evaluation is "Event" or "Both", or evaluation is "Default" with
                        // previous code or with an image action whose call type is not "Link". For
                        // example, "Default" with a Link image and no previous code relies on
                        // Link's load-time check instead.
                        bool forcedCondition = m_Condition != String.Empty && (( m_EvaluateCondition=="Default" &&( m_PreviousCode!=string.Empty || (ControlType==ControlEnumType.Image && m_CallType!="Link"))) || m_EvaluateCondition=="Event" || m_EvaluateCondition=="Both");
                        if (m_Condition != String.Empty && forcedCondition)
                        {
                            ifYesCode += TextFunctions.Indent("If " + m_Condition, 1) + "\r\n";
                            numIfs++;
                        }
                        // The post-condition code is left out when the condition is evaluated only
                        // at load.
                        if (m_PostCondition != String.Empty && m_EvaluateCondition != "Load")
                        {
                            ifYesCode += TextFunctions.Indent(m_PostCondition, numIfs) + "\r\n";
                        }
                        ifYesCode += TextFunctions.Indent(eventCode, numIfs) + "\r\n";
                        if (forcedCondition)
                        {
                            if (Global.AttributeValue(m_Node, "errorMessage") != string.Empty)
                            {
                                ifYesCode += TextFunctions.Indent("Else", 1) + "\r\n";
                                // A "Constant" message is quoted inside msg('...'); any other
                                // message type is passed to msg as an expression.
                                if (Global.AttributeValue(m_Node, "messageType") == "Constant")
                                {
                                    ifYesCode += TextFunctions.Indent(string.Format("msg('{0}')", Global.AttributeValue(m_Node, "errorMessage")), 2) + "\r\n";
                                }
                                else
                                {
                                    ifYesCode += TextFunctions.Indent(string.Format("msg({0})", Global.AttributeValue(m_Node, "errorMessage")), 2) + "\r\n";
                                }
                            }
                            ifYesCode += TextFunctions.Indent("EndIf", 1) + "\r\n";
                        }

                        string varNameSecurity = "";
                        // The security variable is used only by the same actions that
                        // DefineVariableSecurity declares a variable for; other text actions pass
                        // an empty name.
                        if (ControlType == ControlEnumType.Image ||
                            (ControlType == ControlEnumType.Text && Global.AttributeValue(m_Node, "evaluateSecurity") == "Start"))
                        {
                            varNameSecurity = "l" + m_VarName;
                        }

                        result += ActionSecurity.SecurityControl(m_Node, ifYesCode, "", varNameSecurity, ActionSecurity.Evaluate.Event_Default);
                        // The grid-row save call is placed after the security block but still
                        // inside the handler.
                        if (eventCodeMultiRow!=string.Empty)
                        {
                            result += TextFunctions.Indent(eventCodeMultiRow, 1) + "\r\n";
                        }
                        if (ControlType == ControlEnumType.Image)
                        {
                            result += "Endevent";
                        }
                        else // PXTools Text
                        {
                            result += "EndSub";
                        }
                        result += PostCodeEvent();
                        return result;
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Returns the save call only when AllGridActions set ForceGridLoad from the node's
        /// forceGridLoad attribute, and returns an empty string otherwise.
        /// </summary>
        private string MultiRowCode()
        {
            if (m_ForceGridLoad)
            {
                return "Do 'SaveGridRows'";
            }
            else
            {
                return "";
            }
        }

        public int VarId
        {
            get
            {
                return m_VarId;
            }
            set
            {
                m_VarId = value;
            }
        }

        public int VarSecurityId
        {
            get
            {
                return m_VarSecurityId;
            }
            set
            {
                m_VarSecurityId = value;
            }
        }


        /// <summary>
        /// Must match the Sub header that GridEvent writes for text actions; for example, "Export"
        /// becomes Actions.Click.Export.
        /// </summary>
        public string SubrutineName
        {
            get 
            {
                return "Actions.Click." + m_Name;
            }
        }

        public string Caption
        {
            get { return m_Caption; }
        }

        public bool EventAction
        {
            set { m_EventAction = value; }
            get { return m_EventAction; }
        }
        public bool HasConditionalCalls
        {
            set { m_ConditionalCalls = value; }
            get { return m_ConditionalCalls; }
        }

        public System.Collections.ArrayList ConditionalCalls
        {
            set { a_ConditionalCalls = value; }
            get { return a_ConditionalCalls; }
        }

        public bool IsBitmapVariable
        {
            get { return m_ControlType == "Image"; }
        }

        public string GxObject
        {
            get { return m_GxObject; }
        }

        public string ConditionPostCode
        {
            get { return m_PostCondition; }
            set { m_PostCondition = value; }
        }

        public bool ForceGridLoad
        {
            get { return m_ForceGridLoad; }
            set { m_ForceGridLoad = value; }
        }

        /// <summary>
        /// An empty m_Mode marks a plain action; any mode, such as the "TrnMode.Delete" from
        /// DeleteInEditAction, makes it a mode sub-object.
        /// </summary>
        public string SecurityType
        {
            get 
            {
                if (m_Mode == "")
                {
                    return "GxSubObjectType.Action";
                }
                else
                {
                    return "GxSubObjectType.Mode";
                }            
            }
        }

        /// <summary>
        /// For a plain action the name is returned as a quoted string literal, for example
        /// "\"Export\""; for a mode, the mode expression is returned unquoted.
        /// </summary>
        public string SecuritySubObject
        {
            get
            {
                if (m_Mode == "")
                {
                    return "\"" + m_Name + "\"";
                }
                else
                {
                    return m_Mode;
                }
            }
        }

        /// <summary>
        /// The generated variable reference, for example "&amp;Delete", which every property
        /// assignment in the emitted code uses.
        /// </summary>
        public string ControlName
        {
            get
            {
                return "&" + m_VarName;
            }
        }

        /// <summary>
        /// The result starts from the modes' own actions. Each actions/action child whose inGrid is
        /// "true" (case-insensitive) is appended with the grid's ForceGridLoad value. A "Text"
        /// action sets HasTextGridActions, and also HasTextGridConditionActions when it has a
        /// condition or checkSecurity is true. The controlType comparison is case-sensitive.
        /// </summary>
        public static GridActions AllGridActions(XmlNode node, GridModes modes, KBModel model, Global.Platform platform)
        {
            GridActions result = modes.ToGridActions();
            bool forceLoad = Global.AttributeValue(node, "forceGridLoad")=="true";

            foreach (XmlNode actionNode in node.SelectNodes("actions/action"))
            {
                if (Global.AttributeValue(actionNode, "inGrid").ToLower() == "true")
                {
                    if (Global.AttributeValue(actionNode, "controlType") == "Text")
                    {
                        result.HasTextGridActions = true;
                        if (Global.AttributeValue(actionNode, "condition") != string.Empty || Global.AttributeValue(actionNode, "checkSecurity").ToLower() == "true")
                        {
                            result.HasTextGridConditionActions = true;
                        }
                    }
                    GridAction act = new GridAction(actionNode, model,platform);
                    act.ForceGridLoad = forceLoad;
                    result.Add(act);
                }
            }
            return result;
        }
    }
    
}
