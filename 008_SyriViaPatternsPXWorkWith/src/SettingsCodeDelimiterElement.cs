/*
 * Holds a start and an end delimiter string for the settings tree, and reads and writes them from
 * a PatternInstanceElement of type CodeDelimiter. Each value has a flag that stays true while the
 * value is still the default, and SaveTo writes only values whose flag is false. LoadFrom calls
 * Initialize before reading, and SaveTo calls element.Initialize before writing, so each direction
 * starts from defaults. Settings is reached through Parent, so Parent must be set before Settings
 * is read.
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
	public class SettingsCodeDelimiterElement : IPXWorkWithSettingsElement
	{
		#region Variables

		/// <summary>
		/// Set from element.Name by LoadFrom. It holds "&lt;Unknown&gt;" until then and again after
		/// Initialize.
		/// </summary>
		protected string m_ElementName;
		
		private string m_StartDelimiter;
		/// <summary>
		/// True while StartDelimiter still holds its default. While it is true, SaveTo leaves the
		/// attribute out.
		/// </summary>
		private bool m_IsStartDelimiterDefault;

		private string m_EndDelimiter;
		private bool m_IsEndDelimiterDefault;



		/// <summary>
		/// Owning settings object. Settings is read through it, so reading Settings while this is
		/// null throws a NullReferenceException.
		/// </summary>
		private PXWorkWithSettings m_Parent = null;
		private string m_InternalPath;
		#endregion /Variables
		#region Constructors
		public SettingsCodeDelimiterElement() 
		{ 
			Initialize(); 
		}
		#endregion /Constructors
		#region Methods
		/// <summary>
		/// Resets both delimiters to empty strings and marks both as default, and puts ElementName
		/// back to "&lt;Unknown&gt;". Parent and InternalPath are left as they are.
		/// </summary>
		public void Initialize ()
		{
			m_ElementName = "<Unknown>";
			
			m_StartDelimiter = "";	
			m_IsStartDelimiterDefault = true;

			m_EndDelimiter = "";	
			m_IsEndDelimiterDefault = true;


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
		
		

		
			
		public string StartDelimiter
		{
			get { return m_StartDelimiter; }
			// Any assignment clears the default flag, even one of "" or null, so SaveTo will
			// consider the value for writing.
			set 
			{
				m_StartDelimiter = value;
				m_IsStartDelimiterDefault = false;
			} /* set */
		} /* StartDelimiter */
		
		public string EndDelimiter
		{
			get { return m_EndDelimiter; }
			set 
			{
				m_EndDelimiter = value;
				m_IsEndDelimiterDefault = false;
			} /* set */
		} /* EndDelimiter */
		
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
			if (element.Type != "CodeDelimiter")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded " +
					"from elements of type '{1}'", this.GetType().FullName, "CodeDelimiter"));
			}

			// InternalPath was set above, and Initialize does not reset it, so it survives this
			// call.
			Initialize();

			m_ElementName = element.Name;
			
			m_StartDelimiter = element.Attributes.GetPropertyValue<string>("StartDelimiter");
			// Each value and its flag are read under the same attribute name. A later SaveTo
			// writes back only what the element did not report as default.
			m_IsStartDelimiterDefault = element.Attributes.IsPropertyDefault("StartDelimiter");

			m_EndDelimiter = element.Attributes.GetPropertyValue<string>("EndDelimiter");
			m_IsEndDelimiterDefault = element.Attributes.IsPropertyDefault("EndDelimiter");

		} /* LoadFrom */

		internal void SaveTo (PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "CodeDelimiter")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved " +
					"to elements of type '{1}'", this.GetType().FullName, "CodeDelimiter"));
			}

			// The element is reinitialized first, and SaveAttribute only adds values. A default
			// value is therefore left out of the element rather than written as an empty string.
			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			SaveAttribute(element, "StartDelimiter", m_StartDelimiter, m_IsStartDelimiterDefault);

			SaveAttribute(element, "EndDelimiter", m_EndDelimiter, m_IsEndDelimiterDefault);

			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		} /* SaveTo */

		/// <summary>
		/// Writes only when the value is not default and not null. For example, StartDelimiter set
		/// to "{" is written, while a delimiter still at its default "" is skipped, and so is one
		/// set to null.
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
		/// Copies only the two delimiters, and does so through the setters, so both flags in the
		/// clone are false even when the source values were defaults. ElementName, Parent and
		/// InternalPath are not copied.
		/// </summary>
		public SettingsCodeDelimiterElement Clone ()
		{
			SettingsCodeDelimiterElement clone = new SettingsCodeDelimiterElement();
			{
				clone.StartDelimiter = StartDelimiter;
				clone.EndDelimiter = EndDelimiter;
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
			return "Code Delimiter";
		}
		#endregion /Diagram methods
	}

}
