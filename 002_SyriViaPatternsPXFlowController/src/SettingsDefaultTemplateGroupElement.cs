/*
 * Models the default template group: a Name that defaults to PXTools and a single
 * FlowControllerTemplate child of type SettingsTemplateWebSmartDeviceElement. The owning
 * SettingsTemplatesElement sets Parent on this group. The group in turn makes itself Parent of its
 * template, both in Initialize and in the template setter, so Settings can be resolved from the
 * template upward. LoadFrom and SaveTo mirror each other over a DefaultTemplateGroup element: they
 * read and write the Name attribute and hand the FlowControllerTemplate child to the template's
 * own LoadFrom and SaveTo. GetElement forwards path lookups into the template.
 */
using System;
using System.Collections.Generic;
using Artech.Common.Collections;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using System.Globalization;

namespace SyriVia.Patterns.PXFlowController
{

	#region SettingsDefaultTemplateGroupElement Inner Class

	/// <summary>
	/// Basic element.
	/// </summary>
	public class SettingsDefaultTemplateGroupElement : IPXFlowControllerSettingsElement
	{

		#region Members

		protected string m_ElementName;

    private string m_Name;
    private bool m_IsNameDefault;

    /// <summary>
    /// Not null after construction, because Initialize creates it and the setter rejects null.
    /// </summary>
    private SettingsTemplateWebSmartDeviceElement m_FlowControllerTemplate;

    private SettingsTemplatesElement m_Parent;

		private string m_InternalPath;

		#endregion

		#region Initialize methods

		public SettingsDefaultTemplateGroupElement()
		{
			Initialize();
		}

    /// <summary>
    /// Setting Name through the property clears m_IsNameDefault, so SaveTo writes this Name unless
    /// it is null.
    /// </summary>
    public SettingsDefaultTemplateGroupElement(string name)
		{
			Initialize();
			Name = name;
		}

		/// <summary>
		/// Creates a fresh template on each call, so a LoadFrom that finds no
		/// FlowControllerTemplate child still ends with a new default template rather than the
		/// previous one.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";

      m_Name = "PXTools";
      m_IsNameDefault = true;

      m_FlowControllerTemplate = new SettingsTemplateWebSmartDeviceElement();
      m_FlowControllerTemplate.Parent = this;
		}

		#endregion

		#region Properties

    public PXFlowControllerSettings Settings
    {
      get { return ((IPXFlowControllerSettingsElement)Parent).Settings; }
    }

    public SettingsTemplatesElement Parent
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

    IPXFlowControllerSettingsElement IPXFlowControllerSettingsElement.Parent
    {
      get
      {
        return this.Parent;
      }
    }

		internal string ElementName
		{
			get { return m_ElementName; }
		}

    public string Name
    {
      get { return m_Name; }
      set { m_Name = value; m_IsNameDefault = false; }
    }

    public SettingsTemplateWebSmartDeviceElement FlowControllerTemplate
    {
      get { return m_FlowControllerTemplate; }
      set
      {
        if (value == null)
          throw new ArgumentNullException("value");

        m_FlowControllerTemplate = value;
        m_FlowControllerTemplate.Parent = this;
      }
    }

    public string InternalPath
    {
      get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
    }

		#endregion

    #region Methods

		/// <summary>
		/// Initialize runs before reading, so state from earlier loads is discarded, and Name and
		/// its default flag come from the element's attributes. Among the children only those named
		/// FlowControllerTemplate are used, and if several carry that name the last one wins.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;

			if (element == null) {
				throw new ArgumentNullException("element");
			}
			if (element.Type != "DefaultTemplateGroup") {
				throw new PatternInstanceException(
					string.Format(
						"Objects of class '{0}' can only be loaded from elements of type '{1}'",
						GetType().FullName, 
						"DefaultTemplateGroup"));
			}

      Initialize();

      m_ElementName = element.Name;
      m_Name = element.Attributes.GetPropertyValue<string>("Name");
      m_IsNameDefault = element.Attributes.IsPropertyDefault("Name");

      foreach (PatternInstanceElement childElement in element.Children)
      {
        switch (childElement.Name)
        {
          case "FlowControllerTemplate":
            {
              SettingsTemplateWebSmartDeviceElement setting = new SettingsTemplateWebSmartDeviceElement();
              setting.LoadFrom(childElement);
              FlowControllerTemplate = setting;
            }
            break;
        }
      }
		}

    /// <summary>
    /// The template writes itself into the FlowControllerTemplate child, which is obtained by name
    /// through element.Children.
    /// </summary>
    internal void SaveTo(PatternInstanceElement element)
    {
      if (element == null)
      {
        throw new ArgumentNullException("element");
      }
      if (element.Type != "DefaultTemplateGroup")
      {
        throw new PatternInstanceException(
          string.Format(
            "Objects of class '{0}' can only be saved to elements of type '{1}'",
            this.GetType().FullName,
            "DefaultTemplateGroup"));
      }

      element.Initialize();
      element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			SaveAttribute(element, "Name", m_Name, m_IsNameDefault);

      if (m_FlowControllerTemplate != null)
      {
        PatternInstanceElement childElement = element.Children["FlowControllerTemplate"];
        m_FlowControllerTemplate.SaveTo(childElement);
      }

			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
    }

		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
				element.Attributes[attName] = attValue;
		}

		/// <summary>
		/// Both copies go through setters. Name becomes non-default in the clone, so an untouched
		/// PXTools is saved explicitly, and the cloned template is re-parented to the clone.
		/// </summary>
		public SettingsDefaultTemplateGroupElement Clone()
		{
			SettingsDefaultTemplateGroupElement clone = new SettingsDefaultTemplateGroupElement();
      clone.Name = Name;
      clone.FlowControllerTemplate = FlowControllerTemplate.Clone();

			return (clone);
		}

		IPXFlowControllerSettingsElement IPXFlowControllerSettingsElement.Clone()
		{
			return this.Clone();
		}

		/// <summary>
		/// Removes the first path segment from the caller's list. ParseChildPath splits that
		/// segment into a child name and an index, and the index is not used here. Only
		/// FlowControllerTemplate is accepted, and the rest of the path goes to the template. An
		/// empty path returns this group, and any other name raises PatternInstanceException.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0) {
				return (this);
			}

			string childElementName;
			int childIndex;
			PXFlowControllerSettings.ParseChildPath(path[0], out childElementName, out childIndex);
			path.RemoveAt(0);

			switch (childElementName) {
        case "FlowControllerTemplate":
          if (FlowControllerTemplate != null) {
            return FlowControllerTemplate.GetElement(path);
          }
          return null;
			}

			throw new PatternInstanceException(
				string.Format("Child '{0}' not found in '{1}'.",
																	childElementName, GetType()));
		}

    #endregion

		/// <summary>
		/// Define a string reprensentation of the SettingsDefaultTemplateGroupElement object.
		/// </summary>
		/// <returns>Returns a string reprensentation of the SettingsDefaultTemplateGroupElement.</returns>
		public override string ToString()
		{
			return string.Format(CultureInfo.CurrentCulture,
			                     "{0}", Name);
		}

	}

	#endregion

}
