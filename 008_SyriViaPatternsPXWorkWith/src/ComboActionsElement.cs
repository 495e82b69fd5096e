using System;
using System.Collections.Generic;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Udm.Framework.References;
using Artech.Udm.Framework;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Parts;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common;
using Artech.Common.Helpers;
using Artech.Common.Collections;

namespace SyriVia.Patterns.PXWorkWith
{
    #region ComboActions
    /// <summary>
    /// A combo box of actions with display settings. Each setting carries a flag telling whether it
    /// was set explicitly, and only explicitly set settings are saved.
    /// </summary>
    public class ComboActionsElement : IPXWorkWithInstanceElement
    {
       #region Variables

        private string m_Name;
        private bool m_IsNameDefault;
        private string m_Description;
        private bool m_IsDescriptionDefault;
        private string m_DescriptionPosition;
        private bool m_IsDescriptionPositionDefault;
        private string m_EmptyItemText;
        private bool m_IsEmptyItemTextDefault;
        private int m_Extend;
        private bool m_IsExtendDefault;
        private string m_ThemeClass;
        private bool m_IsThemeClassDefault;
        private BaseCollection<ComboActionElement> m_Actions;
        /// <summary>
        /// Typed as ActionsElement, so only an actions list can hold this combo; the interface
        /// Parent exposes the same object.
        /// </summary>
        private ActionsElement m_Parent;
        private string m_InternalPath;
      
      	#endregion
        #region Constructors

        public ComboActionsElement()
        {
            Initialize();
        }

        public ComboActionsElement(string name)
        {
            Initialize();
            // The name given here counts as explicitly set and is saved unless null.
            Name = name;
        }

        public void Initialize()
        {
            // The empty and "<default>" starting values are never saved while their flags stay
            // true.
            m_Name = "";
            m_IsNameDefault = true;
			m_Description = "";
			m_IsDescriptionDefault = true;
			// EmptyItemText uses the same "<default>" text as its initial value.
			m_DescriptionPosition = "<default>";
			m_IsDescriptionPositionDefault = true;
			m_EmptyItemText = "<default>";
			m_IsEmptyItemTextDefault = true;
			// Extend starts at 0 with its flag set, so SaveTo writes no "extend" until it is
			// assigned or loaded as non-default.
			m_Extend = 0;
			m_IsExtendDefault = true;
			m_ThemeClass = "";
			m_IsThemeClassDefault = true;
            m_Actions = new BaseCollection<ComboActionElement>();
            // The handler sets each added action's Parent to this element. Items added by
            // LoadFrom and Clone both get attached this way.
            m_Actions.ItemAdded += new EventHandler<CollectionItemEventArgs<ComboActionElement>>(Actions_ItemAdded);
        }

        #endregion
        #region Properties

		public PXWorkWithInstance Instance
		{
		  // Reached through Parent, so it throws NullReferenceException until the combo is
		  // attached to an actions list.
		  get { return this.Parent.Instance; }
        }

        public ActionsElement Parent
        {
            get { return m_Parent; }
            internal set { m_Parent = value; }
        }

        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
        {
            get { return this.Parent; }
        }
        
        public string Name
        {
          get { return m_Name; }
          set
            {
                m_Name = value;
                m_IsNameDefault = false;
            }
        }
		
		public string Description
		{
		  get { return m_Description; }
		  set
		    {
		    	m_Description = value;
		    	m_IsDescriptionDefault = false;
		    }
		}
		public string DescriptionPosition
		{
		  get { return m_DescriptionPosition; }
		  set
		    {
		    	m_DescriptionPosition = value;
		    	m_IsDescriptionPositionDefault = false;
		    }
		}
		
		public string EmptyItemText
		{
		  get { return m_EmptyItemText; }
		  set
		    {
		    	m_EmptyItemText = value;
		    	m_IsEmptyItemTextDefault = false;
		    }
		}
		
		public int Extend
		{
		  get { return m_Extend; }
		  set
		    {
		    	m_Extend = value;
		    	m_IsExtendDefault = false;
		    }
		}
		
		public string ThemeClass
		{
		  get { return m_ThemeClass; }
		  set
		    {
		    	m_ThemeClass = value;
		    	m_IsThemeClassDefault = false;
		    }
		}
		
        public IBaseCollection<ComboActionElement> Actions
        {
            get { return m_Actions; }
        }
        
        private void Actions_ItemAdded(object sender, CollectionItemEventArgs<ComboActionElement> e)
        {
          // Reparents every added action, including those from AddNew-style callers, LoadFrom and
          // Clone.
          e.Data.Parent = this;
        }
		
		public string InternalPath
        {
            get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}
        #endregion
        #region Element Management

        internal void LoadFrom(PatternInstanceElement element)
        {
			//--- InternalPath------

			this.InternalPath = element.InternalPath;


            if (element == null) throw new ArgumentNullException("element");
            if (element.Type != "ComboActions") throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "ComboActions"));

            // Resets every setting to its initial value and creates a new Actions collection
            // before reading, so nothing from the previous state carries over.
            this.Initialize();
            


