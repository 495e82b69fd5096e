/*
 * Generates the code and markup fragments for one user action, which may be a button, an image, a
 * grid action or a plain event. The fragments include form markup, rule and event code, link
 * assignments, confirmation scripts, security registration and separate post-code events. The
 * constructors fill the public m_ fields in one of three ways: from standard-action and theme
 * settings in GlobalConfigGeneral.Config, from the attributes of an XML action node, or from
 * explicit call arguments. Only the node constructor runs CheckValidActionPostCode, which writes
 * warnings for post-code settings. The generator methods read these fields at call time, and many
 * also read m_Node again, so their output depends on which constructor was used and on any later
 * field changes. HasEvent decides whether the action is emitted as event code (EventBody, and an
 * event name in ToForm) or as a link on the control (LinkBody); the node's conditional calls
 * become Do Case blocks in both.
 */
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Services;
using Artech.Architecture.UI.Framework.Services;
using Artech.Architecture.BL.Framework.Services;
using Artech.Common.Helpers.Structure;
using Artech.Genexus.Common.Parts;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Parts.SDT;
using Artech.Packages.Patterns;

using Artech.Genexus.Common.Helpers;


namespace SyriVia.Patterns.PXTools.Helper
{
	/// <summary>
	/// Holds one action's settings in public, mutable fields. Callers can adjust them after
	/// construction, because every generator method reads them only when it is called.
	/// </summary>
	public class ActionGeneral
	{
		#region ActionType Enum

		/// <summary>
		/// The constructors can replace the value they are given. The node constructor turns it
		/// into ImageGrid or TextGrid when inGrid is true, into Image or Text otherwise, and into
		/// Event when controlType is Event. The explicit-popup constructor stores Confirm as Text.
		/// </summary>
		public enum ActionType { Image, Text, ImageGrid, TextGrid, Confirm, ConfirmResponse, Event, Button, ComboAction, Normal, LinkOrEvent, BitmapVariable, TextVariable }

		#endregion

		#region ActionPriority Enum

		/// <summary>
		/// These are string constants rather than an enum. ToForm writes m_Priority verbatim into
		/// the priority attribute of non-Web markup, and the node constructor can overwrite it with
		/// any attribute text.
		/// </summary>
		public class ActionPriority
		{
			public const string Normal = "Normal";
			public const string Hight = "Hight";
			public const string Low = "Low";
		}

		#endregion

		#region ButtonType Enum

		/// <summary>
		/// The node constructor maps the buttonType attribute text to this enum. Text or empty
		/// gives Text, Image gives Image, and any other text gives ImageText.
		/// </summary>
		public enum ButtonType { Text, Image, ImageText, LeftButton };

		#endregion

		#region ButtonTypeRelation Enum

		/// <summary>
		/// TypeRelationToSDFormat turns these values into image-position text for non-Web markup;
		/// im_quicksearch has no mapping there and yields an empty string.
		/// </summary>
		public enum ButtonTypeRelation { Overlay, ImageAboveText, TextAboveImage, ImageBeforeText, TextBeforeImage, im_quicksearch };

		#endregion

		#region Control Type Enum

		public enum ControlEnumType { Image, Text }

		#endregion

		#region Actions Cancel Type Enum

		/// <summary>
		/// Only EventBody reads this, for a Cancel action on a non-Web platform. Return emits
		/// SDActions.Return(); either other value emits SDActions.Cancel().
		/// </summary>
		public enum ActionCancelType { Cancel, Return, NotSaveIfSpecified }

		#endregion

		#region Constructor & Declarations
		/****************************/
		/*   Variables por propiedad   */
		/**************************/
		public const string CodeNewLine = "\r\n";
		/// <summary>
		/// This is the event name that ToForm attaches to the control's click. The node constructor
		/// renames Cancel to EventCancel. The explicit-link constructor sets it only when HasEvent
		/// is true, and the explicit-popup constructor leaves it empty.
		/// </summary>
		public string m_EventName = "";
		public string m_Name = "";
		public string m_Caption = "";
		public string m_Image = "";
		public string m_DisabledImage = "";
		public string m_Tooltip = "";
		public string m_ThemeClass = "";

		/// <summary>
		/// Collects the XmlNode entries from the actionConditionalCalls and conditionalCalls
		/// containers. m_ConditionalCalls becomes true whenever either container exists, even an
		/// empty one; an empty list then yields a Do Case with no branches.
		/// </summary>
		public ArrayList a_ConditionalCalls = new ArrayList();
		public bool m_ConditionalCalls = false;

		/// <summary>
		/// This stays null for every constructor except the node-based ones. Generator methods
		/// still pass it to Global.AttributeValue, so their node-driven branches depend on how that
		/// helper treats a null node.
		/// </summary>
		public XmlNode m_Node;

		public bool m_Default;

		/// <summary>
		/// Call-type text compared across the generators against Link, External Link, Call,
		/// Subroutine, Submit, Event, Prompt, Return and None. A conditional call whose callType is
		/// &lt;default&gt; or empty inherits this value.
		/// </summary>
		public string m_CallType = "Link";
		/// <summary>
		/// Target window text. The values Modal and New change the outcome of HasEvent,
		/// NeedPostCodeEvent and PostCodeBody.
		/// </summary>
		public string m_Target = "Self";

		public string m_PopupWidth = "";
		public string m_PopupHeight = "";
		/// <summary>
		/// A conditional call whose popupBehaviour is &lt;default&gt; takes this value instead. The
		/// node constructor replaces it with the attribute text.
		/// </summary>
		public string m_PopupBehaviour = "<default>";

		public string m_GxObject = "";
		public string m_ExternalObject = "";
		public string m_Subroutine = "";
		public string m_Event = "";

		/// <summary>
		/// A precomputed link from the explicit-link constructors. When it is non-empty, LinkString
		/// returns it unchanged instead of building a link from the object, subroutine, event and
		/// parameter fields.
		/// </summary>
		public string m_LinkString = "";

		/// <summary>
		/// The prefix records the control kind: img for images, btn for buttons, and &amp; for grid
		/// variables. Every TextGrid action built from a node gets the same name, &amp;Actions.
		/// </summary>
		public string m_ControlName = "";
		public string m_Condition = "";
		/// <summary>
		/// Holds Default, Load, Event or Both and is read by HasConditionOnLoad,
		/// HasConditionOnEvent and HasEvent. Under Default, a non-empty m_PreviousCode moves
		/// condition evaluation from load to event.
		/// </summary>
		public string m_EvaluateCondition = "Default";
		public string m_PreviousCode = "";
		public string m_Description = "";
		public KBModel m_Model = null;

		/// <summary>
		/// When this is non-empty, EventBody ends the generated event code with a Do of this
		/// subroutine.
		/// </summary>
		public string m_SaveFormSubrutine = "";

		/// <summary>
		/// Code meant to run after the call. PostCodeBody inlines it after the call, or
		/// NeedPostCodeEvent moves it into a separate event generated by PostCodeEvent and
		/// triggered by EventPostCodeBody.
		/// </summary>
		public string m_ActionPostCode = "";

		/// <summary>
		/// Passed to the link helpers only on the single-call paths of EventBody and LinkBody;
		/// conditional calls do not pass it.
		/// </summary>
		public bool m_IncludeWindowType = true;
		/// <summary>
		/// A value of Event forces HasEvent to true. Conditional calls whose evaluateLink is
		/// &lt;default&gt; inherit this value.
		/// </summary>
		public string m_EvaluateLink = "<default>";
		/// <summary>
		/// When true, Cancel and Stop emit an If that does Return for modal windows and links to
		/// HPEXE_Return otherwise. When false, they only emit the link.
		/// </summary>
		public bool m_IsParenPopup = false;
		/// <summary>
		/// When true, HasEvent returns false right away. LinkBody then emits links, and ToForm
		/// attaches no event name to image controls.
		/// </summary>
		public bool m_IgnoreEvent = false;
		/// <summary>
		/// Only affects the type attribute of non-Web markup: MultipleSelection when true, Standard
		/// otherwise.
		/// </summary>
		public bool m_MultirowSelection = false;
		public Global.Platform m_Platform = Global.Platform.Web;
		public bool m_IsTrnModeAction = false;
		/// <summary>
		/// ToMenuOptions returns markup only when this is true.
		/// </summary>
		public bool m_IncludeInMenuOptions = false;
		/// <summary>
		/// Written verbatim into the priority attribute of non-Web markup.
		/// </summary>
		public string m_Priority = "Normal";
		public string m_Mode = "";
		public ActionCancelType m_CancelType = ActionCancelType.Return;

