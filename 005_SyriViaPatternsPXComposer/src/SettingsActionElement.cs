/*
 * Holds the settings of one action (caption, tooltip, enabled and disabled images, button class,
 * DefaultMode and Internal) and moves them to and from a PatternInstanceElement of type "Action".
 * Each setting is a value field paired with an Is...Default flag. The public setters clear that
 * flag, LoadFrom copies both the value and the element's own default state, and SaveTo writes only
 * values whose flag is cleared. A parent SettingsStandardActionsElement must be attached before
 * Settings is read, because Settings is reached through it. GetElement ends a path lookup here,
 * since an action has no children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns;
using Artech.Common.Helpers;
using Artech.Common.Framework.Commands;
using Artech.Common.Collections;
using System.CodeDom;
using Artech.Genexus.Common;
using Artech.Common.Diagnostics;
using System.Security.Cryptography;
using System.Xml.Serialization;
using Artech.Architecture.Common.Objects;
using Artech.Common;
using Artech.Udm.Framework;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Parts;
using Artech.Genexus.Common.Parts.SDT;
using Artech.Architecture.Common.Services;
using System.Globalization;
using Artech.Common.Properties;
using System.Drawing;
namespace SyriVia.Patterns.PXComposer
{
    public class SettingsActionElement: IPXComposerSettingsElement
    {
		/// <summary>
		/// LoadFrom sets this from the source element's name. It stays "&lt;Unknown&gt;" on new,
		/// reset or cloned objects, and ToString shows it.
		/// </summary>
		protected string m_ElementName = "<Unknown>";

		private string m_Caption = "";

		/// <summary>
		/// Each Is...Default flag records whether the value beside it is still the default. SaveTo
		/// skips a value while its flag is true.
		/// </summary>
		private bool m_IsCaptionDefault = true;

		private string m_Tooltip = "";

		private bool m_IsTooltipDefault = true;

		private string m_Image = "";

		private bool m_IsImageDefault = true;

		private string m_DisabledImage = "";

		private bool m_IsDisabledImageDefault = true;

		/// <summary>
		/// DefaultMode starts as true and Internal as false. Initialize repeats these starting
		/// values, so the two places must stay in step.
		/// </summary>
		private bool m_DefaultMode = true;

		private bool m_IsDefaultModeDefault = true;

		private string m_ButtonClass = "";

		private bool m_IsButtonClassDefault = true;

		private bool m_Internal = false;

		private bool m_IsInternalDefault = true;



        public SettingsActionElement()
        {
            Initialize();
        }
        
        /// <summary>
        /// Puts every field back to the same values as the field initializers, with all default
        /// flags true. LoadFrom calls it before reading, so nothing from an earlier load survives.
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
			m_Internal = false;
			m_IsInternalDefault = true;
        }
        
		public PXComposerSettings Settings
		{
			get
			{
				// Reaches the settings through the parent. With no Parent attached this throws a
				// NullReferenceException.
				return ((IPXComposerSettingsElement)Parent).Settings;
			}
		}

        private SettingsStandardActionsElement m_Parent;
		public SettingsStandardActionsElement Parent
		{
			get
			{
				return m_Parent;
			}
			// Only code in this assembly attaches the parent. SettingsStandardActionsElement does
			// it in Initialize and in each action setter.
			internal set
			{
				m_Parent = value;
			}
		}

        IPXComposerSettingsElement IPXComposerSettingsElement.Parent
        {
            get
            {
                return Parent;
            }
        }
		
		internal string ElementName
		{
			get
			{
				return m_ElementName;
			}
		}
		
		/// <Summary>Caption of the action</Summary>
		public string Caption
		{
			get
			{
				return m_Caption;
			}
			// Any assignment, even of the same value or an empty string, marks Caption as no
			// longer default, so SaveTo will write it. The other setters follow the same rule.
			set
			{
				m_Caption = value;
				m_IsCaptionDefault = false;
			}
		}
		
		/// <Summary>Action's tooltip</Summary>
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
		
		/// <Summary>Image to use for enabled action</Summary>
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
		
		/// <Summary>Image to use for disabled action. If empty it uses a grayscale version of the enabled image</Summary>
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
		
		/// <Summary>Whether this could be the form's default event in GX4U mode</Summary>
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
		
		/// <Summary>css class for the button in the footer</Summary>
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
		
		/// <Summary>Whether the action is internal.</Summary>
		public bool Internal
		{
			get
			{
				return m_Internal;
			}
			set
			{
				m_Internal = value;
				m_IsInternalDefault = false;
			}
		}
		
        private string m_InternalPath = null;
		/// <Summary>The internal path of the element, in the object that contains it.</Summary>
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
		
		internal void LoadFrom(PatternInstanceElement element)
		{
            InternalPath = element.InternalPath;
            
			if(element == null)
			{
				throw new ArgumentNullException("element");
			}
            // The type check rejects elements of every other type, so a "CancelAction" element
            // cannot be loaded into this class.
            if(element.Type != "Action")
            {
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "Action"));
            }
			// The reset comes after the checks, so a rejected element leaves the current values
			// untouched.
			Initialize();
			m_ElementName = element.Name;
			// Fields are assigned directly instead of through the setters, so each default flag
			// comes from IsPropertyDefault rather than being forced to false.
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
			m_Internal = element.Attributes.GetPropertyValue<bool>("Internal");
			m_IsInternalDefault = element.Attributes.IsPropertyDefault("Internal");
		}
		
		internal void SaveTo(PatternInstanceElement element)
		{
			if(element == null)
			{
				throw new ArgumentNullException("element");
			}
            if(element.Type != "Action")
            {
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "Action"));
            }
			// After element.Initialize(), each SaveAttribute call stores its value only when it is
			// marked non-default.
			element.Initialize();
			// The serializing marker is set silently before the writes and reset silently after
			// them. The two calls must stay paired around the SaveAttribute calls.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
            SaveAttribute(element, "Caption", m_Caption, m_IsCaptionDefault);
            SaveAttribute(element, "Tooltip", m_Tooltip, m_IsTooltipDefault);
            SaveAttribute(element, "Image", m_Image, m_IsImageDefault);
            SaveAttribute(element, "DisabledImage", m_DisabledImage, m_IsDisabledImageDefault);
            SaveAttribute(element, "DefaultMode", m_DefaultMode, m_IsDefaultModeDefault);
            SaveAttribute(element, "ButtonClass", m_ButtonClass, m_IsButtonClassDefault);
            SaveAttribute(element, "Internal", m_Internal, m_IsInternalDefault);
            // InternalPath is refreshed from the target element, so it follows where the settings
            // were last saved.
            InternalPath = element.InternalPath;
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		
		private void SaveAttribute(PatternInstanceElement element, string attName, Object attValue, bool isAttDefault)
		{
            // Example: after Caption = "OK" the flag is false and "OK" is stored, while a Caption
            // that was never set keeps its flag true and is not written. Null values are skipped
            // as well.
            if (!isAttDefault && attValue != null)
            {
                element.Attributes[attName] = attValue;
            }
		}

		public SettingsActionElement Clone()
		{
			// The copy goes through the public setters, so every default flag in the clone is
			// false and its SaveTo writes all seven values. ElementName, Parent and InternalPath
			// are not copied.
			return new SettingsActionElement()
			{
				Caption = this.Caption,
				Tooltip = this.Tooltip,
				Image = this.Image,
				DisabledImage = this.DisabledImage,
				DefaultMode = this.DefaultMode,
				ButtonClass = this.ButtonClass,
				Internal = this.Internal
			};
		}
		IPXComposerSettingsElement IPXComposerSettingsElement.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// An empty path returns this element. Any segment left over throws with that segment's
		/// name, because actions have no children.
		/// </summary>
		internal object GetElement(List<string> path)
		{
            if (path.Count == 0)
            {
				return this;
            }
            string elementName = path[0];
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName, this.GetType()));
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.CurrentCulture, "{0}", ElementName);
		}
    }
}
