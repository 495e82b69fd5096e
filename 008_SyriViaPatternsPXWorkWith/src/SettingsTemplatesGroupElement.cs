/*
 * Groups up to nine template settings under one named group and maps them to and from a pattern
 * instance element of type TemplatesGroup. LoadFrom creates a child settings object for each child
 * element it recognizes by name and attaches it through the matching property. That setter also
 * points the child's Parent back at this group, so the child can reach Settings. SaveTo writes the
 * group name and then one child element for each non-null template, in a fixed order. Clone copies
 * the tree deeply, and GetElement walks a path of child names down to a single template setting.
 */
using System;
using System.Collections.Generic;

using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Descriptors;
using Artech.Architecture.UI.Framework;
using Artech.Architecture.Common.Services;
using Artech.Architecture.Common;
using Artech.Common.Framework.Commands;
using Artech.Packages.Patterns;
using Artech.Common.Controls;
using Artech.Architecture.UI.Framework.Services;
using Artech.Packages.Patterns.Objects;
using Artech.Genexus.Common.Types;
using Artech.Architecture.BL.Framework;
using Artech.Common.Helpers;
using Artech.Architecture.UI.Framework.Packages;
using Artech.Genexus.Common.Objects;

using Artech.Genexus.Common;
using Artech.Patterns.WorkWithDevices;
using Artech.Udm.Framework;

namespace SyriVia.Patterns.PXWorkWith
{
	#region [SettingsTemplatesGroupElement]
	public class SettingsTemplatesGroupElement : IPXWorkWithSettingsElement
	{
		#region [SettingsTemplatesGroupElement.MemberVariables]
		protected string m_ElementName;
		string m_Name;
		bool m_IsNameDefault;
		/// <summary>
		/// Template slots; each one is null until it is loaded or assigned, and a null slot is
		/// neither saved nor cloned.
		/// </summary>
		SettingsTemplateSelectionElement m_SelectionTemplate;
		SettingsTemplateWebSmartDeviceElement m_TransactionTemplate;
		SettingsTemplateViewElement m_ViewTemplate;
		SettingsTemplateWebSmartDeviceElement m_TabTabularTemplate;
		SettingsTemplateSelectionElement m_TabGridTemplate;
		SettingsTemplateWebPanelElement m_PromptTemplate;
		SettingsTemplateWebPanelElement m_ExportExcelTemplate;
		SettingsTemplateWebPanelElement m_ChartTemplate;
		SettingsTemplateWebPanelElement m_BusinessComponentTemplate;
		SettingsTemplatesElement m_Parent;
		#endregion

		#region [SettingsTemplatesGroupElement.Internals]
		string m_InternalPath;
		#endregion

		#region [SettingsTemplatesGroupElement.Constructors]
		public SettingsTemplatesGroupElement()
		{
			this.Initialize();
		}

		/// <summary>
		/// Setting the name through the property marks it non-default, so SaveTo will write it.
		/// </summary>
		public SettingsTemplatesGroupElement(string name)
		{
			this.Initialize();
			this.Name = name;
		}
		#endregion

		#region [SettingsTemplatesGroupElement.Initialize]
		/// <summary>
		/// Clears the name to empty and every template slot to null; Parent and InternalPath are
		/// left as they are.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_Name = "";
			m_IsNameDefault = true;
			m_SelectionTemplate = null;
			m_TransactionTemplate = null;
			m_ViewTemplate = null;
			m_TabTabularTemplate = null;
			m_TabGridTemplate = null;
			m_PromptTemplate = null;
			m_ExportExcelTemplate = null;
			m_ChartTemplate = null;
			m_BusinessComponentTemplate = null;
		}
		#endregion

		#region [SettingsTemplatesGroupElement.Accessors]
		public PXWorkWithSettings Settings
		{
			// Goes through the interface view of Parent to reach Settings, so Parent must be set;
			// templates beneath the group reach the model through this.
			get
			{ return ((IPXWorkWithSettingsElement)Parent).Settings; }
		}

		public SettingsTemplatesElement Parent
		{
			get
			{ return m_Parent; }
			internal set
			{ m_Parent = value; }
		}

		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Parent
		{
			get
			{ return Parent; }
		}

		internal string ElementName
		{ get { return m_ElementName; } }

		public string Name
		{
			get
			{ return m_Name; }
			// Any assignment, even of the same value or an empty string, marks the name as set
			// explicitly.
			set
			{ m_Name = value; m_IsNameDefault = false; }
		}

		public SettingsTemplateSelectionElement SelectionTemplate
		{
			get
			{ return m_SelectionTemplate; }
			// Each template setter also sets the child's Parent to this group, which the child
			// needs to reach Settings and resolve its web panel. The value is dereferenced, so
			// these setters expect a non-null child.
			set
			{ m_SelectionTemplate = value; m_SelectionTemplate.Parent = this; }
		}

