using System;
using System.Collections.Generic;
using System.Linq;
using Artech.Common.Diagnostics;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Properties;
using Artech.Packages.Patterns;
using Artech.Common.Helpers;
using System.Text.RegularExpressions;
using Artech.Common.Collections;

using Artech.Udm.Framework;
using Artech.Architecture.Common.Objects;

using SyriVia.Patterns.PXTools.License;

namespace SyriVia.Patterns.PXParameterRequest
{
	public class PXParameterRequestInstance : IPXParameterRequestInstanceElement
	{
		#region Static members
        private const string k_CacheProperty = "PXParameterRequestInstance-Object";
        #endregion

        #region SecurityContextValue class
        public static class SecurityContextValue
        {
	        /// <summary>
	        /// Default value. Starting in version 2.0 the default value is Enabled
	        /// </summary>
	        public const string Default = "<default>";

	        /// <summary>
	        /// Enabled value
	        /// </summary>
	        public const string Enabled = "Enabled";

	        /// <summary>
	        /// Disabled value
	        /// </summary>
	        public const string Disabled = "Disabled";
        }
        #endregion

        #region Underlying objects

        readonly KBModel m_Model;
        Module m_Module;
        int m_Id;
        string m_Name;
         
        #endregion

        #region Core element properties

        /// <summary>Gets or sets the element name</summary>
        protected string m_ElementName;

        private string m_SecurityContext;
        private bool m_IsSecurityContextDefault;
        /// <summary>
		/// Gets or sets the SecurityContext of the element
		/// </summary>
		/// <value>One of the <see cref="SecurityContextValue"/> enumeration values.</value>
		public string SecurityContext
		{
			get { return m_SecurityContext; }
			set { m_SecurityContext = value; m_IsSecurityContextDefault = false; }
		}

		private string m_TemplatesGroup;
        private bool m_IsTemplatesGroupDefault;
        /// <summary>
		/// Gets or sets the TemplatesGroup of the element
		/// </summary>
		public string TemplatesGroup
		{
            get { return m_TemplatesGroup; }
            set { m_TemplatesGroup = value; m_IsTemplatesGroupDefault = false; }
		}

        private BaseCollection<LevelElement> m_Levels;
		/// <summary>
		/// Gets the Level child elements
		/// </summary>
		public IBaseCollection <LevelElement> Levels
		{
			get { return m_Levels; }
		}

        private GXCategoriesElement m_Categories;
        /// <summary>
		/// Gets or sets the Categories child element
		/// </summary>
		public GXCategoriesElement Categories
		{
			get { return m_Categories; }
			set { m_Categories = value; m_Categories.Parent = this; }
		}

        private DocumentationElement m_Documentation;
		/// <summary>
		/// Gets the Documentation child element
		/// </summary>
		public DocumentationElement Documentation
		{
			get { return m_Documentation;  }
		}

		#endregion

		#region Core element methods

		/// <summary>
        /// Adds a Level child element
        /// </summary>
		/// <returns>The newly added element.</returns>
		public LevelElement AddLevel()
		{
            LevelElement result = new LevelElement();
            m_Levels.Add(result);
			return result;
		}

        void Levels_ItemAdded(object sender, CollectionItemEventArgs<LevelElement> e)
        {
            e.Data.Parent = this;
        }

		/// <summary>
        /// Adds a DocumentationContent child element
        /// </summary>
		/// <returns>The newly added element.</returns>
		public DocumentationContentElement AddDocumentationContent()
		{
			DocumentationContentElement result = new DocumentationContentElement();
            m_Documentation.Add(result);
			return result;
		}

