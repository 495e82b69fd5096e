/*
 * Holds the "Help" settings of a pattern instance: one flag, AutoDetectHelpContents, plus three
 * parts, Topics, Sections and a Template list of content entries, each pointing back to this
 * object as Parent. LoadFrom rebuilds the parts from the element's children by name, and SaveTo
 * writes them under the children "Topics", "Sections" and "Template". GetElement walks a path into
 * the parts and removes entries from the front of the list as it goes. Clone copies the flag and
 * clones every part.
 */
using System;
using System.Collections.Generic;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Helpers.Structure;
using Artech.Common.Diagnostics;
using System.Windows.Forms;

namespace SyriVia.Patterns.PXWorkWith
{
	public class SettingsHelpElement : IPXWorkWithSettingsElement
	{
		#region Fields
		protected string m_ElementName;
		private bool m_AutoDetectHelpContents;
		private bool m_IsAutoDetectHelpContentsDefault;
		private SettingsHelpTopicsElement m_Topics;
		private SettingsHelpSectionsElement m_Sections;
		private SettingsHelpTemplateElement m_Template;
		private PXWorkWithSettings m_Parent;
		private string m_InternalPath;
		#endregion


		public SettingsHelpElement()
		{
			Initialize();
		}

		/// <summary>
		/// Sets the flag to its default and creates fresh, empty parts, each with Parent set to
		/// this object. LoadFrom calls it first, so a load replaces earlier content instead of
		/// merging with it.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
            m_AutoDetectHelpContents = true;
            m_IsAutoDetectHelpContentsDefault = true;
			m_Topics = new SettingsHelpTopicsElement();
			m_Topics.Parent = this;
			m_Sections = new SettingsHelpSectionsElement();
			m_Sections.Parent = this;
			m_Template = new SettingsHelpTemplateElement();
			m_Template.Parent = this;
			m_Template.ElementName = "Template";
		}

		#region IPXWorkWithSettingsElement Members
		public PXWorkWithSettings Settings
		{
			get { return ((IPXWorkWithSettingsElement)Parent).Settings; }
		}

		public PXWorkWithSettings Parent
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

		public bool AutoDetectHelpContents
		{
			get { return m_AutoDetectHelpContents; }
			set
			{
				m_AutoDetectHelpContents = value;
				m_IsAutoDetectHelpContentsDefault = false;
			}
		}

