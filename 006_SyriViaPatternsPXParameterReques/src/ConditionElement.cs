/*
 * Holds one Condition entry of a parameter request pattern instance. It carries a value, a
 * previous code, an error code, an error message and a message type, along with a documentation
 * list of content children. Each scalar has a flag that records whether it still holds its
 * default, and only non-default values are written by SaveTo. LoadFrom and SaveTo move data
 * between this object and a pattern instance element of type Condition. GetElement resolves a
 * child path consumed segment by segment, and Clone copies the values and the documentation items
 * into a new element.
 */
namespace SyriVia.Patterns.PXParameterRequest
{
    #region Class 'ConditionElement'

    public class ConditionElement : IPXParameterRequestInstanceElement
    {
        #region Attributes

        /// <summary>
        /// Names the two message type strings; Initialize starts MessageType at the same text as
        /// Constant.
        /// </summary>
        public static class MessageTypeValue
        {
            public const string Constant = "Constant";
            public const string Variable = "Variable";
        }

        /// <summary>
        /// Set from the source element's name by LoadFrom; it stays at the placeholder text for
        /// elements built in code.
        /// </summary>
        protected string m_ElementName;

        private string m_Value;
        /// <summary>
        /// Each m_Is...Default flag pairs with the field above it: true means the value was never
        /// set, so SaveTo skips that attribute.
        /// </summary>
        private bool m_IsValueDefault;
        private string m_PreviousCode;
        private bool m_IsPreviousCodeDefault;
        private int m_ErrorCode;
        private bool m_IsErrorCodeDefault;
        private string m_ErrorMessage;
        private bool m_IsErrorMessageDefault;
        private string m_MessageType;
        private bool m_IsMessageTypeDefault;
        private DocumentationElement m_Documentation;

        // Not serializable
        private ConditionsElement m_Parent;
        /// <summary>
        /// Refreshed from the pattern element on both LoadFrom and SaveTo, so it reflects the last
        /// element this object was read from or written to.
        /// </summary>
        private string m_InternalPath;

        #endregion

        #region Initialization

        public ConditionElement()
        {
            Initialize();
        }

        /// <summary>
        /// Resets every field to its default and replaces the documentation list with a new empty
        /// one, so anything added before is dropped; LoadFrom relies on this before reading.
        /// </summary>
        public void Initialize()
        {
            m_ElementName = @"<Unknown>";

            m_Value = "";
            m_IsValueDefault = true;
            m_PreviousCode = "";
            m_IsPreviousCodeDefault = true;
            m_ErrorCode = 0;
            m_IsErrorCodeDefault = true;
            m_ErrorMessage = "";
            m_IsErrorMessageDefault = true;
            // Starts at "Constant", but the flag stays true, so this default is not written on
            // save.
            m_MessageType = "Constant";
            m_IsMessageTypeDefault = true;
            m_Documentation = new DocumentationElement();
            // Gives the documentation list its owner and the child name that LoadFrom, SaveTo and
            // GetElement look for.
            m_Documentation.Parent = this;
            m_Documentation.ElementName = @"documentation";
        }

        #endregion

        #region Properties

        /// <summary>
        /// Get the intance to which this element belongs.
        /// </summary>
        /// <returns>The instance to which this element belongs.</returns>
        public PXParameterRequestInstance Instance
        {
            // Walks up through the parent's interface, so it needs Parent to be set; with no
            // parent, reading this throws a NullReferenceException.
            get { return ((IPXParameterRequestInstanceElement)Parent).Instance; }
        }

        /// <summary>
        /// Element that owns this element
        /// </summary>
        public ConditionsElement Parent
        {
            get { return m_Parent; }
            internal set { m_Parent = value; }
        }

        /// <summary>
        /// Exposes the typed ConditionsElement parent through the interface, letting generic code
        /// walk up the tree.
        /// </summary>
        IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Parent
        {
			get { return Parent; }
        }

        internal string ElementName
        {
            get { return m_ElementName; }
        }

        public string Value
        {
            get { return m_Value; }
            // Any assignment, even of the current value, clears the default flag, so the value
            // will be saved.
            set 
            {
                m_Value = value;
                m_IsValueDefault = false;
            }
        }

