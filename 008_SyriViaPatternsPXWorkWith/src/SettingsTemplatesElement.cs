/*
 * Maps a "Templates" pattern instance element to an object holding one default template group and
 * a collection of further template groups. Initialize always creates an empty default group and a
 * new collection whose ItemAdded handler sets each added group's Parent to this object, so groups
 * added by AddTemplatesGroup, LoadFrom or Clone are all linked without further code. LoadFrom and
 * SaveTo walk the children by name, delegating each group to its own LoadFrom and SaveTo, and
 * GetElement resolves paths, using the parsed index to pick a group.
 */
using System;
using System.Collections.Generic;

using Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;

using Artech.Common.Framework;
using Artech.Common.Collections;

using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns;

namespace SyriVia.Patterns.PXWorkWith
{
	public class SettingsTemplatesElement : IPXWorkWithSettingsElement
	{
		#region Propertys

		/// <summary>
		/// Name of the element last loaded, "&lt;Unknown&gt;" otherwise.
		/// </summary>
		protected string m_ElementName;

		SettingsDefaultTemplateGroupElement m_DefaultGroup;
		BaseCollection<SettingsTemplatesGroupElement> m_TemplatesGroups;

		#endregion

		#region .ctor

		public SettingsTemplatesElement()
		{
			this.Initialize();
		}

		#endregion
		#region Initialize, Parent and Settings

		/// <summary>
		/// Creates a fresh default group and empty collection; because LoadFrom calls this,
		/// reloading drops all earlier groups.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";

			m_DefaultGroup = new SettingsDefaultTemplateGroupElement();
			m_DefaultGroup.Parent = this;

			m_TemplatesGroups = new BaseCollection<SettingsTemplatesGroupElement>();

			// Every group added to this new collection gets this object as Parent through the
			// handler.
			m_TemplatesGroups.ItemAdded += new EventHandler<Artech.Common.Collections.CollectionItemEventArgs<SettingsTemplatesGroupElement>>(TemplatesGroups_ItemAdded);
		}

		public PXWorkWithSettings Settings
		{
			get { return ((IPXWorkWithSettingsElement)this.Parent).Settings; }
		}

		private PXWorkWithSettings	m_Parent;
		public PXWorkWithSettings Parent
		{
			get { return m_Parent; }
			internal set { m_Parent = value; }
		}

		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Parent
		{
			get { return this.Parent; }
		}

		internal string ElementName
		{
			get { return m_ElementName; }
		}

		#endregion
		#region DefaultGroup

		/// <summary>
		/// The setter rejects null, and Initialize always fills the field, so DefaultGroup is never
		/// null.
		/// </summary>
		public SettingsDefaultTemplateGroupElement DefaultGroup
		{
			get { return m_DefaultGroup; }
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");

				m_DefaultGroup = value;
				m_DefaultGroup.Parent = this;
			}
		}
		#endregion
		#region TemplatesGroups

		public IBaseCollection<SettingsTemplatesGroupElement> TemplatesGroups
		{
			get { return m_TemplatesGroups; }
		}

		/// <summary>
		/// The new group gets its Parent from the ItemAdded handler during Add, not here.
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
		/// Matches by exact, case-sensitive string comparison and yields the first group with that
		/// name.
		/// </summary>
		public SettingsTemplatesGroupElement FindTemplatesGroup(string name)
		{
			return m_TemplatesGroups.Find(delegate(SettingsTemplatesGroupElement templatesGroupElement)
			{
				return (templatesGroupElement.Name == name);
			});
		}

		private void TemplatesGroups_ItemAdded(object sender, Artech.Common.Collections.CollectionItemEventArgs<SettingsTemplatesGroupElement> e)
		{
			e.Data.Parent = this;
		}
		#endregion

		#region InternalPath

		private string m_InternalPath;
		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}

		#endregion

		#region Load

		internal void LoadFrom(PatternInstanceElement element)
		{
			this.InternalPath = element.InternalPath;

			if (element == null)
				throw new ArgumentNullException("element");

			// Only elements of type "Templates" are accepted.
			if (element.Type != "Templates")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "Templates"));

			this.Initialize();
			m_ElementName = element.Name;

			foreach (PatternInstanceElement element2 in element.Children)
			{
				switch (element2.Name)
				{
					// A "DefaultGroup" child replaces the fresh default group made by Initialize;
					// if several appear, the last one wins.
					case "DefaultGroup":
						SettingsDefaultTemplateGroupElement deafultGroup = new SettingsDefaultTemplateGroupElement();

						deafultGroup.LoadFrom(element2);

						this.DefaultGroup = deafultGroup;
						break;
					// Each "TemplatesGroup" child is appended in document order, so duplicates all
					// become separate entries.
					case "TemplatesGroup":
						SettingsTemplatesGroupElement templatesGroup = new SettingsTemplatesGroupElement();

						templatesGroup.LoadFrom(element2);

						this.TemplatesGroups.Add(templatesGroup);
						break;
				}
			}
		}

		#endregion

		#region Save

		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");

			if (element.Type != "Templates")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "Templates"));

			element.Initialize();

			if (m_DefaultGroup != null)
			{
				// The default group is written to the child taken by name through the indexer
				// rather than to a newly added one.
				PatternInstanceElement element2 = element.Children["DefaultGroup"];

				m_DefaultGroup.SaveTo(element2);
			}
			if (m_TemplatesGroups != null)
			{
				// Groups are saved in collection order, which is the order LoadFrom appends them,
				// so indexes survive a round trip.
				foreach (SettingsTemplatesGroupElement templatesGroup in this.TemplatesGroups)
				{
					PatternInstanceElement element2 = element.Children.AddNewElement("TemplatesGroup");

					templatesGroup.SaveTo(element2);
				}
			}

			this.InternalPath = element.InternalPath;

			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault)
			{
				if (attValue != null)
				{
					element.Attributes[attName] = attValue;
				}
			}
		}

		#endregion

		#region Clone

		/// <summary>
		/// Deep copy; cloned groups are added through the collection, so the handler links them to
		/// the new object.
		/// </summary>
		public SettingsTemplatesElement Clone()
		{
			SettingsTemplatesElement element;

			element = new SettingsTemplatesElement();

			element.DefaultGroup = this.DefaultGroup.Clone();

			foreach(SettingsTemplatesGroupElement templateGroup in this.TemplatesGroups)
			{
				element.TemplatesGroups.Add(templateGroup.Clone());
			}

			return element;
		}

		IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Clone()
		{
			return this.Clone();
		}

		#endregion

		#region GetElement

		/// <summary>
		/// Consumes the first path segment and descends; an empty path returns this object.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
				return this;

			string childName;
			int childIndex;

			PXWorkWithSettings.ParseChildPath(path[0], out childName, out childIndex);

			path.RemoveAt(0);

			switch (childName)
			{
				case "DefaultGroup":
					if (this.DefaultGroup != null)
						return this.DefaultGroup.GetElement(path);
					break;
				case "TemplatesGroup":
					// Index must lie within the collection: with two groups, an index of 2 or -1
					// breaks out and returns null, while 1 descends into the second group.
					if (this.TemplatesGroups == null || childIndex < 0 || childIndex >= this.TemplatesGroups.Count)
						break;
					return this.TemplatesGroups[childIndex].GetElement(path);
				default:
					throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, this.GetType()));
			}
			return null;
		}

		#endregion

		#region ToString

		/// <summary>
		/// Always returns the fixed text "Templates", whatever the contents.
		/// </summary>
		public override string ToString()
		{
			return "Templates";
		}

		#endregion
	}
}
