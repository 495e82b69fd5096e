/*
 * Holds the settings of the cancel action and moves them to and from a PatternInstanceElement of
 * type "CancelAction". It carries the same common action settings as SettingsActionElement, plus
 * PreProgrammed, GXEvent, IgnoreGXObject and SetCallerCancelFlag. Each value has an Is...Default
 * flag. Setters clear the flag, LoadFrom copies the element's default state, and SaveTo writes
 * only non-default values between setting and resetting the serializing marker. Settings is
 * reached through the parent SettingsStandardActionsElement, which must be attached first.
 * GetElement treats this element as the end of a path.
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
    public class SettingsCancelActionElement: IPXComposerSettingsElement
    {
		/// <summary>
		/// LoadFrom sets this from the source element's name. Otherwise it stays "&lt;Unknown&gt;",
		/// which ToString shows.
		/// </summary>
		protected string m_ElementName = "<Unknown>";

		private string m_Caption = "";

		/// <summary>
		/// Every value field has a matching Is...Default flag that starts as true. Only a setter or
		/// LoadFrom turns it false, and SaveTo writes a value only when its flag is false.
		/// </summary>
		private bool m_IsCaptionDefault = true;

		private string m_Tooltip = "";

		private bool m_IsTooltipDefault = true;

		private string m_Image = "";

		private bool m_IsImageDefault = true;

		private string m_DisabledImage = "";

		private bool m_IsDisabledImageDefault = true;

		private bool m_DefaultMode = true;

		private bool m_IsDefaultModeDefault = true;

		private string m_ButtonClass = "";

		private bool m_IsButtonClassDefault = true;

		/// <summary>
		/// The cancel-specific starting values are PreProgrammed true, GXEvent false,
		/// IgnoreGXObject false and SetCallerCancelFlag true. Initialize repeats them and must stay
		/// in step with these initializers.
		/// </summary>
		private bool m_PreProgrammed = true;

		private bool m_IsPreProgrammedDefault = true;

		private bool m_GXEvent = false;

		private bool m_IsGXEventDefault = true;

		private bool m_IgnoreGXObject = false;

		private bool m_IsIgnoreGXObjectDefault = true;

		private bool m_SetCallerCancelFlag = true;

		private bool m_IsSetCallerCancelFlagDefault = true;



        public SettingsCancelActionElement()
        {
            Initialize();
        }
        
        /// <summary>
        /// Restores all eleven value fields and their flags to the initializer values. LoadFrom
        /// calls it after its type check, so a rejected element leaves the current state alone.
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
			m_PreProgrammed = true;
			m_IsPreProgrammedDefault = true;
			m_GXEvent = false;
			m_IsGXEventDefault = true;
			m_IgnoreGXObject = false;
			m_IsIgnoreGXObjectDefault = true;
			m_SetCallerCancelFlag = true;
			m_IsSetCallerCancelFlagDefault = true;
        }
        
		public PXComposerSettings Settings
		{
			get
			{
				// Delegates to the parent's Settings. Reading it before a parent is attached
				// throws a NullReferenceException.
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
			// Set from within the assembly by SettingsStandardActionsElement when it creates or
			// receives this element.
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
			// Like every setter here, it marks the value as explicitly set even when the new value
			// equals the old one, so SaveTo will then store it.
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
		
		/// <Summary>If active, runs at the begining of the event true or false method. Designed to hold the HasChanges() validation</Summary>
		public bool PreProgrammed
		{
			get
			{
				return m_PreProgrammed;
			}
			// Assigning true, which is also the starting value, still clears the default flag and
			// makes SaveTo write the value.
			set
			{
				m_PreProgrammed = value;
				m_IsPreProgrammedDefault = false;
			}
		}
		
		/// <Summary>Includes optional ExitOnCancelHook() method to be manually implemented with the actions that should run only if cancel confirmation returns YES. To implement the method, create it as an event, write it's code, check the generated form for the result of 'Find normal usages', then translate to GX style.</Summary>
		public bool GXEvent
		{
			get
			{
				return m_GXEvent;
			}
			set
			{
				m_GXEvent = value;
				m_IsGXEventDefault = false;
			}
		}
		
		/// <Summary>If true, it will not call the CancelExec method. This gives the same behaviour as old PXPlus SetCallerCancelFlag method.</Summary>
		public bool IgnoreGXObject
		{
			get
			{
				return m_IgnoreGXObject;
			}
			// IgnoreGXObject and SetCallerCancelFlag are stored independently; nothing in this
			// class ties one to the other.
			set
			{
				m_IgnoreGXObject = value;
				m_IsIgnoreGXObjectDefault = false;
			}
		}
		
		/// <Summary>If false, it will not set the callers cancel flag. This allows ignoring the GeneXus CancelExec method only in this form, but respecting the flag in other forms.</Summary>
		public bool SetCallerCancelFlag
		{
			get
			{
				return m_SetCallerCancelFlag;
			}
			set
			{
				m_SetCallerCancelFlag = value;
				m_IsSetCallerCancelFlagDefault = false;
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
            // Only "CancelAction" elements are accepted. A plain "Action" element is rejected even
            // though it shares the first six attributes.
            if(element.Type != "CancelAction")
            {
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "CancelAction"));
            }
			// The reset clears the element name and all flags before the element's values are
			// copied in.
			Initialize();
			m_ElementName = element.Name;
			// Direct field writes keep the element's own default state. Going through the setters
			// would mark every loaded value as explicitly set.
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
			// The four cancel-specific values are read as booleans, the same way DefaultMode is.
			m_PreProgrammed = element.Attributes.GetPropertyValue<bool>("PreProgrammed");
			m_IsPreProgrammedDefault = element.Attributes.IsPropertyDefault("PreProgrammed");
			m_GXEvent = element.Attributes.GetPropertyValue<bool>("GXEvent");
			m_IsGXEventDefault = element.Attributes.IsPropertyDefault("GXEvent");
			m_IgnoreGXObject = element.Attributes.GetPropertyValue<bool>("IgnoreGXObject");
			m_IsIgnoreGXObjectDefault = element.Attributes.IsPropertyDefault("IgnoreGXObject");
			m_SetCallerCancelFlag = element.Attributes.GetPropertyValue<bool>("SetCallerCancelFlag");
			m_IsSetCallerCancelFlagDefault = element.Attributes.IsPropertyDefault("SetCallerCancelFlag");
		}
		
		internal void SaveTo(PatternInstanceElement element)
		{
			if(element == null)
			{
				throw new ArgumentNullException("element");
			}
            if(element.Type != "CancelAction")
            {
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "CancelAction"));
            }
			// After element.Initialize(), only values whose default flag is false are written
			// back.
			element.Initialize();
			// The serializing marker stays set while the ten SaveAttribute calls run and is reset
			// silently at the end. Keep any new attribute writes between the two calls.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
            SaveAttribute(element, "Caption", m_Caption, m_IsCaptionDefault);
            SaveAttribute(element, "Tooltip", m_Tooltip, m_IsTooltipDefault);
            SaveAttribute(element, "Image", m_Image, m_IsImageDefault);
            SaveAttribute(element, "DisabledImage", m_DisabledImage, m_IsDisabledImageDefault);
            SaveAttribute(element, "DefaultMode", m_DefaultMode, m_IsDefaultModeDefault);
            SaveAttribute(element, "ButtonClass", m_ButtonClass, m_IsButtonClassDefault);
            // Example: if only SetCallerCancelFlag = false was assigned, that is the single
            // attribute written, and the other nine keep their flags true and are skipped.
            SaveAttribute(element, "PreProgrammed", m_PreProgrammed, m_IsPreProgrammedDefault);
            SaveAttribute(element, "GXEvent", m_GXEvent, m_IsGXEventDefault);
            SaveAttribute(element, "IgnoreGXObject", m_IgnoreGXObject, m_IsIgnoreGXObjectDefault);
            SaveAttribute(element, "SetCallerCancelFlag", m_SetCallerCancelFlag, m_IsSetCallerCancelFlagDefault);
            // Records the target's InternalPath, so the object follows where it was last saved.
            InternalPath = element.InternalPath;
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		
		private void SaveAttribute(PatternInstanceElement element, string attName, Object attValue, bool isAttDefault)
		{
            // Skips default values and nulls. A bool is boxed here and is never null, so for
            // booleans only the flag decides.
            if (!isAttDefault && attValue != null)
            {
                element.Attributes[attName] = attValue;
            }
		}

		public SettingsCancelActionElement Clone()
		{
			// Values are copied through the setters, so every default flag in the clone is false
			// and all ten values would be saved. ElementName, Parent and InternalPath are not
			// copied.
			return new SettingsCancelActionElement()
			{
				Caption = this.Caption,
				Tooltip = this.Tooltip,
				Image = this.Image,
				DisabledImage = this.DisabledImage,
				DefaultMode = this.DefaultMode,
				ButtonClass = this.ButtonClass,
				PreProgrammed = this.PreProgrammed,
				GXEvent = this.GXEvent,
				IgnoreGXObject = this.IgnoreGXObject,
				SetCallerCancelFlag = this.SetCallerCancelFlag
			};
		}
		IPXComposerSettingsElement IPXComposerSettingsElement.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// With no path left, this element is the target. Any further segment throws, because a
		/// cancel action has no children.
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
