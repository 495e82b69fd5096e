/*
 * Holds two documentation strings, Content and MasterPage, and reads and writes them from a
 * PatternInstanceElement of type Documentation. Each value carries a default flag: the setters and
 * LoadFrom clear or set it, and SaveTo reads it to decide whether to write the value. LoadFrom
 * calls Initialize before reading, and SaveTo calls element.Initialize before writing. Settings is
 * reached through Parent, so Parent must be set before Settings is read.
 */
using System;
using System.Collections.Generic;

using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common;

using Artech.Common.Properties;
using Artech.Common.Framework;

using Artech.Architecture.Common;
using Artech.Architecture.Common.Objects;

using Artech.Udm.Framework;

using Artech.Patterns.WorkWithDevices.Objects;

using Artech.Packages.Patterns.Objects;

using Artech.Packages.Patterns;

namespace SyriVia.Patterns.PXWorkWith
{
	public class SettingsDocumentationElement : IPXWorkWithSettingsElement
	{
		#region Variables

		/// <summary>
		/// Set from element.Name by LoadFrom. It holds "&lt;Unknown&gt;" until then and again after
		/// Initialize.
		/// </summary>
		protected string m_ElementName;
		
		private string m_Content;
		/// <summary>
		/// True while Content still holds the built-in HTML from Initialize. While it is true,
		/// SaveTo leaves the attribute out.
		/// </summary>
		private bool m_IsContentDefault;

		private string m_MasterPage;
		private bool m_IsMasterPageDefault;



		/// <summary>
		/// Owning settings object. Settings is read through it, so reading Settings while this is
		/// null throws a NullReferenceException.
		/// </summary>
		private PXWorkWithSettings m_Parent = null;
		private string m_InternalPath;
		#endregion /Variables
		#region Constructors
		public SettingsDocumentationElement() 
		{ 
			Initialize(); 
		}
		#endregion /Constructors
		#region Methods
		/// <summary>
		/// Restores both strings and both default flags, and puts ElementName back to
		/// "&lt;Unknown&gt;". Parent and InternalPath are left as they are.
		/// </summary>
		public void Initialize ()
		{
			m_ElementName = "<Unknown>";
			
			// Default Content is an HTML table whose cells hold placeholder tokens in double
			// square brackets, such as [[DateTime]], [[Title]], [[Path]], [[Issue]], [[Version]],
			// [[UserName]] and [[Description]].
			m_Content = "<table cellpadding=0 cellspacing=0 style=\"width: 99%; border-width:2px; border-style: solid; border-color:#0000DD; padding: 2px; margin: 2px\"><tr style=\"background-color:#888888;\"><td colspan=2><table border=0 cellpadding=0 cellspacing=0 width=\"100%\"><tr><td style=\"padding : 2px ;white-space: nowrap;\"><span style=\"font-weight: bold;\">Date Time: </span><span>[[DateTime]]</span></td><td style=\"width: 70% ;padding : 2px\"><span style=\"font-weight: bold;\">Title: </span><span>[[Title]]</span></td></tr><tr><td colspan=2 style=\"padding : 2px ;white-space: nowrap;\"><span style=\"font-weight: bold;\">Path: </span><span>[[Path]]</span></td></tr></table></td></tr><tr><td><table style=\"width : 20px\" cellpadding=0 cellspacing=0></table></td><td style=\"width : 100%\"><table border=0 cellpadding=0 cellspacing=0 width=\"100%\"><tr><td style=\"width: 33%; padding : 2px\"><span style=\"font-weight: bold;\">Issue: </span><span>[[Issue]]</span></td><td style=\"width: 33%; padding : 2px\"><span style=\"font-weight: bold;\">Version: </span><span>[[Version]]<span></td><td style=\"width: 33%; padding : 2px\"><span style=\"font-weight: bold;\">User: </span><span>[[UserName]]</span></td></tr><tr style=\"background-color:#CCCCCC; padding: 2px;\"><td style=\"padding : 2px\" colspan=3><span style=\"font-weight: bold;\">Description</span></td></tr><tr style=\"padding : 2px\"><td colspan=3 style=\"width: 100%; padding : 2px\"><span>[[Description]]</span></td></tr></table></td></tr></table>";	
			m_IsContentDefault = true;

			// MasterPage defaults to the single token [[Contents]].
			m_MasterPage = "[[Contents]]";	
			m_IsMasterPageDefault = true;


		} 
		#endregion /Methods

