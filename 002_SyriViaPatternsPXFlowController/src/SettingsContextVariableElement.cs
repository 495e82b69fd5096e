/*
 * Represents one context variable with five string settings (Name, BasedOn, Type, LoadProcedure,
 * Platform), each paired with a flag telling whether it still holds its default. LoadFrom fills
 * the values and flags from a pattern instance element of type ContextVariable, and SaveTo writes
 * back only the settings whose flag is cleared. Each public setter clears its flag, so a value set
 * in code is saved even when it equals the default. Settings resolves through Parent, which
 * SettingsContextElement assigns when the variable is added to it. GetElement ends path lookups
 * here because the variable has no children.
 */
using System;
using System.Collections.Generic;
using Artech.Common;
using Artech.Common.Properties;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using System.Globalization;

namespace SyriVia.Patterns.PXFlowController
{
	#region SettingsContextVariableElement Inner Class

	/// <summary>
	/// Basic element.
	/// </summary>
	public class SettingsContextVariableElement : IPXFlowControllerSettingsElement
	{

    #region Structure that defines Platform values

    public static class PlatformValue
    {
      public const string All = "All";
      public const string Web = "Web";
      public const string SmartDevice = "Smart Device";
    }

    #endregion

    #region Structure that defines Type values

    public static class TypeValue
    {
      public const string SDT = "SDT";
      public const string Domain = "domain";
      public const string Attribute = "attribute";
    }

    #endregion

    #region Members

		protected string m_ElementName;

    /// <summary>
    /// Each m_IsXDefault flag stays true until its property is assigned in code or loaded as
    /// non-default; SaveAttribute uses it to decide whether to write the value.
    /// </summary>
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

    private PXFlowControllerSettings m_Parent;

		private string m_InternalPath;

		#endregion

		#region Initialize methods

		public SettingsContextVariableElement()
		{
			Initialize();
		}

		public void Initialize()
		{
			m_ElementName = "<Unknown>";

      // Defaults are an empty Name, BasedOn and LoadProcedure, Type SDT and Platform All, each
      // flagged as default, so a fresh variable writes no attributes on SaveTo.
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

		#region Properties

    /// <summary>
    /// Walks up through Parent's own Settings. With Parent unset, the cast yields null and reading
    /// Settings throws NullReferenceException.
    /// </summary>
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

    /// <summary>
    /// The five setters below all clear their default flag. For example, setting Type to
    /// TypeValue.SDT still makes SaveTo write Type, while an untouched Type is left out.
    /// </summary>
    public string Name
    {
      get { return m_Name; }
      set { m_Name = value; m_IsNameDefault = false; }
    }

    public string BasedOn
    {
      get { return m_BasedOn; }
      set { m_BasedOn = value; m_IsBasedOnDefault = false; }
    }

    public string Type
    {
      get { return m_Type; }
      set { m_Type = value; m_IsTypeDefault = false; }
    }

    public string LoadProcedure
    {
      get { return m_LoadProcedure; }
      set { m_LoadProcedure = value; m_IsLoadProcedureDefault = false; }
    }

    public string Platform
    {
      get { return m_Platform; }
      set { m_Platform = value; m_IsPlatformDefault = false; }
    }

    public string InternalPath
    {
      get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
    }

		#endregion

		#region Methods

		/// <summary>
		/// Replaces this object's state with the element's. Initialize resets everything first,
		/// then each value and its default flag are copied, so a property left default in the
		/// element stays default and is not written by the next SaveTo. InternalPath comes from the
		/// element and is not touched by Initialize.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;

			if (element == null) {
				throw new ArgumentNullException("element");
			}
			if (element.Type != "ContextVariable") {
				throw new PatternInstanceException(
					string.Format(
						"Objects of class '{0}' can only be loaded from elements of type '{1}'",
						GetType().FullName, 
						"ContextVariable"));
			}

      Initialize();

      m_ElementName = element.Name;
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

    /// <summary>
    /// Writes into an element of type ContextVariable. The serializing flag is set silently around
    /// the writes and reset afterwards, and the element's InternalPath is copied back once the
    /// attributes are written.
    /// </summary>
    internal void SaveTo(PatternInstanceElement element)
    {
      if (element == null)
      {
        throw new ArgumentNullException("element");
      }
      if (element.Type != "ContextVariable")
      {
        throw new PatternInstanceException(
          string.Format(
            "Objects of class '{0}' can only be saved to elements of type '{1}'",
            this.GetType().FullName,
            "ContextVariable"));
      }

      element.Initialize();
      element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			SaveAttribute(element, "Name", m_Name, m_IsNameDefault);
			SaveAttribute(element, "BasedOn", m_BasedOn, m_IsBasedOnDefault);
			SaveAttribute(element, "Type", m_Type, m_IsTypeDefault);
			SaveAttribute(element, "LoadProcedure", m_LoadProcedure, m_IsLoadProcedureDefault);
			SaveAttribute(element, "Platform", m_Platform, m_IsPlatformDefault);

			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
    }

		/// <summary>
		/// Writes an attribute only when it was set explicitly and is non-null, so default values
		/// are left to the element itself.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
				element.Attributes[attName] = attValue;
		}

		/// <summary>
		/// Copies the five values through the public setters, so every flag in the clone becomes
		/// non-default and the clone saves all non-null values. Parent, ElementName and
		/// InternalPath are not copied.
		/// </summary>
		public SettingsContextVariableElement Clone()
		{
			SettingsContextVariableElement clone = new SettingsContextVariableElement();
      clone.Name = Name;
      clone.BasedOn = BasedOn;
      clone.Type = Type;
      clone.LoadProcedure = LoadProcedure;
      clone.Platform = Platform;

			return (clone);
		}

		IPXFlowControllerSettingsElement IPXFlowControllerSettingsElement.Clone()
		{
			return this.Clone();
		}

		/// <summary>
		/// An empty path selects this variable. Any remaining segment names a child that this class
		/// does not have and raises PatternInstanceException.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0) {
				return (this);
			}

			string childElementName = path[0];
			throw new PatternInstanceException(
				string.Format("Child '{0}' not found in '{1}'.",
				                          childElementName, GetType()));
		}

		#endregion

		/// <summary>
		/// Define a string reprensentation of the SettingsContextVariableElement object.
		/// </summary>
		/// <returns>Returns a string reprensentation of the SettingsContextVariableElement.</returns>
		public override string ToString()
		{
			// string.Format renders a null Name as an empty string.
			return string.Format(CultureInfo.CurrentCulture,
			                     "{0}", Name);
		}

	}

	#endregion

}
