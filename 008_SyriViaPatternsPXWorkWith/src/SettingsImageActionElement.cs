/*
 * Holds the settings of one ImageAction element of a pattern instance as value fields, each paired
 * with an Is...Default flag. LoadFrom reads the values and flags from a PatternInstanceElement of
 * type ImageAction, and public setters clear the flag of what they assign. SaveTo writes back only
 * the settings whose flag is false, between setting and clearing a serializing marker on the
 * element. Parent ties the object to a SettingsStandardActionsElement, and Settings is reached
 * through it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using System.Globalization;

namespace SyriVia.Patterns.PXWorkWith
{
	public class SettingsImageActionElement : IPXWorkWithSettingsElement
	{
		#region Local declarations


		/// <summary>
		/// Returned by ToString; it holds "&lt;Unknown&gt;" until LoadFrom takes element.Name.
		/// </summary>
		protected string m_ElementName;

		/// <summary>
		/// Each value has an Is...Default partner that stays true while the value is the Initialize
		/// default or was reported default by the loaded element; SaveAttribute skips it while
		/// true.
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

		private bool m_PreProgrammed;
		private bool m_IsPreProgrammedDefault;


		/// <summary>
		/// Set only from inside the assembly; Settings reads through it and needs it assigned.
		/// </summary>
		private SettingsStandardActionsElement m_Parent = null;
		private string m_InternalPath;


		#endregion

		public SettingsImageActionElement()
		{
			this.Initialize();
		}

		/// <summary>
		/// Sets every setting back to its default with its flag true: strings "", DefaultMode and
		/// PreProgrammed true. LoadFrom calls it before reading, so a reload starts from a clean
		/// state.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";

			m_Caption = (""); 
			m_IsCaptionDefault = (true);
			m_Tooltip = (""); 
			m_IsTooltipDefault = (true);
			m_Image = (""); 
			m_IsImageDefault = (true);
			m_DisabledImage = (""); 
			m_IsDisabledImageDefault = (true);
			m_DefaultMode = (true); 
			m_IsDefaultModeDefault = (true);
			m_ButtonClass = (""); 
			m_IsButtonClassDefault = (true);
			m_PreProgrammed = (true); 
			m_IsPreProgrammedDefault = (true);
		}

		#region Navigation
		
		/// <summary>
		/// Reaches Settings through the parent; with Parent still null the call is made on null and
		/// throws.
		/// </summary>
		public PXWorkWithSettings  Settings
		{
			get
			{
				return (this.Parent as IPXWorkWithSettingsElement).Settings;
			}
		}

		[CLSCompliant(false)]
		public SettingsStandardActionsElement  Parent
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
			get
			{
				return this.Parent;
			}
		}

		internal string ElementName 
		{
			get
			{
				return m_ElementName;
			}
		}



		#endregion
		#region General Properties

		public string Caption
		{ 
			get
			{
				return m_Caption;
			}
			// Any assignment clears the flag, including one that repeats the current value. The
			// same holds for every setter below.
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
		#region IO

		#region Methods for reading
		
		internal void LoadFrom(PatternInstanceElement element)
		{
			this.InternalPath = element.InternalPath;

			// InternalPath has already been assigned above, from the same argument.
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			// Accepts only an element whose Type is exactly "ImageAction"; SaveTo applies the same
			// rule.
			if (element.Type != "ImageAction")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "ImageAction"));
			}

			// Runs only after both checks pass, so a rejected element leaves the settings
			// unchanged.
			this.Initialize();

			m_ElementName = element.Name;

			// Each setting reads its value together with the element's default state. A value left
			// at default in the element stays flagged, and SaveTo does not write it back.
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
		}

		#endregion
		#region Methods for writing
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			if (element.Type != "ImageAction")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "ImageAction"));
			}

			// Calls the element's Initialize first; afterwards only the non-default settings below
			// are written by this call.
			element.Initialize();

			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true); //Improve Performance

			SaveAttribute(element, "Caption", m_Caption, m_IsCaptionDefault);
			SaveAttribute(element, "Tooltip", m_Tooltip, m_IsTooltipDefault);
			SaveAttribute(element, "Image", m_Image, m_IsImageDefault);
			SaveAttribute(element, "DisabledImage", m_DisabledImage, m_IsDisabledImageDefault);
			// A boxed bool is never null, so DefaultMode is written whenever its flag is false,
			// including the value false.
			SaveAttribute(element, "DefaultMode", m_DefaultMode, m_IsDefaultModeDefault);
			SaveAttribute(element, "ButtonClass", m_ButtonClass, m_IsButtonClassDefault);
			SaveAttribute(element, "PreProgrammed", m_PreProgrammed, m_IsPreProgrammedDefault);


			// Takes the path from the element only after every attribute has been written.
			this.InternalPath = element.InternalPath;

			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Stores attValue only when it is not flagged default and not null. Example: Tooltip =
		/// "Open" clears the flag and is stored; Tooltip = null clears the flag but stores nothing.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}


		#endregion

		#endregion

		/// <summary>
		/// Copies the seven settings through the setters, so every flag on the copy is false and
		/// its SaveTo writes all seven. ElementName, Parent and InternalPath are not carried over,
		/// so the copy shows "&lt;Unknown&gt;" and has no parent.
		/// </summary>
		public SettingsImageActionElement Clone()
		{
			return new SettingsImageActionElement
			{
				Caption = this.Caption, 
				Tooltip = this.Tooltip, 
				Image = this.Image, 
				DisabledImage = this.DisabledImage, 
				DefaultMode = this.DefaultMode, 
				ButtonClass = this.ButtonClass, 
				PreProgrammed = this.PreProgrammed
			};
		}

		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Clone()
		{
			return Clone();
		}

		#region Methods

		/// <summary>
		/// An empty path returns this element. Since there are no child elements, any first segment
		/// throws, naming that segment and this type.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}
			string element = path[0];

			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", element, GetType()));
		}

		/// <summary>
		/// Shows ElementName, which is "&lt;Unknown&gt;" before LoadFrom.
		/// </summary>
		public override string ToString()
		{
			return String.Format(CultureInfo.CurrentCulture, "{0}", ElementName);
		}

		#endregion
	}
}
