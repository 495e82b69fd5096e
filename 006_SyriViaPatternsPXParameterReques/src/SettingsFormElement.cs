using System;
using System.Collections.Generic;
using System.Linq;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Collections;

namespace SyriVia.Patterns.PXParameterRequest
{
	/// <summary>
	///  Represents the @Form element
	/// </summary>
	public class SettingsFormElement : IPXParameterRequestSettingsElement
	{
		// Attributes
		protected string m_ElementName;
		
		/// <summary>
		/// Known values for BorderProgrammingStyle. The property itself accepts any string and does
		/// not check against these.
		/// </summary>
		public static class BorderProgrammingStyleValue
		{		
			public const string PXTools = "PXTools";			
			public const string GeneXus = "GeneXus";
		}
		
		/// <summary>
		/// Defines the position of the description in relation to the command associated with the attribute
		/// </summary>
		public static class ComboActionsDescriptionPositionValue
		{		
			public const string Left = "Left";			
			public const string Top = "Top";
		}
		
		/// <summary>
		/// Defines the position of the description in relation to the command associated with the attribute
		/// </summary>
		public static class DescriptionPositionValue
		{		
			public const string Left = "Left";			
			public const string Top = "Top";
		}
		
		/// <summary>
		/// Defines which type of rectangle control should encapsulate the attribute's commands
		/// </summary>
		public static class RectangleControlTypeValue
		{		
			public const string Table = "Table";			
			public const string Group = "Group";			
			/// <summary>
			/// Stored exactly as written, dot included, when chosen as the rectangle control type.
			/// </summary>
			public const string GxuiPanel = "gxui.Panel";
		}
		
		/// <summary>
		/// Defines which type of control should be used for VarChar attributes.
		/// </summary>
		public static class VarCharDisplayBehaviourValue
		{		
			public const string Character = "Character";			
			public const string LongVarChar = "LongVarChar";
		}
		
		// ----------- Attribute showProgramName -------
		private bool m_ShowProgramName;    // Backing field.
		/// <summary>
		/// Same pattern as every attribute here: true until the property setter runs or LoadFrom
		/// reads a non-default value. Only non-default attributes are saved.
		/// </summary>
		private bool m_IsShowProgramNameDefault;   // Backing field.
						
		// ----------- Attribute CategoryColumnsDependant -------
		private bool m_CategoryColumnsDependant;    // Backing field.
		private bool m_IsCategoryColumnsDependantDefault;   // Backing field.
						
		// ----------- Attribute GenerateCloseActionOnPopup -------
		private bool m_GenerateCloseActionOnPopup;    // Backing field.
		private bool m_IsGenerateCloseActionOnPopupDefault;   // Backing field.
						
		// ----------- Attribute BorderProgrammingStyle -------
		private string m_BorderProgrammingStyle;    // Backing field.
		private bool m_IsBorderProgrammingStyleDefault;   // Backing field.
						
		// ----------- Attribute DescriptionPosition -------
		private string m_DescriptionPosition;    // Backing field.
		private bool m_IsDescriptionPositionDefault;   // Backing field.
						
		// ----------- Attribute ComboActionsDescriptionPosition -------
		private string m_ComboActionsDescriptionPosition;    // Backing field.
		private bool m_IsComboActionsDescriptionPositionDefault;   // Backing field.
						
		// ----------- Attribute RectangleControlType -------
		private string m_RectangleControlType;    // Backing field.
		private bool m_IsRectangleControlTypeDefault;   // Backing field.
						
		// ----------- Attribute VarCharDisplayBehaviour -------
		private string m_VarCharDisplayBehaviour;    // Backing field.
		private bool m_IsVarCharDisplayBehaviourDefault;   // Backing field.
						
		private PXParameterRequestSettings m_Parent = null;
		public PXParameterRequestSettings Parent { get => m_Parent; internal set => m_Parent = value; }
		IPXParameterRequestSettingsElement IPXParameterRequestSettingsElement.Parent => Parent;

		internal string ElementName { get => m_ElementName; }
		
		/// <summary>
		/// Attribute "showProgramName"  
		/// 
		/// Specifies in the header of the Parameter Request if the Program Name should appear
		/// </summary>
		public bool ShowProgramName
		{
			get { return m_ShowProgramName; }
			set 
			{ 
				m_ShowProgramName = value;
				// Assigning marks the attribute explicit, so it is saved even when the value
				// equals the default.
				m_IsShowProgramNameDefault = false;
			}
		}		
		
		/// <summary>
		/// Attribute "CategoryColumnsDependant"  
		///
		/// If CategoriesGridColumns property is not set for a category, this property applies:
		///  - True: the number of columns is the number of actions for that category, and actions are aligned horizontally 
		///  - False: the category contains only one column and the actions are aligned vertically
		/// </summary>
		public bool CategoryColumnsDependant
		{
			get { return m_CategoryColumnsDependant; }
			set 
			{ 
				m_CategoryColumnsDependant = value;
				m_IsCategoryColumnsDependantDefault = false;
			}
		}		
		
