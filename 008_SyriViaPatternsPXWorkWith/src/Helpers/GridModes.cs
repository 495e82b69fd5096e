/*
 * Builds the actions a Work With grid offers for its transaction modes (Insert, Update, Delete,
 * Display), plus Edit, Export, Chart and the four two-pane list actions. It reads the grid's
 * "modes" XML node, the transaction node and the global Work With configuration. All work happens
 * in the constructor: actions passed in by the caller are kept first, and missing ones are built
 * through the private Create* methods, which rely on IsModeEnabled, GetModeCondition and
 * CreateLinkString. Callers then read the results through properties, collections, variable
 * definitions or HTML strings. The mode target is shared state, and CreateLinkString can overwrite
 * it while other actions are still being built.
 */
using System;
using System.Collections;
using Artech.Architecture.Common.Objects;
using PX = SyriVia.Patterns.PXTools.Helper;


namespace SyriVia.Patterns.PXWorkWith.Helpers
{
	public class GridModes
	{
		private readonly System.Xml.XmlNode m_Grid;
		private readonly System.Xml.XmlNode m_Transaction;
		/// <summary>
		/// Can be null when the grid has no "modes" child. In that case only the two-pane actions
		/// can come out enabled.
		/// </summary>
		private readonly System.Xml.XmlNode m_Modes;
		private ImageAction m_InsertImageAction;
		private ImageAction m_UpdateImageAction;
		private ImageAction m_DeleteImageAction;
		private ImageAction m_DisplayImageAction;
		private ImageAction m_EditImageAction;
		/// <summary>
		/// The GridAction fields are filled only when the transaction is not a Business Component
		/// and in-grid actions are not converted, except m_DeleteGridAction, which the Business
		/// Component path also sets.
		/// </summary>
		private GridAction m_UpdateGridAction;
		private GridAction m_DeleteGridAction;
		private GridAction m_DisplayGridAction;
		private ImageAction m_ExportAction;
		private ImageAction m_ChartAction;
		private ActionButton m_ConfirmEditAction;
		private ActionButton m_CancelEditAction;
		private ImageAction m_AddSelectedAction;
		private ImageAction m_AddAllAction;
		private ImageAction m_RemoveSelectedAction;
		private ImageAction m_RemoveAllAction;
		private ActionButton m_InsertActionButton;
		/// <summary>
		/// Starts as the grid's configured target. A Display link that goes to the view resets it
		/// to "Self", and every action built after that sees the new value.
		/// </summary>
		private string m_ModeTarget;
		private KBModel m_Model;
		private PX.Global.Platform m_Platform;
		private bool m_TrnAsBC;
		private bool m_UseTwoPaneDialog;
		private bool m_ConvertInGridActions;
		