		#region Properties

		public PXWorkWithSettings Settings
		{
			get { return ((IPXWorkWithSettingsElement)Parent).Settings; }
		} /* Settings */

		public PXWorkWithSettings Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		} /* Parent */
		
		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Parent
		{
			get { return Parent; }
		} /* IPXWorkWithSettingsElement Parent */

		internal string ElementName
		{
			get { return m_ElementName; }
		} /* ElementName */
		
		

		
			
		public string Content
		{
			get { return m_Content; }
			// Any assignment clears the default flag, even an assignment of the same default text,
			// so SaveTo will then write it.
			set 
			{
				m_Content = value;
				m_IsContentDefault = false;
			} /* set */
		} /* Content */
		
		public string MasterPage
		{
			get { return m_MasterPage; }
			set 
			{
				m_MasterPage = value;
				m_IsMasterPageDefault = false;
			} /* set */
		} /* MasterPage */
		
		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		} /* InternalPath */
		#endregion /Properties
		#region Load & Save methods

		internal void LoadFrom (PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			// The type check runs before Initialize, so a wrong element throws without changing
			// the current values.
			if (element.Type != "Documentation")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded " +
					"from elements of type '{1}'", this.GetType().FullName, "Documentation"));
			}

			// InternalPath was set above, and Initialize does not reset it, so it survives this
			// call.
			Initialize();

			m_ElementName = element.Name;
			
			// Values and flags come from the element under the same names, Content and MasterPage.
			// A value the element reports as default keeps its flag true, so SaveTo will not write
			// it back.
			m_Content = element.Attributes.GetPropertyValue<string>("Content");
			m_IsContentDefault = element.Attributes.IsPropertyDefault("Content");

			m_MasterPage = element.Attributes.GetPropertyValue<string>("MasterPage");
			m_IsMasterPageDefault = element.Attributes.IsPropertyDefault("MasterPage");

		} /* LoadFrom */

		internal void SaveTo (PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "Documentation")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved " +
					"to elements of type '{1}'", this.GetType().FullName, "Documentation"));
			}

			// The element is reinitialized first, and SaveAttribute only adds values. A value left
			// at its default is therefore absent from the element after saving.
			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			SaveAttribute(element, "Content", m_Content, m_IsContentDefault);

			SaveAttribute(element, "MasterPage", m_MasterPage, m_IsMasterPageDefault);

			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		} /* SaveTo */

		/// <summary>
		/// Writes only when the value is not default and not null. For example, Content left at its
		/// HTML default is skipped, Content set to "&lt;p&gt;x&lt;/p&gt;" is written, and
		/// MasterPage set to null is skipped even though its flag is false.
		/// </summary>
		private void SaveAttribute (PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		} /* SaveAttribute */
		#endregion /Load & Save methods
		#region Clone & Copy methods
		/// <summary>
		/// Copies only Content and MasterPage, and does so through the setters, so both flags in
		/// the clone are false even when the source still had its defaults. ElementName, Parent and
		/// InternalPath are not copied.
		/// </summary>
		public SettingsDocumentationElement Clone ()
		{
			SettingsDocumentationElement clone = new SettingsDocumentationElement();
			{
				clone.Content = Content;
				clone.MasterPage = MasterPage;
			}
			return clone;
		} /* Clone */
		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Clone ()
		{
			return Clone();
		}
		#endregion /Clone & Copy methods
		#region Route methods
		/// <summary>
		/// Path lookup in the settings tree. An empty path names this element, and because it has
		/// no children, any other path throws with its first segment in the message.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}

			string pathElement = path[0];
			
			throw new Artech.Packages.Patterns.PatternInstanceException(
				string.Format("Child '{0}' not found in '{1}'.", pathElement, this.GetType()));
		}
		#endregion /Route methods
		#region Diagram methods

		public override string ToString()
		{
			return "Documentation";
		}
		#endregion /Diagram methods
	}

}