        public string PreviousCode
        {
            get { return m_PreviousCode; }
            set 
            {
                m_PreviousCode = value;
                m_IsPreviousCodeDefault = false;
            }
        }

        public int ErrorCode
        {
            get { return m_ErrorCode; }
            set 
            {
                m_ErrorCode = value;
                m_IsErrorCodeDefault = false;
            }
        }

        public string ErrorMessage
        {
            get { return m_ErrorMessage; }
            set 
            {
                m_ErrorMessage = value;
                m_IsErrorMessageDefault = false;
            }
        }

        public string MessageType
        {
            get { return m_MessageType; }
            set 
            {
                m_MessageType = value;
                m_IsMessageTypeDefault = false;
            }
        }

        public DocumentationElement Documentation
        {
            get { return m_Documentation; }
        }

        /// <summary>
        /// Add a new documentation element.
        /// </summary>
        /// <returns>Return the new documentation element.</returns>
        public DocumentationContentElement AddDocumentationContent()
        {
            // Creates an empty content item and appends it to the documentation list; the caller
            // fills in the returned object.
            DocumentationContentElement element = new DocumentationContentElement();
            m_Documentation.Add(element);
            return element;
        }

        public string InternalPath
        {
            get { return m_InternalPath; }
            internal set { m_InternalPath = value; }
        }

        #endregion

        #region Serialization

        internal void LoadFrom(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
        {
            InternalPath = element.InternalPath;


            if (element == null)
                throw new System.ArgumentNullException("element");

            if (element.Type != @"Condition")
                throw new Artech.Packages.Patterns.PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, @"Condition"));

            // Clearing the state before loading means reloading the same object does not duplicate
            // its documentation items.
            Initialize();

            m_ElementName = element.Name;
            // Each attribute is read together with its default flag, so a value absent in the
            // source stays marked default and is again skipped on save.
            m_Value = element.Attributes.GetPropertyValue<string>("value");
            m_IsValueDefault = element.Attributes.IsPropertyDefault("value");
            m_PreviousCode = element.Attributes.GetPropertyValue<string>("previousCode");
            m_IsPreviousCodeDefault = element.Attributes.IsPropertyDefault("previousCode");
            m_ErrorCode = element.Attributes.GetPropertyValue<int>("errorCode");
            m_IsErrorCodeDefault = element.Attributes.IsPropertyDefault("errorCode");
            m_ErrorMessage = element.Attributes.GetPropertyValue<string>("errorMessage");
            m_IsErrorMessageDefault = element.Attributes.IsPropertyDefault("errorMessage");
            m_MessageType = element.Attributes.GetPropertyValue<string>("messageType");
            m_IsMessageTypeDefault = element.Attributes.IsPropertyDefault("messageType");
            // Only a child named documentation is read; each of its children becomes one content
            // item, in source order. Other child names are ignored.
            foreach (Artech.Packages.Patterns.Objects.PatternInstanceElement childElement in element.Children)
            {
                switch (childElement.Name)
                {
                    case @"documentation":
                        
                        foreach (Artech.Packages.Patterns.Objects.PatternInstanceElement tmpElement in childElement.Children)
                        {
                            DocumentationContentElement newChild = new DocumentationContentElement();
                            newChild.LoadFrom(tmpElement);
                            Documentation.Add(newChild);
                        }
                    break;
                }
            }
        }

        /// <summary>
        /// Writes into an element of type Condition, first clearing it with Initialize so earlier
        /// attributes and children do not remain.
        /// </summary>
        internal void SaveTo(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
        {
            if (element == null)
                throw new System.ArgumentNullException("element");

            if (element.Type != @"Condition")
                throw new Artech.Packages.Patterns.PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, @"Condition"));