		/// <summary>
		/// Attribute "GenerateCloseActionOnPopup"  
		///
		/// If true, the 'Close' action will be generated in the Parameter Request
		/// </summary>
		public bool GenerateCloseActionOnPopup
		{
			get { return m_GenerateCloseActionOnPopup; }
			set 
			{ 
				m_GenerateCloseActionOnPopup = value;
				m_IsGenerateCloseActionOnPopupDefault = false;
			}
		}		
		
		/// <summary>
		/// Attribute "BorderProgrammingStyle"
		/// </summary>
		public string BorderProgrammingStyle
		{
			get { return m_BorderProgrammingStyle; }
			set 
			{ 
				m_BorderProgrammingStyle = value;
				m_IsBorderProgrammingStyleDefault = false;
			}
		}		
		
		/// <summary>
		/// Attribute "DescriptionPosition"
		/// </summary>
		public string DescriptionPosition
		{
			get { return m_DescriptionPosition; }
			set 
			{ 
				m_DescriptionPosition = value;
				m_IsDescriptionPositionDefault = false;
			}
		}		
		
		/// <summary>
		/// Attribute "ComboActionsDescriptionPosition"
		/// </summary>
		public string ComboActionsDescriptionPosition
		{
			get { return m_ComboActionsDescriptionPosition; }
			set 
			{ 
				m_ComboActionsDescriptionPosition = value;
				m_IsComboActionsDescriptionPositionDefault = false;
			}
		}		
		
		/// <summary>
		/// Attribute "RectangleControlType"
		/// </summary>
		public string RectangleControlType
		{
			get { return m_RectangleControlType; }
			set 
			{ 
				m_RectangleControlType = value;
				m_IsRectangleControlTypeDefault = false;
			}
		}		
		
		/// <summary>
		/// Attribute "VarCharDisplayBehaviour"
		///
		/// Defines which type of control should be used for VarChar attributes. If EditStyle is set in the 
		/// GeneXus Knowledge Base, the edit control style will be used.
		/// </summary>
		public string VarCharDisplayBehaviour
		{
			get { return m_VarCharDisplayBehaviour; }
			set 
			{ 
				m_VarCharDisplayBehaviour = value;
				m_IsVarCharDisplayBehaviourDefault = false;
			}
		}		
		
		public SettingsFormElement()
		{
			Initialize();
		}
				
		private string m_InternalPath;		
		/// <summary>
		/// The semantic path  from top-level object to this.  
		/// </summary>	
		public string InternalPath { get => m_InternalPath; internal set => m_InternalPath = value; }
		
		public void Initialize()
		{	
			m_ElementName = "<Unknown>";			
			m_ShowProgramName = true;
			m_IsShowProgramNameDefault = true;
			// CategoryColumnsDependant is the only boolean here that starts false. All default
			// flags start true, so a new form writes no attributes at all.
			m_CategoryColumnsDependant = false;
			m_IsCategoryColumnsDependantDefault = true;
			m_GenerateCloseActionOnPopup = true;
			m_IsGenerateCloseActionOnPopupDefault = true;
			// String defaults come from the value classes above. BorderProgrammingStyle starts as
			// GeneXus, not PXTools, and VarCharDisplayBehaviour starts as LongVarChar.
			m_BorderProgrammingStyle = BorderProgrammingStyleValue.GeneXus;
			m_IsBorderProgrammingStyleDefault = true;
			m_DescriptionPosition = DescriptionPositionValue.Left;
			m_IsDescriptionPositionDefault = true;
			m_ComboActionsDescriptionPosition = ComboActionsDescriptionPositionValue.Left;
			m_IsComboActionsDescriptionPositionDefault = true;
			m_RectangleControlType = RectangleControlTypeValue.Table;
			m_IsRectangleControlTypeDefault = true;
			m_VarCharDisplayBehaviour = VarCharDisplayBehaviourValue.LongVarChar;
			m_IsVarCharDisplayBehaviourDefault = true;
		}
		
		public PXParameterRequestSettings Settings
		{
			get
			{
				return ((IPXParameterRequestSettingsElement)Parent).Settings;
			}
		}
		
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			if (element == null)
				throw new System.ArgumentNullException("element");
			if (element.Type != "Form")
				throw new PatternInstanceException(
					string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName,
					"Form"));
			// Resets all attributes to their defaults before the element's values are read over
			// them.
			Initialize();
			
			m_ElementName = element.Name;
			
			m_ShowProgramName = element.Attributes.GetPropertyValue<bool>("showProgramName");
			m_IsShowProgramNameDefault = element.Attributes.IsPropertyDefault("showProgramName");
			
