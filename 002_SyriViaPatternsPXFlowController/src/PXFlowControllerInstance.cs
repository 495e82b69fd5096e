/*
 * Keeps the editable object model of a flow controller pattern instance: its settings, its list of
 * levels and the link back to the stored pattern instance. Load is the entry point: it reuses a
 * copy cached on the PatternInstance, or builds one by reading the root element. It drops the
 * cache when the instance changes, so the next Load rebuilds it. LoadFrom and SaveTo convert
 * between this model and the element tree, writing only settings that were explicitly set.
 * GetElement resolves an element's internal path to the matching object by walking down through
 * the levels.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Artech.Architecture.Common.Objects;
using Artech.Common.Collections;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using SyriVia.Patterns.PXTools.License;

namespace SyriVia.Patterns.PXFlowController
{
    public class PXFlowControllerInstance : IPXFlowControllerInstanceElement
    {
        /// <summary>
        /// Property key under which Load caches the built model on the PatternInstance.
        /// </summary>
        private const string k_CacheProperty = "PXFlowControllerInstance-Object";

        #region Fields
        private readonly KBModel m_Model;
        private Module m_Module;

        private int m_Id;
        private String m_Name;
        protected string m_ElementName;
        private String m_Dummy;
        /// <summary>
        /// Default flags stay true until the matching value is set explicitly; SaveAttribute skips
        /// any value whose flag is true.
        /// </summary>
        private bool m_IsDummyDefault;
        private String m_TemplatesGroup;
        private bool m_IsTemplatesGroupDefault;
        private BaseCollection<LevelElement> m_Levels;
        private KBObject m_ParentObject;
        private string m_InternalPath;

        private PatternInstance m_PatternInstace;
        #endregion

        #region Constructors

        public PXFlowControllerInstance(KBModel model)
        {
            // Starts in the model's root module; LoadFrom(PatternInstance) replaces it with the
            // instance's own module.
            m_Model = model;
            m_Module = model.RootModule;

            Initialize();
        }

        public PXFlowControllerInstance(PatternInstance instance) 
            : this(instance.Model)
        {
            LoadFrom(instance);
        }

        /// <summary>
        /// Resets the settings to their defaults and replaces the levels collection with an empty
        /// one, dropping any levels held before. Each call subscribes the handler on the new
        /// collection, and that handler is what gives every added level its parent.
        /// </summary>
        public void Initialize()
        {
            m_ElementName = "<Unknown>";
            m_Dummy = "";
            m_IsDummyDefault = true;
            m_TemplatesGroup = "<default>";
            m_IsTemplatesGroupDefault = true;
            m_Levels = new BaseCollection<LevelElement>();
            m_Levels.ItemAdded += Levels_ItemAdded;
        }

        #endregion

        #region Public Properties

        public KBModel Model
        {
            get { return m_Model; }
        }

        public Module Module
        {
            get { return m_Module; }
        }

        public int Id
        {
            get
            {
                return m_Id;
            }
        }

        public String Name
        {
            get { return m_Name; }
            internal set { m_Name = value; }
        }


        public KBObject ParentObject
        {
            get
            {
                return m_ParentObject;
            }
            private set
            {
                m_ParentObject = value;
            }
        }

        PXFlowControllerInstance IPXFlowControllerInstanceElement.Instance
        {
            get
            {
                return this;
            }
        }

        IPXFlowControllerInstanceElement IPXFlowControllerInstanceElement.Parent
        {
            get
            {
                return null;
            }
        }

        internal string ElementName
        {
            get
            {
                return m_ElementName;
            }
        }

        public String Dummy
        {
            get { return m_Dummy; }
            // Any assignment, even of the current value, marks the setting as explicit, so SaveTo
            // will write it.
            set
            {
                m_Dummy = value;
                m_IsDummyDefault = false;
            }
        }

        public String TemplatesGroup
        {
            get { return m_TemplatesGroup; }
            set
            {
                m_TemplatesGroup = value;
                m_IsTemplatesGroupDefault = false;
            }
        }

        public IBaseCollection<LevelElement> Levels
        {
            get { return m_Levels; }
        }

        /// <summary>
        /// Adds an empty level; the ItemAdded handler then sets its parent to this instance.
        /// </summary>
        public LevelElement AddLevel()
        {
            LevelElement e = new LevelElement();
            m_Levels.Add(e);
            return e;
        }

        /// <summary>
        /// Runs for every level added through Levels, whether by AddLevel, LoadFrom or Clone.
        /// </summary>
        void Levels_ItemAdded(object sender, CollectionItemEventArgs<LevelElement> e)
        {
            e.Data.Parent = this;
        }

        #endregion

        #region Serialization

        #region Load

        /// <summary>
        /// Initialize runs here and again inside the element overload, so loading always starts
        /// from empty levels. The parent object is assigned after the children are read.
        /// </summary>
        private void LoadFrom(PatternInstance instance)
        {
            Initialize();

            m_Id = instance.Id;
            m_Name = instance.Name;
            m_Module = instance.Module;

            LoadFrom(instance.PatternPart.RootElement);
            ParentObject = instance.KBObject;
        }

        public void SaveTo(PatternInstance instance)
        {
            SaveTo(instance.PatternPart.RootElement);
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
        /// Loads settings and levels from an element of type "Instance" and throws for any other
        /// type. Children other than "level" are ignored; each level reads its own subtree and is
        /// added in element order.
        /// </summary>
        internal void LoadFrom(PatternInstanceElement element)
        {
            InternalPath = element.InternalPath;
        
            if (element == null)
                throw new ArgumentNullException("element");

            if (element.Type != "Instance")
                throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Instance"));

            Initialize();

            m_ElementName = element.Name;

            // Load attributtes
            m_Dummy = element.Attributes.GetPropertyValue<String>("dummy");
            // The default flags come from the stored attributes, so a value missing from storage
            // stays default and is not written back.
            m_IsDummyDefault = element.Attributes.IsPropertyDefault("dummy");
            m_TemplatesGroup = element.Attributes.GetPropertyValue<String>("templatesGroup");
            m_IsTemplatesGroupDefault = element.Attributes.IsPropertyDefault("templatesGroup");

            // Load children
            foreach (PatternInstanceElement ch in element.Children)
            {
                switch (ch.Name)
                {
                    case "level":
                        LevelElement lvLevel = new LevelElement();
                        lvLevel.LoadFrom(ch);
                        this.Levels.Add(lvLevel);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Rebuilds the element from scratch. After Initialize, only non-default settings and one
        /// "level" child per level, in list order, are written.
        /// </summary>
        internal void SaveTo(PatternInstanceElement element)
        {
            if (element == null)
                throw new ArgumentNullException("element");

            if (element.Type != "Instance")
                throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Instance"));

            // Initialize
            element.Initialize();

            // Tell the element not to reload next time it's opened, because it's being
            // serialized as we speak.

            element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

            // Save attributes
            SaveAttribute(element, "dummy", m_Dummy, m_IsDummyDefault);
            SaveAttribute(element, "templatesGroup", m_TemplatesGroup, m_IsTemplatesGroupDefault);

            // Save children
            if (m_Levels != null)
            {
                PatternInstanceElement levelElement;
                foreach (LevelElement e in Levels)
                {
                    levelElement = element.Children.AddNewElement("level");
                    e.SaveTo(levelElement);
                }
            }

            // The path is read after saving, so it reflects the element just written.
            InternalPath = element.InternalPath;

            // Cleared only after all attributes and children have been written.
            element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
        }

        /// <summary>
        /// Writes nothing for a default or null value, so reading the element back sees that
        /// property as default.
        /// </summary>
        private static void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
        {
            if (!isAttDefault && attValue != null)
            {
                element.Attributes[attName] = attValue;
            }
        }

        #endregion

        #region Clone

        /// <summary>
        /// Copies the settings and deep-copies each level through its own Clone. Id, name, parent
        /// object and pattern instance are not copied, and the clone starts in the model's root
        /// module. Because the settings go through their setters, the clone treats both as
        /// explicitly set.
        /// </summary>
        public PXFlowControllerInstance Clone()
        {
            PXFlowControllerInstance lvResult = new PXFlowControllerInstance(Model);

            lvResult.Dummy = Dummy;
            lvResult.TemplatesGroup = TemplatesGroup;

            foreach (LevelElement e in Levels)
            {
                lvResult.Levels.Add(e.Clone());
            }

            return lvResult;
        }

        IPXFlowControllerInstanceElement IPXFlowControllerInstanceElement.Clone()
        {
            return Clone();
        }

        #endregion

        #region GetElement<IPatternInstanceElement>

        /// <summary>
        /// Resolves an element to its object in this model. Example: the internal path
        /// "/instance/level[2]" splits into "instance" and "level[2]"; the first segment must be
        /// "instance" and is dropped, and the rest is passed to the second level. A null result is
        /// returned as null, while a result of another type throws.
        /// </summary>
        public TElement GetElement<TElement>(PatternInstanceElement element) where TElement : class
        {
            if (element == null)
                throw new ArgumentNullException("element");

            string path = element.InternalPath;
            List<string> pathSegments = new List<string>(path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries));

            if ((pathSegments.Count < 1) || (pathSegments[0] != "instance"))
                throw new PatternInstanceException(String.Format("Element with path {0} not found in instance", element.Path));

            pathSegments.RemoveAt(0);

            object result = GetElement(pathSegments);
            if ((result != null) && !(result is TElement))
                throw new PatternInstanceException(String.Format("Element with path {0} is not of type {1}", path, typeof(TElement).FullName));

            return (TElement)result;
        }

        /// <summary>
        /// Splits a segment such as "level[3]" into the name "level" and the zero-based index 2.
        /// Without a bracket the index is 0, and "level[0]" gives -1, which GetElement treats as
        /// not found. An index too large for an int fails TryParse, which leaves 0.
        /// </summary>
        internal static void ParseChildPath(string childPath, out string childName, out int childIndex)
        {
            Match result = ms_Regex.Match(childPath);

            childName = childPath;
            if (result.Groups["name"].Length > 0)
                childName = result.Groups["name"].Value;

            childIndex = 0;
            if ((result.Groups["index"].Length > 0) &&
                Int32.TryParse(result.Groups["index"].Value, out childIndex))
            {
                childIndex = childIndex - 1;
            }
        }

        /// <summary>
        /// Consumes the first segment and passes the rest on, so the caller's list shrinks as the
        /// walk goes down; an empty list means this instance itself. Only "level" is a known child
        /// here. An out-of-range index returns null, and any other name throws.
        /// </summary>
        internal object GetElement(List<string> path)
        {
            if (path.Count == 0)
                return this;

            string childName;
            int childIndex;
            ParseChildPath(path[0], out childName, out childIndex);

            path.RemoveAt(0);

            switch (childName)
            {
                case "level":
                    if (Levels != null && (childIndex >= 0) && (childIndex < Levels.Count))
                        return Levels[childIndex].GetElement(path);
                    return null;
            }

            throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName, GetType()));
        }

        #endregion

        #region ToString

        public override string ToString()
        {
            return "PXTools Flow Controller Instance";
        }

        #endregion

        #endregion

        #region Cache


        /// <summary>
        /// Returns the model cached on the instance when there is one, so repeated calls share one
        /// object until the instance changes. Otherwise it builds the model, records the instance,
        /// subscribes to InstanceChanged and stores the model silently under the cache key. The
        /// license check runs before anything else.
        /// </summary>
        public static PXFlowControllerInstance Load(PatternInstance instance)
        {
            License.CheckLicense(false, instance.Model);
            
            if (instance == null)
                throw new ArgumentNullException("instance");

            PXFlowControllerInstance lvInstance = instance.GetPropertyValue<PXFlowControllerInstance>(k_CacheProperty);
            if (lvInstance != null)
                return lvInstance;

            PXFlowControllerInstance designer = new PXFlowControllerInstance(instance);
            designer.PatternInstance = instance;

            instance.PatternPart.InstanceChanged += designer.AssociatedInstance_InstanceChanged;
            instance.SilentSetPropertyValue(k_CacheProperty, designer);
            return designer;
        }

        /// <summary>
        /// On the first change, unsubscribes itself and clears the cache, so the next Load builds a
        /// fresh model from the changed instance.
        /// </summary>
        void AssociatedInstance_InstanceChanged(object sender, InstanceChangedEventArgs args)
        {
            args.Instance.PatternPart.InstanceChanged -= AssociatedInstance_InstanceChanged;
            args.Instance.ResetProperty(k_CacheProperty);
        }

        public PatternInstance PatternInstance
        {
            get { return m_PatternInstace; }
            set { m_PatternInstace = value; }
        }
        
        #endregion

        /// <summary>
        /// Captures a word-character name and an optional decimal index in square brackets. Every
        /// part may match empty, so Match always succeeds.
        /// </summary>
        private static Regex ms_Regex = new Regex(@"(?<name>\w*)(\[(?<index>[0-9]+)\])?");
    }
}
