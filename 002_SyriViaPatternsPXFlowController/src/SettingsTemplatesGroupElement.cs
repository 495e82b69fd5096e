/*
 * Models one named template group inside the Templates section, holding a Name and a single
 * FlowControllerTemplate child of type SettingsTemplateWebSmartDeviceElement. Its Parent is the
 * SettingsTemplatesElement, set when the group is added to that element's collection. The group
 * parents its own template, so Settings resolves by walking from the template to the group, to the
 * templates element and upward. LoadFrom and SaveTo read and write a TemplatesGroup element's Name
 * attribute and hand the template child to the template. GetElement passes the remaining path to
 * the template.
 */
using System;
using System.Collections.Generic;
using Artech.Common.Collections;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using System.Globalization;

namespace SyriVia.Patterns.PXFlowController
{

	#region SettingsTemplatesGroupElement Inner Class

	/// <summary>
	/// Basic element.
	/// </summary>
	public class SettingsTemplatesGroupElement : IPXFlowControllerSettingsElement
	{

		#region Members

		protected string m_ElementName;

    private string m_Name;
    private bool m_IsNameDefault;

    private SettingsTemplateWebSmartDeviceElement m_FlowControllerTemplate;

    private SettingsTemplatesElement m_Parent;

		private string m_InternalPath;

		#endregion

		#region Initialize methods

		public SettingsTemplatesGroupElement()
		{
			Initialize();
		}

    public SettingsTemplatesGroupElement(string name)
		{
			Initialize();
			Name = name;
		}

		public void Initialize()
		{
			m_ElementName = "<Unknown>";

      // A new group starts with an empty, default-flagged Name, so an unnamed group writes no Name
      // attribute.
      m_Name = "";
      m_IsNameDefault = true;

      // The template is created immediately and parented here, so FlowControllerTemplate is not
      // null and its Settings lookup works once this group has a Parent.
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

    /// <summary>
    /// The setter rejects null and re-parents the assigned template to this group; LoadFrom relies
    /// on this to attach the loaded template.
    /// </summary>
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
		/// Starts from Initialize, so a missing FlowControllerTemplate child leaves a fresh default
		/// template. Name and its default flag are copied from the attributes, and if several
		/// FlowControllerTemplate children exist the last one loaded is kept.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;

			if (element == null) {
				throw new ArgumentNullException("element");
			}
			if (element.Type != "TemplatesGroup") {
				throw new PatternInstanceException(
					string.Format(
						"Objects of class '{0}' can only be loaded from elements of type '{1}'",
						GetType().FullName, 
						"TemplatesGroup"));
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
    /// The serializing flag is set silently while the values are written and reset at the end. The
    /// template saves itself into the FlowControllerTemplate child, which is obtained by name.
    /// </summary>
    internal void SaveTo(PatternInstanceElement element)
    {
      if (element == null)
      {
        throw new ArgumentNullException("element");
      }
      if (element.Type != "TemplatesGroup")
      {
        throw new PatternInstanceException(
          string.Format(
            "Objects of class '{0}' can only be saved to elements of type '{1}'",
            this.GetType().FullName,
            "TemplatesGroup"));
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
		/// Name is copied through its setter, so it is non-default in the clone even if it was
		/// default here. The template is cloned and re-parented rather than shared.
		/// </summary>
		public SettingsTemplatesGroupElement Clone()
		{
			SettingsTemplatesGroupElement clone = new SettingsTemplatesGroupElement();
      clone.Name = Name;
      clone.FlowControllerTemplate = FlowControllerTemplate.Clone();

			return (clone);
		}

		IPXFlowControllerSettingsElement IPXFlowControllerSettingsElement.Clone()
		{
			return this.Clone();
		}

		/// <summary>
		/// Removes the first segment from the caller's list before recursing, so the list is used
		/// up as the lookup descends. Only FlowControllerTemplate is a valid child, the parsed
		/// index is ignored, and other names raise PatternInstanceException.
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
		/// Define a string reprensentation of the SettingsTemplatesGroupElement object.
		/// </summary>
		/// <returns>Returns a string reprensentation of the SettingsTemplatesGroupElement.</returns>
		public override string ToString()
		{
			return string.Format(CultureInfo.CurrentCulture,
			                     "{0}", Name);
		}

	}

	#endregion

}
