/*
 * Holds one set of Modes settings for a pattern instance. Each setting is a string, apart from one
 * boolean, and each has a flag that records whether it is still at its default. LoadFrom fills the
 * fields from a PatternInstanceElement of type "Modes", reading each attribute together with its
 * default state, and rebuilds the documentation content from the "documentation" child. SaveTo
 * writes back only the values whose flag is false, then adds one "content" child for each
 * documentation entry. Every public setter clears its flag, so any assignment, including those
 * made by Clone, makes that value persist explicitly. GetElement resolves a path of child names
 * against this object, and Instance reaches the pattern instance through a Parent that assembly
 * code must set first.
 */
namespace SyriVia.Patterns.PXWorkWith
{
	using System;
	using System.Globalization;
	using System.Collections.Generic;
	using Artech.Architecture.BL.Framework;
	using Artech.Architecture.Common.Descriptors;
	using Artech.Architecture.Common.Objects;
	using Artech.Architecture.Common.Services;
	using Artech.Architecture.UI.Framework.Services;
	using Artech.Genexus.Common;
	using Artech.Genexus.Common.Objects;
	using Artech.Genexus.Common.Parts;
	using Artech.Packages.Patterns;
	using Artech.Packages.Patterns.Objects;
	using Artech.Common.Framework.Commands;

	/// <summary>
	/// Every persisted setting has the same shape: a backing field, an m_Is...Default flag, and a
	/// property whose setter clears the flag. Each also has one line in Initialize, LoadFrom,
	/// SaveTo and Clone, so adding a setting means changing all of these with the same attribute
	/// key.
	/// </summary>
	public class ModesElement : IPXWorkWithInstanceElement
	{
		/// <summary>
		/// The nested ...Value classes hold the accepted literals for the settings. Initialize
		/// writes "default" directly rather than using these constants, so changing a constant here
		/// does not change any initial value.
		/// </summary>
		public static class AddAllValue
		{
			public const string True =	"true";
			public const string False =	"false";
			public const string Default = "default";
		}

		public static class AddSelectedValue
		{
			public const string True =	"true";
			public const string False =	"false";
			public const string Default = "default";
		}

		/// <summary>
		/// ChartType starts as Bar in Initialize, and the other names are the alternatives it is
		/// meant to hold. The setter still accepts any string.
		/// </summary>
		public static class ChartTypeValue
		{
			public const string Bar =	"Bar";
			public const string Pie =	"Pie";
			public const string Line =	"Line";
		}

		public static class ChartValue
		{
			public const string True =	"true";
			public const string False =	"false";
			public const string Default = "default";
		}

		public static class DeleteValue
		{
			public const string True =	"true";
			public const string False =	"false";
			public const string Default = "default";
		}

		/// <summary>
		/// Unlike the true/false/default sets, the default marker here is "&lt;default&gt;" with
		/// angle brackets. This is the same literal that ChartWidth, ChartHeight and ChartTop start
		/// with, so comparisons must use the exact text.
		/// </summary>
		public static class DisplayBehaviourValue
		{
			public const string Default = "<default>";
			public const string GoToView = "Go to View";
			public const string GoToTransactionWithDisplayMode = "Go to Transaction with Display Mode";
		}

		public static class DisplayValue
		{
			public const string True =	"true";
			public const string False =	"false";
			public const string Default = "default";
		}

		public static class ExportValue
		{
			public const string True =	"true";
			public const string False =	"false";
			public const string Default = "default";
		}

		public static class InsertValue
		{
			public const string True =	"true";
			public const string False =	"false";
			public const string Default = "default";
		}

		public static class RemoveAllValue
		{
			public const string True =	"true";
			public const string False =	"false";
			public const string Default = "default";
		}

		public static class RemoveSelectedValue
		{
			public const string True =	"true";
			public const string False =	"false";
			public const string Default = "default";
		}

		public static class UpdateValue
		{
			public const string True =	"true";
			public const string False =	"false";
			public const string Default = "default";
		}

		/// <summary>
		/// Initialize sets this to "&lt;Unknown&gt;" and LoadFrom replaces it with the element's
		/// Name. Clone does not copy it, so a clone reports "&lt;Unknown&gt;".
		/// </summary>
		protected string m_ElementName;

