using System;
using System.Collections.Generic;

using Artech.Common;
using Artech.Common.Helpers;
using Artech.Common.Properties;
using Artech.Common.Collections;
using Artech.Common.Diagnostics;
using Artech.Architecture.Common;
using Artech.Architecture.Common.Objects;
using Artech.Architecture.Common.Packages;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXWorkWith
{
	/// <summary>
	/// Object model of one confirm response: the value that selects it and the line the flow
	/// continues at, plus its documentation entries.
	/// </summary>
	public class ConfirmResponseElement : IPXWorkWithInstanceElement
	{
		public ConfirmResponseElement()
		{
			Initialize();
		}
		
		/// <summary>
		/// Resets every field to its unset state; each value is paired with an "is default" flag
		/// that SaveTo uses to decide whether the attribute is written at all.
		/// </summary>
		public void Initialize()
		{
			m_ResponseValue = "";
			m_IsResponseValueDefault = true;
			
			m_ResponseLine = 0;
			m_IsResponseLineDefault = true;
			
			// The documentation collection always exists, so callers can add to it without a null
			// check.
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}
		
		
		// PXWorkWithInstance Properties
		
		public PXWorkWithInstance Instance
		{
			// Throws if Parent has not been set, since the cast and call go through it.
			get { return ((IPXWorkWithInstanceElement)Parent).Instance; }
		}
		
		
		// IPXWorkWithInstanceElement Properties
		
		public ConfirmResponsesElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }	
		}
		
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent 
		{
			get { return Parent; }	
		}
		
		public string ResponseValue
		{
			// Any assignment, even of the current value, marks the attribute as explicitly set so
			// it is saved.
			set 
			{
				m_ResponseValue = value;
				m_IsResponseValueDefault = false;
			}
			get { return m_ResponseValue; }
		}

		public int ResponseLine
		{
			// Setting 0 still counts as explicit, unlike the initial 0 which stays default and is
			// not saved.
			set 
			{
				m_ResponseLine = value;
				m_IsResponseLineDefault = false;
			}
			get { return m_ResponseLine; }
		}

		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
		}
		
		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }			
		}
		
		
		// Object Methods
		
		internal void LoadFrom(PatternInstanceElement element)
		{
			// This line dereferences element before the null check below, so a null argument fails
			// here and not with the ArgumentNullException.
			this.InternalPath = element.InternalPath;
			if (element == null)
				throw new ArgumentNullException("element");
			
			if (element.Type != "ConfirmResponse")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "ConfirmResponse"));
			
			// Initialize runs after the type check, so a wrong element leaves the current state
			// untouched; it also discards any documentation already loaded.
			Initialize();
			
			// The default flag is read from the source attributes, so a value equal to the default
			// but explicitly stored keeps being saved.
			m_ResponseValue = element.Attributes.GetPropertyValue<string>("responseValue");
			m_IsResponseValueDefault = element.Attributes.IsPropertyDefault("responseValue");
			m_ResponseLine = element.Attributes.GetPropertyValue<int>("responseLine");
			m_IsResponseLineDefault = element.Attributes.IsPropertyDefault("responseLine");
			
			// Load Children
			foreach (PatternInstanceElement child in element.Children)
			{
				// Children other than "documentation" are ignored silently.
				switch (child.Name)
				{
					case "documentation":
						foreach (PatternInstanceElement subChild in child.Children)
						{
							DocumentationContentElement childElement = new DocumentationContentElement();
							childElement.LoadFrom(subChild);
							this.Documentation.Add(childElement);
						}
						break;
				}
			}
		}
		
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			
			if (element.Type != "ConfirmResponse")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "ConfirmResponse"));
			
			// The target element is cleared first, so SaveTo replaces its contents and never
			// merges with them.
			element.Initialize();
			// The serializing flag is set around the writes and reset at the end; if a child save
			// throws, the flag stays set.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			
			// Save Attributes
			SaveAttribute(element, "responseValue", m_ResponseValue, m_IsResponseValueDefault);
			SaveAttribute(element, "responseLine", m_ResponseLine, m_IsResponseLineDefault);
			
			
			// Save Children
			if (m_Documentation != null)
			{
				// The "documentation" node is created only when there is content, so an empty list
				// leaves no child in the saved element.
				if (m_Documentation.Count > 0)
				{
					element.Children.AddNewElement("documentation");
				}
							
				foreach (DocumentationContentElement item in this.Documentation)
				{
					// Each entry is saved under the single "documentation" node created above, in
					// list order.
					PatternInstanceElement newChild = element.Children["documentation"].Children.AddNewElement("content");
					item.SaveTo(newChild);
				}
				
			}
			
			this.InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			// Default or null values are skipped, leaving the attribute at its pattern default.
			if (isAttDefault || (attValue == null))
				return;
			
			element.Attributes[attName] = attValue;
		}
		
		/// <summary>
		/// Copies values and documentation entries but not the parent or internal
		/// path. Because the setters run, every copied value becomes explicit, even one that was
		/// default in the source.
		/// </summary>
		public ConfirmResponseElement Clone()
		{
			ConfirmResponseElement cloned = new ConfirmResponseElement(); 
			
			cloned.ResponseValue = this.ResponseValue;
			cloned.ResponseLine = this.ResponseLine;
					
			foreach (DocumentationContentElement item in this.Documentation)
			{
				cloned.Documentation.Add(item.Clone());
			}
			
			return cloned;
		}
		
		IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
		{
			return this.Clone();
		}
		
		/// <summary>
		/// Walks a path of child segments and consumes the list as it goes, so the caller's list is
		/// modified. For example, ["documentation", "content[1]"] resolves to the second
		/// documentation entry. The exact segment syntax is defined by ParseChildPath.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
				return this;
			
			string childElementType;
			int childElementIndex;
			PXWorkWithInstance.ParseChildPath(path[0], out childElementType, out childElementIndex);
			
			path.RemoveAt(0);
			
			switch (childElementType)
			{
				case "documentation":
					// A path that ends at "documentation" returns the collection itself.
					if (path.Count == 0)
						return this.Documentation;
					
					string subElementType;
					int subElementIndex;
					PXWorkWithInstance.ParseChildPath(path[0], out subElementType, out subElementIndex);
					if (subElementType != "content")
						throw new PatternInstanceException(string.Format(("Child '{0}' not found in '{1}'."), (childElementType + "/" + subElementType), this.GetType()));
					
					path.RemoveAt(0);
					
					// An index that is out of range returns null; it does not throw.
					if ((this.Documentation != null) && (subElementIndex >= 0) && (subElementIndex < this.Documentation.Count))
						return this.Documentation[subElementIndex].GetElement(path);
					else
						return null;
				
				default:
					throw new PatternInstanceException(string.Format(("Child '{0}' not found in '{1}'."), childElementType, this.GetType()));
			}
		}
		
		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.CurrentCulture, "Response: {0}. Next Line {1}", this.ResponseValue, this.ResponseLine);
		}
		
		
	#region Private Properties
	
		
		private string m_ResponseValue;
		private bool m_IsResponseValueDefault;
		private int m_ResponseLine;
		private bool m_IsResponseLineDefault;
		private DocumentationElement m_Documentation;
		private ConfirmResponsesElement m_Parent;
		private string m_InternalPath;
	#endregion		
	}
}