		private ActionType m_ActionType;
		private ControlEnumType m_ControlType;
		public ButtonType m_ButtonType;
		public ButtonTypeRelation m_ButtonTypeRelation;
		/// <summary>
		/// These overloads fill in isParentPopup false, no save-form subroutine and, unless a
		/// platform is given, the Web platform.
		/// </summary>
		public ActionGeneral(string name, ActionType actionType, KBModel model) : this(name, actionType, false, model, "", Global.Platform.Web) {}
		public ActionGeneral(string name, ActionType actionType, KBModel model, Global.Platform platform) : this(name, actionType, false, model, "", platform) {}
		public ActionGeneral(string name, ActionType actionType, KBModel model, string saveFormSubrutine) : this(name, actionType, false, model, saveFormSubrutine, Global.Platform.Web) {}
		public ActionGeneral(string name, ActionType actionType, bool isParentPopup, KBModel model, string saveFormSubrutine) : this(name, actionType, isParentPopup, model, saveFormSubrutine, Global.Platform.Web) {}
		/// <summary>
		/// Builds an action from standard-action configuration alone, without a node. If the
		/// configured ControlType is Image, every type except Text gets an image control and the
		/// configured image; otherwise the action gets a text button. For example, name Save with
		/// ActionType.Text gives btnSave, and any other type gives imgSave. Caption and event name
		/// stay empty here.
		/// </summary>
		public ActionGeneral(string name, ActionType actionType, bool isParentPopup, KBModel model, string saveFormSubrutine, Global.Platform platform)
		{
			m_Model = model;
			m_Platform = platform;
			m_Name = name;
			m_ActionType = actionType;
            m_IsParenPopup = isParentPopup;
			m_SaveFormSubrutine = saveFormSubrutine;
			// The configured ButtonClass wins. When it is empty, the switch below falls back to
			// the platform's Button or Image theme.
			m_ThemeClass = GlobalConfigGeneral.Config.StandardAction(name, "ButtonClass");

			// With Image configured and ActionType.Text, m_ButtonType becomes Image while
			// m_ControlType stays Text, so ToForm still renders a button.
			if (GlobalConfigGeneral.Config.StandardAction(name, "ControlType") == "Image")
			{
				switch (m_ActionType)
				{
					case ActionType.Text:
						m_ControlType = ControlEnumType.Text;
						break;
					default:
						m_ControlType = ControlEnumType.Image;
						break;
				}

				m_ButtonType = ButtonType.Image;
				m_Image = GlobalConfigGeneral.Config.StandardAction(name, "Image");
			}
			else
			{
				m_ControlType = ControlEnumType.Text;
				m_ButtonType = ButtonType.Text;
			}

			// Every branch returns. Unlike the node constructor, this one never calls
			// CheckValidActionPostCode.
			switch (m_ActionType)
			{
				case ActionType.Text:
					if (m_ThemeClass == string.Empty)
						m_ThemeClass = GlobalConfigGeneral.Config.Theme("Button", m_Platform);
					m_ControlName = "btn" + name;
					return;
				default:
					if (m_ThemeClass == string.Empty)
						m_ThemeClass = GlobalConfigGeneral.Config.Theme("Image", m_Platform);
					m_ControlName = "img" + name;
					return;
			}			
		}
		/// <summary>
		/// These overloads default to no save-form subroutine and, unless a platform is given, the
		/// Web platform.
		/// </summary>
		public ActionGeneral(string name, ActionType actionType, XmlNode aNode, KBModel model): this(name, actionType, aNode, model, "", Global.Platform.Web) {}
		public ActionGeneral(string name, ActionType actionType, XmlNode aNode, KBModel model, Global.Platform platform) : this(name, actionType, aNode, model, "", platform) {}
		public ActionGeneral(string name, ActionType actionType, XmlNode aNode, KBModel model, string saveFormSubrutine) : this(name, actionType, aNode, model, saveFormSubrutine, Global.Platform.Web) {}
		/// <summary>
		/// With a node, reads names, theme, call settings, images, priority, conditions and
		/// conditional calls from its attributes; controlType and inGrid decide the final
		/// ActionType. Without a node, it builds a plain image or text control from the name and
		/// the standard-action config. For example, a node named Export with controlType Text, no
		/// caption and not a standard action gives caption Export, tooltip Export, control
		/// btnExport and type Text.
		/// </summary>
		public ActionGeneral(string name, ActionType actionType, XmlNode aNode, KBModel model, string saveFormSubrutine, Global.Platform platform)
		{
			m_Model = model;
			m_Platform = platform;
			m_Name = name;
			m_ActionType = actionType;
			m_Node = aNode;
			m_SaveFormSubrutine = saveFormSubrutine;

			if (m_Node != null)
			{
				m_EventName = Global.NodeName(m_Node);
				// Only the event name changes. m_Name still holds Cancel, and EventBody and
				// StartBody compare against it to add the custom cancel code.
				if (m_EventName == "Cancel")
					m_EventName = "EventCancel";

				// For ConfirmResponse the caller's name is kept, so m_Name and the control name
				// built from it can differ from the node name.
				if (actionType != ActionType.ConfirmResponse)
					m_Name = Global.NodeName(m_Node);

				m_ThemeClass = Global.AttributeValue(m_Node, "buttonClass");
				// Only the text true, in any case, sets this flag; every other value gives false.
				m_MultirowSelection = Global.AttributeValue(m_Node, "multiRowSelection").ToLower() == "true";

				#region Disabled Image

				m_DisabledImage = Global.AttributeValue(m_Node, "disabledImage");
				// Without a disabledImage attribute, only Image actions get the fixed fallback
				// PXToolsActionDisabled; other types keep an empty value, and ToForm then omits
				// the attribute.
				if (m_DisabledImage == string.Empty)
				{
					switch (actionType)
					{
						case ActionType.Image:
							m_DisabledImage = "PXToolsActionDisabled";
							break;
						default:
							break;
					}
				}
				#endregion

				// Each attribute overwrites the declared field default. A missing attribute
				// therefore leaves whatever AttributeValue returns for it, not defaults such as
				// Link, Self or <default>.
				m_CallType = Global.AttributeValue(m_Node, "callType");
				m_GxObject = Global.AttributeValue(m_Node, "gxObject");
				m_ExternalObject = Global.AttributeValue(m_Node, "externalObject");
				m_Subroutine = Global.AttributeValue(m_Node, "subroutine");
				m_Event = Global.AttributeValue(m_Node, "event");
				m_Target = Global.AttributeValue(m_Node, "target");
				m_PopupWidth = Global.AttributeValue(m_Node, "popupWidth");
				m_PopupHeight = Global.AttributeValue(m_Node, "popupHeight");
				m_ActionPostCode = Global.AttributeValue(m_Node, "actionPostCode");
				m_EvaluateLink = Global.AttributeValue(m_Node, "evaluateLink");
				m_PopupBehaviour = Global.AttributeValue(m_Node, "popupBehaviour");
				m_IncludeInMenuOptions = Global.AttributeValue(m_Node, "includeInMenuOptions").ToLower() == "true";

				string definedImages = Global.AttributeValue(aNode, "definedImages");
				m_Image = Global.AttributeValue(aNode, "image");

				// An empty image falls back to the Image setting of the standard action named by
				// definedImages, unless definedImages is the literal (none).
				if ((m_Image == string.Empty) && (definedImages != "(none)"))
					m_Image = GlobalConfigGeneral.Config.StandardAction(definedImages, "Image");

				// A controlType of Event means the action has no visible control. Only the type
				// becomes Event, and the control name stays empty.
				if (Global.AttributeValue(aNode, "controlType") != "Event")
				{
					if (Global.AttributeValue(aNode, "controlType") == "Image")
					{
						m_ControlType = ControlEnumType.Image;
						// In a grid, the image is a column variable, so the control name is & plus
						// the action name, for example &Edit.
						if (Global.AttributeValue(aNode, "inGrid").ToLower() == Boolean.TrueString.ToLower())
						{
							m_ControlName = "&" + m_Name;
							m_ActionType = ActionType.ImageGrid;
						}
						else
						{
							m_ControlName = "img" + m_Name;
							m_ActionType = ActionType.Image;
						}

						m_Tooltip = Global.AttributeValue(aNode, "tooltip");
						// The tooltip falls back to the standard action's Tooltip only when
						// definedImages names one, meaning it is neither empty nor (none).
						if ((m_Tooltip == string.Empty) && (definedImages != string.Empty) && (definedImages != "(none)"))
							m_Tooltip = GlobalConfigGeneral.Config.StandardAction(definedImages, "Tooltip");

						if (m_ThemeClass == string.Empty)
							m_ThemeClass = GlobalConfigGeneral.Config.Theme("Image");
					}
					else
					{
						m_ControlType = ControlEnumType.Text;

						#region Setting ControlType 

						//Volvemos a cargar el dato ya que si era una acción comun el control es de tipo imagen (ControlType = Image)
						//y quedaria con la imagen de la configuración general.
						string buttonType = Global.AttributeValue(m_Node, "buttonType");
						if ((buttonType == "Text") || (buttonType == string.Empty)) 
							m_ButtonType = ButtonType.Text;
						else if (buttonType == "Image")
							m_ButtonType = ButtonType.Image;
						else m_ButtonType = ButtonType.ImageText;

						// Any relation text that is not listed, or is spelled differently, becomes
						// TextBeforeImage.
						string buttonTypeRelation = Global.AttributeValue(m_Node, "buttonTypeRelation");
						if ((buttonTypeRelation == "Overlay") || (buttonTypeRelation == string.Empty)) 
							m_ButtonTypeRelation = ButtonTypeRelation.Overlay;
						else if (buttonTypeRelation == "Image above text")
							m_ButtonTypeRelation = ButtonTypeRelation.ImageAboveText;
						else if (buttonTypeRelation == "Text above image")
							m_ButtonTypeRelation = ButtonTypeRelation.TextAboveImage;
						else if (buttonTypeRelation == "Image before text")
							m_ButtonTypeRelation = ButtonTypeRelation.ImageBeforeText;
						else m_ButtonTypeRelation = ButtonTypeRelation.TextBeforeImage;
						
						#endregion
						
						// Every text action in a grid gets the same control name, &Actions.
						// ConfirmBody therefore emits a script that tests the selected action name
						// instead of an onclick for this type.
						if (Global.AttributeValue(aNode, "inGrid").ToLower() == Boolean.TrueString.ToLower())
						{
							m_ControlName = "&Actions";
							m_ActionType = ActionType.TextGrid;
						}
						else
						{
							m_ControlName = "btn" + m_Name;
							m_ActionType = ActionType.Text;
						}

						// The caption comes from the caption attribute first, then from the
						// configured caption of a standard action with this name, and finally from
						// the name itself.
						if (Global.AttributeValue(aNode, "caption") != string.Empty)
							m_Caption = Global.AttributeValue(aNode, "caption");
						else if (GlobalConfigGeneral.Config.IsStandardAction(m_Name)) 
							m_Caption = GlobalConfigGeneral.Config.StandardAction(m_Name, "Caption");
						else m_Caption = m_Name;

						m_Tooltip = Global.AttributeValue(aNode, "tooltip") != "" ? Global.AttributeValue(aNode, "tooltip") : m_Caption;

						if (m_ThemeClass == string.Empty)
						{
							m_ThemeClass = GlobalConfigGeneral.Config.Theme("Button");

							if (m_Caption.StartsWith("GX") == false) //Big Button is not applied in Standard Action (ex. Insert, Update, Delete, Display,...)
							{
								// BigButtonLength must be integer text, since Convert.ToInt32
								// throws FormatException otherwise and gives 0 for null. For
								// example, with a length of 10 the caption Generate Report (15
								// characters) gets the BigButton theme, while a length of 0 or
								// less never applies it.
								int bigButtonLength = Convert.ToInt32(GlobalConfigGeneral.Config.Theme("BigButtonLength"));
								if ((bigButtonLength > 0) && (bigButtonLength <= m_Caption.Length))
									m_ThemeClass = GlobalConfigGeneral.Config.Theme("BigButton");
							}
						}
					}
				}
				else
					m_ActionType = ActionType.Event;

				// Like the call settings above, these overwrite the declared defaults Normal and
				// Default with the attribute text.
				m_Priority = Global.AttributeValue(m_Node, "priority");
				m_Condition = Global.AttributeValue(m_Node, "condition");
				m_EvaluateCondition = Global.AttributeValue(m_Node, "evaluateCondition");
				m_PreviousCode = Global.AttributeValue(m_Node, "previousCode");
				// Both container names are accepted. Their entries are appended in document order,
				// with actionConditionalCalls entries first, and a node that has both gets a
				// single combined Do Case.
				if (m_Node.SelectSingleNode("actionConditionalCalls") != null)
				{
					m_ConditionalCalls = true;
					foreach (XmlNode node in m_Node.SelectNodes("actionConditionalCalls/actionConditionalCall"))
					{
						this.a_ConditionalCalls.Add(node);
					}
				}
				if (m_Node.SelectSingleNode("conditionalCalls") != null)
				{
					m_ConditionalCalls = true;
					foreach (XmlNode node in m_Node.SelectNodes("conditionalCalls/conditionalCall"))
					{
						this.a_ConditionalCalls.Add(node);
					}
				}
			}
			else
			{
				// With no node, the event name is the plain name. Both branches here assign the
				// theme without the empty check used elsewhere.
				m_EventName = name;
				switch (actionType)
				{
					case ActionType.Image:
						m_ControlType = ControlEnumType.Image;
						m_ControlName = "img" + name;
						if (GlobalConfigGeneral.Config.IsStandardAction(name) == true) 
							m_Tooltip = GlobalConfigGeneral.Config.StandardAction(name, "Tooltip");
						else m_Tooltip = name;
						m_ThemeClass = GlobalConfigGeneral.Config.Theme("Image");
						break;
					default:
						m_ControlType = ControlEnumType.Text;
						m_ControlName = "btn" + name;
						if (GlobalConfigGeneral.Config.IsStandardAction(name) == true) 
							m_Caption = GlobalConfigGeneral.Config.StandardAction(name, "Caption");
						else m_Caption = name;
						m_ThemeClass = GlobalConfigGeneral.Config.Theme("Button");
						break;
				}
			}

			// Runs after every field is set, so the check sees the final call type, target and
			// conditional calls. It only writes warnings to the output window.
			CheckValidActionPostCode();
		}