		/// <summary>
		/// Each setting is paired with a flag that stays true until the value is explicitly set or
		/// loaded as non-default. SaveTo writes the attribute only when the flag is false and the
		/// value is non-null, so defaulted values are left for the element itself to supply.
		/// </summary>
		private string m_Insert;
		private bool m_IsInsertDefault;
		private string m_Update;
		private bool m_IsUpdateDefault;
		private string m_Delete;
		private bool m_IsDeleteDefault;
		private string m_Display;
		private bool m_IsDisplayDefault;
		private string m_Export;
		private bool m_IsExportDefault;
		private string m_Chart;
		private bool m_IsChartDefault;
		private string m_AddSelected;
		private bool m_IsAddSelectedDefault;
		private string m_AddAll;
		private bool m_IsAddAllDefault;
		private string m_RemoveSelected;
		private bool m_IsRemoveSelectedDefault;
		private string m_RemoveAll;
		private bool m_IsRemoveAllDefault;
		private string m_InsertCondition;
		private bool m_IsInsertConditionDefault;
		private string m_UpdateCondition;
		private bool m_IsUpdateConditionDefault;
		private string m_DeleteCondition;
		private bool m_IsDeleteConditionDefault;
		private string m_DisplayCondition;
		private bool m_IsDisplayConditionDefault;
		private string m_ExportCondition;
		private bool m_IsExportConditionDefault;
		private string m_UpdateEventCondition;
		private bool m_IsUpdateEventConditionDefault;
		private string m_DeleteEventCondition;
		private bool m_IsDeleteEventConditionDefault;
		private string m_UpdatePreviousCode;
		private bool m_IsUpdatePreviousCodeDefault;
		private string m_DeletePreviousCode;
		private bool m_IsDeletePreviousCodeDefault;
		private string m_ChartLabels;
		private bool m_IsChartLabelsDefault;
		private string m_ChartValues;
		private bool m_IsChartValuesDefault;
		private string m_ChartType;
		private bool m_IsChartTypeDefault;
		private string m_ChartWidth;
		private bool m_IsChartWidthDefault;
		private string m_ChartHeight;
		private bool m_IsChartHeightDefault;
		private string m_ChartTop;
		private bool m_IsChartTopDefault;
		/// <summary>
		/// CheckSecurity is the only boolean setting and starts true. SaveAttribute takes it as a
		/// boxed object, which is never null, so a false value is still written whenever its flag
		/// is false.
		/// </summary>
		private bool m_CheckSecurity;
		private bool m_IsCheckSecurityDefault;
		private string m_PopupWidth;
		private bool m_IsPopupWidthDefault;
		private string m_PopupHeight;
		private bool m_IsPopupHeightDefault;
		private string m_DisplayBehaviour;
		private bool m_IsDisplayBehaviourDefault;
		/// <summary>
		/// This is the owned documentation element. Every Initialize call creates a new one, so any
		/// earlier content is dropped on reload.
		/// </summary>
		private DocumentationElement m_Documentation;

		/// <summary>
		/// This field is assigned only through the internal Parent setter. Instance depends on it,
		/// so an element without a parent cannot reach its instance.
		/// </summary>
		private IPXWorkWithInstanceElement m_Parent;
		/// <summary>
		/// Copied from the element's InternalPath at the start of LoadFrom and again at the end of
		/// SaveTo.
		/// </summary>
		private string m_InternalPath;


		/// <summary>
		/// Starts from the state Initialize builds, so a new element saved at once writes no
		/// attributes and no documentation child.
		/// </summary>
		public ModesElement()
		{
			Initialize();
		}


		/// <summary>
		/// Resets every setting to its initial value, marks it default, and replaces the
		/// documentation with an empty element parented to this object. LoadFrom then overwrites
		/// every setting, so inside LoadFrom this call mainly matters for the name and the
		/// documentation. Without it, documentation content would pile up across repeated loads.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";

