/*
 * Represents the Security part of a PXWorkWith settings tree: an enabled flag, two string settings
 * (Check and NotAuthorized) and an ordered list of parameter elements. Each scalar carries a
 * default flag that LoadFrom copies from the pattern element and that SaveTo uses to decide
 * whether to write the attribute. LoadFrom rebuilds the parameter list from the children of a
 * Parameters child element, and SaveTo writes the list back as one new Parameter child per entry.
 * GetElement turns a Parameters segment followed by an indexed Parameter segment into the matching
 * SettingsParameterElement.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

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
	public class SettingsSecurityElement: IPXWorkWithSettingsElement
	{
		protected string m_ElementName;
		private bool m_Enabled;
		/// <summary>
		/// Each Is...Default flag stays true until its setter runs or until LoadFrom reads the
		/// element's own default state. SaveTo skips every attribute whose flag is true.
		/// </summary>
		private bool m_IsEnabledDefault;
		private string m_Check;
		private bool m_IsCheckDefault;
		private string m_NotAuthorized;
		private bool m_IsNotAuthorizedDefault;
		/// <summary>
		/// Owned collection, created in Initialize with its Parent and ElementName already set. It
		/// has no setter, so callers change its contents rather than replace it.
		/// </summary>
		private SettingsParametersElement m_Parameters;

		private PXWorkWithSettings m_Parent;

		private string m_InternalPath;

		public SettingsSecurityElement()
		{
			Initialize();
		}

		/// <summary>
		/// Sets the defaults: Enabled true, empty strings, every flag marked default, and a new
		/// empty Parameters list. Because LoadFrom calls this, a reload drops earlier parameters
		/// instead of appending to them.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_Enabled = true;
			m_IsEnabledDefault = true;
			m_Check = "";
			m_IsCheckDefault = true;
			m_NotAuthorized = "";
			m_IsNotAuthorizedDefault = true;
			m_Parameters = new SettingsParametersElement();
			m_Parameters.Parent = this;
			m_Parameters.ElementName = "Parameters";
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
		public PXWorkWithSettings Parent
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



		public bool Enabled
		{
			get
			{
				return m_Enabled;
			}
			set
			{
				m_Enabled = value;
				m_IsEnabledDefault = false;
			}
		}

		public string Check
		{
			get
			{
				return m_Check;
			}
			set
			{
				m_Check = value;
				m_IsCheckDefault = false;
			}
		}

		public string NotAuthorized
		{
			get
			{
				return m_NotAuthorized;
			}
			set
			{
				m_NotAuthorized = value;
				m_IsNotAuthorizedDefault = false;
			}
		}

		public SettingsParametersElement Parameters
		{
			get
			{
				return m_Parameters;
			}
		}

		/// <summary>
		/// Creates a default parameter (empty Name, still flagged default), adds it to Parameters
		/// and returns it for the caller to fill in.
		/// </summary>
		public SettingsParameterElement AddParameter()
		{
			SettingsParameterElement e = new SettingsParameterElement();
			m_Parameters.Add(e);
			return e;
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

			if (element.Type != "Security")
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "Security"));

			this.Initialize();
			m_ElementName = element.Name;
			m_Enabled = element.Attributes.GetPropertyValue<bool>("Enabled");
			m_IsEnabledDefault = element.Attributes.IsPropertyDefault("Enabled");
			m_Check = element.Attributes.GetPropertyValue<string>("Check");
			m_IsCheckDefault = element.Attributes.IsPropertyDefault("Check");
			m_NotAuthorized = element.Attributes.GetPropertyValue<string>("NotAuthorized");
			m_IsNotAuthorizedDefault = element.Attributes.IsPropertyDefault("NotAuthorized");
			// Only a child named Parameters is read. Every element under it is loaded as a
			// parameter in document order. A child whose type is not Parameter makes that
			// parameter's LoadFrom throw, which ends the load with the earlier parameters already
			// added.
			foreach (PatternInstanceElement child in element.Children)
			{
				switch (child.Name)
				{
					case "Parameters":
						foreach (PatternInstanceElement e in child.Children)
						{
							SettingsParameterElement parameter = new SettingsParameterElement();
							parameter.LoadFrom(e);
							this.Parameters.Add(parameter);
						}
						break;
				}
			}
		}

		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");

			if (element.Type != "Security")
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "Security"));

			element.Initialize();
			// The PatternInstanceElementIsSerializing attribute is set silently before any
			// attribute is written and reset silently at the end, so it brackets all the writes.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			// Enabled is boxed, so it is never null and is written whenever its flag is false,
			// including when the value is false.
			SaveAttribute(element, "Enabled", m_Enabled, m_IsEnabledDefault);
			SaveAttribute(element, "Check", m_Check, m_IsCheckDefault);
			SaveAttribute(element, "NotAuthorized", m_NotAuthorized, m_IsNotAuthorizedDefault);
			if (m_Parameters != null)
			{
				// Each parameter gets a newly added Parameter child under the Parameters child.
				// Children are added in list order, so list position i matches the i-th added
				// child.
				foreach (SettingsParameterElement e in this.Parameters)
				{
					PatternInstanceElement child = element.Children["Parameters"].Children.AddNewElement("Parameter");
					e.SaveTo(child);
				}
			}
			this.InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");

		}

		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if ((!isAttDefault) && (attValue != null))
			{
				element.Attributes[attName] = attValue;
			}
		}

		public SettingsSecurityElement	Clone()
		{
			// Copying through the setters clears every default flag on the clone, so a later
			// SaveTo of the clone writes Enabled, Check and NotAuthorized even when the source
			// held defaults. Parameters are cloned one by one into the clone's own list.
			SettingsSecurityElement result = new SettingsSecurityElement();
			result.Enabled = this.Enabled;
			result.Check = this.Check;
			result.NotAuthorized = this.NotAuthorized;
			foreach (SettingsParameterElement e in this.Parameters)
			{
				result.Parameters.Add(e.Clone());
			}
			return result;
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
			if (path.Count == 0)
				return this;

			string childName;
			int childIndex;
			// The first segment is removed from the caller's list before matching, and Parameters
			// is the only valid child name.
			PXWorkWithSettings.ParseChildPath(path[0], out childName, out childIndex);
			path.RemoveAt(0);
			switch (childName)
			{
				case "Parameters":
					// When nothing follows Parameters, the collection itself is returned.
					if (path.Count == 0)
						return this.Parameters;
					string parameterName;
					int parameterIndex;
					// Example: if the next segment parses to the name Parameter with index 1, the
					// second list entry is returned through its GetElement on the rest of the
					// path. An index outside 0 to Count-1 returns null, and any other name throws.
					PXWorkWithSettings.ParseChildPath(path[0], out parameterName, out parameterIndex);
					if (parameterName != "Parameter")
						throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", (childName + "/" + parameterName), this.GetType()));
					path.RemoveAt(0);
					if ((this.Parameters != null) && (parameterIndex >= 0) && (parameterIndex < this.Parameters.Count))
						return this.Parameters[parameterIndex].GetElement(path);
					return null;
				default:
					throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName, this.GetType()));
			}
		}

		public override string ToString()
		{
			// Returns a fixed label instead of ElementName.
			return "Security";
		}
	}
}
