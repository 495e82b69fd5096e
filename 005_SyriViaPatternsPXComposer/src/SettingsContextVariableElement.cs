/*
 * Holds the settings of one context variable (Name, BasedOn, Type, LoadProcedure) and moves them
 * to and from a PatternInstanceElement of type "ContextVariable". Each value has a flag that stays
 * true while the value is a default, and every public setter clears it. LoadFrom copies both the
 * values and the default flags from the element. SaveTo writes back only values that are not
 * default and not null. Settings is reached through Parent, so Parent must be assigned before
 * Settings is read.
 */
using System;
using System.Collections.Generic;
using Artech.Genexus.Common;
using Artech.Common.Diagnostics;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXComposer
{
	public class SettingsContextVariableElement : IPXComposerSettingsElement
	{
		/// <summary>
		/// Values Type may hold; Initialize starts Type at the same text as SDT.
		/// </summary>
		public static class TypeValue
		{
			public const string SDT = "SDT";
			public const string Domain = "domain";
			public const string Attribute = "attribute";
		}

		protected string m_ElementName;
		string m_Name;
		bool m_IsNameDefault;
		string m_BasedOn;
		bool m_IsBasedOnDefault;
		string m_Type;
		bool m_IsTypeDefault;
		string m_LoadProcedure;
		bool m_IsLoadProcedureDefault;
		PXComposerSettings m_Parent;
		string m_InternalPath;
		
		public string VariableName
		{
			get
			{
				return Artech.Genexus.Common.Helpers.Variables.VariableName(Name);
			}
		}
		
		public SettingsContextVariableElement() : base()
		{
			Initialize();
		}

		/// <summary>
		/// Resets every value to its default and sets every default flag back to true; the
		/// constructor and LoadFrom both call it.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			
			m_Name = "";
			m_IsNameDefault = true;
			m_BasedOn = "";
			m_IsBasedOnDefault = true;
			m_Type = "SDT";
			m_IsTypeDefault = true;
			m_LoadProcedure = "";
			m_IsLoadProcedureDefault = true;
		}

		public PXComposerSettings Settings
		{
			get
			{
				// Throws NullReferenceException when Parent has not been set.
				return ((IPXComposerSettingsElement)Parent).Settings;
			}
		}
		
		public PXComposerSettings Parent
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

		IPXComposerSettingsElement IPXComposerSettingsElement.Parent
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

		public string Name
		{
			get
			{
				return m_Name;
			}
			set
			{
				m_Name = value;
				m_IsNameDefault = false;
			}
		}
	
		public string BasedOn
		{
			get
			{
				return m_BasedOn;
			}
			set
			{
				m_BasedOn = value;
				m_IsBasedOnDefault = false;
			}
		}

		public string Type
		{
			get
			{
				return m_Type;
			}
			set
			{
				m_Type = value;
				m_IsTypeDefault = false;
			}
		}

		public string LoadProcedure
		{
			get
			{
				return m_LoadProcedure;
			}
			set
			{
				m_LoadProcedure = value;
				m_IsLoadProcedureDefault = false;
			}
		}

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
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			// InternalPath is assigned before the type check, so it changes even when the check
			// throws.
			InternalPath = element.InternalPath;

			if (element.Type != "ContextVariable")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "ContextVariable"));
			}

			// Resets all fields first; the lines below then overwrite each value and flag with the
			// element's own.
			Initialize();
			
			m_ElementName      = element.Name;
			m_Name             = element.Attributes.GetPropertyValue<string>("Name");
			m_IsNameDefault    = element.Attributes.IsPropertyDefault("Name");
			m_BasedOn          = element.Attributes.GetPropertyValue<string>("BasedOn");
			m_IsBasedOnDefault = element.Attributes.IsPropertyDefault("BasedOn");
			m_Type             = element.Attributes.GetPropertyValue<string>("Type");
			m_IsTypeDefault    = element.Attributes.IsPropertyDefault("Type");
			m_LoadProcedure    = element.Attributes.GetPropertyValue<string>("LoadProcedure");
			m_IsLoadProcedureDefault = element.Attributes.IsPropertyDefault("LoadProcedure");
		}
		
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			if (element.Type != "ContextVariable")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "ContextVariable"));
			}

			// The element is cleared first, so an attribute skipped below keeps the element's own
			// default instead of an older value.
			element.Initialize();
			// The marker is set silently before the attributes are written and reset at the end,
			// so it brackets only these writes.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			SaveAttribute(element, "Name", m_Name, m_IsNameDefault);
			SaveAttribute(element, "BasedOn", m_BasedOn, m_IsBasedOnDefault);
			SaveAttribute(element, "Type", m_Type, m_IsTypeDefault);
			SaveAttribute(element, "LoadProcedure", m_LoadProcedure, m_IsLoadProcedureDefault);
			
			InternalPath = element.InternalPath;
			
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Writes only explicit, non-null values: with Type still "SDT" from Initialize nothing is
		/// written, but after Type = "domain" the element receives "domain".
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}
		
		public SettingsContextVariableElement Clone()
		{
			// The values go through the public setters, so every default flag in the copy is false
			// and SaveTo writes all four non-null values. Parent, ElementName and InternalPath are
			// not copied.
			return new SettingsContextVariableElement() { 
				Name              = this.Name,
				BasedOn           = this.BasedOn,
				Type              = this.Type,
				LoadProcedure     = this.LoadProcedure 
			};
		}
		
		IPXComposerSettingsElement IPXComposerSettingsElement.Clone()
		{
			return this.Clone();
		}

		/// <summary>
		/// This element has no children: an empty path returns this object, and any other path
		/// throws, naming its first step.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}

			string next = path[0];
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", next, this.GetType()));
		}
		
		public override string ToString()
		{
			// Gives Name alone; a null Name produces an empty string.
			return String.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}", Name);
		}
	}
}