		/// <summary>
		/// This overload uses Default as the condition evaluation mode.
		/// </summary>
		public ActionGeneral(string name, string gxObject, string linkString, string callType, string target, ActionType actionType, KBModel model): this(name, gxObject, linkString, callType, target, "Default", actionType, model) {}
		public ActionGeneral(string name, string gxObject, string linkString, string callType, string target, string evaluateCondition, ActionType actionType, KBModel model) : this(name, gxObject, linkString, callType, target, evaluateCondition, actionType, model, Global.Platform.Web) {}
		/// <summary>
		/// Builds an action from explicit call settings and a precomputed link. Types other than
		/// Image, Text and ImageGrid use the bare name as control name with a text control type.
		/// ButtonClass from the standard-action config wins over the Button or Image theme.
		/// </summary>
		public ActionGeneral(string name, string gxObject, string linkString, string callType, string target, string evaluateCondition, ActionType actionType, KBModel model, Global.Platform platform)
		{
			m_Model = model;
			m_Platform = platform;
			m_Name = name;

			switch (actionType)
			{
				case ActionType.Image:
					m_ControlName = "img" + name;
					m_ControlType = ControlEnumType.Image;
					break;
				case ActionType.Text:
					m_ControlName = "btn" + name;
					m_ControlType = ControlEnumType.Text;
					break;
				case ActionType.ImageGrid:
					m_ControlName = "&" + name;
					m_ControlType = ControlEnumType.Image;
					break;
				default:
					m_ControlName = name;
					m_ControlType = ControlEnumType.Text;
					break;
			}

			m_GxObject = gxObject;
			m_LinkString = linkString;
			m_CallType = callType;
			m_Target = target;
			m_EvaluateCondition = evaluateCondition;
			m_ActionType = actionType;

			m_ThemeClass = GlobalConfigGeneral.Config.StandardAction(name, "ButtonClass");
			if(m_ThemeClass == string.Empty)
			{
				if (m_ActionType == ActionType.Text)
					m_ThemeClass = GlobalConfigGeneral.Config.Theme("Button");
				else m_ThemeClass = GlobalConfigGeneral.Config.Theme("Image");
			}

			// Must stay last, because HasEvent reads the call type, target and evaluateCondition
			// assigned above. m_ActionPostCode is still empty at this point, so HasEvent's
			// Link-with-post-code clause cannot apply.
			if (this.HasEvent()) this.m_EventName = name;
		}

		public ActionGeneral(string name, string gxObject, string linkString, string callType, string target, string popupWidth, string popupHeight, string postCode, ActionType actionType, KBModel model) : this(name, gxObject, linkString, callType, target, popupWidth, popupHeight, postCode, actionType, model, Global.Platform.Web) {}
		/// <summary>
		/// A variant that adds popup size and post code. Confirm is stored as Text, the theme
		/// always comes from the Button or Image theme without checking ButtonClass, and
		/// m_EventName stays empty.
		/// </summary>
		public ActionGeneral(string name, string gxObject, string linkString, string callType, string target, string popupWidth, string popupHeight, string postCode, ActionType actionType, KBModel model, Global.Platform platform)
		{
			m_Model = model;
			m_Platform = platform;
			m_Name = name;

			switch (actionType)
			{
				case ActionType.Image:
					m_ControlName = "img" + name;
					m_ControlType = ControlEnumType.Image;
					break;
				case ActionType.Text:
					m_ControlName = "btn" + name;
					m_ControlType = ControlEnumType.Text;
					break;
				case ActionType.ImageGrid:
					m_ControlName = "&" + name;
					m_ControlType = ControlEnumType.Image;
					break;
				default:
					m_ControlName = name;
					m_ControlType = ControlEnumType.Text;
					break;
			}

			m_GxObject = gxObject;
			m_LinkString = linkString;
			m_CallType = callType;
			m_Target = target;
			m_ActionPostCode = postCode;

			if(actionType == ActionType.Confirm)
				m_ActionType = ActionType.Text;
			else m_ActionType = actionType;

			m_PopupWidth = popupWidth;
			m_PopupHeight = popupHeight;

			if (m_ActionType == ActionType.Text)
				m_ThemeClass = GlobalConfigGeneral.Config.Theme("Button");
			else m_ThemeClass = GlobalConfigGeneral.Config.Theme("Image");
		}
		#endregion

