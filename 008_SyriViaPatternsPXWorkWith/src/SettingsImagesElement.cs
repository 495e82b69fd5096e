/*
 * Holds the image settings of an "Images" pattern instance element: six image names, each paired
 * with a flag that says whether it is still at its default. LoadFrom reads values and flags from
 * the element, SaveTo writes only changed, non-null values, and Clone copies the values. The
 * element has no children, so GetElement ends any path here.
 */
using System;
using System.Collections.Generic;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Helpers.Structure;
using Artech.Common.Diagnostics;
using System.Windows.Forms;

namespace SyriVia.Patterns.PXWorkWith
{
	public class SettingsImagesElement : IPXWorkWithSettingsElement
	{
		#region Fields
		/// <summary>
		/// Name of the element this object was loaded from; it stays "&lt;Unknown&gt;" until
		/// LoadFrom sets it.
		/// </summary>
		protected string m_ElementName;
		/// <summary>
		/// Each value below is followed by its default flag. Setters clear the flag, LoadFrom
		/// copies it from the element, and SaveTo writes a value only when its flag is false.
		/// </summary>
		private string m_ButtonLeft;
		private bool m_IsButtonLeftDefault;
		private string m_ButtonBackground;
		private bool m_IsButtonBackgroundDefault;
		private string m_ButtonRight;
		private bool m_IsButtonRightDefault;
		private string m_Prompt;
		private bool m_IsPromptDefault;
		private string m_GridAlert;
		private bool m_IsGridAlertDefault;
		private string m_GridAlertDisabled;
		private bool m_IsGridAlertDisabledDefault;
		private PXWorkWithSettings m_Parent;
		private string m_InternalPath;
		#endregion


		public SettingsImagesElement()
		{
			Initialize();
		}

		/// <summary>
		/// The button and prompt images default to empty strings and the two grid alert images to
		/// named defaults; every flag starts true.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
            m_ButtonLeft = "";
            m_IsButtonLeftDefault = true;
            m_ButtonBackground = "";
            m_IsButtonBackgroundDefault = true;
            m_ButtonRight = "";
            m_IsButtonRightDefault = true;
            m_Prompt = "";
            m_IsPromptDefault = true;
            m_GridAlert = "PXToolsGridAlert";
            m_IsGridAlertDefault = true;
            m_GridAlertDisabled = "PXToolsActionDisabled";
            m_IsGridAlertDisabledDefault = true;
		}

		#region IPXWorkWithSettingsElement Members
		/// <summary>
		/// Goes through Parent to reach the root settings and throws NullReferenceException when no
		/// Parent is set.
		/// </summary>
		public PXWorkWithSettings Settings
		{
			get { return ((IPXWorkWithSettingsElement)Parent).Settings; }
		}

		public PXWorkWithSettings Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Parent
		{
			get { return Parent; }
		}

		internal string ElementName
		{
			get { return m_ElementName; }
		}

		public string ButtonLeft
		{
			get { return m_ButtonLeft; }
			set
			{
				m_ButtonLeft = value;
				m_IsButtonLeftDefault = false;
			}
		}

		public string ButtonBackground
		{
			get { return m_ButtonBackground; }
			set
			{
				m_ButtonBackground = value;
				m_IsButtonBackgroundDefault = false;
			}
		}

		public string ButtonRight
		{
			get { return m_ButtonRight; }
			set
			{
				m_ButtonRight = value;
				m_IsButtonRightDefault = false;
			}
		}

		public string Prompt
		{
			get { return m_Prompt; }
			set
			{
				m_Prompt = value;
				m_IsPromptDefault = false;
			}
		}

		public string GridAlert
		{
			get { return m_GridAlert; }
			set
			{
				m_GridAlert = value;
				m_IsGridAlertDefault = false;
			}
		}

		public string GridAlertDisabled
		{
			get { return m_GridAlertDisabled; }
			set
			{
				m_GridAlertDisabled = value;
				m_IsGridAlertDisabledDefault = false;
			}
		}

		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}

		/// <summary>
		/// Refills this object from an element of type "Images" and throws PatternInstanceException
		/// for any other type. Initialize runs first, then each value and its default flag are read
		/// by attribute name.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "Images")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'",
					this.GetType().FullName, "Images"));

			Initialize();
			m_ElementName = element.Name;
            m_ButtonLeft = element.Attributes.GetPropertyValue<string>("ButtonLeft");
            m_IsButtonLeftDefault = element.Attributes.IsPropertyDefault("ButtonLeft");
			m_ButtonBackground = element.Attributes.GetPropertyValue<string>("ButtonBackground");
			m_IsButtonBackgroundDefault = element.Attributes.IsPropertyDefault("ButtonBackground");
            m_ButtonRight = element.Attributes.GetPropertyValue<string>("ButtonRight");
            m_IsButtonRightDefault = element.Attributes.IsPropertyDefault("ButtonRight");
            m_Prompt = element.Attributes.GetPropertyValue<string>("Prompt");
            m_IsPromptDefault = element.Attributes.IsPropertyDefault("Prompt");
            m_GridAlert = element.Attributes.GetPropertyValue<string>("GridAlert");
            m_IsGridAlertDefault = element.Attributes.IsPropertyDefault("GridAlert");
            m_GridAlertDisabled = element.Attributes.GetPropertyValue<string>("GridAlertDisabled");
            m_IsGridAlertDisabledDefault = element.Attributes.IsPropertyDefault("GridAlertDisabled");
			
		}

		/// <summary>
		/// Writes the changed settings into an "Images" element while the serializing marker is
		/// raised, then records the element's path. An empty string counts as a value: a ButtonLeft
		/// set to "" is non-null, so once changed it is written.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "Images")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'",
					this.GetType().FullName, "Images"));

			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			SaveAttribute(element, "ButtonLeft", m_ButtonLeft, m_IsButtonLeftDefault);
			SaveAttribute(element, "ButtonBackground", m_ButtonBackground, m_IsButtonBackgroundDefault);
            SaveAttribute(element, "ButtonRight", m_ButtonRight, m_IsButtonRightDefault);
            SaveAttribute(element, "Prompt", m_Prompt, m_IsPromptDefault);
            SaveAttribute(element, "GridAlert", m_GridAlert, m_IsGridAlertDefault);
            SaveAttribute(element, "GridAlertDisabled", m_GridAlertDisabled, m_IsGridAlertDisabledDefault);

			
			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Writes only when the attribute was changed and is not null, so an unchanged setting
		/// leaves the element's own default in place.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
				element.Attributes[attName] = attValue;
		}

		/// <summary>
		/// Every value goes through a setter, so all six default flags are false in the copy and
		/// its SaveTo writes every non-null value. Parent, InternalPath and ElementName are not
		/// copied.
		/// </summary>
		public SettingsImagesElement Clone()
		{
			return new SettingsImagesElement
			{
				ButtonLeft = this.ButtonLeft,
				ButtonBackground = this.ButtonBackground,
				ButtonRight = this.ButtonRight,
				Prompt = this.Prompt,
				GridAlert = this.GridAlert,
				GridAlertDisabled = this.GridAlertDisabled
			};
		}

		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// End of a path lookup: an empty path returns this object, and any remaining entry throws
		/// PatternInstanceException naming that entry.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
				return this;
			string element = path[0];

			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", element, this.GetType()));
		}
		#endregion

		#region Object Members
		/// <summary>
		/// Returns the fixed type name "Images".
		/// </summary>
		public override string ToString()
		{
			return "Images";
		}
		#endregion

	}
}
