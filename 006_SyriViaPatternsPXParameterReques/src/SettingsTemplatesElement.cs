/*
 * Models the Templates settings node, which owns exactly one default template group and an ordered
 * collection of named template groups. Assigning DefaultGroup, or adding to the collection through
 * its ItemAdded handler, sets the child's Parent to this node, so every child can climb to
 * Settings. LoadFrom resets through Initialize and then rebuilds both parts from the
 * "DefaultGroup" and "TemplatesGroup" children of a pattern instance element. SaveTo writes them
 * back in that order, and GetElement routes an indexed path to one of the two.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Collections;

namespace SyriVia.Patterns.PXParameterRequest
{
	/// <summary>
	///  Represents the @Templates element
	/// </summary>
	public class SettingsTemplatesElement : IPXParameterRequestSettingsElement
	{
		// Attributes
		protected string m_ElementName;
		
		// References
		private SettingsDefaultTemplateGroupElement m_DefaultGroup;
		
		/// <summary>
		/// Holds groups in insertion order, and the position in this collection is the index that
		/// GetElement uses.
		/// </summary>
		private BaseCollection<SettingsTemplatesGroupElement> m_TemplatesGroups;
		
		private PXParameterRequestSettings m_Parent = null;
		public PXParameterRequestSettings Parent { get => m_Parent; internal set => m_Parent = value; }
		IPXParameterRequestSettingsElement IPXParameterRequestSettingsElement.Parent => Parent;

		internal string ElementName { get => m_ElementName; }

		/// <summary>
		/// Never null after construction; the setter rejects null and re-parents the group, which
		/// covers groups created by LoadFrom and Clone.
		/// </summary>
		public SettingsDefaultTemplateGroupElement DefaultGroup
		{
			get
			{
				return m_DefaultGroup;
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");
				
				m_DefaultGroup = value;
				m_DefaultGroup.Parent = this;
			}
		}

		public IBaseCollection<SettingsTemplatesGroupElement> TemplatesGroups
		{
			get
			{
				return m_TemplatesGroups;
			}
		}
		
		/// <summary>
		/// Both overloads append the new group at the end; the handler sets its Parent before it is
		/// returned.
		/// </summary>
		public SettingsTemplatesGroupElement AddTemplatesGroup()
		{
			SettingsTemplatesGroupElement res = new SettingsTemplatesGroupElement();
			m_TemplatesGroups.Add(res);
			return res;
		}
		
		public SettingsTemplatesGroupElement AddTemplatesGroup(string name)
		{
			SettingsTemplatesGroupElement res = new SettingsTemplatesGroupElement(name);
			m_TemplatesGroups.Add(res);
			return res;
		}
		
		/// <summary>
		/// Matches Name with the string == operator, which is an ordinal, case-sensitive
		/// comparison, so "Main" does not find "main".
		/// </summary>
		public SettingsTemplatesGroupElement FindTemplatesGroup(string name)
		{
			return TemplatesGroups.Find(delegate (SettingsTemplatesGroupElement templatesGroupElement)
			{
				return templatesGroupElement.Name == name;
			});
		}
		
		/// <summary>
		/// Runs for every Add on the collection, including those from LoadFrom and Clone, and is
		/// the only place group Parents are set.
		/// </summary>
		private void TemplatesGroups_ItemAdded(object sender, CollectionItemEventArgs<SettingsTemplatesGroupElement> e)
		{
			e.Data.Parent = this;
		}
		
		public SettingsTemplatesElement()
		{
			Initialize();
		}
				
		private string m_InternalPath;		
		/// <summary>
		/// The semantic path  from top-level object to this.  
		/// </summary>	
		public string InternalPath { get => m_InternalPath; internal set => m_InternalPath = value; }
		
		/// <summary>
		/// Replaces the default group with a fresh one and builds a new, empty, re-subscribed
		/// collection, discarding whatever either held before.
		/// </summary>
		public void Initialize()
		{	
			m_ElementName = "<Unknown>";
			
			m_DefaultGroup = new SettingsDefaultTemplateGroupElement();
			m_DefaultGroup.Parent = this;
			
			m_TemplatesGroups = new BaseCollection<SettingsTemplatesGroupElement>();
			m_TemplatesGroups.ItemAdded += new EventHandler<CollectionItemEventArgs<SettingsTemplatesGroupElement>>(TemplatesGroups_ItemAdded);
		}
		
		public PXParameterRequestSettings Settings
		{
			get
			{
				return ((IPXParameterRequestSettingsElement)Parent).Settings;
			}
		}
		
		internal void LoadFrom(PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			if (element == null)
				throw new System.ArgumentNullException("element");
			if (element.Type != "Templates")
				throw new PatternInstanceException(
					string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName,
					"Templates"));
			Initialize();
			
			m_ElementName = element.Name;
						
			foreach (PatternInstanceElement child in element.Children)
			{
				switch (child.Name)
				{
					// A stored DefaultGroup child replaces the fresh group created by Initialize;
					// without one, that fresh default group is kept.
					case "DefaultGroup":
						SettingsDefaultTemplateGroupElement childSettingsDefaultTemplateGroupElement = new SettingsDefaultTemplateGroupElement();
						childSettingsDefaultTemplateGroupElement.LoadFrom(child);
						DefaultGroup = childSettingsDefaultTemplateGroupElement;
						break;
					// Groups are appended in document order, so their stored order becomes their
					// collection index; children with other names are ignored.
					case "TemplatesGroup":
						SettingsTemplatesGroupElement childSettingsTemplatesGroupElement = new SettingsTemplatesGroupElement();
						childSettingsTemplatesGroupElement.LoadFrom(child);
						TemplatesGroups.Add(childSettingsTemplatesGroupElement);
						break;
				}
			}				
		}
		
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new System.ArgumentNullException("element");
			if (element.Type != "Templates")
				throw new PatternInstanceException(
					string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName,
					"Templates"));
			element.Initialize();
			
			// The default group goes to the child found by name, while each template group gets a
			// newly added "TemplatesGroup" child, in collection order.
			if (m_DefaultGroup != null)
			{
				PatternInstanceElement childElement = element.Children["DefaultGroup"];
				m_DefaultGroup.SaveTo(childElement);
			}
			
			if (m_TemplatesGroups != null)
			{
				PatternInstanceElement childElement;
				foreach (SettingsTemplatesGroupElement templatesGroupsSettingsTemplatesGroupElement in TemplatesGroups)
				{
					childElement = element.Children.AddNewElement("TemplatesGroup");
					templatesGroupsSettingsTemplatesGroupElement.SaveTo(childElement);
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
		/// Deep-copies the default group and every template group; adding through the clone's
		/// collection re-parents each copy to the clone.
		/// </summary>
		public SettingsTemplatesElement Clone()
		{
			SettingsTemplatesElement clone = new SettingsTemplatesElement();
			

			clone.DefaultGroup = this.DefaultGroup.Clone();

			
			foreach (SettingsTemplatesGroupElement elmtempGroups in this.TemplatesGroups)
			{
			
				clone.TemplatesGroups.Add(elmtempGroups.Clone());
			}
			
			return clone; 
		}

		IPXParameterRequestSettingsElement IPXParameterRequestSettingsElement.Clone() => Clone();
		
		/// <summary>
		/// Consumes the first path segment from the caller's list and passes the rest to the chosen
		/// child, ending at whichever element has an empty path.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			string elementName;
			int index;
						
			if (path.Count == 0)
				return this;
			
			// a child of this level
			PXParameterRequestSettings.ParseChildPath(path[0], out elementName, out index);
			path.RemoveAt(0);

			switch (elementName)
			{
				case "DefaultGroup":
					if (DefaultGroup != null)
						return DefaultGroup.GetElement(path);
					return null;
				case "TemplatesGroup":
					// The parsed index is checked only here; for DefaultGroup it is ignored. With
					// three groups, index 3 or a negative index returns null.
					if (TemplatesGroups != null && index >= 0 && index < TemplatesGroups.Count)
						return TemplatesGroups[index].GetElement(path);
					return null;
			}
			
			// An unrecognised segment name throws rather than returning null.
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName, GetType()));
		}
		
		/// <summary>
		/// Returns a fixed label rather than ElementName, unlike the section and group elements.
		/// </summary>
		public override string ToString()
		{
			return "Templates";
		}
	}
}