			m_Insert = "default"; m_IsInsertDefault = true;
			m_Update = "default"; m_IsUpdateDefault = true;
			m_Delete = "default"; m_IsDeleteDefault = true;
			m_Display = "default"; m_IsDisplayDefault = true;
			m_Export = "default"; m_IsExportDefault = true;
			m_Chart = "default"; m_IsChartDefault = true;
			m_AddSelected = "default"; m_IsAddSelectedDefault = true;
			m_AddAll = "default"; m_IsAddAllDefault = true;
			m_RemoveSelected = "default"; m_IsRemoveSelectedDefault = true;
			m_RemoveAll = "default"; m_IsRemoveAllDefault = true;
			m_InsertCondition = ""; m_IsInsertConditionDefault = true;
			m_UpdateCondition = ""; m_IsUpdateConditionDefault = true;
			m_DeleteCondition = ""; m_IsDeleteConditionDefault = true;
			m_DisplayCondition = ""; m_IsDisplayConditionDefault = true;
			m_ExportCondition = ""; m_IsExportConditionDefault = true;
			m_UpdateEventCondition = ""; m_IsUpdateEventConditionDefault = true;
			m_DeleteEventCondition = ""; m_IsDeleteEventConditionDefault = true;
			m_UpdatePreviousCode = ""; m_IsUpdatePreviousCodeDefault = true;
			m_DeletePreviousCode = ""; m_IsDeletePreviousCodeDefault = true;
			m_ChartLabels = ""; m_IsChartLabelsDefault = true;
			m_ChartValues = ""; m_IsChartValuesDefault = true;
			m_ChartType = ChartTypeValue.Bar; m_IsChartTypeDefault = true;
			m_ChartWidth = "<default>"; m_IsChartWidthDefault = true;
			m_ChartHeight = "<default>"; m_IsChartHeightDefault = true;
			m_ChartTop = "<default>"; m_IsChartTopDefault = true;
			m_CheckSecurity = true; m_IsCheckSecurityDefault = true;
			m_PopupWidth = ""; m_IsPopupWidthDefault = true;
			m_PopupHeight = ""; m_IsPopupHeightDefault = true;
			m_DisplayBehaviour = DisplayBehaviourValue.Default; m_IsDisplayBehaviourDefault = true;

			// The documentation element is created here, outside the load path, so its Parent and
			// name are set here too. GetElement and SaveTo both address it by the same name,
			// "documentation".
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}


		/// <summary>
		/// Delegates up the parent chain. If Parent was never set, reading this throws a
		/// NullReferenceException.
		/// </summary>
		public PXWorkWithInstance Instance
		{
			get
			{
				return Parent.Instance;
			}
		}

		public IPXWorkWithInstanceElement Parent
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
		/// Explicit interface member that returns the same parent. The interface has no setter, so
		/// only code in this assembly can change the parent, through the internal setter above.
		/// </summary>
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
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
		/// Assigning any value clears the default flag, even the current value or the "default"
		/// literal. For example, Insert = "default" makes SaveTo write Insert="default" instead of
		/// leaving the attribute unset.
		/// </summary>
		public string Insert
		{
			get
			{
				return m_Insert;
			}
			set
			{
				m_Insert = value;
				m_IsInsertDefault = false;
			}
		}

		public string Update
		{
			get
			{
				return m_Update;
			}
			set
			{
				m_Update = value;
				m_IsUpdateDefault = false;
			}
		}

		public string Delete
		{
			get
			{
				return m_Delete;
			}
			set
			{
				m_Delete = value;
				m_IsDeleteDefault = false;
			}
		}

		public string Display
		{
			get
			{
				return m_Display;
			}
			set
			{
				m_Display = value;
				m_IsDisplayDefault = false;
			}
		}

		public string Export
		{
			get
			{
				return m_Export;
			}
			set
			{
				m_Export = value;
				m_IsExportDefault = false;
			}
		}

		public string Chart
		{
			get
			{
				return m_Chart;
			}
			set
			{
				m_Chart = value;
				m_IsChartDefault = false;
			}
		}

		public string AddSelected
		{
			get
			{
				return m_AddSelected;
			}
			set
			{
				m_AddSelected = value;
				m_IsAddSelectedDefault = false;
			}
		}

		public string AddAll
		{
			get
			{
				return m_AddAll;
			}
			set
			{
				m_AddAll = value;
				m_IsAddAllDefault = false;
			}
		}

		public string RemoveSelected
		{
			get
			{
				return m_RemoveSelected;
			}
			set
			{
				m_RemoveSelected = value;
				m_IsRemoveSelectedDefault = false;
			}
		}

		public string RemoveAll
		{
			get
			{
				return m_RemoveAll;
			}
			set
			{
				m_RemoveAll = value;
				m_IsRemoveAllDefault = false;
			}
		}