		/// <summary>
		/// Actions in trnModeActions take priority, since the Create* calls below run only for
		/// slots still null. The mode, grid, transaction and target fields must be assigned before
		/// any Create* call, because those methods read them.
		/// </summary>
		public GridModes(System.Xml.XmlNode gridNode, System.Xml.XmlNode trnNode, PX.ParameterList parm, System.Collections.ArrayList trnModeActions, bool trnAsBC, bool convertInGridActions, KBModel model, PX.Global.Platform platform)
		{
			System.Xml.XmlNode modesNode = gridNode.SelectSingleNode("modes");
			m_Model = model;
			m_Platform = platform;
			m_TrnAsBC = trnAsBC;
			// The attribute is compared in lower case, so "True" and "TRUE" also switch on the
			// two-pane actions.
			m_UseTwoPaneDialog = (PX.Global.AttributeValue(gridNode, "useTwoPaneDialog").ToLower() == "true");
			m_ConvertInGridActions = convertInGridActions;
			if (trnModeActions != null)
			{
				// On Web every item must be an ImageAction, on other platforms an ActionButton. A
				// mismatched item makes the foreach cast throw.
				if (m_Platform == PX.Global.Platform.Web)
				{
					// Only the four mode names are kept and any other name is ignored. If a name
					// appears twice, the later item replaces the earlier one.
					foreach (ImageAction trnModeAction in trnModeActions)
					{
						switch (trnModeAction.m_Name)
						{
							case "Insert":
								m_InsertImageAction = trnModeAction;
								break;
							case "Update":
								m_UpdateImageAction = trnModeAction;
								break;
							case "Delete":
								m_DeleteImageAction = trnModeAction;
								break;
							case "Display":
								m_DisplayImageAction = trnModeAction;
								break;
						}
					}
				}
				else
				{
					// Outside Web only an Insert button is taken from the caller's list.
					foreach (ActionButton trnModeAction in trnModeActions)
					{
						switch (trnModeAction.m_Name)
						{
							case "Insert":
								m_InsertActionButton = trnModeAction;
								break;
						}
					}
				}
			}
			m_Modes = modesNode;
			m_Grid = gridNode;
			m_Transaction = trnNode;
			m_ModeTarget = GlobalWW.ModeTarget(gridNode);
			if (modesNode != null)
			{
				// For a Business Component transaction the grid is edited in place. It gets an
				// Edit image, Confirm and Cancel buttons, and a delete-in-edit grid action whose
				// event is ignored. Update and Display actions are never built on this path.
				if (m_TrnAsBC)
				{
					m_EditImageAction = CreateImageAction("Edit");
					
					m_ConfirmEditAction = CreateButtonAction("ConfirmEdit");
					m_CancelEditAction = CreateButtonAction("CancelEdit");
					
					m_DeleteGridAction = CreateModeAction("Delete", parm);
					m_DeleteGridAction.IgnoreEvent = true;
				}
				if (m_Platform == PX.Global.Platform.Web)
				{
					if (m_InsertImageAction == null) m_InsertImageAction = CreateImageAction("Insert", parm);
				}
				else
				{
					if (m_InsertActionButton == null) m_InsertActionButton = CreateActionButton("Insert", parm);
				}
				// When in-grid actions are converted, Update, Delete and Display become image
				// actions that evaluate their link on an event. Otherwise they become per-row grid
				// actions.
				if (!(trnAsBC))
				{
					if (m_ConvertInGridActions)
					{
						if (m_UpdateImageAction == null) m_UpdateImageAction = CreateImageAction("Update", parm);
						if (m_DeleteImageAction == null) m_DeleteImageAction = CreateImageAction("Delete", parm);
						if (m_DisplayImageAction == null) m_DisplayImageAction = CreateImageAction("Display", parm);
					}
					else
					{
						m_UpdateGridAction = CreateModeAction("Update", parm);
						m_DeleteGridAction = CreateModeAction("Delete", parm);
						m_DisplayGridAction = CreateModeAction("Display", parm);
					}
				}
				// Both calls return null unless the mode is enabled in the modes node.
				m_ExportAction = CreateImageAction("Export");
				m_ChartAction = CreateImageAction("Chart");
			}
			// This block runs even when there is no modes node. With no node, IsModeEnabled falls
			// back to the configured default for these four modes.
			if (m_UseTwoPaneDialog)
			{
				m_AddSelectedAction = CreateImageAction("AddSelected");
				m_AddAllAction = CreateImageAction("AddAll");
				m_RemoveSelectedAction = CreateImageAction("RemoveSelected");
				m_RemoveAllAction = CreateImageAction("RemoveAll");
			}
		}
		
		private ImageAction CreateImageAction(string mode)
		{
			return CreateImageAction(mode, null);
		}
		
