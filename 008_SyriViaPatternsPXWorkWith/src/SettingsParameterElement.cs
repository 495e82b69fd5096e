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
	/// One named parameter of the security check.
	/// </summary>
	public class SettingsParameterElement: IPXWorkWithSettingsElement
	{
		protected string m_ElementName;
		private string m_Name;
		private bool m_IsNameDefault;

		private SettingsSecurityElement m_Parent;

		private string m_InternalPath;

		public SettingsParameterElement()
		{
			Initialize();
		}

		public void Initialize()
		{
			// Name starts empty and marked default, so a new parameter saves no Name attribute
			// until one is assigned.
			m_ElementName = "<Unknown>";
			m_Name = "";
			m_IsNameDefault = true;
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
		public SettingsSecurityElement Parent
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



		public string Name
		{
			get
			{
				return m_Name;
			}
			set
			{
				// Any assignment, even of the same value, marks Name as set.
				m_Name = value;
				m_IsNameDefault = false;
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

			if (element.Type != "Parameter")
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "Parameter"));

			this.Initialize();
			m_ElementName = element.Name;
			// Name is read together with its default flag, so SaveTo writes it back only if the
			// definition had it set.
			m_Name = element.Attributes.GetPropertyValue<string>("Name");
			m_IsNameDefault = element.Attributes.IsPropertyDefault("Name");
		}

		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");

			if (element.Type != "Parameter")
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "Parameter"));

			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			SaveAttribute(element, "Name", m_Name, m_IsNameDefault);
			this.InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");

		}

		/// <summary>
		/// Writes the name only when it was set and is not null.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if ((!isAttDefault) && (attValue != null))
			{
				element.Attributes[attName] = attValue;
			}
		}

		/// <summary>
		/// Only Name is copied. The clone has no Parent, and its Name is marked as set even when
		/// the source held the default.
		/// </summary>
		public SettingsParameterElement	Clone()
		{
			return new SettingsParameterElement
			{
				Name = this.Name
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
			// A parameter has no children. An empty path returns it, and any further segment
			// throws.
			if (path.Count == 0)
				return this;

			string childName = path[0];
			throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName, this.GetType()));
		}

		public override string ToString()
		{
			// Shows the parameter's Name rather than its element name, so a new parameter shows an
			// empty string.
			return String.Format(CultureInfo.CurrentCulture, "{0}", this.Name);
		}
	}
}
