/*
 * Maps one "DefaultTemplateGroup" pattern instance element to a typed object holding a name and
 * nine optional template slots, and back again. LoadFrom reads the element's Name attribute and
 * builds one template object per recognised child, SaveTo writes the name and one child per filled
 * slot, and Clone makes a deep copy. Each slot setter points the template's Parent back at this
 * group, and Settings climbs the Parent chain, so a group reaches the settings root only after its
 * owning SettingsTemplatesElement has set its Parent. GetElement follows a list of path segments
 * down into the slots.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;

using Artech.Common.Framework;
using Artech.Common.Collections;

using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns;

namespace SyriVia.Patterns.PXWorkWith
{
	public class SettingsDefaultTemplateGroupElement : IPXWorkWithSettingsElement
	{
		#region Propertys

		/// <summary>
		/// Holds the Name of the element this object was last loaded from; stays "&lt;Unknown&gt;"
		/// for objects built in code.
		/// </summary>
		protected string m_ElementName;

		private string m_Name;
		/// <summary>
		/// True while Name still holds the built-in default; SaveAttribute writes no Name attribute
		/// while this is true, so a default name is left unstored.
		/// </summary>
		private bool m_IsNameDefault;

		/// <summary>
		/// The nine template slots start null; a null slot adds no child on save, is skipped by
		/// Clone, and makes GetElement return null for that child name.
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

		#endregion
		#region .ctor

		public SettingsDefaultTemplateGroupElement()
		{
			this.Initialize();
		}

		public SettingsDefaultTemplateGroupElement(string name)
		{
			this.Initialize();

			this.Name = name;
		}

		#endregion
		#region Initialize, Parent and Settings

		/// <summary>
		/// Resets every field to its default; the constructors and LoadFrom both call it, so
		/// loading discards whatever slots the object held before.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";

			// Default name paired with the default flag below: a fresh group reports "PXTools" as
			// its name but SaveTo stores no Name attribute for it.
			m_Name = "PXTools";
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

		/// <summary>
		/// Asks the parent for the settings root, so Parent must be set first; a detached group,
		/// such as a fresh Clone, has no parent to ask.
		/// </summary>
		public PXWorkWithSettings Settings
		{
			get { return ((IPXWorkWithSettingsElement)this.Parent).Settings; }
		}

		private SettingsTemplatesElement	m_Parent;
		public SettingsTemplatesElement Parent
		{
			get { return m_Parent; }
			// Only code in this assembly sets the parent, as SettingsTemplatesElement does when it
			// owns this group.
			internal set { m_Parent = value; }
		}

		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Parent
		{
			get { return this.Parent; }
		}

		internal string ElementName
		{
			get { return m_ElementName; }
		}

		#endregion
		#region Name and IsNameDefault

		public string Name
		{
			get { return m_Name; }
			// Any assignment, even of "PXTools", clears the default flag, so the value is then
			// written explicitly by SaveTo.
			set
			{
				m_Name = value;
				m_IsNameDefault = false;
			}
		}
		#endregion
		#region SelectionTemplate

		public SettingsTemplateSelectionElement SelectionTemplate
		{
			get { return m_SelectionTemplate; }
			// The value must be non-null, because the setter immediately sets its Parent to this
			// group so the template can reach Settings through the chain; the same holds for every
			// slot setter below.
			set
			{
				m_SelectionTemplate = value;
				m_SelectionTemplate.Parent = this;
			}
		}
		#endregion
		#region TransactionTemplate

		public SettingsTemplateWebSmartDeviceElement TransactionTemplate
		{
			get { return m_TransactionTemplate; }
			set
			{
				m_TransactionTemplate = value;
				m_TransactionTemplate.Parent = this;
			}
		}
		#endregion
		#region ViewTemplate

		public SettingsTemplateViewElement ViewTemplate
		{
			get { return m_ViewTemplate; }
			set
			{
				m_ViewTemplate = value;
				m_ViewTemplate.Parent = this;
			}
		}
		#endregion
		#region TabTabularTemplate

		public SettingsTemplateWebSmartDeviceElement TabTabularTemplate
		{
			get { return m_TabTabularTemplate; }
			set
			{
				m_TabTabularTemplate = value;
				m_TabTabularTemplate.Parent = this;
			}
		}
		#endregion
		#region TabGridTemplate

		public SettingsTemplateSelectionElement TabGridTemplate
		{
			get { return m_TabGridTemplate; }
			set
			{
				m_TabGridTemplate = value;
				m_TabGridTemplate.Parent = this;
			}
		}
		#endregion
		#region PromptTemplate

		public SettingsTemplateWebPanelElement PromptTemplate
		{
			get { return m_PromptTemplate; }
			set
			{
				m_PromptTemplate = value;
				m_PromptTemplate.Parent = this;
			}
		}
		#endregion
		#region ExportExcelTemplate

		public SettingsTemplateWebPanelElement ExportExcelTemplate
		{
			get { return m_ExportExcelTemplate; }
			set
			{
				m_ExportExcelTemplate = value;
				m_ExportExcelTemplate.Parent = this;
			}
		}
		#endregion
		#region ChartTemplate

		public SettingsTemplateWebPanelElement ChartTemplate
		{
			get { return m_ChartTemplate; }
			set
			{
				m_ChartTemplate = value;
				m_ChartTemplate.Parent = this;
			}
		}
		#endregion
		#region BusinessComponentTemplate

		public SettingsTemplateWebPanelElement BusinessComponentTemplate
		{
			get { return m_BusinessComponentTemplate; }
			set
			{
				m_BusinessComponentTemplate = value;
				m_BusinessComponentTemplate.Parent = this;
			}
		}
		#endregion

		#region InternalPath

		private string m_InternalPath;
		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}

		#endregion
		#region Load

		/// <summary>
		/// Rebuilds this object from a pattern instance element whose Type must be
		/// "DefaultTemplateGroup"; any other type raises PatternInstanceException.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			this.InternalPath = element.InternalPath;

			if (element == null)
				throw new ArgumentNullException("element");

			if (element.Type != "DefaultTemplateGroup")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "DefaultTemplateGroup"));

			this.Initialize();
			m_ElementName = element.Name;

			// Name and its default flag are read together, so a default name loaded here stays
			// unsaved on the next SaveTo, keeping load and save symmetric.
			this.m_Name = element.Attributes.GetPropertyValue<string>("Name");
			this.m_IsNameDefault = element.Attributes.IsPropertyDefault("Name");

			// Children are matched by Name; unknown names are ignored, and if a name repeats, the
			// later child replaces the earlier one in its slot.
			foreach (PatternInstanceElement element2 in element.Children)
			{
				switch (element2.Name)
				{
					case "SelectionTemplate":
						SettingsTemplateSelectionElement selectionTemplate = new SettingsTemplateSelectionElement();

						// The template is filled from its element before it is assigned, and
						// assigning through the property links its Parent to this group.
						selectionTemplate.LoadFrom(element2);

						this.SelectionTemplate = selectionTemplate;
						break;
					case "TransactionTemplate":
						SettingsTemplateWebSmartDeviceElement transactionTemplate = new SettingsTemplateWebSmartDeviceElement();

						transactionTemplate.LoadFrom(element2);

						this.TransactionTemplate = transactionTemplate;
						break;
					case "ViewTemplate":
						SettingsTemplateViewElement viewTemplate = new SettingsTemplateViewElement();

						viewTemplate.LoadFrom(element2);

						this.ViewTemplate = viewTemplate;
						break;
					case "TabTabularTemplate":
						SettingsTemplateWebSmartDeviceElement tabTabularTemplate = new SettingsTemplateWebSmartDeviceElement();

						tabTabularTemplate.LoadFrom(element2);

						this.TabTabularTemplate = tabTabularTemplate;
						break;
					case "TabGridTemplate":
						SettingsTemplateSelectionElement tabGridTemplate = new SettingsTemplateSelectionElement();

						tabGridTemplate.LoadFrom(element2);

						this.TabGridTemplate = tabGridTemplate;
						break;
					case "PromptTemplate":
						SettingsTemplateWebPanelElement promptTemplate = new SettingsTemplateWebPanelElement();

						promptTemplate.LoadFrom(element2);

						this.PromptTemplate = promptTemplate;
						break;
					case "ExportExcelTemplate":
						SettingsTemplateWebPanelElement exportExcelTemplate = new SettingsTemplateWebPanelElement();

						exportExcelTemplate.LoadFrom(element2);

						this.ExportExcelTemplate = exportExcelTemplate;
						break;
					case "ChartTemplate":
						SettingsTemplateWebPanelElement chartTemplate = new SettingsTemplateWebPanelElement();

						chartTemplate.LoadFrom(element2);

						this.ChartTemplate = chartTemplate;
						break;
					case "BusinessComponentTemplate":
						SettingsTemplateWebPanelElement businessComponentTemplate = new SettingsTemplateWebPanelElement();

						businessComponentTemplate.LoadFrom(element2);

						this.BusinessComponentTemplate = businessComponentTemplate;
						break;
				}
			}
		}

		#endregion
		#region Save

		/// <summary>
		/// Writes this object into an element of type "DefaultTemplateGroup", clearing it first
		/// with Initialize so only current values remain.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");

			if (element.Type != "DefaultTemplateGroup")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "DefaultTemplateGroup"));

			element.Initialize();

			// The serializing flag is raised silently for the duration of the write and reset at
			// the end of the method.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			SaveAttribute(element, "Name", m_Name, m_IsNameDefault);

			// Filled slots are written as new children in a fixed order, each named after its
			// slot, which is the name LoadFrom switches on.
			if (m_SelectionTemplate != null)
			{
				PatternInstanceElement element2 = element.Children.AddNewElement("SelectionTemplate");

				m_SelectionTemplate.SaveTo(element2);
			}
			if (m_TransactionTemplate != null)
			{
				PatternInstanceElement element2 = element.Children.AddNewElement("TransactionTemplate");

				m_TransactionTemplate.SaveTo(element2);
			}
			if (m_ViewTemplate != null)
			{
				PatternInstanceElement element2 = element.Children.AddNewElement("ViewTemplate");

				m_ViewTemplate.SaveTo(element2);
			}
			if (m_TabTabularTemplate != null)
			{
				PatternInstanceElement element2 = element.Children.AddNewElement("TabTabularTemplate");

				m_TabTabularTemplate.SaveTo(element2);
			}
			if (m_TabGridTemplate != null)
			{
				PatternInstanceElement element2 = element.Children.AddNewElement("TabGridTemplate");

				m_TabGridTemplate.SaveTo(element2);
			}
			if (m_PromptTemplate != null)
			{
				PatternInstanceElement element2 = element.Children.AddNewElement("PromptTemplate");

				m_PromptTemplate.SaveTo(element2);
			}
			if (m_ExportExcelTemplate != null)
			{
				PatternInstanceElement element2 = element.Children.AddNewElement("ExportExcelTemplate");

				m_ExportExcelTemplate.SaveTo(element2);
			}
			if (m_ChartTemplate != null)
			{
				PatternInstanceElement element2 = element.Children.AddNewElement("ChartTemplate");

				m_ChartTemplate.SaveTo(element2);
			}
			if (m_BusinessComponentTemplate != null)
			{
				PatternInstanceElement element2 = element.Children.AddNewElement("BusinessComponentTemplate");

				m_BusinessComponentTemplate.SaveTo(element2);
			}

			// The path is taken from the element after it has been written.
			this.InternalPath = element.InternalPath;

			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Writes an attribute only when it is non-default and non-null; for example Name "Orders"
		/// with flag false is written, while "PXTools" with flag true is skipped.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault)
			{
				if (attValue != null)
				{
					element.Attributes[attName] = attValue;
				}
			}
		}

		#endregion
		#region Clone

		/// <summary>
		/// Deep copy: each filled template is cloned and assigned through its setter, so the copies
		/// point to the new group; the new group itself has no Parent until its new owner sets one.
		/// </summary>
		public SettingsDefaultTemplateGroupElement Clone()
		{
			SettingsDefaultTemplateGroupElement element;

			element = new SettingsDefaultTemplateGroupElement();

			element.Name = this.Name;

			if (this.SelectionTemplate != null)
				element.SelectionTemplate = this.SelectionTemplate.Clone();

			if (this.TransactionTemplate != null)
				element.TransactionTemplate = this.TransactionTemplate.Clone();

			if (this.ViewTemplate != null)
				element.ViewTemplate = this.ViewTemplate.Clone();

			if (this.TabTabularTemplate != null)
				element.TabTabularTemplate = this.TabTabularTemplate.Clone();

			if (this.TabGridTemplate != null)
				element.TabGridTemplate = this.TabGridTemplate.Clone();

			if (this.PromptTemplate != null)
				element.PromptTemplate = this.PromptTemplate.Clone();

			if (this.ExportExcelTemplate != null)
				element.ExportExcelTemplate = this.ExportExcelTemplate.Clone();

			if (this.ChartTemplate != null)
				element.ChartTemplate = this.ChartTemplate.Clone();

			if (this.BusinessComponentTemplate != null)
				element.BusinessComponentTemplate = this.BusinessComponentTemplate.Clone();

			return element;
		}

		/// <summary>
		/// Explicit interface member that forwards to the typed Clone above.
		/// </summary>
		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Clone()
		{
			return this.Clone();
		}

		#endregion

		#region GetElement

		/// <summary>
		/// Resolves a path of child segments beneath this group; an empty list means this group
		/// itself.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
				return this;

			string childName;
			int childIndex;

			// Splits the first segment into a child name and an index; every slot here is single,
			// so the index is not used at this level.
			PXWorkWithSettings.ParseChildPath(path[0], out childName, out childIndex);

			// The first segment is removed from the caller's list, so each level consumes one
			// segment and hands the shortened list down.
			path.RemoveAt(0);

			switch (childName)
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
				// A name with no slot raises an exception, whereas a known slot that is empty
				// falls through and returns null.
				default:
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, this.GetType()));
			}
			return null;
		}

		#endregion
		#region ToString

		/// <summary>
		/// Shows the group's name, so a default group displays as "PXTools".
		/// </summary>
		public override string ToString()
		{
			return String.Format(CultureInfo.CurrentCulture, "{0}", this.Name);
		}
		#endregion
	}
}
