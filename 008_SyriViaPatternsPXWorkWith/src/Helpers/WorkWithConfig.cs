using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using SyriVia.Patterns.PXTools.Helper;

namespace SyriVia.Patterns.PXWorkWith.Helpers
{
	/// <summary>
	/// Helper class to get configuration values from WorkWithGXConfig.xml files
	/// </summary>
	public class WorkWithConfig
	{
		/// <summary>
		/// Prepended by GetProperty, so callers pass paths relative to the config root element.
		/// </summary>
		const string k_ConfigStart = "/config/";
		XmlDocument m_ConfigFile;

		/// <summary>
		/// Creates a new WorkWithGXConfig passing the reference to the XmlDocument containing config infomation
		/// </summary>
		/// <param name="document">
		/// A <see cref="XmlDocument"/>
		/// </param>
		public WorkWithConfig(XmlDocument document)
		{
			m_ConfigFile = document;        	
		}
       
		internal string RootNode { get { return "instance"; } }
		internal string LevelNode { get { return "level"; } }
		internal string LinkToInstance { get { return "link"; } }
		internal string LinkLevel { get { return "level"; } }

		/// <summary>
		/// Get Templates values from config file
		/// </summary>
		/// <param name="name">
		/// The name of the template <see cref="System.String"/>
		/// </param>
		/// <returns>
		/// <see cref="System.String"/> with the config value, or <see cref="Sytem.Empty"/> if not found
		/// </returns>
		/// <exception cref="System.NullReferenceException">
		/// If config property is not found in config file
		/// </exception>
		public string Template(string name)
		{
			return GetProperty("Template/" + name);
		}
        
		/// <summary>
		/// Get Tab values from config file
		/// </summary>
		/// <param name="name">
		/// The name of the Tab <see cref="System.String"/>
		/// </param>
		/// <returns>
		/// <see cref="System.String"/> with the config value, or <see cref="Sytem.Empty"/> if not found
		/// </returns>
		/// <exception cref="System.NullReferenceException">
		/// If config property is not found in config file
		/// </exception>
		public string Tab(string name)
		{
			return GetProperty("Tab/" + name);
		}
		


		/// <summary>
		/// Get Theme Class values from config file
		/// </summary>
		/// <param name="name">
		/// The name of the Theme Class <see cref="System.String"/>
		/// </param>
		/// <returns>
		/// <see cref="System.String"/> with the config value, or <see cref="Sytem.Empty"/> if not found
		/// </returns>
		/// <exception cref="System.NullReferenceException">
		/// If config property is not found in config file
		/// </exception>
		public string Theme(string name)
		{
			// Defaults to the web theme section; any other platform reads SDThemeClasses.
			return Theme(name, Global.Platform.Web);
		}
		/// <summary>
		/// Get Theme Class values from config file by platform
		/// </summary>
		/// <param name="name">
		/// The name of the Theme Class <see cref="System.String"/>
		/// </param>
		/// <param name="platform">
		/// The platform for each theme classes are defined <see cref="Global.Platform"/>
		/// </param>
		/// <returns>
		/// <see cref="System.String"/> with the config value, or <see cref="Sytem.Empty"/> if not found
		/// </returns>
		/// <exception cref="System.NullReferenceException">
		/// If config property is not found in config file
		/// </exception>
		public string Theme(string name, Global.Platform platform)
		{
			string section = "";
			if (platform == Global.Platform.Web)
				section = "ThemeClasses";
			else
				section = "SDThemeClasses";
				
			return GetProperty(section+"/" + name);
		}

		/// <summary>
		///  Get Prefix values from config file
		/// </summary>
		/// <param name="name">
		/// The name of the Element to get Prefix <see cref="System.String"/>
		/// </param>
		/// <returns>
		/// <see cref="System.String"/> with the config value, or <see cref="Sytem.Empty"/> if not found
		/// </returns>
		/// <exception cref="System.NullReferenceException">
		/// If config property is not found in config file
		/// </exception>
		public string Prefix(string name)
		{
			return GetProperty("Prefixs/" + name);
		}

		/// <summary>
		/// Get WasComponents Prefix values from config file
		/// </summary>
		/// <param name="nodeName">
		/// The name of the WebComponents node to get Prefix <see cref="System.String"/>
		/// </param>
		/// <returns>
		/// <see cref="System.String"/> with the config value, or <see cref="Sytem.Empty"/> if not found
		/// </returns>
		/// <exception cref="System.NullReferenceException">
		/// If config property is not found in config file
		/// </exception>
		public XmlNode WebComponent(string nodeName)
		{
			return GetNode("/config/WebComponents/" + nodeName);
		}		