		#region Methods

		/// <summary>
		/// Produces start-up code for Web actions only. The three branches are exclusive, tested in
		/// this order: a confirmation onclick when confirm text is set, prompt setup for the Prompt
		/// call type, and a CallerCancel reset to 0 for a custom Cancel that is not Close. Other
		/// platforms get an empty string.
		/// </summary>
		public string StartBody()
		{
			string localBody = "";
			if (m_Platform == Global.Platform.Web)
			{
				// TextGrid actions are skipped here because ConfirmBody gives them a
				// selection-based script instead of a control onclick.
				if (Global.AttributeValue(m_Node, "confirm") != string.Empty && m_ActionType != ActionType.TextGrid)
				{
					// Outside grids both inner tests pass. For a grid action the confirmation is
					// added only when confirmCondition is empty and confirmType is Constant.
					if (Global.AttributeValue(m_Node, "confirmCondition") == string.Empty || Global.AttributeValue(m_Node, "inGrid").ToLower() != "true")
						if (Global.AttributeValue(m_Node, "confirmType") == "Constant" || Global.AttributeValue(m_Node, "inGrid").ToLower() != "true")
							localBody += ConfirmBody();
				}
				else if (Global.AttributeValue(m_Node, "callType") == "Prompt")
				{
					// Hides the dummy image that ToForm renders for prompts and that RuleBody
					// binds the Prompt rule to.
					localBody += String.Format("{0}.Visible = 0", this.ControlNameDummy) + "\r\n";
					string gxObjectName = m_GxObject;
					// A Prompt without gxObject stops generation with PatternApplicationException,
					// naming the node.
					if (gxObjectName == string.Empty)
						throw new PatternApplicationException(string.Format("Action {0} reference a non existant Kb Object.", Global.NodeName(m_Node)));

					string promptFunctionName = m_ControlName + "_Prompt()";
					ParameterList parametros = new ParameterList(m_Node);
					string script = parametros.PromptAndParmsToJavascriptString(gxObjectName, this.m_Model);

					// A button gets a named script function, for example btnFind_Prompt(), which
					// is added to &Scripts between the PLoadScripts and PSetScripts calls and then
					// called on click. An image gets the script inline as a javascript: link.
					if (m_ActionType == ActionType.Text)
					{
						localBody += String.Format("{0}.JSEvent('onclick', \"{1}\")", m_ControlName, promptFunctionName) + "\r\n";
						localBody = localBody + "PLoadScripts.call(&Scripts )\r\n&Scripts.Add(\"function " + promptFunctionName + "{" + script + "}\")\r\nPSetScripts.call(&Scripts )" + "\r\n";
					}
					else
						localBody += String.Format("{0}.Link = \"javascript:{1}\"", m_ControlName, script) + "\r\n";
				}
				else if (m_Name.ToLower() == "cancel" && m_EventName.ToLower() != "close")
					localBody += "&Caller = PPEXE_DeHis02.Udp(&WindowSelf)\r\nPPEXE_AcSUV01.call(&Caller ,ObjectVariables.CallerCancel ,\"0\" )\r\n";
			}
			
			return localBody;
		}

        /// <summary>
        /// Returns link assignments only when HasEvent is false, and an empty string otherwise.
        /// With conditional calls it emits one link per call inside a Do Case, passing call
        /// parameters to LinkInControl separately. Otherwise it emits a single link, with the
        /// parameters already inside LinkString(), provided that string is non-empty.
        /// </summary>
        public string LinkBody()
        {
            string localBody = "";

			if (!this.HasEvent())
			{
                if (Global.AttributeValue(m_Node, "actionPreviousCode") != string.Empty)
                {
                    localBody += Global.AttributeValue(m_Node, "actionPreviousCode") + "\r\n";
                }
                if (m_ConditionalCalls)
                {
                    localBody += "Do Case\r\n";
                    foreach (XmlNode call in a_ConditionalCalls)
                    {
                        string callParameters = Global.CommaList(call, "parameters/parameter", "");
                        string target = Global.AttributeValue(call, "target");
                        string callType = Global.AttributeValue(call, "callType");
                        string popupWidth = Global.AttributeValue(call, "popupWidth");
                        string popupHeight = Global.AttributeValue(call, "popupHeight");
                        string popupBehavior = Global.AttributeValue(call, "popupBehaviour");
                        // A per-call value of <default> inherits the action's value, as does an
                        // empty call type. An empty target or popup value stays empty in this
                        // method.
                        if ((callType == "<default>") || (callType == string.Empty))
                            callType = m_CallType;

                        bool isExternalLink = (callType == "External Link");
                        string linkString = Global.LinkString(callType, Global.AttributeValue(call, "gxObject"), Global.AttributeValue(call, "externalObject"),
                            Global.AttributeValue(call, "subroutine"), Global.AttributeValue(call, "event"), "", this.m_Model);

                        if (target == "<default>")
                            target = m_Target;
                        if (popupWidth == "<default>")
                            popupWidth = this.m_PopupWidth;
                        if (popupHeight == "<default>")
                            popupHeight = this.m_PopupHeight;
                        if (popupBehavior == "<default>")
                            popupBehavior = this.m_PopupBehaviour;

                        // A condition of otherwise, in any case, becomes the Otherwise branch. Any
                        // other text, including empty, is written as a Case condition verbatim.
                        if (Global.AttributeValue(call, "condition").ToLower() != "otherwise")
                            localBody += "   Case " + Global.AttributeValue(call, "condition") + "\r\n";
                        else
                            localBody += "   Otherwise\r\n";

                        if (Global.AttributeValue(call, "previousCode") != string.Empty)
                        {
                            localBody += Global.Indent("// Conditional Call Previous Code.", 0, 8) + "\r\n";
                            localBody += Global.Indent(Global.AttributeValue(call, "previousCode"), 0, 8) + "\r\n";
                        }

                        localBody += Global.Indent(Global.LinkInControl(this.m_ControlName, linkString, callParameters, target, isExternalLink,
                            popupWidth, popupHeight, popupBehavior, this.m_Model), 0, 8) + "\r\n";
                    }
                    localBody += "EndCase\r\n";
                }
                else
                {
                    bool isExternalLink = (m_CallType == "External Link");
                    string linkString = this.LinkString();
                    if (linkString != string.Empty)
                        localBody += Global.LinkInControl(this.m_ControlName, linkString, "", this.m_Target, isExternalLink, this.m_IncludeWindowType,
                            this.m_PopupWidth, this.m_PopupHeight, this.m_PopupBehaviour, this.m_Model);
                }
            }
            return localBody;
        }
        /// <summary>
        /// Emits a Do Case that changes the control image per conditionalImages/conditionalImage
        /// entry. The result is empty without a node or without that element. For text controls
        /// SetImage returns empty, so each Case gets only an empty indented line.
        /// </summary>
        public string ConditionalImageBody()
        {
            string localBody = "";

            if (m_Node != null)
            {
                XmlNode conditionalImages = m_Node.SelectSingleNode("conditionalImages");
                if (conditionalImages != null)
                {
                    localBody += "Do Case\r\n";
                    string condition;
                    foreach (XmlNode conditionalImage in conditionalImages.SelectNodes("conditionalImage"))
                    {
                        condition = Global.AttributeValue(conditionalImage, "condition");
                        if (condition.ToLower() != "otherwise")
                            localBody += "   Case " + condition + "\r\n";
                        else
                            localBody += "   Otherwise\r\n";
                        localBody += Global.Indent(this.SetImage(Global.AttributeValue(conditionalImage, "image")), 0, 8) + "\r\n";
                    }
                    localBody += "EndCase\r\n";
                }
            }
            return localBody;
        }

        /// <summary>
        /// For an image control, returns two lines: FromImage with the image name, then BorderWidth
        /// = 0. For example, imgSave with image Ok gives imgSave.FromImage(!"Ok"). Text controls
        /// get an empty string.
        /// </summary>
        public string SetImage(string image)
        {
            if (this.ControlType == ControlEnumType.Image)
                return (String.Format("{0}.FromImage(!\"{1}\")", this.ControlName, image != string.Empty ? image : "")) + "\r\n" +
                       (String.Format("{0}.BorderWidth = 0", this.ControlName));
            else return "";
        }

		/// <summary>
		/// For Prompt actions returns a rule such as Prompt(link, modal variable) on btnFindDummy;,
		/// where the link is LinkString() with its parameters. Other call types, or an empty link,
		/// give an empty string.
		/// </summary>
		public virtual string RuleBody()
		{
			string localBody = "";

			if (Global.AttributeValue(m_Node, "callType") == "Prompt")
			{
				string param = this.LinkString();
				if (param != String.Empty)
					localBody += "Prompt(" + param + ", " + Variables.ObjectVar("Modal") + ") on " +  this.ControlNameDummy + ";";
			}

			return (localBody);
		}

