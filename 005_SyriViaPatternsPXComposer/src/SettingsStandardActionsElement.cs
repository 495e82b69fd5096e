/*
 * Groups the four standard actions (Enter, Cancel, Help and Refresh) under one "StandardActions"
 * pattern element and keeps each child's Parent pointing back here. Initialize and every setter
 * attach the parent, so child elements can reach Settings through this object and on to its
 * PXComposerSettings parent. LoadFrom rebuilds the children from named child elements, and SaveTo
 * writes each child into the element's child of the same name. GetElement resolves a path one
 * segment at a time, passing the rest of the path to the chosen action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns;
using Artech.Common.Helpers;
using Artech.Common.Framework.Commands;
using Artech.Common.Collections;
using System.CodeDom;
using Artech.Genexus.Common;
using Artech.Common.Diagnostics;
using System.Security.Cryptography;
using System.Xml.Serialization;
using Artech.Architecture.Common.Objects;
using Artech.Common;
using Artech.Udm.Framework;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Parts;
using Artech.Genexus.Common.Parts.SDT;
using Artech.Architecture.Common.Services;
using Artech.Common.Properties;
namespace SyriVia.Patterns.PXComposer
{
    public class SettingsStandardActionsElement: IPXComposerSettingsElement
    {
		/// <summary>
		/// LoadFrom sets this from the element name. ToString does not use it and always returns
		/// "StandardActions".
		/// </summary>
		protected string m_ElementName = "<Unknown>";

		/// <summary>
		/// The field initializers build children without a parent. The constructor's call to
		/// Initialize replaces them with parented instances.
		/// </summary>
		private SettingsActionElement m_Enter = new SettingsActionElement();

		private SettingsCancelActionElement m_Cancel = new SettingsCancelActionElement();

		private SettingsActionElement m_Help = new SettingsActionElement();

		private SettingsActionElement m_Refresh = new SettingsActionElement();



        public SettingsStandardActionsElement()
        {
            Initialize();
        }
        
        /// <summary>
        /// Builds four fresh default actions and attaches each one to this object. LoadFrom calls
        /// it so that any child missing from the source element ends up as a default action.
        /// </summary>
        public void Initialize()
        {
			m_ElementName = "<Unknown>";
			m_Enter = new SettingsActionElement();
			m_Enter.Parent = this;
			m_Cancel = new SettingsCancelActionElement();
			m_Cancel.Parent = this;
			m_Help = new SettingsActionElement();
			m_Help.Parent = this;
			m_Refresh = new SettingsActionElement();
			m_Refresh.Parent = this;
        }
        
		public PXComposerSettings Settings
		{
			get
			{
				// Unlike the actions, this element's parent is PXComposerSettings. Without a
				// parent the call throws a NullReferenceException.
				return ((IPXComposerSettingsElement)Parent).Settings;
			}
		}

        private PXComposerSettings m_Parent;
		public PXComposerSettings Parent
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

        IPXComposerSettingsElement IPXComposerSettingsElement.Parent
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
		
		/// <Summary>Action for an Enter event</Summary>
		public SettingsActionElement Enter
		{
			get
			{
				return m_Enter;
			}
			set
			{
				// Null is rejected, so after construction the four action references are never
				// null.
				if(value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_Enter = value;
				// The new action is re-parented here, so its Settings resolves through this
				// object. A previously assigned action keeps its old Parent reference.
				m_Enter.Parent = this;
			}
		}
		
		/// <Summary>Action for a Cancel event</Summary>
		public SettingsCancelActionElement Cancel
		{
			get
			{
				return m_Cancel;
			}
			set
			{
				if(value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_Cancel = value;
				m_Cancel.Parent = this;
			}
		}
		
		/// <Summary>Action for a Help event</Summary>
		public SettingsActionElement Help
		{
			get
			{
				return m_Help;
			}
			set
			{
				if(value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_Help = value;
				m_Help.Parent = this;
			}
		}
		
		/// <Summary>Action for a Refresh event</Summary>
		public SettingsActionElement Refresh
		{
			get
			{
				return m_Refresh;
			}
			set
			{
				if(value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_Refresh = value;
				m_Refresh.Parent = this;
			}
		}
		
        private string m_InternalPath = null;
		/// <Summary>The internal path of the element, in the object that contains it.</Summary>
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
		
		internal void LoadFrom(PatternInstanceElement element)
		{
            InternalPath = element.InternalPath;
            
			if(element == null)
			{
				throw new ArgumentNullException("element");
			}
            if(element.Type != "StandardActions")
            {
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "StandardActions"));
            }
			// The type check runs before Initialize, so a wrong element leaves the existing
			// children in place.
			Initialize();
			m_ElementName = element.Name;
			// Children are matched by name and other names are ignored. If a name appears twice,
			// the later child replaces the earlier one.
			foreach(PatternInstanceElement childElement in element.Children)
			{
				switch(childElement.Name)
				{
					case "Enter":
						{
							SettingsActionElement newElem = new SettingsActionElement();
							// The child is loaded before it is assigned. If its own type check
							// throws, the current action stays unchanged.
							newElem.LoadFrom(childElement);
							// Assigning through the setter attaches the parent to the loaded
							// action.
							Enter = newElem;
							break;
						}
					case "Cancel":
						{
							SettingsCancelActionElement newElem = new SettingsCancelActionElement();
							newElem.LoadFrom(childElement);
							Cancel = newElem;
							break;
						}
					case "Help":
						{
							SettingsActionElement newElem = new SettingsActionElement();
							newElem.LoadFrom(childElement);
							Help = newElem;
							break;
						}
					case "Refresh":
						{
							SettingsActionElement newElem = new SettingsActionElement();
							newElem.LoadFrom(childElement);
							Refresh = newElem;
							break;
						}
					default: break;
				}
			}
		}
		
		internal void SaveTo(PatternInstanceElement element)
		{
			if(element == null)
			{
				throw new ArgumentNullException("element");
			}
            if(element.Type != "StandardActions")
            {
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "StandardActions"));
            }
			// Each action writes itself into the child element with its own name.
			element.Initialize();
	        if (m_Enter != null)
	        {
		        PatternInstanceElement childElement = element.Children["Enter"];
		        m_Enter.SaveTo(childElement);
	        }
	        if (m_Cancel != null)
	        {
		        PatternInstanceElement childElement = element.Children["Cancel"];
		        m_Cancel.SaveTo(childElement);
	        }
	        if (m_Help != null)
	        {
		        PatternInstanceElement childElement = element.Children["Help"];
		        m_Help.SaveTo(childElement);
	        }
	        if (m_Refresh != null)
	        {
		        PatternInstanceElement childElement = element.Children["Refresh"];
		        m_Refresh.SaveTo(childElement);
	        }
            // InternalPath is refreshed from the target element after the children are written.
            InternalPath = element.InternalPath;
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		
		private void SaveAttribute(PatternInstanceElement element, string attName, Object attValue, bool isAttDefault)
		{
            if (!isAttDefault && attValue != null)
            {
                element.Attributes[attName] = attValue;
            }
		}

		public SettingsStandardActionsElement Clone()
		{
			// Each action is cloned and assigned through the setters, which parents the copies to
			// the new object. The clone's ElementName stays "<Unknown>" and its Parent is unset.
			return new SettingsStandardActionsElement()
			{
				Enter = this.Enter.Clone(),
				Cancel = this.Cancel.Clone(),
				Help = this.Help.Clone(),
				Refresh = this.Refresh.Clone()
			};
		}
		IPXComposerSettingsElement IPXComposerSettingsElement.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// Example: ["Cancel"] returns the Cancel action's own element, while ["Cancel", "X"]
		/// throws inside the cancel action. An empty path returns this element.
		/// </summary>
		internal object GetElement(List<string> path)
		{
            if (path.Count == 0)
            {
				return this;
            }
            string elementName;
            int index;
            // ParseChildPath splits the first segment into a name and an index. Only the name is
            // used here.
            PXComposerSettings.ParseChildPath(path[0], out elementName, out index);
			// RemoveAt changes the caller's list, so the list passed in is consumed as the lookup
			// descends.
			path.RemoveAt(0);
			switch(elementName)
			{
				case "Enter":
					if(Enter != null)
						return Enter.GetElement(path);
					return null;
				case "Cancel":
					if(Cancel != null)
						return Cancel.GetElement(path);
					return null;
				case "Help":
					if(Help != null)
						return Help.GetElement(path);
					return null;
				case "Refresh":
					if(Refresh != null)
						return Refresh.GetElement(path);
					return null;
				default: break;
			}
			// A segment naming none of the four actions throws with that name.
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", elementName, this.GetType()));
		}

		public override string ToString()
		{
			return "StandardActions";
		}
    }
}