		/// <summary>
		/// Get used MasterPages Values from config file.
		/// </summary>
		/// <remarks>
		/// GX doesn't allow usage of MasterPages if not activated in Environment properties, 
		/// so wwwForm object will attempt to get MasterPages and revert to default values if not active.
		/// </remarks>
		/// <param name="name">
		/// The name of the MasterPage as namespace:MasterPageName
		/// </param>
		/// <returns>
		/// <see cref="System.String"/> with the config value or <see cref="Sytem.Empty"/> if not found
		/// </returns>
		/// <exception cref="System.NullReferenceException">
		/// If config property is not found in config file
		/// </exception>
		public string MasterPage(string name)
		{
			return GetProperty("MasterPages/" + name);
		}


		/// <summary>
		/// Gets label strings from config file
		/// </summary>
		/// <param name="name">
		/// The name of the Label as shown in GUI configurator. <see cref="System.String"/>
		/// </param>
		/// <returns>
		/// <see cref="System.String"/> with the config value, or <see cref="Sytem.Empty"/> if not found
		/// </returns>
		/// <exception cref="System.NullReferenceException">
		/// If config property is not found in config file
		/// </exception>
		public string Label(string name)
		{
			return GetProperty("Labels/" + name);
		}
        
		/// <summary>
		/// Gets Image strings from config file
		/// </summary>
		/// <param name="name">
		/// The full url or embedded Image object <see cref="System.String"/>
		/// </param>
		/// <returns>
		/// <see cref="System.String"/> with the config value, or <see cref="Sytem.Empty"/> if not found
		/// </returns>
		/// <exception cref="System.NullReferenceException">
		/// If config property is not found in config file
		/// </exception>
		public string Image(string name)
		{
			return GetProperty("Images/" + name);
		}

		/// <summary>
		/// Gets target for link from config file
		/// </summary>
		/// <param name="name">
		/// The name of the security target <see cref="System.String"/>
		/// </param>
		/// <returns>
		/// <see cref="System.String"/> with the config value, or <see cref="Sytem.Empty"/> if not found
		/// </returns>
		/// <exception cref="System.NullReferenceException">
		/// If config property is not found in config file
		/// </exception>
		public string Security(string name)
		{
			return GetProperty("Security/" + name);
		}

		/// <summary>
		/// Gets standard action properties from config file
		/// </summary>
		/// <remarks>
		/// Depending on mode, label, type and pattern source may need to be dynamically changed, if config values are empty <see cref="System.String"/> step version will revert to default.
		/// pattern images will allways show unless image file can`t be resolved in WorkWithAddIn.Service.WorkWithContext.CompleteUrl
		/// </remarks>
		/// <param name="action">
		/// The name of the standard action <see cref="System.String"/>
		/// </param>
		/// <param name="name">
		/// The name of the element to get from the action (Label, Type or PatternSource) <see cref="System.String"/>
		/// </param>
		/// <returns>
		/// <see cref="System.String"/> with the config value
		/// </returns>
		/// <exception cref="System.NullReferenceException">
		/// If config property is not found in config file
		/// </exception>
		public string StandardAction(string action, string name)
		{
			return GetProperty("StandardActions/" + action + "/" + name);
		}
        
		/// <summary>
		/// Parses as a 16-bit value: empty, non-numeric or out-of-range text gives 0, so 0 also
		/// means "not set".
		/// </summary>
		public int StandardActionToInteger(string action, string name)
		{
			string s = StandardAction(action,name);
            
			try
			{
				return Int16.Parse(s);
			}
			catch
			{
				return 0;
			}
		}

		/// <summary>
		/// Gets SystemAttribute strings from config file
		/// </summary>
		/// <remarks>
		/// This function will autoformat system attributes with relative names like Created<SystemAttribute>CreatedBy depending on parent element name (table in configurator)
		/// </remarks>
		/// <param name="key">
		/// The name of the key <see cref="System.String"/> ("Created","CreatedBy", "CreatedOn" as resulting value)
		/// </param>
		/// <returns>
		/// <see cref="Srying"/> The value of the key, or string containing label for further processing( if element has suffix <see cref="PXWorkWith.Helper.SystemAttributeBaseClass"/> like "Created","CreatedBy" )
		/// </returns>
		/// <exception cref="System.NullReferenceException">
		/// If config property is not found in config file
		/// </exception>
		public string SystemAttribute(string key)
		{
			//get config value "CreatedBy"
			string propertyValue = GetProperty("SystemAttributes/" + key);
			string baseClassName = "";
			//find "CreatedOn="Created" for key "CreatedOn"
			for (int i = key.Length - 1; i>0; i--)
			{
				// Scans prefixes from longest to shortest, stopping at the first with a non-empty
				// "<prefix>Prefix" setting. For "CreatedOn" it tries "CreatedO", then "Created",
				// finding "CreatedPrefix".
				if (GetProperty("SystemAttributes/" + key.Substring(0, i) + "Prefix") != String.Empty)
				{
					baseClassName = key.Substring(0, i) + "Prefix";
					break;
				}
			}
         
			// When no prefix entry exists, baseClassName stays empty and nothing is prepended.
			return (baseClassName != String.Empty ? GetProperty("SystemAttributes/" + baseClassName) : "") + propertyValue;
		}