        /// <summary>
        /// Loads the element from a PatternInstance
        /// </summary>
        /// <param name="instance">The PatternInstance where to load the data from</param>
        void LoadFrom(PatternInstance instance)
        {
            Initialize();

			m_Id = instance.Id;
            m_Name = instance.Name;
            m_Module = instance.Module;
			// Reads the settings, levels, categories and documentation from the root element; that
			// method calls Initialize again, so the Id, Name and Module set just above are kept
			// but any element data set earlier is dropped.
			LoadFrom(instance.PatternPart.RootElement);
            ParentObject = instance.KBObject;
        }

        /// <summary>
		/// Saves the element to a PatternInstance
		/// </summary>
		/// <param name="instance">The PatternInstance where to save the data</param>
		public void SaveTo(PatternInstance instance)
		{
			SaveTo(instance.PatternPart.RootElement);
		}

        #endregion
        #region Properties of the PatternInstanceElement class

        private string m_InternalPath;
        /// <summary>
        /// Gets the path of the element
        /// </summary>
        /// <value>The path of the element</value>
        /// <remarks>
        /// <para>The element's path has the form "node1/node2/.../nodeN".</para>
        /// <para>When the element instance is an element which has not been cached it has the same name as the element.</para>
        /// </remarks>
        public string InternalPath
        {
            get { return m_InternalPath; }
            internal set
            {
                m_InternalPath = value;
            }
        }

        #endregion

        #region Load and Save utility routines

        /// <summary>
		/// Load this Element from a PatternInstanceElement
		/// </summary>
		/// <param name="element">The PatternInstanceElement where to load the data from</param>
		internal void LoadFrom(PatternInstanceElement element)
		{
			if (element == null)
                throw new ArgumentNullException("element");

            this.InternalPath = element.InternalPath;

			if (element.Type != "Instance")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Instance"));

			// Resets all fields before children are read, so loading into an element that already
			// holds data replaces its levels and documentation instead of appending to them.
			Initialize();
			// Load core element optional properties
			m_ElementName = element.Name;
			{
				// The default flag is kept next to the value so that SaveTo writes back only
				// values that were set explicitly; a stored value equal to the default is still
				// written if it was set.
				m_SecurityContext = element.Attributes.GetPropertyValue<string>("securityContext"); m_IsSecurityContextDefault = element.Attributes.IsPropertyDefault("securityContext");;
			}
			{
				m_TemplatesGroup = element.Attributes.GetPropertyValue<string>("templatesGroup"); m_IsTemplatesGroupDefault = element.Attributes.IsPropertyDefault("templatesGroup");;
			}
			// Load core element child blocks
			foreach (PatternInstanceElement child in element.Children)
			{
				// Child names other than level, categories and documentation are skipped without
				// error. A second categories child replaces the first, while every level and
				// documentation content child is appended in document order.
				switch (child.Name)
				{
				case "level":
					LevelElement levelChild = new LevelElement();
					levelChild.LoadFrom(child);
					// Adding through Levels raises ItemAdded, which sets the level's Parent to
					// this instance.
					this.Levels.Add(levelChild);
					break;
				case "categories":
					GXCategoriesElement categoriesChild = new GXCategoriesElement();
					categoriesChild.LoadFrom(child);
					this.Categories = categoriesChild;
					break;

                case "documentation":
			        foreach (PatternInstanceElement contentChild in child.Children)
					{
						DocumentationContentElement docChild = new DocumentationContentElement();
						docChild.LoadFrom(contentChild);
						this.Documentation.Add(docChild);
					}
                    break;
				}
			}
		}

		/// <summary>
		/// Saves this element to a PatternInstanceElement
		/// </summary>
		/// <param name="element">The PatternInstanceElement in which to store the data</param>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "Instance")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Instance"));

			// The target element is cleared first, so SaveTo rewrites the whole subtree rather
			// than merging with what was there.
			element.Initialize();

            // Avoid firing events for default values
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			// Serialize core element optional properties
            SaveAttribute(element, "securityContext", m_SecurityContext, m_IsSecurityContextDefault);
            SaveAttribute(element, "templatesGroup", m_TemplatesGroup, m_IsTemplatesGroupDefault);


