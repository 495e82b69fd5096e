/*
 * Holds a security block of a pattern instance: an Enabled switch, Check and NotAuthorized texts,
 * and a list of parameters, stored in a PatternInstanceElement of type "Security". The scalars use
 * the default-flag scheme, so SaveTo writes only values that were explicitly set. The parameters
 * live in a SettingsParametersElement created by Initialize. Loading reads every grandchild under
 * the "Parameters" child as a SettingsParameterElement, and saving adds one new "Parameter"
 * element per list entry. GetElement resolves paths down to a single parameter by index.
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

namespace SyriVia.Patterns.PXComposer
{
	#region Security element
	public class SettingsSecurityElement : IPXComposerSettingsElement
	{
		#region Constructors
		public SettingsSecurityElement()
		{
			Initialize();
		}
		#endregion

		#region Initialization members

		/// <summary>
		/// LoadFrom calls this first, so a reload starts from a newly created parameter list rather
		/// than appending to the old one.
		/// </summary>
		public void Initialize()
		{
			// Restores class variables to their default values.
			m_ElementName = "<Unknown>";
			// Enabled starts as true and marked default, so an Enabled left at its default is not
			// written by SaveTo.
			m_Enabled = true;
			m_IsEnabledDefault = true;
			m_Check = "";
			m_IsCheckDefault = true;
			m_NotAuthorized = "";
			m_IsNotAuthorizedDefault = true;
			m_Parameters = new SettingsParametersElement();
			m_Parameters.Parent = this;
			// The list gets this object as parent and the fixed name "Parameters", the same child
			// name used by load, save and GetElement.
			m_Parameters.ElementName = "Parameters";
		}
		#endregion

		#region Access to parent ancestors
		/// <summary>Returns the root instance object.</summary>
		public PXComposerSettings Settings
		{
			// Reaches the root through the PXComposerSettings parent; throws
			// NullReferenceException if Parent is unset.
			get { return ((IPXComposerSettingsElement)this.Parent).Settings; }
		}

		/// <summary>Parent instance object.</summary>
		private PXComposerSettings m_Parent;
		/// <summary>Parent instance object.</summary>
		/// <remarks>Derived classes may need to interpret the parent object differently.</remarks>
		public PXComposerSettings Parent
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
		private bool m_Enabled;
		private bool m_IsEnabledDefault;
		public bool Enabled
		{
			get { return m_Enabled; }
			set
			{
				m_Enabled = value;
				m_IsEnabledDefault = false;
			}
		}

		private string m_Check;
		private bool m_IsCheckDefault;
		public string Check
		{
			get { return m_Check; }
			set
			{
				m_Check = value;
				m_IsCheckDefault = false;
			}
		}

		private string m_NotAuthorized;
		private bool m_IsNotAuthorizedDefault;
		public string NotAuthorized
		{
			get { return m_NotAuthorized; }
			set
			{
				m_NotAuthorized = value;
				m_IsNotAuthorizedDefault = false;
			}
		}

		/// <summary>List of Parameters.</summary>
		private SettingsParametersElement m_Parameters;
		/// <summary>List of Parameters.</summary>
		public SettingsParametersElement Parameters
		{
			get
			{
				return m_Parameters;
			}
		}
		/// <summary>
		/// Creates an empty parameter, appends it to the list and returns it so the caller can set
		/// its Name.
		/// </summary>
		public SettingsParameterElement AddParameter()
		{
			SettingsParameterElement child = new SettingsParameterElement();
			m_Parameters.Add(child);
			return child;
		}
		#endregion

		#region Serialization members

		private string m_InternalPath;
		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}

		internal void LoadFrom(PatternInstanceElement element)
		{
			this.InternalPath = element.InternalPath;
			if (element == null)
				throw new ArgumentNullException("element");

			if (element.Type != "Security")
				throw new PatternInstanceException(string.Format(
					"Objects of class '{0}' can only be loaded from elements of type '{1}'",
					this.GetType().FullName, "Security"));

			Initialize();

			m_ElementName = element.Name;

			// Enabled is read as a bool along with its default state. Like the strings, it is
			// written back only if it is not default.
			m_Enabled = element.Attributes.GetPropertyValue<bool>("Enabled");
			m_IsEnabledDefault = element.Attributes.IsPropertyDefault("Enabled");
			m_Check = element.Attributes.GetPropertyValue<string>("Check");
			m_IsCheckDefault = element.Attributes.IsPropertyDefault("Check");
			m_NotAuthorized = element.Attributes.GetPropertyValue<string>("NotAuthorized");
			m_IsNotAuthorizedDefault = element.Attributes.IsPropertyDefault("NotAuthorized");

			// Only a child named "Parameters" is read, and each of its children becomes a
			// parameter in stored order. Other children are ignored.
			foreach (PatternInstanceElement child in element.Children)
			{
				switch (child.Name)
				{
					case "Parameters":
						foreach (PatternInstanceElement grandchild in child.Children)
						{
							SettingsParameterElement grandchildParameter = new SettingsParameterElement();
							grandchildParameter.LoadFrom(grandchild);
							this.Parameters.Add(grandchildParameter);
						}
						break;
				}
			}
		}

		/// <summary>
		/// After the type check and element initialization, the three scalar attributes are written
		/// under the default rule. Each parameter is then saved, in list order, into a new
		/// "Parameter" element added under the "Parameters" child.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");

			if (element.Type != "Security")
				throw new PatternInstanceException(string.Format(
					"Objects of class '{0}' can only be saved to elements of type '{1}'",
					this.GetType().FullName, "Security"));

			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			SaveAttribute(element, "Enabled", m_Enabled, m_IsEnabledDefault);
			SaveAttribute(element, "Check", m_Check, m_IsCheckDefault);
			SaveAttribute(element, "NotAuthorized", m_NotAuthorized, m_IsNotAuthorizedDefault);
			if (this.m_Parameters != null)
				foreach (SettingsParameterElement child in this.Parameters)
				{
					PatternInstanceElement childInstance = element.Children["Parameters"].Children.AddNewElement("Parameter");
					child.SaveTo(childInstance);
				}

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
		/// Copies the scalars through their setters, which marks each as explicitly set in the
		/// copy. Every parameter is cloned into the copy's own list in the same order.
		/// </summary>
		public SettingsSecurityElement Clone()
		{
			SettingsSecurityElement result = new SettingsSecurityElement();
			result.Enabled = this.Enabled;
			result.Check = this.Check;
			result.NotAuthorized = this.NotAuthorized;
			foreach (SettingsParameterElement parameter in this.Parameters)
			{
				result.Parameters.Add(parameter.Clone());
			}
			return result;
		}
		IPXComposerSettingsElement IPXComposerSettingsElement.Clone()
		{
			return this.Clone();
		}

		/// <summary>
		/// Consumes the path in place. ["Parameters"] returns the list itself. ["Parameters",
		/// segment] requires the segment's name to be "Parameter", uses its parsed id as a
		/// zero-based index, and passes the remaining path to that parameter.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
				return this;

			string element;
			int elementId;
			PXComposerSettings.ParseChildPath(path[0], out element, out elementId);
			path.RemoveAt(0);

			switch (element)
			{
				case "Parameters":
					if (path.Count == 0)
						return this.Parameters;
					string parameterElement;
					int parameterElementId;
					PXComposerSettings.ParseChildPath(path[0], out parameterElement, out parameterElementId);
					// A wrong name throws, and the message joins both segments with a slash.
					if (parameterElement != "Parameter")
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", element + "/" + parameterElement, this.GetType()));
					else
					{
						path.RemoveAt(0);
						// An index below zero, or at or past the list's Count, does not throw; it
						// falls through and returns null. Example: with two parameters, id 1
						// returns the second and id 2 returns null.
						if (this.Parameters != null && parameterElementId >= 0 && parameterElementId < this.Parameters.Count)
							return this.Parameters[parameterElementId].GetElement(path);
					}
					break;
				default:
					// Any first segment other than "Parameters" throws PatternInstanceException.
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", element, this.GetType()));
			}
			return null;
		}

		public override string ToString()
		{
			return "Security";
		}
		#endregion
	}
	#endregion
}
