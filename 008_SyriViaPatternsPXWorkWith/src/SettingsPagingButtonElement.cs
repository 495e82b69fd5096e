using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Globalization;

using Artech;
using Artech.Common;
using Artech.Common.Properties;
using Artech.Common.Helpers;
using Artech.Common.Helpers.Structure;
using Artech.Genexus;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Helpers;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Types;

using Artech.Architecture.Common.Services;
using Artech.Architecture.Common.Objects;

using Artech.Architecture.UI.Framework.Services;

using Artech.Udm.Framework;

using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXWorkWith
{
	/// <summary>
	/// One paging button: a caption, an image and a disabled image, each with a flag telling
	/// whether it still holds its default.
	/// </summary>
	public class SettingsPagingButtonElement: IPXWorkWithSettingsElement
	{
		protected string m_ElementName;
		private string m_Caption;
		private bool m_IsCaptionDefault;
		private string m_Image;
		private bool m_IsImageDefault;
		private string m_DisabledImage;
		private bool m_IsDisabledImageDefault;

		private SettingsPagingButtonsElement m_Parent;

		private string m_InternalPath;

		public SettingsPagingButtonElement()
		{
			Initialize();
		}

		/// <summary>
		/// All values start as empty strings marked default, so SaveTo writes none of them until
		/// they are set.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_Caption = "";
			m_IsCaptionDefault = true;
			m_Image = "";
			m_IsImageDefault = true;
			m_DisabledImage = "";
			m_IsDisabledImageDefault = true;
		}




		public PXWorkWithSettings Settings
		{
			get
			{
				return ((IPXWorkWithSettingsElement)Parent).Settings;
			}
		}

		/// <summary>
		/// Gets or sets the parent element
		/// </summary>
		public SettingsPagingButtonsElement Parent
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

		// Explicit interface implementation does not allow covariant return types.
		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Parent
		{
			get
			{
				return this.Parent;
			}
		}

		/// <summary>
		/// Gets the unique name of the corresponding element within its parent.
		/// </summary>
		internal string ElementName
		{
			get
			{
				return m_ElementName;
			}
		}





		public string Caption
		{
			get
			{
				return m_Caption;
			}
			// Any assignment, even of an empty or unchanged value, clears the default flag, so the
			// value is written on save.
			set
			{
				m_Caption = value;
				m_IsCaptionDefault = false;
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

		/// <summary>
		/// Gets the internal path.
		/// </summary>
		/// <value>The full internal path of the corresponding element, as a slash-separated list of child names (for example <c>"Settings/Level"</c>), or <c>null</c> if the corresponding element belongs to a detached settings object.</value>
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
			this.InternalPath = element.InternalPath;

			if (element == null)
				throw new ArgumentNullException("element");

			if (element.Type != "PagingButton")
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "PagingButton"));

			this.Initialize();
			m_ElementName = element.Name;
			// Each value and its default flag are read separately. A property left at its default
			// keeps its flag set and is not written back by SaveTo.
			m_Caption = element.Attributes.GetPropertyValue<string>("Caption");
			m_IsCaptionDefault = element.Attributes.IsPropertyDefault("Caption");
			m_Image = element.Attributes.GetPropertyValue<string>("Image");
			m_IsImageDefault = element.Attributes.IsPropertyDefault("Image");
			m_DisabledImage = element.Attributes.GetPropertyValue<string>("DisabledImage");
			m_IsDisabledImageDefault = element.Attributes.IsPropertyDefault("DisabledImage");
		}

		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");

			if (element.Type != "PagingButton")
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "PagingButton"));

			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			SaveAttribute(element, "Caption", m_Caption, m_IsCaptionDefault);
			SaveAttribute(element, "Image", m_Image, m_IsImageDefault);
			SaveAttribute(element, "DisabledImage", m_DisabledImage, m_IsDisabledImageDefault);
			this.InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");

		}

		/// <summary>
		/// Writes only values that were explicitly set and are not null. A null assigned through a
		/// setter is skipped even though its flag is cleared.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if ((!isAttDefault) && (attValue != null))
			{
				element.Attributes[attName] = attValue;
			}
		}

		/// <summary>
		/// Copying through the setters marks all three values as set, so the clone writes them on
		/// save even when the source held defaults. Parent and element name are not copied.
		/// </summary>
		public SettingsPagingButtonElement	Clone()
		{
			return new SettingsPagingButtonElement
			{
				Caption = this.Caption,
				Image = this.Image,
				DisabledImage = this.DisabledImage
			};
		}

		// Explicit interface implementation does not allow covariant return types.
		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Clone()
		{
			return this.Clone();
		}

		/// <summary>
		/// Gets the element at a specified path inside this element.
		/// </summary>
		/// <param name="path">Unclaimed path relative to this element. Each item is expected to be the name of an element
		/// in the path, optionally followed by an index.</param>
		/// <returns>The element or <c>null</c> if none is found.</returns>
		internal object GetElement(List<string> path)
		{
			// A button has no children. An empty path returns it, and any further segment throws.
			if (path.Count == 0)
				return this;

			string childName = path[0];
			throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName, this.GetType()));
		}

		/// <summary>
		/// Shows the element name, which stays "&lt;Unknown&gt;" until LoadFrom runs.
		/// </summary>
		public override string ToString()
		{
			return String.Format(CultureInfo.CurrentCulture, "{0}", this.ElementName);
		}
	}
}
