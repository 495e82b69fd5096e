using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Artech.Common.Collections;
using Artech.Architecture.Common.Objects;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;

namespace SyriVia.Patterns.PXComposer
{
	/// <summary>
	/// Typed view of a PXComposer pattern instance: the root "Instance" element with its levels,
	/// categories and documentation.
	/// </summary>
	public class PXComposerInstance : IPXComposerInstanceElement
	{
		/// <summary>
		/// Property key under which the typed object is cached on the pattern instance.
		/// </summary>
		private const string k_CacheProperty = "PXComposerInstance-Object";

		#region Fields

		readonly KBModel m_Model;

		private string m_SecurityContext;
		private bool m_IsSecurityContextDefault;
		private string m_TemplatesGroup;
		private bool m_IsTemplatesGroupDefault;
		private BaseCollection<LevelElement> m_Levels;
		private GXCategoriesElement m_Categories;
		private DocumentationElement m_Documentation;
		private string m_InternalPath;
		private PatternInstance m_PatternInstance;

		#endregion

		#region Constructors

		public PXComposerInstance(KBModel model)
		{
			m_Model = model;
			Initialize();
		}

		public PXComposerInstance(PatternInstance instance)
			: this(instance.Model)
		{
			// The pattern instance is stored only here; ParentFolder needs it, so an instance
			// built from a model alone, or by Clone, cannot use ParentFolder.
			LoadFrom(instance);
			m_PatternInstance = instance;
		}

		public void Initialize()
		{
			// The "<default>" texts stay unwritten by SaveTo while their default flags are set.
			m_SecurityContext = "<default>";
			m_IsSecurityContextDefault = true;
			m_TemplatesGroup = "<default>";
			m_IsTemplatesGroupDefault = true;
			m_Levels = new BaseCollection<LevelElement>();
			// Every level added, by LoadFrom or Clone, gets this instance as its parent.
			m_Levels.ItemAdded += Levels_ItemAdded;
			// Categories stay null until a "categories" child is loaded or a value is assigned;
			// SaveTo, Clone and GetElement check for null.
			m_Categories = null;
			m_Documentation = new DocumentationElement();
			m_Documentation.Parent = this;
			m_Documentation.ElementName = "documentation";
		}

		#endregion

		#region Properties

		public string SecurityContext
		{
			get { return m_SecurityContext; }
			set { m_SecurityContext = value; m_IsSecurityContextDefault = false; }
		}

		public string TemplatesGroup
		{
			get { return m_TemplatesGroup; }
			set { m_TemplatesGroup = value; m_IsTemplatesGroupDefault = false; }
		}

		public IBaseCollection<LevelElement> Levels
		{
			get { return m_Levels; }
		}

		public GXCategoriesElement Categories
		{
			get { return m_Categories; }
			// A null value throws here, when its Parent is set.
			set { m_Categories = value; m_Categories.Parent = this; }
		}

		public DocumentationElement Documentation
		{
			get { return m_Documentation; }
		}

		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}

		public KBModel Model
		{
			get { return m_Model; }
		}

		/// <summary>
		/// The folder the instance lives in: its parent chain is walked up to the first folder.
		/// </summary>
		public Folder ParentFolder
		{
			get
			{
				KBObject parent = m_PatternInstance.Parent;
				// Needs a Folder somewhere up the parent chain; reaching a null parent first
				// throws.
				while (!(parent is Folder))
					parent = parent.Parent;
				return (Folder)parent;
			}
		}

		public PXComposerSettings Settings
		{
			get { return PXComposerSettings.Get(Model); }
		}

		PXComposerInstance IPXComposerInstanceElement.Instance
		{
			get { return this; }
		}

		IPXComposerInstanceElement IPXComposerInstanceElement.Parent
		{
			get { return null; }
		}
		#endregion

		#region Methods

		void Levels_ItemAdded(object sender, CollectionItemEventArgs<LevelElement> e)
		{
			e.Data.Parent = this;
		}

		/// <summary>
		/// Loads the typed instance once per pattern instance; any change to the instance drops
		/// the cached object, so the next Load reads it again.
		/// </summary>
		public static PXComposerInstance Load(PatternInstance instance)
		{
			if (instance == null)
				throw new ArgumentNullException("instance");

			PXComposerInstance pxInstance = instance.GetPropertyValue<PXComposerInstance>(k_CacheProperty);
			if (pxInstance != null)
				return pxInstance;

			pxInstance = new PXComposerInstance(instance);
			// The handler is attached before caching; it detaches itself and drops the cache on
			// the first change, so each cached object reacts to one change only.
			instance.PatternPart.InstanceChanged += new EventHandler<InstanceChangedEventArgs>(pxInstance.AssociatedInstance_InstanceChanged);
			instance.SilentSetPropertyValue(k_CacheProperty, pxInstance);
			return pxInstance;
		}

		void AssociatedInstance_InstanceChanged(object sender, InstanceChangedEventArgs args)
		{
			args.Instance.PatternPart.InstanceChanged -= AssociatedInstance_InstanceChanged;
			// After this the next Load builds a new object; references to the old one keep the old
			// state.
			args.Instance.ResetProperty(k_CacheProperty);
		}

		void LoadFrom(PatternInstance instance)
		{
			Initialize();
			LoadFrom(instance.PatternPart.RootElement);
		}

		public void SaveTo(PatternInstance instance)
		{
			SaveTo(instance.PatternPart.RootElement);
		}

