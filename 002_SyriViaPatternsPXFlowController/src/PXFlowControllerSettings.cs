/*
 * Holds the flow controller pattern's configuration as an in-memory tree: a root
 * PXFlowControllerSettings owns one element each for prefixes, theme classes, labels, master
 * pages, context variables and templates. The root's LoadFrom walks the children of a "Config"
 * pattern element by name and passes each one to a fresh child element's own LoadFrom. SaveTo
 * writes each child back into the child element of the same name. Each leaf keeps a flag beside
 * every value that says whether it is still the default, and only non-default values are written.
 * Children reach the root and its model through Parent, GetElement maps an element's InternalPath
 * back to the matching object, and the static Load caches one parsed instance per settings version
 * for access through Current.
 */
using System;
using System.Xml;
using System.Collections.Generic;

using Artech.Common.Properties;
using Artech.Common.Collections;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Genexus.Common.Objects;
using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Patterns.PXFlowController
{
	/// <summary>
	/// Root of the settings tree. As an IPXFlowControllerSettingsElement it is its own Settings and
	/// has no parent. Initialize creates its child elements, and the property setters replace them.
	/// </summary>
	public class  PXFlowControllerSettings : IPXFlowControllerSettingsElement
	{
		/// <summary>
		/// Set once by the constructor. MasterPages resolves its web panel through Settings.Model,
		/// which ends here, and Clone passes it on to the copy.
		/// </summary>
		private readonly Artech.Architecture.Common.Objects.KBModel m_Model;
		/// <summary>
		/// Reads "&lt;Unknown&gt;" until LoadFrom copies element.Name. Clone does not copy it.
		/// </summary>
		protected string m_ElementName;
		private SettingsPrefixsElement m_Prefixs;
		private SettingsThemeClassesElement m_ThemeClasses;
		private SettingsLabelsElement m_Labels;
		private SettingsMasterPagesElement m_MasterPages;
		private SettingsContextElement m_Context;
		private SettingsTemplatesElement m_Templates;

		/// <summary>
		/// Taken from the pattern element on each LoadFrom and SaveTo. It stays null on instances
		/// built in code or by Clone until one of those runs.
		/// </summary>
		private string m_InternalPath;

		/// <summary>
		/// Builds a tree of default child elements. Nothing is read from the model here.
		/// </summary>
		public PXFlowControllerSettings(Artech.Architecture.Common.Objects.KBModel model)
		{
			m_Model = model;
			Initialize();
		}

		/// <summary>
		/// Runs the model constructor first, so defaults exist, and then replaces them with what
		/// the settings' pattern part holds.
		/// </summary>
		public PXFlowControllerSettings(Artech.Packages.Patterns.Objects.PatternSettings settings)
			: this(settings.Model)
		{
			LoadFrom(settings);
		}
		
		/// <summary>
		/// Replaces every child with a fresh default instance and points its Parent here. Anything
		/// loaded or added before is dropped, including all context variables. Only Context gets an
		/// explicit ElementName; the others keep "&lt;Unknown&gt;" until they are loaded.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_Prefixs = new SettingsPrefixsElement();
			m_Prefixs.Parent = this;
			m_ThemeClasses = new SettingsThemeClassesElement();
			m_ThemeClasses.Parent = this;
			m_Labels = new SettingsLabelsElement();
			m_Labels.Parent = this;
			m_MasterPages = new SettingsMasterPagesElement();
			m_MasterPages.Parent = this;
			m_Context = new SettingsContextElement();
			m_Context.Parent = this;
			m_Context.ElementName = "Context";
			m_Templates = new SettingsTemplatesElement();
			m_Templates.Parent = this;
		}
		
		#region  Properties
		
		public Artech.Architecture.Common.Objects.KBModel Model
		{
			get
			{
				return m_Model;
			}
		}
		
		PXFlowControllerSettings IPXFlowControllerSettingsElement.Settings
		{
			get
			{
				return this;
			}
		}
		
		IPXFlowControllerSettingsElement IPXFlowControllerSettingsElement.Parent
		{
			get
			{
				// Root element has no parent.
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
		
		
		/// <summary>
		/// Like the other child setters, this one rejects null and reparents the value. An element
		/// taken from another root gets its Parent moved here, while that other root still holds it
		/// in its own field.
		/// </summary>
		public SettingsPrefixsElement Prefixs
		{
			get
			{
				return m_Prefixs;
			}
			set
			{
				if (value == null)
				{
					throw new System.ArgumentNullException("value");
				}
				m_Prefixs = value;
				m_Prefixs.Parent = this;
			}
		}
		
		
		public SettingsThemeClassesElement ThemeClasses
		{
			get
			{
				return m_ThemeClasses;
			}
			set
			{
				if (value == null)
				{
					throw new System.ArgumentNullException("value");
				}
				m_ThemeClasses = value;
				m_ThemeClasses.Parent = this;
			}
		}
		
		
		public SettingsLabelsElement Labels
		{
			get
			{
				return m_Labels;
			}
			set
			{
				if (value == null)
				{
					throw new System.ArgumentNullException("value");
				}
				m_Labels = value;
				m_Labels.Parent = this;
			}
		}
		
		
		public SettingsMasterPagesElement MasterPages
		{
			get
			{
				return m_MasterPages;
			}
			set
			{
				if (value == null)
				{
					throw new System.ArgumentNullException("value");
				}
				m_MasterPages = value;
				m_MasterPages.Parent = this;
			}
		}
		
		
		/// <summary>
		/// Has no setter, so only Initialize replaces this collection. LoadFrom, Clone and
		/// AddContextVariable append to it.
		/// </summary>
		public SettingsContextElement Context
		{
			get
			{
				return m_Context;
			}
		}
		
		
		public SettingsTemplatesElement Templates
		{
			get
			{
				return m_Templates;
			}
			set
			{
				if (value == null)
				{
					throw new System.ArgumentNullException("value");
				}
				m_Templates = value;
				m_Templates.Parent = this;
			}
		}
		
		#endregion
		
		
		/// <summary>
		/// Appends a variable with its own defaults and returns it so the caller can fill it in.
		/// Its position in Context is the one GetElement's "ContextVariable[n]" selects.
		/// </summary>
		public SettingsContextVariableElement AddContextVariable()
		{
			SettingsContextVariableElement newElement = new SettingsContextVariableElement();
			m_Context.Add(newElement);
			return newElement;
		}
		
		/// <summary>
		/// Reads from the root element of the settings' pattern part, which LoadFrom requires to be
		/// of type "Config".
		/// </summary>
		private void LoadFrom(Artech.Packages.Patterns.Objects.PatternSettings settings)
		{
			Initialize();
			LoadFrom(settings.PatternPart.RootElement);
		}
		
		/// <summary>
		/// Writes into the root element of the pattern part, which must be of type "Config".
		/// </summary>
		public void SaveTo(Artech.Packages.Patterns.Objects.PatternSettings settings)
		{
			SaveTo(settings.PatternPart.RootElement);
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
		/// Rebuilds this tree from a "Config" element. Children are matched by Name, not by Type.
		/// </summary>
		internal void LoadFrom(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}
			
			if (element.Type != "Config")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Config"));
			}
			
			// Resetting first means that any child missing from the element keeps its defaults,
			// and context variables from an earlier load do not pile up with the new ones.
			this.Initialize();
			m_ElementName = element.Name;
			
			
			// Unknown child names fall through to default and are ignored. Each known child is
			// loaded into a new object and then assigned through its setter, because the child's
			// own LoadFrom does not set Parent.
			foreach (PatternInstanceElement child in element.Children)
			{
				switch (child.Name) 
				{
					case "Prefixs":
						SettingsPrefixsElement prefixs = new SettingsPrefixsElement();
						prefixs.LoadFrom(child);
						this.Prefixs = prefixs;
						break;
					case "ThemeClasses":
						SettingsThemeClassesElement themeClasses = new SettingsThemeClassesElement();
						themeClasses.LoadFrom(child);
						this.ThemeClasses = themeClasses;
						break;
					case "Labels":
						SettingsLabelsElement labels = new SettingsLabelsElement();
						labels.LoadFrom(child);
						this.Labels = labels;
						break;
					case "MasterPages":
						SettingsMasterPagesElement masterPages = new SettingsMasterPagesElement();
						masterPages.LoadFrom(child);
						this.MasterPages = masterPages;
						break;
					case "Context":
						// Each child of Context becomes one variable, appended in document order.
						// The nth child element becomes Context[n-1], which is the entry
						// "ContextVariable[n]" resolves to.
						foreach (PatternInstanceElement cVar in child.Children)
						{
							SettingsContextVariableElement contextVariable = new SettingsContextVariableElement();
							contextVariable.LoadFrom(cVar);
							this.Context.Add(contextVariable);
						}
						break;
					case "Templates":
						SettingsTemplatesElement templates = new SettingsTemplatesElement();
						templates.LoadFrom(child);
						this.Templates = templates;
						break;
					default:
						break;
				}
				
				
			}
		}
		
		/// <summary>
		/// Writes the whole tree into a "Config" element. Each leaf is written into the child
		/// element of the same name, and that leaf's SaveTo checks the element's Type.
		/// </summary>
		internal void SaveTo(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}
			
			if (element.Type != "Config")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Config"));
			}
			
			// Called on the target before any child is looked up or written.
			element.Initialize();
			
			if (m_Prefixs != null)
			{
				PatternInstanceElement prefixsChild = element.Children["Prefixs"];
				m_Prefixs.SaveTo(prefixsChild);
			}
			
			if (m_ThemeClasses != null)
			{
				PatternInstanceElement themeClassesChild = element.Children["ThemeClasses"];
				m_ThemeClasses.SaveTo(themeClassesChild);
			}
			
			if (m_Labels != null)
			{
				PatternInstanceElement labelsChild = element.Children["Labels"];
				m_Labels.SaveTo(labelsChild);
			}
			
			if (m_MasterPages != null)
			{
				PatternInstanceElement masterPagesChild = element.Children["MasterPages"];
				m_MasterPages.SaveTo(masterPagesChild);
			}
			
			if (m_Context != null)
			{
				// Appends one new "ContextVariable" element under Context for each variable, in
				// list order. Saved positions therefore follow the same order that GetElement
				// indexes.
				foreach (SettingsContextVariableElement contextVariable in Context)
				{
					PatternInstanceElement contextChild = element.Children["Context"].Children.AddNewElement("ContextVariable");
				    contextVariable.SaveTo(contextChild);
				}
			}
			
			if (m_Templates != null)
			{
				PatternInstanceElement templatesChild = element.Children["Templates"];
				m_Templates.SaveTo(templatesChild);
			}
			
			// The path is recorded after writing, so it reflects the element this tree was just
			// saved into.
			this.InternalPath = element.InternalPath;
			
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		
		private void SaveAttribute(Artech.Packages.Patterns.Objects.PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}
		
		#region IPXFlowControllerSettingsElement Methods
		
		/// <summary>
		/// Deep copy that shares only the model. The new root already has defaults from its
		/// constructor. Each child is then replaced by a clone through the setters, which reparent
		/// it to the copy, and the context variables are appended one by one. ElementName and
		/// InternalPath are not copied.
		/// </summary>
		public PXFlowControllerSettings Clone()
		{
			PXFlowControllerSettings clonedObject = new PXFlowControllerSettings(Model);
			
			clonedObject.Prefixs = Prefixs.Clone();
			
			clonedObject.ThemeClasses = ThemeClasses.Clone();
			
			clonedObject.Labels = Labels.Clone();
			
			clonedObject.MasterPages = MasterPages.Clone();
			
			
			foreach (SettingsContextVariableElement child in Context)
			{
				clonedObject.Context.Add(child.Clone());
			}
			
			clonedObject.Templates = Templates.Clone();
			
			
			return clonedObject;
		}
		
		IPXFlowControllerSettingsElement IPXFlowControllerSettingsElement.Clone()
		{
			return this.Clone();
		}
		
		/// <summary>
		/// Maps a pattern element to its object in this tree by its InternalPath. For
		/// "/config/Context/ContextVariable[2]" the segments are
		/// ["config","Context","ContextVariable[2]"]. "config" is dropped, and the lookup returns
		/// Context[1] resolved with an empty remaining path.
		/// </summary>
		public TElement GetElement<TElement>(Artech.Packages.Patterns.Objects.PatternInstanceElement element) where TElement : class
		{
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}
			
			string elementPath = element.InternalPath;
			// RemoveEmptyEntries drops the empty segment that a leading or doubled '/' would
			// otherwise produce.
			List<string> elementParentPath = new List<string>(elementPath.Split(new char[]{'/'}, StringSplitOptions.RemoveEmptyEntries));
			// The root segment must be exactly "config", compared case-sensitively. A path with no
			// segments fails here too.
			if ((elementParentPath.Count < 1) || (elementParentPath[0] != "config"))
			{
				throw new PatternInstanceException(string.Format("Element with path {0} not found in settings", element.Path));
			}
			
			elementParentPath.RemoveAt(0);
			
			object outElement = GetElement(elementParentPath);
			// A null result, meaning the path named a slot with nothing in it, passes through as
			// null. A non-null object of the wrong type throws instead of casting.
			if (outElement != null && !(outElement is TElement))
			{
				throw new PatternInstanceException(string.Format("Element with path {0} is not of type {1}", elementPath, typeof(TElement).FullName));
			}
			
			return (TElement)outElement;
		}
		
		
		/// <summary>
		/// Captures a run of word characters as the name, optionally followed by a bracketed
		/// decimal index. The pattern is not anchored and \w* can match empty text, so the name
		/// group comes out empty when the segment starts with a non-word character.
		/// </summary>
		private static System.Text.RegularExpressions.Regex ms_Regex = new System.Text.RegularExpressions.Regex("(?<name>\\w*)(\\[(?<index>[0-9]+)\\])?");
		/// <summary>
		/// Splits a path segment into a name and a 0-based index. "ContextVariable[2]" gives
		/// "ContextVariable" and 1, and "Prefixs" gives "Prefixs" and 0. When the name group is
		/// empty, the whole segment is kept as the name, so "-x" stays "-x".
		/// </summary>
		internal static void ParseChildPath(string childPath, out string childName, out int childIndex)
		{
			System.Text.RegularExpressions.Match regexMatch = ms_Regex.Match(childPath);
			childName = childPath;
			if (regexMatch.Groups["name"].Length > 0)
			{
				childName = regexMatch.Groups["name"].Value;
			}
			
			childIndex = 0;
			// The bracket index is 1-based. "[0]" therefore yields -1. Digits too long for an int
			// make TryParse fail, which leaves childIndex at 0 and skips the decrement.
			if (regexMatch.Groups["index"].Length > 0 && int.TryParse(regexMatch.Groups["index"].Value, out childIndex))
			{
				childIndex = childIndex - 1;
			}
		}
		
		/// <summary>
		/// Consumes the caller's list: each level removes the segments it has used before
		/// delegating the rest. The index on the first segment is parsed but only the Context
		/// branch uses one, so "Prefixs[3]" still resolves to Prefixs.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}
			
			string childName;
			int childIndex;
			ParseChildPath(path[0], out childName, out childIndex);
			path.RemoveAt(0);
			
			
			switch (childName) 
			{
				case "Prefixs":
					if (Prefixs != null)
					{
						return Prefixs.GetElement(path);
					}
					return null;
				case "ThemeClasses":
					if (ThemeClasses != null)
					{
						return ThemeClasses.GetElement(path);
					}
					return null;
				case "Labels":
					if (Labels != null)
					{
						return Labels.GetElement(path);
					}
					return null;
				case "MasterPages":
					if (MasterPages != null)
					{
						return MasterPages.GetElement(path);
					}
					return null;
				case "Context":
					// A path ending at "Context" returns the collection itself rather than a
					// single variable.
					if (path.Count == 0)
					{
						return Context;
					}
					string childName2;
					int childIndex2;
					ParseChildPath(path[0], out childName2, out childIndex2);
					// Below Context, only "ContextVariable" is accepted. A segment without
					// brackets selects the first variable, and an index out of range, including
					// "[0]", returns null instead of throwing.
					if (childName2 != "ContextVariable")
					{
						throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName + "/" + childName2, GetType()));
					}
					path.RemoveAt(0);
					if (Context != null && childIndex2 >= 0 && childIndex2 < Context.Count)
					{
						return Context[childIndex2].GetElement(path);
					}
					return null;
				case "Templates":
					if (Templates != null)
					{
						return Templates.GetElement(path);
					}
					return null;
				default:
					break;
			}
			// Reached only for a first segment that matches none of the known child names.
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, GetType()));
		}
		
		#endregion

		/// <summary>
		/// Returns a System.String that represents the current object.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return "PXTools Flow Controller Configuration";
		}
		
		/// <summary>
		/// Returns the process-wide instance for the model's pattern settings and rebuilds it only
		/// when the settings' VersionId differs from the cached one. For example, two calls that
		/// see the same VersionId share one parsed object and one XML snapshot. The cache compares
		/// only VersionId.
		/// </summary>
		public static PXFlowControllerSettings Load(Artech.Architecture.Common.Objects.KBModel model)
		{
			Artech.Packages.Patterns.Objects.PatternSettings settings = Artech.Packages.Patterns.Objects.PatternSettings.Get(model, PXFlowControllerPattern.Definition);
			if (ms_CurrentVersion == 0 || settings.VersionId != ms_CurrentVersion)
			{
				ms_Current = new PXFlowControllerSettings(settings);
				ms_CurrentVersion = settings.VersionId;
				ms_CurrentXmlDocument = settings.PatternPart.ToXmlDocument();
			}
			// Runs on every call, including when the cached XML document is reused.
			GlobalConfigGeneral.FromXml(ms_CurrentXmlDocument);
			return Current;
		}
		
		/// <summary>
		/// Throws until Load has built an instance.
		/// </summary>
		public static PXFlowControllerSettings Current
		{
			get
			{
				if (ms_Current == null)
				{
					throw new PatternApplicationException("Current Settings have not been set.");
				}
				return ms_Current;
			}
		}

		
		private static PXFlowControllerSettings ms_Current;
		/// <summary>
		/// 0 means nothing has been loaded yet, so the first Load always builds.
		/// </summary>
		private static int ms_CurrentVersion;
		
		/// <summary>
		/// Holds the XML of the pattern part as it was when Load last rebuilt the cache. It throws
		/// until Load has run.
		/// </summary>
		public static System.Xml.XmlDocument CurrentXmlDocument
		{
			get
			{
				if (ms_CurrentXmlDocument == null)
				{
					throw new PatternApplicationException("Current Settings have not been set.");
				}
				return ms_CurrentXmlDocument;
			}
		}
		
		private static System.Xml.XmlDocument ms_CurrentXmlDocument;
	}
	
	/// <summary>
	/// Leaf element holding the naming convention and the controller prefix pattern. Each value has
	/// a flag that is true while it still holds the Initialize default.
	/// </summary>
	public  class SettingsPrefixsElement : IPXFlowControllerSettingsElement
	{
		protected string m_ElementName;
		private string m_NamingConvention;
		/// <summary>
		/// True until the setter runs or LoadFrom reads false from the element's attributes. SaveTo
		/// writes the value only when this is false.
		/// </summary>
		private bool m_IsNamingConventionDefault;
		private string m_Controller;
		private bool m_IsControllerDefault;
		private PXFlowControllerSettings m_Parent;

		private string m_InternalPath;

		public SettingsPrefixsElement() : base()
		{
			Initialize();
		}
		
		/// <summary>
		/// Restores the defaults and marks both values as default again.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_NamingConvention = "FormatString";
			m_IsNamingConventionDefault = true;
			m_Controller = "Ct<Object>";
			m_IsControllerDefault = true;
		}
		
		#region  Properties
		
		/// <summary>
		/// Walks up through Parent, and the root answers with itself. Parent must be set first,
		/// otherwise the interface call on a null reference throws.
		/// </summary>
		public PXFlowControllerSettings Settings
		{
			get
			{
				return ((IPXFlowControllerSettingsElement)Parent).Settings;
			}
		}
		
		public PXFlowControllerSettings Parent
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
		
		IPXFlowControllerSettingsElement IPXFlowControllerSettingsElement.Parent
		{
			get
			{
				return Parent;
			}
		}

		internal string ElementName
		{
			get
			{
				return m_ElementName;
			}
		}
		
		
		public string NamingConvention
		{
			get
			{
				return m_NamingConvention;
			}
			// Any assignment clears the default flag, even one that repeats the default. For
			// example, setting "FormatString" here makes SaveTo write it explicitly.
			set
			{
				m_NamingConvention = value;
				m_IsNamingConventionDefault = false;
			}
		}
		
		
		public string Controller
		{
			get
			{
				return m_Controller;
			}
			set
			{
				m_Controller = value;
				m_IsControllerDefault = false;
			}
		}
		
		#endregion
		
		/// <summary>
		/// The three naming convention names. The property setter accepts any string and checks
		/// nothing against these.
		/// </summary>
		public static class NamingConventionValue
		{
			
			public const string Prefix = "Prefix";
			
			public const string Suffix = "Suffix";
			
			public const string FormatString = "FormatString";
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
		/// Reads both values and their default flags from the attributes of a "Prefixs" element. A
		/// value is treated as default exactly when the attribute collection's IsPropertyDefault
		/// says so.
		/// </summary>
		internal void LoadFrom(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}
			
			if (element.Type != "Prefixs")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Prefixs"));
			}
			
			this.Initialize();
			m_ElementName = element.Name;
			
			m_NamingConvention = element.Attributes.GetPropertyValue<string>("NamingConvention");
			m_IsNamingConventionDefault = element.Attributes.IsPropertyDefault("NamingConvention");
			m_Controller = element.Attributes.GetPropertyValue<string>("Controller");
			m_IsControllerDefault = element.Attributes.IsPropertyDefault("Controller");
		}
		
		internal void SaveTo(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}
			
			if (element.Type != "Prefixs")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Prefixs"));
			}
			
			element.Initialize();
			
			// A marker property is set on the element while the attributes are written and reset
			// once they are done.
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			SaveAttribute(element, "NamingConvention", m_NamingConvention, m_IsNamingConventionDefault);
			SaveAttribute(element, "Controller", m_Controller, m_IsControllerDefault);
			
			this.InternalPath = element.InternalPath;
			
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		
		/// <summary>
		/// Skips values that are still default or null, so those attributes are left untouched and
		/// are not written into the element.
		/// </summary>
		private void SaveAttribute(Artech.Packages.Patterns.Objects.PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}
		
		#region IPXFlowControllerSettingsElement Methods
		
		/// <summary>
		/// Copies both values through the setters, which clears both default flags. A clone of an
		/// all-default element therefore writes both values on SaveTo. It has no Parent until a
		/// root's setter assigns it.
		/// </summary>
		public SettingsPrefixsElement Clone()
		{
			SettingsPrefixsElement clonedObject = new SettingsPrefixsElement();
			
			clonedObject.NamingConvention = this.NamingConvention;
			clonedObject.Controller = this.Controller;

			return clonedObject;
		}
		
		IPXFlowControllerSettingsElement IPXFlowControllerSettingsElement.Clone()
		{
			return this.Clone();
		}
		
		/// <summary>
		/// This leaf has no children: an empty path returns the element itself, and any further
		/// segment throws.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}
			
			string childName = path[0];
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, GetType()));
		}

		#endregion
		
		#region Object Methods
		
		/// <summary>
		/// Returns a System.String that represents the current object.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return "Prefixs";
		}
		
		#endregion
	}

	/// <summary>
	/// Leaf element holding the two CSS class names used for the controller label and its table.
	/// Like Prefixs, each value is paired with a default flag that SaveTo consults.
	/// </summary>
	public  class SettingsThemeClassesElement : IPXFlowControllerSettingsElement
	{
		protected string m_ElementName;
		private string m_Label;
		private bool m_IsLabelDefault;
		private string m_LabelTable;
		private bool m_IsLabelTableDefault;
		private PXFlowControllerSettings m_Parent;

		private string m_InternalPath;

		public SettingsThemeClassesElement() : base()
		{
			Initialize();
		}
		
		/// <summary>
		/// Restores "ControllerLabel" and "ControllerTable" and marks both as default.
		/// </summary>
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_Label = "ControllerLabel";
			m_IsLabelDefault = true;
			m_LabelTable = "ControllerTable";
			m_IsLabelTableDefault = true;
		}
		
		#region  Properties
		
		public PXFlowControllerSettings Settings
		{
			get
			{
				return ((IPXFlowControllerSettingsElement)Parent).Settings;
			}
		}
		
		public PXFlowControllerSettings Parent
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
		
		IPXFlowControllerSettingsElement IPXFlowControllerSettingsElement.Parent
		{
			get
			{
				return Parent;
			}
		}
		
		
		internal string ElementName
		{
			get
			{
				return m_ElementName;
			}
		}
		
		
		public string Label
		{
			get
			{
				return m_Label;
			}
			// Clears the default flag on every assignment, so SaveTo will write the value.
			set
			{
				m_Label = value;
				m_IsLabelDefault = false;
			}
		}
		
		
		public string LabelTable
		{
			get
			{
				return m_LabelTable;
			}
			set
			{
				m_LabelTable = value;
				m_IsLabelTableDefault = false;
			}
		}
		
		#endregion
		
		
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
		/// Reads Label and LabelTable with their default flags from a "ThemeClasses" element.
		/// </summary>
		internal void LoadFrom(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}
			
			if (element.Type != "ThemeClasses")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "ThemeClasses"));
			}
			
			this.Initialize();
			m_ElementName = element.Name;
			
			m_Label = element.Attributes.GetPropertyValue<string>("Label");
			m_IsLabelDefault = element.Attributes.IsPropertyDefault("Label");
			m_LabelTable = element.Attributes.GetPropertyValue<string>("LabelTable");
			m_IsLabelTableDefault = element.Attributes.IsPropertyDefault("LabelTable");
		}
		
		/// <summary>
		/// Writes only the values whose default flag is cleared, between setting and resetting the
		/// serializing marker.
		/// </summary>
		internal void SaveTo(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}
			
			if (element.Type != "ThemeClasses")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "ThemeClasses"));
			}
			
			element.Initialize();
			
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			SaveAttribute(element, "Label", m_Label, m_IsLabelDefault);
			SaveAttribute(element, "LabelTable", m_LabelTable, m_IsLabelTableDefault);
			
			this.InternalPath = element.InternalPath;
			
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		
		private void SaveAttribute(Artech.Packages.Patterns.Objects.PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}
		
		#region IPXFlowControllerSettingsElement Methods
		
		/// <summary>
		/// Assigning through the setters leaves both values flagged as non-default in the copy.
		/// </summary>
		public SettingsThemeClassesElement Clone()
		{
			SettingsThemeClassesElement clonedObject = new SettingsThemeClassesElement();
			
			clonedObject.Label = this.Label;
			clonedObject.LabelTable = this.LabelTable;

			return clonedObject;
		}
		
		IPXFlowControllerSettingsElement IPXFlowControllerSettingsElement.Clone()
		{
			return this.Clone();
		}
		
		/// <summary>
		/// Leaf with no children. An empty path returns itself, and any further segment throws.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}
			
			string childName = path[0];
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, GetType()));
		}

		#endregion
		
		#region Object Methods
		
		/// <summary>
		/// Returns a System.String that represents the current object.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return "ThemeClasses";
		}
		
		#endregion
	}

	/// <summary>
	/// Leaf element holding the "Processing" label text, with a default flag in the same scheme as
	/// the other leaves.
	/// </summary>
	public  class SettingsLabelsElement : IPXFlowControllerSettingsElement
	{
		protected string m_ElementName;
		private string m_Processing;
		private bool m_IsProcessingDefault;
		private PXFlowControllerSettings m_Parent;

		private string m_InternalPath;

		public SettingsLabelsElement() : base()
		{
			Initialize();
		}
		
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_Processing = "Processing...";
			m_IsProcessingDefault = true;
		}
		
		#region  Properties
		
		public PXFlowControllerSettings Settings
		{
			get
			{
				return ((IPXFlowControllerSettingsElement)Parent).Settings;
			}
		}
		
		public PXFlowControllerSettings Parent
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
		
		IPXFlowControllerSettingsElement IPXFlowControllerSettingsElement.Parent
		{
			get
			{
				return Parent;
			}
		}
		
		
		internal string ElementName
		{
			get
			{
				return m_ElementName;
			}
		}
		
		
		public string Processing
		{
			get
			{
				return m_Processing;
			}
			// Any assignment, including the default text, marks the value as explicitly set.
			set
			{
				m_Processing = value;
				m_IsProcessingDefault = false;
			}
		}
		
		#endregion
		
		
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
		/// Reads the Processing text and its default flag from a "Labels" element.
		/// </summary>
		internal void LoadFrom(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}
			
			if (element.Type != "Labels")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Labels"));
			}
			
			this.Initialize();
			m_ElementName = element.Name;
			
			m_Processing = element.Attributes.GetPropertyValue<string>("Processing");
			m_IsProcessingDefault = element.Attributes.IsPropertyDefault("Processing");
		}
		
		/// <summary>
		/// Writes Processing only when it has been set explicitly and is not null.
		/// </summary>
		internal void SaveTo(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}
			
			if (element.Type != "Labels")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Labels"));
			}
			
			element.Initialize();
			
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			SaveAttribute(element, "Processing", m_Processing, m_IsProcessingDefault);
			
			this.InternalPath = element.InternalPath;
			
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		
		private void SaveAttribute(Artech.Packages.Patterns.Objects.PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}
		
		#region IPXFlowControllerSettingsElement Methods
		
		/// <summary>
		/// The copied text is flagged as non-default, so the clone writes it even when the source
		/// held the default.
		/// </summary>
		public SettingsLabelsElement Clone()
		{
			SettingsLabelsElement clonedObject = new SettingsLabelsElement();
			
			clonedObject.Processing = this.Processing;

			return clonedObject;
		}
		
		IPXFlowControllerSettingsElement IPXFlowControllerSettingsElement.Clone()
		{
			return this.Clone();
		}
		
		/// <summary>
		/// Leaf with no children. An empty path returns itself, and any further segment throws.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}
			
			string childName = path[0];
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, GetType()));
		}

		#endregion
		
		#region Object Methods
		
		/// <summary>
		/// Returns a System.String that represents the current object.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return "Labels";
		}
		
		#endregion
	}

	/// <summary>
	/// Leaf element naming the web panel used as master page. It keeps a KB reference, the resolved
	/// WebPanel object and its name side by side, and fills the last two lazily from the reference.
	/// </summary>
	public  class SettingsMasterPagesElement : IPXFlowControllerSettingsElement
	{
		protected string m_ElementName;
		private Artech.Genexus.Common.Objects.WebPanel m_WebPanel;
		/// <summary>
		/// The only value persisted. The WebPanel object and the name are derived from it.
		/// </summary>
		private Artech.Architecture.Common.Objects.KBObjectReference m_WebPanelReference;
		private string m_WebPanelName;
		private bool m_IsWebPanelDefault;
		private PXFlowControllerSettings m_Parent;

		private string m_InternalPath;

		public SettingsMasterPagesElement() : base()
		{
			Initialize();
		}
		
		public void Initialize()
		{
			m_ElementName = "<Unknown>";
			m_WebPanel = null;
			m_WebPanelReference = null;
			m_WebPanelName = null;
			m_IsWebPanelDefault = true;
		}
		
		#region  Properties
		
		public PXFlowControllerSettings Settings
		{
			get
			{
				return ((IPXFlowControllerSettingsElement)Parent).Settings;
			}
		}
		
		public PXFlowControllerSettings Parent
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
		
		IPXFlowControllerSettingsElement IPXFlowControllerSettingsElement.Parent
		{
			get
			{
				return Parent;
			}
		}
		
		
		internal string ElementName
		{
			get
			{
				return m_ElementName;
			}
		}
		
		
		public Artech.Genexus.Common.Objects.WebPanel WebPanel
		{
			get
			{
				// Resolves the reference through the root's model on first read and keeps the
				// result. This needs Parent to be set, because Settings is reached through it.
				if (m_WebPanel == null && m_WebPanelReference != null)
				{
					m_WebPanel = (Artech.Genexus.Common.Objects.WebPanel)m_WebPanelReference.GetKBObject(Settings.Model);
				}
				return m_WebPanel;
			}
			set
			{
				m_WebPanel = value;
				// Keeps all three fields consistent. Assigning null clears the object, the
				// reference and the name, yet still marks the value as non-default; SaveTo then
				// skips it because the reference is null.
				m_WebPanelReference = (value != null ? new Artech.Architecture.Common.Objects.KBObjectReference(value) : null);
				m_WebPanelName = (value != null ? value.Name : null);
				m_IsWebPanelDefault = false;
			}
		}
		
		
		public string WebPanelName
		{
			get
			{
				// Resolved lazily from the reference with the root's model, so it also needs
				// Parent to be set.
				if (m_WebPanelName == null && m_WebPanelReference != null)
				{
					m_WebPanelName = m_WebPanelReference.GetName(Settings.Model);
				}
				return m_WebPanelName;
			}
		}
		
		#endregion
		
		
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
		
		
		internal void LoadFrom(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
		{
			InternalPath = element.InternalPath;
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}
			
			if (element.Type != "MasterPages")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "MasterPages"));
			}
			
			this.Initialize();
			m_ElementName = element.Name;
			
			// Only the reference is read here. The WebPanel object and its name stay null until
			// first accessed.
			m_WebPanelReference = element.Attributes.GetPropertyValue<Artech.Architecture.Common.Objects.KBObjectReference>("WebPanelReference");
			m_IsWebPanelDefault = element.Attributes.IsPropertyDefault("WebPanel");
		}
		
		internal void SaveTo(Artech.Packages.Patterns.Objects.PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}
			
			if (element.Type != "MasterPages")
			{
				throw new PatternInstanceException(string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "MasterPages"));
			}
			
			element.Initialize();
			
			element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

			// Persists the reference, not the resolved object or the name.
			SaveAttribute(element, "WebPanelReference", m_WebPanelReference, m_IsWebPanelDefault);
			
			this.InternalPath = element.InternalPath;
			
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}
		
		private void SaveAttribute(Artech.Packages.Patterns.Objects.PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if (!isAttDefault && attValue != null)
			{
				element.Attributes[attName] = attValue;
			}
		}
		
		#region IPXFlowControllerSettingsElement Methods
		
		/// <summary>
		/// Reading WebPanel resolves the source's reference through its model, so the source must
		/// have a Parent. The copy gets a new reference built from that object.
		/// </summary>
		public SettingsMasterPagesElement Clone()
		{
			SettingsMasterPagesElement clonedObject = new SettingsMasterPagesElement();
			
			clonedObject.WebPanel = this.WebPanel;

			return clonedObject;
		}
		
		IPXFlowControllerSettingsElement IPXFlowControllerSettingsElement.Clone()
		{
			return this.Clone();
		}
		
		/// <summary>
		/// Leaf with no children. An empty path returns itself, and any further segment throws.
		/// </summary>
		internal object GetElement(List<string> path)
		{
			if (path.Count == 0)
			{
				return this;
			}
			
			string childName = path[0];
			throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, GetType()));
		}

		#endregion
		
		#region Object Methods
		
		/// <summary>
		/// Returns a System.String that represents the current object.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return "MasterPages";
		}
		
		#endregion
	}


}