		/// <summary>
		/// Edit is built with no enabled check. The four transaction modes and the six standard
		/// modes are built only when enabled, and any other name gives null. After an action is
		/// built, its condition, its evaluate rule, a "Refresh" post code for modal targets, and
		/// event link evaluation for converted row modes are added to it.
		/// </summary>
		private ImageAction CreateImageAction(string mode, PX.ParameterList parentParameters)
		{
			ImageAction action = null;
			// Crear la acción correspondiente al modo.
			if (mode == "Edit")
			{
				action = ImageAction.StandardAction(mode, m_Model);
			}
			else if (IsModeEnabled(mode))
			{
				if ((mode == "Insert" || mode == "Update" || mode == "Delete" || mode == "Display"))
				{
					if (mode == "Insert" && m_TrnAsBC)
					{
						// An Insert on a Business Component transaction is a standard action with
						// no transaction link.
						action = ImageAction.StandardAction(mode, m_Model);
					}
					else
					{
						string icon = "TrnMode." + mode;
						string link = CreateLinkString(mode, parentParameters);
						// For Display, CreateLinkString runs before m_ModeTarget is passed here,
						// so a go-to-view change to "Self" already applies to this action.
						action = ImageAction.Mode(mode, PX.Global.NodeName(m_Transaction), link, icon, m_ModeTarget, PX.Global.AttributeValue(m_Modes, "popupWidth"), PX.Global.AttributeValue(m_Modes, "popupHeight"), m_Model);
					}
				}
				else if (mode == "Export" || mode == "Chart" || mode == "AddSelected" || mode == "AddAll" || mode == "RemoveSelected" || mode == "RemoveAll")
				{
					action = ImageAction.StandardAction(mode, m_Model);
				}
			}
			if (action != null)
			{
				action.Condition = GetModeCondition(mode);
				action.EvaluateCondition = GetModeEvaluateCondition(mode);
				if (m_ModeTarget == "Modal")
				{
					action.ActionPostCode = "Refresh";
				}
				if (mode == "Update" || mode == "Delete" || mode == "Display")
				{
					if (m_ConvertInGridActions)
					{
						action.EvaluateLink = "Event";
					}
				}
			}
			return action;
		}
		
		/// <summary>
		/// Outside Web only Insert produces a button, and it also appears in the menu options. On
		/// the other platforms, popup width and height are passed empty.
		/// </summary>
		private ActionButton CreateActionButton(string mode, PX.ParameterList parentParameters)
		{
			ActionButton action = null;
			// Crear la acción correspondiente al modo.
			if (IsModeEnabled(mode))
			{
				if (m_Platform == PX.Global.Platform.Web)
				{
					if ((mode == "Insert" || mode == "Update" || mode == "Delete" || mode == "Display"))
					{
						if (mode == "Insert" && m_TrnAsBC)
						{
							action = ActionButton.StandardAction(mode, m_Model);
						}
						else
						{
							string icon = "TrnMode." + mode;
							string link = CreateLinkString(mode, parentParameters);
							action = ActionButton.Mode(mode, PX.Global.NodeName(m_Transaction), link, icon, m_ModeTarget, PX.Global.AttributeValue(m_Modes, "popupWidth"), PX.Global.AttributeValue(m_Modes, "popupHeight"), m_Model, m_Platform);
						}
					}
					else if (mode == "Export" || mode == "Chart" || mode == "AddSelected" || mode == "AddAll" || mode == "RemoveSelected" || mode == "RemoveAll")
					{
						action = ActionButton.StandardAction(mode, m_Model);
					}
					action.Condition = GetModeCondition(mode);
					action.EvaluateCondition = GetModeEvaluateCondition(mode);
					if (m_ModeTarget == "Modal")
					{
						action.ActionPostCode = "Refresh";
					}
					if ((mode == "Update" || mode == "Delete" || mode == "Display") && m_ConvertInGridActions)
					{
						action.EvaluateLink = "Event";
					}
				}
				else if (mode == "Insert")
				{
					string icon = "TrnMode." + mode;
					string link = CreateLinkString(mode, parentParameters);
					action = ActionButton.Mode(mode, PX.Global.NodeName(m_Transaction), link, icon, m_ModeTarget, "", "", m_Model, m_Platform);
					action.IncludeInMenuOptions = true;
				}
			}
			return action;
		}
		
