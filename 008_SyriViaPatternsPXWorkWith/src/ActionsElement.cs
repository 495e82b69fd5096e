/*
 * Represents the "Actions" node of a pattern instance tree: an optional default action name plus
 * two ordered child collections, one of action elements and one of combo-actions elements.
 * LoadFrom rebuilds the object from a PatternInstanceElement of type "Actions", and SaveTo writes
 * it back as one child element per item. Clone builds a detached copy, and GetElement walks a path
 * of child segments down into the children. Children receive this object as their parent through
 * collection ItemAdded handlers, so every way of adding one links it back here.
 */
using System;
using System.Collections.Generic;
using Artech.Common.Collections;
using Artech.Packages.Patterns.Objects;
using Artech.Packages.Patterns;

namespace SyriVia.Patterns.PXWorkWith
{
    public class ActionsElement : IPXWorkWithInstanceElement
    {
        #region Constants
        const string ELEMENT_TYPE = "Actions";
        const string ATT_DEFAULT_ACTION = "defaultAction";
        const string ACTION = "action";
        const string COMBO_ACTIONS = "comboActions";
        #endregion

        #region Constructors
        public ActionsElement()
        {
            Initialize();
        }
        /// <summary>
        /// Resets the state and creates fresh collections, wiring handlers that set each added
        /// child's Parent to this object. LoadFrom calls it to discard earlier contents. Parent and
        /// InternalPath are not reset here.
        /// </summary>
        public void Initialize()
        {
            m_ElementName = "<Unknown>";
            m_DefaultAction = null;
            m_IsDefaultActionDefault = true;
            m_Actions = new BaseCollection<ActionElement>();
            m_Actions.ItemAdded += new EventHandler<Artech.Common.Collections.CollectionItemEventArgs<ActionElement>>(Actions_ItemAdded);
            m_ComboActions = new BaseCollection<ComboActionsElement>();
            m_ComboActions.ItemAdded += new EventHandler<Artech.Common.Collections.CollectionItemEventArgs<ComboActionsElement>>(ComboActions_ItemAdded);
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Resolved through the parent chain, so a parent must be assigned before this is read.
        /// </summary>
        public PXWorkWithInstance Instance
        {
            get
            {
                return Parent.Instance;
            }
        }
        public IPXWorkWithInstanceElement Parent
        {
            get { return m_Parent; }
            internal set { m_Parent = value; }
        }
        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Parent
        {
            get { return Parent; }
        }
        internal string ElementName
        {
            get { return m_ElementName; }
        }
        public string DefaultAction
        {
            get { return m_DefaultAction; }
            // Any assignment, even of null, marks the value as explicitly set; SaveAttribute still
            // skips null values.
            set {  m_DefaultAction = value; m_IsDefaultActionDefault = false; }
        }
        public IBaseCollection<ActionElement> Actions
        {
            get { return m_Actions; }
        }
        public IBaseCollection<ComboActionsElement> ComboActions
        {
            get { return m_ComboActions; }
        }
        public ActionElement AddAction()
        {
            ActionElement actionElem = new ActionElement();
            m_Actions.Add(actionElem);
            return actionElem;
        }
        public ActionElement AddAction(string name)
        {
            ActionElement actionElem = new ActionElement(name);
            m_Actions.Add(actionElem);
            return actionElem;
        }
        public ActionElement FindAction(string name)
        {
            // Matches by exact Name equality, delegating the search to the collection's Find.
            return (Actions.Find(delegate(ActionElement actionElement) { return actionElement.Name == name; }));
        }
        /// <summary>
        /// Fires for every Add, whether from AddAction, the Actions property, LoadFrom or Clone.
        /// </summary>
        void Actions_ItemAdded(object sender, Artech.Common.Collections.CollectionItemEventArgs<ActionElement> e)
        {
            e.Data.Parent = this;
        }
        public ComboActionsElement AddComboActions()
        {
            ComboActionsElement comboActionsElem = new ComboActionsElement();
            m_ComboActions.Add(comboActionsElem);
            return comboActionsElem;
        }
        public ComboActionsElement AddComboActions(string name)
        {
            ComboActionsElement comboActionsElem = new ComboActionsElement(name);
            m_ComboActions.Add(comboActionsElem);
            return comboActionsElem;
        }
        public ComboActionsElement FindComboActions(string name)
        {
            return (ComboActions.Find(delegate(ComboActionsElement comboActionsElement) { return comboActionsElement.Name == name; }));
        }
        void ComboActions_ItemAdded(object sender, Artech.Common.Collections.CollectionItemEventArgs<ComboActionsElement> e)
        {
            e.Data.Parent = this;
        }
        #endregion

        #region Internal properties
        public string InternalPath
        {
            get { return m_InternalPath; }
            internal set { m_InternalPath = value; }
        }
        #endregion

        #region Loading and Saving
        /// <summary>
        /// InternalPath is copied before the type check, so it is updated even when the type check
        /// throws.
        /// </summary>
        internal void LoadFrom(PatternInstanceElement element)
        {
            if (element == null)
                throw new ArgumentNullException("element");
            InternalPath = element.InternalPath;
            if (element.Type != ELEMENT_TYPE)
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, ELEMENT_TYPE));
            // Clears previously loaded children so repeated loads do not accumulate items.
            Initialize();
            m_ElementName = element.Name;
            m_DefaultAction = element.Attributes.GetPropertyValue<string>(ATT_DEFAULT_ACTION);
            // Carries over whether the source attribute held its default, so a later SaveTo writes
            // it only if it was explicitly set.
            m_IsDefaultActionDefault = element.Attributes.IsPropertyDefault(ATT_DEFAULT_ACTION);