		/// <summary>
		/// Condition texts start as empty strings and have no constant set. Like the modes, setting
		/// one, even to an empty string, clears its flag and makes it saved.
		/// </summary>
		public string InsertCondition
		{
			get
			{
				return m_InsertCondition;
			}
			set
			{
				m_InsertCondition = value;
				m_IsInsertConditionDefault = false;
			}
		}

		public string UpdateCondition
		{
			get
			{
				return m_UpdateCondition;
			}
			set
			{
				m_UpdateCondition = value;
				m_IsUpdateConditionDefault = false;
			}
		}

		public string DeleteCondition
		{
			get
			{
				return m_DeleteCondition;
			}
			set
			{
				m_DeleteCondition = value;
				m_IsDeleteConditionDefault = false;
			}
		}

		public string DisplayCondition
		{
			get
			{
				return m_DisplayCondition;
			}
			set
			{
				m_DisplayCondition = value;
				m_IsDisplayConditionDefault = false;
			}
		}

		public string ExportCondition
		{
			get
			{
				return m_ExportCondition;
			}
			set
			{
				m_ExportCondition = value;
				m_IsExportConditionDefault = false;
			}
		}

		public string UpdateEventCondition
		{
			get
			{
				return m_UpdateEventCondition;
			}
			set
			{
				m_UpdateEventCondition = value;
				m_IsUpdateEventConditionDefault = false;
			}
		}

		public string DeleteEventCondition
		{
			get
			{
				return m_DeleteEventCondition;
			}
			set
			{
				m_DeleteEventCondition = value;
				m_IsDeleteEventConditionDefault = false;
			}
		}

		public string UpdatePreviousCode
		{
			get
			{
				return m_UpdatePreviousCode;
			}
			set
			{
				m_UpdatePreviousCode = value;
				m_IsUpdatePreviousCodeDefault = false;
			}
		}

		public string DeletePreviousCode
		{
			get
			{
				return m_DeletePreviousCode;
			}
			set
			{
				m_DeletePreviousCode = value;
				m_IsDeletePreviousCodeDefault = false;
			}
		}

		/// <summary>
		/// Chart labels and values start empty, whereas the chart size and position settings below
		/// start as "&lt;default&gt;". Both kinds are plain strings saved under lower-case keys.
		/// </summary>
		public string ChartLabels
		{
			get
			{
				return m_ChartLabels;
			}
			set
			{
				m_ChartLabels = value;
				m_IsChartLabelsDefault = false;
			}
		}

		public string ChartValues
		{
			get
			{
				return m_ChartValues;
			}
			set
			{
				m_ChartValues = value;
				m_IsChartValuesDefault = false;
			}
		}

		public string ChartType
		{
			get
			{
				return m_ChartType;
			}
			set
			{
				m_ChartType = value;
				m_IsChartTypeDefault = false;
			}
		}

		/// <summary>
		/// Starts as the literal "&lt;default&gt;" with its flag true. Once set, the string is
		/// stored and saved exactly as given, with no numeric check here.
		/// </summary>
		public string ChartWidth
		{
			get
			{
				return m_ChartWidth;
			}
			set
			{
				m_ChartWidth = value;
				m_IsChartWidthDefault = false;
			}
		}

		public string ChartHeight
		{
			get
			{
				return m_ChartHeight;
			}
			set
			{
				m_ChartHeight = value;
				m_IsChartHeightDefault = false;
			}
		}

		public string ChartTop
		{
			get
			{
				return m_ChartTop;
			}
			set
			{
				m_ChartTop = value;
				m_IsChartTopDefault = false;
			}
		}

		/// <summary>
		/// Starts true. Setting it to true again still clears the flag, so the value is then
		/// written on save.
		/// </summary>
		public bool CheckSecurity
		{
			get
			{
				return m_CheckSecurity;
			}
			set
			{
				m_CheckSecurity = value;
				m_IsCheckSecurityDefault = false;
			}
		}

		/// <summary>
		/// Popup sizes start as empty strings, not "&lt;default&gt;" like the chart sizes, so code
		/// that tests for an unset size must check for the matching marker.
		/// </summary>
		public string PopupWidth
		{
			get
			{
				return m_PopupWidth;
			}
			set
			{
				m_PopupWidth = value;
				m_IsPopupWidthDefault = false;
			}
		}

