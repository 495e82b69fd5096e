/*
 * Groups twelve named help topics from a work-with pattern's help settings, and maps them to and
 * from a PatternInstanceElement tree. Each topic is a collection of help content elements.
 * Initialize builds the twelve topic collections and gives each one this object as Parent; this
 * must happen before any content is added, because each topic's ItemAdded handler needs that
 * Parent. LoadFrom rebuilds the topics from a "HelpTopics" element, SaveTo writes them back as
 * "Content" children under a child named after each topic, and GetElement walks a parsed path down
 * to a topic or a content element. Content added through LoadFrom, Clone or the Add methods goes
 * through a topic's Add, so its Parent becomes the owning topics object.
 */
using System;
using System.Collections.Generic;

using Artech.Architecture.Common.Descriptors;
using Artech.Architecture.Common.Objects;
using Artech.Common.Collections;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXWorkWith
{
	/// <summary>
	/// Implements IPXWorkWithSettingsElement so the settings tree can reach Settings, Parent and
	/// Clone through the interface. Parent is a SettingsHelpElement that this class reads but never
	/// assigns itself.
	/// </summary>
	public class SettingsHelpTopicsElement : IPXWorkWithSettingsElement
	{
		#region Member Variables

		// Attributes
        protected string m_ElementName;

        // Children
        private SettingsHelpTopicElement m_Main;
        private SettingsHelpTopicElement m_Orders;
        private SettingsHelpTopicElement m_GridFilters;
        private SettingsHelpTopicElement m_InsertVariables;
        private SettingsHelpTopicElement m_GridTopFixedData;
        private SettingsHelpTopicElement m_GridData;
        private SettingsHelpTopicElement m_GridActions;
        private SettingsHelpTopicElement m_GridBottomFixedData;
        private SettingsHelpTopicElement m_TabularData;
        private SettingsHelpTopicElement m_ImageActions;
        private SettingsHelpTopicElement m_ButtonActions;
        private SettingsHelpTopicElement m_TabsData;

        // Parent
        private SettingsHelpElement m_Parent;

        // Internal
        private string m_InternalPath;

		#endregion

		#region Constructor

        /// <summary>
        /// Construction alone yields twelve empty, already linked topics. Parent and InternalPath
        /// stay null until they are assigned.
        /// </summary>
        public SettingsHelpTopicsElement()
        {
            Initialize();
        }

		#endregion

		#region Methods

        /// <summary>
        /// Public and callable again. Each call replaces every topic with a new empty collection
        /// and resets ElementName to "&lt;Unknown&gt;", so any earlier content, and any references
        /// held to the old topic objects, are detached from this object.
        /// </summary>
        public void Initialize()
        {
            // Attributes
            m_ElementName = "<Unknown>";

            // Children
            m_Main = new SettingsHelpTopicElement();
            // Must precede any Add on m_Main. The topic's ItemAdded handler throws while its
            // Parent is null; otherwise it copies this value onto each added content element.
            m_Main.Parent = this;
            // This name matches the case label that LoadFrom and GetElement switch on and the
            // child name that SaveTo writes to. Those methods use string literals, though, and do
            // not read this property.
            m_Main.ElementName = "Main";

            m_Orders = new SettingsHelpTopicElement();
            m_Orders.Parent = this;
            m_Orders.ElementName = "Orders";

            m_GridFilters = new SettingsHelpTopicElement();
            m_GridFilters.Parent = this;
            m_GridFilters.ElementName = "GridFilters";

            m_InsertVariables = new SettingsHelpTopicElement();
            m_InsertVariables.Parent = this;
            m_InsertVariables.ElementName = "InsertVariables";

            m_GridTopFixedData = new SettingsHelpTopicElement();
            m_GridTopFixedData.Parent = this;
            m_GridTopFixedData.ElementName = "GridTopFixedData";

            m_GridData = new SettingsHelpTopicElement();
            m_GridData.Parent = this;
            m_GridData.ElementName = "GridData";

            m_GridActions = new SettingsHelpTopicElement();
            m_GridActions.Parent = this;
            m_GridActions.ElementName = "GridActions";

            m_GridBottomFixedData = new SettingsHelpTopicElement();
            m_GridBottomFixedData.Parent = this;
            m_GridBottomFixedData.ElementName = "GridBottomFixedData";

            m_TabularData = new SettingsHelpTopicElement();
            m_TabularData.Parent = this;
            m_TabularData.ElementName = "TabularData";

            m_ImageActions = new SettingsHelpTopicElement();
            m_ImageActions.Parent = this;
            m_ImageActions.ElementName = "ImageActions";

            m_ButtonActions = new SettingsHelpTopicElement();
            m_ButtonActions.Parent = this;
            m_ButtonActions.ElementName = "ButtonActions";

            m_TabsData = new SettingsHelpTopicElement();
            m_TabsData.Parent = this;
            m_TabsData.ElementName = "TabsData";
        }

		#endregion

        #region Properties

        ///<summary>
        /// The settings to which this SettingsHelpTopicsElement belongs
        ///</summary>
        public PXWorkWithSettings Settings
        {
            // Delegates up the tree through the interface. With Parent still null, the cast yields
            // null and reading Settings throws NullReferenceException, so this works only after
            // the owner has assigned Parent.
            get { return ((IPXWorkWithSettingsElement) this.Parent).Settings; }
        }

        ///<summary>
        /// The SettingsHelpElement to which this SettingsHelpTopicsElement belongs
        ///</summary>
        public SettingsHelpElement Parent
        {
            get { return m_Parent; }
            internal set { m_Parent = value; }
        }
        
		#endregion

		#region Interface IPXWorkWithSettingsElement

        /// <summary>
        /// Explicit interface member that returns the same SettingsHelpElement, typed as the
        /// interface so code working on the interface can climb parents.
        /// </summary>
        IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Parent
        {
            get { return this.Parent; }
        }

		#endregion

		#region Properties

        ///<summary>
        /// The value of ElementName is an string that identifies the main element.
        ///</summary>
        internal string ElementName
        {
            // Read-only here. It holds "<Unknown>" until LoadFrom copies the source element's
            // Name.
            get { return m_ElementName; }
        }

        ///<summary>
        /// The Main element.
        ///</summary>
        public SettingsHelpTopicElement Main
        {
            get { return m_Main; }
        }

        ///<summary>
        /// The Orders element.
        ///</summary>
        public SettingsHelpTopicElement Orders
        {
            get { return m_Orders; }
        }

        ///<summary>
        /// The GridFilters element.
        ///</summary>
        public SettingsHelpTopicElement GridFilters
        {
            get { return m_GridFilters; }
        }

        ///<summary>
        /// The InsertVariables element.
        ///</summary>
        public SettingsHelpTopicElement InsertVariables
        {
            get { return m_InsertVariables; }
        }

        ///<summary>
        /// The GridTopFixedData element.
        ///</summary>
        public SettingsHelpTopicElement GridTopFixedData
        {
            get { return m_GridTopFixedData; }
        }

        ///<summary>
        /// The GridData element.
        ///</summary>
        public SettingsHelpTopicElement GridData
        {
            get { return m_GridData; }
        }

        ///<summary>
        /// The GridActions element.
        ///</summary>
        public SettingsHelpTopicElement GridActions
        {
            get { return m_GridActions; }
        }

        ///<summary>
        /// The GridBottomFixedData element.
        ///</summary>
        public SettingsHelpTopicElement GridBottomFixedData
        {
            get { return m_GridBottomFixedData; }
        }

        ///<summary>
        /// The TabularData element.
        ///</summary>
        public SettingsHelpTopicElement TabularData
        {
            get { return m_TabularData; }
        }

        ///<summary>
        /// The ImageActions element.
        ///</summary>
        public SettingsHelpTopicElement ImageActions
        {
            get { return m_ImageActions; }
        }

        ///<summary>
        /// The ButtonActions element.
        ///</summary>
        public SettingsHelpTopicElement ButtonActions
        {
            get { return m_ButtonActions; }
        }

        ///<summary>
        /// The TabsData element.
        ///</summary>
        public SettingsHelpTopicElement TabsData
        {
            get { return m_TabsData; }
        }

        #endregion

        #region Methods

		/// <summary>
		/// Creates an empty content element and appends it to the Main topic. The topic's ItemAdded
		/// handler sets its Parent to this object, so the caller gets a child already linked into
		/// the tree. Each Add method below follows the same three steps for its own topic.
		/// </summary>
		public SettingsHelpContentElement AddHelpContent()
		{
			SettingsHelpContentElement value = new SettingsHelpContentElement();
			this.Main.Add(value);
			return value;
		}

		/// <summary>
		/// Appends a new empty content element to Orders and returns it for the caller to fill in.
		/// </summary>
		public SettingsHelpContentElement AddOrder()
		{
			SettingsHelpContentElement value = new SettingsHelpContentElement();
			this.Orders.Add(value);
			return value;
		}

		/// <summary>
		/// Appends a new empty content element to GridFilters and returns it.
		/// </summary>
		public SettingsHelpContentElement AddGridFilter()
		{
			SettingsHelpContentElement value = new SettingsHelpContentElement();
			this.GridFilters.Add(value);
			return value;
		}

		/// <summary>
		/// Appends a new empty content element to InsertVariables and returns it.
		/// </summary>
		public SettingsHelpContentElement AddInsertVariable()
		{
			SettingsHelpContentElement value = new SettingsHelpContentElement();
			this.InsertVariables.Add(value);
			return value;
		}

		/// <summary>
		/// Appends to GridTopFixedData. Calling this twice leaves two separate, independent
		/// entries.
		/// </summary>
		public SettingsHelpContentElement AddGridTopFixedData()
		{
			SettingsHelpContentElement value = new SettingsHelpContentElement();
			this.GridTopFixedData.Add(value);
			return value;
		}

		public SettingsHelpContentElement AddGridData()
		{
			SettingsHelpContentElement value = new SettingsHelpContentElement();
			this.GridData.Add(value);
			return value;
		}

		public SettingsHelpContentElement AddGridAction()
		{
			SettingsHelpContentElement value = new SettingsHelpContentElement();
			this.GridActions.Add(value);
			return value;
		}

		public SettingsHelpContentElement AddGridBottomFixedData()
		{
			SettingsHelpContentElement value = new SettingsHelpContentElement();
			this.GridBottomFixedData.Add(value);
			return value;
		}

		public SettingsHelpContentElement AddTabularData()
		{
			SettingsHelpContentElement value = new SettingsHelpContentElement();
			this.TabularData.Add(value);
			return value;
		}

		public SettingsHelpContentElement AddImageAction()
		{
			SettingsHelpContentElement value = new SettingsHelpContentElement();
			this.ImageActions.Add(value);
			return value;
		}

		public SettingsHelpContentElement AddButtonAction()
		{
			SettingsHelpContentElement value = new SettingsHelpContentElement();
			this.ButtonActions.Add(value);
			return value;
		}

		/// <summary>
		/// Appends to TabsData and returns the new entry, which sits at index TabsData.Count - 1.
		/// </summary>
		public SettingsHelpContentElement AddTabsData()
		{
			SettingsHelpContentElement value = new SettingsHelpContentElement();
			this.TabsData.Add(value);
			return value;
		}
		#endregion

        #region Properties

        ///<summary>
        /// Each PXWorkWithSettingsElement has a unique InternalPath that allows the object to be accessed
        /// through PXWorkWithSettings's methods for Saving and Reverting changes, and for retrieving
        /// children. The InternalPath for child elements is made from their Parent's InternalPath and the
        /// ChildPath, which is assigned automatically when the child is added to the Parent.
        ///</summary>
        public string InternalPath
        {
            get { return m_InternalPath; }
            internal set { m_InternalPath = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Rebuilds this object from a pattern instance element whose Type must be "HelpTopics";
        /// any other Type raises PatternInstanceException before anything here changes except
        /// InternalPath.
        /// </summary>
        internal void LoadFrom(PatternInstanceElement element)
        {
            InternalPath = element.InternalPath;

            if (element == null) throw new ArgumentNullException("element");
            if (element.Type != "HelpTopics")
                throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "HelpTopics"));

            // Must come after the type check and before m_ElementName is assigned. Initialize
            // resets the name to "<Unknown>" and replaces every topic, so loading twice does not
            // duplicate content.
            Initialize();

            // Load attributes
            m_ElementName = element.Name;

    		// Each child is matched to a topic by its Name. A child whose name matches no case is
    		// skipped without error. If two children share a topic's name, both sets of content
    		// are appended to that topic in document order.
    		foreach (PatternInstanceElement item0 in element.Children)
	    	{
		    	switch (item0.Name)
			    {
				    case "Main":
				        // Every grandchild becomes a content element regardless of its own name,
				        // is filled by SettingsHelpContentElement.LoadFrom and is added to Main,
				        // which sets its Parent to this object. For example, a Main child with
				        // three grandchildren leaves Main.Count at 3.
				        foreach (PatternInstanceElement item1 in item0.Children)
				        {
			                SettingsHelpContentElement child = new SettingsHelpContentElement();
			                child.LoadFrom(item1);
			                this.Main.Add(child);
				        }
						break;
				    // This case and the ones below repeat the Main steps against their own topic.
				    case "Orders":
				        foreach (PatternInstanceElement item1 in item0.Children)
				        {
			                SettingsHelpContentElement child = new SettingsHelpContentElement();
			                child.LoadFrom(item1);
			                this.Orders.Add(child);
				        }
						break;
				    case "GridFilters":
				        foreach (PatternInstanceElement item1 in item0.Children)
				        {
			                SettingsHelpContentElement child = new SettingsHelpContentElement();
			                child.LoadFrom(item1);
			                this.GridFilters.Add(child);
				        }
						break;
				    case "InsertVariables":
				        foreach (PatternInstanceElement item1 in item0.Children)
				        {
			                SettingsHelpContentElement child = new SettingsHelpContentElement();
			                child.LoadFrom(item1);
			                this.InsertVariables.Add(child);
				        }
						break;
				    case "GridTopFixedData":
				        foreach (PatternInstanceElement item1 in item0.Children)
				        {
			                SettingsHelpContentElement child = new SettingsHelpContentElement();
			                child.LoadFrom(item1);
			                this.GridTopFixedData.Add(child);
				        }
						break;
				    case "GridData":
				        foreach (PatternInstanceElement item1 in item0.Children)
				        {
			                SettingsHelpContentElement child = new SettingsHelpContentElement();
			                child.LoadFrom(item1);
			                this.GridData.Add(child);
				        }
						break;
				    case "GridActions":
				        foreach (PatternInstanceElement item1 in item0.Children)
				        {
			                SettingsHelpContentElement child = new SettingsHelpContentElement();
			                child.LoadFrom(item1);
			                this.GridActions.Add(child);
				        }
						break;
				    case "GridBottomFixedData":
				        foreach (PatternInstanceElement item1 in item0.Children)
				        {
			                SettingsHelpContentElement child = new SettingsHelpContentElement();
			                child.LoadFrom(item1);
			                this.GridBottomFixedData.Add(child);
				        }
						break;
				    case "TabularData":
				        foreach (PatternInstanceElement item1 in item0.Children)
				        {
			                SettingsHelpContentElement child = new SettingsHelpContentElement();
			                child.LoadFrom(item1);
			                this.TabularData.Add(child);
				        }
						break;
				    case "ImageActions":
				        foreach (PatternInstanceElement item1 in item0.Children)
				        {
			                SettingsHelpContentElement child = new SettingsHelpContentElement();
			                child.LoadFrom(item1);
			                this.ImageActions.Add(child);
				        }
						break;
				    case "ButtonActions":
				        foreach (PatternInstanceElement item1 in item0.Children)
				        {
			                SettingsHelpContentElement child = new SettingsHelpContentElement();
			                child.LoadFrom(item1);
			                this.ButtonActions.Add(child);
				        }
						break;
				    case "TabsData":
				        foreach (PatternInstanceElement item1 in item0.Children)
				        {
			                SettingsHelpContentElement child = new SettingsHelpContentElement();
			                child.LoadFrom(item1);
			                this.TabsData.Add(child);
				        }
						break;
				}
			}
        }

        /// <summary>
        /// Writes the topics into a "HelpTopics" element. After the null and type checks it calls
        /// element.Initialize; then, for each topic, it appends one "Content" child per content
        /// element, in collection order, under the child of element.Children named after that
        /// topic, and lets the content element fill that child.
        /// </summary>
        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null) throw new ArgumentNullException("element");
            if (element.Type != "HelpTopics")
                throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "HelpTopics"));

            // Called once, before any Content child is appended. The loops below only add children
            // and never remove them.
            element.Initialize();
            PatternInstanceElement child;

    		// Example: with two content elements in Main, two Content children are appended under
    		// Main, the first written from Main[0] and the second from Main[1].
    		if (m_Main != null)
            {
                foreach (SettingsHelpContentElement item in this.Main)
                {
					child = element.Children["Main"].Children.AddNewElement("Content");
					item.SaveTo(child);
                }
            }
    		if (m_Orders != null)
            {
                foreach (SettingsHelpContentElement item in this.Orders)
                {
					child = element.Children["Orders"].Children.AddNewElement("Content");
					item.SaveTo(child);
                }
            }
    		if (m_GridFilters != null)
            {
                foreach (SettingsHelpContentElement item in this.GridFilters)
                {
					child = element.Children["GridFilters"].Children.AddNewElement("Content");
					item.SaveTo(child);
                }
            }
    		if (m_InsertVariables != null)
            {
                foreach (SettingsHelpContentElement item in this.InsertVariables)
                {
					child = element.Children["InsertVariables"].Children.AddNewElement("Content");
					item.SaveTo(child);
                }
            }
    		if (m_GridTopFixedData != null)
            {
                foreach (SettingsHelpContentElement item in this.GridTopFixedData)
                {
					child = element.Children["GridTopFixedData"].Children.AddNewElement("Content");
					item.SaveTo(child);
                }
            }
    		if (m_GridData != null)
            {
                foreach (SettingsHelpContentElement item in this.GridData)
                {
					child = element.Children["GridData"].Children.AddNewElement("Content");
					item.SaveTo(child);
                }
            }
    		if (m_GridActions != null)
            {
                foreach (SettingsHelpContentElement item in this.GridActions)
                {
					child = element.Children["GridActions"].Children.AddNewElement("Content");
					item.SaveTo(child);
                }
            }
    		if (m_GridBottomFixedData != null)
            {
                foreach (SettingsHelpContentElement item in this.GridBottomFixedData)
                {
					child = element.Children["GridBottomFixedData"].Children.AddNewElement("Content");
					item.SaveTo(child);
                }
            }
    		if (m_TabularData != null)
            {
                foreach (SettingsHelpContentElement item in this.TabularData)
                {
					child = element.Children["TabularData"].Children.AddNewElement("Content");
					item.SaveTo(child);
                }
            }
    		if (m_ImageActions != null)
            {
                foreach (SettingsHelpContentElement item in this.ImageActions)
                {
					child = element.Children["ImageActions"].Children.AddNewElement("Content");
					item.SaveTo(child);
                }
            }
    		if (m_ButtonActions != null)
            {
                foreach (SettingsHelpContentElement item in this.ButtonActions)
                {
					child = element.Children["ButtonActions"].Children.AddNewElement("Content");
					item.SaveTo(child);
                }
            }
    		if (m_TabsData != null)
            {
                foreach (SettingsHelpContentElement item in this.TabsData)
                {
					child = element.Children["TabsData"].Children.AddNewElement("Content");
					item.SaveTo(child);
                }
            }

            // Update the InternalPath in case the element didn't exist when this object was created      
            this.InternalPath = element.InternalPath;

            // When saving is done, the special property is reset.
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        /// <summary>
        /// Writes attValue under attName only when isAttDefault is false and attValue is not null.
        /// In every other case the element's attribute is left as it is.
        /// </summary>
        private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if (!isAttDefault && attValue != null)
                element.Attributes[attName] = attValue;
        }

        /// <summary>
        /// Builds a new instance, whose constructor creates fresh topics, and adds a clone of every
        /// content element to the matching topic. Adding through the topic sets each clone's Parent
        /// to the new instance. Only content is copied; the copy keeps ElementName
        /// "&lt;Unknown&gt;" and has no Parent or InternalPath.
        /// </summary>
        public SettingsHelpTopicsElement Clone()
        {
            SettingsHelpTopicsElement ret = new SettingsHelpTopicsElement();

            // Iterates each source topic in order, so every clone lands at the same index as its
            // original and index-based paths resolve to matching entries in the copy.
            foreach (SettingsHelpContentElement item in this.Main)
                ret.Main.Add(item.Clone());
            foreach (SettingsHelpContentElement item in this.Orders)
                ret.Orders.Add(item.Clone());
            foreach (SettingsHelpContentElement item in this.GridFilters)
                ret.GridFilters.Add(item.Clone());
            foreach (SettingsHelpContentElement item in this.InsertVariables)
                ret.InsertVariables.Add(item.Clone());
            foreach (SettingsHelpContentElement item in this.GridTopFixedData)
                ret.GridTopFixedData.Add(item.Clone());
            foreach (SettingsHelpContentElement item in this.GridData)
                ret.GridData.Add(item.Clone());
            foreach (SettingsHelpContentElement item in this.GridActions)
                ret.GridActions.Add(item.Clone());
            foreach (SettingsHelpContentElement item in this.GridBottomFixedData)
                ret.GridBottomFixedData.Add(item.Clone());
            foreach (SettingsHelpContentElement item in this.TabularData)
                ret.TabularData.Add(item.Clone());
            foreach (SettingsHelpContentElement item in this.ImageActions)
                ret.ImageActions.Add(item.Clone());
            foreach (SettingsHelpContentElement item in this.ButtonActions)
                ret.ButtonActions.Add(item.Clone());
            foreach (SettingsHelpContentElement item in this.TabsData)
                ret.TabsData.Add(item.Clone());

            return ret;
        }

        /// <summary>
        /// Interface form of Clone that returns the same copy typed as IPXWorkWithSettingsElement.
        /// </summary>
        IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Clone()
        {
            return this.Clone();
        }

        /// <summary>
        /// Resolves an already split path to an object at or below this one, consuming the caller's
        /// list: each handled segment is removed. An empty path returns this object. A single topic
        /// segment returns that topic collection. A topic followed by a Content segment selects a
        /// content element by index and passes the rest of the path to that element's GetElement.
        /// </summary>
        internal object GetElement(List<string> path)
        {
            if (path.Count == 0) return this;

            // Get child identifier
            string childName;
            int childIndex;
            // Only the name of the first segment is used. The index parsed with it is ignored,
            // since each topic is a single object.
            PXWorkWithSettings.ParseChildPath(path[0], out childName, out childIndex);
            path.RemoveAt(0);

            // Get child
    		string nextName;
    		int nextIndex;
			// Worked example: GridData holds two items, and the path is GridData followed by a
			// Content segment whose index parses to 1. The GridData case removes both segments and
			// returns GridData[1].GetElement on the remaining list. An index of 2 or -1 would
			// return null instead.
			switch (childName)
			{
				case "Main":
					if (path.Count == 0) return this.Main;
				    PXWorkWithSettings.ParseChildPath(path[0], out nextName, out nextIndex);
				    // A second segment named anything other than Content throws, and the message
				    // names the topic and that segment.
				    if (nextName != "Content") throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName + "/" + nextName, this.GetType()));
				    path.RemoveAt(0);
                    // An index outside 0..Count-1 yields null rather than an exception, so callers
                    // must be ready for a null result.
                    if (this.Main != null && nextIndex >= 0 && nextIndex < this.Main.Count)
			            return this.Main[nextIndex].GetElement(path);

                    return null;
				// This case and the ones below repeat the Main steps against their own topic.
				case "Orders":
					if (path.Count == 0) return this.Orders;
				    PXWorkWithSettings.ParseChildPath(path[0], out nextName, out nextIndex);
				    if (nextName != "Content") throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName + "/" + nextName, this.GetType()));
				    path.RemoveAt(0);
                    if (this.Orders != null && nextIndex >= 0 && nextIndex < this.Orders.Count)
			            return this.Orders[nextIndex].GetElement(path);

                    return null;
				case "GridFilters":
					if (path.Count == 0) return this.GridFilters;
				    PXWorkWithSettings.ParseChildPath(path[0], out nextName, out nextIndex);
				    if (nextName != "Content") throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName + "/" + nextName, this.GetType()));
				    path.RemoveAt(0);
                    if (this.GridFilters != null && nextIndex >= 0 && nextIndex < this.GridFilters.Count)
			            return this.GridFilters[nextIndex].GetElement(path);

                    return null;
				case "InsertVariables":
					if (path.Count == 0) return this.InsertVariables;
				    PXWorkWithSettings.ParseChildPath(path[0], out nextName, out nextIndex);
				    if (nextName != "Content") throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName + "/" + nextName, this.GetType()));
				    path.RemoveAt(0);
                    if (this.InsertVariables != null && nextIndex >= 0 && nextIndex < this.InsertVariables.Count)
			            return this.InsertVariables[nextIndex].GetElement(path);

                    return null;
				case "GridTopFixedData":
					if (path.Count == 0) return this.GridTopFixedData;
				    PXWorkWithSettings.ParseChildPath(path[0], out nextName, out nextIndex);
				    if (nextName != "Content") throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName + "/" + nextName, this.GetType()));
				    path.RemoveAt(0);
                    if (this.GridTopFixedData != null && nextIndex >= 0 && nextIndex < this.GridTopFixedData.Count)
			            return this.GridTopFixedData[nextIndex].GetElement(path);

                    return null;
				case "GridData":
					if (path.Count == 0) return this.GridData;
				    PXWorkWithSettings.ParseChildPath(path[0], out nextName, out nextIndex);
				    if (nextName != "Content") throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName + "/" + nextName, this.GetType()));
				    path.RemoveAt(0);
                    if (this.GridData != null && nextIndex >= 0 && nextIndex < this.GridData.Count)
			            return this.GridData[nextIndex].GetElement(path);

                    return null;
				case "GridActions":
					if (path.Count == 0) return this.GridActions;
				    PXWorkWithSettings.ParseChildPath(path[0], out nextName, out nextIndex);
				    if (nextName != "Content") throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName + "/" + nextName, this.GetType()));
				    path.RemoveAt(0);
                    if (this.GridActions != null && nextIndex >= 0 && nextIndex < this.GridActions.Count)
			            return this.GridActions[nextIndex].GetElement(path);

                    return null;
				case "GridBottomFixedData":
					if (path.Count == 0) return this.GridBottomFixedData;
				    PXWorkWithSettings.ParseChildPath(path[0], out nextName, out nextIndex);
				    if (nextName != "Content") throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName + "/" + nextName, this.GetType()));
				    path.RemoveAt(0);
                    if (this.GridBottomFixedData != null && nextIndex >= 0 && nextIndex < this.GridBottomFixedData.Count)
			            return this.GridBottomFixedData[nextIndex].GetElement(path);

                    return null;
				case "TabularData":
					if (path.Count == 0) return this.TabularData;
				    PXWorkWithSettings.ParseChildPath(path[0], out nextName, out nextIndex);
				    if (nextName != "Content") throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName + "/" + nextName, this.GetType()));
				    path.RemoveAt(0);
                    if (this.TabularData != null && nextIndex >= 0 && nextIndex < this.TabularData.Count)
			            return this.TabularData[nextIndex].GetElement(path);

                    return null;
				case "ImageActions":
					if (path.Count == 0) return this.ImageActions;
				    PXWorkWithSettings.ParseChildPath(path[0], out nextName, out nextIndex);
				    if (nextName != "Content") throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName + "/" + nextName, this.GetType()));
				    path.RemoveAt(0);
                    if (this.ImageActions != null && nextIndex >= 0 && nextIndex < this.ImageActions.Count)
			            return this.ImageActions[nextIndex].GetElement(path);

                    return null;
				case "ButtonActions":
					if (path.Count == 0) return this.ButtonActions;
				    PXWorkWithSettings.ParseChildPath(path[0], out nextName, out nextIndex);
				    if (nextName != "Content") throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName + "/" + nextName, this.GetType()));
				    path.RemoveAt(0);
                    if (this.ButtonActions != null && nextIndex >= 0 && nextIndex < this.ButtonActions.Count)
			            return this.ButtonActions[nextIndex].GetElement(path);

                    return null;
				case "TabsData":
					if (path.Count == 0) return this.TabsData;
				    PXWorkWithSettings.ParseChildPath(path[0], out nextName, out nextIndex);
				    if (nextName != "Content") throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName + "/" + nextName, this.GetType()));
				    path.RemoveAt(0);
                    if (this.TabsData != null && nextIndex >= 0 && nextIndex < this.TabsData.Count)
			            return this.TabsData[nextIndex].GetElement(path);

                    return null;
				// A first segment that names no topic throws PatternInstanceException, unlike a
				// bad index, which returns null.
				default:
					throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName, this.GetType()));
			}
        }

		#endregion

        #region ToString

        /// <summary>
        /// Returns the fixed text "Topics" whatever ElementName holds, unlike the topic elements,
        /// which show their ElementName.
        /// </summary>
        public override string ToString()
        {
            return "Topics";
        }

        #endregion
    }
}
