/*
 * Holds the Caption, Image and DisabledImage texts of one paging button and moves them to and from
 * a PatternInstanceElement of type "PagingButton". Its parent is a SettingsPagingButtonsElement,
 * which keeps four of these and loads, saves and clones each one. Each value has a default flag:
 * Initialize sets it, the setter clears it, LoadFrom reads it back from the element, and SaveTo
 * checks it so that only explicitly set values are written.
 */
using System;
using System.Collections.Generic;
using Artech.Architecture.Common;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns;
using System.Drawing.Design;
using Artech.Common.Collections;
using Artech.Common.Properties;
using Artech.Udm.Framework;
using System.Drawing;
using Artech.Genexus.Common;
using Artech.Common;
using Artech.Genexus.Common.Parts;
using System.Globalization;

namespace SyriVia.Patterns.PXComposer
{
	#region Paging Button element
	public class SettingsPagingButtonElement : IPXComposerSettingsElement
	{
		#region Constructors
		public SettingsPagingButtonElement()
		{
			Initialize();
		}
		#endregion

		#region Initialization members

		/// <summary>
		/// Resets all three texts to empty strings marked as default. LoadFrom calls this before
		/// reading, so nothing from an earlier load survives.
		/// </summary>
		public void Initialize()
		{
			// Restores class variables to their default values.
			m_ElementName = "<Unknown>";
			m_Caption = "";
			m_IsCaptionDefault = true;
			m_Image = "";
			m_IsImageDefault = true;
			m_DisabledImage = "";
			m_IsDisabledImageDefault = true;

		}
		#endregion

		#region Access to parent ancestors
		/// <summary>Returns the root instance object.</summary>
		public PXComposerSettings Settings
		{
			// Goes through the parent SettingsPagingButtonsElement, which in turn asks its own
			// parent. With no Parent set this throws NullReferenceException.
			get { return ((IPXComposerSettingsElement)this.Parent).Settings; }
		}

		/// <summary>Parent instance object.</summary>
		private SettingsPagingButtonsElement m_Parent;
		/// <summary>Parent instance object.</summary>
		/// <remarks>Derived classes may need to interpret the parent object differently.</remarks>
		public SettingsPagingButtonsElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}
		IPXComposerSettingsElement IPXComposerSettingsElement.Parent
		{
			get { return this.Parent; }
		}
		#endregion

		#region Generic properties
		/// <summary>
		/// Filled from the stored element's Name, which is "First", "Previous", "Next" or "Last"
		/// when the parent loads the button. ToString shows this value.
		/// </summary>
		protected string m_ElementName;
		internal string ElementName
		{
			get { return m_ElementName; }
		}
		#endregion

		#region Unique properties
		private string m_Caption;
		private bool m_IsCaptionDefault;
		public string Caption
		{
			get { return m_Caption; }
			// Assigning marks Caption as explicitly set, which makes SaveTo write it; Image and
			// DisabledImage behave the same way.
			set
			{
				m_Caption = value;
				m_IsCaptionDefault = false;
			}
		}

		private string m_Image;
		private bool m_IsImageDefault;
		public string Image
		{
			get { return m_Image; }
			set
			{
				m_Image = value;
				m_IsImageDefault = false;
			}
		}

		private string m_DisabledImage;
		private bool m_IsDisabledImageDefault;
		public string DisabledImage
		{
			get { return m_DisabledImage; }
			set
			{
				m_DisabledImage = value;
				m_IsDisabledImageDefault = false;
			}
		}

		#endregion

		#region Serialization members

		private string m_InternalPath;
		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}

		/// <summary>
		/// Accepts only elements whose Type is "PagingButton" and throws PatternInstanceException
		/// otherwise. After the reset it copies the element's Name and each attribute together with
		/// its default state.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			this.InternalPath = element.InternalPath;
			if (element == null)
				throw new ArgumentNullException("element");

			if (element.Type != "PagingButton")
				throw new PatternInstanceException(string.Format(
					"Objects of class '{0}' can only be loaded from elements of type '{1}'",
					this.GetType().FullName, "PagingButton"));

			Initialize();

			m_ElementName = element.Name;

			m_Caption = element.Attributes.GetPropertyValue<string>("Caption");
			m_IsCaptionDefault = element.Attributes.IsPropertyDefault("Caption");
			m_Image = element.Attributes.GetPropertyValue<string>("Image");
			m_IsImageDefault = element.Attributes.IsPropertyDefault("Image");
			m_DisabledImage = element.Attributes.GetPropertyValue<string>("DisabledImage");
			m_IsDisabledImageDefault = element.Attributes.IsPropertyDefault("DisabledImage");
		}

		/// <summary>
		/// Writes into an element of type "PagingButton" after initializing it. Attributes that are
		/// still default or null are left unset, and the element's InternalPath is kept afterwards.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");

			if (element.Type != "PagingButton")
				throw new PatternInstanceException(string.Format(
					"Objects of class '{0}' can only be saved to elements of type '{1}'",
					this.GetType().FullName, "PagingButton"));

			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			SaveAttribute(element, "Caption", m_Caption, m_IsCaptionDefault);
			SaveAttribute(element, "Image", m_Image, m_IsImageDefault);
			SaveAttribute(element, "DisabledImage", m_DisabledImage, m_IsDisabledImageDefault);

			this.InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Example: a Caption loaded as a default keeps its flag true and is skipped, while Caption
		/// = "Next" clears the flag and stores "Next".
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
				element.Attributes[attName] = attValue;
		}
		#endregion

		#region Miscellaneous methods

		/// <summary>
		/// The copy gets all three texts through the setters, so each is treated as explicitly set.
		/// Its Parent is assigned by the SettingsPagingButtonsElement setter that receives it.
		/// </summary>
		public SettingsPagingButtonElement Clone()
		{
			return new SettingsPagingButtonElement()
			{
				Caption = this.Caption,
				Image = this.Image,
				DisabledImage = this.DisabledImage,
			};
		}
		IPXComposerSettingsElement IPXComposerSettingsElement.Clone()
		{
			return this.Clone();
		}

		/// <summary>
		/// A paging button has no children: an empty path returns this button, and any further
		/// segment throws PatternInstanceException.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
				return this;

			string element = path[0];
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", element, this.GetType()));
		}

		public override string ToString()
		{
			// Shows ElementName, which stays "<Unknown>" until LoadFrom has run.
			return string.Format(CultureInfo.CurrentCulture, "{0}", this.ElementName);
		}
		#endregion
	}
	#endregion
}
