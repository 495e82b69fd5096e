/*
 * Holds the standard-actions branch of a work-with settings tree, with one child settings object
 * for each of 31 actions, from Insert to RemoveAll. Initialize builds every child with defaults
 * and points each child's Parent back here. The property setters keep that link whenever a child
 * is replaced. LoadFrom resets to defaults and then replaces the children named in a
 * "StandardActions" pattern-instance element, and SaveTo writes each child back under its own
 * name. GetElement follows a list of path segments down into one child, and Clone builds a copy by
 * cloning every child.
 */
using System;
using System.Collections.Generic;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Helpers.Strings;
using Artech.Udm.Framework;
using Artech.Common.Collections;
using Artech.Common.Properties;

namespace SyriVia.Patterns.PXWorkWith
{
	/// <summary>
	/// Implements IPXWorkWithSettingsElement so that code working through the interface can reach
	/// Parent, Settings and Clone without knowing the concrete type; the explicit members further
	/// down return the typed members of this class.
	/// </summary>
	public class SettingsStandardActionsElement : IPXWorkWithSettingsElement
	{
		/// <summary>
		/// Holds "&lt;Unknown&gt;" until LoadFrom copies the loaded element's name into it;
		/// Initialize puts the placeholder back, and outside this class it can be read only through
		/// the internal ElementName property.
		/// </summary>
		protected string m_ElementName;
		/// <summary>
		/// None of the action fields is null after construction: Initialize fills every one, and
		/// each public setter rejects null, so code that reads these fields can rely on them being
		/// present.
		/// </summary>
		private SettingsImageActionElement m_Insert;
		private SettingsModeActionInGridElement m_Update;
		private SettingsModeActionInGridElement m_Delete;
		private SettingsModeActionInGridElement m_Display;
		private SettingsExportActionElement m_Export;
		private SettingsSearchActionElement m_Search;
		private SettingsImageActionElement m_ClearSearch;
		private SettingsCancelActionElement m_Cancel;
		private SettingsButtonActionElement m_Stop;
		private SettingsImageActionElement m_Preview;
		private SettingsImageActionElement m_Print;
		private SettingsImageActionElement m_Copy;
		private SettingsImageActionElement m_View;
		private SettingsImageActionElement m_Chart;
		private SettingsButtonActionElement m_Enter;
		private SettingsImageActionElement m_Check;
		private SettingsImageActionElement m_Excel;
		private SettingsImageActionElement m_Select;
		private SettingsImageActionElement m_Unselect;
		private SettingsImageActionElement m_Text;
		private SettingsImageActionElement m_MoveUp;
		private SettingsImageActionElement m_MoveDown;
		private SettingsImageActionElement m_Security;
		private SettingsButtonActionElement m_AddLines;
		private SettingsImageActionElement m_Edit;
		private SettingsButtonActionElement m_ConfirmEdit;
		private SettingsButtonActionElement m_CancelEdit;
		private SettingsImageActionElement m_AddSelected;
		private SettingsImageActionElement m_AddAll;
		private SettingsImageActionElement m_RemoveSelected;
		private SettingsImageActionElement m_RemoveAll;

		/// <summary>
		/// Stays null on a new instance until assembly code sets Parent through the internal
		/// setter; Initialize, LoadFrom and Clone never touch it.
		/// </summary>
		private PXWorkWithSettings m_Parent;
		#region Constructors

		/// <summary>
		/// Calls Initialize so that every action child exists with defaults and points back here
		/// before any load or property access.
		/// </summary>
		public SettingsStandardActionsElement()
		{
			Initialize();
		}

