/*
 * Represents one category entry under a GXCategories node, keeping the category both as a resolved
 * object and as a stored object reference. LoadFrom reads only the "nameReference" attribute and
 * its default flag. The Name getter later resolves that reference through the owning instance's
 * model, so Parent must be set before Name is read. SaveTo writes the reference back only when it
 * was set explicitly or loaded as non-default.
 */
namespace SyriVia.Patterns.PXParameterRequest
{
    public class GXCategoryElement : IPXParameterRequestInstanceElement
    {
        protected string m_ElementName;
        /// <summary>
        /// Cache for the resolved category; null until the setter runs or the getter resolves
        /// m_NameReference.
        /// </summary>
        Artech.Architecture.Common.Objects.KBCategory m_Name;
        Artech.Architecture.Common.Objects.KBObjectReference m_NameReference;
        /// <summary>
        /// True until the Name setter runs or a non-default attribute is loaded; SaveTo writes
        /// nothing while it is true.
        /// </summary>
        bool m_IsNameDefault;
        GXCategoriesElement m_Parent;
        string m_InternalPath;

        public GXCategoryElement()
        {
            Initialize();
        }

        /// <summary>
        /// Goes through the Name setter, so the entry is marked non-default even when name is null.
        /// </summary>
        public GXCategoryElement(Artech.Architecture.Common.Objects.KBCategory name)
        {
            Initialize();
            Name = name;
        }

        public void Initialize()
        {
            m_ElementName = "<Unknown>";
            m_Name = null;
            m_NameReference = null;
            m_IsNameDefault = true;
        }

        public PXParameterRequestInstance Instance
        {
            // Climbs to the parent GXCategoriesElement and on up its chain; throws if Parent is
            // null.
            get { return ((IPXParameterRequestInstanceElement)Parent).Instance; }
        }

        public GXCategoriesElement Parent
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

        public Artech.Architecture.Common.Objects.KBCategory Name
        {
            // Returns the cached category when present. Otherwise it resolves m_NameReference
            // through Instance.Model and caches the result. Returns null when no reference is
            // held. The explicit cast throws if the resolved object is not a KBCategory.
            get
            {
                if (m_Name == null)
                {
                    if (m_NameReference != null)
                        m_Name = (Artech.Architecture.Common.Objects.KBCategory)m_NameReference.GetKBObject(this.Instance.Model);
                }
                return m_Name;
            }
            set
            {
                m_Name = value;
                // Keeps the cached object and the reference in step; setting null clears both.
                m_NameReference = (value != null) ? new Artech.Architecture.Common.Objects.KBObjectReference(value) : null;
                m_IsNameDefault = false;
            }
        }

        public string NameName
        {
            get
            {
                // Reading Name here can trigger the lazy model lookup.
                return Name == null ? null : Name.Name;
            }
        }

        public string InternalPath
        {
            get { return m_InternalPath; }
            internal set { m_InternalPath = value; }
        }

        internal void LoadFrom(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
        {
            InternalPath = element.InternalPath;
            if (element == null)
                throw new System.ArgumentNullException("element");

            if (element.Type != "GXCategory")
                throw new Artech.Packages.Patterns.PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "GXCategory"));

            Initialize();

            m_ElementName = element.Name;

            // Only the reference is loaded; m_Name stays null from Initialize, so the next Name
            // read resolves it.
            m_NameReference = element.Attributes.GetPropertyValue<Artech.Architecture.Common.Objects.KBObjectReference>("nameReference");
            m_IsNameDefault = element.Attributes.IsPropertyDefault("nameReference");
        }

        internal void SaveTo(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
        {
            if (element == null)
                throw new System.ArgumentNullException("element");

            if (element.Type != "GXCategory")
                throw new Artech.Packages.Patterns.PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "GXCategory"));

            element.Initialize();
            // The flag is set before the attribute is written and cleared again after InternalPath
            // is updated.
            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

            // After new GXCategoryElement(cat), the default flag is false and "nameReference" is
            // written; a default-constructed entry writes no attribute.
            SaveAttribute(element, "nameReference", m_NameReference, m_IsNameDefault);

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
        public GXCategoryElement Clone()
        {
            // Copies through the Name property. This resolves the reference first, so Parent must
            // be set, and it marks the clone as non-default.
            GXCategoryElement clonedElement = new GXCategoryElement();
            clonedElement.Name = this.Name;
            return clonedElement;
        }

        IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// A leaf node: an empty path returns this element and any remaining segment throws.
        /// </summary>
        internal object GetElement(System.Collections.Generic.List<string> path)
        {
            if (path.Count == 0)
                return this;

            string childName = path[0];
            throw new Artech.Packages.Patterns.PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, GetType()));
        }

        public override string ToString()
        {
            // A null NameName formats as an empty string.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}", this.NameName);
        }
    }
}