		/// <summary>
		/// By default the node's actionPreviousCode is included before the call.
		/// </summary>
		public virtual string EventBody()
		{
			return this.EventBody(true);
		}

		/// <summary>
		/// Builds the event code in stages. First comes the custom Cancel or Stop handling. Then,
		/// unless the action is a Prompt, a Cancel whose object is ignored, or the default Enter,
		/// come the previous code, the call (a Do Case over conditional calls or one call by call
		/// type), inline post code, the post-code trigger and the save-form subroutine.
		/// </summary>
		public virtual string EventBody(bool executePreviousCode)
		{
			string localBody = "";
			string target, callType;
			string popupWidth, popupHeight;
			string popupBehavior;

			// Custom Cancel Action
			if (this.m_Name.ToLower() == "cancel")
			{
				if (this.m_Platform == Global.Platform.Web)
				{
					if (m_EventName.ToLower() != "close")
					{
						// When the SetCallerCancelFlag setting is true, Cancel marks the caller
						// with CallerCancel 1. StartBody writes the same call with 0 when the form
						// starts.
						if (GlobalConfigGeneral.Config.StandardAction("Cancel","SetCallerCancelFlag").ToLower() == "true")
						{
							localBody += "&Caller = PPEXE_DeHis02.Udp(" + Variables.ObjectVar("Self") + ")\r\nPPEXE_AcSUV01.call(&Caller ,ObjectVariables.CallerCancel ,\"1\" )\r\n";
						}
						// The return code is emitted when the config says to ignore the object, or
						// when there is nothing to call (no conditional calls and an empty link).
						// Otherwise the call section further down handles the navigation.
						if (GlobalConfigGeneral.Config.StandardAction("Cancel", "IgnoreGXObject").ToLower() == "true" || (!m_ConditionalCalls && LinkString() == string.Empty))
						{
							if (this.m_IsParenPopup)
							{
								localBody += "If " + Variables.ObjectVar("SelfEnumType") + " = WindowEnumType.Modal\r\n" +
    										Global.Indent("Return", 1, 0) + "\r\n" +
											"Else\r\n" +
											Global.Indent("Link(HPEXE_Return ," + Variables.ObjectVar("Self") + ")", 1, 0) + "\r\n" +
											"EndIf" + "\r\n";
							}
							else
							{
								localBody += "Link(HPEXE_Return ," + Variables.ObjectVar("Self") + ")\r\n";
							}
						}
					}
					else
					{
						// An event named Close always gets the modal-aware If, whatever
						// m_IsParenPopup holds.
						localBody += "If " + Variables.ObjectVar("SelfEnumType") + " = WindowEnumType.Modal\r\n" +
							Global.Indent("Return", 1, 0) + "\r\n" +
							"Else\r\n" +
							Global.Indent("Link(HPEXE_Return ," + Variables.ObjectVar("Self") + ")", 1, 0) + "\r\n" +
							"EndIf" + "\r\n";
					}
				}
				else
				{
					// On non-Web platforms the CancelType property chooses between
					// SDActions.Return() and SDActions.Cancel().
					if(m_CancelType == ActionCancelType.Return)
						localBody += "SDActions.Return()";
					else
						localBody += "SDActions.Cancel()";
				}
			}
			else if (this.m_Name.ToLower() == "stop")
			{
				if (this.m_Platform == Global.Platform.Web)
				{
					// Stop always sets CallerStop to 1 before returning. Unlike Cancel, no config
					// switch controls this.
					localBody += "&Caller = PPEXE_DeHis02.Udp(" + Variables.ObjectVar("Self") + ")\r\nPPEXE_AcSUV01.call(&Caller ,ObjectVariables.CallerStop ,\"1\" )\r\n";
					if (this.m_IsParenPopup)
					{
						localBody += "If " + Variables.ObjectVar("SelfEnumType") + " = WindowEnumType.Modal\r\n" +
							Global.Indent("Return", 1, 0) + "\r\n" +
							"Else\r\n" +
							Global.Indent("Link(HPEXE_Return ," + Variables.ObjectVar("Self") + ")", 1, 0) + "\r\n" +
							"EndIf" + "\r\n";
					}
					else
					{
						localBody += "Link(HPEXE_Return ," + Variables.ObjectVar("Self") + ")\r\n";
					}
				}
				else
				{
					localBody += "SDActions.Return()";
				}
			}

			// Prompt actions get no call code here; their call comes from StartBody and RuleBody.
			if (Global.AttributeValue(this.m_Node, "callType") != "Prompt")
			{
				// The condition only skips a cancel whose IgnoreGXObject setting is true. Cancel
				// and Stop otherwise reach the call code too, so their return code can be followed
				// by the configured call.
				if (((m_Name.ToLower() == "cancel" && GlobalConfigGeneral.Config.StandardAction("Cancel","IgnoreGXObject").ToLower() != "true") || m_Name.ToLower() != "cancel"))
				{
					// A default Enter gets no call code here. On the smart-device platform it
					// receives SDActions.Save() at the end instead.
					if (!(m_Name.ToLower() == "enter" && this.m_Default))
					{
						if (executePreviousCode && Global.AttributeValue(m_Node, "actionPreviousCode") != string.Empty)
						{
							localBody += Global.AttributeValue(m_Node, "actionPreviousCode") + "\r\n";
						}
						if (this.m_ConditionalCalls)
						{
							localBody += "Do Case\r\n";
							foreach (XmlNode call in a_ConditionalCalls)
							{
								target = Global.AttributeValue(call, "target");
								callType = Global.AttributeValue(call, "callType");
								popupWidth = Global.AttributeValue(call, "popupWidth");
								popupHeight = Global.AttributeValue(call, "popupHeight");
								popupBehavior = Global.AttributeValue(call, "popupBehaviour");
								if ((callType == "<default>") || (callType == string.Empty))
									callType = m_CallType;

								string linkString = Global.LinkString(callType, Global.AttributeValue(call, "gxObject"), Global.AttributeValue(call, "externalObject"),
									Global.AttributeValue(call, "subroutine"), Global.AttributeValue(call, "event"), Global.CommaList(call, "parameters/parameter", ""), this.m_Model);

								// Here an empty target also inherits the action's target, unlike
								// in LinkBody.
								if ((target == "<default>") || (target == string.Empty))
									target = this.m_Target;
								if(popupWidth == "<default>")
									popupWidth = this.m_PopupWidth;
								if (popupHeight == "<default>")
									popupHeight = this.m_PopupHeight;
								if (popupBehavior == "<default>")
									popupBehavior = this.m_PopupBehaviour;

								if (Global.AttributeValue(call, "condition").ToLower() != "otherwise")
									localBody += "   Case " + Global.AttributeValue(call, "condition") + "\r\n";
								else
									localBody += "   Otherwise\r\n";

								if (Global.AttributeValue(call, "previousCode") != string.Empty)
								{
									localBody += Global.Indent("// Conditional Call Previous Code.", 0, 8) + "\r\n";
									localBody += Global.Indent(Global.AttributeValue(call, "previousCode"), 0, 8) + "\r\n";
								}

								// Link and External Link differ only in the flag passed to
								// LinkCommand. Unlisted call types, such as None or Return, add no
								// call line, but PostCodeBody below still runs for them.
								switch (callType)
								{
									case "Call":
										localBody += "        call(" + linkString + ")\r\n";
										break;
									case "Subroutine":
										localBody += "        Do '" + linkString + "'\r\n";
										break;
									case "Link":
										localBody += Global.Indent(Global.LinkCommand(linkString, "", target, false,popupWidth,popupHeight,popupBehavior, this.m_Model), 0, 8) + "\r\n";
										break;
									case "External Link":
										localBody += Global.Indent(Global.LinkCommand(linkString, "", target, true,popupWidth,popupHeight,popupBehavior, this.m_Model), 0, 8) + "\r\n";
										break;
									case "Submit":
										localBody += "        submit(" + linkString + ")\r\n";
										break;
                                    case "Event":
                                        localBody += Global.Indent(linkString, 0, 8) + "\r\n";
										break;
								}
                                // PostCodeBody reads actionPostCode and any <default> values from
                                // the call's grandparent action node, so each branch may repeat
                                // the action's post code.
                                string postCodeCall = this.PostCodeBody(call);
                                if (postCodeCall != string.Empty)
                                    localBody += Global.Indent(postCodeCall, 0, 8) + "\r\n";
							}
							localBody += "EndCase\r\n";
						}
						else
						{
							string linkString = this.LinkString();
							if (linkString != string.Empty)
							{
								// Invoking the Gx object
								switch (m_CallType)
								{
									case "Call":
										localBody += "call(" + linkString + ")\r\n";
										break;
									case "Subroutine":
										localBody += "Do '" + linkString + "'\r\n";
										break;
									case "Link":
										// Only these single-call links pass m_IncludeWindowType to
										// LinkCommand.
										localBody += Global.LinkCommand(linkString, "", this.m_Target, false, this.m_IncludeWindowType, this.m_PopupWidth, this.m_PopupHeight, this.m_PopupBehaviour, this.m_Model);
										break;
									case "External Link":
										localBody += Global.LinkCommand(linkString, "", this.m_Target, true, this.m_IncludeWindowType, this.m_PopupWidth, this.m_PopupHeight, this.m_PopupBehaviour, this.m_Model);
										break;
									case "Submit":
										localBody += "submit(" + linkString + ")\r\n";
										break;
                                    case "Event":
                                        localBody += linkString + "\r\n";
										break;
								}
								// Inlines the post code only for Call, Subroutine, None, or Link
								// to Modal with a refresh post code, and only when the node has no
								// conditional calls.
								localBody += this.PostCodeBody(m_Node);
							}
							else if (this.m_CallType == "Return")
								localBody += "&lReturn = Boolean.True\r\n";
							else if (m_Name.ToLower() != "cancel" && m_Name.ToLower() != "stop" && m_CallType != "None")
								localBody = "";
						}
						// Appended even when no call code was emitted. It returns an empty string
						// unless NeedPostCodeEvent is true.
						localBody += this.EventPostCodeBody();
						
						if (this.m_SaveFormSubrutine != string.Empty)
							localBody += "Do '" + this.m_SaveFormSubrutine + "'\r\n";
					}
				}
			}

			// This runs outside the filters above, so a default Enter on the smart-device platform
			// gets only this save call.
			if (m_Name.ToLower() == "enter" && m_Platform == Global.Platform.SmartDevice && m_Default)
				localBody += "SDActions.Save()";

			return localBody;
		}

