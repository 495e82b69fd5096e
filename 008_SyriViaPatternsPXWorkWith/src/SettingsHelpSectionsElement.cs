using System;
using System.Collections.Generic;
using System.Globalization;

using Artech.Architecture.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Collections;
using Artech.Common.Helpers;
using Artech.Common.Properties;

namespace SyriVia.Patterns.PXWorkWith
{
	/// <summary>
	/// Container for the three help areas. Each area is never null: Initialize creates empty
	/// defaults, and the setters reject null.
	/// </summary>
	public class SettingsHelpSectionsElement : IPXWorkWithSettingsElement
	{		
		#region Fields
	
		protected string m_ElementName;
		private SettingsHelpRelatedLinksSectionElement m_RelatedLinks;
		private SettingsHelpMainContentSectionElement m_MainContent;
		private SettingsHelpRelatedContentSectionElement m_RelatedContent;
		private SettingsHelpElement m_Parent;
		private string m_InternalPath;

		#endregion // Fields

		#region Constructors
		
		public SettingsHelpSectionsElement()
		{
			// Calling Initialize here means a new container already holds three empty areas, each
			// parented to it.
			Initialize();
		}
		
		#endregion // Constructors

		#region Public Methods

		public void Initialize()
		{
		    m_ElementName = "<Unknown>";


			// Create the empty default object
			m_RelatedLinks = new SettingsHelpRelatedLinksSectionElement();
			// The area reaches Settings through this Parent link.
			m_RelatedLinks.Parent = this;
			

			// Create the empty default object
			m_MainContent = new SettingsHelpMainContentSectionElement();
			m_MainContent.Parent = this;
			

			// Create the empty default object
			m_RelatedContent = new SettingsHelpRelatedContentSectionElement();
			m_RelatedContent.Parent = this;
			
		}

		#endregion // Public Methods

		#region Public Properties

		public PXWorkWithSettings Settings
		{
			// Settings is found by walking up the Parent chain, so it needs Parent to be set; a
			// detached element has no Settings to return.
			get { return ((IPXWorkWithSettingsElement) Parent).Settings; }
		}

		public SettingsHelpElement Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}
		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Parent
		{
			get { return Parent; }
		}

		internal string ElementName
		{
			get { return m_ElementName; }
		}
		public SettingsHelpRelatedLinksSectionElement RelatedLinks
		{
			get { return m_RelatedLinks; }

			set
			{
				// Rejecting null keeps the areas non-null for Clone, which dereferences them
				// without checking.
				if(value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_RelatedLinks = value;
				// Assigning an area re-parents it here, so its Settings lookup now goes through
				// this container.
				m_RelatedLinks.Parent = this;
			}

		}
		public SettingsHelpMainContentSectionElement MainContent
		{
			get { return m_MainContent; }

			set
			{
				if(value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_MainContent = value;
				m_MainContent.Parent = this;
			}

		}
		public SettingsHelpRelatedContentSectionElement RelatedContent
		{
			get { return m_RelatedContent; }

			set
			{
				if(value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_RelatedContent = value;
				m_RelatedContent.Parent = this;
			}

		}
		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}

		#endregion // Public Properties

		#region Generated Serialization Code
		internal void LoadFrom(PatternInstanceElement element)
		{
			this.InternalPath = element.InternalPath;
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			if (element.Type != "HelpSections")
			{
				throw new PatternInstanceException(string.Format(
					"Objects of class '{0}' can only be loaded from elements of type '{1}'",
					this.GetType().FullName, "HelpSections"));
			}

			// Resetting to empty defaults means an area missing from the tree ends up empty, not
			// holding previously loaded values.
			Initialize();
			
            m_ElementName = element.Name;

			// Children with other names are ignored. If a name repeats, the last one loaded wins.
			foreach (PatternInstanceElement e in element.Children)
			{
				switch (e.Name)
				{
					case "RelatedLinks":
					{
						SettingsHelpRelatedLinksSectionElement child = new SettingsHelpRelatedLinksSectionElement();
						child.LoadFrom(e);
						// Assigning through the property sets the child's Parent to this
						// container.
						RelatedLinks = child;
						break;
					}
					case "MainContent":
					{
						SettingsHelpMainContentSectionElement child = new SettingsHelpMainContentSectionElement();
						child.LoadFrom(e);
						MainContent = child;
						break;
					}
					case "RelatedContent":
					{
						SettingsHelpRelatedContentSectionElement child = new SettingsHelpRelatedContentSectionElement();
						child.LoadFrom(e);
						RelatedContent = child;
						break;
					}
				}
			}
		}
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			if (element.Type != "HelpSections")
			{
				throw new PatternInstanceException(string.Format(
					"Objects of class '{0}' can only be saved to elements of type '{1}'",
					this.GetType().FullName, "HelpSections"));
			}

			element.Initialize();
			
			
			
			if (m_RelatedLinks != null)
			{
				// These single areas are fetched by name through the indexer, unlike the repeated
				// Content items, which are added with AddNewElement.
				PatternInstanceElement subElement = element.Children["RelatedLinks"];
				this.m_RelatedLinks.SaveTo(subElement);
			}
			if (m_MainContent != null)
			{
				PatternInstanceElement subElement = element.Children["MainContent"];
				this.m_MainContent.SaveTo(subElement);
			}
			if (m_RelatedContent != null)
			{
				PatternInstanceElement subElement = element.Children["RelatedContent"];
				this.m_RelatedContent.SaveTo(subElement);
			}


			// Cache the last saved InternalPath for the 'var'.
			InternalPath = element.InternalPath;
			
			//Reset FrozenMode so we can serialize and Save
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");

		}
		#endregion // Generated Serialization Code

		#region Cloning

		/// <summary>
		/// A deep copy of the three areas. The copy has no Parent, its ElementName is
		/// "&lt;Unknown&gt;" and its InternalPath is null.
		/// </summary>
		public SettingsHelpSectionsElement Clone()
		{
			SettingsHelpSectionsElement element = new SettingsHelpSectionsElement();
			

			element.RelatedLinks = this.RelatedLinks.Clone();

			element.MainContent = this.MainContent.Clone();

			element.RelatedContent = this.RelatedContent.Clone();
			return element;
		}

		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Clone()
		{
			return Clone();
		}

		#endregion //Cloning

		/// <summary>
		/// Resolves a list of path segments. The list is consumed from the front, so the caller's
		/// list is changed. An empty path returns this.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}

			string child;
			int itemIndex;
			// The item index is not used here, because each area is single.
			PXWorkWithSettings.ParseChildPath(path[0], out child, out itemIndex);
			path.RemoveAt(0);

			switch (child)
			{
				case "RelatedLinks":
				{
					if (RelatedLinks != null)
					{
						return RelatedLinks.GetElement(path);
					}
					break;
				}
				case "MainContent":
				{
					if (MainContent != null)
					{
						return MainContent.GetElement(path);
					}
					break;
				}
				case "RelatedContent":
				{
					if (RelatedContent != null)
					{
						return RelatedContent.GetElement(path);
					}
					break;
				}
				
				default:
				{
					// An unknown name throws. A known name whose area is missing returns null.
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", child, this.GetType()));
				}
				
			}

			return null;
		}

		public override string ToString()
		{
			return String.Format(CultureInfo.CurrentCulture, "{0}", ElementName);
		}
	}
}