		/// <summary>
		/// Public reset: puts back the placeholder name and replaces all 31 action children with
		/// new default objects, which throws away any values loaded or set before. Parent and
		/// InternalPath are left as they were. LoadFrom calls this first so that actions missing
		/// from the loaded element fall back to defaults instead of keeping their earlier values.
		/// </summary>
		public void Initialize()
		{
			// A placeholder, not a real element name; LoadFrom overwrites it with the loaded
			// element's name.
			m_ElementName = "<Unknown>";
			// Each new child gets Parent = this straight away, so a child that looks upward finds
			// this object. The pairs are independent of each other, so their order does not
			// matter.
			m_Insert = new SettingsImageActionElement();
			m_Insert.Parent = this;
			m_Update = new SettingsModeActionInGridElement();
			m_Update.Parent = this;
			m_Delete = new SettingsModeActionInGridElement();
			m_Delete.Parent = this;
			m_Display = new SettingsModeActionInGridElement();
			m_Display.Parent = this;
			m_Export = new SettingsExportActionElement();
			m_Export.Parent = this;
			m_Search = new SettingsSearchActionElement();
			m_Search.Parent = this;
			m_ClearSearch = new SettingsImageActionElement();
			m_ClearSearch.Parent = this;
			m_Cancel = new SettingsCancelActionElement();
			m_Cancel.Parent = this;
			m_Stop = new SettingsButtonActionElement();
			m_Stop.Parent = this;
			m_Preview = new SettingsImageActionElement();
			m_Preview.Parent = this;
			m_Print = new SettingsImageActionElement();
			m_Print.Parent = this;
			m_Copy = new SettingsImageActionElement();
			m_Copy.Parent = this;
			m_View = new SettingsImageActionElement();
			m_View.Parent = this;
			m_Chart = new SettingsImageActionElement();
			m_Chart.Parent = this;
			m_Enter = new SettingsButtonActionElement();
			m_Enter.Parent = this;
			m_Check = new SettingsImageActionElement();
			m_Check.Parent = this;
			m_Excel = new SettingsImageActionElement();
			m_Excel.Parent = this;
			m_Select = new SettingsImageActionElement();
			m_Select.Parent = this;
			m_Unselect = new SettingsImageActionElement();
			m_Unselect.Parent = this;
			m_Text = new SettingsImageActionElement();
			m_Text.Parent = this;
			m_MoveUp = new SettingsImageActionElement();
			m_MoveUp.Parent = this;
			m_MoveDown = new SettingsImageActionElement();
			m_MoveDown.Parent = this;
			m_Security = new SettingsImageActionElement();
			m_Security.Parent = this;
			m_AddLines = new SettingsButtonActionElement();
			m_AddLines.Parent = this;
			m_Edit = new SettingsImageActionElement();
			m_Edit.Parent = this;
			m_ConfirmEdit = new SettingsButtonActionElement();
			m_ConfirmEdit.Parent = this;
			m_CancelEdit = new SettingsButtonActionElement();
			m_CancelEdit.Parent = this;
			m_AddSelected = new SettingsImageActionElement();
			m_AddSelected.Parent = this;
			m_AddAll = new SettingsImageActionElement();
			m_AddAll.Parent = this;
			m_RemoveSelected = new SettingsImageActionElement();
			m_RemoveSelected.Parent = this;
			m_RemoveAll = new SettingsImageActionElement();
			m_RemoveAll.Parent = this;
		}
		#endregion
		#region Properties

