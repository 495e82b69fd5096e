/*
 * Holds the Templates section of the settings: one default template group plus an ordered
 * collection of named template groups. Parent links run both ways. Initialize, the DefaultGroup
 * setter and the collection's ItemAdded handler each make this object the Parent of a group, which
 * lets the groups reach Settings through it. LoadFrom rebuilds the section from a Templates
 * element's DefaultGroup and TemplatesGroup children. SaveTo writes it back with one
 * TemplatesGroup child per collection entry, in order, and GetElement resolves paths by name and,
 * for TemplatesGroup, by index into that same order.
 */
using System;
using Artech.Common.Collections;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using System.Collections.Generic;

namespace SyriVia.Patterns.PXFlowController
{
	#region SettingsTemplatesElement Inner Class

	/// <summary>
	/// Basic element.
	/// </summary>
	public class SettingsTemplatesElement : IPXFlowControllerSettingsElement
	{

		#region Members

		protected string m_ElementName;

    private SettingsDefaultTemplateGroupElement m_DefaultGroup;
    /// <summary>
    /// Owned here and returned by the get-only TemplatesGroups property. Its ItemAdded handler is
    /// what sets Parent on groups added from outside.
    /// </summary>
    private BaseCollection<SettingsTemplatesGroupElement> m_TemplatesGroups;

    private PXFlowControllerSettings m_Parent;

		private string m_InternalPath;

		#endregion

		#region Initialize methods

		public SettingsTemplatesElement()
		{
			Initialize();
		}

		/// <summary>
		/// Replaces both the default group and the collection. The ItemAdded handler must be
		/// attached to the new collection so that later adds, including those in LoadFrom, still
		/// get their Parent set.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";

      m_DefaultGroup = new SettingsDefaultTemplateGroupElement();
      m_DefaultGroup.Parent = this;

      m_TemplatesGroups = new BaseCollection<SettingsTemplatesGroupElement>();
      m_TemplatesGroups.ItemAdded += new EventHandler<CollectionItemEventArgs<SettingsTemplatesGroupElement>>(TemplatesGroups_ItemAdded);
		}

		#endregion

		#region Properties

    public PXFlowControllerSettings Settings
    {
      get { return ((IPXFlowControllerSettingsElement)Parent).Settings; }
    }

    public PXFlowControllerSettings Parent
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

    public SettingsDefaultTemplateGroupElement DefaultGroup
    {
      get { return m_DefaultGroup; }
      set
      {
        if (value == null)
          throw new ArgumentNullException("value");

        m_DefaultGroup = value;
        m_DefaultGroup.Parent = this;
      }
    }

    public IBaseCollection<SettingsTemplatesGroupElement> TemplatesGroups
    {
      get { return m_TemplatesGroups; }
    }

    /// <summary>
    /// Both overloads add through m_TemplatesGroups, so the ItemAdded handler parents the new group
    /// before it is returned. The named overload also marks that Name as non-default.
    /// </summary>
    public SettingsTemplatesGroupElement AddTemplatesGroup()
    {
      SettingsTemplatesGroupElement templatesGroupElement = new SettingsTemplatesGroupElement();
      m_TemplatesGroups.Add(templatesGroupElement);
      return templatesGroupElement;
    }

    public SettingsTemplatesGroupElement AddTemplatesGroup(string name)
    {
      SettingsTemplatesGroupElement templatesGroupElement = new SettingsTemplatesGroupElement(name);
      m_TemplatesGroups.Add(templatesGroupElement);
      return templatesGroupElement;
    }

    /// <summary>
    /// Compares Name with ==, which is an exact, case-sensitive ordinal match.
    /// </summary>
    public SettingsTemplatesGroupElement FindTemplatesGroup(string name)
    {
      return TemplatesGroups.Find(
        delegate(SettingsTemplatesGroupElement templatesGroupElement)
        {
          return (templatesGroupElement.Name == name);
        }
      );
    }

    private void TemplatesGroups_ItemAdded(object sender, CollectionItemEventArgs<SettingsTemplatesGroupElement> e)
    {
      e.Data.Parent = this;
    }

