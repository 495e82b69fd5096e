using System;
using System.Collections.Generic;
using Artech.Common.Diagnostics;
using Artech.Common.Properties;
using Artech.Common.Collections;
using Artech.Common.Helpers;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;
using Artech.Architecture.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns.Definition;


namespace SyriVia.Patterns.PXWorkWith
{
	/// <summary>
	/// One change-history note whose fields are all free-form strings. It is stored as a pattern
	/// instance element of type "DocumentationContent".
	/// </summary>
	public class DocumentationContentElement : IPXWorkWithInstanceElement
	{
		
		#region Element Properties
		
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
		
		#endregion
		
		/// <summary>
		/// Typed as the interface because both OrderElement and OrderAttributeElement hold these
		/// notes.
		/// </summary>
		private IPXWorkWithInstanceElement m_Parent;
		
		private string m_InternalPath;
		
		#region Constructors and Initializers

		public DocumentationContentElement()
		{
			Initialize();
		}
		
		public void Initialize()
		{
			// Every field starts as an empty string marked default, so a new note that is never
			// edited saves with no attributes at all.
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

		#endregion

		#region Properties

		public PXWorkWithInstance Instance
		{
			get
			{
				// Throws NullReferenceException while Parent is unset.
				return Parent.Instance;
			}
		}
		
		public IPXWorkWithInstanceElement Parent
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
	
	    IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
	    {
	        get
	        {
	            return this.Parent;
	        }
	    }

		public string DateTime
		{
			get
			{
				return m_DateTime;
			}
			set
			{
				m_DateTime = value;
				m_IsDateTimeDefault = false;
			}
		}
		
		public string Issue
		{
			get
			{
				return m_Issue;
			}
			set
			{
				m_Issue = value;
				m_IsIssueDefault = false;
			}
		}
		
		public string Version
		{
			get
			{
				return m_Version;
			}
			set
			{
				m_Version = value;
				m_IsVersionDefault = false;
			}
		}
		
		public string UserName
		{
			get
			{
				return m_UserName;
			}
			set
			{
				m_UserName = value;
				m_IsUserNameDefault = false;
			}
		}
		
		public string Title
		{
			get
			{
				return m_Title;
			}
			set
			{
				m_Title = value;
				m_IsTitleDefault = false;
			}
		}
		
		public string Description
		{
			get
			{
				return m_Description;
			}
			set
			{
				m_Description = value;
				m_IsDescriptionDefault = false;
			}
		}

		#endregion
	
		#region Load and Save Support
		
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
			InternalPath = element.InternalPath;
			
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "DocumentationContent")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "DocumentationContent"));
			}
			
			// Resets all fields before reading, so a property missing from the element does not
			// keep a value from an earlier load.
			Initialize();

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
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "DocumentationContent")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "DocumentationContent"));
			}
			
			element.Initialize();

			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			// An explicitly assigned empty string is still written. Only null values and fields
			// still flagged default are skipped.
			SaveAttribute(element, "dateTime", m_DateTime, m_IsDateTimeDefault);
			SaveAttribute(element, "issue", m_Issue, m_IsIssueDefault);
			SaveAttribute(element, "version", m_Version, m_IsVersionDefault);
			SaveAttribute(element, "userName", m_UserName, m_IsUserNameDefault);
			SaveAttribute(element, "title", m_Title, m_IsTitleDefault);
			SaveAttribute(element, "description", m_Description, m_IsDescriptionDefault);

			InternalPath = element.InternalPath;
			
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}

		#endregion
		
		#region Copy Support

		public DocumentationContentElement Clone()
		{
			// The initializer runs every setter, so all six fields of the clone are marked as set.
			// The clone has no parent until it is added somewhere.
			DocumentationContentElement clone = new DocumentationContentElement
			{
				DateTime = DateTime,
				Issue = Issue,
				Version = Version,
				UserName = UserName,
				Title = Title,
				Description = Description
			};
			return clone;
		}

	    IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
	    {
	        return Clone();
	    }

		#endregion
		
		/// <summary>
		/// A note is a leaf: an empty path returns it, and any remaining segment throws without the
		/// list being consumed.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}
			string childName = path[0];
			throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName, GetType()));
		}
		
		#region Object ToString
		
		public override string ToString()
		{
			return String.Format("Documentation Content");
		}
		
		#endregion
	}

}
