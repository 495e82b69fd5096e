using System;
using System.Collections.Generic;
using System.Globalization;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Architecture.Common.Objects;
using Artech.Udm.Framework;

namespace SyriVia.Patterns.PXWorkWith
{
	/// <summary>
	/// One target platform: a name plus OS, screen size, theme and navigation style. Each property
	/// has its own default flag, and SaveTo writes back only values that are non-default and
	/// non-null.
	/// </summary>
	public class SettingsPlatformElement : IPXWorkWithSettingsElement
	{
		// Property Name
		private string m_Name;
		private bool m_IsNameDefault;
		
		// Property OS
		private string m_OS;
		private bool m_IsOSDefault;
		
		// Property Size
		private string m_Size;
		private bool m_IsSizeDefault;
		
		// Property Theme
		private KBObject m_Theme;
		private KBObjectReference m_ThemeReference;
		private bool m_IsThemeDefault;
		
		// Property NavigationStyle
		private string m_NavigationStyle;
		private bool m_IsNavigationStyleDefault;
		
		// Relation to parent
		private PXWorkWithSettings m_Parent;

		// Internal path, used to distinguish between elements created during pattern load
		// and elements created during the pattern run.
		private string m_InternalPath;

		#region Initialize

		public SettingsPlatformElement()
		{
			Initialize();
		}
		
		public SettingsPlatformElement(string name)
		{
			Initialize();
			Name = name;
		}

		public void Initialize()
		{
			// Defaults are OS and Size "All", NavigationStyle "Default" and no theme.
			
			// Property Name
			this.m_Name = "";
			this.m_IsNameDefault = true;
			
			// Property OS
			this.m_OS = OSValue.All;
			this.m_IsOSDefault = true;
			
			// Property Size
			this.m_Size = SizeValue.All;
			this.m_IsSizeDefault = true;
			
			// Property Theme
			this.m_Theme = null;
			this.m_ThemeReference = null;
			this.m_IsThemeDefault = true;
			
			// Property NavigationStyle
			this.m_NavigationStyle = NavigationStyleValue.Default;
			this.m_IsNavigationStyleDefault = true;
		}
		#endregion

		#region Properties

		// Utility property
		public PXWorkWithSettings Settings { 
			get { return ((IPXWorkWithSettingsElement) this.Parent).Settings; } 
		}
		
		// Parent
		public PXWorkWithSettings Parent {
			get { return this.m_Parent; }
			internal set { this.m_Parent = value; }
		}
		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Parent {
			get { return this.Parent; }
		}
		
		// Property Name
		public string Name
		{
			get { return this.m_Name; }
			set 
			{
				this.m_Name = value;
				this.m_IsNameDefault = false;
			}
		}
		
		// Property OS
		public string OS
		{
			get { return this.m_OS; }
			set 
			{
				// Any string is accepted. Nothing checks it against OSValue, SizeValue or
				// NavigationStyleValue, here or in the Size and NavigationStyle setters.
				this.m_OS = value;
				this.m_IsOSDefault = false;
			}
		}
		
		// Property Size
		public string Size
		{
			get { return this.m_Size; }
			set 
			{
				this.m_Size = value;
				this.m_IsSizeDefault = false;
			}
		}
		
		// Property Theme
		public KBObject Theme
		{
			get
			{
				// Theme may be any KBObject, so no cast is made. It resolves lazily from
				// Settings.Model like the other references, and a null result is retried on each
				// read.
				if (this.m_Theme == null && this.m_ThemeReference != null)
					this.m_Theme = m_ThemeReference.GetKBObject(this.Settings.Model);
				
				return this.m_Theme;
			}
			set 
			{
				this.m_Theme = value;
				this.m_ThemeReference = value != null ? new KBObjectReference(value) : null;
				this.m_IsThemeDefault = false;
			}
		}
		