    public string InternalPath
    {
      get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
    }

		#endregion

    #region Methods

		/// <summary>
		/// Initialize runs before the children are read, discarding any groups from an earlier
		/// load. A DefaultGroup child replaces the default group, and the last one wins if it is
		/// repeated. Each TemplatesGroup child is appended in document order, and children with
		/// other names are skipped.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;

			if (element == null) {
				throw new ArgumentNullException("element");
			}
			if (element.Type != "Templates") {
				throw new PatternInstanceException(
					string.Format(
						"Objects of class '{0}' can only be loaded from elements of type '{1}'",
						GetType().FullName, 
						"Templates"));
			}

      Initialize();

      m_ElementName = element.Name;

      foreach (PatternInstanceElement childElement in element.Children)
      {
        switch (childElement.Name)
        {
          case "DefaultGroup":
            {
              SettingsDefaultTemplateGroupElement setting = new SettingsDefaultTemplateGroupElement();
              setting.LoadFrom(childElement);
              DefaultGroup = setting;
            }
            break;
          case "TemplatesGroup":
            {
              SettingsTemplatesGroupElement setting = new SettingsTemplatesGroupElement();
              setting.LoadFrom(childElement);
              TemplatesGroups.Add(setting);
            }
            break;
        }
      }
    }

    /// <summary>
    /// Groups are written with AddNewElement in collection order, so the position of each saved
    /// TemplatesGroup matches the index that GetElement uses after a reload.
    /// </summary>
    internal void SaveTo(PatternInstanceElement element)
    {
      if (element == null)
      {
        throw new ArgumentNullException("element");
      }
      if (element.Type != "Templates")
      {
        throw new PatternInstanceException(
          string.Format(
            "Objects of class '{0}' can only be saved to elements of type '{1}'",
            this.GetType().FullName,
            "Templates"));
      }

			element.Initialize();

      if (m_DefaultGroup != null)
      {
        PatternInstanceElement childElement = element.Children["DefaultGroup"];
        m_DefaultGroup.SaveTo(childElement);
      }

      if (m_TemplatesGroups != null)
      {
        foreach (SettingsTemplatesGroupElement setting in TemplatesGroups)
        {
          PatternInstanceElement childElement = element.Children.AddNewElement("TemplatesGroup");
          setting.SaveTo(childElement);
        }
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
		/// Makes a deep copy: the default group and each template group are cloned, and adding the
		/// clones to the new collection parents them to the clone through ItemAdded.
		/// </summary>
		public SettingsTemplatesElement Clone()
		{
			SettingsTemplatesElement clone = new SettingsTemplatesElement();
      clone.DefaultGroup = DefaultGroup.Clone();
			foreach (SettingsTemplatesGroupElement setting in TemplatesGroups) {
				clone.TemplatesGroups.Add(setting.Clone());
			}

			return (clone);
		}

		IPXFlowControllerSettingsElement IPXFlowControllerSettingsElement.Clone()
		{
			return this.Clone();
		}

		/// <summary>
		/// Takes the first path segment off the caller's list and dispatches on its name. For
		/// TemplatesGroup the parsed index selects the group. For example, with two groups, index 1
		/// returns the second group's lookup of the rest of the path, while index 2 or a negative
		/// index gives null. Unknown names raise PatternInstanceException.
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
        case "DefaultGroup":
          if (DefaultGroup != null) {
            return DefaultGroup.GetElement(path);
          }
          return null;
			  case "TemplatesGroup":
				  if (TemplatesGroups != null && childIndex >= 0 && childIndex < TemplatesGroups.Count) {
					  return TemplatesGroups[childIndex].GetElement(path);
				  }
				  return null;
			}

			throw new PatternInstanceException(
				string.Format("Child '{0}' not found in '{1}'.",
				                          childElementName, GetType()));
		}

    #endregion

		/// <summary>
		/// Define a string reprensentation of the SettingsTemplatesElement object.
		/// </summary>
		/// <returns>Returns a string reprensentation of the SettingsTemplatesElement.</returns>
		public override string ToString()
		{
			return "Templates";
		}

	}

	#endregion

}
