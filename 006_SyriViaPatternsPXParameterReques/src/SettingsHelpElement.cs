using System;
using System.Collections.Generic;
using Artech.Architecture.Common.Objects;
using Artech.Common.Helpers;
using Artech.Common.Properties;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXParameterRequest
{
	/// <summary>
	/// Holds all the help contents declared for the currently edited element.
	/// </summary>
	public class SettingsHelpElement : IPXParameterRequestSettingsElement
	{
		/// <summary>
		/// Element name in the XML schema.
		/// </summary>
		protected string m_ElementName;

		/// <summary>
		/// <b>true</b> if the extended grid should try to find help contents for controls dinamically.
		/// </summary>
		private bool m_AutoDetectHelpContents;
		/// <summary>
		/// <b>true</b> id property <see cref="AutoDetectHelpContents"/> is set to default value.
		/// </summary>
		private bool m_IsAutoDetectHelpContentsDefault;

		/// <summary>
		/// Help topics the extended grid should offer for the current element
		/// </summary>
		private SettingsHelpTopicsElement m_Topics;

		/// <summary>
		/// Help sections of the current element
		/// </summary>
		private SettingsHelpSectionsElement m_Sections;

		/// <summary>
		/// HelpContent objects the ExtendedGrid should show unless a more specific HelpContent is declared.
		/// </summary>
		private SettingsHelpMasterPageElement m_MasterPage;

		/// <summary>
		/// Object that contains this.
		/// </summary>
		private PXParameterRequestSettings m_Parent;

		/// <summary>
		/// Path of the internal path in the PatternInstance this object loaded from or saved to
		/// </summary>
		private string m_InternalPath;

		/// <summary>
		/// Constructor.
		/// </summary>
		public SettingsHelpElement()
		{
			Initialize();
		}

		/// <summary>
		/// Resets every setting to its default and replaces the three child objects with fresh ones
		/// parented to this instance. LoadFrom calls it so that nothing from an earlier load
		/// survives.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";

			// AutoDetectHelpContents defaults to true and counts as default until the setter or a
			// load says otherwise.
			m_AutoDetectHelpContents = true;
			m_IsAutoDetectHelpContentsDefault = true;

			m_Topics = new SettingsHelpTopicsElement();
			m_Topics.Parent = this;

			m_Sections = new SettingsHelpSectionsElement();
			m_Sections.Parent = this;

			m_MasterPage = new SettingsHelpMasterPageElement();
			m_MasterPage.Parent = this;
			// The MasterPage element name is fixed here, and LoadFrom never changes it.
			m_MasterPage.ElementName = "MasterPage";
		}

		/// <summary>
		/// Walks up through Parent, so Parent must be set before this is read. On an instance with
		/// no parent this property fails.
		/// </summary>
		public PXParameterRequestSettings Settings
		{
			get
			{
				return ((IPXParameterRequestSettingsElement)Parent).Settings;
			}
		}

		public PXParameterRequestSettings Parent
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
		// Because it is an explicit interface implementation, has no XML documentation.
		IPXParameterRequestSettingsElement IPXParameterRequestSettingsElement.Parent
		{
			get
			{
				return Parent;
			}
		}

		/// <summary>
		/// Stays "&lt;Unknown&gt;" until LoadFrom takes the name of the element it reads.
		/// </summary>
		internal string ElementName
		{
			get
			{
				return m_ElementName;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating if the extended grid should try to find help contents for controls dinamically.
		/// </summary>
		/// <value>A Boolean value indicating if the extended grid should try to find help contents for controls dinamically.</value>
		/// <remarks>The default value is <b>true</b>.</remarks>
		public bool AutoDetectHelpContents
		{
			get
			{
				return m_AutoDetectHelpContents;
			}
			// Any assignment marks the value as explicit, even one of true, so SaveTo writes it.
			set
			{
				m_AutoDetectHelpContents = value;
				m_IsAutoDetectHelpContentsDefault = false;
			}
		}

		/// <summary>
		/// Gets or sets help topics the extended grid should offer for the current element
		/// </summary>
		/// <value>A <see cref="SettingsHelpTopicsElement"/> objects that includes topics the extended grid should offer for the current element.</value>
		/// <exception cref="System.ArgumentNullException">The value is Null.</exception>
		public SettingsHelpTopicsElement Topics
		{
			get
			{
				return m_Topics;
			}
			// Re-parents the assigned object to this instance. Null is rejected, so this property
			// cannot be set to null.
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_Topics = value;
				m_Topics.Parent = this;
			}
		}

		/// <summary>
		/// Gets or sets help sections of the current element.
		/// </summary>
		/// <value>A <see cref="SettingsHelpSectionsElement"/> objects that includes sections of the current element.</value>
		/// <exception cref="System.ArgumentNullException">The value is Null.</exception>
		public SettingsHelpSectionsElement Sections
		{
			get
			{
				return m_Sections;
			}
			// Follows the same rule as Topics: null is rejected and the new object is re-parented.
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_Sections = value;
				m_Sections.Parent = this;
			}
		}

		/// <summary>
		/// Gets HelpContent objects the extended grid should show unless a more specific HelpContent is declared.
		/// </summary>
		/// <value>A collection of <see cref="SettingsHelpContentElement"/> objects that includes HelpContent objects the extended grid should show unless a more specific HelpContent is declared.</value>
		public SettingsHelpMasterPageElement MasterPage
		{
			get
			{
				return m_MasterPage;
			}
		}

		/// <summary>
		/// Adds a new help content in the <see cref="MasterPage"/> section and returns the reference.
		/// </summary>
		/// <returns>A new <see cref="SettingsHelpContentElement"/> element.</returns>
		public SettingsHelpContentElement AddHelpContent()
		{
			// The new content starts with an empty Value and English as Language, and both count
			// as defaults.
			SettingsHelpContentElement newElement = new SettingsHelpContentElement();
			MasterPage.Add(newElement);
			return newElement;
		}

		/// <summary>
		/// Gets path of the internal path in the PatternInstance this object loaded from or saved to
		/// </summary>
		/// <value>Path of the internal path in the PatternInstance this object loaded from or saved to</value>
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

		/// <summary>
		/// Loads this instance from a PatternInstance element.
		/// </summary>
		/// <param name="element">Element where the PatternInstance is contained.</param>
		/// <exception cref="System.ArgumentNullException">The parameter is null.</exception>
		/// <exception cref="Artech.Packages.Patterns.PatternInstanceException">The type of the PatternInstance is incorrect.</exception>
		internal void LoadFrom(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			// Recorded before the type check, so it holds the element's path even when the check
			// then throws.
			InternalPath = element.InternalPath;
			if (element.Type != "Help")
			{
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "Help"));
			}

			// Clears earlier state, including the MasterPage contents, so loading twice into one
			// instance does not append duplicates.
			Initialize();
			m_ElementName = element.Name;

			// The value and its default flag both come from the attribute store, so an attribute
			// left at its default is not written on the next SaveTo.
			m_AutoDetectHelpContents = element.Attributes.GetPropertyValue<bool>("AutoDetectHelpContents");
			m_IsAutoDetectHelpContentsDefault = element.Attributes.IsPropertyDefault("AutoDetectHelpContents");

			foreach (PatternInstanceElement child in element.Children)
			{
				// Child names other than these three are skipped without error. A missing Topics
				// or Sections child leaves the fresh default object from Initialize in place.
				switch (child.Name)
				{
					case "Topics":
						SettingsHelpTopicsElement h_topics = new SettingsHelpTopicsElement();
						h_topics.LoadFrom(child);
						Topics = h_topics;
						break;
					case "Sections":
						SettingsHelpSectionsElement h_sections = new SettingsHelpSectionsElement();
						h_sections.LoadFrom(child);
						Sections = h_sections;
						break;
					case "MasterPage":
						// Each grandchild must be of type HelpContent. Otherwise its LoadFrom
						// throws and this instance stays partly loaded.
						foreach (PatternInstanceElement c2 in child.Children)
						{
							SettingsHelpContentElement h_MasterPage = new SettingsHelpContentElement();
							h_MasterPage.LoadFrom(c2);
							MasterPage.Add(h_MasterPage);
						}
						break;
				}
			}
		}
		/// <summary>
		/// Saves this instance to a PatternInstance.
		/// </summary>
		/// <param name="element">Element to contain the PatternInstance.</param>
		/// <exception cref="System.ArgumentNullException">The parameter is null.</exception>
		/// <exception cref="Artech.Packages.Patterns.PatternInstanceException">The type of the PatternInstance is incorrect.</exception>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (element.Type != "Help")
			{
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "Help"));
			}

			//create the element
			element.Initialize();
			// The element was reset just above, so it ends up holding only non-default attributes
			// and the current children. The flag set here is cleared as the last step.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			// Written only when set explicitly. A default true is left out.
			SaveAttribute(element, "AutoDetectHelpContents", m_AutoDetectHelpContents, m_IsAutoDetectHelpContentsDefault);

			if (m_Topics != null)
			{
				PatternInstanceElement topicsElement = element.Children["Topics"];
				m_Topics.SaveTo(topicsElement);
			}

			if (m_Sections != null)
			{
				PatternInstanceElement sectionsElement = element.Children["Sections"];
				m_Sections.SaveTo(sectionsElement);
			}

			if (m_MasterPage != null)
			{
				PatternInstanceElement masterPageElement;
				// Adds one new Content child per entry, in list order. With an empty list the
				// MasterPage child is never read.
				foreach (SettingsHelpContentElement contentsH in MasterPage)
				{
					masterPageElement = element.Children["MasterPage"].Children.AddNewElement("Content");
					contentsH.SaveTo(masterPageElement);
				}
			}
			// Taken after the writes, so it points at the element just saved to.
			InternalPath = element.InternalPath;

			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Skips default and null values, so the attribute keeps whatever the pattern instance
		/// treats as its default.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}

		/// <summary>
		/// Makes a full copy of the current instance.
		/// </summary>
		/// <returns><see cref="SettingsHelpElement"/> clone of the current instance.</returns>
		public SettingsHelpElement Clone()
		{
			// Copying through the setter marks AutoDetectHelpContents as explicit in the copy, so
			// the copy writes it on save even when the source held the default. Parent and
			// InternalPath are not copied.
			SettingsHelpElement newSettins = new SettingsHelpElement();
			newSettins.AutoDetectHelpContents = this.AutoDetectHelpContents;
			newSettins.Topics = this.Topics.Clone();
			newSettins.Sections = this.Sections.Clone();
			// Each content is cloned, so the copy shares no content object with this instance.
			foreach (SettingsHelpContentElement contetnH in MasterPage)
			{
				newSettins.MasterPage.Add(contetnH.Clone());
			}
			return newSettins;
		}

		// Because it is an explicit interface implementation, has no XML documentation.
		IPXParameterRequestSettingsElement IPXParameterRequestSettingsElement.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// Gets a child object using the provided chain of child names to retrieve it.
		/// </summary>
		/// <param name="path">Array or child names and optional indexes to reach the desired element.</param>
		/// <returns>Requested element.</returns>
		/// <exception cref="Artech.Packages.Patterns.PatternInstanceException">If a child in the path is not found.</exception>
		internal object GetElement(List<string> path)
		{
			// Consumes the path: each level removes its own segment from the caller's list, so
			// that list is shorter afterwards. An empty path returns this instance.
			if (path.Count == 0)
			{
				return this;
			}
			string theFirst;
			int index;

			// The index parsed from this segment is not used. Only the Content segment under
			// MasterPage uses an index.
			PXParameterRequestSettings.ParseChildPath(path[0], out theFirst, out index);
			path.RemoveAt(0);
			switch (theFirst)
			{
				case "Topics":
					if (Topics != null)
					{
						return Topics.GetElement(path);
					}
					return null;
				case "Sections":
					if (Sections != null)
					{
						return Sections.GetElement(path);
					}
					return null;
				case "MasterPage":
					// "MasterPage" alone returns the whole collection. "MasterPage" followed by a
					// Content segment returns a single entry.
					if (path.Count == 0)
					{
						return MasterPage;
					}
					else
					{
						string theNext;
						int index2;
						PXParameterRequestSettings.ParseChildPath(path[0], out theNext, out index2);
						if (theNext != "Content")
						{
							throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", theFirst + "/" + theNext, this.GetType()));
						}
						path.RemoveAt(0);
						// An out-of-range index returns null instead of throwing. With two
						// contents, index 2 or -1 gives null and index 1 gives the second one.
						if (MasterPage != null && index2 >= 0 && index2 < MasterPage.Count)
						{
							return MasterPage[index2].GetElement(path);
						}
						return null;
					}
				default:
					// An unknown name throws, while a missing or out-of-range entry only returns
					// null.
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", theFirst, this.GetType()));
			}
		}

		public override string ToString()
		{
			return "Help";
		}
	}
}