		/// <summary>
		/// Reached through Parent on every call, with no caching here. When Parent is null, the
		/// cast yields null and reading Settings on it throws NullReferenceException, so call this
		/// only after the owning settings object has been attached.
		/// </summary>
		public PXWorkWithSettings Settings
		{
			get
			{
				return ((IPXWorkWithSettingsElement)Parent).Settings;
			}
		}
		/// <summary>
		/// Anyone can read it, but only code in this assembly can set it, which keeps the upward
		/// link under the control of the owning settings tree.
		/// </summary>
		public PXWorkWithSettings Parent
		{
			get
			{
				return m_Parent;
			}
			internal set
			{
				m_Parent = value;
			}
		}
		/// <summary>
		/// Explicit interface member that hands back the same parent, typed as the interface, for
		/// code that walks the tree generically.
		/// </summary>
		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Parent
		{
			get
			{
				return this.Parent;
			}
		}
		/// <summary>
		/// Internal read-only view of m_ElementName: "&lt;Unknown&gt;" before a load, and the
		/// element's Name after LoadFrom.
		/// </summary>
		internal string ElementName
		{
			get
			{
				return m_ElementName;
			}
		}
		/// <summary>
		/// Every action property follows this pattern: null throws ArgumentNullException, and a
		/// non-null value is stored and then re-parented to this. LoadFrom and Clone assign through
		/// these setters, so every child they install points back here. Assigning one instance to
		/// two properties makes both share it, and SaveTo would then write it twice.
		/// </summary>
		public SettingsImageActionElement Insert
		{
			get
			{
				return m_Insert;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_Insert = value;
				m_Insert.Parent = this;
			}
		}
		/// <summary>
		/// Update uses the mode-in-grid action type, which it shares with Delete and Display; the
		/// other actions use image, button, export, search or cancel types.
		/// </summary>
		public SettingsModeActionInGridElement Update
		{
			get
			{
				return m_Update;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_Update = value;
				m_Update.Parent = this;
			}
		}
		public SettingsModeActionInGridElement Delete
		{
			get
			{
				return m_Delete;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_Delete = value;
				m_Delete.Parent = this;
			}
		}
		public SettingsModeActionInGridElement Display
		{
			get
			{
				return m_Display;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_Display = value;
				m_Display.Parent = this;
			}
		}
		/// <summary>
		/// Export has a type of its own, SettingsExportActionElement, and is the only action built
		/// from it.
		/// </summary>
		public SettingsExportActionElement Export
		{
			get
			{
				return m_Export;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_Export = value;
				m_Export.Parent = this;
			}
		}
		/// <summary>
		/// Search uses SettingsSearchActionElement, which no other action here uses; the related
		/// ClearSearch below is a plain image action.
		/// </summary>
		public SettingsSearchActionElement Search
		{
			get
			{
				return m_Search;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_Search = value;
				m_Search.Parent = this;
			}
		}
		public SettingsImageActionElement ClearSearch
		{
			get
			{
				return m_ClearSearch;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_ClearSearch = value;
				m_ClearSearch.Parent = this;
			}
		}
		/// <summary>
		/// Cancel has its own type, SettingsCancelActionElement, unlike CancelEdit, which is a
		/// button action.
		/// </summary>
		public SettingsCancelActionElement Cancel
		{
			get
			{
				return m_Cancel;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_Cancel = value;
				m_Cancel.Parent = this;
			}
		}
		/// <summary>
		/// Stop is one of the button-typed actions, together with Enter, AddLines, ConfirmEdit and
		/// CancelEdit.
		/// </summary>
		public SettingsButtonActionElement Stop
		{
			get
			{
				return m_Stop;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_Stop = value;
				m_Stop.Parent = this;
			}
		}
		public SettingsImageActionElement Preview
		{
			get
			{
				return m_Preview;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_Preview = value;
				m_Preview.Parent = this;
			}
		}
		public SettingsImageActionElement Print
		{
			get
			{
				return m_Print;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_Print = value;
				m_Print.Parent = this;
			}
		}
		public SettingsImageActionElement Copy
		{
			get
			{
				return m_Copy;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_Copy = value;
				m_Copy.Parent = this;
			}
		}
		public SettingsImageActionElement View
		{
			get
			{
				return m_View;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_View = value;
				m_View.Parent = this;
			}
		}
		public SettingsImageActionElement Chart
		{
			get
			{
				return m_Chart;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_Chart = value;
				m_Chart.Parent = this;
			}
		}
		public SettingsButtonActionElement Enter
		{
			get
			{
				return m_Enter;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_Enter = value;
				m_Enter.Parent = this;
			}
		}
		public SettingsImageActionElement Check
		{
			get
			{
				return m_Check;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_Check = value;
				m_Check.Parent = this;
			}
		}
		public SettingsImageActionElement Excel
		{
			get
			{
				return m_Excel;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_Excel = value;
				m_Excel.Parent = this;
			}
		}
		public SettingsImageActionElement Select
		{
			get
			{
				return m_Select;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_Select = value;
				m_Select.Parent = this;
			}
		}
		public SettingsImageActionElement Unselect
		{
			get
			{
				return m_Unselect;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_Unselect = value;
				m_Unselect.Parent = this;
			}
		}
		public SettingsImageActionElement Text
		{
			get
			{
				return m_Text;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_Text = value;
				m_Text.Parent = this;
			}
		}
		public SettingsImageActionElement MoveUp
		{
			get
			{
				return m_MoveUp;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_MoveUp = value;
				m_MoveUp.Parent = this;
			}
		}
		public SettingsImageActionElement MoveDown
		{
			get
			{
				return m_MoveDown;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_MoveDown = value;
				m_MoveDown.Parent = this;
			}
		}
		public SettingsImageActionElement Security
		{
			get
			{
				return m_Security;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_Security = value;
				m_Security.Parent = this;
			}
		}
		/// <summary>
		/// AddLines is a button action, not an image action, so the value assigned here must be a
		/// SettingsButtonActionElement.
		/// </summary>
		public SettingsButtonActionElement AddLines
		{
			get
			{
				return m_AddLines;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_AddLines = value;
				m_AddLines.Parent = this;
			}
		}
		public SettingsImageActionElement Edit
		{
			get
			{
				return m_Edit;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_Edit = value;
				m_Edit.Parent = this;
			}
		}
		/// <summary>
		/// ConfirmEdit and CancelEdit are both button actions that sit next to the image-typed
		/// Edit.
		/// </summary>
		public SettingsButtonActionElement ConfirmEdit
		{
			get
			{
				return m_ConfirmEdit;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_ConfirmEdit = value;
				m_ConfirmEdit.Parent = this;
			}
		}
		public SettingsButtonActionElement CancelEdit
		{
			get
			{
				return m_CancelEdit;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_CancelEdit = value;
				m_CancelEdit.Parent = this;
			}
		}
		public SettingsImageActionElement AddSelected
		{
			get
			{
				return m_AddSelected;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_AddSelected = value;
				m_AddSelected.Parent = this;
			}
		}
		public SettingsImageActionElement AddAll
		{
			get
			{
				return m_AddAll;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_AddAll = value;
				m_AddAll.Parent = this;
			}
		}
		public SettingsImageActionElement RemoveSelected
		{
			get
			{
				return m_RemoveSelected;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_RemoveSelected = value;
				m_RemoveSelected.Parent = this;
			}
		}
		/// <summary>
		/// RemoveAll is the last of the 31 actions, and the same null check and re-parenting apply
		/// to it as to all the others.
		/// </summary>
		public SettingsImageActionElement RemoveAll
		{
			get
			{
				return m_RemoveAll;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_RemoveAll = value;
				m_RemoveAll.Parent = this;
			}
		}
		/// <summary>
		/// Not reset by Initialize. LoadFrom takes it from the source element, SaveTo takes it from
		/// the target element after writing, and a clone starts with null.
		/// </summary>
		private string m_InternalPath;
		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}
		#endregion

