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
	/// Main content area: a Scrollable flag plus an ordered list of Content items. Each value is
	/// paired with a flag that records whether it still holds its default.
	/// </summary>
	public class SettingsHelpMainContentSectionElement : IPXWorkWithSettingsElement
	{		
		#region Fields
	
		protected string m_ElementName;
		private bool m_Scrollable;
		private bool m_IsScrollableDefault;
		private BaseCollection<SettingsHelpContentElement> m_Contents;
		private SettingsHelpSectionsElement m_Parent;
		private string m_InternalPath;

		#endregion // Fields

		#region Constructors
		
		public SettingsHelpMainContentSectionElement()
		{
			Initialize();
		}
		
		#endregion // Constructors

		#region Public Methods

		public void Initialize()
		{
		    m_ElementName = "<Unknown>";

			m_Scrollable = true;
			// While the default flag is true, SaveTo does not write the attribute, so the tree
			// keeps its own default.
			m_IsScrollableDefault = true;


			// Create the empty default object
			m_Contents = new BaseCollection<SettingsHelpContentElement>();
			// Every item added to Contents, whether through LoadFrom or Clone,
			// gets this area as its Parent.
			m_Contents.ItemAdded += new EventHandler<CollectionItemEventArgs<SettingsHelpContentElement>>(Contents_ItemAdded);
		}

		#endregion // Public Methods

		#region Public Properties

		public PXWorkWithSettings Settings
		{
			get { return ((IPXWorkWithSettingsElement) Parent).Settings; }
		}

		public SettingsHelpSectionsElement Parent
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
		public bool Scrollable
		{
			get { return m_Scrollable; }
			set
			{
				m_Scrollable = value;
				// Any assignment marks the value explicit and it will be saved, even if it equals
				// the default true.
				m_IsScrollableDefault = false;
			}
		}

		public IBaseCollection<SettingsHelpContentElement> Contents
		{
			get { return m_Contents; }
		}

		private void Contents_ItemAdded(object sender, CollectionItemEventArgs<SettingsHelpContentElement> e)
		{
			e.Data.Parent = this;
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

			if (element.Type != "HelpMainContentSection")
			{
				throw new PatternInstanceException(string.Format(
					"Objects of class '{0}' can only be loaded from elements of type '{1}'",
					this.GetType().FullName, "HelpMainContentSection"));
			}

			Initialize();
			
            m_ElementName = element.Name;
			// Both the value and its default flag come from the tree, so a value left at default
			// there stays unwritten on the next SaveTo.
			m_Scrollable = element.Attributes.GetPropertyValue<bool>("Scrollable");
			m_IsScrollableDefault = element.Attributes.IsPropertyDefault("Scrollable");

			foreach (PatternInstanceElement e in element.Children)
			{
				switch (e.Name)
				{
					case "Content":
					{
						SettingsHelpContentElement child = new SettingsHelpContentElement();
						child.LoadFrom(e);
                        // Adding through Contents raises ItemAdded, which parents the child. Items
                        // keep the order of the Content children in the tree.
                        Contents.Add(child);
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

			if (element.Type != "HelpMainContentSection")
			{
				throw new PatternInstanceException(string.Format(
					"Objects of class '{0}' can only be saved to elements of type '{1}'",
					this.GetType().FullName, "HelpMainContentSection"));
			}
			element.Initialize();
				
			// The serializing marker is set before any attribute is written and is reset at the
			// end of SaveTo.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			SaveAttribute(element, "Scrollable", m_Scrollable, m_IsScrollableDefault);

			
			
		
			
			if (m_Contents != null)
			{
				foreach (SettingsHelpContentElement childElement in this.Contents)
				{
					// Each item gets its own new Content child in list order, so equal items are
					// written as separate children.
					PatternInstanceElement subElement = element.Children.AddNewElement("Content");
					childElement.SaveTo(subElement);
				}
			}


			// Cache the last saved InternalPath for the 'var'.
			InternalPath = element.InternalPath;
			
			//Reset FrozenMode so we can serialize and Save
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");

		}

		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
			    element.Attributes[attName] = attValue;
			}
		}
		#endregion // Generated Serialization Code

		#region Cloning

		public SettingsHelpMainContentSectionElement Clone()
		{
			SettingsHelpMainContentSectionElement element = new SettingsHelpMainContentSectionElement();
			
			// Copying through the setter marks Scrollable explicit in the copy, even when the
			// source still held the default.
			element.Scrollable = this.Scrollable;

			foreach (SettingsHelpContentElement childElement in this.Contents)
				element.Contents.Add(childElement.Clone());
			return element;
		}

		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Clone()
		{
			return Clone();
		}

		#endregion //Cloning

		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}

			string child;
			int itemIndex;
			PXWorkWithSettings.ParseChildPath(path[0], out child, out itemIndex);
			path.RemoveAt(0);

			switch (child)
			{
				case "Content":
				{
					// A negative or out-of-range index returns null instead of throwing, and the
					// rest of the path is left unconsumed.
					if (Contents != null && itemIndex >= 0 && itemIndex < Contents.Count)
					{
						return Contents[itemIndex].GetElement(path);
					}
					return null;
				}
				
				default:
				{
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", child, this.GetType()));
				}
				
			}
		}

		public override string ToString()
		{
			return String.Format(CultureInfo.CurrentCulture, "{0}", ElementName);
		}
	}
}
