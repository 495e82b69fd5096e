/*
 * Holds the naming templates for generated objects in a pattern instance's work-with settings,
 * each paired with a flag that records whether it still has its default value. Initialize fills
 * every template and sets every flag; a property setter replaces one value and clears its flag.
 * LoadFrom reads values and flags from a PatternInstanceElement of type "Prefixs". SaveTo writes
 * back only values that are neither default nor null, between setting and resetting a serializing
 * marker. Settings is reached through Parent, which owning code must assign through the internal
 * setter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Artech.Common.Properties;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Objects;
using SyriVia.Patterns.PXTools;

namespace SyriVia.Patterns.PXWorkWith
{
	public class SettingsPrefixsElement:IPXWorkWithSettingsElement
	{
		/// <summary>
		/// Set to "&lt;Unknown&gt;" by Initialize and to the element's name by LoadFrom; Clone does
		/// not copy it, so a clone reports "&lt;Unknown&gt;".
		/// </summary>
		protected string m_ElementName;
		/// <summary>
		/// Holds one of the strings in NamingConventionValue; the default "Prefix" equals
		/// NamingConventionValue.Prefix.
		/// </summary>
		private string m_NamingConvention;
		/// <summary>
		/// Each m_Is…Default flag stays true until a setter or LoadFrom clears it; while it is
		/// true, SaveTo leaves that attribute unwritten.
		/// </summary>
		private bool m_IsNamingConventionDefault;
		private string m_View;
		private bool m_IsViewDefault;
		private string m_Selection;
		private bool m_IsSelectionDefault;
		private string m_Query;
		private bool m_IsQueryDefault;
		private string m_Component;
		private bool m_IsComponentDefault;
		private string m_Controller;
		private bool m_IsControllerDefault;
		private string m_Prompt;
		private bool m_IsPromptDefault;
		private string m_Tabular;
		private bool m_IsTabularDefault;
		private string m_Export;
		private bool m_IsExportDefault;
		private string m_Chart;
		private bool m_IsChartDefault;
		private string m_Popup;
		private bool m_IsPopupDefault;
		private string m_WebPanel;
		private bool m_IsWebPanelDefault;
		private string m_PXWWSmartDevice;
		private bool m_IsPXWWSmartDeviceDefault;
		private string m_PXFlowController;
		private bool m_IsPXFlowControllerDefault;
		private string m_Add;
		private bool m_IsAddDefault;
		private string m_Update;
		private bool m_IsUpdateDefault;
		private string m_Delete;
		private bool m_IsDeleteDefault;
		private string m_Move;
		private bool m_IsMoveDefault;
		private string m_Return;
		private bool m_IsReturnDefault;
		/// <summary>
		/// Only code in this assembly can assign it; Settings and the interface Parent both read
		/// it, so Settings fails with a NullReferenceException until it is set.
		/// </summary>
		private PXWorkWithSettings m_Parent;
		/// <summary>
		/// Copied from the element on both LoadFrom and SaveTo, so it reflects the last element
		/// this object was read from or written to.
		/// </summary>
		private string m_InternalPath;
		public SettingsPrefixsElement()
		{
			// Initialize runs here so a new instance starts with every template at its default and
			// every flag true.
			Initialize();
		}

		/// <summary>
		/// Resets ElementName, all values and all flags, but leaves Parent and InternalPath
		/// untouched; LoadFrom calls it before reading so attributes from an earlier load cannot
		/// remain.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_NamingConvention = "Prefix";
			m_IsNamingConventionDefault = true;
			m_View = "Vw<Object>";
			m_IsViewDefault = true;
			m_Selection = "WW<Object>";
			m_IsSelectionDefault = true;
			m_Query = "Qy<Object>";
			m_IsQueryDefault = true;
			m_Component = "Cm<Object>";
			m_IsComponentDefault = true;
			m_Controller = "Ct<Object>";
			m_IsControllerDefault = true;
			m_Prompt = "Pr<Object>";
			m_IsPromptDefault = true;
			m_Tabular = "Tb<Object>";
			m_IsTabularDefault = true;
			m_Export = "Ex<Object>";
			m_IsExportDefault = true;
			m_Chart = "Ch<Object>";
			m_IsChartDefault = true;
			m_Popup = "Pu<Object>";
			m_IsPopupDefault = true;
			m_WebPanel = "Wb<Object>";
			m_IsWebPanelDefault = true;
			m_PXWWSmartDevice = "SDWorkWith<Object>";
			m_IsPXWWSmartDeviceDefault = true;
			m_PXFlowController = "PXFlowController<Object>";
			m_IsPXFlowControllerDefault = true;
			m_Add = "Add<Object>";
			m_IsAddDefault = true;
			m_Update = "Upd<Object>";
			m_IsUpdateDefault = true;
			m_Delete = "Dlt<Object>";
			m_IsDeleteDefault = true;
			m_Move = "Mov<Object>";
			m_IsMoveDefault = true;
			m_Return = "Ret<Object>";
			m_IsReturnDefault = true;
		}
		public PXWorkWithSettings Settings
		{
			get
			{
				// This element stores no settings of its own; the parent is cast to the interface
				// so that the parent's interface implementation of Settings is used.
				return ((IPXWorkWithSettingsElement)(Parent)).Settings;
			}
		}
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
		/// Exposes the typed parent through the interface so that callers walking the settings tree
		/// generically can move upward.
		/// </summary>
		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Parent
		{
			get { return Parent; }
		}
		internal string ElementName
		{
			get { return m_ElementName; }
		}
		public string NamingConvention
		{
			get { return m_NamingConvention; }
			// Any assignment clears the flag, even one that restores the default text. For
			// example, NamingConvention = "Prefix" sets m_IsNamingConventionDefault to false, so
			// SaveTo writes "Prefix" explicitly. No value is checked against
			// NamingConventionValue.
			set
			{
				m_NamingConvention = value;
				m_IsNamingConventionDefault = false;
			}
		}
		public string View
		{
			get { return m_View; }
			set
			{
				m_View = value;
				m_IsViewDefault = false;
			}
		}
		public string Selection
		{
			get { return m_Selection; }
			set
			{
				m_Selection = value;
				m_IsSelectionDefault = false;
			}
		}
		public string Query
		{
			get { return m_Query; }
			set
			{
				m_Query = value;
				m_IsQueryDefault = false;
			}
		}
		public string Component
		{
			get { return m_Component; }
			set
			{
				m_Component = value;
				m_IsComponentDefault = false;
			}
		}
		public string Controller
		{
			get { return m_Controller; }
			set
			{
				m_Controller = value;
				m_IsControllerDefault = false;
			}
		}
		public string Prompt
		{
			get { return m_Prompt; }
			set
			{
				m_Prompt = value;
				m_IsPromptDefault = false;
			}
		}
		public string Tabular
		{
			get { return m_Tabular; }
			set
			{
				m_Tabular = value;
				m_IsTabularDefault = false;
			}
		}
		public string Export
		{
			get { return m_Export; }
			set
			{
				m_Export = value;
				m_IsExportDefault = false;
			}
		}
		public string Chart
		{
			get { return m_Chart; }
			set
			{
				m_Chart = value;
				m_IsChartDefault = false;
			}
		}
		public string Popup
		{
			get { return m_Popup; }
			set
			{
				m_Popup = value;
				m_IsPopupDefault = false;
			}
		}
		public string WebPanel
		{
			get { return m_WebPanel; }
			set
			{
				m_WebPanel = value;
				m_IsWebPanelDefault = false;
			}
		}
		public string PXWWSmartDevice
		{
			get { return m_PXWWSmartDevice; }
			set
			{
				m_PXWWSmartDevice = value;
				m_IsPXWWSmartDeviceDefault = false;
			}
		}
		public string PXFlowController
		{
			get { return m_PXFlowController; }
			set
			{
				m_PXFlowController = value;
				m_IsPXFlowControllerDefault = false;
			}
		}
		public string Add
		{
			get { return m_Add; }
			set
			{
				m_Add = value;
				m_IsAddDefault = false;
			}
		}
		public string Update
		{
			get { return m_Update; }
			set
			{
				m_Update = value;
				m_IsUpdateDefault = false;
			}
		}
		public string Delete
		{
			get { return m_Delete; }
			set
			{
				m_Delete = value;
				m_IsDeleteDefault = false;
			}
		}
		public string Move
		{
			get { return m_Move; }
			set
			{
				m_Move = value;
				m_IsMoveDefault = false;
			}
		}
		public string Return
		{
			get { return m_Return; }
			set
			{
				m_Return = value;
				m_IsReturnDefault = false;
			}
		}
		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}
		/// <summary>
		/// Order matters: the null check comes first, and InternalPath is taken from the element
		/// before its type is checked. An element of the wrong type therefore still updates
		/// InternalPath before the exception is thrown.
		/// </summary>
		internal void LoadFrom(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
		{
			if ((null == element))
			{
				throw new ArgumentNullException("element");
			}
			InternalPath = element.InternalPath;
			if ((element.Type != "Prefixs"))
			{
				throw new Artech.Packages.Patterns.PatternInstanceException(string.Format("Objects of class \'{0}\' can only be loaded from elements of type \'{1}\'", this.GetType().FullName, "Prefixs"));
			}
			// This also overwrites ElementName, which is then replaced with the element's own name
			// on the next line.
			Initialize();
			m_ElementName = element.Name;
			// Each value is read together with its default flag, so a property that the element
			// reports as default keeps its flag set after loading and is skipped again by SaveTo.
			m_NamingConvention = element.Attributes.GetPropertyValue<string>("NamingConvention");
			m_IsNamingConventionDefault = element.Attributes.IsPropertyDefault("NamingConvention");
			m_View = element.Attributes.GetPropertyValue<string>("View");
			m_IsViewDefault = element.Attributes.IsPropertyDefault("View");
			m_Selection = element.Attributes.GetPropertyValue<string>("Selection");
			m_IsSelectionDefault = element.Attributes.IsPropertyDefault("Selection");
			m_Query = element.Attributes.GetPropertyValue<string>("Query");
			m_IsQueryDefault = element.Attributes.IsPropertyDefault("Query");
			m_Component = element.Attributes.GetPropertyValue<string>("Component");
			m_IsComponentDefault = element.Attributes.IsPropertyDefault("Component");
			m_Controller = element.Attributes.GetPropertyValue<string>("Controller");
			m_IsControllerDefault = element.Attributes.IsPropertyDefault("Controller");
			m_Prompt = element.Attributes.GetPropertyValue<string>("Prompt");
			m_IsPromptDefault = element.Attributes.IsPropertyDefault("Prompt");
			m_Tabular = element.Attributes.GetPropertyValue<string>("Tabular");
			m_IsTabularDefault = element.Attributes.IsPropertyDefault("Tabular");
			m_Export = element.Attributes.GetPropertyValue<string>("Export");
			m_IsExportDefault = element.Attributes.IsPropertyDefault("Export");
			m_Chart = element.Attributes.GetPropertyValue<string>("Chart");
			m_IsChartDefault = element.Attributes.IsPropertyDefault("Chart");
			m_Popup = element.Attributes.GetPropertyValue<string>("Popup");
			m_IsPopupDefault = element.Attributes.IsPropertyDefault("Popup");
			m_WebPanel = element.Attributes.GetPropertyValue<string>("WebPanel");
			m_IsWebPanelDefault = element.Attributes.IsPropertyDefault("WebPanel");
			m_PXWWSmartDevice = element.Attributes.GetPropertyValue<string>("PXWWSmartDevice");
			m_IsPXWWSmartDeviceDefault = element.Attributes.IsPropertyDefault("PXWWSmartDevice");
			m_PXFlowController = element.Attributes.GetPropertyValue<string>("PXFlowController");
			m_IsPXFlowControllerDefault = element.Attributes.IsPropertyDefault("PXFlowController");
			m_Add = element.Attributes.GetPropertyValue<string>("Add");
			m_IsAddDefault = element.Attributes.IsPropertyDefault("Add");
			m_Update = element.Attributes.GetPropertyValue<string>("Update");
			m_IsUpdateDefault = element.Attributes.IsPropertyDefault("Update");
			m_Delete = element.Attributes.GetPropertyValue<string>("Delete");
			m_IsDeleteDefault = element.Attributes.IsPropertyDefault("Delete");
			m_Move = element.Attributes.GetPropertyValue<string>("Move");
			m_IsMoveDefault = element.Attributes.IsPropertyDefault("Move");
			m_Return = element.Attributes.GetPropertyValue<string>("Return");
			m_IsReturnDefault = element.Attributes.IsPropertyDefault("Return");
		}
		/// <summary>
		/// Mirror of LoadFrom: it demands the same "Prefixs" element type, and it writes the same
		/// attribute names in the same order.
		/// </summary>
		internal void SaveTo(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
		{
			if ((null == element))
			{
				throw new ArgumentNullException("element");
			}
			if ((element.Type != "Prefixs"))
			{
				throw new Artech.Packages.Patterns.PatternInstanceException(string.Format("Objects of class \'{0}\' can only be saved to elements of type \'{1}\'", this.GetType().FullName, "Prefixs"));
			}
			// The target element is initialized before any attribute is written, so the writes
			// below start from that element's initialized state rather than from its previous
			// contents.
			element.Initialize();
			// The marker is set silently before the attribute writes and is reset silently at the
			// end, so it is present only while the writes below run.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			SaveAttribute(element, "NamingConvention", m_NamingConvention, m_IsNamingConventionDefault);
			SaveAttribute(element, "View", m_View, m_IsViewDefault);
			SaveAttribute(element, "Selection", m_Selection, m_IsSelectionDefault);
			SaveAttribute(element, "Query", m_Query, m_IsQueryDefault);
			SaveAttribute(element, "Component", m_Component, m_IsComponentDefault);
			SaveAttribute(element, "Controller", m_Controller, m_IsControllerDefault);
			SaveAttribute(element, "Prompt", m_Prompt, m_IsPromptDefault);
			SaveAttribute(element, "Tabular", m_Tabular, m_IsTabularDefault);
			SaveAttribute(element, "Export", m_Export, m_IsExportDefault);
			SaveAttribute(element, "Chart", m_Chart, m_IsChartDefault);
			SaveAttribute(element, "Popup", m_Popup, m_IsPopupDefault);
			SaveAttribute(element, "WebPanel", m_WebPanel, m_IsWebPanelDefault);
			SaveAttribute(element, "PXWWSmartDevice", m_PXWWSmartDevice, m_IsPXWWSmartDeviceDefault);
			SaveAttribute(element, "PXFlowController", m_PXFlowController, m_IsPXFlowControllerDefault);
			SaveAttribute(element, "Add", m_Add, m_IsAddDefault);
			SaveAttribute(element, "Update", m_Update, m_IsUpdateDefault);
			SaveAttribute(element, "Delete", m_Delete, m_IsDeleteDefault);
			SaveAttribute(element, "Move", m_Move, m_IsMoveDefault);
			SaveAttribute(element, "Return", m_Return, m_IsReturnDefault);
			// InternalPath is taken from the target only after all attributes have been written.
			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		/// <summary>
		/// Writes the attribute only when the value is both non-default and non-null. For example,
		/// with View = "Vw{0}", the flag is false and the value is non-null, so "View" is written.
		/// With View = null, the flag is also false, but nothing is written.
		/// </summary>
		private void SaveAttribute
			(Artech.Packages.Patterns.Objects.PatternInstanceElement element, string attName, Object attValue, bool isAttDefault)
		{
			if (((!(isAttDefault)) && (null != attValue)))
			{
				element.Attributes[attName] = attValue;
			}
		}
		/// <summary>
		/// Values are copied through the public setters, so every flag in the clone becomes false,
		/// even where the source still had its default. SaveTo on the clone therefore writes every
		/// non-null value. ElementName, Parent and InternalPath are not copied, so the clone has no
		/// parent until one is assigned.
		/// </summary>
		public SettingsPrefixsElement Clone()
		{
			SettingsPrefixsElement elementClone = new SettingsPrefixsElement();
			elementClone.NamingConvention = NamingConvention;
			elementClone.View = View;
			elementClone.Selection = Selection;
			elementClone.Query = Query;
			elementClone.Component = Component;
			elementClone.Controller = Controller;
			elementClone.Prompt = Prompt;
			elementClone.Tabular = Tabular;
			elementClone.Export = Export;
			elementClone.Chart = Chart;
			elementClone.Popup = Popup;
			elementClone.WebPanel = WebPanel;
			elementClone.PXWWSmartDevice = PXWWSmartDevice;
			elementClone.PXFlowController = PXFlowController;
			elementClone.Add = Add;
			elementClone.Update = Update;
			elementClone.Delete = Delete;
			elementClone.Move = Move;
			elementClone.Return = Return;
			return elementClone;
		}
		/// <summary>
		/// Interface form of Clone; it returns the same typed copy, seen as the interface.
		/// </summary>
		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Clone()
		{
			return Clone();
		}
		/// <summary>
		/// Resolves a path of child names that is relative to this element. An empty list means
		/// this element itself. Any non-empty list throws, and the message names its first segment;
		/// for example, ["X"] gives "Child 'X' not found in …".
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if ((0 == path.Count))
			{
				return this;
			}
			string elementName = path[0];
			// No subelements of type 'Prefixs' are available.
			throw new Artech.Packages.Patterns.PatternInstanceException(string.Format("Child \'{0}\' not found in \'{1}\'.", elementName, this.GetType()));
		}

		/// <summary>
		/// Returns the same fixed name that LoadFrom and SaveTo require as the element type.
		/// </summary>
		public override string ToString()
		{
			return "Prefixs";
		}
		#region NamingConvention Values
		/// <summary>
		/// The three string values that NamingConvention is expected to hold; they are plain
		/// constants, and neither the setter nor LoadFrom enforces them.
		/// </summary>
		public static class NamingConventionValue
		{
			public const string Prefix = "Prefix";
			public const string Suffix = "Suffix";
			public const string FormatString = "FormatString";
		}
		#endregion
	}
}