            // Each value is read together with its default flag, so values left at their stored
            // defaults are not written back as explicit on the next save.
            m_Name = element.Attributes.GetPropertyValue<string>("name");
            m_IsNameDefault = element.Attributes.IsPropertyDefault("name");
			m_Description = element.Attributes.GetPropertyValue<string>("description");
			m_IsDescriptionDefault = element.Attributes.IsPropertyDefault("description");
			m_DescriptionPosition = element.Attributes.GetPropertyValue<string>("descriptionPosition");
			m_IsDescriptionPositionDefault = element.Attributes.IsPropertyDefault("descriptionPosition");
			m_EmptyItemText = element.Attributes.GetPropertyValue<string>("emptyItemText");
			m_IsEmptyItemTextDefault = element.Attributes.IsPropertyDefault("emptyItemText");
			m_Extend = element.Attributes.GetPropertyValue<int>("extend");
			m_IsExtendDefault = element.Attributes.IsPropertyDefault("extend");
			m_ThemeClass = element.Attributes.GetPropertyValue<string>("themeClass");
			m_IsThemeClassDefault = element.Attributes.IsPropertyDefault("themeClass");

            // Load actions
            foreach (PatternInstanceElement childElement in element.Children)
            {
                // Only children named "action" are read. All others are ignored.
                switch (childElement.Name)
                {
                    case "action":
                        {
                            ComboActionElement action = new ComboActionElement();
                            action.LoadFrom(childElement);
                            // Adding raises ItemAdded, which sets the action's parent to this
                            // combo.
                            Actions.Add(action);
                        }
                        break;
                }
            }
        }

        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null) throw new ArgumentNullException("element");
            if (element.Type != "ComboActions") throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "ComboActions"));

            element.Initialize();


            // The flag brackets the attribute writes and the saving of child actions. It is reset
            // only after all of them.
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

            SaveAttribute(element, "name", m_Name, m_IsNameDefault);
            SaveAttribute(element, "description", m_Description, m_IsDescriptionDefault);
            SaveAttribute(element, "descriptionPosition", m_DescriptionPosition, m_IsDescriptionPositionDefault);
            SaveAttribute(element, "emptyItemText", m_EmptyItemText, m_IsEmptyItemTextDefault);
            // The int is boxed and so never null, so an explicit Extend is written even when it is
            // 0.
            SaveAttribute(element, "extend", m_Extend, m_IsExtendDefault);
            SaveAttribute(element, "themeClass", m_ThemeClass, m_IsThemeClassDefault);

            // Save actions
            if (m_Actions != null)
            {
                foreach (ComboActionElement action in this.Actions)
                {
                    // Actions are written in list order as "action" children, so an action's index
                    // is the same after saving and loading again.
                    PatternInstanceElement actionElement = element.Children.AddNewElement("action");
                    action.SaveTo(actionElement);
                }
            }

            this.InternalPath = element.InternalPath;

            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if (!isAttDefault && (attValue != null))
            {
                element.Attributes[attName] = attValue;
            }
        }

        #endregion
        #region Clone
        
        public ComboActionsElement Clone()
        {
            // The new combo has no parent until it is added somewhere.
            ComboActionsElement clone = new ComboActionsElement();
            // Each setter below marks its value as explicitly set. A clone therefore saves every
            // non-null setting, including those the source never assigned.
            clone.Name = this.Name;
            clone.Description = this.Description;
            clone.DescriptionPosition = this.DescriptionPosition;
            clone.EmptyItemText = this.EmptyItemText;
            // Extend is copied through its setter as well, so the clone writes "extend" even when
            // the value is 0.
            clone.Extend = this.Extend;
            clone.ThemeClass = this.ThemeClass;
            foreach (ComboActionElement action in this.Actions)
            {
                // Each cloned action is reparented to the clone by the ItemAdded handler.
                clone.Actions.Add(action.Clone());
            }
            return clone;
        }

        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
        {
            return this.Clone();
        }
        
        #endregion
        #region Child Management

        /// <summary>
        /// Same scheme as the other containers. "action" with an index in range descends into that
        /// action, an index out of range returns null, and any other name throws.
        /// </summary>
        internal object GetElement(System.Collections.Generic.List<string> path)
        {
            if (path.Count == 0)
            {
                return this;
            }
            string childElementName;
            int childIndex;
            // The first segment gives the child name and a zero-based index into Actions.
            PXWorkWithInstance.ParseChildPath(path[0], out childElementName, out childIndex);
            path.RemoveAt(0);

            switch (childElementName)
            {
                case "action":
                {
                    // Path segments are removed from the caller's list as they are resolved.
                    if (this.Actions != null && childIndex >= 0 && childIndex < this.Actions.Count)
                    {
                        return this.Actions[childIndex].GetElement(path);
                    }
                    return null;
                }
                default:
                break;
            }
            // Reached for every child name other than "action".
            throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childElementName, this.GetType()));
        }
        #endregion
        #region Misc

        public override string ToString()
        {
            // A null Name is formatted as empty text, giving "Combo Actions: ".
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "Combo Actions: {0}", Name);
        }
        #endregion
  	}
	#endregion
}
