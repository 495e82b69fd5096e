/*
 * Three settings classes mirror the ExportAction, SearchAction and CancelAction elements of a
 * pattern instance, each owned by a SettingsStandardActionsElement parent. Every property is held
 * as a value field plus an Is...Default flag: Initialize sets both, public setters clear the flag,
 * and LoadFrom copies value and flag from a PatternInstanceElement's attributes. SaveTo runs the
 * reverse path, writing only the attributes whose flag is false and whose value is non-null.
 * LoadFrom and SaveTo reject any element whose Type is not the class's own type string. Settings
 * is reached through Parent, so Parent must be assigned before Settings is read.
 */
using System;
using System.Collections.Generic;
using Artech.Common.Properties;
using System.Globalization;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns;

namespace SyriVia.Patterns.PXWorkWith
{
	/// <summary>
	/// Holds the ExportAction settings: the shared button properties, plus Template, StartRow and
	/// StartColumn, which the other two classes lack.
	/// </summary>
	public class SettingsExportActionElement : IPXWorkWithSettingsElement {
		/// <summary>
		/// Stays "&lt;Unknown&gt;" until LoadFrom copies element.Name into it; ToString returns it.
		/// </summary>
		protected string m_ElementName;

		/// <summary>
		/// Each value field pairs with the flag below it; a true flag means the value was never set
		/// explicitly, so SaveTo leaves that attribute unwritten.
		/// </summary>
		private string m_Caption;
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
		private string m_Template;
		private bool m_IsTemplateDefault;
		private string m_StartRow;
		private bool m_IsStartRowDefault;
		private string m_StartColumn;
		private bool m_IsStartColumnDefault;
		private bool m_PreProgrammed;
		private bool m_IsPreProgrammedDefault;

		/// <summary>
		/// Assigned only through the internal Parent setter; Clone does not carry it over.
		/// </summary>
		private SettingsStandardActionsElement m_Parent;

		/// <summary>
		/// Refreshed from the element's InternalPath on both LoadFrom and SaveTo.
		/// </summary>
		private string m_InternalPath;

		public SettingsExportActionElement()
		{
			Initialize();
		}

		/// <summary>
		/// Sets every string to "", DefaultMode and PreProgrammed to true, and every Is...Default
		/// flag to true. A fresh instance therefore writes nothing in SaveTo until a setter is
		/// used.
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
			m_Template = "";
			m_IsTemplateDefault = true;
			m_StartRow = "";
			m_IsStartRowDefault = true;
			m_StartColumn = "";
			m_IsStartColumnDefault = true;
			m_PreProgrammed = true;
			m_IsPreProgrammedDefault = true;
		}

		/// <summary>
		/// Delegates to Parent, so reading this while Parent is null throws a
		/// NullReferenceException.
		/// </summary>
		public PXWorkWithSettings Settings
		{
			get
			{
				return Parent.Settings;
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

		/// <summary>
		/// Explicit interface member that exposes the same parent, typed as the interface.
		/// </summary>
		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Parent
		{
			get { return Parent; }
		}

		internal string ElementName
		{
			get
			{
				return m_ElementName;
			}
		}
		/// <summary>
		/// Every setter clears its default flag, even when the value equals the default. For
		/// example, setting Caption = "" still makes SaveTo write Caption as "".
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
		public string Template
		{
			get
			{
				return m_Template;
			}
			set
			{
				m_Template = value;
				m_IsTemplateDefault = false;
			}
		}
		public string StartRow
		{
			get
			{
				return m_StartRow;
			}
			set
			{
				m_StartRow = value;
				m_IsStartRowDefault = false;
			}
		}
		public string StartColumn
		{
			get
			{
				return m_StartColumn;
			}
			set
			{
				m_StartColumn = value;
				m_IsStartColumnDefault = false;
			}
		}
		public bool PreProgrammed
		{
			get
			{
				return m_PreProgrammed;
			}
			set
			{
				m_PreProgrammed = value;
				m_IsPreProgrammedDefault = false;
			}
		}

		/// <summary>
		/// The setter is internal, so outside this assembly the path only changes through LoadFrom
		/// or SaveTo.
		/// </summary>
		public string InternalPath {
			get {
				return m_InternalPath;
			}
			internal set {
				m_InternalPath = value;
			}
		}

		/// <summary>
		/// Checks the element's Type, resets through Initialize, then copies the name and each
		/// attribute's value and default flag.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element) {
			InternalPath = element.InternalPath;
			if (element == null) {
				throw new ArgumentNullException("element");
			}
			if (element.Type != "ExportAction") {
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "ExportAction"));
			}
			// Reset so that nothing from an earlier state survives before the attributes are
			// copied.
			Initialize();