		/// <summary>
		/// The setter rejects null and sets the new part's Parent to this object, so a part taken
		/// from another Help element now belongs to this one.
		/// </summary>
		public SettingsHelpTopicsElement Topics
		{
			get { return m_Topics; }
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");
				m_Topics = value;
				m_Topics.Parent = this;
			}
		}

		public SettingsHelpSectionsElement Sections
		{
			get { return m_Sections; }
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");
				m_Sections = value;
				m_Sections.Parent = this;
			}
		}

		/// <summary>
		/// Read-only. The list is created in Initialize and filled only through Add, by
		/// AddHelpTemplateContent, LoadFrom and Clone.
		/// </summary>
		public SettingsHelpTemplateElement Template
		{
			get { return m_Template; }
		}

		/// <summary>
		/// Creates an empty content entry, appends it to the end of Template and returns it for the
		/// caller to fill in.
		/// </summary>
		public SettingsHelpTemplateContentElement AddHelpTemplateContent()
		{
			SettingsHelpTemplateContentElement element = new SettingsHelpTemplateContentElement();
			m_Template.Add(element);
			return element;
		}

		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}

		/// <summary>
		/// Checks that the element is of type "Help", resets all parts, then reads the flag and its
		/// default state. Children named "Topics" and "Sections" load into new parts that replace
		/// the current ones. Each child under "Template" becomes one content entry, appended in
		/// order. Children with other names are ignored.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "Help")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'",
					this.GetType().FullName, "Help"));

			Initialize();
			m_ElementName = element.Name;
			m_AutoDetectHelpContents = element.Attributes.GetPropertyValue<bool>("AutoDetectHelpContents");
			m_IsAutoDetectHelpContentsDefault = element.Attributes.IsPropertyDefault("AutoDetectHelpContents");
			
			foreach (PatternInstanceElement child in element.Children)
			{
				switch (child.Name)
				{
					case "Topics":
						SettingsHelpTopicsElement _Topics = new SettingsHelpTopicsElement();
						_Topics.LoadFrom(child);
						Topics = _Topics;
						break;
					case "Sections":
						SettingsHelpSectionsElement _Sections = new SettingsHelpSectionsElement();
						_Sections.LoadFrom(child);
						Sections = _Sections;
						break;
					case "Template":
						foreach (PatternInstanceElement child1 in child.Children)
						{
							SettingsHelpTemplateContentElement Template1 = new SettingsHelpTemplateContentElement();
							Template1.LoadFrom(child1);
							Template.Add(Template1);
						}
						break;
				}
			}
		}

		/// <summary>
		/// Writes the flag only if it was changed, then saves Topics and Sections into the
		/// element's children of those names. It adds one new "Content" child under "Template" for
		/// each template entry, in list order.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "Help")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'",
					this.GetType().FullName, "Help"));

			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			SaveAttribute(element, "AutoDetectHelpContents", m_AutoDetectHelpContents, m_IsAutoDetectHelpContentsDefault);
			if (m_Topics != null)
			{
				PatternInstanceElement TopicsElement = element.Children["Topics"];
				m_Topics.SaveTo(TopicsElement);
			}
			if (m_Sections != null)
			{
				PatternInstanceElement SectionsElement = element.Children["Sections"];
				m_Sections.SaveTo(SectionsElement);
			}
			if (m_Template != null)
			{
				foreach (SettingsHelpTemplateContentElement child in Template)
				{
					PatternInstanceElement TemplateElement1 = element.Children["Template"].Children.AddNewElement("Content");
					child.SaveTo(TemplateElement1);
				}
			}

			
			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
				element.Attributes[attName] = attValue;
		}

		/// <summary>
		/// Deep-copies the parts. The flag is copied through its setter, so the copy marks it as
		/// changed. Parent and InternalPath are not copied.
		/// </summary>
		public SettingsHelpElement Clone()
		{
			SettingsHelpElement result = new SettingsHelpElement();
			result.AutoDetectHelpContents = this.AutoDetectHelpContents;
			result.Topics = this.Topics.Clone();
			result.Sections = this.Sections.Clone();
			foreach (SettingsHelpTemplateContentElement child in this.Template)
				result.Template.Add(child.Clone());
			return result;
		}

		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// Consumes entries from the front of the caller's list. The first entry selects Topics or
		/// Sections, which continue the lookup, or Template. With nothing after "Template", the
		/// list itself is returned. Otherwise the next entry must parse to "Content", and its index
		/// selects the entry. For example, with three entries, index 2 continues into the third and
		/// index 3 returns null. Unknown names throw.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
				return this;
			string child; int index;
			PXWorkWithSettings.ParseChildPath(path[0], out child, out index);
			path.RemoveAt(0);
			
			switch (child)
			{
				case "Topics":
					if (Topics != null)
						return Topics.GetElement(path);
					return null;
				case "Sections":
					if (Sections != null)
						return Sections.GetElement(path);
					return null;
				case "Template":
					if (path.Count == 0)
						return Template;

					string element2; int index2;
					PXWorkWithSettings.ParseChildPath(path[0], out element2, out index2);
					if (element2 != "Content")
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", child + "/" + element2, this.GetType()));
					path.RemoveAt(0);
					if (Template != null && index2 >= 0 && index2 < this.Template.Count)
						return Template[index2].GetElement(path);
					return null;

			}
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", child, this.GetType()));
		}
		#endregion

		#region Object Members
		public override string ToString()
		{
			return "Help";
		}
		#endregion


	}
}
