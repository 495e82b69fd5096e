/*
 * Holds two groups of pattern settings and moves them to and from PatternInstanceElement nodes:
 * one group of style-name strings plus one integer, and one group of two WebPanel references. Each
 * value has a companion flag that records whether it is still at its default; the public setters
 * clear that flag. LoadFrom resets the object, then copies every value and flag from the element.
 * SaveTo clears the element and writes back only the values that are non-default and non-null.
 * Settings is reached through Parent, so Parent must be assigned before anything that needs the
 * model, such as resolving a WebPanel reference.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;

using Artech.Architecture.Common;
using Artech.Architecture.Common.Objects;
using Artech.Common;
using Artech.Common.Helpers;
using Artech.Common.Helpers.Structure;
using Artech.Common.Properties;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Services;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns;
using Artech.Udm.Framework;


namespace SyriVia.Patterns.PXComposer
{
	/// <summary>
	/// Settings node for elements of type "ThemeClasses". It has no child nodes, so path lookup
	/// ends here.
	/// </summary>
	public class SettingsThemeClassesElement : IPXComposerSettingsElement
	{
		/// <summary>
		/// Taken from element.Name by LoadFrom. Initialize sets it back to "&lt;Unknown&gt;", and
		/// Clone does not copy it.
		/// </summary>
		protected string m_ElementName;
		#region Private Members
		
		/// <summary>
		/// Every value below is paired with an m_Is...Default flag. The flag, not the value,
		/// decides whether SaveTo writes the value, so the two must be updated together.
		/// </summary>
		private string m_Button;
		private bool m_IsButtonDefault;
		
		/// <summary>
		/// The only value type in this group. Because it is never null, SaveAttribute writes it
		/// whenever its flag is false, even when it is 0.
		/// </summary>
		private Int32 m_BigButtonLength;
		private bool m_IsBigButtonLengthDefault;
		
		private string m_BigButton;
		private bool m_IsBigButtonDefault;
		
		private string m_ButtonsTable;
		private bool m_IsButtonsTableDefault;
		
		private string m_ButtonsCell;
		private bool m_IsButtonsCellDefault;
		
		private string m_Image;
		private bool m_IsImageDefault;
		
		private string m_ViewTable;
		private bool m_IsViewTableDefault;
		
		private string m_MaximizedTable;
		private bool m_IsMaximizedTableDefault;
		
		private string m_Separator;
		private bool m_IsSeparatorDefault;
		
		private string m_PgmName;
		private bool m_IsPgmNameDefault;
		
		private string m_DataFormCellCategory;
		private bool m_IsDataFormCellCategoryDefault;
		
		private string m_DataCategoryText;
		private bool m_IsDataCategoryTextDefault;
		
		private string m_TabDataCategoryText;
		private bool m_IsTabDataCategoryTextDefault;
		
		private string m_DataFormCellLabel;
		private bool m_IsDataFormCellLabelDefault;
		
		private string m_DataFormCellAttribute;
		private bool m_IsDataFormCellAttributeDefault;
		
		private string m_Rectangle;
		private bool m_IsRectangleDefault;
		
		private string m_Group;
		private bool m_IsGroupDefault;
		
		private string m_GroupWithoutCaption;
		private bool m_IsGroupWithoutCaptionDefault;
		
		private string m_TabGroup;
		private bool m_IsTabGroupDefault;
		
		private string m_TabGroupWithoutCaption;
		private bool m_IsTabGroupWithoutCaptionDefault;
		
		private string m_ComboActionsLabel;
		private bool m_IsComboActionsLabelDefault;
		
		private string m_TabComboActionsLabel;
		private bool m_IsTabComboActionsLabelDefault;
		
		private string m_ComboActions;
		private bool m_IsComboActionsDefault;
		
		private string m_TabComboActions;
		private bool m_IsTabComboActionsDefault;
		
		/// <summary>
		/// Owning settings object. Settings is read through it, and it is set only from inside the
		/// assembly.
		/// </summary>
		private PXComposerSettings m_Parent;
		/// <summary>
		/// Set from the element's InternalPath on load and again after save. Clone does not copy
		/// it.
		/// </summary>
		private string m_InternalPath;
		#endregion
		
		#region Constructors

		/// <summary>
		/// Starts from the same state Initialize gives: every flag true and the built-in defaults
		/// in place.
		/// </summary>
		public SettingsThemeClassesElement()
		{
			Initialize();
		}

		#endregion
		
		#region Methods
		
		/// <summary>
		/// Puts every field back to its starting value and marks it default. LoadFrom calls this
		/// first, so no value from an earlier load is left behind.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			
			m_Button = null;
		  	m_IsButtonDefault = true;
		  	
			m_BigButtonLength = 0;
		  	m_IsBigButtonLengthDefault = true;
		  	
			m_BigButton = null;
		  	m_IsBigButtonDefault = true;
		  	
			m_ButtonsTable = null;
		  	m_IsButtonsTableDefault = true;
		  	
			m_ButtonsCell = null;
		  	m_IsButtonsCellDefault = true;
		  	
			m_Image = null;
		  	m_IsImageDefault = true;
		  	
			m_ViewTable = null;
		  	m_IsViewTableDefault = true;
		  	
			// A few entries start with a non-null built-in string. Because their flags are still
			// true, SaveTo does not write them until a setter or LoadFrom clears the flag.
			m_MaximizedTable = "MaximizedTable";
		  	m_IsMaximizedTableDefault = true;
		  	
			m_Separator = null;
		  	m_IsSeparatorDefault = true;
		  	
			m_PgmName = null;
		  	m_IsPgmNameDefault = true;
		  	
			m_DataFormCellCategory = null;
		  	m_IsDataFormCellCategoryDefault = true;
		  	
			m_DataCategoryText = null;
		  	m_IsDataCategoryTextDefault = true;
		  	
			m_TabDataCategoryText = "TabCategoryText";
		  	m_IsTabDataCategoryTextDefault = true;
		  	
			m_DataFormCellLabel = null;
		  	m_IsDataFormCellLabelDefault = true;
		  	
			m_DataFormCellAttribute = null;
		  	m_IsDataFormCellAttributeDefault = true;
		  	
			m_Rectangle = "Group";
		  	m_IsRectangleDefault = true;
		  	
			m_Group = "Group";
		  	m_IsGroupDefault = true;
		  	
			m_GroupWithoutCaption = "Group";
		  	m_IsGroupWithoutCaptionDefault = true;
		  	
			m_TabGroup = "TabGroup";
		  	m_IsTabGroupDefault = true;
		  	
			m_TabGroupWithoutCaption = "TabGroup";
		  	m_IsTabGroupWithoutCaptionDefault = true;
		  	
			m_ComboActionsLabel = "Label";
		  	m_IsComboActionsLabelDefault = true;
		  	
			m_TabComboActionsLabel = "TabLabel";
		  	m_IsTabComboActionsLabelDefault = true;
		  	
			m_ComboActions = "Attribute";
		  	m_IsComboActionsDefault = true;
		  	
			m_TabComboActions = "TabAttribute";
		  	m_IsTabComboActionsDefault = true;
		  	
		}
		
		#region IPXComposerSettingsElement
		/// <summary>
		/// Forwards to the parent through the interface. With Parent unset, the call is made on a
		/// null reference and throws.
		/// </summary>
		public PXComposerSettings Settings { get { return ((IPXComposerSettingsElement)Parent).Settings; } }
		
		public PXComposerSettings Parent
		{
			get { return m_Parent; }
			// Only code in this assembly can attach a parent. Clone leaves the copy without one.
			internal set { m_Parent = value; }
		}
		
		/// <summary>
		/// The interface exposes the same parent through its base interface type.
		/// </summary>
		IPXComposerSettingsElement IPXComposerSettingsElement.Parent
		{
			get { return Parent; }
		}
		
		/// <summary>
		/// Returns the name captured by the last LoadFrom, or "&lt;Unknown&gt;" if none has run.
		/// </summary>
		internal string ElementName
		{
			get { return m_ElementName; }
		}
		#endregion
		

		
		/// <summary>
		/// Every setter in this class follows this pattern: it stores the value and clears the
		/// default flag. Assigning null therefore marks the entry as explicit, but SaveAttribute
		/// still skips it because the value is null.
		/// </summary>
		public string Button
		{
			get
			{
				
				return m_Button;
			}
			set
			{
				
					
					m_Button = value;
					m_IsButtonDefault = false;
					
					
			}
		}
		
		/// <summary>
		/// Assigning 0 here still clears the flag. After that, SaveTo writes 0 to the element.
		/// </summary>
		public Int32 BigButtonLength
		{
			get
			{
				
				return m_BigButtonLength;
			}
			set
			{
				
					
					m_BigButtonLength = value;
					m_IsBigButtonLengthDefault = false;
					
					
			}
		}
		
		public string BigButton
		{
			get
			{
				
				return m_BigButton;
			}
			set
			{
				
					
					m_BigButton = value;
					m_IsBigButtonDefault = false;
					
					
			}
		}
		
		public string ButtonsTable
		{
			get
			{
				
				return m_ButtonsTable;
			}
			set
			{
				
					
					m_ButtonsTable = value;
					m_IsButtonsTableDefault = false;
					
					
			}
		}
		
		public string ButtonsCell
		{
			get
			{
				
				return m_ButtonsCell;
			}
			set
			{
				
					
					m_ButtonsCell = value;
					m_IsButtonsCellDefault = false;
					
					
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
		
		public string ViewTable
		{
			get
			{
				
				return m_ViewTable;
			}
			set
			{
				
					
					m_ViewTable = value;
					m_IsViewTableDefault = false;
					
					
			}
		}
		
		public string MaximizedTable
		{
			get
			{
				
				return m_MaximizedTable;
			}
			set
			{
				
					
					m_MaximizedTable = value;
					m_IsMaximizedTableDefault = false;
					
					
			}
		}
		
		public string Separator
		{
			get
			{
				
				return m_Separator;
			}
			set
			{
				
					
					m_Separator = value;
					m_IsSeparatorDefault = false;
					
					
			}
		}
		
		public string PgmName
		{
			get
			{
				
				return m_PgmName;
			}
			set
			{
				
					
					m_PgmName = value;
					m_IsPgmNameDefault = false;
					
					
			}
		}
		
		public string DataFormCellCategory
		{
			get
			{
				
				return m_DataFormCellCategory;
			}
			set
			{
				
					
					m_DataFormCellCategory = value;
					m_IsDataFormCellCategoryDefault = false;
					
					
			}
		}
		
		public string DataCategoryText
		{
			get
			{
				
				return m_DataCategoryText;
			}
			set
			{
				
					
					m_DataCategoryText = value;
					m_IsDataCategoryTextDefault = false;
					
					
			}
		}
		
		public string TabDataCategoryText
		{
			get
			{
				
				return m_TabDataCategoryText;
			}
			set
			{
				
					
					m_TabDataCategoryText = value;
					m_IsTabDataCategoryTextDefault = false;
					
					
			}
		}
		
		public string DataFormCellLabel
		{
			get
			{
				
				return m_DataFormCellLabel;
			}
			set
			{
				
					
					m_DataFormCellLabel = value;
					m_IsDataFormCellLabelDefault = false;
					
					
			}
		}
		
		public string DataFormCellAttribute
		{
			get
			{
				
				return m_DataFormCellAttribute;
			}
			set
			{
				
					
					m_DataFormCellAttribute = value;
					m_IsDataFormCellAttributeDefault = false;
					
					
			}
		}
		
		public string Rectangle
		{
			get
			{
				
				return m_Rectangle;
			}
			set
			{
				
					
					m_Rectangle = value;
					m_IsRectangleDefault = false;
					
					
			}
		}
		
		public string Group
		{
			get
			{
				
				return m_Group;
			}
			set
			{
				
					
					m_Group = value;
					m_IsGroupDefault = false;
					
					
			}
		}
		
		public string GroupWithoutCaption
		{
			get
			{
				
				return m_GroupWithoutCaption;
			}
			set
			{
				
					
					m_GroupWithoutCaption = value;
					m_IsGroupWithoutCaptionDefault = false;
					
					
			}
		}
		
		public string TabGroup
		{
			get
			{
				
				return m_TabGroup;
			}
			set
			{
				
					
					m_TabGroup = value;
					m_IsTabGroupDefault = false;
					
					
			}
		}
		
		public string TabGroupWithoutCaption
		{
			get
			{
				
				return m_TabGroupWithoutCaption;
			}
			set
			{
				
					
					m_TabGroupWithoutCaption = value;
					m_IsTabGroupWithoutCaptionDefault = false;
					
					
			}
		}
		
		public string ComboActionsLabel
		{
			get
			{
				
				return m_ComboActionsLabel;
			}
			set
			{
				
					
					m_ComboActionsLabel = value;
					m_IsComboActionsLabelDefault = false;
					
					
			}
		}
		
		public string TabComboActionsLabel
		{
			get
			{
				
				return m_TabComboActionsLabel;
			}
			set
			{
				
					
					m_TabComboActionsLabel = value;
					m_IsTabComboActionsLabelDefault = false;
					
					
			}
		}
		
		public string ComboActions
		{
			get
			{
				
				return m_ComboActions;
			}
			set
			{
				
					
					m_ComboActions = value;
					m_IsComboActionsDefault = false;
					
					
			}
		}
		
		public string TabComboActions
		{
			get
			{
				
				return m_TabComboActions;
			}
			set
			{
				
					
					m_TabComboActions = value;
					m_IsTabComboActionsDefault = false;
					
					
			}
		}
		
		/// <summary>
		/// Path of the element this object was last loaded from or saved to.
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

		/// <summary>
		/// Reads each property's value and its "is default" state from the element's attribute
		/// collection, using the same string key for both.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			if (element == null)
				throw new ArgumentNullException("element");
			// Only elements whose Type is exactly "ThemeClasses" are accepted. Any other type
			// throws before any field is changed.
			if (element.Type != "ThemeClasses")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "ThemeClasses"));

			// Resets before copying, so a property the element lacks still ends up in a known
			// state.
			Initialize();
			// The name is captured after Initialize, because Initialize would overwrite it with
			// "<Unknown>".
			m_ElementName = element.Name;
			
			// Each value is read together with its own default flag. An element whose property is
			// still default gives back that flag as true, so a later SaveTo will not write the
			// property.
			m_Button = element.Attributes.GetPropertyValue<string>("Button");
			m_IsButtonDefault = element.Attributes.IsPropertyDefault("Button");
			
			// Read as Int32. The attribute collection has to supply a value that fits this type.
			m_BigButtonLength = element.Attributes.GetPropertyValue<Int32>("BigButtonLength");
			m_IsBigButtonLengthDefault = element.Attributes.IsPropertyDefault("BigButtonLength");
			
			m_BigButton = element.Attributes.GetPropertyValue<string>("BigButton");
			m_IsBigButtonDefault = element.Attributes.IsPropertyDefault("BigButton");
			
			m_ButtonsTable = element.Attributes.GetPropertyValue<string>("ButtonsTable");
			m_IsButtonsTableDefault = element.Attributes.IsPropertyDefault("ButtonsTable");
			
			m_ButtonsCell = element.Attributes.GetPropertyValue<string>("ButtonsCell");
			m_IsButtonsCellDefault = element.Attributes.IsPropertyDefault("ButtonsCell");
			
			m_Image = element.Attributes.GetPropertyValue<string>("Image");
			m_IsImageDefault = element.Attributes.IsPropertyDefault("Image");
			
			m_ViewTable = element.Attributes.GetPropertyValue<string>("ViewTable");
			m_IsViewTableDefault = element.Attributes.IsPropertyDefault("ViewTable");
			
			m_MaximizedTable = element.Attributes.GetPropertyValue<string>("MaximizedTable");
			m_IsMaximizedTableDefault = element.Attributes.IsPropertyDefault("MaximizedTable");
			
			m_Separator = element.Attributes.GetPropertyValue<string>("Separator");
			m_IsSeparatorDefault = element.Attributes.IsPropertyDefault("Separator");
			
			m_PgmName = element.Attributes.GetPropertyValue<string>("PgmName");
			m_IsPgmNameDefault = element.Attributes.IsPropertyDefault("PgmName");
			
			m_DataFormCellCategory = element.Attributes.GetPropertyValue<string>("DataFormCellCategory");
			m_IsDataFormCellCategoryDefault = element.Attributes.IsPropertyDefault("DataFormCellCategory");
			
			m_DataCategoryText = element.Attributes.GetPropertyValue<string>("DataCategoryText");
			m_IsDataCategoryTextDefault = element.Attributes.IsPropertyDefault("DataCategoryText");
			
			m_TabDataCategoryText = element.Attributes.GetPropertyValue<string>("TabDataCategoryText");
			m_IsTabDataCategoryTextDefault = element.Attributes.IsPropertyDefault("TabDataCategoryText");
			
			m_DataFormCellLabel = element.Attributes.GetPropertyValue<string>("DataFormCellLabel");
			m_IsDataFormCellLabelDefault = element.Attributes.IsPropertyDefault("DataFormCellLabel");
			
			m_DataFormCellAttribute = element.Attributes.GetPropertyValue<string>("DataFormCellAttribute");
			m_IsDataFormCellAttributeDefault = element.Attributes.IsPropertyDefault("DataFormCellAttribute");
			
			m_Rectangle = element.Attributes.GetPropertyValue<string>("Rectangle");
			m_IsRectangleDefault = element.Attributes.IsPropertyDefault("Rectangle");
			
			m_Group = element.Attributes.GetPropertyValue<string>("Group");
			m_IsGroupDefault = element.Attributes.IsPropertyDefault("Group");
			
			m_GroupWithoutCaption = element.Attributes.GetPropertyValue<string>("GroupWithoutCaption");
			m_IsGroupWithoutCaptionDefault = element.Attributes.IsPropertyDefault("GroupWithoutCaption");
			
			m_TabGroup = element.Attributes.GetPropertyValue<string>("TabGroup");
			m_IsTabGroupDefault = element.Attributes.IsPropertyDefault("TabGroup");
			
			m_TabGroupWithoutCaption = element.Attributes.GetPropertyValue<string>("TabGroupWithoutCaption");
			m_IsTabGroupWithoutCaptionDefault = element.Attributes.IsPropertyDefault("TabGroupWithoutCaption");
			
			m_ComboActionsLabel = element.Attributes.GetPropertyValue<string>("ComboActionsLabel");
			m_IsComboActionsLabelDefault = element.Attributes.IsPropertyDefault("ComboActionsLabel");
			
			m_TabComboActionsLabel = element.Attributes.GetPropertyValue<string>("TabComboActionsLabel");
			m_IsTabComboActionsLabelDefault = element.Attributes.IsPropertyDefault("TabComboActionsLabel");
			
			m_ComboActions = element.Attributes.GetPropertyValue<string>("ComboActions");
			m_IsComboActionsDefault = element.Attributes.IsPropertyDefault("ComboActions");
			
			m_TabComboActions = element.Attributes.GetPropertyValue<string>("TabComboActions");
			m_IsTabComboActionsDefault = element.Attributes.IsPropertyDefault("TabComboActions");
			
		}
		/// <summary>
		/// Rebuilds the element from scratch and writes only the explicit, non-null values.
		/// Anything else is left for the element to supply as its own default.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			// Uses the same type check as LoadFrom, so an object can only be saved to the kind of
			// element it was loaded from.
			if (element.Type != "ThemeClasses")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "ThemeClasses"));
			// Clears the element first. Without this, an entry that went back to default here
			// would keep its old value in the element.
			element.Initialize();
			// The flag is set without notifications before the first write and is cleared after
			// the last. Every write below therefore happens while it is set.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			// The key strings match the ones LoadFrom reads. Renaming one on only one side would
			// make that value stop surviving a save and reload.
			SaveAttribute(element, "Button", m_Button, m_IsButtonDefault);
			SaveAttribute(element, "BigButtonLength", m_BigButtonLength, m_IsBigButtonLengthDefault);
			SaveAttribute(element, "BigButton", m_BigButton, m_IsBigButtonDefault);
			SaveAttribute(element, "ButtonsTable", m_ButtonsTable, m_IsButtonsTableDefault);
			SaveAttribute(element, "ButtonsCell", m_ButtonsCell, m_IsButtonsCellDefault);
			SaveAttribute(element, "Image", m_Image, m_IsImageDefault);
			SaveAttribute(element, "ViewTable", m_ViewTable, m_IsViewTableDefault);
			SaveAttribute(element, "MaximizedTable", m_MaximizedTable, m_IsMaximizedTableDefault);
			SaveAttribute(element, "Separator", m_Separator, m_IsSeparatorDefault);
			SaveAttribute(element, "PgmName", m_PgmName, m_IsPgmNameDefault);
			SaveAttribute(element, "DataFormCellCategory", m_DataFormCellCategory, m_IsDataFormCellCategoryDefault);
			SaveAttribute(element, "DataCategoryText", m_DataCategoryText, m_IsDataCategoryTextDefault);
			SaveAttribute(element, "TabDataCategoryText", m_TabDataCategoryText, m_IsTabDataCategoryTextDefault);
			SaveAttribute(element, "DataFormCellLabel", m_DataFormCellLabel, m_IsDataFormCellLabelDefault);
			SaveAttribute(element, "DataFormCellAttribute", m_DataFormCellAttribute, m_IsDataFormCellAttributeDefault);
			SaveAttribute(element, "Rectangle", m_Rectangle, m_IsRectangleDefault);
			SaveAttribute(element, "Group", m_Group, m_IsGroupDefault);
			SaveAttribute(element, "GroupWithoutCaption", m_GroupWithoutCaption, m_IsGroupWithoutCaptionDefault);
			SaveAttribute(element, "TabGroup", m_TabGroup, m_IsTabGroupDefault);
			SaveAttribute(element, "TabGroupWithoutCaption", m_TabGroupWithoutCaption, m_IsTabGroupWithoutCaptionDefault);
			SaveAttribute(element, "ComboActionsLabel", m_ComboActionsLabel, m_IsComboActionsLabelDefault);
			SaveAttribute(element, "TabComboActionsLabel", m_TabComboActionsLabel, m_IsTabComboActionsLabelDefault);
			SaveAttribute(element, "ComboActions", m_ComboActions, m_IsComboActionsDefault);
			SaveAttribute(element, "TabComboActions", m_TabComboActions, m_IsTabComboActionsDefault);
			
			
			// Recorded after the writes, taken from the element that was just written.
			InternalPath = element.InternalPath;
			// Cleared last, so no write runs after the serializing flag is gone.
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		/// <summary>
		/// Example: with Button set to "X" and its flag false, "X" is stored. With the flag true,
		/// or the value null, the attribute is not touched and stays as element.Initialize left it.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
				element.Attributes[attName] = attValue;
		}
		#region Implementation of IPXComposerSettingsElement

		/// <summary>
		/// Copies through the public setters. Each setter clears its flag, so in the copy every
		/// value counts as explicit, including built-in defaults that were never changed. Parent,
		/// ElementName and InternalPath are not copied.
		/// </summary>
		public SettingsThemeClassesElement Clone()
		{
			return new SettingsThemeClassesElement()
			{
				Button = Button,
				BigButtonLength = BigButtonLength,
				BigButton = BigButton,
				ButtonsTable = ButtonsTable,
				ButtonsCell = ButtonsCell,
				Image = Image,
				ViewTable = ViewTable,
				MaximizedTable = MaximizedTable,
				Separator = Separator,
				PgmName = PgmName,
				DataFormCellCategory = DataFormCellCategory,
				DataCategoryText = DataCategoryText,
				TabDataCategoryText = TabDataCategoryText,
				DataFormCellLabel = DataFormCellLabel,
				DataFormCellAttribute = DataFormCellAttribute,
				Rectangle = Rectangle,
				Group = Group,
				GroupWithoutCaption = GroupWithoutCaption,
				TabGroup = TabGroup,
				TabGroupWithoutCaption = TabGroupWithoutCaption,
				ComboActionsLabel = ComboActionsLabel,
				TabComboActionsLabel = TabComboActionsLabel,
				ComboActions = ComboActions,
				TabComboActions = TabComboActions};
		}
		/// <summary>
		/// The interface version returns the same copy, typed as the interface.
		/// </summary>
		IPXComposerSettingsElement IPXComposerSettingsElement.Clone()
		{
			return this.Clone();
		}
		
		/// <summary>
		/// Resolves a path of child names that starts at this node. An empty path means this node.
		/// Any other path throws with its first segment; for example, ["A","B"] reports child 'A'.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
				return this;
			string child = path[0];
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", child, this.GetType()));
		}
		#endregion

		/// <summary>
		/// Returns the same fixed string as the element type that LoadFrom and SaveTo require.
		/// </summary>
		public override string ToString() { return "ThemeClasses"; }

		#endregion
	}

	/// <summary>
	/// Settings node for elements of type "MasterPages". It holds two WebPanel selections, each
	/// stored as a loaded object, a KB reference and a cached name.
	/// </summary>
	public class SettingsMasterPagesElement : IPXComposerSettingsElement
	{
		protected string m_ElementName;
		#region Private Members
		
		/// <summary>
		/// The object, reference and name fields describe one selection. The setter fills all
		/// three; the getters fill the object or the name from the reference when it is missing.
		/// </summary>
		private WebPanel m_WebPanel;
		private Artech.Architecture.Common.Objects.KBObjectReference m_WebPanelReference;
		private string m_WebPanelName;
		private bool m_IsWebPanelDefault;
		
		private WebPanel m_Popup;
		private Artech.Architecture.Common.Objects.KBObjectReference m_PopupReference;
		private string m_PopupName;
		private bool m_IsPopupDefault;
		
		/// <summary>
		/// The model used for resolving references is reached through this parent by way of
		/// Settings.
		/// </summary>
		private PXComposerSettings m_Parent;
		private string m_InternalPath;
		#endregion
		
		#region Constructors

		public SettingsMasterPagesElement()
		{
			Initialize();
		}

		#endregion
		
		#region Methods
		
		/// <summary>
		/// Clears both selections and marks them default. A later getter then returns null, because
		/// there is no reference to resolve.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			
			m_WebPanel = null;
			m_WebPanelReference = null;
			m_WebPanelName = null;
		  	m_IsWebPanelDefault = true;
		  	
			m_Popup = null;
			m_PopupReference = null;
			m_PopupName = null;
		  	m_IsPopupDefault = true;
		  	
		}
		
		#region IPXComposerSettingsElement
		/// <summary>
		/// Used by the lazy getters to reach Settings.Model. It throws if Parent has not been
		/// attached.
		/// </summary>
		public PXComposerSettings Settings { get { return ((IPXComposerSettingsElement)Parent).Settings; } }
		
		public PXComposerSettings Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}
		
		IPXComposerSettingsElement IPXComposerSettingsElement.Parent
		{
			get { return Parent; }
		}
		
		internal string ElementName
		{
			get { return m_ElementName; }
		}
		#endregion
		

		
		/// <summary>
		/// Returns the cached object, or loads it once from the stored reference. After LoadFrom
		/// only the reference is set, so the first read here goes to the model.
		/// </summary>
		public WebPanel WebPanel
		{
			get
			{
				// Resolves only when there is no object but there is a reference. The result is
				// cached for later calls.
				if (m_WebPanel == null && m_WebPanelReference != null)
					m_WebPanel = (WebPanel)m_WebPanelReference.GetKBObject(Settings.Model);
				return m_WebPanel;
			}
			// Keeps the object, the reference and the name in step. Assigning null clears all
			// three but still marks the selection as explicit.
			set
			{
				
					m_WebPanel = value;
					m_WebPanelReference = (value != null)?new Artech.Architecture.Common.Objects.KBObjectReference(value):null;
					m_WebPanelName = (value != null)?value.Name:null;
					m_IsWebPanelDefault = false;
					
			}
		}
		
		/// <summary>
		/// Has no setter; it changes only through the WebPanel setter or LoadFrom. It asks the
		/// model for the name only when none is cached and a reference exists.
		/// </summary>
		public string WebPanelName
		{
			get
			{
				if (m_WebPanelName == null && m_WebPanelReference != null)
					m_WebPanelName = m_WebPanelReference.GetName(Settings.Model);
				return m_WebPanelName;
			}
		}
		
		/// <summary>
		/// Works exactly like WebPanel, but uses the popup's own three fields and flag.
		/// </summary>
		public WebPanel Popup
		{
			get
			{
				if (m_Popup == null && m_PopupReference != null)
					m_Popup = (WebPanel)m_PopupReference.GetKBObject(Settings.Model);
				return m_Popup;
			}
			set
			{
				
					m_Popup = value;
					m_PopupReference = (value != null)?new Artech.Architecture.Common.Objects.KBObjectReference(value):null;
					m_PopupName = (value != null)?value.Name:null;
					m_IsPopupDefault = false;
					
			}
		}
		
		/// <summary>
		/// Resolves the popup's name from its reference on first use, then returns the cached
		/// value.
		/// </summary>
		public string PopupName
		{
			get
			{
				if (m_PopupName == null && m_PopupReference != null)
					m_PopupName = m_PopupReference.GetName(Settings.Model);
				return m_PopupName;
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

		/// <summary>
		/// Loads only the references. The objects and names stay null until a getter resolves them
		/// through Settings.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			if (element == null)
				throw new ArgumentNullException("element");
			// The element Type must be exactly "MasterPages", or the method throws before any
			// field changes.
			if (element.Type != "MasterPages")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "MasterPages"));

			Initialize();
			m_ElementName = element.Name;
			
			// The value is read under "WebPanelReference", while the default state is checked
			// under "WebPanel". Each uses its own key.
			m_WebPanelReference = element.Attributes.GetPropertyValue<Artech.Architecture.Common.Objects.KBObjectReference>("WebPanelReference");
			m_IsWebPanelDefault = element.Attributes.IsPropertyDefault("WebPanel");
			
			m_PopupReference = element.Attributes.GetPropertyValue<Artech.Architecture.Common.Objects.KBObjectReference>("PopupReference");
			m_IsPopupDefault = element.Attributes.IsPropertyDefault("Popup");
			
		}
		/// <summary>
		/// Clears the element, then writes each reference only if it is explicit and non-null, with
		/// the same serializing bracket used for ThemeClasses.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "MasterPages")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "MasterPages"));
			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			// Saves the KB reference rather than the object, under the same keys LoadFrom reads.
			SaveAttribute(element, "WebPanelReference", m_WebPanelReference, m_IsWebPanelDefault);
			SaveAttribute(element, "PopupReference", m_PopupReference, m_IsPopupDefault);
			
			
			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		/// <summary>
		/// A null reference, which is what the setter stores after assigning null, is never written
		/// even though its flag is false.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
				element.Attributes[attName] = attValue;
		}
		#region Implementation of IPXComposerSettingsElement

		/// <summary>
		/// Reading WebPanel and Popup on the source may load them through the source's model, so
		/// the source needs a Parent if only references are held. The copy's setters then rebuild
		/// the references and names from the loaded objects.
		/// </summary>
		public SettingsMasterPagesElement Clone()
		{
			return new SettingsMasterPagesElement()
			{
				WebPanel = WebPanel,
				Popup = Popup};
		}
		IPXComposerSettingsElement IPXComposerSettingsElement.Clone()
		{
			return this.Clone();
		}
		
		/// <summary>
		/// This node has no children. An empty path returns it, and any name throws, reporting the
		/// first segment.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
				return this;
			string child = path[0];
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", child, this.GetType()));
		}
		#endregion

		/// <summary>
		/// Matches the element type that LoadFrom and SaveTo check for.
		/// </summary>
		public override string ToString() { return "MasterPages"; }

		#endregion
	}
}
