/*
 * Holds the settings for a set of standard actions as a two-level tree: a container with twenty
 * named action slots, each slot an action object with seven attributes and a per-attribute flag
 * telling whether it still holds its default. LoadFrom reads a pattern instance element. It checks
 * the element type, resets every slot, then hands each child element to the action with the same
 * name. SaveTo reverses that by writing each slot into the same-named child element, and each
 * action writes only the attributes that were set explicitly. GetElement walks a list of path
 * segments down this tree. Every action keeps a back-reference to its container, set by the
 * container's property setters, and Settings climbs those references toward the root settings
 * object.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Drawing;
using Artech.Common.Properties;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;


namespace SyriVia.Patterns.PXParameterRequest
{
	#region Settings Classes

	#region SettingsStandardActionsElement
	/// <summary>
	/// Container of the twenty action slots. Once construction finishes, no slot is null, because
	/// Initialize fills each one and every slot setter rejects null.
	/// </summary>
	public class SettingsStandardActionsElement : IPXParameterRequestSettingsElement
	{
		// Misc variables
		protected string m_ElementName;

		// Variable for each attribute
		private SettingsActionElement m_Enter;
		/// <summary>
		/// Cancel is the only slot typed as SettingsCancelActionElement; the other nineteen slots
		/// use SettingsActionElement.
		/// </summary>
		private SettingsCancelActionElement m_Cancel;
		private SettingsActionElement m_Help;
		private SettingsActionElement m_Refresh;
		private SettingsActionElement m_Insert;
		private SettingsActionElement m_Update;
		private SettingsActionElement m_Delete;
		private SettingsActionElement m_Display;
		private SettingsActionElement m_Export;
		private SettingsActionElement m_Search;
		private SettingsActionElement m_Preview;
		private SettingsActionElement m_Print;
		private SettingsActionElement m_Copy;
		private SettingsActionElement m_View;
		private SettingsActionElement m_Chart;
		private SettingsActionElement m_Check;
		private SettingsActionElement m_Prompt;
		private SettingsActionElement m_Excel;
		private SettingsActionElement m_Select;
		private SettingsActionElement m_Unselect;


		// Class variables
		private PXParameterRequestSettings m_Parent = null;
		/// <summary>
		/// Path of the pattern element this object was last loaded from or saved to. It stays null
		/// until LoadFrom or SaveTo runs.
		/// </summary>
		private string m_InternalPath = null;

		#region Constructor
		/// <summary>
		/// The constructor runs Initialize, so a new container already holds a default action in
		/// every slot, each parented to it.
		/// </summary>
		public SettingsStandardActionsElement()
		{
			Initialize();
		}

		/// <summary>
		/// Sets the element name to '&lt;Unknown&gt;' and replaces every slot with a new default
		/// action whose Parent is this container. Any actions held before are dropped, which is why
		/// LoadFrom calls this first to start from a blank state. Parent and InternalPath are left
		/// unchanged.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";

			m_Enter = new SettingsActionElement();
			m_Enter.Parent = this;
			
			m_Cancel = new SettingsCancelActionElement();
			m_Cancel.Parent = this;
			
			m_Help = new SettingsActionElement();
			m_Help.Parent = this;
			
			m_Refresh = new SettingsActionElement();
			m_Refresh.Parent = this;
			
			m_Insert = new SettingsActionElement();
			m_Insert.Parent = this;
			
			m_Update = new SettingsActionElement();
			m_Update.Parent = this;
			
			m_Delete = new SettingsActionElement();
			m_Delete.Parent = this;
			
			m_Display = new SettingsActionElement();
			m_Display.Parent = this;
			
			m_Export = new SettingsActionElement();
			m_Export.Parent = this;
			
			m_Search = new SettingsActionElement();
			m_Search.Parent = this;
			
			m_Preview = new SettingsActionElement();
			m_Preview.Parent = this;
			
			m_Print = new SettingsActionElement();
			m_Print.Parent = this;
			
			m_Copy = new SettingsActionElement();
			m_Copy.Parent = this;
			
			m_View = new SettingsActionElement();
			m_View.Parent = this;
			
			m_Chart = new SettingsActionElement();
			m_Chart.Parent = this;
			
			m_Check = new SettingsActionElement();
			m_Check.Parent = this;
			
			m_Prompt = new SettingsActionElement();
			m_Prompt.Parent = this;
			
			m_Excel = new SettingsActionElement();
			m_Excel.Parent = this;
			
			m_Select = new SettingsActionElement();
			m_Select.Parent = this;
			
			m_Unselect = new SettingsActionElement();
			m_Unselect.Parent = this;
			
		}
		#endregion

		#region GetProperties
		/// <summary>
		/// Finds the root settings by asking the parent, through the interface, for its own
		/// Settings. It relies on Parent having been assigned.
		/// </summary>
		public PXParameterRequestSettings Settings
		{
			get
			{
				return ((IPXParameterRequestSettingsElement)Parent).Settings;
			}
		}
		/// <summary>
		/// The internal setter lets the owning settings object attach this container; code outside
		/// the assembly can only read it.
		/// </summary>
		public SyriVia.Patterns.PXParameterRequest.PXParameterRequestSettings Parent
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
		/// This explicit interface member exposes the same parent as the generic element type, so
		/// code walking the tree does not need the concrete classes.
		/// </summary>
		IPXParameterRequestSettingsElement IPXParameterRequestSettingsElement.Parent
		{
			get
			{
				return Parent;
			}
		}
		internal string ElementName
		{
			get
			{
				return m_ElementName;
			}
		}
		/// <summary>
		/// Every slot property from here to Unselect follows one pattern. A null value throws
		/// ArgumentNullException. Any other value is stored and reparented to this container, so
		/// its Settings lookup climbs through here.
		/// </summary>
		public SettingsActionElement Enter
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
		public SettingsActionElement Help
		{
			get
			{
				return m_Help;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_Help = value;
				m_Help.Parent = this;
			}
		}
		public SettingsActionElement Refresh
		{
			get
			{
				return m_Refresh;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_Refresh = value;
				m_Refresh.Parent = this;
			}
		}
		public SettingsActionElement Insert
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
		public SettingsActionElement Update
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
		public SettingsActionElement Delete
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
		public SettingsActionElement Display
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
		public SettingsActionElement Export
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
		public SettingsActionElement Search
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
		public SettingsActionElement Preview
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
		public SettingsActionElement Print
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
		public SettingsActionElement Copy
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
		public SettingsActionElement View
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
		public SettingsActionElement Chart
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
		public SettingsActionElement Check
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
		public SettingsActionElement Prompt
		{
			get
			{
				return m_Prompt;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_Prompt = value;
				m_Prompt.Parent = this;
			}
		}
		public SettingsActionElement Excel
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
		public SettingsActionElement Select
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
		public SettingsActionElement Unselect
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
		/// <summary>
		/// Read-only to outside code; LoadFrom and SaveTo assign it from the element they process.
		/// </summary>
		public string InternalPath
		{
			get
			{
				return m_InternalPath;
			}
			internal set
			{
				m_InternalPath = value;
			}
		}
		#endregion

		#region Load/Save methods
		/// <summary>
		/// Rebuilds this container from a pattern element whose Type must be 'StandardActions'.
		/// After the type check it resets every slot, records the element name, and loads each
		/// child whose name matches a slot. A child with an unrecognised name is skipped. A slot
		/// with no matching child keeps the fresh default from Initialize. If two children share a
		/// name, the later one wins.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			// InternalPath is recorded before the checks below, so it changes even when the type
			// check then throws.
			InternalPath = element.InternalPath;
			
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "StandardActions")
			{
				throw new PatternInstanceException(
					String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'",
						this.GetType().FullName, "StandardActions")
					);
			}

			// The reset must come after validation and before the loop, so that slots absent from
			// the element end up as new defaults rather than keeping earlier values.
			Initialize();
			
			m_ElementName = element.Name;
			
			foreach(PatternInstanceElement e in element.Children)
			{
				switch(e.Name)
				{
					// Each case builds a fresh action and lets it read its own attributes; the
					// action's LoadFrom throws unless the child's Type is 'Action'. The action is
					// then assigned through the property so that its Parent is set.
					case "Enter":
					{
						SettingsActionElement SA_Enter = new SettingsActionElement();
						SA_Enter.LoadFrom(e);
						this.Enter = SA_Enter;
					}
					break;
					// Cancel is loaded into a SettingsCancelActionElement, which matches the type
					// of its slot.
					case "Cancel":
					{
						SettingsCancelActionElement SCA_Cancel = new SettingsCancelActionElement();
						SCA_Cancel.LoadFrom(e);
						this.Cancel = SCA_Cancel;
					}
					break;
					case "Help":
					{
						SettingsActionElement SA_Help = new SettingsActionElement();
						SA_Help.LoadFrom(e);
						this.Help = SA_Help;
					}
					break;
					case "Refresh":
					{
						SettingsActionElement SA_Refresh = new SettingsActionElement();
						SA_Refresh.LoadFrom(e);
						this.Refresh = SA_Refresh;
					}
					break;
					case "Insert":
					{
						SettingsActionElement SA_Insert = new SettingsActionElement();
						SA_Insert.LoadFrom(e);
						this.Insert = SA_Insert;
					}
					break;
					case "Update":
					{
						SettingsActionElement SA_Update = new SettingsActionElement();
						SA_Update.LoadFrom(e);
						this.Update = SA_Update;
					}
					break;
					case "Delete":
					{
						SettingsActionElement SA_Delete = new SettingsActionElement();
						SA_Delete.LoadFrom(e);
						this.Delete = SA_Delete;
					}
					break;
					case "Display":
					{
						SettingsActionElement SA_Display = new SettingsActionElement();
						SA_Display.LoadFrom(e);
						this.Display = SA_Display;
					}
					break;
					case "Export":
					{
						SettingsActionElement SA_Export = new SettingsActionElement();
						SA_Export.LoadFrom(e);
						this.Export = SA_Export;
					}
					break;
					case "Search":
					{
						SettingsActionElement SA_Search = new SettingsActionElement();
						SA_Search.LoadFrom(e);
						this.Search = SA_Search;
					}
					break;
					case "Preview":
					{
						SettingsActionElement SA_Preview = new SettingsActionElement();
						SA_Preview.LoadFrom(e);
						this.Preview = SA_Preview;
					}
					break;
					case "Print":
					{
						SettingsActionElement SA_Print = new SettingsActionElement();
						SA_Print.LoadFrom(e);
						this.Print = SA_Print;
					}
					break;
					case "Copy":
					{
						SettingsActionElement SA_Copy = new SettingsActionElement();
						SA_Copy.LoadFrom(e);
						this.Copy = SA_Copy;
					}
					break;
					case "View":
					{
						SettingsActionElement SA_View = new SettingsActionElement();
						SA_View.LoadFrom(e);
						this.View = SA_View;
					}
					break;
					case "Chart":
					{
						SettingsActionElement SA_Chart = new SettingsActionElement();
						SA_Chart.LoadFrom(e);
						this.Chart = SA_Chart;
					}
					break;
					case "Check":
					{
						SettingsActionElement SA_Check = new SettingsActionElement();
						SA_Check.LoadFrom(e);
						this.Check = SA_Check;
					}
					break;
					case "Prompt":
					{
						SettingsActionElement SA_Prompt = new SettingsActionElement();
						SA_Prompt.LoadFrom(e);
						this.Prompt = SA_Prompt;
					}
					break;
					case "Excel":
					{
						SettingsActionElement SA_Excel = new SettingsActionElement();
						SA_Excel.LoadFrom(e);
						this.Excel = SA_Excel;
					}
					break;
					case "Select":
					{
						SettingsActionElement SA_Select = new SettingsActionElement();
						SA_Select.LoadFrom(e);
						this.Select = SA_Select;
					}
					break;
					case "Unselect":
					{
						SettingsActionElement SA_Unselect = new SettingsActionElement();
						SA_Unselect.LoadFrom(e);
						this.Unselect = SA_Unselect;
					}
					break;
				}
			}
		}
		
		/// <summary>
		/// Writes each non-null slot into the child of element named after that slot, in a fixed
		/// order from Enter to Unselect. The element's Type must be 'StandardActions'. The
		/// container writes no attributes of its own, only its children.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "StandardActions")
			{
				throw new PatternInstanceException(
					String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'",
						this.GetType().FullName, "StandardActions")
					);
			}

			// The target is initialized before any child is looked up. The action-level SaveTo
			// does the same to each child element.
			element.Initialize();


			if (m_Enter != null)
			{
				// The child is fetched by name from element.Children, and the action's SaveTo then
				// requires that child's Type to be 'Action'.
				PatternInstanceElement elChild_Enter = element.Children["Enter"];
				m_Enter.SaveTo(elChild_Enter);
			}
			if (m_Cancel != null)
			{
				PatternInstanceElement elChild_Cancel = element.Children["Cancel"];
				m_Cancel.SaveTo(elChild_Cancel);
			}
			if (m_Help != null)
			{
				PatternInstanceElement elChild_Help = element.Children["Help"];
				m_Help.SaveTo(elChild_Help);
			}
			if (m_Refresh != null)
			{
				PatternInstanceElement elChild_Refresh = element.Children["Refresh"];
				m_Refresh.SaveTo(elChild_Refresh);
			}
			if (m_Insert != null)
			{
				PatternInstanceElement elChild_Insert = element.Children["Insert"];
				m_Insert.SaveTo(elChild_Insert);
			}
			if (m_Update != null)
			{
				PatternInstanceElement elChild_Update = element.Children["Update"];
				m_Update.SaveTo(elChild_Update);
			}
			if (m_Delete != null)
			{
				PatternInstanceElement elChild_Delete = element.Children["Delete"];
				m_Delete.SaveTo(elChild_Delete);
			}
			if (m_Display != null)
			{
				PatternInstanceElement elChild_Display = element.Children["Display"];
				m_Display.SaveTo(elChild_Display);
			}
			if (m_Export != null)
			{
				PatternInstanceElement elChild_Export = element.Children["Export"];
				m_Export.SaveTo(elChild_Export);
			}
			if (m_Search != null)
			{
				PatternInstanceElement elChild_Search = element.Children["Search"];
				m_Search.SaveTo(elChild_Search);
			}
			if (m_Preview != null)
			{
				PatternInstanceElement elChild_Preview = element.Children["Preview"];
				m_Preview.SaveTo(elChild_Preview);
			}
			if (m_Print != null)
			{
				PatternInstanceElement elChild_Print = element.Children["Print"];
				m_Print.SaveTo(elChild_Print);
			}
			if (m_Copy != null)
			{
				PatternInstanceElement elChild_Copy = element.Children["Copy"];
				m_Copy.SaveTo(elChild_Copy);
			}
			if (m_View != null)
			{
				PatternInstanceElement elChild_View = element.Children["View"];
				m_View.SaveTo(elChild_View);
			}
			if (m_Chart != null)
			{
				PatternInstanceElement elChild_Chart = element.Children["Chart"];
				m_Chart.SaveTo(elChild_Chart);
			}
			if (m_Check != null)
			{
				PatternInstanceElement elChild_Check = element.Children["Check"];
				m_Check.SaveTo(elChild_Check);
			}
			if (m_Prompt != null)
			{
				PatternInstanceElement elChild_Prompt = element.Children["Prompt"];
				m_Prompt.SaveTo(elChild_Prompt);
			}
			if (m_Excel != null)
			{
				PatternInstanceElement elChild_Excel = element.Children["Excel"];
				m_Excel.SaveTo(elChild_Excel);
			}
			if (m_Select != null)
			{
				PatternInstanceElement elChild_Select = element.Children["Select"];
				m_Select.SaveTo(elChild_Select);
			}
			if (m_Unselect != null)
			{
				PatternInstanceElement elChild_Unselect = element.Children["Unselect"];
				m_Unselect.SaveTo(elChild_Unselect);
			}
			// InternalPath is updated only after all children are written, so an exception from
			// any child leaves the previous path in place.
			InternalPath = element.InternalPath;
			// Silently resets the serializing marker on the container element. The action-level
			// SaveTo sets and resets this same marker on each child element.
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Applies the same rule as in the action class: an attribute is written only when its
		/// default flag is false and its value is not null.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element,
			string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}

		#endregion

		#region Clone
		/// <summary>
		/// Copies the container by cloning each action and assigning the copy through the setters,
		/// which reparents the copies to the new object. The defaults that the new object's
		/// constructor created are replaced here. The element name and InternalPath are not copied,
		/// so the clone reports '&lt;Unknown&gt;' and a null path, and its own Parent stays null
		/// until something assigns it.
		/// </summary>
		public SettingsStandardActionsElement Clone()
		{
			SettingsStandardActionsElement NewObject = new SettingsStandardActionsElement();
			NewObject.Enter = this.Enter.Clone();
			NewObject.Cancel = this.Cancel.Clone();
			NewObject.Help = this.Help.Clone();
			NewObject.Refresh = this.Refresh.Clone();
			NewObject.Insert = this.Insert.Clone();
			NewObject.Update = this.Update.Clone();
			NewObject.Delete = this.Delete.Clone();
			NewObject.Display = this.Display.Clone();
			NewObject.Export = this.Export.Clone();
			NewObject.Search = this.Search.Clone();
			NewObject.Preview = this.Preview.Clone();
			NewObject.Print = this.Print.Clone();
			NewObject.Copy = this.Copy.Clone();
			NewObject.View = this.View.Clone();
			NewObject.Chart = this.Chart.Clone();
			NewObject.Check = this.Check.Clone();
			NewObject.Prompt = this.Prompt.Clone();
			NewObject.Excel = this.Excel.Clone();
			NewObject.Select = this.Select.Clone();
			NewObject.Unselect = this.Unselect.Clone();
			return NewObject;
		}
		
		/// <summary>
		/// Explicit interface form that returns the typed clone.
		/// </summary>
		IPXParameterRequestSettingsElement IPXParameterRequestSettingsElement.Clone()
		{
			return this.Clone();
		}
		#endregion

		#region GetElement
		/// <summary>
		/// Navigates a list of path segments. An empty list returns this container. Otherwise the
		/// first segment is parsed by PXParameterRequestSettings.ParseChildPath into a name and
		/// removed from the list, and the rest is passed to the matching action. The list is
		/// consumed in place, so the caller loses the segments walked. Example: a single segment
		/// that parses to 'Cancel' leaves an empty list, and the Cancel action returns itself. A
		/// second segment would make that action throw, because actions have no children.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}

			string elementName;
			int childIndex;
			PXParameterRequestSettings.ParseChildPath(path[0], out elementName, out childIndex);
			path.RemoveAt(0);

			switch (elementName)
			{
				case "Enter": 
					if (Enter != null)
					{
						return Enter.GetElement(path); 
					} 
					break; 	
				case "Cancel": 
					if (Cancel != null)
					{
						return Cancel.GetElement(path); 
					} 
					break; 	
				case "Help": 
					if (Help != null)
					{
						return Help.GetElement(path); 
					} 
					break; 	
				case "Refresh": 
					if (Refresh != null)
					{
						return Refresh.GetElement(path); 
					} 
					break; 	
				case "Insert": 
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
				case "Check": 
					if (Check != null)
					{
						return Check.GetElement(path); 
					} 
					break; 	
				case "Prompt": 
					if (Prompt != null)
					{
						return Prompt.GetElement(path); 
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
				// An unrecognised name throws a PatternInstanceException. A recognised name whose
				// slot is null breaks out of the switch and returns null.
				default:
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName, this.GetType()));
			}
			return null;
		}
		#endregion

		#region ToString
		public override string ToString()
		{
			return "StandardActions";
		}
		#endregion
	}
	#endregion

	#region SettingsActionElement
	/// <summary>
	/// Settings for one action. Each of its seven attributes is paired with a flag telling whether
	/// it still holds its default, so that SaveTo can leave defaults out of the pattern element.
	/// </summary>
	public class SettingsActionElement : IPXParameterRequestSettingsElement
	{
		// Misc variables
		protected string m_ElementName;

		// Variable for each attribute
		private string m_Caption;
		/// <summary>
		/// Each Is…Default flag starts as true and becomes false as soon as the matching property
		/// setter runs, even when the value assigned equals the default.
		/// </summary>
		private bool m_IsCaptionDefault;
		private string m_Tooltip;
		private bool m_IsTooltipDefault;
		private string m_Image;
		private bool m_IsImageDefault;
		private string m_DisabledImage;
		private bool m_IsDisabledImageDefault;
		private bool m_DefaultMode;
		private bool m_IsDefaultModeDefault;
		private string m_ButtonClass;
		private bool m_IsButtonClassDefault;
		private bool m_Internal;
		private bool m_IsInternalDefault;

		// Class variables
		private SettingsStandardActionsElement m_Parent = null;
		/// <summary>
		/// Path of the pattern element this action was last loaded from or saved to; it stays null
		/// until either runs.
		/// </summary>
		private string m_InternalPath = null;

		#region Constructor
		public SettingsActionElement()
		{
			Initialize();
		}

		/// <summary>
		/// Restores the defaults: '&lt;Unknown&gt;' as the name, empty strings for Caption,
		/// Tooltip, Image, DisabledImage and ButtonClass, true for DefaultMode, false for Internal,
		/// and every default flag set to true. Parent and InternalPath are left as they were.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_Caption = "";
			m_IsCaptionDefault = true;
			m_Tooltip = "";
			m_IsTooltipDefault = true;
			m_Image = "";
			m_IsImageDefault = true;
			m_DisabledImage = "";
			m_IsDisabledImageDefault = true;
			m_DefaultMode = true;
			m_IsDefaultModeDefault = true;
			m_ButtonClass = "";
			m_IsButtonClassDefault = true;
			m_Internal = false;
			m_IsInternalDefault = true;

		}
		#endregion

		#region GetProperties
		/// <summary>
		/// Climbs two levels. Parent is the StandardActions container, whose own Settings asks its
		/// parent in turn. An action not yet placed in a container has no parent to ask.
		/// </summary>
		public PXParameterRequestSettings Settings
		{
			get
			{
				return ((IPXParameterRequestSettingsElement)Parent).Settings;
			}
		}
		public SettingsStandardActionsElement Parent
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
		IPXParameterRequestSettingsElement IPXParameterRequestSettingsElement.Parent
		{
			get
			{
				return Parent;
			}
		}
		internal string ElementName
		{
			get
			{
				return m_ElementName;
			}
		}
		/// <summary>
		/// Each setter marks its attribute as explicit, so SaveTo will write it. For example,
		/// assigning Caption = "" on a fresh action still writes an empty Caption.
		/// </summary>
		public string Caption
		{
			get
			{
				return m_Caption;
			}
			set
			{
				m_Caption = value;
				m_IsCaptionDefault = false;
			}
		}
		public string Tooltip
		{
			get
			{
				return m_Tooltip;
			}
			set
			{
				m_Tooltip = value;
				m_IsTooltipDefault = false;
			}
		}
		public string Image
		{
			get
			{
				return m_Image;
			}
			set
			{
				m_Image = value;
				m_IsImageDefault = false;
			}
		}
		public string DisabledImage
		{
			get
			{
				return m_DisabledImage;
			}
			set
			{
				m_DisabledImage = value;
				m_IsDisabledImageDefault = false;
			}
		}
		public bool DefaultMode
		{
			get
			{
				return m_DefaultMode;
			}
			set
			{
				m_DefaultMode = value;
				m_IsDefaultModeDefault = false;
			}
		}
		public string ButtonClass
		{
			get
			{
				return m_ButtonClass;
			}
			set
			{
				m_ButtonClass = value;
				m_IsButtonClassDefault = false;
			}
		}
		public bool Internal
		{
			get
			{
				return m_Internal;
			}
			set
			{
				m_Internal = value;
				m_IsInternalDefault = false;
			}
		}
		public string InternalPath
		{
			get
			{
				return m_InternalPath;
			}
			internal set
			{
				m_InternalPath = value;
			}
		}
		#endregion

		#region Load/Save methods
		/// <summary>
		/// Reads an element whose Type must be 'Action'. After the reset, each attribute's value
		/// and its default flag are copied from the element's attribute set. A later SaveTo
		/// therefore writes back exactly the attributes that were explicit in the source.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "Action")
			{
				throw new PatternInstanceException(
					String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'",
						this.GetType().FullName, "Action")
					);
			}

			Initialize();
			
			m_ElementName = element.Name;
			m_Caption = element.Attributes.GetPropertyValue<string>("Caption");
			m_IsCaptionDefault = element.Attributes.IsPropertyDefault("Caption");
			m_Tooltip = element.Attributes.GetPropertyValue<string>("Tooltip");
			m_IsTooltipDefault = element.Attributes.IsPropertyDefault("Tooltip");
			m_Image = element.Attributes.GetPropertyValue<string>("Image");
			m_IsImageDefault = element.Attributes.IsPropertyDefault("Image");
			m_DisabledImage = element.Attributes.GetPropertyValue<string>("DisabledImage");
			m_IsDisabledImageDefault = element.Attributes.IsPropertyDefault("DisabledImage");
			m_DefaultMode = element.Attributes.GetPropertyValue<bool>("DefaultMode");
			m_IsDefaultModeDefault = element.Attributes.IsPropertyDefault("DefaultMode");
			m_ButtonClass = element.Attributes.GetPropertyValue<string>("ButtonClass");
			m_IsButtonClassDefault = element.Attributes.IsPropertyDefault("ButtonClass");
			m_Internal = element.Attributes.GetPropertyValue<bool>("Internal");
			m_IsInternalDefault = element.Attributes.IsPropertyDefault("Internal");
		}
		
		/// <summary>
		/// Writes the explicit attributes into an element whose Type must be 'Action'. The
		/// serializing marker is set silently on the element before the attribute writes and reset
		/// silently after them, so the marker brackets the writes.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "Action")
			{
				throw new PatternInstanceException(
					String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'",
						this.GetType().FullName, "Action")
					);
			}

			element.Initialize();

			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			SaveAttribute(element, "Caption", m_Caption, m_IsCaptionDefault);
			SaveAttribute(element, "Tooltip", m_Tooltip, m_IsTooltipDefault);
			SaveAttribute(element, "Image", m_Image, m_IsImageDefault);
			SaveAttribute(element, "DisabledImage", m_DisabledImage, m_IsDisabledImageDefault);
			// Boolean values are boxed to object here, so the null test in SaveAttribute never
			// skips them; only their default flag decides whether they are written.
			SaveAttribute(element, "DefaultMode", m_DefaultMode, m_IsDefaultModeDefault);
			SaveAttribute(element, "ButtonClass", m_ButtonClass, m_IsButtonClassDefault);
			SaveAttribute(element, "Internal", m_Internal, m_IsInternalDefault);

			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Worked case: on a fresh action with Caption set to 'OK', the Caption flag is false and
		/// the value is not null, so Caption is written. Tooltip still has its flag true and is
		/// left out of the element. A string set to null is skipped even though its flag is false.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element,
			string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}

		#endregion

		#region Clone
		/// <summary>
		/// Copies the seven values through the setters, so every default flag on the copy becomes
		/// false. The copy's SaveTo therefore writes all seven attributes, including those the
		/// source held only as defaults. ElementName, Parent and InternalPath are not copied.
		/// </summary>
		public SettingsActionElement Clone()
		{
			SettingsActionElement NewObject = new SettingsActionElement();
			NewObject.Caption = this.Caption;
			NewObject.Tooltip = this.Tooltip;
			NewObject.Image = this.Image;
			NewObject.DisabledImage = this.DisabledImage;
			NewObject.DefaultMode = this.DefaultMode;
			NewObject.ButtonClass = this.ButtonClass;
			NewObject.Internal = this.Internal;
			return NewObject;
		}
		
		IPXParameterRequestSettingsElement IPXParameterRequestSettingsElement.Clone()
		{
			return this.Clone();
		}
		#endregion

		#region GetElement
		/// <summary>
		/// An action is a leaf of the tree. An empty path returns the action itself, and any
		/// remaining segment throws a PatternInstanceException naming that segment. The segment is
		/// not removed from the list.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}

			string elementName = path[0];

			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName, this.GetType()));
		}
		#endregion

		#region ToString
		/// <summary>
		/// Returns the name read by LoadFrom, or '&lt;Unknown&gt;' for an action that was never
		/// loaded, clones included.
		/// </summary>
		public override string ToString()
		{
			return string.Format(CultureInfo.CurrentCulture, "{0}",ElementName); 
		}
		#endregion
	}
	#endregion
	#endregion
}