		/// <summary>
		/// Gets SystemSubtypeAttribute strings from config file
		/// </summary>
		/// <param name="key">
		/// The name of the key <see cref="System.String"/>
		/// </param>
		/// <param name="subtypePrefix">
		/// The prefix of the subtype <see cref="System.String"/>
		/// </param>
		/// <returns>
		/// <see cref="System.String"/> with the config value
		/// </returns>
		/// <exception cref="System.NullReferenceException">
		/// If config property is not found in config file
		/// </exception>
		public string SystemSubtypeAttribute(string key, string subtypePrefix)
		{
			//get config value "CreatedBy"
			string propertyValue = GetProperty("SystemAttributes/" + key);
			string baseClassName = "";
			//find "CreatedSubtypePrefix="CreatedSubtype" for key "CreatedSubtypeOn"
			for (int i = key.Length - 1; i>0; i--)
			{
				try
				{                    

					if (GetProperty("SystemAttributes/" + key.Substring(0, i) + "SubtypePrefix") != String.Empty)
					{
						baseClassName = key.Substring(0, i) + "SubtypePrefix";
						break;
					}
				}
				catch
				{
				}
			}
			// The subtype prefix always comes first, then the base class value, then the key's own
			// value.
			return subtypePrefix + (baseClassName != String.Empty ? GetProperty("SystemAttributes/" + baseClassName) : "") + propertyValue;
		}

		/// <summary>
		/// Gets SystemAttribute strings from config file
		/// here just to keep life simple when a sufix is required
		/// </summary>
		/// <param name="key">
		/// The name of the key <see cref="System.String"/>
		/// </param>
		/// <returns>
		/// <see cref="System.String"/> with the config value
		/// </returns>
		/// <exception cref="System.NullReferenceException">
		/// If config property is not found in config file
		/// </exception>
		public string SystemAttributeSuffix(string key)
		{
			return GetProperty("SystemAttributes/" + key);
		}        

		/// <summary>
		/// Gets OAV strings from config file
		/// </summary>
		/// <param name="key">
		/// The name of the key <see cref="System.String"/>
		/// </param>
		/// <returns>
		/// <see cref="System.String"/> with the config value
		/// </returns>
		/// <exception cref="System.NullReferenceException">
		/// If config property is not found in config file
		/// </exception>
		public string OAV(string key)
		{
			return GetProperty("OAV/" + key);
		}

		/// <summary>
		/// Gets Form's prefixes for its componentes
		/// </summary>
		/// <param name="name">
		/// The name of the element <see cref="System.String"/>
		/// </param>
		/// <returns>
		/// <see cref="System.String"/> with the config value
		/// </returns>
		/// <exception cref="System.NullReferenceException">
		/// If config property is not found in config file
		/// </exception>
		public string Form(string name)
		{
			return GetProperty("Form/" + name);
		}
		#region Platforms
		public IEnumerable<string> Platforms()
		{
			foreach (XmlNode oneItem in GetNodes("/config/Platforms/Platform"))
				yield return oneItem.SelectSingleNode("Name").InnerText;
		}
		#endregion
		
		public bool IsStandardAction(string name)
		{
			try
			{
				// An XPath syntax error from an unusual name is swallowed here and falls through
				// to the name comparison.
				if (GetNode("/config/StandardActions/" + name) != null)
				{
					return true;
				}
			}
			catch
			{
			}

			// Compares the name in any case with each configured standard action.
			foreach (XmlNode node in m_ConfigFile.SelectNodes("/config/StandardActions/*"))
			{
				if (name.ToLower() == node.Name.ToLower())
				{
					return true;
				}
			}

			return false;
		}

