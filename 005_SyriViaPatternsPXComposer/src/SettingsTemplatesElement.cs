/*
 * Holds the templates section of the composer settings: one default template group, which exists
 * from Initialize on, and a collection of template groups. Parent links are kept in step: the
 * DefaultGroup setter and the collection's ItemAdded handler both point the child back at this
 * object, which lets children reach the root settings. LoadFrom rebuilds both from the children of
 * a "Templates" element, SaveTo writes them back as child elements, and GetElement routes a path
 * segment to the default group or to a group chosen by index.
 */
using System;
using Artech.Common.Collections;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Properties;
using System.Collections.Generic;
using Artech.Udm.Framework;


using Artech.Genexus.Common.Objects;




using Artech.Architecture.Common.Objects;

namespace SyriVia.Patterns.PXComposer
{
	public class SettingsTemplatesElement : IPXComposerSettingsElement
	{
		protected string m_ElementName;
		/// <summary>
		/// Not null after Initialize, and the setter rejects null.
		/// </summary>
		private SettingsDefaultTemplateGroupElement m_DefaultGroup;
		/// <summary>
		/// Items added to this collection get this object as parent through
		/// TemplatesGroups_ItemAdded.
		/// </summary>
		private Artech.Common.Collections.BaseCollection<SettingsTemplatesGroupElement> m_TemplatesGroups;

		#region Value properties
		private PXComposerSettings m_Parent;
		private string m_InternalPath;
		#endregion

		#region Constructors

		public SettingsTemplatesElement()
		{
			Initialize();
		}

		
		#endregion
		
		#region Initialize method

		/// <summary>
		/// Each call creates a new default group and a new collection, so any earlier groups are
		/// dropped. The handler is attached here because every call makes a new collection.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_DefaultGroup = new SettingsDefaultTemplateGroupElement();
			m_DefaultGroup.Parent = this;
			m_TemplatesGroups = new Artech.Common.Collections.BaseCollection<SettingsTemplatesGroupElement>();
			m_TemplatesGroups.ItemAdded += new EventHandler<Artech.Common.Collections.CollectionItemEventArgs<SettingsTemplatesGroupElement>>(TemplatesGroups_ItemAdded);
		}
		#endregion
		
		#region Common properties
		public PXComposerSettings Settings
		{
			get { return ((IPXComposerSettingsElement)Parent).Settings; }
		}

		public PXComposerSettings Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		IPXComposerSettingsElement IPXComposerSettingsElement.Parent
		{
			get { return Parent; }
		}
		#endregion
		
		#region Mandatory properties
		internal string ElementName
		{
			get { return m_ElementName; }
		}
		#endregion
		#region Optional properties
		public SettingsDefaultTemplateGroupElement DefaultGroup
		{
			get { return m_DefaultGroup; }
			set { if (value == null) { throw new ArgumentNullException("value"); } m_DefaultGroup = value; m_DefaultGroup.Parent = this;}
		}

		/// <summary>
		/// Adding through this property reaches the same collection, so its items get their parent
		/// set as well.
		/// </summary>
		public IBaseCollection<SettingsTemplatesGroupElement> TemplatesGroups
		{
			get {return m_TemplatesGroups; }
		}

		/// <summary>
		/// The group is added before it is returned, so its Parent is already set when the caller
		/// gets it.
		/// </summary>
		public SettingsTemplatesGroupElement AddTemplatesGroup()
		{
			SettingsTemplatesGroupElement templatesGroupElement = new SettingsTemplatesGroupElement();
			m_TemplatesGroups.Add(templatesGroupElement);
			return templatesGroupElement;
		}

		public SettingsTemplatesGroupElement AddTemplatesGroup(string name)
		{
			SettingsTemplatesGroupElement templatesGroupElement = new SettingsTemplatesGroupElement(name);
			m_TemplatesGroups.Add(templatesGroupElement);
			return templatesGroupElement;
		}