            element.Initialize();
            // The serializing marker is set before the attributes and children are written and
            // reset at the end, bracketing the whole write.
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
            SaveAttribute(element, "value", m_Value, m_IsValueDefault);
            SaveAttribute(element, "previousCode", m_PreviousCode, m_IsPreviousCodeDefault);
            SaveAttribute(element, "errorCode", m_ErrorCode, m_IsErrorCodeDefault);
            SaveAttribute(element, "errorMessage", m_ErrorMessage, m_IsErrorMessageDefault);
            SaveAttribute(element, "messageType", m_MessageType, m_IsMessageTypeDefault);
            if (m_Documentation != null)
            {
                // The documentation child is created only when there are items; the loop below
                // then finds it by name, and with zero items the loop does not run.
                if (m_Documentation.Count > 0)
                    element.Children.AddNewElement("documentation");

                foreach (DocumentationContentElement tmp in Documentation)
                {
                    // Each item gets its own content child under documentation and saves itself
                    // into it, keeping list order.
                    Artech.Packages.Patterns.Objects.PatternInstanceElement newChild = element.Children[@"documentation"].Children.AddNewElement("content");
                    tmp.SaveTo(newChild);
                }
            }
            InternalPath = element.InternalPath;
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        private void SaveAttribute(Artech.Packages.Patterns.Objects.PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            // Skips values still at their defaults and null strings; ErrorCode arrives boxed and
            // so is never null, and it is written whenever its flag is cleared.
            if ((!isAttDefault) && attValue != null)
                element.Attributes[attName] = attValue;
        }

        #endregion

        #region Clone

        /// <summary>
        /// Copies through the property setters, so every default flag in the copy is cleared and
        /// SaveTo on the copy writes all five attributes. Documentation items are copied one by one
        /// with their own Clone. Parent, ElementName and InternalPath are not copied.
        /// </summary>
        public ConditionElement Clone()
        {
            ConditionElement elementCopy;
            elementCopy = new ConditionElement();
            elementCopy.Value = this.Value;
            elementCopy.PreviousCode = this.PreviousCode;
            elementCopy.ErrorCode = this.ErrorCode;
            elementCopy.ErrorMessage = this.ErrorMessage;
            elementCopy.MessageType = this.MessageType;
            foreach(DocumentationContentElement tmpElement in this.Documentation)
            {
                elementCopy.Documentation.Add(tmpElement.Clone());
            }
            return elementCopy;
        }

        /// <summary>
        /// Gives the interface the same copy as the typed Clone.
        /// </summary>
        IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Clone()
        {
            return Clone();
        }

        #endregion

        #region Get Element
        /// <summary>
        /// Consumes the path list in place, removing each segment once it is resolved. An empty
        /// path returns this element.
        /// </summary>
        internal object GetElement(System.Collections.Generic.List<string> path)
        {
            if (path.Count == 0)
                return this;
            string name;
            int idx;
            PXParameterRequestInstance.ParseChildPath(path[0], out name, out idx);
            path.RemoveAt(0);

            switch (name)
            {
                case "documentation":
                {
                    
                    // A path that stops at documentation returns the whole list rather than one
                    // item.
                    if (path.Count == 0)
                    {
                        return Documentation;
                    }
                    string subName;
                    int subIdx;
                    PXParameterRequestInstance.ParseChildPath(path[0], out subName, out subIdx);
                    switch(subName)
                    {
                        case "content":
                            // The content segment is removed before delegating, so the item sees
                            // only the remaining path. For example, with three items, index 1
                            // returns the result of the second item's GetElement.
                            path.RemoveAt(0);
                            // An index that is negative or not less than Count gives null instead
                            // of an exception.
                            if (Documentation != null && subIdx >= 0 && subIdx < Documentation.Count)
                                return Documentation[subIdx].GetElement(path);
                            else
                                return null;
                        default:
                            // Unknown names below documentation throw, and the message shows both
                            // segments joined by a slash.
                            throw new Artech.Packages.Patterns.PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", name + "/" + subName, GetType()));
                    }
                }
                default:
                    // Only documentation is a valid first segment; any other name throws.
                    throw new Artech.Packages.Patterns.PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", name, GetType()));
            }
        }
        #endregion




        #region ToString
        public override string ToString()
        {
            // Shows just Value; string.Format turns a null Value into an empty string.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}", Value);
        }
        #endregion

    }
    #endregion
}
