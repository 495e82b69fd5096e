using System;
using System.Collections.Generic;
using Artech.Architecture.Common.Objects;
using Artech.Common.Helpers;
using Artech.Common.Properties;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXParameterRequest
{
	/// <summary>
	/// Contains a help content text of a given element and its language if exist
	/// </summary>
	public class SettingsHelpContentElement : IPXParameterRequestSettingsElement
	{
		/// <summary>
		/// Element name in the XML schema.
		/// </summary>
		protected string m_ElementName;

		/// <summary>
		/// Hepl content
		/// </summary>
		private string m_Value;
		/// <summary>
		/// <b>true</b> id property <see cref="Value"/> is set to default value.
		/// </summary>
		private bool m_IsValueDefault;

		/// <summary>
		/// Help content language
		/// </summary>
		private string m_Language;
		/// <summary>
		/// <b>true</b> id property <see cref="Language"/> is set to default value.
		/// </summary>
		private bool m_IsLanguageDefault;

		/// <summary>
		/// Object that contains this.
		/// </summary>
		private IPXParameterRequestSettingsElement m_Parent;

		/// <summary>
		/// Path of the internal path in the PatternInstance this object loaded from or saved to
		/// </summary>
		private string m_InternalPath;

		/// <summary>
		/// Constructor.
		/// </summary>
		public SettingsHelpContentElement()
		{
			Initialize();
		}

		/// <summary>
		/// By default Value is empty and Language is English. Both are flagged as default, so
		/// SaveTo leaves them out.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";

			m_Value = "";
			m_IsValueDefault = true;

			m_Language = LanguageValue.English;
			m_IsLanguageDefault = true;
		}

		public PXParameterRequestSettings Settings
		{
			get
			{
				// Parent must be set. Reading Settings on a content with no parent fails.
				return Parent.Settings;
			}
		}
		public IPXParameterRequestSettingsElement Parent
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
		IPXParameterRequestSettingsElement IPXParameterRequestSettingsElement.Parent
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

		/// <summary>
		/// Gets or sets help content
		/// </summary>
		/// <value>A <see cref="String"/>value with help content</value>
		public string Value
		{
			get
			{
				return m_Value;
			}
			set
			{
				// Any assignment marks Value as explicit, even of the empty string, so SaveTo
				// writes it.
				m_Value = value;
				m_IsValueDefault = false;
			}
		}
		/// <summary>
		/// Gets or sets help content language
		/// </summary>
		/// <value>A <see cref="String"/> value of help content language</value>
		public string Language
		{
			get
			{
				return m_Language;
			}
			set
			{
				// Accepts any string. LanguageValue lists the literal values, but nothing here
				// checks the assigned value against them.
				m_Language = value;
				m_IsLanguageDefault = false;
			}
		}

		/// <summary>
		/// Gets path of the internal path in the PatternInstance this object loaded from or saved to
		/// </summary>
		/// <value>Path of the internal path in the PatternInstance this object loaded from or saved to</value>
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

		/// <summary>
		/// Loads this instance from a PatternInstance element.
		/// </summary>
		/// <param name="element">Element where the PatternInstance is contained.</param>
		/// <exception cref="System.ArgumentNullException">The parameter is null.</exception>
		/// <exception cref="Artech.Packages.Patterns.PatternInstanceException">The type of the PatternInstance is incorrect.</exception>
		internal void LoadFrom(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			// Recorded before the type check, so it is kept even when the load then throws.
			InternalPath = element.InternalPath;
			if (element.Type != "HelpContent")
			{
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "HelpContent"));
			}

			// Resets first, so a reload keeps no value or flag from earlier state.
			Initialize();
			m_ElementName = element.Name;

			m_Value = element.Attributes.GetPropertyValue<string>("Value");
			m_IsValueDefault = element.Attributes.IsPropertyDefault("Value");

			m_Language = element.Attributes.GetPropertyValue<string>("Language");
			m_IsLanguageDefault = element.Attributes.IsPropertyDefault("Language");
		}

		/// <summary>
		/// Saves this instance to a PatternInstance.
		/// </summary>
		/// <param name="element">Element to contain the PatternInstance.</param>
		/// <exception cref="System.ArgumentNullException">The parameter is null.</exception>
		/// <exception cref="Artech.Packages.Patterns.PatternInstanceException">The type of the PatternInstance is incorrect.</exception>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "HelpContent")
			{
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "HelpContent"));
			}

			//create the element
			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			// Only explicitly set, non-null attributes are written. Defaults stay unset.
			SaveAttribute(element, "Value", m_Value, m_IsValueDefault);
			SaveAttribute(element, "Language", m_Language, m_IsLanguageDefault);

			InternalPath = element.InternalPath;

			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}

		/// <summary>
		/// Makes a full copy of the current instance.
		/// </summary>
		/// <returns><see cref="SettingsHelpContentElement"/> clone of the current instance.</returns>
		public SettingsHelpContentElement Clone()
		{
			// The object initializer goes through the setters, so both attributes become explicit
			// in the copy and are written on save. Parent and InternalPath are not copied.
			return new SettingsHelpContentElement() {
				Value = this.Value,
				Language = this.Language
			};
		}

		// Because it is an explicit interface implementation, has no XML documentation.
		IPXParameterRequestSettingsElement IPXParameterRequestSettingsElement.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// Gets a child object using the provided chain of child names to retrieve it.
		/// </summary>
		/// <param name="path">Array or child names and optional indexes to reach the desired element.</param>
		/// <returns>Requested element.</returns>
		/// <exception cref="Artech.Packages.Patterns.PatternInstanceException">If path has elements.</exception>
		internal object GetElement(List<string> path)
		{
			// A content is a leaf: an empty path returns it, and any further segment throws.
			if (path.Count == 0)
			{
				return this;
			}
			throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", path[0], this.GetType().ToString()));
		}

		public override string ToString()
		{
			// Matches the element type this class loads from and saves to.
			return "HelpContent";
		}

		/// <summary>
		/// Literal language values of a <see cref="SettingsHelpContentElement"/>.
		/// </summary>
		public static class LanguageValue
		{
			/// <summary>
			/// English language value.
			/// </summary>
			public const string English = "English";

			/// <summary>
			/// Italian language value.
			/// </summary>
			public const string Italian = "Italian";
			/// <summary>
			/// Portuguese language value.
			/// </summary>
			public const string Portuguese = "Portuguese";
			/// <summary>
			/// Simplified Chinese language value.
			/// </summary>
			public const string SimplifiedChinese = "SimplifiedChinese";
			/// <summary>
			/// Spanish language value.
			/// </summary>
			public const string Spanish = "Spanish";
			/// <summary>
			/// Traditional Chinese language value.
			/// </summary>
			public const string TraditionalChinese = "TraditionalChinese";
		}
	}
}
