/*
 * Holds one block of export code for an iteration procedure, made of a type, a name and a data
 * string, and moves it to and from a pattern instance element of type "ExportCode". Each property
 * has a paired default flag: setters clear it, LoadFrom copies it from the element, and SaveTo
 * writes an attribute only when its flag is cleared and its value is non-null. Instance is found
 * by walking up through Parent, which ExportCodesElement assigns when the element is added to it.
 * GetElement treats this element as a leaf and returns it only for an empty path.
 */
using System;
using System.Globalization;

using Artech.Common.Properties;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXSynchronization
{
	public class ExportCodeElement : IPXSynchronizationInstanceElement
	{

		#region Internal vars

		protected string m_ElementName;

		#endregion Internal vars

		#region Internal vars

		private string m_Type;
		private bool m_IsTypeDefault;

		private string m_Name;
		private bool m_IsNameDefault;

		private string m_Data;
		private bool m_IsDataDefault;

		private IterationProcedureElement m_Parent;

		private string m_InternalPath;

		#endregion Internal vars

		#region Constructors

		public ExportCodeElement()
		{
			this.Initialize();
		}

		/// <summary>
		/// String values for Type, with Initialize starting at Start; the setter does not check
		/// against them, so any string can be stored.
		/// </summary>
		public static class TypeValue
		{
			public const string Start = "Start";
			public const string ExistingRecordsLoad = "ExistingRecordsLoad";
			public const string DeletedRecordsLoad = "DeletedRecordsLoad";
			public const string Subroutine = "Subroutine";
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Restores every field and marks all three properties as default; both the constructor and
		/// LoadFrom rely on this reset.
		/// </summary>
		public void Initialize()
		{

			m_ElementName = "<Unknown>";

			m_Type = TypeValue.Start;
			m_IsTypeDefault = true;

			m_Name = "";
			m_IsNameDefault = true;

			m_Data = "";
			m_IsDataDefault = true;
		} // Initialize

		public PXSynchronizationInstance Instance
		{
			// Requires Parent to be set; the cast reads Instance through the interface on the
			// parent.
			get { return ((IPXSynchronizationInstanceElement)this.Parent).Instance; }
		}
		public IterationProcedureElement Parent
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
		public string Type
		{
			get { return m_Type; }
			set
			{
				m_Type = value;
				m_IsTypeDefault = false;
			}
		}
		public string Name
		{
			get { return m_Name; }
			set
			{
				m_Name = value;
				m_IsNameDefault = false;
			}
		}
		public string Data
		{
			get { return m_Data; }
			set
			{
				m_Data = value;
				m_IsDataDefault = false;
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
			// Only elements of type "ExportCode" are accepted; others throw a
			// PatternInstanceException naming this class.
			if (element.Type != "ExportCode") { throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "ExportCode")); }

			this.Initialize();

			m_ElementName = element.Name;

			// Each value and its flag are read as a pair; a stored element that never set "name"
			// yields its default name with IsNameDefault true, so SaveTo leaves it out again.
			m_Type = element.Attributes.GetPropertyValue<string>("type");
			m_IsTypeDefault = element.Attributes.IsPropertyDefault("type");

			m_Name = element.Attributes.GetPropertyValue<string>("name");
			m_IsNameDefault = element.Attributes.IsPropertyDefault("name");

			m_Data = element.Attributes.GetPropertyValue<string>("data");
			m_IsDataDefault = element.Attributes.IsPropertyDefault("data");

		} // LoadFrom

		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null) { throw new ArgumentNullException("element"); }
			if (element.Type != "ExportCode") { throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "ExportCode")); }

			// The target is cleared first; the silent serializing marker brackets the attribute
			// writes and is reset after them.
			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			// Each write is skipped when default or null; a code whose only change was Name = "X"
			// gets just a "name" attribute.
			SaveAttribute(element, "type", m_Type, m_IsTypeDefault);
			SaveAttribute(element, "name", m_Name, m_IsNameDefault);
			SaveAttribute(element, "data", m_Data, m_IsDataDefault);

			this.InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		} // SaveTo

		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		} // SaveAttribute

		public ExportCodeElement Clone()
		{
			// Copying through the setters marks Type, Name and Data as set on the clone even where
			// the source held defaults; Parent and InternalPath stay unset on the clone.
			ExportCodeElement clonedElement = new ExportCodeElement();
			
			clonedElement.Type = this.Type;
			clonedElement.Name = this.Name;
			clonedElement.Data = this.Data;

			return clonedElement;
		} // Clone

		IPXSynchronizationInstanceElement IPXSynchronizationInstanceElement.Clone()
		{
			return this.Clone();
		} // Clone

		internal object GetElement(System.Collections.Generic.List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}

			string childToLookFor = path[0];

			// No children exist, so any segment left in the path fails with an exception naming
			// the first one.
			throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childToLookFor, this.GetType()));
		}

		public override string ToString()
		{
			// Type "Start" with Name "Init" gives "Code Start Init".
			return String.Format(CultureInfo.CurrentCulture, "Code {0} {1}", this.Type, this.Name);
		}

		#endregion Methods

	} // Class ExportCodeElement
} // Namespace