			m_CategoryColumnsDependant = element.Attributes.GetPropertyValue<bool>("CategoryColumnsDependant");
			m_IsCategoryColumnsDependantDefault = element.Attributes.IsPropertyDefault("CategoryColumnsDependant");
			
			m_GenerateCloseActionOnPopup = element.Attributes.GetPropertyValue<bool>("GenerateCloseActionOnPopup");
			m_IsGenerateCloseActionOnPopupDefault = element.Attributes.IsPropertyDefault("GenerateCloseActionOnPopup");
			
			// String attributes are taken as stored. Nothing checks them against the value
			// classes, so an unlisted string is kept unchanged.
			m_BorderProgrammingStyle = element.Attributes.GetPropertyValue<string>("BorderProgrammingStyle");
			m_IsBorderProgrammingStyleDefault = element.Attributes.IsPropertyDefault("BorderProgrammingStyle");
			
			m_DescriptionPosition = element.Attributes.GetPropertyValue<string>("DescriptionPosition");
			m_IsDescriptionPositionDefault = element.Attributes.IsPropertyDefault("DescriptionPosition");
			
			m_ComboActionsDescriptionPosition = element.Attributes.GetPropertyValue<string>("ComboActionsDescriptionPosition");
			m_IsComboActionsDescriptionPositionDefault = element.Attributes.IsPropertyDefault("ComboActionsDescriptionPosition");
			
			m_RectangleControlType = element.Attributes.GetPropertyValue<string>("RectangleControlType");
			m_IsRectangleControlTypeDefault = element.Attributes.IsPropertyDefault("RectangleControlType");
			
			m_VarCharDisplayBehaviour = element.Attributes.GetPropertyValue<string>("VarCharDisplayBehaviour");
			m_IsVarCharDisplayBehaviourDefault = element.Attributes.IsPropertyDefault("VarCharDisplayBehaviour");
						
		}
		
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new System.ArgumentNullException("element");
			if (element.Type != "Form")
				throw new PatternInstanceException(
					string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName,
					"Form"));
			element.Initialize();
			// The marker is set silently before attributes are written and reset silently at the
			// end of SaveTo.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			
			SaveAttribute(element, "showProgramName", m_ShowProgramName, m_IsShowProgramNameDefault);
			
			SaveAttribute(element, "CategoryColumnsDependant", m_CategoryColumnsDependant, m_IsCategoryColumnsDependantDefault);
			
			SaveAttribute(element, "GenerateCloseActionOnPopup", m_GenerateCloseActionOnPopup, m_IsGenerateCloseActionOnPopupDefault);
			
			SaveAttribute(element, "BorderProgrammingStyle", m_BorderProgrammingStyle, m_IsBorderProgrammingStyleDefault);
			
			SaveAttribute(element, "DescriptionPosition", m_DescriptionPosition, m_IsDescriptionPositionDefault);
			
			SaveAttribute(element, "ComboActionsDescriptionPosition", m_ComboActionsDescriptionPosition, m_IsComboActionsDescriptionPositionDefault);
			
			SaveAttribute(element, "RectangleControlType", m_RectangleControlType, m_IsRectangleControlTypeDefault);
			
			SaveAttribute(element, "VarCharDisplayBehaviour", m_VarCharDisplayBehaviour, m_IsVarCharDisplayBehaviourDefault);
			// The path is read after the element has been written, so it reflects the saved
			// element.
			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			// Default and null values are skipped. A string attribute set to null is therefore not
			// written even though it is flagged non-default.
			if (!isAttDefault && attValue != null)
				element.Attributes[attName] = attValue;
		}
		
		public SettingsFormElement Clone()
		{
			SettingsFormElement clone = new SettingsFormElement();
			
			// Every attribute is copied through its setter, so the clone has no default flags set.
			// It saves all eight attributes even if the source saved none.
			clone.ShowProgramName = this.ShowProgramName;
			
			clone.CategoryColumnsDependant = this.CategoryColumnsDependant;
			
			clone.GenerateCloseActionOnPopup = this.GenerateCloseActionOnPopup;
			
			clone.BorderProgrammingStyle = this.BorderProgrammingStyle;
			
			clone.DescriptionPosition = this.DescriptionPosition;
			
			clone.ComboActionsDescriptionPosition = this.ComboActionsDescriptionPosition;
			
			clone.RectangleControlType = this.RectangleControlType;
			
			clone.VarCharDisplayBehaviour = this.VarCharDisplayBehaviour;
			
			return clone; 
		}

		IPXParameterRequestSettingsElement IPXParameterRequestSettingsElement.Clone() => Clone();
		
		/// <summary>
		/// Form has no child elements. An empty path returns this; any other path throws, and path
		/// is left unchanged.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			string elementName;
						
			if (path.Count == 0)
				return this;
			
			// a child of this level
			elementName = path[0];
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName, GetType()));
		}
		
		public override string ToString()
		{
			// Returns the fixed text "Form", not ElementName.
			return "Form";
		}
	}
}
