/*
 * Holds one "ImportCode" node of a pattern instance: a Type, a Name and a Data string, each paired
 * with a flag that records whether it still has its default value. Initialize sets the defaults,
 * and each property setter clears its flag. LoadFrom reads the values and flags from the node's
 * attributes, and SaveTo writes back only values whose flag is cleared. The parent
 * ImportProcedureElement is assigned through the internal Parent setter, and Instance reads
 * through it.
 */
using System.Collections.Generic;

using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns;

namespace SyriVia.Patterns.PXSynchronization
{
	public class ImportCodeElement : IPXSynchronizationInstanceElement
	{
		/// <summary>
		/// Names of the values Type is meant to take; the Type setter does not check against them.
		/// </summary>
		public static class TypeValue
		{
			public const string AfterInsert = "AfterInsert";
			public const string AfterUpdate = "AfterUpdate";
			public const string AfterDelete = "AfterDelete";
			public const string AfterComplete = "AfterComplete";
			public const string Subroutine = "Subroutine";
		}
	
		///////////// Constructors /////////////////
	
		public ImportCodeElement()
		{
			Initialize();
		}
		
		///////////// Methods /////////////////
	
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			
			// The defaults are Type "AfterInsert" with Name and Data empty, each marked as
			// default.
			this.m_Type = "AfterInsert"; this.m_IsTypeDefault = true;
			this.m_Name = ""; this.m_IsNameDefault = true;
			this.m_Data = ""; this.m_IsDataDefault = true;
			
		}
		
		public PXSynchronizationInstance Instance
		{
			get { return Parent.Instance; }
		}
	
		ImportProcedureElement m_Parent;
		/// <summary>
		/// Gets the parent pattern instance element.
		/// </summary>
		public ImportProcedureElement Parent
		{
			get { return this.m_Parent; }
			internal set { this.m_Parent = value; }
		}
	
		/// <summary>
		/// Gets the parent pattern instance element.
		/// </summary>
		IPXSynchronizationInstanceElement IPXSynchronizationInstanceElement.Parent
		{
			get { return this.Parent; }
		}
		
		protected string m_ElementName;
		internal string ElementName
		{
			get { return m_ElementName; }
		}
	
		string m_Type;
		bool m_IsTypeDefault;
		public string Type
		{
			get { return this.m_Type; }
			// Any assignment, even of the default value, clears the flag, so that value is written
			// on the next save.
			set { this.m_Type = value; this.m_IsTypeDefault = false; }
		}
	
		string m_Name;
		bool m_IsNameDefault;
		public string Name
		{
			get { return this.m_Name; }
			set { this.m_Name = value; this.m_IsNameDefault = false; }
		}
	
		string m_Data;
		bool m_IsDataDefault;
		public string Data
		{
			get { return this.m_Data; }
			set { this.m_Data = value; this.m_IsDataDefault = false; }
		}
	
		private string m_InternalPath;
		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}
		
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;

			if (element == null)
				throw new System.ArgumentNullException("element");
	
			if (element.Type != "ImportCode")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "ImportCode"));
			
			Initialize();
			
			// Each value and flag comes from the node's attributes; an attribute the node reports
			// as default remains unwritten on the next SaveTo.
			m_ElementName = element.Name;
			this.m_Type = element.Attributes.GetPropertyValue<string>("type");
			this.m_IsTypeDefault = element.Attributes.IsPropertyDefault("type");
			this.m_Name = element.Attributes.GetPropertyValue<string>("name");
			this.m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
			this.m_Data = element.Attributes.GetPropertyValue<string>("data");
			this.m_IsDataDefault = element.Attributes.IsPropertyDefault("data");
		}
		
		/// <summary>
		/// Saves the element to a pattern instance element
		/// </summary>
		/// <param name="element">Element to save data to</param>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new System.ArgumentNullException("element");
	
			if (element.Type != "ImportCode")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "ImportCode"));
			
			element.Initialize();
			
			// The serializing marker is set while the attributes are written and removed again
			// after the path is recorded.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			// Example: after only Name = "Load" is assigned, only the "name" attribute is written;
			// "type" and "data" are left to the node's defaults.
			SaveAttribute(element, "type", m_Type, m_IsTypeDefault);
			SaveAttribute(element, "name", m_Name, m_IsNameDefault);
			SaveAttribute(element, "data", m_Data, m_IsDataDefault);
			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
			
		}
		
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			// A null value is skipped even when its flag is cleared.
			if (!isAttDefault && attValue != null)
				element.Attributes[attName] = attValue;
		}
		
		public ImportCodeElement Clone()
		{
			ImportCodeElement clone = new ImportCodeElement();
			// Copying through the setters clears all three flags in the clone, so a later SaveTo
			// writes every non-null value, including ones that were default in the source.
			clone.Type = this.Type;
			clone.Name = this.Name;
			clone.Data = this.Data;
			return clone;
		}
	
		IPXSynchronizationInstanceElement IPXSynchronizationInstanceElement.Clone()
		{
			return this.Clone();
		}
	
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				// The element has no children, so only an empty path resolves, to the element
				// itself.
				return this;
			}
			string type = path[0];
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", type, GetType()));
		}
	
		public override string ToString()
		{
			// Example: Type "AfterInsert" and Name "Load" give "Code AfterInsert Load"; with the
			// empty default name, the text ends with a space.
			return string.Format(System.Globalization.CultureInfo.CurrentCulture, "Code {0} {1}", Type, Name);
		}
	
	}
	
}