		public string PopupHeight
		{
			get
			{
				return m_PopupHeight;
			}
			set
			{
				m_PopupHeight = value;
				m_IsPopupHeightDefault = false;
			}
		}

		/// <summary>
		/// By convention this holds one of the DisplayBehaviourValue texts, but the setter stores
		/// any string unchanged.
		/// </summary>
		public string DisplayBehaviour
		{
			get
			{
				return m_DisplayBehaviour;
			}
			set
			{
				m_DisplayBehaviour = value;
				m_IsDisplayBehaviourDefault = false;
			}
		}


		/// <summary>
		/// Read-only reference to the owned documentation element; callers add content to it
		/// directly or through AddDocumentationContent. Initialize and LoadFrom replace this
		/// object, so a reference held across a load still points at the discarded element.
		/// </summary>
		public DocumentationElement Documentation
		{
			get
			{
				return m_Documentation;
			}
		}

		/// <summary>
		/// Creates an empty content entry, appends it to the documentation and returns it for the
		/// caller to fill. SaveTo writes entries as "content" children in the order they were
		/// added.
		/// </summary>
		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement newContentElement = new DocumentationContentElement();
			m_Documentation.Add(newContentElement);
			return newContentElement;
		}


		/// <summary>
		/// Updated by LoadFrom and SaveTo from the element involved, and only settable inside the
		/// assembly.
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
		/// Replaces this object's state with the attributes and documentation of a "Modes" element.
		/// An element of any other type throws PatternInstanceException before Initialize runs,
		/// leaving the settings untouched. Each setting takes both the element's value and its
		/// default state, so a value the element merely defaults stays marked default and SaveTo
		/// will not write it back.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			if(element == null)
			{
				throw new ArgumentNullException("element");
			}
			if(element.Type != "Modes")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Modes"));
			}

			Initialize();

			// Attribute keys here must match SaveTo's keys exactly. The first group is
			// capitalised, while the chart, security, popup and behaviour keys start lower-case,
			// for example "Insert" versus "chartType".
			this.m_ElementName = element.Name;
			this.m_Insert = element.Attributes.GetPropertyValue<string>("Insert"); m_IsInsertDefault = element.Attributes.IsPropertyDefault("Insert");
			this.m_Update = element.Attributes.GetPropertyValue<string>("Update"); m_IsUpdateDefault = element.Attributes.IsPropertyDefault("Update");
			this.m_Delete = element.Attributes.GetPropertyValue<string>("Delete"); m_IsDeleteDefault = element.Attributes.IsPropertyDefault("Delete");
			this.m_Display = element.Attributes.GetPropertyValue<string>("Display"); m_IsDisplayDefault = element.Attributes.IsPropertyDefault("Display");
			this.m_Export = element.Attributes.GetPropertyValue<string>("Export"); m_IsExportDefault = element.Attributes.IsPropertyDefault("Export");
			this.m_Chart = element.Attributes.GetPropertyValue<string>("Chart"); m_IsChartDefault = element.Attributes.IsPropertyDefault("Chart");
			this.m_AddSelected = element.Attributes.GetPropertyValue<string>("AddSelected"); m_IsAddSelectedDefault = element.Attributes.IsPropertyDefault("AddSelected");
			this.m_AddAll = element.Attributes.GetPropertyValue<string>("AddAll"); m_IsAddAllDefault = element.Attributes.IsPropertyDefault("AddAll");
			this.m_RemoveSelected = element.Attributes.GetPropertyValue<string>("RemoveSelected"); m_IsRemoveSelectedDefault = element.Attributes.IsPropertyDefault("RemoveSelected");
			this.m_RemoveAll = element.Attributes.GetPropertyValue<string>("RemoveAll"); m_IsRemoveAllDefault = element.Attributes.IsPropertyDefault("RemoveAll");
			this.m_InsertCondition = element.Attributes.GetPropertyValue<string>("InsertCondition"); m_IsInsertConditionDefault = element.Attributes.IsPropertyDefault("InsertCondition");
			this.m_UpdateCondition = element.Attributes.GetPropertyValue<string>("UpdateCondition"); m_IsUpdateConditionDefault = element.Attributes.IsPropertyDefault("UpdateCondition");
			this.m_DeleteCondition = element.Attributes.GetPropertyValue<string>("DeleteCondition"); m_IsDeleteConditionDefault = element.Attributes.IsPropertyDefault("DeleteCondition");
			this.m_DisplayCondition = element.Attributes.GetPropertyValue<string>("DisplayCondition"); m_IsDisplayConditionDefault = element.Attributes.IsPropertyDefault("DisplayCondition");
			this.m_ExportCondition = element.Attributes.GetPropertyValue<string>("ExportCondition"); m_IsExportConditionDefault = element.Attributes.IsPropertyDefault("ExportCondition");
			this.m_UpdateEventCondition = element.Attributes.GetPropertyValue<string>("UpdateEventCondition"); m_IsUpdateEventConditionDefault = element.Attributes.IsPropertyDefault("UpdateEventCondition");
			this.m_DeleteEventCondition = element.Attributes.GetPropertyValue<string>("DeleteEventCondition"); m_IsDeleteEventConditionDefault = element.Attributes.IsPropertyDefault("DeleteEventCondition");
			this.m_UpdatePreviousCode = element.Attributes.GetPropertyValue<string>("UpdatePreviousCode"); m_IsUpdatePreviousCodeDefault = element.Attributes.IsPropertyDefault("UpdatePreviousCode");
			this.m_DeletePreviousCode = element.Attributes.GetPropertyValue<string>("DeletePreviousCode"); m_IsDeletePreviousCodeDefault = element.Attributes.IsPropertyDefault("DeletePreviousCode");
			this.m_ChartLabels = element.Attributes.GetPropertyValue<string>("chartLabels"); m_IsChartLabelsDefault = element.Attributes.IsPropertyDefault("chartLabels");
			this.m_ChartValues = element.Attributes.GetPropertyValue<string>("chartValues"); m_IsChartValuesDefault = element.Attributes.IsPropertyDefault("chartValues");
			this.m_ChartType = element.Attributes.GetPropertyValue<string>("chartType"); m_IsChartTypeDefault = element.Attributes.IsPropertyDefault("chartType");
			this.m_ChartWidth = element.Attributes.GetPropertyValue<string>("chartWidth"); m_IsChartWidthDefault = element.Attributes.IsPropertyDefault("chartWidth");
			this.m_ChartHeight = element.Attributes.GetPropertyValue<string>("chartHeight"); m_IsChartHeightDefault = element.Attributes.IsPropertyDefault("chartHeight");
			this.m_ChartTop = element.Attributes.GetPropertyValue<string>("chartTop"); m_IsChartTopDefault = element.Attributes.IsPropertyDefault("chartTop");
			// The only attribute read as bool, matching the boolean field.
			this.m_CheckSecurity = element.Attributes.GetPropertyValue<bool>("checkSecurity"); m_IsCheckSecurityDefault = element.Attributes.IsPropertyDefault("checkSecurity");
			this.m_PopupWidth = element.Attributes.GetPropertyValue<string>("popupWidth"); m_IsPopupWidthDefault = element.Attributes.IsPropertyDefault("popupWidth");
			this.m_PopupHeight = element.Attributes.GetPropertyValue<string>("popupHeight"); m_IsPopupHeightDefault = element.Attributes.IsPropertyDefault("popupHeight");
			this.m_DisplayBehaviour = element.Attributes.GetPropertyValue<string>("displayBehaviour"); m_IsDisplayBehaviourDefault = element.Attributes.IsPropertyDefault("displayBehaviour");

			// Only the "documentation" child is read, and any other child is ignored. Each of its
			// children becomes a new content entry, loaded by DocumentationContentElement.LoadFrom
			// and appended to the documentation that Initialize just emptied.
			foreach(PatternInstanceElement chi in element.Children)
			{
				string childName = chi.Name;
				switch(childName)
				{
					case "documentation":
						foreach(PatternInstanceElement chi2 in chi.Children)
						{
							DocumentationContentElement contentElement = new DocumentationContentElement();
							contentElement.LoadFrom(chi2);
							this.Documentation.Add(contentElement);
						}
						break;
				}
			}
	}

		/// <summary>
		/// Writes the state into a "Modes" element and throws for any other type, as LoadFrom does.
		/// The element's own Initialize is called before any attribute is written, so writing
		/// starts from the element's reset state.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if(element == null)
			{
				throw new ArgumentNullException("element");
			}
			if(element.Type != "Modes")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Modes"));
			}

			element.Initialize();

			// The flag is set silently for the duration of the writes and reset silently as the
			// last step, after InternalPath has been read.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			SaveAttribute(element, "Insert", m_Insert, m_IsInsertDefault);
			SaveAttribute(element, "Update", m_Update, m_IsUpdateDefault);
			SaveAttribute(element, "Delete", m_Delete, m_IsDeleteDefault);
			SaveAttribute(element, "Display", m_Display, m_IsDisplayDefault);
			SaveAttribute(element, "Export", m_Export, m_IsExportDefault);
			SaveAttribute(element, "Chart", m_Chart, m_IsChartDefault);
			SaveAttribute(element, "AddSelected", m_AddSelected, m_IsAddSelectedDefault);
			SaveAttribute(element, "AddAll", m_AddAll, m_IsAddAllDefault);
			SaveAttribute(element, "RemoveSelected", m_RemoveSelected, m_IsRemoveSelectedDefault);
			SaveAttribute(element, "RemoveAll", m_RemoveAll, m_IsRemoveAllDefault);
			SaveAttribute(element, "InsertCondition", m_InsertCondition, m_IsInsertConditionDefault);
			SaveAttribute(element, "UpdateCondition", m_UpdateCondition, m_IsUpdateConditionDefault);
			SaveAttribute(element, "DeleteCondition", m_DeleteCondition, m_IsDeleteConditionDefault);
			SaveAttribute(element, "DisplayCondition", m_DisplayCondition, m_IsDisplayConditionDefault);
			SaveAttribute(element, "ExportCondition", m_ExportCondition, m_IsExportConditionDefault);
			SaveAttribute(element, "UpdateEventCondition", m_UpdateEventCondition, m_IsUpdateEventConditionDefault);
			SaveAttribute(element, "DeleteEventCondition", m_DeleteEventCondition, m_IsDeleteEventConditionDefault);
			SaveAttribute(element, "UpdatePreviousCode", m_UpdatePreviousCode, m_IsUpdatePreviousCodeDefault);
			SaveAttribute(element, "DeletePreviousCode", m_DeletePreviousCode, m_IsDeletePreviousCodeDefault);
			SaveAttribute(element, "chartLabels", m_ChartLabels, m_IsChartLabelsDefault);
			SaveAttribute(element, "chartValues", m_ChartValues, m_IsChartValuesDefault);
			SaveAttribute(element, "chartType", m_ChartType, m_IsChartTypeDefault);
			SaveAttribute(element, "chartWidth", m_ChartWidth, m_IsChartWidthDefault);
			SaveAttribute(element, "chartHeight", m_ChartHeight, m_IsChartHeightDefault);
			SaveAttribute(element, "chartTop", m_ChartTop, m_IsChartTopDefault);
			SaveAttribute(element, "checkSecurity", m_CheckSecurity, m_IsCheckSecurityDefault);
			SaveAttribute(element, "popupWidth", m_PopupWidth, m_IsPopupWidthDefault);
			SaveAttribute(element, "popupHeight", m_PopupHeight, m_IsPopupHeightDefault);
			SaveAttribute(element, "displayBehaviour", m_DisplayBehaviour, m_IsDisplayBehaviourDefault);

			// A "documentation" child is created only when there is content. The loop then looks
			// that child up by name and finds it, because the loop body runs only when Count is
			// above zero. Each entry gets its own "content" child in list order, which is the
			// order LoadFrom reads them back.
			if(m_Documentation != null)
			{
				if(m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}

				foreach(DocumentationContentElement sameDocumentation in Documentation)
				{
					PatternInstanceElement contentElement = element.Children["documentation"].Children.AddNewElement("content");
					sameDocumentation.SaveTo(contentElement);
				}
			}

			// Read after all writes, so it reflects the element just saved into.
			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Skips defaulted and null values, leaving those attributes unset on the element. For
		/// example, with m_Insert "true" and its flag false, this sets Insert to "true"; straight
		/// after Initialize, with the flag true, nothing is written. A property set to null is also
		/// skipped, even though its flag is false.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if(!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}

		/// <summary>
		/// Copies each setting through its public setter, which clears every default flag, so the
		/// clone writes all attributes explicitly even where the source left them defaulted.
		/// Parent, InternalPath and ElementName are not copied, so the clone has no parent and is
		/// named "&lt;Unknown&gt;". Each documentation entry is cloned into the clone's own
		/// documentation.
		/// </summary>
		public ModesElement Clone()
		{
			ModesElement cloned = new ModesElement();

			cloned.Insert = this.Insert;
			cloned.Update = this.Update;
			cloned.Delete = this.Delete;
			cloned.Display = this.Display;
			cloned.Export = this.Export;
			cloned.Chart = this.Chart;
			cloned.AddSelected = this.AddSelected;
			cloned.AddAll = this.AddAll;
			cloned.RemoveSelected = this.RemoveSelected;
			cloned.RemoveAll = this.RemoveAll;
			cloned.InsertCondition = this.InsertCondition;
			cloned.UpdateCondition = this.UpdateCondition;
			cloned.DeleteCondition = this.DeleteCondition;
			cloned.DisplayCondition = this.DisplayCondition;
			cloned.ExportCondition = this.ExportCondition;
			cloned.UpdateEventCondition = this.UpdateEventCondition;
			cloned.DeleteEventCondition = this.DeleteEventCondition;
			cloned.UpdatePreviousCode = this.UpdatePreviousCode;
			cloned.DeletePreviousCode = this.DeletePreviousCode;
			cloned.ChartLabels = this.ChartLabels;
			cloned.ChartValues = this.ChartValues;
			cloned.ChartType = this.ChartType;
			cloned.ChartWidth = this.ChartWidth;
			cloned.ChartHeight = this.ChartHeight;
			cloned.ChartTop = this.ChartTop;
			cloned.CheckSecurity = this.CheckSecurity;
			cloned.PopupWidth = this.PopupWidth;
			cloned.PopupHeight = this.PopupHeight;
			cloned.DisplayBehaviour = this.DisplayBehaviour;

			foreach(DocumentationContentElement sameDocumentationContent in this.Documentation)
			{
				cloned.Documentation.Add(sameDocumentationContent.Clone());
			}

			return cloned;
		}

		/// <summary>
		/// Explicit interface form that returns the typed clone.
		/// </summary>
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			return this.Clone();
		}

		/// <summary>
		/// Resolves a child path starting from this element. An empty list returns this object, and
		/// "documentation" alone returns the documentation element. "documentation" followed by
		/// "content" at index n passes the remaining path to the nth content entry. The list is
		/// consumed in place, so the caller's list gets shorter.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if(path.Count == 0)
			{
				return this;
			}

			string childName;
			int childIndex;
			// ParseChildPath splits a segment into a name and an index. The index of this first
			// segment is not used, since there is a single documentation child.
			PXWorkWithInstance.ParseChildPath(path[0], out childName, out childIndex);
			path.RemoveAt(0);

			switch(childName)
			{
				case "documentation":
					if(path.Count == 0)
					{
						return Documentation;
					}
					else
					{
						string childName2;
						int childIndex2;
						PXWorkWithInstance.ParseChildPath(path[0], out childName2, out childIndex2);
						// Under documentation only "content" children exist. Any other name
						// throws, with the combined path in the message.
						if(childName2 != "content")
						{
							throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName + "/" + childName2, this.GetType()));
						}
						else
						{
							path.RemoveAt(0);
							// An index outside 0 to Count-1 returns null instead of throwing. For
							// example, with two entries, index 2 gives null.
							if(Documentation != null && 0 <= childIndex2 && childIndex2 < Documentation.Count)
							{
								return Documentation[childIndex2].GetElement(path);
							}
							else
							{
								return null;
							}
						}
					}
			}
			// Reached when the first segment is anything other than "documentation".
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, this.GetType()));
		}


		/// <summary>
		/// Summarises only the six main modes, leaving out conditions and chart details. A new
		/// element gives "Ins: default, Upd: default, Del: default, Dis: default, Exp: default,
		/// Cht: default".
		/// </summary>
		public override string ToString()
		{
			return string.Format(CultureInfo.CurrentCulture, "Ins: {0}, Upd: {1}, Del: {2}, Dis: {3}, Exp: {4}, Cht: {5}", Insert, Update, Delete, Display, Export, Chart);
		}
	}
}