		internal void LoadFrom(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			// InternalPath is taken before the type check, so a wrong type throws after it has
			// changed.
			InternalPath = element.InternalPath;
			if (element.Type != "Instance")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Instance"));

			Initialize();
			m_SecurityContext = element.Attributes.GetPropertyValue<string>("securityContext");
			m_IsSecurityContextDefault = element.Attributes.IsPropertyDefault("securityContext");
			m_TemplatesGroup = element.Attributes.GetPropertyValue<string>("templatesGroup");
			m_IsTemplatesGroupDefault = element.Attributes.IsPropertyDefault("templatesGroup");

			foreach (PatternInstanceElement child in element.Children)
			{
				switch (child.Name)
				{
					case "level":
						LevelElement level = new LevelElement();
						level.LoadFrom(child);
						Levels.Add(level);
						break;
					case "categories":
						GXCategoriesElement categories = new GXCategoriesElement();
						categories.LoadFrom(child);
						// If several "categories" children exist, the last one read is kept.
						Categories = categories;
						break;
					case "documentation":
						foreach (PatternInstanceElement content in child.Children)
						{
							DocumentationContentElement doc = new DocumentationContentElement();
							doc.LoadFrom(content);
							Documentation.Add(doc);
						}
						break;
				}
			}
		}

		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			if (element.Type != "Instance")
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Instance"));

			element.Initialize();
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);
			SaveAttribute(element, "securityContext", m_SecurityContext, m_IsSecurityContextDefault);
			SaveAttribute(element, "templatesGroup", m_TemplatesGroup, m_IsTemplatesGroupDefault);

			// Levels, then categories, then documentation; "level[n]" paths stay stable across a
			// save and reload.
			foreach (LevelElement level in Levels)
				level.SaveTo(element.Children.AddNewElement("level"));
			if (m_Categories != null)
				m_Categories.SaveTo(element.Children.AddNewElement("categories"));
			if (m_Documentation.Count > 0)
				element.Children.AddNewElement("documentation");
			foreach (DocumentationContentElement content in Documentation)
				content.SaveTo(element.Children["documentation"].Children.AddNewElement("content"));

			InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		private static void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
				element.Attributes[attName] = attValue;
		}

		public PXComposerInstance Clone()
		{
			// The clone is built from the model only, so it has no pattern instance and its
			// InternalPath is not set.
			PXComposerInstance other = new PXComposerInstance(Model);
			other.SecurityContext = SecurityContext;
			other.TemplatesGroup = TemplatesGroup;
			foreach (LevelElement level in Levels)
				other.Levels.Add(level.Clone());
			if (Categories != null)
				other.Categories = Categories.Clone();
			foreach (DocumentationContentElement content in Documentation)
				other.Documentation.Add(content.Clone());
			return other;
		}

		IPXComposerInstanceElement IPXComposerInstanceElement.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// The typed element for a node of the pattern instance, found by the node's path
		/// ("instance/level[2]/..."). A path to a missing child gives null.
		/// </summary>
		public TElement GetElement<TElement>(PatternInstanceElement element)
			where TElement : class
		{
			if (element == null)
				throw new ArgumentNullException("element");

			string path = element.InternalPath;
			// Empty segments are dropped: "instance/level[2]/filter" and
			// "/instance//level[2]/filter/" both give "instance", "level[2]", "filter".
			List<string> pathElements = new List<string>(path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries));
			// The first segment must be exactly "instance"; an empty path throws.
			if (pathElements.Count < 1 || pathElements[0] != "instance")
				throw new PatternInstanceException(string.Format("Element with path {0} not found in instance", path));
			pathElements.RemoveAt(0);

			object result = GetElement(pathElements);
			// A null result is returned as null for any TElement; only a non-null object of
			// another type throws.
			if (result != null && !(result is TElement))
				throw new PatternInstanceException(string.Format("Element with path {0} is not of type {1}", path, typeof(TElement).FullName));
			return (TElement)result;
		}

		static Regex ms_Regex = new Regex(@"(?<name>\w*)(\[(?<index>[0-9]+)\])?");

		/// <summary>
		/// Splits a path segment "name[n]" into its name and a 0-based index (no index gives 0).
		/// </summary>
		internal static void ParseChildPath(string childPath, out string childName, out int childIndex)
		{
			// "level[2]" gives "level" and 1, "level" gives "level" and 0, and "level[0]" gives
			// -1, which every range check turns into null.
			Match m = ms_Regex.Match(childPath);
			childName = childPath;
			// The match is not anchored; a segment starting with a non-word character gives an
			// empty name, so the whole segment is kept as the name.
			if (m.Groups["name"].Length > 0)
				childName = m.Groups["name"].Value;
			childIndex = 0;
			// An index too large for an int fails TryParse, which leaves 0, so the first child is
			// chosen.
			if (m.Groups["index"].Length > 0 && int.TryParse(m.Groups["index"].Value, out childIndex))
				childIndex = childIndex - 1;
		}

		internal object GetElement(List<string> path)
		{
			// An empty path means the instance itself.
			if (path.Count == 0)
				return this;

			string child;
			int childIndex;
			ParseChildPath(path[0], out child, out childIndex);
			path.RemoveAt(0);

			switch (child)
			{
				case "level":
					if (childIndex >= 0 && childIndex < Levels.Count)
						return Levels[childIndex].GetElement(path);
					return null;
				case "categories":
					// Any index on "categories" is ignored; a missing categories element gives
					// null.
					if (Categories != null)
						return Categories.GetElement(path);
					return null;
				case "documentation":
					if (path.Count == 0)
						return Documentation;
					string contentName;
					int contentIndex;
					ParseChildPath(path[0], out contentName, out contentIndex);
					if (contentName != "content")
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", child + "/" + contentName, GetType()));
					path.RemoveAt(0);
					if (contentIndex >= 0 && contentIndex < Documentation.Count)
						return Documentation[contentIndex].GetElement(path);
					return null;
			}
			// Any other child name throws.
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", child, GetType()));
		}

		#endregion

		public override string ToString()
		{
			return "Composer Pattern Instance";
		}
	}
}
