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
	/// Related-links area: layout values for topics and entities, each paired with a flag that
	/// records whether it still holds its default, plus an ordered list of Content items.
	/// </summary>
	public class SettingsHelpRelatedLinksSectionElement : IPXWorkWithSettingsElement
	{
		#region Fields
	
		protected string m_ElementName;
		private bool m_Scrollable;
		private bool m_IsScrollableDefault;
		private int m_TopicsColumnsCount;
		private bool m_IsTopicsColumnsCountDefault;
		private string m_EntitiesFormat;
		private bool m_IsEntitiesFormatDefault;
		private int m_EntitiesColumnsCount;
		private bool m_IsEntitiesColumnsCountDefault;
		private int m_EntitiesIndentationWidth;
		private bool m_IsEntitiesIndentationWidthDefault;
		private string m_EntityBullet;
		private bool m_IsEntityBulletDefault;
		private string m_EntityBulletType;
		private bool m_IsEntityBulletTypeDefault;
		private string m_TopicBullet;
		private bool m_IsTopicBulletDefault;
		private string m_TopicBulletType;
		private bool m_IsTopicBulletTypeDefault;
		private BaseCollection<SettingsHelpContentElement> m_Contents;
		private SettingsHelpSectionsElement m_Parent;
		private string m_InternalPath;

		#endregion // Fields

		#region Constructors
		
		public SettingsHelpRelatedLinksSectionElement()
		{
			Initialize();
		}
		
		#endregion // Constructors

		#region Public Methods

		public void Initialize()
		{
		    m_ElementName = "<Unknown>";

			m_Scrollable = true;
			m_IsScrollableDefault = true;

			// A new object and one loaded from a tree with nothing set agree only if these
			// defaults match the defaults the tree reports.
			m_TopicsColumnsCount = 1;
			m_IsTopicsColumnsCountDefault = true;

			m_EntitiesFormat = "In Columns";
			m_IsEntitiesFormatDefault = true;

			m_EntitiesColumnsCount = 1;
			m_IsEntitiesColumnsCountDefault = true;

			m_EntitiesIndentationWidth = 10;
			m_IsEntitiesIndentationWidthDefault = true;

			m_EntityBullet = "·";
			m_IsEntityBulletDefault = true;

			m_EntityBulletType = "Text";
			m_IsEntityBulletTypeDefault = true;

			m_TopicBullet = "";
			m_IsTopicBulletDefault = true;

			m_TopicBulletType = "Text";
			m_IsTopicBulletTypeDefault = true;


			// Create the empty default object
			m_Contents = new BaseCollection<SettingsHelpContentElement>();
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
				// Any assignment marks the value explicit, even one equal to the default.
				m_IsScrollableDefault = false;
			}
		}

		public int TopicsColumnsCount
		{
			get { return m_TopicsColumnsCount; }
			set
			{
				// There is no range check, so zero or negative counts are stored and saved as
				// given.
				m_TopicsColumnsCount = value;
				m_IsTopicsColumnsCountDefault = false;
			}
		}

		public string EntitiesFormat
		{
			get { return m_EntitiesFormat; }
			set
			{
				// Null is stored here, but SaveAttribute skips null values, so a null format is
				// never written.
				m_EntitiesFormat = value;
				m_IsEntitiesFormatDefault = false;
			}
		}

		public int EntitiesColumnsCount
		{
			get { return m_EntitiesColumnsCount; }
			set
			{
				m_EntitiesColumnsCount = value;
				m_IsEntitiesColumnsCountDefault = false;
			}
		}

		public int EntitiesIndentationWidth
		{
			get { return m_EntitiesIndentationWidth; }
			set
			{
				m_EntitiesIndentationWidth = value;
				m_IsEntitiesIndentationWidthDefault = false;
			}
		}

		public string EntityBullet
		{
			get { return m_EntityBullet; }
			set
			{
				m_EntityBullet = value;
				m_IsEntityBulletDefault = false;
			}
		}

		public string EntityBulletType
		{
			get { return m_EntityBulletType; }
			set
			{
				m_EntityBulletType = value;
				m_IsEntityBulletTypeDefault = false;
			}
		}

		public string TopicBullet
		{
			get { return m_TopicBullet; }
			set
			{
				m_TopicBullet = value;
				m_IsTopicBulletDefault = false;
			}
		}

		public string TopicBulletType
		{
			get { return m_TopicBulletType; }
			set
			{
				m_TopicBulletType = value;
				m_IsTopicBulletTypeDefault = false;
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

			if (element.Type != "HelpRelatedLinksSection")
			{
				throw new PatternInstanceException(string.Format(
					"Objects of class '{0}' can only be loaded from elements of type '{1}'",
					this.GetType().FullName, "HelpRelatedLinksSection"));
			}

			Initialize();
			
            m_ElementName = element.Name;
			m_Scrollable = element.Attributes.GetPropertyValue<bool>("Scrollable");
			m_IsScrollableDefault = element.Attributes.IsPropertyDefault("Scrollable");
			// Each value is read together with its default flag, so values the tree still holds at
			// default stay unwritten.
			m_TopicsColumnsCount = element.Attributes.GetPropertyValue<int>("TopicsColumnsCount");
			m_IsTopicsColumnsCountDefault = element.Attributes.IsPropertyDefault("TopicsColumnsCount");
			m_EntitiesFormat = element.Attributes.GetPropertyValue<string>("EntitiesFormat");
			m_IsEntitiesFormatDefault = element.Attributes.IsPropertyDefault("EntitiesFormat");
			m_EntitiesColumnsCount = element.Attributes.GetPropertyValue<int>("EntitiesColumnsCount");
			m_IsEntitiesColumnsCountDefault = element.Attributes.IsPropertyDefault("EntitiesColumnsCount");
			m_EntitiesIndentationWidth = element.Attributes.GetPropertyValue<int>("EntitiesIndentationWidth");
			m_IsEntitiesIndentationWidthDefault = element.Attributes.IsPropertyDefault("EntitiesIndentationWidth");
			m_EntityBullet = element.Attributes.GetPropertyValue<string>("EntityBullet");
			m_IsEntityBulletDefault = element.Attributes.IsPropertyDefault("EntityBullet");
			m_EntityBulletType = element.Attributes.GetPropertyValue<string>("EntityBulletType");
			m_IsEntityBulletTypeDefault = element.Attributes.IsPropertyDefault("EntityBulletType");
			m_TopicBullet = element.Attributes.GetPropertyValue<string>("TopicBullet");
			m_IsTopicBulletDefault = element.Attributes.IsPropertyDefault("TopicBullet");
			m_TopicBulletType = element.Attributes.GetPropertyValue<string>("TopicBulletType");
			m_IsTopicBulletTypeDefault = element.Attributes.IsPropertyDefault("TopicBulletType");

			foreach (PatternInstanceElement e in element.Children)
			{
				switch (e.Name)
				{
					case "Content":
					{
						SettingsHelpContentElement child = new SettingsHelpContentElement();
						child.LoadFrom(e);
                        // Items are added in tree order, and ItemAdded sets their Parent.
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

			if (element.Type != "HelpRelatedLinksSection")
			{
				throw new PatternInstanceException(string.Format(
					"Objects of class '{0}' can only be saved to elements of type '{1}'",
					this.GetType().FullName, "HelpRelatedLinksSection"));
			}
			element.Initialize();
				
			// The serializing marker is set before attributes are written and is reset at the end.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			// Only explicit, non-null values are written. For example, if only TopicsColumnsCount
			// was set to 3, that is the one attribute written, and the other eight keep the tree's
			// defaults.
			SaveAttribute(element, "Scrollable", m_Scrollable, m_IsScrollableDefault);

			SaveAttribute(element, "TopicsColumnsCount", m_TopicsColumnsCount, m_IsTopicsColumnsCountDefault);

			SaveAttribute(element, "EntitiesFormat", m_EntitiesFormat, m_IsEntitiesFormatDefault);

			SaveAttribute(element, "EntitiesColumnsCount", m_EntitiesColumnsCount, m_IsEntitiesColumnsCountDefault);

			SaveAttribute(element, "EntitiesIndentationWidth", m_EntitiesIndentationWidth, m_IsEntitiesIndentationWidthDefault);

			SaveAttribute(element, "EntityBullet", m_EntityBullet, m_IsEntityBulletDefault);

			SaveAttribute(element, "EntityBulletType", m_EntityBulletType, m_IsEntityBulletTypeDefault);

			SaveAttribute(element, "TopicBullet", m_TopicBullet, m_IsTopicBulletDefault);

			SaveAttribute(element, "TopicBulletType", m_TopicBulletType, m_IsTopicBulletTypeDefault);

			
		
			
			if (m_Contents != null)
			{
				foreach (SettingsHelpContentElement childElement in this.Contents)
				{
					// Each item gets its own new Content child, in list order.
					PatternInstanceElement subElement = element.Children.AddNewElement("Content");
					childElement.SaveTo(subElement);
				}
			}


			// Cache the last saved InternalPath for the 'var'.
			InternalPath = element.InternalPath;
			
			//Reset FrozenMode so we can serialize and Save
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");

		}

		/// <summary>
		/// Value types arrive boxed and are never null, so the null test only filters out strings.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
			    element.Attributes[attName] = attValue;
			}
		}
		#endregion // Generated Serialization Code

		#region Cloning

		public SettingsHelpRelatedLinksSectionElement Clone()
		{
			SettingsHelpRelatedLinksSectionElement element = new SettingsHelpRelatedLinksSectionElement();
			
			// Copying through the setters marks all nine values explicit in the copy. A saved
			// clone writes every non-null attribute, defaults included.
			element.Scrollable = this.Scrollable;
			element.TopicsColumnsCount = this.TopicsColumnsCount;
			element.EntitiesFormat = this.EntitiesFormat;
			element.EntitiesColumnsCount = this.EntitiesColumnsCount;
			element.EntitiesIndentationWidth = this.EntitiesIndentationWidth;
			element.EntityBullet = this.EntityBullet;
			element.EntityBulletType = this.EntityBulletType;
			element.TopicBullet = this.TopicBullet;
			element.TopicBulletType = this.TopicBulletType;

			// Items are cloned, not shared, and ItemAdded parents each copy to the new area.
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
					// A negative or out-of-range index returns null instead of throwing.
					if (Contents != null && itemIndex >= 0 && itemIndex < Contents.Count)
					{
						return Contents[itemIndex].GetElement(path);
					}
					return null;
				}
				
				default:
				{
					// Only Content can be navigated. Attribute names such as Scrollable reach this
					// branch and throw.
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