		/// <summary>
		/// Business Component example: Delete enabled with DeleteCondition "&amp;Status = 1" gives
		/// "&amp;RowNewId &gt; 0 or (&amp;Status = 1)". Enabled with no condition gives an empty
		/// condition, and a disabled mode gives "&amp;RowNewId &gt; 0". Outside Business Component
		/// mode, a disabled mode returns null.
		/// </summary>
		private GridAction CreateModeAction(string mode, PX.ParameterList parentParameters)
		{
			// Cuando la transacción es Business Component no hay que crear acciones,
			// si el modo es habilitado, hay que incluir la condición de la acción.
			GridAction action = null;
			if (m_TrnAsBC)
			{
				string condition = "";
				if (IsModeEnabled(mode))
				{
					condition = GetModeCondition(mode);
					if (condition != string.Empty)
					{
						condition = "&RowNewId > 0 or (" + condition + ")";
					}
				}
				else
				{
					condition = "&RowNewId > 0";
				}
				action = GridAction.DeleteInEditAction(condition, PX.Global.NodeName(m_Transaction), m_Model);
			}
			else if (IsModeEnabled(mode))
			{
				string icon = "TrnMode." + mode;
				string link = CreateLinkString(mode, parentParameters);
				action = GridAction.ModeAction(mode, GetModeCondition(mode), PX.Global.NodeName(m_Transaction), link, icon, m_ModeTarget, PX.Global.AttributeValue(m_Modes, "popupWidth"), PX.Global.AttributeValue(m_Modes, "popupHeight"), m_Model);
			}
			// A modal target refreshes the grid after the action, matching the other creators.
			if (action != null && m_ModeTarget == "Modal")
			{
				action.ActionPostCode = "Refresh";
			}
			return action;
		}
		
		private ActionButton CreateButtonAction(string mode)
		{
			return ActionButton.StandardAction(mode, m_Model);
		}
		
		/// <summary>
		/// Web result for Display, as an example: the transaction call with "TrnMode.Display", then
		/// ", " and the target variable. When it goes to the view, the view call is used instead
		/// and ,"" is added at the end. Other modes return only the transaction call.
		/// </summary>
		private string CreateLinkString(string mode, PX.ParameterList parentParameters)
		{
			string linkString = "";
			if (m_Platform == PX.Global.Platform.Web)
			{
				linkString = PX.Global.TransactionAndParameters(m_Transaction, "TrnMode." + mode, parentParameters);
				if (mode == "Display")
				{
					bool goToView = false;
					string behaviour = PX.Global.AttributeValue(m_Modes, "displayBehaviour");
					// "<default>" defers to the template setting, so the configuration decides the
					// behaviour for nodes that do not set it.
					if (behaviour == "<default>")
					{
						behaviour = GlobalWorkWithConfig.Config.Template("ModesDisplayBehaviour");
					}
					// Going to the view needs three things: the behaviour "Go to View", a modes
					// node placed under a "selection" node, and a "view" node beside that
					// selection.
					if(behaviour == "Go to View" && m_Modes.ParentNode.Name == "selection" && m_Modes.ParentNode.ParentNode.SelectSingleNode("view") != null)
					{
						linkString = PX.Global.ViewAndParameters(m_Modes.ParentNode.ParentNode.SelectSingleNode("view"), parentParameters);
						goToView = true;
						// This write is kept in the field. The Display action, and Export, Chart
						// and the two-pane actions built later, all get the "Self" target, and
						// none of them gets the modal "Refresh" post code.
						m_ModeTarget = "Self";
					}
					linkString = linkString + ", ";
					// "New" maps to the Popup variable and "Modal" to the Modal variable. Every
					// other target, including an unknown one, maps to Self.
					if (m_ModeTarget == "New")
					{
						linkString = linkString + PX.Variables.ObjectVar("Popup");
					}
					else if (m_ModeTarget == "Modal")
					{
						linkString = linkString + PX.Variables.ObjectVar("Modal");
					}
					else if (m_ModeTarget == "Self" || m_ModeTarget == "Top" || m_ModeTarget == "Parent")
					{
						linkString = linkString + PX.Variables.ObjectVar("Self");
					}
					else
					{
						linkString = linkString + PX.Variables.ObjectVar("Self");
					}
					if (goToView)
					{
						linkString = linkString + ",\"\"";
					}
				}
			}
			else
			{
				// Mobile link, as an example: <SD Work With name>.<level name>.Detail.Insert(). The
				// parameter list is always empty.
				string linkParameters = "";
				// The level is the nearest ancestor named "level". The application node is taken
				// to be the first child of the grid's document.
				System.Xml.XmlNode levelNode = PX.Global.ParentNode(m_Grid, "level");
				System.Xml.XmlNode appNode = m_Grid.OwnerDocument.FirstChild;
				string levelGridName = PX.Global.PanelName("", PX.Global.AttributeValue(appNode, "smartDeviceName"), PX.Global.ObjType.PXWWSmartDevice);
				linkString = levelGridName + "." + PX.Global.NodeName(levelNode) + ".Detail." + mode + "(" + linkParameters + ")";
			}
			return linkString;
		}
		
