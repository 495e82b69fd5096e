/*
 * Holds one optional string setting, "userControl", for a child of an AttributesElement, and
 * copies it to and from a pattern instance element of type "UserControl". A default flag records
 * whether the value was set through the property or loaded as non-default. SaveTo writes the
 * attribute only in that case and only when the value is non-null, so a freshly constructed
 * element saves nothing. The element is a leaf, and GetElement accepts only an empty path.
 */
namespace SyriVia.Patterns.PXParameterRequest
{
    public class UserControlElement : IPXParameterRequestInstanceElement
    {
        protected string m_ElementName;
        string m_UserControl;
        /// <summary>
        /// True after Initialize; cleared by the UserControl setter or by loading a non-default
        /// attribute.
        /// </summary>
        bool m_IsUserControlDefault;
        AttributesElement m_Parent;
        string m_InternalPath;

        public UserControlElement()
        {
            Initialize();
        }

        public void Initialize()
        {
            m_ElementName = "<Unknown>";
            m_UserControl = null;
            m_IsUserControlDefault = true;
        }

        public PXParameterRequestInstance Instance
        {
            // Goes through the parent AttributesElement's Instance; throws if Parent is not set.
            get { return ((IPXParameterRequestInstanceElement)Parent).Instance; }
        }

        public AttributesElement Parent
        {
            get { return m_Parent; }
            internal set { m_Parent = value; }
        }

        IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Parent
        {
            get { return Parent; }
        }

        internal string ElementName
        {
            get { return m_ElementName; }
        }

        /// <summary>
        /// Any assignment, including null or the same value, marks the setting non-default.
        /// </summary>
        public string UserControl
        {
            get { return m_UserControl; }
            set
            {
                m_UserControl = value;
                m_IsUserControlDefault = false;
            }
        }

        public string InternalPath
        {
            get { return m_InternalPath; }
            internal set { m_InternalPath = value; }
        }

        /// <summary>
        /// Validates the type, resets the state, then copies the name, the value and its default
        /// flag from the element's attributes.
        /// </summary>
        internal void LoadFrom(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
        {
            InternalPath = element.InternalPath;
            if (element == null)
                throw new System.ArgumentNullException("element");

            if (element.Type != "UserControl")
                throw new Artech.Packages.Patterns.PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "UserControl"));

            Initialize();

            m_ElementName = element.Name;

            m_UserControl = element.Attributes.GetPropertyValue<string>("userControl");
            m_IsUserControlDefault = element.Attributes.IsPropertyDefault("userControl");
        }

        internal void SaveTo(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
        {
            if (element == null)
                throw new System.ArgumentNullException("element");

            if (element.Type != "UserControl")
                throw new Artech.Packages.Patterns.PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "UserControl"));

            element.Initialize();
            // The flag is set before the attribute is written and cleared after InternalPath is
            // updated.
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

            // After UserControl = null the flag is false, but the null value still causes no
            // write.
            SaveAttribute(element, "userControl", m_UserControl, m_IsUserControlDefault);

            InternalPath = element.InternalPath;
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        private void SaveAttribute(Artech.Packages.Patterns.Objects.PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if ((!isAttDefault) && (attValue != null))
                element.Attributes[attName] = attValue;
        }

        /// <summary>
        /// Returns a deep copy of this element
        /// </summary>
        public UserControlElement Clone()
        {
            // Assigns through the property, so the clone is marked non-default even when the
            // source was still default.
            UserControlElement clonedElement = new UserControlElement();
            clonedElement.UserControl = this.UserControl;
            return clonedElement;
        }

        IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Clone()
        {
            return Clone();
        }

        internal object GetElement(System.Collections.Generic.List<string> path)
        {
            if (path.Count == 0)
                return this;

            string childName = path[0];
            // Any remaining path segment is an error, because this element has no children.
            throw new Artech.Packages.Patterns.PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, GetType()));
        }

        public override string ToString()
        {
            // A null UserControl formats as "User Control: ".
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "User Control: {0}", this.UserControl);
        }
    }
}