		/// <summary>
		/// Builds the link from the call type, object, external object, subroutine, event and the
		/// node's parameters/parameter list joined by Global.CommaList. A non-empty m_LinkString
		/// set by a constructor is returned instead.
		/// </summary>
		public virtual string LinkString()
		{
			string linkString = this.m_LinkString;
            if (linkString == string.Empty)
                linkString = Global.LinkString(this.m_CallType, this.m_GxObject, this.m_ExternalObject, this.m_Subroutine, this.m_Event, Global.CommaList(this.m_Node, "parameters/parameter", ""), m_Model);
			return (linkString);
		}

		/// <summary>
		/// Emits code that adds one entry to &amp;SecurityFunctions, only when checkSecurity is
		/// true, functionCodeType is Constant and functionCode is non-empty. Otherwise the result
		/// is empty.
		/// </summary>
		public string SecurityFunction()
		{
			string localBody = "";
			if (Global.AttributeValue(m_Node, "checkSecurity").ToLower() == "true" && Global.AttributeValue(m_Node, "functionCodeType") == "Constant" && Global.AttributeValue(m_Node, "functionCode") != string.Empty)
			{
				localBody += @"&SecurityFunction             = New SecurityFunctionsCollection.Structure()" + "\r\n";
				localBody += "&SecurityFunction.Code        = '" + Global.AttributeValue(m_Node, "functionCode") + "'" + "\r\n";
				localBody += "&SecurityFunction.Description = '" + m_Description + "'\r\n";
				localBody += "&SecurityFunctions.Add(&SecurityFunction)\r\n";
			}
			return localBody;
		}


        /// <summary>
        /// Lowercases an object reference unless it starts with a double or single quote, so quoted
        /// literals keep their case. For example, MyProc becomes myproc while "MyProc" is
        /// unchanged. gxOri must not be null.
        /// </summary>
        static public string GxObjectToLower(string gxOri)
        {
            string s = gxOri;

            if (!s.StartsWith("\"") && !s.StartsWith("'"))
                s = s.ToLower();
            return s;
        }
		#region PostCode Methods
		/// <summary>
		/// Names the hidden control that starts the post-code event. A grid action gets the
		/// variable &amp;&lt;name&gt;PostCode, for example &amp;ExportPostCode; any other action
		/// gets bpc&lt;name&gt;PostCode, for example bpcExportPostCode.
		/// </summary>
		public string PostCodeActionName
		{
			get
			{
				if (Global.AttributeValue(m_Node, "inGrid").ToLower() == "true")
					return "&" + m_Name + "PostCode";
				else return "bpc" + m_Name + "PostCode";
			}
		}		
		/// <summary>
		/// The event name that PostCodeToHtml attaches to the hidden button. It matches the quoted
		/// event header that PostCodeEvent writes for non-grid actions.
		/// </summary>
		public string PostCodeButtonEvent
		{
			get
			{ 
				return m_Name + ".PostCode"; 
			}
		}
		
		/// <summary>
		/// When NeedPostCodeEvent is true, emits code that passes the hidden control's InternalName
		/// with ObjectVariables.CallerPostEvent for &amp;WindowSelf through PPEXE_DeHis03 and
		/// PPEXE_AcSUV01. Otherwise returns empty.
		/// </summary>
		public string EventPostCodeBody()
		{
			string localBody = "";
			if (NeedPostCodeEvent())
				localBody += "\r\n&Caller = PPEXE_DeHis03.Udp(&WindowSelf)\r\nPPEXE_AcSUV01.Call(&Caller ,ObjectVariables.CallerPostEvent ," + PostCodeActionName + ".InternalName)\r\n";
			return localBody;
		}

		/// <summary>
		/// Renders the invisible button that carries PostCodeButtonEvent, so the separate post-code
		/// event has a control on the form. Empty when NeedPostCodeEvent is false.
		/// </summary>
		public string PostCodeToHtml()
		{
			if (NeedPostCodeEvent())
				return Artech.Genexus.Common.Helpers.WebForm.Button(PostCodeActionName, "InvisibleButton", PostCodeActionName, PostCodeButtonEvent);
			return "";
		}
		#endregion PostCode Methods
		#endregion

		#region Custom Codes Methods
		/// <summary>
		/// Return the Action Name
		/// </summary>
		public string Name
		{
			get{	return(this.m_Name);	}
		}

		/// <summary>
		/// Return Visual Control Name (Button or Image Name)
		/// </summary>
		public string ControlName
		{
			get{	return(this.m_ControlName);	}
		}

		/// <summary>
		/// The companion control for Prompt actions: ToForm renders it, StartBody hides it and
		/// RuleBody binds the Prompt rule to it.
		/// </summary>
		private string ControlNameDummy
		{
			get{	return(this.m_ControlName +"Dummy");	}
		}

		/// <summary>
		/// True if the Action is Enter action and isn't Default action
		/// </summary>
		/// <returns></returns>
		public bool IsEnterAction()
		{
			return (this.m_Name.ToLower() == "enter" && !this.m_Default);
		}

		/// <summary>
		/// True if the Action is Cancel action and isn't Default action
		/// </summary>
		/// <returns></returns>
		public bool IsCancelAction()
		{
			return (this.m_Name.ToLower() == "cancel" && !this.m_Default);
		}

		/// <summary>
		/// True if the Action is Stop action and isn't Default action
		/// </summary>
		/// <returns></returns>
		public bool IsStopAction()
		{
			return (this.m_Name.ToLower() == "stop" && !this.m_Default);
		}
		