			m_ElementName = element.Name;

			// Value and flag are read independently, so a property can hold the element's
			// effective value while still being marked default, and SaveTo will not write it back.
			m_Caption = element.Attributes.GetPropertyValue<string>("Caption");
			m_IsCaptionDefault = element.Attributes.IsPropertyDefault("Caption");
			m_Tooltip = element.Attributes.GetPropertyValue<string>("Tooltip");
			m_IsTooltipDefault = element.Attributes.IsPropertyDefault("Tooltip");
			m_Image = element.Attributes.GetPropertyValue<string>("Image");
			m_IsImageDefault = element.Attributes.IsPropertyDefault("Image");
			m_DisabledImage = element.Attributes.GetPropertyValue<string>("DisabledImage");
			m_IsDisabledImageDefault = element.Attributes.IsPropertyDefault("DisabledImage");
			// Bool attributes are read as bool; DefaultMode and PreProgrammed take whatever the
			// element reports, not the true set by Initialize.
			m_DefaultMode = element.Attributes.GetPropertyValue<bool>("DefaultMode");
			m_IsDefaultModeDefault = element.Attributes.IsPropertyDefault("DefaultMode");
			m_ButtonClass = element.Attributes.GetPropertyValue<string>("ButtonClass");
			m_IsButtonClassDefault = element.Attributes.IsPropertyDefault("ButtonClass");
			m_Template = element.Attributes.GetPropertyValue<string>("Template");
			m_IsTemplateDefault = element.Attributes.IsPropertyDefault("Template");
			m_StartRow = element.Attributes.GetPropertyValue<string>("StartRow");
			m_IsStartRowDefault = element.Attributes.IsPropertyDefault("StartRow");
			m_StartColumn = element.Attributes.GetPropertyValue<string>("StartColumn");
			m_IsStartColumnDefault = element.Attributes.IsPropertyDefault("StartColumn");
			m_PreProgrammed = element.Attributes.GetPropertyValue<bool>("PreProgrammed");
			m_IsPreProgrammedDefault = element.Attributes.IsPropertyDefault("PreProgrammed");

		}

		/// <summary>
		/// Writes the explicitly set properties onto the element after validating it and resetting
		/// it with its own Initialize.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element) {
			if (element == null) {
				throw new ArgumentNullException("element");
			}
			if (element.Type != "ExportAction") {
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "ExportAction"));
			}

			element.Initialize();
			// Marks the element as serializing while attributes are assigned; the marker is set
			// and cleared with the Silent calls around the writes.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			// Each call goes through SaveAttribute, so default-flagged properties are skipped and
			// the element keeps its own value for them.
			SaveAttribute(element, "Caption", m_Caption, m_IsCaptionDefault);
			SaveAttribute(element, "Tooltip", m_Tooltip, m_IsTooltipDefault);
			SaveAttribute(element, "Image", m_Image, m_IsImageDefault);
			SaveAttribute(element, "DisabledImage", m_DisabledImage, m_IsDisabledImageDefault);
			SaveAttribute(element, "DefaultMode", m_DefaultMode, m_IsDefaultModeDefault);
			SaveAttribute(element, "ButtonClass", m_ButtonClass, m_IsButtonClassDefault);
			SaveAttribute(element, "Template", m_Template, m_IsTemplateDefault);
			SaveAttribute(element, "StartRow", m_StartRow, m_IsStartRowDefault);
			SaveAttribute(element, "StartColumn", m_StartColumn, m_IsStartColumnDefault);
			SaveAttribute(element, "PreProgrammed", m_PreProgrammed, m_IsPreProgrammedDefault);
			// Taken after the writes, so the path reflects the element as saved.
			InternalPath = element.InternalPath;

			// Clears the serializing marker set at the start of this method.
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		/// <summary>
		/// Writes only when the flag is false and the value is non-null. Bool values arrive boxed
		/// and are never null, so for them the flag alone decides; a string set to null is skipped
		/// even though its flag is false.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault) {
			if (!isAttDefault && attValue != null) {
				element.Attributes[attName] = attValue;
			}
		}

		/// <summary>
		/// Copies the ten public properties through their setters. Every flag in the copy is
		/// therefore false, and its SaveTo writes all ten values. ElementName stays
		/// "&lt;Unknown&gt;" and Parent and InternalPath stay null.
		/// </summary>
		public SettingsExportActionElement Clone()
		{
			return new SettingsExportActionElement() {
				Caption = Caption,
				Tooltip = Tooltip,
				Image = Image,
				DisabledImage = DisabledImage,
				DefaultMode = DefaultMode,
				ButtonClass = ButtonClass,
				Template = Template,
				StartRow = StartRow,
				StartColumn = StartColumn,
				PreProgrammed = PreProgrammed };
		}

		/// <summary>
		/// Satisfies the interface by returning the typed copy.
		/// </summary>
		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// Path resolution ends here because this element has no children. An empty path returns
		/// this; any other path throws, naming its first segment. For example, ["Foo"] gives "Child
		/// 'Foo' not found in '…SettingsExportActionElement'."
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}
			else
			{
				string childName = path[0];
				throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, GetType()));
			}
		}
		/// <summary>
		/// Shows the element name, which reads "&lt;Unknown&gt;" for instances never loaded.
		/// </summary>
		public override string ToString()
		{
			return string.Format(CultureInfo.CurrentCulture, "{0}", ElementName);
		}

	}
	/// <summary>
	/// Holds the SearchAction settings, with the same value-plus-flag scheme as
	/// SettingsExportActionElement but a smaller set of six properties.
	/// </summary>
	public class SettingsSearchActionElement : IPXWorkWithSettingsElement {
		protected string m_ElementName;

		private string m_Caption;
		private bool m_IsCaptionDefault;
		private string m_Tooltip;
		private bool m_IsTooltipDefault;
		private string m_Image;
		private bool m_IsImageDefault;
		/// <summary>
		/// RememberImage appears only in this class; it is loaded, saved and cloned like the other
		/// strings.
		/// </summary>
		private string m_RememberImage;
		private bool m_IsRememberImageDefault;
		private string m_ButtonClass;
		private bool m_IsButtonClassDefault;
		private bool m_PreProgrammed;
		private bool m_IsPreProgrammedDefault;

		private SettingsStandardActionsElement m_Parent;

		private string m_InternalPath;

		public SettingsSearchActionElement()
		{
			Initialize();
		}

		/// <summary>
		/// Strings start as "" and PreProgrammed as true, all flagged default.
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
			m_RememberImage = "";
			m_IsRememberImageDefault = true;
			m_ButtonClass = "";
			m_IsButtonClassDefault = true;
			m_PreProgrammed = true;
			m_IsPreProgrammedDefault = true;
		}

		/// <summary>
		/// Same delegation as the export class; Parent must be set first.
		/// </summary>
		public PXWorkWithSettings Settings
		{
			get
			{
				return Parent.Settings;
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

		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Parent
		{
			get { return Parent; }
		}

		internal string ElementName
		{
			get
			{
				return m_ElementName;
			}
		}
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
		/// <summary>
		/// As with every setter here, assignment clears the flag so SaveTo will write the value.
		/// </summary>
		public string RememberImage
		{
			get
			{
				return m_RememberImage;
			}
			set
			{
				m_RememberImage = value;
				m_IsRememberImageDefault = false;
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
		public bool PreProgrammed
		{
			get
			{
				return m_PreProgrammed;
			}
			set
			{
				m_PreProgrammed = value;
				m_IsPreProgrammedDefault = false;
			}
		}

		public string InternalPath {
			get {
				return m_InternalPath;
			}
			internal set {
				m_InternalPath = value;
			}
		}

		/// <summary>
		/// Same sequence as the export loader, but it accepts only elements whose Type is
		/// "SearchAction".
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element) {
			InternalPath = element.InternalPath;
			if (element == null) {
				throw new ArgumentNullException("element");
			}
			if (element.Type != "SearchAction") {
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "SearchAction"));
			}
			Initialize();

			m_ElementName = element.Name;

			// Copies each of the six attributes with its default flag, in the same order used by
			// SaveTo.
			m_Caption = element.Attributes.GetPropertyValue<string>("Caption");
			m_IsCaptionDefault = element.Attributes.IsPropertyDefault("Caption");
			m_Tooltip = element.Attributes.GetPropertyValue<string>("Tooltip");
			m_IsTooltipDefault = element.Attributes.IsPropertyDefault("Tooltip");
			m_Image = element.Attributes.GetPropertyValue<string>("Image");
			m_IsImageDefault = element.Attributes.IsPropertyDefault("Image");
			m_RememberImage = element.Attributes.GetPropertyValue<string>("RememberImage");
			m_IsRememberImageDefault = element.Attributes.IsPropertyDefault("RememberImage");
			m_ButtonClass = element.Attributes.GetPropertyValue<string>("ButtonClass");
			m_IsButtonClassDefault = element.Attributes.IsPropertyDefault("ButtonClass");
			m_PreProgrammed = element.Attributes.GetPropertyValue<bool>("PreProgrammed");
			m_IsPreProgrammedDefault = element.Attributes.IsPropertyDefault("PreProgrammed");

		}

		/// <summary>
		/// Writes the six properties onto a "SearchAction" element, skipping default-flagged or
		/// null ones.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element) {
			if (element == null) {
				throw new ArgumentNullException("element");
			}
			if (element.Type != "SearchAction") {
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "SearchAction"));
			}

			element.Initialize();
			// The serializing marker brackets the attribute writes, as in the other SaveTo
			// methods.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			SaveAttribute(element, "Caption", m_Caption, m_IsCaptionDefault);
			SaveAttribute(element, "Tooltip", m_Tooltip, m_IsTooltipDefault);
			SaveAttribute(element, "Image", m_Image, m_IsImageDefault);
			SaveAttribute(element, "RememberImage", m_RememberImage, m_IsRememberImageDefault);
			SaveAttribute(element, "ButtonClass", m_ButtonClass, m_IsButtonClassDefault);
			SaveAttribute(element, "PreProgrammed", m_PreProgrammed, m_IsPreProgrammedDefault);
			InternalPath = element.InternalPath;

			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		/// <summary>
		/// Same filter as the other classes: no flag cleared and non-null value, or no write.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault) {
			if (!isAttDefault && attValue != null) {
				element.Attributes[attName] = attValue;
			}
		}

		/// <summary>
		/// The copy has all six flags cleared by the setters; name, parent and path are not copied.
		/// </summary>
		public SettingsSearchActionElement Clone()
		{
			return new SettingsSearchActionElement() {
				Caption = Caption,
				Tooltip = Tooltip,
				Image = Image,
				RememberImage = RememberImage,
				ButtonClass = ButtonClass,
				PreProgrammed = PreProgrammed };
		}

		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// Has no children, so only an empty path resolves.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}
			else
			{
				string childName = path[0];
				throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, GetType()));
			}
		}
		/// <summary>
		/// Returns ElementName as is.
		/// </summary>
		public override string ToString()
		{
			return string.Format(CultureInfo.CurrentCulture, "{0}", ElementName);
		}

	}
	/// <summary>
	/// Holds the CancelAction settings: the shared button properties plus IgnoreGXObject and
	/// SetCallerCancelFlag.
	/// </summary>
	public class SettingsCancelActionElement : IPXWorkWithSettingsElement {
		protected string m_ElementName;

		private string m_Caption;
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
		private bool m_PreProgrammed;
		private bool m_IsPreProgrammedDefault;
		/// <summary>
		/// The only bool in these classes that Initialize starts as false; SetCallerCancelFlag
		/// starts as true.
		/// </summary>
		private bool m_IgnoreGXObject;
		private bool m_IsIgnoreGXObjectDefault;
		private bool m_SetCallerCancelFlag;
		private bool m_IsSetCallerCancelFlagDefault;

		private SettingsStandardActionsElement m_Parent;

		private string m_InternalPath;

		public SettingsCancelActionElement()
		{
			Initialize();
		}

		/// <summary>
		/// Nine value and flag pairs are reset here; leaving one out would let a stale value
		/// survive a LoadFrom.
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
			m_PreProgrammed = true;
			m_IsPreProgrammedDefault = true;
			m_IgnoreGXObject = false;
			m_IsIgnoreGXObjectDefault = true;
			m_SetCallerCancelFlag = true;
			m_IsSetCallerCancelFlagDefault = true;
		}

		/// <summary>
		/// Requires Parent, as in the other classes.
		/// </summary>
		public PXWorkWithSettings Settings
		{
			get
			{
				return Parent.Settings;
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

		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Parent
		{
			get { return Parent; }
		}

		internal string ElementName
		{
			get
			{
				return m_ElementName;
			}
		}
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
		public bool PreProgrammed
		{
			get
			{
				return m_PreProgrammed;
			}
			set
			{
				m_PreProgrammed = value;
				m_IsPreProgrammedDefault = false;
			}
		}
		/// <summary>
		/// Setting IgnoreGXObject to false still clears the flag, so SaveTo writes false explicitly
		/// instead of leaving the element's default.
		/// </summary>
		public bool IgnoreGXObject
		{
			get
			{
				return m_IgnoreGXObject;
			}
			set
			{
				m_IgnoreGXObject = value;
				m_IsIgnoreGXObjectDefault = false;
			}
		}
		/// <summary>
		/// Same pattern: an explicit true is written even though it matches the Initialize value.
		/// </summary>
		public bool SetCallerCancelFlag
		{
			get
			{
				return m_SetCallerCancelFlag;
			}
			set
			{
				m_SetCallerCancelFlag = value;
				m_IsSetCallerCancelFlagDefault = false;
			}
		}

		public string InternalPath {
			get {
				return m_InternalPath;
			}
			internal set {
				m_InternalPath = value;
			}
		}

		/// <summary>
		/// Accepts only "CancelAction" elements, then resets and copies the name and nine
		/// attributes.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element) {
			InternalPath = element.InternalPath;
			if (element == null) {
				throw new ArgumentNullException("element");
			}
			if (element.Type != "CancelAction") {
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "CancelAction"));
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
			m_PreProgrammed = element.Attributes.GetPropertyValue<bool>("PreProgrammed");
			m_IsPreProgrammedDefault = element.Attributes.IsPropertyDefault("PreProgrammed");
			// The two cancel-specific bools are read with their flags like the rest.
			m_IgnoreGXObject = element.Attributes.GetPropertyValue<bool>("IgnoreGXObject");
			m_IsIgnoreGXObjectDefault = element.Attributes.IsPropertyDefault("IgnoreGXObject");
			m_SetCallerCancelFlag = element.Attributes.GetPropertyValue<bool>("SetCallerCancelFlag");
			m_IsSetCallerCancelFlagDefault = element.Attributes.IsPropertyDefault("SetCallerCancelFlag");

		}

		/// <summary>
		/// Writes the nine properties onto a "CancelAction" element through SaveAttribute.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element) {
			if (element == null) {
				throw new ArgumentNullException("element");
			}
			if (element.Type != "CancelAction") {
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "CancelAction"));
			}

			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			SaveAttribute(element, "Caption", m_Caption, m_IsCaptionDefault);
			SaveAttribute(element, "Tooltip", m_Tooltip, m_IsTooltipDefault);
			SaveAttribute(element, "Image", m_Image, m_IsImageDefault);
			SaveAttribute(element, "DisabledImage", m_DisabledImage, m_IsDisabledImageDefault);
			SaveAttribute(element, "DefaultMode", m_DefaultMode, m_IsDefaultModeDefault);
			SaveAttribute(element, "ButtonClass", m_ButtonClass, m_IsButtonClassDefault);
			SaveAttribute(element, "PreProgrammed", m_PreProgrammed, m_IsPreProgrammedDefault);
			// The two cancel-specific attributes are written last, after the shared ones.
			SaveAttribute(element, "IgnoreGXObject", m_IgnoreGXObject, m_IsIgnoreGXObjectDefault);
			SaveAttribute(element, "SetCallerCancelFlag", m_SetCallerCancelFlag, m_IsSetCallerCancelFlagDefault);
			InternalPath = element.InternalPath;

			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		/// <summary>
		/// A boxed bool passes the null test, so for IgnoreGXObject and SetCallerCancelFlag only
		/// the flag matters.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault) {
			if (!isAttDefault && attValue != null) {
				element.Attributes[attName] = attValue;
			}
		}

		/// <summary>
		/// Copies all nine public properties, leaving every flag in the copy false.
		/// </summary>
		public SettingsCancelActionElement Clone()
		{
			return new SettingsCancelActionElement() {
				Caption = Caption,
				Tooltip = Tooltip,
				Image = Image,
				DisabledImage = DisabledImage,
				DefaultMode = DefaultMode,
				ButtonClass = ButtonClass,
				PreProgrammed = PreProgrammed,
				IgnoreGXObject = IgnoreGXObject,
				SetCallerCancelFlag = SetCallerCancelFlag };
		}

		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// Any non-empty path throws a PatternInstanceException naming its first segment.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}
			else
			{
				string childName = path[0];
				throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, GetType()));
			}
		}
		/// <summary>
		/// Shows the loaded element name, or "&lt;Unknown&gt;" before any load.
		/// </summary>
		public override string ToString()
		{
			return string.Format(CultureInfo.CurrentCulture, "{0}", ElementName);
		}

	}
}