		public bool IsPreProgrammedAction(string name)
		{
			try
			{
				// These three event names count as pre-programmed even without a config entry.
				if (name == "Start" || name == "Refresh" || name == "Load")
				{
					return true;
				}
				XmlNode node = GetNode("/config/StandardActions/" + name);
				if (node != null)
				{
					// Requires the exact lowercase text "true", unlike GetBoolProperty which
					// ignores case.
					return (StandardAction(name, "PreProgrammed") == "true") ; 
				}
				return false;
			}
			catch
			{
				return false;
			}
		}

		/* GRID FUNCTIONS */
		public string Grid(string name)
		{
			return GetProperty("Grid/" + name);
		}
		public Artech.Genexus.Common.Properties.HTMLSFL.BackColorStyle_Enum GridBackColorStyle(string name)
		{
			Artech.Genexus.Common.Properties.HTMLSFL.BackColorStyle_Enum returnValue = Artech.Genexus.Common.Properties.HTMLSFL.BackColorStyle_Enum.None;
			string sValue = GetProperty("Grid/" + name);
			// Unknown or empty values fall back to None.
			switch (sValue.ToLower())
			{
				case "header":
					returnValue = Artech.Genexus.Common.Properties.HTMLSFL.BackColorStyle_Enum.Header;
					break;
				case "none":
					returnValue = Artech.Genexus.Common.Properties.HTMLSFL.BackColorStyle_Enum.None;
					break;
				case "report":
					returnValue = Artech.Genexus.Common.Properties.HTMLSFL.BackColorStyle_Enum.Report;
					break;
				case "uniform":
					returnValue = Artech.Genexus.Common.Properties.HTMLSFL.BackColorStyle_Enum.Uniform;
					break;
				default:
					returnValue = Artech.Genexus.Common.Properties.HTMLSFL.BackColorStyle_Enum.None;
					break;
			}
			return returnValue;
		}

		/// <summary>
		/// Gets Context Variable collection to generate panel redundant variables
		/// </summary>
		/// <returns>
		/// <see cref="System.XmlNodeList"/> with the config value
		/// </returns>
		/// <exception cref="System.NullReferenceException">
		/// If config property is not found in config file
		/// </exception>
		public XmlNodeList ContextVariables()
		{
			return GetNodes("/config/Context/ContextVariable");
		}
		public XmlNodeList SecurityParameters()
		{
			return GetNodes("/config/Security/Parameters/Parameter/Name");
		}

		/* AUDIT FUNCTIONS */
		public bool HasAuditAttributes()
		{
			return (GetNodes("/config/Audit/AuditAttributes/AuditAttribute").Count > 0) ;
		}

		public ArrayList AuditAttributesName(string attributePrefix)
		{
			ArrayList list = new ArrayList();

			foreach (XmlNode auditAttribute in GetNodes("/config/Audit/AuditAttributes/AuditAttribute"))
			{
				list.Add(attributePrefix + GetNodeProperty(auditAttribute, "AttributeSuffix"));
			}
			return list;
		}
		public ArrayList AuditAttributesRule(string attributePrefix)
		{
			ArrayList list = new ArrayList();

			string rule;

			foreach (XmlNode auditAttribute in GetNodes("/config/Audit/AuditAttributes/AuditAttribute"))
			{
				// Rules not marked Business are prefixed with a "[Web]" line. Example: prefix
				// "Cust", suffix "CreatedOn", value "now()", event "Insert" gives "CustCreatedOn =
				// now() ON Insert ;".
				rule = (GetNodeProperty(auditAttribute, "Environment") == "Business") ? "" : "[Web]\r\n";

				rule += attributePrefix + GetNodeProperty(auditAttribute, "AttributeSuffix") + " = " + GetNodeProperty(auditAttribute, "RuleValue");

				if (GetNodeProperty(auditAttribute, "RuleCondition") != String.Empty)
				{
					rule += " IF " + GetNodeProperty(auditAttribute, "RuleCondition");
				}

				if (GetNodeProperty(auditAttribute, "RuleEvent") != "<none>" && GetNodeProperty(auditAttribute, "RuleEvent") != String.Empty)
				{
					rule += " ON " + GetNodeProperty(auditAttribute, "RuleEvent");
				}
                
				rule += " ;";
                
				list.Add(rule);
                
			}
			return list;
		}

		public string AuditAttributeProperty(string attribute, string property)
		{
			XmlNode nodeAttribute = AuditAttribute(attribute);

			if (nodeAttribute != null)
			{
				return GetNodeProperty(nodeAttribute, property);
			}
			else
			{
				return "" ;
			}
		}

		public bool IsAuditAttribute(string attribute)
		{
			return (AuditAttribute(attribute) != null);
		}