		public bool IsModeEnabled(string mode)
		{
			return IsModeEnabled(mode, m_Modes);
		}
		
		/// <summary>
		/// A mode is enabled when its attribute is "true", or when it is "default" and the
		/// configuration enables it by default. For example, Insert="Default" with DefaultMode
		/// "true" is enabled. Without a node, only the four two-pane modes can be enabled.
		/// </summary>
		public static bool IsModeEnabled(string mode, System.Xml.XmlNode modes)
		{
			if (modes != null)
			{
				string isModeEnabled = PX.Global.AttributeValue(modes, mode).ToLower();
				return (isModeEnabled == "true" || (isModeEnabled == "default" && IsModeEnabledByDefault(mode)));
			}
			else
			{
				return (mode == "AddSelected" || mode == "AddAll" || mode == "RemoveSelected" || mode == "RemoveAll") && IsModeEnabledByDefault(mode);
			}
		}

		/// <summary>
		/// This overload covers the four transaction modes only. Other names stay "false", and a
		/// null element always means disabled.
		/// </summary>
		public static bool IsModeEnabled(string mode, ModesElement modes)
		{
			if (modes != null)
			{
				string isModeEnabled = "false";
				switch (mode)
				{
					case "Insert":
						isModeEnabled = modes.Insert.ToLower();
						break;
					case "Update":
						isModeEnabled = modes.Update.ToLower();
						break;
					case "Delete":
						isModeEnabled = modes.Delete.ToLower();
						break;
					case "Display":
						isModeEnabled = modes.Display.ToLower();
						break;
				}
				return (isModeEnabled == "true" || (isModeEnabled == "default" && IsModeEnabledByDefault(mode)));
			}
			else
			{
				return false;
			}
		}
		
		/// <summary>
		/// The check reads the "DefaultMode" setting of the named standard action, compared without
		/// regard to case.
		/// </summary>
		public static bool IsModeEnabledByDefault(string mode)
		{
			return (GlobalWorkWithConfig.Config.StandardAction(mode, "DefaultMode").ToLower() == "true");
		}
		
		public string GetModeCondition(string mode)
		{
			return GetModeCondition(mode, m_Modes);
		}
		
		/// <summary>
		/// The plain condition wins over the event condition. For Delete, "DeleteCondition" is used
		/// when it is non-empty, and otherwise "DeleteEventCondition".
		/// </summary>
		public static string GetModeCondition(string mode, System.Xml.XmlNode modesNode)
		{
			string condition = PX.Global.AttributeValue(modesNode, mode + "Condition");
			if (condition == string.Empty)
			{
				condition = PX.Global.AttributeValue(modesNode, mode + "EventCondition");
			}
			return condition;
		}
		
		/// <summary>
		/// This mirrors GetModeCondition. The result is "Load" when the plain condition is set,
		/// "Event" when only the event condition is set, and "Default" when neither is.
		/// </summary>
		public string GetModeEvaluateCondition(string mode)
		{
			string evaluateCondition = "Load";
			if (PX.Global.AttributeValue(m_Modes, mode + "Condition") == string.Empty)
			{
				if (PX.Global.AttributeValue(m_Modes, mode + "EventCondition") == string.Empty)
				{
					evaluateCondition = "Default";
				}
				else
				{
					evaluateCondition = "Event";
				}
			}
			return evaluateCondition;
		}
		
		/// <summary>
		/// Insert is not checked here; only the three image actions that act on a row are.
		/// </summary>
		public bool HasRowSelectedControl()
		{
			if (m_UpdateImageAction != null && m_UpdateImageAction.CheckRowSelected)
			{
				return true;
			}
			if (m_DeleteImageAction != null && m_DeleteImageAction.CheckRowSelected)
			{
				return true;
			}
			if (m_DisplayImageAction != null && m_DisplayImageAction.CheckRowSelected)
			{
				return true;
			}
			return false;
		}
		
