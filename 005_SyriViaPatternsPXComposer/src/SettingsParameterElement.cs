/*
 * Holds the Name of one parameter in a security element's parameter list and moves it to and from
 * a PatternInstanceElement of type "Parameter". Its parent is a SettingsSecurityElement, which
 * creates one of these for each stored child under its "Parameters" element and loads it. On save,
 * that parent adds a new "Parameter" element for each of these. Name has a default flag, so SaveTo
 * writes it only when it was explicitly set.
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
using Artech.Genexus.Common;
using Artech.Common;
using Artech.Genexus.Common.Parts;
using System.Globalization;

namespace SyriVia.Patterns.PXComposer
{
	#region Parameter element
	public class SettingsParameterElement : IPXComposerSettingsElement
	{
		#region Constructors
		public SettingsParameterElement()
		{
			Initialize();
		}
		#endregion

		#region Initialization members

		/// <summary>
		/// Name becomes an empty string marked as default. LoadFrom calls this before reading, so
		/// no earlier value survives.
		/// </summary>
		public void Initialize()
		{
			// Restores class variables to their default values.
			m_ElementName = "<Unknown>";
			m_Name = "";
			m_IsNameDefault = true;
		}
		#endregion

		#region Access to parent ancestors
		/// <summary>Returns the root instance object.</summary>
		public PXComposerSettings Settings
		{
			// Reaches the root through the owning SettingsSecurityElement; throws
			// NullReferenceException while Parent is unset.
			get { return ((IPXComposerSettingsElement)this.Parent).Settings; }
		}

		/// <summary>Parent instance object.</summary>
		private SettingsSecurityElement m_Parent;
		/// <summary>Parent instance object.</summary>
		/// <remarks>Derived classes may need to interpret the parent object differently.</remarks>
		public SettingsSecurityElement Parent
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
		protected string m_ElementName;
		internal string ElementName
		{
			get { return m_ElementName; }
		}
		#endregion

		#region Unique properties
		private string m_Name;
		private bool m_IsNameDefault;
		public string Name
		{
			get { return m_Name; }
			// Any assignment marks Name as set, so SaveTo will write it.
			set
			{
				m_Name = value;
				m_IsNameDefault = false;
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
		/// Rejects elements whose Type is not "Parameter". Otherwise it resets, stores the
		/// element's own Name as ElementName, and reads the Name attribute along with its default
		/// state.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			this.InternalPath = element.InternalPath;
			if (element == null)
				throw new ArgumentNullException("element");

			if (element.Type != "Parameter")
				throw new PatternInstanceException(string.Format(
					"Objects of class '{0}' can only be loaded from elements of type '{1}'",
					this.GetType().FullName, "Parameter"));

			Initialize();

			m_ElementName = element.Name;

			m_Name = element.Attributes.GetPropertyValue<string>("Name");
			m_IsNameDefault = element.Attributes.IsPropertyDefault("Name");
		}

		/// <summary>
		/// Writes Name only if it is non-null and not default. Example: a parameter created by
		/// AddParameter and never renamed is saved with no Name attribute.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");

			if (element.Type != "Parameter")
				throw new PatternInstanceException(string.Format(
					"Objects of class '{0}' can only be saved to elements of type '{1}'",
					this.GetType().FullName, "Parameter"));

			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			SaveAttribute(element, "Name", m_Name, m_IsNameDefault);

			this.InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
				element.Attributes[attName] = attValue;
		}
		#endregion

		#region Miscellaneous methods

		/// <summary>
		/// The copy's Name goes through the setter, so it counts as explicitly set even when the
		/// source Name was default.
		/// </summary>
		public SettingsParameterElement Clone()
		{
			return new SettingsParameterElement()
			{
				Name = this.Name,
			};
		}
		IPXComposerSettingsElement IPXComposerSettingsElement.Clone()
		{
			return this.Clone();
		}

		/// <summary>
		/// A parameter is a leaf: an empty path returns it, and any other segment throws
		/// PatternInstanceException.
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
			// Displays the Name attribute, not ElementName, so an unnamed parameter shows as an
			// empty string.
			return string.Format(CultureInfo.CurrentCulture, "{0}", this.Name);
		}
		#endregion
	}
	#endregion
}
