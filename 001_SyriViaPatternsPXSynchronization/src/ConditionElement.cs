/*
 * Holds one condition string for an export-conditions parent and moves it to and from a pattern
 * instance element of type "Condition". A value and flag pair records whether the string was ever
 * set. The setter and LoadFrom update the flag, and SaveTo writes the attribute only when it is
 * non-default and non-null, so untouched values stay out of the stored element. Instance is
 * reached by walking up through Parent, so Parent must be assigned before Instance is read.
 * GetElement ends path lookups here.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using Artech.Common.Properties;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXSynchronization
{
	public class ConditionElement : IPXSynchronizationInstanceElement
	{
		#region Internal vars

		/// <summary>
		/// Starts as "&lt;Unknown&gt;" and takes the stored element's name only in LoadFrom.
		/// </summary>
		protected string m_ElementName;

		private string m_Value;
		/// <summary>
		/// Stays true until Value is set or a loaded element reports a non-default "value"; it
		/// decides whether SaveTo writes the attribute.
		/// </summary>
		private bool m_IsValueDefault;

		private ExportConditionsElement m_Parent;

		private string m_InternalPath;

		#endregion Internal vars

		#region Constructors

		public ConditionElement()
		{
			this.Initialize();
		}

		public ConditionElement(string value)
		{
			this.Initialize();

			this.Value = value;
		} // Constructors

		#endregion Constructors

		#region Properties

		/// <summary>
		/// LoadFrom calls this before reading, so nothing from an earlier state survives a load.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";

			m_Value = "";
			m_IsValueDefault = true;
		}

		public PXSynchronizationInstance Instance
		{
			// Needs Parent to be set; while it is null this access fails with a
			// NullReferenceException.
			get { return ((IPXSynchronizationInstanceElement)this.Parent).Instance; }
		}

		public ExportConditionsElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		IPXSynchronizationInstanceElement IPXSynchronizationInstanceElement.Parent
		{
			get { return this.Parent; }
		}

		internal string ElementName
		{
			get { return m_ElementName; }
		}

		public string Value
		{
			get { return m_Value; }
			set
			{
				m_Value = value;
				m_IsValueDefault = false;
			}
		}

		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}

		#endregion Properties

		#region Methods

		internal void LoadFrom(PatternInstanceElement element)
		{
			this.InternalPath = element.InternalPath;

			if (element == null) { throw new ArgumentNullException("element"); }
			// The type must match "Condition" exactly; any other type throws before the fields are
			// reset.
			if (element.Type != "Condition") { throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "Condition")); }

			this.Initialize();

			m_ElementName = element.Name;

			m_Value = element.Attributes.GetPropertyValue<string>("value");
			// The flag comes from the element itself, so a value read here is written back by
			// SaveTo only if the element held it explicitly.
			m_IsValueDefault = element.Attributes.IsPropertyDefault("value");
		}

		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null) { throw new ArgumentNullException("element"); }
			if (element.Type != "Condition") { throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "Condition")); }

			// The target is cleared first so its attributes come only from this object; the
			// serializing marker is set silently around the writes and reset after them.
			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			SaveAttribute(element, "value", m_Value, m_IsValueDefault);

			this.InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			// Skipping default or null values leaves the cleared element's own default in place;
			// if Value was never set, no "value" attribute is written.
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}

		public ConditionElement Clone()
		{
			// The copy goes through the Value setter, so the clone's value counts as set even if
			// the source still held its default; Parent and InternalPath are not copied.
			ConditionElement clonedElement = new ConditionElement();
			
			clonedElement.Value = this.Value;

			return clonedElement;
		}

		IPXSynchronizationInstanceElement IPXSynchronizationInstanceElement.Clone()
		{
			return this.Clone();
		}

		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}

			string childToLookFor = path[0];

			// A condition has no children, so any remaining segment fails; for the path ["X"] the
			// message names 'X' and this type.
			throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childToLookFor, this.GetType()));
		}

		public override string ToString()
		{
			return String.Format(CultureInfo.CurrentCulture, "{0}", this.Value);
		}

		#endregion Methods
	} // Class ConditionElement
} // Namespace