		public ImageAction InsertAction
		{
			get { return this.m_InsertImageAction; }
		}
		
		public ActionButton InsertActionButton
		{
			get { return this.m_InsertActionButton; }
		}
		
		public GridAction UpdateAction
		{
			get { return this.m_UpdateGridAction; }
		}
		
		public ImageAction UpdateImageAction
		{
			get { return this.m_UpdateImageAction; }
		}
		
		/// <summary>
		/// In Business Component mode this holds the delete-in-edit action, not a mode link.
		/// </summary>
		public GridAction DeleteAction
		{
			get { return this.m_DeleteGridAction; }
		}
		
		public ImageAction DeleteImageAction
		{
			get { return this.m_DeleteImageAction; }
		}
		
		public GridAction DisplayAction
		{
			get { return this.m_DisplayGridAction; }
		}
		
		public ImageAction ExportAction
		{
			get { return this.m_ExportAction; }
		}
		
		public ImageAction ChartAction
		{
			get { return this.m_ChartAction; }
		}
		
		public ImageAction AddSelectedAction
		{
			get { return this.m_AddSelectedAction; }
		}
	
		public ImageAction AddAllAction
		{
			get { return this.m_AddAllAction; }
		}
		
		public ImageAction RemoveSelectedAction
		{
			get { return this.m_RemoveSelectedAction; }
		}
		
		public ImageAction RemoveAllAction
		{
			get { return this.m_RemoveAllAction; }
		}
		
		/// <summary>
		/// Each grid action that exists adds two variables: its own variable and its security
		/// variable.
		/// </summary>
		public void DefineVariablesIn(PX.ObjectVariables vars)
		{
			if (m_UpdateGridAction != null)
			{
				vars.Add(m_UpdateGridAction.DefineVariable());
				vars.Add(m_UpdateGridAction.DefineVariableSecurity());
			}
			if (m_DeleteGridAction != null)
			{
				vars.Add(m_DeleteGridAction.DefineVariable());
				vars.Add(m_DeleteGridAction.DefineVariableSecurity());
			}
			if (m_DisplayGridAction != null)
			{
				vars.Add(m_DisplayGridAction.DefineVariable());
				vars.Add(m_DisplayGridAction.DefineVariableSecurity());
			}
		}
		
		/// <summary>
		/// The order comes from configuration. Names other than Update, Delete and Display are
		/// skipped, and absent actions leave no gap.
		/// </summary>
		public GridActions ToGridActions()
		{
			GridActions actions = new GridActions();
			ArrayList actionsOrder = GlobalWorkWithConfig.Config.ModeActionsInGridOrdered();
			foreach (string strAction in actionsOrder)
			{
				switch (strAction)
				{
					case "Update":
						if (m_UpdateGridAction != null)
						{
							actions.Add(m_UpdateGridAction);
						}
						break;
					case "Delete":
						if (m_DeleteGridAction != null)
						{
							actions.Add(m_DeleteGridAction);
						}
						break;
					case "Display":
						if (m_DisplayGridAction != null)
						{
							actions.Add(m_DisplayGridAction);
						}
						break;
				}
			}
			return actions;
		}
		
		/// <summary>
		/// The collection is empty unless the transaction is a Business Component, since only that
		/// path creates the Confirm and Cancel buttons.
		/// </summary>
		public ActionButtons ToButtonActions()
		{
			ActionButtons actions = new ActionButtons(m_Model, m_Platform);
			if (m_ConfirmEditAction != null)
			{
				actions.Add(m_ConfirmEditAction);
			}
			if (m_CancelEditAction != null)
			{
				actions.Add(m_CancelEditAction);
			}
			return actions;
		}
		
		/// <summary>
		/// Holds at most the Insert button, which is set outside Web.
		/// </summary>
		public ActionButtons TrnModesToActionButtons()
		{
			ActionButtons actions = new ActionButtons(m_Model, m_Platform);
			if (m_InsertActionButton != null)
			{
				actions.Add(m_InsertActionButton);
			}
			return actions;
		}
		
