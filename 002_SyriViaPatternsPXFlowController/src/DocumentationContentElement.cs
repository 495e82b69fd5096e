/*
 * Holds one documentation entry made of six text fields: date and time, issue, version, user name,
 * title and description, each with a flag marking whether it still has its default. LoadFrom reads
 * them from a PatternInstanceElement of type DocumentationContent. SaveTo writes back only the
 * fields that are not default, so values never set stay absent from the stored element. The entry
 * is a leaf: GetElement only resolves an empty path, and Instance is obtained by asking whatever
 * parent was assigned.
 */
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

namespace SyriVia.Patterns.PXFlowController
{
	public class DocumentationContentElement : IPXFlowControllerInstanceElement
	{
		public DocumentationContentElement()
		{
			// Shares Initialize with LoadFrom, so new and reloaded entries start from the same
			// empty, default state.
			Initialize();
		}
		
		public void Initialize()
		{
			// Every text field starts as an empty string with its default flag set, and SaveTo
			// leaves such fields out.
			m_ElementName = "<Unknown>";
			
			m_DateTime = "";
			m_IsDateTimeDefault = true;
			
			m_Issue = "";
			m_IsIssueDefault = true;
			
			m_Version = "";
			m_IsVersionDefault = true;
			
			m_UserName = "";
			m_IsUserNameDefault = true;
			
			m_Title = "";
			m_IsTitleDefault = true;
			
			m_Description = "";
			m_IsDescriptionDefault = true;
		}
		
		
		// PXFlowControllerInstance Properties
		
		public PXFlowControllerInstance Instance
		{
			// Delegates to the parent; with no parent assigned this throws NullReferenceException.
			get { return this.Parent.Instance; }
		}
		
		
		// IPXFlowControllerInstanceElement Properties
		
		public IPXFlowControllerInstanceElement Parent
		{
			// Typed as the interface, so an entry can sit under any element's documentation, such
			// as a ConfirmResponseElement's.
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}
		
		IPXFlowControllerInstanceElement IPXFlowControllerInstanceElement.Parent 
		{
			get { return this.Parent; }
		}
		
		
		// Object Properties
		
		internal string ElementName
		{
			get { return m_ElementName; }
		}

		/// <summary>
		/// The value is a plain string, stored and saved as given; no date parsing happens here.
		/// </summary>
		public string DateTime
		{
			set 
			{
				// Assigning any value, including an empty string, clears the default flag, so
				// SaveTo will write it.
				m_DateTime = value;
				m_IsDateTimeDefault = false;
			}
			get { return m_DateTime; }
		}

		public string Issue
		{
			set 
			{
				m_Issue = value;
				m_IsIssueDefault = false;
			}
			get { return m_Issue; }
		}

		public string Version
		{
			set 
			{
				m_Version = value;
				m_IsVersionDefault = false;
			}
			get { return m_Version; }
		}

		public string UserName
		{
			set 
			{
				m_UserName = value;
				m_IsUserNameDefault = false;
			}
			get { return m_UserName; }
		}

		public string Title
		{
			set 
			{
				m_Title = value;
				m_IsTitleDefault = false;
			}
			get { return m_Title; }
		}

		public string Description
		{
			set 
			{
				m_Description = value;
				m_IsDescriptionDefault = false;
			}
			get { return m_Description; }
		}

		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }			
		}
		
		
		// Object Methods
		
		internal void LoadFrom(PatternInstanceElement element)
		{
			this.InternalPath = element.InternalPath;
			if (element == null)
				throw new ArgumentNullException("element");
			
			// The type check runs before Initialize, so a wrong element type throws without
			// disturbing the current values.
			if (element.Type != "DocumentationContent")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "DocumentationContent"));
			
			Initialize();
			m_ElementName = element.Name;
			
			// Each value and its default flag come from the same attribute name, so a field absent
			// from storage is default again after loading.
			m_DateTime = element.Attributes.GetPropertyValue<string>("dateTime");
			m_IsDateTimeDefault = element.Attributes.IsPropertyDefault("dateTime");
			m_Issue = element.Attributes.GetPropertyValue<string>("issue");
			m_IsIssueDefault = element.Attributes.IsPropertyDefault("issue");
			m_Version = element.Attributes.GetPropertyValue<string>("version");
			m_IsVersionDefault = element.Attributes.IsPropertyDefault("version");
			m_UserName = element.Attributes.GetPropertyValue<string>("userName");
			m_IsUserNameDefault = element.Attributes.IsPropertyDefault("userName");
			m_Title = element.Attributes.GetPropertyValue<string>("title");
			m_IsTitleDefault = element.Attributes.IsPropertyDefault("title");
			m_Description = element.Attributes.GetPropertyValue<string>("description");
			m_IsDescriptionDefault = element.Attributes.IsPropertyDefault("description");
		}
		
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");
				
			if (element.Type != "DocumentationContent")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "DocumentationContent"));
			
			// Clearing the target first means only the fields written below remain on it.
			element.Initialize();
			// The serializing marker brackets the attribute writes and is reset once they are
			// done.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			
			// Save Attributes
			SaveAttribute(element, "dateTime", m_DateTime, m_IsDateTimeDefault);
			SaveAttribute(element, "issue", m_Issue, m_IsIssueDefault);
			SaveAttribute(element, "version", m_Version, m_IsVersionDefault);
			SaveAttribute(element, "userName", m_UserName, m_IsUserNameDefault);
			SaveAttribute(element, "title", m_Title, m_IsTitleDefault);
			SaveAttribute(element, "description", m_Description, m_IsDescriptionDefault);
			
			// InternalPath now follows the element just written.
			this.InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			// For example, after Initialize Title is an empty string with its flag set, so it is
			// not written; after Title is assigned an empty string, it is written as one.
			if (isAttDefault || (attValue == null))
				return;
			
			element.Attributes[attName] = attValue;
		}
		
		public DocumentationContentElement Clone()
		{
			// Every field is copied through its setter, so each one is non-default in the clone
			// and all six get saved; the name, parent and internal path are not copied.
			DocumentationContentElement cloned = new DocumentationContentElement(); 
			
			cloned.DateTime = this.DateTime;
			cloned.Issue = this.Issue;
			cloned.Version = this.Version;
			cloned.UserName = this.UserName;
			cloned.Title = this.Title;
			cloned.Description = this.Description;
			
			return cloned;
		}
		
		IPXFlowControllerInstanceElement IPXFlowControllerInstanceElement.Clone()
		{
			return this.Clone();
		}
		
		internal object GetElement(List<string> path)
		{
			// An empty path returns the entry itself; any remaining segment throws and reports the
			// raw segment text, and the list is not changed.
			if (path.Count == 0)
				return this;
			
			string childElementType = path[0];
				
			throw new PatternInstanceException(string.Format(("Child '{0}' not found in '{1}'."), childElementType, this.GetType()));
		}
		
		public override string ToString()
		{
			// Returns fixed text, not any of the field values.
			return "Documentation Content";
		}
		
	#region Private Properties
	
		protected string m_ElementName;
		
		private string m_DateTime;
		private bool m_IsDateTimeDefault;
		private string m_Issue;
		private bool m_IsIssueDefault;
		private string m_Version;
		private bool m_IsVersionDefault;
		private string m_UserName;
		private bool m_IsUserNameDefault;
		private string m_Title;
		private bool m_IsTitleDefault;
		private string m_Description;
		private bool m_IsDescriptionDefault;
		private IPXFlowControllerInstanceElement m_Parent;
		private string m_InternalPath;
	#endregion		
	}
}