		// Property NavigationStyle
		public string NavigationStyle
		{
			get { return this.m_NavigationStyle; }
			set 
			{
				this.m_NavigationStyle = value;
				this.m_IsNavigationStyleDefault = false;
			}
		}
		
		// Internal path, used to distinguish between objects created during pattern load
		// and objects created during the pattern run.
		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}
		#endregion

		#region Load
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			if (element == null)
				throw new ArgumentNullException("element");
			
			if (element.Type != "Platform")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Platform"));
			
			// Initialize runs first, but each read below then overwrites the default with whatever
			// the element reports, even for attributes it marks as default.
			Initialize();
			
			// Property Name
			this.m_Name = element.Attributes.GetPropertyValue<string>("Name");
			this.m_IsNameDefault = element.Attributes.IsPropertyDefault("Name");
			
			// Property OS
			this.m_OS = element.Attributes.GetPropertyValue<string>("OS");
			this.m_IsOSDefault = element.Attributes.IsPropertyDefault("OS");
			
			// Property Size
			this.m_Size = element.Attributes.GetPropertyValue<string>("Size");
			this.m_IsSizeDefault = element.Attributes.IsPropertyDefault("Size");
			
			// Property Theme
			this.m_ThemeReference = element.Attributes.GetPropertyValue<KBObjectReference>("ThemeReference");
			this.m_IsThemeDefault = element.Attributes.IsPropertyDefault("Theme");
			
			// Property NavigationStyle
			this.m_NavigationStyle = element.Attributes.GetPropertyValue<string>("NavigationStyle");
			this.m_IsNavigationStyleDefault = element.Attributes.IsPropertyDefault("NavigationStyle");
		}
		#endregion

		#region Save
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			
			if (element.Type != "Platform")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Platform"));
			
			// Clearing first means a property still at default leaves no attribute, so a later
			// load sees it as default again. For example, a new platform with only Name = "Phone"
			// writes just Name, while OS, Size, Theme and NavigationStyle stay unwritten.
			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			// Property Name
			SaveAttribute(element, "Name", m_Name, m_IsNameDefault);
			
			// Property OS
			SaveAttribute(element, "OS", m_OS, m_IsOSDefault);
			
			// Property Size
			SaveAttribute(element, "Size", m_Size, m_IsSizeDefault);
			
			// Property Theme
			SaveAttribute(element, "ThemeReference", m_ThemeReference, m_IsThemeDefault);
			
			// Property NavigationStyle
			SaveAttribute(element, "NavigationStyle", m_NavigationStyle, m_IsNavigationStyleDefault);
			
			InternalPath = element.InternalPath;

			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
				element.Attributes[attName] = attValue;
		}
		#endregion

		#region Clone
		public SettingsPlatformElement Clone()
		{
			// Every property goes through its setter, so the clone marks all five as explicit. An
			// untouched source with OS "All" yields a clone that saves OS = "All". Reading Theme
			// needs the source's parent chain.
			return new SettingsPlatformElement()
			{
				// Property Name
				Name = this.Name,
				
				// Property OS
				OS = this.OS,
				
				// Property Size
				Size = this.Size,
				
				// Property Theme
				Theme = this.Theme,
				
				// Property NavigationStyle
				NavigationStyle = this.NavigationStyle
				
			};
		}
		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Clone()
		{
			return this.Clone();
		}
		#endregion

		#region GetObject
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
				return this;
			
			string childname = path[0];
			
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childname, this.GetType()));
		}
		#endregion
		
		public override string ToString()
		{
			return string.Format(CultureInfo.CurrentCulture, "{0}",
				this.Name);
		}
		
		/// <summary>
		/// These strings are what gets stored in the attributes. Changing one breaks definitions
		/// already saved with the old text.
		/// </summary>
		public static class NavigationStyleValue
		{
			public const string Default = "Default";
		}
		
		public static class OSValue
		{
			public const string All = "All";
		}
		
		public static class SizeValue
		{
			public const string All = "All";
		}
	}
}