		/// <summary>
		/// A new collection is built on every call, in the fixed order Insert, Update, Delete,
		/// Display, with null slots skipped.
		/// </summary>
		public ImageActions TrnModesToImageActions()
		{
			ImageActions actions = new ImageActions(m_Model);
			if (m_InsertImageAction != null)
			{
				actions.Add(m_InsertImageAction);
			}
			if (m_UpdateImageAction != null)
			{
				actions.Add(m_UpdateImageAction);
			}
			if (m_DeleteImageAction != null)
			{
				actions.Add(m_DeleteImageAction);
			}
			if (m_DisplayImageAction != null)
			{
				actions.Add(m_DisplayImageAction);
			}
			return actions;
		}
		
		/// <summary>
		/// Builds the whole collection just to count it.
		/// </summary>
		public bool HasTrnModesImageActions()
		{
			return TrnModesToImageActions().Count > 0;
		}
		
		public bool HasTrnModesActionButtons()
		{
			return TrnModesToActionButtons().Count > 0;
		}
		
		/// <summary>
		/// Renders a one-row table with one themed cell per image action. When there are no actions
		/// it returns an empty string and emits no table at all.
		/// </summary>
		public string TrnModesImageActionsToHtml()
		{
			string result = "";
			ImageActions actions = TrnModesToImageActions();
			if (actions.Count > 0)
			{
				result = result + PX.PXTForm.BeginTable("", GlobalWorkWithConfig.Config.Theme("ButtonsTable"), 0, 0, "", 0);
				result = result + "<TR>";
				foreach (ImageAction image in actions)
				{
					result = result + "<TD class=\"" + GlobalWorkWithConfig.Config.Theme("ButtonsCell") + "\">";
					result = result + image.ToHtml() + "\r\n";
					result = result + "</TD>";
				}
				result = result + "</TR>";
				result = result + Artech.Genexus.Common.Helpers.WebForm.EndTable();
			}
			return result;
		}
		
		/// <summary>
		/// These single-action renderers return an empty string when the action was not built, so
		/// callers can concatenate the result without a null check.
		/// </summary>
		public string TrnModeInsertImageActionToHtml()
		{
			if (m_InsertImageAction != null)
			{
				return m_InsertImageAction.ToHtml();
			}
			return "";
		}
		
		public string TrnModeUpdateImageActionToHtml()
		{
			if (m_UpdateImageAction != null)
			{
				return m_UpdateImageAction.ToHtml();
			}
			return "";
		}
		
		public string TrnModeDeleteImageActionToHtml()
		{
			if (m_DeleteImageAction != null)
			{
				return m_DeleteImageAction.ToHtml();
			}
			return "";
		}
		
		/// <summary>
		/// The Edit image exists only for Business Component transactions.
		/// </summary>
		public string EditImageActionToHtml()
		{
			if (m_EditImageAction != null)
			{
				return m_EditImageAction.ToHtml();
			}
			return "";
		}
		
		public string TrnModeDisplayImageActionToHtml()
		{
			if (m_DisplayImageAction != null)
			{
				return m_DisplayImageAction.ToHtml();
			}
			return "";
		}
		
		/// <summary>
		/// The two-pane actions exist only when useTwoPaneDialog is "true" and the mode is enabled.
		/// </summary>
		public string AddSelectedActionToHtml()
		{
			if (m_AddSelectedAction != null)
			{
				return m_AddSelectedAction.ToHtml();
			}
			return "";
		}
		
		public string AddAllActionToHtml()
		{
			if (m_AddAllAction != null)
			{
				return m_AddAllAction.ToHtml();
			}
			return "";
		}
		
		public string RemoveSelectedActionToHtml()
		{
			if (m_RemoveSelectedAction != null)
			{
				return m_RemoveSelectedAction.ToHtml();
			}
			return "";
		}
		
		public string RemoveAllActionToHtml()
		{
			if (m_RemoveAllAction != null)
			{
				return m_RemoveAllAction.ToHtml();
			}
			return "";
		}
	}
}