		public SettingsTemplateWebSmartDeviceElement TransactionTemplate
		{
			get
			{ return m_TransactionTemplate; }
			set
			{ m_TransactionTemplate = value; m_TransactionTemplate.Parent = this; }
		}

		public SettingsTemplateViewElement ViewTemplate
		{
			get
			{ return m_ViewTemplate; }
			set
			{ m_ViewTemplate = value; m_ViewTemplate.Parent = this; }
		}

		public SettingsTemplateWebSmartDeviceElement TabTabularTemplate
		{
			get
			{ return m_TabTabularTemplate; }
			set
			{ m_TabTabularTemplate = value; m_TabTabularTemplate.Parent = this; }
		}

		public SettingsTemplateSelectionElement TabGridTemplate
		{
			get
			{ return m_TabGridTemplate; }
			set
			{ m_TabGridTemplate = value; m_TabGridTemplate.Parent = this; }
		}

		public SettingsTemplateWebPanelElement PromptTemplate
		{
			get
			{ return m_PromptTemplate; }
			set
			{ m_PromptTemplate = value; m_PromptTemplate.Parent = this; }
		}

		public SettingsTemplateWebPanelElement ExportExcelTemplate
		{
			get
			{ return m_ExportExcelTemplate; }
			set
			{ m_ExportExcelTemplate = value; m_ExportExcelTemplate.Parent = this; }
		}

		public SettingsTemplateWebPanelElement ChartTemplate
		{
			get
			{ return m_ChartTemplate; }
			set
			{ m_ChartTemplate = value; m_ChartTemplate.Parent = this; }
		}

		public SettingsTemplateWebPanelElement BusinessComponentTemplate
		{
			get
			{ return m_BusinessComponentTemplate; }
			set
			{ m_BusinessComponentTemplate = value; m_BusinessComponentTemplate.Parent = this; }
		}

		public string InternalPath
		{
			get
			{ return m_InternalPath; }
			internal set
			{ m_InternalPath = value; }
		}
		#endregion

