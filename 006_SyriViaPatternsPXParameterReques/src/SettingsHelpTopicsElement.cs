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
	/// Contains all the possible topics to show to one of the standard help sections.
	/// </summary>
	public class SettingsHelpTopicsElement : IPXParameterRequestSettingsElement
	{
		/// <summary>
		/// Element name in the XML schema.
		/// </summary>
		protected string m_ElementName;

		/// <summary>
		/// Help contents to show as help in the <see cref="HelpSections.Main"/> section of the grid.
		/// </summary>
		private SettingsHelpTopicElement m_Main;

		/// <summary>
		/// Help contents to show as help in the <see cref="HelpSections.TabularData"/> section of the grid.
		/// </summary>
		private SettingsHelpTopicElement m_TabularData;

		/// <summary>
		/// Help contents to show as help in the <see cref="HelpSections.GridData"/> section of the grid.
		/// </summary>
		private SettingsHelpTopicElement m_GridData;

		/// <summary>
		/// Help contents to show as help in the <see cref="HelpSections.ImageActions"/> section of the grid.
		/// </summary>
		private SettingsHelpTopicElement m_ImageActions;

		/// <summary>
		/// Help contents to show as help in the <see cref="HelpSections.ButtonActions"/> section of the grid.
		/// </summary>
		private SettingsHelpTopicElement m_ButtonActions;


		/// <summary>
		/// Object that contains this.
		/// </summary>
		private SettingsHelpElement m_Parent;

		/// <summary>
		/// Path of the internal path in the PatternInstance this object loaded from or saved to
		/// </summary>
		private string m_InternalPath;

		/// <summary>
		/// Constructor.
		/// </summary>
		public SettingsHelpTopicsElement()
		{
			Initialize();
		}

		/// <summary>
		/// Creates the five topic lists, each parented to this instance with a fixed element name.
		/// LoadFrom calls this, so earlier contents are dropped before reading.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_Main = new SettingsHelpTopicElement();
			m_Main.Parent = this;
			m_Main.ElementName = "Main";

			m_TabularData = new SettingsHelpTopicElement();
			m_TabularData.Parent = this;
			m_TabularData.ElementName = "TabularData";

			m_GridData = new SettingsHelpTopicElement();
			m_GridData.Parent = this;
			m_GridData.ElementName = "GridData";

			m_ImageActions = new SettingsHelpTopicElement();
			m_ImageActions.Parent = this;
			m_ImageActions.ElementName = "ImageActions";

			m_ButtonActions = new SettingsHelpTopicElement();
			m_ButtonActions.Parent = this;
			m_ButtonActions.ElementName = "ButtonActions";
		}

		public PXParameterRequestSettings Settings
		{
			get
			{
				// Requires Parent to be set. A topics object not yet assigned to a
				// SettingsHelpElement fails here.
				return ((IPXParameterRequestSettingsElement)Parent).Settings;
			}
		}
		public SettingsHelpElement Parent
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

		internal string ElementName
		{
			get
			{
				return m_ElementName;
			}
		}

		/// <summary>
		/// Gets Help contents to show as help in the <see cref="HelpSections.Main"/> section of the grid.
		/// </summary>
		public SettingsHelpTopicElement Main
		{
			get
			{
				return m_Main;
			}
		}

		/// <summary>
		/// Gets Help contents to show as help in the <see cref="HelpSections.TabularData"/> section of the grid.
		/// </summary>
		public SettingsHelpTopicElement TabularData
		{
			get
			{
				return m_TabularData;
			}
		}

		/// <summary>
		/// Gets Help contents to show as help in the <see cref="HelpSections.GridData"/> section of the grid.
		/// </summary>
		public SettingsHelpTopicElement GridData
		{
			get
			{
				return m_GridData;
			}
		}

		/// <summary>
		/// Gets Help contents to show as help in the <see cref="HelpSections.ImageActions"/> section of the grid.
		/// </summary>
		public SettingsHelpTopicElement ImageActions
		{
			get
			{
				return m_ImageActions;
			}
		}

		/// <summary>
		/// Gets Help contents to show as help in the <see cref="HelpSections.ButtonActions"/> section of the grid.
		/// </summary>
		public SettingsHelpTopicElement ButtonActions
		{
			get
			{
				return m_ButtonActions;
			}
		}

		/// <summary>
		/// Adds a new help content in the <see cref="Main"/> section and returns the reference.
		/// </summary>
		/// <returns>A new <see cref="SettingsHelpContentElement"/> element.</returns>
		public SettingsHelpContentElement AddHelpContent()
		{
			// The new content starts with an empty Value and English as Language, both as
			// defaults. It goes to Main, not to the MasterPage of the parent.
			SettingsHelpContentElement newElement = new SettingsHelpContentElement();
			Main.Add(newElement);
			return newElement;
		}

		/// <summary>
		/// Adds a new help content in the <see cref="TabularData"/> section and returns the reference.
		/// </summary>
		/// <returns>A new <see cref="SettingsHelpContentElement"/> element.</returns>
		public SettingsHelpContentElement AddTabularData()
		{
			SettingsHelpContentElement newElement = new SettingsHelpContentElement();
			TabularData.Add(newElement);
			return newElement;
		}

		/// <summary>
		/// Adds a new help content in the <see cref="GridData"/> section and returns the reference.
		/// </summary>
		/// <returns>A new <see cref="SettingsHelpContentElement"/> element.</returns>
		public SettingsHelpContentElement AddGridData()
		{
			SettingsHelpContentElement newElement = new SettingsHelpContentElement();
			GridData.Add(newElement);
			return newElement;
		}

		/// <summary>
		/// Adds a new help content in the <see cref="ImageActions"/> section and returns the reference.
		/// </summary>
		/// <returns>A new <see cref="SettingsHelpContentElement"/> element.</returns>
		public SettingsHelpContentElement AddImageAction()
		{
			SettingsHelpContentElement newElement = new SettingsHelpContentElement();
			ImageActions.Add(newElement);
			return newElement;
		}

		/// <summary>
		/// Adds a new help content in the <see cref="ButtonActions"/> section and returns the reference.
		/// </summary>
		/// <returns>A new <see cref="SettingsHelpContentElement"/> element.</returns>
		public SettingsHelpContentElement AddButtonAction()
		{
			SettingsHelpContentElement newElement = new SettingsHelpContentElement();
			ButtonActions.Add(newElement);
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
			// Recorded before the type check, so it is kept even when the check throws.
			InternalPath = element.InternalPath;
			if (element.Type != "HelpTopics")
			{
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "HelpTopics"));
			}

			// Clears the five lists, so a repeated load does not append to earlier contents.
			Initialize();
			m_ElementName = element.Name;

			foreach (PatternInstanceElement child in element.Children)
			{
				// Unknown child names are skipped. A topic missing from the element leaves its
				// list empty.
				switch (child.Name)
				{
					case "Main":
						// Each grandchild must be of type HelpContent. Otherwise its LoadFrom
						// throws and the lists stay partly filled.
						foreach (PatternInstanceElement c2 in child.Children)
						{
							SettingsHelpContentElement h_topic = new SettingsHelpContentElement();
							h_topic.LoadFrom(c2);
							Main.Add(h_topic);
						}
						break;
					case "TabularData":
						foreach (PatternInstanceElement c2 in child.Children)
						{
							SettingsHelpContentElement h_TabularData = new SettingsHelpContentElement();
							h_TabularData.LoadFrom(c2);
							TabularData.Add(h_TabularData);
						}
						break;
					case "GridData":
						foreach (PatternInstanceElement c2 in child.Children)
						{
							SettingsHelpContentElement h_GridData = new SettingsHelpContentElement();
							h_GridData.LoadFrom(c2);
							GridData.Add(h_GridData);
						}
						break;
					case "ImageActions":
						foreach (PatternInstanceElement c2 in child.Children)
						{
							SettingsHelpContentElement h_ImageActions = new SettingsHelpContentElement();
							h_ImageActions.LoadFrom(c2);
							ImageActions.Add(h_ImageActions);
						}
						break;
					case "ButtonActions":
						foreach (PatternInstanceElement c2 in child.Children)
						{
							SettingsHelpContentElement h_ButtonActions = new SettingsHelpContentElement();
							h_ButtonActions.LoadFrom(c2);
							ButtonActions.Add(h_ButtonActions);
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
			if (element.Type != "HelpTopics")
			{
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "HelpTopics"));
			}

			//create the element
			element.Initialize();

			// The element was reset just above, so a topic with no entries leaves no trace. For an
			// empty list the named child is never read.
			PatternInstanceElement mainElement;
			if (m_Main != null)
			{
				// Adds one Content child per entry, in list order.
				foreach (SettingsHelpContentElement contentMain in Main)
				{
					mainElement = element.Children["Main"].Children.AddNewElement("Content");
					contentMain.SaveTo(mainElement);
				}
			}

			// The other four lists follow the same rule: one Content child per entry, in list
			// order, and nothing at all for an empty list.
			PatternInstanceElement tabularDataElement;
			if (m_TabularData != null)
			{
				foreach (SettingsHelpContentElement contentTabularData in TabularData)
				{
					tabularDataElement = element.Children["TabularData"].Children.AddNewElement("Content");
					contentTabularData.SaveTo(tabularDataElement);
				}
			}

			PatternInstanceElement gridDataElement;
			if (m_GridData != null)
			{
				foreach (SettingsHelpContentElement contentGridData in GridData)
				{
					gridDataElement = element.Children["GridData"].Children.AddNewElement("Content");
					contentGridData.SaveTo(gridDataElement);
				}
			}

			PatternInstanceElement imageActionsElement;
			if (m_ImageActions != null)
			{
				foreach (SettingsHelpContentElement contentImageActions in ImageActions)
				{
					imageActionsElement = element.Children["ImageActions"].Children.AddNewElement("Content");
					contentImageActions.SaveTo(imageActionsElement);
				}
			}

			PatternInstanceElement buttonActionsElement;
			if (m_ButtonActions != null)
			{
				foreach (SettingsHelpContentElement contentButtonActions in ButtonActions)
				{
					buttonActionsElement = element.Children["ButtonActions"].Children.AddNewElement("Content");
					contentButtonActions.SaveTo(buttonActionsElement);
				}
			}

			// Taken after the writes, so it points at the element just saved to.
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

		/// <summary>
		/// Makes a full copy of the current instance.
		/// </summary>
		/// <returns><see cref="SettingsHelpTopicsElement"/> clone of the current instance.</returns>
		public SettingsHelpTopicsElement Clone()
		{
			SettingsHelpTopicsElement newSettins = new SettingsHelpTopicsElement();
			// Each content is cloned, so the copy shares no content object, and all five lists
			// keep their order. Parent and InternalPath stay unset in the copy.
			foreach (SettingsHelpContentElement content in Main)
			{
				newSettins.Main.Add(content.Clone());
			}
			foreach (SettingsHelpContentElement content in TabularData)
			{
				newSettins.TabularData.Add(content.Clone());
			}
			foreach (SettingsHelpContentElement content in GridData)
			{
				newSettins.GridData.Add(content.Clone());
			}
			foreach (SettingsHelpContentElement content in ImageActions)
			{
				newSettins.ImageActions.Add(content.Clone());
			}
			foreach (SettingsHelpContentElement content in ButtonActions)
			{
				newSettins.ButtonActions.Add(content.Clone());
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
			// Consumes the caller's list: each level removes its own segment. An empty path
			// returns this instance.
			if (path.Count == 0)
			{
				return this;
			}
			string theFirst;
			int index;

			// The index parsed from this segment is not used. Only the Content segment below a
			// topic carries an index.
			PXParameterRequestSettings.ParseChildPath(path[0], out theFirst, out index);
			path.RemoveAt(0);
			switch (theFirst)
			{
				case "Main":
					// A topic name alone returns that whole list. A topic name followed by a
					// Content segment returns a single entry.
					if (path.Count == 0)
					{
						return Main;
					}
					else
					{
						string theNext;
						int index2;
						PXParameterRequestSettings.ParseChildPath(path[0], out theNext, out index2);
						// Below a topic only Content is accepted. Any other name throws, with both
						// segments in the message.
						if (theNext != "Content")
						{
							throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", theFirst + "/" + theNext, this.GetType()));
						}
						path.RemoveAt(0);
						// An out-of-range index returns null. With three entries in Main, index 3
						// or -1 gives null and index 2 gives the last entry. A segment after the
						// Content one makes that content throw.
						if (Main != null && index2 >= 0 && index2 < Main.Count)
						{
							return Main[index2].GetElement(path);
						}
						return null;
					}
				// The remaining four topics follow the same rules as Main: the bare name returns
				// the list, and a Content segment returns one entry or null.
				case "TabularData":
					if (path.Count == 0)
					{
						return TabularData;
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
						if (TabularData != null && index2 >= 0 && index2 < TabularData.Count)
						{
							return TabularData[index2].GetElement(path);
						}
						return null;
					}
				case "GridData":
					if (path.Count == 0)
					{
						return GridData;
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
						if (GridData != null && index2 >= 0 && index2 < GridData.Count)
						{
							return GridData[index2].GetElement(path);
						}
						return null;
					}
				case "ImageActions":
					if (path.Count == 0)
					{
						return ImageActions;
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
						if (ImageActions != null && index2 >= 0 && index2 < ImageActions.Count)
						{
							return ImageActions[index2].GetElement(path);
						}
						return null;
					}
				case "ButtonActions":
					if (path.Count == 0)
					{
						return ButtonActions;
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
						if (ButtonActions != null && index2 >= 0 && index2 < ButtonActions.Count)
						{
							return ButtonActions[index2].GetElement(path);
						}
						return null;
					}
				default:
					// An unknown topic name throws, while a missing entry only returns null.
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", theFirst, this.GetType()));
			}
		}

		public override string ToString()
		{
			// Returns this fixed text whatever ElementName holds.
			return "Topics";
		}
	}
}
