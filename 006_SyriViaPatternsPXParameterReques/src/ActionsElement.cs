/*
 * Models an actions element of a parameter-request pattern instance: it owns a list of actions, a
 * list of combo actions and a documentation block, and converts them to and from a
 * PatternInstanceElement tree. Initialize creates the two lists and hooks their ItemAdded events,
 * so each child added to them gets this object as its Parent. Instance is resolved by asking that
 * parent chain. LoadFrom rebuilds the children from nodes named "action", "comboActions" and
 * "documentation", and SaveTo writes them back in that same order. GetElement walks a name/index
 * path down into one child, and Clone copies the children deeply.
 */
using System;
using System.Collections.Generic;

using Artech.Common;
using Artech.Common.Collections;
using Artech.Common.Diagnostics;
using Artech.Common.Helpers;
using Artech.Common.Helpers.Structure;
using Artech.Common.Properties;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXParameterRequest
{
    public class ActionsElement : IPXParameterRequestInstanceElement
    {
        /// <summary>
        /// Stays "&lt;Unknown&gt;" until LoadFrom copies the source element's name.
        /// </summary>
        protected string m_ElementName;
        private IBaseCollection<ActionElement> m_Actions;
        private IBaseCollection<ComboActionsElement> m_ComboActions;
        private DocumentationElement m_Documentation; 
    
        private LevelElement m_Parent; 

        /// <summary>
        /// Path of the tree node this object was last loaded from or saved to.
        /// </summary>
        private string m_InternalPath; 

        public ActionsElement ()  
        {
            this.Initialize(); 
        }

        /// <summary>
        /// LoadFrom calls this too, so any earlier children are dropped and the handlers are hooked
        /// onto the fresh lists.
        /// </summary>
        public void Initialize ()  
        {
            m_ElementName = "<Unknown>";
             
            m_Actions = new BaseCollection<ActionElement>();
             
            ((BaseCollection<ActionElement>)m_Actions).ItemAdded += new EventHandler<CollectionItemEventArgs<ActionElement>>(this.Actions_ItemAdded);

            m_ComboActions = new BaseCollection<ComboActionsElement>();
             
            ((BaseCollection<ComboActionsElement>)m_ComboActions).ItemAdded += new EventHandler<CollectionItemEventArgs<ComboActionsElement>>(this.ComboActions_ItemAdded);

            m_Documentation = new DocumentationElement();
            // The documentation block is parented here directly, because it is not added through
            // either hooked list.
            m_Documentation.Parent = this;
            m_Documentation.ElementName = "documentation";
        }

        /// <summary>
        /// Requires Parent to be set. Otherwise the call on the null parent throws, because this
        /// element holds no instance of its own.
        /// </summary>
        public PXParameterRequestInstance Instance 
        {
            get
            {
                return ((IPXParameterRequestInstanceElement)(this.Parent)).Instance; 
            }
        }

        public LevelElement Parent     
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

        /// <summary>
        /// Exposes the typed parent through the interface, so generic code can walk up the tree.
        /// </summary>
        IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Parent     
        {
            get
            {
                return this.Parent; 
            }
        }         

        internal string ElementName 
        {
            get
            {
                return m_ElementName; 
            }
        }

        public IBaseCollection<ActionElement> Actions 
        {
            get
            {
                return m_Actions; 
            }
        }

        public IBaseCollection<ComboActionsElement> ComboActions 
        {
            get
            {
                return m_ComboActions; 
            }
        }

        public DocumentationElement Documentation 
        {
            get
            {
                return m_Documentation; 
            }
        }

        /// <summary>
        /// Adding to Actions raises ItemAdded, so the returned item already has this object as its
        /// Parent.
        /// </summary>
        public ActionElement AddAction ()
        {
            ActionElement itemActions = new ActionElement();
            this.Actions.Add(itemActions);
            return itemActions;
        }

        public ActionElement AddAction(string name)
        {
            ActionElement itemActions = new ActionElement(name);
            this.Actions.Add(itemActions);
            return itemActions;
        }

        /// <summary>
        /// Matches Name with ordinal, case-sensitive string equality.
        /// </summary>
        public ActionElement FindAction(string name) 
        {
            return this.Actions.Find((ActionElement actionElement) =>
            {
                return actionElement.Name == name;
            });
        }

        /// <summary>
        /// Runs for every add to Actions, including the adds made by LoadFrom and Clone, which
        /// keeps the parent links consistent.
        /// </summary>
        void Actions_ItemAdded(object sender, CollectionItemEventArgs<ActionElement> e)
        {
            e.Data.Parent = this;
        }

        public ComboActionsElement AddComboActions ()
        {
            ComboActionsElement itemComboActions = new ComboActionsElement();
            this.ComboActions.Add(itemComboActions);
            return itemComboActions;
        }

        public ComboActionsElement AddComboActions(string name)
        {
            ComboActionsElement itemComboActions = new ComboActionsElement(name);
            this.ComboActions.Add(itemComboActions);
            return itemComboActions;
        }

        public ComboActionsElement FindComboActions(string name) 
        {
            return this.ComboActions.Find((ComboActionsElement comboActionsElement) =>
            {
                return comboActionsElement.Name == name;
            });
        }

        void ComboActions_ItemAdded(object sender, CollectionItemEventArgs<ComboActionsElement> e)
        {
            e.Data.Parent = this;
        }

        public DocumentationContentElement AddDocumentationContent ()
        {
            DocumentationContentElement itemDocumentationContent = new DocumentationContentElement();
            this.Documentation.Add(itemDocumentationContent);
            return itemDocumentationContent;
        }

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
        /// The type check comes after InternalPath is copied, so a rejected element still updates
        /// InternalPath. Child nodes with names other than the three handled ones are skipped.
        /// </summary>
        internal void LoadFrom (PatternInstanceElement element) 
        {
            if (element == null)
            {
                throw new System.ArgumentNullException("element");
            }
            InternalPath = element.InternalPath;
            if (element.Type != "Actions")
            {
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Actions"));
            }

            this.Initialize();

            this.m_ElementName = element.Name;

            foreach (PatternInstanceElement child in element.Children) 
            {
                switch (child.Name) 
                {
                    case "action" :
                        // Each child is fully loaded before Add, so ItemAdded sets Parent on an
                        // already populated object.
                        ActionElement actions = new ActionElement();
                        actions.LoadFrom(child);
                        this.Actions.Add(actions);
                        break;

                    case "comboActions" :
                        ComboActionsElement comboActions = new ComboActionsElement();
                        comboActions.LoadFrom(child);
                        this.ComboActions.Add(comboActions);
                        break;

                    case "documentation" :
                        // The documentation node is only a wrapper: each of its children becomes
                        // one content item, whatever that child's name is.
                        foreach (PatternInstanceElement documentationChild in child.Children) 
                        {
                            DocumentationContentElement content = new DocumentationContentElement();
                            content.LoadFrom(documentationChild);
                            Documentation.Add(content);
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Writes actions first, then combo actions, then documentation, which matches the order
        /// LoadFrom reads them in.
        /// </summary>
        internal void SaveTo (PatternInstanceElement element) 
        {
            if (element == null)
            {
                throw new System.ArgumentNullException("element");
            }
            if (element.Type != "Actions")
            {
                throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Actions"));
            }
             
            // Called on the target before any child node is appended to it.
            element.Initialize();

            if (this.m_Actions != null) 
            {
                foreach (ActionElement actions in this.Actions) 
                {
                    PatternInstanceElement actionsElement = element.Children.AddNewElement("action");
                    actions.SaveTo(actionsElement);
                }
            }

            if (this.m_ComboActions != null) 
            {
                foreach (ComboActionsElement comboActions in this.ComboActions) 
                {
                    PatternInstanceElement comboActionsElement = element.Children.AddNewElement("comboActions");
                    comboActions.SaveTo(comboActionsElement);
                }
            }

            if (this.m_Documentation != null) 
            {
                // The single "documentation" wrapper is created only when at least one content
                // item exists. With zero items the loop below does not run, so the name lookup on
                // the next lines is never reached without the wrapper.
                if (this.m_Documentation.Count > 0) 
                {
                    element.Children.AddNewElement("documentation");
                }
                foreach (DocumentationContentElement documentationContent in this.Documentation) 
                {
                    // Looks the wrapper up by name on each pass, and every content item is
                    // appended under that one node.
                    PatternInstanceElement documentationContentElement = element.Children["documentation"].Children.AddNewElement("content");
                    documentationContent.SaveTo(documentationContentElement);
                }
            }

            InternalPath = element.InternalPath;
            // Resets the serializing marker on the target once all children have been written.
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        /// <summary>
        /// Writes the attribute only when it is not marked as the default and has a value, so
        /// defaults and nulls leave no attribute behind.
        /// </summary>
        private void SaveAttribute (PatternInstanceElement element, string attName, Object attValue, bool isAttDefault )
        {
            if (!isAttDefault && attValue != null)
            {
                element.Attributes[attName] = attValue;
            }
        }

        /// <summary>
        /// Copies only the three child collections, each item through its own Clone. Name, parent
        /// and internal path keep the defaults set by Initialize.
        /// </summary>
        public ActionsElement Clone() 
        {
            ActionsElement clone = new ActionsElement(); 
            foreach(ActionElement actions in this.Actions) 
            {
                clone.Actions.Add(actions.Clone()); 
            }
            foreach(ComboActionsElement comboActions in this.ComboActions) 
            {
                clone.ComboActions.Add(comboActions.Clone()); 
            }
            foreach(DocumentationContentElement documentationContent in this.Documentation) 
            {
                clone.Documentation.Add(documentationContent.Clone()); 
            }

            return clone; 
        }

        IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Clone()
        {
            return this.Clone(); 
        }

        /// <summary>
        /// Consumes the caller's list: each level removes the segment it handled before it
        /// recurses. ParseChildPath splits the first segment into a name and an index. For example,
        /// name "action" with index 1 selects the second entry of Actions. An empty path returns
        /// this element itself.
        /// </summary>
        internal object GetElement(List<string> path)
        {
            if (path.Count == 0)
            {
                return this;
            }

            string pathName;
            int pathIndex;
            PXParameterRequestInstance.ParseChildPath(path[0], out pathName, out pathIndex);
            path.RemoveAt(0);

            switch (pathName)
            {
                case "action" :
                    // An index outside 0 to Count-1 yields null rather than an exception.
                    if (this.Actions != null && (pathIndex >= 0 && pathIndex < this.Actions.Count))
                    {
                        return this.Actions[pathIndex].GetElement(path);
                    }
                    return null;

                case "comboActions" :
                    if (this.ComboActions != null && (pathIndex >= 0 && pathIndex < this.ComboActions.Count))
                    {
                        return this.ComboActions[pathIndex].GetElement(path);
                    }
                    return null;

                // "documentation" alone returns the whole block. Any further segment must be
                // "content", and its index then selects one item.
                case "documentation" :
                    if (0 == path.Count)
                    {
                        return this.Documentation;
                    }
                    else
                    {
                        string pathName2;
                        int pathIndex2;
                        PXParameterRequestInstance.ParseChildPath(path[0], out pathName2, out pathIndex2);
                        // Throws if the segment after "documentation" is not named "content".
                        if (pathName2 != "content")
                        {
                            throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", pathName + "/" + pathName2, this.GetType()));
                        }
                        path.RemoveAt(0);

                        if (this.Documentation != null && (pathIndex2 >= 0 && pathIndex2 < this.Documentation.Count))
                        {
                            return this.Documentation[pathIndex2].GetElement(path);
                        }
                        return null;
                    }
            }
             
            // Any segment name not handled above throws, unlike a bad index, which returns null.
            throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", pathName, this.GetType()));
        }
         
        /// <summary>
        /// Returns the same type string that LoadFrom and SaveTo require of the tree node.
        /// </summary>
        public override string ToString() 
        {
            return "Actions";
        }
    }
}