		#region Load
		/// <summary>
		/// Order of work: reject null, record the element's InternalPath, check the type, reset
		/// through Initialize, copy the name, then walk the children. Because of the reset, loading
		/// an element with only "Insert" and "Print" children leaves the other 29 actions as new
		/// defaults.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			InternalPath = element.InternalPath;
			// Ordinal, case-sensitive comparison, so an element whose Type is "standardactions" is
			// rejected with PatternInstanceException.
			if (element.Type != "StandardActions")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "StandardActions"));
			}
			// Reset status
			Initialize();
			// Taken from the element's Name, not its Type, so ElementName can differ from the
			// "StandardActions" type checked above.
			m_ElementName = element.Name;
			// Children are matched by Name. A name that no case lists is skipped without error.
			// When the same name appears twice, the later child replaces the earlier one.
			foreach (PatternInstanceElement childElement in element.Children)
			{
				switch (childElement.Name)
				{
					case "Insert":
						// Each child is built new, loads its own contents, and only then is
						// assigned through the property, so its Parent is not yet this while its
						// LoadFrom runs. An exception thrown there leaves the old child in place
						// and stops the load part-way.
						SettingsImageActionElement Insert = new SettingsImageActionElement();
						Insert.LoadFrom(childElement);
						this.Insert = Insert;
						break;
					case "Update":
						// The case label, the child type and the property must agree; putting an
						// image action in the Update case would not compile, because Update takes
						// only a mode-in-grid element.
						SettingsModeActionInGridElement Update = new SettingsModeActionInGridElement();
						Update.LoadFrom(childElement);
						this.Update = Update;
						break;
					case "Delete":
						SettingsModeActionInGridElement Delete = new SettingsModeActionInGridElement();
						Delete.LoadFrom(childElement);
						this.Delete = Delete;
						break;
					case "Display":
						SettingsModeActionInGridElement Display = new SettingsModeActionInGridElement();
						Display.LoadFrom(childElement);
						this.Display = Display;
						break;
					case "Export":
						SettingsExportActionElement Export = new SettingsExportActionElement();
						Export.LoadFrom(childElement);
						this.Export = Export;
						break;
					case "Search":
						SettingsSearchActionElement Search = new SettingsSearchActionElement();
						Search.LoadFrom(childElement);
						this.Search = Search;
						break;
					case "ClearSearch":
						SettingsImageActionElement ClearSearch = new SettingsImageActionElement();
						ClearSearch.LoadFrom(childElement);
						this.ClearSearch = ClearSearch;
						break;
					case "Cancel":
						SettingsCancelActionElement Cancel = new SettingsCancelActionElement();
						Cancel.LoadFrom(childElement);
						this.Cancel = Cancel;
						break;
					case "Stop":
						SettingsButtonActionElement Stop = new SettingsButtonActionElement();
						Stop.LoadFrom(childElement);
						this.Stop = Stop;
						break;
					case "Preview":
						SettingsImageActionElement Preview = new SettingsImageActionElement();
						Preview.LoadFrom(childElement);
						this.Preview = Preview;
						break;
					case "Print":
						SettingsImageActionElement Print = new SettingsImageActionElement();
						Print.LoadFrom(childElement);
						this.Print = Print;
						break;
					case "Copy":
						SettingsImageActionElement Copy = new SettingsImageActionElement();
						Copy.LoadFrom(childElement);
						this.Copy = Copy;
						break;
					case "View":
						SettingsImageActionElement View = new SettingsImageActionElement();
						View.LoadFrom(childElement);
						this.View = View;
						break;
					case "Chart":
						SettingsImageActionElement Chart = new SettingsImageActionElement();
						Chart.LoadFrom(childElement);
						this.Chart = Chart;
						break;
					case "Enter":
						SettingsButtonActionElement Enter = new SettingsButtonActionElement();
						Enter.LoadFrom(childElement);
						this.Enter = Enter;
						break;
					case "Check":
						SettingsImageActionElement Check = new SettingsImageActionElement();
						Check.LoadFrom(childElement);
						this.Check = Check;
						break;
					case "Excel":
						SettingsImageActionElement Excel = new SettingsImageActionElement();
						Excel.LoadFrom(childElement);
						this.Excel = Excel;
						break;
					case "Select":
						SettingsImageActionElement Select = new SettingsImageActionElement();
						Select.LoadFrom(childElement);
						this.Select = Select;
						break;
					case "Unselect":
						SettingsImageActionElement Unselect = new SettingsImageActionElement();
						Unselect.LoadFrom(childElement);
						this.Unselect = Unselect;
						break;
					case "Text":
						SettingsImageActionElement Text = new SettingsImageActionElement();
						Text.LoadFrom(childElement);
						this.Text = Text;
						break;
					case "MoveUp":
						SettingsImageActionElement MoveUp = new SettingsImageActionElement();
						MoveUp.LoadFrom(childElement);
						this.MoveUp = MoveUp;
						break;
					case "MoveDown":
						SettingsImageActionElement MoveDown = new SettingsImageActionElement();
						MoveDown.LoadFrom(childElement);
						this.MoveDown = MoveDown;
						break;
					case "Security":
						SettingsImageActionElement Security = new SettingsImageActionElement();
						Security.LoadFrom(childElement);
						this.Security = Security;
						break;
					case "AddLines":
						SettingsButtonActionElement AddLines = new SettingsButtonActionElement();
						AddLines.LoadFrom(childElement);
						this.AddLines = AddLines;
						break;
					case "Edit":
						SettingsImageActionElement Edit = new SettingsImageActionElement();
						Edit.LoadFrom(childElement);
						this.Edit = Edit;
						break;
					case "ConfirmEdit":
						SettingsButtonActionElement ConfirmEdit = new SettingsButtonActionElement();
						ConfirmEdit.LoadFrom(childElement);
						this.ConfirmEdit = ConfirmEdit;
						break;
					case "CancelEdit":
						SettingsButtonActionElement CancelEdit = new SettingsButtonActionElement();
						CancelEdit.LoadFrom(childElement);
						this.CancelEdit = CancelEdit;
						break;
					case "AddSelected":
						SettingsImageActionElement AddSelected = new SettingsImageActionElement();
						AddSelected.LoadFrom(childElement);
						this.AddSelected = AddSelected;
						break;
					case "AddAll":
						SettingsImageActionElement AddAll = new SettingsImageActionElement();
						AddAll.LoadFrom(childElement);
						this.AddAll = AddAll;
						break;
					case "RemoveSelected":
						SettingsImageActionElement RemoveSelected = new SettingsImageActionElement();
						RemoveSelected.LoadFrom(childElement);
						this.RemoveSelected = RemoveSelected;
						break;
					case "RemoveAll":
						SettingsImageActionElement RemoveAll = new SettingsImageActionElement();
						RemoveAll.LoadFrom(childElement);
						this.RemoveAll = RemoveAll;
						break;
				}
			}
		}
		#endregion
		#region Save
		/// <summary>
		/// Writes only to an element whose Type is exactly "StandardActions". It calls
		/// element.Initialize() before anything is written, then hands each action its own named
		/// child of the element, in the same order as the fields.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			// Uses the same type rule as LoadFrom, so one element can go through a save and later
			// a load.
			if (element.Type != "StandardActions")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "StandardActions"));
			}

			// Runs before any child is written, so everything the children write lands after this
			// call.
			element.Initialize();
			// Each child is fetched from the Children indexer by the same name LoadFrom matches
			// on, so a save followed by a load restores every action to the same property.
			if (m_Insert != null)
			{
				PatternInstanceElement x_element = element.Children["Insert"];
				m_Insert.SaveTo(x_element);
			}
			if (m_Update != null)
			{
				PatternInstanceElement x_element = element.Children["Update"];
				m_Update.SaveTo(x_element);
			}
			if (m_Delete != null)
			{
				PatternInstanceElement x_element = element.Children["Delete"];
				m_Delete.SaveTo(x_element);
			}
			if (m_Display != null)
			{
				PatternInstanceElement x_element = element.Children["Display"];
				m_Display.SaveTo(x_element);
			}
			if (m_Export != null)
			{
				PatternInstanceElement x_element = element.Children["Export"];
				m_Export.SaveTo(x_element);
			}
			if (m_Search != null)
			{
				PatternInstanceElement x_element = element.Children["Search"];
				m_Search.SaveTo(x_element);
			}
			if (m_ClearSearch != null)
			{
				PatternInstanceElement x_element = element.Children["ClearSearch"];
				m_ClearSearch.SaveTo(x_element);
			}
			if (m_Cancel != null)
			{
				PatternInstanceElement x_element = element.Children["Cancel"];
				m_Cancel.SaveTo(x_element);
			}
			if (m_Stop != null)
			{
				PatternInstanceElement x_element = element.Children["Stop"];
				m_Stop.SaveTo(x_element);
			}
			if (m_Preview != null)
			{
				PatternInstanceElement x_element = element.Children["Preview"];
				m_Preview.SaveTo(x_element);
			}
			if (m_Print != null)
			{
				PatternInstanceElement x_element = element.Children["Print"];
				m_Print.SaveTo(x_element);
			}
			if (m_Copy != null)
			{
				PatternInstanceElement x_element = element.Children["Copy"];
				m_Copy.SaveTo(x_element);
			}
			if (m_View != null)
			{
				PatternInstanceElement x_element = element.Children["View"];
				m_View.SaveTo(x_element);
			}
			if (m_Chart != null)
			{
				PatternInstanceElement x_element = element.Children["Chart"];
				m_Chart.SaveTo(x_element);
			}
			if (m_Enter != null)
			{
				PatternInstanceElement x_element = element.Children["Enter"];
				m_Enter.SaveTo(x_element);
			}
			if (m_Check != null)
			{
				PatternInstanceElement x_element = element.Children["Check"];
				m_Check.SaveTo(x_element);
			}
			if (m_Excel != null)
			{
				PatternInstanceElement x_element = element.Children["Excel"];
				m_Excel.SaveTo(x_element);
			}
			if (m_Select != null)
			{
				PatternInstanceElement x_element = element.Children["Select"];
				m_Select.SaveTo(x_element);
			}
			if (m_Unselect != null)
			{
				PatternInstanceElement x_element = element.Children["Unselect"];
				m_Unselect.SaveTo(x_element);
			}
			if (m_Text != null)
			{
				PatternInstanceElement x_element = element.Children["Text"];
				m_Text.SaveTo(x_element);
			}
			if (m_MoveUp != null)
			{
				PatternInstanceElement x_element = element.Children["MoveUp"];
				m_MoveUp.SaveTo(x_element);
			}
			if (m_MoveDown != null)
			{
				PatternInstanceElement x_element = element.Children["MoveDown"];
				m_MoveDown.SaveTo(x_element);
			}
			if (m_Security != null)
			{
				PatternInstanceElement x_element = element.Children["Security"];
				m_Security.SaveTo(x_element);
			}
			if (m_AddLines != null)
			{
				PatternInstanceElement x_element = element.Children["AddLines"];
				m_AddLines.SaveTo(x_element);
			}
			if (m_Edit != null)
			{
				PatternInstanceElement x_element = element.Children["Edit"];
				m_Edit.SaveTo(x_element);
			}
			if (m_ConfirmEdit != null)
			{
				PatternInstanceElement x_element = element.Children["ConfirmEdit"];
				m_ConfirmEdit.SaveTo(x_element);
			}
			if (m_CancelEdit != null)
			{
				PatternInstanceElement x_element = element.Children["CancelEdit"];
				m_CancelEdit.SaveTo(x_element);
			}
			if (m_AddSelected != null)
			{
				PatternInstanceElement x_element = element.Children["AddSelected"];
				m_AddSelected.SaveTo(x_element);
			}
			if (m_AddAll != null)
			{
				PatternInstanceElement x_element = element.Children["AddAll"];
				m_AddAll.SaveTo(x_element);
			}
			if (m_RemoveSelected != null)
			{
				PatternInstanceElement x_element = element.Children["RemoveSelected"];
				m_RemoveSelected.SaveTo(x_element);
			}
			if (m_RemoveAll != null)
			{
				PatternInstanceElement x_element = element.Children["RemoveAll"];
				m_RemoveAll.SaveTo(x_element);
			}
			// Updated only after every child has saved; an exception in any child's SaveTo leaves
			// the old InternalPath in place.
			InternalPath = element.InternalPath;
			// Runs last, after every child has been written, through the attribute collection's
			// SilentResetProperty.
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		/// <summary>
		/// Writes the attribute only when the value is non-null and not flagged as the default. For
		/// example, ("X", null, false) writes nothing, and ("X", 5, true) writes nothing either.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}
		#endregion
		#region Clone
		/// <summary>
		/// The constructor first builds a full set of defaults; the object initializer then
		/// replaces each one with a clone of this object's child. Each clone goes through a setter,
		/// so it points to the new object, and a null clone would throw ArgumentNullException.
		/// Parent, ElementName and InternalPath are not copied, so the copy has a null Parent and
		/// the "&lt;Unknown&gt;" name.
		/// </summary>
		public SettingsStandardActionsElement Clone()
		{
			return
			new SettingsStandardActionsElement() {Insert = this.Insert.Clone()
				, Update = this.Update.Clone()
				, Delete = this.Delete.Clone()
				, Display = this.Display.Clone()
				, Export = this.Export.Clone()
				, Search = this.Search.Clone()
				, ClearSearch = this.ClearSearch.Clone()
				, Cancel = this.Cancel.Clone()
				, Stop = this.Stop.Clone()
				, Preview = this.Preview.Clone()
				, Print = this.Print.Clone()
				, Copy = this.Copy.Clone()
				, View = this.View.Clone()
				, Chart = this.Chart.Clone()
				, Enter = this.Enter.Clone()
				, Check = this.Check.Clone()
				, Excel = this.Excel.Clone()
				, Select = this.Select.Clone()
				, Unselect = this.Unselect.Clone()
				, Text = this.Text.Clone()
				, MoveUp = this.MoveUp.Clone()
				, MoveDown = this.MoveDown.Clone()
				, Security = this.Security.Clone()
				, AddLines = this.AddLines.Clone()
				, Edit = this.Edit.Clone()
				, ConfirmEdit = this.ConfirmEdit.Clone()
				, CancelEdit = this.CancelEdit.Clone()
				, AddSelected = this.AddSelected.Clone()
				, AddAll = this.AddAll.Clone()
				, RemoveSelected = this.RemoveSelected.Clone()
				, RemoveAll = this.RemoveAll.Clone()
			};
		}

		/// <summary>
		/// Explicit interface member that returns the typed clone, so generic tree code gets the
		/// same deep copy.
		/// </summary>
		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Clone()
		{
			return this.Clone();
		}
		#endregion
		#region NavigationByPath
		/// <summary>
		/// Takes the first segment off the caller's list and passes the rest to the matching child,
		/// so the list passed in is changed. An empty list returns this object. For example,
		/// ["Search", "Y"] removes "Search", then calls Search.GetElement with ["Y"].
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}
			string currentPathName;
			int currentPathNumber;
			// Splits the segment into a name and a number. Only the name is used, because each
			// action here appears once.
			PXWorkWithSettings.ParseChildPath(path[0], out currentPathName, out currentPathNumber);
			// Removes the segment in place, before the switch; the child's GetElement receives the
			// same list object, already shorter.
			path.RemoveAt(0);
			switch (currentPathName)
			{
				case "Insert":
					// The properties are never null after construction, so this test passes and
					// the child always handles the rest of the path.
					if (Insert != null)
					{
						return Insert.GetElement(path);
					}
					break;
				case "Update":
					if (Update != null)
					{
						return Update.GetElement(path);
					}
					break;
				case "Delete":
					if (Delete != null)
					{
						return Delete.GetElement(path);
					}
					break;
				case "Display":
					if (Display != null)
					{
						return Display.GetElement(path);
					}
					break;
				case "Export":
					if (Export != null)
					{
						return Export.GetElement(path);
					}
					break;
				case "Search":
					if (Search != null)
					{
						return Search.GetElement(path);
					}
					break;
				case "ClearSearch":
					if (ClearSearch != null)
					{
						return ClearSearch.GetElement(path);
					}
					break;
				case "Cancel":
					if (Cancel != null)
					{
						return Cancel.GetElement(path);
					}
					break;
				case "Stop":
					if (Stop != null)
					{
						return Stop.GetElement(path);
					}
					break;
				case "Preview":
					if (Preview != null)
					{
						return Preview.GetElement(path);
					}
					break;
				case "Print":
					if (Print != null)
					{
						return Print.GetElement(path);
					}
					break;
				case "Copy":
					if (Copy != null)
					{
						return Copy.GetElement(path);
					}
					break;
				case "View":
					if (View != null)
					{
						return View.GetElement(path);
					}
					break;
				case "Chart":
					if (Chart != null)
					{
						return Chart.GetElement(path);
					}
					break;
				case "Enter":
					if (Enter != null)
					{
						return Enter.GetElement(path);
					}
					break;
				case "Check":
					if (Check != null)
					{
						return Check.GetElement(path);
					}
					break;
				case "Excel":
					if (Excel != null)
					{
						return Excel.GetElement(path);
					}
					break;
				case "Select":
					if (Select != null)
					{
						return Select.GetElement(path);
					}
					break;
				case "Unselect":
					if (Unselect != null)
					{
						return Unselect.GetElement(path);
					}
					break;
				case "Text":
					if (Text != null)
					{
						return Text.GetElement(path);
					}
					break;
				case "MoveUp":
					if (MoveUp != null)
					{
						return MoveUp.GetElement(path);
					}
					break;
				case "MoveDown":
					if (MoveDown != null)
					{
						return MoveDown.GetElement(path);
					}
					break;
				case "Security":
					if (Security != null)
					{
						return Security.GetElement(path);
					}
					break;
				case "AddLines":
					if (AddLines != null)
					{
						return AddLines.GetElement(path);
					}
					break;
				case "Edit":
					if (Edit != null)
					{
						return Edit.GetElement(path);
					}
					break;
				case "ConfirmEdit":
					if (ConfirmEdit != null)
					{
						return ConfirmEdit.GetElement(path);
					}
					break;
				case "CancelEdit":
					if (CancelEdit != null)
					{
						return CancelEdit.GetElement(path);
					}
					break;
				case "AddSelected":
					if (AddSelected != null)
					{
						return AddSelected.GetElement(path);
					}
					break;
				case "AddAll":
					if (AddAll != null)
					{
						return AddAll.GetElement(path);
					}
					break;
				case "RemoveSelected":
					if (RemoveSelected != null)
					{
						return RemoveSelected.GetElement(path);
					}
					break;
				case "RemoveAll":
					if (RemoveAll != null)
					{
						return RemoveAll.GetElement(path);
					}
					break;
				// A segment name that matches no action throws PatternInstanceException naming
				// both the segment and this type, instead of returning null.
				default:
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", currentPathName, this.GetType()));
			}
			// Reached only when a matched child is null, which the setters and Initialize do not
			// allow to happen.
			return null;
		}
		#endregion
		#region ToString
		/// <summary>
		/// Returns the fixed type name whatever ElementName holds, so every instance prints the
		/// same text.
		/// </summary>
		public override string ToString()
		{
			return "StandardActions";
		}
		#endregion
	}
}
