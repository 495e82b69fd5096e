using System;
using System.Collections.Generic;
using System.Globalization;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Properties;
using Artech.Genexus.Common.Helpers;

namespace SyriVia.Patterns.PXWorkWith
{
  public class SettingsContextVariableElement : IPXWorkWithSettingsElement
  {
    #region Properties

    public static class PlatformValue
    {
      public const string All = "All";
    }
    public static class TypeValue
    {
      public const string SDT = "SDT";
    }

    private string m_Name;
    private bool m_IsNameDefault;

    private string m_BasedOn;
    private bool m_IsBasedOnDefault;

    private string m_Type;
    private bool m_IsTypeDefault;

    private string m_LoadProcedure;
    private bool m_IsLoadProcedureDefault;

    private string m_Platform;
    private bool m_IsPlatformDefault;
    #endregion

    #region Initialization

    public SettingsContextVariableElement()
    {
      Initialize();
    }

    /// <summary>
    /// Type starts as SDT and Platform as All, all flagged as defaults.
    /// </summary>
    public void Initialize()
    {
      m_Name = "";
      m_IsNameDefault = true;

      m_BasedOn = "";
      m_IsBasedOnDefault = true;

      m_Type = TypeValue.SDT;
      m_IsTypeDefault = true;

      m_LoadProcedure = "";
      m_IsLoadProcedureDefault = true;

      m_Platform = PlatformValue.All;
      m_IsPlatformDefault = true;
    }
    #endregion

    #region Relations

    /// <summary>
    /// Goes through Parent, so Parent must be set before this is read.
    /// </summary>
    public PXWorkWithSettings Settings
    {
      get { return ((IPXWorkWithSettingsElement)Parent).Settings; }
    }

    private PXWorkWithSettings m_Parent;

    public PXWorkWithSettings Parent
    {
      get { return m_Parent; }
      internal set { m_Parent = value; }
    }

    IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Parent
    {
      get { return Parent; }
    }
    #endregion

    #region Public Members

    public string Name
    {
      get { return m_Name; }
      // Any assignment, even of the current value, marks the property as explicitly set.
      set
      {
        m_Name = value;
        m_IsNameDefault = false;
      }
    }

    public string BasedOn
    {
      get { return m_BasedOn; }
      set
      {
        m_BasedOn = value;
        m_IsBasedOnDefault = false;
      }
    }

    public string Type
    {
      get { return m_Type; }
      set
      {
        m_Type = value;
        m_IsTypeDefault = false;
      }
    }

    public string LoadProcedure
    {
      get { return m_LoadProcedure; }
      set
      {
        m_LoadProcedure = value;
        m_IsLoadProcedureDefault = false;
      }
    }

    public string Platform
    {
      get { return m_Platform; }
      set
      {
        m_Platform = value;
        m_IsPlatformDefault = false;
      }
    }

    private string m_InternalPath;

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

    #endregion

    #region Load/Save

    internal void LoadFrom(PatternInstanceElement element)
    {           
      InternalPath = element.InternalPath;

      if (element == null)
        throw new ArgumentNullException("element");
      if (element.Type != "ContextVariable")
        throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "ContextVariable"));

      // Resets every field before loading, so nothing from an earlier load remains.
      Initialize();

      // Each default flag comes from the element, so a later SaveTo writes back only what the
      // element held explicitly.
      m_Name = element.Attributes.GetPropertyValue<string>("Name");
      m_IsNameDefault = element.Attributes.IsPropertyDefault("Name");

      m_BasedOn = element.Attributes.GetPropertyValue<string>("BasedOn");
      m_IsBasedOnDefault = element.Attributes.IsPropertyDefault("BasedOn");

      m_Type = element.Attributes.GetPropertyValue<string>("Type");
      m_IsTypeDefault = element.Attributes.IsPropertyDefault("Type");

      m_LoadProcedure = element.Attributes.GetPropertyValue<string>("LoadProcedure");
      m_IsLoadProcedureDefault = element.Attributes.IsPropertyDefault("LoadProcedure");

      m_Platform = element.Attributes.GetPropertyValue<string>("Platform");
      m_IsPlatformDefault = element.Attributes.IsPropertyDefault("Platform");
    }

    internal void SaveTo(PatternInstanceElement element)
    {
      if (element == null)
        throw new ArgumentNullException("element");
      if (element.Type != "ContextVariable")
        throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "ContextVariable"));

      // The element is reinitialized first, so a property still at its default is left unwritten
      // rather than keeping an old value.
      element.Initialize();
      // The attributes are written while this flag is set. It is cleared silently once the writes
      // are done.
      element.Attributes.SilentSetPropertyValue( "PatternInstanceElementIsSerializing", true );
      SaveAttribute(element, "Name", m_Name, m_IsNameDefault);
      SaveAttribute(element, "BasedOn", m_BasedOn, m_IsBasedOnDefault);
      SaveAttribute(element, "Type", m_Type, m_IsTypeDefault);
      SaveAttribute(element, "LoadProcedure", m_LoadProcedure, m_IsLoadProcedureDefault);
      SaveAttribute(element, "Platform", m_Platform, m_IsPlatformDefault);
      InternalPath = element.InternalPath;
      element.Attributes.SilentResetProperty( "PatternInstanceElementIsSerializing" );
    }
    /// <summary>
    /// Writes only values that were explicitly set and are not null. A value set to match its
    /// default is still written.
    /// </summary>
    private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
    {
      if (!isAttDefault && attValue != null)
      {
        element.Attributes[attName] = attValue;
      }
    }

    #endregion

    #region Cloning

    /// <summary>
    /// The copy gets its values through the public setters, so every property in it counts as
    /// explicitly set, even where the source still held a default. Parent and InternalPath
    /// are not copied.
    /// </summary>
    public SettingsContextVariableElement Clone()
    {
      SettingsContextVariableElement newElement = new SettingsContextVariableElement();
      newElement.Name = Name;

      newElement.BasedOn = BasedOn;

      newElement.Type = Type;

      newElement.LoadProcedure = LoadProcedure;

      newElement.Platform = Platform;

      return newElement;
    }

    IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Clone()
    {
      return Clone();
    }
    #endregion

    #region Internal Navigation

    /// <summary>
    /// This element has no children, so an empty path returns this element and any other path
    /// throws, naming its first segment.
    /// </summary>
    internal object GetElement(List<string> path)
    {
      if (path.Count == 0)
        return this;

      string childName = path[0];

      throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, GetType()));
    }

    #endregion

    #region Debug

    public override string ToString()
    {
      return string.Format(CultureInfo.CurrentCulture, "{0}", Name);
    }
    #endregion
  }
}