            // Children are dispatched by Name, not Type; children with any other name are ignored.
            foreach (PatternInstanceElement child in element.Children)
            {
                switch (child.Name)
                {
                    case ACTION:
                        ActionElement actionElem = new ActionElement();
                        actionElem.LoadFrom(child);
                        Actions.Add(actionElem);
                        break;
                    case COMBO_ACTIONS:
                        ComboActionsElement comboActionsElem = new ComboActionsElement();
                        comboActionsElem.LoadFrom(child);
                        ComboActions.Add(comboActionsElem);
                        break;
                }
            }
        }
        /// <summary>
        /// Rebuilds the target from scratch: Initialize clears it, then the serializing marker is
        /// set silently for the duration of the write.
        /// </summary>
        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null)
                throw new ArgumentNullException("element");
            if (element.Type != ELEMENT_TYPE)
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, ELEMENT_TYPE));
            element.Initialize();
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
            SaveAttribute(element, ATT_DEFAULT_ACTION, m_DefaultAction, m_IsDefaultActionDefault);
            if (m_Actions != null)
            {
                // Actions are written before combo actions, each in collection order, so a child's
                // position among its own kind matches the index GetElement uses.
                foreach (ActionElement actionElem in Actions)
                {
                    PatternInstanceElement childElem = element.Children.AddNewElement(ACTION);
                    actionElem.SaveTo(childElem);
                }
            }
            if (m_ComboActions != null)
            {
                foreach (ComboActionsElement comboActionsElem in ComboActions)
                {
                    PatternInstanceElement childElem = element.Children.AddNewElement(COMBO_ACTIONS);
                    comboActionsElem.SaveTo(childElem);
                }
            }
            // Refreshes the path from the element after its content has been written.
            InternalPath = element.InternalPath;
            // Removes the marker set at the start of the method.
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }
        /// <summary>
        /// Writes only values that are explicitly set and non-null. For example, DefaultAction
        /// never assigned leaves the attribute absent, while an assigned "Insert" is stored.
        /// </summary>
        void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if (!isAttDefault && attValue != null)
                element.Attributes[attName] = attValue;
        }
        #endregion

        #region Clone
        /// <summary>
        /// Goes through the DefaultAction setter, so the clone's flag is always false even when the
        /// original's value was a default. Element name, parent and InternalPath are not copied.
        /// Children are copied through their own Clone, and ItemAdded makes the clone their parent.
        /// </summary>
        public ActionsElement Clone()
        {
            ActionsElement cloned = new ActionsElement();
            cloned.DefaultAction = DefaultAction;
            foreach (ActionElement actionElem in Actions)
                cloned.Actions.Add(actionElem.Clone());
            foreach (ComboActionsElement comboActionsElem in ComboActions)
                cloned.ComboActions.Add(comboActionsElem.Clone());
            return cloned;
        }
        IPXWorkWithInstanceElement IPXWorkWithInstanceElement.Clone()
        {
            return Clone();
        }
        #endregion

        #region Path
        /// <summary>
        /// Consumes the first segment from the caller's list, so the list is shortened in place. An
        /// empty list returns this. An action segment with index 1 forwards the remaining path to
        /// Actions[1]. An out-of-range index yields null, and an unknown child name throws.
        /// </summary>
        internal object GetElement(List<string> path)
        {
            if (path.Count == 0)
                return this;
            string childName;
            int childIndex;
            // Splits the segment into a child name and an index.
            PXWorkWithInstance.ParseChildPath(path[0], out childName, out childIndex);
            path.RemoveAt(0);
            switch (childName)
            {
                case ACTION:
                    if (Actions != null && childIndex >= 0 && childIndex < Actions.Count)
                        return Actions[childIndex].GetElement(path);
                    break;
                case COMBO_ACTIONS:
                    if (ComboActions != null && childIndex >= 0 && childIndex < ComboActions.Count)
                        return ComboActions[childIndex].GetElement(path);
                    break;
                default:
                    throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, GetType()));
            }
            return null;
        }
        #endregion

        #region Other public methods
        /// <summary>
        /// Returns the constant type name, not the loaded element name.
        /// </summary>
        public override string ToString()
        {
            return ELEMENT_TYPE;
        }
        #endregion

        #region Protected members
        /// <summary>
        /// Holds the name read by LoadFrom, or "&lt;Unknown&gt;" until a load happens.
        /// </summary>
        protected string m_ElementName;
        #endregion

        #region Private members
        string m_DefaultAction;
        /// <summary>
        /// True while DefaultAction has not been explicitly set; SaveAttribute relies on it.
        /// </summary>
        bool m_IsDefaultActionDefault;
        BaseCollection<ActionElement> m_Actions;
        BaseCollection<ComboActionsElement> m_ComboActions;
        IPXWorkWithInstanceElement m_Parent;
        string m_InternalPath;
        #endregion
    }
}