		/// <summary>
		/// Compares names with case-sensitive string equality; the Add methods do not prevent two
		/// groups from sharing a name.
		/// </summary>
		public SettingsTemplatesGroupElement FindTemplatesGroup(string name)
		{
			return TemplatesGroups.Find(delegate(SettingsTemplatesGroupElement templatesGroupElement) { return templatesGroupElement.Name == name; });
		}
		private void TemplatesGroups_ItemAdded(object sender, Artech.Common.Collections.CollectionItemEventArgs<SettingsTemplatesGroupElement> e)
		{
			e.Data.Parent = this;
		}
		#endregion
		
		#region Internal paths methods

		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}

				#endregion
		
		#region Serialization to & from PatternInstanceElement
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			
			if (element == null) { throw new ArgumentNullException("element"); }
			
			if (element.Type != "Templates")
			{
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Templates"));
			}
			Initialize();
			
			m_ElementName = element.Name;
			// Initialize has already made a default group. A "DefaultGroup" child replaces it,
			// each "TemplatesGroup" child is appended in document order, and any other child is
			// ignored.
			foreach (PatternInstanceElement childElement in element.Children)
			{
				switch(childElement.Name)
				{
				case "DefaultGroup":
					SettingsDefaultTemplateGroupElement defaultGroup = new SettingsDefaultTemplateGroupElement();
					defaultGroup.LoadFrom(childElement);
					DefaultGroup = defaultGroup;
					break;
				case "TemplatesGroup":
					SettingsTemplatesGroupElement templatesGroup = new SettingsTemplatesGroupElement();
					templatesGroup.LoadFrom(childElement);
					TemplatesGroups.Add(templatesGroup);
					break;
				}
			}
		}
		
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null) { throw new ArgumentNullException("element"); }
			
			if (element.Type != "Templates")
			{
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Templates"));
			}
			element.Initialize();

			// The default group is written into the child looked up by the name "DefaultGroup",
			// while each template group gets a newly added child.
			if (m_DefaultGroup != null)
			{
				PatternInstanceElement childElement = element.Children["DefaultGroup"];
				m_DefaultGroup.SaveTo(childElement);
			}

			if (m_TemplatesGroups != null)
			{
				PatternInstanceElement childElement;
				foreach (SettingsTemplatesGroupElement templatesGroup in TemplatesGroups)
				{
					childElement = element.Children.AddNewElement("TemplatesGroup");
					templatesGroup.SaveTo(childElement);
				}
			}
			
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

		#region Clone
		public SettingsTemplatesElement Clone()
		{
			SettingsTemplatesElement clone = new SettingsTemplatesElement();
			// Cloned groups are added through the collection, so ItemAdded makes the clone their
			// parent.
			clone.DefaultGroup = DefaultGroup.Clone();
			foreach(SettingsTemplatesGroupElement templatesGroup in TemplatesGroups)
			{
				clone.TemplatesGroups.Add(templatesGroup.Clone());
			}
			return clone;
		}

		IPXComposerSettingsElement IPXComposerSettingsElement.Clone()
		{
			return Clone();
		}
		#endregion
		
		/// <summary>
		/// Shortens the caller's list from the front. For "TemplatesGroup" the parsed index must
		/// lie between 0 and Count minus 1, otherwise the result is null; with two groups, index 1
		/// reaches the second one and index 2 gives null.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0) { return this; }
			
			string elementName;
			int elementIndex;

			PXComposerSettings.ParseChildPath(path[0], out elementName, out elementIndex);
			path.RemoveAt(0);
			switch(elementName)
			{
			case "DefaultGroup":
				if (DefaultGroup != null) { return DefaultGroup.GetElement(path); }
				return null;
			case "TemplatesGroup":
				if (TemplatesGroups != null && elementIndex >= 0 && elementIndex < TemplatesGroups.Count) { return TemplatesGroups[elementIndex].GetElement(path); }
				return null;
			}

			throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", elementName, GetType()));
		}

		public override String ToString()
		{
			return ("Templates");
		}
	}
}
