/*
 * Holds pattern-wide synchronization settings in two forms: a static cache of the current settings
 * object and its XML, and a tree of settings elements read from and written to the pattern's
 * "Config" element. Load rebuilds the cache only when the stored version id changes. The static
 * lookups SystemAttribute, SystemDomain and SystemSDT read XPaths under "/config/" from the cached
 * XML, so Load must have run before them. Each instance owns its child elements and sets itself as
 * their Parent through the property setters. GetElement resolves a slash path by peeling one
 * segment at a time and delegating the rest to the matching child, with 1-based indices in
 * brackets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Artech.Packages.Patterns;
using Artech.Packages.Patterns.Objects;
using Artech.Common.Collections;
using Artech.Common.Diagnostics;
using Artech.Architecture.Common.Objects;
using System.Xml;
using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Patterns.PXSynchronization
{
	public class PXSynchronizationSettings : IPXSynchronizationSettingsElement
	{
		/// <summary>
		/// Prefix joined to every GetProperty path, e.g. "SystemDomains/X" is looked up as
		/// "/config/SystemDomains/X".
		/// </summary>
		private const string k_ConfigStart = "/config/";
		/// <summary>
		/// The cache holds one settings object and XML document at a time for all callers. It is
		/// keyed only by version id, not by model.
		/// </summary>
		private static PXSynchronizationSettings m_Current = null;
		/// <summary>
		/// 0 means nothing has been loaded yet, which forces the first Load to build the cache.
		/// </summary>
		private static int m_CurrentVersion = 0;
		private static XmlDocument m_CurrentXmlDocument = null;
		private readonly KBModel m_Model = null;

		protected string m_ElementName;
		private SettingsTemplateElement m_Template;
		private SettingsAttributesElement m_Attributes;
		private SettingsPrefixsElement m_Prefixs;
		private SettingsLabelsElement m_Labels;
		private SettingsGlobalTablesElement m_GlobalTables;
		private SettingsSystemAttributesElement m_SystemAttributes;
		private SettingsSystemDomainsElement m_SystemDomains;
		private SettingsSystemSDTsElement m_SystemSDTs;
		private string m_InternalPath;

		/// <summary>
		/// Builds the cache on the first call or whenever VersionId differs from the cached one;
		/// otherwise the existing object is reused. GlobalConfigGeneral is refreshed from the
		/// cached XML on every call, even when nothing changed.
		/// </summary>
		public static PXSynchronizationSettings Load(KBModel model)
		{
			PatternSettings patternSettings = PatternSettings.Get(model, PXSynchronizationPattern.Definition);
			if ((m_CurrentVersion == 0) || (patternSettings.VersionId != m_CurrentVersion))
			{
				m_Current = new PXSynchronizationSettings(patternSettings);
				m_CurrentVersion = patternSettings.VersionId;
				m_CurrentXmlDocument = patternSettings.PatternPart.ToXmlDocument();
			}
			GlobalConfigGeneral.FromXml(m_CurrentXmlDocument);
			return Current;
		}

		/// <summary>
		/// Returns the value under SystemAttributes/key, prefixed by the longest proper leading
		/// part of the key that has a non-empty "&lt;part&gt;Prefix" entry. For key "SyncDate",
		/// "SyncDatPrefix", "SyncDaPrefix" and so on down to "SPrefix" are tried in turn. If
		/// "SyncPrefix" holds "sy", the result is "sy" plus the value. Keys of length 0 or 1 skip
		/// the search and get no prefix.
		/// </summary>
		public static string SystemAttribute(string key)
		{
			String value = PXSynchronizationSettings.GetProperty("SystemAttributes/" + key);
			String prefix = "";
			for (int i = (key.Length - 1); i > 0; i--)
			{
				// Exceptions from a lookup, such as an XPath error caused by the key's characters,
				// are swallowed and the next shorter part is tried.
				try
				{
					if (PXSynchronizationSettings.GetProperty("SystemAttributes/" + key.Substring(0, i) + "Prefix") != String.Empty)
					{
						prefix = (key.Substring(0, i)) + "Prefix";
						break;
					}
				}
				catch
				{ }
			}
			return (prefix == "" ? "" : PXSynchronizationSettings.GetProperty("SystemAttributes/" + prefix)) + value;
		}
		
		public static string SystemDomain(string key)
		{
			return PXSynchronizationSettings.GetProperty("SystemDomains/" + key);
		}
		
		public static string SystemSDT(string key)
		{
			return PXSynchronizationSettings.GetProperty("SystemSDTs/" + key);
		}
		
		/// <summary>
		/// Reads the static cached document; if Load has never run, the field is null and this
		/// throws NullReferenceException.
		/// </summary>
		protected static XmlNode GetNode(string path)
		{
			return m_CurrentXmlDocument.SelectSingleNode(path);
		}

		/// <summary>
		/// A missing node yields "" rather than null, so callers cannot tell an absent setting from
		/// an empty one.
		/// </summary>
		protected static string GetProperty(string path)
		{
			XmlNode node = GetNode(k_ConfigStart + path);
			if (node != null)
				return node.InnerText;
			else
				return "";
		}

		/// <summary>
		/// Throws PatternApplicationException until Load has built the cache.
		/// </summary>
		public static PXSynchronizationSettings Current
		{
			get
			{
				if (m_Current == null)
				{
					throw new PatternApplicationException("Current Settings have not been set.");
				}
				return m_Current;
			}
		}

		public static XmlDocument CurrentXmlDocument
		{
			get
			{
				if (m_CurrentXmlDocument == null)
				{
					throw new PatternApplicationException("Current Settings have not been set.");
				}
				return m_CurrentXmlDocument;
			}
		}

		/// <summary>
		/// Starts with a fresh, empty child element for every section.
		/// </summary>
		public PXSynchronizationSettings(KBModel model)
		{
			this.m_Model = model;
			Initialize();
		}

		/// <summary>
		/// The chained constructor initializes defaults first; LoadFrom then replaces them with
		/// what the stored settings contain.
		/// </summary>
		public PXSynchronizationSettings(PatternSettings settings)
			: this(settings.Model)
		{
			LoadFrom(settings);
		}

		/// <summary>
		/// Resets every child to a new empty element parented to this object. Any loaded tables or
		/// sections are discarded, so it must run before loading, not after. Only GlobalTables gets
		/// an explicit ElementName.
		/// </summary>
		public void Initialize()
		{
			this.m_ElementName = "<Unknown>";
			m_Template = new SettingsTemplateElement();
			m_Template.Parent = this;
			m_Attributes = new SettingsAttributesElement();
			m_Attributes.Parent = this;
			m_Prefixs = new SettingsPrefixsElement();
			m_Prefixs.Parent = this;
			m_Labels = new SettingsLabelsElement();
			m_Labels.Parent = this;
			m_GlobalTables = new SettingsGlobalTablesElement();
			m_GlobalTables.Parent = this;
			m_GlobalTables.ElementName = "GlobalTables";
			m_SystemAttributes = new SettingsSystemAttributesElement();
			m_SystemAttributes.Parent = this;
			m_SystemDomains = new SettingsSystemDomainsElement();
			m_SystemDomains.Parent = this;
			m_SystemSDTs = new SettingsSystemSDTsElement();
			m_SystemSDTs.Parent = this;
		}

		public KBModel Model
		{
			get
			{
				return m_Model;
			}
		}
		
		/// <summary>
		/// This object is the root of the element tree: it is its own Settings and has no Parent.
		/// </summary>
		PXSynchronizationSettings IPXSynchronizationSettingsElement.Settings
		{
			get
			{
				return this;
			}
		}

		IPXSynchronizationSettingsElement IPXSynchronizationSettingsElement.Parent
		{
			get
			{
				return null;
			}
		}

		internal string ElementName
		{
			get { return m_ElementName; }
		}

		public SettingsTemplateElement Template
		{
			get { return m_Template; }
			set
			{
				// Null is rejected so the section is never left unset. The new element is
				// reparented to this object, and the same rule holds for every section setter
				// below.
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_Template = value;
				m_Template.Parent = this;
			}
		}

		public SettingsAttributesElement Attributes
		{
			get { return m_Attributes; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_Attributes = value;
				m_Attributes.Parent = this;
			}
		}

		public SettingsPrefixsElement Prefixs
		{
			get { return m_Prefixs; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_Prefixs = value;
				m_Prefixs.Parent = this;
			}
		}

		public SettingsLabelsElement Labels
		{
			get { return m_Labels; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_Labels = value;
				m_Labels.Parent = this;
			}
		}

		/// <summary>
		/// There is no setter: the table list is only changed through Add, e.g. via AddTable or
		/// loading.
		/// </summary>
		public SettingsGlobalTablesElement GlobalTables
		{
			get { return m_GlobalTables; }
		}

		public SettingsSystemAttributesElement SystemAttributes
		{
			get { return m_SystemAttributes; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_SystemAttributes = value;
				m_SystemAttributes.Parent = this;
			}
		}
		
		public SettingsSystemDomainsElement SystemDomains
		{
			get { return m_SystemDomains; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_SystemDomains = value;
				m_SystemDomains.Parent = this;
			}
		}

		public SettingsSystemSDTsElement SystemSDTs
		{
			get { return m_SystemSDTs; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				m_SystemSDTs = value;
				m_SystemSDTs.Parent = this;
			}
		}

		public SettingsTableElement AddTable()
		{
			SettingsTableElement newTable = new SettingsTableElement();
			this.m_GlobalTables.Add(newTable);
			return newTable;
		}

		public SettingsTableElement AddTable(Artech.Genexus.Common.Objects.Table name)
		{
			SettingsTableElement newTable = new SettingsTableElement(name);
			this.m_GlobalTables.Add(newTable);
			return newTable;
		}

		/// <summary>
		/// Searches GlobalTables with a predicate comparing each element's Name to the given table.
		/// </summary>
		public SettingsTableElement FindTable(Artech.Genexus.Common.Objects.Table name)
		{
			return GlobalTables.Find(tableElement => tableElement.Name == name);
		}

		private void LoadFrom(PatternSettings settings)
		{
			Initialize();
			LoadFrom(settings.PatternPart.RootElement);
		}

		public void SaveTo(PatternSettings settings)
		{
			SaveTo(settings.PatternPart.RootElement);
		}

		public string InternalPath
		{
			get { return m_InternalPath; }
			internal set { m_InternalPath = value; }
		}

		/// <summary>
		/// The element must be of type "Config", otherwise PatternInstanceException is thrown.
		/// Children are reset first. Each known child name then replaces its default section, and
		/// unknown names are ignored. Every child under "GlobalTables" is loaded as a table
		/// whatever its own name, and appended in order.
		/// </summary>
		internal void LoadFrom(PatternInstanceElement element)
		{
			this.InternalPath = element.InternalPath;
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			if (element.Type != "Config")
			{
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", this.GetType().FullName, "Config"));
			}
			Initialize();

			m_ElementName = element.Name;
			foreach (PatternInstanceElement child in element.Children)
			{
				switch (child.Name)
				{
					case "Template":
						SettingsTemplateElement subelementTemplate = new SettingsTemplateElement();
						subelementTemplate.LoadFrom(child);
						Template = subelementTemplate;
						break;

					case "Attributes":
						SettingsAttributesElement subelementAttributes = new SettingsAttributesElement();
						subelementAttributes.LoadFrom(child);
						Attributes = subelementAttributes;
						break;

					case "Prefixs":
						SettingsPrefixsElement subelementPrefixs = new SettingsPrefixsElement();
						subelementPrefixs.LoadFrom(child);
						Prefixs = subelementPrefixs;
						break;

					case "Labels":
						SettingsLabelsElement subelementLabels = new SettingsLabelsElement();
						subelementLabels.LoadFrom(child);
						Labels = subelementLabels;
						break;

					case "GlobalTables":
						foreach (PatternInstanceElement tableElement in child.Children)
						{
							SettingsTableElement table = new SettingsTableElement();
							table.LoadFrom(tableElement);
							this.GlobalTables.Add(table);
						}
						break;

					case "SystemAttributes":
						SettingsSystemAttributesElement subelementSystemAttributes = new SettingsSystemAttributesElement();
						subelementSystemAttributes.LoadFrom(child);
						SystemAttributes = subelementSystemAttributes;
						break;

					case "SystemDomains":
						SettingsSystemDomainsElement subelementSystemDomains = new SettingsSystemDomainsElement();
						subelementSystemDomains.LoadFrom(child);
						SystemDomains = subelementSystemDomains;
						break;

					case "SystemSDTs":
						SettingsSystemSDTsElement subelementSystemSDTs = new SettingsSystemSDTsElement();
						subelementSystemSDTs.LoadFrom(child);
						SystemSDTs = subelementSystemSDTs;
						break;

				}
			}
		}

		/// <summary>
		/// Writes each non-null section into the child element of the same name. Each table goes
		/// into a new "Table" child added under "GlobalTables", in list order. The element's
		/// InternalPath is then recorded, and its serializing flag is reset.
		/// </summary>
		internal void SaveTo(PatternInstanceElement element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			if (element.Type != "Config")
			{
				throw new PatternInstanceException(String.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", this.GetType().FullName, "Config"));
			}
			element.Initialize();
			if (m_Template != null)
			{
				PatternInstanceElement subelementTemplate = element.Children["Template"];
				m_Template.SaveTo(subelementTemplate);
			}
			if (m_Attributes != null)
			{
				PatternInstanceElement subelementAttributes = element.Children["Attributes"];
				m_Attributes.SaveTo(subelementAttributes);
			}
			if (m_Prefixs != null)
			{
				PatternInstanceElement subelementPrefixs = element.Children["Prefixs"];
				m_Prefixs.SaveTo(subelementPrefixs);
			}
			if (m_Labels != null)
			{
				PatternInstanceElement subelementLabels = element.Children["Labels"];
				m_Labels.SaveTo(subelementLabels);
			}
			if (this.m_GlobalTables != null)
			{
				foreach (SettingsTableElement table in GlobalTables)
				{
					PatternInstanceElement tableElement = element.Children["GlobalTables"].Children.AddNewElement("Table");
					table.SaveTo(tableElement);
				}
			}
			if (m_SystemAttributes != null)
			{
				PatternInstanceElement subelementSystemAttributes = element.Children["SystemAttributes"];
				m_SystemAttributes.SaveTo(subelementSystemAttributes);
			}
			if (m_SystemDomains != null)
			{
				PatternInstanceElement subelementSystemDomains = element.Children["SystemDomains"];
				m_SystemDomains.SaveTo(subelementSystemDomains);
			}
			if (m_SystemSDTs != null)
			{
				PatternInstanceElement subelementSystemSDTs = element.Children["SystemSDTs"];
				m_SystemSDTs.SaveTo(subelementSystemSDTs);
			}
			this.InternalPath = element.InternalPath;
			element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
		}

		/// <summary>
		/// Skips the write when the value is the default or null, so default values stay absent
		/// from the stored attributes.
		/// </summary>
		private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
		{
			if ((!isAttDefault) && (attValue != null))
			{
				element.Attributes[attName] = attValue;
			}
		}

		/// <summary>
		/// The new instance starts with default children; each section is replaced by a clone, and
		/// clones of the tables are appended to its empty list. ElementName and InternalPath are
		/// not carried over.
		/// </summary>
		public PXSynchronizationSettings Clone()
		{
			PXSynchronizationSettings clone = new PXSynchronizationSettings(this.Model);
			clone.Template = this.Template.Clone();
			clone.Attributes = this.Attributes.Clone();
			clone.Prefixs = this.Prefixs.Clone();
			clone.Labels = this.Labels.Clone();
			foreach (SettingsTableElement table in this.GlobalTables)
			{
				clone.GlobalTables.Add(table.Clone());
			}
			clone.SystemAttributes = this.SystemAttributes.Clone();
			clone.SystemDomains = this.SystemDomains.Clone();
			clone.SystemSDTs = this.SystemSDTs.Clone();			
			return clone;
		}

		IPXSynchronizationSettingsElement IPXSynchronizationSettingsElement.Clone()
		{
			return this.Clone();
		}

		/// <summary>
		/// Expects an InternalPath whose first segment is "config". For example,
		/// "/config/GlobalTables/Table[2]/Name" splits into four parts, "config" is dropped, and
		/// the rest is walked by GetElement. A null result is returned as null; a found object of
		/// another type throws PatternInstanceException.
		/// </summary>
		public TElement GetElement<TElement>(PatternInstanceElement element) where TElement : class
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			string path = element.InternalPath;
			List<string> pathParts = new List<string>(path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries));
			if ((pathParts.Count < 1) || (pathParts[0] != "config"))
			{
				throw new PatternInstanceException(String.Format("Element with path {0} not found in settings", element.Path));
			}
			else
			{
				pathParts.RemoveAt(0);
				object result = GetElement(pathParts);
				if ((result != null) && !(result is TElement))
				{
					throw new PatternInstanceException(String.Format("Element with path {0} is not of type {1}", path, typeof(TElement).FullName));
				}
				else
				{
					return (TElement)result;
				}
			}
		}

		/// <summary>
		/// Matches a word-character name optionally followed by a bracketed decimal index, e.g.
		/// "Table[2]".
		/// </summary>
		private static System.Text.RegularExpressions.Regex ms_Regex = new System.Text.RegularExpressions.Regex(@"(?<name>\w*)(\[(?<index>[0-9]+)\])?");

		/// <summary>
		/// Splits one path segment into a name and a 0-based index; the bracket index is 1-based.
		/// "Table[2]" gives "Table" and 1, and "Labels" gives "Labels" and 0. If the name group is
		/// empty, the whole segment is used as the name. "[0]" gives -1, which later falls out of
		/// range. An index too large for int fails TryParse, which leaves 0 without the decrement,
		/// so it selects the first table.
		/// </summary>
		internal static void ParseChildPath(string childPath, out string childName, out int childIndex)
		{
			System.Text.RegularExpressions.Match m = ms_Regex.Match(childPath);
			childName = childPath;
			if (m.Groups["name"].Length > 0)
			{
				childName = m.Groups["name"].Value;
			}
			childIndex = 0;
			if (m.Groups["index"].Length > 0)
			{
				if (int.TryParse(m.Groups["index"].Value, out childIndex))
				{
					childIndex--;
				}
			}
		}

		/// <summary>
		/// Consumes the list from the front, so the caller's list is changed. An empty path returns
		/// this object. Sections that are null yield null, and an unknown segment name throws
		/// PatternInstanceException.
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
				case "Template":
					if (Template != null)
					{
						return Template.GetElement(path);
					}
					else
					{
						return null;
					}
				case "Attributes":
					if (Attributes != null)
					{
						return Attributes.GetElement(path);
					}
					else
					{
						return null;
					}
				case "Prefixs":
					if (Prefixs != null)
					{
						return Prefixs.GetElement(path);
					}
					else
					{
						return null;
					}
				case "Labels":
					if (Labels != null)
					{
						return Labels.GetElement(path);
					}
					else
					{
						return null;
					}
				case "GlobalTables":
					// "GlobalTables" alone returns the list itself. Otherwise the next segment
					// must be "Table", and an index outside 0..Count-1 gives null instead of an
					// exception.
					if (path.Count == 0)
					{
						return this.GlobalTables;
					}
					else
					{
						string childName_GlobalTables;
						int childIndex_GlobalTables;
						ParseChildPath(path[0], out childName_GlobalTables, out childIndex_GlobalTables);
						if (childName_GlobalTables != "Table")
						{
							throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName + "/" + childName_GlobalTables, this.GetType()));
						}
						path.RemoveAt(0);
						if (this.GlobalTables != null && (childIndex_GlobalTables >= 0 && childIndex_GlobalTables < this.GlobalTables.Count))
						{
							return this.GlobalTables[childIndex_GlobalTables].GetElement(path);
						}
						else
						{
							return null;
						}
					}
				case "SystemAttributes":
					if (SystemAttributes != null)
					{
						return SystemAttributes.GetElement(path);
					}
					else
					{
						return null;
					}
				case "SystemDomains":
					if (SystemDomains != null)
					{
						return SystemDomains.GetElement(path);
					}
					else
					{
						return null;
					}
				case "SystemSDTs":
					if (SystemSDTs != null)
					{
						return SystemSDTs.GetElement(path);
					}
					else
					{
						return null;
					}
				default:
					throw new PatternInstanceException(String.Format("Child '{0}' not found in '{1}'.", childName, this.GetType()));
			}
		}
		public override string ToString()
		{
			return "PXTools Synchronization Pattern Configuration";
		}
	}
}