		/// <summary>
		/// True when post code exists and the call is a Link to New, or a Link to Modal subject to
		/// the refresh test. With conditional calls, one matching call is enough, and
		/// &lt;default&gt; values come from the grandparent action node. The Modal case runs in
		/// opposite directions in the two branches: conditional calls need a refresh post code, the
		/// single call needs anything other than refresh.
		/// </summary>
		public bool NeedPostCodeEvent()
		{
			if (m_ActionPostCode != string.Empty)
			{
				// Restore by wizard if ActionPostCode is Refresh need do a call to Transaction
				bool refreshRecords = Global.RemoveSpaceAndNewLines(m_ActionPostCode).ToLower() == "refresh";

				if (m_ConditionalCalls)
				{
					string target, callType;
					foreach (XmlNode call in a_ConditionalCalls)
					{
						target = Global.AttributeValue(call, "target");
						if (target == "<default>")
							target = Global.AttributeValue(call.ParentNode.ParentNode, "target");
						callType = Global.AttributeValue(call, "callType");
						if (callType == "<default>")
							callType = Global.AttributeValue(call.ParentNode.ParentNode, "callType");

						if ((callType == "Link" && target == "New") || (callType == "Link" && target == "Modal" && (refreshRecords != false)))
							return (true);
					}
				}
				else if ((m_CallType == "Link" && m_Target == "New") || (m_CallType == "Link" && m_Target == "Modal" && (refreshRecords != true)))
					return (true);
			}
			return (false);
		}
		/// <summary>
		/// Only writes warnings. With conditional calls every call must pass; the loop stops at the
		/// first failing one, and an empty call list also warns. A valid call is a Link to New, a
		/// Link to Modal with a refresh post code, or a Call, Subroutine or None.
		/// </summary>
		public void CheckValidActionPostCode()
		{
			if (m_ActionPostCode != string.Empty)
			{
				// Restore by wizard if ActionPostCode is Refresh need do a call to Transaction
				bool refreshRecords = Global.RemoveSpaceAndNewLines(m_ActionPostCode).ToLower() == "refresh";
				bool allCallTypeValid = false;

				if (m_ConditionalCalls)
				{
					string target, callType;
					foreach (XmlNode call in a_ConditionalCalls)
					{
						target = Global.AttributeValue(call, "target");
						if (target == "<default>")
							target = Global.AttributeValue(call.ParentNode.ParentNode, "target");
						callType = Global.AttributeValue(call, "callType");
						if (callType == "<default>")
							callType = Global.AttributeValue(call.ParentNode.ParentNode, "callType");

						if ((callType == "Link" && target == "New") || (callType == "Link" && target == "Modal" && (refreshRecords != false)) ||
							callType == "Call" || callType == "Subroutine" || callType == "None")
						{
							allCallTypeValid = true;
							continue;
						}
						allCallTypeValid = false;
						break;
					}
				}
				else if ((m_CallType == "Link" && m_Target == "New") || (m_CallType == "Link" && m_Target == "Modal" && (refreshRecords != false)) ||
					m_CallType == "Call" || m_CallType == "Subroutine" || m_CallType == "None")
					allCallTypeValid = true;

				if (!allCallTypeValid)
				{
					if (m_ConditionalCalls)
						OutputWindow.WriteLine("Some Conditional Calls has invalid CallType or Target to execute ActionPostCode in Action "+Global.NodeName(m_Node));
					else
						OutputWindow.WriteLine("Action has invalid CallType or Target to execute ActionPostCode in Action " + Global.NodeName(m_Node));

					OutputWindow.WriteLine("For correct execution, properties must have: (CallType is Link and Target is New) or (CallType is Link and Target is Modal and ActionPostCode is Refresh) or (CallType is Call, Subroutine or None).");
				}
			}
		}
		public string PostCodeEvent()
		{ return this.PostCodeEvent(""); }
		/// <summary>
		/// Writes the separate post-code event when NeedPostCodeEvent is true. Grid actions get a
		/// Click event on &amp;&lt;name&gt;PostCode, and others get the quoted event
		/// '&lt;name&gt;.PostCode', which matches PostCodeButtonEvent. aditionalCode is placed
		/// before the indented post code.
		/// </summary>
		public string PostCodeEvent(string aditionalCode)
		{
			string localBody = "";
			// Restore by wizard if ActionPostCode is Refresh need do a call to Transaction
			if (NeedPostCodeEvent())
			{
				if (Global.AttributeValue(m_Node, "inGrid").ToLower() == "true")
					localBody += "\r\nEvent &" + m_Name + "PostCode.Click\r\n";
				else localBody += "\r\nEvent '" + m_Name + ".PostCode'\r\n";
				
				if (aditionalCode != string.Empty)
					localBody += aditionalCode + "\r\n";

				localBody += TextFunctions.Indent(m_ActionPostCode, 1);
				localBody += "\r\nEndEvent\r\n";
			}
			return localBody;
		}

		/// <summary>
		/// Returns the post code indented one level when it should run inline after the call. For
		/// call, actionConditionalCall and conditionalCall nodes, &lt;default&gt; values and the
		/// post code come from the grandparent action. An action node qualifies only without
		/// conditional calls, other node names yield empty, and null uses the instance fields. The
		/// inline cases are Call, Subroutine, None, or Link to Modal with a refresh post code.
		/// </summary>
		public string PostCodeBody(XmlNode actionOrCall)
		{
			bool showPostCode = false;
			string callType = Global.AttributeValue(actionOrCall, "callType");
			string target = Global.AttributeValue(actionOrCall, "target");
			string actionPostCode = "";
			if (actionOrCall != null)
			{
				if ((actionOrCall.Name == "call") || (actionOrCall.Name == "actionConditionalCall") || (actionOrCall.Name == "conditionalCall"))
				{
					if (target == "<default>")
						target = Global.AttributeValue(actionOrCall.ParentNode.ParentNode, "target");
					if (callType == "<default>")
						callType = Global.AttributeValue(actionOrCall.ParentNode.ParentNode, "callType");
					actionPostCode = Global.AttributeValue(actionOrCall.ParentNode.ParentNode, "actionPostCode");
				}
				else
					actionPostCode = Global.AttributeValue(actionOrCall, "actionPostCode");
			}
			else
				actionPostCode = m_ActionPostCode;

			// Restore by wizard if ActionPostCode is Refresh need do a call to Transaction
			bool refreshRecords = Global.RemoveSpaceAndNewLines(actionPostCode).ToLower() == "refresh";
			if (actionPostCode != string.Empty)
			{
				if (actionOrCall != null)
				{
					if ((actionOrCall.Name == "call") || (actionOrCall.Name == "actionConditionalCall") || (actionOrCall.Name == "conditionalCall"))
					{
						if ((callType == "Call") || (callType == "Subroutine") || (callType == "None")
							|| ((callType == "Link") && (target == "Modal") && (refreshRecords != false)))
							showPostCode = true;
					}
					else
						if (((actionOrCall.Name == "action")) && (this.m_ConditionalCalls != true))
							if ((callType == "Call") || (callType == "Subroutine") || (callType == "None")
									|| ((callType == "Link") && (target == "Modal") && (refreshRecords != false)))
								showPostCode = true;
				}
				else 
					if ((m_CallType == "Call") || (m_CallType == "Subroutine") || (m_CallType == "None")
						|| ((m_CallType == "Link") && (m_Target == "Modal") && (refreshRecords != false)))
						showPostCode = true;
			}

			if (showPostCode)
				return TextFunctions.Indent(actionPostCode, 1) + "\r\n";
			else return "";
		}
		#endregion

		#region ToHtml Methods
		/// <summary>
		/// Load or Both always evaluates the condition at load. With Default and no previous code,
		/// text controls qualify, and image controls qualify only when they use Link or External
		/// Link to a target other than Modal. For example, a Default image linking to Modal
		/// evaluates on event instead.
		/// </summary>
		public bool HasConditionOnLoad()
		{
			bool defaultEvaluation = (m_EvaluateCondition == "Default" && m_PreviousCode == string.Empty);
			bool hasCondition = ((m_ActionType == ActionType.Text || m_ActionType == ActionType.TextGrid) && defaultEvaluation) ||
					((m_ActionType == ActionType.Image || m_ActionType == ActionType.ImageGrid) && defaultEvaluation &&
					(m_CallType == "Link" || m_CallType == "External Link") && m_Target != "Modal");
			return (hasCondition || m_EvaluateCondition == "Load" || m_EvaluateCondition == "Both");
		}
		/// <summary>
		/// Both makes this method and HasConditionOnLoad true together. Default with previous code
		/// evaluates only here.
		/// </summary>
		public bool HasConditionOnEvent()
		{
			return ((m_EvaluateCondition == "Default" && m_PreviousCode != string.Empty) ||
					(m_EvaluateCondition == "Event" || m_EvaluateCondition == "Both"));
		}
		/// <summary>
		/// Without conditional calls, the action needs an event for any call type other than Link,
		/// External Link or Prompt, an evaluateLink of Event, a Modal target, or a Link with post
		/// code. With conditional calls, one call that is not a link, targets Modal or evaluates on
		/// Event is enough. Event-time condition evaluation also forces true, and IgnoreEvent
		/// forces false. For example, a Link to Self with no post code and Default evaluation gives
		/// false.
		/// </summary>
		public bool HasEvent()
		{
			if (m_IgnoreEvent)
				return false;

			string actionCallType = this.m_CallType;
			string actionTarget = this.m_Target;
			bool hasAction = false;

			if (m_ConditionalCalls)
			{
				string target, callType, evaluateLink;
				foreach (XmlNode call in a_ConditionalCalls)
				{
					callType = Global.AttributeValue(call, "callType");
					target = Global.AttributeValue(call, "target");
					if ((target == "<default>") || (target == string.Empty))
						target = actionTarget;
					if ((callType == "<default>") || (callType == string.Empty))
						callType = actionCallType;
					evaluateLink = Global.AttributeValue(call, "evaluateLink");
					if (evaluateLink == "<default>")
						evaluateLink = this.m_EvaluateLink;

					if (((callType != "Link") && (callType != "External Link")) || (target == "Modal") || evaluateLink == "Event")
					{
						hasAction = true;
						break;
					}
				}
			}
			else if ((actionCallType != "Link") && (actionCallType != "External Link") && (actionCallType != "Prompt") || (m_EvaluateLink == "Event") || (actionTarget == "Modal") || (actionCallType == "Link" && this.m_ActionPostCode != string.Empty))
			{
				hasAction = true;
			}

			return ((m_EvaluateCondition == "Default" && m_PreviousCode != string.Empty) || hasAction || (m_EvaluateCondition == "Event") ||
					(m_EvaluateCondition == "Both"));
		}
		/// <summary>
		/// Builds the confirmation script, with an optional If on confirmCondition whose Else
		/// clears the onclick. Constant text is single-quoted: Sure? on btnDelete gives
		/// btnDelete.JSEvent('onclick', "confirm('Sure?')"). Variable type splices the expression
		/// into the string by concatenation. TextGrid instead appends to &amp;Script a test of
		/// cmbActions.value against the action name that sets confirmFlag.
		/// </summary>
		public string ConfirmBody()
		{
			string localBody = "";

			if (Global.AttributeValue(m_Node, "confirm") != string.Empty)
			{
				int indentLevel = 0;
				bool hasIfCondition = false;

				if (Global.AttributeValue(m_Node, "confirmCondition") != string.Empty)
				{
					indentLevel++;
					hasIfCondition = true;
					localBody += "If " + Global.AttributeValue(m_Node, "confirmCondition") + "\r\n";
				}

				bool isVariable = (Global.AttributeValue(m_Node, "confirmType") == "Variable");

				string confirmString = "confirm(" + ((isVariable) ? "'\" + " : "'") + Global.AttributeValue(m_Node, "confirm") + ((isVariable) ? " + \"'" : "'") + ")";

				// Confirm Script
				if (m_ActionType == ActionType.TextGrid)
					localBody += TextFunctions.Indent(String.Format(@"&Script += ""if (cmbActions.value == '{0}') confirmFlag = {1};""", m_Name, confirmString),
						indentLevel) + ((hasIfCondition) ? "\r\n" : "");
				else
					localBody += TextFunctions.Indent(String.Format("{0}.JSEvent('onclick', \"{1}\")", m_ControlName, confirmString), indentLevel) + "\r\n";

				if (hasIfCondition)
					localBody += "Else\r\n" + TextFunctions.Indent(String.Format("{0}.JSEvent('onclick', \"\")", m_ControlName), indentLevel) + "\r\nEndIf\r\n";
			}

			return localBody;
		}

