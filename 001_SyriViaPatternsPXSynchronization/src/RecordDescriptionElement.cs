/*
 * Holds a single string for a pattern instance and copies it to and from a PatternInstanceElement
 * of type "RecordDescription" under the property "value". A flag records whether the value was set
 * explicitly, and SaveTo writes the value only in that case and only when it is non-null.
 */
using System;
using System.Globalization;
using Artech.Common.Properties;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXSynchronization
{
	public class RecordDescriptionElement : IPXSynchronizationInstanceElement
	{
		protected string m_ElementName;

		private string m_Value;
		/// <summary>
		/// Becomes false once Value is assigned, or after loading an element whose "value" is not
		/// default; SaveTo checks it.
		/// </summary>
		private bool m_IsValueDefault;
		private PXSynchronizationInstance m_Parent;
		private string m_InternalPath;
		public RecordDescriptionElement()
		{
			this.Initialize();
		}

		public void Initialize()
		{
			this.m_ElementName = "<Unknown>";
			this.m_Value = "";
			this.m_IsValueDefault = true;
		}

		public PXSynchronizationInstance Instance
		{
			get
			{
				// Parent is typed as the instance, but Instance is reached through the interface;
				// with no Parent set this throws.
				return ((IPXSynchronizationInstanceElement)Parent).Instance;
			}
		}

		public PXSynchronizationInstance Parent
		{
			get
			{
				return this.m_Parent;
			}
			internal set
			{
				this.m_Parent = value;
			}
		}
		IPXSynchronizationInstanceElement IPXSynchronizationInstanceElement.Parent
		{
			get
			{
				return this.Parent;
			}
		}

		internal string ElementName
		{
			get
			{
				return this.m_ElementName;
			}
		}

		public string Value
		{
			set
			{
				this.m_Value = value;
				// Any assignment marks the value as explicit, including an empty string or the
				// current value.
				this.m_IsValueDefault = false;
			}

			get
			{
				return this.m_Value;
			}
		}

		public string InternalPath
		{
			get
			{
				return this.m_InternalPath;
			}
			internal set
			{
				this.m_InternalPath = value;
			}
		}

		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			if (element == null) { throw new ArgumentNullException("element"); }
			if (element.Type != "RecordDescription") { throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "RecordDescription")); }
			this.Initialize();
			this.m_ElementName = element.Name;
			// The value and its default flag are both read from the "value" property.
			this.m_Value = element.Attributes.GetPropertyValue<string>("value");
			this.m_IsValueDefault = element.Attributes.IsPropertyDefault("value");
		}

		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null) { throw new ArgumentNullException("element"); }
			if (element.Type != "RecordDescription") { throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "RecordDescription")); }
			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			// Nothing is written while the value is still the default from Initialize or from a
			// load.
			SaveAttribute(element, "value", m_Value, m_IsValueDefault);
			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null) { element.Attributes[attName] = attValue; }
		}

		public RecordDescriptionElement Clone()
		{
			// Copies only Value, through its setter, so the clone always counts as explicit and
			// saves even an empty string.
			return new RecordDescriptionElement()
			{
				Value = this.Value
			};
		}

		IPXSynchronizationInstanceElement IPXSynchronizationInstanceElement.Clone()
		{
			return Clone();
		}

		internal object GetElement(System.Collections.Generic.List<string> path)
		{
			// Leaf element: only an empty path resolves, and any segment left over throws.
			if (path.Count == 0)
				return this;
			string childElementName = path[0];
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childElementName, this.GetType()));
		}

		public override string ToString()
		{
			// A null Value formats as empty text inside the parentheses.
			return string.Format(CultureInfo.CurrentCulture, "RecordDescription ({0})", this.Value);
		}

	}
}