			// Serialize core element child blocks
			if(m_Levels != null)
			{
				foreach (LevelElement child in this.Levels)
				{
					PatternInstanceElement childElement = element.Children.AddNewElement("level");
					child.SaveTo(childElement);
				}
			}
			if (m_Categories != null)
			{
				PatternInstanceElement childElement = element.Children.AddNewElement("categories");
				m_Categories.SaveTo(childElement);
			}

            if (m_Documentation != null)
            {
                // The documentation node is created only when there is at least one content child,
                // so an empty documentation list leaves no empty node behind. The loop below looks
                // that node up by name, and runs only when the node exists.
                if (m_Documentation.Count > 0 )
                    element.Children.AddNewElement("documentation");
                foreach (DocumentationContentElement child in this.Documentation)
                {
                	PatternInstanceElement childElement = element.Children["documentation"].Children.AddNewElement("content");
                    child.SaveTo(childElement);
                }
            }

			// The path is read after the element has been filled, so InternalPath matches the
			// element just written.
			this.InternalPath = element.InternalPath;

			// Allow events after serialization
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");

		}

		private static void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if(!isAttDefault && attValue != null)
				element.Attributes[attName] = attValue;
		}
        #endregion

        #region Object initialization

        /// <summary>
		/// Initializes a new instance of the <see cref="PXParameterRequestInstance"/> class.
		/// </summary>
		/// <param name="model">The model where the parent object for this instance belongs</param>
        public PXParameterRequestInstance(KBModel model)
        {
            m_Model = model;
            m_Module = model.RootModule;
            Initialize();
        }

        /// <summary>
		/// Initializes a new instance of the <see cref="PXParameterRequestInstance"/> class.
		/// </summary>
		/// <param name="instance">Pattern instance where to load the object data from</param>
        public PXParameterRequestInstance(PatternInstance instance)
            : this(instance.Model)
        {
            LoadFrom(instance);
        }

		/// <summary>
		/// Initializes the values of the properties of this element
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
            {
                // The default security context is Enabled rather than the "<default>" marker, in
                // line with the SecurityContextValue summary.
                m_SecurityContext = "Enabled"; m_IsSecurityContextDefault = true;
            }
            {
                m_TemplatesGroup = "<default>"; m_IsTemplatesGroupDefault = true;
            }
            {
                m_Levels = new BaseCollection<LevelElement>();
                // Every level added, whether from LoadFrom, AddLevel or Clone, gets its Parent set
                // through this handler. Because Initialize builds a new collection, the handler
                // has to be attached again each time.
                m_Levels.ItemAdded += Levels_ItemAdded;
            }
            {
                m_Categories = null;
            }
            {
                m_Documentation = new DocumentationElement();
                m_Documentation.Parent = this;
                m_Documentation.ElementName = "documentation";
            }
		}

		/// <summary>
        /// Creates a new <see cref="PXParameterRequestInstance"/> that is a copy of the current instance
		/// </summary>
		/// <returns>A new <see cref="PXParameterRequestInstance"/> that is a copy of this instance</returns>
		public PXParameterRequestInstance Clone()
		{
			// The copy gets the model's root module and no Id, Name, PatternInstance or
			// ParentObject. Setting properties through their setters marks them as non-default, so
			// the copy will save both attributes even if the source held defaults.
			PXParameterRequestInstance other = new PXParameterRequestInstance(Model);

			{
				other.SecurityContext = this.SecurityContext;
			}
			{
				other.TemplatesGroup = this.TemplatesGroup;
			}
			foreach (LevelElement levelChild in this.Levels)
				other.Levels.Add(levelChild.Clone());
			if (this.Categories != null)
				other.Categories = this.Categories.Clone();
			foreach (DocumentationContentElement documentationChild in this.Documentation)
				other.Documentation.Add(documentationChild.Clone());

			return other;
		}

		IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Clone()
		{
			return Clone();
		}

		#endregion

		#region Get element from pattern instance methods

		/// <summary>
        /// Get the strongly typed element in this part corresponding to a node in the internal <see cref="PatternInstance"/>.
		/// This routine is mostly intended for internal use. It allows convenient access to the corresponding element when
		/// seeing a single element of the <see cref="PatternInstance"/>
		/// </summary>
		/// <typeparam name="TElement">The type of the Element</typeparam>
		/// <param name="element">The <see cref="PatternInstanceElement"/>.</param>
		public TElement GetElement<TElement>(PatternInstanceElement element)
			where TElement : class
		{
			if (element == null)
				throw new ArgumentNullException("element");

			string path = element.InternalPath;
			// Empty segments are dropped, so a leading or doubled slash does not matter. For
			// example "instance/level[2]/x" becomes ["instance", "level[2]", "x"], and the first
			// segment must be "instance".
			List<string> pathElements = new List<string>(path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries));
			if (pathElements.Count < 1 || pathElements[0] != "instance")
				throw new PatternInstanceException(string.Format("Element with path {0} not found in instance", element.Path));

			pathElements.RemoveAt(0);

			object result = GetElement(pathElements);

			// A null result is passed through, so a path to a missing level, categories or
			// documentation content returns null rather than throwing.
			if (result != null && !(result is TElement))
				throw new PatternInstanceException(string.Format("Element with path {0} is not of type {1}", path, typeof(TElement).FullName));

			return (TElement)result;
		}

        /// <summary>
        /// The name group accepts word characters only, and the index is an optional bracketed
        /// number.
        /// </summary>
        static Regex ms_Regex = new Regex(@"(?<name>\w*)(\[(?<index>[0-9]+)\])?");

        internal static void ParseChildPath(string childPath, out string childName, out int childIndex)
        {
            Match m = ms_Regex.Match(childPath);

            // If the regex captures no name, the whole segment is used as the name, and it then
            // fails the switch in GetElement.
            childName = childPath;
            if (m.Groups["name"].Length > 0)
                childName = m.Groups["name"].Value;

            childIndex = 0;
            if (m.Groups["index"].Length > 0)
            {
                if (int.TryParse(m.Groups["index"].Value, out childIndex))
                {
                    // Path indices start at 1 and are turned into 0-based list positions:
                    // "level[2]" gives index 1. A segment with no index gives 0, so "level" means
                    // the first level. "level[0]" gives -1, which GetElement treats as out of
                    // range and answers with null.
                    childIndex = childIndex - 1;
                }
            }
        }

        /// <summary>
        /// Consumes the path list as it descends, so the caller's list is changed. An empty path
        /// resolves to this element.
        /// </summary>
        internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
				return this;

			string child;
			int childIndex;

			ParseChildPath(path[0], out child, out childIndex);
			path.RemoveAt(0);

			switch (child)
			{
			case "level":
				if (this.Levels != null && childIndex >= 0 && childIndex < this.Levels.Count)
					return this.Levels[childIndex].GetElement(path);
				return null;
			case "categories":
				if (this.Categories != null)
					return this.Categories.GetElement(path);
				return null;
            case "documentation":
                // "documentation" on its own resolves to the documentation element. A further
                // segment must be "content", optionally indexed, and the rest of the path is
                // resolved in that content element.
                if (path.Count != 0)
                {
                    string childchild;
                    int childchildIndex;
                    ParseChildPath(path[0], out childchild, out childchildIndex);
                    if (childchild != "content")
                        throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", child + "/" + childchild, GetType()));
                    path.RemoveAt(0);

                    if (this.Documentation != null && childchildIndex >= 0 && childchildIndex < this.Documentation.Count)
                        return this.Documentation[childchildIndex].GetElement(path);
                    else
                        return null;
                }

                return Documentation;
			}

			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", child, GetType()));
		}

        #endregion

        #region PatternInstanceElement implementation

        /// <summary>
		/// Get a string representation of this object
		/// </summary>
		/// <returns>A string that represents the object</returns>
        public override string ToString()
        {
            return "Parameter Request Pattern Instance";
        }
        #endregion


        /// <summary>
        /// Loads an object of this type from a <see cref="PatternInstance"/>
        /// </summary>
        /// <param name="instance">Pattern instance where to load the object data from</param>
        public static PXParameterRequestInstance Load(PatternInstance instance)
        {
            if (instance == null)
                throw new ArgumentNullException("instance");

            // The licence check runs on every call, including cache hits, before the cached object
            // is read. FastLoad skips it and always builds a fresh, uncached object.
            PXTools.License.License.CheckLicense(false, instance.Model);

            // The loaded object is cached on the PatternInstance itself, so repeated Load calls
            // return the same object until the instance changes.
            PXParameterRequestInstance pxInstance = instance.GetPropertyValue<PXParameterRequestInstance>(k_CacheProperty);
            if (pxInstance != null)
                return pxInstance;

            pxInstance = new PXParameterRequestInstance(instance);
            pxInstance.Prepare();
            pxInstance.PatternInstance = instance;

            // The handler is attached before the object is cached, so any change to the instance
            // clears the cache and the next Load re-reads it.
            instance.PatternPart.InstanceChanged += new EventHandler<InstanceChangedEventArgs>(pxInstance.AssociatedInstance_InstanceChanged);
            instance.SilentSetPropertyValue(k_CacheProperty, pxInstance);

            return pxInstance;
        }

        public static PXParameterRequestInstance FastLoad(PatternInstance instance)
        {
            if (instance == null)
                throw new ArgumentNullException("instance");

			return new PXParameterRequestInstance(instance) { PatternInstance = instance };
        }

        void AssociatedInstance_InstanceChanged(object sender, InstanceChangedEventArgs args)
        {
            args.Instance.PatternPart.InstanceChanged -= AssociatedInstance_InstanceChanged;
            args.Instance.ResetProperty(k_CacheProperty);
        }

        #region General accesors
        public PXParameterRequestSettings Settings
        {
            get { return PXParameterRequestSettings.Get(Model); }
        }


        #endregion

        #region Preprocessing

        bool m_Prepared = false;

        void Prepare()
        {
            if (!m_Prepared)
            {
                m_Prepared = true;
            }
        }

        void ImplementAction(ActionElement action)
        {
        }

        #endregion

        #region PatternInstanceElement overrides

        public PatternInstance PatternInstance
        {
            get { return m_PatternInstance; }
            set { m_PatternInstance = value; }
        }

        private PatternInstance m_PatternInstance;
        #endregion

        #region Model objects accessors
        public KBModel Model
        {
            get { return m_Model; }
        }

        public Module Module
        {
            get { return m_Module; }
        }

        public Folder ParentFolder
        {
            get
            {
                KBObject parent = m_PatternInstance.Parent;
                // Walks up the parent chain until it reaches a Folder.
                while (!(parent is Folder))
                    parent = parent.Parent;
                return (Folder)parent;
            }
        }

        public int Id
        {
            get { return m_Id; }
        }

        public string Name
        {
            get { return m_Name; }
            internal set { m_Name = value; }
        }

        public KBObject ParentObject
        {
            get { return m_ParentObject; }
            private set { m_ParentObject = value; }
        }
        private KBObject m_ParentObject;

        #endregion

        #region IPatternElement Members

        PXParameterRequestInstance IPXParameterRequestInstanceElement.Instance
        {
            get { return this; }
        }

        IPXParameterRequestInstanceElement IPXParameterRequestInstanceElement.Parent
        {
            get { return null; }
        }

        internal string ElementName
        {
        	get { return this.m_ElementName; }
        }

        #endregion

    }
}