		/// <summary>
		/// True for the four mode actions unless m_IsTrnModeAction is set. The name match is
		/// case-sensitive, unlike the Enter, Cancel and Stop checks.
		/// </summary>
		public bool IsTrnModeUserAction()
		{
			return ((m_Name == "Insert" || m_Name == "Update" || m_Name == "Delete" || m_Name == "Display") && !m_IsTrnModeAction);
		}

        /// <summary>
        /// Subclasses can override this; here it simply returns ToForm().
        /// </summary>
        public virtual string ToHtml()
        {
            return this.ToForm();
        }
        
        /// <summary>
        /// On Web, a text control becomes a button, wrapped in a table with left and right border
        /// images unless BorderProgrammingStyle is GeneXus. An image control gets the event name
        /// only when HasEvent is true, and Prompt actions add the dummy prompt image. Other
        /// platforms get one self-closing action element.
        /// </summary>
        public string ToForm()
        {
            string localBody = "";
            if (m_Platform == Global.Platform.Web)
            {
                if (this.ControlType == ControlEnumType.Text)
                {

                    //Agregado para coregir un error de maquetación que tengo de origen.
                    if( GlobalConfigGeneral.Config.Form("BorderProgrammingStyle") != "GeneXus" )
                    {
			            localBody = localBody + PXTForm.BeginTable("", "", 0, 0, "", 0); 
				        localBody = localBody + @"<TR>";
					    localBody = localBody + @"<TD>";
			            localBody = localBody + PXTForm.Image(this.LeftImageName, "", "", GlobalConfigGeneral.Config.Image("ButtonLeft"));
				        localBody = localBody + @"</TD>";
					    localBody = localBody + @"<TD>";
                    }
                    Dictionary<string, object> btnProps = new Dictionary<string, object>();
                    localBody += Artech.Genexus.Common.Helpers.WebForm.Button(this.m_ControlName, this.m_ThemeClass, this.m_Caption, this.m_EventName, btnProps);
		            
                    if( GlobalConfigGeneral.Config.Form("BorderProgrammingStyle") != "GeneXus" )
                    {
					    localBody = localBody + @"</TD>";
						localBody = localBody + @"<TD>";
						localBody = localBody + PXTForm.Image(this.RightImageName, "", "", GlobalConfigGeneral.Config.Image("ButtonRight"));
					    localBody = localBody + @"</TD>";
					    localBody = localBody + @"</TR>";
				        localBody = localBody + Artech.Genexus.Common.Helpers.WebForm.EndTable();
                    }
                }
                else
                {
                    if (!this.HasEvent())
                        localBody = localBody + PXTForm.Image(this.m_ControlName, this.m_ThemeClass, this.m_Tooltip, this.m_Image) + "\r\n";
                    else localBody = localBody + PXTForm.Image(this.m_ControlName, this.m_ThemeClass, this.m_Tooltip, this.m_Image, this.m_EventName) + "\r\n";
                }
                if (Global.AttributeValue(m_Node, "callType") == "Prompt") {
                    localBody += PXTForm.Image(ControlNameDummy, GlobalConfigGeneral.Config.Theme("Prompt"), "", GlobalConfigGeneral.Config.Image("Prompt"));
                }
            }
            else
            {
                // The event name is wrapped in single quotes inside the onClickEvent attribute;
                // the caption and class attributes are written only when non-empty.
                localBody = "<action controlName=\"" + this.m_ControlName + "\" onClickEvent=\"'" + this.m_EventName + "'\"";
                if (this.m_Caption != string.Empty) localBody = localBody + " caption=\"" + this.m_Caption + "\"";
                localBody = localBody + " type=\"" + (m_MultirowSelection ? "MultipleSelection" : "Standard") + "\"";
				if (this.m_Image != string.Empty)
				{
					// Image references get the Global.GXType.Image prefix and a hyphen.
					// imagePosition is written only together with an image.
					localBody = localBody + " image=\"" + Global.GXType.Image + "-" + this.m_Image + "\"";
					localBody = localBody + " imagePosition=\"" + TypeRelationToSDFormat() + "\"";
				}
				if (this.m_DisabledImage != string.Empty) localBody = localBody + " disabledImage=\"" + Global.GXType.Image + "-" + this.m_DisabledImage + "\"";
				localBody = localBody + " priority=\"" + m_Priority + "\"";
                if (this.m_ThemeClass != string.Empty) localBody = localBody + " class=\"" + this.m_ThemeClass + "\"";
                localBody += " />\r\n";
            }
            return(localBody);
        }
		
		/// <summary>
		/// Wraps the same markup ToForm produces in an item element, and returns empty unless
		/// IncludeInMenuOptions is true.
		/// </summary>
		public string ToMenuOptions()
		{
			if(m_IncludeInMenuOptions)
				return "<item>" + ToForm() + "</item>";
			return "";
		}
		/// <summary>
		/// Maps the image-text relation to the position words used in non-Web markup. For example,
		/// ImageAboveText gives Above Text; unmapped values give an empty string.
		/// </summary>
		private string TypeRelationToSDFormat()
		{
			switch(m_ButtonTypeRelation)
			{
				case ButtonTypeRelation.Overlay: return "Behind Text";
				case ButtonTypeRelation.ImageAboveText: return "Above Text";
				case ButtonTypeRelation.TextAboveImage: return "Below Text";
				case ButtonTypeRelation.ImageBeforeText: return "Before Text";
				case ButtonTypeRelation.TextBeforeImage: return "After Text"; 
			}
			return "";
		}



		/// <summary>
		/// ToForm uses this and RightImageName for the border images around Web text buttons. Both
		/// are built from m_Name, not the control name, for example imgSaveLeft.
		/// </summary>
		public string LeftImageName
		{
			get
			{
				return "img" + this.m_Name + "Left";
			}
		}

		public string RightImageName
		{
			get
			{
				return "img" + this.m_Name + "Right";
			}
		}

		/// <summary>
		/// Returns the same value as Name.
		/// </summary>
		public string InstanceName { get { return m_Name; } }
		public XmlNode Node { get { return m_Node; } }
		public string Condition { get { return m_Condition; } set { m_Condition = value; } }
		public string EvaluateCondition { get { return m_EvaluateCondition; } set { m_EvaluateCondition = value; } }
		public string EvaluateLink { get { return m_EvaluateLink; } set { m_EvaluateLink = value; } }
		/// <summary>
		/// The final type after the constructor's adjustments, which can differ from the actionType
		/// argument.
		/// </summary>
		public ActionType Type { get { return m_ActionType; } }
		public string PopupWidth { get { return m_PopupWidth; } set { m_PopupWidth = value; } }
		public string PopupHeight { get { return m_PopupHeight; } set { m_PopupHeight = value; } }
		public string ActionPostCode { get { return m_ActionPostCode; } set { m_ActionPostCode = value; } }
		public bool IncludeWindowType { get { return (m_IncludeWindowType); } set { m_IncludeWindowType = value; } }
		public bool IgnoreEvent { get { return (m_IgnoreEvent); } set { m_IgnoreEvent = value; } }
		public ControlEnumType ControlType { get { return (m_ControlType); } }
		public bool IncludeInMenuOptions { get { return m_IncludeInMenuOptions; } set { m_IncludeInMenuOptions = value; } }
		public ActionCancelType CancelType { get { return m_CancelType; } set { m_CancelType = value; } }
		public string Priority { get{return m_Priority;}  set{m_Priority = value;}  }
		public bool Default { get { return m_Default; } set { m_Default = value; } }

		#endregion
	}

}