		public XmlNode AuditAttribute(string attribute)
		{
			XmlNode auditAttribute = null;
			bool mustUpdate ;

			foreach (XmlNode nodeAttribute in GetNodes("/config/Audit/AuditAttributes/AuditAttribute"))
			{
				mustUpdate = false;
				// An empty suffix matches every name, since EndsWith("") is true.
				if (attribute.EndsWith(GetNodeProperty(nodeAttribute, "AttributeSuffix")))
				{
					if (auditAttribute != null)
					{
						// The longest matching suffix wins; on equal lengths the first one in
						// document order is kept.
						if (GetNodeProperty(nodeAttribute, "AttributeSuffix").Length
						    > GetNodeProperty(auditAttribute, "AttributeSuffix").Length)
						{
							mustUpdate = true;
						}

					}
					else
					{
						mustUpdate = true;
					}
				}
				if (mustUpdate)
				{
					auditAttribute = nodeAttribute;
				}
			}
			return auditAttribute;
		}

		public ArrayList ModeActionsInGridOrdered()
		{
			//first we have to create a list of this action with its ordered index from acfig file 
			ArrayList listWithIndex = new ArrayList();

			ArrayList entry = new ArrayList();
			// Each entry is a two-item list of action name and order index, which the comparer
			// reads by position.
			entry.Add("Update");
			//this is because the configurator doesnt return 0 when the element is not set
			if (StandardActionToInteger("Update", "OrderPosition") != 0)
			{
				entry.Add(StandardActionToInteger("Update", "OrderPosition"));
			}
			else
			{
				entry.Add(1);
			}
			listWithIndex.Add(entry);
			
			entry = new ArrayList();
			entry.Add("Delete");
			//this is because the configurator doesnt return 0 when the element is not set
			if (StandardActionToInteger("Delete", "OrderPosition") != 0)
			{
				entry.Add(StandardActionToInteger("Delete", "OrderPosition"));
			}
			else
			{
				entry.Add(2);
			}
			listWithIndex.Add(entry);

			entry = new ArrayList();
			entry.Add("Display");
			//this is because the configurator doesnt return 0 when the element is not set
			if (StandardActionToInteger("Display", "OrderPosition") != 0)
			{
				entry.Add(StandardActionToInteger("Display", "OrderPosition"));
			}
			else
			{
				entry.Add(3);
			}
			listWithIndex.Add(entry);

			//now we need to sort this ArrayList by the index
			listWithIndex.Sort(new ModeActionsInGridComparer());
			// now, we know the order. So, we need to creat a simple ArrayList with just the actions names
			ArrayList actionsOrdered = new ArrayList();
			foreach (ArrayList item in listWithIndex)
			{
				actionsOrdered.Add(item[0]);
			}

			return actionsOrdered;
		}
		internal class ModeActionsInGridComparer : IComparer
		{
			// Compares by the order index
			public int Compare (object x, object y)
			{
				// Both items must be lists whose second element is a boxed int, or the cast
				// throws.
				int xIndex = (int)((ArrayList)x)[1];
				int yIndex = (int)((ArrayList)y)[1];
				return xIndex.CompareTo(yIndex);
			}
			
		}

		# region Helper


		protected XmlNodeList GetNodes(string path)
		{
			return m_ConfigFile.SelectNodes(path);
		}

		protected XmlNodeList GetChildNodes(string path)
		{
			XmlNode node = m_ConfigFile.SelectSingleNode(path);
			if (node != null)
			{
				return node.ChildNodes;
			}
			else
			{
				// Callers must handle null when the path matches no node.
				return null;
			}

		}

		protected XmlNode GetNode(string path)
		{
			return m_ConfigFile.SelectSingleNode(path);
		}

		public string GetProperty(string path)
		{
			XmlNode node = GetNode(k_ConfigStart + path);

			if (node != null)
			{
				return node.InnerText;
			}
			else
			{
				// A missing node and an empty node both return an empty string, so callers cannot
				// tell them apart.
				return "";
			}
		}

		public string GetNodeProperty(XmlNode node, string property)
		{
			XmlNode n = node.SelectSingleNode(property);
			if (n != null)
			{
				return n.InnerText;
			}
			else
			{
				return "";
			}
		}

		public int GetIntProperty(string path)
		{
			try
			{
				string value = GetProperty(path);
				// Only a FormatException is caught; an out-of-range number still throws
				// OverflowException. An empty value gives 0.
				return Int32.Parse(value);
			}
			catch (FormatException)
			{ 
				return 0; 
			}
		}

		public bool GetBoolProperty(string path)
		{
			string value = GetProperty(path);
			// Case-insensitive; a missing property yields false.
			if (value.ToLower() == "true")
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		#endregion
		


	}
}