		#region [SettingsTemplatesGroupElement.LoadFrom]
		internal void LoadFrom(PatternInstanceElement element)
		{
			#region [SettingsTemplatesGroupElement.LoadFrom.Internals]
			this.InternalPath = element.InternalPath;
			#endregion
			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "TemplatesGroup")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "TemplatesGroup"));
			// Initialize runs after InternalPath is taken, so the path survives while templates
			// from any earlier load are dropped before the children are read.
			this.Initialize();
			m_ElementName = element.Name;
			m_Name = element.Attributes.GetPropertyValue<string>("Name");
			m_IsNameDefault = element.Attributes.IsPropertyDefault("Name");
			// Children are matched by element name, not by type. A name outside these cases is
			// ignored, and a repeated name replaces the earlier template because the setter
			// overwrites the slot.
			foreach (PatternInstanceElement e in element.Children)
			{
				switch (e.Name)
				{
				case "SelectionTemplate":
					SettingsTemplateSelectionElement m_TmpSelectionTemplateElement;
					m_TmpSelectionTemplateElement = new SettingsTemplateSelectionElement();
					// The child is fully loaded before it is attached; its own LoadFrom checks the
					// child element's type and throws on a mismatch, which aborts loading the
					// whole group.
					m_TmpSelectionTemplateElement.LoadFrom(e);
					this.SelectionTemplate = m_TmpSelectionTemplateElement;
					break;
				case "TransactionTemplate":
					SettingsTemplateWebSmartDeviceElement m_TmpTransactionTemplateElement;
					m_TmpTransactionTemplateElement = new SettingsTemplateWebSmartDeviceElement();
					m_TmpTransactionTemplateElement.LoadFrom(e);
					this.TransactionTemplate = m_TmpTransactionTemplateElement;
					break;
				case "ViewTemplate":
					SettingsTemplateViewElement m_TmpViewTemplateElement;
					m_TmpViewTemplateElement = new SettingsTemplateViewElement();
					m_TmpViewTemplateElement.LoadFrom(e);
					this.ViewTemplate = m_TmpViewTemplateElement;
					break;
				case "TabTabularTemplate":
					SettingsTemplateWebSmartDeviceElement m_TmpTabTabularTemplateElement;
					m_TmpTabTabularTemplateElement = new SettingsTemplateWebSmartDeviceElement();
					m_TmpTabTabularTemplateElement.LoadFrom(e);
					this.TabTabularTemplate = m_TmpTabTabularTemplateElement;
					break;
				case "TabGridTemplate":
					SettingsTemplateSelectionElement m_TmpTabGridTemplateElement;
					m_TmpTabGridTemplateElement = new SettingsTemplateSelectionElement();
					m_TmpTabGridTemplateElement.LoadFrom(e);
					this.TabGridTemplate = m_TmpTabGridTemplateElement;
					break;
				case "PromptTemplate":
					SettingsTemplateWebPanelElement m_TmpPromptTemplateElement;
					m_TmpPromptTemplateElement = new SettingsTemplateWebPanelElement();
					m_TmpPromptTemplateElement.LoadFrom(e);
					this.PromptTemplate = m_TmpPromptTemplateElement;
					break;
				case "ExportExcelTemplate":
					SettingsTemplateWebPanelElement m_TmpExportExcelTemplateElement;
					m_TmpExportExcelTemplateElement = new SettingsTemplateWebPanelElement();
					m_TmpExportExcelTemplateElement.LoadFrom(e);
					this.ExportExcelTemplate = m_TmpExportExcelTemplateElement;
					break;
				case "ChartTemplate":
					SettingsTemplateWebPanelElement m_TmpChartTemplateElement;
					m_TmpChartTemplateElement = new SettingsTemplateWebPanelElement();
					m_TmpChartTemplateElement.LoadFrom(e);
					this.ChartTemplate = m_TmpChartTemplateElement;
					break;
				case "BusinessComponentTemplate":
					SettingsTemplateWebPanelElement m_TmpBusinessComponentTemplateElement;
					m_TmpBusinessComponentTemplateElement = new SettingsTemplateWebPanelElement();
					m_TmpBusinessComponentTemplateElement.LoadFrom(e);
					this.BusinessComponentTemplate = m_TmpBusinessComponentTemplateElement;
					break;
				}

			}
		}
		#endregion

		#region [SettingsTemplatesGroupElement.SaveTo]
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "TemplatesGroup")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "TemplatesGroup"));
			// The target is reinitialized before writing. The serializing flag stays set while the
			// name and all child elements are written, and it is reset last.
			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			// Name is written only when it was set explicitly and is not null, so a group that was
			// built with the parameterless constructor and never named writes no Name attribute.
			this.SaveAttribute(element, "Name", m_Name, m_IsNameDefault);
			// Each non-null template gets a new child element named after its slot, in this fixed
			// order, and LoadFrom matches these names back to the same slots. A null template
			// produces no element, so it loads back as null.
			if (m_SelectionTemplate != null)
			{
				PatternInstanceElement m_SelectionTemplateElement;
				m_SelectionTemplateElement = element.Children.AddNewElement("SelectionTemplate");
				m_SelectionTemplate.SaveTo(m_SelectionTemplateElement);
			}
			if (m_TransactionTemplate != null)
			{
				PatternInstanceElement m_TransactionTemplateElement;
				m_TransactionTemplateElement = element.Children.AddNewElement("TransactionTemplate");
				m_TransactionTemplate.SaveTo(m_TransactionTemplateElement);
			}
			if (m_ViewTemplate != null)
			{
				PatternInstanceElement m_ViewTemplateElement;
				m_ViewTemplateElement = element.Children.AddNewElement("ViewTemplate");
				m_ViewTemplate.SaveTo(m_ViewTemplateElement);
			}
			if (m_TabTabularTemplate != null)
			{
				PatternInstanceElement m_TabTabularTemplateElement;
				m_TabTabularTemplateElement = element.Children.AddNewElement("TabTabularTemplate");
				m_TabTabularTemplate.SaveTo(m_TabTabularTemplateElement);
			}
			if (m_TabGridTemplate != null)
			{
				PatternInstanceElement m_TabGridTemplateElement;
				m_TabGridTemplateElement = element.Children.AddNewElement("TabGridTemplate");
				m_TabGridTemplate.SaveTo(m_TabGridTemplateElement);
			}
			if (m_PromptTemplate != null)
			{
				PatternInstanceElement m_PromptTemplateElement;
				m_PromptTemplateElement = element.Children.AddNewElement("PromptTemplate");
				m_PromptTemplate.SaveTo(m_PromptTemplateElement);
			}
			if (m_ExportExcelTemplate != null)
			{
				PatternInstanceElement m_ExportExcelTemplateElement;
				m_ExportExcelTemplateElement = element.Children.AddNewElement("ExportExcelTemplate");
				m_ExportExcelTemplate.SaveTo(m_ExportExcelTemplateElement);
			}
			if (m_ChartTemplate != null)
			{
				PatternInstanceElement m_ChartTemplateElement;
				m_ChartTemplateElement = element.Children.AddNewElement("ChartTemplate");
				m_ChartTemplate.SaveTo(m_ChartTemplateElement);
			}
			if (m_BusinessComponentTemplate != null)
			{
				PatternInstanceElement m_BusinessComponentTemplateElement;
				m_BusinessComponentTemplateElement = element.Children.AddNewElement("BusinessComponentTemplate");
				m_BusinessComponentTemplate.SaveTo(m_BusinessComponentTemplateElement);
			}
			// InternalPath is read back only after all child elements have been added.
			this.InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			// Values that are default or null are skipped, leaving the attribute absent from the
			// freshly initialized element.
			if ((!isAttDefault) && (attValue != null))
				element.Attributes[attName] = attValue;
		}
		#endregion

		#region [SettingsTemplatesGroupElement.Clone]
		/// <summary>
		/// Makes a deep copy. Each present template is cloned and attached through its setter,
		/// which reparents the copy to the new group. The new group has no Parent until one is
		/// assigned, its ElementName stays "&lt;Unknown&gt;", and copying Name through the setter
		/// marks it non-default.
		/// </summary>
		public SettingsTemplatesGroupElement Clone()
		{
			SettingsTemplatesGroupElement m_Res;
			m_Res = new SettingsTemplatesGroupElement();
			m_Res.Name = this.Name;
			if (this.SelectionTemplate != null) { m_Res.SelectionTemplate = this.SelectionTemplate.Clone(); }
			if (this.TransactionTemplate != null) { m_Res.TransactionTemplate = this.TransactionTemplate.Clone(); }
			if (this.ViewTemplate != null) { m_Res.ViewTemplate = this.ViewTemplate.Clone(); }
			if (this.TabTabularTemplate != null) { m_Res.TabTabularTemplate = this.TabTabularTemplate.Clone(); }
			if (this.TabGridTemplate != null) { m_Res.TabGridTemplate = this.TabGridTemplate.Clone(); }
			if (this.PromptTemplate != null) { m_Res.PromptTemplate = this.PromptTemplate.Clone(); }
			if (this.ExportExcelTemplate != null) { m_Res.ExportExcelTemplate = this.ExportExcelTemplate.Clone(); }
			if (this.ChartTemplate != null) { m_Res.ChartTemplate = this.ChartTemplate.Clone(); }
			if (this.BusinessComponentTemplate != null) { m_Res.BusinessComponentTemplate = this.BusinessComponentTemplate.Clone(); }
			return m_Res;
		}

		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Clone()
		{ return this.Clone(); }
		#endregion

		#region [SettingsTemplatesGroupElement.GetElement]
		/// <summary>
		/// Consumes the first path segment by removing it from the caller's list, so the list is
		/// changed, and hands the rest to the matching template. For example, if a one-segment path
		/// parses to the id PromptTemplate, the segment is removed, the list is left empty and the
		/// prompt template returns itself. A known slot that is empty yields null, and an unknown
		/// id throws.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
				return this;
			string id;
			int index;
			// Splits the segment into an id and an index; only the id selects the branch below.
			PXWorkWithSettings.ParseChildPath(path[0], out id, out index);
			path.RemoveAt(0);
			switch (id)
			{
			case "SelectionTemplate":
				if (this.SelectionTemplate != null)
					return this.SelectionTemplate.GetElement(path);
				break;
			case "TransactionTemplate":
				if (this.TransactionTemplate != null)
					return this.TransactionTemplate.GetElement(path);
				break;
			case "ViewTemplate":
				if (this.ViewTemplate != null)
					return this.ViewTemplate.GetElement(path);
				break;
			case "TabTabularTemplate":
				if (this.TabTabularTemplate != null)
					return this.TabTabularTemplate.GetElement(path);
				break;
			case "TabGridTemplate":
				if (this.TabGridTemplate != null)
					return this.TabGridTemplate.GetElement(path);
				break;
			case "PromptTemplate":
				if (this.PromptTemplate != null)
					return this.PromptTemplate.GetElement(path);
				break;
			case "ExportExcelTemplate":
				if (this.ExportExcelTemplate != null)
					return this.ExportExcelTemplate.GetElement(path);
				break;
			case "ChartTemplate":
				if (this.ChartTemplate != null)
					return this.ChartTemplate.GetElement(path);
				break;
			case "BusinessComponentTemplate":
				if (this.BusinessComponentTemplate != null)
					return this.BusinessComponentTemplate.GetElement(path);
				break;
			default:
				throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", id, this.GetType()));
			}
			// Reached only when the id names a known slot whose template is null.
			return null;
		}
		#endregion

		#region [SettingsTemplatesGroupElement.ToString]
		public override string ToString()
		{
			// Shows just the group name, which is the empty string for a group that was never
			// named.
			return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}", this.Name);
		}
		#endregion

	}
	#endregion

}
